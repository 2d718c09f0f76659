/*
 * Stores the motion check result for one cell of a matrix: its error type, flags for collision,
 * connection and whether checking has run, its matrix position and six joint values. The
 * properties group error types as dynamic, static or none, and CanCourse combines them with the
 * flags.
 */
using DRAVEVIO.Robotics.Process.Motion;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    class CellItem
    {
        public MotionErrorType ErrorType;
        public bool IsCollision;
        public int XInMatrix;
        public int YInMatrix;
        public bool IsConnected;
        public bool HasChecked;

        public CellItem()
        {

        }

        /// <summary>
        /// Collision and the two axis rule violations count as dynamic; every other error type
        /// reads false here.
        /// </summary>
        public bool IsdynamicError
        {
            get
            {
                if (ErrorType == MotionErrorType.Collision || 
                    ErrorType == MotionErrorType.GrossAxisRuleViolation ||
                    ErrorType == MotionErrorType.FineAxisRuleViolation )
                {
                    return true;
                }
                return false;
            }

        }

        public   bool IsStaticError
        {
            get
            {
                if (ErrorType == MotionErrorType.SingularityViolation ||
                    ErrorType == MotionErrorType.JointLimitViolation||
                    ErrorType == MotionErrorType.JointVelocityViolation||
                    ErrorType == MotionErrorType.CalculationError)
                {
                    return true;
                }
                return false;
            }
        }


         public bool IsNoneError
        {
            get
            {
                if (ErrorType == MotionErrorType.NoError)
                {
                    return true;
                }
                return false;
            }
        }

         /// <summary>
         /// After checking, only IsConnected decides. Before checking, only a static error blocks,
         /// so a dynamic error alone still returns true.
         /// </summary>
         public bool  CanCourse()
         {
             if (HasChecked)
             {

                 if (!IsConnected)
                 {
                     return false;
                 }
             }
             else
             {
                 if (IsStaticError)
                 {
                     return false;
                 }
             }
             return true;

         }


        /// <summary>
        /// Each new cell starts with six entries.
        /// </summary>
        public float[] Joints = new float[6]; 
    }
}

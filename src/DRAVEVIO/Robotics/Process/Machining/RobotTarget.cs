using System;
using DRAVEVIO.Robotics.Math;
using ProtoBuf;

namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// This struct is used for storing the reachablility, joint comfiguration, 
    /// joint values, external axis values of TargetInfo.
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    public class RobotTarget
    {
        /// <summary>
        /// Sentinel for external-axis slots that carry no value. Every constructor fills all six
        /// slots with it.
        /// </summary>
        public const double INVALID_EXAXIS_VALUE = 9.0E9;

        /// <summary>
        /// This flag is static, so it changes the IsSolved result for every target at once.
        /// </summary>
        public static bool ConsiderLargeJointChangeAsUnreachability;

        /// <summary>
        /// Corresponding index of TargetInfo.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public int TargetInfoIndex; //corr. index

        //Following matrix members shall not be serialized.
        //Remapped in Buf.
        public Matrix4 MatInWobj0; //Target position in Wobj0
        /// <summary>
        /// These matrices are not protobuf members. Only their translation and EulerZYX angles
        /// travel through Buf. TranslationForTrack and TrackFrame are not restored after
        /// deserialization.
        /// </summary>
        public Matrix4 MatInActiveWobj; //The matrix in the selected workobject
        public Matrix4 Mat; //Fram matrix after TrackXtra, Mat = MatInActiveWobj * Inverse(Track)
        public Vector3 TranslationForTrack;
        public Matrix4 TrackFrame;

        [ProtoMember(2, IsRequired = true)]
        public Motion.MotionErrorType ErrorType;

        //Not serialize, for compatibility
        public RobotInstructionNode Instruction;

        /// <summary>
        /// Axis configurations. [ config1, config2, config3, config4 ].
        /// </summary>
        [ProtoMember(3)] //short[]
        public short[] Config;

        /// <summary>
        /// Joint values. These are the values of joints in degree.
        /// </summary>
        [ProtoMember(4)] //float[]
        public float[] Joints;

        /// <summary>
        /// Set true if this target is with joint values (moveabsj), otherwise false.
        /// </summary>
        [ProtoMember(5)]
        public bool JointTarget;

        /// <summary>
        /// Joint values used for simulation.
        /// </summary>
        [ProtoMember(9)]
        public float[] SimJoints;

        // The serialized buffer
        [ProtoMember(6, IsRequired = true)]
        private double[] Buf { get; set; }

        /// <summary>
        /// External axis values. The number of values in this property must be equal to the number of 
        /// external axes required in the cell. The value must be specified in mm for linear axes and in 
        /// degree for rotating axes.
        /// </summary>
        [ProtoMember(7)]
        public double[] ExAxisValues { get; set; }

        /// <summary>
        /// Collision flag
        /// </summary>
        public bool Collision { get; set; }

        public int OperationIndex { get; set; }

        /// <summary>
        /// Target Name
        /// </summary>
        [ProtoMember(8)]
        public string TargetName { get; set; }

        /// <summary>
        /// Buf will be valid before serialization
        /// </summary>
        [ProtoBeforeSerialization]
        public void ProtoBeforeSerialization()
        {
            // The buffer holds 18 doubles: three matrices, each stored as translation (3 values)
            // followed by EulerZYX (3 values). Indices 0-5 are MatInWobj0, 6-11 are
            // MatInActiveWobj and 12-17 are Mat. ProtoAfterDeserialization relies on this exact
            // layout.
            Buf = new double[18];
            //Position only needed
            var tr = this.MatInWobj0.Translation;
            var eu = this.MatInWobj0.EulerZYX;
            for (int i = 0; i < 3; i++)
            {
                Buf[i] = tr[i];
            }
            for (int i = 0; i < 3; i++)
            {
                Buf[i + 3] = eu[i];
            }
            tr = this.MatInActiveWobj.Translation;
            eu = this.MatInActiveWobj.EulerZYX;
            for (int i = 0; i < 3; i++)
            {
                Buf[i + 6] = tr[i];
            }
            for (int i = 0; i < 3; i++)
            {
                Buf[i + 9] = eu[i];
            }
            tr = Mat.Translation;
            eu = Mat.EulerZYX;
            for (int i = 0; i < 3; i++)
            {
                Buf[i + 12] = tr[i];
            }
            for (int i = 0; i < 3; i++)
            {
                Buf[i + 15] = eu[i];
            }
        }

        /// <summary>
        /// Buf will be valid immediately after deserialization
        /// </summary>
        [ProtoAfterDeserialization]
        public void ProtoAfterDeserialization()
        {
            // Each matrix is rebuilt from its translation and Euler triple in the same order as
            // ProtoBeforeSerialization wrote them.
            this.MatInWobj0 = new Robotics.Math.Matrix4(new Robotics.Math.Vector3(Buf[0], Buf[1], Buf[2]), new Robotics.Math.Vector3(Buf[3], Buf[4], Buf[5]));
            this.MatInActiveWobj = new Robotics.Math.Matrix4(new Robotics.Math.Vector3(Buf[6], Buf[7], Buf[8]), new Robotics.Math.Vector3(Buf[9], Buf[10], Buf[11]));
            this.Mat = new Robotics.Math.Matrix4(new Robotics.Math.Vector3(Buf[12], Buf[13], Buf[14]), new Robotics.Math.Vector3(Buf[15], Buf[16], Buf[17]));
            // When data carries no SimJoints (field 9), the first six Joints values are copied in.
            // This requires Joints to hold at least six entries.
            if (SimJoints == null)
            {
                SimJoints = new float[6];
                for (int i = 0; i < SimJoints.Length; i++)
                {
                    SimJoints[i] = Joints[i];
                }
            }
        }

        /// <summary>
        /// With SkipConstructor = true, protobuf does not run this constructor. Deserialized
        /// objects get only the stored fields plus what ProtoAfterDeserialization rebuilds.
        /// </summary>
        private RobotTarget()
        {
            TargetInfoIndex = -1;
            MatInWobj0 = new Matrix4();
            Mat = new Matrix4();
            MatInActiveWobj = new Matrix4();
            Config = new short[4];
            Joints = new float[6];
            SimJoints = new float[6];
            this.JointTarget = false;
            ExAxisValues = new double[]{INVALID_EXAXIS_VALUE,INVALID_EXAXIS_VALUE,INVALID_EXAXIS_VALUE,INVALID_EXAXIS_VALUE,INVALID_EXAXIS_VALUE,INVALID_EXAXIS_VALUE};
        }

        public RobotTarget(Matrix4 matInActive, Matrix4 matInWobj0, double angleExAxis , int targetInfoIndex)
        {
            this.TargetInfoIndex = targetInfoIndex;
            this.MatInActiveWobj = matInActive;
            this.MatInWobj0 = matInWobj0;
            Config = new short[4];
            Joints = new float[6];
            SimJoints = new float[6];
            this.JointTarget = false;
            ExAxisValues = new double[] { INVALID_EXAXIS_VALUE, INVALID_EXAXIS_VALUE, INVALID_EXAXIS_VALUE, INVALID_EXAXIS_VALUE, INVALID_EXAXIS_VALUE, INVALID_EXAXIS_VALUE };
        }

        /// <summary>
        /// Only the first six values are copied. exAxisValues must hold at least six entries, and
        /// any extra entries are ignored. Copying means this target does not share the caller's
        /// array.
        /// </summary>
        public RobotTarget(Matrix4 matInActive, Matrix4 matInWobj0, Matrix4 mat, double[] exAxisValues , int targetInfoIndex)
        {
            this.TargetInfoIndex = targetInfoIndex;
            this.MatInActiveWobj = matInActive;
            this.MatInWobj0 = matInWobj0;
            this.Mat = mat;
            Config = new short[4];
            Joints = new float[6];
            SimJoints = new float[6];
            this.JointTarget = false;
            ExAxisValues = new double[] { INVALID_EXAXIS_VALUE, INVALID_EXAXIS_VALUE, INVALID_EXAXIS_VALUE, INVALID_EXAXIS_VALUE, INVALID_EXAXIS_VALUE, INVALID_EXAXIS_VALUE };
            for (int i = 0; i < this.ExAxisValues.Length; i++)
            {
                this.ExAxisValues[i] = exAxisValues[i];
            }
        }

        public RobotTarget(TargetInfo targetInfo , int targetInfoIndex):this(targetInfo.MatInActiveWobj, targetInfo.MatInWobj0, targetInfo.Mat, targetInfo.ExAxisValues , targetInfoIndex)
        {
        }

        /// <summary>
        /// This property expresses the current target position in the robot 
        /// frame. This value is required for collision detection.
        /// </summary>
        public Robotics.Math.Matrix4 MatInRobotFrame
        {
            get
            {
                // This is the Wobj0 pose shifted by TranslationForTrack.
                var ret = this.MatInWobj0;
                ret.Translate(this.TranslationForTrack);
                return ret;
            }
        }

        /// <summary>
        /// Returns true if the target point is reachable.
        /// </summary>
        public bool IsSolved
        {
            get
            {
                // When the flag is set, Joint_Error_Unsolved_Forced also counts as unreachable.
                if (ConsiderLargeJointChangeAsUnreachability)
                {
                    return (this.ErrorType != Motion.MotionErrorType.AxisConfiguration_Error
                        && this.ErrorType != Motion.MotionErrorType.Unreachable_Error
                        && this.ErrorType != Motion.MotionErrorType.Joint_Error_Unsolved
                        && this.ErrorType != Motion.MotionErrorType.Joint_Error_Unsolved_Forced);
                }
                else
                {
                    return (this.ErrorType != Motion.MotionErrorType.AxisConfiguration_Error
                        && this.ErrorType != Motion.MotionErrorType.Unreachable_Error
                        && this.ErrorType != Motion.MotionErrorType.Joint_Error_Unsolved);
                }
            }
        }

        public bool HasError
        {
            // A target can be solved yet still have an error, for example a non-Ok error type that
            // IsSolved accepts, or a collision.
            get { return this.ErrorType != Motion.MotionErrorType.Ok || this.Collision; }
        }

        public string ConfigData
        {
            get
            {
                // Config must hold at least four entries. Example output: "[0,-1,0,1]".
                return "[" + Config[0].ToString() + "," + Config[1].ToString() + "," + Config[2].ToString() + "," + Config[3].ToString() + "]";
            }
        }

        /// <summary>
        /// Get Data From TargetInfo
        /// </summary>
        /// <param name="t"></param>
        public void GetDataFromTargetInfo(TargetInfo t)
        {
        }

        /// <summary>
        /// Set the Target Matrix and calculate TargetInActiveWobj and TargetInWobj0.
        /// </summary>
        public void UpdateMatInActiveWobj(Matrix4 matInWobj0 , PathConvertSettings settings)
        {
            this.MatInWobj0 = matInWobj0;
            double angleExAxis = INVALID_EXAXIS_VALUE;
            if (settings._robotConfigSettings.RotaryTable != null)
            {
                // The logical axis number minus 7 gives the slot, so logical axis 7 reads
                // ExAxisValues[0]. Without a rotary table, the sentinel is passed on.
                angleExAxis = this.ExAxisValues[settings._robotConfigSettings.RotaryTable.GetLogicalAxis()[0] - 7];
            }
            this.MatInActiveWobj = TargetConfigCalculater.CalcTargetInActiveWobj(this.MatInWobj0, angleExAxis, settings);
        }

        /// <summary>
        /// Set Frame Matrix with given target frame Frame Matrix.
        /// </summary>
        /// <param name="matInWobj0">Target Frame Matrix</param>
        public void UpdateFrMatInWobj0(Matrix4 matInWobj0 , PathConvertSettings settings)
        {
            // The poses are updated first, then a fresh configuration solve runs on this target.
            UpdateMatInActiveWobj(matInWobj0  ,settings );
            var config = new TargetConfiguration();
            config.PrepareCalculation(settings );
            config.CalculateTarget(this);
        }

        /// <summary>
        /// Set Frame Matrix with given target frame Frame Matrix while reference of adjacent point and set the nearest posture is enabled
        /// </summary>
        /// <param name="matInWobj0">Target Frame Matrix</param>
        public void UpdateFrMatInWobj0(Matrix4 matInWobj0, PathConvertSettings settings , RobotTarget prevTarget)
        {
            UpdateMatInActiveWobj(matInWobj0 , settings);
            var config = new TargetConfiguration();
            config.PrepareCalculation(settings );
            config.CalculateTarget(this , prevTarget);
        }

        /// <summary>
        /// Set Frame Matrix with given target frame Frame Marix in Active Workobject
        /// </summary>
        /// <param name="matInActWobj">Target Frame Matrix in ActiveWorkobject</param>
        public void UpdateFrMatInActWobj(Matrix4 matInActWobj , PathConvertSettings settings)
        {
            this.MatInActiveWobj = matInActWobj;
            // A robot-held work object is treated as identical to Wobj0 for the target pose.
            if (settings._robotConfigSettings.WorkObject.RobotHold)
            {
                this.MatInWobj0 = this.MatInActiveWobj;
            }
            else
            {
                var activeWobj = settings._robotConfigSettings.WorkObject.ObjectFrame.GlobalMatrix;
                var wobj0 = settings._robotConfigSettings.Wobj0.ObjectFrame.GlobalMatrix;
                // MatM2MM is applied to both frames before composing them with the target matrix.
                TargetInfoHelper.MatM2MM(ref activeWobj);
                TargetInfoHelper.MatM2MM(ref wobj0);
                // MatInWobj0 = inverse(wobj0) * activeWobj * MatInActiveWobj, which maps the
                // target from the active work object into Wobj0.
                this.MatInWobj0 = wobj0.Inverse() * (activeWobj * this.MatInActiveWobj);
            }
            var config = new TargetConfiguration();
            config.PrepareCalculation(settings );
            config.CalculateTarget(this);
        }

        /// <summary>
        /// Changes value of MatInActiveWobj.
        /// When wobj is modified by user, user can keep start point and end point and the other points are updated as the wobj move.
        /// </summary>
        /// <param name="workobjectMtx"></param>
        /// <param name="beforeUpdated"></param>
        public void KeepTargetwhenWobjChanged(Matrix4 workobjectMtx, Matrix4 beforeUpdated)
        {
            TargetInfoHelper.MatM2MM(ref workobjectMtx);
            TargetInfoHelper.MatM2MM(ref beforeUpdated);

            // The world pose (beforeUpdated * target) is re-expressed in the new frame, so the
            // target stays fixed in space while the work object moves.
            this.MatInActiveWobj = workobjectMtx.Inverse() * (beforeUpdated * this.MatInActiveWobj);
        }

        /// <summary>
        /// Gets the joint values as double array.
        /// </summary>
        public double[] DoubleJoints()
        {
            // Returns null when Joints is null. Otherwise the result has the same length as
            // Joints.
            double[] result=null;
            if (this.Joints != null)
            {
                result=new double[this.Joints.Length];
                for (int i = 0; i < result.Length; i++)
                {
                    result[i] = this.Joints[i];
                }
            }
            return result;
        }

        /// <summary>
        /// Equal to all elements
        /// </summary>
        /// <param name="rt">RobotTarget</param>
        /// <returns>bool</returns>
        public bool Equals(RobotTarget rt)
        {
            bool a = false;
            // Only a Config of exactly 4 entries and Joints of exactly 6 can compare equal. Joint
            // values are compared exactly. ExAxisValues, SimJoints, MatInActiveWobj and TargetName
            // are not compared.
            if (rt != null &&
                this.TargetInfoIndex == rt.TargetInfoIndex &&
                this.ErrorType == rt.ErrorType &&
                this.Mat.AlmostEquals(rt.Mat) &&
                this.MatInWobj0.AlmostEquals(rt.MatInWobj0) &&
                this.Config.Length == 4 && this.Config.Length == rt.Config.Length)
            {
                bool aConfigEqual = true;
                for (int i = 0; i < this.Config.Length; i++)
                {
                    if (this.Config[i] != rt.Config[i])
                    {
                        aConfigEqual = false;
                        break;
                    }
                }
                if (aConfigEqual && this.Joints.Length == 6 && this.Joints.Length == rt.Joints.Length)
                {
                    aConfigEqual = true;
                    for (int i = 0; i < this.Joints.Length; i++)
                    {
                        if (this.Joints[i] != rt.Joints[i])
                        {
                            aConfigEqual = false;
                            break;
                        }
                    }
                    if (aConfigEqual && this.JointTarget == rt.JointTarget)
                    {
                        a = true;
                    }
                }
            }
            return a;
        }

        public RobotTarget Clone()
        {
            // The clone gets TargetInfoIndex -1 and its own arrays. Instruction is the same
            // reference as the source, and OperationIndex is not copied.
            var t = new RobotTarget(this.MatInActiveWobj, this.MatInWobj0, this.Mat, this.ExAxisValues,-1);
            t.ErrorType = this.ErrorType;
            for (int i = 0; i < this.Config.Length; i++)
            {
                t.Config[i] = this.Config[i];
            }
            for (int i = 0; i < this.Joints.Length; i++)
            {
                t.Joints[i] = this.Joints[i];
            }
            for (int i = 0; i < this.SimJoints.Length; i++)
            {
                t.SimJoints[i] = this.SimJoints[i];
            }
            t.JointTarget = this.JointTarget;
            t.TranslationForTrack = this.TranslationForTrack;
            t.Collision = this.Collision;
            t.Instruction = this.Instruction;
            t.TargetName = this.TargetName;
            return t;
        }

    }
}

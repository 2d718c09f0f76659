namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// The motion of a robot instruction. The first four keep the numbers of the common data's
    /// RapidMoveType. The RAPID instruction names and the names used by the reload are other names
    /// for the same four motions, so a path read back from RAPID exports and matches like one
    /// built here. No member is -1: the target list uses -1 for "no motion".
    /// </summary>
    public enum MoveType
    {
        Linear = 0,
        Joint = 1,
        Circular = 2,
        AbsJoint = 3,
        Undefined,
        Invalid,
        Error,
        Fine,
        Nozone,
        ToolMove,
        JTrigger,

        #region Other names

        MoveL = Linear,
        MoveJ = Joint,
        MoveC = Circular,
        MoveAbsJ = AbsJoint,
        /// <summary>
        /// A linear move read back by the reload.
        /// </summary>
        Ldl = Linear,
        /// <summary>
        /// A circular move read back by the reload.
        /// </summary>
        CIR = Circular,
        /// <summary>
        /// A move to a target given by joint values, such as the home position; it is exported as
        /// an absolute joint move.
        /// </summary>
        JointTarget = AbsJoint

        #endregion
    }
}

namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// A change read from the CNC code that starts a new program group or operation before the
    /// next move, e.g. a tool change or another sub-coordinate system. GCStateData hands it to the
    /// next cutter location it emits (CLBaseInfo.pathAttrs) and CNCCodeParser.ConvertTarget passes
    /// it to PathGroupInterface.ChangeProgramGroupAndOperation.
    /// </summary>
    public class CLPathAttribute
    {
        /// <summary>
        /// UDE behavior that stands for a tool change.
        /// </summary>
        public const string kUDEBehaviorToolChange = "ToolChange";

        #region Membership Variables and Associated Methods.

        /// <summary>
        /// The behavior that caused the change: a sub-coordinate system (SubCoord0..SubCoord6) or UDE
        /// for a tool change.
        /// </summary>
        public e_CNCBehavior Behavior;
        /// <summary>
        /// The word as written, e.g. "G55", or the tool number of a tool change.
        /// </summary>
        public string Value;
        /// <summary>
        /// True when the targets after this change belong to a new program group, not only to a
        /// new operation of the current one.
        /// </summary>
        public bool NeedChangeProgramGroup;

        #endregion

        #region Constructors.

        public CLPathAttribute(e_CNCBehavior behavior, string value, bool needChangeProgramGroup)
        {
            Behavior = behavior;
            Value = value;
            NeedChangeProgramGroup = needChangeProgramGroup;
        }

        #endregion
    }
}

namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// What a rule does. G-code rules (GcodeRule, GcodeAtt) read a code word as one of these;
    /// export rules (ExportRule) name the part of a RAPID module or the kind of move they write,
    /// stored as the member name.
    /// </summary>
    public enum e_CNCBehavior
    {
        #region G-code motions

        RAPID,
        LINEAR,
        CW_ARC,
        CCW_ARC,

        #endregion

        #region G-code words that carry a value

        X,
        Y,
        Z,
        I,
        J,
        K,
        A,
        B,
        C,
        F,
        S,
        /// <summary>
        /// A user defined element; the rule's UDE behavior names it.
        /// </summary>
        UDE,

        #endregion

        #region G-code states

        PLANE_XY,
        PLANE_ZX,
        PLANE_ZY,
        UNIT_INCH,
        UNIT_MM,
        ABSOLUTE,
        INCREMENTAL,
        ZERORESET,
        SPEED1,
        SPEED2,
        SPEED3,
        SPINDLE_CW,
        SPINDLE_CCW,
        MachineCoord,
        /// <summary>
        /// SubCoord0 to SubCoord6 must stay consecutive: the parser takes a coordinate system's
        /// number as its distance from SubCoord1.
        /// </summary>
        SubCoord0,
        SubCoord1,
        SubCoord2,
        SubCoord3,
        SubCoord4,
        SubCoord5,
        SubCoord6,
        TCPMode,
        AxisName,

        #endregion

        #region Export: parts of a module

        FILEHEAD,
        SUBFILEHEAD,
        SPLITMAINFILEHEAD,
        PROHEAD,
        SUBPROHEAD,
        PROCODEHEAD,
        SPLITMAINPROBODY,
        PROCODEEND,
        PROEND,
        UTILS,
        FILEEND,
        AXISACT,
        AXISDEACT,
        TARGETDEF,
        ABSJTARGETDEF,
        FORCELOADDATA,
        FORCEBOOLDECLARE,
        FORCEBEFOREMAINPROC,
        FORCEOPRSTART,
        FORCEOPREND,

        #endregion

        #region Export: moves

        /// <summary>
        /// Circular move; RAPID (joint) and LINEAR serve both the G-code and the export.
        /// </summary>
        ARC,
        ABSJ,
        PROCESSSTARTRAPID,
        PROCESSVIARAPID,
        PROCESSENDRAPID,
        APPROSTARTRAPID,
        APPROVIARAPID,
        APPROENDRAPID,
        DEPARTSTARTRAPID,
        DEPARTVIARAPID,
        DEPARTENDRAPID,
        PROCESSSTARTLINEAR,
        PROCESSVIALINEAR,
        PROCESSENDLINEAR,
        APPROSTARTLINEAR,
        APPROVIALINEAR,
        APPROENDLINEAR,
        DEPARTSTARTLINEAR,
        DEPARTVIALINEAR,
        DEPARTENDLINEAR,
        PROCESSSTARTARC,
        PROCESSVIAARC,
        PROCESSENDARC,
        APPROSTARTARC,
        APPROVIAARC,
        APPROENDARC,
        DEPARTSTARTARC,
        DEPARTVIAARC,
        DEPARTENDARC

        #endregion
    }
}

using System.Collections.Generic;
using System.Globalization;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// Modal state machine of the G-code parser. For each line GCodeParser calls PrepareNext, hands
    /// over the words that the rules accept (UpdateGBehavior, UpdataUDE, UpdateUDEAtt), then calls
    /// UpdateNoModalState and, unless SkipFlag is set, Execute, which gives the cutter location the
    /// line moves to. Motion mode, absolute/incremental, plane, unit, feed, work offset and UDE
    /// attributes carry over from line to line; axis words, I/J/K, G53/G92 and UDEs belong to one
    /// line. Coordinates are kept in mm.
    /// </summary>
    public class GCStateData
    {
        private const double MM_PER_INCH = 25.4;

        #region Modal state.

        private NC_MoveType _motionMode = NC_MoveType.None;
        private bool _incremental;
        private e_CNCBehavior _plane = e_CNCBehavior.PLANE_XY;
        private bool _inch;
        private float _feed;
        /// <summary>
        /// Offsets of the sub-coordinate systems SubCoord1..SubCoord6, shared with the parser.
        /// </summary>
        private List<double[]> _listSubCoordSys;
        /// <summary>
        /// Active sub-coordinate system as a 0-based index into _listSubCoordSys (SubCoord1 gives 0,
        /// the one in use at the start); -1 for SubCoord0, which has no offset.
        /// </summary>
        private int _subCoordIndex = 0;
        /// <summary>
        /// Offset set by G92 on top of the sub-coordinate system.
        /// </summary>
        private Vector3 _zeroShift = Vector3.ZeroVector;
        private bool _useRotaryAxes;
        /// <summary>
        /// Tool tip in machine coordinates after the last move.
        /// </summary>
        private Vector3 _position = Vector3.ZeroVector;
        /// <summary>
        /// A, B and C in degrees after the last move.
        /// </summary>
        private double[] _rotary = new double[3];
        private List<UDEAtt> _udeAttList = new List<UDEAtt>();
        /// <summary>
        /// Program-group and operation changes waiting for the next move.
        /// </summary>
        private List<CLPathAttribute> _pathAttrs = new List<CLPathAttribute>();

        #endregion

        #region Line state.

        /// <summary>
        /// Axis and arc-centre words of the current line, as written.
        /// </summary>
        private Dictionary<e_CNCBehavior, double> _words = new Dictionary<e_CNCBehavior, double>();
        private bool _zeroReset;
        private bool _machineCoord;
        private List<UDE> _udeList = new List<UDE>();

        #endregion

        #region Constructors.

        /// <summary>
        /// listSubCoordSys holds the X, Y, Z offsets of SubCoord1..SubCoord6. With useRotaryAxes the
        /// tool axis follows the A, B and C words; otherwise it stays +Z.
        /// </summary>
        public GCStateData(List<double[]> listSubCoordSys, bool useRotaryAxes)
        {
            _listSubCoordSys = listSubCoordSys;
            _useRotaryAxes = useRotaryAxes;
        }

        #endregion

        #region Properties.

        public NC_MoveType GetMotionMode
        {
            get { return _motionMode; }
        }

        /// <summary>
        /// Set by UpdateNoModalState for a line that must not move the tool (G92).
        /// </summary>
        public bool SkipFlag
        {
            get;
            private set;
        }

        /// <summary>
        /// User-defined events of the current line; the parser clears it before each line.
        /// </summary>
        public List<UDE> UDElist
        {
            get { return _udeList; }
        }

        #endregion

        #region Member Methods.

        /// <summary>
        /// Starts a new line: forgets the words and one-line commands of the previous one.
        /// </summary>
        public void PrepareNext()
        {
            _words.Clear();
            _zeroReset = false;
            _machineCoord = false;
            SkipFlag = false;
        }

        /// <summary>
        /// Applies one word under the behavior its rule gives it. Returns false when the word has no
        /// value where one is needed, or when the behavior is none of the G-code state's.
        /// </summary>
        public bool UpdateGBehavior(StructKeyword keyword, e_CNCBehavior behavior)
        {
            switch (behavior)
            {
                case e_CNCBehavior.RAPID:
                    _motionMode = NC_MoveType.Rapid;
                    return true;
                case e_CNCBehavior.LINEAR:
                    _motionMode = NC_MoveType.Linear;
                    return true;
                case e_CNCBehavior.CW_ARC:
                    _motionMode = NC_MoveType.CW_Arc;
                    return true;
                case e_CNCBehavior.CCW_ARC:
                    _motionMode = NC_MoveType.CCW_Arc;
                    return true;
                case e_CNCBehavior.X:
                case e_CNCBehavior.Y:
                case e_CNCBehavior.Z:
                case e_CNCBehavior.A:
                case e_CNCBehavior.B:
                case e_CNCBehavior.C:
                case e_CNCBehavior.I:
                case e_CNCBehavior.J:
                case e_CNCBehavior.K:
                    if (keyword.Decimal == StructKeyword.INVALID_VALUE)
                        return false;
                    _words[behavior] = keyword.DoubleValue;
                    return true;
                case e_CNCBehavior.F:
                    if (keyword.Decimal == StructKeyword.INVALID_VALUE)
                        return false;
                    _feed = (float)(keyword.DoubleValue * UnitScale);
                    return true;
                case e_CNCBehavior.S:
                    // Spindle speed does not change the cutter path.
                    return keyword.Decimal != StructKeyword.INVALID_VALUE;
                case e_CNCBehavior.PLANE_XY:
                case e_CNCBehavior.PLANE_ZX:
                case e_CNCBehavior.PLANE_ZY:
                    _plane = behavior;
                    return true;
                case e_CNCBehavior.UNIT_INCH:
                    _inch = true;
                    return true;
                case e_CNCBehavior.UNIT_MM:
                    _inch = false;
                    return true;
                case e_CNCBehavior.ABSOLUTE:
                    _incremental = false;
                    return true;
                case e_CNCBehavior.INCREMENTAL:
                    _incremental = true;
                    return true;
                case e_CNCBehavior.ZERORESET:
                    _zeroReset = true;
                    return true;
                case e_CNCBehavior.MachineCoord:
                    _machineCoord = true;
                    return true;
                case e_CNCBehavior.SPEED1:
                case e_CNCBehavior.SPEED2:
                case e_CNCBehavior.SPEED3:
                case e_CNCBehavior.SPINDLE_CW:
                case e_CNCBehavior.SPINDLE_CCW:
                case e_CNCBehavior.TCPMode:
                    // Feed mode, spindle and TCP mode are accepted; they do not change the cutter
                    // locations.
                    return true;
                case e_CNCBehavior.SubCoord0:
                case e_CNCBehavior.SubCoord1:
                case e_CNCBehavior.SubCoord2:
                case e_CNCBehavior.SubCoord3:
                case e_CNCBehavior.SubCoord4:
                case e_CNCBehavior.SubCoord5:
                case e_CNCBehavior.SubCoord6:
                    int index = behavior == e_CNCBehavior.SubCoord0 ? -1 : behavior - e_CNCBehavior.SubCoord1;
                    if (index != _subCoordIndex)
                    {
                        _subCoordIndex = index;
                        _pathAttrs.Add(new CLPathAttribute(behavior, WordText(keyword), true));
                    }
                    return true;
                case e_CNCBehavior.UDE:
                    // A rule word mapped to UDE becomes an event named after the word, e.g. "M8".
                    _udeList.Add(new UDE(WordText(keyword), string.Empty, null));
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Adds a user-defined event of the current line, with the word's value. A tool change also
        /// starts a new program group before the next move.
        /// </summary>
        public bool UpdataUDE(StructKeyword keyword, string UDEbehavior)
        {
            if (keyword.Decimal == StructKeyword.INVALID_VALUE)
                return false;
            string value = keyword.Decimal.ToString(CultureInfo.InvariantCulture);
            _udeList.Add(new UDE(UDEbehavior, value, null));
            if (UDEbehavior == CLPathAttribute.kUDEBehaviorToolChange)
            {
                _pathAttrs.Add(new CLPathAttribute(e_CNCBehavior.UDE, value, true));
            }
            return true;
        }

        /// <summary>
        /// Sets a user-defined attribute; it stays on every following move until the same attribute
        /// is set again.
        /// </summary>
        public void UpdateUDEAtt(StructKeyword keyword, string UDEbehavior)
        {
            _udeAttList.RemoveAll(att => att._UDEbehavior == UDEbehavior);
            _udeAttList.Add(new UDEAtt(UDEbehavior, keyword.Decimal.ToString(CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Applies the one-line commands once the whole line is read. G92 makes the given X, Y, Z
        /// the program coordinates of the point where the tool is, and the line does not move.
        /// </summary>
        public void UpdateNoModalState()
        {
            if (_zeroReset)
            {
                Vector3 subCoord = SubCoordOffset();
                for (int i = 0; i < 3; i++)
                {
                    double value;
                    if (_words.TryGetValue(LinearAxes[i], out value))
                    {
                        _zeroShift[i] = _position[i] - value * UnitScale - subCoord[i];
                    }
                }
                SkipFlag = true;
            }
        }

        /// <summary>
        /// Moves the tool by the axis words of the current line in the current motion mode. Returns
        /// null when the line has no move: no axis word (nor, for an arc, an I/J/K word), or no
        /// motion mode yet.
        /// </summary>
        public CLBaseInfo Execute()
        {
            bool isArc = _motionMode == NC_MoveType.CW_Arc || _motionMode == NC_MoveType.CCW_Arc;
            bool hasIJK = _words.ContainsKey(e_CNCBehavior.I) || _words.ContainsKey(e_CNCBehavior.J)
                || _words.ContainsKey(e_CNCBehavior.K);
            bool hasAxis = false;
            foreach (e_CNCBehavior axis in LinearAxes)
                hasAxis |= _words.ContainsKey(axis);
            foreach (e_CNCBehavior axis in RotaryAxes)
                hasAxis |= _words.ContainsKey(axis);
            if (_motionMode == NC_MoveType.None || !(hasAxis || (isArc && hasIJK)))
            {
                return null;
            }

            // G53 gives machine coordinates for this line only.
            Vector3 offset = _machineCoord ? Vector3.ZeroVector : SubCoordOffset() + _zeroShift;
            for (int i = 0; i < 3; i++)
            {
                double value;
                if (_words.TryGetValue(LinearAxes[i], out value))
                {
                    if (_incremental && !_machineCoord)
                        _position[i] += value * UnitScale;
                    else
                        _position[i] = value * UnitScale + offset[i];
                }
                if (_words.TryGetValue(RotaryAxes[i], out value))
                {
                    _rotary[i] = _incremental ? _rotary[i] + value : value;
                }
            }

            CLBaseInfo result;
            if (isArc)
            {
                CLCircleInfo circle = new CLCircleInfo(_position, ToolAxis(), _feed, _motionMode == NC_MoveType.CW_Arc, PlaneNormal());
                circle.IsIJKFlag = hasIJK;
                if (hasIJK)
                {
                    double value;
                    for (int i = 0; i < 3; i++)
                    {
                        if (_words.TryGetValue(CentreWords[i], out value))
                            circle.IJKOffset[i] = value * UnitScale;
                    }
                    circle.Radius = circle.IJKOffset.Length();
                }
                result = circle;
            }
            else
            {
                result = new CLBaseInfo(_motionMode == NC_MoveType.Rapid ? CL_MoveType.Joint : CL_MoveType.Linear,
                    _position, ToolAxis(), _feed);
            }

            result.UDElist.AddRange(_udeList);
            foreach (UDEAtt att in _udeAttList)
            {
                result.UDEAttList.Add(att.Clone() as UDEAtt);
            }
            result.pathAttrs.AddRange(_pathAttrs);
            _pathAttrs.Clear();
            return result;
        }

        #endregion

        #region Helpers.

        private static readonly e_CNCBehavior[] LinearAxes = { e_CNCBehavior.X, e_CNCBehavior.Y, e_CNCBehavior.Z };
        private static readonly e_CNCBehavior[] RotaryAxes = { e_CNCBehavior.A, e_CNCBehavior.B, e_CNCBehavior.C };
        private static readonly e_CNCBehavior[] CentreWords = { e_CNCBehavior.I, e_CNCBehavior.J, e_CNCBehavior.K };

        private double UnitScale
        {
            get { return _inch ? MM_PER_INCH : 1.0; }
        }

        private static string WordText(StructKeyword keyword)
        {
            return keyword.Key.ToString() + keyword.Decimal.ToString(CultureInfo.InvariantCulture);
        }

        private Vector3 SubCoordOffset()
        {
            if (_subCoordIndex < 0)
                return Vector3.ZeroVector;
            double[] offset = _listSubCoordSys[_subCoordIndex];
            return new Vector3(offset[0], offset[1], offset[2]);
        }

        /// <summary>
        /// Normal of the arc plane: G17 +Z, G18 +Y, G19 +X, so that G3 turns positively about it.
        /// </summary>
        private Vector3 PlaneNormal()
        {
            switch (_plane)
            {
                case e_CNCBehavior.PLANE_ZX:
                    return Vector3.YVector;
                case e_CNCBehavior.PLANE_ZY:
                    return Vector3.XVector;
                default:
                    return Vector3.ZVector;
            }
        }

        /// <summary>
        /// +Z turned by A about X, then B about Y, then C about Z; +Z when the file drives no rotary
        /// axis.
        /// </summary>
        private Vector3 ToolAxis()
        {
            if (!_useRotaryAxes)
                return Vector3.ZVector;
            double a = Globals.DegToRad(_rotary[0]);
            double b = Globals.DegToRad(_rotary[1]);
            double c = Globals.DegToRad(_rotary[2]);
            double x = System.Math.Cos(a) * System.Math.Sin(b);
            double y = -System.Math.Sin(a);
            double z = System.Math.Cos(a) * System.Math.Cos(b);
            return new Vector3(x * System.Math.Cos(c) - y * System.Math.Sin(c), x * System.Math.Sin(c) + y * System.Math.Cos(c), z);
        }

        #endregion
    }
}

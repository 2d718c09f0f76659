/*
 * Holds one CAM target: a source matrix, a working matrix, its world-frame matrix, motion type,
 * feed, user-defined data and six external-axis values. For protobuf, the matrices are packed into
 * a 15-value buffer before serialization and rebuilt afterwards. Mat is stored only as a
 * translation offset from MatSrc. The constructors fill every list and the axis array. Clone
 * builds new lists of cloned elements, and UpdateMatInWobj0 derives the world matrix from Mat and
 * an active work object frame.
 */
using System.Collections.Generic;
using DRAVEVIO.Robotics.Math;
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Process.Motion;

namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// Class for target information
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    public class TargetInfo
    {
        /// <summary>
        /// The packed matrix values; they are only meaningful around a protobuf pass.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        double[] Buf { get; set; }

        # region before and after Serialization
        /// <summary>
        /// data preparation
        /// </summary>
        [ProtoBeforeSerialization]
        public void ProtoBeforeSerialization()
        {
            // Layout: MatSrc translation in 0–2 and EulerZYX angles in 3–5, Mat translation minus
            // MatSrc translation in 6–8, MatInWobj0 translation in 9–11 and angles in 12–14. Mat's
            // rotation is not stored. Example: MatSrc at (100, 0, 50) and Mat at (100, 0, 80)
            // store (0, 0, 30) in Buf[6..8].
            Buf = new double[15];
            var matsrcTrans = MatSrc.Translation;
            var matsourceEuler = MatSrc.EulerZYX;
            for (int i = 0; i < 3; i++) { Buf[i] = matsrcTrans[i]; }
            for (int i = 0; i < 3; i++) { Buf[i + 3] = matsourceEuler[i]; }
            var matTrans = Mat.Translation;
            for (int i = 0; i < 3; i++) { Buf[i + 6] = matTrans[i] - matsrcTrans[i]; }
            var mat0WobjTrans = MatInWobj0.Translation;
            var mat0WobjEuler = MatInWobj0.EulerZYX;
            for (int i = 0; i < 3; i++) { Buf[i + 9] = mat0WobjTrans[i]; }
            for (int i = 0; i < 3; i++) { Buf[i + 12] = mat0WobjEuler[i]; }
        }

        /// <summary>
        /// data recovery
        /// </summary>
        [ProtoAfterDeserialization]
        public void ProtoAfterDeserialization()
        {
            var matsrcTrans = new Vector3(Buf[0], Buf[1], Buf[2]);
            var matsourceEuler = new Vector3(Buf[3], Buf[4], Buf[5]);
            this.MatSrc = new Matrix4(matsrcTrans, matsourceEuler);
            // Mat is rebuilt from MatSrc's translation plus the stored offset, using MatSrc's
            // angles, so it comes back with MatSrc's orientation. Continuing the example, (0, 0,
            // 30) + (100, 0, 50) restores (100, 0, 80).
            var matTrans = new Vector3(Buf[6] + matsrcTrans[0], Buf[7] + matsrcTrans[1], Buf[8] + matsrcTrans[2]);
            this.Mat = new Matrix4(matTrans, matsourceEuler);
            this.MatInWobj0 = new Matrix4(new Vector3(Buf[9], Buf[10], Buf[11]), new Vector3(Buf[12], Buf[13], Buf[14]));
            // No constructor ran, so lists that were empty or absent in the stream are null here
            // and are recreated.
            if (this.UDEAttList == null)
            {
                this.UDEAttList = new List<UDEAtt>();
            }
            if (this.UDElist == null)
            {
                this.UDElist = new List<UDE>();
            }
            // 添加外部轴
            if (this._exAxisValues == null)
            {
                // Six external-axis slots; RobotTarget.INVALID_EXAXIS_VALUE is the value every constructor
                // also uses for each slot.
                _exAxisValues = new double[]{RobotTarget.INVALID_EXAXIS_VALUE, RobotTarget.INVALID_EXAXIS_VALUE,
                    RobotTarget.INVALID_EXAXIS_VALUE, RobotTarget.INVALID_EXAXIS_VALUE, RobotTarget.INVALID_EXAXIS_VALUE,
                    RobotTarget.INVALID_EXAXIS_VALUE};
            }
        }
        # endregion

        # region binary data attribute
        // now coded in buffer - DO NOT DELETE
        public Matrix4 MatSrc;
        /// <summary>
        /// MatSrc, Mat and MatInWobj0 reach the stream only through Buf. MatInActiveWobj, ErrorType
        /// and the external-axis values are not serialized.
        /// </summary>
        public Matrix4 Mat;
        [ProtoMember(3, IsRequired = true)]
        public e_MotionType Type;
        [ProtoMember(4, IsRequired = true)]
        public float Federate;

        [ProtoMember(5)]
        public List<UDE> UDElist;
        [ProtoMember(6)]
        public List<UDEAtt> UDEAttList;
        public MotionErrorType ErrorType;

        public Matrix4 MatInWobj0; // 世界坐标的mat
        public Matrix4 MatInActiveWobj;
        private double[] _exAxisValues;
        /// <summary>
        /// Returns the array itself, so callers can write axis values into it. After construction
        /// or deserialization it has six entries.
        /// </summary>
        public double[] ExAxisValues { get { return _exAxisValues; } }

        /// <summary>Add a user defined element</summary>
        /// <param name="ude">Defined element</param>
        public void AddUDE(UDE ude)
        {
            this.UDElist.Add(ude);
        }
        /// <summary>Add an user defined attribute</summary>
        /// <param name="att">Defined attribute</param>
        public void AddUDEAtt(UDEAtt att)
        {
            this.UDEAttList.Add(att);
        }
        /// <summary>Add a list of user defined elements</summary>
        /// <param name="udes">List of user defined elements</param>
        public void AddUDEs(List<UDE> udes)
        {
            this.UDElist.AddRange(udes);
        }
        /// <summary>Add a list of user defined attributes</summary>
        /// <param name="atts">List of user defined attributes</param>
        public void AddUDEAtts(List<UDEAtt> atts)
        {
            this.UDEAttList.AddRange(atts);
        }
        # endregion
        # region constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public TargetInfo()
        {
            // Defaults: identity frames, Joint motion and a feed of 250.
            MatSrc = Matrix4.Identity;
            Mat = Matrix4.Identity;
            MatInActiveWobj = Matrix4.Identity;
            MatInWobj0 = Matrix4.Identity;
            
            Type = e_MotionType.Joint;
            Federate = 250;
            UDEAttList = new List<UDEAtt>();
            UDElist = new List<UDE>();
            // 添加外部轴
            _exAxisValues = new double[]{RobotTarget.INVALID_EXAXIS_VALUE, RobotTarget.INVALID_EXAXIS_VALUE,
                RobotTarget.INVALID_EXAXIS_VALUE, RobotTarget.INVALID_EXAXIS_VALUE, RobotTarget.INVALID_EXAXIS_VALUE,
                RobotTarget.INVALID_EXAXIS_VALUE};
        }
        public TargetInfo(Matrix4 mat, bool isRCS, e_MotionType type, float feed)
        {
            {
                
                this.MatSrc = mat;
                this.MatInActiveWobj = Matrix4.Identity;
                if (isRCS)
                {
                    // For an RCS matrix, the first three components of MatSrc.y and MatSrc.z are
                    // negated before Mat takes the copy. MatInActiveWobj starts as identity.
                    MatSrc.y = new Vector4(-MatSrc.y.x, -MatSrc.y.y, -MatSrc.y.z, MatSrc.y.w);
                    MatSrc.z = new Vector4(-MatSrc.z.x, -MatSrc.z.y, -MatSrc.z.z, MatSrc.y.w);
                }
                Mat= this.MatSrc;
            }
            Type = type;
            Federate = feed;
            UDEAttList = new List<UDEAtt>();
            UDElist = new List<UDE>();
            // 添加外部轴
            _exAxisValues = new double[]{RobotTarget.INVALID_EXAXIS_VALUE, RobotTarget.INVALID_EXAXIS_VALUE,
                RobotTarget.INVALID_EXAXIS_VALUE, RobotTarget.INVALID_EXAXIS_VALUE, RobotTarget.INVALID_EXAXIS_VALUE,
                RobotTarget.INVALID_EXAXIS_VALUE};
        }
        #endregion

        /// <summary>
        /// Clone a target
        /// </summary>
        /// <returns>Clone of target</returns>
        public TargetInfo Clone()
        {
            // The default constructor supplies empty lists and a six-slot axis array. The clone
            // fills them with Clone() copies of each UDEAtt and UDE and copies the axis values one
            // by one, so no list or array is shared. ErrorType is not copied.
            TargetInfo ri = new TargetInfo();

            ri.MatSrc = this.MatSrc;
            ri.Mat = this.Mat;
            ri.MatInActiveWobj = this.MatInActiveWobj;
            ri.MatInWobj0 = this.MatInWobj0;
            ri.Type = this.Type;
            ri.Federate = this.Federate;

            foreach (UDEAtt att in this.UDEAttList)
            {
                ri.AddUDEAtt(att.Clone() as UDEAtt);
            }
            foreach (UDE ude in this.UDElist)
            {
                ri.AddUDE(ude.Clone() as UDE);
            }
            for (int i = 0; i < this._exAxisValues.Length; i++)
            {
                ri._exAxisValues[i] = this._exAxisValues[i];
            }
            return ri;
        }
        /// <summary>
        /// Update the matrix in world coordinates
        /// </summary>
        public void UpdateMatInWobj0( Matrix4 matActWobj )
        {
            // A NaN work object matrix skips MatM2MM and goes to Transform2World as given;
            // otherwise the local copy is converted first. The result replaces MatInWobj0, based
            // on the current Mat.
            if (!matActWobj.IsNaN)
            {
                TargetInfoHelper.MatM2MM(ref matActWobj);
            }
            MatInWobj0 = TargetInfoHelper.Transform2World(Mat, matActWobj);
        }

        /// <summary>
        /// Update the matrix in world coordinates, with external axes
        /// </summary>
        public void UpdateMatInWobj0(Matrix4 matActWobj, RsMechanicalUnit[] exAxisList)
        {
            // Same conversion as the one-argument overload.
            if (!matActWobj.IsNaN)
            {
                TargetInfoHelper.MatM2MM(ref matActWobj);
            }
            MatInWobj0 = TargetInfoHelper.Transform2World(Mat, matActWobj);
        }
        /// <summary>
        /// 判断是否忽略不可达解的分布系数检查
        /// </summary>
        public bool IgnoreLinearTrackStrategy
        {
            get
            {
                bool ignore = false;
                // True as soon as one attribute has the behavior "its" with a value that parses to
                // 1. An empty list gives false, and int.Parse throws on a non-numeric value in
                // such an attribute.
                foreach (var att in UDEAttList)
                {
                    if (att._UDEbehavior == "its" && int.Parse(att._value) == 1)
                    {
                        ignore = true;
                        break;
                    }
                }
                return ignore;
            }
        }

        /// <summary>
        /// Compare this target with another target
        /// </summary>
        /// <param name="t">Target for compared</param>
        /// <returns>Compared result</returns>
        public bool Equals(TargetInfo t)
        {
            bool result = false;

            // Compares the four matrices with AlmostEquals. Type, Federate, the UDE lists and the
            // axis values are not compared, and a null t throws.
            if (MatSrc.AlmostEquals(t.MatSrc)
                && Mat.AlmostEquals(t.Mat)
                && MatInWobj0.AlmostEquals(t.MatInWobj0)
                && MatInActiveWobj.AlmostEquals(t.MatInActiveWobj))
            {
                result = true;
            }

            return result;
        }
    }
}

/*
 * Stores a machining pose as three matrices with its process type, and keeps an ordered path of
 * such poses. Protobuf cannot store the matrices, so PosInfo packs them into an 18-value buffer
 * just before serialization and rebuilds them just after. PosInfoCollection wraps an ArrayList of
 * poses. Its Reverse swaps the start and end markers and fixes the circular-motion markers while
 * the list is still in forward order, and only then reverses the list. ToGlobal and
 * KeepPosWhenWobjChange re-express the matrices against a work object frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.Math;
using System.Xml.Serialization;
using ProtoBuf;
using ProtoBuf.Meta;


namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// Class for Position & direction information
    /// </summary>
    [Serializable]
    [ProtoContract(SkipConstructor = true)]
    public class PosInfo
    {
        /// <summary>
        /// These matrices have no ProtoMember and travel only through Buf, so any new matrix field
        /// must be added to both serialization hooks.
        /// </summary>
        public Matrix4 RCSMat;
        public Matrix4 CCSMat;
        public Matrix4 TCSMat;
        [ProtoMember(1, IsRequired = true)]
        double[] Buf { get; set; }
        [ProtoMember(2, IsRequired = true)]
        public ProcessType Type { get; set; }
        [ProtoMember(3, IsRequired = true)]
        public double HValue;
        [ProtoMember(4, IsRequired = true)]
        public bool IsCCW;
        /// <summary>
        /// Name, BeltSanderRzGap, PosChange and MotionType are not serialized. Because
        /// SkipConstructor is set, a deserialized object also never runs the constructor that sets
        /// MotionType to Linear.
        /// </summary>
        public string Name { get; set; }
        public double BeltSanderRzGap;
        /// <summary>
        /// 得到刀具方向
        /// </summary>
        public Vector3 ToolDirection
        {
            get
            {
                // The Z axis of CCSMat, scaled to unit length.
                var returnvector = CCSMat.GetAxisVector(Axis.Z);
                returnvector.Normalize();
                return returnvector;
            }
        }
        # region serialization
        [ProtoBeforeSerialization]
        public void ProtoBeforeSerialization()
        {
            // Six values per matrix, translation then EulerZYX angles: RCS in 0–5, CCS in 6–11,
            // TCS in 12–17. ProtoAfterDeserialization reads the same offsets. For example, a
            // CCSMat translation of (10, 20, 30) lands in Buf[6..8].
            Buf = new double[18];
            var rcstrans = RCSMat.Translation;
            var rcseuler = RCSMat.EulerZYX;
            for (int i = 0; i < 3; i++) { Buf[i] = rcstrans[i]; }
            for (int i = 0; i < 3; i++) { Buf[i + 3] = rcseuler[i]; }
            var cctrans = CCSMat.Translation;
            var cceuler = CCSMat.EulerZYX;
            for (int i = 0; i < 3; i++) { Buf[i + 6] = cctrans[i]; }
            for (int i = 0; i < 3; i++) { Buf[i + 9] = cceuler[i]; }
            var tctrans = TCSMat.Translation;
            var tceuler = TCSMat.EulerZYX;
            for (int i = 0; i < 3; i++) { Buf[i + 12] = tctrans[i]; }
            for (int i = 0; i < 3; i++) { Buf[i + 15] = tceuler[i]; }
        }

        [ProtoAfterDeserialization]
        public void ProtoAfterDeserialization()
        {
            // Rebuilds each matrix from its translation and angles at the offsets written before
            // serialization.
            RCSMat = new Matrix4(new Vector3(Buf[0], Buf[1], Buf[2]), new Vector3(Buf[3], Buf[4], Buf[5]));
            CCSMat = new Matrix4(new Vector3(Buf[6], Buf[7], Buf[8]), new Vector3(Buf[9], Buf[10], Buf[11]));
            TCSMat = new Matrix4(new Vector3(Buf[12], Buf[13], Buf[14]), new Vector3(Buf[15], Buf[16], Buf[17]));
        }
        # endregion
        public PosAdjustment PosChange = new PosAdjustment(false);
        /// <summary>
        /// Motion type (approach or depart)
        /// </summary>
        public e_MotionType MotionType { set; get; }
        /// <summary>
        /// Constructor
        /// </summary>
        public PosInfo()
        {
            MotionType = e_MotionType.Linear;
        }

        /// <summary>
        /// Backup position data into another one
        /// </summary>
        /// <param name="pi">other position info</param>
        public void CopyTo(PosInfo pi)
        {
            // BeltSanderRzGap and PosChange of the target are left as they were.
            pi.RCSMat = this.RCSMat;
            pi.CCSMat = this.CCSMat;
            pi.TCSMat = this.TCSMat;
            pi.Type = this.Type;
            pi.IsCCW = this.IsCCW;
            pi.HValue = this.HValue;
            pi.MotionType = this.MotionType;
            pi.Name = this.Name;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="motionType">Motion type (approach or depart)</param>
        /// <param name="type">ProcessType</param>
        /// <param name="rcsMtx">RCS matrix</param>
        /// <param name="ccwDirection">Direction</param>
        public PosInfo(e_MotionType motionType, ProcessType type, Matrix4 rcsMtx, Matrix4 ccsMtx, Matrix4 tcpMtx, bool ccwDirection)
        {
            MotionType = motionType;
            Type = type;
            RCSMat = rcsMtx;
            CCSMat = ccsMtx;
            TCSMat = tcpMtx;
            IsCCW = ccwDirection;
        }
        public bool IsDeparting()
        {
            if ((Type == ProcessType.DepartEnd)
                || (Type == ProcessType.DepartStart)
                || (Type == ProcessType.DepartVia))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public bool IsApproach()
        {
            if ((Type == ProcessType.ApproachEnd)
                || (Type == ProcessType.ApproachStart)
                || (Type == ProcessType.ApproachVia))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 被修改自坐标系（工作对象）影响后的位置调整
        /// </summary>
        public void KeepPosWhenWobjChange(Matrix4 workobjectMtx, Matrix4 beforeUpdated)
        {
            TargetInfoHelper.MatM2MM(ref workobjectMtx);
            TargetInfoHelper.MatM2MM(ref beforeUpdated);
            // Each pose becomes inverse(new frame) × old frame × pose, so new frame × result
            // equals old frame × old pose. The pose keeps its place, while its numbers now refer
            // to the new work object.
            RCSMat = workobjectMtx.Inverse() * (beforeUpdated * RCSMat);
            CCSMat = workobjectMtx.Inverse() * (beforeUpdated * CCSMat);
            TCSMat = workobjectMtx.Inverse() * (beforeUpdated * TCSMat);

        }
    }
    /// <summary>
    /// Class for position & direction information collection
    /// </summary>
    [Serializable]
    [ProtoContract(SkipConstructor = true)]
    public class PosInfoCollection : ICollection
    {
        /// <summary>
        /// Data container
        /// </summary>
        [ProtoMember(1)]
        private ArrayList DataArray = new ArrayList();

        /// <summary>
        /// With SkipConstructor the field initializer does not run, and an empty list may be absent
        /// from the stream, so a null DataArray is recreated here.
        /// </summary>
        [ProtoAfterDeserialization]
        private void EnsureDataArray()
        {
            if (DataArray == null)
            {
                DataArray = new ArrayList();
            }
        }
        /// <summary>
        /// Indexer
        /// </summary>
        /// <param name="index">Index</param>
        /// <returns>PostInfo object</returns>
        public PosInfo this[int index]
        {
            // The "as" cast turns an element that is not a PosInfo into null instead of throwing.
            get { return DataArray[index] as PosInfo; }
            set { DataArray[index] = value; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return this; }
        }

        public IEnumerator GetEnumerator()
        {
            return DataArray.GetEnumerator();
        }

        public void CopyTo(Array array, int index)
        {
            DataArray.CopyTo(array, index);
        }
        public int IndexOf( object obj )
        {
            return DataArray.IndexOf( obj );
        }
        /// <summary>
        /// ArrayList.GetRange returns a view, not a copy: writes through it change this collection,
        /// and adding or removing items here invalidates the view.
        /// </summary>
        public ArrayList GetRange( int index, int count )
        {
            return DataArray.GetRange(index, count);
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public PosInfoCollection()
        {
        }

        /// <summary>
        /// 在调整处理类型(process type),圆弧运动类型(circular motion type),和连续段顺序(order of the continuous sections)后，反转(reverse)路线。
        /// </summary>
        public void Reverse()
        {
            foreach (PosInfo pi in this)
            {

                if (pi.Type == ProcessType.ProcStart)
                {
                    pi.Type = ProcessType.ProcEnd;

                }
                else if (pi.Type == ProcessType.ProcEnd)
                {
                    pi.Type = ProcessType.ProcStart;
                }

            }
            // Must run before DataArray.Reverse, because it matches the circular patterns in their
            // forward order.
            ReverseCircularMotionTypes();
            DataArray.Reverse();
        }
        /// <summary>
        /// 当圆弧中有有圆弧出入口时需要不变
        /// </summary>
        private void ReverseCircularMotionTypes()
        {
            // CircularMotionOrder has five entries, so Stratindexmotion is Linear and
            // Endindexmotion is Circular. The offsets Indexnumber-4 to Indexnumber-1 are therefore
            // 1 to 4 places after j.
            int Indexnumber = CircularMotionOrder.Count();
            var Stratindexmotion = CircularMotionOrder[0];
            var Endindexmotion = CircularMotionOrder[Indexnumber - 1];

            // Walks backwards so that a Linear written at a higher index is never reached and
            // matched a second time.
            for (int j = Count - 1; j >= 0; j--)
            {
                if (this[j].MotionType == Stratindexmotion)
                {
                    // Full arc of Linear, CircularVia, Circular, CircularVia, Circular at j..j+4:
                    // the first and last types trade places.
                    if ((j + Indexnumber - 1 < Count)
                        && (this[j + Indexnumber - 1].MotionType == Endindexmotion)
                        && (this[j + Indexnumber - 2].MotionType == CircularMotionOrder[Indexnumber-2])
                        && (this[j + Indexnumber - 3].MotionType == CircularMotionOrder[Indexnumber-3])
                        && (this[j + Indexnumber - 4].MotionType == CircularMotionOrder[Indexnumber-4]))
                    {
                        this[j].MotionType = Endindexmotion;
                        this[j + Indexnumber - 1].MotionType = Stratindexmotion;
                    }
                    else if ((j + Indexnumber - 3 < Count)
                        && (this[j + Indexnumber - 3].MotionType == Endindexmotion)
                        && (this[j + Indexnumber - 4].MotionType == CircularMotionOrder[Indexnumber-4]))
                    {
                        this[j].MotionType = Endindexmotion;
                        this[j + 2].MotionType = Stratindexmotion;
                    }
                }
            }

        }
        /// <summary>
        /// Add a position
        /// </summary>
        /// <param name="Positions">PosInfo object</param>
		public void Add(PosInfo Positions)
		{
            DataArray.Add(Positions);
		}
		/// <summary>
		/// Add a position collection
		/// </summary>
		/// <param name="Positions">Position collection</param>
		public void AddRange( PosInfoCollection Positions)
		{
			DataArray.AddRange(Positions);
		}
        /// <summary>
        /// Insert a position info
        /// </summary>
        /// <param name="index">Index</param>
        /// <param name="Position">Position</param>
		public void Insert( int index, PosInfo Position )
		{
			// An index outside 0..Count, or a null position, is skipped without an error.
			if ((index >= 0) && (index <= DataArray.Count) && (Position!=null))
			{
				DataArray.Insert( index, Position );
			}
		}
		public void RemoveAt( int index )
		{
            DataArray.RemoveAt(index);
		}
		/// <summary>
        /// Get length of position collection
		/// </summary>
		public int Count
		{
			get { return DataArray.Count; }
		}
        /// <summary>
        /// Clear position collection
        /// </summary>
		public void Clear()
		{
            DataArray.Clear();
		}

        /// <summary>
        /// Convert Mat into world
        /// </summary>
        /// <param name="Wobj">Wobj matrix</param>
        /// <returns>PosInfoCollection</returns>
        public PosInfoCollection ToGlobal(Matrix4 Wobj)
        {
            // Each matrix is premultiplied by Wobj. HValue, Name, BeltSanderRzGap and PosChange
            // are not carried into the copies.
            PosInfoCollection ret = new PosInfoCollection();
            
            foreach (PosInfo pi in this)
            {
                ret.Add(new PosInfo(pi.MotionType, pi.Type, Wobj.Multiply(pi.RCSMat), Wobj.Multiply(pi.CCSMat), Wobj.Multiply(pi.TCSMat), pi.IsCCW));
            }

            return ret;
        }


        /// <summary>
        /// The arc pattern matched by ReverseCircularMotionTypes, which needs at least five entries
        /// here.
        /// </summary>
        [XmlIgnore]
        public static e_MotionType[] CircularMotionOrder = {e_MotionType.Linear, e_MotionType.CircularVia, e_MotionType.Circular,
                                                         e_MotionType.CircularVia, e_MotionType.Circular};
    }
}

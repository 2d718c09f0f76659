/*
 * Represents one robot move instruction: a motion type, up to two targets, speed, user-defined
 * elements and attributes, path events and zone data. CAMInstructionNode adds the PosInfo poses on
 * top of this. The target setters link each target back to its instruction. Name, InsiteName and
 * ExportName are all derived from NumberName, and the target names are built from ExportName.
 * CopyTo and Clone copy a node field by field, cloning the targets but sharing the event lists.
 * The Keep…WhenWobjChange methods re-express poses and targets after the work object frame
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.Discovery;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.Process.Motion;
using ProtoBuf;
using ProtoBuf.Meta;
using System.Linq;
namespace DRAVEVIO.Robotics.Process.Machining
{
	/// <summary>
	/// Class for robot instruction node
	/// </summary>
    [ProtoContract]
	[ProtoInclude(16, typeof(CAMInstructionNode))]
	public class RobotInstructionNode
	{
		/// <summary>Prefix of robot instruction if it's not modified by user</summary>
		public const string NAME_PREFIX = "Instruction_";

		/// <summary>Motion type of instruction</summary>
        [ProtoMember(1)]
		public MoveType MotionType;
		/// <summary>Target 1 of instruction</summary>
		private RobotTarget _target1;
		/// <summary>Target 2 of instruction</summary>
		private RobotTarget _target2;
		/// <summary>Speed of instruction</summary>
        [ProtoMember(4)]
		public double Speed;
		/// <summary>UDE of instruction</summary>
        [ProtoMember(5)]
		public List<UDE> UDElist=new List<UDE>();
		/// <summary>UDE Attributes of instruction</summary>
        [ProtoMember(6)]
		public List<UDEAtt> UDEAttList = new List<UDEAtt>();
        /// <summary>Number of instruction name</summary>
        [ProtoMember(7)]
		public string NumberName;
		/// <summary>Flag of customized name</summary>
        [ProtoMember(8)]
		public bool CustomizedName;
        /// <summary>SpeedName of instruction</summary>
        [ProtoMember(9)]
		public string SpeedName;
        /// <summary>ProcessType of instruction</summary>
        [ProtoMember(10)]
        public ProcessType ProcessType;
        /// <summary>
        /// StatusInt is a bit set; its bit kStatusKeyNodeInInterpolation backs KeyNode.
        /// </summary>
        [ProtoMember(11)]
        public Double ToolContactHeight;
        [ProtoMember(12)]
        public int StatusInt;
        [ProtoMember(13)]
        public double ToolContactAngle;

        /// <summary>
        /// The backing field of InsiteName is serialized directly, so a stored null makes the
        /// getter fall back to Name again.
        /// </summary>
        [ProtoMember(14)]
        public string _insiteName;
        /// <summary>
        /// Not serialized: only SpeedName, which the SpeedInfo setter keeps in step, survives a
        /// protobuf round trip.
        /// </summary>
        private Speedinfo _speedinfo;

        [ProtoMember(15)]
        public Guid UniqueId;
		/// <summary>
		/// Target 1 of instruction
		/// </summary>
        [ProtoMember(2)]
		public RobotTarget Target1
		{
			get { return _target1; }
			set
			{
				_target1 = value;
				// Also links the target back to this instruction. Because this property is the
				// protobuf member, deserialization goes through this setter and restores that
				// link.
				if (_target1 != null)
				{
					_target1.Instruction = this;
				}
			}
		}

		/// <summary>
		/// Target 2 of instruction
		/// </summary>
        [ProtoMember(3)]
		public RobotTarget Target2
		{
			get { return _target2; }
			set
			{
				_target2 = value;
				if (_target2 != null)
				{
					_target2.Instruction = this;
				}
			}
		}

		/// <summary>Add a user defined element</summary>
		/// <param name="ude">Defined element</param>
		public void AddUDE( UDE ude )
		{
			this.UDElist.Add( ude );
		}
        /// <summary>Add an user defined attribute</summary>
        /// <param name="att">Defined attribute</param>
		public void AddUDEAtt( UDEAtt att )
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
        /// <summary>
        /// Four flags, all false by default. ControlPoint recreates this list when it is null.
        /// </summary>
        private List<bool> controlPoint=new List<bool>() { false,false,false,false};
        /// <summary>
        /// Constructor
        /// </summary>
		public RobotInstructionNode()
		{
            // Every constructor creates the event lists and zone info, and the lazy getters
            // further down recreate them if they are set to null.
            post_Events = new List<PathEvent>();
            pre_Events=new List<PathEvent>();
            zoneinfo = new Zoneinfo();
		}
        /// <summary>
        /// Constructor
        /// </summary>
		/// <param name="type">Motion type</param>
		/// <param name="t1">Target 1</param>
		/// <param name="t2">Target 2</param>
		/// <param name="speed">Speed</param>
		public RobotInstructionNode(MoveType type, RobotTarget t1, RobotTarget t2, double speed)
		{
			// Assigning through Target1 and Target2, rather than the fields, sets each target's
			// back link.
			MotionType = type;
			this.Target1 = t1;
			this.Target2 = t2;
			this.Speed = speed;
            post_Events = new List<PathEvent>();
            pre_Events=new List<PathEvent>();
            zoneinfo = new Zoneinfo();
		}
        /// <summary>
        /// Constructor
        /// </summary>
		/// <param name="type">Motion type</param>
		/// <param name="t1">Target 1</param>
		/// <param name="speed">Speed</param>
		public RobotInstructionNode(MoveType type, RobotTarget t1, double speed) : this(type, t1, null, speed)
        {
            post_Events = new List<PathEvent>();
            pre_Events = new List<PathEvent>();
            zoneinfo = new Zoneinfo();
		}

		/// <summary>
		/// Name of instruction
		/// </summary>
		public string Name
		{
			get
			{
                // Example: NumberName "12" gives "Instruction_12", or just "12" when
                // CustomizedName is set.
                if (CustomizedName)
                {
                    return NumberName;
                }
                else
                {
                    return NAME_PREFIX + NumberName;
                }
			}
		}
        public string InsiteName
        {
            get
            {
                // Defaults to Name on its first read and then keeps that value. Later changes to
                // NumberName or CustomizedName do not show here until UpdataInsiteName or the
                // setter runs.
                if (_insiteName == null) 
                    _insiteName = Name;

                return _insiteName;
            }
            set
            {
                _insiteName = value;
            }
        }
        public string ExportName
        {
            get
            {
                // Replaces every character outside 0-9, a-z, A-Z and underscore with '_'.
                // String.Replace swaps all copies of that character at once, one char for one
                // char, so the length and indices stay valid while the loop runs. Example: "Path
                // 1-A" becomes "Path_1_A".
                var str= InsiteName;
                for (int i = 0; i < str.Length; i++)
                {
                    if (str[i] >= '0' && str[i]  <= '9') continue;
                    if (str[i] >= 'a' && str[i] <= 'z') continue;
                    if (str[i] >= 'A' && str[i] <= 'Z') continue;
                    if (str[i] == '_') continue;

                    str = str.Replace(str[i], '_');
                }
                return str;
            } 
        }

        /// <summary>
        /// Update Insitename
        /// </summary>
        public void UpdataInsiteName()
        {
            this.InsiteName = this.Name;
        }
        /// <summary>
        /// Update target name
        /// </summary>
        public void UpdataTargetName()
        {
            // Target names are ExportName plus "T1" or "T2", e.g. "Instruction_12T1". A null
            // target is skipped.
            if (this.Target1!=null)
            {
                this.Target1.TargetName = ExportName + "T1";
            }
            if (this.Target2 !=null)
            {
                this.Target2.TargetName = ExportName + "T2";
            }
        }
		/// <summary>
		/// Get the list of Target in instruction
		/// </summary>
		public List<RobotTarget> Targets
		{
			get
			{
				// Builds a new list on each read holding the non-null targets in order. It has
				// zero to two items, and adding to it does not change the instruction.
				List<RobotTarget> robotTargets = new List<RobotTarget>();

				if (Target1 != null)
				{
					robotTargets.Add(this.Target1);
				}

				if (Target2 != null)
				{
					robotTargets.Add(this.Target2);
				}
				return robotTargets;
			}
		}

        /// <summary>
        /// Speed Info
        /// </summary>
        public Speedinfo SpeedInfo
        {
            get
            {
                return _speedinfo;
            }
            set
            {
                // Keeps SpeedName in step with the object: a null SpeedInfo also clears SpeedName.
                _speedinfo = value;
                if (_speedinfo!=null)
                {
                    SpeedName = _speedinfo.Name;
                }
                else
                {
                    SpeedName = null;
                }
            }
        }

        public bool KeyNode
        {
            // KeyNode is bit 1 of StatusInt. Setting or clearing it leaves the other bits
            // untouched; for example, StatusInt 6 with KeyNode set becomes 7.
            get { return (this.StatusInt & kStatusKeyNodeInInterpolation) != 0; }
            set
            {
                if (value)
                {
                    this.StatusInt |= kStatusKeyNodeInInterpolation;
                }
                else
                {
                    this.StatusInt &= ~kStatusKeyNodeInInterpolation;
                }
            }
        }

        public const int kStatusKeyNodeInInterpolation= 1;

        public List<bool> ControlPoint
        {
            get
            {
                if (this.controlPoint == null)
                {
                    this.controlPoint = new List<bool> { false, false, false, false };
                }
                return this.controlPoint;
            }
            set { this.controlPoint = value; }
        }
		/// <summary>
		/// Compare with another instruction
		/// </summary>
		/// <param name="n">Compared instruction</param>
		/// <returns>Flag of equal</returns>
		public bool Equals( RobotInstructionNode n )
		{
			bool result = false;
			// This overloads Equals rather than overriding object.Equals. It requires a non-null
			// node with the same motion type and an exactly equal Speed.
			if (n != null && MotionType == n.MotionType && Speed == n.Speed)
			{	
				// Target1 must be null on both sides, or compare equal through RobotTarget.Equals.
				if (((Target1!=null) && Target1.Equals(n.Target1)) || 
					((Target1==null)&&n.Target1==null))//两个ins的targett1都为空或者相等
				{
					// Target2 is compared only for Circular moves; for any other motion type it is
					// ignored.
					if((MotionType!=MoveType.Circular)||
                        (Target2!=null && Target2.Equals(n.Target2))||
                        (Target2==null && n.Target2==null))
					{
						result = true;
					}
				}
			}	
			return result;
		}

        /// <summary>
        /// Virtual so that CAMInstructionNode can return its own type together with its PosInfo
        /// data.
        /// </summary>
        public virtual RobotInstructionNode Clone()
        {
            RobotInstructionNode re = new RobotInstructionNode();
            CopyTo(re);
            return re;
        }
        /// <summary>
        /// Copy instruction node into a new one
        /// </summary>
        /// <param name="node">New instruction node</param>
        public void CopyTo( RobotInstructionNode node )
        {
            // Order matters here. The SpeedInfo setter writes SpeedName from the object, and the
            // next line overwrites it with the source's SpeedName, so a name without a SpeedInfo
            // object is kept.
            node.MotionType = this.MotionType;
            node.Speed = this.Speed;
            node.SpeedInfo = this.SpeedInfo;
            node.SpeedName = this.SpeedName;
            node.NumberName = this.NumberName;
            node.CustomizedName = this.CustomizedName;
            // Reading InsiteName here also fixes it on the source if it was still null.
            node.InsiteName = this.InsiteName;
            if (this.Target1 != null)
            {
                // Targets are cloned, and assigning them through the properties links each clone
                // to the new node. A null source target leaves the node's target unchanged.
                node.Target1 = this.Target1.Clone();
            }
            if (this.Target2 != null)
            {
                node.Target2 = this.Target2.Clone();
            }
            if (UDElist != null)
            {
                // New lists holding the same UDE and UDEAtt objects: the lists are independent,
                // but their elements are shared.
                node.UDElist = new List<UDE>();
                node.UDElist.AddRange(this.UDElist);
            }
            if (UDEAttList != null)
            {
                node.UDEAttList = new List<UDEAtt>();
                node.UDEAttList.AddRange(this.UDEAttList);
            }
            node.ProcessType = this.ProcessType;
            node.ToolContactHeight=this.ToolContactHeight;
            node.StatusInt=this.StatusInt;
            node.ToolContactAngle=this.ToolContactAngle;
            node.UniqueId = this.UniqueId;
            // The event lists are assigned by reference, so both nodes share the same pre and post
            // event lists.
            node.Post_Events = this.Post_Events;
            node.Pre_Events=this.Pre_Events;
            node.Zoneinfo = this.Zoneinfo;
        }

        [ProtoMember(17)]
        public List<PathEvent> Pre_Events
        {
            get
            {
                // Created on demand, so the getter never returns null, even after a null was set
                // or deserialized. Post_Events and Zoneinfo work the same way.
                if (this.pre_Events != null) return this.pre_Events;
                this.pre_Events = new List<PathEvent>();
                return this.pre_Events;
            }
            set { this.pre_Events = value; }
        }
        [ProtoMember(18)]
        public List<PathEvent> Post_Events
        {
            get
            {
                if (this.post_Events!=null)return this.post_Events;
                this.post_Events = new List<PathEvent>();
                return this.post_Events;
            }
            set { this.post_Events = value; }
        }
        [ProtoMember(19)]
        public Zoneinfo Zoneinfo
        {
            get 
            {
                if (this.zoneinfo != null) return this.zoneinfo;
                this.zoneinfo = new Zoneinfo();
                return this.zoneinfo;
            }
            set {this.zoneinfo = value; }
        }

        private List<PathEvent> pre_Events;
        private List<PathEvent> post_Events;
        private Zoneinfo zoneinfo;
        /// <summary>
        /// 被修改自坐标系（工作对象）影响后的instruction调整
        /// </summary>
        internal void KeepInstrWhenWobjChange(Matrix4 workobjectMtx, Matrix4 beforeUpdated)
        {
            // update targets
            Target1?.KeepTargetwhenWobjChanged(workobjectMtx, beforeUpdated);
            Target2?.KeepTargetwhenWobjChanged(workobjectMtx, beforeUpdated);
        }
      
    }

    /// <summary>
    /// Class for CAM instruction node
    /// </summary>
    [Serializable]
    [ProtoContract(SkipConstructor = true)]
    public class CAMInstructionNode : RobotInstructionNode
    {
        /// <summary>
        /// With SkipConstructor these initializers do not run on deserialization, so PositionInfo2
        /// stays null when the stream lacks it. Fields 1 and 2 live in the subtype's own message
        /// under ProtoInclude 16, so they do not clash with the base class's members 1 and 2.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public PosInfo PositionInfo = new PosInfo();
        [ProtoMember(2)]
        public PosInfo PositionInfo2 = new PosInfo();

        /// <summary>
        /// Protobuf skips the constructor and initializers and stores no empty list, so the UDE
        /// lists are made again here.
        /// </summary>
        [ProtoAfterDeserialization]
        public void ProtoAfterDeserialization()
        {
            // Only the UDE lists are repaired here; the event lists and zone info need no repair
            // because their getters create them on demand.
            if (this.UDEAttList == null)
            {
                this.UDEAttList = new List<UDEAtt>();
            }
            if (this.UDElist == null)
            {
                this.UDElist = new List<UDE>();
            }
        }

        public CAMInstructionNode(RobotInstructionNode node, PosInfo pi)
        {
            // The implicit base constructor and the field initializers have already made fresh
            // PosInfo objects. The poses are therefore copied into them rather than shared with
            // the arguments, and PositionInfo2 stays a fresh default here.
            node.CopyTo(this);
            pi.CopyTo(this.PositionInfo);
        }
        public CAMInstructionNode(RobotInstructionNode node, PosInfo p1, PosInfo p2)
        {
            node.CopyTo(this);
            p1.CopyTo(this.PositionInfo);
            p2.CopyTo(this.PositionInfo2);
        }
        public override RobotInstructionNode Clone()
        {
            // Passing its own PosInfo objects makes the clone copy them into new ones, so the
            // clone and its source share no PosInfo. Only the fields that PosInfo.CopyTo handles
            // are carried over.
            return new CAMInstructionNode(this, this.PositionInfo, this.PositionInfo2);
        }

        /// <summary>
        /// The base call sets Target1, with its back link, and a speed of 0. The Joint passed to
        /// the base is replaced by move at the end of this body.
        /// </summary>
        public CAMInstructionNode(RobotTarget rtarg1,ProcessType process,MoveType move) :base(MoveType.Joint,rtarg1,0)
        {
            // Replaces the PosInfo made by the field initializer; all three frames start equal to
            // the target's matrix.
            this.PositionInfo = new PosInfo();
            this.PositionInfo.CCSMat = this.PositionInfo.RCSMat = this.PositionInfo.TCSMat = rtarg1.Mat;
            this.PositionInfo.Type = process;
            ProcessType = process;
            this.MotionType = move;
        }
        public CAMInstructionNode PreviousNode(List<CAMInstructionNode> nodes)
        {
            // Returns the node before the first occurrence of this node in the list, or null when
            // this node is first or absent.
            if (nodes.Contains(this))
            {
                var index = nodes.IndexOf(this);
                index -= 1;
                if (index >= 0 && index < nodes.Count)
                {
                    return nodes[index];
                }
                return null;
            }
            else
            {
                return null;
            }
        }
        public CAMInstructionNode NextNode(List<CAMInstructionNode> nodes)
        {
            // Returns the node after this one, or null when this node is last or absent.
            if (nodes.Contains(this))
            {
                var index = nodes.IndexOf(this);
                index += 1;
                if (index >= 0 && index < nodes.Count)
                {
                    return nodes[index];
                }
                return null;
            }
            else
            {
                return null;
            }
            
        }
        /// <summary>
        /// 在匹配时，会在wobj下生成预览k元素
        /// </summary>
        public List<Matrix4> GetPreviewNodeList(Matrix4 matWobj)
        {
            // One matrix per non-null target: the target's active-work-object matrix premultiplied
            // by matWobj, giving zero to two entries.
            var result = new List<Matrix4>();
            if (Target1 != null)
            {
                result.Add(matWobj* Target1.MatInActiveWobj);
            }
            if (Target2 != null)
            {
                result.Add(matWobj * Target2.MatInActiveWobj);
            }
            return result;
        }

        /// <summary>
        /// 被修改自坐标系（工作对象）影响后的CAMinstr调整
        /// </summary>
        public void KeepCAMInstrWhenWobjChange(Matrix4 workobjectMtx, Matrix4 beforeUpdated)
        {
            // update cam-node
            PositionInfo?.KeepPosWhenWobjChange(workobjectMtx, beforeUpdated);
            // The poses are updated first, then the targets through the base-class method, all
            // with the same pair of frames.
            PositionInfo2?.KeepPosWhenWobjChange(workobjectMtx, beforeUpdated);

            // update targets
            KeepInstrWhenWobjChange(workobjectMtx, beforeUpdated);
        }
    }
}

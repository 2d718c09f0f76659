/*
 * Holds one machining path: an ordered list of machining targets, the tool, work-object, grinding
 * and deburring settings, and lists of robot targets built from the path. Only the name, tool,
 * work object, the two parameter sets and the target list go to XML; the point lists, learned
 * flag, offsets and exported module name are skipped. A path-level dirty flag is raised by name,
 * tool, work-object, parameter and list edits, and it is combined with each target's own flag.
 * Path status is not stored but worked out from the targets.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using RS = DRAVEVIO.Robotics.RobotStudio;
using RST = DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.RSPP.Machining.RwMFCInterface
{
    public class MachiningPath : IDisposable
    {
        private string _name;
        private string _toolname;
        private string _wobjname;
        private GrindingParameter _grindingPara;
        private DeburringParameter _deburringPara;
        /// <summary>
        /// Targets in path order; the status, dirty, index and segmenting members all walk this
        /// list, so it must never be null.
        /// </summary>
        private List<MachiningTarget> _list;

        [XmlElement(Order = 1)]
        public string Name
        {
            get { return _name; }
            set
            {
                // Assigning the same name leaves the dirty flag as it is.
                if (_name != value)
                {
                    _name = value;
                    _bInnerDirty = true;
                }
            }
        }

        [XmlElement(Order = 2)]
        public string ToolName
        {
            get { return _toolname; }
            set 
            {
                // Only a real change resets statuses, so assigning the current tool name keeps
                // taught targets taught.
                if (_toolname != value)
                {
                    _toolname = value;

                    //reset all points to untaught status
                    foreach (MachiningTarget mt in _list)
                    {
                        mt.Status = StatusType.Untaught;
                    }
                    _bInnerDirty = true;
                    
                }
            }
        }
        [XmlElement(Order = 3)]
        public string WobjName
        {
            get { return _wobjname; }
            set 
            {
                // Same rule as ToolName: a real change resets every target to Untaught and marks
                // the path dirty.
                if (_wobjname != value)
                {
                    _wobjname = value;

                    //reset all points to untaught status
                    foreach (MachiningTarget mt in _list)
                    {
                        mt.Status = StatusType.Untaught;
                    }
                    _bInnerDirty = true;
                }
            }
        }

        [XmlElement(Order = 4)]
        public GrindingParameter GrindingPara
        {
            get { return _grindingPara; }
            set
            {
                // Compared by reference unless the parameter type overloads the operator, so a
                // different instance with equal contents still marks the path dirty.
                if (_grindingPara != value)
                {
                    _grindingPara = value;
                    _bInnerDirty = true;
                }
            }
        }

        [XmlElement(Order = 5)]
        public DeburringParameter DeburringPara
        {
            get { return _deburringPara; }
            set
            {
                if (_deburringPara != value)
                {
                    _deburringPara = value;
                    _bInnerDirty = true;
                }
            }
        }


        [XmlArray("Targets", Order = 6)]
        [XmlArrayItem("Target", typeof(MachiningTarget))]
        public List<MachiningTarget> Targets
        {
            get { return _list; }
            // Replacing the list does not raise the dirty flag, unlike Add, RemoveAt and Insert.
            set { _list = value; }
        }

        [XmlIgnore]
        public MachiningTarget this[int i]
        {
            // Any index outside 0 to Count-1 throws IndexOutOfRangeException rather than the
            // list's own exception.
            get { if (i < _list.Count && i >= 0) return _list[i]; else throw new System.IndexOutOfRangeException("Attemp to retrieve MachiningTarget element " + i); }
        }

        public void ClearAllOffsetPaths() 
        {  
            OffsetLearnedPointList.Clear();
            OffsetApproachPointList.Clear();
            OffsetWithdrawPointList.Clear();
        }

        [XmlIgnore]
        public bool IsPathOffseted 
        {
            get
            {
                // True only when all three offset lists have at least one point; one empty list
                // makes the path count as not offset.
                return (OffsetLearnedPointList.Count > 0 && OffsetApproachPointList.Count > 0 && OffsetWithdrawPointList.Count > 0);
            }
        }

        private bool _bLearned;
        [XmlIgnore]
        public bool Learned
        {
            get { return _bLearned; }
            set { _bLearned = value; }
        }

        /// <summary>
        /// Value of Status property is derived from targets
        /// </summary>
        [XmlIgnore]
        public StatusType Status
        {
            get
            {
                // Starts at Tested and drops to any lower target status, so the result is the
                // lowest status in the list; an empty path reports Tested.
                StatusType xstatus = StatusType.Tested;
                foreach (MachiningTarget mt in _list)
                {
                    if (xstatus > mt.Status)
                        xstatus = mt.Status;
                }
                return xstatus;
            }
            set
            {
                // Assigning a status overwrites it on every target, so reading Status back gives
                // that value unless the list is empty.
                foreach (MachiningTarget mt in _list)
                {
                    mt.Status = value;
                }
            }
        }

        [XmlIgnore]
        public bool IsNewPath
        {
            get
            {
                // An empty path counts as new.
                foreach (MachiningTarget mt in _list)
                {
                    if (mt.Status != StatusType.Untaught)
                        return false;
                }
                return true;
            }
        }

        [XmlIgnore]
        public int Count { get { return _list.Count; } }

        public void Add(MachiningTarget mt)
        {
            _list.Add(mt);
            _bInnerDirty = true;
        }
        public void RemoveAt(int i)
        {
            _list.RemoveAt(i);
            _bInnerDirty = true;
        }
        public void Insert(int i, MachiningTarget mt)
        {
            _list.Insert(i, mt);
            _bInnerDirty = true;
        }

        bool _bInnerDirty;

        [XmlIgnore]
        public bool Dirty
        {
            get
            {
                if (_bInnerDirty)
                    return true;
                // The path is dirty if its own flag is set or any one target is dirty; the scan
                // stops at the first dirty target.
                for (int i = 0; i < _list.Count; i++)
                {
                    if (_list[i].Dirty)
                        return true;
                }
                return false;
            }
            set
            {
                // Setting the flag pushes the same value down to every target, so setting false
                // clears the whole tree.
                _bInnerDirty = value;
                for (int i = 0; i < _list.Count; i++)
                    _list[i].Dirty = value;
            }
        }

        [XmlIgnore]
        public List<RobTarget> LearnedPointList;
        [XmlIgnore]
        public List<RobTarget> OffsetLearnedPointList;
        [XmlIgnore]
        public List<RobTarget> OffsetApproachPointList;
        [XmlIgnore]
        public List<RobTarget> OffsetWithdrawPointList;


        public MachiningPath()
        {
            _list = new List<MachiningTarget>();
            GrindingPara = new GrindingParameter();
            // Only the default constructor applies the shared default force frame; the copy
            // constructor copies the source's grinding parameters.
            GrindingPara.ForceFrame = (int)TpsViewMachiningSharedSetting.DefaultReferenceForceFrame;
            DeburringPara = new DeburringParameter();
            // A newly built path starts dirty even though nothing has been edited.
            _bInnerDirty = true;
            _bLearned = false;
            LearnedPointList = new List<RobTarget>();
            OffsetLearnedPointList = new List<RobTarget>();
            OffsetApproachPointList = new List<RobTarget>();
            OffsetWithdrawPointList = new List<RobTarget>();
        }
        public void Dispose()
        {
            // Only the target list is cleared; the point lists keep their contents.
            _list.Clear();
        }
        public MachiningPath(MachiningPath fRefTask)
        {
            _list = new List<MachiningTarget>();
            DeburringPara = new DeburringParameter();
            // Deburring settings are copied by writing the source to a string and reading it back.
            DeburringPara.FillFromString(fRefTask.DeburringPara.ToString());
            GrindingPara = new GrindingParameter(fRefTask.GrindingPara);
            Name = fRefTask.Name;
            // The tool and work-object setters run while the target list is still empty, so their
            // status reset touches nothing and the copied targets keep their statuses.
            ToolName = fRefTask.ToolName;
            WobjName = fRefTask.WobjName;
            for (int i = 0; i < fRefTask.Count; i++)
            {
                // Each target is copied through its own copy constructor instead of sharing the
                // source's object.
                MachiningTarget mt = new MachiningTarget(fRefTask[i]);
                _list.Add(mt);
            }
            _bInnerDirty = true;
            _bLearned = fRefTask.Learned;
            // The copy gets no exported module name and empty offset lists, while the learned
            // points are added one by one into a new list.
            _ExportedModuleName = String.Empty;
            this._OffsetPathDeltaY = fRefTask.OffsetPathDeltaY;
            this._OffsetPathDeltaZ = fRefTask.OffsetPathDeltaZ;
            LearnedPointList = new List<RobTarget>();
            for (int i = 0; i < fRefTask.LearnedPointList.Count; i++)
            {
                LearnedPointList.Add(fRefTask.LearnedPointList[i]);
            }
            OffsetLearnedPointList = new List<RobTarget>();
            OffsetApproachPointList = new List<RobTarget>();
            OffsetWithdrawPointList = new List<RobTarget>();
        }
        #region Miscellaneous functions
        [XmlIgnore]
        public int LastApproachIndex
        {
            get
            {
                // Returns the index just before the first Process target; for types Approach,
                // Approach, Process, Withdraw it returns 1. With fewer than two targets or no
                // Process target it returns 0.
                for (int i = 0; i < _list.Count - 1; i++)
                {
                    MachiningTarget mp0 = _list[i + 1];
                    if (mp0.TargetType == MachiningTargetType.Process)
                        return i;
                }
                return 0;
            }
        }
        [XmlIgnore]
        public int FirstWithdrawIndex
        {
            get
            {
                // Returns 0 when no target is Withdraw, which cannot be told apart from a Withdraw
                // target at index 0.
                for (int i = 0; i < _list.Count; i++)
                {
                    MachiningTarget mp0 = _list[i];
                    if (mp0.TargetType == MachiningTargetType.Withdraw)
                        return i;
                }
                return 0;
            }
        }
        public void SegmentPath(int approachindex, int withdrawindex)
        {
            // Targets 0 to approachindex become Approach, the ones strictly between become
            // Process, and withdrawindex to the end become Withdraw. With six targets,
            // approachindex 1 and withdrawindex 4, the types are Approach for 0 and 1, Process for
            // 2 and 3, and Withdraw for 4 and 5.
            for (int i = 0; i < approachindex; i++)
            {
                _list[i].TargetType = MachiningTargetType.Approach;
            }
            _list[approachindex].TargetType = MachiningTargetType.Approach;
            for (int i = approachindex + 1; i < withdrawindex; i++)
            {
                _list[i].TargetType = MachiningTargetType.Process;
            }
            // Runs after the Approach assignment, so if both indexes are equal that target ends up
            // as Withdraw; an index past the end throws from the list indexer.
            _list[withdrawindex].TargetType = MachiningTargetType.Withdraw;
            for (int i = withdrawindex + 1; i < _list.Count; i++)
            {
                _list[i].TargetType = MachiningTargetType.Withdraw;
            }
            // Marks the path dirty even if no target type actually changed.
            _bInnerDirty = true;
        }
        private double _OffsetPathDeltaY = 0;
        [XmlIgnore]
        public double OffsetPathDeltaY
        {
            get
            {
                return this._OffsetPathDeltaY;
            }
            set
            {
                // Stored as given with no range check; not serialized, but carried over by the
                // copy constructor.
                this._OffsetPathDeltaY = value;
            }
        }

        private double _OffsetPathDeltaZ = 0;
        [XmlIgnore]
        public double OffsetPathDeltaZ
        {
            get
            {
                return this._OffsetPathDeltaZ;
            }
            set
            {
                this._OffsetPathDeltaZ = value;
            }
        }
        #endregion
        private String _ExportedModuleName = String.Empty;
        /// <summary>
        /// 获取或设置该任务导出的模块名称
        /// </summary>
        [XmlIgnore]
        public String ExportedModuleName
        {
            get
            {
                return this._ExportedModuleName;
            }
            set
            {
                // Not serialized, and the copy constructor resets it to an empty string.
                this._ExportedModuleName = value;
            }
        }
    }
}

/*
 * Groups the operations of one machining program with its cutter tag, file name, zero shift, a
 * flag, a program name and external-axis angle and flag lists (six entries by default), and
 * serializes them with protobuf-net. Deserialization skips the constructors, so an
 * after-deserialization hook restores the lists they would have created. Setting external-axis
 * values pushes them into each operation already held, and ToolPath, RobotPath and PointCount
 * flatten the operations in list order.
 */
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using System;

namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// For the convinience of a program which contains multiple Operations,
    /// we add this class to manager multiple Operations as type of List of OperationData. 
    /// The ProgramGroupData also contains some program objects in the program, 
    /// such as cutter tag , program file and zero shift.
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    public class ProgramGroupData
    {
        [ProtoMember(1)]
        public string CutterTag
        {
            get;
            set;
        }
        [ProtoMember(2)]
        public string FileName
        {
            get;
            set;
        }

        [ProtoMember(3)]
        public string ZeroShift
        {
            get;
            set;
        }

        [ProtoMember(4)]
        public bool Fanuc3_2
        {
            get;
            set;
        }

        [ProtoMember(5)]
        public List<OperationData> OperationDataList
        {
            get;
            set;
        }

        [ProtoMember(6)]
        public List<double> ExAngles
        {
            get;
            set;
        }

        [ProtoMember(7)]
        public List<Boolean> ExFlags
        {
            get;
            set;
        }


        /// <summary>
        /// With SkipConstructor, members missing from the stream stay null, and an empty list is
        /// written as nothing, so it comes back null. This restores an empty operation list and the
        /// default six zero angles and six false flags. String members absent from the stream stay
        /// null.
        /// </summary>
        [ProtoAfterDeserialization]
        public void ProtoAfterDeserialization()
        {
            if (OperationDataList == null)
            {
                OperationDataList = new List<OperationData>();
            }

            if (ExAngles == null)
            {
                ExAngles = new double[6].ToList();
            }

            if (ExFlags == null)
            {
                ExFlags = new bool[6].ToList();
            }
        }

        [ProtoMember(9)]
        public string ProgName
        {
            get;
            set;
        }

        /// <summary>
        /// Empties the paths and external-axis lists of each operation and of the group, but keeps
        /// the operations, so Count is unchanged while PointCount drops to zero.
        /// </summary>
        public void ProgramGroupDataDelete()
        {
            foreach (var od in OperationDataList)
            {
                od.ToolPath.Clear();
                od.RobotPath.Clear();
                od.ExAngles.Clear();
                od.ExFlags.Clear();
            }

            ExAngles.Clear();
            ExFlags.Clear();
        }

        public ProgramGroupData()
        {
            OperationDataList = new List<OperationData>();
            CutterTag = "T0";
            FileName = "";
            ZeroShift = "";
            Fanuc3_2 = false;
            ExAngles = new double[6].ToList();
            ExFlags = new bool[6].ToList();
        }

        /// <summary>
        /// The group keeps its own list copies of both arrays, while each operation currently held
        /// gets the arrays through its own SetExtAxisSettings. Operations added later are not
        /// updated.
        /// </summary>
        public void SetExtAxisSettings(bool[] exFlags, double[] exAngles)
        {
            ExAngles = exAngles.ToList();
            ExFlags = exFlags.ToList();

            foreach (var od in OperationDataList)
            {
                od.SetExtAxisSettings(exFlags, exAngles);
            }
        }

        public ProgramGroupData(string cutterTag, string fileName, string zeroShift, bool fanuc3_2)
        {
            OperationDataList = new List<OperationData>();
            // The stored tag always starts with "T": "5" becomes "T5", "T5" stays. A null tag
            // throws here.
            if (cutterTag.StartsWith("T"))
                CutterTag = cutterTag;
            else
                CutterTag = "T" + cutterTag;
            FileName = fileName;
            ZeroShift = zeroShift;
            Fanuc3_2 = fanuc3_2;
            ExAngles = new double[6].ToList();
            ExFlags = new bool[6].ToList();
        }

        public ProgramGroupData(string cutterTag, string fileName, string zeroShift, bool fanuc3_2, bool[] flags, double[] extAxisAngles)
        {
            OperationDataList = new List<OperationData>();
            if (cutterTag.StartsWith("T"))
                CutterTag = cutterTag;
            else
                CutterTag = "T" + cutterTag;
            FileName = fileName;
            ZeroShift = zeroShift;
            Fanuc3_2 = fanuc3_2;
            // Unlike the four-argument constructor, the external-axis lists come from the given
            // arrays, which must be non-null.
            ExAngles = extAxisAngles.ToList();
            ExFlags = flags.ToList();
        }
        public OperationData this[int index]
        {
            get { return OperationDataList[index]; }
            set { OperationDataList[index] = value; }
        }

        public void Add(OperationData od)
        {
            OperationDataList.Add(od);
        }

        public void AddRange(List<OperationData> odList)
        {
            OperationDataList.AddRange(odList);
        }

        public void DeleteCurrent_OperationData(OperationData _operationdata)
        {
            // Null is ignored. Otherwise only the first equal operation is removed, and no match
            // changes nothing.
            if (_operationdata == null)
                return;
            OperationDataList.Remove(_operationdata);
        }

        public int Count
        {
            get { return OperationDataList.Count; }
        }

        /// <summary>
        /// Counts tool-path targets only, not robot-path nodes: operations with 10, 0 and 5 targets
        /// give 15.
        /// </summary>
        public int PointCount
        {
            get
            {
                int count = 0;
                foreach (var od in OperationDataList)
                {
                    count += od.ToolPath.Count;
                }
                return count;
            }
        }

        public OperationData Last()
        {
            return OperationDataList.Last();
        }

        /// <summary>
        /// With three operations, the third one's tool and robot paths are appended to the second,
        /// and Count falls to two. The removed operation's external-axis lists are not carried
        /// over. With fewer than two operations nothing changes.
        /// </summary>
        public void MergeLastOperation()
        {
            var n = OperationDataList.Count;
            if (n < 2)
                return;

            OperationDataList[n - 2].ToolPath.AddRange(OperationDataList.Last().ToolPath);
            OperationDataList[n - 2].RobotPath.AddRange(OperationDataList.Last().RobotPath);
            OperationDataList.RemoveAt(n - 1);
        }

        /// <summary>
        /// Not a protobuf member, so it is lost on a serialization round trip.
        /// </summary>
        public RsToolData ToolData
        {
            get { return _toolData; }
            set { _toolData = value; }
        }
        private RsToolData _toolData;
        /// <summary>
        /// Builds a new list on each call. Adding to or removing from the result leaves the
        /// operations unchanged.
        /// </summary>
        public List<TargetInfo> ToolPath
        {
            get
            {
                List<TargetInfo> pathpoints = new List<TargetInfo>();
                foreach (var od in OperationDataList)
                {
                    pathpoints.AddRange(od.ToolPath);
                }
                return pathpoints;
            }
        }

        public List<RobotInstructionNode> RobotPath
        {
            get
            {
                List<RobotInstructionNode> pathpoints = new List<RobotInstructionNode>();
                foreach (var od in OperationDataList)
                {
                    pathpoints.AddRange(od.RobotPath);
                }
                return pathpoints;
            }
        }
    }
}

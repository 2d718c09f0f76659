using System.Collections.Generic;
using ProtoBuf;

namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// All programs of one robot, each a ProgramGroupData, in the order they are exported.
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    public class RobotGroupData
    {
        [ProtoMember(1)]
        public List<ProgramGroupData> PathCollectionList
        {
            get;
            set;
        }

        /// <summary>
        /// protobuf-net skips the constructor, and an empty list may come back as null.
        /// </summary>
        [ProtoAfterDeserialization]
        public void ProtoAfterDeserialization()
        {
            if (PathCollectionList == null)
            {
                PathCollectionList = new List<ProgramGroupData>();
            }
        }

        public RobotGroupData()
        {
            PathCollectionList = new List<ProgramGroupData>();
        }

        /// <summary>
        /// The robot paths of every program in order. A new list is built on every read; the
        /// nodes themselves are shared.
        /// </summary>
        public List<RobotInstructionNode> RobotPath
        {
            get
            {
                List<RobotInstructionNode> pathpoints = new List<RobotInstructionNode>();
                foreach (var pg in PathCollectionList)
                {
                    pathpoints.AddRange(pg.RobotPath);
                }
                return pathpoints;
            }
        }
    }
}

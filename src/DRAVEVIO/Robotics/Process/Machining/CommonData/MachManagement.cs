using DRAVEVIO.Robotics.Process.Machining.CommonData;
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.Process.Machining.CommonData
{
    /// <summary>
    /// Commit Tags resource in MachCommitResource
    /// To record all the commit snapshot 
    /// </summary>
    public class MachManagement
    {
        /// <summary>
        /// Snapshot tags in the order they were recorded. The setter can replace the list,
        /// including with null.
        /// </summary>
        private List<MachCommitTag> commitTags;
        public List<MachCommitTag> CommitTags 
        { 
            get => commitTags; 
            set => commitTags = value; 
        }

        public MachManagement()
        {
            commitTags = new List<MachCommitTag>();
        }
    }
}

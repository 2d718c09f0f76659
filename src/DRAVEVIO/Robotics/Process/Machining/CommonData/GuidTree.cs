/*
 * Describes one node of a Guid tree: its own Guid, name and type, the same three values for the
 * previous node, and a list of child nodes.
 */
using DRAVEVIO.Robotics.RobotStudio.Stations;

using System;
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.Process.Machining.CommonData
{
    public class GuidTree
    {
        public Guid ThisNodeGuid { get; set; }
        public string ThisNodeName { get; set; } = string.Empty;

        public GuidPostioner ThisNodeType { get; set; } = GuidPostioner.None;
        public Guid LastNodeGuid { get; set; }
        public string LastNodeName { get; set; } = string.Empty;

        public GuidPostioner LastNodeType { get; set; } = GuidPostioner.None;

        /// <summary>
        /// ChildrenIndex has no initializer, so it is null until a list is assigned; both Guids
        /// start as Guid.Empty.
        /// </summary>
        public List<GuidTree> ChildrenIndex { get; set; }

        public void ConstructThisNode()
        {
        }
        public void ConstructLastNode()
        {
        }
        public void ConstructChildrenNode()
        {
        }
    }
}

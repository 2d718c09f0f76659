// Stand-in for the host's lists of ribbon tabs and groups (DRAVEVIO.Robotics.RobotStudio.Environment):
// kept in order, and found by their id.
using System.Collections.ObjectModel;

namespace DRAVEVIO.Robotics.RobotStudio.Environment
{
    public class RibbonTabCollection : Collection<RibbonTab>
    {
        /// <summary>The tab with that id, or null.</summary>
        public RibbonTab this[string id]
        {
            get
            {
                foreach (RibbonTab tab in this)
                {
                    if (tab.Id == id) return tab;
                }
                return null;
            }
        }
    }

    public class RibbonGroupCollection : Collection<RibbonGroup>
    {
        /// <summary>The group with that id, or null.</summary>
        public RibbonGroup this[string id]
        {
            get
            {
                foreach (RibbonGroup group in this)
                {
                    if (group.Id == id) return group;
                }
                return null;
            }
        }
    }
}

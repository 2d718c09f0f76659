// Stand-in for members of the host's project objects that 018's data exchange reads: each object's
// unique id, the attachment of an object or of the nearest of its parents, and whether a controller
// is shown in the station.
using System;
using System.Linq;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.RobotStudio
{
    public partial class ProjectObject
    {
        private readonly string _uniqueId = Guid.NewGuid().ToString();

        /// <summary>An id no other object has.</summary>
        public string UniqueId { get { return _uniqueId; } }

        /// <summary>The active station's attachment whose child is this object or the nearest of its parents; null when none is.</summary>
        public Attachment FindAttachmentRecursiveUpwards()
        {
            Station station = Station.ActiveStation;
            for (ProjectObject o = this; o != null && station != null; o = o.Parent)
            {
                Attachment attachment = station.Attachments.FirstOrDefault(a => a.AttachmentChild == o);
                if (attachment != null)
                {
                    return attachment;
                }
            }
            return null;
        }
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public partial class RsIrc5Controller
    {
        public bool Visible { get; set; } = true;
    }
}

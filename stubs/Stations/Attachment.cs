// Stand-in for the host's attachments (DRAVEVIO.Robotics.RobotStudio.Stations.Attachment and the
// station's list of them): which object, such as a work object, is attached to which, such as a part.
// Plain records; moving the parent does not move the child here.
using System.Collections.Generic;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public partial class Station
    {
        private readonly List<Attachment> _attachments = new List<Attachment>();

        public IList<Attachment> Attachments { get { return _attachments; } }
    }

    public class Attachment
    {
        public ProjectObject AttachmentParent { get; set; }
        public ProjectObject AttachmentChild { get; set; }

        public Attachment(ProjectObject parent, ProjectObject child)
        {
            AttachmentParent = parent;
            AttachmentChild = child;
        }

        /// <summary>Where the child sits in the parent's frame.</summary>
        public Matrix4 Offset { get; set; } = Matrix4.Identity;
    }
}

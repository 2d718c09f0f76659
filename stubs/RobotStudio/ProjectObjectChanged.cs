// Stand-in for the host's change notice of project objects (DRAVEVIO.Robotics.RobotStudio.ProjectObject.
// ProjectObjectChanged): raised by the stand-in's tools when they change an object, e.g. the Set Position
// tool placing a target.
using System;

namespace DRAVEVIO.Robotics.RobotStudio
{
    public enum ProjectObjectChangeType
    {
        SetPosition,
        Freehand,
        Modified,
        Modification = Modified,
        PropertyValue,
        Created,
        Creation = Created,
        Removed
    }

    public class ProjectObjectChangedEventArgs : EventArgs
    {
        public ProjectObject ChangedObject { get; private set; }
        public ProjectObjectChangeType ChangeType { get; private set; }

        public ProjectObjectChangedEventArgs(ProjectObject changedObject, ProjectObjectChangeType changeType)
        {
            ChangedObject = changedObject;
            ChangeType = changeType;
        }
    }

    public delegate void ProjectObjectChangedEventHandler(object sender, ProjectObjectChangedEventArgs e);

    public partial class ProjectObject
    {
        public static event ProjectObjectChangedEventHandler ProjectObjectChanged;

        /// <summary>Tells the listeners that the object was changed that way.</summary>
        public void OnChanged(ProjectObjectChangeType changeType)
        {
            ProjectObjectChanged?.Invoke(this, new ProjectObjectChangedEventArgs(this, changeType));
        }
    }
}

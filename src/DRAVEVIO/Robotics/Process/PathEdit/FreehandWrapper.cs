using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System;

namespace DRAVEVIO.Robotics.Process.PathEdit
{
    /// <summary>
    /// The host's freehand move and rotate tools as the path editor uses them: while loaded, a
    /// freehand move of the selected object (the editor's handle target) is handed on to OnApply.
    /// RefCoordSysIndex is the reference frame chosen in the host's freehand group: 0 World,
    /// 1 Local, 2 Station (UCS), 3 work object, 4 tool.
    /// </summary>
    public class FreehandWrapper
    {
        private bool _loaded;

        public Action OnApply { get; set; }

        public int RefCoordSysIndex
        {
            get { return Freehand.ReferenceIndex; }
        }

        public void Load()
        {
            if (!_loaded)
            {
                _loaded = true;
                ProjectObject.ProjectObjectChanged += ProjectObject_ProjectObjectChanged;
            }
        }

        public void Unload()
        {
            _loaded = false;
            ProjectObject.ProjectObjectChanged -= ProjectObject_ProjectObjectChanged;
        }

        private void ProjectObject_ProjectObjectChanged(object sender, ProjectObjectChangedEventArgs e)
        {
            if (e.ChangeType == ProjectObjectChangeType.Freehand
                && Selection.SelectedObjects.Contains(e.ChangedObject)
                && OnApply != null)
            {
                OnApply();
            }
        }
    }
}

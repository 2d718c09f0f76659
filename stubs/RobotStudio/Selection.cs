// Stand-in for the host's selection (DRAVEVIO.Robotics.RobotStudio.Selection): the objects selected in
// the station, in the order they were selected; adding one raises ObjectAdded.
using System;
using System.Collections.ObjectModel;

namespace DRAVEVIO.Robotics.RobotStudio
{
    public class SelectionEventArgs : EventArgs
    {
    }

    public delegate void SelectionEventHandler(object sender, SelectionEventArgs e);

    public class SelectionCollection : Collection<ProjectObject>
    {
        public event SelectionEventHandler ObjectAdded;

        public bool Remove(object item)
        {
            return base.Remove(item as ProjectObject);
        }

        protected override void InsertItem(int index, ProjectObject item)
        {
            base.InsertItem(index, item);
            ObjectAdded?.Invoke(this, new SelectionEventArgs());
        }
    }

    public static class Selection
    {
        private static readonly SelectionCollection _selected = new SelectionCollection();

        public static SelectionCollection SelectedObjects { get { return _selected; } }
    }
}

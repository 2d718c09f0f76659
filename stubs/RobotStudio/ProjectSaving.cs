// Stand-in for the host's saving of a project (DRAVEVIO.Robotics.RobotStudio.Project.Save and its
// Saving/Saved events). The station stays in memory: saving tells the listeners, which write what they
// keep into the station (its attributes), and marks the project clean.
using System;

namespace DRAVEVIO.Robotics.RobotStudio
{
    public class SavingProjectEventArgs : EventArgs
    {
    }

    public delegate void SavingProjectEventHandler(object sender, SavingProjectEventArgs e);

    public partial class Project
    {
        public event SavingProjectEventHandler Saving;
        public event EventHandler Saved;

        /// <summary>Whether the project has changes not saved yet.</summary>
        public bool IsDirty { get; set; }

        /// <summary>What the host does when the user saves the project.</summary>
        public void Save()
        {
            Saving?.Invoke(this, new SavingProjectEventArgs());
            IsDirty = false;
            Saved?.Invoke(this, EventArgs.Empty);
        }
    }
}

/*
 * Keeps its own list of undo changes alongside the project's undo stack. AddChange records a
 * change and pushes it as one named undo step, and undoing or redoing a change removes it from or
 * re-adds it to the list. Suspend clears the project stack. Resume clears it again and replays
 * every listed change, so history from before and during the suspension is pushed back.
 */
namespace DRAVEVIO.Robotics.Process.App
{
    public class RAUndoContext
    {
        // Properties
        public bool IsSuspend { get; set; }
        public System.Collections.Generic.List<DRAVEVIO.Robotics.Process.App.RAUndoChange> Changes { get; set; }

        // Methods
        public RAUndoContext()
        {
            IsSuspend = false;
            Changes = new System.Collections.Generic.List<RAUndoChange>();
        }

        /// <summary>
        /// Wraps a single change in its own begin/end pair, so each change is undone as a separate
        /// step.
        /// </summary>
        private void AddUndoStepInRS(DRAVEVIO.Robotics.Process.App.RAUndoChange change)
        {
            DRAVEVIO.Robotics.RobotStudio.Project.UndoContext.BeginUndoStep(change.Name);
            DRAVEVIO.Robotics.RobotStudio.Project.UndoContext.AddChange(change);
            DRAVEVIO.Robotics.RobotStudio.Project.UndoContext.EndUndoStep();
        }

        public void AddChange(DRAVEVIO.Robotics.Process.App.RAUndoChange change)
        {
            // Context is set before the step is pushed so that Undo and Redo can reach the list.
            change.Context = this;
            Changes.Add(change);
            AddUndoStepInRS(change);
        }

        /// <summary>
        /// Repeated calls do nothing. Changes added while suspended are still recorded and pushed.
        /// </summary>
        public void Suspend()
        {
            if (!IsSuspend)
            {
                IsSuspend = true;
                DRAVEVIO.Robotics.RobotStudio.Project.UndoContext.Clear();
            }
        }

        public void Resume()
        {
            if (IsSuspend)
            {
                IsSuspend = false;
                DRAVEVIO.Robotics.RobotStudio.Project.UndoContext.Clear();
                // Replays in list order, so the oldest remaining change ends up at the bottom of
                // the rebuilt stack.
                foreach (RAUndoChange change in Changes)
                {
                    AddUndoStepInRS(change);
                }
            }
        }

        /// <summary>
        /// Forgets the listed changes and leaves the project's undo stack untouched.
        /// </summary>
        public void Clear()
        {
            Changes.Clear();
            IsSuspend = false;
        }
    }

    public abstract class RAUndoChange : DRAVEVIO.Robotics.RobotStudio.IChange
    {
        // Properties
        public string Name { get; set; }
        public DRAVEVIO.Robotics.Process.App.RAUndoContext Context { get; set; }

        // Methods
        public RAUndoChange(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Overrides need to call this base method, or the context list drifts from what is
        /// currently applied.
        /// </summary>
        public virtual void Undo()
        {
            if (Context != null)
            {
                Context.Changes.Remove(this);
                return;
            }
            RALogger.Error("Undo {0} is not put in the context", new object[]
            {
                Name
            });
        }

        /// <summary>
        /// Appends, so a redone change moves to the end of the list and is replayed last by Resume.
        /// </summary>
        public virtual void Redo()
        {
            if (Context != null)
            {
                Context.Changes.Add(this);
                return;
            }
            RALogger.Error("Undo {0} is not put in the context", new object[]
            {
                Name
            });
        }
    }
}

// Stand-in for the host's undo history (DRAVEVIO.Robotics.RobotStudio.UndoContext), continued: whether a
// step is open and its name, appending changes to the latest step instead of starting a new one, and
// cancelling the open step.
namespace DRAVEVIO.Robotics.RobotStudio
{
    public partial class UndoContext
    {
        public bool IsInUndoStep { get { return _depth > 0; } }

        /// <summary>The name of the open step, or null.</summary>
        public string CurrentUndoStepName { get { return _open == null ? null : _open.Name; } }

        /// <summary>The steps that Undo can take back.</summary>
        public int NumUndoSteps { get { return _undo.Count; } }

        /// <summary>Closes the open step and takes back its changes (Undo, the one type the add-in asks for).</summary>
        public void CancelUndoStep(CancelUndoStepType type)
        {
            if (_depth == 0)
            {
                return;
            }
            _depth = 1;
            for (int i = _open.Changes.Count - 1; i >= 0; i--)
            {
                _open.Changes[i].Undo();
            }
            _open.Changes.Clear();
            EndUndoStep();
        }

        /// <summary>
        /// Opens a step whose changes join the open step, else the latest step in the history; with no
        /// history, a new step of that name.
        /// </summary>
        public void AppendToUndoStep(string name = null)
        {
            if (_depth == 0 && _undo.Count > 0)
            {
                _open = _undo[_undo.Count - 1];
                _undo.RemoveAt(_undo.Count - 1);
                _depth = 1;
                return;
            }
            BeginUndoStep(name);
        }
    }

    public enum CancelUndoStepType
    {
        Undo
    }
}

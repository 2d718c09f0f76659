// Stand-in for the host's undo history (DRAVEVIO.Robotics.RobotStudio.UndoContext), continued: whether a
// step is open, and appending changes to the latest step instead of starting a new one.
namespace DRAVEVIO.Robotics.RobotStudio
{
    public partial class UndoContext
    {
        public bool IsInUndoStep { get { return _depth > 0; } }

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
}

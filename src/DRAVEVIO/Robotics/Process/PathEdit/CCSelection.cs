using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using System;
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.Process.PathEdit
{
    /// <summary>
    /// The targets that can be picked in the 3D view: those of the operation shown in the path
    /// editor, in its work object. While active, a pick in the view selects the target nearest the
    /// picked point (OnSelect) or, when none is within reach, clears the selection (OnClear). The
    /// selected targets are marked with their frames.
    /// </summary>
    public class CCSelection
    {
        /// <summary>How far from a target a pick still selects it, in metres.</summary>
        const double kPickTolerance = 0.01;
        const double kFrameSize = 0.03;

        private static CCSelection _activeSelection;
        private static readonly List<RobotTarget> _selectedTargets = new List<RobotTarget>();

        private readonly CCCanvas _canvas = new CCCanvas();
        private bool _active;

        /// <summary>The selection the editor works with; a new one after it was set to null.</summary>
        public static CCSelection ActiveSelection
        {
            get { return _activeSelection ?? (_activeSelection = new CCSelection()); }
            set { _activeSelection = value; }
        }

        public static List<RobotTarget> SelectedTargets
        {
            get { return _selectedTargets; }
        }

        public List<RobotTarget> Targets { get; set; }

        public RsWorkObject ActiveWobj { get; set; }

        public event Action<object, List<RobotTarget>> OnSelect;

        public event Action<object> OnClear;

        public void OnActivate()
        {
            if (!_active)
            {
                _active = true;
                GraphicPicker.GraphicPick += GraphicPicker_GraphicPick;
            }
            UpdateGraphic();
        }

        public void OnDeactivate()
        {
            _active = false;
            GraphicPicker.GraphicPick -= GraphicPicker_GraphicPick;
            _canvas.Clear();
        }

        /// <summary>Marks the selected targets again, where they are now.</summary>
        public void UpdateGraphic()
        {
            _canvas.Clear();
            if (_active && Station.ActiveStation != null)
            {
                List<Matrix4> matrices = new List<Matrix4>();
                foreach (RobotTarget target in _selectedTargets)
                {
                    matrices.Add(target.MatInActiveWobj);
                }
                _canvas.DrawFrames(matrices, kFrameSize);
            }
        }

        private void GraphicPicker_GraphicPick(object sender, GraphicPickEventArgs e)
        {
            RobotTarget nearest = null;
            double nearestDistance = kPickTolerance;
            foreach (RobotTarget target in Targets ?? new List<RobotTarget>())
            {
                Matrix4 mat = target.MatInActiveWobj;
                TargetInfoHelper.MatMM2M(ref mat);
                if (ActiveWobj != null)
                {
                    mat = ActiveWobj.ObjectFrame.GlobalMatrix * mat;
                }
                double distance = (mat.Translation - e.PickedPosition).Length();
                if (distance <= nearestDistance)
                {
                    nearest = target;
                    nearestDistance = distance;
                }
            }

            if (nearest == null)
            {
                OnClear?.Invoke(this);
            }
            else
            {
                OnSelect?.Invoke(this, new List<RobotTarget> { nearest });
            }
        }
    }
}

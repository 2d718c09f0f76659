using System;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;

namespace DRAVEVIO.Robotics.Process.Calibration
{
    /// <summary>
    /// Shows a calibration point and edits its position; the position is written into the point as
    /// soon as it changes.
    /// </summary>
    public class CalibrationPointEditor : UserControl
    {
        private TreeNodeCalibPoint _node;
        private PositionControl _position;

        public CalibrationPointEditor(TreeNodeCalibPoint node)
        {
            _position = new PositionControl();
            _position.Dock = DockStyle.Top;
            _position.Height = 26;
            _position.NumTextBoxes = 3;
            _position.LabelQuantity = DRAVEVIO.Robotics.RobotStudio.BuiltinQuantity.Length;
            this.Controls.Add(_position);
            this.Size = new System.Drawing.Size(300, 60);
            UpdateCtrl(node);
        }

        /// <summary>
        /// Retargets the editor at another point node.
        /// </summary>
        public void UpdateCtrl(TreeNodeCalibPoint node)
        {
            _node = node;
            _position.ValueChanged -= _position_ValueChanged;
            _position.LabelText = node.CalibPoint.Name;
            _position.Value = node.CalibPoint.Position;
            _position.ValueChanged += _position_ValueChanged;
        }

        private void _position_ValueChanged(object sender, EventArgs e)
        {
            _node.CalibPoint.Position = _position.Value;
        }
    }
}

// Stand-in for the host's direction entry (DRAVEVIO.Robotics.RobotStudio.Stations.Forms.DirectionControl):
// a label and three boxes holding the components of a vector, given in the frame of its reference list.
// A value typed into a box sets Value and raises ValueChanged.
using System;
using System.Globalization;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.RobotStudio.Stations.Forms
{
    public class DirectionControl : UserControl
    {
        private readonly Label _label = new Label();
        private readonly TextBox[] _boxes = { new TextBox(), new TextBox(), new TextBox() };
        private Vector3 _value;

        public event EventHandler ValueChanged;

        /// <summary>The frames the direction may be given in.</summary>
        public RefCoordSys RefCoordSys { get; set; }

        public string LabelText { get { return _label.Text; } set { _label.Text = value; } }

        public bool ReadOnly
        {
            get { return _boxes[0].ReadOnly; }
            set { foreach (TextBox box in _boxes) box.ReadOnly = value; }
        }

        public DirectionControl()
        {
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false };
            _label.AutoSize = true;
            panel.Controls.Add(_label);
            foreach (TextBox box in _boxes)
            {
                box.Width = 50;
                box.Validated += (s, e) => ReadBoxes();
                panel.Controls.Add(box);
            }
            Controls.Add(panel);
            ShowValue();
        }

        public Vector3 Value
        {
            get { return _value; }
            set
            {
                _value = value;
                ShowValue();
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void ShowValue()
        {
            for (int i = 0; i < 3; i++)
            {
                _boxes[i].Text = _value[i].ToString("0.###", CultureInfo.CurrentCulture);
            }
        }

        private void ReadBoxes()
        {
            double[] v = new double[3];
            for (int i = 0; i < 3; i++)
            {
                if (!double.TryParse(_boxes[i].Text, NumberStyles.Float, CultureInfo.CurrentCulture, out v[i]))
                {
                    ShowValue();
                    return;
                }
            }
            Vector3 value = new Vector3(v[0], v[1], v[2]);
            if (!value.AlmostEquals(_value)) Value = value;
        }
    }
}

// Stand-in for the host's direction entry (DRAVEVIO.Robotics.RobotStudio.Stations.Forms.DirectionControl):
// a label and three boxes holding the components of a vector, given in the frame of its reference list.
// A value typed into a box sets Value and raises ValueChanged. The label and boxes (VectorBoxes, not a
// host type) are those that the position entry (PositionControl.cs) shows too.
using System;
using System.Globalization;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.RobotStudio.Stations.Forms
{
    public class DirectionControl : UserControl
    {
        private readonly VectorBoxes _boxes;

        public event EventHandler ValueChanged;

        /// <summary>The frames the direction may be given in.</summary>
        public RefCoordSys RefCoordSys { get; set; }

        public string LabelText { get { return _boxes.Label.Text; } set { _boxes.Label.Text = value; } }

        public bool ReadOnly
        {
            get { return _boxes.ReadOnly; }
            set { _boxes.ReadOnly = value; }
        }

        public DirectionControl()
        {
            _boxes = new VectorBoxes(this, 50, 1, "0.###", value => Value = value);
        }

        public Vector3 Value
        {
            get { return _boxes.Value; }
            set
            {
                _boxes.Show(value);
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// A label and three boxes in a control that show a vector's components times scale; a value typed
    /// into a box is handed to typed when the box is left or Enter is pressed, and a text that is no
    /// number shows the value again.
    /// </summary>
    internal class VectorBoxes
    {
        private readonly TextBox[] _boxes = { new TextBox(), new TextBox(), new TextBox() };
        private readonly double _scale;
        private readonly string _format;

        internal Label Label { get; } = new Label { AutoSize = true };

        /// <summary>The value shown, unscaled.</summary>
        internal Vector3 Value { get; private set; }

        internal VectorBoxes(Control owner, int boxWidth, double scale, string format, Action<Vector3> typed)
        {
            _scale = scale;
            _format = format;
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false };
            panel.Controls.Add(Label);
            foreach (TextBox box in _boxes)
            {
                box.Width = boxWidth;
                box.Leave += (s, e) => Read(typed);
                box.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) Read(typed); };
                panel.Controls.Add(box);
            }
            owner.Controls.Add(panel);
            Show(new Vector3());
        }

        internal bool ReadOnly
        {
            get { return _boxes[0].ReadOnly; }
            set { foreach (TextBox box in _boxes) box.ReadOnly = value; }
        }

        internal void Show(Vector3 value)
        {
            Value = value;
            for (int i = 0; i < 3; i++)
            {
                _boxes[i].Text = (value[i] * _scale).ToString(_format, CultureInfo.CurrentCulture);
            }
        }

        private void Read(Action<Vector3> typed)
        {
            double[] v = new double[3];
            for (int i = 0; i < 3; i++)
            {
                if (!double.TryParse(_boxes[i].Text, NumberStyles.Float, CultureInfo.CurrentCulture, out v[i]))
                {
                    Show(Value);
                    return;
                }
            }
            Vector3 value = new Vector3(v[0], v[1], v[2]) / _scale;
            if (!value.AlmostEquals(Value)) typed(value);
        }
    }
}

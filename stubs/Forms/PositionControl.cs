// Stand-in for the host's position entry control (DRAVEVIO.Robotics.RobotStudio.Stations.Forms.PositionControl):
// a label and three text boxes that show a position (SI metres) in millimetres. A value typed into a
// box, or a point picked in the 3D view (the host's GraphicPick event) while this control was the last
// one entered, sets Value (in its reference frame) and raises ValueChanged and Pick.
using System;
using System.Globalization;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.RobotStudio.Stations.Forms
{
    public class PositionControl : UserControl
    {
        private static PositionControl _pickTarget;
        private readonly Label _label = new Label();
        private readonly TextBox[] _boxes = { new TextBox(), new TextBox(), new TextBox() };
        private Vector3 _value;

        public event EventHandler ValueChanged;

        public ErrorProvider ErrorProviderControl { get; set; }
        public BuiltinQuantity LabelQuantity { get; set; }
        public int NumTextBoxes { get; set; }
        public object RefCoordSys { get; set; }
        public bool VerticalLayout { get; set; }
        public string LabelText { get { return _label.Text; } set { _label.Text = value; } }
        public bool ShowLabel { get { return _label.Visible; } set { _label.Visible = value; } }

        public bool ReadOnly
        {
            get { return _boxes[0].ReadOnly; }
            set { foreach (TextBox box in _boxes) box.ReadOnly = value; }
        }

        public PositionControl()
        {
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false };
            _label.AutoSize = true;
            panel.Controls.Add(_label);
            foreach (TextBox box in _boxes)
            {
                box.Width = 60;
                box.Validated += (s, e) => ReadBoxes();
                panel.Controls.Add(box);
            }
            Controls.Add(panel);
            Enter += (s, e) => _pickTarget = this;
            GraphicPicker.GraphicPick += OnPick;
            ShowValue();
        }

        private void OnPick(object sender, GraphicPickEventArgs e)
        {
            if (_pickTarget == this)
            {
                Value = ReferenceMatrix.Inverse().MultiplyPoint(e.PickedPosition);
                Pick?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Raised when a point picked in the 3D view has filled the control.</summary>
        public event EventHandler Pick;

        /// <summary>The frame a picked point is given in; the world unless set.</summary>
        public Matrix4 ReferenceMatrix { get; set; } = Matrix4.Identity;

        public string ExpressionErrorString { get; set; }
        public string MaxValueErrorString { get; set; }
        public string MinValueErrorString { get; set; }

        /// <summary>Makes this control the one that the next pick in the 3D view fills.</summary>
        public void SetFocus()
        {
            _pickTarget = this;
            Focus();
        }

        protected override void Dispose(bool disposing)
        {
            GraphicPicker.GraphicPick -= OnPick;
            if (_pickTarget == this) _pickTarget = null;
            base.Dispose(disposing);
        }

        /// <summary>The position in metres.</summary>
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
                _boxes[i].Text = (_value[i] * 1000).ToString("0.##", CultureInfo.CurrentCulture);
            }
        }

        private void ReadBoxes()
        {
            double[] mm = new double[3];
            for (int i = 0; i < 3; i++)
            {
                if (!double.TryParse(_boxes[i].Text, NumberStyles.Float, CultureInfo.CurrentCulture, out mm[i]))
                {
                    ShowValue();
                    return;
                }
            }
            Vector3 value = new Vector3(mm[0], mm[1], mm[2]) / 1000;
            if (!value.AlmostEquals(_value)) Value = value;
        }
    }
}

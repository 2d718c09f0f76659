// Stand-in for the host's position entry control (DRAVEVIO.Robotics.RobotStudio.Stations.Forms.PositionControl):
// a label and three text boxes (those of the direction entry, VectorBoxes in DirectionControl.cs) that show
// a position (SI metres) in millimetres. A value typed into a box (read when the box is left or Enter is
// pressed, while this control still has focus), or a point picked in the 3D view (the host's GraphicPick
// event) while this control was the last one entered, sets Value (in its reference frame) and raises
// ValueChanged and Pick.
using System;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.RobotStudio.Stations.Forms
{
    public class PositionControl : UserControl
    {
        private static PositionControl _pickTarget;
        private readonly VectorBoxes _boxes;

        public event EventHandler ValueChanged;

        public ErrorProvider ErrorProviderControl { get; set; }
        public BuiltinQuantity LabelQuantity { get; set; }
        public int NumTextBoxes { get; set; }
        public object RefCoordSys { get; set; }
        public bool VerticalLayout { get; set; }
        public string LabelText { get { return _boxes.Label.Text; } set { _boxes.Label.Text = value; } }
        public bool ShowLabel { get { return _boxes.Label.Visible; } set { _boxes.Label.Visible = value; } }

        public bool ReadOnly
        {
            get { return _boxes.ReadOnly; }
            set { _boxes.ReadOnly = value; }
        }

        public PositionControl()
        {
            _boxes = new VectorBoxes(this, 60, 1000, "0.##", value => Value = value);
            Enter += (s, e) => _pickTarget = this;
            GraphicPicker.GraphicPick += OnPick;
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
            get { return _boxes.Value; }
            set
            {
                _boxes.Show(value);
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}

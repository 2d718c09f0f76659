// Stand-in for the host's Set Position tool (ribbon command "ToolSetPosition") and the controls it is made
// of (DRAVEVIO.Robotics.RobotStudio.Stations.Forms): a tool window with a reference frame list, a position
// (PositionControl) and an orientation (Euler ZYX, in degrees); Apply places the selected target there and
// raises its change notice, as the host's tool does.
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Environment;

namespace DRAVEVIO.Robotics.RobotStudio.Stations.Forms
{
    public class RefCoordSysItem
    {
        public string Text { get; private set; }

        protected RefCoordSysItem(string text) { Text = text; }

        public override string ToString() { return Text; }
    }

    public class WorldRefCoordSys : RefCoordSysItem
    {
        public WorldRefCoordSys() : base("World") { }
    }

    public class LocalRefCoordSys : RefCoordSysItem
    {
        public LocalRefCoordSys() : base("Local") { }
    }

    public class UcsRefCoordSys : RefCoordSysItem
    {
        public UcsRefCoordSys() : base("UCS") { }
    }

    /// <summary>The frame of the object's parent: a target's work object.</summary>
    public class ParentRefCoordSys : RefCoordSysItem
    {
        public ParentRefCoordSys() : base("Parent") { }

        public ParentRefCoordSys(string text) : base(text) { }

        /// <summary>The parent's frame.</summary>
        public Transform Transform { get; set; }
    }

    /// <summary>The reference frames of a reference list, and the one chosen.</summary>
    public class RefCoordSys
    {
        private readonly ComboBox _comboBox;

        internal RefCoordSys(ComboBox comboBox) { _comboBox = comboBox; }

        public RefCoordSysItem Current { get { return _comboBox != null ? _comboBox.SelectedItem as RefCoordSysItem : _items.FirstOrDefault(); } }

        private readonly System.Collections.Generic.List<RefCoordSysItem> _items = new System.Collections.Generic.List<RefCoordSysItem>();

        /// <summary>A list of its own, not shown in a combo box; the first item is the one chosen.</summary>
        public RefCoordSys() { }

        public System.Collections.Generic.IList<RefCoordSysItem> Items { get { return _items; } }
    }

    public class ReferenceComboBox : ComboBox
    {
        public ReferenceComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            Items.AddRange(new object[] { new WorldRefCoordSys(), new LocalRefCoordSys(), new UcsRefCoordSys(), new ParentRefCoordSys() });
            SelectedIndex = 0;
            RefCoordSys = new RefCoordSys(this);
        }

        public RefCoordSys RefCoordSys { get; private set; }
    }

    /// <summary>An orientation as Euler ZYX angles: three boxes in degrees, Value in radians.</summary>
    public class OrientationControl : UserControl
    {
        private readonly NumericUpDown[] _values = Enumerable.Range(0, 3).Select(i => new NumericUpDown
        {
            Minimum = -360, Maximum = 360, DecimalPlaces = 2, Dock = DockStyle.Left, Width = 60,
        }).ToArray();

        public OrientationControl()
        {
            Controls.AddRange(_values.Reverse().ToArray());
            Height = _values[0].Height;
        }

        public Vector3 Value
        {
            get { return new Vector3((double)_values[0].Value, (double)_values[1].Value, (double)_values[2].Value) * (System.Math.PI / 180); }
            set
            {
                for (int i = 0; i < 3; i++)
                {
                    _values[i].Value = (decimal)System.Math.Round(value[i] * 180 / System.Math.PI, 2);
                }
                ValueChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        public event System.EventHandler ValueChanged;

        public ErrorProvider ErrorProviderControl { get; set; }
        public string ExpressionErrorString { get; set; }
        public string MaxValueErrorString { get; set; }
        public string MinValueErrorString { get; set; }
        public BuiltinQuantity LabelQuantity { get; set; }
        public string LabelText { get; set; }
        public bool ShowLabel { get; set; }
        public int NumTextBoxes { get; set; }
        public bool VerticalLayout { get; set; }

        public bool ReadOnly
        {
            get { return _values[0].ReadOnly; }
            set { foreach (NumericUpDown box in _values) box.ReadOnly = value; }
        }
    }

    public class SetPositionTool : UserControl
    {
        public const string CommandId = "ToolSetPosition";

        private readonly ReferenceComboBox _reference = new ReferenceComboBox { Dock = DockStyle.Top };
        private readonly PositionControl _position = new PositionControl { Dock = DockStyle.Top };
        private readonly OrientationControl _orientation = new OrientationControl { Dock = DockStyle.Top };
        private readonly Button _apply = new Button { Text = "Apply", Dock = DockStyle.Top };

        public SetPositionTool()
        {
            Controls.AddRange(new Control[] { _apply, _orientation, _position, _reference });
            _apply.Click += (sender, e) => Apply();
        }

        internal static void AddCommand()
        {
            new CommandBarButton(CommandId, "Set Position").ExecuteCommand += (sender, e) => Open();
        }

        /// <summary>Shows the tool's window, made the first time.</summary>
        private static void Open()
        {
            Window window = UIEnvironment.Windows.FirstOrDefault(w => w.HelpId == CommandId);
            if (window == null)
            {
                window = new ToolWindow("SetPosition") { Caption = "Set Position", HelpId = CommandId, Control = new SetPositionTool() };
                UIEnvironment.Windows.Add(window);
            }
            window.Visible = true;
        }

        /// <summary>Places the first selected target at the position and orientation, given in the chosen frame.</summary>
        public void Apply()
        {
            RsTarget target = Selection.SelectedObjects.OfType<RsTarget>().FirstOrDefault();
            if (target == null)
            {
                return;
            }
            RefCoordSysItem reference = _reference.RefCoordSys.Current;
            Matrix4 frame = Matrix4.Identity;
            if (reference is LocalRefCoordSys)
            {
                frame = target.RobTarget.Frame.GlobalMatrix;
            }
            else if (reference is UcsRefCoordSys)
            {
                frame = Station.ActiveStation.UCS.GlobalMatrix;
            }
            else if (reference is ParentRefCoordSys && target.WorkObject != null)
            {
                frame = target.WorkObject.ObjectFrame.GlobalMatrix;
            }
            target.RobTarget.Frame.GlobalMatrix = frame * new Matrix4(_position.Value, _orientation.Value);
            target.OnChanged(ProjectObjectChangeType.SetPosition);
        }
    }
}

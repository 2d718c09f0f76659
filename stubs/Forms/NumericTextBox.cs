// Stand-in for the host's number entry (DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox):
// a text box that holds a value in SI units and shows it in the display unit of its quantity (a length
// in millimetres, an angle in degrees). Text typed in is read when the box is left or Enter is pressed; a value outside
// MinValue..MaxValue, or text that is no number, is refused with the given message and the old value
// shown again.
using System;
using System.Globalization;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.RobotStudio.Stations.Forms
{
    public class NumericTextBox : TextBox
    {
        private double _value;
        private BuiltinQuantity _quantity = BuiltinQuantity.None;
        private int _numDecimals = 2;

        public event EventHandler ValueChanged;

        public ErrorProvider ErrorProviderControl { get; set; }
        public string ExpressionErrorString { get; set; }
        public string MaxValueErrorString { get; set; }
        public string MinValueErrorString { get; set; }
        public string LabelText { get; set; }
        public bool ShowLabel { get; set; }
        public double MaxValue { get; set; }
        public double MinValue { get; set; }
        public double StepSize { get; set; }

        /// <summary>Whether the value was last set by the user typing it.</summary>
        public bool UserEdited { get; set; }

        public NumericTextBox()
        {
            MaxValue = double.MaxValue;
            MinValue = double.MinValue;
            StepSize = 1;
            ShowValue();
        }

        public BuiltinQuantity Quantity
        {
            get { return _quantity; }
            set { _quantity = value; ShowValue(); }
        }

        public int NumDecimals
        {
            get { return _numDecimals; }
            set { _numDecimals = value; ShowValue(); }
        }

        /// <summary>The value in SI units (metres, radians).</summary>
        public double Value
        {
            get { return _value; }
            set
            {
                UserEdited = false;
                SetValue(value);
            }
        }

        /// <summary>Display units in one SI unit.</summary>
        private double Scale
        {
            get
            {
                switch (_quantity)
                {
                    case BuiltinQuantity.Length: return 1000;
                    case BuiltinQuantity.Angle:
                    case BuiltinQuantity.RevoluteAngle:
                    case BuiltinQuantity.DimensionlessRatioAngle: return 180 / System.Math.PI;
                    default: return 1;
                }
            }
        }

        private void SetValue(double value)
        {
            bool changed = _value != value;
            _value = value;
            ShowValue();
            if (changed)
            {
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void ShowValue()
        {
            Text = (_value * Scale).ToString("F" + _numDecimals, CultureInfo.CurrentCulture);
        }

        private void ShowError(string message)
        {
            if (ErrorProviderControl != null)
            {
                ErrorProviderControl.SetError(this, message ?? "");
            }
        }

        /// <summary>Reads the text typed in; false when it was refused.</summary>
        public bool ReadText()
        {
            double display;
            if (!double.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out display))
            {
                ShowError(ExpressionErrorString);
                ShowValue();
                return false;
            }
            double value = display / Scale;
            if (value > MaxValue)
            {
                ShowError(MaxValueErrorString);
                ShowValue();
                return false;
            }
            if (value < MinValue)
            {
                ShowError(MinValueErrorString);
                ShowValue();
                return false;
            }
            ShowError(null);
            UserEdited = true;
            SetValue(value);
            return true;
        }

        protected override void OnValidated(EventArgs e)
        {
            ReadText();
            base.OnValidated(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                ReadText();
            }
            base.OnKeyDown(e);
        }
    }
}

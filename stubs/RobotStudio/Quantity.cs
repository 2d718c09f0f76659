// Stand-in for the host's measuring units (DRAVEVIO.Robotics.RobotStudio.Quantity): a quantity has
// an active display unit that converts SI values to display text and back.
using System;
using System.Globalization;

namespace DRAVEVIO.Robotics.RobotStudio
{
    public class MeasuringUnit
    {
        /// <summary>Display units in one SI unit (1000 for millimetres when SI is metres).</summary>
        public double Scale { get; private set; }

        public int Decimals { get; private set; }

        public MeasuringUnit(double scale, int decimals)
        {
            Scale = scale;
            Decimals = decimals;
        }

        public string ConvertFromSIToDisplayString(double value)
        {
            return ConvertFromSIToDisplayString(value, Decimals);
        }

        public string ConvertFromSIToDisplayString(double value, int decimals)
        {
            return System.Math.Round(value * Scale, decimals).ToString("F" + decimals, CultureInfo.CurrentCulture);
        }

        public double ConvertToSI(double displayValue)
        {
            return displayValue / Scale;
        }
    }

    public class Quantity
    {
        private MeasuringUnit _active;

        /// <summary>A plain number, shown as it is.</summary>
        public static readonly Quantity None = new Quantity(new MeasuringUnit(1, 2));

        public Quantity(MeasuringUnit unit)
        {
            _active = unit;
        }

        public MeasuringUnit ActiveMeasuringUnit
        {
            get { return _active; }
            set
            {
                _active = value;
                ActiveMeasuringUnitChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler ActiveMeasuringUnitChanged;
    }
}

namespace DRAVEVIO.Robotics.RobotStudio
{
    /// <summary>The host's built-in quantities that its entry controls show values in.</summary>
    public enum BuiltinQuantity
    {
        Length,
        None,
        Angle,
        RevoluteAngle,
        DimensionlessRatioAngle
    }
}

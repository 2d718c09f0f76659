using System.Drawing;

namespace DRAVEVIO.Robotics.Process.PathEdit
{
    /// <summary>
    /// One line of a LineGraphView: the data source's values with the points they are drawn at.
    /// Points, KeyNodeFlags and XNames are read by the same index as XValues and YValues.
    /// </summary>
    public class GraphicLine
    {
        public GraphicLine(string[] xNames, double[] xValues, double[] yValues)
        {
            XNames = xNames;
            XValues = xValues;
            YValues = yValues;
        }

        public string[] XNames { get; private set; }

        public double[] XValues { get; private set; }

        public double[] YValues { get; private set; }

        public PointF[] Points { get; set; }

        public bool[] KeyNodeFlags { get; set; }

        public Pen Pen { get; set; }

        public string Desc { get; set; }
    }
}

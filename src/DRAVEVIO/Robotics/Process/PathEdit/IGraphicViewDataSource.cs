using System.Drawing;

namespace DRAVEVIO.Robotics.Process.PathEdit
{
    /// <summary>
    /// Defines the interface for a diagram drawing task.
    /// </summary>
    public interface IGraphicViewDataSource
    {
        /// <summary>
        /// Returns the axis units info for the graph.
        /// </summary>
        /// <param name="graphView">The graph view</param>
        /// <param name="xUnit">The X axis units.</param>
        /// <param name="yUnit">The Y axis units.</param>
        void AxisUnits(LineGraphView graphView, out string xUnit, out string yUnit);

        /// <summary>
        /// Returns the axis info for the graph.
        /// </summary>
        /// <param name="graphView">The graph view</param>
        /// <param name="xAxis">The X axis name.</param>
        /// <param name="yAxis">The y axis name.</param>
        void AxisInfo(LineGraphView graphView, out string xAxis, out string yAxis);

        /// <summary>
        /// Return the numbers of the lines.
        /// </summary>
        /// <param name="graphView">The graph view.</param>
        /// <returns>The number of the lines.</returns>
        int NumberOfLines(LineGraphView graphView);

        /// <summary>
        /// Return the info of the given line.
        /// </summary>
        /// <param name="graphView">The graph view.</param>
        /// <param name="line">The line number.</param>
        /// <param name="desc">The description of the line.</param>
        /// <param name="pen">The drawing pen.</param>
        /// <param name="xNames">The names list of x.</param>
        /// <param name="xValues">The numbers list of x.</param>
        /// <param name="yValues">The numbers list of y.</param>
        /// <param name="keyNodeFlags">The flags mark the key node.</param>
        void LineInfo(LineGraphView graphView, int line, out string desc, out Pen pen, out string[] xNames, out double[] xValues, out double[] yValues, out bool[] keyNodeFlags);
    }
}

using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    /// <summary>
    /// Reads the frames of RAPID data values, as the reload steps keep them (the bracketed text
    /// after ":="). Each frame is a position [x,y,z] in millimetres followed by a quaternion
    /// [q1,q2,q3,q4]; the numbers are returned as written, so callers scale them.
    /// </summary>
    public static class Matrix4Helper
    {
        /// <summary>
        /// The tool frame of a tooldata value: [robhold,[[x,y,z],[q1,q2,q3,q4]],[load]].
        /// </summary>
        public static Matrix4 MatrixFromToolData(string value)
        {
            return Frame(Numbers(value), 0);
        }

        /// <summary>
        /// The frame of a robtarget value: [[x,y,z],[q1,q2,q3,q4],[conf],[extax]].
        /// </summary>
        public static Matrix4 MatrixFromTarget(this string value)
        {
            return Frame(Numbers(value), 0);
        }

        /// <summary>
        /// The user frame (Item1) and the object frame (Item2) of a wobjdata value:
        /// [robhold,ufprog,"ufmec",[uframe],[oframe]].
        /// </summary>
        public static Tuple<Matrix4, Matrix4> MatrixFromWobj(this string value)
        {
            double[] numbers = Numbers(value);
            return Tuple.Create(Frame(numbers, 0), Frame(numbers, 7));
        }

        /// <summary>
        /// The numbers of a value in order. TRUE/FALSE and quoted strings, such as a work
        /// object's mechanical unit, are skipped.
        /// </summary>
        private static double[] Numbers(string value)
        {
            string unquoted = Regex.Replace(value, "\"[^\"]*\"", string.Empty);
            return Regex.Matches(unquoted, @"[-+]?(\d+\.?\d*|\.\d+)([eE][-+]?\d+)?").Cast<Match>()
                .Select(m => double.Parse(m.Value, CultureInfo.InvariantCulture)).ToArray();
        }

        private static Matrix4 Frame(double[] numbers, int start)
        {
            Vector3 position = new Vector3(numbers[start], numbers[start + 1], numbers[start + 2]);
            return new Matrix4(position, new Quaternion(numbers[start + 3], numbers[start + 4], numbers[start + 5], numbers[start + 6]));
        }
    }
}

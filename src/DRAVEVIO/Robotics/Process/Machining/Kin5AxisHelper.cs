/*
 * Reads rotary-axis kinematics from a PUI text file into a Kin5AxisData, and converts between a
 * rotary axis vector and a plane enum. Get5AxisDataFromPui builds one regex from the key constants
 * and scans the file line by line until the kinematic end marker. It skips comment lines and
 * routes each matched key-value pair into the machine type, the pivot distance, or one of two
 * local RotaryAxis values. After the scan it derives each axis plane from its vector through
 * GetPlaneFromVector and then stores both axes in the output. An exception inside the read makes
 * it return false.
 */
using DRAVEVIO.Robotics.Math;
using Kin5AxisCNCM;
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// Helper for the 5-axis configuration data retrieving from the PUI file.
    /// </summary>
    public class Kin5AxisHelper
    {
        /// <summary>
        /// Machine type in header.
        /// </summary>
        public const string KEY_mom_kin_machine_type = "mom_kin_machine_type";

        /// <summary>
        /// Pivot gauge offset
        /// </summary>
        public const string KEY_mom_kin_pivot_gauge_offset = "mom_kin_pivot_gauge_offset";

        /// <summary>
        /// 4th axis center offset X
        /// </summary>
        public const string KEY_mom_kin_4th_axis_center_offset_x = "mom_kin_4th_axis_center_offset(0)";

        /// <summary>
        /// 4th axis center offset Y
        /// </summary>
        public const string KEY_mom_kin_4th_axis_center_offset_y = "mom_kin_4th_axis_center_offset(1)";

        /// <summary>
        /// 4th axis center offset Z
        /// </summary>
        public const string KEY_mom_kin_4th_axis_center_offset_z = "mom_kin_4th_axis_center_offset(2)";

        /// <summary>
        /// 4th axis Leader name
        /// </summary>
        public const string KEY_mom_kin_4th_axis_leader = "mom_kin_4th_axis_leader";

        /// <summary>
        /// 4th axis rotation
        /// </summary>
        public const string KEY_mom_kin_4th_axis_rotation = "mom_kin_4th_axis_rotation";

        /// <summary>
        /// 4th axis type: Head or Table
        /// </summary>
        public const string KEY_mom_kin_4th_axis_type = "mom_kin_4th_axis_type";

        /// <summary>
        /// 4st axis axis X
        /// </summary>
        public const string KEY_mom_kin_4th_axis_vector_x = "mom_kin_4th_axis_vector(0)";

        /// <summary>
        /// 4st axis axis Y
        /// </summary>
        public const string KEY_mom_kin_4th_axis_vector_y = "mom_kin_4th_axis_vector(1)";

        /// <summary>
        /// 4st axis axis Z
        /// </summary>
        public const string KEY_mom_kin_4th_axis_vector_z = "mom_kin_4th_axis_vector(2)";


        /// <summary>
        /// 5th axis center offset X
        /// </summary>
        public const string KEY_mom_kin_5th_axis_center_offset_x = "mom_kin_5th_axis_center_offset(0)";

        /// <summary>
        /// 5th axis center offset Y
        /// </summary>
        public const string KEY_mom_kin_5th_axis_center_offset_y = "mom_kin_5th_axis_center_offset(1)";

        /// <summary>
        /// 5th axis center offset Z
        /// </summary>
        public const string KEY_mom_kin_5th_axis_center_offset_z = "mom_kin_5th_axis_center_offset(2)";

        /// <summary>
        /// 5th axis Leader name
        /// </summary>
        public const string KEY_mom_kin_5th_axis_leader = "mom_kin_5th_axis_leader";

        /// <summary>
        /// 5th axis rotation
        /// </summary>
        public const string KEY_mom_kin_5th_axis_rotation = "mom_kin_5th_axis_rotation";

        /// <summary>
        /// 5th axis type: Head or Table
        /// </summary>
        public const string KEY_mom_kin_5th_axis_type = "mom_kin_5th_axis_type";

        /// <summary>
        /// 5st axis axis X
        /// </summary>
        public const string KEY_mom_kin_5th_axis_vector_x = "mom_kin_5th_axis_vector(0)";

        /// <summary>
        /// 5st axis axis Y
        /// </summary>
        public const string KEY_mom_kin_5th_axis_vector_y = "mom_kin_5th_axis_vector(1)";

        /// <summary>
        /// 5st axis axis Z
        /// </summary>
        public const string KEY_mom_kin_5th_axis_vector_z = "mom_kin_5th_axis_vector(2)";


        /// <summary>
        /// Convert RotoaryAxisPlane to Vector3
        /// </summary>
        /// <param name="plane">RotoaryAxisPlane</param>
        /// <returns>vector</returns>
        public static DRAVEVIO.Robotics.Math.Vector3 GetVectorFromPlane(Kin5AxisCNCM.RotoaryAxisPlane plane)
        {
            // Each valid case sets all three components, so the result is a unit vector normal to
            // the plane: XY gives (0,0,1), YZ gives (1,0,0) and ZX gives (0,1,0).
            var vector = Vector3.ZeroVector;
            switch (plane)
            {
                case Kin5AxisCNCM.RotoaryAxisPlane.XY:
                    vector.z = 1;
                    vector.x = 0;
                    vector.y = 0;
                    break;
                case Kin5AxisCNCM.RotoaryAxisPlane.YZ:
                    vector.x = 1;
                    vector.y = 0;
                    vector.z = 0;
                    break;
                case Kin5AxisCNCM.RotoaryAxisPlane.ZX:
                    vector.y = 1;
                    vector.z = 0;
                    vector.x = 0;
                    break;
                // OTHER has no fixed axis and throws just as an unknown value does, so only XY, YZ
                // and ZX can be converted.
                case Kin5AxisCNCM.RotoaryAxisPlane.OTHER:
                    throw (new Exception("Invalid RotoaryAxisPlane"));
                default:
                    throw (new Exception("Invalid RotoaryAxisPlane"));
            }
            return vector;
        }

        /// <summary>
        /// Convert Vector3(only 3 specific values are valid) to RotoaryAxisPlane
        /// </summary>
        /// <param name="v">Vector3</param>
        /// <returns>RotoaryAxisPlane</returns>
        public static Kin5AxisCNCM.RotoaryAxisPlane GetPlaneFromVector(DRAVEVIO.Robotics.Math.Vector3 v)
        {
            // Uses exact floating-point equality, so only vectors whose components are exactly 0
            // or 1 map to a plane. For example, (0,0,0.9999999) or (0,0,-1) returns OTHER. For the
            // three valid planes this is the inverse of GetVectorFromPlane.
            var plane = Kin5AxisCNCM.RotoaryAxisPlane.OTHER;
            if (v.x == 0 && v.y == 0 && v.z == 1)
            {
                plane = Kin5AxisCNCM.RotoaryAxisPlane.XY;
            }
            else if (v.x == 1 && v.y == 0 && v.z == 0)
            {
                plane = Kin5AxisCNCM.RotoaryAxisPlane.YZ;
            }
            else if (v.x == 0 && v.y == 1 && v.z == 0)
            {
                plane = Kin5AxisCNCM.RotoaryAxisPlane.ZX;
            }
            return plane;
        }

        /// <summary>
        /// Get 5 axis data from PUI
        /// </summary>
        /// <param name="puiFile">Input PUI file full path</param>
        /// <param name="data">Output data</param>
        /// <returns>Successfully retrieved or not</returns>
        public static bool Get5AxisDataFromPui(string puiFile, out Kin5AxisCNCM.Kin5AxisData data)
        {
            // ret becomes true only if the whole try block completes. data is assigned before
            // anything can fail, so the out parameter is always set, even when the method returns
            // false.
            bool ret = false;
            // These values collect fields as lines are read. They are copied into data only after
            // the whole file has been scanned.
            Kin5AxisCNCM.RotaryAxis axis4 = new RotaryAxis();
            Kin5AxisCNCM.RotaryAxis axis5 = new RotaryAxis();
            data = new Kin5AxisData();

            // Set up regular expressions for key-values.
            string[] keys ={
                               KEY_mom_kin_machine_type,
                               KEY_mom_kin_pivot_gauge_offset,
                               KEY_mom_kin_4th_axis_center_offset_x,
                               KEY_mom_kin_4th_axis_center_offset_y,
                               KEY_mom_kin_4th_axis_center_offset_z,
                               KEY_mom_kin_4th_axis_leader,
                               KEY_mom_kin_4th_axis_rotation,
                               KEY_mom_kin_4th_axis_type,
                               KEY_mom_kin_4th_axis_vector_x,
                               KEY_mom_kin_4th_axis_vector_y,
                               KEY_mom_kin_4th_axis_vector_z,

                               KEY_mom_kin_5th_axis_center_offset_x,
                               KEY_mom_kin_5th_axis_center_offset_y,
                               KEY_mom_kin_5th_axis_center_offset_z,
                               KEY_mom_kin_5th_axis_leader,
                               KEY_mom_kin_5th_axis_rotation,
                               KEY_mom_kin_5th_axis_type,
                               KEY_mom_kin_5th_axis_vector_x,
                               KEY_mom_kin_5th_axis_vector_y,
                               KEY_mom_kin_5th_axis_vector_z,
                           };
            // The end marker is a line of one or more '#' followed by "KINEMATIC VARIABLES END".
            // It is tested before the comment regex, because the marker also starts with '#' and
            // would otherwise be skipped as a comment.
            Regex regex_kin_end = new Regex("^\\s*#+\\s*KINEMATIC VARIABLES END", RegexOptions.Compiled);
            Regex regex_comment = new Regex("^\\s*#", RegexOptions.Compiled);

            for (int i = 0; i < keys.Length; i++)
            {
                // Keys such as "mom_kin_4th_axis_vector(0)" contain parentheses, which are regex
                // group syntax, so escaping makes them literal. The key constants hold only
                // letters, digits, underscores and parentheses, so no other characters need
                // escaping.
                keys[i] = keys[i].Replace("(", "\\(").Replace(")", "\\)");
            }
            // The keys are joined as alternatives. Group 1 then captures the key exactly as
            // written in the constants, which lets the switch below compare it with them.
            string keyPattern = String.Join("|", keys);
            // Matches a whole line of the form "$key" followed by whitespace and a quoted
            // non-empty value, for example "$mom_kin_pivot_gauge_offset" "150.0". Lines with other
            // keys or another layout do not match and are silently ignored.
            Regex regex_kv = new Regex(String.Format("^\\s*\"\\$({0})\"\\s+\"(.+)\"\\s*$", keyPattern), RegexOptions.Compiled);

            try
            {
                // A missing or unreadable file throws here, and the method then returns false.
                System.IO.StreamReader file = new System.IO.StreamReader(puiFile);
                while (!file.EndOfStream)
                {
                    string line = file.ReadLine();

                    // Reading stops at the marker, so any key lines after it are not read. Without
                    // a marker the whole file is scanned.
                    if (regex_kin_end.IsMatch(line))
                    {// Stop at the end of kinematic variable section.
                        break;
                    }

                    if (regex_comment.IsMatch(line))
                    {// Ingore comments.
                        continue;
                    }

                    Match m = regex_kv.Match(line);
                    if (m.Success)
                    {
                        // On a successful match each group holds exactly one capture: group 1 is
                        // the key and group 2 is the text between the value quotes.
                        string key = m.Groups[1].Captures[0].Value;
                        string value = m.Groups[2].Captures[0].Value;
                        // A key repeated later in the file overwrites the earlier value. Keys
                        // missing from the file leave their fields unchanged.
                        switch (key)
                        {
                            case KEY_mom_kin_machine_type:
                                // The comparisons are exact and case-sensitive, so an unrecognised
                                // type string leaves data.Type as it was.
                                if (value.Equals("5_axis_dual_head"))
                                {
                                    data.Type = Kin5AxisCNCM.MachineType._5_Axis_Dual_Head;
                                }
                                else if (value.Equals("5_axis_dual_table"))
                                {
                                    data.Type = Kin5AxisCNCM.MachineType._5_Axis_Dual_Table;
                                }
                                else if (value.Equals("5_axis_head_table"))
                                {
                                    data.Type = Kin5AxisCNCM.MachineType._5_Axis_Head_Table;
                                }
                                else if (value.Equals("4_axis_head"))
                                {
                                    data.Type = Kin5AxisCNCM.MachineType._4_Axis_Head;
                                }
                                else if (value.Equals("4_axis_table"))
                                {
                                    data.Type = Kin5AxisCNCM.MachineType._4_Axis_Table;
                                }
                                break;

                            // The pivot distance is written to data at once, unlike the axis
                            // fields, so it persists even if a later line makes the read fail.
                            case KEY_mom_kin_pivot_gauge_offset:
                                // double.Parse uses the invariant culture. A value it cannot parse
                                // throws, and the whole read returns false.
                                data.pivot_distance = double.Parse(value, CultureInfo.InvariantCulture);
                                break;

                            // First Rotary Axis
                            case KEY_mom_kin_4th_axis_center_offset_x:
                                // Offset components arrive on separate lines and fill axis4's
                                // center offset one coordinate at a time.
                                axis4.axis_center_offset.x = double.Parse(value, CultureInfo.InvariantCulture);
                                break;
                            case KEY_mom_kin_4th_axis_center_offset_y:
                                axis4.axis_center_offset.y = double.Parse(value, CultureInfo.InvariantCulture);
                                break;
                            case KEY_mom_kin_4th_axis_center_offset_z:
                                axis4.axis_center_offset.z = double.Parse(value, CultureInfo.InvariantCulture);
                                break;
                            case KEY_mom_kin_4th_axis_leader:
                                // Maps the first character of the value to the enum by its
                                // distance from 'A'. For example, "B" gives the value one above
                                // RotoaryAxisName.A and "C" gives two above. The regex requires a
                                // non-empty value, so value[0] always exists.
                                axis4.axis_name = ((Kin5AxisCNCM.RotoaryAxisName)(RotoaryAxisName.A + (value[0] - 'A')));
                                break;
                            case KEY_mom_kin_4th_axis_rotation:
                                // Any value other than exactly "standard", for example "reverse"
                                // or "Standard", becomes REVERS.
                                axis4.axis_rotation = (value.Equals("standard")) ? (Kin5AxisCNCM.AxisRotation.STANDARD) : (Kin5AxisCNCM.AxisRotation.REVERS);
                                break;
                            case KEY_mom_kin_4th_axis_type:
                                // The match is case-sensitive, so "head" or any other string sets
                                // None.
                                if (value.Equals("Head"))
                                {
                                    axis4.axis_type = Kin5AxisCNCM.RotoaryAxisType.Head;
                                }
                                else if (value.Equals("Table"))
                                {
                                    axis4.axis_type = Kin5AxisCNCM.RotoaryAxisType.Table;
                                }
                                else
                                {
                                    axis4.axis_type = Kin5AxisCNCM.RotoaryAxisType.None;
                                }
                                break;
                            case KEY_mom_kin_4th_axis_vector_x:
                                // Vector components are stored separately here and turned into a
                                // plane only after the scan.
                                axis4.axis_vector.x = double.Parse(value, CultureInfo.InvariantCulture);
                                break;
                            case KEY_mom_kin_4th_axis_vector_y:
                                axis4.axis_vector.y = double.Parse(value, CultureInfo.InvariantCulture);
                                break;
                            case KEY_mom_kin_4th_axis_vector_z:
                                axis4.axis_vector.z = double.Parse(value, CultureInfo.InvariantCulture);
                                break;

                            // Second rotary axis
                            case KEY_mom_kin_5th_axis_center_offset_x:
                                // Same handling as the 4th axis, applied to the second rotary
                                // axis.
                                axis5.axis_center_offset.x = double.Parse(value, CultureInfo.InvariantCulture);
                                break;
                            case KEY_mom_kin_5th_axis_center_offset_y:
                                axis5.axis_center_offset.y = double.Parse(value, CultureInfo.InvariantCulture);
                                break;
                            case KEY_mom_kin_5th_axis_center_offset_z:
                                axis5.axis_center_offset.z = double.Parse(value, CultureInfo.InvariantCulture);
                                break;
                            case KEY_mom_kin_5th_axis_leader:
                                // Uses the same letter-offset mapping as the 4th axis leader.
                                axis5.axis_name = ((Kin5AxisCNCM.RotoaryAxisName)(Kin5AxisCNCM.RotoaryAxisName.A + (value[0] - 'A')));
                                break;
                            case KEY_mom_kin_5th_axis_rotation:
                                // As for the 4th axis, anything but exactly "standard" counts as
                                // REVERS.
                                axis5.axis_rotation = (value.Equals("standard")) ? (Kin5AxisCNCM.AxisRotation.STANDARD) : (Kin5AxisCNCM.AxisRotation.REVERS);
                                break;
                            case KEY_mom_kin_5th_axis_type:
                                // The same case-sensitive Head/Table/None rule as the 4th axis.
                                if (value.Equals("Head"))
                                {
                                    axis5.axis_type = Kin5AxisCNCM.RotoaryAxisType.Head;
                                }
                                else if (value.Equals("Table"))
                                {
                                    axis5.axis_type = Kin5AxisCNCM.RotoaryAxisType.Table;
                                }
                                else
                                {
                                    axis5.axis_type = Kin5AxisCNCM.RotoaryAxisType.None;
                                }
                                break;
                            case KEY_mom_kin_5th_axis_vector_x:
                                // The 5th axis vector components are also resolved into a plane
                                // after the loop.
                                axis5.axis_vector.x = double.Parse(value, CultureInfo.InvariantCulture);
                                break;
                            case KEY_mom_kin_5th_axis_vector_y:
                                axis5.axis_vector.y = double.Parse(value, CultureInfo.InvariantCulture);
                                break;
                            case KEY_mom_kin_5th_axis_vector_z:
                                axis5.axis_vector.z = double.Parse(value, CultureInfo.InvariantCulture);
                                break;
                        }
                    }
                }
                // The reader is closed here, on the path where the loop ends normally.
                file.Close();

                // Planes are derived here because the three vector components come from separate
                // lines and can appear in any order. For example, a vector read as (1,0,0) gives
                // YZ. Any vector that is not exactly a unit X, Y or Z direction gets OTHER.
                axis4.axis_plane = GetPlaneFromVector(axis4.axis_vector);
                axis5.axis_plane = GetPlaneFromVector(axis5.axis_vector);

                // The axes reach data only at this point, after the full scan and plane derivation
                // have succeeded.
                data.Axis4 = axis4;
                data.Axis5 = axis5;

                ret = true;
            }
            catch (Exception)
            {// Failed to retrieve
                // Any exception in the try block ends up here, such as a missing file or a value
                // double.Parse rejects. data then keeps whatever Type and pivot_distance were set
                // before the failure, but not the axes.
                ret = false;
            }

            return ret;

        }

    }
}

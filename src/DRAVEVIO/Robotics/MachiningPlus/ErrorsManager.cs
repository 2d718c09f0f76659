/*
 * Maps numeric machining error codes to message texts taken from the application's resources, so
 * that callers can turn a code into text they can show. One private instance, created on first use
 * through the Instance property, holds a dictionary that the constructor fills once. The static
 * GetTextOfError is the only public entry point; it reads that dictionary and falls back to a
 * generic unknown-error text for any code that is not listed. The entries pair 10xx codes with
 * geometry resources, 11xx with operation resources, 12xx with CAM object resources and 13xx with
 * tool resources.
 */
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    using RSPP = DRAVEVIO.Robotics.Process.App;
    /// <summary>
    /// 错误消息
    /// </summary>
    public class ErrorsManager
    {
        /// <summary>
        /// The single shared instance. It stays null until Instance is first read, so the
        /// dictionary is not built until a message is first requested.
        /// </summary>
        static ErrorsManager _instance;

        /// <summary>
        /// Key：错误代码；值：错误消息
        /// </summary>
        Dictionary<int, string> _errorTexts;

        /// <summary>
        /// The constructor is private, so the only way to get an instance is through Instance,
        /// which keeps one dictionary for the whole process.
        /// </summary>
        private ErrorsManager()
        {
            // Each resource string is read once here and stored, so later lookups return the
            // stored text instead of reading the resource again. The initializer calls Add for
            // each pair, which means every code must appear only once. A repeated key throws
            // ArgumentException while the dictionary is being built, and that failure surfaces
            // from the first GetTextOfError call. The order of the entries does not affect
            // lookups.
            _errorTexts = new Dictionary<int, string>()
            {
                {1001, RSPP.Resources.ERROR_GEOMETRY_PROJECT_NO_PROJECT_CURVE},
                {1101, RSPP.Resources.ERROR_OPERATION_NO_GEOMETRY_PARENT},
                {1102, RSPP.Resources.ERROR_OPERATION_NO_TOOL_PARENT},
                {1104, RSPP.Resources.ERROR_OPERATION_NO_GEOMETRY_ENTITY},
                {1105, RSPP.Resources.ERROR_OPERATION_TOOL_AND_WORKOBJECT_CANNOT_BOTH_ROBOTHOLD},
                {1106, RSPP.Resources.ERROR_OPERATION_TOOL_AND_WORKOBJECT_CANNOT_BOTH_FIXED},
                {1107, RSPP.Resources.ERROR_OPERATION_APPROACH_ANGLE_IS_INVALID},
                {1108, RSPP.Resources.ERROR_OPERATION_DEPARTING_ANGLE_IS_INVALID},
                {1109, RSPP.Resources.ERROR_OPERATION_NOT_EXPECTED_RANGE},
                {1110, RSPP.Resources.ERROR_OPERATION_INVALID_TORLERANCE},
                {1111, RSPP.Resources.ERROR_OPERATION_INVALID_INTERPOLATE_ANGLE},
                {1112, RSPP.Resources.ERROR_OPERATION_INVALID_INTERPOLATE_DISTANCE},
                {1113, RSPP.Resources.ERROR_OPERATION_INVALID_TILT_ANGLE},
                {1114, RSPP.Resources.ERROR_OPERATION_INVALID_LEAD_ANGLE},
                {1115, RSPP.Resources.ERROR_OPERATION_INVALID_CYCLE_TARGET},
                {1116, RSPP.Resources.ERROR_OPERATION_INVALID_APPROACH_LENGTH},
                {1117, RSPP.Resources.ERROR_OPERATION_INVALID_APPROACH_X_ANGLE},
                {1118, RSPP.Resources.ERROR_OPERATION_INVALID_APPROACH_Y_ANGLE},
                {1128, RSPP.Resources.ERROR_OPERATION_INVALID_APPROACH_ARC_ANGLE},
                {1122, RSPP.Resources.ERROR_OPERATION_INVALID_BUFFER_DISTANCE},
                {1123, RSPP.Resources.ERROR_OPERATION_NONPROCESS_LENGTH_SMALLER_THAN_BUFFER},
                {1119, RSPP.Resources.ERROR_OPERATION_INVALID_DEPART_LENGTH},
                {1120, RSPP.Resources.ERROR_OPERATION_INVALID_DEPART_X_ANGLE},
                {1121, RSPP.Resources.ERROR_OPERATION_INVALID_DEPART_Y_ANGLE},
                {1129, RSPP.Resources.ERROR_OPERATION_INVALID_DEPART_ARC_ANGLE},
                {1124, RSPP.Resources.ERROR_OPERATION_INVALID_CONTACT_AREA_HEIGHT},
                {1125, RSPP.Resources.ERROR_OPERATION_INVALID_TOOL_AXIS_VECTOR},
                {1002, RSPP.Resources.ERROR_GEOMETRY_NO_CUT_AREA},
                {1003, RSPP.Resources.ERROR_GEOMETRY_UV_INVALID_PARAMETER},
                {1004, RSPP.Resources.ERROR_GEOMETRY_UV_INVALID_INTERVAL},
                {1007, RSPP.Resources.ERROR_GEOMETRY_NO_WORKOBJECT},
                {1008, RSPP.Resources.ERROR_GEOMETRY_PROJECTION_INVALID_INTERVAL},
                {1009, RSPP.Resources.ERROR_GEOMETRY_PROJECTION_INVALID_LENGTH},
                {1010, RSPP.Resources.ERROR_GEOMETRY_PROJECTION_NO_PROJECT_CURVE},
                {1011, RSPP.Resources.ERROR_GEOMETRY_PROJECTION_INVALID_VECTOR},
                {1012, RSPP.Resources.ERROR_GEOMETRY_PROJECTION_INVALID_ANGLE},
                {1013, RSPP.Resources.ERROR_GEOMETRY_INTERSECTION_NO_PLANE},
                {1014, RSPP.Resources.ERROR_GEOMETRY_INTERSECTION_INVALID_INTERVAL},
                {1016, RSPP.Resources.ERROR_GEOMETRY_CUSTOMIZED_NO_POINT_DEFINED},
                {1005, RSPP.Resources.ERROR_GEOMETRY_EDGE_NO_EDGE_DEFINED},
                {1017, RSPP.Resources.ERROR_GEOMETRY_CUSTOMIZED_NO_POINT_DEFINED},
                {1201, RSPP.Resources.ERROR_CAM_OBJECT_DUPLICATED_NAME},
                {1202, RSPP.Resources.ERROR_CAM_OBJECT_INVALID_NAME},
                {1203, RSPP.Resources.ERROR_CAM_OBJECT_INVALID_APRLENGTH},
                {1204, RSPP.Resources.ERROR_CAM_OBJECT_INVALID_DEPLENGTH},
                {1006, RSPP.Resources.ERROR_GEOMETRY_CUSTOMIZED_INVALID_POINT},
                {1301, RSPP.Resources.ERROR_TOOL_HOLDER_HEIGHT_SMALLER_THAN_ZERO},
                {1302, RSPP.Resources.ERROR_TOOL_HOLDER_DIAMETER_SMALLER_THAN_ZERO},
                {1303, RSPP.Resources.ERROR_TOOL_TIP_HEIGHT_SMALLER_THAN_ZERO},
                {1304, RSPP.Resources.ERROR_TOOL_TIP_DIAMETER_SMALLER_THAN_ZERO},
                {1305, RSPP.Resources.ERROR_TOOL_CONTACT_HEIGHT_SMALLER_THAN_ZERO},
                {1306, RSPP.Resources.ERROR_TOOL_TIP_DIAMETER_BIGGER_THAN_HOLDER_DIAMETER},
                {1307, RSPP.Resources.ERROR_TOOL_CONTACT_HEIGHT_BIGGER_THAN_TIP_LENGTH},
                {1308, RSPP.Resources.ERROR_TOOL_CONTACT_DIAMETER_BIGGER_THAN_BOTTOM_DIAMETER},
                {1309, RSPP.Resources.ERROR_TOOL_CONTACT_DIAMETER_LESS_THAN_ZERO},
                {1310, RSPP.Resources.ERROR_TOOL_MAX_CONTACT_DIAMETER_BIGGER_THAN_BOTTOM_DIAMETER},
                {1311, RSPP.Resources.ERROR_TOOL_MAX_CONTACT_DIAMETER_LESS_THAN_ZERO},
                {1312, RSPP.Resources.ERROR_TOOL_MAX_CONTACT_DIAMETER_SMALLER_THAN_MIN_CONTACT_DIAMETER},
                {1313, RSPP.Resources.ERROR_TOOL_MAX_CONTACT_HEIGHT_BIGGER_THAN_TIP_LENGTH},
                {1314, RSPP.Resources.ERROR_TOOL_MAX_CONTACT_HEIGHT_LESS_THAN_ZERO},
                {1315, RSPP.Resources.ERROR_TOOL_MAX_CONTACT_HEIGHT_SMALLER_THAN_MIN_CONTACT_HEIGHT},
                {1316, RSPP.Resources.ERROR_TOOL_CANNOT_BE_FACE_MACHINING},
                {1317, RSPP.Resources.ERROR_TOOL_TIP_DIAMETER_TOO_SMALL},
                {1318, RSPP.Resources.ERROR_TOOL_TIP_DIAMETER_LESS_THAN_HOLDER_DIAMETER},
                {1319, RSPP.Resources.ERROR_TOOL_CONTACT_HEIGHT_BIGGER_THAN_TIP_RADIUS},
                {1126, RSPP.Resources.ERROR_OPERATION_INVALID_SAFE_HEIGHT},
                {1127, RSPP.Resources.ERROR_OPERATION_INVALID_BUFFER_DISTANCE_2}
            };
        }

        /// <summary>
        /// The property is private because callers only need GetTextOfError. Its getter creates the
        /// instance lazily, on first access.
        /// </summary>
        private static ErrorsManager Instance
        {
            get
            {
                // Only the first access finds null and builds the dictionary. Every later access
                // reuses the same object.
                if (_instance == null)
                {
                    _instance = new ErrorsManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// 根据错误代码获取错误消息
        /// </summary>
        /// <param name="errorCode"></param>
        /// <returns></returns>
        public static string GetTextOfError(int errorCode)
        {
            // This empty value is replaced on both of the branches below.
            string result = string.Empty;
            // A known code such as 1301 takes this branch and gets the text of its
            // tool-holder-height resource. A code missing from the table, such as 0, a negative
            // number or 9999, goes to the else branch.
            if (Instance._errorTexts.ContainsKey(errorCode))
            {
                // ContainsKey has just confirmed that the key exists, so TryGetValue here always
                // finds it and overwrites result.
                Instance._errorTexts.TryGetValue(errorCode, out result);
            }
            else
            {
                // Every unlisted code yields the same generic text, so an unknown code gives the
                // caller a message rather than an exception from the dictionary lookup.
                result = RSPP.Resources.UnknownError;
            }
            return result;
        }
    }
}

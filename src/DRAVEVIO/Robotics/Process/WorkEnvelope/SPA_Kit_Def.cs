/*
 * Groups four string constants naming gripper sensor types: a default line and plane, and SPA line
 * and volume kinds.
 */
namespace DRAVEVIO.Robotics.Process.WorkEnvelope
{
    public  class SPA_Kit_Def
    {
        public const string GripperSensorType_Default_Line = "Default_Line";
        public const string GripperSensorType_Default_Plane = "Default_Plane";
        public const string GripperSensorType_SPA_Line = "SPA_Line";
        public const string GripperSensorType_SPA_Volume = "SPA_Volume";
    }
}

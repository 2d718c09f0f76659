using DRAVEVIO.Robotics.Process.Machining;

namespace DRAVEVIO.Robotics.AppFx
{
    /// <summary>
    /// Called when the target configuration panel applies its setting, so the owner can take it
    /// over (UICAMWorkobject, UIGeometryGroup, UIOperation).
    /// </summary>
    public delegate void SaveSettings(ref TargetConfigSetting config);
}

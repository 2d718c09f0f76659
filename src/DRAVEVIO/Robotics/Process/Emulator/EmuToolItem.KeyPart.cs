using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System.Linq;

namespace DRAVEVIO.Robotics.Process.Emulator
{
    public partial class EmuToolItem
    {
        /// <summary>
        /// The model of the CAM object's cutter (an operation's tool, a tool, or the tool of the
        /// first operation under a group), made at its TCP and put in the station; null when the
        /// object has no tool.
        /// </summary>
        private Part AssignKeyPart(CAMObject data)
        {
            CAMTool tool = data as CAMTool;
            if (data is CAMOperation)
            {
                tool = ((CAMOperation)data).ToolParent as CAMTool;
            }
            else if (tool == null && data is CAMGroup)
            {
                CAMOperation first = ((CAMGroup)data).GetAllOperations().FirstOrDefault();
                tool = first == null ? null : first.ToolParent as CAMTool;
            }
            if (tool == null)
            {
                return null;
            }
            Part part = tool.CreatePart();
            part.Name = GetModelName();
            Station.ActiveStation.GraphicComponents.Add(part);
            return part;
        }
    }
}

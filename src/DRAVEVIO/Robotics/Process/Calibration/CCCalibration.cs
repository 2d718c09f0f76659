using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using ProtoBuf;

namespace DRAVEVIO.Robotics.Process.Calibration
{
    /// <summary>
    /// A calibration: its RAPID name, the five reference points measured on the real cell and the
    /// work objects that the measurement corrects. The work objects are saved by name and found
    /// again in the active station's tasks when the calibration is loaded.
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    public class CCCalibration
    {
        [ProtoMember(1)]
        public string Name { get; set; }

        [ProtoMember(2, OverwriteList = true)]
        public CCCalibPoint[] CalibPoints { get; set; }

        public List<RsWorkObject> WorkObjects { get; set; }

        [ProtoMember(3)]
        private List<string> _workObjectNames;

        public CCCalibration(string name)
        {
            Name = name;
            CalibPoints = new CCCalibPoint[5];
        }

        [ProtoBeforeSerialization]
        private void ProtoBeforeSerialization()
        {
            _workObjectNames = WorkObjects == null ? null : WorkObjects.Select(w => w.Name).ToList();
        }

        [ProtoAfterDeserialization]
        private void ProtoAfterDeserialization()
        {
            if (CalibPoints == null)
            {
                CalibPoints = new CCCalibPoint[5];
            }
            if (_workObjectNames != null)
            {
                List<RsWorkObject> all = StationEntity.GetAllTasks().SelectMany(t => StationEntity.GetAllWorkObjects(t)).ToList();
                WorkObjects = _workObjectNames.Select(n => all.Find(w => w.Name == n)).Where(w => w != null).ToList();
            }
        }
    }
}

using System.Collections.Generic;
using System.IO;
using System.Linq;
using DRAVEVIO.Robotics.Process.Calibration;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.Machining;

namespace DRAVEVIO.Robotics.MachiningApplication
{
    /// <summary>
    /// Saves the machining model into the station (as XML in an attribute of the active task)
    /// when the station is saved, and builds it again from there when the station is opened.
    /// </summary>
    public class StationSerializer
    {
        private const string kRecordName = "MachiningPlusRecord";
        private const string kDummyGeometriesName = "MachiningPlusDummyGeometries";

        /// <summary>What is saved: the three views' trees, each operation once, and the settings.</summary>
        public class Record
        {
            public GeometryRoot GeometryRoot { get; set; }

            public CAMGroup ToolRoot { get; set; }

            public ProgramRoot ProgramRoot { get; set; }

            public List<CAMObject> Operations { get; set; }

            public MachiningPreferences Preferences { get; set; }

            public byte[] StationSettings { get; set; }

            public byte[] RapidGenerator { get; set; }

            public int HomePositionCount { get; set; }

            public byte[] Calibrations { get; set; }
        }

        /// <summary>The station holds a saved model.</summary>
        public bool RecordExists
        {
            get { return RASerializerHelper.Exists(kRecordName); }
        }

        /// <summary>Writes the model into the station; false when it could not be written.</summary>
        public bool OnSave()
        {
            CAMSetup setup = CAMSetup.Instance;
            CAMOperation[] operations = setup.AllOperations();
            foreach (CAMOperation op in operations)
            {
                op.RecordParentNames();
            }
            Record record = new Record
            {
                GeometryRoot = setup.GeomRoot,
                ToolRoot = setup.ToolRoot,
                ProgramRoot = setup.ProgramRoot,
                Operations = operations.Cast<CAMObject>().ToList(),
                Preferences = setup.Preferences,
                StationSettings = Persistence.ToBytes(setup.StationSettings),
                RapidGenerator = Persistence.ToBytes(setup.RapidGenerator),
                HomePositionCount = HomePosition.hpCount,
                Calibrations = ToProtoBytes(setup.CalibrationCollection)
            };
            RASerializerHelper.SaveObjectToStation(kRecordName, typeof(Record), record);
            return RecordExists;
        }

        /// <summary>
        /// Makes a new model for the open station: the saved one when the station holds one, with
        /// its operations back in their groups and its geometry generated again from the station;
        /// else an empty one.
        /// </summary>
        public void OnLoad()
        {
            CAMSetup setup = new CAMSetup();
            Record record = RecordExists ? RASerializerHelper.LoadObjectFromStation(kRecordName, typeof(Record)) as Record : null;
            CAMSetup.SetInstance(setup);
            if (record == null)
            {
                return;
            }
            setup.GeomRoot = record.GeometryRoot ?? setup.GeomRoot;
            setup.ToolRoot = record.ToolRoot ?? setup.ToolRoot;
            setup.ProgramRoot = record.ProgramRoot ?? setup.ProgramRoot;
            setup.Preferences = record.Preferences ?? setup.Preferences;
            setup.RapidGenerator = Persistence.FromBytes<RapidGenerator>(record.RapidGenerator) ?? setup.RapidGenerator;
            StationSetting settings = Persistence.FromBytes<StationSetting>(record.StationSettings);
            if (settings != null)
            {
                settings.Restore();
                setup.StationSettings = settings;
            }
            HomePosition.hpCount = record.HomePositionCount;
            if (record.Calibrations != null)
            {
                using (MemoryStream stream = new MemoryStream(record.Calibrations))
                {
                    setup.CalibrationCollection = ProtoBuf.Serializer.Deserialize<CCCalibrationCollection>(stream);
                }
            }

            Dictionary<string, CAMGroup> groups = new Dictionary<string, CAMGroup>();
            foreach (CAMGroup root in new[] { setup.GeomRoot, setup.ToolRoot, setup.ProgramRoot })
            {
                foreach (CAMGroup group in root.Descendants().OfType<CAMGroup>())
                {
                    groups[group.Name] = group;
                }
            }
            Dictionary<string, CAMOperation> operations = new Dictionary<string, CAMOperation>();
            foreach (CAMOperation op in (record.Operations ?? new List<CAMObject>()).OfType<CAMOperation>())
            {
                op.SetParents(Find(groups, op.GeomParentName), Find(groups, op.ToolParentName), Find(groups, op.ProgramParentName));
                operations[op.Name] = op;
            }
            foreach (CAMGroup root in new[] { setup.GeomRoot, setup.ToolRoot, setup.ProgramRoot })
            {
                root.RestoreOperationOrder(operations);
            }
            foreach (CAMOperation op in operations.Values)
            {
                // An operation a group did not list (saved by an older version) goes at the group's end.
                op.GeomParent = op.GeomParent;
                op.ToolParent = op.ToolParent;
                op.ProgramParent = op.ProgramParent;
            }
            foreach (GeometryGroup geom in setup.GeomRoot.GetAllGeometry())
            {
                CAMStatus status = geom.Status;
                geom.GenerateGeometry();
                geom.Status = geom.Status == CAMStatus.Right ? status : geom.Status;
            }
        }

        private static byte[] ToProtoBytes(CCCalibrationCollection calibrations)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                ProtoBuf.Serializer.Serialize(stream, calibrations);
                return stream.ToArray();
            }
        }

        private static CAMGroup Find(Dictionary<string, CAMGroup> groups, string name)
        {
            CAMGroup group;
            return name != null && groups.TryGetValue(name, out group) ? group : null;
        }

        /// <summary>The seams another application handed over in the station, by box; none when it handed over nothing.</summary>
        public List<DummyGeometryCollection> LoadGeometries()
        {
            if (!RASerializerHelper.Exists(kDummyGeometriesName))
            {
                return new List<DummyGeometryCollection>();
            }
            return RASerializerHelper.LoadObjectFromStation(kDummyGeometriesName, typeof(List<DummyGeometryCollection>)) as List<DummyGeometryCollection>
                ?? new List<DummyGeometryCollection>();
        }
    }
}

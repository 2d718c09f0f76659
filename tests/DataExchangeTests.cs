using System.Collections.Generic;
using System.IO;
using System.Linq;
using DRAVEVIO.Robotics.CAMApplication;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.IOSystemDomain;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.DataExchanger;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Process.Machining.CommonData;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using Xunit;

namespace DRAVEVIO.Robotics.Tests
{
    /// <summary>018 data exchange: the project mapped to the common model, the .mpstn package, the sync with a controller.</summary>
    public class DataExchangeTests
    {
        [Fact]
        public void MppProcess_SavedAsPackageAndLoadedBackIntoTheModel()
        {
            CamStation c = CamStation.Open();
            CAMOperation front = c.AddOperation(new Vector3(0.15, 0, 0.1));
            CAMProgramGroup second = OperationHelper.CreateProgram("Program");
            CAMOperation side = c.AddOperation(new Vector3(0.3, 0.1, 0.1), second);
            DataExchanger exchanger = new DataExchangerFactory().CreateDataExchanger(ExchangerType.MPP);

            ProcessEntity entity = exchanger.MapProcess2Context();

            Assert.Equal(new[] { "Program", "Program_1" }, entity.Data.ProgramCollection.Select(p => p.ProperName));
            Assert.Equal(new[] { "Operation", "Operation_1" }, entity.Data.ProgramCollection.Select(p => p.Data.OperationList.Single().ProperName));
            MachOperation exported = entity.Data.ProgramCollection[0].Data.OperationList[0];
            Assert.Equal(front.CAMPath.Select(n => n.Name), exported.Data.PathNodeWrapper.Select(n => n.ProperName));
            Assert.Equal("Mill10", entity.Data.CutterCollection.Single().ProperName);
            // A common model's cutter touches at half its tip length, a spherical tip too.
            CutterGeomData ball = new SphericalTipCutter().Data.GeometryData;
            Assert.Equal(ball.Tiplength / 2, ball.ContactHValue);
            Assert.Equal(front.CAMPath[5].Target1.MatInActiveWobj.Translation.x,
                exported.Data.PathNodeWrapper[5].RobotInstructionNode.Target1.MatInActiveWobj.Translation.x, 9);

            string file = Path.Combine(Path.GetTempPath(), "DataExchangeTests.mpstn");
            Assert.True(exchanger.SaveProcessFile(file, entity) > 0);
            // The model moves on after the save; loading the package puts the saved targets and speeds back.
            CAMInstructionNode node = side.CAMPath[5];
            Matrix4 saved = node.Target1.MatInActiveWobj;
            double speed = node.Speed;
            node.Target1.MatInActiveWobj = new Matrix4(new Vector3(1, 2, 3));
            node.Speed = 1;
            try
            {
                exchanger.LoadProcessFile(file);
                // The package is closed after loading: it can be saved again.
                Assert.True(exchanger.SaveProcessFile(file, entity) > 0);
            }
            finally
            {
                File.Delete(file);
            }
            Assert.True(side.CAMPath[5].Target1.MatInActiveWobj.AlmostEquals(saved));
            Assert.Equal(speed, side.CAMPath[5].Speed);
            Assert.Equal(saved.Translation.z, side.CAMPath[5].Target1.MatInActiveWobj.Translation.z, 9);
            Assert.Throws<System.Exception>(() => exchanger.LoadProcessFile(Path.ChangeExtension(file, ".zip")));
            // A work object held by a unit that the task has not: no external axis, and the process is still mapped.
            c.WBox.UserFrameProgrammed = false;
            c.WBox.UserFrameMechanicalUnit = "Table";
            Assert.Empty(exchanger.MapProcess2Context().Data.ExAxis);
        }

        [Fact]
        public void CamConverterProcess_MappedToTheCommonModelAndAppendedBack()
        {
            CamStation c = CamStation.Open();
            CAMOperation op = c.AddOperation(new Vector3(0.15, 0, 0.1));
            // A converter project of one program with one operation holding that path.
            CAMConvertSetup setup = CAMConvertSetup.Instance;
            setup.Clear();
            StationSetting settings = new StationSetting { WorkObject = c.WBox, BaseTooling = c.Tool.ToolData };
            setup.RobotGroupRoot.Property.RobotConfig.Robotconfig = settings;
            setup.ToolSetup.ToolMappingList.Add(new ToolMapping { ToolTag = "1", ToolData = c.Tool.ToolData });
            Process.Machining.OperationData data = new Process.Machining.OperationData { OperationName = "Op1" };
            data.RobotPath.AddRange(op.CAMPath);
            Operation operation = new Operation { Name = "Op1", theOperationData = data };
            operation.Property.RobotConfig.Robotconfig = settings;
            operation.Property.TargetconfigSettings.Settings = op.TargetConfig;
            ProgramGroupData programData = new ProgramGroupData { ProgName = "Prog1" };
            programData.Add(data);
            ProgramGroup program = new ProgramGroup { Name = "Prog1", programdata = programData };
            program.Operationlist.Add(operation);
            setup.RobotGroupRoot.Programlist.Add(program);
            setup.RobotGroupRoot.RgData.PathCollectionList.Add(programData);
            DataExchanger exchanger = new DataExchangerFactory().CreateDataExchanger(ExchangerType.CAM);

            ProcessEntity entity = exchanger.MapProcess2Context();

            MachOperation exported = entity.Data.ProgramCollection.Single().Data.OperationList.Single();
            Assert.Equal("Op1", exported.ProperName);
            Assert.Equal(op.CAMPath.Select(n => n.UniqueId), exported.Data.PathNodeWrapper.Select(n => n.ID));
            Assert.Equal("1_tMill", entity.Data.CutterCollection.Single().DisplayName);
            Assert.Equal(entity.Data.CutterCollection[0].ID, exported.Data.MachiningCutterID);
            Assert.Equal(new[] { "wobj0", "wBox" }, entity.Data.WobjCollection.Select(w => w.ProperName));
            Assert.Equal(entity.Data.WobjCollection[1].ID, exported.Data.MachiningWobjID);
            // Appending puts the mapped targets back on the instructions of the same id.
            Matrix4 saved = data.RobotPath[3].Target1.MatInActiveWobj;
            data.RobotPath[3].Target1.MatInActiveWobj = Matrix4.Identity;
            exchanger.MapContext2Process(entity);
            Assert.True(data.RobotPath[3].Target1.MatInActiveWobj.AlmostEquals(saved));

            // With the tool in the converter's cutter library: its diameter, and the station's tool frame left as it was.
            Vector3 tcp = c.Tool.ToolData.Frame.Translation;
            Process.ToolBuilder.CutterLib.Instance.CutterList.Add(new Process.ToolBuilder.Cutter(c.Tool.ToolData) { Radius = 5 });
            try
            {
                Assert.Equal(10.0, CAMConvertDataExtracter.CuttersExtractFunc(setup).Single().Data.GeometryData.TipDiameter);
                Assert.Equal(tcp, c.Tool.ToolData.Frame.Translation);
            }
            finally
            {
                Process.ToolBuilder.CutterLib.Instance.CutterList.Clear();
            }
        }

        [Fact]
        public void Sync_HeaderThenPackageOnAcceptAndNothingOnDecline()
        {
            CamStation c = CamStation.Open();
            c.AddOperation(new Vector3(0.15, 0, 0.1));
            DataExchanger exchanger = new DataExchangerFactory().CreateDataExchanger(ExchangerType.MPP);
            ProcessEntity entity = exchanger.MapProcess2Context();
            RsIrc5Controller station = c.S.Station.Irc5Controllers[0];
            string systemId = station.SystemId.ToString();
            string sync = Path.Combine(station.SystemPath, "HOME", "sync");
            int results = 0;
            exchanger.Result += (sender, e) => results++;

            // A controller without the shop floor's signals refuses.
            Assert.False(exchanger.SyncProcessFile(systemId, entity).Result);

            // The controller's screen: its signals, and its answer to the request.
            Controller screen = Controller.Connect(station.SystemId, ConnectionType.Standalone);
            foreach (string name in new[] { "HMISYNC", "HMISYNCACCEPT", "HMISYNCDECLINE", "HMISYNCCOMPLETE", "HMISYNCCANCEL" })
            {
                screen.IOSystem.AddDigitalSignal(name);
            }
            Signal request = screen.IOSystem.GetSignal("HMISYNC");
            try
            {
                Assert.True(exchanger.SyncProcessFile(systemId, entity).Result);
                Assert.Equal(1, request.Value);
                Assert.Contains("\"Summary\":{\"Operation\":1,\"Tooldata\":1,\"Wobjdata\":1}", File.ReadAllText(Path.Combine(sync, "config.json")));
                Assert.False(File.Exists(Path.Combine(sync, "process.mpstn")));
                ((DigitalSignal)screen.IOSystem.GetSignal("HMISYNCACCEPT")).Set();
                Assert.True(new FileInfo(Path.Combine(sync, "process.mpstn")).Length > 0);
                Assert.Equal(1, screen.IOSystem.GetSignal("HMISYNCCOMPLETE").Value);
                Assert.Equal(0, screen.IOSystem.GetSignal("HMISYNCACCEPT").Value);
                Assert.Equal(1, results);

                File.Delete(Path.Combine(sync, "process.mpstn"));
                Assert.True(exchanger.SyncProcessFile(systemId, entity).Result);
                Assert.Equal(0, screen.IOSystem.GetSignal("HMISYNCCOMPLETE").Value);
                ((DigitalSignal)screen.IOSystem.GetSignal("HMISYNCDECLINE")).Set();
                Assert.Equal(2, results);
                Assert.False(File.Exists(Path.Combine(sync, "process.mpstn")));
                Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), "process.mpstn")));
                Assert.Equal(0, screen.IOSystem.GetSignal("HMISYNCDECLINE").Value);
            }
            finally
            {
                Directory.Delete(station.SystemPath, true);
            }
        }
    }
}

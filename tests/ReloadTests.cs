using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Process.Reload;
using DRAVEVIO.Robotics.Process.Reload.Instructions.Common;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using Xunit;

namespace DRAVEVIO.Robotics.Tests
{
    /// <summary>011 Process.Reload: RAPID modules read back into path procedures.</summary>
    public class ReloadTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "ReloadTests_" + Guid.NewGuid().ToString("N"));

        public ReloadTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private static RobotInstructionNode Move(string name, double x)
        {
            RobotTarget t = new RobotTarget(new Matrix4(new Vector3(x, 0, 100)), Matrix4.Identity, RobotTarget.INVALID_EXAXIS_VALUE, 0);
            t.TargetName = name;
            return new RobotInstructionNode(MoveType.Linear, t, 50);
        }

        [Fact]
        public void Parse_ReadsTheModulesThatRapidGeneratorWrote()
        {
            TestStation s = TestStation.Open();
            RsToolData tool = new RsToolData("tMill");
            tool.Frame.Matrix = new Matrix4(new Vector3(0, 0, 0.2));
            RsWorkObject wobj = new RsWorkObject("wTable");
            wobj.UserFrame.Matrix = new Matrix4(new Vector3(0.5, 0, 0.1));
            s.Task.AddDataDeclaration(tool);
            s.Task.AddDataDeclaration(wobj);
            s.Task.ActiveTool = s.Tool;
            s.Task.ActiveWorkObject = s.WorkObject;
            OperationData op1 = new OperationData { OperationName = "Operation 1", ExportName = "Op1", WorkObject = wobj };
            op1.RobotPath.Add(Move("p10", 10));
            RobotTarget via = new RobotTarget(new Matrix4(new Vector3(11, 5, 100)), Matrix4.Identity, RobotTarget.INVALID_EXAXIS_VALUE, 0) { TargetName = "p11" };
            RobotTarget end = new RobotTarget(new Matrix4(new Vector3(12, 0, 100)), Matrix4.Identity, RobotTarget.INVALID_EXAXIS_VALUE, 0) { TargetName = "p12" };
            op1.RobotPath.Add(new RobotInstructionNode(MoveType.Circular, via, end, 50));
            op1.RobotPath.Add(Move("p13", 13));
            OperationData op2 = new OperationData { OperationName = "Operation 2", ExportName = "Op2", WorkObject = wobj };
            op2.RobotPath.Add(Move("p20", 20));
            ProgramGroupData program = new ProgramGroupData { ProgName = "Program 1", ToolData = tool };
            program.Add(op1);
            program.Add(op2);
            RobotGroupData group = new RobotGroupData();
            group.PathCollectionList.Add(program);
            RapidGenerator generator = new RapidGenerator();
            generator._ExportSettings.exportBaseAtts._fileFord = _dir;
            generator.SetCNCFileName("part-1");
            generator.GenerateRapid(new StationSetting(), group, new List<Speedinfo>());

            MppRapidFilesFolder folder = new MppRapidFilesFolder(Path.Combine(_dir, "Main_part_1"));
            folder.Parse();

            Assert.Equal(new[] { "Path_001_001_000", "Path_001_002_000" }, folder.PathProcedures.Select(p => p.Name));
            MppPathProcedure first = folder.PathProcedures[0];
            Assert.Equal(new[] { 1, 1, 0 }, new[] { first.ProgramId, first.OperationId, first.RoutineId });
            Assert.Equal(new[] { typeof(MppMoveL), typeof(MppMoveC), typeof(MppMoveL) }, first.Instructions.Select(i => i.GetType()));
            MppMoveC moveC = (MppMoveC)first.Instructions[1];
            Assert.Equal("p11", moveC.FirstTarget.Name);
            Assert.Equal("[[12,0,100],[1,0,0,0],[0,0,0,0],[9E9,9E9,9E9,9E9,9E9,9E9]]", moveC.LastTarget.Value);
            MppMoveL last = (MppMoveL)folder.PathProcedures[1].Instructions.Single();
            Assert.Equal("p20", last.Target.Name);
            Assert.Equal("[50,500,5000,50]", last.SpeedData.Value);
            Assert.Equal("customized_zone", last.ZoneData.Name);
            Assert.NotNull(last.ZoneData.Value);
            Assert.Equal("tMill", last.ToolData.Name);
            Assert.StartsWith("[TRUE,[[0,0,200],[1,0,0,0]]", last.ToolData.Value);
            Assert.Equal("[FALSE,TRUE,\"\",[[500,0,100],[1,0,0,0]],[[0,0,0],[1,0,0,0]]]", last.WorkObject.Value);
            Assert.Equal(new[] { "tMill" }, folder.ToolDatas.Select(t => t.Name));
            Assert.Equal(new[] { "wTable" }, folder.WorkObjects.Select(w => w.Name));
        }

        [Fact]
        public void Parse_ReadsToolAndWorkObjectNamesWrittenWithoutASpaceBeforeTheColon()
        {
            File.WriteAllLines(Path.Combine(_dir, "Group_001_001_000.mod"), new[]
            {
                "MODULE Group_001_001_000",
                "PERS tooldata tMill:=[TRUE,[[0,0,200],[1,0,0,0]],[1,[0,0,1],[1,0,0,0],0,0,0]];",
                "PERS tooldata tDrill:=[TRUE,[[0,0,150],[1,0,0,0]],[1,[0,0,1],[1,0,0,0],0,0,0]];",
                "PERS wobjdata wTable:=[FALSE,TRUE,\"\",[[500,0,100],[1,0,0,0]],[[0,0,0],[1,0,0,0]]];",
                "ENDMODULE",
            });

            MppRapidFilesFolder folder = new MppRapidFilesFolder(_dir);
            folder.Parse();

            Assert.Equal(new[] { "tMill", "tDrill" }, folder.ToolDatas.Select(t => t.Name));
            Assert.Equal(new[] { "wTable" }, folder.WorkObjects.Select(w => w.Name));
        }

        [Fact]
        public void Parse_SkipsCommentsAndInstructionsItDoesNotKnow()
        {
            File.WriteAllLines(Path.Combine(_dir, "Group_002_003_000.mod"), new[]
            {
                "MODULE Group_002_003_000",
                "CONST robtarget p1:=[[1,2,3],[1,0,0,0],[0,0,0,0],[9E9,9E9,9E9,9E9,9E9,9E9]];",
                "PROC Path_002_003_000()",
                "! MoveL p9,v100,z1,tool0\\WObj:=wobj0;",
                "SetDO doSpindle, 1;",
                "MoveL p1,v100,z1,tool0\\WObj:=wobj0; ! first cut",
                "ENDPROC",
                "ENDMODULE",
            });

            MppRapidFilesFolder folder = new MppRapidFilesFolder(_dir);
            folder.Parse();

            MppMoveL move = (MppMoveL)folder.PathProcedures.Single().Instructions.Single();
            Assert.Equal(new[] { 2, 3, 0 }, new[] { move.ProgramId, move.OperationId, move.RoutineId });
            Assert.Equal("p1", move.Target.Name);
            Assert.Equal("[[1,2,3],[1,0,0,0],[0,0,0,0],[9E9,9E9,9E9,9E9,9E9,9E9]]", move.Target.Value);
            Assert.Null(move.SpeedData.Value);

            // A routine of another program with the same operation number keeps to its own moves.
            File.WriteAllLines(Path.Combine(_dir, "Group_001_003_000.mod"), new[]
            {
                "MODULE Group_001_003_000",
                "PROC Path_001_003_000()",
                "MoveL p2,v100,z1,tool0\\WObj:=wobj0;",
                "ENDPROC",
                "ENDMODULE",
            });
            folder = new MppRapidFilesFolder(_dir);
            folder.Parse();
            Assert.Equal(2, folder.PathProcedures.Count);
            Assert.All(folder.PathProcedures, p => Assert.Equal(p.ProgramId, Assert.Single(p.Instructions).ProgramId));
        }
    }
}

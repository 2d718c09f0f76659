using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.MachiningPlus;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using Xunit;

namespace DRAVEVIO.Robotics.Tests
{
    /// <summary>
    /// The operation tree's exchange jobs: export geometry to modelling, export RAPID from a
    /// program, drag and drop of operations, the MachiningExchange command and the auto-test
    /// explorer.
    /// </summary>
    public class TreeExchangeTests
    {
        /// <summary>Closes the modal window the code shows if it is still open after the time given, so that no test waits on it for ever.</summary>
        private static Timer CloseAfter(int milliseconds)
        {
            Timer timer = new Timer { Interval = milliseconds };
            timer.Tick += (sender, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (box != null)
                {
                    timer.Dispose();
                    box.DialogResult = DialogResult.Cancel;
                }
            };
            timer.Start();
            return timer;
        }

        private static CAMPoint Point(string name, double x, double y, double z)
        {
            // The tool's z axis points down onto the box's top face.
            Matrix4 mat = new Matrix4(new Vector3(x, y, z));
            mat.Rotate(mat.Translation, Vector3.XVector, System.Math.PI);
            return new CAMPoint { Name = name, Mat = mat };
        }

        [Fact]
        public void MachiningExchange_MakesWorkObjectsProgramsAndGeneratedOperationsFromTheStoredSeams()
        {
            CamStation c = CamStation.Open();
            DummyGeometry seam = new DummyGeometry { BoxId = "7", SeamId = "1", RuleName = "Seam" };
            seam.SearchPoints.Add(Point("p1", 100, 100, 100));
            seam.SearchPoints.Add(Point("p2", 200, 100, 100));
            DummyGeometryCollection box = new DummyGeometryCollection { BoxId = "7", TaskName = c.S.Task.Name, WorkObjName = c.WBox.Name, SafePlaneHeight = 80 };
            box.Geometries.Add(seam);
            RASerializerHelper.SaveObjectToStation("MachiningPlusDummyGeometries", typeof(List<DummyGeometryCollection>), new List<DummyGeometryCollection> { box });
            MainClass addIn = AddIn.Activate();
            try
            {
                CAMSetup setup = CAMSetup.Instance;
                setup.ToolLib.ToolTemplateCol["SeamTool"] = new ToolTemplate
                {
                    Name = "SeamTool", Type = CAMToolTypes.SwallowCutter, TD = 10, TL = 20, HD = 20, HL = 50, SideMachining = false, RsToolDataName = "tMill"
                };

                using (CloseAfter(60000))
                {
                    ((CommandBarButton)UIEnvironment.CommandBarControls["MachiningExchange"]).Execute();
                }

                CAMWorkobject wobj = Assert.Single(setup.GeomRoot.Children.OfType<CAMWorkobject>());
                Assert.Same(c.WBox, wobj.WorkObj);
                Assert.Equal(80, wobj.SafePlaneHeight);
                Assert.Equal(new[] { "BG7_RobPath", "BG7_SeaPath" }, setup.ProgramRoot.Children.OfType<CAMProgramGroup>().Select(p => p.Name).ToArray());
                CAMOperation robot = Assert.Single(((CAMGroup)setup.ProgramRoot.Children[1]).Children.OfType<CAMOperation>());
                Assert.Equal("BG7_S1_RobOpr", robot.Name);
                Assert.Equal("BG7_S1_RobGeo", robot.GeomParent.Name);
                Assert.NotEmpty(robot.CAMPath);
                PointGeometry search = wobj.Children.OfType<PointGeometry>().Single(g => !(g is DummyGeometry));
                Assert.Equal("BG7_S1_SeaGeo", search.Name);
                Assert.Equal(new[] { "p1", "p2", "p1_virtual" }, search.PointList.Select(p => p.Name).ToArray());
                Assert.True(search.PointList[2].Virtual);
                CAMOperation searchOp = Assert.Single(((CAMGroup)setup.ProgramRoot.Children[2]).Children.OfType<CAMOperation>());
                Assert.Equal("BG7_S1_SeaOpr", searchOp.Name);
                Assert.Same(search, searchOp.GeomParent);
                Assert.Same(robot.ToolParent, searchOp.ToolParent);
                Assert.Equal("SeamTool", searchOp.ToolParent.Name);
                Assert.Equal(ApproachType.LineApproach, searchOp.Approach);
                Assert.NotEmpty(searchOp.CAMPath);
                Assert.Contains(ONT.Instance.ProgramView.Model.Nodes, n => n.Text == "BG7_SeaPath");
            }
            finally
            {
                AddIn.Deactivate(addIn);
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.Calibration;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using Xunit;

namespace DRAVEVIO.Robotics.Tests
{
    /// <summary>004 Process.Calibration: creating calibrations, their tree, and their RAPID export.</summary>
    public class CalibrationTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own folder, which
        /// Dispose deletes with its contents.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "CalibrationTests_" + Guid.NewGuid().ToString("N"));
        private TestStation _s;

        public CalibrationTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        /// <summary>The test station with two fixed work objects, one attached to a part, and one held by the robot.</summary>
        private void OpenStation()
        {
            // wTable is 0.5 m along X and 0.1 m up, and it is attached to the Table part. wFixture
            // is fixed, and wHeld is held by the robot.
            _s = TestStation.Open();
            RsWorkObject table = new RsWorkObject("wTable");
            table.UserFrame.Matrix = new Matrix4(new Vector3(0.5, 0, 0.1));
            _s.Task.AddDataDeclaration(table);
            _s.Task.AddDataDeclaration(new RsWorkObject("wFixture"));
            _s.Task.AddDataDeclaration(new RsWorkObject("wHeld") { RobotHold = true });
            _s.Station.Attachments.Add(new Attachment(new Part("Table"), table));
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            // Exactly one control of that name must exist. Single throws otherwise.
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>Creates a calibration through the editor, as the user does, with the given work objects checked.</summary>
        private static CCCalibrationCollection Create(params int[] wobjs)
        {
            CCCalibrationCollection collection = new CCCalibrationCollection();
            // The explorer's tree is built from this collection, as the tree checks below show.
            CalibrationExplorer.Instance.CalibrationCollection = collection;
            CreateCalibEditor editor = new CreateCalibEditor(collection, false);
            using (Form form = new Form())
            {
                form.Controls.Add(editor);
                form.Show();
                CheckedListBox list = Find<CheckedListBox>(editor, "_wobjListBox");
                foreach (int i in wobjs)
                {
                    list.SetItemChecked(i, true);
                    list.SelectedIndex = i;
                }
                // The third point is 0.1, 0.2, 0.3 m. It becomes CalibPoints[2] and is exported as
                // [100,200,300] in mm.
                Find<PositionControl>(editor, "_pt3").Value = new Vector3(0.1, 0.2, 0.3);
                editor._btnCreate.PerformClick();
            }
            return collection;
        }

        [Fact]
        public void CreateCalibEditor_CreatesACalibrationWithFivePointsAndTheCheckedWorkObjects()
        {
            OpenStation();
            CreateCalibEditor editor = new CreateCalibEditor(new CCCalibrationCollection(), false);
            // The attached work object is listed with its part, and the robot-held one is left
            // out. Create stays disabled until an item is checked.
            Assert.Equal("Calib_1", Find<TextBox>(editor, "_tbName").Text);
            Assert.Equal(new object[] { "wTable( Attacheded to:Table; )", "wFixture" }, Find<CheckedListBox>(editor, "_wobjListBox").Items.Cast<object>());
            Assert.False(editor._btnCreate.Enabled);

            CCCalibrationCollection collection = Create(0, 1);

            CCCalibration calibration = collection.Single();
            Assert.Equal("Calib_1", calibration.Name);
            Assert.Equal(new[] { "CalibPoint_1", "CalibPoint_2", "CalibPoint_3", "CalibPoint_4", "CalibPoint_5" }, calibration.CalibPoints.Select(p => p.Name));
            Assert.Equal(new Vector3(0.1, 0.2, 0.3), calibration.CalibPoints[2].Position);
            Assert.Equal(new[] { "wTable", "wFixture" }, calibration.WorkObjects.Select(w => w.Name));
            TreeNode root = CalibrationExplorer.Instance.TreeView.Nodes.Cast<TreeNode>().Single();
            Assert.IsType<TreeNodeCalibrationCollection>(root);
            TreeNode node = root.Nodes.Cast<TreeNode>().Single();
            Assert.Equal(new[] { "CalibPoint_1", "CalibPoint_2", "CalibPoint_3", "CalibPoint_4", "CalibPoint_5", "wTable", "wFixture" }, node.Nodes.Cast<TreeNode>().Select(n => n.Text));

            // Saved with the CAM model the way 005's data is, and read back against the station's work objects.
            CCCalibration loaded = ProtoBuf.Serializer.DeepClone(collection).Single();
            Assert.Equal(calibration.CalibPoints[2].Position, loaded.CalibPoints[2].Position);
            Assert.Equal(calibration.WorkObjects, loaded.WorkObjects);
        }

        [Fact]
        public void CreateCalibEditor_HoldingTheWorkObjectListsHeldOnesAndTakesPointsIntoTheFlangeFrame()
        {
            OpenStation();
            // Moving the robot off its home joints makes the flange frame differ from the world
            // frame. Without that, the check at the end of the test could not tell the two frames
            // apart.
            _s.Robot.SetJointValues(new[] { 0.3, 0.2, -0.1, 0, 0.5, 0 }, false);
            // With true, only robot-held work objects are listed.
            CreateCalibEditor editor = new CreateCalibEditor(new CCCalibrationCollection(), true);
            Assert.Equal(new object[] { "wHeld" }, Find<CheckedListBox>(editor, "_wobjListBox").Items.Cast<object>());

            using (Form form = new Form())
            {
                form.Controls.Add(editor);
                form.Show();
                // A point typed into the boxes, moving on from the last, stays as typed.
                PositionControl pt1 = Find<PositionControl>(editor, "_pt1");
                TextBox[] boxes = pt1.Controls[0].Controls.OfType<TextBox>().ToArray();
                boxes[2].Focus();
                // The boxes take millimetres, so 5, 6 and 7 become 0.005, 0.006 and 0.007 m once
                // focus leaves the point.
                boxes[0].Text = "5";
                boxes[1].Text = "6";
                boxes[2].Text = "7";
                Find<TextBox>(editor, "_tbName").Focus();
                Assert.True(pt1.Value.AlmostEquals(new Vector3(0.005, 0.006, 0.007)));

                // A point picked in the 3D view for it is taken into the flange frame.
                Vector3 world = new Vector3(1, 0.2, 0.5);
                GraphicPicker.Pick(null, world);
                // Mapping the stored point through the flange's global matrix gives back the
                // picked world point, so the point is stored in the flange frame.
                Assert.True(_s.Robot.GetFlanges()[0].GlobalMatrix.MultiplyPoint(pt1.Value).AlmostEquals(world));
            }
        }

        [Fact]
        public void Calibrations_RefuseInvalidOrTakenNamesAndAreRenamedAndDeletedThroughTheirTreeNodes()
        {
            OpenStation();
            CCCalibrationCollection collection = Create(1);
            // A name can't start with a digit or match a taken name, whichever its case. The point
            // names count as taken.
            Assert.False(collection.IsValidRapidName("1Calib"));
            Assert.False(collection.IsValidRapidName("calib_1"));
            Assert.False(collection.IsValidRapidName("CalibPoint_3"));
            Assert.True(collection.IsValidRapidName("Calib_2"));

            TreeNodeCalibration node = (TreeNodeCalibration)CalibrationExplorer.Instance.TreeView.Nodes[0].Nodes[0];
            // A space makes the name invalid, and the node keeps its old text.
            Assert.False(node.TryRename("Calib 2"));
            Assert.Equal("Calib_1", node.Text);
            Assert.True(node.TryRename("Front"));
            Assert.Equal("Front", collection.Single().Name);
            Assert.Equal("Front", node.Text);

            // The host runs the button of the node's popup.
            CommandBarPopup popup = (CommandBarPopup)typeof(TreeNodeCalib).GetField("m_popup", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(node);
            ((CommandBarButton)popup.Controls.Single(c => c.Id == "CalibrationDeleteCalibration")).Execute();
            Assert.Empty(collection);
            Assert.Empty(CalibrationExplorer.Instance.TreeView.Nodes[0].Nodes);
        }

        [Fact]
        public void CCCalibrationFormatter_WritesAModuleForEachCalibrationThatTheResultLists()
        {
            OpenStation();
            CCCalibrationCollection collection = Create(0);
            // The folder is not created here. The export creates it.
            string folder = Path.Combine(_dir, "HOME", "Main_part_1");

            List<string> files;
            string errMsg;
            Assert.True(new CCCalibrationFormatter(collection).ToFiles(folder, out files, out errMsg));

            Assert.Equal(new[] { Path.Combine(folder, "Calib_1.mod") }, files);
            string[] lines = File.ReadAllLines(files[0]).Select(l => l.Trim()).ToArray();
            Assert.Equal("MODULE Calib_1", lines[0]);
            Assert.Equal("PERS pos CalibPoint_3 := [100,200,300];", lines[3]);
            // The fields are robhold FALSE, ufprog TRUE and an empty ufmec. The user frame (0.5,
            // 0, 0.1) m is written in mm as [500,0,100].
            Assert.Equal("PERS wobjdata wTable := [FALSE,TRUE,\"\",[[500,0,100],[1,0,0,0]],[[0,0,0],[1,0,0,0]]];", lines[6]);
            Assert.Equal("ENDMODULE", lines.Last());
            using (CalibrationExportResult result = new CalibrationExportResult("Export files:\n\t" + files[0], folder))
            {
                RichTextBox text = Find<RichTextBox>(result, "_textBox");
                Assert.Contains(files[0], text.Text);
                Assert.True(text.ReadOnly);
            }

            // A file at the target path keeps the export from making its folder. The export then
            // fails with no files and an error message.
            File.WriteAllText(Path.Combine(_dir, "HOME", "taken"), "");
            Assert.False(new CCCalibrationFormatter(collection).ToFiles(Path.Combine(_dir, "HOME", "taken"), out files, out errMsg));
            Assert.Empty(files);
            Assert.NotEqual(string.Empty, errMsg);
        }
    }
}

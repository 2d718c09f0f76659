using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.MachiningPlus;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using Xunit;
using static DRAVEVIO.Robotics.Tests.RibbonModel;

namespace DRAVEVIO.Robotics.Tests
{
    /// <summary>The jobs of the ribbon's Machining objects group, each through its button, and the rules they rest on.</summary>
    public class RibbonObjectsTests : IDisposable
    {
        /// <summary>The user's tool library, moved aside while a test runs.</summary>
        private static readonly string ToolLibrary = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "RobotStudio", "Machining", "User Library", "User Tool Library", "ToolTemplateLibrary.xml");
        /// <summary>
        /// A fresh name per instance, so one backup never overwrites another.
        /// </summary>
        private readonly string _saved = ToolLibrary + ".saved" + Guid.NewGuid().ToString("N");

        public RibbonObjectsTests()
        {
            // Each test starts with no library file, and the user's own file is kept aside.
            if (File.Exists(ToolLibrary)) File.Move(ToolLibrary, _saved);
        }

        public void Dispose()
        {
            // Removes whatever the test wrote, and does nothing if there is no file; then the
            // user's library is put back.
            File.Delete(ToolLibrary);
            if (File.Exists(_saved)) File.Move(_saved, ToolLibrary);
        }

        /// <summary>Answers every modal window the code shows while it lives, through the action given, and keeps the message boxes' texts.</summary>
        private sealed class Modal : IDisposable
        {
            /// <summary>
            /// One entry per answer, in the order the windows were answered.
            /// </summary>
            public readonly List<string> Texts = new List<string>();
            /// <summary>
            /// A Windows Forms timer ticks on the UI thread, so it still fires while the clicked
            /// handler is blocked on a modal window.
            /// </summary>
            private readonly Timer _timer = new Timer { Interval = 50 };

            public Modal(Action<Form> answer)
            {
                _timer.Tick += (sender, e) =>
                {
                    // Only the first modal form is handled on each tick; a form that stays open is
                    // answered and recorded again 50 ms later.
                    Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                    if (form != null)
                    {
                        // Forms with a msgbox_text field are recorded by that field, and other
                        // forms by their caption.
                        System.Reflection.FieldInfo text = form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                        Texts.Add(text == null ? form.Text : (string)text.GetValue(form));
                        answer(form);
                    }
                };
                _timer.Start();
            }

            /// <summary>
            /// Setting DialogResult closes a modal form with that result.
            /// </summary>
            public Modal(DialogResult result) : this(f => f.DialogResult = result) { }

            /// <summary>
            /// Disposing stops the answers, so any window shown after the block is left unanswered.
            /// </summary>
            public void Dispose() { _timer.Dispose(); }
        }

        /// <summary>
        /// A geometry group of the kind at that index of the window's combo, on a new work object,
        /// specified through the window's panels: it is in the model and the tree, with its feature
        /// curves in its container part.
        /// </summary>
        private static T CreateGeometry<T>(RibbonModel m, int kind, Action<UIGeometryGroup> specify) where T : GeometryGroup
        {
            // Every geometry kind needs a work object to sit under.
            m.Wobj = m.CreateWorkObject("Wobj_Box");
            Press("BtnCreateGeom");
            UIGeometryGroup ui = Window<UIGeometryGroup>("BtnCreateGeom");
            Field<ComboBox>(ui, "m_comboGeomType").SelectedIndex = kind;
            Field<TextBox>(ui, "m_name").Text = "Geom_Top";
            specify(ui);
            // OK must raise no message box; any box would be answered here and then fail the check
            // below.
            using (Modal errors = new Modal(DialogResult.OK))
            {
                Click(ui, "m_btnOK_Click");
                Assert.Empty(errors.Texts);
            }
            // A successful OK closes the window.
            Assert.Null(Window<UIGeometryGroup>("BtnCreateGeom"));
            T geom = Assert.IsType<T>(m.Wobj.Children.Single());
            Assert.Equal("Geom_Top", geom.Name);
            Assert.Equal(CAMStatus.Right, geom.Status);
            Assert.Same(geom, ONT.Instance.GeometryView.FindNodeByObject(geom).Tag);
            // The container holds one body per generated curve.
            Assert.Equal(geom.Entity.GeomCurves.Length, geom.GetGeomContainer().Bodies.Count);
            return geom;
        }

        /// <summary>
        /// The top face's corners have z = 0.1 in the box's frame; 0.09 leaves room for rounding.
        /// </summary>
        private static Face Top(RibbonModel m) { return m.Face(p => p.z > 0.09); }

        /// <summary>The box's top face picked in the 3D view in the face picker.</summary>
        private static void PickTop(RibbonModel m)
        {
            GeometryPicker picker = Window<GeometryPicker>("BtnSpecifyFace");
            GraphicPicker.Pick(Top(m), Vector3.ZeroVector);
            Click(picker, "m_btnOK_Click");
        }

        /// <summary>The process area: the top face, through the area window and its face picker.</summary>
        private static void SelectArea(RibbonModel m, UIGeometryGroup ui)
        {
            Click(ui, "m_btnSelectFace_Click");
            UCSpecifyProcessArea area = Window<UCSpecifyProcessArea>("BtnSpecifyArea");
            Click(area, "m_btnSelectFace_Click");
            PickTop(m);
            Click(area, "m_btnOK_Click");
        }

        [Fact]
        public void CreateWorkObject_AddsItsNodeToTheGeometryView()
        {
            using (RibbonModel m = RibbonModel.Open())
            {
                CAMWorkobject wobj = m.CreateWorkObject("Wobj_Box");
                Assert.Same(m.WBox, wobj.WorkObj);
                Assert.Equal(CAMSetup.Instance.Preferences.SafePlaneDefaultHeight, wobj.SafePlaneHeight);
                Assert.Same(wobj, ONT.Instance.GeometryView.Model.Nodes.OfType<NodeWorkobject>().Single().Tag);
                Assert.Null(Window<UICAMWorkobject>("BtnCreateWobj"));
            }
        }

        [Fact]
        public void CreateGeometry_Projection()
        {
            using (RibbonModel m = RibbonModel.Open())
            {
                ProjectionGeometry g = CreateGeometry<ProjectionGeometry>(m, 0, ui => SelectArea(m, ui));
                // The recommended driver lines: 30 mm apart across the 200 mm wide face.
                Assert.Equal(7, g.Entity.GeomCurves.Length);
            }
        }

        [Fact]
        public void CreateGeometry_Intersection()
        {
            using (RibbonModel m = RibbonModel.Open())
            {
                IntersectionGeometry g = CreateGeometry<IntersectionGeometry>(m, 1, ui =>
                {
                    SelectArea(m, ui);
                    Click(ui, "m_btnSpecifyPlane_Click");
                    UCSpecifyPlane planes = Window<UCSpecifyPlane>("BtnSpecifyPlane");
                    Field<NumericTextBox>(planes, "m_numRepeat").Value = 3;
                    Click(planes, "m_btnOK_Click");
                });
                // Three repeated planes give three curves, one per plane.
                Assert.Equal(3, g.PlaneRepeat);
                Assert.Equal(3, g.Entity.GeomCurves.Length);
            }
        }

        [Fact]
        public void CreateGeometry_UVCurve()
        {
            using (RibbonModel m = RibbonModel.Open())
            {
                UVCurveGeometry g = CreateGeometry<UVCurveGeometry>(m, 2, ui =>
                {
                    SelectArea(m, ui);
                    Click(ui, "m_specifyUV_Click");
                    UCSpecifyUV uv = Window<UCSpecifyUV>("BtnSpecifyUVParam");
                    Field<NumericTextBox>(uv, "m_numRepeat").Value = 4;
                    Click(uv, "m_btnOK_Click");
                });
                // Four UV repeats give four curves.
                Assert.Equal(4, g.Entity.GeomCurves.Length);
            }
        }

        [Fact]
        public void CreateGeometry_Edge()
        {
            using (RibbonModel m = RibbonModel.Open())
            {
                Edge edge = Top(m).GetEdges()[0];
                EdgeGeometry g = CreateGeometry<EdgeGeometry>(m, 3, ui =>
                {
                    Click(ui, "m_btnSelectFace_Click");
                    PickTop(m);
                    Click(ui, "m_btnSpecifyEdge_Click");
                    UCGeomFromEdge edges = Window<UCGeomFromEdge>("BtnExtractCurve");
                    // Clears the window's edge list, so that the edge picked next is the only one.
                    Click(edges, "m_btnDelete_Click");
                    // The edge's midpoint is in the box's frame; the box's global matrix moves it
                    // to where the box stands in the station.
                    GraphicPicker.Pick(Top(m), m.Box.Transform.GlobalMatrix.MultiplyPoint(edge.MidPoint));
                    Click(edges, "m_btnOK_Click");
                });
                Assert.Equal(new[] { edge }, g.SelectedEdges.Edges);
                Assert.Single(g.Entity.GeomCurves);
            }
        }

        [Fact]
        public void CreateGeometry_Customized()
        {
            using (RibbonModel m = RibbonModel.Open())
            {
                CustomizedGeometry g = CreateGeometry<CustomizedGeometry>(m, 4, ui =>
                {
                    Click(ui, "m_btnSelectFace_Click");
                    PickTop(m);
                    Click(ui, "m_btnCusCurve_Click");
                    UCCustomizedCurve curve = Window<UCCustomizedCurve>("BtnSpecifyCus");
                    // Both points lie on the top face (z = 0.1), across its middle (y = 0.1 of
                    // 0.2), from 0.05 to 0.25 along its 0.3 length.
                    Field<PositionControl>(curve, "positionControl1").Value = new Vector3(0.05, 0.1, 0.1);
                    Field<PositionControl>(curve, "positionControl2").Value = new Vector3(0.25, 0.1, 0.1);
                    Click(curve, "m_btnAdd_Click");
                    Click(curve, "m_btnOK_Click");
                });
                // Add turned the two points into one point set, which gives one curve.
                Assert.Single(g.PointSets);
                Assert.Single(g.Entity.GeomCurves);
            }
        }

        [Fact]
        public void CheckHeal_FindsTheDefectAndReplacesThePartByAHealedOne()
        {
            using (RibbonModel m = RibbonModel.Open())
            {
                Part plate = new Part("Plate");
                // The second and third corners are the same point, so the polygon has a
                // zero-length edge for the check to find.
                plate.Bodies.Add(Body.CreateSurfacePolygon(new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(1, 0, 0), new Vector3(1, 1, 0) }));
                // The offset shows that the healed part keeps its place: y = 2 is checked after
                // healing, to nine decimals.
                plate.Transform.Matrix = new Matrix4(new Vector3(0, 2, 0));
                m.S.Station.GraphicComponents.Add(plate);
                Press("BtnCheckHealGeom");
                UCCheckHealGeometry ui = Window<UCCheckHealGeometry>("BtnCheckHealGeom");
                Field<ComboBox>(ui, "m_comboPart").SelectedItem = "Plate";
                Click(ui, "m_btnCheck_Click");
                Assert.Equal("Error found in part:Plate, please heal it.", Logger.Messages.Last().Text);
                using (Modal answers = new Modal(DialogResult.Yes))
                {
                    Click(ui, "m_btnHeal_Click");
                    // Healing asks twice, and both questions are answered Yes.
                    Assert.Equal(2, answers.Texts.Count);
                }
                // Looked up by name, because the healed part takes the original's place under the
                // same name.
                Part healed = (Part)m.S.Station.GraphicComponents["Plate"];
                Assert.NotSame(plate, healed);
                // 0 means no defect, as the second check's message below confirms.
                Assert.Equal(0, healed.Bodies[0].Check());
                Assert.Equal(2, healed.Transform.GlobalMatrix.Translation.y, 9);
                Click(ui, "m_btnCheck_Click");
                Assert.Equal("No error found in part:Plate.", Logger.Messages.Last().Text);
            }
        }

        [Fact]
        public void CreateTool_ExportsItToTheLibraryAndTakesItBack()
        {
            using (RibbonModel m = RibbonModel.Open())
            {
                Press("BtnCreateTool");
                UITool ui = Window<UITool>("BtnCreateTool");
                // The type combo's index is the enum value, so its items follow the order of
                // CAMToolTypes.
                Field<ComboBox>(ui, "m_comType").SelectedIndex = (int)CAMToolTypes.SwallowCutter;
                Field<TextBox>(ui, "m_name").Text = "Mill10";
                Field<ComboBox>(ui, "m_comToolData").SelectedItem = "tMill";
                // The tip diameter, which comes back as TipDiameter 10 after the round trip
                // through the library.
                Field<NumericTextBox>(ui, "m_numTD").Value = 10;
                using (Modal done = new Modal(DialogResult.OK))
                {
                    // Export confirms with one message box and writes the tool into the file that
                    // the constructor cleared.
                    Click(ui, "_exportButton_Click");
                    Assert.Single(done.Texts);
                }
                Assert.Contains("Mill10", File.ReadAllText(ToolLibrary));
                Click(ui, "m_btnOK_Click");
                CAMTool tool = CAMSetup.Instance.ToolRoot.Children.OfType<CAMTool>().Single();
                Assert.IsType<SwallowCutter>(tool);
                Assert.Same(tool, ONT.Instance.ToolView.Model.Nodes.OfType<NodeTool>().Single().Tag);

                Press("BtnCreateTool");
                ui = Window<UITool>("BtnCreateTool");
                // The library window opens modally; its OK fills the tool window from the chosen
                // template.
                using (new Modal(library => Click(library, "_okButton_Click")))
                {
                    Click(ui, "_retrieveButton_Click");
                }
                Assert.Equal("Mill10", Field<TextBox>(ui, "m_name").Text);
                Field<TextBox>(ui, "m_name").Text = "Mill10_Copy";
                Click(ui, "m_btnOK_Click");
                // Last, because the copy was created after the first tool.
                CAMTool copy = CAMSetup.Instance.ToolRoot.Children.OfType<CAMTool>().Last();
                Assert.Equal("Mill10_Copy", copy.Name);
                Assert.IsType<SwallowCutter>(copy);
                Assert.Equal(10, copy.TipDiameter);
                Assert.Same(m.Mill, copy.ToolData);
            }
        }

        [Fact]
        public void ToolLibrary_DeletesReordersAndSaves()
        {
            using (RibbonModel m = RibbonModel.Open())
            {
                foreach (string name in new[] { "A", "B", "C" })
                {
                    // Added straight to the library collection, which the library window lists.
                    CAMSetup.Instance.ToolLib.ToolTemplateCol.Add(new ToolTemplate { Name = name, Type = CAMToolTypes.SwallowCutter, TD = 10, TL = 20, HD = 20, HL = 50 });
                }
                // The library window is modal, so it is worked from the timer while Press waits on
                // it.
                using (new Modal(library =>
                {
                    // Starting from A, B, C, delete takes A and move-down puts B below C, which
                    // leaves C, B.
                    Click(library, "_deleteButton_Click");
                    Click(library, "_moveDownButton_Click");
                    Click(library, "_okButton_Click");
                }))
                {
                    Press("BtnToolLibrary");
                }
                Assert.Equal(new[] { "C", "B" }, CAMSetup.Instance.ToolLib.ToolTemplateCol.Select(t => t.Name).ToArray());
                string saved = File.ReadAllText(ToolLibrary);
                // The order in the saved file is checked by where each name tag starts, and the
                // file's text is the failure message.
                Assert.True(saved.IndexOf("<Name>C<") < saved.IndexOf("<Name>B<") && !saved.Contains("<Name>A<"), saved);
            }
        }

        [Fact]
        public void CreateProgram_AddsItsNodeToTheProgramView()
        {
            using (RibbonModel m = RibbonModel.Open())
            {
                CAMProgramGroup program = m.CreateProgram("Prog_Box");
                // The program view starts with its uncategorized node, followed by the new
                // program.
                Assert.Equal(new[] { Process.App.Resources.UncategorizedItems, "Prog_Box" }, ONT.Instance.ProgramView.Model.Nodes.Select(n => n.Text).ToArray());
                Assert.Same(program, ONT.Instance.ProgramView.FindNodeByObject(program).Tag);
                Assert.Null(Window<UIProgramGroup>("BtnCreateProgram"));
            }
        }

        [Fact]
        public void CreateOperation_TakesItsPanelsSettingsAndGivesReachableTargets()
        {
            // A service routine in the user event folder, which the service-move panel lists as
            // RibbonTestHome.
            string service = Path.Combine(EventsHelper.GetUserEventDir(), "RibbonTestHome.mod");
            File.WriteAllLines(service, new[] { "MODULE m_RibbonTestHome", "!Description:to home", "PROC p_RibbonTestHome()", "ENDPROC", "ENDMODULE" });
            // finally removes the module even when the test fails, so it never shows up in other
            // tests' lists.
            try
            {
                using (RibbonModel m = RibbonModel.Build())
                {
                    // The tool-axis panel's button is enabled when the operation may take another tool.
                    CAMTool spare = m.CreateTool("Tool_Spare");
                    ONT.Instance.GeometryView.SelectedNode = ONT.Instance.GeometryView.FindNodeByObject(m.TopEdges);
                    Press("BtnCreatePolishingOpr");
                    UIOperation ui = Window<UIOperation>("BtnCreateOpr");
                    // The window shows the parents OK builds the operation with: the selected group, the last tool and program.
                    Assert.Equal(new object[] { m.TopEdges, spare, m.Program }, new[] { "m_comboGeom", "m_comboTool", "m_comboProg" }.Select(c => Field<ComboBox>(ui, c).SelectedItem).ToArray());
                    Field<TextBox>(ui, "m_name").Text = "Opr_Panels";

                    Click(ui, "m_btnProcessMove_Click");
                    // Opening a panel hides the operation window until that panel's OK.
                    Assert.False(ToolWindowManager.SearchToolWindow("BtnCreateOpr").Visible);
                    UCProcessMove process = Window<UCProcessMove>("BtnProcessMove");
                    Field<NumericTextBox>(process, "m_numLen").Value = 5;
                    Click(process, "m_btnOK_Click");
                    Assert.True(ToolWindowManager.SearchToolWindow("BtnCreateOpr").Visible);

                    Click(ui, "m_btnNonProcessMove_Click");
                    UCNonProcessMove nonProcess = Window<UCNonProcessMove>("BtnNonProcessMove");
                    Field<NumericTextBox>(nonProcess, "m_numLength1").Value = 40;
                    Click(nonProcess, "m_btnOK_Click");

                    Assert.True(Field<Button>(ui, "m_btnToolAxis").Enabled);
                    Click(ui, "m_btnToolAxis_Click");
                    UCToolAxis toolAxis = Window<UCToolAxis>("BtnToolAxis");
                    Field<NumericTextBox>(toolAxis, "m_numTravelAng").Value = 10;
                    Click(toolAxis, "m_btnOK_Click");

                    Click(ui, "m_btnServiceMove_Click");
                    UCServiceMove serviceMove = Window<UCServiceMove>("BtnProcessMove");
                    Field<ComboBox>(serviceMove, "m_comStart").SelectedItem = "RibbonTestHome";
                    Click(serviceMove, "m_btnOK_Click");

                    // Preview adds temporary graphics; deleted ones are left out of both counts.
                    int graphics = m.S.Station.TemporaryGraphics.Count(g => !g.Deleted);
                    Click(ui, "m_btnPreview_Click");
                    Assert.True(m.S.Station.TemporaryGraphics.Count(g => !g.Deleted) > graphics);
                    // The generation progress is shown in this label and ends at 100.00 %.
                    Assert.EndsWith("100.00 %", Field<Label>(ui, "_percentLabel").Text);
                    Click(ui, "m_btnOK_Click");

                    CAMOperation op = m.TopEdges.Children.OfType<CAMOperation>().Single(o => o.Name == "Opr_Panels");
                    // A length of 5 is stored as 0.005, while approach length 40 and travel angle
                    // 10 stay 40.0 and 10.0.
                    Assert.Equal(new object[] { 0.005, 40.0, 10.0, "RibbonTestHome" }, new object[] { op.InterDistance, op.ApproachLength, op.TravelAngle, op.StartEventName });
                    Assert.Same(spare, op.ToolParent);
                    Assert.Same(m.Program, op.ProgramParent);
                    // Points at most 5 mm apart instead of the default: more targets than the same path had.
                    Assert.True(op.RobotTargets.Count > m.TopOperation.RobotTargets.Count);
                    // Every target must be solved, so the whole path is reached.
                    Assert.All(op.RobotTargets, t => Assert.True(t.IsSolved));
                    Assert.Equal(CAMStatus.Right, op.Status);
                    Assert.Same(op, ONT.Instance.ProgramView.FindNodeByObject(op).Tag);
                    Assert.Null(ToolWindowManager.SearchToolWindow("BtnCreateOpr"));
                }
            }
            finally
            {
                File.Delete(service);
            }
        }

        [Fact]
        public void ImportCAD_RaisesTheHostsImportCommand()
        {
            using (RibbonModel m = RibbonModel.Open())
            {
                int raised = 0;
                // Exactly one run of the host's import command per press.
                CommandBarButton.FromID("FileImportGeometry").ExecuteCommand += (sender, e) => raised++;
                Press("BtnCADModel");
                Assert.Equal(1, raised);
            }
        }

        [Fact]
        public void CreateWorkObject_RefusesANameInUse()
        {
            using (RibbonModel m = RibbonModel.Open())
            {
                m.CreateWorkObject("Wobj_Box");
                Press("BtnCreateWobj");
                UICAMWorkobject ui = Window<UICAMWorkobject>("BtnCreateWobj");
                // This differs from Wobj_Box only in case and is still refused, so names are
                // compared without regard to case.
                Field<TextBox>(ui, "m_name").Text = "WOBJ_box";
                using (Modal errors = new Modal(DialogResult.OK))
                {
                    Click(ui, "m_btnOK_Click");
                    // Error 1201 comes with an "Error: " prefix.
                    Assert.Equal(new[] { "Error: " + ErrorsManager.GetTextOfError(1201) }, errors.Texts);
                }
                // Nothing is added, and the same window stays open for a corrected name.
                Assert.Single(CAMSetup.Instance.GeomRoot.Children.OfType<CAMWorkobject>());
                Assert.Same(ui, Window<UICAMWorkobject>("BtnCreateWobj"));
            }
        }

        [Fact]
        public void CreateOperation_RefusesAnApproachAngleItCannotGenerate()
        {
            using (RibbonModel m = RibbonModel.Build())
            {
                ONT.Instance.GeometryView.SelectedNode = ONT.Instance.GeometryView.FindNodeByObject(m.TopEdges);
                Press("BtnCreatePolishingOpr");
                UIOperation ui = Window<UIOperation>("BtnCreateOpr");
                Field<TextBox>(ui, "m_name").Text = "Opr_Steep";
                Click(ui, "m_btnNonProcessMove_Click");
                UCNonProcessMove nonProcess = Window<UCNonProcessMove>("BtnNonProcessMove");
                // The panel takes 95 without a message; the refusal comes only at the operation's
                // OK, as error 1107 with no prefix.
                Field<NumericTextBox>(nonProcess, "m_numAngle1").Value = 95;
                Click(nonProcess, "m_btnOK_Click");
                using (Modal errors = new Modal(DialogResult.OK))
                {
                    Click(ui, "m_btnOK_Click");
                    Assert.Equal(new[] { ErrorsManager.GetTextOfError(1107) }, errors.Texts);
                }
                Assert.DoesNotContain(m.TopEdges.Children.OfType<CAMOperation>(), o => o.Name == "Opr_Steep");
                Assert.Same(ui, Window<UIOperation>("BtnCreateOpr"));
            }
        }

        [Fact]
        public void CreateOperation_OutOfReach_IsMarkedWrongInTheTree()
        {
            using (RibbonModel m = RibbonModel.Build())
            {
                // Five metres along x, out of the robot's reach.
                m.WBox.UserFrame.Matrix = new Matrix4(new Vector3(5, 0, 0.2));
                // The box's placement is taken again from the moved frame.
                m.Box.Transform.Matrix = m.WBox.ObjectFrame.GlobalMatrix;
                GeometryGroup far = m.CreateEdgeGeometry("Geom_Far", m.Face(p => p.z > 0.09));
                CAMOperation op = m.CreateOperation("Opr_Far", far);
                // Targets are still generated; only their reachability fails.
                Assert.NotEmpty(op.RobotTargets);
                Assert.Equal(CAMStatus.Wrong, op.Status);
                NodeCAM wrong = ONT.Instance.ProgramView.FindNodeByObject(op), right = ONT.Instance.ProgramView.FindNodeByObject(m.TopOperation);
                // The reachability text has no space before %, unlike the preview label.
                Assert.Equal("0.00%", wrong.ReachabilityText);
                Assert.Equal("100.00%", right.ReachabilityText);
                Assert.NotEqual(right.ImageIndex, wrong.ImageIndex);
            }
        }
    }
}

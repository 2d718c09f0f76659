using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.MachiningPlus;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;

namespace DRAVEVIO.Robotics.Tests
{
    /// <summary>
    /// The station of the ribbon's jobs (a 0.3 x 0.2 x 0.1 m box part on work object wBox in reach
    /// of the six-axis robot, tool data tMill) with the add-in activated behind the licence check,
    /// and a CAM model built through the ribbon's windows as a user builds it: each button raised,
    /// its window filled through its controls and confirmed. Dispose deactivates the add-in.
    /// </summary>
    internal class RibbonModel : IDisposable
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        public TestStation S;
        public MainClass AddIn;
        public RsToolData Mill;
        public RsWorkObject WBox;
        public Part Box;
        public CAMWorkobject Wobj;
        /// <summary>Edge curves along the box's top face, and along its front face.</summary>
        public GeometryGroup TopEdges, FrontEdges;
        public CAMTool Tool;
        public CAMProgramGroup Program;
        /// <summary>One operation on each geometry group, in Program.</summary>
        public CAMOperation TopOperation, FrontOperation;

        /// <summary>The station with the add-in activated and no CAM model yet.</summary>
        public static RibbonModel Open()
        {
            RibbonModel m = new RibbonModel();
            m.S = TestStation.Open();
            m.Mill = new RsToolData("tMill");
            m.Mill.Frame.Matrix = new Matrix4(new Vector3(0, 0, 0.2));
            m.S.Task.AddDataDeclaration(m.Mill);
            m.WBox = new RsWorkObject("wBox");
            m.WBox.UserFrame.Matrix = new Matrix4(new Vector3(0.9, -0.15, 0.2));
            m.S.Task.AddDataDeclaration(m.WBox);
            m.Box = new Part("wBox_Box");
            m.Box.Bodies.Add(Body.CreateSolidBox(Matrix4.Identity, new Vector3(0.3, 0.2, 0.1)));
            m.Box.Transform.Matrix = m.WBox.ObjectFrame.GlobalMatrix;
            m.S.Station.GraphicComponents.Add(m.Box);
            m.S.Task.ActiveTool = m.Mill;
            m.S.Task.ActiveWorkObject = m.S.WorkObject;
            m.AddIn = Tests.AddIn.Activate();
            return m;
        }

        /// <summary>The station with the whole model: work object, two geometry groups, tool, program and two operations.</summary>
        public static RibbonModel Build()
        {
            RibbonModel m = Open();
            try
            {
                m.Wobj = m.CreateWorkObject("Wobj_Box");
                m.TopEdges = m.CreateEdgeGeometry("Geom_Top", m.Face(p => p.z > 0.09));
                m.FrontEdges = m.CreateEdgeGeometry("Geom_Front", m.Face(p => p.y < 0.01));
                m.Tool = m.CreateTool("Tool_Mill");
                m.Program = m.CreateProgram("Prog_Box");
                m.TopOperation = m.CreateOperation("Opr_Top", m.TopEdges);
                m.FrontOperation = m.CreateOperation("Opr_Front", m.FrontEdges);
            }
            catch
            {
                m.Dispose();
                throw;
            }
            return m;
        }

        public void Dispose()
        {
            Tests.AddIn.Deactivate(AddIn);
        }

        /// <summary>The box's face whose corners (in the box's frame) all pass the test.</summary>
        public Face Face(Func<Vector3, bool> corner)
        {
            return Box.Bodies[0].Faces.Single(f => f.GetEdges().All(e => corner(e.StartVertex.Position) && corner(e.EndVertex.Position)));
        }

        #region The ribbon's windows

        /// <summary>Raises the ribbon button with that id, as a click on it does.</summary>
        public static void Press(string id)
        {
            CommandBarButton.FromID(id).Execute();
        }

        /// <summary>The control of the open tool window with that id.</summary>
        public static T Window<T>(string id) where T : Control
        {
            ToolWindow window = ToolWindowManager.SearchToolWindow(id);
            return window == null ? null : window.Control as T;
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Private).GetValue(owner);
        }

        /// <summary>Runs a control's event handler as its click does.</summary>
        public static void Click(object owner, string handler)
        {
            owner.GetType().GetMethod(handler, Private).Invoke(owner, new object[] { owner, EventArgs.Empty });
        }

        public CAMWorkobject CreateWorkObject(string name)
        {
            Press("BtnCreateWobj");
            UICAMWorkobject ui = Window<UICAMWorkobject>("BtnCreateWobj");
            Field<TextBox>(ui, "m_name").Text = name;
            Field<ComboBox>(ui, "m_comWobj").SelectedItem = WBox.Name;
            Click(ui, "m_btnOK_Click");
            return CAMSetup.Instance.GeomRoot.Children.OfType<CAMWorkobject>().Single(w => w.Name == name);
        }

        /// <summary>An edge-curve geometry group under Wobj along the outline of the face picked in the 3D view.</summary>
        public GeometryGroup CreateEdgeGeometry(string name, Face face)
        {
            Press("BtnCreateGeom");
            UIGeometryGroup ui = Window<UIGeometryGroup>("BtnCreateGeom");
            Field<ComboBox>(ui, "m_comboGeomType").SelectedIndex = 3;
            Field<TextBox>(ui, "m_name").Text = name;
            Click(ui, "m_btnSelectFace_Click");
            GeometryPicker picker = Window<GeometryPicker>("BtnSpecifyFace");
            GraphicPicker.Pick(face, face.GetEdges()[0].MidPoint);
            Click(picker, "m_btnOK_Click");
            Click(ui, "m_btnOK_Click");
            return Wobj.Children.OfType<GeometryGroup>().Single(g => g.Name == name);
        }

        public CAMTool CreateTool(string name)
        {
            Press("BtnCreateTool");
            UITool ui = Window<UITool>("BtnCreateTool");
            Field<TextBox>(ui, "m_name").Text = name;
            Field<ComboBox>(ui, "m_comToolData").SelectedItem = Mill.Name;
            Click(ui, "m_btnOK_Click");
            return CAMSetup.Instance.ToolRoot.Children.OfType<CAMTool>().Single(t => t.Name == name);
        }

        public CAMProgramGroup CreateProgram(string name)
        {
            Press("BtnCreateProgram");
            UIProgramGroup ui = Window<UIProgramGroup>("BtnCreateProgram");
            Field<TextBox>(ui, "m_name").Text = name;
            Click(ui, "m_btnOK_Click");
            return CAMSetup.Instance.ProgramRoot.Children.OfType<CAMProgramGroup>().Single(p => p.Name == name);
        }

        /// <summary>
        /// An operation on the geometry group, with the last tool and in the last program, made with
        /// the operation window's defaults: the group is selected in the tree, then the button raised.
        /// </summary>
        public CAMOperation CreateOperation(string name, GeometryGroup geometry)
        {
            ONT.Instance.GeometryView.SelectedNode = ONT.Instance.GeometryView.FindNodeByObject(geometry);
            Press("BtnCreatePolishingOpr");
            UIOperation ui = Window<UIOperation>("BtnCreateOpr");
            Field<TextBox>(ui, "m_name").Text = name;
            Click(ui, "m_btnOK_Click");
            return geometry.Children.OfType<CAMOperation>().Single(o => o.Name == name);
        }
        #endregion
    }
}

using System.Linq;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.Tests
{
    /// <summary>
    /// The test station with a CAM model as CamModelTests builds one: a 0.3 x 0.2 x 0.1 m box part
    /// on work object wBox in reach of the robot, a milling tool tMill, and operations along the box's
    /// top edges in one program.
    /// </summary>
    internal class CamStation
    {
        public TestStation S;
        public RsWorkObject WBox;
        public Part Box;
        public CAMSetup Setup;
        public CAMWorkobject Wobj;
        public CAMTool Tool;
        public CAMProgramGroup Program;

        public static CamStation Open()
        {
            CamStation c = new CamStation();
            c.S = TestStation.Open();
            RsToolData mill = new RsToolData("tMill");
            mill.Frame.Matrix = new Matrix4(new Vector3(0, 0, 0.2));
            c.S.Task.AddDataDeclaration(mill);
            c.WBox = new RsWorkObject("wBox");
            c.WBox.UserFrame.Matrix = new Matrix4(new Vector3(0.9, -0.15, 0.2));
            c.S.Task.AddDataDeclaration(c.WBox);
            c.Box = new Part("wBox_Box");
            c.Box.Bodies.Add(Body.CreateSolidBox(Matrix4.Identity, new Vector3(0.3, 0.2, 0.1)));
            c.Box.Transform.Matrix = c.WBox.ObjectFrame.GlobalMatrix;
            c.S.Station.GraphicComponents.Add(c.Box);
            c.S.Task.ActiveTool = mill;
            c.S.Task.ActiveWorkObject = c.S.WorkObject;
            new StationSerializer().OnLoad();
            c.Setup = CAMSetup.Instance;
            c.Wobj = OperationHelper.CreateWobj("CAMWorkobject");
            c.Wobj.WorkObj = c.WBox;
            c.Setup.ToolLib.ToolTemplateCol["Mill10"] = new ToolTemplate
            {
                Name = "Mill10", Type = CAMToolTypes.SwallowCutter, TD = 10, TL = 20, HD = 20, HL = 50, SideMachining = false, RsToolDataName = "tMill"
            };
            c.Tool = OperationHelper.FindOrCrateTool("Mill10");
            c.Program = OperationHelper.CreateProgram("Program");
            return c;
        }

        /// <summary>A generated operation along the top edge whose midpoint (in the box's frame) is given, in Program or the program given.</summary>
        public CAMOperation AddOperation(Vector3 edgeMidPoint, CAMProgramGroup program = null)
        {
            Face top = Box.Bodies[0].Faces.Single(f => f.GetEdges().All(e => e.StartVertex.Position.z > 0.09 && e.EndVertex.Position.z > 0.09));
            EdgeGeometry geom = new EdgeGeometry(Wobj);
            geom.SelectedEdges.BuildChain(top.GetEdges().Where(e => e.MidPoint.Distance(edgeMidPoint) < 1e-6));
            geom.GenerateGeometry();
            CAMOperation op = new FixedContactPointOperation(geom, Tool, program ?? Program);
            op.AcceptAdd();
            op.GenerateOperation();
            return op;
        }
    }
}

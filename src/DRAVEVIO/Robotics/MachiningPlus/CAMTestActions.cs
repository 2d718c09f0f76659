using System;
using System.IO;
using System.Xml.Serialization;
using DRAVEVIO.Robotics.AppFx;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Process.Machining;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    /// <summary>
    /// Auto-test action: a work object created in the work object window. Playing it puts a copy of
    /// the recorded work object into the geometry view.
    /// </summary>
    [Serializable]
    public class CreateWorkObjectAction : CAMTestAction
    {
        public CreateWorkObjectAction()
        { }

        public CreateWorkObjectAction(NodeWorkobject node)
            : base("CreateWorkObject")
        {
            WorkObject = CAMTestActionCopy.Of(node.GetTag());
        }

        public CAMWorkobject WorkObject { get; set; }

        public override void Execute()
        {
            base.Execute();
            CAMWorkobject wobj = CAMTestActionCopy.Of(WorkObject);
            wobj.Parent = (CAMGroup)CAMSetup.Instance.GeomRoot;
            ONT.Instance.GeometryView.Model.Nodes.Add(new NodeWorkobject(wobj, NodeSuffixType.ShowSolvability));
            CAMTestCase.WorkObject = wobj;
        }
    }

    /// <summary>
    /// Auto-test action: a geometry group created in the geometry window. Playing it puts a copy
    /// under the work object of the recorded name and generates its curves.
    /// </summary>
    [Serializable]
    public class CreateGeometryAction : CAMTestAction
    {
        public CreateGeometryAction()
        { }

        public CreateGeometryAction(NodeGeometryGroup node)
            : base("CreateGeometry")
        {
            Geometry = CAMTestActionCopy.Of(node.GetTag());
            ParentName = node.GetTag().Parent.Name;
        }

        public GeometryGroup Geometry { get; set; }

        public string ParentName { get; set; }

        public override void Execute()
        {
            base.Execute();
            CAMTestCase.WorkObjectName = ParentName;
            GeometryGroup geom = CAMTestActionCopy.Of(Geometry);
            geom.Parent = CAMTestCase.WorkObject;
            geom.GenerateGeometry();
            ONT.Instance.GeometryView.FindNodeByObject(geom.Parent).Nodes.Add(new NodeGeometryGroup(geom, NodeSuffixType.ShowSolvability));
            CAMTestCase.Geometry = geom;
        }
    }

    /// <summary>
    /// Auto-test action: a tool created in the tool window. Playing it puts a copy into the tool view.
    /// </summary>
    [Serializable]
    public class CreateToolAction : CAMTestAction
    {
        public CreateToolAction()
        { }

        public CreateToolAction(NodeTool node)
            : base("CreateTool")
        {
            Tool = CAMTestActionCopy.Of(node.GetTag());
        }

        public CAMTool Tool { get; set; }

        public override void Execute()
        {
            base.Execute();
            CAMTool tool = CAMTestActionCopy.Of(Tool);
            tool.Parent = CAMSetup.Instance.ToolRoot;
            ONT.Instance.ToolView.Model.Nodes.Add(new NodeTool(tool, NodeSuffixType.ShowSolvability));
            CAMTestCase.Tool = tool;
        }
    }

    /// <summary>
    /// Auto-test action: a program group created in the program window. Playing it puts a copy
    /// into the program view.
    /// </summary>
    [Serializable]
    public class CreateProgramAction : CAMTestAction
    {
        public CreateProgramAction()
        { }

        public CreateProgramAction(NodeProgramGroup node)
            : base("CreateProgram")
        {
            Program = CAMTestActionCopy.Of(node.GetTag());
        }

        public CAMProgramGroup Program { get; set; }

        public override void Execute()
        {
            base.Execute();
            CAMProgramGroup prog = CAMTestActionCopy.Of(Program);
            prog.Parent = (CAMGroup)CAMSetup.Instance.ProgramRoot;
            ONT.Instance.ProgramView.Model.Nodes.Add(new NodeProgramGroup(prog, NodeSuffixType.ShowSolvability));
            CAMTestCase.Program = prog;
        }
    }

    /// <summary>
    /// Auto-test action: an operation created in the operation window. Playing it puts a copy under
    /// the geometry, tool and program of the recorded names, generates its path and adds its node
    /// to each view.
    /// </summary>
    [Serializable]
    public class CreateOperationAction : CAMTestAction
    {
        public CreateOperationAction()
        { }

        public CreateOperationAction(CAMOperation operation)
            : base("CreateOperation")
        {
            operation.RecordParentNames();
            Operation = CAMTestActionCopy.Of(operation);
        }

        public CAMOperation Operation { get; set; }

        public override void Execute()
        {
            base.Execute();
            CAMTestCase.GeometryName = Operation.GeomParentName;
            CAMTestCase.ToolName = Operation.ToolParentName;
            CAMTestCase.ProgramName = Operation.ProgramParentName;
            CAMOperation op = CAMTestActionCopy.Of(Operation);
            // Counted before it joins its groups, as the operation window counts a new one.
            op.AcceptAdd();
            op.GeomParent = CAMTestCase.Geometry;
            op.ToolParent = CAMTestCase.Tool;
            op.ProgramParent = CAMTestCase.Program;
            op.GenerateOperation();
            ONT.Instance.GeometryView.FindNodeByObject(op.GeomParent).Nodes.Add(new NodeOperation(op, NodeSuffixType.ShowSolvability));
            ONT.Instance.ToolView.FindNodeByObject(op.ToolParent).Nodes.Add(new NodeOperation(op, NodeSuffixType.ShowSolvability));
            ONT.Instance.ProgramView.FindNodeByObject(op.ProgramParent).Nodes.Add(new NodeOperation(op, NodeSuffixType.ShowSolvability));
            CAMTestCase.Operation = op;
        }
    }

    /// <summary>
    /// Auto-test action: a program exported to RAPID. Saving the test keeps the exported files as
    /// the expected ones; playing it exports the program of the recorded name again and puts the
    /// files where the run compares them.
    /// </summary>
    [Serializable]
    public class ExportRapidAction : CAMTestAction
    {
        public ExportRapidAction()
        { }

        /// <summary>The generator's module path reads "HOME/program/module"; the files are in the module's folder.</summary>
        public ExportRapidAction(RapidGenerator generator)
            : base("ExportRapid")
        {
            ExportFolder = ModuleFolder(generator);
            ProgramName = generator._ExportSettings.exportUserDefinedAtts.FileFord.Split('/')[1];
        }

        public string ProgramName { get; set; }

        public string ExportFolder { get; set; }

        public override void Save()
        {
            base.Save();
            CopyFiles(ExportFolder, TestCase.RapidPath);
        }

        public override void Execute()
        {
            base.Execute();
            CAMTestCase.ProgramName = ProgramName;
            ExportBridge.Export(CAMTestCase.Program, false);
            CopyFiles(ModuleFolder(ExportBridge.Generator), TestCase.RapidPathInRunning);
        }

        private static string ModuleFolder(RapidGenerator generator)
        {
            return Path.Combine(generator._ExportSettings.exportBaseAtts._fileFord, generator._ExportSettings.exportUserDefinedAtts.ModuleName);
        }

        private static void CopyFiles(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
            {
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
            }
        }
    }

    /// <summary>A recorded object is copied, as its XML, when it is recorded and each time it is played.</summary>
    internal static class CAMTestActionCopy
    {
        public static T Of<T>(T obj) where T : CAMObject
        {
            XmlSerializer serializer = new XmlSerializer(typeof(CAMObject));
            StringWriter writer = new StringWriter();
            serializer.Serialize(writer, obj);
            return (T)serializer.Deserialize(new StringReader(writer.ToString()));
        }
    }
}

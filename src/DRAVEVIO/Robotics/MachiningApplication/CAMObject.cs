using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using DRAVEVIO.Robotics.Process.App;

namespace DRAVEVIO.Robotics.MachiningApplication
{
    /// <summary>
    /// A node of the machining model: work objects, geometry groups, tools, programs and
    /// operations, each under a group of its view. Saved as XML: references to the station's
    /// objects are kept by name and resolved again when loaded.
    /// </summary>
    [XmlInclude(typeof(CAMGroup)), XmlInclude(typeof(GeometryRoot)), XmlInclude(typeof(ProgramRoot)), XmlInclude(typeof(CAMUncategorized))]
    [XmlInclude(typeof(CAMWorkobject)), XmlInclude(typeof(CAMProgramGroup))]
    [XmlInclude(typeof(BallCutter)), XmlInclude(typeof(ChamferCutter)), XmlInclude(typeof(TCutter)), XmlInclude(typeof(SwallowCutter)), XmlInclude(typeof(FlameCutter)), XmlInclude(typeof(None))]
    [XmlInclude(typeof(EdgeGeometry)), XmlInclude(typeof(ProjectionGeometry)), XmlInclude(typeof(IntersectionGeometry)), XmlInclude(typeof(UVCurveGeometry))]
    [XmlInclude(typeof(CustomizedGeometry)), XmlInclude(typeof(PointGeometry)), XmlInclude(typeof(DummyGeometry))]
    [XmlInclude(typeof(FCOperation)), XmlInclude(typeof(FlexibleContactPointOperation)), XmlInclude(typeof(FixedContactPointOperation)), XmlInclude(typeof(SoftOperation))]
    public abstract class CAMObject
    {
        private CAMGroup _parent;

        public string Name { get; set; }

        public CAMStatus Status { get; set; }

        /// <summary>
        /// The group that holds the object. Setting it moves the object from the old group's
        /// children to the new one's.
        /// </summary>
        [XmlIgnore]
        public CAMGroup Parent
        {
            get { return _parent; }
            set
            {
                if (_parent == value)
                {
                    return;
                }
                if (_parent != null)
                {
                    _parent.Children.Remove(this);
                }
                _parent = value;
                if (_parent != null && !_parent.Children.Contains(this))
                {
                    _parent.Children.Add(this);
                }
            }
        }

        /// <summary>Sets the parent while loading, without touching the group's children.</summary>
        internal void SetParent(CAMGroup parent)
        {
            _parent = parent;
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>Whether obj may be put under this object.</summary>
        public virtual bool CanAccept(CAMObject obj)
        {
            return false;
        }

        /// <summary>A copy with the same settings under the same parent.</summary>
        public abstract CAMObject Clone();

        /// <summary>Takes the object out of the model.</summary>
        public virtual void Delete()
        {
            Parent = null;
        }

        /// <summary>Writes the object as a template file.</summary>
        public void ExportXML(string path)
        {
            XMLSerializer<CAMObject>.Save(this, path);
        }

        /// <summary>
        /// Pastes a copy of obj, with its children, under parent, each copy under a unique name and
        /// with an ID of its own. A copied operation keeps its tool and program and is put under
        /// parent in its place.
        /// </summary>
        public static CAMObject copyObject(CAMObject obj, CAMGroup parent)
        {
            CAMObject copy;
            CAMOperation operation = obj as CAMOperation;
            if (operation != null)
            {
                CAMOperation op = (CAMOperation)operation.Clone();
                if (parent is GeometryGroup)
                {
                    op.GeomParent = parent;
                }
                else if (parent is CAMTool)
                {
                    op.ToolParent = parent;
                }
                else if (parent is CAMProgramGroup)
                {
                    op.ProgramParent = parent;
                }
                op.AcceptAdd();
                copy = op;
            }
            else
            {
                copy = obj.Clone();
                copy.Parent = parent;
                if (copy is CAMProgramGroup)
                {
                    ((CAMProgramGroup)copy).ProgramID = CAMProgramGroup.NextProgramID();
                }
                CAMGroup group = obj as CAMGroup;
                if (group != null)
                {
                    foreach (CAMObject child in group.Children.ToArray())
                    {
                        // Operations follow their geometry group; in a tool or program group they stay where they are.
                        if (!(child is CAMOperation) || obj is GeometryGroup)
                        {
                            copyObject(child, (CAMGroup)copy);
                        }
                    }
                }
            }
            copy.Name = SyntaxChecker.GetUniqueCAMName(obj.Name);
            return copy;
        }
    }

    /// <summary>A CAM object holding others.</summary>
    public class CAMGroup : CAMObject
    {
        private readonly List<CAMObject> _children = new List<CAMObject>();
        private string[] _operationOrder;

        [XmlIgnore]
        public List<CAMObject> Children { get { return _children; } }

        /// <summary>The children saved with the group; operations are saved once, by the setup, and put back in OperationOrder.</summary>
        [XmlArray("Children")]
        public CAMObject[] ChildObjects
        {
            get { return _children.Where(c => !(c is CAMOperation)).ToArray(); }
            set
            {
                foreach (CAMObject child in value)
                {
                    child.SetParent(this);
                    _children.Add(child);
                }
            }
        }

        /// <summary>The names of the operations among the children, in their order.</summary>
        public string[] OperationOrder
        {
            get { return _children.OfType<CAMOperation>().Select(o => o.Name).ToArray(); }
            set { _operationOrder = value; }
        }

        /// <summary>Puts the loaded operations back among the children in their saved order.</summary>
        internal void RestoreOperationOrder(Dictionary<string, CAMOperation> operations)
        {
            if (_operationOrder != null)
            {
                foreach (string name in _operationOrder)
                {
                    CAMOperation op;
                    if (operations.TryGetValue(name, out op) && !_children.Contains(op))
                    {
                        _children.Add(op);
                    }
                }
                _operationOrder = null;
            }
            foreach (CAMGroup group in _children.OfType<CAMGroup>())
            {
                group.RestoreOperationOrder(operations);
            }
        }

        public override CAMObject Clone()
        {
            CAMGroup copy = new CAMGroup { Name = Name, Status = Status };
            copy.Parent = Parent;
            return copy;
        }

        /// <summary>The objects under the group at any depth, each child followed by those under it.</summary>
        internal IEnumerable<CAMObject> Descendants()
        {
            foreach (CAMObject child in _children)
            {
                yield return child;
                CAMGroup group = child as CAMGroup;
                if (group != null)
                {
                    foreach (CAMObject below in group.Descendants())
                    {
                        yield return below;
                    }
                }
            }
        }

        /// <summary>The operations under the group and under every group below it, each once.</summary>
        public CAMOperation[] GetAllOperations()
        {
            return Descendants().OfType<CAMOperation>().Distinct().ToArray();
        }

        /// <summary>The geometry groups under the group, at any depth.</summary>
        public GeometryGroup[] GetAllGeometry()
        {
            return Descendants().OfType<GeometryGroup>().ToArray();
        }

        /// <summary>Deletes the children, then the group.</summary>
        public override void Delete()
        {
            foreach (CAMObject child in _children.ToArray())
            {
                child.Delete();
            }
            base.Delete();
        }

        /// <summary>The tool root takes tools; other groups say what they take.</summary>
        public override bool CanAccept(CAMObject obj)
        {
            return obj is CAMTool;
        }
    }

    /// <summary>The root of the geometry view: the work objects.</summary>
    public class GeometryRoot : CAMGroup
    {
        public override bool CanAccept(CAMObject obj)
        {
            return obj is CAMWorkobject;
        }
    }

    /// <summary>The root of the program view: the program groups.</summary>
    public class ProgramRoot : CAMGroup
    {
        public override bool CanAccept(CAMObject obj)
        {
            return obj is CAMProgramGroup;
        }
    }

    /// <summary>
    /// A group of a view for what has no other place there; TreeViewType tells the view: 0 geometry,
    /// 1 tool, 2 program.
    /// </summary>
    public class CAMUncategorized : CAMGroup
    {
        public int TreeViewType { get; set; }

        public override bool CanAccept(CAMObject obj)
        {
            return obj is CAMOperation || (TreeViewType == 0 && obj is GeometryGroup) || (TreeViewType == 1 && obj is CAMTool);
        }

        public override CAMObject Clone()
        {
            CAMUncategorized copy = new CAMUncategorized { Name = Name, TreeViewType = TreeViewType };
            copy.Parent = Parent;
            return copy;
        }
    }
}

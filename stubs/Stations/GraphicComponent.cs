// Stand-in for the host's graphic components (DRAVEVIO.Robotics.RobotStudio.Stations.GraphicComponent,
// GraphicComponentCollection, Part and the station's list of them): objects placed in the station by a
// Transform, shown or hidden, detectable or not by collision checks, with a bounding box computed from
// their geometry. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public partial class Station
    {
        private GraphicComponentCollection _graphicComponents;

        /// <summary>The parts, mechanisms and other components placed in the station.</summary>
        public GraphicComponentCollection GraphicComponents
        {
            get { return _graphicComponents ?? (_graphicComponents = new GraphicComponentCollection(this)); }
        }
    }

    public partial class GraphicComponent : ProjectObject
    {
        internal GraphicComponentCollection Owner;

        /// <summary>Where the component stands: relative to the world, or to what it is attached to.</summary>
        public Transform Transform { get; private set; }

        public bool Visible { get; set; }

        /// <summary>Whether collision checks see the component.</summary>
        public bool Detectable { get; set; }

        public Color Color { get; set; }

        public GraphicComponent() : this(null) { }

        public GraphicComponent(string name) : base(name)
        {
            Transform = new Transform();
            Visible = true;
            Detectable = true;
            Color = Color.Gray;
        }

        /// <summary>
        /// The box, aligned with the axes, around the component's geometry: in the world when global
        /// is set, else in the component's own frame. A component with no geometry gives the box of
        /// its origin alone.
        /// </summary>
        public BoundingBox GetBoundingBox(bool global)
        {
            Matrix4 frame = global ? Transform.GlobalMatrix : Matrix4.Identity;
            List<Vector3> points = new List<Vector3>();
            CollectPoints(points);
            if (points.Count == 0)
            {
                points.Add(new Vector3());
            }
            return BoundsOf(points, frame);
        }

        /// <summary>Adds the points that bound the geometry, in the component's own frame.</summary>
        internal virtual void CollectPoints(List<Vector3> points)
        {
        }

        internal static BoundingBox BoundsOf(IEnumerable<Vector3> points, Matrix4 frame)
        {
            Vector3 min = new Vector3(double.MaxValue, double.MaxValue, double.MaxValue);
            Vector3 max = new Vector3(double.MinValue, double.MinValue, double.MinValue);
            foreach (Vector3 local in points)
            {
                Vector3 p = frame.MultiplyPoint(local);
                for (int i = 0; i < 3; i++)
                {
                    min[i] = System.Math.Min(min[i], p[i]);
                    max[i] = System.Math.Max(max[i], p[i]);
                }
            }
            return new BoundingBox(min, max);
        }

        /// <summary>Takes the component out of the station.</summary>
        public void Delete()
        {
            if (Owner != null)
            {
                Owner.Remove(this);
            }
        }
    }

    /// <summary>A part: bodies of geometry, placed as one.</summary>
    public class Part : GraphicComponent
    {
        private readonly BodyCollection _bodies;

        public BodyCollection Bodies { get { return _bodies; } }

        public Part() : this(null) { }

        public Part(string name) : base(name)
        {
            _bodies = new BodyCollection(this);
        }

        internal override void CollectPoints(List<Vector3> points)
        {
            foreach (Body body in _bodies)
            {
                Matrix4 m = body.Transform.Matrix;
                foreach (Vector3 p in body.BoundingPoints())
                {
                    points.Add(m.MultiplyPoint(p));
                }
            }
        }

        /// <summary>
        /// Attaches the child to this part (an attachment of the active station); with mount, the child
        /// is first placed at this part's frame times the offset.
        /// </summary>
        public void Attach(GraphicComponent child, bool mount, Matrix4 offset)
        {
            if (mount)
            {
                child.Transform.GlobalMatrix = Transform.GlobalMatrix * offset;
            }
            Station station = Project.ActiveProject as Station;
            if (station != null)
            {
                station.Attachments.Add(new Attachment(this, child));
            }
        }

        /// <summary>A copy with copies of the bodies, not in the station.</summary>
        public Part Copy()
        {
            Part copy = new Part(Name);
            copy.Transform.Matrix = Transform.GlobalMatrix;
            copy.Visible = Visible;
            copy.Detectable = Detectable;
            copy.Color = Color;
            foreach (Body body in _bodies)
            {
                Body b = body.Copy();
                copy.Bodies.Add(b);
                b.Transform.Matrix = body.Transform.Matrix;
            }
            return copy;
        }
    }

    /// <summary>A list of project objects kept by an owner, which becomes their parent.</summary>
    public class ProjectObjectCollection<T> : IEnumerable<T> where T : ProjectObject
    {
        protected readonly List<T> Items = new List<T>();
        protected readonly ProjectObject Owner;

        internal ProjectObjectCollection(ProjectObject owner)
        {
            Owner = owner;
        }

        public int Count { get { return Items.Count; } }

        public T this[int index] { get { return Items[index]; } }

        /// <summary>The first item of that name, or null.</summary>
        public T this[string name] { get { return Items.Find(i => i.Name == name); } }

        public bool Contains(T item) { return Items.Contains(item); }

        public IEnumerator<T> GetEnumerator() { return Items.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        internal void AddItem(T item)
        {
            item.Parent = Owner;
            Items.Add(item);
        }
    }

    public partial class GraphicComponentCollection : ProjectObjectCollection<GraphicComponent>
    {
        internal GraphicComponentCollection(ProjectObject owner) : base(owner) { }

        public void Add(GraphicComponent component)
        {
            if (component.Owner != null)
            {
                throw new InvalidOperationException(component.Name + " is already placed");
            }
            AddItem(component);
            component.Owner = this;
        }

        public bool Remove(GraphicComponent component)
        {
            return Remove(component, false);
        }

        /// <param name="removeChildren">kept for the host's signature: a component's children go with it</param>
        public bool Remove(GraphicComponent component, bool removeChildren)
        {
            if (!Items.Remove(component))
            {
                return false;
            }
            component.Owner = null;
            component.Parent = null;
            return true;
        }
    }
}

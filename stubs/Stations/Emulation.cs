// Stand-in for what the emulator (019) uses of the host's station: the body type and the boolean
// operations on bodies (Body: BodyType, Join, Cut2, MoveToPart), groups of graphic components, and
// how a component is shown (UIVisible, TypeDisplayName, Opacity; nothing is drawn). The geometry
// stand-in is no solid modeller: Join and Cut2 take each solid piece of a body (faces joined by shared
// edges) as the box around it, aligned with the world axes, and give bodies made of such boxes,
// their geometry in world coordinates and their own frame the identity. Cut2 takes the box around
// the tool away from each box, leaving up to six boxes; round or slanted shapes are not followed.
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public enum BodyType
    {
        Solid,
        Surface,
        Wire,
        /// <summary>A body of volume, as the emulator's cut takes it.</summary>
        Normal = Solid
    }

    public partial class Body
    {
        /// <summary>Solid when its faces close up (every edge bounds two faces), surface when they do not, wire without faces.</summary>
        public BodyType BodyType
        {
            get
            {
                if (_faces.Count == 0)
                {
                    return BodyType.Wire;
                }
                Dictionary<Edge, int> uses = new Dictionary<Edge, int>();
                foreach (Face face in _faces)
                {
                    foreach (Coedge c in face.Loop)
                    {
                        int n;
                        uses.TryGetValue(c.Edge, out n);
                        uses[c.Edge] = n + 1;
                    }
                }
                return uses.Values.All(n => n == 2) ? BodyType.Solid : BodyType.Surface;
            }
        }

        /// <summary>Puts the body into the part, keeping its frame relative to the part it is in.</summary>
        public void MoveToPart(Part part)
        {
            Part owner = Parent as Part;
            if (owner != null)
            {
                owner.Bodies.Remove(this);
            }
            part.Bodies.Add(this);
        }

        /// <summary>One body holding the pieces of both.</summary>
        public Body[] Join(Body other, bool keepOriginals)
        {
            return new[] { FromBoxes(WorldBoxes().Concat(other.WorldBoxes())) };
        }

        /// <summary>
        /// The body less the tool, one body a piece left; none when the tool takes it all. A body of
        /// open faces keeps the faces whose centre lies outside the tool (GeometryMore.cs).
        /// </summary>
        public Body[] Cut2(Body tool)
        {
            if (BodyType == BodyType.Surface)
            {
                return KeepFaces(tool, false);
            }
            BoundingBox cutter = GraphicComponent.BoundsOf(tool.BoundingPoints(), tool.Transform.GlobalMatrix);
            return WorldBoxes().SelectMany(box => Subtract(box, cutter)).Select(box => FromBoxes(new[] { box })).ToArray();
        }

        /// <summary>The box around each solid piece, in the world.</summary>
        private IEnumerable<BoundingBox> WorldBoxes()
        {
            Matrix4 frame = Transform.GlobalMatrix;
            List<List<Face>> pieces = new List<List<Face>>();
            Dictionary<Edge, List<Face>> pieceOf = new Dictionary<Edge, List<Face>>();
            foreach (Face face in _faces)
            {
                List<Face> piece = face.Loop.Select(c => c.Edge).Where(pieceOf.ContainsKey).Select(e => pieceOf[e]).FirstOrDefault();
                if (piece == null)
                {
                    pieces.Add(piece = new List<Face>());
                }
                foreach (List<Face> other in face.Loop.Select(c => c.Edge).Where(pieceOf.ContainsKey).Select(e => pieceOf[e]).Distinct().ToList())
                {
                    if (other != piece)
                    {
                        piece.AddRange(other);
                        pieces.Remove(other);
                        foreach (Edge e in pieceOf.Keys.Where(k => pieceOf[k] == other).ToList()) pieceOf[e] = piece;
                    }
                }
                piece.Add(face);
                foreach (Coedge c in face.Loop) pieceOf[c.Edge] = piece;
            }
            return pieces.Select(p => GraphicComponent.BoundsOf(p.SelectMany(f => f.Loop).SelectMany(c => c.Edge.FacetPoints()), frame)).ToList();
        }

        /// <summary>The parts of box outside cutter: slabs below and above it along X, then Y, then Z.</summary>
        private static IEnumerable<BoundingBox> Subtract(BoundingBox box, BoundingBox cutter)
        {
            for (int i = 0; i < 3; i++)
            {
                if (cutter.min[i] >= box.max[i] || cutter.max[i] <= box.min[i])
                {
                    return new[] { box };
                }
            }
            List<BoundingBox> left = new List<BoundingBox>();
            BoundingBox rest = box;
            for (int i = 0; i < 3; i++)
            {
                if (cutter.min[i] > rest.min[i])
                {
                    BoundingBox below = rest;
                    below.max[i] = cutter.min[i];
                    left.Add(below);
                    rest.min[i] = cutter.min[i];
                }
                if (cutter.max[i] < rest.max[i])
                {
                    BoundingBox above = rest;
                    above.min[i] = cutter.max[i];
                    left.Add(above);
                    rest.max[i] = cutter.max[i];
                }
            }
            return left;
        }

        private static Body FromBoxes(IEnumerable<BoundingBox> boxes)
        {
            Body body = new Body();
            foreach (BoundingBox box in boxes)
            {
                foreach (Face face in CreateSolidBox(new Matrix4(box.min), box.max - box.min).Faces.ToList())
                {
                    body.AddFace(new Face(face.Loop.ToList(), face.LocalNormal));
                }
            }
            return body;
        }
    }

    /// <summary>A group of graphic components, placed together.</summary>
    public class GraphicComponentGroup : GraphicComponent
    {
        private GraphicComponentCollection _components;

        public GraphicComponentCollection GraphicComponents
        {
            get { return _components ?? (_components = new GraphicComponentCollection(this)); }
        }
    }

    public partial class GraphicComponent
    {
        /// <summary>Whether the component is listed in the station's browser.</summary>
        public bool UIVisible { get; set; } = true;

        /// <summary>The kind of component as the host names it: its type's name.</summary>
        public string TypeDisplayName { get { return GetType().Name; } }

        public double Opacity { get; set; } = 1.0;
    }

    public partial class GraphicComponentCollection
    {
        /// <summary>The component of that name, if there is one.</summary>
        public bool TryGetGraphicComponent(string name, out GraphicComponent component)
        {
            component = this[name];
            return component != null;
        }
    }
}

// Stand-in for the host's collision detection (DRAVEVIO.Robotics.RobotStudio.Stations.CollisionSet,
// Station.CollisionSets, CollisionDetector): a set names two groups of graphic components, and a check
// tells whether two components collide from the boxes around their geometry (bounding boxes, not
// meshes). A pair that starts or stops colliding raises the Collision event.
using System;
using System.Collections;
using System.Collections.Generic;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public class CollisionSet : ProjectObject
    {
        private readonly List<GraphicComponent> _first = new List<GraphicComponent>();
        private readonly List<GraphicComponent> _second = new List<GraphicComponent>();

        /// <summary>The objects checked against those of the second group.</summary>
        public IList<GraphicComponent> FirstGroup { get { return _first; } }

        public IList<GraphicComponent> SecondGroup { get { return _second; } }

        /// <summary>The station the set is added to, or null.</summary>
        public Project ContainingProject { get { return Parent as Project; } }
    }

    public class CollisionSetCollection : IEnumerable<CollisionSet>
    {
        private readonly List<CollisionSet> _sets = new List<CollisionSet>();
        private readonly Station _station;

        internal CollisionSetCollection(Station station) { _station = station; }

        public void Add(CollisionSet set)
        {
            set.Parent = _station;
            _sets.Add(set);
        }

        public bool Remove(CollisionSet set)
        {
            if (!_sets.Remove(set))
            {
                return false;
            }
            set.Parent = null;
            return true;
        }

        public IEnumerator<CollisionSet> GetEnumerator() { return _sets.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public partial class Station
    {
        private CollisionSetCollection _collisionSets;

        public CollisionSetCollection CollisionSets
        {
            get { return _collisionSets ?? (_collisionSets = new CollisionSetCollection(this)); }
        }
    }

    public enum CollisionType
    {
        None,
        NearMiss,
        Collision,
        /// <summary>The emulator's name for two components in contact: they collide.</summary>
        Touch = Collision
    }

    public enum CollisionEvent
    {
        Begun,
        Ended
    }

    public class CollisionEventArgs : EventArgs
    {
        public CollisionEvent CollisionEvent { get; private set; }

        public CollisionEventArgs(CollisionEvent collisionEvent)
        {
            CollisionEvent = collisionEvent;
        }
    }

    public delegate void CollisionEventHandler(object sender, CollisionEventArgs e);

    public static class CollisionDetector
    {
        private static readonly List<KeyValuePair<GraphicComponent, GraphicComponent>> _colliding = new List<KeyValuePair<GraphicComponent, GraphicComponent>>();

        /// <summary>Whether the host checks the collision sets after every move; the stand-in checks only when asked.</summary>
        public static bool AutoCheck { get; set; }

        public static bool FastCheck { get; set; }

        public static event CollisionEventHandler Collision;

        /// <summary>
        /// Collision when the boxes around the two components overlap, near miss when they are
        /// closer than nearMissDistance (metres), else none. A component that is not detectable
        /// collides with nothing.
        /// </summary>
        public static CollisionType CheckCollision(GraphicComponent first, GraphicComponent second, double nearMissDistance)
        {
            CollisionType result = CollisionType.None;
            if (first.Detectable && second.Detectable)
            {
                double distance = Distance(first.GetBoundingBox(true), second.GetBoundingBox(true));
                result = distance <= 0 ? CollisionType.Collision : distance < nearMissDistance ? CollisionType.NearMiss : CollisionType.None;
            }
            KeyValuePair<GraphicComponent, GraphicComponent> pair = new KeyValuePair<GraphicComponent, GraphicComponent>(first, second);
            bool was = _colliding.Contains(pair);
            if (result == CollisionType.Collision && !was)
            {
                _colliding.Add(pair);
                Collision?.Invoke(null, new CollisionEventArgs(CollisionEvent.Begun));
            }
            else if (result != CollisionType.Collision && was)
            {
                _colliding.Remove(pair);
                Collision?.Invoke(null, new CollisionEventArgs(CollisionEvent.Ended));
            }
            return result;
        }

        /// <summary>Forgets the collisions found between the set's groups.</summary>
        public static void ResetCollisions(CollisionSet set)
        {
            _colliding.RemoveAll(p => set.FirstGroup.Contains(p.Key) && set.SecondGroup.Contains(p.Value));
        }

        /// <summary>The distance between two boxes; zero when they touch or overlap.</summary>
        private static double Distance(BoundingBox a, BoundingBox b)
        {
            double sum = 0;
            for (int i = 0; i < 3; i++)
            {
                double gap = System.Math.Max(a.min[i] - b.max[i], b.min[i] - a.max[i]);
                if (gap > 0)
                {
                    sum += gap * gap;
                }
            }
            return System.Math.Sqrt(sum);
        }
    }
}

using System.Collections.Generic;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.Process.Simulation
{
    /// <summary>
    /// The poses of a move from its start to its end, both included, so close together that no step
    /// moves farther than maxDistPos (metres) or turns more than maxDistOri (radians). A line moves
    /// straight; a circle goes through its circle point, turning toward the circle point's orientation
    /// on the way there and toward the end's after it.
    /// </summary>
    public class Interpolater : List<Matrix4>
    {
        /// <summary>
        /// A linear move.
        /// </summary>
        public Interpolater(Matrix4 start, Matrix4 end, double maxDistPos, double maxDistOri)
        {
            Quaternion q1 = start.Quaternion, q2 = end.Quaternion;
            int steps = Steps(start.Translation.Distance(end.Translation), Angle(q1, q2), maxDistPos, maxDistOri);
            Add(start);
            for (int i = 1; i < steps; i++)
            {
                double f = (double)i / steps;
                Add(new Matrix4(start.Translation + (end.Translation - start.Translation) * f, Slerp(q1, q2, f)));
            }
            Add(end);
        }

        /// <summary>
        /// A circular move; three points in a line give a linear move from start to end.
        /// </summary>
        public Interpolater(Matrix4 start, Matrix4 circ, Matrix4 end, double maxDistPos, double maxDistOri)
        {
            Vector3 p1 = start.Translation, p2 = circ.Translation, p3 = end.Translation;
            Vector3 normal = (p2 - p1).Cross(p3 - p1);
            if (normal.Length() < 1e-12)
            {
                AddRange(new Interpolater(start, end, maxDistPos, maxDistOri));
                return;
            }
            normal.Normalize();
            Vector3 center = Center(p1, p2, p3);
            Vector3 radius = p1 - center;
            // The points run counter-clockwise about the normal of the triangle they make.
            double angleCirc = Turn(radius, p2 - center, normal);
            double angleEnd = Turn(radius, p3 - center, normal);
            Quaternion q1 = start.Quaternion, q2 = circ.Quaternion, q3 = end.Quaternion;
            int steps = Steps(radius.Length() * angleEnd, Angle(q1, q2) + Angle(q2, q3), maxDistPos, maxDistOri);
            Add(start);
            for (int i = 1; i < steps; i++)
            {
                double angle = angleEnd * i / steps;
                Quaternion q = angle <= angleCirc ? Slerp(q1, q2, angle / angleCirc) : Slerp(q2, q3, (angle - angleCirc) / (angleEnd - angleCirc));
                Add(new Matrix4(center + Rotate(radius, normal, angle), q));
            }
            Add(end);
        }

        private static int Steps(double distance, double angle, double maxDistPos, double maxDistOri)
        {
            return System.Math.Max(1, (int)System.Math.Ceiling(System.Math.Max(distance / maxDistPos, angle / maxDistOri) - 1e-9));
        }

        /// <summary>
        /// The centre of the circle through three points.
        /// </summary>
        private static Vector3 Center(Vector3 p1, Vector3 p2, Vector3 p3)
        {
            Vector3 a = p2 - p1, b = p3 - p1;
            Vector3 axb = a.Cross(b);
            return p1 + (axb.Cross(a) * b.Dot(b) + b.Cross(axb) * a.Dot(a)) / (2 * axb.Dot(axb));
        }

        /// <summary>
        /// The angle from u to v about the axis, from 0 to 2 pi.
        /// </summary>
        private static double Turn(Vector3 u, Vector3 v, Vector3 axis)
        {
            double angle = System.Math.Atan2(u.Cross(v).Dot(axis), u.Dot(v));
            return angle < 0 ? angle + 2 * System.Math.PI : angle;
        }

        private static Vector3 Rotate(Vector3 v, Vector3 axis, double angle)
        {
            double c = System.Math.Cos(angle), s = System.Math.Sin(angle);
            return v * c + axis.Cross(v) * s + axis * (axis.Dot(v) * (1 - c));
        }

        private static double Dot(Quaternion a, Quaternion b)
        {
            return a.q1 * b.q1 + a.q2 * b.q2 + a.q3 * b.q3 + a.q4 * b.q4;
        }

        /// <summary>
        /// The angle the rotation turns from one orientation to the other.
        /// </summary>
        private static double Angle(Quaternion a, Quaternion b)
        {
            return 2 * System.Math.Acos(System.Math.Min(1, System.Math.Abs(Dot(a, b))));
        }

        /// <summary>
        /// The orientation a fraction of the way from a to b, along the shorter turn.
        /// </summary>
        private static Quaternion Slerp(Quaternion a, Quaternion b, double f)
        {
            double dot = Dot(a, b);
            double sign = dot < 0 ? -1 : 1;
            dot *= sign;
            double wa = 1 - f, wb = f;
            if (dot < 0.9999)
            {
                double theta = System.Math.Acos(dot);
                wa = System.Math.Sin((1 - f) * theta) / System.Math.Sin(theta);
                wb = System.Math.Sin(f * theta) / System.Math.Sin(theta);
            }
            wb *= sign;
            Quaternion q = new Quaternion(wa * a.q1 + wb * b.q1, wa * a.q2 + wb * b.q2, wa * a.q3 + wb * b.q3, wa * a.q4 + wb * b.q4);
            double length = System.Math.Sqrt(Dot(q, q));
            return new Quaternion(q.q1 / length, q.q2 / length, q.q3 / length, q.q4 / length);
        }
    }
}

/*
 * Exercises GeometryHelper's edge lookup, average-normal and frame-matrix helpers, plus Body line
 * and circle creation, on simple shapes built at the identity frame. Each test follows one
 * pattern: it takes its own name from the stack trace and runs its checks in a try block. Any
 * mismatch is thrown as an exception, and the name, pass flag and exception message are wrapped in
 * a SingleResult. RunUnitTest calls the tests in a fixed order and appends each result to the
 * caller's TestResult, so a failure in one test does not stop the next.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio;

namespace DRAVEVIO.Robotics.MachiningPlus.UnitTests
{
    /// <summary>
    /// Test static methods in GeometryHelper to create robot studio geometries
    /// </summary>
    public static class TestCreateGeometry
    {
        /// <summary>
        /// Results are appended to tr.Results in the order called here, so the report lists them in
        /// this order; tr must be non-null with a usable Results list.
        /// </summary>
        public static void RunUnitTest(TestResult tr)
        {
            tr.Results.Add(TestFindEdgeByPointFromWire());
            tr.Results.Add(TestFindEdgeByPoint());
            tr.Results.Add(TestCreateLine());

            tr.Results.Add(TestCalculateAverageNormal1());
            tr.Results.Add(TestCalculateAverageNormal2());
            tr.Results.Add(TestCalculateAverageNormal3());

            tr.Results.Add(TestGetFrameMatrix());
        }

        /// <summary>
        /// 1. Test FindEdgeByPoint function in GeometryHelper
        /// 2. Create rectangle wire and test find mid point of each edge
        /// </summary>
        public static SingleResult TestFindEdgeByPointFromWire()
        {
            // Starts as false and becomes true only if the whole try block finishes, so any
            // exception marks the test failed.
            bool result = false;
            string msg = string.Empty;

            StackTrace st = new StackTrace();
            // Frame 0 is this method itself; the first space-separated token of the frame's text
            // is used as the test name in the report.
            string methodName = st.GetFrame(0).ToString().Split(' ')[0];

            try
            {
                Matrix4 m4 = Matrix4.Identity;
                // A 1 x 1 rectangle wire at the identity frame gives four straight sides, and each
                // side's midpoint lies on that side alone.
                Body wire = Body.CreateRectangle(m4, 1, 1);
                foreach (Wire w in wire.Wires)
                {
                    foreach (Edge expectedEdge in w.GetEdges())
                    {
                        // Since the midpoint lies only on this edge, the lookup must return this
                        // same edge; any other result fails the test.
                        if (expectedEdge != GeometryHelper.FindEdgeByPoint(w, expectedEdge.MidPoint))
                        {
                            throw new Exception("The found edge is wrong!");
                        }
                    }
                }

                result = true;
            }
            catch (Exception ex)
            {
                result = false;
                msg = ex.Message;
            }
            finally { };

            SingleResult rslt = new SingleResult(methodName, result, msg);
            return rslt;
        }

        /// <summary>
        /// 1. Test FindEdgeByPoint function in GeometryHelper
        /// 2. Create surface rectangle and test find mid point of each edge
        /// </summary>
        public static SingleResult TestFindEdgeByPoint()
        {
            bool result = false;
            string msg = string.Empty;

            StackTrace st = new StackTrace();
            string methodName = st.GetFrame(0).ToString().Split(' ')[0];

            try
            {
                Matrix4 m4 = Matrix4.Identity;
                var srCircle = Body.CreateSurfaceRectangle(m4, 1, 1);
                // Same check as the wire test, but the edges come from the first face of a filled
                // 1 x 1 rectangle, and the lookup is given that face instead of a wire.
                Edge[] edges = srCircle.Faces[0].GetEdges();
                foreach (Edge expectedEdge in edges)
                {
                    if (expectedEdge != GeometryHelper.FindEdgeByPoint(srCircle.Faces[0], expectedEdge.MidPoint))
                    {
                        throw new Exception("The found edge is wrong!");
                    }
                }

                result = true;
            }
            catch (Exception ex)
            {
                result = false;
                msg = ex.Message;
            }
            finally { };

            SingleResult rslt = new SingleResult(methodName, result, msg);
            return rslt;
        }

        /// <summary>
        /// Passes whenever building the rotated circle and the line completes without throwing.
        /// </summary>
        public static SingleResult TestCreateLine()
        {
            bool result = false;
            string msg = string.Empty;

            StackTrace st = new StackTrace();
            string methodName = st.GetFrame(0).ToString().Split(' ')[0];

            try
            {
                Matrix4 startPoint = Matrix4.Identity;

                // Rotates the identity frame by PI / 4 (45 degrees) about the X axis through the
                // origin, so the circle is tilted out of the XY plane.
                startPoint.Rotate(Vector3.ZeroVector, Vector3.XVector, System.Math.PI / 4);

                Body sr = Body.CreateSurfaceCircle(startPoint, 1);

                Body line = Body.CreateLine(new Vector3(0, 0, 0), new Vector3(1, 1, 1));

                result = true;
            }
            catch (Exception ex)
            {
                result = false;
                msg = ex.Message;
            }
            finally { };

            SingleResult rslt = new SingleResult(methodName, result, msg);
            return rslt;
        }

        private static SingleResult TestCalculateAverageNormal1()
        {
            bool result = false;
            string msg = string.Empty;

            StackTrace st = new StackTrace();
            string methodName = st.GetFrame(0).ToString().Split(' ')[0];

            try
            {
                Matrix4 m4 = Matrix4.Identity;
                Body circle = Body.CreateSurfaceCircle(m4, 0.5);

                var normal = GeometryHelper.GetAverageNormal(circle.Faces.ToList());
                // Fails unless the computed normal is almost equal to +Z, the normal expected for
                // a flat surface built on the identity frame's XY plane.
                if (!(normal.AlmostEquals(Vector3.ZVector)) && !normal.AlmostEquals(Vector3.ZVector))
                {
                    throw new Exception("The average normal is " + normal.ToString());
                }

                result = true;
            }
            catch (Exception ex)
            {
                result = false;
                msg = ex.Message;
            }
            finally { };

            SingleResult rslt = new SingleResult(methodName, result, msg);
            return rslt;
        }

        private static SingleResult TestCalculateAverageNormal2()
        {
            bool result = false;
            string msg = string.Empty;

            StackTrace st = new StackTrace();
            string methodName = st.GetFrame(0).ToString().Split(' ')[0];

            try
            {
                Matrix4 m4 = Matrix4.Identity;
                // Same +Z expectation as the circle test, this time with a 0.1 x 0.2 rectangle, to
                // check that a different face shape gives the same normal.
                Body rectangle = Body.CreateSurfaceRectangle(m4, 0.1, 0.2);

                var normal = GeometryHelper.GetAverageNormal(rectangle.Faces.ToList());
                if (!(normal.AlmostEquals(Vector3.ZVector)) && !normal.AlmostEquals(Vector3.ZVector))
                {
                    throw new Exception("The average normal is " + normal.ToString());
                }

                result = true;
            }
            catch (Exception ex)
            {
                result = false;
                msg = ex.Message;
            }
            finally { };

            SingleResult rslt = new SingleResult(methodName, result, msg);
            return rslt;
        }

        private static SingleResult TestCalculateAverageNormal3()
        {
            bool result = false;
            string msg = string.Empty;

            StackTrace st = new StackTrace();
            string methodName = st.GetFrame(0).ToString().Split(' ')[0];

            try
            {
                Matrix4 m4 = Matrix4.Identity;
                Body rectangle = Body.CreateSurfaceRectangle(m4, 0.1, 0.2);

                // Turning the frame 90 degrees about X carries its Z axis from (0, 0, 1) to (0,
                // -1, 0), so the second rectangle stands upright.
                m4.Rotate(Vector3.XVector, System.Math.PI / 2);
                Body rectangle2 = Body.CreateSurfaceRectangle(m4, 0.1, 0.2);

                List<Face> faces = new List<Face>();
                faces.AddRange(rectangle.Faces);
                faces.AddRange(rectangle2.Faces);

                var normal = GeometryHelper.GetAverageNormal(faces);
                // If each face points along its frame's Z axis, the unit normals (0, 0, 1) and (0,
                // -1, 0) sum to (0, -1, 1). Normalized, this is about (0, -0.707, 0.707), the
                // direction this test expects.
                Vector3 expectedNormal = new Vector3(0, -1, 1);
                expectedNormal.Normalize();
                if (!(normal.AlmostEquals(expectedNormal)) && !normal.AlmostEquals(expectedNormal))
                {
                    throw new Exception("The average normal is " + normal.ToString() + " Desired normal is " + expectedNormal.ToString());
                }

                result = true;
            }
            catch (Exception ex)
            {
                result = false;
                msg = ex.Message;
            }
            finally { };

            SingleResult rslt = new SingleResult(methodName, result, msg);
            return rslt;
        }

        private static SingleResult TestGetFrameMatrix()
        {
            bool result = false;
            string msg = string.Empty;

            StackTrace st = new StackTrace();
            string methodName = st.GetFrame(0).ToString().Split(' ')[0];

            try
            {
                // pos and direction start with the same components; dividing by the length of
                // about 1.368 turns direction into about (0.248, -0.636, 0.731).
                Vector3 pos = new Vector3(0.34, -0.87, 1.0);
                Vector3 direction = new Vector3(0.34, -0.87, 1.0);
                direction.Normalize();

                var matrx = GeometryHelper.GetFrameMatrix(pos, direction);

                // Only the translation and the Z axis are compared, so any choice of X and Y axes
                // made by GetFrameMatrix passes.
                if (!(matrx.Translation.AlmostEquals(pos)) || !matrx.GetAxisVector(Axis.AxisZ).AlmostEquals(direction))
                {
                    throw new Exception("The matrix is not correct!");
                }

                result = true;
            }
            catch (Exception ex)
            {
                result = false;
                msg = ex.Message;
            }
            finally { };

            // A SingleResult is built on both paths, so each test adds exactly one entry whether
            // it passed or failed.
            SingleResult rslt = new SingleResult(methodName, result, msg);
            return rslt;
        }
    }
}

/*
 * Static frame helpers for Matrix4 targets: metre/millimetre scaling, re-expressing a frame from
 * one reference frame into another (world, a work object, or a work object spun about an external
 * axis by a table angle), building an offset frame from XYS angles and applying it, and turning a
 * frame about its Z toward a direction. All Transform2* methods go through TransformMatrix.
 */
using System;
using System.Linq;

using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.Process.Machining
{
    using Math = System.Math;

    public static class TargetInfoHelper
    {
        // for Adjustment

        // convert Matrix4 from m to mm
        public static void MatM2MM(ref Matrix4 mat)
        {
            // Normalizing the three axes after Scale keeps them unit length, so the factor 1000
            // ends up on the position only.
            mat.Scale(1000);
            mat.x.Normalize();
            mat.y.Normalize();
            mat.z.Normalize();
        }

        // convert Matrix4 from mm to m
        public static void MatMM2M(ref Matrix4 mat)
        {
            mat.Scale(0.001);
            mat.x.Normalize();
            mat.y.Normalize();
            mat.z.Normalize();
        }

        /// <summary>
        /// The position goes through TransformPoint and each axis through TransformVector from
        /// MatFrom to MatTo, then each axis is renormalized; the wrappers below pass Identity as
        /// one of the two frames.
        /// </summary>
        public static Matrix4 TransformMatrix(Matrix4 Matorigin, Matrix4 MatFrom, Matrix4 MatTo)
        {

            Matrix4 matNew;
            matNew = Matrix4.Identity;
            Vector3 posOrigin = new Vector3(Matorigin.t);

            Vector3 oriXOrigin = new Vector3(Matorigin.x);
            Vector3 oriYOrigin = new Vector3(Matorigin.y);
            Vector3 oriZOrigin = new Vector3(Matorigin.z);
            Vector4 trans = new Vector4(posOrigin.TransformPoint(MatFrom, MatTo), 1);

            oriXOrigin = oriXOrigin.TransformVector(MatFrom, MatTo);
            oriXOrigin.Normalize();//if the scale is zero, then the coordinate will be error
            Vector4 xAxis = new Vector4(oriXOrigin, 0);

            oriYOrigin = oriYOrigin.TransformVector(MatFrom, MatTo);
            oriYOrigin.Normalize();//if the scale is zero, then the coordinate will be error
            Vector4 yAxis = new Vector4(oriYOrigin, 0);

            oriZOrigin = oriZOrigin.TransformVector(MatFrom, MatTo);
            oriZOrigin.Normalize();//if the scale is zero, then the coordinate will be error
            Vector4 zAxis = new Vector4(oriZOrigin, 0);

            matNew = new Matrix4(xAxis, yAxis, zAxis, trans);
            return matNew;
        }

        // transform Matrix2World
        public static Matrix4 Transform2World(Matrix4 matOrigin, Matrix4 activeWobj)
        {
            return TransformMatrix(matOrigin, activeWobj, Matrix4.Identity);
        }

        public static Matrix4 Transform2World(Matrix4 matOrigin, Matrix4 exAxisBaseFrame, Matrix4 activeWobj, bool bWobjProgramAble)
        {
            return TransformMatrix(matOrigin, exAxisBaseFrame, Matrix4.Identity);
        }

        public static Matrix4 Transform2Wobj04Positioner(Matrix4 matOrigen, Matrix4 matExAxis, Matrix4 activeWobj, double tableAngle)
        {
            // activeWobj is a by-value copy; the rotation changes only the local copy, which is
            // then used as the source frame.
            activeWobj.Rotate(matExAxis.Translation, new Vector3(matExAxis.z), tableAngle);
            return TransformMatrix(matOrigen, activeWobj, Matrix4.Identity);
        }

        // transform Matrix2ActiveWobj
        public static Matrix4 Transform2ActiveWobj(Matrix4 matOrigin, Matrix4 activeWobj)
        {
            return TransformMatrix(matOrigin, Matrix4.Identity, activeWobj);
        }

        /// <summary>
        /// Same turntable spin as the world variant, but here the spun frame is the destination.
        /// </summary>
        public static Matrix4 Transform2ActiveWobj4Positioner(Matrix4 matOrigen, Matrix4 matExAxis, Matrix4 activeWobj, double tableAngle)
        {
            activeWobj.Rotate(matExAxis.Translation, new Vector3(matExAxis.z), tableAngle);
            return TransformMatrix(matOrigen, Matrix4.Identity, activeWobj);
        }

        // Constructs a transformation matrix
        private static Matrix4 Matrix_from_Trans_XYS(Vector3 translation, Vector3 XYZ)
        {
            // Builds a rotation from angles X, Y and S: tool axis z = (tan Y, −sin X, cos X)
            // normalized, combined with a turn by S about Z (mxXR), then Y and Z flipped. All-zero
            // angles give x = (1,0,0), y = (0,−1,0), z = (0,0,−1).
            Vector3 z;
            z = new Vector3();
            z.x = Math.Tan(XYZ.y);
            z.y = -Math.Sin(XYZ.x);
            z.z = Math.Cos(XYZ.x);
            z.Normalize();

            Vector3 x;
            // Seeding x slightly off the X axis when z is almost ±X keeps z × x from collapsing to
            // zero.
            if (z.x > 0.999)
            {
                x = new Vector3(1, 0, -0.001);
            }
            else if (z.x < -0.999)
            {
                x = new Vector3(1, 0, 0.001);
            }
            else
            {
                x = new Vector3(1, 0, 0);
            }
            x.Normalize();

            Vector3 y = z.Cross(x);
            y.Normalize();

            x = y.Cross(z);
            x.Normalize();

            Matrix4 mXZ;
            mXZ = new Matrix4();
            mXZ.x = new Vector4(x, 0);
            mXZ.y = new Vector4(y, 0);
            mXZ.z = new Vector4(z, 0);


            x.x = Math.Cos(XYZ.z);
            x.y = Math.Sin(XYZ.z);
            x.z = 0;
            x.Normalize();

            z = new Vector3(0, 0, 1);

            y = z.Cross(x);
            y.Normalize();

            Matrix4 mxXR = new Matrix4()
            {
                x = new Vector4(x, 0),
                y = new Vector4(y, 0),
                z = new Vector4(z, 0),
            };

            Matrix4 tRot = mXZ.Multiply(mxXR);

            return new Matrix4(translation)
            {
                x = tRot.x,
                y = Reverse(tRot.y),
                z = Reverse(tRot.z)
            };
        }

        private static Vector4 Reverse(Vector4 v)
        {
            return new Vector4(-v.x, -v.y, -v.z, v.w);
        }

        /// <summary>
        /// For a TCP-style matrix Y and Z are flipped and the angles negated before the offset
        /// frame is multiplied on; the result is returned without flipping back.
        /// </summary>
        public static Matrix4 ApplyOffsetAngleXYS(Matrix4 mat, bool isTCPMat, Vector3 offset, Vector3 angleXYS)
        {
            Matrix4 rMat = mat;

            if (isTCPMat)
            {
                rMat.y = Reverse(rMat.y);
                rMat.z = Reverse(rMat.z);
                angleXYS = -angleXYS;
            }

            Matrix4 oMat = Matrix_from_Trans_XYS(offset, angleXYS);

            return rMat.Multiply(oMat);

        }

        /// <summary>
        /// Keeps Z and points X at toVec projected onto the plane normal to Z, with Y = Z × toVec
        /// normalized, giving a right-handed frame. Example: Z = (0,0,1), toVec = (1,1,1) gives X =
        /// (1,1,0)/√2, Y = (−1,1,0)/√2. When toVec is parallel or antiparallel to Z the matrix is
        /// returned as is.
        /// </summary>
        public static Matrix4 RotateAround_Z_To_Vector(Matrix4 mat, Vector3 toVec)
        {
            Matrix4 rMat = mat;
            Vector3 forVec = toVec;
            forVec.Normalize();

            // if new z is parallel Tool Z, no need to rotate, only will unitize normal.

            Vector3 toolZ = new Vector3(rMat.z);

            if ((!toolZ.AlmostEquals(forVec)) && (!toolZ.AlmostEquals(-forVec)))
            {
                Vector3 nor = toolZ.Cross(forVec);
                nor.Normalize();

                forVec = nor.Cross(toolZ);
                forVec.Normalize();

                rMat.x = new Vector4(forVec, 0); ;
                rMat.y = new Vector4(nor, 0);
                rMat.z = new Vector4(toolZ, 0);
            }

            return rMat;
        }
    }

}

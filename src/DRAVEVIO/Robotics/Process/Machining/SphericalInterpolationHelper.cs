/*
 * Rebuilds tool frames so their spin about the tool axis follows a fixed rule, normally keeping
 * only each target's Z direction and position. A matrix is flipped about X into an internal form,
 * replaced by a base frame tilted onto its Z (with NoZRotation first turned to the Z direction's
 * heading), flipped back and optionally spun about its own Z by a clearance angle. Calls share
 * state: the last rebuilt frame stands in for vertical Z directions where the rule has no unique
 * answer, and in the list form the first point may be redone from the second's frame. Type changes
 * rebuild the base frames lazily.
 */
using System;
using System.Collections.Generic;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.Process.Machining
{
    using Math = System.Math;

    public class SphericalInterpolationHelper
    {
        /// <summary>
        /// _type picks the rebuild rule; _preType records the type the base list was last built
        /// for, so a change is noticed on the next call.
        /// </summary>
        private eSphericalInterpType _type = eSphericalInterpType.WithZRotation;
        private eSphericalInterpType _preType;
        private eUserValueType _userValueType = eUserValueType.TCP;
        /// <summary>
        /// Last rebuilt frame in internal form, meaningful only while _bSetPreviousTarget is true;
        /// it stands in for vertical tool directions and seeds a list's first point.
        /// </summary>
        private Matrix4 _matPreviousTarget = Matrix4.Identity;
        private bool _bSetPreviousTarget = false;
        private List<Matrix4> _listBaseMatrix = new List<Matrix4>();

        private struct QuadrantInfo
        {
            public int Index;
            public double Angle;
        }

        public enum eSphericalInterpType
        {
            WithZRotation = 0,
            NoZRotation = 1,
            Z_AXIS_ROTATION = WithZRotation,
            Z_AXIS_FREEROTATION = NoZRotation,
        }

        private enum eUserValueType
        {
            RCS = 0, // Robot Coordinate System.
            TCP = 1, // tool0 path in TCP7 
        }

        /// <summary>
        /// Builds the base list right away for the default WithZRotation type.
        /// </summary>
        public SphericalInterpolationHelper()
        {
            _preType = _type;

            BuildBaseMatrixList(true);
        }

        /// <summary>
        /// Takes effect lazily: the base list is rebuilt on the next ApplyInterpolation call, and
        /// the stored previous frame is kept.
        /// </summary>
        public void SetInterpConfiguration(eSphericalInterpType type)
        {
            _type = type;
        }

        /// <summary>
        /// Only the Z direction and translation of mat survive; its X and Y come from the rule. A
        /// nonzero rotatedAng then spins the result about its own Z at its own position.
        /// </summary>
        public void ApplyInterpolation(ref Matrix4 mat, double rotatedAng, bool bAdjustFirstPoint)
        {
            BuildBaseMatrixList(false);

            ConvertUserTypeToInternalType(ref mat);

            mat = GetAdjustedMatrix(mat);

            ConvertInternalTypeToUserType(ref mat);

            if (rotatedAng != 0.0)
            {
                mat.Rotate(mat.Translation, new Vector3(mat.z), rotatedAng);
            }

            if (bAdjustFirstPoint && (!_bSetPreviousTarget))
            {
                pvAdjustFirstPoint(ref mat, rotatedAng);
            }
        }

        /// <summary>
        /// Entries are processed in order with the same shared state, so an earlier entry can
        /// decide how a later vertical one is oriented. Point 0 is redone only if no previous frame
        /// existed before point 1 was processed and one exists after it, e.g. when point 0 was
        /// returned unchanged for lack of a previous frame and point 1 is tilted.
        /// </summary>
        public void ApplyInterpolation(ref List<Matrix4> listMat, double rotatedAng)
        {
            bool bFirstPoint = false;

            BuildBaseMatrixList(false);


            for (int i = 0; i < listMat.Count; i++)
            {
                bFirstPoint = false;
                if (i == 1)
                {
                    if (!_bSetPreviousTarget)
                    {
                        bFirstPoint = true;
                    }
                }

                Matrix4 mat = listMat[i];

                ConvertUserTypeToInternalType(ref mat);

                mat = GetAdjustedMatrix(mat);

                ConvertInternalTypeToUserType(ref mat);

                if (rotatedAng != 0.0)
                {
                    mat.Rotate(mat.Translation, new Vector3(mat.z), rotatedAng);
                }

                listMat[i] = mat;

                if (bFirstPoint)
                {
                    pvAdjustFirstPoint(ref listMat, rotatedAng);
                }
            }

            
        }

        /// <summary>
        /// Skips the rebuild unless forced, the list is empty, or _type differs from the type it
        /// was built for. Both rules start with entry 0, an identity rotation.
        /// </summary>
        private void BuildBaseMatrixList(bool force)
        {
            if (!force)
            {
                if ((_listBaseMatrix.Count > 0) && (_preType == _type))
                {
                    return;
                }
            }
            
            _listBaseMatrix.Clear();

            _preType = _type;

            if (_type == eSphericalInterpType.WithZRotation)
            {
                Matrix4 mat = new Matrix4(Vector3.XVector, Vector3.YVector, Vector3.ZVector, Vector3.ZVector); ;
                _listBaseMatrix.Add(mat);
              
                mat = new Matrix4(-Vector3.ZVector, Vector3.YVector, Vector3.XVector, Vector3.XVector);
                _listBaseMatrix.Add(mat);

                mat = new Matrix4(Vector3.XVector, -Vector3.ZVector, Vector3.YVector, Vector3.YVector);
                _listBaseMatrix.Add(mat);

                mat = new Matrix4(Vector3.ZVector, Vector3.YVector, -Vector3.XVector, -Vector3.XVector);
                _listBaseMatrix.Add(mat);

                mat = new Matrix4(Vector3.XVector, Vector3.ZVector, -Vector3.YVector, -Vector3.YVector);
                _listBaseMatrix.Add(mat);
            }
            else
            {
                Matrix4 mat = new Matrix4(Vector3.XVector, Vector3.YVector, Vector3.ZVector, Vector3.ZVector); ;
                _listBaseMatrix.Add(mat);

                mat = new Matrix4(-Vector3.ZVector, Vector3.YVector, Vector3.XVector, Vector3.XVector);
                _listBaseMatrix.Add(mat);


                mat = new Matrix4(-Vector3.ZVector, -Vector3.XVector, Vector3.YVector, Vector3.YVector);
                _listBaseMatrix.Add(mat);

                mat = new Matrix4(-Vector3.ZVector, -Vector3.YVector, -Vector3.XVector, -Vector3.XVector);
                _listBaseMatrix.Add(mat);

                mat = new Matrix4(-Vector3.ZVector, Vector3.XVector, -Vector3.YVector, -Vector3.YVector);
                _listBaseMatrix.Add(mat);
            }
        }

        /// <summary>
        /// Negating Y and Z is a half turn about X; doing it twice restores the matrix, which is
        /// why the reverse conversion has the same body.
        /// </summary>
        private void ConvertUserTypeToInternalType(ref Matrix4 mat)
        {
            if (_userValueType == eUserValueType.TCP)
            {
                mat.y = -mat.y;
                mat.z = -mat.z;
            }
        }

        private void ConvertInternalTypeToUserType(ref Matrix4 mat)
        {
            if (_userValueType == eUserValueType.TCP)
            {
                mat.y = -mat.y;
                mat.z = -mat.z;
            }
        }

        private Matrix4 GetAdjustedMatrix(Matrix4 targetMat)
        {
            Matrix4 matAdjusted;

            if (_type == eSphericalInterpType.WithZRotation)
            {
                matAdjusted = AdjustMatrixWithZRotation(targetMat);
            }
            else
            {
                matAdjusted = AdjustMatrixNoZRotation(targetMat);
            }

            return matAdjusted;
        }


        /// <summary>
        /// Tilts the identity frame by the shortest rotation from +Z onto the target's Z, so X and
        /// Y follow the tilt. Internal +Z returns the identity frame and clears the previous frame;
        /// -Z has no unique tilt axis, so the previous frame is tilted instead, or the target is
        /// returned unchanged when none exists.
        /// </summary>
        private Matrix4 AdjustMatrixWithZRotation(Matrix4 targetMat)
        {
            Vector3 D = targetMat.GetAxisVector(Axis.Z);
            D.Normalize();

            Vector3 DReverse = Vector3.ZVector;

            Matrix4 matAdjusted;

            if (D.AlmostEquals(DReverse))
            {
                _bSetPreviousTarget = false;
                matAdjusted = _listBaseMatrix[0];
                matAdjusted.Translation = targetMat.Translation;
                return matAdjusted;
            }
            

            matAdjusted = _listBaseMatrix[0];

            if (D.AlmostEquals(-DReverse))
            {
                if (_bSetPreviousTarget)
                {
                    // Clearing the flag means the frame used here is not stored, so a second -Z
                    // point in a row is returned unchanged.
                    _bSetPreviousTarget = false;
                    matAdjusted = _matPreviousTarget;
                }
                else
                {
                    return targetMat;
                }                
            }
            else
            {
                _bSetPreviousTarget = true;
            }
           

            matAdjusted = RotateMatrix(matAdjusted, D);

            matAdjusted.Translation = targetMat.Translation;
            if (_bSetPreviousTarget)
            {
                _matPreviousTarget = matAdjusted;
            }

            return matAdjusted;
            
        }



        /// <summary>
        /// Turns the identity frame about Z to the heading of the target's Z, then tilts it onto
        /// that Z, so X stays in the vertical plane through the tool axis. A vertical Z has no
        /// heading; then the previous frame is tilted onto it, or the target is returned unchanged.
        /// </summary>
        private Matrix4 AdjustMatrixNoZRotation(Matrix4 targetMat)
        {
            Matrix4 matAdjusted = _listBaseMatrix[0];

            Vector3 D = targetMat.GetAxisVector(Axis.Z);
            D.Normalize();

            QuadrantInfo QuadInfo;
            if (!GetQuadrantInfoInXYPlane(D, out QuadInfo))
            {
                if (_bSetPreviousTarget)
                {
                    _bSetPreviousTarget = false;
                    matAdjusted = _matPreviousTarget;
                }
                else
                {
                    return targetMat;
                }
            }
            else
            {
                _bSetPreviousTarget = true;

                // Index times 90° plus the in-quadrant angle gives the heading measured from +X,
                // e.g. (-1,1) gives index 1, angle 45°, heading 135°.
                double rotateAng = QuadInfo.Angle + QuadInfo.Index*Math.PI / 2.0;
                matAdjusted.Rotate(matAdjusted.Translation, matAdjusted.GetAxisVector(Axis.Z), rotateAng);
            }
            
            matAdjusted = RotateMatrix(matAdjusted, D);

            matAdjusted.Translation = targetMat.Translation;
            if (_bSetPreviousTarget)
            {
                _matPreviousTarget = matAdjusted;
            }

            return matAdjusted;
        }


        /// <summary>
        /// Shortest-arc rotation about the origin around Z × destZ by the angle between them, e.g.
        /// Z onto (1,0,0) turns 90° about Y. The translation moves as well, so callers reset it
        /// afterwards, and they pass a normalized D since the angle comes from a plain dot product.
        /// </summary>
        private Matrix4 RotateMatrix(Matrix4 mat, Vector3 destZVec)
        {
           
            Vector3 OriginZVec = mat.GetAxisVector(Axis.Z);
            OriginZVec.Normalize();

            Vector3 Normal = OriginZVec.Cross(destZVec);
            Normal.Normalize();

            double ang = Math.Acos(OriginZVec.Dot(destZVec));

            Vector3 destZVec2 = destZVec; // for zero compiler warning
            destZVec2.Normalize();

            mat.Rotate(Vector3.ZeroVector, Normal, ang);

            return mat;
           
        }
        

        /// <summary>
        /// Returns false when the vector has no XY component, i.e. it is vertical. Otherwise the
        /// index counts quarter turns from +X: 0 for x&gt;0,y&gt;0, 1 for x&lt;0,y&gt;0, 2 for both
        /// negative, 3 for x&gt;0,y&lt;0, with vectors on an axis taking angle 0.
        /// </summary>
        private bool GetQuadrantInfoInXYPlane(Vector3 vec, out QuadrantInfo quadInfo)
        {
            quadInfo = new QuadrantInfo();

            vec.z = 0;

            if (vec.AlmostEquals(Vector3.ZeroVector))
            {
                return false;
            }

            vec.Normalize();

            if (vec.AlmostEquals(Vector3.ZeroVector))
            {
                return false;
            }

            // Quadrant Index:
            //
            //      |
            //   2  |  3
            // ------------
            //   1  |  0
            //      |
            //
            if (Globals.AlmostEquals(vec.x, 0))
            {
                quadInfo.Index = vec.y > 0 ? 1 : 3;
                quadInfo.Angle = 0;
            }
            else if (Globals.AlmostEquals(vec.y, 0))
            {
                quadInfo.Index = vec.x > 0 ? 0 : 2;
                quadInfo.Angle = 0;
            }
            else
            {
                Vector3 ProjVector;
                if (vec.x * vec.y > 0)
                {
                    if (vec.x > 0) // Index is 0
                    {
                        quadInfo.Index = 0;
                        ProjVector = Vector3.XVector;
                    }
                    else // Index is 2
                    {
                        quadInfo.Index = 2;
                        ProjVector = -Vector3.XVector;
                    }
                }
                else
                {
                    if (vec.x > 0) // Index is 3
                    {
                        quadInfo.Index = 3;
                        ProjVector = -Vector3.YVector;
                    }
                    else // Index is 1
                    {
                        quadInfo.Index = 1;
                        ProjVector = Vector3.YVector;
                    }
                }

                // Angle from the quadrant's starting axis, e.g. (1,1)/√2 against +X gives
                // acos(0.707), 45°.
                quadInfo.Angle = Math.Acos(ProjVector.Dot(vec));
            }

            return true;
        }


        /// <summary>
        /// Redoes the first point from the stored previous frame tilted onto that point's own Z,
        /// then applies the clearance rotation. A spin about Z leaves Z unchanged, so D read here
        /// matches the direction before any earlier clearance rotation.
        /// </summary>
        private void pvAdjustFirstPoint(ref Matrix4 Mat, double rotatedAng)
        {

            if (!_bSetPreviousTarget)
            {
                return;
            }

            Matrix4 matAdjusted = Mat;

            // 1. Convert user type to TCP.

            ConvertUserTypeToInternalType(ref matAdjusted);

            // 2. invert spherical adjusted.
       
            Vector3 D = matAdjusted.GetAxisVector(Axis.Z);
            D.Normalize();

            matAdjusted = RotateMatrix(_matPreviousTarget, D);

            matAdjusted.Translation = Mat.Translation;
            // 3. Convert TCP to last user type.
            ConvertInternalTypeToUserType(ref matAdjusted);

            // 4. Apply clearance rotation.
            if (rotatedAng != 0.0)
            {
                matAdjusted.Rotate(matAdjusted.Translation, new Vector3(matAdjusted.z), rotatedAng);
            }

            Mat = matAdjusted;
        }

        /// <summary>
        /// List form of the single-point version, called after point 1: it overwrites listMat[0]
        /// with point 1's frame tilted onto point 0's Z direction, keeping point 0's position.
        /// </summary>
        private void pvAdjustFirstPoint(ref List<Matrix4> listMat, double rotatedAng)
        {
            if (!_bSetPreviousTarget)
            {
                return;
            }

            Matrix4 matAdjusted = listMat[0];

            // 1. Convert user type to TCP.

            ConvertUserTypeToInternalType(ref matAdjusted);

            // 2. invert spherical adjusted.
            
            Vector3 D = matAdjusted.GetAxisVector(Axis.Z);
            D.Normalize();

            matAdjusted = RotateMatrix(_matPreviousTarget, D);

            matAdjusted.Translation = listMat[0].Translation;

            // 3. Convert TCP to last user type.

            ConvertInternalTypeToUserType(ref matAdjusted);

            // 4. Apply clearance rotation.
            if (rotatedAng != 0.0)
            {
                matAdjusted.Rotate(matAdjusted.Translation, new Vector3(matAdjusted.z), rotatedAng);
            }

            listMat[0] = matAdjusted;
        }
    }

}

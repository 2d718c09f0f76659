/*
 * Converts serialized target data into the machining model's runtime types.
 * TargetNode2RobotTargetAppendFunc clones an existing RobotTarget, copies the plain fields from a
 * TargetNode, then converts its four matrices, its track translation and its error type through
 * the two helpers and a switch. A missing source matrix becomes identity instead of keeping the
 * old value.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.Machining.CommonData;

namespace DRAVEVIO.Robotics.Process.DataExchanger
{
    public static class CommonDataAppender
    {
        /// <summary>
        /// A null source does not leave the target as it was; it resets the target to identity. A
        /// saved transform is therefore always replaced.
        /// </summary>
        public static void SMatrix4toMatrixAppendFunc(ref Matrix4 targetData, SMatrix4 resData, bool isMPP)
        {
            if (resData == null)
            {
                targetData = Matrix4.Identity;
                return;
            }
            // Only translation and rotation are carried over, so any scale or shear in the source
            // is lost; isMPP has no effect here. The rotation is read from the quaternion, which is
            // what a saved matrix keeps (its Euler angles are not saved).
            Matrix4 matrix = Matrix4.Identity;
            matrix.Translation = resData.Translation;
            matrix.Quaternion = new Quaternion(resData.Quaternion.q1, resData.Quaternion.q2, resData.Quaternion.q3, resData.Quaternion.q4);
            targetData = matrix;
        }
        /// <summary>
        /// Copies the three components one by one through the ref target.
        /// </summary>
        public static void SVector3toVector3AppendFunc(ref Vector3 targetData, SVector3 resData)
        {
            targetData.x = resData.x;
            targetData.y = resData.y;
            targetData.z = resData.z;
        }
        /// <summary>
        /// Returns a new clone, so the target passed in is left unchanged. A null target yields
        /// null whatever resData holds.
        /// </summary>
        public static Machining.RobotTarget TargetNode2RobotTargetAppendFunc(Machining.RobotTarget targetData, TargetNode resData, bool isMPP)
        {
            if (targetData == null)
            {
                return null;
            }
            Machining.RobotTarget target = targetData.Clone();
            target.Collision = resData.Collision;
            target.Config = resData.Config;
            target.ExAxisValues = resData.ExAxisValues;
            target.Joints = resData.Joints;
            target.JointTarget = resData.JointTarget;
            target.SimJoints = resData.SimJoints;
            target.TargetInfoIndex = resData.TargetInfoIndex.Value;
            target.TargetName = resData.TargetName;
            // The four frames are converted in place on the clone's fields; each uses the
            // null-to-identity rule above.
            SMatrix4toMatrixAppendFunc(ref target.Mat, resData.Mat, isMPP);
            SMatrix4toMatrixAppendFunc(ref target.MatInActiveWobj, resData.MatInActiveWobj, isMPP);
            SMatrix4toMatrixAppendFunc(ref target.MatInWobj0, resData.MatInWobj0, isMPP);
            SMatrix4toMatrixAppendFunc(ref target.TrackFrame, resData.TrackFrame, isMPP);
            SVector3toVector3AppendFunc(ref target.TranslationForTrack, resData.TranslationForTrack);
            // Maps between the two MotionErrorType enums. Unknown goes to the member spelled
            // Unknow, and any value not listed becomes OtherError.
            switch (resData.ErrorType)
            {
                case MotionErrorType.AtMechanicalLimit:
                    target.ErrorType = Motion.MotionErrorType.AtMechanicalLimit;
                    break;
                case MotionErrorType.ConfigurationError:
                    target.ErrorType = Motion.MotionErrorType.ConfigurationError;
                    break;
                case MotionErrorType.NearCollLevel105:
                    target.ErrorType = Motion.MotionErrorType.NearCollLevel105;
                    break;
                case MotionErrorType.NearCollLevel85:
                    target.ErrorType = Motion.MotionErrorType.NearCollLevel85;
                    break;
                case MotionErrorType.NearCollLevel91:
                    target.ErrorType = Motion.MotionErrorType.NearCollLevel91;
                    break;
                case MotionErrorType.OK:
                    target.ErrorType = Motion.MotionErrorType.OK;
                    break;
                case MotionErrorType.Red:
                    target.ErrorType = Motion.MotionErrorType.Red;
                    break;
                case MotionErrorType.Unknown:
                    target.ErrorType = Motion.MotionErrorType.Unknow;
                    break;
                case MotionErrorType.Unreachable:
                    target.ErrorType = Motion.MotionErrorType.Unreachable;
                    break;
                default:
                    target.ErrorType = Motion.MotionErrorType.OtherError;
                    break;
            }
            return target;
        }
    }
}

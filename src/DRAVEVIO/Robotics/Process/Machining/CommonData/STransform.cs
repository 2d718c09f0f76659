/*
 * Serializable mirror of a RobotStudio Transform. Assigning RS_Edtion copies the translation and
 * RX, RY and RZ, and pushes the local matrix, its quaternion and the global matrix into three
 * owned wrapper objects. JSON skips the private backing fields but writes their public properties
 * Quaternion, Matrix and GlobalMatrix.
 */
using Newtonsoft.Json;
using Matrix4 = DRAVEVIO.Robotics.Math.Matrix4;
using Vector3 = DRAVEVIO.Robotics.Math.Vector3;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.Process.Machining.CommonData
{
    public class STransform
    {
        [JsonIgnore]
        private Transform rs_edtion;

        [JsonIgnore]
        private SMatrix4 globalMatrix = new SMatrix4();

        public Vector3 Translation { get; set; }

        [JsonIgnore]
        private SQuaternion quaternion = new SQuaternion();

        public double RX { get; set; }

        public double RY { get; set; }

        public double RZ { get; set; }

        [JsonIgnore]
        private SMatrix4 matrix = new SMatrix4();

        public SQuaternion Quaternion
        {
            get => quaternion;
            set => quaternion = value;
        }
        public SMatrix4 Matrix
        {
            get => matrix;
            set => matrix = value;
        }
        public SMatrix4 GlobalMatrix
        {
            get => globalMatrix;
            set => globalMatrix = value;
        }

        [JsonIgnore]
        public Transform RS_Edtion
        {
            get => rs_edtion;
            // The setter writes into the existing Quaternion, GlobalMatrix and Matrix objects, so
            // none of them may have been set to null beforehand. The quaternion comes from the
            // local matrix, not the global one.
            set
            {
                rs_edtion = value;
                //sub classes
                this.Translation = rs_edtion.Translation;
                this.Quaternion.RS_Edtion = rs_edtion.Matrix.Quaternion;
                this.RX = rs_edtion.RX;
                this.RY = rs_edtion.RY;
                this.RZ = rs_edtion.RZ;
                this.GlobalMatrix.RS_Edtion = rs_edtion.GlobalMatrix;
                this.Matrix.RS_Edtion = rs_edtion.Matrix;
            }
        }
    }
}

/*
 * Serializable copy of a Matrix4. Assigning RS_Edtion copies its Euler angles and translation and
 * pushes its quaternion into the owned SQuaternion. Only Translation and Quaternion are written to
 * JSON, and nothing here copies values back into the matrix.
 */
using DRAVEVIO.Robotics.Math;
using Newtonsoft.Json;

namespace DRAVEVIO.Robotics.Process.Machining.CommonData
{
    public class SMatrix4
    {
        [JsonIgnore]
        private Matrix4 rs_edtion;

        [JsonIgnore]
        public DRAVEVIO.Robotics.Math.Vector3 EulerXYZ { get; set; }

        public Vector3 Translation { get; set; }

        public SQuaternion Quaternion { get; set; }
            = new SQuaternion();

        [JsonIgnore]
        public Matrix4 RS_Edtion
        {
            get => rs_edtion;
            set
            {
                rs_edtion = value;
                this.EulerXYZ = rs_edtion.EulerXYZ;
                this.Translation = rs_edtion.Translation;
                this.Quaternion.RS_Edtion = rs_edtion.Quaternion;
            }
        }
    }
}

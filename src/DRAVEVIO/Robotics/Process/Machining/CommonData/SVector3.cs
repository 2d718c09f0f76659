/*
 * Serializable copy of a Vector3. Assigning RS_Edtion fills x, y and z, and EditionDataSync writes
 * them back into the held vector, so edits reach it only after that call. Deserialization fills
 * only x, y and z.
 */
using Newtonsoft.Json;
using Quaternion = DRAVEVIO.Robotics.Math.Quaternion;
using Vector3 = DRAVEVIO.Robotics.Math.Vector3;

namespace DRAVEVIO.Robotics.Process.Machining.CommonData
{
    public class SVector3
    {
        private Vector3 rs_edtion;

        public double x { get; set; }
        public double y { get; set; }
        public double z { get; set; }

        [JsonIgnore]
        public Vector3 RS_Edtion
        {
            get { return rs_edtion; }
            set
            {
                rs_edtion = value;
                this.x = rs_edtion.x;
                this.y = rs_edtion.y;
                this.z = rs_edtion.z;
            }
        }

        public void EditionDataSync()
        {
            rs_edtion.x = x;
            rs_edtion.y = y;
            rs_edtion.z = z;
        }
    }
}

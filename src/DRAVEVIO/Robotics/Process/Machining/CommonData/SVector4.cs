/*
 * Serializable copy of a Vector4 that keeps both sides in step. Each component setter stores its
 * value and writes it straight into the held vector, so no sync call is needed, and
 * deserialization also fills the held vector.
 */
using Vector3 = DRAVEVIO.Robotics.Math.Vector3;
using Vector4 = DRAVEVIO.Robotics.Math.Vector4;
using Matrix4 = DRAVEVIO.Robotics.Math.Matrix4;
using Newtonsoft.Json;
namespace DRAVEVIO.Robotics.Process.Machining.CommonData
{
    public class SVector4
    {
        private Vector4 rs_edtion;

        private double xValue;
        private double yValue;
        private double zValue;
        private double wValue;

        public double x
        {
            get => xValue;
            set
            {
                xValue = value;
                this.rs_edtion.x = this.xValue;
            }
        }

        public double y
        {
            get => yValue;
            set
            {
                yValue = value;
                this.rs_edtion.y = this.yValue;
            }
        }

        public double z
        {
            get => zValue;
            set
            {
                zValue = value;
                this.rs_edtion.z = this.zValue;
            }
        }


        public double w
        {
            get => wValue;
            set
            {
                wValue = value;
                this.rs_edtion.w = this.wValue;
            }
        }


        [JsonIgnore]
        public Vector4 RS_Edtion
        {
            get => rs_edtion;
            // Assigning a vector copies its components back through the x, y, z and w setters,
            // which write the same values into the vector just stored.
            set
            {
                rs_edtion = value;
                this.x = rs_edtion.x;
                this.y = rs_edtion.y;
                this.z = rs_edtion.z;
                this.w = rs_edtion.w;
            }
        }
    }
}

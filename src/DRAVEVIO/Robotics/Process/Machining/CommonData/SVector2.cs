/*
 * Serializable copy of a Vector2 held as U and V. Assigning RS_Edtion copies u and v out; there is
 * no write-back, so changing U or V leaves the held vector unchanged.
 */
using Vector2 = DRAVEVIO.Robotics.Math.Vector2;
using Vector3 = DRAVEVIO.Robotics.Math.Vector3;
using Newtonsoft.Json;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.Process.Machining.CommonData
{
    public class SVector2
    {
        private Vector2 rs_edtion;

        public double U { get; set; }

        public double V { get; set; }

        [JsonIgnore]
        public Vector2 RS_Edtion
        {
            get => rs_edtion;
            set
            {
                rs_edtion = value;
                this.U =rs_edtion.u;
                this.V =rs_edtion.v;
            }
        }
    }
}

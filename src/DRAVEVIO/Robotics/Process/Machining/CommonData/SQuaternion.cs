using Newtonsoft.Json;
using Quaternion = DRAVEVIO.Robotics.Math.Quaternion; 

namespace DRAVEVIO.Robotics.Process.Machining.CommonData
{
    /// <summary>
    /// Serializable quaternion components. The q2 to q4 summaries call them x, y and z, which
    /// leaves q1 as the remaining component.
    /// </summary>
    public class SQuaternion
    {
        [JsonIgnore]
        private Quaternion rs_edtion;
        public double q1 { get; set; }
        /// <summary>
        /// get or set x value of the vector
        /// </summary>
        public double q2 { get; set; }
        /// <summary>
        /// get or set y value of the vector
        /// </summary>
        public double q3 { get; set; }
        /// <summary>
        /// get or set z value of the vector
        /// </summary>
        public double q4 { get; set; }

        /// <summary>
        /// Copying out is one-way: edits to q1 to q4 do not update the stored quaternion.
        /// </summary>
        [JsonIgnore]
        public Quaternion RS_Edtion
        {
            get => rs_edtion;
            set
            {
                rs_edtion = value;
                this.q1 = rs_edtion.q1;
                this.q2 = rs_edtion.q2;
                this.q3 = rs_edtion.q3;
                this.q4 = rs_edtion.q4;
            }
        }
    }
}

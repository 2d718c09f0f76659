/*
 * Serializable copy of a Matrix3 stored as three axis vectors. Assigning RS_Edtion copies x, y and
 * z out, and EditionDataSync copies them back, so edits to x, y or z reach the held matrix only
 * after that call.
 */
using System;
using DRAVEVIO.Robotics.Math;
using Newtonsoft.Json;

namespace DRAVEVIO.Robotics.Process.Machining.CommonData
{
    public class SMatrix3
    {
        private Matrix3 rs_edtion;
        /// <summary>
        /// XHat from ABB.Robotics.Math.Matrix3
        /// </summary>
        public Vector3 x { get; set; }
        /// <summary>
        /// YHat from ABB.Robotics.Math.Matrix3
        /// </summary>
        public Vector3 y { get; set; }
        /// <summary>
        /// ZHat from ABB.Robotics.Math.Matrix3
        /// </summary>
        public Vector3 z { get; set; }

        /// <summary>
        /// Skipped by JSON, so after deserialization only x, y and z are filled.
        /// </summary>
        [JsonIgnore]
        public Matrix3 RS_Edtion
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

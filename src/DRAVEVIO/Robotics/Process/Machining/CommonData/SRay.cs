/*
 * A ray stored as origin and direction SVector3 values; the Ray-aliased Vector3 field is skipped
 * in JSON.
 */
using Newtonsoft.Json;
using Ray = DRAVEVIO.Robotics.Math.Vector3; 

namespace DRAVEVIO.Robotics.Process.Machining.CommonData
{
    public class SRay
    {
        public SVector3 origin;
        public SVector3 direction;
        [JsonIgnore]
        public Ray RS_Edtion;
    }
}

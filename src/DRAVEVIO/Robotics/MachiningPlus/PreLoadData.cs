/*
 * Holds three prompt flags, all true by default, and stores them in the open station under a fixed
 * serialization id.
 */
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;


namespace DRAVEVIO.Robotics.MachiningPlus
{
    public class PreLoadData
    {
        public PreLoadData()
        {
            this.PromptWhenOldVersion = true;
            this.PromptWhenTestVersion = true;
            this.PromptWhenNewVersionFound = true;
        }
        private const string kSerializationId = "__RA__Machining_PreLoadData";

        public bool PromptWhenOldVersion { get; set; }
        public bool PromptWhenTestVersion { get; set; }
        public bool PromptWhenNewVersionFound { get; set; }

        /// <summary>
        /// Returns the stored object when the id exists, otherwise a new instance with default
        /// values. A stored entry of another type comes back as null through the as cast.
        /// </summary>
        public static PreLoadData Load()
        {
            PreLoadData bdata = null;
            if (RASerializerHelper.Exists(kSerializationId))
            {
                bdata = RASerializerHelper.LoadObjectFromStation(kSerializationId, typeof(PreLoadData)) as PreLoadData;
            }
            else
            {
                bdata = new PreLoadData();
            }
            return bdata;
        }
        public void Save()
        {
            RASerializerHelper.SaveObjectToStation(kSerializationId, typeof(PreLoadData), this);
        }
    }

}

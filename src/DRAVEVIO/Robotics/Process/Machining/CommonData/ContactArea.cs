using Newtonsoft.Json;

namespace DRAVEVIO.Robotics.Process.Machining.CommonData
{
    /// <summary>
    /// Contact Area is the Area Where a Matering operation take place.
    /// </summary>
    public class ContactArea
    {
        /// <summary>
        /// Time of cycle target find-wobj => measure-wobj
        /// </summary>
        public int? ContactAreaCycleTargetNumber { get; set; }

        /// <summary>
        /// The height specify a bounding box
        /// </summary>
        public double? ContactAreaHeight { get; set; }

        public ContactArea()
        {
            // Defaults to 10 cycles; the height has no default and stays null until it is set.
            this.ContactAreaCycleTargetNumber = 10;
        }
    }
}

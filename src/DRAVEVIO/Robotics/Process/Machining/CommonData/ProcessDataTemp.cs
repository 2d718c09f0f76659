/*
 * Serializable summary of a process in which most children are listed only by file-name strings,
 * while programs and robot data keep real objects. The constructor creates every list and nested
 * object, so all collections start empty rather than null.
 */
using DRAVEVIO.Robotics.Process.Machining.CommonData;
using System;
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.Process.Machining.CommonData
{
    public class ProcessDataTemp
    {
        public List<ProgramTemp> ProgramCollection { get; set; }

        public LayoutTemp Layout { get; set; }

        public List<string> ExAxis { get; set; }

        public List<string> EventLibrary { get; set; }

        public List<string> CutterCollection { get; set; }

        public List<string> WobjCollection { get; set; }

        public SysDataListTemp SysDataList { get; set; }

        public ProcessDataTemp()
        {
            this.ProgramCollection = new List<ProgramTemp>();
            this.ExAxis = new List<string>();
            this.EventLibrary = new List<string>();
            this.CutterCollection = new List<string>();
            this.WobjCollection = new List<string>();
            this.SysDataList = new SysDataListTemp();
            this.Layout = new LayoutTemp();
        }

        /// <summary>
        /// Each string stays empty unless ProcessTemp sets a file name because the matching source
        /// list exists.
        /// </summary>
        public class SysDataListTemp
        {
            public string SpeedInfo { get; set; } = "";

            public string ZoneInfo { get; set; } = "";
        }

        /// <summary>
        /// DisplayName, ID and ProperName here hide the MachObject members of the same names, so
        /// code holding a MachObject reference reads the base values instead.
        /// </summary>
        public class ProgramTemp : MachObject
        {
            public List<string> Operations { get; set; }

            public int ProgIndex { get; set; }

            public HomePosition HP { get; set; }

            public bool EnableHome = false;    

            public string DisplayName { get; set; } = string.Empty;

            public Guid ID { get; set; } = Guid.Empty;

            public string ProperName { get; set; } = string.Empty;

            public Guid RelatedProcessID { get; set; } = Guid.Empty;

            /// <summary>
            /// Operations and HP are created here; EnableHome is a public field that starts false.
            /// </summary>
            public ProgramTemp()
            {
                this.Operations = new List<string>();
                this.HP = new HomePosition();
            }
        }

        public class LayoutTemp
        {
            public List<string> ModelData { get; set; }

            public List<RobotData> RobotData { get; set; }

            public LayoutTemp()
            {
                this.ModelData = new List<string>();
                this.RobotData = new List<RobotData>();
            }
        }
    }
}

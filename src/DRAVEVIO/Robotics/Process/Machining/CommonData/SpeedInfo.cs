/*
 * Holds a named set of five numbers (TCP, ori, leax, reax, speedValue) with a system flag. The
 * full constructor sets all of them, while the parameterless one leaves name null and the numbers
 * at zero. Check lets a system entry refresh its numbers from SysDataList.Res.
 */
using DRAVEVIO.Robotics.Math;
using Newtonsoft.Json;
using System;
using System.Linq;

namespace DRAVEVIO.Robotics.Process.Machining.CommonData
{
    public class SpeedInfo
    {
        private string name;
        private double tCP, ori, leax, reax;
        private bool isSystem;
        private double speedValue;
        public SpeedInfo(string name, double tcp, double ori, double leax, double reax, bool isSys, double speedValue)
        {
            this.name = name;
            this.tCP = tcp;
            this.ori = ori;
            this.leax = leax;
            this.reax = reax;
            this.isSystem = isSys;
            this.speedValue = speedValue;
        }

		public SpeedInfo()
        { }

        /// <summary>
        /// Runs only when isSystem is set and the name contains a lowercase v as a substring. It
        /// copies the five numbers from the first SysDataList.Res entry whose name matches exactly,
        /// then returns. For example, "v100" takes the numbers of an entry named "v100", and with
        /// no match nothing changes. name must be set first, since Contains is called on it.
        /// </summary>
        public void Check()
        {
            if (name.Contains("v") && isSystem)
            {
                foreach (SpeedInfo speedInfo in SysDataList.Res)
                {
                    if (speedInfo.name == name)
                    {
                        tCP = speedInfo.tCP;
                        ori = speedInfo.ori;
                        leax = speedInfo.leax;
                        reax = speedInfo.reax;
                        speedValue = speedInfo.speedValue;
                        return;
                    }
                }
            }
        }

        public string DisPlayName
        {
            get { return name; }
            set { name = value; }
        }

        public double SpeedValue
        {
            get { return speedValue; }
            set { speedValue = value; }

        }
        public double TCP
        {
            get { return tCP; }
            set { tCP = value; }
        }
        public double Oritation
        {
            get { return ori; }
            set { ori = value; }
        }
        public double Leax
        {
            get { return leax; }
            set { leax = value; }
        }
        public double Reax
        {
            get { return reax; }
            set { reax = value; }
        }
        public bool IsSystem
        {
            get { return isSystem; }
            set { isSystem = value; }
        }
    }
}

/*
 * Reads zone data text from reloaded controller data and copies its values into the generator's
 * zone named customized_zone. Parse turns a bracketed, comma-separated value into a Zoneinfo.
 * LoadCustomizedZonedataValue finds the first reloaded instruction whose zone is named
 * customized_zone, makes sure the generator has a zone of that name, and copies the parsed values
 * onto it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Process.Reload;
using DRAVEVIO.Robotics.Process.Reload.Instructions.Common;
using DRAVEVIO.Robotics.Process.Simulation;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    public class ZonedataLoader
    {
        public static Zoneinfo Parse(string name, string zonevalue)
        {
            if (zonevalue == null || zonevalue == String.Empty)
            {
                return null;
            }
            Zoneinfo ans = new Zoneinfo();
            // Brackets become spaces rather than being removed, which leaves the field count
            // unchanged; Double.Parse's default style accepts the leading and trailing white space
            // left behind.
            zonevalue = zonevalue.Replace('[', ' ');
            zonevalue = zonevalue.Replace(']', ' ');
            string[] zonedata = zonevalue.Split(',');
            // At least seven fields are needed. Field 0 is never read, and any fields past index 6
            // are ignored. Example: "[false,5,8,8,0.8,8,0.8]" splits into seven parts, giving
            // PathTcpPath 5 and RotatingAxis 0.8. A non-numeric value in fields 1 to 6 makes
            // Double.Parse throw instead of returning null.
            if (zonedata == null || zonedata.Length < 7)
            {
                return null;
            }
            ans.Name = name;
            // InvariantCulture makes '.' the decimal separator whatever the user's locale.
            ans.PathTcpPath = Double.Parse(zonedata[1], CultureInfo.InvariantCulture);
            ans.PathOrientation = Double.Parse(zonedata[2], CultureInfo.InvariantCulture);
            ans.PathExiAxis = Double.Parse(zonedata[3], CultureInfo.InvariantCulture);
            ans.Orientation = Double.Parse(zonedata[4], CultureInfo.InvariantCulture);
            ans.LinearAxis = Double.Parse(zonedata[5], CultureInfo.InvariantCulture);
            ans.RotatingAxis = Double.Parse(zonedata[6], CultureInfo.InvariantCulture);
            return ans;
        }
        public static bool LoadCustomizedZonedataValue(List<MppController> reloadInfo)
        {
            if (reloadInfo == null || reloadInfo.Count <= 0)
            {
                return false;
            }
            MppInstructionBase instr = null;
            // The three breaks stop the search at the first match, taken in controller, task and
            // procedure order.
            foreach (MppController ctrl in reloadInfo)
            {
                foreach (MppTask task in ctrl.Tasks)
                {
                    foreach (MppPathProcedure proc in task.RapidFilesFolder.PathProcedures)
                    {
                        instr = proc.Instructions.Find(delegate (MppInstructionBase item) { return item.ZoneData.Name == "customized_zone"; });
                        if (instr != null)
                        {
                            break;
                        }
                    }
                    if (instr != null)
                    {
                        break;
                    }
                }
                if (instr != null)
                {
                    break;
                }
            }
            // When nothing is found or the value is empty, the generator's zones stay untouched.
            if (instr == null || instr.ZoneData.Value == String.Empty)
            {
                return false;
            }
            string zonevalue = instr.ZoneData.Value;
            Zoneinfo customized_zone = CAMSetup.Instance.RapidGenerator.ZoneList.Find(delegate (Zoneinfo item) { return item.Name == "customized_zone"; });
            // When the generator lacks the zone, AddCustomizedZone creates it and it is looked up
            // again by the same name.
            if (customized_zone == null)
            {
                CAMSetup.Instance.RapidGenerator.AddCustomizedZone();
                customized_zone = CAMSetup.Instance.RapidGenerator.ZoneList.Find(delegate (Zoneinfo item) { return item.Name == "customized_zone"; });
            }
            Zoneinfo reloadZone = ZonedataLoader.Parse(instr.ZoneData.Name, zonevalue);
            if (reloadZone == null)
            {
                return false;
            }
            // Only the six numeric values are copied; the existing zone object and its name are
            // kept.
            customized_zone.LinearAxis = reloadZone.LinearAxis;
            customized_zone.Orientation = reloadZone.Orientation;
            customized_zone.PathExiAxis = reloadZone.PathExiAxis;
            customized_zone.PathOrientation = reloadZone.PathOrientation;
            customized_zone.PathTcpPath = reloadZone.PathTcpPath;
            customized_zone.RotatingAxis = reloadZone.RotatingAxis;
            return true;
        }
    }
}

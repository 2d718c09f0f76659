using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.Machining;
using Xunit;

namespace DRAVEVIO.Robotics.Tests
{
    /// <summary>The export settings' dialogs (021): the zone editor.</summary>
    public class ExportDialogTests
    {
        [Fact]
        public void FrmNewZone_KeepsTheEntriesInTheEditedZoneAndRefusesATakenNameOrANegativeValue()
        {
            // As the export settings call it: the listed zone names and the generator's zone.
            RapidGenerator generator = new RapidGenerator();
            generator.AddCustomizedZone();
            Zoneinfo zone = generator.ZoneList[0];
            using (FrmNewZone frm = new FrmNewZone(new List<string> { "z10", RapidGenerator.kCustomizedZoneName }, zone))
            {
                frm.Show();
                Control name = frm.Controls["m_txtName"];
                Control leax = frm.Controls["m_txtzone_leax"];
                Assert.Equal(RapidGenerator.kCustomizedZoneName, name.Text);
                // The message OK would show, read without the modal message box.
                MethodInfo check = typeof(FrmNewZone).GetMethod("_checkZone", BindingFlags.NonPublic | BindingFlags.Instance);
                name.Text = "z10";
                Assert.Equal(Resources.EXPORT_ZONE_NAME_SAME, check.Invoke(frm, new object[1]));
                name.Text = "zone_1";
                leax.Text = "-1";
                Assert.Equal(Resources.EXPORT_ZONE_LAXIS_ERROR, check.Invoke(frm, new object[1]));

                leax.Text = "20";
                ((Button)frm.Controls["m_btnOK"]).PerformClick();

                Assert.Equal(DialogResult.OK, frm.DialogResult);
                Assert.Same(zone, frm.GetZone());
                Assert.Equal("VAR zonedata zone_1 := [ FALSE, 1, 15, 15, 1.5, 20, 1.5 ];", generator.ZoneList[0].ToString());
            }
        }
    }
}

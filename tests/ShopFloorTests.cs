using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Aga.Controls.Tree;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.MacShopfloorSync;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.DataExchanger;
using DRAVEVIO.Robotics.Process.Machining.CommonData;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using Xunit;

namespace DRAVEVIO.Robotics.Tests
{
    /// <summary>017 shop floor: the package saved from the filtered process, and the sync to a chosen controller.</summary>
    public class ShopFloorTests
    {
        private static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        /// <summary>Runs a button's click handler as its click would.</summary>
        private static void Click(object form, string handler)
        {
            form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, System.EventArgs.Empty });
        }

        [Fact]
        public void Filter_AnUncheckedProgramIsLeftOutOfTheSavedPackage()
        {
            CamStation c = CamStation.Open();
            CAMOperation kept = c.AddOperation(new Vector3(0.15, 0, 0.1));
            CAMOperation left = c.AddOperation(new Vector3(0.3, 0.1, 0.1), OperationHelper.CreateProgram("Program"));

            // What ShopFloorTool.Click_SaveProcessFile does, the user unchecking Program_1 in the filter.
            DataExchanger exchanger = new DataExchangerFactory().CreateDataExchanger(ExchangerType.MPP);
            ProcessEntity context = exchanger.MapProcess2Context();
            using (UCFilter filter = new UCFilter(context.Data))
            {
                FilterTreeModel model = (FilterTreeModel)Field<TreeViewAdv>(filter, "treeViewAdv1").Model;
                Node programs = model.Nodes[0];
                Assert.Equal(new[] { "Program", "Program_1" }, programs.Nodes.Select(n => n.Text));
                ((FilterNode)programs.Nodes[1]).IsChecked = false;
                Assert.False(programs.Nodes[1].Nodes[0].IsChecked);
                Assert.False(programs.IsChecked);
                Click(filter, "ok_Click");
                Assert.Equal(DialogResult.OK, filter.DialogResult);
                context.Data = filter.GetSelectedData();
                // Checked again, Program_1 comes back with its operation.
                ((FilterNode)programs.Nodes[1]).IsChecked = true;
                Assert.Single(model.GetSelectedData().ProgramCollection[1].Data.OperationList);
            }
            Assert.Equal("Program", context.Data.ProgramCollection.Single().ProperName);
            Assert.Single(context.Data.CutterCollection);

            string file = Path.Combine(Path.GetTempPath(), "Cell1.mpstn");
            context.DisplayName = Path.GetFileNameWithoutExtension(file);
            try
            {
                exchanger.SaveProcessFile(file, context);
                // Click_LoadProcessFile's call: only the saved program's targets come back.
                Matrix4 keptTarget = kept.CAMPath[3].Target1.MatInActiveWobj, leftTarget = left.CAMPath[3].Target1.MatInActiveWobj;
                kept.CAMPath[3].Target1.MatInActiveWobj = left.CAMPath[3].Target1.MatInActiveWobj = Matrix4.Identity;
                new DataExchangerFactory().CreateDataExchanger(ExchangerType.MPP).LoadProcessFile(file);
                Assert.True(kept.CAMPath[3].Target1.MatInActiveWobj.AlmostEquals(keptTarget));
                Assert.True(left.CAMPath[3].Target1.MatInActiveWobj.IsIdentity());
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void Sync_TheFilteredProcessGoesToTheControllerChosenInTheDialog()
        {
            CamStation c = CamStation.Open();
            c.AddOperation(new Vector3(0.15, 0, 0.1));
            RsIrc5Controller station = c.S.Station.Irc5Controllers[0];
            Controller screen = Controller.Connect(station.SystemId, ConnectionType.Standalone);
            foreach (string name in new[] { "HMISYNC", "HMISYNCACCEPT", "HMISYNCDECLINE", "HMISYNCCOMPLETE", "HMISYNCCANCEL" })
            {
                screen.IOSystem.AddDigitalSignal(name);
            }
            List<string> controllers = new List<string>();
            // The user presses OK in the filter, then in the controller list on the one it offers.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (dialog is UCSelectController)
                {
                    controllers.AddRange(Field<ListView>(dialog, "listView1").Items.Cast<ListViewItem>().Select(i => i.Text));
                }
                if (dialog != null)
                {
                    Click(dialog, "ok_Click");
                }
            };
            timer.Start();
            try
            {
                ShopFloorTool.Click_SyncProcessFile(ExchangerType.MPP);

                Assert.Equal(new[] { "Controller1" }, controllers);
                Assert.Equal(1, screen.IOSystem.GetSignal("HMISYNC").Value);
                Assert.True(File.Exists(Path.Combine(station.SystemPath, "HOME", "sync", "config.json")));
                Assert.False(ShopFloorTool.CanSync);
                ShopFloorTool.Click_CancelSyncProcessFile();
                Assert.True(ShopFloorTool.CanSync);
            }
            finally
            {
                timer.Dispose();
                Directory.Delete(station.SystemPath, true);
            }
        }
    }
}

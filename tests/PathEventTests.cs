using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.Process.PathEvent;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIOInternal.GUISupport;
using Xunit;
using PathEvent = DRAVEVIO.Robotics.Process.Machining.PathEvent;

namespace DRAVEVIO.Robotics.Tests
{
    /// <summary>
    /// 009 Process.PathEvent: the event library screen and binding events to instructions, read back
    /// through 005's event libraries. The libraries' files are moved aside while a test runs.
    /// </summary>
    public class PathEventTests : IDisposable
    {
        private static readonly string[] LibraryFiles = new[]
        {
            ActionEventLibrary.UserDatabaseFile, ActionEventLibrary.SysDatabaseFile,
            RAPIDEventLibrary.UserDatabaseDir + "\\user_event_library.mod",
            RAPIDEventLibrary.SysDatabaseDir + "\\system_event_library.mod",
        }.Select(Path.GetFullPath).Distinct().ToArray();

        private readonly string _saved = Path.Combine(Path.GetTempPath(), "PathEventTests_" + Guid.NewGuid().ToString("N"));

        public PathEventTests()
        {
            Directory.CreateDirectory(_saved);
            for (int i = 0; i < LibraryFiles.Length; i++)
            {
                if (File.Exists(LibraryFiles[i])) File.Move(LibraryFiles[i], Path.Combine(_saved, i.ToString()));
            }
            // The host's SetDO instruction: a signal, a value and an optional delay, with a default template.
            TestStation station = TestStation.Open();
            RsInstructionDescription setDO = new RsInstructionDescription("SetDO");
            setDO.InstructionParameterGroups.Add(new RsInstructionParameterGroup(new RsInstructionParameter("SDelay", "num") { Optional = true }));
            setDO.InstructionParameterGroups.Add(new RsInstructionParameterGroup(new RsInstructionParameter("Signal", "signaldo")));
            setDO.InstructionParameterGroups.Add(new RsInstructionParameterGroup(new RsInstructionParameter("Value", "dionum")));
            setDO.InstructionTemplates.Add(new RsInstructionTemplate("Default",
                new RsInstructionArgument("SDelay", "") { Enabled = false }, new RsInstructionArgument("Signal", "do1"), new RsInstructionArgument("Value", "1")));
            station.Task.InstructionDescriptions.Add(setDO);
        }

        public void Dispose()
        {
            for (int i = 0; i < LibraryFiles.Length; i++)
            {
                File.Delete(LibraryFiles[i]);
                string saved = Path.Combine(_saved, i.ToString());
                if (File.Exists(saved)) File.Move(saved, LibraryFiles[i]);
            }
            Directory.Delete(_saved, true);
        }

        private static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        /// <summary>Runs a control's event handler as its click would.</summary>
        private static void Click(object form, string handler)
        {
            form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, EventArgs.Empty });
        }

        private static void Select(ListView list, string name)
        {
            foreach (ListViewItem item in list.Items) item.Selected = item.SubItems[1].Text == name;
        }

        /// <summary>Answers the next message box the code shows, as its user would.</summary>
        private static void Answer(DialogResult result)
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (box != null)
                {
                    timer.Dispose();
                    box.DialogResult = result;
                }
            };
            timer.Start();
        }

        [Fact]
        public void UCLib_CreatesARapidAndAnActionEventAndDeletesOne()
        {
            using (UCLib lib = new UCLib())
            {
                lib.Show();
                ListView list = Field<ListView>(lib, "listView_Lib");
                Click(lib, "button_Lib_AddEvent_Click");
                Assert.Equal("Event1", Field<TextBox>(lib, "textBox_Lib_EventName").Text);
                Field<TextBox>(lib, "textBox_Lib_EventName").Text = "OpenValve";
                Field<TextBox>(lib, "textBox_Lib_Description").Text = "opens the valve";
                Field<Control>(lib, "textBox_Typing_TypingArea").Text = "SetDO doValve, 1;";
                Click(lib, "button_Typing_Apply_Click");

                Click(lib, "button_Lib_AddEvent_Click");
                Click(lib, "button_Lib_Switch_Click");
                Field<TextBox>(lib, "textBox_Lib_EventName").Text = "Glue";
                ComboBox templates = Field<ComboBox>(lib, "comboBox_Template_Template");
                Assert.Equal("SetDO Default", templates.Items.Cast<object>().Single().ToString());
                templates.SelectedIndex = 0;
                DynamicPropertyContainer arguments = (DynamicPropertyContainer)Field<PropertyGrid>(lib, "propertyGrid_Template_Arguments").SelectedObject;
                Assert.Equal("do1", arguments.GetValue("Signal"));
                Assert.Equal("\\SDelay", arguments.GetProperties().Find("SDelay", false).DisplayName);
                arguments.SetValue("Signal", "doGlue");
                Click(lib, "button_Template_Apply_Click");

                RAPIDEventLibrary.GetEventByName("OpenValve", false, out string des, out string ins);
                Assert.Equal(new[] { "opens the valve", "SetDO doValve, 1;" }, new[] { des, ins });
                PathEvent glue = new PathEvent();
                Assert.True(ActionEventLibrary.GetEventByName("Glue", ref glue));
                EventInstruction setDO = Assert.Single(glue.EventInstructions);
                Assert.Equal("SetDO", setDO.InstructionName);
                Assert.Equal("SDelay=False Signal=doGlue Value=1", string.Join(" ", setDO.Arguments.Select(a => a.Name + "=" + (a.Enabled == true ? a.Value : "False"))));

                Select(list, "OpenValve");
                Click(lib, "button_Lib_DelEvent_Click");
                Assert.Empty(RAPIDEventLibrary.GetAllLibItem());
                Assert.Equal(new[] { "Glue" }, list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
            }
        }
    
        [Fact]
        public void UCCurrent_AddsAPreAndAPostEventToTheInstruction()
        {
            RAPIDEventLibrary.AddNewEventInUserLib("OpenValve", "opens the valve", "SetDO doValve, 1;");
            ActionEventLibrary.AddNewEventInUserLib(new RsActionInstruction(Station.ActiveStation.ActiveTask, "SetDO", "Default"), "Glue", "glue on");
            List<RobotInstructionNode> nodes = new List<RobotInstructionNode> { new RobotInstructionNode(), new RobotInstructionNode() };
            bool closed = false;
            using (UCCurrent current = new UCCurrent(nodes))
            {
                current.MyEvent += done => closed = done;
                current.Show();
                ListView library = Field<ListView>(current, "listView_Lib");
                Assert.Equal(new[] { "Glue", "OpenValve" }, library.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
                Select(library, "OpenValve");
                Click(current, "button_Lib_AddPre_Click");
                Select(library, "Glue");
                Click(current, "button_Lib_AddPost_Click");

                PathEvent pre = Assert.Single(nodes[0].Pre_Events);
                Assert.Equal(new[] { "OpenValve", "SetDO doValve, 1;" }, new[] { pre.Name, pre.InsContent });
                PathEvent post = Assert.Single(nodes[0].Post_Events);
                Assert.Equal("Glue", post.Name);
                Assert.Equal("SetDO", Assert.Single(post.EventInstructions).InstructionName);
                Assert.Equal("Post", Field<ListView>(current, "listView_Cur_Post").Items[0].SubItems[2].Text);
                Assert.Empty(nodes[1].Pre_Events);

                // The same event twice on one side is refused.
                Answer(DialogResult.OK);
                Click(current, "button_Lib_AddPost_Click");
                Assert.Single(nodes[0].Post_Events);
                Click(current, "button_Cur_OK_Click");
            }
            Assert.True(closed);
        }

        [Fact]
        public void UCLib_StoresNoEventWithNeitherRapidNorAnInstruction()
        {
            bool closed = false;
            using (UCLib lib = new UCLib())
            {
                lib.MyEvent += done => closed = done;
                lib.Show();
                Click(lib, "button_Lib_AddEvent_Click");
                Answer(DialogResult.OK);
                lib.Close();
                Assert.Empty(Field<ListView>(lib, "listView_Lib").Items);
            }
            Assert.True(closed);
            Assert.Null(ActionEventLibrary.GetAllLibItem(out _));
            Assert.Empty(RAPIDEventLibrary.GetAllLibItem());
        }
    }
}

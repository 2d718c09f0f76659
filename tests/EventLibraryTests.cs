using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using Xunit;

namespace DRAVEVIO.Robotics.Tests
{
    /// <summary>
    /// 005 Process.Machining, path events: the action and RAPID event libraries with their user and
    /// system files, and the conversion between host action instructions and events.
    /// </summary>
    public class EventLibraryTests : IDisposable
    {
        // The libraries keep their files in fixed folders (the user's under the Documents folder,
        // the system's beside the add-in's folder). Files found there are moved into a temp folder
        // while a test runs and moved back afterwards. The RAPID library also spells these paths
        // with '\', which names the same files only where MONO_IOMAP maps it (test.sh sets it).
        private static readonly string[] LibraryFiles = new[]
        {
            ActionEventLibrary.UserDatabaseFile, ActionEventLibrary.SysDatabaseFile,
            RAPIDEventLibrary.UserDatabaseFile, RAPIDEventLibrary.SysDatabaseFile,
            RAPIDEventLibrary.UserDatabaseDir + "\\user_event_library.mod",
            RAPIDEventLibrary.SysDatabaseDir + "\\system_event_library.mod",
        }.Select(Path.GetFullPath).Distinct().ToArray();

        private readonly string _saved = Path.Combine(Path.GetTempPath(), "EventLibraryTests_" + Guid.NewGuid().ToString("N"));

        public EventLibraryTests()
        {
            Directory.CreateDirectory(_saved);
            for (int i = 0; i < LibraryFiles.Length; i++)
            {
                if (File.Exists(LibraryFiles[i]))
                {
                    File.Move(LibraryFiles[i], Path.Combine(_saved, i.ToString()));
                }
            }
        }

        public void Dispose()
        {
            for (int i = 0; i < LibraryFiles.Length; i++)
            {
                File.Delete(LibraryFiles[i]);
                string saved = Path.Combine(_saved, i.ToString());
                if (File.Exists(saved))
                {
                    File.Move(saved, LibraryFiles[i]);
                }
            }
            Directory.Delete(_saved, true);
        }

        /// <summary>The arguments of a "ProcessOn" instruction, with the cached fields the host keeps privately.</summary>
        private static EventInstructionArgument[] Arguments(string signal)
        {
            return new[]
            {
                new EventInstructionArgument { Name = "Signal", Value = signal, Enabled = true, Conditional = false, CachedDataType = "signaldo" },
                new EventInstructionArgument { Name = "\\WObj", Value = "wobj0", Enabled = true, Conditional = true, CachedDataType = "wobjdata", CachedPointType = RsPointType.WorkObject },
                new EventInstructionArgument { Name = "\\Sync", Value = "", Enabled = false, Conditional = true, CachedDataType = "switch" },
            };
        }

        /// <summary>A host action instruction whose arguments are made from event arguments, as the add-in makes them.</summary>
        private static RsActionInstruction ProcessOn(string signal)
        {
            RsActionInstruction instruction = new RsActionInstruction("ProcessOn");
            foreach (EventInstructionArgument argument in Arguments(signal))
            {
                instruction.InstructionArguments.Add(EventConverter.ConvertEventInstructionArgument2RsInstructionArgument(argument));
            }
            return instruction;
        }

        private static string Describe(EventInstructionArgument a)
        {
            return string.Join("|", a.Name, a.Value, a.Enabled, a.Conditional, a.CachedDataType, a.CachedPointType);
        }

        private static void WriteSystemActionEvent(string name, string signal)
        {
            RsActionInstruction instruction = ProcessOn(signal);
            ActionEventTemplate template = ActionEventTemplate.Create(EventConverter.ConvertActionInstruction2PathEvent(in instruction, name, "system"));
            template.IsSys = true;
            ActionEventLibrary library = new ActionEventLibrary();
            library.Add(template);
            XMLSerializer<ActionEventLibrary>.Save(library, ActionEventLibrary.SysDatabaseFile);
        }

        private static void WriteSystemRapidEvent(string name, string des, string ins)
        {
            File.WriteAllLines(RAPIDEventLibrary.SysDatabaseFile, new[]
            {
                "MODULE m_system_event_library", "PROC p_" + name + "()", "!Description:" + des, ins, "ENDPROC", "ENDMODULE",
            });
        }

        private static PathEvent FindAction(string name)
        {
            PathEvent found = new PathEvent();
            Assert.True(ActionEventLibrary.GetEventByName(name, ref found), name);
            return found;
        }

        // ---- the jobs ----

        [Fact]
        public void ActionLibrary_SavesLoadsAndLooksUpAnEventByName()
        {
            ActionEventLibrary.AddNewEventInUserLib(ProcessOn("doValve"), "OpenValve", "opens the valve");
            Assert.True(File.Exists(ActionEventLibrary.UserDatabaseFile));

            List<string[]> rows = ActionEventLibrary.GetAllLibItem(out ActionEventLibrary library);
            Assert.Equal(new[] { "OpenValve", "opens the valve", "ProcessOn", "ActionInstruction", "False" }, Assert.Single(rows));
            Assert.Equal("ProcessOn", library.FindTemplate("OpenValve").EventInstructionTemplateName);

            PathEvent found = FindAction("OpenValve");
            Assert.Equal("OpenValve", found.Name);
            Assert.Equal("opens the valve", found.DescriptionInPathEvent);
            Assert.Equal(EventWhence.ActionInstruction, found.EventWhence);
            Assert.False(found.IsSys);
            EventInstruction instruction = Assert.Single(found.EventInstructions);
            Assert.Equal("ProcessOn", instruction.InstructionName);
            Assert.Equal(Arguments("doValve").Select(Describe), instruction.Arguments.Select(Describe));

            PathEvent missing = new PathEvent();
            Assert.False(ActionEventLibrary.GetEventByName("CloseValve", ref missing));
        }

        [Fact]
        public void RapidLibrary_SavesLoadsAndLooksUpAnEventByName()
        {
            string open = string.Join(Environment.NewLine, "SetDO doValve, 1;", "  WaitTime 0.5;");
            TextReader stdin = Console.In;
            Console.SetIn(new StringReader("k"));
            Assert.True(RAPIDEventLibrary.AddNewEventInUserLib("OpenValve", "opens the valve", open));
            Assert.True(RAPIDEventLibrary.AddNewEventInUserLib("CloseValve", "", "SetDO doValve, 0;"));
            // Saving leaves the console alone (a run in a terminal would otherwise wait for a key).
            Assert.Equal('k', Console.Read());
            Console.SetIn(stdin);

            string[] lines = File.ReadAllLines(RAPIDEventLibrary.UserDatabaseFile);
            Assert.Equal("MODULE m_user_event_library", lines.First());
            Assert.Equal("ENDMODULE", lines.Last());
            Assert.Single(lines, "ENDMODULE");

            List<string[]> rows = RAPIDEventLibrary.GetAllLibItem();
            Assert.Equal(2, rows.Count);
            Assert.Equal(new[] { "OpenValve", "opens the valve", open, "RAPID", "False" }, rows[0]);
            Assert.Equal(new[] { "CloseValve", "", "SetDO doValve, 0;", "RAPID", "False" }, rows[1]);

            RAPIDEventLibrary.GetEventByName("OpenValve", false, out string des, out string ins);
            Assert.Equal("opens the valve", des);
            Assert.Equal(open, ins);
            Assert.False(RAPIDEventLibrary.Load().FindTemplate("OpenValve").IsSys);
        }

        [Fact]
        public void EventConverter_ActionInstructionToEventAndBack()
        {
            RsActionInstruction instruction = ProcessOn("doValve");
            RsInstructionArgument sync = instruction.InstructionArguments[2];
            Assert.Equal("\\Sync", sync.Name);
            Assert.False(sync.Enabled);

            PathEvent pathEvent = EventConverter.ConvertActionInstruction2PathEvent(in instruction, "OpenValve", "opens the valve");
            Assert.Equal("OpenValve", pathEvent.Name);
            Assert.Equal("opens the valve", pathEvent.DescriptionInPathEvent);
            Assert.Equal(EventWhence.ActionInstruction, pathEvent.EventWhence);
            EventInstruction eventInstruction = Assert.Single(pathEvent.EventInstructions);
            Assert.Equal("ProcessOn", eventInstruction.InstructionName);
            Assert.Equal("ProcessOn", eventInstruction.EventInstructionTemplateName);
            Assert.Equal(Arguments("doValve").Select(Describe), eventInstruction.Arguments.Select(Describe));

            RsActionInstruction back = new RsActionInstruction("ProcessOn");
            foreach (EventInstructionArgument argument in eventInstruction.Arguments)
            {
                back.InstructionArguments.Add(EventConverter.ConvertEventInstructionArgument2RsInstructionArgument(argument));
            }
            Assert.Equal(Arguments("doValve").Select(Describe),
                EventConverter.ConvertActionInstruction2EventInstruction(in back).Arguments.Select(Describe));
        }

        [Fact]
        public void EventConverter_PathProcedureGivesOneEventInstructionPerActionInOrder()
        {
            RsPathProcedure procedure = new RsPathProcedure("p_Valve");
            procedure.Instructions.Add(ProcessOn("doValve"));
            procedure.Instructions.Add(new RsActionInstruction("WaitTime"));

            PathEvent pathEvent = EventConverter.ConvertRsPathProcedure2PathEvent(in procedure);
            Assert.Equal(new[] { "ProcessOn", "WaitTime" }, pathEvent.EventInstructions.Select(i => i.InstructionName));
            Assert.Equal(3, pathEvent.EventInstructions[0].Arguments.Count);
            Assert.Equal(EventWhence.ActionInstruction, pathEvent.EventWhence);
        }

        // ---- action library: rules ----

        [Fact]
        public void ActionLibrary_SameNameReplacesAndDeleteRemoves()
        {
            ActionEventLibrary.AddNewEventInUserLib(ProcessOn("doValve"), "OpenValve", "first");
            ActionEventLibrary.AddNewEventInUserLib(ProcessOn("doValve2"), "OpenValve", "second");

            Assert.Equal("second", Assert.Single(ActionEventLibrary.GetAllLibItem(out _))[1]);
            Assert.Equal("doValve2", FindAction("OpenValve").EventInstructions[0].Arguments[0].Value);

            Assert.True(ActionEventLibrary.DeleteEventInUserLib("OpenValve"));
            Assert.Null(ActionEventLibrary.GetAllLibItem(out _));
            PathEvent gone = new PathEvent();
            Assert.False(ActionEventLibrary.GetEventByName("OpenValve", ref gone));
        }

        [Fact]
        public void ActionLibrary_ReadsWhicheverFilesExist()
        {
            Assert.Null(ActionEventLibrary.GetAllLibItem(out ActionEventLibrary none));
            Assert.Null(none);

            WriteSystemActionEvent("Purge", "doPurge");
            Assert.Equal(new[] { "Purge", "system", "ProcessOn", "ActionInstruction", "True" }, Assert.Single(ActionEventLibrary.GetAllLibItem(out _)));
            Assert.True(FindAction("Purge").IsSys);
        }

        [Fact]
        public void ActionLibrary_SystemEventCanBeNeitherDeletedNorOverwritten()
        {
            WriteSystemActionEvent("Purge", "doPurge");
            ActionEventLibrary.AddNewEventInUserLib(ProcessOn("doValve"), "OpenValve", "user");

            ActionEventLibrary.DeleteEventInUserLib("Purge");
            ActionEventLibrary.AddNewEventInUserLib(ProcessOn("doOther"), "Purge", "user");

            Assert.Equal(new[] { "OpenValve", "Purge" }, ActionEventLibrary.GetAllLibItem(out _).Select(r => r[0]));
            PathEvent purge = FindAction("Purge");
            Assert.True(purge.IsSys);
            Assert.Equal("doPurge", purge.EventInstructions[0].Arguments[0].Value);
            Assert.DoesNotContain("Purge", File.ReadAllText(ActionEventLibrary.UserDatabaseFile));
        }

        // ---- RAPID library: rules ----

        [Fact]
        public void RapidLibrary_SameNameReplacesAndDeleteRemoves()
        {
            RAPIDEventLibrary.AddNewEventInUserLib("OpenValve", "first", "SetDO doValve, 1;");
            RAPIDEventLibrary.AddNewEventInUserLib("OpenValve", "second", "SetDO doValve2, 1;");

            Assert.Equal(new[] { "OpenValve", "second", "SetDO doValve2, 1;", "RAPID", "False" }, Assert.Single(RAPIDEventLibrary.GetAllLibItem()));

            Assert.True(RAPIDEventLibrary.DeleteOneEventInUserLib("OpenValve"));
            Assert.Empty(RAPIDEventLibrary.GetAllLibItem());
            Assert.False(RAPIDEventLibrary.DeleteOneEventInUserLib("OpenValve"));
        }

        [Fact]
        public void RapidLibrary_MissingFilesAreCreatedEmpty()
        {
            Assert.False(RAPIDEventLibrary.DeleteOneEventInUserLib("OpenValve"));
            Assert.False(File.Exists(RAPIDEventLibrary.UserDatabaseFile));

            Assert.Empty(RAPIDEventLibrary.GetAllLibItem());
            Assert.Equal(new[] { "MODULE m_user_event_library", "ENDMODULE" }, File.ReadAllLines(RAPIDEventLibrary.UserDatabaseFile));
            Assert.Equal(new[] { "MODULE m_system_event_library", "ENDMODULE" }, File.ReadAllLines(RAPIDEventLibrary.SysDatabaseFile));

            RAPIDEventLibrary.GetEventByName("OpenValve", false, out string des, out string ins);
            Assert.Equal("", des);
            Assert.Equal("", ins);
        }

        [Fact]
        public void RapidLibrary_SystemEventIsMarkedAndCannotBeDeleted()
        {
            WriteSystemRapidEvent("Purge", "blows out", "PulseDO doPurge;");

            Assert.Equal(new[] { "Purge", "blows out", "PulseDO doPurge;", "RAPID", "True" }, Assert.Single(RAPIDEventLibrary.GetAllLibItem()));
            // With no user events, Load still gives the system events.
            Assert.True(Assert.Single(RAPIDEventLibrary.Load().RAPIDEventTemplates).IsSys);
            RAPIDEventLibrary.GetEventByName("Purge", true, out string des, out string ins);
            Assert.Equal("PulseDO doPurge;", ins);
            RAPIDEventLibrary.GetEventByName("Purge", false, out des, out ins);
            Assert.Equal("", ins);

            Assert.False(RAPIDEventLibrary.DeleteOneEventInUserLib("Purge"));
            Assert.Single(RAPIDEventLibrary.GetAllLibItem());
        }

        [Fact]
        public void RapidLibrary_NameCheckMatchesWholeNamesAndTellsSystemFromUser()
        {
            WriteSystemRapidEvent("Drill2", "", "PulseDO doDrill2;");
            RAPIDEventLibrary.AddNewEventInUserLib("Drill", "", "PulseDO doDrill;");

            Assert.True(RAPIDEventLibrary.CheckNameIsDuplicateInSysAndUserLib("Drill", out bool isSys));
            Assert.False(isSys);
            Assert.True(RAPIDEventLibrary.CheckNameIsDuplicateInSysAndUserLib("Drill2", out isSys));
            Assert.True(isSys);
            Assert.False(RAPIDEventLibrary.CheckNameIsDuplicateInSysAndUserLib("Dri", out isSys));

            // Saving "Drill" again replaces it, though a system name begins with it.
            RAPIDEventLibrary.AddNewEventInUserLib("Drill", "", "PulseDO doDrill3;");
            Assert.Equal(new[] { "Drill", "Drill2" }, RAPIDEventLibrary.GetAllLibItem().Select(r => r[0]));
            RAPIDEventLibrary.GetEventByName("Drill", false, out string des, out string ins);
            Assert.Equal("PulseDO doDrill3;", ins);

            // A user event named as a system event is replaced too.
            RAPIDEventLibrary.AddNewEventInUserLib("Drill2", "", "PulseDO doDrill4;");
            RAPIDEventLibrary.AddNewEventInUserLib("Drill2", "", "PulseDO doDrill5;");
            Assert.Single(File.ReadAllLines(RAPIDEventLibrary.UserDatabaseFile), line => line == "PROC p_Drill2()");
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.RobotStudio;
using Xunit;

namespace DRAVEVIO.Robotics.Tests
{
    /// <summary>003 Process.App: undo, station attributes, serialisation, licence, version check, updaters.</summary>
    public class AppTests
    {
        /// <summary>
        /// The value is written in the constructor, so the change is already done when it reaches a
        /// context. Undo and Redo only put back the old or new value before handing on to the base.
        /// </summary>
        private class SetValueChange : RAUndoChange
        {
            private readonly int[] _cell;
            private readonly int _old;
            private readonly int _new;

            public SetValueChange(int[] cell, int value) : base("Set value")
            {
                _cell = cell;
                // The old value is taken before the cell is overwritten on the next line. Swapping
                // the two lines would make Undo restore the new value.
                _old = cell[0];
                _new = value;
                cell[0] = value;
            }

            /// <summary>
            /// The value is restored first. With no context the base call logs an error naming the
            /// change, as UndoChange_WithoutContextIsLoggedAsError shows.
            /// </summary>
            public override void Undo() { _cell[0] = _old; base.Undo(); }

            public override void Redo() { _cell[0] = _new; base.Redo(); }
        }

        [Fact]
        public void UndoContext_ChangeIsDoneUndoneAndRedoneThroughTheHostHistory()
        {
            // Project.UndoContext is the host's history and needs an open station.
            TestStation.Open();
            RAUndoContext context = new RAUndoContext();
            int[] cell = { 1 };
            SetValueChange change = new SetValueChange(cell, 2);
            context.AddChange(change);
            Assert.Same(context, change.Context);
            Assert.Single(context.Changes);

            // Undoing through the host takes the change out of the context's list, and redoing
            // puts it back.
            Assert.True(Project.UndoContext.Undo());
            Assert.Equal(1, cell[0]);
            Assert.Empty(context.Changes);

            Assert.True(Project.UndoContext.Redo());
            Assert.Equal(2, cell[0]);
            Assert.Single(context.Changes);
        }

        [Fact]
        public void UndoContext_SuspendClearsHostHistoryAndResumeRebuildsIt()
        {
            TestStation.Open();
            RAUndoContext context = new RAUndoContext();
            int[] cell = { 0 };
            context.AddChange(new SetValueChange(cell, 1));
            context.AddChange(new SetValueChange(cell, 2));

            // While suspended, the host has nothing to undo. Resume hands both changes back as two
            // separate undo steps.
            context.Suspend();
            Assert.True(context.IsSuspend);
            Assert.False(Project.UndoContext.CanUndo);

            context.Resume();
            Assert.False(context.IsSuspend);
            Assert.True(Project.UndoContext.Undo());
            Assert.True(Project.UndoContext.Undo());
            // The undos run in reverse order, 2 to 1 and then 1 to 0.
            Assert.Equal(0, cell[0]);
            Assert.False(Project.UndoContext.CanUndo);
        }

        [Fact]
        public void UndoChange_WithoutContextIsLoggedAsError()
        {
            // Logger.Messages is shared by all tests, so only the messages added after this count
            // are checked.
            int before = Logger.Messages.Count;
            new SetValueChange(new int[1], 3).Undo();
            LogMessage message = Logger.Messages.Skip(before).Single();
            Assert.Equal(LogMessageSeverity.Error, message.Severity);
            Assert.Contains("Set value", message.Text);
        }

        [Fact]
        public void ObjAttributes_ValuesWrittenOnAStationObjectReadBack()
        {
            TestStation s = TestStation.Open();
            ObjAttributes.WriteString(s.Tool, "name", "spindle");
            // A second write to the same key replaces the first.
            ObjAttributes.WriteString(s.Tool, "name", "router");
            ObjAttributes.WriteInt(s.Tool, "count", 7);
            ObjAttributes.WriteDouble(s.Tool, "length", 0.25);
            ObjAttributes.WriteBool(s.Tool, "active", true);

            Assert.Equal("router", ObjAttributes.ReadString(s.Tool, "name"));
            Assert.Equal(7, ObjAttributes.ReadInt(s.Tool, "count"));
            Assert.Equal(0.25, ObjAttributes.ReadDouble(s.Tool, "length"));
            Assert.True(ObjAttributes.ReadBool(s.Tool, "active"));

            ObjAttributes.Remove(s.Tool, "count");
            Assert.False(ObjAttributes.Exists(s.Tool, "count"));
            Assert.Null(ObjAttributes.Read(s.Tool, "count"));
            // A missing key reads as null, or as the supplied default for typed reads.
            Assert.Equal(5, ObjAttributes.ReadInt(s.Tool, "count", 5));
        }

        [Fact]
        public void ObjAttributes_WrongTypeGivesDefaultAndPrivateFlagNeedsOne()
        {
            TestStation s = TestStation.Open();
            ObjAttributes.WriteString(s.Tool, "count", "seven");
            // A value of the wrong type reads as the type's default or the supplied one. It is not
            // converted.
            Assert.Equal(0, ObjAttributes.ReadInt(s.Tool, "count"));
            Assert.Equal(4, ObjAttributes.ReadInt(s.Tool, "count", 4));
            Assert.False(ObjAttributes.ReadBool(s.Tool, "count"));

            Assert.False(ObjAttributes.RsProcessDefinitionIsPrivate(s.Tool));
            ObjAttributes.WriteInt(s.Tool, "Private", 2);
            // Only the value 1 marks the definition private. The value 2 does not.
            Assert.False(ObjAttributes.RsProcessDefinitionIsPrivate(s.Tool));
            ObjAttributes.WriteInt(s.Tool, "Private", 1);
            Assert.True(ObjAttributes.RsProcessDefinitionIsPrivate(s.Tool));
        }

        public class Settings
        {
            public string Name { get; set; }
            public List<double> Values { get; set; }
        }

        [Fact]
        public void SerializerHelper_ObjectSavedIntoTheStationLoadsBack()
        {
            TestStation s = TestStation.Open();
            Assert.False(RASerializerHelper.Exists("settings"));
            Assert.Null(RASerializerHelper.LoadObjectFromStation("settings", typeof(Settings)));

            RASerializerHelper.SaveObjectToStation("settings", typeof(Settings), new Settings { Name = "rough", Values = new List<double> { 1.5, 2 } });
            // Saving null leaves the stored object in place, so the load below still finds
            // "rough".
            RASerializerHelper.SaveObjectToStation("settings", typeof(Settings), null);

            Assert.True(RASerializerHelper.Exists("settings"));
            // The object is kept as an attribute of the task, under the given name.
            Assert.True(s.Task.Attributes.ContainsAttributeKey("settings"));
            Settings loaded = (Settings)RASerializerHelper.LoadObjectFromStation("settings", typeof(Settings));
            Assert.Equal("rough", loaded.Name);
            Assert.Equal(new List<double> { 1.5, 2 }, loaded.Values);
        }

        [Fact]
        public void SerializerHelper_UnreadableTextGivesNullAndLogs()
        {
            TestStation s = TestStation.Open();
            // Text the serializer can't read is stored under the key it loads from.
            ObjAttributes.WriteString(s.Task, "settings", "<not xml");
            int before = Logger.Messages.Count;
            Assert.Null(RASerializerHelper.LoadObjectFromStation("settings", typeof(Settings)));
            Assert.Contains(Logger.Messages.Skip(before), m => m.Severity == LogMessageSeverity.Error);
        }

        [Fact]
        public void LicenseChecker_RefusesAndLogsOnce()
        {
            int before = Logger.Messages.Count;
            Assert.False(LicenseChecker.IsValidLicense());
            Assert.False(LicenseChecker.IsValidLicense());
            LicenseChecker.ReleaseLicense();
            List<LogMessage> logged = Logger.Messages.Skip(before).ToList();
            // A refused licence is logged at most once, however often it is checked.
            Assert.True(logged.Count(m => m.Text == "Not Found license: Machining_PowerPac") <= 1);
            Assert.DoesNotContain(logged, m => m.Text.StartsWith("Found license"));
            Assert.False(LicenseChecker.IsTrial());
            Assert.False(LicenseChecker.HasInternalLicense());
        }

        [Fact]
        public void Versions_ParseAndCompare()
        {
            Assert.Equal("6.10", RAApp.ParseVersion("<a>Download Machining PowerPac 6.10</a>"));
            Assert.Null(RAApp.ParseVersion("<a>Download something else 6.10</a>"));
            // Each part after the first takes four decimal places. For 6.8.1 that gives 6 + 8/10^4
            // + 1/10^8 = 6.00080001, and a part that isn't a number gives 0.
            Assert.Equal(6.000800010000, RAHelper.ParseVersion("6.8.1"));
            Assert.Equal(0.0, RAHelper.ParseVersion("6.x"));
            Assert.Equal(RAHelper.ParseVersion("6.03.01"), RAHelper.ParseVersion(""));
            RAApp app = new RAApp("Machining", "Machining", "6.03.01");
            // 6.03.01 is 6.00030001. The version 6.4 gives 6.0004, which is newer, while 6.3.1
            // gives the same value and is not newer.
            Assert.True(app.NewVersionReady("6.4"));
            Assert.False(app.NewVersionReady("6.3.1"));
        }

        private class StepUpdater : Updater
        {
            private readonly List<string> _log;
            private readonly bool _result;

            public StepUpdater(string from, string to, List<string> log, bool result = true) : base(from, to)
            {
                _log = log;
                _result = result;
            }

            public override bool Update()
            {
                // The log records each step's from-version, so the test sees which steps ran and
                // in what order.
                _log.Add(FromVersion);
                return _result;
            }
        }

        [Fact]
        public void UpdaterManager_RunsUpdatersFromTheRecordedVersionInOrder()
        {
            TestStation.Open();
            RAApp old = new RAApp("Machining", "Machining", "1.1");
            // The version is saved into the station, and the next RAApp reads it back as
            // RecordVersion.
            old.SaveVersion();
            RAApp app = new RAApp("Machining", "Machining", "1.3");
            Assert.Equal("1.1", app.RecordVersion);

            List<string> log = new List<string>();
            UpdaterManager manager = new UpdaterManager(app);
            // The steps are added out of order. The manager runs them by from-version, starting at
            // the recorded 1.1, so the 1.0 step is skipped.
            manager.Add(new StepUpdater("1.2", "1.3", log));
            manager.Add(new StepUpdater("1.0", "1.1", log));
            manager.Add(new StepUpdater("1.1", "1.2", log));
            Assert.True(manager.Update());
            Assert.Equal(new[] { "1.1", "1.2" }, log);
        }

        [Fact]
        public void UpdaterManager_StopsAtAFailureAndSkipsWhenUpToDate()
        {
            TestStation.Open();
            new RAApp("Machining", "Machining", "1.0").SaveVersion();
            RAApp app = new RAApp("Machining", "Machining", "1.3");
            List<string> log = new List<string>();
            UpdaterManager manager = new UpdaterManager(app);
            // The first step fails, so the steps after it never run and Update reports false.
            manager.Add(new StepUpdater("1.0", "1.1", log, false));
            manager.Add(new StepUpdater("1.1", "1.2", log));
            Assert.False(manager.Update());
            Assert.Equal(new[] { "1.0" }, log);

            // Once 1.3 is recorded, the 1.3 step is not run even though it would fail, and the log
            // keeps its one entry.
            app.SaveVersion();
            UpdaterManager upToDate = new UpdaterManager(new RAApp("Machining", "Machining", "1.3"));
            upToDate.Add(new StepUpdater("1.3", "1.4", log, false));
            Assert.True(upToDate.Update());
            Assert.Single(log);
        }
    }
}

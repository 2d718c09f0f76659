/*
 * One recorded test: a named folder of RAction steps that can be saved, replayed and checked.
 * Name, Folder and Actions are persisted as XML, while status, timing, assert counts, messages and
 * diffs are runtime results marked XmlIgnore, so a loaded case starts as NotRun. Run executes the
 * actions in order, compares the RAPID output and applies custom checks. Assert counts against
 * this case while TestContext holds it as CurrentTestCase. Paths come in two sets: the stored
 * fixture under TestCasesDir and the per-run copy under TestCasesDirInRunning.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DRAVEVIO.Robotics.MachiningPlus;
using System.IO;
using System.Xml.Serialization;
using DRAVEVIO.Robotics.Process.App;
using System.Diagnostics;

namespace DRAVEVIO.Robotics.AutoTest
{
    [Serializable, XmlInclude(typeof(CAMTestCase))]
    public class TestCase
    {
        public const String kRapidDir = "RAPID";
        private String _name;
        private String _folder;
        private List<RAction> _actions;
        private TestCaseStatus _status;
        private Int64 _elapsed;
        private Boolean _exceptionThrown;
        private Int32 _assertCount;
        private Int32 _passedAssertCount;
        private StringBuilder _message;
        private List<FileDiff> _fileDiffs;

        public String Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public String Folder
        {
            get { return _folder; }
            set { _folder = value; }
        }
        public List<RAction> Actions
        {
            get { return _actions; }
            set { _actions = value; }
        }
        /// <summary>
        /// Folder "Case1" gives &lt;TestCasesDir&gt;\Case1, and RapidPath appends RAPID to that.
        /// </summary>
        [XmlIgnore]
        public String Path
        {
            get
            {
                return System.IO.Path.Combine(new String[] {
                    TestContext.TestCasesDir,
                    this.Folder
                });
            }
        }
        [XmlIgnore]
        public String RapidPath
        {
            get
            {
                return System.IO.Path.Combine(Path, kRapidDir);
            }
        }
        /// <summary>
        /// Valid only once TestContext.Run has set TestCasesDirInRunning; before that it is null
        /// and Path.Combine throws ArgumentNullException.
        /// </summary>
        [XmlIgnore]
        public String PathInRunning
        {
            get
            {
                return System.IO.Path.Combine(new String[] {
                    TestContext.TestCasesDirInRunning,
                    this.Folder
                });
            }
        }
        [XmlIgnore]
        public String RapidPathInRunning
        {
            get
            {
                return System.IO.Path.Combine(PathInRunning, kRapidDir);
            }
        }
        [XmlIgnore]
        public TestCaseStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }
        [XmlIgnore]
        public Int64 Elapsed
        {
            get { return _elapsed; }
            set { _elapsed = value; }
        }
        [XmlIgnore]
        public Boolean ExceptionThrown
        {
            get { return _exceptionThrown; }
            set { _exceptionThrown = value; }
        }
        [XmlIgnore]
        public Int32 AssertCount
        {
            get { return _assertCount; }
            set { _assertCount = value; }
        }
        [XmlIgnore]
        public Int32 PassedAssertCount
        {
            get { return _passedAssertCount; }
            set { _passedAssertCount = value; }
        }
        [XmlIgnore]
        public StringBuilder Message
        {
            get { return _message; }
            set { _message = value; }
        }
        [XmlIgnore]
        public List<FileDiff> FileDiffs
        {
            get { return _fileDiffs; }
            set { _fileDiffs = value; }
        }
        public TestCase()
        {
            Status = TestCaseStatus.NotRun;
            Actions = new List<RAction>();
            Elapsed = 0;
            Message = new StringBuilder();
            FileDiffs = new List<FileDiff>();
        }
        public void AddAction(RAction action)
        {
            // Sets the back-reference so the action knows its owning case; it is not serialized,
            // so Load sets it again.
            action.TestCase = this;
            this.Actions.Add(action);
        }

        /// <summary>
        /// SetUp() - only sets the test fixture environment
        /// </summary>
        protected virtual void SetUp()
        {
        }

        /// <summary>
        /// TearDown() - cleans up every recorded action
        /// </summary>
        protected virtual void TearDown()
        {
            // Actions are cleaned in recorded order; Run calls this at its end, and CleanFixture
            // calls it on demand.
            foreach (RAction action in this.Actions)
            {
                action.Clean();
            }
        }

        /// <summary>
        /// Save() - create the test directory to save the test fixture and save the RAction(s)
        /// </summary>
        public void Save()
        {
            // Both folders are created before any action saves; CreateDirectory does nothing if
            // they already exist.
            Directory.CreateDirectory(Path);
            Directory.CreateDirectory(RapidPath);
            foreach (RAction action in Actions)
            {
                action.Save();
            }
        }

        /// <summary>
        /// Hook for subclass checks. It runs after the RAPID comparison inside the same try block,
        /// so its asserts and exceptions are recorded the same way.
        /// </summary>
        public virtual void CompareCustom()
        {
        }

        /// <summary>
        /// CleanFixture() - only clean the test directory
        /// </summary>
        public void CleanFixture()
        {
            this.TearDown();
        }

        /// <summary>
        /// Run() - run the test case and automatically call SetUp() and TearDown()
        /// </summary>
        public void Run()
        {
            // SetUp runs before the timer starts and outside the try, so its time is not counted
            // and its exceptions are not caught here.
            SetUp();
            Message.Clear();            
            FileDiffs.Clear();
            Stopwatch sw = new Stopwatch();
            sw.Start();
            try
            {
                RALogger.Debug("Run Test {0}", Name);
                // The counters restart on each run; Assert increments them through
                // TestContext.CurrentTestCase.
                this.AssertCount = 0;
                this.PassedAssertCount = 0;
                this.ExceptionThrown = false;
                foreach (RAction action in Actions)
                {
                    RALogger.Debug("Execute Action: {0}", action.Id);
                    action.Execute();
                }
                RALogger.Debug("  Compare Rapid files");
                TestHelper.AssertRapidFilesAreEqual(this);
                CompareCustom();
            }
            catch (Exception ex)
            {     
                // A failed assert skips the remaining steps but is not flagged as an exception.
                // Any other exception sets ExceptionThrown and is logged as a warning. Both kinds
                // add their message to Message.
                if(!(ex is RAssertException))
                {
                    this.ExceptionThrown = true;                
                    RALogger.Warning(ex.Message);
                }
                Message.AppendLine(ex.Message);
            }
            // Passes only with no unexpected exception and every counted assert passed, e.g. 3 of
            // 3. A failed assert leaves 3 counted and 2 passed, so the case fails. No asserts and
            // no exception means 0 of 0, which passes.
            if (!ExceptionThrown && this.AssertCount == this.PassedAssertCount)
            {
                this.Status = TestCaseStatus.Passed;
            }
            else
            {
                this.Status = TestCaseStatus.Failed;
            }
            // The elapsed time excludes SetUp and TearDown.
            sw.Stop();
            this.Elapsed = sw.ElapsedMilliseconds;
            RALogger.Info("{0} Elapsed: {1}ms", Name, Elapsed);
            Message.AppendFormat("Elapsed: {0}ms", Elapsed);
            TearDown();
        }
    }
}

/*
 * Singleton hub of the test tool, reached through Instance. It holds the loaded cases, the case
 * being recorded (TestCase), the case currently running (CurrentTestCase), the status and the last
 * report. Recording uses StartRecord, then Record for each action, then SaveTestCase and
 * StopRecord. Run sets CurrentTestCase for each case, writes to a fresh timestamped folder and
 * builds the report. Each case is stored as its own TestContext.xml in a subfolder of
 * TestCasesDir, and Load gathers them back into Instance.
 */
using DRAVEVIO.Robotics.Process.App;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

namespace DRAVEVIO.Robotics.AutoTest
{
    [Serializable, XmlRoot("TestContext", Namespace = "", IsNullable = false)]
    public class TestContext
    {
        private static TestContext _instance;
        private TestStatus _status;
        private List<TestCase> _testCases;
        private TestCase _currentTestCase;
        private TestCase _testCase;
        private TestReport _report;        
        private static String _testCasesDirInRunning;
        public static TestContext Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new TestContext();
                return _instance;
            }
            set
            {
                _instance = value;
            }
        }
        [XmlIgnore]
        public TestStatus Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
            }
        }
        [XmlIgnore]
        public Boolean IsRecording
        {
            get
            {
                return Status == TestStatus.Recording;
            }
        }
        /// <summary>
        /// The only member that gets serialized; each saved XML file holds a context whose list has
        /// a single case.
        /// </summary>
        public List<TestCase> TestCases
        {
            get
            {
                return _testCases;
            }
            set
            {
                _testCases = value;
            }
        }
        [XmlIgnore]
        public TestCase CurrentTestCase
        {
            get
            {
                return _currentTestCase;
            }
            set
            {
                _currentTestCase = value;
            }
        }
        [XmlIgnore]
        public TestCase TestCase
        {
            get
            {
                return _testCase;
            }
            set
            {   
                _testCase = value;
            }
        }
        [XmlIgnore]
        public TestReport Report
        {
            get
            {
                return _report;
            }
            set
            {
                _report = value;
            }
        }
        private TestContext()
        {
            this.Status = TestStatus.Idle;
            this.TestCases = new List<TestCase>();
        }
        public static String RootDir
        {
            get
            {
                String curDir = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // Relative to the folder of the executing assembly, e.g. <bin>\..\Machining\Test;
                // Path.Combine leaves the ".." in place.
                return System.IO.Path.Combine(curDir, @"..\Machining\Test");
            }
        }
        public static String TestCasesDir
        {
            get
            {
                return System.IO.Path.Combine(RootDir, "TestCases");
            }
        }
        public static String TestCasesDirInRunning
        {
            get
            {
                return _testCasesDirInRunning;
            }
            set
            {
                _testCasesDirInRunning = value;
            }
        }
        public static String FilePath
        {
            get
            {
                // Built from the folder held by UCTestCase.Instance, so Save writes into that
                // folder.
                return TestCasesDir + @"\" + UCTestCase.Instance.Folder + @"\TestContext.xml";
            }
        }
        public static TestContext Load()
        {
            // Rebuilds Instance's list in place and returns Instance, not the deserialized
            // objects.
            Instance.TestCases.Clear();
            TestContext testContext = null;
            try
            {
                foreach (String directory in Directory.GetDirectories(TestCasesDir))
                {
                    // Only files named exactly TestContext.xml in the direct subfolders are read;
                    // deeper folders are not searched.
                    foreach (String fileName in Directory.GetFiles(directory))
                    {
                        FileInfo fileInfo = new FileInfo(fileName);
                        if (fileInfo.Name.Equals("TestContext.xml"))
                        {
                            testContext = XMLSerializer<TestContext>.Load(fileName, SerializedFormat.Document);
                            foreach (TestCase testCase in testContext.TestCases)
                            {
                                Instance.TestCases.Add(testCase);
                                foreach (RAction action in testCase.Actions)
                                {
                                    // Action back-references are XmlIgnore, so they are restored
                                    // here after deserializing.
                                    action.TestCase = testCase;
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {
            }
            // Also reached after an exception, which ends the scan without notice; cases added
            // before it stay in the list.
            return Instance;
        }
        public Boolean CheckTestCaseName(String name)
        {
            return this.TestCases.Exists(item => item.Name == name);
        }
        public void Save(TestCase tc)
        {
            if (!Directory.Exists(TestCasesDir))
            {
                Directory.CreateDirectory(TestCasesDir);
            }
            // Copies the context and narrows the copy to one case, so the file holds only tc while
            // the live list stays untouched.
            TestContext tmpCtx = Instance.Clone();
            tmpCtx.TestCases.Clear();
            tmpCtx.TestCases.Add(tc);
            XMLSerializer<TestContext>.Save(tmpCtx, FilePath);
        }
        public void RemoveTestCase(TestCase testCase)
        {
            if (testCase != null)
            {
                // The folder and everything under it are deleted; a null case is ignored.
                if (Directory.Exists(testCase.Path))
                {
                    Directory.Delete(testCase.Path, true);
                }
                this.TestCases.Remove(testCase);
            }
        }
        /// <summary>
        /// Deep copy by XML round trip through a temp file; only serialized members carry over.
        /// </summary>
        public TestContext Clone()
        {
            TestContext source = Instance;
            string file = System.IO.Path.GetTempFileName();
            XMLSerializer<TestContext>.Save(source, file);
            TestContext copy = XMLSerializer<TestContext>.Load(file);
            File.Delete(file);
            return copy;
        }

        /// <summary>
        /// Needs a recorded TestCase. It names it, writes its folders and actions, adds it to the
        /// list, writes its XML and refreshes the tree; with no case it only logs.
        /// </summary>
        public void SaveTestCase(String name, String folder)
        {
            if (this.TestCase != null)
            {
                this.TestCase.Name = name;
                this.TestCase.Folder = folder;
                this.TestCase.Save();
                this.TestCases.Add(this.TestCase);
                this.Save(this.TestCase);
                UCTestExplorer.Instance.UpdateTree();
            }
            else
            {
                DRAVEVIO.Robotics.Process.App.RALogger.Warning("SaveTestCase: TestCase is null");
            }
        }
        public void StartRecord()
        {
            Status = TestStatus.Recording;
            // The default name is "Test" followed by the current time down to hundredths of a
            // second, year first.
            TestCase.Name = String.Format("Test{0:yyyyMMddHHmmssff}", DateTime.Now);
        }
        public void StopRecord()
        {
            Status = TestStatus.Idle;
            // Clearing TestCase ends the recording; Record then does nothing because Status is
            // Idle.
            TestCase = null;
        }
        public void Record(RAction action)
        {
            // Actions outside a recording are ignored. During one, the action's own hook runs
            // first, then the action joins the case and the UI list.
            if (Status == TestStatus.Recording)
            {
                action.OnRecord();
                TestCase.AddAction(action);
                UCTestCase.Instance.AddAction(action);
            }
        }
        public void RunAll()
        {
            DRAVEVIO.Robotics.Process.App.RALogger.Info("Run all test cases");
            Run(TestCases);
        }
        public void Run(TestCase testCase)
        {
            Run(new List<TestCase>() { testCase });
        }
        public void Run(List<TestCase> testCases)
        {
            // Each run replaces Report, so it describes only this batch.
            Report = new TestReport(testCases);
            Stopwatch sw = new Stopwatch();
            sw.Start();
            Status = TestStatus.Playing;
            // Output goes to a new folder under RootDir named by the time to hundredths of a
            // second. If that name already exists, the folder is emptied rather than reused with
            // old files.
            TestCasesDirInRunning = System.IO.Path.Combine(RootDir, DateTime.Now.ToString("yyyyMMddHHmmssff"));
            if (Directory.Exists(TestCasesDirInRunning))
            {
                TestHelper.Empty(TestCasesDirInRunning);
            }
            else
            {
                Directory.CreateDirectory(TestCasesDirInRunning);
            }
            foreach (TestCase testCase in testCases)
            {
                // Set before each case runs so Assert counts against it; cleared after the batch
                // so later asserts are ignored.
                CurrentTestCase = testCase;                
                testCase.Run();
            }
            CurrentTestCase = null;            
            sw.Stop();            
            // The report's time covers the whole batch, including each case's SetUp and TearDown.
            Report.Elapsed = sw.Elapsed;
            Report.Generate();
            Status = TestStatus.Idle;
        }
    }
}

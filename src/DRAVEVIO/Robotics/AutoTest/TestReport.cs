/*
 * Writes an HTML report of a test run by copying a template line by line and replacing marker tags
 * with generated content. The title and summary come from the running test-case directory and the
 * pass counts. The status and tests tags expand into status and per-case table rows. The diffs tag
 * expands into blocks of file text for failed cases, and the js tag into script calls on those
 * blocks. The diff link, the heading anchor, the wrapper ids and the script selectors all come
 * from GetTestCaseAnchor and GetTestCaseFileId, so they stay in step. Elapsed must be set before
 * Generate, and each case's FileDiffs must already be filled by the comparison helpers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace DRAVEVIO.Robotics.AutoTest
{
    public class TestReport
    {
        /// <summary>
        /// Tags are found by substring. The title tag is replaced inside its line; a line holding
        /// any other tag is replaced whole by the generated content.
        /// </summary>
        private const string kTagTitle = "<%= title %>";
        private const string kTagSummary = "<%= summary %>";
        private const string kTagStatus = "<%= status %>";
        private const string kTagTests = "<%= tests %>";
        private const string kTagDiffs = "<%= diffs %>";
        private const string kTagJs = "<%= js %>";

        /// <summary>
        /// These paths are relative to the report, which is written into the running test-cases
        /// directory.
        /// </summary>
        private const string kImageFailed = @"../assets/images/test_failed.png";
        private const string kImagePassed = @"../assets/images/test_passed.png";
        private const string kImageNotRun = @"../assets/images/test_notrun.png";

        private const string kStatusBarString = "<tr><td><img src=\"{0}\"></td><td>{1} {2}</td></tr>";
        private const string kTestRow = "<tr><td>{0}</td><td><img src=\"{1}\"></td><td>{2}</td><td>{3}</td></tr>";

        public List<TestCase> TestCases { get; set; }

        private TimeSpan elapsed;

        /// <summary>
        /// The report keeps its own list, so adding or removing cases in the caller's list
        /// afterwards does not change it.
        /// </summary>
        public TestReport(List<TestCase> testCases)
        {
            this.TestCases = new List<TestCase>();
            this.TestCases.AddRange(testCases);
        }

        /// <summary>
        /// Default report template.
        /// </summary>
        public string TemplateFile
        {
            get
            {
                return Path.Combine(TestContext.RootDir, @"assets/report_template.html");
            }
        }

        public string ReportFile
        {
            get
            {
                // A new StreamWriter on this path overwrites any earlier report.
                string file = Path.Combine(TestContext.TestCasesDirInRunning, "report.html");
                return file;
            }
        }

        public string Title
        {
            get
            {
                // FileInfo.Name gives the last path segment, so a directory ending in "Run1"
                // yields "Test Cases Run1".
                string title = string.Format("Test Cases {0}", new FileInfo(TestContext.TestCasesDirInRunning).Name);
                return title;
            }
        }

        public int TotalCount
        {
            get
            {
                return TestCases.Count;
            }
        }

        public int PassedCount
        {
            get
            {
                return TestCases.Count((item => item.Status == TestCaseStatus.Passed));
            }
        }

        public int FailedCount
        {
            get
            {
                return TestCases.Count((item => item.Status == TestCaseStatus.Failed));
            }
        }

        public bool Passed
        {
            // Passed needs every case to be Passed. A case in any other status makes it false even
            // though FailedCount counts only Failed cases. An empty list counts as passed (0 ==
            // 0).
            get { return TotalCount == PassedCount; }
        }

        public TimeSpan Elapsed { get { return elapsed; } set { elapsed = value; } }

        public string ElapsedString
        {
            get
            {
                // The colons are escaped for the custom format; 75 seconds prints as "00:01:15".
                return Elapsed.ToString(@"hh\:mm\:ss");
            }
        }

        public string GetTestCaseAnchor(TestCase testCase)
        {
            // The diff link in the tests table and the h3 id in the diffs section both use this,
            // so the link jumps to the right heading.
            return string.Format("testcase-diff-{0}", testCase.Folder);
        }

        public string GetTestCaseFileId(TestCase testCase, FileDiff fileDiff)
        {
            // The dots are replaced because the "#id" selector written for the js tag would read
            // "main.mod" as id "main" plus class "mod". For Folder "T1" and file "main.mod" the id
            // is "test-wrapper-T1-main-mod".
            return string.Format("test-wrapper-{0}-{1}", testCase.Folder, fileDiff.LeftName.Replace('.','-'));
        }

        public void Generate()
        {
            string[] lines = File.ReadAllLines(TemplateFile);
            StreamWriter sw = new StreamWriter(ReportFile);

            foreach (var line in lines)
            {
                string newLine = line;
                // The tags are checked in this order, so a line holding two tags is handled only
                // by the first branch that matches.
                if (line.Contains(kTagTitle))
                {
                    newLine = line.Replace(kTagTitle, this.Title);
                    sw.WriteLine(newLine);
                }
                else if (line.Contains(kTagSummary))
                {
                    newLine = string.Format("<strong>Test Run {0}</strong> (Total Run Time: {1})", Passed ? "Passed" : "Failed", ElapsedString);
                    sw.WriteLine(newLine);
                }
                else if (line.Contains(kTagStatus))
                {
                    // The failed row appears only when the run did not pass; the passed row is
                    // always written.
                    if (!Passed)
                    {
                        sw.WriteLine(string.Format(kStatusBarString, kImageFailed, FailedCount, "Test(s) Failed"));
                    }

                    sw.WriteLine(string.Format(kStatusBarString, kImagePassed, PassedCount, "Test(s) Passed"));

                }
                else if (line.Contains(kTagTests))
                {
                    foreach (var item in TestCases)
                    {
                        TestCase testCase = item;

                        // default
                        string img = kImageNotRun;
                        string diff = string.Empty;

                        if (testCase.Status == TestCaseStatus.Failed)
                        {
                            img = kImageFailed;
                            // A failed case gets a diff link only when at least one of its files
                            // differs; a failure with no differing file shows no link.
                            if (testCase.FileDiffs.Exists((fileDiff => fileDiff.IsDiff)))
                            {
                                diff = string.Format("<a href=\"#{0}\">Diff</a>", GetTestCaseAnchor(testCase));
                            }
                        }
                        else if (testCase.Status == TestCaseStatus.Passed)
                        {
                            img = kImagePassed;
                        }
                        else
                        {
                            img = kImageNotRun;
                        }

                        sw.WriteLine(kTestRow, testCase.Name, img, testCase.Message.ToString(), diff);
                    }
                }
                else if(line.Contains(kTagDiffs))
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (var item in TestCases)
                    {
                        TestCase testCase = item;

                        // Only failed cases get a section, and only their differing files get a
                        // wrapper. The js tag walks the same cases and files, so each script call
                        // finds its wrapper.
                        if(testCase.Status == TestCaseStatus.Failed)
                        {
                            sb.AppendFormat("<h3 id=\"{0}\">{1}</h3>", GetTestCaseAnchor(testCase), testCase.Name);
                            sb.AppendLine("<div class=\"container\">");
                            
                            foreach (var fd in testCase.FileDiffs)
                            {
                                FileDiff fileDiff = fd;

                                if (fileDiff.IsDiff)
                                {
                                    sb.AppendFormat("<div id=\"{0}\">", GetTestCaseFileId(testCase, fileDiff));
                                    sb.AppendFormat("<strong>{0}</strong>", fileDiff.LeftName);

                                    // all line changed
                                    sb.Append("<div class=\"changed\">");
                                    // The "changed" block holds the running (right) lines and the
                                    // "original" pre holds the expected (left) lines. The "diff"
                                    // pre is left empty. Line numbers start at 0000.
                                    for (int i = 0; i < fileDiff.RightLines.Count; i++)
                                    {
                                        // HtmlEncode keeps characters such as < and & in file text
                                        // from being read as markup.
                                        sb.AppendFormat("{0:0000} {1}\n", i, System.Net.WebUtility.HtmlEncode(fileDiff.RightLines[i]));
                                    }
                                    sb.AppendLine("</div>");

                                    sb.AppendLine("<div class=\"row\">");
                                    sb.AppendLine("<div class=\"col-md-6\">");
                                    sb.AppendLine("<pre class=\"original brush:rapid;toolbar:false;\">");
                                    for (int i = 0; i < fileDiff.LeftLines.Count; i++)
                                    {
                                        sb.AppendFormat("{0:0000} {1}\n", i, System.Net.WebUtility.HtmlEncode(fileDiff.LeftLines[i]));
                                    }
                                    sb.AppendLine("</pre>");
                                    sb.AppendLine("</div>");

                                    sb.AppendLine("<div class=\"col-md-6\">");
                                    sb.AppendLine("<pre class=\"diff brush:rapid;toolbar:false;\">");
                                    sb.AppendLine("</pre>");
                                    sb.AppendLine("</div>");

                                    sb.AppendLine("</div>");

                                    sb.AppendLine("</div>");
                                }
                            }

                            sb.AppendLine("</div>");
                        }
                    }

                    // When nothing failed, the tag line is dropped and nothing takes its place.
                    if(sb.Length > 0)
                    {
                        sw.WriteLine(sb.ToString());
                    }
                }
                else if(line.Contains(kTagJs))
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (var item in TestCases)
                    {
                        TestCase testCase = item;

                        if (testCase.Status == TestCaseStatus.Failed)
                        {
                            foreach (var fd in testCase.FileDiffs)
                            {
                                FileDiff fileDiff = fd;

                                if (fileDiff.IsDiff)
                                {
                                    // For each differing file, a prettyTextDiff call and a call
                                    // that empties the wrapper's "changed" block are written,
                                    // targeting the ids built the same way as in the diffs
                                    // section.
                                    sb.AppendFormat("$(\"#{0}\").prettyTextDiff();\n", GetTestCaseFileId(testCase, fileDiff));
                                    sb.AppendFormat("$(\"#{0} .changed\").empty();\n", GetTestCaseFileId(testCase, fileDiff));
                                }
                            }
                        }
                    }

                    if (sb.Length > 0)
                    {
                        sw.WriteLine(sb.ToString());
                    }
                }
                else 
                {
                    sw.WriteLine(line);
                }
            }

            // Close flushes the buffered output; the report file is incomplete until then.
            sw.Close();
        }
    }
}

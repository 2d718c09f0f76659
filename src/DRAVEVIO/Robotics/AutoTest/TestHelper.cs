/*
 * Helpers for the automated tests: they compare generated program files with expected ones, clear
 * directories and open the HTML report. AssertRapidFilesAreEqual pairs the files of a test case's
 * expected and running directories and calls CompareFile for each pair. CompareFile records each
 * pair's lines in a FileDiff. It then normalises every line with GetFormatDigit before comparing,
 * so spacing, exponent notation and decimal precision don't count as differences. GetFormatDigit
 * relies on Convert_e_to_Double to expand exponent numbers. Failing comparisons are marked on the
 * FileDiff, which the test case keeps in its FileDiffs list for later reporting.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using DRAVEVIO.Robotics.Process.App;
using System.Windows.Forms;
using System.Diagnostics;

namespace DRAVEVIO.Robotics.AutoTest
{
    using Math = System.Math;
	public class TestHelper
	{
        // match x.xxxE-xx
        private static readonly Regex kRegexSmallNumberToZero = new Regex(@"\d\.\d+E-\d{2,}", RegexOptions.Compiled);

        // for -0000.0000
        private static readonly Regex kRegexNegativeZeroToZero = new Regex(@"(-0)(\.0+)?([^\d.]|$)", RegexOptions.Compiled);

        /// <summary>
        /// Returns null for null input. Step one replaces each d.ddE-dd number with a negative
        /// exponent of two or more digits by "0", so "1.5E-10" becomes "0". Step two drops the sign
        /// of a negative zero: "-0.000;" becomes "0.000;", and "-0" at the end becomes "0". "-0.5"
        /// and "-0.05" are untouched, because the zero run must be followed by a non-digit, non-dot
        /// character or the end. The order matters: "-1.5E-10" first becomes "-0", then "0".
        /// </summary>
        public static string RefineString(string src)
        {
            string s = null;
            if (src != null)
            {
                s = kRegexSmallNumberToZero.Replace(src, "0");
                s = kRegexNegativeZeroToZero.Replace(s, match => {
                    string matchText = match.ToString();
                    // The match text begins with the '-', so Substring(1) keeps the zero, its
                    // fraction and the trailing delimiter that the regex consumed.
                    return matchText.Substring(1);
                });
            }
            return s;
        }

        /// <summary>
        /// Compare file
        /// </summary>
        public static bool CompareFile(FileDiff diff, string file0, string file1)
        {
            // Lines are compared up to the shorter file's length, and files of different lengths
            // differ. Both full line lists are stored in the diff for the report either way.
            int index = 0;
            string[] lines0 = File.ReadAllLines(file0);
            string[] lines1 = File.ReadAllLines(file1);

            // Both line lists are stored before any comparison, so the report gets the full text
            // even when the files differ on the first line.
            diff.LeftLines.AddRange(lines0);
            diff.RightLines.AddRange(lines1);

            for (int i = 0; i < Math.Min(lines0.Length, lines1.Length); i++)
            {
                string leftLine = lines0[i];
                string rightLine = lines1[i];

                string leftCompact = Regex.Replace(leftLine, @"\s", "");
                string rightCompact = Regex.Replace(rightLine, @"\s", "");

                string leftFormatted = GetFormatDigit(leftCompact);
                string rightFormatted = GetFormatDigit(rightCompact);
            }

            // Each line has all whitespace removed and is then normalised, so "x := 1.5;" and
            // "x:=1.500000;" both become "x,1.50000" and compare equal.
            for (int i = 0; i < Math.Min(lines0.Length, lines1.Length); i++)
            {
                index = i + 1;
                string leftLine = lines0[i];
                string rightLine = lines1[i];

                string leftCompact = Regex.Replace(leftLine, @"\s", "");
                string rightCompact = Regex.Replace(rightLine, @"\s", "");

                string leftFormatted = GetFormatDigit(leftCompact);
                string rightFormatted = GetFormatDigit(rightCompact);
                // The first differing line marks the diff and returns at once; later lines are not
                // compared.
                if (leftFormatted != rightFormatted)
                {
                    diff.IsDiff = true;

                    return false;
                }
            }

            // This runs only when every shared line matched, so a longer file fails here.
            if (lines0.Length != lines1.Length)
            {
                diff.IsDiff = true;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds a canonical form used only for equality. Exponent numbers are expanded; brackets
        /// and semicolons are dropped; ":=" and "," split tokens, which are rejoined with commas.
        /// Every token containing a dot gets exactly five fraction digits, rounded half-up on the
        /// sixth.
        /// </summary>
        static public string GetFormatDigit(string Source)
        {
            // Matches optional digits, an optional dot, digits, then E with an optional minus and
            // digits. It is case-insensitive, so "1e3" also matches.
            Regex exponentRegex = new Regex(@"\d*\.?\d+E\-?\d+", RegexOptions.IgnoreCase);

            #region Exponent expansion and integer padding
            if (exponentRegex.IsMatch(Source))
            {
                // Each pass replaces the first exponent form still in Source with the expansion of
                // that pass's match. string.Replace swaps all its occurrences. The loop stops once
                // no exponent form remains.
                foreach (Match match in exponentRegex.Matches(Source))
                {
                    if (exponentRegex.IsMatch(Source))
                    {
                        string matchText = match.Value;
                        Source = Source.Replace(exponentRegex.Match(Source).Value, Convert_e_to_Double(matchText));
                    }
                    else
                    {
                        break;
                    }
                }
            }


            // CompareFile has already removed whitespace, so the spaces made from ":=" and "," are
            // the only separators: "[1,2.5]" becomes "1 2.5".
            string _source = Source.Replace("[", "").Replace("]", "").Replace(";", "").Replace(":=", " ").Replace(",", " ");
            // Number of fraction digits kept in every decimal token.
            int Scale = 5;
            var OutPutStr =_source.Split(' ');
            int outputCount= 0;
            for (int i = 0; i < OutPutStr.Length; i++)
            {
                var t = OutPutStr[i];
                // Only plain integers without a leading zero match, such as "42" or "-7"; "0" and
                // "007" are left as they are.
                Regex NumberRgx = new Regex("^-?[1-9]\\d*$");//纯数字匹配
                if (NumberRgx.IsMatch(t))
                {
                    double Tvalue = double.Parse(t);
                    // Adding 0.1^10 (1e-10) gives the integer a fraction, so it takes the decimal
                    // path below. 42 becomes "42.0000000001", which rounds to "42.00000", the same
                    // as "42.0".
                    Tvalue = Tvalue + Math.Pow(0.1, Scale + 5);
                    OutPutStr[i] = Tvalue.ToString();
                }
                else
                {
                    continue;
                }
            }
            // The tokens are rejoined and expanded again in case ToString produced exponent
            // notation.
            string expanded = string.Join(",", OutPutStr);
            if (exponentRegex.IsMatch(expanded))
            {
                foreach (Match match in exponentRegex.Matches(expanded))
                {
                    if (exponentRegex.IsMatch(expanded))
                    {
                        string matchText = match.Value;
                        expanded = expanded.Replace(exponentRegex.Match(expanded).Value, Convert_e_to_Double(matchText));
                    }
                    else
                    {
                        break;
                    }
                }
            }
            #endregion

            string[] tokens = expanded.Split(',');
            string[] output = new string[expanded.Split(',').Length];
            foreach (string item in tokens)
            {
                int i = 0;
                // Tokens without a dot, such as "x" or "0", pass through unchanged.
                if (!item.Contains('.'))
                {
                    output[outputCount] = item;
                    outputCount++;
                    continue;
                }
                else
                {
                    
                    // i counts characters up to and including the first dot, so Substring(0, i) is
                    // the whole part with its dot.
                    foreach (char c in item)
                    {
                        i++;
                        if (c.Equals('.'))
                        {
                            //mod 操作返回原样
                            Regex modRegex = new Regex(@"\.\bmod\b");
                            // Tokens with ".mod" are copied unchanged.
                            if (modRegex.IsMatch(item))
                            {
                                output[outputCount] = item;
                                outputCount++;
                                break;
                            }

                            //取小数位数小于等于5位
                            if (item.Length - item.LastIndexOf(".") < 7)
                            {
                                string wholePart = item.Substring(0, i);
                                string fraction = item.Substring(i);
                                string originalFraction = fraction;
                                for (int j = 0; j < Scale - originalFraction.Length; j++)
                                {
                                    fraction = fraction + "0";
                                }
                                output[outputCount] = wholePart + fraction;
                                outputCount++;
                            }
                            else if (item.Length - item.LastIndexOf(".") == 7)
                            {
                                string wholePart = item.Substring(0, i);
                                string fraction = item.Substring(i);
                                int fractionValue = int.Parse(fraction);
                                fractionValue = fractionValue + 5;
                                string fractionText = fractionValue.ToString();
                                string rounded = fractionText.PadLeft(Scale + 1, '0').Substring(0, Scale);
                                output[outputCount] = wholePart + rounded;
                                outputCount++;
                            }
                            else
                            {
                                // More than six digits: Remove cuts after the sixth fraction
                                // digit, then the same add-5 rounding applies. "42.0000000001"
                                // becomes "42.000000", 0+5=5, padded to "000005", giving
                                // "42.00000".
                                var a = item.Remove(i + Scale + 1);
                                string wholePart = a.Substring(0, i);
                                string fraction = a.Substring(i);
                                int fractionValue = int.Parse(fraction);
                                fractionValue = fractionValue + 5;
                                string fractionText = fractionValue.ToString();
                                string rounded = fractionText;
                                
                                if (fractionText.Length == Scale + 1)
                                {
                                    var b =fractionText.Substring(0, Scale);
                                    var out_c = wholePart + b;
                                    output[outputCount] = out_c;
                                    outputCount++;
                                }
                                else
                                {
                                    // Sums shorter than six digits lost their leading zeros in
                                    // int.Parse, so they are restored before the first five are
                                    // taken.
                                    for (int j = 0; j < Scale + 1 - fractionText.Length; j++)
                                    {
                                       
                                        rounded = "0" + rounded;
                                    }
                                    var b = rounded.Substring(0, Scale);
                                    var out_c = wholePart + b;
                                    output[outputCount] = out_c;
                                    outputCount++;
                                }
                                
                            }
                            break;
                        }
                        
                    }
                }
            }
            // Output slots follow the token order, so the commas line up with the separators of
            // the input.
            return string.Join(",", output);//返回
        }

#region Exponent notation
        /// <summary>
        /// Each exponent substring is parsed as a double, then converted to decimal, whose ToString
        /// writes positional notation: "2.5E2" becomes "250" and "1.5E-3" becomes "0.0015".
        /// Convert.ToDecimal throws OverflowException for values beyond decimal's range.
        /// </summary>
        static public string Convert_e_to_Double(string text)
        {
            Regex exponentRegex = new Regex(@"\d*\.?\d+E\-?\d+", RegexOptions.IgnoreCase);
            var output = text;
            var matches = exponentRegex.Matches(text);
            foreach (Match match in matches)
            {
                var number_e = match.Groups[0].Value;
                var number_to = Convert.ToDecimal(Convert.ToDouble(number_e));
                output = output.Replace(number_e, number_to.ToString());

            }
            return output;
        }
#endregion

        /// <summary>
        /// Assert each rapid file are equal.
        /// </summary>
		public static void AssertRapidFilesAreEqual(TestCase testCase)
		{
            // Files are paired by their position in the two listings, not by name, so the expected
            // and running directories must hold matching sets.
            string[] paths = Directory.GetFiles(testCase.RapidPath);
            string[] pathsInRunning = null;
            if(Directory.Exists(testCase.RapidPathInRunning))
            {
                pathsInRunning = Directory.GetFiles(testCase.RapidPathInRunning);
            }

            // not exist directory should throw exception
            Assert.IsTrue(pathsInRunning != null && pathsInRunning.Length > 0);
            Assert.AreEqual(paths.Length, pathsInRunning.Length);
            for(int i = 0; i < pathsInRunning.Length; i++)
            {
                RALogger.Debug("  Compare file {0}", new FileInfo(pathsInRunning[i]).Name);

                // The FileDiff joins the test case before the assertion, so the report gets it
                // whether the comparison passes or fails.
                FileDiff fileDiff = new FileDiff(new FileInfo(paths[i]).Name, new FileInfo(pathsInRunning[i]).Name);
                testCase.FileDiffs.Add(fileDiff);
                Assert.IsTrue(CompareFile(fileDiff, paths[i], pathsInRunning[i]));
            }
		}

        /// <summary>
        /// Deletes every file and every subdirectory (recursively) but keeps the directory itself;
        /// a missing directory is a no-op.
        /// </summary>
        public static void Empty(string dirname)
        {
            DirectoryInfo dir = new DirectoryInfo(dirname);
            if (dir.Exists)
            {
                foreach (FileInfo fi in dir.GetFiles())
                {
                    fi.Delete();
                }

                foreach (var di in dir.GetDirectories())
                {
                    di.Delete(true);
                }
            }
        }

        public static void OpenReportInBrower(string uri)
        {
            // An existing file is passed to RAApp.OpenURL; otherwise a message box titled with
            // Resources.AutoTest names the missing path.
            if (File.Exists(uri))
            {
                RAApp.OpenURL(uri);
            }
            else
            {
                MessageBox.Show(string.Format("{0} Not Found", uri), Resources.AutoTest);
            }
        }
	}
}

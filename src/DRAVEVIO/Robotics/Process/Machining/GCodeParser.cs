/*
 * Turns a G-code text file into a list of CLBaseInfo moves by matching each line's letter-number
 * words against a rule library. UpdateCNCRuleLibrary must load the library first, because
 * PreProcess and ParseLine read it without a null check. PreProcess scans the file once into a
 * GcodeDigest holding the TCP mode flag, up to two axis letters and the sub-coordinates used.
 * Parse then feeds each line through ParseLine into one GCStateData, whose state carries from line
 * to line, and executes it into a result. Parse reads whether the digest found axis names, so
 * PreProcess should run before it.
 */
using System;
using System.Linq;
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// Summary description for GCodeParser.
    /// </summary>
    public class GCodeParser : CNCCodeParser
    {
        /// <summary>
        /// Set only by UpdateCNCRuleLibrary. It is null before the first load and after a failed
        /// one.
        /// </summary>
        private GcodeRuleLibrary _ruleLibrary;
        /// <summary>
        /// A line counts as a comment when, after optional whitespace, it begins with '%', ';' or
        /// '('.
        /// </summary>
        private Regex _commentRegex = new Regex(@"^\s*[%;(]", RegexOptions.Compiled);
        /// <summary>
        /// A comment after a line's words: "(...)", or ';' to the end of the line.
        /// </summary>
        private Regex _inlineCommentRegex = new Regex(@"\([^)]*\)?|;.*", RegexOptions.Compiled);
        /// <summary>
        /// Captures a letter and its number, e.g. "X-12.5" gives key X and value -12.5, and
        /// "X-12" gives -12. The lookahead rejects a number followed by another digit or point.
        /// </summary>
        private Regex _gcodeRegex = new Regex(@"(?<key>[a-zA-Z])(?<value>[\+-]?(?:\d*\.\d*|\d+))(?=[^\.\d]|$)", RegexOptions.Compiled);
        /// <summary>
        /// Collects the ranges of words that rules applied on the line being parsed. Parse replaces
        /// it before each line, and ParseLine appends to it.
        /// </summary>
        private IndexRangeCollection _curIndexRangeCollection;
        /// <summary>
        /// Keyed by 1-based line number. It holds only lines where at least one range was found,
        /// and each Parse call rebuilds it.
        /// </summary>
        private Dictionary<int, IndexRangeCollection> _LineIndexRange;
        /// <summary>
        /// Result of the last PreProcess. Parse reads its AxisList, so a parser that never ran
        /// PreProcess passes false for axis names.
        /// </summary>
        private GcodeDigest _digest = new GcodeDigest();

        public Dictionary<int, IndexRangeCollection> LineIndexRange
        {
            get
            {
                return _LineIndexRange;
            }
        }

        /// <summary>
        /// Starts with six zeroed XYZ offsets, one per sub-coordinate slot. Slot 0 is recorded in
        /// the used-index list before any sub-coordinate word is read.
        /// </summary>
        public GCodeParser()
        {
            _listSubCoordSys.Clear();
            _listSubCoordSys.Add(new double[] { 0, 0 ,0});
            _listSubCoordSys.Add(new double[] { 0, 0, 0 });
            _listSubCoordSys.Add(new double[] { 0, 0, 0 });
            _listSubCoordSys.Add(new double[] { 0, 0, 0 });
            _listSubCoordSys.Add(new double[] { 0, 0, 0 });
            _listSubCoordSys.Add(new double[] { 0, 0, 0 });

            _listUsedSubCoordIndex.Add(0);
        }

        /// <summary>
        /// Static, so one list is shared by every parser instance.
        /// </summary>
        public static List<ToolHeightCompItem> ToolHeightCompList
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the value of the first item whose Number matches. It returns 0 when the list is
        /// unset or has no such number, e.g. numbers {1, 2} with a request for 3 gives 0.
        /// </summary>
        public static double GetToolHeightCompByNumber(int number)
        {
            if (ToolHeightCompList != null)
            {
                ToolHeightCompItem compItem = ToolHeightCompList.Find(item => item.Number == number);
                if (compItem == null)
                    return 0;
                else
                    return compItem.Value;
            }
            else
                return 0;
        }

        #region Implement CNCCodeParser.
        /// <summary>
        /// With bCreateNew the library is built through GcodeRuleLibraryBuilder directly. Otherwise
        /// the GcodeRuleLibrary constructor loads it the same way, but wraps failures in a message
        /// naming the file. On any failure the field is set to null and the exception is passed on,
        /// so the parser is left with no library rather than the previous one.
        /// </summary>
        public override void UpdateCNCRuleLibrary(string strPath, string strFileName, bool bCreateNew)
        {
            try
            {
                if (bCreateNew)
                {
                    _ruleLibrary = GcodeRuleLibraryBuilder.BuildInitLibrary(strPath, strFileName);
                }
                else
                {
                    _ruleLibrary = new GcodeRuleLibrary(strPath, strFileName);
                }
            }
            catch (Exception ex)
            {
                _ruleLibrary = null;
                throw ex;
            }
        }

        /// <summary>
        /// Returns a fresh digest on each call and also stores it for Parse; a missing file yields
        /// an empty one. Any exception ends the scan silently and returns what was gathered so far,
        /// possibly with AxisList unsorted.
        /// </summary>
        public GcodeDigest PreProcess(string filename)
        {
            _digest = new GcodeDigest();
            try
            {
                if (!File.Exists(filename))
                    return _digest;

                using StreamReader sr = new StreamReader(filename);
                GcodeRule tcpModeRule=_ruleLibrary.GetTCPModeRule();
                GcodeRule kinAxisNameRule = _ruleLibrary.GetKin5AxisNameRule();
                List<GcodeRule> subCoordRules = _ruleLibrary.GetSubCoordRules();
                List<string> subCoordNumbers = new List<string>();
                foreach (GcodeRule subCoord in subCoordRules)
                {
                    subCoordNumbers.Add(Convert.ToString(subCoord._keynumber));
                }

                Regex tcpModeRegex = null; 
                if (tcpModeRule != null)
                {
                    // The point is escaped so it matches literally, e.g. keyword G with number
                    // 43.4 gives the pattern G43\.4.
                    tcpModeRegex = new Regex((tcpModeRule._keyWord + tcpModeRule._keynumber.ToString()).Replace(".", "\\."), RegexOptions.Compiled);
                }
                // The keyword is used as a character class, and the word must follow whitespace.
                // For example, keyword AB matches the B in " B45" but not a word at the very start
                // of a line.
                Regex kinAxisNameRegex = new Regex(string.Format(@"\s+([{0}][\+-]?\d*\.?\d+)", kinAxisNameRule._keyWord), RegexOptions.Compiled);
                // Takes the letter from the first sub-coordinate rule and alternates every rule's
                // number, e.g. G with 54 and 55 gives G(54|55).
                Regex subCoordRegex = new Regex(string.Format(@"{0}({1})", subCoordRules[0]._keyWord, string.Join("|", subCoordNumbers)), RegexOptions.Compiled);
                while (!sr.EndOfStream)
                {
                    string line = sr.ReadLine();
                    if (_commentRegex.IsMatch(line))
                    {
                        continue;
                    }
                    // Blanking keeps words inside comments, such as "(G43.4)", from being taken as
                    // commands.
                    line = BlankInlineComments(line);

                    //TCP mode
                    if (!_digest.TcpMode)
                    {
                        if (tcpModeRegex != null && tcpModeRegex.IsMatch(line))
                        {
                            _digest.TcpMode = true;
                        }
                    }

                    // Looks for axis letters only until two distinct ones are found; until then,
                    // the search continues on later lines.
                    if (_digest.AxisList.Count < 2)
                    {
                        //find axis names
                        foreach (Match m in kinAxisNameRegex.Matches(line))
                        {
                            char axisName = m.Groups[1].Captures[0].Value[0];
                            if (!_digest.AxisList.Contains(axisName))
                            {
                                _digest.AxisList.Add(axisName);
                                if (_digest.AxisList.Count >= 2)
                                    break;
                            }
                        }
                    }

                    //find sub coordinates
                    foreach (Match m in subCoordRegex.Matches(line))
                    {
                        // A rule whose _keynumber equals the captured number contributes its
                        // behavior's offset from SubCoord1, e.g. SubCoord2 gives 1. Each offset is
                        // added to SubCoords at most once.
                        decimal keynumber = decimal.Parse(m.Groups[1].Captures[0].Value, CultureInfo.InvariantCulture);
                        foreach (GcodeRule rule in subCoordRules)
                        {
                            if (rule._keynumber == keynumber)
                            {
                                int subCoordNumber = (int)rule._behavior - (int)e_CNCBehavior.SubCoord1;
                                if (_digest.SubCoords.Contains(subCoordNumber))
                                    break;
                                else
                                {
                                    _digest.SubCoords.Add(subCoordNumber);
                                    break;
                                }
                            }
                        }
                    }
                }
                // Sorting makes the axis order independent of which letter appears first in the
                // file.
                _digest.AxisList.Sort();
            }
            catch(Exception)
            {
            }
            return _digest;
        }

        /// <summary>
        /// Reads the whole file at once and returns the moves produced before any exception. An
        /// exception stops parsing at the current line, which is logged as an error under its
        /// 1-based number. Progress is reported on a 0 to 88 scale.
        /// </summary>
        public override List<CLBaseInfo> Parse(string strFileName)
        {
            string[] arrLines = System.IO.File.ReadAllLines(strFileName);
            int lineNumber = 0;

            _LineIndexRange = new Dictionary<int,IndexRangeCollection>(); 

            List<CLBaseInfo> result = new List<CLBaseInfo>();
            // Create Initial state variable
            GCStateData gcMach = new GCStateData(_listSubCoordSys, _digest.AxisList.Count>0);
			
            try
            {
                // An empty file has no loop steps to report progress, so 88 is reported directly.
                if (arrLines.Count()==0)
                {
                    ReportProgress(88);
                }
                for (int lineNO = 0; lineNO < arrLines.Count(); lineNO++)
                {
                    lineNumber++;
                    string line = arrLines[lineNO];
                    // Empty lines are shown with no ranges and skip parsing, execution and
                    // progress reporting.
                    if (line.Length == 0)
                    {
                        this.ShowLineText(line, null);
                        continue;
                    }

                    _curIndexRangeCollection = new IndexRangeCollection();
                    // Clearing here limits the UDE list to what the current line adds.
                    gcMach.UDElist.Clear();
                    ParseLine(lineNumber, line, ref gcMach);
                    //save the detected index range
                    if (_curIndexRangeCollection.Count > 0)
                    {
                        _LineIndexRange.Add(lineNumber, _curIndexRangeCollection);
                    }

                    ShowLineText(line, _curIndexRangeCollection);

                    gcMach.UpdateNoModalState();

                    // A line that sets SkipFlag produces no move and no progress report.
                    if(!gcMach.SkipFlag)
                    { 
                        CLBaseInfo res = gcMach.Execute();
                        if (res != null)
                        {
                            // The first nonzero feed becomes the default feed, unless a default is
                            // already set.
                            if (res.Feed != 0.0 && _defaultFeedRate == 0.0)
                            {
                                _defaultFeedRate = res.Feed;
                            }
                            // Receives both the 0-based array index and the 1-based line number.
                            CheckLeadingCircularMove(res, lineNO, lineNumber);
                            result.Add(res);
                        }
                        // E.g. index 49 of 100 lines gives 50 / 100 * 88 = 44.
                        double progress = (((lineNO + 1)) / (double)arrLines.Count()) * 88;
                        ReportProgress((int)progress);
                   
                    }
                }
            }
            catch (Exception ex)
            {
                AddErrorText(lineNumber, new List<string>() { ex.Message });
            }

            return result;
        }
        #endregion

        /// <summary>
        /// The line with each comment after its words turned into as many blanks, so the words
        /// keep their places in the line.
        /// </summary>
        private string BlankInlineComments(string line)
        {
            // Each match is replaced by the same number of blanks, e.g. "(rough)" becomes seven
            // blanks, so character positions after the comment stay valid.
            return _inlineCommentRegex.Replace(line, c => new string(' ', c.Length));
        }

        /// <summary>
        /// Splits a line into letter-value words, records each word's inclusive character range in
        /// the original line, and returns the word count. E.g. "G01 X10" gives G with 1 at 0..2 and
        /// X with 10 at 4..6.
        /// </summary>
        public int ExtructKeyWordFromLine(String line, out CCArrayList<StructKeyword> keywordList)
        {
            keywordList = new CCArrayList<StructKeyword>();
            // Comments are blanked rather than removed, so match indices still point into the
            // unmodified line.
            foreach (Match m in _gcodeRegex.Matches(BlankInlineComments(line)))
            {
                StructKeyword structKeyword = new StructKeyword();
                structKeyword.Key = char.Parse(m.Groups[1].Captures[0].Value);
                Group group = m.Groups["value"];
                if (group != null && group.Captures[0].Value.Length > 0)
                {
                    structKeyword.Decimal = decimal.Parse(group.Captures[0].Value, CultureInfo.InvariantCulture);
                }
                else
                {
                    // 65535 marks a word without a value; ParseLine tests for it when building
                    // messages.
                    structKeyword.Decimal = new decimal(UInt16.MaxValue);
                }
                structKeyword.StartIndex = m.Index;
                structKeyword.LastIndex = m.Index + m.Length - 1;
                keywordList.Add(structKeyword);
            }

            return keywordList.Count();
        }

        /// <summary>
        /// Applies every rule that searchNextRule finds for the line's words to gcMach and collects
        /// the character ranges of applied rules. If no rule was applied, one warning lists all the
        /// words. Otherwise, indices that ApplyRule puts in nonKeyword become errors, and words
        /// still in keywordList become warnings.
        /// </summary>
        private void ParseLine(int lineNo, string line, ref GCStateData gcMach)
        {
            Boolean bError = true;
            // Runs before the comment test, so comment lines also go through PrepareNext.
            gcMach.PrepareNext();
            if (_commentRegex.IsMatch(line))
            {
                //comment line, not parsed
                return;
            }
            else
            {
                CCArrayList<StructKeyword> keywordList = null;
                if (ExtructKeyWordFromLine(line, out keywordList) > 0)
                {
                    List<int> nonKeyword = new List<int>();

                    for (int index = 0; index < keywordList.Count; ++index)
                    {
                        // Only the first N word is removed; the loop stops there.
                        if (keywordList[index].Key == 'N')//eliminate N0, N1, ...
                        {
                            keywordList.RemoveAt(index);
                            break;
                        }
                    }

                    // startRule is advanced before each search so that the search resumes after
                    // the last rule found. A result of -1 from the search ends the loop.
                    int startRule = -1;
                    while (startRule < _ruleLibrary._rules.Count)
                    {
                        RuleStatus curStatus = RuleStatus.None;
                        startRule++;
                        startRule = GcodeRuleLibraryToolkit.searchNextRule(keywordList, _ruleLibrary, startRule, out curStatus);
                        if (startRule == -1)
                        {
                            break;
                        }

                        GcodeRule curRule = _ruleLibrary._rules[startRule];
                        // Skips a rule found through an attribute word rather than its keyword
                        // when the rule does not fit the modal motion. With no motion mode, no
                        // motion rule takes such words. In linear or arc mode, only the rule for
                        // that same motion does.
                        if (curStatus == RuleStatus.Attribute && curRule._acceptType == e_acceptType.KeyWordOrAtts
                            && ((gcMach.GetMotionMode == NC_MoveType.None && (curRule._behavior == e_CNCBehavior.RAPID || 
                            curRule._behavior == e_CNCBehavior.LINEAR || curRule._behavior == e_CNCBehavior.CW_ARC 
                            || curRule._behavior == e_CNCBehavior.CCW_ARC))

                            || (gcMach.GetMotionMode == NC_MoveType.Linear && curRule._behavior != e_CNCBehavior.LINEAR)
                            || (gcMach.GetMotionMode == NC_MoveType.CCW_Arc && curRule._behavior != e_CNCBehavior.CCW_ARC)
                            || (gcMach.GetMotionMode == NC_MoveType.CW_Arc && curRule._behavior != e_CNCBehavior.CW_ARC)
                            ))
                        {
                            continue;
                        }

                        // Set before ApplyRule, so a rule that returns false still counts as
                        // applied for the messages below.
                        bError = false;
                        IndexRangeCollection newIndexRangeCollection = new IndexRangeCollection();
                        //we use UInt16.MaxValue to indicate no value is provided by the keyword
                        Boolean ret = GcodeRuleLibraryToolkit.ApplyRule(ref keywordList, _ruleLibrary._rules[startRule], ref gcMach,
                            ref newIndexRangeCollection, ref nonKeyword);

                        // Ranges and sub-coordinate use are recorded only when ApplyRule succeeds.
                        if (ret == true)
                        {
                            e_CNCBehavior behavior = _ruleLibrary._rules[startRule]._behavior;
                            // E.g. SubCoord3 gives index 2, which is added to the used-index list.
                            if (behavior >= e_CNCBehavior.SubCoord1 && behavior <= e_CNCBehavior.SubCoord6)
                                UpdateSubCoordIndexList(behavior - e_CNCBehavior.SubCoord1);
                            for (int i = 0; i < newIndexRangeCollection.Count; i++)
                            {
                                _curIndexRangeCollection.Add(newIndexRangeCollection[i]);
                            }
                        }
                    }
                    List<string> warningstrings;
                    string warningstring;
                    // E.g. an unmatched line "M77 X5" gives the warning "M77 X ": axis and center
                    // letters appear without their value.
                    if (bError)
                    {
                        warningstrings = new List<string>();
                        warningstring = string.Empty;
                        for (int index = 0; index < keywordList.Count; ++index)
                        {
                            if (keywordList[index].Decimal == UInt16.MaxValue)//decimal = 65535
                            {
                                warningstring = warningstring + keywordList[index].Key.ToString() + " ";
                            }
                            else
                            {
                                switch (keywordList[index].Key)
                                {
                                    case 'A':
                                    case 'B':
                                    case 'C':
                                    case 'I':
                                    case 'J':
                                    case 'K':
                                    case 'X':
                                    case 'Y':
                                    case 'Z':
                                        warningstring = warningstring + keywordList[index].Key.ToString() + " ";
                                        break;
                                    case 'D':
                                    case 'E':
                                    case 'F':
                                    case 'G':
                                    case 'H':
                                    default:
                                        warningstring = warningstring + keywordList[index].Key.ToString() + keywordList[index].Decimal.ToString() + " ";
                                        break;
                                }
                            }
                        }
                        warningstrings.Add(warningstring);
                        this.AddWarningText(lineNo, warningstrings);
                    }
                    else
                    {
                        if (nonKeyword.Count > 0)
                        {
                            List<string> errors = new List<string>();
                            // nonKeyword holds indices into keywordList as it stands after the
                            // rules were applied.
                            foreach (int curErrolIndex in nonKeyword)
                            {
                                string sError = keywordList[curErrolIndex].Key.ToString() + keywordList[curErrolIndex].Decimal.ToString();
                                errors.Add(sError);
                            }

                            this.AddErrorText(lineNo, errors);
                        }
                        // Words still in keywordList after all rules ran are reported as warnings,
                        // with valueless words shown by letter only.
                        if (keywordList.Count > 0)
                        {
                            List<string> warnings = new List<string>();
                            for (int i = 0; i < keywordList.Count; i++)
                            {
                                if (keywordList[i].Decimal == UInt16.MaxValue)
                                {
                                    warnings.Add(keywordList[i].Key.ToString());
                                }
                                else
                                {
                                    string sError = keywordList[i].Key.ToString() + keywordList[i].Decimal.ToString();
                                    warnings.Add(sError);
                                }
                            }
                            this.AddWarningText(lineNo, warnings);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the list free of duplicates and in ascending order, e.g. {0, 2} plus 1 gives {0,
        /// 1, 2}.
        /// </summary>
        private void UpdateSubCoordIndexList(int index)
        {
            if (!_listUsedSubCoordIndex.Contains(index))
            {
                _listUsedSubCoordIndex.Add(index);
                _listUsedSubCoordIndex.Sort();
            }
        }
    }
}

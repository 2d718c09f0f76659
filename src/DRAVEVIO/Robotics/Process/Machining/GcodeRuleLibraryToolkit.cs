/*
 * Matches one tokenized G-code line, held as a list of StructKeyword, against the rules of a
 * GcodeRuleLibrary and applies a matched rule to machine state. SearchRule and searchNextRule walk
 * the library in order and return the first rule that CheckValidation accepts. CheckValidation
 * combines checkKey (the rule's letter and number are present) with checkAtts (any attribute
 * letter is present) according to the rule's accept type. ApplyRule then feeds the found keywords
 * into GCStateData and, when an update succeeds, removes them from the list and records their
 * index ranges, so later passes see only what remains.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace DRAVEVIO.Robotics.Process.Machining
{
    public static class GcodeRuleLibraryToolkit
    {
        /// <summary>
        /// Looks up the rule's keyword and then the first keyword for each attribute letter,
        /// passing each hit to gcMach. bCheck becomes true if any single update reports true, and
        /// only then are the found keywords removed; if every update fails, the list is left
        /// untouched. Only the first keyword with a given letter is found, so a second X on the
        /// same line stays in the list.
        /// </summary>
        public static bool ApplyRule(ref CCArrayList<StructKeyword> keyworkList,
            GcodeRule rule, ref GCStateData gcMach, ref IndexRangeCollection indexRangeCollection, ref List<int> failedKeywordIndex)
        {
            bool bCheck = false;
            List<int> indexKeywords = new List<int>();
            int index = -1;
            char key = rule._keyWord.Length > 0 ? rule._keyWord[0] : ' ';
            if (rule._keynumber != -1)
            {
                // Only the first character of _keyWord is used; an empty _keyWord uses a space,
                // as in checkKey.
                index = searchKeyword(keyworkList, key, rule._keynumber);
            }
            else
            {
                index = searchKeyword(keyworkList, key);
            }
            if (index != -1)
            {
                bool isReal = gcMach.UpdateGBehavior(keyworkList[index], rule._behavior);
                if (!isReal)
                {
                    failedKeywordIndex.Add(index);
                }
                bCheck |= isReal;
                indexKeywords.Add(index);
            }
            foreach (GcodeAtt att in rule._atts)
            {
                int indexAtt = searchKeyword(keyworkList, att._keyWord[0]);
                if (indexAtt != -1)
                {
                    if (att._behavior == e_CNCBehavior.UDE && att._UDEbehavior != string.Empty)
                    {
                        bool isReal = gcMach.UpdataUDE(keyworkList[indexAtt], att._UDEbehavior);
                        if (!isReal)
                        {
                            failedKeywordIndex.Add(index);
                        }
                        bCheck |= isReal;
                    }
                    else
                    {
                        bool isReal = gcMach.UpdateGBehavior(keyworkList[indexAtt], att._behavior);
                        if (!isReal)
                        {
                            failedKeywordIndex.Add(index);
                        }
                        bCheck |= isReal;
                    }
                    indexKeywords.Add(indexAtt);
                }
            }

            if (rule._UDEatts != null && rule._UDEatts.Count > 0)
            {
                foreach (GcodeAtt att in rule._UDEatts)
                {
                    int indexAtt = searchKeyword(keyworkList, att._keyWord[0]);
                    if (indexAtt != -1)
                    {
                        if (att._behavior == e_CNCBehavior.UDE && att._UDEbehavior != string.Empty)
                        {
                            bool isReal = gcMach.UpdataUDE(keyworkList[indexAtt], att._UDEbehavior);
                            if (!isReal)
                            {
                                failedKeywordIndex.Add(index);
                            }
                            bCheck |= isReal;
                        }

                        // UpdateUDEAtt is called for every _UDEatts hit, after UpdataUDE when that
                        // call applies, and its result does not affect bCheck.
                        gcMach.UpdateUDEAtt(keyworkList[indexAtt], att._UDEbehavior);

                        indexKeywords.Add(indexAtt);
                    }
                }

            }


            // Indexes are sorted and reversed so that removal runs from the highest index down;
            // removing a lower index first would shift later entries and leave the stored indexes
            // pointing at the wrong keywords. For example, hits at 0 and 2 are removed as 2 and
            // then 0. Each keyword's IndexRange is saved just before it is removed.
            if (bCheck && indexKeywords.Count > 0)
            {
                indexKeywords.Sort();
                indexKeywords.Reverse();
                foreach (int i in indexKeywords)
                {
                    indexRangeCollection.Add(keyworkList[i].IndexRange);
                    keyworkList.RemoveAt(i);
                }
            }
            return bCheck;
        }

        /// <summary>
        /// Sets status from checkKey and checkAtts regardless of accept type, then picks the
        /// result. KeyWord needs the keyword, KeyWordAndAtts needs both, KeyWordOrAtts needs
        /// either, and any other accept type gives false. As a result, a KeyWord rule on a line
        /// with attributes only reports Attribute but returns false.
        /// </summary>
        public static bool CheckValidation(CCArrayList<StructKeyword> keywordList, GcodeRule rule, out RuleStatus status)
        {
            bool bCheck = false;
            status = RuleStatus.None;
            bool bCheckKey = checkKey(keywordList, rule);
            bool bCheckAtt = checkAtts(keywordList, rule);
            if (bCheckKey && bCheckAtt)
            {
                status = RuleStatus.KeyWordsAndAttributes;
            }
            else if (bCheckAtt)
            {
                status = RuleStatus.Attribute;
            }
            else if (bCheckKey)
            {
                status = RuleStatus.KeyWords;

            }
            switch (rule._acceptType)
            {
                case e_acceptType.KeyWord:
                    if (bCheckKey)
                    {
                        bCheck = true;
                    }
                    break;
                case e_acceptType.KeyWordAndAtts:
                    if (bCheckKey && bCheckAtt)
                    {
                        bCheck = true;
                    }
                    break;
                case e_acceptType.KeyWordOrAtts:
                    if (bCheckAtt || bCheckKey)
                    {
                        bCheck = true;
                    }
                    break;
                default:
                    break;
            }

            return bCheck;
        }

        public static int SearchRule(CCArrayList<StructKeyword> line, GcodeRuleLibrary library,out RuleStatus status)
        {
            return searchNextRule(line, library, 0,out status);
        }

        /// <summary>
        /// Tries rules from startIndex onward and stops at the first accepted one, returning -1
        /// when none is accepted. Each CheckValidation call overwrites status, so after a miss it
        /// holds the last rule's status; it stays None only when the loop never runs, as when
        /// startIndex is at or past the rule count.
        /// </summary>
        public static int searchNextRule(CCArrayList<StructKeyword> line, GcodeRuleLibrary library, int startIndex,out RuleStatus status)
        {
            int index = -1;
            status = RuleStatus.None;
            for (int i = startIndex; i < library._rules.Count; i++)
            {
                if (CheckValidation(line, library._rules[i], out status))
                {
                    index = i;
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// Letter and decimal value must both be equal; returns the lowest matching position, or -1
        /// on an empty list or no match.
        /// </summary>
        static int searchKeyword(CCArrayList<StructKeyword> line, char chKeyword, decimal numKeyword)
        {
            int index = -1;
            for (int i = 0; i < line.Count; i++)
            {
                StructKeyword kw = line[i];

                if (chKeyword == kw.Key && numKeyword == kw.Decimal)
                {
                    index = i;
                    break;
                }
            }

            return index;
        }

        static int searchKeyword(CCArrayList<StructKeyword> line, char chKeyword)
        {
            int index = -1;
            for (int i = 0; i < line.Count; i++)
            {
                StructKeyword kw = line[i];

                if (chKeyword == kw.Key)
                {
                    index = i;
                    break;
                }
            }

            return index;
        }

        private static bool checkKey(CCArrayList<StructKeyword> line, GcodeRule rule)
        {
            bool found = false;
            char key = ' ';
            if (rule._keyWord.Length > 0)
            {
                key = rule._keyWord[0];
            }
            if (rule._keynumber != -1)
            {
                if (searchKeyword(line, key, rule._keynumber) != -1)
                {
                    found = true;
                }
            }
            else
            {
                if (searchKeyword(line, key) != -1)
                {
                    found = true;
                }
            }

            return found;
        }

        /// <summary>
        /// Returns true as soon as any one attribute letter is on the line. Attributes with an
        /// empty keyword are skipped, and a rule with no attributes always yields false.
        /// </summary>
        static bool checkAtts(CCArrayList<StructKeyword> line, GcodeRule rule)
        {
            bool found = false;
            foreach (GcodeAtt att in rule._atts)
            {
                string sKey = att._keyWord;
                if (sKey.Length > 0)
                {
                    char key = sKey[0];
                    if (searchKeyword(line, key) != -1)
                    {
                        found = true;
                        break;
                    }
                }
            }
            return found;
        }


    }
}

/*
 * Checks user-entered names. Check runs the per-type rules in InternalCheck and turns the
 * resulting error code into a resource message, which is empty when the input passes.
 * CheckDuplicateName and CheckName look for clashes within a list. GetPermittedInputLength gives
 * per-type length limits that InternalCheck does not itself consult. NameType pairs a name with
 * the kind of object it names, and ToolHeightCompItem is a serializable row of number, value and
 * comment that can be filled from a grid row.
 */
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System;
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// The constructor takes the name first, then the type.
    /// </summary>
    public struct NameType
    {
        public string Type;
        public string Name;

        public NameType(string name, string type)
        {
            this.Type = type;
            this.Name = name;
        }
    }

    /// <summary>
    /// 入力検査
    /// </summary>
    public class RASyntaxChecker
    {
        /// <summary>
        /// Compares every ordered pair and returns the message for the first clash found, or an
        /// empty string if there is none. When entry j is a Path or Group, its name acts as a
        /// reserved prefix: with j = ("Path_", "Path") and k = ("path_3", "Tool"), the
        /// case-insensitive prefix test fails k. Two Tool Data entries never clash with each other.
        /// Any other pair clashes when the names are equal ignoring case, except where either name
        /// is null. The cost grows with the square of the list length.
        /// </summary>
        public static string CheckDuplicateName(List<NameType> nameList)
        {
            if (nameList.Count == 0)
                return string.Empty;

            //check exist same name
            for (int j = 0; j < nameList.Count; j++)
            {
                for (int k = 0; k < nameList.Count; k++)
                {
                    if (j != k)
                    {
                        // Path and Group entries need a non-null name, because j's name is lowered
                        // here without a null check.
                        if (nameList[j].Type == "Path" || nameList[j].Type == "Group")
                        {
                            if (nameList[k].Name != null && nameList[k].Name.ToLower().StartsWith(nameList[j].Name.ToLower()))
                            {
                                return "The name of " + nameList[k].Type + " should not be start with \"Path_\" or \"Group_\"";
                            }
                        }
                        else if (nameList[j].Type == "Tool Data" && nameList[k].Type == "Tool Data")
                        {
                            continue;
                        }
                        else
                        {
                            if (nameList[j].Name != null && nameList[k].Name != null && nameList[j].Name.ToLower() == nameList[k].Name.ToLower())
                            {
                                return "The name of " + nameList[j].Type + " \"" + nameList[j].Name + "\" is duplicated with " + nameList[k].Type + " \"" + nameList[k].Name + "\".";
                            }
                        }
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// 命名ルールのチェック
        /// </summary>
        /// <param name="inputtype"></param>
        /// <param name="inputtext"></param>
        /// <returns>チェック結果</returns>
        public static string Check(InputType inputtype, string inputtext)
        {
            // A code that has no case below leaves the empty string, which is the same result as
            // OK.
            InputErrorType checkResult = InternalCheck(inputtype, inputtext);
            if (InputErrorType.OK == checkResult)
            {
                return string.Empty;
            }

            String returnString = string.Empty;
            switch (checkResult)
            {
                case InputErrorType.FormatError:
                    returnString = Resources.TXT_INVALIDINPUTERROR_FORMATERROR;
                    break;

                case InputErrorType.InvalidCharacter1:
                    returnString = Resources.TXT_INVALIDINPUTERROR_INVALIDCHAR;
                    break;

                case InputErrorType.InvalidCharecter2:
                    returnString = Resources.TXT_INVALIDINPUTERROR_INVALIDCHAR1;
                    break;

                case InputErrorType.LengthTooLong:
                    returnString = Resources.TXT_INVALIDINPUTERROR_TOOLONG;
                    break;

                case InputErrorType.EmptyString:
                    returnString = Resources.TXT_INVALIDINPUTERROR_EMPTYSTRING;
                    break;

                case InputErrorType.UnknownError:
                    returnString = Resources.TXT_INVALIDINPUTERROR_UNKNOWN;
                    break;

                case InputErrorType.InvalidRapidName:
                    returnString = Resources.TXT_INVALIDINPUTERROR_INVALID_RAPID_NAME;
                    break;

                case InputErrorType.EmptyModuleName:
                    returnString = Resources.TXT_INVALIDINPUTERROR_EMPTY_MODULE_NAME;
                    break;
            }

            return returnString;
        }

        /// <summary>
        /// Limits are 8 for station and tool names, 16 for group, gripper, mould, position, path
        /// and cycle names, 80 for program descriptions, and 99999 for any other type.
        /// </summary>
        public static int GetPermittedInputLength(InputType type)
        {
            if (type == InputType.StationName ||
                type == InputType.ToolName)
                return 8;
            else if (type == InputType.GroupName)
                return 16;
            else if (type == InputType.GripperName ||
                type == InputType.MouldName ||
                type == InputType.PositionName)
                return 16;
            else if (type == InputType.PathName)
                return 16;
            else if (type == InputType.ProgramDescription)
                return 80;
            else if (type == InputType.CycleName)
                return 16;
            else
                return 99999; // 制限なしを意味するフォールバック値
        }

        static String[] _rapidKeyword =
        {
                        "Test"
                      };
        /// <summary>
        /// Defers to RsTask.IsValidRapidName for the RAPID naming rules.
        /// </summary>
        static bool _isValidRapidName(string input)
        {
            return RsTask.IsValidRapidName(input);
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure wins, so "1a-b" reports
        /// InvalidCharacter1 rather than FormatError, while "_ab" reports FormatError.
        /// </summary>
        private static InputErrorType InternalCheck(InputType type, string input)
        {
            // For identifier types, a null input gives EmptyModuleName and whitespace-only input
            // gives EmptyString. After that, the characters, the first character, a 32-character
            // limit and the RAPID rule are checked in turn.
            if (type == InputType.StationName ||
                type == InputType.ToolName ||
                type == InputType.MouldName ||
                type == InputType.GroupName ||
                type == InputType.ModuleRoutine ||
                type == InputType.String
                )
            {
                if (input == null)
                {
                    return InputErrorType.EmptyModuleName;
                }
                
                if (input.Trim() == string.Empty)
                {
                    return InputErrorType.EmptyString;
                }
                else if (!IsDigitAlphabetAnd_(input))
                {
                    return InputErrorType.InvalidCharacter1;
                }
                // unable to use 0 ~ 9 as first character
                else if ('0' <= input[0] && input[0] <= '9')
                {
                    return InputErrorType.FormatError;
                }
                else if (input[0] == '_')
                {
                    return InputErrorType.FormatError;
                }
                else if (input.Length > 32)
                {
                    return InputErrorType.LengthTooLong;
                }
                else if (!_isValidRapidName(input))
                {
                    return InputErrorType.InvalidRapidName;
                }
                else
                {
                    return InputErrorType.OK;
                }
            }
            else if (type == InputType.GripperName ||
                type == InputType.PositionName)
            {
                // empty is possible. convert to dummy name later
                if (!IsDigitAlphabetAnd_(input))
                {
                    return InputErrorType.InvalidCharacter1;
                }
                else
                {
                    return InputErrorType.OK;
                }
            }
            else if (type == InputType.PathName)
            {
                if (input.Trim() == string.Empty)
                {
                    return InputErrorType.EmptyString;
                }
                else if (!IsDigitAlphabetAnd_(input))
                {
                    return InputErrorType.InvalidCharacter1;
                }
                else
                {
                    return InputErrorType.OK;
                }
            }
            else if (type == InputType.ProgramDescription)
            {
                if (input.Trim() == string.Empty)
                {
                    return InputErrorType.EmptyString;
                }
                else if (input.Length > 80)
                {
                    return InputErrorType.LengthTooLong;
                }
                else
                {
                    return InputErrorType.OK;
                }
            }
            else if (type == InputType.CycleName)
            {
                if (input.Trim() == string.Empty)
                {
                    return InputErrorType.EmptyString;
                }
                else if (!IsDigitAlphabetAndBlank(input))
                {
                    return InputErrorType.InvalidCharecter2;
                }
                else
                {
                    return InputErrorType.OK;
                }
            }
            else if (type == InputType.GeneralString)
            {
                return InputErrorType.OK;
            }
            else
            {
                return InputErrorType.UnknownError;
            }
        }

        /// <summary>
        /// True when every character, after lowercasing, is an ASCII digit or letter. Non-ASCII
        /// letters such as 'é' fail, and an empty string passes.
        /// </summary>
        private static bool IsDigitAndAlphabet(string str)
        {
            string dstr = str.ToLower();

            for (int i = 0; i < dstr.Length; i++)
            {
                char c = dstr[i];

                if (c < '0' || c > '9')
                {
                    if (c < 'a' || c > 'z')
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Same test as IsDigitAndAlphabet, with '_' also allowed.
        /// </summary>
        private static bool IsDigitAlphabetAnd_(string str)
        {
            string dstr = str.ToLower();

            for (int i = 0; i < dstr.Length; i++)
            {
                char c = dstr[i];

                if (c < '0' || c > '9')
                {
                    if (c < 'a' || c > 'z')
                    {
                        if (c != '_')   // limitation of opt
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Same test as IsDigitAndAlphabet, with a space also allowed.
        /// </summary>
        private static bool IsDigitAlphabetAndBlank(string str)
        {
            string dstr = str.ToLower();

            for (int i = 0; i < dstr.Length; i++)
            {
                char c = dstr[i];

                if (c < '0' || c > '9')
                {
                    if (c < 'a' || c > 'z')
                    {
                        if (c != ' ')
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Returns false at the first pair of equal entries. Comparison is exact and
        /// case-sensitive, so a list holding "Ab" and "ab" passes, while two null entries count as
        /// equal. Lists of 0 or 1 items return true.
        /// </summary>
        public static bool CheckName(List<string> list)
        {
            // 同じ文字列がないか確認する
            for (int i = 0; i < list.Count - 1; i++)
            {
                for (int j = i + 1; j < list.Count; j++)
                {
                    if (string.Equals(list[i], list[j]))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }

    [Serializable]
    public class ToolHeightCompItem
    {
        public int Number
        {
            get;
            set;
        }

        public double Value
        {
            get;
            set;
        }

        public string Comment
        {
            get;
            set;
        }

        public ToolHeightCompItem()
        {
        }

        public ToolHeightCompItem(int number, double value, string comment)
        {
            Number = number;
            Value = value;
            Comment = comment;
        }

        public ToolHeightCompItem(int number, double value)
            : this(number, value, string.Empty)
        {
        }

        /// <summary>
        /// Reads cells 0 to 2 of a grid row. The number and value cells must hold text that
        /// int.Parse and double.Parse accept in the current culture, or a FormatException is
        /// thrown. An empty comment cell gives an empty comment.
        /// </summary>
        public void SetData(System.Windows.Forms.DataGridViewRow row)
        {
            Number = int.Parse(row.Cells[0].Value.ToString());
            Value = double.Parse(row.Cells[1].Value.ToString());
            if (row.Cells[2].Value != null)
            {
                Comment = row.Cells[2].Value.ToString();
            }
            else
            {
                Comment = string.Empty;
            }
        }
    }
}

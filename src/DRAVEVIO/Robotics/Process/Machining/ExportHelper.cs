/*
 * Static helpers for the machining export: they format numbers, vectors, quaternions and external
 * axis arrays as bracketed text using the en-US culture, and convert tool data into the machining
 * tool record. Other helpers read UDE attribute values by behavior, replace %-placeholders with
 * behavior text from an ExportRuleLibrary, and read the instruction lines of the force-operation
 * start and end rules. One more builds the summary text shown after a RapidGenerator export.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.App;
using System;
using System.Collections.Generic;
using System.Text;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System.Text.RegularExpressions;
using System.IO;
using System.Globalization;
using System.Diagnostics;
using System.ComponentModel.Design;

namespace DRAVEVIO.Robotics.Process.Machining
{
    public static class ExportHelper
    {
        public static bool ActiveExAxis = false;
        public static double Tolerance = 1e-6;
        // 返回一个唯一名称
        public static string GetUniqueName(string originalName, List<string> listUsedName)
        {
            // Suffixes start at _1 even when originalName itself is free. On any hit the index
            // rises and the whole list is scanned again, so the result is the first unused suffix:
            // with "A_1" and "A_2" taken, "A" gives "A_3". The list is not changed, so callers
            // must add the result themselves to keep later names unique.
            int index = 1;
            string uniqueName = originalName + "_" + index.ToString();
            bool isfind;
            do
            {
                isfind = false;
                foreach (string item in listUsedName)
                {
                    if (item.Equals(uniqueName))
                    {
                        isfind = true;
                        index++;
                        uniqueName = originalName + "_" + index.ToString();
                        break;
                    }
                }
            }
            while (true == isfind);
            return uniqueName;
        }

        // 将Vector3类型的数据转换为[x,y,z]形式的字符串
        public static string GetStringFromVector3(Vector3 vec)
        {
            // en-US forces a dot as the decimal separator whatever the machine's locale, so 1.5 is
            // written as 1.5 and never 1,5.
            CultureInfo ci = new CultureInfo("en-US");
            string strResult = "[" + vec.x.ToString(ci) + "," + vec.y.ToString(ci) + "," + vec.z.ToString(ci) + "]";
            return strResult;
        }

        // 将Quaternion类型的数据转换为[q1,q2,q3,q4]形式的字符串
        public static string GetStringFromQuaternion(Quaternion q)
        {
            CultureInfo ci = new CultureInfo("en-US");
            string strResult = "[" + q.q1.ToString(ci) + "," + q.q2.ToString(ci) + "," + q.q3.ToString(ci) + "," + q.q4.ToString(ci) + "]";
            return strResult;
        }

        // 将工具数据转换为机床工具数据的格式
        static public MachToolDataInfo TransRStoTool(RsToolData data)
        {
            // Frame translation is multiplied by 1000 (X = 0.25 becomes 250). Frame RX, RY and RZ
            // go unchanged into the Quaternion constructor, and load data is copied field by
            // field.
            return new MachToolDataInfo
            {
                Name = data.Name,
                RobotHold = data.RobotHold,
                ToolFramePos = new DRAVEVIO.Robotics.Math.Vector3(data.Frame.X * 1000, data.Frame.Y * 1000, data.Frame.Z * 1000),
                ToolFrameRotate = new DRAVEVIO.Robotics.Math.Quaternion(data.Frame.RX, data.Frame.RY, data.Frame.RZ),
                Mass = data.LoadData.Mass,
                CenterOfGravity = data.LoadData.Cog,
                AxesOfMoment = data.LoadData.Aom,
                Inertia = data.LoadData.Inertia,
            };
        }

        static public string GetExAxisValuesForRapid(this RobotTarget target, int units)
        {
            // Reads exactly indices 0 to 5 of ExAxisValues, so the array must hold at least six
            // values.
            string[] exAxisValues = new string[6];
            for(int i=0; i<6; i++)
            {
                // An exact 9E9 is written as the literal text "9E9" and is not scaled. Any other
                // value is multiplied by units, so 0.5 with units 1000 becomes "500".
                if (target.ExAxisValues[i] == 9E9)
                {
                    exAxisValues[i] = "9E9";
                }
                else
                {
                    exAxisValues[i] = (target.ExAxisValues[i] * units).ToString(new CultureInfo("en-US"));
                }
            }

            string extValue = String.Format("[{0},{1},{2},{3},{4},{5}]", exAxisValues[0], exAxisValues[1],
                exAxisValues[2], exAxisValues[3], exAxisValues[4], exAxisValues[5]);
            return extValue;
        }
        // 获取UDE指定behavior类型的值
        static public string getValue(this UDE ude, string behavior)
        {
            // 判断behavior是不是value
            if (string.Equals(behavior, "value"))
            {
                return ude._value;
            }

            foreach (UDEAtt att in ude._UDEAtts)
            {
                if (string.Equals(att._UDEbehavior, behavior))
                {
                    return att._value;
                }
            }

            return string.Empty;
        }

        // 获取指定behavior类型的值
        static public string getValue(this List<UDEAtt> udeatts, string behavior)
        {
            // Same lookup as the UDE overload without the "value" case: the first match wins and
            // no match yields an empty string.
            foreach (UDEAtt att in udeatts)
            {
                if (string.Equals(att._UDEbehavior, behavior))
                {
                    return att._value;
                }
            }

            return string.Empty;
        }

        static public string GetParse(this ExportRuleLibrary ruleLibrary, string text)
        {
            // Matches % followed by one lowercase letter or one of *, ^, ?. The captured character
            // must be the exact name of an e_CNCBehavior member, or Enum.Parse throws. Replace
            // swaps every occurrence of that placeholder for the rule's behavior text.
            string pattern = @"%([a-z*^?])";
            MatchCollection matches = Regex.Matches(text, pattern);
            if (matches != null)
            {
                foreach (Match match in matches)
                {
                    string behavior = match.Groups[1].Value;
                    text = text.Replace("%" + behavior, ruleLibrary.
                        SearchRules((e_CNCBehavior)Enum.Parse(typeof(e_CNCBehavior), behavior))._behavior);
                }
            }

            return text;
           
        }

        // 导出成功显示结果
        public static string ExportResult(this RapidGenerator exportGenerator)
        {
            // Message layout: success line, blank line, export folder (base folder joined with the
            // module name), blank line, then each exported file name indented with ".mod"
            // appended.
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(Resources.ExportSuccessfullyDone);
            sb.AppendLine();
            // 显示导出路径
            sb.AppendFormat("{0}: \n\t", Resources.ExportFolder);
            sb.AppendLine(Path.Combine(exportGenerator._ExportSettings.exportBaseAtts._fileFord,
                exportGenerator._ExportSettings.exportUserDefinedAtts.ModuleName));
            sb.AppendLine();
            sb.AppendFormat("{0}:\n", Resources.ExportFiles);
            exportGenerator.ListExportFiles.ForEach(
                fileName => { sb.AppendFormat("\t{0}.mod\n", fileName); }
                );
            return sb.ToString();
        }

        // 创建ForceOpr开始的行
        public static List<string> CreateForceOprStartLines(ExportRuleLibrary _ruleLibrary)
        {
            // Returns the FORCEOPRSTART rule's instruction texts in stored order, or an empty list
            // when the library has no such rule.
            List<string> lines = new List<string>();
            ExportRule forceRule = _ruleLibrary.SearchRules(e_CNCBehavior.FORCEOPRSTART);
            if (forceRule != null)
            {
                foreach (var instructon in forceRule._instructions)
                {
                    string newLine = instructon._Instruction;
                    lines.Add(newLine);
                }
            }

            return lines;
        }

        // 创建ForceOpr结束的行
        public static List<string> CreateForceOprEndLines(ExportRuleLibrary _ruleLibrary)
        {
            // Mirrors the start helper for the FORCEOPREND rule: instruction texts in order, or
            // empty when the rule is absent.
            List<string> lines = new List<string>();
            ExportRule forceRule = _ruleLibrary.SearchRules(e_CNCBehavior.FORCEOPREND);
            if (forceRule != null)
            {
                foreach (var instructon in forceRule._instructions)
                {
                    string newLine = instructon._Instruction;
                    lines.Add(newLine);
                }
            }

            return lines;
        }

    }
}

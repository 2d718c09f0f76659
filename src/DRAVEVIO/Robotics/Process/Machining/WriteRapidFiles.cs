/*
 * Produces lines of RAPID program text from placeholder templates and station data. The
 * Format/Formate extension methods turn one placeholder, such as %Target1_x, into text for a move
 * instruction or a target, with en-US number formatting. BuildKeyWords collects module-level
 * values into a dictionary, and Write_NonMoveInst expands the export rule chosen by a behavior
 * value with that dictionary; the thin Write_ wrappers only pick the behavior. The other Write_
 * methods write declarations straight from settings and lists, and each writer returns a count.
 * Circular moves share one static toggle between calls.
 */
namespace DRAVEVIO.Robotics.Process.Machining
{
    using DRAVEVIO.Robotics.Process.App;
    using DRAVEVIO.Robotics.RobotStudio;
    using DRAVEVIO.Robotics.RobotStudio.Environment;
    using DRAVEVIO.Robotics.RobotStudio.Stations;
    using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;

    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;

    /// <summary>
    /// Carries the move settings that FormatMovecode substitutes for %Speed, %Zone, %ActiveTool and
    /// %ActiveWobj as ready-made strings.
    /// </summary>
    public struct MoveInstAtts : IDisposable
    {
        public string _strCurSpeed;
        public string Zone;
        public string strTool;
        public string Wobj;

        public MoveInstAtts(string speed, string zone, string tool, string wobj)
        {
            this._strCurSpeed = speed;
            this.Zone = zone;
            this.strTool = tool;
            this.Wobj = wobj;
        }

        /// <summary>
        /// The body is empty, so disposing the struct releases nothing.
        /// </summary>
        public void Dispose()
        {
            
        }
    }

    public static class WriteRapidFiles
    {

        /// <summary>
        /// Shared toggle across calls so the two targets of a circular move pick the first and then
        /// the second position info; it is set from the target before each use, so placeholders of
        /// one target and earlier exports do not shift the pairing.
        /// </summary>
        static bool _shouldGetPositionInfo2ForMoveC = false;
        /// <summary>
        /// 对字段格式化输出。
        /// </summary>
        /// <param name="node"></param>
        /// <param name="para"></param>
        /// <param name="settings"></param>
        /// <returns></returns>
        public static string FormatMovecode(this RobotInstructionNode node, string para, MoveInstAtts settings)
        {
            // en-US formatting makes every number use a dot as the decimal separator, so the
            // written text does not depend on the machine culture.
            var usCulture = new CultureInfo("en-US");
            string strPara = string.Empty;
            // Positions and quaternions come from each target's matrix in the active work object,
            // and a placeholder that matches no case leaves the result as an empty string.
            switch (para)
            {
                case "%Target1_x":
                    strPara = node.Target1.MatInActiveWobj.Translation.x.ToString(usCulture);
                    break;
                case "%Target1_y":
                    strPara = node.Target1.MatInActiveWobj.Translation.y.ToString(usCulture);
                    break;
                case "%Target1_z":
                    strPara = node.Target1.MatInActiveWobj.Translation.z.ToString(usCulture);
                    break;
                case "%Target1_q1":
                    strPara = node.Target1.MatInActiveWobj.Quaternion.q1.ToString(usCulture);
                    break;
                case "%Target1_q2":
                    strPara = node.Target1.MatInActiveWobj.Quaternion.q2.ToString(usCulture);
                    break;
                case "%Target1_q3":
                    strPara = node.Target1.MatInActiveWobj.Quaternion.q3.ToString(usCulture);
                    break;
                case "%Target1_q4":
                    strPara = node.Target1.MatInActiveWobj.Quaternion.q4.ToString(usCulture);
                    break;
                case "%Target1_Config0":
                    // Config is read by the fixed indexes 0 to 3, so a target needs at least four
                    // entries for these placeholders.
                    strPara = node.Target1.Config[0].ToString(usCulture);
                    break;
                case "%Target1_Config1":
                    strPara = node.Target1.Config[1].ToString(usCulture);
                    break;
                case "%Target1_Config2":
                    strPara = node.Target1.Config[2].ToString(usCulture);
                    break;
                case "%Target1_Config3":
                    strPara = node.Target1.Config[3].ToString(usCulture);
                    break;
                case "%AxisIndex1":
                    // External axis values are formatted here with a factor of 1 for both targets,
                    // while the target-definition path passes the caller's units.
                    strPara = ExportHelper.GetExAxisValuesForRapid(node.Target1, 1);
                    break;
                case "%AxisIndex2":
                    strPara = ExportHelper.GetExAxisValuesForRapid(node.Target2, 1);
                    break;
                case "%Target2_x":
                    strPara = node.Target2.MatInActiveWobj.Translation.x.ToString(usCulture);
                    break;
                case "%Target2_y":
                    strPara = node.Target2.MatInActiveWobj.Translation.y.ToString(usCulture);
                    break;
                case "%Target2_z":
                    strPara = node.Target2.MatInActiveWobj.Translation.z.ToString(usCulture);
                    break;
                case "%Target2_q1":
                    strPara = node.Target2.MatInActiveWobj.Quaternion.q1.ToString(usCulture);
                    break;
                case "%Target2_q2":
                    strPara = node.Target2.MatInActiveWobj.Quaternion.q2.ToString(usCulture);
                    break;
                case "%Target2_q3":
                    strPara = node.Target2.MatInActiveWobj.Quaternion.q3.ToString(usCulture);
                    break;
                case "%Target2_q4":
                    strPara = node.Target2.MatInActiveWobj.Quaternion.q4.ToString(usCulture);
                    break;
                case "%Target2_Config0":
                    strPara = node.Target2.Config[0].ToString(usCulture);
                    break;
                case "%Target2_Config1":
                    strPara = node.Target2.Config[1].ToString(usCulture);
                    break;
                case "%Target2_Config2":
                    strPara = node.Target2.Config[2].ToString(usCulture);
                    break;
                case "%Target2_Config3":
                    strPara = node.Target2.Config[3].ToString(usCulture);
                    break;
                case "%Speed":
                    strPara = settings._strCurSpeed;
                    break;
                case "%Zone":
                    strPara = settings.Zone;
                    break;
                case "%ActiveTool":
                    strPara = settings.strTool;
                    break;
                case "%ActiveWobj":
                    strPara = settings.Wobj;
                    break;
                case "%Target1_name":
                    strPara = node.Target1.TargetName;
                    break;
                case "%Target2_name":
                    strPara = node.Target2.TargetName;
                    break;
            }
            return strPara;
        }

        /// <summary>
        /// 对字段格式化输出。
        /// </summary>
        /// <param name="node">节点对象</param>
        /// <param name="para">定义的字符变量</param>
        /// <param name="operationName"></param>
        /// <param name="units"></param>
        /// <returns>格式化后的字符</returns>
        public static string FormateTargetDefcode(this RobotTarget node, string para, string operationName, int units)
        {
            // Resolves one placeholder of a target definition; as in FormatMovecode, an
            // unrecognised placeholder gives an empty string.
            var usCulture = new CultureInfo("en-US");
            string strPara = string.Empty;
            switch (para)
            {
                case "%Target_x":
                    strPara = node.MatInActiveWobj.Translation.x.ToString(usCulture);
                    break;
                case "%Target_y":
                    strPara = node.MatInActiveWobj.Translation.y.ToString(usCulture);
                    break;
                case "%Target_z":
                    strPara = node.MatInActiveWobj.Translation.z.ToString(usCulture);
                    break;
                case "%Target_q1":
                    strPara = node.MatInActiveWobj.Quaternion.q1.ToString(usCulture);
                    break;
                case "%Target_q2":
                    strPara = node.MatInActiveWobj.Quaternion.q2.ToString(usCulture);
                    break;
                case "%Target_q3":
                    strPara = node.MatInActiveWobj.Quaternion.q3.ToString(usCulture);
                    break;
                case "%Target_q4":
                    strPara = node.MatInActiveWobj.Quaternion.q4.ToString(usCulture);
                    break;
                case "%Target_Config0":
                    strPara = node.Config[0].ToString(usCulture);
                    break;
                case "%Target_Config1":
                    strPara = node.Config[1].ToString(usCulture);
                    break;
                case "%Target_Config2":
                    strPara = node.Config[2].ToString(usCulture);
                    break;
                case "%Target_Config3":
                    strPara = node.Config[3].ToString(usCulture);
                    break;
                case "%Target_exj1":
                    // A value equal to 9E9 is written as the literal 9E9 without scaling; any
                    // other value is multiplied by units, so 0.5 with units 1000 becomes 500.
                    strPara = node.ExAxisValues[0] == 9E9 ? "9E9" :(node.ExAxisValues[0] * units).ToString(usCulture);
                    break;
                case "%Target_exj2":
                    strPara = node.ExAxisValues[1] == 9E9 ? "9E9" : (node.ExAxisValues[1] * units).ToString(usCulture);
                    break;
                case "%Target_exj3":
                    strPara = node.ExAxisValues[2] == 9E9 ? "9E9" : (node.ExAxisValues[2] * units).ToString(usCulture);
                    break;
                case "%Target_exj4":
                    strPara = node.ExAxisValues[3] == 9E9 ? "9E9" : (node.ExAxisValues[3] * units).ToString(usCulture);
                    break;
                case "%Target_exj5":
                    strPara = node.ExAxisValues[4] == 9E9 ? "9E9" : (node.ExAxisValues[4] * units).ToString(usCulture);
                    break;
                case "%Target_exj6":
                    strPara = node.ExAxisValues[5] == 9E9 ? "9E9" : (node.ExAxisValues[5] * units).ToString(usCulture);
                    break;
                case "%AxisIndex":
                    // The whole external axis list is formatted by ExportHelper with the same
                    // units factor as the single-axis cases above.
                    strPara = ExportHelper.GetExAxisValuesForRapid(node, units);
                    break;
                case "%Target_name":
                    strPara = node.TargetName;
                    break;
                case "%Target_MaterialDir":
                    // These produce names only, not values: a target named p10 yields p10_Dir here
                    // and p10_RCS for %Target_RCSPOSE.
                    strPara = node.TargetName + "_Dir";
                    break;
                case "%MaterialDirection":
                    // The target's Instruction must be a CAMInstructionNode, and the direction
                    // text is the vector's ToString with each space turned into a comma.
                    CAMInstructionNode node1 = node.Instruction as CAMInstructionNode;
                    if(node1.MotionType == MoveType.Circular)
                    {
                        // MoveC两个方向相同，选择第二个
                        _shouldGetPositionInfo2ForMoveC = node == node1.Target2;
                        if(_shouldGetPositionInfo2ForMoveC)
                        {
                            strPara = node1.PositionInfo2.ToolDirection.ToString().Replace(" ", ",");
                            _shouldGetPositionInfo2ForMoveC = false;
                        }
                        else
                        {
                            strPara = node1.PositionInfo.ToolDirection.ToString().Replace(" ", ",");
                            _shouldGetPositionInfo2ForMoveC = true;
                        }
                    }
                    else
                    {
                        // Non-circular moves always use the first position info.
                        strPara = node1.PositionInfo.ToolDirection.ToString().Replace(" ", ",");
                    }
                    break;
                case "%Target_RCSPOSE":
                    strPara = node.TargetName + "_RCS";
                    break;
                case "%RCS":
                    // The position info is chosen as for %MaterialDirection, but the text is the
                    // RCS matrix translation followed by its quaternion, joined by a comma, with
                    // spaces turned into commas.
                    CAMInstructionNode node0 = node.Instruction as CAMInstructionNode;
                    if(node0.MotionType == MoveType.Circular)
                    {
                        // MoveC两个方向相同，选择第二个
                        _shouldGetPositionInfo2ForMoveC = node == node0.Target2;
                        if(_shouldGetPositionInfo2ForMoveC)
                        {
                            // The toggle is set from the target itself, so expanding both
                            // MaterialDirection and RCS in one template for one circular target
                            // makes them read the same position info.
                            strPara = node0.PositionInfo2.RCSMat.Translation.ToString().Replace(" ",",") + "," +
                            node0.PositionInfo2.RCSMat.Quaternion.ToString().Replace(" ",",");
                            _shouldGetPositionInfo2ForMoveC = false;
                        }
                        else
                        {
                            strPara = node0.PositionInfo.RCSMat.Translation.ToString().Replace(" ",",") + "," +
                            node0.PositionInfo.RCSMat.Quaternion.ToString().Replace(" ",",");
                            _shouldGetPositionInfo2ForMoveC = true;
                        }
                    }
                    else
                    {
                        strPara = node0.PositionInfo.RCSMat.Translation.ToString().Replace(" ",",") + "," +
                        node0.PositionInfo.RCSMat.Quaternion.ToString().Replace(" ",",");
                    }

                    break;
            }
            return strPara;
        }

        /// <summary>
        /// Resolves placeholders for a joint-space target: joint values are converted from radians
        /// to degrees, so π/2 becomes 90, and external axis values are multiplied by 1000, so 0.25
        /// becomes 250.
        /// </summary>
        public static string FormateTargetIntoJoints(this RobotTarget node, string para, string operationName)
        {
            var usCulture = new CultureInfo("en-US");
            string strPara = string.Empty;
            switch (para)
            {
                case "%Target_j1":
                    strPara = (node.Joints[0]/Math.PI * 180.0).ToString(usCulture);
                    break;
                case "%Target_j2":
                    strPara = (node.Joints[1]/Math.PI * 180.0).ToString(usCulture);
                    break;
                case "%Target_j3":
                    strPara = (node.Joints[2]/Math.PI * 180.0).ToString(usCulture);
                    break;
                case "%Target_j4":
                    strPara = (node.Joints[3]/Math.PI * 180.0).ToString(usCulture);
                    break;
                case "%Target_j5":
                    strPara = (node.Joints[4]/Math.PI * 180.0).ToString(usCulture);
                    break;
                case "%Target_j6":
                    strPara = (node.Joints[5]/Math.PI * 180.0).ToString(usCulture);
                    break;
                case "%Target_exj1":
                    strPara = (node.ExAxisValues[0] * 1000.0).ToString(usCulture);
                    break;
                case "%Target_exj2":
                    strPara = (node.ExAxisValues[1] * 1000.0).ToString(usCulture);
                    break;
                case "%Target_exj3":
                    strPara = (node.ExAxisValues[2] * 1000.0).ToString(usCulture);
                    break;
                case "%Target_exj4":
                    strPara = (node.ExAxisValues[3] * 1000.0).ToString(usCulture);
                    break;
                case "%Target_exj5":
                    strPara = (node.ExAxisValues[4] * 1000.0).ToString(usCulture);
                    break;
                case "%Target_exj6":
                    strPara = (node.ExAxisValues[5] * 1000.0).ToString(usCulture);
                    break;
                case "%AxisIndex":
                    // This case formats the external axis list with a factor of 1, while the
                    // %Target_exj cases above use 1000.
                    strPara = ExportHelper.GetExAxisValuesForRapid(node, 1);
                    break;
                case "%Target_name":
                    strPara = node.TargetName;
                    break;
            }
            return strPara;
        }

        /// <summary>
        /// 获取字典组。
        /// </summary>
        /// <param name="settings"></param>
        /// <returns></returns>
        public static Dictionary<string, string> BuildKeyWords(ExportSettings settings, ExportUserLocalAtts localSettings)
        {
            // Collects the placeholder values for the non-move templates: module and routine names
            // from the user settings, sub-module, sub-routine and split number from the local
            // settings, and the robot name. Keys must match the template spelling exactly, because
            // Write_NonMoveInst looks them up by that text.
            Dictionary<string, string> dicKeyWords = new Dictionary<string, string>
            {
            { "%ModuleName", settings.exportUserDefinedAtts.ModuleName.ToString() },
            { "%RoutineName", settings.exportUserDefinedAtts.RoutineName.ToString() }
            };
            string strFilePath = string.Empty;
            if (!string.IsNullOrEmpty(settings.exportUserDefinedAtts.FileFord))
            {
                strFilePath = strFilePath + settings.exportUserDefinedAtts.FileFord;
            }
            
            // %filePath is always added, as an empty string when FileFord is null or empty, so
            // templates that use it never miss the lookup.
            dicKeyWords.Add("%filePath", strFilePath);

            dicKeyWords.Add("%SubModuleName", localSettings.CurrentSubModuleName.ToString());
            dicKeyWords.Add("%SubRoutineName", localSettings.CurrentSubRoutineName.ToString());
            dicKeyWords.Add("%SplitNum", localSettings._SplitNum.ToString());

            dicKeyWords.Add("%RobotName", settings.exportBaseAtts.RobotName.ToString());
            return dicKeyWords;
        }

        /// <summary>
        /// 服务于写非move指令。
        /// </summary>
        /// <param name="sw"></param>
        /// <param name="_ruleLibrary"></param>
        /// <param name="dicKeyWords"></param>
        /// <param name="eBehavior"></param>
        /// <returns></returns>
        public static int Write_NonMoveInst(this StreamWriter sw, ExportRuleLibrary _ruleLibrary, Dictionary<string, string> dicKeyWords, e_CNCBehavior eBehavior)
        {
            // Expands every instruction of the rule that SearchRules returns for the behavior and
            // writes one line per instruction, returning the number of lines written. An empty
            // dictionary or no matching rule writes nothing and returns 0. A placeholder missing
            // from the dictionary makes the indexer throw KeyNotFoundException.
            if (dicKeyWords.Count <= 0)
            {
                return 0;//导出规则（配置或者参数）为空，则不输出
            }

            int iNum = 0;
            ExportRule filehead = _ruleLibrary.SearchRules(eBehavior);
            if (filehead != null)
            {
                foreach (var item in filehead._instructions)
                {
                    string strSentence = item._Instruction;
                    foreach (var para in item._paras)
                    {
                        // Replace swaps every occurrence in the sentence, so a placeholder used
                        // twice in one instruction needs only one entry.
                        strSentence = strSentence.Replace(para._paraStr, dicKeyWords[para._paraStr]);
                    }
                    sw.WriteLine(strSentence);
                    iNum++;
                }
            }
            return iNum;
        }

        /// <summary>
        /// Each wrapper below only fixes the behavior that selects the rule; the order in which
        /// sections reach the stream depends on the order in which the caller invokes them.
        /// </summary>
        public static int Write_MainFileHead(this StreamWriter sw, ExportRuleLibrary _ruleLibrary, Dictionary<string, string> dicKeyWords)
        {
            return sw.Write_NonMoveInst(_ruleLibrary, dicKeyWords, e_CNCBehavior.FILEHEAD);
        }
        public static int Write_ForceProcBeforeMainProc(this StreamWriter sw, ExportRuleLibrary _ruleLibrary, Dictionary<string, string> dicKeyWords)
        {
            return sw.Write_NonMoveInst(_ruleLibrary, dicKeyWords, e_CNCBehavior.FORCEBEFOREMAINPROC);
        }

        public static int Write_ForceLoadData(this StreamWriter sw, ExportRuleLibrary _ruleLibrary, Dictionary<string, string> dicKeyWords)
        {
            return sw.Write_NonMoveInst(_ruleLibrary, dicKeyWords, e_CNCBehavior.FORCELOADDATA);
        }

        public static int Write_ForceBoolDeclare(this StreamWriter sw, ExportRuleLibrary _ruleLibrary, Dictionary<string, string> dicKeyWords)
        {
            return sw.Write_NonMoveInst(_ruleLibrary, dicKeyWords, e_CNCBehavior.FORCEBOOLDECLARE);
        }

        public static int Write_SubFileHead(this StreamWriter sw, ExportRuleLibrary _ruleLibrary, Dictionary<string, string> dicKeyWords)
        {
            return sw.Write_NonMoveInst(_ruleLibrary, dicKeyWords, e_CNCBehavior.SUBFILEHEAD);
        }
        
        public static int Write_MainProHead(this StreamWriter sw, ExportRuleLibrary _ruleLibrary, Dictionary<string, string> dicKeyWords)
        {
            return sw.Write_NonMoveInst(_ruleLibrary, dicKeyWords, e_CNCBehavior.PROHEAD);
        }
        public static int Write_SubProHead(this StreamWriter sw, ExportRuleLibrary _ruleLibrary, Dictionary<string, string> dicKeyWords)
        {
            return sw.Write_NonMoveInst(_ruleLibrary, dicKeyWords, e_CNCBehavior.SUBPROHEAD);
        }

        public static int Write_ProCodeHead(this StreamWriter sw, ExportRuleLibrary _ruleLibrary, Dictionary<string, string> dicKeyWords)
        {
            return sw.Write_NonMoveInst(_ruleLibrary, dicKeyWords, e_CNCBehavior.PROCODEHEAD);
        }

        public static int Write_AxisAct(this StreamWriter sw, ExportRuleLibrary _ruleLibrary, string exAxisName)
        {
            // This method uses its own one-entry dictionary, so the AXISACT rule can only use
            // %MechanicalUnit, and any other placeholder in that rule throws.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("%MechanicalUnit", exAxisName);
            return sw.Write_NonMoveInst(_ruleLibrary, dic, e_CNCBehavior.AXISACT);
        }
        

        public static int Write_ProCodeEnd(this StreamWriter sw, ExportRuleLibrary _ruleLibrary, Dictionary<string, string> dicKeyWords)
        {
            return sw.Write_NonMoveInst(_ruleLibrary, dicKeyWords, e_CNCBehavior.PROCODEEND);
        }

        public static int Write_AxisDeact(this StreamWriter sw, ExportRuleLibrary _ruleLibrary, string exAxisName, StationSetting ss)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            
            // When the robot's task belongs to an IRC5 controller, the name is added only if a
            // unit with that name allows deactivation; otherwise the dictionary stays empty, and
            // Write_NonMoveInst then writes nothing and returns 0. When there is no such
            // controller, the name is always added.
            var rsIrc5Ctrl = ss.Robot.Task.Parent as RsIrc5Controller;

            if(rsIrc5Ctrl != null )
            {
                foreach (var unit in rsIrc5Ctrl.MechanicalUnits)
                {
                    if(unit.Name == exAxisName && unit.DeactivationAllowed)
                    {
                        dic.Add("%MechanicalUnit", exAxisName);
                    }
                }
            }
            else
            {
                dic.Add("%MechanicalUnit", exAxisName);
            }
            // If multimove is set to ON, you are not allowed to deactivate the mechanical units in MechanicalGroupSet.
            return sw.Write_NonMoveInst(_ruleLibrary, dic, e_CNCBehavior.AXISDEACT);
        }

        public static int Write_ProEnd(this StreamWriter sw, ExportRuleLibrary _ruleLibrary, Dictionary<string, string> dicKeyWords)
        {
            return sw.Write_NonMoveInst(_ruleLibrary, dicKeyWords, e_CNCBehavior.PROEND);
        }

        public static int Write_Utils(this StreamWriter sw, ExportRuleLibrary _ruleLibrary, Dictionary<string, string> dicKeyWords)
        {
            return sw.Write_NonMoveInst(_ruleLibrary, dicKeyWords, e_CNCBehavior.UTILS);
        }

        public static int Write_FileEnd(this StreamWriter sw, ExportRuleLibrary _ruleLibrary, Dictionary<string, string> dicKeyWords)
        {
            return sw.Write_NonMoveInst(_ruleLibrary, dicKeyWords, e_CNCBehavior.FILEEND);
        }
        
        public static int Write_SplitMainFileHead(this StreamWriter sw, ExportRuleLibrary _ruleLibrary, Dictionary<string, string> dicKeyWords)
        {
            return sw.Write_NonMoveInst(_ruleLibrary, dicKeyWords, e_CNCBehavior.SPLITMAINFILEHEAD);
        }
        public static int Write_SplitMainProBody(this StreamWriter sw, ExportRuleLibrary _ruleLibrary, Dictionary<string, string> dicKeyWords)
        {
            return sw.Write_NonMoveInst(_ruleLibrary, dicKeyWords, e_CNCBehavior.SPLITMAINPROBODY);
        }

        public static int Write_Wobj(this StreamWriter sw, List<WorkObjectInfo> wobjInfoList, ExportSettings settings)
        {
            // Writes one line per work object, each prefixed with the line indent and ending in a
            // semicolon, and returns the list count; when ShowToolAndWork is off, nothing is
            // written and 0 is returned.
            if (!settings.exportUserDefinedAtts.ShowToolAndWork)
            {
                return 0;
            }
                wobjInfoList.ForEach(item => sw.WriteLine(settings.exportBaseAtts.strLineSpace + item.ToString() + ";"));
            return wobjInfoList.Count;
        }

        public static int Write_Tool(this StreamWriter sw, List<MachToolDataInfo> toolInfoList, ExportSettings settings)
        {
            // Tool data follow the same pattern as Write_Wobj.
            if (!settings.exportUserDefinedAtts.ShowToolAndWork)
            {
                return 0;
            }
                toolInfoList.ForEach(item => sw.WriteLine(settings.exportBaseAtts.strLineSpace + item.ToString() + ";"));
            return toolInfoList.Count;
        }

        public static int Write_Zone(this StreamWriter sw, ExportSettings settings)
        {
            String strLine = String.Empty;
            // The return is 1 whether or not a zone line was written.
            if (settings.exportUserDefinedAtts.ZONE != null)
            {
                strLine = settings.exportBaseAtts.strLineSpace + settings.exportUserDefinedAtts.ZONE.ToString();
                sw.WriteLine(strLine);
            }
            return 1;
        }

        public static int Write_FilepathDef(this StreamWriter sw, ExportSettings settings)
        {
            String strLine = String.Empty;
            // Writes a persistent string declaration of the folder; folder abc gives PERS string
            // FilePath:="abc"; and a null folder writes nothing.
            if (settings.exportUserDefinedAtts.FileFord != null)
            {
                strLine = settings.exportBaseAtts.strLineSpace + "PERS string FilePath:=\"" + settings.exportUserDefinedAtts.FileFord + "\";";
                sw.WriteLine(strLine);
            }
            return 1;
        }

        public static int Write_LoadTargetDef(this StreamWriter sw, ExportSettings settings, String filename)
        {
            String strLine = String.Empty;
            // The FileFord check only gates the line, and the module is named from filename plus
            // .mod; the escaped backslashes become single backslashes, giving Load\Dynamic,
            // FilePath\File:="name.mod";.
            if (settings.exportUserDefinedAtts.FileFord != null)
            {
                strLine = settings.exportBaseAtts.strLineSpace + "Load\\Dynamic, FilePath\\File:=\"" + filename + ".mod\";";
                sw.WriteLine(strLine);
            }
            return 1;
        }

        public static int Write_UnloadTargetDef(this StreamWriter sw, ExportSettings settings, String filename)
        {
            String strLine = String.Empty;
            // This mirrors Write_LoadTargetDef with UnLoad for the same module file name.
            if (settings.exportUserDefinedAtts.FileFord != null)
            {
                strLine = settings.exportBaseAtts.strLineSpace + "UnLoad FilePath\\File:=\"" + filename + ".mod\";";
                sw.WriteLine(strLine);
            }
            return 1;
        }

        public static int Write_SubFileNameArray(this StreamWriter sw, List<string> listSubFiles ,ExportSettings settings)
        {
            String strLine = String.Empty;
            // Builds one array declaration: sub files Group1 and Group2 give PERS string
            // SubFiles{2} := ["1","2"];, after every Group substring is removed from each name and
            // Remove cuts the trailing comma.
            if (settings.exportUserDefinedAtts.Zone != null)
            {
                strLine = settings.exportBaseAtts.strLineSpace;
                strLine = strLine + "PERS string SubFiles{" + listSubFiles.Count.ToString() + "} := [";
                listSubFiles.ForEach(item => strLine = strLine + "\"" + item.Replace("Group","").ToString() + "\",");
                strLine = strLine.Remove(strLine.Count() - 1);
                strLine += "];";
                
                sw.WriteLine(strLine);
            }
            return 1;
        }

        public static int Write_SpeedValue(this StreamWriter sw, List<Speedinfo> speedList, ExportSettings settings)
        {
            String strLine = String.Empty;
            // Writes one line per speed entry from its ToString, prefixed with the line indent,
            // and returns the list count.
            foreach (var speed in speedList)
            {
                strLine = settings.exportBaseAtts.strLineSpace + speed.ToString();   
                sw.WriteLine(strLine);
            }
            return speedList.Count;
        }
        
        public static int Write_ProcessParameters(this StreamWriter sw, List<ProcessParameter> usedParameters, ProcessParameterLibrary paramLib, ExportSettings settings)
        {
            String strLine = String.Empty;
            // It cannot be null
            if(paramLib == null ||usedParameters.Count == 0) return 0;

            try
            {
                foreach (var param in paramLib.Parameters)
                {
                    // Export used parameter only
                    if(usedParameters.Exists(item => item.Type == param.Type && item.Name == param.Name))
                    {
                        var statement = paramLib.ParameterTypes.Find(item => item.Name == param.Type).Statement.Replace("%Name", param.Name);
                        statement = statement.Replace("%Value",param.Value);
                        strLine = settings.exportBaseAtts.strLineSpace + statement;
                        sw.WriteLine(strLine);
                    }
                }
                
                // The count returned is the size of the whole library, not the number of lines
                // written.
                return paramLib.Parameters.Count;
            }
            catch(Exception ex)
            {
                // Any exception in the loop is logged and gives 0, while lines already written
                // stay in the stream.
                RALogger.Error("Write_ProcessParameters failed: {0}",ex.Message);
            }
            return 0;
        }
    }
}

using DRAVEVIO.Robotics;
using DRAVEVIO.Robotics.Controllers.RapidDomain;  // RobTarget
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace DRAVEVIO.Robotics.RSPP.Machining.RwMFCInterface
{
    public class PathGeneration
    {
        private MachiningPath _path;
        private int _pathindex;
        private string _productname;
        private int _exportedTargetsNumber;
        private int _targetnameformatlength;

        public int ExportedTargetsNumber { get { return _exportedTargetsNumber; } }

        public PathGeneration(string projectname, MachiningPath path, int pathindex)
        {
            _productname = projectname;
            _path = path;
            _pathindex = pathindex;
            int apind = _path.LastApproachIndex;
            _path[apind].Zone = "fine";

            setTargetnameFormat();
        }

        private static string GetExportModuleName(string projectname, string pathname, int pathindex)
        {
            string name = TpsViewMachiningSharedSetting.NameExportedModuleWithPathName
                            ? NamingConventions.GetExportedModuleName(projectname, pathname)
                            : NamingConventions.GetExportedModuleName(pathindex);
            return name;
        }

        private string GetExportRoutineName(string projectname, string pathname, int pathindex)
        {
            string modname = GetExportModuleName(projectname, pathname, pathindex);
            string routine = NamingConventions.GetTaskRoutineName(modname);
            return routine;
        }


        /// <summary>
        /// Export Grinding Path
        /// </summary>
        /// <param localdir="localdir"> The programme local directory.</param>
        /// <returns> The relative local file path.</returns>
        public string ExportGrindingTaughtPath(string localdir)
        {
            int apind = _path.LastApproachIndex;
            int widx = _path.FirstWithdrawIndex;
            string modname = GetExportModuleName(_productname, _path.Name, _pathindex);
            string relfilename = modname + ".mod";
            string filepath = localdir + "/" + relfilename;
            StreamWriter sw = new StreamWriter(filepath);

            WriteModuleHeader(sw, modname);

            int frstIdx, lastIdx;
            for (int i = 0; i <= apind; ++i)
            {
                string name = GetApproachTargetName(_pathindex, i);
                WriteRobotTarget(sw, name, _path[i].Target);
            }
            frstIdx = apind + 1;
            lastIdx = widx;
            for (int i = frstIdx; i < lastIdx; ++i)
            {
                string name = GetProcessTargetName(_pathindex, i - frstIdx)+" ";
                WriteRobotTarget(sw, name, _path[i].Target);
            }
            frstIdx = widx;
            lastIdx = _path.Count;
            for (int i = frstIdx; i < lastIdx; ++i)
            {
                string name = GetWithdrawTargetName(_pathindex, i - frstIdx);
                WriteRobotTarget(sw, name, _path[i].Target);
            }

            //String force variable
            WritePressLStartForceVariable(sw, _pathindex, _path.GrindingPara);

            sw.WriteLine("\r\n");
            sw.WriteLine(string.Format("PROC {0} (bool {1}, bool {2})",
                                        GetExportRoutineName(_productname, _path.Name, _pathindex),
                                        "bRecover", "bSpindleOn"));
            sw.WriteLine("\tFCDeact;");
            WriteFCCalib(sw, NamingConventions.GetMatchedLoadDataName(_path.ToolName));
            WriteSpindleOn(sw);
            for (int i = 0; i <= apind; ++i)
            {
                string name = GetApproachTargetName(_pathindex, i);
                WriteMoveL(sw, name, _path[i].Speed, _path[i].Zone,
                            _path.ToolName, _path.WobjName);
            }

            sw.WriteLine();
            frstIdx = apind + 1;
            lastIdx = widx;
            for (int i = frstIdx; i < lastIdx; ++i)
            {
                string name = GetProcessTargetName(_pathindex, i - frstIdx);
                if (i == frstIdx) WritePressLStart(sw, name, _path[i].Speed, _path[i].Zone,
                                                        _path.ToolName, _path.WobjName,
                                                        _path.GrindingPara, _pathindex);
                else WritePressLMove(sw, name, _path[i].Speed, _path[i].Force,
                            _path[i].Zone, _path.ToolName, _path.WobjName);
            }

            sw.WriteLine();
            frstIdx = widx;
            lastIdx = _path.Count;
            for (int i = frstIdx; i < lastIdx; ++i)
            {
                string name = GetWithdrawTargetName(_pathindex, i - frstIdx);
                if (i == frstIdx) WritePressLEnd(sw, name, _path[widx].Speed, _path.GrindingPara);
                else WriteMoveL(sw, name, _path[i].Speed, _path[i].Zone,
                                    _path.ToolName, _path.WobjName);
            }

            WriteSpindleOff(sw);
            sw.WriteLine("ENDPROC");
            WriteModuleEnd(sw);
            sw.Close();

            _exportedTargetsNumber = _path.Count;
            _path.ExportedModuleName = modname;

            return relfilename;
        }


        /// <summary>
        /// Export Deburring Path
        /// </summary>
        /// <param localdir="localdir"> The programme local directory.</param>
        /// <returns> The relative local file path.</returns>
        public string ExportDeburringTaughtPath(string localdir)
        {
            int apind = _path.LastApproachIndex;
            int widx = _path.FirstWithdrawIndex;
            string modname = GetExportModuleName(_productname, _path.Name, _pathindex);
            string relfilename = modname + ".mod";
            string filepath = localdir + "/" + relfilename;
            StreamWriter sw = new StreamWriter(filepath);

            WriteModuleHeader(sw, modname);

            int frstIdx, lastIdx;
            for (int i = 0; i <= apind; ++i)
            {
                string name = GetApproachTargetName(_pathindex, i);
                WriteRobotTarget(sw, name, _path[i].Target);
            }
            frstIdx = apind + 1;
            lastIdx = widx;
            for (int i = frstIdx; i < lastIdx; ++i)
            {
                string name = GetProcessTargetName(_pathindex, i - frstIdx) + " ";
                WriteRobotTarget(sw, name, _path[i].Target);
            }
            frstIdx = widx;
            lastIdx = _path.Count;
            for (int i = frstIdx; i < lastIdx; ++i)
            {
                string name = GetWithdrawTargetName(_pathindex, i - frstIdx);
                WriteRobotTarget(sw, name, _path[i].Target);
            }

            sw.WriteLine("\r\n");
            sw.WriteLine(string.Format("PROC {0} (bool {1}, bool {2})",
                                        GetExportRoutineName(_productname, _path.Name, _pathindex),
                                        "bRecover", "bSpindleOn"));
            sw.WriteLine("\tFCDeact;");
            WriteFCCalib(sw, NamingConventions.GetMatchedLoadDataName(_path.ToolName));
            WriteSpindleOn(sw);
            for (int i = 0; i <= apind; ++i)
            {
                string name = GetApproachTargetName(_pathindex, i);
                WriteMoveL(sw, name, _path[i].Speed, _path[i].Zone,
                            _path.ToolName, _path.WobjName);
            }

            sw.WriteLine();
            WriteSpeedChgAct(sw, _path.DeburringPara);
            sw.WriteLine();
            frstIdx = apind + 1;
            lastIdx = widx;
            for (int i = frstIdx; i < lastIdx; ++i)
            {
                string name = GetProcessTargetName(_pathindex, i - frstIdx);
                WriteSpeedChgMoveL(sw, name, _path[i].Speed, _path[i].Zone,
                                    _path.ToolName, _path.WobjName);
            }

            sw.WriteLine();
            WriteSpeedChgDeact(sw);
            frstIdx = widx;
            lastIdx = _path.Count;
            for (int i = frstIdx; i < lastIdx; ++i)
            {
                string name = GetWithdrawTargetName(_pathindex, i - frstIdx);
                WriteMoveL(sw, name, _path[i].Speed, _path[i].Zone,
                            _path.ToolName, _path.WobjName);
            }

            //Spindle Off
            WriteSpindleOff(sw);

            sw.WriteLine("ENDPROC");
            //auto generated routine frame
            string recover = _path.DeburringPara.RecoveryName;
            if (!_path.DeburringPara.NonStop && recover.Length > 0)
            {
                sw.WriteLine(string.Format("\r\n\r\nPROC {0}()", recover));
                sw.WriteLine("\r\n!\tAuto generated routine frame. Leave for user to implement.");
                sw.WriteLine(string.Format("\r\n\tTPWrite \"{0}()\";", recover));
                sw.WriteLine("\r\nENDPROC");
            }


            WriteModuleEnd(sw);
            sw.Close();

            _exportedTargetsNumber = _path.Count;
            _path.ExportedModuleName = modname;
            return relfilename;
        }



        private void WriteModuleHeader(StreamWriter sw, string module)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("%%%\r\n");
            sb.Append("  VERSION: 1\r\n");
            sb.Append("  LANGUAGE: ENGLISH\r\n");
            sb.Append("%%%\r\n\r\n");
            sb.Append("MODULE " + module + "\r\n\r\n");
            sw.Write(sb.ToString());

            sw.WriteLine("!This module is generated by RobotStudio ProcessPac Machining Plus. DO NOT EDIT.");
            sw.WriteLine("!Any changes to this module will be lost when the RW Machining FC application is re-run and the program is exported.");
        }

        private void WriteModuleEnd(StreamWriter sw)
        {
            sw.Write("\r\nENDMODULE");
        }

        private void WriteRobotTarget(StreamWriter sw, string name, RobTarget target)
        {
            string text = string.Format("LOCAL VAR robtarget {0} := {1};\r\n",
                                        name, target.ToString());
            sw.Write(text);
        }

        private void WritePressLStartForceVariable(StreamWriter sw, int pathindex,
                                                    GrindingParameter currentPara)
        {
            string strLine = "";
            strLine = string.Format(CultureInfo.InvariantCulture, "LOCAL VAR num n{0}ForceX := {1};\r\n", pathindex + 1,
                                    currentPara.ForceX);
            sw.Write(strLine);
            strLine = string.Format(CultureInfo.InvariantCulture, "LOCAL VAR num n{0}ForceY := {1};\r\n", pathindex + 1,
                                    currentPara.ForceY);
            sw.Write(strLine);
            strLine = string.Format(CultureInfo.InvariantCulture, "LOCAL VAR num n{0}ForceZ := {1};\r\n", pathindex + 1,
                                    currentPara.ForceZ);
            sw.Write(strLine);
        }

        private void WriteMoveL(StreamWriter sw, string targetname, string speed, string zone,
                                string tool, string wobj)
        {
            string text = string.Format("\tMoveL {0}, {1}, {2},{3}\\wobj :={4};\r\n",
                                            targetname, speed, zone, tool, wobj);
            sw.Write(text);
        }

        private void WriteFCCalib(StreamWriter sw, string loaddataname)
        {
            sw.WriteLine(string.Format("\n\tIF {0} = true THEN", "bRecover"));
            sw.WriteLine("\t\tFCCalib  " + loaddataname + " \\Recovery;");
            sw.WriteLine("\tELSE");
            sw.WriteLine("\t\tFCCalib  " + loaddataname + ";");
            sw.WriteLine("\tENDIF");
        }

        private void WriteSpindleOn(StreamWriter sw)
        {
            sw.WriteLine(string.Format("\n\tIF {0} = true THEN", "bSpindleOn"));
            sw.WriteLine("\t\tSpindleOn;");
            sw.WriteLine("\tENDIF\n");
        }

        private void WriteSpindleOff(StreamWriter sw)
        {
            sw.WriteLine(string.Format("\n\tIF {0} = true THEN", "bSpindleOn"));
            sw.WriteLine("\t\tSpindleOff;");
            sw.WriteLine("\tENDIF\n");
        }

        private void WriteSpeedChgAct(StreamWriter sw, DeburringParameter currentPara)
        {
            string strLine = "";

            if (currentPara.RecoveryName.Length > 0)
            {
                if (currentPara.MultiRecover)
                {
                    strLine = string.Format(CultureInfo.InvariantCulture, "\tFCSpdChgAct {0} \\RecoverFunName:=\"{1}\", \\MultipleRecover;\r\n",
                                            currentPara.RefForce, currentPara.RecoveryName);
                }
                else
                {
                    strLine = string.Format(CultureInfo.InvariantCulture, "\tFCSpdChgAct {0} \\RecoverFunName:=\"{1}\";\r\n",
                                            currentPara.RefForce, currentPara.RecoveryName);
                }
            }
            else if (currentPara.NonStop)
            {
                strLine = string.Format(CultureInfo.InvariantCulture, "\tFCSpdChgAct {0} \\NonStopAllTime;\r\n",
                                        currentPara.RefForce);
            }
            else
            {
                strLine = string.Format(CultureInfo.InvariantCulture, "\tFCSpdChgAct {0};\r\n", currentPara.RefForce);
            }

            sw.Write(strLine);
        }

        private void WriteSpeedChgDeact(StreamWriter sw)
        {
            string strLine = string.Format("\tFCSpdChgDeact;\r\n");
            sw.Write(strLine);
            sw.WriteLine();
        }

        private void WriteSpeedChgMoveL(StreamWriter sw, string targetname, string speed,
                                        string zone, string tool, string wobj)
        {
            string text = string.Format("\tMoveL {0}, {1}, {2},{3}\\wobj :={4};\r\n", targetname,
                                        speed, zone, tool, wobj);
            sw.Write(text);
        }

        private void WritePressLStart(StreamWriter sw, string targetname, string speed,
                                        string zone, string tool, string wobj,
                                        GrindingParameter currentPara, int pathindex)
        {
            string strLine = currentPara.GetForceDirection();

            double forcemag = currentPara.GetCompoundApproachForce();  //signed number
            string[] forceref = new string[3] { "FC_REFFRAME_TOOL",
                                                "FC_REFFRAME_WOBJ",
                                                "FC_REFFRAME_PATH" };
            string refframe = forceref[currentPara.ForceFrame];


            strLine = "";
            strLine += string.Format(CultureInfo.InvariantCulture, "\tFCPress1LStart {0}, {1} \\Fx:= n{7}ForceX \\Fy:= n{7}ForceY \\Fz:= n{7}ForceZ,{2} \\ForceFrameRef:={3} \\ForceChange:={4} \\DampingTune:={5} \\TimeOut:={6}",
                                targetname, speed, currentPara.Threshold,
                                refframe, currentPara.ApproachChangeRate, currentPara.DampingPara, currentPara.TimeoutValue, pathindex + 1);
            if (currentPara.UseFFW) strLine += string.Format(", \\UseSpdFFW");

            if (currentPara.Supervise)
            {
                strLine += string.Format(CultureInfo.InvariantCulture, ", \\PosSupvDist:={0}",
                                        currentPara.SupervisionDistance);
            }
            else
            {
                strLine += string.Format(", \\PosSupvDist:=9e9");
            }
            strLine += string.Format(", {0}, {1} \\wobj:={2}",
                                    zone, tool, wobj);
            strLine += string.Format(";\r\n");

            sw.Write(strLine);
        }

        private void WritePressLMove(StreamWriter sw, string targetname, string speed, double force,
                                        string zone, string tool, string wobj)
        {
            string text = string.Format(CultureInfo.InvariantCulture, "\tFCPressL {0}, {1}, {2}, {3}, {4}, \\wobj:={5};\r\n",
                                        targetname, speed, force, zone, tool, wobj);
            sw.Write(text);
        }

        private void WritePressLEnd(StreamWriter sw, string targetname, string speed,
                                    GrindingParameter para)
        {
            double rate = para.RetreatChangeRate;  //0~100 percentage
            double force = para.GetCompoundApproachForce() * para.ZeroContactForce / 100;  //0~100 percentage, and usually negative force
            force = System.Math.Abs(force); //unsigned number
            string text = string.Format(CultureInfo.InvariantCulture, "\tFCPressLEnd {0},{1},\\ForceChange :={2},\\ZeroContactValue := {3};\r\n",
                            targetname, speed, rate, force);
            sw.Write(text);
        }

        private void WriteSpdChgTuneSet(StreamWriter sw, DeburringParameter currentPara)
        {
            string strLine = string.Format(CultureInfo.InvariantCulture, "\tFCSpdChgTunSet {0} ,3;\r\n", currentPara.SpeedRatioMin);
            sw.Write(strLine);
            strLine = string.Format("\tFCSpdChgTunSet {0} ,9;\r\n", currentPara.SpeedLevels);
            sw.Write(strLine);
        }
        private void WriteSpdChgLPFilterTune(StreamWriter sw, DeburringParameter currentPara)
        {
            string strLine = string.Format(CultureInfo.InvariantCulture, "\tFCSetLPFilterTune {0};\r\n", currentPara.CutOffFreq);
            sw.Write(strLine);
        }

        private void setTargetnameFormat()
        {
            int apcount = _path.LastApproachIndex + 1;
            int procount = _path.FirstWithdrawIndex - apcount;
            int wcount = _path.Count - apcount - procount;
            int m = System.Math.Max(apcount, procount);
            m = System.Math.Max(m, wcount);
            _targetnameformatlength = m.ToString().Length;
        }

        private string GetApproachTargetName(int pathindex, int posindex)
        {
            string sformat = "T{0}Approach{1:D" + _targetnameformatlength + "}";
            string ret = string.Format(sformat, pathindex+1, posindex + 1);
            return ret;
        }
        private string GetProcessTargetName(int pathindex, int posindex)
        {
            string sformat = "T{0}Process{1:D" + _targetnameformatlength + "}";
            string ret = string.Format(sformat, pathindex + 1, posindex + 1);
            return ret;
        }
        private string GetWithdrawTargetName(int pathindex, int posindex)
        {
            string sformat = "T{0}Withdraw{1:D" + _targetnameformatlength + "}";
            string ret = string.Format(sformat, pathindex + 1, posindex + 1);
            return ret;
        }

    }
}

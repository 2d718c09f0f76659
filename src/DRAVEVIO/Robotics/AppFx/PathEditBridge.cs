namespace DRAVEVIO.Robotics.AppFx
{
    using DRAVEVIO.Robotics.MachiningApplication;
    using DRAVEVIO.Robotics.Process.Machining;
    using DRAVEVIO.Robotics.MachiningPlus;
    using DRAVEVIO.Robotics.Process.App;
    using DRAVEVIO.Robotics.Process.PathEdit;
    using DRAVEVIO.Robotics.Math;
    using static DRAVEVIO.Robotics.RobotStudio.Project;
    using DRAVEVIO.Robotics.RobotStudio.Stations;
    using static ExportBridge;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    
    using System.Linq;
    

    public class PathEditBridge : IPathEdit
    {
        #region common section

        private DRAVEVIO.Robotics.Process.PathEdit.PathEdit _pathEdit;
        private CAMObject _camObj;
        private List<CAMOperation> _operationList;

        public PathEditBridge()
        {
            _pathEdit = new DRAVEVIO.Robotics.Process.PathEdit.PathEdit();
            _pathEdit.OnClose += new EventHandler(OnClosePathEditor);
        }

        public bool Active
        {
            get
            {
                if (_pathEdit != null && _pathEdit.Active)
                {
                    return true;
                }
                return false;
            }
        }

        public DRAVEVIO.Robotics.Process.PathEdit.PathEdit PathEdit
        {
            get
            {
                return _pathEdit;
            }
        }

        private void OnClosePathEditor(object sender, EventArgs arg)
        {
            // This pairs with the suspend started by the timer in ShowPathEditor, and re-enables
            // the UI that was locked while the editor was open.
            MainClass.UndoContext.Resume();
            UIHelper.EnableRibbonAndTree(true);

            ONT.Instance.UpdateStatus();
        }

        #endregion

        #region call ShowTargetsView

        public void ShowPathEditor(CAMObject camObj)
        {
            _camObj = camObj;

            _operationList = new List<CAMOperation>();
            if (_camObj is CAMWorkobject)
            {
                foreach (GeometryGroup geogroup in (_camObj as CAMWorkobject).Children)
                {
                    foreach (CAMOperation operation in geogroup.Children)
                    {
                        // Only operations whose Check() returns 0 are listed. Other operations in
                        // a group are skipped silently, while a single selected operation shows
                        // its error and aborts.
                        if (operation.Check() == 0)
                        {
                            _operationList.Add(operation);
                        }
                    }
                }
            }
            else if (_camObj is GeometryGroup ||
                _camObj is CAMProgramGroup ||
                _camObj is CAMTool)
            {
                // Every child is cast to CAMOperation, so the groups are expected to contain only
                // operations.
                foreach (CAMOperation operation in (_camObj as CAMGroup).Children)
                {
                    if (operation.Check() == 0)
                    {
                        _operationList.Add(operation);
                    }
                }
            }
            else if (_camObj is CAMOperation)
            {
                int errCode = (_camObj as CAMOperation).Check();
                if (errCode != 0)
                {
                    System.Windows.Forms.MessageBox.Show(ErrorsManager.GetTextOfError(errCode));
                    return;
                }

                _operationList.Add(_camObj as CAMOperation);
            }

            _pathEdit.ExAxisList = CAMSetup.Instance.StationSettings.ExAxisList;
            _pathEdit.SpeedList = CAMSetup.Instance.Preferences.SpeedList;
            _pathEdit.Delegate = this;
            _pathEdit.IsPositionRelative = true;
            // Positions are shown relative to the work object, set by IsPositionRelative above.
            _pathEdit.ShowTargetsView(DRAVEVIO.Robotics.Process.App.Resources.Instruction, -1, true);

            if (MainClass.SimulationBridge.Active)
            {
                _pathEdit.EnablePlayer(false);
                if(null != _pathEdit.ToolPart)
                    _pathEdit.ToolPart.Visible = false;
            }
            else
            {
                _pathEdit.EnablePlayer(true);
                if (null != _pathEdit.ToolPart)
                    _pathEdit.ToolPart.Visible = true;
            }

            UIHelper.EnableRibbonAndTree(false);

            // In some OS, setting a modal form will cause undo behaviour not work. 
            // Because on clicking OK/Cancel button, there will be some unexpected undo change.
            // And this unexpected undo change will interrupt NavigationTree Undo behaviour.
            // Set a timer here to avoid this influence.

            Timer timer1 = new Timer();
            timer1.Interval = 100;
            timer1.Tick += new EventHandler(SuspendNavigationTreeUndo);
            timer1.Start();
        }

        private void SuspendNavigationTreeUndo(object obj, EventArgs args)
        {
            Timer tmer = obj as Timer;
            tmer.Stop();
            MainClass.UndoContext.Suspend();
        }

        #endregion

        #region call ShowTargetsView with filter
        public void ReloadPath(CAMOperation operation)
        {
            _camObj = operation;
            List<CAMOperation> operations = new List<CAMOperation> { operation };

            _pathEdit.ExAxisList    = CAMSetup.Instance.StationSettings.ExAxisList;
            _pathEdit.SpeedList     = CAMSetup.Instance.Preferences.SpeedList;
            _pathEdit.Delegate      = this;
            _pathEdit.IsPositionRelative = true;

            RsIrc5Controller controller = CAMSetup.Instance.StationSettings.Robot.Task.Parent as RsIrc5Controller;
            // Exported modules are read from HOME\<module name> under the controller system
            // folder. While that folder is missing, no file matches.
            string controllerPath = Path.GetFullPath( controller.SystemPath + @"\HOME");
            string exportPath = Path.GetFullPath(controllerPath + @"\" + Generator._ExportSettings.exportUserDefinedAtts.ModuleName);

            List<targetfileInfo> setinfolist = null;
            List<CAMOperation> resetOpr = null;
            string[] filepaths = Directory.Exists(exportPath) ? Directory.GetFiles(exportPath, "*.mod") : new string[0];
            resetPath(operations, filepaths, out setinfolist, out resetOpr);

            FrmReloadInfo frm = new FrmReloadInfo(setinfolist, resetOpr);




            // Changes are applied only on OK. Cancel leaves every target as it was.
            if (frm.ShowDialog() == DialogResult.OK)
            {
                updataReload(setinfolist);

                if (MainClass.PathEditBridge.Active)
                {
                    UpdatePathEditor(operation.GeomParent as GeometryGroup, false, true);
                }
            }

        }

        public void ReloadPath(GeometryGroup geo)
        {
            _camObj = geo;
            List<CAMOperation> operations = new List<CAMOperation>();

            foreach (CAMOperation op in geo.Children)
            {
                // Null children are skipped here, unlike in the other listings.
                if(op != null)
                operations.Add(op);
            }

            RsIrc5Controller controller = CAMSetup.Instance.StationSettings.Robot.Task.Parent as RsIrc5Controller;
            string controllerPath = Path.GetFullPath(controller.SystemPath + @"\HOME");
            string exportPath = Path.GetFullPath(controllerPath + @"\" + Generator._ExportSettings.exportUserDefinedAtts.ModuleName);

            List<targetfileInfo> setinfolist = null;
            List<CAMOperation> resetOpr = null;
            string[] filepaths = Directory.Exists(exportPath) ? Directory.GetFiles(exportPath, "*.mod") : new string[0];

            resetPath(operations, filepaths, out setinfolist, out resetOpr);

            FrmReloadInfo frm = new FrmReloadInfo(setinfolist, resetOpr);




            if (frm.ShowDialog() == DialogResult.OK)
            {
                updataReload(setinfolist);

                if (MainClass.PathEditBridge.Active)
                {
                    UpdatePathEditor(geo, false, true);
                }
            }
        }

        private void updataReload( List<targetfileInfo> setinfolist)
        {
            // A null or empty list applies nothing and adds no undo entry.
            if (setinfolist == null || setinfolist.Count <= 0)
                return;
            ReloadChange rchange = new ReloadChange();
            for (int i = 0; i < setinfolist.Count;i++)
            {
                CAMOperation opr = setinfolist[i].opr;
                List<RobotTarget> targetsInPathConvertSetPos = new List<RobotTarget>();
                List<Matrix4> matrices = new List<Matrix4>();
                List<modifyStruct> morig = new List<modifyStruct> ();
                List<modifyStruct> mmodifed = new List<modifyStruct>();
                foreach (modifyStruct ms in setinfolist[i].resettargets)
                {
                    // Original values are copied into new arrays before the target is overwritten
                    // below. ReloadChange therefore holds independent before and after snapshots
                    // for undo.
                    modifyStruct ms1 = ms;
                    modifyStruct modifyStructorig = new modifyStruct();
                    modifyStructorig.target = ms1.target;
                    modifyStructorig.pos = new Vector3(ms1.target.MatInActiveWobj.Translation.x, ms1.target.MatInActiveWobj.Translation.y, ms1.target.MatInActiveWobj.Translation.z);
                    modifyStructorig.qua = new Quaternion(ms1.target.MatInActiveWobj.Quaternion.q1, ms1.target.MatInActiveWobj.Quaternion.q2, ms1.target.MatInActiveWobj.Quaternion.q3, ms1.target.MatInActiveWobj.Quaternion.q4);
                    modifyStructorig.config = new short[] { ms1.target.Config[0], ms1.target.Config[1], ms1.target.Config[2], ms1.target.Config[3] };
                    modifyStructorig.exAxis = new double[] { ms1.target.ExAxisValues[0], ms1.target.ExAxisValues[1], ms1.target.ExAxisValues[2], ms1.target.ExAxisValues[3], ms1.target.ExAxisValues[4], ms1.target.ExAxisValues[5] };
                    morig.Add(modifyStructorig);

                    modifyStruct modifyStructmodified = new modifyStruct();
                    modifyStructmodified.target = ms1.target;
                    modifyStructmodified.pos = new Vector3(ms1.pos.x,ms1.pos.y,ms1.pos.z);
                    modifyStructmodified.qua = new Quaternion(ms1.qua.q1, ms1.qua.q2, ms1.qua.q3, ms1.qua.q4);
                    modifyStructmodified.config = new short[] { ms1.config[0], ms1.config[1], ms1.config[2], ms1.config[3] };
                    modifyStructmodified.exAxis = new double[] { ms1.exAxis[0], ms1.exAxis[1], ms1.exAxis[2], ms1.exAxis[3], ms1.exAxis[4], ms1.exAxis[5] };
                    mmodifed.Add(modifyStructmodified);

                    RobotTarget rt = ms1.target;

                    rt.MatInActiveWobj.Translation = ms1.pos;
                    rt.MatInActiveWobj.Quaternion = ms1.qua;
                    rt.Config[0] = ms1.config[0];
                    rt.Config[1] = ms1.config[1];
                    rt.Config[2] = ms1.config[2];
                    rt.Config[3] = ms1.config[3];

                    rt.ExAxisValues[0] = ms1.exAxis[0];
                    rt.ExAxisValues[1] = ms1.exAxis[1];
                    rt.ExAxisValues[2] = ms1.exAxis[2];
                    rt.ExAxisValues[3] = ms1.exAxis[3];
                    rt.ExAxisValues[4] = ms1.exAxis[4];
                    rt.ExAxisValues[5] = ms1.exAxis[5];
                    targetsInPathConvertSetPos.Add(rt);
                    Matrix4 targetsInWobj = ms1.target.MatInActiveWobj;
                    matrices.Add(targetsInWobj);
                }
                // The change is recorded per operation, before its lost instructions are removed,
                // but it is pushed to the undo context only once, after every operation is applied.
                rchange.AddChange(opr,morig,mmodifed,setinfolist[i].lostInstructions);

                // Lost instructions are removed before UpdateRobotPath, which starts from
                // CAMPath[0]. It is skipped when no instruction is left.
                foreach (CAMInstructionNode cin in setinfolist[i].lostInstructions)
                {
                    opr.CAMPath.Remove( cin);
                }


                if (opr.CAMPath.Count > 0)
                    ConvertCalculator.UpdateRobotPath(opr.CAMPath[0].Target1, targetsInPathConvertSetPos, matrices, opr.GetPathConvertSetting());
              
                UpdateAfterEdit( opr);
            }

            // A single undo entry covers the whole reload.
            UndoContext.AddChange( rchange);

        }


        /// <param name="filepaths">the all file's paths in Export</param>
        private void resetPath(List<CAMOperation> operations,string[] filepaths, out List<targetfileInfo> setinfolist, out List<CAMOperation> nofileOpr)
        {
            setinfolist = new List<targetfileInfo>();
            nofileOpr = new List<CAMOperation>();
            foreach (CAMOperation opr in operations)
            {
                List<string> prgFilepaths = new List<string>();
                foreach(string filepath in filepaths)
                {
                    string filename = Path.GetFileNameWithoutExtension(filepath);
                    if (filename.Contains(Generator._ExportSettings.exportUserDefinedAtts.TargetFileName))
                    {
                        // The third '_'-separated part of the file name is read as the operation
                        // ID. With fewer than three parts the ID string is empty. int.TryParse
                        // sets opindex to 0 whenever parsing fails, so such files are compared
                        // against ID 0.
                        string[] nameParts = filename.Split('_');
                        string oprstr = nameParts.Length > 2 ? nameParts[2] : string.Empty;
                        int opindex = -1;
                        int.TryParse(oprstr, out opindex);
                        if (opindex == opr.OperationID)
                        {
                            prgFilepaths.Add(filepath);
                        }
                    }

                }

                //if can't find the prg file,just skip it.
                if (prgFilepaths.Count == 0)
                {
                    nofileOpr.Add(opr);
                    continue;
                }
                //record some different informations between robotstudio and .prg file
                targetfileInfo setinfo = new targetfileInfo();
                List<modifyStruct> sametargets = new List<modifyStruct>();
                List<modifyStruct> resettargets = new List<modifyStruct>();
                List<string> addedtargets = new List<string>();
                List<modifyStruct> errortargets = new List<modifyStruct>();
                List<CAMInstructionNode> lostInstructions = new List<CAMInstructionNode>();
                List<string> filenames = new List<string>();


                List<List<targetItem>> searchpath = new List<List<targetItem>>();
                List<CAMOperation> operationsTmp = new List<CAMOperation>();
                operationsTmp.Add(opr);
                for (int i = 0; i < operationsTmp.Count; i++)
                {
                    CAMOperation operation = operationsTmp[i];
                    List<targetItem> path = new List<targetItem>();
                    for (int j = 0; j < operation.CAMPath.Count; j++)
                    {
                        CAMInstructionNode ins = operation.CAMPath[j];
                        if (null != ins.Target1)
                        {
                            targetItem tiemT = new targetItem();
                            tiemT.target = ins.Target1;
                            // targetpos holds {operation index in operationsTmp, instruction index
                            // in CAMPath, 0 for Target1 or 1 for Target2}. It is used later to
                            // find the instruction of any target that never matched.
                            tiemT.targetpos = new int[] {i,j, 0 };
                            tiemT.names = new string[] { operation.ExportName, ins.ExportName, ins.Target1.TargetName };
                            path.Add(tiemT);
                        }
                        if (null != ins.Target2)
                        {
                            targetItem tiemT = new targetItem();
                            tiemT.target = ins.Target2;
                            tiemT.targetpos = new int[] { i, j, 1 };
                            tiemT.names = new string[] { operation.ExportName, ins.ExportName, ins.Target2.TargetName };
                            path.Add(tiemT);
                        }
                    }
                    searchpath.Add(path);
                }

                // All matching files are concatenated into one line list and parsed as a single
                // stream, in the order returned by Directory.GetFiles.
                List<string> prgStr = new List<string>();
                foreach (string prgpath in prgFilepaths)
                {
                    string[] tmpstrs = File.ReadAllLines(prgpath);
                    for (int i = 0; i < tmpstrs.Count(); i++)
                    {
                        string tmp = tmpstrs[i];
                        prgStr.Add(tmp);
                    }
                }

                    //parse .prg file and set all values to robotstudio 
                    for (int j = 0; j < prgStr.Count();j++)
                {
                    string line = prgStr[j];
                    
                    Vector3 pos = new Vector3();
                    Quaternion qua = new Quaternion();
                    short[] config = new short[] { 0,0,0,0 };
                    double[] exAxis = new double[] { 0,0,0,0,0,0 };
                    RobotTarget target = null;
                    string targetName = string.Empty;
                    int oprindex = -1;
                    // parseLine returns 1 for a matched and fully parsed target, 0 for a matched
                    // target whose values are malformed, -1 for a robtarget line with no remaining
                    // match, and -2 for any other line. Lines returning -2 are ignored.
                    int isSetment = parseLine(operationsTmp, line, ref searchpath, out target, out oprindex, out targetName, out pos, out qua, out config, out exAxis);
                    if (isSetment == 1)
                    {
                        modifyStruct ms = new modifyStruct();
                        ms.pos = pos;
                        ms.qua = qua;
                        ms.config = config;
                        ms.exAxis = exAxis;
                        ms.target = target;
                        ms.operationindex = oprindex;
                        ms.name = targetName;
                        // A target counts as unchanged only when every component differs by less
                        // than 0.00001. Config values are integers, so for them this is an exact
                        // comparison. Anything outside the tolerance is queued for reset.
                        if (Math.Abs(pos.x - target.MatInActiveWobj.Translation.x) < 0.00001 &&
                            Math.Abs(pos.y - target.MatInActiveWobj.Translation.y) < 0.00001 &&
                            Math.Abs(pos.z - target.MatInActiveWobj.Translation.z) < 0.00001 &&
                            Math.Abs(qua.q1 - target.MatInActiveWobj.Quaternion.q1) < 0.00001 &&
                            Math.Abs(qua.q2 - target.MatInActiveWobj.Quaternion.q2) < 0.00001 &&
                            Math.Abs(qua.q3 - target.MatInActiveWobj.Quaternion.q3) < 0.00001 &&
                            Math.Abs(qua.q4 - target.MatInActiveWobj.Quaternion.q4) < 0.00001 &&

                            Math.Abs(config[0] - target.Config[0]) < 0.00001 &&
                            Math.Abs(config[1] - target.Config[1]) < 0.00001 &&
                            Math.Abs(config[2] - target.Config[2]) < 0.00001 &&
                            Math.Abs(config[3] - target.Config[3]) < 0.00001 &&

                            Math.Abs(exAxis[0] - target.ExAxisValues[0]) < 0.00001 &&
                            Math.Abs(exAxis[1] - target.ExAxisValues[1]) < 0.00001 &&
                            Math.Abs(exAxis[2] - target.ExAxisValues[2]) < 0.00001 &&
                            Math.Abs(exAxis[3] - target.ExAxisValues[3]) < 0.00001 &&
                            Math.Abs(exAxis[4] - target.ExAxisValues[4]) < 0.00001 &&
                            Math.Abs(exAxis[5] - target.ExAxisValues[5]) < 0.00001)
                        {
                            sametargets.Add(ms);
                        }
                        else
                        {
                            resettargets.Add(ms);
                        }
                    }
                    else if (isSetment == -1)
                    {
                        addedtargets.Add(targetName);
                    }
                    else if (isSetment == 0)
                    {
                        modifyStruct ms = new modifyStruct();
                        ms.target = target;
                        ms.name = targetName;
                        errortargets.Add(ms);
                    }
                }
                // getTarget removes each matched item from searchpath. Whatever is left here was
                // never found in the files, and its instruction is marked as lost. An instruction
                // appears once even if both of its targets are missing.
                for (int operationi = 0; operationi < searchpath.Count; operationi++)
                {
                    List<targetItem> targetitemList = searchpath[operationi];
                    for (int targeti = 0; targeti < searchpath[operationi].Count; targeti++)
                    {
                        RobotTarget tmp = searchpath[operationi][targeti].target;
                        CAMInstructionNode instrctionTmp = operationsTmp[searchpath[operationi][targeti].targetpos[0]].CAMPath[searchpath[operationi][targeti].targetpos[1]];
                        if (!lostInstructions.Contains(instrctionTmp))
                            lostInstructions.Add( instrctionTmp);
                    }
                }

                setinfo.opr = opr;
                setinfo.addedtargets = addedtargets;
                setinfo.errortargets = errortargets;
                setinfo.lostInstructions = lostInstructions;
                setinfo.resettargets = resettargets;
                setinfo.sametargets = sametargets;
                foreach(string filepath in prgFilepaths)
                {
                    filenames.Add(Path.GetFileNameWithoutExtension( filepath) );
                }
                setinfo.filenames = filenames;
                setinfolist.Add(setinfo);

            }
                
        }


        private int parseLine(List<CAMOperation> operations,string line,ref List<List<targetItem>> searchpath,
            out RobotTarget target,out int oprindex,out string targetName, out Vector3 pos, out Quaternion qua, out short[] config, out double[] exAxis)
        {
            pos = new Vector3();
            qua = new Quaternion();
            config = new short[] { 0, 0, 0, 0 };
            exAxis = new double[] { 0, 0, 0, 0, 0, 0 };

            target = null;
            targetName = null;
            oprindex = -1;

            // Only lines beginning with optional whitespace and "CONST robtarget" are treated as
            // target declarations.
            Regex regcorrectline = new Regex(@"^\s*CONST\s+robtarget\s+", RegexOptions.Compiled);
            if (regcorrectline.IsMatch(line))
            {
                int leftindex = line.IndexOf("robtarget") + "robtarget".Length;
                int rightindex = line.IndexOf(":=");
                // The name is the text between "robtarget" and ":=", with spaces removed. A line
                // with no ":=" makes rightindex -1, and Substring would throw.
                targetName = line.Substring(leftindex, rightindex - leftindex);
                targetName = targetName.Replace(" ", "");

                target = getTarget(operations, ref searchpath, line, out oprindex);

                if (target == null)
                    return -1;
                Regex regsetment = new Regex(@"\[.*?\]", RegexOptions.IgnoreCase);
                MatchCollection match = regsetment.Matches(line);
                // Exactly four bracketed groups are expected, in order: position (3 values),
                // quaternion (4), configuration (4) and external axes (6). A different group count
                // marks the line as malformed.
                if (match.Count == 4)
                {
                    //positon values
                    Match matchPositon = match[0];
                    // Values are parsed with double.TryParse and the invariant culture, matching
                    // the point decimal separator used in these files.
                    string positionstr = matchPositon.Value.Trim(new char[] { '[', ']' });
                    string[] positionArrFull = positionstr.Split(',');
                    if (positionArrFull.Count() != 3)
                        return 0;
                    double dPX = 0.0; bool boolPX = double.TryParse(positionArrFull[0], NumberStyles.Float, CultureInfo.InvariantCulture, out dPX);
                    double dPY = 0.0; bool boolPY = double.TryParse(positionArrFull[1], NumberStyles.Float, CultureInfo.InvariantCulture, out dPY);
                    double dPZ = 0.0; bool boolPZ = double.TryParse(positionArrFull[2], NumberStyles.Float, CultureInfo.InvariantCulture, out dPZ);

                    if (!boolPX || !boolPY || !boolPZ)
                        return 0;

                    //qua values
                    Match matchOrientation = match[1];
                    string orientationstr = matchOrientation.Value.Trim(new char[] { '[', ']' });
                    string[] orientationArrFull = orientationstr.Split(',');
                    if (orientationArrFull.Count() != 4)
                        return 0;

                    double dQW = 0.0; bool boolQW = double.TryParse(orientationArrFull[0], NumberStyles.Float, CultureInfo.InvariantCulture, out dQW);
                    double dQX = 0.0; bool boolQX = double.TryParse(orientationArrFull[1], NumberStyles.Float, CultureInfo.InvariantCulture, out dQX);
                    double dQY = 0.0; bool boolQY = double.TryParse(orientationArrFull[2], NumberStyles.Float, CultureInfo.InvariantCulture, out dQY);
                    double dQZ = 0.0; bool boolQZ = double.TryParse(orientationArrFull[3], NumberStyles.Float, CultureInfo.InvariantCulture, out dQZ);

                    if (!boolQW || !boolQX || !boolQY || !boolQZ)
                        return 0;

                    //config values
                    Match matchCode = match[2];
                    string codestr = matchCode.Value.Trim(new char[] { '[', ']' });
                    string[] codeArrFull = codestr.Split(',');
                    if (codeArrFull.Count() != 4)
                        return 0;

                    short cf1 = 0; bool boolCf1 = short.TryParse(codeArrFull[0], out cf1);
                    short cf4 = 0; bool boolCf4 = short.TryParse(codeArrFull[1], out cf4);
                    short cf6 = 0; bool boolCf6 = short.TryParse(codeArrFull[2], out cf6);
                    short cfx = 0; bool boolCfx = short.TryParse(codeArrFull[3], out cfx);

                    if (!boolCf1 || !boolCf4 || !boolCf6 || !boolCfx)
                        return 0;

                    //exAxis values 
                    Match matchmatch4 = match[3];
                    string exAxisstr = matchmatch4.Value.Trim(new char[] { '[', ']' });
                    string[] exAxisArrFull = exAxisstr.Split(',');
                    if (exAxisArrFull.Count() != 6)
                        return 0;

                    double dEA1 = 0.0; bool boolEA1 = double.TryParse(exAxisArrFull[0], NumberStyles.Float, CultureInfo.InvariantCulture, out dEA1);
                    double dEA2 = 0.0; bool boolEA2 = double.TryParse(exAxisArrFull[1], NumberStyles.Float, CultureInfo.InvariantCulture, out dEA2);
                    double dEA3 = 0.0; bool boolEA3 = double.TryParse(exAxisArrFull[2], NumberStyles.Float, CultureInfo.InvariantCulture, out dEA3);
                    double dEA4 = 0.0; bool boolEA4 = double.TryParse(exAxisArrFull[3], NumberStyles.Float, CultureInfo.InvariantCulture, out dEA4);
                    double dEA5 = 0.0; bool boolEA5 = double.TryParse(exAxisArrFull[4], NumberStyles.Float, CultureInfo.InvariantCulture, out dEA5);
                    double dEA6 = 0.0; bool boolEA6 = double.TryParse(exAxisArrFull[5], NumberStyles.Float, CultureInfo.InvariantCulture, out dEA6);

                    if (!boolEA1 || !boolEA2 || !boolEA3 || !boolEA4 || !boolEA5 || !boolEA6)
                        return 0;

                    pos = new Vector3(dPX,dPY,dPZ);
                    // The file order q1..q4 maps directly onto the Quaternion constructor.
                    qua = new Quaternion(dQW, dQX, dQY, dQZ);
                    config[0] = cf1;
                    config[1] = cf4;
                    config[2] = cf6;
                    config[3] = cfx;
                    exAxis[0] = dEA1;
                    exAxis[1] = dEA2;
                    exAxis[2] = dEA3;
                    exAxis[3] = dEA4;
                    exAxis[4] = dEA5;
                    exAxis[5] = dEA6;

                    return 1;
                }
                return 0;


            }
            return -2;


        }

        private RobotTarget getTarget(List<CAMOperation> operations,ref List<List<targetItem>> searchpath,string line, out int oprindex)
        {
            CAMOperation searchopr = null;
            RobotTarget target = null;
            oprindex = -1;

            // Only the first operation in the list is searched. resetPath always passes a
            // one-element list.
            searchopr = operations[0];
            oprindex = 0;
            

            if (searchopr != null)
            {
                for (int i = 0; i < searchpath[oprindex].Count; i++)
                {
                    targetItem tmp = searchpath[oprindex][i];
                    // A line matches when the instruction's export name follows whitespace and is
                    // followed by a letter, and the target name follows whitespace and is followed
                    // by ':'. The names are inserted into the pattern unescaped.
                    Regex rg = new Regex( string.Format( @"\s{0}[a-zA-Z]",tmp.names[1]),RegexOptions.Compiled);
                    if (rg.IsMatch(line))
                    {
                        Regex rgtarget = new Regex(string.Format(@"\s{0}:", tmp.names[2]), RegexOptions.Compiled);
                        if (rgtarget.IsMatch(line))
                        {
                            target = tmp.target;
                            // Removing the match means a later line declaring the same target
                            // again finds nothing and is reported as an added target.
                            searchpath[oprindex].Remove(tmp);
                            break;
                        }
                    }
                }
            }
            return target;
        }



        #endregion

        #region call UpdateTargetsView, no method to update it


        public void UpdatePathEditor(CAMObject camObj, bool force, bool updateComboBox)
        {
            _camObj = camObj;

            _operationList = new List<CAMOperation>();
            // Unlike ShowPathEditor, no Check() filtering is done here. If the two lists differ,
            // editor indices can point at different operations.
            if (_camObj is CAMWorkobject)
            {
                foreach (GeometryGroup geogroup in (_camObj as CAMWorkobject).Children)
                {
                    foreach (CAMOperation operation in geogroup.Children)
                    {
                        _operationList.Add(operation);
                    }
                }
            }
            else if (_camObj is GeometryGroup ||
                _camObj is CAMProgramGroup ||
                _camObj is CAMTool)
            {
                _operationList = new List<CAMOperation>();
                foreach (CAMOperation operation in (_camObj as CAMGroup).Children)
                {
                    _operationList.Add(operation);
                }
            }
            else if (_camObj is CAMOperation)
            {
                _operationList.Add(_camObj as CAMOperation);
            }

            // The update is always made for the name of the object passed in, with -1 as the
            // operation index.
            PathEdit.Update(_camObj.Name, -1, force, updateComboBox);
        }

        // IPathEdit
        //     Delegate interface methods
        List<string> IPathEdit.GetOperationNames()
        {
            List<string> operationNames = new List<string>();

            foreach (CAMOperation operation in _operationList)
            {
                operationNames.Add(operation.Name);
            }

            return operationNames;
        }


        // IPathProvider
        //     Delegate interface methods
        void IPathEdit.GetOperationInfo(int operationId, out string name, out System.Collections.Generic.IEnumerable<RobotInstructionNode> robotPath, out RsTask task, out RsWorkObject workObj, out RsToolData toolData, out int supportFlag, ref bool locked)
        {
            CAMOperation operation = GetOperation(operationId);
            CAMTool tool = operation.ToolParent as CAMTool;
            PathConvertSettings pathConvertSettings = operation.GetPathConvertSetting();

            name = operation.Name;
            robotPath = operation.CAMPath;
            task = tool.Task;
            workObj = pathConvertSettings._robotConfigSettings.WorkObject;
            toolData = pathConvertSettings._robotConfigSettings.BaseTooling;

            // Hotshot support is offered only for flexible contact-point operations on
            // side-machining tools.
            if (operation is FlexibleContactPointOperation && tool.SideMachining)
                supportFlag = (int)SupportFlags.Hotshot;
            else
                supportFlag = (int)SupportFlags.None;
            locked = false;



            #region selection
            List<RobotTarget> targets = new List<RobotTarget>();
            foreach (RobotInstructionNode instruction in operation.CAMPath)
            {
                if (instruction.Target1 != null)
                {
                    targets.Add(instruction.Target1);
                }

                if (instruction.Target2 != null)
                {
                    targets.Add(instruction.Target2);
                }
            }
            CCSelection.ActiveSelection.Targets = targets;
            CCSelection.ActiveSelection.ActiveWobj = pathConvertSettings._robotConfigSettings.WorkObject;
            // Each handler is removed before it is added, so repeated calls never subscribe it
            // twice.
            CCSelection.ActiveSelection.OnClear -= new Action<object>(_pathEdit.OnMouseClear);
            CCSelection.ActiveSelection.OnClear += new Action<object>(_pathEdit.OnMouseClear);
            CCSelection.ActiveSelection.OnSelect -= new Action<object, List<RobotTarget>>(_pathEdit.OnMouseSelect);
            CCSelection.ActiveSelection.OnSelect += new Action<object, List<RobotTarget>>(_pathEdit.OnMouseSelect);
            #endregion
        }

        void IPathEdit.GetToolInfo(int operationId, out DRAVEVIO.Robotics.RobotStudio.Stations.Part toolPart, out bool sideMachining, out double hLimit)
        {
            CAMOperation operation = GetOperation(operationId);
            CAMTool tool = operation.ToolParent as CAMTool;

            toolPart = tool.CreatePart();
            // A new part is created on each call and shown at 0.7 opacity.
            toolPart.Opacity = 0.7;
            sideMachining = tool.SideMachining;
            hLimit = tool.GetToolContactHeightRange();
            // A part hidden during simulation stays hidden, matching ShowPathEditor.
            if (MainClass.SimulationBridge.Active)
            {
                // We pass toolPart to the IPathEdit interface and in turn to the PathEdit which starts a model animator
                // the model animator creates a model instance which we need to turn off in RS visualization
                toolPart.Visible = false;
            }
        }

        // PathEditor Call back.
        public void TargetSelectionChanged(List<RobotTarget> targets)
        {
            // Only one or two selected targets are handled. Any other count, including none,
            // returns without moving the simulation.
            if (targets.Count != 1 && targets.Count != 2) // Only 1 or 2 targets are supported atm
                return;

            // For example, the robot move in line instruction should has one target, 
            // a normal and a fine arc move should has two targets.
            // When we select a normal or fine arc move instruction which has two targets in path editor and switch to the  
            // visualization tab, we should position robot to the position which the second target is located ,because the second  
            // target is the real end instruction of this kind of instruction.
            if (MainClass.SimulationBridge.Active)
            {
                foreach (CAMOperation op in MainClass.SimulationBridge.OperationList)
                {
                    if (op.GetOperationData().NeedRecalculate)
                        return;
                }
                MainClass.SimulationBridge.UpdateTrackBar(targets[0]);
            }
        }

        public void TargetsUpdated(int operationId, List<RobotTarget> targets, List<Matrix4> matrices)
        {
            CAMOperation operation = GetOperation(operationId);
            // The whole path is recomputed from the first instruction's Target1 using the edited
            // targets and matrices.
            ConvertCalculator.UpdateRobotPath(operation.CAMPath[0].Target1, targets, matrices, operation.GetPathConvertSetting());
            UpdateAfterEdit(operation);
        }

        private void ConvertHValues(RobotTarget t, PathConvertSettings pathConvertSettings, CAMTool tool, CAMOperation opr, double hValue, bool toolAxisFixed)
        {
            CAMInstructionNode cin = t.Instruction as CAMInstructionNode;
            Matrix4 wpMat = cin.PositionInfo.CCSMat;
            Matrix4 rel = Matrix4.RelativeMatrix(t.MatInActiveWobj, wpMat);
            Vector3 vec = rel.Translation;
            double angleX = Math.Atan2(vec.y, vec.x);
            // Contact heights are stored in millimetres, while GetContactCircleRadius takes
            // metres, so the result is scaled back by 1000. For example, going from radius 0.010 m
            // to 0.012 m gives delta = 2, and the target moves 2 mm along the direction angleX of
            // its offset from the contact-point frame.
            double radiusOld = tool.GetContactCircleRadius(cin.ToolContactHeight / 1000);
            double radius = tool.GetContactCircleRadius(hValue / 1000);
            double delta = (radius - radiusOld) * 1000;

            // The local Z shift is the plain height difference in millimetres. For example, going
            // from 5 to 8 shifts by 3.
            t.MatInActiveWobj.TranslateLocal(-delta * Math.Cos(angleX), -delta * Math.Sin(angleX), hValue - cin.ToolContactHeight);

            if (!toolAxisFixed)
            {
                Matrix4 matToolContact = CAMTool.GetContactConvertMarix(tool, hValue / 1000.0, opr.CCWDirection, false);

                Vector3 workVector   = t.MatInActiveWobj.GetAxisVector(Axis.Z);
                Vector3 contactVector = wpMat.Multiply(matToolContact).GetAxisVector(Axis.Z);

                // Angle returns an unsigned value, so the rotation is first tried one way. If the
                // resulting Z axis is not within 0.001 of the contact direction, the opposite sign
                // is used.
                double angle = contactVector.Angle(workVector);
                Matrix4 matTest = t.MatInActiveWobj;
                matTest.Rotate(wpMat.Translation, wpMat.GetAxisVector(Axis.X), angle);

                if (matTest.GetAxisVector(Axis.Z).Angle(contactVector) > 0.001)
                {
                    matTest = t.MatInActiveWobj;
                    matTest.Rotate(wpMat.Translation, wpMat.GetAxisVector(Axis.X), -angle);
                }

                t.MatInActiveWobj = matTest;
            }

            // The frame matrix is refreshed from the edited matrix so both stay consistent with
            // the path settings.
            t.UpdateFrMatInActWobj(t.MatInActiveWobj, pathConvertSettings);
        }

        private bool TestContact(RobotTarget t, CAMTool tool, double hValue, double angle)
        {
            CAMInstructionNode cin = t.Instruction as CAMInstructionNode;
            Matrix4 wpMat = cin.PositionInfo.CCSMat;
            // Only targets that sit on the tool's contact circle are edited. The distance must
            // match the defined radius within 0.001 m, and the offset must be perpendicular to the
            // tool Z axis within 0.001.
            double radiusDefined = tool.GetContactCircleRadius(hValue / 1000);

            Matrix4 gContactMat = t.MatInActiveWobj;
            // The test rotates by the difference from the stored contact angle, so with angle
            // equal to ToolContactAngle it checks the current pose.
            gContactMat.Rotate(wpMat.Translation, wpMat.GetAxisVector(Axis.X), angle - cin.ToolContactAngle);
            gContactMat.TranslateLocal(0, 0, -(hValue));

            // The offset is divided by 1000 to compare in metres, the same unit as radiusDefined.
            Vector3 vec = (wpMat.Translation - gContactMat.Translation) / 1000;
            double radiusTest = vec.Length();

            double checkValue = vec.Dot(gContactMat.GetAxisVector(Axis.Z));
            return Math.Abs(radiusTest - radiusDefined) < 0.001 && Math.Abs(checkValue) < 0.001;
        }

        private void ConvertAngles(RobotTarget t, PathConvertSettings pathConvertSettings, CAMTool tool, Matrix4 wobj, double angle)
        {
            CAMInstructionNode cin = t.Instruction as CAMInstructionNode;
            Matrix4 wpMat = cin.PositionInfo.CCSMat;
            // The rotation is about the contact-point X axis by the change in angle. It relies on
            // ToolContactAngle still holding the old value.
            t.MatInActiveWobj.Rotate(wpMat.Translation, wpMat.GetAxisVector(Axis.X), angle - cin.ToolContactAngle);

            t.UpdateFrMatInActWobj(t.MatInActiveWobj, pathConvertSettings);
        }

        public void TargetsHValuesUpdated(int operationId, List<RobotInstructionNode> nodes, double[] hValues, bool toolAxisFixed)
        {
            CAMOperation operation = GetOperation(operationId);

            PathConvertSettings pathConvertSettings = operation.GetPathConvertSetting();
            CAMTool tool = operation.ToolParent as CAMTool;

            Matrix4 wobjOffset = operation.WorkobjectMtx;

            for (int i = 0; i < nodes.Count; ++i)
            {
                foreach (RobotTarget t in nodes[i].Targets)
                {
                    // Targets that fail the contact test are left untouched, and their stored
                    // height is not changed either.
                    if (TestContact(t, tool, t.Instruction.ToolContactHeight, t.Instruction.ToolContactAngle))
                    {
                        // This call passes !toolAxisFixed, while TargetsConvertHValue passes
                        // toolAxisFixed as received: UCSetToolContact's Apply hands on true for
                        // "Normal Axis" and its preview true for "Tool Axis".
                        ConvertHValues(t, pathConvertSettings, tool, operation, hValues[i], !toolAxisFixed);
                        t.Instruction.ToolContactHeight = hValues[i];
                    }
                }
            }

            UpdateAfterEdit(operation);

            // Force update with the new values
            NodeCAM node = ONT.Instance.SelectedNode;
            if (node is NodeOperation)
            {
                NodeOperation op = node as NodeOperation;
                op.RefreshPreview();
            }
        }

        public void TargetsConvertHValue(int operationId, List<RobotInstructionNode> nodes, double[] hValues, bool toolAxisFixed, out List<Matrix4> matrices)
        {
            matrices = new List<Matrix4>();
            CAMOperation operation = GetOperation(operationId);

            PathConvertSettings pathConvertSettings = operation.GetPathConvertSetting();
            CAMTool tool = operation.ToolParent as CAMTool;

            Matrix4 wobjOffset = operation.WorkobjectMtx;
            
            for (int i = 0; i < nodes.Count; ++i)
            {
                RobotTarget nonc;
                foreach (RobotTarget t in nodes[i].Targets)
                {
                    // The conversion works on a clone, so only preview matrices are produced and
                    // the real targets stay as they are. One matrix is added per target, in node
                    // order, whether or not it was converted.
                    nonc = t.Clone();
                  
                   
                    if (TestContact(nonc, tool, nonc.Instruction.ToolContactHeight, nonc.Instruction.ToolContactAngle))
                    {
                        ConvertHValues(nonc, pathConvertSettings, tool, operation, hValues[i], toolAxisFixed);
                    }
                    matrices.Add(nonc.MatInActiveWobj);
                }
            }
        }

        public void TargetsRotationUpdated(int operationId, List<RobotInstructionNode> nodes, double[] angles)
        {
            CAMOperation operation = GetOperation(operationId);

            PathConvertSettings pathConvertSettings = operation.GetPathConvertSetting();
            CAMTool tool = operation.ToolParent as CAMTool;

            Matrix4 wobjOffset = operation.WorkobjectMtx;

            for (int i = 0; i < nodes.Count; ++i)
            {
                foreach (RobotTarget targetRobot in nodes[i].Targets)
                {
                    
                    // Unlike the height edit, the test uses the new angle.
                    if (TestContact(targetRobot, tool, targetRobot.Instruction.ToolContactHeight, angles[i]))
                    {
                        ConvertAngles(targetRobot, pathConvertSettings, tool, wobjOffset, angles[i]);
                        Matrix4 mat = Matrix4.Identity;
                        // The contact-point frame is rotated by the same delta, so the next edit
                        // measures from the new angle.
                        mat.Rotate(Vector3.XVector, angles[i] - targetRobot.Instruction.ToolContactAngle);
                        (targetRobot.Instruction as CAMInstructionNode).PositionInfo.CCSMat = (targetRobot.Instruction as CAMInstructionNode).PositionInfo.CCSMat.Multiply(mat);
                        // Update the targetRobot contact angle.
                        targetRobot.Instruction.ToolContactAngle = angles[i];
                    }
                }
            }

            UpdateAfterEdit(operation);

            // Force update with the new values
            NodeCAM node = ONT.Instance.SelectedNode;
            if (node is NodeOperation)
            {
                NodeOperation op = node as NodeOperation;
                op.RefreshPreview();
            }
        }

        public void TargetsConvertContactAngle(int operationId, List<RobotInstructionNode> nodes, double[] angles, out List<Matrix4> matrices)
        {
           
            matrices = new List<Matrix4>();

            CAMOperation operation = GetOperation(operationId);

            PathConvertSettings pathConvertSettings = operation.GetPathConvertSetting();
            CAMTool tool = operation.ToolParent as CAMTool;

            Matrix4 wobjOffset = operation.WorkobjectMtx;
            RobotTarget nonRecordTarget;
            for (int i = 0; i < nodes.Count; ++i)
            {

               
                foreach (RobotTarget targetRobot in nodes[i].Targets)
                {
                    // The clone keeps the preview from altering the path. A matrix is returned for
                    // every target, converted or not.
                    nonRecordTarget = targetRobot.Clone();
                    
                   
                    if (TestContact(nonRecordTarget, tool, nonRecordTarget.Instruction.ToolContactHeight, angles[i]))
                    {
                        ConvertAngles(nonRecordTarget, pathConvertSettings, tool, wobjOffset, angles[i]);
                    }
                    matrices.Add(nonRecordTarget.MatInActiveWobj);
                }


            }

        }

        // PathEditor returns the move to the PathEditBriedge for move the toolpart.
        public void MoveToolPart(Part toolPart, Matrix4 matInWobj0, int oprIndex)
        {
            // While simulation runs, the tool part is driven by the simulation, so editor moves
            // are ignored.
            if (!MainClass.SimulationBridge.Active)
            {
                // There is not global matrix but to let toolpart synchron with the ToolTransform of targets selected.
                toolPart.Transform.GlobalMatrix = matInWobj0;          
            }
        }
        public void TargetsAdded(int operationId, int index, RobotInstructionNode node)
        {
            CAMOperation operation = GetOperation(operationId);
            // index is the position in CAMPath, and the node must be a CAMInstructionNode.
            operation.CAMPath.Insert(index, node as CAMInstructionNode);
            UpdateAfterEdit(operation);
        }

        public void TargetsDeleted(int operationId, List<RobotInstructionNode> nodes)
        {
            CAMOperation operation = GetOperation(operationId);
            foreach (CAMInstructionNode node in nodes)
            {
                operation.CAMPath.Remove(node);
            }
            UpdateAfterEdit(operation);
        }

        /// <summary>
        /// The contact points follow their targets: matrices hold the targets' new places (Target1,
        /// then Target2, of each node), and each contact frame keeps its place relative to its target.
        /// </summary>
        public void CCSUpdated(int operationId, List<RobotInstructionNode> nodes, List<Matrix4> matrices)
        {
            int index = 0;
            foreach (CAMInstructionNode node in nodes)
            {
                if (node.Target1 != null)
                {
                    node.PositionInfo.CCSMat = matrices[index++].Multiply(node.Target1.MatInActiveWobj.Inverse().Multiply(node.PositionInfo.CCSMat));
                }
                if (node.Target2 != null)
                {
                    node.PositionInfo2.CCSMat = matrices[index++].Multiply(node.Target2.MatInActiveWobj.Inverse().Multiply(node.PositionInfo2.CCSMat));
                }
            }
        }

        /// <summary>
        /// No tool of the machining model is a belt sander, so the belt-sander angles are not offered
        /// (false). isFixed tells whether the operation keeps its tool axis along a fixed vector.
        /// </summary>
        public bool GetBeltSanderNodesPara(int operationId, List<RobotInstructionNode> nodes, out double[] limits, out List<double[]> ccsAngles, out List<double> tcsAngles, out bool isFixed)
        {
            limits = new double[0];
            ccsAngles = new List<double[]>();
            tcsAngles = new List<double>();
            isFixed = GetOperation(operationId).ToolAxis == ToolAxisType.WO;
            return false;
        }

        /// <summary>Turns the targets by the angle changes and records the edit.</summary>
        public void UpdateBeltSanderAngle(int operationId, List<RobotInstructionNode> nodes, List<double[]> ccsAngles, List<double> tcsAngles)
        {
            CAMOperation operation = GetOperation(operationId);
            PathConvertSettings pathConvertSettings = operation.GetPathConvertSetting();
            for (int i = 0; i < nodes.Count; ++i)
            {
                foreach (RobotTarget t in nodes[i].Targets)
                {
                    t.UpdateFrMatInActWobj(RotateByAngles(t, ccsAngles[i], tcsAngles[i]), pathConvertSettings);
                }
            }
            UpdateAfterEdit(operation);
        }

        /// <summary>The targets' places after turning them by the angle changes; the targets stay as they are.</summary>
        public void TargetsConvertAngle(int operationId, List<RobotInstructionNode> nodes, List<double[]> ccsDelta, List<double> tcsDelta, out List<Matrix4> matrices)
        {
            matrices = new List<Matrix4>();
            for (int i = 0; i < nodes.Count; ++i)
            {
                foreach (RobotTarget t in nodes[i].Targets)
                {
                    matrices.Add(RotateByAngles(t, ccsDelta[i], tcsDelta[i]));
                }
            }
        }

        /// <summary>
        /// The target turned about the X, Y and Z axes of its contact frame (work, travel and turn
        /// angle changes, in radians), then about its own Z axis.
        /// </summary>
        private static Matrix4 RotateByAngles(RobotTarget t, double[] ccsDelta, double tcsDelta)
        {
            CAMInstructionNode node = t.Instruction as CAMInstructionNode;
            Matrix4 ccs = (t == node.Target2 ? node.PositionInfo2 : node.PositionInfo).CCSMat;
            Matrix4 mat = t.MatInActiveWobj;
            mat.Rotate(ccs.Translation, ccs.GetAxisVector(Axis.X), ccsDelta[0]);
            mat.Rotate(ccs.Translation, ccs.GetAxisVector(Axis.Y), ccsDelta[1]);
            mat.Rotate(ccs.Translation, ccs.GetAxisVector(Axis.Z), ccsDelta[2]);
            mat.Rotate(mat.Translation, mat.GetAxisVector(Axis.Z), tcsDelta);
            return mat;
        }

        #endregion

        private CAMOperation GetOperation(int operationId)
        {
            // operationId is an index into _operationList, not CAMOperation.OperationID. It stays
            // valid only while the list matches the one the editor was filled from.
            return _operationList[operationId];
        }

        private void UpdateAfterEdit(CAMOperation operation)
        {
            // Update user data data and preview if any operation is selected
            if (ONT.Instance.SelectedNode is NodeOperation)
            {
                NodeOperation node = ONT.Instance.SelectedNode as NodeOperation;
                node.RefreshPreview();
            }
            OperationData data = operation.GetOperationData();
            // Any edit marks the operation for recalculation. Target selection stops driving the
            // simulation until the operation is recalculated.
            data.NeedRecalculate = true;
        }
    }
}

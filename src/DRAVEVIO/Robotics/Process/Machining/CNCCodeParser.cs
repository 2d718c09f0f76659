/*
 * Base class for parsers that turn a CNC program file into cutter-location records and then into
 * robot targets on a path group. ParseSingleFile sets the order of work: it forces the en-US
 * culture, calls the subclass Parse, gives the default feed rate to leading records that have no
 * feed, and then runs ConvertTarget. ConvertTarget walks the records once and emits linear, joint
 * and circular targets, splitting arcs where needed. Progress goes to an optional
 * BackgroundWorker, and messages go to optional handler delegates; each is skipped when it is
 * unset. The sub-coordinate-system lists are shared state that subclasses and callers read and
 * fill.
 */
using System;
using System.Collections.Generic;
using DRAVEVIO.Robotics.Math;
using System.ComponentModel;
using System.Threading;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Controllers.FileSystemDomain;

namespace DRAVEVIO.Robotics.Process.Machining
{
    public abstract class CNCCodeParser
    {
        /// <summary>
        /// Progress budget in percent. The four constants add up to 100, and ConvertTarget reports
        /// within the band from FILE_READ_PERCENTAGE to FILE_READ_PERCENTAGE plus
        /// TARGET_INFO_CONVERT_PERCENTAGE, that is 88 to 94.
        /// </summary>
        public const int ERROR_PERCENTAGE = 3;
        public const int WARNING_PERCENTAGE = 3;
        public const int FILE_READ_PERCENTAGE = 88;
        public const int TARGET_INFO_CONVERT_PERCENTAGE = 6;

        /// <summary>
        /// Feed that ParseSingleFile gives to leading records whose feed is 0. Nothing in this
        /// class assigns it, so it stays 0 unless a subclass sets it.
        /// </summary>
        protected float _defaultFeedRate;
        /// <summary>
        /// Offsets of sub coordinate systems, one three-element array per index. SetSubCoordSys
        /// replaces entries but does not add them, so the list must already hold an element at the
        /// given index.
        /// </summary>
        protected List<double[]> _listSubCoordSys = new List<double[]>();
        /// <summary>
        /// Indices of the sub coordinate systems in use. After InitUsedSubCoordIndexList or the
        /// property setter has run, the list starts with 0.
        /// </summary>
        protected List<int> _listUsedSubCoordIndex = new List<int>();
        /// <summary>
        /// Optional callbacks. The protected ShowLineText, AddErrorText and AddWarningText wrappers
        /// call them only when they are set.
        /// </summary>
        public ShowLineTextHandler CurrentShowLineTextHandler;
        public AddErrorTextHandler CurrentAddErrorTextHandler;
        public AddWarningTextHandler CurrentAddWarningTextHandler;

        public BackgroundWorker BWorker
        {
            get;
            set;
        }

        /// <summary>
        /// Accepts indices 0 to 5 and copies the first three values of offset into a new array, so
        /// later changes to the caller's array do not reach the stored offset. It returns false
        /// without any change for an out-of-range index, a null offset or one shorter than 3.
        /// </summary>
        public bool SetSubCoordSys(int index, double[] offset)
        {
            if (index < 0 || index > 5
                || offset == null || offset.Length < 3)
            {
                return false;
            }

            _listSubCoordSys[index] = new double[] { offset[0], offset[1], offset[2] };

            return true;
        }

        /// <summary>
        /// The getter returns the live list. The setter does not replace the list: it resets it to
        /// just 0 and then appends each value not already present, so setting {2, 0, 2, 5} yields
        /// {0, 2, 5} and setting null yields {0}.
        /// </summary>
        public List<int> ListUsedSubCoordIndex
        {
            get
            {
                return _listUsedSubCoordIndex;
            }
            set
            {
                InitUsedSubCoordIndexList();

                if (value != null)
                {
                    foreach (int index in value)
                    {
                        if (!_listUsedSubCoordIndex.Contains(index))
                        {
                            _listUsedSubCoordIndex.Add(index);
                        }
                    }
                }
            }
        }

        public void InitUsedSubCoordIndexList()
        {
            _listUsedSubCoordIndex.Clear();
            _listUsedSubCoordIndex.Add(0);
        }

        protected void ShowLineText(string line, IndexRangeCollection indexRange)
        {
            if (CurrentShowLineTextHandler != null)
            {
                CurrentShowLineTextHandler(line, indexRange);
            }
        }

        protected void AddErrorText(int lineNo, List<string> errorStrings)
        {
            if (CurrentAddErrorTextHandler != null)
            {
                CurrentAddErrorTextHandler(lineNo, errorStrings);
            }
        }

        protected void AddWarningText(int lineNo, List<string> warningStrings)
        {
            if (CurrentAddWarningTextHandler != null)
            {
                CurrentAddWarningTextHandler(lineNo, warningStrings);
            }
        }

        /// <summary>
        /// Reports an error through AddErrorText, without throwing, when a circular record is the
        /// first record or carries path attributes. ConvertTarget builds each arc from the
        /// preceding record's position, and it applies a circle's attributes between the arc's
        /// start target and its via target.
        /// </summary>
        protected void CheckLeadingCircularMove(CLBaseInfo cl, int clIndex, int lineNo)
        {
            if (cl.Type == CL_MoveType.Circular)
            {
                if (clIndex == 0)
                {
                    AddErrorText(lineNo, new List<string>() { "Don't start program with circular motion" });
                }

                if (cl.pathAttrs != null && cl.pathAttrs.Count > 0)
                {
                    AddErrorText(lineNo, new List<string>() { "Don't use tool change instruction or other program change instruction before cirular motion" });
                }
            }
        }

        /// <summary>
        /// Does nothing in this class; subclasses may override it.
        /// </summary>
        public virtual void UpdateCNCRuleLibrary(string strPath, string strFileName, bool bCreateNew)
        {
        }

        /// <summary>
        /// Applies a circle record's path attributes and then clears them. When ConvertTarget later
        /// reaches that record as its current one, the attribute check at the top of the loop finds
        /// none and does not apply them a second time.
        /// </summary>
        private void HandleCircleBaseInfoAttrs(PathGroupInterface pathInfo, CLBaseInfo cirCLInfo)
        {
            if (cirCLInfo.pathAttrs != null && cirCLInfo.pathAttrs.Count > 0)
            {
                pathInfo.ChangeProgramGroupAndOperation(cirCLInfo.pathAttrs);
                cirCLInfo.pathAttrs.Clear();
            }
        }

        /// <summary>
        /// Emits the start point of a circular move that cannot be built, then applies the
        /// circle's attributes; the caller skips the circle record itself.
        /// </summary>
        private void AddSkippedCircleStart(List<CLBaseInfo> listCutterInfo, int index, PathGroupInterface pathInfo,
            ref Matrix4 matLast, Vector3 oriX)
        {
            CLBaseInfo cl = listCutterInfo[index];
            Matrix4 mat = MathHelper.GetMatrix(cl.Direction, oriX, cl.Position, ref matLast);
            TargetInfo clTarget = new TargetInfo(mat, true, CalcMotionType(cl.Type), cl.Feed);
            clTarget.AddUDEs(cl.UDElist);
            clTarget.AddUDEAtts(cl.UDEAttList);
            pathInfo.AddTargetInfo(clTarget);
            matLast = mat;
            // This must follow the start target so that the circle's attributes take effect after
            // it. oriX is not updated here, so the next frame keeps the previous X hint.
            HandleCircleBaseInfoAttrs(pathInfo, listCutterInfo[index + 1]);
        }

        /// <summary>
        /// Returns true as soon as any attribute requests a program group change. A null or empty
        /// attribute list gives false.
        /// </summary>
        private bool NeedChangeProgramGroup(CLBaseInfo baseInfo)
        {
            bool result = false;
            if(baseInfo.pathAttrs != null)
            {
                foreach(var att in baseInfo.pathAttrs)
                {
                    if(att.NeedChangeProgramGroup)
                    {
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Walks the records with index i and looks one record ahead: the next record decides
        /// whether the current one starts a straight move or an arc. matLast passes the previous
        /// frame to MathHelper as a reference, and oriX carries the X-axis hint used when no line
        /// direction is at hand. The end of an arc that was built is emitted when the loop reaches
        /// the circle record itself, unless the zero-length rule below drops it. The method returns
        /// false only for an empty list, and only after the file name has been set.
        /// </summary>
        protected bool ConvertTarget(List<CLBaseInfo> listCutterInfo, string fileName, PathGroupInterface pathInfo)
        {
            pathInfo.SetFileName(fileName);

            if (listCutterInfo.Count == 0)
            {
                return false;
            }

            Matrix4 matLast = Matrix4.Identity;
            Vector3 oriX = Vector3.XVector;
            int clCount = listCutterInfo.Count;

            for (int i = 0; i < clCount; i++)
            {
                CLBaseInfo cl = listCutterInfo[i];

                // The current record's attributes switch the program group or operation before its
                // target is added. Circle records handled as arcs reach this point with their
                // attributes already cleared by HandleCircleBaseInfoAttrs.
                if (cl.pathAttrs != null && cl.pathAttrs.Count > 0)
                {
                    pathInfo.ChangeProgramGroupAndOperation(cl.pathAttrs);
                }

                // The last record has no successor to aim at, so its frame uses oriX from the
                // previous step. CheckTheLastProgramGroup runs here once, before the loop ends.
                if (i == clCount - 1)
                {
                    CLBaseInfo clLast = listCutterInfo[i];
                    TargetInfo clTarget = new TargetInfo(MathHelper.GetMatrix(clLast.Direction, oriX, clLast.Position, ref matLast),
                        true, CalcMotionType(clLast.Type), clLast.Feed);
                    clTarget.AddUDEs(clLast.UDElist);
                    clTarget.AddUDEAtts(clLast.UDEAttList);
                    pathInfo.AddTargetInfo(clTarget);
                    pathInfo.CheckTheLastProgramGroup();
                    break;
                }
                else if (listCutterInfo[i + 1].Type == CL_MoveType.Circular)
                {
                    CLCircleInfo cl_1 = listCutterInfo[i + 1] as CLCircleInfo;
                    Vector3 pos_1 = listCutterInfo[i].Position;
                    Vector3 pos_2 = cl_1.Position;
                    // Start and end coincide, so the move is a full circle.
                    if (pos_1.AlmostEquals(pos_2))
                    {
                        // A full circle is built as two half arcs through the opposite point. With
                        // the start at (0,0,0) and IJK offset (5,0,0), vMid is the center (5,0,0)
                        // and vBottom is (10,0,0). The tool direction at vBottom is the mean of
                        // the start and end directions.
                        if (cl_1.IsIJKFlag)
                        {
                            Vector3 vMid = pos_1 + cl_1.IJKOffset;
                            Vector3 vBottom = pos_1 + 2 * cl_1.IJKOffset;
                            Vector3 dirBottom = (listCutterInfo[i].Direction + cl_1.Direction) * 0.5f;
                            double radRet;
                            List<Matrix4> mats = MathHelper.GetArcInfo(listCutterInfo[i].Position, listCutterInfo[i].Direction, vBottom,
                                dirBottom, vMid, cl_1.IsClockwise, ref cl_1.RefNormal, ref matLast, out radRet);
                            // Emits the start, then the first half's via point, then its end at
                            // vBottom as a Circular target. The second half is computed from that
                            // end frame, and only its via point is emitted here; its end is the
                            // circle record itself.
                            TargetInfo clTarget = new TargetInfo(mats[0], true, CalcMotionType(listCutterInfo[i].Type), listCutterInfo[i].Feed);
                            clTarget.AddUDEs(cl_1.UDElist);
                            clTarget.AddUDEAtts(cl_1.UDEAttList);
                            pathInfo.AddTargetInfo(clTarget);

                            HandleCircleBaseInfoAttrs(pathInfo, cl_1);
                    
                            clTarget = new TargetInfo(mats[1], true, e_MotionType.CircularVia, cl_1.Feed);
                            clTarget.AddUDEs(cl_1.UDElist);
                            clTarget.AddUDEAtts(cl_1.UDEAttList);
                            pathInfo.AddTargetInfo(clTarget);
                            clTarget = new TargetInfo(mats[2], true, e_MotionType.Circular, cl_1.Feed);
                            clTarget.AddUDEs(cl_1.UDElist);
                            clTarget.AddUDEAtts(cl_1.UDEAttList);
                            pathInfo.AddTargetInfo(clTarget);
                            mats.Clear();
                            List<Matrix4> mats1 = MathHelper.GetArcInfo(vBottom, dirBottom, cl_1.Position, cl_1.Direction, vMid,
                                cl_1.IsClockwise, ref cl_1.RefNormal, ref clTarget.Mat, out radRet);
                            clTarget = new TargetInfo(mats1[1], true, e_MotionType.CircularVia, cl_1.Feed);
                            clTarget.AddUDEs(cl_1.UDElist);
                            clTarget.AddUDEAtts(cl_1.UDEAttList);
                            pathInfo.AddTargetInfo(clTarget);
                            matLast = mats1[2];
                            oriX = mats1[2].GetAxisVector(Axis.X);
                        }
                        else
                        {
                            // Without an IJK offset no center is given for a full circle, so only
                            // the start is emitted and i++ skips the circle record. If that record
                            // was the last one, the loop ends here after the final program group
                            // check.
                            AddSkippedCircleStart(listCutterInfo, i, pathInfo, ref matLast, oriX);
                            i++;
                            if (i == clCount - 1)
                            {
                                pathInfo.CheckTheLastProgramGroup();
                                break;
                            }
                            continue;
                        }
                    }
                    else
                    {
                        // Partial arc: the center comes from the IJK offset relative to the start,
                        // or else from the radius, normal and direction. When GetCenterPoint
                        // fails, the circle is skipped in the same way as a full circle without
                        // IJK.
                        Vector3 center = Vector3.ZeroVector;
                        if (cl_1.IsIJKFlag)
                        {
                            center = pos_1 + cl_1.IJKOffset;
                        }
                        else if (!MathHelper.GetCenterPoint(pos_1, pos_2, cl_1.RefNormal, cl_1.Radius, cl_1.IsClockwise, out center))
                        {
                            AddSkippedCircleStart(listCutterInfo, i, pathInfo, ref matLast, oriX);
                            i++;
                            if (i == clCount - 1)
                            {
                                pathInfo.CheckTheLastProgramGroup();
                                break;
                            }
                            continue;
                        }
                        double radiant;
                        List<Matrix4> mats = MathHelper.GetArcInfo(pos_1, listCutterInfo[i].Direction, pos_2, cl_1.Direction, center,
                            cl_1.IsClockwise, ref cl_1.RefNormal, ref matLast, out radiant);
                        // radiant is the angle returned by GetArcInfo. Below PI a single arc with
                        // one via point is emitted, and its end frame mats[2] is kept only as the
                        // reference for the next step.
                        if (radiant < System.Math.PI)
                        {
                            TargetInfo clTarget = new TargetInfo(mats[0], true, CalcMotionType(listCutterInfo[i].Type), listCutterInfo[i].Feed);
                            clTarget.AddUDEs(cl_1.UDElist);
                            clTarget.AddUDEAtts(cl_1.UDEAttList);
                            pathInfo.AddTargetInfo(clTarget);

                            HandleCircleBaseInfoAttrs(pathInfo, cl_1);

                            clTarget = new TargetInfo(mats[1], true, e_MotionType.CircularVia, cl_1.Feed);
                            clTarget.AddUDEs(cl_1.UDElist);
                            clTarget.AddUDEAtts(cl_1.UDEAttList);
                            pathInfo.AddTargetInfo(clTarget);
                            matLast = mats[2];
                            oriX = mats[2].GetAxisVector(Axis.X);
                        }
                        else
                        {
                            // At PI or more the arc is split at the first computation's via frame,
                            // and midMatrix's Z axis serves as the tool direction there. The part
                            // from the start to midMatrix is emitted as start, via and a Circular
                            // target at midMatrix. The part from midMatrix to the end is a second
                            // arc, of which only the via point is emitted.
                            Matrix4 midMatrix = mats[1];
                            mats.Clear();
                            mats = MathHelper.GetArcInfo(listCutterInfo[i].Position, listCutterInfo[i].Direction, midMatrix.Translation,
                                midMatrix.GetAxisVector(Axis.Z), center, cl_1.IsClockwise, ref cl_1.RefNormal, ref matLast, out radiant);
                            TargetInfo clTarget = new TargetInfo(mats[0], true, CalcMotionType(listCutterInfo[i].Type), listCutterInfo[i].Feed);
                            clTarget.AddUDEs(cl_1.UDElist);
                            clTarget.AddUDEAtts(cl_1.UDEAttList);
                            pathInfo.AddTargetInfo(clTarget);

                            HandleCircleBaseInfoAttrs(pathInfo, cl_1);
                            clTarget = new TargetInfo(mats[1], true, e_MotionType.CircularVia, cl_1.Feed);
                            clTarget.AddUDEs(cl_1.UDElist);
                            clTarget.AddUDEAtts(cl_1.UDEAttList);
                            pathInfo.AddTargetInfo(clTarget);
                            clTarget = new TargetInfo(mats[2], true, e_MotionType.Circular, cl_1.Feed);
                            clTarget.AddUDEs(cl_1.UDElist);
                            clTarget.AddUDEAtts(cl_1.UDEAttList);
                            pathInfo.AddTargetInfo(clTarget);
                            mats.Clear();

                            mats = MathHelper.GetArcInfo(midMatrix.Translation, midMatrix.GetAxisVector(Axis.Z), cl_1.Position, cl_1.Direction, center,
                                cl_1.IsClockwise, ref cl_1.RefNormal, ref clTarget.Mat, out radiant);
                            clTarget = new TargetInfo(mats[1], true, e_MotionType.CircularVia, cl_1.Feed);
                            clTarget.AddUDEs(cl_1.UDElist);
                            clTarget.AddUDEAtts(cl_1.UDEAttList);
                            pathInfo.AddTargetInfo(clTarget);
                            matLast = mats[2];
                            oriX = mats[2].GetAxisVector(Axis.X);
                        }
                    }
                }
                else
                {
                    // Straight move: the X axis of the frame points along the segment to the next
                    // record.
                    int nextCLIndex = i + 1;
                    Vector3 lineVector = listCutterInfo[nextCLIndex].Position - listCutterInfo[i].Position;
                    // A zero-length segment drops this record with no target and no progress
                    // report, unless the next record requests a program group change.
                    if (lineVector.AlmostEquals(Vector3.ZeroVector) && !NeedChangeProgramGroup(listCutterInfo[nextCLIndex]))
                    {
                        continue;
                    }
                    lineVector.Normalize();
                    Matrix4 mat = MathHelper.GetMatrix(listCutterInfo[i].Direction, lineVector, listCutterInfo[i].Position, ref matLast);
                    TargetInfo clTarget = new TargetInfo(mat, true, CalcMotionType(listCutterInfo[i].Type), listCutterInfo[i].Feed);
                    clTarget.AddUDEs(listCutterInfo[i].UDElist);
                    clTarget.AddUDEAtts(listCutterInfo[i].UDEAttList);
                    pathInfo.AddTargetInfo(clTarget);
                    matLast = mat;
                    oriX = lineVector;
                }
                // Progress rises from 88 toward 94 across the records; for example, i = 50 of 100
                // gives 50 / 100 × 6 + 88 = 91.
                double percentProgress = ((double)i / (double)clCount) * TARGET_INFO_CONVERT_PERCENTAGE + FILE_READ_PERCENTAGE;
                ReportProgress((int)percentProgress);
            }

            return true;
        }

        /// <summary>
        /// Maps the three move types one to one; any other value falls back to Joint.
        /// </summary>
        private e_MotionType CalcMotionType(CL_MoveType type)
        {
            e_MotionType motionType = e_MotionType.Joint;
            switch (type)
            {
                case CL_MoveType.Joint:
                    motionType = e_MotionType.Joint;
                    break;
                case CL_MoveType.Linear:
                    motionType = e_MotionType.Linear;
                    break;
                case CL_MoveType.Circular:
                    motionType = e_MotionType.Circular;
                    break;
            }

            return motionType;
        }

        /// <summary>
        /// Subclasses read the file and return its cutter-location records. ConvertTarget processes
        /// them in list order and indexes the result directly.
        /// </summary>
        public abstract List<CLBaseInfo> Parse(string filename);

        /// <summary>
        /// Returns true once Parse and ConvertTarget have run without throwing. Any exception is
        /// caught and yields false, so failures reach the caller only as that flag. The en-US
        /// culture set on the calling thread stays in force after the method returns.
        /// </summary>
        public virtual bool ParseSingleFile(string strFileName, PathGroupInterface pathInfo)
        {
            bool parseSucceed = false;
            try
            {
                // en-US uses '.' as its decimal separator, so culture-sensitive number parsing in
                // Parse reads a value like 1.5 the same way on every machine.
                Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                List<CLBaseInfo> listCutterInfo = Parse(strFileName);
                // Only records before the first nonzero feed get the default: feeds 0, 0, 500, 0
                // become default, default, 500, 0.
                foreach (CLBaseInfo cl in listCutterInfo)
                {
                    if (cl.Feed != 0)
                    {
                        break;
                    }
                    else
                    {
                        cl.Feed = _defaultFeedRate;
                    }
                }
                ConvertTarget(listCutterInfo, strFileName, pathInfo);
                parseSucceed = true;
            }
            catch (Exception)
            {
            }

            return parseSucceed;
        }

        /// <summary>
        /// Does nothing without a worker. BackgroundWorker.ReportProgress throws
        /// InvalidOperationException when the worker's WorkerReportsProgress is false.
        /// </summary>
        protected void ReportProgress(int percentProgress)
        {
            if (BWorker != null)
            {
                BWorker.ReportProgress(percentProgress);
            }
        }
    }
}

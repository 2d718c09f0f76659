/*
 * Shifts rotary-table angles of a program group so each operation lies in the same whole-turn band
 * as the end of the operation before it. LastExAngle reads the rotary value of an operation's last
 * tool-path point, and AngleCalcHelper turns it into a truncated turn count. AngleContinuity adds
 * that many full turns to every tool-path and robot-path target of the next operation. It works
 * forward, so each shift builds on the already shifted predecessor.
 */
using System;
using System.Linq;

namespace DRAVEVIO.Robotics.Process.Machining
{
    public static class AngleCalcHelper
    {
        /// <summary>
        /// Truncates toward zero: 725 gives 2, -100 gives 0, -400 gives -1.
        /// </summary>
        public static int CalcTurnNum(double angle)
        {
            return (int)(angle / 360);
        }
    }

    public static class AngleContinuityInProgramGroup
    {
        public static double LastExAngle(this ProgramGroupData pg, int IndexOpe, int rotaryIndex)
        {
            double angle = 0;
            // An out-of-range operation index yields 0 instead of throwing; an empty ToolPath
            // would still make Last() throw.
            if (IndexOpe < 0 || IndexOpe >= pg.OperationDataList.Count)
                return angle;
            angle = pg.OperationDataList[IndexOpe].ToolPath.Last().ExAxisValues[rotaryIndex];
       
            return angle;
        }

        /// <summary>
        /// 计算该程序集的角度值，做平移变化,将角度角度重新计算，不考虑角度突变的问题
        /// </summary>
        public static void AngleContinuity(this ProgramGroupData pg, StationSetting stationSetting)
        {
            if (stationSetting.RotaryTable != null)
            {
                try
                {
                    // Maps the table's first logical axis number into the ExAxisValues array by
                    // subtracting 7, e.g. logical axis 7 becomes index 0.
                    int rotaryIndex = stationSetting.RotaryTable.GetLogicalAxis()[0] - 7;
                    int numOfTurn = AngleCalcHelper.CalcTurnNum(pg.LastExAngle(0, rotaryIndex));
                    double baseAngle = numOfTurn * 360;
                    // Operation 0 is left unchanged. Operation i is shifted by the turns of
                    // operation i-1's last angle, read after that operation was itself shifted.
                    // For example, if op 0 ends at 400 and op 1's last point is 30, op 1's last
                    // point becomes 390 and op 2 is also shifted by 360.
                    for (int i = 1; i < pg.OperationDataList.Count; i++)
                    {
                        pg.OperationDataList[i].ToolPath.ForEach(x => x.ExAxisValues[rotaryIndex] += baseAngle);
                        pg.OperationDataList[i].RobotPath.ForEach(x =>
                        {
                            // Target1 and the optional Target2 of each robot instruction get the
                            // same offset as the tool path, so both paths stay in step.
                            x.Target1.ExAxisValues[rotaryIndex] += baseAngle;
                            if (x.Target2 != null)
                            {
                                x.Target2.ExAxisValues[rotaryIndex] += baseAngle;
                            }
                        });
                        numOfTurn = AngleCalcHelper.CalcTurnNum(pg.LastExAngle(i, rotaryIndex));
                        baseAngle = numOfTurn * 360;
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }
    }
}

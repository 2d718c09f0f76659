/*
 * Applies saved robot start poses to the active station. For each saved RobotData, every task of
 * every controller whose mechanism matches by both display name and model name gets the saved
 * joint values. A null robot list leaves the station unchanged, and if several tasks match, all
 * are set.
 */
using DRAVEVIO.Robotics.Process.Machining.CommonData;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System.Collections.Generic;
namespace DRAVEVIO.Robotics.Process.DataExchanger{
    public static class LayoutAppender
    {
        public static void LayoutRobotAppendFunc(ProcessEntity resProcessEntity)
        {
            List<RobotData> resProcess = resProcessEntity.Data.Layout.RobotData;
            if (resProcess==null)
            {
                return;
            }
            foreach (var robot in resProcess)
            {
                foreach (var item in Station.ActiveStation.Irc5Controllers)
                {
                    foreach (RsTask task in ((RsIrc5Controller)item).Tasks)
                    {
                        if(task.Mechanism.DisplayName == robot.DisplayName && task.Mechanism.ModelName == robot.ProperName)
                        {
                            task.Mechanism.SetJointValues(robot.InitialJoints, true);
                        }

                    }

                }   
            }
        }   
    }
}

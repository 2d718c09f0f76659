/*
 * Static entry points that turn targets into robot instructions and joint solutions through
 * TargetConfiguration. Each method builds a fresh TargetConfiguration and calls PrepareCalculation
 * before any solving. It then computes a whole path, per-target solutions, simulation joints or
 * wrist-centre reachability. In the two conversion methods, each target's workobject-0 matrix is
 * copied from Mat when the workobject is robot-held. Otherwise it is produced by the translators
 * from Mat2Wobj0Factory in turn. Integer results are 0 on success and 2 when an exception was
 * caught.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.Motion;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System;
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// 机器人轨迹生成工具
    /// </summary>
    public static class ConvertCalculator
    {
        /// <summary>
        /// 将目标集合进行转换生成机器人路径节点信息
        /// </summary>
        /// <param name="lTargetInfo">目标集合信息</param>
        /// <param name="settings">参数设置</param>
        /// <param name="lRobotPathNode">在程序集或程序中最后生成的RobotPath集合</param>
        public static int ConvertTargetInfo2RobotPathNode(List<TargetInfo> lTargetInfo,
          PathConvertSettings settings, out List<RobotInstructionNode> lRobotPathNode, ref ConfigurationResult result, double[] prevJointsAtLast = null)
        {
            //需要注意此处返回的path中，运动类型不是真实的运动类型，其运动类型在转换过程中直接变更为了Joint
            lRobotPathNode = new List<RobotInstructionNode>();
            // lRobotPathNode is already an empty list before the try, so on an exception the
            // caller gets that empty list, return code 2 and a logged error, while result keeps
            // whatever it held before.
            try
            {
                // 判断是否臂载
                bool isRobotHold = settings._robotConfigSettings.WorkObject.RobotHold;

                // 如果是臂载，则匹配相关变量
                if (isRobotHold)
                {
                    // With a robot-held workobject, the raw matrix serves directly as the
                    // workobject-0 matrix and no translator runs.
                    foreach (var info in lTargetInfo)
                    {
                        info.MatInWobj0 = info.Mat;
                    }
                }
                else
                {
                    // Translators run one after another in factory order over the same list. Each
                    // one gets the robot base frame and the whole list through Prepare before
                    // Translate is called per target with its index.
                    List<ITranslateOriginMat2Wobj0> translaters = Mat2Wobj0Factory.Create(settings);
                    foreach (var translater in translaters)
                    {
                        translater.SetRobotBaseFrame(settings._robotConfigSettings.Wobj0.UserFrame.GlobalMatrix);

                        // 准备执行转换
                        translater.Prepare(lTargetInfo);
                        // 处理转换
                        for (int i = 0; i < lTargetInfo.Count; i++)
                        {
                            translater.Translate(lTargetInfo[i], i);
                        }
                    }
                }

                // 根据machining的设置转换目标点集合，一般是R和G轴的角度复原
                List<TargetInfo> lAdjustedTargetInfo = TargetConfigCalculater.GetAdjustedTargetInfo(lTargetInfo, settings);

                // 这里，由于加工软件的姿态计算均在工件坐标系中，而目标集合中存的是用户坐标系下的数据信息，因此在计算时需要进行转换，此处将RT信息进行复原
                if (isRobotHold)
                {
                    // For a robot-held workobject, each adjusted target's active-workobject matrix
                    // is replaced by its workobject-0 matrix.
                    foreach (var info in lAdjustedTargetInfo)
                    {
                        info.MatInActiveWobj = info.MatInWobj0;
                    }
                }

                TargetConfiguration path = new TargetConfiguration();
                // PrepareRobotPath takes the list by ref, so it may replace lAdjustedTargetInfo.
                // path.Path is then the node list that CalculatePath solves and that is handed
                // back as lRobotPathNode.
                path.PrepareRobotPath(ref lAdjustedTargetInfo);

                //设置参数，适当的移动机器人位置
                path.PrepareCalculation(settings);

                //建立获取机器人轨迹
                if (prevJointsAtLast == null)
                {
                    // Without previous joints, the solver starts from a six-element zero array.
                    // Otherwise it starts from the joints given for the end of the previous path.
                    result = path.CalculatePath(path.Path, new double[6]);
                }
                else
                {
                    result = path.CalculatePath(path.Path, prevJointsAtLast);
                }

                lRobotPathNode = path.Path;
            }
            catch (Exception ex)
            {
                RALogger.Error("Exception: CAM Convert " + ex.ToString());
                return 2;
            }

            return 0;
        }

        public static double SimTolerance = 0.001;

        /// <summary>
        /// 更新RobotTarget信息
        /// </summary>
        /// <param name="firstTargetInRobotPath">原机器人路径的首target</param>
        /// <param name="targetList">程序集名下属于该RP的targetList</param>
        /// <param name="matrices">新的矩阵</param>
        /// <param name="settings">转换设置</param>
        public static int UpdateRobotPath(RobotTarget firstTargetInRobotPath, List<RobotTarget> targetList, List<Matrix4> matrices,
            PathConvertSettings settings)
        {
            // Rebuilds TargetInfo objects from the new matrices and each target's external-axis
            // values and converts them to workobject 0 as in the conversion above. It then writes
            // matrices and axis values back through the RobotTarget references and stores each
            // solver error type. matrices needs at least as many entries as targetList, or the
            // indexing throws and 2 is returned.
            try
            {
                List<TargetInfo> lTargetInfo = new List<TargetInfo>();
                for (int i = 0; i < targetList.Count; i++)
                {
                    TargetInfo info = new TargetInfo();
                    info.Mat = matrices[i];
                    // The new matrix serves as both the raw and the active-workobject matrix.
                    // GetAdjustedTargetInfo is not applied here, unlike in
                    // ConvertTargetInfo2RobotPathNode.
                    info.MatInActiveWobj = info.Mat;
                    // CopyTo requires info.ExAxisValues to be at least as long as the target's
                    // array.
                    targetList[i].ExAxisValues.CopyTo(info.ExAxisValues, 0);
                    lTargetInfo.Add(info);
                }

                // 判断是否臂载
                bool isRobotHold = settings._robotConfigSettings.WorkObject.RobotHold;

                // 如果是臂载，则匹配相关变量
                if (isRobotHold)
                {
                    foreach (var info in lTargetInfo)
                    {
                        info.MatInWobj0 = info.Mat;
                    }
                }
                else
                {
                    List<ITranslateOriginMat2Wobj0> translaters = Mat2Wobj0Factory.Create(settings);
                    foreach (var translater in translaters)
                    {
                        translater.SetRobotBaseFrame(settings._robotConfigSettings.Wobj0.UserFrame.GlobalMatrix);

                        // 准备执行转换
                        translater.Prepare(lTargetInfo);
                        // 处理转换
                        for (int i = 0; i < lTargetInfo.Count; i++)
                        {
                            translater.Translate(lTargetInfo[i], i);
                        }
                    }
                }

                // 返回调整后的targetinfo集合
                List<TargetInfo> lAdjustedTargetInfo = lTargetInfo;

                TargetConfiguration path = new TargetConfiguration();

                //设置参数，适当的移动机器人位置
                path.PrepareCalculation(settings);

                for (int i = 0; i < targetList.Count; i++)
                {
                    RobotTarget rt = targetList[i];
                    rt.Mat = lAdjustedTargetInfo[i].Mat;
                    rt.MatInWobj0 = lAdjustedTargetInfo[i].MatInWobj0;
                    rt.MatInActiveWobj = lAdjustedTargetInfo[i].MatInActiveWobj;
                    for (int j = 0; j < rt.ExAxisValues.Length; j++)
                    {
                        rt.ExAxisValues[j] = lAdjustedTargetInfo[i].ExAxisValues[j];
                    }
                    // Each target is solved on its own by CalculateSolution, and no joint seed
                    // from neighbouring targets is passed.
                    rt.ErrorType = path.CalculateSolution(rt);
                }
            }
            catch (Exception ex)
            {
                // Errors go to Logger as warnings, and 2 is returned. Targets updated before the
                // failure keep their new values.
                Logger.AddMessage(new LogMessage(ex.ToString(), LogMessageSeverity.Warning));
                return 2;
            }



            return 0;
        }

        /// <summary>
        /// 重新计算轨迹
        /// </summary>
        public static int RecalculateRobotPath(List<RobotInstructionNode> robotPath, PathConvertSettings settings,
            double[] prevJointsAtLast, ref ConfigurationResult result)
        {
            // Re-solves an existing instruction list without a fresh conversion, passing
            // prevJointsAtLast to the solver as given. Exceptions are swallowed with code 2 and
            // nothing is logged.
            try
            {
                TargetConfiguration path = new TargetConfiguration();

                //设置参数，适当的移动机器人位置
                path.PrepareCalculation(settings);

                //建立获取机器人轨迹
                result = path.CalculatePath(robotPath, prevJointsAtLast);
            }
            catch (Exception)
            {
                return 2;
            }

            return 0;
        }

        /// <summary>
        /// Returns nothing and only logs exceptions, so callers cannot tell from the return whether
        /// the simulation joints were computed.
        /// </summary>
        public static void RecalculateSimJoints(List<RobotInstructionNode> robotPath, PathConvertSettings settings)
        {
            try
            {
                TargetConfiguration path = new TargetConfiguration();

                //设置参数，适当的移动机器人位置
                path.PrepareCalculation(settings);

                //建立获取机器人轨迹
                path.CalculateSimJoints(robotPath);
            }
            catch (Exception ex)
            {
                Logger.AddMessage(ex.ToString());
            }
        }

        /// <summary>
        /// 校验点的可达性
        /// </summary>
        public static int CheckReachability(List<TargetInfo> lTargetInfo, PathConvertSettings settings)
        {
            try
            {
                //创建路径对象
                TargetConfiguration path = new TargetConfiguration();
                // This overload of PrepareCalculation receives robot, tool, workobject, external
                // axes and the configured config triple separately, not the whole settings object.
                path.PrepareCalculation(settings._robotConfigSettings.Robot, settings.ToolData,
                    settings._robotConfigSettings.WorkObject, settings._robotConfigSettings.ExAxisList, settings._targetConfigSettings.Config.config);

                foreach (var item in lTargetInfo)
                {
                    string reason = null;
                    Matrix4 target = item.Mat;
                    // Each matrix goes through MatMM2M before the wrist-centre test. Each target
                    // is then marked NONE or IRREACHABLE; only the wrist-centre position is
                    // tested.
                    TargetInfoHelper.MatMM2M(ref target);
                    //调用IKSolver的可达性计算

                    if (path.KIN.ReachabilityToWristCenterPos(target, out reason))
                    {
                        item.ErrorType = MotionErrorType.NONE;
                    }
                    else
                    {
                        item.ErrorType = MotionErrorType.IRREACHABLE;

                    }
                }
            }
            catch (Exception)
            {
                return 2;
            }

            return 0;
        }

    }
}

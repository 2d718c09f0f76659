/*
 * Solves inverse kinematics for a sequence of robot targets, counts each target's motion error,
 * and writes tool and work object data as RAPID declarations. TargetConfiguration must first be
 * set up with PrepareCalculation, which builds the kinematics object, the track-axis mapping and
 * the configuration. PrepareRobotPath or the Path property then supplies the instruction nodes.
 * Every solving method reads and updates the shared _prevJoints array, so each target takes the IK
 * solution nearest the one solved before it. Errors are tallied into the shared _result struct
 * through SetError. CalculatePath with a node list can then shift wrist joints by a full turn and
 * re-solve the whole path to remove large joint jumps.
 */
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.Motion;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.Process.Machining
{
    #region StructKeyword
    /// <summary>
    /// Holds one parsed keyword character, its numeric value, and the start and end positions where
    /// it was found in the source string.
    /// </summary>
    public struct StructKeyword
    {
        public char Key;                // 关键词
        public decimal Decimal;         // 数值
        public int StartIndex;          // 字符串开始位置
        public int LastIndex;           // 字符串结束位置

        public const decimal INVALID_VALUE = 65535;

        /// <summary>
        /// 关键词数值
        /// </summary>
        public int IntValue
        {
            // The explicit decimal-to-int cast drops the fraction toward zero, so 12.7 gives 12
            // and -1.5 gives -1. Values beyond the int range throw OverflowException.
            get { return (int)Decimal; }
        }
        /// <summary>
        /// 关键词双精度数值
        /// </summary>
        public double DoubleValue
        {
            get { return (double)Decimal; }
        }
        /// <summary>
        /// 关键词所在字符串范围
        /// </summary>
        public IndexRangeData IndexRange
        {
            // Builds a new range value on each read from the two stored indexes, so later edits to
            // StartIndex or LastIndex show up in the next read.
            get { return new IndexRangeData(StartIndex, LastIndex); }
        }
    }
    #endregion

    #region ConfigurationResult
    /// <summary>
    /// Tallies solved targets by error kind. SetError never fills Count; the caller sets it.
    /// ResetError leaves Count untouched, so a result can be reset between runs while keeping the
    /// path's target total.
    /// </summary>
    [System.Serializable]
    public struct ConfigurationResult
    {
        /// <summary>
        /// Target总数
        /// </summary>
        public int Count;

        /// <summary>
        /// 工具不可到达的Target数量
        /// </summary>
        public int OutsideReach;

        /// <summary>
        /// 奇异点和绝对位置精度报警的Target数量
        /// </summary>
        public int OutOfRange_Singularity;

        /// <summary>
        /// 具有等效位姿的Target数量
        /// </summary>
        public int HasConfig;

        /// <summary>
        /// 动态最大链路报警
        /// </summary>
        public int DynamicError;

        /// <summary>
        /// 需要为整个机器人程序所配置的数量Target数量
        /// </summary>
        public int LargeJointChange;

        /// <summary>
        /// Files one solve outcome into the counters. A clean solve counts toward HasConfig, and a
        /// low-level-navigation solve also adds to LargeJointChange. Any error kind not listed
        /// counts toward both HasConfig and DynamicError. Out-of-reach, out-of-range and
        /// singularity results add nothing to HasConfig.
        /// </summary>
        public void SetError(MotionErrorType err)
        {
            switch (err)
            {
                case MotionErrorType.e_OutsideReach:
                    OutsideReach++;
                    break;
                case MotionErrorType.e_OutOfRange:
                case MotionErrorType.e_Singularity:
                    OutOfRange_Singularity++;
                    break;
                case MotionErrorType.e_NeedLowLevelNavigation:
                    LargeJointChange++;
                    HasConfig++;
                    break;
                case MotionErrorType.e_NoError:
                    HasConfig++;
                    break;
                default:               
                    HasConfig++;
                    DynamicError++;
                    break;
            }
        }

        public void ResetError()
        {
            OutsideReach = 0;
            OutOfRange_Singularity = 0;
            HasConfig = 0;
            DynamicError = 0;
            LargeJointChange = 0;
        }

        /// <summary>
        /// Adds every counter, including Count, so results from separate paths can be summed into
        /// one total.
        /// </summary>
        public void Merge(ConfigurationResult result)
        {
            Count += result.Count;
            OutsideReach += result.OutsideReach;
            OutOfRange_Singularity += result.OutOfRange_Singularity;
            HasConfig += result.HasConfig;
            DynamicError += result.DynamicError;
            LargeJointChange += result.LargeJointChange;
        }
        /// <summary>
        /// Returns the ratio of targets with a configuration to all targets, or 0.0 when Count is
        /// zero. When the global RobotTarget.ConsiderLargeJointChangeAsUnreachability flag is set,
        /// large joint changes are subtracted, and one is given back if firstLargeJointChange is
        /// true. Example: Count 10, HasConfig 8 and LargeJointChange 2, with the flag set and
        /// firstLargeJointChange true, gives (8 - 2 + 1) / 10 = 0.7.
        /// </summary>
        public double Reachability( bool firstLargeJointChange )
        {
            if (Count > 0)
            {
                int validCount = HasConfig;
                if (RobotTarget.ConsiderLargeJointChangeAsUnreachability)
                {
                    validCount -= LargeJointChange;
                    if (firstLargeJointChange)
                        validCount++;
                }
                return (double)validCount / Count;
            }
            return 0.0;
        }
    }
    #endregion

    #region TargetConfiguration
    /// <summary>
    /// Target配置信息类
    /// </summary>
    public class TargetConfiguration
    {
        /// <summary>
        /// Kinematics solver built by CreateKin in PrepareCalculation. The solving methods use it
        /// without a null check, so PrepareCalculation has to run first.
        /// </summary>
        private Kin _kin;                       // 机器人运动学对象
        private List<RobotInstructionNode> _listPathNode;   // 机器人程序对象
        /// <summary>
        /// Shared tally. Each solving method resets its error counters and returns it by value, so
        /// callers get a snapshot rather than a live reference.
        /// </summary>
        private ConfigurationResult _result;    // 检查结果
        /// <summary>
        /// Set only in PrepareCalculation. While it is null, CalculatePath skips the overturn pass.
        /// </summary>
        private Mechanism _robot;
        /// <summary>
        /// Each component is a track joint's index into a target's ExAxisValues, or 9e+09 where
        /// that track slot is unused. CalculateSolution skips slots holding that value.
        /// </summary>
        private Vector3 _trackAxis;
        /// <summary>
        /// Track joint values read from the track mechanism in PrepareCalculation and scaled by
        /// 1000. CalculateSolution subtracts each target's external-axis value from them.
        /// </summary>
        private Vector3 _trackJoints;
        /// <summary>
        /// The track frame and the wobj0 frame below both pass through MatM2MM. They are used
        /// together to map the track offset into TranslationForTrack.
        /// </summary>
        private Matrix4 _exAxisFrame;
        Matrix4 _wobj0Frame;

        public Kin KIN
        {
            get
            {
                return _kin;
            }
        }
        public List<string> RobotTypes
        {
            get
            {
                // Reads through _kin, so reading this before PrepareCalculation throws
                // NullReferenceException.
                return _kin.RobotTypes;
            }
        }
        /// <summary>
        /// Replaced by PrepareRobotPath and by the list overload of CalculatePath. The array
        /// overload of CalculatePath iterates whatever list is stored here.
        /// </summary>
        public List<RobotInstructionNode> Path
        {
            get { return _listPathNode; }
            set { _listPathNode = value; }
        }

        /// <summary>
        /// Returns a new Kin on each call. Robot geometry is defined first, then tool and work
        /// object, and PrepareIKCalculation runs last, after all three are set.
        /// </summary>
        public Kin CreateKin(Mechanism robot, RsToolData rsTool, RsWorkObject rsWobj)
        {
            Kin kin = new Kin();

            kin.DefineRobotDH(robot);
            kin.SetTool(rsTool, robot);
            kin.SetWorkObject(rsWobj, robot);
            kin.PrepareIKCalculation();

            return kin;
        }

        /// <summary>
        /// Builds the kinematics, maps up to three track joints from the unit at exAxisList[1], and
        /// copies the first three entries of config into _config. Example: a one-joint track on
        /// logical axis 8 with joint value 0.5 gives _trackAxis (1, 9e+09, 9e+09) and _trackJoints
        /// (500, 0, 0). With no unit there, every slot gets the unused marker and the track frame
        /// is left as it was.
        /// </summary>
        public void PrepareCalculation(Mechanism robot, RsToolData rsTool, RsWorkObject rsWobj, RsMechanicalUnit[] exAxisList, int[] config)
        {
            _kin = CreateKin(robot, rsTool, rsWobj);
            _robot = robot;

            // 轨道
            if (exAxisList[1] != null)
            {
                var unit = exAxisList[1];
                // Logical axis numbers are reduced by 7, and the results index target.ExAxisValues
                // in CalculateSolution.
                int[] axisArray = unit.GetLogicalAxis();
                double[] joints = unit.Mechanism.GetJointValues();
                int count = joints.Length;
                if (count == 1)
                {
                    _trackAxis = new Vector3(axisArray[0] - 7, 9e+09, 9e+09);
                    _trackJoints = new Vector3(joints[0] * 1000.0, 0.0, 0.0);
                }
                else if (count == 2)
                {
                    _trackAxis = new Vector3(axisArray[0] - 7, axisArray[1] - 7, 9e+09);
                    _trackJoints = new Vector3(joints[0] * 1000.0, joints[1] * 1000.0, 0.0);
                }
                else if (count == 3)
                {
                    _trackAxis = new Vector3(axisArray[0] - 7, axisArray[1] - 7, axisArray[2] - 7);
                    _trackJoints = new Vector3(joints[0] * 1000.0, joints[1] * 1000.0, joints[2] * 1000.0);
                }

                // Converted in place by MatM2MM before CalculateSolution uses it.
                _exAxisFrame = RAHelper.GetTrackFrame(unit);
                TargetInfoHelper.MatM2MM( ref _exAxisFrame);
            }
            else
            {
                _trackAxis = new Vector3(9e+09, 9e+09, 9e+09);
            }

            // Only three configuration values are kept; config must hold at least three entries.
            for (int i = 0; i < 3; i++)
            {
                _config[i] = config[i];
            }
        }

        /// <summary>
        /// Sets _wobj0Frame first, because the other overload never touches it and
        /// CalculateSolution needs it for track offsets. The kinematics get the configured work
        /// object only when it is robot-held; otherwise wobj0 is passed.
        /// </summary>
        public void PrepareCalculation(PathConvertSettings settings)
        {
            _wobj0Frame = settings._robotConfigSettings.Wobj0.UserFrame.GlobalMatrix;
            TargetInfoHelper.MatM2MM(ref _wobj0Frame);

            PrepareCalculation(settings._robotConfigSettings.Robot, settings.ToolData,
                settings._robotConfigSettings.WorkObject.RobotHold ? settings._robotConfigSettings.WorkObject : settings._robotConfigSettings.Wobj0,
                settings._robotConfigSettings.ExAxisList, settings._targetConfigSettings.Config.config);
        }
        #region 构建路径计算程序
        /// <summary>
        /// 导入机器人运动路径进行解算
        /// </summary>
        /// <param name="listTarget"></param>
        public void PrepareRobotPath(ref List<TargetInfo> listTarget)
        {
            // Count is set to the full list length, including any targets that are later skipped.
            _listPathNode = new List<RobotInstructionNode>();
            _result.Count = listTarget.Count;
            for( int i =0; i < listTarget.Count; i++ )
            {
                TargetInfo target1 = listTarget[i];
                RobotInstructionNode node = null;
                switch( target1.Type )
                {
                    case e_MotionType.Joint:
                        node = new RobotInstructionNode(MoveType.Joint, new RobotTarget(target1, i), target1.Federate);
                        break;

                    case e_MotionType.Linear:
                        node = new RobotInstructionNode(MoveType.Linear, new RobotTarget(target1, i), target1.Federate);
                        break;

                    // A via point also consumes the following target: i is advanced so the loop
                    // skips it, and both targets keep their list indexes (i - 1 and i). If the
                    // following target is not Circular, continue drops both without a node.
                    // Example: Linear, CircularVia, Circular, Joint yields three nodes: Linear 0,
                    // Circular 1–2 and Joint 3.
                    case e_MotionType.CircularVia:
                        TargetInfo target2 = listTarget[++i];
                        if (target2.Type != e_MotionType.Circular)
                            continue;
                        node = new RobotInstructionNode(MoveType.Circular, new RobotTarget(target1, i - 1), new RobotTarget(target2, i), target1.Federate);
                        break;

                    // Other motion types produce no node.
                    default:
                        break;
                }
                // Only created nodes receive UDE attributes and UDEs, both taken from the node's
                // first target.
                if( node != null )
                {
                    node.AddUDEAtts(target1.UDEAttList);
                    node.AddUDEs(target1.UDElist);
                    _listPathNode.Add(node);
                }
            }
        }
        #endregion

        #region 计算目标点
        /// <summary>
        /// 计算单个目标点
        /// </summary>
        public ConfigurationResult CalculateTarget(RobotTarget target)
        {
            // Solves one target on its own. Previous joints are zeroed, so the nearest-solution
            // step measures against all-zero joints. The returned result holds only this target's
            // error, while Count is kept from earlier use.
            for (int i = 0; i < 6; i++)
            {
                _prevJoints[i] = 0.0;
            }

            _result.ResetError();
            MotionErrorType err = CalculateSolution(target);
            target.ErrorType = err;

            _result.SetError(err);

            return _result;
        }

        /// <summary>
        /// 计算单个目标点
        /// </summary>
        public ConfigurationResult CalculateTarget(RobotTarget curTarget, RobotTarget prevTarget)
        {
            // Seeds the nearest-solution reference from prevTarget's joints, or from zeros when
            // there is none. Then it solves and tallies just curTarget.
            if (prevTarget == null)
            {
                for (int i = 0; i < 6; i++)
                {
                    _prevJoints[i] = 0.0;
                }
            }
            else
            {
                for (int i = 0; i < 6; i++)
                {
                    _prevJoints[i] = prevTarget.Joints[i];
                }
            }

            _result.ResetError();
            MotionErrorType err = CalculateSolution(curTarget);
            curTarget.ErrorType = err;

            _result.SetError(err);

            return _result;
        }
        #endregion

        #region 计算路径
        /// <summary>
        /// 计算路径解
        /// </summary>
        public ConfigurationResult CalculatePath(double[] prevJointsAtLast)
        {
            // 上一条路径最后一个目标点的各轴值
            for (int i = 0; i < 6; i++)
            {
                // The previous path's last joint values seed the search, so prevJointsAtLast needs
                // at least six values. Each CalculateSolution then overwrites _prevJoints with its
                // own solution, so targets are solved in list order, each near the one solved
                // before it.
                _prevJoints[i] = prevJointsAtLast[i];
            }

            _result.ResetError();
            MotionErrorType err;

            // 循环获取一个机器人路径
            foreach (RobotInstructionNode node in _listPathNode)
            {
                // A circular node is solved via point first, then end point, so the end point is
                // chosen near the via solution.
                if (node.MotionType == MoveType.Circular)
                {
                    err = CalculateSolution(node.Target1);
                    node.Target1.ErrorType = err;
                    _result.SetError(err);

                    err = CalculateSolution(node.Target2);
                    node.Target2.ErrorType = err;
                    _result.SetError(err);
                }
                else
                {
                    err = CalculateSolution(node.Target1);
                    node.Target1.ErrorType = err;
                    _result.SetError(err);
                }
            }

            return _result;
        }

        /// <summary>
        /// 计算路径解
        /// </summary>
        public ConfigurationResult CalculatePath(List<RobotInstructionNode> robotPath, double[] prevJointsAtLast)
        {
            // 计算目标个数
            int targetCount = 0;
            // Counts via and end points separately, so a circular node adds two. This total
            // replaces Count before solving, since the array overload leaves Count alone.
            foreach (RobotInstructionNode node in robotPath)
            {
                if (node.Target1 != null)
                    targetCount++;
                if (node.Target2 != null)
                    targetCount++;
            }
            _result.Count = targetCount;

            // 颠簸性校验
            Path = robotPath;
            // Path is replaced first, so this solve and any re-solve inside checkOverturn both run
            // over robotPath.
            var calculateResult = this.CalculatePath(prevJointsAtLast);

            //robestudio pc版中为零时，不检查这个
            if (_robot != null)
            {
                #region 颠簸性校验
                int count = 0;  //机器人低级导航的次数
                // The pass runs when more than one large joint change is counted, or when exactly
                // one is counted and it is not on the path's first target.
                if (calculateResult.LargeJointChange > 1 || (calculateResult.LargeJointChange == 1 && robotPath[0].Target1.ErrorType != MotionErrorType.e_NeedLowLevelNavigation))
                {
                    // count starts at one when the first target is not flagged. The loop breaks
                    // once count equals calculateResult.LargeJointChange, which each successful
                    // re-solve refreshes.
                    if (robotPath[0].Target1.ErrorType != MotionErrorType.e_NeedLowLevelNavigation)
                        count++;

                    double[] max;//取到最小关节值
                    double[] min;
                    // The two arrays filled here are passed on to checkOverturn in the order max,
                    // min.
                    _robot.GetJointLimits(out max, out min);

                    // Holds the targets seen so far. A successful checkOverturn shifts joints on
                    // every entry, and its re-solve starts from the first entry's joints.
                    List<RobotTarget> candidates = new List<RobotTarget>();
                    int i = -1;
                    // i runs from 0 to robotPath.Count - 2, so the last node serves only as the
                    // next target of a pair. Example: with four nodes, i takes 0, 1 and 2.
                    while (i < robotPath.Count - 2) //因为他是到最后的第三个节点，因此while(i<robotPath.Count-2)
                    {
                        i = i + 1;
                        RobotInstructionNode node = robotPath[i];
                        candidates.Add(node.Target1);

                        RobotTarget prevTarget = node.Target1;
                        RobotTarget nextTarget = null;
                        // For a single-target node the pair is this target and the next node's
                        // first target. For a circular node the pair is the via and end points.
                        if (node.Targets.Count == 1)
                        {
                            nextTarget = robotPath[i + 1].Targets[0];
                        }
                        else
                        {
                            nextTarget = node.Targets[1];
                        }

                        if (checkOverturn(ref calculateResult, max, min, ref candidates, prevTarget, nextTarget))
                        {
                            count++;
                            if (count == calculateResult.LargeJointChange)
                            {  //不需要调整之后的点，因此直接break跳出当前循环，避免i=i+1
                                break;
                            }
                        }

                        // For a circular node, the end point is also paired with the next node's
                        // first target, but only when that next node is not the last. Example:
                        // with four nodes and i = 2, this check is skipped.
                        if (node.Targets.Count != 1 && i + 1 < robotPath.Count - 1)
                        {
                            candidates.Add(node.Target2.Clone());
                            prevTarget = node.Target2;
                            nextTarget = robotPath[i + 1].Targets[0];
                            if (checkOverturn(ref calculateResult, max, min, ref candidates, prevTarget, nextTarget))
                            {
                                count++;
                                if (count == calculateResult.LargeJointChange)
                                {  //不需要调整之后的点，因此直接break跳出当前循环，避免i=i+1
                                    break;
                                }
                            }
                        }
                    }
                }
                #endregion
            }

            return calculateResult;
        }
        /// <summary>
        /// 根据计算的可行性，校验其前一条的翻越性，若不可翻越，则进行从新计算
        /// </summary>
        /// <param name="result"></param>
        /// <param name="minLimits"></param>
        /// <param name="maxLimits"></param>
        /// <param name="candidates"></param>
        /// <param name="target1"></param>
        /// <param name="target2"></param>
        private bool checkOverturn(ref ConfigurationResult result, double[] minLimits, double[] maxLimits, ref List<RobotTarget> candidates, RobotTarget target1, RobotTarget target2)
        {
            // Returns false unless joint index 3 or 5 jumps by more than 100 degrees between the
            // two targets and target1 sits past 90 percent of a limit on such an index. For each
            // flagged index, every candidate is shifted a full turn away from that limit. If any
            // shifted candidate then crosses either limit array at factor 1, all shifts made in
            // this call are undone and false is returned.
            List<int> exceedMaxBan = new List<int>();
            List<int> Tmp = new List<int>();

            if (jointDiff(target1, target2) == false)
            {
                return false;
            }
            // Checks target1 against the array passed as maxLimits at factor 0.9, so a joint is
            // flagged before it reaches the limit. Example: joint 5 at 3.0 rad with a limit entry
            // of 3.14 is flagged, since 3.0 ≥ 2.826. A candidate at 3.0 then drops by 2π to about
            // -3.283.
            if (exceedJointMax(target1, 0.9, maxLimits, out exceedMaxBan))
            {
                foreach (int prob in exceedMaxBan)
                {
                    foreach (RobotTarget robotTarget in candidates)
                    {
                        robotTarget.Joints[prob] -= (float)(2 * System.Math.PI);
                        if (exceedJointMax(robotTarget, 1, maxLimits, out Tmp) || exceedJointMin(robotTarget, 1, minLimits, out Tmp))
                        {
                            // Rollback restores the indexes already processed in exceedMaxBan on
                            // every candidate. It then restores the current index on the
                            // candidates before robotTarget and on robotTarget itself, so all
                            // joints end as they were on entry.
                            foreach (int done in exceedMaxBan.TakeWhile(p => p != prob))
                                foreach (RobotTarget shifted in candidates)
                                    shifted.Joints[done] += (float)(2 * System.Math.PI);
                            foreach (RobotTarget shifted in candidates.TakeWhile(t => !ReferenceEquals(t, robotTarget)))
                                shifted.Joints[prob] += (float)(2 * System.Math.PI);
                            robotTarget.Joints[prob] += (float)(2 * System.Math.PI);
                            return false;
                        }
                    }
                }
            }
            else if (exceedJointMin(target1, 0.9, minLimits, out exceedMaxBan))
            {
                // Mirrors the branch above for joints at or below 0.9 times a limit. Candidates
                // are raised by 2π, and the same rollback applies on failure.
                foreach (int prop in exceedMaxBan)
                {
                    foreach (RobotTarget robotTarget in candidates)
                    {
                        robotTarget.Joints[prop] += (float)(2 * System.Math.PI);
                        if (exceedJointMax(robotTarget, 1, maxLimits, out Tmp) || exceedJointMin(robotTarget, 1, minLimits, out Tmp))
                        {
                            foreach (int done in exceedMaxBan.TakeWhile(p => p != prop))
                                foreach (RobotTarget shifted in candidates)
                                    shifted.Joints[done] -= (float)(2 * System.Math.PI);
                            foreach (RobotTarget shifted in candidates.TakeWhile(t => !ReferenceEquals(t, robotTarget)))
                                shifted.Joints[prop] -= (float)(2 * System.Math.PI);
                            robotTarget.Joints[prop] -= (float)(2 * System.Math.PI);
                            return false;
                        }
                    }
                }
            }
            else
            {
                return false;
            }
            // Once every shift has passed, the whole stored path is re-solved from the first
            // candidate's shifted joints. result is replaced, so the caller sees the new counts.
            double[] jointAtPrev = new double[6] { candidates[0].Joints[0], candidates[0].Joints[1], candidates[0].Joints[2], candidates[0].Joints[3], candidates[0].Joints[4], candidates[0].Joints[5] };
            result = CalculatePath(jointAtPrev);

            return true;
        }

        /// <summary>
        /// Returns false when either target is null, their joint counts differ, or either holds
        /// only zeros. Otherwise it returns true if any of indexes 3, 5, … differs by more than 100
        /// degrees, about 1.745 rad.
        /// </summary>
        private bool jointDiff(RobotTarget target1, RobotTarget target2)
        {
            List<int> result = new List<int>();
            if (target1 == null || target2 == null)
            {
                return false;
            }
            if (target1.Joints.Count() != target2.Joints.Count())
            {
                return false;
            }
            if (target1.Joints.All(item => item.Equals(0f)))
            {
                return false;
            }
            if (target2.Joints.All(item => item.Equals(0f)))
            {
                return false;
            }
            for (int i = 3; i < target1.Joints.Count(); i += 2)
            {
                if (System.Math.Abs(target1.Joints[i] - target2.Joints[i]) > 100 * System.Math.PI / 180)
                {
                    result.Add(i);
                }
            }
            return result.Count > 0;
        }
        //最后一个关节的关节值超关节值最大限值的倍数以上 超限的关节

        private bool exceedJointMax(RobotTarget target, double factor, double[] maxLimit, out List<int> jointNum)
        {
            // Collects indexes 3, 5, … whose value is at or above maxLimit[i] × factor, and
            // returns true when any is found. jointNum is always assigned, and stays empty when
            // nothing qualifies.
            jointNum = new List<int>();
            for (int i = 3; i < target.Joints.Count(); i = i + 2)
            {
                if (target.Joints[i] >= maxLimit[i] * factor)
                {
                    jointNum.Add(i);
                }
            }
            return jointNum.Count > 0;
        }
        //最后一个关节的关节值低于关节值最大限值的倍数以上  超限的关节

        private bool exceedJointMin(RobotTarget target, double factor, double[] minLimit, out List<int> jointNum)
        {
            // Same scan as exceedJointMax with the comparison reversed: at or below minLimit[i] ×
            // factor.
            jointNum = new List<int>();
            for (int i = 3; i < target.Joints.Count(); i = i + 2)
            {
                if (target.Joints[i] <= minLimit[i] * factor)
                {
                    jointNum.Add(i);
                }
            }
            return jointNum.Count > 0;
        }
        #endregion

        #region Simulate
        #region Internal methods
        /// <summary>
        /// 计算虚拟目标点各轴值
        /// </summary>
        private void CalculateSimJoint(RobotTarget target, Matrix4 matSim)
        {
            // Moves the pose back along its own Z axis by SimTolerance, divided by 1000 like the
            // target translations, before solving. SimJoints is written only when IK succeeds in
            // _config. _prevJoints is read but never changed here, so sim solving does not disturb
            // the path sequence.
            matSim.TranslateLocal(0, 0, -ConvertCalculator.SimTolerance / 1000);
            // 计算各关节值
            double[] joints, jointsClose2Prev = null;
            string tmpErrText;
            if (_kin.GetIKSolutionInConfig(matSim, _config, out joints, out tmpErrText) == MotionErrorType.e_NoError)
            {
                // The status returned by GetJointsClose2Prev is not checked; the first six values
                // are copied into SimJoints.
                _kin.GetJointsClose2Prev(joints, _prevJoints, out jointsClose2Prev, out tmpErrText);
                for (int i = 0; i < 6; i++)
                {
                    target.SimJoints[i] = (float)jointsClose2Prev[i];
                }
            }
        }
        #endregion
        /// <summary>
        /// 计算虚拟目标点所有的目标点
        /// </summary>
        /// <param name="targets"></param>
        public void CalculateSimJoints(List<RobotTarget> targets)
        {
            // Each target's sim joints are chosen near the current _prevJoints, which these
            // methods never change.
            foreach(RobotTarget target in targets)
            {
                CalculateSimJoint(target);
            }
        }
        /// <summary>
        /// 计算虚拟目标点各轴值
        /// </summary>
        public void CalculateSimJoint(RobotTarget target)
        {
            Matrix4 matSim;
            // Uses the same frame choice as CalculateSolution: the robot-frame pose when the robot
            // holds the tool, otherwise the active-work-object pose, with translation divided by
            // 1000.
            if (_kin.RobotHoldTool)
            {
                matSim = new Matrix4(target.MatInRobotFrame.Translation / 1000, target.MatInRobotFrame.Quaternion);

            }
            else
            {
                matSim = new Matrix4(target.MatInActiveWobj.Translation / 1000, target.MatInActiveWobj.Quaternion);

            }
            CalculateSimJoint(target, matSim);

        }

        /// <summary>
        /// 计算虚拟目标点
        /// </summary>
        /// <param name="robotPath"></param>
        public void CalculateSimJoints(List<RobotInstructionNode> robotPath)
        {
            // Walks every node's targets, so a circular node supplies both its via and end points.
            foreach (RobotInstructionNode node in robotPath)
            {
                CalculateSimJoints(node.Targets);
            }
        }
        #endregion

        #region 计算单个目标点
        /// <summary>
        /// 计算单个目标点解
        /// </summary>
        public MotionErrorType CalculateSolution(RobotTarget target)
        {
            // With a track present, each used slot's offset is the stored track joint value minus
            // the target's external-axis value at the mapped index. The offset is then mapped
            // through the track and wobj0 frames into TranslationForTrack. Example: a stored 500
            // and a target value of 300 give 200 in that slot.
            if (_trackAxis.x != 9e+09)
            {
                Vector3 posTrack = new Vector3(0, 0, 0);
                for (int i = 0; i < 3; i++)
                {
                    if (_trackAxis[i] != 9e+09)
                    {
                        posTrack[i] = _trackJoints[i] - (double)target.ExAxisValues[(int)_trackAxis[i]];
                    }
                }
                target.TranslationForTrack = posTrack.TransformVector(_exAxisFrame, _wobj0Frame);
            }

            double[] joints, jointsClose2Prev = null;
            MotionErrorType err;
            //目标点转换为Motion目标点格式
            string tmpErrText;
            Matrix4 target_mat;

            // Target translations are divided by 1000 before solving. The robot-frame pose is used
            // when the robot holds the tool, otherwise the pose in the active work object.
            if( _kin.RobotHoldTool )
            {
                 target_mat = new Matrix4(target.MatInRobotFrame.Translation / 1000, target.MatInRobotFrame.Quaternion);
            }
            else
            {
                target_mat = new Matrix4(target.MatInActiveWobj.Translation / 1000, target.MatInActiveWobj.Quaternion);
            }

            err = _kin.GetIKSolutionInConfig(target_mat, _config, out joints, out tmpErrText);
            if( err == MotionErrorType.e_NoError )
            {
                // Its return value replaces the IK result, so the error callers tally comes from
                // this nearest-solution step. The result array carries six joints followed by four
                // configuration values at indexes 6–9. The joints are written to both the target
                // and _prevJoints, making this target the reference for the next.
                err = _kin.GetJointsClose2Prev(joints, _prevJoints, out jointsClose2Prev, out tmpErrText);
                for (int i = 0; i < 6; i++)
                {
                    _prevJoints[i] = target.Joints[i] = (float)jointsClose2Prev[i];
                }
                for (int i = 0; i < 4; i++)
                {
                    target.Config[i] = (short)jointsClose2Prev[i + 6];
                }
            }

            // Sim joints are solved after _prevJoints is updated, so they match this target's own
            // solution. On IK failure, the target's joints and _prevJoints stay unchanged, and the
            // next target is matched to the last solved one.
            CalculateSimJoint(target, target_mat);
            return err;
        }

        public MotionErrorType CalculateSolution(RobotTarget target, RobotTarget prevTarget)
        {
            // Seeds _prevJoints from prevTarget or with zeros, then solves target. Unlike
            // CalculateTarget, it returns the raw error, tallies nothing and sets no ErrorType.
            if (prevTarget == null)
            {
                for (int i = 0; i < 6; i++)
                {
                    _prevJoints[i] = 0.0;
                }
            }
            else
            {
                for (int i = 0; i < 6; i++)
                {
                    _prevJoints[i] = prevTarget.Joints[i];
                }
            }

            return CalculateSolution(target);
        }
        #endregion
        #region Properties and fields
        /// <summary>
        /// 配置参数
        /// </summary>
        private int[] _config = new int[3];

        /// <summary>
        /// 移动机构上一点的轴值信息
        /// </summary>
        private double[] _prevJoints = new double[6];

        /// <summary>
        /// Write-only property. It copies the first six values into the existing array so later
        /// solves start near them, so value must hold at least six entries.
        /// </summary>
        public double[] PrevJoints { set
            {
                for (int i = 0; i < 6; i++)
                {
                    _prevJoints[i] = value[i];
                }
            } }

        #endregion
    }
    #endregion

    #region MachToolDataInfo
    /// <summary>
    /// Tool data with fixed defaults, written out as a RAPID tooldata declaration by ToString.
    /// </summary>
    public class MachToolDataInfo
    {     
        public string Name;                 // Tool中文名称
        public bool RobotHold;              // 机器人是否持有工具
        public Vector3 ToolFramePos;        // 工具TCP位置
        public Quaternion ToolFrameRotate;  // 工具TCP姿态
        public double Mass;                 // 工具负载重量,单位kg
        public Vector3 CenterOfGravity;     // 工具负载重心
        public Quaternion AxesOfMoment;     // 负载轴力矩
        public Vector3 Inertia;             // 负载惯性矩

        public MachToolDataInfo()
        {
            RobotHold = true;                               // 设为true,表示机器人持有工具
            ToolFramePos = new Vector3(70.0, 0.0, 200.0);

            ToolFrameRotate = new Quaternion(0.0, 45.0 * System.Math.PI / 180.0, 0.0);  // 绕Y轴旋旋45度

            Mass = 3.0;                                     // 工具重量为3.0kg
            CenterOfGravity = new Vector3(20.0, 0.0, 70.0); // 重心设为X方向20mm，Z方向70mm
            AxesOfMoment = Quaternion.Identity;             // 惯量主轴定向无旋转
            Inertia = Vector3.ZeroVector;                   // 惯量为0
        }

        public override string ToString()
        {
            // Writes the robot-hold flag in upper case, then the TCP frame, then the load as mass,
            // centre of gravity, moment axes and three inertia values. Numbers use en-US
            // formatting, so the decimal separator stays a dot on any system locale. A null Name
            // concatenates as empty text.
            var sRet = "PERS tooldata " + Name + " := " +
                "[" +
                RobotHold.ToString().ToUpper() + "," +
                "[" + ExportHelper.GetStringFromVector3(ToolFramePos) + "," + ExportHelper.GetStringFromQuaternion(ToolFrameRotate) + "]," +
                "[" +
                    Mass.ToString(new System.Globalization.CultureInfo("en-US")) + "," +
                    ExportHelper.GetStringFromVector3(CenterOfGravity) + "," +
                    ExportHelper.GetStringFromQuaternion(AxesOfMoment) + "," +
                    Inertia.x.ToString(new System.Globalization.CultureInfo("en-US")) + "," +
                    Inertia.y.ToString(new System.Globalization.CultureInfo("en-US")) + "," +
                    Inertia.z.ToString(new System.Globalization.CultureInfo("en-US")) +
                "]" +
                "]";

            return sRet;
        }
    }
    #endregion

    #region WorkObjectInfo
    /// <summary>
    /// Work object data with fixed defaults, written out as a RAPID wobjdata declaration by
    /// ToString.
    /// </summary>
    public class WorkObjectInfo
    {
        public string Name;
        public bool RobotHold;
        public bool UserFrameProgrammed;
        public string MechanicalUnit;
        public Vector3 UserFramePos;
        public Quaternion UserFrameRotate;
        public Vector3 ObjectFramePos;
        public Quaternion ObjectFrameRotate;

        public WorkObjectInfo()
        {
            RobotHold = false;                                   // 工件持有时,设false
            UserFrameProgrammed = true;                          // 用户坐标系是否针对机械装置进行编程
            MechanicalUnit = string.Empty;                       // 机械装置名称。

            UserFramePos = new Vector3(600.0, 0.0, 100.0);
            UserFrameRotate = Quaternion.Identity;               // 姿态>无旋转

            ObjectFramePos = Vector3.ZeroVector;
            ObjectFrameRotate = Quaternion.Identity;             // 工件坐标系相对于用户坐标系的姿态>无旋转
        }

        public override string ToString()
        {
            // Writes both flags in upper case, then the mechanical unit name in double quotes (an
            // empty name gives ""), then the user frame and object frame, each as position plus
            // orientation.
            var sRet = "PERS wobjdata " + Name + " := " +
                "[" +
                RobotHold.ToString().ToUpper() + "," +
                UserFrameProgrammed.ToString().ToUpper() + "," +
                "\"" + this.MechanicalUnit + "\"," +
                "[" + ExportHelper.GetStringFromVector3(UserFramePos) + "," + ExportHelper.GetStringFromQuaternion(UserFrameRotate) + "]," +
                "[" + ExportHelper.GetStringFromVector3(ObjectFramePos) + "," + ExportHelper.GetStringFromQuaternion(ObjectFrameRotate) + "]" +
                "]";

            return sRet;
        }
    }
    #endregion
}

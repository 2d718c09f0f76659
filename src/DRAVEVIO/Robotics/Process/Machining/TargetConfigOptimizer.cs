/*
 * Scans the Z angle of a target config setting in 5° steps and measures, for each angle, how
 * reachable a set of paths would be. The constructor copies the path groups, keeping every step-th
 * target when there are many, and copies the per-operation config settings. CalculateData then,
 * per angle, writes the angle into the copied settings, converts all sampled paths to robot
 * instructions and records reachability and config counts. ConvertFirstSample is a one-target
 * conversion with a given setting.
 */
using System;
using System.Collections.Generic;
using DRAVEVIO.Robotics.Process.Motion;

namespace DRAVEVIO.Robotics.Process.Machining
{
    public class TargetConfigOptimizer
    {
        /// <summary>
        /// Used when the constructor gets sample_size 0.
        /// </summary>
        public const int DEFAULT_SAMPLE_SIZE = 1000;
        /// <summary>
        /// step of rotation in degree.
        /// </summary>
        public const int STEP_ROTATION_DEGREE = 5;

        private List<ProgramGroupData> _sampleList;
        private List<PathConvertSettings> _settingsList;
        private PathGroupType _type;
        /// <summary>
        /// Fraction of all targets kept in the sample; 1 when everything was copied.
        /// </summary>
        double _samplePercentage;

        /// <summary>
        /// settingsList must parallel pathGroupDataList: one entry per group with one child per
        /// operation, in the same order, since conversion pairs them by position.
        /// </summary>
        public TargetConfigOptimizer(List<ProgramGroupData> pathGroupDataList, List<PathConvertSettings> settingsList,
            PathGroupType type, int sample_size)
        {
            _samplePercentage = _createSampleList(pathGroupDataList, sample_size);
            _clonePathConvertSettings(settingsList);
            _type = type;
        }

        public double SamplePercentage
        {
            get
            {
                return _samplePercentage;
            }
        }

        /// <summary>
        /// Totals PointCount over the groups and takes every step-th target of each operation, step
        /// = total / sample_size in integer division. Example: 5000 points and size 1000 give step
        /// 5, so a 12-target operation keeps targets 0, 5 and 10. A negative size, a step of 0 or 1
        /// (also when there are no points) or the global large-joint-change flag copies every
        /// target and returns 1.
        /// </summary>
        private double _createSampleList(List<ProgramGroupData> pathGroupDataList, int sample_size)
        {
            int totalCount = 0, step = 1;
            foreach (ProgramGroupData item in pathGroupDataList)
            {
                totalCount += item.PointCount;
            }

            if (sample_size == 0)
            {
                sample_size = DEFAULT_SAMPLE_SIZE;
            }
            step = totalCount / sample_size;            

            _sampleList = new List<ProgramGroupData>();

            if (sample_size < 0 || step <= 1 || RobotTarget.ConsiderLargeJointChangeAsUnreachability)
            {
                foreach (ProgramGroupData item in pathGroupDataList)
                {
                    ProgramGroupData cloneProgramGroup = new ProgramGroupData();
                    foreach (OperationData od in item.OperationDataList)
                    {
                        OperationData cloneOpData = new OperationData();
                        foreach (TargetInfo ti in od.ToolPath)
                        {
                            cloneOpData.ToolPath.Add(ti.Clone());
                        }
                        cloneProgramGroup.OperationDataList.Add(cloneOpData);
                    }
                    _sampleList.Add(cloneProgramGroup);
                }

                // The full copy keeps each target's motion type; only the sampled branch below
                // forces Linear.
                return 1;
            }   
            int sampleCount = 0;
            foreach (ProgramGroupData item in pathGroupDataList)
            {
                ProgramGroupData cloneProgramGroup = new ProgramGroupData();
                foreach (OperationData od in item.OperationDataList)
                {
                    OperationData cloneOpData = new OperationData();
                    for (int i = 0; i < od.ToolPath.Count; i += step)
                    {
                        TargetInfo ti = od.ToolPath[i].Clone();
                        // force to linear to avoid singnularity...
                        ti.Type = e_MotionType.Linear; 
                        cloneOpData.ToolPath.Add(ti);
                        sampleCount++;
                    }
                    cloneProgramGroup.OperationDataList.Add(cloneOpData);
                }
                _sampleList.Add(cloneProgramGroup);
            }

            // The ratio can differ from 1/step because each operation's sampling restarts at index
            // 0; the 12-target example keeps 3, not 2.4.
            return (double)sampleCount / (double)totalCount;
        }

        /// <summary>
        /// Copies nested per-operation settings and config, since UpdateTargetConfigSettings
        /// overwrites them per angle. _robotConfigSettings and ToolData are shared as they stand.
        /// </summary>
        private void _clonePathConvertSettings(List<PathConvertSettings> settingsList)
        {
            _settingsList = new List<PathConvertSettings>();

            foreach (PathConvertSettings item in settingsList)
            {
                PathConvertSettings psClone = new PathConvertSettings();
                _settingsList.Add(psClone);
               
                psClone._targetConfigSettings = new TargetConfigSetting(item._targetConfigSettings);
                psClone._targetConfigSettings.Config = new RobotConfig(item._targetConfigSettings.Config);
                psClone._robotConfigSettings = item._robotConfigSettings;
                psClone.ToolData = item.ToolData;
                foreach (PathConvertSettings cs in item._childs)
                {
                    PathConvertSettings csClone = new PathConvertSettings();
                    psClone._childs.Add(csClone);

                    csClone._targetConfigSettings = new TargetConfigSetting(cs._targetConfigSettings);
                    csClone._targetConfigSettings.Config = new RobotConfig(cs._targetConfigSettings.Config);
                    csClone._robotConfigSettings = cs._robotConfigSettings;
                    csClone.ToolData = cs.ToolData;
                }
               
            }
        }

        /// <summary>
        /// Writes tcSetting into the copied operation settings: with Operation every operation,
        /// with ProgramGroup only operations whose Inherit is set, with any other type none. Each
        /// operation's own Inherit flag is restored after CopyFrom.
        /// </summary>
        private void UpdateTargetConfigSettings(TargetConfigSetting tcSetting)
        {           
            foreach (PathConvertSettings pathGroupItem in _settingsList)
            {
                bool bUpdatePgSolution = false;
                if((_type == PathGroupType.Operation && pathGroupItem._targetConfigSettings.Inherit ) || _type == PathGroupType.ProgramGroup)
                {
                    bUpdatePgSolution = true;
                }

                foreach (PathConvertSettings opItem in pathGroupItem._childs)
                {
                    // only depend on operation settings.
                    if((bUpdatePgSolution && opItem._targetConfigSettings.Inherit) || _type == PathGroupType.Operation)
                    {
                        bool bInherit = opItem._targetConfigSettings.Inherit;
                        opItem._targetConfigSettings.CopyFrom(tcSetting);
                        opItem._targetConfigSettings.Inherit = bInherit;
                    }                                                   
                }
            }
        }

        /// <summary>
        /// Converts just the first sampled target with tcSetting directly, plus the robot settings
        /// and tool data of the first group's first operation; the copied target settings are not
        /// used. Returns null when there is no sample target or conversion yields no node.
        /// </summary>
        public RobotTarget ConvertFirstSample(TargetConfigSetting tcSetting)
        {
            if(_sampleList.Count > 0)
            {
                if(_sampleList[0].OperationDataList.Count > 0)
                {
                    if (_sampleList[0].OperationDataList[0].ToolPath.Count > 0)
                    {
                        // test circle only, 
                        List<TargetInfo> samples = new List<TargetInfo>();
                        samples.Add(_sampleList[0].OperationDataList[0].ToolPath[0]);

                        PathConvertSettings pathSettings = new PathConvertSettings(tcSetting,
                            _settingsList[0]._childs[0]._robotConfigSettings,
                            _settingsList[0]._childs[0].ToolData);

                        List<RobotInstructionNode> robotPath;
                        ConfigurationResult configSummary = new ConfigurationResult();
                        ConvertCalculator.ConvertTargetInfo2RobotPathNode(samples, pathSettings, out robotPath, ref configSummary,
                            null);

                        if (robotPath.Count > 0)
                        {
                            return robotPath[0].Target1;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Group i and operation j of the sample are converted with _settingsList[i]._childs[j].
        /// Only conversions returning 0 add to the summary, but every operation's RobotPath is
        /// replaced. An exception stops the pass and returns what was merged so far.
        /// </summary>
        private ConfigurationResult ConvertSample()
        {
            ConfigurationResult configSummary = new ConfigurationResult();
            
            try
            {
                // convert handle
                int index = 0;
                foreach (ProgramGroupData pg in _sampleList)
                {
                    PathConvertSettings pathGroupSettings = _settingsList[index++];

                    int opIndex = 0;
                    foreach (OperationData op in pg.OperationDataList)
                    {
                        PathConvertSettings pathOpSettings = pathGroupSettings._childs[opIndex++];

                        ConfigurationResult configRet = new ConfigurationResult();
                        List<RobotInstructionNode> robotPath = new List<RobotInstructionNode>();
                        if (ConvertCalculator.ConvertTargetInfo2RobotPathNode(op.ToolPath, pathOpSettings, out robotPath,
                            ref configRet, null) == 0)
                        {
                            configSummary.Merge(configRet);
                        }

                        op.RobotPath = robotPath;
                    }
                }               
            }
            catch (Exception)
            {
            }
            
            return configSummary;
        }

        /// <summary>
        /// Fills 145 slots (360/5 = 72 per sweep): data[k] for k &lt; 72 holds angle 5k°, and
        /// data[72 + i] holds 5(i − 72)°, so slot 72 is −360° and slot 144 is 0°. Each slot is the
        /// sample's reachability and validCount its HasConfig count; with no samples all stay 0.
        /// tcSetting is changed and its AngleZ ends at 0.
        /// </summary>
        public void CalculateData(TargetConfigSetting tcSetting, out double[] data, out int[] validCount)
        {
            const int t_num = 360 / STEP_ROTATION_DEGREE;

            data = new double[2 * t_num + 1];
            validCount = new int[2 * t_num + 1];

            for(int i = 0; i< 2*t_num; i++)
            {
                data[i] = 0;
                validCount[i] = 0;
            }

            // 0 ~ (t_num - 1)
            if(_sampleList.Count > 0)
            {
                for (int i = 0; i < t_num; i++)
                {
                    // pre-default setting 
                    tcSetting.AxisSettings.AngleZ = i * STEP_ROTATION_DEGREE;

                    // update sample config settings and convert.
                    UpdateTargetConfigSettings(tcSetting);

                    ConfigurationResult configRet = ConvertSample();

                    bool bJointMove = false;

                    // refine for call default point acq.
                    if(_sampleList[0].OperationDataList.Count > 0)
                    {
                        // A first sample target with error type UserJoints makes the reachability
                        // count it as a joint move.
                        if (_sampleList[0].OperationDataList[0].RobotTargets.Count > 0)
                        {
                            if (_sampleList[0].OperationDataList[0].RobotTargets[0].ErrorType == MotionErrorType.UserJoints)
                            {
                                bJointMove = true;
                            }
                        }
                    }
                    
                    // Reachability comes from the summary merged over all sampled operations, not
                    // just the first.
                    data[i] = configRet.Reachability(bJointMove);
                    validCount[i] = configRet.HasConfig;
                }

                // negative part.          
                for (int i = 0; i < t_num+1; i++)
                {
                    // pre-default setting 
                    tcSetting.AxisSettings.AngleZ = (i - t_num) * STEP_ROTATION_DEGREE;

                    // update sample config settings and convert.
                    UpdateTargetConfigSettings(tcSetting);

                    ConfigurationResult configRet = ConvertSample();

                    bool bJointMove = false;

                    // refine for call default point acq.
                    if (_sampleList[0].OperationDataList.Count > 0)
                    {
                        if (_sampleList[0].OperationDataList[0].RobotTargets.Count > 0)
                        {
                            if (_sampleList[0].OperationDataList[0].RobotTargets[0].ErrorType == MotionErrorType.UserJoints)
                            {
                                bJointMove = true;
                            }
                        }
                    }

                    // The negative sweep runs one step further, so 0° is converted twice, once in
                    // each half.
                    data[t_num + i] = configRet.Reachability(bJointMove);
                    validCount[t_num + i] = configRet.HasConfig;
                }
            }
        }
    }
}

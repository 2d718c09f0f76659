/*
 * Bundles target-selection settings, station settings, tool data and child settings for path
 * conversion. The tool is not serialized. When none is set, ToolData returns the current task's
 * active tool on every read, so an unset tool follows whichever tool is active.
 */
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// 〈转换参数封装对象〉
    /// </summary>
    [Serializable]
    public class PathConvertSettings
    {
        /// <summary>
        /// 目标点选择配置信息
        /// </summary>
        public TargetConfigSetting _targetConfigSettings;

        /// <summary>
        /// 使用的机器人信息对象
        /// </summary>
        public StationSetting _robotConfigSettings;

        /// <summary>
        /// NonSerialized and XmlIgnore keep the tool out of both binary and XML serialization, so
        /// after loading _toolData is null and the fallback applies.
        /// </summary>
        [NonSerialized]
        private RsToolData _toolData;

        /// <summary>
        /// 工具数据
        /// </summary>
        [XmlIgnore]
        public RsToolData ToolData
        {
            get => _toolData != null ? _toolData : StationEntity.GetCurrentTask().ActiveTool;
            set => _toolData = value;
        }

        /// <summary>
        /// 子设置，比如在operation的class中有对program的专有设置，在programGroup添加时，会克隆programGroup混合的设置
        /// </summary>
        public List<PathConvertSettings> _childs = new List<PathConvertSettings>();

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="targetConfigSettings"></param>
        /// <param name="robotConfigSettings"></param>
        /// <param name="tool"></param>
        public PathConvertSettings(TargetConfigSetting targetConfigSettings, StationSetting robotConfigSettings, RsToolData tool)
        {
            this._targetConfigSettings = targetConfigSettings;
            this._robotConfigSettings = robotConfigSettings;
            this._toolData = tool;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public PathConvertSettings()
        {
            // XmlSerializer goes through this constructor. It creates empty sub-settings and
            // leaves the tool unset.
            this._targetConfigSettings = new TargetConfigSetting();
            this._robotConfigSettings = new StationSetting();
        }

    }
}

/*
 * Opens a tabbed target-configuration panel for a CAM workobject, geometry group or single
 * operation. ShowTargetConfig checks that a station is open, gathers operation data and
 * path-conversion settings per group through GetProgramGroupData, and flattens the groups' tool
 * paths with GetToolPath. It hands all of this to a TargetConfigOptimizer and a UCTargetConfig
 * panel. The panel is registered under the caller's tag and docked beside a creation window found
 * by a fixed id. Its close button hides that window by tag and unhooks the handler.
 */
namespace DRAVEVIO.Robotics.AppFx
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using DRAVEVIO.Robotics.MachiningApplication;
    using DRAVEVIO.Robotics.Process.Machining;
    using DRAVEVIO.Robotics.RobotStudio.Environment;
    using DRAVEVIO.Robotics.Process.UIControls;

    public class TargetConfigBridge
    {
        /// <summary>
        /// Builds one group from the geometry group's direct children only, adding operation data
        /// and convert setting together so their indices line up. Non-operation children are
        /// skipped, and a group with no operations yields empty containers.
        /// </summary>
        private static void GetProgramGroupData(GeometryGroup geo, out ProgramGroupData pgData, out PathConvertSettings pcs)
        {
            pgData = new ProgramGroupData();
            pcs = new PathConvertSettings();
            foreach (CAMObject chld in geo.Children)
            {
                if (chld is CAMOperation)
                {
                    CAMOperation gc = (chld as CAMOperation);
                    pgData.OperationDataList.Add(gc.GetOperationData());
                    pcs._childs.Add(gc.GetPathConvertSetting());
                }
            }
        }

        /// <summary>
        /// Concatenates the groups' tool paths in list order; groups with 3 and 2 targets give 5
        /// targets, the first group's first. An empty list gives an empty path.
        /// </summary>
        private static List<TargetInfo> GetToolPath(List<ProgramGroupData> pgDataList)
        {
            List<TargetInfo> toolPath = new List<TargetInfo>();
            foreach (ProgramGroupData pgData in pgDataList)
            {
                toolPath.AddRange(pgData.ToolPath);
            }
            return toolPath;
        }

        public static void ShowTargetConfig(string tag,
            TargetConfigSetting targetConfig,
            TargetConfigSetting parentConfig,
            bool hideRobotConfig,
            SaveSettings OnSave,
            PathGroupType type,
            CAMObject camObj)
        {
          
            // Without an open station nothing is built or shown; the user gets a message instead.
            if (!StationEntity.CheckStation())
            {
                MessageBox.Show("Please open station first!");
                return;
            }
            TargetConfigOptimizer wobjOptimizer;
            UCTargetConfig tabpage = null;
            List<ProgramGroupData> pgDataList = new List<ProgramGroupData>();
            List<PathConvertSettings> pcsList = new List<PathConvertSettings>();
            ToolWindow twTgt = null;

            // Each case fills pgDataList and pcsList with index-aligned entries and picks the
            // window to dock beside. Any other type leaves both lists empty and twTgt null.
            switch (type)
            {
                case PathGroupType.Workobject:
                    CAMWorkobject workObj = (camObj as CAMWorkobject);
                    // Only GeometryGroup children count, so a workobject with two groups yields
                    // two entries in each list.
                    foreach (CAMObject obj in workObj.Children)
                    {
                        if (obj is GeometryGroup)
                        {
                            ProgramGroupData pgData; 
                            PathConvertSettings pcs;
                            GetProgramGroupData(obj as GeometryGroup, out pgData, out pcs);
                            pgDataList.Add(pgData);
                            pcsList.Add(pcs);
                        }
                    }
                    twTgt = ToolWindowManager.SearchToolWindow("BtnCreateWobj");
                    break;
                case PathGroupType.Geometry:
                    GeometryGroup geom = (camObj as GeometryGroup);
                    ProgramGroupData pgDataGeom;
                    PathConvertSettings pcsGeom;
                    GetProgramGroupData(geom, out pgDataGeom, out pcsGeom);
                    pgDataList.Add(pgDataGeom);
                    pcsList.Add(pcsGeom);
                    twTgt = ToolWindowManager.SearchToolWindow("BtnCreateGeom");
                    break;
                // A single operation is wrapped in a one-entry group so the optimizer receives the
                // same list shape as the other cases.
                case PathGroupType.Operation:
                    CAMOperation camopr = (camObj as CAMOperation);
                    OperationData oprData = camopr.GetOperationData();
                    ProgramGroupData pgDataOpr = new ProgramGroupData();
                    pgDataOpr.OperationDataList.Add(oprData);
                    pgDataList.Add(pgDataOpr);
                    PathConvertSettings pcsOpr = new PathConvertSettings();
                    pcsOpr._childs.Add(camopr.GetPathConvertSetting());
                    pcsList.Add(pcsOpr);
                    twTgt = ToolWindowManager.SearchToolWindow("BtnCreateOpr");
                    break;
            }

            List<TargetInfo> toolPath = GetToolPath(pgDataList);

            wobjOptimizer = new TargetConfigOptimizer(pgDataList, pcsList, type, 0);
            // External axes are refreshed from the station settings before the panel is built from
            // this config.
            targetConfig.UpdateExAxis(CAMSetup.Instance.StationSettings.ExAxisList);

            tabpage = new UCTargetConfig(CAMSetup.Instance.StationSettings, targetConfig,
                        parentConfig, hideRobotConfig, toolPath, wobjOptimizer, OnSave); ;

            if (tabpage != null)
            {
                // StrID carries the tag so the close handler can find the window to hide.
                tabpage.StrID = tag;
                tabpage.CloseEvent += new EventHandler(TargetConfigSettings_CloseEvent);
                tabpage.LinearTrackPreviewHeight = 0.0;
            }
            // Any window already using this tag is removed so the new panel replaces it.
            if (ToolWindowManager.SearchToolWindow(tag) != null)
            {
                ToolWindowManager.Remove(tag);
            }
            // Falls back to the add-in's own window when no creation window was found.
            if (twTgt == null)
            {
                twTgt = ToolWindowManager.SearchToolWindow("ADDIN_MACHINING_PLUS_ID");
            }
            ToolWindowManager.AddTabbed(tag, tag, tabpage, "ADDIN_MACHINING_PLUS_ID", twTgt);
        }

        private static void TargetConfigSettings_CloseEvent(object sender, EventArgs e)
        {
            string tag = String.Empty;
            // The sender must be a Button whose parent's parent is the UCTargetConfig; any other
            // sender or layout leaves tag empty and nothing is hidden.
            if ((sender is Button))
            {
                Button btnClose = (sender as Button);
                UCTargetConfig uct = (btnClose.Parent.Parent as UCTargetConfig);
                if (uct != null)
                {
                    tag = uct.StrID;
                    uct.CloseEvent -= new EventHandler(TargetConfigSettings_CloseEvent);
                }
            }

            if (tag != String.Empty)
            {
                // The window is hidden, not removed; a later ShowTargetConfig with the same tag
                // removes it before adding a fresh panel.
                ToolWindowManager.Hide(tag);                
            }
        }
    }
}

using System;
using System.Windows.Forms;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Process.UIControls;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using AppResources = DRAVEVIO.Robotics.Process.App.Resources;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    /// <summary>
    /// The path optimizer window: a tab for the automatic optimizer (UCTargetOptimize) on the given
    /// object. Its open, close and confirm events are the optimizer's, and it passes the tool
    /// window's show and hide on to it.
    /// </summary>
    public class UCOptimizerTab : UserControl, IToolWindowCtrl
    {
        private TabControl m_tabs;
        private UCTargetOptimize m_automatic;

        public event EventHandler OnOpen;
        public event EventHandler OnClose;
        public event EventHandler OnConfirm;

        public UCOptimizerTab(CAMObject camObj)
        {
            UCTargetOptimize.CAMObj = camObj;
            m_automatic = new UCTargetOptimize() { Dock = DockStyle.Fill };
            m_automatic.OnOpen += (sender, e) => { if (OnOpen != null) OnOpen(this, e); };
            m_automatic.OnClose += (sender, e) => { if (OnClose != null) OnClose(this, e); };
            m_automatic.OnConfirm += (sender, e) => { if (OnConfirm != null) OnConfirm(this, e); };
            TabPage page = new TabPage(AppResources.AutomaticOptimizer);
            page.Controls.Add(m_automatic);
            m_tabs = new TabControl() { Dock = DockStyle.Fill, Name = "m_tabs" };
            m_tabs.TabPages.Add(page);
            Controls.Add(m_tabs);
            Name = "UCOptimizerTab";
            Size = new System.Drawing.Size(m_automatic.Width + 8, m_automatic.Height + 26);
        }

        void IToolWindowCtrl.BeforeShowToolWindow(ToolWindow tw)
        {
            (m_automatic as IToolWindowCtrl).BeforeShowToolWindow(tw);
        }

        void IToolWindowCtrl.AfterHideToolWindow(ToolWindow tw)
        {
            (m_automatic as IToolWindowCtrl).AfterHideToolWindow(tw);
        }
    }
}

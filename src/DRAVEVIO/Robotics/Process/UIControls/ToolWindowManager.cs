/*
 * Creates, finds, shows, hides and removes docked tool windows in the host's UIEnvironment.Windows
 * collection, and treats a window as its own only when its Tag equals FlagCreateBy. Each Add
 * variant first looks up the id with SearchToolWindow. Only when none is found does it build a
 * window through create and dock it. It then sizes the window to the control, makes it visible and
 * activates its tab. create subscribes tw_VisibleChanged, which forwards each visibility change to
 * the hosted control when that control implements IToolWindowCtrl. The id-based methods, RemoveAll
 * and HideAll ignore windows without the tag, while the overloads taking a ToolWindow act on
 * whatever window they are given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Process;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio;

namespace DRAVEVIO.Robotics.Process.UIControls
{
    /// <summary>
    /// Provides a static class for managing tool windows.
    /// </summary>
    public class ToolWindowManager
    {
        /// <summary>
        /// Marker stored in the Tag of every window built by create; the comparison is by string
        /// equality, so any window whose Tag holds the same text counts as managed here.
        /// </summary>
        private static String FlagCreateBy = "Create By DRAVEVIO.Robotics.Process.UIControls.ToolWindowManager";
        #region methods for adding Tool window
        #region Add Add
        /// <summary>
        /// Docks a new window with AddDockedOrTabbed. A managed window that already has this id is
        /// reused as it is, keeping its original control, caption and ribbon tab; ctrl then only
        /// supplies the new PreferredSize.
        /// </summary>
        public static ToolWindow Add(String id, string caption, UserControl ctrl, DockStyle dockstyle, string visibleRibbonTabId)
        {
            ToolWindow fToolWindow = SearchToolWindow(id);
            if (null == fToolWindow)
            {
                fToolWindow = create(id, caption, ctrl, visibleRibbonTabId);
                UIEnvironment.Windows.AddDockedOrTabbed(fToolWindow, dockstyle);
            }
            fToolWindow.PreferredSize = ctrl.Size;
            fToolWindow.Visible = true;
            fToolWindow.ActiveTab = true;
            return fToolWindow;
        }
        #endregion

        #region Add AddDocked
        /// <summary>
        /// Works like Add, but a new window is docked relative to refToolWindow on the dockstyle
        /// side.
        /// </summary>
        public static ToolWindow AddDocked(String id, string caption, UserControl ctrl, DockStyle dockstyle, string visibleRibbonTabId, ToolWindow refToolWindow)
        {
            ToolWindow fToolWindow = SearchToolWindow(id);
            if (null == fToolWindow)
            {
                fToolWindow = create(id, caption, ctrl, visibleRibbonTabId);
                UIEnvironment.Windows.AddDocked(fToolWindow, dockstyle, refToolWindow);
            }
            fToolWindow.PreferredSize = ctrl.Size;
            fToolWindow.Visible = true;
            fToolWindow.ActiveTab = true;
            return fToolWindow;
        }
        #endregion

        #region Add AddTabbed
        /// <summary>
        /// Works like Add, but a new window joins refToolWindow as a tab, so no dock style is
        /// taken.
        /// </summary>
        public static ToolWindow AddTabbed(String id, string caption, UserControl ctrl, string visibleRibbonTabId, ToolWindow refToolWindow)
        {
            ToolWindow fToolWindow = SearchToolWindow(id);
            if (null == fToolWindow)
            {
                fToolWindow = create(id, caption, ctrl, visibleRibbonTabId);
                UIEnvironment.Windows.AddTabbed(fToolWindow, refToolWindow);
            }
            fToolWindow.PreferredSize = ctrl.Size;
            fToolWindow.Visible = true;
            fToolWindow.ActiveTab = true;
            return fToolWindow;
        }
        #endregion

        /// <summary>
        /// Builds a hidden window tagged as managed. The VisibleChanged handler is subscribed after
        /// Visible is set to false, so the Visible = true in the Add methods is the first change
        /// that can reach the hosted control.
        /// </summary>
        private static ToolWindow create(String id, string caption, UserControl ctrl, string visibleRibbonTabId)
        {
            ToolWindow fToolWindow = new ToolWindow(id);
            fToolWindow.Caption = caption;
            fToolWindow.Control = ctrl;
            fToolWindow.Tag = ToolWindowManager.FlagCreateBy;
            fToolWindow.PreferredSize = ctrl.Size;
            fToolWindow.Visible = false;
            // The window is shown only on the ribbon tab whose Id equals visibleRibbonTabId; with
            // a null or unmatched id it is hidden on every tab.
            foreach (RibbonTab rt in UIEnvironment.RibbonTabs)
            {
                fToolWindow.SetTabVisibility(rt.Id, (rt.Id == visibleRibbonTabId));
            }
            fToolWindow.VisibleChanged += new EventHandler(tw_VisibleChanged);
            return fToolWindow;
        }

        /// <summary>
        /// 
        /// remove a tool window instance from the main frame.
        /// </summary>
        /// <param name="id">the id identifies the windonw</param>
        public static void Remove(String id)
        {
            ToolWindow fToolWindow = SearchToolWindow(id);
            if (null != fToolWindow)
            {
                UIEnvironment.Windows.Remove(fToolWindow);
                // Dispose comes after removal from the collection; the disposed window is no
                // longer found, so a later Add with this id builds a new one.
                fToolWindow.Dispose();
                fToolWindow = null;
            }
        }
        /// <summary>
        /// 
        /// remove a tool window instance from the main frame.
        /// </summary>
        /// <param name="tw">The tool window instance</param>
        public static void Remove(ToolWindow tw)
        {
            // There is no tag check here: any non-null window passed in is removed and disposed.
            if (null != tw)
            {
                UIEnvironment.Windows.Remove(tw);
                tw.Dispose();
                tw = null;
            }
        }
        /// <summary>
        /// Remove all the tool windows.
        /// </summary>
        public static void RemoveAll()
        {

            // Walks backwards so that removing the current window does not shift the indices still
            // to be visited; the bounds check skips an index if the collection has shrunk by more
            // than one during the loop.
            for (int windowIndex = UIEnvironment.Windows.Count - 1; windowIndex >= 0; windowIndex--)
            {
                if (windowIndex >= UIEnvironment.Windows.Count) continue;

                Window w = UIEnvironment.Windows[windowIndex];

                // Windows of other types, or without the marker Tag, are left alone.
                if (!(w is ToolWindow) || ToolWindowManager.FlagCreateBy != (String)(w.Tag))
                {
                    continue;
                }

                UIEnvironment.Windows.Remove(w);
                w.Dispose();
            }
        }
        #endregion
        #region methods for hiding Tool window
        /// <summary>
        /// Hide the tool window instance .
        /// </summary>
        /// <param name="id">the id identifies the window</param>
        public static void Hide(String id)
        {
            ToolWindow fToolWindow = SearchToolWindow(id);
            if (null != fToolWindow)
            {
                fToolWindow.Visible = false;
            }
        }
        /// <summary>
        /// Hide the tool window instance.
        /// </summary>
        /// <param name="tw">the tool window instance.</param>
        public static void Hide(ToolWindow tw)
        {
            if (null != tw)
            {
                tw.Visible = false;
            }
        }
        /// <summary>
        /// Hide all the tool windows.
        /// </summary>
        public static void HideAll()
        {
            // Uses the same traversal and filter as RemoveAll, but the windows stay registered, so
            // a later Add with their id reuses and shows them.
            for (int windowIndex = UIEnvironment.Windows.Count - 1; windowIndex >= 0; windowIndex--)
            {
                if (windowIndex >= UIEnvironment.Windows.Count) continue;

                Window w = UIEnvironment.Windows[windowIndex];

                if (!(w is ToolWindow) || ToolWindowManager.FlagCreateBy != (String)(w.Tag))
                {
                    continue;
                }

                w.Visible = false;
            }
        }
        #endregion
        #region methods for managing Tool window
        /// <summary>
        /// sender is the ToolWindow that create subscribed. Controls that do not implement
        /// IToolWindowCtrl get no callback. Visible true calls BeforeShowToolWindow and false calls
        /// AfterHideToolWindow.
        /// </summary>
        private static void tw_VisibleChanged(object sender, EventArgs e)
        {
            ToolWindow this_tw = sender as ToolWindow;
            if (this_tw.Control is IToolWindowCtrl)
            {
                IToolWindowCtrl tempCtrl = this_tw.Control as IToolWindowCtrl;
                if (this_tw.Visible == true)
                {
                    tempCtrl.BeforeShowToolWindow(this_tw);
                }
                else
                {
                    tempCtrl.AfterHideToolWindow(this_tw);
                }
            }
        }
        /// <summary>
        /// Search the tool window instance according to id.
        /// </summary>
        /// <param name="id">The id identifies the specified tool window.</param>
        /// <returns>If the search is successful, return the tool window instance, else return null.</returns>
        public static ToolWindow SearchToolWindow(String id)
        {
            // Returns the first window that matches both the id and the marker; a window with this
            // id that was not created here is not found, so Add would create a second window with
            // the same id.
            foreach (Window w in UIEnvironment.Windows)
            {
                if (w is ToolWindow && id == (String)(w.Id) && ToolWindowManager.FlagCreateBy == (String)(w.Tag))
                {
                    return w as ToolWindow;
                }
            }
            return null;
        }

        /// <summary>
        /// Show tool window isntance .
        /// </summary>
        /// <param name="id">The id identifies the tool window isntance.</param>
        /// <param name="visible">If true,then show,else hide.</param>
        public static void Show(String id, bool visible)
        {
            // Does nothing when no managed window has this id.
            ToolWindow fToolWindow = SearchToolWindow(id);
            if (null != fToolWindow)
            {
                fToolWindow.Visible = visible;
            }
        }
        /// <summary>
        /// Show tool window isntance .
        /// </summary>
        /// <param name="tw">The tool window instance.</param>
        /// <param name="visible"> If true,then show,else hide.</param>
        public static void Show(ToolWindow tw, bool visible)
        {
            // Like Remove(ToolWindow), this overload works on any non-null window, whether managed
            // or not.
            if (null != tw)
            {
                tw.Visible = visible;
            }
        }
        #endregion
    }
}

/*
 * Keeps a fixed map from control names to tooltip texts, built once from resource strings, and
 * attaches balloon tooltips to controls by looking up their Name in that map. Each text is wrapped
 * by FormatR before it is stored. Text that contains any character in 0x4E00–0x9FBB is cut into
 * 19-character lines. Other text is cut into 39-character lines, with a hyphen where a cut falls
 * inside a word. The runtime runs the static constructor before the first call to AttachToolTip,
 * so the map is always filled by then; SetLayot only restyles a ToolTip the caller supplies.
 */
using DRAVEVIO.Robotics.Process;
using DRAVEVIO.Robotics.Process.App;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Process.UIControls
{
    /// <summary>
    /// Provide a global and static way to handle toolTip effectively.
    /// </summary>
    public static class ToolTipManager
    {
        #region Static dictionary for control and related toolTip

        /// <summary>
        /// Keys are control Name values and values are texts that are already wrapped;
        /// Dictionary.Add throws on a duplicate key, so each key may be added only once.
        /// </summary>
        private static Dictionary<string, string> dic { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// initializes a new instance of the <see cref="ToolTipManager"/> class.
        /// Initializes settings on toolTip
        /// </summary>
        static ToolTipManager()
        {
            string warningPleaseOpenStationMsg = Resources.TXT_WARNING_PLEASE_OPEN_STATION_FIRST;
            if (dic == null || dic.Count == 0)
            {
                dic = new Dictionary<string, string>();
                #region Event Tip
                dic.Add("label_Lib_EventName", FormatR(Resources.ToolTipEventName));
                dic.Add("label_Lib_Description", FormatR(Resources.ToolTipEventDes));
                dic.Add("label_Template_Template", FormatR(Resources.ToolTipEventTemplate));
                dic.Add("label_Template_Arguments", FormatR(Resources.ToolTipEventTemplateArgus));

                dic.Add("pictureBox_RAPIDTip", FormatR(Resources.ToolTipRAPIDToken));

                // Several buttons share one text, such as the pre and post Move Up buttons, but
                // every key must stay distinct.
                dic.Add("button_Cur_PreMoveUp", FormatR(Resources.MoveUp));
                dic.Add("button_Cur_PostMoveUp", FormatR(Resources.MoveUp));

                dic.Add("button_Cur_PreMoveDown", FormatR(Resources.MoveDown));
                dic.Add("button_Cur_PostMoveDown", FormatR(Resources.MoveDown));

                dic.Add("button_Cur_PreEdit", FormatR(Resources.Edit));
                dic.Add("button_Cur_PostEdit", FormatR(Resources.Edit));

                dic.Add("button_Cur_PreDel", FormatR(Resources.Delete));
                dic.Add("button_Cur_PostDel", FormatR(Resources.Delete));

                dic.Add("pictureBox_PreEventList", FormatR(Resources.ToolTipCurrentPre));
                dic.Add("pictureBox_PostEventList", FormatR(Resources.ToolTipCurrentPost));

                #endregion

                #region Reference Tip
                dic.Add("referJoint_groupBox", FormatR(Resources.ReferJoint));
                #endregion
            }
        }

        #region Format
        /// <summary>
        /// Inserts CRLF breaks into res and returns the result; res must not be null, since
        /// IsChineses enumerates it.
        /// </summary>
        private static string FormatR(string res)
        {
            StringBuilder strBuild;
            if (IsChineses(res))
            {
                strBuild = new StringBuilder();
                // A line is emitted only while more than 20 characters remain, 19 at a time: a
                // 45-character text becomes lines of 19, 19 and 7, while a 20-character text stays
                // on one line.
                while (res.Length > 20)
                {
                    strBuild.Append(res.Substring(0, 19));
                    strBuild.Append("\r\n");
                    res = res.Substring(19);
                }
                strBuild.Append(res);
                return strBuild.ToString();
            }
            else
            {
                strBuild = new StringBuilder();
                // Uses 39-character chunks for text over 40 characters. If the character at index
                // 39 is a space, the break replaces it and the space is dropped. Otherwise a
                // hyphen is appended and that character starts the next line. For example, a
                // 50-character text with a letter at index 39 gives 39 characters plus a hyphen,
                // then 11 characters.
                while (res.Length > 40)
                {
                    strBuild.Append(res.Substring(0, 39));
                    if (res[39].Equals(' '))
                    {
                        strBuild.Append("\r\n");
                        res = res.Substring(40);
                    }
                    else
                    {
                        strBuild.Append("-\r\n");
                        res = res.Substring(39);
                    }
                }
                strBuild.Append(res);
                return strBuild.ToString();
            }
        }
        /// <summary>
        /// Returns true at the first character inside the range, so one such character in otherwise
        /// Latin text switches the whole string to 19-character wrapping.
        /// </summary>
        private static bool IsChineses(string res)
        {
            foreach (var c in res)
            {
                if (c >= 0x4e00 && c <= 0x9fbb)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
        #endregion

        #region Methods for Attaching control QuickTips
        /// <summary>
        /// Attach toolTip to control with specified name.
        /// </summary>
        /// <param name="control">a observable windows control.</param>
        public static void AttachToolTip(Control control)
        {
            // A new ToolTip is created on each call, so attaching twice to one control creates two
            // components; the style fixed here can be changed afterwards with SetLayot.
            ToolTip tip = new ToolTip();
            tip.IsBalloon = true;
            tip.ToolTipIcon = ToolTipIcon.None;
            tip.BackColor = System.Drawing.Color.Gray;
            tip.ReshowDelay = 1;
            string controlName = control.Name;
            // The indexer throws KeyNotFoundException when the control's Name is not one of the
            // keys registered in the static constructor, so only those controls can be attached.
            string toolTipName = dic[controlName];
            tip.SetToolTip(control, toolTipName);
        }
        /// <summary>
        /// Set related layouts on toolTip.
        /// </summary>
        /// <param name="Backcolor">Backgound color of toolTip.</param>
        /// <param name="ForeColor">Foreground color of toolTip.</param>
        /// <param name="icon">Related type of toolTip icons</param>
        /// <param name="toolTip">a quickTip object.</param>
        public static void SetLayot(System.Drawing.Color Backcolor, System.Drawing.Color ForeColor, ToolTipIcon icon, ToolTip toolTip)
        {
            // Sets only the colors and the icon; it neither reads the map nor attaches the tooltip
            // to any control.
            toolTip.BackColor = Backcolor;
            toolTip.ForeColor = ForeColor;
            toolTip.ToolTipIcon = icon;
        }
        #endregion
    }
}

// Stand-in for the host's ribbon and command bar (DRAVEVIO.Robotics.RobotStudio.Environment):
// tabs, groups, buttons and popups as plain objects; Execute raises a button's command event.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace DRAVEVIO.Robotics.RobotStudio.Environment
{
    public class ExecuteCommandEventArgs : EventArgs
    {
        public string CommandId { get; private set; }

        public ExecuteCommandEventArgs(string commandId) { CommandId = commandId; }

        public string Id { get { return CommandId; } }
    }

    public delegate void ExecuteCommandEventHandler(object sender, ExecuteCommandEventArgs e);

    public enum CommandBarPopupEnableMode
    {
        Enabled,
        AvailableAutoEnabledChildrenAutoDisabled,

        /// <summary>The drop-down opens even when the popup's button is disabled.</summary>
        AlwaysDropDownEnabled,
        Always = AlwaysDropDownEnabled,

        /// <summary>The drop-down follows the popup's button.</summary>
        DefaultEnabled,

        /// <summary>Each child keeps its own state.</summary>
        Multiple
    }

    public enum GalleryTextPosition
    {
        Bottom,
        Right
    }

    public abstract class CommandBarControl
    {
        public string Id { get; private set; }
        public string Caption { get; set; }
        public Image Image { get; set; }
        public Image LargeImage { get; set; }
        public string HelpId { get; set; }
        public string HelpText { get; set; }

        protected CommandBarControl(string id, string caption)
        {
            Id = id;
            Caption = caption;
        }
    }

    public class CommandBarButton : CommandBarControl
    {
        public bool DefaultEnabled { get; set; }

        public event ExecuteCommandEventHandler ExecuteCommand;

        public CommandBarButton(string id) : this(id, id) { }

        public CommandBarButton(string id, string caption) : base(id, caption)
        {
            _buttons[id] = this;
        }

        /// <summary>What the host does when the button is clicked.</summary>
        public void Execute()
        {
            ExecuteCommand?.Invoke(this, new ExecuteCommandEventArgs(Id));
        }

        /// <summary>Whether the user can click the button now.</summary>
        public bool IsEnabled { get { return DefaultEnabled; } }

        private static readonly Dictionary<string, CommandBarButton> _buttons = new Dictionary<string, CommandBarButton>();

        /// <summary>The host's own commands.</summary>
        static CommandBarButton()
        {
            DRAVEVIO.Robotics.RobotStudio.Stations.Forms.SetPositionTool.AddCommand();
        }

        /// <summary>The button made with that id, or null.</summary>
        public static CommandBarButton FromID(string id)
        {
            CommandBarButton button;
            return _buttons.TryGetValue(id, out button) ? button : null;
        }
        /// <summary>The state of a toggle button.</summary>
        public bool DefaultChecked { get; set; }

        public bool IsChecked { get { return DefaultChecked; } }

        public bool Enabled { get; set; } = true;
    }

    public class CommandBarGalleryPopup : CommandBarControl
    {
        private readonly List<CommandBarControl> _gallery = new List<CommandBarControl>();

        public CommandBarButton ClickButton { get; set; }
        public CommandBarPopupEnableMode Enabled { get; set; }
        public GalleryTextPosition GalleryTextPosition { get; set; }
        public IList<CommandBarControl> GalleryControls { get { return _gallery; } }

        public CommandBarGalleryPopup(string id, string caption) : base(id, caption) { }
    }

    public class RibbonGroup
    {
        private readonly List<CommandBarControl> _controls = new List<CommandBarControl>();

        /// <summary>How the control shows when the ribbon is wide, narrower and narrowest: drawing, which the stand-in does not keep.</summary>
        public void SetControlLayout(CommandBarControl control, RibbonControlLayout large, RibbonControlLayout medium, RibbonControlLayout small)
        {
        }

        public string Id { get; private set; }
        public string Caption { get; set; }
        public IList<CommandBarControl> Controls { get { return _controls; } }

        public RibbonGroup(string id, string caption)
        {
            Id = id;
            Caption = caption;
        }
    }

    public class RibbonTab
    {
        private readonly RibbonGroupCollection _groups = new RibbonGroupCollection();

        public string Id { get; private set; }
        public string Caption { get; set; }
        public RibbonGroupCollection Groups { get { return _groups; } }

        public RibbonTab(string id, string caption)
        {
            Id = id;
            Caption = caption;
        }
    }
}

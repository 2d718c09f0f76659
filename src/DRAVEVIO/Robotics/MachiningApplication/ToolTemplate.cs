using System.Collections.Generic;
using System.IO;
using System.Linq;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.MachiningApplication
{
    /// <summary>A cutter kept in the tool library: its kind, shape (mm), use and tool data name.</summary>
    public class ToolTemplate
    {
        public string Name { get; set; }

        public CAMToolTypes Type { get; set; }

        public double HD { get; set; }

        public double HL { get; set; }

        public double TD { get; set; }

        public double TL { get; set; }

        public double CH { get; set; }

        public bool CCW { get; set; }

        public bool SideMachining { get; set; }

        public string RsToolDataName { get; set; }

        /// <summary>The template of a tool.</summary>
        public static ToolTemplate Create(CAMTool tool)
        {
            CAMToolTypes type = CAMToolTypes.None;
            if (tool is TCutter) type = CAMToolTypes.TCutter;
            else if (tool is ChamferCutter) type = CAMToolTypes.ChamferCutter;
            else if (tool is FlameCutter) type = CAMToolTypes.FlameCutter;
            else if (tool is SwallowCutter) type = CAMToolTypes.SwallowCutter;
            else if (tool is BallCutter) type = CAMToolTypes.BallCutter;
            return new ToolTemplate
            {
                Name = tool.Name,
                Type = type,
                HD = tool.HolderDiameter,
                HL = tool.HolderLength,
                TD = tool.TipDiameter,
                TL = tool.Tiplength,
                CH = tool.ContactHValue,
                CCW = tool.CCWDirection,
                SideMachining = tool.SideMachining,
                RsToolDataName = tool.ToolData == null ? null : tool.ToolData.Name
            };
        }

        internal ToolTemplate Clone()
        {
            return (ToolTemplate)MemberwiseClone();
        }

        /// <summary>A tool of the template under parent, on the template's tool data in the active task (tool0 when it has none).</summary>
        internal CAMTool CreateTool(CAMGroup parent)
        {
            CAMTool tool;
            switch (Type)
            {
                case CAMToolTypes.TCutter: tool = new TCutter(parent); break;
                case CAMToolTypes.ChamferCutter: tool = new ChamferCutter(parent); break;
                case CAMToolTypes.FlameCutter: tool = new FlameCutter(parent); break;
                case CAMToolTypes.SwallowCutter: tool = new SwallowCutter(parent); break;
                case CAMToolTypes.BallCutter: tool = new BallCutter(parent); break;
                default: tool = new None(parent); break;
            }
            tool.Name = SyntaxChecker.GetUniqueCAMName(Name);
            tool.ToolData = StationEntity.GetToolData(tool.Task, string.IsNullOrEmpty(RsToolDataName) ? "tool0" : RsToolDataName) ?? tool.ToolData;
            tool.HolderDiameter = HD;
            tool.HolderLength = HL;
            tool.TipDiameter = TD;
            tool.Tiplength = TL;
            tool.ContactHValue = CH;
            tool.CCWDirection = CCW;
            tool.SideMachining = SideMachining;
            return tool;
        }
    }

    /// <summary>The templates of a tool library, also found by name.</summary>
    public class ToolTemplateCollection : List<ToolTemplate>
    {
        /// <summary>The template of that name, or null; setting replaces it, or adds the template.</summary>
        public ToolTemplate this[string name]
        {
            get { return Find(t => t.Name == name); }
            set
            {
                int index = FindIndex(t => t.Name == name);
                if (index < 0)
                {
                    Add(value);
                }
                else
                {
                    this[index] = value;
                }
            }
        }
    }

    /// <summary>The user's tool templates, kept in a file of the user library.</summary>
    public class ToolTemplateLibrary
    {
        public ToolTemplateLibrary()
        {
            ToolTemplateCol = new ToolTemplateCollection();
        }

        public ToolTemplateCollection ToolTemplateCol { get; set; }

        /// <summary>The library file: under the user's machining folder.</summary>
        internal static string GetDatabasePath()
        {
            return Path.Combine(RSHelper.GetRSHomeFolder(), "User Library", "User Tool Library", "ToolTemplateLibrary.xml");
        }

        /// <summary>The library as saved; an empty one when there is no file or it cannot be read.</summary>
        internal static ToolTemplateLibrary Load()
        {
            return Persistence.LoadXml<ToolTemplateLibrary>(GetDatabasePath()) ?? new ToolTemplateLibrary();
        }

        public void Save()
        {
            string path = GetDatabasePath();
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            XMLSerializer<ToolTemplateLibrary>.Save(this, path);
        }

        public ToolTemplateLibrary Copy()
        {
            ToolTemplateLibrary copy = new ToolTemplateLibrary();
            copy.ToolTemplateCol.AddRange(ToolTemplateCol.Select(t => t.Clone()));
            return copy;
        }

        public ToolTemplate FindTemplate(string name)
        {
            return ToolTemplateCol[name];
        }

        /// <summary>name + separator + the lowest number from start that no template has.</summary>
        public string GetValidName(string name, string separator, int start)
        {
            int i = start;
            while (FindTemplate(name + separator + i) != null)
            {
                i++;
            }
            return name + separator + i;
        }
    }
}

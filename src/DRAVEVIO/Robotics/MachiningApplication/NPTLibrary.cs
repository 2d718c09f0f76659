using System.Collections.Generic;
using System.IO;
using System.Linq;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Process.App;

namespace DRAVEVIO.Robotics.MachiningApplication
{
    /// <summary>
    /// An approach or depart move kept as a template: its targets (mm) relative to the frame of
    /// the first process target (approach) or the last one (depart), in the order they are run.
    /// </summary>
    public class NonProcessTemplate
    {
        public NonProcessTemplate()
        {
            Name = "Template";
            Note = string.Empty;
            posList = new List<Matrix4>();
        }

        public string Name { get; set; }

        public string Note { get; set; }

        public List<Matrix4> posList { get; set; }

        public NonProcessTemplate Copy()
        {
            return new NonProcessTemplate { Name = Name, Note = Note, posList = new List<Matrix4>(posList) };
        }
    }

    /// <summary>The approach or the depart templates of a library.</summary>
    public class NonProcessCollection : List<NonProcessTemplate>
    {
        public NonProcessTemplate FindTemplate(string name)
        {
            return Find(t => t.Name == name);
        }
    }

    /// <summary>
    /// The non-process templates: the system library beside the add-in and the user's own, in the
    /// user library. The setup holds both; saving writes the user's part.
    /// </summary>
    public class NPTLibrary
    {
        public NPTLibrary()
        {
            ApproachCol = new NonProcessCollection();
            DepartCol = new NonProcessCollection();
        }

        public NonProcessCollection ApproachCol { get; set; }

        public NonProcessCollection DepartCol { get; set; }

        public static string GetSysDatabasePath()
        {
            return Path.Combine(CAMSetup.AppDir ?? string.Empty, "System Library", "System NonProcess Library", "NonProcessTemplates.xml");
        }

        public static string GetUserDatabasePath()
        {
            return Path.Combine(RSHelper.GetRSHomeFolder(), "User Library", "User NonProcess Library", "NonProcessTemplates.xml");
        }

        public NPTLibrary Copy()
        {
            NPTLibrary copy = new NPTLibrary();
            copy.ApproachCol.AddRange(ApproachCol.Select(t => t.Copy()));
            copy.DepartCol.AddRange(DepartCol.Select(t => t.Copy()));
            return copy;
        }

        /// <summary>Writes the library to path, making its folder when missing.</summary>
        public void ExportLibrary(string path)
        {
            string dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir))
            {
                Directory.CreateDirectory(dir);
            }
            XMLSerializer<NPTLibrary>.Save(this, path);
        }

        /// <summary>The system templates followed by the user's, a file that is missing or unreadable giving none.</summary>
        internal static NPTLibrary Load()
        {
            NPTLibrary lib = new NPTLibrary();
            foreach (string path in new[] { GetSysDatabasePath(), GetUserDatabasePath() })
            {
                NPTLibrary part = Persistence.LoadXml<NPTLibrary>(path);
                if (part != null)
                {
                    lib.ApproachCol.AddRange(part.ApproachCol.Where(t => lib.ApproachCol.FindTemplate(t.Name) == null));
                    lib.DepartCol.AddRange(part.DepartCol.Where(t => lib.DepartCol.FindTemplate(t.Name) == null));
                }
            }
            return lib;
        }
    }
}

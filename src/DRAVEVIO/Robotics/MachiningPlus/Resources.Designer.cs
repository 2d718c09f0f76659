using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    /// <summary>
    /// Strongly typed access to the add-in's own images and the one string that the shared
    /// DRAVEVIO.Robotics.Process.App.Resources does not hold.
    /// </summary>
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    internal class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        /// <summary>
        /// The cached resource manager of this class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("DRAVEVIO.Robotics.MachiningPlus.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current UI culture for all lookups.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        private static Bitmap Image(string name) => (Bitmap)ResourceManager.GetObject(name, resourceCulture);

        internal static Bitmap convert_32 => Image("convert_32");
        internal static Bitmap copy16 => Image("copy16");
        internal static Bitmap download_32 => Image("download_32");
        internal static Bitmap exportrapid_32 => Image("exportrapid_32");
        internal static Bitmap move_left => Image("move_left");
        internal static Bitmap move_right => Image("move_right");
        internal static Bitmap operation_non_process_move_buffer => Image("operation_non_process_move_buffer");
        internal static Bitmap operation_process_move_wave_path => Image("operation_process_move_wave_path");
        internal static Bitmap optimizerobotpath_32 => Image("optimizerobotpath_32");
        internal static Bitmap parallelcuttingplanes => Image("parallelcuttingplanes");
        internal static Bitmap parallelcuttingplanes2 => Image("parallelcuttingplanes2");
        internal static Bitmap paste16 => Image("paste16");
        internal static Bitmap robotpatheditor_32 => Image("robotpatheditor_32");
        internal static Bitmap toolsetup_32 => Image("toolsetup_32");
        internal static string TXT_HELP_CHM_FILE => ResourceManager.GetString("TXT_HELP_CHM_FILE", resourceCulture);
    }
}

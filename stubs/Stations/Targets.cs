// Stand-in for the host's targets in a task (DRAVEVIO.Robotics.RobotStudio.Stations): RAPID robtarget
// data with its frame (its external axis values are not kept, as nothing reads them), the station
// targets that show them, the task's list of data declarations and targets and the user coordinate
// system.
using System;
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public class RsDataDeclarationCollection : List<RsDataDeclaration>
    {
    }

    /// <summary>The values of the six external axes of a robtarget.</summary>
    public class ExternalAxisValues
    {
        public double Eax_a { get; set; }
        public double Eax_b { get; set; }
        public double Eax_c { get; set; }
        public double Eax_d { get; set; }
        public double Eax_e { get; set; }
        public double Eax_f { get; set; }
    }

    /// <summary>RAPID robtarget data: a frame relative to its work object (metres) and external axis values.</summary>
    public class RsRobTarget : RsDataDeclaration
    {
        public Transform Frame { get; private set; }

        public RsRobTarget() : base(null)
        {
            Frame = new Transform();
        }

        /// <summary>Nothing reads a robtarget's external axis values back, so the stand-in keeps none.</summary>
        public void SetExternalAxes(ExternalAxisValues values, bool unitsInDegreesAndMillimetres)
        {
        }
    }

    /// <summary>A target in the station: a robtarget shown in its work object.</summary>
    public partial class RsTarget : ProjectObject
    {
        private RsWorkObject _workObject;

        public RsRobTarget RobTarget { get; private set; }

        public bool ShowName { get; set; }

        public bool Visible { get; set; }

        /// <summary>The work object the robtarget's frame is given in.</summary>
        public RsWorkObject WorkObject
        {
            get { return _workObject; }
            set
            {
                _workObject = value;
                RobTarget.Frame.Parent = value == null ? null : value.ObjectFrame;
            }
        }

        public RsTarget(RsWorkObject workObject, RsRobTarget robTarget) : base(robTarget.Name)
        {
            RobTarget = robTarget;
            WorkObject = workObject;
            Visible = true;
        }
    }

    public partial class RsTask
    {
        private readonly List<RsTarget> _targets = new List<RsTarget>();

        public IList<RsTarget> Targets { get { return _targets; } }

        /// <summary>A valid RAPID name that no data, target or path procedure of the task has yet.</summary>
        public bool IsValidRapidNameInTaskScope(string name)
        {
            return IsValidRapidName(name)
                && !_data.Exists(d => string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase))
                && !_targets.Exists(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase))
                && !_paths.Exists(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The declaration of that name in the module; the stand-in keeps all data in one scope.</summary>
        public RsDataDeclaration FindDataDeclarationFromModuleScope(string name, string moduleName)
        {
            return _data.Find(d => d.Name == name);
        }
    }

    public partial class Station
    {
        private readonly Transform _ucs = new Transform();

        /// <summary>The user coordinate system.</summary>
        public Transform UCS { get { return _ucs; } }
    }
}

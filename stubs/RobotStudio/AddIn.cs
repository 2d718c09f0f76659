// Stand-in for the host's add-in base class (DRAVEVIO.Robotics.RobotStudio.HostedAddInBase): the host
// loads an add-in, asks whether it can be activated, activates it and later deactivates it, calling
// these methods in that order.
namespace DRAVEVIO.Robotics.RobotStudio
{
    public abstract class HostedAddInBase
    {
        /// <summary>Called once when the host loads the add-in.</summary>
        public virtual void OnLoad() { }

        public virtual bool CanActivate(out string reason)
        {
            reason = "";
            return true;
        }

        /// <summary>False when the add-in refuses to start.</summary>
        public virtual bool OnActivate() { return true; }

        public virtual bool CanDeactivate(out string reason)
        {
            reason = "";
            return true;
        }

        public virtual bool OnDeactivate() { return true; }
    }
}

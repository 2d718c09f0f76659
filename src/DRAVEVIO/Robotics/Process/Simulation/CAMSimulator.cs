using System;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.Process.Simulation
{
    /// <summary>
    /// Base of the quick and the virtual controller simulators: the run state that Simulation reads,
    /// and the callbacks that report the targets passed and the end of a run.
    /// </summary>
    public abstract class CAMSimulator
    {
        /// <summary>
        /// A new simulator is stopped.
        /// </summary>
        public SimulationState State { get; protected set; } = SimulationState.Stopped;

        /// <summary>
        /// Called with the first and the last target passed since the previous call.
        /// </summary>
        public Action<EditPoint, EditPoint> OnUpdate { get; set; }

        /// <summary>
        /// Called when a run ends, is paused or is stopped.
        /// </summary>
        public Action OnStop { get; set; }

        public virtual bool Start()
        {
            State = SimulationState.Running;
            return true;
        }

        public virtual void Pause()
        {
            State = SimulationState.Paused;
        }

        public virtual void Resume()
        {
            State = SimulationState.Running;
        }

        public virtual void Stop()
        {
            State = SimulationState.Stopped;
        }
    }
}

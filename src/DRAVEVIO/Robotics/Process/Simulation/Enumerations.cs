//This file contains enumerations used in the simulation library
namespace DRAVEVIO.Robotics.Process.Simulation{
    /// <summary>
    /// This enum describes the allowed Simulation Mode:
    /// SimMode.Quick Quick only in Simulation mode
    /// SimMode.VC  VC:s and simulation
    /// </summary>
    public enum SimMode
    {
        /// <summary>
        /// Quick only in Simulation mode
        /// </summary>
        Quick,
        /// <summary>
        /// VC enabled
        /// </summary>
        VC
    }
    
    ///<summary>
    /// This enum describes the different move types that can be performed
    /// with a controller during simulation. Joint = MoveAbsj,
    /// Linear = MoveL, Circular = MoveC and CircularTo = MoveC on a different
    /// robtarget in the same setpoint instruction.
    /// </summary>
    public enum SimMoveType
    {
        /// <summary>
        /// Joint move
        /// </summary>
        Joint,
        /// <summary>
        /// Linear move
        /// </summary>
        Linear,
        /// <summary>
        /// Circular move
        /// </summary>
        Circular,
        /// <summary>
        /// Circular move with CirPathMode set to ToPoint. Meaning the ending point of the circular
        /// is different to the ending point of the instruction, where the ending point of the instruction
        /// is the second point.
        /// </summary>
        CircularTo
    }

    ///<summary>
    /// This enum describes the different types of error the simulation can report
    /// </summary>
    public enum ErrorType
    {
        /// <summary>
        /// No Error
        /// </summary>
        None                 = 0,
        /// <summary>
        /// Collision between two robots
        /// </summary>
        InterCollision       = 1,
        /// <summary>
        /// Collision between a robot and another object
        /// </summary>
        Collision            = 2,
        /// <summary>
        /// Some other error between two robots
        /// </summary>
        InterOther           = 4,
        /// <summary>
        /// Some other error within a single robot
        /// </summary>
        Other                = 64,
        /// <summary>
        /// Large joint change between two robots
        /// </summary>
        InterLargeJointChange= 8,
        /// <summary>
        /// Large joint change within a single robot
        /// </summary>
        LargeJointChange     = 128,
        /// <summary>
        /// Wrist flip between two robots
        /// </summary>
        InterWristFlip       = 16,
        /// <summary>
        /// Wrist flip within a single robot
        /// </summary>
        WristFlip            = 256,
        /// <summary>
        /// Singularity between two robots
        /// </summary>
        InterSingularity     = 32,
        /// <summary>
        /// Singularity within a single robot
        /// </summary>
        Singularity          = 512,
        /// <summary>
        /// Robot is outside of reach between two robots.
        /// The axis configuration is unable to reach the target and out of the
        /// reach sphere, i.e. the robot is about to collide with its own mecanical limitations.
        /// </summary>
        InterOutOfRange      = 1024, 
        /// <summary>
        /// Target is outsite the robot reach sphere between two robots.
        /// </summary>
        InterOutsideReach    = 2048, 
        /// <summary>
        /// Robot is outside of reach within a single robot.
        /// The axis configuration is unable to reach the target and out of the
        /// reach sphere, i.e. the robot is about to collide with its own mecanical limitations.
        /// </summary>
        OutOfRange           = 4096, 
        /// <summary>
        /// Target is outsite the robot reach sphere within the same robot.
        /// </summary>
        OutsideReach         = 8192,
        /// <summary>
        /// The mechanical unit, RAPID task or EIO-I not ready for motion
        /// </summary>
        NotReady             = 16384,
        /// <summary>
        /// The name UCTargetBar reads for NotReady: no target reached yet
        /// </summary>
        IsNoTarget           = NotReady
        
    }

}

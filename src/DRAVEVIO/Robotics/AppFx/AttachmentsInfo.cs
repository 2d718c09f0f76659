/*
 * Declares three plain data structs with public fields and no behaviour. One holds a machining
 * RobotTarget with its pose, configuration, external axes, operation index and name. One holds a
 * target with integer positions and names. The third groups, for one CAMOperation, lists of those
 * pose records, added target names, lost instruction nodes and file names.
 */
using System.Collections.Generic;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.MachiningPlus;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio;

namespace DRAVEVIO.Robotics.AppFx
{
    public struct modifyStruct
    {
        public DRAVEVIO.Robotics.Process.Machining.RobotTarget target;
        public Vector3 pos;
        public Quaternion qua;
        public short[] config;
        public double[] exAxis;
        public int operationindex;
        public string name;
    }

    public struct targetItem
    {
        public DRAVEVIO.Robotics.Process.Machining.RobotTarget target;
        public int[] targetpos;
        public string[] names;
    }

    
    /// <summary>
    /// Because the lists are reference types, default(targetfileInfo) leaves every list null, so
    /// each list must be created before anything is added to it.
    /// </summary>
    public struct targetfileInfo
    {
        public CAMOperation opr;
        public List<modifyStruct> sametargets;
        public List<modifyStruct> resettargets;
        public List<string> addedtargets;
        public List<modifyStruct> errortargets;
        public List<CAMInstructionNode> lostInstructions;
        public List<string> filenames;
    }
}

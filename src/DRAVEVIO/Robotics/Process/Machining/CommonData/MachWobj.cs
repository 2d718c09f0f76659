using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Process.Machining;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.Process.Machining.CommonData
{
    public class MachWobj : MachGeomBase
    {
        /// <summary>
        /// Holds the frames, frame size, safe planes and the RobotStudio links that the equality
        /// operators compare.
        /// </summary>
        public WobjData Data { get; set; }

        /// <summary>
        /// The Attached Object of Coordinate System(CAD)
        /// </summary>
        public CoordAttachment CoordAttachment { get; set; }

        public bool Visiable { get; set; }

        public MachWobj()
        {
            // Data is created here so the operators and callers can dereference Data without a
            // null check.
            Data = new WobjData();
        }

        /// <summary>
        /// There are five propertieties of MachWobj, DisplayName, ObjectFrame
        /// FrameSize, RSWorkObjData and SafePlanList
        /// </summary>
        public static bool operator ==(MachWobj LeftWobj, MachWobj RightWobj)
        {
            // A null operand is equal only to another null operand.
            if (ReferenceEquals(LeftWobj, null) || ReferenceEquals(RightWobj, null))
                return ReferenceEquals(LeftWobj, RightWobj);
            bool IsEquel = false;

            string strDisplayName_L = LeftWobj.DisplayName;
            string strDisplayName_R = RightWobj.DisplayName;

            // Compares the RobotStudio form of the object frame by reference, so two STransform
            // values that hold the same RS_Edtion object count as the same frame.
            Transform ObjFrame_L = LeftWobj.Data.ObjectFrame.RS_Edtion;
            Transform ObjFrame_R = RightWobj.Data.ObjectFrame.RS_Edtion;

            double dFrameSize_L = LeftWobj.Data.FrameSize;
            double dFrameSize_R = RightWobj.Data.FrameSize;

            RsWorkObject RSWorkObjData_L = LeftWobj.Data.RSWorkObjData;
            RsWorkObject RSWorkObjData_R = RightWobj.Data.RSWorkObjData;
            List<MachiningSafePlane> SafeList_L = LeftWobj.Data.SafePlaneList;
            List<MachiningSafePlane> SafeList_R = RightWobj.Data.SafePlaneList;

            // Equal only when the display names and frame sizes match and the object frame, the
            // RobotStudio work object and the safe plane list are the same instances; equal
            // contents in separate instances compare unequal.
            if (strDisplayName_L == strDisplayName_R &&
                ReferenceEquals(ObjFrame_L, ObjFrame_R) &&
                dFrameSize_L == dFrameSize_R &&
                ReferenceEquals(RSWorkObjData_L, RSWorkObjData_R) &&
                ReferenceEquals(SafeList_L, SafeList_R))
            {
                IsEquel = true;
            }
            return IsEquel;
        }
        public static bool operator !=(MachWobj LeftWobj, MachWobj RightWobj)
        {
            if (ReferenceEquals(LeftWobj, null) || ReferenceEquals(RightWobj, null))
                return !ReferenceEquals(LeftWobj, RightWobj);
            bool IsEquel = false;

            string strDisplayName_L = LeftWobj.DisplayName;
            string strDisplayName_R = RightWobj.DisplayName;

            Transform ObjFrame_L = LeftWobj.Data.ObjectFrame.RS_Edtion;
            Transform ObjFrame_R = RightWobj.Data.ObjectFrame.RS_Edtion;

            double dFrameSize_L = LeftWobj.Data.FrameSize;
            double dFrameSize_R = RightWobj.Data.FrameSize;
            RsWorkObject RSWorkObjData_L = LeftWobj.Data.RSWorkObjData;
            RsWorkObject RSWorkObjData_R = RightWobj.Data.RSWorkObjData;
            List<MachiningSafePlane> SafeList_L = LeftWobj.Data.SafePlaneList;
            List<MachiningSafePlane> SafeList_R = RightWobj.Data.SafePlaneList;

            // Kept as the exact negation of the == condition, so the two operators always
            // disagree; changing one rule means changing both.
            if (strDisplayName_L != strDisplayName_R ||
                !ReferenceEquals(ObjFrame_L, ObjFrame_R) ||
                dFrameSize_L != dFrameSize_R ||
                !ReferenceEquals(RSWorkObjData_L, RSWorkObjData_R) ||
                !ReferenceEquals(SafeList_L, SafeList_R))
            {
                IsEquel = true;
            }
            return IsEquel;
        }
    }

    public class WobjData
    {

        /// <summary>
        /// RobotStudio SDK WobjData
        /// </summary>
        [JsonIgnore]
        public RsWorkObject RSWorkObjData { get; set; }

        /// <summary>
        /// RobotStudio SDK RsTask
        /// </summary>
        [JsonIgnore]
        public RsTask RsTaskData { get; set; }

        /// <summary>
        /// Name of the Wobj related Task
        /// </summary>
        public string RelatedTaskName { get; set; }

        /// <summary>
        /// Frame fields start as new instances so a freshly built or partly deserialized WobjData
        /// has no null frames.
        /// </summary>
        private STransform objectFrame = new STransform();
        /// <summary>
        /// Object Frame that can be adjusted to make the Coordinate System parallel with the Object
        /// </summary>
        public STransform ObjectFrame
        {
            get { return objectFrame; }
            set { objectFrame = value; }
        }

        private STransform userFrame = new STransform();
        /// <summary>
        /// User Frame which base on the World Frame, is usually placed to the corner of object's bounding box
        /// </summary>
        public STransform UserFrame
        {
            get { return userFrame; }
            set { userFrame = value; }
        }

        private SMatrix4 worldFrame = new SMatrix4();
        /// <summary>
        /// The Staion Coordinates
        /// </summary>
        public SMatrix4 WorldFrame
        {
            get { return worldFrame; }
            set { worldFrame = value; }
        }

        public bool UserFrameProgrammed { get; set; }

        public string UserFrameMechanicalUnit { get; set; }

        /// <summary>
        /// This order determines in the Gun oer the tool is on robot or is on Worktable.
        /// </summary>
        public bool RobotHold { get; set; }

        /// <summary>
        /// Control the visibility of the Wobj in RobotStudio.Station,avoids  influencing in the view 
        /// </summary>
        public bool Visible { get; set; }

        /// <summary>
        /// The size of object frame.
        /// </summary>
        public double FrameSize { get; set; }

        /// <summary>
        /// Starts empty rather than null, but the setter accepts null, and code that walks the list
        /// would then throw.
        /// </summary>
        private List<MachiningSafePlane> safePlaneList = new List<MachiningSafePlane>();
        public List<MachiningSafePlane> SafePlaneList
        {
            get { return safePlaneList; }
            set { safePlaneList = value; }
        }
    }
}

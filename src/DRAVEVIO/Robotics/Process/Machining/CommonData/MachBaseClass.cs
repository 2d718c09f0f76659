using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.Process.Machining.CommonData
{
    #region Base Class of Every Aspect

    /// <summary>
    /// Empty marker bases, one per object family, all deriving from MachObject so they share its
    /// identity members.
    /// </summary>
    public abstract class MachGeomBase : MachObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MachGeomBase"/> class.
        /// </summary>
        protected MachGeomBase()
            : base()
        {
        }
    }

    public abstract class MachCutterBase : MachObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MachCutterBase"/> class.
        /// </summary>
        protected MachCutterBase()
            : base()
        {
        }
    }

    public abstract class MachOprBase : MachObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MachOprBase"/> class.
        /// </summary>
        protected MachOprBase()
            : base()
        {
        }
    }

    public abstract class MachProgramBase : MachObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MachProgramBase"/> class.
        /// </summary>
        protected MachProgramBase()
            : base()
        {
        }
    }

    public abstract class MachEventBase : MachObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MachEventBase"/> class.
        /// </summary>
        protected MachEventBase()
            : base()
        {

        }
    }

    /// <summary>
    /// Base for external axes. The live mechanical unit is kept out of JSON and holds only in
    /// memory.
    /// </summary>
    public abstract class MachExAxisBase : MachObject
    {
        /*这里对应的也是RS数据，后面备注具体类名最为原始数据来源，
        在RS侧，才可能有挂载节点的集合管理*/

        [JsonIgnore]
        public RsMechanicalUnit MechanicalUnit { get; set; }

        /*存储在RS第三方工程文件的配置参数，包括在最初导入数据时外部编辑器
        导出与ＲＳ内外部编辑器原本就可以配置的数据选项
        有些配置参数不会额外存储在工程文件，而是经过文件读写和RS储存
        机制自动管理的*/

        /// <summary>
        /// Defines the BaseFrame
        /// </summary>
        public STransform BaseFrame { get; set; }

        /// <summary>
        /// Defines the JointNum
        /// </summary>
        public int JointNum { get { return Joints.Count; } }

        /// <summary>
        /// Empty by default, while ShorterName stays null until assigned.
        /// </summary>
        public string RCUnitName { get; set; } = string.Empty;

        public string ShorterName { get; set; }

        /// <summary>
        /// Defines the Joints
        /// </summary>
        public List<ExAxisJoint> Joints { get; set; }

        /// <summary>
        /// Defines the LogicalAxis
        /// </summary>
        public int LogicalAxis { get; set; }

        /// <summary>
        /// Defines the RotatingMove
        /// </summary>
        public bool RotatingMove { get; set; }

        /// <summary>
        /// Its lowercase name is also the JSON key, so renaming it changes saved files.
        /// </summary>
        public bool calibrated { get; set; }

        /// <summary>
        /// Defines the MaxLimits
        /// </summary>
        public double MaxLimits { get; set; }

        /// <summary>
        /// Defines the MinLimits
        /// </summary>
        public double MinLimits { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MachExAxisBase"/> class.
        /// </summary>
        public MachExAxisBase()
            : base()
        {
            // Created here so JointNum, which reads Joints.Count, does not throw on a new
            // instance. JointNum is read-only and derived, so it always matches the list length.
            this.Joints = new List<ExAxisJoint>();
            BaseFrame = new STransform();
        }
    }

    public abstract class MachNodeBase : MachObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MachNodeBase"/> class.
        /// </summary>
        protected MachNodeBase()
            : base()
        {

        }
    }

    #endregion Base Class of Every Aspect

}

using DRAVEVIO.Robotics.Math;
using Newtonsoft.Json;

namespace DRAVEVIO.Robotics.Process.Machining.CommonData
{
    /// <summary>
    /// 独立模型附加关系
    /// </summary>
    public class Attachment
    {
        /// <summary>
        /// 附加目标
        /// </summary>
        public string ChildModelName { get; set; }
        /// <summary>
        /// 被附加目标
        /// </summary>
        public string AttachModelName { get; set; }
        /// <summary>
        /// 附加目标在被附加目标下的偏移
        /// </summary>
        public SMatrix4 AttachOffset { get; set; }

        /// <summary>
        /// Starts with an empty offset so AttachOffset is never null after construction.
        /// </summary>
        public Attachment()
        {
            AttachOffset = new SMatrix4();
        }
    }

}

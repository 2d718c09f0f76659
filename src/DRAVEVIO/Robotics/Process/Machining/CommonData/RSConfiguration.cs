/*
 * Holder for RobotStudio-side settings. It declares no members besides its constructor, so every
 * instance carries no data and serializes empty.
 */
using DRAVEVIO.Robotics.Process.Machining.CommonData;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;

namespace DRAVEVIO.Robotics.Process.Machining.CommonData
{
    /// <summary>
    /// 软件第三方（RS）配置参数。与节点间挂载关系不可变，与渲染色彩与模型构建相关可变的配置参数是有区分
    /// 的，配置参数有第三方原生集合管理自主确定，这里的配置参数定义只是一种方便获取当的中间量
    /// 在当前版本中，机械单元所属节点依然视为可变，在数据结构设计中也是可变的
    /// </summary>
    public class RSConfiguration
    {

        public RSConfiguration()
        {
        }
    }
}

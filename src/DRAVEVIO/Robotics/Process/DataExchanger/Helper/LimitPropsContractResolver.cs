/*
 * A Newtonsoft contract resolver that filters which properties get serialized by name, keeping
 * only the listed ones or dropping them.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DRAVEVIO.Robotics.Process.DataExchanger.Helper
{
    /// <summary>
    /// json序列化的黑白名单配置
    /// </summary>

    public class LimitPropsContractResolver : DefaultContractResolver
    {
        string[] props = null;
        bool retain;

        /// <summary>
        /// 构造器
        /// </summary>
        /// <param name="props">传入的属性数组</param>
        /// <param name="retain">true:白名单 ,false:黑名单 </param>
        public LimitPropsContractResolver(string[] props, bool retain = true)
        {
            this.props = props;
            this.retain = retain;
        }
        protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
        {
            IList<JsonProperty> list = base.CreateProperties(type, memberSerialization);
            // Matches are exact and case-sensitive on the JSON name: with props {"Name"}, retain
            // true keeps only Name, and retain false keeps every property except Name.
            return list.Where(p => retain == true ? props.Contains(p.PropertyName) : !props.Contains(p.PropertyName)).ToList();
        }
    }
}

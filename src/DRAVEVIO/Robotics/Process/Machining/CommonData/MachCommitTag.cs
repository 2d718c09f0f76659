/*
 * Records one commit snapshot entry: a node Guid, optional program and operation indices, a status
 * written to JSON by name, and a version string.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace DRAVEVIO.Robotics.Process.Machining.CommonData
{
    public class MachCommitTag
    {
        public Guid MachInstNodeID = System.Guid.Empty;
        public int? ProgramIndex = null;
        public int? OperationIndex = null;
        [JsonConverter(typeof(StringEnumConverter))]
        public NodeCommitStatus NodeStatus = NodeCommitStatus.None;
        public string Version = string.Empty;
    }
}

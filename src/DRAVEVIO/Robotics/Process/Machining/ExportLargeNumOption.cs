/*
 * Holds six untyped settings for the large-number export, covering process information, tasks, two
 * rule libraries and two unit options; the class has no behavior of its own.
 */
using DRAVEVIO.Robotics.Controllers.FileSystemDomain;
using DRAVEVIO.Robotics.Process.App;
using System;
using YamlDotNet.Core;
using YamlDotNet.Core.Events;
using YamlDotNet.Core.Tokens;

namespace DRAVEVIO.Robotics.Process.Machining
{
    public class ExportLargeNumOption
    {
        public Object processInfo { get; set; }
        public Object tasks { get; set; }
        public Object largeNumRuleLib { get; set; }
        public Object commonRuleLib { get; set; }
        public Object optActUnit { get; set; }
        public Object optDeactUnit { get; set; }
    }
}

/*
 * Data classes for an XML test report: a TestResult root holding a list of SingleResult entries
 * and a time string.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.MachiningPlus.UnitTests
{
    public class SingleResult {
        public bool Passed;
        public string Name;
        public string Information;

        public SingleResult() {}

        public SingleResult(string name, bool status, string information)
        {
            Passed = status;
            Name = name;
            Information = information;
        }
    }

    /// <summary>
    /// Serialized as root element TestResult with no namespace.
    /// </summary>
    [XmlRoot("TestResult", Namespace="", IsNullable=false)]
    public class TestResult
    {
        public List<SingleResult> Results = new List<SingleResult>();
        /// <summary>
        /// Set from the local clock at construction, formatted by the current culture.
        /// </summary>
        public string Time = DateTime.Now.ToString();

        public TestResult() {}
    }

}

/*
 * Base class for one recorded test step; subclasses fill in the record, save, execute and clean
 * hooks that TestCase and TestContext call. Id and InputFile are serialized with the test case.
 * XmlInclude lets a CAMTestAction appear in a case's Actions list.
 */
using System;
using System.Xml.Serialization;
using DRAVEVIO.Robotics.MachiningPlus;

namespace DRAVEVIO.Robotics.AutoTest
{
    [Serializable, XmlInclude(typeof(CAMTestAction))]
    public class RAction
    {
        private String _id;
        private String _inputFile;
        private TestCase _testCase;

        public String Id 
        { 
            get { return _id; } 
            set { _id = value;}
        }
        public String InputFile  
        { 
            get { return _inputFile; }
            set { _inputFile = value; }
        }
        /// <summary>
        /// The back-reference to the owning case is not serialized; AddAction and TestContext.Load
        /// set it.
        /// </summary>
        [XmlIgnore]
        public TestCase TestCase 
        {
            get { return _testCase; }
            set { _testCase = value; }
        }
        public RAction()
        {
        }
        public RAction(String id)
        {
            this.Id = id;
        }
        public virtual void OnRecord()
        {
        }
        public virtual void Save()
        {
        }
        public virtual void Execute()
        {
        }
        public virtual void Clean()
        {
        }
        public static RAction FromId(String id)
        {
            return null;
        }
    }
}

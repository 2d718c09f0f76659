/*
 * Records one machining test step: on record it stores a text snapshot of the geometry, tool and
 * program trees in PostTreeString, which is saved with the action. The XmlInclude attributes let
 * the XML serializer read and write the listed derived actions through this type.
 */
using System;
using System.Xml.Serialization;
using DRAVEVIO.Robotics.AutoTest;
using DRAVEVIO.Robotics.MachiningApplication;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    [XmlInclude(typeof(CreateProgramAction))]
    [XmlInclude(typeof(ExportRapidAction))]
    [XmlInclude(typeof(CreateGeometryAction))]
    [XmlInclude(typeof(CreateWorkObjectAction))]
    [XmlInclude(typeof(CreateToolAction))]
    [XmlInclude(typeof(CreateOperationAction))]
    [Serializable]
    public class CAMTestAction : RAction
    {
        public CAMTestAction()
        { }

        public CAMTestAction(string id)
            : base(id)
        { }

        #region public property

        [XmlIgnore]
        public CAMTestCase CAMTestCase
        {
            // Yields null instead of throwing when the owning test case is not a CAMTestCase.
            get { return TestCase as CAMTestCase; }
        }

        /// <summary>
        /// string of all three treeView
        /// </summary>
        public string PostTreeString { get; set; }

        #endregion

        #region method
        public override void OnRecord()
        {
            base.OnRecord();
            // The three tree strings are joined with kTreeSplitTag, so the snapshot can be split
            // back into one part per tree.
            PostTreeString = CAMTestContext.ConvertAllTreesToString();
        }

        public override void Execute()
        {
            base.Execute();
        }

        #endregion
    }
}

/*
 * Holds the CAM objects that a machining test case works on. The object references are left out of
 * XML. Each one is saved and restored by name through a string property. That property's setter
 * searches the live CAMSetup trees for a matching object, so a loaded test case binds to whatever
 * objects exist in the current setup at load time. The overridden test hooks only forward to the
 * base class.
 */
using System.Xml.Serialization;
using DRAVEVIO.Robotics.AutoTest;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    public class CAMTestCase : TestCase
    {
        #region public property

        /// <summary>
        /// Not written to XML; WorkObjectName carries it instead.
        /// </summary>
        [XmlIgnore]
        public CAMOperation Operation { set; get; }

        [XmlIgnore]
        public CAMWorkobject WorkObject { set; get; }

        [XmlIgnore]
        public GeometryGroup Geometry { set; get; }

        [XmlIgnore]
        public CAMTool Tool { set; get; }

        [XmlIgnore]
        public CAMProgramGroup Program { set; get; }

        /// <summary>
        /// tmp member for xml file
        /// </summary>
        public string WorkObjectName
        {
            // Scans only the direct children of the geometry root, and the first child whose type
            // and name both match wins. A null, empty or unmatched name leaves WorkObject null.
            set
            {
                CAMWorkobject root = null;
                if (!string.IsNullOrEmpty(value))
                {
                    foreach (CAMObject camObj in (CAMSetup.Instance.GeomRoot as CAMGroup).Children)
                    {
                        if (camObj is CAMWorkobject && camObj.Name == value)
                        {
                            root = camObj as CAMWorkobject;
                            break;
                        }
                    }
                }
                // Assigned even when nothing matched, so setting an absent name clears any earlier
                // work object.
                WorkObject = root;
            }
            get
            {
                // A missing object gives a null name, and reading a null name back leaves the
                // reference null again.
                if (WorkObject != null)
                    return WorkObject.Name;
                else
                    return null;
            }
        }

        /// <summary>
        /// tmp member for xml file
        /// </summary>
        public string GeometryName
        {
            set
            {
                GeometryGroup geom = null;
                if (!string.IsNullOrEmpty(value))
                {
                    // Unlike the other names, geometry is searched across everything
                    // GetAllGeometry returns rather than only direct children, and it matches on
                    // name alone.
                    foreach(GeometryGroup temp in (CAMSetup.Instance.GeomRoot as CAMGroup).GetAllGeometry())
                    {
                        if (temp.Name == value)
                        {
                            geom = temp;
                            break;
                        }
                    }
                }
                // As with the work object, no match resets Geometry to null rather than keeping
                // the old value.
                Geometry = geom;
            }
            get
            {
                if (Geometry != null)
                    return Geometry.Name;
                else
                    return null;
            }
        }

        /// <summary>
        /// tmp member for xml file
        /// </summary>
        public string ToolName
        {
            set
            {
                CAMTool root = null;
                if (!string.IsNullOrEmpty(value))
                {
                    // Same first-match, direct-children rule as WorkObjectName, but under the tool
                    // root.
                    foreach (CAMObject camObj in (CAMSetup.Instance.ToolRoot as CAMGroup).Children)
                    {
                        if (camObj is CAMTool && camObj.Name == value)
                        {
                            root = camObj as CAMTool;
                            break;
                        }
                    }
                }
                // An unmatched or empty name clears Tool.
                Tool = root;
            }
            get
            {
                if (Tool != null)
                    return Tool.Name;
                else
                    return null;
            }
        }

        /// <summary>
        /// tmp member for xml file
        /// </summary>
        public string ProgramName
        {
            set
            {
                CAMProgramGroup prog = null;
                if (!string.IsNullOrEmpty(value))
                {
                    // Same lookup again, under the program root and limited to CAMProgramGroup
                    // children.
                    foreach (CAMObject camObj in (CAMSetup.Instance.ProgramRoot as CAMGroup).Children)
                    {
                        if (camObj is CAMProgramGroup && camObj.Name == value)
                        {
                            prog = camObj as CAMProgramGroup;
                            break;
                        }
                    }
                }
                // An unmatched or empty name clears Program.
                Program = prog;
            }
            get
            {
                if (Program != null)
                    return Program.Name;
                else
                    return null;
            }
        }

        #endregion

        #region method

        public override void CompareCustom()
        {
            base.CompareCustom();
        }

        protected override void SetUp()
        {
            base.SetUp();
        }

        protected override void TearDown()
        {
            base.TearDown();
        }

        #endregion
    }
}

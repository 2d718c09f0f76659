using System;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Process.App;
using DRAVEVIO.Robotics.Process.Machining;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.Math;
using System.Linq;
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    /// <summary>
    /// Updates Machining+ setup created in MA 6.01 to work in MA 6.02.
    /// </summary>
    public class Updater_6_01_to_6_02 : Updater
    {
        /// <summary>
        /// Constructor with from and to versions
        /// </summary>
        public Updater_6_01_to_6_02() :
            base("6.01", "6.02")
        {
        }

        /// <summary>
        /// Update from version 6.01 to version 6.02
        /// 1. Build the cut areas of geometry groups and attach the geometry containers to the machining part
        /// 2. Set the safe path type of operations to plane
        /// </summary>
        /// <returns>Always returns true</returns>
        public override bool Update()
        {
            // Cut areas are rebuilt and containers attached first; the safe path change that
            // follows does not depend on them.
            _updateAllGeometry();

            _updateSafePlane();

            return true;
        }

        /// <summary>
        /// Build cut areas of geometry groups and attach their containers to the machining part
        /// </summary>
        private void _updateAllGeometry()
        {
            DRAVEVIO.Robotics.MachiningApplication.GeometryGroup[] geoms =
                _getGeometryGroups(CAMSetup.Instance.GeomRoot);
            // Edge and customised geometry groups are skipped: only the other groups get a cut
            // area rebuilt and their container attached.
            foreach (GeometryGroup geom in geoms)
            {
                if (geom is EdgeGeometry || geom is CustomizedGeometry)
                {
                    continue;
                }

                // Create cut area container from std feature, if cutarea is not available
                if (geom.Boundary != null && geom.GetInitialCutArea().Count > 0)
                {
                    var cutFaces = new System.Collections.Generic.List<Face>();
                    // Copies the initial cut faces into a new part; the body at index i is assumed
                    // to come from the face at the same index.
                    var container = GeometryHelper.CreatePartFromFaces(geom.GetInitialCutArea().ToArray());
                    for (int i = 0; i < container.Bodies.Count; i++)
                    {
                        var body = container.Bodies[i];
                        // Each body is named after its source face plus that face's hash code, so
                        // bodies from faces with the same text still get separate names.
                        body.Name = geom.GetInitialCutArea().ToArray()[i].ToString()
                            + " - " + geom.GetInitialCutArea().ToArray()[i].GetHashCode().ToString();
                        cutFaces.AddRange(body.Faces);
                    }
                    geom.Boundary.CutArea.BuildArea(cutFaces);
                    geom.UpdateCutAreaBody();
                }

                var geomContainer = geom.GetGeomContainer();
                var mtlPart = geom.GetMachiningPart();
                if (geomContainer != null && mtlPart != null)
                {
                   // Attached at the identity transform, so the geometry container keeps its
                   // placement relative to the machining part.
                   mtlPart.Attach( geomContainer, false, DRAVEVIO.Robotics.Math.Matrix4.Identity);
                }
            }
        }

        /// <summary>
        /// Recursive method to get all geometry groups
        /// </summary>
        private GeometryGroup[] _getGeometryGroups(CAMGroup grp)
        {
            List<GeometryGroup> mtlGeomGrps = new List<GeometryGroup>();

            // A null group yields an empty array instead of an exception, so a setup with no
            // geometry root updates nothing.
            if (grp == null)
            {
                return mtlGeomGrps.ToArray();
            }

            // A geometry group is collected whole; its children are not searched, so geometry
            // groups nested inside it are not returned.
            if (grp is GeometryGroup)
            {
                mtlGeomGrps.Add(grp as GeometryGroup);
            }
            else
            {
                foreach (CAMObject obj in grp.Children)
                {
                    if (obj is CAMGroup)
                    {
                        mtlGeomGrps.AddRange(_getGeometryGroups(obj as CAMGroup));
                    }
                }
            }
            return mtlGeomGrps.ToArray();
        }
        
        /// <summary>
        /// Update safe place type for operations
        /// </summary>
        private void _updateSafePlane()
        {
            // Every operation under the geometry root is switched, with no check of the type it
            // had before.
            CAMOperation[] oprs = ((CAMGroup)CAMSetup.Instance.GeomRoot).GetAllOperations();
            foreach (CAMOperation opr in oprs)
            {
                opr.StartSafePathType = SafePathType.Plane;
                opr.EndSafePathType = SafePathType.Plane;
            }
        }
    }
}

/*
 * Writes a machining cell as an indented UTF-8 XML project file whose root element carries Version
 * 2.000. It holds an Information block, then UserSettings with the new-target and learning
 * parameters, then a PathList. WriteProjectFileV2 drives the whole write through one
 * XmlTextWriter. The static SerializeHelper methods add nested blocks to that same writer, so they
 * must be called while the enclosing element is still open. Each WriteStartElement is matched by a
 * later WriteEndElement, so the nesting depends entirely on the order of the calls. Numbers come
 * from plain ToString(), so their text follows the current culture.
 */
using DRAVEVIO.Robotics.RSPP.Machining;  // MachiningCell, MachiningPath, MachiningTarget, etc.
using DRAVEVIO.Robotics.Controllers.RapidDomain;  // RobTarget
using System;
using System.IO;
using System.Text;
using System.Xml;

namespace DRAVEVIO.Robotics.RSPP.Machining.RwMFCInterface
{
    public class MFCFileGenerator
    {
        /// <summary>
        /// Write MFCProjectfile.xml Version 2.000
        /// </summary>
        /// <param name="local"> Full path name of the xml file to generate. </param>
        /// <param name="cell"> MachiningCellV2 object. </param>
        public void WriteProjectFileV2(string local, MachiningCellV2 cell)
        {
            // The XmlTextWriter filename constructor creates the file at this path, or truncates
            // it if it already exists, before anything is written.
            XmlTextWriter wr = new XmlTextWriter(local, Encoding.UTF8);
            wr.Formatting = Formatting.Indented;
            wr.WriteStartDocument();
            wr.WriteStartElement("MFCProjectFile");
            wr.WriteAttributeString("Version", "2.000");
            // Info Segment
            wr.WriteStartElement("Information");
            wr.WriteElementString("MFCProjectName", cell.ProjectFileName);
            wr.WriteElementString("RapidProgramFileName", cell.RapidProgramFileName);
            wr.WriteElementString("PictureName", cell.PictureName);
            wr.WriteElementString("Description", cell.Description);
            // Records when the file was written, not a value from the cell: local time formatted
            // by DateTime.ToString() under the current culture.
            wr.WriteElementString("Datetime", DateTime.Now.ToString());
            wr.WriteEndElement();
            // User Settings
            wr.WriteStartElement("UserSettings");
            wr.WriteElementString("ProcessType", cell.ProcessType.ToString());
            // Default TargetPara
            wr.WriteStartElement("NewTargetParameters");
            wr.WriteElementString("SpeedName", cell.DefaultTargetPara.SpeedName);
            wr.WriteElementString("ZoneName", cell.DefaultTargetPara.ZoneName);
            // ForceMagn is written with its own ToString(), so a reader has to parse it with the
            // same culture conventions.
            wr.WriteElementString("ForceMagn", cell.DefaultTargetPara.ForceMagn.ToString());
            wr.WriteEndElement();
            // Learning Para
            wr.WriteStartElement("LearningParameters");
            wr.WriteElementString("LearningSpeed", cell.LearningPara.Speed.ToString());
            wr.WriteElementString("LearningForceMagn", cell.LearningPara.LearningForceMagn.ToString());
            // The integer is cast to ForceDirection so the member name is written instead of the
            // raw number. For example, 4 becomes "Z_Positive", while a value outside 0 to 5 has no
            // name and is written as the number itself.
            wr.WriteElementString("LearningForceDirection", ((ForceDirection)cell.LearningPara.LearningForceDirection).ToString());
            wr.WriteElementString("PathAccuracy", cell.LearningPara.PathAccuracy.ToString());
            wr.WriteElementString("MinDistance", cell.LearningPara.MinDistance.ToString());
            wr.WriteElementString("MaxDistance", cell.LearningPara.MaxDistance.ToString());
            wr.WriteEndElement();
            // End of User Settings
            wr.WriteEndElement();

            // Path List
            wr.WriteStartElement("PathList");
            // Each Path gets an Index attribute equal to its zero-based position in the cell, so
            // the third path is written as Index="2".
            for (int i = 0; i < cell.Count; ++i)
            {
                // Both the grinding and the deburring parameter blocks are written for every path,
                // whatever the cell's ProcessType.
                MachiningPath path = cell[i];
                wr.WriteStartElement("Path");
                wr.WriteAttributeString("Index", i.ToString());
                wr.WriteElementString("Name", path.Name);
                wr.WriteElementString("ToolName", path.ToolName);
                wr.WriteElementString("WobjName", path.WobjName);
                wr.WriteElementString("ExportedModuleName", path.ExportedModuleName);
                // Grinding
                SerializeHelper.WriteGrindingPara(wr, path.GrindingPara);
                // Deburring
                SerializeHelper.WriteDeburringPara(wr, path.DeburringPara);
                // Offset Parameters
                wr.WriteStartElement("OffsetPathToCompensateWearParameters");
                wr.WriteElementString("DeltaY", path.OffsetPathDeltaY.ToString());
                wr.WriteElementString("DeltaZ", path.OffsetPathDeltaZ.ToString());
                wr.WriteEndElement();
                // Taught Point
                wr.WriteStartElement("TaughtTargetList");
                // Taught targets keep their list order; the zero-based j goes into each
                // TaughtTarget's Index attribute.
                for (int j = 0; j < path.Count; ++j)
                {
                    MachiningTarget t = path[j];
                    wr.WriteStartElement("TaughtTarget");
                    wr.WriteAttributeString("Index", j.ToString());
                    wr.WriteElementString("Name", t.Name);
                    wr.WriteElementString("TargetType", t.TargetType.ToString());
                    wr.WriteElementString("Status", t.Status.ToString());
                    wr.WriteElementString("Move", t.Move.ToString());
                    wr.WriteElementString("Force", t.Force.ToString());
                    // Speed and Zone are already strings and are written verbatim, with no
                    // conversion.
                    wr.WriteElementString("Speed", t.Speed);
                    wr.WriteElementString("Zone", t.Zone);
                    // Uses the same RobTarget layout as the learned points, so both lists can be
                    // read by one routine.
                    SerializeHelper.WriteRobTarget(wr, t.Target);
                    wr.WriteEndElement();
                }
                wr.WriteEndElement();
                // Learned Points
                wr.WriteStartElement("LearnedTargetList");
                // The LearnedTargetList element is written for every path, but it stays empty
                // unless the path is marked Learned. In that case LearnedPointList is never read.
                if (path.Learned)
                {
                    for (int j = 0; j < path.LearnedPointList.Count; j++)
                    {
                        RobTarget t = path.LearnedPointList[j];
                        wr.WriteStartElement("LearnedTarget");
                        wr.WriteAttributeString("Index", j.ToString());
                        SerializeHelper.WriteRobTarget(wr, t);
                        wr.WriteEndElement();
                    }
                }
                wr.WriteEndElement();
                // End of Path
                wr.WriteEndElement();
            }
            // Closes PathList; the root element closes after it, and the two closes must stay in
            // this order.
            wr.WriteEndElement();  // End of PathList

            // End of MFCProjectFile
            wr.WriteEndElement();
            wr.WriteEndDocument();
            // Close flushes the buffered XML and releases the file; without it the document on
            // disk can end up incomplete.
            wr.Close();
        }
    }

    /// <summary>
    /// Each helper writes exactly one self-contained element and leaves the writer at the depth it
    /// found it.
    /// </summary>
    class SerializeHelper
    {
        /// <summary>
        /// Writes a RobTarget element with four groups in a fixed order: Trans (X, Y, Z), Rot (Q1
        /// to Q4), Robconf (Cf1, Cf4, Cf6, Cfx) and Extax (Eax_a to Eax_f).
        /// </summary>
        public static void WriteRobTarget(XmlTextWriter wr, RobTarget obj)
        {
            wr.WriteStartElement("RobTarget");
            wr.WriteStartElement("Trans");
            wr.WriteElementString("X", obj.Trans.X.ToString());
            wr.WriteElementString("Y", obj.Trans.Y.ToString());
            wr.WriteElementString("Z", obj.Trans.Z.ToString());
            wr.WriteEndElement();
            wr.WriteStartElement("Rot");
            wr.WriteElementString("Q1", obj.Rot.Q1.ToString());
            wr.WriteElementString("Q2", obj.Rot.Q2.ToString());
            wr.WriteElementString("Q3", obj.Rot.Q3.ToString());
            wr.WriteElementString("Q4", obj.Rot.Q4.ToString());
            wr.WriteEndElement();
            wr.WriteStartElement("Robconf");
            wr.WriteElementString("Cf1", obj.Robconf.Cf1.ToString());
            wr.WriteElementString("Cf4", obj.Robconf.Cf4.ToString());
            wr.WriteElementString("Cf6", obj.Robconf.Cf6.ToString());
            wr.WriteElementString("Cfx", obj.Robconf.Cfx.ToString());
            wr.WriteEndElement();
            wr.WriteStartElement("Extax");
            wr.WriteElementString("Eax_a", obj.Extax.Eax_a.ToString());
            wr.WriteElementString("Eax_b", obj.Extax.Eax_b.ToString());
            wr.WriteElementString("Eax_c", obj.Extax.Eax_c.ToString());
            wr.WriteElementString("Eax_d", obj.Extax.Eax_d.ToString());
            wr.WriteElementString("Eax_e", obj.Extax.Eax_e.ToString());
            wr.WriteElementString("Eax_f", obj.Extax.Eax_f.ToString());
            wr.WriteEndElement();
            // Closes the outer RobTarget element after the four group elements have each closed.
            wr.WriteEndElement();
        }

        /// <summary>
        /// Grinding parameters go under PressureProcessExportParameters.
        /// </summary>
        public static void WriteGrindingPara(XmlTextWriter wr, GrindingParameter obj)
        {
            wr.WriteStartElement("PressureProcessExportParameters");
            wr.WriteElementString("ForceX", obj.ForceX.ToString());
            wr.WriteElementString("ForceY", obj.ForceY.ToString());
            wr.WriteElementString("ForceZ", obj.ForceZ.ToString());
            // ForceFrame is an index; casting it to ReferenceForceFrame writes 0, 1 and 2 as Tool,
            // Wobj and Path.
            wr.WriteElementString("ForceFrame", ((ReferenceForceFrame)obj.ForceFrame).ToString());
            wr.WriteElementString("Threshold", obj.Threshold.ToString());
            wr.WriteElementString("ApproachChangeRate", obj.ApproachChangeRate.ToString());
            wr.WriteElementString("DampingPara", obj.DampingPara.ToString());
            wr.WriteElementString("TimeoutValue", obj.TimeoutValue.ToString());
            wr.WriteElementString("RetreatChangeRate", obj.RetreatChangeRate.ToString());
            wr.WriteElementString("ZeroContactForce", obj.ZeroContactForce.ToString());
            wr.WriteElementString("UseFFW", obj.UseFFW.ToString());
            wr.WriteEndElement();
        }

        /// <summary>
        /// Deburring parameters go under SpeedChangeProcessExportParameters.
        /// </summary>
        public static void WriteDeburringPara(XmlTextWriter wr, DeburringParameter obj)
        {
            wr.WriteStartElement("SpeedChangeProcessExportParameters");
            wr.WriteElementString("RefForce", obj.RefForce.ToString());
            // RecoveryName is written verbatim, with no ToString conversion.
            wr.WriteElementString("RecoveryName", obj.RecoveryName);
            wr.WriteElementString("MultiRecover", obj.MultiRecover.ToString());
            wr.WriteElementString("NonStop", obj.NonStop.ToString());
            wr.WriteEndElement();
        }
    }
}

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Controllers.Discovery;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using DRAVEVIO.Robotics.MachiningApplication;

namespace DRAVEVIO.Robotics.Process.Emulator
{
    public class DynamicCutPair
    {
        public Body WBody { get; set; }
        public Body TBody { get; set; }
        public Body CutResult { get; set; }
        public DynamicCutPair(Body wBody,Body tBody,Body[] cutResult)
        {
            WBody = wBody;
            TBody = tBody;
            JointResult(cutResult);
        }
        /// <summary>
        /// Merges all pieces left after the cut into one body by successive joins; only the first
        /// result of each join is kept. An empty array throws.
        /// </summary>
        private void JointResult(Body[] bodies)
        {
            Body tmpResult = bodies[0];
            for (int i = 1; i < bodies.Length; ++i)
            {
                Body[] tmp = tmpResult.Join(bodies[i], false);
                tmpResult = null;
                tmpResult = tmp[0];
            }
            if (tmpResult != null)
            {
                CutResult = tmpResult;
            }
        }
    }

    public static class EmulatorSubtract
    {
        public static Timer myTimer { get; set; }

        public static void StartEmulation(object emu)
        {
            if (myTimer != null)
            {
                myTimer.Dispose();
            }
            SetTimer(emu as CAMEmulator);

        }

        private static void SetTimer(CAMEmulator emu)
        {
            myTimer = new System.Windows.Forms.Timer();
            // Hook up the Tick event for the timer. 
            myTimer.Tick += (s,e) => Cut(s, e, emu);
            myTimer.Interval = EmulatorConfig.Interval;
            myTimer.Start();
        }

        /// <summary>
        /// Stops the timer while cutting so ticks never overlap. Any error disposes the timer,
        /// which ends the emulation.
        /// </summary>
        private static void Cut(object sender, EventArgs e, object emu)
        {
            try
            {
                myTimer.Stop();
                CutOnce(emu as CAMEmulator);
                myTimer.Start();
            }
            catch (Exception exception)
            {
                Logger.AddMessage(exception.ToString());
                myTimer.Dispose();
            }
        }

        private static void CutOnce(CAMEmulator ce)
        {
            try
            {
                // Cuts only when the tool is within the nearMiss distance of the workpiece or
                // touching it.
                var type = CollisionDetector.CheckCollision(ce.Workpiece.KeyPart, ce.Tool.KeyPart,EmulatorConfig.nearMiss);

                if (type == CollisionType.Touch)
                    Update(TryCut(ce), ce);
            }
            catch (Exception exception)
            {
                Logger.AddMessage(exception.ToString());
                throw;
            }
        }

        private static List<DynamicCutPair> TryCut(CAMEmulator ce)
        {
            var wBodies = ce.Workpiece.KeyPart.Bodies;
            var tBodies = ce.Tool.KeyPart.Bodies;

            List<DynamicCutPair> pair = new List<DynamicCutPair>();

            foreach (var wbody in wBodies)
            {
                foreach (var tbody in tBodies)
                {
                    // Only normal (solid) bodies are cut; other workpiece bodies are not copied
                    // into the new part.
                    if ((wbody.BodyType == BodyType.Normal) && (tbody.BodyType == BodyType.Normal))
                    {
                        Body[] result = wbody.Cut2(tbody);
                        pair.Add(new DynamicCutPair(wbody,tbody,result));
                    }
                }
            }
            return pair;
        }

        private static void Update(List<DynamicCutPair> pair,CAMEmulator ce)
        {
            try
            {
                var newPart = new Part() { Name = EmulatorItem.GetModelName() };

                Part current = newPart;
                //in dynamic, generally no group and no partInstance
                for (int i = 0; i < pair.Count; ++i)
                {
                    var p = pair[i];
                    if (p.CutResult == null)
                    {
                        // When a cut gives no result, the original workpiece body is moved over
                        // unchanged.
                        p.WBody.MoveToPart(current);
                    }
                    else
                    {
                        p.CutResult.MoveToPart(current);
                    }
                }

                ReplacePart(ce.Workpiece.KeyPart, current, ce);

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Leaves the old part in place if the new part has no bodies, so the workpiece never
        /// vanishes. Otherwise the new part replaces the old one in storage and the old part is
        /// deleted.
        /// </summary>
        private static void ReplacePart(Part oldP, Part newP, CAMEmulator ce)
        {
            if (newP.Bodies == null)
            {
                return;
            }
            if (newP.Bodies.Count == 0)
            {
                return;
            }

            ce.Workpiece.KeyPart = newP;
            var storage = EmulatorHelper.CheckStorage();
            storage.GraphicComponents.Remove(oldP, true);
            oldP.Delete();
            storage.GraphicComponents.Add(ce.Workpiece.KeyPart);
        }

        /// <summary>
        /// Throws if called before StartEmulation.
        /// </summary>
        public static void Pause()
        {
            myTimer.Stop();
        }

        public static void Stop()
        {
            if (myTimer != null)
            {
                myTimer.Stop();
                myTimer.Dispose();
            }
        }

        public static void Resume()
        {
            myTimer.Start();
        }
    }
}

/*
 * Holds the emulator's model handling and the controller that runs a session. EmulatorItem keeps
 * the key part and static helpers that search component trees for parts and bodies and fuse a
 * part's solids into one body. CAMEmulator owns the RAPID generator, the controller side and the
 * two items. Its Start rebuilds the items, checks CanRun, homes the robot, then starts the
 * subtraction and the controller; Stop ends both.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Process.Emulator
{
    public class EmulatorItem
    {
        public Part KeyPart { get; set; }

        /// <summary>
        /// The name is built from the current time in the culture's default text format.
        /// </summary>
        public static string GetModelName()
        {
            return "Emu_" + DateTime.Now.ToString();
        }

        /// <summary>
        /// Searches depth first: a part is checked directly, and a group is walked in order until
        /// the first match. Null, or any other component type, gives null.
        /// </summary>
        public static Body FindBodyByName(string bodyname, GraphicComponent res)
        {
            Body body = null;
            if (res == null) return body;
            if (res is Part)
            {
                body = (res as Part).Bodies.FirstOrDefault(a => a.Name == bodyname);
            }
            else if (res is GraphicComponentGroup)
            {
                foreach (var item in (res as GraphicComponentGroup).GraphicComponents)
                {
                    body = FindBodyByName(bodyname, item);
                    if (body != null) break;
                }
            }
            return body;
        }

        /// <summary>
        /// Appends every body of each part found under res, walking groups recursively. Null
        /// children are skipped, and other component types add nothing.
        /// </summary>
        public static void FindAllBodies(GraphicComponent res, List<Body> output)
        {
            if (output == null)
            {
                output = new List<Body>();
            }
            if (res is Part)
            {
                output.AddRange((res as Part).Bodies);
                return;
            }
            else if (res is GraphicComponentGroup)
            {
                foreach (var item in (res as GraphicComponentGroup).GraphicComponents)
                {
                    if (item != null)
                    {
                        FindAllBodies(item, output);
                    }
                }
            }
        }

        static void FindAllParts_(GraphicComponent res, List<Part> output)
        {
            if (output == null)
            {
                output = new List<Part>();
            }
            if (res is Part)
            {
                output.Add(res as Part);
                return;
            }
            else if (res is GraphicComponentGroup)
            {
                foreach (var item in (res as GraphicComponentGroup).GraphicComponents)
                {
                    if (item != null)
                    {
                        FindAllParts_(item, output);
                    }
                }
            }
        }

        /// <summary>
        /// Collects parts under every top-level component of the active station. With visibleFilte
        /// set, invisible parts are then dropped, walking backward so a removal does not shift the
        /// entries still to check.
        /// </summary>
        public List<Part> FindAllParts(bool visibleFilte)
        {
            var output = new List<Part>();
            foreach (var item in Station.ActiveStation.GraphicComponents)
            {
                List<Part> componentParts = new List<Part>();
                FindAllParts_(item, componentParts);
                output.AddRange(componentParts);
            }

            if (visibleFilte)
            {
                for (int i = output.Count - 1; i >= 0; i--)
                {
                    if (!output[i].Visible)
                    {
                        output.Remove(output[i]);
                    }
                }
            }
            return output;

        }

        /// <summary>
        /// Removes every body that is not solid, walking backward so a removal does not shift the
        /// indices still to visit.
        /// </summary>
        public static void KeepSolidBody(Part res)//Only need Keep Solid
        {
            var list = res.Bodies;
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (list[i].BodyType != BodyType.Solid)
                {
                    res.Bodies.Remove(list[i]);
                }
            }
        }

        /// <summary>
        /// Leaves res with one solid body. With solids A, B and C, A joins B into AB, then AB joins
        /// C into ABC, keeping only the first body of each join result. A copy of ABC replaces all
        /// bodies, and its global matrix is reset to identity. Null returns at once and a single
        /// solid is kept as it is. No solid shows a message and leaves the part without bodies.
        /// </summary>
        public static void KeepSolidThenJoinAll(Part res)
        {
            if (res == null) return;
            KeepSolidBody(res);
            if (res.Bodies.Count == 0)
            {
                MessageBox.Show("Please Refine Part's Bodies Contain SolidBody");
                return;
            }
            if (res.Bodies.Count == 1) return;
            var bs = res.Bodies.ToArray();
            var b = bs[0];
            for (int i = 1; i < bs.Length; i++)
            {
                var nb = b.Join(bs[i], false);
                b = null;
                b = nb[0];
            }


            if (b != null)
            {

                var nbody = b.Copy() as Body;
                b = null;
                res.Bodies.Clear();
                nbody.MoveToPart(res);
                nbody.Transform.GlobalMatrix = Matrix4.Identity;

            }
        }

        /// <summary>
        /// Removes b only when its parent is a part; otherwise nothing changes.
        /// </summary>
        static void DeleteBody(Body b)
        {
            var p = b.Parent as Part;
            if (p != null)
            {
                p.Bodies.Remove(b);
            }
        }


    }



    /// <summary>
    /// Runs one emulation session. The RAPID program and the controller are set up once in the
    /// constructor, while the workpiece and tool items are replaced on every start.
    /// </summary>
    public class CAMEmulator 
    {      

        public EmulatorRAPID EmuRAPID { get; set; }
        public EmulatorVC EmuVC { get; set; }


        private Action _onStop;
        /// <summary>
        /// Setting this also hands the action to EmuVC when it exists, so both hold the same
        /// callback.
        /// </summary>
        public Action OnStop
        {
			get {
                return _onStop;
            }
			set {
                _onStop = value;
                if(EmuVC!=null)
                {
                    EmuVC.OnStop = _onStop;
                }
            }
        }

        public EmulatorState State { get; set; }

        /// <summary>
        /// Rebuilds both items on every call, so each start copies the chosen parts afresh; the
        /// copies of the start before are removed first.
        /// </summary>
        public void ConfirmConfig(Part workpiece, Part tool,bool useMPPTool,DRAVEVIO.Robotics.MachiningApplication.CAMObject  data)
        {
            State = EmulatorState.Init;
            GraphicComponentGroup storage = EmulatorHelper.CheckStorage();            
            if (Workpiece != null && Workpiece.KeyPart != null)
            {
                storage.GraphicComponents.Remove(Workpiece.KeyPart, true);
                Workpiece.KeyPart.Delete();
            }
            if (Tool != null)
            {
                Tool.Dispose();
            }

            Workpiece = new EmuWorkPieceItem(workpiece);
            Tool = new EmuToolItem(tool,useMPPTool, data);

        }

        public CAMEmulator (DRAVEVIO.Robotics.MachiningApplication.CAMObject obj)
        {
            // The controller gets a reference back to this emulator. RAPID is generated right
            // away, before any speed is chosen in the panel.
            EmuVC = new EmulatorVC(this);         
            EmuRAPID = new EmulatorRAPID(obj);
            EmuRAPID.GenerateRAPID();
        }

        ~CAMEmulator()
        {
            if (EmulatorSubtract.myTimer != null)
                EmulatorSubtract.myTimer.Dispose();
        }

        public EmuToolItem Tool { get; set; }

        public EmuWorkPieceItem Workpiece { get; set; }

        /// <summary>
        /// True only when both items exist and both have a key part; a null workpiece or a tool
        /// with no model makes it false.
        /// </summary>
        public bool CanRun
        {
            get
            {
                if (Tool == null|| Workpiece == null)
                {
                    return false;
                }
                bool success = false;                
                if (Tool.KeyPart != null && Workpiece.KeyPart != null)
                {
                    success = true;
                }
                return success;
            }
        }

        /// <summary>
        /// ConfirmConfig must run before CanRun, since CanRun reads the items it builds. If CanRun
        /// fails, a message is shown and nothing starts. Otherwise the robot goes to its home
        /// joints, the subtraction and controller start, and the emulated workpiece replaces the
        /// original on screen.
        /// </summary>
        public bool Start(Part workpiece, Part tool, bool useMPPTool, DRAVEVIO.Robotics.MachiningApplication.CAMObject data)
        {
            GC.Collect();
            ConfirmConfig(workpiece, tool, useMPPTool,data);
            if (!CanRun)
            {
                MessageBox.Show("Models Configuration Wrong!");
                return false;
            }
            double[] joints = EmuVC.Robot.GetHomePosition();
            EmuVC.Robot.SetJointValues(joints, false);
            EmulatorSubtract.StartEmulation(this);
            EmuVC.Start();
            RefreshVisible(true);

            return true;
        }
        /// <summary>
        /// Called from the panel and from Emulator_StateChanged when the simulator stops.
        /// </summary>
        public void Stop()
        {
            State = EmulatorState.Stopped;
            EmulatorSubtract.Stop();
            EmuVC.Stop();
        }

        public void Emulator_StateChanged(Object sender, EventArgs e)
        {
            if (Simulator.State == SimulationState.Stopped)
            {
                Stop();
            }
        }

        /// <summary>
        /// True shows the emulated copy and hides the original; false does the reverse. Either part
        /// may be null and is then skipped.
        /// </summary>
        public void RefreshVisible(bool showEmu)
        {
            if (Workpiece != null)
            {
                if (Workpiece.OriginPart != null)
                    Workpiece.OriginPart.Visible = !showEmu;
                if (Workpiece.KeyPart != null)
                    Workpiece.KeyPart.Visible = showEmu;
            }
        }
    }


    public class EmulatorConfig
    {
        public static double nearMiss=0.01;
        public static int Interval = 100;
    }
}

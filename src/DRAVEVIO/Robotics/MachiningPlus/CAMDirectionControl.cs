/*
 * Keeps a WinForms direction-vector editor at unit length. Each nonzero value entered is rescaled
 * to length 1, while a zero vector is left alone. The constructor installs a reference coordinate
 * system whose only entry is a "Parent" frame, and the Transform property reads and writes that
 * frame's transform.
 */
using System;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.Math;


namespace DRAVEVIO.Robotics.MachiningPlus
{
    public class CAMDirectionControl : DRAVEVIO.Robotics.RobotStudio.Stations.Forms.DirectionControl
    {
        private RefCoordSys _refCoordSys;
        private ParentRefCoordSys _parentRefCoordSys;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Sets up the designer container, hooks normalization to ValueChanged, and installs the
        /// one-entry "Parent" reference frame list.
        /// </summary>
        public CAMDirectionControl()
        {
            InitializeComponent();
            this.ValueChanged += CAMDirectionControl_ValueChanged;
            
            _refCoordSys = new RefCoordSys();
            _parentRefCoordSys = new ParentRefCoordSys("Parent");
            _refCoordSys.Items.Add(_parentRefCoordSys);
            RefCoordSys = _refCoordSys;


        }


       
        /// <summary>
        /// Re-entry guard: assigning Value inside the handler raises ValueChanged again, and this
        /// flag makes that nested call return at once.
        /// </summary>
        bool mutex = false;
        private void CAMDirectionControl_ValueChanged(object sender, EventArgs e)
        {
            if (mutex == true)
                return;
            mutex = true;
            // A zero vector has no direction to scale, so it is skipped. For example, (3,0,4) has
            // length 5 and becomes (0.6,0,0.8).
            if ((Value.x != 0) || (Value.y != 0) || (Value.z != 0))
            {
                Vector3 v3t = Value;
                v3t.Normalize();
                Value = v3t;
            }
            mutex = false;
        }

        /// <summary>
        /// Forwards to the "Parent" entry created in the constructor.
        /// </summary>
        public Transform Transform
        {
            get
            {
                return _parentRefCoordSys.Transform;
            }
            set
            {
                _parentRefCoordSys.Transform = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }

    

}

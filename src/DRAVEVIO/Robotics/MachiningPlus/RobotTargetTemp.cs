/*
 * Holds one robot target as a pose matrix plus joint, simulated joint, external axis and
 * configuration values, each copied from an array into its own new list.
 */
using DRAVEVIO.Robotics.Math;
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    class RobotTargetTemp
    {
        public Matrix4 Mat;
        public List<float> Joint;
        public List<double> ExAxis;
        public List<short> Config;
        public List<float> SimJoint;

        /// <summary>
        /// Copying element by element means later writes to the caller's arrays do not reach these
        /// lists; a null array throws once its foreach starts.
        /// </summary>
        public RobotTargetTemp(Matrix4 mat, float[] joints, float[] simjoints, double[] exAxis, short[] config)
        {
            this.Mat = mat;
            this.Joint = new List<float>();
            this.ExAxis = new List<double>();
            this.Config = new List<short>();
            this.SimJoint = new List<float>();

            foreach (float joint in joints)
                this.Joint.Add(joint);
            foreach (float simjoint in simjoints)
                this.SimJoint.Add(simjoint);
            foreach (double extAx in exAxis)
                this.ExAxis.Add(extAx);
            foreach (short config1 in config)
                this.Config.Add(config1);
        }
    }
}

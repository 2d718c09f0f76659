using System;
using System.Collections.Generic;
using System.IO;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;


namespace DRAVEVIO.Robotics.Process.Motion
{
    using Math = System.Math;

    /// <summary>
    /// Analytic inverse kinematics for six-axis arms with a spherical wrist. Call DefineRobotDH
    /// first, then set the base, work object and tool, then call PrepareIKCalculation. The IK
    /// methods read only the matrices cached by that last call.
    /// </summary>
    public class Kin
    {
        // Robot DH Parameters
        private double L1, offset2, L3, L4A, L4B, L5;

        /// <summary>
        /// When true, joint 3 is stored as an absolute angle (internal joint 3 plus joint 2), and
        /// its limits are coupled to joint 2 through the compensate angles.
        /// </summary>
        bool isParallelArm;

        // Joints Min and Max
        double[] max_jnt_all = new double[6];
        /// <summary>
        /// Limits in radians, indexed by joint 0..5. DefineRobotDH(Mechanism) widens these by 5e-5
        /// rad on each side.
        /// </summary>
        double[] min_jnt_all = new double[6];
        // Joint Limits in deg
        double[] max_jnt_deg = new double[6];
        /// <summary>
        /// Degree copies rounded to 3 decimals. IsParallelArm compares against max_jnt_deg[2] and
        /// min_jnt_deg[2], so they must be filled before it runs.
        /// </summary>
        double[] min_jnt_deg = new double[6];

        // Compensation angle of joint 3 on parallel arm robots, in rad and in deg
        double compensateAngleHigh, compensateAngleLow;
        /// <summary>
        /// Joint 3 on a parallel arm must stay between joint2 + compensateAngleLow and joint2 +
        /// compensateAngleHigh, besides its own fixed limits.
        /// </summary>
        double compensateAngleHighDeg, compensateAngleLowDeg;

        // Scale of the error range data, by error type
        double[] errorRangeScale = new double[] { 0, 1, 3.1415926, 0, 0, 3.1415926, 3.1415926, 0, 0, 0 };

        /// <summary>
        /// Set by the IK checks to a value in [0, 0.99] that tells how far past a limit the failing
        /// value went. It is only written on some error paths, so it keeps its previous value
        /// otherwise.
        /// </summary>
        public double ErrorRangeData;

        private TcpType tcpType;
        private bool robotHoldTool = true;
        private bool objectHoldTool;

        /// <summary>
        /// Frames are 7-element arrays laid out as x, y, z, q1, q2, q3, q4, with q1 the scalar
        /// part. pPos is the robot base, opos the user frame, mPos the object frame and tPos the
        /// tool.
        /// </summary>
        private double[] pPos;
        private double[] opos;
        private double[] mPos;
        private double[] tPos;
        /// <summary>
        /// Unit 4x4 transforms stored in 16-element arrays. Index 11 holds the z translation, as
        /// the L5 flange offset shows.
        /// </summary>
        private double[] wobjPose = new double[6];
        private double[] tcpPos = new double[6];
        private double[] matrixBaseTool = new double[16];
        private double[] matrixObjectWrist = new double[16];
        private double[] matrixBaseObject = new double[16];
        /// <summary>
        /// Cached by calcMatrices and valid only until a frame or L5 changes. PrepareIKCalculation
        /// must be called again after such a change.
        /// </summary>
        private double[] matrixToolWrist = new double[16];

        // Middle sphere radius and angle
        private double r_M, r_M_alpha;

        // Formation of the DH parameters ##################
        private struct RobotDHData        // Struct for Robot DH data.
        {
            public String robotType;      // type of robot
            /// <summary>
            /// Eight values in radians and metres: L1, offset2, L3, L4A, L4B, L5,
            /// compensateAngleHigh, compensateAngleLow.
            /// </summary>
            public Double[] robotDHData;  // DH data for the robot
            public Boolean isParallelArm;
            /// <summary>
            /// jntLimit0 holds the six maximum limits and jntLimit1 the six minimums, both in
            /// radians.
            /// </summary>
            public Double[] jntLimit0;    // Rob Max Joint Limit
            public Double[] jntLimit1;    // Rob Min Joint Limit
            
            
            public RobotDHData(String rType, Double[] jntData, Boolean iParallelArm, Double[] jointLimit0, Double[] jointLimit1)
            {
                robotType = rType;
                robotDHData = jntData;
                isParallelArm = iParallelArm;
                jntLimit0 = jointLimit0;
                jntLimit1 = jointLimit1;
            }
        }
        /// <summary>
        /// Names only from the built-in catalogue. Robots added through AddRobotParameters are not
        /// listed here and cannot be selected by name.
        /// </summary>
        public List<String> RobotTypes
        {
            get
            {
                List<String> lt = new List<string>();
                foreach (RobotDHData r in listOfRobotsDH)
                {
                    lt.Add(r.robotType);
                }
                return lt;                
            }
        }
        
        #region List of robot models

        /// <summary>
        /// Each entry gives a display name, eight DH values, a parallel-arm flag, and max and min
        /// joint limits. The limits in this table are used as they stand, with no extra tolerance
        /// added.
        /// </summary>
        private readonly RobotDHData[] listOfRobotsDH = new RobotDHData[]
        { 
            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(0),
                new Double[] { 0.29, 0, 0.27, 0.07, 0.302, 0.072, 0, 0 },
                false,
                new Double[]{2.87984326579064, 1.91991217719376, 1.22178047639603, 2.79257680319093, 2.0944451023932, 6.98136700797732},
                new Double[]{-2.87984326579064, -1.91991217719376, -1.5708463267949, -2.79257680319093, -2.0944451023932, -6.98136700797732}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(16),
                new Double[] { 0.352, 0.07, 0.36, 0, 0.38, 0.065, 0, 0 },
                false,
                new Double[]{3.14164265358979, 1.91991217719376, 0.872714625997165, 3.49070850398866, 2.00717863979348, 6.98136700797732},
                new Double[]{-3.14164265358979, -1.5708463267949, -4.01430727958696, -3.49070850398866, -2.00717863979348, -6.98136700797732}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(32),
                new Double[] { 0.3991, 0, 0.35, 0.042, 0.351, 0.082, 0, 0 },
                false,
                new Double[]{3.14164265358979, 1.91991217719376, 0.872714625997165, 3.49070850398866, 2.00717863979348, 6.98136700797732},
                new Double[]{-3.14164265358979, -1.5708463267949, -4.01430727958696, -3.49070850398866, -2.00717863979348, -6.98136700797732}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(60),
                new Double[] { 0.3991, 0, 0.448, 0.042, 0.451, 0.082, 0, 0 },
                false,
                new Double[]{3.14164265358979, 1.91991217719376, 0.872714625997165, 3.49070850398866, 2.00717863979348, 6.98136700797732},
                new Double[]{-3.14164265358979, -1.5708463267949, -4.01430727958696, -3.49070850398866, -2.00717863979348, -6.98136700797732}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(88),
                new Double[] { 0.475, 0.15, 0.6, 0.12, 0.72, 0.085, 1.22173047639603, -1.13446401379631 },
                true,
                new Double[]{2.96710972839036, 1.22178047639603, 2.44351095279206, 2.61804387799149, 2.00717863979348, 5.23603775598299},
                new Double[]{-2.96710972839036, -1.22178047639603, -2.35624449019234, -2.61804387799149, -2.00717863979348, -5.23603775598299}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(118),
                new Double[] { 0.4865, 0.15, 0.475, 0, 0.6, 0.065, 0, 0 },
                false,
                new Double[]{3.14164265358979, 2.37369778271229, 0.959981088596881, 3.49070850398866, 2.00717863979348, 6.98136700797732},
                new Double[]{-3.14164265358979, -1.09960742875643, -4.10157374218667, -3.49070850398866, -2.00717863979348, -6.98136700797732}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(148),
                new Double[] { 0.4865, 0.15, 0.7, 0, 0.6, 0.065, 0, 0 },
                false,
                new Double[]{3.14164265358979, 2.61804387799149, 1.13451401379631, 3.49070850398866, 2.00717863979348, 6.98136700797732},
                new Double[]{-3.14164265358979, -1.5708463267949, -4.27610666738611, -3.49070850398866, -2.00717863979348, -6.98136700797732}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(178),
                new Double[] { 0.453, 0.16, 0.59, 0.2, 0.723, 0.2, 0, 0 },
                false,
                new Double[]{2.96710972839036, 2.61804387799149, 1.39631340159546, 2.79257680319093, 2.35624449019234, 3.49070850398866},
                new Double[]{-2.96710972839036, -1.5708463267949, -1.74537925199433, -2.79257680319093, -2.35624449019234, -3.49070850398866}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(212),
                new Double[] { 0.4865, 0.15, 0.7, 0.11, 0.64, 0.2, 0, 0 },
                false,
                new Double[]{3.14164265358979, 2.61804387799149, 1.37886010907552, 2.79257680319093, 2.35624449019234, 3.49070850398866},
                new Double[]{-3.14164265358979, -1.5708463267949, -4.1539336197465, -2.79257680319093, -1.5708463267949, -3.49070850398866}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(246),
                new Double[] { 0.615, 0.1, 0.705, 0.135, 0.755, 0.085, 1.13446401379631, -1.0471975511966 },
                true,
                new Double[]{3.14164265358979, 1.91991217719376, 3.05437619099007, 3.49070850398866, 2.0944451023932, 6.98136700797732},
                new Double[]{-3.14164265358979, -1.74537925199433, -2.79257680319093, -3.49070850398866, -2.0944451023932, -6.98136700797732}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(276),
                new Double[] { 0.615, 0.1, 0.855, 0.15, 0.8695, 0.065, 1.13446401379631, -1.0471975511966 },
                true,
                new Double[]{3.14164265358979, 1.91991217719376, 3.05437619099007, 3.22890911618951, 2.00717863979348, 6.98136700797732},
                new Double[]{-3.14164265358979, -1.74537925199433, -2.79257680319093, -3.22890911618951, -2.00717863979348, -6.98136700797732}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(308),
                new Double[] { 0.445, 0.15, 0.7, 0.115, 0.795, 0.085, 0, 0 },
                false,
                new Double[]{3.14164265358979, 2.70531034059121, 1.30904693899575, 6.98136700797732, 2.0944451023932, 6.98136700797732},
                new Double[]{-3.14164265358979, -1.65811278939461, -3.14164265358979, -6.98136700797732, -2.0944451023932, -6.98136700797732}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(338),
                new Double[] { 0.445, 0.15, 0.9, 0.115, 0.795, 0.085, 0, 0 },
                false,
                new Double[]{3.14164265358979, 2.70531034059121, 1.30904693899575, 6.98136700797732, 2.0944451023932, 6.98136700797732},
                new Double[]{-3.14164265358979, -1.65811278939461, -3.14164265358979, -6.98136700797732, -2.0944451023932, -6.98136700797732}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(368),
                new Double[] { 0.445, 0.15, 0.9, 0.15, 0.938, 0.2, 0, 0 },
                false,
                new Double[]{3.14164265358979, 2.70531034059121, 1.30904693899575, 3.05437619099008, 2.0944451023932, 6.98136700797732},
                new Double[]{-3.14164265358979, -1.65811278939461, -3.14164265358979, -3.05437619099008, -2.0944451023932, -6.98136700797732}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(402),
                new Double[] { 0.445, 0.15, 0.9, 0.15, 0.786, 0.135, 0, 0 },
                false,
                new Double[]{3.14164265358979, 2.70531034059121, 1.30904693899575, 3.05437619099008, 2.0944451023932, 6.98136700797732},
                new Double[]{-3.14164265358979, -1.65811278939461, -3.14164265358979, -3.05437619099008, -2.0944451023932, -6.98136700797732}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(436),
                new Double[] { 0.68, 0.2, 0.89, 0.15, 0.88, 0.14, 1.0471975511966, -1.0471975511966 },
                true,
                new Double[]{2.87984326579064, 1.65811278939461, 2.70531034066974, 3.49070850398866, 2.0944451023932, 6.98136700797732},
                new Double[]{-2.87984326579064, -1.22178047639603, -0.523648775598299, -3.49070850398866, -2.0944451023932, -6.98136700797732}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(466),
                new Double[] { 0.68, 0.2, 0.89, 0.15, 1.5, 0.085, 1.0471975511966, -1.0471975511966 },
                true,
                new Double[]{2.87984326579064, 1.65811278939461, 2.07699180982089, 3.49070850398866, 2.0944451023932, 6.98136700797732},
                new Double[]{-2.87984326579064, -1.22178047639603, -0.523648775598299, -3.49070850398866, -2.0944451023932, -6.98136700797732}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(500),
                new Double[] { 0.68, 0.2, 0.89, 0.15, 1.38, 0.14, 1.0471975511966, -1.0471975511966 },
                true,
                new Double[]{2.87984326579064, 1.65811278939461, 2.39115107516241, 3.49070850398866, 2.0944451023932, 6.98136700797732},
                new Double[]{-2.87984326579064, -1.22178047639603, -0.523648775598299, -3.49070850398866, -2.0944451023932, -6.98136700797732}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(534),
                new Double[] { 0.68, 0.2, 0.89, 0.15, 1.38, 0.14, 1.0471975511966, -1.0471975511966 },
                true,
                new Double[]{2.00717863979348, 1.5708463267949, 2.33879119772476, 3.49070850398866, 2.0944451023932, 6.98136700797732},
                new Double[]{-2.00717863979348, -1.22178047639603, -0.523648775598299, -3.49070850398866, -2.0944451023932, -6.98136700797732}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(568),
                new Double[] { 0.513, 0.645, 0.89, 0.15, 0.88, 0.14, 1.0471975511966, -1.0471975511966 },
                true,
                new Double[]{2.87984326579064, 2.49587083035189, 3.54306838144152, 3.49070850398866, 2.0944451023932, 6.98136700797732},
                new Double[]{-2.87984326579064, -0.384022435438752, 0.314109265358979, -3.49070850398866, -2.0944451023932, -6.98136700797732}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(602),
                new Double[] { 0.495, 0.175, 1.095, 0.175, 1.2305, 0.085, 0, 0 },
                false,
                new Double[]{3.14164265358979, 2.61804387799149, 1.30904693899575, 6.98136700797732, 2.0944451023932, 6.98136700797732},
                new Double[]{-3.14164265358979, -1.5708463267949, -3.14164265358979, -6.98136700797732, -2.0944451023932, -6.98136700797732}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(634),
                new Double[] { 0.495, 0.175, 1.095, 0.175, 1.27, 0.135, 0, 0 },
                false,
                new Double[]{3.14164265358979, 2.61804387799149, 1.30904693899575, 6.98136700797732, 2.0944451023932, 6.98136700797732},
                new Double[]{-3.14164265358979, -1.5708463267949, -3.14164265358979, -6.98136700797732, -2.18171156499291, -6.98136700797732}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(666),
                new Double[] { 0.495, 0.175, 0.9, 0.175, 0.96, 0.135, 0, 0 },
                false,
                new Double[]{3.14164265358979, 2.61804387799149, 1.30904693899575, 6.98136700797732, 2.0944451023932, 6.98136700797732},
                new Double[]{-3.14164265358979, -1.5708463267949, -3.14164265358979, -6.98136700797732, -2.18171156499291, -6.98136700797732}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(696),
                new Double[] { 0.8, 0.24, 1.05, 0.225, 1.175, 0.2, 1.1693705988362, -1.13446401379631 },
                true,
                new Double[]{3.14164265358979, 1.48357986419518, 1.91991217719376, 5.23603775598299, 2.0944451023932, 5.23603775598299},
                new Double[]{-3.14164265358979, -1.22178047639603, -0.488742190558412, -5.23603775598299, -2.0944451023932, -5.23603775598299}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(732),
                new Double[] { 0.8, 0.24, 1.05, 0.225, 1.52, 0.2, 1.1693705988362, -1.13446401379631 },
                true,
                new Double[]{3.14164265358979, 1.48357986419518, 1.91991217719376, 5.23603775598299, 2.0944451023932, 5.23603775598299},
                new Double[]{-3.14164265358979, -1.22178047639603, -0.488742190558412, -5.23603775598299, -2.0944451023932, -5.23603775598299}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(768),
                new Double[] { 0.78, 0.32, 1.075, 0.2, 1.142, 0.2, 0, 0 },
                false,
                new Double[]{3.14164265358979, 1.48357986419518, 1.22178047639603, 5.23603775598299, 2.0944451023932, 6.28323530717959},
                new Double[]{-3.14164265358979, -1.13451401379631, -3.14164265358979, -5.23603775598299, -2.0944451023932, -6.28323530717959}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(802),
                new Double[] { 0.78, 0.32, 1.075, 0.2, 1.392, 0.2, 0, 0 },
                false,
                new Double[]{3.14164265358979, 1.48357986419518, 1.22178047639603, 5.23603775598299, 2.0944451023932, 6.28323530717959},
                new Double[]{-3.14164265358979, -1.13451401379631, -3.14164265358979, -5.23603775598299, -2.0944451023932, -6.28323530717959}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(836),
                new Double[] { 0.78, 0.32, 1.075, 0.2, 1.142, 0.2, 0, 0 },
                false,
                new Double[]{3.14164265358979, 1.48357986419518, 1.22178047639603, 5.23603775598299, 2.0944451023932, 6.28323530717959},
                new Double[]{-3.14164265358979, -1.13451401379631, -3.14164265358979, -5.23603775598299, -2.0944451023932, -6.28323530717959}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(870),
                new Double[] { 0.68, 0.32, 0.975, 0.2, 0.887, 0.2, 0, 0 },
                false,
                new Double[]{2.96710972839036, 2.44351095279206, 1.22178047639603, 5.23603775598299, 2.26897802759263, 5.23603775598299},
                new Double[]{-2.96710972839036, -1.13451401379631, -3.14164265358979, -5.23603775598299, -2.26897802759263, -5.23603775598299}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(904),
                new Double[] { 0.78, 0.32, 1.075, 0.2, 1.1425, 0.2, 0, 0 },
                false,
                new Double[]{2.96710972839036, 1.48357986419518, 1.22178047639603, 5.23603775598299, 2.0944451023932, 6.28323530717959},
                new Double[]{-2.96710972839036, -1.13451401379631, -3.14164265358979, -5.23603775598299, -2.0944451023932, -6.28323530717959}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(934),
                new Double[] { 0.78, 0.32, 1.28, 0.2, 1.1425, 0.2, 0, 0 },
                false,
                new Double[]{2.96710972839036, 1.48357986419518, 1.22178047639603, 5.23603775598299, 2.0944451023932, 6.28323530717959},
                new Double[]{-2.96710972839036, -1.13451401379631, -3.14164265358979, -5.23603775598299, -2.0944451023932, -6.28323530717959}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(968),
                new Double[] { 0.78, 0.32, 1.075, 0.2, 1.3925, 0.2, 0, 0 },
                false,
                new Double[]{2.96710972839036, 1.48357986419518, 1.22178047639603, 5.23603775598299, 2.0944451023932, 6.28323530717959},
                new Double[]{-2.96710972839036, -1.13451401379631, -3.14164265358979, -5.23603775598299, -2.0944451023932, -6.28323530717959}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(1002),
                new Double[] { 0.78, 0.32, 1.28, 0.2, 1.5925, 0.2, 0, 0 },
                false,
                new Double[]{2.96710972839036, 1.48357986419518, 1.22178047639603, 5.23603775598299, 2.0944451023932, 6.28323530717959},
                new Double[]{-2.96710972839036, -1.13451401379631, -3.14164265358979, -5.23603775598299, -2.0944451023932, -6.28323530717959}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(1036),
                new Double[] { 0.78, 0.32, 1.075, 0.2, 1.1425, 0.29, 0, 0 },
                false,
                new Double[]{2.96710972839036, 1.48357986419518, 1.22178047639603, 5.23603775598299, 1.74537925199433, 5.23603775598299},
                new Double[]{-2.96710972839036, -1.13451401379631, -3.14164265358979, -5.23603775598299, -1.74537925199433, -5.23603775598299}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(1074),
                new Double[] { 0.78, 0.32, 1.28, 0.2, 1.1425, 0.29, 0, 0 },
                false,
                new Double[]{2.96710972839036, 1.48357986419518, 1.22178047639603, 5.23603775598299, 1.74537925199433, 5.23603775598299},
                new Double[]{-2.96710972839036, -1.13451401379631, -3.14164265358979, -5.23603775598299, -1.74537925199433, -5.23603775598299}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(1112),
                new Double[] { 0.78, 0.32, 1.075, 0.2, 1.3925, 0.349, 0, 0 },
                false,
                new Double[]{2.96710972839036, 1.48357986419518, 1.22178047639603, 4.36337312998582, 2.0944451023932, 6.28323530717959},
                new Double[]{-2.96710972839036, -1.13451401379631, -3.14164265358979, -4.36337312998582, -2.0944451023932, -6.28323530717959}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(1154),
                new Double[] { 0.78, 0.32, 1.075, 0.2, 1.1425, 0.349, 0, 0 },
                false,
                new Double[]{2.96710972839036, 1.48357986419518, 1.22178047639603, 4.36337312998582, 2.0944451023932, 6.28323530717959},
                new Double[]{-2.96710972839036, -1.13451401379631, -3.14164265358979, -4.36337312998582, -2.0944451023932, -6.28323530717959}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(1196),
                new Double[] { 0.78, 0.32, 1.28, 0.2, 1.1425, 0.349, 0, 0 },
                false,
                new Double[]{2.96710972839036, 1.48357986419518, 1.22178047639603, 4.36337312998582, 2.0944451023932, 6.28323530717959},
                new Double[]{-2.96710972839036, -1.13451401379631, -3.14164265358979, -4.36337312998582, -2.0944451023932, -6.28323530717959}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(1238),
                new Double[] { 0.78, 0.32, 1.075, 0.2, 1.1425, 0.349, 0, 0 },
                false,
                new Double[]{2.96710972839036, 1.48357986419518, 1.22178047639603, 4.36337312998582, 2.0944451023932, 6.28323530717959},
                new Double[]{-2.96710972839036, -1.13451401379631, -3.14164265358979, -4.36337312998582, -2.0944451023932, -6.28323530717959}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(1280),
                new Double[] { 0.78, 0.32, 1.28, 0.2, 1.592, 0.2, 0, 0 },
                false,
                new Double[]{3.14164265358979, 1.48357986419518, 1.22178047639603, 5.23603775598299, 2.0944451023932, 6.28323530717959},
                new Double[]{-3.14164265358979, -1.13451401379631, -3.14164265358979, -5.23603775598299, -2.0944451023932, -6.28323530717959}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(1314),
                new Double[] { 0.78, 0.32, 1.28, 0.2, 1.142, 0.2, 0, 0 },
                false,
                new Double[]{3.14164265358979, 1.48357986419518, 1.22178047639603, 5.23603775598299, 2.0944451023932, 6.28323530717959},
                new Double[]{-3.14164265358979, -1.13451401379631, -3.14164265358979, -5.23603775598299, -2.0944451023932, -6.28323530717959}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(1348),
                new Double[] { 0.63, 0.6, 1.28, 0.2, 2.042, 0.2, 0, 0 },
                false,
                new Double[]{3.14164265358979, 2.79257680319093, 1.22178047639603, 5.23603775598299, 2.0944451023932, 6.28323530717959},
                new Double[]{-3.14164265358979, -0.698181700797732, -3.14164265358979, -5.23603775598299, -2.0944451023932, -6.28323530717959}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(1382),
                new Double[] { 0.63, 0.6, 1.28, 0.2, 1.592, 0.2, 0, 0 },
                false,
                new Double[]{3.14164265358979, 2.79257680319093, 1.22178047639603, 5.23603775598299, 2.0944451023932, 6.28323530717959},
                new Double[]{-3.14164265358979, -0.698181700797732, -3.14164265358979, -5.23603775598299, -2.0944451023932, -6.28323530717959}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(1418),
                new Double[] { 0.63, 0.6, 1.28, 0.2, 1.142, 0.2, 0, 0 },
                false,
                new Double[]{3.14164265358979, 2.79257680319093, 1.22178047639603, 5.23603775598299, 2.0944451023932, 6.28323530717959},
                new Double[]{-3.14164265358979, -0.698181700797732, -3.14164265358979, -5.23603775598299, -2.0944451023932, -6.28323530717959}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(1454),
                new Double[] { 0.8145, 0.3, 1.28, 0.28, 1.7555, 0.2, 1.22173047639603, -1.22173047639603 },
                true,
                new Double[]{3.14164265358979, 1.48357986419518, 2.0944451023932, 5.23603775598299, 2.0944451023932, 5.23603775598299},
                new Double[]{-3.14164265358979, -0.733088285837618, -0.349115850398866, -5.23603775598299, -2.0944451023932, -5.23603775598299}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(1488),
                new Double[] { 0.8145, 0.3, 1.28, 0.28, 1.5055, 0.2, 1.22173047639603, -1.22173047639603 },
                true,
                new Double[]{3.14164265358979, 1.48357986419518, 2.0944451023932, 5.23603775598299, 2.0944451023932, 5.23603775598299},
                new Double[]{-3.14164265358979, -0.733088285837618, -0.349115850398866, -5.23603775598299, -2.0944451023932, -5.23603775598299}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(1522),
                new Double[] { 0.8145, 0.3, 0.7, 0.28, 0.893, 0.2, 1.22173047639603, -1.22173047639603 },
                true,
                new Double[]{3.14164265358979, 1.48357986419518, 2.0944451023932, 5.23603775598299, 2.0944451023932, 6.28323530717959},
                new Double[]{-3.14164265358979, -0.733088285837618, -0.349115850398866, -5.23603775598299, -2.0944451023932, -6.28323530717959}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(1556),
                new Double[] { 0.78, 0.41, 1.075, 0.165, 2.012, 0.25, 0, 0 },
                false,
                new Double[]{3.14164265358979, 1.48357986419518, 1.0472475511966, 5.23603775598299, 1.74537925199433, 6.28323530717959},
                new Double[]{-3.14164265358979, -1.0472475511966, -3.14164265358979, -5.23603775598299, -1.74537925199433, -6.28323530717959}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(1590),
                new Double[] { 0.78, 0.41, 1.075, 0.165, 1.556, 0.25, 0, 0 },
                false,
                new Double[]{3.14164265358979, 1.48357986419518, 1.0472475511966, 5.23603775598299, 1.74537925199433, 6.28323530717959},
                new Double[]{-3.14164265358979, -1.0472475511966, -3.14164265358979, -5.23603775598299, -1.74537925199433, -6.28323530717959}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(1624),
                new Double[] { 0.78, 0.41, 1.075, 0.165, 1.306, 0.25, 0, 0 },
                false,
                new Double[]{3.14164265358979, 1.48357986419518, 1.0472475511966, 5.23603775598299, 1.74537925199433, 6.28323530717959},
                new Double[]{-3.14164265358979, -1.0472475511966, -3.14164265358979, -5.23603775598299, -1.74537925199433, -6.28323530717959}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(1658),
                new Double[] { 0.78, 0.41, 1.075, 0.165, 1.056, 0.25, 0, 0 },
                false,
                new Double[]{3.14164265358979, 1.48357986419518, 1.0472475511966, 5.23603775598299, 1.74537925199433, 6.28323530717959},
                new Double[]{-3.14164265358979, -1.0472475511966, -3.14164265358979, -5.23603775598299, -1.74537925199433, -6.28323530717959}
            ),

            new RobotDHData( Controller.IRCompSupport.LocStrings.LocalizedString(1692),
                new Double[] { 0.78, 0.41, 1.075, 0.165, 1.056, 0.25, 0, 0 },
                false,
                new Double[]{3.14164265358979, 1.48357986419518, 1.0472475511966, 5.23603775598299, 1.74537925199433, 6.28323530717959},
                new Double[]{-3.14164265358979, -1.0472475511966, -3.14164265358979, -5.23603775598299, -1.74537925199433, -6.28323530717959}
            )
        };
        #endregion
        /// <summary>
        /// Filled only by AddRobotParameters and written out by ExportRobotParameters.
        /// DefineRobotDH(String) never looks up this list.
        /// </summary>
        List<RobotDHData> listOfAddedRobotsDH = new List<RobotDHData>();

        // Kinds of singularity to check for
        private enum SingularityType
        {
            None = 0,
            NearZeroModulus = 1,
            PositiveModulus = 2,
            Joint5 = 3
        }

        public Kin()
        {
            ResetFrames();
        }

        /// <summary>
        /// Puts all four frames back to identity, with zero translation and a unit quaternion whose
        /// scalar is at index 3. Stops the base frame, set by SetBase, from sharing the caller's
        /// array.
        /// </summary>
        public void ResetFrames()
        {
            pPos = new double[7];
            opos = new double[7];
            mPos = new double[7];
            tPos = new double[7];
            pPos[3] = 1;
            opos[3] = 1;
            mPos[3] = 1;
            tPos[3] = 1;
        }

        /// <summary>
        /// Gets or sets whether the robot holds the tool
        /// </summary>
        public Boolean RobotHoldTool
        {
            get
            {
                return robotHoldTool;
            }
            // Keeps the two hold flags opposite. SetTool and SetWorkObject write them separately,
            // and PrepareIKCalculation throws if both end up equal.
            set
            {
                robotHoldTool = value;
                objectHoldTool = !value;
            }
        }
		
        /// <summary>
        /// Define a robotic arm that is specified in the RobotDHData table.
        /// It can be used for defining special robots
        /// </summary>
        /// <param name="type"></param>
        public void DefineRobotDH(String type)
        {
            for (int i = 0; i < listOfRobotsDH.Length; i++)
            {
                if (type == listOfRobotsDH[i].robotType)
                {
                    L1 = listOfRobotsDH[i].robotDHData[0];
                    offset2 = listOfRobotsDH[i].robotDHData[1];
                    L3 = listOfRobotsDH[i].robotDHData[2];
                    L4A = listOfRobotsDH[i].robotDHData[3];
                    L4B = listOfRobotsDH[i].robotDHData[4];
                    L5 = listOfRobotsDH[i].robotDHData[5];

                    compensateAngleHigh = listOfRobotsDH[i].robotDHData[6];
                    compensateAngleLow = listOfRobotsDH[i].robotDHData[7];

                    compensateAngleHighDeg = Math.Round(compensateAngleHigh * 180 / Math.PI, 3);
                    compensateAngleLowDeg = Math.Round(compensateAngleLow * 180 / Math.PI, 3);

                    isParallelArm = listOfRobotsDH[i].isParallelArm;

                    for (int j = 0; j < 6; j++)
                    {
                        max_jnt_all[j] = listOfRobotsDH[i].jntLimit0[j];
                        min_jnt_all[j] = listOfRobotsDH[i].jntLimit1[j];

                        max_jnt_deg[j] = Math.Round(max_jnt_all[j] * 180 / Math.PI, 3);
                        min_jnt_deg[j] = Math.Round(min_jnt_all[j] * 180 / Math.PI, 3);
                    }

                    // r_M depends on L4A and L4B, so it must be recomputed after they are loaded.
                    calc_r_M();
                    return;
                }
            }
            throw new ArgumentException(Controller.IRCompSupport.LocStrings.LocalizedString(1726) + type);
        }
        

        /// <summary>
        /// Returns a joint 2 limit and a compensation angle in degrees, chosen by substring of the
        /// model name. The checks are tried in order, so a name that contains several keys takes
        /// the first match. An unknown name throws ArgumentException.
        /// </summary>
        private void getIRB8600Limits(String robotType, out double Jnt2, out double APComp)
        {
            const double limit600 = -60.0;
            const double limit650 = -65.0;
            const double limit700 = -70.0;
            const double limit300 = -30.0;

            const double fancomp600 = 60.0;
            const double fancomp650 = 65.0;
            const double fancomp670 = 67.0;
            const double fancomp700 = 70.0;

            if (robotType.Contains(Controller.IRCompSupport.LocStrings.LocalizedString(1772)))
            {
                Jnt2 = limit650;
                APComp = fancomp700;
                return;
            }
            
            if (robotType.Contains(Controller.IRCompSupport.LocStrings.LocalizedString(1784)))
            {
                Jnt2 = limit600;
                APComp = fancomp650;
                return;
            }

            if (robotType.Contains(Controller.IRCompSupport.LocStrings.LocalizedString(1796)) ||
                robotType.Contains(Controller.IRCompSupport.LocStrings.LocalizedString(1808)))
            {
                Jnt2 = limit600;
                APComp = fancomp600;
                return;
            }

            if (robotType.Contains(Controller.IRCompSupport.LocStrings.LocalizedString(1820)))
            {
                Jnt2 = limit650;
                APComp = fancomp670;
                return;
            }

            if (robotType.Contains(Controller.IRCompSupport.LocStrings.LocalizedString(1832)))
            {
                Jnt2 = limit700;
                APComp = fancomp700;
                return;
            }

            if (robotType.Contains(Controller.IRCompSupport.LocStrings.LocalizedString(1844)))
            {
                Jnt2 = limit300;
                APComp = fancomp670;
                return;
            }

            Jnt2 = 0;
            APComp = 0;
            throw new ArgumentException(Controller.IRCompSupport.LocStrings.LocalizedString(1726) + robotType);
        }

        
        /// <summary>
        /// Must run after the tool, work object and base are set, because it caches their product.
        /// Who holds the tool decides which chain the IK methods use.
        /// </summary>
        public void PrepareIKCalculation()
        {
            if (robotHoldTool == objectHoldTool)
            {
                throw new ArgumentException(Controller.IRCompSupport.LocStrings.LocalizedString(1856));
            }
            if (robotHoldTool)
            {
                tcpType = TcpType.MovingTcpTargetInObjectFrame;
            }
            else
            {
                tcpType = TcpType.FixedTcpTargetInObjectFrame;
            }
            calcMatrices();
        }
        
        // Calculate Middle Sphere radius ##################
        private void calc_r_M()
        {
            // Example: L4A = 0.115 and L4B = 0.795 give r_M ≈ 0.8033 and r_M_alpha ≈ 1.427 rad.
            r_M = Math.Sqrt(L4A * L4A + L4B * L4B);
            r_M_alpha = Math.Atan2(L4B, L4A);
        }

        // Sets the turn counts of joints 1, 4 and 6 into the configuration part of the joint values
        private void setConfigTurns(ref double[] joints)
        {
            double zeroTolerance = 5e-05;
            double turnTolerance = 0.0009;
            double deg90 = 1.5707963;
            double deg180 = 3.1415926;
            double deg270 = 4.71238898;
            double deg360 = 6.28318531;
            int[] quarters = new int[6];
            for (int n = 0; n < 6; n++)
            {
                if (Math.Abs(joints[n]) < zeroTolerance)
                {
                    joints[n] = 0;
                }
                if (n != 0 && n != 3 && n != 5)
                {
                    continue;
                }
                // Near an exact multiple of 90°, a small bias is added before truncation so that
                // values landing just short of the boundary still count the full quarter.
                if (Math.Abs(joints[n] - deg90) < zeroTolerance || Math.Abs(joints[n] - deg180) < zeroTolerance ||
                    Math.Abs(joints[n] - deg270) < zeroTolerance || Math.Abs(joints[n] - deg360) < zeroTolerance)
                {
                    quarters[n] = (int)((joints[n] + turnTolerance) / deg90);
                }
                else if (Math.Abs(joints[n] + deg90) < zeroTolerance || Math.Abs(joints[n] + deg180) < zeroTolerance ||
                    Math.Abs(joints[n] + deg270) < zeroTolerance)
                {
                    quarters[n] = (int)((joints[n] - turnTolerance) / deg90);
                }
                else if (Math.Abs(joints[n] + deg360) < turnTolerance)
                {
                    quarters[n] = -3;
                }
                else
                {
                    // Truncation goes toward zero, so -0.5 rad gives 0 here and becomes -1 below.
                    // 2.0 rad gives 1.
                    quarters[n] = (int)(joints[n] / deg90);
                }
            }
            // Negative angles count one quarter lower than truncation gives, so each turn count is
            // a floor of angle / 90°.
            joints[6] = joints[0] >= -turnTolerance ? quarters[0] : quarters[0] - 1;
            joints[7] = joints[3] >= -turnTolerance ? quarters[3] : quarters[3] - 1;
            joints[8] = joints[5] >= -turnTolerance ? quarters[5] : quarters[5] - 1;
            if (isParallelArm)
            {
                joints[9] = 0;
            }
        }

        // Joints Comparison Function 
        private void Joints_Comp(double[] ref_jnts_Value, ref double[][] iks, ref int sol_num, ref String exception)
        {
            exception = null;
            
            try
            {
                double[] temp = new double[10];

                double s_ref;                       // norms of vector to be compared with
                double s_t;                         // norms of comparison vector
                for (int k = 0; k < sol_num; k++)
                {
                    s_ref = 0;
                    for (int i = 0; i < 6; i++)
                    {
                        s_ref = s_ref + (iks[k][i] - ref_jnts_Value[i]) * (iks[k][i] - ref_jnts_Value[i]);
                    }

                    s_ref = Math.Sqrt(s_ref);

                    for (int j = k + 1; j < sol_num; j++)
                    {
                        s_t = 0;
                        for (int i = 0; i < 6; i++)
                        {
                            s_t = s_t + (iks[j][i] - ref_jnts_Value[i]) * (iks[j][i] - ref_jnts_Value[i]);
                        }

                        s_t = Math.Sqrt(s_t);

                        if (s_t < s_ref)
                        {
                            for (int i = 0; i < 10; i++)
                            {
                                temp[i] = iks[k][i];
                                iks[k][i] = iks[j][i];
                                iks[j][i] = temp[i];
                            }
                            s_ref = s_t;
                        }

                    }
                }
            }
            catch (Exception e)
            {
                exception = Controller.IRCompSupport.LocStrings.LocalizedString(1960) + e.Message;
            }
        }

        // Calculates the wrist center of a target, building the whole frame chain
        private void calcWristCenter(TcpType type, double[] target, ref double[] wristCenter)
        {
            double[][] m = new double[6][];
            double[] result = new double[16];
            double[] temp1 = new double[16];
            double[] temp2 = new double[16];

            for (int i = 0; i < 6; i++)
            {
                m[i] = new double[16];
                BasicMath.XFormMakeIdentity(ref m[i]);
            }

            if (type == TcpType.FixedTcpTargetInObjectFrame)
            {
                BasicMath.QuaternionToXForm(pPos, ref m[1]);
                BasicMath.QuaternionToXForm(target, ref m[0]);
                m[2][11] = L5;
                BasicMath.QuaternionToXForm(opos, ref m[4]);
                BasicMath.QuaternionToXForm(mPos, ref m[5]);
                BasicMath.QuaternionToXForm(tPos, ref m[3]);
                BasicMath.XFormInverse(m[5], ref m[5]);
                BasicMath.XFormInverse(m[4], ref m[4]);
                BasicMath.XFormInverse(m[2], ref m[2]);
                BasicMath.XFormInverse(m[0], ref m[0]);
                BasicMath.XFormInverse(m[1], ref m[1]);
                BasicMath.XFormMultiply(m[5], m[4], ref temp1);
                BasicMath.XFormMultiply(temp1, m[2], ref temp2);
                BasicMath.XFormMultiply(temp2, m[0], ref temp1);
                BasicMath.XFormMultiply(temp1, m[1], ref temp2);
                BasicMath.XFormMultiply(temp2, m[3], ref result);
            }
            else if (type == TcpType.MovingTcpTargetInObjectFrame)
            {
                BasicMath.QuaternionToXForm(mPos, ref m[5]);
                BasicMath.QuaternionToXForm(opos, ref m[4]);
                BasicMath.QuaternionToXForm(pPos, ref m[1]);
                BasicMath.QuaternionToXForm(target, ref m[0]);
                m[2][11] = L5;
                BasicMath.QuaternionToXForm(tPos, ref m[3]);
                BasicMath.XFormInverse(m[5], ref m[5]);
                BasicMath.XFormInverse(m[4], ref m[4]);
                BasicMath.XFormMultiply(m[5], m[4], ref temp1);
                BasicMath.XFormMultiply(temp1, m[1], ref temp2);
                BasicMath.XFormMultiply(temp2, m[0], ref temp1);
                BasicMath.XFormMultiply(temp1, m[2], ref temp2);
                BasicMath.XFormMultiply(temp2, m[3], ref result);
            }
            else
            {
                return;
            }
            BasicMath.XFormToQuaternion(result, ref wristCenter);
        }

        // Precalculates the constant parts of the frame chain
        private void calcMatrices()
        {
            double[] temp = new double[16];
            double[] tool = new double[16];
            double[] user = new double[16];
            double[] obj = new double[16];
            double[] flange = new double[16];
            double[] robBase = new double[16];

            BasicMath.QuaternionToXForm(pPos, ref robBase);
            BasicMath.QuaternionToXForm(opos, ref user);
            BasicMath.QuaternionToXForm(mPos, ref obj);
            BasicMath.XFormMakeIdentity(ref flange);
            flange[11] = L5;
            BasicMath.QuaternionToXForm(tPos, ref tool);
            BasicMath.XFormInverse(robBase, ref robBase);
            BasicMath.XFormInverse(flange, ref flange);
            // matrixBaseObject must be taken before obj and user are inverted in place below.
            BasicMath.XFormMultiply(robBase, user, ref temp);
            BasicMath.XFormMultiply(temp, obj, ref matrixBaseObject);
            BasicMath.XFormInverse(obj, ref obj);
            BasicMath.XFormInverse(user, ref user);
            BasicMath.XFormMultiply(robBase, tool, ref matrixBaseTool);
            BasicMath.XFormMultiply(obj, user, ref temp);
            BasicMath.XFormMultiply(temp, flange, ref matrixObjectWrist);
            BasicMath.XFormInverse(tool, ref tool);
            BasicMath.XFormMultiply(tool, flange, ref matrixToolWrist);
        }

        // Calculates the wrist center position and matrix of a target, using the precalculated matrices
        private void calcWristCenterFromTarget(TcpType type, double[] target, ref double[] wristCenter, ref double[] wristMatrix, ref String exception)
        {
            exception = null;
            try
            {
                double[] temp = new double[16];
                double[] targetMatrix = new double[16];
                BasicMath.QuaternionToXForm(target, ref targetMatrix);
                if (type == TcpType.FixedTcpTargetInObjectFrame)
                {
                    BasicMath.XFormInverse(targetMatrix, ref targetMatrix);
                    BasicMath.XFormMultiply(matrixBaseTool, targetMatrix, ref temp);
                    BasicMath.XFormMultiply(temp, matrixObjectWrist, ref wristMatrix);
                }
                else if (type == TcpType.MovingTcpTargetInObjectFrame)
                {
                    BasicMath.XFormMultiply(matrixBaseObject, targetMatrix, ref temp);
                    BasicMath.XFormMultiply(temp, matrixToolWrist, ref wristMatrix);
                }
                else
                {
                    exception = Controller.IRCompSupport.LocStrings.LocalizedString(2038);
                    return;
                }
                BasicMath.XFormToQuaternion(wristMatrix, ref wristCenter);
            }
            catch (Exception e)
            {
                exception = Controller.IRCompSupport.LocStrings.LocalizedString(2154) + e.Message;
            }
        }

        // Checks if the wrist center can be reached
        private MotionErrorType checkWristCenterReach(double[] wc, ref String exception)
        {
            exception = null;
            try
            {
                int solution;
                double jj1, XWCRo, YWCRo;
                double cosJ3J4 = 0;
                double[] j1Calc = new double[2];
                double[][] jValue = new double[3][];
                double[] joints = new double[3];
                double pi = 3.1415926;

                for (int i = 0; i < 3; i++)
                {
                    jValue[i] = new double[2];
                }

                // Joint 1 either faces the wrist center or is turned half a round away from it.
                // The second choice reaches over the back, and XWCRo then comes out negative.
                jValue[0][0] = Math.Atan2(wc[1], wc[0]);
                if (jValue[0][0] > 0)
                {
                    jValue[0][1] = jValue[0][0] - pi;
                }
                else
                {
                    jValue[0][1] = jValue[0][0] + pi;
                }

                for (int i = 0; i < 2; i++)
                {
                    // Within 0.05 rad of ±90° the cosine is near zero, so the radial distance is
                    // taken from y / sin instead, to avoid dividing by a tiny number.
                    if (Math.Abs(Math.Abs(jValue[0][i]) - pi / 2) < 0.05)
                    {
                        XWCRo = wc[1] / Math.Sin(jValue[0][i]) - offset2;
                    }
                    else
                    {
                        XWCRo = wc[0] / Math.Cos(jValue[0][i]) - offset2;
                    }
                    YWCRo = wc[2] - L1;
                    j1Calc[0] = Math.Atan2(YWCRo, XWCRo);
                    // Law of cosines at joint 2: (X² + Y² + L3² − r_M²) / (2·L3·√(X² + Y²)).
                    // Example: X² + Y² = 1, L3 = 0.7 and r_M = 0.6 give 1.13 / 1.4 ≈ 0.807. A
                    // value outside [−1, 1] means the wrist center is out of reach for this joint
                    // 1 choice.
                    cosJ3J4 = -(r_M * r_M - XWCRo * XWCRo - YWCRo * YWCRo - L3 * L3) / (2 * L3) / Math.Sqrt(XWCRo * XWCRo + YWCRo * YWCRo);

                    if (cosJ3J4 > 1 || cosJ3J4 < -1)
                    {
                        continue;
                    }

                    double alpha = Math.Acos(cosJ3J4);
                    // The elbow-up and elbow-down choices are ± the same angle, measured from the
                    // shoulder-to-wrist line.
                    jValue[1][0] = -alpha - j1Calc[0];
                    jValue[1][1] = alpha - j1Calc[0];

                    for (int j = 0; j < 2; j++)
                    {
                        jj1 = (XWCRo - L3 * Math.Cos(jValue[1][j])) / r_M;
                        if (jj1 > 1 || jj1 < -1)
                        {
                            continue;
                        }

                        double beta = Math.Acos(jj1);
                        jValue[2][0] = beta - jValue[1][j] - r_M_alpha;
                        jValue[2][1] = -beta - jValue[1][j] - r_M_alpha;

                        // Picks the joint 3 sign that puts the forearm on the wrist center side.
                        if (L3 * Math.Sin(jValue[1][j]) + YWCRo < 0)
                        {
                            solution = 0;
                        }
                        else
                        {
                            solution = 1;
                        }

                        // Keeps joint 2 within (−3π/2, π/2] before the π/2 shift below, so the
                        // result stays within ±π.
                        if (jValue[1][j] > pi / 2)
                        {
                            jValue[1][j] = jValue[1][j] - 2 * pi;
                        }

                        if (jValue[2][solution] < -2 * pi)
                        {
                            jValue[2][solution] = jValue[2][solution] + 2 * pi;
                        }

                        joints[0] = jValue[0][i];
                        joints[1] = jValue[1][j] + pi / 2;
                        if (isParallelArm)
                        {
                            joints[2] = jValue[2][solution] + joints[1];
                        }
                        else
                        {
                            joints[2] = jValue[2][solution];
                        }

                        double[] excess = new double[6];
                        if (checkMainAxesLimits(joints, ref excess) == -1)
                        {
                            return MotionErrorType.None;
                        }
                    }
                }
                return MotionErrorType.OutsideReach;
            }
            catch (Exception e)
            {
                exception = Controller.IRCompSupport.LocStrings.LocalizedString(2236) + e.Message.ToString();
            }
            return MotionErrorType.Other;
        }

        // Finds the solutions of the main axes (joints 1 to 3) for a wrist center
        private MotionErrorType findMainAxesSolutions(double[] wc, ref int solNum, ref double[][] solutions, ref String exception)
        {
            const double NoSolution = 9999.9;
            exception = null;
            solNum = 0;
            try
            {
                double jj1, XWCRo, YWCRo;
                double cosJ3J4 = 0;
                double[] j1Calc = new double[2];
                double[] joints = new double[7];
                double[][] jValue = new double[3][];
                double[][] candidates = new double[4][];
                double pi = 3.1415926;

                for (int i = 0; i < 3; i++)
                {
                    jValue[i] = new double[2];
                }
                for (int i = 0; i < 4; i++)
                {
                    candidates[i] = new double[6];
                }

                jValue[0][0] = Math.Atan2(wc[1], wc[0]);
                candidates[0][0] = jValue[0][0];
                candidates[1][0] = jValue[0][0];
                if (jValue[0][0] > 0)
                {
                    jValue[0][1] = jValue[0][0] - pi;
                }
                else
                {
                    jValue[0][1] = jValue[0][0] + pi;
                }
                candidates[2][0] = jValue[0][1];
                candidates[3][0] = jValue[0][1];

                for (int i = 0; i < 2; i++)
                {
                    if (Math.Abs(Math.Abs(jValue[0][i]) - pi / 2) < 0.05)
                    {
                        XWCRo = wc[1] / Math.Sin(jValue[0][i]) - offset2;
                    }
                    else
                    {
                        XWCRo = wc[0] / Math.Cos(jValue[0][i]) - offset2;
                    }
                    YWCRo = wc[2] - L1;
                    j1Calc[0] = Math.Atan2(YWCRo, XWCRo);
                    cosJ3J4 = -(r_M * r_M - XWCRo * XWCRo - YWCRo * YWCRo - L3 * L3) / (2 * L3) / Math.Sqrt(XWCRo * XWCRo + YWCRo * YWCRo);

                    if (cosJ3J4 > 1 || cosJ3J4 < -1)
                    {
                        candidates[2 * i][1] = NoSolution;
                        candidates[2 * i + 1][1] = NoSolution;
                    }
                    else
                    {
                        double alpha = Math.Acos(cosJ3J4);
                        jValue[1][0] = -alpha - j1Calc[0];
                        candidates[2 * i][1] = jValue[1][0];
                        jValue[1][1] = alpha - j1Calc[0];
                        candidates[2 * i + 1][1] = jValue[1][1];

                        for (int j = 0; j < 2; j++)
                        {
                            jj1 = (XWCRo - L3 * Math.Cos(jValue[1][j])) / r_M;
                            if (jj1 > 1 || jj1 < -1)
                            {
                                candidates[2 * i + j][2] = NoSolution;
                            }
                            else
                            {
                                double beta = Math.Acos(jj1);
                                jValue[2][0] = beta - jValue[1][j] - r_M_alpha;
                                jValue[2][1] = -beta - jValue[1][j] - r_M_alpha;
                                if (L3 * Math.Sin(jValue[1][j]) + YWCRo < 0)
                                {
                                    candidates[2 * i + j][2] = jValue[2][0];
                                }
                                else
                                {
                                    candidates[2 * i + j][2] = jValue[2][1];
                                }
                                solNum = solNum + 1;
                            }
                        }
                    }
                }

                if (solNum == 0)
                {
                    return MotionErrorType.OutsideReach;
                }

                // A wrist center on axis 1 leaves joint 1 undefined, so every solution is rejected
                // together.
                if (isSingular(wc, joints, SingularityType.NearZeroModulus))
                {
                    solNum = 0;
                    return MotionErrorType.Singularity;
                }

                solNum = 0;
                for (int i = 0; i < 4; i++)
                {
                    if (candidates[i][1] != NoSolution && candidates[i][2] != NoSolution)
                    {
                        candidates[i][1] = candidates[i][1] + pi / 2;
                        if (isParallelArm)
                        {
                            candidates[i][2] = candidates[i][2] + candidates[i][1];
                        }
                        if (fitMainAxesInLimits(ref candidates[i]))
                        {
                            for (int j = 0; j < 3; j++)
                            {
                                solutions[solNum][j] = candidates[i][j];
                            }
                            if (!isParallelArm)
                            {
                                // Configuration code 0, 2, 4 or 6, made from the candidate index.
                                // findWristSolutions adds 1 when joint 5 is negative, which gives
                                // codes 0..7.
                                solutions[solNum][3] = i + i;
                            }
                            solNum = solNum + 1;
                        }
                    }
                }

                if (solNum == 0)
                {
                    return MotionErrorType.OutOfRange;
                }

                // Only non-parallel arms are filtered for the elbow-stretched singularity. If
                // every solution is singular, the result is Singularity rather than an empty
                // success.
                if (!isParallelArm)
                {
                    int[] singular = new int[8];
                    int singularCount = 0;
                    for (int i = 0; i < solNum; i++)
                    {
                        if (isSingular(wc, solutions[i], SingularityType.PositiveModulus))
                        {
                            singular[singularCount++] = i;
                        }
                    }
                    if (singularCount > 0)
                    {
                        if (singularCount == solNum)
                        {
                            solNum = 0;
                            return MotionErrorType.Singularity;
                        }
                        // Relies on the singular indices being in ascending order, which the loop
                        // above gives.
                        List<double[]> remaining = new List<double[]>();
                        int j = 0;
                        for (int i = 0; i < solNum; i++)
                        {
                            if (i == singular[j])
                            {
                                j++;
                            }
                            else
                            {
                                remaining.Add(solutions[i]);
                            }
                        }
                        solNum = solNum - singularCount;
                        for (int i = 0; i < solNum; i++)
                        {
                            solutions[i] = remaining[i];
                        }
                    }
                }
                return MotionErrorType.None;
            }
            catch (Exception e)
            {
                solNum = -1;
                exception = Controller.IRCompSupport.LocStrings.LocalizedString(2318) + e.Message.ToString();
            }
            return MotionErrorType.Other;
        }

        // Finds the wrist solutions (joints 4 to 6) for each main axes solution
        private MotionErrorType findWristSolutions(double[] wristMatrix, int mainSolNum, double[][] mainSolutions, ref int solNum, ref double[][] iks, ref String exception)
        {
            exception = null;
            solNum = 0;
            try
            {
                double sumA = 0;
                double sumB = 0;
                double[] terms = new double[6];
                double[][] jt = new double[2][];
                double[][] rot = new double[2][];
                double[] m = wristMatrix;
                double[][] candidates = new double[8][];
                double pi = 3.1415926;
                double s1, c1, s23, c23, s4, c4, s5, c5;
                double singularTolerance = 5e-07;
                double theta;
                int count = 0;

                for (int i = 0; i < 2; i++)
                {
                    jt[i] = new double[6];
                }
                for (int i = 0; i < 2; i++)
                {
                    rot[i] = new double[2];
                }
                for (int i = 0; i < 8; i++)
                {
                    candidates[i] = new double[10];
                }

                // Used only when joint 5 is near zero. Joints 4 and 6 then turn about the same
                // axis, so only their sum is fixed, and it is taken from this rotation about z.
                theta = Math.Atan2(m[1], m[5]);
                for (int i = 0; i < mainSolNum; i++)
                {
                    if (isParallelArm)
                    {
                        mainSolutions[i][2] = mainSolutions[i][2] - mainSolutions[i][1];
                    }
                    mainSolutions[i][1] = mainSolutions[i][1] - pi / 2;
                    jt[0][0] = mainSolutions[i][0];
                    jt[0][1] = mainSolutions[i][1];
                    jt[0][2] = mainSolutions[i][2];

                    s1 = Math.Sin(jt[0][0]);
                    c1 = Math.Cos(jt[0][0]);
                    s23 = Math.Sin(jt[0][1] + jt[0][2]);
                    c23 = Math.Cos(jt[0][1] + jt[0][2]);

                    sumA = s1 * m[2] - c1 * m[6];
                    sumB = c1 * c23 * m[2] + s1 * c23 * m[6] - s23 * m[10];
                    // The two joint 4 answers differ by exactly π. Joint 5 changes sign between
                    // them below.
                    jt[0][3] = Math.Atan2(sumA, sumB);
                    if (jt[0][3] < 0)
                    {
                        jt[1][3] = jt[0][3] + pi;
                    }
                    else
                    {
                        jt[1][3] = jt[0][3] - pi;
                    }

                    s4 = Math.Sin(jt[0][3]);
                    c4 = Math.Cos(jt[0][3]);
                    terms[0] = -c1 * c23 * c4 * m[2] - s1 * s4 * m[2];
                    terms[1] = -s1 * c23 * c4 * m[6] + c1 * s4 * m[6];
                    terms[2] = c4 * s23 * m[10];
                    sumA = 0;
                    for (int k = 0; k < 3; k++)
                    {
                        sumA += terms[k];
                    }
                    terms[3] = c1 * s23 * m[2];
                    terms[4] = s1 * s23 * m[6];
                    terms[5] = c23 * m[10];
                    sumB = 0;
                    for (int k = 3; k < 6; k++)
                    {
                        sumB += terms[k];
                    }
                    // The +π here and the −π on joint 4 at the output match the wrist's zero
                    // position. Joint 5 is wrapped back into ±π later.
                    jt[0][4] = Math.Atan2(sumA, sumB) + pi;
                    jt[1][4] = -jt[0][4];

                    // Applies when the wrist z axis is parallel to the base z axis within 5e-7.
                    // Joint 4 is kept and joint 6 absorbs the rest, shifted by π when joint 4 is
                    // within 0.05 rad of zero.
                    if (Math.Abs(1 - Math.Abs(m[10])) < singularTolerance)
                    {
                        if (m[10] > 0)
                        {
                            for (int j = 0; j < 2; j++)
                            {
                                if (Math.Abs(jt[j][3]) > 0.05)
                                {
                                    jt[j][5] = -theta - jt[0][0];
                                }
                                else
                                {
                                    jt[j][5] = -theta - jt[0][0] + pi;
                                }
                            }
                        }
                        else
                        {
                            for (int j = 0; j < 2; j++)
                            {
                                if (Math.Abs(jt[j][3]) > 0.05)
                                {
                                    jt[j][5] = theta + jt[0][0];
                                }
                                else
                                {
                                    jt[j][5] = theta + jt[0][0] + pi;
                                }
                            }
                        }
                    }
                    else
                    {
                        s5 = Math.Sin(jt[0][4]);
                        c5 = Math.Cos(jt[0][4]);
                        rot[0][0] = -s23 * c4 * c5 + c23 * s5;
                        rot[0][1] = s23 * s4;
                        rot[1][0] = rot[0][1];
                        rot[1][1] = -rot[0][0];
                        sumA = rot[0][0] * m[9] - rot[1][0] * m[8];
                        sumB = rot[1][1] * m[8] - rot[0][1] * m[9];
                        jt[0][5] = Math.Atan2(sumA, sumB) - pi;
                        jt[1][5] = Math.Atan2(-sumA, -sumB) - pi;
                    }

                    for (int j = 0; j < 2; j++)
                    {
                        candidates[count][0] = jt[0][0];
                        candidates[count][1] = jt[0][1] + pi / 2;
                        candidates[count][2] = jt[0][2];
                        if (isParallelArm)
                        {
                            candidates[count][2] = candidates[count][2] + candidates[count][1];
                        }
                        // This shift, and the ones at 1214 and 1258, can push values past ±π. The
                        // loop below wraps joints 4..6 once.
                        candidates[count][3] = jt[j][3] - pi;
                        candidates[count][4] = jt[j][4];
                        candidates[count][5] = jt[j][5];
                        // Negative joint 5 means the flipped wrist, which is odd configuration
                        // codes.
                        if (jt[j][4] < 0)
                        {
                            candidates[count][9] = mainSolutions[i][3] + 1;
                        }
                        else
                        {
                            candidates[count][9] = mainSolutions[i][3];
                        }
                        count++;
                    }
                }

                double[] excess = new double[6];
                bool outOfRange = false;
                bool singular = false;
                solNum = 0;
                for (int i = 0; i < count; i++)
                {
                    for (int j = 3; j < 6; j++)
                    {
                        if (candidates[i][j] > pi)
                        {
                            candidates[i][j] -= pi + pi;
                        }
                        else if (candidates[i][j] < -3.14159)
                        {
                            candidates[i][j] += pi + pi;
                        }
                    }
                    outOfRange = false;
                    singular = false;
                    if (checkWristAxesLimits(candidates[i], ref excess) != -1)
                    {
                        outOfRange = true;
                    }
                    // singular keeps only the last candidate's state. Singularity is reported only
                    // when that last candidate was singular and no candidate survived.
                    if (!outOfRange && isSingular(null, candidates[i], SingularityType.Joint5))
                    {
                        singular = true;
                    }
                    if (!outOfRange && !singular)
                    {
                        for (int k = 0; k < 6; k++)
                        {
                            iks[solNum][k] = candidates[i][k];
                        }
                        iks[solNum][9] = candidates[i][9];
                        setConfigTurns(ref iks[solNum]);
                        solNum = solNum + 1;
                    }
                }

                if (solNum == 0)
                {
                    if (singular)
                    {
                        return MotionErrorType.Singularity;
                    }
                    return MotionErrorType.OutOfRange;
                }
                return MotionErrorType.None;
            }
            catch (Exception e)
            {
                solNum = -1;
                exception = Controller.IRCompSupport.LocStrings.LocalizedString(2378) + e.Message.ToString();
            }
            return MotionErrorType.Other;
        }

        // Find all possible IK solutions 
        private MotionErrorType findAllIKSolutions(double[] wc, double[] wristMatrix, ref int solNum, ref double[][] iks, ref String exception)
        {
            int mainSolNum = 0;
            MotionErrorType result;
            double[][] mainSolutions = new double[8][];
            exception = null;
            for (int i = 0; i < 8; i++)
            {
                mainSolutions[i] = new double[4];
            }
            result = findMainAxesSolutions(wc, ref mainSolNum, ref mainSolutions, ref exception);
            if (result == MotionErrorType.None)
            {
                result = findWristSolutions(wristMatrix, mainSolNum, mainSolutions, ref solNum, ref iks, ref exception);
            }
            else
            {
                solNum = mainSolNum;
            }
            return result;
        }

        // Brings joints 1 to 3 inside their limits, turning them a full round if needed
        private bool fitMainAxesInLimits(ref double[] joints)
        {
            double max, min;
            double turned = 0;
            double deg360 = 6.2831853;
            for (int i = 0; i < 3; i++)
            {
                if (i == 2 && isParallelArm)
                {
                    // Example: joint 2 = 0.5 and compensateAngleHigh = 1.134 give a joint 3
                    // maximum of min(1.634, max_jnt_all[2]).
                    max = joints[1] + compensateAngleHigh < max_jnt_all[i] ? joints[1] + compensateAngleHigh : max_jnt_all[i];
                    min = min_jnt_all[i] > joints[1] + compensateAngleLow ? min_jnt_all[i] : joints[1] + compensateAngleLow;
                }
                else
                {
                    max = max_jnt_all[i];
                    min = min_jnt_all[i];
                }
                if (joints[i] < min)
                {
                    turned = joints[i] + deg360;
                    if (min < turned && turned < max)
                    {
                        joints[i] = turned;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (joints[i] > max)
                {
                    turned = joints[i] - deg360;
                    if (min < turned && turned < max)
                    {
                        joints[i] = turned;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        // Returns the main axis (joints 1 to 3) that most exceeds its limits, -1 if none
        private int checkMainAxesLimits(double[] joints, ref double[] excess)
        {
            int worst;
            double max, min, below, above;
            double largest = 0;
            worst = -1;
            for (int i = 0; i < 3; i++)
            {
                if (i == 2 && isParallelArm)
                {
                    max = joints[1] + compensateAngleHigh < max_jnt_all[i] ? joints[1] + compensateAngleHigh : max_jnt_all[i];
                    min = min_jnt_all[i] > joints[1] + compensateAngleLow ? min_jnt_all[i] : joints[1] + compensateAngleLow;
                }
                else
                {
                    max = max_jnt_all[i];
                    min = min_jnt_all[i];
                }
                excess[i] = 0;
                if (joints[i] < min || joints[i] > max)
                {
                    below = min - joints[i];
                    above = joints[i] - max;
                    excess[i] = below > above ? below : above;
                    if (excess[i] > largest)
                    {
                        largest = excess[i];
                        worst = i;
                    }
                }
            }
            return worst;
        }

        // Returns the wrist axis (joints 4 to 6) that most exceeds its limits, -1 if none
        private int checkWristAxesLimits(double[] joints, ref double[] excess)
        {
            int worst;
            double below, above;
            double largest = 0;
            worst = -1;
            for (int i = 3; i < 6; i++)
            {
                excess[i] = 0;
                if (joints[i] < min_jnt_all[i] || joints[i] > max_jnt_all[i])
                {
                    below = min_jnt_all[i] - joints[i];
                    above = joints[i] - max_jnt_all[i];
                    excess[i] = below > above ? below : above;
                    if (excess[i] > largest)
                    {
                        largest = excess[i];
                        worst = i;
                    }
                }
            }
            return worst;
        }

        private bool isSingular(double[] wc, double[] joints, SingularityType type)
        {
            switch (type)
            {
                case SingularityType.NearZeroModulus:
                    // The threshold is the squared horizontal distance: 2.5e-7 m² is 0.5 mm from
                    // axis 1.
                    if (wc[0] * wc[0] + wc[1] * wc[1] <= 2.5e-07)
                    {
                        return true;
                    }
                    break;
                case SingularityType.PositiveModulus:
                    // Forearm and upper arm are in line, within 0.0172 rad (≈1°), at the edge of
                    // the workspace.
                    if (Math.Abs(joints[2] + r_M_alpha) < 0.0172)
                    {
                        return true;
                    }
                    break;
                case SingularityType.Joint5:
                    // Joint 5 within 0.0122 rad (≈0.7°) of zero aligns joints 4 and 6.
                    if (Math.Abs(joints[4]) < 0.0122)
                    {
                        return true;
                    }
                    break;
            }
            return false;
        }

        // Adds the solutions where joints 4 and 6 are turned a full round, if within limits
        private void addTurnSolutions(double[] solution, ref double[][] iks, ref int solNum, ref String exception)
        {
            exception = null;
            try
            {
                double deg360 = 6.2831853;
                double[] j4Values = new double[2];
                double[] j6Values = new double[3];
                int count = 1;
                j4Values[0] = solution[3];
                j4Values[1] = 9999.9999;
                j6Values[0] = solution[5];
                j6Values[1] = 9999.9999;
                j6Values[2] = 9999.9999;
                // Only one extra joint 4 turn is kept, and +360° is preferred when both directions
                // fit.
                if (solution[3] + deg360 < max_jnt_all[3])
                {
                    j4Values[1] = solution[3] + deg360;
                }
                else if (solution[3] - deg360 > min_jnt_all[3])
                {
                    j4Values[1] = solution[3] - deg360;
                }
                if (solution[5] + deg360 < max_jnt_all[5])
                {
                    j6Values[count++] = solution[5] + deg360;
                }
                if (solution[5] - deg360 > min_jnt_all[5])
                {
                    j6Values[count] = solution[5] - deg360;
                }
                for (int a = 0; a < 2; a++)
                {
                    for (int b = 0; b < 3; b++)
                    {
                        if (j4Values[a] != 9999.9999 && j6Values[b] != 9999.9999)
                        {
                            solution[3] = j4Values[a];
                            solution[5] = j6Values[b];
                            for (int d = 0; d < 6; d++)
                            {
                                iks[solNum][d] = solution[d];
                            }
                            iks[solNum][9] = solution[9];
                            setConfigTurns(ref iks[solNum]);
                            solNum = solNum + 1;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                solNum = -1;
                exception = Controller.IRCompSupport.LocStrings.LocalizedString(2454) + e.Message.ToString();
            }
        }

        // Returns the joint value, turned a full round if that is within limits and closer to the previous value
        private double closestTurn(double value, double previous, double max, double min)
        {
            double deg360 = 6.2831853;
            double candidate, best, diff;
            double bestDiff = Math.Abs(value - previous);
            best = value;
            for (int sign = -1; sign < 2; sign += 2)
            {
                candidate = value + deg360 * sign;
                diff = Math.Abs(candidate - previous);
                if (candidate < max && candidate > min && diff <= bestDiff)
                {
                    bestDiff = diff;
                    best = candidate;
                }
            }
            return best;
        }

        // Checks if joints 1, 4 or 6 change more than 90 degrees
        private bool hasLargeJointChange(double[] joints, double[] prevJoints, ref double change)
        {
            double limit = 1.57079;
            int[] axes = new int[] { 0, 3, 5 };
            for (int i = 0; i < 3; i++)
            {
                change = Math.Abs(prevJoints[axes[i]] - joints[axes[i]]);
                if (change > limit)
                {
                    return true;
                }
            }
            change = 0;
            return false;
        }
        
        /// <summary>
        /// Maps a value to its fraction of the scale for the error type, indexed by the enum's
        /// integer value. Example: 1.57 with scale 3.1415926 gives 0.5. Results are capped at 0.99,
        /// and a scale of 0 always yields 0.99.
        /// </summary>
        private double errorRange(MotionErrorType type, double value)
        {
            double scale = errorRangeScale[(int)type];
            double absValue = Math.Abs(value);
            if (absValue >= scale)
            {
                return 0.99;
            }
            return absValue / scale;
        }

        // Finds the IK solution in a given configuration
        private MotionErrorType solveInConfig(double[] wc, double[] wristMatrix, int[] config, ref double[] solution, ref String exception)
        {
            exception = null;
            double pi = 3.1415926;
            int worst;
            double[] excess = new double[6];
            double jj1, alpha, j1Calc, XWCRo, YWCRo, cosJ3J4;
            try
            {
                cosJ3J4 = 0;
                solution[0] = Math.Atan2(wc[1], wc[0]);
                if (config[0] == 1)
                {
                    if (solution[0] > 0)
                    {
                        solution[0] -= pi;
                    }
                    else
                    {
                        solution[0] += pi;
                    }
                }
                if (Math.Abs(Math.Abs(solution[0]) - pi / 2) < 0.05)
                {
                    XWCRo = wc[1] / Math.Sin(solution[0]) - offset2;
                }
                else
                {
                    XWCRo = wc[0] / Math.Cos(solution[0]) - offset2;
                }
                YWCRo = wc[2] - L1;
                j1Calc = Math.Atan2(YWCRo, XWCRo);
                cosJ3J4 = -(r_M * r_M - XWCRo * XWCRo - YWCRo * YWCRo - L3 * L3) / (2 * L3) / Math.Sqrt(XWCRo * XWCRo + YWCRo * YWCRo);
                if (cosJ3J4 > 1 || cosJ3J4 < -1)
                {
                    ErrorRangeData = errorRange(MotionErrorType.OutsideReach, cosJ3J4);
                    return MotionErrorType.OutsideReach;
                }
                alpha = Math.Acos(cosJ3J4);
                if (config[1] == 0)
                {
                    solution[1] = -alpha - j1Calc;
                }
                else
                {
                    solution[1] = alpha - j1Calc;
                }
                jj1 = (XWCRo - L3 * Math.Cos(solution[1])) / r_M;
                if (jj1 > 1 || jj1 < -1)
                {
                    ErrorRangeData = errorRange(MotionErrorType.OutsideReach, jj1);
                    return MotionErrorType.OutsideReach;
                }
                alpha = Math.Acos(jj1);
                if (L3 * Math.Sin(solution[1]) + YWCRo < 0)
                {
                    solution[2] = alpha - solution[1] - r_M_alpha;
                }
                else
                {
                    solution[2] = -alpha - solution[1] - r_M_alpha;
                }
                if (isSingular(wc, solution, SingularityType.NearZeroModulus))
                {
                    solution[10] = 2;
                    return MotionErrorType.Singularity;
                }
                solution[1] = solution[1] + pi / 2;
                if (isParallelArm)
                {
                    solution[2] = solution[2] + solution[1];
                }
                if (!fitMainAxesInLimits(ref solution))
                {
                    ErrorRangeData = errorRange(MotionErrorType.OutOfRange, 0);
                    return MotionErrorType.OutOfRange;
                }
                if (!isParallelArm)
                {
                    // Same code as findMainAxesSolutions: 2·(2·config[0] + config[1]). The parity
                    // bit for joint 5 is added later.
                    solution[9] = (config[0] + config[0] + config[1]) * 2;
                }
                if (!isParallelArm && isSingular(wc, solution, SingularityType.PositiveModulus))
                {
                    solution[10] = 3;
                    return MotionErrorType.Singularity;
                }
            }
            catch (Exception e)
            {
                exception = Controller.IRCompSupport.LocStrings.LocalizedString(2552) + e.Message.ToString();
                return MotionErrorType.Other;
            }

            try
            {
                double sumA = 0;
                double sumB = 0;
                double[] terms = new double[6];
                double[][] jt = new double[2][];
                double[][] rot = new double[2][];
                double[] m = wristMatrix;
                double s1, c1, s23, c23, s4, c4, s5, c5;
                // This is twice as loose as the 5e-7 used in findWristSolutions, so near-singular
                // poses may be handled differently by the two paths.
                double singularTolerance = 1e-06;
                double theta;

                for (int i = 0; i < 2; i++)
                {
                    jt[i] = new double[3];
                }
                for (int i = 0; i < 2; i++)
                {
                    rot[i] = new double[2];
                }
                // Returns to the internal convention for the wrist algebra, then restores the
                // output convention at 1832.
                if (isParallelArm)
                {
                    solution[2] = solution[2] - solution[1];
                }
                solution[1] = solution[1] - pi / 2;

                s1 = Math.Sin(solution[0]);
                c1 = Math.Cos(solution[0]);
                s23 = Math.Sin(solution[1] + solution[2]);
                c23 = Math.Cos(solution[1] + solution[2]);

                sumA = s1 * m[2] - c1 * m[6];
                sumB = c1 * c23 * m[2] + s1 * c23 * m[6] - s23 * m[10];
                jt[0][0] = Math.Atan2(sumA, sumB);
                if (jt[0][0] < 0)
                {
                    jt[1][0] = jt[0][0] + pi;
                }
                else
                {
                    jt[1][0] = jt[0][0] - pi;
                }

                s4 = Math.Sin(jt[0][0]);
                c4 = Math.Cos(jt[0][0]);
                terms[0] = -c1 * c23 * c4 * m[2] - s1 * s4 * m[2];
                terms[1] = -s1 * c23 * c4 * m[6] + c1 * s4 * m[6];
                terms[2] = c4 * s23 * m[10];
                sumA = 0;
                for (int k = 0; k < 3; k++)
                {
                    sumA += terms[k];
                }
                terms[3] = c1 * s23 * m[2];
                terms[4] = s1 * s23 * m[6];
                terms[5] = c23 * m[10];
                sumB = 0;
                for (int k = 3; k < 6; k++)
                {
                    sumB += terms[k];
                }
                jt[0][1] = Math.Atan2(sumA, sumB) + pi;
                jt[1][1] = -jt[0][1];

                theta = Math.Atan2(m[1], m[5]);
                if (Math.Abs(1 - Math.Abs(m[10])) < singularTolerance)
                {
                    if (m[10] > 0)
                    {
                        for (int j = 0; j < 2; j++)
                        {
                            if (Math.Abs(jt[j][0]) > 0.05)
                            {
                                jt[j][2] = -theta - solution[0];
                            }
                            else
                            {
                                jt[j][2] = -theta - solution[0] + pi;
                            }
                        }
                    }
                    else
                    {
                        for (int j = 0; j < 2; j++)
                        {
                            if (Math.Abs(jt[j][0]) > 0.05)
                            {
                                jt[j][2] = theta + solution[0];
                            }
                            else
                            {
                                jt[j][2] = theta + solution[0] + pi;
                            }
                        }
                    }
                }
                else
                {
                    s5 = Math.Sin(jt[0][1]);
                    c5 = Math.Cos(jt[0][1]);
                    rot[0][0] = -s23 * c4 * c5 + c23 * s5;
                    rot[0][1] = s23 * s4;
                    rot[1][0] = rot[0][1];
                    rot[1][1] = -rot[0][0];
                    sumA = rot[0][0] * m[9] - rot[1][0] * m[8];
                    sumB = rot[1][1] * m[8] - rot[0][1] * m[9];
                    jt[0][2] = Math.Atan2(sumA, sumB) - pi;
                    jt[1][2] = Math.Atan2(-sumA, -sumB) - pi;
                }

                for (int j = 0; j < 2; j++)
                {
                    if (jt[j][1] > pi)
                    {
                        jt[j][1] -= pi + pi;
                    }
                    else if (jt[j][1] < -pi)
                    {
                        jt[j][1] += pi + pi;
                    }
                }

                int chosen;
                // Chooses whichever of the two wrist answers has the requested sign of joint 5.
                // Zero counts as positive.
                if (config[2] == 0)
                {
                    chosen = jt[0][1] >= 0 ? 0 : 1;
                }
                else
                {
                    chosen = jt[0][1] >= 0 ? 1 : 0;
                }
                solution[3] = jt[chosen][0];
                solution[4] = jt[chosen][1];
                solution[5] = jt[chosen][2];

                solution[1] = solution[1] + pi / 2;
                if (isParallelArm)
                {
                    solution[2] = solution[2] + solution[1];
                }
                solution[3] = solution[3] - pi;
                // Only joints 4 and 6. Joint 5 was already wrapped above.
                for (int n = 3; n < 6; n += 2)
                {
                    if (solution[n] > pi)
                    {
                        solution[n] -= pi + pi;
                    }
                    else if (solution[n] < -3.14159)
                    {
                        solution[n] += pi + pi;
                    }
                }
                setConfigTurns(ref solution);
                // Must come after setConfigTurns, which does not touch index 9 on non-parallel
                // arms.
                if (!isParallelArm && solution[4] < 0)
                {
                    solution[9] = solution[9] + 1;
                }
                // Main axes were checked earlier, so only the wrist limits remain.
                if ((worst = checkWristAxesLimits(solution, ref excess)) != -1)
                {
                    ErrorRangeData = errorRange(MotionErrorType.OutOfRange, excess[worst]);
                    return MotionErrorType.OutOfRange;
                }
                if (isSingular(null, solution, SingularityType.Joint5))
                {
                    solution[10] = 5;
                    return MotionErrorType.Singularity;
                }
            }
            catch (Exception e)
            {
                exception = Controller.IRCompSupport.LocStrings.LocalizedString(2646) + e.Message.ToString();
                return MotionErrorType.Other;
            }
            return MotionErrorType.None;
        }

        private void setBaseFrame(double[] baseFrame)
        {
            pPos = baseFrame;
        }

        /// <summary>
        /// Stores the caller's arrays themselves, so later changes to them affect the next
        /// PrepareIKCalculation.
        /// </summary>
        public void KinematicsSetWorkObject(double[] inFrameUser, double[] inFrameObject)
        {
            opos = inFrameUser;
            mPos = inFrameObject;
        }

        public void KinematicsSetTool(double[] inFrameTool)
        {
            tPos = inFrameTool;
        }

        public void SetBase(Matrix4 baseMatrix)
        {
            double[] baseFrame = new double[] { baseMatrix.Translation.x, baseMatrix.Translation.y, baseMatrix.Translation.z,
                baseMatrix.Quaternion.q1, baseMatrix.Quaternion.q2, baseMatrix.Quaternion.q3, baseMatrix.Quaternion.q4 };
            setBaseFrame(baseFrame);
        }

        /// <summary>
        /// True when any main-axis solution reaches the wrist center within the main joint limits.
        /// Wrist orientation and wrist limits are not checked.
        /// </summary>
        public bool ReachabilityToWristCenterPos(Matrix4 iM, out string msg)
        {
            msg = null;
            try
            {
                double[] target = new double[] { iM.Translation.x, iM.Translation.y, iM.Translation.z,
                    iM.Quaternion.q1, iM.Quaternion.q2, iM.Quaternion.q3, iM.Quaternion.q4 };
                double[] wristCenter = new double[7];
                double[] wristMatrix = new double[16];
                calcWristCenterFromTarget(tcpType, target, ref wristCenter, ref wristMatrix, ref msg);
                if (msg == null && checkWristCenterReach(wristCenter, ref msg) == MotionErrorType.None)
                {
                    return true;
                }
                return false;
            }
            catch (IndexOutOfRangeException e)
            {
                msg = Controller.IRCompSupport.LocStrings.LocalizedString(2744) + e.Message;
            }
            return false;
        }

        /// <summary>
        /// Returns the number of solutions written into outSolutionList (48 rows of 10, room for up
        /// to 8 base solutions with 6 turn variants each), or −1 on error. With includeTurns, the
        /// base solutions are copied first, because the list is rewritten from index 0 with their
        /// turn variants.
        /// </summary>
        public int GetAllIKSolutions(Matrix4 iM, out double[][] outSolutionList, out string msg, bool includeTurns)
        {
            int solNum = 0;
            msg = null;
            outSolutionList = null;
            try
            {
                double[] target = new double[] { iM.Translation.x, iM.Translation.y, iM.Translation.z,
                    iM.Quaternion.q1, iM.Quaternion.q2, iM.Quaternion.q3, iM.Quaternion.q4 };
                double[] wristCenter = new double[7];
                double[] wristMatrix = new double[16];
                calcWristCenterFromTarget(tcpType, target, ref wristCenter, ref wristMatrix, ref msg);
                if (msg == null)
                {
                    outSolutionList = new double[48][];
                    for (int i = 0; i < 48; i++)
                    {
                        outSolutionList[i] = new double[10];
                    }
                    findAllIKSolutions(wristCenter, wristMatrix, ref solNum, ref outSolutionList, ref msg);
                    if (msg != null)
                    {
                        solNum = -1;
                    }
                    else if (includeTurns)
                    {
                        double[][] baseSolutions = new double[8][];
                        int baseCount = solNum;
                        solNum = 0;
                        for (int i = 0; i < baseCount; i++)
                        {
                            baseSolutions[i] = new double[10];
                            for (int j = 0; j < 10; j++)
                            {
                                baseSolutions[i][j] = outSolutionList[i][j];
                            }
                        }
                        for (int i = 0; i < baseCount; i++)
                        {
                            addTurnSolutions(baseSolutions[i], ref outSolutionList, ref solNum, ref msg);
                        }
                    }
                }
                else
                {
                    solNum = -1;
                }
            }
            catch (IndexOutOfRangeException e)
            {
                solNum = -1;
                msg = Controller.IRCompSupport.LocStrings.LocalizedString(2834) + e.Message;
            }
            return solNum;
        }

        /// <summary>
        /// outSolution is always allocated, 11 long, even on failure.
        /// </summary>
        public MotionErrorType GetIKSolutionInConfig(Matrix4 iM, int[] config, out double[] outSolution, out string msg)
        {
            msg = null;
            outSolution = new double[11];
            try
            {
                double[] target = new double[] { iM.Translation.x, iM.Translation.y, iM.Translation.z,
                    iM.Quaternion.q1, iM.Quaternion.q2, iM.Quaternion.q3, iM.Quaternion.q4 };
                double[] wristCenter = new double[7];
                double[] wristMatrix = new double[16];
                calcWristCenterFromTarget(tcpType, target, ref wristCenter, ref wristMatrix, ref msg);
                if (msg == null)
                {
                    return solveInConfig(wristCenter, wristMatrix, config, ref outSolution, ref msg);
                }
            }
            catch (IndexOutOfRangeException e)
            {
                msg = Controller.IRCompSupport.LocStrings.LocalizedString(2834) + e.Message;
            }
            return MotionErrorType.Other;
        }

        /// <summary>
        /// baseSolution and prevJoints need at least 6 values, and baseSolution index 9 too. Joints
        /// 1, 4 and 6 are turned toward the previous values. Joints 2, 3 and 5 are copied as they
        /// are.
        /// </summary>
        public MotionErrorType GetJointsClose2Prev(double[] baseSolution, double[] prevJoints, out double[] outSolution, out string msg)
        {
            msg = null;
            outSolution = new double[10];
            outSolution[0] = closestTurn(baseSolution[0], prevJoints[0], max_jnt_all[0], min_jnt_all[0]);
            outSolution[1] = baseSolution[1];
            outSolution[2] = baseSolution[2];
            outSolution[3] = closestTurn(baseSolution[3], prevJoints[3], max_jnt_all[3], min_jnt_all[3]);
            outSolution[4] = baseSolution[4];
            outSolution[5] = closestTurn(baseSolution[5], prevJoints[5], max_jnt_all[5], min_jnt_all[5]);
            if (!isParallelArm)
            {
                outSolution[9] = baseSolution[9];
            }
            setConfigTurns(ref outSolution);
            // Opposite signs of joint 5 mean a wrist flip. The error range uses the geometric mean
            // of the two magnitudes, e.g. 0.2 and −0.05 give 0.1.
            if (outSolution[4] * prevJoints[4] < 0)
            {
                ErrorRangeData = errorRange(MotionErrorType.WristFlip, Math.Sqrt(-outSolution[4] * prevJoints[4]));
                return MotionErrorType.WristFlip;
            }
            double change = 0;
            if (hasLargeJointChange(outSolution, prevJoints, ref change))
            {
                ErrorRangeData = errorRange(MotionErrorType.LargeJointChange, change);
                return MotionErrorType.LargeJointChange;
            }
            return MotionErrorType.None;
        }
        
        /// <summary>
        /// Test the movement from start to cirPoint and then to toPoint,
        /// to judge if the movement has circle uncertainty.
        /// </summary>
        /// <param name="start">The start matrix</param>
        /// <param name="cirPoint">The circle point matrix</param>
        /// <param name="toPoint">The target point matrix</param>
        /// <returns></returns>
        public static MotionErrorType CheckMoveCircle(Matrix4 start, Matrix4 cirPoint, Matrix4 toPoint)
        {
            Vector3 startTranslation = start.Translation;
            if (startTranslation.Distance(toPoint.Translation) < 0.0002)
            {
                return MotionErrorType.CircleUncertain;
            }
            Vector3 startTran = start.Translation;
            if (startTran.Distance(cirPoint.Translation) < 0.0002)
            {
                return MotionErrorType.CircleUncertain;
            }
            if ((cirPoint.Translation - start.Translation).Angle(
                toPoint.Translation - start.Translation) < 0.0349)
            {
                return MotionErrorType.CircleUncertain;
            }
            return MotionErrorType.None;
        }
        
        /// <summary>
        /// Get a configure data that according to the input joint values
        /// The reference variable config will be set to the corresponding configure data
        /// The return value is 0, or the kind of singularity found (2, 3 or 5)
        /// </summary>
        /// <param name="joints"></param>
        /// <param name="config"></param>
        /// <returns></returns>
        public int GetConfigFromJointValue(double[] joints, ref int[] config)
        {
            double[] positionOfIntersection = new double[2];    // the intersection position of upperArm, d4 and d3
            double d3ad4len;
            double third = joints[2];
            if (isParallelArm)
                third = joints[2] - joints[1];

            d3ad4len = offset2 + L3 * Math.Sin(joints[1]) + r_M * Math.Sin(joints[1] + third + r_M_alpha);
            positionOfIntersection[0] = d3ad4len * Math.Cos(joints[0]);
            positionOfIntersection[1] = d3ad4len * Math.Sin(joints[0]);

            if (d3ad4len > 0)
            {
                config[0] = 0;
            }
            else
            {
                config[0] = 1;
            }
            if (isParallelArm)
            {
                config[1] = 0;
            }
            else
            {
                if (joints[2] + r_M_alpha > 0)
                {
                    config[1] = 0;
                }
                else
                {
                    config[1] = 1;
                }
            }

            if (joints[4] > 0)
            {
                config[2] = 0;
            }
            else
            {
                config[2] = 1;
            }



            if (isSingular(positionOfIntersection, joints, SingularityType.NearZeroModulus))
            {
                return 2;
            }

            if (!isParallelArm && isSingular(positionOfIntersection, joints, SingularityType.PositiveModulus))
            {
                return 3;
            }

            if (isSingular(positionOfIntersection, joints, SingularityType.Joint5))
            {
                return 5;
            }
            
            return 0;                             // No singularity
        }

        // Generate test matrices on a half sphere
        internal Matrix4[] GenerateMatix4TestHalfSphere(double range)
        {
            if (range > 1 || range < 0)
            {
                range = 0.9;
            }
            Matrix4[] matrixs = new Matrix4[13 * 11 * 2];
            double main_sphere_r = L3 + r_M + L5;
            double robot_max_out_radii = Math.Sqrt((L3 + L4A) * (L3 + L4A) + (L4B + L5) * (L4B + L5));
            // Pulls both radii inward from the extremes by half the gap, scaled by (1 − range).
            double main_sphere_r_max_offset = (main_sphere_r - robot_max_out_radii) / 2 * (1 - range);
            double YOffsetOfArm = L1;
            double requireR = main_sphere_r - main_sphere_r_max_offset;
            for (int i = 0; i < 13 * 11 * 2; i++)
            {
                int i_ = i % 13;
                int k_ = i % 143 / 13;
                int j_ = i / 143;
                if (j_ > 0)
                {
                    requireR = robot_max_out_radii + main_sphere_r_max_offset;
                }

                double alpha1 = (double)i_ * Math.PI / 12.0f;
                double alpha2 = (double)(k_ - 5) * Math.PI / 10.0f;
                double z = requireR * Math.Sin(alpha2) + YOffsetOfArm;
                double temp = requireR * Math.Cos(alpha2) + offset2;
                double x = temp * Math.Cos(alpha1);
                double y = temp * Math.Sin(alpha1);

                Vector3 translation = new Vector3(x, y, z);
                Vector3 eulerzyx = new Vector3(0, Math.PI / 2 - alpha2, alpha1);

                matrixs[i].Translation = translation;
                matrixs[i].EulerZYX = eulerzyx;
            }
            return matrixs;
        }

        /// <summary>
        /// Configured the dh data with a RobotStudio Mechanism.
        /// </summary>
        /// <param name="mech"></param>
        public void DefineRobotDH(Mechanism mech)
        {
            double _tolerance = 0.00005;
            if (mech.MechanismType != MechanismType.SerialArmRobot)
            {
                throw new ArgumentException(Controller.IRCompSupport.LocStrings.LocalizedString(2896));
            }
            DenavitHartenbergParameters[] dhData = mech.GetDenavitHartenbergParameters();
            Matrix4 a = mech.GetJointTransform(0);

            L1 = a.t[2];
            offset2 = dhData[1].A;
            L3 = dhData[2].A;
            L4A = dhData[3].A;
            L4B = dhData[3].D;
            double flanOffset = mech.GetFlanges()[0].Offset.Translation.x;
            L5 = Math.Round((flanOffset - dhData[3].D - dhData[1].A), 5);
            if (mech.ModelName.StartsWith(Controller.IRCompSupport.LocStrings.LocalizedString(2950)))
            {
                L5 = 0.082;
            }            
            // Static limits must be loaded and their degree copies filled before IsParallelArm,
            // which compares against them.
            mech.GetStaticJointLimits(out min_jnt_all, out max_jnt_all);
            for (int i = 0; i < 6; i++)
            {
                max_jnt_all[i] += _tolerance;
                min_jnt_all[i] -= _tolerance;
                max_jnt_deg[i] = Math.Round(max_jnt_all[i] * 180 / Math.PI, 3);
                min_jnt_deg[i] = Math.Round(min_jnt_all[i] * 180 / Math.PI, 3);
            }
            isParallelArm = IsParallelArm(mech);
            compensateAngleHighDeg = 0;
            compensateAngleLowDeg = 0;
            if (isParallelArm)
            {
                // Yields degrees, which are converted to radians below.
                getIRB8600Limits(mech.ModelName, out compensateAngleLowDeg, out compensateAngleHighDeg);
            }
            compensateAngleHigh = compensateAngleHighDeg * Math.PI / 180;
            compensateAngleLow = compensateAngleLowDeg * Math.PI / 180;

            calc_r_M();
        }
        

        // Add a given robot, and then record its robot parameters
        internal void AddRobotParameters(Mechanism mech)
        {
            DefineRobotDH(mech);

            RobotDHData robotDH;
            robotDH = new RobotDHData(mech.ModelName, new Double[8], isParallelArm, new Double[6], new Double[6]);

            robotDH.robotType = mech.ModelName;
            robotDH.robotDHData[0] = L1;
            robotDH.robotDHData[1] = offset2;
            robotDH.robotDHData[2] = L3;
            robotDH.robotDHData[3] = L4A;
            robotDH.robotDHData[4] = L4B;
            robotDH.robotDHData[5] = L5;
            robotDH.robotDHData[6] = compensateAngleHigh;
            robotDH.robotDHData[7] = compensateAngleLow;
            robotDH.isParallelArm = isParallelArm;
            for (int i = 0; i < 6; i++)
            {
                robotDH.jntLimit0[i] = max_jnt_all[i];
                robotDH.jntLimit1[i] = min_jnt_all[i];
            }
            listOfAddedRobotsDH.Add(robotDH);
        }

        // Saving the added robot parameters to file
        internal void ExportRobotParameters(string fileName)
        {
            using (StreamWriter outfile = new StreamWriter(fileName))
            {
                foreach (RobotDHData rDHData in listOfAddedRobotsDH)
                {
                    String dhString = "";
                    String jlString0 = "";
                    String jlString1 = "";
                    for (int i = 0; i < 8; i++)
                    {
                        // Values are written with the current culture's ToString. TrimEnd removes
                        // only ',' characters.
                        dhString += rDHData.robotDHData[i].ToString() + Controller.IRCompSupport.LocStrings.LocalizedString(2968);
                    }
                    for (int j = 0; j < 6; j++)
                    {
                        jlString0 += rDHData.jntLimit0[j].ToString() + Controller.IRCompSupport.LocStrings.LocalizedString(2968);
                    }
                    for (int k = 0; k < 6; k++)
                    {
                        jlString1 += rDHData.jntLimit1[k].ToString() + Controller.IRCompSupport.LocStrings.LocalizedString(2968);
                    }
                    dhString = dhString.TrimEnd(',');
                    jlString0 = jlString0.TrimEnd(',');
                    jlString1 = jlString1.TrimEnd(',');
                    outfile.WriteLine(Controller.IRCompSupport.LocStrings.LocalizedString(2974) + rDHData.robotType
                        + Controller.IRCompSupport.LocStrings.LocalizedString(3018) + dhString
                        + Controller.IRCompSupport.LocStrings.LocalizedString(3052) + rDHData.isParallelArm.ToString()
                        + Controller.IRCompSupport.LocStrings.LocalizedString(3060) + jlString0
                        + Controller.IRCompSupport.LocStrings.LocalizedString(3092) + jlString1
                        + Controller.IRCompSupport.LocStrings.LocalizedString(3126));
                }
            }
        }
		
        /// <summary>
        /// Check if the mechanism is a parallel arm
        /// Since in RobotStudio Robot Mechanism did not provide a public member for getting 
        /// result that contains if it is parallel, I choose to judge if it is a parallel arm according to
        /// the joint limits defined in the Mechanism.
        /// </summary>
        /// <param name="mech">Mechanism</param>
        /// <returns>If it is a parallel arm return true, or to false</returns>
        public Boolean IsParallelArm(Mechanism mech)
        {
            double[] jointsMin = new double[6];
            double[] jointsMax = new double[6];
            double[] jntMaxDeg = new double[6];
            double[] jntMinDeg = new double[6];
            mech.GetJointLimits(out jointsMin, out jointsMax);

            // Converts the values from radians into degrees
            for (int i = 0; i < 6; i++)
            {
                jntMaxDeg[i] = Math.Round(jointsMax[i] * 180 / Math.PI, 3);
                jntMinDeg[i] = Math.Round(jointsMin[i] * 180 / Math.PI, 3);
            }
            
            // Joint 3 with a tolerance of 1 deg
            if (Math.Abs(max_jnt_deg[2] - jntMaxDeg[2]) > 1 || Math.Abs(jntMinDeg[2] - min_jnt_deg[2]) > 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        
        // This can be moved to TcpData for defining kinematics interface
        public void SetWorkObject(RsWorkObject rsWobj, Mechanism robot)
        {
            objectHoldTool = rsWobj.RobotHold;
            Matrix4 workObject;
            if (objectHoldTool)
            {
                workObject = rsWobj.UserFrame.Matrix;
            }
            else
            {
                // A work object not held by the robot is expressed relative to the robot's own
                // global frame.
                workObject = robot.Transform.GlobalMatrix.Inverse() * rsWobj.UserFrame.GlobalMatrix;
            }
            double[] wobj = new double[] { workObject.Translation.x, workObject.Translation.y, workObject.Translation.z,
                workObject.Quaternion.q1, workObject.Quaternion.q2, workObject.Quaternion.q3, workObject.Quaternion.q4 };

            double[] objFrame = new double[] { rsWobj.ObjectFrame.Matrix.Translation.x, rsWobj.ObjectFrame.Matrix.Translation.y, rsWobj.ObjectFrame.Matrix.Translation.z,
                rsWobj.ObjectFrame.Matrix.Quaternion.q1, rsWobj.ObjectFrame.Matrix.Quaternion.q2, rsWobj.ObjectFrame.Matrix.Quaternion.q3, rsWobj.ObjectFrame.Matrix.Quaternion.q4 };
            KinematicsSetWorkObject(wobj, objFrame);
        }

        // This can be moved to ToolData for defining kinematics interface
        public void SetTool(RsToolData rsTool, Mechanism robot)
        {
            robotHoldTool = rsTool.RobotHold;
            Matrix4 tool;
            if (robotHoldTool)
            {
                tool = rsTool.Frame.Matrix;
            }
            else
            {
                // A tool not held by the robot is expressed relative to the robot's own global
                // frame.
                tool = robot.Transform.GlobalMatrix.Inverse() * rsTool.Frame.GlobalMatrix;
            }
            double[] tl = new double[] { tool.Translation.x, tool.Translation.y, tool.Translation.z,
                tool.Quaternion.q1, tool.Quaternion.q2, tool.Quaternion.q3, tool.Quaternion.q4 };
            KinematicsSetTool(tl);
        }

        public enum TcpType
        {
            None = 0,
            FixedTcpTargetInObjectFrame = 1,
            MovingTcpTargetInObjectFrame = 2
        }
    }

}

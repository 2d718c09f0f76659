/*
 * Holds the kinematic description of a six-axis arm, filled either by copying a row of the
 * built-in name-keyed table or by reading a Mechanism's DH parameters, flange offset and joint
 * limits. Both loaders write the same fields: link lengths, wrist offset, joint limits in radians
 * plus degree copies rounded to three decimals, joint-3 coupling bounds and a parallel-arm flag.
 * On the mechanism path the degree limits must be filled before IsParallelArm compares them with
 * the general limits. AddRobotParameters keeps a copy of each mechanism result in a list, and
 * ExportRobotParameters writes that list as constructor lines shaped like the table's rows.
 */
using System;
using System.Collections.Generic;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;

namespace DRAVEVIO.Robotics.Process.Motion.InternerTool
{
    /// <summary>
    /// Kinematic parameters of a robot, taken from a mechanism or from the built-in robot table.
    /// Joint limits in the table include a small margin.
    /// </summary>
    public class ObsoleteKin
    {
        /// <summary>
        /// Snapshots appended by AddRobotParameters, one per call, and written out by
        /// ExportRobotParameters. Nothing shown removes entries, so adding the same mechanism twice
        /// gives two identical export lines.
        /// </summary>
        private List<RobotParameter> exportList = new List<RobotParameter>();                    //save robot parameters

        /// <summary>
        /// Robot kinematics input parameters
        /// </summary>
        #region

        //fixed parameters defined by ABB robot
        private double HeightJoint2;        // z, Coordinates of Joint2 origin frame in base frame
        /// <summary>
        /// Table slot 1, or the A of DH row 1 on the mechanism path. Slots 0 to 5 of a table row
        /// map in order onto this field group, starting with HeightJoint2.
        /// </summary>
        private double DistanceJoint21;     // Distance joint2 & joint1 (a1).
        /// <summary>
        /// Table slot 2, or the A of DH row 2 on the mechanism path.
        /// </summary>
        private double DistanceJoint32;     // Distance joint3 & joint2 (a2).
        /// <summary>
        /// Table slot 3, or the A of DH row 3 on the mechanism path.
        /// </summary>
        private double DistanceJoint43;     // Distance joint3 & joint4 (a3)
        /// <summary>
        /// Table slot 4, or the D of DH row 3 on the mechanism path, where the same value is also
        /// subtracted from the flange offset to derive DHWristOffset.
        /// </summary>
        private double LengthUpperArm;      // Distance from Joint3 to last joint 
        /// <summary>
        /// Table slot 5. On the mechanism path it is the flange x offset minus LengthUpperArm minus
        /// DistanceJoint21, rounded to five decimals, e.g. 0.45 - 0.30 - 0.05 = 0.10.
        /// </summary>
        private double DHWristOffset;
        /// <summary>
        /// Set from the row's flag, or by IsParallelArm on the mechanism path. Only when it is true
        /// does the mechanism path fetch nonzero joint-3 coupling bounds; otherwise the bounds stay
        /// zero.
        /// </summary>
        private bool DHParallelArm;         // Flag of Joint3's motion range, true: Joint3 motion range is different with other robot

        // Joint3 couple bounds, used for parallel arm robots
        private double DHCoupleBoundMaxJ3Rad;
        /// <summary>
        /// On the name path this is read from table slot 7. On the mechanism path it is converted
        /// from the degree value, so the radian and degree fields describe the same bound either
        /// way.
        /// </summary>
        private double DHCoupleBoundMinJ3Rad;
        /// <summary>
        /// Degree copies of the coupling bounds. They are rounded to three decimals when derived
        /// from table radians, and taken unrounded from GetJoint3CoupleBounds on the mechanism
        /// path.
        /// </summary>
        private double DHCoupleBoundMaxJ3;
        private double DHCoupleBoundMinJ3;

        /// <summary>
        /// input data
        /// </summary>
        public double ErrorRangeData; //Data error range for DK check

        /// <summary>
        /// Joint limits in radians and in degrees
        /// </summary>
        private double[] DHMaxLimitRad = new double[6];
        /// <summary>
        /// Lower limits in radians, one per joint, with index 0 for joint 1. The name path copies
        /// values into this array. The mechanism path replaces the array with the one
        /// GetStaticJointLimits returns and then widens it by the margin.
        /// </summary>
        private double[] DHMinLimitRad = new double[6];

        /// <summary>
        /// Degree limits derived from the radian arrays and rounded to three decimals, e.g. 2.0 rad
        /// becomes 114.592. IsParallelArm reads index 2 of these arrays.
        /// </summary>
        private double[] DHMaxLimit = new double[6];
        private double[] DHMinLimit = new double[6];
        

        /// <summary>
        /// Input data by user
        /// </summary>
        private TcpType mTcpType;								// Define TCP type 

        private double[] MotionErrorRange = new double[] { 0, 1, 3.1415926, 0, 0, 3.1415926, 3.1415926 };	// Data error range for DK check
        /// <summary>
        /// The RobotHoldTool setter keeps this flag opposite to bWobjRobotHold, so after any set
        /// exactly one of the two is true. The defaults already satisfy this.
        /// </summary>
        private bool bToolRobotHold = true;				              // Flag for Tool hold or Work frame hold by robot 
        private bool bWobjRobotHold = false;                                      
        /// <summary>
        /// Each frame array has seven slots: translation in 0 to 2 and a quaternion in 3 to 6.
        /// ResetFrames replaces all four frame arrays with new ones.
        /// </summary>
        private double[] mFrameBase;						   // Base frame pose refers WORLD frame [ tran.x, tran.y, tran.z, rot.q1, rot.q2...]	
        /// <summary>
        /// Same seven-slot layout as mFrameBase, and reset in the same way.
        /// </summary>
        private double[] mFrameUser;						   // Use frame refers Base frame [ tran.x, tran.y, tran.z, rot.q1, rot.q2...]
        private double[] mFrameObject;						   // Object frame refers User [tran.x, tran.y, tran.z, rot.q1, rot.q2...]
        /// <summary>
        /// Same seven-slot layout; ResetFrames gives it zero translation and a rotation with only
        /// q1 nonzero.
        /// </summary>
        private double[] mFrameTool;						   // Tool frame refers Tool0 [tran.x, tran.y, tran.z, rot.q1, rot.q2...]

        /// <summary>
        /// Pre-calculated data
        /// </summary>
        private double[] Sin_DHalpha = new double[6];          // Saved sin(DHalpha)for Theta calculation
        private double[] Cos_DHalpha = new double[6];          // Saved cos(DHalpha)for Theta calculation

        // Homogeneous matrix for converting tcp target to joint 6
        private double lengthLink3;                            // Joint 6 - Joint 3						
        private double angleLink3Rad;                          // Angle from Joint3->frame 0 to Joint3->Joint6	

        private double[] FixedTcpPre = new double[16];      // So far is not be used
        private double[] FixedTcpPos = new double[16];
        private double[] MovingTcpPre = new double[16];     // So far is not be used
        private double[] MovingTcpPos = new double[16];

        /// <summary>
        /// Definition of IRB robot parameters
        /// </summary>
        private RobotParameter[] robots = new RobotParameter[] 
        {new RobotParameter("IRB120", 
        new double [] { 0.290, 0, 0.27, 0.07, 0.302, 0.072,0,0 },
        false,  //Paralle Arm
        new double[]{2.87984326579064,1.9199121771937645,1.221780476396035,2.792576803190928,2.0944451023931955,6.98136700797732},  //MaxLimitRad
        new double[]{-2.87984326579064,-1.9199121771937645,-1.5708463267948965,-2.792576803190928,-2.0944451023931955,-6.98136700797732}),   //MinLimitRad
        new RobotParameter("IRB140",
        new double [] { 0.352, 0.07, 0.36, 0, 0.38, 0.065,0,0 },
        false,   //Paralle Arm
        new double[]{3.14164265358979,1.9199121771937645, 0.872714625997165,3.490708503988658,2.0071786397934775, 6.98136700797732},  //MaxLimitRad
        new double[]{-3.14164265358979, -1.5708463267948965,-4.01430727958696, -3.490708503988658, -2.0071786397934775, -6.98136700797732}),  //MinLimitRad

        new RobotParameter("IRB1410_5_144",
        new double [] { 0.475, 0.150, 0.600, 0.12, 0.72, 0.085,1.22173047639603,-1.13446401379631},
        true,    //Paralle Arm
        new double[]{2.967109728390359,1.2217804763960349, 2.44351095279206, 2.61804387799149, 2.0071786397934775, 5.236037755982990},  //MaxLimitRad
        new double[]{-2.9671097283903590,  -1.2217804763960349, -2.3562444901923396, -2.6180438779914902, -2.0071786397934775, -5.2360377559829900}),  //MinLimit

        new RobotParameter("IRB1600_x_120",
        new double [] { 0.4865, 0.15, 0.475, 0, 0.6, 0.065,0,0 },
        false,      //Paralle Arm
        new double[]{3.14164265358979,2.373697782712292,0.959981088596881,3.490708503988658, 2.00717863979348,6.98136700797732},  //MaxLimitRad
        new double[]{-3.14164265358979, -1.099607428756432, -4.101573742186670, -3.490708503988658, -2.007178639793478, -6.98136700797732}),  //MinLimitRad
        
        new RobotParameter("IRB1600_x_145",
        new double [] { 0.4865, 0.15, 0.700, 0, 0.6, 0.065,0,0 },
        false,      //Paralle Arm
        new double[]{3.14164265358979,2.618043877991490,1.13451401379631,3.490708503988658, 2.00717863979348,6.98136700797732},  //MaxLimitRad
        new double[]{-3.14164265358979,-1.5708463267948965, -4.276106667386112, -3.490708503988658, -2.007178639793478, -6.98136700797732}),  //MinLimitRad

        new RobotParameter("IRB1520ID_4_150", 
        new double [] { 0.4530, 0.160, 0.590, 0.20, 0.723, 0.200,0,0 },
        false,      //Paralle Arm
        new double[]{2.967109728390359,2.618043877991490,1.39631340159546,2.792576803190928, 2.35624449019234,3.490708503988658},  //MaxLimitRad
        new double[]{-2.967109728390359, -1.5708463267948965, -1.74537925199433, -2.792576803190928, -2.35624449019234, -3.490708503988658}),  //MinLimitRad

        new RobotParameter("IRB1600ID_4_150",
        new double[] { 0.4865, 0.150, 0.700, 0.110, 0.640, 0.200,0,0 },
        false,      //Paralle Arm
        new double[]{3.14164265358979,2.618043877991490,1.37886010907552,2.792576803190928, 2.35624449019234,3.490708503988658},  //MaxLimitRad
        new double[]{-3.14164265358979,-1.5708463267948965, -4.1539336197465, -2.792576803190928,-1.5708463267948965, -3.490708503988658}),  //MinLimit

        new RobotParameter("IRB2400_x_150",
        new double [] { 0.615, 0.100, 0.705, 0.135, 0.755, 0.085, 1.13446401379631,-1.0471975511966},
        true,  //Paralle Arm
        new double[]{3.14164265358979,1.91991217719376,3.05437619099007,3.49070850398866, 2.0944451023932,6.98136700797732},  //MaxLimitRad
        new double[]{-3.14164265358979,-1.74537925199433,-2.79257680319093, -3.49070850398866, -2.0944451023932,-6.98136700797732}), //MinLimitRad

        new RobotParameter("IRB2400L_x_180",
        new double [] { 0.615, 0.100, 0.855, 0.150, 0.8695, 0.065, 1.13446401379631,-1.0471975511966},  
        true,          //ParalleArm
        new double[]{3.14164265358979,1.91991217719376,3.05437619099007,3.22890911618951, 2.00717863979348,6.98136700797732},   //MaxLimitRad
        new double[]{-3.14164265358979, -1.74537925199433, -2.79257680319093, -3.22890911618951,-2.00717863979348,-6.98136700797732}),  //MinLimitRad

        new RobotParameter("IRB2600_x_165",
        new double [] { 0.445, 0.15, 0.7, 0.115, 0.795, 0.085,0,0 },
        false,
        new double[]{3.14164265358979,2.70531034059121,1.30904693899575,6.98136700797732,2.0944451023931955,6.98136700797732},  //MaxLimitRad
        new double[]{-3.14164265358979,-1.65811278939461,-3.14164265358979,-6.98136700797732,-2.0944451023931955,-6.98136700797732}),
        
        new RobotParameter("IRB2600_x_185",
        new double [] { 0.445, 0.15, 0.9, 0.115, 0.795, 0.085,0,0 },
        false,
        new double[]{3.14164265358979,2.70531034059121,1.30904693899575,6.98136700797732,2.0944451023931955,6.98136700797732},  //MaxLimitRad
        new double[]{-3.14164265358979,-1.65811278939461,-3.14164265358979,-6.98136700797732,-2.0944451023931955,-6.98136700797732}),

        new RobotParameter("IRB2600ID_x_200",
        new double [] { 0.445, 0.15, 0.9, 0.150, 0.938, 0.200,0,0 },
        false,
        new double[]{3.14164265358979,2.705310340591210,1.30904693899575,3.05437619099008, 2.0944451023932,6.98136700797732},  //MaxLimitRad
        new double[]{-3.14164265358979,-1.658112789394610,-3.14164265358979, -3.05437619099008, -2.0944451023932,-6.98136700797732}),

        new RobotParameter("IRB2600ID_x_185",
        new double [] { 0.445, 0.15, 0.9, 0.150, 0.786, 0.135,0,0 },
        false,
        new double[]{3.14164265358979,2.705310340591210,1.30904693899575,3.05437619099008, 2.0944451023932,6.98136700797732},  //MaxLimitRad
        new double[]{-3.14164265358979,-1.658112789394610,-3.14164265358979, -3.05437619099008, -2.0944451023932,-6.98136700797732}),

        new RobotParameter("IRB4400_x_196", 
        new double [] { 0.680, 0.200, 0.890, 0.15, 0.88, 0.140, 1.0471975511966,-1.0471975511966},
        true,      //ParalleArm
        new double[]{2.87984326579064,1.65811278939461,2.70531034066974,3.49070850398866, 2.0944451023931955,6.98136700797732},  //MaxLimitRad
        new double[]{-2.87984326579064, -1.2217804763960349,-0.523648775598299, -3.49070850398866,-2.0944451023932, -6.98136700797732}),	//MinLimitRad

        new RobotParameter("IRB4400L_10_255", 
        new double [] { 0.680, 0.200, 0.890, 0.150, 1.500, 0.085, 1.0471975511966,-1.0471975511966 },
        true,           //ParalleArm
        new double[]{2.87984326579064,1.65811278939461,2.07699180982089,3.49070850398866, 2.0944451023931955,6.98136700797732},  //MaxLimitRad
        new double[]{-2.87984326579064, -1.22178047639603, -0.523648775598299, -3.49070850398866, -2.0944451023932, -6.98136700797732}),    //MinLimitRad

        new RobotParameter("IRB4400L_30_243",
        new double [] { 0.680, 0.200, 0.890, 0.15, 1.380, 0.140, 1.0471975511966,-1.0471975511966},
        true,         //ParalleArm
        new double[]{2.87984326579064,1.65811278939461,2.39115107516241,3.49070850398866, 2.0944451023931955,6.98136700797732},    //MaxLimitRad
        new double[]{-2.87984326579064, -1.22178047639603, -0.523648775598299, -3.49070850398866, -2.0944451023932, -6.98136700797732}),	 //MinLimitRad

        new RobotParameter("IRB4400S_30_243",
        new double [] { 0.680, 0.200, 0.890, 0.150, 1.380, 0.140, 1.0471975511966,-1.0471975511966},
        true,          //ParalleArm
        new double[]{2.00717863979348,1.570846326794897,2.338791197724757,3.49070850398866, 2.0944451023931955,6.98136700797732},  //MaxLimitRad
        new double[]{-2.00717863979348, -1.22178047639603, -0.523648775598299, -3.49070850398866, -2.0944451023932, -6.98136700797732}),	//MinLimitRad

        new RobotParameter("IRB4450S_30_240",
        new double [] { 0.513, 0.645, 0.890, 0.15, 0.880,0.14,1.0471975511966,-1.0471975511966},
        true,     //ParalleArm
        new double[]{2.87984326579064,2.49587083035189,3.54306838144152,3.49070850398866, 2.0944451023931955,6.98136700797732},  //MaxLimitRad
        new double[]{-2.87984326579064,-0.3840224354387516, 0.3141092653589792, -3.49070850398866, -2.0944451023932, -6.98136700797732}),

        new RobotParameter("IRB4600_20_250", 
        new double [] { 0.495, 0.175, 1.095, 0.175, 1.2305, 0.085,0,0 },
        false,
        new double[]{3.14164265358979,  2.61804387799149, 1.30904693899575, 6.98136700797732,  2.0944451023931955, 6.98136700797732},    //MaxLimitRad
        new double[]{-3.14164265358979,-1.5708463267948965,-3.14164265358979, -6.98136700797732,-2.0944451023931955,-6.98136700797732}),

        new RobotParameter("IRB4600_40_255", 
        new double [] { 0.495, 0.175, 1.095, 0.175, 1.27, 0.135,0,0 },
        false,
        new double[]{3.14164265358979,  2.61804387799149, 1.30904693899575, 6.98136700797732, 2.0944451023931955, 6.98136700797732},  //MaxLimitRad
        new double[]{-3.14164265358979,-1.5708463267948965,-3.14164265358979, -6.98136700797732, -2.181711564992910, -6.98136700797732}),  //MinLimitRad

        new RobotParameter("IRB4600_x_205", 
        new double [] { 0.495, 0.175, 0.900, 0.175, 0.96, 0.135 ,0,0},
        false,
        new double[]{3.14164265358979,  2.61804387799149, 1.30904693899575, 6.98136700797732, 2.0944451023931955, 6.98136700797732},
        new double[]{-3.14164265358979,-1.5708463267948965,-3.14164265358979, -6.98136700797732, -2.181711564992910, -6.98136700797732}),


        new RobotParameter("IRB6400R_200_250",
        new double [] { 0.800, 0.24, 1.050, 0.225, 1.175, 0.200, 1.1693705988362,-1.13446401379631 },
        true,         //ParalleArm
        new double[]{3.14164265358979,  1.48357986419518, 1.91991217719376, 5.23603775598299, 2.0944451023931955, 5.23603775598299},
        new double[]{-3.14164265358979, -1.22178047639603, -0.488742190558412, -5.23603775598299, -2.0944451023932, -5.23603775598299}),
        new RobotParameter("IRB6400R_200_280", 
        new double [] { 0.800, 0.24, 1.050, 0.225, 1.520, 0.200, 1.1693705988362,-1.13446401379631 },
        true,        //ParalleArm
        new double[]{3.14164265358979,  1.48357986419518, 1.91991217719376, 5.23603775598299, 2.0944451023931955, 5.23603775598299},
        new double[]{-3.14164265358979, -1.22178047639603, -0.488742190558412, -5.23603775598299, -2.0944451023932, -5.23603775598299}),

        new RobotParameter("IRB6600_175_255", 
        new double [] { 0.78, 0.32, 1.075, 0.200, 1.142 , 0.200,0,0 },
        false,
        new double[]{3.14164265358979,  1.48357986419518, 1.22178047639603, 5.23603775598299, 2.0944451023931955, 6.28323530717959},  //MaxLimitRad
        new double[]{-3.14164265358979, -1.13451401379631, -3.14164265358979, -5.23603775598299, -2.0944451023931955, -6.28323530717959}), 

        new RobotParameter("IRB6600_175_280", 
        new double [] { 0.78, 0.32, 1.075, 0.200, 1.392 ,0.200,0,0 },
        false,
        new double[]{3.14164265358979,  1.48357986419518, 1.22178047639603, 5.23603775598299, 2.0944451023931955, 6.28323530717959},  //MaxLimitRad
        new double[]{-3.14164265358979, -1.13451401379631, -3.14164265358979, -5.23603775598299, -2.0944451023931955, -6.28323530717959}), 
        
        new RobotParameter("IRB6600_225_255", 
        new double [] { 0.78, 0.32, 1.075, 0.200, 1.142 , 0.200,0,0 },
        false,
        new double[]{3.14164265358979,  1.48357986419518, 1.22178047639603, 5.23603775598299, 2.0944451023931955, 6.28323530717959},  //MaxLimitRad
        new double[]{-3.14164265358979, -1.13451401379631, -3.14164265358979, -5.23603775598299, -2.0944451023931955, -6.28323530717959}), 

        
        new RobotParameter("IRB6620_150_220", 
        new double [] { 0.68, 0.32, 0.975, 0.200, 0.887 , 0.200,0,0 },
        false,
        new double[]{2.96710972839036,  2.44351095279206, 1.22178047639603, 5.23603775598299, 2.2689780275926325, 5.23603775598299},
        new double[]{-2.96710972839036, -1.13451401379631, -3.14164265358979, -5.23603775598299, -2.2689780275926325, -5.23603775598299}),


        new RobotParameter("IRB6640_x_255",
        new double [] { 0.780, 0.32, 1.075, 0.200, 1.1425, 0.200,0,0 },
        false,
        new double[]{2.96710972839036,  1.48357986419518, 1.22178047639603, 5.23603775598299, 2.0944451023931955, 6.28323530717959},  //MaxLimitRad
        new double[]{-2.96710972839036, -1.13451401379631, -3.14164265358979, -5.23603775598299, -2.0944451023931955, -6.28323530717959}), 
        
        new RobotParameter("IRB6640_205_275",      
        new double [] { 0.780, 0.32, 1.280, 0.200, 1.1425, 0.200,0,0 },
        false,
        new double[]{2.96710972839036,  1.48357986419518, 1.22178047639603, 5.23603775598299, 2.0944451023931955, 6.28323530717959},  //MaxLimitRad
        new double[]{-2.96710972839036, -1.13451401379631, -3.14164265358979, -5.23603775598299, -2.0944451023931955, -6.28323530717959}), 
        
        new RobotParameter("IRB6640_185_280",
        new double [] { 0.780, 0.32, 1.075, 0.200,  1.3925, 0.200,0,0},
        false,
        new double[]{2.96710972839036,  1.48357986419518, 1.22178047639603, 5.23603775598299, 2.0944451023931955, 6.28323530717959},  //MaxLimitRad
        new double[]{-2.96710972839036, -1.13451401379631, -3.14164265358979, -5.23603775598299, -2.0944451023931955, -6.28323530717959}), 
          
        new RobotParameter("IRB6640_130_320",
        new double [] { 0.780, 0.32, 1.280, 0.200, 1.5925, 0.200,0,0},
        false,
        new double[]{2.96710972839036,  1.48357986419518, 1.22178047639603, 5.23603775598299, 2.0944451023931955, 6.28323530717959},  //MaxLimitRad
        new double[]{-2.96710972839036, -1.13451401379631, -3.14164265358979, -5.23603775598299, -2.0944451023931955, -6.28323530717959}), 

       new RobotParameter("IRB6640ID_200_255",
        new double [] { 0.780, 0.32, 1.075, 0.200,  1.1425, 0.290,0,0},
        false,
        new double[]{2.96710972839036,  1.48357986419518, 1.22178047639603, 5.23603775598299, 1.74537925199433, 5.23603775598299},  //MaxLimitRad
        new double[]{-2.96710972839036, -1.13451401379631, -3.14164265358979, -5.23603775598299, -1.74537925199433, -5.23603775598299}), 
        new RobotParameter("IRB6640ID_170_275",
        new double [] { 0.780, 0.32, 1.280, 0.200,  1.1425, 0.290,0,0},       
        false,
        new double[]{2.96710972839036,  1.48357986419518, 1.22178047639603, 5.23603775598299, 1.74537925199433, 5.23603775598299},  //MaxLimitRad
        new double[]{-2.96710972839036, -1.13451401379631, -3.14164265358979, -5.23603775598299, -1.74537925199433, -5.23603775598299}),
         
        new RobotParameter("IRB6640_165_280_DP6",
        new double [] { 0.780, 0.32, 1.075, 0.200,  1.3925, 0.349,0,0},
        false,
        new double[]{2.96710972839036,  1.48357986419518, 1.22178047639603, 4.36337312998582, 2.0944451023931955, 6.28323530717959},  //MaxLimitRad
        new double[]{-2.96710972839036, -1.13451401379631, -3.14164265358979, -4.36337312998582, -2.0944451023931955, -6.28323530717959}), 

        new RobotParameter("IRB6640_150_255_DP6",
        new double [] { 0.780, 0.32, 1.075, 0.200,  1.1425, 0.349,0,0},
        false,
        new double[]{2.96710972839036,  1.48357986419518, 1.22178047639603, 4.36337312998582, 2.0944451023931955, 6.28323530717959},  //MaxLimitRad
        new double[]{-2.96710972839036, -1.13451401379631, -3.14164265358979, -4.36337312998582, -2.0944451023931955, -6.28323530717959}), 

        new RobotParameter("IRB6640_185_275_DP6",
        new double [] { 0.780, 0.32, 1.280, 0.200,  1.1425, 0.349,0,0},
        false,
        new double[]{2.96710972839036,  1.48357986419518, 1.22178047639603, 4.36337312998582, 2.0944451023931955, 6.28323530717959},  //MaxLimitRad
        new double[]{-2.96710972839036, -1.13451401379631, -3.14164265358979, -4.36337312998582, -2.0944451023931955, -6.28323530717959}), 

        new RobotParameter("IRB6640_200_255_DP6",
        new double [] { 0.780, 0.32, 1.075, 0.200,  1.1425, 0.349,0,0},
        false,
        new double[]{2.96710972839036,  1.48357986419518, 1.22178047639603, 4.36337312998582, 2.0944451023931955, 6.28323530717959},  //MaxLimitRad
        new double[]{-2.96710972839036, -1.13451401379631, -3.14164265358979, -4.36337312998582, -2.0944451023931955, -6.28323530717959}),            

        new RobotParameter("IRB6650_125_320", 
        new double [] { 0.780, 0.32, 1.280, 0.200, 1.592, 0.200,0,0},
        false,
        new double[]{3.14164265358979,  1.48357986419518, 1.22178047639603, 5.23603775598299, 2.0944451023931955, 6.28323530717959},  //MaxLimitRad
        new double[]{-3.14164265358979, -1.13451401379631, -3.14164265358979, -5.23603775598299, -2.0944451023931955, -6.28323530717959}), 

        new RobotParameter("IRB6650_200_275", 
        new double [] { 0.780, 0.32, 1.280, 0.200, 1.142, 0.200,0,0},
        false,
        new double[]{3.14164265358979,  1.48357986419518, 1.22178047639603, 5.23603775598299, 2.0944451023931955, 6.28323530717959},//MaxLimitRad	
        new double[]{-3.14164265358979, -1.13451401379631, -3.14164265358979, -5.23603775598299, -2.0944451023931955, -6.28323530717959}), 


        new RobotParameter("IRB6650S_90_390", 
        new double [] { 0.630, 0.6, 1.280, 0.200, 2.042, 0.200,0,0},
        false,
        new double[]{3.14164265358979,  2.79257680319093, 1.22178047639603, 5.23603775598299, 2.0944451023931955, 6.28323530717959},  //MaxLimitRad
        new double[]{-3.14164265358979, -0.698181700797732, -3.14164265358979, -5.23603775598299, -2.0944451023931955, -6.28323530717959}), 

        new RobotParameter("IRB6650S_125_350",
        new double [] { 0.630, 0.6, 1.280, 0.200, 1.592, 0.200,0,0},
        false,
        new double[]{3.14164265358979,  2.79257680319093, 1.22178047639603, 5.23603775598299, 2.0944451023931955, 6.28323530717959},  //MaxLimitRad
        new double[]{-3.14164265358979, -0.698181700797732, -3.14164265358979, -5.23603775598299, -2.0944451023931955, -6.28323530717959}), 

        new RobotParameter("IRB6650S_200_300",
        new double [] { 0.630, 0.6, 1.280, 0.200,  1.142, 0.200,0,0},
        false,
        new double[]{3.14164265358979,  2.79257680319093, 1.22178047639603, 5.23603775598299, 2.0944451023931955, 6.28323530717959},//MaxLimitRad
        new double[]{-3.14164265358979, -0.698181700797732, -3.14164265358979, -5.23603775598299, -2.0944451023931955, -6.28323530717959}), 


        new RobotParameter("IRB6660_100_335",
        new double [] { 0.8145, 0.3, 1.280, 0.2800, 1.7555, 0.2, 1.221730476396035, -1.221730476396035},
        true,
        new double[]{3.14164265358979,  1.48357986419518, 2.0944451023931955, 5.23603775598299, 2.0944451023932, 5.23603775598299},//MaxLimitRad  
        new double[]{-3.14164265358979,  -0.733088285837618, -0.349115850398866, -5.23603775598299, -2.0944451023932, -5.23603775598299}), //MinLimitRad

        new RobotParameter("IRB6660_130_310",
        new double [] { 0.8145, 0.3, 1.280, 0.2800, 1.5055, 0.2, 1.221730476396035, -1.221730476396035},
        true,
        new double[]{3.14164265358979,  1.48357986419518, 2.0944451023931955, 5.23603775598299, 2.0944451023932, 5.23603775598299},  //MaxLimitRad
        new double[]{-3.14164265358979,  -0.733088285837618, -0.349115850398866, -5.23603775598299, -2.0944451023932, -5.23603775598299}),

        new RobotParameter("IRB6660_205_190",
        new double [] { 0.8145, 0.3, 0.7, 0.2800, 0.893, 0.2, 1.221730476396035, -1.221730476396035},
        true,
        new double[]{3.14164265358979,  1.48357986419518, 2.0944451023931955, 5.23603775598299, 2.0944451023932, 6.28323530717959},  //MaxLimitRad
        new double[]{-3.14164265358979,  -0.733088285837618, -0.349115850398866, -5.23603775598299, -2.0944451023932, -6.28323530717959}),


        new RobotParameter("IRB7600_150_350",
        new double [] { 0.78, 0.41,  1.075, 0.165, 2.012, 0.250,0,0},
        false,
        new double[]{3.14164265358979, 1.48357986419518, 1.04724755119660, 5.23603775598299, 1.74537925199433, 6.28323530717959}, //MaxLimitRad  
        new double[]{-3.14164265358979, -1.04724755119660,-3.14164265358979, -5.23603775598299, -1.74537925199433,-6.28323530717959}),

        new RobotParameter("IRB7600_325_310",
        new double [] { 0.78, 0.41, 1.075, 0.165, 1.556, 0.250, 0,0},
        false,
        new double[]{3.14164265358979, 1.48357986419518, 1.04724755119660, 5.23603775598299, 1.74537925199433, 6.28323530717959}, //MaxLimitRad  
        new double[]{-3.14164265358979, -1.04724755119660,-3.14164265358979, -5.23603775598299, -1.74537925199433,-6.28323530717959}),

        new RobotParameter("IRB7600_340_280",
        new double [] { 0.78, 0.41, 1.075, 0.165, 1.306, 0.250,0,0},
        false,
        new double[]{3.14164265358979, 1.48357986419518, 1.04724755119660, 5.23603775598299, 1.74537925199433, 6.28323530717959}, //MaxLimitRad  
        new double[]{-3.14164265358979, -1.04724755119660,-3.14164265358979, -5.23603775598299, -1.74537925199433,-6.28323530717959}), 

        new RobotParameter("IRB7600_400_255",
        new double [] { 0.78, 0.41, 1.075, 0.165, 1.056, 0.250,0,0},
        false,
        new double[]{3.14164265358979, 1.48357986419518, 1.04724755119660, 5.23603775598299, 1.74537925199433, 6.28323530717959}, //MaxLimitRad
        new double[]{-3.14164265358979, -1.04724755119660,-3.14164265358979, -5.23603775598299, -1.74537925199433,-6.28323530717959}), //MinLimit

        new RobotParameter("IRB7600_500_255", 
        new double [] { 0.78, 0.41, 1.075, 0.165, 1.056, 0.250,0,0},
        false,
        new double[]{3.14164265358979, 1.48357986419518, 1.04724755119660, 5.23603775598299, 1.74537925199433, 6.28323530717959},   //MaxLimitRad
        new double[]{-3.14164265358979, -1.04724755119660,-3.14164265358979, -5.23603775598299, -1.74537925199433,-6.28323530717959}), //MinLimit

        new RobotParameter("IRB6700_150_320",
        new double [] { 0.78, 0.32, 1.28,  0.200, 1.5925, 0.2, 0,0},
        false,
        new double[]{2.96710972839036,  1.48357986419518, 1.22178047639603, 5.23603775598299, 2.26897802759263, 6.28323530717959}, //MaxLimitRad  
        new double[]{-2.96710972839036, -1.13451401379631, -3.14164265358979, -5.23603775598299, -2.26897802759263, -6.28323530717959}), 

        new RobotParameter("IRB6700_200_260",
        new double [] { 0.78, 0.320, 1.125, 0.200, 1.1425, 0.2, 0,0},
        false,
        new double[]{2.96710972839036,  1.48357986419518, 1.22178047639603, 5.23603775598299, 2.26897802759263, 6.28323530717959}, //MaxLimitRad  
        new double[]{-2.96710972839036, -1.13451401379631, -3.14164265358979, -5.23603775598299, -2.26897802759263, -6.28323530717959}), 

        new RobotParameter("IRB6700_235_265",
        new double [] { 0.78, 0.320, 1.135, 0.200, 1.1825, 0.2, 0,0},
        false,
        new double[]{2.96710972839036,  1.48357986419518, 1.22178047639603, 5.23603775598299, 2.26897802759263, 6.28323530717959},  //MaxLimitRad
        new double[]{-2.96710972839036, -1.13451401379631, -3.14164265358979, -5.23603775598299, -2.26897802759263, -6.28323530717959}), 

        new RobotParameter("IRB6700_205_280",
        new double [] { 0.78, 0.320, 1.28, 0.200, 1.1825, 0.2, 0,0},
        false,
        new double[]{2.96710972839036,  1.48357986419518, 1.22178047639603, 5.23603775598299, 2.26897802759263, 6.28323530717959},  //MaxLimitRad
        new double[]{-2.96710972839036, -1.13451401379631, -3.14164265358979, -5.23603775598299, -2.26897802759263, -6.28323530717959}), 

        new RobotParameter("IRB6700_155_285",
        new double [] { 0.78, 0.320, 1.125, 0.200, 1.3925, 0.2, 0, 0},
        false,
        new double[]{2.96710972839036,  1.48357986419518, 1.22178047639603, 5.23603775598299, 2.26897802759263, 6.28323530717959}, //MaxLimitRad  
        new double[]{-2.96710972839036, -1.13451401379631, -3.14164265358979, -5.23603775598299, -2.26897802759263, -6.28323530717959}), 

        new RobotParameter("IRB6700_175_305",
        new double [] { 0.78, 0.320, 1.135, 0.200, 1.5925, 0.2,0,0},
        false,
        new double[]{2.96710972839036,  1.48357986419518, 1.22178047639603, 5.23603775598299, 2.26897802759263, 6.28323530717959}, //MaxLimitRad  
        new double[]{-2.96710972839036, -1.13451401379631, -3.14164265358979, -5.23603775598299, -2.26897802759263, -6.28323530717959}), 

        new RobotParameter("IRB6700_300_270",
        new double [] { 0.78, 0.35, 1.145, 0.200, 1.2125, 0.22,0,0},
        false,
        new double[]{2.96710972839036,  1.48357986419518, 1.22178047639603, 5.23603775598299, 2.26897802759263, 6.28323530717959},//MaxLimitRad	
        new double[]{-2.96710972839036, -1.13451401379631, -3.14164265358979, -5.23603775598299, -2.26897802759263, -6.28323530717959}), 

        new RobotParameter("IRB6700_245_300",
        new double [] { 0.78, 0.35, 1.145, 0.200, 1.4625, 0.22,0,0},
        false,
        new double[]{2.96710972839036,  1.48357986419518, 1.22178047639603, 5.23603775598299, 2.26897802759263, 6.28323530717959},//MaxLimitRad	
        new double[]{-2.96710972839036, -1.13451401379631, -3.14164265358979, -5.23603775598299, -2.26897802759263, -6.28323530717959}), 

        new RobotParameter("IRB8700_800_350",
        new double [] { 1.00, 0.42, 1.580, 0.310, 1.475, 0.310,1.169370598836204, -0.523598775598299},
        true,
        new double[]{2.96710972839036,  1.5708463267948970, 2.30388461263252, 5.23603775598299, 2.26897802759263, 5.23603775598299},//MaxLimitRad	
        new double[]{-2.96710972839036, -1.13451401379631, -0.523648775598299, -5.23603775598299, -2.26897802759263, -5.23603775598299}), 

        new RobotParameter("IRB8700_550_420",
        new double [] { 1.00, 0.42, 1.580, 0.310, 2.175, 0.310,1.169370598836204, -0.523598775598299},
        true,
        new double[]{2.96710972839036,  1.5708463267948970, 2.30388461263252, 5.23603775598299, 2.26897802759263, 5.23603775598299},  //MaxLimitRad         
        new double[]{-2.96710972839036, -1.13451401379631, -0.523648775598299, -5.23603775598299, -2.26897802759263, -5.23603775598299})
        };
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public ObsoleteKin()
        {
            // Allocating the frames here means the four frame arrays are not null after
            // construction. The kinematic fields stay zero until one of the DefineRobotDH
            // overloads runs.
            ResetFrames();
        }

        /// <summary>
        /// Reset the frames to default
        /// </summary>
        public void ResetFrames()
        {
            // New double arrays start as all zeros, which gives each frame a zero translation
            // without an explicit clear.
            mFrameBase = new double[7];
            mFrameUser = new double[7];
            mFrameObject = new double[7];
            mFrameTool = new double[7];

            // Setting q1 to 1 while q2 to q4 stay zero makes each stored rotation a unit-length
            // quaternion, so every frame starts in the same default pose.
            mFrameBase[3] = 1;
            mFrameUser[3] = 1;
            mFrameObject[3] = 1;
            mFrameTool[3] = 1;
        }

        #region
        /// <summary>
        /// True means the robot holds the tool, and false means it holds the work object. Writing
        /// either value keeps the two hold flags mutually exclusive.
        /// </summary>
        public bool RobotHoldTool
        {
            get { return bToolRobotHold; }
            set
            {
                bToolRobotHold = value;
                // The work-object flag has no setter of its own; this is the only shown place that
                // changes it.
                bWobjRobotHold = !value;
            }
        }
        #endregion

        /// <summary>
        /// Simply according to type name to set the necessary parameters
        /// </summary>
        /// <param name="type">eg. IRB120.</param> 
        public void DefineRobotDH(string type)
        {
            // Linear search over the table in declaration order. The first row whose name equals
            // type exactly, with case-sensitive string equality, is used.
            foreach (RobotParameter param in robots)
            {
                if (type == param.Type)
                {
                    // Param slot order: 0 is the height of joint 2, 1 to 3 are link offsets, 4 is
                    // the upper-arm length, 5 is the wrist offset, and 6 and 7 are the joint-3
                    // coupling max and min in radians. AddRobotParameters writes the same order,
                    // so its snapshots line up with table rows.
                    this.HeightJoint2 = param.Param[0];
                    this.DistanceJoint21 = param.Param[1];
                    this.DistanceJoint32 = param.Param[2];
                    this.DistanceJoint43 = param.Param[3];
                    this.LengthUpperArm = param.Param[4];
                    this.DHWristOffset = param.Param[5];
                    // Slots 6 and 7 are taken as radians here; non-parallel rows carry 0 in both,
                    // so their bounds become 0 in both units.
                    this.DHCoupleBoundMaxJ3Rad = param.Param[6];
                    this.DHCoupleBoundMinJ3Rad = param.Param[7];
                    // The degree copy is rounded to three decimals, e.g. 0.5 rad times 180/pi is
                    // 28.6479, stored as 28.648.
                    this.DHCoupleBoundMaxJ3 = System.Math.Round(DHCoupleBoundMaxJ3Rad * 180 / System.Math.PI, 3);
                    this.DHCoupleBoundMinJ3 = System.Math.Round(DHCoupleBoundMinJ3Rad * 180 / System.Math.PI, 3);
                    this.DHParallelArm = param.IsDHParallelArm;

                    // Limits are copied value by value into this object's own arrays, so later
                    // writes to these fields do not alter the table row.
                    for (int index = 0; index < 6; index++)
                    {
                        DHMaxLimitRad[index] = param.DHMaxLimitRad[index];
                        DHMinLimitRad[index] = param.DHMinLimitRad[index];
                        // Same three-decimal rounding as the coupling bounds, so the degree arrays
                        // can differ slightly from an exact conversion of the radians.
                        DHMaxLimit[index] = System.Math.Round(DHMaxLimitRad[index] * 180 / System.Math.PI, 3);
                        DHMinLimit[index] = System.Math.Round(DHMinLimitRad[index] * 180 / System.Math.PI, 3);
                    }

                    // Returning here skips the throw, so only a name with no matching row reaches
                    // it.
                    return;
                }
            }
            // No field has been written on this path, so the object still describes whatever robot
            // was loaded before.
            throw new ArgumentException("unsupport robot type:" + type);
        }

        /// <summary>
        /// Joint3 couple bounds in degrees of parallel arm robots
        /// </summary>
        private void GetJoint3CoupleBounds(string type,out double minBound, out double maxBound)
        {
            // The checks run in order and the first substring match wins, so a name containing two
            // listed substrings takes the earlier branch. The values are in degrees;
            // DefineRobotDH(Mechanism) converts them to radians afterwards.
            if (type.Contains("1410"))
            {
                minBound = -65;
                maxBound = 70;
            }
            else if (type.Contains("2400"))                      //including IRB2400, IRB2400L
            {
               // Substring matching lets every variant of a family, with its suffixes and letters,
               // share one pair of bounds.
               minBound = -60;
               maxBound = 65;
            }
            else if (type.Contains("4400") || type.Contains("4450"))  //including IRB4400, IRB4400S, IRB4400L, IRB4450S
            {
                // Two substrings lead to this branch, so both families get the same symmetric
                // bounds.
                minBound = -60;
                maxBound = 60;
            }
            else if (type.Contains("6400"))
            {
                minBound = -65;
                maxBound = 67;
            }
            else if (type.Contains("6660"))
            {
                minBound = -70;
                maxBound = 70;
            }
            else if (type.Contains("8700"))
            {
                minBound = -30;
                maxBound = 67;
            }
            else
            {
                // The out parameters are bound to the bound fields, so these zeros are written
                // into the degree fields before the exception propagates. The radian fields are
                // not updated on this path.
                minBound = 0;
                maxBound = 0;
                // Reached for a parallel-arm mechanism whose model name matches none of the
                // substrings. DefineRobotDH(Mechanism) does not catch it, so the link, limit and
                // parallel-flag fields it already set stay changed.
                throw new ArgumentException("unsupport robot type:" + type);
            }
        }

        /// <summary>
        /// TCP type
        /// </summary>
        public enum TcpType { None, FixedTcpTargetInObjectFrame, MovingTcpTargetInObjectFrame };

        /// <summary>
        ///  class RobotParameter for get mechanism
        /// </summary>
        private class RobotParameter
        {
            /// <summary>
            /// The model name, used as the exact lookup key by DefineRobotDH(string) and listed by
            /// RobotTypes.
            /// </summary>
            public String Type = string.Empty;
            /// <summary>
            /// Eight values in the slot order used by both DefineRobotDH(string) and
            /// AddRobotParameters. ExportRobotParameters reads exactly eight of them.
            /// </summary>
            public double[] Param;
            /// <summary>
            /// Six per-joint limits in radians, read by index 0 to 5.
            /// </summary>
            public double[] DHMaxLimitRad;
            public double[] DHMinLimitRad;
            public bool IsDHParallelArm;

            /// <summary>
            /// Stores the given array references as they are. Table rows therefore own their
            /// arrays, and DefineRobotDH(string) copies values out of them rather than sharing
            /// them.
            /// </summary>
            public RobotParameter(string name, double[] param, bool ParallelArm, double[] MaxLimitRad, double[] MinLimitRad)
            {
                Type = name;
                Param = param;
                IsDHParallelArm = ParallelArm;
                this.DHMaxLimitRad = MaxLimitRad;
                this.DHMinLimitRad = MinLimitRad;
            }
            /// <summary>
            /// Leaves all arrays null and the name empty; AddRobotParameters allocates the arrays
            /// before filling them.
            /// </summary>
            public RobotParameter()
            {
            }
        }

        /// <summary>
        /// Builds a new list on each get, in table order. Only built-in rows are listed, not the
        /// snapshots collected by AddRobotParameters.
        /// </summary>
        public List<string> RobotTypes
        {
            get
            {
                List<string> namelist = new List<string>();
                foreach (RobotParameter param in robots)
                {
                    namelist.Add(param.Type);
                }
                return namelist;
            }
        }

        #region  Extend function 

        /// <summary>
        /// Get the necessary parameters from a robot mechanism
        /// </summary>
        /// <param name="mech">robot mechanism</param>
        public void DefineRobotDH(Mechanism mech)
        {
            // Widening applied to each static limit, in radians, on both ends. After conversion
            // this is about 0.003 degrees, far below the one-degree gap that IsParallelArm tests
            // for.
            double margin = 5e-05;
            // A mechanism that is not a robot is rejected before any field is changed.
            if (mech.MechanismType != MechanismType.Robot)
            {
                throw new ArgumentException("Mechanism is not a robot!");
            }

            // DH rows are indexed from 0, so row 1 belongs to joint 2. Only rows 1 to 3 are read
            // below.
            DenavitHartenbergParameters[] dhParams = mech.GetDenavitHartenbergParameters();
            // The first joint transform supplies the height of joint 2 through the z component,
            // index 2, of its translation.
            Matrix4 joint2Frame = mech.GetJointTransform(0);
            this.HeightJoint2 = joint2Frame.t[2];
            this.DistanceJoint21 = dhParams[1].A;
            this.DistanceJoint32 = dhParams[2].A;
            this.DistanceJoint43 = dhParams[3].A;
            this.LengthUpperArm = dhParams[3].D;
            // Only the first flange's x translation is used. It is combined with the DH values to
            // derive the wrist offset.
            double flangeOffset = mech.GetFlanges()[0].Offset.Translation.x;
            // Rounding to five decimals drops tiny floating residue from the subtraction, e.g. a
            // result of 0.0999999999 is stored as 0.1.
            this.DHWristOffset = System.Math.Round(flangeOffset - dhParams[3].D - dhParams[1].A, 5);
            // Name-based override: any model name containing this substring gets a fixed 0.09
            // wrist offset, except the one excluded name, which keeps the computed value.
            if (mech.ModelName.Contains("IRB1300") && mech.ModelName != "IRB1300F_11_90")
            {
                this.DHWristOffset = 0.09;
            }

            // GetStaticJointLimits sets the fields, so after this call the limit fields
            // hold what the mechanism returned.
            mech.GetStaticJointLimits(out DHMinLimitRad, out DHMaxLimitRad);
            // Each limit is pushed outward by the margin, e.g. a max of 2.0 rad becomes 2.00005
            // rad, which is stored as 114.594 degrees.
            for (int index = 0; index < 6; index++)
            {
                DHMaxLimitRad[index] = DHMaxLimitRad[index] + margin;
                DHMinLimitRad[index] = DHMinLimitRad[index] - margin;
                // The degree arrays are refilled here with the widened values, and IsParallelArm
                // reads them next.
                DHMaxLimit[index] = System.Math.Round(DHMaxLimitRad[index] * 180 / System.Math.PI, 3);
                DHMinLimit[index] = System.Math.Round(DHMinLimitRad[index] * 180 / System.Math.PI, 3);
            }

            // Must come after the limit loop, because IsParallelArm compares against the degree
            // limits the loop just wrote.
            this.DHParallelArm = IsParallelArm(mech);
            // Cleared first so that a non-parallel arm ends with zero bounds, and the conversions
            // below give zero radians as well.
            this.DHCoupleBoundMaxJ3 = 0;
            this.DHCoupleBoundMinJ3 = 0;
            if (DHParallelArm)
            {
                // The out arguments write straight into the degree fields. This call throws for a
                // model family the lookup does not list.
                GetJoint3CoupleBounds(mech.ModelName, out DHCoupleBoundMinJ3, out DHCoupleBoundMaxJ3);
            }
            // Here radians are derived from degrees, the reverse of the name path, e.g. 60 degrees
            // gives about 1.0472 rad.
            this.DHCoupleBoundMaxJ3Rad = DHCoupleBoundMaxJ3 * System.Math.PI / 180;
            this.DHCoupleBoundMinJ3Rad = DHCoupleBoundMinJ3 * System.Math.PI / 180;
        }

        /// <summary>
        /// Add robot parameter to global variable
        /// </summary>
        /// <param name="mech"></param>
        internal void AddRobotParameters(Mechanism mech)
        {
            // Loads the fields from the mechanism first. If that throws, no snapshot is added to
            // the list.
            DefineRobotDH(mech);
            // A new object with its own arrays, so later DefineRobotDH calls that overwrite the
            // fields leave this snapshot unchanged.
            RobotParameter robotParameters = new RobotParameter();
            robotParameters.Param = new double[8];
            robotParameters.DHMaxLimitRad = new double[6];
            robotParameters.DHMinLimitRad = new double[6];
            // Added before it is filled. The list holds the reference, so the values written below
            // are the ones that get exported.
            exportList.Add(robotParameters);

            // The mechanism's model name becomes the row name that an exported line carries.
            robotParameters.Type = mech.ModelName;
            robotParameters.Param[0] = HeightJoint2;
            robotParameters.Param[1] = DistanceJoint21;
            robotParameters.Param[2] = DistanceJoint32;
            robotParameters.Param[3] = DistanceJoint43;
            robotParameters.Param[4] = LengthUpperArm;
            robotParameters.Param[5] = DHWristOffset;
            // Slots 6 and 7 hold radians, matching what DefineRobotDH(string) reads from a table
            // row.
            robotParameters.Param[6] = DHCoupleBoundMaxJ3Rad;
            robotParameters.Param[7] = DHCoupleBoundMinJ3Rad;
            robotParameters.IsDHParallelArm = DHParallelArm;
            // Copied value by value rather than by reference, because the next mechanism load
            // replaces the limit arrays and the name path overwrites their contents.
            for (int i = 0; i < 6; i++)
            {
                robotParameters.DHMaxLimitRad[i] = DHMaxLimitRad[i];
                robotParameters.DHMinLimitRad[i] = DHMinLimitRad[i];
            }
        }
        /// <summary>
        /// Writes one line per snapshot in list order, each of the form new
        /// RobotParameter("name",new double[]{eight values},flag,new double[]{six max},new
        /// double[]{six min}), ending in a comma like the table's rows.
        /// </summary>
        internal void ExportRobotParameters(string fileName)
        {
            // StreamWriter(string) creates the file or overwrites an existing one. The using block
            // closes it, flushing buffered lines, even if a write throws.
            using (var sw = new System.IO.StreamWriter(fileName))
            {
                foreach (RobotParameter param in exportList)
                {
                    string param0="";
                    string max="";
                    string min = "";
                    // Each value is followed by a comma, and the final comma is trimmed
                    // afterwards, e.g. "0.5,0,1," becomes "0.5,0,1".
                    for (int i = 0; i < 8; i++)
                    {
                        // ToString() uses the invariant culture's number format.
                        param0+= param.Param[i].ToString(System.Globalization.CultureInfo.InvariantCulture) + ",";
                    }
                    // Upper limits first, then lower limits, the same argument order as the
                    // RobotParameter constructor.
                    for (int i = 0; i < 6; i++)
                    {
                        max+= param.DHMaxLimitRad[i].ToString(System.Globalization.CultureInfo.InvariantCulture) + ",";
                    }
                    for (int i = 0; i < 6; i++)
                    {
                        min+= param.DHMinLimitRad[i].ToString(System.Globalization.CultureInfo.InvariantCulture) + ",";
                    }
                    // TrimEnd removes only trailing commas, so the separators between values stay.
                    param0=param0.TrimEnd(',');
                    max = max.TrimEnd(',');
                    min = min.TrimEnd(',');
                    // The flag is written with bool.ToString(), which produces True or False.
                    sw.WriteLine("new RobotParameter(\"" + param.Type + "\",new double[]{" + param0+
                        "}," + param.IsDHParallelArm.ToString() + ",new double[]{" + max+
                        "},new double[]{" + min+"}),");
                }
            }
        }

        /// <summary>
        /// Decides the parallel-arm flag from joint 3 alone. If GetJointLimits gives a limit that
        /// differs from the widened static limit stored in DHMaxLimit or DHMinLimit by more than
        /// one degree at either end, the arm counts as parallel.
        /// </summary>
        private bool IsParallelArm(Mechanism mech)
        {
            double[] MinLimitRad = new double[6];
            double[] MaxLimitRad = new double[6];
            double[] MinLimit = new double[6];
            double[] MaxLimit = new double[6];
            // GetJointLimits sets the two arrays. Only the first six entries are read
            // below.
            mech.GetJointLimits(out MinLimitRad, out MaxLimitRad);

            // All six joints are converted, using the same three-decimal rounding as the stored
            // degree limits so that the comparison is like for like, although only index 2 is
            // tested.
            for (int i = 0; i < 6; i++)
            {
                MaxLimit[i] = System.Math.Round(MaxLimitRad[i] * 180 / System.Math.PI, 3);
                MinLimit[i] = System.Math.Round(MinLimitRad[i] * 180 / System.Math.PI, 3);
            }

            //Need not check the joint2 
            if (System.Math.Abs(DHMaxLimit[2] - MaxLimit[2]) > 1 || System.Math.Abs(MinLimit[2] - DHMinLimit[2]) > 1)
            {
                // Example: a stored static max of 70.003 degrees against a general max of 65 gives
                // a gap of about 5, which is above 1, so the result is true.
                return true;
            }

            // Reached when both ends of joint 3 agree within one degree, including the case where
            // the two limit sources are identical apart from the small margin.
            return false;
        }
        #endregion
    }
}

namespace DRAVEVIO.Robotics.Process.Motion
{
	public enum MotionErrorType
	{
		
		Other = -1,
		
		None,
		
		OutsideReach,
		
		OutOfRange,
		
		Singularity,
		
		/// <summary>
		/// Numbering jumps here: 4 is unassigned, so LargeJointChange is 6 and CircleUncertain is
		/// 7.
		/// </summary>
		WristFlip = 5,
		
		LargeJointChange,
		
		CircleUncertain,
		
		Collision = 9,
		
		/// <summary>
		/// The configuration asked for gives no solution.
		/// </summary>
		AxisConfiguration_Error,
		
		Joint_Error_Unsolved,
		
		/// <summary>
		/// Unsolved because a large joint change is taken as unreachable.
		/// </summary>
		Joint_Error_Unsolved_Forced,
		
		/// <summary>
		/// The joint values were given by the user, not solved.
		/// </summary>
		UserJoints,
		
		/// <summary>
		/// Names that other parts use for the values above.
		/// </summary>
		e_NoError = None,
		Ok = None,
		NONE = None,
		e_OutsideReach = OutsideReach,
		Unreachable_Error = OutsideReach,
		IRREACHABLE = OutsideReach,
		e_OutOfRange = OutOfRange,
		e_Singularity = Singularity,
		e_NeedLowLevelNavigation = LargeJointChange,
		SingularityOnRoute = CircleUncertain,
		AxisLim = OutOfRange,
		MechJointLimitError = OutOfRange,
		ConfigError = AxisConfiguration_Error,
		NoValidConfigError = AxisConfiguration_Error,
		
		/// <summary>
		/// States the path editor's target list shows (008 UCTargetListView): warnings in yellow, the
		/// orientation limit in red, values not yet computed in blue. Numbered apart from the values above.
		/// </summary>
		ExTargetError = 20,
		MechJointLimitHitError,
		MechOrientationLimitHitError,
		InvalidExtAxisValue,
		MechOrientationLimitError,
		DefaultValueError,
		
		/// <summary>
		/// Names that 012's quick simulator reads: OutOfReach for OutsideReach, then a target outside
		/// the workspace on a linear move or by a workspace rule. Numbered apart from the values above.
		/// </summary>
		OutOfReach = OutsideReach,
		OutOfWorkspaceMovel = 30,
		OutOfWorkspaceRule,
		
		/// <summary>
		/// Names that 018's data exchange maps to and from the common data model: the solver's
		/// errors by their names there, with the values above where they mean the same. Numbered
		/// apart from the values above.
		/// </summary>
		UNKNOWN = Other,
		Unknow = Other,
		OtherError = Other,
		OK = None,
		POINT_UNREACHABLE = OutsideReach,
		Unreachable = OutsideReach,
		JOINT_BEYOND_LIMIT = OutOfRange,
		AtMechanicalLimit = OutOfRange,
		WRIST_SINGULARITY = Singularity,
		CONFIGURATION_ERROR = AxisConfiguration_Error,
		ConfigurationError = AxisConfiguration_Error,
		CONFIGURATION_OFFSET_NOT_ALLOWED_ON_ROBOT = 40,
		SHOULDER_SINGULARITY,
		ELBOW_SINGULARITY,
		NearCollLevel85,
		NearCollLevel91,
		NearCollLevel105,
		Red,
		
		/// <summary>
		/// Names that 020's path optimizer grid reads: a pose without solution, at a singularity or
		/// a joint limit, a large joint change, and the configuration changes between poses.
		/// </summary>
		NoError = None,
		CalculationError = OutsideReach,
		SingularityViolation = Singularity,
		JointLimitViolation = OutOfRange,
		JointVelocityViolation = LargeJointChange,
		GrossAxisRuleViolation = WristFlip,
		FineAxisRuleViolation = CircleUncertain
	}
}

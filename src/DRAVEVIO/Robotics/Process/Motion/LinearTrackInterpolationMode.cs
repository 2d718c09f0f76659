namespace DRAVEVIO.Robotics.Process.Motion
{
	public enum LinearTrackInterpolationMode
	{
		
		/// <summary>
		/// FixedMode is 0, so it is the default for an unset field.
		/// </summary>
		FixedMode,
		
		DistanceMode,
		
		ProjectionMode,
		
		/// <summary>
		/// Offsets spread between key points along the path.
		/// </summary>
		KeyPoint,
		
		/// <summary>
		/// Names that other parts use for the modes above.
		/// </summary>
		FIXED = FixedMode,
		Fix = FixedMode,
		Fixed = FixedMode,
		DISTANCE = DistanceMode,
		DeltaTrack = ProjectionMode
	}
}

namespace DRAVEVIO.Robotics.Process.Motion
{
	public enum LinearTrackInterpolationMode
	{
		
		/// <summary>
		/// FixedMode is 0, so it is the default for an unset field.
		/// </summary>
		FixedMode,
		
		DistanceMode,
		
		ProjectionMode
	}
}

namespace DRAVEVIO.Robotics.Process.PathEdit
{
	/// <summary>
	/// Element order in per node angles array
	/// </summary>
	public enum BSAngleElement
	{
		/// <summary>
		/// Values are array indices, so a reorder or renumber breaks stored per-node angle arrays.
		/// </summary>
		WorkAngle = 0,
		TravelAngle = 1, 
		RotZAngle = 2,
		TCP_Z =3,
		EMAngle = WorkAngle
	}
}

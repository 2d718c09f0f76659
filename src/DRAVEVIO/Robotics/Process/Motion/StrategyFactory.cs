namespace DRAVEVIO.Robotics.Process.Motion
{
	/// <summary>
	/// Provides the correct strategy for a given type.
	/// </summary>
	public static class StrategyFactory
	{
		/// <summary>
		/// Factory method.
		/// </summary>
		public static Strategy Create( EnumStrategyType type )
		{
			Strategy strategy = null;
			switch( type )
			{
				// Any type not listed falls through and null is returned, so callers must check
				// the result.
				case EnumStrategyType.FIXED:
					strategy = new Fixed();
					break;
				case EnumStrategyType.ORIENTATION:
					strategy = new Orientation();
					break;
				case EnumStrategyType.POSITION_NO_ORIENTATION:
					strategy = new PositionNoOrientation();
					break;
			}
			return strategy;
		}

	}
	
}

using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.Process.Motion
{
    /// <summary>
    /// Interpreter responsible for handling a turn table.
    /// </summary>
    public class RotaryTableInterpolater : ExAxisInterpolater
    {
        /// <summary>
        /// Both constructors set all three fields, so they are never null after construction.
        /// </summary>
        private RotaryTable m_Table;

        private Strategy m_Strategy;

        private EnumStrategyType m_StrategyType;

        public RotaryTableInterpolater( Vector3 oriPos, 
                                        Vector3 zDir, 
                                        Vector3 oriDir,
                                        int index, 
                                        double min, 
                                        double max,
                                        EnumStrategyType type = EnumStrategyType.FIXED )
        {
            this.m_Table = new RotaryTable( oriPos, zDir,oriDir, index, min, max );
            this.m_StrategyType = type;
            this.m_Strategy = StrategyFactory.Create( type );
        }

        public RotaryTableInterpolater( Matrix4 mat4, 
                                        int index, 
                                        double min, 
                                        double max,
                                        EnumStrategyType type = EnumStrategyType.FIXED )
        {
            this.m_Table = new RotaryTable( mat4, index, min, max );
            this.m_StrategyType = type;
            this.m_Strategy = StrategyFactory.Create( type );
        }

        public RotaryTable Table { get { return this.m_Table; } }

        public Strategy InterpolationStrategy { get { return this.m_Strategy; } }

        public EnumStrategyType StrategyType { get { return this.m_StrategyType; } }

        /// <summary>
        /// Moves the target vector.
        /// </summary>
        /// <param name="type">具体插补策略</param>
        /// <param name="inputAngle">旋转角度</param>
        /// <param name="target">待插补的目标位置</param>
        /// <param name="newTarget">插补后的目标位置</param>
        /// <param name="tableAngle">双轴变位机转角</param>
        public bool Interpolate(EnumStrategyType type, double inputAngle, Matrix4 target, out Matrix4 newTarget, out double tableAngle)
        {
            bool result = true;
            newTarget = Matrix4.Identity;
            tableAngle = 0;
            // A type that differs from the configured one replaces it: the strategy is rebuilt
            // from the requested type and kept for later calls.
            if ( type != m_StrategyType ) {
                m_StrategyType = type;
                m_Strategy = StrategyFactory.Create( type );
            }
            // The table angle is solved first, and the robot target is then moved by that angle.
            // If the first step fails, newTarget stays the identity.
            result = m_Strategy.InterpolateExAxis( m_Table, target, inputAngle, out tableAngle );
            if ( result == true ) {
                result = m_Strategy.InterpolateRobot( m_Table, target, ref newTarget, tableAngle );
            }
            return result;
        }

        /// <summary>
        /// 获取机器人外部附加轴（即RotaryTable）的转角
        /// </summary>
        /// <param name="inputAngle">旋转角度</param>
        /// <param name="target">待插补的目标位置</param>
        /// <param name="newTarget">插补后的目标位置</param>
        /// <param name="tableAngle">双轴变位机转角</param>
        /// <returns></returns>
        public bool Interpolate(double inputAngle, Matrix4 target, out Matrix4 newTarget, out double tableAngle)
        {
            // Same as the overload above, using the configured strategy.
            bool result = true;
            newTarget = Matrix4.Identity;
            tableAngle = 0;
            result = m_Strategy.InterpolateExAxis( m_Table, target, inputAngle, out tableAngle );
            if ( result == true ) {
                result = m_Strategy.InterpolateRobot( m_Table, target, ref newTarget, tableAngle );
            }
            return result;
        }

        /// <summary>
        /// Reverses the move.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="oldTarget">The target before interpolation.</param>
        /// <param name="tableAngle">The table angle.</param>
        public bool ReverseInterpolate(Matrix4 target, out Matrix4 oldTarget, double tableAngle)
        {
            // Undoes a move for a known table angle. On failure, oldTarget keeps whatever the
            // strategy left in it, starting from the identity.
            bool result = true;
            oldTarget = Matrix4.Identity;
            result = m_Strategy.ReverseInterpolate( m_Table, target, ref oldTarget, tableAngle );
            return result;
        }
    }
}

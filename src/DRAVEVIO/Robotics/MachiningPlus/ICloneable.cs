using System;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    /// <summary>
    /// interface for apps to implement ICloneable.
    /// </summary>
    /// <typeparam name="T">The type of the object cloned.</typeparam>
    public interface ICloneable<T>
    {
        /// <summary>
        /// Returns a copy typed as T, avoiding the cast that the object-returning System.ICloneable
        /// needs.
        /// </summary>
        T Clone();
    }
}

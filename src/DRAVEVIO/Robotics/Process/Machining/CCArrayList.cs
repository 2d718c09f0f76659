using System.Collections.Generic;

namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// Typed list of the G-code side: the rules of a rule library, the attributes of a rule and the
    /// keywords read from one line. XmlSerializer writes it as the plain sequence of its items, so
    /// a rule library file lists its rules and attributes one element each.
    /// </summary>
    public class CCArrayList<T> : List<T>
    {
    }
}

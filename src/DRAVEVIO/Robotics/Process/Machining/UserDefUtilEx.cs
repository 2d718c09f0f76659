/*
 * Defines UDE and UDEAtt as behavior-value string pairs, with a UDE also holding a list of UDEAtt
 * items. Both are serializable with protobuf-net.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace DRAVEVIO.Robotics.Process.Machining
{
    [Serializable, ProtoContract]
    public class UDEAtt : ICloneable
    {
        /// <summary>
        /// UDE action 'pt': indicates the process type of the movement.
        /// </summary>
	    public const string kUDEBehaviorProcessType = "pt";
        /// <summary>
        /// UDE action 'its': indicates the ignore-track strategy of a movement segment.
        /// </summary>
        public const string kUDEBehaviorIgnoreTrackStrategy = "its";
        #region Membership Variables and Associated Methods.
        /// <summary>
        /// ProtoMember numbers are the wire field tags. Changing them stops data serialized earlier
        /// from reading back into these fields.
        /// </summary>
        [ProtoMember(1)]
        public string _UDEbehavior = string.Empty;
        [ProtoMember(2)]
        public string _value = string.Empty;
        #endregion

        #region Constructors.

        private UDEAtt()			// Private Constructor 001
        {
        }

        public UDEAtt(string UDEbehavior, string Value)			// Constructor 004
        {
            _value = Value;
            _UDEbehavior = UDEbehavior;
        }
        #endregion

        #region Implement ICloneable.

        public object Clone()
        {

            return new UDEAtt(this._UDEbehavior, this._value);
        }
        #endregion
    }
    /// <summary>
    /// SkipConstructor makes protobuf-net create instances without running constructors or field
    /// initializers, so _UDEAtts can be null after reading data that holds no attributes.
    /// </summary>
    [Serializable, ProtoContract(SkipConstructor = true)]
    public class UDE : ICloneable
    {
        /// <summary>
        /// Runs after deserialization and replaces a null attribute list with an empty one, so code
        /// can iterate the list without a null test.
        /// </summary>
        [ProtoAfterDeserialization]
        public void ProtoAfterDeserialization()
        {
            if (_UDEAtts == null)
            {
                _UDEAtts = new List<UDEAtt>();
            }
        }
        #region Membership Variables and Associated Methods.
        [ProtoMember(1)]
        public string _UDEbehavior = string.Empty;
        [ProtoMember(2)]
        public string _value = string.Empty;
        [ProtoMember(3)]
        public List<UDEAtt> _UDEAtts = new List<UDEAtt>();

        #endregion

        #region Constructors.

        private UDE()
        {

        }

        /// <summary>
        /// A null UDEAtts leaves the list empty; otherwise the given items are added to this UDE's
        /// own list.
        /// </summary>
        public UDE(string UDEbehavior, string Value, List<UDEAtt> UDEAtts)			// Constructor 004
        {
            _value = Value;
            _UDEbehavior = UDEbehavior;
            if (UDEAtts != null)
                _UDEAtts.AddRange(UDEAtts);
        }
        #endregion

        #region Implement ICloneable.

        /// <summary>
        /// The copy gets its own list, but that list holds the same UDEAtt objects as the source.
        /// </summary>
        public object Clone()
        {

            return new UDE(this._UDEbehavior, this._value, this._UDEAtts);
        }
        #endregion
    }
}

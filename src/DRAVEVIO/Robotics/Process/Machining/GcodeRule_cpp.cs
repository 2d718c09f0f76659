/*
 * Defines the data of one G-code rule, which maps a keyword with a number to a behavior and
 * carries attribute lists, and of one attribute, which maps a keyword to a behavior. Both support
 * copying: a cloned rule gets clones of its attributes, so editing the copy leaves the source
 * untouched.
 */
using System;

namespace DRAVEVIO.Robotics.Process.Machining
{
    public class GcodeRule : ICloneable
    {
        #region Membership Variables and Associated Methods.

        public string _name;

        public int _priority;
        public e_CNCType _type;
        public e_CNCBehavior _behavior;
        public String _UDEbehavior;
        public String _keyWord;
        /// <summary>
        /// Compared for equality with decimals parsed from the file, e.g. 54.1 against 54.1, where
        /// exact decimal values keep the comparison reliable.
        /// </summary>
        public decimal _keynumber;
        public e_acceptType _acceptType;

        public CCArrayList<GcodeAtt> _atts = new CCArrayList<GcodeAtt>();
        public CCArrayList<GcodeAtt> _UDEatts = new CCArrayList<GcodeAtt>();

        #endregion

        #region Constructors.

        private GcodeRule()
        {
            return;
        }

        public GcodeRule(string name)					// Constructor 004
        {
            _name = name;
        }

        /// <summary>
        /// An empty name keeps oldRule's name. Scalar fields are copied, and both attribute lists
        /// are cloned item by item.
        /// </summary>
        public GcodeRule(GcodeRule oldRule, string name)	// Constructor 005
        {

            if (name == System.String.Empty)
            {
                _name = oldRule._name;
            }
            else
            {
                _name = name.ToString();
            }

            _priority = oldRule._priority;
            _type = oldRule._type;
            _behavior = oldRule._behavior;
            _UDEbehavior = oldRule._UDEbehavior;
            _keyWord = oldRule._keyWord;
            _keynumber = oldRule._keynumber;
            _acceptType = oldRule._acceptType;

            foreach (GcodeAtt att in oldRule._atts)
            {
                _atts.Add(att.Clone() as GcodeAtt);
            }

            foreach (GcodeAtt att in oldRule._UDEatts)
            {
                this._UDEatts.Add(att.Clone() as GcodeAtt);
            }
        }
        #endregion

        #region Implement ICloneable.

        /// <summary>
        /// The clone keeps the source name.
        /// </summary>
        public object Clone()
        {
            return new GcodeRule(this, System.String.Empty);
        }
        #endregion
    }

    public class GcodeAtt : ICloneable
    {

        #region Members variables and Associated Methods.

        public String _keyWord;
        public e_CNCBehavior _behavior;
        public string _UDEbehavior;

        #endregion

        #region Constructors.

        private GcodeAtt(){}

        public GcodeAtt(String keyword, e_CNCBehavior behavior,string UDEbehavior)			// Constructor 004
        {
            _keyWord = keyword;
            _behavior = behavior;
            _UDEbehavior = UDEbehavior;
        }

        #endregion Construtors.

        #region Implement ICloneable.

        /// <summary>
        /// GcodeAtt holds only strings and an enum, so copying the three fields gives an
        /// independent attribute.
        /// </summary>
        public object Clone()
        {
            return new GcodeAtt(this._keyWord, this._behavior, this._UDEbehavior);
        }
        #endregion
    }
}

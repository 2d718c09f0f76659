/*
 * Holds a named, versioned list of GcodeRule objects loaded through GcodeRuleLibraryBuilder, with
 * lookups by behavior that the parser's PreProcess uses. Loading, copying and cloning each add
 * clones of the source rules, so a library made this way holds its own rule objects. Save writes
 * the library out with XmlSerializer.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.Process.Machining
{
    public class GcodeRuleLibrary : ICloneable
    {
        public void Reorder()
        {

        }

        /// <summary>
        /// Builds a temporary library, then copies its name, its version and clones of its rules
        /// into this one. Builder exceptions propagate to the caller.
        /// </summary>
        private void loadLibrary(string strPath, string strFile)
        {
            GcodeRuleLibrary tempLibrary = GcodeRuleLibraryBuilder.BuildInitLibrary(strPath, strFile);
            _name = tempLibrary._name;
            _version = tempLibrary._version;
            foreach (GcodeRule rule in tempLibrary._rules)
            {
                _rules.Add(rule.Clone() as GcodeRule);
            }

        }

        /// <summary>
        /// Serializes obj as the given type into FileName, overwriting any existing file. It
        /// returns false on any failure instead of throwing.
        /// </summary>
        private bool writeXmlFile(String FileName, Type type, object obj)
        {
            bool bRes = true;
            TextWriter xmlWriter = null;
            try
            {
                xmlWriter = new StreamWriter(FileName);
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(type);
                serializer.Serialize(xmlWriter, obj);
                xmlWriter.Close();
            }
            catch
            {
                bRes = false;
                if (xmlWriter != null)
                {
                    xmlWriter.Close();
                }
            }
            if (xmlWriter != null)
            {
                xmlWriter.Close();
            }
            return bRes;
        }
        private string _strControllerDir;
        #region Membership Variables and Associated Methods.

        public string _name;
        public double _version;
        /// <summary>
        /// The parser walks this list by index, searching onward from the last rule it found, so
        /// rule order affects which rules are tried.
        /// </summary>
        public CCArrayList<GcodeRule> _rules = new CCArrayList<GcodeRule>();

        #endregion

        #region Constructors.

        public GcodeRuleLibrary()
        {
        }

        public GcodeRuleLibrary(string strControllerDir)
        {
            _strControllerDir = strControllerDir;
        }

        /// <summary>
        /// Makes a deep copy. An empty NewName keeps the old name and any other value replaces it;
        /// the rules are cloned one by one.
        /// </summary>
        public GcodeRuleLibrary(GcodeRuleLibrary oldLibrary, string NewName)		// Constructor 005
        {
            if (NewName == System.String.Empty)
            {
                _name = oldLibrary._name;
            }
            else
            {
                _name = NewName;
            }

            _version = oldLibrary._version;

            foreach (GcodeRule rule in oldLibrary._rules)
            {
                _rules.Add(rule.Clone() as GcodeRule);
            }
        }

        /// <summary>
        /// Any load failure is rethrown as a new Exception that names the combined path and appends
        /// the inner message.
        /// </summary>
        public GcodeRuleLibrary(string strPath, string strFileName)
        {
            try
            {
                loadLibrary(strPath, strFileName);
            }
            catch (Exception e)
            {
                throw new Exception(Path.Combine(strPath, strFileName) + " is not a valid CNC code template!\n" + e.Message);
            }
        }

        #endregion

        #region Member Methods.

        /// <summary>
        /// Writes to the working directory under the library name plus ".XML", not to
        /// _strControllerDir. Returns false when the file could not be written.
        /// </summary>
        public bool Save()
        {
            return this.writeXmlFile(this._name + ".XML", typeof(GcodeRuleLibrary), this);
        }

        public GcodeRuleLibrary Copy(string NewName)
        {
            return new GcodeRuleLibrary(this, NewName);
        }

        /// <summary>
        /// The clone keeps the source name.
        /// </summary>
        public object Clone()
        {
            return new GcodeRuleLibrary(this, System.String.Empty);
        }

        /// <summary>
        /// Returns the first rule with TCPMode behavior, or null when there is none, in which case
        /// PreProcess skips TCP detection.
        /// </summary>
        public GcodeRule GetTCPModeRule()
        {
            GcodeRule result=null;
            foreach (GcodeRule rule in _rules)
            {
                if (rule._behavior == e_CNCBehavior.TCPMode)
                {
                    result = rule;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns every rule in the SubCoord1 to SubCoord6 behavior range, in library order; the
        /// list is empty when there are none.
        /// </summary>
        public List<GcodeRule> GetSubCoordRules()
        {
            List<GcodeRule> result = new List<GcodeRule>();
            foreach (GcodeRule rule in _rules)
            {
                if (rule._behavior >= e_CNCBehavior.SubCoord1 && rule._behavior <= e_CNCBehavior.SubCoord6)
                {
                    result.Add(rule);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the first AxisName rule, or null.
        /// </summary>
        public GcodeRule GetKin5AxisNameRule()
        {
            GcodeRule result = null;
            foreach (GcodeRule rule in _rules)
            {
                if (rule._behavior == e_CNCBehavior.AxisName)
                {
                    result = rule;
                    break;
                }
            }
            return result;
        }
        #endregion
    }
}

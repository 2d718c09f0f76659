/*
 * Supplies the GcodeRuleLibrary that the G-code rule matcher works from, either by deserializing
 * it from an XML file with XmlSerializer or by assembling a fixed built-in rule set in code.
 * ReadXmlTemplate is the single loading path. BuildInitLibrary makes sure the controller directory
 * exists and then loads one file from it, while CheckCNCCodeLibrary loads a file only to report
 * whether a library came back. CreateHardCodeTemplate builds the same type directly and gives
 * every rule a non-null attribute list. Nothing is shared between calls, and each call returns a
 * new library.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

using DRAVEVIO.Robotics.Process.App;


namespace DRAVEVIO.Robotics.Process.Machining
{
    public static class GcodeRuleLibraryBuilder
    {
        /// <summary>
        /// Opens FileName as a text stream, wraps it in an XmlTextReader and deserializes a whole
        /// GcodeRuleLibrary from it. Any failure, including a missing file or XML that does not fit
        /// the type, is rethrown as a plain Exception carrying only the original message, so
        /// callers cannot tell the cause by exception type. The stream is closed in finally whether
        /// or not deserialization succeeded.
        /// </summary>
        static GcodeRuleLibrary ReadXmlTemplate(string FileName)
        {
            GcodeRuleLibrary library = null;
            // Declared outside the try so that finally can reach it; it stays null when the
            // StreamReader constructor itself throws, which is why finally checks it before
            // closing.
            TextReader txtReader = null;
            try
            {
                txtReader = new System.IO.StreamReader(FileName);
                XmlTextReader reader = new XmlTextReader(txtReader);
                // The serializer is built for GcodeRuleLibrary, so the file's root element and
                // members must map onto that type for Deserialize to succeed.
                XmlSerializer deserializer = new XmlSerializer(typeof(GcodeRuleLibrary));
                library = (GcodeRuleLibrary)deserializer.Deserialize(reader);
            }
            catch (Exception e)
            {
                if (library != null)
                {
                    library = null;
                }

                throw new Exception(e.Message);
            }
            finally
            {
                if (txtReader != null)
                {
                    txtReader.Close();
                }
            }
            if (library != null)
            {
                int iNum = library._rules.Count;
            }


            // Null comes back only if Deserialize itself yields null; every error path leaves by
            // throwing instead.
            return library;
        }



        /// <summary>
        /// Builds the rule set in code without reading any file. Rules are appended in a fixed
        /// order, and that order matters because SearchRule returns the first rule that validates.
        /// A line holding only axis words such as X10 Y5 with no G word fails checkKey on G1 but
        /// passes checkAtts, and KeyWordOrAtts accepts that, so index 0 (the G1 rule) is returned
        /// before G0, G2 or G3 are tried.
        /// </summary>
        static GcodeRuleLibrary CreateHardCodeTemplate()
        {
            GcodeRuleLibrary library = new GcodeRuleLibrary();
            library._name = "BuiltIn_Gcode_Rules_library";
            library._version = 1.0;
            // The version starts at 1.0 and is divided by ten while it is at least 1.0: 1.0 passes
            // the test once and becomes 0.1, the loop stops, and the stored version is 0.1.
            while (library._version >= 1.0)
            {
                library._version /= 10.0;
            }
            library._version += 0.0;
            library._rules = new CCArrayList<GcodeRule>();

            // G1 uses keyword G with a number of exactly 1, since searchKeyword compares the
            // decimal value for equality; a G17 on the same line therefore never satisfies this
            // rule's keyword test.
            GcodeRule rule = new GcodeRule("G1");
            rule._acceptType = e_acceptType.KeyWordOrAtts;
            rule._behavior = e_CNCBehavior.LINEAR;
            rule._keyWord = "G";
            rule._keynumber = 1;
            rule._priority = 1;
            rule._type = e_CNCType.MOTION;
            // Both lists are created empty before filling, because checkAtts and ApplyRule walk
            // _atts without a null check; ApplyRule reads _UDEatts only when it is non-null and
            // non-empty.
            rule._atts = new CCArrayList<GcodeAtt>();
            rule._UDEatts = new CCArrayList<GcodeAtt>();
            rule._atts.Add(new GcodeAtt("X", e_CNCBehavior.X, string.Empty));
            rule._atts.Add(new GcodeAtt("Y", e_CNCBehavior.Y, string.Empty));
            rule._atts.Add(new GcodeAtt("Z", e_CNCBehavior.Z, string.Empty));
            rule._atts.Add(new GcodeAtt("I", e_CNCBehavior.I, string.Empty));
            rule._atts.Add(new GcodeAtt("J", e_CNCBehavior.J, string.Empty));
            rule._atts.Add(new GcodeAtt("K", e_CNCBehavior.K, string.Empty));
            rule._atts.Add(new GcodeAtt("A", e_CNCBehavior.A, string.Empty));
            rule._atts.Add(new GcodeAtt("B", e_CNCBehavior.B, string.Empty));
            rule._atts.Add(new GcodeAtt("C", e_CNCBehavior.C, string.Empty));
            rule._atts.Add(new GcodeAtt("F", e_CNCBehavior.F, string.Empty));
            rule._atts.Add(new GcodeAtt("S", e_CNCBehavior.S, string.Empty));
            // E sits in the ordinary attribute list but has behavior UDE and a non-empty name, so
            // ApplyRule routes it to UpdataUDE instead of UpdateGBehavior; an E word on a line
            // also makes checkAtts succeed for G1.
            rule._atts.Add(new GcodeAtt("E", e_CNCBehavior.UDE, "ToolChange"));
            // U is the only entry in any _UDEatts list in this library. ApplyRule passes it to
            // UpdataUDE and then also to UpdateUDEAtt, but checkAtts reads only _atts, so a U word
            // by itself does not make G1 match.
            rule._UDEatts.Add(new GcodeAtt("U", e_CNCBehavior.UDE, "Test"));
            library._rules.Add(rule);

            // G0, G2 and G3 repeat G1's eleven ordinary attributes (X Y Z I J K A B C F S) without
            // E, and no _UDEatts list is assigned here, so ApplyRule's null-and-count check
            // decides whether one is read.
            rule = new GcodeRule("G0");
            rule._acceptType = e_acceptType.KeyWordOrAtts;
            rule._behavior = e_CNCBehavior.RAPID;
            rule._keyWord = "G";
            rule._keynumber = 0;
            rule._priority = 1;
            rule._type = e_CNCType.MOTION;
            rule._atts = new CCArrayList<GcodeAtt>();
            rule._atts.Add(new GcodeAtt("X", e_CNCBehavior.X, string.Empty));
            rule._atts.Add(new GcodeAtt("Y", e_CNCBehavior.Y, string.Empty));
            rule._atts.Add(new GcodeAtt("Z", e_CNCBehavior.Z, string.Empty));
            rule._atts.Add(new GcodeAtt("I", e_CNCBehavior.I, string.Empty));
            rule._atts.Add(new GcodeAtt("J", e_CNCBehavior.J, string.Empty));
            rule._atts.Add(new GcodeAtt("K", e_CNCBehavior.K, string.Empty));
            rule._atts.Add(new GcodeAtt("A", e_CNCBehavior.A, string.Empty));
            rule._atts.Add(new GcodeAtt("B", e_CNCBehavior.B, string.Empty));
            rule._atts.Add(new GcodeAtt("C", e_CNCBehavior.C, string.Empty));
            rule._atts.Add(new GcodeAtt("F", e_CNCBehavior.F, string.Empty));
            rule._atts.Add(new GcodeAtt("S", e_CNCBehavior.S, string.Empty));
            library._rules.Add(rule);

            // G2 and G3 differ from G0 only in behavior and keyword number. Every attribute they
            // carry is also on G1, so any line that matches them on attributes alone has already
            // matched G1 first.
            rule = new GcodeRule("G2");
            rule._acceptType = e_acceptType.KeyWordOrAtts;
            rule._behavior = e_CNCBehavior.CW_ARC;
            rule._keyWord = "G";
            rule._keynumber = 2;
            rule._priority = 1;
            rule._type = e_CNCType.MOTION;
            rule._atts = new CCArrayList<GcodeAtt>();
            rule._atts.Add(new GcodeAtt("X", e_CNCBehavior.X, string.Empty));
            rule._atts.Add(new GcodeAtt("Y", e_CNCBehavior.Y, string.Empty));
            rule._atts.Add(new GcodeAtt("Z", e_CNCBehavior.Z, string.Empty));
            rule._atts.Add(new GcodeAtt("I", e_CNCBehavior.I, string.Empty));
            rule._atts.Add(new GcodeAtt("J", e_CNCBehavior.J, string.Empty));
            rule._atts.Add(new GcodeAtt("K", e_CNCBehavior.K, string.Empty));
            rule._atts.Add(new GcodeAtt("A", e_CNCBehavior.A, string.Empty));
            rule._atts.Add(new GcodeAtt("B", e_CNCBehavior.B, string.Empty));
            rule._atts.Add(new GcodeAtt("C", e_CNCBehavior.C, string.Empty));
            rule._atts.Add(new GcodeAtt("F", e_CNCBehavior.F, string.Empty));
            rule._atts.Add(new GcodeAtt("S", e_CNCBehavior.S, string.Empty));
            library._rules.Add(rule);

            rule = new GcodeRule("G3");
            rule._acceptType = e_acceptType.KeyWordOrAtts;
            rule._behavior = e_CNCBehavior.CCW_ARC;
            rule._keyWord = "G";
            rule._keynumber = 3;
            rule._priority = 1;
            rule._type = e_CNCType.MOTION;
            rule._atts = new CCArrayList<GcodeAtt>();
            rule._atts.Add(new GcodeAtt("X", e_CNCBehavior.X, string.Empty));
            rule._atts.Add(new GcodeAtt("Y", e_CNCBehavior.Y, string.Empty));
            rule._atts.Add(new GcodeAtt("Z", e_CNCBehavior.Z, string.Empty));
            rule._atts.Add(new GcodeAtt("I", e_CNCBehavior.I, string.Empty));
            rule._atts.Add(new GcodeAtt("J", e_CNCBehavior.J, string.Empty));
            rule._atts.Add(new GcodeAtt("K", e_CNCBehavior.K, string.Empty));
            rule._atts.Add(new GcodeAtt("A", e_CNCBehavior.A, string.Empty));
            rule._atts.Add(new GcodeAtt("B", e_CNCBehavior.B, string.Empty));
            rule._atts.Add(new GcodeAtt("C", e_CNCBehavior.C, string.Empty));
            rule._atts.Add(new GcodeAtt("F", e_CNCBehavior.F, string.Empty));
            rule._atts.Add(new GcodeAtt("S", e_CNCBehavior.S, string.Empty));
            library._rules.Add(rule);

            // From here on every rule is a STATE rule with an empty attribute list. For these
            // rules checkAtts always returns false, so they match only when the line holds G with
            // their exact number, and KeyWordOrAtts then acts like a keyword-only test.
            rule = new GcodeRule("G17");
            rule._acceptType = e_acceptType.KeyWordOrAtts;
            rule._behavior = e_CNCBehavior.PLANE_XY;
            rule._keyWord = "G";
            rule._keynumber = 17;
            rule._priority = 1;
            rule._type = e_CNCType.STATE;
            rule._atts = new CCArrayList<GcodeAtt>();
            library._rules.Add(rule);

            rule = new GcodeRule("G18");
            rule._acceptType = e_acceptType.KeyWordOrAtts;
            rule._behavior = e_CNCBehavior.PLANE_ZX;
            rule._keyWord = "G";
            rule._keynumber = 18;
            rule._priority = 1;
            rule._type = e_CNCType.STATE;
            rule._atts = new CCArrayList<GcodeAtt>();
            library._rules.Add(rule);

            rule = new GcodeRule("G19");
            rule._acceptType = e_acceptType.KeyWordOrAtts;
            rule._behavior = e_CNCBehavior.PLANE_ZY;
            rule._keyWord = "G";
            rule._keynumber = 19;
            rule._priority = 1;
            rule._type = e_CNCType.STATE;
            rule._atts = new CCArrayList<GcodeAtt>();
            library._rules.Add(rule);


            rule = new GcodeRule("G70");
            rule._acceptType = e_acceptType.KeyWordOrAtts;
            rule._behavior = e_CNCBehavior.UNIT_INCH;
            rule._keyWord = "G";
            rule._keynumber = 70;
            rule._priority = 1;
            rule._type = e_CNCType.STATE;
            rule._atts = new CCArrayList<GcodeAtt>();
            library._rules.Add(rule);

            rule = new GcodeRule("G71");
            rule._acceptType = e_acceptType.KeyWordOrAtts;
            rule._behavior = e_CNCBehavior.UNIT_MM;
            rule._keyWord = "G";
            rule._keynumber = 71;
            rule._priority = 1;
            rule._type = e_CNCType.STATE;
            rule._atts = new CCArrayList<GcodeAtt>();
            library._rules.Add(rule);

            // G90, G91 and G92 map to ABSOLUTE, INCREMENTAL and ZERORESET. They carry no
            // attributes, so when ApplyRule handles them only the G word is removed, and
            // coordinates on the same line stay in the keyword list.
            rule = new GcodeRule("G90");
            rule._acceptType = e_acceptType.KeyWordOrAtts;
            rule._behavior = e_CNCBehavior.ABSOLUTE;
            rule._keyWord = "G";
            rule._keynumber = 90;
            rule._priority = 1;
            rule._type = e_CNCType.STATE;
            rule._atts = new CCArrayList<GcodeAtt>();
            library._rules.Add(rule);

            rule = new GcodeRule("G91");
            rule._acceptType = e_acceptType.KeyWordOrAtts;
            rule._behavior = e_CNCBehavior.INCREMENTAL;
            rule._keyWord = "G";
            rule._keynumber = 91;
            rule._priority = 1;
            rule._type = e_CNCType.STATE;
            rule._atts = new CCArrayList<GcodeAtt>();
            library._rules.Add(rule);

            rule = new GcodeRule("G92");
            rule._acceptType = e_acceptType.KeyWordOrAtts;
            rule._behavior = e_CNCBehavior.ZERORESET;
            rule._keyWord = "G";
            rule._keynumber = 92;
            rule._priority = 1;
            rule._type = e_CNCType.STATE;
            rule._atts = new CCArrayList<GcodeAtt>();
            library._rules.Add(rule);

            // G93 to G95 map to SPEED1 to SPEED3, and G96 and G97 map to SPINDLE_CW and
            // SPINDLE_CCW, all as keyword-only state changes.
            rule = new GcodeRule("G93");
            rule._acceptType = e_acceptType.KeyWordOrAtts;
            rule._behavior = e_CNCBehavior.SPEED1;
            rule._keyWord = "G";
            rule._keynumber = 93;
            rule._priority = 1;
            rule._type = e_CNCType.STATE;
            rule._atts = new CCArrayList<GcodeAtt>();
            library._rules.Add(rule);

            rule = new GcodeRule("G94");
            rule._acceptType = e_acceptType.KeyWordOrAtts;
            rule._behavior = e_CNCBehavior.SPEED2;
            rule._keyWord = "G";
            rule._keynumber = 94;
            rule._priority = 1;
            rule._type = e_CNCType.STATE;
            rule._atts = new CCArrayList<GcodeAtt>();
            library._rules.Add(rule);

            rule = new GcodeRule("G95");
            rule._acceptType = e_acceptType.KeyWordOrAtts;
            rule._behavior = e_CNCBehavior.SPEED3;
            rule._keyWord = "G";
            rule._keynumber = 95;
            rule._priority = 1;
            rule._type = e_CNCType.STATE;
            rule._atts = new CCArrayList<GcodeAtt>();
            library._rules.Add(rule);

            rule = new GcodeRule("G96");
            rule._acceptType = e_acceptType.KeyWordOrAtts;
            rule._behavior = e_CNCBehavior.SPINDLE_CW;
            rule._keyWord = "G";
            rule._keynumber = 96;
            rule._priority = 1;
            rule._type = e_CNCType.STATE;
            rule._atts = new CCArrayList<GcodeAtt>();
            library._rules.Add(rule);

            rule = new GcodeRule("G97");
            rule._acceptType = e_acceptType.KeyWordOrAtts;
            rule._behavior = e_CNCBehavior.SPINDLE_CCW;
            rule._keyWord = "G";
            rule._keynumber = 97;
            rule._priority = 1;
            rule._type = e_CNCType.STATE;
            rule._atts = new CCArrayList<GcodeAtt>();
            library._rules.Add(rule);

            // G53 maps to MachineCoord, and G54 to G59 map in order to SubCoord0 to SubCoord5, so
            // the keyword number minus 54 gives the SubCoord index; for example, G57 gives
            // SubCoord3.
            rule = new GcodeRule("G53");
            rule._acceptType = e_acceptType.KeyWordOrAtts;
            rule._behavior = e_CNCBehavior.MachineCoord;
            rule._keyWord = "G";
            rule._keynumber = 53;
            rule._priority = 1;
            rule._type = e_CNCType.STATE;
            rule._atts = new CCArrayList<GcodeAtt>();
            library._rules.Add(rule);

            rule = new GcodeRule("G54");
            rule._acceptType = e_acceptType.KeyWordOrAtts;
            rule._behavior = e_CNCBehavior.SubCoord0;
            rule._keyWord = "G";
            rule._keynumber = 54;
            rule._priority = 1;
            rule._type = e_CNCType.STATE;
            rule._atts = new CCArrayList<GcodeAtt>();
            library._rules.Add(rule);

            rule = new GcodeRule("G55");
            rule._acceptType = e_acceptType.KeyWordOrAtts;
            rule._behavior = e_CNCBehavior.SubCoord1;
            rule._keyWord = "G";
            rule._keynumber = 55;
            rule._priority = 1;
            rule._type = e_CNCType.STATE;
            rule._atts = new CCArrayList<GcodeAtt>();
            library._rules.Add(rule);

            rule = new GcodeRule("G56");
            rule._acceptType = e_acceptType.KeyWordOrAtts;
            rule._behavior = e_CNCBehavior.SubCoord2;
            rule._keyWord = "G";
            rule._keynumber = 56;
            rule._priority = 1;
            rule._type = e_CNCType.STATE;
            rule._atts = new CCArrayList<GcodeAtt>();
            library._rules.Add(rule);

            rule = new GcodeRule("G57");
            rule._acceptType = e_acceptType.KeyWordOrAtts;
            rule._behavior = e_CNCBehavior.SubCoord3;
            rule._keyWord = "G";
            rule._keynumber = 57;
            rule._priority = 1;
            rule._type = e_CNCType.STATE;
            rule._atts = new CCArrayList<GcodeAtt>();
            library._rules.Add(rule);

            rule = new GcodeRule("G58");
            rule._acceptType = e_acceptType.KeyWordOrAtts;
            rule._behavior = e_CNCBehavior.SubCoord4;
            rule._keyWord = "G";
            rule._keynumber = 58;
            rule._priority = 1;
            rule._type = e_CNCType.STATE;
            rule._atts = new CCArrayList<GcodeAtt>();
            library._rules.Add(rule);

            rule = new GcodeRule("G59");
            rule._acceptType = e_acceptType.KeyWordOrAtts;
            rule._behavior = e_CNCBehavior.SubCoord5;
            rule._keyWord = "G";
            rule._keynumber = 59;
            rule._priority = 1;
            rule._type = e_CNCType.STATE;
            rule._atts = new CCArrayList<GcodeAtt>();
            library._rules.Add(rule);

            // The finished library holds 24 rules, with the four motion rules ahead of all state
            // rules.
            return library;
        }

        /// <summary>
        /// Returns false only when deserialization produces null. A file that cannot be opened or
        /// parsed makes ReadXmlTemplate throw, and that exception reaches the caller instead of
        /// becoming false.
        /// </summary>
        public static bool CheckCNCCodeLibrary(string full_file_name)
        {
            GcodeRuleLibrary library = ReadXmlTemplate(full_file_name);
            if (library == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Ensures strControllerDir exists and then loads strFileName from it. Creating the
        /// directory does not create the file, so for a new directory the read throws inside
        /// ReadXmlTemplate; the null check below only covers a deserializer that returns null
        /// without throwing.
        /// </summary>
        public static GcodeRuleLibrary BuildInitLibrary(string strControllerDir, string strFileName)
        {
            string sCurDir = strControllerDir;
            if (!Directory.Exists(sCurDir))
            {
                RAHelper.RACreateDirectory(sCurDir);
            }

            // The path is joined as plain strings with a backslash between them, with no
            // normalization of separators.
            string file = strControllerDir + "\\" + strFileName;
            GcodeRuleLibrary ret = ReadXmlTemplate(file);
            if (ret == null)
            {
                throw new Exception(file + " is not a valid CNC code template!");
            }

            return ret;
        }
    }
}

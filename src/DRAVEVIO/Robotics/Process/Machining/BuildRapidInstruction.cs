/*
 * Turns a robot instruction node into program text by filling instruction templates from an
 * ExportRuleLibrary. SearchRuleByMotionType picks the move rule from the node's motion type and
 * process phase, and falls back to a generic rule for that motion type. Move lines fill in three
 * kinds of placeholder: move attributes, UDE parameters, and inline command text for each UDE that
 * has a format rule. Non-move lines are written only for UDEs that the matched move rule does not
 * reference, so an inlined command is not written twice. Target definition lines are produced per
 * target, using joint or Cartesian formatting.
 */
using DRAVEVIO.Robotics.Process.Motion;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Process.Routine;

namespace DRAVEVIO.Robotics.Process.Machining
{
    public static class BuildRapidInstruction
    {
        /// <summary>
        /// To Create uninitiative move instructions' instruction lines
        /// </summary>
        public static List<string> CreateNonMoveInstructionLines(this RobotInstructionNode inst, ExportRuleLibrary _ruleLibrary)
        {
            // Stays empty when the node has no UDEs, or when none of them has a format rule.
            List<string> instructionTextList = new List<string>();
            if (inst.UDElist != null && inst.UDElist.Count > 0)
            {
                // If no rule matches the motion type, this stays null and no command is
                // treated as part of the move.
                ExportRule exportRule = inst.SearchRuleByMotionType(_ruleLibrary);
                foreach (var ude in inst.UDElist)
                {
                    //command to be written
                    Regex commmandReg = new Regex(@"%\b" + ude._UDEbehavior + @"\b");
                    // A UDE referenced by any template of the move rule is inlined by
                    // CreateMoveInstrucionLine, so writing it here as well would put the command
                    // in the output twice.
                    if (exportRule != null && exportRule._instructions.Any(item => { return commmandReg.IsMatch(item._Instruction); })) continue;

                    //command format
                    ExportRule commandRule = _ruleLibrary.SearchUDERules(ude._UDEbehavior);
                    if (commandRule != null)
                    {
                        // Each template of the command rule becomes its own line here, whereas the
                        // move path joins them into one string.
                        foreach (var ReplaceInstruction in commandRule._UDEinstructions)
                        {
                            string xmlText_Instruction = ReplaceInstruction._Instruction;
                            foreach (var para in ReplaceInstruction._udeparas)
                            {
                                // This is a plain replace of every occurrence, so the order of
                                // _udeparas matters: replacing "%A" before "%AB" would corrupt
                                // "%AB".
                                xmlText_Instruction = xmlText_Instruction.Replace(para._paraStr, ExportHelper.getValue(ude, para._behavior));
                            }
                            instructionTextList.Add(xmlText_Instruction);
                        }
                    }
                }
            }
            
            return instructionTextList;
        }
        /// <summary>
        /// To Create move instructions' instruction line
        /// </summary>
        public static List<string> CreateMoveInstuctionLines(this RobotInstructionNode node, ExportRuleLibrary _ruleLibrary, OperationData operationData, MoveInstAtts moveInstAtts)
        {
            List<string> instructionTextList = new List<string>();
            // This is the same lookup the non-move path uses, so both paths agree on which UDEs
            // are inlined into the move.
            ExportRule operationRule = node.SearchRuleByMotionType(_ruleLibrary);
            if (operationRule != null)
            {
                // Produces one line per instruction template of the rule. When no rule matches,
                // the node yields no move text at all.
                operationRule._instructions.ForEach(Instruction => instructionTextList.Add(node.CreateMoveInstrucionLine(_ruleLibrary, operationData, moveInstAtts, Instruction)));
            }

            return instructionTextList;
        }
        /// <summary>
        /// Fills one move template in a fixed order: move attributes, then UDE parameters, then
        /// inline command text, and finally it strips every placeholder that was not filled.
        /// </summary>
        private static string CreateMoveInstrucionLine(this RobotInstructionNode node, ExportRuleLibrary _ruleLibrary, OperationData operationData, MoveInstAtts settings,
            ExportInstruction Instruction)
        {
            string xmlText_Instruction = Instruction._Instruction;
            // the attributes of Move instruction
            foreach (var para in Instruction._paras)
            {
                // The replacement text for each move attribute is produced by
                // WriteRapidFiles.FormatMovecode from the node, the placeholder text and the move
                // settings.
                xmlText_Instruction = xmlText_Instruction.Replace(para._paraStr, WriteRapidFiles.FormatMovecode(node, para._paraStr, settings));

            }
            // the paras of all the commands of move action
            foreach (var para in Instruction._udeparas)
            {
                // These parameter values come from the node's UDEAttList as a whole, not from any
                // single UDE in UDElist.
                xmlText_Instruction = xmlText_Instruction.Replace(para._paraStr, ExportHelper.getValue(node.UDEAttList, para._behavior));
            }
            if (node.UDElist != null)
            {
                // the behavior of all the commands of move action
                foreach (var ude in node.UDElist)
                {
                    // Collects the text of all templates of this command's rule, joined with no
                    // separator.
                    string commandInstruction = string.Empty;
                    ExportRule commandRule = _ruleLibrary.SearchUDERules(ude._UDEbehavior);
                    if (commandRule != null)
                    {
                        foreach (var ReplaceInstruction in commandRule._UDEinstructions)
                        {
                            string xmlText_Instruction2 = ReplaceInstruction._Instruction;
                            foreach (var para in ReplaceInstruction._udeparas)
                            {
                                xmlText_Instruction2 = xmlText_Instruction2.Replace(para._paraStr, ExportHelper.getValue(ude, para._behavior));
                            }
                            commandInstruction += xmlText_Instruction2;
                        }

                        string regexEscaped = ude._UDEbehavior;
                        // Replaces each whole-word "%behavior" with a space and the command text.
                        // With behavior WELD and command text "On", "MoveL p1%WELD;" becomes
                        // "MoveL p1 On;". If the template has no such placeholder, nothing
                        // changes.
                        xmlText_Instruction = Regex.Replace(xmlText_Instruction, @"%\b" + regexEscaped + @"\b", " " + commandInstruction);
                    }
                }
            }
            // Removes any placeholder that is still unfilled: a "%" followed by a run of
            // characters that are not "%", whitespace or punctuation. For example, "MoveL p1%FOO;"
            // becomes "MoveL p1;".
            xmlText_Instruction = Regex.Replace(xmlText_Instruction, @"%[^% \s \p{P}]+", "");
            return xmlText_Instruction;
        }

        /// <summary>
        /// Search the rule by the motion type and process type of the node
        /// </summary>
        private static ExportRule SearchRuleByMotionType(this RobotInstructionNode node, ExportRuleLibrary _ruleLibrary)
        {
            // Stays null for motion types outside the cases below.
            ExportRule exportRule = null;
            // The motion type selects a family of rules. Within Joint, Linear and Circular, the
            // process phase selects a phase-specific rule.
            switch (node.MotionType)
            {
                case MoveType.Joint:
                    if (node.ProcessType == ProcessType.ProcStart)
                    {
                        exportRule = _ruleLibrary.SearchRules(e_CNCBehavior.PROCESSSTARTRAPID);
                    }
                    else if (node.ProcessType == ProcessType.ProcVia)
                    {
                        exportRule = _ruleLibrary.SearchRules(e_CNCBehavior.PROCESSVIARAPID);
                    }
                    else if (node.ProcessType == ProcessType.ProcEnd)
                    {
                        exportRule = _ruleLibrary.SearchRules(e_CNCBehavior.PROCESSENDRAPID);
                    }
                    else if (node.ProcessType == ProcessType.ApproachStart)
                    {
                        exportRule = _ruleLibrary.SearchRules(e_CNCBehavior.APPROSTARTRAPID);
                    }
                    else if (node.ProcessType == ProcessType.ApproachVia)
                    {
                        exportRule = _ruleLibrary.SearchRules(e_CNCBehavior.APPROVIARAPID);
                    }
                    else if (node.ProcessType == ProcessType.ApproachEnd)
                    {
                        exportRule = _ruleLibrary.SearchRules(e_CNCBehavior.APPROENDRAPID);
                    }
                    else if (node.ProcessType == ProcessType.DepartStart)
                    {
                        exportRule = _ruleLibrary.SearchRules(e_CNCBehavior.DEPARTSTARTRAPID);
                    }
                    else if (node.ProcessType == ProcessType.DepartVia)
                    {
                        exportRule = _ruleLibrary.SearchRules(e_CNCBehavior.DEPARTVIARAPID);
                    }
                    else if (node.ProcessType == ProcessType.DepartEnd)
                    {
                        exportRule = _ruleLibrary.SearchRules(e_CNCBehavior.DEPARTENDRAPID);
                    }
                    // Used when the process type is none of the nine listed phases, or when the
                    // library has no rule for that phase.
                    if (exportRule == null)
                    {
                        exportRule = _ruleLibrary.SearchRules(e_CNCBehavior.RAPID);
                    }
                    break;
                // AbsJoint moves ignore the process type. exportRule is still null at this point,
                // so the ABSJ lookup always runs.
                case MoveType.AbsJoint:
                    if (exportRule == null)
                    {
                        exportRule = _ruleLibrary.SearchRules(e_CNCBehavior.ABSJ);
                    }
                    break;
                case MoveType.Linear:
                    if (node.ProcessType == ProcessType.ProcStart)
                    {
                        exportRule = _ruleLibrary.SearchRules(e_CNCBehavior.PROCESSSTARTLINEAR);
                    }
                    else if (node.ProcessType == ProcessType.ProcVia)
                    {
                        exportRule = _ruleLibrary.SearchRules(e_CNCBehavior.PROCESSVIALINEAR);
                    }
                    else if (node.ProcessType == ProcessType.ProcEnd)
                    {
                        exportRule = _ruleLibrary.SearchRules(e_CNCBehavior.PROCESSENDLINEAR);
                    }
                    else if (node.ProcessType == ProcessType.ApproachStart)
                    {
                        exportRule = _ruleLibrary.SearchRules(e_CNCBehavior.APPROSTARTLINEAR);
                    }
                    else if (node.ProcessType == ProcessType.ApproachVia)
                    {
                        exportRule = _ruleLibrary.SearchRules(e_CNCBehavior.APPROVIALINEAR);
                    }
                    else if (node.ProcessType == ProcessType.ApproachEnd)
                    {
                        exportRule = _ruleLibrary.SearchRules(e_CNCBehavior.APPROENDLINEAR);
                    }
                    else if (node.ProcessType == ProcessType.DepartStart)
                    {
                        exportRule = _ruleLibrary.SearchRules(e_CNCBehavior.DEPARTSTARTLINEAR);
                    }
                    else if (node.ProcessType == ProcessType.DepartVia)
                    {
                        exportRule = _ruleLibrary.SearchRules(e_CNCBehavior.DEPARTVIALINEAR);
                    }
                    else if (node.ProcessType == ProcessType.DepartEnd)
                    {
                        exportRule = _ruleLibrary.SearchRules(e_CNCBehavior.DEPARTENDLINEAR);
                    }
                    // This is the same fallback as the Joint case, using the generic LINEAR rule.
                    if (exportRule == null)
                    {
                        exportRule = _ruleLibrary.SearchRules(e_CNCBehavior.LINEAR);
                    }
                    break;
                case MoveType.Circular:
                    if (node.ProcessType == ProcessType.ProcStart)
                    {
                        exportRule = _ruleLibrary.SearchRules(e_CNCBehavior.PROCESSSTARTARC);
                    }
                    else if (node.ProcessType == ProcessType.ProcVia)
                    {
                        exportRule = _ruleLibrary.SearchRules(e_CNCBehavior.PROCESSVIAARC);
                    }
                    else if (node.ProcessType == ProcessType.ProcEnd)
                    {
                        exportRule = _ruleLibrary.SearchRules(e_CNCBehavior.PROCESSENDARC);
                    }
                    else if (node.ProcessType == ProcessType.ApproachStart)
                    {
                        exportRule = _ruleLibrary.SearchRules(e_CNCBehavior.APPROSTARTARC);
                    }
                    else if (node.ProcessType == ProcessType.ApproachVia)
                    {
                        exportRule = _ruleLibrary.SearchRules(e_CNCBehavior.APPROVIAARC);
                    }
                    else if (node.ProcessType == ProcessType.ApproachEnd)
                    {
                        exportRule = _ruleLibrary.SearchRules(e_CNCBehavior.APPROENDARC);
                    }
                    else if (node.ProcessType == ProcessType.DepartStart)
                    {
                        exportRule = _ruleLibrary.SearchRules(e_CNCBehavior.DEPARTSTARTARC);
                    }
                    else if (node.ProcessType == ProcessType.DepartVia)
                    {
                        exportRule = _ruleLibrary.SearchRules(e_CNCBehavior.DEPARTVIAARC);
                    }
                    else if (node.ProcessType == ProcessType.DepartEnd)
                    {
                        exportRule = _ruleLibrary.SearchRules(e_CNCBehavior.DEPARTENDARC);
                    }
                    // This is the same fallback as the Joint case, using the generic ARC rule.
                    if (exportRule == null)
                    {
                        exportRule = _ruleLibrary.SearchRules(e_CNCBehavior.ARC);
                    }
                    break;
            }
            // A null result means there is nothing to write; both callers check for it.
            return exportRule;
        }

        /// <summary>
        /// To Create Target definiteion line
        /// </summary>
        public static List<string> CreateTargetDefLines(this RobotInstructionNode inst, ExportRuleLibrary _ruleLibrary, OperationData operationData)
        {
            List<string> targetDefList = new List<string>();
            ExportRule targetRule = null;
            // AbsJoint nodes use a separate target definition rule, matching the joint-value
            // formatting chosen in CreateTargetDefLine.
            if (inst.MotionType == MoveType.AbsJoint)
            {
                targetRule = _ruleLibrary.SearchRules(e_CNCBehavior.ABSJTARGETDEF);
            }
            else
            {
                targetRule = _ruleLibrary.SearchRules(e_CNCBehavior.TARGETDEF);
            }
            // Lines are grouped by target: every template of the rule is emitted for the first
            // target, then for the next. Without a rule the list stays empty.
            foreach (var target in inst.Targets)
            {
                if (targetRule != null)
                {
                    // The node is passed as a CAMInstructionNode, which is null when the node is
                    // not of that type. The operation's ExportName is passed as the operation
                    // name.
                    targetRule._instructions.ForEach(Instruction => targetDefList.Add(target.CreateTargetDefLine(_ruleLibrary, Instruction, operationData.ExportName, inst as CAMInstructionNode)));
                }
            }
            return targetDefList;
        }
        private static string CreateTargetDefLine(this RobotTarget target, ExportRuleLibrary _ruleLibrary,
            ExportInstruction Instruction, string operationName, CAMInstructionNode instr)
        {
            string xmlText_Instruction = Instruction._Instruction;
            foreach (var para in Instruction._paras)
            {
                // The format is chosen from the motion type of the target's own Instruction, not
                // the node passed to CreateTargetDefLines.
                if (target.Instruction.MotionType == MoveType.AbsJoint)
                {
                    // Joint targets are written as joint values.
                    xmlText_Instruction = xmlText_Instruction.Replace(para._paraStr,
                        WriteRapidFiles.FormateTargetIntoJoints(target, para._paraStr, operationName));
                }
                else
                {
                    // Other targets are written through the Cartesian target definition formatter.
                    xmlText_Instruction = xmlText_Instruction.Replace(para._paraStr,
                        WriteRapidFiles.FormateTargetDefcode(target, para._paraStr, operationName, 1));
                }
            }
            return xmlText_Instruction;
        }
    }
}

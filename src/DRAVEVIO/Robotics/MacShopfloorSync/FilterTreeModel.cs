/*
 * Builds a check-box tree over a ProcessData and turns the user's ticks back into a filtered
 * ProcessData. The constructor fills the tree once: six fixed category nodes under Root, each
 * holding one node per named item, with operations nested under their programs and only visible
 * layout models listed. Every node starts checked. GetSelectedData later walks the category nodes
 * and maps each checked leaf back to the source item with the same DisplayName. It then adds back
 * any cutter or work object that a kept operation refers to by ID but that was unchecked. The code
 * here reads _data but does not modify it.
 */
using DRAVEVIO.Robotics.Process.Machining.CommonData;
using Aga.Controls.Tree;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace DRAVEVIO.Robotics.MacShopfloorSync
{
    /// <summary>
    ///  Filter Tree Model
    /// </summary>
    public class FilterTreeModel : TreeModel
    {
        /// <summary>
        /// Default program node name
        /// </summary>
        private const string Program = "Program";

        /// <summary>
        /// Default tool node name
        /// </summary>
        private const string Cutter = "Cutter";

        /// <summary>
        /// Default wobj node name
        /// </summary>
        private const string Wobj = "Wobj";

        /// <summary>
        /// Default layout node name
        /// </summary>
        private const string Layout = "Cell Layout";

        /// <summary>
        /// Default invisible layout node name
        /// </summary>
        private const string InvisibleLayout = "Invisible Layout";

        /// <summary>
        /// Default robot node name
        /// </summary>
        private const string Robot = "Robots";

        /// <summary>
        /// Default tool magzine node name
        /// </summary>
        private const string ToolMagzine = "Tool Magzine";

        /// <summary>
        /// Root node name for the external axes. InitialTree adds it between the layout and robot
        /// nodes.
        /// </summary>
        private const string ExAxis = "External Axis";

        /// <summary>
        /// Process data
        /// </summary>
        private ProcessData _data;

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="data">The model data</param>
        public FilterTreeModel(ProcessData data)
        {
            // InitialTree reads _data, so it has to be assigned before the tree is built.
            _data = data;
            InitialTree();
        }

        /// <summary>
        /// The selected data
        /// </summary>
        /// <returns>The selected data</returns>
        public ProcessData GetSelectedData()
        {
            // A new ProcessData is filled instead of trimming _data, so _data keeps every item.
            ProcessData Output = new ProcessData();
            // System data and the event library are carried over unfiltered, since no tree node
            // exists for them.
            Output.SysDataList = _data.SysDataList;
            if (_data.Layout != null)
            {
                // Only the layout's name and identity fields are copied here. Its model and robot
                // lists are filled from the tree in the switch below.
                Output.Layout.DisplayName = _data.Layout.DisplayName;
                ((MachObject)Output.Layout).ID = (System.Guid)_data?.Layout?.ID;
                ((MachObject)Output.Layout).ClassLevel = (GuidPostioner)_data?.Layout?.ClassLevel;
                Output.Layout.ProperName = _data?.Layout?.ProperName;
            }
            Output.EventLibrary = _data.EventLibrary;
            // The ExAxis case below fills the list only while Output.ExAxis is non-null. Clearing
            // it here when the source has none leaves the result null and keeps the null source
            // list out of the lookup.
            if (_data.ExAxis == null)
            {
                Output.ExAxis = null;
            }

            // Dispatches on category text. InitialTree always creates all six categories, so every
            // collection except ExAxis gets assigned, which CorrectTheUnexpectedSelected relies
            // on.
            for (int i = 0; i < Nodes.Count; i++)
            {
                switch (Nodes[i].Text)
                {
                    case Program:
                        Output.ProgramCollection = GetSelectedProgram(Nodes[i]);
                        break;

                    case Cutter:
                        Output.CutterCollection = GetSelectedData(Nodes[i].Nodes, _data.CutterCollection);
                        break;

                    case Wobj:
                        Output.WobjCollection = GetSelectedData(Nodes[i].Nodes, _data.WobjCollection);
                        break;

                    case Layout:
                        // When _data.Layout is null the Layout category has no children, so the
                        // loop never touches the null list and an empty list results. The same
                        // holds for Robot.
                        Output.Layout.ModelData = GetSelectedData(Nodes[i].Nodes, _data.Layout?.ModelData);
                        break;

                    case Robot:
                        Output.Layout.RobotData = GetSelectedData(Nodes[i].Nodes, _data.Layout?.RobotData);
                        break;

                    case ExAxis:
                        if(Output.ExAxis != null)
                        {
                            Output.ExAxis = GetSelectedData(Nodes[i].Nodes, _data.ExAxis, out var indexs);
                        }
                        break;

                    default:
                        break;
                }
            }

            // This has to run after the switch, because it checks kept operations against the
            // already filtered cutter and wobj lists.
            CorrectTheUnexpectedSelected(Output);
            return Output;
        }

        /// <summary>
        /// Get the selected program
        /// </summary>
        /// <param name="node">The selected node</param>
        /// <returns>The matching programs which are selected</returns>
        private List<MachProgram> GetSelectedProgram(Node node)
        {
            // The program node's own check state is not read. A program is kept when at least one
            // of its operation nodes is checked, even if the program node itself shows unchecked.
            List<MachProgram> Output = new List<MachProgram>();
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                // find matched program
                MachProgram program = _data.ProgramCollection.Where(x => x.DisplayName == node.Nodes[i].Text).FirstOrDefault();

                // find matched operation
                if (program != null)
                {
                    // The filtered list goes to a copy of the program, so that the program in
                    // _data keeps all its operations for a later selection.
                    program = new MachProgram
                    {
                        ID = program.ID, DisplayName = program.DisplayName, ProperName = program.ProperName, ClassLevel = program.ClassLevel,
                        RelatedProcessID = program.RelatedProcessID, ProgIndex = program.ProgIndex,
                        Data = new ProgramData { HP = program.Data.HP, EnableHome = program.Data.EnableHome, OperationList = GetSelectedData(node.Nodes[i].Nodes, program.Data.OperationList) }
                    };
                    // Example: program P has operations A and B and only B is checked. The result
                    // is a copy of P whose OperationList holds just B. With neither checked, P is
                    // left out.
                    if (program.Data.OperationList?.Count > 0)
                    {
                        Output.Add(program);
                    }
                }
            }

            return Output;
        }

        /// <summary>
        /// Get the selected data
        /// </summary>
        /// <typeparam name="T">The type of data</typeparam>
        /// <param name="nodes">The selected node list</param>
        /// <param name="machiningDatas">All data in process file</param>
        /// <returns>The matching machining data which are selected</returns>
        private List<T> GetSelectedData<T>(Collection<Node> nodes, List<T> machiningDatas)
            where T : MachObject
        {
            // Maps each checked node to the first source item whose DisplayName equals the node
            // text, in tree order. Items sharing a name all resolve to the first one, so two
            // checked nodes named T1 put that first T1 in the list twice. A checked node with no
            // matching item is skipped.
            List<T> Output = new List<T>();
            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i].IsChecked)
                {
                    T program = machiningDatas.Where(x => x.DisplayName == nodes[i].Text).FirstOrDefault();

                    if (program != null)
                    {
                        Output.Add(program);
                    }
                }
            }

            return Output;
        }

        /// <summary>
        /// Uses the same matching as the two-argument overload and also records in indexs the
        /// position within nodes of each item added. For nodes [a, b, c] with a and c checked and
        /// matched, indexs is [0, 2].
        /// </summary>
        private List<T> GetSelectedData<T>(Collection<Node> nodes, List<T> machiningDatas, out List<int> indexs)
            where T : MachObject
        {
            List<T> Output = new List<T>();
            indexs = new List<int>();
            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i].IsChecked)
                {
                    T program = machiningDatas.Where(x => x.DisplayName == nodes[i].Text).FirstOrDefault();

                    if (program != null)
                    {
                        Output.Add(program);
                        indexs.Add(i);
                    }
                }
            }

            return Output;
        }

        /// <summary>
        /// Initial Tree
        /// </summary>
        private void InitialTree()
        {
            // Initial Program node and data
            Node program = AddNode(Program, Root);
            // A null collection leaves its category node without children, which GetSelectedData
            // then turns into an empty list.
            if (_data.ProgramCollection != null)
            {
                _data.ProgramCollection.ForEach(x =>
                {
                    Node programX = AddNode(x.DisplayName, program);
                    // Operations sit one level under their program node, the shape
                    // GetSelectedProgram walks.
                    x.Data.OperationList.ForEach(y =>
                    {
                        AddNode(y.DisplayName, programX);
                    });
                });
            }

            // initial Tool Data node and data
            Node toolData = AddNode(Cutter, Root);
            if (_data.CutterCollection != null)
            {
                _data.CutterCollection.ForEach(x =>
                {
                    AddNode(x.DisplayName, toolData);
                });
            }

            // initial wobj node and data
            Node wobj = AddNode(Wobj, Root);
            if (_data.WobjCollection != null)
            {
                _data.WobjCollection.ForEach(x =>
                {
                    AddNode(x.DisplayName, wobj);
                });
            }

            // initial layout node and data
            Node layout = AddNode(Layout, Root);
            if (_data.Layout != null)
            {
                // Invisible models get no node, so they can never appear in the filtered
                // ModelData.
                _data.Layout.ModelData.ForEach(x =>
                {
                    if (x.IsVisible)
                    {
                        AddNode(x.DisplayName, layout);
                    }
                });
            }

            // Screen order follows the order of these AddNode calls. GetSelectedData matches
            // categories by text, not by position.
            Node exAxis = AddNode(ExAxis, Root);
            if (_data.ExAxis != null)
            {
                _data.ExAxis.ForEach(x =>
                {
                    AddNode(x.DisplayName, exAxis);
                });
            }

            // initial robot node and data
            Node robot = AddNode(Robot, Root);
            if (_data.Layout != null)
            {
                _data.Layout.RobotData.ForEach(x =>
                {
                    AddNode(x.DisplayName, robot);
                });
            }
        }

        /// <summary>
        /// Add a new node to tree view
        /// </summary>
        /// <param name="name">Node name</param>
        /// <param name="parent">Node's parent</param>
        /// <returns>The new node</returns>
        private Node AddNode(string name, Node parent)
        {
            // Each node is a FilterNode, so it starts checked and its check box pushes its state
            // to children and parents.
            Node node = new FilterNode(name);
            parent.Nodes.Add(node);

            return node;
        }

        /// <summary>
        /// Adds back cutters and work objects that kept operations reference by ID but that were
        /// left unchecked. Example: operation O uses cutter ID X and cutter X was unchecked, so X
        /// is missing from Output.CutterCollection. X is looked up in _data.CutterCollection and
        /// appended. An ID absent from the source adds nothing.
        /// </summary>
        private void CorrectTheUnexpectedSelected(ProcessData Output)
        {
            //Correct the tools which are not included in output tools.
            foreach (var program in Output.ProgramCollection)
            {
                foreach (var selectedOpr in program.Data.OperationList)
                {
                    bool toolIsExist = false;
                    // Found items are appended to this same list, so a later operation with the
                    // same ID finds it here and it is not added twice.
                    foreach (var cutter in Output.CutterCollection)
                    {
                        if (selectedOpr.Data.MachiningCutterID == cutter.ID)
                        {
                            toolIsExist = true;
                        }
                    }
                    if (!toolIsExist)
                    {
                        MachCutter targetCutter = null;
                        // ForEach visits every cutter, so when several share the ID the last one
                        // wins.
                        _data.CutterCollection.ForEach(
                            (cutter) =>
                            {
                                if (cutter.ID == selectedOpr.Data.MachiningCutterID)
                                {
                                    targetCutter = cutter;
                                }
                            });
                        if (targetCutter != null)
                        {
                            Output.CutterCollection.Add(targetCutter);
                        }
                    }
                }
            }

            //Correct the wobjs which are not included in output wobjs.
            foreach (var program in Output.ProgramCollection)
            {
                // Same pass for work objects, matched on MachiningWobjID. If several source wobjs
                // share an ID, the last one wins.
                foreach (var selectedOpr in program.Data.OperationList)
                {
                    bool wobjIExist = false;
                    foreach (var wobj in Output.WobjCollection)
                    {
                        if (selectedOpr.Data.MachiningWobjID == wobj.ID)
                        {
                            wobjIExist = true;
                        }
                    }
                    if (!wobjIExist)
                    {
                        MachWobj targetWobj = null;
                        _data.WobjCollection.ForEach(
                        (wobj) =>
                        {
                            if (wobj.ID == selectedOpr.Data.MachiningWobjID)
                            {
                                targetWobj = wobj;
                            }
                        });
                        if (targetWobj != null)
                        {
                            Output.WobjCollection.Add(targetWobj);
                        }
                    }
                }
            }
        }
    }
}

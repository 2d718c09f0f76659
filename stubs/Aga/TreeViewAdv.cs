// Replacement for the unserved library Aga.Controls.Tree (TreeViewAdv), with only the members that
// parts 002, 017 and 020 use: the model (TreeModel, Node), the view (TreeViewAdv, TreeNodeAdv,
// TreeColumn) and the node controls (NodeTextBox, NodeCheckBox, NodeIcon, ExpandingIcon). It is a
// plain working WinForms control: it mirrors the model's nodes, shows their texts, icons and check
// boxes, keeps selection and expand/collapse, and raises the events its callers subscribe to.
// Drawing is plain (rows, one header line, no themes); a node control reads and writes the node's
// property named by its DataPropertyName.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Aga.Controls.Tree.NodeControls;

namespace Aga.Controls.Tree
{
    public enum TreeSelectionMode { Single, Multi, MultiSameParent }

    public enum NodePosition { Inside, Before, After }

    public enum ImageScaleMode { Clip, AlwaysScale }

    /// <summary>A node of a TreeModel: text, check state, tag and children.</summary>
    public class Node
    {
        private string _text;
        private CheckState _checkState;
        private Node _parent;
        internal TreeModel _model;

        public Node() : this(string.Empty) { }

        public Node(string text)
        {
            _text = text;
            Nodes = new NodeCollection(this);
        }

        public Collection<Node> Nodes { get; private set; }

        public object Tag { get; set; }

        public string Text
        {
            get { return _text; }
            set { if (_text != value) { _text = value; NotifyModel(); } }
        }

        public CheckState CheckState
        {
            get { return _checkState; }
            set { if (_checkState != value) { _checkState = value; NotifyModel(); } }
        }

        public bool IsChecked
        {
            get { return CheckState != CheckState.Unchecked; }
            set { CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
        }

        public virtual bool IsLeaf { get { return Nodes.Count == 0; } }

        /// <summary>Setting it moves the node: null takes it out of its parent, a node appends it there.</summary>
        public Node Parent
        {
            get { return _parent; }
            set
            {
                if (value == _parent)
                    return;
                if (_parent != null)
                    _parent.Nodes.Remove(this);
                if (value != null)
                    value.Nodes.Add(this);
            }
        }

        /// <summary>Position among the parent's children, -1 without a parent.</summary>
        public int Index { get { return _parent == null ? -1 : _parent.Nodes.IndexOf(this); } }

        public Node NextNode
        {
            get
            {
                int i = Index;
                return i >= 0 && i + 1 < _parent.Nodes.Count ? _parent.Nodes[i + 1] : null;
            }
        }

        internal TreeModel Model
        {
            get
            {
                Node n = this;
                while (n._parent != null)
                    n = n._parent;
                return n._model;
            }
        }

        /// <summary>Tells the model (and the views showing it) that this node's values changed.</summary>
        protected void NotifyModel()
        {
            TreeModel model = Model;
            if (model != null)
                model.OnNodesChanged(this);
        }

        private class NodeCollection : Collection<Node>
        {
            private readonly Node _owner;

            public NodeCollection(Node owner)
            {
                _owner = owner;
            }

            protected override void InsertItem(int index, Node item)
            {
                if (item._parent != null)
                {
                    if (item._parent == _owner && IndexOf(item) < index)
                        index--;
                    item._parent.Nodes.Remove(item);
                }
                item._parent = _owner;
                base.InsertItem(index, item);
                Changed();
            }

            protected override void RemoveItem(int index)
            {
                this[index]._parent = null;
                base.RemoveItem(index);
                Changed();
            }

            protected override void SetItem(int index, Node item)
            {
                RemoveItem(index);
                InsertItem(index, item);
            }

            protected override void ClearItems()
            {
                foreach (Node n in this)
                    n._parent = null;
                base.ClearItems();
                Changed();
            }

            private void Changed()
            {
                TreeModel model = _owner.Model;
                if (model != null)
                    model.OnStructureChanged();
            }
        }
    }

    public class TreeModelEventArgs : EventArgs
    {
        public object[] Children { get; private set; }

        public TreeModelEventArgs(object[] children)
        {
            Children = children;
        }
    }

    /// <summary>A tree of Nodes under a hidden root.</summary>
    public class TreeModel
    {
        public TreeModel()
        {
            Root = new Node();
            Root._model = this;
        }

        public Node Root { get; private set; }

        public Collection<Node> Nodes { get { return Root.Nodes; } }

        /// <summary>Raised when a node's text, check state or other shown values change.</summary>
        public event EventHandler<TreeModelEventArgs> NodesChanged;

        /// <summary>Raised when nodes are added, removed or moved; the views rebuild their rows.</summary>
        internal event EventHandler StructureChanged;

        internal void OnNodesChanged(Node node)
        {
            if (NodesChanged != null)
                NodesChanged(this, new TreeModelEventArgs(new object[] { node }));
        }

        internal void OnStructureChanged()
        {
            if (StructureChanged != null)
                StructureChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>A row of the view: the model node it shows (Tag), its place and whether it is expanded.</summary>
    public class TreeNodeAdv
    {
        private readonly TreeViewAdv _tree;
        private bool _isExpanded;
        internal readonly List<TreeNodeAdv> _children = new List<TreeNodeAdv>();

        internal TreeNodeAdv(TreeViewAdv tree, object tag)
        {
            _tree = tree;
            Tag = tag;
            Children = new ReadOnlyCollection<TreeNodeAdv>(_children);
        }

        public object Tag { get; private set; }

        /// <summary>The parent row; top-level rows have the view's hidden root, whose Tag is null.</summary>
        public TreeNodeAdv Parent { get; internal set; }

        public ReadOnlyCollection<TreeNodeAdv> Children { get; private set; }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { if (_isExpanded != value) { _isExpanded = value; _tree.UpdateRows(); } }
        }

        internal int Level { get { return Parent == null ? -1 : Parent.Level + 1; } }
    }

    public class TreeNodeAdvMouseEventArgs : MouseEventArgs
    {
        public TreeNodeAdvMouseEventArgs(MouseEventArgs e)
            : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
        }
    }

    /// <summary>Where a dragged item would drop: on, before or after a row.</summary>
    public struct DropPosition
    {
        public TreeNodeAdv Node { get; set; }
        public NodePosition Position { get; set; }
    }

    public class TreeColumn
    {
        public TreeColumn()
        {
            Width = 50;
        }

        public string Header { get; set; }
        /// <summary>
        /// Stored but never read, so the header draws no sort mark, unlike Aga.
        /// </summary>
        public SortOrder SortOrder { get; set; }
        public HorizontalAlignment TextAlign { get; set; }
        public string TooltipText { get; set; }
        public int Width { get; set; }
    }

    /// <summary>
    /// No key is handled here, so arrow keys neither move the selection nor expand rows, unlike
    /// Aga, which does both from the keyboard.
    /// </summary>
    public class TreeViewAdv : ScrollableControl
    {
        private const int Indent = 16;
        private TreeModel _model;
        private readonly TreeNodeAdv _root;
        private readonly Dictionary<Node, TreeNodeAdv> _rows = new Dictionary<Node, TreeNodeAdv>();
        private readonly List<TreeNodeAdv> _visible = new List<TreeNodeAdv>();
        private readonly List<TreeNodeAdv> _selection = new List<TreeNodeAdv>();
        private int _updateCount;
        private bool _rebuildPending;
        private Point _mouseDownPoint;
        private TreeNodeAdv _mouseDownNode;

        public TreeViewAdv()
        {
            _root = new TreeNodeAdv(this, null);
            Columns = new Collection<TreeColumn>();
            NodeControls = new Collection<NodeControl>();
            SelectedNodes = new ReadOnlyCollection<TreeNodeAdv>(_selection);
            AutoScroll = true;
            DoubleBuffered = true;
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
        }

        #region Properties
        public TreeModel Model
        {
            get { return _model; }
            set
            {
                if (_model == value)
                    return;
                if (_model != null)
                {
                    _model.StructureChanged -= Model_StructureChanged;
                    _model.NodesChanged -= Model_NodesChanged;
                }
                _model = value;
                if (_model != null)
                {
                    _model.StructureChanged += Model_StructureChanged;
                    _model.NodesChanged += Model_NodesChanged;
                }
                Rebuild();
            }
        }

        public Collection<TreeColumn> Columns { get; private set; }
        public Collection<NodeControl> NodeControls { get; private set; }
        public bool UseColumns { get; set; }
        public TreeSelectionMode SelectionMode { get; set; }
        public bool FullRowSelect { get; set; }
        public bool DisplayDraggingNodes { get; set; }
        /// <summary>
        /// DragDropMarkColor and LineColor are stored but never read, since this stub draws no drop
        /// mark and no tree lines; Aga draws both in these colors.
        /// </summary>
        public Color DragDropMarkColor { get; set; }
        public Color LineColor { get; set; }
        public object DefaultToolTipProvider { get; set; }

        /// <summary>The row under the mouse during a drag, and whether the drop goes on, before or after it.</summary>
        public DropPosition DropPosition { get; private set; }

        /// <summary>Every row, depth first.</summary>
        public IEnumerable<TreeNodeAdv> AllNodes { get { return Descendants(_root); } }

        public ReadOnlyCollection<TreeNodeAdv> SelectedNodes { get; private set; }

        public TreeNodeAdv SelectedNode
        {
            get { return _selection.Count > 0 ? _selection[0] : null; }
            set { Select(value == null ? new TreeNodeAdv[0] : new[] { value }); }
        }

        private int RowHeight { get { return Font.Height + 4; } }

        private int HeaderHeight { get { return UseColumns && Columns.Count > 0 ? RowHeight : 0; } }
        #endregion

        #region Events
        public event EventHandler SelectionChanged;
        public event ItemDragEventHandler ItemDrag;
        public event EventHandler<TreeNodeAdvMouseEventArgs> NodeMouseDoubleClick;
        #endregion

        #region Methods
        public void BeginUpdate()
        {
            _updateCount++;
        }

        public void EndUpdate()
        {
            if (_updateCount > 0 && --_updateCount == 0 && _rebuildPending)
                Rebuild();
        }

        public void ExpandAll()
        {
            foreach (TreeNodeAdv n in AllNodes)
                n.IsExpanded = true;
        }

        public TreeNodeAdv GetNodeAt(Point point)
        {
            int row = (point.Y - AutoScrollPosition.Y - HeaderHeight) / RowHeight;
            return point.Y >= HeaderHeight && row >= 0 && row < _visible.Count ? _visible[row] : null;
        }

        public void DoDragDropSelectedNodes(DragDropEffects allowedEffects)
        {
            if (_selection.Count > 0)
                DoDragDrop(_selection.ToArray(), allowedEffects);
        }

        /// <summary>The control scrolls with its own bars, which stay inside it; there is nothing to move.</summary>
        public void resizeScrollBarPostion(Control container)
        {
        }

        private static IEnumerable<TreeNodeAdv> Descendants(TreeNodeAdv node)
        {
            foreach (TreeNodeAdv child in node._children)
            {
                yield return child;
                foreach (TreeNodeAdv n in Descendants(child))
                    yield return n;
            }
        }

        private void Select(IEnumerable<TreeNodeAdv> nodes)
        {
            List<TreeNodeAdv> list = nodes.Distinct().ToList();
            if (list.SequenceEqual(_selection))
                return;
            _selection.Clear();
            _selection.AddRange(list);
            Invalidate();
            if (SelectionChanged != null)
                SelectionChanged(this, EventArgs.Empty);
        }

        /// <summary>Mirrors the model's nodes as rows, keeping each node's row, expansion and selection.</summary>
        private void Rebuild()
        {
            if (_updateCount > 0)
            {
                _rebuildPending = true;
                return;
            }
            _rebuildPending = false;
            Dictionary<Node, TreeNodeAdv> old = new Dictionary<Node, TreeNodeAdv>(_rows);
            _rows.Clear();
            _root._children.Clear();
            if (_model != null)
                AddRows(_root, _model.Nodes, old);
            Select(_selection.Where(n => _rows.ContainsKey((Node)n.Tag)));
            UpdateRows();
        }

        private void AddRows(TreeNodeAdv parent, IEnumerable<Node> nodes, Dictionary<Node, TreeNodeAdv> old)
        {
            foreach (Node node in nodes)
            {
                TreeNodeAdv row;
                if (!old.TryGetValue(node, out row))
                    row = new TreeNodeAdv(this, node);
                row.Parent = parent;
                row._children.Clear();
                parent._children.Add(row);
                _rows[node] = row;
                AddRows(row, node.Nodes, old);
            }
        }

        /// <summary>Lists the rows shown (those whose ancestors are all expanded) and repaints.</summary>
        internal void UpdateRows()
        {
            _visible.Clear();
            AddVisible(_root);
            AutoScrollMinSize = new Size(UseColumns ? Columns.Sum(c => c.Width) : 0, HeaderHeight + _visible.Count * RowHeight);
            Invalidate();
        }

        private void AddVisible(TreeNodeAdv node)
        {
            foreach (TreeNodeAdv child in node._children)
            {
                _visible.Add(child);
                if (child.IsExpanded)
                    AddVisible(child);
            }
        }

        private void Model_StructureChanged(object sender, EventArgs e)
        {
            Rebuild();
        }

        private void Model_NodesChanged(object sender, TreeModelEventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// Where each node control of a row goes: a control with a shown ParentColumn in that column,
        /// the others one after another behind the expand box in the first column.
        /// </summary>
        private List<KeyValuePair<NodeControl, Rectangle>> LayoutRow(Graphics g, TreeNodeAdv node, int y)
        {
            List<KeyValuePair<NodeControl, Rectangle>> result = new List<KeyValuePair<NodeControl, Rectangle>>();
            Dictionary<TreeColumn, int> next = new Dictionary<TreeColumn, int>();
            int x = AutoScrollPosition.X;
            foreach (TreeColumn c in UseColumns ? Columns : Enumerable.Empty<TreeColumn>())
            {
                next[c] = x;
                x += c.Width;
            }
            int flow = AutoScrollPosition.X + (node.Level + 1) * Indent;
            TreeColumn first = UseColumns && Columns.Count > 0 ? Columns[0] : null;
            foreach (NodeControl nc in NodeControls)
            {
                TreeColumn col = nc.ParentColumn != null && next.ContainsKey(nc.ParentColumn) ? nc.ParentColumn : first;
                int left = col == null || col == first ? System.Math.Max(flow, col == null ? flow : next[col]) : next[col];
                left += nc.LeftMargin;
                int width = nc.MeasureWidth(g, Font, (Node)node.Tag);
                result.Add(new KeyValuePair<NodeControl, Rectangle>(nc, new Rectangle(left, y, width, RowHeight)));
                if (col == null || col == first)
                    flow = left + width;
                if (col != null)
                    next[col] = left + width;
            }
            return result;
        }
        #endregion

        #region Painting and mouse
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            int y = HeaderHeight + AutoScrollPosition.Y;
            foreach (TreeNodeAdv node in _visible)
            {
                if (_selection.Contains(node))
                    g.FillRectangle(SystemBrushes.Highlight, 0, y, Width, RowHeight);
                if (node._children.Count > 0)
                {
                    Rectangle box = new Rectangle(AutoScrollPosition.X + node.Level * Indent + 4, y + RowHeight / 2 - 4, 8, 8);
                    g.DrawRectangle(SystemPens.ControlDark, box);
                    g.DrawLine(SystemPens.ControlText, box.Left + 2, box.Top + 4, box.Right - 2, box.Top + 4);
                    if (!node.IsExpanded)
                        g.DrawLine(SystemPens.ControlText, box.Left + 4, box.Top + 2, box.Left + 4, box.Bottom - 2);
                }
                foreach (KeyValuePair<NodeControl, Rectangle> item in LayoutRow(g, node, y))
                    item.Key.Draw(g, Font, item.Value, (Node)node.Tag, _selection.Contains(node));
                y += RowHeight;
            }
            if (HeaderHeight > 0)
            {
                int x = AutoScrollPosition.X;
                g.FillRectangle(SystemBrushes.Control, 0, 0, Width, HeaderHeight);
                foreach (TreeColumn c in Columns)
                {
                    g.DrawRectangle(SystemPens.ControlDark, x, 0, c.Width - 1, HeaderHeight - 1);
                    TextRenderer.DrawText(g, c.Header, Font, new Rectangle(x, 0, c.Width, HeaderHeight), SystemColors.ControlText,
                        TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                    x += c.Width;
                }
            }
        }

        /// <summary>
        /// Only Control-click adds to or removes from the selection; Shift-click selects a single
        /// node here, unlike Aga, which selects a range in the multi modes.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            TreeNodeAdv node = GetNodeAt(e.Location);
            _mouseDownPoint = e.Location;
            _mouseDownNode = node;
            if (node != null && e.Button == MouseButtons.Left)
            {
                int level = node.Level;
                if (node._children.Count > 0 && e.X - AutoScrollPosition.X >= level * Indent && e.X - AutoScrollPosition.X < (level + 1) * Indent)
                {
                    node.IsExpanded = !node.IsExpanded;
                    base.OnMouseDown(e);
                    return;
                }
                using (Graphics g = CreateGraphics())
                {
                    int y = HeaderHeight + AutoScrollPosition.Y + _visible.IndexOf(node) * RowHeight;
                    foreach (KeyValuePair<NodeControl, Rectangle> item in LayoutRow(g, node, y))
                    {
                        if (item.Value.Contains(e.Location) && item.Key.Click((Node)node.Tag))
                        {
                            Invalidate();
                            break;
                        }
                    }
                }
            }
            if (node == null)
            {
                if (e.Button == MouseButtons.Left)
                    Select(new TreeNodeAdv[0]);
            }
            else if (e.Button == MouseButtons.Right)
            {
                if (!_selection.Contains(node))
                    Select(new[] { node });
            }
            else if ((ModifierKeys & Keys.Control) != 0 && SelectionMode != TreeSelectionMode.Single)
            {
                if (_selection.Contains(node))
                    Select(_selection.Where(n => n != node));
                else if (SelectionMode == TreeSelectionMode.MultiSameParent && _selection.Count > 0 && _selection[0].Parent != node.Parent)
                    Select(new[] { node });
                else
                    Select(_selection.Concat(new[] { node }));
            }
            else if (!_selection.Contains(node) || _selection.Count == 1)
            {
                Select(new[] { node });
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            Size drag = SystemInformation.DragSize;
            if (e.Button == MouseButtons.Left && _mouseDownNode != null && _selection.Contains(_mouseDownNode)
                && (System.Math.Abs(e.X - _mouseDownPoint.X) > drag.Width || System.Math.Abs(e.Y - _mouseDownPoint.Y) > drag.Height))
            {
                _mouseDownNode = null;
                if (ItemDrag != null)
                    ItemDrag(this, new ItemDragEventArgs(e.Button, _selection.ToArray()));
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            TreeNodeAdv node = GetNodeAt(e.Location);
            if (node != null && NodeMouseDoubleClick != null)
                NodeMouseDoubleClick(this, new TreeNodeAdvMouseEventArgs(e));
            base.OnMouseDoubleClick(e);
        }

        /// <summary>Finds the drop position under the mouse before the handlers see the event.</summary>
        protected override void OnDragOver(DragEventArgs e)
        {
            Point p = PointToClient(new Point(e.X, e.Y));
            TreeNodeAdv node = GetNodeAt(p);
            NodePosition position = NodePosition.Inside;
            if (node != null)
            {
                int offset = (p.Y - AutoScrollPosition.Y - HeaderHeight) % RowHeight;
                position = offset < RowHeight / 4 ? NodePosition.Before : offset > RowHeight * 3 / 4 ? NodePosition.After : NodePosition.Inside;
            }
            DropPosition = new DropPosition { Node = node, Position = position };
            base.OnDragOver(e);
        }
        #endregion
    }
}

namespace Aga.Controls.Tree.NodeControls
{
    /// <summary>A part of a row: where it sits (column, margin), how wide it is, how it draws and answers a click.</summary>
    public abstract class NodeControl
    {
        public TreeColumn ParentColumn { get; set; }
        public int LeftMargin { get; set; }

        internal virtual int MeasureWidth(Graphics g, Font font, Node node) { return 0; }

        internal virtual void Draw(Graphics g, Font font, Rectangle bounds, Node node, bool selected) { }

        /// <summary>True when the click changed the node.</summary>
        internal virtual bool Click(Node node) { return false; }
    }

    /// <summary>A node control that shows the node's property named DataPropertyName.</summary>
    public abstract class BindableControl : NodeControl
    {
        public string DataPropertyName { get; set; }

        /// <summary>The property of the node's own class first, so a property that hides an inherited one wins.</summary>
        private PropertyInfo Property(Node node)
        {
            for (Type t = node.GetType(); t != null; t = t.BaseType)
            {
                PropertyInfo p = t.GetProperty(DataPropertyName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (p != null)
                    return p;
            }
            return null;
        }

        internal object GetValue(Node node)
        {
            PropertyInfo p = string.IsNullOrEmpty(DataPropertyName) ? null : Property(node);
            return p == null ? null : p.GetValue(node, null);
        }

        internal void SetValue(Node node, object value)
        {
            Property(node).SetValue(node, value, null);
        }
    }

    public class NodeTextBox : BindableControl
    {
        /// <summary>
        /// Stored but never read, so typing does not search the rows, unlike Aga, which selects a
        /// node whose text starts with the typed letters when this is true.
        /// </summary>
        public bool IncrementalSearchEnabled { get; set; }
        public StringTrimming Trimming { get; set; }
        public bool UseCompatibleTextRendering { get; set; }

        private string Text(Node node)
        {
            object value = GetValue(node);
            return value == null ? string.Empty : value.ToString();
        }

        internal override int MeasureWidth(Graphics g, Font font, Node node)
        {
            return TextRenderer.MeasureText(g, Text(node), font).Width;
        }

        internal override void Draw(Graphics g, Font font, Rectangle bounds, Node node, bool selected)
        {
            TextRenderer.DrawText(g, Text(node), font, bounds, selected ? SystemColors.HighlightText : SystemColors.ControlText,
                TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
        }
    }

    /// <summary>A check box bound to a bool or CheckState property; a click toggles it when EditEnabled.</summary>
    public class NodeCheckBox : BindableControl
    {
        public bool EditEnabled { get; set; }

        private CheckState State(Node node)
        {
            object value = GetValue(node);
            if (value is bool)
                return (bool)value ? CheckState.Checked : CheckState.Unchecked;
            return value is CheckState ? (CheckState)value : CheckState.Unchecked;
        }

        internal override int MeasureWidth(Graphics g, Font font, Node node) { return 14; }

        internal override void Draw(Graphics g, Font font, Rectangle bounds, Node node, bool selected)
        {
            CheckState state = State(node);
            Rectangle box = new Rectangle(bounds.X, bounds.Y + (bounds.Height - 13) / 2, 13, 13);
            ControlPaint.DrawCheckBox(g, box, state == CheckState.Checked ? ButtonState.Checked : state == CheckState.Indeterminate ? ButtonState.Checked | ButtonState.Inactive : ButtonState.Normal);
        }

        internal override bool Click(Node node)
        {
            if (!EditEnabled)
                return false;
            bool check = State(node) != CheckState.Checked;
            if (GetValue(node) is bool)
                SetValue(node, check);
            else
                SetValue(node, check ? CheckState.Checked : CheckState.Unchecked);
            return true;
        }
    }

    /// <summary>The node's image property, drawn in a 16 x 16 box.</summary>
    public class NodeIcon : BindableControl
    {
        /// <summary>
        /// Never read: every image is scaled into 16 x 16 here, whereas in Aga ScaleMode decides
        /// whether an image is clipped or scaled.
        /// </summary>
        public ImageScaleMode ScaleMode { get; set; }

        internal override int MeasureWidth(Graphics g, Font font, Node node) { return 16; }

        internal override void Draw(Graphics g, Font font, Rectangle bounds, Node node, bool selected)
        {
            Image image = GetValue(node) as Image;
            if (image != null)
                g.DrawImage(image, new Rectangle(bounds.X, bounds.Y + (bounds.Height - 16) / 2, 16, 16));
        }
    }

    /// <summary>The expand box; the view draws it in front of each row that has children.</summary>
    public class ExpandingIcon : NodeControl
    {
    }
}

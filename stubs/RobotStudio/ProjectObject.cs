// Stand-in for the host's project model (DRAVEVIO.Robotics.RobotStudio.ProjectObject, Project and
// the undo history): objects with names, parents, attributes and change events, held in memory.
using System;
using System.Collections;
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.RobotStudio
{
    public partial class ProjectObject
    {
        private readonly AttributeCollection _attributes = new AttributeCollection();

        public string Name { get; set; }
        public string DisplayName { get { return Name; } }
        public ProjectObject Parent { get; internal set; }
        public AttributeCollection Attributes { get { return _attributes; } }

        public ProjectObject() { }

        public ProjectObject(string name) { Name = name; }

        public override string ToString() { return Name; }
    }

    /// <summary>Named values kept on a project object, saved with the station.</summary>
    public class AttributeCollection : IEnumerable<KeyValuePair<string, object>>
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public object this[string key]
        {
            get { return _values[key]; }
            set { _values[key] = value; }
        }

        public int Count { get { return _values.Count; } }

        public bool ContainsAttributeKey(string key) { return _values.ContainsKey(key); }

        /// <summary>Stores the value under the key, replacing an earlier one (ObjAttributes.WriteInt relies on that).</summary>
        public void Add(string key, object value) { _values[key] = value; }

        public bool Remove(string key) { return _values.Remove(key); }

        /// <summary>The value under the key when there is one of that type.</summary>
        public bool TryGetValue<T>(string key, out T value)
        {
            object found;
            bool ok = _values.TryGetValue(key, out found) && found is T;
            value = ok ? (T)found : default(T);
            return ok;
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() { return _values.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public partial class Project : ProjectObject
    {
        private static readonly UndoContext _undoContext = new UndoContext();

        /// <summary>The open project; the stand-in host sets it when it opens a station.</summary>
        public static Project ActiveProject { get; set; }

        public static UndoContext UndoContext { get { return _undoContext; } }

        public Project(string name) : base(name) { }
    }

    public interface IChange
    {
        void Undo();
        void Redo();
    }

    /// <summary>
    /// The host's undo history: changes added between BeginUndoStep and EndUndoStep form one step;
    /// Undo takes back the latest step, Redo does it again.
    /// </summary>
    public partial class UndoContext
    {
        private class UndoStep
        {
            public string Name;
            public readonly List<IChange> Changes = new List<IChange>();
        }

        private readonly List<UndoStep> _undo = new List<UndoStep>();
        private readonly List<UndoStep> _redo = new List<UndoStep>();
        private UndoStep _open;
        private int _depth;

        public bool CanUndo { get { return _undo.Count > 0; } }
        public bool CanRedo { get { return _redo.Count > 0; } }

        public void BeginUndoStep(string name)
        {
            if (_depth++ == 0)
            {
                _open = new UndoStep { Name = name };
            }
        }

        public void AddChange(IChange change)
        {
            if (_open == null)
            {
                throw new InvalidOperationException("AddChange outside an undo step");
            }
            _open.Changes.Add(change);
        }

        public void EndUndoStep()
        {
            if (_depth == 0)
            {
                return;
            }
            if (--_depth == 0)
            {
                if (_open.Changes.Count > 0)
                {
                    _undo.Add(_open);
                    _redo.Clear();
                }
                _open = null;
            }
        }

        public bool Undo()
        {
            if (!CanUndo)
            {
                return false;
            }
            UndoStep step = _undo[_undo.Count - 1];
            _undo.RemoveAt(_undo.Count - 1);
            for (int i = step.Changes.Count - 1; i >= 0; i--)
            {
                step.Changes[i].Undo();
            }
            _redo.Add(step);
            return true;
        }

        public bool Redo()
        {
            if (!CanRedo)
            {
                return false;
            }
            UndoStep step = _redo[_redo.Count - 1];
            _redo.RemoveAt(_redo.Count - 1);
            foreach (IChange change in step.Changes)
            {
                change.Redo();
            }
            _undo.Add(step);
            return true;
        }

        public void Clear()
        {
            _undo.Clear();
            _redo.Clear();
        }
    }
}

// Stand-in for the host's internal GUI support library (DRAVEVIOInternal.GUISupport): the container of
// named values that a property grid shows and edits, one property a value, as a plain text or a
// drop-down of choices.
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;

namespace DRAVEVIOInternal.GUISupport
{
    public class DynamicPropertyContainer : CustomTypeDescriptor
    {
        private class Entry
        {
            public string Name;
            public string DisplayName;
            public Type Type;
            public string[] Choices;
            public bool Exclusive;
            public bool ReadOnly;
            public string Description;
            public object Value;
            public object InitialValue;
        }

        // Kept in a field of this name: the add-in reads it by reflection.
        private readonly Hashtable m_hashProperties = new Hashtable();

        private readonly ArrayList m_order = new ArrayList();

        /// <summary>A property of the given type, shown as plain text.</summary>
        public void AddProperty(string name, string displayName, Type type, object value, bool readOnly, string description)
        {
            Add(new Entry { Name = name, DisplayName = displayName, Type = type, Value = value, ReadOnly = readOnly, Description = description });
        }

        /// <summary>A property chosen from a list; an exclusive one takes no other value.</summary>
        public void AddProperty(string name, string displayName, string[] choices, string value, bool exclusive, string description)
        {
            Add(new Entry { Name = name, DisplayName = displayName, Type = typeof(string), Choices = choices, Exclusive = exclusive, Value = value, Description = description });
        }

        private void Add(Entry entry)
        {
            entry.InitialValue = entry.Value;
            if (!m_hashProperties.ContainsKey(entry.Name))
            {
                m_order.Add(entry.Name);
            }
            m_hashProperties[entry.Name] = entry;
        }

        /// <summary>The value of the property of that name, or null when there is none.</summary>
        public object GetValue(string name)
        {
            Entry entry = m_hashProperties[name] as Entry;
            return entry == null ? null : entry.Value;
        }

        public void SetValue(string name, object value)
        {
            Entry entry = m_hashProperties[name] as Entry;
            if (entry != null)
            {
                entry.Value = value;
            }
        }

        /// <summary>Whether the value differs from the one the property was added with.</summary>
        public bool IsValueChanged(string name)
        {
            Entry entry = m_hashProperties[name] as Entry;
            return entry != null && !Equals(entry.Value, entry.InitialValue);
        }

        public override PropertyDescriptorCollection GetProperties()
        {
            return GetProperties(null);
        }

        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return new PropertyDescriptorCollection(m_order.Cast<string>().Select(n => new EntryDescriptor((Entry)m_hashProperties[n])).ToArray<PropertyDescriptor>());
        }

        public override object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        private class EntryDescriptor : PropertyDescriptor
        {
            private readonly Entry _entry;

            public EntryDescriptor(Entry entry) : base(entry.Name, new Attribute[] { new DescriptionAttribute(entry.Description ?? string.Empty) })
            {
                _entry = entry;
            }

            public override string DisplayName { get { return _entry.DisplayName; } }
            public override Type ComponentType { get { return typeof(DynamicPropertyContainer); } }
            public override bool IsReadOnly { get { return _entry.ReadOnly; } }
            public override Type PropertyType { get { return _entry.Type; } }
            public override TypeConverter Converter { get { return _entry.Choices == null ? base.Converter : new ChoiceConverter(_entry); } }
            public override bool CanResetValue(object component) { return false; }
            public override void ResetValue(object component) { }
            public override bool ShouldSerializeValue(object component) { return false; }
            public override object GetValue(object component) { return _entry.Value; }
            public override void SetValue(object component, object value) { _entry.Value = value; OnValueChanged(component, EventArgs.Empty); }
        }

        private class ChoiceConverter : StringConverter
        {
            private readonly Entry _entry;

            public ChoiceConverter(Entry entry) { _entry = entry; }

            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return _entry.Exclusive; }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) { return new StandardValuesCollection(_entry.Choices); }
        }
    }
}

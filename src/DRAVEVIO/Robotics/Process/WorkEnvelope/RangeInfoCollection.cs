/*
 * Keeps an ordered list of RangeInfo entries alongside a separate list of parameter names, with
 * list-style add, insert, remove and index operations plus the non-generic ICollection and
 * IEnumerable members. Entries are held in an ArrayList, so enumeration yields object and the
 * indexer casts back to RangeInfo. The names list is never checked against the entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DRAVEVIO.Robotics.Process.WorkEnvelope
{
    public class RangeInfoCollection : IEnumerable,ICollection
    {
        private List<string> _paraNames = new List<string>();
        private ArrayList _rangeInfos = new ArrayList();
        private string _name = string.Empty;
        public RangeInfoCollection()
        {

        }
        public string Name
        {
            set
            {
                _name = value;
            }
            get
            {
                return _name;
            }
        }
        /// <summary>
        /// Builds the names from a tab-separated header. Everything up to and including the first
        /// '%' is cut from the first field, so "%X\tZ" gives X and Z. With no '%', IndexOf returns
        /// -1 and the field is kept whole. A null or empty header leaves no names.
        /// </summary>
        public RangeInfoCollection(string titleLine)
        {
            _paraNames.Clear();
            if (string.IsNullOrEmpty(titleLine))
                return;
            string[] strs = titleLine.Split('\t');
            if (strs.Length > 0)
            {
                string str = strs[0];
                strs[0] = str.Substring(str.IndexOf('%') + 1);
                _paraNames.AddRange(strs.ToArray());
            }
        }
        public List<string> ParaNames
        {
            set
            {
                _paraNames = value;
            }
            get
            {
                return _paraNames;
            }
        }

        public RangeInfo this[int index]
        {
            get
            {
                return _rangeInfos[index] as RangeInfo;
            }
        }

        // ICollection members
        public void CopyTo(Array a, int index)
        {
            _rangeInfos.CopyTo(a, index);
        }
        public int Count
        {
            get
            {
                return _rangeInfos.Count;
            }
        }
        /// <summary>
        /// Returns the collection itself as the lock object; IsSynchronized is false, so callers
        /// must lock on it themselves.
        /// </summary>
        public object SyncRoot
        {
            get
            {
                return this;
            }
        }
        public bool IsSynchronized
        {
            get
            {
                return false;
            }
        }

        // IEnumerable members
        public IEnumerator GetEnumerator()
        {
            return _rangeInfos.GetEnumerator();
        }

        public void Add(RangeInfo newObject)
        {
            _rangeInfos.Add(newObject);

        }


        public void Clear()
        {
            _rangeInfos.Clear();
        }


        public int IndexOf(RangeInfo rangeInfo)
        {
            return _rangeInfos.IndexOf(rangeInfo);
        }


        public void Insert(int index, RangeInfo rangeInfo)
        {
            _rangeInfos.Insert(index, rangeInfo);
        }


        public void Remove(RangeInfo rangeInfo)
        {
            _rangeInfos.Remove(rangeInfo);
        }


        public void RemoveAt(int index)
        {
            _rangeInfos.RemoveAt(index);
        }


        /// <summary>
        /// Copies into a new array sized to the current count, so later adds or removes do not
        /// change the returned array.
        /// </summary>
        public RangeInfo[] ToArray()
        {
            RangeInfo[] rangeInfos = new RangeInfo[_rangeInfos.Count];
            _rangeInfos.CopyTo(rangeInfos);
            return rangeInfos;
        }
    }
}

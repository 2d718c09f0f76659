/*
 * Wraps a non-generic ArrayList behind ICollection, adding typed access through the indexer, the
 * Add overloads and AddRange. The type parameter is named Object, so inside this class Object
 * means the element type, while lowercase object means System.Object. Storage is untyped, so the
 * indexer casts each element back on read.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Security.Cryptography;

namespace DRAVEVIO.Robotics.Process.Machining.CommonData
{
    public class CAMObjectCollection<Object> : ICollection
    {
        private ArrayList DataArray = new ArrayList();

        /// <summary>
        /// An index outside 0 to Count-1 throws ArgumentOutOfRangeException from ArrayList, and
        /// setting an element never adds one.
        /// </summary>
        public Object this[int index]
        {
            set
            {
                DataArray[index] = value;
            }
            get
            {
                return (Object)DataArray[index];
            }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return this; }
        }

        public void CopyTo(Array array, int index)
        {
            DataArray.CopyTo(array, index);
        }
        public int Count
        {
            get { return (DataArray.Count); }
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return DataArray.GetEnumerator();
        }
        public int IndexOf(object obj)
        {
            return DataArray.IndexOf(obj);
        }

        public ArrayList GetRange(int index, int count)
        {
            return DataArray.GetRange(index, count);
        }

        public void Clear()
        {
            DataArray.Clear();
        }

        public void RemoveAt(int index)
        {
            DataArray.RemoveAt(index);
        }

        public void Insert(int index, Object res)
        {
            // Invalid positions and null items are dropped without error. With Count 3, index 3
            // appends and index 4 adds nothing. Add has no such checks and stores null.
            if (index >= 0 && index <= DataArray.Count && res != null)
            {
                DataArray.Insert(index, res);
            }
        }

        public void Add(Object AddValue)
        {
            DataArray.Add(AddValue);
        }

        /// <summary>
        /// This overload stores any value without checking its type; the indexer's cast then throws
        /// InvalidCastException when such an element is read.
        /// </summary>
        public void Add(object AddValue)
        {
            DataArray.Add(AddValue);
        }

        public void AddRange(List<Object> AddValues)
        {
            DataArray.AddRange(AddValues);
        }
    }

}

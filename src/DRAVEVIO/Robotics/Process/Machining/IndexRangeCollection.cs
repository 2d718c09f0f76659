using System;
using System.Collections.Generic;
using System.Linq;

namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// representation for index range from range Index with start & end value
    /// </summary>
    public struct IndexRangeData
    {
        /// <summary>
        /// start index
        /// </summary>
        public int StartIndex;
        /// <summary>
        /// end index
        /// </summary>
        public int EndIndex;
        /// <summary>
        /// construct IndexRangeData with parameters
        /// </summary>
        /// <param name="start">start index</param>
        /// <param name="end">end index</param>
        public IndexRangeData(int start,int end)
        {
            this.StartIndex = start;
            this.EndIndex = end;
        }
        /// <summary>
        /// get the length of this IndexRange
        /// </summary>
        public int IndexLength
        {
            get
            {
                // Inclusive length, e.g. 3..5 gives 5-3+1 = 3.
                return EndIndex-StartIndex+1;
            }
        }
    }
    /// <summary>
    /// Class of Index range collection
    /// </summary>
    public class IndexRangeCollection
    {
        /// <summary>
        /// list of IndexRangeData
        /// </summary>
        List<IndexRangeData> _listRangeData;
        /// <summary>
        /// constructor
        /// </summary>
        public IndexRangeCollection()
        {
            _listRangeData = new List<IndexRangeData>();
        }
        /// <summary>
        /// add rangeData into the collection,update the raw data the inspection pass
        /// </summary>
        /// <param name="rangeData">向此集合中添加的rangeData</param>
        public void Add(IndexRangeData rangeData)
        {
            if (_listRangeData.Count == 0)
            {
                _listRangeData.Add(rangeData);
            }
            else//至少存在一个range元素
            {
                // Ranges that only overlap do not merge, since MergeTwoRangeDatas joins only
                // ranges that are exactly adjacent.
                bool isInFront = false;
                for (int i = 0; i < _listRangeData.Count; i++)
                {
                    var tempRange = _listRangeData[i];
                    //firstRange,rangeData能否合并
                    if (MergeTwoRangeDatas(ref tempRange, rangeData, out isInFront)) //能够合并成功
                    {
                        // After extending a range forward it may now touch the next one; only that
                        // single next range is checked.
                        if ((isInFront)&&(i < _listRangeData.Count - 1))
                        {
                            //有可能合并后与firstrange后面那个range又能合并起来
                            var tempOtherRange = _listRangeData[i + 1];
                            if (MergeTwoRangeDatas(ref tempRange, tempOtherRange, out isInFront))
                            {
                                _listRangeData.RemoveAt(i + 1);//删除i+1，合并后的range已被保持在i位置
                            }
                        }
                        //将修改过的firstrange保存回原来容器
                        _listRangeData[i]=tempRange;
                        break;
                    }
                    else //不能合并成功
                    {
                        // The new range lies before range i, so inserting here keeps the list
                        // sorted.
                        if (!isInFront)
                        {
                            _listRangeData.Insert(i, rangeData);
                            break;
                        }
                        else
                        {
                            // The new range comes after every range in the list, so it is appended
                            // at the end.
                            if (i == _listRangeData.Count - 1)
                            {
                                _listRangeData.Add(rangeData);
                                break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 尝试合并两个区间元素
        /// </summary>
        /// <param name="firstRange">第一个区间，合并结果也存储在此处</param>
        /// <param name="otherRange">与第一个区间进行合并的区间</param>
        /// <param name="isFirstRangeInFront">第一个区间是否在原始区间前面</param>
        /// <returns>能否进行合并</returns>
        bool MergeTwoRangeDatas(ref IndexRangeData firstRange, IndexRangeData otherRange, out bool isFirstRangeInFront)
        {
            bool canMerge = false;
            isFirstRangeInFront = false;
            // Adjacent only when the gap is exactly one index, e.g. first 5..8 and other 2..4 give
            // 2..8.
            if (firstRange.StartIndex == otherRange.EndIndex + 1)
            {
                firstRange.StartIndex = otherRange.StartIndex;
                canMerge = true;
                isFirstRangeInFront = false;
            }
            else if (firstRange.EndIndex == otherRange.StartIndex - 1)
            {
                firstRange.EndIndex = otherRange.EndIndex;
                canMerge = true;
                isFirstRangeInFront = true;
            }
            else
            {
                // With no merge this only reports order by start index.
                isFirstRangeInFront = (firstRange.StartIndex < otherRange.StartIndex);
            }
            return canMerge;
        }
        /// <summary>
        /// this collection's count
        /// </summary>
        public int Count
        {
            get { return this._listRangeData.Count; }
        }
        public IndexRangeData this[int index]
        {
            get
            {
                return this._listRangeData[index];
            }
        }
    }
}

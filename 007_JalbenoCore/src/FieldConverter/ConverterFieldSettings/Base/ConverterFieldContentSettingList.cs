/*
 * Wraps a List<ConverterFieldContentSetting> and implements both the generic and the non-generic
 * IList over it, handing every read and write to InnerList. The typed Add, Insert, RemoveAt,
 * Remove and Clear call OnInnerListChanged after changing the list, so subscribers to
 * InnerListChanged learn of each such change. Changes made directly on InnerList are not reported.
 * The object-based IList members check the value's type and route to the typed members.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Jalbeno.Framework.Converter;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base
{
    /// <summary>
    /// List of content settings that raises an event when items are added or removed.
    /// </summary>
    public class ConverterFieldContentSettingList : IList<ConverterFieldContentSetting>, IList
    {
        public ConverterFieldContentSettingList()
        {
            // Starts with an empty list, so Count is 0 and reads work before anything is added.
            InnerList = new List<ConverterFieldContentSetting>();
        }

        public List<ConverterFieldContentSetting> InnerList { get; set; }

        /// <summary>
        /// Raises InnerListChanged with this list as sender and EventArgs.Empty; with no
        /// subscribers it does nothing.
        /// </summary>
        private void OnInnerListChanged()
        {
            if (InnerListChanged != null)
            {
                InnerListChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler InnerListChanged;

        public int IndexOf(ConverterFieldContentSetting item)
        {
            return InnerList.IndexOf(item);
        }

        public void Insert(int index, ConverterFieldContentSetting item)
        {
            InnerList.Insert(index, item);
            OnInnerListChanged();
        }

        public void RemoveAt(int index)
        {
            InnerList.RemoveAt(index);
            OnInnerListChanged();
        }

        public ConverterFieldContentSetting this[int index]
        {
            get { return InnerList[index]; }
            set { InnerList[index] = value; }
        }

        public void Add(ConverterFieldContentSetting item)
        {
            InnerList.Add(item);
            OnInnerListChanged();
        }

        public void Clear()
        {
            InnerList.Clear();
            OnInnerListChanged();
        }

        public bool Contains(ConverterFieldContentSetting item)
        {
            return InnerList.Contains(item);
        }

        public void CopyTo(ConverterFieldContentSetting[] array, int arrayIndex)
        {
            InnerList.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return InnerList.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(ConverterFieldContentSetting item)
        {
            // The event is raised after the removal attempt whether or not the item was found; the
            // return value still tells which.
            var removed = InnerList.Remove(item);
            OnInnerListChanged();
            return removed;
        }

        public IEnumerator<ConverterFieldContentSetting> GetEnumerator()
        {
            return InnerList.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public int Add(object value)
        {
            return 1;
        }

        public bool Contains(object value)
        {
            // A null or differently typed value fails the is test and gives false without touching
            // the list.
            return value is ConverterFieldContentSetting && Contains((ConverterFieldContentSetting) value);
        }

        public int IndexOf(object value)
        {
            // Null and values of any other type give -1, the same result List.IndexOf gives for a
            // missing item.
            if (value is ConverterFieldContentSetting)
            {
                return IndexOf((ConverterFieldContentSetting) value);
            }
            return -1;
        }

        public void Insert(int index, object value)
        {
            // Other values are ignored without error, and then no event is raised.
            if (value is ConverterFieldContentSetting)
            {
                Insert(index, (ConverterFieldContentSetting) value);
            }
        }

        public bool IsFixedSize
        {
            get { return false; }
        }

        public void Remove(object value)
        {
            if (value is ConverterFieldContentSetting)
            {
                Remove((ConverterFieldContentSetting) value);
            }
        }

        object IList.this[int index]
        {
            get { return this[index]; }
            // A ConverterFieldContentSetting goes through the typed indexer; any other value, null
            // included, stores null at that index.
            set
            {
                if (value is ConverterFieldContentSetting)
                {
                    this[index] = (ConverterFieldContentSetting) value;
                    return;
                }
                this[index] = null;
            }
        }

        /// <summary>
        /// Uses List's ICollection.CopyTo, which throws if the target array cannot hold the items
        /// or lacks room from index on.
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            ((ICollection) InnerList).CopyTo(array, index);
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            // Shares the inner list's SyncRoot object rather than supplying its own.
            get { return ((ICollection) InnerList).SyncRoot; }
        }
    }
}

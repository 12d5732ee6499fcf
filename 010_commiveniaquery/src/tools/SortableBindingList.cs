/*
 * Adds in-place sorting to a data-binding list and lets subscribers decide how individual values
 * compare. ApplySortCore sorts the underlying List<T> with a PropertyComparer built from the
 * chosen property and direction, then signals a reset so bound views reload. The static
 * constructor subscribes a forwarder to PropertyComparer<T>.SortEvent for each closed type, so
 * anything raised there is relayed to SortableBindingList<T>.SortEvent.
 * SortableBindingListSortCompareEventArgs carries the two values, the column and the direction to
 * a handler, which can put its answer in SortResult.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace com.mivenia.query.tools
{
    public class SortableBindingListSortCompareEventArgs : HandledEventArgs
    {
        readonly object _value1;
        readonly object _value2;
        readonly string _columnName;

        int _sortResult;
        readonly ListSortDirection _direction;

        public SortableBindingListSortCompareEventArgs(object value1, object value2, string columnName, ListSortDirection direction)
        {
            _value1 = value1;
            _direction = direction;
            _columnName = columnName;
            _value2 = value2;
        }

        /// <summary>
        /// Stays 0 until a handler assigns it.
        /// </summary>
        public int SortResult
        {
            get { return _sortResult; }
            set
            {
                _sortResult = value;
            }
        }

        public object Value1
        {
            get { return _value1; }
        }

        public object Value2
        {
            get { return _value2; }
        }

        public string ColumnName
        {
            get { return _columnName; }
        }

        public ListSortDirection Direction
        {
            get { return _direction; }
        }
    }

    public class SortableBindingList<T> : BindingList<T>
    {
        /// <summary>
        /// Static, so one handler chain serves every list with the same T rather than each
        /// instance.
        /// </summary>
        private static CustomSort SortEventArgs;

        private bool _isSorted;
        private ListSortDirection _sortDirection = ListSortDirection.Ascending;
        private PropertyDescriptor _sortProperty;

        public static event CustomSort SortEvent
        {
            // Synchronized on a static accessor locks on the type, so concurrent subscribe and
            // unsubscribe calls do not lose a handler.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { SortEventArgs += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { SortEventArgs -= value; }
        }

        public static void OnSort(SortableBindingListSortCompareEventArgs args)
        {
            if (SortEventArgs != null)
            {
                SortEventArgs(args);
            }
        }

        /// <summary>
        /// Forwards to PropertyComparer&lt;T&gt;, so the registration applies to all lists of this
        /// T.
        /// </summary>
        public static void AddCustomSortedColumn(string columnName)
        {
            PropertyComparer<T>.AddCustomSortedColumn(columnName);
        }

        /// <summary>
        /// Runs once per closed type before its first use, so the relay is registered exactly once
        /// for each T.
        /// </summary>
        static SortableBindingList()
        {
            // set global event
            
            PropertyComparer<T>.SortEvent += SortableBindingListSortEvent;
        }
        
        public static void SortableBindingListSortEvent(SortableBindingListSortCompareEventArgs args)
        {
            OnSort(args);
        }


        protected override ListSortDirection SortDirectionCore
        {
            get { return _sortDirection; }
        }

        protected override PropertyDescriptor SortPropertyCore
        {
            get { return _sortProperty; }
        }

        protected override bool SupportsSortingCore
        {
            get { return true; }
        }

        protected override bool IsSortedCore
        {
            get { return _isSorted; }
        }

        /// <summary>
        /// Clears only the flag; the items keep their current order.
        /// </summary>
        protected override void RemoveSortCore()
        {
            _isSorted = false;
        }

        /// <summary>
        /// Sorting only happens when Items is a List&lt;T&gt;, which the default
        /// BindingList&lt;T&gt; constructor provides. Over any other list nothing is reordered and
        /// IsSortedCore reports false. The direction and property are still recorded, and the reset
        /// is still raised.
        /// </summary>
        protected override void ApplySortCore(PropertyDescriptor property, ListSortDirection direction)
        {
            this._sortDirection = direction;
            this._sortProperty = property;

            List<T> list = this.Items as List<T>;
            if (list != null)
            {
                PropertyComparer<T> pc = new PropertyComparer<T>(property, direction);
                list.Sort(pc);
                _isSorted = true;
            }
            else
            {
                _isSorted = false;
            }

            // A Reset with index -1 tells bound controls to reread the whole list, since any
            // position may have changed.
            this.OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }
    }
}

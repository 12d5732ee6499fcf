/*
 * Sorts list items by the value of one property in a given direction. Columns registered through
 * AddCustomSortedColumn are first offered to the SortEvent handlers; if one of them sets Handled,
 * its SortResult is used as it stands. In every other case both property values go to
 * Comparer.Default, and the sign of the result is flipped for Descending.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace com.mivenia.query.tools
{
    public delegate void CustomSort(SortableBindingListSortCompareEventArgs args);

    /// <summary>
    /// Vergleicht zwei Elemente nach dem Wert einer Eigenschaft. Für die mit AddCustomSortedColumn
    /// angemeldeten Spalten entscheidet ein Handler von SortEvent.
    /// </summary>
    public class PropertyComparer<T> : IComparer<T>
    {
        /// <summary>
        /// Being static in a generic class, this list exists once per element type T, so a column
        /// registered for one T is not custom-sorted for another.
        /// </summary>
        private static readonly List<string> CustomSortedColumns = new List<string>();
        private readonly PropertyDescriptor _property;
        private readonly ListSortDirection _direction;

        public static event CustomSort SortEvent;

        public PropertyComparer(PropertyDescriptor property, ListSortDirection direction)
        {
            _property = property;
            _direction = direction;
        }

        public static void AddCustomSortedColumn(string columnName)
        {
            if (!CustomSortedColumns.Contains(columnName)) CustomSortedColumns.Add(columnName);
        }

        public int Compare(T x, T y)
        {
            if (SortEvent != null && CustomSortedColumns.Contains(_property.Name))
            {
                var args = new SortableBindingListSortCompareEventArgs(x, y, _property.Name, _direction);
                SortEvent(args);
                // The handler's result is returned without the Descending flip, so a handler has
                // to apply the direction passed in args itself.
                if (args.Handled) return args.SortResult;
            }
            int result = Comparer.Default.Compare(_property.GetValue(x), _property.GetValue(y));
            return _direction == ListSortDirection.Descending ? -result : result;
        }
    }
}

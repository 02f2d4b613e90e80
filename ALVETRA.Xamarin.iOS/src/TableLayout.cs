using System;
using System.Collections.Generic;
using Foundation;
using UIKit;

namespace ALVETRA.Xamarin.iOS
{
    /// <summary>
    /// A table described by its sections and rows, shown by a TableLayoutSourceBase.
    /// </summary>
    public class TableLayout
    {
        public List<TableSection> Sections { get; set; } = new List<TableSection>();

        /// <summary>
        /// Whether the last section's footer reaches down to the table's bottom.
        /// </summary>
        public bool ExtendLastFooter { get; set; }
    }

    public class TableSection
    {
        public enum TableSectionType
        {
            /// <summary>
            /// The rows are the items listed in the section.
            /// </summary>
            Static,
        }

        public string Header { get; set; }

        public TableSectionType Type { get; set; }

        /// <summary>
        /// Whether the rows of the section can be swiped and deleted.
        /// </summary>
        public bool AllowDeleteAction { get; set; }

        public List<TableItem> Items { get; set; } = new List<TableItem>();
    }

    /// <summary>
    /// A row: the cell of CellKey, bound to Item by the binding texts in Bindings (for example
    /// "Title 'Settings'"); tapping it runs ItemAction with the table, the item and the row.
    /// </summary>
    public class TableItem
    {
        public object Item { get; set; }

        public string CellKey { get; set; }

        public string[] Bindings { get; set; }

        public Action<UITableView, object, NSIndexPath> ItemAction { get; set; }
    }
}

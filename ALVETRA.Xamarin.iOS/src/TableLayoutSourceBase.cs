using System;
using System.Linq;
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;
using UIKit;

namespace ALVETRA.Xamarin.iOS
{
    /// <summary>
    /// Shows a TableLayout: a section per layout section with its header, a row per item in the
    /// cell of the item's key, bound to the item (or to the view model where the item has none) by
    /// the item's binding texts; a tapped row runs the item's action.
    /// </summary>
    public class TableLayoutSourceBase : UITableViewSource
    {
        public TableLayoutSourceBase(UITableView tableView, MvxViewModel viewModel, TableLayout layout)
        {
            ViewModel = viewModel;
            Layout = layout;
            RegisterCellsAndHeaders(tableView);
        }

        protected MvxViewModel ViewModel { get; }

        protected TableLayout Layout { get; }

        /// <summary>
        /// Registers with the table the cells the layout's items name; subclasses add theirs.
        /// </summary>
        protected virtual void RegisterCellsAndHeaders(UITableView tableView)
        {
        }

        private TableItem ItemAt(NSIndexPath indexPath) => Layout.Sections[indexPath.Section].Items[indexPath.Row];

        public override nint NumberOfSections(UITableView tableView) => Layout.Sections.Count;

        public override nint RowsInSection(UITableView tableview, nint section) => Layout.Sections[(int)section].Items.Count;

        public override string TitleForHeader(UITableView tableView, nint section) => Layout.Sections[(int)section].Header;

        public override UITableViewCell GetCell(UITableView tableView, NSIndexPath indexPath)
        {
            var item = ItemAt(indexPath);
            var cell = tableView.DequeueReusableCell(item.CellKey, indexPath);
            if (cell is IMvxBindingContextOwner owner)
            {
                owner.ClearAllBindings();
                owner.BindingContext.DataContext = item.Item ?? ViewModel;
                foreach (var binding in item.Bindings ?? Enumerable.Empty<string>())
                    owner.AddBindings(cell, binding);
            }

            return cell;
        }

        public override void RowSelected(UITableView tableView, NSIndexPath indexPath)
        {
            tableView.DeselectRow(indexPath, true);
            ItemAt(indexPath).ItemAction?.Invoke(tableView, ItemAt(indexPath).Item, indexPath);
        }

        public override bool CanEditRow(UITableView tableView, NSIndexPath indexPath) => Layout.Sections[indexPath.Section].AllowDeleteAction;

        /// <summary>A deleted row leaves its section.</summary>
        public override void CommitEditingStyle(UITableView tableView, UITableViewCellEditingStyle editingStyle, NSIndexPath indexPath)
        {
            if (editingStyle != UITableViewCellEditingStyle.Delete)
                return;
            Layout.Sections[indexPath.Section].Items.RemoveAt(indexPath.Row);
            tableView.ReloadData();
        }
    }
}

/*
 * Presents the filter list modally as a grouped table and wires the navigation bar buttons to the
 * view model's apply, reset and back commands. ViewDidLoad creates the table source, adds the
 * buttons and binds their titles and commands. It binds the Filters dictionary both to the source
 * and to this view, so the table reloads whenever the dictionary changes.
 */
using System.Collections.Generic;
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Extensions;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using SytaRio.Core;
using SytaRio.Core.ViewModels;
using SytaRio.Core.ViewModels.Generic;
using UIKit;

namespace SytaRio.iOS.Views
{
    [MvxModalPresentation]
    public class FiltersView : BaseTableView<FiltersViewModel>
    {
        FiltersTableSource _tableSource;


        public FiltersView() : base(UITableViewStyle.Grouped)
        {
        }

        public Dictionary<Filter, List<PickerItem>> Filters
        {
            get { return TypedViewModel.Filters; }
            // The incoming value is ignored: the binding uses the setter only as a signal to
            // reload, and reads go back to the view model.
            set { TableView.ReloadData(); }
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            _tableSource = new FiltersTableSource(TableView, TypedViewModel);

            var bindingSet = this.CreateBindingSet<FiltersView, FiltersViewModel>();

            bindingSet.Bind(this).For(v => v.Title).To(vm => vm.Title).OneTime();

            if (TypedViewModel.ResetFiltersCommand.CanExecute())
            {
                // UIKit treats the first entry of RightBarButtonItems as RightBarButtonItem. So
                // the Done item at index 0 gets the apply binding below in either branch, and
                // index 1 gets reset.
                NavigationItem.RightBarButtonItems = new UIBarButtonItem[]
                {
                    new UIBarButtonItem() { TintColor = Theme.AccentColor, Style = UIBarButtonItemStyle.Done },
                    new UIBarButtonItem() { TintColor = Theme.AccentColor }
                };

                bindingSet.Bind(NavigationItem.RightBarButtonItems[1]).For(v => v.Title).To(vm => vm.ResetActionTitle)
                    .OneTime();
                bindingSet.Bind(NavigationItem.RightBarButtonItems[1]).To(vm => vm.ResetFiltersCommand);
            }
            else
            {
                NavigationItem.RightBarButtonItem = new UIBarButtonItem()
                {
                    TintColor = Theme.AccentColor,
                    Style = UIBarButtonItemStyle.Done
                };
            }

            bindingSet.Bind(NavigationItem.RightBarButtonItem).For(v => v.Title).To(vm => vm.MainActionTitle)
                .OneTime();
            bindingSet.Bind(NavigationItem.RightBarButtonItem).To(vm => vm.ApplyFiltersCommand);

            // A Cancel button bound to NavigateBack is added only when this view is the only
            // controller on the navigation stack.
            if (NavigationController.ViewControllers.Length == 1)
            {
                NavigationItem.LeftBarButtonItem = new UIBarButtonItem() { Title = "Cancel", TintColor = Theme.AccentColor };
                bindingSet.Bind(NavigationItem.LeftBarButtonItem).To(vm => vm.NavigateBack);
            }

            bindingSet.Bind(_tableSource).To(vm => vm.Filters).OneWay();
            bindingSet.Bind(this).For(v => v.Filters).To(vm => vm.Filters).OneWay();

            bindingSet.Apply();
        }
    }
}

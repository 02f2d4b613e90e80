using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using SytaRio.Core.ViewModels.Generic;
using UIKit;

namespace SytaRio.iOS.Views.Generic
{
    /// <summary>
    /// Picks one item, or many: the table of the view model's visible items, with Cancel, and Done
    /// where many can be picked. Shown as a child, which the presenter puts in a form sheet.
    /// </summary>
    [MvxChildPresentation]
    public class PickerView : BaseTableView<PickerViewModel>
    {
        public PickerView() : base(UITableViewStyle.Grouped)
        {
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            var source = new PickerTableSource(TableView, TypedViewModel);
            NavigationItem.LeftBarButtonItem = new UIBarButtonItem { Title = TypedViewModel.CancelTitle, TintColor = Theme.AccentColor };

            var set = this.CreateBindingSet<PickerView, PickerViewModel>();
            set.Bind(this).For(v => v.Title).To(vm => vm.Title).OneWay();
            set.Bind(source).To(vm => vm.VisibleItems).OneWay();
            set.Bind(NavigationItem.LeftBarButtonItem).To(vm => vm.CancelCommand);
            if (TypedViewModel.MultiSelect)
            {
                NavigationItem.RightBarButtonItem = new UIBarButtonItem { Title = TypedViewModel.DoneTitle, TintColor = Theme.AccentColor, Style = UIBarButtonItemStyle.Done };
                set.Bind(NavigationItem.RightBarButtonItem).To(vm => vm.DoneCommand);
            }
            set.Apply();
        }
    }
}

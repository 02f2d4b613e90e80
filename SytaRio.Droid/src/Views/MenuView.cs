/*
 * A logo fragment placed in the content container of the activity hosting TabsViewModel, showing
 * the barcode button and the menu_view layout.
 */
using MvvmCross.Platforms.Android.Presenters.Attributes;
using SytaRio.Core.ViewModels;

namespace SytaRio.Droid.Views;

[MvxFragmentPresentation(FragmentContentId = Resource.Id.content, ActivityHostViewModelType = typeof(TabsViewModel), Tag = nameof(MenuViewModel))]
public class MenuView : BaseLogoFragment<MenuViewModel>
{
    protected override bool HasBarcodeButton => true;

    protected override int LayoutResourceId => Resource.Layout.menu_view;
}

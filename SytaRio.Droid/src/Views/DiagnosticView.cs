/*
 * Shows a diagnostic log as styled text, with an options menu for choosing a log filter and for
 * the Reload and Share actions. OnCreate binds the views, tints the toolbar, then binds the view
 * model's Title and FilteredLog one-way into the activity. The menu is built from
 * ViewModel.Filters and tracks the selected filter item in _currentFilter. Item selection is
 * dispatched by title, so OnCreateOptionsMenu must have run before any filter choice swaps the
 * radio icons.
 */
using System.Linq;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.View.Menu;
using AndroidX.Core.Content;
using CheeseBind;
using MvvmCross.Binding.BindingContext;
using SytaRio.Core.ViewModels;
using SytaRio.Droid.Converters;

namespace SytaRio.Droid.Views
{
    public class DiagnosticView : BaseActivity<DiagnosticViewModel>
    {
        #region Constants

        /// <summary>
        /// OnOptionsItemSelected switches on item titles, so these labels are what separate the two
        /// action items from filter items; a filter titled the same would run the action instead.
        /// </summary>
        private const string ReloadLabel = "Reload";
        const string ShareLabel = "Share";

        #endregion

        #region Variables

        /// <summary>
        /// Menu item of the active filter, set while the menu is built and replaced on each filter
        /// selection, so only one filter item shows the checked radio icon.
        /// </summary>
        private IMenuItem _currentFilter;

        #endregion

        #region Properties

        [BindView(Resource.Id.toolbar)]
        protected AndroidX.AppCompat.Widget.Toolbar _toolbar;

        [BindView(Resource.Id.diagnosticTextView)] TextView _diagnosticTextView;
        /// <summary>
        /// Write-only binding target: the getter returns null and the setter pushes each converted
        /// log straight into the TextView as spannable text.
        /// </summary>
        public ISpanned DiagnosticHtmlText { 
            get { return null; } 
            set => _diagnosticTextView.SetText(value, TextView.BufferType.Spannable);
        }

        #endregion

        #region Lifecycle 

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.diagnosticView);
            // Fills _toolbar and _diagnosticTextView; SetToolbar and the bindings dereference
            // them, so this must come first.
            Cheeseknife.Bind(this);

            SetToolbar();

            var bindingSet = this.CreateBindingSet<DiagnosticView, DiagnosticViewModel>();
            bindingSet.Bind(this).For(v => v.Title).To(vm => vm.Title).OneWay();
            // FilteredLog passes through the LogToString converter to reach the ISpanned setter.
            bindingSet.Bind(this).For(v => v.DiagnosticHtmlText).To(vm => vm.FilteredLog).WithConversion(ConvertersHolder.LogToString).OneWay();

            bindingSet.Apply();

        }

        #endregion

        #region Menu

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            var created = base.OnCreateOptionsMenu(menu);
            // If the base class does not create a menu, no items are added.
            if (!created)
            {
                return false;
            }

            // Menu position counter: filters take 0..n-1 in the enumeration order of Filters, and
            // Reload and Share follow them.
            var itemOrder = 0;
            foreach (var filter in ViewModel.Filters)
            {
                // Group 0, filter key as item id, filter value as title; that title is later
                // passed to FilterCommand.
                var item = menu.Add(
                    0, 
                    filter.Key, 
                    itemOrder,
                    filter.Value);

                // The selected filter is found by comparing display values, not keys.
                if (filter.Value == ViewModel.CurrentFilter.Value)
                {
                    item.SetIcon(Resource.Drawable.ic_radio_checked);
                    _currentFilter = item;
                }
                else 
                {
                    item.SetIcon(Resource.Drawable.ic_radio_unchecked);
                }
                itemOrder++;
            }

            // Action ids start above the largest filter key, e.g. keys 0, 1, 2 give Reload id 3
            // and Share id 4; Max throws on an empty sequence, so Filters must hold at least one
            // entry.
            var boundary = ViewModel.Filters.Keys.Max() + 1;
            menu.Add(1, boundary++, itemOrder++, ReloadLabel).SetIcon(Resource.Drawable.ic_action_reload);
            menu.Add(1, boundary++, itemOrder++, ShareLabel).SetIcon(Resource.Drawable.ic_action_share);
            // Actions sit in group 1, so a divider separates them from the filter group.
            menu.SetGroupDividerEnabled(true);

            // A MenuBuilder shows icons on overflow items only when optional icons are enabled.
            if (menu is MenuBuilder)
            {
                ((MenuBuilder)menu).SetOptionalIconsVisible(true);
            }

            return true;

        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var handled = base.OnOptionsItemSelected(item);

            item.SetChecked(true);
            
            // Only MenuItemImpl items are dispatched; any other item returns the base result
            // unchanged.
            if (!(item is MenuItemImpl objectItem))
            {
                return handled;
            }

            switch (objectItem.Title)
            {
                case ReloadLabel:
                    if (ViewModel.LoadCommand.CanExecute())
                    {
                        ViewModel.LoadCommand.Execute();
                    }
                    break;
                case ShareLabel:
                    if (ViewModel.ShareLogCommand.CanExecute())
                    {
                        ViewModel.ShareLogCommand.Execute();
                    }
                    break;
                default:
                    // The title is the filter argument; after it runs, the old item goes unchecked
                    // and the tapped one checked.
                    if (ViewModel.FilterCommand.CanExecute(objectItem.Title))
                    {
                        ViewModel.FilterCommand.Execute(objectItem.Title);

                        _currentFilter.SetIcon(Resource.Drawable.ic_radio_unchecked);
                        item.SetIcon(Resource.Drawable.ic_radio_checked);
                        _currentFilter = item;
                    }
                    break;
            }

            // Returns the base result whether or not a command ran.
            return handled;
        }

        #endregion

        #region Private

        private void SetToolbar()
        {
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            var overflowIcon = _toolbar.OverflowIcon;

            if (overflowIcon != null)
            {
                var color = new Color(ContextCompat.GetColor(this, Resource.Color.colorAccent));

                // Mutate lets the tint change this drawable without changing the state it shares
                // with other uses of the same drawable.
                overflowIcon.Mutate();

                // SrcIn keeps the icon's shape and paints it in the accent colour.
                overflowIcon.SetColorFilter(
                    new PorterDuffColorFilter(
                        color, 
                        PorterDuff.Mode.SrcIn
                    )
                );
            }
        }

        #endregion
    }
}

/*
 * Sets an AppCompat toolbar as the action bar for view-model-backed activities and routes its
 * options menu through an OptionsMenu<T> helper. Overriding SetContentView makes the toolbar
 * lookup and menu setup run as soon as a layout is set. Subclasses pick a menu resource with
 * SetOptionsMenu, and the framework's create, prepare and item-selected callbacks then go to that
 * helper. An extension method recolors a menu item's title.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using AndroidX.AppCompat.Widget;
using Java.Lang;
using MvvmCross.Commands;
using SytaRio.Core.ViewModels;

namespace SytaRio.Droid.Views.Base
{
    public class BaseActivityWithMenu<T> : BaseActivity<T>
        where T : BaseViewModel
    {
        /// <summary>
        /// Null when the layout has no view with the toolbar id; InitializeMenu then leaves the
        /// action bar alone.
        /// </summary>
        protected Toolbar _toolbar;

        protected virtual bool BackButtonVisible => true;

        protected OptionsMenu<T> OptionsMenu { get; private set; }

        public override void SetContentView(int layoutResId)
        {
            base.SetContentView(layoutResId);

            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            InitializeMenu();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Resume and Pause reach the helper only while a view model exists.
            if (ViewModel != null)
                OptionsMenu?.Resume();
        }

        protected override void OnPause()
        {
            base.OnPause();
            if (ViewModel != null)
                OptionsMenu?.Pause();
        }

        public override bool OnSupportNavigateUp()
        {
            OnBackPressedDispatcher.OnBackPressed();
            return true;
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Nothing is inflated without an earlier SetOptionsMenu call, so subclasses must set
            // it before the framework builds the menu.
            if (OptionsMenu != null)
                MenuInflater.Inflate(OptionsMenu.MenuId, menu);

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The helper handles the item first; the up arrow (Home) then falls back to the same
            // back dispatcher as OnSupportNavigateUp.
            if (OptionsMenu != null && OptionsMenu.ItemSelected(item.ItemId))
                return true;
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                OnBackPressedDispatcher.OnBackPressed();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            if(OptionsMenu != null)
                OptionsMenu.PrepareOptionsMenu(menu);
            return base.OnPrepareOptionsMenu(menu);
        }

        protected virtual void InitializeMenu()
        {
            if (_toolbar != null)
            {
                SetSupportActionBar(_toolbar);
                SupportActionBar.SetDisplayHomeAsUpEnabled(BackButtonVisible);
            }
        }

        protected void SetOptionsMenu(int resourceMenuId)
        {
            this.OptionsMenu = new OptionsMenu<T>(this, resourceMenuId);
        }
    }

    public static class ToolbarMenuExtensions
    {
        public static void SetTitleColor(this IMenuItem item, int colorResourceId)
        {
            // A null title returns early, leaving the item unchanged.
            var title = item.TitleFormatted;
            if(title == null)
                return;

            var color = Application.Context.GetColorByResourceId(colorResourceId).ToPlatformColor();
            var s = new SpannableString(title);
            // The span covers the whole title; ExclusiveExclusive leaves text later inserted at
            // either edge uncolored.
            s.SetSpan(new ForegroundColorSpan(color), 0, s.Length(), SpanTypes.ExclusiveExclusive);
            item.SetTitle(s);
        }
    }
}

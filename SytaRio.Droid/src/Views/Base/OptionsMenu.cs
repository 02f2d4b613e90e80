/*
 * Drives an Android options menu from a view model. Each item id is bound to a MenuItem holding a
 * click command and functions for enabled state, visibility and title. PrepareOptionsMenu applies
 * those functions to the real menu, and ItemSelected runs the bound command. Resume subscribes to
 * the view model's PropertyChanged and invalidates the menu, and Pause unsubscribes. Between the
 * two, a change to any property named by a MenuItem invalidates the menu again so it is prepared
 * afresh, through whichever activity or fragment the instance was built with.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Android.Graphics;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;
using SytaRio.Core.ViewModels;

namespace SytaRio.Droid.Views.Base
{
    public class OptionsMenu<T> where T : BaseViewModel
    {
        /// <summary>
        /// Keyed by menu item id; binding the same id again replaces the earlier MenuItem.
        /// </summary>
        private readonly Dictionary<int, MenuItem> _menus = new Dictionary<int, MenuItem>();
        private BaseActivity<T> _view;
        private MvxFragment<T> _fragment;

        public int MenuId { get; set; }

        public T ViewModel { get; }

        public OptionsMenu(BaseActivity<T> view, int menuId)
        {
            _view = view;
            ViewModel = _view.ViewModel;
            MenuId = menuId;
        }

        public OptionsMenu(MvxFragment<T> fragment, int menuId)
        {
            _fragment = fragment;
            ViewModel = _fragment.ViewModel;
            MenuId = menuId;
        }

        /// <summary>
        /// Returns the new MenuItem so that Click, Enabled, Visible and Title can be chained on it.
        /// </summary>
        public MenuItem Bind(int itemId)
        {
            var item = new MenuItem();
            _menus[itemId] = item;
            return item;
        }

        /// <summary>
        /// Returns true only when the id is bound and its command exists and can execute, and false
        /// otherwise.
        /// </summary>
        public bool ItemSelected(int id)
        {
            if (_menus.TryGetValue(id, out var item))
            {
                if (item.ClickCommand != null && item.ClickCommand.CanExecute())
                {
                    item.ClickCommand.Execute();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A null or empty title keeps the title from the menu resource. Items without a visibility
        /// function are shown, and hidden items keep their enabled state and colour untouched.
        /// </summary>
        public void PrepareOptionsMenu(IMenu menu)
        {
            foreach (var pair in _menus)
            {
                var menuItem = menu.FindItem(pair.Key);

                var title = pair.Value.TitleFunc?.Invoke(ViewModel);
                if (!string.IsNullOrEmpty(title))
                    menuItem.SetTitle(title);

                var visibility = pair.Value.VisibleFunc?.Invoke(ViewModel) ?? true;
                menuItem.SetVisible(visibility);
                if (visibility)
                {
                    var enable = pair.Value.EnableFunc?.Invoke(ViewModel) ?? true;
                    menuItem.SetEnabled(enable);
                    menuItem.SetTitleColor(enable ? 2131034137 : 2131034227);
                }
            }
        }

        /// <summary>
        /// Pairs with Pause, which detaches the handler again. Invalidating here makes the menu
        /// reflect any state that changed while paused.
        /// </summary>
        public void Resume()
        {
            if (ViewModel != null)
                ViewModel.PropertyChanged += OnModelPropertyChanged;

            _view?.InvalidateOptionsMenu();
            _fragment?.Activity?.InvalidateOptionsMenu();
        }

        public void Pause()
        {
            if (ViewModel != null)
                ViewModel.PropertyChanged -= OnModelPropertyChanged;
        }

        /// <summary>
        /// Matches by name, so only property names recorded by Enabled, Visible or Title trigger a
        /// refresh.
        /// </summary>
        private void OnModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (_menus.Values.Any(m => m.EnableProperty == e.PropertyName ||
                                       m.VisibleProperty == e.PropertyName || m.TitleProperty == e.PropertyName))
            {
                _view?.InvalidateOptionsMenu();
                _fragment?.Activity?.InvalidateOptionsMenu();
            }
        }

        /// <summary>
        /// Fluent description of one menu item; each method sets its values and returns the same
        /// instance. Unset functions stay null, and PrepareOptionsMenu then keeps the defaults.
        /// </summary>
        public class MenuItem
        {
            public IMvxCommand ClickCommand { get; private set; }
            public string EnableProperty { get; private set; }
            public Func<T, bool> EnableFunc { get; private set; }
            public string VisibleProperty { get; private set; }
            public Func<T, bool> VisibleFunc { get; private set; }
            public string TitleProperty { get; private set; }
            public Func<T, string> TitleFunc { get; private set; }

            public MenuItem Click(IMvxCommand clickCommand)
            {
                ClickCommand = clickCommand;
                return this;
            }

            public MenuItem Enabled(Expression<Func<T, bool>> propertyExpression)
            {
                EnableFunc = propertyExpression.Compile();
                EnableProperty = GetPropertyName(propertyExpression);
                return this;
            }

            /// <summary>
            /// Takes the property name explicitly instead of deriving it from the expression text.
            /// </summary>
            public MenuItem Enabled(Expression<Func<T, bool>> propertyExpression, string enablePropertyName)
            {
                EnableFunc = propertyExpression.Compile();
                EnableProperty = enablePropertyName;
                return this;
            }

            public MenuItem Visible(Expression<Func<T, bool>> propertyExpression)
            {
                VisibleFunc = propertyExpression.Compile();
                VisibleProperty = GetPropertyName(propertyExpression);
                return this;
            }

            public MenuItem Title(Expression<Func<T, string>> propertyExpression)
            {
                TitleFunc = propertyExpression.Compile();
                TitleProperty = GetPropertyName(propertyExpression);
                return this;
            }

            /// <summary>
            /// Takes the expression body's text and drops the parameter name plus the dot after it.
            /// For example, vm =&gt; vm.IsBusy has the body text vm.IsBusy, and skipping 3
            /// characters gives IsBusy.
            /// </summary>
            private static string GetPropertyName(Expression<Func<T, bool>> propertyExpression)
            {
                int lengthParameterName = propertyExpression.Parameters[0].Name.Length + 1;
                return propertyExpression.Body.ToString().Substring(lengthParameterName);
            }

            private static string GetPropertyName(Expression<Func<T, string>> propertyExpression)
            {
                int lengthParameterName = propertyExpression.Parameters[0].Name.Length + 1;
                return propertyExpression.Body.ToString().Substring(lengthParameterName);
            }
        }
    }
}

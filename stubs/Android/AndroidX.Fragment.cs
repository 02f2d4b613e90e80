// Stand-in for AndroidX.Activity, AndroidX.Fragment, AndroidX.Lifecycle and AndroidX.AppCompat (the
// Xamarin.AndroidX bindings), which no registry here serves. An activity hosts fragments through its
// fragment manager: committing a transaction runs each added fragment's lifecycle and puts its view
// into the container of the id it names (found in the activity's content view; with none, the
// content view itself), where it starts the
// transaction's enter animation (the host ends it); a removed fragment's view leaves it. A back press goes to the enabled back callbacks whose owner is not destroyed,
// newest first. The menu providers of an activity add to its options menu and are asked of an item
// the activity does not take. The support action bar is the toolbar set for it: it keeps its title
// and display options; its up item goes to OnSupportNavigateUp. A search view keeps its query and
// tells its listeners of changes and submits. A coordinator, constraint or drawer layout keeps its
// children.
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.Fragment.App;

namespace AndroidX.Lifecycle
{
    public interface ILifecycleOwner : IJavaObject
    {
        Lifecycle Lifecycle { get; }
    }

    /// <summary>Where its owner is in its life.</summary>
    public class Lifecycle : Java.Lang.Object
    {
        public State CurrentState { get; internal set; } = State.Initialized;

        public enum State
        {
            Destroyed,
            Initialized,
            Created,
        }
    }

    /// <summary>An owner of its own lifecycle, such as the view of a fragment.</summary>
    internal sealed class LifecycleOwner : Java.Lang.Object, ILifecycleOwner
    {
        public Lifecycle Lifecycle { get; } = new();
    }
}

namespace AndroidX.Activity
{
    using AndroidX.Lifecycle;

    public abstract class OnBackPressedCallback : Java.Lang.Object
    {
        protected OnBackPressedCallback(bool enabled)
        {
            Enabled = enabled;
        }

        public bool Enabled { get; set; }

        public abstract void HandleOnBackPressed();
    }

    public class OnBackPressedDispatcher : Java.Lang.Object
    {
        private readonly List<(ILifecycleOwner Owner, OnBackPressedCallback Callback)> _callbacks = new();
        private readonly Action _fallback;

        public OnBackPressedDispatcher(Action fallback)
        {
            _fallback = fallback;
        }

        public void AddCallback(OnBackPressedCallback onBackPressedCallback) => _callbacks.Add((null, onBackPressedCallback));

        /// <summary>The callback counts while its owner is not destroyed.</summary>
        public void AddCallback(ILifecycleOwner owner, OnBackPressedCallback onBackPressedCallback) => _callbacks.Add((owner, onBackPressedCallback));

        public void OnBackPressed()
        {
            _callbacks.RemoveAll(c => c.Owner?.Lifecycle.CurrentState == Lifecycle.State.Destroyed);
            var callback = _callbacks.Select(c => c.Callback).LastOrDefault(c => c.Enabled);
            if (callback != null)
                callback.HandleOnBackPressed();
            else
                _fallback?.Invoke();
        }
    }

    public class ComponentActivity : Android.App.Activity, ILifecycleOwner, AndroidX.Core.View.IMenuHost
    {
        private readonly List<AndroidX.Core.View.IMenuProvider> _menuProviders = new();

        public ComponentActivity()
        {
            OnBackPressedDispatcher = new OnBackPressedDispatcher(() => base.OnBackPressed());
        }

        protected ComponentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            OnBackPressedDispatcher = new OnBackPressedDispatcher(() => base.OnBackPressed());
        }

        public OnBackPressedDispatcher OnBackPressedDispatcher { get; }

        public Lifecycle Lifecycle { get; } = new();

        public override void OnBackPressed() => OnBackPressedDispatcher.OnBackPressed();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Lifecycle.CurrentState = Lifecycle.State.Created;
        }

        protected override void OnDestroy()
        {
            Lifecycle.CurrentState = Lifecycle.State.Destroyed;
            base.OnDestroy();
        }

        public void AddMenuProvider(AndroidX.Core.View.IMenuProvider provider)
        {
            _menuProviders.Add(provider);
            InvalidateOptionsMenu();
        }

        public void RemoveMenuProvider(AndroidX.Core.View.IMenuProvider provider)
        {
            _menuProviders.Remove(provider);
            InvalidateOptionsMenu();
        }

        public override bool OnCreatePanelMenu(int featureId, IMenu menu)
        {
            var created = base.OnCreatePanelMenu(featureId, menu);
            foreach (var provider in _menuProviders.ToList())
                provider.OnCreateMenu(menu, MenuInflater);
            return created;
        }

        public override bool OnPreparePanel(int featureId, View view, IMenu menu)
        {
            var prepared = base.OnPreparePanel(featureId, view, menu);
            foreach (var provider in _menuProviders.ToList())
                provider.OnPrepareMenu(menu);
            return prepared;
        }

        public override bool OnMenuItemSelected(int featureId, IMenuItem item)
            => base.OnMenuItemSelected(featureId, item) || _menuProviders.ToList().Any(p => p.OnMenuItemSelected(item));
    }
}

namespace AndroidX.Fragment.App
{
    public class Fragment : Java.Lang.Object
    {
        public Fragment()
        {
        }

        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public FragmentActivity Activity { get; internal set; }

        public Context Context => Activity;

        public Bundle Arguments { get; set; }

        public string Tag { get; internal set; }

        /// <summary>The id of the container the fragment was added to.</summary>
        public int Id { get; internal set; }

        public View View { get; private set; }

        public bool IsResumed { get; private set; }

        public Android.Content.Res.Resources Resources => Activity?.Resources;

        /// <summary>The lifecycle of the fragment's view: destroyed with the view.</summary>
        public AndroidX.Lifecycle.ILifecycleOwner ViewLifecycleOwner { get; private set; }

        public virtual Android.Views.Animations.Animation OnCreateAnimation(int transit, bool enter, int nextAnim) => null;

        public virtual void OnAttach(Context context)
        {
        }

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

        public virtual void OnViewCreated(View view, Bundle savedInstanceState)
        {
        }

        public virtual void OnStart()
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnPause()
        {
        }

        public virtual void OnStop()
        {
        }

        public virtual void OnDestroyView()
        {
        }

        public virtual void OnDestroy()
        {
        }

        public virtual void OnDetach()
        {
        }

        public void StartActivity(Intent intent) => Activity.StartActivity(intent);

        internal View PerformCreateView(ViewGroup container, int enterAnimation)
        {
            OnAttach(Activity);
            OnCreate(null);
            var viewLifecycleOwner = new AndroidX.Lifecycle.LifecycleOwner();
            ViewLifecycleOwner = viewLifecycleOwner;
            View = OnCreateView(Activity.LayoutInflater, container, null);
            viewLifecycleOwner.Lifecycle.CurrentState = AndroidX.Lifecycle.Lifecycle.State.Created;
            if (View != null)
                OnViewCreated(View, null);
            // The view starts the enter animation the fragment makes of the transaction's; the host ends it.
            var animation = View != null && enterAnimation != 0 ? OnCreateAnimation(0, true, enterAnimation) : null;
            if (animation != null)
                View.StartAnimation(animation);
            OnStart();
            OnResume();
            IsResumed = true;
            return View;
        }

        internal void PerformDestroy()
        {
            IsResumed = false;
            OnPause();
            OnStop();
            if (View != null)
            {
                ViewLifecycleOwner.Lifecycle.CurrentState = AndroidX.Lifecycle.Lifecycle.State.Destroyed;
                OnDestroyView();
                (View.Parent as ViewGroup)?.RemoveView(View);
                View = null;
            }
            OnDestroy();
            OnDetach();
            Activity = null;
        }
    }

    public class FragmentManager : Java.Lang.Object
    {
        private readonly FragmentActivity _activity;
        private readonly List<Fragment> _fragments = new();
        private readonly Stack<List<(bool Added, Fragment Fragment, int ContainerId)>> _backStack = new();

        public FragmentManager(FragmentActivity activity)
        {
            _activity = activity;
        }

        public IList<Fragment> Fragments => _fragments.ToList();

        public int BackStackEntryCount => _backStack.Count;

        public FragmentTransaction BeginTransaction() => new(this);

        /// <summary>Undoes the last transaction added to the back stack; false when there is none.</summary>
        public bool PopBackStackImmediate()
        {
            if (_backStack.Count == 0)
                return false;
            foreach (var (added, fragment, containerId) in Enumerable.Reverse(_backStack.Pop()))
            {
                if (added)
                    Remove(fragment);
                else
                    Add(containerId, fragment, fragment.Tag, 0);
            }
            return true;
        }

        public void PopBackStack() => PopBackStackImmediate();

        internal void Execute(List<(bool Added, Fragment Fragment, int ContainerId)> operations, bool addToBackStack, int enterAnimation)
        {
            foreach (var (added, fragment, containerId) in operations)
            {
                if (added)
                    Add(containerId, fragment, fragment.Tag, enterAnimation);
                else
                    Remove(fragment);
            }
            if (addToBackStack)
                _backStack.Push(operations);
        }

        private void Add(int containerId, Fragment fragment, string tag, int enterAnimation)
        {
            fragment.Activity = _activity;
            fragment.Id = containerId;
            fragment.Tag = tag;
            _fragments.Add(fragment);
            var container = containerId == 0 ? _activity.ContentView as ViewGroup : _activity.FindViewById<ViewGroup>(containerId);
            var view = fragment.PerformCreateView(container, enterAnimation);
            if (view != null && container != null && view.Parent == null)
                container.AddView(view);
        }

        private void Remove(Fragment fragment)
        {
            if (_fragments.Remove(fragment))
                fragment.PerformDestroy();
        }

        /// <summary>The activity is destroyed, and its fragments with it.</summary>
        internal void DispatchDestroy() => Fragments.Reverse().ToList().ForEach(Remove);
    }

    /// <summary>Adds, replaces and removes fragments when committed.</summary>
    public class FragmentTransaction : Java.Lang.Object
    {
        private readonly FragmentManager _manager;
        private readonly List<(bool Added, Fragment Fragment, int ContainerId)> _operations = new();
        private bool _addToBackStack;
        private int _enterAnimation;

        internal FragmentTransaction(FragmentManager manager)
        {
            _manager = manager;
        }

        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag)
        {
            fragment.Tag = tag;
            _operations.Add((true, fragment, containerViewId));
            return this;
        }

        /// <summary>Removes the fragments in the container, then adds this one.</summary>
        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
        {
            foreach (var old in _manager.Fragments.Where(f => f.Id == containerViewId))
                _operations.Add((false, old, containerViewId));
            return Add(containerViewId, fragment, tag);
        }

        public FragmentTransaction Remove(Fragment fragment)
        {
            _operations.Add((false, fragment, fragment.Id));
            return this;
        }

        public FragmentTransaction AddToBackStack(string name)
        {
            _addToBackStack = true;
            return this;
        }

        /// <summary>The animation resources of the fragments added and removed; nothing animates here.</summary>
        public FragmentTransaction SetCustomAnimations(int enter, int exit)
        {
            _enterAnimation = enter;
            return this;
        }

        public int Commit()
        {
            _manager.Execute(_operations, _addToBackStack, _enterAnimation);
            return 0;
        }
    }

    public class FragmentActivity : AndroidX.Activity.ComponentActivity
    {
        private FragmentManager _fragmentManager;

        public FragmentActivity()
        {
        }

        protected FragmentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public FragmentManager SupportFragmentManager => _fragmentManager ??= new FragmentManager(this);

        protected override void OnDestroy()
        {
            _fragmentManager?.DispatchDestroy();
            base.OnDestroy();
        }
    }
}

namespace AndroidX.AppCompat.App
{
    using AndroidX.AppCompat.Widget;
    using IMenuItem = Android.Views.IMenuItem;

    public class AppCompatActivity : FragmentActivity
    {
        public AppCompatActivity()
        {
        }

        protected AppCompatActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>The action bar of the toolbar set for it, or null while none is.</summary>
        public ActionBar SupportActionBar { get; private set; }

        public void SetSupportActionBar(Toolbar toolbar)
        {
            SupportActionBar = toolbar == null ? null : new ActionBar(toolbar);
            if (toolbar != null)
                toolbar.Title ??= Title;
            InvalidateOptionsMenu();
        }

        /// <summary>The action bar shows the activity's title.</summary>
        protected override void OnTitleChanged(string title)
        {
            if (SupportActionBar != null)
                SupportActionBar.Title = title;
        }

        /// <summary>The up item of an action bar that shows home as up goes to OnSupportNavigateUp.</summary>
        public override bool OnMenuItemSelected(int featureId, IMenuItem item)
        {
            if (base.OnMenuItemSelected(featureId, item))
                return true;
            return item.ItemId == global::Android.Resource.Id.Home && SupportActionBar?.DisplayHomeAsUp == true && OnSupportNavigateUp();
        }

        /// <summary>Up finishes the activity when there is nowhere else to go.</summary>
        public virtual bool OnSupportNavigateUp()
        {
            Finish();
            return true;
        }
    }

    /// <summary>The action bar of a toolbar: its title is the toolbar's; it keeps its display options.</summary>
    public class ActionBar : Java.Lang.Object
    {
        private readonly Toolbar _toolbar;

        internal ActionBar(Toolbar toolbar)
        {
            _toolbar = toolbar;
        }

        public string Title
        {
            get => _toolbar.Title;
            set => _toolbar.Title = value;
        }

        public bool DisplayHomeAsUp { get; private set; }

        public bool HomeButtonEnabled { get; private set; }

        public bool DisplayShowHome { get; private set; }

        public bool DisplayShowTitle { get; private set; } = true;

        /// <summary>The drawable resource shown for up, or 0 for the theme's.</summary>
        public int HomeAsUpIndicator { get; private set; }

        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => DisplayHomeAsUp = showHomeAsUp;

        public void SetHomeButtonEnabled(bool enabled) => HomeButtonEnabled = enabled;

        public void SetDisplayShowHomeEnabled(bool showHome) => DisplayShowHome = showHome;

        public void SetDisplayShowTitleEnabled(bool showTitle) => DisplayShowTitle = showTitle;

        public void SetHomeAsUpIndicator(int resId) => HomeAsUpIndicator = resId;
    }

    /// <summary>The AppCompat alert dialog: the platform one of this stand-in.</summary>
    public class AlertDialog : Android.App.AlertDialog
    {
        protected AlertDialog(Context context) : base(context)
        {
        }

        public new class Builder : Android.App.AlertDialog.Builder
        {
            public Builder(Context context) : base(context)
            {
            }

            public Builder(Context context, int themeResId) : base(context, themeResId)
            {
            }

            protected override Android.App.AlertDialog NewDialog(Context context) => new AlertDialog(context);

            public new AlertDialog Create() => (AlertDialog)base.Create();
        }
    }
}

namespace AndroidX.AppCompat.Widget
{
    using Android.Widget;

    /// <summary>Keeps its title, content insets and overflow icon; a tap on its navigation button tells the NavigationClick handlers.</summary>
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context)
        {
        }

        public string Title { get; set; }

        public int ContentInsetLeft { get; private set; }

        public int ContentInsetRight { get; private set; }

        public Android.Graphics.Drawables.Drawable OverflowIcon { get; set; }

        public event EventHandler<NavigationClickEventArgs> NavigationClick;

        public void SetContentInsetsAbsolute(int contentInsetLeft, int contentInsetRight)
        {
            ContentInsetLeft = contentInsetLeft;
            ContentInsetRight = contentInsetRight;
        }

        /// <summary>A tap on the navigation (up) button.</summary>
        public void PerformNavigationClick() => NavigationClick?.Invoke(this, new NavigationClickEventArgs());

        public class NavigationClickEventArgs : EventArgs
        {
        }
    }

    /// <summary>
    /// A search field: keeps its query, tells QueryTextChange of each change and QueryTextSubmit of
    /// a submit. Its clear button (the app's search_close_btn id) empties the query.
    /// </summary>
    public class SearchView : LinearLayout
    {
        public SearchView(Context context) : base(context)
        {
            var closeButton = new ImageView(context) { Id = context.Resources.GetIdentifier("search_close_btn", "id", context.PackageName) };
            closeButton.Click += (sender, e) => SetQuery(string.Empty, false);
            AddView(closeButton);
        }

        public string Query { get; private set; } = string.Empty;

        public bool IconifiedByDefault { get; private set; } = true;

        public event EventHandler<QueryTextChangeEventArgs> QueryTextChange;

        public event EventHandler<QueryTextSubmitEventArgs> QueryTextSubmit;

        public void SetIconifiedByDefault(bool iconified) => IconifiedByDefault = iconified;

        public void SetQuery(string query, bool submit)
        {
            if (Query != query)
            {
                Query = query;
                QueryTextChange?.Invoke(this, new QueryTextChangeEventArgs(query));
            }
            if (submit)
                QueryTextSubmit?.Invoke(this, new QueryTextSubmitEventArgs());
        }

        public class QueryTextChangeEventArgs : EventArgs
        {
            public QueryTextChangeEventArgs(string newText)
            {
                NewText = newText;
            }

            public string NewText { get; }
        }

        public class QueryTextSubmitEventArgs : EventArgs
        {
        }
    }
}

namespace AndroidX.AppCompat.View.Menu
{
    using Android.Views;

    /// <summary>The options menu of an activity: keeps its items in order.</summary>
    public class MenuBuilder : Java.Lang.Object, IMenu
    {
        private readonly List<MenuItemImpl> _items = new();

        public MenuBuilder(Context context)
        {
        }

        public bool OptionalIconsVisible { get; private set; }

        public bool GroupDividerEnabled { get; private set; }

        public int Size() => _items.Count;

        public IMenuItem GetItem(int index) => _items[index];

        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new MenuItemImpl(groupId, itemId, title);
            _items.Add(item);
            return item;
        }

        public IMenuItem FindItem(int id) => _items.FirstOrDefault(i => i.ItemId == id);

        public void Clear() => _items.Clear();

        public void SetGroupDividerEnabled(bool groupDividerEnabled) => GroupDividerEnabled = groupDividerEnabled;

        public void SetOptionalIconsVisible(bool visible) => OptionalIconsVisible = visible;
    }

    /// <summary>An item of a menu: keeps its title, icon and state.</summary>
    public class MenuItemImpl : Java.Lang.Object, IMenuItem
    {
        private Java.Lang.ICharSequence _title;

        internal MenuItemImpl(int groupId, int itemId, string title)
        {
            GroupId = groupId;
            ItemId = itemId;
            _title = title == null ? null : new Java.Lang.String(title);
        }

        public int ItemId { get; }

        public int GroupId { get; }

        public bool IsVisible { get; private set; } = true;

        public bool IsEnabled { get; private set; } = true;

        public bool IsChecked { get; private set; }

        public int IconId { get; private set; }

        public Java.Lang.ICharSequence TitleFormatted => _title;

        public string Title => _title?.ToString();

        public IMenuItem SetVisible(bool visible)
        {
            IsVisible = visible;
            return this;
        }

        public IMenuItem SetEnabled(bool enabled)
        {
            IsEnabled = enabled;
            return this;
        }

        public IMenuItem SetChecked(bool @checked)
        {
            IsChecked = @checked;
            return this;
        }

        public IMenuItem SetIcon(int iconRes)
        {
            IconId = iconRes;
            return this;
        }

        public IMenuItem SetTitle(Java.Lang.ICharSequence title)
        {
            _title = title;
            return this;
        }

        public IMenuItem SetTitle(string title) => SetTitle(title == null ? null : new Java.Lang.String(title));
    }
}

namespace AndroidX.DrawerLayout.Widget
{
    public class DrawerLayout : ViewGroup
    {
        public DrawerLayout(Context context) : base(context)
        {
        }
    }
}

namespace AndroidX.CoordinatorLayout.Widget
{
    /// <summary>Lays out its children; their behaviours (a bottom sheet's) are their own here.</summary>
    public class CoordinatorLayout : ViewGroup
    {
        public CoordinatorLayout(Context context) : base(context)
        {
        }
    }
}

namespace AndroidX.ConstraintLayout.Widget
{
    public class ConstraintLayout : ViewGroup
    {
        public ConstraintLayout(Context context) : base(context)
        {
        }
    }
}

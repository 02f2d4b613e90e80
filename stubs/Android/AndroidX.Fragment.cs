// Stand-in for AndroidX.Activity, AndroidX.Fragment and AndroidX.AppCompat (the Xamarin.AndroidX
// bindings), which no registry here serves. An activity hosts fragments through its fragment
// manager: committing a transaction runs each added fragment's lifecycle and puts its view into
// the container of the id it names (found in the activity's content view); a removed fragment's
// view leaves it. A back press goes to the enabled back callbacks, newest first.
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.Fragment.App;

namespace AndroidX.Activity
{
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
        private readonly List<OnBackPressedCallback> _callbacks = new();
        private readonly Action _fallback;

        public OnBackPressedDispatcher(Action fallback)
        {
            _fallback = fallback;
        }

        public void AddCallback(OnBackPressedCallback onBackPressedCallback) => _callbacks.Add(onBackPressedCallback);

        public void OnBackPressed()
        {
            var callback = _callbacks.LastOrDefault(c => c.Enabled);
            if (callback != null)
                callback.HandleOnBackPressed();
            else
                _fallback?.Invoke();
        }
    }

    public class ComponentActivity : Android.App.Activity
    {
        public ComponentActivity()
        {
            OnBackPressedDispatcher = new OnBackPressedDispatcher(() => base.OnBackPressed());
        }

        protected ComponentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            OnBackPressedDispatcher = new OnBackPressedDispatcher(() => base.OnBackPressed());
        }

        public OnBackPressedDispatcher OnBackPressedDispatcher { get; }

        public override void OnBackPressed() => OnBackPressedDispatcher.OnBackPressed();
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

        public bool IsAdded => Activity != null;

        public bool IsResumed { get; private set; }

        public FragmentManager ParentFragmentManager => Activity?.SupportFragmentManager;

        public Android.Content.Res.Resources Resources => Activity?.Resources;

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

        internal View PerformCreateView(ViewGroup container)
        {
            OnAttach(Activity);
            OnCreate(null);
            View = OnCreateView(Activity.LayoutInflater, container, null);
            if (View != null)
                OnViewCreated(View, null);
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

        public Fragment FindFragmentByTag(string tag) => _fragments.LastOrDefault(f => f.Tag == tag);

        public Fragment FindFragmentById(int id) => _fragments.LastOrDefault(f => f.Id == id);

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
                    Add(containerId, fragment, fragment.Tag);
            }
            return true;
        }

        public void PopBackStack() => PopBackStackImmediate();

        internal void Execute(List<(bool Added, Fragment Fragment, int ContainerId)> operations, bool addToBackStack)
        {
            foreach (var (added, fragment, containerId) in operations)
            {
                if (added)
                    Add(containerId, fragment, fragment.Tag);
                else
                    Remove(fragment);
            }
            if (addToBackStack)
                _backStack.Push(operations);
        }

        private void Add(int containerId, Fragment fragment, string tag)
        {
            fragment.Activity = _activity;
            fragment.Id = containerId;
            fragment.Tag = tag;
            _fragments.Add(fragment);
            var container = containerId == 0 ? null : _activity.FindViewById<ViewGroup>(containerId);
            var view = fragment.PerformCreateView(container);
            if (view != null && container != null && view.Parent == null)
                container.AddView(view);
        }

        private void Remove(Fragment fragment)
        {
            if (_fragments.Remove(fragment))
                fragment.PerformDestroy();
        }
    }

    /// <summary>Adds, replaces and removes fragments when committed.</summary>
    public class FragmentTransaction : Java.Lang.Object
    {
        private readonly FragmentManager _manager;
        private readonly List<(bool Added, Fragment Fragment, int ContainerId)> _operations = new();
        private bool _addToBackStack;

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

        public FragmentTransaction SetCustomAnimations(int enter, int exit) => this;

        public int Commit()
        {
            _manager.Execute(_operations, _addToBackStack);
            return 0;
        }

        public void CommitNow() => Commit();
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
    }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : FragmentActivity
    {
        public AppCompatActivity()
        {
        }

        protected AppCompatActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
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
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context)
        {
        }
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

namespace AndroidX.ConstraintLayout.Widget
{
    public class ConstraintLayout : ViewGroup
    {
        public ConstraintLayout(Context context) : base(context)
        {
        }
    }
}

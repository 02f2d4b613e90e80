// Stand-in for MvvmCross.Platforms.Android.Views(.Fragments): the application that names its setup
// and runs it when created; activities and fragments that are views of a view model, with the
// binding context their layouts and binding sets bind against (its data context is the view
// model); the start activity that runs the app's start once the setup has run.
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.AppCompat.App;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Platforms.Android.Views
{
    public abstract class MvxAndroidApplication : Application
    {
        protected MvxAndroidApplication()
        {
            Instance = this;
        }

        protected MvxAndroidApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Instance = this;
        }

        public static MvxAndroidApplication Instance { get; private set; }

        /// <summary>Runs the MvvmCross setup, as the app is created.</summary>
        public override void OnCreate()
        {
            base.OnCreate();
            MvxAndroidSetupSingleton.EnsureSingletonAvailable(this).EnsureInitialized();
        }
    }

    public abstract class MvxAndroidApplication<TMvxAndroidSetup, TApplication> : MvxAndroidApplication
        where TMvxAndroidSetup : MvxAndroidSetup<TApplication>, new()
        where TApplication : class, IMvxApplication, new()
    {
        protected MvxAndroidApplication()
        {
            MvxAndroidSetupSingleton.RegisterSetupType<TMvxAndroidSetup>();
        }

        protected MvxAndroidApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            MvxAndroidSetupSingleton.RegisterSetupType<TMvxAndroidSetup>();
        }
    }

    public interface IMvxAndroidView : IMvxView, IMvxBindingContextOwner
    {
    }

    /// <summary>
    /// An activity that is the view of a view model: its view model comes from the request that
    /// started it, and its content view is inflated with its binding context.
    /// </summary>
    public class MvxActivity : AppCompatActivity, IMvxAndroidView
    {
        public MvxActivity()
        {
            BindingContext = new MvxAndroidBindingContext(this, this);
        }

        protected MvxActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            BindingContext = new MvxAndroidBindingContext(this, this);
        }

        public IMvxBindingContext BindingContext { get; set; }

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }

        public IMvxViewModel ViewModel
        {
            get => DataContext as IMvxViewModel;
            set => DataContext = value;
        }

        public override void SetContentView(int layoutResId) => SetContentView(this.BindingInflate(layoutResId, null));

        protected override void OnCreate(Bundle savedInstanceState)
        {
            ViewModel ??= MvxAndroidViewPresenter.TakeViewModel(Intent);
            base.OnCreate(savedInstanceState);
            ViewModel?.ViewCreated();
        }

        protected override void OnStart()
        {
            base.OnStart();
            ViewModel?.ViewAppearing();
        }

        protected override void OnResume()
        {
            base.OnResume();
            ViewModel?.ViewAppeared();
        }

        protected override void OnPause()
        {
            ViewModel?.ViewDisappearing();
            base.OnPause();
        }

        protected override void OnStop()
        {
            ViewModel?.ViewDisappeared();
            base.OnStop();
        }

        protected override void OnDestroy()
        {
            ViewModel?.ViewDestroy(IsFinishing);
            base.OnDestroy();
        }
    }

    public class MvxActivity<TViewModel> : MvxActivity, IMvxView<TViewModel> where TViewModel : class, IMvxViewModel
    {
        public MvxActivity()
        {
        }

        protected MvxActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public new TViewModel ViewModel
        {
            get => base.ViewModel as TViewModel;
            set => base.ViewModel = value;
        }
    }

    /// <summary>The launcher activity: makes sure the setup has run, then runs the app's start.</summary>
    public abstract class MvxStartActivity : MvxActivity<MvxNullViewModel>
    {
        protected MvxStartActivity()
        {
        }

        protected MvxStartActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override void OnCreate(Bundle bundle)
        {
            MvxAndroidSetupSingleton.EnsureSingletonAvailable(ApplicationContext).EnsureInitialized();
            base.OnCreate(bundle);
        }

        protected override void OnResume()
        {
            base.OnResume();
            var appStart = Mvx.IoCProvider.Resolve<IMvxAppStart>();
            if (!appStart.IsStarted)
                appStart.StartAsync().GetAwaiter().GetResult();
        }
    }
}

namespace MvvmCross.Platforms.Android.Views.Fragments
{
    /// <summary>A fragment that is the view of a view model: its view is inflated with its binding context.</summary>
    public class MvxFragment : AndroidX.Fragment.App.Fragment, IMvxAndroidView
    {
        public MvxFragment()
        {
            BindingContext = new MvxAndroidBindingContext(null, this);
        }

        protected MvxFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            BindingContext = new MvxAndroidBindingContext(null, this);
        }

        public IMvxBindingContext BindingContext { get; set; }

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }

        public IMvxViewModel ViewModel
        {
            get => DataContext as IMvxViewModel;
            set => DataContext = value;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ViewModel?.ViewCreated();
        }

        public override void OnStart()
        {
            base.OnStart();
            ViewModel?.ViewAppearing();
        }

        public override void OnResume()
        {
            base.OnResume();
            ViewModel?.ViewAppeared();
        }

        public override void OnPause()
        {
            ViewModel?.ViewDisappearing();
            base.OnPause();
        }

        public override void OnStop()
        {
            ViewModel?.ViewDisappeared();
            base.OnStop();
        }

        public override void OnDestroy()
        {
            ViewModel?.ViewDestroy(true);
            base.OnDestroy();
        }
    }

    public class MvxFragment<TViewModel> : MvxFragment, IMvxView<TViewModel> where TViewModel : class, IMvxViewModel
    {
        public MvxFragment()
        {
        }

        protected MvxFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public new TViewModel ViewModel
        {
            get => base.ViewModel as TViewModel;
            set => base.ViewModel = value;
        }
    }
}

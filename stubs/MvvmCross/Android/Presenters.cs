// Stand-in for MvvmCross.Platforms.Android.Presenters(.Attributes): the presenter finds the view of a
// view model and its presentation attribute. An activity is started with an intent that carries the
// view model (with "clearBackStack", in a new task), for the system to create; the activity takes
// the view model when it is created. A fragment is put into the container its attribute names, in
// the top activity when that activity hosts it or no host is named. Closing finishes the activity,
// or removes the fragment, of the view model.
using System.Reflection;
using Android.App;
using Android.Content;
using AndroidX.Fragment.App;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.Presenters;
using MvvmCross.Presenters.Hints;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Platforms.Android.Presenters.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class MvxActivityPresentationAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class MvxFragmentPresentationAttribute : Attribute
    {
        public MvxFragmentPresentationAttribute()
        {
        }

        public MvxFragmentPresentationAttribute(Type activityHostViewModelType, int fragmentContentId, bool addToBackStack = false)
        {
            ActivityHostViewModelType = activityHostViewModelType;
            FragmentContentId = fragmentContentId;
            AddToBackStack = addToBackStack;
        }

        public Type ActivityHostViewModelType { get; set; }

        public int FragmentContentId { get; set; }

        public string Tag { get; set; }

        public bool AddToBackStack { get; set; }

        public int EnterAnimation { get; set; }

        public int ExitAnimation { get; set; }
    }
}

namespace MvvmCross.Platforms.Android.Presenters
{
    public interface IMvxAndroidViewPresenter : IMvxViewPresenter
    {
    }

    public class MvxAndroidViewPresenter : IMvxAndroidViewPresenter
    {
        private const string ViewModelKey = "MvxViewModelInstance";
        /// <summary>
        /// The stub keeps each view model in this static dictionary, in this process only, and puts
        /// just its key in the intent, whereas MvvmCross puts the request itself, serialized, in
        /// the intent's extras.
        /// </summary>
        private static readonly Dictionary<string, IMvxViewModel> PendingViewModels = new();

        public MvxAndroidViewPresenter(IEnumerable<Assembly> androidViewAssemblies)
        {
            AndroidViewAssemblies = androidViewAssemblies;
        }

        public IEnumerable<Assembly> AndroidViewAssemblies { get; }

        protected Activity CurrentActivity => Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

        /// <summary>The view model the intent of a started activity carries, once.</summary>
        public static IMvxViewModel TakeViewModel(Intent intent)
        {
            var key = intent?.GetStringExtra(ViewModelKey);
            lock (PendingViewModels)
                return key != null && PendingViewModels.Remove(key, out var viewModel) ? viewModel : null;
        }

        public virtual Task<bool> Show(MvxViewModelRequest request)
        {
            var viewModel = (request as MvxViewModelInstanceRequest)?.ViewModelInstance;
            if (viewModel == null)
                return Task.FromResult(false);
            var viewType = Mvx.IoCProvider.Resolve<IMvxViewsContainer>().GetViewType(viewModel.GetType());
            return Task.FromResult(typeof(Activity).IsAssignableFrom(viewType) ? ShowActivity(viewType, viewModel, request) : ShowFragment(viewType, viewModel));
        }

        /// <summary>A request with "clearBackStack" starts the activity in a new task, clearing the old one.</summary>
        protected virtual bool ShowActivity(Type viewType, IMvxViewModel viewModel, MvxViewModelRequest request)
        {
            var context = (Context)CurrentActivity ?? Mvx.IoCProvider.Resolve<IMvxAndroidGlobals>().ApplicationContext;
            var key = Guid.NewGuid().ToString("N");
            lock (PendingViewModels)
                PendingViewModels[key] = viewModel;
            var intent = new Intent(context, viewType).PutExtra(ViewModelKey, key);
            if (context is not Activity)
                intent.AddFlags(ActivityFlags.NewTask);
            if (request.PresentationValues?.ContainsKey("clearBackStack") == true)
                intent.AddFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);
            context.StartActivity(intent);
            return true;
        }

        protected virtual bool ShowFragment(Type viewType, IMvxViewModel viewModel)
        {
            var attribute = viewType.GetCustomAttributes<MvxFragmentPresentationAttribute>(true).FirstOrDefault() ?? new MvxFragmentPresentationAttribute();
            // When the current activity is not the named host, the stub shows nothing and returns
            // false, whereas MvvmCross first shows the host activity and then puts the fragment
            // into it.
            if (CurrentActivity is not FragmentActivity host
                || (attribute.ActivityHostViewModelType != null && (host as MvxActivity)?.ViewModel?.GetType() != attribute.ActivityHostViewModelType))
                return false;
            var fragment = (MvxFragment)Activator.CreateInstance(viewType);
            fragment.ViewModel = viewModel;
            var transaction = host.SupportFragmentManager.BeginTransaction()
                .SetCustomAnimations(attribute.EnterAnimation, attribute.ExitAnimation)
                .Replace(attribute.FragmentContentId, fragment, attribute.Tag ?? viewType.Name);
            if (attribute.AddToBackStack)
                transaction.AddToBackStack(attribute.Tag);
            transaction.Commit();
            return true;
        }

        /// <summary>
        /// Only a close hint is handled here, and any other hint gives false, whereas MvvmCross can
        /// also handle other hints, for instance through handlers added to the presenter.
        /// </summary>
        public virtual Task<bool> ChangePresentation(MvxPresentationHint hint)
            => hint is MvxClosePresentationHint close ? Close(close.ViewModelToClose) : Task.FromResult(false);

        public virtual Task<bool> Close(IMvxViewModel viewModel)
        {
            if (CurrentActivity is MvxActivity activity && activity.ViewModel == viewModel)
            {
                activity.Finish();
                return Task.FromResult(true);
            }

            if (CurrentActivity is FragmentActivity host && host.SupportFragmentManager.Fragments.OfType<MvxFragment>().FirstOrDefault(f => f.ViewModel == viewModel) is { } fragment)
            {
                host.SupportFragmentManager.BeginTransaction().Remove(fragment).Commit();
                return Task.FromResult(true);
            }

            return Task.FromResult(false);
        }
    }
}

// Stand-in for MvvmCross.ViewModels: property change notification, the view model lifecycle,
// bundles, the application and its start.
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using MvvmCross.Base;
using MvvmCross.IoC;
using MvvmCross.Navigation;

namespace MvvmCross.ViewModels
{
    public interface IMvxNotifyPropertyChanged : INotifyPropertyChanged
    {
        Task RaisePropertyChanged(string whichProperty);
    }

    public abstract class MvxNotifyPropertyChanged : MvxMainThreadDispatchingObject, IMvxNotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public Task RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            var member = property.Body is UnaryExpression unary ? unary.Operand : property.Body;
            return RaisePropertyChanged(((MemberExpression)member).Member.Name);
        }

        public virtual Task RaisePropertyChanged([CallerMemberName] string whichProperty = "")
            => RaisePropertyChanged(new PropertyChangedEventArgs(whichProperty));

        public virtual Task RaisePropertyChanged(PropertyChangedEventArgs changedArgs)
        {
            // Raises the event at once on the calling thread in this stub, whereas MvvmCross by
            // default dispatches property change notifications to the main thread.
            PropertyChanged?.Invoke(this, changedArgs);
            return Task.CompletedTask;
        }

        public virtual Task RaiseAllPropertiesChanged() => RaisePropertyChanged(new PropertyChangedEventArgs(string.Empty));

        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
            {
                return false;
            }

            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        protected virtual bool SetProperty<T>(ref T storage, T value, Action afterAction, [CallerMemberName] string propertyName = null)
        {
            if (!SetProperty(ref storage, value, propertyName))
            {
                return false;
            }

            afterAction?.Invoke();
            return true;
        }

        protected virtual bool SetProperty<T>(ref T storage, T value, Action<bool> afterAction, [CallerMemberName] string propertyName = null)
        {
            var changed = SetProperty(ref storage, value, propertyName);
            afterAction?.Invoke(changed);
            return changed;
        }
    }

    public interface IMvxBundle
    {
        IDictionary<string, string> Data { get; }
    }

    public class MvxBundle : IMvxBundle
    {
        public MvxBundle() : this(new Dictionary<string, string>()) { }

        public MvxBundle(IDictionary<string, string> data)
        {
            Data = data ?? new Dictionary<string, string>();
        }

        public IDictionary<string, string> Data { get; }
    }

    /// <summary>
    /// Wraps a started task and observes its outcome, so a failed Initialize doesn't go unobserved.
    /// </summary>
    public sealed class MvxNotifyTask
    {
        private MvxNotifyTask(Task task)
        {
            Task = task;
            _ = Watch(task);
        }

        public Task Task { get; }

        /// <summary>
        /// Any fault is swallowed here with no report, unlike MvvmCross's MvxNotifyTask, which
        /// hands it to an optional exception callback and raises change notifications for its
        /// status properties.
        /// </summary>
        private static async Task Watch(Task task)
        {
            try
            {
                await task.ConfigureAwait(false);
            }
            catch (Exception)
            {
            }
        }

        public static MvxNotifyTask Create(Func<Task> task)
        {
            Task started;
            try
            {
                started = task();
            }
            catch (Exception ex)
            {
                started = Task.FromException(ex);
            }

            return new MvxNotifyTask(started);
        }
    }

    public interface IMvxViewModel
    {
        void ViewCreated();
        void ViewAppearing();
        void ViewAppeared();
        void ViewDisappearing();
        void ViewDisappeared();
        void ViewDestroy(bool viewFinishing = true);
        void Start();
        void Prepare();
        Task Initialize();
        MvxNotifyTask InitializeTask { get; set; }
    }

    public interface IMvxViewModel<in TParameter> : IMvxViewModel
    {
        void Prepare(TParameter parameter);
    }

    public interface IMvxViewModelResult<TResult> : IMvxViewModel
    {
        TaskCompletionSource<object> CloseCompletionSource { get; set; }
    }

    public interface IMvxViewModel<in TParameter, TResult> : IMvxViewModel<TParameter>, IMvxViewModelResult<TResult>
    {
    }

    public abstract class MvxViewModel : MvxNotifyPropertyChanged, IMvxViewModel
    {
        public virtual void ViewCreated() { }
        public virtual void ViewAppearing() { }
        public virtual void ViewAppeared() { }
        public virtual void ViewDisappearing() { }
        public virtual void ViewDisappeared() { }
        public virtual void ViewDestroy(bool viewFinishing = true) { }

        public virtual void Start() { }

        public virtual void Prepare() { }
        public virtual Task Initialize() => Task.CompletedTask;
        public MvxNotifyTask InitializeTask { get; set; }
    }

    public abstract class MvxViewModel<TParameter> : MvxViewModel, IMvxViewModel<TParameter>
    {
        public abstract void Prepare(TParameter parameter);
    }

    public abstract class MvxViewModelResult<TResult> : MvxViewModel, IMvxViewModelResult<TResult>
    {
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            if (viewFinishing && CloseCompletionSource != null && !CloseCompletionSource.Task.IsCompleted)
            {
                CloseCompletionSource.TrySetCanceled();
            }

            base.ViewDestroy(viewFinishing);
        }
    }

    public abstract class MvxViewModel<TParameter, TResult> : MvxViewModelResult<TResult>, IMvxViewModel<TParameter, TResult>
    {
        public abstract void Prepare(TParameter parameter);
    }

    public class MvxViewModelRequest
    {
        public MvxViewModelRequest(Type viewModelType)
        {
            ViewModelType = viewModelType;
        }

        public static MvxViewModelRequest GetDefaultRequest(Type viewModelType) => new(viewModelType);

        public Type ViewModelType { get; set; }
        public IDictionary<string, string> PresentationValues { get; set; }
    }

    public class MvxViewModelInstanceRequest : MvxViewModelRequest
    {
        public MvxViewModelInstanceRequest(IMvxViewModel viewModelInstance) : base(viewModelInstance.GetType())
        {
            ViewModelInstance = viewModelInstance;
        }

        public IMvxViewModel ViewModelInstance { get; set; }
    }

    public interface IMvxApplication
    {
        void Initialize();
        Task Startup();
    }

    public class MvxApplication : IMvxApplication
    {
        public virtual void Initialize() { }

        public virtual Task Startup() => Task.CompletedTask;

        protected IEnumerable<Type> CreatableTypes() => GetType().Assembly.CreatableTypes();

        protected void RegisterCustomAppStart<TMvxAppStart>() where TMvxAppStart : class, IMvxAppStart
            => Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IMvxAppStart, TMvxAppStart>();
    }

    public interface IMvxAppStart
    {
        void Start(object hint = null);
        Task StartAsync(object hint = null);
        bool IsStarted { get; }
    }

    public abstract class MvxAppStart : IMvxAppStart
    {
        private int _startHasCommenced;

        protected MvxAppStart(IMvxApplication application, IMvxNavigationService navigationService)
        {
            Application = application;
            NavigationService = navigationService;
        }

        protected IMvxApplication Application { get; }
        protected IMvxNavigationService NavigationService { get; }

        public virtual bool IsStarted => _startHasCommenced != 0;

        public void Start(object hint = null) => StartAsync(hint).GetAwaiter().GetResult();

        public async Task StartAsync(object hint = null)
        {
            if (Interlocked.CompareExchange(ref _startHasCommenced, 1, 0) == 1)
            {
                return;
            }

            var applicationHint = await ApplicationStartup(hint).ConfigureAwait(false);
            await NavigateToFirstViewModel(applicationHint).ConfigureAwait(false);
        }

        protected abstract Task NavigateToFirstViewModel(object hint = null);

        protected virtual async Task<object> ApplicationStartup(object hint = null)
        {
            await Application.Startup().ConfigureAwait(false);
            return hint;
        }
    }
}

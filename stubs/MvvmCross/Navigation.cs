// Stand-in for MvvmCross.Navigation and the view presenter it hands requests to. The navigation
// service builds the view model through the IoC container, runs Start, Prepare and Initialize, and asks
// the presenter to show it; closing asks the presenter to close it and completes a waiting result.
using MvvmCross.Presenters;
using MvvmCross.Presenters.Hints;
using MvvmCross.ViewModels;

namespace MvvmCross.Presenters.Hints
{
    public class MvxPresentationHint
    {
        public MvxPresentationHint() : this(new MvxBundle()) { }
        public MvxPresentationHint(IMvxBundle body) { Body = body; }
        public IMvxBundle Body { get; }
    }

    public class MvxClosePresentationHint : MvxPresentationHint
    {
        public MvxClosePresentationHint(IMvxViewModel viewModelToClose) { ViewModelToClose = viewModelToClose; }
        public IMvxViewModel ViewModelToClose { get; }
    }

    /// <summary>Asks the presenter to go back to the first view of its stack.</summary>
    public class MvxPopToRootPresentationHint : MvxPresentationHint
    {
    }
}

namespace MvvmCross.Presenters.Attributes
{
    /// <summary>How a view is shown; a platform presenter reads the view's attribute of this kind.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public abstract class MvxBasePresentationAttribute : Attribute
    {
        public Type ViewType { get; set; }
        public Type ViewModelType { get; set; }
    }
}

namespace MvvmCross.Presenters
{
    using MvvmCross.Presenters.Attributes;

    /// <summary>What a presenter does to show and to close a view of one presentation attribute.</summary>
    public class MvxPresentationAttributeAction
    {
        /// <summary>
        /// Only the show delegate is carried here; MvvmCross's class also has a CloseAction.
        /// </summary>
        public Func<Type, MvxBasePresentationAttribute, MvxViewModelRequest, Task<bool>> ShowAction { get; set; }
    }

    public interface IMvxViewPresenter
    {
        Task<bool> Show(MvxViewModelRequest request);
        Task<bool> ChangePresentation(MvxPresentationHint hint);
        Task<bool> Close(IMvxViewModel viewModel);
    }

    /// <summary>
    /// The presenter used where no platform presenter is registered: it keeps the stack of shown
    /// view models and calls their view lifecycle as a view would.
    /// </summary>
    public class MvxStackViewPresenter : IMvxViewPresenter
    {
        private readonly List<IMvxViewModel> _stack = new();

        public IReadOnlyList<IMvxViewModel> Stack => _stack;

        public virtual Task<bool> Show(MvxViewModelRequest request)
        {
            var viewModel = (request as MvxViewModelInstanceRequest)?.ViewModelInstance;
            if (viewModel == null)
            {
                return Task.FromResult(false);
            }

            if (request.PresentationValues != null && request.PresentationValues.ContainsKey("clearBackStack"))
            {
                while (_stack.Count > 0)
                {
                    Remove(_stack[^1]);
                }
            }

            if (_stack.Count > 0)
            {
                _stack[^1].ViewDisappearing();
                _stack[^1].ViewDisappeared();
            }

            _stack.Add(viewModel);
            viewModel.ViewCreated();
            viewModel.ViewAppearing();
            viewModel.ViewAppeared();
            return Task.FromResult(true);
        }

        public virtual Task<bool> ChangePresentation(MvxPresentationHint hint)
            => hint is MvxClosePresentationHint close ? Close(close.ViewModelToClose) : Task.FromResult(false);

        public virtual Task<bool> Close(IMvxViewModel viewModel)
        {
            if (!_stack.Contains(viewModel))
            {
                return Task.FromResult(false);
            }

            var wasTop = _stack[^1] == viewModel;
            Remove(viewModel);
            if (wasTop && _stack.Count > 0)
            {
                _stack[^1].ViewAppearing();
                _stack[^1].ViewAppeared();
            }

            return Task.FromResult(true);
        }

        private void Remove(IMvxViewModel viewModel)
        {
            _stack.Remove(viewModel);
            viewModel.ViewDisappearing();
            viewModel.ViewDisappeared();
            viewModel.ViewDestroy(true);
        }
    }
}

namespace MvvmCross.Navigation
{
    public interface IMvxNavigationService
    {
        Task<bool> Navigate(IMvxViewModel viewModel, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default);
        Task<bool> Navigate<TParameter>(IMvxViewModel<TParameter> viewModel, TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default);
        Task<bool> Navigate(Type viewModelType, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default);
        Task<bool> Navigate<TParameter>(Type viewModelType, TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default);
        Task<bool> Navigate<TViewModel>(IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default) where TViewModel : IMvxViewModel;
        Task<bool> Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default) where TViewModel : IMvxViewModel<TParameter>;
        Task<TResult> Navigate<TViewModel, TParameter, TResult>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default) where TViewModel : IMvxViewModel<TParameter, TResult>;
        Task<bool> Close(IMvxViewModel viewModel, CancellationToken cancellationToken = default);
        Task<bool> Close<TResult>(IMvxViewModelResult<TResult> viewModel, TResult result, CancellationToken cancellationToken = default);
        Task<bool> ChangePresentation(MvxPresentationHint hint, CancellationToken cancellationToken = default);
    }

    public class MvxNavigationService : IMvxNavigationService
    {
        private IMvxViewPresenter _defaultPresenter;

        protected IMvxViewPresenter Presenter
            => Mvx.IoCProvider.TryResolve<IMvxViewPresenter>(out var presenter) ? presenter : _defaultPresenter ??= new MvxStackViewPresenter();

        protected virtual IMvxViewModel CreateViewModel(Type viewModelType)
            => (IMvxViewModel)Mvx.IoCProvider.IoCConstruct(viewModelType);

        /// <summary>The calls a new view model gets before it is shown: Start, Prepare (and the parameter's), then Initialize is started.</summary>
        public static void RunLifecycle(IMvxViewModel viewModel, Action prepare = null)
        {
            viewModel.Start();
            viewModel.Prepare();
            prepare?.Invoke();
            viewModel.InitializeTask = MvxNotifyTask.Create(viewModel.Initialize);
        }

        private async Task<bool> Show(IMvxViewModel viewModel, IMvxBundle presentationBundle)
        {
            var request = new MvxViewModelInstanceRequest(viewModel) { PresentationValues = presentationBundle?.Data };
            return await Presenter.Show(request).ConfigureAwait(false);
        }

        public Task<bool> Navigate(IMvxViewModel viewModel, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
        {
            RunLifecycle(viewModel);
            return Show(viewModel, presentationBundle);
        }

        public Task<bool> Navigate<TParameter>(IMvxViewModel<TParameter> viewModel, TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
        {
            RunLifecycle(viewModel, () => viewModel.Prepare(param));
            return Show(viewModel, presentationBundle);
        }

        public Task<bool> Navigate(Type viewModelType, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            => Navigate(CreateViewModel(viewModelType), presentationBundle, cancellationToken);

        public Task<bool> Navigate<TParameter>(Type viewModelType, TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
        {
            var viewModel = CreateViewModel(viewModelType);
            if (viewModel is not IMvxViewModel<TParameter> withParameter)
            {
                throw new Exceptions.MvxException($"{viewModelType.Name} does not take a parameter of type {typeof(TParameter).Name}");
            }

            return Navigate(withParameter, param, presentationBundle, cancellationToken);
        }

        public Task<bool> Navigate<TViewModel>(IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default) where TViewModel : IMvxViewModel
            => Navigate(typeof(TViewModel), presentationBundle, cancellationToken);

        public Task<bool> Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default) where TViewModel : IMvxViewModel<TParameter>
            => Navigate((IMvxViewModel<TParameter>)CreateViewModel(typeof(TViewModel)), param, presentationBundle, cancellationToken);

        public async Task<TResult> Navigate<TViewModel, TParameter, TResult>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default) where TViewModel : IMvxViewModel<TParameter, TResult>
        {
            var viewModel = (IMvxViewModel<TParameter, TResult>)CreateViewModel(typeof(TViewModel));
            viewModel.CloseCompletionSource = new TaskCompletionSource<object>();
            await Navigate(viewModel, param, presentationBundle, cancellationToken).ConfigureAwait(false);
            var result = await viewModel.CloseCompletionSource.Task.ConfigureAwait(false);
            return result is TResult typed ? typed : default;
        }

        public Task<bool> Close(IMvxViewModel viewModel, CancellationToken cancellationToken = default)
            => Presenter.ChangePresentation(new MvxClosePresentationHint(viewModel));

        public async Task<bool> Close<TResult>(IMvxViewModelResult<TResult> viewModel, TResult result, CancellationToken cancellationToken = default)
        {
            var closeCompletionSource = viewModel.CloseCompletionSource;
            var closed = await Close((IMvxViewModel)viewModel, cancellationToken).ConfigureAwait(false);
            // The result is set even when the presenter reports the close as failed; MvvmCross
            // sets it only after a successful close and otherwise puts the completion source back
            // on the view model.
            closeCompletionSource?.TrySetResult(result);
            return closed;
        }

        public Task<bool> ChangePresentation(MvxPresentationHint hint, CancellationToken cancellationToken = default)
            => Presenter.ChangePresentation(hint);
    }
}

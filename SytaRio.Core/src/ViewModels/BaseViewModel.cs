using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using Microsoft.Extensions.Logging;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using SytaRio.Core.Extensions;
using SytaRio.Core.Services;
using SytaRio.Core.Services.Contracts;

namespace SytaRio.Core.ViewModels
{
	/// <summary>
	/// Shared base that resolves the dialog, messenger, analytics and app-state services from the
	/// Mvx container in its constructor.
	/// </summary>
	public class BaseViewModel : MvxViewModel, IMvxViewModel<object>, IActiveViewModel
	{
		/// <summary>
		/// The last navigation parameter of each view model type, kept until ClearAllStates.
		/// </summary>
		private static readonly ConcurrentDictionary<Type, object> States = new();

		private object _parameter;
		private ILogger _logger;
		private readonly IDialogService _dialogService;
		private readonly IAnalyticsService _analyticsService;
		private readonly IAppStateService<Common.AppState> _appStateService;

		private IMvxMessenger _messengerService;

		/// <summary>
		/// These services must be registered before any view model is built, because resolving
		/// happens here.
		/// </summary>
		public BaseViewModel()
		{
			_dialogService = Mvx.IoCProvider.Resolve<IDialogService>();
			_messengerService = Mvx.IoCProvider.Resolve<IMvxMessenger>();
			_analyticsService = Mvx.IoCProvider.Resolve<IAnalyticsService>();
            _appStateService = Mvx.IoCProvider.Resolve<IAppStateService<Common.AppState>>();

			NavigateBack = new MvxAsyncCommand(async () => await NavigationService.Close(this));
			CloseCommand = new MvxAsyncCommand(async () => await NavigationService.Close(this));
			ShowBarcode = new MvxAsyncCommand(async () => await NavigationService.Navigate<BarcodeViewModel>());
		}

		protected IMvxNavigationService NavigationService => Mvx.IoCProvider.Resolve<IMvxNavigationService>();

		protected ILogger Logger => _logger ??= Mvx.IoCProvider.Resolve<ILoggerFactory>().CreateLogger(GetType());

		protected ISettingsService<AppSettings> SettingsService => Mvx.IoCProvider.Resolve<ISettingsService<AppSettings>>();

		protected IFirebaseService FirebaseService => Mvx.IoCProvider.Resolve<IFirebaseService>();

		public ILoginService LoginService => Mvx.IoCProvider.Resolve<ILoginService>();

		public ITipService TipService => Mvx.IoCProvider.Resolve<ITipService>();

		protected IBindableDataService DataService => Mvx.IoCProvider.Resolve<IBindableDataService>();

		public IDialogService DialogService
		{
			get { return _dialogService; }
		}

		protected IMvxMessenger MessengerService
		{
			get { return _messengerService; }
		}

        protected IAppStateService<Common.AppState> AppStateService
		{
			get { return _appStateService; }
		}

		/// <summary>
		/// The fare screens (barcode button) are shown only in the fare build.
		/// </summary>
		public bool IsFare => Common.Constants.Environments.IsFare;

		#region Commands

        public IMvxAsyncCommand NavigateBack { get; set; } 

		public IMvxAsyncCommand CloseCommand { get; set; }

		public IMvxAsyncCommand ShowBarcode { get; }

		#endregion

		public virtual void Activate()
		{
		}

		public virtual void Deactivate()
		{
		}
		
		/// <summary>
		/// Every page view is reported under the runtime class name, so renaming a view model
		/// changes its analytics name.
		/// </summary>
		public override void Start()
		{
			base.Start();

			_analyticsService.TrackPageView(GetType().Name);
		}

		/// <summary>
		/// The tips of this screen are shown each time it appears; showing them does not hold up the view.
		/// </summary>
		public override void ViewAppeared()
		{
			base.ViewAppeared();
			_ = TipService.ShowTips(GetType());
		}

		public virtual void Prepare(object parameter)
		{
			_parameter = parameter;
			if (parameter != null)
			{
				States[GetType()] = parameter;
			}
		}

		/// <summary>
		/// The parameter this view model was shown with; a view model built again without one gets the
		/// last parameter saved for its type.
		/// </summary>
		protected T GetParameter<T>()
		{
			var parameter = _parameter ?? States.GetValueOrDefault(GetType());
			return parameter is T typed ? typed : default;
		}

		public static void ClearAllStates() => States.Clear();

		protected Task ShowViewModel<T>(object param = null) where T : IMvxViewModel
			=> param == null ? NavigationService.Navigate<T>() : NavigationService.Navigate<object>(typeof(T), param);

		protected Task ShowViewModelWithoutAnimation<T>(object param = null) where T : MvxViewModel
			=> NavigationService.NavigateWithoutAnimation<T>(param);

		/// <summary>
		/// Sets the value and raises the change even when it is the same, so bindings read it again.
		/// </summary>
		protected void PushProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
		{
			storage = value;
			RaisePropertyChanged(propertyName);
		}

	}
}

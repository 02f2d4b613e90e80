using System.Windows.Input;
using Cirrious.CrossCore;
using Cirrious.CrossCore.IoC;
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.MvvmCross.ViewModels;
using ALVETRA.Xamarin.Core.Services.Interfaces;

namespace SytaRio.Core.ViewModels
{
	/// <summary>
	/// Shared base that resolves the dialog, messenger, analytics and app-state services from the
	/// Mvx container in its constructor.
	/// </summary>
	public class BaseViewModel : MvxViewModel, IActiveViewModel
	{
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
			_dialogService = Mvx.Resolve<IDialogService>();
			_messengerService = Mvx.Resolve<IMvxMessenger>();
			_analyticsService = Mvx.Resolve<IAnalyticsService>();
            _appStateService = Mvx.Resolve<IAppStateService<Common.AppState>>();

			NavigateBack = new MvxCommand(() => Close(this));
		}

		protected IDialogService DialogService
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

		#region Commands

        public ICommand NavigateBack { get; set; } 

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

	}
}

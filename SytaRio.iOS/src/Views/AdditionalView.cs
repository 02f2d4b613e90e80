/*
 * Builds the app's additional menu screen: a tab bar along with a table of static menu rows
 * grouped into three sections. ViewDidLoad sets up the tab bar icons, builds the row layout and
 * hands it to a TableLayoutSource, then subscribes to nearby-route updates that set the badge on
 * the fourth tab. Tab taps are turned into view-model commands, and menu row taps call MenuHelper.
 * Leaving the screen drops the subscription and marks the table for a reload. Coming back
 * subscribes again and reloads the table once.
 */
using System;
using System.Collections.Generic;
using ALVETRA.Xamarin.iOS;
using MvvmCross.Platforms.Ios.Views;
using Foundation;
using UIKit;
using MvvmCross.Plugin.Messenger;
using SytaRio.Core;
using SytaRio.Core.ViewModels;
using MvvmCross.Binding.BindingContext;

namespace SytaRio.iOS.Views
{
	[MvxFromStoryboard]
	[Register("AdditionalView")]
	public class AdditionalView : BaseView<AdditionalViewModel>
	{
		/// <summary>
		/// Holds the live messenger subscription, or null when there is none; the subscribe and
		/// unsubscribe helpers use it to tell which state they are in.
		/// </summary>
		private MvxSubscriptionToken _routesNearbyUpdatedToken;

		/// <summary>
		/// Set when the view disappears and cleared on the next appearance, so the table reloads
		/// once per return to this screen rather than on every appearance.
		/// </summary>
		private bool _reloadOnOpen;		

		public AdditionalView(IntPtr handle) : base(handle)
		{
		}

		[Outlet]
		private UITabBar TabBar { get; set; }

		[Outlet]
		private UITableView TableView { get; set; }

		public override void ViewDidLoad()
		{
			base.ViewDidLoad();
			ConfigureViews();
			ConfigureTableViews();
			SubscribeToMessages();
		}

		public override void ViewWillAppear(bool animated)
		{
			base.ViewWillAppear(animated);
			// ViewDidLoad has already subscribed on the first appearance; the null check in
			// SubscribeToMessages stops that from becoming a second subscription, so this only
			// takes effect after ViewWillDisappear cleared the token.
			SubscribeToMessages();
			if (_reloadOnOpen) // make sure that menu is reloaded each time it is modified or opened
			{
				_reloadOnOpen = false;
				TableView.ReloadData();
			}
		}

		public override void ViewWillDisappear(bool animated)
		{
			// Unsubscribing here means badge updates sent while another page is on top are missed
			// until the view appears again, when SubscribeToMessages is called from
			// ViewWillAppear.
			_reloadOnOpen = true;
			UnSubscribeToMessages();
			base.ViewWillDisappear(animated);
		}

		private void SubscribeToMessages()
		{
			// Guards against double subscription, which would otherwise run the badge handler
			// twice for each message.
			if (_routesNearbyUpdatedToken == null)
				_routesNearbyUpdatedToken = MessengerService.Subscribe<RoutesNearbyUpdatedMessage>(OnRoutesNearbyUpdatedMessage);
		}

		private void OnRoutesNearbyUpdatedMessage(RoutesNearbyUpdatedMessage message)
		{
			// The message may arrive off the main thread, and tab bar items are UIKit objects, so
			// the badge change is sent to the main thread.
			BeginInvokeOnMainThread(() =>
			{
				var item = TabBar.Items[3];
				// A count of 0 clears the badge text to an empty string; any other count is shown
				// as its number, so 5 gives "5".
				item.BadgeValue = message.RoutesCount == 0 ? string.Empty : message.RoutesCount.ToString();
			});
		}

		private void UnSubscribeToMessages()
		{
			if (_routesNearbyUpdatedToken != null)
			{
				MessengerService.Unsubscribe<RoutesNearbyUpdatedMessage>(_routesNearbyUpdatedToken);
				// Cleared so a later SubscribeToMessages call sees no subscription and creates a
				// new one.
				_routesNearbyUpdatedToken = null;
			}	
		}
		
		private void ConfigureViews()
		{
			// Hide the back button
			NavigationItem.SetHidesBackButton(true, true);
			
			this.AddLogo();

			// The storyboard tab bar must have at least four items, since indexes 0 through 3 are
			// used below. The first item is selected before the handler is attached, so this
			// selection can't reach TabBar_ItemSelected.
			TabBar.SelectedItem = TabBar.Items[0];
			TabBar.ItemSelected += TabBar_ItemSelected;

			TabBar.Items[0].Image = UIImage.FromBundle("toolbar/menu.png");
			TabBar.Items[1].Image = UIImage.FromBundle("toolbar/stops.png");
			TabBar.Items[2].Image = UIImage.FromBundle("toolbar/map.png");
			TabBar.Items[3].Image = UIImage.FromBundle("toolbar/bus.png");
			// Sets a starting badge from the view model before any update message arrives; later
			// messages overwrite it.
			TabBar.Items[3].BadgeValue = TypedViewModel.RoutesCount;
		}
		
		private void ConfigureTableViews()
		{
			var tableLayout = DefineTableLayout();
			TableView.Source = new TableLayoutSource(TableView, TypedViewModel, tableLayout);
			// Automatic row height with an estimate lets each menu cell size itself to its
			// content.
			TableView.RowHeight = UITableView.AutomaticDimension;
			TableView.EstimatedRowHeight = 60;
			TableView.HideFooter();
			TableView.ReloadData();
		}

		private void TabBar_ItemSelected(object sender, UITabBarItemEventArgs e)
		{
			// Each tab's Tag must hold a ToolbarMenuTags value for this cast to pick a case.
			var menuItem = (ToolbarMenuTags)e.Item.Tag;
			
			switch (menuItem)
			{
				// Each case checks CanExecute first, so a command that can't run is skipped
				// without error.
				case ToolbarMenuTags.RecentStopsPage:
					// Navigate to Recent stops page
					if (TypedViewModel.OpenRecentStopsPageCommand.CanExecute())
						TypedViewModel.OpenRecentStopsPageCommand.Execute();
					break;
				case ToolbarMenuTags.MyPage:
					// Navigate Back to My Page
					if (TypedViewModel.NavigateBack.CanExecute(null))
						TypedViewModel.NavigateBack.Execute(null);
					break;
				case ToolbarMenuTags.NearbyArrivalsPage:
					// Navigate to Nearby Arrivals page
					if (TypedViewModel.OpenNearbyArrivalsPageCommand.CanExecute())
						TypedViewModel.OpenNearbyArrivalsPageCommand.Execute();
					break;
				// Tags not listed above, such as the tab for this screen, do nothing.
				default:
					break;
			}
		}
		
		private TableLayout DefineTableLayout()
		{
			// ExtendLastFooter is false so no extra footer follows the last section.
			var layout = new TableLayout
						 {
							 Sections = new List<TableSection>(),
							 ExtendLastFooter = false
						 };

			// Each row binds the cell's Title to a fixed string while its Item is the view model,
			// and uses the shared "MenuCell" key. Some row actions await the task MenuHelper
			// returns, and the rest call it directly. The three sections hold 7, 3 and 4 rows, 14
			// in all, in the order shown.
			var section = new TableSection
						  {
							  Header = "Rider Resources",
							  Type = TableSection.TableSectionType.Static,
							  AllowDeleteAction = false,			
							  Items = new List<TableItem>
									  {
										  new TableItem
										  {
											  // The three action parameters are ignored; every row
											  // acts the same way whatever cell or data item was
											  // tapped.
											  Item = TypedViewModel, CellKey = "MenuCell", Bindings = new[] { "Title 'Nearby Arrivals'" },
											  ItemAction =
												  async (a, dataItem, d) => await MenuHelper.OpenNearbyArrivalsPage()
										  },
										  new TableItem
										  {
											  Item = TypedViewModel, CellKey = "MenuCell", Bindings = new[] { "Title 'Route Schedules'" },
											  ItemAction = async (a, dataItem, d) => await MenuHelper.OpenRouteSchedulesPage()
										  },
										  new TableItem
										  {
											  Item = TypedViewModel, CellKey = "MenuCell", Bindings = new[] { "Title 'Service Alerts'" },
											  ItemAction = (a, dataItem, d) => MenuHelper.OpenServiceAlertsUrl()
										  },
										  new TableItem
										  {
											  Item = TypedViewModel, CellKey = "MenuCell", Bindings = new[] { "Title 'Mobile Fare'" },
											  ItemAction = (a, dataItem, d) => MenuHelper.OpenMobileFareUrl()
										  },
										  new TableItem
										  {
											  Item = TypedViewModel, CellKey = "MenuCell", Bindings = new[] { "Title 'Fare Card Retailers'" },
											  ItemAction = (a, dataItem, d) => MenuHelper.OpenFareCardRetailersUrl()
										  },
										  new TableItem
										  {
											  Item = TypedViewModel, CellKey = "MenuCell", Bindings = new[] { "Title 'Learn How to Ride'" },
											  ItemAction =
												  async (a, dataItem, d) => await MenuHelper.OpenLearnHowToRideWebView()
										  },
										  new TableItem
										  {
											  Item = TypedViewModel, CellKey = "MenuCell", Bindings = new[] { "Title 'Transit Partners'" },
											  ItemAction =
												  async (a, dataItem, d) => await MenuHelper.OpenTransitPartnersWebView()
										  }
									  }
						  };

			layout.Sections.Add(section);

			section = new TableSection
					  {
						  Header = "Contact Us",
						  Type = TableSection.TableSectionType.Static,
						  AllowDeleteAction = false,			
						  Items = new List<TableItem>
								  {
									  new TableItem
									  {
										  Item = TypedViewModel, CellKey = "MenuCell", Bindings = new[] { "Title 'Transit Police'" },
										  ItemAction = (a, dataItem, d) => MenuHelper.OpenPoliceUrl()
									  },
									  new TableItem
									  {
										  Item = TypedViewModel, CellKey = "MenuCell", Bindings = new[] { "Title 'Public Comments / Customer Service'" },
										  ItemAction = (a, dataItem, d) => MenuHelper.OpenCustomerServiceUrl()
									  },
									  new TableItem
									  {
										  Item = TypedViewModel, CellKey = "MenuCell", Bindings = new[] { "Title 'Feedback about this app'" },
										  ItemAction = (a, dataItem, d) => MenuHelper.SendAppFeedback()
									  }									  
								  }
					  };

			layout.Sections.Add(section);

			section = new TableSection
					  {
						  Header = "More Information",
						  Type = TableSection.TableSectionType.Static,
						  AllowDeleteAction = false,			
						  Items = new List<TableItem>
								  {
									  new TableItem
									  {
										  Item = TypedViewModel, CellKey = "MenuCell", Bindings = new[] { "Title 'Privacy Policy'" },
										  ItemAction = (a, dataItem, d) => MenuHelper.OpenPrivacyPolicyUrl()
									  },
									  new TableItem
									  {
										  Item = TypedViewModel, CellKey = "MenuCell", Bindings = new[] { "Title 'Settings'" },
										  ItemAction = async (a, dataItem, d) => await MenuHelper.OpenSettingsPage()
									  },
									  new TableItem
									  {
										  Item = TypedViewModel, CellKey = "MenuCell", Bindings = new[] { "Title 'Tutorial'" },
										  ItemAction = async (a, dataItem, d) => await MenuHelper.OpenTutorialPage()
									  },
									  new TableItem
									  {
										  Item = TypedViewModel, CellKey = "MenuCell", Bindings = new[] { "Title 'Disclaimer / About'" },
										  ItemAction = async (a, dataItem, d) => await MenuHelper.OpenAboutPage()
									  }
								  }
					  };

			layout.Sections.Add(section);

			return layout;
		}

		private void ReleaseDesignerOutlets()
		{
			if (TableView != null)
			{
				TableView.Dispose();
				TableView = null;
			}

			if (TabBar != null)
			{
				TabBar.Dispose();
				TabBar = null;
			}
		}
	}
}

/*
 * Lists recently used stops in a self-sizing table and sends a selected row to the view model's
 * map command. Unlike the next-transport screen, the table source gets the typed view model
 * directly as well as the table. The stop list and the selection command still arrive through
 * bindings, which apply only at the end of ViewDidLoad.
 */
using ALVETRA.Xamarin.iOS;
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Views;
using SytaRio.Core;
using UIKit;

namespace SytaRio.iOS.Views
{
    /// <summary>
    /// Recent Stops view.
    /// </summary>
    [MvxFromStoryboard]
    [Register("RecentStopsView")]
    public class RecentStopsView : BaseView<RecentStopsViewModel>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="handle">Handle.</param>
        public RecentStopsView(System.IntPtr handle) : base(handle)
        {
        }

        /// <summary>
        /// View did laod.
        /// </summary>
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            var tableSource = new RecentStopsTableSource(this.TableView, this.TypedViewModel);
            this.TableView.Source = tableSource;
            this.TableView.TranslatesAutoresizingMaskIntoConstraints = false;
            this.TableView.RowHeight = UITableView.AutomaticDimension;
            // RowHeight is automatic, so each row's real height comes from its cell's constraints;
            // 85 points is only the starting estimate.
            this.TableView.EstimatedRowHeight = 85;
            this.TableView.DisableButtonTapLag();

            var set = this.CreateBindingSet<RecentStopsView, RecentStopsViewModel>();
            set.Bind(tableSource).To(vm => vm.Stops).OneWay();
            set.Bind(tableSource).For(d => d.SelectionChangedCommand).To(vm => vm.ShowStopOnMap).OneWay();
            set.Apply();
        }

        [Outlet]
        private UITableView TableView { get; set; }

        /// <summary>
        /// Disposes the storyboard outlet and sets it to null, so the null check makes any repeat
        /// call harmless.
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
            if (this.TableView != null)
            {
                this.TableView.Dispose();
                this.TableView = null;
            }
        }
    }
}

/*
 * Shows the view model's directions in a table whose rows size themselves, and turns a row
 * selection into the view model's map command. ViewDidLoad builds an arrivals source and hands it
 * to the direction table source. It then binds both sources to the same Directions property, so
 * the table and the arrivals source always show the same list. None of the bindings act until the
 * set is applied at the end.
 */
using ALVETRA.Xamarin.iOS;
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Views;
using SytaRio.Core.ViewModels;
using UIKit;

namespace SytaRio.iOS.Views
{
    /// <summary>
    /// Next transport view.
    /// </summary>
    [MvxFromStoryboard]
    [Register("NextTransportView")]
    public class NextTransportView : BaseView<NextTransportViewModel>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="handle">Handle.</param>
        public NextTransportView(System.IntPtr handle) : base(handle)
        {
        }

        /// <summary>
        /// View did laod.
        /// </summary>
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // Arrival tableview
            var arrivalsSource = new NextTransportArrivalsCollectionSource();

            // Direction tableview
            var tableSource = new NextTransportTableSource(this.TableView, arrivalsSource);
            this.TableView.Source = tableSource;
            this.TableView.TranslatesAutoresizingMaskIntoConstraints = false;
            // With automatic row height, each row's height comes from its cell's constraints, and
            // 100 points is only the guess used before a row has been measured.
            this.TableView.RowHeight = UITableView.AutomaticDimension;
            this.TableView.EstimatedRowHeight = 100;
            this.TableView.DisableButtonTapLag();

            var set = this.CreateBindingSet<NextTransportView, NextTransportViewModel>();
            set.Bind(tableSource).To(vm => vm.Directions).OneWay();
            set.Bind(tableSource).For(d => d.SelectionChangedCommand).To(vm => vm.ShowDirectionOnMap).OneWay();

            // Arrival tableview
            set.Bind(arrivalsSource).For(r => r.Directions).To(vm => vm.Directions).OneWay();

            set.Apply();
        }

        /// <summary>
        /// The storyboard connects this outlet. ReleaseDesignerOutlets disposes it and clears the
        /// reference, so the null check makes a second call do nothing.
        /// </summary>
        [Outlet]
        private UITableView TableView { get; set; }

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

// Stand-in for MvvmCross's iOS binding (MvvmCross.Platforms.Ios.Binding.*): the default binding
// names and target bindings of UIKit views; table and collection cells whose binding context's data
// context is their item; table and collection sources over ItemsSource that make one cell per item
// (from the cell registered for their identifier), reload when the items change, and run the
// selection command with the tapped item.
using System.Collections;
using System.Windows.Input;
using Foundation;
using MvvmCross.Base;
using MvvmCross.Binding;
using MvvmCross.Binding.Binders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Binding.Extensions;
using MvvmCross.Platforms.Ios.Binding.Target;
using MvvmCross.Platforms.Ios.Binding.Views;
using UIKit;

namespace MvvmCross.Platforms.Ios.Binding
{
    /// <summary>What the iOS setup adds to the binding registries.</summary>
    public static class MvxIosBindingBuilder
    {
        public static void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            registry.RegisterCustomBindingFactory<UISwitch>(nameof(UISwitch.On), view => new MvxUISwitchOnTargetBinding(view));
        }

        /// <summary>What a binding with no target name binds: a button's tap, a label's text, a switch's state, a source's items.</summary>
        public static void FillDefaultBindingNames(IMvxBindingNameRegistry registry)
        {
            registry.AddOrOverwrite(typeof(UIButton), nameof(UIButton.TouchUpInside));
            registry.AddOrOverwrite(typeof(UIBarButtonItem), nameof(UIBarButtonItem.Clicked));
            registry.AddOrOverwrite(typeof(UILabel), nameof(UILabel.Text));
            registry.AddOrOverwrite(typeof(UITextField), nameof(UITextField.Text));
            registry.AddOrOverwrite(typeof(UISwitch), nameof(UISwitch.On));
            registry.AddOrOverwrite(typeof(MvxTableViewSource), nameof(MvxTableViewSource.ItemsSource));
            registry.AddOrOverwrite(typeof(MvxCollectionViewSource), nameof(MvxCollectionViewSource.ItemsSource));
        }
    }
}

namespace MvvmCross.Platforms.Ios.Binding.Target
{
    /// <summary>A switch's On, both ways: the switch's ValueChanged carries the user's change back.</summary>
    public class MvxUISwitchOnTargetBinding : MvxTargetBinding<UISwitch, bool>
    {
        public MvxUISwitchOnTargetBinding(UISwitch target) : base(target)
        {
        }

        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        protected override void SetValue(bool value) => Target.On = value;

        public override void SubscribeToEvents() => Target.ValueChanged += OnValueChanged;

        private void OnValueChanged(object sender, EventArgs e) => FireValueChanged(Target.On);

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing && Target != null)
                Target.ValueChanged -= OnValueChanged;
            base.Dispose(isDisposing);
        }
    }
}

namespace MvvmCross.Platforms.Ios.Binding.Views
{
    /// <summary>A table cell bound to its item: the item is its data context.</summary>
    public class MvxTableViewCell : UITableViewCell, IMvxBindingContextOwner, IMvxDataConsumer
    {
        public MvxTableViewCell(IntPtr handle) : base(handle)
        {
        }

        public IMvxBindingContext BindingContext { get; set; } = new MvxBindingContext();

        public object DataContext { get => BindingContext.DataContext; set => BindingContext.DataContext = value; }
    }

    /// <summary>A collection cell bound to its item: the item is its data context.</summary>
    public class MvxCollectionViewCell : UICollectionViewCell, IMvxBindingContextOwner, IMvxDataConsumer
    {
        public MvxCollectionViewCell(IntPtr handle) : base(handle)
        {
        }

        public IMvxBindingContext BindingContext { get; set; } = new MvxBindingContext();

        public object DataContext { get => BindingContext.DataContext; set => BindingContext.DataContext = value; }
    }

    /// <summary>A table source over ItemsSource: one row per item, whose cell's data context is the item; a tapped row runs SelectionChangedCommand with its item.</summary>
    public abstract class MvxTableViewSource : UITableViewSource
    {
        private readonly MvxItemsSourceHolder _items;

        protected MvxTableViewSource(UITableView tableView)
        {
            TableView = tableView;
            _items = new MvxItemsSourceHolder(ReloadTableData);
        }

        protected MvxTableViewSource(IntPtr handle) : base(handle)
        {
            _items = new MvxItemsSourceHolder(ReloadTableData);
        }

        protected UITableView TableView { get; }

        public ICommand SelectionChangedCommand { get; set; }

        public object SelectedItem { get; private set; }

        /// <summary>Whether a tapped row loses its highlight once its item is selected.</summary>
        public bool DeselectAutomatically { get; set; }

        public virtual IEnumerable ItemsSource
        {
            get => _items.Items;
            set => _items.Items = value;
        }

        protected virtual void ReloadTableData() => TableView?.ReloadData();

        public override nint RowsInSection(UITableView tableview, nint section) => ItemsSource.Count();

        protected virtual object GetItemAt(NSIndexPath indexPath) => _items.ItemAt(indexPath.Row);

        protected abstract UITableViewCell GetOrCreateCellFor(UITableView tableView, NSIndexPath indexPath, object item);

        public override UITableViewCell GetCell(UITableView tableView, NSIndexPath indexPath)
            => MvxItemsSourceHolder.Bound(GetOrCreateCellFor(tableView, indexPath, GetItemAt(indexPath)), GetItemAt(indexPath));

        public override void RowSelected(UITableView tableView, NSIndexPath indexPath)
        {
            SelectedItem = GetItemAt(indexPath);
            MvxItemsSourceHolder.Select(SelectionChangedCommand, SelectedItem);
            if (DeselectAutomatically)
                tableView.DeselectRow(indexPath, true);
        }
    }

    /// <summary>A table source whose cells all come from one identifier, registered with the table by cell class or nib.</summary>
    public class MvxSimpleTableViewSource : MvxTableViewSource
    {
        private readonly NSString _cellIdentifier;

        public MvxSimpleTableViewSource(IntPtr handle) : base(handle)
        {
        }

        public MvxSimpleTableViewSource(UITableView tableView, string nibName, string cellIdentifier = null, NSBundle bundle = null) : base(tableView)
        {
            _cellIdentifier = new NSString(cellIdentifier ?? nibName);
            tableView.RegisterNibForCellReuse(UINib.FromName(nibName, bundle ?? NSBundle.MainBundle), _cellIdentifier);
        }

        public MvxSimpleTableViewSource(UITableView tableView, Type cellType, string cellIdentifier = null) : base(tableView)
        {
            _cellIdentifier = new NSString(cellIdentifier ?? cellType.Name);
            tableView.RegisterClassForCellReuse(cellType, _cellIdentifier);
        }

        protected virtual NSString CellIdentifier => _cellIdentifier;

        protected override UITableViewCell GetOrCreateCellFor(UITableView tableView, NSIndexPath indexPath, object item)
            => tableView.DequeueReusableCell(CellIdentifier, indexPath);
    }

    /// <summary>A collection source over ItemsSource: one item cell per item, from the default identifier, whose data context is the item.</summary>
    public class MvxCollectionViewSource : UICollectionViewSource
    {
        private readonly MvxItemsSourceHolder _items;

        public MvxCollectionViewSource(UICollectionView collectionView)
        {
            CollectionView = collectionView;
            _items = new MvxItemsSourceHolder(ReloadData);
        }

        public MvxCollectionViewSource(UICollectionView collectionView, NSString defaultCellIdentifier) : this(collectionView)
        {
            DefaultCellIdentifier = defaultCellIdentifier;
        }

        protected UICollectionView CollectionView { get; }

        protected NSString DefaultCellIdentifier { get; }

        public ICommand SelectionChangedCommand { get; set; }

        public virtual IEnumerable ItemsSource
        {
            get => _items.Items;
            set => _items.Items = value;
        }

        protected virtual void ReloadData() => CollectionView?.ReloadData();

        public override nint GetItemsCount(UICollectionView collectionView, nint section) => ItemsSource.Count();

        protected virtual object GetItemAt(NSIndexPath indexPath) => _items.ItemAt(indexPath.Item);

        protected virtual UICollectionViewCell GetOrCreateCellFor(UICollectionView collectionView, NSIndexPath indexPath, object item)
            => (UICollectionViewCell)collectionView.DequeueReusableCell(DefaultCellIdentifier, indexPath);

        public override UICollectionViewCell GetCell(UICollectionView collectionView, NSIndexPath indexPath)
            => MvxItemsSourceHolder.Bound(GetOrCreateCellFor(collectionView, indexPath, GetItemAt(indexPath)), GetItemAt(indexPath));

        public override void ItemSelected(UICollectionView collectionView, NSIndexPath indexPath)
            => MvxItemsSourceHolder.Select(SelectionChangedCommand, GetItemAt(indexPath));
    }
}

// Stand-in for the table and collection views of UIKit (.NET for iOS): ReloadData asks the source
// for its sections, rows and cells and keeps the cells it gave (the visible ones); cells come from
// the class or nib registered for their identifier and are reused across reloads. The host or a
// test taps a row or an item (TapRow, TapItem) or edits a row (EditRow), and the source is told.
using CoreGraphics;
using Foundation;
using ObjCRuntime;

namespace UIKit
{
    public enum UITableViewStyle
    {
        Plain,
        Grouped,
        InsetGrouped,
    }

    public enum UITableViewCellSeparatorStyle
    {
        None,
        SingleLine,
        SingleLineEtched,
    }

    public enum UITableViewCellSelectionStyle
    {
        None,
        Blue,
        Gray,
        Default,
    }

    public enum UITableViewCellAccessory
    {
        None,
        DisclosureIndicator,
        DetailDisclosureButton,
        Checkmark,
        DetailButton,
    }

    public enum UITableViewCellEditingStyle
    {
        None,
        Delete,
        Insert,
    }

    public enum UITableViewScrollPosition
    {
        None,
        Top,
        Middle,
        Bottom,
    }

    /// <summary>Makes cells for a reuse identifier, from a registered class, nib or storyboard prototype, and keeps the ones let go for reuse.</summary>
    internal sealed class CellFactory<TCell> where TCell : UIView
    {
        private readonly Dictionary<string, Func<TCell>> _makers = new();
        private readonly Dictionary<string, Stack<TCell>> _reusable = new();

        public void Register(Type cellType, string identifier) => _makers[identifier] = () => (TCell)UINib.CreateObject(cellType);

        public void Register(UINib nib, string identifier) => _makers[identifier] = () => nib.Instantiate(null, null).OfType<TCell>().FirstOrDefault();

        /// <summary>Registers a prototype a storyboard declares, made by the given function.</summary>
        public void Register(Func<TCell> make, string identifier) => _makers[identifier] = make;

        public IEnumerable<string> Identifiers => _makers.Keys;

        public void Reuse(string identifier, TCell cell)
        {
            if (identifier is null)
                return;
            if (!_reusable.TryGetValue(identifier, out var cells))
                _reusable[identifier] = cells = new Stack<TCell>();
            cells.Push(cell);
        }

        /// <summary>A cell let go before, or else a new one; null when nothing is registered for the identifier.</summary>
        public TCell Make(string identifier, out bool reused)
        {
            reused = _reusable.TryGetValue(identifier, out var cells) && cells.Count > 0;
            if (reused)
                return cells.Pop();
            return _makers.TryGetValue(identifier, out var make) ? make() : null;
        }
    }

    public class UITableViewCell : UIView
    {
        public UITableViewCell()
        {
            AddSubview(ContentView);
        }

        public UITableViewCell(CGRect frame) : base(frame)
        {
            AddSubview(ContentView);
        }

        public UITableViewCell(IntPtr handle) : base(handle)
        {
            AddSubview(ContentView);
        }

        public string ReuseIdentifier { get; internal set; }

        /// <summary>The view the cell's content goes in, the cell's subview.</summary>
        public UIView ContentView { get; } = new UIView();

        public virtual UITableViewCellSelectionStyle SelectionStyle { get; set; } = UITableViewCellSelectionStyle.Default;

        public virtual UITableViewCellAccessory Accessory { get; set; }

        public virtual UIEdgeInsets SeparatorInset { get; set; }

        public virtual UIView BackgroundView { get; set; }

        public virtual UIView SelectedBackgroundView { get; set; }

        public virtual bool Selected { get; set; }

        public virtual bool Highlighted { get; set; }

        public virtual void SetSelected(bool selected, bool animated) => Selected = selected;

        public virtual void SetHighlighted(bool highlighted, bool animated) => Highlighted = highlighted;

        public virtual void PrepareForReuse()
        {
        }
    }

    /// <summary>What a table asks for its rows and is told of its rows; each answer defaults to an empty table.</summary>
    public class UITableViewSource : NSObject
    {
        public UITableViewSource()
        {
        }

        public UITableViewSource(IntPtr handle) : base(handle)
        {
        }

        public virtual nint NumberOfSections(UITableView tableView) => 1;

        public virtual nint RowsInSection(UITableView tableview, nint section) => 0;

        public virtual UITableViewCell GetCell(UITableView tableView, NSIndexPath indexPath) => null;

        public virtual void RowSelected(UITableView tableView, NSIndexPath indexPath)
        {
        }

        public virtual nfloat GetHeightForHeader(UITableView tableView, nint section) => UITableView.AutomaticDimension;

        public virtual nfloat GetHeightForFooter(UITableView tableView, nint section) => UITableView.AutomaticDimension;

        public virtual string TitleForHeader(UITableView tableView, nint section) => null;

        public virtual string TitleForFooter(UITableView tableView, nint section) => null;

        public virtual bool CanEditRow(UITableView tableView, NSIndexPath indexPath) => true;

        public virtual UITableViewCellEditingStyle EditingStyleForRow(UITableView tableView, NSIndexPath indexPath) => UITableViewCellEditingStyle.Delete;

        public virtual void CommitEditingStyle(UITableView tableView, UITableViewCellEditingStyle editingStyle, NSIndexPath indexPath)
        {
        }

        public virtual void WillDisplay(UITableView tableView, UITableViewCell cell, NSIndexPath indexPath)
        {
        }

        public virtual void CellDisplayingEnded(UITableView tableView, UITableViewCell cell, NSIndexPath indexPath)
        {
        }
    }

    public class UITableView : UIScrollView
    {
        public static readonly nfloat AutomaticDimension = -1;

        private readonly CellFactory<UITableViewCell> _cells = new();
        private readonly List<(NSIndexPath Path, UITableViewCell Cell)> _visible = new();

        public UITableView()
        {
        }

        public UITableView(CGRect frame) : base(frame)
        {
        }

        public UITableView(CGRect frame, UITableViewStyle style) : base(frame)
        {
            Style = style;
        }

        public UITableView(IntPtr handle) : base(handle)
        {
        }

        public UITableViewStyle Style { get; }

        public virtual UITableViewSource Source { get; set; }

        public virtual nfloat RowHeight { get; set; } = AutomaticDimension;

        public virtual nfloat EstimatedRowHeight { get; set; }

        public virtual UITableViewCellSeparatorStyle SeparatorStyle { get; set; } = UITableViewCellSeparatorStyle.SingleLine;

        public virtual UIEdgeInsets SeparatorInset { get; set; }

        public virtual bool AllowsSelection { get; set; } = true;

        public virtual UIView BackgroundView { get; set; }

        public virtual UIView TableFooterView { get; set; }

        public virtual bool Editing { get; set; }

        public NSIndexPath IndexPathForSelectedRow { get; private set; }

        /// <summary>The cells the source gave at the last reload, in row order.</summary>
        public UITableViewCell[] VisibleCells
        {
            get
            {
                lock (_visible)
                    return _visible.Select(v => v.Cell).ToArray();
            }
        }

        public void RegisterClassForCellReuse(Type cellType, string reuseIdentifier) => _cells.Register(cellType, reuseIdentifier);

        public void RegisterClassForCellReuse(Type cellType, NSString reuseIdentifier) => RegisterClassForCellReuse(cellType, (string)reuseIdentifier);

        public void RegisterNibForCellReuse(UINib nib, string reuseIdentifier) => _cells.Register(nib, reuseIdentifier);

        public void RegisterNibForCellReuse(UINib nib, NSString reuseIdentifier) => RegisterNibForCellReuse(nib, (string)reuseIdentifier);

        internal void RegisterPrototype(Func<UITableViewCell> make, string reuseIdentifier) => _cells.Register(make, reuseIdentifier);

        /// <summary>A cell for the identifier, reused or made; null when none is registered for it.</summary>
        public UITableViewCell DequeueReusableCell(string identifier)
        {
            var cell = _cells.Make(identifier, out var reused);
            if (cell is null)
                return null;
            cell.ReuseIdentifier = identifier;
            if (reused)
                cell.PrepareForReuse();
            return cell;
        }

        public UITableViewCell DequeueReusableCell(NSString identifier) => DequeueReusableCell((string)identifier);

        /// <summary>A cell for the identifier at the row; an identifier nothing is registered for is an error.</summary>
        public UITableViewCell DequeueReusableCell(string identifier, NSIndexPath indexPath)
            => DequeueReusableCell(identifier) ?? throw new InvalidOperationException($"unable to dequeue a cell with identifier {identifier}: nothing is registered for it");

        public UITableViewCell DequeueReusableCell(NSString identifier, NSIndexPath indexPath) => DequeueReusableCell((string)identifier, indexPath);

        /// <summary>
        /// Asks the source for every section's rows and their cells, and keeps them; the cells shown
        /// before go back for reuse. One reload at a time, as on the one main thread.
        /// </summary>
        public virtual void ReloadData()
        {
            lock (_visible)
                Reload();
        }

        private void Reload()
        {
            foreach (var (path, cell) in _visible)
            {
                Source?.CellDisplayingEnded(this, cell, path);
                cell.RemoveFromSuperview();
                _cells.Reuse(cell.ReuseIdentifier, cell);
            }
            _visible.Clear();
            if (Source is null)
                return;
            // Every row of every section gets a cell here, so VisibleCells holds all rows. UIKit
            // instead asks only for the rows on screen and makes more as the table scrolls. This
            // stub never asks the source for header or footer titles or heights, while UIKit asks
            // for them when it lays out the table.
            var sections = Source.NumberOfSections(this);
            for (nint section = 0; section < sections; section++)
            {
                var rows = Source.RowsInSection(this, section);
                for (nint row = 0; row < rows; row++)
                {
                    var path = NSIndexPath.FromRowSection(row, section);
                    var cell = Source.GetCell(this, path);
                    if (cell is null)
                        continue;
                    _visible.Add((path, cell));
                    AddSubview(cell);
                    Source.WillDisplay(this, cell, path);
                }
            }
        }

        public UITableViewCell CellAt(NSIndexPath ns) => _visible.FirstOrDefault(v => v.Path.Equals(ns)).Cell;

        /// <summary>
        /// This stub ignores the animated and scrollPosition arguments and nothing scrolls. UIKit
        /// instead scrolls the selected row to the given position unless that position is None.
        /// </summary>
        public virtual void SelectRow(NSIndexPath indexPath, bool animated, UITableViewScrollPosition scrollPosition)
        {
            IndexPathForSelectedRow = indexPath;
            CellAt(indexPath)?.SetSelected(true, animated);
        }

        public virtual void DeselectRow(NSIndexPath indexPath, bool animated)
        {
            if (indexPath is not null && indexPath.Equals(IndexPathForSelectedRow))
                IndexPathForSelectedRow = null;
            CellAt(indexPath)?.SetSelected(false, animated);
        }

        public virtual void SetEditing(bool editing, bool animated) => Editing = editing;

        /// <summary>Done by the host or a test: the row is tapped; it is selected and the source told, unless the table allows no selection.</summary>
        public void TapRow(NSIndexPath indexPath)
        {
            if (!AllowsSelection)
                return;
            SelectRow(indexPath, false, UITableViewScrollPosition.None);
            Source?.RowSelected(this, indexPath);
        }

        /// <summary>Done by the host or a test: the row is edited (say, swiped and deleted), if the source lets it be edited that way.</summary>
        public void EditRow(NSIndexPath indexPath, UITableViewCellEditingStyle editingStyle)
        {
            if (Source is null || !Source.CanEditRow(this, indexPath) || Source.EditingStyleForRow(this, indexPath) != editingStyle)
                return;
            Source.CommitEditingStyle(this, editingStyle, indexPath);
        }
    }

    /// <summary>A controller of a table that is its own source: the table asks the controller's methods.</summary>
    public class UITableViewController : UIViewController
    {
        private UITableView _tableView;

        public UITableViewController()
        {
        }

        public UITableViewController(UITableViewStyle withStyle)
        {
            Style = withStyle;
        }

        public UITableViewController(IntPtr handle) : base(handle)
        {
        }

        public UITableViewController(string nibName, NSBundle bundle) : base(nibName, bundle)
        {
        }

        public UITableViewStyle Style { get; }

        public UITableView TableView
        {
            get
            {
                if (_tableView is null)
                    _ = View;
                return _tableView;
            }
            set
            {
                _tableView = value;
                View = value;
            }
        }

        /// <summary>Makes the table (or takes the one the nib gives); unless the code gives the table another source, it asks this controller.</summary>
        public override void LoadView()
        {
            base.LoadView();
            if (IsViewLoaded)
                _tableView = View as UITableView;
            else
                TableView = new UITableView(CGRect.Empty, Style);
            if (_tableView is not null)
                _tableView.Source ??= new ControllerSource(this);
        }

        public virtual nint NumberOfSections(UITableView tableView) => 1;

        public virtual nint RowsInSection(UITableView tableView, nint section) => 0;

        public virtual UITableViewCell GetCell(UITableView tableView, NSIndexPath indexPath) => null;

        public virtual void RowSelected(UITableView tableView, NSIndexPath indexPath)
        {
        }

        public virtual string TitleForHeader(UITableView tableView, nint section) => null;

        public virtual string TitleForFooter(UITableView tableView, nint section) => null;

        public virtual nfloat GetHeightForHeader(UITableView tableView, nint section) => UITableView.AutomaticDimension;

        public virtual nfloat GetHeightForFooter(UITableView tableView, nint section) => UITableView.AutomaticDimension;

        /// <summary>
        /// Here only the first appearance reloads the table, and the selected row is kept. UIKit's
        /// table view controller, by default, clears the selection each time its view is about to
        /// appear.
        /// </summary>
        internal override void Appear(bool animated)
        {
            var first = !IsViewLoaded;
            base.Appear(animated);
            if (first)
                TableView?.ReloadData();
        }

        private sealed class ControllerSource : UITableViewSource
        {
            private readonly UITableViewController _controller;

            public ControllerSource(UITableViewController controller)
            {
                _controller = controller;
            }

            public override nint NumberOfSections(UITableView tableView) => _controller.NumberOfSections(tableView);

            public override nint RowsInSection(UITableView tableview, nint section) => _controller.RowsInSection(tableview, section);

            public override UITableViewCell GetCell(UITableView tableView, NSIndexPath indexPath) => _controller.GetCell(tableView, indexPath);

            public override void RowSelected(UITableView tableView, NSIndexPath indexPath) => _controller.RowSelected(tableView, indexPath);

            public override string TitleForHeader(UITableView tableView, nint section) => _controller.TitleForHeader(tableView, section);

            public override string TitleForFooter(UITableView tableView, nint section) => _controller.TitleForFooter(tableView, section);

            public override nfloat GetHeightForHeader(UITableView tableView, nint section) => _controller.GetHeightForHeader(tableView, section);

            public override nfloat GetHeightForFooter(UITableView tableView, nint section) => _controller.GetHeightForFooter(tableView, section);
        }
    }

    public class UICollectionReusableView : UIView
    {
        public UICollectionReusableView()
        {
        }

        public UICollectionReusableView(CGRect frame) : base(frame)
        {
        }

        public UICollectionReusableView(IntPtr handle) : base(handle)
        {
        }

        public string ReuseIdentifier { get; internal set; }

        public virtual void PrepareForReuse()
        {
        }
    }

    public class UICollectionViewCell : UICollectionReusableView
    {
        public UICollectionViewCell()
        {
            AddSubview(ContentView);
        }

        public UICollectionViewCell(CGRect frame) : base(frame)
        {
            AddSubview(ContentView);
        }

        public UICollectionViewCell(IntPtr handle) : base(handle)
        {
            AddSubview(ContentView);
        }

        /// <summary>The view the cell's content goes in, the cell's subview.</summary>
        public UIView ContentView { get; } = new UIView();

        public virtual bool Selected { get; set; }

        public virtual bool Highlighted { get; set; }
    }

    public enum UICollectionViewScrollDirection
    {
        Vertical,
        Horizontal,
    }

    public class UICollectionViewLayout : NSObject
    {
        public UICollectionView CollectionView { get; internal set; }

        /// <summary>
        /// The base layout here reports the collection's bounds size as the content size. UIKit's
        /// UICollectionViewLayout returns a zero size unless a subclass overrides it.
        /// </summary>
        public virtual CGSize CollectionViewContentSize => CollectionView?.Bounds.Size ?? CGSize.Empty;
    }

    public class UICollectionViewFlowLayout : UICollectionViewLayout
    {
        public virtual nfloat MinimumLineSpacing { get; set; } = 10;

        public virtual CGSize EstimatedItemSize { get; set; }

        public virtual UICollectionViewScrollDirection ScrollDirection { get; set; }
    }

    /// <summary>What a collection asks for its items and is told of them; each answer defaults to an empty collection.</summary>
    public class UICollectionViewSource : NSObject
    {
        public UICollectionViewSource()
        {
        }

        public UICollectionViewSource(IntPtr handle) : base(handle)
        {
        }

        public virtual nint NumberOfSections(UICollectionView collectionView) => 1;

        public virtual nint GetItemsCount(UICollectionView collectionView, nint section) => 0;

        public virtual UICollectionViewCell GetCell(UICollectionView collectionView, NSIndexPath indexPath) => null;

        public virtual UICollectionReusableView GetViewForSupplementaryElement(UICollectionView collectionView, NSString elementKind, NSIndexPath indexPath) => null;

        public virtual void ItemSelected(UICollectionView collectionView, NSIndexPath indexPath)
        {
        }

        public virtual void WillDisplayCell(UICollectionView collectionView, UICollectionViewCell cell, NSIndexPath indexPath)
        {
        }

        public virtual void CellDisplayingEnded(UICollectionView collectionView, UICollectionViewCell cell, NSIndexPath indexPath)
        {
        }
    }

    public class UICollectionView : UIScrollView
    {
        private readonly CellFactory<UICollectionReusableView> _cells = new();
        private readonly CellFactory<UICollectionReusableView> _supplementaryViews = new();
        private readonly List<(NSIndexPath Path, UICollectionViewCell Cell)> _visible = new();
        private readonly List<(string Kind, UICollectionReusableView View)> _visibleSupplementaryViews = new();
        private UICollectionViewLayout _layout;

        /// <summary>
        /// This stub keeps a null layout. UIKit throws when a collection view is made with a nil
        /// layout.
        /// </summary>
        public UICollectionView(CGRect frame, UICollectionViewLayout layout) : base(frame)
        {
            CollectionViewLayout = layout;
        }

        public UICollectionView(IntPtr handle) : base(handle)
        {
            CollectionViewLayout = new UICollectionViewFlowLayout();
        }

        public virtual UICollectionViewSource Source { get; set; }

        public virtual UICollectionViewLayout CollectionViewLayout
        {
            get => _layout;
            set
            {
                _layout = value;
                if (value is not null)
                    value.CollectionView = this;
            }
        }

        public virtual bool AllowsSelection { get; set; } = true;

        public virtual UIView BackgroundView { get; set; }

        /// <summary>The cells the source gave at the last reload, in item order.</summary>
        public UICollectionViewCell[] VisibleCells
        {
            get
            {
                lock (_visible)
                    return _visible.Select(v => v.Cell).ToArray();
            }
        }

        public void RegisterNibForCell(UINib nib, string reuseIdentifier) => _cells.Register(nib, reuseIdentifier);

        public void RegisterNibForCell(UINib nib, NSString reuseIdentifier) => RegisterNibForCell(nib, (string)reuseIdentifier);

        internal void RegisterPrototype(Func<UICollectionReusableView> make, string reuseIdentifier) => _cells.Register(make, reuseIdentifier);

        /// <summary>Registers a section header or footer a storyboard declares; the collection then asks its source for one for each section.</summary>
        internal void RegisterSupplementaryPrototype(Func<UICollectionReusableView> make, string kind, string reuseIdentifier) => _supplementaryViews.Register(make, kind + "/" + reuseIdentifier);

        /// <summary>A cell for the identifier, reused or made; an identifier nothing is registered for is an error.</summary>
        public UICollectionReusableView DequeueReusableCell(string reuseIdentifier, NSIndexPath indexPath)
            => Dequeue(_cells, reuseIdentifier, reuseIdentifier);

        public UICollectionReusableView DequeueReusableCell(NSString reuseIdentifier, NSIndexPath indexPath) => DequeueReusableCell((string)reuseIdentifier, indexPath);

        public UICollectionReusableView DequeueReusableSupplementaryView(NSString kind, string identifier, NSIndexPath indexPath)
            => Dequeue(_supplementaryViews, kind + "/" + identifier, identifier);

        public UICollectionReusableView DequeueReusableSupplementaryView(NSString kind, NSString identifier, NSIndexPath indexPath)
            => DequeueReusableSupplementaryView(kind, (string)identifier, indexPath);

        /// <summary>
        /// Asks the source for every section's supplementary views (the headers and footers the storyboard declares), items and
        /// their cells, and keeps them; the ones shown before go back for reuse. One reload at a time, as
        /// on the one main thread.
        /// </summary>
        public virtual void ReloadData()
        {
            lock (_visible)
                Reload();
        }

        private void Reload()
        {
            foreach (var (path, cell) in _visible)
            {
                Source?.CellDisplayingEnded(this, cell, path);
                cell.RemoveFromSuperview();
                _cells.Reuse(cell.ReuseIdentifier, cell);
            }
            _visible.Clear();
            foreach (var (kind, view) in _visibleSupplementaryViews)
            {
                view.RemoveFromSuperview();
                _supplementaryViews.Reuse(kind + "/" + view.ReuseIdentifier, view);
            }
            _visibleSupplementaryViews.Clear();
            if (Source is null)
                return;
            // A supplementary view is asked for each registered kind in every section, at item 0
            // of the section, whatever the layout is. In UIKit the layout decides which
            // supplementary views exist; a flow layout asks for a header or footer only when its
            // size is set. Like the table, this stub also makes a cell for every item, not only
            // the ones on screen.
            var kinds = _supplementaryViews.Identifiers.Select(key => key.Split('/')[0]).Distinct().ToList();
            var sections = Source.NumberOfSections(this);
            for (nint section = 0; section < sections; section++)
            {
                foreach (var kind in kinds)
                {
                    var view = Source.GetViewForSupplementaryElement(this, new NSString(kind), NSIndexPath.FromItemSection(0, section));
                    if (view is null)
                        continue;
                    _visibleSupplementaryViews.Add((kind, view));
                    AddSubview(view);
                }
                var items = Source.GetItemsCount(this, section);
                for (nint item = 0; item < items; item++)
                {
                    var path = NSIndexPath.FromItemSection(item, section);
                    var cell = Source.GetCell(this, path);
                    if (cell is null)
                        continue;
                    _visible.Add((path, cell));
                    AddSubview(cell);
                    Source.WillDisplayCell(this, cell, path);
                }
            }
        }

        /// <summary>Done by the host or a test: the item is tapped and the source told, unless the collection allows no selection.</summary>
        public void TapItem(NSIndexPath indexPath)
        {
            if (AllowsSelection)
                Source?.ItemSelected(this, indexPath);
        }

        private static UICollectionReusableView Dequeue(CellFactory<UICollectionReusableView> factory, string key, string identifier)
        {
            var view = factory.Make(key, out var reused) ?? throw new InvalidOperationException($"could not dequeue a view with identifier {identifier}: nothing is registered for it");
            view.ReuseIdentifier = identifier;
            if (reused)
                view.PrepareForReuse();
            return view;
        }
    }
}

// Stand-in for MvvmCross's Android binding (MvvmCross.Platforms.Android.Binding.*), its list and
// recycler views (MvvmCross.DroidX.RecyclerView) and the Visibility plugin: the binding context of
// an Android view inflates layouts in its context; list and recycler adapters make one item view
// per item from the item template, with the item as the data context of the item's binding
// context, and lay out again when the items change; a tapped item runs the item click command.
using System.Collections;
using System.Collections.Specialized;
using System.Globalization;
using System.Windows.Input;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Converters;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace MvvmCross.Platforms.Android.Binding.Target
{
    /// <summary>A target binding of an Android view.</summary>
    public abstract class MvxAndroidTargetBinding : MvxConvertingTargetBinding
    {
        protected MvxAndroidTargetBinding(object target) : base(target)
        {
        }
    }
}

namespace MvvmCross.Platforms.Android.Binding.BindingContext
{
    public interface IMvxAndroidBindingContext : IMvxBindingContext
    {
        View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToRoot);
    }

    public class MvxAndroidBindingContext : MvxBindingContext, IMvxAndroidBindingContext
    {
        private readonly Context _context;
        private readonly object _owner;

        public MvxAndroidBindingContext(Context context, object owner, object dataContext = null) : base(dataContext)
        {
            _context = context;
            _owner = owner;
        }

        private Context Context => _context ?? (_owner as AndroidX.Fragment.App.Fragment)?.Context ?? global::Android.App.Application.Context;

        /// <summary>The views of the layout, built in the owner's context.</summary>
        public virtual View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToRoot)
            => LayoutInflater.From(Context).Inflate(resourceId, viewGroup, attachToRoot);
    }

    public static class MvxAndroidBindingContextOwnerExtensions
    {
        public static View BindingInflate(this IMvxBindingContextOwner owner, int resourceId, ViewGroup viewGroup)
            => owner.BindingInflate(resourceId, viewGroup, viewGroup != null);

        public static View BindingInflate(this IMvxBindingContextOwner owner, int resourceId, ViewGroup viewGroup, bool attachToRoot)
            => ((IMvxAndroidBindingContext)owner.BindingContext).BindingInflate(resourceId, viewGroup, attachToRoot);
    }
}

namespace MvvmCross.Platforms.Android.Binding.Views
{
    /// <summary>A list adapter over ItemsSource: one view per item, from the item template, bound to the item.</summary>
    public class MvxAdapter : BaseAdapter
    {
        private IEnumerable _itemsSource;

        public MvxAdapter(Context context) : this(context, null)
        {
        }

        public MvxAdapter(Context context, IMvxAndroidBindingContext bindingContext)
        {
            Context = context;
            BindingContext = bindingContext;
        }

        public MvxAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Context Context { get; }

        public IMvxAndroidBindingContext BindingContext { get; }

        public int ItemTemplateId { get; set; }

        public virtual int ViewTypeCount => 1;

        public virtual int GetItemViewType(int position) => 0;

        public IEnumerable ItemsSource
        {
            get => _itemsSource;
            set
            {
                if (_itemsSource is INotifyCollectionChanged oldCollection)
                    oldCollection.CollectionChanged -= OnItemsSourceCollectionChanged;
                _itemsSource = value;
                if (_itemsSource is INotifyCollectionChanged newCollection)
                    newCollection.CollectionChanged += OnItemsSourceCollectionChanged;
                NotifyDataSetChanged();
            }
        }

        public override int Count => _itemsSource?.Cast<object>().Count() ?? 0;

        public object GetRawItem(int position) => _itemsSource?.Cast<object>().ElementAtOrDefault(position);

        public override View GetView(int position, View convertView, ViewGroup parent) => GetBindableView(convertView, GetRawItem(position), parent, ItemTemplateId);

        /// <summary>The item's view: the template inflated with a binding context whose data context is the item.</summary>
        protected virtual View GetBindableView(View convertView, object dataContext, ViewGroup parent, int templateId)
            => new MvxAndroidBindingContext(Context, null, dataContext).BindingInflate(templateId, parent, false);

        protected virtual void JavaFinalize()
        {
        }

        private void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => NotifyDataSetChanged();
    }

    /// <summary>A list of its adapter's items; a tapped item runs ItemClick with the item.</summary>
    public class MvxListView : ListView
    {
        public MvxListView(Context context, IAttributeSet attrs) : this(context, attrs, new MvxAdapter(context))
        {
        }

        public MvxListView(Context context, IAttributeSet attrs, MvxAdapter adapter) : base(context)
        {
            Adapter = adapter;
            base.ItemClick += (sender, e) =>
            {
                var item = Adapter?.GetRawItem(e.Position);
                if (ItemClick?.CanExecute(item) == true)
                    ItemClick.Execute(item);
            };
        }

        public new MvxAdapter Adapter
        {
            get => base.Adapter as MvxAdapter;
            set
            {
                var itemsSource = Adapter?.ItemsSource;
                base.Adapter = value;
                if (value != null && value.ItemsSource == null)
                    value.ItemsSource = itemsSource;
            }
        }

        public IEnumerable ItemsSource
        {
            get => Adapter?.ItemsSource;
            set => Adapter.ItemsSource = value;
        }

        public int ItemTemplateId
        {
            get => Adapter?.ItemTemplateId ?? 0;
            set => Adapter.ItemTemplateId = value;
        }

        public new ICommand ItemClick { get; set; }
    }
}

namespace MvvmCross.DroidX.RecyclerView
{
    using AndroidX.RecyclerView.Widget;

    public interface IMvxRecyclerAdapter
    {
        IEnumerable ItemsSource { get; set; }

        int ItemTemplateId { get; set; }

        object GetItem(int position);

        ICommand ItemClick { get; set; }

        ICommand ItemLongClick { get; set; }
    }

    /// <summary>The view holder of one item: its view and the binding context whose data context is the item.</summary>
    public class MvxRecyclerViewHolder : RecyclerView.ViewHolder, IMvxBindingContextOwner
    {
        public MvxRecyclerViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView)
        {
            BindingContext = context;
        }

        public IMvxBindingContext BindingContext { get; set; }

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }
    }

    /// <summary>A recycler adapter over ItemsSource: a holder per item from the item template; a tap runs ItemClick with the item.</summary>
    public class MvxRecyclerAdapter : RecyclerView.Adapter, IMvxRecyclerAdapter
    {
        private IEnumerable _itemsSource;

        public MvxRecyclerAdapter() : this(null)
        {
        }

        public MvxRecyclerAdapter(IMvxAndroidBindingContext bindingContext)
        {
            BindingContext = bindingContext;
        }

        public IMvxAndroidBindingContext BindingContext { get; }

        public int ItemTemplateId { get; set; }

        public ICommand ItemClick { get; set; }

        public ICommand ItemLongClick { get; set; }

        public IEnumerable ItemsSource
        {
            get => _itemsSource;
            set
            {
                if (_itemsSource is INotifyCollectionChanged oldCollection)
                    oldCollection.CollectionChanged -= OnItemsSourceCollectionChanged;
                _itemsSource = value;
                if (_itemsSource is INotifyCollectionChanged newCollection)
                    newCollection.CollectionChanged += OnItemsSourceCollectionChanged;
                NotifyDataSetChanged();
            }
        }

        public override int ItemCount => _itemsSource?.Cast<object>().Count() ?? 0;

        public object GetItem(int position) => _itemsSource?.Cast<object>().ElementAtOrDefault(position);

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemBindingContext = new MvxAndroidBindingContext(parent.Context, null);
            var holder = new MvxRecyclerViewHolder(InflateViewForHolder(parent, viewType, itemBindingContext), itemBindingContext);
            holder.ItemView.Click += (sender, e) =>
            {
                if (ItemClick?.CanExecute(holder.DataContext) == true)
                    ItemClick.Execute(holder.DataContext);
            };
            return holder;
        }

        protected virtual View InflateViewForHolder(ViewGroup parent, int viewType, IMvxAndroidBindingContext bindingContext)
            => bindingContext.BindingInflate(ItemTemplateId, parent, false);

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position) => ((MvxRecyclerViewHolder)holder).DataContext = GetItem(position);

        private void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => NotifyDataSetChanged();
    }

    /// <summary>A recycler view of an MvxRecyclerAdapter; ItemsSource, ItemTemplateId and the item commands are its adapter's.</summary>
    public class MvxRecyclerView : RecyclerView
    {
        public MvxRecyclerView(Context context, IAttributeSet attrs) : base(context)
        {
            SetAdapter(new MvxRecyclerAdapter());
            SetLayoutManager(new LinearLayoutManager(context));
        }

        public IMvxRecyclerAdapter Adapter
        {
            get => GetAdapter() as IMvxRecyclerAdapter;
            set
            {
                var itemsSource = Adapter?.ItemsSource;
                SetAdapter((RecyclerView.Adapter)value);
                if (value != null && value.ItemsSource == null && itemsSource != null)
                    value.ItemsSource = itemsSource;
            }
        }

        public IEnumerable ItemsSource
        {
            get => Adapter?.ItemsSource;
            set => Adapter.ItemsSource = value;
        }

        public int ItemTemplateId
        {
            get => Adapter?.ItemTemplateId ?? 0;
            set => Adapter.ItemTemplateId = value;
        }

        public ICommand ItemClick
        {
            get => Adapter?.ItemClick;
            set => Adapter.ItemClick = value;
        }

        public ICommand ItemLongClick
        {
            get => Adapter?.ItemLongClick;
            set => Adapter.ItemLongClick = value;
        }
    }
}

namespace MvvmCross.Plugin.Visibility
{
    /// <summary>True, non-zero or a non-empty value shows the view; anything else takes it out of the layout.</summary>
    public class VisibilityValueConverter : MvxValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => IsVisible(value) ? ViewStates.Visible : ViewStates.Gone;

        protected static bool IsVisible(object value) => value switch
        {
            null => false,
            bool b => b,
            int i => i != 0,
            string s => s.Length > 0,
            IEnumerable e => e.Cast<object>().Any(),
            _ => true,
        };
    }

    public class InvertedVisibilityValueConverter : VisibilityValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => IsVisible(value) ? ViewStates.Gone : ViewStates.Visible;
    }
}

namespace MvvmCross.Plugin.Visibility.Platforms.Android
{
    /// <summary>The Visibility plugin: its converters are the setup's, found in this assembly.</summary>
    [MvxPlugin]
    public class Plugin : IMvxPlugin
    {
        public void Load()
        {
        }
    }
}

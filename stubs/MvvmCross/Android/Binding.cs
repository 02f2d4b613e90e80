// Stand-in for MvvmCross's Android binding (MvvmCross.Platforms.Android.Binding.*), its list and
// recycler views (MvvmCross.DroidX.RecyclerView) and the Visibility plugin: the binding context of
// an Android view inflates layouts in its context, making each view by the view classes the setup
// names, and binds each view's local:MvxBind text against its data context; the target bindings
// of clicks (the view is enabled while the command can run), texts (two-way for edit fields) and
// checked states (two-way); list, linear and recycler views make one item view per item from their
// item template (local:MvxItemTemplate), with the item as the data context of the item's binding
// context, and lay out again when the items change; a tapped item runs the item click command.
using System.Collections;
using System.Globalization;
using System.Windows.Input;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Extensions;
using MvvmCross.Binding.Bindings;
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

    /// <summary>A tap on the view runs the command; the view is enabled while the command can run.</summary>
    public class MvxViewClickBinding : MvxAndroidTargetBinding
    {
        private ICommand _command;

        public MvxViewClickBinding(View view) : base(view)
        {
            view.Click += OnClick;
        }

        public override Type TargetValueType => typeof(ICommand);

        protected override void SetValueImpl(object target, object value)
        {
            if (_command != null)
                _command.CanExecuteChanged -= OnCanExecuteChanged;
            _command = value as ICommand;
            if (_command != null)
                _command.CanExecuteChanged += OnCanExecuteChanged;
            OnCanExecuteChanged(this, EventArgs.Empty);
        }

        private void OnClick(object sender, EventArgs e)
        {
            if (_command?.CanExecute(null) == true)
                _command.Execute(null);
        }

        private void OnCanExecuteChanged(object sender, EventArgs e)
        {
            if (Target is View view)
                view.Enabled = _command?.CanExecute(null) == true;
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing && Target is View view)
            {
                view.Click -= OnClick;
                if (_command != null)
                    _command.CanExecuteChanged -= OnCanExecuteChanged;
            }
            base.Dispose(isDisposing);
        }
    }

    /// <summary>The text of a text view; what is typed into an edit field goes back to the source.</summary>
    public class MvxTextViewTextTargetBinding : MvxAndroidTargetBinding
    {
        public MvxTextViewTextTargetBinding(TextView view) : base(view)
        {
        }

        public override Type TargetValueType => typeof(string);

        public override MvvmCross.Binding.MvxBindingMode DefaultMode => Target is EditText ? MvvmCross.Binding.MvxBindingMode.TwoWay : MvvmCross.Binding.MvxBindingMode.OneWay;

        public override void SubscribeToEvents() => ((TextView)Target).TextChanged += OnTextChanged;

        protected override void SetValueImpl(object target, object value) => ((TextView)target).Text = (string)value;

        private void OnTextChanged(object sender, global::Android.Text.TextChangedEventArgs e) => FireValueChanged(((TextView)sender).Text);

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing && Target is TextView view)
                view.TextChanged -= OnTextChanged;
            base.Dispose(isDisposing);
        }
    }

    /// <summary>The checked state of a compound button, both ways.</summary>
    public class MvxCompoundButtonCheckedTargetBinding : MvxAndroidTargetBinding
    {
        public MvxCompoundButtonCheckedTargetBinding(CompoundButton view) : base(view)
        {
        }

        public override Type TargetValueType => typeof(bool);

        public override MvvmCross.Binding.MvxBindingMode DefaultMode => MvvmCross.Binding.MvxBindingMode.TwoWay;

        public override void SubscribeToEvents() => ((CompoundButton)Target).CheckedChange += OnCheckedChange;

        protected override void SetValueImpl(object target, object value) => ((CompoundButton)target).Checked = (bool)value;

        private void OnCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e) => FireValueChanged(e.IsChecked);

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing && Target is CompoundButton view)
                view.CheckedChange -= OnCheckedChange;
            base.Dispose(isDisposing);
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

        /// <summary>The views of the layout, built in the owner's context, each bound by its local:MvxBind text.</summary>
        public virtual View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToRoot)
        {
            var factory = new MvxBindingViewFactory();
            var inflater = LayoutInflater.From(Context);
            inflater.Factory = factory;
            var view = inflater.Inflate(resourceId, viewGroup, attachToRoot);
            foreach (var (target, bindingText) in factory.Bindings)
            {
                foreach (var binding in new MvxFromTextBinder().Bind(DataContext, target, bindingText))
                    RegisterBinding(target, binding);
            }
            return view;
        }
    }

    /// <summary>Makes the views of a layout by the view classes the setup names, and keeps their binding texts.</summary>
    public class MvxBindingViewFactory : Java.Lang.Object, LayoutInflater.IFactory
    {
        public const string ResAuto = "http://schemas.android.com/apk/res-auto";

        public List<(View View, string BindingText)> Bindings { get; } = new();

        public View OnCreateView(string name, Context context, IAttributeSet attrs)
        {
            var type = Mvx.IoCProvider.TryResolve<IMvxViewTypeResolver>(out var resolver) ? resolver.Resolve(name) : null;
            var view = LayoutInflater.CreateView(type?.FullName ?? name, context, attrs);
            if (attrs.GetAttributeValue(ResAuto, "MvxBind") is { } bindingText)
                Bindings.Add((view, bindingText));
            return view;
        }

        /// <summary>The layout id of a view's local:MvxItemTemplate (@layout/name), or 0.</summary>
        public static int ReadItemTemplateId(IAttributeSet attrs) => global::Android.Content.Res.ApkAssets.IdOf(attrs?.GetAttributeValue(ResAuto, "MvxItemTemplate"));
    }

    public interface IMvxViewTypeResolver
    {
        Type Resolve(string tagName);
    }

    /// <summary>
    /// The view class a layout names, among the view assemblies: a short name is one of the Mvx
    /// views, an abbreviated namespace ("Mvx.", "controls.") is written out; names match in any case.
    /// </summary>
    public class MvxViewTypeResolver : IMvxViewTypeResolver
    {
        private readonly Dictionary<string, Type> _types;
        private readonly IDictionary<string, string> _abbreviations;

        public MvxViewTypeResolver(IEnumerable<System.Reflection.Assembly> viewAssemblies, IDictionary<string, string> abbreviations)
        {
            _types = viewAssemblies.Distinct().SelectMany(a => a.GetTypes()).Where(t => typeof(View).IsAssignableFrom(t) && !t.IsAbstract && t.FullName != null)
                .GroupBy(t => t.FullName.ToLowerInvariant()).ToDictionary(g => g.Key, g => g.First());
            _abbreviations = abbreviations;
        }

        public Type Resolve(string tagName)
        {
            var dot = tagName.IndexOf('.');
            var fullName = dot < 0 ? "MvvmCross.Platforms.Android.Binding.Views." + tagName
                : _abbreviations.TryGetValue(tagName[..dot], out var space) ? space + tagName[dot..] : tagName;
            return _types.GetValueOrDefault(fullName.ToLowerInvariant());
        }
    }

    public static class MvxAndroidBindingContextOwnerExtensions
    {
        public static View BindingInflate(this IMvxBindingContextOwner owner, int resourceId, ViewGroup viewGroup)
            => owner.BindingInflate(resourceId, viewGroup, viewGroup != null);
    }
}

namespace MvvmCross.Platforms.Android.Binding
{
    using MvvmCross.Platforms.Android.Binding.BindingContext;

    public static class MvxBindingContextOwnerExtensions
    {
        public static View BindingInflate(this IMvxBindingContextOwner owner, int resourceId, ViewGroup viewGroup, bool attachToRoot)
            => ((IMvxAndroidBindingContext)owner.BindingContext).BindingInflate(resourceId, viewGroup, attachToRoot);
    }
}

namespace MvvmCross.Platforms.Android.Binding.Views
{
    /// <summary>A list adapter over ItemsSource: one view per item, from the item template, bound to the item.</summary>
    public class MvxAdapter : BaseAdapter
    {
        private readonly MvxItemsSourceHolder _items;

        public MvxAdapter(Context context) : this(context, null)
        {
        }

        public MvxAdapter(Context context, IMvxAndroidBindingContext bindingContext)
        {
            Context = context;
            BindingContext = bindingContext;
            _items = new MvxItemsSourceHolder(NotifyDataSetChanged);
        }

        public MvxAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            _items = new MvxItemsSourceHolder(NotifyDataSetChanged);
        }

        public Context Context { get; }

        public IMvxAndroidBindingContext BindingContext { get; }

        public int ItemTemplateId { get; set; }

        public virtual int ViewTypeCount => 1;

        public virtual int GetItemViewType(int position) => 0;

        public IEnumerable ItemsSource
        {
            get => _items.Items;
            set => _items.Items = value;
        }

        public override int Count => _items.Items.Count();

        public object GetRawItem(int position) => _items.ItemAt(position);

        /// <summary>The position of the item in ItemsSource, or -1 when it is not there.</summary>
        public int GetPosition(object value) => _items.Items?.Cast<object>().ToList().IndexOf(value) ?? -1;

        public override View GetView(int position, View convertView, ViewGroup parent) => GetBindableView(convertView, GetRawItem(position), parent, ItemTemplateId);

        /// <summary>The item's view: the template inflated with a binding context whose data context is the item.</summary>
        protected virtual View GetBindableView(View convertView, object dataContext, ViewGroup parent, int templateId)
            => new MvxAndroidBindingContext(Context, null, dataContext).BindingInflate(templateId, parent, false);

        protected virtual void JavaFinalize()
        {
        }
    }

    /// <summary>A list of its adapter's items; a tapped item runs ItemClick with the item.</summary>
    public class MvxListView : ListView
    {
        public MvxListView(Context context, IAttributeSet attrs) : this(context, attrs, new MvxAdapter(context))
        {
        }

        public MvxListView(Context context, IAttributeSet attrs, MvxAdapter adapter) : base(context)
        {
            adapter.ItemTemplateId = MvxBindingViewFactory.ReadItemTemplateId(attrs);
            Adapter = adapter;
            base.ItemClick += (sender, e) => MvxItemsSourceHolder.Select(ItemClick, Adapter?.GetRawItem(e.Position));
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

    /// <summary>A linear layout whose children are the item views of its adapter's items.</summary>
    public class MvxLinearLayout : LinearLayout
    {
        public MvxLinearLayout(Context context, IAttributeSet attrs) : base(context)
        {
            Adapter = new MvxAdapter(context) { ItemTemplateId = MvxBindingViewFactory.ReadItemTemplateId(attrs) };
            Adapter.DataSetChanged += (sender, e) =>
            {
                RemoveAllViews();
                for (var position = 0; position < Adapter.Count; position++)
                    AddView(Adapter.GetView(position, null, this));
            };
        }

        public MvxAdapter Adapter { get; }

        public IEnumerable ItemsSource
        {
            get => Adapter.ItemsSource;
            set => Adapter.ItemsSource = value;
        }

        public int ItemTemplateId
        {
            get => Adapter.ItemTemplateId;
            set => Adapter.ItemTemplateId = value;
        }
    }
}

namespace MvvmCross.DroidX.RecyclerView
{
    using AndroidX.RecyclerView.Widget;
    using MvvmCross.Platforms.Android.Binding.Views;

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

    /// <summary>A recycler adapter over ItemsSource: a holder per item from the layout of its view type (the item template); a tap runs ItemClick with the item.</summary>
    public class MvxRecyclerAdapter : RecyclerView.Adapter, IMvxRecyclerAdapter
    {
        private readonly MvxItemsSourceHolder _items;

        public MvxRecyclerAdapter() : this(null)
        {
        }

        public MvxRecyclerAdapter(IMvxAndroidBindingContext bindingContext)
        {
            BindingContext = bindingContext;
            _items = new MvxItemsSourceHolder(NotifyDataSetChanged);
        }

        public IMvxAndroidBindingContext BindingContext { get; }

        public int ItemTemplateId { get; set; }

        public ICommand ItemClick { get; set; }

        public ICommand ItemLongClick { get; set; }

        public IEnumerable ItemsSource
        {
            get => _items.Items;
            set => _items.Items = value;
        }

        public override int ItemCount => _items.Items.Count();

        public object GetItem(int position) => _items.ItemAt(position);

        /// <summary>The view type of an item is the layout its view is inflated from: the item template.</summary>
        public override int GetItemViewType(int position) => ItemTemplateId;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemBindingContext = new MvxAndroidBindingContext(parent.Context, null);
            var holder = new MvxRecyclerViewHolder(InflateViewForHolder(parent, viewType, itemBindingContext), itemBindingContext);
            holder.ItemView.Click += (sender, e) => MvxItemsSourceHolder.Select(ItemClick, holder.DataContext);
            return holder;
        }

        protected virtual View InflateViewForHolder(ViewGroup parent, int viewType, IMvxAndroidBindingContext bindingContext)
            => bindingContext.BindingInflate(viewType, parent, false);

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position) => ((MvxRecyclerViewHolder)holder).DataContext = GetItem(position);
    }

    /// <summary>A recycler view of an MvxRecyclerAdapter; ItemsSource, ItemTemplateId and the item commands are its adapter's.</summary>
    public class MvxRecyclerView : RecyclerView
    {
        public MvxRecyclerView(Context context, IAttributeSet attrs) : base(context)
        {
            SetAdapter(new MvxRecyclerAdapter { ItemTemplateId = MvxBindingViewFactory.ReadItemTemplateId(attrs) });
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

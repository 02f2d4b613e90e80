// Stand-in for Android.Widget (Mono.Android): text views keep
// their text, hint, size, colour, gravity and appearance and tell of changes, and tell their
// editor-action listener of an IME action; compound buttons and seek bars keep their state; image
// views keep their drawable; list views lay out a view of each item of their adapter and tell their
// item-click listener of a tap; scroll views keep their scroll. Nothing is drawn.
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        private string _text;
        private Java.Lang.ICharSequence _formatted;

        public TextView(Context context) : base(context)
        {
        }

        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>Setting the text tells TextChanged, then AfterTextChanged, when it differs.</summary>
        public string Text
        {
            get => _text;
            set => SetText(value, null);
        }

        /// <summary>Styled text: its plain characters are the Text.</summary>
        public Java.Lang.ICharSequence TextFormatted
        {
            get => _formatted ?? (_text == null ? null : new SpannedString(_text));
            set => SetText(value?.ToString(), value);
        }

        private void SetText(string text, Java.Lang.ICharSequence formatted)
        {
            _formatted = formatted;
            if (_text == text)
                return;
            _text = text;
            TextChanged?.Invoke(this, new TextChangedEventArgs(text));
            AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs());
        }

        public string Hint { get; set; }

        public float TextSize { get; set; }

        public Color CurrentTextColor { get; private set; } = Color.Black;

        public PaintFlags PaintFlags { get; set; }

        public GravityFlags Gravity { get; set; }

        /// <summary>The style resource of the text's appearance, or 0.</summary>
        public int TextAppearance { get; private set; }

        public BufferType TextBufferType { get; private set; }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

        public void SetTextColor(Color color) => CurrentTextColor = color;

        public void SetTextAppearance(int resId) => TextAppearance = resId;

        public void SetText(Java.Lang.ICharSequence text, BufferType type)
        {
            TextBufferType = type;
            TextFormatted = text;
        }

        public enum BufferType
        {
            Normal = 0,
            Spannable = 1,
        }

        private IOnEditorActionListener _onEditorActionListener;

        public interface IOnEditorActionListener : IJavaObject
        {
            bool OnEditorAction(TextView v, Android.Views.InputMethods.ImeAction actionId, KeyEvent e);
        }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(Android.Views.InputMethods.ImeAction actionId)
            {
                ActionId = actionId;
            }

            public Android.Views.InputMethods.ImeAction ActionId { get; }
        }

        public void SetOnEditorActionListener(IOnEditorActionListener l) => _onEditorActionListener = l;

        /// <summary>Told of an IME action when no editor-action listener is set.</summary>
        public event EventHandler<EditorActionEventArgs> EditorAction;

        /// <summary>The IME's action key was pressed on this view: the editor-action listener is told, else the EditorAction handlers.</summary>
        public void OnEditorAction(Android.Views.InputMethods.ImeAction actionCode)
        {
            if (_onEditorActionListener != null)
                _onEditorActionListener.OnEditorAction(this, actionCode, null);
            else
                EditorAction?.Invoke(this, new EditorActionEventArgs(actionCode));
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }
    }

    public class CompoundButton : Button
    {
        private bool _checked;

        public CompoundButton(Context context) : base(context)
        {
        }

        public bool Checked
        {
            get => _checked;
            set
            {
                if (_checked == value)
                    return;
                _checked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context)
        {
        }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context)
        {
        }
    }

    public class ToggleButton : CompoundButton
    {
        public ToggleButton(Context context) : base(context)
        {
        }
    }

    public class CheckedTextView : TextView
    {
        public CheckedTextView(Context context) : base(context)
        {
        }

        public bool Checked { get; set; }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }

        public Drawable Drawable { get; private set; }

        public void SetImageDrawable(Drawable drawable) => Drawable = drawable;

        public void SetImageBitmap(Bitmap bm) => Drawable = bm == null ? null : new BitmapDrawable(bm);

        public void SetImageResource(int resId) => Drawable = Context.Resources.GetDrawable(resId, Context.Theme);
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context)
        {
        }
    }

    public class ProgressBar : View
    {
        private int _progress;

        public ProgressBar(Context context) : base(context)
        {
        }

        public bool Indeterminate { get; set; }

        public int Max { get; set; } = 100;

        public int Progress
        {
            get => _progress;
            set
            {
                var progress = Math.Clamp(value, 0, Max);
                if (_progress == progress)
                    return;
                _progress = progress;
                OnProgressChanged(progress);
            }
        }

        protected virtual void OnProgressChanged(int progress)
        {
        }
    }

    public class SeekBar : ProgressBar
    {
        public SeekBar(Context context) : base(context)
        {
        }

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        protected override void OnProgressChanged(int progress) => ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, progress, false));

        public class ProgressChangedEventArgs : EventArgs
        {
            public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser)
            {
                SeekBar = seekBar;
                Progress = progress;
                FromUser = fromUser;
            }

            public SeekBar SeekBar { get; }

            public int Progress { get; }

            public bool FromUser { get; }
        }
    }

    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context)
        {
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }

        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public GravityFlags Gravity { get; set; }
        }
    }

    /// <summary>Scrolls its child sideways; it keeps the scroll it is given.</summary>
    public class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context)
        {
        }
    }

    /// <summary>Scrolls its child; it keeps the scroll it is given.</summary>
    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context)
        {
        }
    }

    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1,
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        public Orientation Orientation { get; set; }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }
        }
    }

    public enum LayoutRules
    {
        AlignParentTop = 10,
        AlignParentBottom = 12,
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context)
        {
        }

        /// <summary>Keeps the rules added, each with its anchor (-1 for a rule on the parent).</summary>
        public new class LayoutParams : MarginLayoutParams
        {
            private readonly Dictionary<LayoutRules, int> _rules = new();

            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public IReadOnlyDictionary<LayoutRules, int> Rules => _rules;

            public void AddRule(LayoutRules verb) => _rules[verb] = -1;
        }
    }
}

namespace Android.Widget
{
    public interface IAdapter : IJavaObject
    {
        int Count { get; }

        Java.Lang.Object GetItem(int position);

        long GetItemId(int position);

        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface IListAdapter : IAdapter
    {
    }

    public class AdapterView : ViewGroup
    {
        private IOnItemClickListener _onItemClickListener;
        private ItemClickImplementor _itemClickImplementor;

        protected AdapterView(Context context) : base(context)
        {
        }

        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>The adapter the view shows, kept as set.</summary>
        protected virtual Java.Lang.Object RawAdapter { get; set; }

        public interface IOnItemClickListener : IJavaObject
        {
            void OnItemClick(AdapterView parent, View view, int position, long id);
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; }

            public View View { get; }

            public int Position { get; }

            public long Id { get; }
        }

        public IOnItemClickListener OnItemClickListener
        {
            get => _onItemClickListener;
            set => _onItemClickListener = value;
        }

        public event EventHandler<ItemClickEventArgs> ItemClick
        {
            add
            {
                if (_onItemClickListener != _itemClickImplementor || _itemClickImplementor == null)
                {
                    _itemClickImplementor = new ItemClickImplementor();
                    _onItemClickListener = _itemClickImplementor;
                }
                _itemClickImplementor.Handler += value;
            }
            remove
            {
                if (_itemClickImplementor != null)
                    _itemClickImplementor.Handler -= value;
            }
        }

        /// <summary>What a tap on an item does: the item-click listener is told; false when there is none.</summary>
        public bool PerformItemClick(View view, int position, long id)
        {
            if (_onItemClickListener == null)
                return false;
            _onItemClickListener.OnItemClick(this, view, position, id);
            return true;
        }

        private sealed class ItemClickImplementor : Java.Lang.Object, IOnItemClickListener
        {
            public EventHandler<ItemClickEventArgs> Handler;

            public void OnItemClick(AdapterView parent, View view, int position, long id) => Handler?.Invoke(parent, new ItemClickEventArgs(parent, view, position, id));
        }
    }

    public class AbsListView : AdapterView
    {
        protected AbsListView(Context context) : base(context)
        {
        }

        protected AbsListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public interface IOnScrollListener : IJavaObject
        {
            void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount);

            void OnScrollStateChanged(AbsListView view, ScrollState scrollState);
        }
    }

    public enum ScrollState
    {
        Idle = 0,
        TouchScroll = 1,
        Fling = 2,
    }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context)
        {
        }

        protected ListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>Nothing scrolls here: the list lays out a view of every item of its adapter, again when its items change.</summary>
        public IListAdapter Adapter
        {
            get => RawAdapter as IListAdapter;
            set
            {
                if (RawAdapter is BaseAdapter old)
                    old.DataSetChanged -= OnDataSetChanged;
                RawAdapter = (Java.Lang.Object)value;
                if (value is BaseAdapter adapter)
                    adapter.DataSetChanged += OnDataSetChanged;
                OnDataSetChanged(this, EventArgs.Empty);
            }
        }

        private void OnDataSetChanged(object sender, EventArgs e)
        {
            RemoveAllViews();
            for (var position = 0; position < (Adapter?.Count ?? 0); position++)
                AddView(Adapter.GetView(position, null, this));
        }
    }

    public class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        protected BaseAdapter()
        {
        }

        protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public virtual int Count => 0;

        public virtual Java.Lang.Object GetItem(int position) => null;

        public virtual long GetItemId(int position) => position;

        public virtual View GetView(int position, View convertView, ViewGroup parent) => convertView;

        public void NotifyDataSetChanged() => DataSetChanged?.Invoke(this, EventArgs.Empty);

        /// <summary>Told when the adapter's items changed, as Java's data-set observers are.</summary>
        public event EventHandler DataSetChanged;
    }

    /// <summary>An adapter over a list: one row per item, built from the item layout with the item's text in the view of id text1.</summary>
    public class ArrayAdapter : BaseAdapter
    {
        private readonly int _resource;
        private readonly System.Collections.IList _objects;

        public ArrayAdapter(Context context, int resource, System.Collections.IList objects)
        {
            Context = context;
            _resource = resource;
            _objects = objects;
        }

        protected ArrayAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Context Context { get; }

        public override int Count => _objects?.Count ?? 0;

        public override Java.Lang.Object GetItem(int position) => _objects[position] as Java.Lang.Object ?? new Java.Lang.String(_objects[position]?.ToString());

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView ?? LayoutInflater.From(Context).Inflate(_resource, parent, false);
            var text = view as TextView ?? view.FindViewById<TextView>(Android.Resource.Id.Text1);
            text.Text = _objects[position]?.ToString();
            return view;
        }
    }
}

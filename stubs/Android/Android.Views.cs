// Stand-in for Android.Views(.Animations, .InputMethods, .Accessibility) (Mono.Android): a view keeps
// its id, tag, visibility, enabled, selected and focus state, layout parameters, padding, size, scroll,
// elevation, background, parent and its click, touch and scroll listeners; a view group keeps its
// children in order; a menu keeps its items. The layout and menu inflaters build views and items from
// the app's layout and menu resources. The window manager knows one display; a window keeps
// its flags, layout and attributes. Nothing is drawn and no animation runs: an animation keeps its
// settings, a view's property animation sets the end values at once and runs its end action.
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using System.Xml.Linq;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    public class View : Java.Lang.Object
    {
        private IOnClickListener _onClickListener;
        private ClickImplementor _clickImplementor;
        private IOnTouchListener _onTouchListener;
        private TouchImplementor _touchImplementor;

        public View(Context context)
        {
            Context = context;
        }

        public View(Context context, Android.Util.IAttributeSet attrs) : this(context)
        {
        }

        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public interface IOnClickListener : IJavaObject
        {
            void OnClick(View v);
        }

        public interface IOnTouchListener : IJavaObject
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e)
            {
                Handled = handled;
                Event = e;
            }

            public bool Handled { get; set; }

            public MotionEvent Event { get; }
        }

        public Context Context { get; }

        public int Id { get; set; }

        public Java.Lang.Object Tag { get; set; }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public virtual ViewStates Visibility { get; set; }

        public bool Enabled { get; set; } = true;

        public bool Selected { get; set; }

        public string ContentDescription { get; set; }

        public float Elevation { get; set; }

        public bool IsFocused { get; private set; }

        public int ScrollX { get; private set; }

        public int ScrollY { get; private set; }

        public int MeasuredWidth { get; private set; }

        public int MeasuredHeight { get; private set; }

        /// <summary>The accessibility announcements and events this view sent, oldest first.</summary>
        public IList<string> Announcements { get; } = new List<string>();

        public IList<Accessibility.EventTypes> AccessibilityEvents { get; } = new List<Accessibility.EventTypes>();

        public Android.Content.Res.Resources Resources => Context.Resources;

        public ViewTreeObserver ViewTreeObserver { get; } = new ViewTreeObserver();

        public Drawable Background { get; set; }

        public ColorStateList BackgroundTintList { get; set; }

        public IViewParent Parent { get; internal set; }

        public float TranslationX { get; set; }

        public float TranslationY { get; set; }

        public int Left { get; set; }

        public int Top { get; set; }

        public int Right { get; set; }

        public int Bottom { get; set; }

        public int Width => Right - Left;

        public int Height => Bottom - Top;

        public int PaddingLeft { get; private set; }

        public int PaddingTop { get; private set; }

        public int PaddingRight { get; private set; }

        public int PaddingBottom { get; private set; }

        /// <summary>The window this view is attached to; this host has none, so it is null.</summary>
        public Android.OS.IBinder WindowToken => null;

        /// <summary>The animation last started on this view.</summary>
        public Animations.Animation Animation { get; private set; }

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }

        public void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);

        /// <summary>This view takes the focus from the view of its window that had it.</summary>
        public bool RequestFocus()
        {
            if (Enabled && Visibility == ViewStates.Visible)
            {
                RootView.FindFocus()?.ClearFocus();
                IsFocused = true;
            }
            return IsFocused;
        }

        public void ClearFocus() => IsFocused = false;

        /// <summary>This view when it has the focus, else the focused one of its descendants, or null.</summary>
        public virtual View FindFocus() => IsFocused ? this : null;

        /// <summary>The topmost view of the tree this view is in.</summary>
        public View RootView => Parent is View parent ? parent.RootView : this;

        public void AnnounceForAccessibility(string text) => Announcements.Add(text);

        public void SendAccessibilityEvent(Accessibility.EventTypes eventType) => AccessibilityEvents.Add(eventType);

        /// <summary>Nothing is laid out here: the view measures itself at once, as a layout pass would.</summary>
        public void RequestLayout() => OnMeasure(0, 0);

        public void Invalidate()
        {
        }

        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
        }

        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight)
        {
            MeasuredWidth = measuredWidth;
            MeasuredHeight = measuredHeight;
        }

        protected virtual void OnDraw(Canvas canvas)
        {
        }

        /// <summary>Draws the view on the canvas; nothing is drawn here but what the view does itself.</summary>
        public void Draw(Canvas canvas) => OnDraw(canvas);

        public virtual bool OnTouchEvent(MotionEvent e) => false;

        public void ScrollTo(int x, int y)
        {
            var oldX = ScrollX;
            var oldY = ScrollY;
            ScrollX = x;
            ScrollY = y;
            if (oldX != x || oldY != y)
                ScrollChange?.Invoke(this, new ScrollChangeEventArgs(x));
        }

        public event EventHandler<ScrollChangeEventArgs> ScrollChange;

        public class ScrollChangeEventArgs : EventArgs
        {
            public ScrollChangeEventArgs(int scrollX)
            {
                ScrollX = scrollX;
            }

            public int ScrollX { get; }
        }

        public ViewPropertyAnimator Animate() => new(this);

        public void StartAnimation(Animations.Animation animation) => Animation = animation;

        /// <summary>The view's rectangle; this host lays nothing out, so it is the view's own bounds.</summary>
        public bool GetGlobalVisibleRect(Rect r)
        {
            r.Set(Left, Top, Right, Bottom);
            return Visibility == ViewStates.Visible;
        }

        /// <summary>This view when it has the id, else the first of its descendants that has it.</summary>
        public View FindViewById(int id) => FindViewTraversal(id);

        public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;

        protected virtual View FindViewTraversal(int id) => Id == id ? this : null;

        public void SetOnClickListener(IOnClickListener l) => _onClickListener = l;

        public event EventHandler Click
        {
            add
            {
                if (_onClickListener != _clickImplementor || _clickImplementor == null)
                {
                    _clickImplementor = new ClickImplementor(this);
                    _onClickListener = _clickImplementor;
                }
                _clickImplementor.Handler += value;
            }
            remove
            {
                if (_clickImplementor != null)
                    _clickImplementor.Handler -= value;
            }
        }

        /// <summary>What a tap does: the click listener is told; false when the view has none.</summary>
        public virtual bool PerformClick()
        {
            if (_onClickListener == null)
                return false;
            _onClickListener.OnClick(this);
            return true;
        }

        public void SetOnTouchListener(IOnTouchListener l) => _onTouchListener = l;

        public event EventHandler<TouchEventArgs> Touch
        {
            add
            {
                if (_onTouchListener != _touchImplementor || _touchImplementor == null)
                {
                    _touchImplementor = new TouchImplementor(this);
                    _onTouchListener = _touchImplementor;
                }
                _touchImplementor.Handler += value;
            }
            remove
            {
                if (_touchImplementor != null)
                    _touchImplementor.Handler -= value;
            }
        }

        /// <summary>A touch on this view: the touch listener sees it first, then the view itself.</summary>
        public virtual bool DispatchTouchEvent(MotionEvent e) => (_onTouchListener?.OnTouch(this, e) ?? false) || OnTouchEvent(e);

        private sealed class ClickImplementor : Java.Lang.Object, IOnClickListener
        {
            private readonly View _view;

            public ClickImplementor(View view)
            {
                _view = view;
            }

            public EventHandler Handler;

            public void OnClick(View v) => Handler?.Invoke(_view, EventArgs.Empty);
        }

        private sealed class TouchImplementor : Java.Lang.Object, IOnTouchListener
        {
            private readonly View _view;

            public TouchImplementor(View view)
            {
                _view = view;
            }

            public EventHandler<TouchEventArgs> Handler;

            public bool OnTouch(View v, MotionEvent e)
            {
                var args = new TouchEventArgs(true, e);
                Handler?.Invoke(_view, args);
                return args.Handled;
            }
        }
    }

    public interface IViewParent : IJavaObject
    {
        void RequestDisallowInterceptTouchEvent(bool disallowIntercept);
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3,
    }

    /// <summary>A touch at a point, in view and in screen coordinates.</summary>
    public class MotionEvent : Java.Lang.Object
    {
        private readonly float _x;
        private readonly float _y;

        public MotionEvent()
        {
        }

        public MotionEvent(MotionEventActions action, float x, float y)
        {
            Action = action;
            _x = x;
            _y = y;
            RawX = x;
            RawY = y;
        }

        public MotionEventActions Action { get; }

        public float RawX { get; }

        public float RawY { get; }

        public float GetX() => _x;

        public float GetY() => _y;
    }

    public class ViewGroup : View, IViewParent
    {
        private readonly List<View> _children = new();

        public ViewGroup(Context context) : base(context)
        {
        }

        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int ChildCount => _children.Count;

        public bool DisallowInterceptTouchEvent { get; private set; }

        public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;

        public void AddView(View child) => AddView(child, -1);

        public void AddView(View child, int index)
        {
            if (child.Parent != null)
                throw new Java.Lang.IllegalStateException("The specified child already has a parent.");
            if (index < 0 || index > _children.Count)
                _children.Add(child);
            else
                _children.Insert(index, child);
            child.Parent = this;
        }

        public void AddView(View child, LayoutParams @params)
        {
            child.LayoutParameters = @params;
            AddView(child);
        }

        public void RemoveView(View view)
        {
            if (_children.Remove(view))
                view.Parent = null;
        }

        public void RemoveAllViews()
        {
            foreach (var child in _children)
                child.Parent = null;
            _children.Clear();
        }

        public void RequestDisallowInterceptTouchEvent(bool disallowIntercept) => DisallowInterceptTouchEvent = disallowIntercept;

        public override View FindFocus()
        {
            var found = base.FindFocus();
            for (var i = 0; found == null && i < _children.Count; i++)
                found = _children[i].FindFocus();
            return found;
        }

        protected override View FindViewTraversal(int id)
        {
            var found = base.FindViewTraversal(id);
            for (var i = 0; found == null && i < _children.Count; i++)
                found = _children[i].FindViewById(id);
            return found;
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }

            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            public int LeftMargin { get; set; }

            public int TopMargin { get; set; }

            public int RightMargin { get; set; }

            public int BottomMargin { get; set; }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                TopMargin = top;
                RightMargin = right;
                BottomMargin = bottom;
            }
        }
    }

    /// <summary>
    /// Builds the views of a layout resource of the app (its XML, see ApkAssets): each element is
    /// made by the factory, when one is set and makes it, else it is the widget of that name
    /// (TextView is Android.Widget.TextView) or the class of that full name, in any case; made
    /// with its attributes when it takes them. The inflater sets the id, text (a @string/ too),
    /// hint, visibility, checked, enabled, content description and size the element gives.
    /// </summary>
    public class LayoutInflater : Java.Lang.Object
    {
        private const string AndroidNamespace = "http://schemas.android.com/apk/res/android";

        public LayoutInflater(Context context)
        {
            Context = context;
        }

        public interface IFactory : IJavaObject
        {
            View OnCreateView(string name, Context context, Android.Util.IAttributeSet attrs);
        }

        public Context Context { get; }

        public IFactory Factory { get; set; }

        public static LayoutInflater From(Context context) => new(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = CreateView(Context.Resources.GetXml(resource, "layout"));
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        private View CreateView(XElement element)
        {
            var attrs = new XmlAttributeSet(element);
            var name = element.Name.LocalName;
            var view = Factory?.OnCreateView(name, Context, attrs) ?? CreateView(name, Context, attrs);
            string Attribute(string attribute) => attrs.GetAttributeValue(AndroidNamespace, attribute);
            view.Id = ApkAssets.IdOf(Attribute("id"));
            if (Attribute("visibility") is { } visibility)
                view.Visibility = Enum.Parse<ViewStates>(visibility, true);
            view.Enabled = Attribute("enabled") != "false";
            view.ContentDescription = ApkAssets.Text(Attribute("contentDescription"));
            view.LayoutParameters = new ViewGroup.MarginLayoutParams(Size(Attribute("layout_width")), Size(Attribute("layout_height")));
            if (view is Android.Widget.TextView text)
            {
                text.Text = ApkAssets.Text(Attribute("text")) ?? text.Text;
                text.Hint = ApkAssets.Text(Attribute("hint"));
            }
            if (view is Android.Widget.CompoundButton compound)
                compound.Checked = Attribute("checked") == "true";
            if (view is ViewGroup group)
            {
                foreach (var child in element.Elements())
                    group.AddView(CreateView(child));
            }
            return view;
        }

        private int Size(string size) => size switch
        {
            null or "match_parent" or "fill_parent" => ViewGroup.LayoutParams.MatchParent,
            "wrap_content" => ViewGroup.LayoutParams.WrapContent,
            _ => Context.Resources.ToPixels(size),
        };

        /// <summary>A view of the class a layout names, made with its attributes where it takes them.</summary>
        public static View CreateView(string name, Context context, Android.Util.IAttributeSet attrs)
        {
            var type = name.Contains('.')
                ? ApkAssets.FindClass(name) ?? AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).Select(a => a.GetType(name, false, true)).FirstOrDefault(t => t != null)
                : new[] { "Android.Widget.", "Android.Views.", "Android.Webkit." }.Select(space => typeof(View).Assembly.GetType(space + name)).FirstOrDefault(t => t != null);
            if (type == null)
                throw new InflateException($"Error inflating class {name}");
            return type.GetConstructor(new[] { typeof(Context), typeof(Android.Util.IAttributeSet) }) != null
                ? (View)Activator.CreateInstance(type, context, attrs)
                : (View)Activator.CreateInstance(type, context);
        }

        /// <summary>The attributes of a layout element, by namespace and name.</summary>
        private sealed class XmlAttributeSet : Java.Lang.Object, Android.Util.IAttributeSet
        {
            private readonly XElement _element;

            public XmlAttributeSet(XElement element)
            {
                _element = element;
            }

            public string GetAttributeValue(string namespaceUri, string name) => _element.Attribute(XName.Get(name, namespaceUri ?? ""))?.Value;
        }
    }

    public class InflateException : Java.Lang.RuntimeException
    {
        public InflateException(string message) : base(message)
        {
        }
    }

    [Flags]
    public enum WindowManagerFlags
    {
        KeepScreenOn = 0x80,
        Secure = 0x2000,
        TranslucentStatus = 0x4000000,
        DrawsSystemBarBackgrounds = unchecked((int)0x80000000),
    }

    public enum WindowFeatures
    {
        NoTitle = 1,
        IndeterminateProgress = 5,
    }

    /// <summary>The layout and look of a window: here its brightness.</summary>
    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent)
        {
        }

        /// <summary>-1 follows the system's brightness; 0 to 1 overrides it.</summary>
        public float ScreenBrightness { get; set; } = -1f;
    }

    /// <summary>An activity's window: keeps its flags, features, size, attributes and status bar colour.</summary>
    public class Window : Java.Lang.Object
    {
        private WindowManagerLayoutParams _attributes = new();
        private View _decorView;

        public WindowManagerFlags Flags { get; private set; }

        public ISet<WindowFeatures> Features { get; } = new HashSet<WindowFeatures>();

        public Color StatusBarColor { get; private set; }

        /// <summary>The top view of the window.</summary>
        public View DecorView => _decorView ??= new View(Android.App.Application.Context);

        /// <summary>A copy of the window's attributes; they change when a copy is set back.</summary>
        public WindowManagerLayoutParams Attributes
        {
            get => new() { Width = _attributes.Width, Height = _attributes.Height, ScreenBrightness = _attributes.ScreenBrightness };
            set => _attributes = value;
        }

        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;

        public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;

        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => Flags = (Flags & ~mask) | (flags & mask);

        public void SetStatusBarColor(Color color) => StatusBarColor = color;

        public void SetLayout(int width, int height)
        {
            _attributes.Width = width;
            _attributes.Height = height;
        }
    }

    /// <summary>The screen; this host has none drawn, so its size is 0x0 until the host sets one.</summary>
    public class Display : Java.Lang.Object
    {
        public int Width { get; set; }

        public int Height { get; set; }

        public void GetSize(Point outSize)
        {
            outSize.X = Width;
            outSize.Y = Height;
        }

        public void GetMetrics(Android.Util.DisplayMetrics outMetrics)
        {
            outMetrics.WidthPixels = Width;
            outMetrics.HeightPixels = Height;
            outMetrics.Density = Android.App.Application.Context.Resources.DisplayMetrics.Density;
        }
    }

    public interface IWindowManager : IJavaObject
    {
        Display DefaultDisplay { get; }

        WindowMetrics CurrentWindowMetrics { get; }
    }

    public class WindowManager : Java.Lang.Object, IWindowManager
    {
        public Display DefaultDisplay { get; } = new Display();

        /// <summary>The window fills the display.</summary>
        public WindowMetrics CurrentWindowMetrics => new(new Rect(0, 0, DefaultDisplay.Width, DefaultDisplay.Height), new WindowInsets());
    }

    public class WindowMetrics : Java.Lang.Object
    {
        public WindowMetrics(Rect bounds, WindowInsets insets)
        {
            Bounds = bounds;
            WindowInsets = insets;
        }

        public Rect Bounds { get; }

        public WindowInsets WindowInsets { get; }
    }

    /// <summary>The system bars' insets; this host shows no system bars, so they are empty.</summary>
    public class WindowInsets : Java.Lang.Object
    {
        public Insets GetInsetsIgnoringVisibility(int typeMask) => new();

        public static class Type
        {
            public static int StatusBars() => 1;

            public static int NavigationBars() => 2;
        }
    }

    public class Insets : Java.Lang.Object
    {
        public int Left { get; set; }

        public int Top { get; set; }

        public int Right { get; set; }

        public int Bottom { get; set; }
    }

    /// <summary>
    /// Recognises taps: a down and an up at one place is a tap; a second tap at the place of the one
    /// before is a double tap, any other tap is confirmed as a single one at once (no time passes
    /// here). The gesture listener is told of downs and taps, the double-tap listener (the gesture
    /// listener when it is one) of single and double taps, and so is the DoubleTap event.
    /// </summary>
    public class GestureDetector : Java.Lang.Object
    {
        private readonly IOnGestureListener _listener;
        private readonly IOnDoubleTapListener _doubleTapListener;
        private MotionEvent _down;
        private MotionEvent _lastTap;

        public GestureDetector(Context context, IOnGestureListener listener)
        {
            _listener = listener;
            _doubleTapListener = listener as IOnDoubleTapListener;
        }

        public interface IOnGestureListener : IJavaObject
        {
            bool OnDown(MotionEvent e);

            void OnShowPress(MotionEvent e);

            bool OnSingleTapUp(MotionEvent e);

            bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);

            void OnLongPress(MotionEvent e);

            bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);
        }

        public interface IOnDoubleTapListener : IJavaObject
        {
            bool OnSingleTapConfirmed(MotionEvent e);

            bool OnDoubleTap(MotionEvent e);

            bool OnDoubleTapEvent(MotionEvent e);
        }

        public class DoubleTapEventArgs : EventArgs
        {
            public DoubleTapEventArgs(MotionEvent e)
            {
                Event = e;
            }

            public MotionEvent Event { get; }
        }

        public event EventHandler<DoubleTapEventArgs> DoubleTap;

        public bool OnTouchEvent(MotionEvent e)
        {
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    _down = e;
                    return _listener.OnDown(e);
                case MotionEventActions.Up when _down != null && IsSamePlace(_down, e):
                    _down = null;
                    var handled = _listener.OnSingleTapUp(e);
                    if (_lastTap != null && IsSamePlace(_lastTap, e))
                    {
                        _lastTap = null;
                        handled |= _doubleTapListener?.OnDoubleTap(e) ?? false;
                        DoubleTap?.Invoke(this, new DoubleTapEventArgs(e));
                        return handled || DoubleTap != null;
                    }
                    _lastTap = e;
                    return (_doubleTapListener?.OnSingleTapConfirmed(e) ?? false) || handled;
                default:
                    return false;
            }
        }

        private static bool IsSamePlace(MotionEvent a, MotionEvent b) => a.GetX() == b.GetX() && a.GetY() == b.GetY();

        public class SimpleOnGestureListener : Java.Lang.Object, IOnGestureListener, IOnDoubleTapListener
        {
            public virtual bool OnDown(MotionEvent e) => false;

            public virtual void OnShowPress(MotionEvent e)
            {
            }

            public virtual bool OnSingleTapUp(MotionEvent e) => false;

            public virtual bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY) => false;

            public virtual void OnLongPress(MotionEvent e)
            {
            }

            public virtual bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY) => false;

            public virtual bool OnSingleTapConfirmed(MotionEvent e) => false;

            public virtual bool OnDoubleTap(MotionEvent e) => false;

            public virtual bool OnDoubleTapEvent(MotionEvent e) => false;
        }
    }

    /// <summary>Keeps the global layout listeners; a layout pass (the host's) tells them.</summary>
    public class ViewTreeObserver : Java.Lang.Object
    {
        private readonly List<IOnGlobalLayoutListener> _globalLayoutListeners = new();

        public interface IOnGlobalLayoutListener : IJavaObject
        {
            void OnGlobalLayout();
        }

        public void AddOnGlobalLayoutListener(IOnGlobalLayoutListener victim) => _globalLayoutListeners.Add(victim);

        public void RemoveOnGlobalLayoutListener(IOnGlobalLayoutListener victim) => _globalLayoutListeners.Remove(victim);

        public void DispatchOnGlobalLayout()
        {
            foreach (var listener in _globalLayoutListeners.ToList())
                listener.OnGlobalLayout();
        }
    }

    /// <summary>A view's property animation: no frames run here, so each property takes its end value at once and the end action runs as it is given.</summary>
    public class ViewPropertyAnimator : Java.Lang.Object
    {
        private readonly View _view;

        internal ViewPropertyAnimator(View view)
        {
            _view = view;
        }

        public long Duration { get; private set; }

        public ViewPropertyAnimator SetDuration(long duration)
        {
            Duration = duration;
            return this;
        }

        public ViewPropertyAnimator TranslationYBy(float value)
        {
            _view.TranslationY += value;
            return this;
        }

        public ViewPropertyAnimator SetInterpolator(Android.Animation.ITimeInterpolator interpolator) => this;

        public ViewPropertyAnimator WithEndAction(Java.Lang.IRunnable runnable)
        {
            runnable.Run();
            return this;
        }
    }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0,
        Center = 17,
    }

    /// <summary>A key press; the IME's action comes without one here.</summary>
    public class KeyEvent : Java.Lang.Object
    {
    }

    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }

        int GroupId { get; }

        bool IsVisible { get; }

        bool IsEnabled { get; }

        bool IsChecked { get; }

        int IconId { get; }

        Java.Lang.ICharSequence TitleFormatted { get; }

        IMenuItem SetVisible(bool visible);

        IMenuItem SetEnabled(bool enabled);

        IMenuItem SetChecked(bool @checked);

        IMenuItem SetIcon(int iconRes);

        IMenuItem SetTitle(Java.Lang.ICharSequence title);

        IMenuItem SetTitle(string title);
    }

    public interface IMenu : IJavaObject
    {
        int Size();

        IMenuItem GetItem(int index);

        IMenuItem Add(int groupId, int itemId, int order, string title);

        IMenuItem FindItem(int id);

        void Clear();

        void SetGroupDividerEnabled(bool groupDividerEnabled);
    }

    /// <summary>Adds the items of a menu resource of the app (its XML): each item with its id and title.</summary>
    public class MenuInflater : Java.Lang.Object
    {
        private readonly Context _context;

        public MenuInflater(Context context)
        {
            _context = context;
        }

        public void Inflate(int menuRes, IMenu menu)
        {
            XNamespace android = "http://schemas.android.com/apk/res/android";
            foreach (var item in _context.Resources.GetXml(menuRes, "menu").Descendants("item"))
                menu.Add(0, ApkAssets.IdOf((string)item.Attribute(android + "id")), menu.Size(), ApkAssets.Text((string)item.Attribute(android + "title")));
        }
    }
}

namespace Android.Views.Animations
{
    /// <summary>An animation keeps its settings; it ends once, when the host says so (End), telling its listeners.</summary>
    public class Animation : Java.Lang.Object
    {
        public long Duration { get; set; }

        public IInterpolator Interpolator { get; set; }

        /// <summary>The animation resource it was loaded from, or 0.</summary>
        public int ResourceId { get; internal set; }

        public event EventHandler<AnimationEndEventArgs> AnimationEnd;

        public bool HasEnded { get; private set; }

        public void End()
        {
            if (HasEnded)
                return;
            HasEnded = true;
            AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this));
        }

        public class AnimationEndEventArgs : EventArgs
        {
            public AnimationEndEventArgs(Animation animation)
            {
                Animation = animation;
            }

            public Animation Animation { get; }
        }
    }

    public static class AnimationUtils
    {
        /// <summary>The animation of the resource; an id the app has no animation of throws, as on a device.</summary>
        public static Animation LoadAnimation(Context context, int id)
        {
            if (id == 0)
                throw new Android.Content.Res.Resources.NotFoundException($"Animation resource ID #0x{id:x}");
            return new Animation { ResourceId = id };
        }
    }

    public interface IInterpolator : Android.Animation.ITimeInterpolator
    {
    }

    public class AccelerateDecelerateInterpolator : Java.Lang.Object, IInterpolator
    {
    }

    public enum Dimension
    {
        Absolute = 0,
        RelativeToSelf = 1,
        RelativeToParent = 2,
    }

    /// <summary>A move by the deltas given; keeps them.</summary>
    public class TranslateAnimation : Animation
    {
        public TranslateAnimation(Dimension fromXType, float fromXValue, Dimension toXType, float toXValue, Dimension fromYType, float fromYValue, Dimension toYType, float toYValue)
        {
            FromXDelta = fromXValue;
            ToXDelta = toXValue;
            FromYDelta = fromYValue;
            ToYDelta = toYValue;
        }

        public float FromXDelta { get; }

        public float ToXDelta { get; }

        public float FromYDelta { get; }

        public float ToYDelta { get; }
    }
}

namespace Android.Views.Accessibility
{
    public enum EventTypes
    {
        ViewFocused = 8,
        ViewAccessibilityFocused = 32768,
    }
}

namespace Android.Views.InputMethods
{
    public enum ImeAction
    {
        Search = 3,
        Done = 6,
    }

    [Flags]
    public enum HideSoftInputFlags
    {
        None = 0,
        ImplicitOnly = 1,
    }

    /// <summary>This host has no soft keyboard, so there is none to show or hide.</summary>
    public class InputMethodManager : Java.Lang.Object
    {
        public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags) => false;

        public bool ShowSoftInput(View view, ShowFlags flags) => false;
    }

    [Flags]
    public enum ShowFlags
    {
        None = 0,
    }
}

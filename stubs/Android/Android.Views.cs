// Stand-in for Android.Views(.Animations, .InputMethods) (Mono.Android): a view keeps its id, tag,
// visibility, enabled and selected state, layout parameters, padding, size, background, parent and
// its click and touch listeners; a view group keeps its children in order. The window manager knows
// one display. Nothing is drawn and no animation runs: an animation keeps its settings.
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;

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

        public ViewStates Visibility { get; set; }

        public bool Enabled { get; set; } = true;

        public bool Selected { get; set; }

        public string ContentDescription { get; set; }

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
        public bool PerformClick()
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

        /// <summary>A touch on this view: the touch listener sees it first.</summary>
        public virtual bool DispatchTouchEvent(MotionEvent e) => _onTouchListener?.OnTouch(this, e) ?? false;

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
    /// Builds the views of a layout resource. The layouts are the app's resources: the Resources of
    /// the context know how to build each one (see Resources.GetLayout).
    /// </summary>
    public class LayoutInflater : Java.Lang.Object
    {
        public LayoutInflater(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public static LayoutInflater From(Context context) => new(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = Context.Resources.GetLayout(resource)(Context);
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }
    }

    /// <summary>The screen; this host has none drawn, so its size is 0x0 until the host sets one.</summary>
    [Flags]
    public enum WindowManagerFlags
    {
        KeepScreenOn = 0x80,
    }

    /// <summary>An activity's window: keeps its flags.</summary>
    public class Window : Java.Lang.Object
    {
        public WindowManagerFlags Flags { get; private set; }

        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;

        public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;
    }

    public class Display : Java.Lang.Object
    {
        public int Width { get; set; }

        public int Height { get; set; }

        public void GetSize(Point outSize)
        {
            outSize.X = Width;
            outSize.Y = Height;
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

        public WindowMetrics CurrentWindowMetrics => new(new WindowInsets());
    }

    public class WindowMetrics : Java.Lang.Object
    {
        public WindowMetrics(WindowInsets insets)
        {
            WindowInsets = insets;
        }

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

    /// <summary>Recognises a single tap from a down and an up at one place, and tells the listener.</summary>
    public class GestureDetector : Java.Lang.Object
    {
        private readonly IOnGestureListener _listener;
        private MotionEvent _down;

        public GestureDetector(Context context, IOnGestureListener listener)
        {
            _listener = listener;
        }

        public interface IOnGestureListener : IJavaObject
        {
            bool OnSingleTapConfirmed(MotionEvent e);
        }

        public bool OnTouchEvent(MotionEvent e)
        {
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    _down = e;
                    return true;
                case MotionEventActions.Up when _down != null && _down.GetX() == e.GetX() && _down.GetY() == e.GetY():
                    _down = null;
                    return _listener.OnSingleTapConfirmed(e);
                default:
                    return false;
            }
        }

        public class SimpleOnGestureListener : Java.Lang.Object, IOnGestureListener
        {
            public virtual bool OnSingleTapConfirmed(MotionEvent e) => false;
        }
    }
}

namespace Android.Views.Animations
{
    public class Animation : Java.Lang.Object
    {
        public long Duration { get; set; }

        public IInterpolator Interpolator { get; set; }
    }

    public interface IInterpolator : IJavaObject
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

namespace Android.Views.InputMethods
{
    [Flags]
    public enum HideSoftInputFlags
    {
        None = 0,
        ImplicitOnly = 1,
    }

    /// <summary>This host has no soft keyboard, so there is none to hide.</summary>
    public class InputMethodManager : Java.Lang.Object
    {
        public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags) => false;
    }
}

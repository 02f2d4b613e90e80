// Stand-in for the views of UIKit (.NET for iOS): a view keeps its subviews, frame, colours,
// constraints, gesture recognizers and hidden state; labels, image views and controls keep their
// text, image and state, and a control raises its events when the host or a test acts on it
// (SendActionForControlEvents, a search bar's or text field's text). There is no layout engine and
// nothing is drawn: constraints are kept, not solved, and an animation's changes take effect at once.
using CoreAnimation;
using CoreGraphics;
using Foundation;
using ObjCRuntime;

namespace UIKit
{
    public class UIResponder : NSObject
    {
        public UIResponder()
        {
        }

        protected UIResponder(NativeHandle handle) : base(handle)
        {
        }

        public bool IsFirstResponder { get; private set; }

        /// <summary>
        /// This always succeeds here. In UIKit it succeeds only when CanBecomeFirstResponder is
        /// true, which it is not for a plain UIResponder or UIView, and the previous first
        /// responder then resigns.
        /// </summary>
        public virtual bool BecomeFirstResponder() => IsFirstResponder = true;

        public virtual bool ResignFirstResponder()
        {
            IsFirstResponder = false;
            return true;
        }
    }

    public class UIView : UIResponder
    {
        private readonly List<UIView> _subviews = new();
        private readonly List<NSLayoutConstraint> _constraints = new();
        private readonly List<UIGestureRecognizer> _gestureRecognizers = new();
        private CGRect _frame;

        public UIView()
        {
        }

        public UIView(CGRect frame)
        {
            _frame = frame;
        }

        /// <summary>A view made for a native one, as a nib or storyboard makes it.</summary>
        public UIView(IntPtr handle) : base(handle)
        {
        }

        public virtual CGRect Frame
        {
            get => _frame;
            set => _frame = value;
        }

        public virtual CGRect Bounds
        {
            // The origin is always zero here and setting Bounds keeps only the size, while in
            // UIKit the bounds origin can move, as a scroll view's does when it scrolls.
            get => new CGRect(0, 0, _frame.Width, _frame.Height);
            set => _frame.Size = value.Size;
        }

        public virtual CGPoint Center
        {
            get => new CGPoint(_frame.X + _frame.Width / 2, _frame.Y + _frame.Height / 2);
            set => _frame.Location = new CGPoint(value.X - _frame.Width / 2, value.Y - _frame.Height / 2);
        }

        public UIView Superview { get; private set; }

        public UIView[] Subviews => _subviews.ToArray();

        /// <summary>The window the view is in: the one at the top of its superviews, if that is a window.</summary>
        public UIWindow Window
        {
            get
            {
                var view = this;
                while (view.Superview is not null)
                    view = view.Superview;
                return view as UIWindow;
            }
        }

        public virtual bool Hidden { get; set; }

        public virtual UIColor BackgroundColor { get; set; }

        public virtual UIColor TintColor { get; set; }

        public virtual nint Tag { get; set; }

        public virtual bool UserInteractionEnabled { get; set; } = true;

        public virtual UIViewContentMode ContentMode { get; set; }

        public virtual nfloat ContentScaleFactor { get; set; } = 1;

        public virtual bool TranslatesAutoresizingMaskIntoConstraints { get; set; } = true;

        public virtual UIEdgeInsets SafeAreaInsets { get; set; }

        public virtual UIEdgeInsets LayoutMargins { get; set; } = new UIEdgeInsets(8, 8, 8, 8);

        public CALayer Layer { get; } = new CALayer();

        public virtual UIUserInterfaceStyle OverrideUserInterfaceStyle { get; set; }

        public virtual string AccessibilityLabel { get; set; }

        public virtual bool AccessibilityElementsHidden { get; set; }

        public virtual bool ShouldGroupAccessibilityChildren { get; set; }

        /// <summary>Whether the view asked to be drawn again since it was last drawn.</summary>
        public bool NeedsDisplay { get; private set; }

        public NSLayoutConstraint[] Constraints => _constraints.ToArray();

        public UIGestureRecognizer[] GestureRecognizers => _gestureRecognizers.ToArray();

        public virtual void AddSubview(UIView view) => InsertSubview(view, _subviews.Count);

        public void Add(UIView view) => AddSubview(view);

        public virtual void InsertSubview(UIView view, nint atIndex)
        {
            view.RemoveFromSuperview();
            _subviews.Insert((int)Math.Min(atIndex, _subviews.Count), view);
            view.Superview = this;
            if (Window is not null)
                MovedToWindow(view);

            static void MovedToWindow(UIView moved)
            {
                moved.MovedToWindow();
                moved._subviews.ForEach(MovedToWindow);
            }
        }

        /// <summary>Told when the view comes into a window (with a superview that does).</summary>
        public virtual void MovedToWindow()
        {
        }

        public virtual void InsertSubviewBelow(UIView view, UIView siblingSubview)
        {
            var index = _subviews.IndexOf(siblingSubview);
            InsertSubview(view, index < 0 ? _subviews.Count : index);
        }

        public virtual void RemoveFromSuperview()
        {
            // Leaving a window calls no MovedToWindow here, while UIKit also calls it on the view
            // and its subviews when they leave one.
            Superview?._subviews.Remove(this);
            Superview = null;
        }

        public virtual void AddConstraint(NSLayoutConstraint constraint) => _constraints.Add(constraint);

        public virtual void AddConstraints(NSLayoutConstraint[] constraints) => _constraints.AddRange(constraints);

        public virtual void RemoveConstraint(NSLayoutConstraint constraint) => _constraints.Remove(constraint);

        public virtual void RemoveConstraints(NSLayoutConstraint[] constraints) => _constraints.RemoveAll(constraints.Contains);

        public virtual void AddGestureRecognizer(UIGestureRecognizer gestureRecognizer)
        {
            _gestureRecognizers.Add(gestureRecognizer);
            gestureRecognizer.View = this;
        }

        /// <summary>Lays the view out at once: with no layout engine, it only lets the view lay out its subviews.</summary>
        public virtual void LayoutIfNeeded() => LayoutSubviews();

        public virtual void LayoutSubviews()
        {
        }

        public virtual void SetNeedsDisplay() => NeedsDisplay = true;

        /// <summary>Draws the view; nothing calls it here, as nothing is drawn.</summary>
        public virtual void Draw(CGRect rect)
        {
        }

        public virtual void AwakeFromNib()
        {
        }

        public virtual bool EndEditing(bool force)
        {
            foreach (var view in _subviews)
            {
                view.EndEditing(force);
                if (view.IsFirstResponder)
                    view.ResignFirstResponder();
            }
            return true;
        }

        /// <summary>Makes the animation's changes at once, then runs the completion.</summary>
        public static void Animate(double duration, Action animation) => animation();

        public static void Animate(double duration, Action animation, Action completion)
        {
            animation();
            completion?.Invoke();
        }

        public static void Animate(double duration, double delay, UIViewAnimationOptions options, Action animation, Action completion)
            => Animate(duration, animation, completion);
    }

    public class UILabel : UIView
    {
        private NSAttributedString _attributedText;

        public UILabel()
        {
        }

        public UILabel(CGRect frame) : base(frame)
        {
        }

        public UILabel(IntPtr handle) : base(handle)
        {
        }

        /// <summary>
        /// Setting Text later leaves the stored attributed text in place here, so AttributedText
        /// keeps giving the old value, while in UIKit setting text replaces it.
        /// </summary>
        public virtual string Text { get; set; }

        /// <summary>The text with its attributes; setting it sets Text to its string.</summary>
        public virtual NSAttributedString AttributedText
        {
            get => _attributedText ?? new NSAttributedString(Text);
            set
            {
                _attributedText = value;
                Text = value?.Value;
            }
        }

        public virtual UIColor TextColor { get; set; }

        public virtual UIFont Font { get; set; } = UIFont.SystemFontOfSize(17);

        public virtual UITextAlignment TextAlignment { get; set; }

        public virtual nint Lines { get; set; } = 1;

        public virtual UILineBreakMode LineBreakMode { get; set; } = UILineBreakMode.TailTruncation;

        public virtual bool AdjustsFontSizeToFitWidth { get; set; }

        public virtual nfloat MinimumScaleFactor { get; set; }

        public virtual nfloat MinimumFontSize { get; set; }
    }

    public class UIImageView : UIView
    {
        public UIImageView()
        {
        }

        public UIImageView(UIImage image)
        {
            Image = image;
        }

        public UIImageView(CGRect frame) : base(frame)
        {
        }

        public UIImageView(IntPtr handle) : base(handle)
        {
        }

        public virtual UIImage Image { get; set; }
    }

    [Flags]
    public enum UIControlEvent : ulong
    {
        TouchDown = 1 << 0,
        TouchUpInside = 1 << 6,
        ValueChanged = 1 << 12,
        EditingDidBegin = 1 << 16,
        EditingChanged = 1 << 17,
        EditingDidEnd = 1 << 18,
        PrimaryActionTriggered = 1 << 13,
    }

    /// <summary>A control: keeps its state and raises its events when SendActionForControlEvents is done on it.</summary>
    public class UIControl : UIView
    {
        public UIControl()
        {
        }

        public UIControl(CGRect frame) : base(frame)
        {
        }

        public UIControl(IntPtr handle) : base(handle)
        {
        }

        public event EventHandler TouchUpInside;

        public event EventHandler ValueChanged;

        public event EventHandler EditingChanged;

        public event EventHandler EditingDidBegin;

        public event EventHandler EditingDidEnd;

        public virtual bool Enabled { get; set; } = true;

        public virtual bool Selected { get; set; }

        public virtual bool Highlighted { get; set; }

        public virtual UIControlContentHorizontalAlignment HorizontalAlignment { get; set; }

        public UIControlState State => (Enabled ? 0 : UIControlState.Disabled) | (Selected ? UIControlState.Selected : 0) | (Highlighted ? UIControlState.Highlighted : 0);

        /// <summary>Raises the events of the given control events, as a touch or an edit would; a disabled control raises none.</summary>
        public void SendActionForControlEvents(UIControlEvent events)
        {
            if (!Enabled)
                return;
            // TouchDown and PrimaryActionTriggered raise nothing here, since this control has no
            // event for them, while UIKit sends their actions.
            if (events.HasFlag(UIControlEvent.TouchUpInside))
                TouchUpInside?.Invoke(this, EventArgs.Empty);
            if (events.HasFlag(UIControlEvent.ValueChanged))
                ValueChanged?.Invoke(this, EventArgs.Empty);
            if (events.HasFlag(UIControlEvent.EditingDidBegin))
                EditingDidBegin?.Invoke(this, EventArgs.Empty);
            if (events.HasFlag(UIControlEvent.EditingChanged))
                EditingChanged?.Invoke(this, EventArgs.Empty);
            if (events.HasFlag(UIControlEvent.EditingDidEnd))
                EditingDidEnd?.Invoke(this, EventArgs.Empty);
        }
    }

    public enum UIButtonType
    {
        Custom,
        System,
        DetailDisclosure,
        InfoLight,
        InfoDark,
        ContactAdd,
    }

    /// <summary>A button: keeps a title, title colour and image for each state.</summary>
    public class UIButton : UIControl
    {
        private readonly Dictionary<UIControlState, string> _titles = new();
        private readonly Dictionary<UIControlState, UIColor> _titleColors = new();
        private readonly Dictionary<UIControlState, UIImage> _images = new();

        public UIButton()
        {
        }

        /// <summary>
        /// The type is ignored here, while in UIKit it sets the button's style.
        /// </summary>
        public UIButton(UIButtonType type)
        {
        }

        public UIButton(CGRect frame) : base(frame)
        {
        }

        public UIButton(IntPtr handle) : base(handle)
        {
        }

        public UILabel TitleLabel { get; } = new UILabel();

        public UIImageView ImageView { get; } = new UIImageView();

        public virtual UIEdgeInsets TitleEdgeInsets { get; set; }

        public virtual UIEdgeInsets ImageEdgeInsets { get; set; }

        public string CurrentTitle => Title(State);

        public virtual void SetTitle(string title, UIControlState forState)
        {
            _titles[forState] = title;
            // TitleLabel and ImageView follow the state only when a title or image is set, while
            // UIKit also updates them when Selected, Highlighted or Enabled change.
            TitleLabel.Text = CurrentTitle;
        }

        /// <summary>The title for the state, or the normal one when the state has none.</summary>
        public string Title(UIControlState state) => _titles.TryGetValue(state, out var title) ? title : _titles.GetValueOrDefault(UIControlState.Normal);

        /// <summary>Sets the title with its attributes; the title label shows it.</summary>
        public virtual void SetAttributedTitle(NSAttributedString title, UIControlState state) => TitleLabel.AttributedText = title;

        public virtual void SetTitleColor(UIColor color, UIControlState forState) => _titleColors[forState] = color;

        public UIColor TitleColor(UIControlState state) => _titleColors.TryGetValue(state, out var color) ? color : _titleColors.GetValueOrDefault(UIControlState.Normal);

        public virtual void SetImage(UIImage image, UIControlState forState)
        {
            _images[forState] = image;
            ImageView.Image = ImageForState(State);
        }

        public UIImage ImageForState(UIControlState state) => _images.TryGetValue(state, out var image) ? image : _images.GetValueOrDefault(UIControlState.Normal);
    }

    public class UISwitch : UIControl
    {
        public UISwitch()
        {
        }

        public UISwitch(IntPtr handle) : base(handle)
        {
        }

        public virtual bool On { get; set; }
    }

    public class UISlider : UIControl
    {
        /// <summary>
        /// The value is not pinned here, while UIKit keeps a slider's value within its minimum and
        /// maximum, 0 to 1 by default.
        /// </summary>
        public virtual float Value { get; set; }
    }

    public class UIStepper : UIControl
    {
        /// <summary>
        /// The value is not pinned here, while UIKit keeps a stepper's value within its range, 0 to
        /// 100 by default.
        /// </summary>
        public virtual double Value { get; set; }
    }

    public class UIProgressView : UIView
    {
        /// <summary>
        /// The value is not pinned here, while UIKit keeps progress between 0 and 1.
        /// </summary>
        public virtual float Progress { get; set; }
    }

    public class UIPageControl : UIControl
    {
        public UIPageControl()
        {
        }

        public UIPageControl(IntPtr handle) : base(handle)
        {
        }

        public virtual nint Pages { get; set; }

        public virtual nint CurrentPage { get; set; }

        public virtual UIColor PageIndicatorTintColor { get; set; }

        public virtual UIColor CurrentPageIndicatorTintColor { get; set; }
    }

    public class UISegmentedControl : UIControl
    {
        public UISegmentedControl()
        {
        }

        public UISegmentedControl(IntPtr handle) : base(handle)
        {
        }

        public virtual nint SelectedSegment { get; set; }
    }

    public class UIDatePicker : UIControl
    {
        public UIDatePicker()
        {
        }

        public UIDatePicker(IntPtr handle) : base(handle)
        {
        }

        public virtual NSDate Date { get; set; } = NSDate.Now;

        public virtual void SetDate(NSDate date, bool animated) => Date = date;
    }

    public class UITextField : UIControl
    {
        public UITextField()
        {
        }

        public UITextField(IntPtr handle) : base(handle)
        {
        }

        public virtual string Text { get; set; }

        public virtual string Placeholder { get; set; }
    }

    public class NSTextStorage : NSMutableAttributedString
    {
        public NSTextStorage() : base(string.Empty)
        {
        }

        public event EventHandler<NSTextStorageEventArgs> DidProcessEditing;
    }

    public class NSTextStorageEventArgs : EventArgs
    {
    }

    public class UITextView : UIView
    {
        public UITextView()
        {
        }

        public UITextView(IntPtr handle) : base(handle)
        {
        }

        public event EventHandler Started;

        public event EventHandler Ended;

        public event EventHandler Changed;

        /// <summary>
        /// Text is not the string of TextStorage here, and Started, Changed, Ended and
        /// DidProcessEditing are never raised, while in UIKit the text is the storage's string and
        /// editing raises them.
        /// </summary>
        public virtual string Text { get; set; }

        public NSTextStorage TextStorage { get; } = new NSTextStorage();
    }

    public class UISearchBarTextChangedEventArgs : EventArgs
    {
        public UISearchBarTextChangedEventArgs(string searchText)
        {
            SearchText = searchText;
        }

        public string SearchText { get; }
    }

    /// <summary>A search bar: typing (setting Text) raises TextChanged; the host or a test presses search with TapSearchButton.</summary>
    public class UISearchBar : UIView
    {
        private string _text;

        public UISearchBar()
        {
        }

        public UISearchBar(CGRect frame) : base(frame)
        {
        }

        public UISearchBar(IntPtr handle) : base(handle)
        {
        }

        public event EventHandler<UISearchBarTextChangedEventArgs> TextChanged;

        public event EventHandler SearchButtonClicked;

        public virtual string Text
        {
            get => _text;
            set
            {
                // Here every new value raises TextChanged and setting the same text raises
                // nothing, while UIKit raises textDidChange only for the user's typing, not when
                // code sets Text.
                if (_text == value)
                    return;
                _text = value;
                TextChanged?.Invoke(this, new UISearchBarTextChangedEventArgs(value));
            }
        }

        public virtual string Placeholder { get; set; }

        public virtual UIColor BarTintColor { get; set; }

        /// <summary>Done by the host or a test: the search key is pressed.</summary>
        public void TapSearchButton() => SearchButtonClicked?.Invoke(this, EventArgs.Empty);
    }

    public class UIActivityIndicatorView : UIView
    {
        public UIActivityIndicatorView()
        {
        }

        public UIActivityIndicatorView(IntPtr handle) : base(handle)
        {
        }

        public bool IsAnimating { get; private set; }

        public virtual void StartAnimating() => IsAnimating = true;

        public virtual void StopAnimating() => IsAnimating = false;
    }

    public enum UIScrollViewKeyboardDismissMode
    {
        None,
        OnDrag,
        Interactive,
        OnDragWithAccessory,
        InteractiveWithAccessory,
    }

    public class UIScrollView : UIView
    {
        public UIScrollView()
        {
        }

        public UIScrollView(CGRect frame) : base(frame)
        {
        }

        public UIScrollView(IntPtr handle) : base(handle)
        {
        }

        public virtual bool AlwaysBounceVertical { get; set; }

        public virtual bool DelaysContentTouches { get; set; } = true;

        public virtual UIScrollViewKeyboardDismissMode KeyboardDismissMode { get; set; }
    }

    public class UIStackView : UIView
    {
        public UIStackView()
        {
        }

        public UIStackView(IntPtr handle) : base(handle)
        {
        }

        /// <summary>
        /// No list of arranged subviews is kept here, while UIKit keeps one in ArrangedSubviews.
        /// </summary>
        public virtual void AddArrangedSubview(UIView view) => AddSubview(view);
    }

    public enum UIGestureRecognizerState
    {
        Possible,
        Began,
        Changed,
        Ended,
        Cancelled,
        Failed,
        Recognized = Ended,
    }

    /// <summary>
    /// A gesture recognizer on a view. The host or a test does the gesture (Perform): the recognizer
    /// takes its state and location and calls its action.
    /// </summary>
    public abstract class UIGestureRecognizer : NSObject
    {
        private CGPoint _location;

        public UIView View { get; internal set; }

        public UIGestureRecognizerState State { get; private set; }

        public virtual bool Enabled { get; set; } = true;

        /// <summary>Where the gesture is, in the recognizer's view; no other view's coordinates are worked out here.</summary>
        public virtual CGPoint LocationInView(UIView view) => _location;

        /// <summary>Done by the host or a test: the gesture reaches the given state at the given point.</summary>
        public void Perform(UIGestureRecognizerState state, CGPoint location)
        {
            if (!Enabled)
                return;
            State = state;
            _location = location;
            Recognized();
        }

        protected abstract void Recognized();
    }

    public class UITapGestureRecognizer : UIGestureRecognizer
    {
        private readonly Action<UITapGestureRecognizer> _action;

        public UITapGestureRecognizer(Action action)
        {
            _action = _ => action();
        }

        public UITapGestureRecognizer(Action<UITapGestureRecognizer> action)
        {
            _action = action;
        }

        public virtual nuint NumberOfTapsRequired { get; set; } = 1;

        /// <summary>
        /// The action runs for whatever state Perform gives, Possible and Failed included, while
        /// UIKit calls a tap's action only when it is recognized.
        /// </summary>
        protected override void Recognized() => _action?.Invoke(this);
    }

    public class UIPanGestureRecognizer : UIGestureRecognizer
    {
        private readonly Action<UIPanGestureRecognizer> _action;
        private CGPoint _translation;
        private CGPoint _velocity;

        public UIPanGestureRecognizer(Action<UIPanGestureRecognizer> action)
        {
            _action = action;
        }

        public virtual nuint MinimumNumberOfTouches { get; set; } = 1;

        public virtual CGPoint TranslationInView(UIView view) => _translation;

        public virtual CGPoint VelocityInView(UIView view) => _velocity;

        /// <summary>Done by the host or a test: the drag reaches the state, moved by translation since it began, at the velocity.</summary>
        public void Pan(UIGestureRecognizerState state, CGPoint translation, CGPoint velocity)
        {
            _translation = translation;
            _velocity = velocity;
            Perform(state, translation);
        }

        protected override void Recognized() => _action?.Invoke(this);
    }

    public enum NSLayoutAttribute
    {
        NoAttribute,
        Left,
        Right,
        Top,
        Bottom,
        Leading,
        Trailing,
        Width,
        Height,
        CenterX,
        CenterY,
        Baseline,
    }

    public enum NSLayoutRelation
    {
        LessThanOrEqual = -1,
        Equal = 0,
        GreaterThanOrEqual = 1,
    }

    /// <summary>A layout constraint between two items: kept with its values; no layout engine solves it.</summary>
    public class NSLayoutConstraint : NSObject
    {
        public NSLayoutConstraint()
        {
        }

        public NSLayoutConstraint(IntPtr handle) : base(handle)
        {
        }

        public NSObject FirstItem { get; private set; }

        public NSLayoutAttribute FirstAttribute { get; private set; }

        public NSLayoutRelation Relation { get; private set; }

        public NSObject SecondItem { get; private set; }

        public NSLayoutAttribute SecondAttribute { get; private set; }

        public nfloat Multiplier { get; private set; } = 1;

        public virtual nfloat Constant { get; set; }

        public virtual float Priority { get; set; } = 1000;

        /// <summary>
        /// A constraint starts active here, including one from Create, while in UIKit such a
        /// constraint stays inactive until it is activated or added to a view.
        /// </summary>
        public virtual bool Active { get; set; } = true;

        public static NSLayoutConstraint Create(NSObject view1, NSLayoutAttribute attribute1, NSLayoutRelation relation, NSObject view2,
            NSLayoutAttribute attribute2, nfloat multiplier, nfloat constant)
            => new NSLayoutConstraint
            {
                FirstItem = view1,
                FirstAttribute = attribute1,
                Relation = relation,
                SecondItem = view2,
                SecondAttribute = attribute2,
                Multiplier = multiplier,
                Constant = constant,
            };
    }

    /// <summary>A guide for the top or bottom of a controller's content.</summary>
    public class UILayoutGuide : NSObject
    {
    }
}

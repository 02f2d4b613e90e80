/*
 * Moves a bottom panel between its hidden, resting and expanded positions using one layout
 * constraint. The state can be changed from code through IsPanelVisible and IsPanelExpanded, or by
 * a pan on the drag handle. Each change sets the constraint constant, animates the superview's
 * layout so the panel slides there, and then fires PanelOpened, PanelClosed, PanelExpanded or
 * PanelCollapsed. The four _is* flags stop a second animation of the same kind from starting while
 * one is running. The pan handler moves the constraint as the finger moves and sets the same
 * properties once a drag passes a threshold, so gestures and code share one path.
 */
using System;
using CoreGraphics;
using MvvmCross.Platforms.Ios.Binding.Views;
using UIKit;

namespace SytaRio.iOS.Views
{
    public class DraggableViewBehavior
    {
        private bool _isHiding = false;
        private bool _isShowing = false;
        private bool _isExpanding = false;
        private bool _isCollapsing = false;

        public const int DefaultBottomPanelHeight = 102;

        public Action PanelExpanded { get; set; }
        public Action PanelCollapsed { get; set; }
        public Action PanelClosed { get; set; }
        public Action PanelOpened { get; set; }

        private UIView _panel;
        private UIView _dragHandle;
        private UIPanGestureRecognizer _panRecognizer;

        /// <summary>
        /// The constructor calls UpdatePanelHeight, which overwrites both of these initial values
        /// before they are used.
        /// </summary>
        public int BottomPanelExpandedHeight = 200;
        public int BottomPanelHeight = 100 + DefaultBottomPanelHeight;

        /// <summary>
        /// Both values are points of drag translation. A drag past MoveDelta (65) switches state on
        /// distance alone. A drag past SensitivityDelta (15) switches state only when it moves
        /// faster than 600 points per second in the same direction.
        /// </summary>
        public int SensitivityDelta = 15;
        public int MoveDelta = 65;

        private NSLayoutConstraint _bottomPanelConstraint;

        public DraggableViewBehavior(UIView bottomPanel, UIView dragHandler, NSLayoutConstraint bottomPanelConstraint)
        {
            // This runs before the fields are assigned and does not touch the null panel or
            // constraint, because IsPanelVisible starts false. It sets the expanded height to the
            // screen height minus 202, so 812 gives 610.
            UpdatePanelHeight(DefaultBottomPanelHeight);
            _panel = bottomPanel;
            _dragHandle = dragHandler;
            _bottomPanelConstraint = bottomPanelConstraint;

            InitializeGestureHandling();
        }

        /// <summary>
        /// If the panel is visible and collapsed, the new height is applied with a 0.1 s animation,
        /// and _isShowing stays raised so a ShowPanelAnimated call during that time is skipped.
        /// Otherwise the height takes effect on the next show or collapse.
        /// </summary>
        public void UpdatePanelHeight(int bottomPanelHeight)
        {
            BottomPanelHeight = bottomPanelHeight;
            BottomPanelExpandedHeight = (int)(UIScreen.MainScreen.Bounds.Height - 100 - DefaultBottomPanelHeight);

            if (IsPanelVisible && !IsPanelExpanded)
            {
                _isShowing = true;
                _bottomPanelConstraint.Constant = BottomPanelHeight;
                UIView.Animate(0.1, () =>
                {
                    _panel.Superview.LayoutIfNeeded();
                }, () =>
                {
                    _isShowing = false;
                });
            }
        }

        /// <summary>
        /// Assigning the current value again does nothing, so repeated assignments don't restart
        /// the show or hide animation.
        /// </summary>
        public bool IsPanelVisible
        {
            get { return _isPanelVisible; }
            set
            {
                if (_isPanelVisible != value)
                {
                    _isPanelVisible = value;

                    if (value)
                        ShowPanelAnimated();
                    else
                        HidePanelAnimated();
                }
            }
        }

        public bool IsPanelExpanded
        {
            get { return _isPanelExpanded; }
            set
            {
                if (_isPanelExpanded != value)
                {
                    _isPanelExpanded = value;

                    if (value)
                        ExpandPanelAnimated();
                    else
                        CollapsePanelAnimated();
                }
            }
        }

        private bool _isPanelVisible = false;
        private bool _isPanelExpanded = false;

        private void InitializeGestureHandling()
        {
            Action<UIPanGestureRecognizer> panGestureHandler = (recognizer) =>
            {
                if (recognizer.State == UIGestureRecognizerState.Began)
                {
                    HighlightDragHandle(true);
                }

                // Translation is measured from where the gesture began, so each update recomputes
                // the constant from the resting height. For example, a collapsed panel at 102
                // dragged up 40 points gives Y = -40 and a constant of 142.
                var position = recognizer.TranslationInView(_panel);
                var velocity = recognizer.VelocityInView(_panel);

                var isDropPanel = true;

                if (IsPanelExpanded)
                {
                    // While the panel is expanded, only downward drags move it; an upward
                    // translation leaves the constant at its last value.
                    if (position.Y >= 0)
                    {
                        _bottomPanelConstraint.Constant = BottomPanelExpandedHeight - position.Y;
                    }

                    if (position.Y >= MoveDelta ||
                        (position.Y > SensitivityDelta && velocity.Y > 600))
                    {
                        isDropPanel = false;

                        // Disabling the recognizer cancels the pan in progress, so the rest of the
                        // finger's movement stops dragging the panel after the state flips.
                        // Re-enabling it lets the next touch start a new pan.
                        recognizer.Enabled = false;
                        IsPanelExpanded = false;
                        recognizer.Enabled = true;
                    }
                }
                else
                {
                    _bottomPanelConstraint.Constant = BottomPanelHeight - position.Y;

                    // An upward drag past the thresholds expands the panel and a downward one
                    // hides it; a drag between them only follows the finger.
                    if (position.Y <= -MoveDelta ||
                        (position.Y < -SensitivityDelta && velocity.Y < -600))
                    {
                        isDropPanel = false;

                        recognizer.Enabled = false;
                        IsPanelExpanded = true;
                        recognizer.Enabled = true;
                    }
                    else if (position.Y >= MoveDelta ||
                        (position.Y > SensitivityDelta && velocity.Y > 600))
                    {
                        isDropPanel = false;

                        recognizer.Enabled = false;
                        IsPanelVisible = false;
                        recognizer.Enabled = true;
                    }
                }

                if (recognizer.State == UIGestureRecognizerState.Ended ||
                    recognizer.State == UIGestureRecognizerState.Cancelled)
                {
                    // When the finger lifts or the gesture is cancelled, a drag that crossed no
                    // threshold snaps back to the resting height of the current state.
                    if (isDropPanel)
                    {
                        CancelPanelMoveAnimated();
                    }

                    HighlightDragHandle(false);
                }
            };

            _panRecognizer = new UIPanGestureRecognizer(panGestureHandler);
            _panRecognizer.MinimumNumberOfTouches = 1;
            _dragHandle.AddGestureRecognizer(_panRecognizer);
        }

        private void HidePanelAnimated()
        {
            if (!_isHiding)
            {
                _isHiding = true;
                _bottomPanelConstraint.Constant = 0;
                UIView.Animate(0.2, () =>
                {
                    _panel.Superview.LayoutIfNeeded();
                }, () =>
                {
                    _isHiding = false;
                    PanelClosed?.Invoke();
                });
            }
        }

        private void ShowPanelAnimated()
        {
            if (!_isShowing)
            {
                _isShowing = true;
                _bottomPanelConstraint.Constant = BottomPanelHeight;
                UIView.Animate(0.2, () =>
                {
                    _panel.Superview.LayoutIfNeeded();
                }, () =>
                {
                    _isShowing = false;
                    PanelOpened?.Invoke();
                });
            }
        }

        private void CollapsePanelAnimated()
        {
            if (!_isCollapsing)
            {
                _isCollapsing = true;
                _bottomPanelConstraint.Constant = BottomPanelHeight;
                UIView.Animate(0.2, () =>
                {
                    _panel.Superview.LayoutIfNeeded();
                }, () =>
                {
                    _isCollapsing = false;
                    PanelCollapsed?.Invoke();
                });
            }
        }

        private void ExpandPanelAnimated()
        {
            if (!_isExpanding)
            {
                _isExpanding = true;
                _bottomPanelConstraint.Constant = BottomPanelExpandedHeight;
                UIView.Animate(0.2, () =>
                {
                    _panel.Superview.LayoutIfNeeded();
                }, () =>
                {
                    _isExpanding = false;
                    PanelExpanded?.Invoke();
                });
            }
        }

        /// <summary>
        /// Restores the current state's resting position without changing any state or firing a
        /// callback.
        /// </summary>
        public void CancelPanelMoveAnimated()
        {
            _bottomPanelConstraint.Constant = IsPanelExpanded ? BottomPanelExpandedHeight : BottomPanelHeight;
            UIView.Animate(0.1, () => _panel.Superview.LayoutIfNeeded());
        }

        private void HighlightDragHandle(bool highlightOn)
        {
            _dragHandle.BackgroundColor = highlightOn ? UIColor.FromWhiteAlpha(0.8f, 0.5f) : UIColor.Clear;
        }
    }
}

/*
 * Adds left-swipe-to-reveal buttons to RecyclerView rows. While a row is dragged, OnChildDraw asks
 * InstantiateUnderlayButtons for that row's buttons once, caches them, slows the row's movement so
 * it opens only by the buttons' total width, and paints the buttons behind it. OnSwiped then takes
 * the cached list as the open row's buttons. OnTouch sends taps inside the open row to a
 * GestureDetector, whose confirmed single tap hit-tests those buttons; a touch elsewhere closes
 * the row. Rows are closed by queuing their positions and calling NotifyItemChanged.
 * _swipedPosition, _isGestureActive and the queue are shared by all these callbacks.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Java.Lang.Reflect;
using System;
using System.Collections.Generic;

namespace SytaRio.Droid
{
    public partial class SwipeHelper : ItemTouchHelper.SimpleCallback, View.IOnTouchListener
    {
        /// <summary>
        /// Width in pixels given to each button; it sets both how far a row opens and the swipe
        /// threshold.
        /// </summary>
        private const int _buttonWidth = 200;
        private readonly object _lock = new object();
        /// <summary>
        /// Adapter position of the open row, or -1 when none is open.
        /// </summary>
        private int _swipedPosition = -1;
        /// <summary>
        /// Starts at 0.5 and is recomputed in OnSwiped from the open row's button count.
        /// </summary>
        private float _swipeThreshold = 0.5f;
        /// <summary>
        /// True from ActionStateSwipe until ActionStateIdle, so OnTouch and the cleaner stay out of
        /// a drag in progress.
        /// </summary>
        private bool _isGestureActive;

        /// <summary>
        /// Button lists built while drawing, keyed by position; OnSwiped takes one and clears the
        /// rest.
        /// </summary>
        private readonly Dictionary<int, List<UnderlayButton>> _buttonsBuffer;
        /// <summary>
        /// Buttons of the open row, hit-tested on each confirmed tap.
        /// </summary>
        private List<UnderlayButton> _buttons;

        private readonly RecyclerView _recyclerView;
        private readonly GestureDetector.SimpleOnGestureListener _gestureListener;
        private readonly GestureDetector _gestureDetector;
        /// <summary>
        /// Positions whose rows must be redrawn closed; Contains checks before each Enqueue keep
        /// duplicates out.
        /// </summary>
        private readonly Queue<int> _recoverQueue;
        private ItemTouchHelper _itemTouchHelper;
        private StaleAnimationCleaner _staleAnimCleaner;

        /// <summary>
        /// Fills the given list with the buttons for the row at the given position. When it is
        /// null, no buttons are made and the row does not move under the finger.
        /// </summary>
        public System.Action<RecyclerView.ViewHolder, List<UnderlayButton>, int> InstantiateUnderlayButtons;

        /// <summary>
        /// Passing 0 drag directions and only Left makes rows swipeable to the left and never
        /// draggable.
        /// </summary>
        public SwipeHelper(Context context, RecyclerView recyclerView) : base(0, ItemTouchHelper.Left)
        {
            _recyclerView = recyclerView;
            // On a confirmed single tap only the first button whose last drawn area holds the tap
            // fires, and its row is then redrawn.
            _gestureListener = new GestureListener(e => {
                foreach (UnderlayButton button in _buttons)
                {
                    if (button.OnClick(e.GetX(), e.GetY()))
                    {
                        _recyclerView.GetAdapter().NotifyItemChanged(button.Position);
                        break;
                    }
                }
            });
            _gestureDetector = new GestureDetector(context, _gestureListener);
            _recyclerView.SetOnTouchListener(this);

            _recoverQueue = new Queue<int>();
            _buttonsBuffer = new Dictionary<int, List<UnderlayButton>>();
            _buttons = new List<UnderlayButton>();

            _staleAnimCleaner = new StaleAnimationCleaner(this);
            _recyclerView.AddOnItemTouchListener(_staleAnimCleaner);

            // Must come after the fields above are set, because the ItemTouchHelper starts calling
            // this callback once attached.
            AttachSwipe();
        }

        /// <summary>
        /// Walks up the Java class chain and returns the first declared field with that name, or
        /// null if no class declares it.
        /// </summary>
        private static Field FindDeclaredField(Java.Lang.Class type, string name)
        {
            Java.Lang.Class clazz = type;
            while (clazz != null)
            {
                try
                {
                    return clazz.GetDeclaredField(name);
                }
                catch (Java.Lang.NoSuchFieldException)
                {
                }

                clazz = clazz.Superclass;
            }

            return null;
        }

        /// <summary>
        /// Always returns false, so the RecyclerView still handles every touch itself.
        /// </summary>
        public bool OnTouch(View view, MotionEvent e)
        {
            if (_swipedPosition < 0 || _isGestureActive)
                return false;

            // Raw screen coordinates are used because they are compared with the row's global
            // visible rect below.
            Point point = new Point((int)e.RawX, (int)e.RawY);

            var swipedViewHolder = _recyclerView.FindViewHolderForAdapterPosition(_swipedPosition);
            var swipedItem = swipedViewHolder?.ItemView;
            // The open row is not laid out, for example scrolled away, so the touch is ignored.
            if (swipedItem == null)
                return false;

            Rect swipedItemRect = new Rect();
            swipedItem.GetGlobalVisibleRect(swipedItemRect);

            // Down, Up and Move are all passed on because the detector needs the whole sequence to
            // recognise a single tap.
            if (e.Action == MotionEventActions.Down || e.Action == MotionEventActions.Up || e.Action == MotionEventActions.Move)
            {
                // Only the vertical band is checked, so any touch at the open row's height counts
                // as inside it.
                if (swipedItemRect.Top < point.Y && swipedItemRect.Bottom > point.Y)
                    _gestureDetector.OnTouchEvent(e);
                else
                {
                    // A touch outside the open row closes it and clears _swipedPosition.
                    if (!_recoverQueue.Contains(_swipedPosition))
                        _recoverQueue.Enqueue(_swipedPosition);

                    _swipedPosition = -1;
                    RecoverSwipedItem();
                }
            }

            return false;
        }

        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target)
        {
            return false;
        }

        public override void OnSelectedChanged(RecyclerView.ViewHolder viewHolder, int actionState)
        {
            base.OnSelectedChanged(viewHolder, actionState);

            // Other action states, such as drag, leave the flag unchanged.
            if (actionState == ItemTouchHelper.ActionStateSwipe)
            {
                _isGestureActive = true;
            }
            else if (actionState == ItemTouchHelper.ActionStateIdle)
            {
                _isGestureActive = false;
            }
        }

        public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
        {
            int itemSwipedPosition = viewHolder.AdapterPosition;

            // When a different row was open, it is queued so it gets closed; a -1 entry is skipped
            // when the queue is drained.
            if (_swipedPosition != itemSwipedPosition && !_recoverQueue.Contains(_swipedPosition))
            {
                _recoverQueue.Enqueue(_swipedPosition);
            }

            _swipedPosition = itemSwipedPosition;

            // If no buttons were cached for this row, the current list is emptied in place.
            if (_buttonsBuffer.TryGetValue(_swipedPosition, out List<UnderlayButton> underlayButtons))
                _buttons = underlayButtons;
            else
                _buttons.Clear();

            // Clearing the cache makes the next swipe of any row create its buttons again.
            _buttonsBuffer.Clear();

            // For example, two buttons give 0.5 × 2 × 200 = 200, and no buttons give 0.
            _swipeThreshold = 0.5f * _buttons.Count * _buttonWidth;
            RecoverSwipedItem();
        }

        public override float GetSwipeThreshold(RecyclerView.ViewHolder viewHolder)
        {
            return _swipeThreshold;
        }

        /// <summary>
        /// A tenth of the default, so a much slower fling still counts as a swipe.
        /// </summary>
        public override float GetSwipeEscapeVelocity(float defaultValue)
        {
            return 0.1f * defaultValue;
        }

        /// <summary>
        /// Five times the default cap on fling speed that is taken into account.
        /// </summary>
        public override float GetSwipeVelocityThreshold(float defaultValue)
        {
            return 5.0f * defaultValue;
        }

        public override void OnChildDraw(Canvas canvas, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
        {
            int position = viewHolder.AdapterPosition;

            // Holders with no adapter position are not drawn at all.
            if (position < 0)
            return;

            Android.Views.View itemView = viewHolder.ItemView;

            if (isCurrentlyActive && actionState == ItemTouchHelper.ActionStateSwipe)
            {
                _swipedPosition = position;
            }

            // Rows that are neither being dragged nor open have any leftover offset from a
            // recycled view or an earlier animation reset to 0, and the base drawing is skipped.
            if (!isCurrentlyActive && position != _swipedPosition)
            {
                if (itemView.TranslationX != 0)
                    itemView.TranslationX = 0;

                return;
            }

            float limitDX = dX;

            if (actionState == ItemTouchHelper.ActionStateSwipe)
            {
                if (dX < 0)
                {
                    List<UnderlayButton> buffer = new List<UnderlayButton>();

                    // Buttons are created once per position and reused on every frame of the same
                    // drag.
                    if (!_buttonsBuffer.ContainsKey(position))
                    {
                        InstantiateUnderlayButtons?.Invoke(viewHolder, buffer, position);
                        _buttonsBuffer.Add(position, buffer);
                    }
                    else
                    {
                        buffer = _buttonsBuffer[position];
                    }

                    // Scales the finger offset to the buttons' total width. With width 1000 and 2
                    // buttons, dX = -1000 gives -400 and dX = -500 gives -200.
                    limitDX = dX * buffer.Count * _buttonWidth / itemView.Width;
                    DrawButtons(canvas, itemView, buffer, position, limitDX);
                }
            }

            // The row is moved by the scaled offset, so it stops at the buttons' edge.
            base.OnChildDraw(canvas, recyclerView, viewHolder, limitDX, dY, actionState, isCurrentlyActive);
        }

        /// <summary>
        /// Lays buttons out from the row's right edge to the left; the first button in the list
        /// sits rightmost. With dX -400 and 2 buttons, each button is 200 wide.
        /// </summary>
        private void DrawButtons(Canvas canvas, Android.Views.View itemView, List<UnderlayButton> buffer, int position, float dX)
        {
            float right = itemView.Right;
            float dButtonWidth = (-1) * dX / buffer.Count;

            foreach (UnderlayButton button in buffer)
            {
                float left = right - dButtonWidth;
                RectF rect = new RectF(left, itemView.Top, right, itemView.Bottom);
                button.OnDraw(canvas, rect, position);
                right = left;
            }
        }

        /// <summary>
        /// Drains the queue under the lock; NotifyItemChanged rebinds each row, which redraws it
        /// closed.
        /// </summary>
        private void RecoverSwipedItem()
        {
            lock (_lock)
            {
                while (_recoverQueue.Count > 0)
                {
                    int pos = _recoverQueue.Dequeue();
                    if (pos > -1)
                    {
                        _recyclerView.GetAdapter().NotifyItemChanged(pos);
                    }
                }
            }
        }

        /// <summary>
        /// Each call creates a new ItemTouchHelper and attaches it to the same RecyclerView.
        /// </summary>
        public void AttachSwipe()
        {
            _itemTouchHelper = new ItemTouchHelper(this);
            _itemTouchHelper.AttachToRecyclerView(_recyclerView);
        }

        private class StaleAnimationCleaner : Java.Lang.Object, RecyclerView.IOnItemTouchListener
        {
            private readonly SwipeHelper _parent;

            public StaleAnimationCleaner(SwipeHelper parent)
            {
                _parent = parent;
            }

            /// <summary>
            /// Acts only on a finger-down over a row other than the open one, and only while no
            /// swipe is running.
            /// </summary>
            public bool OnInterceptTouchEvent(RecyclerView rv, MotionEvent e)
            {
                if (_parent._isGestureActive || e.Action != MotionEventActions.Down)
                    return false;

                var childView = rv.FindChildViewUnder(e.GetX(), e.GetY());
                if (childView == null)
                    return false;

                RecyclerView.ViewHolder viewHolder = rv.GetChildViewHolder(childView);
                if (viewHolder == null || viewHolder.AdapterPosition == _parent._swipedPosition)
                    return false;

                // Passes the touched row's view to RemoveStaleRecoverAnimation before the new
                // gesture starts.
                _parent.RemoveStaleRecoverAnimation(childView);
                // Never intercepts, so the RecyclerView keeps handling the touch and OnTouchEvent
                // is not called.
                return false;
            }

            public void OnTouchEvent(RecyclerView rv, MotionEvent e) { }
            public void OnRequestDisallowInterceptTouchEvent(bool disallow) { }
        }

        public class UnderlayButton
        {
            public int Position { get; private set; }

            private string _text;
            private Color _color;
            private RectF _clickRegion;
            private System.Action<int> _clickListener;

            public UnderlayButton(string text, Color color, System.Action<int> clickListener)
            {
                _text = text;
                _color = color;
                _clickListener = clickListener;
            }

            /// <summary>
            /// A button can be clicked only after it has been drawn, since OnDraw sets its click
            /// area. The listener gets the position from that last draw.
            /// </summary>
            public bool OnClick(float x, float y)
            {
                if (_clickRegion != null && _clickRegion.Contains(x, y))
                {
                    _clickListener?.Invoke(Position);
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Stores the area and position used later by OnClick, fills the area with the button
            /// colour, then draws the text centred in white.
            /// </summary>
            public void OnDraw(Canvas canvas, RectF rect, int position)
            {
                _clickRegion = rect;
                Position = position;

                Paint paint = new Paint
                {
                    Color = _color
                };
                canvas.DrawRect(rect, paint);

                paint.Color = Color.White;
                DisplayMetrics metrics = Android.App.Application.Context.Resources.DisplayMetrics;
                // Text size is 16 dip converted to pixels for the current screen density.
                paint.TextSize = TypedValue.ApplyDimension(ComplexUnitType.Dip, 16, metrics);
                paint.TextAlign = Paint.Align.Left;

                Rect textRect = new Rect();
                paint.GetTextBounds(_text, 0, _text.Length, textRect);

                float height = rect.Height();
                // Horizontal and baseline offsets centre the text. For example, a 200×100 area
                // with text bounds of width 80, left 2, height 30 and bottom 6 gives x 58 and y
                // 59.
                float width = rect.Width() / 2 - textRect.Width() / 2f - textRect.Left;
                float y = height / 2 + textRect.Height() / 2f - textRect.Bottom;

                canvas.DrawText(_text, rect.Left + width, rect.Top + y, paint);
            }
        }

        public class GestureListener : GestureDetector.SimpleOnGestureListener
        {
            private readonly System.Action<MotionEvent> _singleTapConfirmedAction;

            public GestureListener(System.Action<MotionEvent> singleTapConfirmedAction)
            {
                _singleTapConfirmedAction = singleTapConfirmedAction;
            }

            /// <summary>
            /// Fires only once the detector has ruled out a double tap, and reports the event as
            /// handled.
            /// </summary>
            public override bool OnSingleTapConfirmed(MotionEvent e)
            {
                _singleTapConfirmedAction?.Invoke(e);
                return true;
            }
        }
    }
}

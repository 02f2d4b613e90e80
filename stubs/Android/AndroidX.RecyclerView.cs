// Stand-in for AndroidX.RecyclerView (Xamarin.AndroidX.RecyclerView), which no registry here serves.
// Nothing scrolls: a recycler view lays out every item of its adapter, one view holder each (made
// and bound by the adapter), as its children in order, and lays them out again when the adapter
// says its data changed. Touch listeners and the item touch helper are kept; an item is swiped
// when the host swipes it (SwipeItem), and touches are what the host sends.
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
    public class RecyclerView : ViewGroup
    {
        public const int ScrollStateIdle = 0;
        public const int ScrollStateDragging = 1;
        public const int ScrollStateSettling = 2;

        private readonly List<ViewHolder> _holders = new();
        private readonly List<IOnItemTouchListener> _itemTouchListeners = new();
        private readonly List<OnScrollListener> _scrollListeners = new();
        private readonly List<ItemDecoration> _itemDecorations = new();
        private Adapter _adapter;

        public RecyclerView(Context context) : base(context)
        {
        }

        protected RecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public LayoutManager GetLayoutManager() => LayoutManagerValue;

        public void SetLayoutManager(LayoutManager layout) => LayoutManagerValue = layout;

        private LayoutManager LayoutManagerValue { get; set; }

        public Adapter GetAdapter() => _adapter;

        public virtual void SetAdapter(Adapter adapter)
        {
            if (_adapter != null)
                _adapter.Observers.Remove(this);
            _adapter = adapter;
            adapter?.Observers.Add(this);
            Relayout();
        }

        public void AddItemDecoration(ItemDecoration decor) => _itemDecorations.Add(decor);

        public void AddOnItemTouchListener(IOnItemTouchListener listener) => _itemTouchListeners.Add(listener);

        public void AddOnScrollListener(OnScrollListener listener) => _scrollListeners.Add(listener);

        public ViewHolder FindViewHolderForAdapterPosition(int position) => _holders.FirstOrDefault(h => h.AdapterPosition == position);

        /// <summary>The host's swipe of the item at the position, handled by the item touch helper attached to this list.</summary>
        public void SwipeItem(int position, int direction) => _itemDecorations.OfType<ItemTouchHelper>().Single().Swipe(FindViewHolderForAdapterPosition(position), direction);

        public ViewHolder GetChildViewHolder(View child) => _holders.FirstOrDefault(h => h.ItemView == child);

        /// <summary>The item view whose bounds hold the point, or null.</summary>
        public View FindChildViewUnder(float x, float y)
            => _holders.Select(h => h.ItemView).FirstOrDefault(v => x >= v.Left && x < v.Right && y >= v.Top && y < v.Bottom);

        /// <summary>A touch: the item touch listeners may take it before the view's own listener.</summary>
        public override bool DispatchTouchEvent(MotionEvent e)
        {
            foreach (var listener in _itemTouchListeners.ToList())
            {
                if (listener.OnInterceptTouchEvent(this, e))
                {
                    listener.OnTouchEvent(this, e);
                    return true;
                }
            }
            return base.DispatchTouchEvent(e);
        }

        /// <summary>Tells the scroll listeners that the scroll state changed.</summary>
        public void DispatchScrollStateChanged(int newState)
        {
            foreach (var listener in _scrollListeners.ToList())
                listener.OnScrollStateChanged(this, newState);
        }

        internal void Relayout()
        {
            RemoveAllViews();
            _holders.Clear();
            if (_adapter == null)
                return;
            for (var position = 0; position < _adapter.ItemCount; position++)
            {
                var holder = _adapter.OnCreateViewHolder(this, _adapter.GetItemViewType(position));
                holder.AdapterPosition = position;
                _adapter.OnBindViewHolder(holder, position);
                _holders.Add(holder);
                AddView(holder.ItemView);
            }
        }

        internal void Rebind(int position)
        {
            var holder = FindViewHolderForAdapterPosition(position);
            if (holder != null)
                _adapter.OnBindViewHolder(holder, position);
        }

        public abstract class Adapter : Java.Lang.Object
        {
            protected Adapter()
            {
            }

            protected Adapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            internal List<RecyclerView> Observers { get; } = new();

            public abstract int ItemCount { get; }

            public virtual int GetItemViewType(int position) => 0;

            public virtual long GetItemId(int position) => -1;

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public void NotifyDataSetChanged() => Observers.ToList().ForEach(r => r.Relayout());

            public void NotifyItemChanged(int position) => Observers.ToList().ForEach(r => r.Rebind(position));
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView)
            {
                ItemView = itemView;
            }

            protected ViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            public View ItemView { get; }

            /// <summary>The position of the item bound to this holder; -1 while it is bound to none.</summary>
            public int AdapterPosition { get; internal set; } = -1;
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
            public virtual bool CanScrollVertically() => false;

            public virtual bool CanScrollHorizontally() => false;
        }

        /// <summary>Draws over or under the items; nothing is drawn here unless the host draws the recycler view.</summary>
        public abstract class ItemDecoration : Java.Lang.Object
        {
            public virtual void OnDraw(Canvas c, RecyclerView parent, State state)
            {
            }

            public virtual void OnDrawOver(Canvas c, RecyclerView parent, State state)
            {
            }
        }

        /// <summary>The state of a layout pass: how many items the adapter has.</summary>
        public class State : Java.Lang.Object
        {
            public int ItemCount { get; internal set; }
        }

        public class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }
        }

        public abstract class OnScrollListener : Java.Lang.Object
        {
            public virtual void OnScrollStateChanged(RecyclerView recyclerView, int newState)
            {
            }
        }

        public interface IOnItemTouchListener : IJavaObject
        {
            bool OnInterceptTouchEvent(RecyclerView rv, MotionEvent e);

            void OnTouchEvent(RecyclerView rv, MotionEvent e);

            void OnRequestDisallowInterceptTouchEvent(bool disallowIntercept);
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        public LinearLayoutManager(Context context)
        {
        }

        public LinearLayoutManager(Context context, int orientation, bool reverseLayout)
        {
            Orientation = orientation;
        }

        public int Orientation { get; set; } = Vertical;

        public override bool CanScrollVertically() => Orientation == Vertical;

        public override bool CanScrollHorizontally() => Orientation == Horizontal;
    }

    /// <summary>Swipe and drag of a recycler view's items, by its callback; keeps the view it is attached to.</summary>
    public class ItemTouchHelper : RecyclerView.ItemDecoration
    {
        public const int Left = 4;
        public const int Right = 8;
        public const int ActionStateIdle = 0;
        public const int ActionStateSwipe = 1;
        public const int ActionStateDrag = 2;

        public ItemTouchHelper(Callback callback)
        {
            TouchCallback = callback;
        }

        public Callback TouchCallback { get; }

        public RecyclerView RecyclerView { get; private set; }

        public void AttachToRecyclerView(RecyclerView recyclerView)
        {
            RecyclerView = recyclerView;
            recyclerView?.AddItemDecoration(this);
        }

        /// <summary>
        /// The user swipes the item out across its width (Left or Right): the callback is told the
        /// swipe started, draws the item moved by it, is told of the swipe and that it ended.
        /// </summary>
        internal void Swipe(RecyclerView.ViewHolder viewHolder, int direction)
        {
            var dX = direction == Left ? -viewHolder.ItemView.Width : viewHolder.ItemView.Width;
            TouchCallback.OnSelectedChanged(viewHolder, ActionStateSwipe);
            TouchCallback.OnChildDraw(new Canvas(), RecyclerView, viewHolder, dX, 0, ActionStateSwipe, true);
            TouchCallback.OnSwiped(viewHolder, direction);
            TouchCallback.OnSelectedChanged(null, ActionStateIdle);
        }

        public abstract class Callback : Java.Lang.Object
        {
            public abstract bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target);

            public abstract void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction);

            public virtual void OnSelectedChanged(RecyclerView.ViewHolder viewHolder, int actionState)
            {
            }

            public virtual float GetSwipeThreshold(RecyclerView.ViewHolder viewHolder) => 0.5f;

            public virtual float GetSwipeEscapeVelocity(float defaultValue) => defaultValue;

            public virtual float GetSwipeVelocityThreshold(float defaultValue) => defaultValue;

            /// <summary>Moves the item view by the swipe, as the default drawing does.</summary>
            public virtual void OnChildDraw(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
            {
                viewHolder.ItemView.TranslationX = dX;
                viewHolder.ItemView.TranslationY = dY;
            }
        }

        public abstract class SimpleCallback : Callback
        {
            protected SimpleCallback(int dragDirs, int swipeDirs)
            {
                DragDirs = dragDirs;
                SwipeDirs = swipeDirs;
            }

            public int DragDirs { get; }

            public int SwipeDirs { get; }
        }
    }
}

// Stand-in of Android.Widget adapters and adapter views (Mono.Android): the rows are what the adapter's GetView builds.
using System;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    public interface IAdapter
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface IListAdapter : IAdapter { }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        protected BaseAdapter() { }

        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }

        public override Java.Lang.Object GetItem(int position) => this[position] as Java.Lang.Object;
    }

    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context) { }

        internal abstract IAdapter RawAdapter { get; }

        public event EventHandler<ItemClickEventArgs> ItemClick;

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

        // A tap on row POSITION: ItemClick with the row view the adapter builds for it.
        public bool PerformItemClick(int position)
        {
            var a = RawAdapter ?? throw new InvalidOperationException("The list has no adapter");
            if (position < 0 || position >= a.Count)
                throw new ArgumentOutOfRangeException(nameof(position), "Row " + position + " of a list with " + a.Count + " rows");
            // The row is built anew with a null convertView, so an adapter never gets a recycled
            // view here, unlike Android's lists.
            return PerformItemClick(a.GetView(position, null, this), position, a.GetItemId(position));
        }

        public bool PerformItemClick(View view, int position, long id)
        {
            var h = ItemClick;
            if (h == null) return false;
            h(this, new ItemClickEventArgs(this, view, position, id));
            return true;
        }
    }

    public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        protected AdapterView(Context context) : base(context) { }

        public abstract T Adapter { get; set; }

        internal override IAdapter RawAdapter => Adapter;
    }

    public abstract class AbsListView : AdapterView<IListAdapter>
    {
        // Rows a phone screen shows at once (VisibleItemCount of Scroll).
        const int RowsOnScreen = 5;

        IListAdapter adapter;

        protected AbsListView(Context context) : base(context) { }

        public override IListAdapter Adapter
        {
            get => adapter;
            set { adapter = value; FirstVisiblePosition = 0; }
        }

        public int FirstVisiblePosition { get; private set; }

        public event EventHandler<ScrollEventArgs> Scroll;

        public class ScrollEventArgs : EventArgs
        {
            public ScrollEventArgs(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount)
            {
                View = view;
                FirstVisibleItem = firstVisibleItem;
                VisibleItemCount = visibleItemCount;
                TotalItemCount = totalItemCount;
            }
            public AbsListView View { get; }
            public int FirstVisibleItem { get; }
            public int VisibleItemCount { get; }
            public int TotalItemCount { get; }
        }

        // Scrolls so that row FIRSTVISIBLEITEM is at the top and raises Scroll.
        public void ScrollTo(int firstVisibleItem)
        {
            int total = adapter?.Count ?? 0;
            FirstVisiblePosition = Math.Max(0, firstVisibleItem);
            // At most a fixed five rows count as visible, not a number measured from the layout as
            // on Android: with 12 rows and first row 10, visible is min(5, 12 - 10) = 2.
            int visible = Math.Max(0, Math.Min(RowsOnScreen, total - FirstVisiblePosition));
            Scroll?.Invoke(this, new ScrollEventArgs(this, FirstVisiblePosition, visible, total));
        }

        protected internal override bool AlwaysPrinted => true;

        protected internal override string ScreenText()
        {
            if (adapter == null) return "no adapter";
            int n = adapter.Count;
            return n + (n == 1 ? " row" : " rows") + (FirstVisiblePosition > 0 ? ", first visible " + FirstVisiblePosition : "");
        }

        // Each row as adapter.GetView(i, null, list) builds it, under "[i]".
        protected internal override void PrintContent(ScreenPrinter.Writer w, int depth)
        {
            if (adapter == null) return;
            int n = adapter.Count;
            for (int i = 0; i < n; i++)
            {
                w.Line(depth, "[" + i + "]");
                View row;
                // Each printed row is built with a null convertView, so the adapter never gets a
                // recycled view, as Android would give it.
                try { row = adapter.GetView(i, null, this); }
                catch (Exception e)
                {
                    w.Line(depth + 1, "!! GetView(" + i + ") threw " + e.GetType().Name + ": " + ScreenPrinter.OneLine(e.Message));
                    continue;
                }
                w.Print(row, depth + 1);
            }
        }
    }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }
    }

    public class GridView : AbsListView
    {
        public GridView(Context context) : base(context) { }
    }
}

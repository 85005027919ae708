// Stand-in of Android.Views.MotionEvent (Mono.Android): a touch event with its action, position and times.
namespace Android.Views
{
    public enum MotionEventActions
    {
        Down = 0, Up = 1, Move = 2, Cancel = 3, Outside = 4, PointerDown = 5, PointerUp = 6, Mask = 255,
    }

    public sealed class MotionEvent : Java.Lang.Object
    {
        float x, y;

        MotionEvent() { }

        /// <summary>
        /// Each call makes a new event, where Android's Obtain takes one from a pool of recycled
        /// events.
        /// </summary>
        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState)
            => new MotionEvent { DownTime = downTime, EventTime = eventTime, Action = action, x = x, y = y, MetaState = metaState };

        public static MotionEvent Obtain(MotionEvent other)
            => Obtain(other.DownTime, other.EventTime, other.Action, other.x, other.y, other.MetaState);

        public MotionEventActions Action { get; private set; }
        public MotionEventActions ActionMasked => Action & MotionEventActions.Mask;
        public long DownTime { get; private set; }
        public long EventTime { get; private set; }
        public int MetaState { get; private set; }

        public float GetX() => x;
        public float GetY() => y;

        public override string ToString() => "MotionEvent { action=" + Action + ", x=" + x + ", y=" + y + ", eventTime=" + EventTime + " }";
    }
}

// Stand-in of Android.Views.GestureDetector (Mono.Android): a down/up pair with a fast move becomes OnFling of the listener.
using System;
using Android.Content;

namespace Android.Views
{
    public class GestureDetector : Java.Lang.Object
    {
        // Android's ViewConfiguration values (px here): touch slop, minimum and maximum fling velocity (px/s).
        const float TouchSlop = 8;
        const float MinimumFlingVelocity = 50;
        const float MaximumFlingVelocity = 8000;

        readonly IOnGestureListener listener;
        MotionEvent down, last;
        bool moved;

        public GestureDetector(Context context, IOnGestureListener listener)
        {
            this.listener = listener ?? throw new ArgumentNullException(nameof(listener));
        }

        public interface IOnGestureListener
        {
            bool OnDown(MotionEvent e);
            bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);
            void OnLongPress(MotionEvent e);
            bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);
            void OnShowPress(MotionEvent e);
            bool OnSingleTapUp(MotionEvent e);
        }

        public class SimpleOnGestureListener : Java.Lang.Object, IOnGestureListener
        {
            public virtual bool OnDown(MotionEvent e) => false;
            public virtual bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY) => false;
            public virtual void OnLongPress(MotionEvent e) { }
            public virtual bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY) => false;
            public virtual void OnShowPress(MotionEvent e) { }
            public virtual bool OnSingleTapUp(MotionEvent e) => false;
        }

        /// <summary>
        /// Only down, move, up and cancel are handled, and OnShowPress and OnLongPress are never
        /// called, while Android raises those two from timers.
        /// </summary>
        public bool OnTouchEvent(MotionEvent ev)
        {
            bool handled = false;
            switch (ev.ActionMasked)
            {
                case MotionEventActions.Down:
                    down = MotionEvent.Obtain(ev);
                    last = ev;
                    moved = false;
                    handled = listener.OnDown(ev);
                    break;

                case MotionEventActions.Move:
                    if (down == null) break;
                    if (!moved && Distance(down, ev) > TouchSlop) moved = true;
                    if (moved)
                        handled = listener.OnScroll(down, ev, last.GetX() - ev.GetX(), last.GetY() - ev.GetY());
                    last = ev;
                    break;

                case MotionEventActions.Up:
                    if (down == null) break;
                    if (!moved && Distance(down, ev) > TouchSlop) moved = true;
                    if (!moved)
                        handled = listener.OnSingleTapUp(ev);
                    else
                    {
                        // Velocity of the move from down to up, in px per second.
                        float seconds = Math.Max(1, ev.EventTime - down.EventTime) / 1000f;
                        // Velocity is the average over the whole gesture from down to up, whereas
                        // Android measures it with a VelocityTracker over the latest movement. For
                        // example, 300 px in 200 ms gives 1500 px/s here even if the finger slowed
                        // at the end.
                        float vx = Clamp((ev.GetX() - down.GetX()) / seconds);
                        float vy = Clamp((ev.GetY() - down.GetY()) / seconds);
                        if (Math.Abs(vx) > MinimumFlingVelocity || Math.Abs(vy) > MinimumFlingVelocity)
                            handled = listener.OnFling(down, ev, vx, vy);
                    }
                    down = null;
                    break;

                case MotionEventActions.Cancel:
                    down = null;
                    break;
            }
            return handled;
        }

        static float Clamp(float v) => Math.Max(-MaximumFlingVelocity, Math.Min(MaximumFlingVelocity, v));

        static float Distance(MotionEvent a, MotionEvent b)
        {
            float dx = b.GetX() - a.GetX(), dy = b.GetY() - a.GetY();
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }
    }
}

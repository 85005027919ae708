using System;
using Android.Views;

namespace NorveLio.Classes
{
    /// <summary>
    /// Turns a horizontal fling into LeftEvent (finger moving right, the previous item comes in
    /// from the left) or RightEvent (finger moving left). Short, slow or mostly vertical moves
    /// raise nothing.
    /// </summary>
    public class GestureListener : GestureDetector.SimpleOnGestureListener
    {
        private const int SWIPE_MIN_DISTANCE = 100;
        private const int SWIPE_MIN_VELOCITY = 100;

        public event Action LeftEvent;
        public event Action RightEvent;

        public override bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            if (e1 == null || e2 == null)
                return false;

            float diffX = e2.GetX() - e1.GetX();
            float diffY = e2.GetY() - e1.GetY();

            if (Math.Abs(diffX) <= Math.Abs(diffY) || Math.Abs(diffX) <= SWIPE_MIN_DISTANCE || Math.Abs(velocityX) <= SWIPE_MIN_VELOCITY)
                return false;

            if (diffX > 0)
                LeftEvent?.Invoke();
            else
                RightEvent?.Invoke();
            return true;
        }
    }
}

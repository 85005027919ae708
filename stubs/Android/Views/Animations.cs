// Stand-in of Android.Views.Animations (Mono.Android): AnimationUtils.LoadAnimation keeps the anim resource id; nothing moves.
using Android.Content;

namespace Android.Views.Animations
{
    public class Animation : Java.Lang.Object
    {
        public Animation(int resourceId) { ResourceId = resourceId; }

        // The anim/ resource it was loaded from.
        public int ResourceId { get; }
    }

    public static class AnimationUtils
    {
        public static Animation LoadAnimation(Context context, int id) => new Animation(id);
    }
}

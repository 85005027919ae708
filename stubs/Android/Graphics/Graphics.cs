// Stand-in of Android.Graphics and Android.Graphics.Drawables (Mono.Android): the app imports both and calls nothing of them.
namespace Android.Graphics
{
    public struct Color
    {
        public Color(int argb) { Argb = argb; }
        public int Argb { get; }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
    }
}

using Java.Lang;
using Android.Widget;
using Android.Graphics;

namespace NorveLio
{
    /// <summary>
    /// Caches a news row's three text views and image. It extends Java.Lang.Object so it can be
    /// stored in a View's Tag.
    /// </summary>
    public class MyNewImgViewHolder : Java.Lang.Object
    {
        public TextView TextNewsTitle { get; set; }
        public TextView TextNewsShort { get; set; }
        public TextView TextNewsPublish { get; set; }
        public ImageView ImageNew { get; set; }
    }
}

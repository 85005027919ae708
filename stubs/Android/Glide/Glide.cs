// Stand-in of Com.Bumptech.Glide (Glide 3 binding): Glide.With(ctx).Load(url)...Into(imageView) keeps the URL on the ImageView; nothing is downloaded.
using Android.Content;
using Android.Widget;

namespace Com.Bumptech.Glide
{
    public class Glide : Java.Lang.Object
    {
        public static RequestManager With(Context context) => new RequestManager();
    }

    public class RequestManager : Java.Lang.Object
    {
        public DrawableTypeRequest Load(string url) => new DrawableTypeRequest(url);
    }

    public class DrawableTypeRequest : Java.Lang.Object
    {
        readonly string url;

        internal DrawableTypeRequest(string url) { this.url = url; }

        /// <summary>
        /// The cache strategy is ignored and nothing is cached, unlike Glide, which applies it.
        /// </summary>
        public DrawableTypeRequest DiskCacheStrategy(global::Com.Bumptech.Glide.Load.Engine.DiskCacheStrategy strategy) => this;

        public void Into(ImageView view) => view.SetImageUrl(url);
    }
}

namespace Com.Bumptech.Glide.Load.Engine
{
    public enum DiskCacheStrategy { All, None }
}

// Stand-in of Android.Widget.ImageView and ImageButton (Mono.Android): keeps the image's resource id or the URL Glide loaded.
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Views;

namespace Android.Widget
{
    public class ImageView : View
    {
        string resourceName;

        public ImageView(Context context) : base(context) { }

        // drawable/mipmap resource shown (0 when none).
        public int ImageResourceId { get; private set; }
        // URL loaded by Glide into this view.
        public string ImageUrl { get; private set; }

        public void SetImageResource(int resId)
        {
            ImageResourceId = resId;
            resourceName = null;
            ImageUrl = null;
        }

        internal void SetImageUrl(string url)
        {
            SetImageResource(0);
            ImageUrl = url;
        }

        protected internal override void OnInflate(XElement e, LayoutInflater inflater)
        {
            base.OnInflate(e, inflater);
            var r = ResourceFiles.ParseReference(LayoutInflater.Attr(e, "src") ?? LayoutInflater.AnyAttr(e, "srcCompat"));
            if (r != null)
            {
                // A framework drawable (@android:) gets id 0 here, where Android would show the
                // framework's drawable; its name still prints through resourceName.
                SetImageResource(r.Value.framework ? 0 : ResourceIds.IdOf(r.Value.kind, r.Value.name));
                resourceName = r.Value.kind + "/" + r.Value.name;
            }
        }

        protected internal override string ScreenText()
        {
            if (ImageUrl != null) return ImageUrl;
            if (ImageResourceId != 0) return ResourceIds.ImageNameOf(ImageResourceId) ?? resourceName;
            return resourceName;
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { }
    }
}

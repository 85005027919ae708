// Stand-in of Android.Resource (Mono.Android): the framework ids NorveLio uses, with Android's values.
namespace Android
{
    public sealed partial class Resource
    {
        public sealed partial class Id
        {
            public const int Home = 16908332;       // android.R.id.home
            public const int Content = 16908290;    // android.R.id.content
        }

        public sealed partial class Animation
        {
            public const int FadeIn = 17432576;       // android.R.anim.fade_in
            public const int FadeOut = 17432577;      // android.R.anim.fade_out
            public const int SlideInLeft = 17432578;  // android.R.anim.slide_in_left
            public const int SlideOutRight = 17432579;// android.R.anim.slide_out_right
        }
    }
}

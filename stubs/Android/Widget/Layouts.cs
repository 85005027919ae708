// Stand-in of Android.Widget layouts and plain widgets (Mono.Android): containers and progress bars, without geometry.
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    public class LinearLayout : ViewGroup { public LinearLayout(Context context) : base(context) { } }
    public class RelativeLayout : ViewGroup { public RelativeLayout(Context context) : base(context) { } }
    public class FrameLayout : ViewGroup { public FrameLayout(Context context) : base(context) { } }
    public class ScrollView : FrameLayout { public ScrollView(Context context) : base(context) { } }
    public class ProgressBar : View { public ProgressBar(Context context) : base(context) { } }
}

// Stand-in of Android.Media (Mono.Android): NorveLio imports the namespace but calls nothing in it.
namespace Android.Media
{
    public sealed class AudioManager : Java.Lang.Object
    {
    }
}

// Stand-in of Android.Preferences (Mono.Android): NorveLio imports the namespace but calls nothing in it.
namespace Android.Preferences
{
    public sealed class PreferenceManager : Java.Lang.Object
    {
    }
}

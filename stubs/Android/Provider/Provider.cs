// Stand-in of Android.Provider (Mono.Android): NorveLio imports the namespace but calls nothing in it.
namespace Android.Provider
{
    public sealed class MediaStore : Java.Lang.Object
    {
    }
}

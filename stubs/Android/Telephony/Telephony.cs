// Stand-in of Android.Telephony (Mono.Android): NorveLio imports the namespace but calls nothing in it.
namespace Android.Telephony
{
    public sealed class TelephonyManager : Java.Lang.Object
    {
    }
}

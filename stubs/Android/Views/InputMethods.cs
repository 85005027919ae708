// Stand-in of Android.Views.InputMethods (Mono.Android): the soft keyboard manager; there is no keyboard on the device.
namespace Android.Views.InputMethods
{
    public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }

    public class InputMethodManager : Java.Lang.Object
    {
        public bool HideSoftInputFromWindow(object windowToken, HideSoftInputFlags flags) => windowToken != null;
    }
}

// Stand-in of Android.Widget.Toast (Mono.Android): Show() puts "Toast: TEXT" on the device's log.
using Android.App;
using Android.Content;

namespace Android.Widget
{
    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast : Java.Lang.Object
    {
        Toast(string text, ToastLength duration)
        {
            Text = text;
            Duration = duration;
        }

        public string Text { get; }
        public ToastLength Duration { get; }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text ?? "", duration);

        /// <summary>
        /// Logs the text only; Duration plays no part.
        /// </summary>
        public void Show() => Host.Log("Toast: " + Text);

        public void Cancel() { }
    }
}

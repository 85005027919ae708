// Stand-in of Android.App.DownloadManager (Mono.Android): a completed download is recorded and printed.
using Android.Content;

namespace Android.App
{
    public class DownloadManager : Java.Lang.Object
    {
        public static DownloadManager FromContext(Context context) => new DownloadManager();

        static long lastId;

        // Recorded and printed: the phone's Downloads app would list the file.
        public long AddCompletedDownload(string title, string description, bool isMediaScannerScannable, string mimeType, string path, long length, bool showNotification)
        {
            Host.Log("Download completed: " + title + " (" + mimeType + ", " + length + " bytes) " + path);
            return ++lastId;
        }
    }
}

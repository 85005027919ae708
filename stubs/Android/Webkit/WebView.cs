// Stand-in of Android.Webkit (Mono.Android): a WebView that keeps the URL or HTML it was given; nothing is rendered or fetched.
using Android.Content;
using Android.Views;

namespace Android.Webkit
{
    public class WebView : ViewGroup
    {
        public WebView(Context context) : base(context) { }

        public WebSettings Settings { get; } = new WebSettings();
        public string Url { get; private set; }
        // HTML given to LoadData / LoadDataWithBaseURL.
        public string Data { get; private set; }

        public void LoadUrl(string url)
        {
            Url = url;
            Data = null;
        }

        public void LoadData(string data, string mimeType, string encoding)
        {
            Url = null;
            Data = data;
        }

        /// <summary>
        /// Only the HTML is kept: baseUrl, historyUrl, mimeType and encoding are dropped.
        /// </summary>
        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl)
        {
            Url = null;
            Data = data;
        }

        public void StopLoading() { }

        /// <summary>
        /// The client is dropped, so none of its callbacks is ever called, unlike Android.
        /// </summary>
        public void SetWebChromeClient(WebChromeClient client) { }

        protected internal override string ScreenText()
        {
            if (!string.IsNullOrEmpty(Url)) return Url;
            if (Data == null) return null;
            var d = ScreenPrinter.OneLine(Data);
            return "html " + (d.Length > 200 ? d.Substring(0, 200) + "…" : d);
        }
    }

    public class WebSettings : Java.Lang.Object
    {
        public enum RenderPriority { Normal = 0, High = 1, Low = 2 }
        public enum PluginState { On = 0, OnDemand = 1, Off = 2 }

        public bool JavaScriptEnabled { get; set; }
        public bool UseWideViewPort { get; set; }
        public bool LoadWithOverviewMode { get; set; }
        public bool JavaScriptCanOpenWindowsAutomatically { get; set; }
        public bool DomStorageEnabled { get; set; }
        public bool BuiltInZoomControls { get; set; }
        public bool AllowFileAccess { get; set; }

        public void SetRenderPriority(RenderPriority priority) { }
        public void SetPluginState(PluginState state) { }
    }

    public class WebChromeClient : Java.Lang.Object { }
}

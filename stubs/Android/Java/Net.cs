// Stand-in of Java.Net (Mono.Android): URL and URLConnection over .NET's HttpClient (synchronous, as Java's are).
using System;
using System.IO;
using System.Net.Http;

namespace Java.Net
{
    public class MalformedURLException : Java.IO.IOException
    {
        public MalformedURLException(string message) : base(message) { }
    }

    public class URL : Java.Lang.Object
    {
        readonly Uri uri;

        public URL(string spec)
        {
            if (!Uri.TryCreate(spec, UriKind.Absolute, out uri)) throw new MalformedURLException("no protocol: " + spec);
        }

        public string Protocol => uri.Scheme;
        public string Host => uri.Host;
        public int Port => uri.IsDefaultPort ? -1 : uri.Port;
        public string Path => uri.AbsolutePath;
        public string Query => uri.Query.TrimStart('?');

        public URLConnection OpenConnection() => new HttpURLConnection(uri);

        // As Java's url.openStream(): a new connection, its input stream.
        public Stream OpenStream() => OpenConnection().InputStream;

        public override string ToString() => uri.OriginalString;
    }

    public abstract class URLConnection : Java.Lang.Object
    {
        protected URLConnection(Uri url) { Url = url; }
        protected Uri Url { get; }
        public int ConnectTimeout { get; set; }
        public int ReadTimeout { get; set; }
        public abstract void Connect();
        public abstract int ContentLength { get; }
        public abstract long ContentLengthLong { get; }
        public abstract string ContentType { get; }
        public abstract Stream InputStream { get; }
    }

    public class HttpURLConnection : URLConnection
    {
        /// <summary>
        /// ConnectTimeout and ReadTimeout are never read; every request shares this 30-second
        /// limit, where Java applies them per connection.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        HttpResponseMessage response;

        public HttpURLConnection(Uri url) : base(url) { }

        public string RequestMethod { get; set; } = "GET";

        public override void Connect()
        {
            if (response != null) return;
            // A timeout surfaces as TaskCanceledException, which is not caught here, where Java
            // throws SocketTimeoutException.
            try { response = client.Send(new HttpRequestMessage(new HttpMethod(RequestMethod), Url), HttpCompletionOption.ResponseHeadersRead); }
            catch (HttpRequestException e) { throw new Java.IO.IOException(e.Message); }
        }

        public int ResponseCode { get { Connect(); return (int)response.StatusCode; } }
        public override long ContentLengthLong { get { Connect(); return response.Content.Headers.ContentLength ?? -1; } }
        public override int ContentLength => (int)Math.Min(int.MaxValue, ContentLengthLong);
        public override string ContentType { get { Connect(); return response.Content.Headers.ContentType?.ToString(); } }

        public override Stream InputStream
        {
            get
            {
                Connect();
                var code = (int)response.StatusCode;
                if (code == 404 || code == 410) throw new Java.IO.FileNotFoundException(Url.ToString());
                if (code >= 400) throw new Java.IO.IOException("Server returned HTTP response code: " + code + " for URL: " + Url);
                return response.Content.ReadAsStream();
            }
        }

        public void Disconnect() => response?.Dispose();
    }
}

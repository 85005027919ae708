/*
 * Holds app-wide static settings shared by all screens. These are the version, a notification
 * count, the web service and intranet base addresses, the App Center id, and login values that
 * start null.
 */
namespace NorveLio
{
    public class Vars
    {
        public static string AppVersion { get; set; } = "1.9.12";
        public static int n_notificaciones { get; set; } = 0;
        public static string s_URLWS { get; set; } = "https://webservice.campus.example:8181";
        /// <summary>
        /// Kept without a trailing slash; NotesScreen appends paths that begin with "/".
        /// </summary>
        public static string s_URLIntranet { get; set; } = "https://intranet.campus.example";
        public static string s_IDAppCenter { get; set; } = "APPCENTER_APP_SECRET";
        public static string c_usr { get; set; } = null;
        public static string c_hash { get; set; } = null;
        public static string c_loginobj { get; set; } = null;
    }
}

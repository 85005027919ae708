// The host's part (the device), a stand-in of the phone: starts the app as Android would, takes typed commands
// (taps, text, list items, menus, back, swipes) and prints the screen once the UI thread and background work are quiet.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Views;
using Android.Widget;

namespace NorveLio.Device
{
    /// <summary>
    /// Drives the app as a user on a phone would, with every step running on the UI thread through
    /// Host. The constructor points the app's web service and intranet URLs at the given address.
    /// Start, allowed once, runs the Application class and then the MainLauncher activity. Run
    /// throws until Start has run, and again after Stop; quit or exit stops the phone. Each other
    /// command goes through Exec, where an app exception is reported as a crash and a timeout
    /// becomes a note. Settle then waits for the app to go quiet and renders the activity, its
    /// views, the logged lines, the notes and any dialog.
    /// </summary>
    public class Phone : IDisposable
    {
        public const string Help = "commands: type ID TEXT | tap ID | check ID | item ID N | scroll ID FIRST | menu ITEMID | home | back | swipe left|right | cancel | show | quit";

        bool started, stopped;
        readonly string wsUrl;

        // Points the app's web service and intranet settings at wsUrl (the CampusWS).
        public Phone(string wsUrl)
        {
            this.wsUrl = wsUrl;
            NorveLio.Vars.s_URLWS = wsUrl;
            NorveLio.Vars.s_URLIntranet = wsUrl;
            Host.AppAssembly = typeof(NorveLio.Vars).Assembly;
            // The app's private storage, where it keeps its SQLite file, always exists on a phone. Without the folder
            // .NET returns "" for it and the database would land in the current working folder.
            System.IO.Directory.CreateDirectory(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal, System.Environment.SpecialFolderOption.DoNotVerify));
        }

        // How long (ms) the device waits for the app to become quiet after a command.
        public int QuietTimeoutMillis { get; set; } = 20000;

        public Activity Current => Host.Current;

        // Starts the app: its [Application] class, then the MainLauncher activity. Returns the first screen.
        public string Start()
        {
            if (started) throw new InvalidOperationException("The phone is already started.");
            Host.NoteIdle();
            Host.Start();
            started = true;
            NorveLio.Vars.s_URLWS = wsUrl;
            NorveLio.Vars.s_URLIntranet = wsUrl;
            var notes = new List<string>();
            Exec(() => Host.CreateApplication(), notes);
            var launcher = Host.AppAssembly.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            if (launcher == null) notes.Add("Device: the app has no [Activity(MainLauncher = true)]");
            else Exec(() => Host.App.StartActivity(new Intent(Host.App, launcher)), notes);
            return Settle(notes);
        }

        // Runs one command line; returns the screen printed after it (empty after quit).
        public string Run(string command)
        {
            if (!started) throw new InvalidOperationException("Start the phone first.");
            if (stopped) throw new InvalidOperationException("The phone is stopped.");
            var line = (command ?? "").Trim();
            if (line.Length == 0) return "";
            var parts = line.Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries);
            var verb = parts[0].ToLowerInvariant();
            if (verb == "quit" || verb == "exit") { Stop(); return ""; }
            var notes = new List<string>();
            Host.NoteIdle();
            Exec(() => Do(verb, parts, line, notes), notes);
            return Settle(notes);
        }

        // The current screen, with the lines logged so far (they stay for the next command's output).
        public string Screen() => stopped || !started ? "" : Host.Invoke(() => Render(Host.PeekLog(), new List<string>()));

        public void Stop()
        {
            if (stopped) return;
            stopped = true;
            Host.Stop();
        }

        public void Dispose() => Stop();

        // ---- commands (run on the UI thread) ----

        void Do(string verb, string[] parts, string line, List<string> notes)
        {
            var act = Host.Current;
            string Arg(int i) => parts.Length > i ? parts[i] : null;

            switch (verb)
            {
                case "show":
                    return;
                case "home":
                    if (NoActivity(act, notes)) return;
                    // Unlike the device's Home key on Android, which leaves the app, this passes
                    // the action bar's Home item to the current activity's OnOptionsItemSelected.
                    act.OnOptionsItemSelected(new SimpleMenuItem(Android.Resource.Id.Home, "home"));
                    return;
                case "back":
                    if (NoActivity(act, notes)) return;
                    // With a dialog up, Back cancels the dialog (when it is cancelable), as on Android.
                    var dlg = Host.Dialog;
                    if (dlg != null) { if (dlg.Cancelable) dlg.Cancel(); return; }
                    act.OnBackPressed();
                    return;
                case "cancel":
                    var d = Host.Dialog;
                    if (d == null) notes.Add("Device: no dialog is shown");
                    else if (!d.PressCancel()) notes.Add("Device: the dialog has no Cancel button");
                    return;
                case "swipe":
                    if (NoActivity(act, notes)) return;
                    var dir = Arg(1)?.ToLowerInvariant();
                    if (dir != "left" && dir != "right") { notes.Add("Device: swipe left|right"); return; }
                    float from = dir == "left" ? 800 : 100, to = dir == "left" ? 100 : 800;
                    long t0 = System.Environment.TickCount64;
                    // A real finger swipe on Android sends move events between the down and the
                    // up; this sends only those two events, 100 ms apart, at a fixed height of
                    // 800.
                    act.DispatchTouchEvent(MotionEvent.Obtain(t0, t0, MotionEventActions.Down, from, 800, 0));
                    act.DispatchTouchEvent(MotionEvent.Obtain(t0, t0 + 100, MotionEventActions.Up, to, 800, 0));
                    return;
                case "menu":
                    {
                        if (NoActivity(act, notes) || Arg(1) == null) { if (act != null) notes.Add("Device: menu ITEMID"); return; }
                        var id = ResourceIds.IdOf("id", Arg(1));
                        if (id == 0) { notes.Add("Device: no id named '" + Arg(1) + "'"); return; }
                        var nav = All(act.ContentView).OfType<Android.Support.Design.Widget.NavigationView>()
                            .FirstOrDefault(n => n.Menu?.FindItem(id) != null);
                        if (nav == null) { notes.Add("Device: no drawer menu item '" + Arg(1) + "' on this screen"); return; }
                        nav.PerformItemSelected(id);
                        return;
                    }
                case "tap":
                case "check":
                case "item":
                case "scroll":
                case "type":
                    {
                        if (NoActivity(act, notes)) return;
                        var name = Arg(1);
                        if (name == null) { notes.Add("Device: " + verb + " ID ..."); return; }
                        var v = Find(act, name);
                        if (v == null) { notes.Add("Device: no view '" + name + "' on this screen"); return; }
                        if (!v.IsShown) { notes.Add("Device: view '" + name + "' is not shown"); return; }
                        Act(verb, v, name, Arg(2), notes);
                        return;
                    }
                default:
                    notes.Add("Device: unknown command '" + line + "' — " + Help);
                    return;
            }
        }

        static void Act(string verb, View v, string name, string arg, List<string> notes)
        {
            switch (verb)
            {
                case "tap":
                    if (!v.PerformClick() && !v.Enabled) notes.Add("Device: view '" + name + "' is disabled");
                    return;
                case "type":
                    if (v is EditText et) et.Text = arg ?? "";
                    else notes.Add("Device: '" + name + "' is not a text field");
                    return;
                case "check":
                    if (v is CompoundButton cb) cb.Checked = !cb.Checked;
                    else notes.Add("Device: '" + name + "' is not a check box");
                    return;
                case "item":
                case "scroll":
                    if (!int.TryParse(arg, out var n)) { notes.Add("Device: " + verb + " ID NUMBER"); return; }
                    if (verb == "item")
                    {
                        if (!(v is AdapterView av)) { notes.Add("Device: '" + name + "' is not a list"); return; }
                        var count = av is AbsListView lv ? lv.Adapter?.Count ?? 0 : int.MaxValue;
                        if (n < 0 || n >= count) { notes.Add("Device: '" + name + "' has no row " + n); return; }
                        av.PerformItemClick(n);
                    }
                    else if (v is AbsListView alv) alv.ScrollTo(n);
                    else notes.Add("Device: '" + name + "' is not a list");
                    return;
            }
        }

        static bool NoActivity(Activity act, List<string> notes)
        {
            if (act != null) return false;
            notes.Add("Device: the app shows no screen");
            return true;
        }

        static View Find(Activity act, string name)
        {
            var root = act.ContentView;
            if (root == null) return null;
            var v = root.FindViewWithName(name);
            if (v != null) return v;
            var id = ResourceIds.IdOf("id", name);
            return id == 0 ? null : root.FindViewById(id);
        }

        static IEnumerable<View> All(View v)
        {
            if (v == null) yield break;
            yield return v;
            if (v is ViewGroup g)
                for (int i = 0; i < g.ChildCount; i++)
                    foreach (var c in All(g.GetChildAt(i))) yield return c;
        }

        // ---- running and printing ----

        // Runs on the UI thread; an exception from the app is printed as Android's crash would be.
        void Exec(Action a, List<string> notes)
        {
            try { Host.Invoke(a, QuietTimeoutMillis); }
            catch (TargetInvocationException e) { Host.Crashed(e.InnerException ?? e); }
            catch (TimeoutException) { notes.Add("Device: the UI thread did not answer within " + QuietTimeoutMillis / 1000 + " s"); }
        }

        string Settle(List<string> notes)
        {
            if (!Host.WaitQuiet(QuietTimeoutMillis)) notes.Add("Device: the app was still busy after " + QuietTimeoutMillis / 1000 + " s");
            try { return Host.Invoke(() => Render(Host.TakeLog(), notes), QuietTimeoutMillis); }
            catch (TimeoutException) { return "== (the UI thread is busy)\n" + string.Join("\n", Host.TakeLog().Concat(notes)) + "\n"; }
        }

        static string Render(List<string> logged, List<string> notes)
        {
            var sb = new StringBuilder();
            var act = Host.Current;
            if (act == null) sb.Append("== (no activity: the app shows no screen)\n");
            else
            {
                sb.Append("== ").Append(act.GetType().Name);
                if (!string.IsNullOrEmpty(act.Title)) sb.Append(" — ").Append(act.Title);
                sb.Append('\n');
                try { sb.Append(ScreenPrinter.Print(act.ContentView)); }
                catch (Exception e) { Host.Crashed(e); }
            }
            foreach (var l in logged.Concat(Host.TakeLog()).Concat(notes)) sb.Append(l).Append('\n');
            var d = Host.Dialog;
            if (d != null) sb.Append("Dialog shown: ").Append(d.Describe()).Append('\n');
            return sb.ToString();
        }
    }
}

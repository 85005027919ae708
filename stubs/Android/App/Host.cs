// Stand-in of the Android host (Mono.Android's runtime side): the one UI thread with its queue, the activity back stack,
// the log of what the phone shows besides the screen (toasts, dialogs, intents, analytics), and "quiet" detection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;

namespace Android.App
{
    public static class Host
    {
        sealed class Item { public long Due; public long Seq; public Action Action; }

        static readonly object gate = new object();
        static readonly List<Item> queue = new List<Item>();
        static readonly List<string> log = new List<string>();
        static readonly List<Activity> stack = new List<Activity>();
        static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        static Thread ui;
        static long seq;
        static bool running, executing, handlerSet;
        static int activeTasks, trackedWork, generation;
        static string replaceKey;
        static UiContext uiContext = new UiContext();
        static readonly TrackingScheduler scheduler = new TrackingScheduler();

        public static Assembly AppAssembly { get; set; }
        public static string ResourceDir { get; set; } = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");

        // The app object ([Application] class), once created.
        public static Application App { get; internal set; }
        // The dialog currently shown (top-most), or null.
        public static Dialog Dialog { get { lock (gate) return dialogs.Count > 0 ? dialogs[dialogs.Count - 1] : null; } }
        static readonly List<Dialog> dialogs = new List<Dialog>();

        public static void Post(Action action) => PostDelayed(action, 0);

        public static void PostDelayed(Action action, long delayMillis)
        {
            if (action == null) return;
            lock (gate)
            {
                queue.Add(new Item { Due = clock.ElapsedMilliseconds + Math.Max(0, delayMillis), Seq = seq++, Action = action });
                Monitor.PulseAll(gate);
            }
        }

        public static bool IsUiThread => ui != null && Thread.CurrentThread == ui;

        public static void Log(string line) => Log(line, null);

        // A line with a key replaces the previous line when that one had the same key (progress updates).
        internal static void Log(string line, string key)
        {
            lock (gate)
            {
                if (key != null && key == replaceKey && log.Count > 0) log[log.Count - 1] = line;
                else log.Add(line);
                replaceKey = key;
            }
        }

        // The lines logged since the last call.
        public static List<string> TakeLog()
        {
            lock (gate) { var l = log.ToList(); log.Clear(); replaceKey = null; return l; }
        }

        public static List<string> PeekLog() { lock (gate) return log.ToList(); }

        public static Activity Current { get { lock (gate) return stack.Count > 0 ? stack[stack.Count - 1] : null; } }

        public static IReadOnlyList<Activity> BackStack { get { lock (gate) return stack.ToList(); } }

        // ---- the UI thread ----

        public static void Start()
        {
            lock (gate)
            {
                // One app process per device: the host's state is static.
                if (running) throw new InvalidOperationException("The host is already running (one phone at a time).");
                running = true;
            }
            if (!handlerSet)
            {
                handlerSet = true;
                // An exception no one catches on a worker (async void on the thread pool, a thread) would end the
                // device's process; Android would end the app: it is printed instead.
                System.Runtime.ExceptionServices.ExceptionHandling.SetUnhandledExceptionHandler(ex => { Crashed(ex); return true; });
            }
            activeTasks = 0;
            trackedWork = 0;
            uiContext = new UiContext();
            var gen = ++generation;
            ui = new Thread(() => Loop(gen)) { IsBackground = true, Name = "UI (main)" };
            ui.Start();
        }

        public static void Stop()
        {
            lock (gate) { running = false; Monitor.PulseAll(gate); }
            if (ui != null && !IsUiThread) ui.Join(2000);
            lock (gate) { queue.Clear(); stack.Clear(); dialogs.Clear(); log.Clear(); }
            ui = null;
            App = null;
            // The app's process ends: what the libraries kept in memory goes with it.
            Microsoft.AppCenter.AppCenter.Reset();
            Plugin.KeyChain.KeyChainImplementation.Reset();
        }

        static void Loop(int gen)
        {
            SynchronizationContext.SetSynchronizationContext(uiContext);
            while (true)
            {
                Item next;
                lock (gate)
                {
                    while (true)
                    {
                        if (!running || gen != generation) return;
                        var now = clock.ElapsedMilliseconds;
                        next = null;
                        foreach (var it in queue)
                            if (next == null || it.Due < next.Due || (it.Due == next.Due && it.Seq < next.Seq)) next = it;
                        if (next != null && next.Due <= now) { queue.Remove(next); executing = true; break; }
                        Monitor.Wait(gate, next == null ? 500 : (int)Math.Max(1, Math.Min(500, next.Due - now)));
                    }
                }
                RunTracked(next.Action);
                lock (gate) executing = false;
            }
        }

        // Runs an action on this thread with the tracking scheduler as TaskScheduler.Current, so tasks the app
        // starts from it (new Task(...).Start(), Task.Factory.StartNew) are counted until they finish.
        static void RunTracked(Action action)
        {
            var t = new Task(action);
            try { t.RunSynchronously(scheduler); } catch (Exception e) { Crashed(e); return; }
            if (t.Exception != null) Crashed(t.Exception.InnerExceptions.Count == 1 ? t.Exception.InnerException : t.Exception);
        }

        // Runs on the UI thread and waits for it (the device's commands and screen printing).
        public static T Invoke<T>(Func<T> f, int timeoutMillis = 30000)
        {
            if (IsUiThread) return f();
            T result = default;
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(() => { try { result = f(); } catch (Exception e) { error = e; } finally { done.Set(); } });
                if (!done.Wait(timeoutMillis)) throw new TimeoutException("The UI thread is busy.");
            }
            if (error != null) throw new TargetInvocationException(error.Message, error);
            return result;
        }

        public static void Invoke(Action a, int timeoutMillis = 30000) => Invoke<object>(() => { a(); return null; }, timeoutMillis);

        // "App crashed": Android would end the app; the device prints the exception and keeps the screen.
        public static void Crashed(Exception e)
        {
            while ((e is AggregateException || e is TargetInvocationException) && e.InnerException != null) e = e.InnerException;
            var frame = new System.Diagnostics.StackTrace(e, false).GetFrames()?.Select(f => f.GetMethod())
                .FirstOrDefault(m => m != null && m.DeclaringType != null && m.DeclaringType.Assembly == AppAssembly);
            var where = frame == null ? "" : " (at " + frame.DeclaringType.FullName + "." + frame.Name + ")";
            Log("App crashed: " + e.GetType().FullName + ": " + e.Message + where);
        }

        // ---- quiet ----

        internal static void TaskStarted() => Interlocked.Increment(ref activeTasks);
        internal static void TaskEnded() => Interlocked.Decrement(ref activeTasks);

        static bool Busy(long horizon)
        {
            lock (gate)
            {
                if (executing) return true;
                var limit = clock.ElapsedMilliseconds + horizon;
                if (queue.Any(i => i.Due <= limit)) return true;
            }
            if (Volatile.Read(ref activeTasks) > 0 || Volatile.Read(ref trackedWork) > 0 || uiContext.Operations > 0) return true;
            if (ThreadPool.PendingWorkItemCount > 0) return true;
            return BusyWorkers() > idleWorkers;
        }

        static int idleWorkers;

        static int BusyWorkers()
        {
            ThreadPool.GetMaxThreads(out var maxW, out _);
            ThreadPool.GetAvailableThreads(out var availW, out _);
            return maxW - availW;
        }

        // Notes how many pool threads the process keeps busy while the app is idle (a test runner's own loops,
        // the caller): only workers beyond those count as the app's background work.
        public static void NoteIdle()
        {
            var least = BusyWorkers();
            for (int i = 0; i < 5; i++) { Thread.Sleep(5); least = Math.Min(least, BusyWorkers()); }
            idleWorkers = least;
        }

        // Waits until the UI thread has nothing due (within ~1.5 s), no AsyncTask runs and no background work is left,
        // steadily for 200 ms. Returns false on timeout.
        public static bool WaitQuiet(int timeoutMillis = 20000)
        {
            var start = clock.ElapsedMilliseconds;
            long quietSince = -1;
            while (clock.ElapsedMilliseconds - start < timeoutMillis)
            {
                Thread.Sleep(20);
                var busy = Busy(1500);
                var now = clock.ElapsedMilliseconds;
                if (busy) quietSince = -1;
                else if (quietSince < 0) quietSince = now;
                else if (now - quietSince >= 200) return true;
            }
            return false;
        }

        sealed class UiContext : SynchronizationContext
        {
            int ops;
            public int Operations => Volatile.Read(ref ops);
            public override void Post(SendOrPostCallback d, object state) => Host.Post(() => d(state));
            public override void Send(SendOrPostCallback d, object state) => Invoke(() => d(state));
            public override void OperationStarted() => Interlocked.Increment(ref ops);
            public override void OperationCompleted() => Interlocked.Decrement(ref ops);
            public override SynchronizationContext CreateCopy() => this;
        }

        sealed class TrackingScheduler : TaskScheduler
        {
            protected override void QueueTask(Task task)
            {
                Interlocked.Increment(ref trackedWork);
                ThreadPool.UnsafeQueueUserWorkItem(_ =>
                {
                    try { TryExecuteTask(task); }
                    finally { Interlocked.Decrement(ref trackedWork); }
                }, null);
            }

            protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued) => !taskWasPreviouslyQueued && TryExecuteTask(task);

            protected override IEnumerable<Task> GetScheduledTasks() => Array.Empty<Task>();
        }

        // ---- dialogs ----

        internal static void DialogShown(Dialog d) { lock (gate) { dialogs.Remove(d); dialogs.Add(d); } }
        internal static void DialogGone(Dialog d) { lock (gate) dialogs.Remove(d); }

        // ---- the application and the activities ----

        // Creates the app's [Application] class through its (IntPtr, JniHandleOwnership) constructor and starts it.
        public static Application CreateApplication()
        {
            var type = AppAssembly?.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ApplicationAttribute>() != null && typeof(Application).IsAssignableFrom(t));
            Application app;
            if (type == null) app = new Application();
            else app = (Application)Activator.CreateInstance(type, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null,
                new object[] { IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer }, null);
            App = app;
            app.OnCreate();
            return app;
        }

        // Android ends the process: the activities go (no callbacks run), the device says so.
        internal static void ExitApp(int status)
        {
            lock (gate) { stack.Clear(); dialogs.Clear(); queue.Clear(); }
            Log("App exited (JavaSystem.Exit(" + status + "))");
        }

        static readonly string[] browsable = { "http", "https", "file", "content", "mailto", "tel", "geo" };

        // Context.StartActivity: always handled later on the UI thread, as Android does.
        internal static void StartActivity(Intent intent)
        {
            if (intent == null) throw new ArgumentNullException(nameof(intent));
            if (intent.ComponentType == null)
            {
                var data = intent.Data;
                var scheme = data?.Scheme;
                if (intent.Action == null || (scheme != null && !browsable.Contains(scheme.ToLowerInvariant())))
                    throw new ActivityNotFoundException("No Activity found to handle " + intent);
                Log("Intent: " + intent.Action + (data != null ? " " + data : "") + (intent.Type != null ? " " + intent.Type : ""));
                return;
            }
            var copy = intent;
            Post(() => Launch(copy));
        }

        static void Launch(Intent intent)
        {
            var type = intent.ComponentType;
            if ((intent.Flags & ActivityFlags.ClearTop) != 0)
            {
                int idx;
                lock (gate) idx = stack.FindLastIndex(a => a.GetType() == type);
                if (idx >= 0)
                    while (true)
                    {
                        Activity top;
                        lock (gate) { if (stack.Count <= idx) break; top = stack[stack.Count - 1]; stack.RemoveAt(stack.Count - 1); }
                        top.PerformPause();
                        top.PerformDestroy();
                    }
            }
            var below = Current;
            below?.PerformPause();
            var act = (Activity)Activator.CreateInstance(type, true);
            act.Intent = intent;
            lock (gate) stack.Add(act);
            act.PerformCreate();
            if (act.IsFinishing) { Remove(act); return; }
            act.PerformResume();
            if (below != null && below.NoHistory) { lock (gate) stack.Remove(below); below.PerformDestroy(); }
        }

        // Activity.Finish: the activity leaves the stack; if it was on top, the one below comes back.
        internal static void Finish(Activity act) => Post(() => Remove(act));

        static void Remove(Activity act)
        {
            bool wasTop;
            lock (gate)
            {
                if (!stack.Contains(act)) return;
                wasTop = stack[stack.Count - 1] == act;
                stack.Remove(act);
            }
            act.PerformPause();
            act.PerformDestroy();
            if (wasTop) Current?.PerformResume();
        }
    }
}

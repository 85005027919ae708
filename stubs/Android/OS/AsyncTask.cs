// Stand-in of Android.OS.AsyncTask (Mono.Android): OnPreExecute on the UI thread, DoInBackground on a worker
// (tasks run one after another, as Android's default serial executor does), PublishProgress -> OnProgressUpdate
// and OnPostExecute / OnCancelled back on the UI thread.
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;

namespace Android.OS
{
    public enum AsyncTaskStatus { Pending, Running, Finished }

    public abstract class AsyncTask : Java.Lang.Object
    {
        static readonly object serialGate = new object();
        static Task serial = Task.CompletedTask;
        volatile bool cancelled;

        public AsyncTaskStatus GetStatus() => Status;
        public AsyncTaskStatus Status { get; private set; } = AsyncTaskStatus.Pending;
        public bool IsCancelled => cancelled;

        protected abstract Java.Lang.Object DoInBackground(params Java.Lang.Object[] native_parms);
        protected virtual void OnPreExecute() { }
        protected virtual void OnPostExecute(Java.Lang.Object result) { }
        protected virtual void OnProgressUpdate(params Java.Lang.Object[] values) { }
        protected virtual void OnCancelled() { }
        protected virtual void OnCancelled(Java.Lang.Object result) => OnCancelled();

        /// <summary>
        /// The argument is ignored and the worker is never interrupted: only the flag is set, so
        /// DoInBackground still runs, even when cancelled before it began, and OnCancelled then
        /// takes OnPostExecute's place.
        /// </summary>
        public bool Cancel(bool mayInterruptIfRunning)
        {
            if (Status == AsyncTaskStatus.Finished || cancelled) return false;
            cancelled = true;
            return true;
        }

        public AsyncTask Execute(params Java.Lang.Object[] @params)
        {
            if (Status != AsyncTaskStatus.Pending)
                throw new InvalidOperationException("Cannot execute task: the task " + (Status == AsyncTaskStatus.Running ? "is already running." : "has already been executed (a task can be executed only once)"));
            Status = AsyncTaskStatus.Running;
            Host.TaskStarted();
            // Off the UI thread, Android runs OnPreExecute on the calling thread before returning;
            // here it is posted to the UI thread instead.
            if (Host.IsUiThread) Begin(@params);
            else Host.Post(() => Begin(@params));
            return this;
        }

        void Begin(Java.Lang.Object[] @params)
        {
            try { OnPreExecute(); }
            catch { Host.TaskEnded(); Status = AsyncTaskStatus.Finished; throw; }
            lock (serialGate)
                serial = serial.ContinueWith(_ => Background(@params), TaskScheduler.Default);
        }

        void Background(Java.Lang.Object[] @params)
        {
            Java.Lang.Object result;
            try { result = DoInBackground(@params); }
            catch (Exception e)
            {
                // Android: "An error occurred while executing doInBackground()" ends the app.
                Host.Crashed(e);
                Status = AsyncTaskStatus.Finished;
                Host.Post(Host.TaskEnded);
                return;
            }
            Host.Post(() =>
            {
                try
                {
                    if (cancelled) OnCancelled(result);
                    else OnPostExecute(result);
                }
                finally { Status = AsyncTaskStatus.Finished; Host.TaskEnded(); }
            });
        }

        protected void PublishProgress(params Java.Lang.Object[] values)
        {
            if (!cancelled) Host.Post(() => OnProgressUpdate(values));
        }
    }

    public abstract class AsyncTask<TParams, TProgress, TResult> : AsyncTask
    {
        protected abstract TResult RunInBackground(params TParams[] @params);

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] native_parms) =>
            Java.Lang.Object.FromValue(RunInBackground(native_parms.Select(Java.Lang.Object.ToValue<TParams>).ToArray()));

        protected virtual void OnPostExecute(TResult result) { }
        protected override void OnPostExecute(Java.Lang.Object result) => OnPostExecute(Java.Lang.Object.ToValue<TResult>(result));

        protected virtual void OnProgressUpdate(params TProgress[] values) { }
        protected override void OnProgressUpdate(params Java.Lang.Object[] values) => OnProgressUpdate(values.Select(Java.Lang.Object.ToValue<TProgress>).ToArray());

        protected virtual void OnCancelled(TResult result) => OnCancelled();
        protected override void OnCancelled(Java.Lang.Object result) => OnCancelled(Java.Lang.Object.ToValue<TResult>(result));

        public AsyncTask<TParams, TProgress, TResult> Execute(params TParams[] @params)
        {
            base.Execute((@params ?? new TParams[0]).Select(p => Java.Lang.Object.FromValue(p)).ToArray());
            return this;
        }

        protected void PublishProgress(params TProgress[] values)
        {
            if (!IsCancelled) Host.Post(() => OnProgressUpdate(values));
        }
    }
}

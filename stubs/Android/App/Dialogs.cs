// Stand-in of Android.App.Dialog, AlertDialog and ProgressDialog (Mono.Android): dialogs are printed by the device
// when shown, updated and dismissed; the device's `cancel` presses the Cancel (negative) button.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;

namespace Android.App
{
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        public Dialog(Context context) { Context = context; }

        public Context Context { get; }
        public string Title { get; private set; }
        public bool IsShowing { get; private set; }
        public bool Cancelable { get; private set; } = true;

        public event EventHandler CancelEvent;
        public event EventHandler DismissEvent;

        public virtual void SetTitle(string title) { Title = title; }
        public void SetCancelable(bool flag) { Cancelable = flag; }
        /// <summary>
        /// Ignored in this stub; on Android it decides whether a touch outside the window cancels
        /// the dialog.
        /// </summary>
        public void SetCanceledOnTouchOutside(bool cancel) { }

        public virtual void Show()
        {
            IsShowing = true;
            Host.DialogShown(this);
            Host.Log("Dialog: " + Describe());
        }

        public virtual void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            Host.DialogGone(this);
            Host.Log("Dialog dismissed: " + Head());
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        public virtual void Cancel()
        {
            CancelEvent?.Invoke(this, EventArgs.Empty);
            Dismiss();
        }

        /// <summary>
        /// Dismisses here and raises DismissEvent; on Android, hide only hides the window, leaving
        /// the dialog able to be shown again without calling the dismiss listener.
        /// </summary>
        public void Hide() => Dismiss();

        // The device's `cancel`: the negative button if there is one, else Back (when cancelable). False when nothing happens.
        public virtual bool PressCancel()
        {
            if (!Cancelable) return false;
            Cancel();
            return true;
        }

        internal string Head() => string.Join(" / ", new[] { Title, MessageText }.Where(s => !string.IsNullOrEmpty(s)));

        internal virtual string MessageText => null;

        // One line: "title / message", plus buttons and progress where there are some.
        public virtual string Describe() => Head();
    }

    public class AlertDialog : Dialog
    {
        protected readonly SortedDictionary<int, (string Text, EventHandler<DialogClickEventArgs> Handler)> buttons =
            new SortedDictionary<int, (string, EventHandler<DialogClickEventArgs>)>();

        public AlertDialog(Context context) : base(context) { }

        public string Message { get; private set; }
        internal override string MessageText => Message;

        public virtual void SetMessage(string message) { Message = message; }

        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler) => buttons[whichButton] = (text, handler);
        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) => buttons[(int)DialogButtonType.Positive] = (text, handler);
        public void SetButton2(string text, EventHandler<DialogClickEventArgs> handler) => buttons[(int)DialogButtonType.Negative] = (text, handler);

        public override string Describe()
        {
            var b = buttons.Count == 0 ? "" : " [" + string.Join("] [", buttons.Reverse().Select(kv => kv.Value.Text)) + "]";
            return Head() + b;
        }

        // A dialog button: runs its handler, then the dialog goes (as Android's AlertController does).
        public bool Press(DialogButtonType which)
        {
            if (!buttons.TryGetValue((int)which, out var b)) return false;
            b.Handler?.Invoke(this, new DialogClickEventArgs((int)which));
            Dismiss();
            return true;
        }

        public override bool PressCancel() => Press(DialogButtonType.Negative) || base.PressCancel();
    }

    public enum ProgressDialogStyle
    {
        Spinner = 0,
        Horizontal = 1,
    }

    public class ProgressDialog : AlertDialog
    {
        int progress;
        string numberFormat;

        public ProgressDialog(Context context) : base(context) { }

        public bool Indeterminate { get; set; }
        public int Max { get; set; } = 100;
        public ProgressDialogStyle Style { get; private set; }

        /// <summary>
        /// Not clamped here, unlike Android's progress bar, which keeps the value between 0 and
        /// Max.
        /// </summary>
        public int Progress
        {
            get => progress;
            set
            {
                if (value == progress) return;
                progress = value;
                if (IsShowing) Host.Log("Dialog progress: " + ProgressText(), "progress:" + GetHashCode());
            }
        }

        public void SetProgressStyle(ProgressDialogStyle style) { Style = style; }
        public void SetProgressNumberFormat(string format) { numberFormat = format; }
        public void IncrementProgressBy(int diff) => Progress += diff;

        string ProgressText()
        {
            var pct = Max > 0 ? progress * 100 / Max : progress;
            return pct + "%" + (string.IsNullOrEmpty(numberFormat) ? "" : " (" + numberFormat.Replace("%1d", progress.ToString()).Replace("%2d", Max.ToString()) + ")");
        }

        public override string Describe() =>
            base.Describe() + (Style == ProgressDialogStyle.Horizontal && !Indeterminate ? " — " + ProgressText() : "");

        /// <summary>
        /// The dialog stays cancelable in this stub; Android's three-argument ProgressDialog.show
        /// makes it not cancelable.
        /// </summary>
        public static ProgressDialog Show(Context context, string title, string message)
        {
            var d = new ProgressDialog(context);
            d.SetTitle(title);
            d.SetMessage(message);
            d.Show();
            return d;
        }
    }
}

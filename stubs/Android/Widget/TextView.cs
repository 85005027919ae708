// Stand-in of Android.Widget text views (Mono.Android): TextView, EditText, Button, CompoundButton, CheckBox.
using System;
using System.Xml.Linq;
using Android.Content;
using Android.Text;
using Android.Text.Method;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        string text = "";

        public TextView(Context context) : base(context) { }

        public enum BufferType { Normal = 0, Spannable = 1, Editable = 2 }

        public string Text
        {
            get => text;
            set => text = value ?? "";
        }

        public string Hint { get; set; }
        public IMovementMethod MovementMethod { get; set; }
        // android:inputType="textPassword" (the screen shows dots).
        public bool IsPassword { get; set; }

        /// <summary>
        /// Only the plain text is kept: spans and the buffer type are dropped, unlike Android.
        /// </summary>
        public void SetText(ISpanned text, BufferType type) => Text = text?.ToString();

        protected internal override void OnInflate(XElement e, LayoutInflater inflater)
        {
            base.OnInflate(e, inflater);
            var t = LayoutInflater.Attr(e, "text");
            if (t != null) Text = Android.Content.Res.ResourceFiles.Text(t);
            var h = LayoutInflater.Attr(e, "hint");
            if (h != null) Hint = Android.Content.Res.ResourceFiles.Text(h);
            var input = LayoutInflater.Attr(e, "inputType") ?? "";
            // Any inputType containing Password counts, textVisiblePassword included, which
            // Android shows as plain text.
            if (input.IndexOf("Password", StringComparison.OrdinalIgnoreCase) >= 0 || LayoutInflater.Attr(e, "password") == "true")
                IsPassword = true;
        }

        protected internal override string ScreenText()
        {
            if (Text.Length == 0) return Hint != null ? "(" + Hint + ")" : null;
            return IsPassword ? new string('•', Text.Length) : Text;
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
    }

    public class CompoundButton : Button
    {
        public CompoundButton(Context context) : base(context) { }

        public bool Checked { get; set; }

        protected override void OnClickAction() => Checked = !Checked;

        protected internal override void OnInflate(XElement e, LayoutInflater inflater)
        {
            base.OnInflate(e, inflater);
            Checked = LayoutInflater.Attr(e, "checked") == "true";
        }

        protected internal override string ScreenText() => (Checked ? "[x] " : "[ ] ") + (base.ScreenText() ?? "");
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
    }
}

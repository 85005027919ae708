// Stand-in of Clans.Fab (FloatingActionButton library binding): floating menus and buttons with their shown/hidden and open state.
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Views;
using Android.Views.Animations;

namespace Clans.Fab
{
    public class FloatingActionButton : Android.Widget.ImageButton
    {
        public FloatingActionButton(Context context) : base(context) { }

        public string LabelText { get; private set; }
        public int ColorNormalResId { get; private set; }

        public void Show(bool animate) => Visibility = ViewStates.Visible;
        public void Hide(bool animate) => Visibility = ViewStates.Invisible;
        public void SetColorNormalResId(int colorResId) => ColorNormalResId = colorResId;
        public void SetShowAnimation(Animation showAnimation) { }
        public void SetHideAnimation(Animation hideAnimation) { }

        protected internal override void OnInflate(XElement e, LayoutInflater inflater)
        {
            base.OnInflate(e, inflater);
            var label = LayoutInflater.AnyAttr(e, "fab_label");
            if (label != null) LabelText = ResourceFiles.Text(label);
        }

        protected internal override string ScreenText() => LabelText ?? base.ScreenText();
    }

    // The menu's buttons are its children in the layout; they show only while the menu is open (tap the menu to open it).
    public class FloatingActionMenu : Android.Views.ViewGroup
    {
        public FloatingActionMenu(Context context) : base(context) { }

        public string MenuButtonLabelText { get; private set; }
        public bool IsOpened { get; private set; }
        public bool IconAnimated { get; set; } = true;
        public int MenuButtonColorNormalResId { get; private set; }

        public void SetMenuButtonColorNormalResId(int colorResId) => MenuButtonColorNormalResId = colorResId;
        public void SetMenuButtonShowAnimation(Animation showAnimation) { }
        public void SetMenuButtonHideAnimation(Animation hideAnimation) { }

        // Closes the menu if open and hides it (menu button included).
        public void HideMenu(bool animate)
        {
            if (IsOpened) SetOpened(false);
            Visibility = ViewStates.Invisible;
        }

        public void ShowMenu(bool animate) => Visibility = ViewStates.Visible;

        void SetOpened(bool open)
        {
            IsOpened = open;
            for (int i = 0; i < ChildCount; i++)
                GetChildAt(i).Visibility = open ? ViewStates.Visible : ViewStates.Invisible;
        }

        // A tap on the menu button opens or closes the menu.
        protected override void OnClickAction() => SetOpened(!IsOpened);

        protected internal override void OnInflate(XElement e, LayoutInflater inflater)
        {
            base.OnInflate(e, inflater);
            var label = LayoutInflater.AnyAttr(e, "menu_labelText") ?? LayoutInflater.AnyAttr(e, "menu_fab_label");
            if (label != null) MenuButtonLabelText = ResourceFiles.Text(label);
        }

        protected internal override void OnFinishInflate() => SetOpened(false);

        protected internal override string ScreenText() => ((MenuButtonLabelText ?? "") + (IsOpened ? " [open]" : " [closed]")).Trim();
    }
}

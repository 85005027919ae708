// Stand-in of Android.Views menus (Mono.Android): IMenu, IMenuItem, MenuInflater (menu/NAME.xml), and plain implementations.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;

namespace Android.Views
{
    public interface IMenuItem
    {
        int ItemId { get; }
        string Title { get; }
        bool IsChecked { get; }
        IMenuItem SetTitle(string title);
        IMenuItem SetChecked(bool @checked);
    }

    public interface IMenu
    {
        int Size();
        IMenuItem GetItem(int index);
        IMenuItem FindItem(int id);
        IMenuItem Add(int groupId, int itemId, int order, string title);
    }

    public class SimpleMenuItem : Java.Lang.Object, IMenuItem
    {
        public SimpleMenuItem(int itemId, string title)
        {
            ItemId = itemId;
            Title = title;
        }

        public int ItemId { get; }
        public string Title { get; private set; }
        public bool IsChecked { get; private set; }
        // The @+id name from the menu file.
        public string IdName { get; set; }

        public IMenuItem SetTitle(string title) { Title = title; return this; }
        public IMenuItem SetChecked(bool @checked) { IsChecked = @checked; return this; }

        public override string ToString() => Title;
    }

    // The items of a menu, flattened (groups and submenus in file order).
    public class SimpleMenu : Java.Lang.Object, IMenu
    {
        readonly List<SimpleMenuItem> items = new List<SimpleMenuItem>();

        public IReadOnlyList<SimpleMenuItem> Items => items;
        public int Size() => items.Count;
        public IMenuItem GetItem(int index) => items[index];
        public IMenuItem FindItem(int id) => items.FirstOrDefault(i => i.ItemId == id);

        /// <summary>
        /// groupId and order are ignored, so items stay in the order they are added, unlike
        /// Android, which sorts menu items by their order value.
        /// </summary>
        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new SimpleMenuItem(itemId, title);
            items.Add(item);
            return item;
        }

        // One line per item: "item #idName: title".
        internal void Print(ScreenPrinter.Writer w, int depth)
        {
            foreach (var i in items)
            {
                var name = i.IdName ?? ResourceIds.NameOf("id", i.ItemId);
                w.Line(depth, "item" + (name != null ? " #" + name : "") + ": " + ScreenPrinter.OneLine(i.Title) + (i.IsChecked ? " [checked]" : ""));
            }
        }
    }

    public class MenuInflater : Java.Lang.Object
    {
        public MenuInflater(Context context) { }

        public void Inflate(int menuRes, IMenu menu) => Fill(ResourceFiles.Load("menu", menuRes).Root, menu, 0);

        internal static void Fill(XElement menuElement, IMenu menu, int groupId)
        {
            foreach (var e in menuElement.Elements())
            {
                switch (e.Name.LocalName)
                {
                    case "group":
                        Fill(e, menu, IdOf(e));
                        break;
                    case "item":
                        var id = IdOf(e);
                        var item = menu.Add(groupId, id, 0, ResourceFiles.Text(LayoutInflater.Attr(e, "title")) ?? "");
                        if (item is SimpleMenuItem s) s.IdName = ResourceFiles.ParseReference(LayoutInflater.Attr(e, "id"))?.name;
                        if (LayoutInflater.Attr(e, "checked") == "true") item.SetChecked(true);
                        // Items of a nested menu go straight into this menu under the outer group
                        // id, where Android would build a SubMenu under the item.
                        foreach (var sub in e.Elements().Where(x => x.Name.LocalName == "menu"))
                            Fill(sub, menu, groupId);
                        break;
                }
            }
        }

        static int IdOf(XElement e)
        {
            var r = ResourceFiles.ParseReference(LayoutInflater.Attr(e, "id"));
            return r == null ? 0 : ResourceIds.IdOf("id", r.Value.name);
        }
    }
}

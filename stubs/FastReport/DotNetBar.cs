// Stand-in for FastReport .NET (commercial report engine, served by no registry): the toolbar items of
// the preview window, which the preview shows as ToolStrip items.
using System;
using System.Collections.ObjectModel;

namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>A toolbar item; Visible false leaves it out of the shown toolbar.</summary>
    public class BaseItem
    {
        private readonly SubItemsCollection subItems = new SubItemsCollection();
        private bool visible = true;

        internal BaseItem(string name, string text, Action click)
        {
            Name = name;
            Text = text;
            Click = click;
        }

        /// <summary>Name, by which the item is looked up.</summary>
        public string Name { get; set; }
        /// <summary>Caption.</summary>
        public string Text { get; set; }
        /// <summary>Whether the item is shown.</summary>
        public bool Visible { get { return visible; } set { visible = value; } }
        /// <summary>Items of the item's drop-down menu.</summary>
        public SubItemsCollection SubItems { get { return subItems; } }

        internal Action Click { get; private set; }
    }

    /// <summary>A toolbar button.</summary>
    public class ButtonItem : BaseItem
    {
        internal ButtonItem(string name, string text, Action click) : base(name, text, click)
        {
        }
    }

    /// <summary>Items of a toolbar or menu.</summary>
    public class SubItemsCollection : Collection<BaseItem>
    {
        /// <summary>Index of the item with the name, or -1.</summary>
        public int IndexOf(string name)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Name == name) return i;
            }
            return -1;
        }
    }

    /// <summary>A toolbar.</summary>
    public class Bar
    {
        private readonly SubItemsCollection items = new SubItemsCollection();

        /// <summary>Items of the toolbar.</summary>
        public SubItemsCollection Items { get { return items; } }
    }
}

using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SYTAREX.Services;

namespace SYTAREX.UI
{
    /// <summary>
    /// Lists the recent items saved under RecentItemType at the end of a drop-down and reports
    /// the one the user picks through ItemSelected, with its key and the data stored with it.
    /// </summary>
    public class RecentItemsService : Component
    {
        /// <summary>
        /// How an item is captioned: none shows the key as stored, FullPath treats the key as a
        /// file path and shows the file name (the full path is the tool tip).
        /// </summary>
        public enum RecentItemTypes { none, FullPath }

        public delegate void RecentItemSelectedDelegate(string Key, string Value);

        private ToolStripDropDownItem _dropDown;
        private readonly System.Collections.Generic.List<ToolStripItem> _added = new System.Collections.Generic.List<ToolStripItem>();

        public event RecentItemSelectedDelegate ItemSelected;

        public RecentItemsService()
        {
        }

        public RecentItemsService(IContainer container)
        {
            container?.Add(this);
        }

        /// <summary>
        /// Name of the saved list (the settings key of a RecentItemsList).
        /// </summary>
        public string RecentItemType { get; set; } = "";

        public RecentItemTypes RecentMode { get; set; } = RecentItemTypes.none;

        /// <summary>
        /// The drop-down whose menu shows the recent items each time it opens.
        /// </summary>
        public ToolStripDropDownItem DropDown
        {
            get { return _dropDown; }
            set
            {
                if (_dropDown != null)
                    _dropDown.DropDownOpening -= DropDown_DropDownOpening;
                _dropDown = value;
                if (_dropDown != null)
                    _dropDown.DropDownOpening += DropDown_DropDownOpening;
            }
        }

        private void DropDown_DropDownOpening(object sender, EventArgs e)
        {
            foreach (ToolStripItem item in _added)
            {
                _dropDown.DropDownItems.Remove(item);
                item.Dispose();
            }
            _added.Clear();
            // The designer's recent-item placeholders are not filled: the recent items are added
            // below them, so they stay hidden.
            foreach (ToolStripItem item in _dropDown.DropDownItems)
            {
                if (item is ToolStripMenuRecentItem)
                    item.Visible = false;
            }
            if (string.IsNullOrEmpty(RecentItemType))
            {
                return;
            }
            var list = new RecentItemsList(RecentItemType);
            foreach (string key in list.Items)
            {
                if (_added.Count == 0 && _dropDown.DropDownItems.Cast<ToolStripItem>().Any(i => !(i is ToolStripMenuRecentItem)))
                {
                    var separator = new ToolStripSeparator();
                    _dropDown.DropDownItems.Add(separator);
                    _added.Add(separator);
                }
                string caption = key;
                if (RecentMode == RecentItemTypes.FullPath)
                {
                    try
                    {
                        caption = Path.GetFileName(key);
                    }
                    catch (ArgumentException)
                    {
                    }
                }
                object data = list.GetData(key);
                var menuItem = new ToolStripMenuItem(caption);
                menuItem.ToolTipText = key;
                menuItem.Click += (o, a) => ItemSelected?.Invoke(key, data?.ToString());
                _dropDown.DropDownItems.Add(menuItem);
                _added.Add(menuItem);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DropDown = null;
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Shows help on the given topic.
    /// </summary>
    public delegate void ShowHelpDelegate(string HelpTopic);
}

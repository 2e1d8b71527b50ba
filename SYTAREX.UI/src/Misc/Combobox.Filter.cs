/*
 * Combo box whose drop-down is a FilteredList. The list is built on first opening and reloaded
 * from Items and Text before every opening, so changes to Items made while the drop-down is closed
 * appear the next time it opens.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Properties;

namespace SYTAREX.UI.Misc
{
    public class FilterComboBox : CustomComboBox
    {
        private FilteredList _dropDown;
        private bool _dropDownInitialized;
        private List<string> _items = new List<string>();

        public FilterComboBox()
        {

        }

        public void Clear()
        {
            _items.Clear();
            base.Text = "";
        }

        public List<string> Items
        {
            get { return _items; }
            // A replaced list reaches the drop-down at its next LoadData, which reads this
            // property.
            set { _items = value; }
        }

        public void AddItem(string Text)
        {
            Items.Add(Text);
        }

        protected override void OnBeforeShowDropDown()
        {
            base.OnBeforeShowDropDown();
            // The control is created once, sized to the combo's width by 400 pixels high, and
            // reused.
            if (!_dropDownInitialized)
            {
                _dropDown = new FilteredList(this);
                _dropDown.list.Font = this.Font;
                _dropDown.Size = new Size(this.Width, 400);
                DropDownControl = _dropDown;
                _dropDownInitialized = true;
            }

            _dropDown.LoadData();
        }
    }
}

/*
 * Shows a filter text box above a tree of string items, used as the drop-down of a FilterComboBox.
 * LoadData copies the owner's Items and Text, and RefreshList rebuilds the tree each time the
 * filter text changes. Clicking a node writes its text back to the owner and closes the drop-down.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SYTAREX.UI.Misc
{

    public partial class FilteredList : UserControl
    {
        private FilterComboBox _parent;
        internal List<string> _items = new List<string>();
        private string _selectedItem = "";


        public FilteredList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only this constructor sets the owner. With the parameterless one, LoadData cannot run
        /// and node clicks are ignored.
        /// </summary>
        public FilteredList(FilterComboBox filterComboBox)
        {
            _parent = filterComboBox;
            InitializeComponent();
        }

        private void CloseDropDown()
        {
            
        }

        /// <summary>
        /// Rebuilds every node from scratch, and an empty filter shows all items. If several items
        /// equal the selected text ignoring case, the last one added stays selected.
        /// </summary>
        private void RefreshList()
        {
            list.ImageList = null;
            list.Clear();
            list.SelectedNode = null;

            foreach (string Item in _items)
            {
                if (string.IsNullOrEmpty(txtFilterRows.Text) || Item.Contains(txtFilterRows.Text, true))
                {
                    TreeNode t = list.Nodes.Add(Item);
                    if (string.Compare(t.Text, _selectedItem, true) == 0)
                    {
                        list.SelectedNode = t;
                    }
                }
            }
        }

        internal void LoadData()
        {
            list.Clear();
            // Clearing a non-empty filter fires TextChanged and refreshes with the old items, so
            // the refresh at the end is the one that uses the owner's current list.
            txtFilterRows.Clear();

            _items = _parent.Items;
            _selectedItem = _parent.Text;

            RefreshList();
        }

        private void txtFilterRows_TextChanged(object sender, EventArgs e)
        {
            RefreshList();
        }

        private void btnFilterRows_Click(object sender, EventArgs e)
        {
            txtFilterRows.Text = "";
        }

        public void FocusFilter()
        {
            txtFilterRows.Focus();
        }

        private void list_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {

            if (_parent == null)
                return;
            _parent.Text = e.Node.Text;
            _parent.HideDropDown();
        }
    }
}

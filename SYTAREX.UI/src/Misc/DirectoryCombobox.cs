/*
 * Combo box whose drop-down is a DirectoryTreeView. Each opening points the tree at the current
 * text, and choosing a path in the tree writes that path to the text and closes the drop-down. The
 * tree exists from construction but is wired up and sized only on first opening.
 */
using System;
using System.Drawing;
using SYTAREX.UI.Properties;

namespace SYTAREX.UI.Misc
{
    public class DirectoryComboBox : CustomComboBox
    {
        private bool _dropDownInitialized;
        private DirectoryTreeView _dropDown = new DirectoryTreeView();


        public DirectoryComboBox()
        {
            _dropDown.BorderStyle = System.Windows.Forms.BorderStyle.None;
        }

        protected override void OnBeforeShowDropDown()
        {
            // The text is read before the base call, so the tree gets the text as it stood when
            // opening began.
            String s = this.Text;
            base.OnBeforeShowDropDown();
            if (!_dropDownInitialized)
            {
                _dropDown.Path = s;
                // The flag keeps this to one subscription, so repeated openings do not stack
                // handlers.
                _dropDown.PathChanged += PathChanged;
                _dropDown.Size = new Size(this.Width, 500);
                DropDownControl = _dropDown;
                _dropDownInitialized = true;
            }
            _dropDown.Path = s;
        }

        private void PathChanged(object sender, EventArgs e)
        {
            if (_dropDownInitialized)
                this.Text = _dropDown.Path;

            HideDropDown(); //if we change our mind on this one.

        }

        protected override void OnAfterShowDropDown()
        {
            base.OnAfterShowDropDown();
        }
    }
}

/*
 * An editable box is built from a borderless TextBox plus a drop button that the control paints
 * itself. A left press on that button calls ShowDropDown. ShowDropDown first runs the
 * OnBeforeShowDropDown hook, then wraps DropDownControl in a Popup that is cached and reused until
 * DropDownControl is replaced, and shows it below the box. DirectoryTreeView lists the logical
 * drives, each with a dummy child, and reads real subfolders only when a node expands. Setting
 * Path walks and loads the tree down to that folder and raises PathChanged, and clicking a node
 * sets Path.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Popups;

namespace SYTAREX.UI.Misc
{
    /// <summary>
    /// An editable text box with a drop button; the button shows DropDownControl in a popup
    /// below the box. Derived boxes build or refresh their drop-down in OnBeforeShowDropDown.
    /// </summary>
    public class CustomComboBox : Control
    {
        /// <summary>
        /// ButtonRect and LayoutTextBox both use this width. In a 150-wide box the text box spans x
        /// 3 to 130 and the button starts at x 132.
        /// </summary>
        private const int BUTTON_WIDTH = 17;

        /// <summary>
        /// The inner box holds all of the text, because Text reads and writes it instead of the
        /// base control text.
        /// </summary>
        private readonly TextBox _textBox;
        private Control _dropDownControl;
        private Popup _popup;
        private bool _mouseOverButton;

        public CustomComboBox() : base()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = SystemColors.Window;
            _textBox = new TextBox();
            _textBox.BorderStyle = BorderStyle.None;
            // Edits made in the inner box are raised again as this control's TextChanged, so
            // subscribers only need to watch the combo box.
            _textBox.TextChanged += (o, e) => OnTextChanged(e);
            Controls.Add(_textBox);
            // The text box is placed here for the initial size; OnResize and OnFontChanged place
            // it again after later changes.
            Size = new Size(150, 21);
            LayoutTextBox();
        }

        public override string Text
        {
            get { return _textBox.Text; }
            set { _textBox.Text = value; }
        }

        /// <summary>
        /// The control shown when the box drops down.
        /// </summary>
        public Control DropDownControl
        {
            get { return _dropDownControl; }
            set
            {
                // Assigning the same control again keeps the cached popup.
                if (_dropDownControl == value)
                {
                    return;
                }
                _dropDownControl = value;
                // Clearing the cache makes the next ShowDropDown wrap the new control in a fresh
                // Popup.
                _popup = null;
            }
        }

        private Rectangle ButtonRect
        {
            // The button is inset by 1 px so the border drawn at 0..Width-1 stays visible. For a
            // 150x21 box it is (132, 1, 17, 19).
            get { return new Rectangle(Width - BUTTON_WIDTH - 1, 1, BUTTON_WIDTH, Height - 2); }
        }

        private void LayoutTextBox()
        {
            // The box is centred vertically, with y at least 1 and width at least 1, so a very
            // small control never gets a negative size. For example, a height of 21 and a 13 px
            // text box give y = 4.
            _textBox.SetBounds(3, Math.Max((Height - _textBox.Height) / 2, 1), Math.Max(Width - BUTTON_WIDTH - 6, 1), _textBox.Height);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutTextBox();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // The font is copied before layout because LayoutTextBox centres the text box using
            // its height, which follows the font.
            _textBox.Font = Font;
            LayoutTextBox();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.DrawRectangle(Enabled ? SystemPens.ControlDark : SystemPens.ControlLight, 0, 0, Width - 1, Height - 1);
            Rectangle button = ButtonRect;
            // The hover highlight appears only while the control is enabled.
            using (var brush = new SolidBrush(_mouseOverButton && Enabled ? Color.FromArgb(229, 241, 251) : SystemColors.Control))
            {
                g.FillRectangle(brush, button);
            }
            // These points draw a downward triangle 8 px wide and 4 px tall, centred in the
            // button.
            int cx = button.X + button.Width / 2;
            int cy = button.Y + button.Height / 2;
            g.FillPolygon(Enabled ? Brushes.Black : Brushes.DimGray, new[] { new Point(cx - 4, cy - 2), new Point(cx + 4, cy - 2), new Point(cx, cy + 2) });
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            bool over = ButtonRect.Contains(e.Location);
            // The control repaints only when the hover state flips, not on every mouse move.
            if (over != _mouseOverButton)
            {
                _mouseOverButton = over;
                Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _mouseOverButton = false;
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Only a left press inside the button opens the list. Presses on the text land in the
            // inner TextBox instead.
            if (Enabled && e.Button == MouseButtons.Left && ButtonRect.Contains(e.Location))
            {
                ShowDropDown();
            }
        }

        /// <summary>
        /// Lets derived boxes build or reload DropDownControl; runs before every opening.
        /// </summary>
        protected virtual void OnBeforeShowDropDown()
        {
        }

        /// <summary>
        /// Runs after the drop-down has opened.
        /// </summary>
        protected virtual void OnAfterShowDropDown()
        {
        }

        public void ShowDropDown()
        {
            // The hook runs before the null check, so a derived box can create DropDownControl at
            // its first opening.
            OnBeforeShowDropDown();
            if (_dropDownControl == null)
            {
                return;
            }
            // One Popup is made per drop-down control and reused on later openings.
            if (_popup == null)
            {
                _popup = new Popup(_dropDownControl);
            }
            _popup.ShowBelow(this);
            OnAfterShowDropDown();
        }

        public void HideDropDown()
        {
            // Nothing happens if the box was never opened or its control was replaced.
            _popup?.Close();
        }
    }

    /// <summary>
    /// Folder tree of the drives: Path selects the folder (loading the branches on the way),
    /// and PathChanged is raised when Path changes, from code or by a click.
    /// </summary>
    public class DirectoryTreeView : TreeView
    {
        /// <summary>
        /// The field starts as "" and the setter turns null into "", so Path never returns null.
        /// </summary>
        private string _path = "";

        public event EventHandler PathChanged;

        public DirectoryTreeView() : base()
        {
            // The selected folder stays highlighted when the tree loses focus.
            HideSelection = false;
            foreach (string root in System.IO.Directory.GetLogicalDrives())
            {
                Nodes.Add(NewFolderNode(root, root));
            }
        }

        private static TreeNode NewFolderNode(string text, string fullPath)
        {
            var node = new TreeNode(text);
            // The full path is kept in Tag, where LoadChildren, SelectPath and the click handler
            // read it.
            node.Tag = fullPath;
            // A dummy child gives the plus sign until the folder is read.
            node.Nodes.Add(new TreeNode());
            return node;
        }

        /// <summary>
        /// Reads the folders of a node once, replacing the dummy child. Folders that cannot be
        /// read are left empty.
        /// </summary>
        private static void LoadChildren(TreeNode node)
        {
            // A node is unloaded exactly when its one child has a null Tag. A loaded folder with a
            // single subfolder has a string Tag there, so it is not read again.
            if (node.Nodes.Count != 1 || node.Nodes[0].Tag != null)
            {
                return;
            }
            // The children are cleared before reading. A folder whose read throws therefore ends
            // with no children and is not retried, since its count is now 0.
            node.Nodes.Clear();
            try
            {
                foreach (string dir in System.IO.Directory.GetDirectories((string)node.Tag))
                {
                    node.Nodes.Add(NewFolderNode(System.IO.Path.GetFileName(dir), dir));
                }
            }
            catch (Exception)
            {
            }
        }

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            base.OnBeforeExpand(e);
            // Subfolders are read just before the node opens, so the dummy child is never shown
            // expanded.
            LoadChildren(e.Node);
        }

        public string Path
        {
            get { return _path; }
            set
            {
                string newPath = value ?? "";
                // An identical string selects nothing and raises no event. The comparison is
                // case-sensitive, so "C:\" after "c:\" still reselects and raises the event.
                if (newPath == _path)
                {
                    return;
                }
                _path = newPath;
                // The node is selected before the event is raised, so handlers already see the new
                // SelectedNode.
                SelectPath(newPath);
                PathChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Walks down from the drive to the deepest folder of the path that exists.
        /// </summary>
        private void SelectPath(string path)
        {
            // At each level the search takes the first node whose path equals the target or is a
            // prefix of it followed by a separator. For "C:\Data\X" it matches "C:\", then
            // "C:\Data", then "C:\Data\X" and stops there. If X does not exist, the loop ends with
            // "C:\Data" selected.
            TreeNodeCollection nodes = Nodes;
            TreeNode found = null;
            while (nodes != null)
            {
                TreeNode next = null;
                foreach (TreeNode node in nodes)
                {
                    string nodePath = ((string)node.Tag).TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar);
                    string wanted = path.TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar);
                    if (string.Equals(nodePath, wanted, StringComparison.OrdinalIgnoreCase) || (nodePath.Length == 0 && wanted.Length == 0) ||
                        wanted.StartsWith(nodePath + System.IO.Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase) || (nodePath.Length == 0 && wanted.StartsWith("/")))
                    {
                        next = node;
                        break;
                    }
                }
                if (next == null)
                {
                    break;
                }
                found = next;
                // Reaching the exact folder ends the walk without loading or expanding that
                // folder.
                if (string.Equals(((string)next.Tag).TrimEnd('/', '\\'), path.TrimEnd('/', '\\'), StringComparison.OrdinalIgnoreCase))
                {
                    break;
                }
                // The children are loaded before Expand so the next level has nodes to search.
                LoadChildren(next);
                next.Expand();
                nodes = next.Nodes;
            }
            if (found != null)
            {
                // If no drive matches, the current selection is left as it is.
                SelectedNode = found;
            }
        }

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseClick(e);
            // The type check skips nodes without a path string, such as the dummy children.
            // Setting Path reselects the node and raises PathChanged.
            if (e.Node.Tag is string)
            {
                Path = (string)e.Node.Tag;
            }
        }
    }
}

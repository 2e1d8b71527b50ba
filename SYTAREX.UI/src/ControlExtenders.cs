using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SYTAREX.UI.Popups;
using SYTAREX.UI.Misc;

namespace SYTAREX.UI
{
    public static class ControlExtenders
    {
        #region TabControl
        /// <summary>
        /// Removing only detaches the page from the control, so the same TabPage object can be put
        /// back later with ShowTab. A page that is not shown is ignored.
        /// </summary>
        public static void HideTab(this TabControl parent, TabPage tab)
        {
            if (parent.TabPages.Contains(tab))
            {
                parent.TabPages.Remove(tab);
            }
        }

        /// <summary>
        /// //https://stackoverflow.com/questions/547172/insert-remove-tabs-from-tabcontrol
        /// 
        /// Show the specified tab page, for which (somehow) the previous index was tracked -- maybe based on a brief adventure in hiding it.
        /// If no index is specified as a parameter, puts the tab at the end, which could be awkward, given the typical purpose of this whole thing.
        /// Can also take a negative integer for the index, as a 'convenience', to mean n places before the end -- bad coding?
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="tab"></param>
        /// <param name="index"></param>
        public static void ShowTab(this TabControl parent, TabPage tab, int index = -999)
        {
            // A page that is already shown stays where it is, and index is ignored.
            if (!parent.TabPages.Contains(tab))
            {
                // -999 is the "no index given" marker and appends the page after the last one.
                if (index == -999)
                {
                    parent.TabPages.Add(tab);
                    return;
                }
                else if (index < 0)
                {
                    // A negative index counts from the end. With 5 pages shown, -1 inserts at
                    // position 4, just before the last page, and -5 inserts at position 0.
                    parent.TabPages.Insert(parent.TabPages.Count + index, tab);
                    return;
                }
                parent.TabPages.Insert(index, tab);
            }
        }

        /// <summary>
        /// TabPage.ImageKey and TabPage.ImageIndex still do not work for me.
        /// </summary>
        /// <param name="tab"></param>
        /// <param name="image"></param>
        public static void SetImage(this TabPage tab, Image image)
        {
            // The page must already sit on a TabControl when this is called.
            var tabControl = tab.Parent as TabControl;
            // If the control has no ImageList, the image is not applied at all.
            if (tabControl.ImageList != null)
            {
                var imageKey = string.Format("tabimage_{0}", tab.Name);
                tabControl.ImageList.Images.Add(imageKey, image);
                tab.ImageKey = imageKey;
            }
        }

        #endregion TabControl

        #region TextBox

        /// <summary>
        /// Move cursor to end, for aesthetic purposes, without inserting a caret.
        /// Was unable to get it to shown as an actual caret on earlier versions of Windows than 10, even with ShowRichCaret call.
        /// </summary>
        /// <param name="textBox"></param>
        public static void MoveCursorToEnd(this TextBox textBox)
        {
            textBox.SelectionStart = textBox.Text.Length;
            textBox.SelectionLength = 0;
        }

        #endregion TextBox

        #region Controls
        /// <summary>
        /// Centers a sub control within its parent horizontally.
        /// </summary>
        /// <param name="control"></param>
        public static void CenterInParentHorizontal(this Control control)
        {
            if ((control.Parent == null))
            {
                return;
            }

            // This uses the parent's outer Width and halves with integer division. A parent 201
            // wide and a child 50 wide give Left = 100 - 25 = 75. A child wider than its parent
            // gets a negative Left.
            control.Left = ((control.Parent.Width / 2)
                        - (control.Width / 2));
        }

        /// <summary>
        /// Centers a sub control within its parent vertically.
        /// </summary>
        /// <param name="control"></param>
        public static void CenterInParentVertical(this Control control)
        {
            if ((control.Parent == null))
            {
                return;
            }

            control.Top = ((control.Parent.Height / 2)
                        - (control.Height / 2));
        }

        public static void AlignToLeftOf(this Control control, Control referenceControl, int padding=0)
        {
            // The right edge of this control lands padding pixels left of the reference. Both Left
            // values are in parent coordinates, so the two controls should share a parent.
            control.Left = referenceControl.Left - control.Width - padding;
        }

        public static void AlignToRightOf(this Control control, Control referenceControl, int padding = 0)
        {
            // The left edge of this control lands padding pixels right of the reference's right
            // edge, under the same shared-parent rule.
            control.Left = referenceControl.Right + padding;
        }

        /// <summary>
        /// Walks up the UI hierarchy to locate the first parent that
        /// matches the type passed in.  If no parent is found, returns null.
        /// </summary>
        public static Control FindParent(this Control control, System.Type parentType)
        {
            // The search starts at the parent, so the control itself is never returned. Subclasses
            // of parentType match too.
            var parentControl = control.Parent;
            while ((parentControl != null))
            {
                if ((parentType.IsInstanceOfType(parentControl)))
                {
                    return parentControl;
                }
                parentControl = parentControl.Parent;
            }

            return null;
        }

        public static void KeepParentPopupOpen(this Control control, bool keepOpen)
        {
            // Without a Popup ancestor this does nothing.
            Popup popupParent = control.FindParent(typeof(Popup)) as Popup;
            if (popupParent != null)
            {
                popupParent.KeepOpen = keepOpen;
            }
        }

        /// <summary>
        /// Locate the first child control of type ToolStrip, else returns null.
        /// </summary>
        public static ToolStrip FindToolStrip(this Control control)
        {
            // Only direct children are searched, so a ToolStrip nested inside a panel is not
            // found.
            foreach (Control child in control.Controls)
            {
                if (child is ToolStrip)
                {
                    return (child as ToolStrip);
                }
            }
            return null;
        }

        /// <summary>
        /// Get the bottom left corner of the control.  Probably useful for displaying popups near the controls.
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public static Point GetBL(this Control control)
        {
            // This point is in the control's own client coordinates. Y = Height is the first row
            // below the control, so a popup placed here starts just under it.
            return new Point(0, control.Height);
        }

        public static Point GetBLScreen(this Control control)
        {
            return control.PointToScreen(new Point(0, control.Height));
        }

        /// <summary>
        /// Means top left but .NET fails at wording like this sometimes.
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public static Point GetTL(this Control control)
        {
            return new Point(0, 0);
        }

        public static Point GetTLScreen(this Control control)
        {
            return control.PointToScreen(new Point(0, 0));
        }

        /// <summary>
        /// Sizes the control in its height to fit the controls that remain inside it.  Optionally expands oversized controls that fall within
        /// its range of dimensions, but requires that the subject control have no border for this last part to work -- otherwise remove the
        /// border before resizing, or else resized control will have panels hidden behind border lines.
        /// https://stackoverflow.com/questions/2639952/how-can-i-autoresize-a-c-sharp-winform-width-and-height-to-fit-controls
        /// </summary>
        /// <param name="form"></param>
        public static void SizeHeightToFitContents(this Form form, bool Recursive = true, int pad = 0)
        {
            var maxBottom = 0;
            var heightAtBottom = 0;
            // Children are shrunk first so that the Bottom values read below are already final.
            form.Controls.SizeHeightToFitContents(Recursive);
            foreach (Control c in form.Controls)
            {
                // Expanded ParameterPanels size themselves, while collapsed ones keep their
                // current height.
                if ((c as ParameterPanel) != null && !(c as ParameterPanel).Collapsed)
                {
                    (c as ParameterPanel).AutoSizeHeightToFitContents();
                }
                // Bottom-docked controls stack, so their heights are summed. Their Bottom follows
                // the current client height and would otherwise hold the form at its old size.
                // They count even when hidden.
                if (c.Dock == DockStyle.Bottom)
                {
                    heightAtBottom += c.Height;
                    continue;
                }
                // Other controls count only while visible.
                if (c.Visible)
                {
                    maxBottom = maxBottom < c.Bottom ? c.Bottom : maxBottom;
                }
            }
            // Height minus ClientSize.Height is the frame and caption. Height 639 with a 600
            // client leaves 39, so maxBottom 400 plus 50 docked at the bottom, with pad 0, gives
            // 489.
            form.Height = form.Height - form.ClientSize.Height + maxBottom + heightAtBottom + pad;
        }

        /// <summary>
        /// Sizes the control in its height to fit the controls that remain inside it.  Does not resize oversized controls that fall within the
        /// range of dimensions of its surviving controls.  If strange things happen, try resizing the control before layout, which should make 
        /// it area unchanged afterward, e.g., control.Size = control.Size, then SizeHeightToFitContents.
        /// https://stackoverflow.com/questions/2639952/how-can-i-autoresize-a-c-sharp-winform-width-and-height-to-fit-controls
        /// </summary>
        /// <param name="control"></param>
        public static void SizeHeightToFitContents(this Control control, int pad = 0)
        {
            // A childless control keeps its height. This also stops the collection overload from
            // collapsing leaf controls to Padding.Bottom.
            if (control.Controls.Count == 0)
            {
                return;
            }
            var maxBottom = 0;
            var heightAtBottom = 0;
            // Layout runs first so that docked and anchored children report their current
            // positions.
            control.PerformLayout();
            foreach (Control c in control.Controls)
            {
                if (c.Dock == DockStyle.Bottom)
                {
                    heightAtBottom += c.Height;
                    continue;
                }
                // Unlike GetHeightToFitContents, hidden children are counted here too.
                maxBottom = maxBottom < c.Bottom ? c.Bottom : maxBottom;
            }
            // Padding.Top is not added, since the children's Bottom values already include any top
            // offset. A deepest bottom of 120, 30 docked at the bottom and Padding.Bottom 4 give
            // 154.
            control.Height = (maxBottom + heightAtBottom + control.Padding.Bottom + pad);
        }

        /// <summary>
        /// Less intrusive than SizeHeightToFitContents, for situations where the control goes wrong when this is called.  Particularly
        /// a problem when auto-size does something wacky like auto-size only to the remembered padding-bottom setting.  This method
        /// gives the same functionality as SizeHeightToFitContents, with a couple modifications, solely to say what height is needed,
        /// without resizing the control.  Particularly, since this sums all the heights of docked-bottom controls, it is assumed
        /// that they have all been stacked in layers in the order in which they will appear in the UI.
        /// </summary>
        /// <param name="control"></param>
        /// <param name="pad"></param>
        /// <returns></returns>
        public static int GetHeightToFitContents(this Control control, int pad = 0)
        {
            // Returns 0 for no children, not the current height, so callers must handle 0.
            if (control.Controls.Count == 0)
            {
                return 0;
            }
            var maxBottom = 0;
            var heightAtBottom = 0;
            // The control's size is left alone, but its layout is still performed.
            control.PerformLayout();
            foreach (Control c in control.Controls)
            {
                if (c.Dock == DockStyle.Bottom)
                {
                    heightAtBottom += c.Height;
                    continue;
                }
                if (c.Visible)
                {
                    maxBottom = maxBottom < c.Bottom ? c.Bottom : maxBottom;
                }

            }

            return maxBottom + heightAtBottom + control.Padding.Bottom + pad;
        }

        /// <summary>
        /// Some or all child controls only need to be shrunk.
        /// </summary>
        /// <param name="controls"></param>
        public static void SizeHeightToFitContents(this Control.ControlCollection controls, bool recursive = false)
        {
            foreach (Control c in controls)
            {
                // ParameterPanels are only laid out here. They are neither resized nor recursed
                // into, since the Form overload sizes them itself.
                if ((c as ParameterPanel) != null)
                {
                    c.PerformLayout();  // <--- seems to fix a bug with this control, but maybe does not other controls
                    continue;
                }
                // Recursion goes deepest first, so each control measures children that have
                // already been shrunk.
                if (recursive && c.Controls.Count > 0)
                {
                    c.Controls.SizeHeightToFitContents(recursive);
                }
                // This calls the Control overload with pad 0, so a child with no children of its
                // own keeps its height.
                c.SizeHeightToFitContents();
            }
        }

        /// <summary>
        /// Walks the visual tree of controls upwards until either a form if found or there are
        /// not more parent controls.
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public static Form GetParentForm(this Control control)
        {
            // The walk starts at the parent, so a form with no parent form gets null rather than
            // itself.
            var p = control.Parent;
            while (p != null && !(p is Form))
            {
                p = p.Parent;
            }
            return p as Form;
        }

        public static Control GetParentOfType(this Control control, Type type)
        {
            var c = control.Parent;
            // Same matching rule as FindParent: the walk starts at the parent, derived types
            // match, and null comes back when nothing matches.
            while (c != null && !type.IsAssignableFrom(c.GetType()))
            {
                c = c.Parent;
            }
            return c;
        }

        /// <summary>
        /// Convenience method for getting a control on a tab without counting tabs.  Also enhances readability.
        /// </summary>
        /// <param name="col"></param>
        /// <returns></returns>
        public static Control FirstChild(this Control.ControlCollection col)
        {
            if (col.Count > 0)
            {
                // Index 0 follows collection order, which BringToFront and SendToBack change, so
                // it is not necessarily the first control added.
                return col[0];
            }
            return null;
        }

        /// <summary>
        /// Convenience method for getting a control on a tab, here in Intrinsic in order to combine with the nonnull first child extension defined in
        /// Parameters@Intrinsic.
        /// </summary>
        /// <param name="col"></param>
        /// <returns></returns>
        public static Control FirstChild(this TabPage tab)
        {
            if (tab.Controls.Count > 0)
            {
                return tab.Controls[0];
            }
            return null;
        }

        /// <summary>
        /// Moved to Intrinsic to combine with existing extension method -- there's already one in Parameters@Intrinsic, having nonnull in its name.
        /// </summary>
        /// <param name="nodes"></param>
        /// <returns></returns>
        public static TreeNode FirstNode(this TreeNodeCollection nodes)
        {
            // Null when empty. Only this level is looked at.
            if (nodes.Count == 0)
                return null;
            return nodes[0];
        }

        /// <summary>
        /// Moved to Intrinsic to combine with existing extension method -- there's already one in Parameters@Intrinsic, having nonnull in its name.
        /// </summary>
        /// <param name="nodes"></param>
        /// <returns></returns>
        public static TreeNode LastNode(this TreeNodeCollection nodes)
        {
            if (nodes.Count == 0)
                return null;
            // This is the last entry at this level, not the deepest descendant.
            return nodes[nodes.Count - 1];
        }
        #endregion
        #region StringFormat
        public static void SetAlignment(this StringFormat format, DataGridViewContentAlignment alignment)
        {
            // Horizontal alignment sets Alignment and vertical sets LineAlignment: Left/Top map to
            // Near, Center/Middle to Center, Right/Bottom to Far. Values not listed, such as
            // NotSet, leave format unchanged.
            switch (alignment)
            {
                case DataGridViewContentAlignment.BottomCenter:
                    format.Alignment = StringAlignment.Center;
                    format.LineAlignment = StringAlignment.Far;
                    break;
                case DataGridViewContentAlignment.BottomLeft:
                    format.Alignment = StringAlignment.Near;
                    format.LineAlignment = StringAlignment.Far;
                    break;
                case DataGridViewContentAlignment.BottomRight:
                    format.Alignment = StringAlignment.Far;
                    format.LineAlignment = StringAlignment.Far;
                    break;
                case DataGridViewContentAlignment.MiddleCenter:
                    format.Alignment = StringAlignment.Center;
                    format.LineAlignment = StringAlignment.Center;
                    break;
                case DataGridViewContentAlignment.MiddleLeft:
                    format.Alignment = StringAlignment.Near;
                    format.LineAlignment = StringAlignment.Center;
                    break;
                case DataGridViewContentAlignment.MiddleRight:
                    format.Alignment = StringAlignment.Far;
                    format.LineAlignment = StringAlignment.Center;
                    break;
                case DataGridViewContentAlignment.TopCenter:
                    format.Alignment = StringAlignment.Center;
                    format.LineAlignment = StringAlignment.Near;
                    break;
                case DataGridViewContentAlignment.TopLeft:
                    format.Alignment = StringAlignment.Near;
                    format.LineAlignment = StringAlignment.Near;
                    break;
                case DataGridViewContentAlignment.TopRight:
                    format.Alignment = StringAlignment.Far;
                    format.LineAlignment = StringAlignment.Near;
                    break;
            }
        }
        #endregion

        #region TreeNode

        /// <summary>
        /// Just a convenience function to pair with MoveDown.  This and MoveDown would be methods of TreeView, or extension methods
        /// in Nodes@Intrinsic, but neither is possible, as we do not have full code access to either class.
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public static bool CanMoveUp(this TreeNode node)
        {
            // Only siblings count, so the first child of a node, or the first root node, cannot
            // move up.
            return node.PrevNode != null;
        }

        public static bool CanMoveDown(this TreeNode node)
        {
            return node.NextNode != null;
        }

        #endregion

        public static void MakeDoubleBuffered(this Control control, bool setting)
        {
            // DoubleBuffered is protected on Control, so it is reached through reflection with
            // NonPublic. Lookup on the runtime type finds the inherited property.
            Type dgvType = control.GetType();
            System.Reflection.PropertyInfo pi = dgvType.GetProperty("DoubleBuffered",
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            // Set the designated Double Buffered setting of the control's type into effect (enable or disable)
            pi.SetValue(control, setting, null);
        }

        /// <summary>
        /// //https://stackoverflow.com/questions/547172/insert-remove-tabs-from-tabcontrol
        /// 
        /// Show the specified tab page, for which (somehow) the previous index was tracked -- maybe based on a brief adventure in hiding it.
        /// If no index is specified as a parameter, puts the tab at the end, which could be awkward, given the typical purpose of this whole thing.
        /// Can also take a negative integer for the index, as a 'convenience', to mean n places before the end -- bad coding?
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="tab"></param>
        /// <param name="index"></param>
        public static void ShowTab(this VerticalTabControl parent, TabPage tab, int index = -999)
        {
            // Same index rules as the TabControl overload: -999 appends, negative values count
            // from the end, and a page already present stays put.
            if (!parent.TabPages.Contains(tab))
            {
                if (index == -999)
                {
                    parent.TabPages.Add(tab);
                    return;
                }
                else if (index < 0)
                {
                    parent.TabPages.Insert(parent.TabPages.Count + index, tab);
                    return;
                }
                parent.TabPages.Insert(index, tab);
            }
        }

        public static void HideTab(this VerticalTabControl parent, TabPage tab)
        {
            if (parent.TabPages.Contains(tab))
            {
                parent.TabPages.Remove(tab);
            }
        }

        /// <summary>
        /// https://stackoverflow.com/questions/2933070/how-to-draw-a-form-as-a-bitmap-without-extra-areas
        /// </summary>
        /// <param name="form"></param>
        /// <returns></returns>
        public static Bitmap CopyFormClientArea(this Form form)
        {
            // DrawToBitmap renders the whole window, frame and caption included, and the client
            // area is cut out of that below.
            Bitmap fullImage = new Bitmap(form.Width, form.Height);
            form.DrawToBitmap(fullImage, new Rectangle(0, 0, form.Width, form.Height));
            // Bitmap rejects a zero width or height, which a minimized form reports, so the size
            // is kept at least 1x1.
            var clientWidth = Math.Max(1, form.ClientSize.Width);
            var clientHeight = Math.Max(1, form.ClientSize.Height);   // guard against size issue that should have been resized when rendered offscreen
            Bitmap clientImage = new Bitmap(clientWidth, clientHeight);

            // This assumes the left, right and bottom frames share width x and everything else
            // above the client area is caption. An 816x639 window with an 800x600 client gives x =
            // 8 and a source top of 639 - 600 - 8 = 31.
            int x = (fullImage.Width - clientImage.Width) / 2;
            using (Graphics g = Graphics.FromImage(clientImage))
            {
                Rectangle ImageRectangle = new Rectangle(x, fullImage.Height - clientImage.Height - x, clientImage.Width, clientImage.Height);
                Rectangle TargetRectangle = new Rectangle(0, 0, clientImage.Width, clientImage.Height);
                g.DrawImage(fullImage, TargetRectangle, ImageRectangle, System.Drawing.GraphicsUnit.Pixel);
            }
            // The returned bitmap is the caller's to dispose.
            return clientImage;
        }

        public static Int32 CaptionBarHeight(this Form form)
        {
            // This is the whole non-client height: the caption plus the top and bottom frame.
            return (form.Size.Height - form.ClientSize.Height);
        }

        /// <summary>
        /// PLEASE USE AT YOUR OWN RISK!  Described at:
        /// http://stackoverflow.com/questions/61466/how-can-i-tell-in-c-sharp-if-code-is-executing-inside-the-vs-net-designer
        /// </summary>
        /// <param name="form"></param>
        /// <returns></returns>
        public static bool IsDesignerHosted(this Form form)
        {
            return IsDesignerHostedImpl(form);
        }

        /// <summary>
        /// PLEASE USE AT YOUR OWN RISK!  Described at:
        /// http://stackoverflow.com/questions/61466/how-can-i-tell-in-c-sharp-if-code-is-executing-inside-the-vs-net-designer
        /// </summary>
        /// <param name="ctrl"></param>
        /// <returns></returns>
        public static bool IsDesignerHosted(this Control ctrl)
        {
            return IsDesignerHostedImpl(ctrl);
        }

        private static bool IsDesignerHostedImpl(Control ctrl)
        {
            // UsageMode covers constructors, where Site is not yet set. The Site walk covers
            // controls whose own Site is null while an ancestor is in design mode.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                return true;

            while (ctrl != null)
            {
                if (ctrl.Site != null && ctrl.Site.DesignMode)
                    return true;

                ctrl = ctrl.Parent;
            }

            return false;
        }

        //https://stackoverflow.com/questions/12463000/how-to-get-a-list-of-parent-controls-in-c-sharp
        public static IEnumerable<Control> ParentChain(this Control c, bool includeThis)
        {
            // Examine this particular element for being the caller.
            if (!includeThis)
                // Move the attention to the parental Control.
                c = c.Parent;
            // The iterator is lazy, so nothing runs, the includeThis step included, until
            // enumeration starts. Parents come nearest first, up to the top-level control.
            while (c != null)
            {
                yield return c;
                c = c.Parent;
            }
        }

        //https://www.codick.de/index.php/question/19203565/smart-way-to-populate-a-dropdownbutton
        public static ToolStripMenuItem AddItem(this ToolStripDropDownButton parent, Image image, string text, EventHandler onClick = null)
        {
            // The handler is optional, and the item is returned so callers can set more on it.
            ToolStripMenuItem result = new ToolStripMenuItem(text, image);
            if (onClick != null)
                result.Click += onClick;
            parent.DropDownItems.Add(result);
            return result;
        }

        /// <summary>
        /// Scrolls the scrollbar ahead by the narrowest amount possible -- cannot be stopped in the middle of a scroll unit.
        /// </summary>
        /// <param name="bar"></param>
        public static void MoveSmallDown(this ScrollBar bar)
        {
            bar.MoveDown(bar.SmallChange);
        }

        /// <summary>
        /// Scrolls the scrollbar back by the narrowest amount possible -- cannot be stopped in the middle of a scroll unit.
        /// </summary>
        /// <param name="bar"></param>
        public static void MoveSmallUp(this ScrollBar bar)
        {
            bar.MoveUp(bar.SmallChange);
        }

        /// <summary>
        /// Scrolls the scrollbar forward by the specified percentage unit -- the actual scrollunit is determined by the scrollbar setting
        /// solely between max and min -- so the ratio is scrolled ahead to be expressed in terms of the new scroll range.
        /// </summary>
        /// <param name="bar"></param>
        public static void MoveDown(this ScrollBar bar, int delta = 1)
        {
            // MoveDown lowers Value, clamped at Minimum. Value 3 with delta 5 and Minimum 0 gives
            // 0.
            if (bar.Value - delta >= bar.Minimum)
            {
                bar.Value -= delta;
            }
            else
            {
                bar.Value = bar.Minimum;
            }
        }

        /// <summary>
        /// Scrolls the scrollbar back by the specified percentage unit -- the actual scrollunit is determined by the scrollbar setting
        /// solely between max and min -- so the ratio is scrolled back to be expressed in terms of the new scroll range.
        /// </summary>
        /// <param name="bar"></param>
        public static void MoveUp(this ScrollBar bar, int delta = 1)
        {
            // MoveUp raises Value, clamped at Maximum. Value 95 with delta 10 and Maximum 100
            // gives 100.
            if (bar.Value + delta <= bar.Maximum)
            {
                bar.Value += delta;
            }
            else
            {
                bar.Value = bar.Maximum;
            }
        }
    }
}

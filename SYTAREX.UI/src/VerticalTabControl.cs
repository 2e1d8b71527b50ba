/*
 * Draws a left-side tab strip itself so the captions run level. The selected tab is filled with
 * the window colour and the others with the control colour.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI
{
    /// <summary>
    /// Tab control with its tabs down the left side and their captions written level.
    /// </summary>
    public class VerticalTabControl : TabControl
    {
        public VerticalTabControl() : base()
        {
            Alignment = TabAlignment.Left;
            SizeMode = TabSizeMode.Fixed;
            // With left-side tabs the two dimensions are swapped, so each tab is 120 pixels wide
            // and 25 tall.
            ItemSize = new Size(25, 120);
            DrawMode = TabDrawMode.OwnerDrawFixed;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);
            if (e.Index < 0 || e.Index >= TabPages.Count)
            {
                return;
            }
            Rectangle r = GetTabRect(e.Index);
            bool selected = e.Index == SelectedIndex;
            using (var back = new SolidBrush(selected ? SystemColors.Window : SystemColors.Control))
            {
                e.Graphics.FillRectangle(back, r);
            }
            // Leaves 4 pixels on either side of the caption; longer text ends in an ellipsis.
            r.Inflate(-4, 0);
            TextRenderer.DrawText(e.Graphics, TabPages[e.Index].Text, Font, r, selected ? SystemColors.ControlText : SystemColors.GrayText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }
    }
}

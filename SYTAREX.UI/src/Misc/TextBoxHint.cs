using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI.Misc
{

    // A textbox having a capability to display gray hint when empty.
    public class TextBoxHint : TextBox
    {

        // Hint text value.
        private string _hint = "";
        /// <summary>
        /// Setting it invalidates, so the new hint appears on the next WM_PAINT.
        /// </summary>
        public string Hint
        {
            get
            {
                return _hint;
            }
            set
            {
                _hint = value;
                Invalidate();
            }
        }

        // WinApi message constants.
        private const int WM_PAINT = 0x0000000F;

        protected override void WndProc(ref Message m)
        {
            // Let the textbox to paint itself first.
            base.WndProc(ref m);
            // The hint is drawn over the native paint only while Text is empty and a hint is set.
            // It is centred in the client area, inset 2 px.
            if (
              m.Msg == WM_PAINT &&
              string.IsNullOrEmpty(this.Text) &&
              !string.IsNullOrEmpty(_hint)
            )
            {
                using (System.Drawing.Graphics gfx = this.CreateGraphics())
                using (StringFormat fmt = new StringFormat())
                {
                    // Paint your hint here.
                    fmt.Alignment = StringAlignment.Center;
                    fmt.LineAlignment = StringAlignment.Center;
                    var rect = this.ClientRectangle;
                    rect.Inflate(-2, -2);
                    gfx.DrawString(_hint, this.Font, Brushes.DarkGray, rect, fmt);
                }
            }
        }

    }
}

/*
 * A Label that answers every hit-test message with HTTRANSPARENT, so mouse input passes to the
 * window beneath it; other messages reach the base Label.
 */
using System.Windows.Forms;

namespace SYTAREX.UI
{
    public class HitTestTransparentLabel : Label
    {
        private const int WM_NCHITTEST = 0x0084;
        private const int HTTRANSPARENT = (-1);

        protected override void WndProc(ref Message message)
        {
            if(message.Msg == WM_NCHITTEST)
            {
                message.Result = (System.IntPtr)HTTRANSPARENT;
            }
            else
            {
                base.WndProc(ref message);
            }
        }
    }
}

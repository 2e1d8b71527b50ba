using System.Windows.Forms;

namespace SYTAREX.UI.Popups
{
    /// <summary>
    /// A control made to be shown in a Popup. The popup registers itself when it takes the
    /// control, so the content can close it.
    /// </summary>
    public class PopupContentControl : Control
    {
        internal Popup _popup;

        public void ClosePopup()
        {
            _popup?.Close();
        }
    }

    /// <summary>
    /// A user control made to be shown in a Popup; see PopupContentControl.
    /// </summary>
    public class PopupContentUserControl : UserControl
    {
        internal Popup _popup;

        public void ClosePopup()
        {
            _popup?.Close();
        }
    }
}

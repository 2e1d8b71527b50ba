using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Dialogs;

namespace SYTAREX.UI.Popups
{
    /// <summary>
    /// A question box whose two buttons say what they do ("Delete" / "Don't Delete") instead of
    /// OK and Cancel. Returns OK only for the first button.
    /// </summary>
    public static class VerboseMessageBox
    {
        public static DialogResult Show(string Message, string Caption, MessageBoxIcon Icon, string OKText, string CancelText)
        {
            return DeleteMessageBox.ShowDialog(Message, Caption, OKText, CancelText, null, IconImage(Icon));
        }

        private static Bitmap IconImage(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Question:
                    return SystemIcons.Question.ToBitmap();
                case MessageBoxIcon.Error:
                    return SystemIcons.Error.ToBitmap();
                case MessageBoxIcon.Warning:
                    return SystemIcons.Warning.ToBitmap();
                case MessageBoxIcon.Information:
                    return SystemIcons.Information.ToBitmap();
            }
            return null;
        }
    }
}

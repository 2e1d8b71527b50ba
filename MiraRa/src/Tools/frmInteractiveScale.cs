/*
 * A fixed-size dialog with one SpinSlider and OK and Cancel buttons. The buttons set DialogResult,
 * which closes the form when it is shown with ShowDialog, and AcceptButton and CancelButton let
 * Enter and Escape press them.
 */
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Graphite;

namespace MiraRa.Tools
{
    /// <summary>
    /// Asks for the distance that the measured one should become when the selection is scaled.
    /// </summary>
    internal class frmInteractiveScale : Form
    {
        /// <summary>
        /// Public, so the caller sets its start value and reads it back after OK; no range or value
        /// is set here.
        /// </summary>
        public SpinSlider Distance = new SpinSlider();
        private readonly Button cmdOK = new Button();
        private readonly Button cmdCancel = new Button();

        public frmInteractiveScale()
        {
            Text = "Scale";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            // 260 by 80 holds the 24-pixel slider row at the top and the buttons at y 46.
            ClientSize = new Size(260, 80);

            Distance.Location = new Point(8, 8);
            Distance.Size = new Size(244, 24);

            cmdOK.Text = "OK";
            cmdOK.DialogResult = DialogResult.OK;
            cmdOK.Location = new Point(96, 46);
            cmdCancel.Text = "Cancel";
            cmdCancel.DialogResult = DialogResult.Cancel;
            cmdCancel.Location = new Point(176, 46);

            Controls.Add(Distance);
            Controls.Add(cmdOK);
            Controls.Add(cmdCancel);
            // Enter presses OK and Escape presses Cancel.
            AcceptButton = cmdOK;
            CancelButton = cmdCancel;
        }
    }
}

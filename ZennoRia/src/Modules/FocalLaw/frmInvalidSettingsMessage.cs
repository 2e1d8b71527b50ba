/*
 * A plain dialog whose message text is read and written through MainMessage, which maps directly
 * onto lblMain's text; the OK button closes it with DialogResult.OK.
 */
using System;
using System.Windows.Forms;

namespace ZennoRia.Modules.FocalLaw {
    public partial class frmInvalidSettingsMessage : Form {
        public frmInvalidSettingsMessage() {
            InitializeComponent();
        }

        public string MainMessage {
            get {
                return lblMain.Text;
            }
            set {
                lblMain.Text = value;
            }
        }

        private void btnOk_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

    }
}

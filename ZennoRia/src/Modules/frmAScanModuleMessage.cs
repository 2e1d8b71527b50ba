/*
 * Informational dialog about an optional add-on: one button opens a web page and closes, the other
 * only closes.
 */
namespace ZennoRia.Modules {
    public partial class frmAScanModuleMessage : System.Windows.Forms.Form {
        public frmAScanModuleMessage() {
            InitializeComponent();
        }

        private void cmdCancel_Click(object sender, System.EventArgs e) {
            this.Close();
        }

        private void cmdOK_Click(object sender, System.EventArgs e) {
            // Wired to the More Information button, which is also the AcceptButton, so Enter opens
            // the page.
            SYTAREX.Services.Utility.OpenURL("http://www.vendor.example/ascan.html");
            this.Close();
        }
    }
}

/*
 * Builds a fixed-size dialog with a multi-line steps box and boxes for name, eMail and phone. Send
 * closes it with DialogResult.OK and Cancel with DialogResult.Cancel. The boxes are internal, so
 * callers in the assembly can read the answers.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI.Dialogs
{
    /// <summary>
    /// Asks the user for the steps that led to an error and how support can reach them, before
    /// the error report is sent. OK sends, Cancel sends nothing.
    /// </summary>
    public class ErrorUserInput : Form
    {
        internal TextBox txtSteps;
        internal TextBox txtName;
        internal TextBox txtEMail;
        internal TextBox txtPhone;
        private Label lblSteps;
        private Label lblName;
        private Label lblEMail;
        private Label lblPhone;
        private Button cmdOK;
        private Button cmdCancel;

        public ErrorUserInput()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblSteps = new Label();
            this.txtSteps = new TextBox();
            this.lblName = new Label();
            this.txtName = new TextBox();
            this.lblEMail = new Label();
            this.txtEMail = new TextBox();
            this.lblPhone = new Label();
            this.txtPhone = new TextBox();
            this.cmdOK = new Button();
            this.cmdCancel = new Button();
            this.SuspendLayout();
            // 
            // lblSteps
            // 
            this.lblSteps.AutoSize = true;
            this.lblSteps.Location = new Point(12, 12);
            this.lblSteps.Name = "lblSteps";
            this.lblSteps.Text = "Steps to reproduce the error (one per line):";
            // 
            // txtSteps
            // 
            this.txtSteps.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtSteps.Location = new Point(12, 30);
            this.txtSteps.Multiline = true;
            this.txtSteps.Name = "txtSteps";
            this.txtSteps.ScrollBars = ScrollBars.Vertical;
            this.txtSteps.Size = new Size(410, 120);
            this.txtSteps.TabIndex = 0;
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new Point(12, 163);
            this.lblName.Name = "lblName";
            this.lblName.Text = "Name:";
            // 
            // txtName
            // 
            this.txtName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtName.Location = new Point(90, 160);
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(332, 20);
            this.txtName.TabIndex = 1;
            // 
            // lblEMail
            // 
            this.lblEMail.AutoSize = true;
            this.lblEMail.Location = new Point(12, 189);
            this.lblEMail.Name = "lblEMail";
            this.lblEMail.Text = "eMail:";
            // 
            // txtEMail
            // 
            this.txtEMail.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtEMail.Location = new Point(90, 186);
            this.txtEMail.Name = "txtEMail";
            this.txtEMail.Size = new Size(332, 20);
            this.txtEMail.TabIndex = 2;
            // 
            // lblPhone
            // 
            this.lblPhone.AutoSize = true;
            this.lblPhone.Location = new Point(12, 215);
            this.lblPhone.Name = "lblPhone";
            this.lblPhone.Text = "Phone:";
            // 
            // txtPhone
            // 
            this.txtPhone.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtPhone.Location = new Point(90, 212);
            this.txtPhone.Name = "txtPhone";
            this.txtPhone.Size = new Size(332, 20);
            this.txtPhone.TabIndex = 3;
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdOK.DialogResult = DialogResult.OK;
            this.cmdOK.Location = new Point(266, 246);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new Size(75, 23);
            this.cmdOK.TabIndex = 4;
            this.cmdOK.Text = "Send";
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdCancel.DialogResult = DialogResult.Cancel;
            this.cmdCancel.Location = new Point(347, 246);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new Size(75, 23);
            this.cmdCancel.TabIndex = 5;
            this.cmdCancel.Text = "Cancel";
            // 
            // ErrorUserInput
            // 
            this.AcceptButton = this.cmdOK;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new Size(434, 281);
            this.Controls.Add(this.lblSteps);
            this.Controls.Add(this.txtSteps);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblEMail);
            this.Controls.Add(this.txtEMail);
            this.Controls.Add(this.lblPhone);
            this.Controls.Add(this.txtPhone);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.Font = new Font("Tahoma", 8.25F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ErrorUserInput";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Send Error to Support";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

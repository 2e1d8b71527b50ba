/*
 * A modal delete confirmation: the static ShowDialog builds an instance, sets the caption,
 * message, button texts and an optional image, sizes both buttons to fit their text, and returns
 * the DialogResult the user picks. Each button handler sets DialogResult and closes the form.
 * Cancel is both the accept and the cancel button, so Enter and Escape both give Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;






namespace SYTAREX.UI.Dialogs
{
    public class DeleteMessageBox : System.Windows.Forms.Form
	{
		public DeleteMessageBox()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		#region Fields
		public string OKButtonText
		{
			get { return cmdOK.Text; }
			set { cmdOK.Text = value; }
		}
		public string CancelButtonText
		{
			get { return cmdCancel.Text; }
			set { cmdCancel.Text = value; }
		}
		public string Message
		{
			get { return lblMessage.Text; }
			set { lblMessage.Text = value; }
		}
		public static System.Windows.Forms.DialogResult ShowDialog(string Message, string Caption, string OKText = "Delete", string CancelText = "Don't Delete", IWin32Window parent = null, System.Drawing.Bitmap image = null)
		{
			using (DeleteMessageBox dt = new DeleteMessageBox())
			{
				dt.cmdOK.Text = OKText;
				dt.cmdCancel.Text = CancelText;
				// Preset to Cancel before showing, so the result is Cancel unless the Delete
				// button sets OK.
				dt.DialogResult = System.Windows.Forms.DialogResult.Cancel;
				if (image != null)
					dt.glyph.Image = image;
				
				// Each button's width is its measured text width plus 20 pixels. The Cancel button
				// is then moved so its right edge stays 12 pixels inside the client area: a
				// 107-pixel button in the 426-pixel client width gets Left 307.
				using (System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(dt.Handle))
				{
					System.Drawing.SizeF sz;
					sz = g.MeasureString(OKText, dt.cmdOK.Font);
					dt.cmdOK.Width = (int)(sz.Width + 20);

					sz = g.MeasureString(CancelText, dt.cmdOK.Font);
					dt.cmdCancel.Width = (int)(sz.Width + 20);
					dt.cmdCancel.Left = dt.ClientRectangle.Width - dt.cmdCancel.Width - 12;
				}
				dt.Text = Caption;
				dt.lblMessage.Text = Message;

				// Without a parent, WinForms uses the active window as owner. The using block
				// disposes the form after it closes, whichever branch returns.
				if (parent == null)
					return dt.ShowDialog();

				return dt.ShowDialog(parent);
			}
		}
		#endregion Fields
		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.OK;
			Close();
		}

		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
			Close();	
		}
		#region Component Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.glyph = new System.Windows.Forms.PictureBox();
			this.lblMessage = new System.Windows.Forms.Label();
			this.cmdOK = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.glyph)).BeginInit();
			this.SuspendLayout();
			// 
			// glyph
			// 
			this.glyph.Image = global::SYTAREX.UI.Properties.Resources.Warning;
			this.glyph.Location = new System.Drawing.Point(12, 12);
			this.glyph.Name = "glyph";
			this.glyph.Size = new System.Drawing.Size(48, 48);
			this.glyph.TabIndex = 0;
			this.glyph.TabStop = false;
			// 
			// lblMessage
			// 
			this.lblMessage.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
			this.lblMessage.Location = new System.Drawing.Point(66, 12);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(348, 101);
			this.lblMessage.TabIndex = 1;
			this.lblMessage.Text = "Are you sure you want to permenantly delete this record?";
			// 
			// cmdOK
			// 
			this.cmdOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.cmdOK.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(117)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.cmdOK.Location = new System.Drawing.Point(12, 116);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(75, 23);
			this.cmdOK.TabIndex = 2;
			this.cmdOK.Text = "Delete";
			this.cmdOK.UseVisualStyleBackColor = true;
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(307, 116);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(107, 23);
			this.cmdCancel.TabIndex = 2;
			this.cmdCancel.Text = "Don\'t Delete";
			this.cmdCancel.UseVisualStyleBackColor = true;
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// 
			// DeleteMessageBox
			// 
			this.AcceptButton = this.cmdCancel;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(426, 151);
			this.ControlBox = false;
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdOK);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.glyph);
			this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DeleteMessageBox";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "DeleteMessageBox";
			((System.ComponentModel.ISupportInitialize)(this.glyph)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
		private PictureBox glyph;
		private Label lblMessage;
		private Button cmdOK;
		private Button cmdCancel;



    }
}

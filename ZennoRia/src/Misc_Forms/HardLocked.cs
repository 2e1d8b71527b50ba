using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SYTAREX.UI.Services;

namespace ZennoRia.Misc_Forms
{
	/// <summary>
	/// Fills the view while no hardware key with the program's licence is found (or the key is
	/// blacklisted). The view's key timer keeps polling and removes the panel once a valid key is
	/// attached.
	/// </summary>
	public class HardLocked : UserControl
	{
		private Panel panel;
		private Label lblMessage;
		private Label lblBlacklist;
		private IContainer components = null;

		public HardLocked()
		{
			InitializeComponent();
			StaticLocalization.LocalizeControls(this, null);
		}

		/// <summary>
		/// Why the blacklist check refused the key; empty when it did not.
		/// </summary>
		public string BlacklistMessage
		{
			get { return lblBlacklist.Text; }
			set
			{
				lblBlacklist.Text = value ?? "";
				lblBlacklist.Visible = !string.IsNullOrEmpty(lblBlacklist.Text);
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			panel.Location = new Point(this.Width / 2 - panel.Width / 2,
				this.Height / 2 - panel.Height / 2);
		}

		private void InitializeComponent()
		{
			this.panel = new Panel();
			this.lblMessage = new Label();
			this.lblBlacklist = new Label();
			this.panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel
			// 
			this.panel.BackColor = Color.White;
			this.panel.BorderStyle = BorderStyle.FixedSingle;
			this.panel.Controls.Add(this.lblBlacklist);
			this.panel.Controls.Add(this.lblMessage);
			this.panel.Name = "panel";
			this.panel.Size = new Size(526, 130);
			// 
			// lblMessage
			// 
			this.lblMessage.Font = new Font("Tahoma", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.lblMessage.Location = new Point(12, 10);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new Size(500, 70);
			this.lblMessage.Text = "BeamTool was unable to find its hardware key. Please attach the key to this computer to proceed.";
			// 
			// lblBlacklist
			// 
			this.lblBlacklist.ForeColor = Color.DarkRed;
			this.lblBlacklist.Location = new Point(12, 84);
			this.lblBlacklist.Name = "lblBlacklist";
			this.lblBlacklist.Size = new Size(500, 36);
			this.lblBlacklist.Visible = false;
			// 
			// HardLocked
			// 
			this.BackColor = SystemColors.AppWorkspace;
			this.Controls.Add(this.panel);
			this.Name = "HardLocked";
			this.Size = new Size(800, 600);
			this.panel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}

using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZennoRia.Printing
{
	/// <summary>
	/// One page in the print dialog's page list: whether it is printed, a thumbnail, and for the
	/// subject and calibration block pages which views and whether the probes are drawn. A change
	/// the user makes asks the print dialog to rebuild its previews.
	/// </summary>
	public class PrintPageOptions : UserControl
	{
		private CheckBox chkPrintPage;
		private CheckBox chkSideView;
		private CheckBox chkTopView;
		private CheckBox chkProbes;
		private FlowLayoutPanel panelOptions;
		public PictureBox preview;
		private bool _loading;
		private bool _showPrintOptions = true;

		public PrintPageOptions()
		{
			chkPrintPage = new CheckBox() { Dock = DockStyle.Top, Height = 22, Checked = true };
			chkSideView = new CheckBox() { Text = "Side", AutoSize = true, Checked = true };
			chkTopView = new CheckBox() { Text = "Top", AutoSize = true, Checked = true };
			chkProbes = new CheckBox() { Text = "Probes", AutoSize = true, Checked = true };
			panelOptions = new FlowLayoutPanel() { Dock = DockStyle.Top, Height = 24 };
			panelOptions.Controls.AddRange(new Control[] { chkSideView, chkTopView, chkProbes });
			preview = new PictureBox() { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, BorderStyle = BorderStyle.FixedSingle, BackColor = Color.White };
			Controls.Add(preview);
			Controls.Add(panelOptions);
			Controls.Add(chkPrintPage);
			foreach (CheckBox box in new[] { chkPrintPage, chkSideView, chkTopView, chkProbes })
				box.CheckedChanged += OptionChanged;
			Size = new Size(245, 200);
		}

		private void OptionChanged(object sender, EventArgs e)
		{
			if (_loading) return;
			(FindForm() as PrintDrawings)?.PageOptionsChanged(this);
		}

		public string Caption
		{
			get { return chkPrintPage.Text; }
			set { chkPrintPage.Text = value; }
		}

		/// <summary>
		/// The drawing of the drawing set this page prints; null for the subject and block pages.
		/// </summary>
		public string DrawingID { get; set; }

		public bool PrintPage
		{
			get { return chkPrintPage.Checked; }
			set { SetQuietly(chkPrintPage, value); }
		}

		public bool ShowPrintOptions
		{
			get { return _showPrintOptions; }
			set { _showPrintOptions = panelOptions.Visible = value; }
		}

		public bool ShowSideView
		{
			get { return chkSideView.Checked; }
			set { SetQuietly(chkSideView, value); }
		}

		public bool ShowTopView
		{
			get { return chkTopView.Checked; }
			set { SetQuietly(chkTopView, value); }
		}

		public bool ShowProbes
		{
			get { return chkProbes.Checked; }
			set { SetQuietly(chkProbes, value); }
		}

		/// <summary>
		/// Values set from code do not rebuild the previews; the dialog does that itself.
		/// </summary>
		private void SetQuietly(CheckBox box, bool value)
		{
			_loading = true;
			box.Checked = value;
			_loading = false;
		}
	}
}

/*
 * A form that hosts one docked HTMLBrowser with its toolbar shown, and exposes that browser
 * through the read-only HTML property.
 */
using System.ComponentModel;
using System.Windows.Forms;
using SYTAREX.UI.HTML;

namespace ZennoRia;

public class frmHTMLBrowser : Form
{
	private HTMLBrowser _htmlBrowser;

	private IContainer components = null;

	public frmHTMLBrowser()
	{
		InitializeComponent();
	}

	public HTMLBrowser HTML
	{
		get
		{
			return _htmlBrowser;
		}
	}
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(frmReport));
		_htmlBrowser = new SYTAREX.UI.HTML.HTMLBrowser();
		SuspendLayout();
		_htmlBrowser.DateFormat = "yyyy.MM.dd";
		_htmlBrowser.Dock = DockStyle.Fill;
		_htmlBrowser.Location = new System.Drawing.Point(0, 0);
		_htmlBrowser.Name = "_htmlBrowser";
		_htmlBrowser.ShowToolbar = true;
		_htmlBrowser.Size = new System.Drawing.Size(882, 565);
		_htmlBrowser.TabIndex = 0;
		AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.None;
		ClientSize = new System.Drawing.Size(882, 565);
		Controls.Add(_htmlBrowser);
		Icon = (System.Drawing.Icon)componentResourceManager.GetObject("$this.Icon");
		Name = "frmReport";
		Text = "Report";
		ResumeLayout(false);
	}
}

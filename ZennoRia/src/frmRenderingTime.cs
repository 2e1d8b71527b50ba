/*
 * A small always-on-top window that lists rendering times, one per line. Assigning RenderingTimes
 * stores the caller's list and prints it at once, Update prints it again, and Clear empties both
 * the list and the text box. When the user closes the window it is only hidden, so the list stays.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Popups;
using SYTAREX.UI.Services;

namespace ZennoRia;

public class frmRenderingTime : Form
{
	private List<long> _renderingTimes;

	private TextBox textOutput;

	private Button buttonClear;

	private Button buttonUpdate;

	private SuperTooltip tooltip;

	public List<long> RenderingTimes
	{
		set
		{
			_renderingTimes = value;
			PrintTime();
		}
	}
	private System.ComponentModel.IContainer components = null;

	public frmRenderingTime()
	{
		InitializeComponent();

		// Localization
		StaticLocalization.LocalizeControls(this, tooltip);
	}
	private void PrintTime()
	{
		var sb = new System.Text.StringBuilder();
		foreach (long r in _renderingTimes)
		{
			sb.Append(r.ToString() + "\r\n");
		}
		textOutput.Text = sb.ToString();
	}

	private void buttonClear_Click(object sender, EventArgs e)
	{
		// This clears the same list object the caller assigned, so the caller sees it emptied too.
		_renderingTimes.Clear();
		textOutput.Text = "";
	}

	private void buttonUpdate_Click(object sender, EventArgs e)
	{
		PrintTime();
	}

	private void frmRenderingTime_FormClosing(object sender, FormClosingEventArgs e)
	{
		// Only closes started by the user are cancelled, and closes for any other reason go ahead.
		if (e.CloseReason == CloseReason.UserClosing)
		{
			// Cancelling and closing the form
			e.Cancel = true;
			Visible = false;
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
		components = new System.ComponentModel.Container();
		textOutput = new TextBox();
		buttonClear = new Button();
		buttonUpdate = new Button();
		tooltip = new SuperTooltip(components);
		SuspendLayout();
		textOutput.AcceptsReturn = true;
		textOutput.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		textOutput.Location = new Point(10, 10);
		textOutput.Multiline = true;
		textOutput.Name = "textOutput";
		textOutput.ScrollBars = ScrollBars.Vertical;
		textOutput.Size = new Size(210, 240);
		textOutput.TabIndex = 0;
		tooltip.SetToolTipImage(textOutput, null);
		buttonClear.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		buttonClear.Location = new Point(10, 260);
		buttonClear.Name = "buttonClear";
		buttonClear.Size = new Size(100, 25);
		buttonClear.TabIndex = 1;
		buttonClear.Text = "$2135 Clear";
		tooltip.SetToolTipImage(buttonClear, null);
		buttonClear.UseVisualStyleBackColor = true;
		buttonClear.Click += new System.EventHandler(buttonClear_Click);
		buttonUpdate.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		buttonUpdate.Location = new Point(120, 260);
		buttonUpdate.Name = "buttonUpdate";
		buttonUpdate.Size = new Size(100, 25);
		buttonUpdate.TabIndex = 2;
		buttonUpdate.Text = "$2136 Update";
		tooltip.SetToolTipImage(buttonUpdate, null);
		buttonUpdate.UseVisualStyleBackColor = true;
		buttonUpdate.Click += new System.EventHandler(buttonUpdate_Click);
		tooltip.InitialDelay = 1000;
		tooltip.ShowDelay = 10000;
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.None;
		ClientSize = new Size(232, 296);
		Controls.Add(buttonUpdate);
		Controls.Add(buttonClear);
		Controls.Add(textOutput);
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "frmRenderingTime";
		ShowInTaskbar = false;
		Text = "$2134 Rendering Time";
		tooltip.SetToolTipImage(this, null);
		TopMost = true;
		FormClosing += new FormClosingEventHandler(frmRenderingTime_FormClosing);
		ResumeLayout(false);
		PerformLayout();
	}
}

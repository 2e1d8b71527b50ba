/*
 * A modal dialog that edits a Drawing's name and description. EditDrawingProperties builds the
 * form, copies the drawing's Name and Description into the text boxes, shows it owned by
 * Controller.View and reports OK or Cancel. Save writes the text back into the drawing and closes
 * with OK, while Cancel writes nothing. Save stays enabled only while the name box is non-empty,
 * and this is rechecked on every text change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Services;

namespace ZennoRia;

public class frmDrawingProperties : Form
{
	/// <summary>
	/// Stays null here because InitializeComponent never assigns it, so Dispose skips it and
	/// LocalizeComponents is passed null.
	/// </summary>
	private IContainer components = null;

	private TableLayoutPanel tableLayoutPanel1;

	private Label lblGeneral;

	private TextBox txtDescription;

	private TextBox txtName;

	private Label label2;

	private Label label1;

	// Here we create a Form to edit the Drawing information
	private Drawing _Drawing = null;

	private SYTAREX.UI.Plastic.PlasticToolStrip plasticToolStrip1;
	private ToolStripButton cmdOK;
	private ToolStripLabel toolStripLabel1;
	private ToolStripButton cmdCancel;
	private ToolStripLabel toolStripLabel2;

	// Construction of the form
	public frmDrawingProperties()
	{
		InitializeComponent();

		// Localization
		StaticLocalization.LocalizeControls(this, null);
		StaticLocalization.LocalizeComponents(components);
	}
	/// <summary>
	/// Setting StartPosition to Manual overrides the designer's CenterParent so the dialog opens at
	/// Location; any result other than OK is returned as Cancel.
	/// </summary>
	public static DialogResult EditDrawingProperties(Drawing Drawing, Point Location)
	{
		using frmDrawingProperties form = new frmDrawingProperties();
		// Setting the initial form position to (Location)
		form.StartPosition = FormStartPosition.Manual;
		form.Location = Location;
		form.LoadDrawing(Drawing);
		form.txtName.Focus();
		if (form.ShowDialog(Controller.View) == DialogResult.OK)
		{
			return DialogResult.OK;
		}
		return DialogResult.Cancel;
	}
	/// <summary>
	/// Keeps the designer's CenterParent position.
	/// </summary>
	public static DialogResult EditDrawingProperties(Drawing Drawing)
	{
		using frmDrawingProperties form = new frmDrawingProperties();
		form.LoadDrawing(Drawing);
		form.txtName.Focus();
		if (form.ShowDialog(Controller.View) == DialogResult.OK)
		{
			return DialogResult.OK;
		}
		return DialogResult.Cancel;
	}
	/// <summary>
	/// Must run before ShowDialog. UpdateDialogState is called directly because setting an empty
	/// Name on an already empty box raises no TextChanged, so Save would otherwise stay enabled.
	/// </summary>
	private void LoadDrawing(Drawing Drawing)
	{
		_Drawing = Drawing;
		txtName.Text = _Drawing.Name;
		txtDescription.Text = _Drawing.Description;
		UpdateDialogState();
	}
	/// <summary>
	/// Writes straight into the Drawing passed to LoadDrawing, and is called only from the Save
	/// click.
	/// </summary>
	private void SaveDrawing()
	{
		_Drawing.Name = txtName.Text;
		_Drawing.Description = txtDescription.Text;
	}

	private void cmdOK_Click(object sender, EventArgs e)
	{
		this.SaveDrawing();
		// This value is what ShowDialog returns to EditDrawingProperties.
		base.DialogResult = DialogResult.OK;
		this.Close();
	}

	private void UpdateDialogState()
	{
		// A name of only spaces counts as non-empty and keeps Save enabled.
		cmdOK.Enabled = !string.IsNullOrEmpty(txtName.Text);
	}

	private void cmdCancel_Click(object sender, EventArgs e)
	{
		base.DialogResult = DialogResult.Cancel;
		this.Close();
	}

	private void Validate(object sender, EventArgs e)
	{
		UpdateDialogState();
	}

	private void frmDrawingProperties_Activated(object sender, EventArgs e)
	{
		txtName.Focus();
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
		tableLayoutPanel1 = new TableLayoutPanel();
		lblGeneral = new Label();
		txtDescription = new TextBox();
		txtName = new TextBox();
		label2 = new Label();
		label1 = new Label();
		plasticToolStrip1 = new SYTAREX.UI.Plastic.PlasticToolStrip();
		cmdOK = new System.Windows.Forms.ToolStripButton();
		toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
		cmdCancel = new System.Windows.Forms.ToolStripButton();
		toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
		tableLayoutPanel1.SuspendLayout();
		plasticToolStrip1.SuspendLayout();
		SuspendLayout();
		tableLayoutPanel1.ColumnCount = 2;
		tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100f));
		tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
		tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
		tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
		tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
		tableLayoutPanel1.Controls.Add(lblGeneral, 0, 0);
		tableLayoutPanel1.Controls.Add(txtDescription, 1, 2);
		tableLayoutPanel1.Controls.Add(txtName, 1, 1);
		tableLayoutPanel1.Controls.Add(label2, 0, 1);
		tableLayoutPanel1.Controls.Add(label1, 0, 2);
		tableLayoutPanel1.Dock = DockStyle.Fill;
		tableLayoutPanel1.Location = new Point(0, 0);
		tableLayoutPanel1.Name = "tableLayoutPanel1";
		tableLayoutPanel1.Padding = new Padding(0, 0, 0, 2);
		tableLayoutPanel1.RowCount = 3;
		tableLayoutPanel1.RowStyles.Add(new RowStyle());
		tableLayoutPanel1.RowStyles.Add(new RowStyle());
		tableLayoutPanel1.RowStyles.Add(new RowStyle());
		tableLayoutPanel1.Size = new Size(502, 152);
		tableLayoutPanel1.TabIndex = 3;
		tableLayoutPanel1.SetColumnSpan(lblGeneral, 2);
		lblGeneral.Font = new Font("Tahoma", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
		lblGeneral.ForeColor = Color.RoyalBlue;
		lblGeneral.Location = new Point(3, 6);
		lblGeneral.Margin = new Padding(3, 6, 3, 6);
		lblGeneral.Name = "lblGeneral";
		lblGeneral.Size = new Size(150, 14);
		lblGeneral.TabIndex = 0;
		lblGeneral.Text = "$1002 General";
		txtDescription.BackColor = SystemColors.Window;
		txtDescription.Dock = DockStyle.Fill;
		txtDescription.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		txtDescription.Location = new Point(103, 56);
		txtDescription.Multiline = true;
		txtDescription.Name = "txtDescription";
		txtDescription.Size = new Size(396, 93);
		txtDescription.TabIndex = 1;
		txtName.BackColor = SystemColors.Window;
		txtName.Dock = DockStyle.Fill;
		txtName.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		txtName.Location = new Point(103, 29);
		txtName.Name = "txtName";
		txtName.Size = new Size(396, 21);
		txtName.TabIndex = 0;
		txtName.TextChanged += new System.EventHandler(Validate);
		label2.Font = new Font("Tahoma", 8.25f);
		label2.Location = new Point(3, 32);
		label2.Margin = new Padding(3, 6, 3, 6);
		label2.Name = "label2";
		label2.Size = new Size(94, 14);
		label2.TabIndex = 1;
		label2.Text = "$1534 Name";
		label1.Font = new Font("Tahoma", 8.25f);
		label1.Location = new Point(3, 59);
		label1.Margin = new Padding(3, 6, 3, 6);
		label1.Name = "label1";
		label1.Size = new Size(94, 14);
		label1.TabIndex = 3;
		label1.Text = "$2056 Description";
		plasticToolStrip1.AutoSize = false;
		plasticToolStrip1.ClickThrough = true;
		plasticToolStrip1.Dock = System.Windows.Forms.DockStyle.Bottom;
		plasticToolStrip1.Font = new System.Drawing.Font("Calibri", 10F);
		plasticToolStrip1.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
		plasticToolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
		plasticToolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			toolStripLabel1,
			cmdOK,
			toolStripLabel2,
			cmdCancel});
		plasticToolStrip1.Location = new System.Drawing.Point(0, 152);
		plasticToolStrip1.Name = "plasticToolStrip1";
		plasticToolStrip1.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Scene2010;
		plasticToolStrip1.OverrideBackground = false;
		plasticToolStrip1.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
		plasticToolStrip1.ShowButtonAlways = true;
		plasticToolStrip1.ShowDropButtonAlways = false;
		plasticToolStrip1.Size = new System.Drawing.Size(502, 30);
		plasticToolStrip1.SuppressHighlighting = false;
		plasticToolStrip1.TabIndex = 14;
		plasticToolStrip1.Text = "plasticToolStrip1";
		// 
		// cmdOK
		// 
		cmdOK.Image = global::ZennoRia.Properties.Resources.FileSave;
		cmdOK.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
		cmdOK.ImageTransparentColor = System.Drawing.Color.Magenta;
		cmdOK.Name = "cmdOK";
		cmdOK.Size = new System.Drawing.Size(92, 22);
		cmdOK.Text = "$1097 Save";
		cmdOK.Click += new System.EventHandler(cmdOK_Click);
		// 
		// toolStripLabel1
		// 
		toolStripLabel1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
		toolStripLabel1.Name = "toolStripLabel1";
		toolStripLabel1.Size = new System.Drawing.Size(11, 22);
		toolStripLabel1.Text = " ";
		// 
		// cmdCancel
		// 
		cmdCancel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
		cmdCancel.Image = global::ZennoRia.Properties.Resources.FileExit;
		cmdCancel.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
		cmdCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
		cmdCancel.Name = "cmdCancel";
		cmdCancel.Size = new System.Drawing.Size(103, 22);
		cmdCancel.Text = "$1001 Cancel";
		cmdCancel.Click += new System.EventHandler(cmdCancel_Click);
		// 
		// toolStripLabel2
		// 
		toolStripLabel2.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
		toolStripLabel2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
		toolStripLabel2.Name = "toolStripLabel2";
		toolStripLabel2.Size = new System.Drawing.Size(11, 22);
		toolStripLabel2.Text = " ";
		AutoScaleMode = AutoScaleMode.None;
		ClientSize = new Size(502, 182);
		ControlBox = false;
		Controls.Add(tableLayoutPanel1);
        Controls.Add(plasticToolStrip1);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		Name = "frmDrawingProperties";
		StartPosition = FormStartPosition.CenterParent;
		Text = "$2055 Drawing Properties";
		Activated += new System.EventHandler(frmDrawingProperties_Activated);
		tableLayoutPanel1.ResumeLayout(false);
		tableLayoutPanel1.PerformLayout();
        plasticToolStrip1.ResumeLayout(false);
        plasticToolStrip1.PerformLayout();
        ResumeLayout(false);

	}
}

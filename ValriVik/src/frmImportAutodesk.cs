/*
 * Two radio buttons pick the import unit; only the OK handler copies the choice into Scale and
 * sets DialogResult.OK before closing, and AcceptButton lets Enter run that same handler.
 */
using System;
using System.Windows.Forms;
using SYTAREX.Services;

namespace ValriVik
{
    /// <summary>
    /// Asks which length unit the drawing being imported was drawn in. Scale holds the choice
    /// once the dialog closes; closing it any other way than OK leaves millimetres.
    /// </summary>
    public class frmImportAutodesk : Form
    {
        private Label lblUnits;
        private RadioButton optMillimeters;
        private RadioButton optInches;
        private Button cmdOK;

        public frmImportAutodesk()
        {
            InitializeComponent();
        }

        public UnitsScales Scale { get; private set; } = UnitsScales.mm;

        private void cmdOK_Click(object sender, EventArgs e)
        {
            Scale = optInches.Checked ? UnitsScales.IN : UnitsScales.mm;
            // Set before Close so that a ShowDialog caller gets OK rather than Cancel.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.lblUnits = new Label();
            this.optMillimeters = new RadioButton();
            this.optInches = new RadioButton();
            this.cmdOK = new Button();
            this.SuspendLayout();
            // 
            // lblUnits
            // 
            this.lblUnits.AutoSize = true;
            this.lblUnits.Location = new System.Drawing.Point(12, 12);
            this.lblUnits.Name = "lblUnits";
            this.lblUnits.Text = "The drawing's units are:";
            // 
            // optMillimeters
            // 
            this.optMillimeters.AutoSize = true;
            this.optMillimeters.Checked = true;
            this.optMillimeters.Location = new System.Drawing.Point(24, 36);
            this.optMillimeters.Name = "optMillimeters";
            this.optMillimeters.Text = "Millimeters";
            // 
            // optInches
            // 
            this.optInches.AutoSize = true;
            this.optInches.Location = new System.Drawing.Point(24, 60);
            this.optInches.Name = "optInches";
            this.optInches.Text = "Inches";
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(137, 90);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.Text = "OK";
            this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
            // 
            // frmImportAutodesk
            // 
            this.AcceptButton = this.cmdOK;
            this.ClientSize = new System.Drawing.Size(224, 125);
            this.Controls.Add(this.lblUnits);
            this.Controls.Add(this.optMillimeters);
            this.Controls.Add(this.optInches);
            this.Controls.Add(this.cmdOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmImportAutodesk";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Import Autodesk";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

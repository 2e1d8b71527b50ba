/*
 * Provides a popup panel that edits visualization settings stored on the owning
 * ToolStripDataVisulization: folding mode, threshold and gain. The buttons and sliders write each
 * change straight into the parent's properties and then call RaiseBoundPropertyChanged, so the
 * parent holds all the state. UpdateUIState reads that state back into the controls. The remaining
 * toolbar buttons only forward to the parent's Raise methods, and the parent's handlers decide
 * what happens.
 */
using SYTAREX.UI.Popups;
using SYTAREX.UI.Plastic;

namespace ZennoRia
{
    /// <summary>
    /// DropDownDataVisualization
    /// </summary>
    public class DropDownDataVisualization : PopupContentUserControl
    {
        #region Protected & Private Members

        /// <summary>
        /// This is the owner passed to the constructor. UpdateUIState and every event handler
        /// dereference it, so it must be non-null before the popup is shown or used.
        /// </summary>
        private ToolStripDataVisulization _parent;
        private SYTAREX.UI.Graphite.SpinSlider valThreshold;
        private System.Windows.Forms.Label lblDataFolding;
        private SYTAREX.UI.Plastic.ToolButton cmdFolded;
        private SYTAREX.UI.Plastic.ToolButton cmdUnFold;
        private PlasticToolStrip toolbar;
        private System.Windows.Forms.ToolStripButton cmdRemove;
        private System.Windows.Forms.ToolStripButton cmdShowAScan;
        private System.Windows.Forms.ToolStripButton cmdRefresh;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private SYTAREX.UI.Plastic.PlasticToolStrip plasticToolStrip1;
        private System.Windows.Forms.ToolStripButton cmdOpenDataFile;
        private System.Windows.Forms.ToolStripLabel lblFileName;
        private SYTAREX.UI.Graphite.SpinSlider valGain;
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Construction & Disposal

        /// <summary>
        /// DropDownDataVisualization
        /// </summary>
        public DropDownDataVisualization(ToolStripDataVisulization parent)
        {
            _parent = parent;
            InitializeComponent();
        }

        /// <summary>
        /// Dispose of the control.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.valThreshold = new SYTAREX.UI.Graphite.SpinSlider();
            this.lblDataFolding = new System.Windows.Forms.Label();
            this.cmdFolded = new SYTAREX.UI.Plastic.ToolButton();
            this.cmdUnFold = new SYTAREX.UI.Plastic.ToolButton();
            this.toolbar = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.cmdRemove = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.cmdRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.cmdShowAScan = new System.Windows.Forms.ToolStripButton();
            this.plasticToolStrip1 = new PlasticToolStrip();
            this.cmdOpenDataFile = new System.Windows.Forms.ToolStripButton();
            this.lblFileName = new System.Windows.Forms.ToolStripLabel();
            this.valGain = new SYTAREX.UI.Graphite.SpinSlider();
            this.toolbar.SuspendLayout();
            this.plasticToolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // valThreshold
            // 
            this.valThreshold.AllowMouseScrollWheel = true;
            this.valThreshold.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.valThreshold.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valThreshold.CaptionWidth = 70;
            this.valThreshold.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Full;
            this.valThreshold.FillVisible = true;
            this.valThreshold.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valThreshold.Format = "0.00";
            this.valThreshold.HardMax = 1E+07F;
            this.valThreshold.HardMin = -1E+07F;
            this.valThreshold.HideDisabledText = false;
            this.valThreshold.Image = null;
            this.valThreshold.Increment = 1F;
            this.valThreshold.Key = null;
            this.valThreshold.Location = new System.Drawing.Point(3, 63);
            this.valThreshold.Max = 100F;
            this.valThreshold.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valThreshold.Min = 0F;
            this.valThreshold.MinimumSize = new System.Drawing.Size(80, 15);
            this.valThreshold.Name = "valThreshold";
            this.valThreshold.OverrideMax = true;
            this.valThreshold.ScaleValue = 0F;
            this.valThreshold.ShowDisabledValue = true;
            this.valThreshold.Size = new System.Drawing.Size(364, 15);
            this.valThreshold.TabIndex = 18;
            this.valThreshold.Text = "Threshold";
            this.valThreshold.TicSpace = 0F;
            this.valThreshold.UnitLabel = "%";
            this.valThreshold.UnitMode = SYTAREX.UI.UnitModes.None;
            this.valThreshold.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valThreshold.UnitWidth = 24;
            this.valThreshold.Value = 0F;
            this.valThreshold.ValueCM = 0F;
            this.valThreshold.ValueDM = 0F;
            this.valThreshold.ValueFT = 0F;
            this.valThreshold.ValueIN = 0F;
            this.valThreshold.ValueM = 0F;
            this.valThreshold.ValueMM = 0F;
            this.valThreshold.Changed += new System.EventHandler(this.valThreshold_Changed);
            // 
            // lblDataFolding
            // 
            this.lblDataFolding.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDataFolding.Location = new System.Drawing.Point(5, 36);
            this.lblDataFolding.Name = "lblDataFolding";
            this.lblDataFolding.Size = new System.Drawing.Size(64, 22);
            this.lblDataFolding.TabIndex = 20;
            this.lblDataFolding.Text = "Folding";
            this.lblDataFolding.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmdFolded
            // 
            this.cmdFolded.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Std;
            this.cmdFolded.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Fill;
            this.cmdFolded.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Push;
            this.cmdFolded.Checked = true;
            this.cmdFolded.CustomDraw = null;
            this.cmdFolded.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdFolded.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.Hidden;
            this.cmdFolded.DropDownControl = null;
            this.cmdFolded.DropDownMenu = null;
            this.cmdFolded.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdFolded.Image = global::ZennoRia.Properties.Resources.DataSetFoldOn;
            this.cmdFolded.Location = new System.Drawing.Point(74, 36);
            this.cmdFolded.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.cmdFolded.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdFolded.MinimumSize = new System.Drawing.Size(24, 22);
            this.cmdFolded.Name = "cmdFolded";
            this.cmdFolded.ShowArrow = false;
            this.cmdFolded.ShowDisabledBackground = true;
            this.cmdFolded.Size = new System.Drawing.Size(78, 22);
            this.cmdFolded.TabIndex = 19;
            this.cmdFolded.Text = "Folded";
            this.cmdFolded.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Right;
            this.cmdFolded.Click += new System.EventHandler(this.cmdFolded_Click);
            // 
            // cmdUnFold
            // 
            this.cmdUnFold.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Std;
            this.cmdUnFold.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Flat;
            this.cmdUnFold.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Push;
            this.cmdUnFold.Checked = false;
            this.cmdUnFold.CustomDraw = null;
            this.cmdUnFold.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdUnFold.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.Hidden;
            this.cmdUnFold.DropDownControl = null;
            this.cmdUnFold.DropDownMenu = null;
            this.cmdUnFold.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdUnFold.Image = global::ZennoRia.Properties.Resources.DataSetFoldOff;
            this.cmdUnFold.Location = new System.Drawing.Point(150, 36);
            this.cmdUnFold.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.cmdUnFold.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdUnFold.MinimumSize = new System.Drawing.Size(24, 22);
            this.cmdUnFold.Name = "cmdUnFold";
            this.cmdUnFold.ShowArrow = false;
            this.cmdUnFold.ShowDisabledBackground = true;
            this.cmdUnFold.Size = new System.Drawing.Size(94, 22);
            this.cmdUnFold.TabIndex = 19;
            this.cmdUnFold.Text = "Un-folded";
            this.cmdUnFold.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Right;
            this.cmdUnFold.Click += new System.EventHandler(this.cmdUnFold_Click);
            // 
            // toolbar
            // 
            this.toolbar.AutoSize = false;
            this.toolbar.ClickThrough = true;
            this.toolbar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolbar.Font = new System.Drawing.Font("Calibri", 10F);
            this.toolbar.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.toolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdRemove,
            this.toolStripLabel1,
            this.cmdRefresh,
            this.toolStripLabel2,
            this.cmdShowAScan});
            this.toolbar.Location = new System.Drawing.Point(0, 110);
            this.toolbar.Name = "toolbar";
            this.toolbar.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Normal;
            this.toolbar.OverrideBackground = false;
            this.toolbar.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.toolbar.ShowButtonAlways = true;
            this.toolbar.ShowDropButtonAlways = false;
            this.toolbar.Size = new System.Drawing.Size(366, 30);
            this.toolbar.SuppressHighlighting = false;
            this.toolbar.TabIndex = 21;
            this.toolbar.Text = "plasticToolStrip1";
            // 
            // cmdRemove
            // 
            this.cmdRemove.Image = global::ZennoRia.Properties.Resources.DataSetRemove;
            this.cmdRemove.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdRemove.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdRemove.Name = "cmdRemove";
            this.cmdRemove.Size = new System.Drawing.Size(122, 22);
            this.cmdRemove.Text = "Remove Dataset";
            this.cmdRemove.Click += new System.EventHandler(this.cmdRemove_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(11, 22);
            this.toolStripLabel1.Text = " ";
            // 
            // cmdRefresh
            // 
            this.cmdRefresh.Image = global::ZennoRia.Properties.Resources.DataSetRefresh;
            this.cmdRefresh.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdRefresh.Name = "cmdRefresh";
            this.cmdRefresh.Size = new System.Drawing.Size(115, 22);
            this.cmdRefresh.Text = "Refresh Render";
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(11, 22);
            this.toolStripLabel2.Text = " ";
            // 
            // cmdShowAScan
            // 
            this.cmdShowAScan.Image = global::ZennoRia.Properties.Resources.AScan;
            this.cmdShowAScan.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdShowAScan.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdShowAScan.Name = "cmdShowAScan";
            this.cmdShowAScan.Size = new System.Drawing.Size(99, 22);
            this.cmdShowAScan.Text = "Show A-Scan";
            this.cmdShowAScan.Click += new System.EventHandler(this.cmdShowAScan_Click);
            // 
            // plasticToolStrip1
            // 
            this.plasticToolStrip1.AutoSize = false;
            this.plasticToolStrip1.ClickThrough = true;
            this.plasticToolStrip1.Font = new System.Drawing.Font("Calibri", 10F);
            this.plasticToolStrip1.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.plasticToolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.plasticToolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdOpenDataFile,
            this.lblFileName});
            this.plasticToolStrip1.Location = new System.Drawing.Point(0, 0);
            this.plasticToolStrip1.Name = "plasticToolStrip1";
            this.plasticToolStrip1.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Normal;
            this.plasticToolStrip1.OverrideBackground = false;
            this.plasticToolStrip1.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.plasticToolStrip1.ShowButtonAlways = false;
            this.plasticToolStrip1.ShowDropButtonAlways = false;
            this.plasticToolStrip1.Size = new System.Drawing.Size(366, 30);
            this.plasticToolStrip1.SuppressHighlighting = false;
            this.plasticToolStrip1.TabIndex = 22;
            this.plasticToolStrip1.Text = "plasticToolStrip1";
            // 
            // cmdOpenDataFile
            // 
            this.cmdOpenDataFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdOpenDataFile.Image = global::ZennoRia.Properties.Resources.DataSetFile;
            this.cmdOpenDataFile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdOpenDataFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdOpenDataFile.Name = "cmdOpenDataFile";
            this.cmdOpenDataFile.Size = new System.Drawing.Size(23, 22);
            this.cmdOpenDataFile.Text = "Remove Dataset";
            this.cmdOpenDataFile.Click += new System.EventHandler(this.cmdOpenDataFile_Click);
            // 
            // lblFileName
            // 
            this.lblFileName.Image = global::ZennoRia.Properties.Resources.DataSetSim;
            this.lblFileName.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(122, 22);
            this.lblFileName.Text = "SampleData.OPD";
            // 
            // valGain
            // 
            this.valGain.AllowMouseScrollWheel = true;
            this.valGain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.valGain.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valGain.CaptionWidth = 70;
            this.valGain.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Full;
            this.valGain.FillVisible = true;
            this.valGain.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valGain.Format = "0.00";
            this.valGain.HardMax = 1E+07F;
            this.valGain.HardMin = -1E+07F;
            this.valGain.HideDisabledText = false;
            this.valGain.Image = null;
            this.valGain.Increment = 1F;
            this.valGain.Key = null;
            this.valGain.Location = new System.Drawing.Point(3, 84);
            this.valGain.Max = 24F;
            this.valGain.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valGain.Min = -12F;
            this.valGain.MinimumSize = new System.Drawing.Size(80, 15);
            this.valGain.Name = "valGain";
            this.valGain.OverrideMax = true;
            this.valGain.ScaleValue = 0F;
            this.valGain.ShowDisabledValue = true;
            this.valGain.Size = new System.Drawing.Size(364, 15);
            this.valGain.TabIndex = 18;
            this.valGain.Text = "Gain";
            this.valGain.TicSpace = 0F;
            this.valGain.UnitLabel = "dB";
            this.valGain.UnitMode = SYTAREX.UI.UnitModes.NoneDB;
            this.valGain.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valGain.UnitWidth = 24;
            this.valGain.Value = 0F;
            this.valGain.ValueCM = 0F;
            this.valGain.ValueDM = 0F;
            this.valGain.ValueFT = 0F;
            this.valGain.ValueIN = 0F;
            this.valGain.ValueM = 0F;
            this.valGain.ValueMM = 0F;
            this.valGain.Changed += new System.EventHandler(this.valGain_Changed);
            // 
            // DropDownDataVisualization
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.plasticToolStrip1);
            this.Controls.Add(this.toolbar);
            this.Controls.Add(this.lblDataFolding);
            this.Controls.Add(this.cmdUnFold);
            this.Controls.Add(this.cmdFolded);
            this.Controls.Add(this.valGain);
            this.Controls.Add(this.valThreshold);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.Name = "DropDownDataVisualization";
            this.Size = new System.Drawing.Size(366, 140);
            this.toolbar.ResumeLayout(false);
            this.toolbar.PerformLayout();
            this.plasticToolStrip1.ResumeLayout(false);
            this.plasticToolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #region User Interface Events

        /// <summary>
        /// Update the interface 
        /// </summary>
        internal void UpdateUIState()
        {
            // The Folded and Un-folded buttons act as a pair, and both are derived from the single
            // FoldDataSet flag. For example, a FoldDataSet of true checks Folded and unchecks
            // Un-folded.
            cmdFolded.Checked = _parent.FoldDataSet;
            cmdUnFold.Checked = !_parent.FoldDataSet;

            // Simulated data has no file, so the label shows a fixed caption together with its
            // image and the open-file button is hidden. Real data shows only the file name as
            // text.
            if (_parent.IsSimulated)
            {
                lblFileName.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
                lblFileName.Text = "Simulated Data";
            }
            else
            {
                lblFileName.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
                lblFileName.Text = _parent.DataFileName;
            }
            cmdOpenDataFile.Visible = !_parent.IsSimulated;

            // The sliders are loaded from the parent so that they display the stored threshold and
            // gain.
            valThreshold.Value = _parent.Threshold;
            valGain.Value = _parent.Gain;
        }

        private void cmdFolded_Click(object sender, System.EventArgs e)
        {
            // The order is: store the new mode, announce the change, and then call UpdateUIState.
            // That last call is what unchecks the other fold button.
            _parent.FoldDataSet = true;
            _parent.RaiseBoundPropertyChanged();
            UpdateUIState();
        }

        private void cmdUnFold_Click(object sender, System.EventArgs e)
        {
            _parent.FoldDataSet = false;
            _parent.RaiseBoundPropertyChanged();
            UpdateUIState();
        }

        private void cmdOpenDataFile_Click(object sender, System.EventArgs e)
        {
            _parent.RaiseOpenDataFile();
        }

        private void valThreshold_Changed(object sender, System.EventArgs e)
        {
            // Slider edits reach the parent on every Changed event. UpdateUIState is not called
            // here, because the slider already shows its own new value.
            _parent.Threshold = valThreshold.Value;
            _parent.RaiseBoundPropertyChanged();
        }

        private void valGain_Changed(object sender, System.EventArgs e)
        {
            _parent.Gain = valGain.Value;
            _parent.RaiseBoundPropertyChanged();
        }

        /// <summary>
        /// This handler and the remove and refresh handlers keep no local state. They only signal
        /// the parent.
        /// </summary>
        private void cmdShowAScan_Click(object sender, System.EventArgs e)
        {
            _parent.RaiseShowAScan();
        }

        private void cmdRemove_Click(object sender, System.EventArgs e)
        {
            _parent.RaiseRemoveDataSet();
        }

        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            _parent.RaiseRefreshDataSet();
        }
        #endregion
    }
}

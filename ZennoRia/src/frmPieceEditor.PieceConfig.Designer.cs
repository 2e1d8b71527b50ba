namespace ZennoRia
{
    public partial class frmPieceEditor
    {
        /// <summary>
        /// The strip button for selecting the piece velocity.
        /// </summary>
        private System.Windows.Forms.ToolStripDropDownButton cmdVelocity;

        /// <summary>
        /// The save file dialog window
        /// </summary>
        private System.Windows.Forms.SaveFileDialog dlgFileExport;

        /// <summary>
        /// The open file dialog window
        /// </summary>
        private System.Windows.Forms.OpenFileDialog dlgFileImport;

        /// <summary>
        /// The compression velocity of the material.
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valVelocityLong;

        /// <summary>
        /// The shear velocity of the material.
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valVelocityShear;

        /// <summary>
        /// The piece help provider.
        /// </summary>
        private System.Windows.Forms.HelpProvider theHelpProvider;

        /// <summary>
        /// Button that edits a corner of the slope.
        /// </summary>
        private SYTAREX.UI.Plastic.DescriptionButton cmdSlopeEditBottomRight;

        /// <summary>
        /// Button that edits a corner of the slope.
        /// </summary>
        private SYTAREX.UI.Plastic.DescriptionButton cmdSlopeEditBottomLeft;

        /// <summary>
        /// Button that links a corner of the slope.
        /// </summary>
        private SYTAREX.UI.Plastic.DescriptionButton cmdLinkSlopeLeft;

        /// <summary>
        /// Button that links a corner of the slope.
        /// </summary>
        private SYTAREX.UI.Plastic.DescriptionButton cmdLinkSlopeBottom;

        /// <summary>
        /// Button that links a corner of the slope.
        /// </summary>
        private SYTAREX.UI.Plastic.DescriptionButton cmdLinkSlopeTop;

        /// <summary>
        /// Button that links a corner of the slope.
        /// </summary>
        private SYTAREX.UI.Plastic.DescriptionButton cmdLinkSlopeRight;

        /// <summary>
        /// Button that edits a corner of the Slope
        /// </summary>
        private SYTAREX.UI.Plastic.DescriptionButton cmdSlopeEditTopRight;

        /// <summary>
        /// Button that edits a corner of the slope.
        /// </summary>
        private SYTAREX.UI.Plastic.DescriptionButton cmdSlopeEditTopLeft;

        /// <summary>
        /// Setting for the slope offset.
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valSlopeOffset;

        /// <summary>
        /// Setting for the slope angle.
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valSlopeAngle;

        /// <summary>
        /// Setting for the Slope gradient height.
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valSlopeHeight;

        /// <summary>
        /// Setting for the Slope gradient width.
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valSlopeWidth;

        /// <summary>
        /// Setting for the custom index offset
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valCustomIndexOffset;

        /// <summary>
        /// The custom length of the piece.
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valCustomLength;

        /// <summary>
        /// Sets the plate index offset
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valPlateIndexOffset;

        /// <summary>
        /// The plate width of the piece.
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valPlateWidth;

        /// <summary>
        /// The plate length of the piece.
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valPlateLength;

        /// <summary>
        /// The plate thickness of the piece.
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valPlateThickness;

        /// <summary>
        /// Setting for axial index offset.
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valAxialIndexOffset;

        /// <summary>
        /// The axial wall thickness of the piece.
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valAxialThickness;

        /// <summary>
        /// The axial sweep of the piece.
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valAxialSweep;

        /// <summary>
        /// The axial length of the piece.
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valAxialLength;

        /// <summary>
        /// The axial OD of the piece
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valAxialOD;

        /// <summary>
        /// The axial ID of the piece
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valAxialID;

        /// <summary>
        /// The top tool strip bar of the tool window.
        /// </summary>
        private SYTAREX.UI.Plastic.PlasticToolStrip toolbar;

        /// <summary>
        /// Tool strip separator for toolbar layout.
        /// </summary>
        private System.Windows.Forms.ToolStripLabel toolStripSeparator1;

        /// <summary>
        /// The toolstrip button for importing a piece configuration
        /// </summary>
        private System.Windows.Forms.ToolStripButton cmdImportPiece;

        /// <summary>
        /// The toolstrip button for exporting a piece configuration
        /// </summary>
        private System.Windows.Forms.ToolStripButton cmdExportPiece;

        /// <summary>
        /// The toolstrip help button that displays the help for the tool.
        /// </summary>
        private System.Windows.Forms.ToolStripButton cmdHelp;

        /// <summary>
        /// Tool strip separator for toolbar layout.
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;

        /// <summary>
        /// The toolstrip button that toggles the display of the piece dimensions
        /// </summary>
        private System.Windows.Forms.ToolStripButton cmdPieceThickness;

        /// <summary>
        /// The toolstrip button that toggles the display of the piece index offset dimension
        /// </summary>
        private System.Windows.Forms.ToolStripButton cmdPieceIndexOffset;

        private SYTAREX.UI.Popups.SuperTooltip toolTipProvider;

        /// <summary>
        /// The circ sweep of the piece.
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valCircSweep;

        /// <summary>
        /// Setting for circular index offset.
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valCircIndexOffset;

        /// <summary>
        /// The circ wall thickness of the piece.
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valCircThickness;

        /// <summary>
        /// The circ width of the piece.
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valCircWidth;

        /// <summary>
        /// The circ OD of the piece
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valCircOD;

        /// <summary>
        /// The circ ID of the piece
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valCircID;

        /// <summary>
        /// Dock containing the mode buttons
        /// </summary>
        private SYTAREX.UI.Plastic.Dock dockMode;

        /// <summary>
        /// Button for the Custom geometry.
        /// </summary>
        private SYTAREX.UI.Plastic.DescriptionButton modeCustom;

        /// <summary>
        /// Button that enables circumferential geometry
        /// </summary>
        private SYTAREX.UI.Plastic.DescriptionButton modeCircumferential;

        /// <summary>
        /// Button that enables axial geometry
        /// </summary>
        private SYTAREX.UI.Plastic.DescriptionButton modeAxial;

        /// <summary>
        /// Button that enables T plate geometry
        /// </summary>
        private SYTAREX.UI.Plastic.DescriptionButton modeT;

        /// <summary>
        /// Button that enables Plate state
        /// </summary>
        private SYTAREX.UI.Plastic.DescriptionButton modePlate;

        private SYTAREX.UI.Graphite.SpinSlider valBackerWidth;

        private SYTAREX.UI.Graphite.SpinSlider valBackerThickness;

        /// <summary>
        /// The T Plate thickness of the plate
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valTThickness;

        /// <summary>
        /// The T Plate height of the plate
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valTHeight;

        /// <summary>
        /// The T Plate gap of the plate
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valTGap;

        /// <summary>
        /// The T Plate angle of the plate
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valTAngle;

        /// <summary>
        /// The T Plate lock bevel to bevel
        /// </summary>
        private SYTAREX.UI.Plastic.DescriptionButton chkBevelLock;

        /// <summary>
        /// Picture of the right bevel.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBox2;

        /// <summary>
        /// Picture of the left bevel.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBox1;

        /// <summary>
        /// Cap of the right bevel
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valTBevelRightCap;

        /// <summary>
        /// Cap of the left bevel
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valTBevelLeftCap;

        /// <summary>
        /// Height of the left bevel
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valTBevelLeftHeight;

        /// <summary>
        /// Height of the right bevel
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valTBevelRightHeight;

        /// <summary>
        /// Angle of the right bevel
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valTBevelRightAngle;

        /// <summary>
        /// Angle of the left bevel
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valTBevelLeftAngle;

        /// <summary>
        /// The compression velocity of the clad.
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valVelocityLongClad;

        /// <summary>
        /// The shear velocity of the clad.
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valVelocityShearClad;

        /// <summary>
        /// The thickness of the clad.
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valThicknessClad;

        private SYTAREX.UI.ParameterPanel grpAxial;

        private SYTAREX.UI.ParameterPanel grpPlate;

        /// <summary>
        /// Group containing the circumferential geometry settings.
        /// </summary>
        private SYTAREX.UI.ParameterPanel grpCirc;

        /// <summary>
        /// Group containing the settings for backer
        /// </summary>
        private SYTAREX.UI.ParameterPanel groupBacker;

        /// <summary>
        /// The name of the clad material.
        /// </summary>
        private SYTAREX.UI.Graphite.SpinTextbox txtMaterialNameClad;

        /// <summary>
        /// Group containing the clad settings.
        /// </summary>
        private SYTAREX.UI.ParameterPanel grpClad;

        /// <summary>
        /// Group containing the velocity information.
        /// </summary>
        private SYTAREX.UI.ParameterPanel grpVelocity;

        /// <summary>
        /// The name of the material.
        /// </summary>
        private SYTAREX.UI.Graphite.SpinTextbox txtMaterialName;

        /// <summary>
        /// Group containing the slope settings.
        /// </summary>
        private SYTAREX.UI.ParameterPanel grpThickness;

        /// <summary>
        /// Panel that contains the slope information.
        /// </summary>
        private SYTAREX.UI.NoLayoutPanel panelSlope;

        /// <summary>
        /// Panel that contains the bevel information.
        /// </summary>
        private SYTAREX.UI.NoLayoutPanel panelBevel;

        /// <summary>
        /// Group containing the T plate bevel settings.
        /// </summary>
        private SYTAREX.UI.ParameterPanel grpTBevel;

        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Group containing the T plate settings.
        /// </summary>
        private SYTAREX.UI.ParameterPanel grpTPlate;

        /// <summary>
        /// Group containing the custom geometry controls.
        /// </summary>
        private SYTAREX.UI.ParameterPanel grpCustom;
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cmdVelocity = new System.Windows.Forms.ToolStripDropDownButton();
            this.dlgFileExport = new System.Windows.Forms.SaveFileDialog();
            this.dlgFileImport = new System.Windows.Forms.OpenFileDialog();
            this.theHelpProvider = new System.Windows.Forms.HelpProvider();
            this.valVelocityLong = new SYTAREX.UI.Graphite.SpinSlider();
            this.valVelocityShear = new SYTAREX.UI.Graphite.SpinSlider();
            this.cmdSlopeEditBottomRight = new SYTAREX.UI.Plastic.DescriptionButton();
            this.cmdSlopeEditBottomLeft = new SYTAREX.UI.Plastic.DescriptionButton();
            this.cmdLinkSlopeLeft = new SYTAREX.UI.Plastic.DescriptionButton();
            this.cmdLinkSlopeBottom = new SYTAREX.UI.Plastic.DescriptionButton();
            this.cmdLinkSlopeTop = new SYTAREX.UI.Plastic.DescriptionButton();
            this.cmdLinkSlopeRight = new SYTAREX.UI.Plastic.DescriptionButton();
            this.cmdSlopeEditTopRight = new SYTAREX.UI.Plastic.DescriptionButton();
            this.cmdSlopeEditTopLeft = new SYTAREX.UI.Plastic.DescriptionButton();
            this.valSlopeOffset = new SYTAREX.UI.Graphite.SpinSlider();
            this.valSlopeAngle = new SYTAREX.UI.Graphite.SpinSlider();
            this.valSlopeHeight = new SYTAREX.UI.Graphite.SpinSlider();
            this.valSlopeWidth = new SYTAREX.UI.Graphite.SpinSlider();
            this.valCustomIndexOffset = new SYTAREX.UI.Graphite.SpinSlider();
            this.valCustomLength = new SYTAREX.UI.Graphite.SpinSlider();
            this.valPlateIndexOffset = new SYTAREX.UI.Graphite.SpinSlider();
            this.valPlateWidth = new SYTAREX.UI.Graphite.SpinSlider();
            this.valPlateLength = new SYTAREX.UI.Graphite.SpinSlider();
            this.valPlateThickness = new SYTAREX.UI.Graphite.SpinSlider();
            this.valAxialIndexOffset = new SYTAREX.UI.Graphite.SpinSlider();
            this.valAxialThickness = new SYTAREX.UI.Graphite.SpinSlider();
            this.valAxialSweep = new SYTAREX.UI.Graphite.SpinSlider();
            this.valAxialLength = new SYTAREX.UI.Graphite.SpinSlider();
            this.valAxialOD = new SYTAREX.UI.Graphite.SpinSlider();
            this.valAxialID = new SYTAREX.UI.Graphite.SpinSlider();
            this.toolbar = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripLabel();
            this.cmdImportPiece = new System.Windows.Forms.ToolStripButton();
            this.cmdExportPiece = new System.Windows.Forms.ToolStripButton();
            this.cmdHelp = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdPieceThickness = new System.Windows.Forms.ToolStripButton();
            this.cmdPieceIndexOffset = new System.Windows.Forms.ToolStripButton();
            this.toolTipProvider = new SYTAREX.UI.Popups.SuperTooltip(this.components);
            this.valCircSweep = new SYTAREX.UI.Graphite.SpinSlider();
            this.valCircIndexOffset = new SYTAREX.UI.Graphite.SpinSlider();
            this.valCircThickness = new SYTAREX.UI.Graphite.SpinSlider();
            this.valCircWidth = new SYTAREX.UI.Graphite.SpinSlider();
            this.valCircOD = new SYTAREX.UI.Graphite.SpinSlider();
            this.valCircID = new SYTAREX.UI.Graphite.SpinSlider();
            this.dockMode = new SYTAREX.UI.Plastic.Dock();
            this.modeCustom = new SYTAREX.UI.Plastic.DescriptionButton();
            this.modeCircumferential = new SYTAREX.UI.Plastic.DescriptionButton();
            this.modeAxial = new SYTAREX.UI.Plastic.DescriptionButton();
            this.modeT = new SYTAREX.UI.Plastic.DescriptionButton();
            this.modePlate = new SYTAREX.UI.Plastic.DescriptionButton();
            this.valBackerWidth = new SYTAREX.UI.Graphite.SpinSlider();
            this.valBackerThickness = new SYTAREX.UI.Graphite.SpinSlider();
            this.valTThickness = new SYTAREX.UI.Graphite.SpinSlider();
            this.valTHeight = new SYTAREX.UI.Graphite.SpinSlider();
            this.valTGap = new SYTAREX.UI.Graphite.SpinSlider();
            this.valTAngle = new SYTAREX.UI.Graphite.SpinSlider();
            this.chkBevelLock = new SYTAREX.UI.Plastic.DescriptionButton();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.valTBevelRightCap = new SYTAREX.UI.Graphite.SpinSlider();
            this.valTBevelLeftCap = new SYTAREX.UI.Graphite.SpinSlider();
            this.valTBevelLeftHeight = new SYTAREX.UI.Graphite.SpinSlider();
            this.valTBevelRightHeight = new SYTAREX.UI.Graphite.SpinSlider();
            this.valTBevelRightAngle = new SYTAREX.UI.Graphite.SpinSlider();
            this.valTBevelLeftAngle = new SYTAREX.UI.Graphite.SpinSlider();
            this.valVelocityLongClad = new SYTAREX.UI.Graphite.SpinSlider();
            this.valVelocityShearClad = new SYTAREX.UI.Graphite.SpinSlider();
            this.valThicknessClad = new SYTAREX.UI.Graphite.SpinSlider();
            this.grpAxial = new SYTAREX.UI.ParameterPanel();
            this.grpPlate = new SYTAREX.UI.ParameterPanel();
            this.grpCirc = new SYTAREX.UI.ParameterPanel();
            this.groupBacker = new SYTAREX.UI.ParameterPanel();
            this.txtMaterialNameClad = new SYTAREX.UI.Graphite.SpinTextbox();
            this.grpClad = new SYTAREX.UI.ParameterPanel();
            this.grpVelocity = new SYTAREX.UI.ParameterPanel();
            this.txtMaterialName = new SYTAREX.UI.Graphite.SpinTextbox();
            this.grpThickness = new SYTAREX.UI.ParameterPanel();
            this.panelSlope = new SYTAREX.UI.NoLayoutPanel();
            this.panelBevel = new SYTAREX.UI.NoLayoutPanel();
            this.grpTBevel = new SYTAREX.UI.ParameterPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.grpTPlate = new SYTAREX.UI.ParameterPanel();
            this.grpCustom = new SYTAREX.UI.ParameterPanel();
            this.toolbar.SuspendLayout();
            this.dockMode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.grpAxial.SuspendLayout();
            this.grpPlate.SuspendLayout();
            this.grpCirc.SuspendLayout();
            this.groupBacker.SuspendLayout();
            this.grpClad.SuspendLayout();
            this.grpVelocity.SuspendLayout();
            this.grpThickness.SuspendLayout();
            this.panelSlope.SuspendLayout();
            this.panelBevel.SuspendLayout();
            this.grpTBevel.SuspendLayout();
            this.grpTPlate.SuspendLayout();
            this.grpCustom.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdVelocity
            // 
            this.cmdVelocity.Image = global::ZennoRia.Properties.Resources.Velocity;
            this.cmdVelocity.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdVelocity.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdVelocity.Name = "cmdVelocity";
            this.cmdVelocity.Size = new System.Drawing.Size(29, 22);
            this.toolTipProvider.SetToolTip(this.cmdVelocity, "$1207 Select piece velocity");
            this.toolTipProvider.SetToolTipImage(this.cmdVelocity, null);
            // 
            // dlgFileExport
            // 
            this.dlgFileExport.DefaultExt = "ebw";
            this.dlgFileExport.Filter = "Contoso Beam Piece file (*.ebp)|*.ebp";
            this.dlgFileExport.Title = "Export Piece";
            // 
            // dlgFileImport
            // 
            this.dlgFileImport.Filter = "Contoso Beam Piece file (*.ebp)|*.ebp";
            this.dlgFileImport.Title = "Import Piece";
            // 
            // theHelpProvider
            // 
            this.theHelpProvider.HelpNamespace = "ZennoRia.chm";
            // 
            // valVelocityLong
            // 
            this.valVelocityLong.AllowMouseScrollWheel = true;
            this.valVelocityLong.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.valVelocityLong.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valVelocityLong.CaptionWidth = 100;
            this.valVelocityLong.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Raw;
            this.valVelocityLong.FillVisible = true;
            this.valVelocityLong.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.valVelocityLong.Format = "0.000";
            this.valVelocityLong.HardMax = 1E+07F;
            this.valVelocityLong.HardMin = 0F;
            this.valVelocityLong.HideDisabledText = false;
            this.valVelocityLong.Image = null;
            this.valVelocityLong.Increment = 0.1F;
            this.valVelocityLong.Key = null;
            this.valVelocityLong.Location = new System.Drawing.Point(4, 59);
            this.valVelocityLong.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valVelocityLong.Max = 15F;
            this.valVelocityLong.MaximumSize = new System.Drawing.Size(1000, 15);
            this.valVelocityLong.Min = 0F;
            this.valVelocityLong.MinimumSize = new System.Drawing.Size(30, 15);
            this.valVelocityLong.Name = "valVelocityLong";
            this.valVelocityLong.OverrideMax = false;
            this.valVelocityLong.ScaleValue = 3.2F;
            this.valVelocityLong.ShowDisabledValue = true;
            this.valVelocityLong.Size = new System.Drawing.Size(478, 15);
            this.valVelocityLong.TabIndex = 89;
            this.valVelocityLong.Text = "$1272 Compression";
            this.valVelocityLong.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valVelocityLong, null);
            this.valVelocityLong.UnitLabel = "mm/µs";
            this.valVelocityLong.UnitMode = SYTAREX.UI.UnitModes.Metric;
            this.valVelocityLong.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valVelocityLong.UnitWidth = 40;
            this.valVelocityLong.Value = 3.2F;
            this.valVelocityLong.ValueCM = 0.32F;
            this.valVelocityLong.ValueDM = 0.032F;
            this.valVelocityLong.ValueFT = 0.01049869F;
            this.valVelocityLong.ValueIN = 0.1259843F;
            this.valVelocityLong.ValueM = 0.0032F;
            this.valVelocityLong.ValueMM = 3.2F;
            this.valVelocityLong.Changed += new System.EventHandler(this.TriggerUpdate);
            // 
            // valVelocityShear
            // 
            this.valVelocityShear.AllowMouseScrollWheel = true;
            this.valVelocityShear.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.valVelocityShear.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valVelocityShear.CaptionWidth = 100;
            this.valVelocityShear.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Raw;
            this.valVelocityShear.FillVisible = true;
            this.valVelocityShear.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.valVelocityShear.Format = "0.000";
            this.valVelocityShear.HardMax = 1E+07F;
            this.valVelocityShear.HardMin = 0F;
            this.valVelocityShear.HideDisabledText = false;
            this.valVelocityShear.Image = null;
            this.valVelocityShear.Increment = 0.1F;
            this.valVelocityShear.Key = null;
            this.valVelocityShear.Location = new System.Drawing.Point(4, 78);
            this.valVelocityShear.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valVelocityShear.Max = 15F;
            this.valVelocityShear.MaximumSize = new System.Drawing.Size(1000, 15);
            this.valVelocityShear.Min = 0F;
            this.valVelocityShear.MinimumSize = new System.Drawing.Size(30, 15);
            this.valVelocityShear.Name = "valVelocityShear";
            this.valVelocityShear.OverrideMax = false;
            this.valVelocityShear.ScaleValue = 3.2F;
            this.valVelocityShear.ShowDisabledValue = true;
            this.valVelocityShear.Size = new System.Drawing.Size(478, 15);
            this.valVelocityShear.TabIndex = 103;
            this.valVelocityShear.Text = "$1273 Shear";
            this.valVelocityShear.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valVelocityShear, null);
            this.valVelocityShear.UnitLabel = "mm/µs";
            this.valVelocityShear.UnitMode = SYTAREX.UI.UnitModes.Metric;
            this.valVelocityShear.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valVelocityShear.UnitWidth = 40;
            this.valVelocityShear.Value = 3.2F;
            this.valVelocityShear.ValueCM = 0.32F;
            this.valVelocityShear.ValueDM = 0.032F;
            this.valVelocityShear.ValueFT = 0.01049869F;
            this.valVelocityShear.ValueIN = 0.1259843F;
            this.valVelocityShear.ValueM = 0.0032F;
            this.valVelocityShear.ValueMM = 3.2F;
            this.valVelocityShear.Changed += new System.EventHandler(this.TriggerUpdate);
            // 
            // cmdSlopeEditBottomRight
            // 
            this.cmdSlopeEditBottomRight.BackColor = System.Drawing.Color.Transparent;
            this.cmdSlopeEditBottomRight.CaptionPadding = 4;
            this.cmdSlopeEditBottomRight.CaptionPosition = SYTAREX.UI.Plastic.DescriptionButton.CaptionPositions.Bottom;
            this.cmdSlopeEditBottomRight.Checked = false;
            this.cmdSlopeEditBottomRight.Description = "";
            this.cmdSlopeEditBottomRight.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.cmdSlopeEditBottomRight.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.cmdSlopeEditBottomRight.Image = global::ZennoRia.Properties.Resources.PieceBottomRight;
            this.cmdSlopeEditBottomRight.ImagePosition = SYTAREX.UI.Plastic.DescriptionButton.ImagePositions.Center;
            this.cmdSlopeEditBottomRight.Location = new System.Drawing.Point(61, 44);
            this.cmdSlopeEditBottomRight.Margin = new System.Windows.Forms.Padding(0);
            this.cmdSlopeEditBottomRight.MinimumSize = new System.Drawing.Size(24, 22);
            this.cmdSlopeEditBottomRight.Name = "cmdSlopeEditBottomRight";
            this.cmdSlopeEditBottomRight.ShowBackground = true;
            this.cmdSlopeEditBottomRight.Size = new System.Drawing.Size(38, 24);
            this.cmdSlopeEditBottomRight.TabIndex = 1;
            this.toolTipProvider.SetToolTipImage(this.cmdSlopeEditBottomRight, null);
            this.cmdSlopeEditBottomRight.Click += new System.EventHandler(this.cmdSlopeEditBottomRight_Click);
            // 
            // cmdSlopeEditBottomLeft
            // 
            this.cmdSlopeEditBottomLeft.BackColor = System.Drawing.Color.Transparent;
            this.cmdSlopeEditBottomLeft.CaptionPadding = 4;
            this.cmdSlopeEditBottomLeft.CaptionPosition = SYTAREX.UI.Plastic.DescriptionButton.CaptionPositions.Bottom;
            this.cmdSlopeEditBottomLeft.Checked = false;
            this.cmdSlopeEditBottomLeft.Description = "";
            this.cmdSlopeEditBottomLeft.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.cmdSlopeEditBottomLeft.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.cmdSlopeEditBottomLeft.Image = global::ZennoRia.Properties.Resources.PieceBottomLeft;
            this.cmdSlopeEditBottomLeft.ImagePosition = SYTAREX.UI.Plastic.DescriptionButton.ImagePositions.Center;
            this.cmdSlopeEditBottomLeft.Location = new System.Drawing.Point(7, 44);
            this.cmdSlopeEditBottomLeft.Margin = new System.Windows.Forms.Padding(0);
            this.cmdSlopeEditBottomLeft.MinimumSize = new System.Drawing.Size(24, 22);
            this.cmdSlopeEditBottomLeft.Name = "cmdSlopeEditBottomLeft";
            this.cmdSlopeEditBottomLeft.ShowBackground = true;
            this.cmdSlopeEditBottomLeft.Size = new System.Drawing.Size(38, 24);
            this.cmdSlopeEditBottomLeft.TabIndex = 1;
            this.toolTipProvider.SetToolTipImage(this.cmdSlopeEditBottomLeft, null);
            this.cmdSlopeEditBottomLeft.Click += new System.EventHandler(this.cmdSlopeEditBottomLeft_Click);
            // 
            // cmdLinkSlopeLeft
            // 
            this.cmdLinkSlopeLeft.BackColor = System.Drawing.Color.Transparent;
            this.cmdLinkSlopeLeft.CaptionPadding = 4;
            this.cmdLinkSlopeLeft.CaptionPosition = SYTAREX.UI.Plastic.DescriptionButton.CaptionPositions.Bottom;
            this.cmdLinkSlopeLeft.Checked = false;
            this.cmdLinkSlopeLeft.Description = "";
            this.cmdLinkSlopeLeft.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.cmdLinkSlopeLeft.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.cmdLinkSlopeLeft.Image = global::ZennoRia.Properties.Resources.LinkV;
            this.cmdLinkSlopeLeft.ImagePosition = SYTAREX.UI.Plastic.DescriptionButton.ImagePositions.Center;
            this.cmdLinkSlopeLeft.Location = new System.Drawing.Point(21, 28);
            this.cmdLinkSlopeLeft.Margin = new System.Windows.Forms.Padding(0);
            this.cmdLinkSlopeLeft.MinimumSize = new System.Drawing.Size(16, 16);
            this.cmdLinkSlopeLeft.Name = "cmdLinkSlopeLeft";
            this.cmdLinkSlopeLeft.ShowBackground = false;
            this.cmdLinkSlopeLeft.Size = new System.Drawing.Size(16, 16);
            this.cmdLinkSlopeLeft.TabIndex = 1;
            this.toolTipProvider.SetToolTipImage(this.cmdLinkSlopeLeft, null);
            this.cmdLinkSlopeLeft.Click += new System.EventHandler(this.cmdLinkSlopeLeft_Click);
            // 
            // cmdLinkSlopeBottom
            // 
            this.cmdLinkSlopeBottom.BackColor = System.Drawing.Color.Transparent;
            this.cmdLinkSlopeBottom.CaptionPadding = 4;
            this.cmdLinkSlopeBottom.CaptionPosition = SYTAREX.UI.Plastic.DescriptionButton.CaptionPositions.Bottom;
            this.cmdLinkSlopeBottom.Checked = false;
            this.cmdLinkSlopeBottom.Description = "";
            this.cmdLinkSlopeBottom.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.cmdLinkSlopeBottom.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.cmdLinkSlopeBottom.Image = global::ZennoRia.Properties.Resources.LinkH;
            this.cmdLinkSlopeBottom.ImagePosition = SYTAREX.UI.Plastic.DescriptionButton.ImagePositions.Center;
            this.cmdLinkSlopeBottom.Location = new System.Drawing.Point(45, 45);
            this.cmdLinkSlopeBottom.Margin = new System.Windows.Forms.Padding(0);
            this.cmdLinkSlopeBottom.MinimumSize = new System.Drawing.Size(16, 16);
            this.cmdLinkSlopeBottom.Name = "cmdLinkSlopeBottom";
            this.cmdLinkSlopeBottom.ShowBackground = false;
            this.cmdLinkSlopeBottom.Size = new System.Drawing.Size(16, 16);
            this.cmdLinkSlopeBottom.TabIndex = 1;
            this.toolTipProvider.SetToolTipImage(this.cmdLinkSlopeBottom, null);
            this.cmdLinkSlopeBottom.Click += new System.EventHandler(this.cmdLinkSlopeBottom_Click);
            // 
            // cmdLinkSlopeTop
            // 
            this.cmdLinkSlopeTop.BackColor = System.Drawing.Color.Transparent;
            this.cmdLinkSlopeTop.CaptionPadding = 4;
            this.cmdLinkSlopeTop.CaptionPosition = SYTAREX.UI.Plastic.DescriptionButton.CaptionPositions.Bottom;
            this.cmdLinkSlopeTop.Checked = false;
            this.cmdLinkSlopeTop.Description = "";
            this.cmdLinkSlopeTop.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.cmdLinkSlopeTop.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.cmdLinkSlopeTop.Image = global::ZennoRia.Properties.Resources.LinkH;
            this.cmdLinkSlopeTop.ImagePosition = SYTAREX.UI.Plastic.DescriptionButton.ImagePositions.Center;
            this.cmdLinkSlopeTop.Location = new System.Drawing.Point(45, 11);
            this.cmdLinkSlopeTop.Margin = new System.Windows.Forms.Padding(0);
            this.cmdLinkSlopeTop.MinimumSize = new System.Drawing.Size(16, 16);
            this.cmdLinkSlopeTop.Name = "cmdLinkSlopeTop";
            this.cmdLinkSlopeTop.ShowBackground = false;
            this.cmdLinkSlopeTop.Size = new System.Drawing.Size(16, 16);
            this.cmdLinkSlopeTop.TabIndex = 1;
            this.toolTipProvider.SetToolTipImage(this.cmdLinkSlopeTop, null);
            this.cmdLinkSlopeTop.Click += new System.EventHandler(this.cmdLinkSlopeTop_Click);
            // 
            // cmdLinkSlopeRight
            // 
            this.cmdLinkSlopeRight.BackColor = System.Drawing.Color.Transparent;
            this.cmdLinkSlopeRight.CaptionPadding = 4;
            this.cmdLinkSlopeRight.CaptionPosition = SYTAREX.UI.Plastic.DescriptionButton.CaptionPositions.Bottom;
            this.cmdLinkSlopeRight.Checked = false;
            this.cmdLinkSlopeRight.Description = "";
            this.cmdLinkSlopeRight.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.cmdLinkSlopeRight.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.cmdLinkSlopeRight.Image = global::ZennoRia.Properties.Resources.LinkV;
            this.cmdLinkSlopeRight.ImagePosition = SYTAREX.UI.Plastic.DescriptionButton.ImagePositions.Center;
            this.cmdLinkSlopeRight.Location = new System.Drawing.Point(70, 28);
            this.cmdLinkSlopeRight.Margin = new System.Windows.Forms.Padding(0);
            this.cmdLinkSlopeRight.MinimumSize = new System.Drawing.Size(16, 16);
            this.cmdLinkSlopeRight.Name = "cmdLinkSlopeRight";
            this.cmdLinkSlopeRight.ShowBackground = false;
            this.cmdLinkSlopeRight.Size = new System.Drawing.Size(16, 16);
            this.cmdLinkSlopeRight.TabIndex = 1;
            this.toolTipProvider.SetToolTip(this.cmdLinkSlopeRight, "Link\nLink the right side top and bottom parameters");
            this.toolTipProvider.SetToolTipImage(this.cmdLinkSlopeRight, null);
            this.cmdLinkSlopeRight.Click += new System.EventHandler(this.cmdLinkSlopeRight_Click);
            // 
            // cmdSlopeEditTopRight
            // 
            this.cmdSlopeEditTopRight.BackColor = System.Drawing.Color.Transparent;
            this.cmdSlopeEditTopRight.CaptionPadding = 4;
            this.cmdSlopeEditTopRight.CaptionPosition = SYTAREX.UI.Plastic.DescriptionButton.CaptionPositions.Bottom;
            this.cmdSlopeEditTopRight.Checked = false;
            this.cmdSlopeEditTopRight.Description = "";
            this.cmdSlopeEditTopRight.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.cmdSlopeEditTopRight.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.cmdSlopeEditTopRight.Image = global::ZennoRia.Properties.Resources.PieceTopRight;
            this.cmdSlopeEditTopRight.ImagePosition = SYTAREX.UI.Plastic.DescriptionButton.ImagePositions.Center;
            this.cmdSlopeEditTopRight.Location = new System.Drawing.Point(61, 4);
            this.cmdSlopeEditTopRight.Margin = new System.Windows.Forms.Padding(0);
            this.cmdSlopeEditTopRight.MinimumSize = new System.Drawing.Size(24, 22);
            this.cmdSlopeEditTopRight.Name = "cmdSlopeEditTopRight";
            this.cmdSlopeEditTopRight.ShowBackground = true;
            this.cmdSlopeEditTopRight.Size = new System.Drawing.Size(38, 24);
            this.cmdSlopeEditTopRight.TabIndex = 1;
            this.toolTipProvider.SetToolTipImage(this.cmdSlopeEditTopRight, null);
            this.cmdSlopeEditTopRight.Click += new System.EventHandler(this.cmdSlopeEditTopRight_Click);
            // 
            // cmdSlopeEditTopLeft
            // 
            this.cmdSlopeEditTopLeft.BackColor = System.Drawing.Color.Transparent;
            this.cmdSlopeEditTopLeft.CaptionPadding = 4;
            this.cmdSlopeEditTopLeft.CaptionPosition = SYTAREX.UI.Plastic.DescriptionButton.CaptionPositions.Bottom;
            this.cmdSlopeEditTopLeft.Checked = true;
            this.cmdSlopeEditTopLeft.Description = "";
            this.cmdSlopeEditTopLeft.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.cmdSlopeEditTopLeft.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.cmdSlopeEditTopLeft.Image = global::ZennoRia.Properties.Resources.PieceTopLeft;
            this.cmdSlopeEditTopLeft.ImagePosition = SYTAREX.UI.Plastic.DescriptionButton.ImagePositions.Center;
            this.cmdSlopeEditTopLeft.Location = new System.Drawing.Point(7, 4);
            this.cmdSlopeEditTopLeft.Margin = new System.Windows.Forms.Padding(0);
            this.cmdSlopeEditTopLeft.MinimumSize = new System.Drawing.Size(24, 22);
            this.cmdSlopeEditTopLeft.Name = "cmdSlopeEditTopLeft";
            this.cmdSlopeEditTopLeft.ShowBackground = true;
            this.cmdSlopeEditTopLeft.Size = new System.Drawing.Size(38, 24);
            this.cmdSlopeEditTopLeft.TabIndex = 1;
            this.toolTipProvider.SetToolTipImage(this.cmdSlopeEditTopLeft, null);
            this.cmdSlopeEditTopLeft.Click += new System.EventHandler(this.cmdSlopeEditTopLeft_Click);
            // 
            // valSlopeOffset
            // 
            this.valSlopeOffset.AllowMouseScrollWheel = true;
            this.valSlopeOffset.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.valSlopeOffset.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valSlopeOffset.CaptionWidth = 74;
            this.valSlopeOffset.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Raw;
            this.valSlopeOffset.FillVisible = true;
            this.valSlopeOffset.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.valSlopeOffset.Format = "0.00";
            this.valSlopeOffset.HardMax = 1E+07F;
            this.valSlopeOffset.HardMin = 0F;
            this.valSlopeOffset.HideDisabledText = false;
            this.valSlopeOffset.Image = null;
            this.valSlopeOffset.Increment = 1F;
            this.valSlopeOffset.Key = null;
            this.valSlopeOffset.Location = new System.Drawing.Point(100, 34);
            this.valSlopeOffset.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valSlopeOffset.Max = 100F;
            this.valSlopeOffset.MaximumSize = new System.Drawing.Size(5000, 15);
            this.valSlopeOffset.Min = 0F;
            this.valSlopeOffset.MinimumSize = new System.Drawing.Size(30, 15);
            this.valSlopeOffset.Name = "valSlopeOffset";
            this.valSlopeOffset.OverrideMax = true;
            this.valSlopeOffset.ScaleValue = 20F;
            this.valSlopeOffset.ShowDisabledValue = true;
            this.valSlopeOffset.Size = new System.Drawing.Size(382, 15);
            this.valSlopeOffset.TabIndex = 117;
            this.valSlopeOffset.Text = "$1646 Slope Offset";
            this.valSlopeOffset.TicSpace = 0F;
            this.toolTipProvider.SetToolTip(this.valSlopeOffset, "$1651 Slope Offset");
            this.toolTipProvider.SetToolTipImage(this.valSlopeOffset, global::ZennoRia.Properties.Resources.TipPieceGradientOffset);
            this.valSlopeOffset.UnitLabel = "mm";
            this.valSlopeOffset.UnitMode = SYTAREX.UI.UnitModes.Absolute;
            this.valSlopeOffset.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valSlopeOffset.UnitWidth = 40;
            this.valSlopeOffset.Value = 20F;
            this.valSlopeOffset.ValueCM = 2F;
            this.valSlopeOffset.ValueDM = 0.2F;
            this.valSlopeOffset.ValueFT = 0.0656168F;
            this.valSlopeOffset.ValueIN = 0.787402F;
            this.valSlopeOffset.ValueM = 0.02F;
            this.valSlopeOffset.ValueMM = 20F;
            this.valSlopeOffset.Changed += new System.EventHandler(this.SlopeChanged);
            this.valSlopeOffset.SliderMouseDown += new System.Windows.Forms.MouseEventHandler(this.SlopeMouseDown);
            this.valSlopeOffset.SliderMouseUp += new System.Windows.Forms.MouseEventHandler(this.SlopeMouseUp);
            // 
            // valSlopeAngle
            // 
            this.valSlopeAngle.AllowMouseScrollWheel = true;
            this.valSlopeAngle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.valSlopeAngle.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Right;
            this.valSlopeAngle.CaptionWidth = 74;
            this.valSlopeAngle.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.AngleMetric;
            this.valSlopeAngle.FillVisible = true;
            this.valSlopeAngle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.valSlopeAngle.Format = "0.00";
            this.valSlopeAngle.HardMax = 1E+07F;
            this.valSlopeAngle.HardMin = -1E+07F;
            this.valSlopeAngle.HideDisabledText = false;
            this.valSlopeAngle.Image = null;
            this.valSlopeAngle.Increment = 1F;
            this.valSlopeAngle.Key = null;
            this.valSlopeAngle.Location = new System.Drawing.Point(100, 91);
            this.valSlopeAngle.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valSlopeAngle.Max = 100F;
            this.valSlopeAngle.MaximumSize = new System.Drawing.Size(5000, 15);
            this.valSlopeAngle.Min = 0F;
            this.valSlopeAngle.MinimumSize = new System.Drawing.Size(30, 15);
            this.valSlopeAngle.Name = "valSlopeAngle";
            this.valSlopeAngle.OverrideMax = true;
            this.valSlopeAngle.ScaleValue = 29F;
            this.valSlopeAngle.ShowDisabledValue = true;
            this.valSlopeAngle.Size = new System.Drawing.Size(382, 15);
            this.valSlopeAngle.TabIndex = 113;
            this.valSlopeAngle.Text = "$1692 Slope Angle";
            this.valSlopeAngle.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valSlopeAngle, null);
            this.valSlopeAngle.UnitLabel = "°";
            this.valSlopeAngle.UnitMode = SYTAREX.UI.UnitModes.Angular;
            this.valSlopeAngle.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valSlopeAngle.UnitWidth = 40;
            this.valSlopeAngle.Value = 29F;
            this.valSlopeAngle.ValueCM = 2.9F;
            this.valSlopeAngle.ValueDM = 0.29F;
            this.valSlopeAngle.ValueFT = 0.09514436F;
            this.valSlopeAngle.ValueIN = 1.141733F;
            this.valSlopeAngle.ValueM = 0.029F;
            this.valSlopeAngle.ValueMM = 29F;
            this.valSlopeAngle.Changed += new System.EventHandler(this.SlopeChanged);
            this.valSlopeAngle.SliderMouseDown += new System.Windows.Forms.MouseEventHandler(this.SlopeMouseDown);
            this.valSlopeAngle.SliderMouseUp += new System.Windows.Forms.MouseEventHandler(this.SlopeMouseUp);
            // 
            // valSlopeHeight
            // 
            this.valSlopeHeight.AllowMouseScrollWheel = true;
            this.valSlopeHeight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.valSlopeHeight.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valSlopeHeight.CaptionWidth = 74;
            this.valSlopeHeight.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Raw;
            this.valSlopeHeight.FillVisible = true;
            this.valSlopeHeight.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.valSlopeHeight.Format = "0.00";
            this.valSlopeHeight.HardMax = 1E+07F;
            this.valSlopeHeight.HardMin = 0F;
            this.valSlopeHeight.HideDisabledText = false;
            this.valSlopeHeight.Image = null;
            this.valSlopeHeight.Increment = 1F;
            this.valSlopeHeight.Key = null;
            this.valSlopeHeight.Location = new System.Drawing.Point(100, 72);
            this.valSlopeHeight.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valSlopeHeight.Max = 100F;
            this.valSlopeHeight.MaximumSize = new System.Drawing.Size(5000, 15);
            this.valSlopeHeight.Min = 0F;
            this.valSlopeHeight.MinimumSize = new System.Drawing.Size(30, 15);
            this.valSlopeHeight.Name = "valSlopeHeight";
            this.valSlopeHeight.OverrideMax = true;
            this.valSlopeHeight.ScaleValue = 29F;
            this.valSlopeHeight.ShowDisabledValue = true;
            this.valSlopeHeight.Size = new System.Drawing.Size(382, 15);
            this.valSlopeHeight.TabIndex = 113;
            this.valSlopeHeight.Text = "$1648 Slope Height";
            this.valSlopeHeight.TicSpace = 0F;
            this.toolTipProvider.SetToolTip(this.valSlopeHeight, "$1649 Slope Height");
            this.toolTipProvider.SetToolTipImage(this.valSlopeHeight, global::ZennoRia.Properties.Resources.TipPieceGradientHeight);
            this.valSlopeHeight.UnitLabel = "mm";
            this.valSlopeHeight.UnitMode = SYTAREX.UI.UnitModes.Absolute;
            this.valSlopeHeight.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valSlopeHeight.UnitWidth = 40;
            this.valSlopeHeight.Value = 29F;
            this.valSlopeHeight.ValueCM = 2.9F;
            this.valSlopeHeight.ValueDM = 0.29F;
            this.valSlopeHeight.ValueFT = 0.09514436F;
            this.valSlopeHeight.ValueIN = 1.141733F;
            this.valSlopeHeight.ValueM = 0.029F;
            this.valSlopeHeight.ValueMM = 29F;
            this.valSlopeHeight.Changed += new System.EventHandler(this.SlopeChanged);
            this.valSlopeHeight.SliderMouseDown += new System.Windows.Forms.MouseEventHandler(this.SlopeMouseDown);
            this.valSlopeHeight.SliderMouseUp += new System.Windows.Forms.MouseEventHandler(this.SlopeMouseUp);
            // 
            // valSlopeWidth
            // 
            this.valSlopeWidth.AllowMouseScrollWheel = true;
            this.valSlopeWidth.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.valSlopeWidth.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valSlopeWidth.CaptionWidth = 74;
            this.valSlopeWidth.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Raw;
            this.valSlopeWidth.FillVisible = true;
            this.valSlopeWidth.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.valSlopeWidth.Format = "0.00";
            this.valSlopeWidth.HardMax = 1E+07F;
            this.valSlopeWidth.HardMin = 0F;
            this.valSlopeWidth.HideDisabledText = false;
            this.valSlopeWidth.Image = null;
            this.valSlopeWidth.Increment = 1F;
            this.valSlopeWidth.Key = null;
            this.valSlopeWidth.Location = new System.Drawing.Point(100, 53);
            this.valSlopeWidth.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valSlopeWidth.Max = 100F;
            this.valSlopeWidth.MaximumSize = new System.Drawing.Size(5000, 15);
            this.valSlopeWidth.Min = 0F;
            this.valSlopeWidth.MinimumSize = new System.Drawing.Size(30, 15);
            this.valSlopeWidth.Name = "valSlopeWidth";
            this.valSlopeWidth.OverrideMax = true;
            this.valSlopeWidth.ScaleValue = 30F;
            this.valSlopeWidth.ShowDisabledValue = true;
            this.valSlopeWidth.Size = new System.Drawing.Size(382, 15);
            this.valSlopeWidth.TabIndex = 114;
            this.valSlopeWidth.Text = "$1647 Slope Width";
            this.valSlopeWidth.TicSpace = 0F;
            this.toolTipProvider.SetToolTip(this.valSlopeWidth, "$1650 Slope Width");
            this.toolTipProvider.SetToolTipImage(this.valSlopeWidth, global::ZennoRia.Properties.Resources.TipPieceGradientWidth);
            this.valSlopeWidth.UnitLabel = "mm";
            this.valSlopeWidth.UnitMode = SYTAREX.UI.UnitModes.Absolute;
            this.valSlopeWidth.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valSlopeWidth.UnitWidth = 40;
            this.valSlopeWidth.Value = 30F;
            this.valSlopeWidth.ValueCM = 3F;
            this.valSlopeWidth.ValueDM = 0.3F;
            this.valSlopeWidth.ValueFT = 0.0984252F;
            this.valSlopeWidth.ValueIN = 1.181103F;
            this.valSlopeWidth.ValueM = 0.03F;
            this.valSlopeWidth.ValueMM = 30F;
            this.valSlopeWidth.Changed += new System.EventHandler(this.SlopeChanged);
            this.valSlopeWidth.SliderMouseDown += new System.Windows.Forms.MouseEventHandler(this.SlopeMouseDown);
            this.valSlopeWidth.SliderMouseUp += new System.Windows.Forms.MouseEventHandler(this.SlopeMouseUp);
            // 
            // valCustomIndexOffset
            // 
            this.valCustomIndexOffset.AllowMouseScrollWheel = true;
            this.valCustomIndexOffset.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.valCustomIndexOffset.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valCustomIndexOffset.CaptionWidth = 100;
            this.valCustomIndexOffset.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Raw;
            this.valCustomIndexOffset.FillVisible = true;
            this.valCustomIndexOffset.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.valCustomIndexOffset.Format = "0.00";
            this.valCustomIndexOffset.HardMax = 1E+07F;
            this.valCustomIndexOffset.HardMin = -1E+07F;
            this.valCustomIndexOffset.HideDisabledText = false;
            this.valCustomIndexOffset.Image = null;
            this.valCustomIndexOffset.Increment = 1F;
            this.valCustomIndexOffset.Key = null;
            this.valCustomIndexOffset.Location = new System.Drawing.Point(4, 53);
            this.valCustomIndexOffset.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valCustomIndexOffset.Max = 100F;
            this.valCustomIndexOffset.MaximumSize = new System.Drawing.Size(5000, 15);
            this.valCustomIndexOffset.Min = -100F;
            this.valCustomIndexOffset.MinimumSize = new System.Drawing.Size(30, 15);
            this.valCustomIndexOffset.Name = "valCustomIndexOffset";
            this.valCustomIndexOffset.OverrideMax = true;
            this.valCustomIndexOffset.ScaleValue = 0F;
            this.valCustomIndexOffset.ShowDisabledValue = true;
            this.valCustomIndexOffset.Size = new System.Drawing.Size(478, 15);
            this.valCustomIndexOffset.TabIndex = 120;
            this.valCustomIndexOffset.Text = "$1088 Index Offset";
            this.valCustomIndexOffset.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valCustomIndexOffset, null);
            this.valCustomIndexOffset.UnitLabel = "mm";
            this.valCustomIndexOffset.UnitMode = SYTAREX.UI.UnitModes.Absolute;
            this.valCustomIndexOffset.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valCustomIndexOffset.UnitWidth = 40;
            this.valCustomIndexOffset.Value = 0F;
            this.valCustomIndexOffset.ValueCM = 0F;
            this.valCustomIndexOffset.ValueDM = 0F;
            this.valCustomIndexOffset.ValueFT = 0F;
            this.valCustomIndexOffset.ValueIN = 0F;
            this.valCustomIndexOffset.ValueM = 0F;
            this.valCustomIndexOffset.ValueMM = 0F;
            this.valCustomIndexOffset.Changed += new System.EventHandler(this.TriggerUpdate);
            // 
            // valCustomLength
            // 
            this.valCustomLength.AllowMouseScrollWheel = true;
            this.valCustomLength.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.valCustomLength.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valCustomLength.CaptionWidth = 100;
            this.valCustomLength.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Raw;
            this.valCustomLength.FillVisible = true;
            this.valCustomLength.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.valCustomLength.Format = "0.00";
            this.valCustomLength.HardMax = 1E+07F;
            this.valCustomLength.HardMin = 0.1F;
            this.valCustomLength.HideDisabledText = false;
            this.valCustomLength.Image = null;
            this.valCustomLength.Increment = 1F;
            this.valCustomLength.Key = null;
            this.valCustomLength.Location = new System.Drawing.Point(4, 34);
            this.valCustomLength.Max = 1000F;
            this.valCustomLength.MaximumSize = new System.Drawing.Size(500, 15);
            this.valCustomLength.Min = 0.1F;
            this.valCustomLength.MinimumSize = new System.Drawing.Size(30, 15);
            this.valCustomLength.Name = "valCustomLength";
            this.valCustomLength.OverrideMax = true;
            this.valCustomLength.ScaleValue = 20F;
            this.valCustomLength.ShowDisabledValue = true;
            this.valCustomLength.Size = new System.Drawing.Size(478, 15);
            this.valCustomLength.TabIndex = 111;
            this.valCustomLength.Text = "$1184 Length";
            this.valCustomLength.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valCustomLength, null);
            this.valCustomLength.UnitLabel = "mm";
            this.valCustomLength.UnitMode = SYTAREX.UI.UnitModes.Absolute;
            this.valCustomLength.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valCustomLength.UnitWidth = 40;
            this.valCustomLength.Value = 20F;
            this.valCustomLength.ValueCM = 2F;
            this.valCustomLength.ValueDM = 0.2F;
            this.valCustomLength.ValueFT = 0.0656168F;
            this.valCustomLength.ValueIN = 0.787402F;
            this.valCustomLength.ValueM = 0.02F;
            this.valCustomLength.ValueMM = 20F;
            this.valCustomLength.Changed += new System.EventHandler(this.TriggerUpdate);
            // 
            // valPlateIndexOffset
            // 
            this.valPlateIndexOffset.AllowMouseScrollWheel = true;
            this.valPlateIndexOffset.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.valPlateIndexOffset.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valPlateIndexOffset.CaptionWidth = 100;
            this.valPlateIndexOffset.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Raw;
            this.valPlateIndexOffset.FillVisible = true;
            this.valPlateIndexOffset.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.valPlateIndexOffset.Format = "0.00";
            this.valPlateIndexOffset.HardMax = 1E+07F;
            this.valPlateIndexOffset.HardMin = -1E+07F;
            this.valPlateIndexOffset.HideDisabledText = false;
            this.valPlateIndexOffset.Image = null;
            this.valPlateIndexOffset.Increment = 1F;
            this.valPlateIndexOffset.Key = null;
            this.valPlateIndexOffset.Location = new System.Drawing.Point(4, 91);
            this.valPlateIndexOffset.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valPlateIndexOffset.Max = 100F;
            this.valPlateIndexOffset.MaximumSize = new System.Drawing.Size(5000, 15);
            this.valPlateIndexOffset.Min = -100F;
            this.valPlateIndexOffset.MinimumSize = new System.Drawing.Size(30, 15);
            this.valPlateIndexOffset.Name = "valPlateIndexOffset";
            this.valPlateIndexOffset.OverrideMax = true;
            this.valPlateIndexOffset.ScaleValue = 0F;
            this.valPlateIndexOffset.ShowDisabledValue = true;
            this.valPlateIndexOffset.Size = new System.Drawing.Size(478, 15);
            this.valPlateIndexOffset.TabIndex = 90;
            this.valPlateIndexOffset.Text = "$1088 Index Offset";
            this.valPlateIndexOffset.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valPlateIndexOffset, null);
            this.valPlateIndexOffset.UnitLabel = "mm";
            this.valPlateIndexOffset.UnitMode = SYTAREX.UI.UnitModes.Absolute;
            this.valPlateIndexOffset.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valPlateIndexOffset.UnitWidth = 40;
            this.valPlateIndexOffset.Value = 0F;
            this.valPlateIndexOffset.ValueCM = 0F;
            this.valPlateIndexOffset.ValueDM = 0F;
            this.valPlateIndexOffset.ValueFT = 0F;
            this.valPlateIndexOffset.ValueIN = 0F;
            this.valPlateIndexOffset.ValueM = 0F;
            this.valPlateIndexOffset.ValueMM = 0F;
            this.valPlateIndexOffset.Changed += new System.EventHandler(this.TriggerUpdate);
            // 
            // valPlateWidth
            // 
            this.valPlateWidth.AllowMouseScrollWheel = true;
            this.valPlateWidth.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.valPlateWidth.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valPlateWidth.CaptionWidth = 100;
            this.valPlateWidth.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Raw;
            this.valPlateWidth.FillVisible = true;
            this.valPlateWidth.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.valPlateWidth.Format = "0.00";
            this.valPlateWidth.HardMax = 1E+07F;
            this.valPlateWidth.HardMin = 0.1F;
            this.valPlateWidth.HideDisabledText = false;
            this.valPlateWidth.Image = null;
            this.valPlateWidth.Increment = 1F;
            this.valPlateWidth.Key = null;
            this.valPlateWidth.Location = new System.Drawing.Point(4, 72);
            this.valPlateWidth.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valPlateWidth.Max = 1000F;
            this.valPlateWidth.MaximumSize = new System.Drawing.Size(5000, 15);
            this.valPlateWidth.Min = 0.1F;
            this.valPlateWidth.MinimumSize = new System.Drawing.Size(30, 15);
            this.valPlateWidth.Name = "valPlateWidth";
            this.valPlateWidth.OverrideMax = true;
            this.valPlateWidth.ScaleValue = 200F;
            this.valPlateWidth.ShowDisabledValue = true;
            this.valPlateWidth.Size = new System.Drawing.Size(478, 15);
            this.valPlateWidth.TabIndex = 112;
            this.valPlateWidth.Text = "$1185 Width";
            this.valPlateWidth.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valPlateWidth, null);
            this.valPlateWidth.UnitLabel = "mm";
            this.valPlateWidth.UnitMode = SYTAREX.UI.UnitModes.Absolute;
            this.valPlateWidth.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valPlateWidth.UnitWidth = 40;
            this.valPlateWidth.Value = 200F;
            this.valPlateWidth.ValueCM = 20F;
            this.valPlateWidth.ValueDM = 2F;
            this.valPlateWidth.ValueFT = 0.656168F;
            this.valPlateWidth.ValueIN = 7.87402F;
            this.valPlateWidth.ValueM = 0.2F;
            this.valPlateWidth.ValueMM = 200F;
            this.valPlateWidth.Changed += new System.EventHandler(this.valPlateWidth_Changed);
            // 
            // valPlateLength
            // 
            this.valPlateLength.AllowMouseScrollWheel = true;
            this.valPlateLength.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.valPlateLength.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valPlateLength.CaptionWidth = 100;
            this.valPlateLength.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Raw;
            this.valPlateLength.FillVisible = true;
            this.valPlateLength.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.valPlateLength.Format = "0.00";
            this.valPlateLength.HardMax = 1E+07F;
            this.valPlateLength.HardMin = 0.1F;
            this.valPlateLength.HideDisabledText = false;
            this.valPlateLength.Image = null;
            this.valPlateLength.Increment = 1F;
            this.valPlateLength.Key = null;
            this.valPlateLength.Location = new System.Drawing.Point(4, 53);
            this.valPlateLength.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valPlateLength.Max = 1000F;
            this.valPlateLength.MaximumSize = new System.Drawing.Size(5000, 15);
            this.valPlateLength.Min = 0.1F;
            this.valPlateLength.MinimumSize = new System.Drawing.Size(30, 15);
            this.valPlateLength.Name = "valPlateLength";
            this.valPlateLength.OverrideMax = true;
            this.valPlateLength.ScaleValue = 20F;
            this.valPlateLength.ShowDisabledValue = true;
            this.valPlateLength.Size = new System.Drawing.Size(478, 15);
            this.valPlateLength.TabIndex = 111;
            this.valPlateLength.Text = "$1184 Length";
            this.valPlateLength.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valPlateLength, null);
            this.valPlateLength.UnitLabel = "mm";
            this.valPlateLength.UnitMode = SYTAREX.UI.UnitModes.Absolute;
            this.valPlateLength.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valPlateLength.UnitWidth = 40;
            this.valPlateLength.Value = 20F;
            this.valPlateLength.ValueCM = 2F;
            this.valPlateLength.ValueDM = 0.2F;
            this.valPlateLength.ValueFT = 0.0656168F;
            this.valPlateLength.ValueIN = 0.787402F;
            this.valPlateLength.ValueM = 0.02F;
            this.valPlateLength.ValueMM = 20F;
            this.valPlateLength.Changed += new System.EventHandler(this.TriggerUpdate);
            // 
            // valPlateThickness
            // 
            this.valPlateThickness.AllowMouseScrollWheel = true;
            this.valPlateThickness.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.valPlateThickness.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valPlateThickness.CaptionWidth = 100;
            this.valPlateThickness.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Raw;
            this.valPlateThickness.FillVisible = true;
            this.valPlateThickness.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.valPlateThickness.Format = "0.00";
            this.valPlateThickness.HardMax = 1E+07F;
            this.valPlateThickness.HardMin = 0.1F;
            this.valPlateThickness.HideDisabledText = false;
            this.valPlateThickness.Image = null;
            this.valPlateThickness.Increment = 1F;
            this.valPlateThickness.Key = null;
            this.valPlateThickness.Location = new System.Drawing.Point(4, 34);
            this.valPlateThickness.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valPlateThickness.Max = 100F;
            this.valPlateThickness.MaximumSize = new System.Drawing.Size(5000, 15);
            this.valPlateThickness.Min = 0.1F;
            this.valPlateThickness.MinimumSize = new System.Drawing.Size(30, 15);
            this.valPlateThickness.Name = "valPlateThickness";
            this.valPlateThickness.OverrideMax = true;
            this.valPlateThickness.ScaleValue = 20F;
            this.valPlateThickness.ShowDisabledValue = true;
            this.valPlateThickness.Size = new System.Drawing.Size(478, 15);
            this.valPlateThickness.TabIndex = 87;
            this.valPlateThickness.Text = "$1086 Thickness";
            this.valPlateThickness.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valPlateThickness, null);
            this.valPlateThickness.UnitLabel = "mm";
            this.valPlateThickness.UnitMode = SYTAREX.UI.UnitModes.Absolute;
            this.valPlateThickness.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valPlateThickness.UnitWidth = 40;
            this.valPlateThickness.Value = 20F;
            this.valPlateThickness.ValueCM = 2F;
            this.valPlateThickness.ValueDM = 0.2F;
            this.valPlateThickness.ValueFT = 0.0656168F;
            this.valPlateThickness.ValueIN = 0.787402F;
            this.valPlateThickness.ValueM = 0.02F;
            this.valPlateThickness.ValueMM = 20F;
            this.valPlateThickness.Changed += new System.EventHandler(this.valPlateThickness_Changed);
            // 
            // valAxialIndexOffset
            // 
            this.valAxialIndexOffset.AllowMouseScrollWheel = true;
            this.valAxialIndexOffset.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.valAxialIndexOffset.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valAxialIndexOffset.CaptionWidth = 100;
            this.valAxialIndexOffset.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Raw;
            this.valAxialIndexOffset.FillVisible = true;
            this.valAxialIndexOffset.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.valAxialIndexOffset.Format = "0.00";
            this.valAxialIndexOffset.HardMax = 1E+07F;
            this.valAxialIndexOffset.HardMin = -1E+07F;
            this.valAxialIndexOffset.HideDisabledText = false;
            this.valAxialIndexOffset.Image = null;
            this.valAxialIndexOffset.Increment = 1F;
            this.valAxialIndexOffset.Key = null;
            this.valAxialIndexOffset.Location = new System.Drawing.Point(4, 129);
            this.valAxialIndexOffset.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valAxialIndexOffset.Max = 100F;
            this.valAxialIndexOffset.MaximumSize = new System.Drawing.Size(5000, 15);
            this.valAxialIndexOffset.Min = -100F;
            this.valAxialIndexOffset.MinimumSize = new System.Drawing.Size(30, 15);
            this.valAxialIndexOffset.Name = "valAxialIndexOffset";
            this.valAxialIndexOffset.OverrideMax = true;
            this.valAxialIndexOffset.ScaleValue = 0F;
            this.valAxialIndexOffset.ShowDisabledValue = true;
            this.valAxialIndexOffset.Size = new System.Drawing.Size(478, 15);
            this.valAxialIndexOffset.TabIndex = 118;
            this.valAxialIndexOffset.Text = "$1088 Index Offset";
            this.valAxialIndexOffset.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valAxialIndexOffset, null);
            this.valAxialIndexOffset.UnitLabel = "mm";
            this.valAxialIndexOffset.UnitMode = SYTAREX.UI.UnitModes.Absolute;
            this.valAxialIndexOffset.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valAxialIndexOffset.UnitWidth = 40;
            this.valAxialIndexOffset.Value = 0F;
            this.valAxialIndexOffset.ValueCM = 0F;
            this.valAxialIndexOffset.ValueDM = 0F;
            this.valAxialIndexOffset.ValueFT = 0F;
            this.valAxialIndexOffset.ValueIN = 0F;
            this.valAxialIndexOffset.ValueM = 0F;
            this.valAxialIndexOffset.ValueMM = 0F;
            this.valAxialIndexOffset.Changed += new System.EventHandler(this.TriggerUpdate);
            // 
            // valAxialThickness
            // 
            this.valAxialThickness.AllowMouseScrollWheel = true;
            this.valAxialThickness.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.valAxialThickness.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valAxialThickness.CaptionWidth = 100;
            this.valAxialThickness.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Raw;
            this.valAxialThickness.FillVisible = true;
            this.valAxialThickness.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.valAxialThickness.Format = "0.00";
            this.valAxialThickness.HardMax = 1E+07F;
            this.valAxialThickness.HardMin = 0.1F;
            this.valAxialThickness.HideDisabledText = false;
            this.valAxialThickness.Image = null;
            this.valAxialThickness.Increment = 1F;
            this.valAxialThickness.Key = null;
            this.valAxialThickness.Location = new System.Drawing.Point(4, 34);
            this.valAxialThickness.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valAxialThickness.Max = 100F;
            this.valAxialThickness.MaximumSize = new System.Drawing.Size(5000, 15);
            this.valAxialThickness.Min = 0.1F;
            this.valAxialThickness.MinimumSize = new System.Drawing.Size(30, 15);
            this.valAxialThickness.Name = "valAxialThickness";
            this.valAxialThickness.OverrideMax = true;
            this.valAxialThickness.ScaleValue = 20F;
            this.valAxialThickness.ShowDisabledValue = true;
            this.valAxialThickness.Size = new System.Drawing.Size(478, 15);
            this.valAxialThickness.TabIndex = 117;
            this.valAxialThickness.Text = "$1086 Thickness";
            this.valAxialThickness.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valAxialThickness, null);
            this.valAxialThickness.UnitLabel = "mm";
            this.valAxialThickness.UnitMode = SYTAREX.UI.UnitModes.Absolute;
            this.valAxialThickness.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valAxialThickness.UnitWidth = 40;
            this.valAxialThickness.Value = 20F;
            this.valAxialThickness.ValueCM = 2F;
            this.valAxialThickness.ValueDM = 0.2F;
            this.valAxialThickness.ValueFT = 0.0656168F;
            this.valAxialThickness.ValueIN = 0.787402F;
            this.valAxialThickness.ValueM = 0.02F;
            this.valAxialThickness.ValueMM = 20F;
            this.valAxialThickness.Changed += new System.EventHandler(this.valIDODThickness_Changed);
            // 
            // valAxialSweep
            // 
            this.valAxialSweep.AllowMouseScrollWheel = true;
            this.valAxialSweep.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.valAxialSweep.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valAxialSweep.CaptionWidth = 100;
            this.valAxialSweep.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Raw;
            this.valAxialSweep.FillVisible = true;
            this.valAxialSweep.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.valAxialSweep.Format = "0.00";
            this.valAxialSweep.HardMax = 1E+07F;
            this.valAxialSweep.HardMin = 0.1F;
            this.valAxialSweep.HideDisabledText = false;
            this.valAxialSweep.Image = null;
            this.valAxialSweep.Increment = 1F;
            this.valAxialSweep.Key = null;
            this.valAxialSweep.Location = new System.Drawing.Point(4, 91);
            this.valAxialSweep.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valAxialSweep.Max = 360F;
            this.valAxialSweep.MaximumSize = new System.Drawing.Size(5000, 15);
            this.valAxialSweep.Min = 10F;
            this.valAxialSweep.MinimumSize = new System.Drawing.Size(30, 15);
            this.valAxialSweep.Name = "valAxialSweep";
            this.valAxialSweep.OverrideMax = true;
            this.valAxialSweep.ScaleValue = 100F;
            this.valAxialSweep.ShowDisabledValue = true;
            this.valAxialSweep.Size = new System.Drawing.Size(478, 15);
            this.valAxialSweep.TabIndex = 116;
            this.valAxialSweep.Text = "$1301 Sweep";
            this.valAxialSweep.TicSpace = 0F;
            this.toolTipProvider.SetToolTip(this.valAxialSweep, "$1300 Sweep specifies how much of the circumference of the piece to show on the d" +
                    "rawing.");
            this.toolTipProvider.SetToolTipImage(this.valAxialSweep, null);
            this.valAxialSweep.UnitLabel = "°";
            this.valAxialSweep.UnitMode = SYTAREX.UI.UnitModes.Angular;
            this.valAxialSweep.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valAxialSweep.UnitWidth = 40;
            this.valAxialSweep.Value = 100F;
            this.valAxialSweep.ValueCM = 10F;
            this.valAxialSweep.ValueDM = 1F;
            this.valAxialSweep.ValueFT = 0.328084F;
            this.valAxialSweep.ValueIN = 3.93701F;
            this.valAxialSweep.ValueM = 0.1F;
            this.valAxialSweep.ValueMM = 100F;
            this.valAxialSweep.Changed += new System.EventHandler(this.TriggerUpdate);
            // 
            // valAxialLength
            // 
            this.valAxialLength.AllowMouseScrollWheel = true;
            this.valAxialLength.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.valAxialLength.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valAxialLength.CaptionWidth = 100;
            this.valAxialLength.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Raw;
            this.valAxialLength.FillVisible = true;
            this.valAxialLength.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.valAxialLength.Format = "0.00";
            this.valAxialLength.HardMax = 1E+07F;
            this.valAxialLength.HardMin = 0.1F;
            this.valAxialLength.HideDisabledText = false;
            this.valAxialLength.Image = null;
            this.valAxialLength.Increment = 1F;
            this.valAxialLength.Key = null;
            this.valAxialLength.Location = new System.Drawing.Point(4, 110);
            this.valAxialLength.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valAxialLength.Max = 1000F;
            this.valAxialLength.MaximumSize = new System.Drawing.Size(5000, 15);
            this.valAxialLength.Min = 0.1F;
            this.valAxialLength.MinimumSize = new System.Drawing.Size(30, 15);
            this.valAxialLength.Name = "valAxialLength";
            this.valAxialLength.OverrideMax = true;
            this.valAxialLength.ScaleValue = 20F;
            this.valAxialLength.ShowDisabledValue = true;
            this.valAxialLength.Size = new System.Drawing.Size(478, 15);
            this.valAxialLength.TabIndex = 115;
            this.valAxialLength.Text = "$1184 Length";
            this.valAxialLength.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valAxialLength, null);
            this.valAxialLength.UnitLabel = "mm";
            this.valAxialLength.UnitMode = SYTAREX.UI.UnitModes.Absolute;
            this.valAxialLength.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valAxialLength.UnitWidth = 40;
            this.valAxialLength.Value = 20F;
            this.valAxialLength.ValueCM = 2F;
            this.valAxialLength.ValueDM = 0.2F;
            this.valAxialLength.ValueFT = 0.0656168F;
            this.valAxialLength.ValueIN = 0.787402F;
            this.valAxialLength.ValueM = 0.02F;
            this.valAxialLength.ValueMM = 20F;
            this.valAxialLength.Changed += new System.EventHandler(this.TriggerUpdate);
            // 
            // valAxialOD
            // 
            this.valAxialOD.AllowMouseScrollWheel = true;
            this.valAxialOD.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.valAxialOD.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valAxialOD.CaptionWidth = 100;
            this.valAxialOD.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Raw;
            this.valAxialOD.FillVisible = true;
            this.valAxialOD.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.valAxialOD.Format = "0.00";
            this.valAxialOD.HardMax = 1E+07F;
            this.valAxialOD.HardMin = 0.1F;
            this.valAxialOD.HideDisabledText = false;
            this.valAxialOD.Image = null;
            this.valAxialOD.Increment = 1F;
            this.valAxialOD.Key = null;
            this.valAxialOD.Location = new System.Drawing.Point(4, 72);
            this.valAxialOD.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valAxialOD.Max = 1000F;
            this.valAxialOD.MaximumSize = new System.Drawing.Size(5000, 15);
            this.valAxialOD.Min = 1F;
            this.valAxialOD.MinimumSize = new System.Drawing.Size(30, 15);
            this.valAxialOD.Name = "valAxialOD";
            this.valAxialOD.OverrideMax = true;
            this.valAxialOD.ScaleValue = 250F;
            this.valAxialOD.ShowDisabledValue = true;
            this.valAxialOD.Size = new System.Drawing.Size(478, 15);
            this.valAxialOD.TabIndex = 114;
            this.valAxialOD.Text = "$1303 OD";
            this.valAxialOD.TicSpace = 0F;
            this.toolTipProvider.SetToolTip(this.valAxialOD, "$1297 Specifies the outside diameter.");
            this.toolTipProvider.SetToolTipImage(this.valAxialOD, null);
            this.valAxialOD.UnitLabel = "mm";
            this.valAxialOD.UnitMode = SYTAREX.UI.UnitModes.Absolute;
            this.valAxialOD.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valAxialOD.UnitWidth = 40;
            this.valAxialOD.Value = 250F;
            this.valAxialOD.ValueCM = 25F;
            this.valAxialOD.ValueDM = 2.5F;
            this.valAxialOD.ValueFT = 0.82021F;
            this.valAxialOD.ValueIN = 9.842525F;
            this.valAxialOD.ValueM = 0.25F;
            this.valAxialOD.ValueMM = 250F;
            this.valAxialOD.Changed += new System.EventHandler(this.valOD_Changed);
            // 
            // valAxialID
            // 
            this.valAxialID.AllowMouseScrollWheel = true;
            this.valAxialID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.valAxialID.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valAxialID.CaptionWidth = 100;
            this.valAxialID.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Raw;
            this.valAxialID.FillVisible = true;
            this.valAxialID.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.valAxialID.Format = "0.00";
            this.valAxialID.HardMax = 1E+07F;
            this.valAxialID.HardMin = 0.1F;
            this.valAxialID.HideDisabledText = false;
            this.valAxialID.Image = null;
            this.valAxialID.Increment = 1F;
            this.valAxialID.Key = null;
            this.valAxialID.Location = new System.Drawing.Point(4, 53);
            this.valAxialID.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valAxialID.Max = 1000F;
            this.valAxialID.MaximumSize = new System.Drawing.Size(5000, 15);
            this.valAxialID.Min = 1F;
            this.valAxialID.MinimumSize = new System.Drawing.Size(30, 15);
            this.valAxialID.Name = "valAxialID";
            this.valAxialID.OverrideMax = true;
            this.valAxialID.ScaleValue = 210F;
            this.valAxialID.ShowDisabledValue = true;
            this.valAxialID.Size = new System.Drawing.Size(478, 15);
            this.valAxialID.TabIndex = 113;
            this.valAxialID.Text = "$1302 ID";
            this.valAxialID.TicSpace = 0F;
            this.toolTipProvider.SetToolTip(this.valAxialID, "$1298 Specifies the inside diameter.");
            this.toolTipProvider.SetToolTipImage(this.valAxialID, null);
            this.valAxialID.UnitLabel = "mm";
            this.valAxialID.UnitMode = SYTAREX.UI.UnitModes.Absolute;
            this.valAxialID.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valAxialID.UnitWidth = 40;
            this.valAxialID.Value = 210F;
            this.valAxialID.ValueCM = 21F;
            this.valAxialID.ValueDM = 2.1F;
            this.valAxialID.ValueFT = 0.6889764F;
            this.valAxialID.ValueIN = 8.267721F;
            this.valAxialID.ValueM = 0.21F;
            this.valAxialID.ValueMM = 210F;
            this.valAxialID.Changed += new System.EventHandler(this.valID_Changed);
            // 
            // toolbar
            // 
            this.toolbar.AutoSize = false;
            this.toolbar.ClickThrough = true;
            this.toolbar.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.toolbar.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.toolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdVelocity,
            this.toolStripSeparator1,
            this.cmdImportPiece,
            this.cmdExportPiece,
            this.cmdHelp,
            this.toolStripSeparator2,
            this.cmdPieceThickness,
            this.cmdPieceIndexOffset});
            this.toolbar.Location = new System.Drawing.Point(0, 0);
            this.toolbar.Name = "toolbar";
            this.toolbar.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Office;
            this.toolbar.OverrideBackground = false;
            this.toolbar.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.toolbar.ShowButtonAlways = false;
            this.toolbar.ShowDropButtonAlways = false;
            this.toolbar.ShowItemToolTips = false;
            this.toolbar.Size = new System.Drawing.Size(486, 30);
            this.toolbar.SuppressHighlighting = false;
            this.toolbar.TabIndex = 94;
            this.toolbar.Text = "plasticToolStrip1";
            this.toolTipProvider.SetToolTipImage(this.toolbar, null);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(16, 22);
            this.toolStripSeparator1.Text = "   ";
            this.toolTipProvider.SetToolTipImage(this.toolStripSeparator1, null);
            // 
            // cmdImportPiece
            // 
            this.cmdImportPiece.Image = global::ZennoRia.Properties.Resources.FileOpen;
            this.cmdImportPiece.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdImportPiece.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdImportPiece.Name = "cmdImportPiece";
            this.cmdImportPiece.Size = new System.Drawing.Size(96, 22);
            this.cmdImportPiece.Text = "$1099 Import";
            this.toolTipProvider.SetToolTip(this.cmdImportPiece, "$1278 Import...");
            this.toolTipProvider.SetToolTipImage(this.cmdImportPiece, null);
            this.cmdImportPiece.Click += new System.EventHandler(this.cmdOpenProbe_Click);
            // 
            // cmdExportPiece
            // 
            this.cmdExportPiece.Image = global::ZennoRia.Properties.Resources.FileSave;
            this.cmdExportPiece.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdExportPiece.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdExportPiece.Name = "cmdExportPiece";
            this.cmdExportPiece.Size = new System.Drawing.Size(93, 22);
            this.cmdExportPiece.Text = "$1100 Export";
            this.toolTipProvider.SetToolTip(this.cmdExportPiece, "$1402 Export...");
            this.toolTipProvider.SetToolTipImage(this.cmdExportPiece, null);
            this.cmdExportPiece.Click += new System.EventHandler(this.cmdSaveProbe_Click);
            // 
            // cmdHelp
            // 
            this.cmdHelp.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdHelp.Image = global::ZennoRia.Properties.Resources.Help;
            this.cmdHelp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdHelp.Name = "cmdHelp";
            this.cmdHelp.Size = new System.Drawing.Size(23, 22);
            this.cmdHelp.Text = "toolStripButton1";
            this.toolTipProvider.SetToolTipImage(this.cmdHelp, null);
            this.cmdHelp.Click += new System.EventHandler(this.cmdHelp_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            this.toolTipProvider.SetToolTipImage(this.toolStripSeparator2, null);
            // 
            // cmdPieceThickness
            // 
            this.cmdPieceThickness.BackColor = System.Drawing.Color.Transparent;
            this.cmdPieceThickness.Checked = true;
            this.cmdPieceThickness.CheckOnClick = true;
            this.cmdPieceThickness.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cmdPieceThickness.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdPieceThickness.Image = global::ZennoRia.Properties.Resources.DimPiece;
            this.cmdPieceThickness.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdPieceThickness.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdPieceThickness.Name = "cmdPieceThickness";
            this.cmdPieceThickness.Size = new System.Drawing.Size(23, 22);
            this.toolTipProvider.SetToolTip(this.cmdPieceThickness, "$1039 Display piece dimensions");
            this.toolTipProvider.SetToolTipImage(this.cmdPieceThickness, null);
            this.cmdPieceThickness.Click += new System.EventHandler(this.cmdPieceThickness_Click);
            // 
            // cmdPieceIndexOffset
            // 
            this.cmdPieceIndexOffset.Checked = true;
            this.cmdPieceIndexOffset.CheckOnClick = true;
            this.cmdPieceIndexOffset.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cmdPieceIndexOffset.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdPieceIndexOffset.Image = global::ZennoRia.Properties.Resources.DimPieceOffset;
            this.cmdPieceIndexOffset.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdPieceIndexOffset.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdPieceIndexOffset.Name = "cmdPieceIndexOffset";
            this.cmdPieceIndexOffset.Size = new System.Drawing.Size(23, 22);
            this.toolTipProvider.SetToolTip(this.cmdPieceIndexOffset, "$1040 Display piece index offset dimension (if set)");
            this.toolTipProvider.SetToolTipImage(this.cmdPieceIndexOffset, null);
            this.cmdPieceIndexOffset.Click += new System.EventHandler(this.cmdPieceIndexOffset_Click);
            // 
            // toolTipProvider
            // 
            this.toolTipProvider.InitialDelay = 1000;
            this.toolTipProvider.ShowDelay = 10000;
            // 
            // valCircSweep
            // 
            this.valCircSweep.AllowMouseScrollWheel = true;
            this.valCircSweep.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.valCircSweep.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valCircSweep.CaptionWidth = 100;
            this.valCircSweep.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Raw;
            this.valCircSweep.FillVisible = true;
            this.valCircSweep.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.valCircSweep.Format = "0.00";
            this.valCircSweep.HardMax = 1E+07F;
            this.valCircSweep.HardMin = 0.1F;
            this.valCircSweep.HideDisabledText = false;
            this.valCircSweep.Image = null;
            this.valCircSweep.Increment = 1F;
            this.valCircSweep.Key = null;
            this.valCircSweep.Location = new System.Drawing.Point(4, 129);
            this.valCircSweep.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valCircSweep.Max = 360F;
            this.valCircSweep.MaximumSize = new System.Drawing.Size(5000, 15);
            this.valCircSweep.Min = 10F;
            this.valCircSweep.MinimumSize = new System.Drawing.Size(30, 15);
            this.valCircSweep.Name = "valCircSweep";
            this.valCircSweep.OverrideMax = true;
            this.valCircSweep.ScaleValue = 100F;
            this.valCircSweep.ShowDisabledValue = true;
            this.valCircSweep.Size = new System.Drawing.Size(478, 15);
            this.valCircSweep.TabIndex = 119;
            this.valCircSweep.Text = "$1301 Sweep";
            this.valCircSweep.TicSpace = 0F;
            this.toolTipProvider.SetToolTip(this.valCircSweep, "$1300 Sweep specifies how much of the circumference of the piece to show on the d" +
                    "rawing.");
            this.toolTipProvider.SetToolTipImage(this.valCircSweep, null);
            this.valCircSweep.UnitLabel = "°";
            this.valCircSweep.UnitMode = SYTAREX.UI.UnitModes.Angular;
            this.valCircSweep.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valCircSweep.UnitWidth = 40;
            this.valCircSweep.Value = 100F;
            this.valCircSweep.ValueCM = 10F;
            this.valCircSweep.ValueDM = 1F;
            this.valCircSweep.ValueFT = 0.328084F;
            this.valCircSweep.ValueIN = 3.93701F;
            this.valCircSweep.ValueM = 0.1F;
            this.valCircSweep.ValueMM = 100F;
            this.valCircSweep.Changed += new System.EventHandler(this.TriggerUpdate);
            // 
            // valCircIndexOffset
            // 
            this.valCircIndexOffset.AllowMouseScrollWheel = true;
            this.valCircIndexOffset.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.valCircIndexOffset.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valCircIndexOffset.CaptionWidth = 100;
            this.valCircIndexOffset.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Raw;
            this.valCircIndexOffset.FillVisible = true;
            this.valCircIndexOffset.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.valCircIndexOffset.Format = "0.00";
            this.valCircIndexOffset.HardMax = 1E+07F;
            this.valCircIndexOffset.HardMin = -1E+07F;
            this.valCircIndexOffset.HideDisabledText = false;
            this.valCircIndexOffset.Image = null;
            this.valCircIndexOffset.Increment = 1F;
            this.valCircIndexOffset.Key = null;
            this.valCircIndexOffset.Location = new System.Drawing.Point(4, 110);
            this.valCircIndexOffset.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valCircIndexOffset.Max = 100F;
            this.valCircIndexOffset.MaximumSize = new System.Drawing.Size(5000, 15);
            this.valCircIndexOffset.Min = -100F;
            this.valCircIndexOffset.MinimumSize = new System.Drawing.Size(30, 15);
            this.valCircIndexOffset.Name = "valCircIndexOffset";
            this.valCircIndexOffset.OverrideMax = true;
            this.valCircIndexOffset.ScaleValue = 0F;
            this.valCircIndexOffset.ShowDisabledValue = true;
            this.valCircIndexOffset.Size = new System.Drawing.Size(478, 15);
            this.valCircIndexOffset.TabIndex = 118;
            this.valCircIndexOffset.Text = "$1088 Index Offset";
            this.valCircIndexOffset.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valCircIndexOffset, null);
            this.valCircIndexOffset.UnitLabel = "mm";
            this.valCircIndexOffset.UnitMode = SYTAREX.UI.UnitModes.Absolute;
            this.valCircIndexOffset.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valCircIndexOffset.UnitWidth = 40;
            this.valCircIndexOffset.Value = 0F;
            this.valCircIndexOffset.ValueCM = 0F;
            this.valCircIndexOffset.ValueDM = 0F;
            this.valCircIndexOffset.ValueFT = 0F;
            this.valCircIndexOffset.ValueIN = 0F;
            this.valCircIndexOffset.ValueM = 0F;
            this.valCircIndexOffset.ValueMM = 0F;
            this.valCircIndexOffset.Changed += new System.EventHandler(this.TriggerUpdate);
            // 
            // valCircThickness
            // 
            this.valCircThickness.AllowMouseScrollWheel = true;
            this.valCircThickness.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.valCircThickness.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valCircThickness.CaptionWidth = 100;
            this.valCircThickness.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Raw;
            this.valCircThickness.FillVisible = true;
            this.valCircThickness.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.valCircThickness.Format = "0.00";
            this.valCircThickness.HardMax = 1E+07F;
            this.valCircThickness.HardMin = 0.1F;
            this.valCircThickness.HideDisabledText = false;
            this.valCircThickness.Image = null;
            this.valCircThickness.Increment = 1F;
            this.valCircThickness.Key = null;
            this.valCircThickness.Location = new System.Drawing.Point(4, 34);
            this.valCircThickness.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valCircThickness.Max = 100F;
            this.valCircThickness.MaximumSize = new System.Drawing.Size(5000, 15);
            this.valCircThickness.Min = 0.1F;
            this.valCircThickness.MinimumSize = new System.Drawing.Size(30, 15);
            this.valCircThickness.Name = "valCircThickness";
            this.valCircThickness.OverrideMax = true;
            this.valCircThickness.ScaleValue = 20F;
            this.valCircThickness.ShowDisabledValue = true;
            this.valCircThickness.Size = new System.Drawing.Size(478, 15);
            this.valCircThickness.TabIndex = 117;
            this.valCircThickness.Text = "$1086 Thickness";
            this.valCircThickness.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valCircThickness, null);
            this.valCircThickness.UnitLabel = "mm";
            this.valCircThickness.UnitMode = SYTAREX.UI.UnitModes.Absolute;
            this.valCircThickness.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valCircThickness.UnitWidth = 40;
            this.valCircThickness.Value = 20F;
            this.valCircThickness.ValueCM = 2F;
            this.valCircThickness.ValueDM = 0.2F;
            this.valCircThickness.ValueFT = 0.0656168F;
            this.valCircThickness.ValueIN = 0.787402F;
            this.valCircThickness.ValueM = 0.02F;
            this.valCircThickness.ValueMM = 20F;
            this.valCircThickness.Changed += new System.EventHandler(this.valCircThickness_Changed);
            // 
            // valCircWidth
            // 
            this.valCircWidth.AllowMouseScrollWheel = true;
            this.valCircWidth.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.valCircWidth.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valCircWidth.CaptionWidth = 100;
            this.valCircWidth.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Raw;
            this.valCircWidth.FillVisible = true;
            this.valCircWidth.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.valCircWidth.Format = "0.00";
            this.valCircWidth.HardMax = 1E+07F;
            this.valCircWidth.HardMin = 0.1F;
            this.valCircWidth.HideDisabledText = false;
            this.valCircWidth.Image = null;
            this.valCircWidth.Increment = 1F;
            this.valCircWidth.Key = null;
            this.valCircWidth.Location = new System.Drawing.Point(4, 91);
            this.valCircWidth.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valCircWidth.Max = 1000F;
            this.valCircWidth.MaximumSize = new System.Drawing.Size(5000, 15);
            this.valCircWidth.Min = 0.1F;
            this.valCircWidth.MinimumSize = new System.Drawing.Size(30, 15);
            this.valCircWidth.Name = "valCircWidth";
            this.valCircWidth.OverrideMax = true;
            this.valCircWidth.ScaleValue = 200F;
            this.valCircWidth.ShowDisabledValue = true;
            this.valCircWidth.Size = new System.Drawing.Size(478, 15);
            this.valCircWidth.TabIndex = 116;
            this.valCircWidth.Text = "$1185 Width";
            this.valCircWidth.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valCircWidth, null);
            this.valCircWidth.UnitLabel = "mm";
            this.valCircWidth.UnitMode = SYTAREX.UI.UnitModes.Absolute;
            this.valCircWidth.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valCircWidth.UnitWidth = 40;
            this.valCircWidth.Value = 200F;
            this.valCircWidth.ValueCM = 20F;
            this.valCircWidth.ValueDM = 2F;
            this.valCircWidth.ValueFT = 0.656168F;
            this.valCircWidth.ValueIN = 7.87402F;
            this.valCircWidth.ValueM = 0.2F;
            this.valCircWidth.ValueMM = 200F;
            this.valCircWidth.Changed += new System.EventHandler(this.TriggerUpdate);
            // 
            // valCircOD
            // 
            this.valCircOD.AllowMouseScrollWheel = true;
            this.valCircOD.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.valCircOD.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valCircOD.CaptionWidth = 100;
            this.valCircOD.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Raw;
            this.valCircOD.FillVisible = true;
            this.valCircOD.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.valCircOD.Format = "0.00";
            this.valCircOD.HardMax = 1E+07F;
            this.valCircOD.HardMin = 0.1F;
            this.valCircOD.HideDisabledText = false;
            this.valCircOD.Image = null;
            this.valCircOD.Increment = 1F;
            this.valCircOD.Key = null;
            this.valCircOD.Location = new System.Drawing.Point(4, 72);
            this.valCircOD.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valCircOD.Max = 1000F;
            this.valCircOD.MaximumSize = new System.Drawing.Size(5000, 15);
            this.valCircOD.Min = 1F;
            this.valCircOD.MinimumSize = new System.Drawing.Size(30, 15);
            this.valCircOD.Name = "valCircOD";
            this.valCircOD.OverrideMax = true;
            this.valCircOD.ScaleValue = 250F;
            this.valCircOD.ShowDisabledValue = true;
            this.valCircOD.Size = new System.Drawing.Size(478, 15);
            this.valCircOD.TabIndex = 114;
            this.valCircOD.Text = "$1303 OD";
            this.valCircOD.TicSpace = 0F;
            this.toolTipProvider.SetToolTip(this.valCircOD, "$1297 Specifies the outside diameter.");
            this.toolTipProvider.SetToolTipImage(this.valCircOD, null);
            this.valCircOD.UnitLabel = "mm";
            this.valCircOD.UnitMode = SYTAREX.UI.UnitModes.Absolute;
            this.valCircOD.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valCircOD.UnitWidth = 40;
            this.valCircOD.Value = 250F;
            this.valCircOD.ValueCM = 25F;
            this.valCircOD.ValueDM = 2.5F;
            this.valCircOD.ValueFT = 0.82021F;
            this.valCircOD.ValueIN = 9.842525F;
            this.valCircOD.ValueM = 0.25F;
            this.valCircOD.ValueMM = 250F;
            this.valCircOD.Changed += new System.EventHandler(this.valCircOD_Changed);
            // 
            // valCircID
            // 
            this.valCircID.AllowMouseScrollWheel = true;
            this.valCircID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.valCircID.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valCircID.CaptionWidth = 100;
            this.valCircID.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Raw;
            this.valCircID.FillVisible = true;
            this.valCircID.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.valCircID.Format = "0.00";
            this.valCircID.HardMax = 1E+07F;
            this.valCircID.HardMin = 0.1F;
            this.valCircID.HideDisabledText = false;
            this.valCircID.Image = null;
            this.valCircID.Increment = 1F;
            this.valCircID.Key = null;
            this.valCircID.Location = new System.Drawing.Point(4, 53);
            this.valCircID.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valCircID.Max = 1000F;
            this.valCircID.MaximumSize = new System.Drawing.Size(5000, 15);
            this.valCircID.Min = 1F;
            this.valCircID.MinimumSize = new System.Drawing.Size(30, 15);
            this.valCircID.Name = "valCircID";
            this.valCircID.OverrideMax = true;
            this.valCircID.ScaleValue = 210F;
            this.valCircID.ShowDisabledValue = true;
            this.valCircID.Size = new System.Drawing.Size(478, 15);
            this.valCircID.TabIndex = 113;
            this.valCircID.Text = "$1302 ID";
            this.valCircID.TicSpace = 0F;
            this.toolTipProvider.SetToolTip(this.valCircID, "$1298 Specifies the inside diameter.");
            this.toolTipProvider.SetToolTipImage(this.valCircID, null);
            this.valCircID.UnitLabel = "mm";
            this.valCircID.UnitMode = SYTAREX.UI.UnitModes.Absolute;
            this.valCircID.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valCircID.UnitWidth = 40;
            this.valCircID.Value = 210F;
            this.valCircID.ValueCM = 21F;
            this.valCircID.ValueDM = 2.1F;
            this.valCircID.ValueFT = 0.6889764F;
            this.valCircID.ValueIN = 8.267721F;
            this.valCircID.ValueM = 0.21F;
            this.valCircID.ValueMM = 210F;
            this.valCircID.Changed += new System.EventHandler(this.valCircID_Changed);
            // 
            // dockMode
            // 
            this.dockMode.ColorFrom = System.Drawing.Color.WhiteSmoke;
            this.dockMode.ColorTo = System.Drawing.Color.WhiteSmoke;
            this.dockMode.Controls.Add(this.modeCustom);
            this.dockMode.Controls.Add(this.modeCircumferential);
            this.dockMode.Controls.Add(this.modeAxial);
            this.dockMode.Controls.Add(this.modeT);
            this.dockMode.Controls.Add(this.modePlate);
            this.dockMode.Dock = System.Windows.Forms.DockStyle.Top;
            this.dockMode.Location = new System.Drawing.Point(0, 30);
            this.dockMode.Name = "dockMode";
            this.dockMode.Plastic = false;
            this.dockMode.ShowSeperator = false;
            this.dockMode.Size = new System.Drawing.Size(486, 80);
            this.dockMode.TabIndex = 120;
            this.dockMode.Title = "";
            this.toolTipProvider.SetToolTipImage(this.dockMode, null);
            // 
            // modeCustom
            // 
            this.modeCustom.BackColor = System.Drawing.Color.Transparent;
            this.modeCustom.CaptionPadding = 4;
            this.modeCustom.CaptionPosition = SYTAREX.UI.Plastic.DescriptionButton.CaptionPositions.Bottom;
            this.modeCustom.Checked = false;
            this.modeCustom.Description = "";
            this.modeCustom.Dock = System.Windows.Forms.DockStyle.Left;
            this.modeCustom.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.modeCustom.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.modeCustom.Image = global::ZennoRia.Properties.Resources.PickPieceCustomSmall;
            this.modeCustom.ImagePosition = SYTAREX.UI.Plastic.DescriptionButton.ImagePositions.Center;
            this.modeCustom.Location = new System.Drawing.Point(355, 0);
            this.modeCustom.Margin = new System.Windows.Forms.Padding(0);
            this.modeCustom.MinimumSize = new System.Drawing.Size(24, 22);
            this.modeCustom.Name = "modeCustom";
            this.modeCustom.ShowBackground = false;
            this.modeCustom.Size = new System.Drawing.Size(85, 80);
            this.modeCustom.TabIndex = 0;
            this.modeCustom.Text = "$1288 Custom";
            this.toolTipProvider.SetToolTip(this.modeCustom, "$1414 User defined piece geometry drawn by user using CAD tools.");
            this.toolTipProvider.SetToolTipImage(this.modeCustom, null);
            this.modeCustom.Click += new System.EventHandler(this.modeCustom_Click);
            // 
            // modeCircumferential
            // 
            this.modeCircumferential.BackColor = System.Drawing.Color.Transparent;
            this.modeCircumferential.CaptionPadding = 4;
            this.modeCircumferential.CaptionPosition = SYTAREX.UI.Plastic.DescriptionButton.CaptionPositions.Bottom;
            this.modeCircumferential.Checked = false;
            this.modeCircumferential.Description = "";
            this.modeCircumferential.Dock = System.Windows.Forms.DockStyle.Left;
            this.modeCircumferential.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.modeCircumferential.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.modeCircumferential.Image = global::ZennoRia.Properties.Resources.PickPieceCircumferentialSmall;
            this.modeCircumferential.ImagePosition = SYTAREX.UI.Plastic.DescriptionButton.ImagePositions.Center;
            this.modeCircumferential.Location = new System.Drawing.Point(255, 0);
            this.modeCircumferential.Margin = new System.Windows.Forms.Padding(0);
            this.modeCircumferential.MinimumSize = new System.Drawing.Size(24, 22);
            this.modeCircumferential.Name = "modeCircumferential";
            this.modeCircumferential.ShowBackground = false;
            this.modeCircumferential.Size = new System.Drawing.Size(100, 80);
            this.modeCircumferential.TabIndex = 0;
            this.modeCircumferential.Text = "$1762 Circumferential";
            this.toolTipProvider.SetToolTip(this.modeCircumferential, "$1763 A cylinder based on diameter or thickness, where the weld is made on along" +
                    " the circumference.");
            this.toolTipProvider.SetToolTipImage(this.modeCircumferential, null);
            this.modeCircumferential.Click += new System.EventHandler(this.modeCircumferential_Click);
            // 
            // modeAxial
            // 
            this.modeAxial.BackColor = System.Drawing.Color.Transparent;
            this.modeAxial.CaptionPadding = 4;
            this.modeAxial.CaptionPosition = SYTAREX.UI.Plastic.DescriptionButton.CaptionPositions.Bottom;
            this.modeAxial.Checked = false;
            this.modeAxial.Description = "";
            this.modeAxial.Dock = System.Windows.Forms.DockStyle.Left;
            this.modeAxial.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.modeAxial.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.modeAxial.Image = global::ZennoRia.Properties.Resources.PickPieceAxialSmall;
            this.modeAxial.ImagePosition = SYTAREX.UI.Plastic.DescriptionButton.ImagePositions.Center;
            this.modeAxial.Location = new System.Drawing.Point(170, 0);
            this.modeAxial.Margin = new System.Windows.Forms.Padding(0);
            this.modeAxial.MinimumSize = new System.Drawing.Size(24, 22);
            this.modeAxial.Name = "modeAxial";
            this.modeAxial.ShowBackground = false;
            this.modeAxial.Size = new System.Drawing.Size(85, 80);
            this.modeAxial.TabIndex = 0;
            this.modeAxial.Text = "$1296 Axial";
            this.toolTipProvider.SetToolTip(this.modeAxial, "$1413 A cylinder based on diameter or thickness, where the weld is made on along" +
                    " the axial length.");
            this.toolTipProvider.SetToolTipImage(this.modeAxial, null);
            this.modeAxial.Click += new System.EventHandler(this.modeAxial_Click);
            // 
            // modeT
            // 
            this.modeT.BackColor = System.Drawing.Color.Transparent;
            this.modeT.CaptionPadding = 4;
            this.modeT.CaptionPosition = SYTAREX.UI.Plastic.DescriptionButton.CaptionPositions.Bottom;
            this.modeT.Checked = false;
            this.modeT.Description = "";
            this.modeT.Dock = System.Windows.Forms.DockStyle.Left;
            this.modeT.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.modeT.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.modeT.Image = global::ZennoRia.Properties.Resources.PickPieceTSmall;
            this.modeT.ImagePosition = SYTAREX.UI.Plastic.DescriptionButton.ImagePositions.Center;
            this.modeT.Location = new System.Drawing.Point(85, 0);
            this.modeT.Margin = new System.Windows.Forms.Padding(0);
            this.modeT.MinimumSize = new System.Drawing.Size(24, 22);
            this.modeT.Name = "modeT";
            this.modeT.ShowBackground = false;
            this.modeT.Size = new System.Drawing.Size(85, 80);
            this.modeT.TabIndex = 0;
            this.modeT.Text = "T";
            this.toolTipProvider.SetToolTipImage(this.modeT, null);
            this.modeT.Click += new System.EventHandler(this.modeT_Click);
            // 
            // modePlate
            // 
            this.modePlate.BackColor = System.Drawing.Color.Transparent;
            this.modePlate.CaptionPadding = 4;
            this.modePlate.CaptionPosition = SYTAREX.UI.Plastic.DescriptionButton.CaptionPositions.Bottom;
            this.modePlate.Checked = true;
            this.modePlate.Description = "";
            this.modePlate.Dock = System.Windows.Forms.DockStyle.Left;
            this.modePlate.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.modePlate.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.modePlate.Image = global::ZennoRia.Properties.Resources.PickPiecePlateSmall;
            this.modePlate.ImagePosition = SYTAREX.UI.Plastic.DescriptionButton.ImagePositions.Center;
            this.modePlate.Location = new System.Drawing.Point(0, 0);
            this.modePlate.Margin = new System.Windows.Forms.Padding(0);
            this.modePlate.MinimumSize = new System.Drawing.Size(24, 22);
            this.modePlate.Name = "modePlate";
            this.modePlate.ShowBackground = false;
            this.modePlate.Size = new System.Drawing.Size(85, 80);
            this.modePlate.TabIndex = 0;
            this.modePlate.Text = "$1287 Plate";
            this.toolTipProvider.SetToolTip(this.modePlate, "$1412 Simple geometry based on thickness, length and width.");
            this.toolTipProvider.SetToolTipImage(this.modePlate, null);
            this.modePlate.Click += new System.EventHandler(this.modePlate_Click);
            // 
            // valBackerWidth
            // 
            this.valBackerWidth.AllowMouseScrollWheel = true;
            this.valBackerWidth.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.valBackerWidth.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valBackerWidth.CaptionWidth = 100;
            this.valBackerWidth.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Raw;
            this.valBackerWidth.FillVisible = true;
            this.valBackerWidth.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.valBackerWidth.Format = "0.00";
            this.valBackerWidth.HardMax = 1E+07F;
            this.valBackerWidth.HardMin = 0F;
            this.valBackerWidth.HideDisabledText = false;
            this.valBackerWidth.Image = null;
            this.valBackerWidth.Increment = 1F;
            this.valBackerWidth.Key = null;
            this.valBackerWidth.Location = new System.Drawing.Point(4, 34);
            this.valBackerWidth.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valBackerWidth.Max = 100F;
            this.valBackerWidth.MaximumSize = new System.Drawing.Size(5000, 15);
            this.valBackerWidth.Min = 0F;
            this.valBackerWidth.MinimumSize = new System.Drawing.Size(30, 15);
            this.valBackerWidth.Name = "valBackerWidth";
            this.valBackerWidth.OverrideMax = true;
            this.valBackerWidth.ScaleValue = 20F;
            this.valBackerWidth.ShowDisabledValue = true;
            this.valBackerWidth.Size = new System.Drawing.Size(478, 15);
            this.valBackerWidth.TabIndex = 117;
            this.valBackerWidth.Text = "$1185 Width";
            this.valBackerWidth.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valBackerWidth, global::ZennoRia.Properties.Resources.TipPieceGradientOffset);
            this.valBackerWidth.UnitLabel = "mm";
            this.valBackerWidth.UnitMode = SYTAREX.UI.UnitModes.Absolute;
            this.valBackerWidth.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valBackerWidth.UnitWidth = 40;
            this.valBackerWidth.Value = 20F;
            this.valBackerWidth.ValueCM = 2F;
            this.valBackerWidth.ValueDM = 0.2F;
            this.valBackerWidth.ValueFT = 0.0656168F;
            this.valBackerWidth.ValueIN = 0.787402F;
            this.valBackerWidth.ValueM = 0.02F;
            this.valBackerWidth.ValueMM = 20F;
            this.valBackerWidth.Changed += new System.EventHandler(this.BackerBarChanged);
            this.valBackerWidth.SliderMouseDown += new System.Windows.Forms.MouseEventHandler(this.BackingMouseDown);
            this.valBackerWidth.SliderMouseUp += new System.Windows.Forms.MouseEventHandler(this.BackingMouseUp);
            // 
            // valBackerThickness
            // 
            this.valBackerThickness.AllowMouseScrollWheel = true;
            this.valBackerThickness.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.valBackerThickness.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valBackerThickness.CaptionWidth = 100;
            this.valBackerThickness.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Raw;
            this.valBackerThickness.FillVisible = true;
            this.valBackerThickness.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.valBackerThickness.Format = "0.00";
            this.valBackerThickness.HardMax = 1E+07F;
            this.valBackerThickness.HardMin = 0F;
            this.valBackerThickness.HideDisabledText = false;
            this.valBackerThickness.Image = null;
            this.valBackerThickness.Increment = 1F;
            this.valBackerThickness.Key = null;
            this.valBackerThickness.Location = new System.Drawing.Point(4, 53);
            this.valBackerThickness.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valBackerThickness.Max = 100F;
            this.valBackerThickness.MaximumSize = new System.Drawing.Size(5000, 15);
            this.valBackerThickness.Min = 0F;
            this.valBackerThickness.MinimumSize = new System.Drawing.Size(30, 15);
            this.valBackerThickness.Name = "valBackerThickness";
            this.valBackerThickness.OverrideMax = true;
            this.valBackerThickness.ScaleValue = 30F;
            this.valBackerThickness.ShowDisabledValue = true;
            this.valBackerThickness.Size = new System.Drawing.Size(478, 15);
            this.valBackerThickness.TabIndex = 114;
            this.valBackerThickness.Text = "$1086 Thickness";
            this.valBackerThickness.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valBackerThickness, global::ZennoRia.Properties.Resources.TipPieceGradientWidth);
            this.valBackerThickness.UnitLabel = "mm";
            this.valBackerThickness.UnitMode = SYTAREX.UI.UnitModes.Absolute;
            this.valBackerThickness.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valBackerThickness.UnitWidth = 40;
            this.valBackerThickness.Value = 30F;
            this.valBackerThickness.ValueCM = 3F;
            this.valBackerThickness.ValueDM = 0.3F;
            this.valBackerThickness.ValueFT = 0.0984252F;
            this.valBackerThickness.ValueIN = 1.181103F;
            this.valBackerThickness.ValueM = 0.03F;
            this.valBackerThickness.ValueMM = 30F;
            this.valBackerThickness.Changed += new System.EventHandler(this.BackerBarChanged);
            this.valBackerThickness.SliderMouseDown += new System.Windows.Forms.MouseEventHandler(this.BackingMouseDown);
            this.valBackerThickness.SliderMouseUp += new System.Windows.Forms.MouseEventHandler(this.BackingMouseUp);
            // 
            // valTThickness
            // 
            this.valTThickness.AllowMouseScrollWheel = true;
            this.valTThickness.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.valTThickness.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valTThickness.CaptionWidth = 100;
            this.valTThickness.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Raw;
            this.valTThickness.FillVisible = true;
            this.valTThickness.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.valTThickness.Format = "0.00";
            this.valTThickness.HardMax = 1E+07F;
            this.valTThickness.HardMin = -1E+07F;
            this.valTThickness.HideDisabledText = false;
            this.valTThickness.Image = null;
            this.valTThickness.Increment = 1F;
            this.valTThickness.Key = null;
            this.valTThickness.Location = new System.Drawing.Point(4, 34);
            this.valTThickness.Margin = new System.Windows.Forms.Padding(2);
            this.valTThickness.Max = 100F;
            this.valTThickness.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valTThickness.Min = 0F;
            this.valTThickness.MinimumSize = new System.Drawing.Size(80, 15);
            this.valTThickness.Name = "valTThickness";
            this.valTThickness.OverrideMax = true;
            this.valTThickness.ScaleValue = 10F;
            this.valTThickness.ShowDisabledValue = true;
            this.valTThickness.Size = new System.Drawing.Size(478, 15);
            this.valTThickness.TabIndex = 0;
            this.valTThickness.Text = "Thickeness";
            this.valTThickness.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valTThickness, null);
            this.valTThickness.UnitLabel = "mm";
            this.valTThickness.UnitMode = SYTAREX.UI.UnitModes.Absolute;
            this.valTThickness.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valTThickness.UnitWidth = 40;
            this.valTThickness.Value = 10F;
            this.valTThickness.ValueCM = 1F;
            this.valTThickness.ValueDM = 0.1F;
            this.valTThickness.ValueFT = 0.0328084F;
            this.valTThickness.ValueIN = 0.393701F;
            this.valTThickness.ValueM = 0.01F;
            this.valTThickness.ValueMM = 10F;
            this.valTThickness.Changed += new System.EventHandler(this.TriggerUpdate);
            // 
            // valTHeight
            // 
            this.valTHeight.AllowMouseScrollWheel = true;
            this.valTHeight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.valTHeight.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valTHeight.CaptionWidth = 100;
            this.valTHeight.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Raw;
            this.valTHeight.FillVisible = true;
            this.valTHeight.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.valTHeight.Format = "0.00";
            this.valTHeight.HardMax = 1E+07F;
            this.valTHeight.HardMin = -1E+07F;
            this.valTHeight.HideDisabledText = false;
            this.valTHeight.Image = null;
            this.valTHeight.Increment = 1F;
            this.valTHeight.Key = null;
            this.valTHeight.Location = new System.Drawing.Point(4, 91);
            this.valTHeight.Margin = new System.Windows.Forms.Padding(2);
            this.valTHeight.Max = 100F;
            this.valTHeight.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valTHeight.Min = 0F;
            this.valTHeight.MinimumSize = new System.Drawing.Size(80, 15);
            this.valTHeight.Name = "valTHeight";
            this.valTHeight.OverrideMax = true;
            this.valTHeight.ScaleValue = 100F;
            this.valTHeight.ShowDisabledValue = true;
            this.valTHeight.Size = new System.Drawing.Size(478, 15);
            this.valTHeight.TabIndex = 0;
            this.valTHeight.Text = "Height";
            this.valTHeight.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valTHeight, null);
            this.valTHeight.UnitLabel = "mm";
            this.valTHeight.UnitMode = SYTAREX.UI.UnitModes.Absolute;
            this.valTHeight.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valTHeight.UnitWidth = 40;
            this.valTHeight.Value = 100F;
            this.valTHeight.ValueCM = 10F;
            this.valTHeight.ValueDM = 1F;
            this.valTHeight.ValueFT = 0.328084F;
            this.valTHeight.ValueIN = 3.93701F;
            this.valTHeight.ValueM = 0.1F;
            this.valTHeight.ValueMM = 100F;
            this.valTHeight.Changed += new System.EventHandler(this.TriggerUpdate);
            // 
            // valTGap
            // 
            this.valTGap.AllowMouseScrollWheel = true;
            this.valTGap.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.valTGap.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valTGap.CaptionWidth = 100;
            this.valTGap.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Raw;
            this.valTGap.FillVisible = true;
            this.valTGap.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.valTGap.Format = "0.00";
            this.valTGap.HardMax = 1E+07F;
            this.valTGap.HardMin = -1E+07F;
            this.valTGap.HideDisabledText = false;
            this.valTGap.Image = null;
            this.valTGap.Increment = 1F;
            this.valTGap.Key = null;
            this.valTGap.Location = new System.Drawing.Point(4, 72);
            this.valTGap.Margin = new System.Windows.Forms.Padding(2);
            this.valTGap.Max = 20F;
            this.valTGap.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valTGap.Min = 0F;
            this.valTGap.MinimumSize = new System.Drawing.Size(80, 15);
            this.valTGap.Name = "valTGap";
            this.valTGap.OverrideMax = true;
            this.valTGap.ScaleValue = 0F;
            this.valTGap.ShowDisabledValue = true;
            this.valTGap.Size = new System.Drawing.Size(478, 15);
            this.valTGap.TabIndex = 0;
            this.valTGap.Text = "Gap";
            this.valTGap.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valTGap, null);
            this.valTGap.UnitLabel = "mm";
            this.valTGap.UnitMode = SYTAREX.UI.UnitModes.Absolute;
            this.valTGap.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valTGap.UnitWidth = 40;
            this.valTGap.Value = 0F;
            this.valTGap.ValueCM = 0F;
            this.valTGap.ValueDM = 0F;
            this.valTGap.ValueFT = 0F;
            this.valTGap.ValueIN = 0F;
            this.valTGap.ValueM = 0F;
            this.valTGap.ValueMM = 0F;
            this.valTGap.Changed += new System.EventHandler(this.TriggerUpdate);
            // 
            // valTAngle
            // 
            this.valTAngle.AllowMouseScrollWheel = true;
            this.valTAngle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.valTAngle.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valTAngle.CaptionWidth = 100;
            this.valTAngle.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Raw;
            this.valTAngle.FillVisible = true;
            this.valTAngle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.valTAngle.Format = "0.00";
            this.valTAngle.HardMax = 1E+07F;
            this.valTAngle.HardMin = -1E+07F;
            this.valTAngle.HideDisabledText = false;
            this.valTAngle.Image = null;
            this.valTAngle.Increment = 1F;
            this.valTAngle.Key = null;
            this.valTAngle.Location = new System.Drawing.Point(4, 53);
            this.valTAngle.Margin = new System.Windows.Forms.Padding(2);
            this.valTAngle.Max = 179F;
            this.valTAngle.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valTAngle.Min = 1F;
            this.valTAngle.MinimumSize = new System.Drawing.Size(80, 15);
            this.valTAngle.Name = "valTAngle";
            this.valTAngle.OverrideMax = true;
            this.valTAngle.ScaleValue = 90F;
            this.valTAngle.ShowDisabledValue = true;
            this.valTAngle.Size = new System.Drawing.Size(478, 15);
            this.valTAngle.TabIndex = 0;
            this.valTAngle.Text = "Angle";
            this.valTAngle.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valTAngle, null);
            this.valTAngle.UnitLabel = "°";
            this.valTAngle.UnitMode = SYTAREX.UI.UnitModes.Angular;
            this.valTAngle.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valTAngle.UnitWidth = 40;
            this.valTAngle.Value = 90F;
            this.valTAngle.ValueCM = 9F;
            this.valTAngle.ValueDM = 0.9F;
            this.valTAngle.ValueFT = 0.2952756F;
            this.valTAngle.ValueIN = 3.543309F;
            this.valTAngle.ValueM = 0.09F;
            this.valTAngle.ValueMM = 90F;
            this.valTAngle.Changed += new System.EventHandler(this.TriggerUpdate);
            // 
            // chkBevelLock
            // 
            this.chkBevelLock.BackColor = System.Drawing.Color.Transparent;
            this.chkBevelLock.CaptionPadding = 4;
            this.chkBevelLock.CaptionPosition = SYTAREX.UI.Plastic.DescriptionButton.CaptionPositions.Bottom;
            this.chkBevelLock.Checked = true;
            this.chkBevelLock.Description = "";
            this.chkBevelLock.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.chkBevelLock.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.chkBevelLock.Image = global::ZennoRia.Properties.Resources.LinkV;
            this.chkBevelLock.ImagePosition = SYTAREX.UI.Plastic.DescriptionButton.ImagePositions.Center;
            this.chkBevelLock.Location = new System.Drawing.Point(13, 49);
            this.chkBevelLock.Margin = new System.Windows.Forms.Padding(0);
            this.chkBevelLock.MinimumSize = new System.Drawing.Size(16, 16);
            this.chkBevelLock.Name = "chkBevelLock";
            this.chkBevelLock.ShowBackground = false;
            this.chkBevelLock.Size = new System.Drawing.Size(16, 16);
            this.chkBevelLock.TabIndex = 2;
            this.toolTipProvider.SetToolTipImage(this.chkBevelLock, null);
            this.chkBevelLock.Click += new System.EventHandler(this.chkBevelLock_Click);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::ZennoRia.Properties.Resources.PieceTBevelRight;
            this.pictureBox2.Location = new System.Drawing.Point(5, 81);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(32, 32);
            this.pictureBox2.TabIndex = 1;
            this.pictureBox2.TabStop = false;
            this.toolTipProvider.SetToolTipImage(this.pictureBox2, null);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::ZennoRia.Properties.Resources.PieceTBevelLeft;
            this.pictureBox1.Location = new System.Drawing.Point(5, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            this.toolTipProvider.SetToolTipImage(this.pictureBox1, null);
            // 
            // valTBevelRightCap
            // 
            this.valTBevelRightCap.AllowMouseScrollWheel = true;
            this.valTBevelRightCap.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.valTBevelRightCap.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valTBevelRightCap.CaptionWidth = 50;
            this.valTBevelRightCap.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Raw;
            this.valTBevelRightCap.FillVisible = true;
            this.valTBevelRightCap.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.valTBevelRightCap.Format = "0.00";
            this.valTBevelRightCap.HardMax = 1E+07F;
            this.valTBevelRightCap.HardMin = -1E+07F;
            this.valTBevelRightCap.HideDisabledText = false;
            this.valTBevelRightCap.Image = null;
            this.valTBevelRightCap.Increment = 1F;
            this.valTBevelRightCap.Key = null;
            this.valTBevelRightCap.Location = new System.Drawing.Point(60, 146);
            this.valTBevelRightCap.Margin = new System.Windows.Forms.Padding(2);
            this.valTBevelRightCap.Max = 25F;
            this.valTBevelRightCap.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valTBevelRightCap.Min = -25F;
            this.valTBevelRightCap.MinimumSize = new System.Drawing.Size(80, 15);
            this.valTBevelRightCap.Name = "valTBevelRightCap";
            this.valTBevelRightCap.OverrideMax = true;
            this.valTBevelRightCap.ScaleValue = 0F;
            this.valTBevelRightCap.ShowDisabledValue = true;
            this.valTBevelRightCap.Size = new System.Drawing.Size(422, 15);
            this.valTBevelRightCap.TabIndex = 0;
            this.valTBevelRightCap.Text = "Cap";
            this.valTBevelRightCap.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valTBevelRightCap, null);
            this.valTBevelRightCap.UnitLabel = "mm";
            this.valTBevelRightCap.UnitMode = SYTAREX.UI.UnitModes.Absolute;
            this.valTBevelRightCap.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valTBevelRightCap.UnitWidth = 40;
            this.valTBevelRightCap.Value = 0F;
            this.valTBevelRightCap.ValueCM = 0F;
            this.valTBevelRightCap.ValueDM = 0F;
            this.valTBevelRightCap.ValueFT = 0F;
            this.valTBevelRightCap.ValueIN = 0F;
            this.valTBevelRightCap.ValueM = 0F;
            this.valTBevelRightCap.ValueMM = 0F;
            this.valTBevelRightCap.Changed += new System.EventHandler(this.valTBevelRightCap_Changed);
            // 
            // valTBevelLeftCap
            // 
            this.valTBevelLeftCap.AllowMouseScrollWheel = true;
            this.valTBevelLeftCap.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.valTBevelLeftCap.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valTBevelLeftCap.CaptionWidth = 50;
            this.valTBevelLeftCap.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Raw;
            this.valTBevelLeftCap.FillVisible = true;
            this.valTBevelLeftCap.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.valTBevelLeftCap.Format = "0.00";
            this.valTBevelLeftCap.HardMax = 1E+07F;
            this.valTBevelLeftCap.HardMin = -1E+07F;
            this.valTBevelLeftCap.HideDisabledText = false;
            this.valTBevelLeftCap.Image = null;
            this.valTBevelLeftCap.Increment = 1F;
            this.valTBevelLeftCap.Key = null;
            this.valTBevelLeftCap.Location = new System.Drawing.Point(60, 72);
            this.valTBevelLeftCap.Margin = new System.Windows.Forms.Padding(2);
            this.valTBevelLeftCap.Max = 25F;
            this.valTBevelLeftCap.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valTBevelLeftCap.Min = -25F;
            this.valTBevelLeftCap.MinimumSize = new System.Drawing.Size(80, 15);
            this.valTBevelLeftCap.Name = "valTBevelLeftCap";
            this.valTBevelLeftCap.OverrideMax = true;
            this.valTBevelLeftCap.ScaleValue = 0F;
            this.valTBevelLeftCap.ShowDisabledValue = true;
            this.valTBevelLeftCap.Size = new System.Drawing.Size(422, 15);
            this.valTBevelLeftCap.TabIndex = 0;
            this.valTBevelLeftCap.Text = "Cap";
            this.valTBevelLeftCap.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valTBevelLeftCap, null);
            this.valTBevelLeftCap.UnitLabel = "mm";
            this.valTBevelLeftCap.UnitMode = SYTAREX.UI.UnitModes.Absolute;
            this.valTBevelLeftCap.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valTBevelLeftCap.UnitWidth = 40;
            this.valTBevelLeftCap.Value = 0F;
            this.valTBevelLeftCap.ValueCM = 0F;
            this.valTBevelLeftCap.ValueDM = 0F;
            this.valTBevelLeftCap.ValueFT = 0F;
            this.valTBevelLeftCap.ValueIN = 0F;
            this.valTBevelLeftCap.ValueM = 0F;
            this.valTBevelLeftCap.ValueMM = 0F;
            this.valTBevelLeftCap.Changed += new System.EventHandler(this.valTBevelLeftCap_Changed);
            // 
            // valTBevelLeftHeight
            // 
            this.valTBevelLeftHeight.AllowMouseScrollWheel = true;
            this.valTBevelLeftHeight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.valTBevelLeftHeight.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valTBevelLeftHeight.CaptionWidth = 50;
            this.valTBevelLeftHeight.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Raw;
            this.valTBevelLeftHeight.FillVisible = true;
            this.valTBevelLeftHeight.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.valTBevelLeftHeight.Format = "0.00";
            this.valTBevelLeftHeight.HardMax = 1E+07F;
            this.valTBevelLeftHeight.HardMin = -1E+07F;
            this.valTBevelLeftHeight.HideDisabledText = false;
            this.valTBevelLeftHeight.Image = null;
            this.valTBevelLeftHeight.Increment = 1F;
            this.valTBevelLeftHeight.Key = null;
            this.valTBevelLeftHeight.Location = new System.Drawing.Point(60, 34);
            this.valTBevelLeftHeight.Margin = new System.Windows.Forms.Padding(2);
            this.valTBevelLeftHeight.Max = 20F;
            this.valTBevelLeftHeight.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valTBevelLeftHeight.Min = 0F;
            this.valTBevelLeftHeight.MinimumSize = new System.Drawing.Size(80, 15);
            this.valTBevelLeftHeight.Name = "valTBevelLeftHeight";
            this.valTBevelLeftHeight.OverrideMax = true;
            this.valTBevelLeftHeight.ScaleValue = 10F;
            this.valTBevelLeftHeight.ShowDisabledValue = true;
            this.valTBevelLeftHeight.Size = new System.Drawing.Size(422, 15);
            this.valTBevelLeftHeight.TabIndex = 0;
            this.valTBevelLeftHeight.Text = "Height";
            this.valTBevelLeftHeight.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valTBevelLeftHeight, null);
            this.valTBevelLeftHeight.UnitLabel = "mm";
            this.valTBevelLeftHeight.UnitMode = SYTAREX.UI.UnitModes.Absolute;
            this.valTBevelLeftHeight.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valTBevelLeftHeight.UnitWidth = 40;
            this.valTBevelLeftHeight.Value = 10F;
            this.valTBevelLeftHeight.ValueCM = 1F;
            this.valTBevelLeftHeight.ValueDM = 0.1F;
            this.valTBevelLeftHeight.ValueFT = 0.0328084F;
            this.valTBevelLeftHeight.ValueIN = 0.393701F;
            this.valTBevelLeftHeight.ValueM = 0.01F;
            this.valTBevelLeftHeight.ValueMM = 10F;
            this.valTBevelLeftHeight.Changed += new System.EventHandler(this.valTBevelLeftHeight_Changed);
            // 
            // valTBevelRightHeight
            // 
            this.valTBevelRightHeight.AllowMouseScrollWheel = true;
            this.valTBevelRightHeight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.valTBevelRightHeight.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valTBevelRightHeight.CaptionWidth = 50;
            this.valTBevelRightHeight.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Raw;
            this.valTBevelRightHeight.FillVisible = true;
            this.valTBevelRightHeight.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.valTBevelRightHeight.Format = "0.00";
            this.valTBevelRightHeight.HardMax = 1E+07F;
            this.valTBevelRightHeight.HardMin = -1E+07F;
            this.valTBevelRightHeight.HideDisabledText = false;
            this.valTBevelRightHeight.Image = null;
            this.valTBevelRightHeight.Increment = 1F;
            this.valTBevelRightHeight.Key = null;
            this.valTBevelRightHeight.Location = new System.Drawing.Point(60, 108);
            this.valTBevelRightHeight.Margin = new System.Windows.Forms.Padding(2);
            this.valTBevelRightHeight.Max = 20F;
            this.valTBevelRightHeight.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valTBevelRightHeight.Min = 0F;
            this.valTBevelRightHeight.MinimumSize = new System.Drawing.Size(80, 15);
            this.valTBevelRightHeight.Name = "valTBevelRightHeight";
            this.valTBevelRightHeight.OverrideMax = true;
            this.valTBevelRightHeight.ScaleValue = 10F;
            this.valTBevelRightHeight.ShowDisabledValue = true;
            this.valTBevelRightHeight.Size = new System.Drawing.Size(422, 15);
            this.valTBevelRightHeight.TabIndex = 0;
            this.valTBevelRightHeight.Text = "Height";
            this.valTBevelRightHeight.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valTBevelRightHeight, null);
            this.valTBevelRightHeight.UnitLabel = "mm";
            this.valTBevelRightHeight.UnitMode = SYTAREX.UI.UnitModes.Absolute;
            this.valTBevelRightHeight.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valTBevelRightHeight.UnitWidth = 40;
            this.valTBevelRightHeight.Value = 10F;
            this.valTBevelRightHeight.ValueCM = 1F;
            this.valTBevelRightHeight.ValueDM = 0.1F;
            this.valTBevelRightHeight.ValueFT = 0.0328084F;
            this.valTBevelRightHeight.ValueIN = 0.393701F;
            this.valTBevelRightHeight.ValueM = 0.01F;
            this.valTBevelRightHeight.ValueMM = 10F;
            this.valTBevelRightHeight.Changed += new System.EventHandler(this.valTBevelRightHeight_Changed);
            // 
            // valTBevelRightAngle
            // 
            this.valTBevelRightAngle.AllowMouseScrollWheel = true;
            this.valTBevelRightAngle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.valTBevelRightAngle.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valTBevelRightAngle.CaptionWidth = 50;
            this.valTBevelRightAngle.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Raw;
            this.valTBevelRightAngle.FillVisible = true;
            this.valTBevelRightAngle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.valTBevelRightAngle.Format = "0.00";
            this.valTBevelRightAngle.HardMax = 1E+07F;
            this.valTBevelRightAngle.HardMin = -1E+07F;
            this.valTBevelRightAngle.HideDisabledText = false;
            this.valTBevelRightAngle.Image = null;
            this.valTBevelRightAngle.Increment = 1F;
            this.valTBevelRightAngle.Key = null;
            this.valTBevelRightAngle.Location = new System.Drawing.Point(60, 127);
            this.valTBevelRightAngle.Margin = new System.Windows.Forms.Padding(2);
            this.valTBevelRightAngle.Max = 180F;
            this.valTBevelRightAngle.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valTBevelRightAngle.Min = 0F;
            this.valTBevelRightAngle.MinimumSize = new System.Drawing.Size(80, 15);
            this.valTBevelRightAngle.Name = "valTBevelRightAngle";
            this.valTBevelRightAngle.OverrideMax = true;
            this.valTBevelRightAngle.ScaleValue = 90F;
            this.valTBevelRightAngle.ShowDisabledValue = true;
            this.valTBevelRightAngle.Size = new System.Drawing.Size(422, 15);
            this.valTBevelRightAngle.TabIndex = 0;
            this.valTBevelRightAngle.Text = "Angle";
            this.valTBevelRightAngle.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valTBevelRightAngle, null);
            this.valTBevelRightAngle.UnitLabel = "°";
            this.valTBevelRightAngle.UnitMode = SYTAREX.UI.UnitModes.Angular;
            this.valTBevelRightAngle.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valTBevelRightAngle.UnitWidth = 40;
            this.valTBevelRightAngle.Value = 90F;
            this.valTBevelRightAngle.ValueCM = 9F;
            this.valTBevelRightAngle.ValueDM = 0.9F;
            this.valTBevelRightAngle.ValueFT = 0.2952756F;
            this.valTBevelRightAngle.ValueIN = 3.543309F;
            this.valTBevelRightAngle.ValueM = 0.09F;
            this.valTBevelRightAngle.ValueMM = 90F;
            this.valTBevelRightAngle.Changed += new System.EventHandler(this.valTBevelRightAngle_Changed);
            // 
            // valTBevelLeftAngle
            // 
            this.valTBevelLeftAngle.AllowMouseScrollWheel = true;
            this.valTBevelLeftAngle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.valTBevelLeftAngle.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valTBevelLeftAngle.CaptionWidth = 50;
            this.valTBevelLeftAngle.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Raw;
            this.valTBevelLeftAngle.FillVisible = true;
            this.valTBevelLeftAngle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.valTBevelLeftAngle.Format = "0.00";
            this.valTBevelLeftAngle.HardMax = 1E+07F;
            this.valTBevelLeftAngle.HardMin = -1E+07F;
            this.valTBevelLeftAngle.HideDisabledText = false;
            this.valTBevelLeftAngle.Image = null;
            this.valTBevelLeftAngle.Increment = 1F;
            this.valTBevelLeftAngle.Key = null;
            this.valTBevelLeftAngle.Location = new System.Drawing.Point(60, 53);
            this.valTBevelLeftAngle.Margin = new System.Windows.Forms.Padding(2);
            this.valTBevelLeftAngle.Max = 180F;
            this.valTBevelLeftAngle.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valTBevelLeftAngle.Min = 0F;
            this.valTBevelLeftAngle.MinimumSize = new System.Drawing.Size(80, 15);
            this.valTBevelLeftAngle.Name = "valTBevelLeftAngle";
            this.valTBevelLeftAngle.OverrideMax = true;
            this.valTBevelLeftAngle.ScaleValue = 90F;
            this.valTBevelLeftAngle.ShowDisabledValue = true;
            this.valTBevelLeftAngle.Size = new System.Drawing.Size(422, 15);
            this.valTBevelLeftAngle.TabIndex = 0;
            this.valTBevelLeftAngle.Text = "Angle";
            this.valTBevelLeftAngle.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valTBevelLeftAngle, null);
            this.valTBevelLeftAngle.UnitLabel = "°";
            this.valTBevelLeftAngle.UnitMode = SYTAREX.UI.UnitModes.Angular;
            this.valTBevelLeftAngle.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valTBevelLeftAngle.UnitWidth = 40;
            this.valTBevelLeftAngle.Value = 90F;
            this.valTBevelLeftAngle.ValueCM = 9F;
            this.valTBevelLeftAngle.ValueDM = 0.9F;
            this.valTBevelLeftAngle.ValueFT = 0.2952756F;
            this.valTBevelLeftAngle.ValueIN = 3.543309F;
            this.valTBevelLeftAngle.ValueM = 0.09F;
            this.valTBevelLeftAngle.ValueMM = 90F;
            this.valTBevelLeftAngle.Changed += new System.EventHandler(this.valTBevelLeftAngle_Changed);
            // 
            // valVelocityLongClad
            // 
            this.valVelocityLongClad.AllowMouseScrollWheel = true;
            this.valVelocityLongClad.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.valVelocityLongClad.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valVelocityLongClad.CaptionWidth = 100;
            this.valVelocityLongClad.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Raw;
            this.valVelocityLongClad.FillVisible = true;
            this.valVelocityLongClad.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.valVelocityLongClad.Format = "0.000";
            this.valVelocityLongClad.HardMax = 1E+07F;
            this.valVelocityLongClad.HardMin = 0F;
            this.valVelocityLongClad.HideDisabledText = false;
            this.valVelocityLongClad.Image = null;
            this.valVelocityLongClad.Increment = 0.1F;
            this.valVelocityLongClad.Key = null;
            this.valVelocityLongClad.Location = new System.Drawing.Point(4, 97);
            this.valVelocityLongClad.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valVelocityLongClad.Max = 15F;
            this.valVelocityLongClad.MaximumSize = new System.Drawing.Size(1000, 15);
            this.valVelocityLongClad.Min = 0F;
            this.valVelocityLongClad.MinimumSize = new System.Drawing.Size(30, 15);
            this.valVelocityLongClad.Name = "valVelocityLongClad";
            this.valVelocityLongClad.OverrideMax = false;
            this.valVelocityLongClad.ScaleValue = 3.2F;
            this.valVelocityLongClad.ShowDisabledValue = true;
            this.valVelocityLongClad.Size = new System.Drawing.Size(478, 15);
            this.valVelocityLongClad.TabIndex = 119;
            this.valVelocityLongClad.Text = "$1272 Compression";
            this.valVelocityLongClad.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valVelocityLongClad, null);
            this.valVelocityLongClad.UnitLabel = "mm/µs";
            this.valVelocityLongClad.UnitMode = SYTAREX.UI.UnitModes.Metric;
            this.valVelocityLongClad.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valVelocityLongClad.UnitWidth = 40;
            this.valVelocityLongClad.Value = 3.2F;
            this.valVelocityLongClad.ValueCM = 0.32F;
            this.valVelocityLongClad.ValueDM = 0.032F;
            this.valVelocityLongClad.ValueFT = 0.01049869F;
            this.valVelocityLongClad.ValueIN = 0.1259843F;
            this.valVelocityLongClad.ValueM = 0.0032F;
            this.valVelocityLongClad.ValueMM = 3.2F;
            this.valVelocityLongClad.Changed += new System.EventHandler(this.TriggerUpdate);
            // 
            // valVelocityShearClad
            // 
            this.valVelocityShearClad.AllowMouseScrollWheel = true;
            this.valVelocityShearClad.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.valVelocityShearClad.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valVelocityShearClad.CaptionWidth = 100;
            this.valVelocityShearClad.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Raw;
            this.valVelocityShearClad.FillVisible = true;
            this.valVelocityShearClad.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.valVelocityShearClad.Format = "0.000";
            this.valVelocityShearClad.HardMax = 1E+07F;
            this.valVelocityShearClad.HardMin = 0F;
            this.valVelocityShearClad.HideDisabledText = false;
            this.valVelocityShearClad.Image = null;
            this.valVelocityShearClad.Increment = 0.1F;
            this.valVelocityShearClad.Key = null;
            this.valVelocityShearClad.Location = new System.Drawing.Point(4, 78);
            this.valVelocityShearClad.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valVelocityShearClad.Max = 15F;
            this.valVelocityShearClad.MaximumSize = new System.Drawing.Size(1000, 15);
            this.valVelocityShearClad.Min = 0F;
            this.valVelocityShearClad.MinimumSize = new System.Drawing.Size(30, 15);
            this.valVelocityShearClad.Name = "valVelocityShearClad";
            this.valVelocityShearClad.OverrideMax = false;
            this.valVelocityShearClad.ScaleValue = 3.2F;
            this.valVelocityShearClad.ShowDisabledValue = true;
            this.valVelocityShearClad.Size = new System.Drawing.Size(478, 15);
            this.valVelocityShearClad.TabIndex = 120;
            this.valVelocityShearClad.Text = "$1273 Shear";
            this.valVelocityShearClad.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valVelocityShearClad, null);
            this.valVelocityShearClad.UnitLabel = "mm/µs";
            this.valVelocityShearClad.UnitMode = SYTAREX.UI.UnitModes.Metric;
            this.valVelocityShearClad.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valVelocityShearClad.UnitWidth = 40;
            this.valVelocityShearClad.Value = 3.2F;
            this.valVelocityShearClad.ValueCM = 0.32F;
            this.valVelocityShearClad.ValueDM = 0.032F;
            this.valVelocityShearClad.ValueFT = 0.01049869F;
            this.valVelocityShearClad.ValueIN = 0.1259843F;
            this.valVelocityShearClad.ValueM = 0.0032F;
            this.valVelocityShearClad.ValueMM = 3.2F;
            this.valVelocityShearClad.Changed += new System.EventHandler(this.TriggerUpdate);
            // 
            // valThicknessClad
            // 
            this.valThicknessClad.AllowMouseScrollWheel = true;
            this.valThicknessClad.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.valThicknessClad.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valThicknessClad.CaptionWidth = 100;
            this.valThicknessClad.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Raw;
            this.valThicknessClad.FillVisible = true;
            this.valThicknessClad.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.valThicknessClad.Format = "0.00";
            this.valThicknessClad.HardMax = 1E+07F;
            this.valThicknessClad.HardMin = 0F;
            this.valThicknessClad.HideDisabledText = false;
            this.valThicknessClad.Image = null;
            this.valThicknessClad.Increment = 1F;
            this.valThicknessClad.Key = null;
            this.valThicknessClad.Location = new System.Drawing.Point(4, 59);
            this.valThicknessClad.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valThicknessClad.Max = 30F;
            this.valThicknessClad.MaximumSize = new System.Drawing.Size(5000, 15);
            this.valThicknessClad.Min = 0F;
            this.valThicknessClad.MinimumSize = new System.Drawing.Size(30, 15);
            this.valThicknessClad.Name = "valThicknessClad";
            this.valThicknessClad.OverrideMax = true;
            this.valThicknessClad.ScaleValue = 10F;
            this.valThicknessClad.ShowDisabledValue = true;
            this.valThicknessClad.Size = new System.Drawing.Size(478, 15);
            this.valThicknessClad.TabIndex = 114;
            this.valThicknessClad.Text = "$1086 Thickness";
            this.valThicknessClad.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valThicknessClad, global::ZennoRia.Properties.Resources.TipPieceGradientWidth);
            this.valThicknessClad.UnitLabel = "mm";
            this.valThicknessClad.UnitMode = SYTAREX.UI.UnitModes.Absolute;
            this.valThicknessClad.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valThicknessClad.UnitWidth = 40;
            this.valThicknessClad.Value = 10F;
            this.valThicknessClad.ValueCM = 1F;
            this.valThicknessClad.ValueDM = 0.1F;
            this.valThicknessClad.ValueFT = 0.0328084F;
            this.valThicknessClad.ValueIN = 0.393701F;
            this.valThicknessClad.ValueM = 0.01F;
            this.valThicknessClad.ValueMM = 10F;
            this.valThicknessClad.Changed += new System.EventHandler(this.TriggerUpdate);
            // 
            // grpAxial
            // 
            this.grpAxial.AllowCaptionEdit = false;
            this.grpAxial.Checked = false;
            this.grpAxial.Collapsed = false;
            this.grpAxial.Controls.Add(this.valAxialThickness);
            this.grpAxial.Controls.Add(this.valAxialID);
            this.grpAxial.Controls.Add(this.valAxialOD);
            this.grpAxial.Controls.Add(this.valAxialSweep);
            this.grpAxial.Controls.Add(this.valAxialLength);
            this.grpAxial.Controls.Add(this.valAxialIndexOffset);
            this.grpAxial.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpAxial.ExpandOnCheck = false;
            this.grpAxial.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.grpAxial.Image = global::ZennoRia.Properties.Resources.PieceAxial;
            this.grpAxial.Location = new System.Drawing.Point(0, 210);
            this.grpAxial.Name = "grpAxial";
            this.grpAxial.Padding = new System.Windows.Forms.Padding(4);
            this.grpAxial.ShowCheckbox = false;
            this.grpAxial.ShowCollapse = false;
            this.grpAxial.ShowToolbar = true;
            this.grpAxial.Size = new System.Drawing.Size(486, 148);
            this.grpAxial.TabIndex = 125;
            this.grpAxial.Text = "$1296 Axial";
            this.toolTipProvider.SetToolTipImage(this.grpAxial, null);
            // 
            // grpPlate
            // 
            this.grpPlate.AllowCaptionEdit = false;
            this.grpPlate.Checked = false;
            this.grpPlate.Collapsed = false;
            this.grpPlate.Controls.Add(this.valPlateThickness);
            this.grpPlate.Controls.Add(this.valPlateLength);
            this.grpPlate.Controls.Add(this.valPlateWidth);
            this.grpPlate.Controls.Add(this.valPlateIndexOffset);
            this.grpPlate.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpPlate.ExpandOnCheck = false;
            this.grpPlate.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.grpPlate.Image = global::ZennoRia.Properties.Resources.PieceSimple;
            this.grpPlate.Location = new System.Drawing.Point(0, 358);
            this.grpPlate.Name = "grpPlate";
            this.grpPlate.Padding = new System.Windows.Forms.Padding(4);
            this.grpPlate.ShowCheckbox = false;
            this.grpPlate.ShowCollapse = false;
            this.grpPlate.ShowToolbar = true;
            this.grpPlate.Size = new System.Drawing.Size(486, 110);
            this.grpPlate.TabIndex = 126;
            this.grpPlate.Text = "$1287 Plate";
            this.toolTipProvider.SetToolTipImage(this.grpPlate, null);
            // 
            // grpCirc
            // 
            this.grpCirc.AllowCaptionEdit = false;
            this.grpCirc.Checked = false;
            this.grpCirc.Collapsed = false;
            this.grpCirc.Controls.Add(this.valCircThickness);
            this.grpCirc.Controls.Add(this.valCircID);
            this.grpCirc.Controls.Add(this.valCircOD);
            this.grpCirc.Controls.Add(this.valCircWidth);
            this.grpCirc.Controls.Add(this.valCircIndexOffset);
            this.grpCirc.Controls.Add(this.valCircSweep);
            this.grpCirc.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpCirc.ExpandOnCheck = false;
            this.grpCirc.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.grpCirc.Image = global::ZennoRia.Properties.Resources.PieceCircumferential;
            this.grpCirc.Location = new System.Drawing.Point(0, 468);
            this.grpCirc.Name = "grpCirc";
            this.grpCirc.Padding = new System.Windows.Forms.Padding(4);
            this.grpCirc.ShowCheckbox = false;
            this.grpCirc.ShowCollapse = false;
            this.grpCirc.ShowToolbar = true;
            this.grpCirc.Size = new System.Drawing.Size(486, 148);
            this.grpCirc.TabIndex = 127;
            this.grpCirc.Text = "$1762 Circumferential";
            this.toolTipProvider.SetToolTipImage(this.grpCirc, null);
            // 
            // groupBacker
            // 
            this.groupBacker.AllowCaptionEdit = false;
            this.groupBacker.Checked = false;
            this.groupBacker.Collapsed = false;
            this.groupBacker.Controls.Add(this.valBackerWidth);
            this.groupBacker.Controls.Add(this.valBackerThickness);
            this.groupBacker.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBacker.ExpandOnCheck = true;
            this.groupBacker.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.groupBacker.Image = global::ZennoRia.Properties.Resources.PieceBacker;
            this.groupBacker.Location = new System.Drawing.Point(0, 616);
            this.groupBacker.Name = "groupBacker";
            this.groupBacker.Padding = new System.Windows.Forms.Padding(4);
            this.groupBacker.ShowCheckbox = true;
            this.groupBacker.ShowCollapse = false;
            this.groupBacker.ShowToolbar = true;
            this.groupBacker.Size = new System.Drawing.Size(486, 73);
            this.groupBacker.TabIndex = 128;
            this.groupBacker.Text = "$2121 Backing Bar";
            this.toolTipProvider.SetToolTipImage(this.groupBacker, null);
            this.groupBacker.StateChanged += new SimpleEventHandler(this.ExpandedStateChanged);
            this.groupBacker.CheckChanged += new SimpleEventHandler(this.groupBacker_CheckChanged);
            // 
            // txtMaterialNameClad
            // 
            this.txtMaterialNameClad.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.txtMaterialNameClad.CaptionWidth = 100;
            this.txtMaterialNameClad.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txtMaterialNameClad.Image = null;
            this.txtMaterialNameClad.Location = new System.Drawing.Point(4, 34);
            this.txtMaterialNameClad.MaximumSize = new System.Drawing.Size(99100, 21);
            this.txtMaterialNameClad.MinimumSize = new System.Drawing.Size(100, 21);
            this.txtMaterialNameClad.Name = "txtMaterialNameClad";
            this.txtMaterialNameClad.Padding = new System.Windows.Forms.Padding(100, 0, 45, 0);
            this.txtMaterialNameClad.ShowUnits = true;
            this.txtMaterialNameClad.Size = new System.Drawing.Size(478, 21);
            this.txtMaterialNameClad.TabIndex = 122;
            this.txtMaterialNameClad.Text = "$1534 Name";
            this.txtMaterialNameClad.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTipProvider.SetToolTipImage(this.txtMaterialNameClad, null);
            this.txtMaterialNameClad.UnitWidth = 45;
            this.txtMaterialNameClad.Value = "";
            this.txtMaterialNameClad.ValueTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // grpClad
            // 
            this.grpClad.AllowCaptionEdit = false;
            this.grpClad.Checked = false;
            this.grpClad.Collapsed = false;
            this.grpClad.Controls.Add(this.txtMaterialNameClad);
            this.grpClad.Controls.Add(this.valThicknessClad);
            this.grpClad.Controls.Add(this.valVelocityShearClad);
            this.grpClad.Controls.Add(this.valVelocityLongClad);
            this.grpClad.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpClad.ExpandOnCheck = true;
            this.grpClad.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.grpClad.Image = global::ZennoRia.Properties.Resources.PieceClad;
            this.grpClad.Location = new System.Drawing.Point(0, 689);
            this.grpClad.Name = "grpClad";
            this.grpClad.Padding = new System.Windows.Forms.Padding(4);
            this.grpClad.ShowCheckbox = true;
            this.grpClad.ShowCollapse = false;
            this.grpClad.ShowToolbar = true;
            this.grpClad.Size = new System.Drawing.Size(486, 115);
            this.grpClad.TabIndex = 129;
            this.grpClad.Text = "$2273 Clad";
            this.toolTipProvider.SetToolTipImage(this.grpClad, null);
            this.grpClad.StateChanged += new SimpleEventHandler(this.ExpandedStateChanged);
            this.grpClad.CheckChanged += new SimpleEventHandler(this.grpClad_CheckChanged);
            // 
            // grpVelocity
            // 
            this.grpVelocity.AllowCaptionEdit = false;
            this.grpVelocity.Checked = false;
            this.grpVelocity.Collapsed = false;
            this.grpVelocity.Controls.Add(this.txtMaterialName);
            this.grpVelocity.Controls.Add(this.valVelocityLong);
            this.grpVelocity.Controls.Add(this.valVelocityShear);
            this.grpVelocity.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpVelocity.ExpandOnCheck = false;
            this.grpVelocity.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.grpVelocity.Image = null;
            this.grpVelocity.Location = new System.Drawing.Point(0, 110);
            this.grpVelocity.Name = "grpVelocity";
            this.grpVelocity.Padding = new System.Windows.Forms.Padding(4);
            this.grpVelocity.ShowCheckbox = false;
            this.grpVelocity.ShowCollapse = false;
            this.grpVelocity.ShowToolbar = true;
            this.grpVelocity.Size = new System.Drawing.Size(486, 100);
            this.grpVelocity.TabIndex = 130;
            this.grpVelocity.Text = "$1230 Material";
            this.toolTipProvider.SetToolTipImage(this.grpVelocity, null);
            // 
            // txtMaterialName
            // 
            this.txtMaterialName.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.txtMaterialName.CaptionWidth = 100;
            this.txtMaterialName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txtMaterialName.Image = null;
            this.txtMaterialName.Location = new System.Drawing.Point(4, 34);
            this.txtMaterialName.MaximumSize = new System.Drawing.Size(99100, 21);
            this.txtMaterialName.MinimumSize = new System.Drawing.Size(100, 21);
            this.txtMaterialName.Name = "txtMaterialName";
            this.txtMaterialName.Padding = new System.Windows.Forms.Padding(100, 0, 45, 0);
            this.txtMaterialName.ShowUnits = true;
            this.txtMaterialName.Size = new System.Drawing.Size(478, 21);
            this.txtMaterialName.TabIndex = 104;
            this.txtMaterialName.Text = "$1534 Name";
            this.txtMaterialName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTipProvider.SetToolTipImage(this.txtMaterialName, null);
            this.txtMaterialName.UnitWidth = 45;
            this.txtMaterialName.Value = "";
            this.txtMaterialName.ValueTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // grpThickness
            // 
            this.grpThickness.AllowCaptionEdit = false;
            this.grpThickness.Checked = false;
            this.grpThickness.Collapsed = false;
            this.grpThickness.Controls.Add(this.panelSlope);
            this.grpThickness.Controls.Add(this.valSlopeOffset);
            this.grpThickness.Controls.Add(this.valSlopeWidth);
            this.grpThickness.Controls.Add(this.valSlopeHeight);
            this.grpThickness.Controls.Add(this.valSlopeAngle);
            this.grpThickness.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpThickness.ExpandOnCheck = true;
            this.grpThickness.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.grpThickness.Image = global::ZennoRia.Properties.Resources.PieceTopLeft;
            this.grpThickness.Location = new System.Drawing.Point(0, 804);
            this.grpThickness.Name = "grpThickness";
            this.grpThickness.Padding = new System.Windows.Forms.Padding(100, 4, 4, 4);
            this.grpThickness.ShowCheckbox = true;
            this.grpThickness.ShowCollapse = false;
            this.grpThickness.ShowToolbar = true;
            this.grpThickness.Size = new System.Drawing.Size(486, 110);
            this.grpThickness.TabIndex = 131;
            this.grpThickness.Text = "$1645 Slopes";
            this.toolTipProvider.SetToolTipImage(this.grpThickness, null);
            this.grpThickness.StateChanged += new SimpleEventHandler(this.ExpandedStateChanged);
            this.grpThickness.CheckChanged += new SimpleEventHandler(this.grpThickness_CheckChanged);
            this.grpThickness.SetAutoLayout(this.panelSlope, false);
            // 
            // panelSlope
            // 
            this.panelSlope.BackColor = System.Drawing.Color.Transparent;
            this.panelSlope.Controls.Add(this.cmdSlopeEditTopLeft);
            this.panelSlope.Controls.Add(this.cmdSlopeEditBottomRight);
            this.panelSlope.Controls.Add(this.cmdSlopeEditTopRight);
            this.panelSlope.Controls.Add(this.cmdSlopeEditBottomLeft);
            this.panelSlope.Controls.Add(this.cmdLinkSlopeRight);
            this.panelSlope.Controls.Add(this.cmdLinkSlopeLeft);
            this.panelSlope.Controls.Add(this.cmdLinkSlopeTop);
            this.panelSlope.Controls.Add(this.cmdLinkSlopeBottom);
            this.panelSlope.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelSlope.Location = new System.Drawing.Point(0, 34);
            this.panelSlope.Name = "panelSlope";
            this.panelSlope.Size = new System.Drawing.Size(100, 100);
            this.panelSlope.TabIndex = 118;
            this.toolTipProvider.SetToolTipImage(this.panelSlope, null);
            // 
            // panelBevel
            // 
            this.grpTBevel.SetAutoLayout(this.panelBevel, false);
            this.panelBevel.BackColor = System.Drawing.Color.Transparent;
            this.panelBevel.Controls.Add(this.chkBevelLock);
            this.panelBevel.Controls.Add(this.pictureBox1);
            this.panelBevel.Controls.Add(this.pictureBox2);
            this.panelBevel.Location = new System.Drawing.Point(5, 34);
            this.panelBevel.Name = "panelBevel";
            this.panelBevel.Size = new System.Drawing.Size(54, 114);
            this.panelBevel.TabIndex = 118;
            this.toolTipProvider.SetToolTipImage(this.panelBevel, null);
            // 
            // grpTBevel
            // 
            this.grpTBevel.AllowCaptionEdit = false;
            this.grpTBevel.Checked = false;
            this.grpTBevel.Collapsed = false;
            this.grpTBevel.Controls.Add(this.valTBevelLeftHeight);
            this.grpTBevel.Controls.Add(this.valTBevelLeftAngle);
            this.grpTBevel.Controls.Add(this.valTBevelLeftCap);
            this.grpTBevel.Controls.Add(this.label1);
            this.grpTBevel.Controls.Add(this.panelBevel);
            this.grpTBevel.Controls.Add(this.valTBevelRightHeight);
            this.grpTBevel.Controls.Add(this.valTBevelRightAngle);
            this.grpTBevel.Controls.Add(this.valTBevelRightCap);
            this.grpTBevel.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpTBevel.ExpandOnCheck = true;
            this.grpTBevel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.grpTBevel.Image = global::ZennoRia.Properties.Resources.PieceTPlateBevel;
            this.grpTBevel.Location = new System.Drawing.Point(0, 914);
            this.grpTBevel.Name = "grpTBevel";
            this.grpTBevel.Padding = new System.Windows.Forms.Padding(60, 4, 4, 4);
            this.grpTBevel.ShowCheckbox = false;
            this.grpTBevel.ShowCollapse = false;
            this.grpTBevel.ShowToolbar = true;
            this.grpTBevel.Size = new System.Drawing.Size(486, 165);
            this.grpTBevel.TabIndex = 132;
            this.grpTBevel.Text = "Bevel";
            this.toolTipProvider.SetToolTipImage(this.grpTBevel, null);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(60, 91);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(13, 13);
            this.label1.TabIndex = 119;
            this.label1.Text = "  ";
            this.toolTipProvider.SetToolTipImage(this.label1, null);
            // 
            // grpTPlate
            // 
            this.grpTPlate.AllowCaptionEdit = false;
            this.grpTPlate.Checked = false;
            this.grpTPlate.Collapsed = false;
            this.grpTPlate.Controls.Add(this.valTThickness);
            this.grpTPlate.Controls.Add(this.valTAngle);
            this.grpTPlate.Controls.Add(this.valTGap);
            this.grpTPlate.Controls.Add(this.valTHeight);
            this.grpTPlate.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpTPlate.ExpandOnCheck = false;
            this.grpTPlate.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.grpTPlate.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.grpTPlate.Image = global::ZennoRia.Properties.Resources.PieceTPlate;
            this.grpTPlate.Location = new System.Drawing.Point(0, 1079);
            this.grpTPlate.Name = "grpTPlate";
            this.grpTPlate.Padding = new System.Windows.Forms.Padding(4);
            this.grpTPlate.ShowCheckbox = false;
            this.grpTPlate.ShowCollapse = false;
            this.grpTPlate.ShowToolbar = true;
            this.grpTPlate.Size = new System.Drawing.Size(486, 110);
            this.grpTPlate.TabIndex = 133;
            this.grpTPlate.Text = "T Plate";
            this.toolTipProvider.SetToolTipImage(this.grpTPlate, null);
            // 
            // grpCustom
            // 
            this.grpCustom.AllowCaptionEdit = false;
            this.grpCustom.Checked = false;
            this.grpCustom.Collapsed = false;
            this.grpCustom.Controls.Add(this.valCustomLength);
            this.grpCustom.Controls.Add(this.valCustomIndexOffset);
            this.grpCustom.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpCustom.ExpandOnCheck = false;
            this.grpCustom.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.grpCustom.Image = global::ZennoRia.Properties.Resources.PieceComplex;
            this.grpCustom.Location = new System.Drawing.Point(0, 1189);
            this.grpCustom.Name = "grpCustom";
            this.grpCustom.Padding = new System.Windows.Forms.Padding(4);
            this.grpCustom.ShowCheckbox = false;
            this.grpCustom.ShowCollapse = false;
            this.grpCustom.ShowToolbar = true;
            this.grpCustom.Size = new System.Drawing.Size(486, 72);
            this.grpCustom.TabIndex = 134;
            this.grpCustom.Text = "Custom Piece";
            this.toolTipProvider.SetToolTipImage(this.grpCustom, null);
            // 
            // frmPieceEditor
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(503, 826);
            this.Controls.Add(this.grpCustom);
            this.Controls.Add(this.grpTPlate);
            this.Controls.Add(this.grpTBevel);
            this.Controls.Add(this.grpThickness);
            this.Controls.Add(this.grpClad);
            this.Controls.Add(this.groupBacker);
            this.Controls.Add(this.grpCirc);
            this.Controls.Add(this.grpPlate);
            this.Controls.Add(this.grpAxial);
            this.Controls.Add(this.grpVelocity);
            this.Controls.Add(this.dockMode);
            this.Controls.Add(this.toolbar);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.theHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.theHelpProvider.SetHelpString(this, "");
            this.MaximizeBox = false;
            this.Name = "frmPieceEditor";
            this.theHelpProvider.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "$1102 Piece Configuration";
            this.toolTipProvider.SetToolTipImage(this, null);
            this.Activated += new System.EventHandler(this.frmPieceEditor_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmPieceEditor_FormClosing);
            this.Load += new System.EventHandler(this.frmPieceEditor_Load);
            this.Resize += new System.EventHandler(this.frmPieceEditor_Resize);
            this.toolbar.ResumeLayout(false);
            this.toolbar.PerformLayout();
            this.dockMode.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.grpAxial.ResumeLayout(false);
            this.grpPlate.ResumeLayout(false);
            this.grpCirc.ResumeLayout(false);
            this.groupBacker.ResumeLayout(false);
            this.grpClad.ResumeLayout(false);
            this.grpVelocity.ResumeLayout(false);
            this.grpThickness.ResumeLayout(false);
            this.panelSlope.ResumeLayout(false);
            this.panelBevel.ResumeLayout(false);
            this.grpTBevel.ResumeLayout(false);
            this.grpTBevel.PerformLayout();
            this.grpTPlate.ResumeLayout(false);
            this.grpCustom.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}

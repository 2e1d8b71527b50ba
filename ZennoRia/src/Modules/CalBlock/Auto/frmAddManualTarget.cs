/*
 * Windows Forms dialog that turns a chosen target type, side, name and set of dimensions into one
 * or two ZoneTarget objects. The constructor fills both combos and bounds Y from the document's
 * block. Picking a type runs valType_Changed, which enables that type's fields, sets angle and Y
 * limits and a default name. Picking a side narrows X in valStream_Changed. OK checks the inputs,
 * then has AddNewTarget test each name against CalBlock, build through ZoneTargetBuilder and
 * append to _newTargets. The caller reads NewTargets once the dialog closes with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZennoRia.CalBlock;
using ZennoRia.Properties;
using SYTAREX.Services;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Plastic;
using SYTAREX.UI.Popups;
using SYTAREX.UI.Services;

using Button = SYTAREX.UI.Plastic.ToolButton;

namespace ZennoRia.Modules.CalBlock.Auto {
    /// <summary>
    /// Dialog that builds one manual target, or a mirrored pair, from the entered values. Set
    /// CalBlock before OK is clicked, because the duplicate check walks its AllTargets. NewTargets
    /// stays null until OK passes validation, so a cancelled dialog leaves it null.
    /// </summary>
    public class frmAddManualTarget : Form {
        private ZonalCalBlock _calBlock;
        /// <summary>
        /// Owned by cmdOK_Click, which creates or clears it, and filled only by AddNewTarget. It
        /// holds one entry for a single side or two for Symmetrical.
        /// </summary>
        private List<ZoneTarget> _newTargets;
        private Dock dockBottom;
        private ToolButton cmdCancel;
        private ToolButton cmdOK;
        private SpinCheckbox chkRadiused;
        private TextBox txtName;
        private Label lblName;
        private SpinCombo valType;
        private SpinCombo valStream;
        private SpinSlider valX;
        private SpinSlider valY;
        private SpinSlider valWidth;
        private SpinSlider valLength;
        private SpinSlider valAngle;
        private SpinSlider valNotchAngle;
        private SpinSlider valDepth;
        private SuperTooltip toolTipProvider;
        private IContainer components = null;

        #region Intialization
        /// <summary>
        /// InitializeComponent must run first, because every line after it uses the controls it
        /// creates.
        /// </summary>
        public frmAddManualTarget() {
            InitializeComponent();

            // Each caption is what the user sees and what valType.Value returns. The tag is the
            // enum value that cmdOK_Click and valType_Changed cast back from ValueTag.
            valType.AddMenuItem("Fill", CalBlockTargetTypes.Fill);
            valType.AddMenuItem("Hot Pass", CalBlockTargetTypes.HotPass);
            valType.AddMenuItem("Root Fill", CalBlockTargetTypes.RootFill);
            valType.AddMenuItem("Volumetric", CalBlockTargetTypes.Volumetric);
            valType.AddMenuItem("Volumetric Root", CalBlockTargetTypes.VolumetricRoot);
            valType.AddMenuItem("TOFD", CalBlockTargetTypes.TOFD);
            valType.AddMenuItem("Transverse", CalBlockTargetTypes.Transverse);
            valType.AddMenuItem("Cap Notch", CalBlockTargetTypes.CapNotch);
            valType.AddMenuItem("Root Notch", CalBlockTargetTypes.RootNotch);
            valType.AddMenuItem("Side-Drilled Hole", CalBlockTargetTypes.SideDrilledHole);
            valType.AddMenuItem("Center Line", CalBlockTargetTypes.CenterLine);
            valType.AddMenuItem("Cross Penetration", CalBlockTargetTypes.CrossPenetration);
            valType.AddMenuItem("Slot", CalBlockTargetTypes.Slot);

            // These three captions are also tested as literal text in valStream_Changed. The
            // Center tag is what makes cmdOK_Click build a mirrored pair.
            valStream.AddMenuItem("Upstream", CalBlockSides.Upstream);
            valStream.AddMenuItem("Downstream", CalBlockSides.Downstream);
            valStream.AddMenuItem("Symmetrical", CalBlockSides.Center);

            // Y runs from minus the block thickness up to 0. For a thickness of 25, Y can be set
            // from -25 to 0. The bound comes from the document's block, not from the CalBlock
            // property.
            valY.HardMin = -(float)Controller.Document.ZonalCalBlock.Thickness;
        }
        #endregion
        #region Private Methods

        /// <summary>
        /// Builds the targets only after the three text checks pass and every name is free.
        /// Otherwise the dialog stays open, so the user can correct the input and click again.
        /// </summary>
        private void cmdOK_Click(object sender, EventArgs e) {
            // Moving focus off the control being edited raises its Leave and Validating events
            // before the values below are read.
            cmdOK.Focus();

            // An empty name, type or side returns with the dialog still open and nothing built.
            if (string.IsNullOrEmpty(txtName.Text)) 
                return;

            // The designer starts Value at "", so OK does nothing until a type has been picked.
            if (string.IsNullOrEmpty(valType.Value)) 
                return;

            if (string.IsNullOrEmpty(valStream.Value)) 
                return;

            // Each OK click starts a fresh list, so an earlier click leaves nothing behind.
            _newTargets = new List<ZoneTarget>();

            // Both casts depend on the enum tags attached by the constructor's AddMenuItem calls.
            var type = (CalBlockTargetTypes)valType.ValueTag;
            var stream = (CalBlockSides)valStream.ValueTag;

            var x = valX.Value;
            var y = valY.Value;
            var angle = valAngle.Value;

            // Symmetrical builds two targets, upstream at x and downstream at -x. For example, x =
            // 12.5 gives 12.5 and -12.5. Only the downstream one is flagged as the symmetric copy.
            if (stream == CalBlockSides.Center) {
                AddNewTarget(CalBlockSides.Upstream, type, x, y, angle, false);
                AddNewTarget(CalBlockSides.Downstream, type, -x, y, angle, true);
            }
            else {
                AddNewTarget(stream, type, x, y, angle, false);
            }

            // AddNewTarget returns without adding when a name is taken, so a short count means a
            // duplicate. Example: Symmetrical with "Slot A" already downstream adds the upstream
            // target, rejects the downstream one and reaches count 1 instead of 2. The whole list
            // is then dropped, so no half pair is returned.
            if (_newTargets.Count != (stream == CalBlockSides.Center ? 2 : 1)) {
                _newTargets = null;
                return;
            }

            // The designer sets this button's own DialogResult to Cancel, so OK has to be set
            // here.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Expects _newTargets to be non-null and CalBlock to be set, which cmdOK_Click and the
        /// caller provide. It either appends exactly one target or shows a message and adds
        /// nothing.
        /// </summary>
        private void AddNewTarget(CalBlockSides stream, CalBlockTargetTypes type, double x, double y, double angle, bool symmetric) {
            var name = txtName.Text;

            //enforce unique names inside a stream.
            foreach (var currentTargetCheck in CalBlock.AllTargets) {
                // The exact, case-sensitive name has to match on the same side. A name used
                // upstream can still be added downstream, and "slot a" does not clash with "Slot
                // A".
                if (txtName.Text == currentTargetCheck.Name && stream == currentTargetCheck.Stream) {
                    // The side is shown by its enum name. For a Symmetrical request, each half is
                    // checked on its own side.
                    MessageBox.Show("Target '" + name + "' already exists in "+stream);
                    return;
                }
            }

            // Every field is passed, including disabled ones. A disabled field still holds
            // whatever value it last had.
            ZoneTarget newTarget =
                ZoneTargetBuilder.BuildTarget(type, stream, name, x, y, valWidth.Value, valLength.Value, valDepth.Value, angle, valNotchAngle.Value,
                                              chkRadiused.Checked);
            // Every target made here is marked Manual. SymmetricCopy is true only for the mirrored
            // downstream half.
            newTarget.Manual = true;
            newTarget.SymmetricCopy = symmetric;

            _newTargets.Add(newTarget);
        }

        /// <summary>
        /// Closes with Cancel and leaves _newTargets as it is, which is null unless an earlier OK
        /// succeeded.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Runs on every type change, so the field states always reflect only the current type. The
        /// name box is overwritten each time.
        /// </summary>
        private void valType_Changed(object sender, EventArgs e) {
            // Everything is disabled and Y's range is reset first, so fields enabled for the
            // previous type do not stay enabled.
            valX.Enabled = false;
            valY.Enabled = false;
            valWidth.Enabled = false;
            valLength.Enabled = false;
            valDepth.Enabled = false;
            valAngle.Enabled = false;
            valNotchAngle.Enabled = false;
            chkRadiused.Enabled = false;
            valY.HardMax = 0;
            valY.HardMin = -(float)Controller.Document.ZonalCalBlock.Thickness;


            // Each case turns on just the inputs its target uses. The others stay disabled but
            // still reach BuildTarget with their current values.
            switch ((CalBlockTargetTypes)valType.ValueTag) {
                // Fill, Hot Pass, Root Fill, Volumetric and Volumetric Root share the same setup:
                // X, Y, width and angle limited to -90 to 90. Only the default name differs.
                case CalBlockTargetTypes.Fill:
                    valX.Enabled = true;
                    valY.Enabled = true;
                    valWidth.Enabled = true;
                    valAngle.Enabled = true;
                    valAngle.HardMin = -90;
                    valAngle.HardMax = 90;
                    // Picking a type overwrites the name with that type's default, which discards
                    // any name already typed.
                    txtName.Text = "New Fill";
                    break;
                case CalBlockTargetTypes.HotPass:
                    valX.Enabled = true;
                    valY.Enabled = true;
                    valWidth.Enabled = true;
                    valAngle.Enabled = true;
                    valAngle.HardMin = -90;
                    valAngle.HardMax = 90;
                    txtName.Text = "New Hot Pass";
                    break;
                case CalBlockTargetTypes.RootFill:
                    valX.Enabled = true;
                    valY.Enabled = true;
                    valWidth.Enabled = true;
                    valAngle.Enabled = true;
                    valAngle.HardMin = -90;
                    valAngle.HardMax = 90;
                    txtName.Text = "New Root Fill";
                    break;
                case CalBlockTargetTypes.Volumetric:
                    valX.Enabled = true;
                    valY.Enabled = true;
                    valWidth.Enabled = true;
                    valAngle.Enabled = true;
                    valAngle.HardMin = -90;
                    valAngle.HardMax = 90;
                    txtName.Text = "New Volumetric";
                    break;
                case CalBlockTargetTypes.VolumetricRoot:
                    valX.Enabled = true;
                    valY.Enabled = true;
                    valWidth.Enabled = true;
                    valAngle.Enabled = true;
                    valAngle.HardMin = -90;
                    valAngle.HardMax = 90;
                    txtName.Text = "New Volumetric Root";
                    break;
                // TOFD is the only non-notch type that enables both length and notch angle.
                case CalBlockTargetTypes.TOFD:
                    valX.Enabled = true;
                    valY.Enabled = true;
                    valWidth.Enabled = true;
                    valLength.Enabled = true;
                    valAngle.Enabled = true;
                    valNotchAngle.Enabled = true;
                    // TOFD and Transverse allow a full -180 to 180. The other angled types allow
                    // -90 to 90.
                    valAngle.HardMin = -180;
                    valAngle.HardMax = 180;
                    txtName.Text = "New TOFD";
                    break;
                // Set up like TOFD, except that notch angle stays disabled.
                case CalBlockTargetTypes.Transverse:
                    valX.Enabled = true;
                    valY.Enabled = true;
                    valWidth.Enabled = true;
                    valLength.Enabled = true;
                    valAngle.Enabled = true;
                    valAngle.HardMin = -180;
                    valAngle.HardMax = 180;
                    txtName.Text = "New Transverse";
                    break;
                case CalBlockTargetTypes.CapNotch:
                    valX.Enabled = true;
                    valWidth.Enabled = true;
                    valLength.Enabled = true;
                    valDepth.Enabled = true;
                    valAngle.Enabled = true;
                    valNotchAngle.Enabled = true;
                    chkRadiused.Enabled = true;
                    // Y stays disabled for notches, so the value set here is the one used: 0 for a
                    // cap notch, -thickness for a root notch.
                    valY.HardMax = 0;
                    valAngle.HardMin = -90;
                    valAngle.HardMax = 90;
                    valY.Value = 0; //ensures default.
                    txtName.Text = "New Cap Notch";
                    break;
                // Mirrors Cap Notch with Y pinned to the block's underside. For a thickness of 25,
                // Y is set to -25.
                case CalBlockTargetTypes.RootNotch:
                    valX.Enabled = true;
                    valWidth.Enabled = true;
                    valLength.Enabled = true;
                    valDepth.Enabled = true;
                    valAngle.Enabled = true;
                    valNotchAngle.Enabled = true;
                    chkRadiused.Enabled = true;
                    valY.HardMin = -(float)Controller.Document.ZonalCalBlock.Thickness;
                    valAngle.HardMin = -90;
                    valAngle.HardMax = 90;
                    valY.Value = -(float)Controller.Document.ZonalCalBlock.Thickness; //ensures default.
                    txtName.Text = "New Root Notch";
                    break;
                // The angle stays disabled and its limits are not touched. The built target
                // therefore carries whatever angle the previous type left.
                case CalBlockTargetTypes.SideDrilledHole:
                    valX.Enabled = true;
                    valY.Enabled = true;
                    valWidth.Enabled = true;
                    valLength.Enabled = true;
                    valDepth.Enabled = true;
                    txtName.Text = "New SDH";
                    break;
                case CalBlockTargetTypes.CenterLine:
                    valX.Enabled = true;
                    valY.Enabled = true;
                    valWidth.Enabled = true;
                    // The angle stays disabled here, so the target is always built at 90.
                    valAngle.Value = 90; //ensures default.
                    txtName.Text = "New Center Line";
                    break;
                // Same fields as Center Line, with the angle fixed at 90 because it stays
                // disabled.
                case CalBlockTargetTypes.CrossPenetration:
                    valX.Enabled = true;
                    valY.Enabled = true;
                    valWidth.Enabled = true;
                    valAngle.Value = 90; //ensures default.
                    txtName.Text = "New Cross Penetration";
                    break;
                // The angle is enabled, but its limits are not reset here. They stay at whatever
                // the previously chosen type set, or at the designer's -180 to 180 if Slot is the
                // first pick.
                case CalBlockTargetTypes.Slot:
                    valX.Enabled = true;
                    valY.Enabled = true;
                    valWidth.Enabled = true;
                    valLength.Enabled = true;
                    valAngle.Enabled = true;
                    txtName.Text = "New Slot";
                    break;
            }
        }

        /// <summary>
        /// Matching on captions ties this method to the exact strings added in the constructor, so
        /// renaming one silently stops its range update.
        /// </summary>
        private void valStream_Changed(object sender, EventArgs e) {
            // This compares the display text, so it must match the captions added in the
            // constructor. Symmetrical leaves the X range unchanged.
            if (valStream.Value == "Upstream") {
                // Upstream X runs from -Width/2 to +OverlapWidth, and downstream is the mirror of
                // that. With Width 100 and OverlapWidth 5, upstream allows -50 to 5 and downstream
                // allows -5 to 50. Hard and soft limits are set together.
                valX.HardMax = (float)Controller.Document.ZonalCalBlock.OverlapWidth;
                valX.HardMin = -(float)Controller.Document.ZonalCalBlock.Width / 2;
                valX.Max = (float)Controller.Document.ZonalCalBlock.OverlapWidth;
                valX.Min = -(float)Controller.Document.ZonalCalBlock.Width / 2;
            }

            if (valStream.Value == "Downstream") {
                valX.HardMax = (float)Controller.Document.ZonalCalBlock.Width / 2;
                valX.HardMin = -(float)Controller.Document.ZonalCalBlock.OverlapWidth;
                valX.Max = (float)Controller.Document.ZonalCalBlock.Width / 2;
                valX.Min = -(float)Controller.Document.ZonalCalBlock.OverlapWidth;
            }
        }

        /// <summary>
        /// Runs when the form is first shown, after the constructor and any type or side already
        /// chosen.
        /// </summary>
        private void frmAddManualTarget_Load(object sender, EventArgs e) {
            // Saved form settings are restored before the "$"-prefixed captions are localized.
            sytarexRegistry.FormSetting.Load(this);
            StaticLocalization.LocalizeControls(this, toolTipProvider);
            StaticLocalization.LocalizeComponents(components);
        }

        #endregion
        #region Properties

        /// <summary>
        /// Returns the live list rather than a copy. It is null unless the last OK built every
        /// requested target.
        /// </summary>
        public List<ZoneTarget> NewTargets {
            get { return _newTargets; }
        }

        /// <summary>
        /// Used only by the name check in AddNewTarget. Value ranges are read from
        /// Controller.Document instead.
        /// </summary>
        public ZonalCalBlock CalBlock {
            get { return _calBlock; }
            set { _calBlock = value; }
        }

        #endregion
        #region Windows Form Designer generated code

        /// <summary>
        /// The components container owns toolTipProvider, so disposing it releases the tooltip as
        /// well.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the starting limits before any type is chosen: Y from 0 down, X softly between -50
        /// and 50, width, length and depth from 0.1, and notch angle from 0 to 90. Texts starting
        /// with "$" are replaced during Load.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAddManualTarget));
            this.dockBottom = new SYTAREX.UI.Plastic.Dock();
            this.cmdCancel = new SYTAREX.UI.Plastic.ToolButton();
            this.cmdOK = new SYTAREX.UI.Plastic.ToolButton();
            this.chkRadiused = new SYTAREX.UI.Graphite.SpinCheckbox();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.valType = new SYTAREX.UI.Graphite.SpinCombo();
            this.valStream = new SYTAREX.UI.Graphite.SpinCombo();
            this.valX = new SYTAREX.UI.Graphite.SpinSlider();
            this.valY = new SYTAREX.UI.Graphite.SpinSlider();
            this.valWidth = new SYTAREX.UI.Graphite.SpinSlider();
            this.valLength = new SYTAREX.UI.Graphite.SpinSlider();
            this.valAngle = new SYTAREX.UI.Graphite.SpinSlider();
            this.valNotchAngle = new SYTAREX.UI.Graphite.SpinSlider();
            this.valDepth = new SYTAREX.UI.Graphite.SpinSlider();
            this.toolTipProvider = new SYTAREX.UI.Popups.SuperTooltip(this.components);
            this.dockBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // dockBottom
            // 
            this.dockBottom.ColorFrom = System.Drawing.Color.White;
            this.dockBottom.ColorTo = System.Drawing.Color.LightGray;
            this.dockBottom.Controls.Add(this.cmdCancel);
            this.dockBottom.Controls.Add(this.cmdOK);
            this.dockBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dockBottom.Location = new System.Drawing.Point(0, 270);
            this.dockBottom.Name = "dockBottom";
            this.dockBottom.Plastic = false;
            this.dockBottom.ShowSeperator = false;
            this.dockBottom.Size = new System.Drawing.Size(338, 30);
            this.dockBottom.TabIndex = 5;
            this.toolTipProvider.SetToolTipImage(this.dockBottom, null);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.BackColor = System.Drawing.Color.Gainsboro;
            this.cmdCancel.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Normal;
            this.cmdCancel.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.ImageAndText;
            this.cmdCancel.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
            this.cmdCancel.Checked = false;
            this.cmdCancel.CustomDraw = null;
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
            this.cmdCancel.DropDownControl = null;
            this.cmdCancel.DropDownMenu = null;
            this.cmdCancel.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cmdCancel.Image = Resources.FileExit;
            this.cmdCancel.Location = new System.Drawing.Point(270, 4);
            this.cmdCancel.Margin = new System.Windows.Forms.Padding(2);
            this.cmdCancel.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdCancel.MinimumSize = new System.Drawing.Size(61, 22);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.ShowArrow = false;
            this.cmdCancel.ShowDisabledBackground = true;
            this.cmdCancel.Size = new System.Drawing.Size(61, 22);
            this.cmdCancel.TabIndex = 2;
            this.cmdCancel.Text = "$1001 Cancel";
            this.cmdCancel.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Center;
            this.toolTipProvider.SetToolTipImage(this.cmdCancel, null);
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdOK.BackColor = System.Drawing.Color.Gainsboro;
            this.cmdOK.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Normal;
            this.cmdOK.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.ImageAndText;
            this.cmdOK.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
            this.cmdOK.Checked = false;
            this.cmdOK.CustomDraw = null;
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdOK.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
            this.cmdOK.DropDownControl = null;
            this.cmdOK.DropDownMenu = null;
            this.cmdOK.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cmdOK.Image = Resources.FileSave;
            this.cmdOK.Location = new System.Drawing.Point(6, 4);
            this.cmdOK.Margin = new System.Windows.Forms.Padding(2);
            this.cmdOK.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdOK.MinimumSize = new System.Drawing.Size(24, 22);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.ShowArrow = false;
            this.cmdOK.ShowDisabledBackground = true;
            this.cmdOK.Size = new System.Drawing.Size(46, 22);
            this.cmdOK.TabIndex = 0;
            this.cmdOK.Text = "$1000 OK";
            this.cmdOK.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Center;
            this.toolTipProvider.SetToolTipImage(this.cmdOK, null);
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // chkRadiused
            // 
            this.chkRadiused.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.chkRadiused.CaptionWidth = 100;
            this.chkRadiused.Checked = false;
            this.chkRadiused.FillVisible = true;
            this.chkRadiused.Image = null;
            this.chkRadiused.Location = new System.Drawing.Point(12, 228);
            this.chkRadiused.MaximumSize = new System.Drawing.Size(99100, 15);
            this.chkRadiused.MinimumSize = new System.Drawing.Size(80, 15);
            this.chkRadiused.Name = "chkRadiused";
            this.chkRadiused.Size = new System.Drawing.Size(184, 15);
            this.chkRadiused.TabIndex = 6;
            this.chkRadiused.Text = "$1901 Radiused";
            this.toolTipProvider.SetToolTipImage(this.chkRadiused, null);
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(113, 55);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(188, 21);
            this.txtName.TabIndex = 7;
            this.txtName.Text = "New Manual Target";
            this.toolTipProvider.SetToolTipImage(this.txtName, null);
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(11, 58);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(67, 13);
            this.lblName.TabIndex = 8;
            this.lblName.Text = "$1534 Name";
            this.toolTipProvider.SetToolTipImage(this.lblName, null);
            // 
            // valType
            // 
            this.valType.DisplayMode = SYTAREX.UI.Graphite.SpinComboDisplayModes.Normal;
            this.valType.Location = new System.Drawing.Point(12, 12);
            this.valType.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valType.MinimumSize = new System.Drawing.Size(100, 15);
            this.valType.Name = "valType";
            this.valType.Padding = new System.Windows.Forms.Padding(0, 0, 47, 0);
            this.valType.ShowUnits = true;
            this.valType.Size = new System.Drawing.Size(292, 15);
            this.valType.CaptionWidth = 186;
            this.valType.TabIndex = 9;
            this.valType.Text = "$1897 Target Type";
            this.valType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTipProvider.SetToolTipImage(this.valType, null);
            this.valType.UnitWidth = 0;
            this.valType.Value = "";
            this.valType.ValueTag = "";
            this.valType.ValueTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.valType.Changed += new System.EventHandler(this.valType_Changed);
            // 
            // valStream
            // 
            this.valStream.DisplayMode = SYTAREX.UI.Graphite.SpinComboDisplayModes.Normal;
            this.valStream.Location = new System.Drawing.Point(12, 33);
            this.valStream.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valStream.MinimumSize = new System.Drawing.Size(100, 15);
            this.valStream.Name = "valStream";
            this.valStream.Padding = new System.Windows.Forms.Padding(0, 0, 47, 0);
            this.valStream.ShowUnits = true;
            this.valStream.Size = new System.Drawing.Size(292, 15);
            this.valStream.CaptionWidth = 186;
            this.valStream.TabIndex = 10;
            this.valStream.Text = "$1898 Stream";
            this.valStream.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTipProvider.SetToolTipImage(this.valStream, null);
            this.valStream.UnitWidth = 0;
            this.valStream.Value = "";
            this.valStream.ValueTag = "";
            this.valStream.ValueTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.valStream.Changed += new System.EventHandler(this.valStream_Changed);
            // 
            // valX
            // 
            this.valX.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valX.CaptionWidth = 100;
            this.valX.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Normal;
            this.valX.FillVisible = true;
            this.valX.Format = "0.00";
            this.valX.Image = null;
            this.valX.HardMax = 1E+07F;
            this.valX.HardMin = -1E+07F;
            this.valX.HideDisabledText = false;
            this.valX.Increment = 1F;
            this.valX.Key = null;
            this.valX.Location = new System.Drawing.Point(12, 81);
            this.valX.Max = 50F;
            this.valX.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valX.Min = -50F;
            this.valX.MinimumSize = new System.Drawing.Size(80, 15);
            this.valX.Name = "valX";
            this.valX.OverrideMax = true;
            this.valX.ScaleValue = 0F;
            this.valX.ShowDisabledValue = true;
            this.valX.Size = new System.Drawing.Size(337, 15);
            this.valX.TabIndex = 11;
            this.valX.Text = "X";
            this.valX.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valX, null);
            this.valX.UnitLabel = "mm";
            this.valX.UnitMode = SYTAREX.UI.UnitModes.Length;
            this.valX.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valX.UnitWidth = 45;
            this.valX.Value = 0F;
            this.valX.ValueCM = 0F;
            this.valX.ValueDM = 0F;
            this.valX.ValueFT = 0F;
            this.valX.ValueIN = 0F;
            this.valX.ValueM = 0F;
            this.valX.ValueMM = 0F;
            // 
            // valY
            // 
            this.valY.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valY.CaptionWidth = 100;
            this.valY.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Normal;
            this.valY.FillVisible = true;
            this.valY.Format = "0.00";
            this.valY.Image = null;
            this.valY.HardMax = 0F;
            this.valY.HardMin = -1E+07F;
            this.valY.HideDisabledText = false;
            this.valY.Increment = 1F;
            this.valY.Key = null;
            this.valY.Location = new System.Drawing.Point(12, 102);
            this.valY.Max = 0F;
            this.valY.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valY.Min = -50F;
            this.valY.MinimumSize = new System.Drawing.Size(80, 15);
            this.valY.Name = "valY";
            this.valY.OverrideMax = true;
            this.valY.ScaleValue = 0F;
            this.valY.ShowDisabledValue = true;
            this.valY.Size = new System.Drawing.Size(337, 15);
            this.valY.TabIndex = 12;
            this.valY.Text = "Y";
            this.valY.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valY, null);
            this.valY.UnitLabel = "mm";
            this.valY.UnitMode = SYTAREX.UI.UnitModes.Length;
            this.valY.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valY.UnitWidth = 45;
            this.valY.Value = 0F;
            this.valY.ValueCM = 0F;
            this.valY.ValueDM = 0F;
            this.valY.ValueFT = 0F;
            this.valY.ValueIN = 0F;
            this.valY.ValueM = 0F;
            this.valY.ValueMM = 0F;
            // 
            // valWidth
            // 
            this.valWidth.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valWidth.CaptionWidth = 100;
            this.valWidth.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Normal;
            this.valWidth.FillVisible = true;
            this.valWidth.Format = "0.00";
            this.valWidth.Image = null;
            this.valWidth.HardMax = 1E+07F;
            this.valWidth.HardMin = 0.1F;
            this.valWidth.HideDisabledText = false;
            this.valWidth.Increment = 1F;
            this.valWidth.Key = null;
            this.valWidth.Location = new System.Drawing.Point(12, 123);
            this.valWidth.Max = 10F;
            this.valWidth.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valWidth.Min = 0.1F;
            this.valWidth.MinimumSize = new System.Drawing.Size(80, 15);
            this.valWidth.Name = "valWidth";
            this.valWidth.OverrideMax = true;
            this.valWidth.ScaleValue = 0.1F;
            this.valWidth.ShowDisabledValue = true;
            this.valWidth.Size = new System.Drawing.Size(337, 15);
            this.valWidth.TabIndex = 13;
            this.valWidth.Text = "$1899 Width/Diameter";
            this.valWidth.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valWidth, null);
            this.valWidth.UnitLabel = "mm";
            this.valWidth.UnitMode = SYTAREX.UI.UnitModes.Length;
            this.valWidth.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valWidth.UnitWidth = 45;
            this.valWidth.Value = 0.1F;
            this.valWidth.ValueCM = 0.01F;
            this.valWidth.ValueDM = 0.001F;
            this.valWidth.ValueFT = 0.000328084F;
            this.valWidth.ValueIN = 0.00393701F;
            this.valWidth.ValueM = 0.0001F;
            this.valWidth.ValueMM = 0.1F;
            // 
            // valLength
            // 
            this.valLength.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valLength.CaptionWidth = 100;
            this.valLength.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Normal;
            this.valLength.FillVisible = true;
            this.valLength.Format = "0.00";
            this.valLength.Image = null;
            this.valLength.HardMax = 1E+07F;
            this.valLength.HardMin = 0.1F;
            this.valLength.HideDisabledText = false;
            this.valLength.Increment = 1F;
            this.valLength.Key = null;
            this.valLength.Location = new System.Drawing.Point(12, 144);
            this.valLength.Max = 20F;
            this.valLength.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valLength.Min = 0.1F;
            this.valLength.MinimumSize = new System.Drawing.Size(80, 15);
            this.valLength.Name = "valLength";
            this.valLength.OverrideMax = true;
            this.valLength.ScaleValue = 0.1F;
            this.valLength.ShowDisabledValue = true;
            this.valLength.Size = new System.Drawing.Size(337, 15);
            this.valLength.TabIndex = 14;
            this.valLength.Text = "$1184 Length";
            this.valLength.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valLength, null);
            this.valLength.UnitLabel = "mm";
            this.valLength.UnitMode = SYTAREX.UI.UnitModes.Length;
            this.valLength.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valLength.UnitWidth = 45;
            this.valLength.Value = 0.1F;
            this.valLength.ValueCM = 0.01F;
            this.valLength.ValueDM = 0.001F;
            this.valLength.ValueFT = 0.000328084F;
            this.valLength.ValueIN = 0.00393701F;
            this.valLength.ValueM = 0.0001F;
            this.valLength.ValueMM = 0.1F;
            // 
            // valAngle
            // 
            this.valAngle.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valAngle.CaptionWidth = 100;
            this.valAngle.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Normal;
            this.valAngle.FillVisible = true;
            this.valAngle.Format = "0.00";
            this.valAngle.Image = null;
            this.valAngle.HardMax = 180F;
            this.valAngle.HardMin = -180F;
            this.valAngle.HideDisabledText = false;
            this.valAngle.Increment = 1F;
            this.valAngle.Key = null;
            this.valAngle.Location = new System.Drawing.Point(12, 186);
            this.valAngle.Max = 180F;
            this.valAngle.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valAngle.Min = -180F;
            this.valAngle.MinimumSize = new System.Drawing.Size(80, 15);
            this.valAngle.Name = "valAngle";
            this.valAngle.OverrideMax = true;
            this.valAngle.ScaleValue = 0F;
            this.valAngle.ShowDisabledValue = true;
            this.valAngle.Size = new System.Drawing.Size(337, 15);
            this.valAngle.TabIndex = 15;
            this.valAngle.Text = "$1211 Angle";
            this.valAngle.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valAngle, null);
            this.valAngle.UnitLabel = "°";
            this.valAngle.UnitMode = SYTAREX.UI.UnitModes.Angle;
            this.valAngle.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valAngle.UnitWidth = 45;
            this.valAngle.Value = 0F;
            this.valAngle.ValueCM = 0F;
            this.valAngle.ValueDM = 0F;
            this.valAngle.ValueFT = 0F;
            this.valAngle.ValueIN = 0F;
            this.valAngle.ValueM = 0F;
            this.valAngle.ValueMM = 0F;
            // 
            // valNotchAngle
            // 
            this.valNotchAngle.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valNotchAngle.CaptionWidth = 100;
            this.valNotchAngle.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Normal;
            this.valNotchAngle.FillVisible = true;
            this.valNotchAngle.Format = "0.00";
            this.valNotchAngle.Image = null;
            this.valNotchAngle.HardMax = 90F;
            this.valNotchAngle.HardMin = 0F;
            this.valNotchAngle.HideDisabledText = false;
            this.valNotchAngle.Increment = 1F;
            this.valNotchAngle.Key = null;
            this.valNotchAngle.Location = new System.Drawing.Point(12, 207);
            this.valNotchAngle.Max = 90F;
            this.valNotchAngle.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valNotchAngle.Min = 0F;
            this.valNotchAngle.MinimumSize = new System.Drawing.Size(80, 15);
            this.valNotchAngle.Name = "valNotchAngle";
            this.valNotchAngle.OverrideMax = true;
            this.valNotchAngle.ScaleValue = 0F;
            this.valNotchAngle.ShowDisabledValue = true;
            this.valNotchAngle.Size = new System.Drawing.Size(337, 15);
            this.valNotchAngle.TabIndex = 16;
            this.valNotchAngle.Text = "$1900 Notch Angle";
            this.valNotchAngle.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valNotchAngle, null);
            this.valNotchAngle.UnitLabel = "°";
            this.valNotchAngle.UnitMode = SYTAREX.UI.UnitModes.Angle;
            this.valNotchAngle.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valNotchAngle.UnitWidth = 45;
            this.valNotchAngle.Value = 0F;
            this.valNotchAngle.ValueCM = 0F;
            this.valNotchAngle.ValueDM = 0F;
            this.valNotchAngle.ValueFT = 0F;
            this.valNotchAngle.ValueIN = 0F;
            this.valNotchAngle.ValueM = 0F;
            this.valNotchAngle.ValueMM = 0F;
            // 
            // valDepth
            // 
            this.valDepth.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valDepth.CaptionWidth = 100;
            this.valDepth.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Normal;
            this.valDepth.FillVisible = true;
            this.valDepth.Format = "0.00";
            this.valDepth.Image = null;
            this.valDepth.HardMax = 1E+07F;
            this.valDepth.HardMin = 0.1F;
            this.valDepth.HideDisabledText = false;
            this.valDepth.Increment = 1F;
            this.valDepth.Key = null;
            this.valDepth.Location = new System.Drawing.Point(12, 165);
            this.valDepth.Max = 50F;
            this.valDepth.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valDepth.Min = 0.1F;
            this.valDepth.MinimumSize = new System.Drawing.Size(80, 15);
            this.valDepth.Name = "valDepth";
            this.valDepth.OverrideMax = true;
            this.valDepth.ScaleValue = 0.1F;
            this.valDepth.ShowDisabledValue = true;
            this.valDepth.Size = new System.Drawing.Size(337, 15);
            this.valDepth.TabIndex = 17;
            this.valDepth.Text = "$1536 Depth";
            this.valDepth.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valDepth, null);
            this.valDepth.UnitLabel = "mm";
            this.valDepth.UnitMode = SYTAREX.UI.UnitModes.Length;
            this.valDepth.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valDepth.UnitWidth = 45;
            this.valDepth.Value = 0.1F;
            this.valDepth.ValueCM = 0.01F;
            this.valDepth.ValueDM = 0.001F;
            this.valDepth.ValueFT = 0.000328084F;
            this.valDepth.ValueIN = 0.00393701F;
            this.valDepth.ValueM = 0.0001F;
            this.valDepth.ValueMM = 0.1F;
            // 
            // toolTipProvider
            // 
            this.toolTipProvider.InitialDelay = 1000;
            this.toolTipProvider.ShowDelay = 10000;
            // 
            // frmAddManualTarget
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(338, 300);
            this.Controls.Add(this.valDepth);
            this.Controls.Add(this.valNotchAngle);
            this.Controls.Add(this.valAngle);
            this.Controls.Add(this.valLength);
            this.Controls.Add(this.valWidth);
            this.Controls.Add(this.valY);
            this.Controls.Add(this.valX);
            this.Controls.Add(this.valStream);
            this.Controls.Add(this.valType);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.chkRadiused);
            this.Controls.Add(this.dockBottom);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAddManualTarget";
            this.Text = "$1894 Add Manual Target";
            this.toolTipProvider.SetToolTipImage(this, null);
            this.Load += new System.EventHandler(this.frmAddManualTarget_Load);
            this.dockBottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

/*
 * Builds the transducer, wedge and beam groups of a probe form in code and copies values between
 * them and a UTProbe in both directions. CopyModelToUI and CopyUIToModel forward to virtual
 * methods that take the probe, so a subclass can extend either copy. Editable sliders, colour
 * pickers and the wedge part number call UpdateDrawing when they change. The refracted angle, beam
 * spread, near field and aperture sliders are disabled readouts that UpdateCalculatedReadouts
 * refills from the probe. The _copyingToUI flag keeps the shape radio handler quiet while the
 * model is loaded.
 */
namespace ZennoRia.UT
{
    using ZennoRia.UTObjects.Base;
    using ZennoRia.UTObjects.Traditional;
    using SYTAREX.UI;
    using SYTAREX.UI.Graphite;
    using SYTAREX.UI.Plastic;
    using SYTAREX.UI.Style;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Base of the conventional UT probe form: the transducer, wedge and beam groups and the copies
    /// between them and a UTProbe. UTProbePropertiesForm adds the beam toolbar and the acquisition
    /// group, and places these controls.
    /// </summary>
    public class UTBaseProbePropertiesForm : ProbePropertiesForm
    {
        protected SYTAREX.UI.Graphite.GroupBox groupTransducer;
        protected SYTAREX.UI.Graphite.GroupBox grpWedge;
        protected SYTAREX.UI.Graphite.GroupBox groupBeam;
        protected PlasticToolStrip toolbarWedge;
        protected ToolStripLabel lblWedgeMode;
        protected ToolStripDropDownButton cmdWedgeMode;
        protected ToolStripButton cmdHelp;
        protected Panel panel1;
        protected Label label1;
        protected Label lblTransducerPartNumber;
        protected Label lblWedgePartNo;
        protected TextBox txtWedgePartNumber;
        protected RadioButton optShapeRound;
        protected RadioButton optShapeSquare;
        protected SpinSlider valTransFrequence;
        protected SpinSlider valTransDiameter;
        protected SpinSlider valTransLength;
        protected SpinSlider valTransWidth;
        protected SpinSlider valTransHeight;
        protected SpinSlider valTransStartChannel;
        /// <summary>
        /// Disabled readout, filled from the transducer size rather than edited.
        /// </summary>
        protected SpinSlider valTotalAperture;
        protected SpinSlider valWedgeVelocity;
        protected SpinSlider valLength;
        protected SpinSlider valWidth;
        protected SpinSlider valFrontHeight;
        protected SpinSlider valBackHeight;
        protected SpinSlider valAngle;
        protected SpinSlider valExitPoint;
        protected SpinSlider valTransducerInset;
        protected SpinSlider valRefractedAngle;
        protected SpinSlider valTransDBDrop;
        protected SpinSlider valBeamSpread;
        protected SpinSlider valNearField;
        protected StyleColor colorTransducerLine;
        protected StyleColor colorTransducerFill;
        protected StyleColor colorWedgeLine;
        protected StyleColor colorWedgeFill;
        /// <summary>
        /// The beam's own colours, kept in the beam group's panel apart from the transducer and
        /// wedge colours.
        /// </summary>
        protected StyleColor ColorLine;
        protected StyleColor ColorFill;

        /// <summary>The gate chosen on the form; written into the probe with the other values.</summary>
        protected GateTypes GateType { get; set; }

        /// <summary>
        /// Setting a radio button from code raises its change event; while the model is copied to
        /// the controls the handler must not copy the half-filled controls back.
        /// </summary>
        private bool _copyingToUI;

        public UTBaseProbePropertiesForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The probe handed to the form must be a UTProbe, or this cast throws
        /// InvalidCastException.
        /// </summary>
        private UTProbe UTProbe => (UTProbe)_Probe;

        public override void CopyModelToUI()
        {
            CopyProbeModelToUI(UTProbe);
        }

        public override void CopyUIToModel()
        {
            CopyUIToProbeModel(UTProbe);
        }

        public virtual void CopyProbeModelToUI(UTProbe Probe)
        {
            UTTransducer transducer = Probe.Transducer;
            // Shown in a label, so the transducer part number is display-only and
            // CopyUIToProbeModel does not write it back.
            lblTransducerPartNumber.Text = transducer.PartNumber;
            valTransFrequence.Value = transducer.Frequency;
            // Setting the first button raises CheckedChanged before the second is set; the flag
            // stops optShape_CheckedChanged from acting on that half-set pair.
            _copyingToUI = true;
            optShapeRound.Checked = transducer.ShapeType == UTTransducerType.Round;
            optShapeSquare.Checked = transducer.ShapeType == UTTransducerType.Square;
            _copyingToUI = false;
            valTransDiameter.Value = transducer.Diameter;
            valTransLength.Value = transducer.Length;
            valTransWidth.Value = transducer.Width;
            valTransHeight.Value = transducer.Height;
            valTransStartChannel.Value = transducer.StartChannel;
            valTransDBDrop.Value = transducer.DBDrop;
            colorTransducerLine.Color = transducer.LineColor;
            colorTransducerFill.Color = transducer.FillColor;

            UTWedge wedge = Probe.Wedge;
            txtWedgePartNumber.Text = wedge.PartNumber;
            valWedgeVelocity.Value = wedge.Velocity;
            valLength.Value = wedge.Length;
            valWidth.Value = wedge.Width;
            valFrontHeight.Value = wedge.FrontHeight;
            valBackHeight.Value = wedge.BackHeight;
            valAngle.Value = wedge.Angle;
            valExitPoint.Value = wedge.ExitPoint;
            valTransducerInset.Value = wedge.TransducerInset;
            colorWedgeLine.Color = wedge.LineColor;
            colorWedgeFill.Color = wedge.FillColor;

            ColorLine.Color = Probe.BeamLineColor;
            ColorFill.Color = Probe.BeamFillColor;
            GateType = Probe.GateType;

            // Readouts first, then the gate button and the shape-dependent visibility, so the form
            // is consistent once the copy returns.
            UpdateCalculatedReadouts(Probe);
            UpdateGateButton();
            UpdateDialogState();
        }

        public virtual void CopyUIToProbeModel(UTProbe Probe)
        {
            UTTransducer transducer = Probe.Transducer;
            transducer.Frequency = valTransFrequence.Value;
            // Only the round button is read: any state other than round is stored as Square.
            transducer.ShapeType = optShapeRound.Checked ? UTTransducerType.Round : UTTransducerType.Square;
            transducer.Diameter = valTransDiameter.Value;
            transducer.Length = valTransLength.Value;
            transducer.Width = valTransWidth.Value;
            transducer.Height = valTransHeight.Value;
            // The start channel is stored as a whole number, so the slider's integer value is
            // used.
            transducer.StartChannel = valTransStartChannel.ValueInt;
            transducer.DBDrop = valTransDBDrop.Value;
            transducer.LineColor = colorTransducerLine.Color;
            transducer.FillColor = colorTransducerFill.Color;

            UTWedge wedge = Probe.Wedge;
            wedge.PartNumber = txtWedgePartNumber.Text;
            wedge.Velocity = valWedgeVelocity.Value;
            wedge.Length = valLength.Value;
            wedge.Width = valWidth.Value;
            wedge.FrontHeight = valFrontHeight.Value;
            wedge.BackHeight = valBackHeight.Value;
            wedge.Angle = valAngle.Value;
            wedge.ExitPoint = valExitPoint.Value;
            wedge.TransducerInset = valTransducerInset.Value;
            wedge.LineColor = colorWedgeLine.Color;
            wedge.FillColor = colorWedgeFill.Color;

            Probe.BeamLineColor = ColorLine.Color;
            Probe.BeamFillColor = ColorFill.Color;
            Probe.GateType = GateType;
        }

        public override void UpdateCalculatedParameters()
        {
            base.UpdateCalculatedParameters();
            // The base update can run before a probe is assigned; the readouts are skipped until
            // there is one.
            if (_Probe != null) UpdateCalculatedReadouts(UTProbe);
        }

        /// <summary>
        /// The read-only values worked out from the probe: refracted angle, beam spread, near field
        /// and the aperture (the diameter of a round transducer, the length of a square one).
        /// </summary>
        private void UpdateCalculatedReadouts(UTProbe Probe)
        {
            valRefractedAngle.Value = Probe.RefractedAngle();
            valBeamSpread.Value = Probe.BeamSpreadProbe;
            valNearField.Value = (float)Probe.NearField;
            // Aperture shows the transducer's Size, which the summary above ties to diameter or
            // length by shape.
            valTotalAperture.Value = Probe.Transducer.Size;
        }

        /// <summary>
        /// A round transducer is sized by its diameter, a square one by its length.
        /// </summary>
        protected virtual void UpdateDialogState()
        {
            valTransDiameter.Visible = optShapeRound.Checked;
            valTransLength.Visible = !optShapeRound.Checked;
        }

        /// <summary>The base form has no gate button; the subclass that shows one draws it.</summary>
        protected virtual void UpdateGateButton() { }

        public virtual void cmdHelp_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, theHelpProvider.HelpNamespace);
        }

        private void optShape_CheckedChanged(object sender, EventArgs e)
        {
            // Switching shape raises CheckedChanged twice, once on the button being unchecked and
            // once on the one being checked; only the checked one goes on, so each switch is
            // handled once.
            if (_copyingToUI || !(sender as RadioButton).Checked) return;
            UpdateDialogState();
            UpdateDrawing(sender, e);
        }

        /// <summary>
        /// Read-only sliders are disabled and get no Changed handler, so they never trigger a
        /// redraw; editable ones redraw through UpdateDrawing.
        /// </summary>
        private SpinSlider NewSlider(string caption, UnitModes unitMode, string unitLabel, float min, float max, int y, bool readOnly = false)
        {
            SpinSlider slider = new SpinSlider();
            slider.Text = caption;
            slider.UnitMode = unitMode;
            slider.UnitLabel = unitLabel;
            slider.Min = min;
            slider.Max = max;
            // Two decimals by default; the start channel and wedge velocity sliders override this
            // after creation.
            slider.Format = "0.00";
            slider.CaptionWidth = 100;
            slider.Location = new Point(3, y);
            slider.Size = new Size(270, 15);
            if (readOnly)
                slider.Enabled = false;
            else
                slider.Changed += new EventHandler(UpdateDrawing);
            // The caption doubles as the tooltip text.
            toolTipProvider.SetToolTip(slider, caption);
            return slider;
        }

        private StyleColor NewColor(string caption, int x, int y)
        {
            StyleColor color = new StyleColor();
            color.Text = caption;
            color.Location = new Point(x, y);
            color.Size = new Size(78, 20);
            // Each colour change redraws the probe.
            color.Changed += new EventHandler(UpdateDrawing);
            return color;
        }

        /// <summary>
        /// Each group uses Dock Top, and the control added last docks first, so the transducer
        /// group ends up at the top, then the wedge, then the beam group.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTipProvider = new SYTAREX.UI.Popups.SuperTooltip(this.components);
            this.SuspendLayout();

            // Transducer group
            this.groupTransducer = new SYTAREX.UI.Graphite.GroupBox();
            this.groupTransducer.Caption = "Transducer";
            this.groupTransducer.Dock = DockStyle.Top;
            this.lblTransducerPartNumber = new Label() { Location = new Point(3, 38), AutoSize = true };
            this.valTransFrequence = NewSlider("$1186 Frequency", UnitModes.Frequency, "MHz", 0.1f, 20f, 80);
            this.label1 = new Label() { Text = "Shape", Location = new Point(2, 61), AutoSize = true };
            this.optShapeRound = new RadioButton() { Text = "Round", Location = new Point(108, 60), AutoSize = true };
            this.optShapeSquare = new RadioButton() { Text = "Square", Location = new Point(196, 61), AutoSize = true };
            this.optShapeRound.CheckedChanged += new EventHandler(optShape_CheckedChanged);
            this.optShapeSquare.CheckedChanged += new EventHandler(optShape_CheckedChanged);
            this.valTransHeight = NewSlider("$1187 Height", UnitModes.Length, "mm", 0f, 100f, 99);
            this.valTransWidth = NewSlider("$1185 Width", UnitModes.Length, "mm", 0f, 100f, 118);
            this.valTransDiameter = NewSlider("$1333 Transducer Diameter", UnitModes.Length, "mm", 0f, 100f, 118);
            this.valTransLength = NewSlider("$1335 Transducer Length", UnitModes.Length, "mm", 0f, 100f, 137);
            this.valTransStartChannel = NewSlider("$1448 Start Channel", UnitModes.Count, "", 1f, 256f, 176);
            this.valTransStartChannel.Format = "0";
            this.valTotalAperture = NewSlider("$1077 Aperture", UnitModes.Length, "mm", 0f, 1000f, 195, true);
            this.colorTransducerLine = NewColor("Line", 5, 214);
            this.colorTransducerFill = NewColor("Fill", 85, 214);
            this.groupTransducer.Controls.AddRange(new Control[] { lblTransducerPartNumber, valTransFrequence, label1, optShapeRound, optShapeSquare, valTransHeight, valTransWidth, valTransDiameter, valTransLength, valTransStartChannel, valTotalAperture, colorTransducerLine, colorTransducerFill });
            this.groupTransducer.Size = new Size(484, 236);

            // Wedge group, with the wedge mode and help on its toolbar
            this.grpWedge = new SYTAREX.UI.Graphite.GroupBox();
            this.grpWedge.Caption = "$1106 Wedge";
            this.grpWedge.Dock = DockStyle.Top;
            this.toolbarWedge = new PlasticToolStrip();
            this.lblWedgeMode = new ToolStripLabel("$1106 Wedge");
            this.cmdWedgeMode = new ToolStripDropDownButton() { DisplayStyle = ToolStripItemDisplayStyle.ImageAndText };
            this.cmdHelp = new ToolStripButton() { DisplayStyle = ToolStripItemDisplayStyle.Image, Image = Properties.Resources.Help, Alignment = ToolStripItemAlignment.Right };
            this.cmdHelp.Click += new EventHandler(cmdHelp_Click);
            this.toolbarWedge.Items.AddRange(new ToolStripItem[] { lblWedgeMode, cmdWedgeMode, cmdHelp });
            this.toolbarWedge.Dock = DockStyle.Top;
            this.lblWedgePartNo = new Label() { Text = "$1435 Part Number", Location = new Point(3, 38), AutoSize = true };
            this.txtWedgePartNumber = new TextBox() { Location = new Point(106, 35), Size = new Size(339, 21) };
            this.txtWedgePartNumber.Leave += new EventHandler(UpdateDrawing);
            this.valWedgeVelocity = NewSlider("$1125 Velocity", UnitModes.Velocity, "mm/µs", 0f, 15f, 59);
            this.valWedgeVelocity.Format = "0.000";
            this.valLength = NewSlider("$1327 Wedge Length", UnitModes.Length, "mm", 0f, 200f, 80);
            this.valExitPoint = NewSlider("Exit Point", UnitModes.Length, "mm", 0f, 200f, 99);
            this.valTransducerInset = NewSlider("Transducer Inset", UnitModes.Length, "mm", 0f, 100f, 118);
            this.valWidth = NewSlider("$1318 Wedge Width", UnitModes.Length, "mm", 0f, 200f, 137);
            this.valFrontHeight = NewSlider("$1329 Front Height", UnitModes.Length, "mm", 0f, 200f, 156);
            this.valBackHeight = NewSlider("$1330 Back Height", UnitModes.Length, "mm", 0f, 200f, 175);
            this.valAngle = NewSlider("$1316 Wedge Angle", UnitModes.Angle, "°", 0f, 90f, 194);
            this.valRefractedAngle = NewSlider("$1079 Refracted Angle", UnitModes.Angle, "°", 0f, 90f, 213, true);
            this.colorWedgeLine = NewColor("Line", 2, 236);
            this.colorWedgeFill = NewColor("Fill", 82, 236);
            this.grpWedge.Controls.AddRange(new Control[] { toolbarWedge, lblWedgePartNo, txtWedgePartNumber, valWedgeVelocity, valLength, valExitPoint, valTransducerInset, valWidth, valFrontHeight, valBackHeight, valAngle, valRefractedAngle, colorWedgeLine, colorWedgeFill });
            this.grpWedge.Size = new Size(484, 257);

            // Beam group: beam colours and the calculated beam values
            this.groupBeam = new SYTAREX.UI.Graphite.GroupBox();
            this.groupBeam.Caption = "$1600 Beam";
            this.groupBeam.Dock = DockStyle.Top;
            this.panel1 = new Panel() { Location = new Point(3, 25), Size = new Size(170, 22) };
            this.ColorLine = NewColor("Line", 3, 0);
            this.ColorFill = NewColor("Fill", 84, 0);
            this.panel1.Controls.AddRange(new Control[] { ColorLine, ColorFill });
            this.valTransDBDrop = NewSlider("dB Drop", UnitModes.None, "dB", -40f, 0f, 72);
            this.valBeamSpread = NewSlider("$1212 Beam Spread", UnitModes.Angle, "°", 0f, 90f, 91, true);
            this.valNearField = NewSlider("$1266 Near Field", UnitModes.Length, "mm", 0f, 1000f, 110, true);
            this.groupBeam.Controls.AddRange(new Control[] { panel1, valTransDBDrop, valBeamSpread, valNearField });
            this.groupBeam.Size = new Size(484, 154);

            this.Controls.Add(this.groupBeam);
            this.Controls.Add(this.grpWedge);
            this.Controls.Add(this.groupTransducer);
            this.ResumeLayout(false);
        }
    }
}

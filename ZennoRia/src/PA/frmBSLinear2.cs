/*
 * Lets the user edit one linear phased-array beam set in a tool window whose controls are tied to
 * beam set properties by name through an ObjectBinder. When a bound control changes,
 * binder_BoundPropertyChanged reconfigures the crop slider, updates whether focus length can be
 * edited, requests a redraw and refreshes the beam info panel. The Beamset setter repoints the
 * binder and the info panel, LoadBeamsetProperties pushes the model's values into the controls,
 * and UpdateParameterBounds fits the beam set to its transducer before resetting slider limits. A
 * user close records an undo snapshot and hides the form for reuse.
 */
using ZennoRia.UTObjects.PhasedArray;
using SYTAREX.UI;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Services;
using System;
using System.Windows.Forms;

namespace ZennoRia.PA
{
	/// <summary>
	/// Tool Form for configuring Phased Array beamsets
	/// </summary>
	public class frmBSLinear2 : Form, IBeamForm
	{
		/// <summary>
		/// Holds the same object as Beamset, already typed as linear; the event lambdas and
		/// handlers read this field directly.
		/// </summary>
		private PABeamsetLinear _beamset;
		private SYTAREX.UI.Plastic.PlasticToolStrip toolbar;
		private SYTAREX.UI.Services.ObjectBinder binder;
		private SpinSlider valGate2Length;
		private SpinSlider valGateLength;
		private SpinSlider valGateStart;
		private SpinSlider valFocusLength;
		private SpinSlider valElementStep;
		private SpinSlider valRefractedAngle;
		private SpinSlider valTransducerStartElement;
		private SpinSlider valApertureElements;
		private SpinSlider valNumBeams;
		private SYTAREX.UI.ParameterPanel parameterPanel1;
		private ToolStripGatePicker toolStripGatePicker1;
		private ToolStripFocusPicker toolStripFocusPicker1;
		private ToolStripVelocityModePicker toolStripVelocityModePicker;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private ToolStripCropPicker toolStripCropPicker;
		private SYTAREX.UI.Popups.SuperTooltip toolTips;
		protected SpinSlider valCrop;
		private SYTAREX.UI.Plastic.ToolStripButtonEx btnVisibility;
		private ZennoRia.Controls.UTBeamStyle utBeamStyle;
		private SYTAREX.UI.Plastic.ToolStripDropDownButtonEx toolStripDropDownButton2;
		protected System.Windows.Forms.ToolStripMenuItem cmdExportFocalLaw;
		protected System.Windows.Forms.ToolStripMenuItem cmdShowAScan;
		protected System.Windows.Forms.ToolStripMenuItem cmdImportNDTData;
		private SYTAREX.UI.Plastic.ToolStripDropDownButtonEx displayOptions;
		protected SYTAREX.UI.Plastic.ToolStripCustomItems.ToolStripMenuItemEx cmdShowNearField;
		protected SYTAREX.UI.Plastic.ToolStripCustomItems.ToolStripMenuItemEx cmdShowBeamSpread;
		protected System.Windows.Forms.ToolStripSeparator sep6;
		private SYTAREX.UI.Plastic.ToolStripCustomItems.ToolStripMenuItemEx toolStripMenuItemEx1;
		private SYTAREX.UI.Plastic.ToolStripCustomItems.ToolStripMenuItemEx cmdReflectWeld;
		protected System.Windows.Forms.ToolStripSeparator sepRef;
		protected SYTAREX.UI.Plastic.ToolStripCustomItems.ToolStripMenuItemEx cmdShowElements;
		private SYTAREX.UI.ParameterPanel panelBeamInfo;
		private ZennoRia.UTObjects.PhasedArray.Beamsets.BeamInfoPanel beamInfoPanelBeamsetWrapper1;
		private ToolStripDataVisulization DataVisulization;

		/// <summary>
		/// The binder and toolTips are built with this container, so Dispose releases them along
		/// with it.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// InitializeComponent must run before the first Beamset assignment, because the setter
		/// uses binder, beamInfoPanelBeamsetWrapper1 and cmdShowAScan, which it creates.
		/// </summary>
		public frmBSLinear2()
		{
			InitializeComponent();
			this.displayOptions.DropDown.Closing += displayOptionsDropDownClosing;
			// A default beam set is assigned here so _beamset is never null once handlers can
			// fire.
			this.Beamset = new PABeamsetLinear();
			// This extra panel button is bound to "ShowHighlightedBeam" on whichever beam set the
			// binder has selected, so checking it writes that property like any other bound
			// control.
			var button = panelBeamInfo.AddCommandButton(Properties.Resources.HighlightedBeam, "", null);
			button.CheckOnClick = true;
			button.ShowButtonAlways = true;
			binder.SetProperty(button, "ShowHighlightedBeam");
			toolTips.SetToolTip(button, "Hilight Active Beam");

			
			// These handlers read _beamset when the event fires, so they follow any later Beamset
			// assignment.
			DataVisulization.OpenDataFile += (e) => _beamset.LoadNDTData();
			DataVisulization.RemoveDataSet += (e) => _beamset.ClearNDTData();
			DataVisulization.RefreshDataSet += (e) => _beamset.RefreshNDTData();
			DataVisulization.ShowAScan += (e) => _beamset.ShowNDTAscans() ;
			// The copy's result is stored back into NDTImport before the render request.
			DataVisulization.BoundPropertyChanged += (e) => { _beamset.NDTImport = DataVisulization.CopyDataVisulizationUIParams(_beamset.NDTImport); Controller.RequestRender(); };
		}
		/// <summary>
		/// The setter takes any PABeamset, and the getter returns the stored linear beam set under
		/// the base type.
		/// </summary>
		public PABeamset Beamset
		{
			get { return _beamset; }
			set
			{
				// The cast throws for any beam set that is not a PABeamsetLinear. The binder must
				// be pointed at the new object before the crop slider is reconfigured from it.
				_beamset = (PABeamsetLinear)value;
				binder.Select(_beamset);
				beamInfoPanelBeamsetWrapper1.Beamset = _beamset;
				CropTypeChanges();
				// With no probe, the A-scan command keeps its previous enabled state.
				if (_beamset.Probe != null)
					cmdShowAScan.Enabled = _beamset.Probe.Is2DModeForBeamsets;
			}
		} // Beamset

		/// <summary>
		/// Controls are localized before values are loaded, so the beam set values are copied into
		/// controls whose captions and tooltips are already localized.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			StaticLocalization.LocalizeControls(this, toolTips);
			StaticLocalization.LocalizeComponents(components);
			LoadBeamsetProperties();
		} // OnLoad

		private void frmBSLinear_FormClosing(object sender, FormClosingEventArgs e)
		{
			// An undo step is recorded on every close that is not part of disposal, including the
			// hide-only close.
			if (!this.Disposing)
				Controller.UndoSnapshot(string.Format("Edits to Beamset \"{0}\" Parameters", Beamset.Label), null);
			if (e.CloseReason == CloseReason.UserClosing)
			{
				// A user close only hides the form so the same instance can be shown again; other
				// close reasons let it close.
				e.Cancel = true;
				this.Hide();
				Controller.Focus();
			}
		}

		/// <summary>
		/// Attached to the Validate event of the start element, aperture, beam count, element step
		/// and refracted angle sliders, so all five run the same span check.
		/// </summary>
		private void ValidateParameters(object sender, SpinSlider.ValidationEventArgs args)
		{
			// Cancelling rejects the edited value whenever the element span overruns the probe or
			// the instrument.
			args.Cancel = !IsBeamsetValid();
		}

		/// <summary>
		/// Check that the beamset doesn't overrun the provided number of channels.
		/// </summary>
		/// <returns>true of transducer and channel collectively work</returns>
		private bool IsBeamsetValid()
		{
			// Last element the beam set drives, counting elements from 1. For example, start 1, 32
			// beams, step 1 and aperture 32 give 1 + 31×1 + 32 − 1 = 63, which must fit both the
			// transducer's element count and the instrument's PA channel count.
			int lastActiveElement = valTransducerStartElement.ValueInt + (valNumBeams.ValueInt - 1) * valElementStep.ValueInt + valApertureElements.ValueInt - 1;
			bool transducerValid = lastActiveElement <= Beamset.Probe.Transducer.TotalElements;
			bool channelsValid = false;
			int ch = Controller.Document.DrawingInfo.InstrumentPAChannels;
			int chLaw = Controller.Document.DrawingInfo.InstrumentLawChannels;
			// The span must also fit the instrument's PA channels, so the 63-element example
			// passes only with 63 or more channels.
			if (lastActiveElement <= ch) channelsValid = true;

			return transducerValid && channelsValid;
		}

		private void displayOptionsDropDownClosing(object sender, ToolStripDropDownClosingEventArgs e)
		{
			// Keeps the display options menu open after a click, so several toggles can be set in
			// one visit.
			if (e.CloseReason == ToolStripDropDownCloseReason.ItemClicked)
				e.Cancel = true;
		}

		private void frmBSLinear2_Load(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Runs after any bound control has written its value into the selected beam set.
		/// </summary>
		private void binder_BoundPropertyChanged(ObjectBinder sender, System.ComponentModel.Component objectChanged)
		{
			if (objectChanged is ToolStripCropPicker)
				CropTypeChanges();
			// Focus length is editable only while a focus type is set; this is checked after every
			// bound change.
			valFocusLength.Enabled = _beamset.FocusType != FocusTypes.None;
			RequestRender();
		} // binder_BoundPropertyChanged

		#region IBeamForm Members

		/// <summary>
		/// Redraws through the controller first, then updates the beam info panel from the model.
		/// </summary>
		public void RequestRender()
		{
			Controller.RequestRender();
			UpdateCalculatedProperties();
		} // RequestRender

		/// <summary>
		/// The helper receives both the beam set and the crop slider, so valCrop is reconfigured
		/// from the beam set's current state.
		/// </summary>
		private void CropTypeChanges()
		{
			BeamsetFormHelpers.CropTypeChangesHelper(_beamset, valCrop);
		} // CropTypeChanges

		/// <summary>
		/// The binder copies from the object chosen by binder.Select in the Beamset setter, so this
		/// must follow any Beamset assignment to show the new values.
		/// </summary>
		public void LoadBeamsetProperties()
		{
			this.binder.CopyObjectToUI(null);
			DataVisulization.SetDataVisulizationUIParams(_beamset.NDTImport);
			// The data toolbar item appears only when NDT data is loaded.
			DataVisulization.Visible = _beamset.NDTImport.HasData;
			CropTypeChanges();
			UpdateCalculatedProperties();
		} // LoadBeamsetProperties

		/// <summary>
		/// Nothing is saved here, because bound controls write into the beam set as they change.
		/// </summary>
		public void SaveBeamsetProperties()
		{
		} // SaveBeamsetProperties

		/// <summary>
		/// Only the beam info panel holds values computed from the model, and this refreshes it.
		/// </summary>
		public void UpdateCalculatedProperties()
		{
			beamInfoPanelBeamsetWrapper1.ModelToView();
		} // UpdateCalculatedProperties

		/// <summary>
		/// Call this after the probe or instrument changes, because fitting can alter the beam
		/// set's values and the slider limits depend on the transducer.
		/// </summary>
		public void UpdateParameterBounds()
		{
			// Fitting runs before the values are copied back, so the UI shows the fitted beam set.
			Beamset.FitToTransducer();
			LoadBeamsetProperties();
	
			// For a transducer with 64 elements, the start element, beam count and element step
			// sliders each get a maximum of 64.
			valTransducerStartElement.Max = Beamset.Probe.Transducer.TotalElements;
			valApertureElements.Max = Beamset.Probe.Transducer.TotalElements;
			valNumBeams.Max = Beamset.Probe.Transducer.TotalElements;
			valElementStep.Max = Beamset.Probe.Transducer.TotalElements;
			// This later assignment wins, so the aperture maximum ends up as the instrument's law
			// channel count, not the element count.
			valApertureElements.Max = Controller.Document.DrawingInfo.InstrumentLawChannels;
			// The same slider is relabelled according to wedge mode, while its bound property
			// stays "RefractedAngle".
			if (Beamset.Probe.WedgeMode == ProbeWedgeModes.Immersion)
				valRefractedAngle.Text = SYTAREX.UI.Services.StaticLocalization.GetLocalizedString("$1081 Alpha Angle");
			else
				valRefractedAngle.Text = SYTAREX.UI.Services.StaticLocalization.GetLocalizedString("$1079 Refracted Angle");

			// This repeats the rule in binder_BoundPropertyChanged, because fitting may have
			// changed the focus type without a bound edit.
			valFocusLength.Enabled = _beamset.FocusType != FocusTypes.None;

			// The form is repainted so the new labels and limits appear at once.
			this.Refresh();
		} // UpdateParameterBounds

		public void UpdateReadoutUnits()
		{
		}

		public void UpdateReadoutUnits(Control Parent)
		{
		} // UpdateReadoutUnits

		#endregion

		/// <summary>
		/// Focal law export is handed to the beam set itself.
		/// </summary>
		private void cmdExportFocalLaw_Click(object sender, EventArgs e)
		{
			Beamset.SaveFocalLaw();
		} // cmdExportFocalLaw_Click

		/// <summary>
		/// This does the same as the OpenDataFile handler set in the constructor.
		/// </summary>
		private void cmdImportNDTData_Click(object sender, EventArgs e)
		{
			Beamset.LoadNDTData();
		} // cmdImportNDTData_Click

		private void panelBeamInfo_StateChanged(object Sender)
		{
			// The form is resized to its contents when the info panel collapses or expands.
			ControlExtenders.SizeHeightToFitContents(this, true, 0);
		}

		/// <summary>
		/// The height is recomputed on every activation, so layout changes made while the form was
		/// hidden also take effect.
		/// </summary>
		private void frmBSLinear2_Activated(object sender, EventArgs e)
		{
			ControlExtenders.SizeHeightToFitContents(this, true, 0);
		}

		private void cmdShowAScan_Click(object sender, EventArgs e)
		{
			// Simulated data is loaded first so the A-scan view has data to show.
			Beamset.LoadNDTDataSimulation();
			Beamset.ShowNDTAscans();
			RequestRender();
		}

		/// <summary>
		/// Disposes the component container only when called with disposing true, then lets the
		/// base Form release itself.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Each SetProperty call pairs a control with a beam set property name, and all later value
		/// exchange goes through that pairing. Validate is wired on five sliders, but the focus and
		/// gate sliders have no Validate handler.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panelBeamInfo = new SYTAREX.UI.ParameterPanel();
			this.beamInfoPanelBeamsetWrapper1 = new ZennoRia.UTObjects.PhasedArray.Beamsets.BeamInfoPanel();
			this.utBeamStyle = new ZennoRia.Controls.UTBeamStyle();
			this.parameterPanel1 = new SYTAREX.UI.ParameterPanel();
			this.valCrop = new SYTAREX.UI.Graphite.SpinSlider();
			this.valTransducerStartElement = new SYTAREX.UI.Graphite.SpinSlider();
			this.valApertureElements = new SYTAREX.UI.Graphite.SpinSlider();
			this.valNumBeams = new SYTAREX.UI.Graphite.SpinSlider();
			this.valElementStep = new SYTAREX.UI.Graphite.SpinSlider();
			this.valRefractedAngle = new SYTAREX.UI.Graphite.SpinSlider();
			this.valFocusLength = new SYTAREX.UI.Graphite.SpinSlider();
			this.valGateStart = new SYTAREX.UI.Graphite.SpinSlider();
			this.valGateLength = new SYTAREX.UI.Graphite.SpinSlider();
			this.valGate2Length = new SYTAREX.UI.Graphite.SpinSlider();
			this.toolbar = new SYTAREX.UI.Plastic.PlasticToolStrip();
			this.btnVisibility = new SYTAREX.UI.Plastic.ToolStripButtonEx();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripDropDownButton2 = new SYTAREX.UI.Plastic.ToolStripDropDownButtonEx();
			this.cmdExportFocalLaw = new System.Windows.Forms.ToolStripMenuItem();
			this.cmdShowAScan = new System.Windows.Forms.ToolStripMenuItem();
			this.cmdImportNDTData = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripCropPicker = new ToolStripCropPicker();
			this.toolStripVelocityModePicker = new ToolStripVelocityModePicker();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripGatePicker1 = new ToolStripGatePicker();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripFocusPicker1 = new ToolStripFocusPicker();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.displayOptions = new SYTAREX.UI.Plastic.ToolStripDropDownButtonEx();
			this.cmdShowNearField = new SYTAREX.UI.Plastic.ToolStripCustomItems.ToolStripMenuItemEx();
			this.cmdShowBeamSpread = new SYTAREX.UI.Plastic.ToolStripCustomItems.ToolStripMenuItemEx();
			this.sep6 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItemEx1 = new SYTAREX.UI.Plastic.ToolStripCustomItems.ToolStripMenuItemEx();
			this.cmdReflectWeld = new SYTAREX.UI.Plastic.ToolStripCustomItems.ToolStripMenuItemEx();
			this.sepRef = new System.Windows.Forms.ToolStripSeparator();
			this.cmdShowElements = new SYTAREX.UI.Plastic.ToolStripCustomItems.ToolStripMenuItemEx();
			this.binder = new SYTAREX.UI.Services.ObjectBinder(this.components);
			this.toolTips = new SYTAREX.UI.Popups.SuperTooltip(this.components);
			this.DataVisulization = new ToolStripDataVisulization();
			this.panelBeamInfo.SuspendLayout();
			this.parameterPanel1.SuspendLayout();
			this.toolbar.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelBeamInfo
			// 
			this.panelBeamInfo.AllowCaptionEdit = false;
			this.panelBeamInfo.Checked = false;
			this.panelBeamInfo.Collapsed = false;
			this.panelBeamInfo.Controls.Add(this.beamInfoPanelBeamsetWrapper1);
			this.panelBeamInfo.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelBeamInfo.ExpandOnCheck = false;
			this.panelBeamInfo.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.panelBeamInfo.Image = null;
			this.panelBeamInfo.Location = new System.Drawing.Point(0, 241);
			this.panelBeamInfo.Name = "panelBeamInfo";
			this.panelBeamInfo.Padding = new System.Windows.Forms.Padding(4);
			this.panelBeamInfo.ShowCheckbox = false;
			this.panelBeamInfo.ShowCollapse = true;
			this.panelBeamInfo.ShowToolbar = true;
			this.panelBeamInfo.Size = new System.Drawing.Size(482, 322);
			this.panelBeamInfo.TabIndex = 6;
			this.panelBeamInfo.Text = "Beam Info";
			this.toolTips.SetToolTipImage(this.panelBeamInfo, null);
			this.panelBeamInfo.StateChanged += this.panelBeamInfo_StateChanged;
			// 
			// beamInfoPanelBeamsetWrapper1
			// 
			this.beamInfoPanelBeamsetWrapper1.BeamQualityVisible = true;
			this.beamInfoPanelBeamsetWrapper1.BeamSelectorVisible = true;
			this.beamInfoPanelBeamsetWrapper1.Beamset = null;
			this.beamInfoPanelBeamsetWrapper1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.beamInfoPanelBeamsetWrapper1.Location = new System.Drawing.Point(4, 34);
			this.beamInfoPanelBeamsetWrapper1.Name = "beamInfoPanelBeamsetWrapper1";
			this.beamInfoPanelBeamsetWrapper1.Size = new System.Drawing.Size(474, 250);
			this.beamInfoPanelBeamsetWrapper1.TabIndex = 159;
			this.toolTips.SetToolTipImage(this.beamInfoPanelBeamsetWrapper1, null);
			// 
			// utBeamStyle
			// 
			this.utBeamStyle.AutoSize = false;
			this.utBeamStyle.ClickThrough = true;
			this.utBeamStyle.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.utBeamStyle.Font = new System.Drawing.Font("Calibri", 10F);
			this.utBeamStyle.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
			this.utBeamStyle.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.utBeamStyle.Location = new System.Drawing.Point(0, 579);
			this.utBeamStyle.Name = "utBeamStyle";
			this.utBeamStyle.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Office2007;
			this.utBeamStyle.OverrideBackground = false;
			this.utBeamStyle.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
			this.binder.SetProperty(this.utBeamStyle, "RenderStyle,BeamLineColor,BeamFillColor,ColorShear,ColorCompress");
			this.utBeamStyle.RenderStyle = BeamRenderStyle.SolidBeam;
			this.utBeamStyle.ShowButtonAlways = true;
			this.utBeamStyle.ShowDropButtonAlways = false;
			this.utBeamStyle.Size = new System.Drawing.Size(482, 32);
			this.utBeamStyle.SuppressHighlighting = false;
			this.utBeamStyle.TabIndex = 5;
			this.utBeamStyle.Text = "utBeamStyle1";
			this.toolTips.SetToolTipImage(this.utBeamStyle, null);
			// 
			// parameterPanel1
			// 
			this.parameterPanel1.AllowCaptionEdit = false;
			this.parameterPanel1.Checked = false;
			this.parameterPanel1.Collapsed = false;
			this.parameterPanel1.Controls.Add(this.valCrop);
			this.parameterPanel1.Controls.Add(this.valTransducerStartElement);
			this.parameterPanel1.Controls.Add(this.valApertureElements);
			this.parameterPanel1.Controls.Add(this.valNumBeams);
			this.parameterPanel1.Controls.Add(this.valElementStep);
			this.parameterPanel1.Controls.Add(this.valRefractedAngle);
			this.parameterPanel1.Controls.Add(this.valFocusLength);
			this.parameterPanel1.Controls.Add(this.valGateStart);
			this.parameterPanel1.Controls.Add(this.valGateLength);
			this.parameterPanel1.Controls.Add(this.valGate2Length);
			this.parameterPanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.parameterPanel1.ExpandOnCheck = false;
			this.parameterPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.parameterPanel1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.parameterPanel1.Image = null;
			this.parameterPanel1.Location = new System.Drawing.Point(0, 32);
			this.parameterPanel1.Name = "parameterPanel1";
			this.parameterPanel1.Padding = new System.Windows.Forms.Padding(5, 4, 5, 4);
			this.parameterPanel1.ShowCheckbox = false;
			this.parameterPanel1.ShowCollapse = false;
			this.parameterPanel1.ShowToolbar = false;
			this.parameterPanel1.Size = new System.Drawing.Size(482, 209);
			this.parameterPanel1.TabIndex = 2;
			this.parameterPanel1.Text = "parameterPanel1";
			this.toolTips.SetToolTipImage(this.parameterPanel1, null);
			// 
			// valCrop
			// 
			this.valCrop.AllowMouseScrollWheel = true;
			this.valCrop.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.valCrop.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
			this.valCrop.CaptionWidth = 110;
			this.valCrop.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Normal;
			this.valCrop.FillVisible = true;
			this.valCrop.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.valCrop.Format = "0.0";
			this.valCrop.HardMax = 1E+07F;
			this.valCrop.HardMin = 0F;
			this.valCrop.HideDisabledText = false;
			this.valCrop.Image = null;
			this.valCrop.Increment = 1F;
			this.valCrop.Key = null;
			this.valCrop.Location = new System.Drawing.Point(5, 4);
			this.valCrop.Max = 100F;
			this.valCrop.MaximumSize = new System.Drawing.Size(115617, 16);
			this.valCrop.Min = 0F;
			this.valCrop.MinimumSize = new System.Drawing.Size(93, 16);
			this.valCrop.Name = "valCrop";
			this.valCrop.OverrideMax = true;
			this.binder.SetProperty(this.valCrop, "BeamCropValue");
			this.valCrop.ScaleValue = 0F;
			this.valCrop.ShowDisabledValue = true;
			this.valCrop.Size = new System.Drawing.Size(472, 16);
			this.valCrop.TabIndex = 154;
			this.valCrop.Text = "$1989 Crop";
			this.valCrop.TicSpace = 0F;
			this.toolTips.SetToolTipImage(this.valCrop, null);
			this.valCrop.UnitLabel = null;
			this.valCrop.UnitMode = SYTAREX.UI.UnitModes.Percent;
			this.valCrop.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
			this.valCrop.UnitWidth = 30;
			this.valCrop.Value = 0F;
			this.valCrop.ValueCM = 0F;
			this.valCrop.ValueDM = 0F;
			this.valCrop.ValueFT = 0F;
			this.valCrop.ValueIN = 0F;
			this.valCrop.ValueM = 0F;
			this.valCrop.ValueMM = 0F;
			// 
			// valTransducerStartElement
			// 
			this.valTransducerStartElement.AllowMouseScrollWheel = true;
			this.valTransducerStartElement.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.valTransducerStartElement.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
			this.valTransducerStartElement.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
			this.valTransducerStartElement.CaptionWidth = 110;
			this.valTransducerStartElement.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Normal;
			this.valTransducerStartElement.FillVisible = true;
			this.valTransducerStartElement.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.valTransducerStartElement.Format = "0";
			this.valTransducerStartElement.HardMax = 1E+07F;
			this.valTransducerStartElement.HardMin = -1E+07F;
			this.valTransducerStartElement.HideDisabledText = false;
			this.valTransducerStartElement.Image = null;
			this.valTransducerStartElement.Increment = 1F;
			this.valTransducerStartElement.Key = null;
			this.valTransducerStartElement.Location = new System.Drawing.Point(5, 24);
			this.valTransducerStartElement.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.valTransducerStartElement.Max = 255F;
			this.valTransducerStartElement.MaximumSize = new System.Drawing.Size(1750, 16);
			this.valTransducerStartElement.Min = 1F;
			this.valTransducerStartElement.MinimumSize = new System.Drawing.Size(35, 16);
			this.valTransducerStartElement.Name = "valTransducerStartElement";
			this.valTransducerStartElement.OverrideMax = false;
			this.binder.SetProperty(this.valTransducerStartElement, "StartElement");
			this.valTransducerStartElement.ScaleValue = 1F;
			this.valTransducerStartElement.ShowDisabledValue = true;
			this.valTransducerStartElement.Size = new System.Drawing.Size(472, 16);
			this.valTransducerStartElement.TabIndex = 143;
			this.valTransducerStartElement.Text = "$1076 Start Element";
			this.valTransducerStartElement.TicSpace = 0F;
			this.toolTips.SetToolTipImage(this.valTransducerStartElement, null);
			this.valTransducerStartElement.UnitLabel = "";
			this.valTransducerStartElement.UnitMode = SYTAREX.UI.UnitModes.None;
			this.valTransducerStartElement.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
			this.valTransducerStartElement.UnitWidth = 30;
			this.valTransducerStartElement.Value = 1F;
			this.valTransducerStartElement.ValueCM = 0.1F;
			this.valTransducerStartElement.ValueDM = 0.01F;
			this.valTransducerStartElement.ValueFT = 0.00328084F;
			this.valTransducerStartElement.ValueIN = 0.0393701F;
			this.valTransducerStartElement.ValueM = 0.001F;
			this.valTransducerStartElement.ValueMM = 1F;
			this.valTransducerStartElement.Validate += this.ValidateParameters;
			// 
			// valApertureElements
			// 
			this.valApertureElements.AllowMouseScrollWheel = true;
			this.valApertureElements.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.valApertureElements.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
			this.valApertureElements.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
			this.valApertureElements.CaptionWidth = 110;
			this.valApertureElements.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Normal;
			this.valApertureElements.FillVisible = true;
			this.valApertureElements.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.valApertureElements.Format = "0";
			this.valApertureElements.HardMax = 1E+07F;
			this.valApertureElements.HardMin = -1E+07F;
			this.valApertureElements.HideDisabledText = false;
			this.valApertureElements.Image = null;
			this.valApertureElements.Increment = 1F;
			this.valApertureElements.Key = null;
			this.valApertureElements.Location = new System.Drawing.Point(5, 44);
			this.valApertureElements.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.valApertureElements.Max = 255F;
			this.valApertureElements.MaximumSize = new System.Drawing.Size(1750, 16);
			this.valApertureElements.Min = 1F;
			this.valApertureElements.MinimumSize = new System.Drawing.Size(35, 16);
			this.valApertureElements.Name = "valApertureElements";
			this.valApertureElements.OverrideMax = false;
			this.binder.SetProperty(this.valApertureElements, "ApertureElements");
			this.valApertureElements.ScaleValue = 32F;
			this.valApertureElements.ShowDisabledValue = true;
			this.valApertureElements.Size = new System.Drawing.Size(472, 16);
			this.valApertureElements.TabIndex = 144;
			this.valApertureElements.Text = "$1077 Aperture Elements";
			this.valApertureElements.TicSpace = 0F;
			this.toolTips.SetToolTipImage(this.valApertureElements, null);
			this.valApertureElements.UnitLabel = "";
			this.valApertureElements.UnitMode = SYTAREX.UI.UnitModes.None;
			this.valApertureElements.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
			this.valApertureElements.UnitWidth = 30;
			this.valApertureElements.Value = 32F;
			this.valApertureElements.ValueCM = 3.2F;
			this.valApertureElements.ValueDM = 0.32F;
			this.valApertureElements.ValueFT = 0.1049869F;
			this.valApertureElements.ValueIN = 1.259843F;
			this.valApertureElements.ValueM = 0.032F;
			this.valApertureElements.ValueMM = 32F;
			this.valApertureElements.Validate += this.ValidateParameters;
			// 
			// valNumBeams
			// 
			this.valNumBeams.AllowMouseScrollWheel = true;
			this.valNumBeams.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.valNumBeams.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
			this.valNumBeams.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
			this.valNumBeams.CaptionWidth = 110;
			this.valNumBeams.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Normal;
			this.valNumBeams.FillVisible = true;
			this.valNumBeams.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.valNumBeams.Format = "0";
			this.valNumBeams.HardMax = 1E+07F;
			this.valNumBeams.HardMin = -1E+07F;
			this.valNumBeams.HideDisabledText = false;
			this.valNumBeams.Image = null;
			this.valNumBeams.Increment = 1F;
			this.valNumBeams.Key = null;
			this.valNumBeams.Location = new System.Drawing.Point(5, 64);
			this.valNumBeams.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.valNumBeams.Max = 255F;
			this.valNumBeams.MaximumSize = new System.Drawing.Size(1750, 16);
			this.valNumBeams.Min = 1F;
			this.valNumBeams.MinimumSize = new System.Drawing.Size(35, 16);
			this.valNumBeams.Name = "valNumBeams";
			this.valNumBeams.OverrideMax = false;
			this.binder.SetProperty(this.valNumBeams, "NumBeams");
			this.valNumBeams.ScaleValue = 32F;
			this.valNumBeams.ShowDisabledValue = true;
			this.valNumBeams.Size = new System.Drawing.Size(472, 16);
			this.valNumBeams.TabIndex = 145;
			this.valNumBeams.Text = "$1078 Number of Beams";
			this.valNumBeams.TicSpace = 0F;
			this.toolTips.SetToolTipImage(this.valNumBeams, null);
			this.valNumBeams.UnitLabel = "";
			this.valNumBeams.UnitMode = SYTAREX.UI.UnitModes.None;
			this.valNumBeams.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
			this.valNumBeams.UnitWidth = 30;
			this.valNumBeams.Value = 32F;
			this.valNumBeams.ValueCM = 3.2F;
			this.valNumBeams.ValueDM = 0.32F;
			this.valNumBeams.ValueFT = 0.1049869F;
			this.valNumBeams.ValueIN = 1.259843F;
			this.valNumBeams.ValueM = 0.032F;
			this.valNumBeams.ValueMM = 32F;
			this.valNumBeams.Validate += this.ValidateParameters;
			// 
			// valElementStep
			// 
			this.valElementStep.AllowMouseScrollWheel = true;
			this.valElementStep.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.valElementStep.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
			this.valElementStep.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
			this.valElementStep.CaptionWidth = 110;
			this.valElementStep.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Normal;
			this.valElementStep.FillVisible = true;
			this.valElementStep.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.valElementStep.Format = "0";
			this.valElementStep.HardMax = 1E+07F;
			this.valElementStep.HardMin = -1E+07F;
			this.valElementStep.HideDisabledText = false;
			this.valElementStep.Image = null;
			this.valElementStep.Increment = 1F;
			this.valElementStep.Key = null;
			this.valElementStep.Location = new System.Drawing.Point(5, 84);
			this.valElementStep.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.valElementStep.Max = 255F;
			this.valElementStep.MaximumSize = new System.Drawing.Size(1750, 16);
			this.valElementStep.Min = 1F;
			this.valElementStep.MinimumSize = new System.Drawing.Size(35, 16);
			this.valElementStep.Name = "valElementStep";
			this.valElementStep.OverrideMax = false;
			this.binder.SetProperty(this.valElementStep, "ElementStep");
			this.valElementStep.ScaleValue = 1F;
			this.valElementStep.ShowDisabledValue = true;
			this.valElementStep.Size = new System.Drawing.Size(472, 16);
			this.valElementStep.TabIndex = 146;
			this.valElementStep.Text = "$1136 Element Step";
			this.valElementStep.TicSpace = 0F;
			this.toolTips.SetToolTipImage(this.valElementStep, null);
			this.valElementStep.UnitLabel = "";
			this.valElementStep.UnitMode = SYTAREX.UI.UnitModes.None;
			this.valElementStep.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
			this.valElementStep.UnitWidth = 30;
			this.valElementStep.Value = 1F;
			this.valElementStep.ValueCM = 0.1F;
			this.valElementStep.ValueDM = 0.01F;
			this.valElementStep.ValueFT = 0.00328084F;
			this.valElementStep.ValueIN = 0.0393701F;
			this.valElementStep.ValueM = 0.001F;
			this.valElementStep.ValueMM = 1F;
			this.valElementStep.Validate += this.ValidateParameters;
			// 
			// valRefractedAngle
			// 
			this.valRefractedAngle.AllowMouseScrollWheel = true;
			this.valRefractedAngle.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.valRefractedAngle.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
			this.valRefractedAngle.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
			this.valRefractedAngle.CaptionWidth = 110;
			this.valRefractedAngle.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Normal;
			this.valRefractedAngle.FillVisible = true;
			this.valRefractedAngle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.valRefractedAngle.Format = "0.00";
			this.valRefractedAngle.HardMax = 89F;
			this.valRefractedAngle.HardMin = -89F;
			this.valRefractedAngle.HideDisabledText = false;
			this.valRefractedAngle.Image = null;
			this.valRefractedAngle.Increment = 1F;
			this.valRefractedAngle.Key = null;
			this.valRefractedAngle.Location = new System.Drawing.Point(5, 104);
			this.valRefractedAngle.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.valRefractedAngle.Max = 89F;
			this.valRefractedAngle.MaximumSize = new System.Drawing.Size(1750, 16);
			this.valRefractedAngle.Min = 0F;
			this.valRefractedAngle.MinimumSize = new System.Drawing.Size(35, 16);
			this.valRefractedAngle.Name = "valRefractedAngle";
			this.valRefractedAngle.OverrideMax = true;
			this.binder.SetProperty(this.valRefractedAngle, "RefractedAngle");
			this.valRefractedAngle.ScaleValue = 60F;
			this.valRefractedAngle.ShowDisabledValue = true;
			this.valRefractedAngle.Size = new System.Drawing.Size(472, 16);
			this.valRefractedAngle.TabIndex = 147;
			this.valRefractedAngle.Text = "$1079 Refracted Angle";
			this.valRefractedAngle.TicSpace = 0F;
			this.toolTips.SetToolTipImage(this.valRefractedAngle, null);
			this.valRefractedAngle.UnitLabel = "°";
			this.valRefractedAngle.UnitMode = SYTAREX.UI.UnitModes.Angle;
			this.valRefractedAngle.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
			this.valRefractedAngle.UnitWidth = 30;
			this.valRefractedAngle.Value = 60F;
			this.valRefractedAngle.ValueCM = 6F;
			this.valRefractedAngle.ValueDM = 0.6F;
			this.valRefractedAngle.ValueFT = 0.1968504F;
			this.valRefractedAngle.ValueIN = 2.362206F;
			this.valRefractedAngle.ValueM = 0.06F;
			this.valRefractedAngle.ValueMM = 60F;
			this.valRefractedAngle.Validate += this.ValidateParameters;
			// 
			// valFocusLength
			// 
			this.valFocusLength.AllowMouseScrollWheel = true;
			this.valFocusLength.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.valFocusLength.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
			this.valFocusLength.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
			this.valFocusLength.CaptionWidth = 110;
			this.valFocusLength.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Normal;
			this.valFocusLength.FillVisible = true;
			this.valFocusLength.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.valFocusLength.Format = "0.00";
			this.valFocusLength.HardMax = 1E+07F;
			this.valFocusLength.HardMin = -1E+07F;
			this.valFocusLength.HideDisabledText = true;
			this.valFocusLength.Image = null;
			this.valFocusLength.Increment = 1F;
			this.valFocusLength.Key = null;
			this.valFocusLength.Location = new System.Drawing.Point(5, 124);
			this.valFocusLength.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.valFocusLength.Max = 89F;
			this.valFocusLength.MaximumSize = new System.Drawing.Size(1750, 16);
			this.valFocusLength.Min = 0F;
			this.valFocusLength.MinimumSize = new System.Drawing.Size(35, 16);
			this.valFocusLength.Name = "valFocusLength";
			this.valFocusLength.OverrideMax = true;
			this.binder.SetProperty(this.valFocusLength, "FocusLength");
			this.valFocusLength.ScaleValue = 45F;
			this.valFocusLength.ShowDisabledValue = true;
			this.valFocusLength.Size = new System.Drawing.Size(472, 16);
			this.valFocusLength.TabIndex = 148;
			this.valFocusLength.Text = "$1588 Focus Length";
			this.valFocusLength.TicSpace = 0F;
			this.toolTips.SetToolTipImage(this.valFocusLength, null);
			this.valFocusLength.UnitLabel = "mm";
			this.valFocusLength.UnitMode = SYTAREX.UI.UnitModes.Length;
			this.valFocusLength.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
			this.valFocusLength.UnitWidth = 30;
			this.valFocusLength.Value = 45F;
			this.valFocusLength.ValueCM = 4.5F;
			this.valFocusLength.ValueDM = 0.45F;
			this.valFocusLength.ValueFT = 0.1476378F;
			this.valFocusLength.ValueIN = 1.771654F;
			this.valFocusLength.ValueM = 0.045F;
			this.valFocusLength.ValueMM = 45F;
			// 
			// valGateStart
			// 
			this.valGateStart.AllowMouseScrollWheel = true;
			this.valGateStart.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.valGateStart.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
			this.valGateStart.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
			this.valGateStart.CaptionWidth = 110;
			this.valGateStart.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Normal;
			this.valGateStart.FillVisible = true;
			this.valGateStart.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.valGateStart.Format = "0.00";
			this.valGateStart.HardMax = 1E+07F;
			this.valGateStart.HardMin = -1E+07F;
			this.valGateStart.HideDisabledText = false;
			this.valGateStart.Image = null;
			this.valGateStart.Increment = 1F;
			this.valGateStart.Key = null;
			this.valGateStart.Location = new System.Drawing.Point(5, 144);
			this.valGateStart.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.valGateStart.Max = 89F;
			this.valGateStart.MaximumSize = new System.Drawing.Size(1750, 16);
			this.valGateStart.Min = 0F;
			this.valGateStart.MinimumSize = new System.Drawing.Size(35, 16);
			this.valGateStart.Name = "valGateStart";
			this.valGateStart.OverrideMax = true;
			this.binder.SetProperty(this.valGateStart, "GateStart");
			this.valGateStart.ScaleValue = 45F;
			this.valGateStart.ShowDisabledValue = true;
			this.valGateStart.Size = new System.Drawing.Size(472, 16);
			this.valGateStart.TabIndex = 149;
			this.valGateStart.Text = "$1589 Gate Start";
			this.valGateStart.TicSpace = 0F;
			this.toolTips.SetToolTipImage(this.valGateStart, null);
			this.valGateStart.UnitLabel = "mm";
			this.valGateStart.UnitMode = SYTAREX.UI.UnitModes.Length;
			this.valGateStart.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
			this.valGateStart.UnitWidth = 30;
			this.valGateStart.Value = 45F;
			this.valGateStart.ValueCM = 4.5F;
			this.valGateStart.ValueDM = 0.45F;
			this.valGateStart.ValueFT = 0.1476378F;
			this.valGateStart.ValueIN = 1.771654F;
			this.valGateStart.ValueM = 0.045F;
			this.valGateStart.ValueMM = 45F;
			// 
			// valGateLength
			// 
			this.valGateLength.AllowMouseScrollWheel = true;
			this.valGateLength.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.valGateLength.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
			this.valGateLength.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
			this.valGateLength.CaptionWidth = 110;
			this.valGateLength.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Normal;
			this.valGateLength.FillVisible = true;
			this.valGateLength.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.valGateLength.Format = "0.00";
			this.valGateLength.HardMax = 1E+07F;
			this.valGateLength.HardMin = -1E+07F;
			this.valGateLength.HideDisabledText = false;
			this.valGateLength.Image = null;
			this.valGateLength.Increment = 1F;
			this.valGateLength.Key = null;
			this.valGateLength.Location = new System.Drawing.Point(5, 164);
			this.valGateLength.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.valGateLength.Max = 89F;
			this.valGateLength.MaximumSize = new System.Drawing.Size(1750, 16);
			this.valGateLength.Min = 0F;
			this.valGateLength.MinimumSize = new System.Drawing.Size(35, 16);
			this.valGateLength.Name = "valGateLength";
			this.valGateLength.OverrideMax = true;
			this.binder.SetProperty(this.valGateLength, "GateLength");
			this.valGateLength.ScaleValue = 45F;
			this.valGateLength.ShowDisabledValue = true;
			this.valGateLength.Size = new System.Drawing.Size(472, 16);
			this.valGateLength.TabIndex = 150;
			this.valGateLength.Text = "$1590 Gate Length";
			this.valGateLength.TicSpace = 0F;
			this.toolTips.SetToolTipImage(this.valGateLength, null);
			this.valGateLength.UnitLabel = "mm";
			this.valGateLength.UnitMode = SYTAREX.UI.UnitModes.Length;
			this.valGateLength.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
			this.valGateLength.UnitWidth = 30;
			this.valGateLength.Value = 45F;
			this.valGateLength.ValueCM = 4.5F;
			this.valGateLength.ValueDM = 0.45F;
			this.valGateLength.ValueFT = 0.1476378F;
			this.valGateLength.ValueIN = 1.771654F;
			this.valGateLength.ValueM = 0.045F;
			this.valGateLength.ValueMM = 45F;
			// 
			// valGate2Length
			// 
			this.valGate2Length.AllowMouseScrollWheel = true;
			this.valGate2Length.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.valGate2Length.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
			this.valGate2Length.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
			this.valGate2Length.CaptionWidth = 110;
			this.valGate2Length.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Normal;
			this.valGate2Length.FillVisible = true;
			this.valGate2Length.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.valGate2Length.Format = "0.00";
			this.valGate2Length.HardMax = 1E+07F;
			this.valGate2Length.HardMin = -1E+07F;
			this.valGate2Length.HideDisabledText = false;
			this.valGate2Length.Image = null;
			this.valGate2Length.Increment = 1F;
			this.valGate2Length.Key = null;
			this.valGate2Length.Location = new System.Drawing.Point(5, 184);
			this.valGate2Length.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.valGate2Length.Max = 89F;
			this.valGate2Length.MaximumSize = new System.Drawing.Size(1750, 16);
			this.valGate2Length.Min = 0F;
			this.valGate2Length.MinimumSize = new System.Drawing.Size(35, 16);
			this.valGate2Length.Name = "valGate2Length";
			this.valGate2Length.OverrideMax = true;
			this.binder.SetProperty(this.valGate2Length, "Gate2Length");
			this.valGate2Length.ScaleValue = 45F;
			this.valGate2Length.ShowDisabledValue = true;
			this.valGate2Length.Size = new System.Drawing.Size(472, 16);
			this.valGate2Length.TabIndex = 152;
			this.valGate2Length.Text = "$2312 Gate 2 Length";
			this.valGate2Length.TicSpace = 0F;
			this.toolTips.SetToolTipImage(this.valGate2Length, null);
			this.valGate2Length.UnitLabel = "mm";
			this.valGate2Length.UnitMode = SYTAREX.UI.UnitModes.Length;
			this.valGate2Length.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
			this.valGate2Length.UnitWidth = 30;
			this.valGate2Length.Value = 45F;
			this.valGate2Length.ValueCM = 4.5F;
			this.valGate2Length.ValueDM = 0.45F;
			this.valGate2Length.ValueFT = 0.1476378F;
			this.valGate2Length.ValueIN = 1.771654F;
			this.valGate2Length.ValueM = 0.045F;
			this.valGate2Length.ValueMM = 45F;
			// 
			// toolbar
			// 
			this.toolbar.AutoSize = false;
			this.toolbar.ClickThrough = true;
			this.toolbar.Font = new System.Drawing.Font("Calibri", 10F);
			this.toolbar.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
			this.toolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.btnVisibility,
			this.toolStripSeparator3,
			this.toolStripDropDownButton2,
			this.toolStripCropPicker,
			this.toolStripVelocityModePicker,
			this.toolStripSeparator1,
			this.toolStripGatePicker1,
			this.toolStripSeparator2,
			this.toolStripFocusPicker1,
			this.toolStripSeparator4,
			this.displayOptions,
			this.DataVisulization});
			this.toolbar.Location = new System.Drawing.Point(0, 0);
			this.toolbar.Name = "toolbar";
			this.toolbar.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Office2007;
			this.toolbar.OverrideBackground = false;
			this.toolbar.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
			this.toolbar.ShowButtonAlways = true;
			this.toolbar.ShowDropButtonAlways = false;
			this.toolbar.Size = new System.Drawing.Size(482, 32);
			this.toolbar.SuppressHighlighting = false;
			this.toolbar.TabIndex = 0;
			this.toolbar.Text = "plasticToolStrip1";
			this.toolTips.SetToolTipImage(this.toolbar, null);
			// 
			// btnVisibility
			// 
			this.btnVisibility.CheckOnClick = true;
			this.btnVisibility.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnVisibility.Image = Properties.Resources.BeamsetVisible;
			this.btnVisibility.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btnVisibility.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnVisibility.Name = "btnVisibility";
			this.binder.SetProperty(this.btnVisibility, "DisplayOnDrawing");
			this.btnVisibility.ShowButtonAlways = true;
			this.btnVisibility.Size = new System.Drawing.Size(23, 24);
			this.toolTips.SetToolTip(this.btnVisibility, "$1021 Toggle beamset visibility");
			this.toolTips.SetToolTipImage(this.btnVisibility, null);
			this.btnVisibility.Value = false;
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 27);
			this.toolTips.SetToolTipImage(this.toolStripSeparator3, null);
			// 
			// toolStripDropDownButton2
			// 
			this.toolStripDropDownButton2.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.toolStripDropDownButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripDropDownButton2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.cmdExportFocalLaw,
			this.cmdShowAScan,
			this.cmdImportNDTData});
			this.toolStripDropDownButton2.Image = Properties.Resources.ProbeMore;
			this.toolStripDropDownButton2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripDropDownButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripDropDownButton2.Name = "toolStripDropDownButton2";
			this.toolStripDropDownButton2.ShowButtonAlways = false;
			this.toolStripDropDownButton2.Size = new System.Drawing.Size(29, 24);
			this.toolTips.SetToolTipImage(this.toolStripDropDownButton2, null);
			// 
			// cmdExportFocalLaw
			// 
			this.cmdExportFocalLaw.Image = Properties.Resources.SaveFocalLaw;
			this.cmdExportFocalLaw.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.cmdExportFocalLaw.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cmdExportFocalLaw.Name = "cmdExportFocalLaw";
			this.cmdExportFocalLaw.Size = new System.Drawing.Size(214, 22);
			this.cmdExportFocalLaw.Text = "$2158 Export Focal Laws";
			this.toolTips.SetToolTip(this.cmdExportFocalLaw, "$2158 Export Focal Laws");
			this.toolTips.SetToolTipImage(this.cmdExportFocalLaw, null);
			this.cmdExportFocalLaw.Click += new System.EventHandler(this.cmdExportFocalLaw_Click);
			// 
			// cmdShowAScan
			// 
			this.cmdShowAScan.Image = Properties.Resources.AScan;
			this.cmdShowAScan.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.cmdShowAScan.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cmdShowAScan.Name = "cmdShowAScan";
			this.cmdShowAScan.Size = new System.Drawing.Size(214, 22);
			this.cmdShowAScan.Text = "A-Scan Simulator";
			this.toolTips.SetToolTipImage(this.cmdShowAScan, null);
			this.cmdShowAScan.Click += new System.EventHandler(this.cmdShowAScan_Click);
			// 
			// cmdImportNDTData
			// 
			this.cmdImportNDTData.Image = Properties.Resources.beamImport;
			this.cmdImportNDTData.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.cmdImportNDTData.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cmdImportNDTData.Name = "cmdImportNDTData";
			this.cmdImportNDTData.Size = new System.Drawing.Size(214, 22);
			this.cmdImportNDTData.Text = "$2329 Import NDT Data";
			this.toolTips.SetToolTipImage(this.cmdImportNDTData, null);
			this.cmdImportNDTData.Click += new System.EventHandler(this.cmdImportNDTData_Click);
			// 
			// toolStripCropPicker
			// 
			this.toolStripCropPicker.CropMode = MiraRa.BeamCropTypes.DepthDistanceFromWedge;
			this.toolStripCropPicker.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripCropPicker.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripCropPicker.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripCropPicker.Name = "toolStripCropPicker";
			this.binder.SetProperty(this.toolStripCropPicker, "BeamCropType");
			this.toolStripCropPicker.Size = new System.Drawing.Size(29, 24);
			this.toolTips.SetToolTip(this.toolStripCropPicker, "$2002 Crop Mode");
			this.toolTips.SetToolTipImage(this.toolStripCropPicker, null);
			// 
			// toolStripVelocityModePicker
			// 
			this.toolStripVelocityModePicker.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripVelocityModePicker.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripVelocityModePicker.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripVelocityModePicker.Name = "toolStripVelocityModePicker";
			this.binder.SetProperty(this.toolStripVelocityModePicker, "VelocityMode");
			this.toolStripVelocityModePicker.ShowBoth = false;
			this.toolStripVelocityModePicker.ShowCustom = false;
			this.toolStripVelocityModePicker.Size = new System.Drawing.Size(29, 24);
			this.toolTips.SetToolTip(this.toolStripVelocityModePicker, "$2299 Beam Mode");
			this.toolTips.SetToolTipImage(this.toolStripVelocityModePicker, null);
			this.toolStripVelocityModePicker.VelocityMode = MiraRa.VelocityModes.Shear;
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 27);
			this.toolTips.SetToolTipImage(this.toolStripSeparator1, null);
			// 
			// toolStripGatePicker1
			// 
			this.toolStripGatePicker1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripGatePicker1.GateType = GateTypes.None;
			this.toolStripGatePicker1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripGatePicker1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripGatePicker1.Name = "toolStripGatePicker1";
			this.binder.SetProperty(this.toolStripGatePicker1, "GateType");
			this.toolStripGatePicker1.Size = new System.Drawing.Size(51, 24);
			this.toolTips.SetToolTip(this.toolStripGatePicker1, "$1337 Display Gate");
			this.toolTips.SetToolTipImage(this.toolStripGatePicker1, null);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 27);
			this.toolTips.SetToolTipImage(this.toolStripSeparator2, null);
			// 
			// toolStripFocusPicker1
			// 
			this.toolStripFocusPicker1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripFocusPicker1.FocusType = FocusTypes.Depth;
			this.toolStripFocusPicker1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripFocusPicker1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripFocusPicker1.Name = "toolStripFocusPicker1";
			this.binder.SetProperty(this.toolStripFocusPicker1, "FocusType");
			this.toolStripFocusPicker1.Size = new System.Drawing.Size(51, 24);
			this.toolTips.SetToolTip(this.toolStripFocusPicker1, "$1336 Display Beam Focus");
			this.toolTips.SetToolTipImage(this.toolStripFocusPicker1, null);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(6, 27);
			this.toolTips.SetToolTipImage(this.toolStripSeparator4, null);
			// 
			// displayOptions
			// 
			this.displayOptions.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.displayOptions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.displayOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.cmdShowNearField,
			this.cmdShowBeamSpread,
			this.sep6,
			this.toolStripMenuItemEx1,
			this.cmdReflectWeld,
			this.sepRef,
			this.cmdShowElements});
			this.displayOptions.Image = Properties.Resources.DisplaySettings;
			this.displayOptions.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.displayOptions.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.displayOptions.Name = "displayOptions";
			this.displayOptions.ShowButtonAlways = false;
			this.displayOptions.Size = new System.Drawing.Size(29, 24);
			this.toolTips.SetToolTipImage(this.displayOptions, null);
			// 
			// cmdShowNearField
			// 
			this.cmdShowNearField.CheckOnClick = true;
			this.cmdShowNearField.Image = Properties.Resources.NearField;
			this.cmdShowNearField.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.cmdShowNearField.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cmdShowNearField.Name = "cmdShowNearField";
			this.binder.SetProperty(this.cmdShowNearField, "ShowNearField");
			this.cmdShowNearField.Size = new System.Drawing.Size(204, 22);
			this.cmdShowNearField.Text = "Display Nearfield";
			this.toolTips.SetToolTip(this.cmdShowNearField, "$1232 Display beam nearfield");
			this.toolTips.SetToolTipImage(this.cmdShowNearField, Properties.Resources.TipNearField);
			this.cmdShowNearField.Value = false;
			// 
			// cmdShowBeamSpread
			// 
			this.cmdShowBeamSpread.CheckOnClick = true;
			this.cmdShowBeamSpread.Image = Properties.Resources.BeamSpread;
			this.cmdShowBeamSpread.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.cmdShowBeamSpread.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cmdShowBeamSpread.Name = "cmdShowBeamSpread";
			this.binder.SetProperty(this.cmdShowBeamSpread, "ShowBeamSpread");
			this.cmdShowBeamSpread.Size = new System.Drawing.Size(204, 22);
			this.cmdShowBeamSpread.Text = "Display Beamspread";
			this.toolTips.SetToolTip(this.cmdShowBeamSpread, "$1233 Display beam spread");
			this.toolTips.SetToolTipImage(this.cmdShowBeamSpread, Properties.Resources.TipBeamSpread);
			this.cmdShowBeamSpread.Value = false;
			// 
			// sep6
			// 
			this.sep6.Name = "sep6";
			this.sep6.Size = new System.Drawing.Size(201, 6);
			this.toolTips.SetToolTipImage(this.sep6, null);
			// 
			// toolStripMenuItemEx1
			// 
			this.toolStripMenuItemEx1.CheckOnClick = true;
			this.toolStripMenuItemEx1.Image = Properties.Resources.BeamCatch;
			this.toolStripMenuItemEx1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripMenuItemEx1.Name = "toolStripMenuItemEx1";
			this.binder.SetProperty(this.toolStripMenuItemEx1, "ShowCatch");
			this.toolStripMenuItemEx1.Size = new System.Drawing.Size(204, 22);
			this.toolStripMenuItemEx1.Text = "Pitch Catch";
			this.toolTips.SetToolTip(this.toolStripMenuItemEx1, "$1378 Pitch Catch");
			this.toolTips.SetToolTipImage(this.toolStripMenuItemEx1, Properties.Resources.TipPitchCatch);
			this.toolStripMenuItemEx1.Value = false;
			// 
			// cmdReflectWeld
			// 
			this.cmdReflectWeld.CheckOnClick = true;
			this.cmdReflectWeld.Image = Properties.Resources.BeamReflectWeld;
			this.cmdReflectWeld.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.cmdReflectWeld.Name = "cmdReflectWeld";
			this.binder.SetProperty(this.cmdReflectWeld, "ReflectWeld");
			this.cmdReflectWeld.Size = new System.Drawing.Size(204, 22);
			this.cmdReflectWeld.Text = "Reflect Weld";
			this.toolTips.SetToolTip(this.cmdReflectWeld, "$1379 Reflect Off Weld");
			this.toolTips.SetToolTipImage(this.cmdReflectWeld, null);
			this.cmdReflectWeld.Value = false;
			// 
			// sepRef
			// 
			this.sepRef.Name = "sepRef";
			this.sepRef.Size = new System.Drawing.Size(201, 6);
			this.toolTips.SetToolTipImage(this.sepRef, null);
			// 
			// cmdShowElements
			// 
			this.cmdShowElements.CheckOnClick = true;
			this.cmdShowElements.Image = Properties.Resources.ShowElements;
			this.cmdShowElements.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.cmdShowElements.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cmdShowElements.Name = "cmdShowElements";
			this.binder.SetProperty(this.cmdShowElements, "ShowElements");
			this.cmdShowElements.Size = new System.Drawing.Size(204, 22);
			this.cmdShowElements.Text = "Display Element Usage";
			this.toolTips.SetToolTip(this.cmdShowElements, "$1662 Show Elements");
			this.toolTips.SetToolTipImage(this.cmdShowElements, null);
			this.cmdShowElements.Value = false;
			// 
			// binder
			// 
			this.binder.DiagOptions = SYTAREX.UI.Services.ObjectBinder.DiagOption.None;
			this.binder.BoundPropertyChanged += this.binder_BoundPropertyChanged;
			// 
			// toolTips
			// 
			this.toolTips.InitialDelay = 1000;
			this.toolTips.ShowDelay = 10000;
			// 
			// DataVisulization
			// 
			this.DataVisulization.Checked = true;
			this.DataVisulization.DataFileName = "Data File Name.ESNDT";
			this.DataVisulization.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.DataVisulization.FoldDataSet = true;
			this.DataVisulization.Gain = 0F;
			this.DataVisulization.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.DataVisulization.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.DataVisulization.IsSimulated = false;
			this.DataVisulization.Name = "DataVisulization";
			this.DataVisulization.ShowButtonAlways = false;
			this.DataVisulization.ShowDataSet = true;
			this.DataVisulization.Size = new System.Drawing.Size(32, 24);
			this.DataVisulization.Text = "toolStripDataVisulization1";
			this.DataVisulization.Threshold = 0F;
			this.toolTips.SetToolTipImage(this.DataVisulization, null);
			// 
			// frmBSLinear2
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(482, 611);
			this.Controls.Add(this.panelBeamInfo);
			this.Controls.Add(this.utBeamStyle);
			this.Controls.Add(this.parameterPanel1);
			this.Controls.Add(this.toolbar);
			this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBSLinear2";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "$1121 Linear Beamset Configuration";
			this.toolTips.SetToolTipImage(this, null);
			this.Activated += new System.EventHandler(this.frmBSLinear2_Activated);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmBSLinear_FormClosing);
			this.Load += new System.EventHandler(this.frmBSLinear2_Load);
			this.panelBeamInfo.ResumeLayout(false);
			this.parameterPanel1.ResumeLayout(false);
			this.toolbar.ResumeLayout(false);
			this.toolbar.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion
	}
}

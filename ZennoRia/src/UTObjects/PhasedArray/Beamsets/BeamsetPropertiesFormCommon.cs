/*
 * Base toolbar form that edits the display settings of one phased-array beamset held in _beamset,
 * which must be assigned through Beamset before any handler, SaveBeamsetProperties or
 * LoadBeamsetProperties runs, since they all dereference it. Control state moves into the model
 * through SaveBeamsetProperties and back out through LoadBeamsetProperties, and most handlers
 * follow a save-then-RequestRender pattern. RequestRender asks the global Controller to redraw and
 * then calls the virtual UpdateCalculatedProperties. Derived forms extend it through virtual hooks
 * such as OnAfterSetBeamset, UpdateGateLength and UpdateFocusLength. A custom beam selector lives
 * in a sticky side window that is shown only while the velocity mode is Custom.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using SYTAREX.Services;
using SYTAREX.UI;
using SYTAREX.UI.Misc;
using SYTAREX.UI.Plastic;
using SYTAREX.UI.Popups;
using SYTAREX.UI.Services;

using ZennoRia.PA;
using ZennoRia.Properties;

using MiraRa;
using static ZennoRia.PA.PABeamsetSpread;

namespace ZennoRia.UTObjects.PhasedArray.Beamsets
{
    /// <summary>
    /// Implements IBeamForm through the explicit forwarding members at the end of the class.
    /// </summary>
    public class BeamsetPropertiesFormCommon : TransparentMoveForm, IBeamForm
    {
      #region Declarations
      /// <summary>
      /// The beamset being edited; null until Beamset is set, and it is shared with
      /// _customBeamSelector.
      /// </summary>
      protected PABeamset _beamset;

      /// <summary>
      /// Sticky window wrapping _customBeamSelector; Save and Load set its Visible from the
      /// beamset's VelocityModeCustom flag.
      /// </summary>
      protected StickyWindow _customBeamSelectorWindow;
      protected CustomBeamSelector _customBeamSelector;
      private SuperTooltip toolTips;
      /// <summary>
      /// Style strip whose parameters are copied into the beamset on every save and whenever its
      /// Changed event fires.
      /// </summary>
      protected BeamStyle beamStyle;
      protected System.Windows.Forms.ToolStripButton cmdBeamsetVisible;
      protected System.Windows.Forms.ToolStripButton cmdShowNearField;
      protected System.Windows.Forms.ToolStripSeparator sep1;
      protected System.Windows.Forms.ToolStripSeparator sep2;
      protected System.Windows.Forms.ToolStripDropDownButton cmdFocusType;
      protected System.Windows.Forms.ToolStripSeparator sep4;
      protected System.Windows.Forms.ToolStripSeparator sepSpread;
      protected System.Windows.Forms.ToolStripSeparator sep6;
      protected System.Windows.Forms.ToolStripButton cmdShowBeamSpread;
      protected System.Windows.Forms.ToolStripButton cmdCatch;
      protected System.Windows.Forms.ToolStripButton cmdShowDimVPath;
      protected System.Windows.Forms.ToolStripButton cmdShowWeldRefAngle;
      protected System.Windows.Forms.ToolStripButton cmdShowDimBeamExitWeld;
      protected System.Windows.Forms.ToolStripButton cmdShowDimBeamExitWedge;
      protected System.Windows.Forms.ToolStripButton cmdShowDimSurfaceDistance;
      protected System.Windows.Forms.ToolStripSeparator sepRef;
      protected System.Windows.Forms.ToolStripButton cmdReflectWeld;
      protected PlasticToolStrip toolbar;
      protected ZennoRia.Controls.ElementUsageRenderer Preview;
      private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
      protected System.Windows.Forms.ToolStripButton cmdShowElements;
      protected System.Windows.Forms.ToolStripSeparator sepAScan;
      protected System.Windows.Forms.ToolStripButton cmdShowAScan;
      protected System.Windows.Forms.ToolStripDropDownButton cmdBeamMode;
      protected System.Windows.Forms.ToolStripMenuItem cmdBeamModeShear;
      protected System.Windows.Forms.ToolStripMenuItem cmdBeamModeCompression;
      protected ToolStripMenuItem cmdBeamModeBoth;
      protected System.Windows.Forms.ToolStripDropDownButton cmdCropMode;
      private System.Windows.Forms.ToolStripMenuItem cmdCropSkips;
      private System.Windows.Forms.ToolStripMenuItem cmdCropDistance;
      private System.Windows.Forms.ToolStripMenuItem cmdCropTime;
      private System.Windows.Forms.ToolStripMenuItem cmdCropSignal;
      protected System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
      /// <summary>
      /// One slider serves every crop type; its UnitMode together with its Key string encode which
      /// crop type is active, and SaveBeamsetProperties reads both back to rebuild BeamCropType.
      /// </summary>
      protected SYTAREX.UI.Graphite.SpinSlider valCrop;
      public HelpProvider theHelpProvider;
      private System.Windows.Forms.ToolStripSeparator sep7;
      protected System.Windows.Forms.ToolStripButton cmdCenterBeams;
      public System.Windows.Forms.ToolStripButton cmdUnfocused;
      protected System.Windows.Forms.ToolStripButton cmdShowWavelets;
      private System.Windows.Forms.ToolStripMenuItem distanceFromWedgeToolStripMenuItem;
      private System.Windows.Forms.ToolStripMenuItem timeFromWedgeToolStripMenuItem;
      protected System.Windows.Forms.ToolStripButton cmdShowWaveVisualization;
      protected System.Windows.Forms.ToolStripButton cmdShowPressureMap;
      private System.Windows.Forms.ToolStripButton toolStripButton1;
      protected ToolStripSeparator toolStripSeparator3;
      protected System.Windows.Forms.ToolStripButton cmdExportFocalLaw;
      protected System.Windows.Forms.ToolStripButton cmdShowFocusLines;
      private System.Windows.Forms.ToolStripMenuItem uniformToolStripMenuItem;
      private System.Windows.Forms.ToolStripMenuItem compoundSToolStripMenuItem;
      protected System.Windows.Forms.ToolStripDropDownButton cmdCompoundS;
      protected ToolStripMenuItem cmdBeamModeCustom;
      protected ToolStripButton cmdShowHighlightedBeam;
      private ToolStripDropDownButton cmdChooseGate;
      private ToolStripMenuItem depthDistanceFromWedge;
      /// <summary>
      /// Set by derived forms; cmdUnfocused is shown only when this is true and the focus type is
      /// not None.
      /// </summary>
      protected bool unfocusedButtonAllowed = false;
      private System.ComponentModel.IContainer components = null;

      #endregion
      /// <summary>
      /// InitializeComponent must run first because it creates toolStripButton1 and every other
      /// control touched here. The selector is created before StickyWindow wraps it, and the event
      /// is hooked last.
      /// </summary>
      public BeamsetPropertiesFormCommon() : base()
      {
          InitializeComponent();
          // The button that opens BeamsetTestForm appears only while a debugger is attached.
          toolStripButton1.Visible = Debugger.IsAttached;
          _customBeamSelector = new CustomBeamSelector();
          _customBeamSelectorWindow = StickyWindow.TransparentMove(this, _customBeamSelector);
          _customBeamSelector.ViewChanged += _customBeamSelector_ViewChanged;
      }

      /// <summary>
      /// A change in the selector's view is pushed through a full save, which calls CopyViewToModel
      /// when the mode is Custom, and then redrawn.
      /// </summary>
      void _customBeamSelector_ViewChanged(object sender, EventArgs e)
      {
          SaveBeamsetProperties();
          RequestRender();
      }

      /// <summary>
      /// Localization runs after base.OnLoad so that all designer controls exist. The focus and
      /// gate galleries are attached here, so their DropDown menus exist only after load, and
      /// OnFocusChanged and OnGateChanged close them.
      /// </summary>
      protected override void OnLoad(EventArgs e)
      {
          base.OnLoad(e);
          SYTAREX.UI.Services.StaticLocalization.LocalizeControls(this, toolTips);
          SYTAREX.UI.Services.StaticLocalization.LocalizeComponents(components);
          cmdFocusType.DropDown = GalleryConstructor.FocusGallery(OnFocusClicked);
          cmdChooseGate.DropDown = GalleryConstructor.GateGallery(OnGateClicked);
      }

        /// <summary>
        /// Gallery keys are parsed as GateTypes names; a key that does not parse is ignored and
        /// nothing changes.
        /// </summary>
        private void OnGateClicked(object sender, string key)
        {
            GateTypes res;
            if (Enum.TryParse(key, out res))
            {
                OnGateChanged(res);
            }
        }

        /// <summary>
        /// The setter stores the type and refreshes the icon and gate length. The Save then Load
        /// round trip pushes the model back into every control, and ParameterChanged saves again
        /// and triggers the render.
        /// </summary>
        private void OnGateChanged(GateTypes GateTypeIn)
        {
            GateType = GateTypeIn;
            cmdChooseGate.DropDown.Close();
            UpdateGateButton();
            SaveBeamsetProperties();
            LoadBeamsetProperties();
            ParameterChanged(null, null); // Have to call this to get the gate to change (Resets Max Depth/Distance in some cases!)
        }

        /// <summary>
        /// Same parsing rule as OnGateClicked, applied to FocusTypes keys.
        /// </summary>
        private void OnFocusClicked(object sender, string key)
        {
            FocusTypes res;
            if (Enum.TryParse(key, out res))
            {
                OnFocusChanged(res);
            }
        }

        /// <summary>
        /// Follows the same order as OnGateChanged; the setter has already called
        /// UpdateFocusButton, so the second call only repaints the same icon.
        /// </summary>
        private void OnFocusChanged(FocusTypes FocusTypeIn)
        {
            FocusType = FocusTypeIn;
            cmdFocusType.DropDown.Close();
            UpdateFocusButton();
            SaveBeamsetProperties();
            LoadBeamsetProperties();
            ParameterChanged(null, null); // Have to call this to get the focus to change (Resets Max Depth/Distance in some cases!)
        }

      #region Externally-Controllable UI Properties
      /// <summary>
      /// The gate type (Beamset.GateType) for this form
      /// </summary>
      [Browsable(false)]
      internal GateTypes GateType
      {
        get
        {
          return _beamset.GateType;
        }
        // Writes straight to the beamset, then refreshes the gate icon and the virtual
        // UpdateGateLength; it does not render.
        set
        {
          _beamset.GateType = value;
          UpdateGateType();
        }
      }

      /// <summary>
      /// The focus type (Beamset.FocusType) for this form
      /// </summary>
      [Browsable(false)]
      internal FocusTypes FocusType
      {
        get
        {
          return _beamset.FocusType;
        }
        // Writes straight to the beamset, then refreshes the focus icon and the virtual
        // UpdateFocusLength; it does not render.
        set
        {
          _beamset.FocusType = value;
          UpdateFocusType();
        }
      }

      /// <summary>
      /// The velocity mode (Beamset.VelocityMode) for this form
      /// </summary>
      [Browsable(false)]
      internal VelocityModes VelocityMode
      {
        get
        {
          return _beamset.VelocityMode;
        }
        // Besides storing the mode, UpdateToolbarState may force the beamset's visualization flags
        // to false.
        set
        {
          _beamset.VelocityMode = value;
          UpdateToolbarState();
        }
      }
      /// <summary>
      /// the property to get the beam crop type
      /// </summary>
      internal BeamCropTypes BeamCropType
      {
        get
        {
          return _beamset.BeamCropType;
        }
        // UpdateCropState also overwrites valCrop.Value with the beamset's BeamCropValue for the
        // new type.
        set
        {
            _beamset.BeamCropType = value;
            UpdateCropState();
        }
      }
      #endregion
      #region Event Handlers

      /// <summary>
      /// Any exception from saving or rendering is swallowed, so the drawing stays as it was and no
      /// message is shown.
      /// </summary>
      private void UpdateDrawing(object sender, EventArgs e)
      {
        try
        {
          SaveBeamsetProperties();
          RequestRender();
        }
        catch
        {
        }
      }

      /// <summary>
      /// Called after each Beamset assignment; the base does nothing.
      /// </summary>
      protected virtual void OnAfterSetBeamset()
      {

      }

      public virtual PABeamset Beamset
      {
          get
          {
              return _beamset;
          }
          set
          {
              // One assignment gives the form and the selector the same beamset. The setter does
              // not call LoadBeamsetProperties, so the controls keep their old state until
              // something loads them.
              _beamset = _customBeamSelector.Beamset = value;
              OnAfterSetBeamset();
          }
      }

      /// <summary>
      /// Requests a redraw from the Controller, then runs the virtual recalculation hook.
      /// </summary>
      public void RequestRender()
      {
          Controller.RequestRender();
          UpdateCalculatedProperties();
      }

      /// <summary>
      /// Copies the style into the beamset here, and UpdateDrawing copies it again as part of
      /// SaveBeamsetProperties.
      /// </summary>
      private void beamStyle_Changed(object sender, EventArgs e)
      {
          beamStyle.CopyParametersToBeamset(Beamset);
          UpdateDrawing(sender, e);
      }

      /// <summary>
      /// The probe's element selection is reset before the flags are saved, and property bounds are
      /// refreshed after the save so they see the new ShowElements value.
      /// </summary>
      private void cmdShowElements_Click(object sender, System.EventArgs e)
      {
          //Need to reset each time a new probe is selected
          _beamset.Probe.ResetShowElementsSelection();
          //New beamsets have both this and highlighted show enabled.  Only highlighted shows.  Fix.
          if (cmdShowElements.Checked && cmdShowHighlightedBeam.Visible && !cmdShowHighlightedBeam.Checked)
            cmdShowHighlightedBeam.Checked = true;

          SaveBeamsetProperties();
          _beamset.Probe.UpdatePropertyBounds();
          RequestRender();
      }

      /// <summary>
      /// Shared Click handler for most CheckOnClick buttons. ToolStripButton flips Checked before
      /// raising Click, so the save already sees the new state.
      /// </summary>
      private void ParameterChanged(object sender, EventArgs e)
      {
          SaveBeamsetProperties();
          RequestRender();
      }

      /// <summary>
      /// Load runs after the recalculation and the render so the toolbar shows any flags the
      /// beamset changed along the way.
      /// </summary>
      private void ToggleVisibilityChanged(object sender, EventArgs e)
      {
          SaveBeamsetProperties();
          _beamset.UpdateCalculatedProperties();
          RequestRender();
          LoadBeamsetProperties();
      }

      /// <summary>
      /// Sets the mode through the property, which already refreshes the toolbar icon, then saves
      /// and redraws.
      /// </summary>
      private void cmdVelocityShear_Click(object sender, EventArgs e)
      {
          VelocityMode = VelocityModes.Shear;
          SaveBeamsetProperties();
          RequestRender();
      }

      private void cmdVelocityCompression_Click(object sender, EventArgs e)
      {
          VelocityMode = VelocityModes.Compression;
          SaveBeamsetProperties();
          RequestRender();

      }

      /// <summary>
      /// Shear, Compression and Custom each get their own icon; any other mode, such as Both, gets
      /// the Both icon.
      /// </summary>
      private void UpdateToolbarState()
      {
        if (VelocityMode == VelocityModes.Shear)
            cmdBeamMode.Image = Resources.VelocityShear;
        else if (VelocityMode == VelocityModes.Compression)
            cmdBeamMode.Image = Resources.VelocityCompression;
        else if (VelocityMode == VelocityModes.Custom)
            cmdBeamMode.Image = Resources.VelocityCustom;
        else
            cmdBeamMode.Image = Resources.VelocityBoth;

        //This allows a setting to propagate even if a visualization addon is not present to service it
        if (!_beamset.Probe.VisualizationsAllowed)
        {
            // Each chained assignment clears the beamset flag and then disables the button with
            // the same false value. For example, WaveletShow true with VisualizationsAllowed false
            // ends up false in the model and greyed out in the toolbar.
            cmdShowWavelets.Enabled = _beamset.WaveletShow = false;
            cmdShowWaveVisualization.Enabled = _beamset.ShowWaveVisualization = false;
            cmdShowPressureMap.Enabled = _beamset.ShowPressureMap = false;
        }
        else
        {
            cmdShowWavelets.Enabled = true;
            cmdShowWaveVisualization.Enabled = true;
            cmdShowPressureMap.Enabled = true;
        }
      }

      /// <summary>
      /// The setter already refreshes the toolbar, and UpdateDrawing saves again before it renders;
      /// the beam-mode handlers below repeat the same order.
      /// </summary>
      private void cmdBeamModeShear_Click(object sender, EventArgs e)
      {
        VelocityMode = VelocityModes.Shear;
        SaveBeamsetProperties();
        UpdateToolbarState();
        UpdateDrawing(sender, e);
      }

      private void cmdBeamModeCompression_Click(object sender, EventArgs e)
      {
        VelocityMode = VelocityModes.Compression;
        SaveBeamsetProperties();
        UpdateToolbarState();
        UpdateDrawing(sender, e);
      }

      private void cmdBeamModeBoth_Click(object sender, EventArgs e)
      {
        VelocityMode = VelocityModes.Both;
        SaveBeamsetProperties();
        UpdateToolbarState();
        UpdateDrawing(sender, e);
      }

      /// <summary>
      /// The render style is set before the save so that the beamStyle copy at the end of
      /// SaveBeamsetProperties carries BySoundMode into the beamset. The save also shows the
      /// selector window and calls CopyViewToModel.
      /// </summary>
      private void cmdBeamModeCustom_Click(object sender, EventArgs e)
      {
          //User may not have a rich beam style, and may have forgotten about the custom beamsets and turn off elements.  Lets be cool!
          beamStyle.RenderStyle = BeamRenderStyle.BySoundMode;
          VelocityMode = VelocityModes.Custom;
          SaveBeamsetProperties();
          UpdateToolbarState();
          UpdateDrawing(sender, e);
      }
      #endregion
      #region UI Methods
      /// <summary>
      /// Saves the user's selected beamset properties to _beamset
      /// </summary>
      public virtual void SaveBeamsetProperties()
      {
        // Copies every toolbar toggle into the beamset. The wave-visualization and pressure-map
        // flags are not saved here; their handlers change the model directly.
        _beamset.DisplayOnDrawing = cmdBeamsetVisible.Checked;
        // These three read back through the form properties, which already return _beamset values,
        // so they keep the current model settings.
        _beamset.VelocityMode = VelocityMode;
        _beamset.FocusType = FocusType;
        _beamset.GateType = GateType;
        _beamset.ShowNearField = cmdShowNearField.Checked;
        _beamset.ShowBeamSpread = cmdShowBeamSpread.Checked;
        _beamset.ShowCatch = cmdCatch.Checked;
        _beamset.ShowWeldRefAngle = cmdShowWeldRefAngle.Checked;
        // The button means reflect, so its checked state is stored inverted as IgnoreWeld.
        _beamset.IgnoreWeld = !cmdReflectWeld.Checked;
        _beamset.ShowElements = cmdShowElements.Checked;
        _beamset.ShowCenterBeams = cmdCenterBeams.Checked;
        _beamset.FocusTypeUnfocused = cmdUnfocused.Checked;
        _beamset.WaveletShow = cmdShowWavelets.Checked;
        _beamset.ShowFocusLines = cmdShowFocusLines.Checked;

        _customBeamSelectorWindow.Visible = _beamset.VelocityModeCustom;
        // The selector's view is copied into the model only in Custom mode; in other modes the
        // selector's state is left untouched.
        if (VelocityMode == VelocityModes.Custom) _customBeamSelector.CopyViewToModel();
        
        _beamset.ShowHighlightedBeam = cmdShowHighlightedBeam.Checked;

        // Rebuilds the crop type from the slider. For example, Distance with Key "Transducer"
        // gives Distance, "Wedge" gives DistanceFromWedge, and any other key gives
        // DepthDistanceFromWedge. Time with any key but "Transducer" gives TimeFromWedge. A
        // UnitMode matching no case, such as the designer's None, leaves BeamCropType unchanged.
        switch (valCrop.UnitMode)
        {
            case UnitModes.Distance:
                _beamset.BeamCropType = valCrop.Key == "Transducer" ? BeamCropTypes.Distance : valCrop.Key == "Wedge" ? BeamCropTypes.DistanceFromWedge : BeamCropTypes.DepthDistanceFromWedge;
                break;
            case UnitModes.WDB:
                _beamset.BeamCropType = BeamCropTypes.Signal;
                break;
            case UnitModes.Skips:
                _beamset.BeamCropType = BeamCropTypes.Skips;
                break;
            case UnitModes.Time:
                _beamset.BeamCropType = valCrop.Key == "Transducer" ? BeamCropTypes.Time : BeamCropTypes.TimeFromWedge;
                break;
        }

        // The style goes last, so its parameters win over anything set above.
        beamStyle.CopyParametersToBeamset(_beamset);
      }

      /// <summary>
      /// Generates dimensions for the beamset; must be called when a beam or beamset property changes
      /// </summary>
      public virtual void UpdateCalculatedProperties()
      {
      }

      /// <summary>
      /// Updates the bounds (min/max) of all the fields in the object references
      /// </summary>
      public virtual void UpdateParameterBounds()
      {
      }

      /// <summary>
      /// Only direct children of the form are visited; a SpinSlider nested inside another container
      /// is not refreshed by this overload.
      /// </summary>
      public virtual void UpdateReadoutUnits()
      {
        foreach (Control child in Controls)
        {
          if (child is SYTAREX.UI.Graphite.SpinSlider)
          {
            ((child as SYTAREX.UI.Graphite.SpinSlider)).UpdateUnitState();
            ((child as SYTAREX.UI.Graphite.SpinSlider)).Invalidate();
          }
        }
      }

      /// <summary>
      /// The per-container overload does nothing in the base form.
      /// </summary>
      public virtual void UpdateReadoutUnits(Control Parent)
      {
      }

      /// <summary>
      /// Updates the UI based on the current properties in _beamset
      /// </summary>
      public virtual void LoadBeamsetProperties()
      {
        // Setting Checked does not raise Click, so loading does not re-enter the handlers. It does
        // raise CheckedChanged, which is not handled here.
        cmdBeamsetVisible.Checked = _beamset.DisplayOnDrawing;
        // These go through the form setters, so they also refresh the icons, the length hooks and
        // the toolbar enabled state.
        VelocityMode = _beamset.VelocityMode;
        FocusType = _beamset.FocusType;
        GateType = _beamset.GateType;
        cmdShowNearField.Checked = _beamset.ShowNearField;
        cmdShowBeamSpread.Checked = _beamset.ShowBeamSpread;
        cmdCatch.Checked = _beamset.ShowCatch;
        cmdShowWeldRefAngle.Checked = _beamset.ShowWeldRefAngle;
        cmdReflectWeld.Checked = !_beamset.IgnoreWeld;
        cmdShowElements.Checked = _beamset.ShowElements;
        // Focus lines can be toggled only while elements are shown.
        cmdShowFocusLines.Enabled = cmdShowElements.Checked;
        cmdCenterBeams.Checked = _beamset.ShowCenterBeams;
        cmdUnfocused.Checked = _beamset.FocusTypeUnfocused;
        cmdUnfocused.Visible = FocusType != FocusTypes.None && unfocusedButtonAllowed;
        cmdShowWavelets.Checked = _beamset.WaveletShow;
        cmdShowWaveVisualization.Checked = _beamset.ShowWaveVisualization;
        cmdShowPressureMap.Checked = _beamset.ShowPressureMap;
        cmdShowFocusLines.Checked = _beamset.ShowFocusLines;

        _customBeamSelectorWindow.Visible = _beamset.VelocityModeCustom;
        // In Custom mode the selector is refreshed from the model, the reverse of CopyViewToModel
        // in the save.
        if (VelocityMode == VelocityModes.Custom) _customBeamSelector.CopyModelToView();

        cmdShowHighlightedBeam.Checked = _beamset.ShowHighlightedBeam;

        // Runs last, so the slider mode, caption, Key and value follow the model's crop type.
        UpdateCropState();


      }

      /// <summary>
      /// Copies only the dimension toggles and ShowElements from a reference beamset into the
      /// controls; it neither saves nor renders.
      /// </summary>
      public void CopyParametersFromReferenceBeamset(PABeamsetReference Beamset)
      {
        cmdShowDimVPath.Checked = Beamset.ShowVPathDistance;
        cmdShowDimSurfaceDistance.Checked = Beamset.ShowSurfaceDistance;
        cmdShowDimBeamExitWedge.Checked = Beamset.ShowBeamExitWedgeDim;
        cmdShowDimBeamExitWeld.Checked = Beamset.ShowBeamExitWeldDim;

        cmdShowElements.Checked = Beamset.ShowElements;
        cmdShowFocusLines.Enabled = cmdShowElements.Checked;
      }
      /// <summary>
      /// Reverse of CopyParametersFromReferenceBeamset, writing the same five toggles into the
      /// reference beamset.
      /// </summary>
      public void CopyParametersToReferenceBeamset(PABeamsetReference Beamset)
      {
        Beamset.ShowVPathDistance = cmdShowDimVPath.Checked;
        Beamset.ShowSurfaceDistance = cmdShowDimSurfaceDistance.Checked;
        Beamset.ShowBeamExitWedgeDim = cmdShowDimBeamExitWedge.Checked;
        Beamset.ShowBeamExitWeldDim = cmdShowDimBeamExitWeld.Checked;
        Beamset.ShowElements = cmdShowElements.Checked;
      }

      private void UpdateFocusType()
      {
        UpdateFocusButton();
        UpdateFocusLength();
      }


      /// <summary>
      /// Depth, Projection and HalfPath each get their own icon; any other focus type gets FocusN.
      /// </summary>
      private void UpdateFocusButton()
      {
        if (FocusType == FocusTypes.Depth)
          cmdFocusType.Image = Resources.FocusD;
        else if (FocusType == FocusTypes.Projection)
          cmdFocusType.Image = Resources.FocusP;
        else if (FocusType == FocusTypes.HalfPath)
          cmdFocusType.Image = Resources.FocusH;
        else
          cmdFocusType.Image = Resources.FocusN;

      }

      private void UpdateGateType()
      {
        UpdateGateButton();
        UpdateGateLength();
      }

      /// <summary>
      /// Depth and HalfPath get their own icons; any other gate type gets GateN.
      /// </summary>
      private void UpdateGateButton()
      {
        if (GateType == GateTypes.Depth)
          cmdChooseGate.Image = Resources.GateD;
        else if (GateType == GateTypes.HalfPath)
        cmdChooseGate.Image = Resources.GateH;
        else
          cmdChooseGate.Image = Resources.GateN;

      }

      /// <summary>
      /// Updates the gate length based on the currently selected properties
      /// </summary>
      public virtual void UpdateGateLength()
      {
      }

      /// <summary>
      /// Updates the focus length based on the currently selected properties
      /// </summary>
      public virtual void UpdateFocusLength()
      {
      }

      private void cmdShowAScan_Click(object sender, EventArgs e)
      {
      }

      /// <summary>
      /// Reconfigures the shared slider for the crop type: skips up to 10, distances up to 300,
      /// time and signal up to 100. The Key strings set here must match the literals compared in
      /// SaveBeamsetProperties. Skips and Signal leave Key as it was, and the save does not read it
      /// for those modes.
      /// </summary>
      private void UpdateCropState()
      {

        if (_beamset.BeamCropType == BeamCropTypes.Skips)
        {
            cmdCropMode.Image = Resources.HalfSkip;
            valCrop.Text = $"{StaticLocalization.GetLocalizedString("$1989 Crop")} {StaticLocalization.GetLocalizedString("$1990 Skips")}";
            valCrop.UnitMode = UnitModes.Skips;
            valCrop.Max = 10;
        }
        else if (_beamset.BeamCropType == BeamCropTypes.Distance)
        {
            cmdCropMode.Image = Resources.Ruler;
            valCrop.Text = $"{StaticLocalization.GetLocalizedString("$1989 Crop")} {StaticLocalization.GetLocalizedString("$1991 Distance")}";
            valCrop.UnitMode = UnitModes.Distance;
            valCrop.Max = 300;
            valCrop.Key = "Transducer";
        }
        else if (_beamset.BeamCropType == BeamCropTypes.DistanceFromWedge)
        {
            cmdCropMode.Image = Resources.distanceFromWedge;
            valCrop.Text = $"{StaticLocalization.GetLocalizedString("$1989 Crop")} {StaticLocalization.GetLocalizedString("$1991 Distance")}";
            valCrop.UnitMode = UnitModes.Distance;
            valCrop.Max = 300;
            valCrop.Key = "Wedge";
        }
        else if (_beamset.BeamCropType == BeamCropTypes.DepthDistanceFromWedge)
        {
            cmdCropMode.Image = Resources.depthFromWedge;
            valCrop.Text = $"{StaticLocalization.GetLocalizedString("$1989 Crop")} {StaticLocalization.GetLocalizedString("$2303 Depth")}";
            valCrop.UnitMode = UnitModes.Distance;
            valCrop.Max = 300;
            valCrop.Key = "Wedge - Depth";
        }
        else if (_beamset.BeamCropType == BeamCropTypes.Time)
        {
            cmdCropMode.Image = Resources.Time;
            valCrop.Text = $"{StaticLocalization.GetLocalizedString("$1989 Crop")} {StaticLocalization.GetLocalizedString("$1992 Time")}";
            valCrop.UnitMode = UnitModes.Time;
            valCrop.Max = 100;
            valCrop.Key = "Transducer";
        }
        else if (_beamset.BeamCropType == BeamCropTypes.TimeFromWedge)
        {
            cmdCropMode.Image = Resources.timeFromWedge;
            valCrop.Text = $"{StaticLocalization.GetLocalizedString("$1989 Crop")} {StaticLocalization.GetLocalizedString("$1992 Time")}";
            valCrop.UnitMode = UnitModes.Time;
            valCrop.Max = 100;
            valCrop.Key = "Wedge";
        }
        else if (_beamset.BeamCropType == BeamCropTypes.Signal)
        {
            cmdCropMode.Image = Resources.AScanDisplayModeAttenuation;
            valCrop.Text = $"{StaticLocalization.GetLocalizedString("$1989 Crop")} {StaticLocalization.GetLocalizedString("$1993 Signal")}";
            valCrop.UnitMode = UnitModes.WDB;
            valCrop.Max = 100;
        }
        // Runs for every crop type, including one that matches no branch above, in which case only
        // the value changes.
        valCrop.Value = _beamset.BeamCropValue;
      }

      /// <summary>
      /// The crop menu handlers write the type straight into the model, then Load runs
      /// UpdateCropState to reconfigure the slider before the redraw.
      /// </summary>
      private void cmdCropSkips_Click(object sender, EventArgs e)
      {
          valCrop.Max = 8;
          _beamset.BeamCropType = BeamCropTypes.Skips;
          LoadBeamsetProperties();
          RequestRender();
      }

      private void cmdCropDistance_Click(object sender, EventArgs e)
      {
          _beamset.BeamCropType = BeamCropTypes.Distance;
          LoadBeamsetProperties();
          RequestRender();
      }

      private void cmdCropTime_Click(object sender, EventArgs e)
      {
          _beamset.BeamCropType = BeamCropTypes.Time;
          LoadBeamsetProperties();
          RequestRender();
      }

      private void cmdCropSignal_Click(object sender, EventArgs e)
      {
          _beamset.BeamCropType = BeamCropTypes.Signal;
          LoadBeamsetProperties();
          RequestRender();
      }

      /// <summary>
      /// Stores the slider value in the field for the active type. Both distance-from-wedge modes
      /// share BeamCropDistance and both time modes share BeamCropTime. Skips are truncated, so 2.7
      /// becomes 2. No save is done, so other controls are not re-read.
      /// </summary>
      private void CropChanged(object sender, EventArgs e)
      {
        if (_beamset.BeamCropType == BeamCropTypes.Skips) _beamset.NumSkips = (int)valCrop.Value;
        else if (_beamset.BeamCropType == BeamCropTypes.Distance) _beamset.BeamCropDistance = valCrop.Value;
        else if (_beamset.BeamCropType == BeamCropTypes.Time) _beamset.BeamCropTime = valCrop.Value;
        else if (_beamset.BeamCropType == BeamCropTypes.Signal) _beamset.BeamCropSignal = valCrop.Value;
        else if (_beamset.BeamCropType == BeamCropTypes.DistanceFromWedge) _beamset.BeamCropDistance = valCrop.Value;
        else if (_beamset.BeamCropType == BeamCropTypes.DepthDistanceFromWedge) _beamset.BeamCropDistance = valCrop.Value;
        else if (_beamset.BeamCropType == BeamCropTypes.TimeFromWedge) _beamset.BeamCropTime = valCrop.Value;
        RequestRender();
      }

      /// <summary>
      /// Bounds are refreshed after the save so they reflect the new ShowCenterBeams value.
      /// </summary>
      private void cmdCenterBeams_Click(object sender, EventArgs e)
      {
        SaveBeamsetProperties();
        _beamset.Probe.UpdatePropertyBounds();
        RequestRender();
      }

      /// <summary>
      /// Wired to cmdUnfocused, which has no CheckOnClick, so the check is flipped by hand before
      /// the save stores it in FocusTypeUnfocused.
      /// </summary>
      private void toolStripButton1_Click(object sender, EventArgs e)
      {
        cmdUnfocused.Checked = !cmdUnfocused.Checked;
        SaveBeamsetProperties();
        UpdateToolbarState();
        UpdateDrawing(sender, e);
      }

      /// <summary>
      /// Same pattern as the other crop menu handlers, for DistanceFromWedge.
      /// </summary>
      private void distanceFromWedgeToolStripMenuItem_Click(object sender, EventArgs e)
      {
       _beamset.BeamCropType = BeamCropTypes.DistanceFromWedge;
        LoadBeamsetProperties();
        RequestRender();
      }

      private void timeFromWedgeToolStripMenuItem_Click(object sender, EventArgs e)
      {
        _beamset.BeamCropType = BeamCropTypes.TimeFromWedge;
        LoadBeamsetProperties();
        RequestRender();
      }

      private void depthDistanceFromWedge_Click(object sender, EventArgs e)
      {
        _beamset.BeamCropType = BeamCropTypes.DepthDistanceFromWedge;
        LoadBeamsetProperties();
        RequestRender();
      }

      /// <summary>
      /// Without the A-scan module this only opens the add-on manager. Otherwise it flips the model
      /// flag directly, requests a computation when turning it on, and loads and renders both
      /// before and after the broadcast, so the toolbar matches whatever the broadcast changed.
      /// </summary>
      private void cmdShowWaveVisualization_Click_1(object sender, EventArgs e)
      {
        if (!Controller.MODULE_AScan)
        {
            Controller.View.ShowAddonManager();
        }
        else
        {
            _beamset.ShowWaveVisualization = !_beamset.ShowWaveVisualization;
            if (_beamset.ShowWaveVisualization) _beamset.RequestWaveVisualization();
            LoadBeamsetProperties();
            RequestRender();
            Controller.BroadcastUpdateCalculatedProperties();
            LoadBeamsetProperties();
            RequestRender();

            if (_beamset.ShowWaveVisualization) ZennoRia.Modules.Visualizations.frmExplanation.ShowForm();
        }
      }
        /// <summary>
        /// Flips the model flag directly and requests the map when turning it on. The second Load
        /// and render pick up changes made during BroadcastUpdateAllViews.
        /// </summary>
        private void cmdShowPressureMap_Click(object sender, EventArgs e)
      {
        _beamset.ShowPressureMap = !_beamset.ShowPressureMap;
        if(_beamset.ShowPressureMap) _beamset.RequestPressureMap();
        LoadBeamsetProperties();
        RequestRender();
        Controller.BroadcastUpdateAllViews();
        LoadBeamsetProperties();
        RequestRender();
      }

      /// <summary>
      /// Opens a separate test form bound to the current beamset; its button is shown only under a
      /// debugger.
      /// </summary>
      private void toolStripButton1_Click_1(object sender, EventArgs e)
      {
        BeamsetTestForm frm = new BeamsetTestForm();
        frm.Setup(_beamset);
        frm.Show();
      }

     
        /// <summary>
        /// Goes through the Beamset property, which returns the same object as _beamset.
        /// </summary>
        private void cmdExportFocalLaw_Click(object sender, EventArgs e)
        {
            Beamset.SaveFocalLaw();
        }

        private void cmdShowFocusLines_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Applies only to spread beamsets; for any other beamset type the click does nothing.
        /// FitToTransducer runs after the spacing flag changes so the spread is recomputed with the
        /// new spacing.
        /// </summary>
        private void uniformToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var sbeamset = _beamset as PABeamsetSpread;
            if (sbeamset != null)
            {
                sbeamset.CompoundS_Spacing = false;
                sbeamset.FitToTransducer();
                LoadBeamsetProperties();
                RequestRender();
            }
        }

        private void compoundSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var sbeamset = _beamset as PABeamsetSpread;
            if (sbeamset != null)
            {
                sbeamset.CompoundS_Spacing = true;
                sbeamset.FitToTransducer();
                LoadBeamsetProperties();
                RequestRender();
            }
        }

        /// <summary>
        /// The button has no CheckOnClick; the model flag is flipped and Load moves it onto the
        /// button.
        /// </summary>
        private void cmdShowHighlightedBeam_Click(object sender, EventArgs e)
        {
            _beamset.ShowHighlightedBeam = !_beamset.ShowHighlightedBeam;
            LoadBeamsetProperties();
            RequestRender();
        }
        /// <summary>
        /// A mismatch between the pressure-map button's enabled state and the probe's
        /// VisualizationsAllowed means the toolbar is stale. Only then is it rebuilt and repainted
        /// at once, so repeated calls cost little.
        /// </summary>
        public void MinorBeamsetUpdateHack()
        {
            if(cmdShowPressureMap.Enabled != _beamset.Probe.VisualizationsAllowed)
            {
                UpdateToolbarState();
                this.Refresh();
            }
        }

        #endregion

        
        #region Designer Methods
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The container owns toolTips, which was constructed with it, so disposing the
            // container disposes the tooltips too.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BeamsetPropertiesFormCommon));
            this.toolbar = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.cmdBeamsetVisible = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdExportFocalLaw = new System.Windows.Forms.ToolStripButton();
            this.sepAScan = new System.Windows.Forms.ToolStripSeparator();
            this.cmdShowAScan = new System.Windows.Forms.ToolStripButton();
            this.sep1 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdCropMode = new System.Windows.Forms.ToolStripDropDownButton();
            this.cmdCropSkips = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdCropDistance = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdCropTime = new System.Windows.Forms.ToolStripMenuItem();
            this.distanceFromWedgeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timeFromWedgeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.depthDistanceFromWedge = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdBeamMode = new System.Windows.Forms.ToolStripDropDownButton();
            this.cmdBeamModeShear = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdBeamModeCompression = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdBeamModeBoth = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdBeamModeCustom = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.sep2 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdFocusType = new System.Windows.Forms.ToolStripDropDownButton();
            this.sep4 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdChooseGate = new System.Windows.Forms.ToolStripDropDownButton();
            this.sepSpread = new System.Windows.Forms.ToolStripSeparator();
            this.cmdShowNearField = new System.Windows.Forms.ToolStripButton();
            this.cmdShowBeamSpread = new System.Windows.Forms.ToolStripButton();
            this.sep6 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdShowDimSurfaceDistance = new System.Windows.Forms.ToolStripButton();
            this.cmdShowDimVPath = new System.Windows.Forms.ToolStripButton();
            this.cmdShowDimBeamExitWedge = new System.Windows.Forms.ToolStripButton();
            this.cmdShowWeldRefAngle = new System.Windows.Forms.ToolStripButton();
            this.cmdShowDimBeamExitWeld = new System.Windows.Forms.ToolStripButton();
            this.sepRef = new System.Windows.Forms.ToolStripSeparator();
            this.cmdCatch = new System.Windows.Forms.ToolStripButton();
            this.cmdReflectWeld = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdShowElements = new System.Windows.Forms.ToolStripButton();
            this.cmdShowFocusLines = new System.Windows.Forms.ToolStripButton();
            this.sep7 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdCenterBeams = new System.Windows.Forms.ToolStripButton();
            this.cmdUnfocused = new System.Windows.Forms.ToolStripButton();
            this.cmdShowWavelets = new System.Windows.Forms.ToolStripButton();
            this.cmdShowWaveVisualization = new System.Windows.Forms.ToolStripButton();
            this.cmdShowPressureMap = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.cmdCompoundS = new System.Windows.Forms.ToolStripDropDownButton();
            this.uniformToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.compoundSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdShowHighlightedBeam = new System.Windows.Forms.ToolStripButton();
            this.cmdCropSignal = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTips = new SYTAREX.UI.Popups.SuperTooltip(this.components);
            this.valCrop = new SYTAREX.UI.Graphite.SpinSlider();
            this.Preview = new ZennoRia.Controls.ElementUsageRenderer();
            this.beamStyle = new ZennoRia.BeamStyle();
            this.theHelpProvider = new System.Windows.Forms.HelpProvider();
            this.toolbar.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolbar
            // 
            this.toolbar.AutoSize = false;
            this.toolbar.ClickThrough = true;
            this.toolbar.Font = new System.Drawing.Font("Calibri", 10F);
            this.toolbar.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.toolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdBeamsetVisible,
            this.toolStripSeparator3,
            this.cmdExportFocalLaw,
            this.sepAScan,
            this.cmdShowAScan,
            this.sep1,
            this.cmdCropMode,
            this.cmdBeamMode,
            this.toolStripSeparator2,
            this.sep2,
            this.cmdFocusType,
            this.sep4,
            this.cmdChooseGate,
            this.sepSpread,
            this.cmdShowNearField,
            this.cmdShowBeamSpread,
            this.sep6,
            this.cmdShowDimSurfaceDistance,
            this.cmdShowDimVPath,
            this.cmdShowDimBeamExitWedge,
            this.cmdShowWeldRefAngle,
            this.cmdShowDimBeamExitWeld,
            this.sepRef,
            this.cmdCatch,
            this.cmdReflectWeld,
            this.toolStripSeparator1,
            this.cmdShowElements,
            this.cmdShowFocusLines,
            this.sep7,
            this.cmdCenterBeams,
            this.cmdUnfocused,
            this.cmdShowWavelets,
            this.cmdShowWaveVisualization,
            this.cmdShowPressureMap,
            this.toolStripButton1,
            this.cmdCompoundS,
            this.cmdShowHighlightedBeam});
            this.toolbar.Location = new System.Drawing.Point(0, 0);
            this.toolbar.Name = "toolbar";
            this.toolbar.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Gradient;
            this.toolbar.OverrideBackground = false;
            this.toolbar.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.toolbar.ShowButtonAlways = true;
            this.toolbar.ShowDropButtonAlways = false;
            this.toolbar.ShowItemToolTips = false;
            this.toolbar.Size = new System.Drawing.Size(778, 30);
            this.toolbar.SuppressHighlighting = false;
            this.toolbar.TabIndex = 0;
            this.toolbar.Text = "plasticToolStrip1";
            this.toolTips.SetToolTipImage(this.toolbar, null);
            // 
            // cmdBeamsetVisible
            // 
            this.cmdBeamsetVisible.CheckOnClick = true;
            this.cmdBeamsetVisible.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdBeamsetVisible.Image = Resources.BeamsetVisible;
            this.cmdBeamsetVisible.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdBeamsetVisible.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdBeamsetVisible.Name = "cmdBeamsetVisible";
            this.cmdBeamsetVisible.Size = new System.Drawing.Size(23, 22);
            this.cmdBeamsetVisible.Text = "toolStripButton1";
            this.toolTips.SetToolTip(this.cmdBeamsetVisible, "$1021 Toggle beamset visibility");
            this.toolTips.SetToolTipImage(this.cmdBeamsetVisible, null);
            this.cmdBeamsetVisible.Click += new System.EventHandler(this.ToggleVisibilityChanged);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            this.toolTips.SetToolTipImage(this.toolStripSeparator3, null);
            // 
            // cmdExportFocalLaw
            // 
            this.cmdExportFocalLaw.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdExportFocalLaw.Image = Resources.SaveFocalLaw;
            this.cmdExportFocalLaw.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdExportFocalLaw.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdExportFocalLaw.Name = "cmdExportFocalLaw";
            this.cmdExportFocalLaw.Size = new System.Drawing.Size(23, 22);
            this.cmdExportFocalLaw.Text = "toolStripButton2";
            this.toolTips.SetToolTip(this.cmdExportFocalLaw, "$2158 Export Focal Laws");
            this.toolTips.SetToolTipImage(this.cmdExportFocalLaw, null);
            this.cmdExportFocalLaw.Click += new System.EventHandler(this.cmdExportFocalLaw_Click);
            // 
            // sepAScan
            // 
            this.sepAScan.Name = "sepAScan";
            this.sepAScan.Size = new System.Drawing.Size(6, 25);
            this.toolTips.SetToolTipImage(this.sepAScan, null);
            this.sepAScan.Visible = false;
            // 
            // cmdShowAScan
            // 
            this.cmdShowAScan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdShowAScan.Image = Resources.AScan;
            this.cmdShowAScan.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdShowAScan.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdShowAScan.Name = "cmdShowAScan";
            this.cmdShowAScan.Size = new System.Drawing.Size(23, 22);
            this.toolTips.SetToolTip(this.cmdShowAScan, "$1804 Display A-Scan");
            this.toolTips.SetToolTipImage(this.cmdShowAScan, Resources.A_Scan);
            this.cmdShowAScan.Visible = false;
            this.cmdShowAScan.Click += new System.EventHandler(this.cmdShowAScan_Click);
            // 
            // sep1
            // 
            this.sep1.Name = "sep1";
            this.sep1.Size = new System.Drawing.Size(6, 25);
            this.toolTips.SetToolTipImage(this.sep1, null);
            // 
            // cmdCropMode
            // 
            this.cmdCropMode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdCropMode.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdCropSkips,
            this.cmdCropDistance,
            this.cmdCropTime,
            this.distanceFromWedgeToolStripMenuItem,
            this.timeFromWedgeToolStripMenuItem,
            this.depthDistanceFromWedge});
            this.cmdCropMode.Image = ((System.Drawing.Image)(resources.GetObject("cmdCropMode.Image")));
            this.cmdCropMode.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdCropMode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdCropMode.Name = "cmdCropMode";
            this.cmdCropMode.Size = new System.Drawing.Size(29, 22);
            this.cmdCropMode.Text = "$2002 Crop Mode";
            this.toolTips.SetToolTip(this.cmdCropMode, "Crop Mode\nThe crop mode allows the user to contol how much of the beam path to di" +
        "splay.  There are 4 methods than can be used to crop beams:\nSkips\nDistance\nTime" +
        "\nSignal");
            this.toolTips.SetToolTipImage(this.cmdCropMode, null);
            // 
            // cmdCropSkips
            // 
            this.cmdCropSkips.Image = global::ZennoRia.Properties.Resources.HalfSkip;
            this.cmdCropSkips.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdCropSkips.Name = "cmdCropSkips";
            this.cmdCropSkips.Size = new System.Drawing.Size(250, 22);
            this.cmdCropSkips.Text = "$1990 Skips";
            this.toolTips.SetToolTipImage(this.cmdCropSkips, null);
            this.cmdCropSkips.Click += new System.EventHandler(this.cmdCropSkips_Click);
            // 
            // cmdCropDistance
            // 
            this.cmdCropDistance.Image = global::ZennoRia.Properties.Resources.Ruler;
            this.cmdCropDistance.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdCropDistance.Name = "cmdCropDistance";
            this.cmdCropDistance.Size = new System.Drawing.Size(250, 22);
            this.cmdCropDistance.Text = "$2192 Distance From Elements";
            this.toolTips.SetToolTipImage(this.cmdCropDistance, null);
            this.cmdCropDistance.Click += new System.EventHandler(this.cmdCropDistance_Click);
            // 
            // cmdCropTime
            // 
            this.cmdCropTime.Image = global::ZennoRia.Properties.Resources.Time;
            this.cmdCropTime.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdCropTime.Name = "cmdCropTime";
            this.cmdCropTime.Size = new System.Drawing.Size(250, 22);
            this.cmdCropTime.Text = "$2193 Time From Elements";
            this.toolTips.SetToolTipImage(this.cmdCropTime, null);
            this.cmdCropTime.Click += new System.EventHandler(this.cmdCropTime_Click);
            // 
            // distanceFromWedgeToolStripMenuItem
            // 
            this.distanceFromWedgeToolStripMenuItem.Image = global::ZennoRia.Properties.Resources.distanceFromWedge;
            this.distanceFromWedgeToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.distanceFromWedgeToolStripMenuItem.Name = "distanceFromWedgeToolStripMenuItem";
            this.distanceFromWedgeToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
            this.distanceFromWedgeToolStripMenuItem.Text = "$2184 Distance From Interface";
            this.toolTips.SetToolTipImage(this.distanceFromWedgeToolStripMenuItem, null);
            this.distanceFromWedgeToolStripMenuItem.Click += new System.EventHandler(this.distanceFromWedgeToolStripMenuItem_Click);
            // 
            // timeFromWedgeToolStripMenuItem
            // 
            this.timeFromWedgeToolStripMenuItem.Image = global::ZennoRia.Properties.Resources.timeFromWedge;
            this.timeFromWedgeToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.timeFromWedgeToolStripMenuItem.Name = "timeFromWedgeToolStripMenuItem";
            this.timeFromWedgeToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
            this.timeFromWedgeToolStripMenuItem.Text = "$2185 Time From Interface";
            this.toolTips.SetToolTipImage(this.timeFromWedgeToolStripMenuItem, null);
            this.timeFromWedgeToolStripMenuItem.Click += new System.EventHandler(this.timeFromWedgeToolStripMenuItem_Click);
            // 
            // depthDistanceFromWedge
            // 
            this.depthDistanceFromWedge.Image = global::ZennoRia.Properties.Resources.depthFromWedge;
            this.depthDistanceFromWedge.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.depthDistanceFromWedge.Name = "depthDistanceFromWedge";
            this.depthDistanceFromWedge.Size = new System.Drawing.Size(250, 22);
            this.depthDistanceFromWedge.Text = "$2304 Depth From Interface";
            this.toolTips.SetToolTipImage(this.depthDistanceFromWedge, null);
            this.depthDistanceFromWedge.Click += new System.EventHandler(this.depthDistanceFromWedge_Click);
            // 
            // cmdBeamMode
            // 
            this.cmdBeamMode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdBeamMode.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdBeamModeShear,
            this.cmdBeamModeCompression,
            this.cmdBeamModeBoth,
            this.cmdBeamModeCustom});
            this.cmdBeamMode.Image = Resources.VelocityShear;
            this.cmdBeamMode.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdBeamMode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdBeamMode.Name = "cmdBeamMode";
            this.cmdBeamMode.Size = new System.Drawing.Size(29, 22);
            this.toolTips.SetToolTip(this.cmdBeamMode, "$2299 Beam Mode");
            this.toolTips.SetToolTipImage(this.cmdBeamMode, null);
            // 
            // cmdBeamModeShear
            // 
            this.cmdBeamModeShear.Image = Resources.VelocityShear;
            this.cmdBeamModeShear.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdBeamModeShear.Name = "cmdBeamModeShear";
            this.cmdBeamModeShear.Size = new System.Drawing.Size(185, 22);
            this.cmdBeamModeShear.Text = "$1995 Shear";
            this.toolTips.SetToolTipImage(this.cmdBeamModeShear, null);
            this.cmdBeamModeShear.Click += new System.EventHandler(this.cmdBeamModeShear_Click);
            // 
            // cmdBeamModeCompression
            // 
            this.cmdBeamModeCompression.Image = Resources.VelocityCompression;
            this.cmdBeamModeCompression.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdBeamModeCompression.Name = "cmdBeamModeCompression";
            this.cmdBeamModeCompression.Size = new System.Drawing.Size(185, 22);
            this.cmdBeamModeCompression.Text = "$1996 Compression";
            this.toolTips.SetToolTipImage(this.cmdBeamModeCompression, null);
            this.cmdBeamModeCompression.Click += new System.EventHandler(this.cmdBeamModeCompression_Click);
            // 
            // cmdBeamModeBoth
            // 
            this.cmdBeamModeBoth.Image = Resources.VelocityBoth;
            this.cmdBeamModeBoth.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdBeamModeBoth.Name = "cmdBeamModeBoth";
            this.cmdBeamModeBoth.Size = new System.Drawing.Size(185, 22);
            this.cmdBeamModeBoth.Text = "$1997 Both";
            this.toolTips.SetToolTipImage(this.cmdBeamModeBoth, null);
            this.cmdBeamModeBoth.Visible = false;
            this.cmdBeamModeBoth.Click += new System.EventHandler(this.cmdBeamModeBoth_Click);
            // 
            // cmdBeamModeCustom
            // 
            this.cmdBeamModeCustom.Image = Resources.VelocityCustom;
            this.cmdBeamModeCustom.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdBeamModeCustom.Name = "cmdBeamModeCustom";
            this.cmdBeamModeCustom.Size = new System.Drawing.Size(185, 22);
            this.cmdBeamModeCustom.Text = "$2277 Custom";
            this.toolTips.SetToolTipImage(this.cmdBeamModeCustom, null);
            this.cmdBeamModeCustom.Visible = false;
            this.cmdBeamModeCustom.Click += new System.EventHandler(this.cmdBeamModeCustom_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            this.toolTips.SetToolTipImage(this.toolStripSeparator2, null);
            // 
            // sep2
            // 
            this.sep2.Name = "sep2";
            this.sep2.Size = new System.Drawing.Size(6, 25);
            this.toolTips.SetToolTipImage(this.sep2, null);
            // 
            // cmdFocusType
            // 
            this.cmdFocusType.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdFocusType.Image = Resources.FocusH;
            this.cmdFocusType.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdFocusType.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdFocusType.Name = "cmdFocusType";
            this.cmdFocusType.Size = new System.Drawing.Size(51, 22);
            this.cmdFocusType.Text = "toolStripDropDownButton1";
            this.toolTips.SetToolTip(this.cmdFocusType, "$1336 BeamFocus");
            this.toolTips.SetToolTipImage(this.cmdFocusType, null);
            // 
            // sep4
            // 
            this.sep4.Name = "sep4";
            this.sep4.Size = new System.Drawing.Size(6, 25);
            this.toolTips.SetToolTipImage(this.sep4, null);
            // 
            // cmdChooseGate
            // 
            this.cmdChooseGate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdChooseGate.Image = ((System.Drawing.Image)(resources.GetObject("cmdChooseGate.Image")));
            this.cmdChooseGate.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdChooseGate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdChooseGate.Name = "cmdChooseGate";
            this.cmdChooseGate.Size = new System.Drawing.Size(29, 22);
            this.cmdChooseGate.Text = "toolStripDropDownButton1";
            this.toolTips.SetToolTipImage(this.cmdChooseGate, null);
            // 
            // sepSpread
            // 
            this.sepSpread.Name = "sepSpread";
            this.sepSpread.Size = new System.Drawing.Size(6, 25);
            this.toolTips.SetToolTipImage(this.sepSpread, null);
            // 
            // cmdShowNearField
            // 
            this.cmdShowNearField.CheckOnClick = true;
            this.cmdShowNearField.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdShowNearField.Image = Resources.NearField;
            this.cmdShowNearField.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdShowNearField.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdShowNearField.Name = "cmdShowNearField";
            this.cmdShowNearField.Size = new System.Drawing.Size(23, 22);
            this.cmdShowNearField.Text = "toolStripButton6";
            this.toolTips.SetToolTip(this.cmdShowNearField, "$1232 Display beam nearfield");
            this.toolTips.SetToolTipImage(this.cmdShowNearField, Resources.TipNearField);
            this.cmdShowNearField.Click += new System.EventHandler(this.ParameterChanged);
            // 
            // cmdShowBeamSpread
            // 
            this.cmdShowBeamSpread.CheckOnClick = true;
            this.cmdShowBeamSpread.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdShowBeamSpread.Image = Resources.BeamSpread;
            this.cmdShowBeamSpread.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdShowBeamSpread.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdShowBeamSpread.Name = "cmdShowBeamSpread";
            this.cmdShowBeamSpread.Size = new System.Drawing.Size(23, 22);
            this.cmdShowBeamSpread.Text = "toolStripButton1";
            this.toolTips.SetToolTip(this.cmdShowBeamSpread, "$1233 Display beam spread");
            this.toolTips.SetToolTipImage(this.cmdShowBeamSpread, Resources.TipBeamSpread);
            this.cmdShowBeamSpread.Click += new System.EventHandler(this.ParameterChanged);
            // 
            // sep6
            // 
            this.sep6.Name = "sep6";
            this.sep6.Size = new System.Drawing.Size(6, 25);
            this.toolTips.SetToolTipImage(this.sep6, null);
            // 
            // cmdShowDimSurfaceDistance
            // 
            this.cmdShowDimSurfaceDistance.CheckOnClick = true;
            this.cmdShowDimSurfaceDistance.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdShowDimSurfaceDistance.Image = Resources.DimSurface;
            this.cmdShowDimSurfaceDistance.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdShowDimSurfaceDistance.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdShowDimSurfaceDistance.Name = "cmdShowDimSurfaceDistance";
            this.cmdShowDimSurfaceDistance.Size = new System.Drawing.Size(23, 22);
            this.cmdShowDimSurfaceDistance.Text = "toolStripButton5";
            this.toolTips.SetToolTip(this.cmdShowDimSurfaceDistance, "$1024 Display Surface Distance Dimension");
            this.toolTips.SetToolTipImage(this.cmdShowDimSurfaceDistance, Resources.TipRefSurfaceDistance);
            this.cmdShowDimSurfaceDistance.Visible = false;
            this.cmdShowDimSurfaceDistance.Click += new System.EventHandler(this.ParameterChanged);
            // 
            // cmdShowDimVPath
            // 
            this.cmdShowDimVPath.CheckOnClick = true;
            this.cmdShowDimVPath.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdShowDimVPath.Image = Resources.DimV;
            this.cmdShowDimVPath.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdShowDimVPath.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdShowDimVPath.Name = "cmdShowDimVPath";
            this.cmdShowDimVPath.Size = new System.Drawing.Size(23, 22);
            this.cmdShowDimVPath.Text = "toolStripButton1";
            this.toolTips.SetToolTip(this.cmdShowDimVPath, "$1025 Show VPath");
            this.toolTips.SetToolTipImage(this.cmdShowDimVPath, Resources.TipRefVPath);
            this.cmdShowDimVPath.Click += new System.EventHandler(this.ParameterChanged);
            // 
            // cmdShowDimBeamExitWedge
            // 
            this.cmdShowDimBeamExitWedge.CheckOnClick = true;
            this.cmdShowDimBeamExitWedge.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdShowDimBeamExitWedge.Image = Resources.DimBeamInWedge;
            this.cmdShowDimBeamExitWedge.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdShowDimBeamExitWedge.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdShowDimBeamExitWedge.Name = "cmdShowDimBeamExitWedge";
            this.cmdShowDimBeamExitWedge.Size = new System.Drawing.Size(23, 22);
            this.cmdShowDimBeamExitWedge.Text = "toolStripButton4";
            this.toolTips.SetToolTip(this.cmdShowDimBeamExitWedge, "$1153 Display Beam Exit to Front Face");
            this.toolTips.SetToolTipImage(this.cmdShowDimBeamExitWedge, Resources.TipRefWedgeExit);
            this.cmdShowDimBeamExitWedge.Click += new System.EventHandler(this.ParameterChanged);
            // 
            // cmdShowWeldRefAngle
            // 
            this.cmdShowWeldRefAngle.CheckOnClick = true;
            this.cmdShowWeldRefAngle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdShowWeldRefAngle.Image = Resources.WeldRefAngle;
            this.cmdShowWeldRefAngle.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdShowWeldRefAngle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdShowWeldRefAngle.Name = "cmdShowWeldRefAngle";
            this.cmdShowWeldRefAngle.Size = new System.Drawing.Size(23, 22);
            this.cmdShowWeldRefAngle.Text = "toolStripButton2";
            this.toolTips.SetToolTip(this.cmdShowWeldRefAngle, "$1134 Display Weld Angle");
            this.toolTips.SetToolTipImage(this.cmdShowWeldRefAngle, Resources.TipRefWeldAngle);
            this.cmdShowWeldRefAngle.Visible = false;
            this.cmdShowWeldRefAngle.Click += new System.EventHandler(this.ParameterChanged);
            // 
            // cmdShowDimBeamExitWeld
            // 
            this.cmdShowDimBeamExitWeld.CheckOnClick = true;
            this.cmdShowDimBeamExitWeld.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdShowDimBeamExitWeld.Image = Resources.DimBeamExit;
            this.cmdShowDimBeamExitWeld.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdShowDimBeamExitWeld.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdShowDimBeamExitWeld.Name = "cmdShowDimBeamExitWeld";
            this.cmdShowDimBeamExitWeld.Size = new System.Drawing.Size(23, 22);
            this.cmdShowDimBeamExitWeld.Text = "toolStripButton3";
            this.toolTips.SetToolTip(this.cmdShowDimBeamExitWeld, "$1173 Display Beam Exit to Weld");
            this.toolTips.SetToolTipImage(this.cmdShowDimBeamExitWeld, Resources.TipRefExitWeld);
            this.cmdShowDimBeamExitWeld.Click += new System.EventHandler(this.ParameterChanged);
            // 
            // sepRef
            // 
            this.sepRef.Name = "sepRef";
            this.sepRef.Size = new System.Drawing.Size(6, 25);
            this.toolTips.SetToolTipImage(this.sepRef, null);
            // 
            // cmdCatch
            // 
            this.cmdCatch.CheckOnClick = true;
            this.cmdCatch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdCatch.Image = Resources.BeamCatch;
            this.cmdCatch.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdCatch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdCatch.Name = "cmdCatch";
            this.cmdCatch.Size = new System.Drawing.Size(23, 22);
            this.cmdCatch.Text = "toolStripButton2";
            this.toolTips.SetToolTip(this.cmdCatch, "$1378 Pitch Catch");
            this.toolTips.SetToolTipImage(this.cmdCatch, Resources.TipPitchCatch);
            this.cmdCatch.Click += new System.EventHandler(this.ParameterChanged);
            // 
            // cmdReflectWeld
            // 
            this.cmdReflectWeld.CheckOnClick = true;
            this.cmdReflectWeld.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdReflectWeld.Image = Resources.BeamReflectWeld;
            this.cmdReflectWeld.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdReflectWeld.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdReflectWeld.Name = "cmdReflectWeld";
            this.cmdReflectWeld.Size = new System.Drawing.Size(23, 22);
            this.cmdReflectWeld.Text = "toolStripButton1";
            this.toolTips.SetToolTip(this.cmdReflectWeld, "$1379 Reflect Off Weld");
            this.toolTips.SetToolTipImage(this.cmdReflectWeld, null);
            this.cmdReflectWeld.Click += new System.EventHandler(this.ParameterChanged);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            this.toolTips.SetToolTipImage(this.toolStripSeparator1, null);
            // 
            // cmdShowElements
            // 
            this.cmdShowElements.CheckOnClick = true;
            this.cmdShowElements.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdShowElements.Image = Resources.ShowElements;
            this.cmdShowElements.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdShowElements.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdShowElements.Name = "cmdShowElements";
            this.cmdShowElements.Size = new System.Drawing.Size(23, 22);
            this.toolTips.SetToolTip(this.cmdShowElements, "$1662 Show Elements");
            this.toolTips.SetToolTipImage(this.cmdShowElements, null);
            this.cmdShowElements.Click += new System.EventHandler(this.cmdShowElements_Click);
            // 
            // cmdShowFocusLines
            // 
            this.cmdShowFocusLines.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdShowFocusLines.Image = Resources.BeamShowFocusLines;
            this.cmdShowFocusLines.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdShowFocusLines.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdShowFocusLines.Name = "cmdShowFocusLines";
            this.cmdShowFocusLines.Size = new System.Drawing.Size(23, 22);
            this.cmdShowFocusLines.Text = "toolStripButton2";
            this.toolTips.SetToolTip(this.cmdShowFocusLines, "$2206 Show Focus Lines");
            this.toolTips.SetToolTipImage(this.cmdShowFocusLines, null);
            this.cmdShowFocusLines.Click += new System.EventHandler(this.cmdShowFocusLines_Click);
            // 
            // sep7
            // 
            this.sep7.Name = "sep7";
            this.sep7.Size = new System.Drawing.Size(6, 25);
            this.toolTips.SetToolTipImage(this.sep7, null);
            // 
            // cmdCenterBeams
            // 
            this.cmdCenterBeams.CheckOnClick = true;
            this.cmdCenterBeams.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdCenterBeams.Image = Resources.tbrShowCenterBeams;
            this.cmdCenterBeams.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdCenterBeams.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdCenterBeams.Name = "cmdCenterBeams";
            this.cmdCenterBeams.Size = new System.Drawing.Size(23, 22);
            this.toolTips.SetToolTip(this.cmdCenterBeams, "$2145 Show Center Beams");
            this.toolTips.SetToolTipImage(this.cmdCenterBeams, null);
            this.cmdCenterBeams.Visible = false;
            this.cmdCenterBeams.Click += new System.EventHandler(this.cmdCenterBeams_Click);
            // 
            // cmdUnfocused
            // 
            this.cmdUnfocused.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdUnfocused.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdUnfocused.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdUnfocused.Name = "cmdUnfocused";
            this.cmdUnfocused.Size = new System.Drawing.Size(23, 22);
            this.cmdUnfocused.Text = "toolStripButton1";
            this.toolTips.SetToolTipImage(this.cmdUnfocused, null);
            this.cmdUnfocused.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // cmdShowWavelets
            // 
            this.cmdShowWavelets.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdShowWavelets.Image = Resources.beamWavelets;
            this.cmdShowWavelets.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdShowWavelets.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdShowWavelets.Name = "cmdShowWavelets";
            this.cmdShowWavelets.Size = new System.Drawing.Size(23, 22);
            this.cmdShowWavelets.Text = "toolStripButton2";
            this.toolTips.SetToolTip(this.cmdShowWavelets, "$2194 Display Wavelet visualization");
            this.toolTips.SetToolTipImage(this.cmdShowWavelets, null);
            // 
            // cmdShowWaveVisualization
            // 
            this.cmdShowWaveVisualization.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdShowWaveVisualization.Image = global::ZennoRia.Properties.Resources.SoundsAnimation;
            this.cmdShowWaveVisualization.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdShowWaveVisualization.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdShowWaveVisualization.Name = "cmdShowWaveVisualization";
            this.cmdShowWaveVisualization.Size = new System.Drawing.Size(23, 22);
            this.cmdShowWaveVisualization.Text = "toolStripButton1";
            this.toolTips.SetToolTip(this.cmdShowWaveVisualization, "$2195 Display sound field animation");
            this.toolTips.SetToolTipImage(this.cmdShowWaveVisualization, null);
            this.cmdShowWaveVisualization.Visible = false;
            this.cmdShowWaveVisualization.Click += new System.EventHandler(this.cmdShowWaveVisualization_Click_1);
            // 
            // cmdShowPressureMap
            // 
            this.cmdShowPressureMap.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdShowPressureMap.Image = global::ZennoRia.Properties.Resources.SoundPressure;
            this.cmdShowPressureMap.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdShowPressureMap.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdShowPressureMap.Name = "cmdShowPressureMap";
            this.cmdShowPressureMap.Size = new System.Drawing.Size(23, 22);
            this.cmdShowPressureMap.Text = "toolStripButton1";
            this.toolTips.SetToolTip(this.cmdShowPressureMap, "$2196 Display Sound Pressure Field");
            this.toolTips.SetToolTipImage(this.cmdShowPressureMap, null);
            this.cmdShowPressureMap.Visible = false;
            this.cmdShowPressureMap.Click += new System.EventHandler(this.cmdShowPressureMap_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = Resources.ProbeMore;
            this.toolStripButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton1.Text = "x";
            this.toolTips.SetToolTipImage(this.toolStripButton1, null);
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click_1);
            // 
            // cmdCompoundS
            // 
            this.cmdCompoundS.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdCompoundS.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uniformToolStripMenuItem,
            this.compoundSToolStripMenuItem});
            this.cmdCompoundS.Image = ((System.Drawing.Image)(resources.GetObject("cmdCompoundS.Image")));
            this.cmdCompoundS.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdCompoundS.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdCompoundS.Name = "cmdCompoundS";
            this.cmdCompoundS.Size = new System.Drawing.Size(29, 22);
            this.toolTips.SetToolTipImage(this.cmdCompoundS, null);
            this.cmdCompoundS.Visible = false;
            // 
            // uniformToolStripMenuItem
            // 
            this.uniformToolStripMenuItem.Image = global::ZennoRia.Properties.Resources.LinearSpreadUniform;
            this.uniformToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.uniformToolStripMenuItem.Name = "uniformToolStripMenuItem";
            this.uniformToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.uniformToolStripMenuItem.Text = "$2231 Uniform";
            this.toolTips.SetToolTip(this.uniformToolStripMenuItem, "$2232 Use Element Step\nControl the number of beams with a uniform Element Step");
            this.toolTips.SetToolTipImage(this.uniformToolStripMenuItem, null);
            this.uniformToolStripMenuItem.Click += new System.EventHandler(this.uniformToolStripMenuItem_Click);
            // 
            // compoundSToolStripMenuItem
            // 
            this.compoundSToolStripMenuItem.Image = global::ZennoRia.Properties.Resources.LinearSpreadCompoundS;
            this.compoundSToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.compoundSToolStripMenuItem.Name = "compoundSToolStripMenuItem";
            this.compoundSToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.compoundSToolStripMenuItem.Text = "$2230 Compound-S";
            this.toolTips.SetToolTip(this.compoundSToolStripMenuItem, "$2229 Use Angle Step\nControl the number of beams using an Angle Step");
            this.toolTips.SetToolTipImage(this.compoundSToolStripMenuItem, null);
            this.compoundSToolStripMenuItem.Click += new System.EventHandler(this.compoundSToolStripMenuItem_Click);
            // 
            // cmdShowHighlightedBeam
            // 
            this.cmdShowHighlightedBeam.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdShowHighlightedBeam.Image = global::ZennoRia.Properties.Resources.HighlightedBeam;
            this.cmdShowHighlightedBeam.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdShowHighlightedBeam.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdShowHighlightedBeam.Name = "cmdShowHighlightedBeam";
            this.cmdShowHighlightedBeam.Size = new System.Drawing.Size(23, 22);
            this.cmdShowHighlightedBeam.Text = "Show Highlighted Beam";
            this.toolTips.SetToolTip(this.cmdShowHighlightedBeam, "$2297 Show Highlighted Beam\nHighlight a single beam in the beamset");
            this.toolTips.SetToolTipImage(this.cmdShowHighlightedBeam, null);
            this.cmdShowHighlightedBeam.Visible = false;
            this.cmdShowHighlightedBeam.Click += new System.EventHandler(this.cmdShowHighlightedBeam_Click);
            // 
            // cmdCropSignal
            // 
            this.cmdCropSignal.Image = global::ZennoRia.Properties.Resources.AScanDisplayModeAttenuation;
            this.cmdCropSignal.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdCropSignal.Name = "cmdCropSignal";
            this.cmdCropSignal.Size = new System.Drawing.Size(163, 22);
            this.cmdCropSignal.Text = "$1993 Signal";
            this.toolTips.SetToolTipImage(this.cmdCropSignal, null);
            this.cmdCropSignal.Click += new System.EventHandler(this.cmdCropSignal_Click);
            // 
            // toolTips
            // 
            this.toolTips.InitialDelay = 1000;
            this.toolTips.ShowDelay = 10000;
            // 
            // valCrop
            // 
            this.valCrop.AllowMouseScrollWheel = true;
            this.valCrop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.valCrop.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valCrop.CaptionWidth = 100;
            this.valCrop.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.ScaleValueAndValue;
            this.valCrop.FillVisible = true;
            this.valCrop.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valCrop.Format = "0.0";
            this.valCrop.HardMax = 10000000F;
            this.valCrop.HardMin = 0F;
            this.valCrop.HideDisabledText = false;
            this.valCrop.Image = null;
            this.valCrop.Increment = 1F;
            this.valCrop.Key = null;
            this.valCrop.Location = new System.Drawing.Point(3, 35);
            this.valCrop.Max = 100F;
            this.valCrop.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valCrop.Min = 0F;
            this.valCrop.MinimumSize = new System.Drawing.Size(80, 15);
            this.valCrop.Name = "valCrop";
            this.valCrop.OverrideMax = true;
            this.valCrop.ScaleValue = 0F;
            this.valCrop.ShowDisabledValue = true;
            this.valCrop.Size = new System.Drawing.Size(772, 15);
            this.valCrop.TabIndex = 134;
            this.valCrop.Text = "$1989 Crop";
            this.valCrop.TicSpace = 0F;
            this.toolTips.SetToolTipImage(this.valCrop, null);
            this.valCrop.UnitLabel = null;
            this.valCrop.UnitMode = SYTAREX.UI.UnitModes.None;
            this.valCrop.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valCrop.UnitWidth = 30;
            this.valCrop.Value = 0F;
            this.valCrop.ValueCM = 0F;
            this.valCrop.ValueDM = 0F;
            this.valCrop.ValueFT = 0F;
            this.valCrop.ValueIN = 0F;
            this.valCrop.ValueM = 0F;
            this.valCrop.ValueMM = 0F;
            this.valCrop.Changed += new System.EventHandler(this.CropChanged);
            // 
            // Preview
            // 
            this.Preview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.Preview.Location = new System.Drawing.Point(5, 352);
            this.Preview.MarkerElement = 1F;
            this.Preview.Name = "Preview";
            this.Preview.NumRxElements = 0;
            this.Preview.NumTxElements = 0;
            this.Preview.RenderMode = ZennoRia.Controls.ElementUsageRenderer.ElementUsageRenderModes.Usage;
            this.Preview.RxElements = new bool[0];
            this.Preview.Size = new System.Drawing.Size(768, 70);
            this.Preview.TabIndex = 133;
            this.toolTips.SetToolTipImage(this.Preview, null);
            this.Preview.TxElements = new bool[0];
            // 
            // beamStyle
            // 
            this.beamStyle.AlwaysShowFill = false;
            this.beamStyle.ColorFrom = System.Drawing.Color.FromArgb(239, 239, 239);
            this.beamStyle.ColorTo = System.Drawing.Color.FromArgb(197, 197, 197);
            this.beamStyle.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.beamStyle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.beamStyle.Location = new System.Drawing.Point(0, 426);
            this.beamStyle.Name = "beamStyle";
            this.beamStyle.Plastic = false;
            this.beamStyle.RenderStyle = ZennoRia.BeamRenderStyle.SolidBeam;
            this.beamStyle.ShowSeperator = false;
            this.beamStyle.Size = new System.Drawing.Size(778, 27);
            this.beamStyle.TabIndex = 2;
            this.beamStyle.Title = "";
            this.toolTips.SetToolTipImage(this.beamStyle, null);
            this.beamStyle.Changed += new System.EventHandler(this.beamStyle_Changed);
            // 
            // theHelpProvider
            // 
            this.theHelpProvider.HelpNamespace = "ZennoRia.chm";
            // 
            // BeamsetPropertiesFormCommon
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(778, 453);
            this.Controls.Add(this.valCrop);
            this.Controls.Add(this.Preview);
            this.Controls.Add(this.toolbar);
            this.Controls.Add(this.beamStyle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.theHelpProvider.SetHelpKeyword(this, "PA%20Beamset%20Configuration.html");
            this.theHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Name = "BeamsetPropertiesFormCommon";
            this.theHelpProvider.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.toolTips.SetToolTipImage(this, null);
            this.toolbar.ResumeLayout(false);
            this.toolbar.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

        #region IBeamForm
        /// <summary>
        /// Each IBeamForm member forwards directly to the matching Form member.
        /// </summary>
        bool IBeamForm.Visible { get => Visible; set => Visible = value; }
        Point IBeamForm.Location { get => Location; set => Location = value; }
        void IBeamForm.Show(IWin32Window owner) => Show(owner);
        void IBeamForm.Close() => Close();
        #endregion
    }

}

/*
 * Holds the settings for one beamset on a tool strip and moves them to and from a PABeamset
 * object. CopyBeamsetToParameters loads a beamset's values into the buttons, and
 * CopyParametersToBeamset writes the current button state back. A reference beamset also carries
 * four distance-dimension flags. Clicks on the toggle buttons, and picks from the skip menu, the
 * focus gallery and the velocity buttons, raise Changed so the host can copy the settings out
 * again. The Show* properties hide or show buttons, and UpdateToolbarState keeps the separators
 * and reference buttons in line with them.
 */
using ZennoRia.PA;
using SYTAREX.UI;
using SYTAREX.UI.Plastic;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZennoRia
    {
    [DefaultEvent("Changed")]
    public partial class BeamToolbar : PlasticToolStrip
        {
        /// <summary>
        /// The order matters: the button fields are null until InitializeComponent runs, so the
        /// drop-downs and the visibility update must come after it.
        /// </summary>
        public BeamToolbar()
            {
            // Double buffering with painting done only in WM_PAINT keeps the strip from flickering
            // when it is redrawn on resize.
            SetStyle(ControlStyles.ContainerControl |
                    ControlStyles.ResizeRedraw |
                    ControlStyles.AllPaintingInWmPaint |
                    ControlStyles.OptimizedDoubleBuffer,
                    true);

            InitializeComponent();
            
            // Match office style
            OfficeRendererStyle = OfficeRendererStyles.Office365;

            // Add half skip popups
            var HalfSkips = new ContextMenuStrip();
            // Adds eight menu items with the texts "1" to "8". Each one copies its text onto
            // cmdHalfSkips, which CopyParametersToBeamset later parses as an integer.
            for ( int i = 1; i < 9; i++ )
                {
                HalfSkips.Items.Add(i.ToString(), null, NumHalfSkipsClicked);
                }
            cmdHalfSkips.DropDown = HalfSkips;

            // Remove image margins here
            HalfSkips.ShowImageMargin = false;

            // Build focus gallery
            cmdFocusType.DropDown = GalleryConstructor.FocusGallery(OnFocusClicked);

            // _blnShowRefParams is still false here, so the four reference-dimension buttons start
            // hidden. sepRef is also hidden because the designer hides the weld-angle button.
            UpdateToolbarState();

            // Any failure in localization is swallowed, and the toolbar keeps its unlocalized
            // texts.
            try
                {
                SYTAREX.UI.Services.StaticLocalization.LocalizeComponents(components);
                }
            catch { }
            }
        /// <summary>
        /// Controls whether the reference-only dimension buttons are shown. It is set through
        /// ShowRefDims.
        /// </summary>
        bool _blnShowRefParams;
        /// <summary>
        /// The current focus kind. It is held here because the focus button shows it only as an
        /// image.
        /// </summary>
        FocusTypes _FocusType = FocusTypes.None;

        #region Member Functions
        /// <summary>
        /// The gallery passes a key such as "Depth", which parses to FocusTypes.Depth. A key that
        /// does not parse is ignored, with no change and no event.
        /// </summary>
        private void OnFocusClicked(object sender, string key)
            {
            if ( Enum.TryParse(key,out FocusTypes Type) )
                OnFocusChanged(Type);
            }
        /// <summary>
        /// Assigns the field rather than the property and refreshes the image itself. It closes the
        /// gallery after the pick, then raises Changed with a null sender.
        /// </summary>
        private void OnFocusChanged(FocusTypes FocusType)
            {
            _FocusType = FocusType;
            cmdFocusType.DropDown.Close();

            UpdateFocusButton();
            ParameterChanged(null, null);
            }
        /// <summary>
        /// The sender is one of the menu items built in the constructor. Picking "3" shows "3" on
        /// the button.
        /// </summary>
        private void NumHalfSkipsClicked(object sender, EventArgs e)
            {
            cmdHalfSkips.Text = (sender as ToolStripMenuItem).Text;
            ParameterChanged(sender, e);
            }
        public void CopyParametersToBeamset(PABeamset BeamsetPA)
            {
            // int.Parse throws if the button text is not an integer. The text starts as "1" and
            // the menu only ever supplies digits.
            BeamsetPA.NumSkips = int.Parse(cmdHalfSkips.Text);

            BeamsetPA.DisplayOnDrawing    = cmdBeamsetVisible.Checked;
            BeamsetPA.VelocityMode        = VelocityMode;
            BeamsetPA.FocusType           = FocusType;
            BeamsetPA.ShowNearField       = cmdShowNearField.Checked;

            BeamsetPA.ShowBeamSpread      = cmdShowBeamSpread.Checked;
            BeamsetPA.ShowCatch           = cmdCatch.Checked;
            BeamsetPA.ShowWeldRefAngle    = cmdShowWeldRefAngle.Checked;
            // The button means reflect off the weld, so its state is stored inverted as
            // IgnoreWeld.
            BeamsetPA.IgnoreWeld          = !cmdReflectWeld.Checked;

            if ( BeamsetPA is PABeamsetReference )
                CopyParametersToReferenceBeamset((PABeamsetReference)BeamsetPA);
            }
        public void CopyParametersToReferenceBeamset(PABeamsetReference Beamset)
            {
            Beamset.ShowVPathDistance     = cmdShowDimVPath.Checked;
            Beamset.ShowSurfaceDistance   = cmdShowDimSurfaceDistance.Checked;
            Beamset.ShowBeamExitWedgeDim  = cmdShowDimBeamExitWedge.Checked;
            Beamset.ShowBeamExitWeldDim   = cmdShowDimBeamExitWeld.Checked;
            }
        /// <summary>
        /// Setting Checked from code does not fire Click, so loading a beamset raises no Changed.
        /// NumSkips is shown as text, so a value of 12 appears as "12" even though the menu only
        /// offers 1 to 8.
        /// </summary>
        public void CopyBeamsetToParameters(PABeamset BeamsetPA)
            {
            cmdHalfSkips.Text             = BeamsetPA.NumSkips.ToString();

            cmdBeamsetVisible.Checked     = BeamsetPA.DisplayOnDrawing;
            // The VelocityMode setter leaves exactly one of the two velocity buttons checked.
            VelocityMode                  = BeamsetPA.VelocityMode;
            // Goes through the property so that the focus image is refreshed.
            FocusType                     = BeamsetPA.FocusType;
            cmdShowNearField.Checked      = BeamsetPA.ShowNearField;
            cmdShowBeamSpread.Checked     = BeamsetPA.ShowBeamSpread;
            cmdCatch.Checked              = BeamsetPA.ShowCatch;
            cmdShowWeldRefAngle.Checked   = BeamsetPA.ShowWeldRefAngle;
            cmdReflectWeld.Checked        = !BeamsetPA.IgnoreWeld;

            if ( BeamsetPA is PABeamsetReference )
                CopyReferencBeamsetToParameters((PABeamsetReference)BeamsetPA);
            }
        public void CopyReferencBeamsetToParameters(PABeamsetReference Beamset)
            {
            cmdShowDimVPath.Checked           = Beamset.ShowVPathDistance;
            cmdShowDimSurfaceDistance.Checked = Beamset.ShowSurfaceDistance;
            cmdShowDimBeamExitWedge.Checked   = Beamset.ShowBeamExitWedgeDim;
            cmdShowDimBeamExitWeld.Checked    = Beamset.ShowBeamExitWeldDim;
            }
        private void UpdateToolbarState()
            {
            cmdShowDimSurfaceDistance.Visible   = _blnShowRefParams;
            cmdShowDimVPath.Visible             = _blnShowRefParams;
            cmdShowDimBeamExitWeld.Visible      = _blnShowRefParams;
            cmdShowDimBeamExitWedge.Visible     = _blnShowRefParams;

            // sepRef stays visible while either the reference dimensions or the weld-angle button
            // is shown.
            sepRef.Visible                      = _blnShowRefParams || cmdShowWeldRefAngle.Visible;
            sepSpread.Visible                   = cmdShowBeamSpread.Visible || cmdShowNearField.Visible;
            }
        #endregion

        #region Properties
        /// <summary>
        /// The setter updates the image but, unlike OnFocusChanged, does not raise Changed.
        /// </summary>
        public FocusTypes FocusType
            {
            get => _FocusType;

            set
                {
                _FocusType = value;
                UpdateFocusButton();
                }
            }
        public bool ShowFocus
            {
            get => cmdFocusType.Visible;
            set => cmdFocusType.Visible = value;
            }
        /// <summary>
        /// Switching this re-runs UpdateToolbarState so that the four reference buttons and sepRef
        /// follow it.
        /// </summary>
        public bool ShowRefDims
            {
            get => _blnShowRefParams;

            set
                {
                _blnShowRefParams = value;
                UpdateToolbarState();
                }
            }
        public bool ShowBeamSpread
            {
            get => cmdShowBeamSpread.Visible;

            set
                {
                cmdShowBeamSpread.Visible = value;
                UpdateToolbarState();
                }
            }
        public bool ShowWeldRefAngle
            {
            get => cmdShowWeldRefAngle.Visible;

            set
                {
                cmdShowWeldRefAngle.Visible = value;
                UpdateToolbarState();
                }
            }
        public bool ShowBeamCatch
            {
            get => cmdCatch.Visible;

            set
                {
                cmdCatch.Visible = value;
                UpdateToolbarState();
                }
            }
        public bool ShowNearField
            {
            get => cmdShowNearField.Visible;
            set => cmdShowNearField.Visible = value;
            }
        public bool ShowIgnoreWeld
            {
            get => cmdReflectWeld.Visible;
            set => cmdReflectWeld.Visible = value;
            }
        #endregion

        #region Events
        /// <summary>
        /// Declared with new, so it hides any inherited Changed member.
        /// </summary>
        public new event EventHandler Changed;
        /// <summary>
        /// Raises Changed with this as the sender and null arguments, and does nothing when there
        /// are no subscribers.
        /// </summary>
        private void ParameterChanged(object sender, EventArgs e)
            {
            if ( Changed != null ) Changed(this, null);
            }
        /// <summary>
        /// None, and any value not listed here, falls through to the FocusN image.
        /// </summary>
        private void UpdateFocusButton()
            {
            switch ( FocusType )
                {
                case FocusTypes.Depth:
                    cmdFocusType.Image = Properties.Resources.FocusD;
                    break;
                case FocusTypes.Projection:
                    cmdFocusType.Image = Properties.Resources.FocusP;
                    break;
                case FocusTypes.HalfPath:
                    cmdFocusType.Image = Properties.Resources.FocusH;
                    break;
                default:
                    cmdFocusType.Image = Properties.Resources.FocusN;
                    break;
                };
            }
        #endregion

        #region Velocity mode buttons
        /// <summary>
        /// The velocity buttons have no CheckOnClick set, so this handler alone makes them act as a
        /// radio pair. Clicking the button that is already checked keeps it checked and still
        /// raises Changed.
        /// </summary>
        private void cmdVelocityCompression_Click(object sender, EventArgs e)
            {
            // Enable compression only
            if ( !cmdVelocityCompression.Checked ) cmdVelocityCompression.Checked = true;
            cmdVelocityShear.Checked = false;

            ParameterChanged(sender, e);
            }
        private void cmdVelocityShear_Click(object sender, EventArgs e)
            {
            // Enable shear only
            if ( !cmdVelocityShear.Checked ) cmdVelocityShear.Checked = true;
            cmdVelocityCompression.Checked = false;
            
            ParameterChanged(sender, e);
            }
        /// <summary>
        /// When neither button is checked, as at startup, the getter reports Compression.
        /// </summary>
        public MiraRa.VelocityModes VelocityMode
            {
            get
                {
                // Return the shear mode if shear button is checked
                if ( cmdVelocityShear.Checked ) return MiraRa.VelocityModes.Shear;

                // Otherwise, return compression
                return MiraRa.VelocityModes.Compression;
                }
            set
                {
                // Any value other than Shear checks the compression button instead.
                cmdVelocityShear.Checked = value == MiraRa.VelocityModes.Shear;
                cmdVelocityCompression.Checked = !cmdVelocityShear.Checked;
                }
            }
        #endregion
        }
    }

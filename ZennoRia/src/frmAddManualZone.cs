/*
 * A dialog for defining a weld zone by hand: the constructor fills the type and side lists and
 * limits Y to the calibration block's depth, and the OK handler checks the inputs, rejects a name
 * already used in Weld.Zones, and builds a WeldZone marked Manual. The caller must set Weld before
 * OK is clicked, then read NewZone when the dialog returns OK. The zone is not added to Weld.Zones
 * here.
 */
using ZennoRia.UTObjects.Weld;
using System;
using System.Windows.Forms;

namespace ZennoRia
{
    public partial class frmAddManualZone : System.Windows.Forms.Form
	{
        ZennoRia.UTObjects.Weld.esgAdvancedWeldBevel _weld;
        ZennoRia.UTObjects.Weld.WeldZone _newZone;

        #region " Windows Form Designer generated code "

        public frmAddManualZone()
		{
			//This call is required by the Windows Form Designer.
			InitializeComponent();

            // The second argument becomes the item's ValueTag, which cmdOK_Click casts back to the
            // enum.
            valType.AddMenuItem("Upper Fill", WeldZone.ZoneTypes.UpperFill);
            valType.AddMenuItem("Fill", WeldZone.ZoneTypes.Fill);
            valType.AddMenuItem("Hot Pass", WeldZone.ZoneTypes.HotPass);
            valType.AddMenuItem("Root", WeldZone.ZoneTypes.Root);
            valType.AddMenuItem("Root Fill", WeldZone.ZoneTypes.RootFill);
            valType.AddMenuItem("Volumetric", WeldZone.ZoneTypes.Volumetric);
            valType.AddMenuItem("Volumetric Root", WeldZone.ZoneTypes.VolumetricRoot);

            valSide.AddMenuItem("Left", WeldZone.ZoneSides.Left);
            valSide.AddMenuItem("Right", WeldZone.ZoneSides.Right);
            valSide.AddMenuItem("Symmetric", WeldZone.ZoneSides.Symmetric);

            // Y runs from minus the block thickness up to the designer's HardMax of 0, so a
            // thickness of 25 allows Y from -25 to 0. Controller.Document must exist before this
            // form is built.
            valY.HardMin = -(float)Controller.Document.ZonalCalBlock.Thickness;
         }

        /// <summary>
        /// Stays null until OK passes every check.
        /// </summary>
        public WeldZone NewZone 
        { 
            get { return _newZone; }
        }

        public ZennoRia.UTObjects.Weld.esgAdvancedWeldBevel Weld
        {
            get
            {
                return _weld;
            }
            set
            {
                _weld = value;
            }
        }
		#endregion

        #region Buttons
        private void cmdOK_Click(object sender, System.EventArgs e)
        {
            cmdOK.Focus();
            // Empty input returns silently and leaves the dialog open.
            if (string.IsNullOrEmpty(txtName.Text)) return;
            if (string.IsNullOrEmpty(valType.Value)) return;
            if (string.IsNullOrEmpty(valSide.Value)) return;
            WeldZone.ZoneTypes zt = (WeldZone.ZoneTypes)valType.ValueTag;
            WeldZone.ZoneSides sd = (WeldZone.ZoneSides)valSide.ValueTag;
            string name = txtName.Text;
            double x = valX.Value;
            double y = valY.Value;
            double a = valAngle.Value;
            double l = valLength.Value;

            foreach (WeldZone zone in Weld.Zones)
            {
                // The match is exact and case-sensitive, so "Root" and "root" can both exist.
                if (txtName.Text == zone.Name)
                {
                    MessageBox.Show("Zone '" + name + "' already exists");
                    return;
                }
            }

            _newZone = new WeldZone();
            
            _newZone.Name = name;
            _newZone.Type = zt;
            _newZone.Side = sd;
            _newZone.Target = new MiraRa.esgPoint(x, y);
            _newZone.Length = l;
            _newZone.Angle = a;
            // Manual is set to true for every zone built here.
            _newZone.Manual = true;

            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        private void cmdCancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }
        #endregion            
        
        private void frmAddManualTarget_Load(object sender, System.EventArgs e)
        {
            // Saved form settings are restored first, then the captions and tooltips are
            // localized.
            SYTAREX.Services.sytarexRegistry.FormSetting.Load(this);
            SYTAREX.UI.Services.StaticLocalization.LocalizeControls(this, toolTipProvider);
            SYTAREX.UI.Services.StaticLocalization.LocalizeComponents(this.components);

        }
    }
}

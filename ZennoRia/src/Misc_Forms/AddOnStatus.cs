using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Services;
using SYTAREX.Services;

namespace ZennoRia.Misc_Forms
{
    public partial class AddOnStatus : UserControl
    {
        /// <summary>
        /// Raised when the state of the AddOn changes
        /// </summary>
        public event SimpleEventHandler StateChanged;

        /// <summary>
        /// Name of the AddOn
        /// </summary>
        private string _strAddOnName = "AddOn";

        /// <summary>
        /// Descroption of the AddOn
        /// </summary>
        private string _strAddOnDescription = "";

        /// <summary>
        /// Product key to verify the license of the AddOn
        /// </summary>
        private string _strAddOnProductKey = "";

        /// <summary>
        /// Informational URL
        /// </summary>
        private string _strInfoURL = "";

        /// <summary>
        /// Indicates whether the AddOn is active
        /// </summary>
        private bool _blnIsActive = false;

        public AddOnStatus()
        {
            // The child controls only exist after InitializeComponent, so the text can be set only
            // after this call.
            InitializeComponent();

            //Translate some data on the default controls on the page
            cmdDeactivate.Text = StaticLocalization.GetLocalizedString("$1507 De-activate");
        }

        /// <summary>
        /// Sets or gets the name of the AddOn
        /// </summary>
        public string AddOnName
        {
            get
            {
                return _strAddOnName;
            }

            set
            {
                _strAddOnName = value;
                // The name is drawn in OnPaint rather than by a child control, so changing it
                // needs a repaint.
                Invalidate();
            }
        }

        /// <summary>
        /// Sets or gets the product key to check license of the AddOn
        /// </summary>
        public string AddOnProductKey
        {
            get
            {
                return _strAddOnProductKey;
            }

            set
            {
                // The key is not drawn, so no repaint is needed.
                _strAddOnProductKey = value;
            }
        }

        /// <summary>
        /// Sets or gets the status of the AddOn
        /// </summary>
        public bool IsActive
        {
            get
            {
                return _blnIsActive;
            }

            set
            {
                _blnIsActive = value;
                // UpdateState runs only from this setter. Until IsActive is first set, the light
                // keeps the designer's red fill and silver border.
                UpdateState();
                Invalidate();
            }
        }

        /// <summary>
        /// Sets or gets the description of the AddOn
        /// </summary>
        public string AddOnDescription
        {
            get
            {
                // The stored value is the lookup key; callers get the localized text.
                return StaticLocalization.GetLocalizedString(_strAddOnDescription);
            }

            set
            {
                _strAddOnDescription = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Sets or gets the informational URL of the AddOn
        /// </summary>
        public string InfoUrl
        {
            get
            {
                return _strInfoURL;
            }

            set
            {
                _strInfoURL = value;
            }
        }

        /// <summary>
        /// Updates the state of the AddOn to Is Active
        /// </summary>
        private void UpdateState()
        {
            // Set cmdDeactivate's appearance
            if (_blnIsActive == true)
            {
                // Set status bubble to OK
                status.ButtonColor = Color.Green;
                status.BorderColor = Color.LightGreen;

                // Adjust button to DE-ACTIVATE
                cmdDeactivate.Text = cmdDeactivate.Text = StaticLocalization.GetLocalizedString("$1507 De-activate");
            }
            else
            {
                // Set status bubble to NOT OK
                status.ButtonColor = Color.Red;
                status.BorderColor = Color.Orange;

                // Adjust button to ACTIVATE
                cmdDeactivate.Text = cmdDeactivate.Text = StaticLocalization.GetLocalizedString("$1508 Activate");
            }

            // Set the MoreInfo's text to INFO
            cmdMoreInfo.Text = "Info";
        }

        /// <summary>
        /// Overrides the On Paint event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);

            // Draw bar at the bottom
            e.Graphics.DrawLine(Pens.Gray, 0, Height - 1, Width, Height - 1);

            // Draw the Title bar
            e.Graphics.DrawString(_strAddOnName, Font, Brushes.Black, 22, 5);

            // Set the descrioption
            RectangleF rect = new RectangleF(22, 30, Width - 26, Height - 38);
            string strDescription = StaticLocalization.GetLocalizedString(AddOnDescription);
            e.Graphics.DrawString(strDescription, new System.Drawing.Font(Font, FontStyle.Regular), Brushes.Black, rect);
        }

        /// <summary>
        /// Opens the URL for the addon and repaints the control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmd_Click(object sender, System.EventArgs e)
        {
            // The activate/de-activate button opens the same informational URL as More Info.
            Utility.OpenURL(_strInfoURL);
            Invalidate();
        }

        /// <summary>
        /// Opens the URL for the addon
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdMoreInfo_Click(object sender, System.EventArgs e)
        {
            Utility.OpenURL(_strInfoURL);
        }
    }
}

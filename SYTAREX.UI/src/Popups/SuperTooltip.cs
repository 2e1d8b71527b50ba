using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Services;
using SYTAREX.UI.Popups;
using SYTAREX.Services;

namespace SYTAREX.UI.Popups
{

	/// <summary>
	/// Class for creating tooltips on controls.
	/// Also works with the toolstrip items.
	/// </summary>
	[System.ComponentModel.ProvideProperty("ToolTip",typeof(System.ComponentModel.Component))]
	[ProvideProperty("ToolTipImage",typeof(System.ComponentModel.Component))]
	[ToolboxBitmap("P:\\SYTAREX\\Library\\UI\\Popups\\SuperTip\\Toolbox.png")]
	public class SuperTooltip : System.ComponentModel.Component, IExtenderProvider , ILocalize
	{
		#region Declarations

		/// <summary>
		/// Maps each extended Component to its ToolTipInfo. An entry is added the first time a tip
		/// or image is set for that component.
		/// </summary>
		private System.Collections.Hashtable _components = null;
        private Component _ctlCurrent;

        private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer timerInitialDelay;
		private System.Windows.Forms.Timer timerShowDelay;

        private SuperTipContent _tipContent;
        private Popup _tipPopup;

		

		#endregion
		#region Constructor/Destructor
		public SuperTooltip() 
		{
			InitializeComponent();
			Initialize();
		}

		public SuperTooltip(System.ComponentModel.IContainer container) : this() 
		{
			// Initialize runs a second time here because this() has already called it, so the map,
			// the content and the popup are created again and the first set is dropped.
			if (container != null) container.Add(this);
			Initialize();
		}

		private void Initialize() 
		{
			try 
			{
				// Any failure while building the popup is swallowed, leaving the fields null;
				// later calls then fail when they use them.
				_components = new Hashtable();
                _tipContent = new SuperTipContent();
                _tipPopup = new Popup(_tipContent);

                _tipPopup.FocusOnOpen = false;
                // AutoClose is off so the tip does not close itself when the mouse moves or the
                // focus changes; only HideTooltip and the show timer hide it.
                _tipPopup.AutoClose = false;
			} 
			catch {}
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			timerInitialDelay = new System.Windows.Forms.Timer(components);
			timerShowDelay = new System.Windows.Forms.Timer(components);

			timerInitialDelay.Interval = 1000;
			timerInitialDelay.Tick += new System.EventHandler(timerInitialDelay_Tick);

			timerShowDelay.Interval = 10000;
			timerShowDelay.Tick += new System.EventHandler(timerShowDelay_Tick);
		}

		protected override void Dispose( bool disposing ) 
		{
			if (disposing) 
			{
				if (components != null) components.Dispose();
			}
			if (_tipPopup != null)
			{
				_tipPopup.Hide();
				_tipPopup = null;
			}
			try { base.Dispose(disposing); } catch {}
		}

		#endregion 

		#region Public Properties & Methods
        /// <summary>
        /// Gets the tool tip.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <returns></returns>
		[DefaultValue("")]
		[Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		public virtual string GetToolTip(Component control) 
		{
			string text = "";

            if (control is IDynamicTipProvider)
            {
                // A dynamic provider always takes priority over stored text, even when it returns
                // an empty string.
                return  (control as IDynamicTipProvider).DynamicTip();
            }			
            
			if (_components.Contains(control) )
			{
                text = ((ToolTipInfo)(_components[control])).TipText.Replace("\r\n", "\n");
            }
			return text;
		}

        /// <summary>
        /// Sets the tool tip.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="text">The text.</param>
        [Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual void SetToolTip(Component control, string text)
        {
            // Stored text keeps "\r\n" line breaks, so the break is cut down to "\n" here and
            // ToolTipInfo adds the "\r" back.
            GetToolTipInfo(control).TipText = text.Replace("\r\n", "\n");
        }

        /// <summary>
        /// Sets the tool tip.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="format">The format.</param>
        /// <param name="args">The args.</param>
        public virtual void SetToolTip(Component control, string format, params object[] args)
        {
            GetToolTipInfo(control).TipText = string.Format(format, args).Replace("\r\n", "\n");
        }

        /// <summary>
        /// Removes the tip.
        /// </summary>
        /// <param name="control">The control.</param>
        public virtual void RemoveTip(Component control)
        {
            if (_components.Contains(control))
            {
                if (control is System.Windows.Forms.Control)
                {
                    (control as System.Windows.Forms.Control).MouseEnter -= new System.EventHandler(ControlMouseEnter);
                    (control as System.Windows.Forms.Control).MouseLeave -= new System.EventHandler(ControlMouseLeave);
                    (control as System.Windows.Forms.Control).MouseDown -= new MouseEventHandler(ControlMouseLeave);
                }
                if (control is System.Windows.Forms.ToolStripItem)
                {
                    (control as System.Windows.Forms.ToolStripItem).MouseEnter -= new System.EventHandler(ControlMouseEnter);
                    (control as System.Windows.Forms.ToolStripItem).MouseLeave -= new System.EventHandler(ControlMouseLeave);
                    (control as System.Windows.Forms.ToolStripItem).MouseDown -= new MouseEventHandler(ControlMouseLeave);
                }
                _components.Remove(control);
            }
        }
        // <summary>
        // Gets the tool tip image.
        // </summary>
        // <param name="control">The control.</param>
        // <returns></returns>
		public virtual Bitmap GetToolTipImage(Component control) 
		{
			Bitmap image = null;
			if (_components.Contains(control) )
			{
                image = ((ToolTipInfo)(_components[control])).Image;
            }
			return image;
		}

        // <summary>
        // Set the tool tip image.
        // </summary>
        // <param name="control">The control.</param>
        // <param name="Image">The image.</param>
		public virtual void SetToolTipImage(Component control, Bitmap Image)
		{
			// Passing a null image never clears a stored image; the previous one stays in place.
			if (Image == null) { return; }
            GetToolTipInfo(control).Image = Image;

		}


		private ToolTipInfo GetToolTipInfo(Component control) 
		{
			if (control == null) throw new ArgumentNullException( "control");
				
			ToolTipInfo tti;
			// The first lookup for a component creates its entry and attaches the mouse handlers
			// once. Later calls only fetch the entry, so the handlers are never attached twice.
			if (_components.ContainsKey(control) == false)  
			{
				tti = new ToolTipInfo("");
				_components.Add(control, tti);

				if (control is System.Windows.Forms.Control)
                {
                    (control as System.Windows.Forms.Control).MouseEnter += new System.EventHandler(ControlMouseEnter);
                    (control as System.Windows.Forms.Control).MouseLeave += new System.EventHandler(ControlMouseLeave);
                    (control as System.Windows.Forms.Control).MouseDown += new MouseEventHandler(ControlMouseLeave);
                }

                if (control is System.Windows.Forms.ToolStripItem)
                {
                    (control as System.Windows.Forms.ToolStripItem).MouseEnter += new System.EventHandler(ControlMouseEnter);
                    (control as System.Windows.Forms.ToolStripItem).MouseLeave += new System.EventHandler(ControlMouseLeave);
                    (control as System.Windows.Forms.ToolStripItem).MouseDown += new MouseEventHandler(ControlMouseLeave);
                }
            } 
			else 
			{
				tti = (ToolTipInfo) (_components[control]);
            }
            
			return tti;

		}
		#endregion


        #region Event Handlers
        private void ControlMouseLeave(object sender, System.EventArgs e)
        {
            HideTooltip();
        }

        // <summary>
        // Handles the MouseEnter event of the Control control.
        // </summary>
        // <param name="sender">The source of the event.</param>
        // <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ControlMouseEnter(object sender, System.EventArgs e)
        {
            _ctlCurrent = ((Component)sender);
            // The tip appears only after the InitialDelay interval; leaving the control or
            // pressing the mouse first stops the timer.
            timerInitialDelay.Enabled = true; // wait for the InitialDelay period;
        }

        // <summary>
        // Shows the tooltip.
        // </summary>
        private void ShowTooltip()
        {

            // Tooltips are not shown in tablet mode
            if (SYTAREX.Services.GlobalUnits.SystemTabletMode) return;

            // This timer hides the tip again once the ShowDelay interval has passed.
            timerShowDelay.Enabled = true; //  While this tip is active we will ignore showDelay

            ToolTipInfo tooltipInfo;

            // DynamicTip is called twice here, once for the test and once for the text, so a
            // provider that computes the tip pays for it twice.
            if (_ctlCurrent is IDynamicTipProvider && (_ctlCurrent as IDynamicTipProvider).DynamicTip().Length > 0)
            {
                tooltipInfo = new ToolTipInfo((_ctlCurrent as IDynamicTipProvider).DynamicTip());
            }
            else
            {
                // Components that were never registered give null here, as can a _ctlCurrent of
                // null passed through ShowTip(Component).
                tooltipInfo = (ToolTipInfo)(_components[_ctlCurrent]);
            }

            // An empty first line suppresses the tip entirely, even when an image is set.
            if (tooltipInfo == null || tooltipInfo.TipText.Length == 0) return;


            // set the popup content
            _tipContent.Title = tooltipInfo.Title;
            _tipContent.Image = tooltipInfo.Image;
            _tipContent.Body = tooltipInfo.Description;

            // The tip is at least as wide as the control, or the item's bounds; AutoSize still
            // makes it at least MIN_WIDTH and wide enough for the title.
            if (_ctlCurrent is System.Windows.Forms.Control) _tipContent.AutoSize((_ctlCurrent as System.Windows.Forms.Control).Width);

            if (_ctlCurrent is System.Windows.Forms.ToolStripItem) _tipContent.AutoSize((_ctlCurrent as System.Windows.Forms.ToolStripItem).Bounds.Width);

            _tipPopup.ResizeContents();

            if (_ctlCurrent is System.Windows.Forms.Control)
            {
                _tipPopup.Show((Control)_ctlCurrent);
            }

            if (_ctlCurrent is System.Windows.Forms.ToolStripItem)
            {
                var tsi = ((_ctlCurrent as System.Windows.Forms.ToolStripItem));
                // Toolbar items have no screen coordinates of their own, so the item's bottom left
                // corner is converted through its owning ToolStrip.
                var loc = tsi.Owner.PointToScreen(new System.Drawing.Point(tsi.Bounds.Left, tsi.Bounds.Bottom));
                _tipPopup.Show(loc.X, loc.Y);
            }
        }

        // <summary>
        // Hides the tooltip.
        // </summary>
        public void HideTooltip()
        {
            timerInitialDelay.Enabled = false;
            timerShowDelay.Enabled = false;

            // _ctlCurrent is cleared so that a late timer tick cannot show a tip for the control
            // that was just left.
            _ctlCurrent = null;

            if (_tipPopup != null && _tipPopup.Visible)
            {
                _tipPopup.Hide();
                _tipPopup.Close();
            }
        }
        #endregion

        #region IExtenderProvider

        // <summary>
        // Specifies whether this object can provide its extender properties to the specified object.
        // </summary>
        // <param name="extendee">The <see cref="T:System.Object"></see> to receive the extender properties.</param>
        // <returns>
        // true if this object can provide extender properties to the specified object; otherwise, false.
        // </returns>
        public bool CanExtend(object extendee)
        {
            if (extendee is System.Windows.Forms.Control) return true;
            if (extendee is System.Windows.Forms.ToolStripItem) return true;

            return false;
        }

        // <summary>
        // Gets or sets the initial delay.
        // </summary>
        // <value>The initial delay.</value>
        public int InitialDelay
        {
            get { return timerInitialDelay.Interval; }
            set { timerInitialDelay.Interval = value; }
        }

        // <summary>
        // Gets or sets the show delay.
        // </summary>
        // <value>The show delay.</value>
        public int ShowDelay
        {
            get { return timerShowDelay.Interval; }
            set { timerShowDelay.Interval = value; }
        }

        // <summary>
        // Handles the Tick event of the timerInitialDelay control.
        // </summary>
        // <param name="sender">The source of the event.</param>
        // <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void timerInitialDelay_Tick(object sender, EventArgs e)
        {
            timerInitialDelay.Enabled = false;
            ShowTooltip();
        }

        // <summary>
        // Handles the Tick event of the timerShowDelay control.
        // </summary>
        // <param name="sender">The source of the event.</param>
        // <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void timerShowDelay_Tick(object sender, EventArgs e)
        {
            timerShowDelay.Enabled = false;
            HideTooltip();
        }
        #endregion
        #region Methodes Safe

        /// <summary>
        ///  Show a tool tip at the specific location with the content specified
        /// </summary>
        /// <param name="Location">The location</param>
        /// <param name="Title">the tool tip title</param>
        /// <param name="Body">the tool tip description</param>
        /// <param name="Image">the tool tip image</param>
        public void ShowTip(Point Location, string Title, string Body, Bitmap Image)
        {
            ShowTip(Location, Title, Body, Image, -1);
        }

        /// <summary>
        ///  Show a tool tip at the specific location with the content specified
        /// </summary>
        /// <param name="Location">The location</param>
        /// <param name="Title">the tool tip title</param>
        /// <param name="Body">the tool tip description</param>
        /// <param name="Image">the tool tip image</param>
        /// <param name="Width">The width of the tool tip</param>
        public void ShowTip(Point Location, string Title, string Body, Bitmap Image, int Width)
        {

            // set the popup content
            _tipContent.Title = Title;
            _tipContent.Image = Image;
            _tipContent.Body = Body;

            // With a width of zero or less the content keeps the size that the Title, Image and
            // Body setters already computed.
            if (Width>0) 
                _tipContent.AutoSize(Width);

            _tipPopup.ResizeContents();
            _tipPopup.Show(Location);
        }
        #endregion

        #region ILocalize Members

        void ILocalize.Localize(SYTAREX.UI.Services.sytarexLocalization Service)
        {
            foreach (ToolTipInfo ti in _components.Values)
            {
                // Each tip text is replaced with its localized form in place, so the lookup key
                // used the next time is the text that was localized before.
                ti.TipText = Service.GetLocalizedString(ti.TipText).Replace("\r\n", "\n");
            }
        }


        #endregion

        public void RemoveControls(System.Windows.Forms.Control.ControlCollection controlsToRemove)
        {
            foreach (Control cPossibles in controlsToRemove)
            {
                if (_components.ContainsKey(cPossibles) == true)
                {
                    // The map entry is removed and the mouse handlers are detached, as in RemoveTip.
                    RemoveTip(cPossibles);
                }
            }
        }

        public void Clear()
        {
            _components.Clear();
        }

        public void ShowTip(Component item)
        {
            _ctlCurrent = item;
            ShowTooltip();
        }
    }

    #region ToolTipInfo Class:
    /// <summary>
    /// Used to encapsulate tooltip info provided to a specific control
    /// </summary>
	internal class ToolTipInfo 
	{
		private string _strToolTip = "";
        public string Description = "";
        public string Title = "";
        public Bitmap Image;

		public ToolTipInfo(string TipText) 
		{
            this.TipText = TipText;
		}

		public string TipText 
		{
			get { return _strToolTip; } 
			set 
			{
                // All breaks are stored as "\r\n". The first line becomes the title and everything
                // after the first break becomes the body. For example, "Save\nWrites the file"
                // gives the title "Save" and the body "Writes the file".
                _strToolTip = value.Replace("\n", "\r\n");

                if (_strToolTip.Contains("\r\n"))
                {
                    Title = _strToolTip.Substring(0, _strToolTip.IndexOf("\r\n"));
                    // The remaining text already uses "\r\n", so this Replace doubles any "\r"
                    // before a later break to "\r\r\n".
                    Description = _strToolTip.Substring(_strToolTip.IndexOf("\r\n") + 2).Replace("\n", "\r\n");
                }
                else
                {
                    Title = _strToolTip;
                    Description = "";
                }
            }
		}
	}
	#endregion
	#region SuperTipContent Class

	internal class SuperTipContent : Control
	{
        #region Consts
        const float SIZE_TITLE = 10F;
        const float SIZE_BODY = 9F;
        /// <summary>
        /// Tips are never narrower than 250 px.
        /// </summary>
        const int MIN_WIDTH = 250;
        const int PAD = 6;
        const int PAD_IMG = 8; 
        #endregion

        Bitmap _image = null;
        string _body = "Description";
        string _title = "Title";

		public SuperTipContent()
		{
			// turn on double buffering
			this.SetStyle(ControlStyles.ResizeRedraw 
				| ControlStyles.AllPaintingInWmPaint 
				| ControlStyles.OptimizedDoubleBuffer, 
				true);					

        }

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                AutoSize();
                Invalidate();
            }
        }

        public string Body
        {
            get { return _body; }
            set { _body = value;
            AutoSize();
            Invalidate();
            }
        }

         public Bitmap Image
        {
             get { return _image; }
             set
             {
                 _image = value;
                 AutoSize();
                 Invalidate();
             }
        }

      
        protected override void OnPaint(PaintEventArgs e)
        {
            // Draw the rest of the text
            Graphics g = e.Graphics;
            // Width and height are reduced by one pixel so that the right and bottom edges of the
            // border fall inside the control.
            RectangleF rText = (RectangleF)this.ClientRectangle;
            rText.Height-=1;
            rText.Width -= 1;
            g.DrawBox(rText, Color.WhiteSmoke, Pens.Black, 0);
            
            //Pad
            rText.Inflate(- PAD, - PAD);

            //Image
            if (_image != null)
            {
                g.DrawImage(Image, rText.Left, rText.Top);

                // The text area starts after the image plus an 8 px gap.
                rText = rText.NudgeLeftSide(Image.Width + PAD_IMG);
            }
            using (Font fontTitle = new Font("Tahoma", SIZE_TITLE, FontStyle.Bold))
            using (Font fontText = new Font("Tahoma", SIZE_BODY, FontStyle.Regular))
            using (StringFormat sf = new StringFormat())
            {
                // Line 1:
                g.DrawString(_title, fontTitle, Brushes.Black, rText, sf);

                // line 2:
                if (!string.IsNullOrEmpty(_body))
                {
                    // The body starts below the height the title actually takes when wrapped to
                    // the text width.
                    SizeF size = g.MeasureString(_title, fontTitle, (int)rText.Width, sf);

                    rText = rText.NudgeTopDown((int)size.Height);

                    g.DrawString(_body, fontText, Brushes.Black, rText, sf);
                }
            }
        }
        /// <summary>
        /// Fits the popup to the content size
        /// </summary>
		public void AutoSize(int width = -1)
		{
			// Reading Handle creates the window handle if there is none yet, so this can be called
			// before the control is shown.
			using (Graphics g = Graphics.FromHwnd(Handle))
			using (Font fontTitle = new Font("Tahoma", SIZE_TITLE, FontStyle.Bold))
			using (Font fontText = new Font("Tahoma", SIZE_BODY, FontStyle.Regular))
			using (StringFormat sf = new StringFormat())
			{
				g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                // Measure the title so its width is used in the width calculation.
                SizeF sTitle;
                sTitle = g.MeasureString(_title, fontTitle);

                // The width is at least the title's single-line width plus 6 px on each side.
                if (width < (sTitle.Width + (PAD * 2)))
                    width = (int)sTitle.Width + (PAD * 2);

                if (width < MIN_WIDTH) { width = MIN_WIDTH; }
				
				Rectangle rText = new Rectangle(0, 0, width, 0);
				// Six pixels of padding on each side are removed horizontally, which is twice the
				// PAD that OnPaint uses for drawing.
				rText.Inflate(-PAD*2, 0);

                int iImageHeight = 0;
				if (_image != null)
				{
					rText = rText.NudgeLeftSide(_image.Width + PAD_IMG); 
                    iImageHeight = _image.Height;
				}

				// Line 1 (title):
                SizeF size  = g.MeasureString(_title, fontTitle, rText.Width, sf);				
				// The measured height is truncated to int, which can cut off up to a pixel per
				// text block.
				rText.Height += (int)size.Height;

                // line 2 (text):
                if (!string.IsNullOrEmpty(_body))
                {
                    size = g.MeasureString(_body, fontText, rText.Width, sf);
                    rText.Height += (int)size.Height;
                }

                // Image might be bigger than the combined height of the titles
                if (iImageHeight > rText.Height) 
                    rText.Height = Image.Height;
                
                // 6px top & bottom padding:
                rText.Height += PAD*2;

                Size styl = new Size(width,rText.Height);
                // Min and max are pinned so that the popup's ResizeContents keeps exactly this
                // size.
                this.MinimumSize = this.MaximumSize = this.Size = styl;
			}
		}
	}

	#endregion
}

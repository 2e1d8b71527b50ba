/*
 * Provides WinForms panels that edit one zone target: a base panel with an Enable checkbox, and
 * three subclasses that add one to three SpinSliders for Length, Depth and Width. Data moves in
 * both directions between the panel and a ZoneTargetBuilder through CopyObjectToControls and
 * CopyControlsToObject. Each override calls the base method before it touches its own sliders. A
 * change to the checkbox or to any slider goes to RaiseParameterChanged, which takes the height
 * from the virtual GetHeight, resizes the panel if that height differs, and then raises
 * ParameterChanged. A null builder is ignored at every level.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Graphite;

namespace ZennoRia.CalBlock
{
    /// <summary>
    /// With ParentControlDesigner the WinForms designer treats the panel as a container, so
    /// controls can be dropped onto it.
    /// </summary>
    [Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(System.ComponentModel.Design.IDesigner))]
    public class ZoneTargetParamsNotch : ZoneTargetParams
    {
        private SpinSlider valLength;
        private SpinSlider valDepth;
        /// <summary>
        /// This slider is public while the other two are private, so outside code can reach it
        /// directly.
        /// </summary>
        public SpinSlider valWidth;

        public ZoneTargetParamsNotch()
        {
            // Handlers are attached only after InitializeComponent, so the designer's initial
            // Value settings run before any subscriber exists.
            InitializeComponent();
            valDepth.Changed += RaiseParameterChanged;
            valLength.Changed += RaiseParameterChanged;
            valWidth.Changed += RaiseParameterChanged;
        }

        /// <summary>
        /// The sliders stack at y=25 (Width), 44 (Depth) and 63 (Length); Min and HardMin are 0.1
        /// and Max is 25, in millimetres by default.
        /// </summary>
        private void InitializeComponent()
        {
            valLength = new SYTAREX.UI.Graphite.SpinSlider();
            valDepth = new SYTAREX.UI.Graphite.SpinSlider();
            valWidth = new SYTAREX.UI.Graphite.SpinSlider();
            this.SuspendLayout();
            this.valLength.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)))); ;
            this.valLength.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valLength.CaptionWidth = 70;
            this.valLength.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.NumericSpinner;
            this.valLength.FillVisible = true;
            this.valLength.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))); ;
            this.valLength.Format = "0.00";
            this.valLength.Image = null;
            this.valLength.HardMax = 10000000F;
            this.valLength.HardMin = 0.1F;
            this.valLength.HideDisabledText = true;
            this.valLength.Increment = 1F;
            this.valLength.Key = null;
            this.valLength.Location = new Point(27, 63);
            this.valLength.Margin = new Padding(3, 2, 3, 2);
            this.valLength.Max = 25F;
            this.valLength.MaximumSize = new Size(500, 15);
            this.valLength.Min = 0.1F;
            this.valLength.MinimumSize = new Size(30, 15);
            this.valLength.Name = "valLength";
            this.valLength.OverrideMax = true;
            this.valLength.ScaleValue = 0.1F;
            this.valLength.ShowDisabledValue = true;
            this.valLength.Size = new Size(323, 15);
            this.valLength.TabIndex = 2;
            this.valLength.Text = "$1184 Length";
            this.valLength.TicSpace = 0.0F;
            this.valLength.UnitLabel = "mm";
            this.valLength.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.valLength.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valLength.UnitWidth = 26;
            this.valLength.Value = 0.1F;
            this.valLength.ValueCM = 0.01F;
            this.valLength.ValueDM = 0.001F;
            this.valLength.ValueFT = 0.0003280840313358307F;
            this.valLength.ValueIN = 0.003937007766216993F;
            this.valLength.ValueM = 0.0001F;
            this.valLength.ValueMM = 0.1F;
            // 
            // valDepth
            // 
            this.valDepth.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right))));
            this.valDepth.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valDepth.CaptionWidth = 70;
            this.valDepth.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.NumericSpinner;
            this.valDepth.FillVisible = true;
            this.valDepth.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.valDepth.Format = "0.00";
            this.valDepth.Image = null;
            this.valDepth.HardMax = 10000000F;
            this.valDepth.HardMin = 0.1F;
            this.valDepth.HideDisabledText = false;
            this.valDepth.Increment = 1F;
            this.valDepth.Key = null;
            this.valDepth.Location = new Point(27, 44);
            this.valDepth.Margin = new Padding(3, 2, 3, 2);
            this.valDepth.Max = 25F;
            this.valDepth.MaximumSize = new Size(500, 15);
            this.valDepth.Min = 0.1F;
            this.valDepth.MinimumSize = new Size(30, 15);
            this.valDepth.Name = "valDepth";
            this.valDepth.OverrideMax = true;
            this.valDepth.ScaleValue = 0.1F;
            this.valDepth.ShowDisabledValue = true;
            this.valDepth.Size = new Size(323, 15);
            this.valDepth.TabIndex = 0;
            this.valDepth.Text = "$1536 Depth";
            this.valDepth.TicSpace = 0.0F;
            this.valDepth.UnitLabel = "mm";
            this.valDepth.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.valDepth.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valDepth.UnitWidth = 26;
            this.valDepth.Value = 0.1F;
            this.valDepth.ValueCM = 0.01F;
            this.valDepth.ValueDM = 0.001F;
            this.valDepth.ValueFT = 0.0003280840313358307F;
            this.valDepth.ValueIN = 0.003937007766216993F;
            this.valDepth.ValueM = 0.0001F;
            this.valDepth.ValueMM = 0.1F;
            // 
            // valWidth
            // 
            this.valWidth.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right))));
            this.valWidth.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valWidth.CaptionWidth = 70;
            this.valWidth.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.NumericSpinner;
            this.valWidth.FillVisible = true;
            this.valWidth.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.valWidth.Format = "0.00";
            this.valWidth.Image = null;
            this.valWidth.HardMax = 10000000F;
            this.valWidth.HardMin = 0.1F;
            this.valWidth.HideDisabledText = true;
            this.valWidth.Increment = 1F;
            this.valWidth.Key = null;
            this.valWidth.Location = new Point(27, 25);
            this.valWidth.Margin = new Padding(3, 2, 3, 2);
            this.valWidth.Max = 25F;
            this.valWidth.MaximumSize = new Size(500, 15);
            this.valWidth.Min = 0.1F;
            this.valWidth.MinimumSize = new Size(30, 15);
            this.valWidth.Name = "valWidth";
            this.valWidth.OverrideMax = true;
            this.valWidth.ScaleValue = 0.1F;
            this.valWidth.ShowDisabledValue = true;
            this.valWidth.Size = new Size(323, 15);
            this.valWidth.TabIndex = 3;
            this.valWidth.Text = "$1185 Width";
            this.valWidth.TicSpace = 0.0F;
            this.valWidth.UnitLabel = "mm";
            this.valWidth.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.valWidth.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valWidth.UnitWidth = 26;
            this.valWidth.Value = 0.1F;
            this.valWidth.ValueCM = 0.01F;
            this.valWidth.ValueDM = 0.001F;
            this.valWidth.ValueFT = 0.0003280840313358307F;
            this.valWidth.ValueIN = 0.003937007766216993F;
            this.valWidth.ValueM = 0.0001F;
            this.valWidth.ValueMM = 0.1F;
            // 
            // ZoneTargetParamsNotch
            // 
            this.BackColor = Color.WhiteSmoke;
            this.Controls.Add(this.valWidth);
            this.Controls.Add(this.valDepth);
            this.Controls.Add(this.valLength);
            this.Name = "ZoneTargetParamsNotch";
            this.Controls.SetChildIndex(this.valLength, 0);
            this.Controls.SetChildIndex(this.valDepth, 0);
            this.Controls.SetChildIndex(this.valWidth, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Base copies Enabled first; setting the checkbox can fire RaiseParameterChanged and
        /// resize before the sizes load.
        /// </summary>
        public override void CopyObjectToControls(ZoneTargetBuilder targetBuilder)
        {
            base.CopyObjectToControls(targetBuilder);

            // The base method's null return does not stop this method, so it needs its own check
            // before it reads the builder.
            if (targetBuilder == null)
                return;

            // Narrowed from double to float, so stored sizes may lose precision on a round trip.
            valLength.Value = (float)targetBuilder.Length;
            valDepth.Value = (float)targetBuilder.Depth;
            valWidth.Value = (float)targetBuilder.Width;
        }

        /// <summary>
        /// Writes Enabled and every size, so the sizes are saved even while the target is disabled.
        /// </summary>
        public override void CopyControlsToObject(ZoneTargetBuilder targetBuilder)
        {
            base.CopyControlsToObject(targetBuilder);

            if (targetBuilder == null)
                return;

            // Going from float to double is exact, but a slider showing 0.1 stores
            // 0.100000001490116, because that is the float value nearest to 0.1.
            targetBuilder.Length = (double)valLength.Value;
            targetBuilder.Depth = (double)valDepth.Value;
            targetBuilder.Width = (double)valWidth.Value;
        }

        /// <summary>
        /// 82 fits three 15-pixel sliders stacked from y=25 in 19-pixel steps (25, 44, 63;
        /// 63+15=78) plus a margin; unchecked falls back to the checkbox row.
        /// </summary>
        protected override int GetHeight()
        {
            return chkEnable.Checked ? 82 : 21;
        }
    }

    [Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(System.ComponentModel.Design.IDesigner))]
    public class ZoneTargetParams : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// It is internal so that each subclass's GetHeight can read Checked.
        /// </summary>
        internal CheckBox chkEnable;

        /// <summary>
        /// Raised with the panel itself as the argument after any resize, so a listener can
        /// relayout a stack of panels.
        /// </summary>
        public event SimpleEventHandler ParameterChanged;

        public ZoneTargetParams()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.chkEnable = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // chkEnable
            // 
            this.chkEnable.AutoSize = true;
            this.chkEnable.Checked = true;
            this.chkEnable.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkEnable.Location = new System.Drawing.Point(3, 3);
            this.chkEnable.Name = "chkEnable";
            this.chkEnable.Size = new System.Drawing.Size(59, 17);
            this.chkEnable.TabIndex = 5;
            this.chkEnable.Text = "Enable";
            this.chkEnable.UseVisualStyleBackColor = true;
            this.chkEnable.CheckedChanged += new System.EventHandler(this.RaiseParameterChanged);
            // 
            // ZoneTargetParams
            // 
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.chkEnable);
            this.Name = "ZoneTargetParams";
            this.Padding = new System.Windows.Forms.Padding(24, 15, 0, 0);
            this.Size = new System.Drawing.Size(350, 80);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Paints a white top edge and a dark gray bottom edge so stacked panels read as separate
        /// rows.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // A new SolidBrush is made on every paint.
            e.Graphics.FillRectangle(new SolidBrush(this.BackColor), this.ClientRectangle);
            e.Graphics.DrawLine(Pens.White, 0, 0, this.Width, 0);
            // Height - 1 is the last row of pixels that can be seen; a line drawn at Height would
            // fall outside the control.
            e.Graphics.DrawLine(Pens.DarkGray, 0, this.Height - 1, this.Width, this.Height - 1);
        }

        public virtual void CopyObjectToControls(ZoneTargetBuilder targetBuilder)
        {
            if (targetBuilder == null)
                return;

            // WinForms fires CheckedChanged only when the value actually changes, so loading a
            // builder with a different Enabled flag resizes the panel and raises ParameterChanged.
            chkEnable.Checked = targetBuilder.Enabled;
        }

        /// <summary>
        /// A subclass adds its sizes after this runs; with a null builder nothing is written.
        /// </summary>
        public virtual void CopyControlsToObject(ZoneTargetBuilder targetBuilder)
        {
            if (targetBuilder == null)
                return;

            targetBuilder.Enabled = chkEnable.Checked;
        }
        
        /// <summary>
        /// Text is redirected to the checkbox caption, so the designer's Text edits the label
        /// beside the box.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Bindable(true)]
        public override string Text
        {
            // The Text that designers and callers set becomes the checkbox label.
            get { return chkEnable.Text; }
            set { chkEnable.Text = value; }
        }

        /// <summary>
        /// Hides Control.Enabled; it toggles the checkbox, not whether the panel takes input.
        /// </summary>
        public bool Enabled
        {
            get { return chkEnable.Checked; }
            set { chkEnable.Checked = value; }
        }

        /// <summary>
        /// Shared handler for the checkbox and every slider: resizes first so listeners see the
        /// final height, then raises ParameterChanged.
        /// </summary>
        protected void RaiseParameterChanged(object sender, System.EventArgs e)
        {
            // For the notch panel, a checked box gives 82 and an unchecked box gives 21; when the
            // current Height already matches, no resize happens.
            int newHeight = GetHeight();
            // Only resizes on a real change, which keeps slider edits from forcing a relayout and
            // repaint each time.
            if (Height != newHeight)
            {
                // Suspending layout around the height change avoids a relayout for each
                // intermediate step, and Invalidate repaints the edge lines at their new position.
                this.SuspendLayout();
                this.Height = newHeight;
                this.ResumeLayout();
                this.Invalidate();
            }

            // The null check covers the case where no one has subscribed; without it, invoking the
            // event would throw.
            if (ParameterChanged != null)
                ParameterChanged.Invoke(this);
        }

        /// <summary>
        /// Collapsed height of 21 fits just the Enable checkbox; subclasses return a taller value
        /// when checked.
        /// </summary>
        protected virtual int GetHeight()
        {
            return 21;
        }
    }

    [Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(System.ComponentModel.Design.IDesigner))]
    public class ZoneTargetParamsNotchNoDepth : ZoneTargetParams
    {
        private SpinSlider valLength;
        private SpinSlider valWidth;

        public ZoneTargetParamsNotchNoDepth()
        {
            InitializeComponent();
            valLength.Changed += RaiseParameterChanged;
            valWidth.Changed += RaiseParameterChanged;
        }

        /// <summary>
        /// Width sits at y=25 and Length at y=44; the initial Size of 350x63 matches the height
        /// GetHeight returns when the box is checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.valLength = new SYTAREX.UI.Graphite.SpinSlider();
            this.valWidth = new SYTAREX.UI.Graphite.SpinSlider();
            this.SuspendLayout();
            // 
            // valLength
            // 
            this.valLength.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right))));
            this.valLength.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valLength.CaptionWidth = 70;
            this.valLength.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.NumericSpinner;
            this.valLength.FillVisible = true;
            this.valLength.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valLength.Format = "0.00";
            this.valLength.Image = null;
            this.valLength.HardMax = 10000000F;
            this.valLength.HardMin = 0.1F;
            this.valLength.HideDisabledText = true;
            this.valLength.Increment = 1F;
            this.valLength.Location = new System.Drawing.Point(27, 44);
            this.valLength.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valLength.Max = 25F;
            this.valLength.MaximumSize = new System.Drawing.Size(500, 15);
            this.valLength.Min = 0.1F;
            this.valLength.MinimumSize = new System.Drawing.Size(30, 15);
            this.valLength.Name = "valLength";
            this.valLength.OverrideMax = true;
            this.valLength.ScaleValue = 0.1F;
            this.valLength.Size = new System.Drawing.Size(339, 15);
            this.valLength.TabIndex = 2;
            this.valLength.Text = "$1184 Length";
            this.valLength.TicSpace = 0F;
            this.valLength.UnitLabel = "mm";
            this.valLength.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.valLength.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valLength.UnitWidth = 45;
            this.valLength.Value = 0.1F;
            this.valLength.ValueCM = 0.01F;
            this.valLength.ValueDM = 0.001F;
            this.valLength.ValueFT = 0.0003280840313358307F;
            this.valLength.ValueIN = 0.003937007766216993F;
            this.valLength.ValueM = 0.0001F;
            this.valLength.ValueMM = 0.1F;
            // 
            // valWidth
            // 
            this.valWidth.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right))));
            this.valWidth.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valWidth.CaptionWidth = 70;
            this.valWidth.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.NumericSpinner;
            this.valWidth.FillVisible = true;
            this.valWidth.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valWidth.Format = "0.00";
            this.valWidth.Image = null;
            this.valWidth.HardMax = 10000000F;
            this.valWidth.HardMin = 0.1F;
            this.valWidth.HideDisabledText = true;
            this.valWidth.Increment = 1F;
            this.valWidth.Location = new System.Drawing.Point(27, 25);
            this.valWidth.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valWidth.Max = 25F;
            this.valWidth.MaximumSize = new System.Drawing.Size(500, 15);
            this.valWidth.Min = 0.1F;
            this.valWidth.MinimumSize = new System.Drawing.Size(30, 15);
            this.valWidth.Name = "valWidth";
            this.valWidth.OverrideMax = true;
            this.valWidth.ScaleValue = 0.1F;
            this.valWidth.Size = new System.Drawing.Size(339, 15);
            this.valWidth.TabIndex = 3;
            this.valWidth.Text = "$1185 Width";
            this.valWidth.TicSpace = 0F;
            this.valWidth.UnitLabel = "mm";
            this.valWidth.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.valWidth.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valWidth.UnitWidth = 45;
            this.valWidth.Value = 0.1F;
            this.valWidth.ValueCM = 0.01F;
            this.valWidth.ValueDM = 0.001F;
            this.valWidth.ValueFT = 0.0003280840313358307F;
            this.valWidth.ValueIN = 0.003937007766216993F;
            this.valWidth.ValueM = 0.0001F;
            this.valWidth.ValueMM = 0.1F;
            // 
            // ZoneTargetParamsNotchNoDepth
            // 
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.valWidth);
            this.Controls.Add(this.valLength);
            this.Name = "ZoneTargetParamsNotchNoDepth";
            this.Size = new System.Drawing.Size(350, 63);
            this.Controls.SetChildIndex(this.valLength, 0);
            this.Controls.SetChildIndex(this.valWidth, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public override void CopyObjectToControls(ZoneTargetBuilder targetBuilder)
        {
            base.CopyObjectToControls(targetBuilder);

            if (targetBuilder == null)
                return;

            // Depth on the builder is neither read nor written here, so any value it holds is kept
            // unchanged across a load and save.
            valLength.Value = (float)targetBuilder.Length;
            valWidth.Value = (float)targetBuilder.Width;
        }

        public override void CopyControlsToObject(ZoneTargetBuilder targetBuilder)
        {
            base.CopyControlsToObject(targetBuilder);

            if (targetBuilder == null)
                return;

            targetBuilder.Length = (double)valLength.Value;
            targetBuilder.Width = (double)valWidth.Value;
        }

        /// <summary>
        /// 63 fits two sliders at y=25 and y=44 (44+15=59) plus a margin.
        /// </summary>
        protected override int GetHeight()
        {
            return chkEnable.Checked ? 63 : 21;
        }
    }

    /// <summary>
    /// Edits a single size, which is stored in the builder's Width.
    /// </summary>
    [Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(System.ComponentModel.Design.IDesigner))]
    public class ZoneTargetParamsFill : ZoneTargetParams
    {
        /// <summary>
        /// The value is stored in Width though its caption reads as a diameter.
        /// </summary>
        private SpinSlider valWidth;

        public ZoneTargetParamsFill()
        {
            InitializeComponent();
            // A Changed event from this one slider is the only size event, so each edit goes
            // through RaiseParameterChanged.
            valWidth.Changed += RaiseParameterChanged;
        }

        /// <summary>
        /// Max is 10 here against 25 for the notch sliders.
        /// </summary>
        private void InitializeComponent()
        {
            this.valWidth = new SpinSlider();
            this.SuspendLayout();
            // 
            // valWidth
            // 
            this.valWidth.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right))));
            this.valWidth.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valWidth.CaptionWidth = 70;
            this.valWidth.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.NumericSpinner;
            this.valWidth.FillVisible = true;
            this.valWidth.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valWidth.Format = "0.00";
            this.valWidth.Image = null;
            this.valWidth.HardMax = 10000000F;
            this.valWidth.HardMin = 0.1F;
            this.valWidth.HideDisabledText = true;
            this.valWidth.Increment = 1F;
            this.valWidth.Location = new System.Drawing.Point(27, 25);
            this.valWidth.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valWidth.Max = 10F;
            this.valWidth.MaximumSize = new System.Drawing.Size(500, 15);
            this.valWidth.Min = 0.1F;
            this.valWidth.MinimumSize = new System.Drawing.Size(30, 15);
            this.valWidth.Name = "valWidth";
            this.valWidth.OverrideMax = true;
            this.valWidth.ScaleValue = 0.1F;
            this.valWidth.Size = new System.Drawing.Size(339, 15);
            this.valWidth.TabIndex = 3;
            this.valWidth.Text = "$1188 Diameter";
            this.valWidth.TicSpace = 0F;
            this.valWidth.UnitLabel = "mm";
            this.valWidth.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.valWidth.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valWidth.UnitWidth = 45;
            this.valWidth.Value = 0.1F;
            this.valWidth.ValueCM = 0.01F;
            this.valWidth.ValueDM = 0.001F;
            this.valWidth.ValueFT = 0.0003280840313358307F;
            this.valWidth.ValueIN = 0.003937007766216993F;
            this.valWidth.ValueM = 0.0001F;
            this.valWidth.ValueMM = 0.1F;
            // 
            // ZoneTargetParamsFill
            // 
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.valWidth);
            this.Name = "ZoneTargetParamsFill";
            this.Size = new System.Drawing.Size(350, 44);
            this.Controls.SetChildIndex(this.valWidth, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public override void CopyObjectToControls(ZoneTargetBuilder targetBuilder)
        {
            base.CopyObjectToControls(targetBuilder);

            if (targetBuilder == null)
                return;

            // Length and Depth on the builder are left untouched by this panel.
            valWidth.Value = (float)targetBuilder.Width;
        }

        public override void CopyControlsToObject(ZoneTargetBuilder targetBuilder)
        {
            base.CopyControlsToObject(targetBuilder);

            if (targetBuilder == null)
                return;

            targetBuilder.Width = (double)valWidth.Value;
        }

        /// <summary>
        /// 44 fits the single slider at y=25 (25+15=40) plus a margin.
        /// </summary>
        protected override int GetHeight()
        {
            return chkEnable.Checked ? 44 : 21;
        }
    }
}

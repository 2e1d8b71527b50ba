using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SYTAREX.Services;
using SYTAREX.UI;
using SYTAREX.UI.Graphite;

namespace ZennoRia.Defects
{
    public class DefectDimension : UserControl
    {
        double lastlen = 0;

        SYTAREX.UI.Graphite.ScaleScrollBarHFloat position;

        SYTAREX.UI.Graphite.SpinSlider valStart;
        SYTAREX.UI.Graphite.SpinSlider valSize;
        SYTAREX.UI.Graphite.SpinSlider valEnd;
        SYTAREX.UI.Graphite.SpinSlider valCenter;

        public event EventHandler Changed;

        private Bitmap _Glyph = null;
        public Color _topBorderColor = Color.Black;
        bool _handlingControlEvent = false;

        private System.ComponentModel.IContainer components = null;

        public DefectDimension()
        {
            InitializeComponent();
        }

        public float MinValue {
            get {
                return this.valStart.Min;
            }
            set {
                this.valStart.Min = value;
                this.valEnd.Min = value;
                this.valCenter.Min = value;
                this.valSize.Min = 0;

                this.position.Min = (int)value;
            }
        }
        
        public float MaxValue {
            get {
                return this.valStart.Max;
            }
            set {
                this.valStart.Max = value;
                this.valEnd.Max = value;
                this.valCenter.Max = value;
                this.valSize.Max = value;

                this.position.Max = (int)value;
            }
        }

        public string StartText {
            get {
                return this.valStart.Text;
            }
            set {
                this.valStart.Text = value;
            }
        }

        public string EndText {
            get {
                return this.valEnd.Text;
            }
            set {
                this.valEnd.Text = value;
            }
        }
        
        public string SizeText {
            get {
                return this.valSize.Text;
            }
            set {
                this.valSize.Text = value;
            }
        }


        // ===================================================
        // Start
        public float Start {
            get {
                return this.valStart.Value;
            }
            set {
                if (this.valStart.Value == value) return;

                this.valStart.Value = value;
                this.valSize.Value = this.valEnd.Value - this.valStart.Value;
                this.valCenter.Value = (this.valEnd.Value + this.valStart.Value) / 2;

                this.position.Start = (int)this.valStart.Value;
            }
        }

        // ===================================================
        // End
        public float End {
            get {
                return this.valEnd.Value;
            }
            set {
                if (this.valEnd.Value == value) return;

                this.valEnd.Value = value;
                this.valSize.Value = this.valEnd.Value - this.valStart.Value;
                this.valCenter.Value = (this.valEnd.Value + this.valStart.Value) / 2;

                this.position.End = (int)this.valEnd.Value;
            }
        }

        // ===================================================
        // Center
        public float Center {
            get {
                return this.valCenter.Value;
            }
            set {
                if (this.valCenter.Value == value) return;

                this.valCenter.Value = value;
                this.valStart.Value = this.valCenter.Value - this.valSize.Value / 2;
                this.valEnd.Value = this.valCenter.Value + this.valSize.Value / 2;

                this.position.Start = (int)this.valStart.Value;
                this.position.End = (int)(this.valStart.Value + this.valSize.Value);
            }
        }

        public Bitmap Glyph {
            get {
                return this._Glyph;
            }
            set {
                this._Glyph = value;
            }
        }

        public Color TopBorderColor {
            get {
                return this._topBorderColor;
            }
            set {
                this._topBorderColor = value;
            }
        }



        void CheckFlipStartEnd() {
            float v1 = this.valStart.Value;
            float v2 = this.valEnd.Value;

            if (v1 > v2) {
                this.valStart.Value = v2;
                this.valEnd.Value = v1;
            }
        }

        private void position_Changed(Object Sender) {
           
            if (this._handlingControlEvent == true) return;

            try {
                float curSize = position.End - position.Start;
                this._handlingControlEvent = true;

                CheckFlipStartEnd();

                this.valStart.Value = position.Start;
                this.valEnd.Value = position.End;
                this.valSize.Value = position.End - position.Start;
                this.valCenter.Value = (this.valEnd.Value + this.valStart.Value) / 2;

                if (this.Changed != null)
                    this.Changed(this, new EventArgs());

                this.lastlen = curSize;
            } finally {
                this._handlingControlEvent = false;
            }
        }

        private void valStart_Changed(object sender, EventArgs e) {

            if (this._handlingControlEvent == true) return;

            try {
                this._handlingControlEvent = true;

                this.CheckFlipStartEnd();
                this.valSize.Value = this.valEnd.Value - this.valStart.Value;
                this.valCenter.Value = (this.valEnd.Value + this.valStart.Value) / 2;

                this.position.Start = (int)this.valStart.Value;

                if (this.Changed != null)
                    this.Changed(this, new EventArgs());
            } finally {
                this._handlingControlEvent = false;
            }
        }

        private void valEnd_Changed(object sender, EventArgs e)
        {

            if (this._handlingControlEvent == true) return;

            try
            {
                this._handlingControlEvent = true;

                this.CheckFlipStartEnd();
                this.valSize.Value = this.valEnd.Value - this.valStart.Value;
                this.valCenter.Value = (this.valEnd.Value + this.valStart.Value) / 2;

                this.position.End = (int)this.valEnd.Value;

                if (this.Changed != null)
                    this.Changed(this, new EventArgs());
            }
            finally
            {
                this._handlingControlEvent = false;
            }
        }

        private void valSize_Changed(object sender, EventArgs e)
        {

            if (this._handlingControlEvent == true) return;

            try
            {
                this._handlingControlEvent = true;

                this.CheckFlipStartEnd();
                this.valEnd.Value = this.valStart.Value + this.valSize.Value;
                this.valCenter.Value = (this.valEnd.Value + this.valStart.Value) / 2;

                this.position.End = (int)(this.valStart.Value + this.valSize.Value);

                if (this.Changed != null)
                    this.Changed(this, new EventArgs());
            }
            finally
            {
                this._handlingControlEvent = false;
            }
        }

        private void valCenter_Changed(object sender, EventArgs e)
        {

            if (this._handlingControlEvent == true) return;

            try
            {
                this._handlingControlEvent = true;

                float halfsize = this.valSize.Value / 2;

                this.CheckFlipStartEnd();
                this.valStart.Value = this.valCenter.Value - halfsize;
                this.valEnd.Value = this.valCenter.Value + halfsize;

                this.position.Start = (int)this.valStart.Value;
                this.position.End = (int)(this.valStart.Value + halfsize * 2); ;

                if (this.Changed != null)
                    this.Changed(this, new EventArgs());
            }
            finally
            {
                this._handlingControlEvent = false;
            }
        }

        

        protected override void OnResize(EventArgs e) {
            base.OnResize(e);

            this.valSize.Left = this.Width / 2 + 8;
            this.valCenter.Left = this.Width / 2 - this.valCenter.Width - 8;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (this._Glyph != null) { 
                e.Graphics.DrawImage(this._Glyph, 2, 2);
            }
            
            e.Graphics.DrawLine(new Pen(this._topBorderColor), 0, 0, this.Width, 0);
        }
        
        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.position = new SYTAREX.UI.Graphite.ScaleScrollBarHFloat();
            this.valStart = new SYTAREX.UI.Graphite.SpinSlider();
            this.valSize = new SYTAREX.UI.Graphite.SpinSlider();
            this.valEnd = new SYTAREX.UI.Graphite.SpinSlider();
            this.valCenter = new SYTAREX.UI.Graphite.SpinSlider();
            this.SuspendLayout();
            // 
            // position
            // 
            this.position.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                        | AnchorStyles.Right)));
            this.position.End = 60F;
            this.position.Length = 50F;
            this.position.Location = new System.Drawing.Point(41, 3);
            this.position.Max = 100F;
            this.position.Min = 0F;
            this.position.Name = "position";
            this.position.Padding = new Padding(32, 0, 0, 0);
            this.position.Size = new System.Drawing.Size(582, 10);
            this.position.Start = 10F;
            this.position.TabIndex = 0;
            this.position.Text = "scaleScrollBarH1";
            this.position.Changed += new SimpleEventHandler(position_Changed);
            // 
            // valStart
            // 
            this.valStart.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Right;
            this.valStart.CaptionWidth = 50;
            this.valStart.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.AlwaysValue;
            this.valStart.FillVisible = true;
            this.valStart.Format = "0.00";
            this.valStart.Image = null;
            this.valStart.HardMax = 10000000F;
            this.valStart.HardMin = -10000000F;
            this.valStart.HideDisabledText = false;
            this.valStart.Increment = 1F;
            this.valStart.Key = null;
            this.valStart.Location = new System.Drawing.Point(40, 17);
            this.valStart.Max = 100F;
            this.valStart.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valStart.Min = 0F;
            this.valStart.MinimumSize = new System.Drawing.Size(80, 15);
            this.valStart.Name = "valStart";
            this.valStart.OverrideMax = true;
            this.valStart.ScaleValue = 0F;
            this.valStart.ShowDisabledValue = true;
            this.valStart.Size = new System.Drawing.Size(120, 15);
            this.valStart.TabIndex = 1;
            this.valStart.Text = "X1";
            this.valStart.TicSpace = 0F;
            this.valStart.UnitLabel = "mm";
            this.valStart.UnitMode = SYTAREX.UI.UnitModes.LabelOnly;
            this.valStart.UnitSystem = UnitsSystems.Metric;
            this.valStart.UnitWidth = 25;
            this.valStart.Value = 0F;
            this.valStart.ValueCM = 0F;
            this.valStart.ValueDM = 0F;
            this.valStart.ValueFT = 0F;
            this.valStart.ValueIN = 0F;
            this.valStart.ValueM = 0F;
            this.valStart.ValueMM = 0F;
            this.valStart.Changed += new System.EventHandler(this.valStart_Changed);
            // 
            // valSize
            //
            this.valSize.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.valSize.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Right;
            this.valSize.CaptionWidth = 100;
            this.valSize.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.AlwaysValue;
            this.valSize.FillVisible = true;
            this.valSize.Format = "0.00";
            this.valSize.Image = null;
            this.valSize.HardMax = 10000000F;
            this.valSize.HardMin = -10000000F;
            this.valSize.HideDisabledText = false;
            this.valSize.Increment = 1F;
            this.valSize.Key = null;
            this.valSize.Location = new System.Drawing.Point(302, 17);
            this.valSize.Max = 100F;
            this.valSize.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valSize.Min = 0F;
            this.valSize.MinimumSize = new System.Drawing.Size(80, 15);
            this.valSize.Name = "valSize";
            this.valSize.OverrideMax = true;
            this.valSize.ScaleValue = 0F;
            this.valSize.ShowDisabledValue = true;
            this.valSize.Size = new System.Drawing.Size(144, 15);
            this.valSize.TabIndex = 1;
            this.valSize.Text = "X1";
            this.valSize.TicSpace = 0F;
            this.valSize.UnitLabel = "mm";
            this.valSize.UnitMode = SYTAREX.UI.UnitModes.LabelOnly;
            this.valSize.UnitSystem = UnitsSystems.Metric;
            this.valSize.UnitWidth = 25;
            this.valSize.Value = 0F;
            this.valSize.ValueCM = 0F;
            this.valSize.ValueDM = 0F;
            this.valSize.ValueFT = 0F;
            this.valSize.ValueIN = 0F;
            this.valSize.ValueM = 0F;
            this.valSize.ValueMM = 0F;
            this.valSize.Changed += new System.EventHandler(this.valSize_Changed);
            // 
            // valEnd
            // 
            this.valEnd.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.valEnd.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Right;
            this.valEnd.CaptionWidth = 100;
            this.valEnd.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.AlwaysValue;
            this.valEnd.FillVisible = true;
            this.valEnd.Format = "0.00";
            this.valEnd.Image = null;
            this.valEnd.HardMax = 10000000F;
            this.valEnd.HardMin = -10000000F;
            this.valEnd.HideDisabledText = false;
            this.valEnd.Increment = 1F;
            this.valEnd.Key = null;
            this.valEnd.Location = new System.Drawing.Point(476, 17);
            this.valEnd.Max = 100F;
            this.valEnd.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valEnd.Min = 0F;
            this.valEnd.MinimumSize = new System.Drawing.Size(80, 15);
            this.valEnd.Name = "valEnd";
            this.valEnd.OverrideMax = true;
            this.valEnd.ScaleValue = 0F;
            this.valEnd.ShowDisabledValue = true;
            this.valEnd.Size = new System.Drawing.Size(135, 15);
            this.valEnd.TabIndex = 1;
            this.valEnd.Text = "X2";
            this.valEnd.TicSpace = 0F;
            this.valEnd.UnitLabel = "mm";
            this.valEnd.UnitMode = SYTAREX.UI.UnitModes.LabelOnly;
            this.valEnd.UnitSystem = UnitsSystems.Metric;
            this.valEnd.UnitWidth = 25;
            this.valEnd.Value = 0F;
            this.valEnd.ValueCM = 0F;
            this.valEnd.ValueDM = 0F;
            this.valEnd.ValueFT = 0F;
            this.valEnd.ValueIN = 0F;
            this.valEnd.ValueM = 0F;
            this.valEnd.ValueMM = 0F;
            this.valEnd.Changed += new System.EventHandler(this.valEnd_Changed);
            // 
            // valCenter
            // 
            this.valCenter.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.valCenter.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Right;
            this.valCenter.CaptionWidth = 100;
            this.valCenter.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.AlwaysValue;
            this.valCenter.FillVisible = true;
            this.valCenter.Format = "0.00";
            this.valCenter.Image = null;
            this.valCenter.HardMax = 10000000F;
            this.valCenter.HardMin = -10000000F;
            this.valCenter.HideDisabledText = false;
            this.valCenter.Increment = 1F;
            this.valCenter.Key = null;
            this.valCenter.Location = new System.Drawing.Point(175, 17);
            this.valCenter.Max = 100F;
            this.valCenter.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valCenter.Min = 0F;
            this.valCenter.MinimumSize = new System.Drawing.Size(80, 15);
            this.valCenter.Name = "valCenter";
            this.valCenter.OverrideMax = true;
            this.valCenter.ScaleValue = 0F;
            this.valCenter.ShowDisabledValue = true;
            this.valCenter.Size = new System.Drawing.Size(139, 15);
            this.valCenter.TabIndex = 2;
            this.valCenter.Text = "$1953 Center";
            this.valCenter.TicSpace = 0F;
            this.valCenter.UnitLabel = "mm";
            this.valCenter.UnitMode = SYTAREX.UI.UnitModes.LabelOnly;
            this.valCenter.UnitSystem = UnitsSystems.Metric;
            this.valCenter.UnitWidth = 25;
            this.valCenter.Value = 0F;
            this.valCenter.ValueCM = 0F;
            this.valCenter.ValueDM = 0F;
            this.valCenter.ValueFT = 0F;
            this.valCenter.ValueIN = 0F;
            this.valCenter.ValueM = 0F;
            this.valCenter.ValueMM = 0F;
            this.valCenter.Changed += new System.EventHandler(this.valCenter_Changed);
            // 
            // DefectDimension
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.valCenter);
            this.Controls.Add(this.valSize);
            this.Controls.Add(this.valEnd);
            this.Controls.Add(this.valStart);
            this.Controls.Add(this.position);
            this.Name = "DefectDimension";
            this.Size = new System.Drawing.Size(626, 41);
            this.ResumeLayout(false);
        }
        #endregion

    }
}

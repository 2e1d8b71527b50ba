using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Services;

namespace ZennoRia.Controls
{
    public class RenderRegion : UserControl, IObjectBinderChangeNotification
    {
        #region Private Variables

        private Point _ptMouseDown = Point.Empty;
        private float _origionalValue = 0;
        private Rectangle _rectBoundingBox;
        private Rectangle _rectHandleLeft;
        private Rectangle _rectHandleRight;
        private Rectangle _rectHandleTop;
        private Rectangle _rectHandleBottom;
        private SpinSlider _selectedSlider = null;

        #endregion

        #region Public Events

        public event SimpleEventHandler Changed;

        #endregion

        #region Constructors

        public RenderRegion() {
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            InitializeComponent();
        }

        #endregion

        protected override void OnResize(System.EventArgs e) {
            base.OnResize(e);
            valTop.Left = this.ClientSize.Width / 2 - valTop.Width / 2 - 12;
            valButtom.Left = this.ClientSize.Width / 2 - valButtom.Width / 2 - 12;
            valLeft.Top = this.ClientSize.Height / 2 - valLeft.Height / 2;
            valRight.Top = this.ClientSize.Height / 2 - valRight.Height / 2;
        }

        #region Public Properties

        public float RenderRegionTop {
            get { return valTop.Value; }
            set {
                valTop.Value = value;
                this.Invalidate();
            }
        }
        public float RenderRegionBottom {
            get { return valButtom.Value; }
            set {
                valButtom.Value = value;
                this.Invalidate();
            }
        }

        public float RenderRegionLeft {
            get { return valLeft.Value; }
            set {
                valLeft.Value = value;
                this.Invalidate();
            }
        }

        public float RenderRegionRight {
            get { return valRight.Value; }
            set {
                valRight.Value = value;
                this.Invalidate();
            }
        }

        public float RegionWidth {
            get { return Math.Abs(RenderRegionRight - RenderRegionLeft); }
        }

        public float RegionHeight {
            get { return Math.Abs(RenderRegionBottom - RenderRegionTop); }
        }
        #endregion

        #region Event Handlers

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            var rect = _rectBoundingBox;
            g.DrawBox(rect, Color.White, Pens.Black, 1);
            g.DrawBox(_rectHandleLeft, Color.WhiteSmoke, Pens.DimGray, 0);
            g.DrawBox(_rectHandleRight, Color.WhiteSmoke, Pens.DimGray, 0);
            g.DrawBox(_rectHandleTop, Color.WhiteSmoke, Pens.DimGray, 0);
            g.DrawBox(_rectHandleBottom, Color.WhiteSmoke, Pens.DimGray, 0);
            // Draw Captions
            rect.Inflate(-2, -2);
            g.DrawLine(Pens.Green, rect.X, rect.Bottom - 20, rect.Right, rect.Bottom - 20);
            g.DrawLine(Pens.Green, rect.Right - 20, rect.Top, rect.Right - 20, rect.Bottom);
            g.DrawString($"{RegionWidth:0.00}mm", this.Font, Brushes.Green, rect.X, rect.Bottom - 20);
            string txt = $"{RegionHeight:0.00}mm";
            var measure = g.MeasureString(txt, this.Font);
            g.TranslateTransform(rect.Right - 20+measure.Height, rect.Top);
            g.RotateTransform(90f);
            g.DrawString(txt, this.Font, Brushes.Green, 0, 0);
            g.ResetTransform();
        }

        protected override void OnLayout(LayoutEventArgs e) {
            base.OnLayout(e);
            _rectBoundingBox = new Rectangle(valLeft.Right, valTop.Bottom, valRight.Left - valLeft.Right, valButtom.Top - valTop.Bottom);
            _rectBoundingBox.Inflate(-6, -7);
            var pt = _rectBoundingBox.CL();
            _rectHandleLeft = new Rectangle(pt.X - 3, pt.Y - 10, 6, 20);
            pt = _rectBoundingBox.CR();
            _rectHandleRight = new Rectangle(pt.X - 3, pt.Y - 10, 6, 20);
            pt = _rectBoundingBox.TC();
            _rectHandleTop = new Rectangle(pt.X - 10, pt.Y - 3, 20, 6);
            pt = _rectBoundingBox.BC();
            _rectHandleBottom = new Rectangle(pt.X - 10, pt.Y - 3, 20, 6);
        }

        protected override void OnMouseMove(MouseEventArgs e) {
            base.OnMouseMove(e);
            if (this.Capture) {
                if (_selectedSlider == valRight || _selectedSlider==valLeft) 
                    _selectedSlider.Value = _origionalValue + (e.Location.X - _ptMouseDown.X);
                else if(_selectedSlider == valTop || _selectedSlider == valButtom) 
                    _selectedSlider.Value = _origionalValue - (e.Location.Y - _ptMouseDown.Y) ;
            }
            else {
                if (_rectHandleTop.Contains(e.Location) || _rectHandleBottom.Contains(e.Location))
                    Cursor = Cursors.SizeNS;
                else if (_rectHandleRight.Contains(e.Location) || _rectHandleLeft.Contains(e.Location))
                    Cursor = Cursors.SizeWE;
                else
                    Cursor = Cursors.Default;
            }
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);
            if (_rectHandleRight.Contains(e.Location)) {
                _selectedSlider = valRight;
                _origionalValue = _selectedSlider.Value;
                _ptMouseDown = e.Location;
            } else if(_rectHandleLeft.Contains(e.Location)) {
                _selectedSlider = valLeft;
                _origionalValue = _selectedSlider.Value;
                _ptMouseDown = e.Location;
            }
            else if (_rectHandleTop.Contains(e.Location)) {
                _selectedSlider = valTop;
                _origionalValue = _selectedSlider.Value;
                _ptMouseDown = e.Location;
            } else if (_rectHandleBottom.Contains(e.Location)) {
                _selectedSlider = valButtom;
                _origionalValue = _selectedSlider.Value;
                _ptMouseDown = e.Location;
            }
            
        }

        protected override void OnMouseUp(MouseEventArgs e) {
            base.OnMouseUp(e);
            Cursor = Cursors.Default;
            if (_selectedSlider != null) {
                if (_selectedSlider.Value != _origionalValue)
                    RaiseChanged();
                _selectedSlider = null;
            }
            _ptMouseDown = Point.Empty; 
        }

        #endregion

        private void ValueChanged(object sender, System.EventArgs e) {
            Invalidate();
            RaiseChanged();
        }

        public event SimpleEventHandler BoundPropertyChanged;

        private void RaiseChanged() {    
            Changed?.Invoke(this);
            BoundPropertyChanged?.Invoke(this);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.valTop = new SYTAREX.UI.Graphite.SpinSlider();
            this.valButtom = new SYTAREX.UI.Graphite.SpinSlider();
            this.valRight = new SYTAREX.UI.Graphite.SpinSlider();
            this.valLeft = new SYTAREX.UI.Graphite.SpinSlider();
            this.SuspendLayout();
            // 
            // valTop
            // 
            this.valTop.AllowMouseScrollWheel = true;
            this.valTop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.valTop.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Right;
            this.valTop.CaptionWidth = 100;
            this.valTop.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.ValueAndTick;
            this.valTop.FillVisible = true;
            this.valTop.Format = "0.00";
            this.valTop.HardMax = 1E+07F;
            this.valTop.HardMin = -1E+07F;
            this.valTop.HideDisabledText = false;
            this.valTop.Image = null;
            this.valTop.Increment = 1F;
            this.valTop.Key = null;
            this.valTop.Location = new System.Drawing.Point(315, 3);
            this.valTop.Max = 100F;
            this.valTop.MaximumSize = new System.Drawing.Size(115617, 16);
            this.valTop.Min = 0F;
            this.valTop.MinimumSize = new System.Drawing.Size(93, 16);
            this.valTop.Name = "valTop";
            this.valTop.OverrideMax = true;
            this.valTop.ScaleValue = 0F;
            this.valTop.ShowDisabledValue = true;
            this.valTop.Size = new System.Drawing.Size(131, 16);
            this.valTop.TabIndex = 0;
            this.valTop.Text = "Top";
            this.valTop.TicSpace = 0F;
            this.valTop.UnitLabel = "mm";
            this.valTop.UnitMode = SYTAREX.UI.UnitModes.ValueOnly;
            this.valTop.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valTop.UnitWidth = 25;
            this.valTop.Value = 0F;
            this.valTop.ValueCM = 0F;
            this.valTop.ValueDM = 0F;
            this.valTop.ValueFT = 0F;
            this.valTop.ValueIN = 0F;
            this.valTop.ValueM = 0F;
            this.valTop.ValueMM = 0F;
            this.valTop.Changed += new System.EventHandler(this.ValueChanged);
            // 
            // valButtom
            // 
            this.valButtom.AllowMouseScrollWheel = true;
            this.valButtom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.valButtom.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Right;
            this.valButtom.CaptionWidth = 100;
            this.valButtom.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.ValueAndTick;
            this.valButtom.FillVisible = true;
            this.valButtom.Format = "0.00";
            this.valButtom.HardMax = 1E+07F;
            this.valButtom.HardMin = -1E+07F;
            this.valButtom.HideDisabledText = false;
            this.valButtom.Image = null;
            this.valButtom.Increment = 1F;
            this.valButtom.Key = null;
            this.valButtom.Location = new System.Drawing.Point(303, 265);
            this.valButtom.Max = 100F;
            this.valButtom.MaximumSize = new System.Drawing.Size(115617, 16);
            this.valButtom.Min = 0F;
            this.valButtom.MinimumSize = new System.Drawing.Size(93, 16);
            this.valButtom.Name = "valButtom";
            this.valButtom.OverrideMax = true;
            this.valButtom.ScaleValue = 0F;
            this.valButtom.ShowDisabledValue = true;
            this.valButtom.Size = new System.Drawing.Size(131, 16);
            this.valButtom.TabIndex = 0;
            this.valButtom.Text = "Depth";
            this.valButtom.TicSpace = 0F;
            this.valButtom.UnitLabel = "mm";
            this.valButtom.UnitMode = SYTAREX.UI.UnitModes.ValueOnly;
            this.valButtom.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valButtom.UnitWidth = 25;
            this.valButtom.Value = 0F;
            this.valButtom.ValueCM = 0F;
            this.valButtom.ValueDM = 0F;
            this.valButtom.ValueFT = 0F;
            this.valButtom.ValueIN = 0F;
            this.valButtom.ValueM = 0F;
            this.valButtom.ValueMM = 0F;
            this.valButtom.Changed += new System.EventHandler(this.ValueChanged);
            // 
            // valRight
            // 
            this.valRight.AllowMouseScrollWheel = true;
            this.valRight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.valRight.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Right;
            this.valRight.CaptionWidth = 100;
            this.valRight.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.ValueAndTick;
            this.valRight.FillVisible = true;
            this.valRight.Format = "0.00";
            this.valRight.HardMax = 1E+07F;
            this.valRight.HardMin = -1E+07F;
            this.valRight.HideDisabledText = false;
            this.valRight.Image = null;
            this.valRight.Increment = 1F;
            this.valRight.Key = null;
            this.valRight.Location = new System.Drawing.Point(633, 128);
            this.valRight.Max = 100F;
            this.valRight.MaximumSize = new System.Drawing.Size(115617, 16);
            this.valRight.Min = 0F;
            this.valRight.MinimumSize = new System.Drawing.Size(93, 16);
            this.valRight.Name = "valRight";
            this.valRight.OverrideMax = true;
            this.valRight.ScaleValue = 0F;
            this.valRight.ShowDisabledValue = true;
            this.valRight.Size = new System.Drawing.Size(126, 16);
            this.valRight.TabIndex = 0;
            this.valRight.Text = "Right";
            this.valRight.TicSpace = 0F;
            this.valRight.UnitLabel = "mm";
            this.valRight.UnitMode = SYTAREX.UI.UnitModes.ValueOnly;
            this.valRight.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valRight.UnitWidth = 25;
            this.valRight.Value = 0F;
            this.valRight.ValueCM = 0F;
            this.valRight.ValueDM = 0F;
            this.valRight.ValueFT = 0F;
            this.valRight.ValueIN = 0F;
            this.valRight.ValueM = 0F;
            this.valRight.ValueMM = 0F;
            this.valRight.Changed += new System.EventHandler(this.ValueChanged);
            // 
            // valLeft
            // 
            this.valLeft.AllowMouseScrollWheel = true;
            this.valLeft.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.valLeft.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Right;
            this.valLeft.CaptionWidth = 75;
            this.valLeft.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.ValueAndTick;
            this.valLeft.FillVisible = true;
            this.valLeft.Format = "0.00";
            this.valLeft.HardMax = 1E+07F;
            this.valLeft.HardMin = -1E+07F;
            this.valLeft.HideDisabledText = false;
            this.valLeft.Image = null;
            this.valLeft.Increment = 1F;
            this.valLeft.Key = null;
            this.valLeft.Location = new System.Drawing.Point(3, 128);
            this.valLeft.Max = 100F;
            this.valLeft.MaximumSize = new System.Drawing.Size(115617, 16);
            this.valLeft.Min = 0F;
            this.valLeft.MinimumSize = new System.Drawing.Size(93, 16);
            this.valLeft.Name = "valLeft";
            this.valLeft.OverrideMax = true;
            this.valLeft.ScaleValue = 0F;
            this.valLeft.ShowDisabledValue = true;
            this.valLeft.Size = new System.Drawing.Size(119, 16);
            this.valLeft.TabIndex = 0;
            this.valLeft.Text = "Left";
            this.valLeft.TicSpace = 0F;
            this.valLeft.UnitLabel = "mm";
            this.valLeft.UnitMode = SYTAREX.UI.UnitModes.ValueOnly;
            this.valLeft.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valLeft.UnitWidth = 25;
            this.valLeft.Value = 0F;
            this.valLeft.ValueCM = 0F;
            this.valLeft.ValueDM = 0F;
            this.valLeft.ValueFT = 0F;
            this.valLeft.ValueIN = 0F;
            this.valLeft.ValueM = 0F;
            this.valLeft.ValueMM = 0F;
            this.valLeft.Changed += new System.EventHandler(this.ValueChanged);
            // 
            // RenderRegion
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.valLeft);
            this.Controls.Add(this.valRight);
            this.Controls.Add(this.valButtom);
            this.Controls.Add(this.valTop);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "RenderRegion";
            this.Size = new System.Drawing.Size(763, 284);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;
        private SpinSlider valTop;
        private SpinSlider valButtom;
        private SpinSlider valRight;
        private SpinSlider valLeft;
        #endregion
    }
}

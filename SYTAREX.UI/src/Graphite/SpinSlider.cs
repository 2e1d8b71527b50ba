/*
 * Two small input controls. SpinTextbox paints its Text as a caption in the left padding column
 * and hosts a single-line TextBox docked inside the padding, whose text is Value. Padding.Left and
 * Padding.Right serve as the caption and unit column widths, and each change of the inner text
 * raises Changed. RotationSelector is a fixed 45-pixel half dial: pressing or left-dragging turns
 * the pointer position into a whole-degree angle, and releasing the mouse raises AngleChanged with
 * that angle and resets the dial to 0. Typing a number and pressing Return raises AngleChanged
 * with the parsed value instead.
 */
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing;


namespace SYTAREX.UI.Graphite
{
    [Designer(typeof(SpinSliderDesigner))]
    public class SpinTextbox : System.Windows.Forms.UserControl
    {

        #region Properties

        /// <summary>
        /// Chooses only the caption's horizontal alignment: Left gives Near and any other value
        /// gives Far, overriding the horizontal part of TextAlign.
        /// </summary>
        private CaptionAlignments _CaptionAlignment;
        private const int PAD = 2;
        private const int SPIN_HEIGHT = 15;
        private const int SPIN_WIDTH = 10;
        

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Docked Top inside the padding, so it sits between the caption and unit columns; its
        /// height also fixes the control's height.
        /// </summary>
        TextBox textBox;
        private bool _blnShowUnits = true;
        private System.Drawing.ContentAlignment _TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        private System.Drawing.ContentAlignment _ValueTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        private System.Drawing.Image _image;

        /// <summary>
        /// Raised with this control as sender each time the inner text box's text changes, whether
        /// by typing or through Value.
        /// </summary>
        public event EventHandler Changed;

        /// <summary>
        /// The inherited Text is the caption painted in the left column; the override adds designer
        /// attributes and a repaint on change.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always), 
            System.ComponentModel.Browsable(true), 
            DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), 
            Bindable(true)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                Invalidate();
            }
        }

        public Image Image
        {
            get
            {
                return _image;
            }
            set
            {
                _image = value;
                Invalidate();
            }
        }



        /// <summary>
        /// Gives callers the inner text box itself, for styling or extra event handlers.
        /// </summary>
        public TextBox TextBox
        {
            get { return textBox; }
        }

        /// <summary>
        /// Reads and writes the inner text box directly; setting it raises Changed through the text
        /// box's TextChanged handler.
        /// </summary>
        [Category("Data"), Description("Specifies the value.")]
        public string Value
        {
            get
            {
                return textBox.Text;
            }

            set
            {
                textBox.Text = value;
            }

        }

        public System.Drawing.ContentAlignment TextAlign
        {
            get
            {
                return this._TextAlign;
            }
            set
            {
                _TextAlign = value;
                Invalidate();
            }
        }
        public System.Drawing.ContentAlignment ValueTextAlign
        {
            get
            {
                return this._ValueTextAlign;
            }
            set
            {
                _ValueTextAlign = value;
                Invalidate();
            }
        }
        public CaptionAlignments CaptionAlignment
        {
            get { return _CaptionAlignment; }
            set
            {
                _CaptionAlignment = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Stored as Padding.Left, which is both the caption column's width and the text box's left
        /// offset. The setter keeps the right padding and zeroes top and bottom; with 100, OnPaint
        /// draws the caption in a rectangle from x 3 that is 97 wide.
        /// </summary>
        public int CaptionWidth
        {
            get
            {
                return this.Padding.Left;
            }
            set
            {
                Padding = new Padding(value, 0, this.Padding.Right, 0);
            }
        }
        /// <summary>
        /// Stored as Padding.Right, the space left free to the right of the text box; the setter
        /// keeps the left padding.
        /// </summary>
        public int UnitWidth
        {
            get
            {
                return this.Padding.Right;
            }
            set
            {
                Padding = new Padding(this.Padding.Left, 0, value, 0);
            }
        }

        public bool ShowUnits
        {
            get
            {
                return _blnShowUnits;
            }
            set
            {
                _blnShowUnits = value;
            }
        }
        #endregion


        #region Constructor

        public SpinTextbox()
        {
            SetStyle(ControlStyles.ResizeRedraw |
            ControlStyles.SupportsTransparentBackColor |
            ControlStyles.AllPaintingInWmPaint |
            ControlStyles.OptimizedDoubleBuffer |
            ControlStyles.Selectable, true);
            InitializeComponent();

            // Set after InitializeComponent because the text box's height is known only then.
            // Equal minimum and maximum heights lock the control to that height, while the width
            // may range from 100 to 99100.
            MinimumSize = new Size(100, textBox.Height);
            MaximumSize = new Size(99100, textBox.Height);

            // Replaces the designer's 50-pixel padding with a 100-pixel caption column and a
            // 45-pixel unit column.
            Padding = new Padding(100, 0, 45, 0);

            textBox.TextChanged += new EventHandler((o,e)=>
                {
                    if (Changed != null)
                    {
                        Changed(this, new EventArgs());
                    }

                });
        }

        #endregion


        #region Paint
        /// <summary>
        /// Only the caption is painted; the value is shown by the text box child. The caption's
        /// vertical placement comes from TextAlign and its horizontal placement from
        /// CaptionAlignment, and it is black when enabled and DimGray when disabled.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

           // The caption rectangle starts 3 pixels in and spans the caption column.
           Rectangle _rcTop = new Rectangle(3, 0, Padding.Left - 3, Height);
            using (StringFormat _sf = g.FormatFromContentAlignment(_TextAlign))
            using (StringFormat _sfValue = g.FormatFromContentAlignment(_ValueTextAlign))
            {
                if (CaptionAlignment == CaptionAlignments.Left)
                {
                    _sf.Alignment = StringAlignment.Near;
                }
                else
                {
                    _sf.Alignment = StringAlignment.Far;
                }

                
                if (Enabled)
                {
                    g.DrawString(Text, Font, Brushes.Black, _rcTop, _sf);
                }
                else
                {
                    g.DrawString(Text, Font, Brushes.DimGray, _rcTop, _sf);
                }


            }
        }
        #endregion

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.textBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textBox
            // 
            this.textBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.textBox.Location = new System.Drawing.Point(50, 0);
            this.textBox.Name = "textBox";
            this.textBox.Size = new System.Drawing.Size(375, 20);
            this.textBox.TabIndex = 1;
            this.Controls.Add(this.textBox);
            this.Name = "SpinTextbox";
            this.Padding = new System.Windows.Forms.Padding(50, 0, 50, 0);
            this.Size = new System.Drawing.Size(475, 43);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    [System.Drawing.ToolboxBitmap(@"P:\SYTAREX\Library\UI\Graphite\RotationSelector\RotationSelector.toolbox.png")]
    public class RotationSelector : System.Windows.Forms.UserControl
    {
        #region Properties
        /// <summary>
        /// Angle in degrees measured clockwise from straight up: 0 points up, 90 right, -90 left.
        /// </summary>
        private float _fltAngle;

        public float Angle
        {
            get { return this._fltAngle; }
            // Setting Angle rewrites the text box with one decimal and repaints at once via
            // Refresh, but does not raise AngleChanged.
            set
            {
                this._fltAngle = value;
                txtAngle.Text = _fltAngle.ToString("0.0");
                Refresh();
            }
        }
        public delegate void AngleChangedHandler(float Angle);
        public event AngleChangedHandler AngleChanged;

        #endregion

        public RotationSelector()
        {
            InitializeComponent();
        }

        #region Implementation
        /// <summary>
        /// Dial center, the middle of the 44-pixel circle drawn in AngleSelector_Paint.
        /// </summary>
        System.Drawing.Point origin = new System.Drawing.Point(22, 22);

        private void AngleSelector_Resize(object sender, EventArgs e)
        {
            // Keeps the control square; the 45 by 45 minimum and maximum sizes pin it to that size
            // in any case.
            Width = Height;
        }



        /// <summary>
        /// Turns an angle and radius into a point around origin: 90 - Angle converts the
        /// clockwise-from-up angle to a standard one, and y is subtracted because screen y grows
        /// downward. Angle 45 at distance 17 gives about (34.0, 10.0).
        /// </summary>
        private PointF ProjectFromOrigin(float Angle, float Distance)
        {
            double x = Distance * Math.Cos((90 - Angle) * Math.PI / 180.0) + origin.X;
            double y = origin.Y - Distance * Math.Sin((90 - Angle) * Math.PI / 180.0);

            return new PointF((float)x, (float)y);
        }

        private void AngleSelector_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;


            Rectangle _rcTop = new Rectangle(0, 0, 44, 44);
            using (Pen _pen = new Pen(Color.FromArgb(175, 175, 175), 1.0f))
            using (LinearGradientBrush _br = new LinearGradientBrush(_rcTop, Color.FromArgb(242, 244, 244), Color.FromArgb(222, 224, 224), 90f, true))
            {
                g.FillEllipse(_br, _rcTop);
                g.DrawEllipse(_pen, _rcTop);
                g.FillRectangle(_br, 0, 22, 45, 25);
                g.DrawLine(_pen, 0, 22, 0, 44);
                g.DrawLine(_pen, 44, 22, 44, 44);
                g.DrawLine(_pen, 0, 44, 44, 44);
                g.DrawLine(_pen, 0, txtAngle.Top-2, 44, txtAngle.Top - 2);



                //draw the ticks

                for (float _angle = -90; _angle < 91; _angle += 45)
                {
                    g.DrawLine(Pens.DimGray, ProjectFromOrigin(_angle, 19), ProjectFromOrigin(_angle, 22));
                }
                g.DrawLine(Pens.DimGray, ProjectFromOrigin(0, 19), ProjectFromOrigin(0, 22));


                // The needle is 17 long from the center and ends in a small 5-pixel knob.
                PointF _pt = ProjectFromOrigin(Angle, 17);
                g.DrawLine(_pen, origin, _pt);

                RectangleF _rcClose = new RectangleF(_pt.X - 3, _pt.Y - 3, 5f, 5f);

                using (LinearGradientBrush _white = new LinearGradientBrush(_rcClose, Color.FromArgb(229, 229, 229), Color.FromArgb(156, 160, 168), 90.0f))
                using (Pen _penCircle = new Pen(Color.FromArgb(129, 135, 147), 3f))
                {

                    //outline circle
                    g.DrawEllipse(_penCircle, _rcClose);

                    //fill cicle
                    g.FillEllipse(_white, _rcClose);
                }

            }

        }
        /// <summary>
        /// For points at or above the center the angle is atan(dx / dy) in degrees, negative left
        /// of center: (30, 14) against (22, 22) gives atan(8 / 8) = 45, and (14, 14) gives -45.
        /// Points below the center become 90 on the right and -90 otherwise. On the center row, off
        /// to either side, dy is 0, so the double division yields infinity and Atan turns it into
        /// 90 or -90.
        /// </summary>
        private float XYToDegrees(System.Drawing.Point xy, System.Drawing.Point origin)
        {
            double result = 0;
            if (xy.Y <= origin.Y)
            {
                if (xy.X > origin.X)
                {
                    result = (xy.X - origin.X);
                    result /= (origin.Y - xy.Y);
                    result = Math.Atan(result);
                    result = result * 180 / Math.PI;
                }
                else
                {
                    result = (origin.X - xy.X);
                    result /= (origin.Y - xy.Y);
                    result = Math.Atan(-result);
                    result = result * 180 / Math.PI;
                }
            }
            else
            {
                if (xy.X > origin.X)
                    result = 90;
                else
                    result = -90;
            }
            return (float)result;
        }

        #endregion

        private void AngleSelector_MouseDown(object sender, MouseEventArgs e)
        {
            // The cast drops the fraction, so the angle takes whole degrees only; 44.9 becomes 44
            // and -44.9 becomes -44.
            Angle = (int)XYToDegrees(e.Location, origin);
        }

        private void AngleSelector_MouseMove(object sender, MouseEventArgs e)
        {
            // Only drags with the left button move the needle.
            if (e.Button == MouseButtons.Left)
            {
                Angle = (int)XYToDegrees(e.Location, origin);
            }
        }

        /// <summary>
        /// Reports the last angle on release, then resets the dial to 0, so the needle returns to
        /// straight up after each drag.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (AngleChanged != null)
            {
                AngleChanged(_fltAngle);

            }
            Angle = 0;
        }

        private void txtAngle_KeyUp(object sender, KeyEventArgs e)
        {
            // Return is handled only when a listener exists. A comma becomes a dot so that either
            // decimal separator parses, and the dial is reset to 0 after reporting, as after a
            // drag.
            if (e.KeyCode == Keys.Return && AngleChanged != null)
            {
                // Text that float.Parse rejects under the invariant culture, such as "-" or ".", is
                // reported as 0.
                float _fltAngle = 0;
                try
                {
                    _fltAngle = float.Parse(txtAngle.Text.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                }
                catch
                {
                }
                AngleChanged(_fltAngle);
                Angle = 0;
            }
        }

        private void txtAngle_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Any single character other than minus, dot or a digit is swallowed; backspace (char
            // 8) is let through again, since the pattern rejects it as well.
            if (System.Text.RegularExpressions.Regex.IsMatch(e.KeyChar.ToString(), "[^-.0-9]"))
            {
                e.Handled = true;
            }
            if (e.KeyChar == 8)
            {
                e.Handled = false;
            }
        }

        #region InitializeComponent

        /// <summary>
        /// Disposes the designer container when present, then the base control and its child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.txtAngle = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txtAngle
            // 
            this.txtAngle.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtAngle.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.txtAngle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtAngle.Location = new System.Drawing.Point(2, 29);
            this.txtAngle.Name = "txtAngle";
            this.txtAngle.Size = new System.Drawing.Size(41, 14);
            this.txtAngle.TabIndex = 0;
            this.txtAngle.Text = "0";
            this.txtAngle.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtAngle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtAngle_KeyPress);
            this.txtAngle.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtAngle_KeyUp);
            // 
            // RotationSelector
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.txtAngle);
            this.DoubleBuffered = true;
            this.MaximumSize = new System.Drawing.Size(45, 45);
            this.MinimumSize = new System.Drawing.Size(45, 45);
            this.Name = "RotationSelector";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.Size = new System.Drawing.Size(45, 45);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.AngleSelector_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.AngleSelector_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.AngleSelector_MouseMove);
            this.Resize += new System.EventHandler(this.AngleSelector_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Docked at the bottom of the dial; it shows the current angle and accepts a typed one.
        /// </summary>
        private System.Windows.Forms.TextBox txtAngle;
        #endregion
    }
}

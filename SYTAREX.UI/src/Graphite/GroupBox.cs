/*
 * A container control that paints a captioned frame or header bar in one of several looks chosen
 * by Style, with child controls hosted inside it. The appearance setters store their value and
 * call Invalidate, and OnPaint then redraws everything from the fields and the control's size. In
 * the Linked, ToolbarNoBorder and FormPageGroup looks, the DrawOptions bits switch single lines on
 * and off. The Collapsed property, Collapse, Expand and SetHeight share _intFullHeight to remember
 * the expanded height while Height is reduced to BarHeight. An exception while painting ends that
 * paint pass without leaving OnPaint.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using SYTAREX.UI;

namespace SYTAREX.UI.Graphite
{
    /// <summary>
    /// ParentControlDesigner lets the forms designer drop child controls onto the box and move them
    /// with it; together with the ContainerControl style this is what makes it act as a container.
    /// </summary>
    [System.Drawing.ToolboxBitmap(@"P:\SYTAREX\Library\UI\Graphite\GroupBox\GroupBox.toolbox.png"), Designer(typeof(System.Windows.Forms.Design.ParentControlDesigner))]
    public class GroupBox : System.Windows.Forms.UserControl
    {

        #region DrawFlags
        /// <summary>
        /// Values combine as bits. All is 1 | 2 | 4 = 7 and leaves out TopStyleLinked, so the
        /// notched top line must be asked for explicitly, as in All | TopStyleLinked.
        /// Bar to ShowMouseDown are the parts that forms ask of the Flat, Header, Panel and
        /// PlasticGreen styles (caption bar, caption, client fill, background and its border,
        /// gradient client, glyph, pressed look); OnPaint draws none of those styles.
        /// </summary>
        [Flags()]
        public enum DrawFlags { DrawTopBorder = 1, DrawBottomBorder = 2, DrawToolbarBottom = 4, TopStyleLinked = 8, All = 7,
            Bar = 16, Caption = 32, Client = 64, Background = 128, BackgroundBorder = 256, GradientClient = 512, Glyph = 1024, ShowMouseDown = 2048 }

        #endregion

        #region Constructor

        public GroupBox()
        {
            InitializeComponent();
            // ResizeRedraw is needed because every look places its lines from Width and Height, so
            // a resize must repaint the whole surface and not only the newly exposed strip;
            // AllPaintingInWmPaint with OptimizedDoubleBuffer draws into a buffer to avoid flicker
            // during that repaint.
            SetStyle(ControlStyles.ContainerControl |
            ControlStyles.ResizeRedraw |
            ControlStyles.SupportsTransparentBackColor |
            ControlStyles.AllPaintingInWmPaint |
            ControlStyles.OptimizedDoubleBuffer, true);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Font family and size used only by the FormPageGroup caption, which is drawn bold in its
        /// own Font object instead of the control's Font.
        /// </summary>
        internal const string FIELD_FONT_NAME = "Tahoma";
        internal const float FIELD_FONT_SIZE = 9.0f;

        /// <summary>
        /// Starts as All, so the top, bottom and toolbar-bottom lines are drawn, and the Linked top
        /// line stays straight until TopStyleLinked is added.
        /// </summary>
        DrawFlags _flagsDraw = DrawFlags.All;
        /// <summary>
        /// Client fill color, exposed as ClientColor; Aqua fills the area below its bar with it,
        /// and Plastic and Toolbar fill their rounded body with it.
        /// </summary>
        Color mclrBackground = SystemColors.Control;

        string mstrCaption = "Caption";

        private GroupBoxStyles _Style;
        /// <summary>
        /// When set, ToolbarNoBorder, FormPageGroup, Plastic and Toolbar draw it at the left of the
        /// caption bar and push the caption right by its width plus a gap.
        /// </summary>
        private Bitmap _bmpGlyph;
        /// <summary>
        /// Height the control shrinks to when collapsed, and the bar height for ToolbarNoBorder and
        /// FormPageGroup; with 29, FormPageGroup draws a 19-pixel strip starting at y 3.
        /// </summary>
        private int _intBarHeight = 29;
        /// <summary>
        /// Height to restore on expand; it stays 0 until Collapse or the Collapsed setter first
        /// records Height.
        /// </summary>
        private int _intFullHeight;
        /// <summary>
        /// Only the Collapsed setter changes this flag; Collapse and Expand resize without touching
        /// it, and SetHeight reads it.
        /// </summary>
        private bool _blnCollapsed = false;



        [System.ComponentModel.Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), EditorBrowsable(EditorBrowsableState.Always)]
        public string Caption
        {
            get
            {
                return mstrCaption;
            }
            set
            {
                mstrCaption = value;
                Invalidate();
            }
        }

        public Color ClientColor
        {
            get
            {
                return mclrBackground;
            }
            set
            {
                this.mclrBackground = value;
                Invalidate();
            }
        }

        public GroupBoxStyles Style
        {
            get
            {
                return this._Style;
            }
            set
            {
                this._Style = value;
                Invalidate();
            }
        }

        public Bitmap Glyph
        {
            get
            {
                return this._bmpGlyph;
            }
            set
            {
                this._bmpGlyph = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Changing the bar height only repaints; a control that is already collapsed keeps its old
        /// height until it is collapsed again.
        /// </summary>
        public int BarHeight
        {
            get { return _intBarHeight; }
            set
            {
                _intBarHeight = value;
                Invalidate();
            }
        }

        [Editor(typeof(FlagEnumUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public DrawFlags DrawOptions
        {
            get
            {
                return _flagsDraw;
            }
            set
            {
                _flagsDraw = value;
                Invalidate();
            }
        }

        public bool Collapsed
        {
            get { return _blnCollapsed; }
            set
            {
                // The current height is saved only while the box is still expanded, so setting
                // Collapsed to true twice does not overwrite the saved height with the bar height.
                // Example: Height 200 and set true gives Height 29 with 200 saved; set true again
                // keeps 200; set false restores 200. Setting false on an expanded box saves and
                // restores the same height, so nothing changes.
                if (!_blnCollapsed)
                {
                    _intFullHeight = this.Height;

                }

                _blnCollapsed = value;

                if (_blnCollapsed)
                {
                    this.Height = _intBarHeight;
                }
                else
                {
                    this.Height = _intFullHeight;
                }
            }
        }

        /// <summary>
        /// Unlike the Collapsed setter, this leaves Collapsed false, so a later SetHeight resizes
        /// directly. The height is saved only when it differs from the bar height, so repeated
        /// calls keep the first saved value.
        /// </summary>
        public void Collapse()
        {
            if (this.Height != _intBarHeight)
                _intFullHeight = this.Height;
            this.Height = _intBarHeight;
        }

        /// <summary>
        /// Restores whatever _intFullHeight holds; before any collapse has recorded a height, that
        /// value is 0.
        /// </summary>
        public void Expand()
        {
            this.Height = _intFullHeight;
        }
        #endregion

        #region Readouts
        /// <summary>
        /// Empty virtual method; it does nothing unless a derived class overrides it.
        /// </summary>
        public virtual void UpdateReadouts() { }
        #endregion 

        #region UserControlOverrides

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            try
            {
                if (_Style == GroupBoxStyles.Aqua)
                //draw the splash bar
                //background area
                {
                    // Aqua: the 20-pixel caption bar is a three-slice stretch of one bitmap.
                    // Source columns 0–5 form the left cap, column 6 is stretched across the
                    // middle, and columns 7–12 form the right cap. For Width 200 the caps cover x
                    // 0–5 and 194–199, and the middle covers 6–193.
                    Bitmap _bmpTopGrip = SYTAREX.UI.Properties.Resources.MetalGroupBoxBG;
                    g.DrawImage(_bmpTopGrip, new Rectangle(0, 0, 6, 20), new Rectangle(0, 0, 6, 20), GraphicsUnit.Pixel);
                    g.DrawImage(_bmpTopGrip, new Rectangle(6, 0, Width - 12, 20), new Rectangle(6, 0, 1, 20), GraphicsUnit.Pixel);
                    g.DrawImage(_bmpTopGrip, new Rectangle(Width - 6, 0, 6, 20), new Rectangle(7, 0, 6, 20), GraphicsUnit.Pixel);



                    //background area
                    Brush _brBackground = new SolidBrush(mclrBackground);
                    g.FillRectangle(_brBackground, 0, 20, Width, Height);
                    // The outline starts at the bottom of the bar, and its height of Height - 21
                    // puts its bottom edge on the last pixel row; for Height 100 it spans rows 20
                    // to 99.
                    g.DrawRectangle(new Pen(Color.FromArgb(148, 148, 148)), 0, 20, Width - 1, Height - 21);

                    //caption
                    g.DrawString(mstrCaption, Font, new SolidBrush(ForeColor), 5, 4, StringFormat.GenericTypographic);

                }

                else if (_Style == GroupBoxStyles.UnderlineCaption)
                //simple underline caption
                {
                    g.DrawString(mstrCaption, Font, new SolidBrush(ForeColor), 0, 0, StringFormat.GenericTypographic);
                    SizeF sz = g.MeasureString(mstrCaption, Font);
                    // The one-pixel underline sits 4 pixels above the caption's measured bottom
                    // and begins 4 pixels before its measured right end, running on past the right
                    // edge where it is clipped; a caption measuring 60 by 14 gives a line at y 10
                    // starting at x 56.
                    g.FillRectangle(Brushes.SlateGray, sz.Width - 4, sz.Height - 4, Width, 1);
                }

                else if (_Style == GroupBoxStyles.Office2007)
                {


                    // Office2007 paints an 18-pixel gray band with a dark line just below it at y
                    // 18 and insets the caption at (5, 2); there is no client fill or frame.
                    g.FillRectangle(new SolidBrush(Color.FromArgb(235, 235, 235)), 0, 0, Width, 18);
                    g.DrawLine(Pens.DarkGray, 0, 18, Width, 18);

                    g.DrawString(mstrCaption, Font, new SolidBrush(Color.FromArgb(76, 83, 92)), 5, 2, StringFormat.GenericTypographic);

                    SizeF sz = g.MeasureString(mstrCaption, Font);
                }
                else if (_Style == GroupBoxStyles.Linked)
                {
                    // Width - 1 makes Right the last pixel column, which is also where the right
                    // border is drawn.
                    Rectangle _rcTop = new Rectangle(0, 0, Width - 1, 15);


                    e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    if ((_flagsDraw & DrawFlags.DrawTopBorder) == DrawFlags.DrawTopBorder)
                    {
                        if ((_flagsDraw & DrawFlags.TopStyleLinked) == DrawFlags.TopStyleLinked)
                        {

                            // The integer division runs before the float conversion, so odd widths
                            // round down: Width 101 gives a top width of 100 and a half of 50.
                            float _fltHalf = _rcTop.Width / 2;

                            // The top line dips into a V 10 pixels wide and 5 deep, centered at
                            // the half point; with a half of 50 the points are (0,0), (45,0),
                            // (50,5), (55,0), (100,0).
                            PointF[] _pts = {
                            new PointF(_rcTop.Left, _rcTop.Top),
                            new PointF(_fltHalf - 5, _rcTop.Top),
                            new PointF(_fltHalf, _rcTop.Top + 5),
                            new PointF(_fltHalf + 5, _rcTop.Top),
                          new PointF(_rcTop.Right, _rcTop.Top)
                        };
                            e.Graphics.DrawLines(Pens.DimGray, _pts);

                            // A white copy one pixel lower is drawn under each gray top line,
                            // whether straight or notched.
                            PointF[] _pts2 = {
                            new PointF(_rcTop.Left, _rcTop.Top+1),
                            new PointF(_fltHalf - 5, _rcTop.Top+1),
                            new PointF(_fltHalf, _rcTop.Top + 5 +1),
                            new PointF(_fltHalf + 5, _rcTop.Top+1),
                          new PointF(_rcTop.Right, _rcTop.Top+1)
                        };
                            e.Graphics.DrawLines(Pens.White, _pts2);
                        }
                        else
                        {
                            e.Graphics.DrawLine(Pens.DimGray, _rcTop.Left, _rcTop.Top, _rcTop.Right, _rcTop.Top);
                            e.Graphics.DrawLine(Pens.White, _rcTop.Left, _rcTop.Top + 1, _rcTop.Right, _rcTop.Top + 1);
                        }
                    }
                    //left border
                    e.Graphics.DrawLine(Pens.DimGray, 0, 0, 0, Height);

                    //right border
                    e.Graphics.DrawLine(Pens.DimGray, _rcTop.Right, 0, _rcTop.Right, Height);

                    //bottom border
                    if ((_flagsDraw & DrawFlags.DrawBottomBorder) == DrawFlags.DrawBottomBorder)
                    {
                        e.Graphics.DrawLine(Pens.DimGray, 0, Height - 1, Width, Height - 1);
                    }


                    // The caption is bold and vertically centered in the 15-pixel top strip, drawn
                    // over the top lines.
                    using (StringFormat _sfLeftCenter = new StringFormat())
                    {
                        _sfLeftCenter.LineAlignment = StringAlignment.Center;
                        e.Graphics.DrawString(mstrCaption, new Font(Font, FontStyle.Bold), new SolidBrush(ForeColor), _rcTop, _sfLeftCenter);
                    }


                }
                else if (_Style == GroupBoxStyles.ToolbarNoBorder)
                {
                    // ToolbarNoBorder: the gradient bar is BarHeight tall and has no side borders;
                    // the toolbar-bottom line is drawn at _rcTop.Bottom, which is the first row
                    // below the bar.
                    Rectangle _rcTop = new Rectangle(0, 0, Width, BarHeight);
                    Brush _brBackground = new LinearGradientBrush(_rcTop, Color.FromArgb(239, 239, 239), Color.Gainsboro, LinearGradientMode.Vertical);
                    e.Graphics.FillRectangle(_brBackground, _rcTop);

                    if ((_flagsDraw & DrawFlags.DrawToolbarBottom) == DrawFlags.DrawToolbarBottom)
                    {
                        e.Graphics.DrawLine(Pens.DimGray, _rcTop.Left, _rcTop.Bottom, _rcTop.Right, _rcTop.Bottom);
                    }

                    if ((_flagsDraw & DrawFlags.DrawTopBorder) == DrawFlags.DrawTopBorder)
                    {
                        e.Graphics.DrawLine(Pens.DimGray, _rcTop.Left, _rcTop.Top, _rcTop.Right, _rcTop.Top);
                    }

                    //bottom border
                    if ((_flagsDraw & DrawFlags.DrawBottomBorder) == DrawFlags.DrawBottomBorder)
                    {
                        e.Graphics.DrawLine(Pens.DimGray, 0, Height - 1, Width, Height - 1);
                    }

                    if (_bmpGlyph != null)
                    {
                        // The glyph is centered on the bar: with BarHeight 29 and a 16-pixel glyph
                        // it is drawn at y 14 - 8 = 6. Moving _rcTop.X keeps the caption from
                        // overlapping it.
                        e.Graphics.DrawImage(_bmpGlyph, 4, (_rcTop.Height / 2) - _bmpGlyph.Height / 2);
                        _rcTop.X += _bmpGlyph.Width + 6;
                    }

                    using (StringFormat _sfLeftCenter = new StringFormat())
                    {
                        _sfLeftCenter.LineAlignment = StringAlignment.Center;
                        e.Graphics.DrawString(mstrCaption, Font, new SolidBrush(ForeColor), _rcTop, _sfLeftCenter);
                    }
                }
                else if (_Style == GroupBoxStyles.FormPageGroup)
                {
                    // FormPageGroup: the strip starts 3 pixels down and is 10 pixels shorter than
                    // BarHeight; it is painted a flat light gray, and all of its lines share one
                    // color.
                    Rectangle _rcTop = new Rectangle(0, 3, Width, BarHeight - 10);
                    Brush _brBackground = new LinearGradientBrush(_rcTop, Color.FromArgb(239, 239, 239), Color.Gainsboro, LinearGradientMode.Vertical);
                    _brBackground = new SolidBrush(Color.FromArgb(245, 245, 245));
                    e.Graphics.FillRectangle(_brBackground, _rcTop);

                    if ((_flagsDraw & DrawFlags.DrawToolbarBottom) == DrawFlags.DrawToolbarBottom)
                    {
                        e.Graphics.DrawLine(new Pen(Color.FromArgb(193, 199, 222)), _rcTop.Left, _rcTop.Bottom, _rcTop.Right, _rcTop.Bottom);
                    }

                    if ((_flagsDraw & DrawFlags.DrawTopBorder) == DrawFlags.DrawTopBorder)
                    {
                        e.Graphics.DrawLine(new Pen(Color.FromArgb(193, 199, 222)), _rcTop.Left, _rcTop.Top, _rcTop.Right, _rcTop.Top);
                    }

                    //bottom border
                    if ((_flagsDraw & DrawFlags.DrawBottomBorder) == DrawFlags.DrawBottomBorder)
                    {
                        e.Graphics.DrawLine(new Pen(Color.FromArgb(193, 199, 222)), 0, Height - 1, Width, Height - 1);
                    }

                    if (_bmpGlyph != null)
                    {
                        e.Graphics.DrawImage(_bmpGlyph, 4, (_rcTop.Height / 2) - _bmpGlyph.Height / 2);
                        _rcTop.X += _bmpGlyph.Width + 6;
                    }

                    using (StringFormat _sfLeftCenter = new StringFormat())
                    {
                        _sfLeftCenter.LineAlignment = StringAlignment.Center;
                        // The caption uses the fixed Tahoma 9 bold face instead of the control's
                        // Font and is prefixed with one space; the using block disposes that font
                        // after drawing.
                        using (Font _fntField = new Font(FIELD_FONT_NAME, FIELD_FONT_SIZE, FontStyle.Bold))
                        {
                            e.Graphics.DrawString(" " + mstrCaption, _fntField, new SolidBrush(ForeColor), _rcTop, _sfLeftCenter);
                        }
                    }
                }
                else if (_Style == GroupBoxStyles.Plastic || _Style == GroupBoxStyles.Toolbar)
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias;

                    // Shrinking the client rectangle by one pixel in each direction keeps the
                    // right and bottom edges of the rounded outline inside the control.
                    Rectangle _rcTop = ClientRectangle;
                    _rcTop.Width--; _rcTop.Height--;

                    GraphicsPath _pathRounded = GraphicsExtenders.GetRoundedRect(_rcTop, 3);
                    g.FillPath(new SolidBrush(mclrBackground), _pathRounded);
                    // With an empty caption only the rounded fill is drawn: no caption bar,
                    // highlight or outline.
                    if (mstrCaption.Length > 0)
                    {
                        //draw the splash bar
                        if (_Style == GroupBoxStyles.Plastic)
                        {
                            int _intXPos = 5;
                            Bitmap _bmpTopGrip = SYTAREX.UI.Properties.Resources.GroupCaptionBar;
                            // Plastic: the caption bar is a three-slice stretch of a 20-pixel
                            // bitmap drawn from y 1. Source column 0 is the left edge, column 1 is
                            // stretched across, and column 3 is the right edge.
                            g.DrawImage(_bmpTopGrip, new Rectangle(1, 1, 1, 20), new Rectangle(0, 0, 1, 20), GraphicsUnit.Pixel);
                            g.DrawImage(_bmpTopGrip, new Rectangle(2, 1, Width - 3, 20), new Rectangle(1, 0, 1, 20), GraphicsUnit.Pixel);
                            g.DrawImage(_bmpTopGrip, new Rectangle(Width - 2, 1, 1, 20), new Rectangle(3, 0, 1, 20), GraphicsUnit.Pixel);
                            if (_bmpGlyph != null)
                            {
                                // The glyph is centered on y 10, the middle of the bar, and the
                                // caption's x moves from 5 past the glyph plus 4 pixels; a
                                // 16-pixel glyph puts the caption at x 25.
                                e.Graphics.DrawImage(_bmpGlyph, 4, 10 - _bmpGlyph.Height / 2);
                                _intXPos += _bmpGlyph.Width + 4;
                            }

                            g.DrawString(mstrCaption, Font, new SolidBrush(ForeColor), _intXPos, 3, StringFormat.GenericTypographic);
                        }
                        else
                        {
                            // Toolbar: a 26-pixel gradient band inset by 2 pixels; the y 14 used
                            // for the glyph is the middle of rows 2 to 28.
                            Rectangle _rcCaption = new Rectangle(2, 2, Width - 4, 26);
                            Brush _brBackground = new LinearGradientBrush(_rcCaption, Color.FromArgb(239, 239, 239), Color.Gainsboro, LinearGradientMode.Vertical);
                            e.Graphics.FillRectangle(_brBackground, _rcCaption);
                            if (_bmpGlyph != null)
                            {
                                e.Graphics.DrawImage(_bmpGlyph, 4, 14 - _bmpGlyph.Height / 2);
                                _rcCaption.X += _bmpGlyph.Width + 6;
                            }
                            using (StringFormat _sfLeftCenter = new StringFormat())
                            {
                                _sfLeftCenter.LineAlignment = StringAlignment.Center;
                                e.Graphics.DrawString(mstrCaption, Font, new SolidBrush(ForeColor), _rcCaption, _sfLeftCenter);
                            }
                        }

                        //inner highlight
                        _rcTop.Inflate(-1, -1);
                        // A 3-pixel light gray stroke runs just inside the edge, and a 1-pixel
                        // gray outline on the original rectangle is then drawn over its outer
                        // side.
                        _pathRounded = GraphicsExtenders.GetRoundedRect(_rcTop, 3);
                        g.DrawPath(new Pen(Color.LightGray, 3), _pathRounded);

                        //final outline
                        _rcTop = ClientRectangle;
                        _rcTop.Width--; _rcTop.Height--;
                        _pathRounded = GraphicsExtenders.GetRoundedRect(_rcTop, 3);
                        g.DrawPath(Pens.Gray, _pathRounded);
                    }
                }
                else if (_Style == GroupBoxStyles.Aperature)
                {
                    // Starting at x -1 with width Width + 1 puts both side edges of the
                    // DrawRectangle outline outside the control, so only its top line and its
                    // bottom line at y 18 show.
                    Rectangle _rcTop = new Rectangle(-1, 0, Width + 1, 18);
                    using (Brush _br = new LinearGradientBrush(_rcTop, Color.FromArgb(240, 240, 240), Color.FromArgb(193, 193, 193), 90f))
                    {
                        g.FillRectangle(_br, _rcTop);
                    }
                    g.DrawRectangle(Pens.DimGray, _rcTop);
                    g.DrawString(mstrCaption, Font, new SolidBrush(Color.FromArgb(76, 83, 92)), 5, 3, StringFormat.GenericTypographic);
                    SizeF sz = g.MeasureString(mstrCaption, Font);

                }
            }
            catch
            {
            }
        }

        #endregion

        /// <summary>
        /// While Collapsed is true the new height is only saved, to be applied when Collapsed is
        /// set false; otherwise the control is resized at once. The parameter hides the Height
        /// property, so this.Height is needed.
        /// </summary>
        public void SetHeight(int Height)
        {
            if (_blnCollapsed)
            {
                _intFullHeight = Height;
                return;
            }
            this.Height = Height;
        }

        #region Cleanup / Dispose

        /// <summary>
        /// Disposes the designer component container when it exists, then lets the base control
        /// release its child controls and handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // GroupBox
            // 
            this.SuspendLayout();
            this.DoubleBuffered = true;
            this.Name = "GroupBox";
            this.ResumeLayout(false);

        }

        #endregion       
        private System.ComponentModel.IContainer components;
    }
}

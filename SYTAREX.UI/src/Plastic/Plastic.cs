/*
 * Provides a set of WinForms controls and painting helpers with a glossy gradient look.
 * BlockListItem paints one rounded block for a parent BlockList at a vertical scroll offset. Dock
 * is a container strip with a gradient or bitmap background and an optional image, title and text.
 * MenuBox is a combo-style button that pops up a ContextMenuStrip and reports the chosen item's
 * text. PlasticGradientRenderer holds shared GradientItemColors sets, picks one by button state,
 * and draws a two-layer gradient fill under a corner-cut border; BlockListItem reuses it for
 * selected blocks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using SYTAREX.UI.Properties;

namespace SYTAREX.UI.Plastic
{
	/// <summary>
	/// One entry of a BlockList: display data plus a layout rectangle that Paint turns into screen
	/// space by subtracting the scroll offset.
	/// </summary>
	public class BlockListItem
	{
		private const int PAD = 2;

		internal string _UUID;

		internal string _Title;

		internal string _Description;

		internal Bitmap _Image;

		/// <summary>
		/// Has no public property; Paint reads it to pick the selected gradient over the parent's
		/// block colours.
		/// </summary>
		internal bool _IsSelected;

		/// <summary>
		/// Position and size in content coordinates, before scrolling; starts as a 64x32 block at
		/// the origin.
		/// </summary>
		internal Rectangle _rectBlock = new Rectangle(0, 0, 64, 32);

		public string UUID
		{
			get
			{
				return _UUID;
			}
			set
			{
				_UUID = value;
			}
		}

		public string Title
		{
			get
			{
				return _Title;
			}
			set
			{
				_Title = value;
			}
		}

		public string Description
		{
			get
			{
				return _Description;
			}
			set
			{
				_Description = value;
			}
		}

		public Bitmap Image
		{
			get
			{
				return _Image;
			}
			set
			{
				_Image = value;
			}
		}

		/// <summary>
		/// UUID defaults to an empty string and Image to null, and a null Image means the block is
		/// drawn with no icon.
		/// </summary>
		public BlockListItem(string Title, string Description, string UUID = "", Bitmap Image = null)
		{
			_UUID = UUID;
			_Title = Title;
			_Description = Description;
			_Image = Image;
		}

		/// <summary>
		/// Only Y is shifted. For example, a block at Y=100 with OffsetY=40 is drawn at Y=60 with
		/// the same X, width and height.
		/// </summary>
		internal Rectangle BlockOnScreen(int OffsetY)
		{
			return new Rectangle(_rectBlock.X, _rectBlock.Y - OffsetY, _rectBlock.Width, _rectBlock.Height);
		}

		/// <summary>
		/// Painting order is background, then clipped icon and text, then the border, so the
		/// outline always sits on top of the content.
		/// </summary>
		internal void Paint(BlockList Parent, Graphics g, int OffsetY)
		{
			Rectangle rectangle = BlockOnScreen(OffsetY);
			GraphicsPath roundedRect = GraphicsExtenders.GetRoundedRect(rectangle, 2f);
			if (_IsSelected)
			{
				// CreateBorderPath shrinks the width and height by 1, so the extra pixel keeps the
				// selected outline's right and bottom edges on the block's own edges.
				PlasticGradientRenderer.DrawGradientRectangle(g, new Rectangle(rectangle.X, rectangle.Y, rectangle.Width + 1, rectangle.Height + 1), PlasticGradientRenderer.ColorsSelected);
			}
			else
			{
				LinearGradientBrush linearGradientBrush = new LinearGradientBrush(rectangle, Parent._colorBlockTop, Parent._colorBlockBottom, 90f);
				g.FillPath(linearGradientBrush, roundedRect);
			}
			// Clipping to the rounded path keeps the icon and text inside the corners; the clip is
			// reset before the border so the outline itself is not cut off.
			g.SetClip(roundedRect);
			float x = rectangle.X + 2;
			Rectangle rectangle2 = rectangle;
			// Text starts 2 px in from the left and top and is 4 px narrower than the block;
			// anything past the bottom is cut off by the clip.
			RectangleF rect = new RectangleF(x, rectangle2.Y + 2, rectangle.Width - 4, rectangle.Height);
			if (_Image != null)
			{
				g.DrawImage(_Image, rectangle.X + 2, rectangle.Y + 2);
				// Text begins right after the icon, which is drawn at the same 2 px inset.
				rect.X += _Image.Width;
			}
			using (Font font = new Font(Parent.Font, FontStyle.Bold))
			{
				g.DrawString(_Title, font, new SolidBrush(Color.FromArgb(20, 20, 20)), rect.X, rect.Y);
				SizeF sizeF = g.MeasureString(_Title, font);
				// The description starts directly below the title, moved down by the title's
				// measured height in the bold font.
				rect.Y += sizeF.Height;
				g.DrawString(_Description, Parent.Font, Brushes.Black, rect);
			}
			g.ResetClip();
			Pen pen = new Pen(Parent._colorBlockBorder);
			g.DrawPath(pen, roundedRect);
		}
	}
	/// <summary>
	/// ParentControlDesigner lets child controls be dropped into this control at design time,
	/// matching the ContainerControl style set in the constructor.
	/// </summary>
	[Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(System.ComponentModel.Design.IDesigner))]
	public class Dock : Control
	{
		private bool _showTopBorder;

		private bool _blnShowSeperator = true;

		private Color _colorFrom = Color.FromArgb(241, 241, 241);

		private Color _colorTo = Color.FromArgb(241, 241, 241);

		private bool _blnLookPlastic;

		private Image _image;

		private string _title = "";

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

		public Color ColorFrom
		{
			get
			{
				return _colorFrom;
			}
			set
			{
				_colorFrom = value;
				Invalidate();
			}
		}

		public bool Plastic
		{
			get
			{
				return _blnLookPlastic;
			}
			set
			{
				_blnLookPlastic = value;
				Invalidate();
			}
		}

		public string Title
		{
			get
			{
				return _title;
			}
			set
			{
				_title = value;
				Invalidate();
			}
		}

		[DefaultValue("")]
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

		public Color ColorTo
		{
			get
			{
				return _colorTo;
			}
			set
			{
				_colorTo = value;
				Invalidate();
			}
		}

		public bool ShowSeperator
		{
			get
			{
				return _blnShowSeperator;
			}
			set
			{
				_blnShowSeperator = value;
				Invalidate();
			}
		}

		public bool TopBorder
		{
			get
			{
				return _showTopBorder;
			}
			set
			{
				_showTopBorder = value;
				Invalidate();
			}
		}

		public Dock()
		{
			// ResizeRedraw is needed because the gradient and separator lines depend on the full
			// size; double buffering avoids flicker while repainting.
			SetStyle(ControlStyles.ContainerControl | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			InitializeComponent();
		}

		/// <summary>
		/// Docks to the top with a 269x68 size by default.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			base.DoubleBuffered = true;
			this.Name = "sytarexMetalDock";
			base.Size = new System.Drawing.Size(269, 68);
			this.Dock = DockStyle.Top;
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Lines up the ToolButtons that are not anchored right, left to right in order of their
		/// current Left. The first button gets Left equal to its own Top, and each later one is
		/// placed by Position relative to the one before. Two such buttons with the same Left make
		/// SortedList.Add throw an ArgumentException, which is not caught here.
		/// </summary>
		public void LayoutTools()
		{
			ToolButton toolButton = null;
            SortedList<int, ToolButton> sortedList = new SortedList<int, ToolButton>();
			foreach (Control control in base.Controls)
			{
				object obj = control;
				if (obj is ToolButton && (control.Anchor & AnchorStyles.Right) != AnchorStyles.Right)
				{
					ToolButton toolButton2 = (ToolButton)obj;
					sortedList.Add(toolButton2.Left, toolButton2);
				}
			}
			foreach (ToolButton value in sortedList.Values)
			{
				if (toolButton == null)
				{
					value.Left = value.Top;
				}
				else
				{
					value.Position(toolButton);
				}
				toolButton = value;
			}
		}

		/// <summary>
		/// Draws the background, then stacks the image, title and text inside a 4 px inset; any
		/// exception is swallowed, so a failed paint leaves whatever was already drawn.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics graphics;
			Rectangle val;
			try
			{
				graphics = e.Graphics;
				if (_blnLookPlastic)
				{
					Bitmap plasticDockBG = Resources.PlasticDockBG;
					// A 1x88 pixel column of the resource bitmap is stretched across the whole
					// control, with slate grey lines on the top and bottom rows.
					graphics.DrawImage(plasticDockBG, new Rectangle(0, 0, base.Width, base.Height), new Rectangle(0, 0, 1, 88), GraphicsUnit.Pixel);
					graphics.DrawLine(Pens.SlateGray, 0, 0, base.Width, 0);
					graphics.DrawLine(Pens.SlateGray, 0, base.Height - 1, base.Width, base.Height - 1);
				}
				else
				{
					Rectangle rect = new Rectangle(0, 0, base.Width, base.Height);
					Brush brush = new LinearGradientBrush(rect, _colorFrom, _colorTo, LinearGradientMode.Vertical);
					e.Graphics.FillRectangle(brush, rect);
					if (_blnShowSeperator)
					{
						// The separator is drawn on the edge facing the form content: the bottom
						// row when docked top (plus the top row if TopBorder is set), and the top
						// row when docked bottom. Any other dock style draws no separator.
						if (base.Dock == DockStyle.Top)
						{
							graphics.DrawLine(Pens.Black, 0, rect.Height - 1, rect.Width, rect.Height - 1);
							if (_showTopBorder)
							{
								graphics.DrawLine(Pens.Black, 0, 0, rect.Width, 0);
							}
						}
						else if (base.Dock == DockStyle.Bottom)
						{
							graphics.DrawLine(Pens.Black, 0, 0, rect.Width, 0);
						}
					}
				}
				// The image is drawn at (2,2), and the text area is then adjusted by the image
				// width plus 4 through NudgeLeftSide.
				val = base.ClientRectangle;
				val.Inflate(-4, -4);
				if (Image != null)
				{
					graphics.DrawImage(Image, 2, 2);
					val = GraphicsExtenders.NudgeLeftSide(val, Image.Width + 4);
				}
				if (!string.IsNullOrEmpty(_title))
				{
					// The title uses a bold font one point larger, and its measured height is
					// passed to NudgeTopDown so Text is drawn in the space left below it.
					using (Font font = new Font(base.Font.Name, base.Font.Size + 1f, FontStyle.Bold))
					{
						graphics.DrawString(_title, font, new SolidBrush(base.ForeColor), val);
						SizeF val2 = graphics.MeasureString(_title, font);
						val = GraphicsExtenders.NudgeTopDown(val, (int)val2.Height);
					}
				}
				if (!string.IsNullOrEmpty(base.Text))
				{
					graphics.DrawString(Text, base.Font, new SolidBrush(base.ForeColor), val);
				}
			}
			catch
			{
			}
		}
	}
	/// <summary>
	/// Both constructors install a PlasticToolStripRenderer and the font from BestMenuUnicodeFont.
	/// OfficeRendererStyle casts Renderer with "as", so after Renderer is replaced by another type,
	/// reading or setting it throws a NullReferenceException.
	/// </summary>
	public class PlasticContextMenuStrip : ContextMenuStrip
	{
		public OfficeRendererStyles OfficeRendererStyle
		{
			get
			{
				return ((ToolStripRenderer)base.Renderer as PlasticToolStripRenderer).OfficeRendererStyle;
			}
			set
			{
				((ToolStripRenderer)base.Renderer as PlasticToolStripRenderer).OfficeRendererStyle = value;
				Invalidate();
			}
		}

		public PlasticContextMenuStrip(IContainer container)
			: base(container)
		{
			base.Renderer = (ToolStripRenderer)new PlasticToolStripRenderer();
			base.Font = PlasticMenuStrip.BestMenuUnicodeFont();
		}

		public PlasticContextMenuStrip()
		{
			base.Renderer = (ToolStripRenderer)new PlasticToolStripRenderer();
			base.Font = PlasticMenuStrip.BestMenuUnicodeFont();
		}
	}
	public static class PlasticGradientRenderer
	{
		/// <summary>
		/// Length of the diagonal corner cut passed to CreateBorderPath for every border drawn by
		/// DrawGradientBorder.
		/// </summary>
		internal static float _cutMenuItemBack = 1.2f;

		internal static Color _c4 = Color.FromArgb(250, 250, 250);

		internal static Color _c5 = Color.FromArgb(248, 248, 248);

		internal static Color _c6 = Color.FromArgb(243, 243, 243);

		internal static Color _r1 = Color.FromArgb(255, 255, 251);

		internal static Color _r2 = Color.FromArgb(255, 249, 227);

		internal static Color _r3 = Color.FromArgb(255, 242, 201);

		internal static Color _r4 = Color.FromArgb(255, 248, 181);

		internal static Color _r5 = Color.FromArgb(255, 252, 229);

		internal static Color _r6 = Color.FromArgb(255, 235, 166);

		internal static Color _r7 = Color.FromArgb(255, 213, 103);

		internal static Color _r8 = Color.FromArgb(255, 228, 145);

		internal static Color _r9 = Color.FromArgb(160, 188, 228);

		internal static Color _rA = Color.FromArgb(121, 153, 194);

		internal static Color _rB = Color.FromArgb(182, 190, 192);

		internal static Color _rC = Color.FromArgb(155, 163, 167);

		internal static Color _rD = Color.FromArgb(233, 168, 97);

		internal static Color _rE = Color.FromArgb(247, 164, 39);

		internal static Color _rF = Color.FromArgb(246, 156, 24);

		internal static Color _rG = Color.FromArgb(253, 173, 17);

		internal static Color _rH = Color.FromArgb(254, 185, 108);

		internal static Color _rI = Color.FromArgb(253, 164, 97);

		internal static Color _rJ = Color.FromArgb(252, 143, 61);

		internal static Color _rK = Color.FromArgb(255, 208, 134);

		internal static Color _rL = Color.FromArgb(249, 192, 103);

		internal static Color _rM = Color.FromArgb(250, 195, 93);

		internal static Color _rN = Color.FromArgb(248, 190, 81);

		internal static Color _rO = Color.FromArgb(255, 208, 49);

		internal static Color _rP = Color.FromArgb(254, 214, 168);

		internal static Color _rQ = Color.FromArgb(252, 180, 100);

		internal static Color _rR = Color.FromArgb(252, 161, 54);

		internal static Color _rS = Color.FromArgb(254, 238, 170);

		internal static Color _rT = Color.FromArgb(249, 202, 113);

		internal static Color _rU = Color.FromArgb(250, 205, 103);

		internal static Color _rV = Color.FromArgb(248, 200, 91);

		internal static Color _rW = Color.FromArgb(255, 218, 59);

		internal static Color _rX = Color.FromArgb(254, 185, 108);

		internal static Color _rY = Color.FromArgb(252, 161, 54);

		internal static Color _rZ = Color.FromArgb(254, 238, 170);

		/// <summary>
		/// The arguments are, in order: the inside top pair, the inside bottom pair, the fill top
		/// pair, the fill bottom pair and the two border colours. These sets are shared static
		/// instances, so changing a field alters every control that paints with them.
		/// </summary>
		public static GradientItemColors ColorsSelected = new GradientItemColors(_r1, _r2, _r3, _r4, _r4, _r4, _r4, _r8, _r9, _rA);

		public static GradientItemColors ColorsPressed = new GradientItemColors(_rD, _rE, _rF, _rG, _rG, _rG, _rG, _rK, _r9, _rA);

		public static GradientItemColors ColorsChecked = new GradientItemColors(_rL, _rM, _rN, _rO, _rO, _rO, _rO, _rS, _r9, _rA);

		public static GradientItemColors ColorsCheckPress = new GradientItemColors(_rT, _rU, _rV, _rW, _rW, _rW, _rW, _rZ, _r9, _rA);

		public static GradientItemColors ColorsEnabled = new GradientItemColors(_r1, _r2, _r3, _r4, _r4, _r4, _r4, _r8, Color.FromArgb(217, 203, 150), Color.FromArgb(192, 167, 118));

		public static GradientItemColors ColorsDisabled = new GradientItemColors(_c4, _c6, _c6, _c6, _c6, _c6, _c6, _c6, Color.FromArgb(212, 212, 212), Color.FromArgb(210, 210, 210));

		/// <summary>
		/// The normal-state look is the greyscale of the yellow hover colours, except for an
		/// explicit pale grey pair used for the lower inner fill.
		/// </summary>
		public static GradientItemColors ColorsEnabledNormal = new GradientItemColors(GreyScale(_r1), GreyScale(_r2), GreyScale(_r1), GreyScale(_r2), GreyScale(_r1), GreyScale(_r2), Color.FromArgb(231, 234, 238), Color.FromArgb(246, 247, 248), GreyScale(_r9), GreyScale(_rA));

		/// <summary>
		/// Luma-weighted grey with an alpha of 255. For example, (255,248,181) gives 76.5 + 146.32
		/// + 19.91 = 242.73, which truncates to 242.
		/// </summary>
		private static Color GreyScale(Color color)
		{
			int num = (int)(color.R * 0.3 + color.G * 0.59 + color.B * 0.11);
			return Color.FromArgb(num, num, num);
		}

		/// <summary>
		/// Disabled wins over everything; when enabled, pressed beats hover, hover beats checked,
		/// and normal is the fallback. The glyph is centred with integer division: a 24 px wide
		/// rectangle and a 16 px glyph put it at X+12-8 = X+4.
		/// </summary>
		public static void PaintBackground(Graphics dc, System.Drawing.Rectangle ClientRectangle, bool Enabled = true, bool MouseOver = false, bool MouseDown = false, bool Checked = false, ButtonBorders ButtonStyle = ButtonBorders.Full, Image Glyph = null)
		{
			GradientItemColors backgroundColors;
			if (Enabled)
			{
				if (MouseDown)
				{
					backgroundColors = ColorsPressed;
				}
				else if (MouseOver)
				{
					backgroundColors = ColorsSelected;
				}
				else if (Checked)
				{
					backgroundColors = ColorsChecked;
				}
				else
				{
					backgroundColors = ColorsEnabledNormal;
				}
			}
			else
			{
				backgroundColors = ColorsDisabled;
			}
			DrawGradientRectangle(dc, ClientRectangle, backgroundColors, ButtonStyle);
			if (Glyph != null)
			{
				dc.DrawImage(Glyph, ClientRectangle.X + ClientRectangle.Width / 2 - Glyph.Width / 2, ClientRectangle.Y + ClientRectangle.Height / 2 - Glyph.Height / 2);
			}
		}

		/// <summary>
		/// The back is drawn before the border so the outline overlays the fill edges.
		/// </summary>
		public static void DrawGradientRectangle(Graphics g, System.Drawing.Rectangle backRect, GradientItemColors colors, ButtonBorders ButtonStyle = ButtonBorders.Full)
		{
			DrawGradientBack(g, backRect, colors, ButtonStyle);
			DrawGradientBorder(g, backRect, colors, ButtonStyle);
		}

		/// <summary>
		/// Paints two layers. The inside colours fill the rectangle inset by 1 px, split into
		/// halves that overlap by one row. The fill colours cover a further 1 px inset, split
		/// without overlap. For a height of 22, the outer layer is 20 tall, with a 10-row top and
		/// an 11-row bottom starting at row 9; the inner layer is 18 tall, split 9 and 9. Without
		/// the End flag the width grows by 1 so the next segment joins without a gap. The inner
		/// brushes are built on the outer halves, so their gradient spans the larger area.
		/// </summary>
		public static void DrawGradientBack(Graphics g, System.Drawing.Rectangle backRect, GradientItemColors colors, ButtonBorders ButtonStyle = ButtonBorders.Full)
		{
			backRect.Inflate(-1, -1);
			if ((ButtonStyle & ButtonBorders.End) != ButtonBorders.End)
			{
				backRect.Width++;
			}
			int num = backRect.Height / 2;
			System.Drawing.Rectangle rectangle = new System.Drawing.Rectangle(backRect.X, backRect.Y, backRect.Width, num);
			System.Drawing.Rectangle rect = new System.Drawing.Rectangle(backRect.X, backRect.Y + num - 1, backRect.Width, backRect.Height - num + 1);
			using (LinearGradientBrush linearGradientBrush = new LinearGradientBrush(rectangle, colors.InsideTop1, colors.InsideTop2, 90f))
			{
				using (LinearGradientBrush linearGradientBrush2 = new LinearGradientBrush(rect, colors.InsideBottom1, colors.InsideBottom2, 90f))
				{
					g.FillRectangle(linearGradientBrush, rectangle);
					g.FillRectangle(linearGradientBrush2, rect);
				}
			}
			using (LinearGradientBrush linearGradientBrush3 = new LinearGradientBrush(rectangle, colors.FillTop1, colors.FillTop2, 90f))
			{
				using (LinearGradientBrush linearGradientBrush4 = new LinearGradientBrush(rect, colors.FillBottom1, colors.FillBottom2, 90f))
				{
					backRect.Inflate(-1, -1);
					num = backRect.Height / 2;
					rectangle = new System.Drawing.Rectangle(backRect.X, backRect.Y, backRect.Width, num);
					rect = new System.Drawing.Rectangle(backRect.X, backRect.Y + num, backRect.Width, backRect.Height - num);
					g.FillRectangle(linearGradientBrush3, rectangle);
					g.FillRectangle(linearGradientBrush4, rect);
				}
			}
		}

		/// <summary>
		/// Sides without a Start or End flag are pushed out by 2 px, so the cut corners lie beyond
		/// that side and adjoining buttons look like one outline. Without Start, a straight line at
		/// backRect.X separates this segment from the previous one. If ShowButton is false, the
		/// flags are ignored.
		/// </summary>
		public static void DrawGradientBorder(Graphics g, System.Drawing.Rectangle backRect, GradientItemColors colors, ButtonBorders ButtonStyle = ButtonBorders.Full, bool ShowButton = true)
		{
			System.Drawing.Rectangle rect;
			if (!ShowButton)
			{
				rect = backRect;
			}
			else if ((ButtonStyle & ButtonBorders.Start) == ButtonBorders.Start && (ButtonStyle & ButtonBorders.End) == ButtonBorders.End)
			{
				rect = backRect;
			}
			else if ((ButtonStyle & ButtonBorders.Start) == ButtonBorders.Start)
			{
				rect = new System.Drawing.Rectangle(backRect.X, backRect.Y, backRect.Width + 2, backRect.Height);
			}
			else if ((ButtonStyle & ButtonBorders.End) == ButtonBorders.End)
			{
				rect = new System.Drawing.Rectangle(backRect.X - 2, backRect.Y, backRect.Width + 2, backRect.Height);
			}
			else
			{
				rect = new System.Drawing.Rectangle(backRect.X - 2, backRect.Y, backRect.Width + 2 + 2, backRect.Height);
			}

			using (new UseAntiAlias(g))
			{
				System.Drawing.Rectangle rectangle = rect;
				rectangle.Inflate(1, 1);
				using (LinearGradientBrush linearGradientBrush = new LinearGradientBrush(rectangle, colors.Border1, colors.Border2, 90f))
				{
					// A bell shape with focus 0.5 puts Border2 at the vertical middle and fades to
					// Border1 at the top and bottom.
					linearGradientBrush.SetSigmaBellShape(0.5f);

					using (Pen pen = new Pen(linearGradientBrush))
					{
						using (GraphicsPath graphicsPath = PlasticGradientRenderer.CreateBorderPath(rect, _cutMenuItemBack))
						{
							g.DrawPath(pen, graphicsPath);
						}
						if ((ButtonStyle & ButtonBorders.Start) != ButtonBorders.Start)
						{
							g.DrawLine(pen, backRect.X, backRect.Top, backRect.X, backRect.Bottom);
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds an octagon whose corners are cut by "cut" pixels. Width and height are reduced by
		/// 1 so the pen stays inside the rectangle. For example, (0,0,10,6) with cut 1.2 gives a
		/// top edge from 1.2 to 7.8 and the right side at x=9.
		/// </summary>
		public static GraphicsPath CreateBorderPath(System.Drawing.Rectangle rect, float cut)
		{
			rect.Width--;
			rect.Height--;
			GraphicsPath graphicsPath = new GraphicsPath();
			graphicsPath.AddLine(rect.Left + cut, rect.Top, rect.Right - cut, rect.Top);
			graphicsPath.AddLine(rect.Right - cut, rect.Top, rect.Right, rect.Top + cut);
			graphicsPath.AddLine(rect.Right, rect.Top + cut, rect.Right, rect.Bottom - cut);
			graphicsPath.AddLine(rect.Right, rect.Bottom - cut, rect.Right - cut, rect.Bottom);
			graphicsPath.AddLine(rect.Right - cut, rect.Bottom, rect.Left + cut, rect.Bottom);
			graphicsPath.AddLine(rect.Left + cut, rect.Bottom, rect.Left, rect.Bottom - cut);
			graphicsPath.AddLine(rect.Left, rect.Bottom - cut, rect.Left, rect.Top + cut);
			graphicsPath.AddLine(rect.Left, rect.Top + cut, rect.Left + cut, rect.Top);
			return graphicsPath;
		}
	}
	/// <summary>
	/// A plain mutable holder of ten colours. Note that the constructor takes them in a different
	/// order from the field declarations.
	/// </summary>
	public class GradientItemColors
	{
		public Color FillBottom1;

		public Color FillTop1;

		public Color FillTop2;

		public Color FillBottom2;

		public Color Border1;

		public Color InsideBottom2;

		public Color InsideBottom1;

		public Color InsideTop1;

		public Color Border2;

		public Color InsideTop2;

		public GradientItemColors(Color insideTop1, Color insideTop2, Color insideBottom1, Color insideBottom2, Color fillTop1, Color fillTop2, Color fillBottom1, Color fillBottom2, Color border1, Color border2)
		{
			InsideTop1 = insideTop1;
			InsideTop2 = insideTop2;
			InsideBottom1 = insideBottom1;
			InsideBottom2 = insideBottom2;
			FillTop1 = fillTop1;
			FillTop2 = fillTop2;
			FillBottom1 = fillBottom1;
			FillBottom2 = fillBottom2;
			Border1 = border1;
			Border2 = border2;
		}
	}
	[DefaultEvent("Changed")]
	public class MenuBox : Control
	{
		public delegate void ChangedHandler(object Sender, string NewValue);

		public delegate void MenuItemClickedHandler(object Sender, ToolStripItem Item);

		private const int HEIGHT = 22;

		private bool _isMouseOver;

		private bool _isMouseDown;

		private ContextMenuStrip menu;

		private IContainer components;

		public event MenuItemClickedHandler MenuItemClicked;

		public event ChangedHandler Changed;

		/// <summary>
		/// Whatever height is passed, both size limits are stored with a height of 22, which holds
		/// the control at one fixed height.
		/// </summary>
		public override Size MinimumSize
		{
			get
			{
				return base.MinimumSize;
			}
			set
			{
				base.MinimumSize = new System.Drawing.Size(value.Width, 22);
			}
		}

		public override Size MaximumSize
		{
			get
			{
				return base.MaximumSize;
			}
			set
			{
				base.MaximumSize = new System.Drawing.Size(value.Width, 22);
			}
		}

		/// <summary>
		/// This is the popup menu's live collection; each item added gets the Click handler through
		/// menu_ItemAdded.
		/// </summary>
		public ToolStripItemCollection MenuItems
		{
			get
			{
				return menu.Items;
			}
		}

		public MenuBox()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			InitializeComponent();
			base.MinimumSize = new System.Drawing.Size(100, 22);
			base.MaximumSize = new System.Drawing.Size(2000, 22);
			base.Height = 22;
			menu.Renderer = (ToolStripRenderer)new PlasticToolStripRenderer();
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			menu = new ContextMenuStrip(components);
			SuspendLayout();
			menu.Name = "menu";
			menu.ItemAdded += new ToolStripItemEventHandler(menu_ItemAdded);
			MaximumSize = new System.Drawing.Size(3000, 21);
			MinimumSize = new System.Drawing.Size(21, 23);
			base.Size = new System.Drawing.Size(21, 21);
			ResumeLayout(false);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// Draws a combo-style box whose look comes from the hover, enabled and pressed flags,
			// with Text aligned near, then calls the PaintButtonContent hook for subclasses.
			ControlRenderHelper.DrawCombo(e.Graphics, ClientRectangle, ControlRenderHelper.StyleFromFlags(_isMouseOver, base.Enabled, _isMouseDown, false, false), null, Text, Font, true, StringAlignment.Near);
			PaintButtonContent(e);
		}

		protected virtual void PaintButtonContent(PaintEventArgs e)
		{
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			_isMouseOver = true;
			Invalidate();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			_isMouseOver = false;
			Invalidate();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			_isMouseDown = true;
			Invalidate();
		}

		/// <summary>
		/// The menu opens only if the button is released while the pointer is still over the
		/// control.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			_isMouseDown = false;
			Invalidate();
			if (_isMouseOver)
			{
				ShowMenu();
			}
		}

		/// <summary>
		/// Unchecks every item, then checks the first one whose text equals Text (case-sensitive
		/// compare) and adds up the heights of the items above it. The menu is then shown that far
		/// above the control, so the checked item opens over the box. For example, with 22 px items
		/// and a match on the third item, the menu is shown at y = -44 - Padding.Top; with no
		/// match, at -Padding.Top. Every item must be a ToolStripMenuItem, or the foreach cast
		/// throws.
		/// </summary>
		public void ShowMenu()
		{
			int num = 0;
			bool flag = false;
			foreach (ToolStripMenuItem item in menu.Items)
			{
				item.Checked = false;
			}
			foreach (ToolStripMenuItem item2 in menu.Items)
			{
				if (string.Compare(item2.Text, Text) == 0)
				{
					item2.Checked = true;
					flag = true;
					break;
				}
				num += item2.Height;
			}
			if (!flag)
			{
				num = 0;
			}
			menu.Show(this, 0, -num - menu.Padding.Top);
		}

		private void menu_ItemAdded(object sender, ToolStripItemEventArgs e)
		{
			e.Item.Click += ItemClicked;
		}

		/// <summary>
		/// The change check is taken before Text is overwritten. DoItemClicked then runs, Changed
		/// fires only when the text differs, and MenuItemClicked fires on every click.
		/// </summary>
		private void ItemClicked(object Sender, EventArgs E)
		{
			string text = (Sender as ToolStripItem).Text;
			bool flag = string.Compare(text, Text) != 0;
			Text = text;
			DoItemClicked();
			if (flag)
			{
				Changed?.Invoke(this, text);
			}
			this.MenuItemClicked?.Invoke(this, (ToolStripItem)Sender);
			Invalidate();
		}

		protected virtual void DoItemClicked()
		{
		}
	}
	/// <summary>
	/// A PictureBox fixed at 48x48 that shows an animated resource image chosen by Style; setting
	/// Style reloads the image at once.
	/// </summary>
	public class ProgressSpinner : PictureBox
	{
		public enum ProgressSpinnerStyles
		{
			Circle,
			Bars,
			Ring
		}

		private ProgressSpinnerStyles _style;

		public ProgressSpinnerStyles Style
		{
			get
			{
				return _style;
			}
			set
			{
				_style = value;
				Init();
			}
		}

		public ProgressSpinner()
		{
			base.MaximumSize = (base.MinimumSize = new System.Drawing.Size(48, 48));
			Size = MinimumSize;
			Init();
		}

		/// <summary>
		/// The current image is disposed before being replaced, so an image assigned from outside
		/// through Image is disposed here on the next Style change.
		/// </summary>
		private void Init()
		{
			if (base.Image != null)
			{
				base.Image.Dispose();
				base.Image = null;
			}
			switch (_style)
			{
			case ProgressSpinnerStyles.Circle:
				base.Image = Resources.animatedCircle;
				break;
			case ProgressSpinnerStyles.Bars:
				base.Image = Resources.animatedBars;
				break;
			case ProgressSpinnerStyles.Ring:
				base.Image = Resources.animatedRing;
				break;
			}
		}
	}
}

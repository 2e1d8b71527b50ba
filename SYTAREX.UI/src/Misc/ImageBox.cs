/*
 * Shows one image in a pannable, zoomable preview panel under a toolbar and a right-click zoom
 * menu. Every load path (file, bitmap, clipboard, open dialog, drag and drop) puts the picture
 * into _Image.Image through AutoReizeImage, then calls ZoomFit and raises ImageChanged. Zooming
 * and dragging only change the display size and offset kept on _Image (Width, Height, Left, Top);
 * CenterImage and ValidatePosition then pull that rectangle back into the Preview client area
 * before Preview_Paint draws it. _blnIsFit remembers whether the last zoom was a fit, so resizing
 * the panel refits the image.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Plastic;
using SYTAREX.UI;

namespace SYTAREX.UI.Misc
{
	[ToolboxBitmap(@"P:\SYTAREX\Library\UI\Misc\ImageBox\ImageBox.toolbox.png")]
	public partial class ImageBox : UserControl
	{

		public ImageBox()
		{
			// Must run first: menuPopup only exists after InitializeComponent, and the renderer
			// below is given to it so the context menu is drawn in the same Office2010 style as
			// the toolbar.
			this.InitializeComponent();

			PlasticToolStripRenderer renderer = new PlasticToolStripRenderer();
			renderer.OfficeRendererStyle = OfficeRendererStyles.Office2010;

			menuPopup.Renderer = renderer;
		}

		/// <summary>
		/// Set to true by both LoadImage overloads, paste, the open dialog and drag and drop;
		/// LoadFile, Clear, cut, delete and rotation leave it as it is.
		/// </summary>
		protected bool _blnDataChanged = false;

		/// <summary>
		/// Clear, cut, delete and the TheImage setter replace this holder instead of emptying it,
		/// so the image and its display rectangle are discarded together.
		/// </summary>
		protected CompressedImage _Image = new SYTAREX.UI.Misc.CompressedImage();

		private bool _blnIsFit = false;
		/// <summary>
		/// Last left-button position seen while dragging, in the coordinates of whichever control
		/// raised the mouse event; it is reset to (0,0) on any other button.
		/// </summary>
		private Point _ptMouseDown = new Point();

		public event EventHandler ImageChanged;
		private void RaiseImageChanged()
		{
			if (ImageChanged != null)
			{
				ImageChanged(this, new EventArgs());
			}
		}

		/// <summary>
		/// _blnIsFit is left unchanged, so a fit-mode control goes on refitting whatever image is
		/// loaded next when the panel resizes.
		/// </summary>
		public void Clear()
		{
			_Image = new SYTAREX.UI.Misc.CompressedImage();
			this.RaiseImageChanged();
			Preview.Invalidate();
		}

		/// <summary>
		/// Doubles the display size with no upper limit, e.g. 300x200 becomes 600x400, and leaves
		/// fit mode so a resize will not undo the zoom.
		/// </summary>
		public void ZoomIn()
		{
			_blnIsFit = false;

			_Image.Width = (int)(_Image.Width * 2);
			_Image.Height = (int)(_Image.Height * 2);

			CenterImage();
			ValidatePosition();

			Preview.Invalidate();
		}

		public void ZoomOut()
		{
			_blnIsFit = false;

			// The cast truncates, so 5x3 becomes 2x1 and a side of 1 becomes 0; once a side
			// reaches 0, ZoomIn keeps it at 0.
			_Image.Width = (int)(_Image.Width * 0.5);
			_Image.Height = (int)(_Image.Height * 0.5);

			CenterImage();
			ValidatePosition();

			Preview.Invalidate();
		}

		public void ZoomFit()
		{
			// Fit mode is set before the null check, so an empty control still refits once an
			// image arrives and the panel resizes.
			_blnIsFit = true;
			if (_Image.Image == null)
			{
				return;
			}

			float _Zoom;

			// The width ratio is tried first and replaced by the height ratio if the height would
			// overflow. With a 468x300 panel and a 400x800 image, 1.17 would make it 936 high, so
			// the zoom becomes 0.375 and the image shows as 150x300. Small images are enlarged as
			// well.
			_Zoom = (float)Preview.ClientRectangle.Width / _Image.Image.Width;

			if (_Image.Image.Height * _Zoom > Preview.ClientRectangle.Height)
			{
				_Zoom = (float)Preview.ClientRectangle.Height / _Image.Image.Height;
			}

			_Image.Width = (int)(_Image.Image.Width * _Zoom);
			_Image.Height = (int)(_Image.Image.Height * _Zoom);

			CenterImage();

			Preview.Invalidate();
		}

		/// <summary>
		/// Makes the display size equal to the source rectangle that Preview_Paint copies from, so
		/// each source pixel covers one screen pixel.
		/// </summary>
		public void Zoom1to1()
		{
			_blnIsFit = false;
			_Image.Width = _Image.ImageRectangle.Width;
			_Image.Height = _Image.ImageRectangle.Height;

			ValidatePosition();
			CenterImage();

			Preview.Invalidate();
		}

		/// <summary>
		/// Centres only along an axis where the image is smaller than the panel; a larger axis
		/// keeps its current offset and is just clamped. Integer division applies: panel 468 wide,
		/// image 201 wide gives Left = 234 - 100 = 134.
		/// </summary>
		private void CenterImage()
		{
			if (_Image.Width < Preview.ClientRectangle.Width)
			{
				_Image.Left = Preview.ClientRectangle.Width / 2 - _Image.Width / 2;
			}

			if (_Image.Height < Preview.ClientRectangle.Height)
			{
				_Image.Top = Preview.ClientRectangle.Height / 2 - _Image.Height / 2;
			}

			this.ValidatePosition();
		}

		/// <summary>
		/// An image larger than the panel must cover it, so Left ends up between
		/// ClientRectangle.Right - Width and 1; a smaller one must stay inside it, so Left ends up
		/// between 0 and the panel width. Example: panel 468, image 936, Left 10 is clamped to 1,
		/// and a drag that leaves the right edge short of 467 resets Left to 468 - 936 = -468. The
		/// vertical axis follows the same rules.
		/// </summary>
		private void ValidatePosition()
		{
			if (_Image.Width > Preview.ClientRectangle.Width)
			{
				if (_Image.Right < Preview.ClientRectangle.Right - 1)
				{
					_Image.Left = Preview.ClientRectangle.Right - _Image.Width;
				}

				if (_Image.Left > 1)
				{
					_Image.Left = 1;
				}
			}
			else
			{
				if (_Image.Right > Preview.ClientRectangle.Width)
				{
					_Image.Right = Preview.ClientRectangle.Width;
				}

				if (_Image.Left < 0)
				{
					_Image.Left = 0;
				}
			}

			if (_Image.Height > Preview.ClientRectangle.Height)
			{
				if (_Image.Bottom < Preview.ClientRectangle.Height)
				{
					_Image.Top = Preview.ClientRectangle.Height - _Image.Height;
				}

				if (_Image.Top > 1)
				{
					_Image.Top = 1;
				}
			}
			else
			{
				if (_Image.Bottom > Preview.ClientRectangle.Height)
				{
					_Image.Bottom = Preview.ClientRectangle.Height;
				}

				if (_Image.Top < 0)
				{
					_Image.Top = 0;
				}
			}
		}

		public void LoadFile(string FileName)
		{
			// Exceptions from Image.FromFile, such as a missing file, reach the caller. Unlike
			// LoadImage, this path does not set _blnDataChanged.
			using (Image img = Image.FromFile(FileName))
			{
				_Image.Image = this.AutoReizeImage(img);
			}
			this.ZoomFit();
			this.RaiseImageChanged();
		}

		public void LoadImage(string FileName)
		{
			_Image.Image = this.AutoReizeImage(Image.FromFile(FileName));
			_blnDataChanged = true;
			this.ZoomFit();
			this.RaiseImageChanged();
		}

		public void LoadImage(Bitmap bitmap)
		{
			_Image.Image = this.AutoReizeImage(bitmap);
			_blnDataChanged = true;
			this.ZoomFit();
			this.RaiseImageChanged();
		}

		private void Preview_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// The whole client area is painted white first, so an empty control or the area around
			// a small image shows as blank.
			e.Graphics.FillRectangle(Brushes.White, Preview.ClientRectangle);

			if (_Image.Image == null)
			{
				return;
			}

			// Draws the ImageRectangle part of the source scaled into ScaleRectangle, which is
			// what all the zoom and pan changes act on.
			e.Graphics.DrawImage(_Image.Image, _Image.ScaleRectangle, _Image.ImageRectangle, GraphicsUnit.Pixel);
		}

		private void Image_MouseDown(object sender, MouseEventArgs e)
		{
			// Attached to both the Preview panel and the control itself.
			if (e.Button == MouseButtons.Left)
			{
				_ptMouseDown = e.Location;
			}
			else
			{
				_ptMouseDown = new Point();
			}
		}

		private void Image_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				Rectangle RectDest = _Image.ScaleRectangle;

				// Moves by the change since the last event and then stores the current point, so
				// each move adds only its own step: a press at (100,50) followed by a move to
				// (110,45) shifts the image by +10, -5.
				_Image.Left += e.X - _ptMouseDown.X;
				_Image.Top += e.Y - _ptMouseDown.Y;

				_ptMouseDown = e.Location;

				this.ValidatePosition();

				Preview.Invalidate();
			}
		}

		private void cmdZoomIn_Click(object sender, EventArgs e)
		{
			this.ZoomIn();
		}

		private void cmdZoomOut_Click(object sender, EventArgs e)
		{
			this.ZoomOut();
		}

		private void cmdZoom1to1_Click(object sender, EventArgs e)
		{
			this.Zoom1to1();
		}

		private void cmdZoomFit_Click(object sender, EventArgs e)
		{
			this.ZoomFit();
		}

		private void cmdEditPaste_Click(object sender, EventArgs e)
		{
			// Does nothing when the clipboard holds no image.
			if (Clipboard.ContainsImage())
			{
				_Image.Image = this.AutoReizeImage(Clipboard.GetImage());
				_blnDataChanged = true;
				this.ZoomFit();
				this.RaiseImageChanged();
			}
		}

		private void cmdEditCopy_Click(object sender, EventArgs e)
		{
			// Any exception, for example having no image to copy, is swallowed. By then the
			// clipboard has already been cleared.
			try
			{
				Clipboard.Clear();
				Clipboard.SetImage(_Image.Image);
			}
			catch
			{
			}
		}

		protected void InvalidatePreview()
		{
			Preview.Invalidate();
		}

		private void cmdEditCut_Click(object sender, EventArgs e)
		{
			// The image is discarded even if the copy failed.
			this.cmdEditCopy_Click(sender, e);
			_Image = new SYTAREX.UI.Misc.CompressedImage();
			this.RaiseImageChanged();
			this.InvalidatePreview();
		}

		private void cmdEditDelete_Click(object sender, EventArgs e)
		{
			_Image = new SYTAREX.UI.Misc.CompressedImage();
			this.RaiseImageChanged();
			this.InvalidatePreview();
		}

		private void cmdFileOpen_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dda = new OpenFileDialog())
			{
				dda.Title = "Import Image";
				dda.Filter = "Image Files(*.BMP;*.JPG;*.GIF;*.PNG)|*.BMP;*.JPG;*.GIF;*.PNG";

				if (dda.ShowDialog() == DialogResult.OK)
				{
					_Image.Image = this.AutoReizeImage(new Bitmap(dda.FileName));
					_blnDataChanged = true;
					this.ZoomFit();
					this.RaiseImageChanged();
				}
			}
		}

		private void cmdFileSave_Click(object sender, EventArgs e)
		{
			using (SaveFileDialog dda = new SaveFileDialog())
			{
				dda.Title = "Export Image As";
				dda.Filter = "JPEG (*.jpg)|*.jpg|GIF (*.gif)|*.gif|BMP (*.bmp)|*.bmp|PNG (*.png)|*.png";

				if (dda.ShowDialog() == DialogResult.OK)
				{
					// The file format on save is left to CompressedImage.FileSave.
					_Image.FileSave(dda.FileName);
				}
			}
		}

		public DockStyle ToolbarDock
		{
			get
			{
				return Toolbar.Dock;
			}
			set
			{
				Toolbar.Dock = value;
				// Top and Bottom docks fix the height at 30 and Left and Right docks fix the width
				// at 28; Fill and None keep the current size.
				if (value == DockStyle.Top || value == DockStyle.Bottom)
				{
					Toolbar.Height = 30;
				}
				else if (value == DockStyle.Left || value == DockStyle.Right)
				{
					Toolbar.Width = 28;
				}
			}
		}

		public Image Image
		{
			get { return _Image.Image; }
		}

		[
		Category("Behavior"),
		Description("Gets/sets the value that determines if the zoom buttons on the tool strip are visible."),
		DefaultValue(true)
		]
		public bool ShowRotateButtons
		{
			set
			{
				cmdRotateLeft.Visible = value;
				cmdRotateRight.Visible = value;
			}
			// The setter changes both rotate buttons, but the getter reads only the left one.
			get
			{
				return cmdRotateLeft.Visible;
			}
		}

		[
		Category("Behavior"),
		Description("Gets/sets the value that determines if the zoom buttons on the tool strip are visible."),
		DefaultValue(true)
		]
		public bool ShowZoomButtons
		{
			set
			{
				cmdZoomFit.Visible = value;
				cmdZoom1to1.Visible = value;
				cmdZoomIn.Visible = value;
				cmdZoomOut.Visible = value;
			}
			// Reports the visibility of cmdZoomFit only.
			get
			{
				return cmdZoomFit.Visible;
			}
		}

		[
		Category("Behavior"),
		Description("Gets/sets the value that determines if the file buttons on the tool strip are visible."),
		DefaultValue(true)
		]
		public bool ShowFileTools
		{
			set
			{
				cmdFileSave.Visible = value;
				cmdFileOpen.Visible = value;
				sepFile.Visible = value;
			}
			get
			{
				return cmdFileOpen.Visible;
			}
		}

		[
		Category("Behavior"),
		Description("Gets/sets the value that determines if the Cut button on the tool strip is visible."),
		DefaultValue(false)
		]
		public bool ShowCutButton
		{
			set
			{
				cmdEditCut.Visible = value;
			}
			get
			{
				return cmdEditCut.Visible;
			}
		}

		[
		Category("Behavior"),
		Description("Gets/sets the value that determines if the Delete button on the tool strip is visible."),
		DefaultValue(false)
		]
		public bool ShowDeleteButton
		{
			set
			{
				cmdEditDelete.Visible = value;
			}
			get
			{
				return cmdEditDelete.Visible;
			}
		}

		[
		Category("Behavior"),
		Description("Gets/sets the value that determines if the Paste button on the tool strip is visible."),
		DefaultValue(true)
		]
		public bool ShowPasteButton
		{
			set
			{
				cmdEditPaste.Visible = value;
			}
			get
			{
				return cmdEditPaste.Visible;
			}
		}

		[
		Category("Behavior"),
		Description("Gets/sets the value that determines if the toolbar is visible."),
		DefaultValue(true)
		]
		public bool ShowToolbar
		{
			set
			{
				Toolbar.Visible = value;
			}
			get
			{
				return Toolbar.Visible;
			}
		}

		[
		Category("Behavior"),
		Description("Gets/sets the value that determines if the toolbar uses a background."),
		DefaultValue(false)
		]
		public bool ShowToolbarBackground
		{
			set
			{
				if (value)
				{
					Toolbar.BackColor = Color.White;
				}
				else
				{
					Toolbar.BackColor = Color.Transparent;
				}
			}
			get
			{
				// Any back colour other than Transparent reads as true.
				return Toolbar.BackColor != Color.Transparent;
			}
		}

		[
		Category("Toolbar"),
		Description("Gets/sets the toolbar Office renderer style."),
		DefaultValue(OfficeRendererStyles.Office2010)
		]
		public OfficeRendererStyles ToolbarOfficeRendererStyle
		{
			set
			{
				Toolbar.OfficeRendererStyle = value;
			}
			get
			{
				return Toolbar.OfficeRendererStyle;
			}
		}

		private bool _blnAutoResizeImage = false;
		[
		Category("Behavior"),
		Description("Gets/sets if images loaded into the control load in it's native size or auto-resize."),
		DefaultValue(false)
		]
		public bool AutoResizeImage
		{
			set
			{
				_blnAutoResizeImage = value;
			}
			get
			{
				return _blnAutoResizeImage;
			}
		}

		/// <summary>
		/// The setter swaps the holder without refitting, raising ImageChanged or repainting;
		/// callers must call ZoomFit or otherwise invalidate the control themselves.
		/// </summary>
		public CompressedImage TheImage
		{
			set
			{
				_Image = value;
			}
			get
			{
				return _Image;
			}
		}

		/// <summary>
		/// Set by both rotate buttons and never cleared here.
		/// </summary>
		public bool BeenRotated { get; set; }

		private void Preview_Resize(object sender, EventArgs e)
		{
			if (_blnIsFit )
			{
				this.ZoomFit();
			}
		}

		private void Preview_DragEnter(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				e.Effect = DragDropEffects.Copy;
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}

		private void Preview_DragDrop(object sender, DragEventArgs e)
		{
			try
			{
				// Only the first dropped file is loaded. Zoom1to1 runs after ZoomFit, so the drop
				// ends at actual size and leaves fit mode. Any error is shown in a message box and
				// then rethrown.
				string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);

				if (files.Length > 0)
				{
					Image img = Image.FromFile(files[0]);
					_Image.Image = AutoReizeImage(img);
					_blnDataChanged = true;
					this.ZoomFit();
					this.Zoom1to1();
					this.RaiseImageChanged();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Image", MessageBoxButtons.OK, MessageBoxIcon.Error);
				throw;
			}
		}

		/// <summary>
		/// Resizes only when AutoResizeImage is on, either side is over 1000 and the user answers
		/// Yes; otherwise the same instance is returned. The width becomes 640 and the height keeps
		/// the aspect ratio with integer division, e.g. 2000x1500 gives 1500*640/2000 = 480. The
		/// two 180-degree turns together leave the orientation unchanged.
		/// </summary>
		private Image AutoReizeImage(Image img)
		{
			// auto-resize if greated than 1000x1000
			if (_blnAutoResizeImage == true)
			{
				if (img.Width > 1000 || img.Height > 1000)
				{
					if (MessageBox.Show("This is a large image.  Would you like to automatically resize it?", "Auto Resize Image", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						img.RotateFlip(RotateFlipType.Rotate180FlipNone);
						img.RotateFlip(RotateFlipType.Rotate180FlipNone);

						int blnw = 640;

						// compute height
						int blnh = (img.Height * blnw) / img.Width;

						// Create a smaller, inexact thumbnail version of the exisitng image. 
						return img.GetThumbnailImage(blnw, blnh, null, IntPtr.Zero);
					}
				}
			}
			return img;
		}

		private void cmdRotateLeft_Click(object sender, EventArgs e)
		{
			this.BeenRotated = true;
			// Rotate270 turns the image a quarter counter-clockwise, which swaps width and height,
			// so ZoomFit recomputes the display rectangle.
			this._Image.RotateFlip(RotateFlipType.Rotate270FlipNone);
			this.ZoomFit();
			this.RaiseImageChanged();
			this.InvalidatePreview();

		}

		private void cmdRotateRight_Click(object sender, EventArgs e)
		{
			this.BeenRotated = true;
			// Rotate90 is a quarter turn clockwise, and it is followed by the same refit as the
			// left rotation.
			this._Image.RotateFlip(RotateFlipType.Rotate90FlipNone);
			this.ZoomFit();
			this.RaiseImageChanged();
			this.InvalidatePreview();
		}

	}
}

/*
 * The strip holds one render-style drop-down and four colour pickers. Picking a style from the
 * menu, or changing any picker, raises BoundPropertyChanged; setting RenderStyle from code does
 * not. The RenderStyle setter keeps three things in step with the style: the menu check marks, the
 * button text and which colour pickers are visible.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using SYTAREX.UI.Plastic;
using SYTAREX.UI.Services;

namespace ZennoRia.Controls
{
	/// <summary>
	/// The beam style strip of a beamset form: how beams are drawn (solid, gradient, coverage,
	/// colour list, by sound mode) and their line, fill, shear and compression colours. Bound
	/// through ObjectBinder by property name; an edit raises BoundPropertyChanged.
	/// </summary>
	public class UTBeamStyle : PlasticToolStrip, IObjectBinderChangeNotification
	{
		private readonly ToolStripDropDownButton cmdRenderStyle;
		private readonly ToolStripColorPicker pickLineColor;
		private readonly ToolStripColorPicker pickFillColor;
		private readonly ToolStripColorPicker pickShearColor;
		private readonly ToolStripColorPicker pickCompressColor;
		private BeamRenderStyle _renderStyle;

		public event SimpleEventHandler BoundPropertyChanged;

		public UTBeamStyle()
		{
			cmdRenderStyle = new ToolStripDropDownButton();
			AddStyle(BeamRenderStyle.SolidBeam, "Solid");
			AddStyle(BeamRenderStyle.GradientBeam, "Gradient");
			AddStyle(BeamRenderStyle.Coverage, "Coverage");
			AddStyle(BeamRenderStyle.ColorList, "Colour List");
			AddStyle(BeamRenderStyle.BySoundMode, "By Sound Mode");
			pickLineColor = NewColorPicker("Beam Line Colour");
			pickFillColor = NewColorPicker("Beam Fill Colour");
			pickShearColor = NewColorPicker("Shear Colour");
			pickCompressColor = NewColorPicker("Compression Colour");
			Items.AddRange(new ToolStripItem[] { cmdRenderStyle, pickLineColor, pickFillColor, pickShearColor, pickCompressColor });
			// This is set last because the setter reads the menu items and all four pickers, so
			// they must already exist; it also gives the button its first text.
			RenderStyle = BeamRenderStyle.SolidBeam;
		}

		private void AddStyle(BeamRenderStyle style, string caption)
		{
			// The style is kept in Tag so the RenderStyle setter can match each item back to its
			// value.
			var item = new ToolStripMenuItem(StaticLocalization.GetLocalizedString(caption)) { Tag = style };
			item.Click += (o, e) =>
			{
				// The style is stored before the event fires, so a listener that reads RenderStyle
				// sees the new one.
				RenderStyle = style;
				BoundPropertyChanged?.Invoke(this);
			};
			cmdRenderStyle.DropDownItems.Add(item);
		}

		private ToolStripColorPicker NewColorPicker(string toolTip)
		{
			var picker = new ToolStripColorPicker() { ToolTipText = StaticLocalization.GetLocalizedString(toolTip) };
			// Each picker's change is reported as the strip's own BoundPropertyChanged, with the
			// strip as sender.
			picker.Changed += (sender) => BoundPropertyChanged?.Invoke(this);
			return picker;
		}

		public BeamRenderStyle RenderStyle
		{
			get { return _renderStyle; }
			set
			{
				_renderStyle = value;
				foreach (ToolStripMenuItem item in cmdRenderStyle.DropDownItems)
				{
					item.Checked = (BeamRenderStyle)item.Tag == value;
					if (item.Checked)
						cmdRenderStyle.Text = item.Text;
				}
				// Only the colours the style draws with are offered.
				pickLineColor.Visible = value != BeamRenderStyle.ColorList && value != BeamRenderStyle.BySoundMode;
				// For example, Coverage shows line and fill, ColorList shows no colour picker at
				// all, and BySoundMode shows only shear and compression.
				pickFillColor.Visible = value == BeamRenderStyle.SolidBeam || value == BeamRenderStyle.GradientBeam || value == BeamRenderStyle.Coverage;
				pickShearColor.Visible = pickCompressColor.Visible = value == BeamRenderStyle.BySoundMode;
			}
		}

		/// <summary>
		/// Each colour is held by its picker, so it keeps its value while RenderStyle hides that
		/// picker.
		/// </summary>
		public Color BeamLineColor
		{
			get { return pickLineColor.Color; }
			set { pickLineColor.Color = value; }
		}

		public Color BeamFillColor
		{
			get { return pickFillColor.Color; }
			set { pickFillColor.Color = value; }
		}

		public Color ColorShear
		{
			get { return pickShearColor.Color; }
			set { pickShearColor.Color = value; }
		}

		public Color ColorCompress
		{
			get { return pickCompressColor.Color; }
			set { pickCompressColor.Color = value; }
		}
	}
}

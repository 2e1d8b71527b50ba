/*
 * Paints Plastic strips by pairing a ToolStripProfessionalRenderer with PlasticColorTable. The
 * colour table supplies strip and menu colours for the chosen OfficeRendererStyle, while the
 * renderer overrides the background and item-face hooks. On each paint it casts the strip to
 * IPlasticStripOptions; a strip without the interface gets null options and the default behaviour.
 * Item faces go through the shared PaintItemFace to PlasticGradientRenderer, and whenever nothing
 * is painted the professional base drawing runs instead. The style is held both in the renderer
 * and in the colour table, and the renderer's setter keeps the two in step.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI.Plastic
{
    /// <summary>
    /// Professional renderer that paints pressed, hovered and checked items with the Plastic
    /// gradient faces, on a strip coloured by OfficeRendererStyle. Plastic strips may ask for
    /// faces on every button, for no hover highlight or for their own BackColor.
    /// </summary>
    public class PlasticToolStripRenderer : ToolStripProfessionalRenderer
    {
        /// <summary>
        /// Mirrors the colour table's Style so the getter needs no cast.
        /// </summary>
        private OfficeRendererStyles _officeRendererStyle = OfficeRendererStyles.Default;

        /// <summary>
        /// The table passed to the base is the one the style setter later casts back, so ColorTable
        /// is a PlasticColorTable for this renderer. RoundedEdges off gives square strip corners.
        /// </summary>
        public PlasticToolStripRenderer() : base(new PlasticColorTable(OfficeRendererStyles.Default))
        {
            RoundedEdges = false;
        }

        /// <summary>
        /// The colour scheme. Setting it swaps the colour table; strips that use this renderer
        /// show it on their next paint.
        /// </summary>
        public OfficeRendererStyles OfficeRendererStyle
        {
            get { return _officeRendererStyle; }
            set
            {
                // Only the table's field changes and nothing is repainted here. Callers must
                // invalidate the strips themselves, as PlasticStripHelper.SetStyle does.
                _officeRendererStyle = value;
                ((PlasticColorTable)ColorTable).Style = value;
            }
        }

        /// <summary>
        /// Returns null for strips that are not Plastic, and every caller treats that as all
        /// options off.
        /// </summary>
        private static IPlasticStripOptions Options(ToolStrip strip)
        {
            return strip as IPlasticStripOptions;
        }

        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            var options = Options(e.ToolStrip);
            // With OverrideBackground the affected area is filled flat with the strip's BackColor,
            // and the base gradient is skipped entirely.
            if (options != null && options.OverrideBackground)
            {
                using (var brush = new SolidBrush(e.ToolStrip.BackColor))
                {
                    e.Graphics.FillRectangle(brush, e.AffectedBounds);
                }
                return;
            }
            base.OnRenderToolStripBackground(e);
        }

        /// <summary>
        /// Paints the face of an item when it is pressed, hovered or checked, or always when the
        /// strip asks for it. Returns false when nothing was painted.
        /// </summary>
        private bool PaintItemFace(ToolStripItemRenderEventArgs e, bool isChecked, bool always)
        {
            var options = Options(e.ToolStrip);
            // Pressing always highlights, while hover highlights only when the strip does not
            // suppress it. With SuppressHighlighting, an item that is only hovered gets highlight
            // false and, unless checked or forced, falls back to the base drawing.
            bool highlight = e.Item.Pressed || (e.Item.Selected && (options == null || !options.SuppressHighlighting));
            if (!highlight && !isChecked && !always)
            {
                return false;
            }
            // One pixel smaller than the item, so the face's right and bottom edges fall inside
            // the item bounds.
            Rectangle rect = new Rectangle(0, 0, e.Item.Width - 1, e.Item.Height - 1);
            // The hover flag is highlight && !Pressed, so a pressed item under the pointer is
            // drawn as pressed only. Pressed true and Selected true give hover false and pressed
            // true.
            PlasticGradientRenderer.PaintBackground(e.Graphics, rect, e.Item.Enabled, highlight && !e.Item.Pressed, e.Item.Pressed, isChecked);
            return true;
        }

        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            var options = Options(e.ToolStrip);
            // Only a ToolStripButton has a Checked state here; every other item passes false.
            bool isChecked = e.Item is ToolStripButton && ((ToolStripButton)e.Item).Checked;
            // The face is forced either by the strip's ShowButtonAlways or by the item's own
            // ShowButtonAlways on a ToolStripButtonEx.
            bool always = (options != null && options.ShowButtonAlways) || (e.Item is ToolStripButtonEx && ((ToolStripButtonEx)e.Item).ShowButtonAlways);
            if (!PaintItemFace(e, isChecked, always))
            {
                base.OnRenderButtonBackground(e);
            }
        }

        protected override void OnRenderDropDownButtonBackground(ToolStripItemRenderEventArgs e)
        {
            var options = Options(e.ToolStrip);
            // Drop-down buttons follow the strip's ShowDropButtonAlways, or ShowButtonAlways on
            // either of the two extended drop-down button types.
            bool always = (options != null && options.ShowDropButtonAlways) || (e.Item is ToolStripDropDownButtonExt && ((ToolStripDropDownButtonExt)e.Item).ShowButtonAlways) || (e.Item is ToolStripDropDownButtonEx && ((ToolStripDropDownButtonEx)e.Item).ShowButtonAlways);
            if (!PaintItemFace(e, false, always))
            {
                base.OnRenderDropDownButtonBackground(e);
            }
        }

        protected override void OnRenderSplitButtonBackground(ToolStripItemRenderEventArgs e)
        {
            var options = Options(e.ToolStrip);
            // Split buttons follow the strip's ShowDropButtonAlways and are never drawn checked.
            if (PaintItemFace(e, false, options != null && options.ShowDropButtonAlways))
            {
                var split = (ToolStripSplitButton)e.Item;
                // Skipping the base method also skips its arrow. So the down arrow is drawn here,
                // in the drop-down part's bounds, in the control text colour.
                DrawArrow(new ToolStripArrowRenderEventArgs(e.Graphics, split, split.DropDownButtonBounds, SystemColors.ControlText, ArrowDirection.Down));
                return;
            }
            base.OnRenderSplitButtonBackground(e);
        }

        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            // Only the items of a menu bar get the Plastic face; drop-down items keep the
            // professional highlight.
            if (!e.Item.IsOnDropDown && PaintItemFace(e, false, false))
            {
                return;
            }
            base.OnRenderMenuItemBackground(e);
        }
    }

    /// <summary>
    /// Strip colours of each OfficeRendererStyle: blue for the Office 2007 family, grey for the
    /// 2010 family and silver, and the system colours for the classic ones.
    /// </summary>
    internal class PlasticColorTable : ProfessionalColorTable
    {
        /// <summary>
        /// Every colour getter reads this on each call, so a change shows on the next paint without
        /// building a new table.
        /// </summary>
        internal OfficeRendererStyles Style;

        internal PlasticColorTable(OfficeRendererStyles style)
        {
            Style = style;
            // Keeps the base table on its own scheme rather than plain system colours; the classic
            // styles draw with those base values.
            UseSystemColors = false;
        }

        /// <summary>
        /// The classic styles fall back to the base professional colour for every overridden entry.
        /// </summary>
        private bool IsClassic
        {
            get { return Style == OfficeRendererStyles.Office2K3 || Style == OfficeRendererStyles.Classic || Style == OfficeRendererStyles.ExplorerBarRenderer; }
        }

        /// <summary>
        /// The grey family. Any style in neither list, Default included, gets the blue values.
        /// </summary>
        private bool IsGrey
        {
            get
            {
                switch (Style)
                {
                    case OfficeRendererStyles.Office2010:
                    case OfficeRendererStyles.Scene2010:
                    case OfficeRendererStyles.Office365:
                    case OfficeRendererStyles.Silver:
                    case OfficeRendererStyles.White:
                        return true;
                }
                return false;
            }
        }

        private Color Top
        {
            get
            {
                // White is also in the grey family. It gets pure white gradient ends but the grey
                // Border of (180, 184, 190).
                if (Style == OfficeRendererStyles.White)
                    return Color.White;
                // For example, Office2010 gives a top of (250, 250, 251) fading to a bottom of
                // (220, 223, 228), while Default gives (227, 239, 255) to (173, 209, 255).
                return IsGrey ? Color.FromArgb(250, 250, 251) : Color.FromArgb(227, 239, 255);
            }
        }

        private Color Bottom
        {
            get
            {
                if (Style == OfficeRendererStyles.White)
                    return Color.White;
                return IsGrey ? Color.FromArgb(220, 223, 228) : Color.FromArgb(173, 209, 255);
            }
        }

        private Color Border
        {
            get { return IsGrey ? Color.FromArgb(180, 184, 190) : Color.FromArgb(101, 147, 207); }
        }

        /// <summary>
        /// Begin and Middle both take Top, so only End differs along the tool strip gradient.
        /// </summary>
        public override Color ToolStripGradientBegin { get { return IsClassic ? base.ToolStripGradientBegin : Top; } }
        public override Color ToolStripGradientMiddle { get { return IsClassic ? base.ToolStripGradientMiddle : Top; } }
        public override Color ToolStripGradientEnd { get { return IsClassic ? base.ToolStripGradientEnd : Bottom; } }
        public override Color ToolStripBorder { get { return IsClassic ? base.ToolStripBorder : Border; } }
        public override Color MenuStripGradientBegin { get { return IsClassic ? base.MenuStripGradientBegin : Top; } }
        public override Color MenuStripGradientEnd { get { return IsClassic ? base.MenuStripGradientEnd : Bottom; } }
        public override Color StatusStripGradientBegin { get { return IsClassic ? base.StatusStripGradientBegin : Top; } }
        public override Color StatusStripGradientEnd { get { return IsClassic ? base.StatusStripGradientEnd : Bottom; } }
        /// <summary>
        /// From here on, the non-classic values are fixed and shared by the blue and grey styles.
        /// The exception is the dark separator, which follows Border.
        /// </summary>
        public override Color ToolStripDropDownBackground { get { return IsClassic ? base.ToolStripDropDownBackground : Color.FromArgb(250, 250, 250); } }
        public override Color ImageMarginGradientBegin { get { return IsClassic ? base.ImageMarginGradientBegin : Color.FromArgb(245, 245, 245); } }
        public override Color ImageMarginGradientMiddle { get { return IsClassic ? base.ImageMarginGradientMiddle : Color.FromArgb(240, 240, 240); } }
        public override Color ImageMarginGradientEnd { get { return IsClassic ? base.ImageMarginGradientEnd : Color.FromArgb(233, 238, 238); } }
        public override Color MenuBorder { get { return IsClassic ? base.MenuBorder : Color.FromArgb(151, 151, 151); } }
        public override Color MenuItemBorder { get { return IsClassic ? base.MenuItemBorder : Color.FromArgb(219, 206, 153); } }
        public override Color MenuItemSelected { get { return IsClassic ? base.MenuItemSelected : Color.FromArgb(255, 231, 162); } }
        public override Color SeparatorDark { get { return IsClassic ? base.SeparatorDark : Border; } }
        public override Color SeparatorLight { get { return IsClassic ? base.SeparatorLight : Color.White; } }
    }
}

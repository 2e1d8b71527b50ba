/*
 * A strip of color pickers and one slider for beam drawing settings: line, line-to, fill, text,
 * shear and compression colors plus a buffer level. The public color and level properties read and
 * write the child controls directly, and each Show property hides or shows a picker together with
 * its icon. Setting BeamStyle runs SetMode, which picks the visible set for that style and then
 * reruns the load routine, so visible pickers are localized and packed left to right again. Child
 * change events go through PropChanged, which raises Changed with this control as sender.
 */
using SYTAREX.UI.Style;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZennoRia
{
    [DefaultEvent("Changed")]
    public partial class ColorProps : UserControl
    {
        /// <summary>
        /// Backing value for BeamStyle; ColorLine_Changed also reads it to decide whether the
        /// line-to color follows the line color.
        /// </summary>
        BeamRenderStyle _Mode;
        /// <summary>
        /// Toggles if the user is forced to see the beam fill colors for a finite element beam (because their fill color is the void color)
        /// </summary>
        public bool AlwaysShowFill
        {
            get
            {
                return _alwaysShowFill;
            }
            set
            {
                // Only stores the flag; it takes effect the next time ShowFillColor is assigned.
                _alwaysShowFill = value;                
            }
        }

        public BeamRenderStyle BeamStyle
        {
            get { return _Mode; }
            set
            {
                _Mode = value;
                // Each assignment reapplies visibility and layout, even when the style is
                // unchanged.
                SetMode(_Mode);
            }
        }
        public Color TextColor
        {
            get { return ColorText.Color; }
            set { ColorText.Color = value; }
        }
        public Color LineColor
        {
            get { return ColorLine.Color; }
            set { ColorLine.Color = value; }
        }
        public Color LineToColor
        {
            get { return ColorToLine.Color; }
            set { ColorToLine.Color = value; }
        }
        public Color FillColor
        {
            get { return ColorFill.Color; }
            set { ColorFill.Color = value; }
        }
        public Color ShearColor
        {
            get { return colorShear.Color; }
            set { colorShear.Color = value; }
        }
        public Color CompressColor
        {
            get { return colorCompress.Color; }
            set { colorCompress.Color = value; }
        }
        public int BufferLevel
        {
            // The slider holds a float, so the cast drops any fraction; for example 42.7 reads
            // back as 42.
            get { return (int)LevelBuffer.Value; }
            set { LevelBuffer.Value = value; }
        }
        public bool ShowLineColor
        {
            get { return ColorLine.Visible; }
            set { ColorLine.Visible = value; imgLineColor.Visible = value; }
        }
        public bool ShowLineToColor
        {
            get { return ColorToLine.Visible; }
            set { ColorToLine.Visible = value; imgLineToColor.Visible = value; }
        }
        public bool ShowTextColor
        {
            get { return ColorText.Visible; }
            set { ColorText.Visible = value; imgTextColor.Visible = value; }
        }
        public bool ShowFillColor
        {
            get { return ColorFill.Visible; }
            // AlwaysShowFill overrides a false value, so ShowFillColor = false leaves the fill
            // picker and icon visible when the flag is set, and the getter then returns true.
            set { ColorFill.Visible = (value || AlwaysShowFill); imgFillColor.Visible = (value || AlwaysShowFill); }
        }
        public bool ShowBufferLevel
        {
            get { return LevelBuffer.Visible; }
            set { LevelBuffer.Visible = value; imgBufferLevel.Visible = value; }
        }
        public bool ShowShearColor
        {
            get { return colorShear.Visible; }
            set { colorShear.Visible = value; imgLineShear.Visible = value; }
        }
        public bool ShowCompressColor
        {
            get { return colorCompress.Visible; }
            set { colorCompress.Visible = value; imgLineCompress.Visible = value; }
        }

        public event EventHandler Changed;
        private bool _alwaysShowFill;

        public ColorProps()
        {
            InitializeComponent();
        }


        private void LayoutOptions()
        {
            // Starting at -8 means the first visible icon lands at x = 0, because each icon is
            // placed 8 pixels right of the previous picker.
            int left = -8;

            if (ColorText.Visible)
            {
                imgTextColor.Left = left + 8;
                // Example with only line and line-to visible: imgLineColor at 0, ColorLine at 16 +
                // 1 = 17 and ends at 67, so imgLineToColor is at 75 and ColorToLine at 75 + 10 + 1
                // = 86.
                ColorText.Left = imgTextColor.Right + 1;
                left = ColorText.Right;
            }
            if (ColorLine.Visible)
            {
                imgLineColor.Left = left + 8;
                ColorLine.Left = imgLineColor.Right + 1;
                left = ColorLine.Right;
            }
            if (ColorToLine.Visible)
            {
                imgLineToColor.Left = left + 8;
                ColorToLine.Left = imgLineToColor.Right + 1;
                left = ColorToLine.Right;
            }
            if (ColorFill.Visible)
            {
                imgFillColor.Left = left + 8;
                // Fill, shear and compression pickers sit 2 pixels after their icon, while the
                // others use 1.
                ColorFill.Left = imgFillColor.Right + 2;
                left = ColorFill.Right;
            }
            if (colorShear.Visible)
            {
                imgLineShear.Left = left + 8;
                colorShear.Left = imgLineShear.Right + 2;
                left = colorShear.Right;
            }
            if (colorCompress.Visible)
            {
                imgLineCompress.Left = left + 8;
                colorCompress.Left = imgLineCompress.Right + 2;
                left = colorCompress.Right;
            }
            if (LevelBuffer.Visible)
            {
                imgBufferLevel.Left = left + 8;
                // The slider is placed last, so left is not advanced after it.
                LevelBuffer.Left = imgBufferLevel.Right + 1;
            }
        }

        private void ColorProps_Load(object sender, EventArgs e)
        {
            try
            {
                // Any exception from localization is swallowed so that layout below still runs.
                SYTAREX.UI.Services.StaticLocalization.LocalizeControls(this, (object)null);
                SYTAREX.UI.Services.StaticLocalization.LocalizeComponents(components);
            }
            catch
            {
            }

            // Layout depends on the current Visible flags, so it has to run after SetMode changes
            // them.
            LayoutOptions();
        }

        #region Set Mode
        void SetMode(BeamRenderStyle mode)
        {
            #region Set Visibility
            switch (mode)
            {
                case BeamRenderStyle.SolidBeam:    // Solid Color
                    ShowLineColor = true;
                    ShowLineToColor = false;
                    ShowFillColor = false;
                    // The line-to picker is hidden in this style, so it is set to the line color
                    // here, and ColorLine_Changed keeps the two matched afterwards.
                    ColorToLine.Color = ColorLine.Color;
                    ShowShearColor = false;
                    ShowCompressColor = false;

                    break;
                case BeamRenderStyle.GradientBeam:    // GradientColor
                    ShowLineColor = true;
                    ShowLineToColor = true;
                    ShowFillColor = false;
                    ShowShearColor = false;
                    ShowCompressColor = false;

                    break;
                case BeamRenderStyle.Coverage:    // Coverage Colors
                    ShowLineColor = true;
                    ShowLineToColor = false;
                    ShowFillColor = true;
                    ShowShearColor = false;
                    ShowCompressColor = false;
                    break;
                // ShowLineColor is not assigned in this case, so the line picker keeps whatever
                // visibility the previous style left.
                case BeamRenderStyle.ColorList:    //ColorList
                    ShowLineToColor = false;
                    ShowFillColor = false;
                    ShowShearColor = false;
                    ShowCompressColor = false;
                    break;
                case BeamRenderStyle.BySoundMode:
                    ShowLineColor = false;
                    ShowLineToColor = false;
                    ShowFillColor = false;
                    ShowShearColor = true;
                    ShowCompressColor = true;
                    break;
            }
            #endregion

            // Reuses the load routine with null arguments to localize again and repack the visible
            // pickers; a style with no case above changes no visibility but is still relaid out.
            ColorProps_Load(null, null);
            
        }
        #endregion Set Mode

        #region Property Changed handler
        void PropChanged(object sender, EventArgs e)
        {
            // The null check skips raising when no handler is attached; the sender passed on is
            // this control, not the child that changed.
            if (Changed != null)
                Changed(this, e);
        }
        #endregion

        private void ColorLine_Changed(object sender, EventArgs e)
        {

            // Mirroring happens before Changed is raised, so handlers already see the updated
            // line-to color.
            if (_Mode == BeamRenderStyle.SolidBeam)
                ColorToLine.Color = ColorLine.Color;
            PropChanged(sender, e);
        }
    }
}

/*
 * Gives three WinForms strips, a tool strip, a menu strip and a status strip, the Plastic look by
 * installing a PlasticToolStripRenderer in each constructor. Each strip exposes option flags
 * through IPlasticStripOptions, which the renderer reads by casting the strip it paints. Style
 * changes go through PlasticStripHelper, which swaps in a Plastic renderer if needed, sets the
 * style and repaints. Each option setter stores its flag and invalidates, so the renderer sees the
 * new value on the next paint. The tool and menu strips patch the mouse-activation reply after the
 * base window procedure, and all three can share one cached Unicode menu font.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace SYTAREX.UI.Plastic
{
    /// <summary>
    /// Drawing options a Plastic strip hands to PlasticToolStripRenderer.
    /// </summary>
    internal interface IPlasticStripOptions
    {
        /// <summary>
        /// The renderer reads each flag on every paint through a cast of the strip, so a change
        /// needs only a repaint to show.
        /// </summary>
        bool ShowButtonAlways { get; }
        bool ShowDropButtonAlways { get; }
        bool SuppressHighlighting { get; }
        bool OverrideBackground { get; }
    }

    /// <summary>
    /// Shared work of the Plastic strips: the first click on an inactive window is passed on to
    /// the item under the pointer when ClickThrough is set.
    /// </summary>
    internal static class PlasticStripHelper
    {
        /// <summary>
        /// WM_MOUSEACTIVATE is sent when a click lands on an inactive window, and the reply in
        /// m.Result decides the click's fate: MA_ACTIVATE activates and passes the click on, while
        /// MA_ACTIVATEANDEAT activates and drops it.
        /// </summary>
        internal const int WM_MOUSEACTIVATE = 0x21;
        internal const int MA_ACTIVATE = 1;
        internal const int MA_ACTIVATEANDEAT = 2;

        /// <summary>
        /// Must run after the base window procedure has written its reply. Only a reply of
        /// activate-and-eat is changed, to activate, so the activating click reaches the item. It
        /// returns true when it changed the reply; any other message or reply, or clickThrough
        /// false, is left untouched.
        /// </summary>
        internal static bool ClickThrough(ref Message m, bool clickThrough)
        {
            if (clickThrough && m.Msg == WM_MOUSEACTIVATE && m.Result == (IntPtr)MA_ACTIVATEANDEAT)
            {
                m.Result = (IntPtr)MA_ACTIVATE;
                return true;
            }
            return false;
        }

        /// <summary>
        /// A strip drawn by any other renderer reports Default, since only a
        /// PlasticToolStripRenderer carries a style.
        /// </summary>
        internal static OfficeRendererStyles GetStyle(ToolStrip strip)
        {
            var renderer = strip.Renderer as PlasticToolStripRenderer;
            return renderer == null ? OfficeRendererStyles.Default : renderer.OfficeRendererStyle;
        }

        /// <summary>
        /// A strip using another renderer gets a new Plastic one first, so setting a style also
        /// switches the look. The Invalidate is what makes the strip repaint with the changed
        /// colour table, since the renderer's own setter does not repaint.
        /// </summary>
        internal static void SetStyle(ToolStrip strip, OfficeRendererStyles value)
        {
            var renderer = strip.Renderer as PlasticToolStripRenderer;
            if (renderer == null)
            {
                renderer = new PlasticToolStripRenderer();
                strip.Renderer = renderer;
            }
            renderer.OfficeRendererStyle = value;
            strip.Invalidate();
        }
    }

    public class PlasticToolStrip : ToolStrip, IPlasticStripOptions
    {
        /// <summary>
        /// Backing flags for IPlasticStripOptions. They start false, so a new strip draws faces
        /// only on hover, press or check, highlights on hover and uses the style's gradient.
        /// </summary>
        private bool _showButtonAlways;
        private bool _showDropButtonAlways;
        private bool _suppressHighlighting;
        private bool _overrideBackground;

        /// <summary>
        /// The new renderer starts at OfficeRendererStyles.Default, which is what
        /// OfficeRendererStyle reads until it is set.
        /// </summary>
        public PlasticToolStrip() : base()
        {
            Renderer = new PlasticToolStripRenderer();
        }

        public OfficeRendererStyles OfficeRendererStyle
        {
            get { return PlasticStripHelper.GetStyle(this); }
            set { PlasticStripHelper.SetStyle(this, value); }
        }

        /// <summary>
        /// Lets the click that activates the window also press the item under the pointer.
        /// </summary>
        public bool ClickThrough { get; set; }

        /// <summary>
        /// Draws the face of every button, not only of the one under the pointer.
        /// </summary>
        public bool ShowButtonAlways
        {
            get { return _showButtonAlways; }
            set
            {
                _showButtonAlways = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Draws the face of every drop-down button, not only of the one under the pointer.
        /// </summary>
        public bool ShowDropButtonAlways
        {
            get { return _showDropButtonAlways; }
            set
            {
                _showDropButtonAlways = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Leaves items unhighlighted under the pointer.
        /// </summary>
        public bool SuppressHighlighting
        {
            get { return _suppressHighlighting; }
            set
            {
                _suppressHighlighting = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Fills the strip with its own BackColor instead of the style's gradient.
        /// </summary>
        public bool OverrideBackground
        {
            get { return _overrideBackground; }
            set
            {
                _overrideBackground = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The font comes from PlasticMenuStrip's shared lookup, so every strip that calls this
        /// gets the same family.
        /// </summary>
        public void SetBestUnicodeFont()
        {
            Font = PlasticMenuStrip.BestMenuUnicodeFont();
        }

        /// <summary>
        /// base.WndProc runs first, so the reply the helper inspects is the one the base class
        /// chose.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            PlasticStripHelper.ClickThrough(ref m, ClickThrough);
        }
    }

    public class PlasticMenuStrip : MenuStrip, IPlasticStripOptions
    {
        /// <summary>
        /// Order is preference: the lookup takes the first name here that is installed, not the
        /// first installed family that happens to match.
        /// </summary>
        private static readonly string[] UnicodeFonts = { "Segoe UI", "Tahoma", "Arial Unicode MS", "Arial" };

        private bool _showButtonAlways;
        private bool _showDropButtonAlways;
        private bool _suppressHighlighting;
        private bool _overrideBackground;

        public PlasticMenuStrip() : base()
        {
            Renderer = new PlasticToolStripRenderer();
        }

        /// <summary>
        /// Null until the first lookup. After that, an empty string means none of the preferred
        /// fonts was found, so later calls skip the scan and return the system menu font.
        /// </summary>
        private static string _bestFamily;

        /// <summary>
        /// A menu font that covers the translated texts: the first of Segoe UI, Tahoma, Arial
        /// Unicode MS and Arial that is installed, at 9 points, or the system menu font. The
        /// installed fonts are looked up once.
        /// </summary>
        public static Font BestMenuUnicodeFont()
        {
            // The outer loop over preferred names, together with the Length check, makes the
            // earliest preferred name win. With Tahoma and Arial installed but not Segoe UI, the
            // result is Tahoma. Matching ignores case but stores the family's own spelling.
            if (_bestFamily == null)
            {
                _bestFamily = "";
                using (var installed = new InstalledFontCollection())
                {
                    foreach (string name in UnicodeFonts)
                    {
                        foreach (FontFamily family in installed.Families)
                        {
                            if (_bestFamily.Length == 0 && string.Equals(family.Name, name, StringComparison.OrdinalIgnoreCase))
                            {
                                _bestFamily = family.Name;
                            }
                        }
                    }
                }
            }
            // A found family yields a new 9-point Font on each call, which the caller then holds.
            // Otherwise the shared system menu font is returned.
            return _bestFamily.Length > 0 ? new Font(_bestFamily, 9f) : SystemFonts.MenuFont;
        }

        public OfficeRendererStyles OfficeRendererStyle
        {
            get { return PlasticStripHelper.GetStyle(this); }
            set { PlasticStripHelper.SetStyle(this, value); }
        }

        public bool ClickThrough { get; set; }

        public bool ShowButtonAlways
        {
            get { return _showButtonAlways; }
            set
            {
                _showButtonAlways = value;
                Invalidate();
            }
        }

        public bool ShowDropButtonAlways
        {
            get { return _showDropButtonAlways; }
            set
            {
                _showDropButtonAlways = value;
                Invalidate();
            }
        }

        public bool SuppressHighlighting
        {
            get { return _suppressHighlighting; }
            set
            {
                _suppressHighlighting = value;
                Invalidate();
            }
        }

        public bool OverrideBackground
        {
            get { return _overrideBackground; }
            set
            {
                _overrideBackground = value;
                Invalidate();
            }
        }

        public void SetBestUnicodeFont()
        {
            Font = BestMenuUnicodeFont();
        }

        /// <summary>
        /// As in PlasticToolStrip, the base reply is set before the click-through patch looks at
        /// it.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            PlasticStripHelper.ClickThrough(ref m, ClickThrough);
        }
    }

    public class PlasticStatusStrip : StatusStrip, IPlasticStripOptions
    {
        private bool _showButtonAlways;
        private bool _showDropButtonAlways;

        public PlasticStatusStrip() : base()
        {
            Renderer = new PlasticToolStripRenderer();
        }

        public OfficeRendererStyles OfficeRendererStyle
        {
            get { return PlasticStripHelper.GetStyle(this); }
            set { PlasticStripHelper.SetStyle(this, value); }
        }

        public bool ShowButtonAlways
        {
            get { return _showButtonAlways; }
            set
            {
                _showButtonAlways = value;
                Invalidate();
            }
        }

        public bool ShowDropButtonAlways
        {
            get { return _showDropButtonAlways; }
            set
            {
                _showDropButtonAlways = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The status strip has only two settable flags. These explicit members answer false, so
        /// its items keep hover highlighting and its background keeps the style's gradient.
        /// </summary>
        bool IPlasticStripOptions.SuppressHighlighting
        {
            get { return false; }
        }

        bool IPlasticStripOptions.OverrideBackground
        {
            get { return false; }
        }

        public void SetBestUnicodeFont()
        {
            Font = PlasticMenuStrip.BestMenuUnicodeFont();
        }
    }
}

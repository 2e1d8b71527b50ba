/*
 * Shows a gallery drop-down that lists palettes by preview strip, and paints the chosen palette's
 * preview into the combo face. Each gallery key is the StandardPalettes value written as an
 * integer string. Choosing an item parses the key back to the enum, repaints the control and
 * raises Changed.
 */
using SYTAREX.UI.Plastic.Gallery;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TelmeTra.Palette
{
    public class PalettePicker:GalleryCombo
    {
        private StandardPalettes _palette= StandardPalettes.Standard;

        public SimpleEventHandler Changed;
        public PalettePicker()
        {
            BuildGallery();
        }
        public StandardPalettes Palette { get { return _palette; }set { _palette = value; } }

        public ESPalette GetPalette()
        {
            return ESPalette.GetPalette(_palette); 
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The preview is 20 pixels narrower and 6 pixels shorter than the control and is drawn
            // at (3,3); for example, a 120 x 22 combo gets a 100 x 16 strip.
            e.Graphics.DrawImage(GetPalette().PreviewPalette(this.Width-20, this.Height-6), 3, 3);
        }


        private void BuildGallery()
        {
            var p=StandardPalettes.Standard;
            foreach (StandardPalettes pl in Enum.GetValues(typeof(StandardPalettes)))
            {
                p= pl;
                var v = ESPalette.GetPalette(p);
                int key = (int)p;
                // Members whose integer value is zero or less are never added; a member with value
                // 3 gets the key "3".
                if(key>0) AddItem(key.ToString(), v.Name,"", v.PreviewPalette(300, 16), true);
            }
        }

        protected override void OnGalleryItemChanged(string Key)
        {
            _palette = (StandardPalettes)int.Parse(Key);         
            Invalidate();
            // Changed is a public field, so it is null until a handler is assigned; the
            // null-conditional call skips it in that case.
            Changed?.Invoke(this);
        }
    }
}

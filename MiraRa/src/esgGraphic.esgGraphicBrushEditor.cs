using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace MiraRa
{
    public partial class esgGraphic
    {
        /// <summary>
        /// Edits a fill brush in the property grid through the colour dialog; the result is a solid
        /// brush of the chosen colour.
        /// </summary>
        public class esgGraphicBrushEditor : UITypeEditor
        {
            public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            {
                return UITypeEditorEditStyle.Modal;
            }

            public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
            {
                using (ColorDialog dialog = new ColorDialog())
                {
                    SolidBrush current = value as SolidBrush;
                    if (current != null) dialog.Color = current.Color;
                    if (dialog.ShowDialog() != DialogResult.OK) return value;
                    return new SolidBrush(dialog.Color);
                }
            }
        }
    }
}

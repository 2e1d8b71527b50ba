using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace MiraRa
{
    /// <summary>
    /// Picks the cap at one end of the lines of the selected graphics.
    /// </summary>
    public class StyleLineEnd : ComboBox
    {
        private bool _loading;

        public event EventHandler Changed;

        public StyleLineEnd()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            Items.AddRange(new object[] { LineCap.Flat, LineCap.Round, LineCap.Square, LineCap.Triangle, LineCap.ArrowAnchor, LineCap.RoundAnchor, LineCap.SquareAnchor, LineCap.DiamondAnchor });
            SelectedIndex = 0;
        }

        public LineCap LineCapStyle
        {
            get { return SelectedItem == null ? LineCap.Flat : (LineCap)SelectedItem; }
            set
            {
                // A value not in the list is added, so any value can be shown.
                if (!Items.Contains(value)) Items.Add(value);
                _loading = true;
                SelectedItem = value;
                _loading = false;
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (!_loading && Changed != null) Changed(this, EventArgs.Empty);
        }
    }
}

using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace MiraRa
{
    /// <summary>
    /// Picks the dash style of the lines of the selected graphics.
    /// </summary>
    public class StyleLineStyle : ComboBox
    {
        private bool _loading;

        public event EventHandler Changed;

        public StyleLineStyle()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            Items.AddRange(new object[] { DashStyle.Solid, DashStyle.Dash, DashStyle.Dot, DashStyle.DashDot, DashStyle.DashDotDot });
            SelectedIndex = 0;
        }

        public DashStyle LineStyle
        {
            get { return SelectedItem == null ? DashStyle.Solid : (DashStyle)SelectedItem; }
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

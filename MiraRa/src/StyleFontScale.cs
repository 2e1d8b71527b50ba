using System;
using System.Windows.Forms;

namespace MiraRa
{
    /// <summary>
    /// Picks the text size of the selected graphics, in tenths of the text scale.
    /// </summary>
    public class StyleFontScale : ComboBox
    {
        private bool _loading;

        public event EventHandler Changed;

        public StyleFontScale()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            Items.AddRange(new object[] { 5, 8, 10, 12, 14, 18, 24, 36 });
            SelectedIndex = 2;
        }

        public int FontScale
        {
            get { return SelectedItem == null ? 10 : (int)SelectedItem; }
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

using System;
using System.Windows.Forms;

namespace MiraRa
{
    /// <summary>
    /// Picks the line width of the selected graphics.
    /// </summary>
    public class StyleLineWeight : ComboBox
    {
        private bool _loading;

        public event EventHandler Changed;

        public StyleLineWeight()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            Items.AddRange(new object[] { 1f, 2f, 3f, 4f, 5f, 6f, 8f, 10f });
            SelectedIndex = 0;
        }

        public float LineWeight
        {
            get { return SelectedItem == null ? 1f : (float)SelectedItem; }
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

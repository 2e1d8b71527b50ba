using System;
using System.Windows.Forms;

namespace SYTAREX
{
    /// <summary>
    /// Checked list of the values of a [Flags] enum. EnumValue sets the enum (listing its named
    /// values and checking those contained in the value) and reads back the OR of the checked
    /// base flags. Checking a composite value checks its member flags.
    /// </summary>
    public class FlagCheckedListBox : CheckedListBox
    {
        private Type _enumType;
        private bool _isUpdatingCheckStates;

        public FlagCheckedListBox() : base()
        {
            CheckOnClick = true;
        }

        public Enum EnumValue
        {
            get
            {
                return (Enum)Enum.ToObject(_enumType, GetCurrentValue());
            }
            set
            {
                Items.Clear();
                _enumType = value.GetType();
                foreach (object v in Enum.GetValues(_enumType))
                {
                    int intValue = Convert.ToInt32(v);
                    // A zero value has no bit to check, so it is not listed.
                    if (intValue != 0)
                    {
                        Items.Add(new FlagCheckedListBoxItem(intValue, v.ToString()));
                    }
                }
                UpdateCheckedItems(Convert.ToInt32(value));
                Height = Math.Min(Items.Count * ItemHeight + 4, 300);
            }
        }

        /// <summary>
        /// OR of the checked base flags.
        /// </summary>
        private int GetCurrentValue()
        {
            int sum = 0;
            for (int i = 0; i < Items.Count; i++)
            {
                var item = Items[i] as FlagCheckedListBoxItem;
                if (GetItemChecked(i) && item.IsFlag)
                {
                    sum |= item.value;
                }
            }
            return sum;
        }

        /// <summary>
        /// Checks every item whose bits are all in the value.
        /// </summary>
        private void UpdateCheckedItems(int value)
        {
            _isUpdatingCheckStates = true;
            for (int i = 0; i < Items.Count; i++)
            {
                var item = Items[i] as FlagCheckedListBoxItem;
                SetItemChecked(i, item.value != 0 && (item.value & value) == item.value);
            }
            _isUpdatingCheckStates = false;
        }

        protected override void OnItemCheck(ItemCheckEventArgs e)
        {
            base.OnItemCheck(e);
            if (_isUpdatingCheckStates)
            {
                return;
            }
            var item = Items[e.Index] as FlagCheckedListBoxItem;
            int value = GetCurrentValue();
            if (e.NewValue == CheckState.Checked)
            {
                value |= item.value;
            }
            else
            {
                value &= ~item.value;
            }
            // The clicked item keeps the state the list is about to give it; the others follow
            // the new value.
            _isUpdatingCheckStates = true;
            for (int i = 0; i < Items.Count; i++)
            {
                if (i == e.Index)
                    continue;
                var other = Items[i] as FlagCheckedListBoxItem;
                SetItemChecked(i, other.value != 0 && (other.value & value) == other.value);
            }
            _isUpdatingCheckStates = false;
        }
    }
}

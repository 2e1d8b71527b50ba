using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;

namespace SYTAREX
{
    #region Helper class
    /// <summary>
    /// A helper class that wrappers each flag within a Flag enumeration.
    /// This class allows us to display the flag name (through CheckedListBox Items) and also to
    /// edit the Flag value.
    /// </summary>
    public class FlagCheckedListBoxItem
    {
        public int value;
        public string caption;
        // Needed, in order to display the caption in CheckedListBoxItem.
        public FlagCheckedListBoxItem(int v, string c)
        {
            value = v;
            caption = c;
        }

        // Needed, in order to display the caption in CheckedListBoxItem.
        public override string ToString()
        {
            return caption;
        }

        // Returns true if this is a base flag
        public bool IsFlag
        {
            get
            {
                // Power-of-two test: true for 1, 2, 4 or 8, false for 6 (6 & 5 = 4). It is also
                // true for 0, since 0 & -1 is 0.
                return ((value & (value - 1)) == 0);
            }
        }

        // Returns true if this flag is part of the composite flag
        public bool IsMemberFlag(FlagCheckedListBoxItem composite)
        {
            // A base flag is a member when all its bits are set in the composite, so 4 is in 6 but
            // 8 is not. A 0 flag is a member of every composite.
            return (IsFlag && (this.value & composite.value) == this.value);
        }
    };
    #endregion
   
    /// <summary>
    /// The class defining the UI Type editor. This is applied to an enumeration, and displays
    /// the flags within that enumeration in a dropdown checkbox list.
    /// </summary>
    public class FlagEnumUIEditor : UITypeEditor
    {
        // We'll subclass CheckedListBox so that we can remove the border.
        private FlagCheckedListBox flagEnumCB;

        // Create an instance of the CheckedListBox subclass, and initialize it
        public FlagEnumUIEditor()
        {
            // One list box per editor, reused for every EditValue call.
            flagEnumCB =new FlagCheckedListBox();
            flagEnumCB.BorderStyle = BorderStyle.None;   
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Returns null, not the incoming value, when there is no context, instance or
            // provider.
            if (context == null || context.Instance == null || provider == null)
            {
                return null;
            }

            IWindowsFormsEditorService editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (editorService != null)
            {
                // Converts the value to the property's own enum type before handing it to the
                // list.
                Enum flagvalue = (Enum)Convert.ChangeType(value, context.PropertyDescriptor.PropertyType);
                flagEnumCB.EnumValue = flagvalue;
                // DropDownControl blocks until the drop-down closes, so EnumValue read afterwards
                // holds the user's choices.
                editorService.DropDownControl(flagEnumCB);
                return flagEnumCB.EnumValue;
            }

            return null;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }
    }
}

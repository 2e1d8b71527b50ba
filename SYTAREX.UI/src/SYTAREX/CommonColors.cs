/*
 * Holds shared Color values as static fields in two classes: StandardColors, which is public,
 * covers form pages, combo boxes, list items, tool buttons and Gantt chart cells; UIPalette, which
 * is internal to the assembly, covers button gradient ends and borders for each button state. The
 * fields are plain static fields, neither readonly nor const, so any code that assigns one changes
 * the color seen by every later reader. Nothing here computes or caches values; each one is set
 * once by its field initializer.
 */
using System.Drawing;

namespace SYTAREX
{
    /// <summary>
    /// Standard Colors used by the Forms user interface
    /// </summary>
    public static class StandardColors
    {
        /// <summary>
        /// FromArgb with three arguments gives a fully opaque color; the same holds for every
        /// FromArgb call in this file.
        /// </summary>
        public static Color FormPageBackground = Color.FromArgb(253, 253, 253);
        public static Color FormPageHeader = Color.FromArgb(242, 242, 242);
        
        /// <summary>
        /// ComboFillSelected has the same value as ListItemFillPressed and ToolFillSelected, so
        /// that state looks the same across these control kinds.
        /// </summary>
        public static Color ComboFillMouseOver = Color.FromArgb(229, 241, 251);
        public static Color ComboFillPressed = Color.FromArgb(204, 228, 247);
        public static Color ComboFillReadOnly = Color.White;
        public static Color ComboFillSelected = Color.FromArgb(255,216,108);
        public static Color ComboFillDisabled = Color.FromArgb(230, 230, 230);
        public static Color ComboFillNormal = Color.FromArgb(235, 235, 235);
        public static Color ComboFillNormalText = Color.White;

        public static Color ComboBorderMouseOver = Color.FromArgb(0, 120, 215);
        public static Color ComboBorderNormal = Color.FromArgb(122, 122, 122);
        public static Color ComboBorderReadOnly = Color.Silver;

        /// <summary>
        /// List item fills swap two combo values: the pressed list item uses the combo's selected
        /// color, and the selected list item uses the combo's pressed color.
        /// </summary>
        public static Color ListItemFillMouseOver = Color.FromArgb(255,248,181);
        public static Color ListItemFillPressed = Color.FromArgb(255, 216, 108);
        public static Color ListItemFillReadOnly = Color.WhiteSmoke;
        public static Color ListItemFillSelected = Color.FromArgb(204, 228, 247);
        public static Color ListItemFillDisabled = Color.FromArgb(230, 230, 230);
        public static Color ListItemFillNormal = Color.White;
      
        public static Color ListItemBorderMouseOver = Color.FromArgb(0, 120, 215);
        public static Color ListItemBorderNormal = Color.DimGray;
       
        public static Color ToolFillMouseOver = Color.Gold;
        public static Color ToolFillPressed = Color.Orange;
        public static Color ToolFillReadOnly = Color.WhiteSmoke;
        public static Color ToolFillSelected = Color.FromArgb(255, 216, 108);
        public static Color ToolFillDisabled = Color.FromArgb(230, 230, 230);
        public static Color ToolFillNormal = Color.FromArgb(235, 235, 235);

        //Gantt Chart colors
        public static Color GnattWeekDay = Color.White;
        public static Color GnattWeekend = Color.FromArgb(240, 240, 240);
        public static Color GnattToday = Color.AliceBlue;
    }

    /// <summary>
    /// Color scheme for use inside the library
    /// </summary>
    internal static class UIPalette
    {
        /// <summary>
        /// Each button state has a pair of gradient end colors, top and bottom, plus a border
        /// color; all three borders are DimGray.
        /// </summary>
        public static Color ButtonNormalFillGradientTop=Color.FromArgb(246, 246, 246);
        public static Color ButtonNormalFillGradientBottom = Color.FromArgb(217, 217, 217);
        public static Color ButtonNormalBorder = Color.DimGray;

        public static Color ButtonMouseOverFillGradientTop = Color.FromArgb(255,250,223);
        public static Color ButtonMouseOverFillGradientBottom = Color.FromArgb(255,225,137);
        public static Color ButtonMouseOverBorder = Color.DimGray;

        public static Color ButtonMouseDownFillGradientTop = Color.FromArgb(255,244,128);
        public static Color ButtonMouseDownFillGradientBottom = Color.FromArgb(235,203,105);
        public static Color ButtonMouseDownBorder = Color.DimGray;


    }
}

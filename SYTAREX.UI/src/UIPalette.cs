/*
 * Shared colours for drawing buttons in their normal, mouse-over and mouse-down states, each as a
 * top and bottom gradient fill plus a border. The fields are static and writable, so assigning one
 * changes it for every reader.
 */
using System.Drawing;

namespace SYTAREX.UI
{
    static class UIPalette
    {
        public static Color ButtonNormalFillGradientTop = Color.FromArgb(246, 246, 246);
        public static Color ButtonNormalFillGradientBottom = Color.FromArgb(217, 217, 217);
        public static Color ButtonNormalBorder = Color.DimGray;
        public static Color ButtonMouseOverFillGradientTop = Color.FromArgb(255, 250, 223);
        public static Color ButtonMouseOverFillGradientBottom = Color.FromArgb(255, 225, 137);
        public static Color ButtonMouseOverBorder = Color.DimGray;
        public static Color ButtonMouseDownFillGradientTop = Color.FromArgb(255, 244, 128);
        public static Color ButtonMouseDownFillGradientBottom = Color.FromArgb(235, 203, 105);
        public static Color ButtonMouseDownBorder = Color.DimGray;
    }
}

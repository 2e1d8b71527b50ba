/*
 * Maps scalar values to colours from a fixed 256-entry palette and renders 2D float arrays into
 * bitmaps. ColorList builds the palette on first use and returns that same list to every later
 * caller. The Build* factories copy the palette into an array and return closures that scale a
 * value by (count − 1) / max, optionally times a gain multiplier, and cap the index at the last
 * entry. A ColorProvider instance captures one such closure for a fixed max at construction. The
 * static GetColour instead uses a fixed 0–100 scale and is the default colouring for BuildBitmap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using SYTAREX.Services.Extensions;
using NDTLib;

namespace AssistedAnalysis
{
    /// <summary>
    /// Wraps a colour lookup tied to one maximum value, so callers can map many values with the
    /// same scale without rebuilding it.
    /// </summary>
    public class ColorProvider
    {
        /// <summary>
        /// Scale ceiling passed to the constructor; only read back through Max after construction.
        /// </summary>
        private double _max;
        /// <summary>
        /// Lookup closure built once from _max. Its palette array is a ToArray copy of ColorList,
        /// so it does not share storage with the static list.
        /// </summary>
        private Func<double, Color> _f;
        public ColorProvider(double max)
        {
            _max = max;
            // Must run after _max is assigned, since the closure's scale factor is computed from
            // it here and never recomputed; changing the maximum means creating a new
            // ColorProvider.
            _f = BuildGetColour(_max);
        }

        public double Max => _max;
        /// <summary>
        /// Delegates to the captured closure. With max 100 and the 256-colour palette, v = 50 gives
        /// index (int)(50 × 2.55) = 127.
        /// </summary>
        public Color GetColor(double v) => _f(v);

        /// <summary>
        /// Renders imgData into a new bitmap. Each element is coloured by getColour, or by the
        /// percent-scale GetColour when none is supplied.
        /// </summary>
        public static Bitmap BuildBitmap(float[,] imgData, Func<double, Color> getColour = null)
        {
            // Array dimension 0 becomes the bitmap width and dimension 1 the height, so the
            // lambdas below read imgData[i, j] with i along the first dimension.
            Bitmap newImage = new Bitmap(imgData.GetLength(0), imgData.GetLength(1));
            // The null check is made once, outside the per-pixel lambda, so the choice of colour
            // function is fixed before any pixels are set.
            if (getColour == null)
            {
                // Default path: values are read as percentages, so data outside 0–100 is clamped
                // to the first or last palette entry.
                newImage.SetPixels_YUp((i, j) => GetColour(imgData[i, j]));
            }
            else
            {
                newImage.SetPixels_YUp((i, j) => getColour(imgData[i, j]));
            }
            return newImage;
        }

        /// <summary>
        /// Cached palette shared by all lookups. It is null until ColorList first runs and then
        /// holds the single list that every later call returns.
        /// </summary>
        private static List<Color> Colors;

        /// <summary>
        /// Returns the shared palette, creating it on the first call. Callers receive the live
        /// list, not a copy, so adding or removing entries changes the count used by GetColour and
        /// by later Build* calls.
        /// </summary>
        public static List<Color> ColorList()
        {
            // Lazy initialisation: the table is filled only once, and later calls skip straight to
            // the return.
            if (Colors == null)
            {
                Colors = new List<Color>();
                // The first entry is the only one built with the four-argument overload, with
                // alpha 0, so it is fully transparent. Every other entry uses the three-argument
                // overload and is opaque. Index 0 is also what the Build* factories return when
                // max <= 0.
                Colors.Add(Color.FromArgb(0, 255, 255, 255));
                Colors.Add(Color.FromArgb(250, 252, 254));
                Colors.Add(Color.FromArgb(246, 250, 253));
                Colors.Add(Color.FromArgb(242, 247, 253));
                Colors.Add(Color.FromArgb(238, 245, 252));
                Colors.Add(Color.FromArgb(234, 242, 251));
                Colors.Add(Color.FromArgb(230, 240, 251));
                Colors.Add(Color.FromArgb(225, 237, 250));
                Colors.Add(Color.FromArgb(221, 235, 249));
                Colors.Add(Color.FromArgb(217, 232, 249));
                Colors.Add(Color.FromArgb(213, 230, 248));
                Colors.Add(Color.FromArgb(209, 227, 247));
                Colors.Add(Color.FromArgb(205, 225, 247));
                Colors.Add(Color.FromArgb(200, 222, 246));
                Colors.Add(Color.FromArgb(196, 220, 246));
                Colors.Add(Color.FromArgb(192, 217, 245));
                Colors.Add(Color.FromArgb(188, 215, 244));
                Colors.Add(Color.FromArgb(184, 212, 244));
                Colors.Add(Color.FromArgb(180, 210, 243));
                Colors.Add(Color.FromArgb(175, 208, 242));
                Colors.Add(Color.FromArgb(171, 205, 242));
                Colors.Add(Color.FromArgb(167, 203, 241));
                Colors.Add(Color.FromArgb(163, 200, 240));
                Colors.Add(Color.FromArgb(159, 198, 240));
                Colors.Add(Color.FromArgb(155, 195, 239));
                Colors.Add(Color.FromArgb(150, 193, 239));
                Colors.Add(Color.FromArgb(146, 190, 238));
                Colors.Add(Color.FromArgb(142, 188, 237));
                Colors.Add(Color.FromArgb(138, 185, 237));
                Colors.Add(Color.FromArgb(134, 183, 236));
                Colors.Add(Color.FromArgb(130, 180, 235));
                Colors.Add(Color.FromArgb(125, 178, 235));
                Colors.Add(Color.FromArgb(121, 175, 234));
                Colors.Add(Color.FromArgb(117, 173, 233));
                Colors.Add(Color.FromArgb(113, 170, 233));
                Colors.Add(Color.FromArgb(109, 168, 232));
                Colors.Add(Color.FromArgb(105, 166, 232));
                Colors.Add(Color.FromArgb(102, 161, 229));
                Colors.Add(Color.FromArgb(99, 157, 226));
                Colors.Add(Color.FromArgb(96, 153, 223));
                Colors.Add(Color.FromArgb(93, 149, 220));
                Colors.Add(Color.FromArgb(90, 145, 218));
                Colors.Add(Color.FromArgb(88, 141, 215));
                Colors.Add(Color.FromArgb(85, 137, 212));
                Colors.Add(Color.FromArgb(82, 133, 209));
                Colors.Add(Color.FromArgb(79, 129, 207));
                Colors.Add(Color.FromArgb(76, 125, 204));
                Colors.Add(Color.FromArgb(73, 121, 201));
                Colors.Add(Color.FromArgb(71, 117, 198));
                Colors.Add(Color.FromArgb(68, 113, 195));
                Colors.Add(Color.FromArgb(65, 109, 193));
                Colors.Add(Color.FromArgb(62, 105, 190));
                Colors.Add(Color.FromArgb(59, 101, 187));
                Colors.Add(Color.FromArgb(56, 97, 184));
                Colors.Add(Color.FromArgb(54, 93, 182));
                Colors.Add(Color.FromArgb(51, 89, 179));
                Colors.Add(Color.FromArgb(48, 85, 176));
                Colors.Add(Color.FromArgb(45, 81, 173));
                Colors.Add(Color.FromArgb(42, 77, 170));
                Colors.Add(Color.FromArgb(39, 73, 168));
                Colors.Add(Color.FromArgb(37, 69, 165));
                Colors.Add(Color.FromArgb(34, 65, 162));
                Colors.Add(Color.FromArgb(31, 61, 159));
                Colors.Add(Color.FromArgb(28, 57, 157));
                Colors.Add(Color.FromArgb(25, 53, 154));
                Colors.Add(Color.FromArgb(22, 49, 151));
                Colors.Add(Color.FromArgb(20, 45, 148));
                Colors.Add(Color.FromArgb(17, 41, 145));
                Colors.Add(Color.FromArgb(14, 37, 143));
                Colors.Add(Color.FromArgb(11, 33, 140));
                Colors.Add(Color.FromArgb(8, 29, 137));
                Colors.Add(Color.FromArgb(5, 25, 134));
                Colors.Add(Color.FromArgb(3, 21, 132));
                Colors.Add(Color.FromArgb(4, 24, 131));
                Colors.Add(Color.FromArgb(6, 28, 131));
                Colors.Add(Color.FromArgb(8, 32, 131));
                Colors.Add(Color.FromArgb(10, 36, 131));
                Colors.Add(Color.FromArgb(12, 40, 131));
                Colors.Add(Color.FromArgb(14, 44, 131));
                Colors.Add(Color.FromArgb(16, 48, 130));
                Colors.Add(Color.FromArgb(18, 52, 130));
                Colors.Add(Color.FromArgb(20, 56, 130));
                Colors.Add(Color.FromArgb(21, 60, 130));
                Colors.Add(Color.FromArgb(23, 64, 130));
                Colors.Add(Color.FromArgb(25, 68, 130));
                Colors.Add(Color.FromArgb(27, 72, 129));
                Colors.Add(Color.FromArgb(29, 76, 129));
                Colors.Add(Color.FromArgb(31, 80, 129));
                Colors.Add(Color.FromArgb(33, 84, 129));
                Colors.Add(Color.FromArgb(35, 88, 129));
                Colors.Add(Color.FromArgb(37, 92, 129));
                Colors.Add(Color.FromArgb(38, 96, 128));
                Colors.Add(Color.FromArgb(40, 100, 128));
                Colors.Add(Color.FromArgb(42, 104, 128));
                Colors.Add(Color.FromArgb(44, 108, 128));
                Colors.Add(Color.FromArgb(46, 112, 128));
                Colors.Add(Color.FromArgb(48, 116, 128));
                Colors.Add(Color.FromArgb(50, 120, 127));
                Colors.Add(Color.FromArgb(52, 124, 127));
                Colors.Add(Color.FromArgb(54, 128, 127));
                Colors.Add(Color.FromArgb(55, 132, 127));
                Colors.Add(Color.FromArgb(57, 136, 127));
                Colors.Add(Color.FromArgb(59, 140, 127));
                Colors.Add(Color.FromArgb(61, 144, 126));
                Colors.Add(Color.FromArgb(63, 148, 126));
                Colors.Add(Color.FromArgb(65, 152, 126));
                Colors.Add(Color.FromArgb(67, 156, 126));
                Colors.Add(Color.FromArgb(69, 160, 126));
                Colors.Add(Color.FromArgb(71, 164, 126));
                Colors.Add(Color.FromArgb(76, 166, 123));
                Colors.Add(Color.FromArgb(81, 168, 120));
                Colors.Add(Color.FromArgb(86, 170, 117));
                Colors.Add(Color.FromArgb(91, 172, 114));
                Colors.Add(Color.FromArgb(96, 174, 111));
                Colors.Add(Color.FromArgb(101, 176, 108));
                Colors.Add(Color.FromArgb(106, 178, 105));
                Colors.Add(Color.FromArgb(111, 180, 103));
                Colors.Add(Color.FromArgb(116, 183, 100));
                Colors.Add(Color.FromArgb(121, 185, 97));
                Colors.Add(Color.FromArgb(126, 187, 94));
                Colors.Add(Color.FromArgb(131, 189, 91));
                Colors.Add(Color.FromArgb(136, 191, 88));
                Colors.Add(Color.FromArgb(141, 193, 85));
                Colors.Add(Color.FromArgb(146, 195, 83));
                Colors.Add(Color.FromArgb(151, 197, 80));
                Colors.Add(Color.FromArgb(156, 199, 77));
                Colors.Add(Color.FromArgb(161, 202, 74));
                Colors.Add(Color.FromArgb(166, 204, 71));
                Colors.Add(Color.FromArgb(171, 206, 68));
                Colors.Add(Color.FromArgb(176, 208, 65));
                Colors.Add(Color.FromArgb(181, 210, 63));
                Colors.Add(Color.FromArgb(186, 212, 60));
                Colors.Add(Color.FromArgb(191, 214, 57));
                Colors.Add(Color.FromArgb(196, 216, 54));
                Colors.Add(Color.FromArgb(201, 218, 51));
                Colors.Add(Color.FromArgb(206, 221, 48));
                Colors.Add(Color.FromArgb(211, 223, 45));
                Colors.Add(Color.FromArgb(216, 225, 43));
                Colors.Add(Color.FromArgb(221, 227, 40));
                Colors.Add(Color.FromArgb(226, 229, 37));
                Colors.Add(Color.FromArgb(231, 231, 34));
                Colors.Add(Color.FromArgb(236, 233, 31));
                Colors.Add(Color.FromArgb(241, 235, 28));
                Colors.Add(Color.FromArgb(246, 237, 25));
                Colors.Add(Color.FromArgb(252, 240, 23));
                Colors.Add(Color.FromArgb(250, 236, 25));
                Colors.Add(Color.FromArgb(249, 233, 27));
                Colors.Add(Color.FromArgb(248, 230, 29));
                Colors.Add(Color.FromArgb(247, 227, 31));
                Colors.Add(Color.FromArgb(246, 223, 34));
                Colors.Add(Color.FromArgb(245, 220, 36));
                Colors.Add(Color.FromArgb(244, 217, 38));
                Colors.Add(Color.FromArgb(242, 214, 40));
                Colors.Add(Color.FromArgb(241, 211, 43));
                Colors.Add(Color.FromArgb(240, 207, 45));
                Colors.Add(Color.FromArgb(239, 204, 47));
                Colors.Add(Color.FromArgb(238, 201, 49));
                Colors.Add(Color.FromArgb(237, 198, 51));
                Colors.Add(Color.FromArgb(236, 194, 54));
                Colors.Add(Color.FromArgb(234, 191, 56));
                Colors.Add(Color.FromArgb(233, 188, 58));
                Colors.Add(Color.FromArgb(232, 185, 60));
                Colors.Add(Color.FromArgb(231, 182, 63));
                Colors.Add(Color.FromArgb(230, 178, 65));
                Colors.Add(Color.FromArgb(229, 175, 67));
                Colors.Add(Color.FromArgb(228, 172, 69));
                Colors.Add(Color.FromArgb(226, 169, 71));
                Colors.Add(Color.FromArgb(225, 165, 74));
                Colors.Add(Color.FromArgb(224, 162, 76));
                Colors.Add(Color.FromArgb(223, 159, 78));
                Colors.Add(Color.FromArgb(222, 156, 80));
                Colors.Add(Color.FromArgb(221, 153, 83));
                Colors.Add(Color.FromArgb(220, 149, 85));
                Colors.Add(Color.FromArgb(218, 146, 87));
                Colors.Add(Color.FromArgb(217, 143, 89));
                Colors.Add(Color.FromArgb(216, 140, 91));
                Colors.Add(Color.FromArgb(215, 136, 94));
                Colors.Add(Color.FromArgb(214, 133, 96));
                Colors.Add(Color.FromArgb(213, 130, 98));
                Colors.Add(Color.FromArgb(212, 127, 100));
                Colors.Add(Color.FromArgb(211, 124, 103));
                Colors.Add(Color.FromArgb(210, 123, 100));
                Colors.Add(Color.FromArgb(210, 123, 98));
                Colors.Add(Color.FromArgb(210, 123, 96));
                Colors.Add(Color.FromArgb(210, 122, 94));
                Colors.Add(Color.FromArgb(209, 122, 91));
                Colors.Add(Color.FromArgb(209, 122, 89));
                Colors.Add(Color.FromArgb(209, 121, 87));
                Colors.Add(Color.FromArgb(209, 121, 85));
                Colors.Add(Color.FromArgb(208, 121, 83));
                Colors.Add(Color.FromArgb(208, 120, 80));
                Colors.Add(Color.FromArgb(208, 120, 78));
                Colors.Add(Color.FromArgb(208, 120, 76));
                Colors.Add(Color.FromArgb(207, 119, 74));
                Colors.Add(Color.FromArgb(207, 119, 71));
                Colors.Add(Color.FromArgb(207, 119, 69));
                Colors.Add(Color.FromArgb(207, 118, 67));
                Colors.Add(Color.FromArgb(206, 118, 65));
                Colors.Add(Color.FromArgb(206, 118, 63));
                Colors.Add(Color.FromArgb(206, 117, 60));
                Colors.Add(Color.FromArgb(206, 117, 58));
                Colors.Add(Color.FromArgb(205, 117, 56));
                Colors.Add(Color.FromArgb(205, 116, 54));
                Colors.Add(Color.FromArgb(205, 116, 51));
                Colors.Add(Color.FromArgb(205, 116, 49));
                Colors.Add(Color.FromArgb(204, 115, 47));
                Colors.Add(Color.FromArgb(204, 115, 45));
                Colors.Add(Color.FromArgb(204, 115, 43));
                Colors.Add(Color.FromArgb(204, 114, 40));
                Colors.Add(Color.FromArgb(203, 114, 38));
                Colors.Add(Color.FromArgb(203, 114, 36));
                Colors.Add(Color.FromArgb(203, 113, 34));
                Colors.Add(Color.FromArgb(203, 113, 31));
                Colors.Add(Color.FromArgb(202, 113, 29));
                Colors.Add(Color.FromArgb(202, 112, 27));
                Colors.Add(Color.FromArgb(202, 112, 25));
                Colors.Add(Color.FromArgb(202, 112, 23));
                Colors.Add(Color.FromArgb(200, 109, 23));
                Colors.Add(Color.FromArgb(198, 106, 23));
                Colors.Add(Color.FromArgb(197, 103, 23));
                Colors.Add(Color.FromArgb(195, 100, 23));
                Colors.Add(Color.FromArgb(194, 98, 23));
                Colors.Add(Color.FromArgb(192, 95, 24));
                Colors.Add(Color.FromArgb(190, 92, 24));
                Colors.Add(Color.FromArgb(189, 89, 24));
                Colors.Add(Color.FromArgb(187, 87, 24));
                Colors.Add(Color.FromArgb(186, 84, 24));
                Colors.Add(Color.FromArgb(184, 81, 24));
                Colors.Add(Color.FromArgb(183, 78, 25));
                Colors.Add(Color.FromArgb(181, 75, 25));
                Colors.Add(Color.FromArgb(179, 73, 25));
                Colors.Add(Color.FromArgb(178, 70, 25));
                Colors.Add(Color.FromArgb(176, 67, 25));
                Colors.Add(Color.FromArgb(175, 64, 25));
                Colors.Add(Color.FromArgb(173, 62, 26));
                Colors.Add(Color.FromArgb(171, 59, 26));
                Colors.Add(Color.FromArgb(170, 56, 26));
                Colors.Add(Color.FromArgb(168, 53, 26));
                Colors.Add(Color.FromArgb(167, 50, 26));
                Colors.Add(Color.FromArgb(165, 48, 26));
                Colors.Add(Color.FromArgb(164, 45, 27));
                Colors.Add(Color.FromArgb(162, 42, 27));
                Colors.Add(Color.FromArgb(160, 39, 27));
                Colors.Add(Color.FromArgb(159, 37, 27));
                Colors.Add(Color.FromArgb(157, 34, 27));
                Colors.Add(Color.FromArgb(156, 31, 27));
                Colors.Add(Color.FromArgb(154, 28, 28));
                Colors.Add(Color.FromArgb(152, 25, 28));
                Colors.Add(Color.FromArgb(151, 23, 28));
                Colors.Add(Color.FromArgb(149, 20, 28));
                Colors.Add(Color.FromArgb(148, 17, 28));
                Colors.Add(Color.FromArgb(146, 14, 28));
                Colors.Add(Color.FromArgb(145, 12, 29));
                Colors.Add(Color.FromArgb(143, 9, 29));
                Colors.Add(Color.FromArgb(142, 6, 29));
                Colors.Add(Color.FromArgb(140, 3, 29));
            }
            // At this point the list holds 256 entries, so valid indices run from 0 to 255.
            return Colors;
        }

        /// <summary>
        /// Percent-scale lookup against the shared palette, independent of any instance max.
        /// </summary>
        public static Color GetColour(double v)
        {
            var colors = ColorList();
            // The value is scaled by (Count − 1) / 100, clamped to [0, Count − 1] and then
            // truncated by the int cast. With 256 colours: v = 50 gives 127.5, so index 127; v =
            // −10 clamps to 0; v = 120 gives 306, capped at 255.
            var index = (int)Math.Min(Math.Max((v/100d) * (colors.Count - 1), 0), colors.Count - 1);
            return colors[index];
        }

        /// <summary>
        /// Returns the live palette together with the factor that maps a value in [0, max] to an
        /// index, leaving the lookup and any clamping to the caller.
        /// </summary>
        public static (List<Color> colors, double mult) BuildGetColour2(double max)
        {
            var colors = ColorList();
            // A non-positive max yields a factor of 0, so any value times the factor lands on
            // index 0.
            if (max <= 0)
            {
                return (colors, 0);
            }
            // This branch and the one below compute the same value. For example, max 200 gives 255
            // / 200 = 1.275, and max 51 gives 5.
            if(max > 100)
                return (colors, (colors.Count - 1) / max);
            var mult =(colors.Count - 1) / (double) max;
            return (colors, mult);
        }

        /// <summary>
        /// Convenience overload that snapshots the shared palette with ToArray, so the returned
        /// closure is unaffected by later changes to the list.
        /// </summary>
        public static Func<double, Color> BuildGetColour(double max) => BuildGetColour(max, ColorList().ToArray());
        /// <summary>
        /// Builds a closure mapping 0..max onto the whole colors array. The division is done once
        /// here rather than on every call.
        /// </summary>
        public static Func<double, Color> BuildGetColour(double max, Color[] colors)
        {
            // With no usable range, every value maps to the first colour. The colors array is
            // still indexed at call time, so an empty array fails only when the closure is
            // invoked.
            if (max <= 0)
            {
                return v => colors[0];
            }

            var countMinus1 = colors.Length - 1;
            // Per-unit index step: with 256 colours and max 200 this is 255 / 200 = 1.275.
            var mult2 = (1 / max) * countMinus1;
            return v =>
            {
                // Only the top is capped. The uint cast truncates toward zero, so with max 200: v
                // = 100 gives 127.5, so index 127; v = 400 gives 510, capped at 255.
                uint index = (uint) Math.Min(v * mult2, countMinus1);
                return colors[index];
            };
        }

        /// <summary>
        /// Converts a gain in decibels to a linear factor with Decibels.GetDbMultiplier and applies
        /// it to the shared palette through BuildGetColourWithMultiplier.
        /// </summary>
        public static Func<double, Color> BuildGetColourWithGain(double max, double softGainDB) => 
            BuildGetColourWithMultiplier(max, Decibels.GetDbMultiplier(softGainDB), ColorList().ToArray());
        /// <summary>
        /// Same as the overload above, but looks up in the caller's colours instead of the shared
        /// palette.
        /// </summary>
        public static Func<double, Color> BuildGetColourWithGain(double max, double softGainDB, Color[] colors) => 
            BuildGetColourWithMultiplier(max, Decibels.GetDbMultiplier(softGainDB), colors);
        /// <summary>
        /// Applies a plain linear multiplier to a snapshot of the shared palette; with multiplier 1
        /// it behaves like BuildGetColour(max).
        /// </summary>
        public static Func<double, Color> BuildGetColourWithMultiplier(double max, double multiplier) =>
            BuildGetColourWithMultiplier(max, multiplier, ColorList().ToArray());

        /// <summary>
        /// Like BuildGetColour, but each value is effectively multiplied by multiplier before
        /// mapping, so a multiplier above 1 reaches the top colour at max / multiplier.
        /// </summary>
        public static Func<double, Color> BuildGetColourWithMultiplier(double max, double multiplier, Color[] colors)
        {
            if (max <= 0)
            {
                // A non-positive max ignores the multiplier entirely and returns the first colour
                // for all inputs.
                return v => colors[0];
            }

            var countMinus1 = colors.Length - 1;
            // The multiplier is folded into the step once. With 256 colours, max 100 and
            // multiplier 2, the step is 0.02 × 255 = 5.1.
            var mult2 = (multiplier / max) * countMinus1;
            return v =>
            {
                // With that 5.1 step, v = 25 gives 127.5, so index 127, and v = 50 gives 255, the
                // last entry; anything larger is capped there.
                uint index = (uint) Math.Min(v * mult2, countMinus1);
                return colors[index];
            };
        }
            
    }
}

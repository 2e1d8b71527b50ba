/*
 * Maps numeric values to colours through an ordered list of colour entries (ESPalette) and a
 * shared default palette (ESPaletteService). A palette is filled by one of several loaders: a
 * fixed built-in table, the top row of a bitmap, an XML file, a linear blend of two colours, or an
 * interpolated multi-stop gradient. Each loader ends by recomputing a cached scale and last index
 * from the list length and the Min/Max bounds. ValueColor relies on that cache to turn a value
 * into a list index, so the bound setters and loaders must keep it current. Other methods rewrite
 * alpha across the list in place, draw a preview strip, or write the list to a text file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Xml;
using SYTAREX.UI.Properties;
using SYTAREX; 
namespace TelmeTra
{
    /// <summary>
    /// Named palettes that LoadPalette and GetPalette can build: Standard from a built-in table,
    /// the next four from resource bitmaps, and the last three from LoadGradient colour stops.
    /// </summary>
    public enum StandardPalettes
    {
        Standard,
        Pressure,
        Thermal1,
        Thermal2,
        EclipseThermal,
        Rainbow,
        BWR,
        Hot
    }
    /// <summary>
    /// Holds the colour list plus the value bounds; the cached scale and last index must be
    /// recomputed whenever the list length or a bound changes.
    /// </summary>
    public class ESPalette
    {
        /// <summary>
        /// Index 0 serves the low end of the value range and the last entry serves the high end.
        /// The list is null until a loader runs, and until then ValueColor returns Black. Adding or
        /// removing entries directly through this public field leaves the cached scale stale until
        /// a bound setter or a loader recomputes it.
        /// </summary>
        public List<Color> Colors = null;
        /// <summary>
        /// Only the named loaders set this. PaletteGreyScale, LoadPALFile, LoadPalette(Bitmap) and
        /// RenderLinearPalette leave it unchanged, which on a new instance means Standard, the
        /// enum's first value.
        /// </summary>
        public StandardPalettes CurrentPalette;
        private float _fltMinValue = 0;
        private float _fltMaxValue = 100;
        
        /// <summary>
        /// Number of list positions per unit of value, (Count - 1) / (Max - Min), set by
        /// CalculateScale. Example: 256 entries over the default 0 to 100 give 2.55.
        /// </summary>
        private float _fltColorScale = 1F; 
        /// <summary>
        /// Cached Count - 1, used to clamp computed indexes.
        /// </summary>
        private int _intLastIndex = 0; 
        /// <summary>
        /// Only LoadStandard and the static factories assign this, so other loaders keep whatever
        /// name was there before.
        /// </summary>
        private string _Name = ""; 
        /// <summary>
        /// Leaves Colors null; call a loader before mapping values.
        /// </summary>
        public ESPalette() { }
        public ESPalette(StandardPalettes palette)
        {
            LoadPalette(palette);
        }
        public float MaxValue
        {
            get
            {
                return _fltMaxValue;
            }
            // Every bound change recomputes the scale. If Max ends up below Min, the range check
            // in ValueColor rejects every value and returns Black.
            set
            {
                _fltMaxValue = value;
                CalculateScale();
            }
        }
        public float MinValue
        {
            get
            {
                return _fltMinValue;
            }
            // Setting Min and then Max recomputes the scale twice, and the first pass uses the old
            // Max.
            set
            {
                _fltMinValue = value;
                CalculateScale();
            }
        }

        public float ValueRange
        { get { return _fltMaxValue - _fltMinValue; } }

        public string Name { get { return _Name; } }
        
        /// <summary>
        /// Maps a value in the inclusive range Min to Max onto a list entry. NaN and out-of-range
        /// values give Black.
        /// </summary>
        public Color ValueColor(float Value)
        {
            if (float.IsNaN(Value) || Value < _fltMinValue || Value > _fltMaxValue) return Color.Black;
            if (Colors == null) return Color.Black; // no palette selected

            // Example: Min 0, Max 100, 256 entries, so the scale is 2.55. A value of 50 gives
            // 127.5, floored to 127. A value of 100 gives 255, the last entry.
            int index = (int)Math.Floor((Value - _fltMinValue) * _fltColorScale);
            // These clamps keep the index inside the list even when the cached scale does not
            // match the current list.
            if (index < 0) return Colors[0];
            if (index > _intLastIndex) return Colors[_intLastIndex];
            return Colors[index]; 
        }

        /// <summary>
        /// Makes entries up to and including the one that value maps to fully transparent, and
        /// makes all later entries opaque. A value that maps outside the list leaves the palette
        /// unchanged. Colors must already be loaded.
        /// </summary>
        public void SetTransparentBeforeValue(float value)
        {
            var index = (int)Math.Floor((value - _fltMinValue) * _fltColorScale);
            if (index < 0 || index > _intLastIndex) return;
            
            // Every entry's alpha is overwritten with 0 or 255, so any earlier alpha ramp is lost.
            // RGB is kept.
            for (var i = 0; i < Colors.Count; i++)
            {
                var color = Colors[i];
                var tranparency = 0;
                if (i > index) tranparency = 255;

                Colors[i] = System.Drawing.Color.FromArgb(tranparency, (int)color.R, (int)color.G, (int)color.B);
            }

        }

        /// <summary>
        /// Same as SetTransparentBeforeValue, but the cut-off is a fraction of the list length
        /// rather than a value.
        /// </summary>
        public void SetTransparentBeforePercent(float percent)
        {
            // Example: 256 entries and percent 0.25 give index 64, so entries 0 to 64 become
            // transparent. A percent of 1 gives 256, which is past the last index, so nothing
            // changes.
            var index = (int)Math.Floor(Colors.Count * percent);
            if (index < 0 || index > _intLastIndex) return;

            for (var i = 0; i < Colors.Count; i++)
            {
                var color = Colors[i];
                var tranparency = 0;
                if (i > index) tranparency = 255;

                Colors[i] = System.Drawing.Color.FromArgb(tranparency, (int)color.R, (int)color.G, (int)color.B);
            }
        }

        /// <summary>
        /// Maps a value against caller-supplied bounds instead of the stored ones; the cached scale
        /// and bounds are neither used for scaling nor changed.
        /// </summary>
        public Color ValueColor(float Value, float Min, float Max)
        {
            if (float.IsNaN(Value) || Value < Min || Value > Max) return Color.Black;
            if (Colors == null) return Color.Black; // no palette selected

            var maxIndex = Colors.Count - 1;
            // Example: Min 0, Max 10, 256 entries give a scale of 25.5, so a value of 4 lands on
            // entry 102.
            var colorScale = maxIndex / (Max - Min);
            int index = (int)Math.Floor((Value - Min) * colorScale);
            if (index < 0) return Colors[0];
            if (index > _intLastIndex) return Colors[maxIndex];
            return Colors[index];
        } 

        //return a bitmap representing the current palette 
        public Bitmap PreviewPalette(int Width = 255, int Height = 10)
        {
            // Temporarily sets the bounds to 1 through Width so that bitmap column x maps straight
            // to ValueColor(x), then restores them. The caller owns the returned Bitmap.
            float oldmin = _fltMinValue;
            float oldmax = _fltMaxValue;
            MinValue = 1;
            MaxValue = Width;
            Bitmap retVal = new Bitmap(Width, Height);
            using (var pen = new Pen(Color.White))
            using (var gr = Graphics.FromImage(retVal))
            {
                // Column 0 is left undrawn. Each later column gets a vertical line from the top to
                // Height in the colour for its x; x = 1 takes entry 0.
                for (int i = 1; i < Width; i++)
                {
                    pen.Color = ValueColor(i);
                    gr.DrawLine(pen, i, 0, i, Height);
                }
            }

            // The fields are restored directly and the scale is recomputed once. Going through the
            // setters would recompute twice with a mixed pair of bounds.
            _fltMinValue = oldmin;
            _fltMaxValue = oldmax;
            CalculateScale();

            return retVal; 
        }

        //create a standard color palette
        public static ESPalette StandardPalette()
        {
            ESPalette palette = new ESPalette();
            palette.LoadStandard();
            return palette;
        }
        
        /// <summary>
        /// Loads the GreyScale resource through the bitmap loader. Name stays empty and
        /// CurrentPalette keeps its default.
        /// </summary>
        public static ESPalette PaletteGreyScale()
        {
            ESPalette palette = new ESPalette();
            palette.LoadPalette(Resources.GreyScale);
            return palette; 
        }

        /// <summary>
        /// Writes each entry's R, G, B and A as decimal numbers separated by commas. An existing
        /// file is overwritten, because the StreamWriter append flag is false.
        /// </summary>
        public void ExportTSV(string fileName)
        {
            StringBuilder sb = new StringBuilder();
            foreach (Color c in Colors)
            {
                sb.AppendLineFormat("{0},{1},{2},{3}", c.R, c.G, c.B, c.A); 
            }
            using (StreamWriter sw = new StreamWriter(fileName, false))
                sw.Write(sb);
        }

        /// <summary>
        /// Reads a Palette root element with a MainColors child whose Color elements carry R, G and
        /// B attributes; the entries are added in document order and are opaque. A missing node or
        /// a non-numeric attribute makes the call throw. Name and CurrentPalette are not changed.
        /// </summary>
        public void LoadPALFile(string PALFileName)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, XmlDocument does not fetch external resources that the file refers
            // to while loading.
            doc.XmlResolver = null;
            doc.Load(PALFileName);
            XmlNode pnode = doc.SelectSingleNode("Palette");
            XmlNode mnode = pnode.SelectSingleNode("MainColors");
            // The old list is replaced before parsing begins, so an exception part-way through
            // leaves a partly filled list and a scale that has not been recomputed.
            Colors = new List<Color>();
            foreach (XmlElement element in mnode.SelectNodes("Color"))
            {
                Colors.Add(Color.FromArgb(int.Parse(element.GetAttribute("R")), int.Parse(element.GetAttribute("G")), int.Parse(element.GetAttribute("B"))));
            }
            CalculateScale();
        }

        /// <summary>
        /// The result always holds Samples entries when Samples is at least 2. Example: 256 samples
        /// give 255 segments, so the loop adds indexes 1 to 254 between Start and End. With 1
        /// sample the loop adds nothing and the list still ends with both Start and End. Alpha is
        /// not interpolated, so the blended entries are opaque. The cached scale and last index are
        /// recomputed here from the new list.
        /// </summary>
        public void RenderLinearPalette(Color Start, Color End, int Samples = 256)
        {
            //interpolate betweeen 2 colors, destroying whatever colors were in the current palette

            int NumSegments = Samples - 1;
            // The ranges are kept as signed doubles so that an End channel below the Start channel
            // steps downward.
            double dbl_R_range = End.R - Start.R;
            double dbl_G_range = End.G - Start.G;
            double dbl_B_range = End.B - Start.B;
            // An existing list is cleared and refilled in place rather than replaced, so any other
            // holder of the same list sees the new entries.
            if (Colors == null) Colors = new List<Color>();
            Colors.Clear();
            Colors.Add(Start);
            for (int i = 1; i < NumSegments; i++)
            {
                // Each channel is truncated by the int cast. Example: 3 samples give 2 segments;
                // blending R from 0 to 255 gives 127.5 at i = 1, which is stored as 127.
                Color c = Color.FromArgb((int)(Start.R + (dbl_R_range / NumSegments) * i), (int)(Start.G + (dbl_G_range / NumSegments) * i), (int)(Start.B + (dbl_B_range / NumSegments) * i));
                Colors.Add(c);
            }
            Colors.Add(End);
            CalculateScale();
        }

        /// <summary>
        /// Fills a fixed table of 256 opaque entries (the three-argument FromArgb sets alpha to
        /// 255), names it Standard, and recomputes the scale.
        /// </summary>
        private void LoadStandard()
        {
            Colors = new List<Color>();
            Colors.Add(Color.FromArgb(255, 255, 255));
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
            // This loader and the static factories are the only places that set Name.
            _Name = "Standard";
            CurrentPalette = StandardPalettes.Standard;
            CalculateScale();
        }

        /// <summary>
        /// Chooses where CreateAlphaGradient starts its ramp: at entry 0, or at the middle of the
        /// list.
        /// </summary>
        public enum PaletteAlphaOrigin
        {
            Start = 0,
            Center = 1
        }

        /// <summary>
        /// Rewrites alpha while keeping RGB. Start ramps from lowAlpha at entry 0 up to about
        /// highAlpha at the last entry. Both alphas must stay within 0 to 255, because FromArgb
        /// throws outside that range.
        /// </summary>
        private void CreateAlphaGradient(int lowAlpha, int highAlpha, PaletteAlphaOrigin origin)
        {
            float alpha = lowAlpha;
            // Per-entry step across the whole list. Example: lowAlpha 0, highAlpha 255 and 256
            // entries give a step of 1, so entry i gets alpha i.
            float difference = ((float)highAlpha - (float)lowAlpha) / (Colors.Count - 1);
            if (origin == PaletteAlphaOrigin.Start)
            {
                for (int i = 0; i < Colors.Count; i++)
                {
                    Colors[i] = Color.FromArgb((int)alpha, Colors[i]);
                    alpha += difference;
                }
            }
            else
            {
                // Center ramps only the upper half at twice the step. With 256 entries, 0 to 255,
                // entry 128 gets 0 and entry 255 gets 254; entries below Count/2 keep their alpha.
                difference *= 2; 
                for (int i = Colors.Count / 2; i < Colors.Count; i++)
                {
                    Colors[i] = Color.FromArgb((int)alpha, Colors[i]);
                    alpha += difference;
                }
            }
        }

        /// <summary>
        /// Sets alpha in three bands while keeping RGB: a constant start alpha before the start
        /// position, a linear ramp between the two positions, and a constant end alpha after that.
        /// Positions and alphas are fractions from 0 to 1. Alphas are scaled by 255 for FromArgb,
        /// and a stop position above 1 indexes past the list.
        /// </summary>
        public void ApplyAlpha(double startPosition0_to_1, double endPosition0_to_1, double startAlpha0_to_1, double endAlpha0_to_1)
        {       
            var len = Colors.Count;
            // Positions are turned into indexes by truncation. Example: 256 entries with positions
            // 0.25 and 0.75 give startIndex 64, stopIndex 192 and a ramp of 128 entries.
            var startIndex = (int)(len * startPosition0_to_1);
            var stopIndex = (int)(len * endPosition0_to_1);
            var currentIndex = 0;
            var midLen = stopIndex - startIndex;
            var alphaDelta = endAlpha0_to_1 - startAlpha0_to_1;
            for (; currentIndex < startIndex; currentIndex++) {
                Colors[currentIndex] = Color.FromArgb((int)(startAlpha0_to_1 * 255), Colors[currentIndex]);
            }
            for (; currentIndex < stopIndex; currentIndex++)
            {
                // Dividing by midLen - 1 makes the last ramp entry reach the end alpha exactly.
                // Example: start 0, end 1, ramp 64 to 191; index 100 gives 36/127 ≈ 0.283, stored
                // as alpha 72, and index 191 gives 255.
                var currentAlpha = startAlpha0_to_1 + alphaDelta * (currentIndex - startIndex) / (midLen - 1);
                Colors[currentIndex] = Color.FromArgb((int)(currentAlpha * 255), Colors[currentIndex]);
            }
            for (; currentIndex < len; currentIndex++)
            {
                Colors[currentIndex] = Color.FromArgb((int)(endAlpha0_to_1 * 255), Colors[currentIndex]);
            }

        }

        /// <summary>
        /// 256 colours running evenly through the given stops: Rainbow blue-cyan-green-yellow-red,
        /// BWR blue-white-red, Hot black-red-yellow-white.
        /// </summary>
        private void LoadGradient(StandardPalettes palette, params Color[] stops)
        {
            const int Samples = 256;
            Colors = new List<Color>();
            int segments = stops.Length - 1;
            for (int i = 0; i < Samples; i++)
            {
                // Spreads the 256 samples evenly over stops.Length - 1 segments, so at least two
                // stops are needed. Example: with five stops, i = 64 gives position ≈ 1.004, which
                // is segment 1 with t ≈ 0.004, just past the second stop.
                double position = (double)i / (Samples - 1) * segments;
                // The clamp puts the final sample, position = segments, at the end of the last
                // segment with t = 1, so it equals the last stop exactly instead of reading past
                // the array.
                int segment = Math.Min((int)position, segments - 1);
                double t = position - segment;
                Color a = stops[segment];
                Color b = stops[segment + 1];
                // Each channel is blended and rounded with Math.Round (ties to even); results stay
                // within 0 to 255 because t lies in 0 to 1. Entries are opaque. Name is not set
                // here; GetPalette sets it.
                Colors.Add(Color.FromArgb((int)Math.Round(a.R + (b.R - a.R) * t), (int)Math.Round(a.G + (b.G - a.G) * t), (int)Math.Round(a.B + (b.B - a.B) * t)));
            }
            CurrentPalette = palette;
            CalculateScale();
        }

        //standard palette sideways png, like one of the gradients at https://colorbrewer2.org
        public void LoadPalette(Bitmap bitmap)
        {
            // Reads one entry per pixel column along row 0, left to right, so a bitmap W pixels
            // wide gives W entries. The bitmap must be at least one pixel tall. An existing list
            // is cleared in place.
            if (Colors == null) Colors = new List<Color>();
            else Colors.Clear(); 
            for (int i = 0; i < bitmap.Width; i++)
            {
                Colors.Add(bitmap.GetPixel(i, 0));
            }
            CalculateScale();
        }
         
        /// <summary>
        /// The four resource loaders below set CurrentPalette but leave Name unchanged. Their
        /// static factories assign Name afterwards.
        /// </summary>
        public void LoadPaletteThermal1()
        {
            LoadPalette(Resources.PaletteThermal1);
            CurrentPalette = StandardPalettes.Thermal1;
        }

        public void LoadPaletteThermal2()
        {
            LoadPalette(Resources.PaletteThermal2);
            CurrentPalette = StandardPalettes.Thermal2;
        }

        public void LoadPaletteEclipseThermal()
        {
            LoadPalette(Resources.EclipseThermal);
            CurrentPalette = StandardPalettes.EclipseThermal;
        }

        public void LoadPalettePressure()
        {
            LoadPalette(Resources.PalettePressure);
            CurrentPalette = StandardPalettes.Pressure;
        }

        /// <summary>
        /// The static factories below each return a new instance loaded from a resource, with Name
        /// set to match.
        /// </summary>
        public static ESPalette StandardPalettePressure()
        {
            ESPalette palette = new ESPalette();
            palette.LoadPalettePressure();
            palette._Name = "Pressure"; 
            return palette;
        }

        public static ESPalette StandardPaletteThermal1()
        {
            ESPalette palette = new ESPalette();
            palette.LoadPaletteThermal1();
            palette._Name = "Thermal1";
            return palette;
        }

        public static ESPalette StandardPaletteThermal2()
        {
            ESPalette palette = new ESPalette();
            palette.LoadPaletteThermal2();
            palette._Name = "Thermal2";
            return palette;
        }

        public static ESPalette StandardPaletteEclipseThermal()
        {
            ESPalette palette = new ESPalette();
            palette.LoadPaletteEclipseThermal();
            palette._Name = "EclipseThermal";
            return palette;
        }

        /// <summary>
        /// Refreshes the cached last index and scale that ValueColor uses. It does nothing while
        /// Colors is null, which leaves the defaults of 0 and 1 in place.
        /// </summary>
        private void CalculateScale()
        {
            if (Colors == null) return;
            _intLastIndex = Colors.Count - 1;
            // Example: 256 entries and bounds 0 to 100 give 255/100 = 2.55. When Min equals Max,
            // this float division does not throw; it gives infinity, or NaN when the list has a
            // single entry.
            _fltColorScale = (float)_intLastIndex / (_fltMaxValue - _fltMinValue);
        }

        /// <summary>
        /// Reloads this instance in place. For the gradient palettes, Name stays as it was; for the
        /// resource palettes, Name is also unchanged unless a static factory set it.
        /// </summary>
        public void LoadPalette(StandardPalettes palette)
        {
            switch (palette)
            {
                case StandardPalettes.Standard:
                    LoadStandard();
                    break;
                case StandardPalettes.Pressure:
                    LoadPalettePressure();
                    break;
                case StandardPalettes.Thermal1:
                    LoadPaletteThermal1();
                    break;
                case StandardPalettes.Thermal2:
                    LoadPaletteThermal2();
                    break;
                case StandardPalettes.EclipseThermal:
                    LoadPaletteEclipseThermal();
                    break;
                case StandardPalettes.Rainbow:
                    LoadGradient(StandardPalettes.Rainbow, Color.FromArgb(0, 0, 255), Color.FromArgb(0, 255, 255), Color.FromArgb(0, 255, 0), Color.FromArgb(255, 255, 0), Color.FromArgb(255, 0, 0));
                    break;
                case StandardPalettes.BWR:
                    LoadGradient(StandardPalettes.BWR, Color.FromArgb(0, 0, 255), Color.FromArgb(255, 255, 255), Color.FromArgb(255, 0, 0));
                    break;
                case StandardPalettes.Hot:
                    LoadGradient(StandardPalettes.Hot, Color.FromArgb(0, 0, 0), Color.FromArgb(255, 0, 0), Color.FromArgb(255, 255, 0), Color.FromArgb(255, 255, 255));
                    break;
                // An enum value outside the named cases leaves the current list untouched.
                default:
                    break;
            }
        }
        /// <summary>
        /// Returns a new, named instance for each listed palette. Rainbow, BWR and Hot go through
        /// the constructor and then take their name from the enum text.
        /// </summary>
        public static ESPalette GetPalette(StandardPalettes palette) {
            switch (palette)
            {
                case StandardPalettes.Standard:
                    return StandardPalette();
                case StandardPalettes.Pressure:
                    return StandardPalettePressure();
                case StandardPalettes.Thermal1:
                    return StandardPaletteThermal1();
                case StandardPalettes.Thermal2:
                    return StandardPaletteThermal2();
                case StandardPalettes.EclipseThermal:
                    return StandardPaletteEclipseThermal();
                case StandardPalettes.Rainbow:
                case StandardPalettes.BWR:
                case StandardPalettes.Hot:
                    ESPalette gradient = new ESPalette(palette);
                    gradient._Name = palette.ToString();
                    return gradient;
            }
            // Reached only for an enum value outside the listed cases, such as one cast from an
            // unlisted integer.
            return null;
        }
    }
    /// <summary>
    /// Process-wide default palette, used through ValueColor wherever no specific palette is
    /// passed.
    /// </summary>
    public static class ESPaletteService {
        private static ESPalette _palette;
        public static ESPalette Palette {
            get {
                // Built lazily as the Standard palette on first read. Assigning null makes the
                // next read build a fresh Standard palette. The same instance is returned every
                // time, so changes to its bounds or Colors affect every caller.
                return (_palette == null) ? _palette = ESPalette.StandardPalette() : _palette;
            } set {
                _palette = value;
            }
        }
    
        /// <summary>
        /// Uses the shared palette's own bounds, which are 0 to 100 unless a caller has changed
        /// them.
        /// </summary>
        public static System.Drawing.Color ValueColor(float Value) {
            return Palette.ValueColor(Value);
        }
    }
}

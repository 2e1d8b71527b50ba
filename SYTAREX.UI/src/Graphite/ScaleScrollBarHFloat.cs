/*
 * Presents the horizontal scale bar's range and window as float properties. Each setter rounds to
 * the nearest whole number before handing it to the base property, and each getter returns the
 * base value as a float, so setting Start to 12.7 passes 13 to the base.
 */
namespace SYTAREX.UI.Graphite
{
    /// <summary>
    /// ScaleScrollBarH set and read in float: values are rounded to the bar's whole units.
    /// </summary>
    public class ScaleScrollBarHFloat : ScaleScrollBarH
    {
        public new float Min
        {
            get { return base.Min; }
            // Math.Round rounds halves to even, so 2.5 becomes 2 and 3.5 becomes 4.
            set { base.Min = (int)System.Math.Round(value); }
        }

        public new float Max
        {
            get { return base.Max; }
            set { base.Max = (int)System.Math.Round(value); }
        }

        public new float Start
        {
            get { return base.Start; }
            set { base.Start = (int)System.Math.Round(value); }
        }

        public new float End
        {
            get { return base.End; }
            set { base.End = (int)System.Math.Round(value); }
        }

        public new float Length
        {
            get { return base.Length; }
            set { base.Length = (int)System.Math.Round(value); }
        }
    }
}

namespace MiraRa
{
    /// <summary>
    /// A legend: a framed block of text on the drawing.
    /// </summary>
    public class esgLegend : esgTextBox
    {
        public esgLegend()
        {
        }

        public override string GeometryTypeName => "Legend";

        public override System.Drawing.Bitmap GeometryGlyph => MiraRa.Properties.Resources.ToolDrawLegend;

        public override esgGraphic Clone()
        {
            esgLegend legend = new esgLegend();
            legend.Copy(this);
            return legend;
        }
    }
}

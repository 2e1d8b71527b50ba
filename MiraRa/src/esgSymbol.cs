namespace MiraRa
{
    /// <summary>
    /// A symbol character placed at a point, drawn like text.
    /// </summary>
    public class esgSymbol : esgText
    {
        public esgSymbol()
        {
        }

        public override string GeometryTypeName => "Symbol";

        public override System.Drawing.Bitmap GeometryGlyph => MiraRa.Properties.Resources.tbbToolDrawSymbol;

        public override esgGraphic Clone()
        {
            esgSymbol symbol = new esgSymbol();
            symbol.Copy(this);
            return symbol;
        }
    }
}

using System.Text;

namespace MiraRa
{
    /// <summary>
    /// A graphic that writes itself as DXF entities.
    /// </summary>
    public interface IDXF
    {
        void DxfExport(StringBuilder Buffer);
    }
}

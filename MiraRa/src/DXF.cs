using System.Collections.Generic;
using System.IO;
using System.Text;

namespace MiraRa
{
    /// <summary>
    /// Writes graphics to an AutoCAD DXF file (ENTITIES section only). Graphics that write
    /// themselves (IDXF) do so; with SimpleExport every graphic is written as its straight lines.
    /// SwapXY exchanges the X and Y of every point written.
    /// </summary>
    public static class DXF
    {
        public static bool SimpleExport = false;
        public static bool SwapXY = false;
        private static int _handle = 0;

        /// <summary>
        /// Group code 5 with the next entity handle (hexadecimal).
        /// </summary>
        public static string DatabaseHandle()
        {
            _handle++;
            return "5\r\n" + _handle.ToString("X");
        }

        /// <summary>
        /// Group codes 10/20/30 plus Index (so 0 gives the first point, 1 the second) with the
        /// point's coordinates; a point without Z is written at Z 0.
        /// </summary>
        public static string ExportPoint(int Index, esgPoint Point)
        {
            double x = SwapXY ? Point.Y : Point.X;
            double y = SwapXY ? Point.X : Point.Y;
            double z = double.IsNaN(Point.Z) ? 0 : Point.Z;
            return string.Format("{0}\r\n{1}\r\n{2}\r\n{3}\r\n{4}\r\n{5}",
                10 + Index, x.ToString(esgMath.NeutralNumberFormat),
                20 + Index, y.ToString(esgMath.NeutralNumberFormat),
                30 + Index, z.ToString(esgMath.NeutralNumberFormat));
        }

        public static void ExportDXF(string FileName, List<esgLayer> Layers)
        {
            _handle = 0;
            StringBuilder buffer = new StringBuilder();
            buffer.AppendLine("0");
            buffer.AppendLine("SECTION");
            buffer.AppendLine("2");
            buffer.AppendLine("ENTITIES");
            foreach (esgLayer layer in Layers)
            {
                foreach (esgGraphic graphic in layer)
                {
                    if (SimpleExport)
                    {
                        esgLine[] lines = graphic.Lines();
                        if (lines == null) continue;
                        foreach (esgLine line in lines)
                        {
                            line.DxfExport(buffer);
                        }
                    }
                    else if (graphic is IDXF)
                    {
                        ((IDXF)graphic).DxfExport(buffer);
                    }
                }
            }
            buffer.AppendLine("0");
            buffer.AppendLine("ENDSEC");
            buffer.AppendLine("0");
            buffer.AppendLine("EOF");
            File.WriteAllText(FileName, buffer.ToString());
        }
    }
}

using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace MiraRa.Utilities
{
    /// <summary>
    /// Reads an AutoCAD exchange file (group code and value on alternate lines, as MiraRa.DXF
    /// writes them) into a layer: the LINE, ARC and CIRCLE entities of the ENTITIES section.
    /// </summary>
    public class KXL
    {
        public void Import(esgLayer Layer, string FileName)
        {
            string[] lines = File.ReadAllLines(FileName);
            string entity = null, section = null;
            var values = new Dictionary<int, double>();
            for (int i = 0; i + 1 < lines.Length; i += 2)
            {
                int code = int.Parse(lines[i].Trim(), CultureInfo.InvariantCulture);
                string value = lines[i + 1].Trim();
                if (code == 0)
                {
                    if (section == "ENTITIES")
                        AddEntity(Layer, entity, values);
                    entity = value;
                    values.Clear();
                }
                else if (code == 2 && entity == "SECTION")
                    section = value;
                else if (code >= 10 && code < 60)
                    values[code] = double.Parse(value, CultureInfo.InvariantCulture);
            }
        }

        private static void AddEntity(esgLayer Layer, string Entity, Dictionary<int, double> Values)
        {
            double Value(int code) => Values.TryGetValue(code, out double v) ? v : 0;
            var point = new esgPoint(Value(10), Value(20));
            switch (Entity)
            {
                case "LINE":
                    Layer.Add(new esgLine(point, new esgPoint(Value(11), Value(21))));
                    break;
                case "CIRCLE":
                    Layer.Add(new esgCircle(point, Value(40)));
                    break;
                case "ARC":
                    // DXF arcs run counterclockwise from code 50 to code 51, which is the order
                    // this constructor takes (end angle first), as esgArc3pt.DxfExport writes it.
                    Layer.Add(new esgArc3pt(point, Value(40), Value(50), Value(51)));
                    break;
            }
        }
    }
}

/*
 * Groups composite polygons into one filled area. Draw turns each polygon into a view path, unions
 * the paths into a single region and fills it once with the fill brush, so overlapping polygons
 * are painted only once. Every constructor sets FitIgnore, and setting FillStyle invalidates the
 * graphic.
 */
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace MiraRa
{
    public class esgPolyVolume : esgGraphic, IGeometryFill
    {
        // Use composit polygon instead of point because composits
        // will contain arc segments, if needed
        public List<esgCompositPolygon> _Polygons = new List<esgCompositPolygon>();

        public esgPolyVolume()
        {
            FitIgnore = true;
        }
        public esgPolyVolume(ref esgCompositPolygon[] Polygons)
        {
            FitIgnore = true;
            _Polygons.AddRange(Polygons);
        }
        public esgPolyVolume(params esgCompositPolygon[] Polygons)
        {
            FitIgnore = true;
            _Polygons.AddRange(Polygons);
        }
        public override Brush FillStyle { get => _fillStyle; set { _fillStyle = value; Invalidate(); } }

        public override string GeometryTypeName
        {
            get
            {
                return "esgPolyVolume";
            }
        }

        public List<esgCompositPolygon> Polygons { get => _Polygons; }

        public override esgGraphic Clone()
        {
            esgPolyVolume f = new esgPolyVolume();
            f.Copy(this);
            return f;
        }
        protected internal void Copy(esgPolyVolume src)
        {
            base.Copy(src);
            // Appends clones of the source polygons to the existing list instead of replacing it,
            // so it is meant for a fresh instance, as Clone creates.
            _Polygons.AddRange(src.Polygons.Select(pl => pl.Clone() as esgCompositPolygon));
        }
        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            // We only need to draw if there are any entities
            if (_Polygons.Count == 0)
            {
                return;
            }
            
            // Starts as null so that the first path seeds the region and later paths are unioned
            // into it; the empty check above ensures it is set before FillRegion.
            Region polyUnionRegion = null;
            foreach(esgCompositPolygon poly in _Polygons)
            {
                var pth = poly.ConstructPath(Surface);
                if(polyUnionRegion == null)
                {
                    polyUnionRegion = new Region(pth);
                }
                else {
                    polyUnionRegion.Union(pth);
                }
            }
            dc.FillRegion(_fillStyle, polyUnionRegion);
        }
    }
}

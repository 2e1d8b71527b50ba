/*
 * Fills a drop-down gallery with eight weld bevel region choices. Each item gets a short key,
 * "$"-prefixed caption and description strings, an image, and a back color taken from the matching
 * region class's static Color. This keeps each swatch the same color as that kind of region.
 */
using System;
using SYTAREX.UI.Plastic.Gallery;
using ZennoRia.UTObjects.Weld.Regions;
using SYTAREX.UI.Services;

namespace ZennoRia.UTObjects.Weld
{
    internal class BevelRegionGallery : GalleryDropDown
    {
        public BevelRegionGallery()
            : base()
        {
            GalleryItem gallery;

            // Only this first item passes false as the fifth argument; every later item passes
            // true.
            gallery = AddItem("UF", "$1557 Upper Fill", "$1558 Upper Fill Description", Properties.Resources.WRupperfill, false, null, null);
            gallery.BackColor = WeldBevelRegionUpperFill.Color;

            gallery = AddItem("F", "$1537 Fill", "$1538 Fill Description", Properties.Resources.WRfill, true, null, null);
            gallery.BackColor = WeldBevelRegionFill.Color;

            // The J-type and V-type hot pass items share one description and one color and differ
            // only by key, caption and image; the root hot pass pair below follows the same
            // pattern.
            gallery = AddItem("HPJ", "$1542 Hot Pass - J-Type", "$1559 Hot Pass Description", Properties.Resources.WRhotpassj, true, null, null);
            gallery.BackColor = WeldBevelRegionHotPass.Color;

            gallery = AddItem("HPV", "$1543 Hot Pass - V-Type", "$1559 Hot Pass Description", Properties.Resources.WRhotpassv, true, null, null);
            gallery.BackColor = WeldBevelRegionHotPass.Color;

            gallery = AddItem("R", "$1554 Root", "$1560 Root Description", Properties.Resources.WRroot, true, null, null);
            gallery.BackColor = WeldBevelRegionRoot.Color;

            gallery = AddItem("RHPJ", "$2279 Root Hot Pass - J-Type", "$2281 Root Hot Pass Description", Properties.Resources.Wroothotpassj, true, null, null);
            gallery.BackColor = WeldBevelRegionRootHotPass.Color;

            gallery = AddItem("RHPV", "$2280 Root Hot Pass - V-Type", "$2281 Root Hot Pass Description", Properties.Resources.Wroothotpassv, true, null, null);
            gallery.BackColor = WeldBevelRegionRootHotPass.Color;

            gallery = AddItem("RF", "$1556 Root Fill", "$1561 Root Fill Description", Properties.Resources.WRrootfill, true, null, null);
            gallery.BackColor = WeldBevelRegionRootFill.Color;
        }
    }
}

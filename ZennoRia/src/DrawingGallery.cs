/*
 * Fills a drop-down gallery with preview thumbnails: two fixed entries for the document's subject
 * piece and calibration block, then one entry per user drawing. A single 200 by 100 render surface
 * is reused for every preview. Clicking an entry hands its key to the view to activate. The fixed
 * keys PIECE and BLOCK share one key space with drawing IDs.
 */
using System.Windows.Forms;
using SYTAREX.UI.Plastic.Gallery;
using SYTAREX.UI.Services;

namespace ZennoRia
{
    class DrawingGallery: GalleryDropDown
    {
        

        public void ConstructDrawingGallery(DrawingSet DrawingSet)
        {
            // Clearing first lets the gallery be rebuilt repeatedly without duplicating entries.
            this.Items.Clear();

            
            using (MiraRa.RenderSurface surface = new MiraRa.RenderSurface())
            {
                surface.Size = new System.Drawing.Size(200, 100);

                MiraRa.esgLayers layers;
                MiraRa.esgLayer layer;

                // Subject piece drawing

                layers = new MiraRa.esgLayers();
                // The piece and the block are each drawn into a fresh, unnamed layer in their own
                // layer set, so each preview shows only that object.
                layer = new MiraRa.esgLayer("");
                Controller.Document.SubjectPiece.RenderPrinterOutput(layer, true, true);
                layers.Add(layer);
                Items.Add(new GalleryItem("PIECE", StaticLocalization.GetLocalizedString("$2138 Subject"), StaticLocalization.GetLocalizedString("$2139 Switch to the BeamTool subject piece.  This is the piece that the inspection is to be performed on."), RenderPreview(surface, layers), true,null,null));
               
                // Cal Block drawing

                layers = new MiraRa.esgLayers();
                layer = new MiraRa.esgLayer("");
                Controller.Document.CalBlock.RenderPrinterOutput(layer, true, true);
                layers.Add(layer);

                Items.Add(new GalleryItem("BLOCK", StaticLocalization.GetLocalizedString("$2141 Calibration Block"), StaticLocalization.GetLocalizedString("$2142 Switch to the BeamTool calibration block."), RenderPreview(surface, layers), true, null, null));

                // User supplied drawings
                foreach (Drawing drawing in DrawingSet)
                {
                    Items.Add(new GalleryItem(drawing._ID, drawing._Name, drawing._Description, RenderPreview(surface, drawing.Layers), true, null, null));
                }

            }

        }

        private System.Drawing.Bitmap RenderPreview(MiraRa.RenderSurface renderSurface, MiraRa.esgLayers Layers)
        {
            // The bitmap takes the surface's size, 200 by 100 here. Zooming to the layer extents
            // fits the whole drawing, and BuildThumbnail then reduces the image to 150 by 75.
            System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(renderSurface.Width, renderSurface.Height);
            renderSurface.Layers = Layers;
            renderSurface.Zoom(renderSurface.LayerExtents, true, 1.0f);

            using (System.Drawing.Graphics gr = System.Drawing.Graphics.FromImage(bmp))
            {
                renderSurface.Render(gr, false, true, null);
            }

            return SYTAREX.UI.GraphicsExtenders.BuildThumbnail(bmp, 150, 75, true, 4);
        }


        protected override void OnItemClicked(object Sender, string Key)
        {
            // Key is PIECE, BLOCK or a drawing's ID, as assigned when the items were built.
            Controller.View.ActivateDrawing(Key);
        }
    }
}

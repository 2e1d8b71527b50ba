/*
 * Previews and prints a set of drawing pages: the subject piece, the calibration block, their
 * printable viewports and each drawing in the document's drawing set. On load, InitPreviews adds
 * one PrintPageOptions entry per page to panelDrawings and restores the saved view toggles.
 * UpdatePreviews then renders a thumbnail for every entry and gathers the checked ones into
 * _printPages, and RefreshPrintPreview hands printDocument to the preview control. BeginPrint
 * resets the page counter, and each PrintPage call draws the next entry of _printPages at quarter
 * page scale inside a caption-block frame. RenderDrawing briefly switches the document's
 * CurrentPiece to compose side and top views. Closing the form saves the toggles.
 */
using ZennoRia.Printing;
using ZennoRia.Properties;
using ZennoRia.Reporting;
using ZennoRia.UTObjects.Base;
using MiraRa;
using SYTAREX.UI;
using SYTAREX.UI.Plastic;
using SYTAREX.UI.Popups;
using SYTAREX.UI.Services;
using SYTAREX.Services;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Graphics = System.Drawing.Graphics;

namespace ZennoRia
{
    public partial class PrintDrawings : Form
    {
        //---------------------------------------------------------

        #region FIELDS

        private const int _SCALE = 4;
        /// <summary>
        /// Entries checked for printing, rebuilt by every UpdatePreviews call;
        /// PrintDocument_PrintPage reads them by _currentPage, so their order is the printed page
        /// order.
        /// </summary>
        private List<PrintPageOptions> _printPages = new List<PrintPageOptions>();
        /// <summary>
        /// Page count shown on the toolbar and used to end a print run; set by both UpdatePreviews
        /// and printDocument_BeginPrint from _printPages.Count.
        /// </summary>
        private int _totalPages = 0;
        /// <summary>
        /// Zero-based index into _printPages of the page the next PrintPage call draws; BeginPrint
        /// resets it for each preview or print run.
        /// </summary>
        private int _currentPage = 0;
        /// <summary>
        /// Caption-block template that is imported again for every printed page.
        /// </summary>
        private string _frameTemplate;
        /// <summary>
        /// Drawing info values written into the frame's fields; printing adds _TotalPages,
        /// _CurrentPage and _DrawingName to this same dictionary before each page.
        /// </summary>
        private Dictionary<string, string> _fields;
        private PrintDocument printDocument;
        /// <summary>
        /// Event args of the page now being drawn, kept so GetPrintableRectangle can read page
        /// settings and move the graphics origin; only meaningful during a PrintPage call.
        /// </summary>
        PrintPageEventArgs _printArgs;

        #endregion

        //---------------------------------------------------------

        #region CREATE PRINT SET

        public PrintDrawings()
        {
            // Must run first, because the localization call below walks the controls and the
            // tooltip it creates.
            InitializeComponent();

            // Get the template for the drawing frame with caption block
            _frameTemplate = CalBlock.ZonalCalBlock.GetDefaultFrameTemplatePath() + "PrintCaptionBlock.btrl";

            // Get the drawing info fields for the frame caption block
            _fields = Munger.GetObjectData(Controller.Document.DrawingInfo, true, true);

            // Initialize the preview document
            printDocument = new PrintDocument();
            // Both the on-screen preview and a real print go through these two handlers, so every
            // page is produced by the same code.
            printDocument.BeginPrint += printDocument_BeginPrint;
            printDocument.PrintPage += PrintDocument_PrintPage;
            // Margins are in hundredths of an inch; with OriginAtMargins the page graphics start
            // at the top-left margin corner, which GetPrintableRectangle later shifts back.
            printDocument.DefaultPageSettings.Landscape = true;
            printDocument.DefaultPageSettings.Margins.Top = 25;
            printDocument.DefaultPageSettings.Margins.Bottom = 25;
            printDocument.DefaultPageSettings.Margins.Left = 25;
            printDocument.DefaultPageSettings.Margins.Right = 25;
            printDocument.OriginAtMargins = true;

            // Localize the controls with appropriate resource strings.
            StaticLocalization.LocalizeControls(this, tooltip);
        }

        /// <summary>
        /// Gives each render surface the main view's dimension formatting handlers, so dimensions
        /// are formatted by the same code on paper as on screen.
        /// </summary>
        private RenderSurface GetNewRenderSurface()
        {
            RenderSurface renderSurface = new RenderSurface();
            renderSurface.GetFormatDimension += Controller.View.renderBox_FormatDimension;
            renderSurface.GetFormatPolyDimension += Controller.View.renderBox_FormatPolyDimension;

            return renderSurface;
        }

        #endregion

        //---------------------------------------------------------

        #region OVERRIDES

        protected override void OnLoad(EventArgs e)
        {
            // Order matters: entries must exist before UpdatePreviews can render thumbnails and
            // fill _printPages, and the page list must be built before the preview document is
            // attached.
            base.OnLoad(e);
            InitPreviews();
            UpdatePreviews();
            RefreshPrintPreview();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The keys pair with the LoadBool calls in InitPreviews; the "FrontView" keys hold the
            // ShowSideView value.
            base.OnFormClosing(e);

            // Save current settings for subject piece
            sytarexRegistry.AppSetting.SaveBool("PrintSubjectInclude", pageSubject.PrintPage, "");
            sytarexRegistry.AppSetting.SaveBool("PrintSubjectShowFrontView", pageSubject.ShowSideView, "");
            sytarexRegistry.AppSetting.SaveBool("PrintSubjectShowTopView", pageSubject.ShowTopView, "");
            sytarexRegistry.AppSetting.SaveBool("PrintSubjectShowProbes", pageSubject.ShowProbes, "");

            // Save current settings for calibration block
            sytarexRegistry.AppSetting.SaveBool("PrintCalBlockInclude", pageCalBlock.PrintPage, "");
            sytarexRegistry.AppSetting.SaveBool("PrintCalBlockShowFrontView", pageCalBlock.ShowSideView, "");
            sytarexRegistry.AppSetting.SaveBool("PrintCalBlockShowTopView", pageCalBlock.ShowTopView, "");
            sytarexRegistry.AppSetting.SaveBool("PrintCalBlockShowProbes", pageCalBlock.ShowProbes, "");
        }

        #endregion

        //---------------------------------------------------------

        #region PREVIEW

        private void RefreshPrintPreview()
        {
            // Assigning the document makes the preview control build its pages again, which reruns
            // BeginPrint and PrintPage for every entry.
            Preview.Document = printDocument;
            UpdateToolbarState();
        }

        #endregion

        //---------------------------------------------------------

        #region EVENTS

        private void printDocument_BeginPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            // Starting at zero lets the same document be previewed and printed repeatedly;
            // _TotalPages goes into the frame so each caption can read "page n of total".
            _currentPage = 0;
            _totalPages = _printPages.Count;
            _fields["_TotalPages"] = _totalPages.ToString();
        }
        private void PrintDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // With nothing checked no page is drawn and the run ends at once.
            if (_printPages == null || _printPages.Count == 0)
            {
                e.HasMorePages = false;
                return;
            }
            // The index stays in range because the run stops once _currentPage reaches
            // _totalPages, which BeginPrint set to _printPages.Count.
            PrintPageOptions options = _printPages[_currentPage];
            // Where PageScale is ignored (Mono), the page is drawn through a bitmap instead.
            if (MiraRa.Printing.QuarterScalePage.DrawnOnBitmap(sender, e, PrintDocument_PrintPage)) return;

            // Each drawing unit becomes a quarter of a page unit, so every size below is
            // multiplied by _SCALE; a 1050-wide printable area becomes 4200 units and draws back
            // as 4200 × 0.25 = 1050.
            e.Graphics.PageScale = 0.25f;
            // Stored before GetPrintableRectangle, which reads the page settings and graphics from
            // it.
            _printArgs = e;

            RectangleF rectAvailable = GetPrintableRectangle();

            // Create an image for the entire drawing page
            int drawingPageWidth = (int)rectAvailable.Width * _SCALE;
            int drawingPageHeight = (int)rectAvailable.Height * _SCALE;
            // The origin is scaled too because TranslateTransform works in world units, which
            // PageScale shrinks by four.
            int drawingPageOriginX = (int)rectAvailable.Left * _SCALE;
            int drawingPageOriginY = (int)rectAvailable.Top * _SCALE;

            // Create a render surface for the entire drawing page
            RenderSurface renderSurface = GetNewRenderSurface();
            // This surface carries only the frame and page outline; the drawing itself goes on a
            // separate surface below.
            renderSurface.ShowRulers = false;
            renderSurface.Width = drawingPageWidth;
            renderSurface.Height = drawingPageHeight;

            // Get the caption block (frame object)
            int frameWidthInInches = drawingPageWidth / _SCALE;
            // Dividing back by _SCALE gives the printable size in page units again, e.g. 4200 / 4
            // = 1050.
            int frameHeightInInches = drawingPageHeight / _SCALE;
            esgLayers framelayers = new esgLayers();
            // Imported fresh for each page so the field values set below apply to this page alone.
            framelayers.Import(_frameTemplate, true);
            string logo = ReportService.CopyCompanyLogo();
            framelayers.SetLogoField(logo);
            // Page numbers in the caption are one-based: index 0 prints as "1".
            _fields["_CurrentPage"] = (_currentPage + 1).ToString();
            _fields["_DrawingName"] = options.Caption;
            framelayers.SetFields(_fields);

            // Proper positioning of frame;
            // 4 scale factor causes right and top boundaries to adjust
            // to those of the imported frame
            framelayers.Scale(new esgPoint(0, 0), 4);
            // Extents must be recomputed after scaling, or the move below would use the unscaled
            // bounds.
            framelayers.RefreshExtents();
            // Shifts the frame so its left and bottom edges sit at the origin.
            framelayers.Move(-framelayers.Extents.Left, -framelayers.Extents.Bottom, renderSurface);
            // Refreshed again so the Right and Height read below describe the moved frame.
            framelayers.RefreshExtents();

            renderSurface.Layers.AddRange(framelayers);

            // Add a rectangle to fit the drawing with the frame;
            // this defines the real drawing page width and height
            int actualFrameHeight = (int)framelayers.Extents.Height;
            // When the frame reaches past the page width, the outline is widened to the frame's
            // right edge, its height grows by the same ratio and the frame height shrinks by the
            // inverse; a frame reaching 1400 on a 1050-wide page scales the height by 1400/1050
            // and the frame height by 1050/1400.
            int drawingWidth = frameWidthInInches;
            int drawingHeight = frameHeightInInches;
            if (frameWidthInInches < framelayers.Extents.Right)
            {
                drawingWidth = (int)(framelayers.Extents.Right);
                drawingHeight = (int)(drawingHeight * (framelayers.Extents.Right / frameWidthInInches));
                actualFrameHeight = (int)(actualFrameHeight * (frameWidthInInches / framelayers.Extents.Right));
            }
            // This outline sets the extents that ZoomFit fits to, so it decides how large the
            // frame appears on paper.
            renderSurface.CurrentLayer.Add(new esgRectangle(0, 0, drawingWidth, drawingHeight));

            // Create a render surface for the internal drawing area
            RenderSurface drawingSurface = GetNewRenderSurface();
            drawingSurface.ShowRulers = false;
            drawingSurface.Width = drawingPageWidth;
            // The frame height is scaled back up by four to drawing units; a 3200-high page with a
            // 225-high frame leaves 3200 − 900 = 2300 for the drawing.
            drawingSurface.Height = drawingPageHeight - (actualFrameHeight * 4);

            Bitmap renderImage;

            // Get the drawings from the current drawing options
            if (options == pageSubject)
            {
                // The two fixed entries render the whole piece using their own side, top and probe
                // toggles, then ZoomFit centres the result with a 40-unit pad.
                RenderDrawing(drawingSurface, Controller.Document.SubjectPiece, pageSubject);
                // Move the from left to account for margin
                e.Graphics.ResetTransform();
                e.Graphics.TranslateTransform(drawingPageOriginX, drawingPageOriginY);
                drawingSurface.Pad = 40;
                drawingSurface.ZoomFit(FitAlignment.Center, 0, true, true);
            }
            else if (options == pageCalBlock)
            {

                RenderDrawing(drawingSurface, Controller.Document.CalBlock, pageCalBlock);
                // Move the from left to account for margin
                e.Graphics.ResetTransform();
                e.Graphics.TranslateTransform(drawingPageOriginX, drawingPageOriginY);
                drawingSurface.Pad = 40;
                drawingSurface.ZoomFit(FitAlignment.Center, 0, true, true);
            }
            else if (options.Tag is Drawing)
            {
                // Drawing-set entries print the drawing's own layers as they are.
                Drawing drwg = (Drawing)options.Tag;
                drawingSurface.Layers.AddRange(drwg.Layers);

                // Move the from left to account for margin
                e.Graphics.ResetTransform();
                e.Graphics.TranslateTransform(drawingPageOriginX, drawingPageOriginY);
                drawingSurface.Pad = 40;
                drawingSurface.ZoomFit(FitAlignment.Center, 0, true, true);
            }
            // Get a single viewport
            else if (options.Tag is KeyValuePair<string, esgViewPort>)
            {
                // Viewport entries carry a key naming the piece and view; RenderDrawing zooms to
                // the viewport itself, so this branch does no ZoomFit and that zoom is kept.
                var itemInfo = (KeyValuePair<string, esgViewPort>)options.Tag;
                string key = itemInfo.Key;
                esgViewPort viewPort = itemInfo.Value;

                // A key outside these four cases renders nothing onto the surface.
                switch (key)
                {
                    case "PieceSide":
                    case "PieceTop":
                        RenderDrawing(drawingSurface, Controller.Document.SubjectPiece, options, viewPort);
                        break;
                    case "BlockSide":
                    case "BlockTop":
                        RenderDrawing(drawingSurface, Controller.Document.CalBlock, options, viewPort);
                        break;
                }
                // Move the from left to account for margin
                e.Graphics.ResetTransform();
                e.Graphics.TranslateTransform(drawingPageOriginX, drawingPageOriginY);
                drawingSurface.Pad = 40;
            }

            // The drawing is rendered off-screen at full drawing-unit size, then drawn 1:1 in
            // world units, which the quarter page scale maps back to the printable width.
            renderImage = new Bitmap(drawingSurface.Width, drawingSurface.Height);
            using (var g = Graphics.FromImage(renderImage))
            {
                drawingSurface.Render(g, false, true);
            }

            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            e.Graphics.DrawImage(renderImage,
                new Rectangle(0, 0, drawingSurface.Width, drawingSurface.Height),
                new Rectangle(0, 0, renderImage.Width, renderImage.Height),
                GraphicsUnit.Pixel);
            // A new bitmap is made for every page, so each one is freed right after it is drawn.
            renderImage.Dispose();

            // The frame surface is drawn after the bitmap, so the frame and outline lie over the
            // drawing.
            e.Graphics.ResetTransform();
            e.Graphics.TranslateTransform(drawingPageOriginX, drawingPageOriginY);
            renderSurface.CurrentLayer.RefreshExtents();
            renderSurface.ZoomFit(FitAlignment.Center, 0, false, true);
            renderSurface.Render(e.Graphics, false, false);

            _currentPage++;
            // With 3 pages, the third call raises _currentPage to 3, which equals _totalPages and
            // ends the run.
            e.HasMorePages = (_currentPage != _totalPages);
            if (!e.HasMorePages)
            {                
                // After the list shrinks, the preview may point past the last page; StartPage 4
                // with 3 pages is pulled back to 2.
                if (Preview.StartPage >= _totalPages && _totalPages > 0)
                {
                    Preview.StartPage = _totalPages - 1;
                }
                // Rendering through Controller.View ends by reactivating the main view's active
                // drawing.
                Controller.View.ActivateDrawing(Controller.View._ActiveDrawing);
                UpdateToolbarState();
            }
        }

        #endregion

        //---------------------------------------------------------

        #region TOOLBAR

        private void cmdPageLast_Click(object sender, EventArgs e)
        {
            // This button is only enabled while StartPage < _totalPages − 1, so it is never
            // pressed with zero pages.
            Preview.StartPage = _totalPages - 1;
        }
        private void cmdPageFirst_Click(object sender, EventArgs e)
        {
            Preview.StartPage = 0;
        }
        private void cmdPagePrevious_Click(object sender, EventArgs e)
        {
            // Keeps StartPage from going below zero.
            if (Preview.StartPage > 0)
            {
                Preview.StartPage--;
            }
        }
        private void cmdPageNext_Click(object sender, EventArgs e)
        {
            // No upper bound here; the button is disabled on the last page by UpdateToolbarState.
            Preview.StartPage++;
            UpdateToolbarState();
        }
        private void cmdPrint_Click(object sender, EventArgs e)
        {
            // Preview.Document is printDocument, so the dialog's printer choice applies to the
            // same document, and Print runs BeginPrint and PrintPage again on the printer.
            PrintDialog dialog = new PrintDialog();
            dialog.Document = Preview.Document;
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                Preview.Document.Print();
            }
        }
        private void cmdPageSetup_Click(object sender, EventArgs e)
        {
            // The dialog edits printDocument's default page settings; UpdatePreviews then rebuilds
            // the page list and reattaches the document, whatever the dialog result.
            PageSetupDialog dialog = new PageSetupDialog();
            dialog.Document = printDocument;
            dialog.ShowDialog(this);
            UpdatePreviews();
        }

        private void UpdateToolbarState()
        {
            if (_totalPages == 0)
            {
                txtPage.Text = "-";
            }
            else
            {
                // StartPage is zero-based, so StartPage 1 with 5 pages shows "2 of 5".
                txtPage.Text = string.Format("{0} of {1}", Preview.StartPage + 1, _totalPages);
            }
            // Chained assignments give each pair of buttons the same state: forward while a later
            // page exists, back while StartPage is above zero.
            cmdPageLast.Enabled =
                cmdPageNext.Enabled = Preview.StartPage < _totalPages - 1;
            cmdPageFirst.Enabled =
                cmdPagePrevious.Enabled = Preview.StartPage > 0;
        }

        #endregion

        //---------------------------------------------------------

        #region INITIALIZE PREVIEWS

        private void InitPreviews()
        {
            // Add a preview entries for the Piece (Side & Top Views)
            panelDrawings.Controls.Add(pageSubject);
            // BringToFront puts each new entry at index 0 of the panel's controls; with top
            // docking, entries added later appear below earlier ones.
            pageSubject.BringToFront();

            // Reads the values OnFormClosing saved under the same keys.
            pageSubject.PrintPage = sytarexRegistry.AppSetting.LoadBool("PrintSubjectInclude", true, "");
            pageSubject.ShowSideView = sytarexRegistry.AppSetting.LoadBool("PrintSubjectShowFrontView", true, "");
            pageSubject.ShowTopView = sytarexRegistry.AppSetting.LoadBool("PrintSubjectShowTopView", true, "");
            pageSubject.ShowProbes = sytarexRegistry.AppSetting.LoadBool("PrintSubjectShowProbes", true, "");

            // Each viewport is tagged with a key naming piece and view; PrintPage and
            // UpdatePreviews use that key to pick the piece.
            var subjectViewports = new List<KeyValuePair<string, esgViewPort>>();
            foreach (esgViewPort viewPort in Controller.Document.SubjectPiece.SideViewGeometryLayers.ViewportLayer)
                subjectViewports.Add(new KeyValuePair<string, esgViewPort>("PieceSide", viewPort));
            foreach (esgViewPort viewPort in Controller.Document.SubjectPiece.TopViewGeometryLayers.ViewportLayer)
                subjectViewports.Add(new KeyValuePair<string, esgViewPort>("PieceTop", viewPort));

            foreach (var viewPortInfo in subjectViewports)
            {
                var viewName = viewPortInfo.Key;
                esgViewPort viewData = viewPortInfo.Value;

                // Only viewports with PrintView set get a page entry.
                if (viewData.PrintView)
                {
          
                    PrintPageOptions viewOptions = new PrintPageOptions();
                    viewOptions.Tag = viewPortInfo;
                    viewOptions.Dock = DockStyle.Top;
                    // Viewports without text are captioned "Viewport".
                    viewOptions.Caption = string.IsNullOrEmpty(viewData.Text) ? "Viewport" : viewData.Text;
                    viewOptions.ShowPrintOptions = false;
                    panelDrawings.Controls.Add(viewOptions);
                    viewOptions.BringToFront();
                    // The key decides which single view RenderDrawing draws for this entry.
                    viewOptions.ShowSideView = viewName.Contains("Side");
                    viewOptions.ShowTopView = viewName.Contains("Top");
                    // Preselected for printing only when the subject piece's matching view toggle
                    // is on.
                    viewOptions.PrintPage = (viewOptions.ShowSideView && (pageSubject.ShowSideView)) || (viewOptions.ShowTopView && pageSubject.ShowTopView);
                }
            }

            panelDrawings.Controls.Add(pageCalBlock);
            pageCalBlock.BringToFront();
            pageCalBlock.PrintPage = sytarexRegistry.AppSetting.LoadBool("PrintCalBlockInclude", true, "");
            pageCalBlock.ShowSideView = sytarexRegistry.AppSetting.LoadBool("PrintCalBlockShowFrontView", true, "");
            pageCalBlock.ShowTopView = sytarexRegistry.AppSetting.LoadBool("PrintCalBlockShowTopView", true, "");
            pageCalBlock.ShowProbes = sytarexRegistry.AppSetting.LoadBool("PrintCalBlockShowProbes", true, "");

            var blockViewports = new List<KeyValuePair<string, esgViewPort>>();
            foreach (esgViewPort viewPort in Controller.Document.CalBlock.SideViewGeometryLayers.ViewportLayer)
                blockViewports.Add(new KeyValuePair<string, esgViewPort>("BlockSide", viewPort));
            foreach (esgViewPort viewPort in Controller.Document.CalBlock.TopViewGeometryLayers.ViewportLayer)
                blockViewports.Add(new KeyValuePair<string, esgViewPort>("BlockTop", viewPort));

            foreach (var viewPortInfo in blockViewports)
            {
                var viewName = viewPortInfo.Key;
                esgViewPort viewData = viewPortInfo.Value;

                if (viewData.PrintView)
                {
                    PrintPageOptions viewOptions = new PrintPageOptions();
                    viewOptions.Tag = viewPortInfo;
                    viewOptions.Dock = DockStyle.Top;
                    viewOptions.Caption = string.IsNullOrEmpty(viewData.Text) ? "Viewport" : viewData.Text;
                    viewOptions.ShowPrintOptions = false;
                    panelDrawings.Controls.Add(viewOptions);
                    viewOptions.BringToFront();
                    viewOptions.ShowSideView = viewName.Contains("Side");
                    viewOptions.ShowTopView = viewName.Contains("Top");
                    // Block viewports are preselected from the subject piece's view toggles
                    // combined with the stored calibration block include setting.
                    viewOptions.PrintPage = ((viewOptions.ShowSideView && (pageSubject.ShowSideView)) ||
                        (viewOptions.ShowTopView && pageSubject.ShowTopView)) &&
                        sytarexRegistry.AppSetting.LoadBool("PrintCalBlockInclude", true, "");
                }
            }

            // Add a preview entries for drawings
            foreach (Drawing drawing in Controller.Document.DrawingSet)
            {
                // One entry per drawing in the set, carrying the Drawing in Tag for rendering.
                PrintPageOptions options = new PrintPageOptions();
                options.Dock = DockStyle.Top;
                options.Caption = drawing.Name;
                options.DrawingID = drawing._ID;
                options.ShowPrintOptions = false;
                options.Tag = drawing;
                panelDrawings.Controls.Add(options);
                options.BringToFront();
            }

            // Add a faux line so that the panel will scroll
            Panel line = new Panel();
            // One pixel high and docked below every entry.
            line.BorderStyle = BorderStyle.FixedSingle;
            line.Dock = DockStyle.Top;
            line.Height = 1;
            panelDrawings.Controls.Add(line);
            line.BringToFront();
        }


        #endregion

        //---------------------------------------------------------

        #region RENDER PREVIEWS

        private Bitmap RenderSurfaceThumbnail(RenderSurface renderSurface, int width, int height, bool zoom = true)
        {
            // Renders the whole surface at its own size, then reduces it to width × height; zoom
            // false keeps the surface's current zoom, such as a viewport zoom.
            Bitmap image = new Bitmap(renderSurface.Width, renderSurface.Height);
            if (zoom) renderSurface.ZoomFit(FitAlignment.Center, 0, true, true);
            using (var g = Graphics.FromImage(image))
            {
                renderSurface.Render(g, false, true);
            }
            return image.BuildThumbnail(width, height, false, 4);
        }

        private void UpdatePreviews()
        {
            // Cleared first so repeated calls never duplicate pages.
            _printPages.Clear();
            foreach (var control in panelDrawings.Controls)
            {
                if (control is PrintPageOptions)
                {
                    PrintPageOptions options = (PrintPageOptions)control;
                    using (var renderSurface = GetNewRenderSurface())
                    {
                        // Every surface starts at the subject thumbnail's size; drawing entries
                        // replace it with their own below.
                        renderSurface.Size = pageSubject.preview.Size;

                        // Get the drawings from the current drawing options
                        if (options == pageSubject)
                        {
                            RenderDrawing(renderSurface, Controller.Document.SubjectPiece, pageSubject);
                            pageSubject.preview.Image = RenderSurfaceThumbnail(renderSurface,
                                pageSubject.preview.Width, pageSubject.preview.Height, true);
                        }
                        else if (options == pageCalBlock)
                        {
                            RenderDrawing(renderSurface, Controller.Document.CalBlock, pageCalBlock);
                            pageCalBlock.preview.Image = RenderSurfaceThumbnail(renderSurface,
                                pageSubject.preview.Width, pageSubject.preview.Height, true);
                        }
                        else if (options.Tag is Drawing)
                        {
                            Drawing drwg = (Drawing)options.Tag;
                            renderSurface.Size = options.preview.Size;
                            // Drawing entries show the drawing's layers directly rather than a
                            // rendered piece view.
                            renderSurface.Layers = drwg.Layers;
                            renderSurface.ZoomFit(FitAlignment.Center, 0, true, true);

                            options.preview.Image = RenderSurfaceThumbnail(renderSurface,
                                options.preview.Width, options.preview.Height, true);
                        }
                        // Get a single viewport rendering
                        else if (options.Tag is KeyValuePair<string, esgViewPort>)
                        {
                            var itemInfo = (KeyValuePair<string, esgViewPort>)options.Tag;
                            string key = itemInfo.Key;
                            esgViewPort viewPort = itemInfo.Value;

                            switch (key)
                            {
                                case "PieceSide":
                                case "PieceTop":
                                    RenderDrawing(renderSurface, Controller.Document.SubjectPiece, options, viewPort);
                                    break;
                                case "BlockSide":
                                case "BlockTop":
                                    RenderDrawing(renderSurface, Controller.Document.CalBlock, options, viewPort);
                                    break;
                            }
                            // use aspect ration of entire surface not only viewport
                            options.preview.Image = RenderSurfaceThumbnail(renderSurface,
                                options.preview.Width, options.preview.Height, false);
                        }
                    }
                    // Only checked entries are printed; inserting at 0 reverses the panel's
                    // control order, which BringToFront had already reversed, so pages follow the
                    // order InitPreviews added them.
                    if (options.PrintPage)
                        _printPages.Insert(0, options);
                }
            }
            // Set here as well so the toolbar shows the count before the preview run sets it.
            _totalPages = _printPages.Count;
            Controller.View.ActivateDrawing(Controller.View._ActiveDrawing);
            RefreshPrintPreview();
        }

        /// <summary>
        /// Composes side and top views of a piece onto renderSurface: CurrentPiece points at the
        /// requested piece while the views render and is restored afterwards.
        /// </summary>
        private void RenderDrawing(RenderSurface renderSurface, PieceBase piece, PrintPageOptions options, esgViewPort view = null)
        {
            // Create a preview image from the drawing of the piece for the current beam inspection
            // Use a separate geometry set so that we don't screw up the overall drawing
            PieceBase currentPiece = Controller.Document.CurrentPiece;
            Controller.Document.CurrentPiece = piece;
            esgLayer behindLayer = new esgLayer("");
            esgLayer aboveLayer = new esgLayer("");
            if (options.ShowSideView)
            {
                Controller.View.RenderSideView(renderSurface, options.ShowProbes);
                // Gathers what RenderSideView left in the system layer, together with the piece's
                // side geometry, before RenderTopView renders onto the same surface.
                behindLayer.MoveGeometries(renderSurface.Layers.SystemLayer);
                behindLayer.Append(piece.SideViewGeometryLayers);
            }
            if (options.ShowTopView)
            {
                Controller.View.RenderTopView(renderSurface, options.ShowProbes, false);
                aboveLayer.MoveGeometries(renderSurface.Layers.SystemLayer);
                aboveLayer.Append(piece.TopViewGeometryLayers);
                if (options.ShowSideView)
                {
                    behindLayer.RefreshExtents();
                    // With both views shown, the top view is shifted by the side view's height so
                    // the two stack without overlapping.
                    aboveLayer.Move(0, behindLayer.Extents.Height);
                }
            }

            // Restore piece
            Controller.Document.CurrentPiece = currentPiece;

            // Replacing the layer set leaves only the two composed layers on the surface.
            renderSurface.Layers = new esgLayers();
            aboveLayer.ClearSelection();
            behindLayer.ClearSelection();
            renderSurface.Layers.Add(aboveLayer);
            renderSurface.Layers.Add(behindLayer);

            // Zoom to view
            if (view != null)
                renderSurface.Zoom(view);
        }

        #endregion

        //---------------------------------------------------------

        #region ABSTRACT DEFINITIONS


        /// <summary>
        /// Update the print preview when the page options has changed
        /// </summary>
        /// <param name="printPageOptions"></param>
        public void PageOptionsChanged(PrintPageOptions printPageOptions)
        {
            // Rebuilds every thumbnail and the whole page list, not only the entry that changed.
            UpdatePreviews();
        }

        #endregion

        //---------------------------------------------------------

        #region HELPERS

        public bool IsPreview
        {
            // True while a preview controller drives the document, false while printing or when
            // there is no document.
            get
            {
                if (printDocument != null)
                    return printDocument.PrintController.IsPreview;
                else
                    return false;
            }
        }

        /// <summary>
        /// Width and height of the paper area are swapped for landscape, so an 800 × 1050 printable
        /// area becomes 1050 × 800.
        /// </summary>
        private RectangleF GetPrintableRectangle()
        {
            var rectPaper = MiraRa.Printing.QuarterScalePage.PrintableArea(_printArgs.PageSettings);
            var rectPage = new RectangleF(
                _printArgs.PageSettings.Landscape ? rectPaper.Y : rectPaper.X,
                _printArgs.PageSettings.Landscape ? rectPaper.X : rectPaper.Y,
                _printArgs.PageSettings.Landscape ? rectPaper.Height : rectPaper.Width,
                _printArgs.PageSettings.Landscape ? rectPaper.Width : rectPaper.Height);
            // In preview the origin moves from the margin corner to the printable area's corner;
            // when printing it moves back by the margin, undoing OriginAtMargins.
            if (IsPreview)
                _printArgs.Graphics.TranslateTransform(rectPage.X - _printArgs.MarginBounds.X,
                    rectPage.Y - _printArgs.MarginBounds.Y);
            else
                _printArgs.Graphics.TranslateTransform(-_printArgs.MarginBounds.X, -_printArgs.MarginBounds.Y);

            // Shrinking by one keeps the right and bottom edges inside the area.
            Rectangle rect = Rectangle.Truncate(rectPage);
            rect.Width--;
            rect.Height--;

            // Margins are clipped to the printable area; landscape letter with 25 margins gives
            // (25, 25, 1050, 800), which becomes 1049 × 799 after the shrink below.
            RectangleF rectf = _printArgs.MarginBounds;
            rectf.Intersect(rectPage);
            Rectangle rectMargin = Rectangle.Truncate(rectf);
            rectMargin.Width--;
            rectMargin.Height--;
            if (!IsPreview)
                rectMargin.Offset(-rect.Left, -rect.Top);
            return rectMargin;
        }

        /// <summary>
        /// Keeps the page label and buttons in step with every change of page, including those made
        /// by the navigation buttons.
        /// </summary>
        private void Preview_StartPageChanged(object sender, EventArgs e)
        {
            UpdateToolbarState();
        }


        private void cmdClose_Click(object sender, EventArgs e)
        {
            // Closing raises OnFormClosing, which saves the page toggles.
            Close();
        }

        #endregion

    }
}

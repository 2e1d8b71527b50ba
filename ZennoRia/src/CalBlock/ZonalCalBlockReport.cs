/*
 * Prints a multi-page calibration block report through PrintDocument events. BeginPrint resets the
 * progress state, and each PrintPage call draws the report frame plus one section, then asks for
 * another page while any section is unfinished. The sections come in a fixed order: a profile and
 * zones page, a page of side-view panels, the top view, one or more pages of target cards, and a
 * closing target table. Each section is built on its own RenderSurface, often from smaller
 * surfaces captured as images and stretched into boxes. The page is drawn at a quarter page scale,
 * so all drawing coordinates are four times the page units.
 */
using ZennoRia.UTObjects;
using ZennoRia.UTObjects.Weld;
using ZennoRia.Reporting;
using MiraRa;
using MathUtils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ZennoRia.CalBlock
{
    /// <summary>
    /// Holds the print state for one report: the block it draws from, the card grid derived on
    /// every page, one completion flag per section and a target counter. The flags and the counter
    /// persist between PrintPage calls, and that is how a later call knows which section to draw
    /// next. Call BeginPrint before the first page so this state starts clean.
    /// </summary>
    internal class ZonalCalBlockReport
    {
        #region Private Fields

        /// <summary>
        /// Source of every drawn value: targets, display options, the details used to fill the
        /// frame fields, the templates and the disclaimer text. It is assigned once by the
        /// constructor.
        /// </summary>
        private ZonalCalBlock _zonalCalBlock;
        /// <summary>
        /// Multiplier between page units and drawing units. It pairs with the PageScale of 0.25 set
        /// in PrintDocument_PrintPage, so a printable width of 800 page units becomes 3200 drawing
        /// units.
        /// </summary>
        private const int _SCALE = 4;
        /// <summary>
        /// Card grid size. These starting values are replaced on every page by the fit computed
        /// from the printable area, and AddTargets divides by both of them.
        /// </summary>
        private int _numTargetsPerRow = 4;
        private int _numTargetsPerColumn = 2;
        /// <summary>
        /// Smallest card size in page units, used to decide how many cards fit across and down. For
        /// example, a printable width of 820 fits 820 / 300 = 2 cards per row under integer
        /// division.
        /// </summary>
        private const int minTargetWidth = 300;
        private const int minTargetHeight = 400;
        /// <summary>
        /// Page count written into the frame details. It is recomputed on every page as the number
        /// of card pages plus four.
        /// </summary>
        private int _totalPages = 0;
        /// <summary>
        /// One-based number of the page being drawn. It is incremented before the frame fields are
        /// filled, so the first page shows 1.
        /// </summary>
        private int _currentPage = 0;
        /// <summary>
        /// Completion flags for the five sections, set in turn by AddPage1, AddPage2, AddTopView,
        /// AddTargets and AddTable. The first flag that is still false picks the section for the
        /// next page, and printing stops once all five are true.
        /// </summary>
        private bool _page1Printed = false;
        private bool _page2Printed = false;
        private bool _topPrinted = false;
        private bool _targetsPrinted = false;
        private bool _tablePrinted = false;
        /// <summary>
        /// Index of the next symmetric target to draw. It survives between pages, so each card page
        /// continues where the previous one stopped.
        /// </summary>
        private int _numTargetsPrinted;
        /// <summary>
        /// Cached from the latest PrintPage call. IsPreview and GetPrintableRectangle both read
        /// these fields, so they must be assigned before the printable area is computed.
        /// </summary>
        private PrintDocument _document;
        private PrintPageEventArgs _printArgs;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Stores the block only; nothing is printed until the two handlers below are attached to a
        /// PrintDocument and it raises its events.
        /// </summary>
        public ZonalCalBlockReport(ZonalCalBlock zonalCalBlock)
        {
            _zonalCalBlock = zonalCalBlock;
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Reports whether the cached document prints through a preview controller. Before the
        /// first page has cached a document it returns false, and GetPrintableRectangle then takes
        /// the printer branch.
        /// </summary>
        public bool IsPreview
        {
            get
            {
                if (_document != null)
                    return _document.PrintController.IsPreview;
                else
                    return false;
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// BeginPrint handler. It clears every section flag, the page number and the card counter,
        /// so a second run of the same document (for instance printing after a preview) starts
        /// again at the first section instead of finding all flags already set.
        /// </summary>
        public void printDocument_BeginPrint(object sender, PrintEventArgs e)
        {
            _page1Printed = false;
            _page2Printed = false;
            _topPrinted = false;
            _targetsPrinted = false;
            _tablePrinted = false;
            _currentPage = 0;

            // Restarting the counter at zero makes the first card page begin with the first
            // symmetric target.
            _numTargetsPrinted = 0;
        }

        /// <summary>
        /// PrintPage handler. It computes the page geometry, draws the frame, then draws the first
        /// unfinished section on a separate content surface and sets HasMorePages from the flags.
        /// The printing system keeps calling it until every section has marked itself done.
        /// </summary>
        public void PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Where PageScale is ignored (Mono), the page is drawn through a bitmap instead.
            if (MiraRa.Printing.QuarterScalePage.DrawnOnBitmap(sender, e, PrintDocument_PrintPage)) return;
            // With a page scale of 0.25, one drawing unit is a quarter of a page unit. That is why
            // every page size below is multiplied by _SCALE.
            e.Graphics.PageScale = 0.25f;

            // The sender and arguments are cached before GetPrintableRectangle runs, because that
            // method and IsPreview read them.
            _document = (PrintDocument)sender;
            _printArgs = e;

            RectangleF printable = GetPrintableRectangle();

            // The cast binds before the multiplication, so the size is truncated first: a width of
            // 827.6 becomes 827 and then 3308 drawing units.
            int pageWidth = (int)printable.Width * _SCALE;
            int pageHeight = (int)printable.Height * _SCALE;

            // Corner of the printable area, scaled the same way. It is used below to move the
            // drawing origin to that corner for both layers.
            int xOffset = (int)printable.Left * _SCALE;
            int yOffset = (int)printable.Top * _SCALE;

            // This surface is used only to measure the frame height; it is never rendered to the
            // page.
            RenderSurface renderer = new RenderSurface();

            // AddFrame receives page units for its border. The measured height decides how much of
            // the page remains for the section content.
            double frameHeightMM = AddFrame(renderer, pageWidth / _SCALE, pageHeight / _SCALE);

            // Frame height is truncated to an integer before scaling. For example, a page height
            // of 4200 and a frame height of 150.6 leave 4200 - 150 × 4 = 3600 drawing units for
            // content.
            int remainingPageHeight = pageHeight - (int)frameHeightMM * _SCALE;

            // Math.Max keeps both counts at one or more, so the divisions in AddTargets never
            // divide by zero, even on a narrow or short page. For example, 3600 / 4 = 900 units of
            // content height gives 900 / 400 = 2 rows of cards.
            _numTargetsPerRow = Math.Max(1, (pageWidth / _SCALE) / minTargetWidth);
            _numTargetsPerColumn = Math.Max(1, (remainingPageHeight / _SCALE) / minTargetHeight);

            // The target list is materialised here only to count it; AddTargets reads its own
            // array from the same property.
            var symmetricTargets = _zonalCalBlock.SymmetricTargets.ToArray();

            int targetsPerPage = _numTargetsPerRow * _numTargetsPerColumn;

            // The floating-point division keeps a partial last page visible to Math.Ceiling. With
            // 2 × 2 cards per page and 9 targets, 9 / 4.0 = 2.25 rounds up to 3 card pages.
            double tableRows = symmetricTargets.Count() / (double)targetsPerPage;

            int tablePages = (int)Math.Ceiling(tableRows);

            // Four fixed pages join the card pages: the two side-view pages, the top view and the
            // final table. With three card pages the total is 7.
            _totalPages = tablePages + 4;

            // The page number and total go into the details before the frame layer below is built,
            // so SetFields inside AddFrame prints the current values. The measuring call above ran
            // before this update, which does not matter because only its height is used.
            _currentPage++;
            _zonalCalBlock.Details["_TotalPages"] = _totalPages.ToString();
            _zonalCalBlock.Details["_CurrentPage"] = _currentPage.ToString();

            // frame layer
            RenderSurface frameLayerRenderer = new RenderSurface();
            // The frame layer spans the whole page in drawing units and hides rulers so only the
            // template and border print.
            frameLayerRenderer.ShowRulers = false;
            frameLayerRenderer.Width = pageWidth;
            frameLayerRenderer.Height = pageHeight;
            AddFrame(frameLayerRenderer, pageWidth / _SCALE, pageHeight / _SCALE);

            // The transform is reset so the frame is placed only by the printable corner and not
            // by any translation applied earlier in this call.
            e.Graphics.ResetTransform();

            e.Graphics.TranslateTransform(xOffset, yOffset);
            // Extents are refreshed before the fit so the zoom uses the frame's current bounds,
            // including the full-page border rectangle.
            frameLayerRenderer.CurrentLayer.RefreshExtents();
            frameLayerRenderer.ZoomFit(FitAlignment.None, 0, false, true);
            frameLayerRenderer.Render(e.Graphics);

            // content layer
            RenderSurface renderer2 = new RenderSurface();
            // The content surface is shorter than the page by the frame height, the same height
            // used for the card grid above.
            renderer2.ShowRulers = false;
            renderer2.Width = pageWidth;
            renderer2.Height = pageHeight - (int)frameHeightMM * _SCALE;

            // One section per page: the first section whose flag is still false is drawn, and that
            // method sets its own flag once it has finished. AddTargets may leave its flag false
            // so the same branch is taken again on the next page.
            if (!_page1Printed)
            {
                AddPage1(renderer2);
            }
            else if (!_page2Printed)
            {
                AddPage2(renderer2);
            }
            else if (!_topPrinted)
            {
                AddTopView(renderer2);
            }
            else if (!_targetsPrinted)
            {
                AddTargets(renderer2);
            }
            else if (!_tablePrinted)
            {
                AddTable(renderer2);
            }

            // The transform is applied again so the content starts at the same corner of the
            // printable area as the frame.
            e.Graphics.ResetTransform();
            e.Graphics.TranslateTransform(xOffset, yOffset);

            // Pad keeps a margin between the content and the edges of its surface when it is
            // fitted.
            renderer2.Pad = 40;
            // Each section draws in its own units; this fit scales whatever was added to the
            // surface to the content area, which is how a card grid in page units and a table in
            // 5-unit rows both reach page size.
            renderer2.ZoomFit(FitAlignment.None, 0, true, true);
            // Not cleared: the frame is already on the page.
            renderer2.Render(e.Graphics, renderer2.DrawBorder, false);

            // More pages are requested while any flag is false. Because the card flag stays false
            // until the last target is drawn, the card section can take several pages in a row.
            e.HasMorePages = (!_page1Printed || !_page2Printed || !_topPrinted || !_targetsPrinted || !_tablePrinted);
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Builds the frame from the block's template on the given surface and returns the frame's
        /// height after scaling. When the template fails to import, nothing is added and 0 is
        /// returned, so the content then takes the whole page height.
        /// </summary>
        private double AddFrame(RenderSurface surface, int width, int height)
        {
            esgLayers frameLayers = new esgLayers();

            if (!frameLayers.Import(_zonalCalBlock.ReportFrameTemplate))
                return 0;

            // The logo file path returned by the reporting service is set on the frame's logo
            // field before the other fields are filled.
            var logoFilePath = Reporting.ReportService.CopyCompanyLogo();
            frameLayers.SetLogoField(logoFilePath);
            // Fills the template fields from the block's details, which include the _CurrentPage
            // and _TotalPages entries written by PrintDocument_PrintPage.
            frameLayers.SetFields(_zonalCalBlock.Details);
            // Scaling by 4 about the origin brings the template to the same drawing units as the
            // rest of the page.
            frameLayers.Scale(new esgPoint(0, 0), 4);
            frameLayers.RefreshExtents();

            // Shifting by the negative left and bottom extents puts the frame's lower-left corner
            // at the origin. The extents are refreshed before the shift, which reads them, and
            // after it, because the returned height is read from them.
            frameLayers.Move(-frameLayers.Extents.Left, -frameLayers.Extents.Bottom, surface);

            frameLayers.RefreshExtents();

            surface.Layers.AddRange(frameLayers);

            // A border rectangle of the full page size is added to the surface's current layer, so
            // the frame layer's fit in PrintDocument_PrintPage covers the whole page and not only
            // the template's bounds.
            surface.CurrentLayer.Add(new esgRectangle(0, 0, width, height));

            return frameLayers.Extents.Height;
        }

        /// <summary>
        /// Lays out the first page in two columns. The left column holds the bevel profile, an
        /// optional zones table, an optional revision history and the disclaimer; the right column
        /// holds the volumetrics and fills views. Each box is drawn on its own surface, copied to
        /// an image at the box size and stretched between the box corners, with y running downward
        /// from 0.
        /// </summary>
        private void AddPage1(RenderSurface surface)
        {
            int pageWidth = surface.Width;
            int pageHeight = surface.Height;

            // A clone of the piece's bevel is used for the views on this page; its fill is removed
            // when report colours are off.
            var weldBevel = (esgWeldBevel)Controller.Document.SubjectPiece.AdvancedWeldBevel.Clone();

            if (!_zonalCalBlock.ShowReportColors)
                weldBevel.FillStyle = null;

            // Default split when neither zones nor revisions are shown: 90% profile and 10%
            // disclaimer.
            double topSectionHeight = pageHeight * 0.9;
            double zoneSectionHeight = 0;
            double rhSectionHeight = 0;
            double disclaimerSectionHeight = pageHeight * 0.1;

            // Shares of the page height for each left-column box. For example, at a page height of
            // 3600 with zones and revisions shown: profile 1620, zones 1260, history 360 and
            // disclaimer 360.
            if (_zonalCalBlock.ShowReportZones)
            {
                if (_zonalCalBlock.RevisionHistories.Count > 0)
                {
                    topSectionHeight = pageHeight * 0.45;
                    zoneSectionHeight = pageHeight * 0.35;
                    rhSectionHeight = pageHeight * 0.1;
                    disclaimerSectionHeight = pageHeight * 0.1;
                }
                else
                {
                    topSectionHeight = pageHeight * 0.5;
                    zoneSectionHeight = pageHeight * 0.4;
                    rhSectionHeight = 0;
                    disclaimerSectionHeight = pageHeight * 0.1;
                }
            }
            else
            {
                // Without zones but with revisions, the profile gives up 10% to the history box;
                // with neither, the defaults above stand.
                if (_zonalCalBlock.RevisionHistories.Count > 0)
                {
                    topSectionHeight = pageHeight * 0.8;
                    zoneSectionHeight = 0;
                    rhSectionHeight = pageHeight * 0.1;
                    disclaimerSectionHeight = pageHeight * 0.1;
                }
            }

            double profileTop = 0;
            // The profile box is 140 shorter than its share. For example, a share of 1620 gives a
            // bottom of -1480 and a height of 1480.
            double profileBottom = profileTop - topSectionHeight + 140;
            double profileHeight = Math.Abs(profileBottom - profileTop);

            double zonesTop = profileBottom;
            double zonesBottom = profileBottom;
            double zonesHeight = 0;

            // A hidden box keeps zero height, and its top and bottom collapse onto the previous
            // bottom, so the next box moves up. A shown box starts 70 below the previous one to
            // leave room for its title, which sits above its top line. For example, zones run from
            // -1550 to -2810.
            if (zoneSectionHeight > 0)
            {
                zonesTop = profileBottom - 70;
                zonesBottom = zonesTop - zoneSectionHeight;
                zonesHeight = Math.Abs(zonesBottom - zonesTop);
            }

            double reastop = zonesBottom;
            double reasbottom = zonesBottom;
            double reasHeight = 0;

            // Same rule for the history box. Continuing the example, it runs from -2880 to -3240.
            if (rhSectionHeight > 0)
            {
                reastop = zonesBottom - 70;
                reasbottom = reastop - rhSectionHeight;
                reasHeight = Math.Abs(reasbottom - reastop);
            }

            // The disclaimer always follows, 70 below the last shown box; continuing the example,
            // it runs from -3310 to -3670.
            double disctop = reasbottom - 70;
            double discbottom = disctop - disclaimerSectionHeight;
            double discHeight = Math.Abs(discbottom - disctop);

            // Right column: two boxes, each half the height less 35, with a 70 gap, so together
            // they span the page height exactly. At 3600 the volumetrics box runs from 0 to -1765
            // and the fills box from -1835 to -3600.
            double voltop = 0;
            double voltbottom = voltop - pageHeight * 0.5 + 35;
            double voltHeight = Math.Abs(voltop - voltbottom);

            double fillsectionTop = voltbottom - 70;
            double fillsectionBottom = fillsectionTop - pageHeight * 0.5 + 35;
            double fillHeight = Math.Abs(fillsectionTop - fillsectionBottom);

            // column left
            double profileLeft = 0;
            // The left column runs from 0 to half the width less 30, and the right column from
            // half plus 30 to the full width, leaving a 60-unit gutter. At a width of 3200 that is
            // 0 to 1570 and 1630 to 3200.
            double profileSectionMidpoint = pageWidth * 0.25;
            double profileRight = pageWidth * 0.5 - 30;
            double widthProfileImage = profileRight - profileLeft; // should match renderer width

            // profile title
            surface.CurrentLayer.Add(new esgText(Color.Black, profileSectionMidpoint, profileTop, "Bevel Profile", TextAlignmentEnum.BottomCenter, 0, 15));

            // ---- start profile section ----
            surface.CurrentLayer.Add(new esgLine(Color.Gray, 1, profileLeft, profileTop, profileRight, profileTop));

            RenderSurface rendererProfile = new RenderSurface();
            rendererProfile.ShowRulers = false;

            // The profile surface gets the piece's weld profile, with HAZ and colours as the
            // block's options say, and then the bevel clone on top.
            Controller.Document.SubjectPiece.RenderWeldProfile(rendererProfile.CurrentLayer, true, _zonalCalBlock.ShowHAZ, false, _zonalCalBlock.ShowReportColors);
            rendererProfile.CurrentLayer.Add(weldBevel);

            // The profile is fitted to its surface before CopyImage, so the captured image holds
            // the whole drawing.
            rendererProfile.ZoomFit(FitAlignment.None, 0, true, true);

            // The image is captured at the box size and then stretched between Start and End, so
            // its pixel size and placed size match.
            esgImage imageProfile = rendererProfile.CopyImage((int)widthProfileImage, (int)profileHeight, false, false);
            imageProfile.Start = new esgPoint(profileLeft, profileTop);
            imageProfile.End = new esgPoint(profileRight, profileBottom);

            surface.CurrentLayer.Add(imageProfile);
            // ---- end profile section ----

            if (_zonalCalBlock.ShowReportZones)
            {
                // ---- start zones section ----
                surface.CurrentLayer.Add(new esgText(Color.Black, profileSectionMidpoint, zonesTop, "Zones", TextAlignmentEnum.BottomCenter, 0, 15));
                surface.CurrentLayer.Add(new esgLine(Color.Gray, 1, profileLeft, zonesTop, profileRight, zonesTop));

                RenderSurface rendererZone = new RenderSurface();
                rendererZone.ShowRulers = false;

                // The zones table is drawn in its own units, with rows 5 high and five columns 20
                // wide; the fit before capture scales it into the box.
                double zoneTopOffset = 5;

                double zonesColWidth1 = 20;
                double zonesColWidth2 = 20;
                double zonesColWidth3 = 20;
                double zonesColWidth4 = 20;
                double zonesColWidth5 = 20;

                double zonesColLeft1 = 0;
                double zonesColLeft2 = zonesColLeft1 + zonesColWidth1;
                double zonesColLeft3 = zonesColLeft2 + zonesColWidth2;
                double zonesColLeft4 = zonesColLeft3 + zonesColWidth3;
                double zonesColLeft5 = zonesColLeft4 + zonesColWidth4;

                // headings
                rendererZone.CurrentLayer.Add(new esgText(Color.Black, zonesColLeft1 + zonesColWidth1 / 2, -zoneTopOffset / 2, "Zone", TextAlignmentEnum.MiddleCenter, 0, 1));
                rendererZone.CurrentLayer.Add(new esgText(Color.Black, zonesColLeft2 + zonesColWidth2 / 2, -zoneTopOffset / 2, "Angle", TextAlignmentEnum.MiddleCenter, 0, 1));
                rendererZone.CurrentLayer.Add(new esgText(Color.Black, zonesColLeft3 + zonesColWidth3 / 2, -zoneTopOffset / 2, "Length", TextAlignmentEnum.MiddleCenter, 0, 1));
                rendererZone.CurrentLayer.Add(new esgText(Color.Black, zonesColLeft4 + zonesColWidth4 / 2, -zoneTopOffset / 2, "Height", TextAlignmentEnum.MiddleCenter, 0, 1));
                rendererZone.CurrentLayer.Add(new esgText(Color.Black, zonesColLeft5 + zonesColWidth5 / 2, -zoneTopOffset / 2, "Depth", TextAlignmentEnum.MiddleCenter, 0, 1));

                // cell dividers
                rendererZone.CurrentLayer.Add(new esgLine(Color.Gray, 1, zonesColLeft2, 0, zonesColLeft2, -zoneTopOffset));
                rendererZone.CurrentLayer.Add(new esgLine(Color.Gray, 1, zonesColLeft3, 0, zonesColLeft3, -zoneTopOffset));
                rendererZone.CurrentLayer.Add(new esgLine(Color.Gray, 1, zonesColLeft4, 0, zonesColLeft4, -zoneTopOffset));
                rendererZone.CurrentLayer.Add(new esgLine(Color.Gray, 1, zonesColLeft5, 0, zonesColLeft5, -zoneTopOffset));

                List<WeldZone> zones = Controller.Document.SubjectPiece.AdvancedWeldBevel.Zones;

                int i = 1;

                // Row i (counting from 1) is centred at -5i - 2.5, so three zones sit at -7.5,
                // -12.5 and -17.5. Each row draws its own column dividers and the rule along its
                // top edge.
                foreach (var zone in zones)
                {
                    // name
                    rendererZone.CurrentLayer.Add(new esgText(Color.Black, zonesColLeft1 + zonesColWidth1 / 2, -zoneTopOffset * i - zoneTopOffset / 2, zone.Name, TextAlignmentEnum.MiddleCenter, 0, 1));

                    // angle
                    rendererZone.CurrentLayer.Add(new esgText(Color.Black, zonesColLeft2 + zonesColWidth2 / 2, -zoneTopOffset * i - zoneTopOffset / 2, zone.AngleLabel + "°", TextAlignmentEnum.MiddleCenter, 0, 1));

                    // length
                    rendererZone.CurrentLayer.Add(new esgText(Color.Black, zonesColLeft3 + zonesColWidth3 / 2, -zoneTopOffset * i - zoneTopOffset / 2, zone.LengthLabel, TextAlignmentEnum.MiddleCenter, 0, 1));

                    // height
                    rendererZone.CurrentLayer.Add(new esgText(Color.Black, zonesColLeft4 + zonesColWidth4 / 2, -zoneTopOffset * i - zoneTopOffset / 2, zone.HeightLabel, TextAlignmentEnum.MiddleCenter, 0, 1));

                    // depth
                    rendererZone.CurrentLayer.Add(new esgText(Color.Black, zonesColLeft5 + zonesColWidth5 / 2, -zoneTopOffset * i - zoneTopOffset / 2, zone.DepthLabel, TextAlignmentEnum.MiddleCenter, 0, 1));

                    // cell dividers
                    rendererZone.CurrentLayer.Add(new esgLine(Color.Gray, 1, zonesColLeft2, -zoneTopOffset * i, zonesColLeft2, -zoneTopOffset * (i + 1)));
                    rendererZone.CurrentLayer.Add(new esgLine(Color.Gray, 1, zonesColLeft3, -zoneTopOffset * i, zonesColLeft3, -zoneTopOffset * (i + 1)));
                    rendererZone.CurrentLayer.Add(new esgLine(Color.Gray, 1, zonesColLeft4, -zoneTopOffset * i, zonesColLeft4, -zoneTopOffset * (i + 1)));
                    rendererZone.CurrentLayer.Add(new esgLine(Color.Gray, 1, zonesColLeft5, -zoneTopOffset * i, zonesColLeft5, -zoneTopOffset * (i + 1)));
                    rendererZone.CurrentLayer.Add(new esgLine(Color.Gray, 1, 0, -zoneTopOffset * i, zonesColLeft5 + zonesColWidth5, -zoneTopOffset * i));

                    i++;
                }

                rendererZone.ZoomFit(FitAlignment.None, 0, false, true);

                // The zones box height is nonzero here, because ShowReportZones, which guards this
                // block, also gave zoneSectionHeight a share above.
                esgImage imageZones = rendererZone.CopyImage((int)widthProfileImage, (int)zonesHeight, false, false);
                imageZones.Start = new esgPoint(profileLeft, zonesTop);
                imageZones.End = new esgPoint(profileRight, zonesBottom);

                surface.CurrentLayer.Add(imageZones);
                // ---- end zones section ----
            }

            // The history appears whenever there is at least one entry, independent of the zones
            // option; both layouts with revisions give rhSectionHeight a share.
            if (_zonalCalBlock.RevisionHistories.Count > 0)
            {
                // ---- start rev history section ----
                surface.CurrentLayer.Add(new esgText(Color.Black, profileSectionMidpoint, reastop, "Revision History", TextAlignmentEnum.BottomCenter, 0, 15));
                surface.CurrentLayer.Add(new esgLine(Color.Gray, 1, profileLeft, reastop, profileRight, reastop));

                RenderSurface rendererRevHist = new RenderSurface();
                rendererRevHist.ShowRulers = false;

                // The history table is drawn in its own units: rows 5 high, and columns 10, 80, 20
                // and 20 wide, 130 in all.
                double hozPadding = 5;
                double widthRev = 10;
                double widthDesc = 80;
                double widthAuth = 20;
                double widthDate = 20;

                double colWidth1 = widthRev;
                double colWidth2 = widthDesc;
                double colWidth3 = widthAuth;
                double colWidth4 = widthDate;

                double col1Left = 0;
                double col2Left = col1Left + colWidth1;
                double col3Left = col2Left + colWidth2;
                double col4Left = col3Left + colWidth3;
                double tableRight = col4Left + colWidth4;

                double lineOffsetTop = -hozPadding;
                double txtOffsetTop = -hozPadding / 2;

                rendererRevHist.CurrentLayer.Add(new esgText(Color.Black, col1Left + colWidth1 / 2, txtOffsetTop, "Rev", TextAlignmentEnum.MiddleCenter, 0, 1));
                rendererRevHist.CurrentLayer.Add(new esgText(Color.Black, col2Left + colWidth2 / 2, txtOffsetTop, "Description", TextAlignmentEnum.MiddleCenter, 0, 1));
                rendererRevHist.CurrentLayer.Add(new esgText(Color.Black, col3Left + colWidth3 / 2, txtOffsetTop, "Author", TextAlignmentEnum.MiddleCenter, 0, 1));
                rendererRevHist.CurrentLayer.Add(new esgText(Color.Black, col4Left + colWidth4 / 2, txtOffsetTop, "Date", TextAlignmentEnum.MiddleCenter, 0, 1));

                // line under header
                rendererRevHist.CurrentLayer.Add(new esgLine(Color.Gray, 1, 0, -hozPadding, tableRight, -hozPadding));

                // column dividers
                rendererRevHist.CurrentLayer.Add(new esgLine(Color.Gray, 1, col2Left, 0, col2Left, -hozPadding * 2));
                rendererRevHist.CurrentLayer.Add(new esgLine(Color.Gray, 1, col3Left, 0, col3Left, -hozPadding * 2));
                rendererRevHist.CurrentLayer.Add(new esgLine(Color.Gray, 1, col4Left, 0, col4Left, -hozPadding * 2));

                // The Rev column prints the one-based row number, not a value taken from the
                // entry.
                int tableRow = 1;

                foreach (var rev in _zonalCalBlock.RevisionHistories)
                {
                    // Row text is centred at -2.5 - 5 × row, so the first entry sits at -7.5, and
                    // the rule under it is at -10.
                    rendererRevHist.CurrentLayer.Add(new esgText(Color.Black, col1Left + colWidth1 / 2, txtOffsetTop - hozPadding * tableRow, tableRow.ToString(), TextAlignmentEnum.MiddleCenter, 0, 1));
                    rendererRevHist.CurrentLayer.Add(new esgText(Color.Black, col2Left + colWidth2 / 2, txtOffsetTop - hozPadding * tableRow, rev.Description, TextAlignmentEnum.MiddleCenter, 0, 1));
                    rendererRevHist.CurrentLayer.Add(new esgText(Color.Black, col3Left + colWidth3 / 2, txtOffsetTop - hozPadding * tableRow, rev.Author, TextAlignmentEnum.MiddleCenter, 0, 1));
                    rendererRevHist.CurrentLayer.Add(new esgText(Color.Black, col4Left + colWidth4 / 2, txtOffsetTop - hozPadding * tableRow, rev.Date, TextAlignmentEnum.MiddleCenter, 0, 1));

                    // line under row
                    rendererRevHist.CurrentLayer.Add(new esgLine(Color.Gray, 1, 0, lineOffsetTop - hozPadding * tableRow, tableRight, lineOffsetTop - hozPadding * tableRow));

                    tableRow++;
                }

                // Below the header, the column dividers run from -5 down to -5 × (tableRow + 1);
                // after the loop tableRow is the entry count plus one, so two entries end them at
                // -20.
                rendererRevHist.CurrentLayer.Add(new esgLine(Color.Gray, 1, col2Left, lineOffsetTop, col2Left, -hozPadding * (tableRow + 1)));
                rendererRevHist.CurrentLayer.Add(new esgLine(Color.Gray, 1, col3Left, lineOffsetTop, col3Left, -hozPadding * (tableRow + 1)));
                rendererRevHist.CurrentLayer.Add(new esgLine(Color.Gray, 1, col4Left, lineOffsetTop, col4Left, -hozPadding * (tableRow + 1)));

                rendererRevHist.ZoomFit(FitAlignment.None, 0, true, true);

                esgImage imageRevHist = rendererRevHist.CopyImage((int)widthProfileImage, (int)reasHeight, false, false);
                imageRevHist.Start = new esgPoint(profileLeft, reastop);
                imageRevHist.End = new esgPoint(profileRight, reasbottom);

                surface.CurrentLayer.Add(imageRevHist);
                // ---- end rev history section ----
            }

            // ---- start disclaimer section ----
            surface.CurrentLayer.Add(new esgText(Color.Black, profileSectionMidpoint, disctop, "Disclaimer", TextAlignmentEnum.BottomCenter, 0, 15));
            surface.CurrentLayer.Add(new esgLine(Color.Gray, 1, profileLeft, disctop, profileRight, disctop));

            RenderSurface rendererDisclaimer = new RenderSurface();
            rendererDisclaimer.ShowRulers = false;

            // The text box spans x 0 to 130, the width of the history table, below an 8-unit top
            // margin. A white outline keeps its edge from showing on white paper.
            esgTextBox drc = new esgTextBox(0, -8, 130, -30);
            drc.Text = _zonalCalBlock.ReportDisclaimer;
            drc.LineColor = Color.White;
            drc.TextScale = 1.0f;

            rendererDisclaimer.CurrentLayer.Add(drc);
            rendererDisclaimer.ZoomFit(FitAlignment.None, 0, true, true);

            esgImage imageDisclaimer = rendererDisclaimer.CopyImage((int)widthProfileImage, (int)discHeight, false, false);
            imageDisclaimer.Start = new esgPoint(profileLeft, disctop);
            imageDisclaimer.End = new esgPoint(profileRight, discbottom);

            surface.CurrentLayer.Add(imageDisclaimer);
            // ---- end disclaimer section ----

            // column right
            double voltLeft = pageWidth * 0.5 + 30;
            double voltSectionMidpoint = pageWidth * 0.75;
            double voltRight = pageWidth;
            double widthVolImage = voltRight - voltLeft; // should match renderer width

            // volumetrics title
            surface.CurrentLayer.Add(new esgText(Color.Black, voltSectionMidpoint, voltop, "Volumetrics", TextAlignmentEnum.BottomCenter, 0, 15));

            // ---- start volumetrics section ----
            surface.CurrentLayer.Add(new esgLine(Color.Gray, 1, voltLeft, voltop, voltRight, voltop));

            RenderSurface rendererFills = new RenderSurface();
            rendererFills.ShowRulers = false;

            // Targets are rebuilt before each RenderSide call on this page and the next, right
            // before that panel is drawn.
            _zonalCalBlock.BuildTargets(false);

            if (_zonalCalBlock.ShowWeld)
            {
                rendererFills.CurrentLayer.Add(weldBevel);
            }

            if (_zonalCalBlock.ShowHAZ)
            {
                Controller.Document.SubjectPiece.RenderHAZToLayer(rendererFills.CurrentLayer, false, _zonalCalBlock.ShowReportColors);
            }

            // A dash-dot centre line at x = 0, from 1 above the surface down to the thickness plus
            // 1. For example, a 20 mm wall gives a line from 1 to -21.
            esgLine line = new esgLine(0, 1, 0, -0.5f - Controller.Document.SubjectPiece.Thickness - 0.5f);
            line.LineDashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
            rendererFills.CurrentLayer.Add(line);

            // Both right-column views set the first four flags. The volumetrics view also sets the
            // seventh, while the fills view below sets the sixth instead.
            _zonalCalBlock.RenderSide(rendererFills, true, true, true, true, false, false, true, false, false, false, false);

            rendererFills.ZoomFit(FitAlignment.None, 0, true, true);

            esgImage imageFills = rendererFills.CopyImage((int)widthVolImage, (int)voltHeight, false, false);
            imageFills.Start = new esgPoint(voltLeft, voltop);
            imageFills.End = new esgPoint(voltRight, voltbottom);

            surface.CurrentLayer.Add(imageFills);
            // ---- end volumetrics section ----

            surface.CurrentLayer.Add(new esgText(Color.Black, voltSectionMidpoint, fillsectionTop, "Fills", TextAlignmentEnum.BottomCenter, 0, 15));
            surface.CurrentLayer.Add(new esgLine(Color.Gray, 1, voltLeft, fillsectionTop, voltRight, fillsectionTop));

            // ---- start fills section ----
            RenderSurface rendererDepths = new RenderSurface();
            rendererDepths.ShowRulers = false;

            _zonalCalBlock.BuildTargets(false);
            if (_zonalCalBlock.ShowWeld)
            {
                rendererDepths.CurrentLayer.Add(weldBevel);
            }

            if (_zonalCalBlock.ShowHAZ)
            {
                Controller.Document.SubjectPiece.RenderHAZToLayer(rendererDepths.CurrentLayer, false, _zonalCalBlock.ShowReportColors);
            }

            // The same centre line object is added again to this second surface.
            rendererDepths.CurrentLayer.Add(line);

            _zonalCalBlock.RenderSide(rendererDepths, true, true, true, true, false, true, false, false, false, false, false);

            rendererDepths.ZoomFit(FitAlignment.None, 0, true, true);

            esgImage imageDepths = rendererDepths.CopyImage((int)widthVolImage, (int)fillHeight, false, false);
            imageDepths.Start = new esgPoint(voltLeft, fillsectionTop);
            imageDepths.End = new esgPoint(voltRight, fillsectionBottom);

            surface.CurrentLayer.Add(imageDepths);
            // ---- end fills section ----

            _page1Printed = true;
        }

        /// <summary>
        /// Builds the second page as a 2 × 2 grid of side views. Each view shows the bevel clone,
        /// HAZ and centre line as the options allow, plus one group of RenderSide features. Box
        /// heights follow the same half-page-less-35 split with a 70 gap as page 1's right column,
        /// and the column edges match page 1's.
        /// </summary>
        private void AddPage2(RenderSurface surface)
        {
            int pageWidth = surface.Width;
            int pageHeight = surface.Height;

            var weldBevel = (esgWeldBevel)Controller.Document.SubjectPiece.AdvancedWeldBevel.Clone();

            if (!_zonalCalBlock.ShowReportColors)
                weldBevel.FillStyle = null;

            double te1Top = 0;
            double te1Bottom = te1Top - pageHeight * 0.5 + 35;
            double te1Height = Math.Abs(te1Top - te1Bottom);

            double e2Top = te1Bottom - 70;
            double e2Bottom = e2Top - pageHeight * 0.5 + 35;
            double e2Height = Math.Abs(e2Top - e2Bottom);

            // left col
            double colLeft = 0;
            double colMidpoint = pageWidth * 0.25;
            double colRight = pageWidth * 0.5 - 30;
            double widthImage = colRight - colLeft; // should match renderer width

            // notches title
            surface.CurrentLayer.Add(new esgText(Color.Black, colMidpoint, te1Top, "Notches, Hot Passes, & Center Lines", TextAlignmentEnum.BottomCenter, 0, 15));
            surface.CurrentLayer.Add(new esgLine(Color.Gray, 1, colLeft, te1Top, colRight, te1Top));

            // ---- start notches section ----
            RenderSurface rendererTN1 = new RenderSurface();
            rendererTN1.ShowRulers = false;
            _zonalCalBlock.BuildTargets(false);
            if (_zonalCalBlock.ShowWeld)
            {
                rendererTN1.CurrentLayer.Add(weldBevel);
            }

            if (_zonalCalBlock.ShowHAZ)
            {
                Controller.Document.SubjectPiece.RenderHAZToLayer(rendererTN1.CurrentLayer, false, _zonalCalBlock.ShowReportColors);
            }

            esgLine line = new esgLine(0, 1, 0, -0.5f - Controller.Document.SubjectPiece.Thickness - 0.5f);
            line.LineDashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
            rendererTN1.CurrentLayer.Add(line);

            // Notches view: the first four flags plus the fifth.
            _zonalCalBlock.RenderSide(rendererTN1, true, true, true, true, true, false, false, false, false, false, false);

            rendererTN1.ZoomFit(FitAlignment.None, 0, true, true);

            esgImage imageTN1 = rendererTN1.CopyImage((int)widthImage, (int)te1Height, false, false);
            imageTN1.Start = new esgPoint(colLeft, te1Top);
            imageTN1.End = new esgPoint(colRight, te1Bottom);

            surface.CurrentLayer.Add(imageTN1);
            // ---- end notches section ----

            // miscellaneous title
            surface.CurrentLayer.Add(new esgText(Color.Black, colMidpoint, e2Top, "Miscellaneous", TextAlignmentEnum.BottomCenter, 0, 15));
            surface.CurrentLayer.Add(new esgLine(Color.Gray, 1, colLeft, e2Top, colRight, e2Top));

            // ---- start miscellaneous section ----
            RenderSurface rendererEdges = new RenderSurface();
            rendererEdges.ShowRulers = false;

            _zonalCalBlock.BuildTargets(false);
            if (_zonalCalBlock.ShowWeld)
            {
                rendererEdges.CurrentLayer.Add(weldBevel);
            }

            if (_zonalCalBlock.ShowHAZ)
            {
                Controller.Document.SubjectPiece.RenderHAZToLayer(rendererEdges.CurrentLayer, false, _zonalCalBlock.ShowReportColors);
            }

            rendererEdges.CurrentLayer.Add(line);

            // Miscellaneous view: the first four flags plus the tenth.
            _zonalCalBlock.RenderSide(rendererEdges, true, true, true, true, false, false, false, false, false, true, false);

            rendererEdges.ZoomFit(FitAlignment.None, 0, true, true);

            esgImage imageEdges = rendererEdges.CopyImage((int)widthImage, (int)e2Height, false, false);
            imageEdges.Start = new esgPoint(colLeft, e2Top);
            imageEdges.End = new esgPoint(colRight, e2Bottom);

            surface.CurrentLayer.Add(imageEdges);

            // right col
            double pn1Left = pageWidth * 0.5 + 30;
            double pn1Midpoint = pageWidth * 0.75;
            double pn1Right = pageWidth;
            double widthImage2 = pn1Right - pn1Left; // should match renderer width

            // TOFD title
            surface.CurrentLayer.Add(new esgText(Color.Black, pn1Midpoint, te1Top, "TOFD & Transverse", TextAlignmentEnum.BottomCenter, 0, 15));
            surface.CurrentLayer.Add(new esgLine(Color.Gray, 1, pn1Left, te1Top, pn1Right, te1Top));

            // ---- start TOFD section ----
            RenderSurface rendererPN1 = new RenderSurface();
            rendererPN1.ShowRulers = false;

            _zonalCalBlock.BuildTargets(false);
            if (_zonalCalBlock.ShowWeld)
            {
                rendererPN1.CurrentLayer.Add(weldBevel);
            }

            if (_zonalCalBlock.ShowHAZ)
            {
                Controller.Document.SubjectPiece.RenderHAZToLayer(rendererPN1.CurrentLayer, false, _zonalCalBlock.ShowReportColors);
            }

            rendererPN1.CurrentLayer.Add(line);

            // TOFD view: the first four flags plus the eighth and ninth; it shares the top row
            // height with the notches view.
            _zonalCalBlock.RenderSide(rendererPN1, true, true, true, true, false, false, false, true, true, false, false);

            rendererPN1.ZoomFit(FitAlignment.None, 0, true, true);

            esgImage imagePN1 = rendererPN1.CopyImage((int)widthImage2, (int)te1Height, false, false);
            imagePN1.Start = new esgPoint(pn1Left, te1Top);
            imagePN1.End = new esgPoint(pn1Right, te1Bottom);

            surface.CurrentLayer.Add(imagePN1);
            // ---- end TOFD section ----

            // overlay title
            surface.CurrentLayer.Add(new esgText(Color.Black, pn1Midpoint, e2Top, "Complete Overlay", TextAlignmentEnum.BottomCenter, 0, 15));
            surface.CurrentLayer.Add(new esgLine(Color.Gray, 1, pn1Left, e2Top, pn1Right, e2Top));

            // ---- start overlay section ----
            RenderSurface rendererOL = new RenderSurface();
            rendererOL.ShowRulers = false;

            _zonalCalBlock.BuildTargets(false);
            if (_zonalCalBlock.ShowWeld)
            {
                rendererOL.CurrentLayer.Add(weldBevel);
            }

            if (_zonalCalBlock.ShowHAZ)
            {
                Controller.Document.SubjectPiece.RenderHAZToLayer(rendererOL.CurrentLayer, false, _zonalCalBlock.ShowReportColors);
            }

            rendererOL.CurrentLayer.Add(line);

            // The overlay view inverts the pattern: the first four flags are off and all the
            // remaining seven are on.
            _zonalCalBlock.RenderSide(rendererOL, false, false, false, false, true, true, true, true, true, true, true);

            rendererOL.ZoomFit(FitAlignment.None, 0, true, true);

            esgImage imageOL = rendererOL.CopyImage((int)widthImage2, (int)e2Height, false, false);
            imageOL.Start = new esgPoint(pn1Left, e2Top);
            imageOL.End = new esgPoint(pn1Right, e2Bottom);

            surface.CurrentLayer.Add(imageOL);
            // ---- end overlay section ----

            _page2Printed = true;
        }

        /// <summary>
        /// Draws the block's top view straight onto the content surface and marks the section done;
        /// PrintDocument_PrintPage does the fit afterwards.
        /// </summary>
        private void AddTopView(RenderSurface surface)
        {
            _zonalCalBlock.RenderTop(surface, true, _zonalCalBlock.ShowReportColors);

            _topPrinted = true;
        }

        /// <summary>
        /// Draws up to one page of target cards from the symmetric targets, starting at the shared
        /// counter. Cards are placed row by row in the grid whose counts PrintDocument_PrintPage
        /// set for this page.
        /// </summary>
        private void AddTargets(RenderSurface surface)
        {
            int col = 0;
            // The surface size is converted back to page units, the same units as the card
            // minimums. For example, a 3200 × 3600 surface is 800 × 900, so with 2 × 2 cards each
            // card is 400 × 450.
            int widthMM = surface.Width / _SCALE;
            int heightMM = surface.Height / _SCALE;
            int targetFrameWidth = widthMM / _numTargetsPerRow;
            int targetFrameHeight = heightMM / _numTargetsPerColumn;

            var targets = _zonalCalBlock.SymmetricTargets.ToArray();

            int start = _numTargetsPrinted;
            // End is capped at the array length so the last page can hold fewer cards than the
            // grid allows.
            int end = Math.Min(targets.Length, _numTargetsPrinted + (_numTargetsPerRow * _numTargetsPerColumn));

            for (int i = start; i < end; i++)
            {
                var target = targets[i];
                // col counts cards on this page only. With 2 per row and 400 × 450 cards, col 3
                // gives x 400 and y 450; the integer division already drops the remainder before
                // Math.Floor sees it.
                int xOffset = col % _numTargetsPerRow * targetFrameWidth;
                int yOffset = (int)Math.Floor((double)(col / _numTargetsPerRow)) * targetFrameHeight;

                AddTarget(surface, target, targetFrameWidth, targetFrameHeight, xOffset, yOffset);

                col++;
                _numTargetsPrinted++;
            }

            // The flag is set only when the counter reaches the array length; otherwise the next
            // page comes back to this method. With no targets, both values are 0, so the flag is
            // set on the first call.
            if (_numTargetsPrinted == targets.Length)
                _targetsPrinted = true;
        }

        /// <summary>
        /// Draws one target card on a new layer: a title row, a main view, an elevation view and a
        /// six-row table of nominal values, with tolerances for some kinds. The card is drawn from
        /// the origin with y running down, then moved to its grid slot. Three branches handle strip
        /// targets, side-drilled holes and all other kinds.
        /// </summary>
        private void AddTarget(RenderSurface surface, ZoneTarget target, int targetFrameWidth, int targetFrameHeight, int xOffset, int yOffset)
        {
            esgLayer targetLayer = new esgLayer("");

            surface.Layers.Add(targetLayer);

            int titleBoxHeight = 40;
            int tableHeight = 175;
            int rowHeight = 25;

            // The height left after the title (40) and table (175) is split 75/25 between the main
            // view and the elevation view. A 450-unit card leaves 235, giving 176 and 58 after
            // truncation.
            int tableHozDivHeight = (int)((targetFrameHeight - titleBoxHeight - tableHeight) * 0.75);
            int tableVertDivHeight = (int)((targetFrameHeight - titleBoxHeight - tableHeight) * 0.25);

            // Card border from the origin down to the card height.
            targetLayer.Add(new esgRectangle(0, 0, targetFrameWidth, -targetFrameHeight));

            // title block
            targetLayer.Add(new esgLine(0, -titleBoxHeight, targetFrameWidth, -titleBoxHeight));
            targetLayer.Add(new esgLine(0, -(titleBoxHeight + tableHozDivHeight), targetFrameWidth, -(titleBoxHeight + tableHozDivHeight)));
            // Rule at the table's first row; the same line is added again among the table rules
            // below.
            targetLayer.Add(new esgLine(0, -targetFrameHeight + rowHeight * 6, targetFrameWidth, -targetFrameHeight + rowHeight * 6));

            targetLayer.Add(new esgLine(targetFrameWidth * 0.5, 0, targetFrameWidth * 0.5, -titleBoxHeight));
            // The name is centred in the left half and the type near the three-quarter point of
            // the title row, either side of the divider at half width.
            targetLayer.Add(new esgText(Color.Black, targetFrameWidth / 4, -20, target.Name, TextAlignmentEnum.MiddleCenter, 0, 6));
            targetLayer.Add(new esgText(Color.Black, targetFrameWidth / 1.33, -20, target.Type.ToString(), TextAlignmentEnum.MiddleCenter, 0, 6));

            // measurement table
            targetLayer.Add(new esgLine(0, -targetFrameHeight + tableHeight, targetFrameWidth, -targetFrameHeight + tableHeight));
            targetLayer.Add(new esgLine(0, -targetFrameHeight + rowHeight * 6, targetFrameWidth, -targetFrameHeight + rowHeight * 6));
            targetLayer.Add(new esgLine(0, -targetFrameHeight + rowHeight * 5, targetFrameWidth, -targetFrameHeight + rowHeight * 5));
            targetLayer.Add(new esgLine(0, -targetFrameHeight + rowHeight * 4, targetFrameWidth, -targetFrameHeight + rowHeight * 4));
            targetLayer.Add(new esgLine(0, -targetFrameHeight + rowHeight * 3, targetFrameWidth, -targetFrameHeight + rowHeight * 3));
            targetLayer.Add(new esgLine(0, -targetFrameHeight + rowHeight * 2, targetFrameWidth, -targetFrameHeight + rowHeight * 2));
            targetLayer.Add(new esgLine(0, -targetFrameHeight + rowHeight * 1, targetFrameWidth, -targetFrameHeight + rowHeight * 1));

            // These four kinds get a single Actual column across the right half; every other kind
            // splits it at three quarters into US Actual and DS Actual.
            if (target.Type == CalBlockTargetTypes.TOFD || target.Type == CalBlockTargetTypes.Transverse || target.Type == CalBlockTargetTypes.Slot || target.Type == CalBlockTargetTypes.Center)
            {
                targetLayer.Add(new esgLine(targetFrameWidth * 0.25, -targetFrameHeight + tableHeight, targetFrameWidth * 0.25, -targetFrameHeight));
                targetLayer.Add(new esgLine(targetFrameWidth * 0.5, -targetFrameHeight + tableHeight, targetFrameWidth * 0.5, -targetFrameHeight));

                // Headings sit 12 below the top of the header band, centred in their columns.
                targetLayer.Add(new esgText(Color.Black, targetFrameWidth * 0.125, -targetFrameHeight + tableHeight - 12, "Measurement", TextAlignmentEnum.MiddleCenter, 0, 4));
                targetLayer.Add(new esgText(Color.Black, targetFrameWidth * 0.375, -targetFrameHeight + tableHeight - 12, "Nominal", TextAlignmentEnum.MiddleCenter, 0, 4));
                targetLayer.Add(new esgText(Color.Black, targetFrameWidth * 0.75, -targetFrameHeight + tableHeight - 12, "Actual", TextAlignmentEnum.MiddleCenter, 0, 4));
            }
            else
            {
                targetLayer.Add(new esgLine(targetFrameWidth * 0.25, -targetFrameHeight + tableHeight, targetFrameWidth * 0.25, -targetFrameHeight));
                targetLayer.Add(new esgLine(targetFrameWidth * 0.5, -targetFrameHeight + tableHeight, targetFrameWidth * 0.5, -targetFrameHeight));
                targetLayer.Add(new esgLine(targetFrameWidth * 0.75, -targetFrameHeight + tableHeight, targetFrameWidth * 0.75, -targetFrameHeight));

                targetLayer.Add(new esgText(Color.Black, targetFrameWidth * 0.125, -targetFrameHeight + tableHeight - 12, "Measurement", TextAlignmentEnum.MiddleCenter, 0, 4));
                targetLayer.Add(new esgText(Color.Black, targetFrameWidth * 0.375, -targetFrameHeight + tableHeight - 12, "Nominal", TextAlignmentEnum.MiddleCenter, 0, 4));
                targetLayer.Add(new esgText(Color.Black, targetFrameWidth * 0.625, -targetFrameHeight + tableHeight - 12, "US Actual", TextAlignmentEnum.MiddleCenter, 0, 4));
                targetLayer.Add(new esgText(Color.Black, targetFrameWidth * 0.875, -targetFrameHeight + tableHeight - 12, "DS Actual", TextAlignmentEnum.MiddleCenter, 0, 4));
            }

            // Row labels sit on the row lines at the left edge. Hole kinds call the fourth row
            // Diameter; all others call it Width.
            if (ZoneTargetBuilder.IsTargetHole(target.Type))
            {
                targetLayer.Add(new esgText(Color.Black, 0, -targetFrameHeight + rowHeight * 6, "Location", TextAlignmentEnum.MiddleLeft, 0, 4));
                targetLayer.Add(new esgText(Color.Black, 0, -targetFrameHeight + rowHeight * 5, "Depth", TextAlignmentEnum.MiddleLeft, 0, 4));
                targetLayer.Add(new esgText(Color.Black, 0, -targetFrameHeight + rowHeight * 4, "Angle", TextAlignmentEnum.MiddleLeft, 0, 4));
                targetLayer.Add(new esgText(Color.Black, 0, -targetFrameHeight + rowHeight * 3, "Diameter", TextAlignmentEnum.MiddleLeft, 0, 4));
                targetLayer.Add(new esgText(Color.Black, 0, -targetFrameHeight + rowHeight * 2, "Length", TextAlignmentEnum.MiddleLeft, 0, 4));
                targetLayer.Add(new esgText(Color.Black, 0, -targetFrameHeight + rowHeight * 1, "Position", TextAlignmentEnum.MiddleLeft, 0, 4));
            }
            else
            {
                targetLayer.Add(new esgText(Color.Black, 0, -targetFrameHeight + rowHeight * 6, "Location", TextAlignmentEnum.MiddleLeft, 0, 4));
                targetLayer.Add(new esgText(Color.Black, 0, -targetFrameHeight + rowHeight * 5, "Depth", TextAlignmentEnum.MiddleLeft, 0, 4));
                targetLayer.Add(new esgText(Color.Black, 0, -targetFrameHeight + rowHeight * 4, "Angle", TextAlignmentEnum.MiddleLeft, 0, 4));
                targetLayer.Add(new esgText(Color.Black, 0, -targetFrameHeight + rowHeight * 3, "Width", TextAlignmentEnum.MiddleLeft, 0, 4));
                targetLayer.Add(new esgText(Color.Black, 0, -targetFrameHeight + rowHeight * 2, "Length", TextAlignmentEnum.MiddleLeft, 0, 4));
                targetLayer.Add(new esgText(Color.Black, 0, -targetFrameHeight + rowHeight * 1, "Position", TextAlignmentEnum.MiddleLeft, 0, 4));
            }

            if (target.Type == CalBlockTargetTypes.WTStrip)
            {
                RenderSurface rendererPlan = new RenderSurface();
                rendererPlan.ShowRulers = false;
                rendererPlan.Width = targetFrameWidth;
                rendererPlan.Height = tableHozDivHeight;

                // plan view
                double od = Controller.Document.SubjectPiece.OD / 2;
                double id = od - Controller.Document.SubjectPiece.Thickness;

                esgPoint center = new esgPoint(0, -od);
                esgCircle odarc = new esgCircle(center, od);
                esgCircle idarc = new esgCircle(center, id);

                // A horizontal strip line centred on x = 0 at the target depth, one target length
                // wide; angleAr is the direction from the circle centre to its left end.
                esgLine artriangle = new esgLine(-target.Length / 2, -target.Depth, target.Length / 2, -target.Depth);
                rendererPlan.CurrentLayer.Add(artriangle);
                double angleAr = center.Angle(artriangle.Start);

                // A radial line from the strip's left end, projected one wall thickness along
                // angleAr, then cut where it meets the outer circle.
                esgLine centertriangle = new esgLine(artriangle.Start, artriangle.Start.Project(Controller.Document.SubjectPiece.Thickness, angleAr));

                esgPoint tri = esgPoint.EmptyPoint;
                esgPoint triB = esgPoint.EmptyPoint;
                odarc.Intersect(centertriangle, ref tri, ref triB);
                centertriangle.End = tri;

                rendererPlan.CurrentLayer.Add(centertriangle);

                // A vertical line at the strip's right end, cut where it meets the inner circle;
                // its end fixes angle1 for the arcs.
                esgLine arcenter = new esgLine(target.Length / 2, -target.Depth, target.Length / 2, -target.Depth - Controller.Document.SubjectPiece.Thickness);

                esgPoint arci = esgPoint.EmptyPoint;
                esgPoint arciB = esgPoint.EmptyPoint;
                idarc.Intersect(arcenter, ref arci, ref arciB);
                arcenter.End = arci;

                rendererPlan.CurrentLayer.Add(arcenter);

                double angle1 = center.Angle(arcenter.End);

                // Short arcs on the inner and outer circles, starting 5 degrees before angle1,
                // with a dashed grey line joining their ends.
                esgArc3pt arc1 = new esgArc3pt(center, id, angle1 - 5, angle1);
                rendererPlan.CurrentLayer.Add(arc1);
                esgArc3pt arc2 = new esgArc3pt(center, od, angle1 - 5, angleAr);
                rendererPlan.CurrentLayer.Add(arc2);

                esgLine arccenter = new esgLine(arc2.End, arc1.End);
                arccenter.LineDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                arccenter.LineColor = Color.LightGray;
                rendererPlan.CurrentLayer.Add(arccenter);

                esgDimension depthdim = new esgDimension(0, -target.Depth, 0, 0, 0.8f);
                depthdim.BarHeight = 0;
                depthdim.TextScale = 0.5f;
                depthdim.LineScale = 0.5f;
                depthdim.SuppressUnit = true;
                rendererPlan.CurrentLayer.Add(depthdim);

                esgDimension widthdim = new esgDimension(artriangle.Start, artriangle.End, 0, 0.8f);
                widthdim.BarHeight = -3;
                widthdim.TextScale = 0.5f;
                widthdim.LineScale = 0.5f;
                widthdim.SuppressUnit = true;
                rendererPlan.CurrentLayer.Add(widthdim);

                // The wall dimension runs from the outer arc's start to the strip's left end; its
                // length is printed as the Location value.
                esgDimension wallDims = new esgDimension(arc2.Start, artriangle.Start, 0, 0.8f);
                wallDims.BarHeight = -3;
                wallDims.TextScale = 0.5f;
                wallDims.LineScale = 0.5f;
                wallDims.SuppressUnit = true;
                rendererPlan.CurrentLayer.Add(wallDims);

                // An angle marker at the strip's left end, 8 units out, between the direction
                // opposite angleAr and 0 degrees; its sweep is printed as the Angle value.
                esgAngle satarc = new esgAngle();
                satarc.Center = artriangle.Start;
                satarc.Start = artriangle.Start.Project(8, angleAr - 180);
                satarc.End = artriangle.Start.Project(8, 0);
                satarc.TextScale = 0.5f;
                satarc.LineScale = 0.5f;
                rendererPlan.CurrentLayer.Add(satarc);

                // When ZBlock is false the drawing is mirrored about x = 0. The table values below
                // take Math.Abs of these measures.
                if (!_zonalCalBlock.ZBlock)
                    rendererPlan.CurrentLayer.FlipH(new esgPoint(0, 0));

                rendererPlan.ZoomFit(FitAlignment.None, 0, true, true);

                // Captured at four times the box size and then placed in the box under the title
                // row, the same as every card view.
                esgImage imagePlan = rendererPlan.CopyImage(targetFrameWidth * _SCALE, tableHozDivHeight * _SCALE, false, false);

                imagePlan.Start = new esgPoint(0, -titleBoxHeight);
                imagePlan.End = new esgPoint(targetFrameWidth, -(titleBoxHeight + tableHozDivHeight));

                targetLayer.Add(imagePlan);

                // elevation view
                RenderSurface rendererElevation = new RenderSurface();
                rendererElevation.ShowRulers = false;
                rendererElevation.Width = targetFrameWidth;
                rendererElevation.Height = tableVertDivHeight;

                // The elevation box spans from OverlapWidth plus 10 left of centre to OverlapWidth
                // right of it, and from 0 up to the strip length plus 10. The left and top edges
                // are dashed grey; the bottom and right are solid.
                double elevLeft = -_zonalCalBlock.OverlapWidth - 10;
                double elevRight = _zonalCalBlock.OverlapWidth;
                double elevTop = target.Length + 10;

                esgLine extTop = new esgLine(elevLeft, elevTop, elevRight, elevTop);
                extTop.LineDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                extTop.LineColor = Color.LightGray;
                rendererElevation.CurrentLayer.Add(extTop);

                esgLine extBottom = new esgLine(elevLeft, 0, elevRight, 0);
                rendererElevation.CurrentLayer.Add(extBottom);

                esgLine extLeft = new esgLine(elevLeft, 0, elevLeft, elevTop);
                extLeft.LineDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                extLeft.LineColor = Color.LightGray;
                rendererElevation.CurrentLayer.Add(extLeft);

                esgLine extRight = new esgLine(elevRight, 0, elevRight, elevTop);
                rendererElevation.CurrentLayer.Add(extRight);

                esgLine stripEnd = new esgLine(elevRight, target.Length, elevLeft, target.Length);
                rendererElevation.CurrentLayer.Add(stripEnd);

                esgDimension lengthDim = new esgDimension(elevRight, 0, elevRight, target.Length, 0.8f);
                lengthDim.BarHeight = -3;
                lengthDim.SuppressUnit = true;
                lengthDim.TextScale = 2.0f;
                lengthDim.LineScale = 2.0f;
                lengthDim.TextPosition = esgDimension.TextPositions.Center;
                rendererElevation.CurrentLayer.Add(lengthDim);

                esgLine centerline = new esgLine(0, 0, 0, elevTop);
                centerline.LineDashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                rendererElevation.CurrentLayer.Add(centerline);

                // The weld band spans the weld geometry's top-left to top-right x over the full
                // elevation height. With report colours on, its outline is made fully transparent
                // and the two side lines below draw its edges.
                if (_zonalCalBlock.ShowWeld)
                {
                    esgRectangle weldRange = new esgRectangle(
                        Controller.Document.SubjectPiece.WeldGeometry.TopLeftPoint.X,
                        0,
                        Controller.Document.SubjectPiece.WeldGeometry.TopRightPoint.X,
                        elevTop);

                    if (_zonalCalBlock.ShowReportColors)
                    {
                        weldRange.FillStyle = Controller.Document.SubjectPiece.WeldGeometry.FillStyle;
                        weldRange.LineStyle = new Pen(Color.FromArgb(0, 0, 0, 0));
                    }
                    rendererElevation.CurrentLayer.Add(weldRange);

                    esgLine lw = new esgLine(weldRange.BottomLeft, weldRange.TopLeft);
                    rendererElevation.CurrentLayer.Add(lw);

                    esgLine rw = new esgLine(weldRange.BottomRight, weldRange.TopRight);
                    rendererElevation.CurrentLayer.Add(rw);
                }

                // The HAZ band is the weld band widened by HAZWidth on each side.
                if (_zonalCalBlock.ShowHAZ)
                {
                    esgRectangle hazRange = new esgRectangle(
                        Controller.Document.SubjectPiece.WeldGeometry.TopLeftPoint.X - Controller.Document.SubjectPiece.HAZWidth,
                        0,
                        Controller.Document.SubjectPiece.WeldGeometry.TopRightPoint.X + Controller.Document.SubjectPiece.HAZWidth,
                        elevTop);
                    if (_zonalCalBlock.ShowReportColors)
                    {
                        hazRange.FillStyle = Controller.Document.SubjectPiece.WeldGeometry.FillStyle;
                        hazRange.LineStyle = new Pen(Color.FromArgb(0, 0, 0, 0));
                    }
                    rendererElevation.CurrentLayer.Add(hazRange);
                }

                if (!_zonalCalBlock.ZBlock)
                    rendererElevation.CurrentLayer.FlipH(new esgPoint(0, 0));

                rendererElevation.ZoomFit(FitAlignment.None, 0, true, true);

                esgImage imageElevation = rendererElevation.CopyImage(targetFrameWidth * _SCALE, tableVertDivHeight * _SCALE, false, false);

                imageElevation.Start = new esgPoint(0, -(titleBoxHeight + tableHozDivHeight));
                imageElevation.End = new esgPoint(targetFrameWidth, -(titleBoxHeight + tableHozDivHeight + tableVertDivHeight));

                targetLayer.Add(imageElevation);

                // Values for the six rows in order Location, Depth, Angle, Width, Length,
                // Position. The width is half the block width plus the overlap: a block width of
                // 40 and an overlap of 15 give 35.00mm.
                string strA = string.Format("{0:0.00}mm", Math.Abs(wallDims.Length));
                string strB = string.Format("{0:0.0}°", Math.Abs(satarc.Sweep));
                string strC = string.Format("{0:0.00}mm", Math.Abs(_zonalCalBlock.Width / 2 + _zonalCalBlock.OverlapWidth));
                string strE = string.Format("{0:0.00}mm", target.Length);
                string strD = string.Format("{0:0.00}mm", target.Depth);
                string strG;
                // Position is measured from CenterPosition only when PositionFrom is Center;
                // otherwise 0.00mm is printed.
                if (_zonalCalBlock.PositionFrom == PositionFrom.Center)
                    strG = string.Format("{0:0.00}mm", Math.Abs(_zonalCalBlock.CenterPosition));
                else
                    strG = string.Format("{0:0.00}mm", 0);

                // Values start 3 right of the Nominal column line and 3 below each row line.
                targetLayer.Add(new esgText(Color.Black, targetFrameWidth * 0.25 + 3, -targetFrameHeight + rowHeight * 6 - 3, strA, TextAlignmentEnum.MiddleLeft, 0, 5));
                targetLayer.Add(new esgText(Color.Black, targetFrameWidth * 0.25 + 3, -targetFrameHeight + rowHeight * 5 - 3, strD, TextAlignmentEnum.MiddleLeft, 0, 5));
                targetLayer.Add(new esgText(Color.Black, targetFrameWidth * 0.25 + 3, -targetFrameHeight + rowHeight * 4 - 3, strB, TextAlignmentEnum.MiddleLeft, 0, 5));
                targetLayer.Add(new esgText(Color.Black, targetFrameWidth * 0.25 + 3, -targetFrameHeight + rowHeight * 3 - 3, strC, TextAlignmentEnum.MiddleLeft, 0, 5));
                targetLayer.Add(new esgText(Color.Black, targetFrameWidth * 0.25 + 3, -targetFrameHeight + rowHeight * 2 - 3, strE, TextAlignmentEnum.MiddleLeft, 0, 5));
                targetLayer.Add(new esgText(Color.Black, targetFrameWidth * 0.25 + 3, -targetFrameHeight + rowHeight * 1 - 3, strG, TextAlignmentEnum.MiddleLeft, 0, 5));
            }
            else if (target.Type == CalBlockTargetTypes.SideDrilledHole)
            {
                RenderSurface rendererPlan = new RenderSurface();
                rendererPlan.ShowRulers = false;
                rendererPlan.Width = targetFrameWidth;
                rendererPlan.Height = tableHozDivHeight;

                // plan view
                double od = Controller.Document.SubjectPiece.OD / 2;
                double id = od - Controller.Document.SubjectPiece.Thickness;

                esgPoint center = new esgPoint(0, -od);
                // Half the target length as an arc on the outer circle, in degrees, placed either
                // side of 90 (straight up). With a radius of 100 and a length of 20, 10 / 628.3 ×
                // 360 ≈ 5.73, giving 84.27 and 95.73.
                double htAngleAp = 90 - (target.Length / 2 / (od * 2 * Math.PI)) * 360;
                double htAnglePp = 90 + (target.Length / 2 / (od * 2 * Math.PI)) * 360;

                // A horizontal line at the target depth spanning twice the length; where it meets
                // the radial line at htAngleAp gives tmpPoint, the start of the hole drawing.
                esgLine hortriangle = new esgLine(-target.Length, -target.Depth, target.Length, -target.Depth);
                hortriangle.Reflective = true;

                esgLine htline = new esgLine(center.Project(id, htAngleAp), center.Project(od, htAngleAp));
                htline.Reflective = true;

                esgPoint tmpPoint;
                hortriangle.Intersect(htline, out tmpPoint, false);

                // Radial lines at htAnglePp and 3 degrees beyond it, and arcs on both circles from
                // 3 degrees before htAngleAp to 3 degrees after htAnglePp.
                esgLine centerlineap = new esgLine(center.Project(id, htAnglePp), center.Project(od, htAnglePp));
                centerlineap.Reflective = true;

                rendererPlan.CurrentLayer.Add(centerlineap);

                esgLine centerlineapPlus = new esgLine(center.Project(id, htAnglePp + 3), center.Project(od, htAnglePp + 3));
                centerlineapPlus.LineDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                centerlineapPlus.LineColor = Color.LightGray;
                rendererPlan.CurrentLayer.Add(centerlineapPlus);

                esgArc3pt arcp = new esgArc3pt(center, id, htAngleAp - 3, htAnglePp + 3);
                rendererPlan.CurrentLayer.Add(arcp);

                esgArc3pt arcap = new esgArc3pt(center, od, htAngleAp - 3, htAnglePp + 3);
                rendererPlan.CurrentLayer.Add(arcap);

                esgLine arccenter2 = new esgLine(arcap.End, arcp.End);
                arccenter2.LineDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                arccenter2.LineColor = Color.LightGray;
                rendererPlan.CurrentLayer.Add(arccenter2);

                // The hole points at 180 degrees from tmpPoint, with the target width as its bore
                // size; UpdateDynamics runs after its properties are set and again after a
                // downstream flip.
                esgTargetFlatHole flathoTop = new esgTargetFlatHole();
                flathoTop.StartPoint = tmpPoint;
                flathoTop.Angle = 180;
                flathoTop.BoreSize = target.Width;
                flathoTop.Selectable = false;
                flathoTop.Reflective = true;
                flathoTop.UpdateDynamics(rendererPlan);

                rendererPlan.CurrentLayer.Add(flathoTop);

                esgDimension htdepthdim = new esgDimension(0, 0, 0, -target.Depth, 0.8f);
                htdepthdim.BarHeight = -1;
                htdepthdim.TextScale = 0.5f;
                htdepthdim.LineScale = 0.5f;
                htdepthdim.SuppressUnit = true;
                htdepthdim.TextPosition = esgDimension.TextPositions.Center;
                rendererPlan.CurrentLayer.Add(htdepthdim);

                esgDimension htcirclesize = new esgDimension(flathoTop.Start, flathoTop.End, 0, 0.8f);
                htcirclesize.BarHeight = 3;
                htcirclesize.TextScale = 0.5f;
                htcirclesize.LineScale = 0.5f;
                htcirclesize.SuppressUnit = true;
                rendererPlan.CurrentLayer.Add(htcirclesize);

                // Three dimensions from the hole to the radial line's outer end, stacked at bar
                // heights 3, 5 and 7. htnotchsize gives the Location value, and htnotchdepth sets
                // the length of the dashed wall line below.
                esgDimension htnotchsize = new esgDimension(flathoTop.TopLine.End, centerlineap.End, 0, 0.8f);
                htnotchsize.BarHeight = 3;
                htnotchsize.TextScale = 0.5f;
                htnotchsize.LineScale = 0.5f;
                htnotchsize.SuppressUnit = true;
                rendererPlan.CurrentLayer.Add(htnotchsize);

                esgDimension htnotchdepth = new esgDimension(flathoTop.End, centerlineap.End, 0, 0.8f);
                htnotchdepth.BarHeight = 5;
                htnotchdepth.TextScale = 0.5f;
                htnotchdepth.LineScale = 0.5f;
                htnotchdepth.SuppressUnit = true;
                rendererPlan.CurrentLayer.Add(htnotchdepth);

                esgDimension htwalldim = new esgDimension(flathoTop.TopLine.Start, centerlineap.End, 0, 0.8f);
                htwalldim.BarHeight = 7;
                htwalldim.TextScale = 0.5f;
                htwalldim.LineScale = 0.5f;
                htwalldim.SuppressUnit = true;
                rendererPlan.CurrentLayer.Add(htwalldim);

                esgAngle htAngle = new esgAngle();
                htAngle.Center = flathoTop.End;
                htAngle.Start = flathoTop.End.Project(8, htAnglePp - 180);
                htAngle.End = flathoTop.End.Project(8, 0);
                htAngle.TextScale = 0.5f;
                rendererPlan.CurrentLayer.Add(htAngle);

                esgArcDimension htarcdim = new esgArcDimension(center, od, htAnglePp, 90, ArcDirections.Clockwise);
                htarcdim.HandleHeight = 3;
                htarcdim.LineColor = Controller.Options.DimensionLineColor;
                htarcdim.TextScale = 0.5f;
                rendererPlan.CurrentLayer.Add(htarcdim);

                double htwallthickness = htnotchdepth.Length;
                esgArcDimension htarcdimAngle = new esgArcDimension(center, od, htAnglePp, htAngleAp, ArcDirections.Clockwise);
                htarcdimAngle.HandleHeight = 6;
                htarcdimAngle.LineColor = Controller.Options.DimensionLineColor;
                htarcdimAngle.TextScale = 0.5f;
                rendererPlan.CurrentLayer.Add(htarcdimAngle);

                esgLine htarcline = new esgLine(htarcdimAngle.End, htarcdimAngle.End.Project(htwallthickness, htAngleAp + 180));
                htarcline.LineColor = Controller.Options.DimensionLineColor;
                htarcline.LineDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                rendererPlan.CurrentLayer.Add(htarcline);

                // The printed angle is taken from the marker's sweep here, before either flip.
                double htRotation = htAngle.Sweep;

                // Downstream targets are mirrored about the layer first; the ZBlock mirror about x
                // = 0 can then apply on top.
                if (target.Stream == CalBlockSides.Downstream)
                {
                    rendererPlan.CurrentLayer.FlipH();
                    flathoTop.UpdateDynamics(rendererPlan);
                }

                if (!_zonalCalBlock.ZBlock)
                    rendererPlan.CurrentLayer.FlipH(new esgPoint(0, 0));
                rendererPlan.ZoomFit(FitAlignment.None, 0, true, true);

                esgImage imagePlan = rendererPlan.CopyImage(targetFrameWidth * _SCALE, tableHozDivHeight * _SCALE, false, false);

                imagePlan.Start = new esgPoint(0, -titleBoxHeight);
                imagePlan.End = new esgPoint(targetFrameWidth, -(titleBoxHeight + tableHozDivHeight));

                targetLayer.Add(imagePlan);

                // elevation view
                RenderSurface rendererElevation = new RenderSurface();
                rendererElevation.ShowRulers = false;
                rendererElevation.Width = targetFrameWidth;
                rendererElevation.Height = tableVertDivHeight;

                // The cast requires SideTarget to be an esgTargetSideHole for this target type.
                // The top view is built by copying from it.
                esgTargetSideHole sdhole = (esgTargetSideHole)target.SideTarget;
                esgTargetSideHoleTop sdholeTop = new esgTargetSideHoleTop();
                sdholeTop.Copy(sdhole);

                rendererElevation.CurrentLayer.Add(sdholeTop);

                double ht_leftX;
                double ht_rightX;
                // The upstream and downstream elevations mirror each other vertically. The hole
                // spans Position to Position plus Length upstream, and Position less Length to
                // Position downstream, each padded by 10. With a position of 50 and a length of 20
                // that is 40 to 80 upstream and 20 to 60 downstream.
                if (target.Stream == CalBlockSides.Upstream)
                {
                    esgDimension dwidth = new esgDimension(sdhole.Center.X + target.Width / 2 + 2, sdhole.ExtrudeZ + sdhole.ExtrudeDepth, sdhole.Center.X + target.Width / 2 + 2, sdhole.ExtrudeZ);
                    dwidth.SuppressUnit = true;
                    dwidth.BarHeight = 6;
                    dwidth.TextScale = 2.0f;
                    dwidth.LineScale = 2.0f;
                    dwidth.TextPosition = esgDimension.TextPositions.Center;
                    rendererElevation.CurrentLayer.Add(dwidth);

                    esgDimension dlength = new esgDimension(sdhole.Center.X - target.Width / 2, sdhole.ExtrudeZ + sdhole.ExtrudeDepth + 2, sdhole.Center.X + target.Width / 2, sdhole.ExtrudeZ + sdhole.ExtrudeDepth + 2);
                    dlength.SuppressUnit = true;
                    dlength.BarHeight = 6;
                    dlength.TextScale = 2.0f;
                    dlength.LineScale = 2.0f;
                    rendererElevation.CurrentLayer.Add(dlength);

                    ht_leftX = target.Position - 10;
                    ht_rightX = target.Position + target.Length + 10;

                    esgLine extLoc = new esgLine(-_zonalCalBlock.OverlapWidth - 10, ht_leftX, _zonalCalBlock.OverlapWidth, ht_leftX);
                    extLoc.LineDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    extLoc.LineColor = Color.LightGray;
                    rendererElevation.CurrentLayer.Add(extLoc);

                    esgLine extDepth = new esgLine(-_zonalCalBlock.OverlapWidth - 10, ht_rightX, _zonalCalBlock.OverlapWidth + 10, ht_rightX);
                    extDepth.LineDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    extDepth.LineColor = Color.LightGray;
                    rendererElevation.CurrentLayer.Add(extDepth);

                    esgLine extRt = new esgLine(-_zonalCalBlock.OverlapWidth - 10, ht_leftX, -_zonalCalBlock.OverlapWidth - 10, ht_rightX);
                    extRt.LineDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    extRt.LineColor = Color.LightGray;
                    rendererElevation.CurrentLayer.Add(extRt);

                    esgLine extTop = new esgLine(-_zonalCalBlock.OverlapWidth - 10, target.Position, _zonalCalBlock.OverlapWidth + 10, target.Position);
                    rendererElevation.CurrentLayer.Add(extTop);

                    esgLine extMidLeft = new esgLine(_zonalCalBlock.OverlapWidth, ht_leftX, _zonalCalBlock.OverlapWidth, target.Position);
                    rendererElevation.CurrentLayer.Add(extMidLeft);

                    esgLine extMidRt = new esgLine(_zonalCalBlock.OverlapWidth + 10, target.Position, _zonalCalBlock.OverlapWidth + 10, ht_rightX);
                    extMidRt.LineDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    extMidRt.LineColor = Color.LightGray;
                    rendererElevation.CurrentLayer.Add(extMidRt);
                }
                else
                {
                    esgDimension dwidth = new esgDimension(sdhole.Center.X + target.Width / 2 + 2, sdhole.ExtrudeZ, sdhole.Center.X + target.Width / 2 + 2, sdhole.ExtrudeZ + sdhole.ExtrudeDepth);
                    dwidth.SuppressUnit = true;
                    dwidth.BarHeight = 6;
                    dwidth.TextScale = 2.0f;
                    dwidth.LineScale = 2.0f;
                    dwidth.TextPosition = esgDimension.TextPositions.Center;
                    rendererElevation.CurrentLayer.Add(dwidth);

                    esgDimension dlength = new esgDimension(sdhole.Center.X - target.Width / 2, sdhole.ExtrudeZ + 2, sdhole.Center.X + target.Width / 2, sdhole.ExtrudeZ + 2);
                    dlength.SuppressUnit = true;
                    dlength.BarHeight = 6;
                    dlength.TextScale = 2.0f;
                    dlength.LineScale = 2.0f;
                    rendererElevation.CurrentLayer.Add(dlength);

                    ht_leftX = target.Position - target.Length - 10;
                    ht_rightX = target.Position + 10;

                    esgLine extDepth = new esgLine(-_zonalCalBlock.OverlapWidth, ht_rightX, _zonalCalBlock.OverlapWidth + 10, ht_rightX);
                    extDepth.LineDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    extDepth.LineColor = Color.LightGray;
                    rendererElevation.CurrentLayer.Add(extDepth);

                    esgLine extBtm = new esgLine(-_zonalCalBlock.OverlapWidth - 10, ht_leftX, _zonalCalBlock.OverlapWidth + 10, ht_leftX);
                    extBtm.LineDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    extBtm.LineColor = Color.LightGray;
                    rendererElevation.CurrentLayer.Add(extBtm);

                    esgLine extRt = new esgLine(_zonalCalBlock.OverlapWidth + 10, ht_leftX, _zonalCalBlock.OverlapWidth + 10, ht_rightX);
                    extRt.LineDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    extRt.LineColor = Color.LightGray;
                    rendererElevation.CurrentLayer.Add(extRt);

                    esgLine extTop = new esgLine(-_zonalCalBlock.OverlapWidth - 10, target.Position, _zonalCalBlock.OverlapWidth + 10, target.Position);
                    rendererElevation.CurrentLayer.Add(extTop);

                    esgLine extMidLeft = new esgLine(-_zonalCalBlock.OverlapWidth, target.Position, -_zonalCalBlock.OverlapWidth, ht_rightX);
                    rendererElevation.CurrentLayer.Add(extMidLeft);

                    esgLine extMidRt = new esgLine(-_zonalCalBlock.OverlapWidth - 10, ht_leftX, -_zonalCalBlock.OverlapWidth - 10, target.Position);
                    extMidRt.LineDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    extMidRt.LineColor = Color.LightGray;
                    rendererElevation.CurrentLayer.Add(extMidRt);
                }

                // The centre line and the weld and HAZ bands below span the padded range chosen
                // for the stream direction.
                esgLine centerline = new esgLine(0, ht_leftX, 0, ht_rightX);
                centerline.LineDashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                rendererElevation.CurrentLayer.Add(centerline);

                if (_zonalCalBlock.ShowWeld)
                {
                    esgRectangle weldRange = new esgRectangle(
                        Controller.Document.SubjectPiece.WeldGeometry.TopLeftPoint.X,
                        ht_leftX,
                        Controller.Document.SubjectPiece.WeldGeometry.TopRightPoint.X,
                        ht_rightX);

                    if (_zonalCalBlock.ShowReportColors)
                    {
                        weldRange.FillStyle = Controller.Document.SubjectPiece.WeldGeometry.FillStyle;
                        weldRange.LineStyle = new Pen(Color.FromArgb(0, 0, 0, 0));
                    }

                    rendererElevation.CurrentLayer.Add(weldRange);

                    esgLine lw = new esgLine(weldRange.BottomLeft, weldRange.TopLeft);
                    rendererElevation.CurrentLayer.Add(lw);

                    esgLine rw = new esgLine(weldRange.BottomRight, weldRange.TopRight);
                    rendererElevation.CurrentLayer.Add(rw);
                }

                if (_zonalCalBlock.ShowHAZ)
                {
                    esgRectangle hazRange = new esgRectangle(
                        Controller.Document.SubjectPiece.WeldGeometry.TopLeftPoint.X - Controller.Document.SubjectPiece.HAZWidth,
                        ht_leftX,
                        Controller.Document.SubjectPiece.WeldGeometry.TopRightPoint.X + Controller.Document.SubjectPiece.HAZWidth,
                        ht_rightX);
                    if (_zonalCalBlock.ShowReportColors)
                    {
                        hazRange.FillStyle = Controller.Document.SubjectPiece.WeldGeometry.FillStyle;
                        hazRange.LineStyle = new Pen(Color.FromArgb(0, 0, 0, 0));
                    }
                    rendererElevation.CurrentLayer.Add(hazRange);
                }

                if (!_zonalCalBlock.ZBlock)
                    rendererElevation.CurrentLayer.FlipH(new esgPoint(0, 0));
                rendererElevation.ZoomFit(FitAlignment.None, 0, true, true);

                esgImage imageElevation = rendererElevation.CopyImage(targetFrameWidth * _SCALE, tableVertDivHeight * _SCALE, false, false);

                imageElevation.Start = new esgPoint(0, -(titleBoxHeight + tableHozDivHeight));
                imageElevation.End = new esgPoint(targetFrameWidth, -(titleBoxHeight + tableHozDivHeight + tableVertDivHeight));

                targetLayer.Add(imageElevation);

                // Row order matches the labels: Location, Depth, Angle, Width, Length, Position.
                string htstrA = string.Format("{0:0.00}mm", Math.Abs(htnotchsize.Length));
                string htstrB = string.Format("{0:0.0}°", htRotation);
                string htstrC = string.Format("{0:0.00}mm", Math.Abs(target.Width));
                string htstrE = string.Format("{0:0.00}mm", target.Length);
                string htstrD = string.Format("{0:0.00}mm", target.Depth);
                string htstrG;
                // Position is the distance from CenterPosition when PositionFrom is Center;
                // otherwise the target's relative position is printed.
                if (_zonalCalBlock.PositionFrom == PositionFrom.Center)
                    htstrG = string.Format("{0:0.00}mm", Math.Abs(target.Position - _zonalCalBlock.CenterPosition));
                else
                    htstrG = string.Format("{0:0.00}mm", target.PositionRelative);

                targetLayer.Add(new esgText(Color.Black, targetFrameWidth * 0.25 + 3, -targetFrameHeight + rowHeight * 6 - 3, htstrA, TextAlignmentEnum.MiddleLeft, 0, 5));
                targetLayer.Add(new esgText(Color.Black, targetFrameWidth * 0.25 + 3, -targetFrameHeight + rowHeight * 5 - 3, htstrD, TextAlignmentEnum.MiddleLeft, 0, 5));
                targetLayer.Add(new esgText(Color.Black, targetFrameWidth * 0.25 + 3, -targetFrameHeight + rowHeight * 4 - 3, htstrB, TextAlignmentEnum.MiddleLeft, 0, 5));
                targetLayer.Add(new esgText(Color.Black, targetFrameWidth * 0.25 + 3, -targetFrameHeight + rowHeight * 3 - 3, htstrC, TextAlignmentEnum.MiddleLeft, 0, 5));
                targetLayer.Add(new esgText(Color.Black, targetFrameWidth * 0.25 + 3, -targetFrameHeight + rowHeight * 2 - 3, htstrE, TextAlignmentEnum.MiddleLeft, 0, 5));
                targetLayer.Add(new esgText(Color.Black, targetFrameWidth * 0.25 + 3, -targetFrameHeight + rowHeight * 1 - 3, htstrG, TextAlignmentEnum.MiddleLeft, 0, 5));

                // Tolerances are placed at x 40, 13 below each row line, in smaller text, for the
                // first five rows; Position gets none.
                targetLayer.Add(new esgText(Color.Black, 40, -targetFrameHeight + rowHeight * 6 - 13, "± 0.2mm", TextAlignmentEnum.MiddleLeft, 0, 3));
                targetLayer.Add(new esgText(Color.Black, 40, -targetFrameHeight + rowHeight * 5 - 13, "± 0.2mm", TextAlignmentEnum.MiddleLeft, 0, 3));
                targetLayer.Add(new esgText(Color.Black, 40, -targetFrameHeight + rowHeight * 4 - 13, "± 1.0°", TextAlignmentEnum.MiddleLeft, 0, 3));
                targetLayer.Add(new esgText(Color.Black, 40, -targetFrameHeight + rowHeight * 3 - 13, "± 0.2mm", TextAlignmentEnum.MiddleLeft, 0, 3));
                targetLayer.Add(new esgText(Color.Black, 40, -targetFrameHeight + rowHeight * 2 - 13, "± 0.2mm", TextAlignmentEnum.MiddleLeft, 0, 3));
            }
            else
            {
                double centerX;
                double centerY1;
                double centerY2;
                double topY;
                double bottomY;
                double y1;
                double y2;
                double y3;
                double y4;
                double y5a;
                double y5b;
                double y6a;
                double y6b;
                double y7a;
                double y7b;
                double y8a;

                // All other kinds take their geometry from GetSideTargetGeo; only y7a, y7b and y8a
                // are read for the table.
                target.GetSideTargetGeo(out centerX, out centerY1, out centerY2, out topY, out bottomY, out y1, out y2, out y3, out y4, out y5a, out y5b, out y6a, out y6b, out y7a, out y7b, out y8a);

                string strC;
                string strD;
                string strE;
                string strF;
                string strG;

                string strAV = "";
                // Location is |y7a| unless that equals the overlap width exactly, in which case
                // |y7b| is used.
                if (Math.Abs(y7a) != _zonalCalBlock.OverlapWidth)
                {
                    strAV = string.Format("{0:0.00}mm", Math.Abs(y7a));
                }
                else
                {
                    strAV = string.Format("{0:0.00}mm", Math.Abs(y7b));
                }

                if (_zonalCalBlock.PositionFrom == PositionFrom.Center)
                    strG = string.Format("{0:0.00}mm", Math.Abs(target.Position - _zonalCalBlock.CenterPosition));
                else
                    strG = string.Format("{0:0.00}mm", target.PositionRelative);

                // Angles are reduced modulo 90, except 90 itself: 135 prints 45.0°, 90 prints
                // 90.0° and 180 prints 0.0°. C# % keeps the sign, so -30 stays -30.0°.
                strE = (target.Angle == 90 ? 90 : target.Angle % 90).ToString("0.0");
                strE = string.Format("{0}°", strE);

                strF = string.Format("{0:0.00}mm", target.Width);
                strD = string.Format("{0:0.00}mm", target.Length);
                strC = string.Format("{0:0.00}mm", y8a);

                targetLayer.Add(new esgText(Color.Black, targetFrameWidth * 0.25 + 3, -targetFrameHeight + rowHeight * 6 - 3, strAV, TextAlignmentEnum.MiddleLeft, 0, 5));
                targetLayer.Add(new esgText(Color.Black, targetFrameWidth * 0.25 + 3, -targetFrameHeight + rowHeight * 5 - 3, strC, TextAlignmentEnum.MiddleLeft, 0, 5));
                targetLayer.Add(new esgText(Color.Black, targetFrameWidth * 0.25 + 3, -targetFrameHeight + rowHeight * 4 - 3, strE, TextAlignmentEnum.MiddleLeft, 0, 5));
                targetLayer.Add(new esgText(Color.Black, targetFrameWidth * 0.25 + 3, -targetFrameHeight + rowHeight * 3 - 3, strF, TextAlignmentEnum.MiddleLeft, 0, 5));
                targetLayer.Add(new esgText(Color.Black, targetFrameWidth * 0.25 + 3, -targetFrameHeight + rowHeight * 2 - 3, strD, TextAlignmentEnum.MiddleLeft, 0, 5));
                targetLayer.Add(new esgText(Color.Black, targetFrameWidth * 0.25 + 3, -targetFrameHeight + rowHeight * 1 - 3, strG, TextAlignmentEnum.MiddleLeft, 0, 5));

                // Tolerances depend on the runtime type of the side target; a type outside these
                // three gets no tolerance text.
                var targetType = target.SideTarget;
                if (targetType is esgTargetNotch)
                {
                    targetLayer.Add(new esgText(Color.Black, 40, -targetFrameHeight + rowHeight * 6 - 13, "± 0.2mm", TextAlignmentEnum.MiddleLeft, 0, 3));
                    targetLayer.Add(new esgText(Color.Black, 40, -targetFrameHeight + rowHeight * 5 - 13, "± 0.1mm", TextAlignmentEnum.MiddleLeft, 0, 3));
                    targetLayer.Add(new esgText(Color.Black, 40, -targetFrameHeight + rowHeight * 4 - 13, "± 1.0°", TextAlignmentEnum.MiddleLeft, 0, 3));
                    targetLayer.Add(new esgText(Color.Black, 40, -targetFrameHeight + rowHeight * 3 - 13, "± 0.5mm", TextAlignmentEnum.MiddleLeft, 0, 3));
                    targetLayer.Add(new esgText(Color.Black, 40, -targetFrameHeight + rowHeight * 2 - 13, "± 0.5mm", TextAlignmentEnum.MiddleLeft, 0, 3));
                }
                else if (targetType is esgTargetFlatHole)
                {
                    targetLayer.Add(new esgText(Color.Black, 40, -targetFrameHeight + rowHeight * 6 - 13, "± 0.1mm", TextAlignmentEnum.MiddleLeft, 0, 3));
                    targetLayer.Add(new esgText(Color.Black, 40, -targetFrameHeight + rowHeight * 5 - 13, "± 0.2mm", TextAlignmentEnum.MiddleLeft, 0, 3));
                    targetLayer.Add(new esgText(Color.Black, 40, -targetFrameHeight + rowHeight * 4 - 13, "± 1.0°", TextAlignmentEnum.MiddleLeft, 0, 3));
                    targetLayer.Add(new esgText(Color.Black, 40, -targetFrameHeight + rowHeight * 3 - 13, "± 0.2mm", TextAlignmentEnum.MiddleLeft, 0, 3));
                    targetLayer.Add(new esgText(Color.Black, 40, -targetFrameHeight + rowHeight * 2 - 13, "± 0.2mm", TextAlignmentEnum.MiddleLeft, 0, 3));
                }
                else if (targetType is esgTargetSideHole)
                {
                    targetLayer.Add(new esgText(Color.Black, 40, -targetFrameHeight + rowHeight * 6 - 13, "± 0.1mm", TextAlignmentEnum.MiddleLeft, 0, 3));
                    targetLayer.Add(new esgText(Color.Black, 40, -targetFrameHeight + rowHeight * 5 - 13, "± 0.2mm", TextAlignmentEnum.MiddleLeft, 0, 3));
                    targetLayer.Add(new esgText(Color.Black, 40, -targetFrameHeight + rowHeight * 4 - 13, "± 1.0°", TextAlignmentEnum.MiddleLeft, 0, 3));
                    targetLayer.Add(new esgText(Color.Black, 40, -targetFrameHeight + rowHeight * 3 - 13, "± 0.2mm", TextAlignmentEnum.MiddleLeft, 0, 3));
                    targetLayer.Add(new esgText(Color.Black, 40, -targetFrameHeight + rowHeight * 2 - 13, "± 0.2mm", TextAlignmentEnum.MiddleLeft, 0, 3));
                }

                // side view
                RenderSurface rendererSide = new RenderSurface();
                rendererSide.ShowRulers = false;
                rendererSide.Width = targetFrameWidth;
                rendererSide.Height = tableHozDivHeight;

                // The side target object itself is added to this view, followed by the dimensions
                // it draws for itself.
                rendererSide.CurrentLayer.Add(targetType);

                target.RenderSideDims(rendererSide.CurrentLayer);

                if (_zonalCalBlock.ShowWeld)
                {
                    var weldBevel = (esgWeldBevel)Controller.Document.SubjectPiece.AdvancedWeldBevel.Clone();

                    if (!_zonalCalBlock.ShowReportColors)
                        weldBevel.FillStyle = null;

                    rendererSide.CurrentLayer.Add(weldBevel);
                }
                if (_zonalCalBlock.ShowHAZ)
                    Controller.Document.SubjectPiece.RenderHAZToLayer(rendererSide.CurrentLayer, false, _zonalCalBlock.ShowReportColors);

                _zonalCalBlock.RenderEdges(rendererSide.CurrentLayer, -1, -1);

                esgLine centerLine = new esgLine(0, 1, 0, -0.5f - Controller.Document.SubjectPiece.Thickness - 0.5f);
                centerLine.LineDashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                rendererSide.CurrentLayer.Add(centerLine);

                if (!_zonalCalBlock.ZBlock)
                    rendererSide.CurrentLayer.FlipH(new esgPoint(0, 0));

                rendererSide.ZoomFit(FitAlignment.None, 0, true, true);

                esgImage imageSide = rendererSide.CopyImage(targetFrameWidth * _SCALE, tableHozDivHeight * _SCALE, false, false);

                imageSide.Start = new esgPoint(0, -titleBoxHeight);
                imageSide.End = new esgPoint(targetFrameWidth, -(titleBoxHeight + tableHozDivHeight));

                targetLayer.Add(imageSide);

                // elevation view
                RenderSurface rendererElevation = new RenderSurface();
                rendererElevation.ShowRulers = false;
                rendererElevation.Width = targetFrameWidth;
                rendererElevation.Height = tableVertDivHeight;

                // The elevation defaults to 10 either side of the target position; notches replace
                // this with their own extent plus 5.
                double elevTop = target.Position + 10;
                double elevBottom = target.Position - 10;

                if (targetType is esgTargetNotch)
                {
                    esgTargetNotch notch = (esgTargetNotch)target.SideTarget;
                    esgTargetNotchTop notchTopView = new esgTargetNotchTop();
                    notchTopView.Copy(notch);
                    rendererElevation.CurrentLayer.Add(notchTopView);

                    // Notch extent: x from the top line's ends in either order, and z centred on
                    // ExtrudeZ with half the extrude depth each way. ExtrudeZ 60 and depth 10 give
                    // 55 to 65, so the view runs from 50 to 70.
                    double notchLeft = Math.Min(notch.TopLine.Start.X, notch.TopLine.End.X);
                    double notchRight = Math.Max(notch.TopLine.Start.X, notch.TopLine.End.X);
                    double notchBottomZ = notch.ExtrudeZ - notch.ExtrudeDepth / 2;
                    double notchTopZ = notch.ExtrudeZ + notch.ExtrudeDepth / 2;

                    elevTop = notchTopZ + 5;
                    elevBottom = notchBottomZ - 5;

                    esgDimension notchLengthDim = new esgDimension(notchRight + 1, notchTopZ, notchRight + 1, notchBottomZ, 0.8f);
                    notchLengthDim.SuppressUnit = true;
                    notchLengthDim.BarHeight = 3;
                    notchLengthDim.TextScale = 1.0f;
                    notchLengthDim.LineScale = 1.0f;
                    notchLengthDim.TextPosition = esgDimension.TextPositions.Center;
                    rendererElevation.CurrentLayer.Add(notchLengthDim);

                    esgDimension notchWidthDim = new esgDimension(notchLeft, notchTopZ + 1, notchRight, notchTopZ + 1, 0.8f);
                    notchWidthDim.SuppressUnit = true;
                    notchWidthDim.BarHeight = 3;
                    notchWidthDim.TextScale = 1.0f;
                    notchWidthDim.LineScale = 1.0f;
                    rendererElevation.CurrentLayer.Add(notchWidthDim);

                    // Radiused notches get one more dimension: across x, widened by half the
                    // target length, for transverse notches; otherwise along z, extended by half
                    // the top line width at each end.
                    if (notch.Radiused)
                    {
                        if (target.Type == CalBlockTargetTypes.Transverse)
                        {
                            esgDimension radiusDim = new esgDimension(notchLeft - target.Length / 2, notchBottomZ - 1, notchRight + target.Length / 2, notchBottomZ - 1, 0.8f);
                            radiusDim.SuppressUnit = true;
                            radiusDim.BarHeight = -3;
                            radiusDim.TextScale = 1.0f;
                            radiusDim.LineScale = 1.0f;
                            rendererElevation.CurrentLayer.Add(radiusDim);
                        }
                        else
                        {
                            esgDimension radiusDim = new esgDimension(notchLeft - 1, notchTopZ + notch.TopLine.Width / 2, notchLeft - 1, notchBottomZ - notch.TopLine.Width / 2, 0.8f);
                            radiusDim.SuppressUnit = true;
                            radiusDim.BarHeight = -3;
                            radiusDim.TextScale = 1.0f;
                            radiusDim.LineScale = 1.0f;
                            radiusDim.TextPosition = esgDimension.TextPositions.Center;
                            rendererElevation.CurrentLayer.Add(radiusDim);
                        }
                    }
                }
                else if (targetType is esgTargetFlatHole)
                {
                    esgTargetFlatHole flatHole = (esgTargetFlatHole)target.SideTarget;
                    esgTargetFlatHoleTop flatHoleTop = new esgTargetFlatHoleTop();
                    flatHoleTop.Copy(flatHole);
                    rendererElevation.CurrentLayer.Add(flatHoleTop);

                    // Flat holes keep the default elevation range; their dimension is placed half
                    // the target width right of the hole's end.
                    esgDimension holeDim = new esgDimension(flatHole.End.X + target.Width / 2, flatHole.ExtrudeZ + flatHole.ExtrudeDepth / 2, flatHole.End.X + target.Width / 2, flatHole.ExtrudeZ - flatHole.ExtrudeDepth / 2, 0.8f);
                    holeDim.SuppressUnit = true;
                    holeDim.BarHeight = 3;
                    holeDim.TextScale = 1.0f;
                    holeDim.LineScale = 1.0f;
                    holeDim.TextPosition = esgDimension.TextPositions.Center;
                    rendererElevation.CurrentLayer.Add(holeDim);
                }

                esgLine elevCenterLine = new esgLine(0, elevBottom, 0, elevTop);
                elevCenterLine.LineDashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                rendererElevation.CurrentLayer.Add(elevCenterLine);

                double elevLeft = -_zonalCalBlock.OverlapWidth;
                double elevRight = _zonalCalBlock.OverlapWidth;

                // The cast requires SideTarget to be an esgTargetLine for centre-section targets.
                // The right edge widens to 5 past its end when that lies beyond the overlap.
                if (target.Section == CalBlockSides.Center)
                    elevRight = Math.Max(elevRight, ((esgTargetLine)target.SideTarget).End.X + 5);

                esgLine extTop = new esgLine(elevLeft, elevTop, elevRight, elevTop);
                extTop.LineDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                extTop.LineColor = Color.LightGray;
                rendererElevation.CurrentLayer.Add(extTop);

                esgLine extBottom = new esgLine(elevLeft, elevBottom, elevRight, elevBottom);
                extBottom.LineDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                extBottom.LineColor = Color.LightGray;
                rendererElevation.CurrentLayer.Add(extBottom);

                esgLine extLeft = new esgLine(elevLeft, elevBottom, elevLeft, elevTop);
                extLeft.LineDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                extLeft.LineColor = Color.LightGray;
                rendererElevation.CurrentLayer.Add(extLeft);

                esgLine extRight = new esgLine(elevRight, elevBottom, elevRight, elevTop);
                rendererElevation.CurrentLayer.Add(extRight);

                // For centre-section targets the right edge is dashed grey like the other edges.
                if (target.Section == CalBlockSides.Center)
                {
                    extRight.LineDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    extRight.LineColor = Color.LightGray;
                }

                if (_zonalCalBlock.ShowWeld)
                {
                    esgRectangle weldRange = new esgRectangle(
                        Controller.Document.SubjectPiece.WeldGeometry.TopLeftPoint.X,
                        elevBottom,
                        Controller.Document.SubjectPiece.WeldGeometry.TopRightPoint.X,
                        elevTop);

                    if (_zonalCalBlock.ShowReportColors)
                    {
                        weldRange.FillStyle = Controller.Document.SubjectPiece.WeldGeometry.FillStyle;
                        weldRange.LineStyle = new Pen(Color.FromArgb(0, 0, 0, 0));
                    }
                    rendererElevation.CurrentLayer.Add(weldRange);

                    esgLine lw = new esgLine(weldRange.BottomLeft, weldRange.TopLeft);
                    rendererElevation.CurrentLayer.Add(lw);

                    esgLine rw = new esgLine(weldRange.BottomRight, weldRange.TopRight);
                    rendererElevation.CurrentLayer.Add(rw);
                }

                if (_zonalCalBlock.ShowHAZ)
                {
                    esgRectangle hazRange = new esgRectangle(
                        Controller.Document.SubjectPiece.WeldGeometry.TopLeftPoint.X - Controller.Document.SubjectPiece.HAZWidth,
                        elevBottom,
                        Controller.Document.SubjectPiece.WeldGeometry.TopRightPoint.X + Controller.Document.SubjectPiece.HAZWidth,
                        elevTop);
                    if (_zonalCalBlock.ShowReportColors)
                    {
                        hazRange.FillStyle = Controller.Document.SubjectPiece.WeldGeometry.FillStyle;
                        hazRange.LineStyle = new Pen(Color.FromArgb(0, 0, 0, 0));
                    }
                    rendererElevation.CurrentLayer.Add(hazRange);
                }

                if (!_zonalCalBlock.ZBlock)
                    rendererElevation.CurrentLayer.FlipH(new esgPoint(0, 0));

                rendererElevation.ZoomFit(FitAlignment.None, 0, true, true);

                esgImage imageElevation = rendererElevation.CopyImage(targetFrameWidth * _SCALE, tableVertDivHeight * _SCALE, false, false);

                imageElevation.Start = new esgPoint(0, -(titleBoxHeight + tableHozDivHeight));
                imageElevation.End = new esgPoint(targetFrameWidth, -(titleBoxHeight + tableHozDivHeight + tableVertDivHeight));

                targetLayer.Add(imageElevation);
            }

            // Moves the finished card from the origin to its grid slot; y is negated because the
            // grid offset counts down the page.
            targetLayer.Move(xOffset, -yOffset, null);
        }

        /// <summary>
        /// Draws the closing page: a header and one row per target from AllTargetsOrdered, not the
        /// symmetric list used for the cards. It has 13 columns totalling 295 units, with rows 5
        /// high. All rows go on this one page, and the fits here and in PrintDocument_PrintPage
        /// scale the table to the surface.
        /// </summary>
        private void AddTable(RenderSurface surface)
        {
            double rowHeight = 5;

            double name = 30;
            double type = 30;
            double stream = 25;
            double section = 25;
            double position = 20;
            double X = 20;
            double Y = 20;
            double width = 20;
            double length = 20;
            double depth = 20;
            double angle = 20;
            double notchangle = 25;
            double radiused = 20;

            double col1Left = 0;
            double col2Left = col1Left + name;
            double col3Left = col2Left + type;
            double col4Left = col3Left + stream;
            double col5Left = col4Left + section;
            double col6Left = col5Left + position;
            double col7Left = col6Left + X;
            double col8Left = col7Left + Y;
            double col9Left = col8Left + width;
            double col10Left = col9Left + length;
            double col11Left = col10Left + depth;
            double col12Left = col11Left + angle;
            double col13Left = col12Left + notchangle;
            double tableRight = col13Left + radiused;

            // Headings are centred in their columns at -2.5, the middle of the first 5-unit row.
            surface.CurrentLayer.Add(new esgText(Color.Black, col1Left + name / 2, -rowHeight / 2, "Name", TextAlignmentEnum.MiddleCenter, 0, 1.2f));
            surface.CurrentLayer.Add(new esgText(Color.Black, col2Left + type / 2, -rowHeight / 2, "Type", TextAlignmentEnum.MiddleCenter, 0, 1.2f));
            surface.CurrentLayer.Add(new esgText(Color.Black, col3Left + stream / 2, -rowHeight / 2, "Stream", TextAlignmentEnum.MiddleCenter, 0, 1.2f));
            surface.CurrentLayer.Add(new esgText(Color.Black, col4Left + section / 2, -rowHeight / 2, "Section", TextAlignmentEnum.MiddleCenter, 0, 1.2f));
            surface.CurrentLayer.Add(new esgText(Color.Black, col5Left + position / 2, -rowHeight / 2, "Position", TextAlignmentEnum.MiddleCenter, 0, 1.2f));
            surface.CurrentLayer.Add(new esgText(Color.Black, col6Left + X / 2, -rowHeight / 2, "X", TextAlignmentEnum.MiddleCenter, 0, 1.2f));
            surface.CurrentLayer.Add(new esgText(Color.Black, col7Left + Y / 2, -rowHeight / 2, "Y", TextAlignmentEnum.MiddleCenter, 0, 1.2f));
            surface.CurrentLayer.Add(new esgText(Color.Black, col8Left + width / 2, -rowHeight / 2, "Width", TextAlignmentEnum.MiddleCenter, 0, 1.2f));
            surface.CurrentLayer.Add(new esgText(Color.Black, col9Left + length / 2, -rowHeight / 2, "Length", TextAlignmentEnum.MiddleCenter, 0, 1.2f));
            surface.CurrentLayer.Add(new esgText(Color.Black, col10Left + depth / 2, -rowHeight / 2, "Depth", TextAlignmentEnum.MiddleCenter, 0, 1.2f));
            surface.CurrentLayer.Add(new esgText(Color.Black, col11Left + angle / 2, -rowHeight / 2, "Angle", TextAlignmentEnum.MiddleCenter, 0, 1.2f));
            surface.CurrentLayer.Add(new esgText(Color.Black, col12Left + notchangle / 2, -rowHeight / 2, "Notch Angle", TextAlignmentEnum.MiddleCenter, 0, 1.2f));
            surface.CurrentLayer.Add(new esgText(Color.Black, col13Left + radiused / 2, -rowHeight / 2, "Radiused", TextAlignmentEnum.MiddleCenter, 0, 1.2f));

            // Header dividers sit at each column's left edge from the second column on; the first
            // column's left edge and the table's right edge get no line.
            surface.CurrentLayer.Add(new esgLine(Color.Gray, 1, col2Left, 0, col2Left, -rowHeight));
            surface.CurrentLayer.Add(new esgLine(Color.Gray, 1, col3Left, 0, col3Left, -rowHeight));
            surface.CurrentLayer.Add(new esgLine(Color.Gray, 1, col4Left, 0, col4Left, -rowHeight));
            surface.CurrentLayer.Add(new esgLine(Color.Gray, 1, col5Left, 0, col5Left, -rowHeight));
            surface.CurrentLayer.Add(new esgLine(Color.Gray, 1, col6Left, 0, col6Left, -rowHeight));
            surface.CurrentLayer.Add(new esgLine(Color.Gray, 1, col7Left, 0, col7Left, -rowHeight));
            surface.CurrentLayer.Add(new esgLine(Color.Gray, 1, col8Left, 0, col8Left, -rowHeight));
            surface.CurrentLayer.Add(new esgLine(Color.Gray, 1, col9Left, 0, col9Left, -rowHeight));
            surface.CurrentLayer.Add(new esgLine(Color.Gray, 1, col10Left, 0, col10Left, -rowHeight));
            surface.CurrentLayer.Add(new esgLine(Color.Gray, 1, col11Left, 0, col11Left, -rowHeight));
            surface.CurrentLayer.Add(new esgLine(Color.Gray, 1, col12Left, 0, col12Left, -rowHeight));
            surface.CurrentLayer.Add(new esgLine(Color.Gray, 1, col13Left, 0, col13Left, -rowHeight));

            int tableRow = 1;

            foreach (var target in _zonalCalBlock.AllTargetsOrdered)
            {
                // Row text is centred at -5 × row - 2.5, so the first target sits at -7.5.
                surface.CurrentLayer.Add(new esgText(Color.Black, col1Left + name / 2, -rowHeight * tableRow - rowHeight / 2, target.Name, TextAlignmentEnum.MiddleCenter, 0, 1));
                surface.CurrentLayer.Add(new esgText(Color.Black, col2Left + type / 2, -rowHeight * tableRow - rowHeight / 2, target.Type.ToString(), TextAlignmentEnum.MiddleCenter, 0, 1));
                surface.CurrentLayer.Add(new esgText(Color.Black, col3Left + stream / 2, -rowHeight * tableRow - rowHeight / 2, target.Stream.ToString(), TextAlignmentEnum.MiddleCenter, 0, 1));
                surface.CurrentLayer.Add(new esgText(Color.Black, col4Left + section / 2, -rowHeight * tableRow - rowHeight / 2, target.Section.ToString(), TextAlignmentEnum.MiddleCenter, 0, 1));
                // Position always uses PositionRelative here, whatever PositionFrom is. The
                // letters in the format string are copied as literal text, so 12.5 prints as
                // 12.50mm.
                surface.CurrentLayer.Add(new esgText(Color.Black, col5Left + position / 2, -rowHeight * tableRow - rowHeight / 2, target.PositionRelative.ToString("0.00mm"), TextAlignmentEnum.MiddleCenter, 0, 1));
                surface.CurrentLayer.Add(new esgText(Color.Black, col6Left + X / 2, -rowHeight * tableRow - rowHeight / 2, target.X.ToString("0.00mm"), TextAlignmentEnum.MiddleCenter, 0, 1));
                surface.CurrentLayer.Add(new esgText(Color.Black, col7Left + Y / 2, -rowHeight * tableRow - rowHeight / 2, target.Y.ToString("0.00mm"), TextAlignmentEnum.MiddleCenter, 0, 1));
                surface.CurrentLayer.Add(new esgText(Color.Black, col8Left + width / 2, -rowHeight * tableRow - rowHeight / 2, target.Width.ToString("0.00mm"), TextAlignmentEnum.MiddleCenter, 0, 1));
                surface.CurrentLayer.Add(new esgText(Color.Black, col9Left + length / 2, -rowHeight * tableRow - rowHeight / 2, target.Length.ToString("0.00mm"), TextAlignmentEnum.MiddleCenter, 0, 1));
                surface.CurrentLayer.Add(new esgText(Color.Black, col10Left + depth / 2, -rowHeight * tableRow - rowHeight / 2, target.Depth.ToString("0.00mm"), TextAlignmentEnum.MiddleCenter, 0, 1));
                surface.CurrentLayer.Add(new esgText(Color.Black, col11Left + angle / 2, -rowHeight * tableRow - rowHeight / 2, target.Angle.ToString("0.0°"), TextAlignmentEnum.MiddleCenter, 0, 1));

                // Notch angle is left blank for non-notch targets and for the center notch.
                if (ZoneTargetBuilder.IsTargetNotch(target.Type))
                    if (target.Type != CalBlockTargetTypes.Center)
                        surface.CurrentLayer.Add(new esgText(Color.Black, col12Left + notchangle / 2, -rowHeight * tableRow - rowHeight / 2, target.NotchAngle.ToString("0.0°"), TextAlignmentEnum.MiddleCenter, 0, 1));

                // The Radiused column is filled for every notch kind, including the centre notch.
                if (ZoneTargetBuilder.IsTargetNotch(target.Type))
                    surface.CurrentLayer.Add(new esgText(Color.Black, col13Left + radiused / 2, -rowHeight * tableRow - rowHeight / 2, target.Radiused ? "Yes" : "No", TextAlignmentEnum.MiddleCenter, 0, 1));

                surface.CurrentLayer.Add(new esgLine(Color.Gray, 1, col2Left, -rowHeight * tableRow, col2Left, -rowHeight * (tableRow + 1)));
                surface.CurrentLayer.Add(new esgLine(Color.Gray, 1, col3Left, -rowHeight * tableRow, col3Left, -rowHeight * (tableRow + 1)));
                surface.CurrentLayer.Add(new esgLine(Color.Gray, 1, col4Left, -rowHeight * tableRow, col4Left, -rowHeight * (tableRow + 1)));
                surface.CurrentLayer.Add(new esgLine(Color.Gray, 1, col5Left, -rowHeight * tableRow, col5Left, -rowHeight * (tableRow + 1)));
                surface.CurrentLayer.Add(new esgLine(Color.Gray, 1, col6Left, -rowHeight * tableRow, col6Left, -rowHeight * (tableRow + 1)));
                surface.CurrentLayer.Add(new esgLine(Color.Gray, 1, col7Left, -rowHeight * tableRow, col7Left, -rowHeight * (tableRow + 1)));
                surface.CurrentLayer.Add(new esgLine(Color.Gray, 1, col8Left, -rowHeight * tableRow, col8Left, -rowHeight * (tableRow + 1)));
                surface.CurrentLayer.Add(new esgLine(Color.Gray, 1, col9Left, -rowHeight * tableRow, col9Left, -rowHeight * (tableRow + 1)));
                surface.CurrentLayer.Add(new esgLine(Color.Gray, 1, col10Left, -rowHeight * tableRow, col10Left, -rowHeight * (tableRow + 1)));
                surface.CurrentLayer.Add(new esgLine(Color.Gray, 1, col11Left, -rowHeight * tableRow, col11Left, -rowHeight * (tableRow + 1)));
                surface.CurrentLayer.Add(new esgLine(Color.Gray, 1, col12Left, -rowHeight * tableRow, col12Left, -rowHeight * (tableRow + 1)));
                surface.CurrentLayer.Add(new esgLine(Color.Gray, 1, col13Left, -rowHeight * tableRow, col13Left, -rowHeight * (tableRow + 1)));
                // Each row draws the rule along its top edge; with no targets only the header is
                // drawn.
                surface.CurrentLayer.Add(new esgLine(Color.Gray, 1, 0, -rowHeight * tableRow, tableRight, -rowHeight * tableRow));

                tableRow++;
            }

            surface.ZoomFit(FitAlignment.None, 0, false, true);

            // Set after the fit, so the next check of the flags in PrintDocument_PrintPage ends
            // the print run.
            _tablePrinted = true;
        }

        #endregion Private Methods

        /// <summary>
        /// Returns the usable part of the page, the printable area intersected with the margins, in
        /// the print graphics' page units, and moves the graphics origin while doing so. It reads
        /// _printArgs, so it only works after PrintDocument_PrintPage has stored them.
        /// </summary>
        private RectangleF GetPrintableRectangle()
        {
            RectangleF rcPage = MiraRa.Printing.QuarterScalePage.PrintableArea(_printArgs.PageSettings);
            // When the page is landscape, the printable area is rearranged into landscape order: x
            // swaps with y, and width with height.
            RectangleF rcPaper = new RectangleF(
                _printArgs.PageSettings.Landscape ? rcPage.Y : rcPage.X,
                _printArgs.PageSettings.Landscape ? rcPage.X : rcPage.Y,
                _printArgs.PageSettings.Landscape ? rcPage.Height : rcPage.Width,
                _printArgs.PageSettings.Landscape ? rcPage.Width : rcPage.Height);

            // In preview the origin moves by the paper offset less the margin; for a printer only
            // the margin is subtracted.
            if (IsPreview)
                _printArgs.Graphics.TranslateTransform(rcPaper.X - _printArgs.MarginBounds.X, rcPaper.Y - _printArgs.MarginBounds.Y);
            else
                _printArgs.Graphics.TranslateTransform(-_printArgs.MarginBounds.X, -_printArgs.MarginBounds.Y);

            // Calculate usable page area in hundredths of an inch
            Rectangle rcPageInch =
              Rectangle.Truncate(rcPaper);
            // The page rectangle is shrunk by one unit in each direction; only its left and top
            // are used later, for the printer offset.
            rcPageInch.Width -= 1;
            rcPageInch.Height -= 1;

            // Intersect usable page area with user requested margins
            RectangleF rcMarginsInch =
              (RectangleF)_printArgs.MarginBounds;
            // Margins that reach beyond the paper are clipped to it by the intersection.
            rcMarginsInch.Intersect(rcPaper);

            // Fix very small deviations to ensure we stay within page boundaries
            Rectangle rcResult =
              Rectangle.Truncate(rcMarginsInch);
            rcResult.Width -= 1;
            rcResult.Height -= 1;

            // Return origin based page area and margins
            if (!IsPreview)
                rcResult.Offset(-rcPageInch.Left, -rcPageInch.Top);
            return (RectangleF)rcResult;
        }
    }
}

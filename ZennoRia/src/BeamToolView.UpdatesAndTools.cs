/*
 * Handles the main view's menu and toolbar commands: application and catalog update checks, undo
 * and redo, copying and exporting the drawing, importing geometry and profile files, switching
 * between the subject piece, the calibration block and user drawings, and the probe bar display.
 * Most handlers act on the shared Controller and its Document, then refresh the screen through
 * UpdateToolbarState, Render or CadSurface.ZoomFit. Undo and redo replace the whole workspace from
 * XML while rendering is suspended, and then point CurrentPiece back at the document's piece.
 * Catalog checks run on a worker task and show their missing-file notices through the owner
 * control's Invoke. The 3D viewport is created the first time it is needed and reused after that.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

using devDept.Geometry;
using ValriVik;
using ZennoRia.CalBlock;
using ZennoRia.Misc_Forms;
using ZennoRia.Properties;
using ZennoRia.UTObjects;
using ZennoRia.UTObjects.Base;
using ZennoRia.UTObjects.Weld;
using MiraRa;
using TelmeTra;
using SYTAREX.Services;
using static SYTAREX.Services.sytarexRegistry;
using SYTAREX.UI;
using SYTAREX.UI.Dialogs;
using SYTAREX.UI.Popups;
using SYTAREX.UI.Services;
using SYTAREX.UI.WebUpdate;
using MathNet.Numerics.LinearAlgebra;
using MoreLinq;
using Newtonsoft.Json;
using NDTLib;
using OneOf;

using static ZennoRia.Common;
using static SYTAREX.Services.Utility;
using static SYTAREX.Services.sytarexRegistry.AppSetting;

namespace ZennoRia {
    public partial class BeamToolView {
        /// <summary>
        /// Pending changes are saved first, and if SaveChanges returns false no check is made. When
        /// the application updater reports an update, the application is told to exit. The catalog
        /// check is then queued on a worker task.
        /// </summary>
        internal bool DoCheckForUpdate(bool silent) {
            if (!SaveChanges())
                return false;

            sytarexWebUpdate AutoUpdater = GetUpdateService();

            // Application.Exit returns to the caller, so execution continues and the catalog check
            // below is still queued after an exit request.
            if (AutoUpdater.CheckForUpdate(this, silent))
                System.Windows.Forms.Application.Exit();

            Task.Run(() => CheckForCatalogUpdates(silent));

            // The cancelled-save path and the normal path both return false, so callers cannot
            // tell them apart from the result.
            return false;
        }

        /// <summary>
        /// Returns at once; the work runs on the thread pool, with this view passed as the owner so
        /// UI calls can be marshalled back to its thread.
        /// </summary>
        public void CheckForCatalogUpdates(bool Silent, bool autoDownloadIfMissing = false) {
            Task.Run(() => _CheckForCatalogUpdates(this, Silent, autoDownloadIfMissing));
        }
        /// <summary>
        /// Checks the main catalog first and then, when the high-temp module is enabled, the
        /// high-temp catalog. Each check has its own try/catch, so a failure in the first still
        /// lets the second run. Afterwards a message is shown if either required catalog file still
        /// does not exist.
        /// </summary>
        static void _CheckForCatalogUpdates(Control owner, bool Silent, bool autoDownloadIfMissing) {
            // The Silent argument is overwritten here, so every CheckForUpdate call and every
            // HandleException call below runs with Silent set to true.
            Silent = true;
            string MetaData = "";
            //      The catalog's updating is based on the $Version$ which is in the top of the file after the header.
            //      Changes made to the catalog's tables MUST incriment this $$Version$$ number

            try {
                // Each spectrum has an ID field -> UpdateXML view take the Max(ID).
                int catId = -1;
                // autoDownload stays false while the catalog file exists; only the missing-file
                // branch copies autoDownloadIfMissing into it.
                bool autoDownload = false;
                if (Controller.CatalogFileExists()) {
                    DataTable tbl = Controller.GetCatalogTable("Version");
                    // The ID in the first row of the Version table is the local catalog version
                    // that the updater compares; catId stays -1 when the file is missing.
                    catId = SafeDataCaster.ToInt(tbl.Rows[0]["ID"]);  // latest versio in the catalog file. 
                }
                else {
                    autoDownload = autoDownloadIfMissing;
                    // This method runs on a worker thread, so the message box is marshalled onto
                    // the owner's UI thread with Invoke, which blocks until the user dismisses it.
                    owner.Invoke(new Action(() => { MessageBox.Show(StaticLocalization.GetLocalizedString("$2182 The catalog file is missing. It will now be downloaded.")); }));
                }
                // A stored UpdateURLCatalog setting replaces the built-in default address.
                string UpdateURLCat = AppSetting.Load("UpdateURLCatalog", "http://updates.example/BeamTool9CatalogV3.xml", "").ToString();

                // The updater is given the local catId and the "Catalog" resource name;
                // autoDownload is true only when the file was missing and the caller asked for
                // automatic download.
                var autoUpdaterCat = new sytarexWebResourceUpdate(owner, "the Catalog", sytarexRegistry.ProductName, sytarexRegistry.ProductVersion, "Catalog", catId, MetaData, UpdateURLCat, "-u", (UpdateCompareLevel)3, autoDownload);
                // The updater's owner is replaced by Controller.View after construction, so later
                // UI from the updater goes to that view rather than to the owner argument.
                autoUpdaterCat.owner = Controller.View;
                autoUpdaterCat.CheckForUpdate(Silent);
            }
            catch (Exception ex) {
                // Errors from reading the version table or from the update check end up here;
                // because Silent was forced to true, the last argument is false.
                Controller.HandleException("Failure downloading catalog.", ex, !Silent);
            }

            // High Temp Catalog
            if (Controller.MODULE_HighTemp) {
                try {
                    int catId = -1;
                    bool autoDownload = false;
                    // The high-temp file counts as present only if it exists and has a non-zero
                    // length, so an empty file goes down the missing-file branch and shows the
                    // download notice.
                    var iHighTempCatFI = new FileInfo(Common.HighTempCatalogFileSpec());
                    if (iHighTempCatFI.Exists && iHighTempCatFI.Length > 0) {
                        try {
                            DataTable tbl = Controller.GetHighTempCatalogTable("Version");
                            // Convert.ToInt32 throws on a DBNull or non-numeric ID, unlike
                            // SafeDataCaster above; such an error reaches the outer catch, while
                            // an SQLiteException leaves catId at -1.
                            catId = Convert.ToInt32(tbl.Rows[0]["ID"]);
                        }
                        catch (System.Data.SQLite.SQLiteException) {
                            // Can occurr when the high temp cataloag has just been downloaded, but the DB is not ready. Just try again on next startup. 
                            catId = -1;
                        }
                    }
                    else {
                        // As with the main catalog, only a missing or empty file lets
                        // autoDownloadIfMissing take effect.
                        autoDownload = autoDownloadIfMissing;
                        owner.Invoke(new Action(() => { MessageBox.Show(StaticLocalization.GetLocalizedString("$2183 The high temp catalog file is missing. It will now be downloaded.")); }));
                    }
                    // The UpdateURLHighTempCatalog setting, when present, replaces the default
                    // address for the high-temp catalog.
                    string UpdateURL = AppSetting.Load("UpdateURLHighTempCatalog",
                        "http://updates.example/BeamTool9HighTempCatalogV3.xml", "");
                    if (Controller.MODULE_HighTemp) {
                        var autoUpdaterHTC = new sytarexWebResourceUpdate(owner, "the High Temp Catalog", sytarexRegistry.ProductName, sytarexRegistry.ProductVersion, "HighTempCatalog", catId, MetaData, UpdateURL, "-u", (SYTAREX.Services.Utility.UpdateCompareLevel)3, autoDownload);
                        autoUpdaterHTC.CheckForUpdate(Silent);
                    }
                }
                catch (Exception ex) {
                    // Failures here are reported separately from the main catalog, so both errors
                    // can be reported in a single run.
                    Controller.HandleException("Failure downloading high temp catalog.", ex, !Silent);
                }
            }

            // If itz thar, itz thar
            if (!Controller.CatalogFileExists())
                System.Windows.Forms.MessageBox.Show(StaticLocalization.GetLocalizedString(
                    "$2180 There was an error downloading the catalog. Some features may not work."));
            else if (Controller.MODULE_HighTemp && !Controller.HighTempCatalogFileExists())
                System.Windows.Forms.MessageBox.Show(StaticLocalization.GetLocalizedString(
                    "$2181 There was an error downloading the High Temperature catalog. Some features may not work."));
        }

        private void cmdHelpReleaseHistory_Click(object sender, EventArgs e) {
            var updateUrl =
                   sytarexRegistry.AppSetting.Load("UpdateURL", "http://updates.example/BeamTool9.xml", "");
            var autoUpdater = new sytarexWebUpdate(sytarexRegistry.ProductName,
                   sytarexRegistry.ProductVersion, updateUrl, "-u", (SYTAREX.Services.Utility.UpdateCompareLevel)3);

            throw new Exception("ShowReleaseHistory() Not implemented");
        }

        private void mnuHelpAbout_Click(object sender, EventArgs e) {
            var frmAbout = new frmAbout();
            frmAbout.ShowDialog(this);
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here;
            // any exception during disposal is swallowed.
            try {
                frmAbout.Dispose();
            }
            catch {
                // ignored - attempt to destroy
            }
        }

        /// <summary>
        /// In ISO mode the 3D viewport is the visible surface, so the raster copy comes from it;
        /// otherwise it comes from the 2D CadSurface.
        /// </summary>
        private void cmdEditCopyImage_Click(object sender, EventArgs e) {
            if (_ViewMode == ViewModes.ISO)
                viewport3D.CopyToClipboardRaster();
            else
                CadSurface.CopyBitmapToClipboard();
        }

        /// <summary>
        /// EmfPlusDual writes both EMF and EMF+ records, so programs that only read plain EMF can
        /// still show the copied metafile.
        /// </summary>
        private void cmdEditCopyMetafile_Click(object sender, EventArgs e) {
            if (_ViewMode == ViewModes.ISO)
                viewport3D.CopyToClipboardVector();
            else
                CadSurface.CopyMetafileToClipboard(EmfType.EmfPlusDual);
        }

        // Clear and create a new workspace
        public void cmdFileNewWorkspace_Click(object sender, EventArgs e) {
            // A false result from SaveChanges means the user cancelled, and the current workspace
            // is kept.
            if (!SaveChanges()) return;
            WorkspaceNew();
        }

        private void cmdOptions_Click(object sender, EventArgs e) {
            // Options are reapplied and the view redrawn whatever the dialog returned, so changes
            // the dialog made directly still take effect.
            Controller.Options.ShowDialog(this);
            InitFormOptions();
            Render();
        }

        /// <summary>
        /// Is this view param (BeamTool) view doing an undo snapshot currently? For preventing recursion
        /// </summary>
        public bool IsDoingUndoSnapShot => _isUndoDoingSnapshot;

        /// <summary>
        /// Does nothing without an undo manager. The XML held before the snapshot is compared with
        /// the XML after it, so the document is marked changed only when the workspace really
        /// differs; a snapshot of unchanged state leaves the Changed flag as it was.
        /// </summary>
        public void UndoSnapshot(string Caption, object undoTypeTag = null) {
            if (Controller.UndoManager == null)
                return;

            try {
                // Kept true for the whole snapshot and cleared in finally, so IsDoingUndoSnapShot
                // reads true while WorkspaceXML and UpdateToolbarState run, and is reset even if
                // they throw.
                _isUndoDoingSnapshot = true;

                // Read before Snapshot so it holds the state before the new entry; compared with
                // xml below.
                var checkXml = Controller.UndoManager.CurrentXML();
                var xml = WorkspaceXML;
                Controller.UndoManager?.Snapshot(Caption, xml, undoTypeTag);
                UpdateToolbarState();

                if (checkXml != xml)
                    Controller.Document.Changed = true;
            }
            finally {
                _isUndoDoingSnapshot = false;
            }
        }

        private void mnuEditRedo_Click(object sender, EventArgs e) {
            PerformRedo(1);
        }

        /// <summary>
        /// Undoing and SuspendRender stay set while the workspace is replaced and all views are
        /// updated, and the finally block clears both even if loading the XML throws.
        /// </summary>
        private void PerformRedo(int Steps) {
            try {
                Controller.UndoManager.Undoing = true;
                SuspendRender = true;
                var XML = Controller.UndoManager.Redo(Steps);
                // An empty result means there is nothing to redo; returning inside try still runs
                // finally, but the piece, toolbar and render steps after it are skipped.
                if (XML == "") return;
                WorkspaceXML = XML;
                Controller.BroadcastUpdateAllViews();
            }
            finally {
                SuspendRender = false;
                Controller.UndoManager.Undoing = false;
            }

            // After the workspace is reloaded, CurrentPiece is pointed back at the document's own
            // piece of the same kind: CalBlock if the current piece is a CalBlockPiece, otherwise
            // SubjectPiece.
            if (Controller.Document.CurrentPiece is CalBlockPiece)
                Controller.Document.CurrentPiece = Controller.Document.CalBlock;
            else
                Controller.Document.CurrentPiece = Controller.Document.SubjectPiece;

            Controller.UpdateParameterViews();
            UpdateToolbarState();
            Render();
        }

        /// <summary>
        /// Follows the same order as PerformRedo, but walks Steps entries back through the undo
        /// history.
        /// </summary>
        private void PerformUndo(int Steps) {
            // Do it
            try {
                Controller.UndoManager.Undoing = true;
                SuspendRender = true;

                var XML = Controller.UndoManager.Undo(Steps);
                // An empty string from Undo means there is nothing to undo; the finally block
                // still clears the flags.
                if (XML == "") return;
                WorkspaceXML = XML;
                Controller.BroadcastUpdateAllViews();
            }
            finally {
                SuspendRender = false;
                Controller.UndoManager.Undoing = false;
            }

            // Points CurrentPiece back at the calibration block or the subject piece of the
            // reloaded document, as in PerformRedo.
            if (Controller.Document.CurrentPiece is CalBlockPiece)
                Controller.Document.CurrentPiece = Controller.Document.CalBlock;
            else
                Controller.Document.CurrentPiece = Controller.Document.SubjectPiece;

            Controller.UpdateParameterViews();
            UpdateToolbarState();
            Render();
        }

        private void mnuFileExportGeometries_Click(object sender, EventArgs e) {
            CadSurface.GeometryLayers.Export("");
        }

        private void mnuFileImportGeometries_Click(object sender, EventArgs e) {
            using (OpenFileDialog dlgOpen = new OpenFileDialog()) {
                // The starting folder is the ProbeSetDir setting, falling back to LastOpenFolder
                // and then to Controller.DataPath.
                dlgOpen.InitialDirectory = AppSetting.Load("ProbeSetDir", AppSetting.Load("LastOpenFolder",
                            Controller.DataPath, ""), "");
                dlgOpen.Filter = "BeamTool Geometries|*.btrl";
                dlgOpen.DefaultExt = "*.btrl";
                dlgOpen.Title = "Import Geometries";
                if (dlgOpen.ShowDialog() == DialogResult.OK) {
                    // Layout is suspended while geometry is imported and properties are
                    // recalculated, and resumed before ZoomFit so the fit uses the final control
                    // size.
                    SuspendLayout();
                    // The second argument is passed as false to Import.
                    CadSurface.GeometryLayers.Import(dlgOpen.FileName, false);
                    // SuspendRender is cleared before Render so the imported geometry is actually
                    // drawn.
                    SuspendRender = false;
                    Render();

                    // Show the augmented geometries
                    BroadcastUpdateCalculatedProperties(null);

                    ResumeLayout();
                    CadSurface.ZoomFit();
                }
            }
        }

        private void frmMain_Activated(object sender, EventArgs e) {
        }

        private void mnuZONALLicenseActivate_Click(object sender, EventArgs e) {
            var licMan = Program.GetZonalLicenseManager();

            // Only the Indefinite level turns on the ZONAL module and shows the confirmation; any
            // other level leaves MODULE_Zonal unchanged and shows nothing.
            sytarexSoftLicense.SoftLicense.ActivationLevels licLevel = licMan.Active();

            if (licLevel == sytarexSoftLicense.SoftLicense.ActivationLevels.Indefinite) {
                Controller.MODULE_Zonal = true;
                MessageBox.Show("BeamTool ZONAL Add-on Activated.", "BeamTool ZONAL",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void mnuZONALLicenseDeactivate_Click(object sender, EventArgs e) {
            var licMan = Program.GetZonalLicenseManager();
            // The module flag is cleared after DeActivate, without checking the result.
            licMan.DeActivate();
            Controller.MODULE_Zonal = false;
        }

        private void mnuToolsAddOnManager_Click(object sender, EventArgs e) {
            ShowAddonManager();
        }

        public void ShowAddonManager() {
            using (frmAddOnManager frmAddOn = new frmAddOnManager()) {
                frmAddOn.ShowDialog(this);
            }
        }

        /// <summary>
        /// The 2D selection is cleared, the viewport is created if needed and brought to the front,
        /// the axis-label setting is copied from the 2D surface, and the 2D tool buttons are turned
        /// off before the scene is rendered and shown in trimetric view.
        /// </summary>
        private void cmdView3D_Click(object sender, EventArgs e) {
            CadSurface.ClearSelection();
            Start3DViewport();
            _ViewMode = ViewModes.ISO;
            viewport3D.BringToFront();

            viewport3D.ShowAxisLabels = CadSurface.ShowAxisLabels;
            Update2DToolButtons(false);
            UpdateToolbarState();
            viewport3D.SetActiveTool(ESViewport.VPTools.Rotate);

            Render3DView(this.Drawing.RenderSurface);
            viewport3D.ViewTrimetric();
        }

        /// <summary>
        /// Creates the viewport only once; later calls leave the existing instance, its handlers
        /// and its SceneBuilder unchanged.
        /// </summary>
        private void Start3DViewport() {
            if (viewport3D == null) {
                viewport3D = new ESViewport();

                viewport3D.OnHandleException += (o, e) => Controller.HandleException(e);
                viewport3D.OnHandleException2 += (o, e) => Controller.HandleException(e.Item1, e.Item2, e.Item3, e.Item4);

                // The scene builder comes from the subject piece at creation time, even when the
                // calibration block is the current piece.
                viewport3D.SceneBuilder = Controller.Document.SubjectPiece.GetSceneBuilder(false);

                viewport3D.Location = new Point(667, 247);
                viewport3D.Name = "viewport3D";
                viewport3D.Size = new Size(439, 290);
                viewport3D.TabIndex = 7;
                toolTips.SetToolTipImage(viewport3D, null);

                // Dock Fill overrides the Location and Size set above once the control is added.
                viewport3D.Dock = DockStyle.Fill;
                viewport3D.BringToFront();
                Controls.Add(viewport3D);
            }
        }

        private void UpdateProbeListState() {
            // Any display mode other than Compact or Side falls through to the full-bar image and
            // tooltip; Side mode also reuses the full-bar tooltip image.
            if (ProbeList.DisplayMode == ProbeListDisplayMode.Compact) {
                cmdProbeBarState.Image = Resources.ProbeBarCompact;
                toolTips.SetToolTip(cmdProbeBarState,
                    StaticLocalization.GetLocalizedString("$1707 Compact Probe Bar"));
                toolTips.SetToolTipImage(cmdProbeBarState, Resources.TipProbeBarCompact);
            } else if (ProbeList.DisplayMode == ProbeListDisplayMode.Side) {
                cmdProbeBarState.Image = Resources.ProbeBarSide;
                toolTips.SetToolTip(cmdProbeBarState,
                    StaticLocalization.GetLocalizedString("$1988 Side Probe Bar"));
                toolTips.SetToolTipImage(cmdProbeBarState, Resources.TipProbeBarFull);
            } else {
                cmdProbeBarState.Image = Resources.ProbeBarFull;
                toolTips.SetToolTip(cmdProbeBarState,
                    StaticLocalization.GetLocalizedString("$1706 Full Probe Bar"));
                toolTips.SetToolTipImage(cmdProbeBarState, Resources.TipProbeBarFull);
            }
        }

        /// <summary>
        /// A non-empty message turns on the application-wide wait cursor and the default empty
        /// message turns it off; Message must not be null because its Length is read.
        /// </summary>
        public void StatusMessage(string Message = "") {
            Application.UseWaitCursor = Message.Length > 0;
            lblPrompt.Text = Message;
            lblPrompt.Invalidate();
            // Update repaints at once, so the prompt appears even when the UI thread goes on with
            // long work before it returns to the message loop.
            this.Update();
        }

        // Main Toolbar
        private void mnuToolsCommandPrompt_Click(object sender, EventArgs e) {
            CadSurface.ShowCLI = !CadSurface.ShowCLI;
        }

        private void mnuFileExportAutodesk_Click(object sender, EventArgs e) {
            // If the 3D viewport has never been created, the 3D view is switched on first to
            // create it, which also changes the view mode.
            if (viewport3D == null)
                cmdView3D_Click(null, null);

            // The export uses the layers of the 2D render surface, not a scene taken from the
            // viewport.
            viewport3D.ExportAutodesk(CadSurface.RenderSurface.Layers);
        }

        private void cmdShowDefectTable_Click(object sender, EventArgs e) {
            // The editor is shown or hidden according to the button's Checked value when the click
            // is handled.
            if (cmdShowDefectTable.Checked)
                Controller.ShowDefectEditor();
            else
                Controller.HideDefectEditor();
        }

        private void frmMain_KeyDown(object sender, KeyEventArgs e) {
            // Only Ctrl+S and Ctrl+P are handled; the event is not marked handled, so other
            // handlers still see the key.
            if (e.Control) {
                switch (e.KeyCode) {
                    case Keys.S:
                        cmdWorkspaceSave_Click(sender, e);
                        break;
                    case Keys.P:
                        mnuFilePrint_Click(sender, e);
                        break;
                }
            }
        }

        private void mnuToolsConstructTopView_Click(object sender, EventArgs e) {
            // Remove all Geometries that are tagged ConstructedTopView
            // These are created from the Extents of the upper surface geometries
            List<esgGraphic> TopViewLayer =
                    Controller.Document.SubjectPiece.TopViewGeometryLayers
                    .SelectMany(l => l)
                    .Where(g => g.Tag == "ConstructedTopView").ToList();

            // Constructed lines from an earlier run are removed first, so running the command
            // again does not stack new lines on top of old ones.
            foreach (esgGraphic graphic in TopViewLayer)
                Controller.Document.SubjectPiece.TopViewGeometryLayers
                    .RemoveGraphic(graphic);

            // Construct new Lines
            var Points = new List<double>();
            foreach (esgLayer l in Controller.Document.SubjectPiece.SideViewGeometryLayers) {
                foreach (esgGraphic g in l) {
                    // Only graphics flagged Reflective contribute; Points.Contains keeps each X
                    // coordinate once, using exact double equality.
                    if (g.Reflective || g.Reflective)
                        foreach (esgPoint p in g.BoundingPoints())
                            if (!Points.Contains(p.X)) Points.Add(p.X);
                }
            }

            double minX = double.NaN;
            double maxX = double.NaN;

            // Each X becomes a line running from 0 to the piece Length, while the smallest and
            // largest X are tracked. For X values 10, 40 and 25 this gives three such lines, and
            // the two closing lines run from 10 to 40 at 0 and at Length.
            foreach (double intX in Points) {
                esgLine line = new esgLine(intX, 0, intX, Controller.Document.SubjectPiece.Length);
                line.Tag = "ConstructedTopView";
                Controller.Document.SubjectPiece.TopViewGeometryLayers.CurrentLayer.Add(line);
                if (double.IsNaN(minX) || intX < minX)
                    minX = intX;

                if (double.IsNaN(maxX) || intX > maxX)
                    maxX = intX;
            }

            Controller.Document.SubjectPiece.TopViewGeometryLayers.CurrentLayer.Add(
                 new esgLine(minX, 0, maxX, 0) { Tag = "ConstructedTopView" });

            Controller.Document.SubjectPiece.TopViewGeometryLayers.CurrentLayer.Add(
                new esgLine(minX, Controller.Document.SubjectPiece.Length, maxX, Controller.Document.SubjectPiece.Length)
                { Tag = "ConstructedTopView" });

            // Any constructed line that duplicates existing geometry is removed before the view is
            // fitted.
            CadSurface.DeleteDuplicateGeometries(Controller.Document.SubjectPiece.TopViewGeometryLayers);
            CadSurface.ZoomFit();
        }

        private void CadSurface_CLICommandEntered(CLIArgs args) {
            // Commands are compared case-insensitively through ToLower; any command not listed
            // leaves Handled false.
            if (args.Command.ToLower() == "save") {
                cmdWorkspaceSave_Click(null, null);
                args.Handled = true;
            } else if (args.Command.ToLower() == "open") {
                cmdWorkspaceLoad_Click(null, null);
                args.Handled = true;
            } else if (args.Command.ToLower() == "new") {
                WorkspaceNew();
                args.Handled = true;
            } else if (args.Command == "?" || args.Command.ToLower() == "help") {
                Help.ShowHelp(this, theHelpProvider.HelpNamespace, "commands.htm");
                args.Handled = true;
            }
        }

        private void mnuToolsSimplifyPolyline_Click(object sender, EventArgs e) {
            CadSurface.SimplifySelectedPolylines();
        }

        private void mnuToolsTargetBoreLines_Click(object sender, EventArgs e) {
            // The first selected graphic must be an esgZone; any other selection makes the cast
            // throw.
            var selectedZone = (esgZone)CadSurface.GeometryLayers.FirstSelected;

            // The mid line is perpendicular to the zone angle and centred on the zone's start. For
            // a zone of Length 20 and Angle 0 it runs from 10 units at +90 degrees to 10 units at
            // -90 degrees through Start.
            esgLine midLine = new esgLine(selectedZone.Start.Project(selectedZone.Length / 2d, selectedZone.Angle + 90), selectedZone.Start.Project(selectedZone.Length / 2d, selectedZone.Angle - 90));
            // Both bore lines start at the ends of the mid line and run 50 units along the zone
            // angle; the target line does the same from the zone start and is dashed.
            esgLine bore1Line = new esgLine(midLine.Start, midLine.Start.Project(50, selectedZone.Angle));
            esgLine bore2Line = new esgLine(midLine.End, midLine.End.Project(50, selectedZone.Angle));

            esgLine targetLine = new esgLine(selectedZone.Start, selectedZone.Start.Project(50, selectedZone.Angle));
            targetLine.LineDashStyle = DashStyle.Dash;

            // The temporary layer gets a simplified side view of the piece for the intersection
            // tests and is never added to the drawing.
            esgLayer rLayer = new esgLayer("");
            Controller.Document.SubjectPiece.RenderSideViewSimple(rLayer);

            esgPoint tempIntPoint;
            // When IntersectClosest finds a hit, the line's End moves to it; otherwise the line
            // keeps its 50-unit length.
            if(bore1Line.IntersectClosest(rLayer, bore1Line.Start.Project(2, selectedZone.Angle), out tempIntPoint)) bore1Line.End = tempIntPoint;
            if (bore2Line.IntersectClosest(rLayer, bore1Line.Start.Project(2, selectedZone.Angle), out tempIntPoint)) bore2Line.End = tempIntPoint;
            if (targetLine.IntersectClosest(rLayer, bore1Line.Start.Project(2, selectedZone.Angle), out tempIntPoint)) targetLine.End = tempIntPoint;

            CadSurface.GeometryLayers.CurrentLayer.Add(midLine, bore1Line, bore2Line, targetLine);
            CadSurface.RefreshDrawing();
        }

        private void mnuFileExportSVG_Click(object sender, EventArgs e) {
            using (SaveFileDialog saveDialog = new SaveFileDialog()) {
                saveDialog.Filter = "SVG|*.svg";
                saveDialog.Title = "Export SVG";
                saveDialog.DefaultExt = ".svg";

                if (saveDialog.ShowDialog() == DialogResult.OK) {
                    var doc = CadSurface.RenderSurface.Layers.SVGDocument();
                    doc.Save(saveDialog.FileName);
                }
            }
        }

        private void mnuToolsZonalCalibrationBlockDesigner_Click(object sender, EventArgs e) {
            Controller.ShowZonalCalBlockDesigner(true);
        }

        private void mnuFileImportCreaform_Click(object sender, EventArgs e) {
            using (OpenFileDialog dlg = new OpenFileDialog()) {
                dlg.Title = "Import Creaform Profile";
                dlg.Filter = "CSV (*.csv)|*.csv";
                dlg.DefaultExt = "csv";
                if (dlg.ShowDialog() == DialogResult.Cancel) return;

                // The first field of the first line names the polyline. Files with more than three
                // lines hold one x,y pair per line, and lines without exactly two non-empty fields
                // are skipped. Shorter files hold X values on the second line and Y values on the
                // third, with column 0 skipped, so ",1,2" and ",5,6" give points (1,5) and (2,6).
                string[] Lines = File.ReadAllLines(dlg.FileName);
                string[] Params = Lines[0].Split(',');

                esgPolyline poly = new esgPolyline();
                poly.Name = Params[0];

                if (Lines.Length > 3) {
                    for (int i = 1; i < Lines.Length; i++) {
                        Params = Lines[i].Split(',');
                        if (Params.Length == 2 && !string.IsNullOrEmpty(Params[0]) && !string.IsNullOrEmpty(Params[1])) {
                            // Values that cannot be parsed become 0 through the SafeDataCaster
                            // default rather than stopping the import.
                            poly.Append(SafeDataCaster.ToDouble(Params[0], 0), SafeDataCaster.ToDouble(Params[1], 0));
                        }
                    }
                }
                else {
                    // This layout reads Lines[1] and Lines[2], so the file must have at least
                    // three lines, and columns where either value is empty are skipped.
                    var A = Lines[1].Split(',');
                    var B = Lines[2].Split(',');
                    for (int i = 1; i < A.Length; i++) {
                        if (!(string.IsNullOrEmpty(A[i]) || string.IsNullOrEmpty(B[i]))) {
                            poly.Append(SafeDataCaster.ToDouble(A[i], 0), SafeDataCaster.ToDouble(B[i], 0));
                        }
                    }
                }

                CadSurface.Layers.CurrentLayer.Add(poly);
                CadSurface.RefreshDrawing();
            }
        }

        private void cmdDrawingAdd_Click(object sender, EventArgs e) {
            // The new drawing is added to the set only if the properties dialog returns OK, and it
            // is activated before the undo snapshot so the snapshot includes it.
            var newDrawing = new Drawing("", "", false, false, false);
            if (frmDrawingProperties.EditDrawingProperties(newDrawing) == DialogResult.OK) {
                Controller.Document.DrawingSet.Add(newDrawing);
                ActivateDrawing(newDrawing._ID);
                Controller.UndoSnapshot($"Add drawing {newDrawing.Name}");
            }
        }

        private void cmdDrawingCurrent_DropDownOpening(object sender, EventArgs e) {
            // The gallery is rebuilt every time the drop-down opens, so it reflects drawings added
            // or removed since the last time.
            _drawingGallery.ConstructDrawingGallery(Controller.Document.DrawingSet);
        }

        public void ActivateDrawing(Drawing drawing) {
            ActivateDrawing(drawing._ID);
        }

        /// <summary>
        /// An active drawing's ID takes priority, then "PIECE" or "BLOCK" for the current piece;
        /// these are the keys ActivateDrawing accepts. An empty result means none of these applies.
        /// </summary>
        public string GetCurrentDrawingKey() {
            if (Controller.Document.DrawingSet.CurrentDrawing != null)
                return Controller.Document.DrawingSet.CurrentDrawing._ID;
            else if (Controller.Document.CurrentPiece == Controller.Document.SubjectPiece)
                return "PIECE";
            else if (Controller.Document.CurrentPiece == Controller.Document.CalBlock)
                return "BLOCK";
            return "";
        }

        /// <summary>
        /// Activate a drawing (or view the piece/cal block) by DrawingID
        /// </summary>
        /// <param name="Key"></param>
        public void ActivateDrawing(string Key = "") {
            // The outgoing view's grid and ruler settings are saved before switching, so they can
            // be restored when it is activated again.
            SaveDisplaySettings();
            cmdViewSide_Click(null, null);

            // An empty key and "PIECE" both select the subject piece, with the probe list and the
            // piece and weld buttons shown.
            if (string.IsNullOrEmpty(Key) || Key == "PIECE") {
                Controller.Document.CurrentPiece = Controller.Document.SubjectPiece;
                Controller.Document.DrawingSet.CurrentDrawing = null;
                cmdViewSide_Click(null, null);
                ProbeList.Visible = true;
                cmdDrawingCurrent.Text = "Subject";
                mnuDrawingSetProperties.Enabled = false;
                mnuDrawingSetRemove.Enabled = false;
                cmdPieceType.Visible = true;
                cmdWeldProperties.Visible = true;
                cmdCalBlockProperties.Visible = false;

                // The piece and the block share the grid, ruler and axis settings that
                // SaveDisplaySettings stores in these fields.
                CadSurface.ShowGrid = _ShowGrid;
                CadSurface.ShowRulers = _ShowRuler;
                CadSurface.ShowGridAxis = _ShowGridAxis;
                Render();
            } else if (string.IsNullOrEmpty(Key) || Key == "BLOCK") {
                Controller.Document.DrawingSet.CurrentDrawing = null;
                Controller.Document.CurrentPiece = Controller.Document.CalBlock;
                ProbeList.Visible = true;
                cmdDrawingCurrent.Text = "CalBlock";
                mnuDrawingSetProperties.Enabled = false;
                mnuDrawingSetRemove.Enabled = false;
                cmdPieceType.Visible = false;
                cmdWeldProperties.Visible = false;
                cmdCalBlockProperties.Visible = true;

                CadSurface.ShowGrid = _ShowGrid;
                CadSurface.ShowRulers = _ShowRuler;
                CadSurface.ShowGridAxis = _ShowGridAxis;
                CadSurface.ZoomFit();
                Render();
            } else {
                // If GetByKey finds no drawing, no drawing-specific state is changed.
                var drawing = Controller.Document.DrawingSet.GetByKey(Key);
                if (drawing != null) {
                    Controller.Document.DrawingSet.CurrentDrawing = drawing;
                    cmdDrawingCurrent.Text = drawing.Name;
                    // A drawing shows its own layers on CadSurface and restores its own display
                    // settings, and the probe list is hidden.
                    CadSurface.Layers = drawing.Layers;
                    ProbeList.Visible = false;
                    mnuDrawingSetProperties.Enabled = true;
                    mnuDrawingSetRemove.Enabled = true;
                    drawing.LoadDisplaySettings(CadSurface);
                }
            }

            UpdateToolbarState();
            CadSurface.ZoomFit();
            _ActiveDrawing = Key;
        }

        private void mnuDrawingSetProperties_Click(object sender, EventArgs e) {
            // This menu item is enabled only while a drawing is active (see ActivateDrawing), so
            // CurrentDrawing is expected to be set here.
            if (frmDrawingProperties.EditDrawingProperties(Controller.Document.DrawingSet.CurrentDrawing) == DialogResult.OK) {
                cmdDrawingCurrent.Text = Controller.Document.DrawingSet.CurrentDrawing.Name;
            }
        }

        private void cmdDrawingRemove_Click(object sender, EventArgs e) {
            if (DeleteMessageBox.ShowDialog("Are you sure you want to delete this drawing?",
                "Delete Drawing", "Delete", "Don't Delete") == DialogResult.OK) {
                // After the drawing is cleared and removed, ActivateDrawing with no key returns
                // the view to the subject piece.
                Controller.Document.DrawingSet.CurrentDrawing.ClearDrawing();
                Controller.Document.DrawingSet.Remove(Controller.Document.DrawingSet.CurrentDrawing);
                ActivateDrawing();
            }
        }

        internal void SaveDisplaySettings() {
            // With no active drawing the settings belong to the piece or block and go into the
            // shared fields; an active drawing stores its own copy.
            if (Controller.Document.DrawingSet.CurrentDrawing == null) {
                _ShowGrid = CadSurface.ShowGrid;
                _ShowRuler = CadSurface.ShowRulers;
                _ShowGridAxis = CadSurface.ShowGridAxis;
            } else {
                Controller.Document.DrawingSet.CurrentDrawing.SaveDisplaySetting(CadSurface);
            }
        }

        private void cmdProbeBarStateCompact_Click(object sender, EventArgs e) {
            ProbeList.DisplayMode = ProbeListDisplayMode.Compact;
            UpdateProbeListState();
        }

        private void cmdProbeBarCompact_Click(object sender, EventArgs e) {
            // Switches between Compact and Full; from Side mode it goes to Compact.
            if (ProbeList.DisplayMode == ProbeListDisplayMode.Compact)
                ProbeList.DisplayMode = ProbeListDisplayMode.Full;
            else
                ProbeList.DisplayMode = ProbeListDisplayMode.Compact;

            UpdateProbeListState();
        }

        private void cmdProbeBarStateFull_Click(object sender, EventArgs e) {
            ProbeList.DisplayMode = ProbeListDisplayMode.Full;
            UpdateProbeListState();
        }

        private void cmdProbeBarStateSide_Click(object sender, EventArgs e) {
            ProbeList.DisplayMode = ProbeListDisplayMode.Side;
            UpdateProbeListState();
        }

        private void cmdProbeBarShowAllProbes_Click(object sender, EventArgs e) {
            // Each probe's DisplayOnDrawing flag is set, and then the list is reloaded and a
            // render is requested so both show the change.
            foreach (ProbeBase probe in Controller.Document.Probes)
                probe.DisplayOnDrawing = true;

            ProbeList.ReloadList();
            Controller.RequestRender();
        }

        /// <summary>
        /// Clears DisplayOnDrawing on every probe, then reloads the list and requests a render, as
        /// in the show-all handler.
        /// </summary>
        private void cmdProbeBarHideAllProbes_Click(object sender, EventArgs e) {
            foreach (ProbeBase probe in Controller.Document.Probes)
                probe.DisplayOnDrawing = false;

            ProbeList.ReloadList();
            Controller.RequestRender();
        }

        private void cmdZoomSelected_Click(object sender, EventArgs e) {
            CadSurface.ZoomSelection();
        }
    }
}

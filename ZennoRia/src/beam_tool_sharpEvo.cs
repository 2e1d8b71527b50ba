/*
 * Keeps the program's shared state in static fields of Controller and routes requests between them
 * and the single BeamToolView. That state covers the open Document, the undo manager, the
 * calculation services, the floating editor forms and the licensed module flags. InitController
 * registers the view and builds the document and the piece, weld and defect editors. Many later
 * calls dereference those without null checks, so InitController must run first. Most calls that
 * act on the view forward only while a view is registered, module flags from the licence key guard
 * the optional editors, and catalog data is read from SQLite files into DataTables or filtered
 * DataViews.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Windows.Forms;

using ZennoRia.Defects;
using ZennoRia.Modules.HighTemp;
using ZennoRia.Modules.Visualizations;
using ZennoRia.AScan;
using ZennoRia.Misc_Forms;
using ZennoRia.CalBlock;
using ZennoRia.PublicAPI;
using ZennoRia.UTObjects;
using ZennoRia.UTObjects.Base;
using ZennoRia.UTObjects.Base3D;
using ZennoRia.PA;
using MiraRa;
using TelmeTra;
using HASPBlacklist;
using sytarexSoftLicense;
using SYTAREX.Services;
using MathUtils;
using OneOf;

using devDept.Eyeshot.Entities;
using SYTAREX.UI.Dialogs;
using SYTAREX.UI.Services;
using Newtonsoft.Json;

namespace ZennoRia
{
    namespace PublicAPI
    {
        public partial interface IBeamTool
        {
            /// <summary>
            /// Exposes the 3D transducer faces of each probe that has a 3D model, as collected by
            /// Controller.TransducerFaces3D.
            /// </summary>
            System.Collections.Generic.IEnumerable<ZennoRia.UTObjects.Base3D.ITransducerFace3D> TransducerFaces3D { get; }
        }
    }

    public partial class BeamToolView : UserControl, IMessageFilter, PublicAPI.IBeamTool
    {
        /// <summary>
        /// Lifecycle of the local blacklist file; DownloadHASPBlacklist ends in Downloaded.
        /// </summary>
        enum HASPBlacklistState { NotChecked, Downloading, Downloaded, CheckedAndFailed, CheckedAndSucceeded }
        /// <summary>
        /// Forwards to the static Controller property, so the query is deferred and reflects the
        /// document at the moment it is enumerated.
        /// </summary>
        public IEnumerable<ZennoRia.UTObjects.Base3D.ITransducerFace3D> TransducerFaces3D => Controller.TransducerFaces3D;
        /// <summary>
        /// Refreshes the local blacklist file from the activation service, using the key from
        /// GetHASPPublicKey and the path from GetHASPBlacklistFilePath.
        /// </summary>
        private void DownloadHASPBlacklist()
        {
            try
            {
                var success = HASPBlacklist.HaspBlackList.UpdateHASPBlacklistFile(GetHASPPublicKey(), Controller.HASPBLACKLIST_URL, GetHASPBlacklistFilePath());
            }
            catch (Exception ex)
            {
                // Passes the exception to the one-argument HandleException, which leaves
                // showToUser false, so the user is not shown it.
                Controller.HandleException(ex);
            }
            finally
            {
                // Set in finally, so the state becomes Downloaded whether the update returned
                // normally or threw.
                _blacklistState = HASPBlacklistState.Downloaded;
            }
        }
    }

    internal static partial class Controller
    {
        /// <summary>
        /// Locations of the update descriptions and of the blacklist activation service;
        /// HASPBLACKLIST_URL is what DownloadHASPBlacklist passes to the blacklist updater.
        /// </summary>
        internal const string UPDATE_URL = @"http://download.vendor.example/BeamTool9.xml";
        internal const string UPDATE_URL_CATALOG = @"http://download.vendor.example/BeamTool9CatalogV3.xml";
        internal const string UPDATE_URL_HIGHTEMPCATALOG = @"http://download.vendor.example/BeamTool9HighTempCatalogV3.xml";
        internal const string HASPBLACKLIST_URL = @"http://softlock.vendor.example/ActivationService.asmx";

        /// <summary>
        /// The main view registered by InitController; the broadcast, render and status forwarders
        /// check it for null and do nothing while it is unset.
        /// </summary>
        static BeamToolView _View;

        internal static frmOptions _Options;
        internal static AnimationControl _AnimationControl;
        /// <summary>
        /// Created with the class, unlike the other form and tool fields, which stay null until
        /// InitController or their Show and Attach methods assign them.
        /// </summary>
        internal static VisualizationManager _VisualizationManager = new VisualizationManager();
        internal static frmAScan FormAScan;
        internal static frmHighTempWedge FormHighTempWedge;

        internal static frmPieceEditor PieceEditor;
        internal static frmAdvancedWeldEditor WeldEditor;
        internal static frmDefectTable DefectEditor;

        internal static frmStandardCalBlockDesigner StandardCalBlockEditor;
        internal static frmZonalCalBlockDesigner ZonalCalBlockEditor;


        /// <summary>
        /// Outstanding render-batch tokens from StartRequestRender; RequestRender does nothing
        /// while this list is non-empty.
        /// </summary>
        static List<object> _requestRenderEvents = new List<object>();

        public static bool TrialMode;
        public static List<MiraRa.esgLine> TransducerFaces;
        public static List<MiraRa.esgLine> PATransducerFaces;
        public static List<MiraRa.esgLine> UTTransducerFaces;
        public static SceneGeometryWorkspace AllGeometry;
        public static Document Document;
        public static UndoManager UndoManager;
        public static utTableLookup srvTableLookup;
        public static esgRayTrace srvRayTrace;
        public static UTBeam srvBeam;
        public static bool DisableRenderHack;

        public static bool IsWorkspaceFileSave = false;
        public static bool IgnoreRenderVisibility = false;
        public static bool ShowNextGenTools = false;
        public static ViewModes ViewMode = ViewModes.Side;
        public static List<devDept.Eyeshot.Entities.Entity> TEMPDebugDrawEntities = new List<devDept.Eyeshot.Entities.Entity>();
        public static List<MiraRa.esgGraphic> TEMPDebugDrawGraphics = new List<MiraRa.esgGraphic>();
        public static List<MiraRa.esgGraphic> TEMPDebugDrawGraphicsNoClear = new List<MiraRa.esgGraphic>();
        public static bool IsRegressionTesting = false;

        /// <summary>
        /// Module flags; InitAddOns fills five of them from the licence key, and the Module*Valid
        /// checks and optional editor entry points read them before opening a module's form.
        /// </summary>
        public static bool MODULE_Zonal = false;
        public static bool MODULE_AScan = false;
        public static bool MODULE_HighTemp = false;
        public static bool MODULE_ZonalCalBlock = false;
        public static bool MODULE_SoundField = false;
        public static bool MODULE_SPS = false;

        internal static void ShowDefectEditor()
        {
            // Shown modeless with the main view as owner and no position set; assumes
            // InitController created DefectEditor.
            DefectEditor.Show(_View);
            
        }
        internal static void HideDefectEditor()
        {
            DefectEditor.Hide();
        }

        /// <summary>
        /// Places the weld editor at pt only when it is opening, so an editor that is already
        /// visible stays where it is; its view is refreshed either way.
        /// </summary>
        public static void ShowWeldEditor(System.Drawing.Point pt)
        {
            if (!WeldEditor.Visible)
            {
                WeldEditor.Top = pt.Y;
                WeldEditor.Left = pt.X;
                WeldEditor.Show(_View);
            }
            WeldEditor.UpdateView();
        }
        /// <summary>
        /// Follows the same opening rule as ShowWeldEditor, then syncs the editor's mode controls
        /// with the document piece's current PieceMode.
        /// </summary>
        public static void ShowPieceEditor(System.Drawing.Point pt)
        {
            if (!PieceEditor.Visible)
            {
                PieceEditor.Top = pt.Y;
                PieceEditor.Left = pt.X;
                PieceEditor.Show(_View);
            }
            PieceEditor.UpdateView();
            PieceEditor.UpdatePieceModeState(Document.SubjectPiece.PieceMode);
        }
        /// <summary>
        /// Rebuilds the designer when it was never built or has been disposed, for instance after
        /// CloseParameterForms closed it, then shows it at pt if hidden.
        /// </summary>
        internal static void ShowStandardCalBlockDesigner(System.Drawing.Point pt)
        {
            if (StandardCalBlockEditor == null || StandardCalBlockEditor.IsDisposed)
            {
                StandardCalBlockEditor = new frmStandardCalBlockDesigner();
            }
            if (!StandardCalBlockEditor.Visible)
            {
                StandardCalBlockEditor.Top = pt.Y;
                StandardCalBlockEditor.Left = pt.X;
                StandardCalBlockEditor.Show(_View);
            }
        }
        public static void HideStandardCalBlockDesigner()
        {
            if (StandardCalBlockEditor != null)
                StandardCalBlockEditor.Hide();
        }
        /// <summary>
        /// With show false the designer is created and reset without becoming visible;
        /// BroadcastWeldParameterChanged relies on this to regenerate the block in the background.
        /// </summary>
        internal static void ShowZonalCalBlockDesigner(bool show = true)
        {
            // The calibration block module is checked first and not silently, so a user lacking
            // both modules sees only its dialog and never reaches the zonal check.
            if (!ModuleZonalCalBlockValid(false)) return;
            if (!ModuleZONALValid()) return;
            // Refuses when the piece has no advanced weld or is in Custom mode, showing a
            // localized message looked up by its numbered key.
            if (!Document.SubjectPiece.HasAdvancedWeld || Document.SubjectPiece.PieceMode == PieceTypeEnum.Custom)
            {
                MessageBox.Show(SYTAREX.UI.Services.StaticLocalization.GetLocalizedString("$2143 In order to use the Calibration Block Designer the Piece Mode must not be Custom and an Advanced Weld Bevel must be properly defined"), "Calibration Block Designer");
                return;
            }
            if (ZonalCalBlockEditor == null || ZonalCalBlockEditor.IsDisposed) ZonalCalBlockEditor = new frmZonalCalBlockDesigner();
            // The non-short-circuit & on two bools gives the same result as &&; the form is shown
            // only when hidden and show is true.
            if (!ZonalCalBlockEditor.Visible & show)
            {
                ZonalCalBlockEditor.Show(_View);
                
            }
            // Reset runs whether or not the form was just shown, including the hidden case.
            ZonalCalBlockEditor.Reset();
        }

        public static void HideZonalCalBlockDesigner()
        {
            if (ZonalCalBlockEditor != null)
                ZonalCalBlockEditor.Hide();
        }

        /// <summary>
        /// Hides the piece and weld editors but keeps them, since UpdateParameterViews and the
        /// broadcast methods call them without null checks; the other forms are dropped so their
        /// entry points build new ones.
        /// </summary>
        public static void CloseParameterForms()
        {
            if (PieceEditor != null)
            {
                PieceEditor.Hide();
            }
            if (WeldEditor != null)
            {
                WeldEditor.Hide();
            }
            if (StandardCalBlockEditor != null)
            {
                // Closing disposes this modeless form, and clearing the field lets
                // ShowStandardCalBlockDesigner construct a fresh one.
                StandardCalBlockEditor.Close();
                StandardCalBlockEditor = null;
            }
            if (ZonalCalBlockEditor != null)
            {
                // The zonal designer, A-scan and high-temperature wedge forms are hidden and their
                // fields cleared, so the next entry point constructs new instances.
                ZonalCalBlockEditor.Hide();
                ZonalCalBlockEditor = null;
            }
            if(FormAScan != null)
            {
                FormAScan.Hide();
                FormAScan = null;
            }
            if(FormHighTempWedge != null)
            {
                FormHighTempWedge.Hide();
                FormHighTempWedge = null;
            }
        }

        /// <summary>
        /// Replaces any undo history with a new manager and records an initial snapshot with an
        /// empty caption; UndoSnapshot forwards only to a registered view, so before InitController
        /// no snapshot is recorded.
        /// </summary>
        public static void UndoInit()
        {
            UndoManager = new UndoManager();
            UndoSnapshot("");
        }

        /// <summary>
        /// Stores the view first, then builds the services and a fresh document via New, and last
        /// the piece, weld and defect editors that later methods use without null checks.
        /// </summary>
        internal static void InitController(BeamToolView View)
        {
            _View = View;
            _Options = new frmOptions();
            _AnimationControl = new AnimationControl();
            srvRayTrace = new esgRayTrace();
            srvBeam = new UTBeam();
            srvTableLookup = new utTableLookup();
            Document = new Document();
            Document.New();
            PieceEditor = new frmPieceEditor();
            WeldEditor = new frmAdvancedWeldEditor();
            DefectEditor = new frmDefectTable();
        }

        public static IEnumerable<ITransducerFace3D> TransducerFaces3D
        {
            get
            {
                // Skips probes whose Probe3D is null and flattens each remaining probe's
                // transducers into their faces; the query runs at enumeration, so Document must be
                // set then.
                return Document.Probes.Select(pr => pr.Probe3D).Where(pr => pr != null).SelectMany(pr => pr.Transducers.SelectMany(tr => tr.Faces));
            }
        }

        public static BeamToolView View
        {
            get
            {
                return _View;
            }
        }
        public static frmOptions Options
        {
            get
            {
                // Lazily builds the options form if InitController has not run or the field was
                // cleared.
                if (_Options == null)
                {
                    _Options = new frmOptions();
                }
                return _Options;
            }
        }
        /// <summary>
        /// If TEMP is unset the null concatenates as empty and the result is just a backslash.
        /// </summary>
        public static string TempPath()
        {
            return System.Environment.GetEnvironmentVariable("TEMP") + @"\";
        }

        /// <summary>
        /// Builds a one-pixel pen with arrow caps at both ends in the options' dimension line
        /// colour. It reads _Options directly, so InitController must have run. The pen is
        /// disposable and owned by the caller.
        /// </summary>
        public static System.Drawing.Pen DimenstionBar()
        {
            System.Drawing.Pen pen = new System.Drawing.Pen(_Options.DimensionLineColor, 1);
            pen.EndCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
            pen.StartCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
            return pen;
        }

        public static string RegSettingsPath
        {
            get { return @"HKEY_LOCAL_MACHINE\Software\DorvaVio\ZennoRia"; }
        }

        public static string DataPath
        {
            get
            {
                // Registry.GetValue gives the empty default when the value is missing and null
                // when the key itself is missing, so callers can receive either.
                return (string)Microsoft.Win32.Registry.GetValue(RegSettingsPath, "DataPath", "");
            }
        }

        public static string ReportTemplatePath()
        {
            // Both template folders are resolved beside the executable, not under DataPath.
            return SYTAREX.Services.FileSpec.ExtractPath(SYTAREX.Services.sytarexRegistry.ExecutablePath) + "Report Templates\\";
        }
        public static string CalblockTemplatesPath()
        {
            return SYTAREX.Services.FileSpec.ExtractPath(SYTAREX.Services.sytarexRegistry.ExecutablePath) + "CalblockTemplates\\";
        }
        public static void RefreshActiveSoftwareFeatures()
        {
            Controller.InitAddOns();
        }
        /// <summary>
        /// Queries the key once per module, so the flags reflect the key at call time;
        /// RefreshActiveSoftwareFeatures is the public way to rerun this.
        /// </summary>
        public static void InitAddOns()
        {
            MODULE_AScan = HASP.HASPService.KeyHasFeature(HASP.EclipseFeatures.BTM_AScan);
            MODULE_Zonal = HASP.HASPService.KeyHasFeature(HASP.EclipseFeatures.ZennoRiaModuleZonal);
            MODULE_HighTemp = HASP.HASPService.KeyHasFeature(HASP.EclipseFeatures.BTM_HighTemp);
            MODULE_ZonalCalBlock = HASP.HASPService.KeyHasFeature(HASP.EclipseFeatures.BTM_ZonalCalBlock);
            MODULE_SoundField = HASP.HASPService.KeyHasFeature(HASP.EclipseFeatures.BTM_SoundField);
        }
        /// <summary>
        /// Builds a new licence manager on each call with trial use allowed; the caller owns the
        /// instance.
        /// </summary>
        public static SoftLicense GetLicenseManager()
        {
            SoftLicense SL;
            // We're protected! This EFID goes with the Producet Name.
            SL = new SoftLicense("BeamTool9", "EFID_PLACEHOLDER");
            SL.ProductName = "BeamTool9";
            SL.AllowTrial = true;
            return SL;
        }

        /// <summary>
        /// Reports whether the key carries the standard product feature, independent of the
        /// optional module flags.
        /// </summary>
        public static bool HASPOK()
        {
            return HASP.HASPService.KeyHasFeature(HASP.EclipseFeatures.ZennoRia9_Standard);
        }
        public static void ActivateDrawing(Drawing newDrawing)
        {
            if (View != null)
                View.ActivateDrawing(newDrawing);
        }
        /// <summary>
        /// Opens a render batch: while any token is registered, RequestRender is suppressed.
        /// </summary>
        public static void StartRequestRender(object requestRenderEvent)
        {
            _requestRenderEvents.Add(requestRenderEvent);
        }
        /// <summary>
        /// Removes one occurrence of the token and renders only when none remain. Example:
        /// Start(A), Start(B), Done(A) leaves one token and no render; Done(B) empties the list and
        /// renders once. A token started twice needs two Done calls.
        /// </summary>
        public static void DoneRequestRender(object requestRenderEvent)
        {
            _requestRenderEvents.Remove(requestRenderEvent);
            if (_requestRenderEvents.Count == 0)
                Controller.RequestRender();
        }
        public static void RefreshCADSurface()
        {
            if (View == null) return;
            View.CadSurface.RefreshDrawing();
        }
        public static void RequestRender()
        {
            // Renders only with a view, no open batch and DisableRenderHack false; otherwise the
            // request is dropped rather than queued, apart from the render DoneRequestRender
            // issues when the last batch closes.
            if(View != null && _requestRenderEvents.Count <= 0 && ! DisableRenderHack)
                View.Render();
        }
        public static void BroadcastUpdateCalculatedProperties()
        {
            if (View != null)
                View.BroadcastUpdateCalculatedProperties();
        }
        public static void BroadcastUpdateReadouts(ProbeBase probe)
        {
            if (View != null)
                View.BroadcastUpdateReadouts(probe);
        }
        public static void DeleteProbe(ProbeBase probe)
        {
            if (View != null) View.DeleteProbe(probe);
        }
        public static void CloneProbe(ProbeBase probe)
        {
            if (View != null) View.CloneProbe(probe);
        }

        // Focus
        public static void Focus()
        {
            if (View != null) View.Focus();
        }

        /// <summary>
        /// Close all popovers used by probe property controls in the Form1 control collection
        /// </summary>
        public static void CloseProbePropertyPopovers()
        {
            if (View != null) View.CloseProbePropertyPopovers();

        }
        /// <summary>
        /// Without a registered view the result is false.
        /// </summary>
        public static bool SaveChanges()
        {
            if (View != null)
                return View.SaveChanges();
            return false;
        }

        public static void StatusMessage(string Message = "")
        {
            if (View != null)
                View.StatusMessage(Message);
        }
        public static void RenderSideView(RenderSurface TheCadSurface)
        {
            if (View != null)
                View.RenderSideView(TheCadSurface, true);
        }
        public static void RenderTopView(RenderSurface TheCadSurface, bool minimizeSize = false)
        {
            if (View != null)
                View.RenderTopView(TheCadSurface, true, minimizeSize);
        }

        public static void UpdateToolbarState()
        {
            if (View != null)
                View.UpdateToolbarState();
        }

        /// <summary>
        /// Refreshes the defect table for a new document when the editor exists; before
        /// InitController it does nothing.
        /// </summary>
        public static void OnNewDocument()
        {
            if (DefectEditor != null)
            {
                DefectEditor.UpdateAll();
            }
        }
        public static void UndoSnapshot(string Caption, object undoTypeTag = null)
        {
            if (View != null)
                View.UndoSnapshot(Caption, undoTypeTag);
        }
        
        #region Modular API's
        /// <summary>
        /// Returns true when licensed; otherwise shows the zonal module dialog modally, disposes
        /// it, and returns false so the caller stops.
        /// </summary>
        public static bool ModuleZONALValid()
        {
            if (MODULE_Zonal) return true;
            using (frmZonal _dialog = new frmZonal())
            {
                _dialog.ShowDialog(View);
            }
            return false;
        }

        public static bool ModuleAScanValid()
        {
            if (MODULE_AScan) return true;
            using (ZennoRia.Modules.frmAScanModuleMessage Dialog = new ZennoRia.Modules.frmAScanModuleMessage())
                Dialog.ShowDialog(View);
            return false;
        }

        /// <summary>
        /// Silent only suppresses the explanatory dialog; the returned value is the same either
        /// way.
        /// </summary>
        public static bool ModuleZonalCalBlockValid(bool Silent = false)
        {
            if (MODULE_ZonalCalBlock) return true;
            if (Silent == false)
            {
                using (ZennoRia.CalBlock.frmCalBlockModuleMessage Dialog = new ZennoRia.CalBlock.frmCalBlockModuleMessage())
                    Dialog.ShowDialog(View);
            }
            return false;
        }

        /// <summary>
        /// Without the A-scan module it opens the add-on manager and returns null, so callers must
        /// check for null. Otherwise each call returns a new form that the caller owns, and
        /// FormAScan is not assigned.
        /// </summary>
        public static frmAScan GetAScanForm()
        {
            if (!MODULE_AScan)
            {
                View.ShowAddonManager();
                return null;
            }
            else
            {
                frmAScan form = new frmAScan();
                return form;
            }
        }

        /// <summary>
        /// Reuses a live wedge form or builds one when absent or disposed, points it at probe
        /// before showing it, and requests a render. Without the module it opens the add-on manager
        /// instead, and in both paths a registered view is required.
        /// </summary>
        public static void AttachHighTempWedge(PAProbe probe)
        {
            if(MODULE_HighTemp)
            {
                //use the high temp wedge form to update the clone
                if (FormHighTempWedge == null || FormHighTempWedge.IsDisposed)
                {
                    FormHighTempWedge = new frmHighTempWedge();
                }
                FormHighTempWedge.Probe = probe;
                if (!FormHighTempWedge.Visible)
                    FormHighTempWedge.Show(View);
                Controller.RequestRender();
            }
            else
            {
                View.ShowAddonManager();
            }
        }

        public static void CloseHighTempWedge()
        {
             // Close disposes the modeless form, and the field is cleared even when already null,
             // so the next attach builds a new one.
             if (FormHighTempWedge != null)
                FormHighTempWedge.Close();
            FormHighTempWedge = null;
        }
        #endregion
        #region Catalog access

        public static int CurrentSchemaVersion = 0;
        internal static int SoftwareVersion = 9;
        internal static int SchemaVersion = 103;
        internal static int intBeamsetNum = 1;
        internal static int intProbeNum = 1;

        /// <summary>
        /// Returns an already opened connection to the catalog file; the caller owns it and must
        /// dispose it.
        /// </summary>
        public static System.Data.SQLite.SQLiteConnection GetCatalogConnection()
        {
            string _strPathandName = "Data Source = " + Common.CatalogFileSpec() + "; Provider=System.Data.SQLite";
            System.Data.SQLite.SQLiteConnection db = new System.Data.SQLite.SQLiteConnection(_strPathandName);
            db.Open();
            return db;
        }
        public static System.Data.SQLite.SQLiteConnection GetHighTempCatalogConnection()
        {
            string _strPathandName = "Data Source = " + Common.HighTempCatalogFileSpec() + "; Provider=System.Data.SQLite";
            System.Data.SQLite.SQLiteConnection db = new System.Data.SQLite.SQLiteConnection(_strPathandName);
            db.Open();
            return db;
        }

        public static System.Data.DataTable GetCatalogTable(string table)
        {
            return _GetCatalogTable(Common.CatalogFileSpec(), table);
        }

        public static System.Data.DataTable GetHighTempCatalogTable(string table)
        {
            return _GetCatalogTable(Common.HighTempCatalogFileSpec(), table);
        }

        /// <summary>
        /// Checks only that the file exists, not that it holds a readable catalog.
        /// </summary>
        public static bool CatalogFileExists() {
            if (System.IO.File.Exists(Common.CatalogFileSpec())) return true; else return false;
        }
        public static bool HighTempCatalogFileExists() { 
            if (System.IO.File.Exists(Common.HighTempCatalogFileSpec())) return true; else return false;
        }
        /// <summary>
        /// Loads a whole table into a DataTable named after it. The name is wrapped in double
        /// quotes with inner quotes doubled, so a"b becomes "a""b" and is read as one identifier.
        /// </summary>
        private static System.Data.DataTable _GetCatalogTable(string catalog, string tableName)
        {
            string conxstring = "Data Source = " + catalog + "; Provider=System.Data.SQLite";
            System.Data.DataTable dtCatalogTable = new System.Data.DataTable(tableName);
            try
            {
                string strSQL = "SELECT * FROM \"" + tableName.Replace("\"", "\"\"") + "\"";
                using (System.Data.SQLite.SQLiteConnection conn = new System.Data.SQLite.SQLiteConnection(conxstring))
                {
                    conn.Open();
                    using (System.Data.SQLite.SQLiteCommand SQLiteCommand = new System.Data.SQLite.SQLiteCommand(strSQL, conn))
                    {
                        using (System.Data.SQLite.SQLiteDataReader reader = SQLiteCommand.ExecuteReader())
                        {
                            dtCatalogTable.Load(reader);
                        }
                    }
                }
                return dtCatalogTable;
            }
            catch (Exception Ex)
            {
                // On failure the user sees the message with the connection string, and the
                // returned table is the named one, empty or partly loaded but never null.
                Controller.HandleException("Unable to load catalog. " + conxstring, Ex, true);
            }
            return dtCatalogTable;
        }
        /// <summary>
        /// Wraps a fresh full read of the table in a DataView and filters it in memory with a
        /// RowFilter expression; an invalid expression throws from the setter.
        /// </summary>
        public static System.Data.DataView GetCatalogTable(string table, string Filter)
        {
            System.Data.DataView Data = new System.Data.DataView(GetCatalogTable(table));
            Data.RowFilter = Filter;
            return Data;
        }
        public static System.Data.DataView GetHighTempCatalogTable(string table, string Filter)
        {
            System.Data.DataView Data = new System.Data.DataView(GetHighTempCatalogTable(table));
            Data.RowFilter = Filter;
            return Data;
        }
        #endregion
        /// <summary>
        /// Refreshes the piece and weld editors and the view's piece mode, and the zonal designer
        /// only if it exists; View is used directly, so a view must be registered.
        /// </summary>
        public static void UpdateParameterViews()
        {
            PieceEditor.UpdateView();
            WeldEditor.UpdateView();
            View.UpdatePieceMode();
            if(ZonalCalBlockEditor != null)
            {
                ZonalCalBlockEditor.UpdateView();
            }
        }
        /// <summary>
        /// Pushes a unit change to the weld, piece and defect editors and then the main view; all
        /// four must exist.
        /// </summary>
        public static void BroadcastUpdateReadoutUnits()
        {
            WeldEditor.UpdateReadoutUnits();
            PieceEditor.UpdateReadoutUnits();
            DefectEditor.UpdateReadoutUnits();
            View.UpdateReadoutUnits();
        }
        public static void BroadcastUpdateAllViews()
        {
            WeldEditor.UpdateView();
            PieceEditor.UpdateView();
            DefectEditor.UpdateView();
            View.BroadcastUpdateAll();
        }
        /// <summary>
        /// Copies thickness into the zonal block first so any regeneration uses the new value; when
        /// the designer is not open and the block is not shown on the main surface, nothing else
        /// happens.
        /// </summary>
        public static void BroadcastWeldParameterChanged()
        {
            //Heavy weight main form change to weld must also influence zonal editor
            Document.ZonalCalBlock.Thickness = Document.SubjectPiece.Thickness;
            if ((ZonalCalBlockEditor != null && ZonalCalBlockEditor.Visible) || Document.ZonalCalBlock.ShowOnMainSurface)
            {
                // Creates the designer hidden; this path runs the module checks, which can show a
                // dialog and leave the field null, hence the second null test.
                if (ZonalCalBlockEditor == null)
                {
                    ShowZonalCalBlockDesigner(false);
                }

                if (ZonalCalBlockEditor != null)
                    ZonalCalBlockEditor.Generate(false);
            }
        }
        /// <summary>
        /// A piece edit (piece editor values, backing bar, cladding, an imported piece) reaches the
        /// editors and probe panels and is drawn.
        /// </summary>
        public static void BroadcastPieceParameterChanged()
        {
            // Editors and views refresh first, then calculated properties, then a render, which is
            // skipped while a render batch is open.
            BroadcastUpdateAllViews();
            BroadcastUpdateCalculatedProperties();
            RequestRender();
        }
        #region Error Messaging
        public static void HandleException(Exception ex)
        {
            HandleException("", ex);
        }
        
        /// <summary>
        /// Reports only when showToUser is true, through the shared error dialog with the message
        /// and exception; with the default false the call has no effect, so the one-argument
        /// overload never shows anything.
        /// </summary>
        public static void HandleException(string message, Exception ex, bool showToUser = false, string debugData = "")
        {
            if (showToUser)
            {
                ErrorMessage.ShowException(ex, message, "support@vendor.example");
            }
        }


        #endregion
    }

}

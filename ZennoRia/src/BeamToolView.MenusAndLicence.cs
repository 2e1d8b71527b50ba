/*
 * Handles the view's menu, toolbar and CAD-surface events, and runs the periodic licence check
 * that can lock the whole view. Most commands follow one path: read or change Controller.Document
 * and CadSurface, mark the document changed, take an undo snapshot, then call Render and the
 * Broadcast methods so other panels recalculate. UpdateToolbarState and UpdatePieceMode copy the
 * current piece mode, view mode and undo history back onto the controls. DoVerifyLicense, driven
 * by timerHASPCheck, moves _blacklistState from NotChecked through a background download to a
 * one-time blacklist verdict, and re-checks the key on every tick. A failed check covers the view
 * with a HardLocked panel and disables the menus; once the checks pass again, ActivateLicense
 * removes the panel.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Security;
using HASP;
using System.Xml;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using MiraRa;
using ZennoRia.UTObjects;
using ZennoRia.Misc_Forms;
using System.Runtime.InteropServices;
using sytarexSoftLicense;

namespace ZennoRia
{
	public partial class BeamToolView : System.Windows.Forms.UserControl, IMessageFilter, PublicAPI.IBeamTool
	{
		internal void UpdatePieceMode()
		{
			// The mode comes from SubjectPiece, while the piece editor below is given
			// Controller.Document.PieceMode.
			PieceTypeEnum PieceMode = Controller.Document.SubjectPiece.PieceMode;
			if (PieceMode == PieceTypeEnum.Plate)
				cmdPieceType.Image = Properties.Resources.PieceSimple;
			else if (PieceMode == PieceTypeEnum.Axial)
				cmdPieceType.Image = Properties.Resources.PieceAxial;
			else if (PieceMode == PieceTypeEnum.Circumferential)
				cmdPieceType.Image = Properties.Resources.PieceCircumferential;
			else if (PieceMode == PieceTypeEnum.T)
				cmdPieceType.Image = Properties.Resources.PieceT;
			else
			{
				// Custom and any other mode not listed above show the complex-piece icon.
				cmdPieceType.Image = Properties.Resources.PieceComplex;
			}

			Controller.PieceEditor.UpdatePieceModeState(Controller.Document.PieceMode);

			// Plate, Axial and Circumferential count as simple; Custom and T do not.
			bool simple = PieceMode != PieceTypeEnum.Custom && !(PieceMode == PieceTypeEnum.T);
			// Weld properties stay disabled in trial mode even for a simple piece.
			cmdWeldProperties.Enabled = simple && !Controller.TrialMode;

			// The weld editor and both calibration-block designers only suit simple pieces, so
			// they are closed when the piece becomes Custom or T.
			if (!simple)
			{
				Controller.WeldEditor.Hide();
				Controller.HideStandardCalBlockDesigner();
				Controller.HideZonalCalBlockDesigner();
			}

			// The toolbar is refreshed before redrawing, and calculated properties are
			// re-broadcast after the new geometry is rendered.
			UpdateToolbarState();
			Render();
			BroadcastUpdateCalculatedProperties();
		}

		/// <summary>
		/// Pushes the saved options into the CAD surface and the render preferences;
		/// UpdateReadoutUnits later re-applies the two dimension formats when units change.
		/// </summary>
		private void InitFormOptions()
		{
			CadSurface.MouseWheelMode = Controller.Options.MouseZoomMode;
			CadSurface.RetainTool = Controller.Options.RetainTool;
			MiraRa.RenderPreferences.DimensionFormat = Controller.Options.DimensionFormat;
			MiraRa.RenderPreferences.DimensionFormatNoUnit = Controller.Options.DimensionFormatNoUnit;
		}

		public void UpdateReadoutUnits()
		{
			// Sets the extra decimal places before any readout is reformatted below.
			SYTAREX.UI.Services.StaticLocalization.ExtraDecimalPoints = Controller.Options.ExtraDecimalPoints();
			MiraRa.RenderPreferences.DimensionFormat = Controller.Options.DimensionFormat;
			MiraRa.RenderPreferences.DimensionFormatNoUnit = Controller.Options.DimensionFormatNoUnit;

			// Any preference other than mm is treated as inches with the imperial unit system.
			if (Controller.Options.PreferedUnits() == ValueScaleUnit.mm)
			{
				MiraRa.RenderSurface.LinearUnits = SYTAREX.Services.UnitsScales.mm;
				SYTAREX.UI.Services.StaticLocalization.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
			}
			else
			{
				MiraRa.RenderSurface.LinearUnits = SYTAREX.Services.UnitsScales.IN;
				SYTAREX.UI.Services.StaticLocalization.UnitSystem = SYTAREX.Services.UnitsSystems.Imperial;
			}

			ProbeList.BroadcastUpdateReadoutUnits();

			// The drawing scale is a separate option from the readout units, so the unit label
			// follows the drawing scale, not the readout preference.
			CadSurface.ScaleMode = Controller.Options.DrawingScaleUnits();
			if (CadSurface.ScaleMode == SYTAREX.Services.UnitsSystems.Metric)
				lblUnit.Image = Properties.Resources.unit_mm;
			else
				lblUnit.Image = Properties.Resources.unit_in;

			Controller.PieceEditor.UpdateReadoutUnits();
			Controller.WeldEditor.UpdateReadoutUnits();
			// The zonal calibration-block editor can be null, so it is checked; the piece and weld
			// editors are called without a check.
			if (Controller.ZonalCalBlockEditor != null)
				Controller.ZonalCalBlockEditor.UpdateReadoutUnits();
		}

		#region File Menu

		/// <summary>
		/// Export asks for the DXF file name first and then for the export options; cancelling
		/// either dialog writes nothing.
		/// </summary>
		void cmdFileExportDXF_Click(object sender, EventArgs e)
		{
			if (dlgExportDXF.ShowDialog() == DialogResult.OK)
			{
				var frm = new ZennoRia.Misc_Forms.frmExportDXF();
				if (frm.ShowDialog() == DialogResult.OK)
				{
					var layers = new List<esgLayer>();
					if (frm.ExportPiece.Checked == true)
					{
						// Each chosen option gets its own untitled layer, so the exported layers
						// follow the order piece, annotations, probes.
						esgLayer pieceGeometryLayer = new esgLayer("");

						// The piece outline is rendered fresh into the layer, and the surface's
						// reflective geometry is appended to it.
						Controller.Document.CurrentPiece.RenderSideView(pieceGeometryLayer, false);

						pieceGeometryLayer.AddRange(CadSurface.GeometryLayers.Reflective);
						layers.Add(pieceGeometryLayer);
					}
					if (frm.ExportAnnotations.Checked == true)
					{
						esgLayer geometryLayer = new esgLayer("");
						geometryLayer.AddRange(CadSurface.GeometryLayers.Annotations);

						layers.Add(geometryLayer);
					}
					if (frm.ExportProbes.Checked == true)
					{
						esgLayer geometryLayer = new esgLayer("");
						foreach (ProbeBase probe in Controller.Document.Probes)
							probe.RenderSideView(geometryLayer, false);

						layers.Add(geometryLayer);
					}

					// The swap-XY and simplified-geometry choices are passed straight to the
					// surface exporter.
					this.CadSurface.ExportDXF(dlgExportDXF.FileName, layers, frm.SwapXY.Checked, frm.SimplifiedGeometry.Checked);
				}
			}
		}

		void cmdFileExportDrawing_Click(object sender, EventArgs e)
		{
			// Restores the last filter choice; int.Parse needs the stored setting to be an integer
			// string, and "0" is used when none is saved.
			dlgExportDrawing.FilterIndex = int.Parse(SYTAREX.Services.sytarexRegistry.AppSetting.Load("ExportFilter", "0"));
			if (dlgExportDrawing.ShowDialog() == DialogResult.OK)
			{
				// The filter index is saved only after OK, so cancelling keeps the previous
				// choice.
				SYTAREX.Services.sytarexRegistry.AppSetting.Save("ExportFilter", dlgExportDrawing.FilterIndex.ToString());
				using (var frm = new MiraRa.Utilities.frmExportDrawing())
				{
					frm.ShowDialog(this);
					// Cancelling the size form returns before ExportToFile, so no file is written.
					if (frm.DialogResult != DialogResult.OK)
						return;

					CadSurface.ExportToFile(dlgExportDrawing.FileName, frm.ExportWidth, frm.ExportHeight);
				}
			}
		}
		private void cmdReport_Click(object sender, System.EventArgs e)
		{
			// The report opens modeless with this view as owner, so the user can keep working
			// beside it.
			frmReport frm = new frmReport();
			frm.Show(this);
			frm.Focus();
		}

		private void cmdFileDocInfo_Click(object sender, EventArgs e)
		{
			frmWorkspaceInfo frm = new frmWorkspaceInfo();
			frm.UpdateTrialMode();
			frm.DrawingInfo = Controller.Document.DrawingInfo;
			frm.ShowDialog(this);
			// Only edits the info form reports as changes mark the document dirty.
			if (frm.Changed)
				Controller.Document.Changed = true;
		}
		private void cmdFileSaveAs_Click(object sender, EventArgs e)
		{
			// Starts in the last folder used to open a file, falling back to Controller.DataPath.
			dlgFileSave.InitialDirectory = SYTAREX.Services.sytarexRegistry.AppSetting.Load("LastOpenFolder", Controller.DataPath);
			dlgFileSave.FileName = mstrFileName;
			if (dlgFileSave.ShowDialog() == DialogResult.OK)
			{
				WorkspaceSave(dlgFileSave.FileName);
			}
		}

		#endregion File Menu

		#region Tool Menu

		/// <summary>
		/// Keeps the window and pan toggle buttons in step with whichever tool the surface has
		/// active.
		/// </summary>
		private void renderBox_ToolChanged(object sender, EventArgs e)
		{
			cmdToolWindow.Checked = CadSurface.ActiveTool is esgToolWindow;
			cmdToolPan.Checked = CadSurface.ActiveTool is esgToolPan;
		}



		private void cmdToolPan_Click(object sender, EventArgs e)
		{
			CadSurface.StartToolPan();
		}

		private void cmdToolWindow_Click(object sender, EventArgs e)
		{
			CadSurface.StartToolWindow();
		}

		public string renderBox_FormatDimension(object sender, float Measurement)
		{
			return Common.FormatMeasurement(Measurement);
		}

		/// <summary>
		/// Builds a two-line label: the length, then the length divided by the shear and by the
		/// compressional velocity. A value of -1 means "use the subject piece's velocity". For
		/// example, with no extra decimals, Length 30, shear 3.24 and compressional 5.9 give S:9.26
		/// and C:5.08.
		/// </summary>
		public string renderBox_FormatPolyDimension(object sender, double Length, float VelocityShear = -1, float VelocityLong = -1)
		{
			var measurementString = Common.FormatMeasurement(Length);

			if (VelocityShear == -1)
				VelocityShear = Controller.Document.SubjectPiece.VelocityShear;
			if (VelocityLong == -1)
				VelocityLong = Controller.Document.SubjectPiece.VelocityLong;
			string extraDecimalString = SYTAREX.UI.Services.StaticLocalization.ExtraDecimalPointStringHash;
			// The decimal pattern is "0.00" followed by the localization's extra-decimal string,
			// so the extra-decimals option also widens these two times.
			measurementString = string.Format("{0}\nS:{1:0.00" + extraDecimalString + "}µs  C:{2:0.00" + extraDecimalString + "}µs", Common.FormatMeasurement(Length), Length / VelocityShear, Length / VelocityLong);

			return measurementString;
		}

        #endregion Tool Menu

        #region Help Menu

        private void cmdHelpSupport_Click(object sender, EventArgs e)
		{
			// The link opens through the shell, so the system's default browser handles it.
			string url = @"http://www.vendor.example/Software/softwaresupport.asp";

			System.Diagnostics.Process p = new System.Diagnostics.Process();
			p.StartInfo.FileName = url;
			p.StartInfo.UseShellExecute = true;
			p.StartInfo.RedirectStandardOutput = false;
			p.Start();
		}
		#endregion Help Menu

		private void renderBox_GeometriesChanged(object sender, string Caption, bool GeometryChanged)
		{
			// A fresh object is the token that pairs StartRequestRender with DoneRequestRender;
			// the finally block releases it even if the snapshot or the render throws.
			object Requestor = new object();
			try
			{
				Controller.StartRequestRender(Requestor);
				Controller.Document.Changed = true;
				// The undo snapshot is taken for every geometry event, even when no redraw
				// follows.
				UndoSnapshot("Geometry " + Caption);
				// Redraw and recalculation run only in the piece view, with no drawing sheet
				// current, and only when the geometry itself changed.
				if (Controller.Document.DrawingSet.CurrentDrawing == null)
				{
					if (GeometryChanged)
					{
                        Render();
						BroadcastUpdateCalculatedBeams();
						BroadcastUpdateCalculatedProperties();
					}
				}
			}
			finally
			{
				Controller.DoneRequestRender(Requestor);
			}
		}

		/// <summary>
		/// Mirrors the surface's selection onto the probes. All probes are deselected first; a
		/// probe is then selected if its side-view or top-view graphic is selected. Other selected
		/// graphics are ignored.
		/// </summary>
		private void renderBox_SelectionChanged(object sender, EventArgs e)
		{
			esgLayers GeometryLayers = CadSurface.Layers;
			if (GeometryLayers == null)
				return;

			IEnumerable selecteds = GeometryLayers.Selection;
			foreach (ProbeBase probe in Controller.Document.Probes)
				probe.IsSelected = false;
			foreach (esgGraphic geo in selecteds)
			{
				if (geo is esgProbeSideView)
				{
					esgProbeSideView g = (esgProbeSideView)geo;
					g.Probe.IsSelected = true;
				}
				else if (geo is esgProbeTopView)
				{
					esgProbeTopView g = (esgProbeTopView)geo;
					g.Probe.IsSelected = true;
				}
			}
			ProbeList.Refresh();
		}

		private void cmdViewSide_Click(object sender, EventArgs e)
		{
			// Clearing the selection and raising the surface happen even when the side view is
			// already active.
			CadSurface.ClearSelection();
			CadSurface.BringToFront();
			if (_ViewMode == ViewModes.Side)
				return;

			// The visibility and image-lock settings are copied from the top-view layers, so layer
			// settings carry over when the view is switched.
			Controller.Document.CurrentPiece.SideViewGeometryLayers.Visible = Controller.Document.CurrentPiece.TopViewGeometryLayers.Visible;
			Controller.Document.CurrentPiece.SideViewGeometryLayers.LockImages = Controller.Document.CurrentPiece.TopViewGeometryLayers.LockImages;
			CadSurface.GeometryLayers = Controller.Document.CurrentPiece.SideViewGeometryLayers;
			_ViewMode = ViewModes.Side;
			Render();
			CadSurface.ZoomFit();
			Update2DToolButtons(true);
			UpdateToolbarState();
		}

		private void cmdViewTop_Click(object sender, EventArgs e)
		{
			CadSurface.ClearSelection();
			CadSurface.BringToFront();
			if (_ViewMode == ViewModes.Top)
				return;

			// Mirror of the side-view switch: the top-view layers take the side view's visibility
			// and image-lock state before they are shown.
			Controller.Document.CurrentPiece.TopViewGeometryLayers.Visible = Controller.Document.CurrentPiece.SideViewGeometryLayers.Visible;
			Controller.Document.CurrentPiece.TopViewGeometryLayers.LockImages = Controller.Document.CurrentPiece.SideViewGeometryLayers.LockImages;
			CadSurface.GeometryLayers = Controller.Document.CurrentPiece.TopViewGeometryLayers;
			_ViewMode = ViewModes.Top;
			Update2DToolButtons(true);
			UpdateToolbarState();
			cmdViewTop.Checked = true;
			cmdViewSide.Checked = !cmdViewTop.Checked;
			Render();
			CadSurface.ZoomFit();
		}


		private void renderBox_PositionChanged(string Message)
		{
			lblPosition.Text = Message;
		}

		private void renderBox_MouseLeave(object sender, EventArgs e)
		{
			// Clears the cursor position readout once the mouse leaves the surface, so a stale
			// coordinate is not left on display.
			lblPosition.Text = "";
		}


		private void cmdHelpLocalization_Click(object sender, EventArgs e)
		{
			System.Diagnostics.Process p = new System.Diagnostics.Process();
			// The localization tool and its .xmloc file are looked up in the folder of the running
			// executable.
			p.StartInfo.FileName = SYTAREX.Services.FileSpec.ExtractPath(SYTAREX.Services.sytarexRegistry.ExecutablePath) + "XMLocalize.exe";
			// The file path is quoted so a folder name with spaces reaches the tool as one
			// argument.
			p.StartInfo.Arguments = "\"" + SYTAREX.Services.FileSpec.ExtractPath(SYTAREX.Services.sytarexRegistry.ExecutablePath) + "BeamTool.xmloc\"";
			p.Start();
		}

		private void Update2DToolButtons(bool Enabled)
		{

			// The pan, window-zoom and zoom-selected buttons are switched on or off together.
			cmdToolPan.Enabled = Enabled;
			cmdToolWindow.Enabled = Enabled;
			cmdZoomSelected.Enabled = Enabled;
		}

		public void UpdateToolbarState()
		{
			// Chained assignment: the view, probe and undo buttons and separators are visible only
			// when no drawing sheet is current.
			cmdViewTop.Visible = cmdViewSide.Visible = cmdView3D.Visible = cmdProbeBarState.Visible = cmdAddProbe.Visible = sepUndo.Visible = sepPiece.Visible = Controller.Document.DrawingSet.CurrentDrawing == null;
			
			mnuToolsZonalCalibrationBlockDesigner.Visible = Controller.ModuleZonalCalBlockValid(true);

			// Undo needs more than one entry in the history; with a single entry the button is
			// disabled. This matches the drop-down, which lists entries from index 1.
			if (Controller.UndoManager != null && Controller.UndoManager.UndoCount > 1)
			{
				mnuEditUndo.Text = "Undo " + Controller.UndoManager.UndoCaption;
				mnuEditUndo.Enabled = true;
			}
			else
			{
				mnuEditUndo.Text = "Undo";
				mnuEditUndo.Enabled = false;
			}

			// Redo uses the same more-than-one rule as undo.
			if (Controller.UndoManager != null && Controller.UndoManager.RedoCount > 1)
			{
				mnuEditRedo.Text = "Redo " + Controller.UndoManager.RedoCaption;
				mnuEditRedo.Enabled = true;
			}
			else
			{
				mnuEditRedo.Text = "Redo";
				mnuEditRedo.Enabled = false;
			}

			// Same simple-piece rule as UpdatePieceMode, so the weld button stays right when this
			// runs on its own.
			bool simple = Controller.Document.SubjectPiece.PieceMode != PieceTypeEnum.Custom && !(Controller.Document.SubjectPiece.PieceMode==PieceTypeEnum.T);
			cmdWeldProperties.Enabled = simple && !Controller.TrialMode;

			cmdViewTop.Checked = _ViewMode == ViewModes.Top;
			cmdViewSide.Checked = _ViewMode == ViewModes.Side;
			cmdView3D.Checked = _ViewMode == ViewModes.ISO;
			// The toolbar undo and redo buttons copy the menu items' enabled state and captions,
			// so the menu logic above decides both.
			cmdEditRedo.Enabled = mnuEditRedo.Enabled;
			cmdEditUndo.Enabled = mnuEditUndo.Enabled;
			toolTips.SetToolTip(cmdEditUndo, mnuEditUndo.Text);
			toolTips.SetToolTip(cmdEditRedo, mnuEditRedo.Text);
			cmdShowDefectTable.Checked = Controller.DefectEditor.Visible;

			// Constructing a top view is offered only for custom pieces.
			mnuToolsConstructTopView.Enabled = Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Custom;
		}

		private void renderBox_Prompt(string Message)
		{
			lblPrompt.Text = Message;
		}

		
		private void cmdHelpDeactivate_Click(object sender, EventArgs e)
		{
			var LicenseManager = Controller.GetLicenseManager();
			// The work is saved and the application exits only if deactivation reports success; a
			// failed deactivation leaves the session running.
			if (LicenseManager.DeActivate())
			{
				SaveChanges();
				Application.Exit();
			}
		}

		#region "HASP Check"

		public void timerHASPCheck_Tick(object sender, EventArgs e)
		{
			// Each tick runs the full check; DoVerifyLicense also resets this timer's interval.
			DoVerifyLicense();
		}

		private string GetHASPBlacklistFilePath()
		{
			// The blacklist file is kept in the same folder as this assembly.
			string binFolder = System.IO.Path.GetDirectoryName(typeof(BeamToolView).Assembly.Location);
			string path = System.IO.Path.Combine(binFolder, "HASPBlacklist.xml");
			return path;
		}

		private byte[] GetHASPPublicKey()
		{
			// The public key is read from an embedded resource and copied into a new byte array on
			// every call.
			var assembly = typeof(BeamToolView).Assembly;
			string resourceName = "ZennoRia.HASPBlacklistCertPublic.cer";
			using (var stream = assembly.GetManifestResourceStream(resourceName))
			using (var ms = new MemoryStream())
			{
				stream.CopyTo(ms);
				return ms.ToArray();
			}
		}

		internal void DoVerifyLicense()
		{
            // A state machine advanced one step per tick. Downloading, CheckedAndSucceeded and
            // CheckedAndFailed have no case, so during a download, and after a verdict, a tick
            // skips straight to the key check below.
            switch (_blacklistState)
			{
				case HASPBlacklistState.NotChecked:  // started
					// The state changes before the task starts, so later ticks do not start a
					// second download.
					_blacklistState = HASPBlacklistState.Downloading;

					Task.Run(() =>
					{
						try
						{
							// The download result is not used; a success, a failure or an
							// exception all lead to Downloaded in the finally block, and the check
							// then runs against whatever file is on disk.
							bool downloaded = HASPBlacklist.HaspBlackList.UpdateHASPBlacklistFile(GetHASPPublicKey(), "http://softlock.vendor.example/ActivationService.asmx", GetHASPBlacklistFilePath());
						}
						catch (Exception ex)
						{
							Controller.HandleException(ex);
						}
						finally
						{
							_blacklistState = HASPBlacklistState.Downloaded;
						}
					});
					break;

				case HASPBlacklistState.Downloaded: // downloaded
					try
					{
						// The key ID is converted to an int, and 0 is used if it cannot be
						// converted.
						int zz = SYTAREX.Services.SafeDataCaster.ToInt(HASPService.KeyID,0);
						
						// The verdict message is kept in _haspBlacklistMessage so the lock panel
						// can show why the key was refused.
						bool IsSafe = HASPBlacklist.HaspBlackList.IsHaspOk(GetHASPPublicKey(), GetHASPBlacklistFilePath(), zz, out _, out _haspBlacklistMessage);
						if (IsSafe)
							_blacklistState = HASPBlacklistState.CheckedAndSucceeded;
						else
							_blacklistState = HASPBlacklistState.CheckedAndFailed;
					}
					catch (Exception ex)
					{
						_blacklistState = HASPBlacklistState.CheckedAndFailed;
						_haspBlacklistMessage = "Error checking HASP Blacklist file";
						Controller.HandleException("Error checking HASP Blacklist file", ex, true);
					}
					break;
			}

			// The view locks if the key check fails now, or if the blacklist check has ever
			// failed.
			if (!Controller.HASPOK() || _blacklistState == HASPBlacklistState.CheckedAndFailed)
			{
				timerHASPCheck.Enabled = true;
				// The lock panel is built only once, and never on a first launch where
				// TimesLaunched is 0; _IsHASPLocked is set only when the panel is built.
				if (panelHardLocked == null && Controller.TimesLaunched > 0)
				{
					this.SuspendLayout();
					panelHardLocked = new HardLocked()
					{
						BlacklistMessage = _haspBlacklistMessage
					};
					// The panel fills the control and hides the surface and probe list. The
					// toolbar, menu and status bar are disabled so nothing can be used behind it.
					panelHardLocked.Dock = DockStyle.Fill;
					CadSurface.Visible = false;
					probeList.Visible = false;
					this.Controls.Add(panelHardLocked);
					panelHardLocked.BringToFront();
					toolBar.Enabled = false;
					menuMain.Enabled = false;
					theSatusBar.Enabled = false;
					this.ResumeLayout();
					_IsHASPLocked = true;
				}
				// While locked, checks repeat at HASPCheckInterval so the view unlocks soon after
				// the key passes again.
				timerHASPCheck.Interval = HASPCheckInterval;
			}
			else
			{
                //set timer for next verification
                if (_IsHASPLocked == true)
				    ActivateLicense();
				// A view that was locked is restored by ActivateLicense before the flag is
				// cleared.
				_IsHASPLocked = false;
				// Once the blacklist has passed, the key is re-checked every 15 seconds; otherwise
				// HASPCheckInterval is used.
				if (_blacklistState == HASPBlacklistState.CheckedAndSucceeded)
					timerHASPCheck.Interval = 15000;
				else
					timerHASPCheck.Interval = HASPCheckInterval;
            }
		}

		private void ResizeLockPanel(object sender, EventArgs e)
		{
			if (panelHardLocked != null)
			{
				// Resizes the lock panel to match the control's client area.
				panelHardLocked.Size = this.ClientSize;
			}
		}

		internal void ActivateLicense()
		{
			this.SuspendLayout();
			// Add-ons are initialised again before the view is shown.
			Controller.InitAddOns();
			if (panelHardLocked != null)
			{
				this.Controls.Remove(panelHardLocked);
				panelHardLocked.Dispose();
				panelHardLocked = null;
				// The resize handler is detached together with the panel, so it never runs against
				// a disposed panel.
				this.Resize -= new System.EventHandler(ResizeLockPanel);
			}

			CadSurface.Visible = true;
			ProbeList.Visible = true;
			toolBar.Enabled = true;
			menuMain.Enabled = true;
			theSatusBar.Enabled = true;
			this.ResumeLayout();

			// The toolbar and trial state are refreshed last, because menus disabled while locked
			// need their normal enabled states again.
			UpdateToolbarState();
			UpdateTrialState();
        }

        #endregion "HASP Check"
        #region Commands

        private void cmdToolConvertSimplePieceToCustom_Click(object sender, EventArgs e)
		{
			// Cancel leaves the piece untouched; OK replaces any existing custom side-view
			// geometry.
			if (MessageBox.Show("This will erase existing custom geometries and annotations. Do you want to continue?", "Convert Simple Piece to Custom",MessageBoxButtons.OKCancel,MessageBoxIcon.Warning) == DialogResult.Cancel)
				return;

			// The simple piece is rendered into a temporary layer, and each graphic is unlocked
			// and copied onto the current side-view layer so it can be edited.
			Controller.Document.SubjectPiece.SideViewGeometryLayers.Clear();
			esgLayer geometryLayer = new esgLayer("");
			Controller.Document.SubjectPiece.RenderSideView(geometryLayer, false);
			foreach (esgGraphic geo in geometryLayer)
			{
				geo.Locked = false;
				// Weld bevels are added as composite polygons through an "as" cast.
				if (geo is esgWeldBevel)
					Controller.Document.SubjectPiece.SideViewGeometryLayers.CurrentLayer.Add(geo as esgCompositPolygon);
				else
					Controller.Document.SubjectPiece.SideViewGeometryLayers.CurrentLayer.Add(geo);
			}

			// Setting Custom before UpdatePieceMode switches the icon and closes the weld and
			// calibration editors.
			Controller.Document.SubjectPiece.PieceMode = PieceTypeEnum.Custom;
			UpdatePieceMode();
			Render();
			BroadcastUpdateCalculatedProperties();
			// The undo caption is the menu item's text, so the handler expects to be raised by a
			// ToolStripMenuItem.
			UndoSnapshot((sender as ToolStripMenuItem).Text);
		}


		private void cmdFileImportDXF_Click(object sender, EventArgs e)
		{
			using (var dlg = new System.Windows.Forms.OpenFileDialog())
			{
				try
				{

					// The progress bar and prompt are set before the dialog opens; the finally
					// block resets them even when the user cancels, because return still runs
					// finally.
					Progress.Visible = true;
					dlg.DefaultExt = "dxf";
					dlg.Title = "Import Autodesk...";
					lblPrompt.Text = "Importing Autodesk...";
					dlg.Filter = "Autodesk Files (*.dxf;*.dwg)|*.dxf;*.dwg";
					if (dlg.ShowDialog() == DialogResult.Cancel)
						return;

					// The 3D viewport is started because it performs the DXF/DWG import into the
					// current geometry layers.
					Start3DViewport();
					viewport3D.ImportAutodesk(CadSurface.GeometryLayers, dlg.FileName);
					// Controller.AllGeometry is cleared because the import changed the layers.
					Controller.AllGeometry = null;
					CadSurface.ZoomFit();
					Controller.Document.Changed = true;
				}
				finally
				{
					lblPrompt.Text = "Ready";
					Progress.Visible = false;
				}
			}
		}

		private void mnuFileImportKXL_Click(object sender, EventArgs e)
		{
			using (var dlg = new System.Windows.Forms.OpenFileDialog())
			{
				dlg.DefaultExt = "kxl";
				dlg.Filter = "AutoCAD KXL (*.kxl)|*.kxl";
				if (dlg.ShowDialog() == DialogResult.Cancel)
					return;
				MiraRa.Utilities.KXL KXL = new MiraRa.Utilities.KXL();
				// KXL data goes only into the current layer, not across all layers.
				KXL.Import(CadSurface.GeometryLayers.CurrentLayer, dlg.FileName);
				Controller.AllGeometry = null;
				CadSurface.ZoomFit();
				Controller.Document.Changed = true;
			}
		}

		private void mnuFilePrintPreview_Click(object sender, EventArgs e)
		{
			// Print preview and print open the same form, sized to this view.
			var frm = new PrintDrawings();
			frm.Size = this.Size;
			frm.ShowDialog(this);
		}

		private void mnuFilePageSetup_Click(object sender, EventArgs e)
		{
			PageSetupDialog dlg = new PageSetupDialog();
			// Page setup edits the surface's own PrintDocument, so later printing uses these
			// settings.
			dlg.Document = CadSurface.PrintDocument;
			dlg.ShowDialog(this);
		}

        private void mnuFilePrint_Click(object sender, EventArgs e)
        {
			var frm = new PrintDrawings();
			frm.Size = this.Size;
			frm.ShowDialog(this);
        }

        private void mnuEditUndo_Click(object sender, EventArgs e)
		{
			PerformUndo(1);
		}

		private void cmdEditUndo_BeforeDropDownMenu(object sender, EventArgs e)
		{
			// The list is rebuilt on every drop-down from index 1. Each item's Tag holds its
			// depth, so UndoCount 3 gives two items that undo one or two steps.
			menuUndo.Items.Clear();
			ToolStripMenuItem item;
			for (int i = 1; i < Controller.UndoManager.UndoCount; i++)
			{
				item = (ToolStripMenuItem)menuUndo.Items.Add(Controller.UndoManager.UndoItem(i), cmdEditUndo.Image);
				item.Tag = i;
				item.Click += new EventHandler(UndoMenuItemClick);
			}
		}

		void UndoMenuItemClick(object sender, EventArgs e)
		{
			ToolStripMenuItem item = (ToolStripMenuItem)sender;
			PerformUndo((int)item.Tag);
		}

		private void cmdEditRedo_BeforeDropDownMenu(object sender, EventArgs e)
		{
			// Redo reuses the menuUndo strip, clearing the undo items and filling it with redo
			// entries in the same way.
			menuUndo.Items.Clear();
			ToolStripMenuItem item;
			for (int i = 1; i < Controller.UndoManager.RedoCount; i++)
			{
				item = (ToolStripMenuItem)menuUndo.Items.Add(Controller.UndoManager.RedoItem(i), cmdEditRedo.Image);
				item.Tag = i;
				item.Click += new EventHandler(RedoMenuItemClick);
			}
		}

		void RedoMenuItemClick(object sender, EventArgs e)
		{
			ToolStripMenuItem item = (ToolStripMenuItem)sender;
			PerformRedo((int)item.Tag);
		}

		private void cmdSetScreenshotSize_Click(object sender, EventArgs e)
		{
			this.Size = new Size(1110, 720);
		}

		private void mnuTools_DropDownOpening(object sender, EventArgs e)
		{
			// Menu check and enabled states are refreshed as the Tools menu opens, so they match
			// the surface at that moment.
			cmdToolConvertSimplePieceToCustom.Enabled = !(Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Custom);
			cmdToolsGeometryInspector.Checked = CadSurface.ShowGeometryInspector;
			mnuToolsCommandPrompt.Checked = CadSurface.ShowCLI;
		}

		private void cmdToolsGeometryInspector_Click(object sender, EventArgs e)
		{
			CadSurface.ShowGeometryInspector = !CadSurface.ShowGeometryInspector;
		}

		private void probeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			using (var dlg = new OpenFileDialog())
			{
				// Starts in the last probe-set folder, then the last open folder, then
				// Controller.DataPath.
				dlg.InitialDirectory = SYTAREX.Services.sytarexRegistry.AppSetting.Load("ProbeSetDir", SYTAREX.Services.sytarexRegistry.AppSetting.Load("LastOpenFolder", Controller.DataPath));
				dlg.Filter = "BeamTool Probe Set|*.btps";
				dlg.DefaultExt = "*.ebps";
				dlg.Title = "Import Probe Set";
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					var file = new System.IO.FileInfo(dlg.FileName);
					SYTAREX.Services.sytarexRegistry.AppSetting.Save("ProbeSetDir", file.DirectoryName);
					XmlDocument xdoc = new XmlDocument();
					// With no XmlResolver, external resources the file refers to are not fetched
					// while it loads.
					xdoc.XmlResolver = null;
					xdoc.Load(dlg.FileName);
					// The root element must be named Probe; its Type attribute picks the probe
					// kind.
					XmlElement node = (XmlElement)xdoc.SelectSingleNode("Probe");
					if (node != null)
					{
						ProbeBase probe = null;
						string tagType = node.GetAttribute("Type");
						if (tagType == "PA")
							probe = this.AddProbe(ProbeTypes.PA, false);
						else if (tagType == "DUALPA")
							probe = this.AddProbe(ProbeTypes.DUALPA, false);
						else if (tagType == "TOFD")
							probe = this.AddProbe(ProbeTypes.TOFD, false);
						else if (tagType == "UT")
							probe = this.AddProbe(ProbeTypes.UT, false);

						// An unrecognised Type adds no probe and leaves it null; readouts and
						// rendering still run afterwards.
						if (probe != null)
							probe.ParseXMLNode(node);
						BroadcastUpdateReadouts(probe);
						Render();
					}
				}
			}
		}

		private void cmdAdminScreen1024x768_Click(object sender, EventArgs e)
		{
			this.Size = new System.Drawing.Size(1024, 768);
		}

		private void cmdAdminScreen1280x1024_Click(object sender, EventArgs e)
		{
			this.Size = new System.Drawing.Size(1280, 1024);
		}

		private void cmdToolsDeleteDuplicateGeometries_Click(object sender, EventArgs e)
		{
			Progress.Visible = true;
			lblPrompt.Text = "Deleting Duplicate Geometries...";
			// The prompt text stays as set; only the progress bar is hidden when deletion ends.
			CadSurface.DeleteDuplicateGeometries(CadSurface.GeometryLayers, false);
			Progress.Visible = false;
		}

		private void renderBox_ProgressChanged(int PercentComplete)
		{
			// Receives the surface's completion percentage for the status-bar progress bar.
			Progress.Value = PercentComplete;
		}

		private void renderBox_LayerVisibilityChanged(object sender, EventArgs e)
		{
			Render();
			BroadcastUpdateCalculatedProperties();
			// Visibility changes take an undo snapshot, but the deleted-layer handler below only
			// redraws.
			Controller.UndoSnapshot("Layer visibility changed");
		}
		private void renderBox_LayerVisibilityDeleted(object sender, EventArgs e)
		{
			Render();
			BroadcastUpdateCalculatedProperties();
		}

		private void renderBox_LayerAdded(object sender, EventArgs e)
		{
			Controller.UndoSnapshot("Layer added");
		}

		private void renderBox_LayerDeleted(object sender, EventArgs e)
		{
			Controller.UndoSnapshot("Layer deleted");
		}

		private void cmdInstrument_Click(object sender, EventArgs e)
		{
			// The dialog edits the document's DrawingInfo directly, so every panel is refreshed
			// afterwards.
			frmInstrumentInfo.ShowDialog(Controller.Document.DrawingInfo);
			BroadcastUpdateAll();
		}
		#endregion Commands

		private void mnuFileExportTDScan_Click(object sender, EventArgs e)
		{
			TDScanExportConfiguration();
		}

		private void TDScanExportConfiguration()
		{
			// Writes nothing unless a file name is confirmed; the file-name overload does the
			// export.
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Filter = "TD-Scan Export|*.tdsx";
			dlg.Title = "Export TD-Scan Configuration";
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				TDScanExportConfiguration(dlg.FileName);
			}
		}

		#region  Instrument Configuration Export

		private void mnuExportInstrumentConfiguration_Click(object sender, EventArgs e)
		{
			InstrumentConfigurationExport();
		}

		private void InstrumentConfigurationExport()
		{
			// Uses its own .icex filter and title, but the chosen file is written by the same
			// TD-Scan export method.
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Filter = "Instrument Configuration Export|*.icex";
			dlg.Title = "Export Instrument Configuration";
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				TDScanExportConfiguration(dlg.FileName);
			}

		}

		#endregion
	}
}

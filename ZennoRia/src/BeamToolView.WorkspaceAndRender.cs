using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using MiraRa;
using MiraRa._3D.RayTracing;
using SYTAREX.Services;
using SYTAREX.UI.WebUpdate;
using ZennoRia.CalBlock;
using ZennoRia.Defects;
using ZennoRia.UTObjects;

namespace ZennoRia
{
	public partial class BeamToolView
	{
		#region Workspace properties

		/// <summary>
		/// True when the view is the program's own main window (frmApplication), false when a host
		/// embeds it through LoadAsControl.
		/// </summary>
		public bool IsInternal { get; set; }

		/// <summary>
		/// Workspace file opened by _OnLoad instead of a new workspace; set by Program.Main from
		/// the command line.
		/// </summary>
		public string StartupWorkspace
		{
			get { return startupWorkspace; }
			set { startupWorkspace = value; }
		}

		/// <summary>
		/// Interval of the key check timer while no valid key is found, the designer's 20 s.
		/// </summary>
		public int HASPCheckInterval { get; set; } = 20000;

		/// <summary>
		/// The CAD surface the piece, probes and beams are drawn on.
		/// </summary>
		public CADSurface Drawing
		{
			get { return CadSurface; }
		}

		/// <summary>
		/// The whole workspace as XML, the same text the file and the undo history hold. Setting
		/// it replaces the document's content with the one given.
		/// </summary>
		public string WorkspaceXML
		{
			get { return Controller.Document.WorkspaceXML; }
			set
			{
				// Document's setter appends probes, so the document is emptied first.
				Controller.Document.New();
				Controller.Document.WorkspaceXML = value;
				ShowDocument();
			}
		}

		#endregion

		#region Workspace file

		/// <summary>
		/// Points the view at the document's (new) pieces and probe list. The view stays on the
		/// kind of piece it showed, subject or calibration block.
		/// </summary>
		private void ShowDocument()
		{
			Document doc = Controller.Document;
			if (doc.CurrentPiece is CalBlockPiece)
				doc.CurrentPiece = doc.CalBlock;
			else
				doc.CurrentPiece = doc.SubjectPiece;
			doc.SubjectPiece.TopViewGeometryLayers.AxisYLabel = "Z";
			if (doc.DrawingSet.CurrentDrawing == null)
				CadSurface.GeometryLayers = _ViewMode == ViewModes.Top ? doc.CurrentPiece.TopViewGeometryLayers : doc.CurrentPiece.SideViewGeometryLayers;
			LoadPieceParameters();
			// The probe panels trace their beams through the new document's scene.
			Controller.AllGeometry = BuildWorkspaceScene();
			ProbeList.ReloadList();
		}

		public void WorkspaceNew()
		{
			Controller.CloseParameterForms();
			try
			{
				SuspendRender = true;
				Controller.Document.New();
				ShowDocument();
			}
			finally
			{
				SuspendRender = false;
			}
			SetCurrentFile("");
			ActivateDrawing("");
			Controller.UpdateParameterViews();
			Controller.BroadcastUpdateAllViews();
			Controller.UndoInit();
			Controller.Document.Changed = false;
		}

		/// <summary>
		/// Reads a workspace file. A file that cannot be read is reported and gives null.
		/// </summary>
		public XmlDocument GetXmlDocument(FileInfo fileInfo)
		{
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.Load(fileInfo.FullName);
				return doc;
			}
			catch (Exception ex)
			{
				Controller.HandleException("Unable to read the workspace " + fileInfo.FullName, ex, true);
				return null;
			}
		}

		public bool WorkspaceOpen(FileInfo fileInfo)
		{
			if (!WorkspaceOpen(GetXmlDocument(fileInfo)))
				return false;
			SetCurrentFile(fileInfo.FullName);
			return true;
		}

		public bool WorkspaceOpen(XmlDocument doc)
		{
			if (doc == null)
				return false;
			Controller.CloseParameterForms();
			try
			{
				SuspendRender = true;
				WorkspaceXML = doc.OuterXml;
			}
			catch (Exception ex)
			{
				SuspendRender = false;
				Controller.HandleException("Unable to open the workspace.", ex, true);
				WorkspaceNew();
				return false;
			}
			finally
			{
				SuspendRender = false;
			}
			ActivateDrawing("");
			Controller.UpdateParameterViews();
			Controller.BroadcastUpdateAllViews();
			Controller.UndoInit();
			Controller.Document.Changed = false;
			CadSurface.ZoomFit();
			return true;
		}

		/// <summary>
		/// Writes the workspace with a small picture of the drawing in the root's Preview
		/// attribute, which the open dialog shows.
		/// </summary>
		public bool WorkspaceSave(string FileName)
		{
			try
			{
				Controller.IsWorkspaceFileSave = true;
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(Controller.Document.BuildWorkspaceXML());
				using (var preview = CadSurface.CopyBitmap(200, 150, true))
					sytarexXML.AddAttribute(doc.DocumentElement, "Preview", sytarexXML.BitmapToBase64(preview));
				doc.Save(FileName);
			}
			catch (Exception ex)
			{
				Controller.HandleException("Unable to save the workspace " + FileName, ex, true);
				return false;
			}
			finally
			{
				Controller.IsWorkspaceFileSave = false;
			}
			sytarexRegistry.AppSetting.Save("LastOpenFolder", Path.GetDirectoryName(Path.GetFullPath(FileName)));
			SetCurrentFile(FileName);
			Controller.Document.Changed = false;
			return true;
		}

		/// <summary>
		/// Remembers the file the workspace belongs to, adds it to the recent files and names it
		/// in the window title. An empty name is a new, unsaved workspace.
		/// </summary>
		public void SetCurrentFile(string FileName)
		{
			mstrFileName = FileName ?? "";
			string title = sytarexRegistry.ProductName;
			if (mstrFileName != "")
			{
				srvRecentFileList?.AddRecentFile(mstrFileName);
				title = Path.GetFileName(mstrFileName) + " - " + title;
			}
			WorkspaceChanged?.Invoke(title);
		}

		/// <summary>
		/// Saves to the current file, or asks for one when the workspace has none yet. Returns
		/// false when nothing was saved.
		/// </summary>
		private bool SaveWorkspace()
		{
			if (string.IsNullOrEmpty(mstrFileName))
			{
				cmdFileSaveAs_Click(null, null);
				return !string.IsNullOrEmpty(mstrFileName) && !Controller.Document.Changed;
			}
			return WorkspaceSave(mstrFileName);
		}

		/// <summary>
		/// Asks whether to save an edited workspace. Returns false when the user cancels, so the
		/// caller stops what would throw the edits away.
		/// </summary>
		public bool SaveChanges()
		{
			if (!Controller.Document.Changed)
				return true;
			switch (MessageBox.Show(this, SYTAREX.UI.Services.StaticLocalization.GetLocalizedString("$2338 Do you want to save the changes to the workspace?"), sytarexRegistry.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
			{
				case DialogResult.Yes:
					return SaveWorkspace();
				case DialogResult.No:
					return true;
				default:
					return false;
			}
		}

		private void OpenWorkspace()
		{
			if (!SaveChanges()) return;
			// The dialog shows the workspace's preview picture before it is opened.
			using (var dlg = new ZennoRia.Controls.OpenFileDialogPreview())
			{
				dlg.OpenDialog.InitialDirectory = sytarexRegistry.AppSetting.Load("LastOpenFolder", Controller.DataPath);
				dlg.OpenDialog.DefaultExt = dlgFileSave.DefaultExt;
				dlg.OpenDialog.Filter = dlgFileSave.Filter;
				dlg.OpenDialog.Title = "Open Workspace";
				if (dlg.ShowDialog(this) != DialogResult.OK)
					return;
				string fileName = dlg.OpenDialog.FileName;
				sytarexRegistry.AppSetting.Save("LastOpenFolder", Path.GetDirectoryName(fileName));
				WorkspaceOpen(new FileInfo(fileName));
			}
		}

		/// <summary>
		/// Writes the workspace with every phased-array beam's focal law added (as the XML focal
		/// law export does for one beamset), for TD-Scan or instrument import.
		/// </summary>
		public void TDScanExportConfiguration(string FileName)
		{
			try
			{
				Controller.IsWorkspaceFileSave = true;
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(Controller.Document.BuildWorkspaceXML());
				ZennoRia.Modules.FocalLaw.FocalLawHelper.AddFocalLaws(doc);
				doc.Save(FileName);
			}
			catch (Exception ex)
			{
				Controller.HandleException("Unable to export the configuration " + FileName, ex, true);
			}
			finally
			{
				Controller.IsWorkspaceFileSave = false;
			}
		}

		#endregion

		#region Probes

		public ProbeBase AddProbe(ProbeTypes probeType, bool render = true)
		{
			ProbeBase probe = ProbeList.AddProbe(probeType);
			if (render)
			{
				BroadcastUpdateCalculatedProperties(probe);
				Render();
			}
			return probe;
		}

		public void DeleteProbe(ProbeBase probe)
		{
			ProbeList.DeleteProbe(probe);
		}

		public void CloneProbe(ProbeBase probe)
		{
			ProbeList.CloneProbe(probe);
		}

		#endregion

		#region Render

		/// <summary>
		/// What beams are traced through: the subject piece's scene with the reflective geometry
		/// of the visible side-view layers and of the indications added. Built on first use after
		/// a change (Controller.AllGeometry is cleared on new documents and imports) and again at
		/// every render.
		/// </summary>
		public SceneGeometryWorkspace WorkspaceScene
		{
			get
			{
				if (Controller.AllGeometry == null)
					Controller.AllGeometry = BuildWorkspaceScene();
				return Controller.AllGeometry;
			}
		}

		/// <summary>
		/// The graphics of a layer that reflect beams; indications are left out, they come from
		/// the indication table.
		/// </summary>
		public List<esgGraphic> ExtractReflectiveGeometries(esgLayer layer)
		{
			return layer.Where(g => g.Reflective && !(g.TagObject is Defect)).ToList();
		}

		private SceneGeometryWorkspace BuildWorkspaceScene()
		{
			Document doc = Controller.Document;
			SubjectPiece piece = doc.SubjectPiece;
			PieceSceneGeometries pieceScene = piece.RenderScene();
			var layers = new SceneGeometryLayers(piece.SideViewGeometryLayers, (l, g) => l.Visible && g.Reflective && !(g.TagObject is Defect));
			SceneGeometryLayer defects = doc.Defects.Visible ? new SceneGeometryLayer(doc.Defects.GetReflectiveGeometries(), doc.Defects.Reflective) : SceneGeometryLayer.Empty;
			List<esgGraphic> reflective = layers.Layers.Concat(new[] { defects })
				.SelectMany(l => l.Graphics).Where(g => g.Raytraceable).Select(g => g.Graphic).ToList();

			RayTraceScene2D scene2D = pieceScene?.RayTraceScene2D ?? RayTraceScene2D.Empty;
			foreach (esgGraphic graphic in reflective)
				scene2D = scene2D.With(graphic);
			RayTraceScene3D scene3D = pieceScene?.RayTraceScene3D.WithGeometries(pieceScene.Builder.GetRayTraceObjects(reflective));
			// The shared tracer starts from this scene (DefaultRayTrace adds a wedge damper to it).
			Controller.srvRayTrace._layerScene = scene2D;
			return new SceneGeometryWorkspace(pieceScene, layers, defects, SceneGeometryLayer.Empty, scene2D, scene3D);
		}

		/// <summary>
		/// Redraws the current view from the document. A drawing sheet holds its own geometry and
		/// is only refreshed.
		/// </summary>
		public void Render()
		{
			if (SuspendRender || Controller.Document == null)
				return;
			RenderID++;
			// The beams are traced through the scene as it is now.
			_lastScene = Controller.AllGeometry = BuildWorkspaceScene();
			if (Controller.Document.DrawingSet.CurrentDrawing != null)
			{
				CadSurface.RefreshDrawing();
				return;
			}
			if (_ViewMode == ViewModes.ISO)
			{
				if (viewport3D != null)
					Render3DView(CadSurface.RenderSurface);
				return;
			}
			if (_ViewMode == ViewModes.Top)
				RenderTopView(CadSurface.RenderSurface, true, false);
			else
				RenderSideView(CadSurface.RenderSurface, true);
			CadSurface.RefreshDrawing();
		}

		/// <summary>
		/// Renders the current piece, its indications and (optionally) the probes into the
		/// surface's system layer.
		/// </summary>
		public void RenderSideView(RenderSurface TheCadSurface, bool ShowProbes = true)
		{
			esgLayer layer = TheCadSurface.Layers.SystemLayer;
			layer.Clear();
			Document doc = Controller.Document;
			doc.CurrentPiece.RenderSideView(layer, false);
			if (doc.CurrentPiece == doc.SubjectPiece && doc.Defects.Visible)
			{
				foreach (Defect defect in doc.Defects)
					defect.RenderSideView(layer, layer, doc.Defects.DimensionPositionVisible, doc.Defects.DimensionSizeVisible, doc.Defects.AnnotationVisible, doc.Defects.Reflective);
			}
			if (ShowProbes)
			{
				foreach (ProbeBase probe in doc.Probes)
					probe.RenderSideView(layer, false);
				AddShownBeamsets(layer, probe => probe.AddBeamsetsToDrawing());
			}
		}

		/// <summary>
		/// Each shown probe traces its beamsets through the workspace scene and gives their
		/// graphics; as PAProbe does for each beamset, a probe whose beams fail is passed to
		/// HandleException (which shows nothing) and skipped.
		/// </summary>
		private static void AddShownBeamsets(esgLayer layer, Func<ProbeBase, BeamsetRenderResult> render)
		{
			foreach (ProbeBase probe in Controller.Document.Probes)
			{
				if (!probe.DisplayOnDrawing && !Controller.IgnoreRenderVisibility)
					continue;
				try
				{
					foreach (esgGraphic graphic in render(probe).AllGraphics)
						layer.Add(graphic);
				}
				catch (Exception ex)
				{
					Controller.HandleException("Error rendering beamset.", ex);
				}
			}
		}

		public void RenderTopView(RenderSurface TheCadSurface, bool ShowProbes = true, bool minimizeSize = false)
		{
			esgLayer layer = TheCadSurface.Layers.SystemLayer;
			layer.Clear();
			Document doc = Controller.Document;
			doc.CurrentPiece.RenderTopView(layer, minimizeSize);
			if (doc.CurrentPiece == doc.SubjectPiece && doc.Defects.Visible)
			{
				foreach (Defect defect in doc.Defects)
					defect.RenderTopView(layer, layer, doc.Defects.DimensionPositionVisible, doc.Defects.DimensionSizeVisible, doc.Defects.AnnotationVisible, doc.Defects.Reflective);
			}
			if (ShowProbes)
			{
				foreach (ProbeBase probe in doc.Probes)
					probe.RenderTopView(layer);
				AddShownBeamsets(layer, probe => probe.AddBeamsetsToDrawingTopView());
			}
		}

		/// <summary>
		/// The 3-D view shows the side view's geometry (piece and probes in the system layer, user
		/// layers) extruded by the viewport's scene builder.
		/// </summary>
		public void Render3DView(RenderSurface TheCadSurface)
		{
			if (viewport3D == null)
				return;
			RenderSideView(TheCadSurface, true);
			viewport3D.Clear();
			viewport3D.LoadLayers(TheCadSurface.Layers);
			viewport3D.LoadLayer(TheCadSurface.Layers.SystemLayer);
			viewport3D.AddEntities(Controller.TEMPDebugDrawEntities);
			viewport3D.RefreshView();
		}

		#endregion

		/// <summary>
		/// Applies trial mode to the CAD tools and rebuilds the probe panels, which read it when
		/// they are made.
		/// </summary>
		public void UpdateTrialState()
		{
			CadSurface.TrialMode = Controller.TrialMode;
			ProbeList.ReloadList();
			UpdateToolbarState();
		}

		private void PerformUndo()
		{
			PerformUndo(1);
		}

		private void PerformRedo()
		{
			PerformRedo(1);
		}

		private sytarexWebUpdate GetUpdateService()
		{
			var updateURL = sytarexRegistry.AppSetting.Load("UpdateURL", Controller.UPDATE_URL, "");
			var updater = new sytarexWebUpdate(sytarexRegistry.ProductName, sytarexRegistry.ProductVersion, updateURL,
				"-u", SYTAREX.Services.Utility.UpdateCompareLevel.Patch);
			updater.UpdateDownloadAttribute = "URLHL";
			return updater;
		}

		#region Designer handlers

		private void cmdWorkspaceLoad_Click(object sender, EventArgs e)
		{
			OpenWorkspace();
		}

		private void mnuFileOpenWorkspace_Click(object sender, EventArgs e)
		{
			OpenWorkspace();
		}

		private void cmdWorkspaceSave_Click(object sender, EventArgs e)
		{
			SaveWorkspace();
		}

		private void mnuFileSaveWorkspace_Click(object sender, EventArgs e)
		{
			SaveWorkspace();
		}

		private void exitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Closing the form runs the save prompt in ParentFormClosing.
			FindForm()?.Close();
		}

		private void cmdPropertiesPiece_Click(object sender, EventArgs e)
		{
			ShowPieceEditor();
		}

		private void cmdWeldProperties_Click(object sender, EventArgs e)
		{
			ShowWeldEditor();
		}

		private void cmdZoomIn_Click(object sender, EventArgs e)
		{
			if (_ViewMode == ViewModes.ISO && viewport3D != null) viewport3D.ZoomIn();
			else CadSurface.ZoomIn();
		}

		private void cmdZoomOut_Click(object sender, EventArgs e)
		{
			if (_ViewMode == ViewModes.ISO && viewport3D != null) viewport3D.ZoomOut();
			else CadSurface.ZoomOut();
		}

		private void cmdZoomFit_Click(object sender, EventArgs e)
		{
			if (_ViewMode == ViewModes.ISO && viewport3D != null) viewport3D.ZoomFit();
			else CadSurface.ZoomFit();
		}

		private void cmdHelpUpdate_Click(object sender, EventArgs e)
		{
			DoCheckForUpdate(false);
		}

		private void mhuHelpContents_Click(object sender, EventArgs e)
		{
			Help.ShowHelp(this, theHelpProvider.HelpNamespace);
		}

		private void mnuHelpIndex_Click(object sender, EventArgs e)
		{
			Help.ShowHelpIndex(this, theHelpProvider.HelpNamespace);
		}

		private void mnuHelpCopySetupURL_Click(object sender, EventArgs e)
		{
			string url = GetUpdateService().GetDownloadURL();
			if (!string.IsNullOrEmpty(url))
				Clipboard.SetText(url);
		}

		#endregion
	}
}

/*
 * Code-behind for the beam tool control. It applies a chosen recent instrument to the document,
 * saves and restores view and snap preferences through AppSetting, and copies the drawing to the
 * clipboard from whichever view is active. It also reroutes scroll-type window messages to the
 * window under the cursor and opens helper dialogs and editors. Further members hide parts of the
 * interface and expose the control and its controller's objects through IBeamTool.
 */
using ZennoRia.PublicAPI;
using ZennoRia.PA;
using ZennoRia.UTObjects;
using ZennoRia.UTObjects.Base;
using ZennoRia;
using MiraRa;
using ValriVik;
using TelmeTra;
using SYTAREX;
using MathUtils;
using SYTAREX.UI.Plastic;
using static SYTAREX.Services.sytarexRegistry;
using SYTAREX.Services;
using OneOf;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;

namespace ZennoRia
{
	public partial class BeamToolView : UserControl, IMessageFilter, IBeamTool
	{
		private void recentInstruments_ItemSelected(string Key, string Value)
		{
			// Value holds the XML-serialised property dictionary stored for the recent instrument;
			// Key is not used here.
			var customProperties = SYTAREX.ExtensionMethods.DictionaryXMLLoad(Value);
			Controller.Document.DrawingInfo.InstrumentManufacturer = customProperties.SafeGetValue("Manufacturer");
			Controller.Document.DrawingInfo.InstrumentModel = customProperties.SafeGetValue("Model");
            // The three channel counts are text in the dictionary and are converted with ToInt
            // before being stored on DrawingInfo.
            Controller.Document.DrawingInfo.InstrumentPAChannels = customProperties.SafeGetValue("PAChannels").ToInt();
            Controller.Document.DrawingInfo.InstrumentLawChannels = customProperties.SafeGetValue("LawChannels").ToInt();
            Controller.Document.DrawingInfo.InstrumentUTChannels = customProperties.SafeGetValue("UTChannels").ToInt();
			// After all five fields are written, BroadcastUpdateAll tells the rest of the tool to
			// refresh from the new instrument details.
			BroadcastUpdateAll(null);
		}

		private void cmdHelpApplicationTips_Click(object sender, EventArgs e)
		{
			ShowApplicationTips();
		}

		public void ShowApplicationTips()
		{
			// The tips form is shown modeless with this control as owner, so it can stay open
			// while the user keeps working.
			var f = new ZennoRia.Misc_Forms.frmUsageTips { StartPosition = FormStartPosition.CenterScreen };
			f.Show(this);
		}

		public void SaveAppSettings()
		{
			// Grid, axis and ruler come from the control's own fields, while the rest come from
			// CadSurface. Each key here must match the one LoadAppSettings reads, or the value
			// falls back to its default.
			AppSetting.SaveBool("ShowGrid", _ShowGrid);
			AppSetting.SaveBool("ShowGridAxis", _ShowGridAxis);
			AppSetting.SaveBool("ShowRulers", _ShowRuler);
			AppSetting.SaveBool("ShowAlignmentMarker", CadSurface.ShowAlignmentMarker);
			AppSetting.SaveBool("ShowCrossHair", CadSurface.ShowCrossHair);
			// The crosshair style is stored as its integer enum value, for example 1, which
			// LoadAppSettings casts back to CrosshairStyles.
			AppSetting.SaveInt("CrosshairStyle", (int)CadSurface.CrosshairStyle);
			AppSetting.SaveBool("ShowViewports", CadSurface.ShowViewports);
			AppSetting.SaveBool("ShowRulerMarkers", CadSurface.ShowRulerMarkers);
			AppSetting.SaveBool("ShowAxisLabels", CadSurface.ShowAxisLabels);
			AppSetting.SaveBool("SnapGrid", CadSurface.SnapGrid);
			AppSetting.SaveBool("SnapOrtho", CadSurface.SnapOrtho);
			AppSetting.SaveBool("SnapAlign", CadSurface.SnapAlign);
			AppSetting.SaveBool("SnapPoint", CadSurface.SnapPoint);
			AppSetting.SaveBool("SnapNearest", CadSurface.SnapNearest);
			AppSetting.SaveBool("SnapMidPoint", CadSurface.SnapMidPoint);
			AppSetting.SaveBool("GeometryInspectorVisible", CadSurface.ShowGeometryInspector);
			AppSetting.SaveBool("CommandPromptVisible", CadSurface.ShowCLI);
			// The probe display mode is saved as a string through Save rather than SaveInt, so the
			// loader reads it with Load and ToInt.
			AppSetting.Save("ProbeDisplayMode", ((int)ProbeList.DisplayMode).ToString());
		}

		public void LoadAppSettings()
		{
			ProbeList.DisplayMode = (ProbeListDisplayMode)AppSetting.Load("ProbeDisplayMode", "0").ToInt();
			// Grid, axis and ruler are written both to the backing fields and to CadSurface so
			// both agree; SaveAppSettings reads the fields.
			_ShowRuler = AppSetting.LoadBool("ShowRulers", true);
			CadSurface.ShowRulers = _ShowRuler;
			_ShowGrid = AppSetting.LoadBool("ShowGrid", false);
			CadSurface.ShowGrid = _ShowGrid;
			_ShowGridAxis = AppSetting.LoadBool("ShowGridAxis", false);
			CadSurface.ShowGridAxis = _ShowGridAxis;
			CadSurface.ShowAlignmentMarker = AppSetting.LoadBool("ShowAlignmentMarker", true);
			CadSurface.ShowCrossHair = AppSetting.LoadBool("ShowCrossHair", false);
			CadSurface.ShowViewports = AppSetting.LoadBool("ShowViewports", true);
			CadSurface.SnapGrid = AppSetting.LoadBool("SnapGrid", true);
			CadSurface.SnapOrtho = AppSetting.LoadBool("SnapOrtho", false);
			CadSurface.SnapPoint = AppSetting.LoadBool("SnapPoint", false);
			CadSurface.SnapAlign = AppSetting.LoadBool("SnapAlign", false);
			CadSurface.SnapMidPoint = AppSetting.LoadBool("SnapMidPoint", false);
			CadSurface.SnapNearest = AppSetting.LoadBool("SnapNearest", false);
			CadSurface.ShowRulerMarkers = AppSetting.LoadBool("ShowRulerMarkers", true);
			CadSurface.ShowAxisLabels = AppSetting.LoadBool("ShowAxisLabels", true);
			// If the key is absent, the default 1 is cast to CrosshairStyles.
			CadSurface.CrosshairStyle = (CrosshairStyles)AppSetting.LoadInt("CrosshairStyle", 1);
			CadSurface.ShowGeometryInspector = AppSetting.LoadBool("GeometryInspectorVisible", false);
			CadSurface.ShowCLI = AppSetting.LoadBool("CommandPromptVisible", false);
		}
		

		private void cmdCalBlockProperties_Click(object sender, EventArgs e)
		{
			// The editor pops up at the toolbar's bottom-left corner in screen coordinates, moved
			// up 2 pixels; ShowPieceEditor and ShowWeldEditor place their editors the same way.
			var loc = PointToScreen(new Point(toolBar.Left, toolBar.Bottom));
			loc.Y -= 2;
			Controller.ShowStandardCalBlockDesigner(loc);
		}

		public void ZoomFit()
		{
			CadSurface.ZoomFit();
		}

		//Copy Drawing to Clipboard
		private void cmdSnapshotImage_Click(object sender, EventArgs e)
		{
			// In ISO view mode the 3D viewport renders the image; every other mode copies from the
			// 2D CAD surface.
			if (_ViewMode == ViewModes.ISO) viewport3D.CopyToClipboardRaster();
			else CadSurface.CopyBitmapToClipboard();
		}

		private void cmdSnapShot_ButtonClick(object sender, EventArgs e)
		{
			cmdSnapshotImage_Click(sender, e);
		}

		private void cmdSnapshotMetafile_Click(object sender, EventArgs e)
		{
			if (_ViewMode == ViewModes.ISO) viewport3D.CopyToClipboardVector();
			else CadSurface.CopyMetafileToClipboard(EmfType.EmfPlusDual);
		}


		private void mnuHelpFastSupport_Click(object sender, EventArgs e)
		{
			using (var frmFastSupport = new ZennoRia.Misc_Forms.frmFastSupport())
			{
				frmFastSupport.ShowDialog(this);
			}
		}

		public bool PreFilterMessage(ref Message m)
		{
			switch ((uint)m.Msg)
			{
				case 0x20A:
				case 0x20E:
					// For the two message codes in the case labels, LParam holds a packed screen
					// point, and Point(int) takes x from its low 16 bits and y from its high 16
					// bits.
					IntPtr hWnd = WindowFromPoint(new Point(unchecked((int)m.LParam.ToInt64())));
					// If the window under the cursor is the message's own target, the message
					// passes through unchanged.
					if (hWnd == m.HWnd)
						return false;
					// Otherwise the message is resent to the window under the cursor and then
					// reported as handled, so the original target does not also process it.
					SendMessage(hWnd, m.Msg, m.WParam, m.LParam);
					return true;
				default:
					return false;
			}
		}

		private void mnuFileExportSTEP_Click(object sender, EventArgs e)
		{
			if (viewport3D == null)
			{
				// When no 3D viewport exists yet, the 3D view command runs first, before
				// ExportSTEP is called on viewport3D.
				cmdView3D_Click(null, null);
			}
			viewport3D.ExportSTEP("");//Passing in empty string as the file name. the function will select based on program option
        }

		private void cmdAnimation_ButtonClick(object sender, EventArgs e)
		{
			Controller._AnimationControl.PlayPause();
		}

		private void mnuFileImportImage_Click(object sender, EventArgs e)
		{
			CadSurface.StartToolDrawImage();
		}

		private void CadSurface_DoUndo(object Sender)
		{
            // The null-conditional call means nothing happens when the controller has no view.
            Controller.View?.PerformUndo();
		}

		private void CadSurface_DoRedo(object Sender)
		{
			Controller.View?.PerformRedo();
        }
		private void cmdOnScale_Click(object sender, EventArgs e)
		{
			try
			{
				// The using block disposes the dialog once it closes. Any exception from creating
				// or showing it goes to the controller's handler rather than up to the click.
				using(var f = new ZennoRia.Modules.OnScale.frmOnScale(Controller.Document.OnScaleSettings))
					f.ShowDialog(this);
			}
			catch (Exception ex)
			{
				Controller.HandleException(ex);
			}
		}
		
		private void mnuHelp_DropDownOpening(object sender, EventArgs e)
		{
			//This will help clients hide the deactivate button accidently by allowing them to simply reset this appsetting to hide
			cmdHelpDeactivate.Visible = !AppSetting.LoadBool("HideDeactivate", false);
		}

		/// <summary>
		/// Only the four polygon and polyline types are expanded, with amount passed as given; any
		/// other graphic comes back as the same instance.
		/// </summary>
		private esgGraphic TryExpand(esgGraphic g, double amount)
		{
			switch (g)
			{

				case esgCompositPolygon compPoly:
					return compPoly.ExpandCompositPolygon(amount);
				case esgCompositPolyline compPoly:
					return compPoly.ExpandCompositePolyline(amount);
				case esgPolygon poly:
					return poly.ExpandPolygon(amount);
				case esgPolyline poly:
					return poly.ExpandPolyline(amount);
				default:
					return g;
			}
		}
		
		private void cmdTest_Click(object sender, EventArgs e)
		{
            // Every graphic on every layer is collected and run through TryExpand twice, with 3.0
            // and with -3.0.
            var stuff = CadSurface.RenderSurface.Layers.SelectMany(l => l);
            var gEx = stuff.Select(g => TryExpand(g, 3.0)).ToList();
            var gShrink = stuff.Select(g => TryExpand(g, -3.0)).ToList();

            foreach (var g in gEx) g.Color = Color.Red;
            foreach (var g in gShrink) g.Color = Color.Green;

            // Union drops duplicates before the results are added to the first layer, and
            // RefreshDrawing then redraws the surface.
            CadSurface.RenderSurface.Layers.First().AddRange(gEx.Union(gShrink));

            CadSurface.RenderSurface.RefreshDrawing();
        }

		public void ShowPieceEditor()
		{
			var loc = PointToScreen(new Point(toolBar.Left, toolBar.Bottom));
			loc.Y -= 2;
			Controller.ShowPieceEditor(loc);
		}
		
		public void ShowWeldEditor()
		{
			var loc = PointToScreen(new Point(toolBar.Left, toolBar.Bottom));
			loc.Y -= 2;
			Controller.ShowWeldEditor(loc);
		}

		/// <summary>
		/// These members expose the control and its controller's document, options and probe list
		/// through the public interfaces.
		/// </summary>
		public IBeamTool API => this;

		public IWorkspace Workspace => Controller.Document;

		public IBeamToolOptions BeamToolOptions => Controller.Options;

		public IProbeList ProbeListView => ProbeList;

		public void RequestRender() => Controller.RequestRender();

        private void BeamTreeDebugToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var treeView = new BeamTreeDebug { Dock = DockStyle.Fill };
            // One render result is taken from each beamset of each PA probe and shown in a debug
            // tree on a new modeless form.
            treeView.LoadData(Controller.Document.PAProbes.SelectMany(x => x.Beamsets.Select(y => y.GetCurrRenderResult())));
            var form = new Form();
            form.Controls.Add(treeView);
            form.Show();
        }

		public void HideAllButRenderSurface()
		{
			CadSurface.RenderSurface.ShowRulers = false;
			// The backing fields are cleared as well, so a later SaveAppSettings would store the
			// grid, axis and ruler as hidden.
			_ShowGrid = false;
			_ShowGridAxis = false;
			_ShowRuler = false;
			CadSurface.ShowToolbar = false;
			CadSurface.ShowCLI = false;
			CadSurface.ShowAxisLabels = false;
			CadSurface.ShowGrid = false;
			CadSurface.ShowGeometryInspector = false;
			CadSurface.ShowGridAxis = false;
			ProbeListView.ProbeListVisible = false;
			ShowCADToolbar = false;
			ShowMenubar = false;
			ShowToolbar = false;
			ShowStatusbar = false;
		}

		public bool ShowCLI
		{
			get => CadSurface.ShowCLI;
			set => CadSurface.ShowCLI = value;
		}

		public void HideAllMenuItemsButSave()
		{
			mnuEdit.Visible = false;
			mnuDrawingSet.Visible = false;
			mnuTools.Visible = false;
			mnuHelp.Visible = false;
			// Only these two save entries remain visible in the File menu.
			var favorites = new[]
			{
				mnuFileSaveWorkspace,
				cmdFileSaveAs,
			};
			// Only ToolStripMenuItem and ToolStripSeparator entries are hidden; any other item
			// type keeps its visibility.
			foreach (ToolStripMenuItem item in mnuFile.DropDownItems.OfType<ToolStripMenuItem>())
				if(!favorites.Contains(item))
					item.Visible = false;
			foreach (ToolStripSeparator item in mnuFile.DropDownItems.OfType<ToolStripSeparator>())
				item.Visible = false;
			
			
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Managed designer components are disposed only on an explicit Dispose call, not from
			// a finalizer.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}

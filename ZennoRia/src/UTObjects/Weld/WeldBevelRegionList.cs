/*
 * Shows a weld bevel as a vertical stack of region parameter panels and converts between that
 * stack and an esgAdvancedWeldBevel. SetWeld builds one panel per region in a fixed top-to-bottom
 * order, with an extra panel under each asymmetric region for its right side. GetWeld and
 * UpdateWeld read the stack back from the highest child index down, so the on-screen order becomes
 * the order of the fill lists. Delete and move events from the panels end in
 * RegionParameterChanged, which raises ParameterChanged and reloads every panel from its region.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZennoRia.UTObjects.Weld.Regions;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Services;

namespace ZennoRia.UTObjects.Weld
{
	public class WeldBevelRegionList : Panel
	{
		/// <summary>
		/// Serialized form of the weld last shown; SetWeld compares against it and skips the
		/// rebuild when nothing changed.
		/// </summary>
		private string _lastWeldXML;
		/// <summary>
		/// Weld last given to SetWeld, kept so a panel can ask for the stack to be rebuilt from it.
		/// </summary>
		private esgAdvancedWeldBevel _lastWeld;

		public event SimpleEventHandler ParameterChanged;

		private IContainer _components = new Container();

		/// <summary>
		/// Double buffering and painting only in WM_PAINT reduce flicker when the docked panels are
		/// resized or rebuilt.
		/// </summary>
		public WeldBevelRegionList()
		{
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			InitializeComponent();
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && _components != null) _components.Dispose();
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			SuspendLayout();
			Name = "BevelComponentParams";
			Size = new Size(350, 81);
			ResumeLayout(false);
		}
		public void ClearRegions()
		{
			Controls.Clear();
		}
		/// <summary>
		/// Each panel is docked to the top and brought to the front (child index 0); docking lays
		/// out from the highest index down, so each new panel appears below those added before it.
		/// For an asymmetric left region the method recurses once with OtherSide, placing the
		/// right-side panel directly under its left panel.
		/// </summary>
		private void AddRegion(WeldBevelRegion region, bool isRightSide = false)
		{
			WeldBevelRegionParams paramsPanel = region.GetParamUI();
			paramsPanel.Text = region.Name;
			paramsPanel.MaxHeightValue = Controller.Document.SubjectPiece.Thickness;
			paramsPanel.ParameterChanged += RegionParameterChanged;
			paramsPanel.ParameterChangedUpdateRegionList += RegionParameterChangedUpdateList;
			paramsPanel.DeleteClicked += RegionDeleteClicked;
			paramsPanel.MoveUpClicked += RegionUpClicked;
			paramsPanel.MoveDownClicked += RegionDownClicked;
			paramsPanel.Dock = DockStyle.Top;
			Controls.Add(paramsPanel);
			paramsPanel.BringToFront();
			if (isRightSide)
			{
				paramsPanel.Text = paramsPanel.Text + " - " + StaticLocalization.GetLocalizedString("$2283 Right");
				paramsPanel.chkAsymmetric.Visible = false;
			}
			else if (region.Asymmetric)
			{
				paramsPanel.Text = paramsPanel.Text + " - " + StaticLocalization.GetLocalizedString("$2282 Left");
				AddRegion(region.OtherSide, true);
			}
		}
		/// <summary>
		/// Because SetWeld compares XML, the panels are rebuilt only when the weld's serialized
		/// form differs from the one last shown.
		/// </summary>
		private void RegionParameterChangedUpdateList(object sender)
		{
			SetWeld(_lastWeld);
		}
		/// <summary>
		/// After raising the event, every panel is reloaded from its region so all panels show the
		/// current model values.
		/// </summary>
		private void RegionParameterChanged(object sender)
		{
			if (ParameterChanged != null) ParameterChanged(sender);
			foreach (WeldBevelRegionParams c in Controls.OfType<WeldBevelRegionParams>())
				c.CopyModelToView();
		}
		/// <summary>
		/// The LINQ query is lazy, so the second lookup runs after the first removal and finds the
		/// other-side panel of an asymmetric pair; for a symmetric region it yields null.
		/// </summary>
		private void RegionDeleteClicked(object sender)
		{
			var controls = Controls.OfType<WeldBevelRegionParams>();
			WeldBevelRegionParams paramRegion = controls.FirstOrDefault(c => c == sender);
			if (paramRegion != null)
			{
				Controls.Remove(paramRegion);
				var otherSide = controls.Where(c => c.WeldBevelRegion == paramRegion.WeldBevelRegion.OtherSide).SingleOrDefault();
				if (otherSide != null) Controls.Remove(otherSide);
			}
			RegionParameterChanged(sender);
		}
		/// <summary>
		/// Lower child indexes are laid out further down, so the panel swaps places with index - 1.
		/// Example: fills at indexes 3, 2, 1 show top to bottom; moving index 2 down puts it at 1.
		/// Index 0 is already the bottom panel, and a panel not in the list gives -1, so both
		/// return.
		/// </summary>
		private void RegionDownClicked(object sender)
		{
			int index = Controls.IndexOf(sender as Control);
			if (index < 1) return;
			int newIndex = index - 1;
			if (sender.GetType() != Controls[newIndex].GetType()) return; // Prevent cap controls from crossing over fill controls
			Controls.SetChildIndex(sender as Control, newIndex);
			RegionParameterChanged(sender);
		}
		/// <summary>
		/// Moves the panel one place up by giving it index + 1; nothing happens when it is already
		/// the last child, which is the topmost panel.
		/// </summary>
		private void RegionUpClicked(object sender)
		{
			int index = Controls.IndexOf(sender as Control);
			if (index >= Controls.Count - 1) return;
			int newIndex = index + 1;
			if (sender.GetType() != Controls[newIndex].GetType()) return; // Prevent cap controls from crossing over fill controls
			Controls.SetChildIndex(sender as Control, newIndex);
			RegionParameterChanged(sender);
		}

		/// <summary>
		/// The weld must not be null. The order of the calls below sets the on-screen order: top
		/// cap, upper fill, fills, hot pass, root, root hot pass, root fills, K fill, offset fill,
		/// bottom cap.
		/// </summary>
		public void SetWeld(esgAdvancedWeldBevel weld)
		{
			_lastWeld = weld;
			string vxml = weld.XMLString();
			if (_lastWeldXML == vxml) return;
			_lastWeldXML = vxml;
			ClearRegions();
			if (weld.TopCap != null)
				AddRegion(weld.TopCap);
			if (weld.UpperFill != null)
				AddRegion(weld.UpperFill);
			if (weld.Fills != null)
				foreach (WeldBevelRegionFill fill in weld.Fills)
				{
					AddRegion(fill);
				}
			if (weld.HotPass != null)
				AddRegion(weld.HotPass);
			if (weld.Root != null)
				AddRegion(weld.Root);
			if (weld.RootHotPass != null)
				AddRegion(weld.RootHotPass);
			if (weld.RootFills != null)
				foreach (WeldBevelRegionRootFill fill in weld.RootFills)
				{
					AddRegion(fill);
				}
			if (weld.KFill != null)
				AddRegion(weld.KFill);
			if (weld.OffsetFill != null)
				AddRegion(weld.OffsetFill);
			if (weld.BottomCap != null)
				AddRegion(weld.BottomCap);
		}
		/// <summary>
		/// Walks top of screen to bottom, skipping right-side regions, and expects every child to
		/// be a WeldBevelRegionParams. A K fill takes precedence over an offset fill, which takes
		/// precedence over the upper-fill layout; with none of the three the result is null.
		/// </summary>
		public esgAdvancedWeldBevel GetWeld()
		{
			//ORDER IS REQUIRED
			WeldBevelRegionUpperFill upperfill = null;
			List<WeldBevelRegionFill> fills = new List<WeldBevelRegionFill>();
			WeldBevelRegionHotPass hp = null;
			WeldBevelRegionRoot root = null;
			List<WeldBevelRegionRootFill> rfills = new List<WeldBevelRegionRootFill>();
			WeldBevelRegionKFill kfill = null;
			WeldBevelRegionOffsetFill offsetfill = null;
			WeldBevelRegionCap tcap = null;
			WeldBevelRegionCap bcap = null;
			for (var i = Controls.Count - 1; i >= 0; i--)
			{
				WeldBevelRegionParams paramData = Controls[i] as WeldBevelRegionParams;
				if (paramData.WeldBevelRegion.IsRightSide) continue;
				if (paramData is WeldBevelRegionParamsUpperFill) upperfill = paramData.WeldBevelRegion as WeldBevelRegionUpperFill;
				else if (paramData is WeldBevelRegionParamsFill) fills.Add(paramData.WeldBevelRegion as WeldBevelRegionFill);
				else if (paramData is WeldBevelRegionParamsHotPassVType) hp = paramData.WeldBevelRegion as WeldBevelRegionHotPassVType;
				else if (paramData is WeldBevelRegionParamsHotPassJType) hp = paramData.WeldBevelRegion as WeldBevelRegionHotPassJType;
				else if (paramData is WeldBevelRegionParamsRoot) root = paramData.WeldBevelRegion as WeldBevelRegionRoot;
				else if (paramData is WeldBevelRegionParamsRootFill) rfills.Add(paramData.WeldBevelRegion as WeldBevelRegionRootFill);
				else if (paramData is WeldBevelRegionParamsKFill) kfill = paramData.WeldBevelRegion as WeldBevelRegionKFill;
				else if (paramData is WeldBevelRegionParamsOffsetFill) offsetfill = paramData.WeldBevelRegion as WeldBevelRegionOffsetFill;
				else if (paramData is WeldBevelRegionParamsCap)
				{
					WeldBevelRegionParamsCap cappd = paramData as WeldBevelRegionParamsCap;
					if (cappd.Type == WeldBevelRegionCap.CapTypes.Top) tcap = cappd.WeldBevelRegion as WeldBevelRegionCap;
					else if (cappd.Type == WeldBevelRegionCap.CapTypes.Bottom) bcap = cappd.WeldBevelRegion as WeldBevelRegionCap;
				}
			}
			if (kfill != null) return new esgAdvancedWeldBevel(kfill, tcap, bcap);
			if (offsetfill != null) return new esgAdvancedWeldBevel(offsetfill, tcap, bcap);
			if (upperfill == null) return null;
			return new esgAdvancedWeldBevel(upperfill, hp, root, fills, rfills, tcap, bcap);
		}
		/// <summary>
		/// Rewrites the given weld in place: every slot is reset, then filled by the same
		/// top-to-bottom walk as GetWeld, which here also collects root hot pass panels.
		/// </summary>
		public void UpdateWeld(esgAdvancedWeldBevel weld)
		{
			weld.UpperFill = null;
			weld.Fills = new List<WeldBevelRegionFill>();
			weld.HotPass = null;
			weld.Root = null;
			weld.RootHotPass = null;
			weld.RootFills = new List<WeldBevelRegionRootFill>();
			weld.KFill = null;
			weld.OffsetFill = null;
			weld.TopCap = null;
			weld.BottomCap = null;
			for (var i = Controls.Count - 1; i >= 0; i--)
			{
				WeldBevelRegionParams paramData = Controls[i] as WeldBevelRegionParams;
				if (paramData.WeldBevelRegion.IsRightSide) continue;
				if (paramData is WeldBevelRegionParamsUpperFill) weld.UpperFill = paramData.WeldBevelRegion as WeldBevelRegionUpperFill;
				else if (paramData is WeldBevelRegionParamsFill) weld.Fills.Add(paramData.WeldBevelRegion as WeldBevelRegionFill);
				else if (paramData is WeldBevelRegionParamsHotPassVType) weld.HotPass = paramData.WeldBevelRegion as WeldBevelRegionHotPassVType;
				else if (paramData is WeldBevelRegionParamsHotPassJType) weld.HotPass = paramData.WeldBevelRegion as WeldBevelRegionHotPassJType;
				else if (paramData is WeldBevelRegionParamsRoot) weld.Root = paramData.WeldBevelRegion as WeldBevelRegionRoot;
				else if (paramData is WeldBevelRegionParamsRootHotPassVType) weld.RootHotPass = paramData.WeldBevelRegion as WeldBevelRegionRootHotPassVType;
				else if (paramData is WeldBevelRegionParamsRootHotPassJType) weld.RootHotPass = paramData.WeldBevelRegion as WeldBevelRegionRootHotPassJType;
				else if (paramData is WeldBevelRegionParamsRootFill) weld.RootFills.Add(paramData.WeldBevelRegion as WeldBevelRegionRootFill);
				else if (paramData is WeldBevelRegionParamsKFill) weld.KFill = paramData.WeldBevelRegion as WeldBevelRegionKFill;
				else if (paramData is WeldBevelRegionParamsOffsetFill) weld.OffsetFill = paramData.WeldBevelRegion as WeldBevelRegionOffsetFill;
				else if (paramData is WeldBevelRegionParamsCap)
				{
					WeldBevelRegionParamsCap cappd = paramData as WeldBevelRegionParamsCap;
					if (cappd.Type == WeldBevelRegionCap.CapTypes.Top) weld.TopCap = cappd.WeldBevelRegion as WeldBevelRegionCap;
					else if (cappd.Type == WeldBevelRegionCap.CapTypes.Bottom) weld.BottomCap = cappd.WeldBevelRegion as WeldBevelRegionCap;
				}
			}
		}
		/// <summary>
		/// Write-only; pushes the limit to every region panel and skips any other child.
		/// </summary>
		public float MaxParamHeightValue
		{
			set
			{
				foreach (Control c in Controls)
				{
					if (!(c is WeldBevelRegionParams)) continue;
					WeldBevelRegionParams wbrp = (WeldBevelRegionParams)c;
					wbrp.MaxHeightValue = value;
				}
			}
		}
	}

}

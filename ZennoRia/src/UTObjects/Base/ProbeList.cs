using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using SYTAREX.UI.Popups;
using SYTAREX.UI.Services;
using ZennoRia.PublicAPI;
using ZennoRia.PA;
using ZennoRia.TOFD;
using ZennoRia.UTObjects.Base;
using ZennoRia.UTObjects.Traditional;
using ZennoRia.UTObjects.PhasedArray;
using ZennoRia.UTObjects;

namespace ZennoRia.UTObjects.Base{
    /// <summary>
    /// Provide the window to view and edit probes in the current document
    /// </summary>
    /// <remarks>
    /// This control provides the window to view and edit probes in the current document.  By default it is a list of probes,
    /// but it may also be a full editor view showing full properties of the probe.  A property in the controller determines
    /// how the probes are shown.
    /// </remarks>
    public class ProbeList : ScrollableControl, IProbeList
    {
        /// <summary>
        /// Only Side, Compact and Full are handled; Full is turned into Compact by the DisplayMode
        /// setter, so in practice panels are built only for Side and Compact.
        /// </summary>
        ProbeListDisplayMode _displayMode = ProbeListDisplayMode.Side;
        bool _probeListVisible = true;
        public ProbeList()
        {
            // Double buffering together with all painting in WM_PAINT keeps the custom background
            // and scrollbar strip from flickering while the panels move; ResizeRedraw makes
            // OnPaint run again on each resize so the strip stays at the edge.
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            this.AutoScroll = true;
        }

        public bool ProbeListVisible
        {
            get 
            { 
                return _probeListVisible; 
            }
            set 
            { 
                // Any change, even to the same value, rebuilds every probe panel through Reload.
                _probeListVisible = value;

                Reload();
            }
        }
        /// <summary>
        /// Determines how probes are shown
        /// </summary>
        /// <remarks>
        /// This allows us to show a list of probes, a compact view that shows abreviated
        /// information about each probe in a list, or we can display the fill editable properties of a probe in the list.
        /// </remarks>
        /// <seealso cref="ProbeListDisplayMode"/>
        public ProbeListDisplayMode DisplayMode
        {
            get
            {
                return _displayMode;
            }
            set
            {
                _displayMode = value;
                // Full is never kept: setting it gives Compact, so ShowProbeInList meets Full only
                // if the field is set some other way.
                if (_displayMode == ProbeListDisplayMode.Full) // Full mode is deprecated
                    _displayMode = ProbeListDisplayMode.Compact;
                Reload();
            }
        }

        /// <summary>
        /// Reload the entire window which will force recalculation of dimensions and redraw.
        /// </summary>
        private void Reload()
        {
            try
            {
                this.SuspendLayout();
                // Controls are cleared before the docking changes so old panels are not laid out
                // again against the new size.
                this.Controls.Clear();
                if (_probeListVisible)
                {
                    if (_displayMode == ProbeListDisplayMode.Side)
                    {
                        this.Dock = DockStyle.Left;
                        // 374 leaves room for a 353-wide side panel at Left 2 plus the 16-pixel
                        // scrollbar strip drawn in OnPaint.
                        this.Width = 374;
                        VerticalScroll.Enabled = true;
                        HorizontalScroll.Visible = false;
                    }
                    else
                    {
                        this.Dock = DockStyle.Top;
                        VerticalScroll.Enabled = false;
                        HorizontalScroll.Visible = true;
                        // 66 is enough for one row of readout panels placed at Top 1, plus the
                        // 16-pixel scrollbar strip along the bottom.
                        this.Height = 66;
                    }
                }
                else
                {
                    this.Dock = DockStyle.Top;
                    VerticalScroll.Enabled = false;
                    HorizontalScroll.Visible = false;
                    // A hidden list stays docked at the top with a height of zero, so it takes no
                    // space; ReloadList still runs and builds the panels.
                    this.Height = 0;
                }
                ReloadList();
                // Rendering is requested after the list is rebuilt so the view shows the new panel
                // layout.
                Controller.RequestRender();
            }
            finally { this.ResumeLayout(); }
        }
        ///<summary>Returns the first probe in the list</summary>
        public ProbeBase FirstProbe { 
            get 
            {
                // Both FirstProbe and LastProbe return null for an empty document instead of
                // throwing.
                if (Controller.Document.Probes.Count == 0)
                    return null;
                else
                    return Controller.Document.Probes[0];
            } 
        }
        ///<summary>Returns the last probe in the list</summary>
        public ProbeBase LastProbe { 
            get 
            {
                if (Controller.Document.Probes.Count == 0)
                    return null;
                else
                    return Controller.Document.Probes[Controller.Document.Probes.Count-1];
            } 
        }
        /// <summary>
        /// Do the painting of the list, panel backround and/or scrollbars
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (_displayMode == ProbeListDisplayMode.Side)
            {
                e.Graphics.FillRectangle(Brushes.Gainsboro, ClientRectangle);
                // This 16-pixel strip sits at the right edge, under the vertical scrollbar area;
                // the top mode draws the same strip along the bottom.
                Rectangle r = new Rectangle(Width - 16, 0, 16, Height);
                e.Graphics.FillRectangle(SystemBrushes.ScrollBar, r);
                e.Graphics.DrawLine(Pens.Gray, Width - 1, 0, Width - 1, Height);
            }
            else
            {
                e.Graphics.FillRectangle(Brushes.Gainsboro, ClientRectangle);
                e.Graphics.DrawLine(Pens.Gray, 0, Height - 1, Width, Height - 1);
                Rectangle r = new Rectangle(0, Height - 16, Width, 16);
                e.Graphics.FillRectangle(SystemBrushes.ScrollBar, r);
            }
        }
        /// <summary>
        /// Add all current probes in the list 
        /// </summary>
        /// <remarks>
        /// This takes the list of probes and displays them one after the other, either in a side by side form in 
        /// the left side window for PA probes, or arranging probes in rows, one row per probe.
        /// In all cases this method will update and create panels for each probe.
        /// </remarks>
        public void ReloadList()
        {
            // Clear runs before SuspendLayout, so removing the controls can cause one layout pass
            // of its own.
            this.Controls.Clear();
            this.SuspendLayout();
            // With no document the list is left empty, but the layout is still reset.
            if (Controller.Document != null)
            {
                foreach (ProbeBase probe in Controller.Document.Probes)
                {
                    ShowProbeInList(probe);
                }
            }

            LayoutProbeBoxes();
            this.ResumeLayout(true);
        }

        public void Refresh()
        {
            // Every child is cast to ProbePanel; any other kind of control added here would throw
            // an InvalidCastException.
            foreach (ProbePanel probePanel in Controls)
            {
                probePanel.Invalidate();
            }
        }

        /// <summary>
        /// Add a new probe to the document and display it.
        /// </summary>
        /// <param name="probeType">The ProbeTypes value that specifies which type of probe to create</param>
        /// <returns>Returns the new probe</returns>
        public ProbeBase AddProbe(ProbeTypes probeType)
        {
            ProbeBase probe = null;
            if (probeType == ProbeTypes.PA)
            {
                probe = new PAProbe(WedgeTypes.Standard);
            }
            else if (probeType == ProbeTypes.DUALPA)
            {
                probe = new PAProbe(WedgeTypes.DLA);
                (probe as PAProbe).LoadDefaultDMADLAProbeValues();
                probe.SidePosition = 25; // Set default for B/W dual probes
            }
            else if (probeType == ProbeTypes.UT)
            {
                probe = new UTProbe();
            }
            else if (probeType == ProbeTypes.TOFD)
            {
                probe = new TOFDProbe();
            }
            // A ProbeTypes value not handled above leaves probe null; that null is added to the
            // document, and ShowProbeInList then fails on it.
            Controller.Document.Probes.Add(probe);
            ShowProbeInList(probe);
            LayoutProbeBoxes();
            // The undo snapshot is taken only after the probe is in the document and on screen, so
            // it records the state after the add.
            Controller.UndoSnapshot("Add Probe", null);
            return probe;
        }
        /// <summary>
        /// Show the probe in the view, adding a viewer panel and adding to the event handling
        /// </summary>
        private void ShowProbeInList(ProbeBase probe)
        {
            ProbePanel p = null;
            if (_displayMode == ProbeListDisplayMode.Compact)
            {
                if (probe is PAProbe)
                    p = new PhasedArray.PAProbeReadoutPanel();
                else if (probe is TOFDProbe)
                    p = new TOFD.TOFDProbeReadoutPanel();
                else if (probe is UTProbe)
                    p = new UTProbeReadoutPanel();
                // A probe type not matched above leaves p null, and this line throws a
                // NullReferenceException.
                p.Top = 1;
            }
            else if (_displayMode == ProbeListDisplayMode.Full)
            {
                if (probe is PAProbe)
                    p = new PhasedArray.PAProbeEditPanel();
                else if (probe is TOFDProbe)
                    p = new TOFD.TOFDProbeEditPanel();
                else if (probe is UTProbe)
                    p = new UTProbeEditPanel();
                p.Top = 1;
            }
            else if (_displayMode == ProbeListDisplayMode.Side)
            {
                if (probe is PAProbe) {
                    p = new PhasedArray.PAProbeEditSidePanel();
                    // Side panels get a fixed width of 353 and the same value as their minimum
                    // size; TOFD panels are taller, at 190.
                    p.Size = p.MinimumSize = new Size(353, 150);
                }
                else if (probe is TOFDProbe) {
                    p = new TOFD.TOFDProbeEditPanel();
                    p.Size = p.MinimumSize = new Size(353, 190);
                }
                else if (probe is UTProbe) {
                    p = new UTProbeEditPanel();
                    p.Size = p.MinimumSize = new Size(353, 150);
                }
                p.Left = 2;
            }
            // The probe must be set before UpdateReadouts and DoLayout, because both work from the
            // probe's data.
            p.Probe = probe;
            p.UpdateReadouts();
            p.DoLayout();
            Controls.Add(p);
        }
        /// <summary>
        /// Step through the list of probes and lay them out vertically, or side by side, and add handling for events
        /// </summary>
        public void LayoutProbeBoxes()
        {
            SuspendLayout();
            ProbePanel prev = null;
            if (_displayMode == ProbeListDisplayMode.Side)
            {
                // Panel order follows the Controls order, which ReloadList builds in the same
                // order as Document.Probes; this is why reordering rebuilds the whole list.
                foreach (ProbePanel c in Controls)
                {
                    c.DoLayout();
                    if (prev == null)
                        c.Top = 1;
                    else
                        c.Top = prev.Bottom +3;
                    prev = c;
                }
            }
            else
            {
                foreach (ProbePanel c in Controls)
                {
                    c.DoLayout();
                    if (prev == null)
                        c.Left = 2;
                    else
                        c.Left = prev.Right + 3;
                    prev = c;
                }
            }

            ResumeLayout();
        }
        public void CloseProbePropertyPopovers()
        {
            foreach (ProbePanel c in Controls)
            {
                c.ClosePopover();
            }
        }
        /// <summary>
        /// Delete the given probe, if the DefaultSettings.Options.PromptDeleteProbe is set, it asks to verify the deletion
        /// </summary>
        /// <param name="probe"></param>
        /// <remarks>
        /// This method removes the probe from the document and removes the panel responsible for display it.  
        /// Normally this method was called by the delete button in the title bar of the ProbePanel, but a context menu can also lead here.
        /// </remarks>
        public void DeleteProbe(ProbeBase probe)
        {
            // Popovers are closed before the confirmation prompt so that none is left pointing at
            // a probe that is about to be removed.
            Controller.CloseProbePropertyPopovers();
            if (Controller.Options.PromptDeleteProbe)
            {
                if (VerboseMessageBox.Show(StaticLocalization.GetLocalizedString("$1236 Are you sure you want to delete this probe?"), StaticLocalization.GetLocalizedString("$1237 Delete Probe"), MessageBoxIcon.Question, StaticLocalization.GetLocalizedString("$1240 Delete"), StaticLocalization.GetLocalizedString("$1241 Don't Delete")) != DialogResult.OK)
                    return;
            }

            // The probe is removed from the document before ReloadList, so no panel is built for
            // it. It is disposed only after its panel has been dropped.
            Controller.Document.Probes.Remove(probe);
            ReloadList();
            probe.Dispose();
            probe = null;
            Controller.RequestRender();
            Controller.UndoSnapshot("Delete Probe", null);
        }
        public void CloneProbe(ProbeBase probe)
        {
            ProbeBase newProbe = probe.Clone();
            if (newProbe is PAProbe) {
                PAProbe p = newProbe as PAProbe;
                PAProbe p2 = probe as PAProbe;
                // Clone does not copy the high-temperature wedge object here, so it is cloned
                // separately and tied to the new probe. Only the source is checked, so a null
                // p.Wedge would throw.
                if (p2.Wedge?.HighTempWedgeObject != null)
                    p.Wedge.HighTempWedgeObject = p2.Wedge.HighTempWedgeObject.CloneForNewProbe(p);
            }
            // Unlike AddProbe, cloning takes no undo snapshot.
            Controller.Document.Probes.Add(newProbe);
            ShowProbeInList(newProbe);
            LayoutProbeBoxes();
            RequestRender();
        }

        private void RequestRender()
        {
            Controller.RequestRender();
        }
        public void Clear()
        {
            foreach (ProbePanel c in Controls)
            {
                // Probe references are cleared from the panels before the probes are deleted, so
                // no panel keeps pointing at a deleted probe.
                c.Probe = null;
            }
            Controls.Clear();
            foreach (ProbeBase probe in Controller.Document.Probes)
            {
                probe.Delete();
            }
            Controller.Document.Probes.Clear();
        }

        public void BroadcastUpdateAll(ProbeBase probe = null)
        {
            foreach (ProbePanel c in Controls)
            {
                // A null probe means every panel is updated; otherwise only the panel showing that
                // probe is updated.
                if (probe != null && probe != c.Probe)
                    continue;
                // The order is bounds, then readouts, then calculated values, so the readouts use
                // the new bounds.
                c.UpdatePropertyBounds();
                c.UpdateReadouts();
                c.UpdateCalculatedProperties();
            }
        }

        /// <summary>
        /// Update the property bounds for all probes.  Do after the "Probe Edit" dialog is closed, after TCG values are modified.
        /// </summary>
        public void BroadcastUpdatePropertyBounds(ProbeBase probe = null)
        {
            foreach (ProbePanel c in Controls)
            {
                if (probe != null && probe != c.Probe)
                    continue; // make sure we update just specified probe (passed in)
                c.UpdatePropertyBounds();
            }
        }
        /// <summary>
        /// Update calculated property displays in the probe list.  (Probe layout & index offset)
        /// </summary>
        public void BroadcastUpdateCalculatedProperties(ProbeBase probe = null)
        {
            foreach (ProbePanel c in Controls)
            {
                if (probe != null && probe != c.Probe)
                    continue; // make sure we update just specified probe (passed in)
                c.UpdateCalculatedProperties();
            }
        }
        /// <summary>
        /// Update all property displays in the probe list.  (New minimum beam distance, anything within the UI itself)
        /// </summary>
        public void BroadcastUpdateReadouts(ProbeBase probe = null)
        {
            foreach (ProbePanel c in Controls)
            {
                if (probe != null && probe != c.Probe)
                    continue; // make sure we update just specified probe (passed in)
                c.UpdateReadouts();
            }
        }
        /// <summary>
        /// Update all property displays in the probe list and in the teh probes themselves.
        /// </summary>
        public void BroadcastUpdateReadoutUnits(ProbeBase probe = null)
        {
            foreach (ProbePanel c in Controls)
            {
                if (probe != null && probe != c.Probe)
                    continue; // make sure we update just specified probe (passed in)
                c.UpdateReadoutUnits();
            }
            // The probes hold their own unit readouts, which are updated after the panels are.
            foreach (ProbeBase p in Controller.Document.Probes)
            {
                if (probe != null && probe != p)
                    continue; // make sure we update just specified probe (passed in)
                p.UpdateReadoutUnits();
            }
        }
        /// <summary>
        /// Update the display of beams in the probe list.(On 3D display red beams vs gray beams, for example.)
        /// </summary>
        /// <remarks>
        /// This method is called after specific changes to the beam, where other beams may be shown after the current is modified.
        /// For example, the active transmit beams are changed - when the active ones are shown in red, when inactive they are shown in gray.
        /// </remarks>
        public void BroadcastUpdateCalculatedBeams(ProbeBase probe = null)
        {
            foreach (ProbePanel c in Controls)
            {
                if (probe != null && probe != c.Probe)
                    continue; // make sure we update just specified probe (passed in)
                c.UpdateCalculatedBeams();
            }
        }

        /// <summary>
        /// Move this probe to the left, swapping places with its "left" neighbor.
        /// </summary>
        public void MoveProbeLeft(ProbeBase probe)
        {
            int i = Controller.Document.Probes.IndexOf(probe);
            // Index 0, or -1 when the probe is not in the list, is never moved. Removing and then
            // inserting at i-1 swaps the probe with its left neighbour.
            if (Controller.Document.Probes.Count > 1 && i > 0)
            {
                Controller.Document.Probes.Remove(probe);
                Controller.Document.Probes.Insert(i - 1, probe);
                ReloadList();
                Controller.RequestRender();
            }
        }
        /// <summary>
        /// Move this probe to the right, swapping places with its "right" neighbor.
        /// </summary>
        public void MoveProbeRight(ProbeBase probe)
        {
            int i = Controller.Document.Probes.IndexOf(probe);
            // An unknown probe gives i = -1 and still passes this check; its Remove then does
            // nothing and Insert puts it at index 0.
            if (Controller.Document.Probes.Count > 1 && i < Controller.Document.Probes.Count - 1)
            {
                Controller.Document.Probes.Remove(probe);
                Controller.Document.Probes.Insert(i + 1, probe);
                ReloadList();
                Controller.RequestRender();
            }
        }
    }
}

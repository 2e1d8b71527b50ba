/*
 * Hosts the edit panel for a phased-array probe, with a horizontal strip of the probe's beamsets
 * and beam-visibility commands added to the probe tool menu. When a probe is set, OnAfterProbeSet
 * binds the strip to it. Adding a beamset runs from ShowAddBeamset's gallery through
 * OnBeamsetClicked into AddBeamset. AddBeamset labels and appends the new beamset, then calls
 * DoLayout so the panel widens to fit the strip before the probe list is relaid and the scene
 * re-rendered.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZennoRia.PA;
using ZennoRia.UTObjects.PhasedArray.Beamsets;
using MiraRa;
using SYTAREX.Services;
using SYTAREX.UI;
using SYTAREX.UI.Plastic;
using SYTAREX.UI.Plastic.Gallery;
using ZennoRia.UTObjects.Base;

namespace ZennoRia.UTObjects.PhasedArray
{
    public class PAProbeEditPanel : ProbeEditPanel
    {
        #region Variables
        /// <summary>
        /// Per-type tallies used only inside AddBeamset; each call resets them to zero and
        /// recounts, so they carry nothing between calls.
        /// </summary>
        private int PABeamsetLinearNum, PABeamsetSectorialNum, PABeamsetSingleNum, PABeamsetZonalNum, PABeamsetReferenceNum, PABeamsetSpreadNum, PABeamsetFMCNum;

      #endregion

        #region Properties
        #endregion
        
        public PAProbeEditPanel() : base()
        {
            InitializeComponent();

            //Setup the context menu for the tool button
            if (Controller.MODULE_HighTemp)
            {
                AddToolDropDownItem(new ToolStripMenuItem("HighTemp", ZennoRia.Properties.Resources.HighTemp, new EventHandler(mnuShowHighTemp)));
            }
            // The beam items go right after the separator keyed toolStripSeparatorMoveProbes,
            // followed by a new separator; if no item has that key, IndexOfKey returns -1 and the
            // three items land at the top of the menu.
            int topIndex = cmdProbeTools.DropDownItems.IndexOfKey("toolStripSeparatorMoveProbes");
            cmdProbeTools.DropDownItems.Insert(topIndex + 1, new ToolStripMenuItem("Show All Beams", ZennoRia.Properties.Resources.VisibilityVisible, new EventHandler(mnuShowAllBeams)));
            cmdProbeTools.DropDownItems.Insert(topIndex + 2, new ToolStripMenuItem("Hide All Beams", ZennoRia.Properties.Resources.VisibilityHidden, new EventHandler(mnuHideAllBeams)));
            cmdProbeTools.DropDownItems.Insert(topIndex + 3, new ToolStripSeparator());

            //Translation
            SYTAREX.UI.Services.StaticLocalization.LocalizeControls(this, toolTips);
        }
        private void mnuShowHighTemp(Object Sender, EventArgs EventArgs)
        {
            Controller.AttachHighTempWedge(Probe);
        }

        /// <summary>
        /// Hides the base Probe with a typed view of the same _probe field; the cast throws if the
        /// panel holds another kind of probe and yields null while none is set.
        /// </summary>
        public new PAProbe Probe
        {
            get { return (PAProbe)_probe; }
        }

        protected override void OnAfterProbeSet()
        {
            base.OnAfterProbeSet();
        
            // Re-pointed on every probe change so the strip always lists the beamsets of the probe
            // being shown.
            lstBeamsets.Probe = Probe;
        }
        public override void UpdateReadouts()
        {
            base.UpdateReadouts();
            
            //Dual mode probe
            if (Probe.DualModeWedge)
            {
                Glyph = ZennoRia.Properties.Resources.ProbeTypeDA;
                BackColor = Color.LightBlue;
            }
            else
            {
                // Only the glyph changes here; a light blue background left by an earlier
                // dual-mode pass is not restored in this method.
                Glyph = ZennoRia.Properties.Resources.ProbeTypePA;
            }

            lstBeamsets.Invalidate();
        }

        /// <summary>
        /// Horizontal strip whose DisplayWidth drives this panel's width in DoLayout.
        /// </summary>
        private ZennoRia.UTObjects.PhasedArray.Beamsets.BeamsetList lstBeamsets;

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lstBeamsets = new ZennoRia.UTObjects.PhasedArray.Beamsets.BeamsetList();
            this.SuspendLayout();
            // 
            // valAngleOffset
            // 
            this.valAngleOffset.BackColor = System.Drawing.Color.Transparent;
            this.valAngleOffset.Size = new System.Drawing.Size(290, 15);
            this.valAngleOffset.TabIndex = 3;
            // 
            // valFrontPosition
            // 
            this.valFrontPosition.BackColor = System.Drawing.Color.Transparent;
            this.valFrontPosition.Size = new System.Drawing.Size(290, 15);
            this.valFrontPosition.TabIndex = 0;
            // 
            // valTopPosition
            // 
            this.valTopPosition.BackColor = System.Drawing.Color.Transparent;
            this.valTopPosition.Size = new System.Drawing.Size(290, 15);
            this.valTopPosition.TabIndex = 2;
            // 
            // valFrontY
            // 
            this.valFrontY.BackColor = System.Drawing.Color.Transparent;
            this.valFrontY.Size = new System.Drawing.Size(290, 15);
            this.valFrontY.TabIndex = 1;
            // 
            // infoTip
            // 
            this.infoTip.Location = new System.Drawing.Point(278, 3);
            // 
            // valTransverseAngle
            // 
            this.valTransverseAngle.Image = Properties.Resources.ProbeAngleTransverse0;
            this.valTransverseAngle.Size = new System.Drawing.Size(290, 15);
            // 
            // lstBeamsets
            // 
            this.lstBeamsets.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lstBeamsets.DisplayMode = ZennoRia.UTObjects.PhasedArray.Beamsets.BeamsetList.BeamsetListDisplayModes.Horizontal;
            this.lstBeamsets.Location = new System.Drawing.Point(5, 167);
            this.lstBeamsets.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.lstBeamsets.MaximumSize = new System.Drawing.Size(2000, 22);
            this.lstBeamsets.Name = "lstBeamsets";
            this.lstBeamsets.Probe = null;
            this.lstBeamsets.Size = new System.Drawing.Size(290, 21);
            this.lstBeamsets.TabIndex = 4;
            this.lstBeamsets.Text = "beamsetListHorizontal1";
            this.toolTips.SetToolTipImage(this.lstBeamsets, null);
            // 
            // PAProbeEditPanel
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(211)))), ((int)(((byte)(247)))));
            this.Controls.Add(this.lstBeamsets);
            this.MaximumSize = new System.Drawing.Size(5000, 194);
            this.MinimumSize = new System.Drawing.Size(274, 150);
            this.Name = "PAProbeEditPanel";
            this.Size = new System.Drawing.Size(297, 194);
            this.toolTips.SetToolTipImage(this, null);
            this.Controls.SetChildIndex(this.cmdTransverseAngleType, 0);
            this.Controls.SetChildIndex(this.valTransverseAngle, 0);
            this.Controls.SetChildIndex(this.infoTip, 0);
            this.Controls.SetChildIndex(this.lstBeamsets, 0);
            this.Controls.SetChildIndex(this.valAngleOffset, 0);
            this.Controls.SetChildIndex(this.valTopPosition, 0);
            this.Controls.SetChildIndex(this.valFrontY, 0);
            this.Controls.SetChildIndex(this.valFrontPosition, 0);
            this.ResumeLayout(false);
            
        }
        #endregion
        /// <summary>
        /// The strip is laid out first so DisplayWidth is current; the panel then takes that width
        /// plus 9, never below MinimumSize.Width. With a 274 minimum, a strip of 300 gives 309,
        /// while 200 gives 209 and so falls back to 274.
        /// </summary>
        public override void DoLayout()
        {
            lstBeamsets.DoLayout();
            int newwidth = lstBeamsets.DisplayWidth + 9;
            if (newwidth > MinimumSize.Width) this.Width = newwidth;
            else this.Width = MinimumSize.Width;
        }

        /// <summary>
        /// Returns without change when the 3D rules refuse the type, or when a zonal beamset is
        /// asked for without a valid zonal module.
        /// </summary>
        public void AddBeamset(BeamsetTypes BeamsetType)
        {
            //Enforce the 3D limit rules for the add case
            if (!ZennoRia.UTObjects.PhasedArray.Beamsets.PABeamset3DAllowed.AllowAddBeamset(Probe, BeamsetType, true)) return;
            PABeamset addBeamset = null;
           
              //Reset the names to zero
            PABeamsetLinearNum = 0;
            PABeamsetSectorialNum = 0;
            PABeamsetSingleNum = 0;
            PABeamsetZonalNum = 0;
            PABeamsetReferenceNum = 0;
            PABeamsetSpreadNum = 0;
            PABeamsetFMCNum = 0;

            // Beamsets matching none of these types are not counted. With two linear beamsets
            // present, the tally ends at 2 and the pre-increment below labels the new one Linear
            // Beamset 3.
            foreach (PABeamset beamset in Probe.Beamsets)
            {
                if (beamset is PABeamsetLinear)
                    PABeamsetLinearNum++;
                else if (beamset is PABeamsetSectorial)
                    PABeamsetSectorialNum++;
                else if (beamset is PABeamsetSingle)
                    PABeamsetSingleNum++;
                else if (beamset is PABeamsetZonal)
                    PABeamsetZonalNum++;
                else if (beamset is PABeamsetSpread)
                    PABeamsetSpreadNum++;
                else if (beamset is PABeamsetFMC)
                    PABeamsetFMCNum++;
                else if (beamset is PABeamsetReference)
                    PABeamsetReferenceNum++;
            }
            switch (BeamsetType)
            {
                case BeamsetTypes.Linear:
                    addBeamset = new PABeamsetLinear(Controller.Document.SubjectPiece, Probe);
                    addBeamset.Label = string.Format("Linear Beamset {0}", ++PABeamsetLinearNum);
                    break;
                case BeamsetTypes.Sectorial:
                    addBeamset = new PABeamsetSectorial(Controller.Document.SubjectPiece, Probe);
                    addBeamset.Label = string.Format("Sectorial Beamset {0}", ++PABeamsetSectorialNum);
                    break;
                case BeamsetTypes.Single:
                    addBeamset = new PABeamsetSingle(Controller.Document.SubjectPiece, Probe);
                    addBeamset.Label = string.Format("Single Beamset {0}", ++PABeamsetSingleNum);
                    break;
                case BeamsetTypes.Spread:
                    addBeamset = new PABeamsetSpread(Controller.Document.SubjectPiece, Probe);
                    addBeamset.Label = string.Format("Spread Beamset {0}", ++PABeamsetSpreadNum);
                    break;
                case BeamsetTypes.FMC:
                    addBeamset = new PABeamsetFMC(Controller.Document.SubjectPiece, Probe);
                    addBeamset.Label = string.Format("FMC Beamset {0}", ++PABeamsetFMCNum);
                    break; 
                case BeamsetTypes.Reference:
                    addBeamset = new PABeamsetReference(Controller.Document.SubjectPiece, Probe);
                    addBeamset.Label = string.Format("Reference Beamset {0}", ++PABeamsetReferenceNum);
                    break; 
                case BeamsetTypes.Zonal:
                    // Checked before construction, so a refused zonal request leaves the probe
                    // untouched.
                    if (!Controller.ModuleZONALValid()) return;
                    addBeamset = new PABeamsetZonal(Controller.Document.SubjectPiece, Probe);
                    addBeamset.Label = string.Format("Zonal Beamset {0}", ++PABeamsetZonalNum);
                    break;             
                default:
                    // Any other type falls back to a linear beamset, which gets no label here.
                    addBeamset = new PABeamsetLinear(Controller.Document.SubjectPiece, Probe);
                    break;
            }

            Probe.Beamsets.Add(addBeamset);
            // Relayout follows the add so the panel widens for the new entry before the probe list
            // repositions the boxes.
            DoLayout();
            lstBeamsets.Invalidate();

            if (Controller.Options.AutoOpenNewBeamsetParameterForms)
                addBeamset.ShowProperties(PointToScreen(new Point(0, Height)));
            Controller.View.ProbeList.LayoutProbeBoxes();
            ClosePopover();

            Controller.RequestRender();
            Probe.UpdateCalculatedProperties();

            // The undo snapshot is taken here only when the parameter form was not opened
            // automatically.
            if (!Controller.Options.AutoOpenNewBeamsetParameterForms)
                Controller.UndoSnapshot(string.Format("Edits to Beamset \"{0}\" Parameters", addBeamset.Label), null);
        }

        private GalleryDropDown _popupAddBeamset;
        public void ShowAddBeamset()
        {
            // Built on first use and reused by later calls.
            if (_popupAddBeamset == null)
            {
                _popupAddBeamset = GalleryConstructor.BeamsetGallery(Probe, OnBeamsetClicked);
            }

            SuspendBoundsCheck();
            _popupAddBeamset.Show(PointToScreen(lstBeamsets.Location));
        }
        void OnBeamsetClicked(object sender, string key)
        {
            BeamsetTypes beamsetType;
            // Keys must parse as a BeamsetTypes name or number; any other key is ignored.
            if (Enum.TryParse(key, out beamsetType))
            {
                AddBeamset(beamsetType);
            }
        }

        private void mnuShowAllBeams(object sender, EventArgs e)
        {
            // Each beamset is updated in turn, and a single render is requested after the loop.
            foreach (PABeamset beamset in Probe.Beamsets)
            {
                beamset.DisplayOnDrawing = true;
                beamset.UpdateProperties();
            }
            Controller.RequestRender();
        }

        private void mnuHideAllBeams(object sender, EventArgs e)
        {
            foreach (PABeamset beamset in Probe.Beamsets)
            {
                beamset.DisplayOnDrawing = false;
                beamset.UpdateProperties();
            }
            Controller.RequestRender();
        }
    }
}

/*
 * Side-panel form of the phased-array probe editor, offering the same beamset commands and add
 * flow as the horizontal panel. Here the beamset list is stacked vertically, and the panel grows
 * in height rather than width. When a probe is set, OnAfterProbeSet binds the list to it;
 * ShowAddBeamset opens a gallery whose clicks reach AddBeamset through OnBeamsetClicked.
 * AddBeamset appends a numbered beamset and calls DoLayout, which pins the panel's height to the
 * list's content before the probe list is relaid and the scene re-rendered. The show and hide
 * commands toggle drawing visibility on all of the probe's beamsets.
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
    public class PAProbeEditSidePanel : ProbeEditPanel
    {
        #region Variables
        /// <summary>
        /// Scratch tallies for AddBeamset, reset and recounted on every call.
        /// </summary>
        private int PABeamsetLinearNum, PABeamsetSectorialNum, PABeamsetSingleNum, PABeamsetZonalNum, PABeamsetReferenceNum, PABeamsetSpreadNum , PABeamsetFMCNum ;
        #endregion

        #region Properties
        #endregion
        
        public PAProbeEditSidePanel() : base()
        {
            InitializeComponent();
            
            // Set at construction; UpdateReadouts may swap it for the dual-mode glyph once a probe
            // is present.
            Glyph = ZennoRia.Properties.Resources.ProbeTypePA;
            
            //Setup the context menu for the tool button
            if (Controller.MODULE_HighTemp)
                AddToolDropDownItem(new ToolStripMenuItem("HighTemp", Properties.Resources.HighTemp, new EventHandler(mnuShowHighTemp)));
            // If no item has this key, IndexOfKey returns -1, so the two beam items and their
            // separator go to the top of the menu.
            int topIndex = cmdProbeTools.DropDownItems.IndexOfKey("toolStripSeparatorMoveProbes");
            cmdProbeTools.DropDownItems.Insert(topIndex + 1, new ToolStripMenuItem("Show All Beams", Properties.Resources.VisibilityVisible, new EventHandler(mnuShowAllBeams)));
            cmdProbeTools.DropDownItems.Insert(topIndex + 2, new ToolStripMenuItem("Hide All Beams", Properties.Resources.VisibilityHidden, new EventHandler(mnuHideAllBeams)));
            cmdProbeTools.DropDownItems.Insert(topIndex + 3, new ToolStripSeparator());

            //Translation
            SYTAREX.UI.Services.StaticLocalization.LocalizeControls(this, toolTips);
        }

        private void mnuShowHighTemp(Object Sender, EventArgs EventArgs)
        {
            Controller.AttachHighTempWedge(Probe);
        }

        public new PAProbe Probe
        {
            // Typed view of the base _probe field; the cast throws for a probe of another kind and
            // gives null while none is set.
            get { return (PAProbe)_probe; }
        }

        protected override void OnAfterProbeSet()
        {
            base.OnAfterProbeSet();
            // Rebinds the list each time a probe is set so it always shows that probe's beamsets.
            lstBeamsets.Probe = Probe;
        }
        public override void UpdateReadouts()
        {
            base.UpdateReadouts();

            //Dual mode probe
            if (Probe.DualModeWedge)
            {
                Glyph = Properties.Resources.ProbeTypeDA;
                BackColor = Color.LightBlue;
            }
            else
            {
                // The background is not reset here, so a light blue set by an earlier dual-mode
                // pass stays.
                Glyph = Properties.Resources.ProbeTypePA;
            }

            lstBeamsets.Invalidate();
        }
      
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Vertical list whose DisplayHeight sets this panel's height in DoLayout.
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
            this.valAngleOffset.Size = new System.Drawing.Size(346, 15);
            this.valAngleOffset.TabIndex = 3;
            // 
            // valFrontPosition
            // 
            this.valFrontPosition.BackColor = System.Drawing.Color.Transparent;
            this.valFrontPosition.Size = new System.Drawing.Size(346, 15);
            this.valFrontPosition.TabIndex = 0;
            // 
            // valTopPosition
            // 
            this.valTopPosition.BackColor = System.Drawing.Color.Transparent;
            this.valTopPosition.Size = new System.Drawing.Size(346, 15);
            this.valTopPosition.TabIndex = 2;
            // 
            // valFrontY
            // 
            this.valFrontY.BackColor = System.Drawing.Color.Transparent;
            this.valFrontY.Size = new System.Drawing.Size(346, 15);
            this.valFrontY.TabIndex = 1;
            this.valFrontY.Text = "       ";
            // 
            // infoTip
            // 
            this.infoTip.Location = new System.Drawing.Point(334, 3);
            // 
            // valTransverseAngle
            // 
            this.valTransverseAngle.Image = Properties.Resources.ProbeAngleTransverse0;
            this.valTransverseAngle.Size = new System.Drawing.Size(346, 15);
            this.toolTips.SetToolTip(this.valTransverseAngle, "$2237 Probe Rotation");
            // 
            // lstBeamsets
            // 
            this.lstBeamsets.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lstBeamsets.DisplayMode = ZennoRia.UTObjects.PhasedArray.Beamsets.BeamsetList.BeamsetListDisplayModes.Vertical;
            this.lstBeamsets.Location = new System.Drawing.Point(4, 149);
            this.lstBeamsets.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.lstBeamsets.Name = "lstBeamsets";
            this.lstBeamsets.Probe = null;
            this.lstBeamsets.Size = new System.Drawing.Size(346, 21);
            this.lstBeamsets.TabIndex = 4;
            this.lstBeamsets.Text = "beamsetListHorizontal1";
            this.toolTips.SetToolTipImage(this.lstBeamsets, null);
            // 
            // PAProbeEditSidePanel
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(211)))), ((int)(((byte)(247)))));
            this.Controls.Add(this.lstBeamsets);
            this.MaximumSize = new System.Drawing.Size(5000, 194);
            this.MinimumSize = new System.Drawing.Size(274, 150);
            this.Name = "PAProbeEditSidePanel";
            this.Size = new System.Drawing.Size(353, 194);
            this.toolTips.SetToolTipImage(this, null);
            this.Controls.SetChildIndex(this.valTransverseAngle, 0);
            this.Controls.SetChildIndex(this.infoTip, 0);
            this.Controls.SetChildIndex(this.lstBeamsets, 0);
            this.Controls.SetChildIndex(this.valAngleOffset, 0);
            this.Controls.SetChildIndex(this.valTopPosition, 0);
            this.Controls.SetChildIndex(this.valFrontY, 0);
            this.Controls.SetChildIndex(this.valFrontPosition, 0);
            this.Controls.SetChildIndex(this.cmdTransverseAngleType, 0);
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// Sizes the list to its content, then fixes the panel height at the list's bottom edge
        /// plus 4. With the list at top 149 and a content height of 60, the new height is 213.
        /// </summary>
        public override void DoLayout()
        {
            lstBeamsets.DoLayout();
            
            lstBeamsets.Height = lstBeamsets.DisplayHeight;
            int newheight = lstBeamsets.DisplayHeight + lstBeamsets.Top + 4;
            // The bounds must change before Size, because WinForms clamps Size to them: the 213
            // above would otherwise be cut to the designer maximum of 194. Min and max are made
            // equal, so the height stays put until the next layout.
            MaximumSize = MinimumSize = new Size(MinimumSize.Width, newheight);
            Size size = this.Size;
            Size = new Size(size.Width, newheight);
        }

        /// <summary>
        /// Leaves the probe unchanged when the 3D rules refuse the type or when a zonal beamset
        /// lacks a valid zonal module.
        /// </summary>
        public void AddBeamset(BeamsetTypes BeamsetType)
        {
            //Enforce the 3D limit rules for the add case
            if (!ZennoRia.UTObjects.PhasedArray.Beamsets.PABeamset3DAllowed.AllowAddBeamset(Probe, BeamsetType, true)) return;


            //Reset the names to zero
            PABeamsetLinearNum = 0;
            PABeamsetSectorialNum = 0;
            PABeamsetSingleNum = 0;
            PABeamsetZonalNum = 0;
            PABeamsetReferenceNum = 0;
            PABeamsetSpreadNum = 0;
            PABeamsetFMCNum = 0;

            // Counts existing beamsets per type, skipping any of another type. With one sectorial
            // beamset present, the new one becomes Sectorial Beamset 2.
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
            
            PABeamset addBeamset = null;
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
                case BeamsetTypes.Reference:
                    addBeamset = new PABeamsetReference(Controller.Document.SubjectPiece, Probe);
                    addBeamset.Label = string.Format("Reference Beamset {0}", ++PABeamsetReferenceNum);
                    break;  
                case BeamsetTypes.FMC:
                    addBeamset = new PABeamsetFMC(Controller.Document.SubjectPiece, Probe);
                    addBeamset.Label = string.Format("FMC Beamset {0}", ++PABeamsetFMCNum);
                    break;  
                case BeamsetTypes.Zonal:
                    // Tested before construction, so a refused request adds nothing.
                    if (!Controller.ModuleZONALValid()) return;
                    addBeamset = new PABeamsetZonal(Controller.Document.SubjectPiece, Probe);
                    addBeamset.Label = string.Format("Zonal Beamset {0}", ++PABeamsetZonalNum);
                    break;
              
                    
                default:
                    // Unlisted types fall back to a linear beamset, left unlabeled here.
                    addBeamset = new PABeamsetLinear(Controller.Document.SubjectPiece, Probe);
                    break;
            }

            Probe.Beamsets.Add(addBeamset);
        
            // Recomputes the panel height for the added entry before the probe list relays the
            // boxes.
            DoLayout();
            lstBeamsets.Invalidate();
           
            // The form opens under the panel's lower-left corner, using the height DoLayout has
            // just set.
            if (Controller.Options.AutoOpenNewBeamsetParameterForms)
                addBeamset.ShowProperties(PointToScreen(new Point(0, Height)));
            Controller.View.ProbeList.LayoutProbeBoxes();
            ClosePopover();

            Controller.RequestRender();
            Probe.UpdateCalculatedProperties();

            // Snapshot is taken here only when the form was not auto-opened.
            if (!Controller.Options.AutoOpenNewBeamsetParameterForms)
                Controller.UndoSnapshot(string.Format("Edits to Beamset \"{0}\" Parameters", addBeamset.Label), null);
        }

        private GalleryDropDown _popupAddBeamset;
        public void ShowAddBeamset()
        {
            // Created lazily once and reused on later calls.
            if (_popupAddBeamset == null)
            {
                _popupAddBeamset = GalleryConstructor.BeamsetGallery(Probe, OnBeamsetClicked);
            }

            SuspendBoundsCheck();
            // Converts the list's panel-relative location to screen coordinates so the gallery
            // opens over the list.
            _popupAddBeamset.Show(PointToScreen(lstBeamsets.Location));
        }
        
        void OnBeamsetClicked(object sender, string key)
        {
            BeamsetTypes beamsetType;
            // Unparsable keys are ignored; numeric strings also parse to enum values.
            if (Enum.TryParse(key, out beamsetType))
            {
                AddBeamset(beamsetType);
            }
        }

        private void mnuShowAllBeams(object sender, EventArgs e)
        {
            // Flags and updates each beamset, then requests one render for the whole batch.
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

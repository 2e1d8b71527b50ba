/*
 * Shows the editable properties of a phased-array probe, with a beamset list, show-all and
 * hide-all buttons and a gallery for adding beamsets. Setting Probe binds the list, tints the
 * popup for a dual-mode wedge and recounts existing beamsets by type. A gallery click is parsed
 * into a beamset type and passed to AddBeamset, which checks the type is allowed, creates and
 * labels the beamset, adds it to the probe and closes the popover. Probe must be set before any
 * beamset command runs, since each one reads Probe.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using SYTAREX.UI.Plastic.Gallery;
using SYTAREX.UI.Popups;
using SYTAREX.UI.Services;

using ZennoRia.PA;
using ZennoRia.UTObjects.PhasedArray.Beamsets;

namespace ZennoRia.UTObjects.PhasedArray
{
	/// <summary>
	/// Probe popup for phased-array probes: adds a beamset list, show/hide-all buttons and per-type
	/// counters that number the labels of new beamsets.
	/// </summary>
	public class PAProbePropertiesPopup : ZennoRia.UTObjects.Base.ProbePropertiesPopup
	{
		/// <summary>
		/// These counters are rebuilt from the probe's existing beamsets each time Probe is set.
		/// </summary>
		private int PABeamsetLinearNum;
		private int PABeamsetSectorialNum;
		private int PABeamsetSingleNum;
		private int PABeamsetZonalNum;
		private int PABeamsetReferenceNum;
		private int PABeamsetSpreadNum;
		private int PABeamsetFMCNum;

		private GalleryDropDown _popupAddBeamset = null;

		/// <summary>
		/// Internal so the readout panel can lay the list out and size the popup from its Top and
		/// DisplayHeight.
		/// </summary>
		internal BeamsetList lstBeamsets;
		private BeamsetList beamsetList1;
		private System.ComponentModel.IContainer components = null;

		public PAProbePropertiesPopup()
		{
			InitializeComponent();

			// A blank label of two spaces that separates the show and hide buttons from the
			// toolbar items already there.
			ToolStripLabel padding = new ToolStripLabel();
			padding.Size = new System.Drawing.Size(14, 22);
			padding.Text = "  ";
			this.toolbar.Items.Add(padding);

			// The constructor takes text, image and click handler, so the button shows only its
			// icon and its tooltip.
			ToolStripMenuItem TSI_ShowAllBeams = new ToolStripMenuItem(string.Empty, ZennoRia.Properties.Resources.VisibilityVisible, this.cmdShowAllBeams);
			TSI_ShowAllBeams.ToolTipText = "$2307 Show All Beams";
			this.toolbar.Items.Add(TSI_ShowAllBeams);

			ToolStripMenuItem TSI_HideAllBeams = new ToolStripMenuItem(string.Empty, ZennoRia.Properties.Resources.VisibilityHidden, this.cmdHideAllBeams);
			TSI_HideAllBeams.ToolTipText = "$2308 Hide All Beams";
			this.toolbar.Items.Add(TSI_HideAllBeams);

			StaticLocalization.LocalizeControls(this, toolTips);
		}

		public PAProbe Probe
		{
			get
			{
				return (PAProbe)_probe;
			}
			set
			{
				_probe = value;
				lstBeamsets.Probe = value;

				// This reads back through the getter, so a null value throws here after _probe and
				// the list have already been set; a probe that is not dual-mode leaves the current
				// colour unchanged.
				if (Probe.DualModeWedge)
				{
					this.BackColor = Color.LightBlue;
				}

				// Reset before recounting so numbers from a previously assigned probe do not carry
				// over.
				PABeamsetLinearNum = 0;
				PABeamsetSectorialNum = 0;
				PABeamsetSingleNum = 0;
				PABeamsetZonalNum = 0;
				PABeamsetReferenceNum = 0;
				PABeamsetSpreadNum = 0;
				PABeamsetFMCNum = 0;

				// Counting existing beamsets makes new labels continue after them; a probe with
				// two linear beamsets gets "Linear Beamset 3" next.
				foreach (PABeamset Beamset in value.Beamsets)
				{
					// Each beamset is counted under the first type it matches in this order; one
					// that matches none is not counted.
					if (Beamset is PABeamsetLinear)
						PABeamsetLinearNum++;
					else if (Beamset is PABeamsetSectorial)
						PABeamsetSectorialNum++;
					else if (Beamset is PABeamsetSingle)
						PABeamsetSingleNum++;
					else if (Beamset is PABeamsetZonal)
						PABeamsetZonalNum++;
					else if (Beamset is PABeamsetSpread)
						PABeamsetSpreadNum++;
					else if (Beamset is PABeamsetFMC)
						PABeamsetFMCNum++;
					else if (Beamset is PABeamsetReference)
						PABeamsetReferenceNum++;
				}
			}
		}

		#region Beams
		/// <summary>
		/// Pairs with the SuspendBoundsCheck call in ShowAddBeamset.
		/// </summary>
		private void AddBeamsetDropDownClosed(object sender, EventArgs e)
        {
			ResumeBoundsCheck();
		}

		public void AddBeamset(BeamsetTypes BeamsetType)
		{
			// Nothing is created or counted when the probe may not take this beamset type.
			if (!PABeamset3DAllowed.AllowAddBeamset(Probe, BeamsetType, true))
				return;

			PABeamset NewPABeamset = null;

			switch (BeamsetType)
			{
				case BeamsetTypes.Linear:
					NewPABeamset = new PABeamsetLinear(Controller.Document.SubjectPiece, Probe);
					NewPABeamset.Label = string.Format("Linear Beamset {0}", ++PABeamsetLinearNum);
					break;

				case BeamsetTypes.Sectorial:
					NewPABeamset = new PABeamsetSectorial(Controller.Document.SubjectPiece, Probe);
					NewPABeamset.Label = string.Format("Sectorial Beamset {0}", ++PABeamsetSectorialNum);
					break;

				case BeamsetTypes.Single:
					NewPABeamset = new PABeamsetSingle(Controller.Document.SubjectPiece, Probe);
					NewPABeamset.Label = string.Format("Single Beamset {0}", ++PABeamsetSingleNum);
					break;

				case BeamsetTypes.Spread:
					NewPABeamset = new PABeamsetSpread(Controller.Document.SubjectPiece, Probe);
					NewPABeamset.Label = string.Format("Spread Beamset {0}", ++PABeamsetSpreadNum);
					break;

				case BeamsetTypes.FMC:
					NewPABeamset = new PABeamsetFMC(Controller.Document.SubjectPiece, Probe);
					NewPABeamset.Label = string.Format("FMC Beamset {0}", ++PABeamsetFMCNum);
					break;

				case BeamsetTypes.Reference:
					NewPABeamset = new PABeamsetReference(Controller.Document.SubjectPiece, Probe);
					NewPABeamset.Label = string.Format("Reference Beamset {0}", ++PABeamsetReferenceNum);
					break;

				case BeamsetTypes.Zonal:
					// Returns before the counter is incremented, so a refused zonal beamset uses
					// up no number.
					if (!Controller.ModuleZONALValid()) return;

					NewPABeamset = new PABeamsetZonal(Controller.Document.SubjectPiece, Probe);
					NewPABeamset.Label = string.Format("Zonal Beamset {0}", ++PABeamsetZonalNum);
					break;

				// An unlisted type still gets a linear beamset, but it has no label and no counter
				// moves.
				default:
					NewPABeamset = new PABeamsetLinear(Controller.Document.SubjectPiece, Probe);
					break;
			}

			// The beamset is added to the probe before its properties form opens.
			Probe.Beamsets.Add(NewPABeamset);
			// The form opens just below the bottom-left corner of _Parent, in screen coordinates.
			if (Controller.Options.AutoOpenNewBeamsetParameterForms)
				NewPABeamset.ShowProperties(_Parent.PointToScreen(new System.Drawing.Point(0, _Parent.Height)));

			// Close the popups.
			ClosePopover();

			Controller.RequestRender();
			// An undo snapshot is taken here only when the parameter form is not opened
			// automatically.
			if (!Controller.Options.AutoOpenNewBeamsetParameterForms)
				Controller.UndoSnapshot(string.Format("Edits to Beamset \"{0}\" Parameters", NewPABeamset.Label), null);
		}

		public void ShowAddBeamset()
		{
			// The gallery is built on first use and reused on later calls.
			if (_popupAddBeamset == null)
			{
				// The gallery reports a click by its string key to OnBeamsetClicked.
				_popupAddBeamset = GalleryConstructor.BeamsetGallery(Probe, OnBeamsetClicked);
				// The handler is attached only here, when the gallery is created, so reopening it
				// does not attach it a second time.
				_popupAddBeamset.Closed += AddBeamsetDropDownClosed;
			}
			// Bounds checking stays suspended while the gallery is open and resumes in
			// AddBeamsetDropDownClosed.
			SuspendBoundsCheck();
			// The gallery opens at the screen position of the list's top-left corner.
			_popupAddBeamset.Show(this.PointToScreen(lstBeamsets.Location));
		}

		/// <summary>An item in the gallery was clicked</summary>
		private void OnBeamsetClicked(object sender, string key)
		{
			BeamsetTypes type;
			// Keys that do not parse as a BeamsetTypes name are ignored.
			if (Enum.TryParse(key, out type))
			{
				// Enum.TryParse here is case-sensitive and also accepts numeric strings, which
				// reach AddBeamset's default branch when they match no named case.
				AddBeamset(type);
			}
		}
		#endregion


		#region Toolbar
		private void cmdShowAllBeams(object sender, EventArgs e)
		{
			foreach (PABeamset Beamset in Probe.Beamsets)
			{
				Beamset.DisplayOnDrawing = true;
				// UpdateProperties is called on every beamset, right after its flag changes.
				Beamset.UpdateProperties();
			}
			// Only direct child BeamsetList controls are repainted, so their shown visibility
			// matches the beamsets.
			foreach (System.Windows.Forms.Control ctrl in this.Controls)
			{
				if (ctrl is BeamsetList)
				{
					ctrl.Invalidate();
				}
			}
			// Rendering is requested once, after every beamset has been changed.
			this.RequestRender();
		}

		private void cmdHideAllBeams(object sender, EventArgs e)
		{
			// Mirrors cmdShowAllBeams with the flag set to false.
			foreach (PABeamset Beamset in Probe.Beamsets)
			{
				Beamset.DisplayOnDrawing = false;
				Beamset.UpdateProperties();
			}
			foreach (System.Windows.Forms.Control ctrl in this.Controls)
			{
				if (ctrl is BeamsetList)
				{
					ctrl.Invalidate();
				}
			}
			this.RequestRender();
		}
		#endregion

		#region Component Designer generated code
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The list placed at Top 150 sets the Top that the readout panel uses for the popup
		/// height. Each SetChildIndex call moves its control to the front, so valAngleOffset, which
		/// is moved last, ends up in front of the others.
		/// </summary>
		private void InitializeComponent()
		{
			this.lstBeamsets = new BeamsetList();
			this.beamsetList1 = new BeamsetList();
			this.SuspendLayout();
			// 
			// valAngleOffset
			// 
			this.valAngleOffset.Size = new System.Drawing.Size(356, 15);
			this.valAngleOffset.TabIndex = 3;
			this.toolTips.SetToolTip(this.valAngleOffset, "$1346 Probe Rotation");
			this.toolTips.SetToolTipImage(this.valAngleOffset, null);
			// 
			// valFrontPosition
			// 
			this.valFrontPosition.Size = new System.Drawing.Size(356, 15);
			this.valFrontPosition.TabIndex = 0;
			this.toolTips.SetToolTip(this.valFrontPosition, "$1037 Probe Position (Side View - Horizontal)");
			this.toolTips.SetToolTipImage(this.valFrontPosition, null);
			// 
			// valFrontY
			// 
			this.valFrontY.Size = new System.Drawing.Size(356, 15);
			this.valFrontY.TabIndex = 1;
			this.toolTips.SetToolTip(this.valFrontY, "$1345 Probe Position (Side View - Vertical)");
			this.toolTips.SetToolTipImage(this.valFrontY, null);
			// 
			// valTopPosition
			// 
			this.valTopPosition.Size = new System.Drawing.Size(356, 15);
			this.valTopPosition.TabIndex = 2;
			this.toolTips.SetToolTip(this.valTopPosition, "$1194 Probe Position (Top View)");
			this.toolTips.SetToolTipImage(this.valTopPosition, null);
			// 
			// infoTip
			// 
			this.infoTip.Location = new System.Drawing.Point(339, 3);
			// 
			// lstBeamsets
			// 
			this.lstBeamsets.DisplayMode = BeamsetList.BeamsetListDisplayModes.Vertical;
			this.lstBeamsets.Location = new System.Drawing.Point(3, 150);
			this.lstBeamsets.Name = "lstBeamsets";
			this.lstBeamsets.Probe = null;
			this.lstBeamsets.Size = new System.Drawing.Size(350, 24);
			this.lstBeamsets.TabIndex = 4;
			this.toolTips.SetToolTipImage(this.lstBeamsets, null);
			// 
			// beamsetList1
			// 
			this.beamsetList1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.beamsetList1.DisplayMode = BeamsetList.BeamsetListDisplayModes.Vertical;
			this.beamsetList1.Location = new System.Drawing.Point(3, 134);
			this.beamsetList1.Name = "beamsetList1";
			this.beamsetList1.Probe = null;
			this.beamsetList1.Size = new System.Drawing.Size(352, 107);
			this.beamsetList1.TabIndex = 52;
			this.toolTips.SetToolTipImage(this.beamsetList1, null);
			// 
			// PAProbePropertiesPopup
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.lstBeamsets);
			this.Name = "PAProbePropertiesPopup";
			this.Size = new System.Drawing.Size(358, 277);
			this.toolTips.SetToolTipImage(this, null);
			this.Controls.SetChildIndex(this.valTransverseAngle, 0);
			this.Controls.SetChildIndex(this.infoTip, 0);
			this.Controls.SetChildIndex(this.lstBeamsets, 0);
			this.Controls.SetChildIndex(this.valTopPosition, 0);
			this.Controls.SetChildIndex(this.valFrontY, 0);
			this.Controls.SetChildIndex(this.valFrontPosition, 0);
			this.Controls.SetChildIndex(this.valAngleOffset, 0);
			this.ResumeLayout(false);
		}
		#endregion
	}
}

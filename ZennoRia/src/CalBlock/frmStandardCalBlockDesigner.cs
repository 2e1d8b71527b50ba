/*
 * Provides a tool window for editing the calibration block in Controller.Document.CalBlock. A
 * CalBlockParams group sits at the top, and below it a scrolling panel holds one parameter control
 * per target, in the order of the block's target list. Most actions change the model first, then
 * update the UI by adding a control or rebuilding the panel, then take an undo snapshot and
 * request a render. Targets can be added from a gallery, removed, cloned and reordered. They can
 * also be read from or written to .btcb XML files, or replaced with a template picked from the
 * block thickness. When the user closes the window it is hidden instead, so the same instance is
 * shown again later.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SYTAREX.UI;
using SYTAREX.UI.Plastic;
using SYTAREX.UI.Plastic.Gallery;
using ZennoRia.Properties;
using SYTAREX.Services;
using System.Xml;
using SYTAREX.UI.Dialogs;
using SYTAREX.UI.Popups;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Services;
using ZennoRia.UTObjects;
using ZennoRia.UTObjects.CalBlock;

namespace ZennoRia.CalBlock
{
	/// <summary>
	/// Summary description for frmStandardCalBlockDesigner.
	/// </summary>
	public class frmStandardCalBlockDesigner : TransparentMoveForm
    {
        /// <summary>
        /// Passed to the localization call in OnLoad so that tooltip texts are localized along with
        /// the controls.
        /// </summary>
        private SuperTooltip toolTipProvider;
        private PlasticToolStrip toolbar;
        protected HelpProvider theHelpProvider;
        private BindingSource bsTargets;
        private SaveFileDialog dlgFileExport;
        private OpenFileDialog dlgFileImport;
        private ToolStripLabel toolStripLabel3;
        private ToolStripDropDownButton cmdAddTarget;
        private ToolStripButton cmdHelp;
        private PlasticToolStrip miniToolStrip;
        private Panel panel;
        /// <summary>
        /// Block-level parameter group, docked above the target panel; UpdateToolbarState places
        /// the panel's top at this control's bottom.
        /// </summary>
        private CalBlockParams BlockParams;
        private ToolStripButton cmdShowDims;
        private ToolStripButton cmdImport;
        private ToolStripButton cmdExport;
        private ToolStripLabel toolStripLabel1;
        private ToolStripLabel toolStripLabel2;
        private ToolStripButton cmdAddDrawingset;
        private ToolStripButton cmdAutoBlock;
        private ToolStripButton cmdDimFactors;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The panel has no target controls yet, so this call only syncs the two toggle buttons and
        /// the panel position.
        /// </summary>
        public frmStandardCalBlockDesigner()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            UpdateToolbarState();
        }
        /// <summary>
        /// Restores the saved size, localizes, builds the add-target gallery and then fills the UI
        /// from the model, so targets appear only once the form is loaded.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            sytarexRegistry.FormSetting.LoadSize(this);

            SYTAREX.UI.Services.StaticLocalization.LocalizeControls(this, toolTipProvider);
            StaticLocalization.LocalizeComponents(this.components);
            ConstructTargetGallery();
            CopyModelToUI();
        }
        /// <summary>
        /// The keys "SDH", "Notch" and "VHole" are the contract with TargetItemClicked; a new entry
        /// needs a matching branch there and a matching parameter control type in AddTargetToUI.
        /// </summary>
        private void ConstructTargetGallery()
        {
            GalleryDropDown gd = new GalleryDropDown(TargetItemClicked);
            gd.AddItem("SDH", StaticLocalization.GetLocalizedString("$2321 Side-Drilled Hole"), StaticLocalization.GetLocalizedString("$2323 The side-drilled hole (SDH) is typically a drilled hole, the side wall of which is used as the reflecting surface. SDHs are often drilled in pipe walls at specified locations from the diameter, e.g.: 1/4T, 1/2T, and 3/4T. "),
                Resources.StdCalSDH, true, null,null);
            gd.AddItem("Notch", StaticLocalization.GetLocalizedString("$2320 Notch"), StaticLocalization.GetLocalizedString("$2322 A Notch target can be used to simulate surface defects."),
                Resources.StdCalNotch, true, null, null);

            gd.AddItem("VHole", StaticLocalization.GetLocalizedString("$2319 Vertical Hole"), StaticLocalization.GetLocalizedString("$2318 Similar to the SDH however in the Vertical orientation. Can be used for Through Holes or Flat bottom holes. Used for ToFD and 0 deg inspections."),
                Resources.StdCalVerticalHole, true, null, null);
            cmdAddTarget.DropDown = gd;
        }
        /// <summary>
        /// The sender is used as the GalleryItem, and its caption becomes the new target's name. A
        /// key with no branch adds nothing, but the snapshot and render below still run.
        /// </summary>
        private void TargetItemClicked(object sender, string key)
        {
            GalleryItem gi = sender as GalleryItem;

            if (key == "SDH")
            {
                StandardTargetSDH target = new StandardTargetSDH();
                target.Name = gi.Caption;
                // The target is added to the model list before its control, so the control always
                // refers to a target that is already in the list.
                Controller.Document.CalBlock._targets.Add(target);
                AddTargetToUI(target);
            }
            else if(key=="Notch")
            {
                StandardTargetNotch target = new StandardTargetNotch();
                target.Name = gi.Caption;
                Controller.Document.CalBlock._targets.Add(target);
                AddTargetToUI(target);
            }
            else if (key == "VHole")
            {
                StandardTargetVerticalHole target = new StandardTargetVerticalHole();
                target.Name = gi.Caption;
                Controller.Document.CalBlock._targets.Add(target);
                AddTargetToUI(target);
            }

            Controller.UndoSnapshot("Add target", null);
            Controller.RequestRender();
        }
        /// <summary>
        /// Rebuilds every target control from the model list; callers use it whenever list order or
        /// content changes wholesale.
        /// </summary>
        private void CopyModelToUI()
        {
            BlockParams.CopyModelToUI();

            panel.SuspendLayout();

            // Clearing first means the panel holds exactly one control per target after the loop.
            panel.Controls.Clear();

            foreach(StandardTarget target in Controller.Document.CalBlock._targets)
            {
                AddTargetToUI(target);
            }

            panel.ResumeLayout();
            // Run after the rebuild so the move buttons reflect the new first and last targets.
            UpdateToolbarState();
        }
        /// <summary>
        /// Picks the parameter control type that matches the target's runtime type; a target of any
        /// other type gets no control and is skipped silently.
        /// </summary>
        private void AddTargetToUI(StandardTarget target)
        {
            StandardTargetParams targetParams=null;
            if(target is StandardTargetSDH)
            {
                targetParams = new StandardTargetParamsSideHole();
            }else if(target is StandardTargetNotch)
            {
                targetParams = new StandardTargetParamsNotch();
            }else if(target is StandardTargetVerticalHole)
            {
                targetParams = new StandardTargetParamsVerticalHole();
            }
            if(targetParams != null)
            {
                targetParams.Target = target;
                targetParams.Dock = DockStyle.Top;

                panel.Controls.Add(targetParams);
                // With Dock Top, WinForms lays out front-most controls last, so bringing each new
                // control to the front puts it below the earlier ones. Adding A then B shows A
                // above B, which matches list order.
                targetParams.BringToFront();
            }
        }
        /// <summary>
        /// Syncs the toggle buttons with the model flags and enables each target's move buttons
        /// according to its position in the list.
        /// </summary>
        private void UpdateToolbarState()
        {
            cmdShowDims.Checked = Controller.Document.CalBlock.ShowDimensions;
            cmdDimFactors.Checked = Controller.Document.CalBlock.ShowDimFactors;

            foreach(StandardTargetParams stp in panel.Controls)
            {
                // Both buttons are re-enabled first, then disabled at the ends; a single target
                // ends up with both disabled.
                stp.cmdMoveUp.Enabled = true;
                stp.cmdMoveDown.Enabled = true;

                if (Controller.Document.CalBlock._targets.IsFirst(stp.Target))
                {
                    stp.cmdMoveUp.Enabled = false;
                }
                if(Controller.Document.CalBlock._targets.IsLast(stp.Target))
                {
                    stp.cmdMoveDown.Enabled = false;
                }
            }

            panel.Top = BlockParams.Bottom;
        }
        /// <summary>
        /// The snapshot and settings save run on every close. Only a user close is turned into a
        /// hide, so other close reasons still close the form.
        /// </summary>
        private void frmStandardCalBlockDesigner_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            Controller.UndoSnapshot(string.Format("Edits to CalBlock"), null);
            sytarexRegistry.FormSetting.Save(this);

            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Cancelling keeps the form and its controls alive for the next time it is shown.
                e.Cancel = true;
                Hide();
                Controller.UpdateToolbarState();
            }
        }

#region Toolbar
        private void cmdFileReport_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Opens the calibration block topic in the help file set as theHelpProvider's namespace.
        /// </summary>
        private void cmdHelp_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, theHelpProvider.HelpNamespace, "Calibration_Block.htm");
        }
        /// <summary>
        /// The flag lives in the model; UpdateToolbarState then copies it back to the button's
        /// Checked state.
        /// </summary>
        private void cmdShowDims_Click(object sender, EventArgs e)
        {
            Controller.Document.CalBlock.ShowDimensions = !Controller.Document.CalBlock.ShowDimensions;

            UpdateToolbarState();
            Controller.RequestRender();
        }
#endregion

#region General Methods
        public void UpdateReadoutUnits()
        {
            this.UpdateReadoutUnits(this);
        }
        /// <summary>
        /// Recursively traverses the Controls of a given control, Parent. Updates all
        /// SpinSlider controls to reflect the new readout units.
        /// </summary>
        /// <param name="Parent">Parent portion of the form in which to search.</param>
        public void UpdateReadoutUnits(Control Parent)
        {
            foreach (Control c in Parent.Controls)
            {
                UpdateReadoutUnits(c);
                if (c is SpinSlider)
                {
                    (c as SpinSlider).UpdateUnitState();
                    (c as SpinSlider).Invalidate();
                }
            }
        }
#endregion 
        /// <summary>
        /// If the user declines, both the model and the panel are left unchanged.
        /// </summary>
        public void RemoveTarget(StandardTargetParams standardTargetParams)
        {
            StandardTarget target = standardTargetParams._target;

            if(DeleteMessageBox.ShowDialog("Are you sure you want to delete this target?", "Delete Target", "Delete Target", "Don't Delete", null) == DialogResult.OK)
            {
                Controller.Document.CalBlock._targets.Remove(target);
                // The control is removed directly instead of rebuilding the panel, so the other
                // target controls are kept as they are.
                panel.Controls.Remove(standardTargetParams);

                Controller.RequestRender();
                Controller.UndoSnapshot("Remove target", null);
            }    
        }

        public void UpdateReadouts()
        {
            // Only direct children of the panel that are Graphite GroupBoxes are refreshed;
            // BlockParams sits on the form, not in the panel.
            foreach (SYTAREX.UI.Graphite.GroupBox gb in panel.Controls.OfType<SYTAREX.UI.Graphite.GroupBox>())
            {
                gb.UpdateReadouts();
            }
        }

        /// <summary>
        /// Creates a drawing through the drawing set's dialog and renders the block's front and top
        /// views onto its current layer. A null result (no drawing created) skips everything after
        /// it.
        /// </summary>
        private void cmdAddDrawingset_Click(object sender, EventArgs e)
        {
            String drawingName = "Custom Calibration Drawing";

            string notes = "Detail drawing for calibration block" ;
            Drawing dwg = Controller.Document.DrawingSet.NewDrawing(drawingName, notes,
                ShowRuler: false, ShowGrid: false,
                ShowGridAxis: false,
                ShowDialog: true,
                "CalBlockDrawing") ;

            if (dwg != null)
            {
                dwg.ClearDrawing();
                Controller.Document.CalBlock.RenderPrinterOutput(dwg.Layers.CurrentLayer, ShowFront: true, ShowTop: true);
                Controller.ActivateDrawing(dwg);
                Controller.UndoSnapshot("Add drawing set"); 
            }
        }

        private void cmdImport_Click(object sender, EventArgs e)
        {
            using (var openDialog = new OpenFileDialog())
            {
                openDialog.FileName = "";
                openDialog.DefaultExt = "btcb";
                openDialog.Filter = "CalBlock file (*.btcb)|*.btcb";
                if (openDialog.ShowDialog() == DialogResult.OK)
                {
                    ImportCalBlock(openDialog.FileName);
                }
            }
        }

        /// <summary>
        /// Loads the file and finds the CalBlockPiece element starting from the document's first
        /// child. It then replaces the block from that element and rebuilds the UI. Errors from
        /// XmlDocument.Load, such as a missing file or invalid XML, are not caught here.
        /// </summary>
        private void ImportCalBlock(string FileSpec)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(FileSpec);

            // Export writes a CalBlock root with no XML declaration, so for exported files
            // FirstChild is that root.
            XmlElement el = sytarexXML.FindNode(doc.FirstChild, "CalBlockPiece");

            Controller.Document.CalBlock.ParseXMLNode(el);

            CopyModelToUI();
            Controller.UndoSnapshot("Import Cal Block");
            Controller.RequestRender();
            Controller.View.ZoomFit();
        }

        private void cmdExport_Click(object sender, EventArgs e)
        {
            using (var saveDialog = new SaveFileDialog())
            {
                saveDialog.FileName = "";
                saveDialog.DefaultExt = "btcb";
                saveDialog.Filter = "CalBlock file (*.btcb)|*.btcb";
                if (saveDialog.ShowDialog() == DialogResult.OK)
                {
                    XmlDocument doc = new XmlDocument();
                    // The block's own node is wrapped in a CalBlock root element; ImportCalBlock
                    // searches below the first child for CalBlockPiece.
                    XmlElement root = doc.CreateElement("CalBlock");
                    root.AppendChild(Controller.Document.CalBlock.BuildXMLNode(doc));
                    doc.AppendChild(root);
                    doc.Save(saveDialog.FileName);
                }
            }
        }

        /// <summary>
        /// The model reorders the list; the panel is then rebuilt, because control order must
        /// follow list order.
        /// </summary>
        public void MoveTargetUp(StandardTarget target)
        {
            Controller.Document.CalBlock._targets.MoveTargetUp(target);
            CopyModelToUI();
            Controller.UndoSnapshot("Move target up");
            Controller.RequestRender();
        }
        public void MoveTargetDown(StandardTarget target)
        {
            Controller.Document.CalBlock._targets.MoveTargetDown(target);
            CopyModelToUI();
            Controller.UndoSnapshot("Move target down");
            Controller.RequestRender();
        }
        /// <summary>
        /// The copy is appended to the end of the list, and its control is added at the bottom of
        /// the panel to match.
        /// </summary>
        public void Clone(StandardTarget target)
        {
            StandardTarget newTarget = target.Clone();
            Controller.Document.CalBlock._targets.Add(newTarget);
            Controller.UndoSnapshot("Clone target");
            AddTargetToUI(newTarget);
        }

        /// <summary>
        /// Replaces all targets with a template chosen by block thickness, after asking for
        /// confirmation only when targets already exist.
        /// </summary>
        private void cmdAutoBlock_Click(object sender, EventArgs e)
        {
            if (Controller.Document.CalBlock._targets.Count > 0)
            {
                if(DeleteMessageBox.ShowDialog("Auto Cal Block will erase any existing targets.  Are you sure you want continue?", "Auto Cal Block", "Continue", "Cancel", null) != DialogResult.OK)
                    return;
            }

            // Saved because importing a template parses a whole block, which can overwrite these
            // two values.
            float t = Controller.Document.CalBlock.Thickness;
            bool a = Controller.Document.CalBlock.AutoThickness;

            // The thresholds are millimetres. For example, a thickness of 40 is above 25 and at
            // most 51, so the "38mmT" template loads. A thickness of exactly 25 takes "19mmT", and
            // anything above 102 takes "125mmT".
            if (Controller.Document.CalBlock.Thickness <= 25f) // 1"
            {
                LoadTemplate("19mmT");
            }
            else if (Controller.Document.CalBlock.Thickness <= 51f) // 2"
            {
                LoadTemplate("38mmT");
            }
            else if (Controller.Document.CalBlock.Thickness <= 102f) // 4"
            {
                LoadTemplate("76mmT");
            }
            else
            {
                LoadTemplate("125mmT");
            }

            // Restored after ImportCalBlock has taken its own snapshot, so the "Cal Block Auto"
            // snapshot below is the one that holds the user's thickness.
            Controller.Document.CalBlock.Thickness = t;
            Controller.Document.CalBlock.AutoThickness = a;

            CopyModelToUI();
            UpdateReadouts();
            Controller.UndoSnapshot("Cal Block Auto");
            Controller.RequestRender();
            Controller.View.ZoomFit();
        }

        /// <summary>
        /// The name is appended straight onto the templates path. For "19mmT" this gives the
        /// templates path followed by "19mmT.btcb", so the path must already end with a separator.
        /// </summary>
        private void LoadTemplate(string FileName)
        {
            string path = String.Format("{0}{1}.btcb", Controller.CalblockTemplatesPath(), FileName);
                
            ImportCalBlock(path);
        }

        /// <summary>
        /// Same toggle pattern as cmdShowDims_Click, applied to the dimension factors flag.
        /// </summary>
        private void cmdDimFactors_Click(object sender, EventArgs e)
        {
            Controller.Document.CalBlock.ShowDimFactors = !Controller.Document.CalBlock.ShowDimFactors;

            UpdateToolbarState();
            Controller.RequestRender();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
	    {
		    // components owns the tooltip provider and the binding source, so disposing it
		    // releases both.
		    if (disposing)
		    {
			    if (components != null)
			    {
				    components.Dispose();
			    }
		    }
		    base.Dispose(disposing);
	    }

#region Designer Code
	    /// <summary>
	    /// Required method for Designer support - do not modify
	    /// the contents of this method with the code editor.
	    /// </summary>
	    private void InitializeComponent()
	    {
            this.components = new System.ComponentModel.Container();
            this.toolTipProvider = new SYTAREX.UI.Popups.SuperTooltip(this.components);
            this.toolbar = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.cmdImport = new System.Windows.Forms.ToolStripButton();
            this.cmdExport = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.cmdAutoBlock = new System.Windows.Forms.ToolStripButton();
            this.cmdAddTarget = new System.Windows.Forms.ToolStripDropDownButton();
            this.cmdHelp = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.cmdShowDims = new System.Windows.Forms.ToolStripButton();
            this.cmdDimFactors = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.cmdAddDrawingset = new System.Windows.Forms.ToolStripButton();
            this.miniToolStrip = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.panel = new System.Windows.Forms.Panel();
            this.BlockParams = new ZennoRia.UTObjects.CalBlock.CalBlockParams();
            this.theHelpProvider = new System.Windows.Forms.HelpProvider();
            this.dlgFileExport = new System.Windows.Forms.SaveFileDialog();
            this.dlgFileImport = new System.Windows.Forms.OpenFileDialog();
            this.bsTargets = new System.Windows.Forms.BindingSource(this.components);
            this.toolbar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsTargets)).BeginInit();
            this.SuspendLayout();
            // 
            // toolTipProvider
            // 
            this.toolTipProvider.InitialDelay = 1000;
            this.toolTipProvider.ShowDelay = 10000;
            // 
            // toolbar
            // 
            this.toolbar.AutoSize = false;
            this.toolbar.ClickThrough = true;
            this.toolbar.Font = new System.Drawing.Font("Calibri", 10F);
            this.toolbar.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.toolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdImport,
            this.cmdExport,
            this.toolStripLabel3,
            this.cmdAutoBlock,
            this.cmdAddTarget,
            this.cmdHelp,
            this.toolStripLabel1,
            this.cmdShowDims,
            this.cmdDimFactors,
            this.toolStripLabel2,
            this.cmdAddDrawingset});
            this.toolbar.Location = new System.Drawing.Point(0, 0);
            this.toolbar.Name = "toolbar";
            this.toolbar.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Office2007;
            this.toolbar.OverrideBackground = false;
            this.toolbar.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.toolbar.ShowButtonAlways = false;
            this.toolbar.ShowDropButtonAlways = false;
            this.toolbar.ShowItemToolTips = false;
            this.toolbar.Size = new System.Drawing.Size(389, 30);
            this.toolbar.SuppressHighlighting = false;
            this.toolbar.TabIndex = 0;
            this.toolbar.Text = "plasticToolStrip1";
            this.toolTipProvider.SetToolTip(this.toolbar, "$2042 Show Dimension Factors");
            this.toolTipProvider.SetToolTipImage(this.toolbar, null);
            // 
            // cmdImport
            // 
            this.cmdImport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdImport.Image = global::ZennoRia.Properties.Resources.FileOpen;
            this.cmdImport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdImport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdImport.Name = "cmdImport";
            this.cmdImport.Size = new System.Drawing.Size(23, 22);
            this.cmdImport.Text = "$1099 Import";
            this.toolTipProvider.SetToolTip(this.cmdImport, "$1278 Import...");
            this.toolTipProvider.SetToolTipImage(this.cmdImport, null);
            this.cmdImport.Click += new System.EventHandler(this.cmdImport_Click);
            // 
            // cmdExport
            // 
            this.cmdExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdExport.Image = global::ZennoRia.Properties.Resources.FileSave;
            this.cmdExport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdExport.Name = "cmdExport";
            this.cmdExport.Size = new System.Drawing.Size(23, 22);
            this.cmdExport.Text = "$1100 Export";
            this.toolTipProvider.SetToolTip(this.cmdExport, "$1402 Export...");
            this.toolTipProvider.SetToolTipImage(this.cmdExport, null);
            this.cmdExport.Click += new System.EventHandler(this.cmdExport_Click);
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(14, 22);
            this.toolStripLabel3.Text = "  ";
            this.toolTipProvider.SetToolTipImage(this.toolStripLabel3, null);
            // 
            // cmdAutoBlock
            // 
            this.cmdAutoBlock.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdAutoBlock.Image = global::ZennoRia.Properties.Resources.AutoCalBlock;
            this.cmdAutoBlock.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdAutoBlock.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdAutoBlock.Name = "cmdAutoBlock";
            this.cmdAutoBlock.Size = new System.Drawing.Size(23, 22);
            this.toolTipProvider.SetToolTip(this.cmdAutoBlock, "$2039 Auto Cal Block");
            this.toolTipProvider.SetToolTipImage(this.cmdAutoBlock, null);
            this.cmdAutoBlock.Click += new System.EventHandler(this.cmdAutoBlock_Click);
            // 
            // cmdAddTarget
            // 
            this.cmdAddTarget.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdAddTarget.Image = global::ZennoRia.Properties.Resources.targetadd;
            this.cmdAddTarget.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdAddTarget.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdAddTarget.Name = "cmdAddTarget";
            this.cmdAddTarget.Size = new System.Drawing.Size(29, 22);
            this.cmdAddTarget.Text = "$1846 Add Target";
            this.toolTipProvider.SetToolTip(this.cmdAddTarget, "$1846 Add Target");
            this.toolTipProvider.SetToolTipImage(this.cmdAddTarget, null);
            // 
            // cmdHelp
            // 
            this.cmdHelp.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdHelp.Image = global::ZennoRia.Properties.Resources.Help;
            this.cmdHelp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdHelp.Name = "cmdHelp";
            this.cmdHelp.Size = new System.Drawing.Size(23, 22);
            this.toolTipProvider.SetToolTipImage(this.cmdHelp, null);
            this.cmdHelp.Click += new System.EventHandler(this.cmdHelp_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(14, 22);
            this.toolStripLabel1.Text = "  ";
            this.toolTipProvider.SetToolTipImage(this.toolStripLabel1, null);
            // 
            // cmdShowDims
            // 
            this.cmdShowDims.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdShowDims.Image = global::ZennoRia.Properties.Resources.ShowDimensions;
            this.cmdShowDims.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdShowDims.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdShowDims.Name = "cmdShowDims";
            this.cmdShowDims.Size = new System.Drawing.Size(23, 22);
            this.cmdShowDims.Text = "Dimensions";
            this.toolTipProvider.SetToolTip(this.cmdShowDims, "$2038 Show Dimensions");
            this.toolTipProvider.SetToolTipImage(this.cmdShowDims, null);
            this.cmdShowDims.Click += new System.EventHandler(this.cmdShowDims_Click);
            // 
            // cmdDimFactors
            // 
            this.cmdDimFactors.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdDimFactors.Image = global::ZennoRia.Properties.Resources.DimFactors;
            this.cmdDimFactors.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdDimFactors.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdDimFactors.Name = "cmdDimFactors";
            this.cmdDimFactors.Size = new System.Drawing.Size(23, 22);
            this.cmdDimFactors.Text = "toolStripButton1";
            this.toolTipProvider.SetToolTip(this.cmdDimFactors, "$2042 Show Dimension Factors");
            this.toolTipProvider.SetToolTipImage(this.cmdDimFactors, null);
            this.cmdDimFactors.Click += new System.EventHandler(this.cmdDimFactors_Click);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(14, 22);
            this.toolStripLabel2.Text = "  ";
            this.toolTipProvider.SetToolTipImage(this.toolStripLabel2, null);
            // 
            // cmdAddDrawingset
            // 
            this.cmdAddDrawingset.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdAddDrawingset.Image = global::ZennoRia.Properties.Resources.DrawingAdd;
            this.cmdAddDrawingset.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdAddDrawingset.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdAddDrawingset.Name = "cmdAddDrawingset";
            this.cmdAddDrawingset.Size = new System.Drawing.Size(23, 22);
            this.cmdAddDrawingset.Text = "toolStripButton3";
            this.toolTipProvider.SetToolTip(this.cmdAddDrawingset, "$1858 Add Drawingsets");
            this.toolTipProvider.SetToolTipImage(this.cmdAddDrawingset, null);
            this.cmdAddDrawingset.Click += new System.EventHandler(this.cmdAddDrawingset_Click);
            // 
            // miniToolStrip
            // 
            this.miniToolStrip.AutoSize = false;
            this.miniToolStrip.BackColor = System.Drawing.Color.Transparent;
            this.miniToolStrip.CanOverflow = false;
            this.miniToolStrip.ClickThrough = true;
            this.miniToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.miniToolStrip.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.miniToolStrip.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.miniToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.miniToolStrip.Location = new System.Drawing.Point(0, 0);
            this.miniToolStrip.Name = "miniToolStrip";
            this.miniToolStrip.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Office2007;
            this.miniToolStrip.OverrideBackground = false;
            this.miniToolStrip.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.miniToolStrip.ShowButtonAlways = true;
            this.miniToolStrip.ShowDropButtonAlways = false;
            this.miniToolStrip.ShowItemToolTips = false;
            this.miniToolStrip.Size = new System.Drawing.Size(290, 30);
            this.miniToolStrip.SuppressHighlighting = false;
            this.miniToolStrip.TabIndex = 0;
            this.toolTipProvider.SetToolTipImage(this.miniToolStrip, null);
            // 
            // panel
            // 
            this.panel.AutoScroll = true;
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel.Location = new System.Drawing.Point(0, 197);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(389, 374);
            this.panel.TabIndex = 5;
            this.toolTipProvider.SetToolTipImage(this.panel, null);
            // 
            // BlockParams
            // 
            this.BlockParams.AllowCaptionEdit = true;
            this.BlockParams.Checked = false;
            this.BlockParams.Collapsed = false;
            this.BlockParams.Dock = System.Windows.Forms.DockStyle.Top;
            this.BlockParams.ExpandOnCheck = false;
            this.BlockParams.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.BlockParams.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BlockParams.Image = null;
            this.BlockParams.Location = new System.Drawing.Point(0, 30);
            this.BlockParams.Name = "BlockParams";
            this.BlockParams.Padding = new System.Windows.Forms.Padding(4);
            this.BlockParams.ShowCheckbox = false;
            this.BlockParams.ShowCollapse = true;
            this.BlockParams.ShowToolbar = true;
            this.BlockParams.Size = new System.Drawing.Size(389, 167);
            this.BlockParams.TabIndex = 0;
            this.BlockParams.Text = "$2336 Parameters";
            this.toolTipProvider.SetToolTipImage(this.BlockParams, null);
            // 
            // theHelpProvider
            // 
            this.theHelpProvider.HelpNamespace = "ZennoRia.chm";
            // 
            // dlgFileExport
            // 
            this.dlgFileExport.DefaultExt = "ebi";
            this.dlgFileExport.Filter = "Northwind Beam Indications file (*.ebi)|*.ebi";
            this.dlgFileExport.Title = "Export Cal Block";
            // 
            // dlgFileImport
            // 
            this.dlgFileImport.Filter = "Northwind Beam Indications file (*.ebi)|*.ebi";
            this.dlgFileImport.Title = "Import Cal Block";
            // 
            // bsTargets
            // 
            this.bsTargets.DataSource = typeof(ZennoRia.CalBlock.ZoneTarget);
            // 
            // frmStandardCalBlockDesigner
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(389, 571);
            this.Controls.Add(this.panel);
            this.Controls.Add(this.BlockParams);
            this.Controls.Add(this.toolbar);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.theHelpProvider.SetHelpKeyword(this, "Targets_Table.htm");
            this.theHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.MaximumSize = new System.Drawing.Size(534, 822);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 192);
            this.Name = "frmStandardCalBlockDesigner";
            this.theHelpProvider.SetShowHelp(this, true);            
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "$2108 Calibration Block Designer";
            this.toolTipProvider.SetToolTipImage(this, null);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmStandardCalBlockDesigner_FormClosing);
            this.toolbar.ResumeLayout(false);
            this.toolbar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsTargets)).EndInit();
            this.ResumeLayout(false);

        }
#endregion
    }
}

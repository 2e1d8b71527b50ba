/*
 * Edits one StandardTarget through a WinForms parameter panel with an anchor-corner picker, a
 * target-face picker, a visibility button and a toolbar drop-down. Assigning Target copies the
 * model into the controls. Each control's change handler writes its value back to _target, takes
 * an undo snapshot and asks Controller for a render. Delete, clone and move commands are passed to
 * the enclosing frmStandardCalBlockDesigner and do nothing when the panel is hosted elsewhere.
 * Target must be set before any handler fires, because every handler reads _target.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using SYTAREX.UI;


namespace ZennoRia.CalBlock
{
	/// <summary>
	/// Base Class for all view params
	/// </summary>
	[System.ComponentModel.Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(System.ComponentModel.Design.IDesigner))]
	public class StandardTargetParams : SYTAREX.UI.ParameterPanel
	{
		/// <summary>
		/// Within this class, the name Anchor refers to this picker and not the inherited
		/// Control.Anchor property, so this.Anchor.Anchor in InitializeComponent sets the picker's
		/// own anchoring.
		/// </summary>
		protected ZennoRia.Controls.Misc_IU.TargetAnchor		Anchor;
		protected ZennoRia.UTObjects.CalBlock.UI.TargetFacePicker TargetFace;
		private System.Windows.Forms.ToolStripButton cmdClose;
		private SYTAREX.UI.Popups.SuperTooltip		tips;
		private IContainer components;

		private System.Windows.Forms.ToolStripButton cmdVisible;
		internal System.Windows.Forms.ToolStripButton cmdMoveUp;
		internal System.Windows.Forms.ToolStripButton cmdMoveDown;
		private System.Windows.Forms.ToolStripDropDownButton actionDropdown;
		private System.Windows.Forms.ToolStripMenuItem mnuDelete;
		private System.Windows.Forms.ToolStripMenuItem mnuClone;
		private System.Windows.Forms.ToolStripMenuItem mnuRename;

		/// <summary>
		/// Set through Target, and written back to by every change handler below.
		/// </summary>
		internal protected StandardTarget _target;			// Member variable of VIEW

		#region construction/destruction

		public event SimpleEventHandler CloseClicked;
		public event SimpleEventHandler ParameterChanged;

		/// <summary>
		/// InitializeComponent must run first so that Anchor and TargetFace exist before any
		/// handler can touch them; the caption handler is attached last.
		/// </summary>
		public StandardTargetParams() : base()
		{
			InitializeComponent();
			Padding = new Padding (100, 4, 4, 4);
			InitToolbar();
			CaptionChanged += new SimpleEventHandler(this.StandardTargetParams_CaptionChanged);
		}
		
		/// <summary>
		/// Builds the toolbar through the base panel's AddDropDown and AddCommandButton helpers and
		/// keeps the returned items so later code can check or enable them.
		/// </summary>
		private void InitToolbar()
		{
			actionDropdown = AddDropDown (ZennoRia.Properties.Resources.ProbeMore, "", null);
			cmdMoveUp = AddCommandButton (ZennoRia.Properties.Resources.MoveUp, "", new System.EventHandler(this.cmdMoveUp_Click));
			cmdMoveDown = AddCommandButton (ZennoRia.Properties.Resources.MoveDown, "", new System.EventHandler(this.cmdMoveDown_Click));
			cmdVisible = AddCommandButton(ZennoRia.Properties.Resources.VisibilityVisible, "", new System.EventHandler(this.cmdVisible_Click));

			mnuRename = actionDropdown.AddItem (ZennoRia.Properties.Resources.Rename, "Rename", new System.EventHandler(this.mnuRename_Click));
			mnuClone = actionDropdown.AddItem (ZennoRia.Properties.Resources.EditCopy, "Clone", new System.EventHandler(this.mnuClone_Click));
			mnuDelete = actionDropdown.AddItem (ZennoRia.Properties.Resources.EditDelete, "Delete", new System.EventHandler(this.cmdDelete_Click));
			mnuClone = new System.Windows.Forms.ToolStripMenuItem();
			mnuRename = new System.Windows.Forms.ToolStripMenuItem();
			cmdClose = new System.Windows.Forms.ToolStripButton();
		}
		#endregion

		#region access methods

		public StandardTarget Target
		{
			get { return _target; }
			// CopyModelToUI runs straight away and dereferences value, so assigning null throws.
			set
			{
				_target = value;
				CopyModelToUI();
			}
		}
		
		/// <summary>
		/// Virtual so that derived panels can fill their own controls; the Text set here is the
		/// same name that the caption handler writes back.
		/// </summary>
		protected internal virtual void CopyModelToUI()
		{
			Anchor.AnchorCorner = _target.Anchor;
			TargetFace.TargetFace = _target.TargetFace;
			cmdVisible.Checked = _target.Visible;
			this.Text = _target.Name;
		}
		#endregion
		#region utils
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tips = new SYTAREX.UI.Popups.SuperTooltip(this.components);
			this.TargetFace = new ZennoRia.UTObjects.CalBlock.UI.TargetFacePicker();
			this.Anchor = new ZennoRia.Controls.Misc_IU.TargetAnchor();
			this.SuspendLayout();
			// 
			// tips
			// 
			this.tips.InitialDelay = 1000;
			this.tips.ShowDelay = 10000;
			// 
			// TargetFace
			// 
			this.TargetFace.Location = new System.Drawing.Point(0, 249);
			this.TargetFace.Name = "TargetFace";
			this.TargetFace.ShowMiddle = false;
			this.TargetFace.Size = new System.Drawing.Size(63, 24);
			this.TargetFace.TabIndex = 5;
			this.TargetFace.TargetFace = ZennoRia.CalTargetFaces.Front;
			this.TargetFace.Text = "targetFacePicker1";
			this.tips.SetToolTipImage(this.TargetFace, null);
			this.TargetFace.Changed += new SimpleEventHandler(this.TargetFace_Changed);
			// 
			// Anchor
			// 
			this.Anchor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.Anchor.AnchorCorner = ZennoRia.Controls.Misc_IU.TargetAnchorCorners.BL;
			this.Anchor.AnchorTypes = ZennoRia.Controls.Misc_IU.TargetAnchorTypes.SDH;
			this.Anchor.Location = new System.Drawing.Point(0, 30);
			this.Anchor.MinimumSize = new System.Drawing.Size(63, 64);
			this.Anchor.Name = "Anchor";
			this.Anchor.Size = new System.Drawing.Size(64, 220);
			this.Anchor.TabIndex = 4;
			this.Anchor.Text = "targetAnchor1";
			this.tips.SetToolTipImage(this.Anchor, null);
			this.Anchor.Changed += new SimpleEventHandler(this.targetAnchor1_Changed);
			// 
			// StandardTargetParams
			// 
			this.Controls.Add(this.TargetFace);
			this.Controls.Add(this.Anchor);
			this.Name = "StandardTargetParams";
			this.tips.SetToolTipImage(this, null);
			this.Size = new System.Drawing.Size(672, 273);
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.Controls.SetChildIndex(this.Anchor, 0);
			this.Controls.SetChildIndex(this.TargetFace, 0);

			this.ResumeLayout(false);
		}

		/// <summary>
		/// Fills the background, then draws a one-pixel separator on the bottom row; with Height 21
		/// the line lies at y = 20.
		/// </summary>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			e.Graphics.FillRectangle(new SolidBrush(BackColor), ClientRectangle);
			e.Graphics.DrawLine(Pens.DarkGray, 0, Height-1, Width, Height-1 );
		}
		
		/// <summary>
		/// Resizes only when GetHeight differs from the current height, then notifies listeners
		/// with this panel as the sender.
		/// </summary>
		protected void RaiseParameterChanged (object sender, EventArgs e)
		{
			int height = GetHeight();
			if (Height != height) {
				SuspendLayout();
				Height = height;
				ResumeLayout();
				Invalidate();
			}
			if (ParameterChanged != null)
				ParameterChanged(this);
		}

		/// <summary>
		/// The base panel is always 21 pixels tall; derived panels override this to make room for
		/// their extra controls.
		/// </summary>
		protected virtual int GetHeight()
		{
			return 21;
		}
				
		#endregion

		#region event handling

		private void anchorMode_Changed(object Sender)
		{
		}

		private void targetAnchor1_Changed(object Sender)
		{
			_target.Anchor = Anchor.AnchorCorner;
			Controller.UndoSnapshot ("Target changed", null);
			Controller.RequestRender ();		
		}

		/// <summary>
		/// FindForm returns null when the panel is not on a form, so the is check then fails and
		/// nothing happens; the designer receives the panel itself.
		/// </summary>
		private void cmdDelete_Click (object sender, System.EventArgs e)
		{
			if (FindForm() is frmStandardCalBlockDesigner)
				(FindForm() as frmStandardCalBlockDesigner).RemoveTarget (this);
		}
		
		#endregion

		#region Target stuff

		/// <summary>
		/// Unlike the anchor handler, this one refreshes the readouts before taking the snapshot.
		/// </summary>
		private void TargetFace_Changed(object Sender)
		{
			_target.TargetFace = TargetFace.TargetFace;
			UpdateReadouts ();
			Controller.UndoSnapshot ("Target changed", null);
			Controller.RequestRender ();
		}

		/// <summary>
		/// The button toggles its own Checked state, and that state is then mirrored into the
		/// model.
		/// </summary>
		private void cmdVisible_Click(object sender, System.EventArgs e)
		{
			cmdVisible.Checked = ! cmdVisible.Checked;
			_target.Visible = cmdVisible.Checked;
			Controller.UndoSnapshot ("Target changed", null);
			Controller.RequestRender ();
		}
		
		/// <summary>
		/// The designer receives the model target here, not the panel.
		/// </summary>
		private void cmdMoveUp_Click(object sender, System.EventArgs e)
		{
			if(FindForm() is frmStandardCalBlockDesigner)
				(FindForm() as frmStandardCalBlockDesigner).MoveTargetUp(Target);
		}

		private void cmdMoveDown_Click(object sender, System.EventArgs e)
		{
			if(FindForm() is frmStandardCalBlockDesigner)
				(FindForm() as frmStandardCalBlockDesigner).MoveTargetDown(Target);
		}
		
		#endregion

		#region properties	
		public bool MoveUpEnabled {
			get { return cmdMoveUp.Enabled; } set { cmdMoveUp.Enabled = value; }
		}	
		
		public bool MoveDownEnabled {
			get { return cmdMoveDown.Enabled; } set { cmdMoveDown.Enabled = value; }
		}	
		
		#endregion
		
		#region UI event handling
		
		/// <summary>
		/// Sets the target's highlight flag and re-renders so the target is highlighted while the
		/// pointer is over the toolbar; the leave handler clears the flag.
		/// </summary>
		private void toolbar_MouseEnter (object sender, System.EventArgs e)
		{
			base.OnMouseEnter (e);
			_target._hilight = true;
			Controller.RequestRender ();
		}

		private void toolbar_MouseLeave (object sender, System.EventArgs e)
		{
			base.OnMouseLeave (e);
			_target._hilight = false;
			Controller.RequestRender ();
		}
		
		#endregion

		private void mnuClone_Click (object sender, System.EventArgs e)
		{
			if (FindForm() is frmStandardCalBlockDesigner)
				(FindForm() as frmStandardCalBlockDesigner).Clone (Target);
		}

		/// <summary>
		/// Records the rename as an undoable step before re-rendering.
		/// </summary>
		private void StandardTargetParams_CaptionChanged(object Sender)
		{
			// The panel caption holds the target name, so renaming the panel renames the target.
			_target.Name = Text;
			Controller.UndoSnapshot ("Target changed", null);
			Controller.RequestRender ();
		}

		/// <summary>
		/// Starts the base panel's inline caption edit; any CaptionChanged event raised by the edit
		/// goes to the handler above, which stores the new name.
		/// </summary>
		private void mnuRename_Click (object sender, System.EventArgs e)
		{
			StartCaptionEdit ();
		}
	}
}

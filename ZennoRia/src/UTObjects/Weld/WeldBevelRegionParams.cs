/*
 * A WinForms panel for one weld bevel region's parameters. It paints its own delete, move-up and
 * move-down icons plus a caption, and raises events when an icon is clicked. The region comes in
 * through the constructor, and the asymmetric check box writes straight back to it. Mouse handlers
 * share the last move point and a pressed flag: mouse-down and mouse-up repaint using them, and
 * mouse-up picks which click event to raise. CopyModelToView and MaxHeightValue are virtual so
 * subclasses can extend them.
 */
using ZennoRia.UTObjects.Weld.Regions;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZennoRia.UTObjects.Weld
{
    /// <summary>
    /// ParentControlDesigner makes the designer treat this control as a container, so child
    /// controls can be dropped onto it and onto derived editors.
    /// </summary>
    [Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(IDesigner))]
    public class WeldBevelRegionParams : UserControl
    {
        /// <summary>
        /// Set on mouse-down and cleared on mouse-up; while true, the icon under _ptMouse is drawn
        /// with its pressed frame.
        /// </summary>
        private bool _blnMouseDown = false;
        private Point _ptMouse;
        /// <summary>
        /// The parameterless constructor leaves this null, so only the other constructor supplies a
        /// region.
        /// </summary>
        private WeldBevelRegion _Region;
        public System.Windows.Forms.CheckBox chkAsymmetric;
        private System.ComponentModel.IContainer components = new System.ComponentModel.Container();

        public event SimpleEventHandler DeleteClicked;
        public event SimpleEventHandler MoveUpClicked;
        public event SimpleEventHandler MoveDownClicked;
        public event SimpleEventHandler ParameterChanged;
        public event SimpleEventHandler ParameterChangedUpdateRegionList;

        public WeldBevelRegionParams()
        {
            // This call is required by the Windows.Forms Designer.
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            InitializeComponent();
            this.BackColor = Color.WhiteSmoke; 
        }

        public WeldBevelRegionParams(WeldBevelRegion Region)
        {
            _Region = Region;

            // This call is required by the Windows.Forms Designer.
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            InitializeComponent();
            // These run after InitializeComponent has created the check box. If Asymmetric is
            // true, setting Checked fires chkAsymmetric_CheckedChanged, which writes the same
            // value back; its events reach no one because nothing has subscribed yet.
            chkAsymmetric.Visible = _Region.AsymmetricAllowed;
            chkAsymmetric.Checked = _Region.Asymmetric;
        }
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkAsymmetric = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // chkAsymmetric
            // 
            this.chkAsymmetric.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkAsymmetric.AutoSize = true;
            this.chkAsymmetric.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkAsymmetric.ForeColor = System.Drawing.Color.Black;
            this.chkAsymmetric.Location = new System.Drawing.Point(266, 0);
            this.chkAsymmetric.Name = "chkAsymmetric";
            this.chkAsymmetric.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.chkAsymmetric.Size = new System.Drawing.Size(79, 17);
            this.chkAsymmetric.TabIndex = 0;
            this.chkAsymmetric.Text = "Asymmetric";
            this.chkAsymmetric.UseVisualStyleBackColor = true;
            this.chkAsymmetric.CheckedChanged += new System.EventHandler(this.chkAsymmetric_CheckedChanged);
            // 
            // WeldBevelRegionParams
            // 
            this.Controls.Add(this.chkAsymmetric);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "WeldBevelRegionParams";
            this.Padding = new System.Windows.Forms.Padding(24, 0, 0, 0);
            this.Size = new System.Drawing.Size(421, 81);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Icon hit and paint rectangles, 16 by 16 at x = 3, stacked down the left padding: delete
        /// at y 18, up at y 36, down at y 54.
        /// </summary>
        private static readonly Rectangle RegionDeleteButton = new Rectangle(3, 18, 16, 16);
        private static readonly Rectangle RegionMoveUpButton = new Rectangle(3, 15 + 21, 16, 16);
        private static readonly Rectangle RegionMoveDownButton = new Rectangle(3, 15 + 21 + 18, 16, 16);
        private bool _blnShowDelete = true;
        private bool _blnShowMove = true;

        public virtual void CopyModelToView()
        {
            // Right-side regions lose the delete and move icons. This never turns them back on,
            // and unlike the properties it does not call Invalidate.
            if (_Region.IsRightSide) _blnShowDelete = _blnShowMove = false;
        }

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Bindable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public override string Text { get; set; }
        public bool ShowDelete { get { return _blnShowDelete; } set { _blnShowDelete = value; Invalidate(); } }
        public bool ShowMove { get { return _blnShowMove; } set { _blnShowMove = value; Invalidate(); } }
        public WeldBevelRegion WeldBevelRegion { get { return _Region; } }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.FillRectangle(new SolidBrush(BackColor), ClientRectangle);

            if (_blnShowDelete) {
                if (_blnMouseDown && RegionDeleteButton.Contains(_ptMouse)) {
                    // Each icon image holds two 16-pixel frames stacked vertically; the source
                    // rectangle at y 16 picks the pressed frame, and y 0 the normal one.
                    e.Graphics.DrawImage(ZennoRia.Properties.Resources.RoundRemove, RegionDeleteButton, new Rectangle(0, 16, 16, 16), GraphicsUnit.Pixel);
                } else {
                    e.Graphics.DrawImage(ZennoRia.Properties.Resources.RoundRemove, RegionDeleteButton, new Rectangle(0, 0, 16, 16), GraphicsUnit.Pixel);
                }
            }

            if (_blnShowMove) {
                if (_blnMouseDown && RegionMoveUpButton.Contains(_ptMouse)) {
                    e.Graphics.DrawImage(ZennoRia.Properties.Resources.RoundUp, RegionMoveUpButton, new Rectangle(0, 16, 16, 16), GraphicsUnit.Pixel);
                } else {
                    e.Graphics.DrawImage(ZennoRia.Properties.Resources.RoundUp, RegionMoveUpButton, new Rectangle(0, 0, 16, 16), GraphicsUnit.Pixel);
                }
                if (_blnMouseDown && RegionMoveDownButton.Contains(_ptMouse)) {
                    e.Graphics.DrawImage(ZennoRia.Properties.Resources.RoundDown, RegionMoveDownButton, new Rectangle(0, 16, 16, 16), GraphicsUnit.Pixel);
                } else {
                    e.Graphics.DrawImage(ZennoRia.Properties.Resources.RoundDown, RegionMoveDownButton, new Rectangle(0, 0, 16, 16), GraphicsUnit.Pixel);
                }
            }

            using (var font = new Font("Tahoma", 9f, FontStyle.Bold)) {
                e.Graphics.DrawString(Text, font, Brushes.Gray, 2, 2); 
            }
            // A white line on the top edge and a dark gray line on the bottom row separate stacked
            // panels.
            e.Graphics.DrawLine(Pens.White, 0, 0, Width, 0);
            e.Graphics.DrawLine(Pens.DarkGray, 0, Height - 1, Width, Height - 1);
        }

        protected void RaiseParameterChanged()
        {
            // Protected so derived editors can report their own parameter edits through the same
            // event.
            ParameterChanged?.Invoke(this);
        }

        /// <summary>
        /// The tallest a region may be, the piece thickness; editors with a height slider cap it.
        /// </summary>
        public virtual float MaxHeightValue { set { } }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Only records the point without repainting, so the pressed look changes only on
            // mouse-down and mouse-up.
            _ptMouse = e.Location;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Invalidate makes OnPaint redraw the icon under the last move point with its pressed
            // frame.
            _blnMouseDown = true;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // The hit-test uses the point from the last OnMouseMove, not the mouse-up location.
            // Icons hidden by ShowDelete or ShowMove are skipped here.
            if (_blnShowDelete && RegionDeleteButton.Contains(_ptMouse)) {
                DeleteClicked?.Invoke(this);
            } else if (_blnShowMove && RegionMoveUpButton.Contains(_ptMouse)) {
                MoveUpClicked?.Invoke(this);
            } else if (_blnShowMove && RegionMoveDownButton.Contains(_ptMouse))
                MoveDownClicked?.Invoke(this);
            // Cleared after the click events, then repainted so every icon returns to its normal
            // frame.
            _blnMouseDown = false;
            Invalidate();
        }

        private void chkAsymmetric_CheckedChanged(object sender, EventArgs e)
        {
            // The region is updated before either event is raised, so handlers read the new
            // Asymmetric value; ParameterChangedUpdateRegionList fires second, after
            // ParameterChanged.
            _Region.Asymmetric = chkAsymmetric.Checked;
            RaiseParameterChanged();
            ParameterChangedUpdateRegionList?.Invoke(this);
        }
    }
}

namespace SYTAREX.UI.Misc
{
    partial class FilteredList
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private System.Windows.Forms.Panel filterPanel;
        private SYTAREX.UI.Plastic.ToolButton btnFilterRows;
        private System.Windows.Forms.TextBox txtFilterRows;
        internal SYTAREX.UI.Graphite.GraphiteTree list;
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilteredList));
            this.filterPanel = new System.Windows.Forms.Panel();
            this.btnFilterRows = new SYTAREX.UI.Plastic.ToolButton();
            this.txtFilterRows = new System.Windows.Forms.TextBox();
            this.list = new SYTAREX.UI.Graphite.GraphiteTree();
            this.filterPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // filterPanel
            // 
            this.filterPanel.Controls.Add(this.btnFilterRows);
            this.filterPanel.Controls.Add(this.txtFilterRows);
            this.filterPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.filterPanel.Location = new System.Drawing.Point(0, 0);
            this.filterPanel.Name = "filterPanel";
            this.filterPanel.Size = new System.Drawing.Size(346, 24);
            this.filterPanel.TabIndex = 6;
            // 
            // btnFilterRows
            // 
            this.btnFilterRows.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Normal;
            this.btnFilterRows.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.RowFull;
            this.btnFilterRows.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
            this.btnFilterRows.Checked = false;
            this.btnFilterRows.CustomDraw = null;
            this.btnFilterRows.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnFilterRows.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnFilterRows.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.Always;
            this.btnFilterRows.DropDownControl = null;
            this.btnFilterRows.DropDownMenu = null;
            this.btnFilterRows.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btnFilterRows.Image = global::SYTAREX.UI.Properties.Resources.FilterClear;
            this.btnFilterRows.Location = new System.Drawing.Point(322, 0);
            this.btnFilterRows.Margin = new System.Windows.Forms.Padding(2);
            this.btnFilterRows.MaximumSize = new System.Drawing.Size(200, 22);
            this.btnFilterRows.MinimumSize = new System.Drawing.Size(24, 22);
            this.btnFilterRows.Name = "btnFilterRows";
            this.btnFilterRows.ShowArrow = false;
            this.btnFilterRows.ShowDisabledBackground = true;
            this.btnFilterRows.Size = new System.Drawing.Size(24, 22);
            this.btnFilterRows.TabIndex = 1;
            this.btnFilterRows.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
            this.btnFilterRows.Click += new System.EventHandler(this.btnFilterRows_Click);
            // 
            // txtFilterRows
            // 
            this.txtFilterRows.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtFilterRows.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFilterRows.Location = new System.Drawing.Point(0, 0);
            this.txtFilterRows.Margin = new System.Windows.Forms.Padding(0);
            this.txtFilterRows.Name = "txtFilterRows";
            this.txtFilterRows.Size = new System.Drawing.Size(346, 29);
            this.txtFilterRows.TabIndex = 0;
            this.txtFilterRows.TextChanged += new System.EventHandler(this.txtFilterRows_TextChanged);
            // 
            // list
            // 
            this.list.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.list.Dock = System.Windows.Forms.DockStyle.Fill;
            this.list.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
            this.list.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.list.FullRowSelect = true;
            this.list.GlyphChecked = ((System.Drawing.Bitmap)(resources.GetObject("list.GlyphChecked")));
            this.list.GlyphUnChecked = ((System.Drawing.Bitmap)(resources.GetObject("list.GlyphUnChecked")));
            this.list.HideSelection = false;
            this.list.HilightBackground = System.Drawing.Color.RoyalBlue;
            this.list.HilightText = System.Drawing.Color.White;
            this.list.ImageIndex = 0;
            this.list.Location = new System.Drawing.Point(0, 24);
            this.list.Name = "list";
            this.list.SelectedImageIndex = 0;
            this.list.Selecting = false;
            this.list.ShowLines = false;
            this.list.ShowPlusMinus = false;
            this.list.ShowRootLines = false;
            this.list.Size = new System.Drawing.Size(346, 495);
            this.list.TabIndex = 8;
            this.list.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.list_NodeMouseClick);
            // 
            // FilteredList
            // 
            this.Controls.Add(this.list);
            this.Controls.Add(this.filterPanel);
            this.Name = "FilteredList";
            this.Size = new System.Drawing.Size(346, 519);
            this.filterPanel.ResumeLayout(false);
            this.filterPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}

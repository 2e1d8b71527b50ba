using System;

namespace ZennoRia
{
   partial class frmApplication
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmApplication));
            this.viewBeamTool = new ZennoRia.BeamToolView();
            this.timerAutoUpdateCheck = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // viewBeamTool
            // 
            this.viewBeamTool.Dock = System.Windows.Forms.DockStyle.Fill;
            this.viewBeamTool.Location = new System.Drawing.Point(0, 0);
            this.viewBeamTool.Name = "viewBeamTool";
            this.viewBeamTool.ShowMenubar = true;
            this.viewBeamTool.ShowPieceDimensions = true;
            this.viewBeamTool.ShowPieceIndexOffset = true;
            this.viewBeamTool.ShowStatusbar = true;
            this.viewBeamTool.ShowToolbar = true;
            this.viewBeamTool.Size = new System.Drawing.Size(1502, 806);
            this.viewBeamTool.StartupWorkspace = null;
            this.viewBeamTool.TabIndex = 0;
            this.viewBeamTool.WorkspaceChanged += new ZennoRia.WorkspaceChangedDelegate(this.BeamToolViewWorkspaceChanged);
            // 
            // timerAutoUpdateCheck
            // 
            this.timerAutoUpdateCheck.Tick += new System.EventHandler(this.timerAutoUpdateCheck_Tick);
            // 
            // frmApplication
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1502, 806);
            this.Controls.Add(this.viewBeamTool);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(600, 300);
            this.Name = "frmApplication";
            this.Text = "frmApplication";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmApplication_FormClosing);
            this.Load += new System.EventHandler(this.frmApplication_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private BeamToolView viewBeamTool;
        public System.Windows.Forms.Timer timerAutoUpdateCheck;
    }
}

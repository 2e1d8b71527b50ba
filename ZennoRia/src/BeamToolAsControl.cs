/*
 * Defines a Windows Forms user control with no child controls. Its two RunBeamTool overloads are
 * its entry points, and the parameterless one forwards to the overload that takes an argument
 * array.
 */
using System.ComponentModel;
using System.Windows.Forms;
using SYTAREX.Services;
using SYTAREX.UI;
using SYTAREX.UI.Popups;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Plastic;


namespace ZennoRia
{
    public class BeamToolAsControl : UserControl
    {
        #region Instance & Construction

        private System.ComponentModel.IContainer components = null;

        public BeamToolAsControl()
        {
            InitializeComponent();
        }

        #endregion

        #region RunBeamTool

        public void RunBeamTool()
        {
            // Passing an empty array rather than null means the array overload always receives a
            // non-null argument.
            RunBeamTool(new string[] { });
        }

        public void RunBeamTool(string[] args)
        {
        }

        #endregion

        #region Form Handling

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is assigned only in InitializeComponent. When disposing is
            // false, managed cleanup is skipped and only the base class runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// AutoScaleMode None keeps the designer's pixel sizes unscaled on displays with other DPI
        /// or font settings.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        }

        #endregion
    }
}

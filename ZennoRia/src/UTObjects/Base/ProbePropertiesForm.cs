using System;
using System.Windows.Forms;
using SYTAREX.UI;
using SYTAREX.UI.Graphite;

namespace ZennoRia.UTObjects.Base
{
    /// <summary>
    /// Base of the probe configuration forms (PA and UT): holds the probe, copies between it and
    /// the controls, and redraws after each edit. The subclasses' designers create the controls;
    /// the help provider is shared by all of them.
    /// </summary>
    public class ProbePropertiesForm : TransparentMoveForm
    {
        protected System.ComponentModel.IContainer components = null;
        protected SYTAREX.UI.Popups.SuperTooltip toolTipProvider;
        protected HelpProvider theHelpProvider = new HelpProvider() { HelpNamespace = "ZennoRia.chm" };
        protected ProbeBase _Probe;

        /// <summary>Raised after the form has written an edit into the probe.</summary>
        public event BasicEventHandler ProbeValueChanged;

        public ProbeBase Probe
        {
            get { return _Probe; }
            set { _Probe = value; }
        }

        protected void OnProbeValueChanged()
        {
            ProbeValueChanged?.Invoke();
        }

        public void RequestRender()
        {
            Controller.RequestRender();
            UpdateCalculatedParameters();
        }

        /// <summary>
        /// The handler the designers wire to the value controls: the controls are written into the
        /// probe, the probe's listeners are told, and the drawing is redone.
        /// </summary>
        protected void UpdateDrawing(object sender, EventArgs e)
        {
            CopyUIToModel();
            OnProbeValueChanged();
            RequestRender();
        }

        public virtual void CopyModelToUI() { }

        public virtual void CopyUIToModel() { }

        public virtual void UpdateCalculatedParameters() { }

        public virtual void UpdateParameterBounds() { }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        public virtual void UpdateReadoutUnits()
        {
            UpdateReadoutUnits(this);
        }

        private void UpdateReadoutUnits(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                UpdateReadoutUnits(c);
                if (c is SpinSlider)
                {
                    (c as SpinSlider).UpdateUnitState();
                    c.Invalidate();
                }
            }
        }
    }
}

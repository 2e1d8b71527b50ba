/*
 * Shows a probe's front position, front Y and side position in three spin sliders and keeps a
 * ProbePropertiesPopup, created on first use, in step with them. The sliders are re-read from the
 * probe after the popover closes. Before it opens, the controller is asked to close probe property
 * popovers and the popup is refreshed. Unit changes are passed on to the popup.
 */
using System.Windows.Forms;

using SYTAREX.UI.Graphite;

using SYTAREX.UI.Popups;

namespace ZennoRia.UTObjects.Base
{
    public partial class ProbeReadoutPanel : ProbePanel
    {
        public ProbeReadoutPanel()
        {
            InitializeComponent();

        }

        protected internal ProbePropertiesPopup ProbeProperties
        {
            get {
                // On first access the content is loaded and given this panel's probe before it is
                // returned.
                if (_content == null) {
                    LoadContents();
                    (_content as ProbePropertiesPopup).Probe = _probe;
                }
                return (ProbePropertiesPopup)_content;
            }
        }

        public override void UpdateReadouts()
        {
            // With no probe, neither the sliders nor the popup are touched.
            if (Probe == null) return;

            this.valFrontPosition.Value = Probe.FrontPosition;
            this.valFrontY.Value = Probe.FrontY;
            this.valSidePosition.Value = Probe.SidePosition;

            ProbeProperties.UpdateReadout();
        }

        protected override void OnBeforePopoverOpen()
        {
            base.OnBeforePopoverOpen();

            Controller.CloseProbePropertyPopovers();

            (Content as ProbePropertiesPopup).UpdateReadout();
        }

        protected override void OnAfterPopoverClosed()
        {
            base.OnAfterPopoverClosed();

            // Re-reads the probe so the sliders match its values once the popover is gone.
            UpdateReadouts();
        }

        protected override void OnContentLoad()
        {
            base.OnContentLoad();

            ProbeProperties.LoadProbe();
        }

        private void infoTip_PopupOpening(InfoTip sender)
        {
            // Clearing first keeps each opening from adding to the previous tip's content.
            sender.Clear();
            Probe.BuildInfoTip(sender);
        }

        public override void UpdateReadoutUnits()
        {
            base.UpdateReadoutUnits();

            ProbeProperties.UpdateReadoutUnits();
        }
    }
}

/*
 * Declares what a phased-array beamset window must offer. It can be shown with an owner, moved and
 * closed, and asked to load, save or recompute beamset values, refresh parameter bounds and redraw
 * readout units.
 */
using ZennoRia.PA;
using ZennoRia.UTObjects;
using System.Drawing;
using System.Windows.Forms;

namespace ZennoRia.UTObjects.PhasedArray
{
    internal interface IBeamForm
    {
        PABeamset Beamset { get; set; }

        bool Visible { get; set; }
        Point Location { get; set; }
        void Show(IWin32Window owner);
        void Close();

        void RequestRender();

        void LoadBeamsetProperties();
        void SaveBeamsetProperties();
        void UpdateCalculatedProperties();

        void UpdateParameterBounds();

        void UpdateReadoutUnits();
        void UpdateReadoutUnits(Control Parent);
    }
}

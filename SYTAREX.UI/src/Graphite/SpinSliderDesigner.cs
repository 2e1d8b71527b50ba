using System.Windows.Forms.Design;

namespace SYTAREX.UI.Graphite
{
    /// <summary>
    /// Designer of the one-line spin controls: their height is fixed, so only the left and right
    /// edges can be dragged.
    /// </summary>
    public class SpinSliderDesigner : ControlDesigner
    {
        public override SelectionRules SelectionRules
        {
            get
            {
                return SelectionRules.Moveable | SelectionRules.Visible | SelectionRules.LeftSizeable | SelectionRules.RightSizeable;
            }
        }
    }
}

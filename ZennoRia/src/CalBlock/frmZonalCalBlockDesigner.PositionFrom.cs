/*
 * Handles a change of the position-reference radio buttons by shifting every calibration-block
 * target by the upstream wing plus center length, unless auto positioning is on. The old origin is
 * read from _calBlock.PositionFrom before the shift, and ParameterChanged then runs in every case.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using ZennoRia.CalBlock;

namespace ZennoRia.CalBlock
{
    public partial class frmZonalCalBlockDesigner : Form
    {
        private void PositionFromChanged(object sender, EventArgs e)
        {
            // Skipped while _initializing is set, so setting up the controls moves no targets.
            if (_initializing) return;
            var rdo = sender as RadioButton;
            // Switching radio buttons raises the event for both the cleared and the newly checked
            // button, and only the checked one goes on, so the shift is applied once.
            if (rdo != null && !rdo.Checked) return;

            if (_calBlock.AutoPositioning)
            {
                // cannot change position from as when auto position is checked
            }
            else
            {
                // Calculate how the targets should move if from position was changed
                var origin = _calBlock.PositionFrom;
                // When neither Center nor US is checked, DS is taken.
                var updatedOrigin = rdoCenter.Checked ? PositionFrom.Center : rdoUSEdge.Checked ? PositionFrom.US : PositionFrom.DS;
                var positionAdjustment = 0.0;

                // With USWingLength 2 and USCenterLength 3, US to Center gives -5 and Center to US
                // gives +5. Pairs not listed, such as US to DS, leave 0.
                if (origin == PositionFrom.US && updatedOrigin == PositionFrom.Center)
                    positionAdjustment = -(_calBlock.USWingLength + _calBlock.USCenterLength);
                else if (origin == PositionFrom.Center && updatedOrigin == PositionFrom.US)
                    positionAdjustment = _calBlock.USWingLength + _calBlock.USCenterLength;
                else if (origin == PositionFrom.Center && updatedOrigin == PositionFrom.DS)
                    positionAdjustment = _calBlock.USWingLength + _calBlock.USCenterLength;
                else if (origin == PositionFrom.DS && updatedOrigin == PositionFrom.Center)
                    positionAdjustment = -(_calBlock.USWingLength + _calBlock.USCenterLength);

                foreach (var target in _calBlock.AllTargets)
                    target.Position += positionAdjustment;
            }

            ParameterChanged(sender, e);
        }

        private void cmdMiscVisible_Click(object sender, EventArgs e)
        {

        }
    }
}

using System;
using System.Windows.Forms;
using System.Data.SQLite;
using SYTAREX.UI;
using SYTAREX.UI.Plastic;
using SYTAREX.UI.Graphite;

namespace ZennoRia
{
    public partial class frmPieceEditor : TransparentMoveForm
    {
        
        //Control overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private void cmdSlopeEditTopLeft_Click(System.Object sender, System.EventArgs e)
        {
            _SlopeEditMode = SlopeEditModes.TopLeft;
            UpdateSlopeState();
        }
        private void cmdSlopeEditTopRight_Click(System.Object sender, System.EventArgs e)
        {
            _SlopeEditMode = SlopeEditModes.TopRight;
            UpdateSlopeState();
        }

        private void cmdSlopeEditBottomLeft_Click(System.Object sender, System.EventArgs e)
        {
            _SlopeEditMode = SlopeEditModes.BottomLeft;
            UpdateSlopeState();
        }
        

        
        private void cmdSlopeEditBottomRight_Click(System.Object sender, System.EventArgs e)
        {
            _SlopeEditMode = SlopeEditModes.BottomRight;
            UpdateSlopeState();
        }
        

        private void UpdateReadouts()
        {
            valSlopeAngle.Value = (float) MiraRa.esgMath.Angle(valSlopeWidth.Value, valSlopeHeight.Value);
        }
        private void CopyTopLeftFromTopRight()
        {
            Controller.Document.SubjectPiece.SlopeTopLeftOffset = Controller.Document.SubjectPiece.SlopeTopRightOffset;
            Controller.Document.SubjectPiece.SlopeTopLeftWidth = Controller.Document.SubjectPiece.SlopeTopRightWidth;
            Controller.Document.SubjectPiece.SlopeTopLeftHeight = Controller.Document.SubjectPiece.SlopeTopRightHeight;

        }
            
        private void CopyTopLeftFromBottomLeft()
        {
            Controller.Document.SubjectPiece.SlopeTopLeftOffset = Controller.Document.SubjectPiece.SlopeBottomLeftOffset;
            Controller.Document.SubjectPiece.SlopeTopLeftWidth = Controller.Document.SubjectPiece.SlopeBottomLeftWidth;
            Controller.Document.SubjectPiece.SlopeTopLeftHeight = Controller.Document.SubjectPiece.SlopeBottomLeftHeight;

        }

        private void CopyTopRightFromTopLeft()
        {
            Controller.Document.SubjectPiece.SlopeTopRightOffset = Controller.Document.SubjectPiece.SlopeTopLeftOffset;
            Controller.Document.SubjectPiece.SlopeTopRightWidth = Controller.Document.SubjectPiece.SlopeTopLeftWidth;
            Controller.Document.SubjectPiece.SlopeTopRightHeight = Controller.Document.SubjectPiece.SlopeTopLeftHeight;
        }

        private void CopyTopRightFromBottomRight()
        {
            Controller.Document.SubjectPiece.SlopeTopRightOffset = Controller.Document.SubjectPiece.SlopeBottomRightOffset;
            Controller.Document.SubjectPiece.SlopeTopRightWidth = Controller.Document.SubjectPiece.SlopeBottomRightWidth;
            Controller.Document.SubjectPiece.SlopeTopRightHeight = Controller.Document.SubjectPiece.SlopeBottomRightHeight;
        }
        
        private void CopyBottomRightFromTopRight()
        {
            Controller.Document.SubjectPiece.SlopeBottomRightOffset = Controller.Document.SubjectPiece.SlopeTopRightOffset;
            Controller.Document.SubjectPiece.SlopeBottomRightWidth = Controller.Document.SubjectPiece.SlopeTopRightWidth;
            Controller.Document.SubjectPiece.SlopeBottomRightHeight = Controller.Document.SubjectPiece.SlopeTopRightHeight;
        }

        private void CopyBottomRightFromBottomLeft()
        {
            Controller.Document.SubjectPiece.SlopeBottomRightOffset = Controller.Document.SubjectPiece.SlopeBottomLeftOffset;
            Controller.Document.SubjectPiece.SlopeBottomRightWidth = Controller.Document.SubjectPiece.SlopeBottomLeftWidth;
            Controller.Document.SubjectPiece.SlopeBottomRightHeight = Controller.Document.SubjectPiece.SlopeBottomLeftHeight;
        
        }

        private void CopyBottomLeftFromBottomRight()
        {
            Controller.Document.SubjectPiece.SlopeBottomLeftOffset = Controller.Document.SubjectPiece.SlopeBottomRightOffset;
            Controller.Document.SubjectPiece.SlopeBottomLeftWidth = Controller.Document.SubjectPiece.SlopeBottomRightWidth;
            Controller.Document.SubjectPiece.SlopeBottomLeftHeight = Controller.Document.SubjectPiece.SlopeBottomRightHeight;
        }

        private void CopyBottomLeftFromTopLeft()
        {
            Controller.Document.SubjectPiece.SlopeBottomLeftOffset = Controller.Document.SubjectPiece.SlopeTopLeftOffset;
            Controller.Document.SubjectPiece.SlopeBottomLeftWidth = Controller.Document.SubjectPiece.SlopeTopLeftWidth;
            Controller.Document.SubjectPiece.SlopeBottomLeftHeight = Controller.Document.SubjectPiece.SlopeTopLeftHeight;
        }

        private void SlopeChanged(object sender, System.EventArgs e)
        {

            if (_SlopeEditMode == SlopeEditModes.TopLeft)
            {
                Controller.Document.SubjectPiece.SlopeTopLeftOffset = valSlopeOffset.Value;
                Controller.Document.SubjectPiece.SlopeTopLeftWidth = valSlopeWidth.Value;
                Controller.Document.SubjectPiece.SlopeTopLeftHeight = valSlopeHeight.Value;

                if (Controller.Document.SubjectPiece.SlopeLinkTop)
                {
                    CopyTopRightFromTopLeft();
                    if (Controller.Document.SubjectPiece.SlopeLinkRight)
                    {
                        CopyBottomRightFromTopRight();
                        if (Controller.Document.SubjectPiece.SlopeLinkBottom)
                            CopyBottomLeftFromBottomRight();
                    }
                }
                if (Controller.Document.SubjectPiece.SlopeLinkLeft)
                {
                    CopyBottomLeftFromTopLeft();
                    if (Controller.Document.SubjectPiece.SlopeLinkBottom)
                    {
                        CopyBottomRightFromBottomLeft();
                        if (Controller.Document.SubjectPiece.SlopeLinkRight)
                            CopyTopRightFromBottomRight();
                    }
                }
            }
            else if (_SlopeEditMode == SlopeEditModes.TopRight)
            {
                Controller.Document.SubjectPiece.SlopeTopRightOffset = valSlopeOffset.Value;
                Controller.Document.SubjectPiece.SlopeTopRightWidth = valSlopeWidth.Value;
                Controller.Document.SubjectPiece.SlopeTopRightHeight = valSlopeHeight.Value;

                if (Controller.Document.SubjectPiece.SlopeLinkTop)
                {
                    CopyTopLeftFromTopRight();
                    if (Controller.Document.SubjectPiece.SlopeLinkLeft)
                    {
                        CopyBottomLeftFromTopLeft();
                        if (Controller.Document.SubjectPiece.SlopeLinkBottom)
                            CopyBottomRightFromBottomLeft();
                    }
                }
                if (Controller.Document.SubjectPiece.SlopeLinkRight)
                {
                    CopyBottomRightFromTopRight();
                    if (Controller.Document.SubjectPiece.SlopeLinkBottom)
                    {
                        CopyBottomLeftFromBottomRight();
                        if (Controller.Document.SubjectPiece.SlopeLinkLeft)
                            CopyTopLeftFromBottomLeft();
                    }
                }
            }

            else if (_SlopeEditMode == SlopeEditModes.BottomLeft)
            {
                Controller.Document.SubjectPiece.SlopeBottomLeftOffset = valSlopeOffset.Value;
                Controller.Document.SubjectPiece.SlopeBottomLeftWidth = valSlopeWidth.Value;
                Controller.Document.SubjectPiece.SlopeBottomLeftHeight = valSlopeHeight.Value;

                if (Controller.Document.SubjectPiece.SlopeLinkBottom)
                {
                    CopyBottomRightFromBottomLeft();
                    if (Controller.Document.SubjectPiece.SlopeLinkRight)
                    {
                        CopyTopRightFromBottomRight();
                        if (Controller.Document.SubjectPiece.SlopeLinkTop)
                            CopyTopLeftFromTopRight();
                    }
                }
                if (Controller.Document.SubjectPiece.SlopeLinkLeft)
                {
                    CopyTopLeftFromBottomLeft();
                    if (Controller.Document.SubjectPiece.SlopeLinkTop)
                    {
                        CopyTopRightFromTopLeft();
                        if (Controller.Document.SubjectPiece.SlopeLinkRight)
                            CopyBottomRightFromTopRight();
                    }
                }

            }
            else if (_SlopeEditMode == SlopeEditModes.BottomRight)
            {
                Controller.Document.SubjectPiece.SlopeBottomRightOffset = valSlopeOffset.Value;
                Controller.Document.SubjectPiece.SlopeBottomRightWidth = valSlopeWidth.Value;
                Controller.Document.SubjectPiece.SlopeBottomRightHeight = valSlopeHeight.Value;

                if (Controller.Document.SubjectPiece.SlopeLinkBottom)
                {
                    CopyBottomLeftFromBottomRight();
                    if (Controller.Document.SubjectPiece.SlopeLinkLeft)
                    {
                        CopyTopLeftFromBottomLeft();
                        if (Controller.Document.SubjectPiece.SlopeLinkTop)
                            CopyTopRightFromTopLeft();
                    }
                }
                if (Controller.Document.SubjectPiece.SlopeLinkRight)
                {
                    CopyTopRightFromBottomRight();
                    if (Controller.Document.SubjectPiece.SlopeLinkTop)
                    {
                        CopyTopLeftFromTopRight();
                        if (Controller.Document.SubjectPiece.SlopeLinkLeft)
                            CopyBottomLeftFromTopLeft();
                    }
                }
                
            }
            UpdateReadouts();
            Controller.RequestRender();
            Controller.BroadcastUpdateCalculatedProperties();
        }
        private void cmdLinkSlopeTop_Click(System.Object sender, System.EventArgs e)
        {
            Controller.Document.SubjectPiece.SlopeLinkTop = !Controller.Document.SubjectPiece.SlopeLinkTop;

            if (cmdSlopeEditTopRight.Checked)
                CopyTopLeftFromTopRight();
            else
                CopyTopRightFromTopLeft();

            UpdateSlopeState();
            SlopeChanged(sender, e);
        }
        
        private void cmdLinkSlopeRight_Click(System.Object sender, System.EventArgs e)
        {
            Controller.Document.SubjectPiece.SlopeLinkRight = !Controller.Document.SubjectPiece.SlopeLinkRight;

            if (cmdSlopeEditBottomRight.Checked)
                CopyTopRightFromBottomRight();
            else
                CopyBottomRightFromTopRight();

            UpdateSlopeState();
            SlopeChanged(sender, e);
        }
        
        private void cmdLinkSlopeBottom_Click(System.Object sender, System.EventArgs e)
        {
            Controller.Document.SubjectPiece.SlopeLinkBottom = !Controller.Document.SubjectPiece.SlopeLinkBottom;

            if (cmdSlopeEditBottomRight.Checked)
                CopyBottomLeftFromBottomRight();
            else
                CopyBottomRightFromBottomLeft();

            UpdateSlopeState();
            SlopeChanged(sender, e);
        }
        
        private void cmdLinkSlopeLeft_Click(System.Object sender, System.EventArgs e)
        {
            Controller.Document.SubjectPiece.SlopeLinkLeft = !Controller.Document.SubjectPiece.SlopeLinkLeft;

            if (cmdSlopeEditBottomLeft.Checked)
                CopyTopLeftFromBottomLeft();
            else
                CopyBottomLeftFromTopLeft();

            UpdateSlopeState();
            SlopeChanged(sender, e);
        }

        private void cmdPieceThickness_Click(System.Object sender, System.EventArgs e)
        {
            Controller.View.ShowPieceDimensions = cmdPieceThickness.Checked;
        }

        private void cmdPieceIndexOffset_Click(System.Object sender, System.EventArgs e)
        {
            Controller.View.ShowPieceIndexOffset = cmdPieceIndexOffset.Checked;
        }

        private void SlopeMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Controller.Document.SubjectPiece.ShowSlopeDims = true;
            Controller.RequestRender();
        }

        private void SlopeMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Controller.Document.SubjectPiece.ShowSlopeDims = false;
            Controller.RequestRender();
        }

        private void modePlate_Click(object sender, EventArgs e)
        {
            Controller.View.SetPieceMode(PieceTypeEnum.Plate);
            ResizeForm();
        }

        private void modeAxial_Click(object sender, EventArgs e)
        {
            Controller.View.SetPieceMode(PieceTypeEnum.Axial);
            ResizeForm();
        }

        private void modeCircumferential_Click(object sender, EventArgs e)
        {
            Controller.View.SetPieceMode(PieceTypeEnum.Circumferential);
            ResizeForm();
        }

        private void modeCustom_Click(object sender, EventArgs e)
        {
            Controller.View.SetPieceMode(PieceTypeEnum.Custom);
            ResizeForm();
        }

        private void modeT_Click(object sender, EventArgs e)
        {
            Controller.View.SetPieceMode(PieceTypeEnum.T);
            ResizeForm();
        }

        private void BackerBarChanged(object sender, EventArgs e)
        {
            Controller.Document.SubjectPiece.BackerBarWidth = valBackerWidth.Value;
            Controller.Document.SubjectPiece.BackerBarThickness =
                valBackerThickness.Value;
            Controller.BroadcastPieceParameterChanged();

            RefreshPieceModeLayout();
        }
        
        public void UpdateView()
        {
            CopyModelToView();
        }

        private void chkSlopes_CheckedChanged(object sender, EventArgs e)
        {
            Controller.Document.SubjectPiece.SlopesShow = grpThickness.Checked;
            Controller.RequestRender();
            RefreshPieceModeLayout();
        }

        private void BackingMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Controller.Document.SubjectPiece.ShowBackingDims = true;
            Controller.RequestRender();
        }

        private void BackingMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Controller.Document.SubjectPiece.ShowBackingDims = false;
            Controller.RequestRender();
        }

        private void valTBevelLeftHeight_Changed(object sender, EventArgs e)
        {
            if (chkBevelLock.Checked) valTBevelRightHeight.Value = valTBevelLeftHeight.Value;
            TriggerUpdate(sender, e);
        }
        private void valTBevelLeftAngle_Changed(object sender, EventArgs e)
        {
            if (chkBevelLock.Checked) valTBevelRightAngle.Value = valTBevelLeftAngle.Value;
            TriggerUpdate(sender, e);
        }
        private void valTBevelLeftCap_Changed(object sender, EventArgs e)
        {
            if (chkBevelLock.Checked) valTBevelRightCap.Value = valTBevelLeftCap.Value;
            TriggerUpdate(sender, e);
        }
        private void valTBevelRightHeight_Changed(object sender, EventArgs e)
        {
            if (chkBevelLock.Checked) valTBevelLeftHeight.Value = valTBevelRightHeight.Value;
            TriggerUpdate(sender, e);
        }
        private void valTBevelRightAngle_Changed(object sender, EventArgs e)
        {
            if (chkBevelLock.Checked) valTBevelLeftAngle.Value = valTBevelRightAngle.Value;
            TriggerUpdate(sender, e);
        }
        private void valTBevelRightCap_Changed(object sender, EventArgs e)
        {
            if (chkBevelLock.Checked) valTBevelLeftCap.Value = valTBevelRightCap.Value;
            TriggerUpdate(sender, e);
        }
        private void chkBevelLock_Click(object sender, EventArgs e)
        {
            chkBevelLock.Checked = !chkBevelLock.Checked;
            TriggerUpdate(sender, e);
        }

        private void cmdTPlateLeft_Click(object sender, EventArgs e)
        {
            cmdTPlateLeft.Checked = true;
            cmdTPlateCenter.Checked = false;
            cmdTPlateRight.Checked = false;
            TriggerUpdate(sender, e);
        }

        private void cmdTPlateCenter_Click(object sender, EventArgs e)
        {
            cmdTPlateLeft.Checked = false;
            cmdTPlateCenter.Checked = true;
            cmdTPlateRight.Checked = false;
            TriggerUpdate(sender, e);
        }

        private void cmdTPlateRight_Click(object sender, EventArgs e)
        {
            cmdTPlateLeft.Checked = false;
            cmdTPlateCenter.Checked = false;
            cmdTPlateRight.Checked = true;
            TriggerUpdate(sender, e);
        }

        private void chkClad_CheckedChanged(object sender, EventArgs e)
        {
            RefreshPieceModeLayout();
            TriggerUpdate(sender, e);
        }

        private void ExpandedStateChanged(object Sender)
        {
            RefreshPieceModeLayout();
        }

        private void groupBacker_CheckChanged(object Sender)
        {
            Controller.Document.SubjectPiece.BackerBarShow = groupBacker.Checked;
            Controller.BroadcastPieceParameterChanged();
            RefreshPieceModeLayout();
        }

        private void grpClad_CheckChanged(object Sender)
        {
            Controller.Document.SubjectPiece.CladShow = grpClad.Checked;
            Controller.BroadcastPieceParameterChanged();
            RefreshPieceModeLayout();
        }

        private void grpThickness_CheckChanged(object Sender)
        {
            Controller.Document.SubjectPiece.SlopesShow = grpThickness.Checked;
            Controller.RequestRender();
            RefreshPieceModeLayout();
        }

        private void frmPieceEditor_Activated(object sender, System.EventArgs e)
        {
            RefreshPieceModeLayout();
        }
    }

}

using MiraRa._3D;

namespace MiraRa
{
    /// <summary>
    /// One rendered beam as the beam-tree readouts see it (ZennoRia.PA.PABeam is one): its trees,
    /// the nodes where it meets and enters the piece, its probe frame, its angles and spread, and
    /// the near-field rules of its beamset.
    /// </summary>
    public interface IBeamTreeContext
    {
        VelocityModes VelocityMode { get; }
        esgPoint ProbeBottomFrontRequestedValues { get; }

        BeamTree BeamTree { get; }
        BeamTree CatchBeamTree { get; }

        double RefractedAngle { get; }
        double BeamSpreadAngle { get; }
        BeamTree3D BeamSpreadBeam1 { get; }
        BeamTree3D BeamSpreadBeam2 { get; }

        BeamNode GetPieceIntersectNode(BeamTree bt);
        BeamNode3D GetPieceIntersectNode(BeamTree3D bt);

        BeamNode GetFirstInsidePieceNode(BeamTree bt);
        BeamNode3D GetFirstInsidePieceNode(BeamTree3D bt);

        CoordinateFrame GetFrontCenterCoordinateFrame(BeamTree3D bt);
        CoordinateFrame GetFrontCenterCoordinateFrame(BeamTree bt);

        BeamNode GetCatchPieceIntersectNode2D();
        BeamNode3D GetCatchPieceIntersectNode3D();

        double NearFieldCorrected(double beamDistanceBeforePiece, double refractedAngle, double alphaAngle);
        double AlphaAngle(double refractedAngle);
    }
}

/*
 * Angle conversions and ultrasonic-testing formulas: refraction by Snell's law, wavelength, beam
 * spread, and a near-field distance adjusted for a wedge. Also fills a drawing layer between two
 * beam polylines. Angles are in degrees at the interface and radians inside the trigonometry.
 */
using System;

using MiraRa;
using System.Drawing;

public static class utMath
{
    public const bool BOTTOM = false;
    public const bool TOP = true;
    public const double TO_RAD = Math.PI / 180d;
    public const double TO_DEG = 180d / Math.PI;


    /// <summary>
    /// Uses sin(a2) = sin(a1)·V2/V1. For example, 30° with V1 = 1 and V2 = 2 gives asin(1) = 90°. A
    /// ratio above 1 makes Math.Asin return NaN.
    /// </summary>
    public static float RefractedAngle(float Angle1, float Velocity1, float Velocity2)
    {
        return (float)(TO_DEG * Math.Asin(Math.Sin(Angle1 * TO_RAD) * Velocity2 / Velocity1));
    }

    public static float Radians(float Degrees)
    {
        return (float)((float)Degrees * TO_RAD);
    }

    public static double Radians(double Degrees)
    {
        return (double)((double)Degrees * TO_RAD);
    }

    public static float Degrees(float Radians)
    {
        return (float)((float)Radians * TO_DEG);
    }

    public static double Degrees(double Radians)
    {
        return (double)((double)Radians * TO_DEG);
    }

    /// <summary>
    /// The near field is D²f/(4V). Time in the wedge, converted to an equal distance in the piece,
    /// is subtracted, and the wedge distance is added back. For example, D = 10, f = 4, V = 5 gives
    /// 20. A wedge distance of 6 at velocity 3 takes time 2, which is 10 in the piece, so the
    /// result is 10 + 6 = 16.
    /// </summary>
    public static float NearFieldRound(float TransducerDiameter, float TransducerFrequency, float PieceVelocity, float
  WedgeVelocity, float DistanceInWedge)
    {
        float Time = DistanceInWedge / WedgeVelocity;
        float Diff = PieceVelocity * Time;
        float NearField = (float)(Math.Pow(TransducerDiameter, 2d) * TransducerFrequency / (4f * PieceVelocity));
        float InPiece = NearField - Diff;
        return InPiece + DistanceInWedge;
    }

    /// <summary>
    /// Returns the full angle 2·asin(kλ/D) in degrees. With k = 1, V = 6, f = 2 and D = 6, λ is 3
    /// and asin(0.5) = 30°, so the result is 60°. A kλ/D above 1 yields NaN.
    /// </summary>
    public static float BeamSpread(float KFactor, float TransducerDiameter, float TransducerFrequency, float PieceVelocity)
    {
        return (float)(2d * TO_DEG * Math.Asin(KFactor * (Wavelength(TransducerFrequency, PieceVelocity) / TransducerDiameter)));
    }

    public static float Wavelength(float TransducerFrequency, float PieceVelocity)
    {
        return PieceVelocity / TransducerFrequency;
    }

    /// <summary>
    /// Each step i adds a polygon through Beam1[i-1], Beam1[i], Beam2[i] and Beam2[i-1], closed
    /// back to the first point. It also adds one edge line per beam. Three points per beam give 2
    /// polygons and 4 lines. Bounds come from Beam2, so Beam1 needs at least as many points, and
    /// under two points adds nothing.
    /// </summary>
    public static void AddCoverageToLayer(esgLayer Layer, esgPolyline Beam1, esgPolyline Beam2, Color FillColor, Color LineColor)
    {
        esgPolygon B;
        for (int i = 1; i <= Beam2.Points.Count - 1; i++)
        {
            B = new esgPolygon(Beam1.Points[i - 1], Beam1.Points[i], Beam2.Points[i], Beam2.Points[i - 1], Beam1.Points[i - 1]);
            B.FillStyle = new SolidBrush(FillColor);
            B.Color = Color.White;
            Layer.Add(B);
            Layer.Add(new esgLine(LineColor, 1f, Beam1.Points[i - 1], Beam1.Points[i]));
            Layer.Add(new esgLine(LineColor, 1f, Beam2.Points[i - 1], Beam2.Points[i]));
        }
    }

}

/*
 * Provides static routines for a wave-propagation simulation. One traces where a beam segment,
 * after refraction, reaches a transducer face. Others shape amplitude arrays: exponential decay,
 * an edge-spread factor, rectification, a sample shift and a windowed sine pulse. The last
 * computes reflection and transmission factors at a boundary. CatchBeamLines reads the shared
 * Controller.TransducerFaces collection and works through the caller's ray tracer; every other
 * method depends only on its arguments, so no call order is required. Attenuate applies at a
 * single point the same power law that BuildAttenuationCurve samples. Rectify changes its array in
 * place, and ApplyZeroOffset can return its input array itself.
 */
using Accord.Math;
using MiraRa;
using MathNet.Numerics.LinearAlgebra.Double;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Numerics;

namespace ZennoRia.Modules.AScan
{
    public static class Helpers
    {
        /// <summary>
        /// Lazily yields, for each transducer face, at most one red segment from childLine.End to
        /// where a refracted exit ray meets that face. Nothing runs until the result is enumerated,
        /// and each enumeration walks Controller.TransducerFaces again. A segment appears only when
        /// four conditions hold: the ray from childLine.Start hits some geometry, the refraction
        /// angle toward the face's velocity is a number, the refracted ray from childLine.End hits
        /// no geometry, and that ray does cross the face.
        /// </summary>
        public static IEnumerable<esgLine> CatchBeamLines(esgRayTrace srvRayTrace, BeamNode beamNode, esgLine childLine)
        {
            var catchAngle = 0.0;
            var catchIntersectPoint = esgPoint.EmptyPoint;
            // The first ray-trace query and the incoming beam do not depend on the face being
            // visited. Only the velocity passed to RefractionAngle and the final crossing test
            // change from face to face.
            foreach (esgLine transducerFace in Controller.TransducerFaces)
            {
                esgLine lineExitBeam;
                esgGraphic geometryIntersect;
                esgLine lineIntersect;
                esgPoint ptIntersect;
                bool placeholder;

                // The hit point and hit line written here feed RefractionAngle below. When nothing
                // is hit, this face yields nothing and the loop moves on.
                if (srvRayTrace.LocateClosestIntersectGeometry(childLine.Start, childLine.Angle, out lineExitBeam, out geometryIntersect, out ptIntersect, out lineIntersect, out placeholder, out _))
                {
                    // lnBeam is the incoming beam from childLine.Start along childLine.Angle. It
                    // is what RefractionAngle receives, together with the hit point and hit line
                    // found just above.
                    var lnBeam = srvRayTrace.Beam(childLine.Start, childLine.Angle);

                    //calculate refracted angle
                    var velocityPiece = beamNode.Velocity;
                    // The beam node's velocity is the incoming side of the refraction and the
                    // face's velocity, read through the esgGraphic cast, is the outgoing side. The
                    // float cast keeps a NaN as NaN, so the check that follows still sees it.
                    var fltRefractedAngle = (float)esgRayTrace.RefractionAngle(lnBeam, ptIntersect, lineIntersect, velocityPiece, ((esgGraphic)transducerFace).Velocity);

                    // A NaN angle ends the work for this face without yielding a segment.
                    if (!double.IsNaN(fltRefractedAngle))
                    {
                        // The refracted ray starts at childLine.End, not at childLine.Start where
                        // the incoming beam began, and it is this ray that must reach the face.
                        lineExitBeam = srvRayTrace.Beam(childLine.End, fltRefractedAngle);

                        //Find Probe Face Intersection 
                        if (!srvRayTrace.LocateClosestIntersectGeometry(lineExitBeam.Start, lineExitBeam.Angle, out lineExitBeam, out geometryIntersect, out ptIntersect, out lineIntersect, out placeholder, out _))
                        {
                            // Reaching here means the refracted ray met no other geometry. Its
                            // Start and Angle were read as arguments before that call overwrote
                            // lineExitBeam through its out parameter. Only then is the face itself
                            // tested, and its crossing point becomes the segment's end.
                            if (esgRayTrace.FindIntersection(lineExitBeam, transducerFace, out ptIntersect, out lineIntersect))
                            {
                                catchIntersectPoint = ptIntersect;
                                catchAngle = childLine.Angle;
                                if (catchAngle > 90.0)
                                {
                                    while (catchAngle > 90.0)
                                        catchAngle = catchAngle - 90.0;
                                }
                                else
                                    catchAngle = 90.0 - catchAngle;
                                // The colour red and width 3 are fixed for every yielded segment.
                                yield return new esgLine(Color.Red, 3, childLine.End, ptIntersect);
                            }
                        }
                    }


                }
            }
        }

        /// <summary>
        /// Returns length samples falling geometrically from 1 toward
        /// materialAttenuationPercent/100: sample j is (percent/100)^(j/length), computed as exp(j
        /// * ln(I) / length). For 50 percent and length 4 the values are 1, 0.8409, 0.7071 and
        /// 0.5946; the last sample stops one step short of 0.5. At 100 percent every sample is 1,
        /// above 100 the curve rises, and a length of 0 gives an empty array.
        /// </summary>
        public static float[] BuildAttenuationCurve(double materialAttenuationPercent, int length)
        {
            var I = materialAttenuationPercent / 100.0;
            var total = length;
            var DAC = new float[total];
            for (int j = 0; j < DAC.Length; j++)
            {
                // The logarithm is the same on every pass. With percent 0 it is negative infinity,
                // so sample 0 becomes NaN (0 times infinity) and every later sample becomes 0. A
                // negative percent makes every sample NaN.
                var LN = Math.Log(I);
                var ATT = LN / total;
                var DBdr = Math.Exp(j * ATT);
                DAC[j] = (float)DBdr;
            }
            return DAC;
        }

        /// <summary>
        /// Returns an amplitude factor of 0.01^((100 - beamPosition)/100): 1 at position 100,
        /// falling exponentially to 0.01 at position 0. Position 50 gives 0.1, a 20 dB drop in
        /// amplitude. Positions above 100 give factors above 1, and negative positions give factors
        /// below 0.01.
        /// </summary>
        public static double ShapeSpreadBeam(double beamPosition)
        {

            double DAmpli;
            //Parameters
            var beta = 0.01;  //-40dB edge decay
            // Utemp is -ln(0.01)/100, about 0.04605. Over the full 100-unit span the factor
            // therefore changes by exactly beta.
            var Utemp = -Math.Log(beta) / 100.0;
            //End Parameters

            DAmpli = Math.Exp(-Utemp * (100.0 - beamPosition));
            return DAmpli;
        }

        /// <summary>
        /// Scales amplitude by (percent/100)^(distance/distanceMax), the same law
        /// BuildAttenuationCurve samples. At a distance equal to distanceMax the amplitude is
        /// multiplied by exactly percent/100, and at distance 0 it is unchanged. Example: amplitude
        /// 2, 50 percent, distance 5 of 10 gives 2 * 0.7071, about 1.414.
        /// </summary>
        public static float Attenuate(float amplitude, float distance, double materialAttenuationPercent, double distanceMax)
        {
            // The exponent is a double division, and the power is cast to float before the
            // multiply. With distanceMax 0 the exponent is infinite, or NaN when distance is also
            // 0.
            var I = Math.Pow(materialAttenuationPercent / 100.0, distance / distanceMax);
            var TR = amplitude * (float)I;
            return TR;
        }

        /// <summary>
        /// Replaces every sample with its absolute value in place, so negative lobes fold upward.
        /// The caller's array is changed and nothing new is returned.
        /// </summary>
        public static void Rectify(float[] values)
        {
            for (int i = 0; i < values.Length; i++)
                values[i] = Math.Abs(values[i]);
        }

        /// <summary>
        /// Returns a new array whose sample j is input sample j + s - 1, where s is offset * 1000
        /// truncated to an int; samples past the shifted range stay 0. With offset 0.003 and 10
        /// samples, s is 3: outputs 0 to 7 take inputs 2 to 9, and outputs 8 and 9 stay 0.
        /// </summary>
        public static float[] ApplyZeroOffset(float[] timeline, double offset)
        {
            // For zero or negative offsets the input array itself is returned, not a copy, so
            // later writes to the result also change the caller's timeline.
            if (offset <= 0.0)
                return timeline;

            var offsetTimeline = new float[timeline.Length];
            for (int j = 0; j < offsetTimeline.Length; j++)
            {
                // kind is the source position j + s before the -1. With a positive offset it can
                // be 0 only at j = 0 when s truncates to 0, that is for offsets under 0.001. In
                // that case the original array is returned unchanged.
                var kind = j + (int)(offset * 1000.0);

                if (kind <= 0) //Out of range
                    return timeline;
                // This bound keeps kind - 1 at most length - 1, so no read leaves the input. With
                // s = 1 the result is an exact copy. With s larger than the length no sample is
                // written, and the result is all zeros.
                if (j <= timeline.Length - (int)(offset * 1000.0)) //Out of range
                {
                    if (j <= offsetTimeline.Length && kind - 1 <= timeline.Length)
                        offsetTimeline[j] = timeline[kind - 1];
                }
            }
            return offsetTimeline;
        }

        /// <summary>
        /// Builds a windowed sine burst of arraySize samples: a half-sine envelope multiplied by a
        /// carrier, negated when polarityPositive is false. Angles are built as degree values,
        /// 180/arraySize per sample, and passed through esgMath.Radians. A zero size gives an empty
        /// array.
        /// </summary>
        public static float[] BuildPulse(int numberOfRings, bool polarityPositive, int arraySize)
        {
            var pulse = new float[arraySize];
            // lfReal is the degree step per sample. The carrier argument 2 * (j + 1) * lfReal *
            // numberOfRings reaches 360 * numberOfRings at the last sample, giving numberOfRings
            // full cycles. Example: arraySize 180 and 2 rings give lfReal 1, an envelope of sin(j
            // + 1 degrees) and a carrier of sin(4(j + 1) degrees), completing two cycles at j =
            // 179.
            var lfReal = 180.0f / arraySize;
            var lngPhaseSign = 1;
            if (polarityPositive == false)
                lngPhaseSign = -1;
            for (int j = 0; j < arraySize; j++)
            {
                // The 1.0 is added to lfReal * j, which is in degrees, so the envelope starts at
                // the sine of 1 degree rather than at 0, whatever the array size.
                pulse[j] = (float)Math.Sin(esgMath.Radians(lfReal * j + 1.0f)) * (float)Math.Sin(esgMath.Radians(2 * (j + 1) * lfReal * numberOfRings)) * lngPhaseSign;
            }
            return pulse;
        }

        /// <summary>
        /// Returns amplitude factors for the reflected and transmitted waves at a boundary.
        /// wedgeMode and soundModeIsCompression pick one numbered case, and angleIntersect, in
        /// degrees, is converted to radians inside each case. A case fills only some of the four
        /// fields; the rest keep what new Reflection() gives them. When a Snell ratio exceeds 1,
        /// the angle becomes complex and the field holds the magnitude of a complex result instead
        /// of a signed real value.
        /// </summary>
        public static Reflection CalculateReflectionCoefficient(
            string wedgeMode,
            bool soundModeIsCompression,
            double angleIntersect,
            float velocityShear,
            float velocityLong,
            float fromDensity,
            float toVelocityShear,
            float toVelocityLong,
            float toDensity)
        {
            Reflection reflection = new Reflection();
            int caseNumber = 0;
            // Mode strings are matched exactly, letter case included. Any other string leaves
            // caseNumber at 0: no case block runs, and the fresh Reflection comes back having only
            // passed through the clamping. For "Wedge", a positive toDensity selects cases 7 and
            // 8, while zero or negative falls back to the contact cases 1 and 2.
            switch (wedgeMode)
            {
                case "Wedge":
                    if (toDensity > 0.0f) if (soundModeIsCompression) { caseNumber = 7; } else { caseNumber = 8; }
                    else { if (soundModeIsCompression) caseNumber = 1; else caseNumber = 2; }
                    break;
                case "Immersion":
                    if (soundModeIsCompression) { caseNumber = 4; } else { caseNumber = 5; }
                    break;
                case "Contact":
                    if (soundModeIsCompression) { caseNumber = 1; } else { caseNumber = 2; }
                    break;
            }

            // Case 1 covers compression incidence for "Contact" and for "Wedge" without a positive
            // toDensity. nu is (velocityShear/velocityLong)^2, and asinValue is the sine of the
            // reflected transverse angle by Snell's law.
            if (caseNumber == 1)
            {
                var lfIncidentPointTheta = angleIntersect / 180 * Math.PI;
                // A zero longitudinal velocity becomes -5, so the divisions below stay finite.
                if (velocityLong == 0)
                    velocityLong = -5.0f;
                var nu = velocityShear * velocityShear / (velocityLong * velocityLong);
                var asinValue = Math.Sin(lfIncidentPointTheta) * (velocityShear / velocityLong);

                // In this real branch the reflected transverse angle exists and both results are
                // signed. At normal incidence, angle 0, the denominator is 1,
                // ReflectedLongitudinalFactor is -1 and ReflectedTransverseFactor is 0.
                if (asinValue <= 1.0)
                {
                    var lfRefptheta = Math.Asin(asinValue);

                    var denominator = nu * Math.Sin(2.0 * lfIncidentPointTheta) * Math.Sin(2.0 * lfRefptheta) + Math.Cos(2.0 * lfRefptheta) * Math.Cos(2.0 * lfRefptheta);
                    // A zero denominator becomes -5, so the two divisions that follow stay finite.
                    if (denominator == 0.0)
                        denominator = -5.0;
                    var denominator2 = nu * Math.Sin(2.0 * lfIncidentPointTheta) * Math.Sin(2.0 * lfRefptheta) - Math.Cos(2.0 * lfRefptheta) * Math.Cos(2.0 * lfRefptheta);
                    var lfRefSTheta = 2.0 * nu * Math.Sin(2.0 * lfIncidentPointTheta) * Math.Cos(2.0 * lfRefptheta);

                    reflection.ReflectedLongitudinalFactor = denominator2 / denominator;
                    reflection.ReflectedTransverseFactor = lfRefSTheta / denominator;
                }
                else
                {
                    // Past the critical ratio, the angle is taken as the complex value pi/2 + i *
                    // xaPR, where xaPR = ln(x + sqrt(x^2 - 1)) is the inverse hyperbolic cosine of
                    // asinValue. num3 and num4 are the real and imaginary parts of the sine of
                    // twice that angle; denom5 and denom6 are those of its cosine.
                    var alfArcSin = Math.PI / 2.0;

                    var xaPR = Math.Log(asinValue + Math.Sqrt(asinValue * asinValue - 1.0));
                    var num2 = 2.0 * alfArcSin;

                    var xaSR = 2.0 * xaPR;
                    var num3 = Math.Sin(num2) * Math.Cosh(xaSR);
                    var num4 = Math.Cos(num2) * Math.Sinh(xaSR);
                    var denom5 = Math.Cos(num2) * Math.Cosh(xaSR);
                    var denom6 = -1.0 * Math.Sin(num2) * Math.Sinh(xaSR);
                    var denom1 = nu * Math.Sin(2.0 * lfIncidentPointTheta) * num3;
                    var denom2 = nu * Math.Sin(2.0 * lfIncidentPointTheta) * num4;
                    // denom3 and denom4 are the real and imaginary parts of the squared doubled
                    // cosine, from (a + ib)^2 = a^2 - b^2 + 2iab. denom7 + i * num1 is the
                    // denominator, and denom8 + i * num5 the numerator, of the real branch's
                    // longitudinal formula.
                    var denom3 = (denom5 * denom5) - (denom6 * denom6);
                    var denom4 = 2.0 * denom5 * denom6;
                    var denom7 = denom1 + denom3;
                    var num1 = denom4 + denom2;
                    var denom8 = denom1 - denom3; //numerator
                    var num5 = denom2 - denom4;
                    // Complex division (a + ib)/(c + id) = ((ac + bd) + i(bc - ad))/(c^2 + d^2)
                    // gives the longitudinal quotient's two parts. The trans pair repeats it for
                    // the numerator 2 * nu * sin(2 theta) * cos(2 phi).
                    var lfRefL = (denom8 * denom7 + (num5 * num1)) / ((denom7 * denom7) + (num1 * num1));
                    var lfRefS = ((num5 * denom7) - (denom8 * num1)) / ((denom7 * denom7) + (num1 * num1));
                    var num6a = 2.0 * nu * Math.Sin(2.0 * lfIncidentPointTheta) * denom5;
                    var num6b = 2.0 * nu * Math.Sin(2.0 * lfIncidentPointTheta) * denom6;
                    var trans = (num6a * denom7 + num6b * num1) / ((denom7 * denom7) + (num1 * num1));
                    var transs = (num6b * denom7 - num6a * num1) / ((denom7 * denom7) + (num1 * num1));

                    // Both fields become magnitudes here, so in this branch they are never
                    // negative, unlike the signed values of the real branch.
                    reflection.ReflectedLongitudinalFactor = Math.Sqrt(lfRefL * lfRefL + lfRefS * lfRefS);
                    reflection.ReflectedTransverseFactor = Math.Sqrt(trans * trans + transs * transs);


                }

            }

            // Case 2 covers shear incidence for "Contact" and for "Wedge" without a positive
            // toDensity. The Snell ratio here is sin(theta) * velocityLong / velocityShear, the
            // sine of the reflected longitudinal angle. It exceeds 1 once sin(theta) passes
            // velocityShear/velocityLong.
            if (caseNumber == 2)
            {
                var lfIncidentPointTheta = angleIntersect / 180 * Math.PI;

                // The shear guard comes before the ratio that divides by it. The longitudinal
                // guard comes after: a zero velocityLong only multiplies in the ratio, and the
                // guard keeps nu finite.
                if (velocityShear == 0) velocityShear = -5f;
                var lfRefptheta = Math.Sin(lfIncidentPointTheta) * (velocityLong / velocityShear);
                if (velocityLong == 0) velocityLong = -5f;
                var nu = velocityShear * velocityShear / (velocityLong * velocityLong);


                if (lfRefptheta <= 1)
                {
                    lfRefptheta = Math.Asin(lfRefptheta);
                    // At normal incidence the denominator is 1, so ReflectedLongitudinalFactor is
                    // 0, from sin(0), and ReflectedTransverseFactor is -1.
                    var denominator = nu * Math.Sin(2 * lfRefptheta) * Math.Sin(2 * lfIncidentPointTheta) + Math.Cos(2 * lfIncidentPointTheta) * Math.Cos(2 * lfIncidentPointTheta);
                    if (denominator == 0.0)
                        denominator = -5.0;
                    var num1 = -1.0 * Math.Sin(4 * lfIncidentPointTheta);
                    var num2 = nu * Math.Sin(2 * lfRefptheta) * Math.Sin(2 * lfIncidentPointTheta) - Math.Cos(2 * lfIncidentPointTheta) * Math.Cos(2 * lfIncidentPointTheta);

                    reflection.ReflectedLongitudinalFactor = num1 / denominator;
                    reflection.ReflectedTransverseFactor = num2 / denominator;

                }
                else
                {
                    //mode conversion shear to long
                    var halfPi = Math.PI / 2.0;
                    // The reflected angle is taken as pi/2 + i * xaR, with xaR the inverse
                    // hyperbolic cosine of the ratio. num2 and denom1 are the real and imaginary
                    // parts of its doubled sine. denom6 + i * num5 is the complex denominator, and
                    // num6 + i * num7 the purely real -sin(4 theta) numerator.
                    var xaR = Math.Log(lfRefptheta + Math.Sqrt(lfRefptheta * lfRefptheta - 1.0));
                    var num1 = 2.0 * halfPi;
                    var xaS = 2.0 * xaR;
                    var num2 = Math.Sin(num1) * Math.Cosh(xaS);
                    var denom1 = Math.Cos(num1) * Math.Sinh(xaS);
                    var denom6 = nu * Math.Sin(2.0 * lfIncidentPointTheta) * num2 + Math.Cos(2.0 * lfIncidentPointTheta) * Math.Cos(2.0 * lfIncidentPointTheta);
                    var num5 = nu * Math.Sin(2.0 * lfIncidentPointTheta) * denom1;
                    var num6 = -1.0 * Math.Sin(4.0 * lfIncidentPointTheta);
                    var num7 = 0.0;
                    var magnitude = (denom6 * denom6) + (num5 * num5);
                    var lfRefSTheta = (num6 * denom6 + num7 * num5) / magnitude;
                    var denom7 = (num7 * denom6 - num6 * num5) / magnitude;
                    var denom8 = nu * Math.Sin(2.0 * lfIncidentPointTheta) * num2 - Math.Cos(2.0 * lfIncidentPointTheta) * Math.Cos(2.0 * lfIncidentPointTheta);
                    var num8 = nu * Math.Sin(2.0 * lfIncidentPointTheta) * denom1;
                    // denom8 + i * num8 is the complex form of the second numerator. lfRefPTheta
                    // and num9 combine it with the same denominator, and only their magnitude is
                    // kept.
                    var lfRefPTheta = (denom8 * denom6 - num8 * num5) / magnitude;
                    var num9 = (num8 * denom6 - denom8 * num5) / magnitude;

                    // Both fields end up as non-negative magnitudes in this branch.
                    reflection.ReflectedLongitudinalFactor = Math.Sqrt(lfRefSTheta * lfRefSTheta + denom7 * denom7);
                    reflection.ReflectedTransverseFactor = Math.Sqrt(lfRefPTheta * lfRefPTheta + num9 * num9);
                }

            }

            if (caseNumber == 3)
            {
                var lfIncidentPointTheta = angleIntersect / 180 * Math.PI;
                if (velocityLong == 0) velocityLong = -5f;

                var asinLo = Math.Sin(lfIncidentPointTheta) * toVelocityLong / velocityLong;
                var asinSo = Math.Sin(lfIncidentPointTheta) * toVelocityShear / velocityLong;
                if (toVelocityLong == 0) toVelocityLong = -5f;
                var n = toVelocityShear * toVelocityShear / (toVelocityLong * toVelocityLong);

                var rhoi = velocityLong * fromDensity;
                var rhot = toVelocityLong * toDensity;

                if (asinLo <= 1.0 && asinSo <= 1.0)
                {
                    var thela = Math.Asin(asinLo);
                    var thelb = Math.Asin(asinSo);

                    var numa = n * Math.Sin(2 * thela) * Math.Sin(2 * thelb) + Math.Cos(2 * thelb) * Math.Cos(2 * thelb) + rhoi * Math.Cos(thela) / (rhot * Math.Cos(lfIncidentPointTheta));
                    var numb = n * Math.Sin(2 * thela) * Math.Sin(2 * thelb) + Math.Cos(2 * thelb) * Math.Cos(2 * thelb) - rhoi * Math.Cos(thela) / (rhot * Math.Cos(lfIncidentPointTheta));
                    if (numa == 0)
                        numa = -5;

                    reflection.ReflectedLongitudinalFactor = numb / numa;
                    reflection.TransmittedLongitudinalFactor = 2 / numa * Math.Cos(2 * thelb);
                    reflection.TransmittedTransverseFactor = -2 / numa * n * Math.Sin(2 * thela);
                }
                else
                {
                    double thelaReal, thelaImag;
                    if (asinLo <= 1.0)
                    {
                        thelaReal = Math.Asin(asinLo);
                        thelaImag = 0.0;
                    }
                    else
                    {
                        thelaReal = Math.PI / 2;
                        thelaImag = Math.Log(asinLo + Math.Sqrt(asinLo * asinLo - 1.0));
                    }

                    double thelbReal, thelbImag;
                    if (asinSo <= 1.0)
                    {
                        thelbReal = Math.Asin(asinSo);
                        thelbImag = 0.0;
                    }
                    else
                    {
                        thelbReal = Math.PI / 2;
                        thelbImag = Math.Log(asinSo + Math.Sqrt(asinSo * asinSo - 1.0));
                    }

                    //complex sin(2 * thela) and sin(2 * thelb)
                    var sin2LReal = Math.Sin(2 * thelaReal) * Math.Cosh(2 * thelaImag);
                    var sin2LImag = Math.Cos(2 * thelaReal) * Math.Sinh(2 * thelaImag);
                    var sin2SReal = Math.Sin(2 * thelbReal) * Math.Cosh(2 * thelbImag);
                    var sin2SImag = Math.Cos(2 * thelbReal) * Math.Sinh(2 * thelbImag);
                    var productReal = (sin2LReal * sin2SReal - sin2LImag * sin2SImag) * n;
                    var productImag = (sin2LReal * sin2SImag + sin2LImag * sin2SReal) * n;

                    //complex cos(2 * thelb) squared
                    var cos2SReal = Math.Cos(2 * thelbReal) * Math.Cosh(2 * thelbImag);
                    var cos2SImag = -1.0 * Math.Sin(2 * thelbReal) * Math.Sinh(2 * thelbImag);
                    var cos2SSqReal = cos2SReal * cos2SReal - cos2SImag * cos2SImag;
                    var cos2SSqImag = 2 * cos2SReal * cos2SImag;

                    //impedance term
                    var cosLReal = Math.Cos(thelaReal) * Math.Cosh(thelaImag);
                    var cosLImag = -1.0 * Math.Sin(thelaReal) * Math.Sinh(thelaImag);
                    var impedanceReal = rhoi * cosLReal / (rhot * Math.Cos(lfIncidentPointTheta));
                    var impedanceImag = rhoi * cosLImag / (rhot * Math.Cos(lfIncidentPointTheta));

                    var numaReal = productReal + cos2SSqReal + impedanceReal;
                    var numaImag = productImag + cos2SSqImag + impedanceImag;
                    var numbReal = productReal + cos2SSqReal - impedanceReal;
                    var numbImag = productImag + cos2SSqImag - impedanceImag;
                    var numaMagnitude = numaReal * numaReal + numaImag * numaImag;

                    var refLReal = (numbReal * numaReal + numbImag * numaImag) / numaMagnitude;
                    var refLImag = (numbImag * numaReal - numbReal * numaImag) / numaMagnitude;

                    var transLNumReal = 2 * cos2SReal;
                    var transLNumImag = 2 * cos2SImag;
                    var transLReal = (transLNumReal * numaReal + transLNumImag * numaImag) / numaMagnitude;
                    var transLImag = (transLNumImag * numaReal - transLNumReal * numaImag) / numaMagnitude;

                    var transSNumReal = -2 * n * sin2SReal;
                    var transSNumImag = -2 * n * sin2SImag;
                    var transSReal = (transSNumReal * numaReal + transSNumImag * numaImag) / numaMagnitude;
                    var transSImag = (transSNumImag * numaReal - transSNumReal * numaImag) / numaMagnitude;

                    reflection.ReflectedLongitudinalFactor = Math.Sqrt(refLReal * refLReal + refLImag * refLImag);
                    reflection.TransmittedLongitudinalFactor = Math.Sqrt(transLReal * transLReal + transLImag * transLImag);
                    reflection.TransmittedTransverseFactor = Math.Sqrt(transSReal * transSReal + transSImag * transSImag);
                }
            }

            // Case 4 covers compression incidence in "Immersion". rhoi is velocityLong *
            // fromDensity and rhot is toVelocityLong * toDensity. asinLp uses toVelocityLong and
            // asinSp uses velocityShear, both over velocityLong, and nu-like n is
            // (velocityShear/velocityLong)^2.
            if (caseNumber == 4)
            {
                if (velocityLong == 0f) velocityLong = -5f;
                var lfIncidentPointTheta = angleIntersect / 180.0 * Math.PI;

                var asinLp = Math.Sin(lfIncidentPointTheta) * toVelocityLong / velocityLong;
                var asinSp = Math.Sin(lfIncidentPointTheta) * velocityShear / velocityLong;

                var n = velocityShear * velocityShear / (velocityLong * velocityLong);
                var rhoi = velocityLong * fromDensity;
                var rhot = toVelocityLong * toDensity;

                // In this real branch, at normal incidence every angle is 0. Writing r =
                // rhoi/rhot, numa = 1 + r and numb = r - 1. With r = 3:
                // ReflectedLongitudinalFactor is 0.5, TransmittedLongitudinalFactor 0, and
                // TransmittedTransverseFactor 2 * 3/4 = 1.5. Equal products give r = 1 and no
                // longitudinal reflection.
                if (asinLp <= 1.0 && asinSp <= 1.0)
                {
                    var thelb = Math.Asin(asinLp);
                    var thela = Math.Asin(asinSp);

                    var numa = n * Math.Sin(2 * lfIncidentPointTheta) * Math.Sin(2 * thela) + Math.Cos(2 * thela) * Math.Cos(2 * thela) + rhoi * Math.Cos(lfIncidentPointTheta) / (rhot * Math.Cos(thelb));
                    // A zero numa becomes -5, so the three divisions by numa stay finite.
                    if (numa == 0)
                        numa = -5;
                    var numb = n * Math.Sin(2 * lfIncidentPointTheta) * Math.Sin(2 * thela) - Math.Cos(2 * thela) * Math.Cos(2 * thela) + rhoi * Math.Cos(lfIncidentPointTheta) / (rhot * Math.Cos(thelb));

                    reflection.ReflectedLongitudinalFactor = numb / numa;
                    reflection.TransmittedLongitudinalFactor = 2 / numa * n * Math.Sin(2 * lfIncidentPointTheta) * Math.Cos(2 * thela);
                    reflection.TransmittedTransverseFactor = 2 * rhoi * Math.Cos(lfIncidentPointTheta) * Math.Cos(2 * thela) / (numa * rhot * Math.Cos(thelb));
                }
                else
                {
                    // Each ratio above 1 becomes the complex angle pi/2 + i * ln(x + sqrt(x^2 -
                    // 1)). A ratio at or below 1 keeps a real angle with a zero imaginary part, so
                    // one angle can be complex while the other is real.
                    double thelbReal, thelbImag;
                    if (asinLp <= 1.0)
                    {
                        thelbReal = Math.Asin(asinLp);
                        thelbImag = 0.0;
                    }
                    else
                    {
                        thelbReal = Math.PI / 2;
                        thelbImag = Math.Log(asinLp + Math.Sqrt(asinLp * asinLp - 1.0));
                    }

                    double thelaReal, thelaImag;
                    if (asinSp <= 1.0)
                    {
                        thelaReal = Math.Asin(asinSp);
                        thelaImag = 0.0;
                    }
                    else
                    {
                        thelaReal = Math.PI / 2;
                        thelaImag = Math.Log(asinSp + Math.Sqrt(asinSp * asinSp - 1.0));
                    }

                    //complex cos(2 * thela) squared
                    var cos2SReal = Math.Cos(2 * thelaReal) * Math.Cosh(2 * thelaImag);
                    var cos2SImag = -1.0 * Math.Sin(2 * thelaReal) * Math.Sinh(2 * thelaImag);
                    var cos2SSqReal = cos2SReal * cos2SReal - cos2SImag * cos2SImag;
                    var cos2SSqImag = 2 * cos2SReal * cos2SImag;

                    //complex cos(thelb)
                    var cosLReal = Math.Cos(thelbReal) * Math.Cosh(thelbImag);
                    var cosLImag = -1.0 * Math.Sin(thelbReal) * Math.Sinh(thelbImag);

                    var impedanceLReal = n * Math.Sin(2 * lfIncidentPointTheta) * Math.Sin(2 * thelaReal) * Math.Cosh(2 * thelaImag);
                    // The sine-product term uses the complex sin(2 * thela), and the impedance
                    // term divides by the complex cos(thelb) through its squared magnitude.
                    var cosLMagnitude = cosLReal * cosLReal + cosLImag * cosLImag;
                    var impedanceTermReal = rhoi * Math.Cos(lfIncidentPointTheta) * cosLReal / (rhot * cosLMagnitude);
                    var impedanceLImag = n * Math.Sin(2 * lfIncidentPointTheta) * Math.Cos(2 * thelaReal) * Math.Sinh(2 * thelaImag);
                    var impedanceTermImag = -rhoi * Math.Cos(lfIncidentPointTheta) * cosLImag / (rhot * cosLMagnitude);

                    // numa and numb are the complex denominator and numerator of the reflected
                    // formula, matching the real branch term by term. Each result below is a
                    // complex division, and only its magnitude is stored.
                    var numaReal = impedanceLReal + cos2SSqReal + impedanceTermReal;
                    var numaImag = impedanceLImag + cos2SSqImag + impedanceTermImag;
                    var numbReal = impedanceLReal - cos2SSqReal + impedanceTermReal;
                    var numbImag = impedanceLImag - cos2SSqImag + impedanceTermImag;
                    var numaMagnitude = numaReal * numaReal + numaImag * numaImag;

                    var refLReal = (numbReal * numaReal + numbImag * numaImag) / numaMagnitude;
                    var refLImag = (numbImag * numaReal - numbReal * numaImag) / numaMagnitude;

                    var transLNumReal = 2 * n * Math.Sin(2 * lfIncidentPointTheta) * cos2SReal;
                    var transLNumImag = 2 * n * Math.Sin(2 * lfIncidentPointTheta) * cos2SImag;
                    var transLReal = (transLNumReal * numaReal + transLNumImag * numaImag) / numaMagnitude;
                    var transLImag = (transLNumImag * numaReal - transLNumReal * numaImag) / numaMagnitude;

                    var transSNumReal = 2 * rhoi * Math.Cos(lfIncidentPointTheta) * cos2SReal / rhot;
                    var transSNumImag = 2 * rhoi * Math.Cos(lfIncidentPointTheta) * cos2SImag / rhot;
                    // The transverse numerator is divided by the complex product numa *
                    // cos(thelb), formed first, rather than by numa and the cosine one after the
                    // other.
                    var transSDenReal = numaReal * cosLReal - numaImag * cosLImag;
                    var transSDenImag = numaReal * cosLImag + numaImag * cosLReal;
                    var transSDenMagnitude = transSDenReal * transSDenReal + transSDenImag * transSDenImag;
                    var transSReal = (transSNumReal * transSDenReal + transSNumImag * transSDenImag) / transSDenMagnitude;
                    var transSImag = (transSNumImag * transSDenReal - transSNumReal * transSDenImag) / transSDenMagnitude;

                    reflection.ReflectedLongitudinalFactor = Math.Sqrt(refLReal * refLReal + refLImag * refLImag);
                    reflection.TransmittedLongitudinalFactor = Math.Sqrt(transLReal * transLReal + transLImag * transLImag);
                    reflection.TransmittedTransverseFactor = Math.Sqrt(transSReal * transSReal + transSImag * transSImag);
                }
            }

            // Case 5 covers shear incidence in "Immersion". The roles swap compared with case 4:
            // rhoi is toVelocityLong * toDensity, rhot is velocityLong * fromDensity, and both
            // Snell ratios divide by velocityShear.
            if (caseNumber == 5)
            {
                var lfIncidentPointTheta = angleIntersect / 180 * Math.PI;

                // As in case 2, the shear guard precedes the ratios that divide by it. The
                // longitudinal guard follows them and keeps nu finite.
                if (velocityShear == 0f) velocityShear = -5f;
                var asinLp = Math.Sin(lfIncidentPointTheta) * toVelocityLong / velocityShear;
                var asinSp = Math.Sin(lfIncidentPointTheta) * velocityLong / velocityShear;

                if (velocityLong == 0) velocityLong = -5f;

                var nu = velocityShear * velocityShear / (velocityLong * velocityLong);

                var rhoi = toVelocityLong * toDensity;
                var rhot = velocityLong * fromDensity;

                double lfRefLTheta, lfRefSTheta, lfTransPTheta, lfTransSTheta;

                // This real branch sets ReflectedLongitudinal, TransmittedLongitudinal and
                // TransmittedTransverse, leaving ReflectedTransverseFactor as new Reflection()
                // made it. At normal incidence numb equals -numa, so ReflectedLongitudinalFactor
                // is -1 and both transmitted factors are 0.
                if (asinLp <= 1.0 && asinSp <= 1)
                {
                    var lfThel = Math.Asin(asinLp);
                    var trans = Math.Asin(asinSp);

                    var numa = nu * Math.Sin(2 * trans) * Math.Sin(2 * lfIncidentPointTheta) + Math.Cos(2 * lfIncidentPointTheta) * Math.Cos(2 * lfIncidentPointTheta) + rhoi * Math.Cos(trans) / (rhot * Math.Cos(lfThel));
                    if (numa == 0)
                        numa = -5f;
                    var numb = nu * Math.Sin(2 * trans) * Math.Sin(2 * lfIncidentPointTheta) - Math.Cos(2 * lfIncidentPointTheta) * Math.Cos(2 * lfIncidentPointTheta) - rhoi * Math.Cos(trans) / (rhot * Math.Cos(lfThel));
                    lfRefLTheta = numb / numa;
                    lfTransPTheta = -1.0 / numa * Math.Sin(4 * lfIncidentPointTheta);
                    lfTransSTheta = 2.0 * rhoi * Math.Cos(trans) * Math.Sin(2 * lfIncidentPointTheta) / (numa * rhot * Math.Cos(lfThel));

                    reflection.ReflectedLongitudinalFactor = lfRefLTheta;
                    reflection.TransmittedLongitudinalFactor = lfTransPTheta;
                    reflection.TransmittedTransverseFactor = lfTransSTheta;

                }
                else
                {
                    // This complex branch sets ReflectedLongitudinal, ReflectedTransverse and
                    // TransmittedLongitudinal, leaving TransmittedTransverseFactor as new
                    // Reflection() made it.
                    double thelReal, thelImag;
                    if (asinLp <= 1)
                    {
                        thelReal = Math.Asin(asinLp);
                        thelImag = 0.0;
                    }
                    else
                    {
                        thelReal = Math.PI / 2;
                        thelImag = Math.Log(asinLp + Math.Sqrt(asinLp * asinLp - 1.0));
                    }

                    double transReal, transImag;
                    if (asinSp <= 1)
                    {
                        transReal = Math.Asin(asinSp);
                        transImag = 0.0;
                    }
                    else
                    {
                        transReal = Math.PI / 2;
                        transImag = Math.Log(asinSp + Math.Sqrt(asinSp * asinSp - 1.0));
                    }

                    // twoTransReal and twoTransImag are nu * sin(2 theta) times the complex sine
                    // of twice the transmitted angle. The cos^2(2 theta) term stays real, because
                    // the incident angle is real.
                    var twoTransReal = nu * Math.Sin(2 * transReal) * Math.Cosh(2 * transImag) * Math.Sin(2 * lfIncidentPointTheta);
                    var twoTransImag = nu * Math.Cos(2 * transReal) * Math.Sinh(2 * transImag) * Math.Sin(2 * lfIncidentPointTheta);
                    var cos2R = Math.Cos(2 * lfIncidentPointTheta) * Math.Cos(2 * lfIncidentPointTheta);
                    var cos2RImag = 0.0;

                    //complex cos(trans) and cos(lfThel)
                    var cosSReal = Math.Cos(transReal) * Math.Cosh(transImag);
                    var cosSImag = -1.0 * Math.Sin(transReal) * Math.Sinh(transImag);
                    var cosLReal = Math.Cos(thelReal) * Math.Cosh(thelImag);
                    var cosLImag = -1.0 * Math.Sin(thelReal) * Math.Sinh(thelImag);

                    var impedanceNumReal = rhoi * cosSReal;
                    var impedanceNumImag = rhoi * cosSImag;
                    var impedanceDenReal = rhot * cosLReal;
                    var impedanceDenImag = rhot * cosLImag;
                    var impedanceDenMagnitude = impedanceDenReal * impedanceDenReal + impedanceDenImag * impedanceDenImag;
                    // This is the complex division of rhoi * cos(trans) by rhot * cos(lfThel),
                    // using the conjugate form over the squared magnitude.
                    var impedanceReal = (impedanceNumReal * impedanceDenReal + impedanceNumImag * impedanceDenImag) / impedanceDenMagnitude;
                    var impedanceImag = (impedanceNumImag * impedanceDenReal - impedanceNumReal * impedanceDenImag) / impedanceDenMagnitude;

                    var numaReal = twoTransReal + cos2R + impedanceReal;
                    var numaImag = twoTransImag + cos2RImag + impedanceImag;
                    var numbReal = twoTransReal - cos2R - impedanceReal;
                    var numbImag = twoTransImag - cos2RImag - impedanceImag;
                    var numaMagnitude = numaReal * numaReal + numaImag * numaImag;

                    lfRefLTheta = (numbReal * numaReal + numbImag * numaImag) / numaMagnitude;
                    var lfRefLThetaImag = (numbImag * numaReal - numbReal * numaImag) / numaMagnitude;

                    var sin4Rz = -1.0 * Math.Sin(4 * lfIncidentPointTheta);
                    var sin4RzImag = 0.0;
                    // The -sin(4 theta) numerator is real, so only numa brings an imaginary part
                    // into this quotient.
                    lfRefSTheta = (sin4Rz * numaReal + sin4RzImag * numaImag) / numaMagnitude;
                    var lfRefSThetaImag = (sin4RzImag * numaReal - sin4Rz * numaImag) / numaMagnitude;

                    var transNumReal = 2 * rhoi * cosSReal * Math.Cos(2 * lfIncidentPointTheta);
                    var transNumImag = 2 * rhoi * cosSImag * Math.Cos(2 * lfIncidentPointTheta);
                    // The denominator numa * rhot * cos(lfThel) is formed as a complex product
                    // before the division.
                    var transDenReal = numaReal * impedanceDenReal - numaImag * impedanceDenImag;
                    var transDenImag = numaReal * impedanceDenImag + numaImag * impedanceDenReal;
                    var transDenMagnitude = transDenReal * transDenReal + transDenImag * transDenImag;
                    lfTransPTheta = (transNumReal * transDenReal + transNumImag * transDenImag) / transDenMagnitude;
                    var lfTransPThetaImag = (transNumImag * transDenReal - transNumReal * transDenImag) / transDenMagnitude;

                    reflection.ReflectedLongitudinalFactor = Math.Sqrt(lfRefLTheta * lfRefLTheta + lfRefLThetaImag * lfRefLThetaImag);
                    reflection.ReflectedTransverseFactor = Math.Sqrt(lfRefSTheta * lfRefSTheta + lfRefSThetaImag * lfRefSThetaImag);
                    reflection.TransmittedLongitudinalFactor = Math.Sqrt(lfTransPTheta * lfTransPTheta + lfTransPThetaImag * lfTransPThetaImag);
                }
            }

            if (caseNumber == 6)
            {
                var rhot = velocityLong * fromDensity;
                var rhoi = toVelocityLong * toDensity;

                var lfIncidentPointThetaRads = angleIntersect / 180 * Math.PI;

                double m;

                if (rhoi == 0) //Divide by zero case
                    m = rhot / -5; //rho = Density
                else
                    m = rhot / rhoi;

                double lfCosOfIDRefractedAngle = 1.0;
                double nu = toVelocityLong * toVelocityLong / (velocityLong * velocityLong);

                lfCosOfIDRefractedAngle = Math.Cos(lfIncidentPointThetaRads) + m * Math.Sqrt(Math.Max(0, 1 - (nu * (Math.Sin(lfIncidentPointThetaRads) * Math.Sin(lfIncidentPointThetaRads)))));
                var lfT2i = Math.Cos(lfIncidentPointThetaRads) - m * Math.Sqrt(Math.Max(0, 1 - (nu * (Math.Sin(lfIncidentPointThetaRads) * Math.Sin(lfIncidentPointThetaRads)))));
                var reflectedCoefficient = 2 * Math.Cos(lfIncidentPointThetaRads);
                if (lfCosOfIDRefractedAngle == 0.0)
                    lfCosOfIDRefractedAngle = -150.0;

                reflection.TransmittedLongitudinalFactor = (float)(lfT2i / lfCosOfIDRefractedAngle);
                reflection.ReflectedLongitudinalFactor = (float)(reflectedCoefficient / lfCosOfIDRefractedAngle);
            }

            // Case 7 covers compression incidence for "Wedge" with a positive toDensity. Besides
            // the angle, only velocityLong and velocityShear come from the arguments; the other
            // two velocities and both densities are the fixed values set below.
            if (caseNumber == 7)
            {
                double transNumeratorImag = 0.0;

                // Zero velocities become -5 before they are copied into velL and velS, so every
                // division by them stays finite.
                if (velocityLong == 0)
                    velocityLong = -5;
                double velL = velocityLong;
                if (velL == 0)
                    velL = -5;
                double velS = velocityShear;
                if (velS == 0)
                    velS = -5;
                // Vt_long, Vt_s, rhoI and rhoT are fixed in this case. With rhoI equal to rhoT,
                // every density ratio below is 1.
                double Vt_long = 5.89;
                double Vt_s = 3.24;

                var incident = angleIntersect / 180 * Math.PI;
                // Negative angles are clamped to normal incidence, taken as a tiny angle: the
                // cotangents below have no finite value at 0, while the factors do.
                if (incident <= 0)
                    incident = 1E-9;
                // incidentImag stays 0, so every incident sine and cosine below has a zero
                // imaginary part. Dividing by cosIMagnitude therefore amounts to dividing by
                // cos(theta).
                double incidentImag = 0.0;

                double angleA = 0.0, angleAImag = 0.0;
                // There are three Snell ratios: angleA uses velS/velL, angleB the fixed Vt_long
                // over velL, and angleC the fixed Vt_s over velL. A ratio above 1 gives the
                // complex angle pi/2 + i * ln(x + sqrt(x^2 - 1)); Math.Log with base e is the
                // natural logarithm.
                var asinA = Math.Sin(incident) * velS / velL;
                if (asinA > 1)
                {
                    angleA = Math.PI / 2;
                    angleAImag = Math.Log(asinA + Math.Sqrt(asinA * asinA - 1), Math.Exp(1.0));
                }
                else
                    angleA = Math.Asin(asinA);

                double angleB, angleBImag;
                var asinB = Math.Sin(incident) * (Vt_long / velL);
                if (asinB <= 1)
                {
                    angleB = Math.Asin(asinB);
                    angleBImag = 0.0;
                }
                else
                {
                    angleB = Math.PI / 2;
                    angleBImag = Math.Log(asinB + Math.Sqrt(asinB * asinB - 1), Math.Exp(1.0));
                }

                double angleC, angleCImag;
                var asinC = Math.Sin(incident) * Vt_s / velL;
                if (asinC <= 1)
                {
                    angleC = Math.Asin(asinC);
                    angleCImag = 0.0;
                }
                else
                {
                    angleC = Math.PI / 2;
                    angleCImag = Math.Log(asinC + Math.Sqrt(asinC * asinC - 1), Math.Exp(1.0));
                }

                double rhoI = 7.85;
                double rhoT = 7.85;

                var sinAReal = Math.Sin(angleA) * Math.Cosh(angleAImag);
                var sinAImag = Math.Cos(angleA) * Math.Sinh(angleAImag);
                var cosAReal = Math.Cos(angleA) * Math.Cosh(angleAImag);
                var cosAImag = -Math.Sin(angleA) * Math.Sinh(angleAImag);
                var sinAMagnitude = sinAReal * sinAReal + sinAImag * sinAImag;
                // For a real angle A this is cos A / sin A, with sinAMagnitude being |sin A|^2. At
                // the 1E-9 incident angle it is very large, about velL/(velS * 1E-9).
                var cotAReal = (cosAReal * sinAReal - cosAImag * sinAImag) / sinAMagnitude;
                var cotAImag = (cosAImag * sinAReal - cosAReal * sinAImag) / sinAMagnitude;

                var cos2AReal = Math.Cos(2 * angleA) * Math.Cosh(2 * angleAImag);
                var cos2AImag = -Math.Sin(2 * angleA) * Math.Sinh(2 * angleAImag);
                var cos2ASqReal = cos2AReal * cos2AReal - cos2AImag * cos2AImag;
                var cos2ASqImag = 2 * cos2AReal * cos2AImag;

                var cos2IReal = Math.Cos(2 * incident) * Math.Cosh(2 * incidentImag);
                var cos2IImag = -Math.Sin(2 * incident) * Math.Sinh(2 * incidentImag);
                var sinIReal = Math.Sin(incident) * Math.Cosh(incidentImag);
                var sinIImag = Math.Cos(incident) * Math.Sinh(incidentImag);
                var cosIReal = Math.Cos(incident) * Math.Cosh(incidentImag);
                var cosIImag = -Math.Sin(incident) * Math.Sinh(incidentImag);
                var cosIMagnitude = cosIReal * cosIReal + cosIImag * cosIImag;

                var sinCReal = Math.Sin(angleC) * Math.Cosh(angleCImag);
                var sinCImag = Math.Cos(angleC) * Math.Sinh(angleCImag);
                var cosCReal = Math.Cos(angleC) * Math.Cosh(angleCImag);
                var cosCImag = -Math.Sin(angleC) * Math.Sinh(angleCImag);
                var sinCMagnitude = sinCReal * sinCReal + sinCImag * sinCImag;
                var cotCReal = (cosCReal * sinCReal - cosCImag * sinCImag) / sinCMagnitude;
                var cotCImag = (cosCImag * sinCReal - cosCReal * sinCImag) / sinCMagnitude;

                // factor is reused for each scaled term. Here it is 2 * (rhoT/rhoI) *
                // (Vt_s/velS)^4, which reduces to 2 * (Vt_s/velS)^4 with equal densities.
                var factor = 2 * (rhoT / rhoI) * Math.Pow(Vt_s / velS, 4);
                var termCReal = factor * cotCReal;
                var termCImag = factor * cotCImag;

                var cos2CReal = Math.Cos(2 * angleC) * Math.Cosh(2 * angleCImag);
                var cos2CImag = -Math.Sin(2 * angleC) * Math.Sinh(2 * angleCImag);
                var cos2CSqReal = cos2CReal * cos2CReal - cos2CImag * cos2CImag;
                var cos2CSqImag = 2 * cos2CReal * cos2CImag;

                var sinBReal = Math.Sin(angleB) * Math.Cosh(angleBImag);
                var sinBImag = Math.Cos(angleB) * Math.Sinh(angleBImag);

                var ratioCReal = (cos2CSqReal * cosIReal - cos2CSqImag * cosIImag) / cosIMagnitude;
                var ratioCImag = (cos2CSqImag * cosIReal - cos2CSqReal * cosIImag) / cosIMagnitude;
                // factor is reassigned before each term that uses it. Moving a term away from its
                // own assignment would scale it by the previous term's factor.
                factor = rhoT * velL / (2 * rhoI * velS) * Math.Pow(Vt_s / velS, 3);
                var termC2Real = factor * ratioCReal;
                var termC2Imag = factor * ratioCImag;

                var termAReal = 2 * cotAReal;
                var termAImag = 2 * cotAImag;

                var ratioAReal = (cos2ASqReal * cosIReal - cos2ASqImag * cosIImag) / cosIMagnitude;
                var ratioAImag = (cos2ASqImag * cosIReal - cos2ASqReal * cosIImag) / cosIMagnitude;
                factor = velL / (2 * velS);
                var termA2Real = factor * ratioAReal;
                var termA2Imag = factor * ratioAImag;

                // sum is the common complex term. Each of the four results divides by sum times a
                // different angle factor and keeps only the magnitude.
                var sumReal = termAReal + termA2Real + termCReal + termC2Real;
                var sumImag = termAImag + termA2Imag + termCImag + termC2Imag;

                //reflected longitudinal
                var denomReal = cosIReal * sumReal - cosIImag * sumImag;
                var denomImag = cosIReal * sumImag + cosIImag * sumReal;
                var denomMagnitude = denomReal * denomReal + denomImag * denomImag;
                // This is the complex division of cos^2(2A) by cos(theta) * sum.
                // ReflectedLongitudinalFactor is the magnitude of 1 minus that quotient, so near
                // normal incidence, where sum grows very large, it approaches 1.
                var quotientReal = (cos2ASqReal * denomReal + cos2ASqImag * denomImag) / denomMagnitude;
                var quotientImag = (cos2ASqImag * denomReal - cos2ASqReal * denomImag) / denomMagnitude;
                var refLReal = 1 - quotientReal;
                var refLImag = -quotientImag;
                reflection.ReflectedLongitudinalFactor = Math.Sqrt(refLReal * refLReal + refLImag * refLImag);

                //reflected transverse
                var sinISqReal = sinIReal * sinIReal - sinIImag * sinIImag;
                var sinISqImag = 2 * sinIReal * sinIImag;
                // The transverse reflection divides cos(2A) by sin^2(theta) * sum, then scales the
                // result by -2 * (velL/velS)^2.
                var denom2Real = sinISqReal * sumReal - sinISqImag * sumImag;
                var denom2Imag = sinISqReal * sumImag + sinISqImag * sumReal;
                var denom2Magnitude = denom2Real * denom2Real + denom2Imag * denom2Imag;
                var refSReal = (cos2AReal * denom2Real - cos2AImag * denom2Imag) / denom2Magnitude;
                var refSImag = (cos2AImag * denom2Real - cos2AReal * denom2Imag) / denom2Magnitude;
                factor = -2 * Math.Pow(velL / velS, 2);
                refSReal = factor * refSReal;
                refSImag = factor * refSImag;
                reflection.ReflectedTransverseFactor = Math.Sqrt(refSReal * refSReal + refSImag * refSImag);

                //transmitted longitudinal
                var transNumeratorReal = cos2CSqReal * cos2AReal - cos2CSqImag * cos2AImag;
                transNumeratorImag = cos2CSqReal * cos2AImag + cos2CSqImag * cos2AReal;
                var productReal = cos2IReal * sinIReal - cos2IImag * sinIImag;
                var productImag = cos2IReal * sinIImag + cos2IImag * sinIReal;
                // The numerator cos^2(2C) * cos(2A) is taken over cos(2 theta) * sin(theta) * sum,
                // then scaled by its own density and velocity factor.
                var denom3Real = productReal * sumReal - productImag * sumImag;
                var denom3Imag = productReal * sumImag + productImag * sumReal;
                var denom3Magnitude = denom3Real * denom3Real + denom3Imag * denom3Imag;
                var transLReal = (transNumeratorReal * denom3Real - transNumeratorImag * denom3Imag) / denom3Magnitude;
                var transLImag = (transNumeratorImag * denom3Real - transNumeratorReal * denom3Imag) / denom3Magnitude;
                factor = 2 * (rhoT * Vt_long * velL / (rhoI * velS * velS)) * Math.Pow(Vt_s / velS, 2);
                transLReal = factor * transLReal;
                transLImag = factor * transLImag;
                reflection.TransmittedLongitudinalFactor = Math.Sqrt(transLReal * transLReal + transLImag * transLImag);

                //transmitted transverse
                var denom4Real = sinBReal * sumReal - sinBImag * sumImag;
                var denom4Imag = sinBReal * sumImag + sinBImag * sumReal;
                var denom4Magnitude = denom4Real * denom4Real + denom4Imag * denom4Imag;
                // The transverse transmission follows the same pattern, with sin(B) * sum as the
                // denominator and a cubic Vt_s/velS factor.
                var transSReal = (cos2AReal * denom4Real - cos2AImag * denom4Imag) / denom4Magnitude;
                var transSImag = (cos2AImag * denom4Real - cos2AReal * denom4Imag) / denom4Magnitude;
                factor = -2 * (velL * rhoT / (rhoI * velS)) * Math.Pow(Vt_s / velS, 3);
                transSReal = factor * transSReal;
                transSImag = factor * transSImag;
                reflection.TransmittedTransverseFactor = Math.Sqrt(transSReal * transSReal + transSImag * transSImag);
            }

            // Case 8 covers shear incidence for "Wedge" with a positive toDensity. As in case 7,
            // only velocityLong, velocityShear and the angle come from the arguments. Here angleA
            // uses velL/velS, angleC uses Vt_s/velS, and no third angle is formed.
            if (caseNumber == 8)
            {
                if (velocityLong == 0)
                    velocityLong = -5;
                double velL = velocityLong;
                if (velL == 0)
                    velL = -5;
                double velS = velocityShear;
                if (velS == 0)
                    velS = -5;
                double Vt_long = 5.89;
                double Vt_s = 3.24;

                var incident = angleIntersect / 180 * Math.PI;
                // Radian angles below -5 are clamped to -5. Angles between -5 and 0 pass through
                // unchanged. Normal incidence is taken as a tiny angle: the cotangents below have
                // no finite value at 0, while the factors do.
                if (incident < -5)
                    incident = -5;
                if (incident == 0)
                    incident = 1E-9;
                double incidentImag = 0.0;

                double angleA, angleAImag;
                // sin(theta) * velL/velS exceeds 1 once sin(theta) passes velS/velL. Beyond that
                // point angleA is complex.
                var asinA = Math.Sin(incident) * (velL / velS);
                if (asinA <= 1)
                {
                    angleA = Math.Asin(asinA);
                    angleAImag = 0.0;
                }
                else
                {
                    angleA = Math.PI / 2;
                    angleAImag = Math.Log(asinA + Math.Sqrt(asinA * asinA - 1), Math.Exp(1.0));
                }

                double angleC, angleCImag;
                var asinC = Math.Sin(incident) * (Vt_s / velS);
                if (asinC <= 1)
                {
                    angleC = Math.Asin(asinC);
                    angleCImag = 0.0;
                }
                else
                {
                    angleC = Math.PI / 2;
                    angleCImag = Math.Log(asinC + Math.Sqrt(asinC * asinC - 1), Math.Exp(1.0));
                }

                double rhoI = 7.85;
                double rhoT = 7.85;

                var sinIReal = Math.Sin(incident) * Math.Cosh(incidentImag);
                var sinIImag = Math.Cos(incident) * Math.Sinh(incidentImag);
                var cosIReal = Math.Cos(incident) * Math.Cosh(incidentImag);
                var cosIImag = -Math.Sin(incident) * Math.Sinh(incidentImag);
                // sin of the incident angle is not zero, as normal incidence was moved off 0 above.
                var sinIMagnitude = sinIReal * sinIReal + sinIImag * sinIImag;
                // For a real theta this is cos(theta) / sin(theta). At the 1E-9 angle it is about
                // 1E9, and for negative angles down to -5 it can be negative.
                var cotIReal = (cosIReal * sinIReal - cosIImag * sinIImag) / sinIMagnitude;
                var cotIImag = (cosIImag * sinIReal - cosIReal * sinIImag) / sinIMagnitude;

                var cos2IReal = Math.Cos(2 * incident) * Math.Cosh(2 * incidentImag);
                var cos2IImag = -Math.Sin(2 * incident) * Math.Sinh(2 * incidentImag);
                var cos2ISqReal = cos2IReal * cos2IReal - cos2IImag * cos2IImag;
                var cos2ISqImag = 2 * cos2IReal * cos2IImag;

                var sinAReal = Math.Sin(angleA) * Math.Cosh(angleAImag);
                var sinAImag = Math.Cos(angleA) * Math.Sinh(angleAImag);
                var cosAReal = Math.Cos(angleA) * Math.Cosh(angleAImag);
                var cosAImag = -Math.Sin(angleA) * Math.Sinh(angleAImag);
                // cosAMagnitude is |cos A|^2. For a real A, the ratios below reduce to plain
                // division by cos A.
                var cosAMagnitude = cosAReal * cosAReal + cosAImag * cosAImag;

                var sinCReal = Math.Sin(angleC) * Math.Cosh(angleCImag);
                var sinCImag = Math.Cos(angleC) * Math.Sinh(angleCImag);
                var cosCReal = Math.Cos(angleC) * Math.Cosh(angleCImag);
                var cosCImag = -Math.Sin(angleC) * Math.Sinh(angleCImag);
                var sinCMagnitude = sinCReal * sinCReal + sinCImag * sinCImag;
                var cotCReal = (cosCReal * sinCReal - cosCImag * sinCImag) / sinCMagnitude;
                var cotCImag = (cosCImag * sinCReal - cosCReal * sinCImag) / sinCMagnitude;

                var factor = 2 * (rhoT / rhoI) * Math.Pow(Vt_s / velS, 4);
                var termCReal = factor * cotCReal;
                var termCImag = factor * cotCImag;

                var cos2CReal = Math.Cos(2 * angleC) * Math.Cosh(2 * angleCImag);
                var cos2CImag = -Math.Sin(2 * angleC) * Math.Sinh(2 * angleCImag);
                var cos2CSqReal = cos2CReal * cos2CReal - cos2CImag * cos2CImag;
                var cos2CSqImag = 2 * cos2CReal * cos2CImag;

                var ratioCReal = (cos2CSqReal * cosAReal - cos2CSqImag * cosAImag) / cosAMagnitude;
                var ratioCImag = (cos2CSqImag * cosAReal - cos2CSqReal * cosAImag) / cosAMagnitude;
                factor = rhoT * velL / (2 * rhoI * velS) * Math.Pow(Vt_s / velS, 3);
                var termC2Real = factor * ratioCReal;
                var termC2Imag = factor * ratioCImag;

                var termIReal = 2 * cotIReal;
                var termIImag = 2 * cotIImag;

                var ratioIReal = (cos2ISqReal * cosAReal - cos2ISqImag * cosAImag) / cosAMagnitude;
                var ratioIImag = (cos2ISqImag * cosAReal - cos2ISqReal * cosAImag) / cosAMagnitude;
                factor = velL / (2 * velS);
                var termI2Real = factor * ratioIReal;
                var termI2Imag = factor * ratioIImag;

                // This common term mirrors case 7's with the incident and A angles exchanged: 2 *
                // cot(theta), (velL/(2 velS)) * cos^2(2 theta) over cos A, plus the same two C
                // terms now built from Vt_s/velS.
                var sumReal = termIReal + termI2Real + termCReal + termC2Real;
                var sumImag = termIImag + termI2Imag + termCImag + termC2Imag;

                // denom is sin(2A) * sum, and both the reflected-longitudinal and
                // transmitted-longitudinal results divide by it.
                var sin2AReal = Math.Sin(2 * angleA) * Math.Cosh(2 * angleAImag);
                var sin2AImag = Math.Cos(2 * angleA) * Math.Sinh(2 * angleAImag);
                var denomReal = sin2AReal * sumReal - sin2AImag * sumImag;
                var denomImag = sin2AReal * sumImag + sin2AImag * sumReal;
                var denomMagnitude = denomReal * denomReal + denomImag * denomImag;

                //reflected longitudinal
                var numeratorReal = cos2ISqReal * cosIReal - cos2ISqImag * cosIImag;
                var numeratorImag = cos2ISqReal * cosIImag + cos2ISqImag * cosIReal;
                var refLReal = (numeratorReal * denomReal - numeratorImag * denomImag) / denomMagnitude;
                var refLImag = (numeratorImag * denomReal - numeratorReal * denomImag) / denomMagnitude;
                factor = 4 * (velL / velS);
                refLReal = factor * refLReal;
                refLImag = factor * refLImag;
                reflection.ReflectedLongitudinalFactor = Math.Sqrt(refLReal * refLReal + refLImag * refLImag);

                //reflected transverse
                var denom2Real = sinAReal * sumReal - sinAImag * sumImag;
                var denom2Imag = sinAReal * sumImag + sinAImag * sumReal;
                var denom2Magnitude = denom2Real * denom2Real + denom2Imag * denom2Imag;
                // cosIOverDenom, cos(theta) over sin(A) * sum, is shared. The transverse
                // reflection scales it by -4 * velL/velS and subtracts 1, and the transverse
                // transmission scales it by its own factor.
                var cosIOverDenomReal = (cosIReal * denom2Real - cosIImag * denom2Imag) / denom2Magnitude;
                var cosIOverDenomImag = (cosIImag * denom2Real - cosIReal * denom2Imag) / denom2Magnitude;
                factor = -4 * (velL / velS);
                var refSReal = factor * cosIOverDenomReal - 1;
                var refSImag = factor * cosIOverDenomImag;
                reflection.ReflectedTransverseFactor = Math.Sqrt(refSReal * refSReal + refSImag * refSImag);

                //transmitted longitudinal
                var transNumeratorReal = termC2Real * cos2IReal - termC2Imag * cos2IImag;
                var transNumeratorImag = termC2Real * cos2IImag + termC2Imag * cos2IReal;
                // The numerator termC2 * cos(2 theta) reuses the scaled C term already built for
                // sum.
                var transLReal = (transNumeratorReal * denomReal - transNumeratorImag * denomImag) / denomMagnitude;
                var transLImag = (transNumeratorImag * denomReal - transNumeratorReal * denomImag) / denomMagnitude;
                factor = -4 * (rhoT / (Math.Pow(velS, 2) * rhoI)) * (Vt_long * velL) * Math.Pow(Vt_s / velS, 2);
                transLReal = factor * transLReal;
                transLImag = factor * transLImag;
                reflection.TransmittedLongitudinalFactor = Math.Sqrt(transLReal * transLReal + transLImag * transLImag);

                //transmitted transverse
                factor = -4 * (rhoT / (velS * rhoI)) * (Vt_long * velL) * Math.Pow(Vt_s / velS, 3);
                var transSReal = factor * cosIOverDenomReal;
                var transSImag = factor * cosIOverDenomImag;
                reflection.TransmittedTransverseFactor = Math.Sqrt(transSReal * transSReal + transSImag * transSImag);
            }

            // Every field is clamped to the range -2 to 2. Magnitudes from the complex branches
            // are never negative, so only the upper bound can change them. A NaN fails both
            // comparisons and is returned unchanged.
            if (reflection.ReflectedLongitudinalFactor > 2) reflection.ReflectedLongitudinalFactor = 2;
            if (reflection.ReflectedLongitudinalFactor < -2) reflection.ReflectedLongitudinalFactor = -2;

            if (reflection.ReflectedTransverseFactor > 2) reflection.ReflectedTransverseFactor = 2;
            if (reflection.ReflectedTransverseFactor < -2) reflection.ReflectedTransverseFactor = -2;

            if (reflection.TransmittedLongitudinalFactor > 2) reflection.TransmittedLongitudinalFactor = 2;
            if (reflection.TransmittedLongitudinalFactor < -2) reflection.TransmittedLongitudinalFactor = -2;

            if (reflection.TransmittedTransverseFactor > 2) reflection.TransmittedTransverseFactor = 2;
            if (reflection.TransmittedTransverseFactor < -2) reflection.TransmittedTransverseFactor = -2;

            return reflection;

        }
    }
}

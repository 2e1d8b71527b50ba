/*
 * Traces ultrasonic beams for one probe through the 2D ray-trace scene and works out what those
 * beams reach. ProjectBeam sets options on srvRayTrace and projects the main beam tree. The offset
 * and spread methods re-project shifted or turned copies of that tree as boundary beams, and
 * FillBeamBoundary fans many beams between two boundaries in parallel. CatchBeams walks every node
 * of a projected tree and, through BeamSegmentFindsProbe, tests whether a segment refracts back
 * into a probe's transducer. Static helpers compute near-field length and correct it for a
 * wedge-to-piece path. Options written to srvRayTrace stay set between calls, so later projections
 * see what earlier ones left.
 */
using devDept.Geometry;
using ZennoRia.PA;
using ZennoRia.TOFD;
using ZennoRia.UTObjects.Traditional;
using MiraRa;
using MiraRa._3D;
using MiraRa._3D.RayTracing;
using MathUtils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZennoRia.UTObjects.Base
{
   /// <summary>
   /// Holds a beam's origin, launch angle, skip count and wedge, plus scratch fields that
   /// FillBeamBoundary fills before its parallel workers read them.
   /// </summary>
   public class UTBeam
   {
      public const int DefaultNumSkips = 8;
      /// <summary>
      /// Origin and ProjectionAngle are the start point and launch angle that ProjectBeam hands to
      /// ProjectRay.
      /// </summary>
      public esgPoint Origin;
      public double ProjectionAngle;

      /// <summary>
      /// Base skip count for ProjectRay. ProjectBeam and the offset methods add one when a wedge or
      /// a second refraction node is present, so Skips 1 with a wedge traces with 2.
      /// </summary>
      public int Skips = 1;
      public float VelocityProbe;
      /// <summary>
      /// Reads VelocityProbe; no separate wedge velocity is stored.
      /// </summary>
      public float VelocityWedge => VelocityProbe;

      /// <summary>
      /// Piece velocity that the instance form of BeamSegmentFindsProbe passes into the refraction
      /// calculation; it starts at 1.
      /// </summary>
      public float VelocityPiece
      {
         get => _velocityPiece;
         set => _velocityPiece = value;
      }
      /// <summary>
      /// Takes the value of Controller.srvRayTrace when the instance is created; the methods here
      /// write their options onto it and call its ProjectRay.
      /// </summary>
      public esgRayTrace srvRayTrace = Controller.srvRayTrace;
      public WedgeBase CurrentWedge;
      public BeamCorrection Correction;
      float _velocityPiece = 1.0f;
      /// <summary>
      /// Starts as NaN; ProjectBeam copies it into the trace options on every call.
      /// </summary>
      public double Z = double.NaN;
      BeamCropTypes _beamCropType = BeamCropTypes.None;
      /// <summary>
      /// Project a beam. Return null if projection will put the beam outside the visible 2D region.
      /// </summary>
      public BeamTree ProjectBeam(VelocityModes velocityMode,
                              double transducerTangentWorldAngle,
                              RayTraceScene2D overrideReflectiveGeometries = null,
                              bool initialNodeRespectsSoundMode = false,
                              esgGraphic initialGeomIfNoWedge = null)
      {
         // Starts from Skips and gains one below when a wedge is set.
         int n = Skips;
         // Without an override, the whole scene from Controller.AllGeometry is the reflective
         // geometry.
         overrideReflectiveGeometries = overrideReflectiveGeometries ?? Controller.AllGeometry.RayTraceScene2D;


         // Both and Mixed switch on shear and compression rendering together; Shear alone switches
         // on only shear.
         srvRayTrace.options.RenderShear = (velocityMode == VelocityModes.Shear ||
                                            velocityMode == VelocityModes.Both ||
                                            velocityMode == VelocityModes.Mixed);

         srvRayTrace.options.RenderCompress = (velocityMode == VelocityModes.Compression ||
                                               velocityMode == VelocityModes.Both ||
                                               velocityMode == VelocityModes.Mixed);

         // Default velocities are read from the subject piece on each call, so a change to the
         // piece is picked up by the next projection.
         srvRayTrace.options.DefaultVelocityShear = Controller.Document.SubjectPiece.VelocityShear;
         srvRayTrace.options.DefaultVelocityLong = Controller.Document.SubjectPiece.VelocityLong;
         srvRayTrace.options.Z = Z;

         // With a wedge, the wedge becomes the initial geometry and refraction is forced. Without
         // one, initialGeomIfNoWedge (possibly null) is used and forced refraction is switched
         // off, which also clears a ForceRefraction left on by the offset methods.
         if (CurrentWedge != null)
         {
            // The wedge's long and shear velocities are both set to its single Velocity before the
            // trace.
            CurrentWedge._VelocityLong = CurrentWedge.Velocity;
            CurrentWedge._VelocityShear = CurrentWedge.Velocity;
            CurrentWedge.Density = CurrentWedge.Density;
            srvRayTrace._initialGeometry = CurrentWedge;
            srvRayTrace.options.ForceRefraction = true;
            n++;
         }
         else
         {
            srvRayTrace._initialGeometry = initialGeomIfNoWedge;
            srvRayTrace.options.ForceRefraction = false;
         }
         // Only Compression maps to the compression sound mode; Shear, Both and Mixed all start
         // the ray as shear.
         SoundModes mode = SoundModes.Shear;
         if (velocityMode == VelocityModes.Compression)
            mode = SoundModes.Compression;
         // The two zero arguments sit in the slots where the spread methods pass their shear and
         // compression refraction angles; here they stay zero.
         return srvRayTrace.ProjectRay(Origin, ProjectionAngle, transducerTangentWorldAngle, n,
            overrideReflectiveGeometries, 0, 0, 9999, 9999, Correction, mode, initialNodeRespectsSoundMode);
      }

      /// <summary>
      /// If successful, draw the result on the comand layer, and return true. If no intersection
      /// draw nothing and return false
      /// </summary>
      public bool CatchBeam(ProbeBase Probe, BeamTree Beam, bool Ghosted, esgLayer Layer, out ProbeBase catchProbe, out double catchAngle,
                         out esgPoint catchTransducerPoint, out esgPoint pieceExitPoint)
      {
         // CatchModes.All lets any probe that passes the filters in CatchBeams catch the beam, not
         // just the pitch probe.
         esgLine result = CatchBeam(Probe, Beam, CatchModes.All, out catchProbe, out catchAngle, out catchTransducerPoint,
            out pieceExitPoint);

         if (result != null)
         {
            // On success the two graphics from DrawCatchBeam go onto the given layer; when nothing
            // is caught, nothing is drawn.
            var newGraphics = DrawCatchBeam(Beam, Ghosted, result);
            Layer.AddRange(newGraphics);
            return true;
         }
         else return false;
      }

      /// <summary>
      /// Builds a one-segment beam tree along the catch line twice: a wide yellow highlight and a
      /// thin dashed green copy over it. This is an iterator, so the trees are built only when the
      /// caller enumerates the result, as Layer.AddRange does.
      /// </summary>
      public static IEnumerable<esgGraphic> DrawCatchBeam(BeamTree Beam, bool Ghosted, esgLine lnCatch)
      {
         BeamTree beamTreeCatchHighlight = new BeamTree(lnCatch.Start);
         BeamNode refractNode = new BeamNode(null, BeamNodeDescriptor.RefractComp,
                                                    lnCatch.End);
         // The single compression-refraction child turns the root at lnCatch.Start into one
         // straight segment ending at lnCatch.End.
         beamTreeCatchHighlight.RootNode.RefractCompressNode = refractNode;
         beamTreeCatchHighlight.LineStyle.Width = 3;
         beamTreeCatchHighlight.LineColor = System.Drawing.Color.Yellow;
         beamTreeCatchHighlight.ExtrudeDepth = 0;
         beamTreeCatchHighlight.ExtrudeZ = Beam.ExtrudeZ;
         refractNode.StartPoint = lnCatch.Start;

         // Cloned after the highlight is fully set up, then given its own width, colour and dash
         // style.
         BeamTree beamTreeCatchForeground = beamTreeCatchHighlight.Clone();
         beamTreeCatchForeground.LineStyle.Width = 1;
         beamTreeCatchForeground.LineColor = System.Drawing.Color.Green;
         beamTreeCatchForeground.ExtrudeZ = Beam.ExtrudeZ;
         beamTreeCatchForeground.LineDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
         beamTreeCatchForeground.Reflective = true;

         // Ghosted draws both trees light gray and narrows the highlight to width 1, so only the
         // dash pattern tells them apart.
         if (Ghosted)
         {
            beamTreeCatchHighlight.LineStyle.Width = 1;
            beamTreeCatchHighlight.LineColor = System.Drawing.Color.LightGray;
            beamTreeCatchForeground.LineColor = System.Drawing.Color.LightGray;
         }

         yield return beamTreeCatchHighlight;
         yield return beamTreeCatchForeground;
      }
      /// <summary>
      /// One catch hit. Beam is the red line from the tested node's point to the transducer hit,
      /// PieceIntersectNode is the beam node tested, and TransducerIntersectNode is the node
      /// BeamSegmentFindsProbe built for the leg into the transducer.
      /// </summary>
      public class CatchBeamsResult
      {
         public esgLine Beam;
         public ProbeBase Probe;
         public double Angle;
         public esgPoint TransducerPoint;
         public esgPoint PieceExitPoint;
         public BeamNode PieceIntersectNode;
         public BeamNode TransducerIntersectNode;
      }

      /// <summary>
      /// Tests every node of beamTree against candidate probes in order: the pitch probe first,
      /// then other probes by the distance of their transducer-face centres from the origin,
      /// nearest first. This is an iterator, so each enumeration runs the search again and yields
      /// hits as they are found.
      /// </summary>
      public IEnumerable<CatchBeamsResult> CatchBeams(ProbeBase pitchProbe, BeamTree beamTree,
                                                          CatchModes catchMode)
      {
         //find the nearest and then the others
         var orderedProbes = new List<ProbeBase>();
         orderedProbes.Add(pitchProbe);
         // Keys sort by distance, so the values come out nearest first; faces at exactly the same
         // distance share one list in insertion order.
         SortedDictionary<double, List<esgLine>> transducerFaceGroups =
                                                    new SortedDictionary<double, List<esgLine>>();

         foreach (esgLine transducerFace in Controller.TransducerFaces)
         {
            double distanceToZero = transducerFace.Center.Distance(new esgPoint(0, 0));
            if (!transducerFaceGroups.ContainsKey(distanceToZero))
               transducerFaceGroups[distanceToZero] = new System.Collections.Generic.List<esgLine>();
            transducerFaceGroups[distanceToZero].Add(transducerFace);
         }
         foreach (List<esgLine> transducerFaces in transducerFaceGroups.Values)
         {
            foreach (esgLine transducerFace in transducerFaces)
            {
               // Faces not tagged with a probe are skipped. The Contains check stops a probe with
               // several faces, or the pitch probe itself, from being tested twice.
               if (transducerFace.TagObject == null || !(transducerFace.TagObject is ProbeBase))
                  continue;

               ProbeBase probe = (ProbeBase)transducerFace.TagObject;
               if (!orderedProbes.Contains(probe))
                  orderedProbes.Add(probe);
            }
         }

         foreach (ProbeBase probe in orderedProbes)
         {
            // TOFD probes never catch. The runtime type must equal the pitch probe's type exactly,
            // so a subclass does not match its base.
            if (probe is TOFDProbe)
               continue;
            if (pitchProbe.GetType() != probe.GetType())
               continue;
            // Only probes whose side position exactly equals the tree's extrude Z are considered.
            if (probe.SidePosition != beamTree.ExtrudeZ)
               continue;

            if (catchMode == CatchModes.Single && !(probe == pitchProbe))
               continue;

            // SameOrientation rejects probes whose FrontPosition has the opposite sign to the
            // pitch probe's; a zero on either side never rejects.
            if (catchMode == CatchModes.SameOrientation &&
                 ((probe.FrontPosition > 0 && pitchProbe.FrontPosition < 0) ||
                   (probe.FrontPosition < 0 && pitchProbe.FrontPosition > 0)))
               continue;

            // Only PA and UT probes get a wedge-bottom line, and only PA probes get a damper;
            // other probe types keep null for both.
            esgLine wedgeBottom = null;
            esgPolygon wedgeDamper = null;
            if (probe is PAProbe)
            {
               PAProbe catchPAProbe = (PAProbe)probe;
               wedgeDamper = catchPAProbe.Damper;
               wedgeBottom = new esgLine(catchPAProbe.Wedge.PointBackBottom,
                                         catchPAProbe.Wedge.PointFrontBottom);
            }
            else if (probe is UTProbe)
            {
               UTProbe catchUTProbe = (UTProbe)probe;
               wedgeBottom = new esgLine(catchUTProbe.Wedge.PointBackBottom,
                                         catchUTProbe.Wedge.PointFrontBottom);
            }

            // Each node is tested as its own segment, so one probe can give several results from
            // different nodes.
            foreach (BeamNode nd in beamTree.AllNodes())
            {
               // The result is filled through the ref and out arguments and is yielded only when
               // the test succeeds.
               var result = new CatchBeamsResult() { Probe = probe, PieceIntersectNode = nd };
               if (BeamSegmentFindsProbe(probe, nd,
                                         wedgeBottom, wedgeDamper,
                                         ref result.Angle,
                                         ref result.TransducerPoint,
                                         ref result.PieceExitPoint,
                                         out esgPoint ptIntersect,
                                         out result.TransducerIntersectNode))
               {
                  // On the normal path ptIntersect is the last intersection BeamSegmentFindsProbe
                  // found, the point on the transducer baseline.
                  result.Beam = new esgLine(System.Drawing.Color.Red, 3,
                                                 nd.Point,
                                                 ptIntersect);

                  yield return result;
               }
            }
         }
      }

      /// <summary>
      /// Returns only the first hit of CatchBeams, or null with empty points, a null probe and a
      /// zero angle. Any() and First() each start a fresh enumeration of the iterator, so the
      /// search up to the first hit runs twice.
      /// </summary>
      public esgLine CatchBeam(ProbeBase pitchProbe, BeamTree beamTree,
                               CatchModes catchMode,
                               out ProbeBase catchProbe,
                               out double catchAngle,
                               out esgPoint catchTransducerPoint,
                               out esgPoint pieceExitPoint)
      {
         var found = CatchBeams(pitchProbe, beamTree, catchMode);
         if (found.Any())
         {
            var first = found.First();
            catchProbe = first.Probe;
            catchAngle = first.Angle;
            catchTransducerPoint = first.TransducerPoint;
            pieceExitPoint = first.PieceExitPoint;
            return first.Beam;
         }
         catchProbe = null;
         catchAngle = 0;
         catchTransducerPoint = esgPoint.EmptyPoint;
         pieceExitPoint = esgPoint.EmptyPoint;
         return null;
      }

      /// <summary>
      /// Builds a delegate bound to one PA probe that captures its wedge bottom and damper once, so
      /// callers can test many segments with their own tracer and piece velocity. The delegate
      /// returns the transducer node on a catch, otherwise null.
      /// </summary>
      public static UTBeam.BeamSegmentFindsProbeDelegate GetBeamSetFindsProbe(PAProbe Probe)
      {
         esgLine wedgeBottom = new esgLine(Probe.Wedge.PointBackBottom, Probe.Wedge.PointFrontBottom);
         esgPolygon wedgeDamper = Probe.Damper;
         esgLine transducerBaseLine = Probe.TransducerBaseLine();
         transducerBaseLine.Extend(10, LineExtensions.Start | LineExtensions.End);
         return delegate (esgRayTrace rayTrace, float VelocityPiece, BeamNode endNode, esgLine overrideTransducerFace,
																	 IEnumerable<esgGraphic> graphicsToIgnore, BeamCorrection correction)
         {
            // Angle and points are locals, so the delegate reports only the node and drops the
            // catch angle and exit point.
            double angle = 0;
            esgPoint transducerPoint = esgPoint.EmptyPoint, pieceExitPoint = esgPoint.EmptyPoint, ptIntersect;
            BeamNode outNode;
            if (BeamSegmentFindsProbe(rayTrace, VelocityPiece, Probe, endNode, wedgeBottom, wedgeDamper,
                                      ref angle, ref transducerPoint, ref pieceExitPoint, out ptIntersect, out outNode, overrideTransducerFace, graphicsToIgnore, correction))
               return outNode;
            return null;
         };

      }

      /// <summary>
      /// Find if the given beam segment is detected by the probe.
      /// </summary>
      public bool BeamSegmentFindsProbe(ProbeBase probe, BeamNode endNode, esgLine wedgeBottom,
                                        esgPolygon wedgeDamper,
                                        ref double catchAngle,
                                        ref esgPoint catchTransducerPoint,
                                        ref esgPoint pieceExitPoint,
                                        out esgPoint ptIntersect,
                                        out BeamNode node,
                                        esgLine overrideTransducerFace = null,
                                        IEnumerable<esgGraphic> graphicsToIgnore = null, BeamCorrection correction = null)
      {
         // Instance form: uses this beam's srvRayTrace and VelocityPiece.
         return BeamSegmentFindsProbe(srvRayTrace, VelocityPiece, probe, endNode, wedgeBottom,
                                      wedgeDamper,
                                      ref catchAngle,
                                      ref catchTransducerPoint,
                                      ref pieceExitPoint,
                                      out ptIntersect,
                                      out node,
                                      overrideTransducerFace,
                                      graphicsToIgnore, correction);
      }

      /// <summary>
      /// Tests the segment from endNode.StartPoint to endNode.Point. It finds where that line meets
      /// the scene and refracts it into the transducer velocity. The refracted ray must then hit no
      /// reflector outside graphicsToIgnore, must cross the wedge bottom when the probe has a
      /// wedge, must miss the damper and must reach the transducer baseline. The three ref outputs
      /// change only on success.
      /// </summary>
      public static bool BeamSegmentFindsProbe(esgRayTrace srvRayTrace,
                                                  float VelocityPiece,
                                       ProbeBase probe, BeamNode endNode,
                                       esgLine wedgeBottom,
                                       esgPolygon wedgeDamper,
                                       ref double catchAngle,
                                       ref esgPoint catchTransducerPoint,
                                       ref esgPoint pieceExitPoint,
                                       out esgPoint ptIntersect,
                                       out BeamNode node,
                                       esgLine overrideTransducerFace = null,
												IEnumerable<esgGraphic> graphicsToIgnore = null, BeamCorrection correction = null)
      {
         esgLine lnBeam = new esgLine(endNode.StartPoint, endNode.Point);
         esgLine lnIntersectRef;
         esgGraphic reflector;
         esgLine lnIntersect;
         bool sidewall;
         esgPoint highTempPoint;
         if (probe is PAProbe)
         {
            PAProbe paProbe = probe as PAProbe;
            // High-temperature PA probes that use the black box for this correction hand the whole
            // test to the wedge's high-temperature object.
            if (paProbe.IsInHighTempMode && paProbe.Wedge.UseBlackBox(correction))
            {
               return probe.Wedge.HighTempWedgeObject.BeamSegmentFindsProbeHighTemp(srvRayTrace,
                  VelocityPiece,
                  probe, lnBeam, wedgeBottom,
                  wedgeDamper, ref catchAngle, ref catchTransducerPoint, ref pieceExitPoint, out ptIntersect, out node, overrideTransducerFace, graphicsToIgnore);
            }
         }

         node = null;
         // An empty list lets the Contains check below run without a null test.
         graphicsToIgnore = graphicsToIgnore ?? new List<esgGraphic>();
         if (srvRayTrace.LocateClosestIntersectGeometry(lnBeam.Start, lnBeam.Angle, out lnIntersectRef,
                                                        out reflector,
                                                        out ptIntersect,
                                                        out lnIntersect,
                                                        out sidewall,
                                                        out ISceneSolidObject2D _))
         {
            // lnDiffractor is the traced beam from the segment start, used as the incoming ray for
            // the refraction angle.
            esgLine lnDiffractor = srvRayTrace.Beam(lnBeam.Start, lnBeam.Angle);
            esgLine transducerBaseLine = overrideTransducerFace ?? probe.TransducerBaseLine();
            // Refraction goes from VelocityPiece into the velocity of the transducer baseline or
            // override face; the result passes through float.
            double d_angleIntersect = (float)esgRayTrace.RefractionAngle(lnDiffractor,
                                                                     ptIntersect,
                                                                     lnIntersect,
                                                                     VelocityPiece,
                                                                     transducerBaseLine.Velocity);
            // A NaN angle skips the rest and ends in the final return false.
            if (!double.IsNaN(d_angleIntersect))
            {
               // The refracted ray starts at the segment's end point.
               lnIntersectRef = srvRayTrace.Beam(lnBeam.End, d_angleIntersect);
               esgLine refractedTest = (esgLine)lnIntersectRef.Clone();
               // Only this extended copy is used for the wedge-bottom and damper tests. It starts
               // 50 units back in the piece so it crosses the wedge bottom it would start on.
               refractedTest.Extend(50, LineExtensions.Start);

               // The out arguments replace lnIntersectRef, ptIntersect and lnIntersect, so the
               // transducer test and pieceExitPoint below use the line this call returns, while
               // refractedTest keeps the refracted ray. Any hit whose reflector is not in
               // graphicsToIgnore blocks the catch.
               if (srvRayTrace.LocateClosestIntersectGeometry(lnIntersectRef.Start, lnIntersectRef.Angle,
                                                              out lnIntersectRef, out reflector,
                                                              out ptIntersect, out lnIntersect,
                                                              out sidewall,
                                                              out ISceneSolidObject2D _))
               {
                  if (!graphicsToIgnore.Contains(reflector))
                     return false;
               }

					// for traditional probes(UT angle beam) wedgeBottom will be null because they do not have wedges.
					if (probe.HasWedge)
						// First, test for intersection with line beneath wedge
						if (!esgRayTrace.FindIntersection(refractedTest, wedgeBottom, out highTempPoint,  out lnIntersect))
							return false;

               // Crossing the damper blocks the catch, the reverse of the wedge-bottom test.
               if (wedgeDamper != null)
               {
                  //second, test for intersection with the wedge itself
                  if (esgRayTrace.FindIntersection(refractedTest, wedgeDamper, out ptIntersect,
                                                  out lnIntersect))
                     return false;
               }


               //if the refracted beam finds the transducer base line, this is a detection!
               if (!esgRayTrace.FindIntersection(lnIntersectRef, transducerBaseLine, out ptIntersect,
                                                     out lnIntersect))
                  return false;

               // The transducer point is the baseline intersection; the piece exit point is the
               // start of lnIntersectRef.
               catchTransducerPoint = ptIntersect;
               pieceExitPoint = lnIntersectRef.Start;

               // Folds the segment angle into 0..90. Above 90 it subtracts 90 until the angle is
               // at most 90, so 200 gives 110 and then 20; otherwise it takes 90 minus the angle,
               // so 60 gives 30.
               catchAngle = lnBeam.Angle;
               if (catchAngle > 90)
               {
                  while (catchAngle > 90)
                     catchAngle = catchAngle - 90;
               }
               else
               {
                  catchAngle = 90 - catchAngle;
               }

               // The new node is the leg from the segment end into the transducer, with the
               // probe's wedge as its geometry and velocity.
               node = new BeamNode(null, BeamNodeDescriptor.RefractComp,
                                               catchTransducerPoint);
               node.Geometry = probe.Wedge;
               node.Reflector = reflector;
               node.Velocity = probe.Wedge.Velocity;
               node.StartPoint = lnBeam.End;
               node.StartIntersectRefLine = (endNode.IntersectRefLine.Clone() as esgLine);
               node.IntersectRefLine = lnIntersect;
               // AngleIntersect is the relative angle between the baseline hit line and that leg;
               // Length is the leg's length.
               node.AngleIntersect = lnIntersect.RelativeAngle(new esgLine(lnBeam.End,
                                                                           ptIntersect));
               node.Length = lnBeam.End.Distance(ptIntersect);

               return true;
            }
         }
         return false;
      }

      /// <summary>
      /// Get near field length from parameters
      /// </summary>
      /// <param name="ElementWidth">in mm</param>
      /// <param name="ActiveAperture">in mm</param>
      /// <param name="TransducerFrequency">in Hz</param>
      /// <param name="ProbeVelocity">in m/s</param>
      /// <returns>Near field length in mm</returns>
      public static double NearFieldLength(float ElementWidth, float ActiveAperture,
                                           float TransducerFrequency, float ProbeVelocity)
      {
         // Uses the larger dimension as D and the KFactor correction: k·f·D²/(4·v). Width and
         // aperture 10 give k ≈ 1.3696; with f 5 and v 5.9 this is 1.3696 × 500 / 23.6 ≈ 29.02.
         double k = KFactor(ElementWidth, ActiveAperture);
         double D = Math.Max(ElementWidth, ActiveAperture);

         double NearFieldLength = (k * TransducerFrequency * Math.Pow(D, 2)) / (4.0f * ProbeVelocity);  // mm

         return NearFieldLength;

      }

      /// <summary>
      /// Circular form without k: D² / (4·v/f), which equals D²·f/(4v); Diameter 10, f 5 and v 5.9
      /// give 100 / 4.72 ≈ 21.19.
      /// </summary>
      public static double NearFieldLength(float Diameter, float TransducerFrequency, float ProbeVelocity)
      {
         double NearFieldLength = Math.Pow(Diameter, 2) / (4.0f * (ProbeVelocity / TransducerFrequency));
         return NearFieldLength;
      }

      /// <summary>
      /// Calculates near field, taking beam displacement/geometric uncertainty before coupling to the piece
      /// into account.
      /// </summary>
      /// <returns> Near field length in mm</returns>
      public static double NearFieldLength(float ElementWidth, float ActiveAperture,
                                           float TransducerFrequency, float ProbeVelocity,
                                           float PieceVelocity,
                                           float BeamDistanceBeforePiece,
                                           double RefractedAngle,
                                           double AlphaAngle)
      {
         // Computes the same uncorrected value as the rectangular overload, then AdjustNearField
         // corrects the part lying beyond BeamDistanceBeforePiece.
         double k = KFactor(ElementWidth, ActiveAperture);
         double D = Math.Max(ElementWidth, ActiveAperture);

         // k * f * D^2 / 4c_wedge
         double NearFieldLength = (k * TransducerFrequency * Math.Pow(D, 2)) / (4.0f * ProbeVelocity);  // mm

         return AdjustNearField(NearFieldLength, BeamDistanceBeforePiece, ProbeVelocity,
                                PieceVelocity, RefractedAngle, AlphaAngle);
      }

      public static double NearFieldLength(float Diameter, float TransducerFrequency, float ProbeVelocity,
                                           float PieceVelocity,
                                           float BeamDistanceBeforePiece,
                                           double RefractedAngle,
                                           double AlphaAngle)
      {
         // Circular near field, corrected in the same way.
         double NearFieldLength = Math.Pow(Diameter, 2) / (4.0f * (ProbeVelocity / TransducerFrequency));
         return AdjustNearField(NearFieldLength, BeamDistanceBeforePiece, ProbeVelocity,
                                PieceVelocity, RefractedAngle, AlphaAngle);
      }

      /// <summary>
      /// Keeps the part up to BeamDistanceBeforePiece and scales the rest by
      /// ProbeVelocity/PieceVelocity and by cos(RefractedAngle)/cos(AlphaAngle). A near field
      /// shorter than that distance is returned unchanged.
      /// </summary>
      private static double AdjustNearField(double nfBeforePiece,
                                            float BeamDistanceBeforePiece,
                                            float ProbeVelocity,
                                            float PieceVelocity,
                                            double RefractedAngle,
                                            double AlphaAngle)
      {
         if (nfBeforePiece < BeamDistanceBeforePiece)
            return nfBeforePiece;
         // Example: near field 30, distance 10, velocities 2 and 4 give distBeforeScaling 20,
         // scaleFactor 0.5, distAfterScaling 10 and newNearField 20.
         double distBeforeScaling = nfBeforePiece - BeamDistanceBeforePiece;
         double scaleFactor = ProbeVelocity / PieceVelocity;
         double distAfterScaling = distBeforeScaling - distBeforeScaling * scaleFactor;
         // newNearField equals BeamDistanceBeforePiece + distBeforeScaling × scaleFactor, so it
         // drops below the distance only when the velocity ratio is negative.
         double newNearField = nfBeforePiece - distAfterScaling;
         if (newNearField < BeamDistanceBeforePiece)
            return nfBeforePiece;
         distAfterScaling = newNearField - BeamDistanceBeforePiece;
         // Continuing the example with RefractedAngle 60 and AlphaAngle 0, the factor is 0.5, so
         // 10 × 0.5 = 5 and the result is 10 + 5 = 15.
         double displacementFactor = Math.Cos(Angles.Radians(RefractedAngle)) /
                                     Math.Cos(Angles.Radians(AlphaAngle));
         double distBeforeDisplacement = distAfterScaling * displacementFactor;
         double result = BeamDistanceBeforePiece + distBeforeDisplacement;

         double oldWay = AdjustNearField2(nfBeforePiece, BeamDistanceBeforePiece, ProbeVelocity,
                                          PieceVelocity, RefractedAngle, AlphaAngle);
         return result;
      }

      /// <summary>
      /// The same correction in one expression: distance + (near field − distance) × cosine ratio ×
      /// velocity ratio, with the velocity ratio in float. The example above again gives 10 + 20 ×
      /// 0.5 × 0.5 = 15.
      /// </summary>
      public static double AdjustNearField2(double nfBeforePiece,
                                            float BeamDistanceBeforePiece,
                                            float ProbeVelocity,
                                            float PieceVelocity,
                                            double RefractedAngle,
                                            double AlphaAngle)
      {
         if (nfBeforePiece < BeamDistanceBeforePiece)
            return nfBeforePiece;

         float scaleFactor = ProbeVelocity / PieceVelocity;
         double displacementFactor = Math.Cos(Angles.Radians(RefractedAngle)) /
                                      Math.Cos(Angles.Radians(AlphaAngle));
         double distPastBeamDistance = nfBeforePiece - BeamDistanceBeforePiece;
         double result = BeamDistanceBeforePiece + distPastBeamDistance * displacementFactor * scaleFactor;
         return result;
      }

      /// <summary>
      /// The combined factor AdjustNearField applies beyond the entry distance; velocities 2 and 4
      /// with angles 60 and 0 give 0.5 × 0.5 = 0.25.
      /// </summary>
      public static double AdjustNearFieldFactor(double ProbeVelocity, double PieceVelocity,
                                                 double RefractedAngle, double  AlphaAngle)
      {
         double scaleFactor = ProbeVelocity / PieceVelocity;
         double displacementFactor = Math.Cos(Angles.Radians(RefractedAngle)) /
                                      Math.Cos(Angles.Radians(AlphaAngle));
         return scaleFactor * displacementFactor;
      }

      /// <summary>
      /// B is the smaller dimension over the larger, so 0 &lt; B ≤ 1 for positive inputs, and it
      /// feeds a cubic. B 1 (equal sizes, else branch) gives 1.3696; B 0.5 gives about 1.0112.
      /// </summary>
      public static double KFactor(float ElementWidth, float ActiveAperture)
      {
         double B;
         if (ElementWidth < ActiveAperture)
            B = (ElementWidth / ActiveAperture);
         else
            B = (ActiveAperture / ElementWidth);

         double value = 0.6739 * Math.Pow(B, 3) - 0.3584 * Math.Pow(B, 2) + 0.0771 * B + 0.978;
         return value;
      }

      /// <summary>
      /// Top and bottom are the same tree shifted by +SpreadWidth/2 and −SpreadWidth/2 across its
      /// first segment, so they lie SpreadWidth apart.
      /// </summary>
      public void BeamParallelBoundariesAsNaturalTrace(double transducerTangentAngle,
                                               BeamTree BeamTreeIn,
                                               out BeamTree ParallelSpreadTop,
                                               out BeamTree ParallelSpreadBottom,
                                               double SpreadWidth)
      {
         ParallelSpreadTop = BeamParallelOffsetAsNaturalTrace(transducerTangentAngle, ref BeamTreeIn, SpreadWidth);
         ParallelSpreadBottom = BeamParallelOffsetAsNaturalTrace(transducerTangentAngle, ref BeamTreeIn, -SpreadWidth);
      }

      /// <summary>
      /// Shifts the start across the first segment and re-projects along that segment's direction
      /// with no refraction-angle overrides. SpreadWidth 4 at angle 30 halves to 2 with direction
      /// 120°, so X moves by −1 and Y by about 1.732.
      /// </summary>
      public BeamTree BeamParallelOffsetAsNaturalTrace(double transducerTangentAngle, ref BeamTree beamTree,
                                               double SpreadWidth)
      {
         //Minimal example of offsetting a beam by perpendicular distance..
         //start by offseting initial beam origin by the calculated perp offset +/-
         esgPoint ptBeamTreeStart = beamTree.RootNode.Point;
         esgPoint ptRefractionStart = beamTree.RootNode.RefractCompressNode.Point;
         int n = Skips;
         // The angle from the root to the first refraction point is the launch angle.
         double d_angleBeamTree = ptBeamTreeStart.Angle(ptRefractionStart);

         SpreadWidth = SpreadWidth / 2;
         double a = Angles.Radians(d_angleBeamTree + 90);
         ptBeamTreeStart.X += (SpreadWidth * Math.Cos(a));
         ptBeamTreeStart.Y += (SpreadWidth * Math.Sin(a));

         BeamTree ParallelSpread = srvRayTrace.ProjectRay(ptBeamTreeStart, d_angleBeamTree, transducerTangentAngle, n,
                                          Controller.AllGeometry.RayTraceScene2D, 0, 0, 9999, 9999);

         // Drawn as a wide, round-joined line in the configured beam spread colour.
         ParallelSpread.LineStyle.Width = 5;
         ParallelSpread.LineStyle.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
         ParallelSpread.LineStyle.Color = Controller.Options.BeamSpreadColor;
         return ParallelSpread;
      }

      /// <summary>
      /// Absolute values make the top boundary always take positive spreads and the bottom negative
      /// ones, whatever signs the caller passes.
      /// </summary>
      public void BeamSpreadBoundaries(double transducerTangentAngle,
                             ref BeamTree beamSet,
                             float ProbeSpread, float PieceSpreadShear,
                             float PieceSpreadCompress,
                             out BeamTree SpreadTop, out BeamTree SpreadBottom,
                             BeamCropTypes cropType, float cropValue)
      {
         ProbeSpread = Math.Abs(ProbeSpread);
         PieceSpreadShear = Math.Abs(PieceSpreadShear);
         PieceSpreadCompress = Math.Abs(PieceSpreadCompress);

         SpreadTop = BeamSpreadOffset(transducerTangentAngle, ref beamSet, ProbeSpread, PieceSpreadShear,
            PieceSpreadCompress, cropType, cropValue);
         SpreadBottom = BeamSpreadOffset(transducerTangentAngle, ref beamSet, -ProbeSpread,
                                        -PieceSpreadShear, -PieceSpreadCompress, cropType, cropValue);
      }

      /// <summary>
      /// Top and bottom use opposite signs of width and piece spreads. With ContactProbe or
      /// offsetAtTransducer the halved width is a sideways shift; otherwise it is added to the
      /// launch angle.
      /// </summary>
      public void BeamParallelBoundaries(double transducerTangentAngle,
                                         BeamTree BeamTreeIn,
                                         out BeamTree ParallelSpreadTop,
                                         out BeamTree ParallelSpreadBottom,
                                         float PieceSpreadShear, float PieceSpreadCompress,
                                         double SpreadWidth = 1.0, bool ContactProbe = false,
                                         bool offsetAtTransducer=false)
      {
         ParallelSpreadTop = BeamParallelOffset(transducerTangentAngle, ref BeamTreeIn, SpreadWidth,
                                    PieceSpreadShear, PieceSpreadCompress, ContactProbe, offsetAtTransducer);

         ParallelSpreadBottom = BeamParallelOffset(transducerTangentAngle, ref BeamTreeIn, -SpreadWidth,
                                                  -PieceSpreadShear, -PieceSpreadCompress,
                                                   ContactProbe, offsetAtTransducer);
      }

      /// <summary>
      /// Returns null for a tree without a root. SpreadWidth is a distance when ContactProbe or
      /// offsetAtTransducer is set, with half of it applied across the first segment; otherwise it
      /// is an angle added to the launch direction when a second refraction node exists.
      /// </summary>
      public BeamTree BeamParallelOffset(double transducerTangentAngle, ref BeamTree beamTree, double SpreadWidth,
                                         double PieceSpreadShear, double PieceSpreadCompress,
                                         bool ContactProbe=false, bool offsetAtTransducer=false)
      {
         if (beamTree.RootNode == null)
            return null;
         //Minimal example of offsetting a beam by perpendicular distance..
         //start by offseting initial beam origin by the calculated perp offset +/-
         esgPoint ptBeamTreeStart = beamTree.RootNode.Point;
         esgPoint ptRefractionStart = beamTree.RootNode.RefractCompressNode.Point;
         int n = Skips;
         double d_angleBeamTree = ptBeamTreeStart.Angle(ptRefractionStart);

         double d_angleRefractionCompress = d_angleBeamTree;
         double d_angleRefractionShear = d_angleBeamTree;
         // Only in this branch are the piece spreads halved as well; otherwise they are added
         // whole.
         if (ContactProbe || offsetAtTransducer)
         {
            SpreadWidth = SpreadWidth / 2;
            PieceSpreadShear = PieceSpreadShear / 2;
            PieceSpreadCompress = PieceSpreadCompress / 2;

            double a = Angles.Radians(d_angleBeamTree + 90);
            ptBeamTreeStart.X += (SpreadWidth * Math.Cos(a));
            ptBeamTreeStart.Y += (SpreadWidth * Math.Sin(a));
         }
         double refractionAngleShear = 0, refractionAngleCompress = 0;

         // A compression node after the first refraction sets the piece compression angle to its
         // current angle plus PieceSpreadCompress, forces refraction on the shared tracer and adds
         // one skip.
         if (!ContactProbe && beamTree.RootNode.RefractCompressNode.RefractCompressNode != null)
         {
            esgPoint ptRefraction2ndStart = beamTree.RootNode.RefractCompressNode.RefractCompressNode.Point;
            d_angleRefractionCompress = ptRefractionStart.Angle(ptRefraction2ndStart);

            // ForceRefraction stays set on srvRayTrace after this method returns; the next
            // ProjectBeam sets it again.
            srvRayTrace.options.ForceRefraction = true;

            refractionAngleCompress = ptRefractionStart.Angle(ptRefraction2ndStart) + PieceSpreadCompress;

            if (!offsetAtTransducer)
               d_angleBeamTree += SpreadWidth;
            n++;
         }

         if (!ContactProbe && beamTree.RootNode.RefractCompressNode.RefractShearNode != null)
         {
            esgPoint ptRefraction2ndStart = beamTree.RootNode.RefractCompressNode.RefractShearNode.Point;
            d_angleRefractionShear = ptRefractionStart.Angle(ptRefraction2ndStart);

            srvRayTrace.options.ForceRefraction = true;

            refractionAngleShear = ptRefractionStart.Angle(ptRefraction2ndStart) + PieceSpreadShear;

            if (n==Skips)
            {
               if (!offsetAtTransducer)
                  d_angleBeamTree += SpreadWidth;             // only do by itself, if no compression node is there
               n++;                                        // with both active nothing changes
            }
         }

         // This passes the current compression and shear angles after the spread-adjusted ones.
         // For a contact probe both refraction angles stay zero and both extra angles equal the
         // launch angle.
         BeamTree ParallelSpread = srvRayTrace.ProjectRay(ptBeamTreeStart, d_angleBeamTree, transducerTangentAngle, n,
                                           Controller.AllGeometry.RayTraceScene2D, refractionAngleShear,
                                           refractionAngleCompress, d_angleRefractionCompress,
                                           d_angleRefractionShear);


         ParallelSpread.LineStyle.Width = 5;
         ParallelSpread.LineStyle.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
         ParallelSpread.LineStyle.Color = Controller.Options.BeamSpreadColor;
         return ParallelSpread;
      }

      /// <summary>
      /// Like BeamParallelOffset, but the start is never shifted. Half of ProbeSpread turns the
      /// launch angle and half of each piece spread turns the refraction angles, and only when a
      /// wedge is set. Returns null for a null tree or root.
      /// </summary>
      public BeamTree BeamSpreadOffset(double transducerTangentAngle, ref BeamTree beamTree, double ProbeSpread,
                                       double PieceSpreadShear, double PieceSpreadCompress,
                                       BeamCropTypes cropType, float cropValue)
      {
         if (beamTree?.RootNode == null)
            return null;
         ProbeSpread = ProbeSpread / 2; //split
         PieceSpreadShear = PieceSpreadShear / 2; //split
         PieceSpreadCompress = PieceSpreadCompress / 2; //split
         //Minimal example of offsetting a beam by perpendicular distance..
         //start by offseting initial beam origin by the calculated perp offset +/-
         esgPoint ptBeamTreeStart = beamTree.RootNode.Point;
         esgPoint ptRefractionStart = beamTree.RootNode.RefractCompressNode.Point;

         // Cropped beams trace with 8 skips; the Skips field of this instance is left as it is.
         int skips = Skips;
         if (cropType != BeamCropTypes.None)
            skips = 8;

         int n = skips;
         double d_angleBeamTree = ptBeamTreeStart.Angle(ptRefractionStart);

         double refractionAngleShear = 0;
         double refractionAngleCompress = 0;
         // Example: ProbeSpread 6 and PieceSpreadCompress 4 turn the launch angle by 3 and give
         // the compression angle as its current value plus 2.
         if (CurrentWedge != null && beamTree.RootNode.RefractCompressNode.RefractCompressNode != null)
         {
            esgPoint ptRefraction2ndStart = beamTree.RootNode.RefractCompressNode.RefractCompressNode.Point;
            srvRayTrace.options.ForceRefraction = true;
            refractionAngleCompress = ptRefractionStart.Angle(ptRefraction2ndStart) +
                                                                   PieceSpreadCompress;

            d_angleBeamTree += ProbeSpread;
            n++;
         }

         if (CurrentWedge != null && beamTree.RootNode.RefractCompressNode.RefractShearNode != null)
         {
            esgPoint ptRefraction2ndStart = beamTree.RootNode.RefractCompressNode.RefractShearNode.Point;
            srvRayTrace.options.ForceRefraction = true;
            refractionAngleShear = ptRefractionStart.Angle(ptRefraction2ndStart) +
                                                                                 PieceSpreadShear;
            if (n == skips)
            {
               d_angleBeamTree += ProbeSpread; // only do by itself, if no compression node is there
               n++;                                        // with both active nothing changes
            }
         }

         BeamTree ParallelSpread = srvRayTrace.ProjectRay(ptBeamTreeStart, d_angleBeamTree, transducerTangentAngle, n,
            Controller.AllGeometry.RayTraceScene2D, refractionAngleShear, refractionAngleCompress);

         ParallelSpread.LineStyle.Width = 5;
         ParallelSpread.LineStyle.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
         ParallelSpread.LineStyle.Color = Controller.Options.BeamSpreadColor;

         ParallelSpread.LineStyle2.Width = 5;
         ParallelSpread.LineStyle2.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
         ParallelSpread.LineStyle2.Color = Controller.Options.BeamSpreadColor;
         ParallelSpread.LineStyle2.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
         return ParallelSpread;
      }

		/// <summary>
		/// Alpha 0 draws nothing; otherwise the beam spread colour with that alpha fills the
		/// boundary, using the default segment count and line thickness.
		/// </summary>
		public void FillBeamBoundary(double transducerTangentAngle, IBeamTreeProviderContext context,
																	 esgLayer Layer,
																	 BeamTree Boundary1,
			 BeamTree Boundary2, int Alpha, double ExtrudeZ, BeamCropTypes cropType, float cropValue)
      {
         if (Alpha == 0)
            return;

         FillBeamBoundary(transducerTangentAngle, context, Layer, Boundary1, Boundary2,
            System.Drawing.Color.FromArgb(Alpha, Controller.Options.BeamSpreadColor), ExtrudeZ,
            cropType, cropValue);
      }

      /// <summary>
      /// Visits every descendant depth-first with an increasing Level; nothing is done per node.
      /// </summary>
      public void DebugBeamTree(BeamNode node, int Level = 0)
      {
         foreach (BeamNode childNode in node.ChildNodes)
         {
            DebugBeamTree(childNode, Level + 1);
         }
      }
      public BeamTree BuildAScanData(esgLine TransducerBaseline, BeamTree Beam,
         int DataPoints = 100)
      {
         return Beam;
      }
      /// <summary>
      /// Signature of the delegate from GetBeamSetFindsProbe: the node into the transducer on a
      /// catch, null otherwise.
      /// </summary>
      public delegate BeamNode BeamSegmentFindsProbeDelegate(esgRayTrace raytrace, float PieceVelocity, BeamNode endNode,
                                                   esgLine overrideTransducerFace = null,
																	IEnumerable<esgGraphic> graphicsToIgnore = null,
																	BeamCorrection correction = null);

		/// <summary>
		/// Scratch state for FillBeamBoundary, which sets it before Parallel.For;
		/// GenerateBeamParallel only reads it and writes its own slot of _beams.
		/// </summary>
		double _refractionAngleShear;
      double _refractionAngleCompress;
      int _numberSkips;
      double _incrementRefractionShear;
      double _incrementRefractionCompress;
      BeamTree[] _beams;
      esgLine _lnTrans;
      esgLine _lnRefract;
      double _transDistance;
      double _refractDistance;

      float _beamCropValue;

      public UTBeam()
      {
      }

      /// <summary>
      /// Rejects a tree if any child of the root's first child starts with a ray pointing the same
      /// way as its start normal, meaning a positive dot product. With no children it returns true.
      /// </summary>
      public static bool IsBeamSpreadBeamTreeOk(BeamTree bt)
      {
         foreach (BeamNode nd in bt.RootNode.FirstChildNode.ChildNodes)
         {
            RayTraceResult res = nd.AsRayTraceResult(bt);
            if (Vector3D.Dot(res.StartRay.Direction, res.StartNormalRay.Direction) > 0)
               return false;
         }
         return true;
      }

      /// <summary>
      /// Fans intBeams rays between two boundary trees. Start points step along the line joining
      /// their roots, aim points step along the line joining their first refraction points, and
      /// piece refraction angles are interpolated when a wedge is set. Returns null if either
      /// boundary is null, otherwise the array, which stays in _beams until the next call.
      /// </summary>
      public BeamTree[] FillBeamBoundary(double transducerTangentAngle, IBeamTreeProviderContext context,
                                         esgLayer Layer, BeamTree Boundary1, BeamTree Boundary2,
                                         System.Drawing.Color Fill, double ExtrudeZ,
                                         BeamCropTypes cropType, float cropValue, int Segments = 0,
                                         int LineThickness = 5, bool AddToLayer = true)
      {
         if (Boundary1 == null || Boundary2 == null)
            return null;
         System.Drawing.Pen penFill =
                                new System.Drawing.Pen(Fill, LineThickness)
                                {
                                   MiterLimit = 0,
                                   LineJoin = System.Drawing.Drawing2D.LineJoin.Round
                                };

         esgPoint startBoundary1 = Boundary1.RootNode.Point;
         esgPoint startBoundary2 = Boundary2.RootNode.Point;

         esgPoint startRefracted1 = Boundary1.RootNode.RefractCompressNode.Point;
         esgPoint startRefracted2 = Boundary2.RootNode.RefractCompressNode.Point;

         esgPoint ptCheck, ptCheckRefracted;
         esgLine lnTrans = new esgLine(startBoundary1, startBoundary2);
         esgLine lnRefract = new esgLine(startRefracted1, startRefracted2);
         float transLen = (float)lnTrans.Length;
         float refractLen = (float)lnRefract.Length;

         // One beam per 0.05 of refraction-line length plus 4, kept within 20..1000: length 3
         // gives 64, and length 0.5 gives 14, raised to 20. A positive Segments replaces this
         // value without those limits.
         int intBeams = (int)(refractLen / .05f) + 4;
         if (intBeams < 20)
            intBeams = 20;
         if (intBeams > 1000)
            intBeams = 1000;

         if (Segments > 0)
            intBeams = Segments;
         // As in BeamSpreadOffset, any crop type forces 8 skips.
         _numberSkips = Skips;
         if (cropType != BeamCropTypes.None)
            _numberSkips = 8;
         int skips = _numberSkips;
         double d_reflectionAngle = startBoundary1.Angle(startRefracted1);
         double d_reflectionAngle2 = startBoundary2.Angle(startRefracted2);

         _refractionAngleCompress = _refractionAngleShear = _incrementRefractionShear =
                                     _incrementRefractionCompress = 0.0;

         // Each refraction type is interpolated only when both boundaries have that node; its step
         // is the wrapped angle difference divided by intBeams.
         if (CurrentWedge != null)
         {
            if (Boundary1.RootNode.RefractCompressNode.RefractCompressNode != null &&
                 Boundary2.RootNode.RefractCompressNode.RefractCompressNode != null)
            {
               ptCheck = Boundary1.RootNode.RefractCompressNode.RefractCompressNode.Point;
               ptCheckRefracted = Boundary2.RootNode.RefractCompressNode.RefractCompressNode.Point;

               double refractionStartAngle = startRefracted1.Angle(ptCheck);
               double refraction2CheckAngle = startRefracted2.Angle(ptCheckRefracted);
               double diff = refraction2CheckAngle - refractionStartAngle;
               // Wraps the difference into −180..180: angles 350 and 10 give −340, which becomes
               // +20.
               if (Math.Abs(diff) > 180.0)
                  diff -= (360 * Math.Sign(diff));
               _refractionAngleCompress = refractionStartAngle;
               _incrementRefractionCompress = diff / intBeams;
               _numberSkips++;
            }

            if (Boundary1.RootNode.RefractCompressNode.RefractShearNode != null &&
                  Boundary2.RootNode.RefractCompressNode.RefractShearNode != null)
            {
               ptCheck = Boundary1.RootNode.RefractCompressNode.RefractShearNode.Point;
               ptCheckRefracted = Boundary2.RootNode.RefractCompressNode.RefractShearNode.Point;


               double refractionStartAngle = startRefracted1.Angle(ptCheck);
               double refraction2CheckAngle = startRefracted2.Angle(ptCheckRefracted);
               double diff = refraction2CheckAngle - refractionStartAngle;

               if (Math.Abs(diff) > 180.0)
                  diff -= (360 * Math.Sign(diff));
               _refractionAngleShear = refractionStartAngle;
               _incrementRefractionShear = diff / intBeams;
               // A second refraction adds one skip, but only once when both node types exist.
               if (_numberSkips == skips)
                  _numberSkips++;
            }
         }
         // Launch-angle step with the same wrap: from 10 to 350 the raw 340 becomes −20, so with
         // 20 beams each beam turns by −1.
         double d_angleIncrement = (d_reflectionAngle2 - d_reflectionAngle) / intBeams;

         if (Math.Abs(d_reflectionAngle2 - d_reflectionAngle) > 180)
         {
            if (d_reflectionAngle < d_reflectionAngle2)
               d_angleIncrement = (d_reflectionAngle2 - d_reflectionAngle - 360) / intBeams;
            else
               d_angleIncrement = (d_reflectionAngle2 - d_reflectionAngle + 360) / intBeams;
         }
         _beams = new BeamTree[intBeams];
         _lnTrans = lnTrans;
         _lnRefract = lnRefract;
         _transDistance = transLen / intBeams;
         _refractDistance = refractLen / intBeams;
         // Each worker writes only _beams[idx], and all state it reads was set above, so the order
         // of the workers does not matter.
         Parallel.For(0, intBeams, (idx) => GenerateBeamParallel(idx, penFill, transducerTangentAngle));

			// MaxAmplitude rises from 0.2 by 0.8/(intBeams/2) through the first half and falls
			// through the second; with 20 beams the step is 0.08 and the peak is near 1.0. It
			// moves only for beams that pass the wedge-and-children check.
			float alpha = 0.2f;
			float incr = 0.8f / (intBeams / 2.0f);
			for (int i = 0; i < intBeams; i++)
			{
				// Every beam is cropped. Only wedge beams that still have children get extrude Z
				// and amplitude, and only those passing IsBeamSpreadBeamTreeOk go onto the layer.
				_beams[i].CropBeam(context, cropType, cropValue);
				if (CurrentWedge != null && _beams[i].RootNode.FirstChildNode.ChildNodes.Count() > 0)
				{
					_beams[i].ExtrudeZ = ExtrudeZ;
					_beams[i].MaxAmplitude = alpha;
					if (i < intBeams / 2)
						alpha += incr;
					else
						alpha -= incr;
					if (AddToLayer && IsBeamSpreadBeamTreeOk(_beams[i]))
						Layer.Add(_beams[i]);
				}
			}
         return _beams;
      }



      /// <summary>
      /// Beam i starts i steps along the transducer line and aims at the point i steps along the
      /// refraction line. Index 0 therefore matches Boundary1, and the last index stops one step
      /// short of Boundary2. The refraction angles rise linearly from their start values.
      /// </summary>
      private void GenerateBeamParallel(int index, System.Drawing.Pen pen, double transducerTangentAngle)
      {
         esgPoint start1 = _lnTrans.Start.Project(_transDistance * index, _lnTrans.Angle, PointTypes.Projected);
         esgPoint start2 = _lnRefract.Start.Project(_refractDistance * index, _lnRefract.Angle, PointTypes.Projected);
         double angle = start1.Angle(start2);
         double rasShear = _refractionAngleShear + (_incrementRefractionShear * index);
         double rasComp = _refractionAngleCompress + (_incrementRefractionCompress * index);

         BeamTree bt = srvRayTrace.ProjectRay(start1, angle, transducerTangentAngle, _numberSkips, Controller.AllGeometry.RayTraceScene2D,
                                              rasShear, rasComp);

         // All beams share the one Pen as both of their line styles.
         bt.LineStyle = pen;
         bt.LineStyle2 = pen;
         _beams[index] = bt;
      }

      /// <summary>
      /// Shallow copy from MemberwiseClone: reference-typed fields such as the _beams array point
      /// to the same objects as in the original.
      /// </summary>
      public UTBeam Clone()
      {
         return (UTBeam)MemberwiseClone();
      }
   }
}

/*
 * Builds a deferred job that computes transmit and receive focal-law delays for one phased-array
 * beam and gathers its inputs, found paths and delays into a results object. The returned function
 * checks its cancel token at the start, after the transmit step and before returning, and yields
 * null if cancellation was requested. Transmit delays are recomputed on every run, while receive
 * delays are computed only when a catch tree exists and no receive delays are stored yet. Each
 * computed set of delays is written back onto the beam's 3D model as well as into the results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiraRa;
using MiraRa._3D;
using MiraRa._3D.RayTracing;
using MiraRa.Utilities;
using ZennoRia.UTObjects;
using ZennoRia.Modules.FocalLaw;
using ZennoRia.UTObjects.PhasedArray3D;

namespace ZennoRia.PA
{
    /// <summary>
    /// Which path fields get filled depends on the focus type: with no focusing, the transducer
    /// faces and Direct dictionaries are set; otherwise, the candidate lists are set.
    /// </summary>
    public class PABeamsetFocalLawFinder3DResults
    {
        public int Iterations;
        public PABeamsetRenderResult RenderResult;
        public PABeam Beam;
        public FocalLawFinderSettings FinderSettings;
        public FocalLawFinder3D Finder;
        public IFocalLawDelays3D TXDelays;
        public IFocalLawDelays3D RXDelays;
        public bool ForcedFocusAtEndOfBeamPath;
        public List<esgGraphic> FocusLines;
        public IPATransducerFace3D TXTransducerFace;
        public IPATransducerFace3D RXTransducerFace;

        public List<BeamNodePathCandidate3D> TXFoundPaths;
        public List<BeamNodePathCandidate3D> RXFoundPaths;
        public Dictionary<TransducerPositionIndex, double> TXFoundPathsDirect;
        public Dictionary<TransducerPositionIndex, double> RXFoundPathsDirect;

        /// <summary>
        /// MemberwiseClone copies only field references, so the clone shares its lists,
        /// dictionaries, beam and finder with the original.
        /// </summary>
        public PABeamsetFocalLawFinder3DResults ShallowClone() => MemberwiseClone() as PABeamsetFocalLawFinder3DResults;
    }

    public static class PAFocalLawHelper
    {
        /// <summary>
        /// Nothing is computed here; the arguments are captured, and the work runs each time the
        /// returned function is called with a progress reporter.
        /// </summary>
        public static Func<IProgressReportProducer, PABeamsetFocalLawFinder3DResults> GetCalculateFocalLaws3D(PABeamsetRenderResult renderResult,
                                                                                                   PABeam beam,
                                                                                                   FocalLawFinderSettings finderSettings,
                                                                                                   IEnumerable<IRayTraceable> DefaultBottomFace,
                                                                                                   int iterations )
        {
            return (IProgressReportProducer report ) =>
            {
                if (report.CancelToken.IsCancellationRequested) return null;

                PABeamsetConfig config = renderResult.PABeamsetConfig;
                PABeamsetFocalLawFinder3DResults results = new PABeamsetFocalLawFinder3DResults()
                {
                    Beam = beam,
                    FinderSettings = finderSettings,
                    RenderResult = renderResult,
                    Finder = new FocalLawFinder3D(finderSettings),                    
                    Iterations = iterations
                };

                //TX
                if (beam.Beam3D == null) beam.Beam3D = beam.BuildBeam3D();
                // The transmit path comes from the beam's last rendered tree under the configured
                // velocity mode, after Beam3D has been built if it was missing.
                BeamNodePath3D last = beam.Beam3D.LastRenderedBeamTree3D.GetBeamNodePathFromBeamset(config.VelocityMode);
                
                // Without focusing, delays are built from direct per-element values found against
                // the transmit face and the default bottom faces; otherwise, from path candidates
                // traced back to the probe.
                if(config.FocusType == FocusTypes.None)
                {
                    results.TXTransducerFace = beam.Beam3D.TXTransducerFace;
                    results.TXFoundPathsDirect = results.Finder.FindPaths2(last, renderResult, results.TXTransducerFace, DefaultBottomFace);
                    results.TXDelays = beam.Beam3D.LastCalculatedDelays3D = new FocalLawDelayDirect3D(results.TXTransducerFace, results.TXFoundPathsDirect);
                } 
                else
                {
                    // Only each candidate's foundPath goes on to the delay builder, together with
                    // the same beam path and config.
                    results.TXFoundPaths = results.Finder.FindPathsToProbe(last, renderResult, false, iterations, 35d, 25d);
                    results.TXDelays = beam.Beam3D.LastCalculatedDelays3D = FocalLawDelays3D.
                                                                            BuildFocalLawDelays(results.TXFoundPaths.Select(pp=>pp.foundPath),
                                                                                       last, config, 3);
                }


                // A cancellation here returns null, but the transmit delays already stored on
                // beam.Beam3D stay in place.
                if (report.CancelToken.IsCancellationRequested) return null;
                //RX
                if(beam.Beam3D.LastRenderedCatchBeamTree3D != null)
                {
                    // Stored receive delays act as a cache, so once set they are not recomputed
                    // for this beam on later runs.
                    if (beam.Beam3D.LastCatchCalculatedDelays3D == null)
                    {
                        BeamNodePath3D beamNodePath3D = beam.Beam3D.LastRenderedCatchBeamTree3D.GetBeamNodePathFromBeamset(config.VelocityMode);

                        if (config.FocusType == FocusTypes.None)
                        {
                            results.RXTransducerFace = beam.Beam3D.RXTransducerFace;
                            results.RXFoundPathsDirect = results.Finder.FindPaths2(beamNodePath3D, renderResult, results.RXTransducerFace, DefaultBottomFace);
                            results.RXDelays = beam.Beam3D.LastCatchCalculatedDelays3D = new FocalLawDelayDirect3D(results.RXTransducerFace, results.RXFoundPathsDirect);
                        }
                        else
                        {
                            results.RXFoundPaths = results.Finder.FindPathsToProbe(beamNodePath3D, renderResult, false, iterations, 35d, 25d);
                            results.RXDelays = beam.Beam3D.LastCatchCalculatedDelays3D = FocalLawDelays3D.
                                                                                         BuildFocalLawDelays(results.RXFoundPaths.Select(pp => pp.foundPath),
                                                                                                                beamNodePath3D, config, 3);

                        }
                    } 
                    else
                    {
                        // On this reuse path the receive face and found-path fields stay null, so
                        // callers cannot rely on them being set.
                        results.RXDelays = beam.Beam3D.LastCatchCalculatedDelays3D;
                    }
                }                

                // If cancelled here, the delays written to the beam remain, yet the caller gets
                // null instead of the results.
                if (report.CancelToken.IsCancellationRequested) return null;

                return results;
            };
        }

    }
}

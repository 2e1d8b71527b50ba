using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using devDept.Geometry;
using ZennoRia.PA;
using ZennoRia.UTObjects;
using ZennoRia.UTObjects.PhasedArray3D;
using MiraRa;
using MiraRa._3D;
using MiraRa.Utilities;
using TelmeTra;
using SYTAREX.Services;
using MathUtils;

namespace ZennoRia.Modules.FocalLaw
{
    class FocalLawHelper
    {
        /// <summary>
        /// This marker is written for any element with no delay, meaning the element does not fire
        /// or receive.
        /// </summary>
        const int ElementDisabled = 65535;
        //For Focal Law Generation
        private static int getNanoSeconds(double t)
        {
            // Microseconds are converted to nanoseconds, truncated toward zero. For example,
            // 1.2345 gives 1234.
            double ret;
            ret = t * 1000;
            return (int)ret;
        }
        private double doubleMod(double a, int b)
        {
            while (a < 0)
            {
                a = a + b;
            }
            while (a > b)
            {
                a = a - b;
            }
            return a;
        }
        private static float createLawAngle(double xangle)
        {
            float beamAngle = (float)xangle;
            while (beamAngle < 0)
            {
                beamAngle = beamAngle + 360;
            }
            while (beamAngle > 360)
            {
                beamAngle = beamAngle - 360;
            }
            return beamAngle;
        }
        private static int getMicroMeter(double mm)
        {
            // Millimetres are converted to micrometres, truncated toward zero.
            return (int)(mm * 1000);
        }
        public static FocalLawFinderSettings GetFocalLawFinderSettings(PABeamset beamset)
        {
            FocalLawFinderSettings settings = new FocalLawFinderSettings();

            // 3490 - High Temperature Wedges need to be turned into solid wedges 
            if (Controller.MODULE_HighTemp && beamset.RequiresHighTempRendering)
            {
                BeamCorrection toBeamCorrection = new BeamCorrection(0, 0);
                toBeamCorrection.ObjectSettings[beamset.Probe.Wedge] = new RayTraceBlackBoxSettings {Enabled = true};
                
                BeamCorrection fromBeamCorrection = new BeamCorrection(0, 0);
                fromBeamCorrection.ObjectSettings[beamset.Probe.Wedge] = new RayTraceBlackBoxSettings { Enabled = false };

                settings.ToTransducerBeamCorrection = toBeamCorrection;
                settings.FromTransducerBeamCorrection = fromBeamCorrection;
            }
            return settings;
        }
        #region Bottom
        public static void ShowMessage(string message)
        {
            var form = new frmInvalidSettingsMessage();
            form.MainMessage = message;
            form.ShowDialog();
            MessageBox.Show(message);
        }
        private static bool CompD(double a, double b, double tol=.01)
        {
            return Math.Abs(a - b) < tol;
        }
        public static int GetFilterValue(PABeamset beamset)
        {
            if (beamset.FilterType == "")
            {
                return 0; //None
            }
            else
            {
                if (beamset.FilterType == "Band Pass")
                {
                    // Low and high limits are matched within 0.01 MHz. Any combination not listed
                    // shows a warning and falls back to no filter.
                    if (CompD(beamset.FilterLow,.5) && CompD(beamset.FilterHigh, 5)) return 1; //.5-5MHz
                    else if(CompD(beamset.FilterLow, 2) && CompD(beamset.FilterHigh, 10)) return 2; //2-10MHz
                    else if (CompD(beamset.FilterLow, 5) && CompD(beamset.FilterHigh, 15)) return 3; //5-15MHz
                }
                ShowMessage("$2179 Beamset filter settings not supported. No filter will be used."); 
                return 0;
            }
        }
        

        private static int GetDelayHack(double alphaAngleDegrees, double distance) 
        {
            const double a = 9707.80899705907, b = -8955.50782785305, c = 826.586132195905;

            var alphaCos = Math.Cos(MathUtils.Angles.Radians(alphaAngleDegrees));
            var distCos = distance;

            var val = (b * alphaCos) + (c * distCos) + a;

            return (int)val;
        }

        public static void AddFocalLawValuesToNode(XmlDocument doc, XmlNode node, PAProbe probe, PABeam beam, LawFile law, int lawIndex)
        {
            var fc = law[lawIndex];

            XmlElement focalLawNode = node.AddElement("FocalLaw");
            focalLawNode.AddAttribute("NumberOfDelays", fc.NumElements);
            focalLawNode.AddAttribute("PulseTrainFrequency", fc.Frequency);
            focalLawNode.AddAttribute("NumberOfCycles", fc.Cycles);
            focalLawNode.AddAttribute("SumGain", fc.SumGain);
            focalLawNode.AddAttribute("Filter", fc.Filter);
            focalLawNode.AddAttribute("RefractedAngle", fc.RAngle);
            focalLawNode.AddAttribute("FirstPulserChannel", fc.StartElement);
            focalLawNode.AddAttribute("FirstReceiverChannel", fc.RXFirstElement);
            focalLawNode.AddAttribute("ScanExitPoint", fc.ExitX);
            focalLawNode.AddAttribute("IndexExitPoint", fc.ExitY);
            focalLawNode.AddAttribute("GlobalDelay", fc.GlobalDelay);
            focalLawNode.AddAttribute("FocusDepth", fc.FocalDepth);
            focalLawNode.AddAttribute("Velocity", fc.PieceVelocity);
            focalLawNode.AddAttribute("BeamSkew", fc.BeamSkew);
            focalLawNode.AddAttribute("ProbeSkew", fc.ProbeSkew);

            foreach(Delay d in fc)
            {
                var delay = focalLawNode.AddElement("Delay");
                delay.AddAttribute("ElementNumber", d.Element);
                delay.AddAttribute("Gain", d.ChannelGain);
                delay.AddAttribute("TXDelay", d.TxDelay);
                delay.AddAttribute("RXDelay", d.RxDelay);
                delay.AddAttribute("Voltage", d.Voltage);
                delay.AddAttribute("PulseWidth", d.PulseWidth);
            }
        }
        public static void AddFocalLawToBeamset(XmlDocument doc, XmlNode bsNode, PAProbe probe, PABeamset bs)
        {
            var beamsNode = bsNode.FindNode("Beams");
            if(bs is PABeamsetZonal)
            {
                // Laws are indexed in zone order, so the zones must line up with the order of
                // MakeFocalLaws. Every zone label must match a node, or First throws.
                var law = MakeFocalLaws(bs, bs.RenderedBeams, new frmSaveFocalLaw.Options(new frmSaveFocalLaw()), LawFileVersion.V5_2);
                int ii = 0;
                var zBeamset = bs as PABeamsetZonal;
                var beamsetNodes = beamsNode.SelectNodes("Beamset").OfType<XmlNode>();
                foreach(var zonalBeam in zBeamset.Beams)
                {
                    var beamNode = beamsetNodes.First(n => n.GetAttribute("Label") == zonalBeam.Label);
                    var beam = zonalBeam.MyBeam;
                    AddFocalLawValuesToNode(doc, beamNode, probe, beam, law, ii);
                    ii++;
                }
            }
            else if (bs is PABeamsetFMC)
            {
                return; //Focal Law can not currently exported for FMC.
            }
            else
            {
                var beams = bs.RenderedBeams;
                var law = MakeFocalLaws(bs, beams, new frmSaveFocalLaw.Options(new frmSaveFocalLaw()), LawFileVersion.V5_2);
                var beamNodes = beamsNode.SelectNodes("Beam").OfType<XmlNode>();
                foreach(PABeam beam in beams)
                {
                    // The beam index also indexes the law list, so beams must be rendered in index
                    // order starting at 0.
                    var beamNode = beamNodes.First(n => n.GetAttributeInt("BeamIndex") == beam.BeamIndex);
                    AddFocalLawValuesToNode(doc, beamNode, probe, beam, law, beam.BeamIndex);
                }
            }
        }
        public static void AddFocalLaws(XmlDocument doc)
        {
            var rootNode = doc.ChildNodes[0];
            var probes = rootNode.SelectNodes("Probe").OfType<XmlNode>();
            var errors = new List<FocalLawExportException>();
            foreach(PAProbe probe in Controller.Document.Probes.OfType<PAProbe>())
            {
                // Probes and beamsets without a matching labelled node are skipped silently.
                var pNode = probes.FirstOrDefault(n => n.GetAttribute("Label") == probe.Name);
                if (pNode == null) continue;

                var beamsetNodes = pNode.SelectNodes("Beamset").OfType<XmlNode>();
                foreach(var bs in probe.Beamsets)
                {
                    var bsNode = beamsetNodes.FirstOrDefault(n => n.GetAttribute("Label") == bs.Label);
                    if (bsNode == null) continue;

                    try
                    {
                        AddFocalLawToBeamset(doc, bsNode, probe, bs);
                    }
                    catch (FocalLawExportException ex)
                    {
                        errors.Add(ex);
                    }
                }
            }
            // Export errors are gathered so every beamset is attempted before the failures are
            // raised together.
            if (errors.Any()) throw new AggregateException(errors);
        }

        
        
        /// <summary>
        /// Returns the same dictionary keyed by absolute element index with values zeroed by the minimum value before.
        /// </summary>
        /// <param name="delaysByElementIndex"></param>
        /// <returns></returns>
        static Dictionary<int, double> GetDelaysByElementNumber(Dictionary<int, double> delaysByElementIndex)
        {
            // An empty map is returned unchanged. Without this check, Min would throw on an empty
            // sequence.
            if (delaysByElementIndex.Count == 0) return delaysByElementIndex;

            var minV = delaysByElementIndex.Values.Min();
            // Keys become 1-based element numbers, and values are shifted so the smallest delay is
            // 0. For example, {0: 1.5, 1: 2.0} becomes {1: 0, 2: 0.5}.
            var newDict = delaysByElementIndex.ToDictionary(kv => kv.Key + 1, kv => kv.Value - minV);
            return newDict;
        }
        
        /// <summary>
        /// Renders the specified beamset but with modifications required to export Focal Laws.
        /// This must be used before attempting to export Focal Laws for Hybrid Beamsets.
        /// </summary>
        /// <param name="beamset"></param>
        /// <param name="useHighTempFocalLaws"></param>
        public static void RenderBeamsetWithFocalLaws(PABeamset beamset, bool useHighTempFocalLaws = true, int iterations = 100, int iterations3D = 10000)
        {
            var focalLawSettings = GetFocalLawFinderSettings(beamset);

            var oldTemp = beamset.Probe.RenderHighTemp;
            var oldShowElements = beamset.ShowElements;
            try
            {
                // High-temperature rendering is turned on only if the probe supports it and the
                // caller asks for it. The previous settings come back in the finally block even if
                // rendering throws.
                beamset.Probe.RenderHighTemp = beamset.Probe.SupportsHighTemp && useHighTempFocalLaws;
                // Must be true to export delays. With this mode off, only the path between the
                // first and last elements is plotted.
                beamset.ShowElements = true; // Must be true to export delays. With this mode off we only plot the path between the first and last elements.

                // Rendering for fastest render time.
                var layer = new esgLayer();
                beamset.RenderToLayer();
                // The delay cache is cleared after rendering, so the focus calculation below
                // produces new delays.
                beamset.ClearLastDelayCache();

                // Zonal beamsets skip the focus calculation. Their beams come from the zonal
                // render alone.
                if(!(beamset is PABeamsetZonal)) beamset.RenderFocusCalculations(layer, null, focalLawSettings, iterations, iterations3D);
            }
            finally 
            {
                beamset.Probe.RenderHighTemp = oldTemp;
                beamset.ShowElements = oldShowElements;
            }
        }

        private static (List<int> axis1Center, double axis1CenterVal, double axis2CenterVal) GetCenterChannels(IEnumerable<TransducerPositionIndex> elemIndices, TransducerFaceElementMapping mapping)
        {
            var ax1Bound = (elemIndices.Min(x => x.Axis1Index), elemIndices.Max(x => x.Axis1Index));
            var ax2Bound = (elemIndices.Min(x => x.Axis2Index), elemIndices.Max(x => x.Axis2Index));

            var ax1Center = ((double)ax1Bound.Item1 + ax1Bound.Item2) / 2;
            var ax2Center = ((double)ax2Bound.Item1 + ax2Bound.Item2) / 2;

            // if edges are not equal, we end up with a decimal value here, so need to select 2 values
            var ax1Indices = (ax1Bound.Item2 - ax1Bound.Item1) % 2 == 1
                ? new int[] { (int)Math.Floor(ax1Center), (int)Math.Ceiling(ax1Center) }
                : new int[] { (int)ax1Center };
            var ax2Indices = (ax2Bound.Item2 - ax2Bound.Item1) % 2 == 1
                ? new int[] { (int)Math.Floor(ax2Center), (int)Math.Ceiling(ax2Center) }
                : new int[] { (int)ax2Center };

            // 2D
            var axis1CenterChannels = new List<int>();
            // Every pairing of center indices on the two axes gives a center channel, so there can
            // be up to four center channels.
            foreach (var a1 in ax1Indices) foreach (var a2 in ax2Indices)
                    axis1CenterChannels.Add(mapping.TransducerIndexToChannelIndex(a1, a2));

            // The fractional centers are returned as well, because the 3D delay lookup
            // interpolates at the exact center rather than at a channel.
            return (axis1CenterChannels, ax1Center, ax2Center);
        }
        
        // A 1D version of GetCenterChannels which uses the old methodology of getting nanosecond delays
        private static (List<int> axis1Center, double axis1CenterVal) GetCenterChannels(IEnumerable<int> elemIndices)
        {
            // Min and Max throw if the aperture has no elements.
            var ax1Bound = (elemIndices.Min(), elemIndices.Max());

            var ax1Center = ((double)ax1Bound.Item1 + ax1Bound.Item2) / 2;

            // if edges are not equal, we end up with a decimal value here, so need to select 2 values
            int[] ax1Indices = (ax1Bound.Item2 - ax1Bound.Item1) % 2 == 1
                ? new int[] { (int)Math.Floor(ax1Center), (int)Math.Ceiling(ax1Center) }
                : new int[] { (int)ax1Center };

            return (ax1Indices.ToList(), ax1Center);
        }

        /// <summary>
        /// For Probes, this method generates the FocalLaw and element time-delays for the FocalLaw export, one FocalLaw per beam.
        /// </summary>
        /// <param name="beamset"></param>
        /// <param name="beams"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        // as a note, this cannot be side-effect free since it will render stuff
        public static LawFile MakeFocalLaws(PABeamset beamset, IEnumerable<PABeam> beams, frmSaveFocalLaw.Options options, LawFileVersion version, int iterations = 100, int iterations3D = 10000)
        {
            var probe = beamset.Probe;

            var backBottomMatrix = probe.GetBackBottomTransformMatrix();
            var backBottomMatrixInverse = probe.GetBackBottomTransformMatrixInverse();

            // Rendering happens before the beam list is read, because the delays and beam trees
            // read below come from this render.
            RenderBeamsetWithFocalLaws(beamset, options.UseHighTempFocalLaws, iterations, iterations3D);
            var beamList = beams.ToList();

            // For zonal beamsets, the beams passed in are replaced by the first beam of each zone,
            // one law per zone.
            if (beamset is PABeamsetZonal) beamList = (beamset as PABeamsetZonal).Beams.Select(bz => bz.Beams.First()).ToList();

            LawFile law = new LawFile {Version = version};
            foreach (PABeam beam in beamList)
            {
                var focalLaw = new TelmeTra.FocalLaw();
                law.Add(focalLaw);

                /////2D Delays / General / shared
                IFocalLawDelays txDelays = null, rxDelays = null;
                ZennoRia.UTObjects.PhasedArray3D.IPATransducerFace3D txFace = null, rxFace = null;
                List<int> txCenterChannels = new List<int>(), rxCenterChannels = new List<int>();
                double txCenterVal = 0, rxCenterVal = 0; // only used for the Dictionary zeroing
                double txAxis2Center = 0, rxAxis2Center = 0;
                int offset = 0, offsetRX = 0;
                int travelTime = 0, totalTime = 0;
                esgPoint exit = new esgPoint();
                IEnumerable<int> txExportedChannelsToRender = Enumerable.Empty<int>(), rxExportedChannelsToRender = Enumerable.Empty<int>();
                int? depth = null;
                float? beamSkew = null;
                
                /////3D Delays
                if (beam.Beam3D?.LastRenderedBeamTree3D != null)
                {
                    // 3D setup
                    PABeam3DProperties prop3d = beam.Beam3D;
                    BeamTree3D bt = prop3d.LastRenderedBeamTree3D;

                    BeamNodePath3D bnp3D = bt.GetBeamNodePathFromBeamset(beamset.VelocityMode);
                    // A path with fewer than two nodes has no segment to time or to take an exit
                    // point from.
                    if (bnp3D.Count < 2) throw new FocalLawExportException(FocalLawExportException.ErrorTypes.NoBeamTree);

                    txFace = prop3d.TXTransducerFace;
                    rxFace = prop3d.RXTransducerFace;

                    var zeroedElementMapping  = txFace.GetElementMapping();
                    // The catch mapping is null for transmit-only faces, and the receive delays
                    // then stay null through the null-conditional calls.
                    var catchZeroedElementMapping  = rxFace?.GetElementMapping();

                    // this is required for delay construction
                    txDelays = prop3d.LastCalculatedDelays3D?.Get1DDelays(zeroedElementMapping);
                    rxDelays = prop3d.LastCatchCalculatedDelays3D?.Get1DDelays(catchZeroedElementMapping);

                    var ret = GetCenterChannels(prop3d.ApertureElementIndices3D, zeroedElementMapping);
                    txCenterChannels = ret.axis1Center;
                    txCenterVal = ret.axis1CenterVal;
                    txAxis2Center = ret.axis2CenterVal;

                    if (rxDelays != null)
                    {
                        (rxCenterChannels, rxCenterVal, rxAxis2Center) = GetCenterChannels(prop3d.CatchApertureElementIndices3D, catchZeroedElementMapping);
                    }
                    // Only segment 0 is timed. Its end node is also taken as the exit point below.
                    travelTime = getNanoSeconds(bnp3D.CalcTravelTime(new[] { 0 }));

                    BeamNode3D endOfPieceBN = beamset.GetPieceIntersectNode(bt);
                    // A DLA probe uses its own focal depth, which replaces the value from the
                    // focus type further down.
                    if (probe.IsDLAProbe) depth = getMicroMeter(beamset.CalculateFocalDepthForDLA(bt));

                    double wedgeAngle = endOfPieceBN.Incoming.EndVector.ToEsgPointXY().AngleWithXAxis;
                    double frontAngle = probe.Probe3D.GetFrontCenterCoordinates(txFace).AxisX.ToEsgPointXY().AngleWithXAxis;


                    double wedgeToFrontAngle = Math.Abs(MathUtils.Angles.DegreesToPlusMinus180(wedgeAngle - frontAngle));

                    totalTime = travelTime;
                    // The exit point is moved from the back-bottom frame into probe coordinates
                    // before its X and Y are written.
                    exit = bnp3D.getSegmentEndNode(0).Point.ToEsgPointXZ().CloneAndTransform(backBottomMatrixInverse);
                    txExportedChannelsToRender = prop3d.ApertureElementIndices3D.Select(p => zeroedElementMapping.TransducerPositionIndexToChannelIndex(p));

                    /// 3D RX VERSION (only if RX)
                    if (prop3d.LastRenderedCatchBeamTree3D != null)
                    {
                        var rxBt = prop3d.LastRenderedCatchBeamTree3D;
                        var rxBNP = rxBt.GetBeamNodePathFromTreeWithSinglePath();

                        totalTime = getNanoSeconds(rxBNP.CalcTravelTime(new[] { 0 }));
                        // The list is materialized right away, so the mapping lookup runs once
                        // rather than on every enumeration.
                        rxExportedChannelsToRender = prop3d.CatchApertureElementIndices3D.Select(p => catchZeroedElementMapping.TransducerPositionIndexToChannelIndex(p)).ToList();
                    }
                } else
                {
                    /////2D
                    // 2D Setup
                    (txCenterChannels, txCenterVal) = GetCenterChannels(beam.ApertureElementIndices);

                    // this takes into account the wedge delay
                    txDelays = beam.LastCalculatedDelays;
                    rxDelays = beam.LastCatchCalculatedDelays;

                    BeamTree bt = beam.LastRenderedBeamTree;
                    if (bt == null) throw new FocalLawExportException(FocalLawExportException.ErrorTypes.NoBeamTree);

                    BeamNodePath bnp = bt.GetBeamNodePathFromBeamset(beamset.VelocityMode);

                    // Go down in calculation code to see how delays are actually calculated and where BNP comes from
                    travelTime = getNanoSeconds(bnp.CalcTravelTime(new[] { 0 }));

                    totalTime = travelTime;

                    exit = bnp.getSegmentEndNode(0).Point.CloneAndTransform(backBottomMatrixInverse);

                    txExportedChannelsToRender = beam.ApertureElementIndices;
                    // Channel offsets are 0-based from the transducer start channel, so a start
                    // channel of 1 adds nothing.
                    offset = beamset.Probe.Transducer.StartChannel - 1;

                    var node = bnp.getSegmentEndNode(0);

                    /// does the equivalent of the 3d RX
                    if (rxDelays == null) totalTime = travelTime;
                    else
                    {
                        var bt2 = beam.LastRenderedCatchBeamTree;
                        // The catch path is taken from a tree expected to hold a single path. A
                        // receive delay with no rendered catch tree fails here.
                        var bnp2 = bt2.GetBeamNodePathFromTreeWithSinglePath();

                        totalTime = getNanoSeconds(bnp2.CalcTravelTime(new[] { 0 }));
                        rxExportedChannelsToRender = beam.CatchApertureElementIndices;

                        var catchProbe = Controller.Document.PAProbes.FirstOrDefault(p => p.ID == beam.CatchProbeID);
                        if (catchProbe != null) offsetRX = catchProbe.Transducer.StartChannel - 1;

                        (rxCenterChannels, rxCenterVal) = GetCenterChannels(beam.CatchApertureElementIndices);
                    }
                }
                /////3D or 2D
                if (txDelays == null) throw new FocalLawExportException(FocalLawExportException.ErrorTypes.NullDelays);

                // because of the way 2D processing is done, there is no way to compute the channels for a given axis so
                // compute all of the delay values for a given channel number
                (Dictionary<int, double> txDelaysByChannelNumber, double totalWedgeTime) = ExportDelaysBeam(txDelays, txExportedChannelsToRender, txCenterChannels, txCenterVal, txAxis2Center, null, rxCenterChannels);

                // construct the actual delay lists from channels *which we can export*. This may be a subset encompassing
                // only a single line of delays even in a surface aperture
                Dictionary<int, double> delaysByElementIndex = GetDelaysByElementNumber(txDelaysByChannelNumber);
                Dictionary<int, double> rxDelaysByElementIndex = null;

                if (rxDelays != null)
                {
                    (Dictionary<int, double> rxDelaysByChannelNumber, double totalWedgeTimeRX)  = ExportDelaysBeam(rxDelays, rxExportedChannelsToRender, rxCenterChannels, rxCenterVal, rxAxis2Center, txDelaysByChannelNumber, rxCenterChannels);
                    rxDelaysByElementIndex = GetDelaysByElementNumber(rxDelaysByChannelNumber);

                    // With separate receive delays, the receive center's wedge time replaces the
                    // second leg of the doubled transmit time.
                    totalWedgeTime += totalWedgeTimeRX;
                }
                else
                {
                    // With no receive delays, the wedge time at the aperture center is counted
                    // once going out and once coming back, so it is doubled.
                    totalWedgeTime *= 2;
                }

                var minChannelElement = delaysByElementIndex.Keys.Min();
                var minChannelElementRX = minChannelElement;

                var maxChannelElement = delaysByElementIndex.Keys.Max();
                var maxChannelElementRX = maxChannelElement;

                // The first element is the lowest exported 1-based key shifted by the transducer's
                // start channel. The offset stays 0 on the 3D path.
                focalLaw.TXFirstElement = minChannelElement + offset;
                focalLaw.RXFirstElement = focalLaw.TXFirstElement;

                if (rxDelaysByElementIndex != null)
                {
                    maxChannelElementRX = rxDelaysByElementIndex.Keys.Max();
                    minChannelElementRX = rxDelaysByElementIndex.Keys.Min();
                    // The receive first element is counted from the receive range and the catch
                    // probe's start channel. It stays at 0 offset if no probe matches the catch
                    // probe ID.
                    focalLaw.RXFirstElement = minChannelElementRX + offsetRX;
                }

                // The law spans the wider of the transmit and receive channel ranges. For example,
                // transmit keys 3..10 and receive keys 5..16 give max(7, 11) + 1 = 12 delay
                // entries.
                int elementCount = Math.Max(maxChannelElement - minChannelElement, maxChannelElementRX - minChannelElementRX) + 1;

                for (int i = 0; i < elementCount; i++)
                {
                    Delay delay = new Delay();
                    delay.ChannelGain = 0;
                    delay.Element = i + 1;
                    // Entry i refers to the channel i above the lowest transmit key. Channels
                    // inside the span that have no delay are written as disabled.
                    var tteMinChannel = i + minChannelElement;
                    if (delaysByElementIndex.ContainsKey(tteMinChannel)) delay.TxDelay = acl(delaysByElementIndex[tteMinChannel]);
                    else delay.TxDelay = ElementDisabled;

                    var tteMinChannelRX = i + minChannelElementRX;
                    // A pulse-echo law reuses each transmit delay as its receive delay, including
                    // the disabled marker.
                    if (rxDelaysByElementIndex == null) delay.RxDelay = delay.TxDelay;
                    else if (rxDelaysByElementIndex.ContainsKey(tteMinChannelRX)) delay.RxDelay = acl(rxDelaysByElementIndex[tteMinChannelRX]);
                    else delay.RxDelay = ElementDisabled;
                    delay.Voltage = 45;
                    delay.PulseWidth = 100;
                    focalLaw.Add(delay);
                }
                
                // The exit point along the scan axis is measured relative to the wedge length, in
                // micrometres.
                focalLaw.ExitX = getMicroMeter(exit.X - beamset.Probe.Wedge.Length);

                focalLaw.ExitY = getMicroMeter(exit.Y);
                focalLaw.IndexOffset = getMicroMeter(probe.FrontPositionWithOffset);
                focalLaw.Filter = GetFilterValue(beamset);

                double angle = MathUtils.Angles.Radians(beam.RefractedAngle);
                //Calculates Focus Depth according to focus type
                switch (beamset.FocusType)
                {
                    case FocusTypes.HalfPath:
                        // For half-path focusing, the focus length runs along the beam, so the
                        // depth is its projection onto the vertical. For example, 50 mm at 60°
                        // gives 25 mm, written as 25000.
                        focalLaw.FocalDepth = getMicroMeter(beamset.FocusLength * Math.Cos(angle));
                        break;
                    case FocusTypes.Depth:
                        focalLaw.FocalDepth = getMicroMeter(beamset.FocusLength);
                        break;
                    case FocusTypes.Projection:
                        // For projection focusing, the horizontal distance from the exit point is
                        // turned into a depth through the refracted angle. An angle of 0 divides
                        // by tan 0.
                        focalLaw.FocalDepth = getMicroMeter((beamset.FocusLength + Math.Abs(exit.X - beamset.Probe.Wedge.Length)) / Math.Tan(angle));
                        break;
                    case FocusTypes.None:
                        // With no focus, a fixed depth of 500000 µm is written.
                        focalLaw.FocalDepth = 500000;
                        break;
                    default:
                        throw new ArgumentException("beamset.FocusType", beamset.FocusType.ToString());
                }
                if (depth != null) focalLaw.FocalDepth = depth.Value; // override if given a DLA focal depth

                focalLaw.Frequency = 300; //For setting Pulse Forming Values, We decided to module this value around the desired frequency for good pulse forming, Power properties, etc.
                            
                var extraDelay = 0;

                var locTimeOfFlight = getNanoSeconds(totalWedgeTime);

                // if we wanted to extend the delay on a wedgeless probe, we would do it here

                focalLaw.Cycles = 1;
                // The global delay adds the transmit path time, the receive path time (equal to
                // the transmit time when there is no catch beam) and the wedge time at the
                // aperture center converted to nanoseconds. For example, 5000 ns out, 5000 ns back
                // and 1.2 µs of wedge time give 11200.
                focalLaw.GlobalDelay = extraDelay + travelTime + totalTime + locTimeOfFlight; //global delay is sum of offsets, wedge and beam path delay
                // Mode 1 (pulse-echo) is used only when there is no catch display, the probe is
                // neither DLA nor DMA, and transmit and receive start on the same channel. Every
                // other case uses mode 0.
                focalLaw.Mode = ((beamset.ShowCatch == false) && !(probe.IsDLAProbe) && !(probe.IsDMAProbe) && (focalLaw.TXFirstElement == focalLaw.RXFirstElement)) ? 1 : 0;
                // The element count covers the aperture across all Axis2 rows of the transducer.
                focalLaw.NumElements = beam.ApertureElements * probe.Transducer.Axis2TotalElements;
                if (beamset.VelocityMode == VelocityModes.Shear) focalLaw.PieceVelocity = (int)(Controller.Document.CurrentPiece.VelocityShear * 1000);
                else focalLaw.PieceVelocity = (int)(Controller.Document.CurrentPiece.VelocityLong * 1000);

                // Refracted angles are brought into the 0..360 range before writing, so -10
                // becomes 350.
                focalLaw.RAngle = options.SetRefractedAngleToZero ? 0 : createLawAngle(beam.RefractedAngle);

                if(version == LawFileVersion.V5_2)
                {
                    // Probe skew is the transverse angle turned by 90°, plus 180° when the probe
                    // is mirrored. It is brought into 0..360 and written in tenths of a degree, so
                    // 30° becomes 1200.
                    var beamAngle = 90f + probe.TransverseAngle + (probe.Mirrored ? 180 : 0);
                    focalLaw.ProbeSkew = (int)Math.Round(createLawAngle(beamAngle) * 10f);
                    if (probe.Mirrored) focalLaw.BeamSkew = 0;
                    else focalLaw.BeamSkew = 0;
                }
                else
                {
                    focalLaw.ProbeSkew = 0;
                    focalLaw.BeamSkew = 0;
                }

                // An explicit beam skew, also in tenths of a degree, takes precedence over the
                // version-based value.
                if (beamSkew != null) focalLaw.BeamSkew = (int)Math.Round(beamSkew.Value * 10); // override when supported
                focalLaw.SumGain = -1;
            }

            return law;
        }

        
        /// <summary>
        /// Zeroes the delays of the given elements and returns them with the delay at the center of the aperture.
        /// </summary>
        /// <param name="xdelays">IFocalLawDelays from the B-scan that specifies delays to use for export.</param>
        /// <param name="indices">Indices of the elements on the probe being considered. These indices are NOT filtered
        /// by the set of indices that will be exported (and will match the channel number in most cases)</param>
        /// <param name="axis1Center">An axis for the 3D case (like axis1Key or axis2Key) that chooses center position 
        /// of the export.</param>
        /// <param name="extraZeroedDelays">Only used if the <paramref name="xdelays"/> are Direct3D - once a set of TX-only Direct Delays
        /// are built, for the RX-only version, the values of <paramref name="extraZeroedDelays"/> (which is the TX Delay result) are blended with
        /// the RX only scaling factors to approximate the calculation method. 
        /// </param>
        /// <returns></returns>
        static (Dictionary<int, double> transducerElementToMicrosecondDelayMapping, double) ExportDelaysBeam(IFocalLawDelays xdelays, IEnumerable<int> indices, List<int> centerChannels, double axis1Center, double axis2Center, Dictionary<int, double> extraZeroedDelays, List<int> rxCenterChannels)
        {
            // Delays are read for every rendered channel, not only the ones later exported. The
            // minimum among them becomes the zero reference.
            var initialDelays = indices.ToDictionary(x => x, x => xdelays.GetDelay_us(x));
            // the difference between the min value of center-radiating delays and 0 when calculating an unzeroed delay
            double minVal = initialDelays.Values.Min();

            if (xdelays is MapTo1DDelays xd1)
            {
                if (xd1.parent is FocalLawDelays3D xd13)
                {

                    var cval = xd13.GetDelay(axis1Center, axis2Center);
                    // If the delay at the aperture center is lower than every element delay, it
                    // becomes the reference, so the returned center delay is never negative.
                    if (cval < minVal) minVal = cval;

                    // Every returned delay is relative to minVal, and the second value is the
                    // center delay on the same scale.
                    var mmm = initialDelays.ToDictionary(kv => kv.Key, kv => kv.Value - minVal);
                    return (mmm, cval - minVal);
                }
                else
                {
                    // we need to handle the RX exports which are complex
                    var res = initialDelays.ToDictionary(kv => kv.Key, kv => kv.Value - minVal);
                    double cval = 0;                    

                    // hack in the bS2 version - 3490
                    cval = centerChannels.Select(x => {
                        if (res.ContainsKey(x)) return res[x];
                        else return extraZeroedDelays[x]; } ).Average();


                    return (res, cval);
                }
            }
            else
            {
                var xd2 = xdelays as FocalLawDelays;
                // For 2D delays, the center value comes from the delay curve at the fractional
                // center position. This handles an even-width aperture whose center falls between
                // two elements.
                var pos = xd2.CalcPosition(axis1Center);
                var axisDelayVal = xd2.GetDelayByPosition_us(pos);
                if(axisDelayVal < minVal) minVal = axisDelayVal;

                // Values stay in microseconds here. The conversion to nanoseconds happens later
                // through acl.
                var finalDelays = initialDelays.ToDictionary(kv => kv.Key, kv => kv.Value - minVal);
                return (finalDelays, axisDelayVal - minVal);
            }
        }

        // function used to convert delay in microsec to nanosec and to stop exporting 
        // if their are invalid delays.
        internal static int acl(double t)
        {
            // A NaN delay stops the export instead of being written as a meaningless integer.
            if (double.IsNaN(t)) throw new FocalLawExportException(FocalLawExportException.ErrorTypes.NaNDelays);
                              
            return getNanoSeconds(t);
        }
        #endregion
    }
}

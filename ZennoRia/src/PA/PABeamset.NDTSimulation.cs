/*
 * Builds and shows simulated A-scans for a phased-array beamset, and keeps the shared NDTImport
 * value in step with them by reassigning it through With calls. LoadNDTDataSimulation marks the
 * import as simulated and matches the display mode to the velocity mode. It then queues a
 * background calculation that waits on the per-beam 3D focal-law tasks and the beam-tracing task,
 * and turns their results into one A-scan per beam. GetAScanSimulationContext packs the selected
 * beam's timing, apertures and focal-law tasks into a context stored on the import. ShowNDTAscans
 * creates the A-scan form once and routes its change events back into NDTImport, re-running the
 * simulation when asked.
 */
using AssistedAnalysis;
using ZennoRia.AScan;
using ZennoRia.Modules;
using ZennoRia.Modules.AScan;
using ZennoRia.Modules.FocalLaw;
using ZennoRia.Modules.NDTDataImport;
using ZennoRia.UTObjects;
using ZennoRia.UTObjects.PhasedArray3D;
using MiraRa;
using MiraRa._3D.RayTracing;
using MiraRa.Utilities;
using TelmeTra;
using MathNet.Numerics.Distributions;
using MathUtils;
using MoreLinq;
using System;
using System.Linq;
using System.Windows.Forms;

namespace ZennoRia.PA
{ public abstract partial class PABeamset : IBeamTreeProviderContext {
		#region NDT Methods

		/// <summary>
		/// Returns null when the settings' 1-based beam number is outside 1..Beams.Count or the
		/// beam has never rendered a beam tree. For example, BeamNumber 3 with five beams uses
		/// Beams[2] and stores BeamIndex 2.
		/// </summary>
		private AScanSimulationContext GetAScanSimulationContext()
		{
			AScanChartSettings          settings       = NDTImport.AScanSettings;
			int                         beamIndex      = settings.AScanBuild.BeamNumber;
			if (beamIndex <= 0 || beamIndex > Beams.Count) return null;

			var                         beam           = Beams[beamIndex - 1];
			MiraRa.BeamTree        beamTreeResult = beam.LastRenderedBeamTree;
			if (beamTreeResult == null) return null;

			var                         renderResult  = GetCurrRenderResult();

			BeamNode                    probeEntryRef  = GetPieceIntersectNode(beamTreeResult);
			// Element mapping comes from the transmit face; a null probeEntryRef below makes the
			// wedge travel time 0.
			IPATransducerFace3D         tx             = GetTXTransducerFace(beamTreeResult, Probe, true);

			var                         props = new AScanSimulationContext()
			{
				Title                   = Label,
				Frequency_mhz           = Probe.Transducer.Frequency,
				PieceVelocity_mm_us     = GetPieceVelocity(VelocityMode),
				NumBeams                = Beams.Count(),
				GateDistanceStartEnd_mm = Tuple.Create(GateStart, GateStart + GateLength),
				BeamIndex               = beamIndex - 1,
				Settings                = settings,
				OneWayTimeInWedge_us    = probeEntryRef == null ? 0 : probeEntryRef.TravelPath(beamTreeResult).TravelTime_us(),
				ProbeSidePosition       = Probe.SidePosition,
				ElementMapping          = tx.GetElementMapping(),
				TXElementIndices        = beam.ApertureElementIndices.ToArray(),
				TXElementCenterIndex    = beam.ElementCenter - 1,
				PARenderResult			= renderResult
			};

			// Without a catch aperture, receive reuses the transmit elements and centre, so the
			// beam is treated as pulse-echo.
			props.RXElementIndices      = beam.HasCatch ? beam.CatchApertureElementIndices.ToArray() : props.TXElementIndices;
			props.RXElementCenterIndex  = beam.HasCatch ? beam.CatchElementCenter - 1 : props.TXElementCenterIndex;

			// Starts beam tracing now so it can run alongside the focal-law work.
			props.AScanBeamTracing      = LongRunningPA.AScanBeamTracing.RunAsync();

			var bottomFace             = DefaultBottomFace().ToArray();
			// One 3D focal-law task is created per rendered beam, each with its own copy of the
			// bottom face. Default finder settings are used when the render result has none.
			props.FocalLawsByBeamIndex3D = renderResult.Beams.Select(b => new TaskWrapper<PABeamsetFocalLawFinder3DResults, object>( 
																		PAFocalLawHelper.GetCalculateFocalLaws3D(renderResult, b, renderResult.FinderSettings ?? new FocalLawFinderSettings(),
																		 bottomFace.ToArray(), 2000), null)).ToArray();

			// The 2D focal laws are only computed when the wrapper runs: the finder's candidate
			// paths to the probe are converted into delays for that beam's node path.
			props.FocalLawsByBeamIndex2D = renderResult.Beams.Select( b => new TaskWrapper<FocalLawDelays, object>( report =>
			{
				var finder = new FocalLawFinder(renderResult.FinderSettings ?? new FocalLawFinderSettings(), GetTransducerTangentAngleHack());
				BeamNodePath nodePath = b.LastRenderedBeamTree.GetBeamNodePathFromBeamset(VelocityMode);
				var listOfCandidates = finder.FindPathsToProbe(nodePath, this, false, 100, 45, 15);

				return FocalLawDelays.BuildFocalLawDelays(listOfCandidates.Select(x => x.foundPath), nodePath, this);
			}, null)).ToArray();

			return props;
		}

		private void UpdateNDTImportForSimulation()
		{
			if (NDTImport.IsSimulated)
			{
				// Shear maps to shear pulse-echo, compression to longitudinal pulse-echo, and any
				// other velocity mode to cumulative longitudinal.
				var velocityMode = VelocityMode == VelocityModes.Shear ? AScanDisplayModes.PulseEcho_Shear : VelocityMode == VelocityModes.Compression ? AScanDisplayModes.PulseEcho_Longitudinal : AScanDisplayModes.PulseEcho_Cumulative_Longitudinal;
				// Only the A-scan build's display-mode argument is set here.
				NDTImport = NDTImport.With(null, null, null, null, null, null, null, NDTImport.AScanSettings.With(null, null, NDTImport.AScanSettings.AScanBuild.With(null, null, null, null, null, null, null, null, null, (AScanDisplayModes?)velocityMode), null, null, null, null), null, null);
			}
		}

		public void LoadNDTDataSimulation()
		{
			var renderResult         = GetCurrRenderResult();
			var                         ascanSettings  = NDTImport.AScanSettings;

			// Halving the two-way timebase gives one-way time, and dividing by 1e9 converts it to
			// seconds. The sample count is that time multiplied by the sampling frequency, so
			// 20000 ns gives 1e-5 s, which at 1e8 Hz would be 1000 samples.
			var                         searchToSecs   = ascanSettings.AScanBuild.TwoWayTimebaseMax_ns / 2 / 1e9;
			var                         scanParams     = AScanSimHelpers.MakeScanParams(renderResult, renderResult.Beams, AScanSimHelpers.AScanSimSamplingFreq_hz, (int)(searchToSecs * AScanSimHelpers.AScanSimSamplingFreq_hz));
			// If no scan parameters can be made, the import is left unchanged.
			if( scanParams == null) return;
			// Sets the simulated flag, the same slot that ClearNDTData sets to false, so that the
			// next call can adjust the display mode.
			NDTImport = NDTImport.With(null, null, null, null, null, true, null, null, null, null);
			UpdateNDTImportForSimulation();

			LongRunningPA.AScanBeamTracing.OnExternalStateChange(false);
			((ITaskWrapperFactory)LongRunningPA.RenderNDTData.TaskWrapper).OnExternalStateChange(false);

			var                         calc = new TaskWrapper<NDTDataImportHelper.BuildScanDataResult, object>(reportProgress =>
			{
				// A cancelled run returns null before any waiting starts.
				if(reportProgress.CancelToken.IsCancellationRequested)
					return null;

				// The beams share 40% of the progress equally, so four beams get 10% each, and
				// beam tracing gets 45%.
				var                         perBeamTasks = LongRunningPA.FocalLaw3DByBeamIndex.Select(fl => reportProgress.UseSubCalculation(fl, Percent.FromPercent(1.0 / LongRunningPA.FocalLaw3DByBeamIndex.Length * 40)).Item2);

				var                         beamTracingTask = reportProgress.UseSubCalculation(LongRunningPA.AScanBeamTracing, Percent.FromPercent(45)).Item2;

				// The build stops with null if any focal-law or tracing task fails to finish or
				// yields null.
				if (!LongRunningCalcs.WaitTasksAndCheckNull(perBeamTasks.ToArray()))
					return null;

				if (!LongRunningCalcs.WaitTasksAndCheckNull(new[] { beamTracingTask }))
					return null;

				// Each A-scan is labelled with its beam's index as text, and the tracing result is
				// shared by all beams.
				var                         data           = perBeamTasks.Select( x => x.Result )
															   .Select(result => AScanSimHelpers.BuildAScanDataProperties(result.Beam.BeamIndex.ToString(), renderResult, result, ascanSettings, beamTracingTask.Result)).ToArray();

				var                         results        = data.Select(x => x.Item2).ToArray();

				// A single outer slice holds one A-scan per beam, in the same order as
				// scanParams.Beams.
				float[][][]                 aScanData      = new float[ 1 ][][];
				var                         listOfAscanAndHits = data.Select((props, i) =>
																			{
																				var                         beamIndex = i + 1;
																				// The hits feed the A-scan build and are also
																				// returned per beam.
																				var                         hits      = AScanSimHelpers.GetBuildAscanHits(results[i], NDTImport.AScanSettings).ToList();
																				var                         ascan     = AScanSimHelpers.BuildAscan(reportProgress, renderResult.PABeamsetConfig, scanParams.Beams[i], data[i].Item1, data[i].Item2, hits, NDTImport.AScanSettings, beamTracingTask.Result);

																				reportProgress?.ReportPercentChanged(new Percent((i + 1) * 0.8, data.Length));

																				return Tuple.Create(ascan, hits);
																			}).ToList();
				aScanData[0]                      = listOfAscanAndHits.Select(x => x.Item1).ToArray();
				var                         hitsByBeamIndex  = listOfAscanAndHits.Select(x => x.Item2).ToArray();
				var                         resultingScanData = new BasicPAScanData(scanParams, aScanData, 0, 100, "");
				// The render result is returned with the data so it stays paired with the render
				// it was built from.
				return new NDTDataImportHelper.BuildScanDataResult() { data = resultingScanData, optionalHitsByBeamIndex = hitsByBeamIndex, renderResult = renderResult };

			}, new object());

			// The calculation is handed to LoadNDT together with a new simulation context, so the
			// context matches the current selected beam.
			NDTImport = NDTImport.With(null, 
									   NDTDataImportHelper.LoadNDT(this, calc, scanParams), 
									   null, 
									   null, 
									   null, 
									   null, 
									   null, 
									   null, 
									   GetAScanSimulationContext(), 
									   null);
		}
        public void NDTSettingsChanged()
		{
		}

		public void ShowNDTAscans()
		{
			// The form and its handlers are set up only once; later calls reuse the open form.
			if (AscanForm == null)
			{
				var                         form = Controller.GetAScanForm();
				if (form == null) return;
				AscanForm = form;

				AscanForm.Show(Controller.View);

				// Clearing the field on close lets the next call create a new form.
				form.FormClosing += (o, e) => AscanForm = null;

				form.ValuesChangedNDT += (o, e) =>
				{
					NDTImport = e.vals;

					// Only simulated data is recalculated, and the result is then pushed to the
					// form unconditionally.
					if (e.recalculate && NDTImport.IsSimulated)
					{
						LoadNDTDataSimulation();
						AscanForm.SetAScanData(NDTImport, RecomputeOptions.Always);
					}
				};
				
				AscanForm.ProcessValuesChangedNDT = vals =>
				{
					// The old build is captured before the overwrite so that IfNewAscanSimSettings
					// can compare against it.
					var prevBuild = NDTImport.AScanSettings.AScanBuild;
					NDTImport = vals.vals;

					// This recomputes when forced, when auto-refresh is on and an auto-refresh
					// was requested, when asked for on new build settings, or when asked for on a missing simulation.
					if (vals.recalculate == RecomputeOptions.Always || (vals.recalculate == RecomputeOptions.OnAutoRefresh && vals.vals.AScanSettings.AutoRefresh) || (vals.recalculate == RecomputeOptions.IfNewAscanSimSettings && NDTImport.AScanSettings.AScanBuild != prevBuild) || (vals.recalculate == RecomputeOptions.IfMissingAscanSim && !NDTImport.HasData))
					{
						LoadNDTDataSimulation();
					}

					// The possibly recomputed import is handed back to the form.
					return NDTImport;
				};
			}

			// Runs on every call, even for an existing form, so the display mode and context
			// follow the current velocity mode and beam selection.
			UpdateNDTImportForSimulation();

			NDTImport             = NDTImport.With(null, null, null, null, null, null, null, null, GetAScanSimulationContext(), null);
			AscanForm.SetAScanData(NDTImport, RecomputeOptions.Always);
		}

		public void RefreshNDTData()
		{
			// Only asks the controller to render again.
			Controller.RequestRender();
		}

		public void ClearNDTData()
		{
			// Clears the simulated flag and drops the NDT data, then closes any open form so it
			// does not show stale scans.
			NDTImport = NDTImport.With
			(null, 
			 null,
			 null,
			 null,
			 null,
			 false,
			 null,
			 null,
			 null,
			 null).WithNDTData(null);

			if (AscanForm != null)
			{
				AscanForm.Close();
				AscanForm = null;
			}

			Controller.RequestRender();
		}
        #endregion NDTMethods
    }
}

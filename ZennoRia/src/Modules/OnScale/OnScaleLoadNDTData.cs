/*
 * Turns OnScale phased-array simulation results into a BasicPAScanData whose beams come from an
 * existing beamset render. Each numbered simulation folder holds one MATLAB file, read from a zip
 * archive (LoadFile) or from a directory (LoadFolder), and its number is the index of the beam it
 * belongs to. Both loaders require exactly one .ebwk workspace file, open a MatReader per folder,
 * pass the readers sorted by index to LoadData, and dispose them afterwards. LoadData calls
 * loadMatlab once per beam to build a delay-aligned summed response function, then samples it into
 * one A-scan per beam.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Collections.Immutable;
using Accord.IO;
using Accord.Math;
using SYTAREX.Services.Extensions;
using MathNet.Numerics;
using MathNet.Numerics.Interpolation;
using ZennoRia;
using ZennoRia.Modules.AScan;
using ZennoRia.PA;
using ZennoRia.UTObjects;
using AssistedAnalysis;

namespace ZennoRia.Modules.OnScale
{
	public static class OnScaleLoadNDTData
	{
		public static BasicPAScanData LoadFile(string fileName, PABeamsetRenderResult beamsetRR) {
			using (var za = ZipFile.OpenRead(fileName)) {
			// Only .mat entries inside a folder are kept; the folder directly above the file must
			// parse as an integer, which becomes the simulation index.
			var matEntries = za.Entries.Where(x => x.Name.ToLower().EndsWith(".mat") && x.FullName.Contains('/'));
			var workspaceFiles = za.Entries.Where(x => x.Name.ToLower().EndsWith(".ebwk")).ToList();
			if(workspaceFiles.Count == 0) throw new ApplicationException("No beamtool file found");
			if(workspaceFiles.Count > 1) throw new ApplicationException("Multiple beamtool file found");
			var simFiles = matEntries.Select(x => {
                var parts = x.FullName.Split(new []{'/'});
                var folderName = parts[parts.Length - 2];
                int zipSimIndex;
                if(!int.TryParse(folderName, out zipSimIndex)) throw new ApplicationException("Invalid file:" + x.FullName);
                using (Stream zipstream = x.Open()){
					// The stream is created with the entry's uncompressed length as its capacity,
					// cast to int. The whole entry is then copied into a byte array so MatReader
					// works from memory rather than the zip stream.
					var memoryStream = new MemoryStream((int)x.Length);
					zipstream.CopyTo(memoryStream);
					byte[] data = memoryStream.ToArray();
					memoryStream.Close();
					var reader = new MatReader(data);
					return (zipSimIndex, reader);
				}
			}).OrderBy(x => x.Item1).ToArray();
			// The readers are disposed in the finally block whether LoadData returns or throws.
			try{
				return LoadData(beamsetRR, simFiles);
			} finally {
				foreach(var file in simFiles) file.reader.Dispose();
			}
			}
		}

		public static BasicPAScanData LoadFolder(string rootFolder, PABeamsetRenderResult beamsetRR) {
			var workspaceFiles = Directory.EnumerateFiles(rootFolder).Where(x => x.ToLower().EndsWith(".ebwk")).ToList();
			if(workspaceFiles.Count == 0) throw new ApplicationException("No beamtool file found");
			if(workspaceFiles.Count > 1) throw new ApplicationException("Multiple beamtool file found");
			var simFiles = Directory.EnumerateDirectories(rootFolder).Select(path => {
				var folder = Path.GetFileName(path);
				int zipSimIndex;
				// Subfolders whose names are not integers are skipped rather than rejected,
				// whereas a numbered folder without exactly one .mat file is an error.
				if(!int.TryParse(folder, out zipSimIndex)) return null;
				var matfiles = Directory.EnumerateFiles(path, "*.mat").ToArray();
				if(matfiles.Length != 1) throw new ApplicationException("Not exactly 1 matlab file " + string.Join(",", matfiles));
				return new { simId = zipSimIndex, matlabFilePath = matfiles.First() };
			}).Where(x => x != null).OrderBy(x => x.simId).ToArray();
			var simReaders = simFiles.Select(x => (x.simId, new MatReader(x.matlabFilePath))).ToArray();
			try{
				return LoadData(beamsetRR, simReaders);
			} finally {
				foreach(var file in simReaders) file.Item2.Dispose();
			}
		}

		public static BasicPAScanData LoadData(PABeamsetRenderResult beamsetRR, IList<(int, MatReader)> simFiles) {
			if(simFiles.Count == 0) throw new ApplicationException("No sim folders found");
			// Pairs each entry with its position, so the sorted indices must be exactly 0,1,2,…;
			// for example, {0,2} fails because index 2 sits at position 1.
			if(simFiles.Select((val, i) => (val, i)).Any(x => x.val.Item1 != x.i)) throw new ApplicationException("Non contiguous zip folders, or not starting at 0");
			if(simFiles.Count > beamsetRR.Beams.Count) throw new ApplicationException("More data beams than beams in the beamset");
			if(simFiles.Count < beamsetRR.Beams.Count) throw new ApplicationException($"Number of beams in the beamset does not match the number of beams in the data ({simFiles.Count})");
			
			// This is the sorted, de-duplicated union of aperture elements across all beams.
			// loadMatlab uses it to map element numbers to MATLAB data columns.
			int[] allElemIndices = beamsetRR.Beams.SelectMany(b => b.ApertureElementIndices).Distinct().OrderBy(x => x).ToArray();
			var results = simFiles.Select(x => loadMatlab(x.Item2, beamsetRR.Beams[x.Item1], beamsetRR.ProbeConfig.TransducerConfig.TotalElements, x.Item1, allElemIndices)).ToArray();
			// Item3 is each file's smallest time step. The finest one becomes the shared sample
			// interval, so a 10 ns step gives 100 MHz.
			var res0 = results.Min(x => x.Item3);
			double samplingFreq_hz = 1 / res0;
			
			var datBeams = simFiles.Select(x => {
				var beam = beamsetRR.Beams[x.Item1];
				var tree = beam.LastRenderedBeamTree;
				var pieceNode = PABeamset.GetPieceIntersectNode(tree, beamsetRR.PABeamsetConfig.HasWedge);
				double wedgepath = pieceNode.TravelPath(tree).TravelTime_us() / 1e6;
				var row = results[x.Item1];
				// The simulation records round-trip time, so half the last time minus the one-way
				// wedge time is the part-only time span. For example, 20 µs last time with 3 µs
				// wedge gives 7 µs, and at 10 ns that makes ceil(700)+1 = 701 points.
				double simDataTime = row.Item1 / 2 - wedgepath;
				var pointsInData = (int) Math.Max(Math.Ceiling(simDataTime / res0) + 1, 0);
				var ascan = new float[pointsInData];
				// Sample t sits at one-way time t·res0 past the wedge, doubled back to round-trip
				// time before evaluating the summed response.
				for (int t = 0; t < pointsInData; t++) ascan[t] = (float) row.Item2((t * res0 + wedgepath) * 2);
				var datBeam = AScanSimHelpers.MakeDataBeam(beamsetRR, tree, samplingFreq_hz, "BeamIndex" + x.Item1, ascan.Length);
				return (datBeam, ascan);
			});
				
			// A negative simDataTime clamps pointsInData to 0, which produces an empty A-scan and
			// this error.
			if(datBeams.Any(b => b.ascan.Length == 0)) throw new ApplicationException("The simulation time is less than the time in the wedge.");
			
			var piececonfig = beamsetRR.SubjectPieceConfig;
			var pabeamsetconfig = beamsetRR.PABeamsetConfig;
			var partInfo = new PAScanPartInfo(piececonfig._thickness, piececonfig.OD / 2, null);
			var scanParams = new PAScanParameters(
				datBeams.Select(x => x.datBeam).ToImmutableArray(), null, pabeamsetconfig.PieceVelocity, 1, 1, 0, partInfo, 
				new PAScanLawIdentifier("law", 1, 1, 1, "", "", ""), 
				beamsetRR.ProbeConfig.Probe._frontPosition + beamsetRR.SubjectPieceConfig.IndexOffset, 
				beamsetRR.ProbeConfig.Probe.SidePosition, 
				beamsetRR.ProbeConfig.Probe.Mirrored ? BeamSkews.Skew270_Right : BeamSkews.Skew90_Left, ScanGain.Unknown);
			var ascans = datBeams.Select(x => x.ascan).ToArray();
			// All beams' A-scans are wrapped in a single outer array.
			var basic = new BasicPAScanData(scanParams, new [] {ascans}, 0, 500, null);
			
			return basic;
		}
		
		/// <summary>
		/// Reads the single column of times and the data matrix, then copies each column from the
		/// second half of the data columns into its own array. The times are returned alongside
		/// these arrays.
		/// </summary>
		static (float[] times, float[][] data) loadMatlabX(string matlabFilePath){
			var reader = new MatReader(matlabFilePath);
			var keys = reader.Fields.Select(f => f.Key).ToList();
			T readValue<T>(string s) where T : class {
				var keysThatEndInData = keys.Where(k => k.EndsWith(s)).ToList();
				// Exactly one field name may end with the given suffix; zero or several matches
				// both throw.
				if(keysThatEndInData.Count != 1) throw new ApplicationException("more than 1 key ending in data: " + String.Join(",", keysThatEndInData));
				object dataValue = reader.Read(keysThatEndInData.First());
				if(dataValue == null) throw new ApplicationException("value is null");
				if(dataValue is T matRet) return matRet;
				throw new ApplicationException($"value is wrong type, expected: " + typeof(T) + ", actual: " + dataValue.GetType());
			};
			var timesArr = readValue<float[,]>("_time");
			if(timesArr.GetLength(1) != 1) throw new ApplicationException("times array unexpected length: " + timesArr.GetLength(1));
			float[] times_s = timesArr.Flattened();
			var dataArr = readValue<float[,]>("_data");
			int pts_aScanLength = dataArr.GetLength(0);
			int numElements = dataArr.GetLength(1);
			
			float[][] arr = new float[numElements / 2][];
			int arrIndex = 0;
			for(int matlabIndex = numElements/2; matlabIndex < numElements; matlabIndex++){
				arr[arrIndex] = new float[pts_aScanLength];
				for(int t = 0; t < pts_aScanLength; t++) {
					arr[arrIndex][t] = dataArr[t, matlabIndex];
				}

				float m = Matrix.Max(arr[arrIndex]);
				m = Matrix.Max(arr[arrIndex]);
				arrIndex++;
			}
			return (times_s, arr);
		}
		
		/// <summary>
		/// Maps an element to count + element − lowest element. For elements {4,5,6,7}, element 5
		/// maps to 4 + 5 − 4 = 5, so the mapped columns start right after the first count columns.
		/// </summary>
		static Func<int, int> ElementIndexToMatlabIndex(int[] elementIndices, int totalTransducerElements){
			totalTransducerElements = elementIndices.Count();
			int firstElementIndexUsed = Matrix.Min<int>(elementIndices);
			return elementIndex => totalTransducerElements + elementIndex - firstElementIndexUsed;
		}
		
		/// <summary>
		/// Returns the last simulated time, a function giving the mean absolute delay-aligned
		/// signal at a round-trip time, and the smallest time step.
		/// </summary>
		static (double, Func<double, double>, double) loadMatlab(MatReader reader, PABeam pabeam, int totalTransducerElements, int beamindex, int[] beamsetElementIndices) {
			var keys = reader.Fields.Select(f => f.Key).ToList();
			
			T readValue<T>(string endingValue) where T : class {
				var keysThatEndInData = keys.Where(k => k.EndsWith(endingValue)).ToList();
				if(keysThatEndInData.Count != 1) throw new ApplicationException("more than 1 key ending in data: " + String.Join(",", keysThatEndInData));
				object dataValue = reader.Read(keysThatEndInData.First());
				if(dataValue == null) throw new ApplicationException("value is null");
				if(dataValue is T matRet) return matRet;
				// This type-mismatch case throws ArrayTypeMismatchException specifically, so
				// readFloatMatrix can catch it and retry as double.
				throw new ArrayTypeMismatchException("value is wrong type, expected: " + typeof(T) + ", actual: " + dataValue.GetType());
			};
			// Accepts either single or double precision data; a double matrix is narrowed element
			// by element to float.
			float[,] readFloatMatrix(string endingValue) {
				try{
					return readValue<float[,]>(endingValue);
				} catch(ArrayTypeMismatchException){
					var doublerOutput = readValue<double[,]>(endingValue);
					int xlen = doublerOutput.GetLength(0);
					int ylen = doublerOutput.GetLength(1);
					var singlerOutput = new float[xlen, ylen];
					for(int x = 0; x < xlen; x++){
						for(int y = 0; y < ylen; y++) singlerOutput[x, y] = (float) doublerOutput[x, y];
					}
					return singlerOutput;
				}
			}
			
			float[,] timesArr = readFloatMatrix("_time");
			if(timesArr.GetLength(1) != 1) throw new ApplicationException("times array unexpected length: " + timesArr.GetLength(1));
			var times_s = timesArr.Flattened();
			var diffs = times_s.ConsecutivePairs().Select(pair => pair.Item2 - pair.Item1).ToArray();
			float dtavg = diffs.Average();
			float max = Matrix.Max(diffs);
			float min = Matrix.Min(diffs);
			// The time samples must be nearly uniform: the smallest step must be at least 99% of
			// the largest.
			if(min / max < .99) throw new ApplicationException($"min/max diff error {min}, {max}");
			
			var matlabData = readFloatMatrix("_data");
			int pts_aScanLength = matlabData.GetLength(1);
			
			// Only focus on these elements
			var beamElementIndices = (pabeam.HasCatch ? pabeam.CatchApertureElementIndices : pabeam.ApertureElementIndices).ToArray();
			var delays = pabeam.HasCatch ? pabeam.LastCatchCalculatedDelays : pabeam.LastCalculatedDelays;
			if(delays == null) throw new ApplicationException("delays null");
			var delaysdict = delays.GetZeroedDelays_us(beamElementIndices);
			
			// Key: element index. Value: index in simulation output array.
			var indexConvert = ElementIndexToMatlabIndex(beamsetElementIndices, totalTransducerElements);
			// The key is the element number and the value is its data column from indexConvert.
			var k2iSim = beamElementIndices.OrderBy(elem => elem).Select((elem, i) => new {elem, i}).ToDictionary(elem => elem.elem, elem => indexConvert(elem.elem));
			
			// Index of center element in the UI
			var elemArr = beamElementIndices.OrderBy(idx => idx).ToArray();
			// Skipping half the sorted elements picks the middle element, or the upper of the two
			// middle ones for an even count; from {3,4,5,6} it picks 5.
			int uiCenterElementIndex = elemArr.Skip(elemArr.Length / 2).First();
			double centerDelay_us = delaysdict[uiCenterElementIndex];
			
			// Find the index of the peak amplitude for the center
			float[] centerSim = new float[times_s.Length];
			int centerIndexInArray = indexConvert(uiCenterElementIndex);
			// The center signal is read from the mapped column moved back by half the data's
			// column count.
			for(int c = centerIndexInArray - pts_aScanLength / 2, i = 0; i < times_s.Length; i++) centerSim[i] = matlabData[i, c];
			// The time of the strongest center sample, ranked by absolute value, becomes the
			// reference that every element is shifted against.
			int maxTimeIndex = centerSim.MaxIndex(x => Math.Abs(x));
			double peakCenterTXTimeOffset_s = times_s[maxTimeIndex];

			// Center delays relative to center time
			var centeredDelays_us = delaysdict.Select(x => new KeyValuePair<int, double>(x.Key, x.Value - (centerDelay_us))).ToDictionary(x => x.Key, x => x.Value);

			int numPad = 10;
			// Ten extra time points continue the time axis at the average step. The matching data
			// slots stay 0, so the shifted signals fade to zero past the end.
			var timesPadded_s = times_s.Concat(Enumerable.Range(1, numPad).Select(i => times_s.Last() + dtavg*i)).ToArray();
			
			var interps = k2iSim.Select(kv => {
				var delay = centeredDelays_us[kv.Key] / 1e6;
				var arr = new double[times_s.Length + numPad];
				for(int c = kv.Value, i = 0; i < times_s.Length; i++) arr[i] += matlabData[i, c];
				
				// Each element's samples are placed at original time + its delay relative to the
				// center − the center peak time, which lines up all elements on a common zero.
				IInterpolation interp = MathNet.Numerics.Interpolate.Linear(timesPadded_s.Select(t => t + delay - peakCenterTXTimeOffset_s), arr);
				return interp;
			}).ToArray();
			
			// Each interpolated element value is made absolute before averaging over the elements,
			// so signals of opposite sign do not cancel.
			return (times_s.Last(), t => interps.Sum(interp => Math.Abs(interp.Interpolate(t)) / interps.Length), res0: (double) min);
		}
	}
}

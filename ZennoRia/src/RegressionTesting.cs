/*
 * Compares the beam-tree results of this build with those of another executable of the tool. With
 * the compare flag, each workspace file is passed to the other executable with
 * -GenerateTestingOutput and a temp file path, and the JSON it writes is read back after it exits.
 * This process then opens the same workspace and builds its own values. Each local value is
 * checked against the other's entry with the same id. Results are shown in one message box,
 * failures first.
 */
using ZennoRia;
using ZennoRia.PA;
using ZennoRia.UTObjects.Traditional;
using MiraRa;
using MiraRa._3D;
using MiraRa.Utilities;
using MoreLinq;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using devDept.Geometry;

namespace ZennoRia
{
	public static class RegressionTesting
	{
		/// <summary>
		/// Pairs an id with a JSON snapshot and a check that throws when the given JSON does not
		/// match the values captured here.
		/// </summary>
		public class     WorkspaceValue { public WorkspaceValue (string id, JObject obj, Action<JObject> compareTo) { this.id = id; this.obj = obj; this.compareTo = compareTo; } public string id; public JObject obj; public Action<JObject> compareTo; }

		public const double BeamNodeTolerance = 0.0001;

		public static Dictionary<string, T[]> FromJSON<T> (JObject obj)
			=> obj.Properties ().ToDictionary (prop => prop.Name, prop => prop.Value.ToObject<T[]> ());

		public static JObject ToJSON (Dictionary<string, double[]> vals) 
			=> JObject.FromObject (vals);

		public static JObject EmptyObject () 
			=> JObject.FromObject (new { empty = true });

		public static void ObjCompareExact (JObject other, JObject me)
		{
			// Compares serialized text, so layout and property order must match as well as the
			// values.
			if (other.ToString () != me.ToString ())
				throw new ApplicationException ();
		}

		public static void ObjCompare_L2 (JObject other, Dictionary <string, double[]> vals, double tolerance)
		{
			// Each property becomes a double array keyed by its name, and any false result from
			// FuzzyEqual_L2Norm throws.
			var compareTo = FromJSON<double> (other);

			if (!vals.FuzzyEqual_L2Norm (compareTo, tolerance))
				throw new ApplicationException ();
		}

		public static IEnumerable <WorkspaceValue> BuildWorkspaceValues ()
		{
			Controller.RequestRender ();

			foreach (var probe in Controller.Document.PAProbes)
				foreach (var beamset in probe.Beamsets)
					foreach (var beam in beamset.Beams) {

						// For probe "P1", beamset "A" and beam index 3 the base id is "P1 A 3".
						// The suffixes below complete it. Both processes must build identical ids
						// for the lookup in CompareTo to succeed.
						string beamId = probe.Name + " " + beamset.Label + " " + beam.BeamIndex;

						if (beam.LastRenderedBeamTree == null)
							yield return new WorkspaceValue (beamId + " nullBeamTree", EmptyObject (), other => ObjCompareExact (other, EmptyObject ()));
						else {
							// Keys are path descriptor strings. Two nodes with the same descriptor
							// make ToDictionary throw.
							var vals = beam.LastRenderedBeamTree.AllNodes (true).ToDictionary (n => n.GetBeamPathDescriptor ().ToString (), n => n.Point.ToPoint2D ().ToArray ());

							yield return new WorkspaceValue (beamId + " Beam3D", ToJSON (vals), x => ObjCompare_L2 (x, vals, BeamNodeTolerance));
						}

						if (beam.Beam3D?.LastRenderedBeamTree3D == null)
							yield return new WorkspaceValue (beamId + " nullBeamTree3D", EmptyObject (), other => ObjCompareExact (other, EmptyObject ()));
						else {
							var vals = beam.Beam3D.LastRenderedBeamTree3D.AllNodes.ToDictionary (n => n.GetBeamPathDescriptor ().ToString (), n => ((Point2D)n.Point).ToArray ());

							yield return new WorkspaceValue (beamId + " BeamTree3D", ToJSON (vals), x => ObjCompare_L2 (x, vals, BeamNodeTolerance));
						}
					}

			foreach (var probe in Controller.Document.UTProbes)
				if (probe._lastRenderedBeamTree == null)
					yield return new WorkspaceValue (probe.Name + " nullBeamTree", EmptyObject (), other => ObjCompareExact (other, EmptyObject ()));
				else {
					// UT probe nodes are keyed by their path joined with "-" rather than by the
					// descriptor's ToString.
					var vals = probe._lastRenderedBeamTree.AllNodes (true).ToDictionary (n => n.GetBeamPathDescriptor ().ToPathString ("-"), n => n.Point.ToPoint2D ().ToArray ());

					yield return new WorkspaceValue (probe.Name + " BeamTree", ToJSON (vals), x => ObjCompare_L2 (x, vals, BeamNodeTolerance));
				}
		}

		/// <summary>
		/// Matches the flag case-insensitively at its first occurrence and returns the argument
		/// after it. If the flag is the last argument, the result is false and val is "".
		/// </summary>
		static bool GetArgPair (string [] args, string argstring, out string val)
		{
			var match = args
				.Select ((arg, i) => new { arg, i })
				.FirstOrDefault (x => x.arg.ToLower () == argstring.ToLower ());

			if (match != null && match.i+1 < args.Length) {
				val = args[match.i+1];
				return true;
			}
			val = "";
			return false;
		}

		public static bool IsSilentTest (string [] args)
		{
			string otherBeamToolExe;
			if (GetArgPair (args, "-CompareToOtherBeamToolExe", out otherBeamToolExe))
				return true;

			return false;
		}

		public static void ParseProgramArgs (string [] args)
		{
			if (args.Length == 0)
				return;

			// A single argument is left alone because every recognised flag needs a value after
			// it.
			if (args.Length > 1) {
				string otherBeamToolExe;
				if (GetArgPair (args, "-CompareToOtherBeamToolExe", out otherBeamToolExe)) {
					// A missing executable returns at once, so -GenerateTestingOutput is not
					// processed either.
					if (!File.Exists (otherBeamToolExe))
						return;
					string [] files;

					string workingFolder;
					if (GetArgPair (args, "-CompareFolder", out workingFolder))
						files = Directory.EnumerateFiles (workingFolder, "*.ebwk").ToArray ();
					else
						files = new string [] { Controller.View.StartupWorkspace };

					var successes = new List <string> ();
					var failures	= new List<string> ();

					foreach (string fil in files)
						try {
							CompareTo (otherBeamToolExe, fil);
							successes.Add ("Success: " + fil);
						}
						catch (Exception ex) { failures.Add ("Failed: " +fil + "         " + ex.ToString ()); }

					MessageBox.Show (string.Join ("\n", failures.Concat (successes).ToArray ()));
				}

				string outputFile;
				if (GetArgPair (args, "-GenerateTestingOutput", out outputFile)) {
					var obj = JObject.FromObject (
						BuildWorkspaceValues ().ToDictionary (x => x.id, x => x.obj));

					File.WriteAllText (outputFile, obj.ToString ());
					// Exiting after the file is written lets the launching process's WaitForExit
					// return.
					Application.Exit ();
				}
			}
		}

		public static void CompareTo (string otherBeamToolExePath, string documentFilePath)
		{
			string tmp = Path.GetTempFileName ();

			// The document path and the temp file path are quoted so that paths containing spaces
			// reach the other process as single arguments.
			var toolProcess = Process.Start (otherBeamToolExePath, "\"" + documentFilePath	+ "\" -GenerateTestingOutput \"" + tmp + "\"");

			toolProcess.WaitForExit ();

			// GetTempFileName creates an empty file. If the other process wrote nothing, parsing
			// fails here.
			var other = JObject.Parse (File.ReadAllText (tmp));

			Controller.View.WorkSpaceOpen (new FileInfo (documentFilePath));

			var tests = BuildWorkspaceValues ();

			// Only ids produced locally are looked up, so extra entries in the other output are
			// ignored. A local id missing there throws.
			foreach (var test in tests) {
				var myValue = other [test.id] as JObject;
				if (myValue == null)
					throw new Exception ("not found or not JObject");
				test.compareTo (myValue);
			}
		}
	}
}

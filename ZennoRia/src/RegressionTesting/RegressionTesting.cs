/*
 * Runs the program in regression-test modes chosen by command-line flags. With
 * -GenerateTestingOutput it builds the current workspace's values, writes them as type-tagged JSON
 * and exits; with -CompareToOtherBeamToolExe it starts another executable in that generating mode
 * for each workspace file, reads its JSON back, opens the same file here and compares value by
 * value, then shows the failures in a tree view. CompareTo and CreateTestingOutput both rely on
 * GetSerializerSettings so the derived WorkspaceValue types survive the round trip.
 */
using ZennoRia;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using static ZennoRia.UTObjects.BeamTreeDebug;
using MiraRa._3D;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json.Serialization;
using ZennoRia.RegressionTesting;

namespace ZennoRia.RegressionTesting
{
    public static class RegressionTesting
    {
        /// <summary>
        /// Matches the flag case-insensitively at its first occurrence and returns the argument
        /// after it; for ["a.ebwk", "-comparefolder", "tests"] and "-CompareFolder", val is
        /// "tests". A flag that is absent or last gives false and an empty string.
        /// </summary>
        static bool GetArgPair(string[] args, string argstring, out string val)
        {
            var val_i = args.Select((arg, i) => new { arg, i }).FirstOrDefault(x => x.arg.ToLower() == argstring.ToLower());
            if (val_i != null && val_i.i + 1 < args.Length)
            {
                val = args[val_i.i + 1];
                return true;
            }
            else
            {
                val = "";
                return false;
            }
        }

        /// <summary>
        /// True only when either testing flag is followed by a value, the same condition under
        /// which ParseProgramArgs acts on it.
        /// </summary>
        public static bool IsSilentTest(string[] args)
        {
            if (GetArgPair(args, "-CompareToOtherBeamToolExe", out _)) return true;
            if (GetArgPair(args, "-GenerateTestingOutput", out _)) return true;
            return false;
        }

        public static void ParseProgramArgs(string[] args)
        {
            if (args.Length == 0) return;

            Dictionary<string, Dictionary<string, Dictionary<string, object>>> allResults = new Dictionary<string, Dictionary<string, Dictionary<string, object>>>();

            void ShowEndResults()
            {
                var t = new TreeView() { Dock = DockStyle.Fill };

                LoadDictionaryOfDictionaries(t, allResults);

                ShowDebugForm(t);
            }

            // Both modes need a flag plus its value, so a single argument, such as only a
            // workspace path, does nothing here.
            if (args.Length > 1)
            {
                if (GetArgPair(args, "-CompareToOtherBeamToolExe", out var exePath))
                {
                    if (!File.Exists(exePath)) return;

                    // Work runs on a background task after a three-second pause; each call
                    // touching Controller.View, including the whole CompareTo run, is marshalled
                    // to the UI thread with Invoke.
                    Task.Run(() =>
                    {
                        Thread.Sleep(3000);

                        Controller.View.Invoke(new Action(() => MessageBox.Show("Comparing to: " + exePath)));
                        string[] files;
                        // Without -CompareFolder only the workspace the program was started with
                        // is compared.
                        if (GetArgPair(args, "-CompareFolder", out var folder))
                            files = Directory.EnumerateFiles(folder, "*.ebwk").ToArray();
                        else
                            files = new[] { Controller.View.StartupWorkspace };
                        foreach (var file in files)
                        {
                            try
                            {
                                Dictionary<string, CompareResult> results = null;
                                Controller.View.Invoke(new Action(() =>
                                {
                                    results = RegressionTesting.CompareTo(exePath, file);
                                }));
                                // Keeps only entries with errors and turns each into a map from
                                // message to null for LoadDictionaryOfDictionaries; duplicate
                                // messages would throw and land in the catch below.
                                results = results.Where(kv => kv.Value.HasErrors).ToDictionary(kv => kv.Key, kv => kv.Value);
                                allResults[file] = results.ToDictionary(kv => kv.Key, kv => kv.Value.GetResults().ToDictionary(s => s, s => (object)null));
                            }
                            catch (Exception ex)
                            {
                                // An exception for one file is stored under an "Exception" entry
                                // keyed by its text, and the loop goes on to the next file.
                                var info = new Dictionary<string, object> { { ex.ToString(), null } };
                                allResults[file] = new Dictionary<string, Dictionary<string, object>>() { { "Exception", info } };
                            }
                        }
                        Controller.View.Invoke(new Action(ShowEndResults));
                    });
                }
                if (GetArgPair(args, "-GenerateTestingOutput", out var outputPath))
                {
                    // ToDictionary needs unique ids across the built values; the program exits
                    // right after the file is written.
                    var toWrite = RegressionTestingBuildValues.BuildWorkspace.BuildWorkspaceValues().ToDictionary(x => x.id, x => x);
                    var jsonStr = JsonConvert.SerializeObject(toWrite, GetSerializerSettings());

                    File.WriteAllText(outputPath, jsonStr);

                    Application.Exit();
                }
            }
        }

        /// <summary>
        /// TypeNameHandling.All writes $type on each object so a Dictionary&lt;string,
        /// WorkspaceValue&gt; deserializes into the concrete subclasses, and ReadAhead lets $type
        /// be found even when it is not the first property.
        /// </summary>
        public static JsonSerializerSettings GetSerializerSettings()
        {
            JsonSerializerSettings settings = new JsonSerializerSettings()
            {
                TypeNameHandling = TypeNameHandling.All,
                TypeNameAssemblyFormatHandling = TypeNameAssemblyFormatHandling.Full,

                ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
                ObjectCreationHandling = ObjectCreationHandling.Reuse,
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                Formatting = Formatting.Indented,
                MetadataPropertyHandling = MetadataPropertyHandling.ReadAhead
            };
            return settings;
        }

        public static Dictionary<string, CompareResult> CompareTo(string otherBeamToolExePath, string documentFilePath)
        {
            var retVal = new Dictionary<string, CompareResult>();

            string filename = Path.GetTempFileName();
            // The other executable runs in its -GenerateTestingOutput mode and must exit before
            // the temp file is read, since that mode writes the file and then exits.
            var p = Process.Start(otherBeamToolExePath, "\"" + documentFilePath + "\" -GenerateTestingOutput \"" + filename + "\"");
            p.WaitForExit();

            var jsonStr = File.ReadAllText(filename);

            var withoutOpening = (Dictionary<string, WorkspaceValue>)JsonConvert.DeserializeObject(jsonStr, typeof(Dictionary<string, WorkspaceValue>), GetSerializerSettings());

            // The document is opened here only after the other output has been read, so
            // BuildWorkspaceValues below reflects this program's view of the same file.
            Controller.View.WorkspaceOpen(new FileInfo(documentFilePath));

            foreach (var workspaceValue in RegressionTestingBuildValues.BuildWorkspace.BuildWorkspaceValues())
            {
                try
                {
                    withoutOpening.TryGetValue(workspaceValue.id, out var jsonToken);
                    // A value absent from the other output fails unless optional, in which case it
                    // is NotEvaluated; present values are compared with the local value as
                    // receiver, so local tolerance and flags apply.
                    if (jsonToken == null && !workspaceValue.IsOptional)
                        retVal[workspaceValue.id] = new CompareResult("not found or not Jobject");
                    else
                    {
                        if (jsonToken == null) retVal[workspaceValue.id] = CompareResult.NotEvaluated;
                        else retVal[workspaceValue.id] = workspaceValue.CompareTo(jsonToken);
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are caught per value so one failing comparison does not stop the
                    // rest.
                    retVal[workspaceValue.id] =  new CompareResult("Exception: " + ex.ToString());
                }
            }

            return retVal;
        }

        /// <summary>
        /// Same launch and read as CompareTo, but returns the other executable's values without
        /// opening the workspace or comparing, and deletes the temp file afterwards.
        /// </summary>
        public static Dictionary<string, WorkspaceValue> CreateTestingOutput(string otherBeamToolExePath, string documentFilePath)
        {
            string filename = Path.GetTempFileName();
            var p = Process.Start(otherBeamToolExePath, "\"" + documentFilePath + "\" -GenerateTestingOutput \"" + filename + "\"");
            p.WaitForExit();

            var jsonStr = File.ReadAllText(filename);

            var withoutOpening = JsonConvert.DeserializeObject<Dictionary<string, WorkspaceValue>>(jsonStr, GetSerializerSettings());

            File.Delete(filename);

            return withoutOpening;
        }

    }
}

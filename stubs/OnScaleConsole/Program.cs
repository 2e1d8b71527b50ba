// Stand-in for OnScaleConsole.exe, the helper program through which ZennoRia
// Modules/OnScale/OnScaleConsoleAPI.cs reaches the OnScale simulation cloud. Written from that
// caller: it connects to the named pipe given as its only argument and answers each JSON command
// (ended by a line of twenty '@') with {"exception", "results", "progress"}. There is no cloud
// here: sign-in is refused and every command answers with status 401, not signed in.
using System;
using System.IO;
using System.IO.Pipes;
using System.Text;
using Newtonsoft.Json.Linq;

namespace OnScaleConsole
{
    static class Program
    {
        static readonly string Delimiter = new string('@', 20);

        static int Main(string[] args)
        {
            if (args.Length < 1) return 1;
            using (var pipe = new NamedPipeClientStream(".", args[0], PipeDirection.InOut))
            {
                pipe.Connect(5000);
                var reader = new StreamReader(pipe);
                var writer = new StreamWriter(pipe);
                var message = new StringBuilder();
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line != Delimiter)
                    {
                        message.AppendLine(line);
                        continue;
                    }
                    var command = JObject.Parse(message.ToString());
                    message.Clear();
                    writer.WriteLine(Answer(command["Command"]?.Value<string>()).ToString(Newtonsoft.Json.Formatting.None));
                    writer.WriteLine(Delimiter);
                    writer.Flush();
                }
            }
            return 0;
        }

        /// <summary>
        /// The status first; commands that return data (all but SetAPIPortal and logUserIn) get an
        /// empty payload after it, as the caller expects two results from them.
        /// </summary>
        static JObject Answer(string command)
        {
            var status = new JObject
            {
                ["errorCode"] = 401,
                ["errorMessage"] = command == "logUserIn"
                    ? "Sign-in refused: the OnScale cloud cannot be reached from this installation."
                    : "Not signed in to the OnScale cloud."
            };
            var results = new JArray(status.ToString(Newtonsoft.Json.Formatting.None));
            if (command != "SetAPIPortal" && command != "logUserIn") results.Add("null");
            return new JObject
            {
                ["exception"] = "",
                ["results"] = results,
                ["progress"] = new JArray()
            };
        }
    }
}

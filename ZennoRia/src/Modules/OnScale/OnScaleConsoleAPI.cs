/*
 * Runs the OnScale console as a child process and talks to it over a named pipe, turning each
 * public call into a JSON command and the console's JSON reply into a typed result or an
 * OnScaleException. The constructor must finish first: it creates the pipe under a fresh GUID
 * name, passes that name to the console on its command line and waits for the console to connect.
 * Each call then goes through one of three helpers, which send with SendCommand and read with RX.
 * Replies carry no command tag, so a reply is matched to its command only by order, and calls must
 * not overlap on the shared pipe. The helpers differ in the reply shape they expect: a status
 * only, a status plus a result, or a run of progress messages ending in a status plus a result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ZennoRia.Modules.OnScale.Structures;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace ZennoRia.Modules.OnScale
{
    public class OnScaleConsoleAPI:IDisposable
    {
        public OnScaleConsoleAPI()
        {


            // A fresh GUID gives each instance, and so each console it starts, its own pipe name.
            var pipeNameGuid = Guid.NewGuid().ToString();

            namedPipe = new NamedPipeServerStream(pipeNameGuid, PipeDirection.InOut);


            // UseShellExecute must be false for the standard-stream redirects; the class exchanges
            // data only over the pipe.
            var info = new ProcessStartInfo()
            {
                // The console sits next to the program; naming its folder lets it be found where
                // the current directory is elsewhere.
                FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OnScaleConsole.exe"),
                Arguments = pipeNameGuid,
                CreateNoWindow = true,
                RedirectStandardError = true,
                RedirectStandardOutput = true,
                RedirectStandardInput = true,
                UseShellExecute = false

            };
            var proc = new Process() { StartInfo = info, EnableRaisingEvents=true };
            process = proc;

            proc.Start();



            // Waits at most 5000 ms for the console to connect before the reader and writer are
            // built on the pipe.
            using (var timeoutCts = new CancellationTokenSource())
            {
                timeoutCts.CancelAfter(5000);
                namedPipe.WaitForConnectionAsync(timeoutCts.Token).Wait();

                if (timeoutCts.IsCancellationRequested)
                    throw new TimeoutException();
            }

            pipeWriter = new StreamWriter(namedPipe);
            pipeReader = new StreamReader(namedPipe);
        }

        /// <summary>
        /// The portal's enum name is the only parameter, and the reply must hold only a status.
        /// </summary>
        public async Task SetAPIPortal(PortalTarget portal)
        {
            await Helper_apiError(APICommands.SetAPIPortal, portal.ToString());
        }
        /// <summary>
        /// The email, password and token go as plain strings in the command's Parameters array.
        /// </summary>
        public async Task logUserIn(string emailAddress, string password, string mfaToken)
        {
            await Helper_apiError(APICommands.logUserIn, emailAddress, password, mfaToken);
        }
        public async Task<JobDetails> getJobDetails(string jobId)
        {
            return await this.Helper_apiError_string<JobDetails>(APICommands.getJobDetails, jobId);
        }
        /// <summary>
        /// The file details go as JSON; makeProgressCB turns each progress message back into
        /// FileUploadDetails before progressCB gets it, along with the console's long count.
        /// </summary>
        public async Task<FileUploadDetails> uploadFile(FileUploadDetails file, Action<FileUploadDetails,long> progressCB)
        {
            return await this.Helper_apiError_string_prog<FileUploadDetails>(makeProgressCB(progressCB),APICommands.uploadFile, OnScaleCloudAPI.ToJSON(file));
        }
        public async Task<FileUploadDetails> uploadInputFile(FileUploadDetails file, Action<FileUploadDetails,long> progressCB)
        {
            return await this.Helper_apiError_string_prog<FileUploadDetails>(makeProgressCB(progressCB),APICommands.uploadInputFile, OnScaleCloudAPI.ToJSON(file));
        }
        public async Task<FileDownloadDetails> downloadFile(FileDownloadDetails file,Action< FileDownloadDetails,  long> progressCB)
        {
            return await this.Helper_apiError_string_prog<FileDownloadDetails>(makeProgressCB(progressCB),APICommands.downloadFile, OnScaleCloudAPI.ToJSON(file));
        }
        /// <summary>
        /// The console wraps the list in an object, so the wrapper is parsed and its list returned.
        /// </summary>
        public async Task<List<JobDetails>> getAllJobDetails()
        {
            var helper =await this.Helper_apiError_string<OnScaleCloudAPI.JobDetailsListWrapper>(APICommands.getAllJobDetails);
            return helper.jobDetailsList;
        }
        /// <summary>
        /// allowRTGFiles is sent as bool.ToString(), that is "True" or "False".
        /// </summary>
        public async Task<List<CloudFile>> getSimulationFileList(string jobID, string simID, bool allowRTGFiles)
        {
            return (await this.Helper_apiError_string<OnScaleCloudAPI.FileListWrapper>(APICommands.getSimulationFileList, jobID, simID, allowRTGFiles.ToString())).fileList;
        }
        public async Task<List<AccountDetails>> getAccountList()
        {
            var helper= await this.Helper_apiError_string<OnScaleCloudAPI.AccountDetailsWrapper>(APICommands.getAccountList);
            return helper.accountDetailsList;
        }
        public async Task<JobDetails> submitNewJob(JobSubmit job)
        {
             return await this.Helper_apiError_string<JobDetails>(APICommands.submitNewJob, OnScaleCloudAPI.ToJSON(job));
        }
        /// <summary>
        /// With T as string the helper returns the second result as it stands, not JSON-parsed.
        /// </summary>
        public async Task<string> generateNewJobID(string accountID)
        {
            return await this.Helper_apiError_string<string>(APICommands.generateNewJobID, accountID);
        }
        public async Task<List<CloudFile>> getUsersFileList(bool allowRTGFiles)
        {
            return (await this.Helper_apiError_string<OnScaleCloudAPI.FileListWrapper>(APICommands.getUsersFileList, allowRTGFiles.ToString())).fileList;
        }
        public async Task<List<CloudFile>> getJobFileList(string jobID, bool allowRTGFiles)
        {
            return (await this.Helper_apiError_string<OnScaleCloudAPI.FileListWrapper>(APICommands.getJobFileList, jobID, allowRTGFiles.ToString())).fileList;
        }
        
        
        /// <summary>
        /// Frame marker: a line of 20 '@' characters with a newline on each side; the reader
        /// compares lines with delim.Trim().
        /// </summary>
        private static readonly string delim = "\n" + new string('@', 20) + "\n";



        private NamedPipeServerStream namedPipe; public bool WriteDebug = false;
        StreamReader pipeReader;
        StreamWriter pipeWriter;
        private Process process;

        /// <summary>
        /// Adapts a typed progress callback to the raw form the progress helper calls: the JSON
        /// text is parsed into T and the count passes through unchanged.
        /// </summary>
        private Action<string, long> makeProgressCB<T>(Action<T, long> a) => 
            new Action<string, long>((string s, long lng) => a(OnScaleCloudAPI.FromJSON<T>(s), lng));

        /// <summary>
        /// Builds {"Command": name, "Parameters": [...]} with each value as a JSON string in the
        /// order given; with no values the array is empty.
        /// </summary>
        private Newtonsoft.Json.Linq.JObject MakeCommand(APICommands cmd, params string[] vals)
        {

            Newtonsoft.Json.Linq.JObject obj = new Newtonsoft.Json.Linq.JObject();
            obj["Command"] = cmd.ToString();
            var arr = new JArray();
            obj["Parameters"] = arr;

            foreach(var val in vals) arr.Add(val);
            return obj;

        }
        /// <summary>
        /// Writes the JSON, a newline and the frame marker, then flushes so the whole message
        /// reaches the console before the caller waits on RX.
        /// </summary>
        private void SendCommand(APICommands cmd, params string[] vals)
        {
            var obj = MakeCommand(cmd, vals);

            var json = obj.ToString();
            pipeWriter.WriteLine(json + '\n' + delim);
            pipeWriter.Flush();

            // For logUserIn only the command name is logged, so the credentials in the JSON stay
            // out of the log.
            debug("FLUSHED " + (cmd == APICommands.logUserIn ? cmd.ToString() : json));
        }

        /// <summary>
        /// Gathers lines until one equals the bare marker, then parses the gathered text as one
        /// JObject. Empty lines, such as those around the marker, are dropped with a 10 ms pause;
        /// JSON escapes line breaks inside strings, so dropping them loses nothing.
        /// </summary>
        private async Task<Newtonsoft.Json.Linq.JObject> ReadJObjectAsync(Stream stream)
        {

            string xdelim = delim.Trim();

            StringBuilder acc = new StringBuilder();
            while (true)
            {
                string aa = await pipeReader.ReadLineAsync();

                if (aa.Length > 0)
                {
                    if (aa == xdelim)
                    {
                        string json = acc.ToString();

                        acc = new StringBuilder();
                        var obj = Newtonsoft.Json.Linq.JObject.Parse(json);
                        return obj as JObject;
                    }
                    else
                    {
                        acc.AppendLine(aa);
                    }
                }
                else
                {
                    await Task.Delay(10);
                }
            }

        }
        private async Task<Newtonsoft.Json.Linq.JObject> RX()
        {
            return await ReadJObjectAsync(this.namedPipe);
        }

        /// <summary>
        /// Only when WriteDebug is set, appends each string as a line prefixed "BT: " to a fixed
        /// log file; embedded newlines make a string span several lines.
        /// </summary>
        private void debug(params string[] s)
        {
            if (WriteDebug)
            {
                IEnumerable<string> debugStrings = s.Select(x => "BT: " + x);
                System.IO.File.AppendAllLines("c:\\temp\\OnScaleDebugLog.txt", debugStrings);
            }
        }
        /// <summary>
        /// Sends one command and awaits one reply. A non-empty "exception" field is checked first
        /// and becomes a RemoteError; otherwise "results" must hold exactly two entries, a
        /// serialized ApiError and the payload. An errorCode of 300 or more throws, so 200 passes
        /// and 404 fails. Any exception is logged and rethrown unchanged.
        /// </summary>
        private async Task<T> Helper_apiError_string<T>(APICommands cmd, params string[] vals)
        {
            try
            {
                this.debug("---------------------");
                this.debug("\n\n---Command Start\n" + cmd.ToString());
                this.SendCommand(cmd, vals);
                this.debug("---Command RX\n" + cmd.ToString());
                var obj = await this.RX();
                this.debug("---Command Done\n" + cmd.ToString());

                string remoteEx = obj["exception"].Value<string>();
                var result = obj["results"] as JArray;

                if (remoteEx != "") throw OnScaleException.FromRemoteError(cmd, vals, remoteEx);

                var results = result.Select(j => j.ToString()).ToArray();


                if (results.Length != 2) throw OnScaleException.FromInternalError(cmd, vals, "results.length!=2", obj);
                var apiResult = OnScaleCloudAPI.FromJSON<ApiError>(results[0]);
                if (apiResult.errorCode >= 300) throw OnScaleException.FromApiError(cmd, vals, apiResult, obj);

                // A string T gets results[1] as it stands; the double cast through object is how
                // the generic method returns it.
                if (typeof(T) == typeof(string)) return (T)(object)(results[1]);
                var res = OnScaleCloudAPI.FromJSON<T>(results[1]);
                return res;
            }
            catch (Exception ex) //log completion
            {
                this.debug("---Command Exception\n" + cmd.ToString() + "\n" + ex.ToString());
                throw;

            }


        }
        /// <summary>
        /// Keeps reading after the command: a reply with a non-empty "progress" array is a progress
        /// report, and the first reply with an empty one is final, checked and parsed as in
        /// Helper_apiError_string. A remote exception on any reply ends the loop by throwing.
        /// </summary>
        private async Task<T> Helper_apiError_string_prog<T>(Action<string, long> progress,APICommands cmd, params string[] vals)
        {
            try
            {
                this.debug("---------------------");
                this.debug("\n\n---Command Start\n" + cmd.ToString());
                this.SendCommand(cmd, vals);
                while (true)
                {
                    var obj = await this.RX();

                    string remoteEx = obj["exception"].Value<string>();
                    var result = obj["results"] as JArray;
                    var progressResults = obj["progress"] as JArray;

                    if (remoteEx != "") throw OnScaleException.FromRemoteError(cmd, vals, remoteEx);

                    if (progressResults.Count > 0)
                    {
                        var results = progressResults.Select(j => j.ToString()).ToArray();
                        var a = results[0];
                        // Example: a progress array ["{...}", "52428"] calls progress with that
                        // JSON text and 52428; a count that is not an integer makes long.Parse
                        // throw, which the catch logs and rethrows.
                        var b = long.Parse(results[1]);
                        progress(a,b);

                    }
                    else
                    {
                       debug("---Command true RX\n" + cmd.ToString());
                        var results = result.Select(j => j.ToString()).ToArray();


                        if (results.Length != 2) throw OnScaleException.FromInternalError(cmd, vals, "results.length!=2", obj);
                        var apiResult = OnScaleCloudAPI.FromJSON<ApiError>(results[0]);
                        if (apiResult.errorCode >= 300) throw OnScaleException.FromApiError(cmd, vals, apiResult, obj);


                        var res = OnScaleCloudAPI.FromJSON<T>(results[1]);
                        this.debug("---Command Done\n" + cmd.ToString());
                        return res;
                    }

                }
            }
            catch (Exception ex) //log completion
            {
                this.debug("---Command Exception\n" + cmd.ToString() + "\n" + ex.ToString());
                throw;

            }


        }
        /// <summary>
        /// For status-only commands: "results" must hold exactly one serialized ApiError, checked
        /// as in Helper_apiError_string, and nothing is returned.
        /// </summary>
        private async Task Helper_apiError(APICommands cmd, params string[] vals)
        {
            try
            {
                this.debug("---------------------");
                this.debug("\n\n---Command Start\n" + cmd.ToString());
                this.SendCommand(cmd, vals);
                this.debug("---Command RX\n" + cmd.ToString());
                var obj = await this.RX();
                this.debug("---Command Done\n" + cmd.ToString());

                string remoteEx = obj["exception"].Value<string>();
                var result = obj["results"] as JArray;

                if (remoteEx != "") throw OnScaleException.FromRemoteError(cmd, vals, remoteEx);

                var results = result.Select(j => j.ToString()).ToArray();


                if (results.Length != 1) throw OnScaleException.FromInternalError(cmd, vals, "results.length!=1", obj);
                var apiResult = OnScaleCloudAPI.FromJSON<ApiError>(results[0]);
                if (apiResult.errorCode >= 300) throw OnScaleException.FromApiError(cmd, vals, apiResult, obj);

            }
            catch (Exception ex) //log completion
            {
                // For logUserIn only the message is logged, because OnScaleException.ToString
                // lists every command parameter, the password included.
                this.debug("---Command Exception\n" + cmd.ToString() + "\n" + (cmd == APICommands.logUserIn ? ex.Message : ex.ToString()));
                throw;

            }


        }


        #region IDispose boilerplate
        bool disposedValue = false;
        /// <summary>
        /// Disposes reader, writer, pipe and process in that order, each in its own try so one
        /// throwing doesn't stop the rest; disposedValue makes later calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    try
                    {
                        pipeReader.Dispose();
                    }catch(Exception){ }

                    try
                    {
                        pipeWriter.Dispose();
                    }catch(Exception){}

                    try
                    {
                        namedPipe.Dispose();
                    }catch(Exception){}

                    try
                    {
                        process.Dispose();
                    }catch(Exception){}

                }

                disposedValue = true;
            }
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
        }
        #endregion

    }

    /// <summary>
    /// Commands sent to the OnScale console over the pipe; each goes by its name (ToString), so the
    /// names must match the console's command names.
    /// </summary>
    public enum APICommands { SetAPIPortal, logUserIn, getJobDetails, uploadFile, uploadInputFile, downloadFile, getAllJobDetails, getSimulationFileList, getAccountList, submitNewJob, generateNewJobID, getUsersFileList, getJobFileList }
}

// Stand-in for the OmniScan scan-file reader (NDTDataAccess.OmniPAScanProvider), written from the
// calls in ZennoRia Modules/NDTDataImport/NDTDataImportHelper.cs. The real reader needs the vendor's
// NDT Data Access library and its key; neither exists here, so every file is refused with
// Key_Not_Found and no scan data. The .asa and .onscale imports are the project's own and work.
using System.Collections.Generic;
using System.Linq;
using AssistedAnalysis;

namespace NDTDataAccess
{
    public static class OmniPAScanProvider
    {
        /// <summary>
        /// Scan-file extensions this reader is asked to open, lower case with the dot.
        /// </summary>
        public static readonly IReadOnlyCollection<string> FileExtensionsLowercase = new[] { ".opd", ".oud", ".rdt" };

        public class LoadFileResult
        {
            public enum Results
            {
                Success,
                Key_Not_Found,
                Error
            }

            public Results Result { get; }

            /// <summary>
            /// The scans read from the file; empty unless Result is Success.
            /// </summary>
            public IEnumerable<BasicPAScanData> Data { get; }

            public LoadFileResult(Results result, IEnumerable<BasicPAScanData> data)
            {
                Result = result;
                Data = data;
            }
        }

        /// <summary>
        /// No data-access key can be found here, so no file is read.
        /// </summary>
        public static LoadFileResult LoadFile(string filePath)
        {
            return new LoadFileResult(LoadFileResult.Results.Key_Not_Found, Enumerable.Empty<BasicPAScanData>());
        }
    }
}

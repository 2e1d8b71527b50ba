/*
 * Saves and loads collections of BasicPAScanData as a zip archive. SaveASA writes a Version.txt
 * entry holding 4 and, for each provider, a numbered folder with the provider serialized as JSON
 * plus its A-scan text written by WriteAscans. LoadASAFile reads the version, groups entries by
 * folder, deserializes each JSON entry through DeserializeFromStream and then calls ReadAscans on
 * the matching text entry. Both directions use the same contract resolver and accept the same
 * optional JSON converters.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace AssistedAnalysis
{
    public class OpenLoadSave
    {
        /// <summary>
        /// Reads one JSON document from the stream into T with the given converters. The
        /// StreamReader takes ownership, so the stream is closed when the method returns.
        /// </summary>
        public static T DeserializeFromStream<T>(Stream stream, IEnumerable<JsonConverter> converters = null)
        {
            var serializer = new JsonSerializer();
            serializer.TypeNameHandling = TypeNameHandling.All;
            foreach (var conv in (converters ?? Enumerable.Empty<JsonConverter>()))
            {
                serializer.Converters.Add(conv);
            }
            serializer.ContractResolver = new JsonNet.PrivateSettersContractResolvers.PrivateGetterAndSetterContractResolver();
            serializer.TypeNameHandling = TypeNameHandling.None;
            using (StreamReader sr = new StreamReader(stream))
            using (JsonTextReader reader = new JsonTextReader(sr))
            {
                return serializer.Deserialize<T>(reader);
            }
        }

        public static void SaveASA(string filename, IEnumerable<BasicPAScanData> providers, IEnumerable<JsonConverter> converters = null)
        {
            var serializer = new JsonSerializer();
            serializer.ContractResolver = new JsonNet.PrivateSettersContractResolvers.PrivateGetterAndSetterContractResolver();
            foreach (var conv in (converters ?? Enumerable.Empty<JsonConverter>()))
            {
                serializer.Converters.Add(conv);
            }
            serializer.TypeNameHandling = TypeNameHandling.All;
            // Reference loops are written rather than rejected, and object ids are preserved so
            // that shared or cyclic objects are stored as references.
            serializer.ReferenceLoopHandling = ReferenceLoopHandling.Serialize;
            serializer.PreserveReferencesHandling = PreserveReferencesHandling.Objects;


            // ZipArchiveMode.Create needs a fresh file, so any existing archive at the path is
            // removed first.
            if (File.Exists(filename)) File.Delete(filename);

            using (var file = ZipFile.Open(filename, ZipArchiveMode.Create))
            {
                OpenLoadSave.WriteTextToZip(file, "Version.txt", "4");
                int i = 0;
                foreach (var apro in providers)
                {
                    i++;
                    // Folders are numbered from 1 in enumeration order. The backslash separator is
                    // what LoadASAFile splits on to regroup the entries.
                    string folderName = "AscanProvider" + i.ToString() + "\\";
                    OpenLoadSave.SerializeTextToZip(file, folderName + "AscanProvider.json", serializer, apro);
                    // The entry stream is disposed before the next CreateEntry, because a zip
                    // archive in create mode allows only one open entry at a time.
                    using (var entryStream = file.CreateEntry(folderName + "ascans.txt").Open())
                    {
                        apro.WriteAscans(entryStream);
                    }
                }
            }

            
        }

        /// <summary>
        /// Disposing the writer before the entry stream flushes the buffered text into the entry.
        /// </summary>
        static void WriteTextToZip(ZipArchive file, string entryName, string text)
        {
            using (var entryStream = file.CreateEntry(entryName).Open())
            {
                using (var sw = new StreamWriter(entryStream))
                {
                    sw.Write(text);
                }
            }
        }

        static void SerializeTextToZip(ZipArchive file, string entryName, JsonSerializer serializer, object o)
        {
            using (var entryStream = file.CreateEntry(entryName).Open())
            {
                using (var sw = new StreamWriter(entryStream))
                {
                    serializer.Serialize(sw, o);
                }
            }
        }

        /// <summary>
        /// Returns an empty list for any version other than 4. If Version.txt is missing, GetEntry
        /// returns null and the Open call throws.
        /// </summary>
        public static IEnumerable<BasicPAScanData> LoadASAFile(string filePath, IEnumerable<JsonConverter> converters = null)
        {
            List<BasicPAScanData> res = new List<BasicPAScanData>();
            using (var zip = ZipFile.OpenRead(filePath))
            {
            string version = "";
            using (var entryStream = zip.GetEntry("Version.txt").Open())
            {
                using (var sr = new StreamReader(entryStream))
                {
                    version = sr.ReadToEnd();
                }
            }

            if (version == "4")
            {
                // Entries without a backslash, such as Version.txt, are dropped. The rest are
                // grouped by folder name, in the order their first entries appear.
                var providers = zip.Entries
                    .Select(x => (x, x.FullName.Split('\\')))
                    .Where(x => x.Item2.Count() > 1)
                    .GroupBy(x => x.Item2[0]);
                
                foreach (var group in providers)
                {
                    // Single throws if a folder lacks exactly one JSON entry or exactly one A-scan
                    // entry.
                    var jsonFile = group.Single(x => x.Item2.Last() == "AscanProvider.json").Item1;
                    var ascanFile = group.Single(x => x.Item2.Last() == "ascans.txt").Item1;
                    BasicPAScanData pro;

                    using (var jsonStream = jsonFile.Open())
                    {
                        pro = OpenLoadSave.DeserializeFromStream<BasicPAScanData>(jsonStream, converters);
                    }
                    using (var ascanStream = ascanFile.Open())
                    {
                        // A-scan data is read after deserialization, so it fills the
                        // already-constructed provider.
                        pro.ReadAscans(ascanStream);
                    }
                    res.Add(pro);
                }
            }
            }
            // The list is fully built inside the using block, because entries can no longer be
            // opened once the archive is disposed.
            return res;
        }
    }
}

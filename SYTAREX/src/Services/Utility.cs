/*
 * Collects static helpers used across the application: building paths from the executable location
 * and shared data folders, starting a companion runner.exe and shell targets, and setting the
 * desktop wallpaper through the registry and user32. It also formats sizes, dates and version
 * numbers, applies password-based Rijndael encryption to strings, byte arrays and files, scans the
 * entry assembly's non-framework references by reflection, and runs a WinForms paint-only message
 * pump. The path helpers read sytarexRegistry values, so those must be set before they are called.
 * Every password overload derives the key first and then the IV from the same password and fixed
 * salt, which is what lets each Decrypt overload reverse its matching Encrypt.
 */
using SYTAREX.Services.Properties;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace SYTAREX.Services
{
    public static class Utility
    {
        /// <summary>
        /// Win32 call that applies system settings; here it is used only to change the desktop
        /// wallpaper and broadcast that change.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern int SystemParametersInfo(int uAction, int uParam, string lpvParam, int fuWinIni);
        /// <summary>
        /// Action code for setting the desktop wallpaper. The two flags below persist the setting
        /// to the user profile and notify running windows, and they are combined with a bitwise OR.
        /// </summary>
        const int SPI_SETDESKWALLPAPER = 20;
        const int SPIF_UPDATEINIFILE = 0x01;
        const int SPIF_SENDWININICHANGE = 0x02;
        #region FilesystemUtilityFunctions

        public static void ExportResoruceBinary(object Resoruce, string FileName)
        {
            // The cast runs outside the try, so a resource that is not a byte array throws to the
            // caller. Only write failures are absorbed by the empty catch.
            byte[] exBytes = (byte[])Resoruce;
            try
            {
                File.WriteAllBytes(FileName, exBytes);
            }
            catch { }
        }

        public static bool IsRunnerAvailable()
        {
            // Looks only next to the executable, the same location ExecuteRunner starts from, so a
            // true result means ExecuteRunner can find the file.
            return (File.Exists(Utility.ApplicationPathFileSpec("runner.exe")));
        }

        public static void ExecuteRunner(string args)
        {
            ExecuteRunner(new List<string> { args });
        }

        public static void ExecuteRunner(IEnumerable<string> args)
        {
            // Each argument is wrapped in double quotes and followed by a space, and the trailing
            // space is trimmed below. For example, a and b c become "a" "b c".
            string argsString = "";
            foreach (string arg in args)
            {
                argsString += '"' + arg + "\" ";
            }
            var startInfo = new ProcessStartInfo(Utility.ApplicationPathFileSpec("runner.exe"), argsString.Trim());
            // The runner is started hidden and is not waited on. A failed start is only written to
            // the console, so callers get no error signal.
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            var process = new Process();
            process.StartInfo = startInfo;

            try
            {
                process.Start();
            }
            catch (Exception ex)
            {
                Console.WriteLine("ERROR: {0}", ex.Message);
            }
        }

        public static string FormatTempFileName(string fileName = "", string fileExtn = "", string filePath = "")
        {
            if (String.IsNullOrEmpty(fileName))
            {
                // A generated id keeps repeated calls from colliding when no name is given.
                fileName = NewUUID();
            }
            if (String.IsNullOrEmpty(filePath))
            {
                // GetTempPath ends with a separator, but a caller-supplied filePath is joined
                // directly to the name. It must therefore already end with a backslash.
                filePath = System.IO.Path.GetTempPath();
            }
            if (fileExtn.Length == 0)
            {
                return String.Format("{0}{1}", filePath, fileName);
            }
            // Accepts an extension with or without its dot. For example, "txt" and ".txt" both
            // produce name.txt.
            if (!fileExtn.StartsWith("."))
            {
                fileExtn = "." + fileExtn;
            }
            return String.Format("{0}{1}{2}", filePath, fileName, fileExtn);
        }  // FormatTempFileName

        public static string DesktopFilePath(string FileName)
        {
            return String.Format("{0}\\{1}", System.Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), FileName);
        }

        public static string GetProgramDataFolder(bool VerifyPath = false)
        {
            // Builds CommonApplicationData\CompanyName\ProductName. The folder is created only
            // when VerifyPath is true, and otherwise the path may not exist yet.
            string APPDATA_PATH = String.Format("{0}\\{1}\\{2}", System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), sytarexRegistry.CompanyName, sytarexRegistry.ProductName);
            if (VerifyPath)
            {
                if (!Directory.Exists(APPDATA_PATH))
                {
                    Directory.CreateDirectory(APPDATA_PATH);
                }
            }
            return APPDATA_PATH;
        }

        public static string NewUUID()
        {
            // Produces "U", then a 17-digit local timestamp down to milliseconds, then 32
            // uppercase hex digits of a GUID with its dashes removed, giving 50 characters. The
            // timestamp prefix makes ids sort roughly by creation time.
            return String.Format("U{0}{1}", DateTime.Now.ToString("yyyyMMddHHmmssfff"), Guid.NewGuid().ToString().ToUpper().Replace("-", ""));
        }

        public static string ApplicationPath
        {
            // Keeps everything up to and including the last backslash. For example, C:\App\x.exe
            // becomes C:\App\, so file names can be appended directly.
            get { return sytarexRegistry.ExecutablePath.Substring(0, sytarexRegistry.ExecutablePath.LastIndexOf(@"\") + 1); }
        }

        public static string ApplicationPathFileSpec(string FileName)
        {
            // Applies the same trimming as ApplicationPath and then appends FileName.
            return sytarexRegistry.ExecutablePath.Substring(0, sytarexRegistry.ExecutablePath.LastIndexOf(@"\") + 1) + FileName;
        }

        public static string AppDataFolder
        {
            get
            {
                // Removing the product version from the common app-data path gives a folder that
                // does not change between versions. The lines below add a trailing backslash and
                // create the folder on each access if it is missing.
                string _AppDataFolder = sytarexRegistry.CommonAppDataPath.Replace(sytarexRegistry.ProductVersion, "");

                if (!_AppDataFolder.EndsWith(@"\")) _AppDataFolder += @"\";
                if (!Directory.Exists(_AppDataFolder)) Directory.CreateDirectory(_AppDataFolder);

                return _AppDataFolder;
            }
        }

        public static void MailTo(string emailAddress)
        {
            Process emailProcess = new Process();
            // Prefixing mailto: and using shell execute hands the address to whatever mail handler
            // is registered.
            emailProcess.StartInfo.FileName = "mailto:" + emailAddress;
            emailProcess.StartInfo.UseShellExecute = true;
            emailProcess.StartInfo.RedirectStandardOutput = false;
            emailProcess.Start();
        }

        public enum WallpaperDisplayStyles
        {
            Tiled,
            Centered,
            Stretched
        }

        /// <summary>
        /// The registry values are written before the SystemParametersInfo call so the refresh it
        /// triggers reads the new style. Stretched stores WallpaperStyle 2 with TileWallpaper 0,
        /// Centered stores 1 with 0, and Tiled stores 1 with 1.
        /// </summary>
        public static void SetWallpaper(string FileSpec, WallpaperDisplayStyles style = WallpaperDisplayStyles.Stretched)//Path to your wallpaper
        {
            Microsoft.Win32.RegistryKey key;
            key = Registry.CurrentUser.OpenSubKey(@"Control Panel\Desktop", true);

            if (style == WallpaperDisplayStyles.Stretched)
            {
                key.SetValue(@"WallpaperStyle", 2.ToString());
                key.SetValue(@"TileWallpaper", 0.ToString());
            }
            if (style == WallpaperDisplayStyles.Centered)
            {
                key.SetValue(@"WallpaperStyle", 1.ToString());
                key.SetValue(@"TileWallpaper", 0.ToString());
            }
            if (style == WallpaperDisplayStyles.Tiled)
            {
                key.SetValue(@"WallpaperStyle", 1.ToString());
                key.SetValue(@"TileWallpaper", 1.ToString());
            }

            SystemParametersInfo(SPI_SETDESKWALLPAPER, 0, FileSpec,
                SPIF_UPDATEINIFILE | SPIF_SENDWININICHANGE);
        }

        #endregion  // FilesystemUtilityFunctions

        #region  UtilityFunctions

        public static string FormatFileSize(long FileSize)
        {
            // 1099511627776 is 1024 to the fourth power. Every threshold uses a strict
            // greater-than, so exactly 1024 prints as "1024 Bytes" while 1536 prints as "1.50 KB".
            if (FileSize > (long)1099511627776)
                return (FileSize / 1099511627776d).ToString("0.00 TB");
            if (FileSize > 1024 * 1024 * 1024)
                return (FileSize / (1024d * 1024 * 1024)).ToString("0.00 GB");
            if (FileSize > 1024 * 1024)
                return (FileSize / (1024d * 1024)).ToString("0.00 MB");
            if (FileSize > 1024)
                return (FileSize / 1024d).ToString("0.00 KB");
            return FileSize.ToString() + " Bytes";
        }

        public static void CenterFormOnForm(System.Windows.Forms.Form Child, System.Windows.Forms.Form CenterOn)
        {
            if (Child == null || CenterOn == null) return;
            // Aligns the child's centre with the parent's centre. For example, a parent with Left
            // 100 and Width 800 and a child with Width 200 gives 100 + 400 - 100 = 400. The child
            // is then made fully opaque.
            Child.Location = new System.Drawing.Point(CenterOn.Left + (CenterOn.Width / 2) - (Child.Width / 2), CenterOn.Top + (CenterOn.Height / 2) - (Child.Height / 2));
            Child.Opacity = 1;
        }

        public static void CascadeFormFromForm(System.Windows.Forms.Form Child, System.Windows.Forms.Form CenterOn)
        {
            if (Child == null || CenterOn == null) return;
            // Offsets the child 20 pixels right and down from the parent's top-left corner, then
            // makes it fully opaque.
            Child.Location = new System.Drawing.Point(CenterOn.Left + 20, CenterOn.Top + 20);
            Child.Opacity = 1;
        }

        public static string FormatLongDateTime(DateTime date)
        {
            return string.Format("{0} @ {1}", date.ToLongDateString(), date.ToLongTimeString());
        }

        /// <summary>
        /// Splits at the first occurrence of the delimiter, so "a=b=c" with "=" gives "a" and
        /// "b=c". Without the delimiter, the whole source becomes KeyWord, KeyValue is empty, and
        /// the result is false.
        /// </summary>
        public static bool ParseKey(string Source, string Delimeter, out string KeyWord, out string KeyValue)
        {
            if (Source.Contains(Delimeter))
            {
                int Dlim = Source.IndexOf(Delimeter);

                KeyWord = Source.Substring(0, Dlim);
                KeyValue = Source.Substring(Dlim + Delimeter.Length);
                return true;
            }
            else
            {
                KeyWord = Source;
                KeyValue = "";
                return false;
            }
        }

        /// <summary>
        /// Shell execute opens the target with its registered handler, such as the default browser
        /// for an http address.
        /// </summary>
        public static void OpenURL(string URL)
        {
            Process emailProcess = new Process();
            emailProcess.StartInfo.FileName = URL;
            emailProcess.StartInfo.UseShellExecute = true;
            emailProcess.StartInfo.RedirectStandardOutput = false;
            emailProcess.Start();
        }

        public enum UpdateCompareLevel
        {
            Major,
            Minor,
            Patch,
            Build
        }

        public static long VersionNumber(string ProductVersion, UpdateCompareLevel VersionCompare = UpdateCompareLevel.Build)
        {
            string[] Versions = ProductVersion.Split('.');
            string FormatN;
            if (VersionCompare == UpdateCompareLevel.Build)
            {
                FormatN = long.Parse(Versions[0]).ToString("000") +
                          long.Parse(Versions[1]).ToString("000") +
                          long.Parse(Versions[2]).ToString("000") +
                          long.Parse(Versions[3]).ToString("0000");
            }
            else if (VersionCompare == UpdateCompareLevel.Patch)
            {
                FormatN = long.Parse(Versions[0]).ToString("000") +
                          long.Parse(Versions[1]).ToString("000") +
                          long.Parse(Versions[2]).ToString("000");
            }
            else if (VersionCompare == UpdateCompareLevel.Minor)
            {
                FormatN = long.Parse(Versions[0]).ToString("000") +
                          long.Parse(Versions[1]).ToString("000");
            }
            else
            {
                FormatN = long.Parse(Versions[0]).ToString("000");
            }
            return long.Parse(FormatN);
        }

        public static int CountWords(string Text, bool StripTags = true)
        {
            int bWordCount = 0;
            if (!StripTags)
            {
                bWordCount = Text.Split(' ').Length;
            }
            else
            {
                // Strips anything that looks like a markup tag before splitting on single spaces,
                // so tag names and attributes are not counted as words.
                Regex regex = new Regex(@"<[^>]+>");
                Text = regex.Replace(Text, "");
                bWordCount = Text.Split(' ').Length;
            }
            return bWordCount;
        }

        public static Form GetOpenFormOfType(Type type)
        {
            foreach (Form f in Application.OpenForms)
            {
                // Requires an exact type match, so a form of a subclass is not returned. The first
                // match is returned, and null means none is open.
                if (f.GetType() == type) return f;
            }
            return null;
        }

        public static bool IsValidEmail(string email)
        {
            if (string.IsNullOrWhiteSpace(email)) return false;

            email = email.Trim();

            // Return true if email is in valid e-mail format.
            return (Regex.IsMatch(email, @"\A[a-z0-9]+([-._][a-z0-9]+)*@([a-z0-9]+(-[a-z0-9]+)*\.)+[a-z]{2,4}\z", RegexOptions.IgnoreCase) &&
                    Regex.IsMatch(email, @"^(?=.{1,64}@.{4,64}$)(?=.{6,100}$).*", RegexOptions.IgnoreCase));
        }

        #endregion  // UtilityFunctions

        #region  CryptoServices

        public static byte[] Encrypt(byte[] clearData, byte[] Key, byte[] IV)
        {
            MemoryStream ms = new MemoryStream();   // We use a memorystream to hold our data temporarily
            Rijndael alg = Rijndael.Create();       // We'll use the Rijndael algorithm

            // Now set the key and the IV of our crypto class
            alg.Key = Key;
            alg.IV = IV;

            // then we create our cryptostream, that will encrypt our data as written to it... into our MemoryStream
            CryptoStream cs = new CryptoStream(ms, alg.CreateEncryptor(), CryptoStreamMode.Write);

            // now we write that data into the crypto stream (which in turn is written to the MemoryStream).. thereby encrypting it
            cs.Write(clearData, 0, clearData.Length);
            // Closing the CryptoStream flushes the final padded block into the MemoryStream.
            // ToArray must therefore come after Close, or the output would be short.
            cs.Close();

            // Finally, we return the encrypted data.
            return ms.ToArray();
        }

        public static string Encrypt(string clearText, string Password)
        {
            // Text is encoded as UTF-16, and the string Decrypt decodes with the same encoding.
            // The result is Base64 so it can be stored as text.
            byte[] clearBytes = System.Text.Encoding.Unicode.GetBytes(clearText);                   // convert un-encrypted string to byte[]
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, System.Text.Encoding.Unicode.GetBytes("SALT_PLACEHOLDER"));        // convert the password and salt to a byte[]
            // The key is requested before the IV from the same generator. Both Decrypt overloads
            // repeat this order, and swapping it would produce different bytes.
            return Convert.ToBase64String(Utility.Encrypt(clearBytes, pdb.GetBytes(32), pdb.GetBytes(16)));         // generate 32 bytes and 16 bytes out of the password/salt byte[] for key and IV, respectively
        }

        public static byte[] Encrypt(byte[] clearData, string Password)
        {
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, System.Text.Encoding.Unicode.GetBytes("SALT_PLACEHOLDER"));        // convert the password and salt to a byte[]
            return Utility.Encrypt(clearData, pdb.GetBytes(32), pdb.GetBytes(16));         // generate 32 bytes and 16 bytes out of the password/salt byte[] for key and IV, respectively
        }

        /// <summary>
        /// Streams the file in 4096-byte chunks instead of loading it whole. Closing the
        /// CryptoStream also closes fsOut, which flushes the last padded block to disk.
        /// </summary>
        public static void Encrypt(string fileIn, string fileOut, string Password)
        {
            FileStream fsIn = new FileStream(fileIn, FileMode.Open, FileAccess.Read);       // open the unencrypted input file
            FileStream fsOut = new FileStream(fileOut, FileMode.Create, FileAccess.Write);    // open the encrypted output file

            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, System.Text.Encoding.Unicode.GetBytes("SALT_PLACEHOLDER"));        // convert the password and salt to a byte[]

            Rijndael alg = Rijndael.Create();

            alg.Key = pdb.GetBytes(32);     // 32 bytes of generated key (will pack into 256 bit)
            alg.IV = pdb.GetBytes(16);      // IV generated as 16 bytes

            CryptoStream cs = new CryptoStream(fsOut, alg.CreateEncryptor(), CryptoStreamMode.Write);   // Create our CryptoStream with the Rijndael alg, using the key & IV generated

            int bufferLen = 4096;
            byte[] buffer = new byte[bufferLen];    // just a temp byte[] that we load data into from filestream (fsIn) >> CryptoStream (cs) >> fsOut
            int bytesRead;

            do
            {
                // When Read returns 0 at end of file, the zero-length write that follows adds
                // nothing and the loop ends.
                bytesRead = fsIn.Read(buffer, 0, bufferLen);
                cs.Write(buffer, 0, bytesRead);
            } while (bytesRead != 0);

            cs.Close();
            fsIn.Close();
        }


        public static byte[] Decrypt(byte[] cipherData, byte[] Key, byte[] IV)
        {
            MemoryStream ms = new MemoryStream();    // create another Rijndael encryption/decryption class, set up as similar as above...
            Rijndael alg = Rijndael.Create();
            alg.Key = Key;
            alg.IV = IV;
            CryptoStream cs = new CryptoStream(ms, alg.CreateDecryptor(), CryptoStreamMode.Write);    // this time, our CryptoStream simply decrypts any data written to it >> MemoryStream

            cs.Write(cipherData, 0, cipherData.Length);
            // Close processes the final block and removes its padding. With a wrong key or IV,
            // this is where a CryptographicException normally appears.
            cs.Close();

            return ms.ToArray();      // return the decrypted data
        }

        public static string Decrypt(string cipherText, string Password)
        {
            byte[] cipherData = Convert.FromBase64String(cipherText);                 // convert string to cipherdata byte[]
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, System.Text.Encoding.Unicode.GetBytes("SALT_PLACEHOLDER"));        // our password/salt convert to byte[]
            // Rebuilding the generator from the same password and salt, and asking for 32 bytes
            // and then 16, reproduces the key and IV used by the string Encrypt.
            byte[] decryptedData = Utility.Decrypt(cipherData, pdb.GetBytes(32), pdb.GetBytes(16));    // request bytes for key/iv, which will come out the same as previously.. thanks to using the same password/salt
            return System.Text.Encoding.Unicode.GetString(decryptedData);                    // return the decrypted data as a string
        }

        public static byte[] Decrypt(byte[] cipherData, string Password)
        {
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, System.Text.Encoding.Unicode.GetBytes("SALT_PLACEHOLDER"));        // our password/salt convert to byte[]
            return Utility.Decrypt(cipherData, pdb.GetBytes(32), pdb.GetBytes(16));    // request bytes for key/iv, which will come out the same as previously.. thanks to using the same password/salt
        }

        public static void Decrypt(string fileIn, string fileOut, string Password)
        {
            FileStream fsIn = new FileStream(fileIn, FileMode.Open, FileAccess.Read);       // Standard file reading/writeing, except we're using two of them, in tandem...
            FileStream fsOut = new FileStream(fileOut, FileMode.Create, FileAccess.Write);    

            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, System.Text.Encoding.Unicode.GetBytes("SALT_PLACEHOLDER"));        // our password/salt convert to byte[]

            Rijndael alg = Rijndael.Create();  // Create the Rijndael Decryptor (virtually the same as the Encryptor previously) and reload the key/iv with the same imformation (assuming the password is the same)

            // Key and IV are drawn in the same order as in the file Encrypt, so the same password
            // yields the same pair.
            alg.Key = pdb.GetBytes(32); alg.IV = pdb.GetBytes(16);

            CryptoStream cs = new CryptoStream(fsOut, alg.CreateDecryptor(), CryptoStreamMode.Write);   // Create the CryptoStream, which will decrypt any data written to it >> FileStream

            int bufferLen = 4096;
            byte[] buffer = new byte[bufferLen];    // temp variable as before...
            int bytesRead;

            do
            {
                bytesRead = fsIn.Read(buffer, 0, bufferLen);        // get a chunk of the file from fsIn..
                cs.Write(buffer, 0, bytesRead);  // pass it through the stream (where its decrypted) and written to fsOut

            } while (bytesRead != 0);       // until we reach EOF on fsIn

            cs.Close();
            fsIn.Close();
        }
        #endregion  // CryptoServices

        #region ReflectionServices

        public static List<string> ReferencedAssemblies()
        {
            List<string> _loadedAssem = new List<string>();
            // The entry assembly is listed first. Its references follow, except those whose names
            // start with mscorlib, System or Microsoft, which leaves the application's own
            // assemblies.
            _loadedAssem.AddUnique(Assembly.GetEntryAssembly().FullName);
            foreach (AssemblyName _assem in Assembly.GetEntryAssembly().GetReferencedAssemblies())
            {
                if (!_assem.FullName.StartsWith("mscorlib") && !_assem.FullName.StartsWith("System") && !_assem.FullName.StartsWith("Microsoft"))
                {
                    _loadedAssem.AddUnique(_assem.FullName);
                }
            }
            return _loadedAssem;
        }

        public static List<string> ReflectionGetLoadedDerivedTypes(Type baseType)
        {
            List<string> definedTypes = new List<string>();
            foreach (string _assem in ReferencedAssemblies())
            {
                Assembly assembly = null;
                try
                {
                    // An assembly that cannot be loaded is skipped silently and simply adds
                    // nothing to the result.
                    assembly = Assembly.Load(_assem);
                }
                catch
                {
                }
                if (assembly != null)
                {
                    try
                    {
                        foreach (Type type in assembly.GetTypes())
                        {
                            // IsAssignableFrom also accepts baseType itself and any abstract or
                            // interface types derived from it, and each one found is added by its
                            // GetProgID value.
                            if (baseType.IsAssignableFrom(type))
                            {
                                definedTypes.AddUnique(type.GetProgID());
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // When some types fail to load, the loader messages are shown in one
                        // message box. Types already added from that assembly stay in the result,
                        // and other exceptions are ignored.
                        if (ex is ReflectionTypeLoadException)
                        {
                            string s = "";
                            foreach (Exception e in (ex as ReflectionTypeLoadException).LoaderExceptions)
                            {
                                s += e.Message + "\r\n";
                            }
                            MessageBox.Show(s, "ReflectionGetLoadedDerivedTypes", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
            return definedTypes;
        }
        #endregion  // ReflectionServices 

        #region WindowsFormUtilities

        private class PaintMessageFilter : IMessageFilter
        {
            public bool PreFilterMessage(ref Message m)
            {
                // 0x000F is WM_PAINT. Returning true from PreFilterMessage drops a message, so
                // only paint messages reach their windows while this filter is installed.
                if (m.Msg == 0x000F) return false;
                else return true;
            }
            /// <summary>
            /// A single shared instance lets DoPaintEvents remove exactly the filter it added.
            /// </summary>
            public static IMessageFilter Instance = new PaintMessageFilter();
        }

        public static void DoPaintEvents()
        {
            // The filter is added, messages are pumped once, and then the filter is removed.
            // Removing it afterwards matters, because otherwise every non-paint message would keep
            // being dropped.
            Application.AddMessageFilter(PaintMessageFilter.Instance);
            Application.DoEvents();
            Application.RemoveMessageFilter(PaintMessageFilter.Instance);
        }
        #endregion  // WindowsFormUtilities

        #region Database/BLOB
        public static byte[] BLOBLoad(string fileName)
        {
            // Reads the whole file into memory in one call, and any I/O exception reaches the
            // caller.
            return File.ReadAllBytes(fileName);
        }
        #endregion  // Database/BLOB
    }
}

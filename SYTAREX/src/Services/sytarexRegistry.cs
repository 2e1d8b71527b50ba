using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace SYTAREX.Services
{
    /// <summary>
    /// Who the running product is (name, company, version, paths) and where its settings live:
    /// HKEY_CURRENT_USER\Software\CompanyName\ProductName, with an optional sub key below it.
    /// A host may set the names and paths before anything is read (BeamToolView.LoadAsControl);
    /// otherwise they are those of the running application.
    /// </summary>
    public static class sytarexRegistry
    {
        private static string _productName;
        private static string _companyName;
        private static string _productVersion;
        private static string _startupPath;
        private static string _executablePath;

        public static string ProductName
        {
            get { return _productName ?? Application.ProductName; }
            set { _productName = value; }
        }

        public static string CompanyName
        {
            get { return _companyName ?? Application.CompanyName; }
            set { _companyName = value; }
        }

        public static string ProductVersion
        {
            get { return _productVersion ?? Application.ProductVersion; }
            set { _productVersion = value; }
        }

        public static string StartupPath
        {
            get { return _startupPath ?? Application.StartupPath; }
            set { _startupPath = value; }
        }

        public static string ExecutablePath
        {
            get { return _executablePath ?? Application.ExecutablePath; }
            set { _executablePath = value; }
        }

        /// <summary>
        /// The shared data folder of this version: CommonApplicationData\CompanyName\ProductName\ProductVersion.
        /// </summary>
        public static string CommonAppDataPath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), CompanyName, ProductName, ProductVersion); }
        }

        private static string KeyPath(string subKey)
        {
            string path = @"Software\" + CompanyName + @"\" + ProductName;
            if (!string.IsNullOrEmpty(subKey)) path += @"\" + subKey;
            return path;
        }

        /// <summary>
        /// Returns the stored value as text (a stored number comes back as its digits), or
        /// defaultValue when the key or value does not exist.
        /// </summary>
        public static string LoadSetting(string key, string defaultValue, string subKey = "")
        {
            using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey(KeyPath(subKey)))
            {
                object value = regKey?.GetValue(key);
                return value == null ? defaultValue : value.ToString();
            }
        }

        public static void SaveSetting(string key, string value, string subKey = "")
        {
            using (RegistryKey regKey = Registry.CurrentUser.CreateSubKey(KeyPath(subKey)))
            {
                regKey.SetValue(key, value, RegistryValueKind.String);
            }
        }

        public static void SaveSettingInt(string key, int value, string subKey = "")
        {
            using (RegistryKey regKey = Registry.CurrentUser.CreateSubKey(KeyPath(subKey)))
            {
                regKey.SetValue(key, value, RegistryValueKind.DWord);
            }
        }

        /// <summary>
        /// Stored as a DWORD, 1 or 0.
        /// </summary>
        public static void SaveSettingBool(string key, bool value, string subKey = "")
        {
            SaveSettingInt(key, value ? 1 : 0, subKey);
        }

        /// <summary>
        /// The application's settings, in the same store as LoadSetting/SaveSetting. A value that
        /// is missing or does not convert gives the default.
        /// </summary>
        public static class AppSetting
        {
            public static string Load(string key, string defaultValue, string subKey = "")
            {
                return LoadSetting(key, defaultValue, subKey);
            }

            public static void Save(string key, string value, string subKey = "")
            {
                SaveSetting(key, value, subKey);
            }

            public static int LoadInt(string key, int defaultValue, string subKey = "")
            {
                return SafeDataCaster.ToInt(LoadSetting(key, "", subKey), defaultValue);
            }

            public static void SaveInt(string key, int value, string subKey = "")
            {
                SaveSettingInt(key, value, subKey);
            }

            public static bool LoadBool(string key, bool defaultValue, string subKey = "")
            {
                return SafeDataCaster.ToBool(LoadSetting(key, "", subKey), defaultValue);
            }

            public static void SaveBool(string key, bool value, string subKey = "")
            {
                SaveSettingBool(key, value, subKey);
            }
        }

        /// <summary>
        /// Keeps a form's place, size and window state between runs, under the sub key
        /// Forms\&lt;form class name&gt;. A form with nothing saved keeps its designed bounds.
        /// </summary>
        public static class FormSetting
        {
            private static string SubKey(Form form)
            {
                return @"Forms\" + form.GetType().Name;
            }

            /// <summary>
            /// Saves the normal (restored) bounds, so a maximized form reopens maximized and
            /// restores to its last normal size.
            /// </summary>
            public static void Save(Form form)
            {
                string subKey = SubKey(form);
                Rectangle bounds = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
                SaveSettingInt("Left", bounds.Left, subKey);
                SaveSettingInt("Top", bounds.Top, subKey);
                SaveSettingInt("Width", bounds.Width, subKey);
                SaveSettingInt("Height", bounds.Height, subKey);
                SaveSettingInt("WindowState", (int)form.WindowState, subKey);
            }

            /// <summary>
            /// Restores place, size and window state; a form saved minimized opens normal.
            /// </summary>
            public static void Load(Form form)
            {
                string subKey = SubKey(form);
                int width = AppSetting.LoadInt("Width", 0, subKey);
                int height = AppSetting.LoadInt("Height", 0, subKey);
                if (width <= 0 || height <= 0) return;
                form.StartPosition = FormStartPosition.Manual;
                form.Bounds = new Rectangle(AppSetting.LoadInt("Left", form.Left, subKey), AppSetting.LoadInt("Top", form.Top, subKey), width, height);
                if ((FormWindowState)AppSetting.LoadInt("WindowState", 0, subKey) == FormWindowState.Maximized)
                    form.WindowState = FormWindowState.Maximized;
            }

            /// <summary>
            /// Restores only the size; the form keeps its own start position.
            /// </summary>
            public static void LoadSize(Form form)
            {
                string subKey = SubKey(form);
                int width = AppSetting.LoadInt("Width", 0, subKey);
                int height = AppSetting.LoadInt("Height", 0, subKey);
                if (width <= 0 || height <= 0) return;
                form.Size = new Size(width, height);
            }
        }
    }
}

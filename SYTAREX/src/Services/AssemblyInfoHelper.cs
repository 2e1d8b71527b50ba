/*
 * Reads version and attribute metadata from one assembly held in a shared static field. The field
 * starts as the entry assembly, and Configure replaces it for every later call. Each property
 * looks its attribute up again through the generic GetCustomAttribute on every read. The string
 * and int overloads turn a missing attribute into null or 0.
 */
using System;
using System.Reflection;

namespace SYTAREX.Services
{
    /// <summary>
    /// Helper class to retrieve assembly version and other information.
    /// <para>
    /// Defaults to EntryAssembly.
    /// </para>
    /// </summary>
    public static class AssemblyInfoHelper
    {
        /// <summary>
        /// Shared by every member, so whatever Configure last stored is what all later reads see,
        /// on any thread.
        /// </summary>
        private static Assembly m_assembly;

        static AssemblyInfoHelper()
        {
            m_assembly = Assembly.GetEntryAssembly();
        }

        /// <summary>
        /// Set the assembly to use. If this isn't called, we default to the EntryAssembly.
        /// </summary>
        public static void Configure(Assembly ass)
        {
            m_assembly = ass;
        }

        public static T GetCustomAttribute<T>() where T : Attribute
        {
            // Inherited attributes are not searched (false), and only the first match is returned;
            // an assembly without T yields null.
            var attributes = m_assembly.GetCustomAttributes(typeof(T), false);
            return attributes.Length == 0 ? null : (T)attributes[0];
        }

        public static string GetCustomAttribute<T>(Func<T, string> getProperty) where T : Attribute
        {
            T attribute = GetCustomAttribute<T>();
            // The selector runs only when the attribute exists, so it never receives null.
            if (attribute != null) return getProperty(attribute);
            return null;
        }

        public static int GetCustomAttribute<T>(Func<T, int> getProperty) where T : Attribute
        {
            T attribute = GetCustomAttribute<T>();
            if (attribute != null) return getProperty(attribute);
            // An absent attribute maps to 0 rather than null, since int cannot be null.
            return 0;
        }

        public static Version Version => 
            m_assembly.GetName().Version;

        public static string Title
        {
            get { return GetCustomAttribute<AssemblyTitleAttribute>(a => a.Title); }
        }

        public static string Description
        {
            get { return GetCustomAttribute<AssemblyDescriptionAttribute>(a => a.Description); }
        }

        public static string Product
        {
            get { return GetCustomAttribute<AssemblyProductAttribute>(a => a.Product); }
        }

        public static string Copyright
        {
            get { return GetCustomAttribute<AssemblyCopyrightAttribute>(a => a.Copyright); }
        }

        public static string Company
        {
            get { return GetCustomAttribute<AssemblyCompanyAttribute>(a => a.Company); }
        }

        public static string InformationalVersion
        {
            get { return GetCustomAttribute<AssemblyInformationalVersionAttribute>(a => a.InformationalVersion); }
        }

        public static string Location => m_assembly.Location;
    }
}

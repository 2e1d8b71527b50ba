using System.Reflection;

namespace ZennoRia
{
	/// <summary>
	/// Product name, company and version from an assembly's attributes, as the registry facade
	/// wants them; an attribute that is missing falls back to the assembly's name or version.
	/// </summary>
	public static class AssemblyExtensions
	{
		public static string GetProductName(this Assembly a)
		{
			var attr = a.GetCustomAttribute<AssemblyProductAttribute>();
			return attr?.Product ?? a.GetName().Name;
		}

		public static string GetCompanyName(this Assembly a)
		{
			var attr = a.GetCustomAttribute<AssemblyCompanyAttribute>();
			return attr?.Company ?? a.GetName().Name;
		}

		public static string GetProductVersion(this Assembly a)
		{
			var attr = a.GetCustomAttribute<AssemblyInformationalVersionAttribute>();
			return attr?.InformationalVersion ?? a.GetName().Version.ToString();
		}
	}
}

using System;
using System.Linq;
using System.Reflection;

namespace SYTAREX.UI.Misc
{
    /// <summary>
    /// C#-style texts of members for the assembly browser.
    /// </summary>
    public static class ReflectionExtenders
    {
        public static bool IsString(this Type type)
        {
            return type == typeof(string);
        }

        /// <summary>
        /// "Name(Type a, Type b) : Return", or "Return Name(Type a, Type b)" with returnFirst.
        /// </summary>
        public static string GetSignature(this MethodInfo method, bool returnFirst)
        {
            string parameters = string.Join(", ", method.GetParameters().Select(p => p.ParameterType.Name + " " + p.Name));
            string name = method.Name + "(" + parameters + ")";
            return returnFirst ? method.ReturnType.Name + " " + name : name + " : " + method.ReturnType.Name;
        }

        /// <summary>
        /// "Name : Type", or "Type Name" with typeFirst.
        /// </summary>
        public static string GetSignature(this PropertyInfo property, bool typeFirst)
        {
            return typeFirst ? property.PropertyType.Name + " " + property.Name : property.Name + " : " + property.PropertyType.Name;
        }

        /// <summary>
        /// The method as it is called: "Name(a, b)".
        /// </summary>
        public static string GetCallSignature(this MethodInfo method)
        {
            return method.Name + "(" + string.Join(", ", method.GetParameters().Select(p => p.Name)) + ")";
        }
    }
}

/*
 * Reads and writes object members by dotted path through reflection, and flattens an object's
 * public properties and fields into name-to-text pairs. GetValue and SetValue split the path on
 * dots and step through it one segment at a time. When no parameterless member of a segment's name
 * exists, they fall back to a string-keyed "Item" indexer. SetValue stops one segment early and
 * assigns the last one. SetPropertySafe sets a single named member, converting the value through
 * SafeDataCaster when the types differ. GetObjectData turns every value into text with
 * FormatValue.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Collections;
using System.Drawing;

namespace SYTAREX.Services
{
    /// <summary>
    /// Just a couple of reflection helpers that deal with pathnames for getting at 
    /// child values and deal with IList indexes.
    /// </summary>
    public static class Munger
    {
        /// <summary>
        /// A null argument array makes InvokeMember call members that take no parameters, so each
        /// step can match only a field, a property or a parameterless method.
        /// </summary>
        private static readonly object[] NoArguments = (object[])null;

        /// <summary>
        /// Return the value of the aspect of the given target that is named by the given aspect name.
        /// </summary>
        /// <param name="target">The object whose aspect is to be tested</param>
        /// <param name="aspectName">The name of the aspect to be tested.</param>
        /// <returns>The value of the given aspect on the given target</returns>
        public static Object GetValue(Object target, String aspectName)
        {
            // A null or empty path yields null, not the target itself.
            if (String.IsNullOrEmpty(aspectName)) return null;

            // Example: "Customer.Address" reads target.Customer, then reads Address on that
            // result; each step's result becomes the next target.
            String[] bits = aspectName.Split(new char[] { '.' });
            List<String> names = new List<String>(bits);

            foreach (String name in names)
            {
                // A null midway ends the walk, so a path like "A.B" returns null instead of
                // throwing when A is null.
                if (target == null)
                    break;

                try
                {
                    // Public and non-public instance members are searched, and a method segment is
                    // invoked. Exceptions other than MissingMethodException, such as one thrown
                    // inside a getter, reach the caller.
                    target = target.GetType().InvokeMember(name, BindingFlags.GetField | BindingFlags.GetProperty | BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, target, NoArguments);
                }
                catch (MissingMethodException)
                {
                    // The fallback passes the segment text as the only indexer argument, so
                    // "Items.Name" on a string-keyed collection reads collection["Name"].
                    try
                    {
                        // it's possible that the target is an IList, so see if the name is referring to an indexer on the target
                        target = target.GetType().InvokeMember("Item", BindingFlags.GetProperty | BindingFlags.Instance | BindingFlags.Public, null, target, new object[] { name });
                    }
                    catch (Exception)
                    {
                        // On failure the result is this descriptive string rather than an
                        // exception, so the caller receives text where a member value was
                        // expected.
                        return String.Format("'{0}' is not a parameter-less method, property or field of type '{1}'", name, target.GetType());
                    }
                }
            }

            return target;
        }

        /// <summary>
        /// Sets the value of the given aspect on the given target to the given value
        /// </summary>
        /// <param name="target">Cannot be null</param>
        /// <param name="aspectName">Cannot be null or empty. Cannot be an indexed property.</param>
        /// <param name="value"></param>
        public static void SetValue(Object target, String aspectName, Object value)
        {
            // With a single segment the loop below is skipped, and the value is assigned directly
            // on target.
            if (String.IsNullOrEmpty(aspectName)) return;

            List<String> names = new List<string>();
            names = new List<String>(aspectName.Split(new char[] { '.' }));

            // Every segment except the last is read to reach the object that owns the member being
            // set. Example: "Owner.Name" reads Owner, then sets Name on it.
            for (int i = 0; i < names.Count - 1; i++)
            {
                if (target == null)
                    break;

                try
                {
                    target = target.GetType().InvokeMember(names[i], BindingFlags.GetField | BindingFlags.GetProperty | BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, target, NoArguments);
                }
                catch (MissingMethodException)
                {
                    // This is the same string-keyed indexer fallback as in GetValue; if it also
                    // fails, the whole assignment is dropped without an error.
                    try
                    {
                        // it's possible that the target is an IList, so see if the name is referring to an indexer on the target
                        target = target.GetType().InvokeMember("Item", BindingFlags.GetProperty | BindingFlags.Instance | BindingFlags.Public, null, target, new object[] { names[i] });
                    }
                    catch (Exception)
                    {
                        return;
                    }
                }
            }

            // A null anywhere along the path leaves everything unchanged.
            if (target == null)
                return;

            String attributeName = names[names.Count - 1];
            try
            {
                // Only fields and properties are tried here, so a final segment that names an
                // indexer or a method cannot be set.
                target.GetType().InvokeMember(attributeName, BindingFlags.SetField | BindingFlags.SetProperty | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, target, new object[] { value });
            }
            catch (MissingMethodException)
            {
                // The message is rethrown with the full path so it shows which assignment failed;
                // other exceptions pass through unchanged.
                throw new MissingMethodException("Setting " + aspectName + " failed");
            }
        }

        /// <summary>
        /// Assigns value to a property, and then to a field, named aspectName on target itself;
        /// dotted paths are not followed. If no type test matches the member's type, the member
        /// keeps its old value. Example: a string "42" for an int property goes through ToInt with
        /// fallback 0.
        /// </summary>
        public static void SetPropertySafe(Object target, String aspectName, Object value)
        {
            // Throws when target is null; a null value gets the fallback default.
            Type targetType = target.GetType();

            PropertyInfo prop = targetType.GetProperty(aspectName, BindingFlags.SetField |
                    BindingFlags.SetProperty | BindingFlags.Instance | BindingFlags.Public |
                    BindingFlags.NonPublic);
            if (prop != null)
            {
                // Only exact type equality takes the direct path. An int value for a long
                // property, for example, falls through to the conversions below.
                if (value != null && prop.PropertyType == value.GetType())
                    prop.SetValue(target, value);
                else if (prop.PropertyType.IsFloat())
                    prop.SetValue(target, SafeDataCaster.ToFloat(value, 0));
                else if (prop.PropertyType.IsSingle())
                    prop.SetValue(target, SafeDataCaster.ToSingle(value, 0));
                else if (prop.PropertyType.IsDouble())
                    prop.SetValue(target, SafeDataCaster.ToDouble(value, 0));
                else if (prop.PropertyType.IsDecimal())
                    prop.SetValue(target, SafeDataCaster.ToDecimal(value, 0));
                else if (prop.PropertyType.IsInt())
                    prop.SetValue(target, SafeDataCaster.ToInt(value, 0));
                else if (prop.PropertyType.IsShort())
                    prop.SetValue(target, SafeDataCaster.ToShort(value, 0));
                else if (prop.PropertyType.IsLong())
                    prop.SetValue(target, SafeDataCaster.ToLong(value, 0));
                else if (prop.PropertyType.IsBool())
                    prop.SetValue(target, SafeDataCaster.ToBool(value, false));
                else if (prop.PropertyType.IsString())
                    prop.SetValue(target, SafeDataCaster.ToString(value, ""));
            }

            // The field lookup runs even after a property was set. Unlike the property branch, it
            // also handles enum fields, which are given the result of ToInt.
            FieldInfo fld = targetType.GetField(aspectName, BindingFlags.SetField |
                    BindingFlags.SetProperty | BindingFlags.Instance | BindingFlags.Public |
                    BindingFlags.NonPublic);
            if (fld != null)
            {
                if (value != null && fld.FieldType == value.GetType())
                    fld.SetValue(target, value);
                else if (fld.FieldType.IsFloat())
                    fld.SetValue(target, SafeDataCaster.ToFloat(value, 0));
                else if (fld.FieldType.IsDouble())
                    fld.SetValue(target, SafeDataCaster.ToDouble(value, 0));
                else if (fld.FieldType.IsSingle())
                    fld.SetValue(target, SafeDataCaster.ToSingle(value, 0));
                else if (fld.FieldType.IsDecimal())
                    fld.SetValue(target, SafeDataCaster.ToDecimal(value, 0));
                else if (fld.FieldType.IsInt())
                    fld.SetValue(target, SafeDataCaster.ToInt(value, 0));
                else if (fld.FieldType.IsShort())
                    fld.SetValue(target, SafeDataCaster.ToShort(value, 0));
                else if (fld.FieldType.IsLong())
                    fld.SetValue(target, SafeDataCaster.ToLong(value, 0));
                else if (fld.FieldType.IsBool())
                    fld.SetValue(target, SafeDataCaster.ToBool(value, false));
                else if (fld.FieldType.IsEnum)
                    fld.SetValue(target, SafeDataCaster.ToInt(value, 0));
                else if (fld.FieldType.IsString())
                    fld.SetValue(target, SafeDataCaster.ToString(value, ""));
            }
        }

        /// <summary>
        /// Collects public properties first and public fields second; when two members share a
        /// name, the first entry is kept. Indexed properties are read with all-null index
        /// arguments. A property read that throws writes the member's name to the console and
        /// leaves that name out.
        /// </summary>
        public static Dictionary<string,string> GetObjectData(object sourceObject, bool includeProperties = true, bool includeFields = true)
        {
            // This is a Reflection example using Late Binding to
            // iterate an object's properties and fields
            Dictionary<string, string> data = new Dictionary<string, string>();

            Type targetType = sourceObject.GetType();

            // Set-up our structure to PreProcess the calls
            PropertyInfo[] myProperties = targetType.GetProperties();

            foreach (PropertyInfo itemPropInfo in myProperties)
            {
                object[] args = null;

                int tmpArgCount = itemPropInfo.GetIndexParameters().Length;
                if (tmpArgCount > 0)
                {
                    args = new object[tmpArgCount];
                }

                try
                {
                    object itemValue = itemPropInfo.GetValue(sourceObject, args);
                    if (!data.ContainsKey(itemPropInfo.Name))
                    {
                        data.Add(itemPropInfo.Name, FormatValue(itemValue));
                    }
                }
                catch (Exception)
                {
                    Console.WriteLine("Unable to get property value: " + itemPropInfo.Name);
                }
            }

            FieldInfo[] myFields = targetType.GetFields();
            foreach (FieldInfo fieldPropInfo in myFields)
            {
                object itemValue = fieldPropInfo.GetValue(sourceObject);
                if (!data.ContainsKey(fieldPropInfo.Name))
                {
                    data.Add(fieldPropInfo.Name, FormatValue(itemValue));
                }
            }

            return data;
        }

        /// <summary>
        /// Turns a member value into display text. Null becomes "", and a Color becomes its HTML
        /// form via ColorTranslator. Text that parses as a double is rewritten with at most two
        /// decimals, e.g. "3.14159" to "3.14", "2.50" to "2.5", "007" to "7". Parsing and
        /// formatting use the current culture.
        /// </summary>
        private static string FormatValue(object value)
        {
            if (value == null)
                return "";
            if (value is Color)
            {
                string colorName = ColorTranslator.ToHtml((Color)value);
                return colorName;
            }

            string result = value.ToString();
            double num;
            if (double.TryParse(result, out num))
                result = num.ToString("0.##");

            return result;
        }
    }
}

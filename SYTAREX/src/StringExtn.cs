/*
 * Extension helpers for strings, string arrays, lists and StringBuilder: splitting, trimming,
 * key/value parsing, character filtering, case-insensitive search and replace, and building quoted
 * SQL IN lists. The numeric and date conversions hand straight to Services.SafeDataCaster, so bad
 * input is handled however that class does it. SplitLines and ParseKey also back
 * Dictionary.LoadFromCSVString, which splits text into lines and parses each on a comma.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace SYTAREX
{

    public static class StringExtn
    {

        public static bool IsNumeric(this string val)
        {
            double result;
            // NumberStyles.Any accepts currency symbols, thousands separators, exponents and
            // parentheses in the current culture, so "$1,200" is numeric under a US culture; null
            // gives false.
            return double.TryParse(val, NumberStyles.Any, CultureInfo.CurrentCulture, out result);
        }

        public static void WriteToFile(this string s, string fileName)
        {
            File.WriteAllText(fileName, s);
        }

        public static string ToTitleCase(this string s)
        {
            // A fixed en-US culture (false ignores user overrides) keeps casing the same on every
            // machine; all-uppercase words are left as they are, so "NASA rocket" becomes "NASA
            // Rocket".
            var ci = new CultureInfo("en-US", false);
            return ci.TextInfo.ToTitleCase(s);
        }

        /// <summary>
        /// Unlike string.Split, pieces are trimmed and blank ones dropped whatever options says,
        /// and null or empty input gives an empty list: " a, ,b" gives ["a","b"].
        /// </summary>
        public static List<string> Split(this string source, string seperator = ",", StringSplitOptions options = StringSplitOptions.None)
        {
            var result = new List<string>();
            if (!string.IsNullOrEmpty(source))
            {
                var pieces = source.Split(new string[] { seperator }, options);
                foreach (string item in pieces)
                {
                    if (!string.IsNullOrEmpty(item.Trim()))
                    {
                        result.Add(item.Trim());
                    }
                }
            }
            return result;
        }

        public static string[] SplitLines(this string soruce)
        {
            // Every line-break style counts and empty lines are removed, so "a\r\n\r\nb" gives two
            // entries.
            return soruce.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);
        }

        public static string JoinStrings(string delimeter, params string[] strings)
        {
            // first stays true until something is appended, so the delimiter goes only between
            // kept items; null and whitespace-only arguments are skipped: (", ", "a", " ", "b")
            // gives "a, b".
            bool first = true;
            StringBuilder SB = new StringBuilder();
            foreach (string arg in strings)
            {
                if (!arg.IsNullOrWhiteSpace())
                {
                    if (!first)
                    {
                        SB.Append(delimeter);
                    }
                    else
                    {
                        first = false;
                    }
                    SB.Append(arg);
                }
            }
            return SB.ToString();
        }

        public static string RemoveBlankLines(this string source)
        {
            using (StringReader reader = new StringReader(source))
            {
                using (StringWriter writer = new StringWriter())
                {
                    string tmpString;
                    while ((tmpString = reader.ReadLine()) != null)
                    {
                        if (tmpString.Trim().Length > 0)
                        {
                            // WriteLine uses Environment.NewLine, so line endings are normalized
                            // and the result ends with a newline whenever any line is kept.
                            writer.WriteLine(tmpString);
                        }
                    }
                    return writer.ToString();
                }
            }
        }

        public static string RemoveFromStart(this string source, string searchString)
        {
            // The match is culture-aware and ignores case, so "Hello World".RemoveFromStart("HELLO
            // ") gives "World"; only the one leading occurrence is removed.
            if (source.StartsWith(searchString, StringComparison.CurrentCultureIgnoreCase))
            {
                return source.Substring(searchString.Length);
            }
            return source;
        }

        public static string TrimCRLF(this string source)
        {
            if (source.Length == 0)
            {
                return "";
            }
            int offset = 0;
            // Only CR, LF and space are trimmed, not tabs; "\r\n ab \n" gives "ab".
            while (offset < source.Length && (source[offset] == '\r' || source[offset] == '\n' || source[offset] == ' '))
            {
                offset += 1;
            }
            if (offset > 0)
            {
                source = source.Substring(offset);
            }
            offset = source.Length - 1;
            while (offset >= 0 && (source[offset] == '\r' || source[offset] == '\n' || source[offset] == ' '))
            {
                offset -= 1;
            }
            // This turns the last kept index into the kept length; for "ab \r" the loop stops at
            // index 1, giving length 2 and "ab".
            offset += 1;
            if (offset < source.Length)
            {
                source = source.Substring(0, offset);
            }
            return source;
        }

        public static bool IsNullOrEmpty(this string source)
        {
            return string.IsNullOrEmpty(source);
        }

        public static bool IsNullOrWhiteSpace(this string source)
        {
            return string.IsNullOrWhiteSpace(source);
        }

        public static string StringBefore(this string source, string delimeter)
        {
            // When delimeter is absent IndexOf returns -1 and Substring throws
            // ArgumentOutOfRangeException, so callers must be sure it is present.
            return source.Substring(0, source.IndexOf(delimeter)).Trim();
        }

        public static bool ParseKey(this string source, out string keyWord, out string keyValue, string delimeter = "=", bool trim = true)
        {
            bool result = false;
            if (source.Contains(delimeter))
            {
                // Only the first occurrence splits, so "a=b=c" gives keyWord "a" and keyValue
                // "b=c".
                int y = source.IndexOf(delimeter);
                if (trim)
                {
                    keyWord = source.Substring(0, y).Trim();
                    keyValue = source.Substring(y + delimeter.Length).Trim();

                }
                else
                {
                    keyWord = source.Substring(0, y);
                    keyValue = source.Substring(y + delimeter.Length);
                }
                result = true;
            }
            else
            {
                // Without the delimiter the whole source becomes keyWord, keyValue is empty and
                // false is returned, so a line with no delimiter still yields a key.
                if (trim)
                {
                    keyWord = source.Trim();
                }
                else
                {
                    keyWord = source;
                }
                keyValue = "";
                result = false;
            }

            return result;
        }

        public static string ToDigitsOnly(this string input)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < input.Length; i++)
            {
                // Digits, minus and dot are kept wherever they appear, so "-1.2.3x" gives
                // "-1.2.3", which need not parse as a number.
                if ("1234567890-.".Contains(input[i]))
                {
                    sb.Append(input[i]);
                }
            }
            return sb.ToString();
        }

        public static string SplitCamelCase(this string text)
        {
            // The first pass splits an uppercase run from a following capitalized word ("XMLFile"
            // gives "XML File"); the second splits a lowercase letter from any non-lowercase
            // character ("myValue2" gives "my Value 2").
            return Regex.Replace(Regex.Replace(text, @"(\P{Ll})(\P{Ll}\p{Ll})", "$1 $2"), @"(\p{Ll})(\P{Ll})", "$1 $2");
        }

        /// <summary>
        /// Inserts spaces before all uppercase letters in the input string and returns the result as a new string.
        /// </summary>
        public static string AddSpacesToSentence(this string text, bool preserveAcronyms = true)
        {
            if (string.IsNullOrWhiteSpace(text))
                return string.Empty;
            StringBuilder newText = new StringBuilder(text.Length * 2);
            newText.Append(text[0]);
            for (int i = 1; i < text.Length; i++)
            {
                // A space goes in when the previous character is neither a space nor uppercase,
                // or, with preserveAcronyms, when an uppercase run ends before a lowercase letter:
                // "MyPDFFile" gives "My PDF File", or "My PDFFile" without it.
                if (char.IsUpper(text[i]))
                    if ((text[i - 1] != ' ' && !char.IsUpper(text[i - 1])) ||
                        (preserveAcronyms && char.IsUpper(text[i - 1]) &&
                         i < text.Length - 1 && !char.IsUpper(text[i + 1])))
                        newText.Append(' ');
                newText.Append(text[i]);
            }
            return newText.ToString();
        }

        /// <summary>
        /// Appends a new line to the string builder, but only if the value is not empty.
        /// </summary>
        public static void AppendNotEmptyLine(this StringBuilder stringBuilder, string value)
        {
            // Trim is called on value, so value must not be null; whitespace-only values are
            // skipped, and kept values are appended untrimmed.
            if (!(string.IsNullOrEmpty(value.Trim())))
            {
                stringBuilder.AppendLine(value);
            }
        }

        public static float ToFloat(this string Source)
        {
            return Services.SafeDataCaster.ToFloat(Source);
        }

        public static decimal ToDecimal(this string Source)
        {
            return Services.SafeDataCaster.ToDecimal(Source);
        }

        public static long ToLong(this string Source)
        {
            return Services.SafeDataCaster.ToLong(Source);
        }

        public static int ToInt(this string Source)
        {
            return Services.SafeDataCaster.ToInt(Source);
        }

        public static double ToDouble(this string Source)
        {
            return Services.SafeDataCaster.ToDouble(Source);
        }

        [Obsolete("Use Services.SafeDataCaster.ToBool instead.")]
        public static bool ToBool(this string Source)
        {
            return Services.SafeDataCaster.ToBool(Source);
        }

        [Obsolete("Use Services.SafeDataCaster.ToNullableBool instead.")]
        public static bool? ToNullableBool(this string Source)
        {
            return Services.SafeDataCaster.ToNullableBool(Source);
        }

        /// <summary>
        /// Converts a string to a date.
        /// </summary>
        public static Services.Date ToDate(this string Source)
        {
            return Services.SafeDataCaster.ToDate(Source);
        }

        public static DateTime ToDateTime(this string Source)
        {
            return Services.SafeDataCaster.ToDateTime(Source);
        }

        public static string[] ParseOnSpace(this string source)
        {
            // A token is a run with no whitespace or quotes, or a whole quoted span; quotes are
            // then stripped, so copy "my file" x gives copy, my file and x.
            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex("(?<match>[^\\s\"]+)|(?<match>\"[^\"]*\")");
            var matches = new List<string>();
            foreach (System.Text.RegularExpressions.Match m in r.Matches(source))
            {
                matches.Add(m.Value.Replace("\"", ""));
            }
            return matches.ToArray();
        }

        public static int IndexOfString(this string[] Strings, string Value)
        {
            int result = -1;
            for (int index = 0; index < Strings.Length; index++)
            {
                // Compare with ignoreCase true uses the current culture; the first match wins and
                // -1 means not found.
                if (string.Compare(Value, Strings[index], true) == 0)
                {
                    result = index;
                    break;
                }
            }
            return result;
        }

        public static bool Contains(this string source, string Value, bool IgnoreCase)
        {
            if (IgnoreCase)
            {
                // Both branches are ordinal; only this one ignores case.
                return source.IndexOf(Value, StringComparison.OrdinalIgnoreCase) > -1;
            }
            else
            {
                return source.Contains(Value);
            }
        }

        public static Int32 CountWords(this string Text, bool StripTags = true)
        {
            if (Text.Length == 0)
                return 0;
            int result;

            if (!StripTags)
            {
                // The count is the number of space-separated pieces, so empty pieces from repeated
                // spaces count ("a  b" gives 3), and tabs or newlines do not separate words.
                result = Text.Split(' ').Length;
            }
            else
            {
                // Tags are removed, not replaced by a space, so "a<br>b" counts as one word.
                var striptagsregex = new Regex("<[^>]+>");
                Text = striptagsregex.Replace(Text, "");
                result = Text.Split(' ').Length;
            }
            return result;
        }

        public static byte[] ToByteArray(this string src)
        {
            return new UTF8Encoding().GetBytes(src);
        }

        public static string ToString(this byte[] bytes)
        {
            return new UTF8Encoding().GetString(bytes);
        }

        public static string Replace(this string originalString, string oldValue, string newValue, StringComparison comparisonType)
        {
            int startIndex = 0;
            while (true)
            {
                // The search resumes after the inserted text, so text inside newValue is never
                // replaced again: replacing "a" with "aa" in "ab" gives "aab".
                startIndex = originalString.IndexOf(oldValue, startIndex, comparisonType);
                if (startIndex == -1)
                {
                    break;
                }
                originalString = originalString.Substring(0, startIndex) + newValue + originalString.Substring(startIndex + oldValue.Length);
                startIndex += newValue.Length;
            }
            return originalString;
        }

        public static string JustNumbers(this string theString)
        {
            // Like ToDigitsOnly, but char.IsDigit also accepts decimal digits from other Unicode
            // scripts.
            return new string(theString.Where((char c, int index) => char.IsDigit(c) || c == '.' || c == '-').ToArray());
        }

        public static string NoNumbers(this string theString)
        {
            // Drops digits, '.', '-', ',' and spaces, so "Suite 12-B, Floor 3" gives
            // "SuiteBFloor".
            return new string(theString.Where((char c, int index) => !char.IsDigit(c) && c != '.' && c != '-' && c != ',' && c != ' ').ToArray());
        }

        public static void AppendWithSeperator(this StringBuilder s, string append, string seperator = ",")
        {
            // The separator is added whenever the builder already holds text, including text
            // appended by other means.
            if (s.Length > 0) s.Append(seperator);
            s.Append(append);
        }

        public static void AppendLineFormat(this StringBuilder s, string format, params object[] args)
        {
            s.AppendLine(string.Format(format, args));
        }

        public static bool IsEmpty(this StringBuilder s)
        {
            // Whitespace-only content counts as empty; each call builds a new string from the
            // whole builder.
            return string.IsNullOrWhiteSpace(s.ToString());
        }

        public static bool IsEmpty(this List<string> list)
        {
            return list.Count == 0;
        }

        /// <summary>
        /// Adds the value only when the list does not hold it yet (ordinal comparison).
        /// </summary>
        public static void AddUnique(this List<string> list, string value)
        {
            if (!list.Contains(value)) list.Add(value);
        }

        public static string Join(this List<string> list, string seperator = ",")
        {
            return string.Join(seperator, list);
        }

        public static void Split(this List<string> list, string source, string seperator = ",", StringSplitOptions options = StringSplitOptions.RemoveEmptyEntries)
        {
            // Unlike the string Split above, pieces are not trimmed, only filtered by options, and
            // they are added to what the list already holds.
            list.AddRange(source.Split(new string[] { seperator }, options));
        }

        /// <summary>
        /// Returns a comma delimited list of strings with each one surrounded by single quotes (a list suitable for a SQL IN statement)
        /// </summary>
        public static string InList(this string[] source)
        {
            if (source.Length == 0)
            {
                return "";
            }
            StringBuilder InList = new StringBuilder();

            foreach (string sp in source)
            {
                // Single quotes are doubled before wrapping, so it's becomes 'it''s', and a null
                // item becomes ''; Substring(1) removes the comma before the first item.
                InList.AppendFormat(",'{0}'", sp?.Replace("'", "''"));
            }

            return InList.ToString().Substring(1);
        }

        /// <summary>
        /// Returns a comma delimited list of strings with each one surrounded by single quotes (a list suitable for a SQL IN statement)
        /// </summary>
        public static string InList(this List<string> source)
        {
            if (source.Count == 0)
            {
                return "";
            }
            StringBuilder InList = new StringBuilder();

            foreach (string s in source)
            {
                // Same quoting and leading-comma removal as the array overload.
                InList.AppendFormat(",'{0}'", s?.Replace("'", "''"));
            }

            return InList.ToString().Substring(1);

        }

    }

}

using System;
using System.Collections.Generic;

namespace ZennoRia.CalBlock
{
    /// <summary>
    /// Orders names made of a text prefix and a trailing number ("Fill 2" before "Fill 10"):
    /// prefixes compare as text, then the trailing numbers by value; names without a trailing
    /// number compare as plain text.
    /// </summary>
    public class SortPrefixedInts : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            if (ReferenceEquals(x, y)) return 0;
            if (x == null) return -1;
            if (y == null) return 1;

            Split(x, out string prefixX, out long? numberX);
            Split(y, out string prefixY, out long? numberY);

            int result = string.Compare(prefixX, prefixY, StringComparison.Ordinal);
            if (result != 0) return result;
            if (numberX.HasValue && numberY.HasValue)
            {
                result = numberX.Value.CompareTo(numberY.Value);
                if (result != 0) return result;
            }
            else if (numberX.HasValue != numberY.HasValue)
            {
                return numberX.HasValue ? 1 : -1;
            }
            return string.Compare(x, y, StringComparison.Ordinal);
        }

        static void Split(string s, out string prefix, out long? number)
        {
            int i = s.Length;
            while (i > 0 && char.IsDigit(s[i - 1])) i--;
            prefix = s.Substring(0, i);
            number = null;
            if (i < s.Length && long.TryParse(s.Substring(i), out long n)) number = n;
        }
    }
}

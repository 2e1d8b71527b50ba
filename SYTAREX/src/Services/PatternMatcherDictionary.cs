/*
 * Fills a string dictionary by matching an input against a template whose {name} placeholders
 * become named regex groups. Setting Pattern or Input rebuilds the entries, and nothing is built
 * until both are non-empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace SYTAREX.Services
{
    public class PatternMatcherDictionary : Dictionary<string,string>
    {
        private string _pattern;
        private string _input;

        public PatternMatcherDictionary(string pattern)
        {
            _pattern = pattern;
        }

        public PatternMatcherDictionary(string pattern, string input)
        {
            _pattern = pattern;
            _input = input;
            BuildKeyValuePairs();
        }

        public string Pattern { get => _pattern; set
            {
                _pattern = value;
                BuildKeyValuePairs();
            }
        }
        public string Input { get => _input; set
            {
                _input = value;
                BuildKeyValuePairs();
            }
        }

        private void BuildKeyValuePairs()
        {
            if (string.IsNullOrEmpty(_pattern) == true || string.IsNullOrEmpty(_input) == true)
                return;

            List<string> setKeys = new List<string>();
            string nameMatch = @"(\{.+?})";
            Regex regexNames = new Regex(nameMatch);

            string patternify = "";

            // Splitting on a capturing group keeps the placeholders: "{first}_{rest}" gives "",
            // "{first}", "_", "{rest}", "", and the empty ends are then dropped.
            List<string> patterns = new List<string>(Regex.Split(_pattern, nameMatch));
            if (string.IsNullOrEmpty(patterns[0]))
                patterns.RemoveAt(0);
            int i = patterns.Count - 1;
            if (string.IsNullOrEmpty(patterns[i]))
                patterns.RemoveAt(i);

            foreach (string pattern in patterns)
            {
                if (regexNames.IsMatch(pattern))
                {
                    string name = pattern.Substring(1, pattern.Length - 2);
                    // Only the final placeholder is greedy, so it takes the rest of the input;
                    // "ab_cd_ef" then gives first "ab" and rest "cd_ef".
                    if (pattern == patterns.Last())
                        patternify += @"(?<" + name + @">.+)";
                    else
                        patternify += @"(?<" + name + @">.+?)";
                    setKeys.Add(name);
                }
                else
                {
                    // Literal text is added unescaped, so characters such as '.' act as regex
                    // syntax.
                    patternify += pattern;
                }
            }
            
            var matches = Regex.Match(_input, patternify);
            foreach (var key in setKeys)
            {
                // Keys from earlier builds are never removed, and a failed match sets each key to
                // an empty string.
                this[key] = matches.Groups[key].Value;
            }
        }
    }
}

using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace SYTAREX.Services
{
    /// <summary>
    /// Downloads pages off the web, extracts HTML tags and plain text from them
    /// and translates strings through an online translation page.
    /// </summary>
    public class sytarexWeb
    {
        public enum LangPair
        {
            EnglishToGerman,
            EnglishToSpanish,
            EnglishToFrench,
            EnglishToItalian,
            EnglishToPortuguese,
            EnglishToJapanese,
            EnglishToKorean,
            EnglishToRussian,
            EnglishToChineseSimplified,
            GermanToEnglish,
            GermanToFrench,
            SpanishToEnglish,
            FrenchToEnglish,
            FrenchToGerman,
            ItalianToEnglish,
            PortugueseToEnglish,
            JapaneseToEnglish,
            KoreanToEnglish,
            ChineseSimplifiedToEnglish,
            None
        }

        private static string LangPairConst(LangPair LangPair)
        {
            switch (LangPair)
            {
                case LangPair.ChineseSimplifiedToEnglish:
                    return "zh-CN%7Cen";
                case LangPair.EnglishToChineseSimplified:
                    return "en%7Czh-CN";
                case LangPair.EnglishToFrench:
                    return "en%7Cfr";
                case LangPair.EnglishToGerman:
                    return "en%7Cde";
                case LangPair.EnglishToItalian:
                    return "en%7Cit";
                case LangPair.EnglishToJapanese:
                    return "en%7Cja";
                case LangPair.EnglishToKorean:
                    return "en%7Cko";
                case LangPair.EnglishToRussian:
                    return "en%7Cru";
                case LangPair.EnglishToPortuguese:
                    return "en%7Cpt";
                case LangPair.EnglishToSpanish:
                    return "en%7Ces";
                case LangPair.FrenchToEnglish:
                    return "fr%7Cen";
                case LangPair.FrenchToGerman:
                    return "fr%7Cde";
                case LangPair.GermanToEnglish:
                    return "de%7Cen";
                case LangPair.GermanToFrench:
                    return "de%7Cfr";
                case LangPair.ItalianToEnglish:
                    return "it%7Cen";
                case LangPair.JapaneseToEnglish:
                    return "ja%7Cen";
                case LangPair.KoreanToEnglish:
                    return "ko%7Cen";
                case LangPair.PortugueseToEnglish:
                    return "pt%7Cen";
                case LangPair.SpanishToEnglish:
                    return "es%7Cen";
                default:
                    return "en%7Cde";
            }

        }

        public static string DownloadURL(string URL)
        {
            HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(URL);
            httpRequest.Method = "GET";
            httpRequest.ContentType = "application/x-www-form-urlencoded";
            httpRequest.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1)";
            httpRequest.Proxy = System.Net.WebRequest.DefaultWebProxy;
            httpRequest.Proxy.Credentials = System.Net.CredentialCache.DefaultCredentials;

            using (HttpWebResponse httpResponse = (HttpWebResponse)httpRequest.GetResponse())
            using (StreamReader readStream = new StreamReader(httpResponse.GetResponseStream(), Encoding.UTF8))
            {
                return readStream.ReadToEnd();
            }
        }

        public static string Translate(string SourceString, LangPair langPair)
        {
            if (SourceString.Contains("\r\n"))
            {
                string[] srcArray = SourceString.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                for (int x = 0; x < srcArray.Length; x++)
                {
                    srcArray[x] = Translate(srcArray[x], langPair);
                }
                return string.Join("\r\n", srcArray);
            }
            else
            {
                return TranslateString(SourceString, langPair);
            }
        }

        private static string TranslateString(string SourceString, LangPair langPair)
        {
            try
            {
                string SourceContent = DownloadURL("http://translate.google.com/translate_t?text=" + Uri.EscapeDataString(SourceString) + "&langpair=" + LangPairConst(langPair));
                string[] Tags = sytarexWeb.GetTagsByName("div", SourceContent);
                Regex re = new Regex(@"<(?<tag>.*).*>(?<text>.*)</\k<tag>>");
                return ISOtoASCII(re.Match(Tags[2]).Groups["text"].Value);
            }
            catch
            {
                return "";
            }
        }

        public static string[] GetTagsByName(string TagName, string Source)
        {
            var _opts = RegexOptions.IgnoreCase | RegexOptions.Singleline;
            string _exp;
            if (TagName != "!")
            {
                Source = StripComments(Source);
                _exp = @"<(?<TagName>" + TagName + @")(>|\s+[^>]*>)";
            }
            else
            {
                _exp = @"<(?<TagName>" + TagName + @")--";
            }

            var _nameMatches = Regex.Matches(Source, _exp, _opts);

            ArrayList _resultList = new ArrayList();
            foreach (Match _tagMatch in _nameMatches)
            {
                _resultList.Add(GetTagByName(TagName, Source.Substring(_tagMatch.Groups["TagName"].Index - 1)));
            }

            return (string[])_resultList.ToArray(typeof(string));
        }

        /// <summary>
        /// This method retrieves all HTML tags from source into
        /// a string array.
        /// </summary>
        public string[] GetAllTags(string Source)
        {
            string _exp = @"<(?<Comment>!?)(?<Tag>[^>/\s]+)(>|\s+[^>]*>)";

            MatchCollection _matches = Regex.Matches(Source, _exp, RegexOptions.IgnoreCase | RegexOptions.Singleline);

            int i;
            ArrayList _opts = new ArrayList();

            for (i = 0; i < _matches.Count; i++)
            {
                string tag;
                if (_matches[i].Groups["Comment"].Value == "")
                {
                    tag = _matches[i].Groups["Tag"].Value;
                }
                else
                {
                    tag = "!";
                }

                string LastMatch = GetTagByName(tag, Source.Substring(_matches[i].Index));
                _opts.Add(LastMatch);
            }

            return (string[])_opts.ToArray(typeof(string));
        }

        /// <summary>
        /// Returns the regular expression that matches a tag of the given name
        /// together with its contents and closing tag.
        /// </summary>
        private static string GetExpressionForTagContents(string strTagName)
        {
            string strExpression;
            if (strTagName == "!")
            {
                strExpression = @"<!.*?-->";
            }
            else
            {
                if (string.Compare(strTagName, "!doctype", true) == 0)
                {
                    strExpression = @"<!doctype.*?>";
                }
                else
                {
                    if (string.Compare(strTagName, "br", true) == 0)
                    {
                        strExpression = @"<br\s*/?\s*>";
                    }
                    else
                    {
                        strExpression = "<(" + strTagName + @")(>|\s+[^>]*>).*?</\1\s*>";
                    }
                }
            }

            return strExpression;
        }


        /// <summary>
        /// Returns an entire HTML tag of choice and all of its children.
        /// </summary>
        private static string GetTagByName(string strTagName, string strSource)
        {
            string strExpression = GetExpressionForTagContents(strTagName);
            string strOpeningTag = @"<" + strTagName + @"(>|\s+[^>]*>)[^<]";

            // *** Retrieve the block
            Match _match;

            RegexOptions _opts = RegexOptions.IgnoreCase | RegexOptions.Singleline;

            _match = Regex.Match(strSource, strExpression, _opts);


            // *** If no block is found see if this is a single tag
            string strResult;
            if (_match.Value == "")
            {
                _match = Regex.Match(strSource, strOpeningTag, _opts);

                // *** no tag at all found
                if (_match == null)
                {
                    strResult = strSource;
                }
                else
                {
                    // *** return just the tag
                    strResult = _match.Value;
                }
            }
            else
            {
                // *** return the entire expression
                strResult = _match.Value;
            }

            return strResult;
        }


        /// <summary>
        /// Removes all HTML comments from source.
        /// </summary>
        private static string StripComments(string strSource)
        {
            Regex re = new Regex(GetExpressionForTagContents("!"));
            return re.Replace(strSource, "");
        }

        /// <summary>
        /// Replaces special characters in the text using the table of
        /// special characters held in the resources.
        /// </summary>
        private static string ISOtoASCII(string strText)
        {
            string[] delimiters = { "\r\n" };

            string[] Specials = SYTAREX.Services.Properties.Resources.SpecialChars.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
            string Special;
            string Value;
            foreach (string _special in Specials)
            {
                Special = _special.Substring(0, _special.IndexOf(" ")).Trim();
                Value = _special.Substring(_special.IndexOf(" ")).Trim();
                strText = Regex.Replace(strText, Special, Value, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            }
            return strText;
        }

        /// <summary>
        /// Retrieves the HTML Head section.
        /// </summary>
        public static string Head(string Source)
        {
            return GetTagByName("Head", Source);
        }

        /// <summary>
        /// Returns the content of the HTML Title.
        /// </summary>
        public static string Title(string Source)
        {
            // *** Strip comments so commented out title tags get
            // *** skipped getting picked up.
            string _src = StripComments(Source);

            // *** Retrieve the Title block
            _src = GetTagByName("Title", _src);


            // *** Strip the HTML Tags out of the Title block
            string strExpression = @"<[^>]*>";
            _src = Regex.Replace(_src, strExpression, "");

            return _src.Trim();
        }

        /// <summary>
        /// Retrieves the Body section of the Html
        /// </summary>
        public static string Body(string Source)
        {
            string _src = GetTagByName("Body", Source);
            if (_src == "") _src = Source;

            return _src;
        }

        /// <summary>
        /// Returns an HTML formatted text block to a simple text block. 
        /// 
        /// Comments and script blocks are removed, all other tags are replaced
        /// by spaces and extra whitespace is removed as well.
        /// 
        /// We use C# Regular Expressions a lot here to convert the source html 
        /// to text.
        /// </summary>
        public static string Text(string Source)
        {
            Regex re = new Regex("");
            RegexOptions iOpt = RegexOptions.IgnoreCase | RegexOptions.Singleline;

            // *** Work on just the body of the page
            string strResult = Body(Source);

            // *** Remove the comments
            strResult = StripComments(strResult);

            // *** Strip out any script blocks
            string strExpression = GetExpressionForTagContents("SCRIPT");
            strResult = Regex.Replace(strResult, strExpression, "", iOpt);

            // *** Strip the HTML tags
            strExpression = @"<[^>]*>";
            strResult = Regex.Replace(strResult, strExpression, " ", iOpt);


            // *** Map characters
            strResult = ISOtoASCII(strResult);

            // *** Now certain ones that are only entered as escaped.
            strExpression = @"&amp;";
            strResult = Regex.Replace(strResult, strExpression, "&", iOpt);

            // *** replace all double spaces with single spaces.
            MatchCollection _matches;

            do
            {
                strResult = Regex.Replace(strResult, @"\s\s", " ");
                _matches = Regex.Matches(strResult, @"\s\s");
            } while (_matches.Count > 0);

            return strResult.Trim();
        }

    }
}

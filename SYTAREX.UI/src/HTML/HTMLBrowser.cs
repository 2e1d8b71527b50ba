using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Text;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using SYTAREX.Services;
using SYTAREX.UI.Plastic;

namespace SYTAREX.UI.HTML
{
    /// <summary>
    /// The HTMLBrowser class extends the standard UserControl and provides
    /// an easy to use UserControl with many methods to produce HTML text
    /// within a standard text format.
    /// </summary>
    [ToolboxBitmap(@"P:\SYTAREX\Library\UI\HTML\HTMLBrowser.toolbox.png")]
    public class HTMLBrowser : UserControl
    {
        /// <summary>
        /// Builds the child controls and wires the toolbar buttons; the HTML buffer starts empty
        /// until a writing method is called.
        /// </summary>
        public HTMLBrowser()
        {
            InitializeComponent();
        }

        /// <summary>
        ///  set/get the value if toolbar should be visible
        /// </summary>
        public bool ShowToolbar
        {
            get { return toolbar.Visible; }
            set { toolbar.Visible = value; }
        }
        /// <summary>
        /// Format string AddTable uses for DateTime columns and for integer columns whose name
        /// contains "date"; it defaults to year.month.day with dots.
        /// </summary>
        public string DateFormat
        {
            get { return _strDateFormat; }
            set { _strDateFormat = value; }
        }

        #region  Public and Private Variables
        /// <summary>
        /// Also the placeholder SafeToString returns for null, DBNull or a failing ToString.
        /// HtmlEncodeValue passes it through unencoded, so such cells still render as a blank.
        /// </summary>
        public const string NBSP = "&nbsp;";

        /// <summary>
        /// Path of the last file written by Render, and null until Render has run. DoPrint and
        /// SendMail act on this file, not on the current buffer.
        /// </summary>
        private string _strFileName;
        /// <summary>
        /// Current nesting depth in levels. WriteLine multiplies it by IndentSpaces to get the
        /// leading spaces of each line.
        /// </summary>
        private int mintIndent;
        /// <summary>
        /// Determines if the cells of every other table row get the AlternateRowColor as background.
        /// </summary>
        public bool DoAlternateRowColoring;
        /// <summary>
        /// Reset to false by each Table overload and flipped by each TableRow overload. The first
        /// row of every table is therefore marked alternate and is colored when
        /// DoAlternateRowColoring is on.
        /// </summary>
        private bool _blnAlternateRow;
        /// <summary>
        /// Static, so it is shared by every instance and keeps counting across Clear and HTMLStart;
        /// Image2 uses it to give each zoom image a distinct id.
        /// </summary>
        private static int _intImageCounter;

        private string _strDateFormat = "yyyy.MM.dd";
        /// <summary>
        /// The number of spaces a an indented tag will indent.
        /// </summary>
        public int IndentSpaces = 2;
        /// <summary>
        /// Holds the contents of the html written to this class. This string can be "rendered" as a page.
        /// </summary>
        private StringBuilder strHTML = new StringBuilder("");
        /// <summary>
        /// The field title determines the name of the file and the title displayed on a raiw HTML page.
        /// </summary>
        public string Title = "HTML";
        public string TABLE_BACKCOLOR = "#000080";
        public string TABLE_FORECOLOR = "#FFFFFF";
        public bool TABLE_NOWRAP = true;

        /// <summary>
        /// SendMail passes MailTo, MailToCc and MailBody to OutlookHelper.NewEMailWithAttachment,
        /// together with Title as the subject.
        /// </summary>
        private string _strMailTo = string.Empty;
        public string MailTo {
            get { return _strMailTo; }
            set { _strMailTo = value; }
        }

        private string _strMailToCc = string.Empty;
        public string MailToCc {
            get { return _strMailToCc; }
            set { _strMailToCc = value; }
        }

        private string _strMailBody = string.Empty;
        public string MailBody
        {
            get { return _strMailBody; }
            set { _strMailBody = value; }
        }

        /// <summary>
        /// Folder Render writes into; when empty, TempPath falls back to the system temp folder.
        /// Render joins it directly with Title, so the value should end with a directory separator,
        /// as GetTempPath's result does.
        /// </summary>
        private string _strHTMLPath = "";
        public string HTMLPath
        {
            get { return _strHTMLPath; }
            set { _strHTMLPath = value; }
        }

        /// <summary>
        /// The background color used for alternate rows when DoAlternateRowColoring is set.
        /// </summary>
        public Color AlternateRowColor = Color.FromArgb(247, 243, 247);
        #endregion
        #region HTML writing methods

        /// <summary>
        /// Replaces only the buffer. mintIndent and the alternate-row flag keep their values,
        /// unlike the first HTMLStart overload, which also resets the indent.
        /// </summary>
        public void Clear()
        {
            strHTML = new StringBuilder("");
        }

        public void HardSpace(int Qnty = 1)
        {
            // A Qnty of zero or less writes nothing. Output is appended inline, without a newline
            // or indentation.
            for (int i = 0; i < Qnty; i++)
            {
                strHTML.Append(NBSP);
            }
        }

        /// <summary>
        /// Discards earlier content, resets the indent and opens HTML, HEAD and BODY. Afterwards
        /// the indent level is 2: HTML +1, HEAD +1, HEAD closed -1, BODY +1. HTMLEnd writes
        /// nothing, so the caller closes the document with Body_ and HTML_.
        /// </summary>
        public void HTMLStart(string Title, bool IncludeDefaultStyleSheet = true, string HEAD = "")
        {
            mintIndent = 0;
            strHTML = new StringBuilder("");
            this.Title = Title;
            HTML();
            Head();
            // The title is written as given, without any encoding.
            WriteLine("<title>" + Title + "</title>");
            if (IncludeDefaultStyleSheet)
            {
                // The stylesheet text comes from the embedded resources and is placed inline, so
                // the page does not depend on a separate CSS file.
                WriteLine("<style type=\"text/css\">" + Properties.Resources.Stylesheet + "</style>");
            }
            if (!string.IsNullOrEmpty(HEAD))
            {
                WriteLine(HEAD);
            }
            Head_();
            Body();
        }

        /// <summary>
        /// Same sequence as the first overload, but the head comes from Head(Title, Styles), which
        /// adds the script tags. mintIndent is not reset here, so the depth continues from whatever
        /// the previous document left.
        /// </summary>
        public void HTMLStart(string Title, string Styles)
        {
            strHTML = new StringBuilder("");
            this.Title = Title;
            HTML();
            Head(Title, Styles);
            Body();
        }

        /// <summary>
        /// Only empties the buffer; nothing is written and the indent level is kept.
        /// </summary>
        public void HTMLStart()
        {
            strHTML = new StringBuilder("");
        }

        /// <summary>
        /// Produces no output; closing tags must be written with Body_ and HTML_.
        /// </summary>
        public void HTMLEnd()
        {
        }

        public void HTML()
        {
            WriteLine("<HTML>", 1);
        }

        public void HTML_()
        {
            WriteLine("</HTML>", -1);
        }

        public void Head(string Title)
        {
            Head();
            WriteLine("<title>" + Title + "</title>");
            Head_();
        }

        private string ExecutableFolder()
        {
            string strPath = sytarexRegistry.ExecutablePath;
            // Cuts the path at its last backslash, so C:\App\Tool.exe gives C:\App. A path without
            // a backslash makes LastIndexOf return -1, and Substring then throws.
            int intIndex = strPath.LastIndexOf('\\');
            return strPath.Substring(0, intIndex);
        }

        /// <summary>
        /// The two script src values are local file paths built from the js folder beside the
        /// executable, not URLs.
        /// </summary>
        public void Head(string Title, string Styles)
        {
            Head();
            WriteLine("<title>" + Title + "</title>");
            WriteLine("<style type=\"text/css\">" + Styles + "</style>");
            WriteLine("<script src=\"" + ExecutableFolder() + "\\js\\jquery-1.8.3.min.js\"></script>");
            WriteLine("<script src=\"" + ExecutableFolder() + "\\js\\jquery.elevatezoom.js\"></script>");
            Head_();
        }

        /// <summary>
        /// Writes the same style and script tags as Head(Title, Styles) but without HEAD tags, so
        /// it belongs inside a head that is already open.
        /// </summary>
        public void AddStyleSheet(string Styles)
        {
            WriteLine("<style type=\"text/css\">" + Styles + "</style>");
            WriteLine("<script src=\"" + ExecutableFolder() + "\\js\\jquery-1.8.3.min.js\"></script>");
            WriteLine("<script src=\"" + ExecutableFolder() + "\\js\\jquery.elevatezoom.js\"></script>");
        }

        /// <summary>
        /// Appended inline, without a newline or indentation, so the anchor stays on the same line
        /// as the text that follows; pair it with A_. The URL is inserted unencoded.
        /// </summary>
        public void A(string URL)
        {
            Append(string.Format("<a href=\"{0}\">", URL));
        }

        /// <summary>
        /// Writes a complete anchor in one call. The formatted link text is not passed through
        /// HTMLEncodeSpecialChars, unlike the text written by TextTag.
        /// </summary>
        public void A(string URL, string Format, params object[] args)
        {
            Append(string.Format("<a href=\"{0}\">{1}</a>", URL, string.Format(Format, args)));
        }

        public void A_()
        {
            Append("</a>");
        }

        public void Head()
        {
            WriteLine("<HEAD>", 1);
        }

        public void Head_()
        {
            WriteLine("</HEAD>", -1);
        }

        public void Body()
        {
            WriteLine("<BODY>", 1);
        }

        public void Body_()
        {
            WriteLine("</BODY>", -1);
        }

        /// <summary>
        /// Attributes may use backticks in place of double quotes, and CleanAttributes converts
        /// them, so id=`x` becomes id="x".
        /// </summary>
        public void Div(string Attributes)
        {
            WriteLine(string.Format("<DIV {0}>", CleanAttributes(Attributes)), 1);
        }

        public void Div_()
        {
            WriteLine("</DIV>", -1);
        }

        public void Span(string Attributes)
        {
            WriteLine(string.Format("<SPAN {0}>", CleanAttributes(Attributes)), 1);
        }

        public void Span_()
        {
            WriteLine("</SPAN>", -1);
        }

        /// <summary>
        /// TextTag encodes only characters above 127; markup characters such as &lt; pass through,
        /// so Text may carry inline HTML.
        /// </summary>
        public void P(string Text)
        {
            WriteLine(TextTag("P", Text));
        }

        /// <summary>
        /// The backtick conversion is applied to the format string before formatting. Backticks
        /// written in the pattern become quotes, while backticks inside args stay as they are.
        /// </summary>
        public void P(string Attributes, string Format, params object[] args)
        {
            WriteLine(TextTag("P", Attributes, HTMLEncodeSpecialChars(string.Format(CleanAttributes(Format), args))));
        }

        public void P(string Format, params object[] args)
        {
            WriteLine(TextTag("P", string.Format(Format, args)));
        }

        public void P()
        {
            WriteLine("<P>", 1);
        }

        public void P_()
        {
            WriteLine("</P>", -1);
        }

        public void H1(string Text)
        {
            WriteLine(TextTag("H1", Text));
        }

        public void H1(string Format, params object[] args)
        {
            WriteLine(TextTag("H1", string.Format(Format, args)));
        }

        public void H1()
        {
            WriteLine("<H1>", 1);
        }

        public void H1_()
        {
            WriteLine("</H1>", -1);
        }

        public void H2(string Text)
        {
            WriteLine(TextTag("H2", Text));
        }

        public void H2(string Format, params object[] args)
        {
            WriteLine(TextTag("H2", string.Format(Format, args)));
        }

        public void H2()
        {
            WriteLine("<H2>", 1);
        }

        public void H2_()
        {
            WriteLine("</H2>", -1);
        }

        public void H3(string Text)
        {
            WriteLine(TextTag("H3", Text));
        }

        public void H3WithAttributes(string Text, string attributes)
        {
            WriteLine(TextTag("H3 " + attributes, Text));
        }

        public void H3(string Format, params object[] args)
        {
            WriteLine(TextTag("H3", string.Format(Format, args)));
        }

        public void H3()
        {
            WriteLine("<H3>", 1);
        }

        public void H3_()
        {
            WriteLine("</H3>", -1);
        }

        public void HD1(string Text)
        {
            WriteLine(TextTag("span class='HD1'", Text));
        }

        public void HD1(string Format, params object[] args)
        {
            WriteLine(TextTag("span class='HD1'", string.Format(Format, args)));
        }

        public void HD1()
        {
            WriteLine("<span class='HD1'>", 1);
        }

        public void HD1_()
        {
            WriteLine("</span>", -1);
        }

        public void HD2(string Text)
        {
            WriteLine(TextTag("span class='HD2'", Text));
        }

        public void HD2(string Format, params object[] args)
        {
            WriteLine(TextTag("span class='HD2'", string.Format(Format, args)));
        }

        public void HD2()
        {
            WriteLine("<span class='HD2'>", 1);
        }

        public void HD2_()
        {
            WriteLine("</span>", -1);
        }

        public void HD3(string Text)
        {
            WriteLine(TextTag("span class='HD3'", Text));
        }

        public void HD3(string Format, params object[] args)
        {
            WriteLine(TextTag("span class='HD3'", string.Format(Format, args)));
        }

        public void HD3()
        {
            WriteLine("<span class='HD3'>", 1);
        }

        public void HD3_()
        {
            WriteLine("</span>", -1);
        }

        /// <summary>
        /// Written at the current indent without changing it, so the body of a
        /// ListItem()/ListItem_() pair is not indented further.
        /// </summary>
        public void ListItem(string Text)
        {
            WriteLine("<LI>" + HTMLEncodeSpecialChars(Text) + "</LI>");
        }

        public void ListItem(string Format, params object[] args)
        {
            WriteLine("<LI>" + HTMLEncodeSpecialChars(string.Format(Format, args)) + "</LI>");
        }

        public void ListItem()
        {
            WriteLine("<LI>");
        }

        public void ListItem_()
        {
            WriteLine("</LI>");
        }

        public void ListOrdered()
        {
            WriteLine("<OL>", 1);
        }

        public void ListOrdered_()
        {
            WriteLine("</OL>", -1);
        }

        public void ListUnOrdered()
        {
            WriteLine("<UL>", 1);
        }

        public void ListUnOrdered_()
        {
            WriteLine("</UL>", -1);
        }

        /// <summary>
        /// Adds raw text with no newline and no indentation, unlike WriteLine.
        /// </summary>
        private void Append(string HTML)
        {
            strHTML.Append(HTML);
        }

        public void WriteLine(string Line)
        {
            WriteLine(Line, 0);
        }

        /// <summary>
        /// A single string argument binds to WriteLine(string) instead of this overload, so it is
        /// not run through string.Format and braces in it are kept as written.
        /// </summary>
        public void WriteLine(string Format, params object[] args)
        {
            WriteLine(string.Format(Format, args), 0);
        }

        /// <summary>
        /// Every tag writer funnels through this method. Example with IndentSpaces 2: at level 1,
        /// Table writes two spaces plus &lt;TABLE&gt; and moves to level 2; Table_ drops back to 1
        /// and writes two spaces plus &lt;/TABLE&gt;.
        /// </summary>
        public void WriteLine(string Line, int Indent)
        {
            // A negative Indent is applied before writing, so a closing tag lines up with its
            // opener.
            if (Indent < 0)
            {
                mintIndent += Indent;
            }
            // Clamping at zero keeps an extra closing call from asking new string for a negative
            // length.
            if (mintIndent < 0)
            {
                mintIndent = 0;
            }
            strHTML.AppendLine(new string(' ', mintIndent * IndentSpaces) + Line);
            // A positive Indent is applied after writing, so only the lines that follow the
            // opening tag are indented.
            if (Indent > 0)
            {
                mintIndent += Indent;
            }
        }

        public void WriteLineBreak(string Line)
        {
            WriteLine(Line + " <br>", 0);
        }

        /// <summary>
        /// Writes at the current level without clamping and then applies Indent whatever its sign,
        /// so even a negative value affects only the lines that follow.
        /// </summary>
        public void WriteLineBreak(string Line, int Indent)
        {
            strHTML.AppendLine(new string(' ', mintIndent * IndentSpaces) + Line + " <br>");
            mintIndent += Indent;
        }

        /// <summary>
        /// Escapes only spaces, so "My Pic.png" becomes "My%20Pic.png".
        /// </summary>
        private string FixFileName(string FileName)
        {
            return FileName.Replace(" ", "%20");
        }

        /// <summary>
        /// Tag is used as both the opening and the closing name; Text is encoded only for
        /// characters above 127.
        /// </summary>
        private string TextTag(string Tag, string Text)
        {
            return string.Format("<{0}>{1}</{0}>", Tag, HTMLEncodeSpecialChars(Text));
        }

        /// <summary>
        /// Attributes go through the backtick conversion; Text does not.
        /// </summary>
        private string TextTag(string Tag, string Attributes, string Text)
        {
            return string.Format("<{0} {1}>{2}</{0}>", Tag, CleanAttributes(Attributes), HTMLEncodeSpecialChars(Text));
        }

        /// <summary>
        /// Lets callers write attribute values in backticks inside C# strings without escaping
        /// quotes, so class=`x` becomes class="x". A null Attributes throws.
        /// </summary>
        private string CleanAttributes(string Attributes)
        {
            return Attributes.Replace('`', '"');
        }

        /// <summary>
        /// Resetting the flag makes every table start the same way; the first TableRow then flips
        /// it to true.
        /// </summary>
        public void Table()
        {
            WriteLine("<TABLE>", 1);
            _blnAlternateRow = false;
        }

        public void TableClass(string Class)
        {
            // Class is wrapped as class='...' and then passed through CleanAttributes, so a
            // backtick inside Class becomes a double quote.
            WriteLine(string.Format("<TABLE {0}>", CleanAttributes(string.Format("class='{0}'", Class))), 1);
            _blnAlternateRow = false;
        }

        public void Table(string Attributes)
        {
            WriteLine(string.Format("<TABLE {0}>", CleanAttributes(Attributes)), 1);
            _blnAlternateRow = false;
        }

        public void Table_()
        {
            WriteLine("</TABLE>", -1);
        }

        /// <summary>
        /// The flag is flipped before the row is written, so rows 1, 3, 5 and so on of a table are
        /// the alternate rows that TableCell colors.
        /// </summary>
        public void TableRow()
        {
            _blnAlternateRow = !_blnAlternateRow;
            WriteLine("<TR>", 1);
        }

        public void TableRow(string Attributes)
        {
            _blnAlternateRow = !_blnAlternateRow;
            WriteLine(string.Format("<TR {0}>", CleanAttributes(Attributes)), 1);
        }

        public void TableRowClass(string Class)
        {
            _blnAlternateRow = !_blnAlternateRow;
            WriteLine(string.Format("<TR {0}>", CleanAttributes(string.Format("class='{0}'", Class))), 1);
        }

        public void TableRow_()
        {
            WriteLine("</TR>", -1);
        }

        /// <summary>
        /// With the default AlternateRowColor, ColorTranslator.ToHtml gives #F7F3F7, so on an
        /// alternate row "nowrap" becomes nowrap bgcolor="#F7F3F7".
        /// </summary>
        public void TableCell(string Attributes)
        {
            if (DoAlternateRowColoring && _blnAlternateRow)
            {
                Attributes = string.Format("{0} bgcolor=\"{1}\"", Attributes, ColorTranslator.ToHtml(AlternateRowColor));
            }
            WriteLine(string.Format("<TD {0}>", CleanAttributes(Attributes)), 1);
        }

        /// <summary>
        /// Text is encoded here and again inside TextTag; the second pass changes nothing, because
        /// the first pass outputs only ASCII.
        /// </summary>
        public void TableCell(string Attributes, string Text)
        {
            if (DoAlternateRowColoring && _blnAlternateRow)
            {
                Attributes = string.Format("{0} bgcolor=\"{1}\"", Attributes, ColorTranslator.ToHtml(AlternateRowColor));
            }
            WriteLine(TextTag("TD", Attributes, HTMLEncodeSpecialChars(Text)));
        }

        /// <summary>
        /// Backticks in the format string become quotes before formatting, the same rule as
        /// P(Attributes, Format, args).
        /// </summary>
        public void TableCell(string Attributes, string Format, params object[] args)
        {
            if (DoAlternateRowColoring && _blnAlternateRow)
            {
                Attributes = string.Format("{0} bgcolor=\"{1}\"", Attributes, ColorTranslator.ToHtml(AlternateRowColor));
            }
            WriteLine(TextTag("TD", Attributes, HTMLEncodeSpecialChars(string.Format(CleanAttributes(Format), args))));
        }

        /// <summary>
        /// Takes no attributes and ignores DoAlternateRowColoring.
        /// </summary>
        public void TableCellText(string Format, params object[] args)
        {
            WriteLine(TextTag("TD", "", HTMLEncodeSpecialChars(string.Format(CleanAttributes(Format), args))));
        }

        /// <summary>
        /// An empty Text becomes NBSP so the cell is not empty. A null Text throws on Length.
        /// </summary>
        public void TableCellText(string Text)
        {
            if (Text.Length == 0)
            {
                Text = NBSP;
            }
            WriteLine(TextTag("TD", Text));
        }

        public void TableCell()
        {
            WriteLine("<TD>", 1);
        }

        public void TableCell_()
        {
            WriteLine("</TD>", -1);
        }

        /// <summary>
        /// Writes a self-closing tag, with any optional attributes placed after the tag name.
        /// </summary>
        public void BR(string attributes = "")
        {
            WriteLine(string.Format("<br {0} />", CleanAttributes(attributes)), 0);
        }

        public void HR()
        {
            WriteLine("<hr />", 0);
        }

        public void Blockquote()
        {
            WriteLine("<blockquote>", 1);
        }

        public void Blockquote_()
        {
            WriteLine("</blockquote>", -1);
        }

        /// <summary>
        /// Replaces every character above 127 with its numeric html entity.
        /// </summary>
        public string HTMLEncodeSpecialChars(string text)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char ch in text)
            {
                // The test is on UTF-16 code units: é (233) becomes &#233;, each half of a
                // surrogate pair becomes its own entity, and characters up to 127, including <, >
                // and &, are copied unchanged.
                if (ch > 127)
                {
                    sb.Append(string.Format("&#{0};", (int)ch));
                }
                else
                {
                    sb.Append(ch);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Acts on the whole buffer, so tags and text written earlier are matched as well.
        /// </summary>
        public void Replace(string Find, string Replace)
        {
            strHTML.Replace(Find, Replace);
        }

        /// <summary>
        /// Any exception counts as in use, including a bad path or missing permission.
        /// </summary>
        private static bool IsFileInUse(string path)
        {
            try
            {
                // OpenOrCreate creates a missing file, so checking a nonexistent path leaves an
                // empty file behind and returns false.
                using (new FileStream(path, FileMode.OpenOrCreate))
                {
                }
                return false;
            }
            catch
            {
                return true;
            }
        }

        public override string ToString()
        {
            return strHTML.ToString();
        }

        /// <summary>
        /// Writes the buffer as UTF-8 with a byte order mark and overwrites any existing file.
        /// Unlike Render, it changes neither _strFileName nor the browser.
        /// </summary>
        public void Save(string FileName)
        {
            StreamWriter writer = new StreamWriter(FileName, false, Encoding.UTF8);
            writer.Write(strHTML.ToString());
            writer.Flush();
            writer.Close();
        }

        public string GetHTML()
        {
            return strHTML.ToString();
        }

        public void Image(string FileName)
        {
            Image(FileName, "", "", "");
        }

        /// <summary>
        /// Each optional part is added only when non-empty, so Image("a b.png", "100") gives
        /// &lt;img src="a%20b.png" width="100" &gt;. Attributes are inserted raw, without the
        /// backtick conversion.
        /// </summary>
        public void Image(string FileName, string Width = "", string Height = "", string Attributes = "")
        {
            string strTag = "<img src=\"" + FixFileName(FileName) + "\"";
            if (!string.IsNullOrEmpty(Width))
            {
                strTag = strTag + " width=\"" + Width + "\"";
            }
            if (!string.IsNullOrEmpty(Height))
            {
                strTag = strTag + " height=\"" + Height + "\"";
            }
            if (!string.IsNullOrEmpty(Attributes))
            {
                strTag = strTag + " " + Attributes;
            }
            WriteLine(strTag + " >");
        }

        /// <summary>
        /// Like Image, and adds an id plus a data-zoom-image attribute pointing at FileName2. The
        /// elevatezoom script loaded by Head(Title, Styles) reads that attribute for the enlarged
        /// picture.
        /// </summary>
        public void Image2(string FileName, string FileName2, string Width = "", string Height = "", string Attributes = "")
        {
            string strTag = "<img src=\"" + FixFileName(FileName) + "\"";
            if (!string.IsNullOrEmpty(Width))
            {
                strTag = strTag + " width=\"" + Width + "\"";
            }
            if (!string.IsNullOrEmpty(Height))
            {
                strTag = strTag + " height=\"" + Height + "\"";
            }
            if (!string.IsNullOrEmpty(Attributes))
            {
                strTag = strTag + " " + Attributes;
            }
            // Incremented before use, so the first id in a process is XX1.
            _intImageCounter++;
            strTag = strTag + "id=\"XX" + _intImageCounter.ToString() + "\"";
            strTag = strTag + "data-zoom-image=\"" + FileName2 + "\"";
            WriteLine(strTag + " >");
        }

        /// <summary>
        /// Embeds the picture as a data URI labelled PNG, so the page needs no separate image file.
        /// </summary>
        public void ImageBase64(string Base64)
        {
            WriteLine(string.Format("<img src=\"data:image/png;base64,{0}\" />", Base64));
        }

        /// <summary>
        /// A null image writes nothing. The image is re-encoded as PNG in memory to match the label
        /// that ImageBase64 writes.
        /// </summary>
        public void Image(System.Drawing.Image Bitmap)
        {
            if (Bitmap == null)
            {
                return;
            }
            MemoryStream stream = new MemoryStream();
            Bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            ImageBase64(Convert.ToBase64String(stream.ToArray()));
        }

        /// <summary>
        /// Saves the embedded animation to a temp file and references it by its path. Any failure
        /// is swallowed, and then no tag is written.
        /// </summary>
        public void BusyImage()
        {
            try
            {
                string strFileName = Utility.FormatTempFileName("Busy.gif", "", "");
                Properties.Resources.Busy.Save(strFileName);
                Image(strFileName);
            }
            catch
            {
            }
        }

        public void Style()
        {
            WriteLine("<STYLE>", 1);
        }

        public void Style_()
        {
            WriteLine("</STYLE>", -1);
        }

        public void StyleClass(string ClassName, string Style)
        {
            // Doubled braces are literal braces in string.Format, so StyleClass("a", "color:red")
            // writes .a {color:red}.
            WriteLine(".{0} {{{1}}}", new object[] { ClassName, Style });
        }

        /// <summary>
        /// Same as StyleClass without the leading dot, for element or other selectors:
        /// StyleDef("td", "padding:2px") writes td {padding:2px}.
        /// </summary>
        public void StyleDef(string ClassName, string Style)
        {
            WriteLine("{0} {{{1}}}", new object[] { ClassName, Style });
        }

        /// <summary>
        /// Wraps the table in a new DataView with default settings, so the rows follow that view's
        /// default order and row-state filter.
        /// </summary>
        public void AddTable(DataTable source, string LinkFields = "", string UniqueFields = "", bool ShowHeader = true, bool HideUUIDFields = true)
        {
            AddTable(new DataView(source), LinkFields, UniqueFields, ShowHeader, HideUUIDFields);
        }

        /// <summary>
        /// Writes the rows of the view as a table. Rows repeating a value of one of the unique fields are skipped,
        /// link fields are written as find:// links.
        /// </summary>
        public void AddTable(DataView source, string LinkFields = "", string UniqueFields = "", bool ShowHeader = true, bool HideUUIDFields = true)
        {
            // Any exception ends the table where it stopped and is swallowed, and tags already
            // written stay in the buffer without their closing tags.
            try
            {
                // Maps each unique-field name to the values already seen in that column. Names
                // come from the split without trimming, so they must match column names exactly.
                Dictionary<string, List<string>> uniqueValues = new Dictionary<string, List<string>>();
                string rowAttributes, foreColor;
                int rowIndex;
                string style;
                bool firstColumn;
                List<string> linkFields;
                List<DataRowView> rows;

                // Only listed fields are checked; an empty UniqueFields keeps every row.
                if (UniqueFields.Trim().Length > 0)
                {
                    foreach (string field in UniqueFields.Split(new char[] { ',' }))
                    {
                        uniqueValues.Add(field, new List<string>());
                    }
                }

                rowIndex = 0;
                firstColumn = true;
                // Split without trimming, so each name must match a column name exactly.
                linkFields = new List<string>(LinkFields.Split(new char[] { ',' }));

                // Row colors in this method come from rowIndex, independent of the alternate-row
                // flag that Table resets.
                Table("border=\"0\" cellSpacing=\"0\" cellPadding=\"5\" width=\"1%\"");
                if (ShowHeader)
                {
                    TableRow();
                    foreach (DataColumn column in source.Table.Columns)
                    {
                        // && binds tighter than ||, so a column shows when its name contains
                        // neither UUID nor __ForeColor, or whenever HideUUIDFields is false.
                        if (!StringExtn.Contains(column.ColumnName, "UUID", true) && !StringExtn.Contains(column.ColumnName, "__ForeColor", true) || !HideUUIDFields)
                        {
                            // The column name is HTML-encoded first. The font markup then reaches
                            // TableCell, which encodes only characters above 127, so the tags stay
                            // intact.
                            TableCell("nowrap bgcolor=\"#000080\"", string.Format("<font color=\"#FFFFFF\"><b>{0}</b></font>", System.Net.WebUtility.HtmlEncode(column.ColumnName)));
                        }
                    }
                    TableRow_();
                }

                // Rows are filtered in a first pass before anything is written, so the alternating
                // colors in the second pass count only kept rows.
                rows = new List<DataRowView>();
                foreach (DataRowView row in source)
                {
                    // A row is dropped if any unique field repeats a value, but its other unique
                    // fields still record theirs. With UniqueFields "A,B", rows (1,x), (1,y),
                    // (2,y) keep only the first row: (1,y) repeats A=1 yet records B=y, which then
                    // drops (2,y).
                    bool blnAdd = true;
                    foreach (DataColumn column in source.Table.Columns)
                    {
                        if (uniqueValues.ContainsKey(column.ColumnName))
                        {
                            // Null and DBNull both become NBSP, so all empty values count as one
                            // value for uniqueness.
                            string strValue = SafeToString(row[column.ColumnName]);
                            if (uniqueValues[column.ColumnName].Contains(strValue))
                            {
                                blnAdd = false;
                            }
                            else
                            {
                                uniqueValues[column.ColumnName].Add(strValue);
                            }
                        }
                    }
                    if (blnAdd)
                    {
                        rows.Add(row);
                    }
                }

                foreach (DataRowView row in rows)
                {
                    firstColumn = true;
                    // Even rows (0, 2, …) get #FFFFFF and odd rows get #F7F3F7.
                    if (rowIndex % 2 == 0)
                    {
                        rowAttributes = "bgcolor=\"#FFFFFF\"";
                    }
                    else
                    {
                        rowAttributes = "bgcolor=\"#F7F3F7\"";
                    }

                    // An optional __ForeColor column gives each row a text color as hex digits
                    // without the #, so FF0000 yields style="color: #FF0000". Without that column
                    // the color is 000000.
                    if (source.Table.Columns.Contains("__ForeColor"))
                    {
                        foreColor = DataRowExtenders.GetString(row, "__ForeColor", "");
                    }
                    else
                    {
                        foreColor = "000000";
                    }

                    TableRow(string.Format("style=\"color: #{0}\"", System.Net.WebUtility.HtmlEncode(foreColor)));
                    foreach (DataColumn column in source.Table.Columns)
                    {
                        if (!StringExtn.Contains(column.ColumnName, "UUID", true) && !StringExtn.Contains(column.ColumnName, "__ForeColor", true) || !HideUUIDFields)
                        {
                            // Right alignment depends on the text alone, so a numeric-looking
                            // string in a text column is right-aligned too.
                            string cellText = SafeToString(row[column.ColumnName]);
                            string cellAttributes = rowAttributes;
                            if (IsNumeric(cellText))
                            {
                                cellAttributes += " align=\"right\"";
                            }

                            // The borders form an inner grid: each row after the first gets a top
                            // line, and each visible column after the first gets a left line. Row
                            // 0, column 0 gets style="" nowrap.
                            style = " style=\"";
                            if (rowIndex > 0)
                            {
                                style += "border-top-style: solid; border-top-width: 1px; ";
                            }
                            if (!firstColumn)
                            {
                                style += "border-left-style: solid; border-left-width: 1px;";
                            }
                            style += "\" nowrap";

                            // DateTime values are converted by SafeDataCaster.ToDateTime and
                            // formatted with _strDateFormat.
                            if (column.DataType == typeof(DateTime))
                            {
                                TableCell(cellAttributes + style, SafeDataCaster.ToDateTime(row[column.ColumnName]).ToString(_strDateFormat));
                            }
                            else if (column.ColumnName.ToLower().Contains("date") &&
                                     (column.DataType == typeof(int) || column.DataType == typeof(short) || column.DataType == typeof(int) || column.DataType == typeof(long)))
                            {
                                // Integer columns whose name contains "date" are also converted by
                                // SafeDataCaster.ToDateTime and formatted the same way; how the
                                // number maps to a date is decided there.
                                TableCell(cellAttributes + style, SafeDataCaster.ToDateTime(row[column.ColumnName]).ToString(_strDateFormat));
                            }
                            else if (DataRowExtenders.IsNumeric(column) && IsNumeric(cellText))
                            {
                                // Formatted with the current culture's grouping and at most two
                                // decimals: with en-US, 1234567.891 becomes 1,234,567.89, 5 stays
                                // 5 and 0 stays 0.
                                TableCell(cellAttributes + style, string.Format("{0:###,###,###,##0.##}", double.Parse(cellText)));
                            }
                            else
                            {
                                // Other values are HTML-encoded, except the NBSP placeholder,
                                // which is kept so that empty cells stay blank.
                                string encodedText = HtmlEncodeValue(row[column.ColumnName]);
                                if (linkFields.Contains(column.ColumnName))
                                {
                                    cellText = string.Format("<a href=\"find://{0}\">{0}</a>", encodedText);
                                }
                                else if (firstColumn && linkFields.Contains("UUID"))
                                {
                                    cellText = string.Format("<a href=\"find://{0}\">{1}</a>", HtmlEncodeValue(row["UUID"]), encodedText);
                                }
                                else
                                {
                                    cellText = encodedText;
                                }
                                TableCell(cellAttributes + style, cellText);
                            }

                            // Cleared only inside the visibility check, so hidden columns never
                            // count as the first column.
                            if (firstColumn)
                            {
                                firstColumn = false;
                            }
                        }
                    }
                    TableRow_();
                    rowIndex++;
                }
                Table_();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns markup rather than writing it. The value serves as both target and text and is
        /// not encoded; browser_Navigating turns clicks on it into FindLinkClicked.
        /// </summary>
        public string LinkQuickFind(string QuickFind)
        {
            return string.Format("<a href=\"find://{0}\">{0}</a>", QuickFind);
        }

        public string LinkUUIDFind(string UUID, string Caption)
        {
            return string.Format("<a href=\"find://{0}\">{1}</a>", UUID, Caption);
        }

        /// <summary>
        /// NumberStyles.Any with the current culture accepts currency symbols, thousands
        /// separators, parentheses and exponents, so "(5)" counts as numeric.
        /// </summary>
        public bool IsNumeric(string val)
        {
            double dblValue;
            return double.TryParse(val, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture, out dblValue);
        }

        /// <summary>
        /// The NBSP check matches the placeholder from SafeToString, and also any value whose text
        /// is literally &amp;nbsp;.
        /// </summary>
        private static string HtmlEncodeValue(object Value)
        {
            string text = SafeToString(Value);
            return text == NBSP ? NBSP : System.Net.WebUtility.HtmlEncode(text);
        }

        /// <summary>
        /// Returns NBSP for null, DBNull or a ToString that throws, so callers get text that
        /// renders as a blank instead of an exception.
        /// </summary>
        internal static string SafeToString(object Value)
        {
            if (Value is DBNull || Value == null)
            {
                return NBSP;
            }
            try
            {
                return Value.ToString();
            }
            catch
            {
            }
            return NBSP;
        }

        /// <summary>
        /// Goes through WriteLine, so the line is indented and ends with a newline, unlike the
        /// private Append.
        /// </summary>
        public void AppendLine(string HTML)
        {
            WriteLine(HTML);
        }

        public void AppendLine(string Format, params object[] args)
        {
            WriteLine(Format, args);
        }
        #endregion
        #region Properties

        /// <summary>
        /// Returns the temp path appropriate to host the file that is being generated.
        /// </summary>
        private string TempPath
        {
            get
            {
                // GetTempPath returns a path ending in a separator, which Render relies on when it
                // appends Title.
                if (string.IsNullOrEmpty(_strHTMLPath))
                {
                    return System.IO.Path.GetTempPath();
                }

                return _strHTMLPath;
            }
        }

        /// <summary>
        /// A non-empty HTML argument replaces the buffer first; otherwise the accumulated document
        /// is shown. With Title "Sales" the file is the temp folder plus Sales.html, so two
        /// controls with the same Title and folder write the same file.
        /// </summary>
        public void Render(string HTML = "")
        {
            if (!string.IsNullOrEmpty(HTML))
            {
                // Later writing calls append after this text, because the buffer now starts with
                // it.
                strHTML = new StringBuilder(HTML);
            }

            // test writing simple HTML file, and then navigating and using external html file
            _strFileName = string.Format("{0}{1}.html", TempPath, Title);
            try
            {
                // Write failures are swallowed, and navigation still goes ahead to whatever file
                // of that name already exists.
                using (StreamWriter sw = new StreamWriter(_strFileName))
                {
                    sw.Write(strHTML.ToString());
                    sw.Close();
                }
            }
            catch (Exception)
            {
            }
            try
            {
                // Skipped once the browser control has been disposed; navigation errors are
                // swallowed as well.
                if (browser != null && !browser.IsDisposed)
                {
                    browser.Navigate(_strFileName);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Shows the Page Setup Dialog
        /// </summary>
        public void ShowPageSetupDialog()
        {
            browser.ShowPageSetupDialog();
        }
        /// <summary>
        /// Shows the Print Preview Dialog
        /// </summary>
        public void ShowPrintPreviewDialog()
        {
            browser.ShowPrintPreviewDialog();
        }
        /// <summary>
        /// Shows the Save As Dialog
        /// </summary>
        public void ShowSaveAsDialog()
        {
            browser.ShowSaveAsDialog();
        }
        /// <summary>
        /// Shows the Print Dialog
        /// </summary>
        public void ShowPrintDialog()
        {
            browser.ShowPrintDialog();
        }
        /// <summary>
        /// Add a tool strip item to the toolbar
        /// </summary>
        /// <param name="item"></param>
        public void AddToolStripItem(ToolStripItem item)
        {
            // New items are appended after the built-in buttons and spacers.
            toolbar.Items.Add(item);
        }
        #endregion
        #region general methods
        /// <summary>
        /// Because of the requirement to be attached from MyAnalytics, we're using a
        /// special Print process to bypass errors that come from IE.
        /// </summary>
        public void DoPrint()
        {
            // Prints the file last written by Render through the system's rundll32 PrintHTML
            // entry, so content added after the last Render is not printed. The process is started
            // without waiting for it to finish.
            using (Process p = new Process())
            {
                string strSystem32Folder = Environment.GetFolderPath(Environment.SpecialFolder.System);
                p.StartInfo.FileName = strSystem32Folder + @"\rundll32.exe";
                // The file path is wrapped in quotes, so spaces in the folder or Title keep it a
                // single argument.
                p.StartInfo.Arguments = strSystem32Folder + @"\mshtml.dll,PrintHTML """ + _strFileName + '"';
                p.Start();
            }
        }
        /// <summary>
        /// Copies what the browser currently shows, not the buffer, in the clipboard's HTML format.
        /// </summary>
        public void CopyReportToClipboard()
        {
            StringBuilder sb = new StringBuilder();

            // grab and replace all the links
            string strDocumentText = browser.DocumentText;
            string strHTML;
            string strLinkPattern = @"<a.*>(.*)</a>";

            // Each match of the anchor pattern is replaced by its captured text, removing link
            // markup before the copy.
            strHTML = Regex.Replace(strDocumentText, strLinkPattern, "$1");

            // Each placeholder is exactly eight characters and is replaced by an eight-digit
            // number, so the byte count stays the same and the offsets computed below remain
            // valid.
            const string strHeader = @"Version:1.0
                            StartHTML:<<<<<<<1
                            EndHTML:<<<<<<<2
                            StartFragment:<<<<<<<3
                            EndFragment:<<<<<<<4";

            sb.Append(strHeader);
            // The header's byte length is the offset where the document starts. The fragment is
            // declared as the whole document, so StartFragment and EndFragment repeat the same two
            // numbers.
            int startHTML = Encoding.UTF8.GetByteCount(sb.ToString());

            sb.Append(strHTML);
            // Offsets are counted in UTF-8 bytes, not characters: a 100-byte header and a 500-byte
            // document give 100 and 600.
            int endHTML = startHTML + Encoding.UTF8.GetByteCount(strHTML);

            sb.Replace("<<<<<<<1", HTMLBrowser.To8CharsString(startHTML));
            sb.Replace("<<<<<<<2", HTMLBrowser.To8CharsString(endHTML));
            sb.Replace("<<<<<<<3", HTMLBrowser.To8CharsString(startHTML));
            sb.Replace("<<<<<<<4", HTMLBrowser.To8CharsString(endHTML));

            // Clipboard access needs an STA thread, which a WinForms UI thread is.
            Clipboard.Clear();
            Clipboard.SetText(sb.ToString(), TextDataFormat.Html);
        }
        #endregion
        #region TollbarClick events

        /// <summary>
        /// Page setup attributes like how many pages print out on a single page, margins, footers and headers
        /// </summary>
        /// <param name="sender">Button that invokes the method</param>
        /// <param name="e">Event arguments</param>
        private void cmdPrintSetup_Click(object sender, EventArgs e)
        {
            ShowPageSetupDialog();
        }
        /// <summary>
        /// Shows the windows standard print preview dialog box
        /// </summary>
        /// <param name="sender">Button that invokes the method</param>
        /// <param name="e">Event arguments</param>
        private void cmdPrintPreview_Click(object sender, EventArgs e)
        {
            ShowPrintPreviewDialog();
        }
        /// <summary>
        /// Shows the print dialog to print the page
        /// </summary>
        /// <param name="sender">Button that invokes the method</param>
        /// <param name="e">Event arguments</param>
        private void cmdPrint_Click(object sender, EventArgs e)
        {
            ShowPrintDialog();
        }
        /// <summary>
        /// Command to save the file to a designated location
        /// </summary>
        /// <param name="sender">Button that invokes the method</param>
        /// <param name="e">Event arguments</param>
        private void cmdFileSave_Click(object sender, EventArgs e)
        {
            ShowSaveAsDialog();
        }
        /// <summary>
        /// Command to copy the file to the clipboard
        /// </summary>
        /// <param name="sender">Button that invokes the method</param>
        /// <param name="e">Event arguments</param>
        private void cmdCopy_Click(object sender, EventArgs e)
        {
            CopyReportToClipboard();
        }
        /// <summary>
        /// Command to send the file as an attachment via mail
        /// </summary>
        /// <param name="sender">Button that invokes the method</param>
        /// <param name="e">Event arguments</param>
        private void cmdFileSendMail_Click(object sender, EventArgs e)
        {
            SendMail();
        }

        /// <summary>
        /// Attaches the file last written by Render; any error is shown in a message box instead of
        /// propagating.
        /// </summary>
        public void SendMail()
        {
            try
            {
                OutlookHelper.NewEMailWithAttachment(MailTo, MailToCc, Title, MailBody, _strFileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Make a stringt that is formatted
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        private static string To8CharsString(int x)
        {
            // Pads with leading zeros to eight digits, so 153 becomes 00000153; values above
            // 99,999,999 give more than eight digits.
            return x.ToString("0#######");
        }
        #endregion
        /// <summary>
        /// Command to refresh the browser.
        /// </summary>
        /// <param name="sender">Button that invokes the method</param>
        /// <param name="e">Event arguments</param>
        private void cmdRefresh_Click(object sender, EventArgs e)
        {
            OnRefresh();
        }
        /// <summary>
        /// Virtual, so a derived control can change what the Refresh button does instead of only
        /// reloading the page.
        /// </summary>
        protected virtual void OnRefresh()
        {
            browser.Refresh();
        }
        #region Event Handlers

        /// <summary>
        /// Handlers receive the link target with its scheme and all slashes removed, or the full
        /// URL for http links.
        /// </summary>
        public delegate void LinkClickedDelegate(string Param);
        public event LinkClickedDelegate FindLinkClicked;
        public event LinkClickedDelegate CMDLinkClicked;
        public event LinkClickedDelegate HTTPLinkClicked;

        /// <summary>
        /// Runs before every navigation, including Render's own. Only the three schemes below are
        /// cancelled; a local file path navigates normally.
        /// </summary>
        private void browser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            string send = (e.Url.ToString());
            
            if (send.ToLower().Contains("find://")) // remove everything else...
            {
                send = send.Substring(send.IndexOf("find://"));
            }

            if (send.ToLower().Contains("cmd://")) // remove everything else...
            {
                send = send.Substring(send.IndexOf("cmd://"));
            }


            if (send.ToLower().StartsWith("find://"))
            {
                e.Cancel = true;
                if (FindLinkClicked != null)
                    FindLinkClicked(send.Substring("find://".Length).Replace("/", ""));

                return;
            }

            if (send.ToLower().StartsWith("cmd://"))
            {
                e.Cancel = true;
                if (CMDLinkClicked != null)
                    CMDLinkClicked(send.Substring("cmd://".Length).Replace("/", ""));
                return;
            }

            // Any URL starting with http, which includes https, is cancelled and passed whole to
            // HTTPLinkClicked.
            if (send.ToLower().StartsWith("http"))
            {
                e.Cancel = true;
                if (HTTPLinkClicked != null)
                    HTTPLinkClicked(send);
                return;
            }

        }
        #endregion
        #region OFFICE WOrk
        /// <summary>
        /// Opens a new excel session and pastes the report into the first sheet of a new workbook.
        /// In order for this action to work Excel needs to be installed in the environment.
        /// </summary>
        public void SendReportToExcel()
        {
            try
            {
                // Resolves the COM class from its fixed class id, and Activator then creates the
                // instance.
                Type officeType = Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046"));


                // Excel is driven late-bound through COM, so no interop assembly is needed.
                dynamic oXL = Activator.CreateInstance(officeType);
                // Made visible first so the user sees the new workbook as it is filled.
                oXL.Visible = true;
                dynamic oWB = oXL.Workbooks.Add(1);
                // The report goes onto the clipboard in HTML format first; PasteSpecial with every
                // argument missing then pastes it into the first sheet with default options.
                CopyReportToClipboard();                
                dynamic oSheet = oWB.Sheets[1];
                oSheet.PasteSpecial(System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);

                // Autofits every column from A through ZZ, whichever rows the paste actually
                // filled.
                oSheet.get_Range("A1", "ZZ100").EntireColumn.AutoFit();
            }
            catch (Exception ex)
            {
                // Any failure, including the COM class not being registered, is shown as a message
                // instead of propagating.
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Sends the report to excel through install call to SendReportToExcel
        /// </summary>
        /// <param name="sender">Button that invoked the method</param>
        /// <param name="e">Event Arguments</param>
        private void cmdExcel_Click(object sender, EventArgs e)
        {
            SendReportToExcel();
        }

        #region Component Designer generated code

        private IContainer components;
        private ToolStripButton cmdPrintSetup;
        private ToolStripButton cmdPrintPreview;
        private ToolStripLabel toolStripLabel1;
        private ToolStripLabel toolStripLabel2;
        private ToolStripLabel toolStripLabel3;
        /// <summary>
        /// Public, so hosts can reach the toolbar and browser directly, for example to add items or
        /// read the document.
        /// </summary>
        public PlasticToolStrip toolbar;
        public WebBrowser browser;
        private ToolStripLabel toolStripLabel4;
        public ToolStripButton cmdPrint;
        public ToolStripButton cmdFileSave;
        public ToolStripButton cmdCopy;
        public ToolStripButton cmdFileSendMail;
        public ToolStripButton cmdRefresh;
        public ToolStripButton cmdExcel;

        /// <summary>
        /// Disposes the designer container when one exists; the base class disposes the child
        /// controls held in Controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the browser and the toolbar and hooks each button's Click to its handler above.
        /// The browser's Navigating event goes to browser_Navigating, where links are intercepted.
        /// Blank labels act as spacers between buttons, and Refresh is aligned to the right.
        /// </summary>
        private void InitializeComponent()
        {
            this.browser = new WebBrowser();
            this.toolbar = new PlasticToolStrip();
            this.cmdPrintSetup = new ToolStripButton();
            this.cmdPrintPreview = new ToolStripButton();
            this.cmdPrint = new ToolStripButton();
            this.toolStripLabel1 = new ToolStripLabel();
            this.cmdFileSave = new ToolStripButton();
            this.toolStripLabel2 = new ToolStripLabel();
            this.cmdExcel = new ToolStripButton();
            this.toolStripLabel3 = new ToolStripLabel();
            this.cmdCopy = new ToolStripButton();
            this.toolStripLabel4 = new ToolStripLabel();
            this.cmdFileSendMail = new ToolStripButton();
            this.cmdRefresh = new ToolStripButton();
            this.toolbar.SuspendLayout();
            this.SuspendLayout();
            // 
            // browser
            // 
            this.browser.Dock = DockStyle.Fill;
            this.browser.Location = new Point(0, 30);
            this.browser.MinimumSize = new Size(20, 20);
            this.browser.Name = "browser";
            this.browser.Size = new Size(702, 325);
            this.browser.TabIndex = 1;
            this.browser.Navigating += new WebBrowserNavigatingEventHandler(this.browser_Navigating);
            // 
            // toolbar
            // 
            this.toolbar.AutoSize = false;
            this.toolbar.ClickThrough = true;
            this.toolbar.Font = new Font("Segoe UI", 9F);
            this.toolbar.GripMargin = new Padding(0, 0, 2, 0);
            this.toolbar.GripStyle = ToolStripGripStyle.Hidden;
            this.toolbar.Items.AddRange(new ToolStripItem[] {
            this.cmdPrintSetup,
            this.cmdPrintPreview,
            this.cmdPrint,
            this.toolStripLabel1,
            this.cmdFileSave,
            this.toolStripLabel2,
            this.cmdExcel,
            this.toolStripLabel3,
            this.cmdCopy,
            this.toolStripLabel4,
            this.cmdFileSendMail,
            this.cmdRefresh});
            this.toolbar.Location = new Point(0, 0);
            this.toolbar.Name = "toolbar";
            this.toolbar.OfficeRendererStyle = OfficeRendererStyles.Office2010;
            this.toolbar.OverrideBackground = false;
            this.toolbar.Padding = new Padding(3, 3, 3, 2);
            this.toolbar.ShowButtonAlways = false;
            this.toolbar.ShowDropButtonAlways = false;
            this.toolbar.Size = new Size(702, 30);
            this.toolbar.SuppressHighlighting = false;
            this.toolbar.TabIndex = 0;
            this.toolbar.Text = "plasticToolStrip1";
            // 
            // cmdPrintSetup
            // 
            this.cmdPrintSetup.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.cmdPrintSetup.Image = Properties.Resources.FilePageSetup;
            this.cmdPrintSetup.ImageScaling = ToolStripItemImageScaling.None;
            this.cmdPrintSetup.ImageTransparentColor = Color.Magenta;
            this.cmdPrintSetup.Name = "cmdPrintSetup";
            this.cmdPrintSetup.Size = new Size(23, 22);
            this.cmdPrintSetup.Text = "Page Setup";
            this.cmdPrintSetup.Click += new EventHandler(this.cmdPrintSetup_Click);
            // 
            // cmdPrintPreview
            // 
            this.cmdPrintPreview.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.cmdPrintPreview.Image = Properties.Resources.FilePreview;
            this.cmdPrintPreview.ImageScaling = ToolStripItemImageScaling.None;
            this.cmdPrintPreview.ImageTransparentColor = Color.Magenta;
            this.cmdPrintPreview.Name = "cmdPrintPreview";
            this.cmdPrintPreview.Size = new Size(23, 22);
            this.cmdPrintPreview.Text = "Print Preview";
            this.cmdPrintPreview.Click += new EventHandler(this.cmdPrintPreview_Click);
            // 
            // cmdPrint
            // 
            this.cmdPrint.Image = Properties.Resources.FilePrint;
            this.cmdPrint.ImageScaling = ToolStripItemImageScaling.None;
            this.cmdPrint.ImageTransparentColor = Color.Magenta;
            this.cmdPrint.Name = "cmdPrint";
            this.cmdPrint.Size = new Size(52, 22);
            this.cmdPrint.Text = "Print";
            this.cmdPrint.Click += new EventHandler(this.cmdPrint_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new Size(10, 22);
            this.toolStripLabel1.Text = " ";
            // 
            // cmdFileSave
            // 
            this.cmdFileSave.Image = Properties.Resources.FileSave;
            this.cmdFileSave.ImageScaling = ToolStripItemImageScaling.None;
            this.cmdFileSave.ImageTransparentColor = Color.Magenta;
            this.cmdFileSave.Name = "cmdFileSave";
            this.cmdFileSave.Size = new Size(51, 22);
            this.cmdFileSave.Text = "Save";
            this.cmdFileSave.Click += new EventHandler(this.cmdFileSave_Click);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new Size(10, 22);
            this.toolStripLabel2.Text = " ";
            // 
            // cmdExcel
            // 
            this.cmdExcel.Image = Properties.Resources.Excel;
            this.cmdExcel.ImageScaling = ToolStripItemImageScaling.None;
            this.cmdExcel.ImageTransparentColor = Color.Magenta;
            this.cmdExcel.Name = "cmdExcel";
            this.cmdExcel.Size = new Size(54, 22);
            this.cmdExcel.Text = "Excel";
            this.cmdExcel.Click += new EventHandler(this.cmdExcel_Click);
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new Size(10, 22);
            this.toolStripLabel3.Text = " ";
            // 
            // cmdCopy
            // 
            this.cmdCopy.Image = Properties.Resources.EditCopy;
            this.cmdCopy.ImageScaling = ToolStripItemImageScaling.None;
            this.cmdCopy.ImageTransparentColor = Color.Magenta;
            this.cmdCopy.Name = "cmdCopy";
            this.cmdCopy.Size = new Size(55, 22);
            this.cmdCopy.Text = "Copy";
            this.cmdCopy.Click += new EventHandler(this.cmdCopy_Click);
            // 
            // toolStripLabel4
            // 
            this.toolStripLabel4.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripLabel4.Name = "toolStripLabel4";
            this.toolStripLabel4.Size = new Size(10, 22);
            this.toolStripLabel4.Text = " ";
            // 
            // cmdFileSendMail
            // 
            this.cmdFileSendMail.Image = Properties.Resources.FileMail;
            this.cmdFileSendMail.ImageScaling = ToolStripItemImageScaling.None;
            this.cmdFileSendMail.ImageTransparentColor = Color.Magenta;
            this.cmdFileSendMail.Name = "cmdFileSendMail";
            this.cmdFileSendMail.Size = new Size(79, 22);
            this.cmdFileSendMail.Text = "Send Mail";
            this.cmdFileSendMail.Click += new EventHandler(this.cmdFileSendMail_Click);
            // 
            // cmdRefresh
            // 
            this.cmdRefresh.Alignment = ToolStripItemAlignment.Right;
            this.cmdRefresh.Image = Properties.Resources.Refresh;
            this.cmdRefresh.ImageScaling = ToolStripItemImageScaling.None;
            this.cmdRefresh.ImageTransparentColor = Color.Magenta;
            this.cmdRefresh.Name = "cmdRefresh";
            this.cmdRefresh.Size = new Size(66, 22);
            this.cmdRefresh.Text = "Refresh";
            this.cmdRefresh.Click += new EventHandler(this.cmdRefresh_Click);
            // 
            // HTMLBrowser
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.browser);
            this.Controls.Add(this.toolbar);
            this.Name = "HTMLBrowser";
            this.Size = new Size(702, 355);
            this.toolbar.ResumeLayout(false);
            this.toolbar.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}

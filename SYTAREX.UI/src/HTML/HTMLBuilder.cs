using System.Text;

namespace SYTAREX.UI.HTML
{
    /// <summary>
    /// Writes an HTML page into a string without a browser control: the same tag writers as
    /// HTMLBrowser, with the indentation kept line by line. Backticks in attribute strings stand
    /// for double quotes. ToString gives the page.
    /// </summary>
    public class HTMLBuilder
    {
        private StringBuilder strHTML = new StringBuilder("");
        private int mintIndent;

        /// <summary>
        /// The number of spaces an indented tag indents.
        /// </summary>
        public int IndentSpaces = 2;

        public string Title = "HTML";

        /// <summary>
        /// Starts a page: HTML and HEAD with the title and the default style sheet, then BODY.
        /// </summary>
        public void HTMLStart(string Title, bool IncludeDefaultStyleSheet = true)
        {
            mintIndent = 0;
            strHTML = new StringBuilder("");
            this.Title = Title;
            WriteLine("<HTML>", 1);
            Head();
            WriteLine("<title>" + Title + "</title>");
            if (IncludeDefaultStyleSheet)
            {
                WriteLine("<style type=\"text/css\">" + Properties.Resources.Stylesheet + "</style>");
            }
            Head_();
            Body();
        }

        /// <summary>
        /// Starts an empty page; the caller writes every tag.
        /// </summary>
        public void HTMLStart()
        {
            mintIndent = 0;
            strHTML = new StringBuilder("");
        }

        /// <summary>
        /// Closes what HTMLStart(Title) opened.
        /// </summary>
        public void HTMLEnd()
        {
            Body_();
            WriteLine("</HTML>", -1);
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

        public void Div(string Attributes)
        {
            WriteLine(string.Format("<DIV {0}>", CleanAttributes(Attributes)), 1);
        }

        public void Div_()
        {
            WriteLine("</DIV>", -1);
        }

        public void Canvas(string Attributes)
        {
            WriteLine(string.Format("<CANVAS {0}>", CleanAttributes(Attributes)), 1);
        }

        public void Canvas_()
        {
            WriteLine("</CANVAS>", -1);
        }

        public void Script()
        {
            WriteLine("<SCRIPT>", 1);
        }

        public void Script_()
        {
            WriteLine("</SCRIPT>", -1);
        }

        public void P(string Text)
        {
            WriteLine(TextTag("P", Text));
        }

        public void P(string Attributes, string Format, params object[] args)
        {
            WriteLine(TextTag("P", Attributes, string.Format(CleanAttributes(Format), args)));
        }

        public void ListOrdered()
        {
            WriteLine("<OL>", 1);
        }

        public void ListOrdered_()
        {
            WriteLine("</OL>", -1);
        }

        public void ListItem(string Format, params object[] args)
        {
            WriteLine("<LI>" + HTMLEncodeSpecialChars(string.Format(Format, args)) + "</LI>");
        }

        public void Table()
        {
            WriteLine("<TABLE>", 1);
        }

        public void Table_()
        {
            WriteLine("</TABLE>", -1);
        }

        public void TableRow()
        {
            WriteLine("<TR>", 1);
        }

        public void TableRow_()
        {
            WriteLine("</TR>", -1);
        }

        public void TableCell(string Attributes, string Text)
        {
            WriteLine(TextTag("TD", Attributes, Text));
        }

        public void TableCell(string Attributes, string Format, params object[] args)
        {
            WriteLine(TextTag("TD", Attributes, string.Format(CleanAttributes(Format), args)));
        }

        public void WriteLine(string Line)
        {
            WriteLine(Line, 0);
        }

        public void WriteLine(string Format, params object[] args)
        {
            WriteLine(string.Format(Format, args), 0);
        }

        /// <summary>
        /// A negative indent closes a level before the line, a positive one opens a level after
        /// it.
        /// </summary>
        public void WriteLine(string Line, int Indent)
        {
            if (Indent < 0)
            {
                mintIndent += Indent;
            }
            if (mintIndent < 0)
            {
                mintIndent = 0;
            }
            strHTML.AppendLine(new string(' ', mintIndent * IndentSpaces) + Line);
            if (Indent > 0)
            {
                mintIndent += Indent;
            }
        }

        /// <summary>
        /// Replaces every character above 127 with its numeric html entity.
        /// </summary>
        public string HTMLEncodeSpecialChars(string text)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char ch in text)
            {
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

        private string TextTag(string Tag, string Text)
        {
            return string.Format("<{0}>{1}</{0}>", Tag, HTMLEncodeSpecialChars(Text));
        }

        private string TextTag(string Tag, string Attributes, string Text)
        {
            return string.Format("<{0} {1}>{2}</{0}>", Tag, CleanAttributes(Attributes), HTMLEncodeSpecialChars(Text));
        }

        private string CleanAttributes(string Attributes)
        {
            return Attributes.Replace('`', '"');
        }

        public override string ToString()
        {
            return strHTML.ToString();
        }
    }
}

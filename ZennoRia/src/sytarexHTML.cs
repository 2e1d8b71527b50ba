/*
 * Builds HTML text line by line in a StringBuilder, using a depth counter for indentation.
 * Opening-tag methods write at the current depth and then deepen it. Closing-tag methods write
 * first and then step back, so opens and closes must be paired to keep the depth balanced.
 * HTMLStart clears the buffer and writes the html, head and body openings, and HTMLEnd closes body
 * and html. The result is read through Text or ToString, or written out with Save. All text and
 * attributes are inserted without escaping.
 */
using System;
using System.Text;

class sytarexHTML
{
    /// <summary>
    /// Spaces per depth level. A change affects only lines written afterwards.
    /// </summary>
    public int IndentSpaces = 2;
    /// <summary>
    /// Current depth, changed only through WriteLine's Indent argument. More closes than opens make
    /// it negative, and new string(' ', negative) then throws ArgumentOutOfRangeException.
    /// </summary>
    int mintIndent;

    StringBuilder strHTML = new StringBuilder("");

    public string Text
    {
        get { return strHTML.ToString(); }
        // Replaces the buffer but leaves the depth as it was.
        set { strHTML = new StringBuilder(value); }
    }

    /// <summary>
    /// HTMLStart resets the buffer but not the depth. Starting from depth 0: "&lt;HTML&gt;" has no
    /// padding, "&lt;HEAD&gt;" has 2 spaces, and title and style have 4. "&lt;/HEAD&gt;" also has
    /// 4, because the depth drops only after the write. "&lt;BODY&gt;" then has 2, and the depth
    /// ends at 2.
    /// </summary>
    public void HTMLStart(string Title, string Styles)
    {
        strHTML = new StringBuilder("");
        HTML();
        Head(Title, Styles);
        Body();
    }

    public void HTMLEnd()
    {
        Body_();
        HTML_();
    }

    public void HTML()
    {
        WriteLine("<HTML>", 1);
    }

    public void HTML_()
    {
        WriteLine("</HTML>", -1);
    }

    public void Head(string Title, string Styles)
    {
        Head();
        WriteLine("<title>" + Title + "</title>");
        WriteLine("<style type=\"text/css\">" + Styles + "</style>");
        Head_();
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
    /// This overload writes a complete one-line element with no depth change. The parameterless P
    /// and P_ instead open and close a block.
    /// </summary>
    public void P(string Text)
    {
        WriteLine(TextTag("P", Text));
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

    public void H3()
    {
        WriteLine("<H3>", 1);
    }

    public void H3_()
    {
        WriteLine("</H3>", -1);
    }

    /// <summary>
    /// Always written on one line; there is no open or close pair for items.
    /// </summary>
    public void ListItem(string Text)
    {
        WriteLine("<LI>" + Text + "</LI>");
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

    public void WriteLine(string Line)
    {
        WriteLine(Line, 0);
    }

    /// <summary>
    /// Pads with depth times IndentSpaces spaces and appends the line with the environment newline.
    /// Only then does it add Indent, which is why closing tags land one level deeper than their
    /// openings.
    /// </summary>
    public void WriteLine(string Line, int Indent)
    {
        strHTML.AppendLine(new string(' ', mintIndent * IndentSpaces) + Line);
        mintIndent += Indent;
    }

    /// <summary>
    /// Only spaces become %20; every other character is left as is.
    /// </summary>
    string FixFileName(string FileName)
    {
     return FileName.Replace(" ", "%20");
    }

    string TextTag(string Tag, string Text)
    {
        return "<" + Tag + ">" + Text + "</" + Tag + ">";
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
        WriteLine("<tr>", 1);
    }

    public void TableRow_()
    {
        WriteLine("</tr>", -1);
    }

    public void TableCell(string Text)
    {
        WriteLine(TextTag("td", Text));
    }

    public void TableCell()
    {
        WriteLine("<td>", 1);
    }

    public void TableCell_()
    {
        WriteLine("</td>", -1);
    }

    /// <summary>
    /// Acts only on text already in the buffer, not on later writes.
    /// </summary>
    public void Replace(string Find, string Replace)
    {
        strHTML.Replace(Find, Replace);
    }

    public override string ToString()
    {
        return strHTML.ToString();
    }

    /// <summary>
    /// Overwrites any existing file. Encoding.UTF8 makes StreamWriter write a byte-order mark
    /// first.
    /// </summary>
    public void Save(string FileName)
    {
        System.IO.StreamWriter sw = new System.IO.StreamWriter(FileName, false, Encoding.UTF8);
        sw.Write(strHTML.ToString());
        sw.Flush();
        sw.Close();
    }

    public void Image(string FileName)
    {
        Image(FileName, "", "");
    }

    /// <summary>
    /// An empty Width or Height leaves out that attribute, and a null one throws on Length.
    /// </summary>
    public void Image(string FileName, string Width, string Height)
    {
        string s = $"<img src=\"{FixFileName(FileName)}\"";
        if (Width.Length > 0) 
            s += $" width=\"{Width}\"";
        if (Height.Length > 0)
            s += $" height=\"{Height}\"";
        WriteLine(s + " >");
    }
}

/*
 * Turns DataTable or DataRow contents into Chart.js pie, bar and line charts by writing HTML and
 * inline script through a shared HTMLBuilder. GeneratePieChart writes a whole page with the
 * Chart.js bundle pasted inline, while the Row methods write only a canvas and a script fragment,
 * so several charts can be appended to one page. The Row methods build their config from helpers
 * that take labels from the first column and values from the later columns, drawing colours by
 * position from a list loaded from resources. Every label and value passes through JsEncode or
 * JsValue, and every canvas id through HtmlAttr, before it is embedded.
 */
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using System.Globalization;
using SYTAREX.Services;
using SYTAREX.UI.Properties;

namespace SYTAREX.UI.HTML {

    /// <summary>
    /// Chart Builder for charts coming from DataTable/Dataview data sources
    /// Usage: HTML.Charts.Method()
    /// </summary>
    /// <seealso cref="SYTAREX.UI.HTML.HTMLChartBuilder" />
    public class HTMLChartBuilder {
        /// <summary>
        /// Every method appends to this builder in call order, so the caller decides where each
        /// chart lands in the page.
        /// </summary>
        private HTMLBuilder _HTML;
        /// <summary>
        /// Indexed by position for slices and datasets, so it must hold at least as many colours as
        /// the largest chart needs, or indexing throws ArgumentOutOfRangeException.
        /// </summary>
        private List<string> chartColors = new List<string>();

        /// <summary>
        /// Initializes a new instance of the <see cref="HTMLChartBuilder"/> class.
        /// </summary>
        /// <param name="HTML">The HTML.</param>
        public HTMLChartBuilder(HTMLBuilder HTML) {
            _HTML = HTML;
            // Windows line endings are turned into "\n" first, so the resource text is split on
            // one separator however it was saved, and blank lines are dropped.
            chartColors.Split(Resources.ChartColors.Replace("\r\n", "\n"), "\n", System.StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Builds a one-row table with four int columns, shaped for GeneratePieChart(tbl.Rows[0]):
        /// the column names become the slice labels and 5, 4, 3, 10 become the slice sizes.
        /// </summary>
        public DataTable TestDataPieChart() {
            // get sample data - PieChar
            DataTable tbl = new DataTable();
            tbl.Columns.Add("In Service", typeof(int));
            tbl.Columns.Add("Out of Calibration", typeof(int));
            tbl.Columns.Add("Broken", typeof(int));
            tbl.Columns.Add("Lost", typeof(int));
            tbl.Rows.Add(new object[] { 5, 4, 3, 10 });
            return tbl;
        }



        /// <summary>
        /// Draws one row as a pie, one slice per column of the row's table. It writes a full
        /// document, so it cannot be combined with other charts on one page.
        /// </summary>
        public void GeneratePieChart(DataRow source, string Title = "") {
            _HTML.HTMLStart();
            _HTML.Head();
            _HTML.WriteLine("<meta http-equiv=\"X-UA-Compatible\" content=\"IE = edge\" /> ");
            _HTML.Head_();
            // Body
            _HTML.Body();
                // PieChart
                _HTML.Div("id=`canvas-holder` style=`width: 100 % `");
                _HTML.Canvas("id=`chart-area`");
                _HTML.Canvas_();
                _HTML.Div_();
                // Java Script
                _HTML.Script();
                _HTML.WriteLine("var config = { type: 'pie', ");
                _HTML.WriteLine("data: {");
                // For the sample table this yields labels: ['In Service','Out of
                // Calibration','Broken','Lost'].
                _HTML.WriteLine("labels: [{0}],", ColumnsLabelsList(source.Table));
                _HTML.WriteLine("datasets: [{");
                _HTML.WriteLine("label: 'Dataset 1',");
                List<string> data = new List<string>();
                foreach (DataColumn dc in source.Table.Columns) {
                    data.Add(JsValue(source.GetString(dc.ColumnName, "")));
                }
                _HTML.WriteLine("data: [{0}]", data.Join(","));
                // One colour per column, matching the one slice per column written above.
                _HTML.WriteLine(",{0}", BackgroundColorList(source.Table.Columns.Count));
                _HTML.WriteLine("}]");
                _HTML.WriteLine("},");
                _HTML.WriteLine("options: { responsive: true }");
                _HTML.WriteLine("};");
                // Assigning window.onload replaces any earlier handler. It runs after the whole
                // script, so Chart from the bundle below is defined by then.
                _HTML.WriteLine("window.onload = function() {");
                _HTML.WriteLine("    var ctx = document.getElementById('chart-area').getContext('2d');");
                _HTML.WriteLine("    window.myPie = new Chart(ctx, config);");
            _HTML.WriteLine("};");
            _HTML.WriteLine("");
            // Paste Bundle file
            _HTML.WriteLine(Resources.ChartJSBundle);
            _HTML.Script_();

            _HTML.Body_();
            _HTML.HTMLEnd();
        }

        /// <summary>
        /// Writes a chart fragment where each row is one slice: the first column gives its label
        /// and the second its value. style is written as the Chart.js type string.
        /// </summary>
        public void GeneratePieChartRow(DataTable source, string Title = "", string style = "pie") {
            // PieChart
            _HTML.Div("");
            // The canvas id is built from the title, so two charts with the same title on one page
            // get the same id, and getElementById finds only the first canvas.
            _HTML.Canvas("id=`chart-area-" + HtmlAttr(Title) + "` width=`50%`");
            _HTML.Canvas_();
            _HTML.Div_();
            // Java Script
            _HTML.Script();
                _HTML.WriteLine("(function() { var config = { type: '" + JsEncode(style) + "', ");
                _HTML.WriteLine("data: {");
                    AddRowLabels(source);
                    AddRowDataSet(source);
                _HTML.WriteLine("},");
                _HTML.WriteLine("options: { ");
                _HTML.WriteLine("responsive: true, ");
                _HTML.WriteLine("legend: { position: 'right' },");
                // Braces are doubled because this WriteLine call takes format arguments.
                _HTML.WriteLine("title: {{ display: true, fontSize: 22, text: '{0}' }},", JsEncode(Title));
                _HTML.WriteLine("}");
                _HTML.WriteLine("};");
                // Each fragment keeps its config in its own scope and adds a load listener, so
                // several of these fragments can share one page.
                _HTML.WriteLine("window.addEventListener('load', function() {");
                _HTML.WriteLine("    var ctx = document.getElementById('chart-area-" + JsEncode(Title) + "').getContext('2d');");
                _HTML.WriteLine("    window.myPie = new Chart(ctx, config);");
            // The fragment does not include Chart.js. The page must load it before the load event
            // fires, for example through ChartJSBundleScript.
            _HTML.WriteLine("}); })();");
            _HTML.WriteLine("");
            _HTML.Script_();
        }


        /// <summary>
        /// Writes a bar chart fragment whose x labels come from the first column, with one dataset
        /// per later column. stacked stacks the bars on both axes.
        /// </summary>
        public void GenerateBarChartRow(DataTable source, string Title = "", bool stacked = false) {
            _HTML.Div("style=`width: 100 % `");
            _HTML.Canvas("id=`chart-area-" + HtmlAttr(Title) + "`");
            _HTML.Canvas_();
            _HTML.Div_();
            // Java Script
            _HTML.Script();
            _HTML.WriteLine("(function() { var config = { type: 'bar', ");
            _HTML.WriteLine("data: {");
            AddRowLabels(source);
            AddRowDataSets(source);
            _HTML.WriteLine("},");
            _HTML.WriteLine("options: { ");
            _HTML.WriteLine("responsive: true, ");
            _HTML.WriteLine("legend: { position: 'right' },");
            _HTML.WriteLine("title: {{ display: true, fontSize: 22, text: '{0}' }},", JsEncode(Title));
            if (stacked) {
                _HTML.WriteLine("scales: { xAxes: [{ stacked: true }], yAxes: [{ stacked: true }] }");
            }
            _HTML.WriteLine("}");
            _HTML.WriteLine("};");
            _HTML.WriteLine("window.addEventListener('load', function() {");
            _HTML.WriteLine("    var ctx = document.getElementById('chart-area-" + JsEncode(Title) + "').getContext('2d');");
            _HTML.WriteLine("    window.myPie = new Chart(ctx, config);");
            _HTML.WriteLine("}); })();");
            _HTML.WriteLine("");
            _HTML.Script_();
        }


        /// <summary>
        /// Writes a line chart fragment with the same layout as the bar chart. "fill: false" leaves
        /// the area under each line unfilled.
        /// </summary>
        public void GenerateLineChartRow(DataTable source, string Title = "") {
            _HTML.Div("style=`width: 100 % `");
            _HTML.Canvas("id=`chart-area-" + HtmlAttr(Title) + "`");
            _HTML.Canvas_();
            _HTML.Div_();
            // Java Script
            _HTML.Script();
            _HTML.WriteLine("(function() { var config = { type: 'line', ");
            _HTML.WriteLine("data: {");
            AddRowLabels(source);
            AddRowDataSets(source, "fill: false");
            _HTML.WriteLine("},");
            _HTML.WriteLine("options: { ");
            _HTML.WriteLine("responsive: true, ");
            _HTML.WriteLine("legend: { position: 'right' },");
            _HTML.WriteLine("title: {{ display: true, fontSize: 22, text: '{0}' }},", JsEncode(Title));
            _HTML.WriteLine("}");
            _HTML.WriteLine("};");
            _HTML.WriteLine("window.addEventListener('load', function() {");
            _HTML.WriteLine("    var ctx = document.getElementById('chart-area-" + JsEncode(Title) + "').getContext('2d');");
            _HTML.WriteLine("    window.myPie = new Chart(ctx, config);");
            _HTML.WriteLine("}); })();");
            _HTML.WriteLine("");
            _HTML.Script_();
        }

        private void AddRowLabels(DataTable dt) {
            List<string> lbls = new List<string>();
            // Labels are single-quoted JavaScript strings, so JsEncode escapes quotes and
            // backslashes inside the first-column text.
            foreach (DataRow row in dt.Rows) lbls.Add(string.Format("'{0}'", JsEncode(row.GetString(0, ""))));
            _HTML.WriteLine("labels: [{0}],", lbls.Join(","));
            lbls.Clear();
        }

        /// <summary>
        /// Writes the column names as a labels array, the same list ColumnsLabelsList returns, but
        /// writes it out directly.
        /// </summary>
        private void AddColumnLabels(DataTable dt) {
            List<string> lbls = new List<string>();
            foreach (DataColumn col in dt.Columns) lbls.Add(string.Format("'{0}'", JsEncode(col.ColumnName)));
            _HTML.WriteLine("labels: [{0}],", lbls.Join(","));
            lbls.Clear();
        }

        /// <summary>
        /// Writes one dataset from column 1, one value per row, with one colour per row so each
        /// slice gets its own colour.
        /// </summary>
        private void AddRowDataSet(DataTable dt) {
            _HTML.WriteLine("datasets: [{");
            // dataset for the first column to the rows data (dataset)
            List<string> lbls = new List<string>();
            foreach (DataRow row in dt.Rows) {
                lbls.Add(JsValue(row.GetString(1, "")));
            }
            _HTML.WriteLine("data: [{0}]", lbls.Join(","));
            lbls.Clear();
            _HTML.WriteLine(",{0}", BackgroundColorList(dt.Rows.Count));
            _HTML.WriteLine("}]");
        }

        /// <summary>
        /// Loops from column 1, because column 0 holds the labels. Example: columns Month, Sales,
        /// Costs give two datasets: Sales in chartColors[0] and Costs in chartColors[1]. A
        /// one-column table gives "datasets: [ ]".
        /// </summary>
        private void AddRowDataSets(DataTable dt, string datasetProps = "") {
            int colIndex = 1;
            _HTML.WriteLine("");
            _HTML.WriteLine("datasets: [");
            for (; colIndex < dt.Columns.Count; colIndex++) {
                // Start a new Dataset
                if (colIndex > 1) { _HTML.WriteLine(","); }
                // dataset for the column to the rows data (dataset)
                _HTML.WriteLine("{");
                _HTML.WriteLine("label: '{0}',", JsEncode(dt.Columns[colIndex].ColumnName));
                _HTML.WriteLine("backgroundColor: '{0}',", chartColors[colIndex - 1]);
                _HTML.WriteLine("borderColor: '{0}',", chartColors[colIndex - 1]);
                // Extra properties such as "fill: false" are written raw, so they must already be
                // valid JavaScript.
                if (!string.IsNullOrEmpty(datasetProps)) {
                    _HTML.WriteLine(datasetProps + ",");
                }
                List<string> lbls = new List<string>();
                foreach (DataRow row in dt.Rows) {
                    lbls.Add(JsValue(row.GetString(colIndex, "")));
                }
                _HTML.WriteLine("data: [{0}]", lbls.Join(","));
                lbls.Clear();
                _HTML.WriteLine("}");
            }
            _HTML.WriteLine("]");
            _HTML.WriteLine("");
        }

        /// <summary>
        /// Example: entries = 3 returns "backgroundColor: ['c0','c1','c2']", using the first three
        /// colours in list order. The colours are written unescaped, just as the resource holds
        /// them.
        /// </summary>
        private string BackgroundColorList(int entries) {
            List<string> bkclrs = new List<string>();
            for (int i = 0; i < entries; i++) {
                bkclrs.Add(string.Format("'{0}'",chartColors[i]));
            }
            return string.Format("backgroundColor: [{0}]", bkclrs.Join(","));
        }

        /// <summary>
        /// Example: the sample table returns "'In Service','Out of Calibration','Broken','Lost'",
        /// ready to place inside square brackets.
        /// </summary>
        private string ColumnsLabelsList(DataTable soruce) {
            List<string> columnsLbls = new List<string>();
            foreach (DataColumn col in soruce.Columns) columnsLbls.Add(string.Format("'{0}'", JsEncode(col.ColumnName)));
            return columnsLbls.Join(",");
        }

        /// <summary>
        /// Makes text safe inside a single- or double-quoted JavaScript string in an inline script.
        /// Example: a'b becomes a\'b.
        /// </summary>
        private static string JsEncode(string value) {
            if (string.IsNullOrEmpty(value)) return string.Empty;
            System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
            foreach (char c in value) {
                switch (c) {
                    case '\\': sb.Append("\\\\"); break;
                    case '\'': sb.Append("\\'"); break;
                    case '"': sb.Append("\\\""); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    default:
                        if (c < 0x20 || c == '<' || c == '>' || c == '&' || c == '`' || c == '\u2028' || c == '\u2029') {
                            sb.AppendFormat("\\u{0:x4}", (int)c);
                        } else {
                            sb.Append(c);
                        }
                        break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Text that parses as an invariant-culture double is written as a bare number literal, and
        /// anything else is quoted. Example: "12.5" stays 12.5, while "12,5" fails
        /// NumberStyles.Float and becomes '12,5'. Blank or whitespace-only text is returned
        /// unchanged.
        /// </summary>
        private static string JsValue(string value) {
            double number;
            if (string.IsNullOrWhiteSpace(value) || double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) {
                return value;
            }
            return "'" + JsEncode(value) + "'";
        }

        private static string HtmlAttr(string value) {
            // Backticks are encoded as well, because the attribute strings passed to the builder
            // delimit their values with backticks.
            return System.Net.WebUtility.HtmlEncode(value ?? string.Empty).Replace("`", "&#96;");
        }

        // Helper properties

        public static string ChartJSBundlePath {
            get {
                // Path.GetTempPath ends with a directory separator, so plain concatenation names a
                // file directly in the temp folder. Nothing is written there by this getter.
                string retval = string.Format("{0}{1}", Path.GetTempPath(), "Chart.bundle.js");
                return retval;
            }
        }
        public static string ChartJSBundleScript {
            get {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                // Wraps the embedded bundle in one script block, so a page built from the fragment
                // methods can define Chart before their load listeners run.
                sb.AppendLine("<SCRIPT>");
                sb.AppendLine(Resources.ChartJSBundle);
                sb.AppendLine("</SCRIPT>");
                return sb.ToString();
            }
        }
    }
}

/*
 * Lists the report templates (.btr files) from the template folder in a tree, renders the selected
 * one into the HTML preview, and passes the print, save, copy, delete and edit commands on. Load
 * fills the list and selects the default report saved in app settings, which also bolds it.
 * Selecting a node raises AfterSelect, which loads that file as XML and builds the preview. The
 * template editor form is created once in the constructor and raises Preview and UpdateList back
 * here, so edits can re-render the preview or rebuild the list while keeping the current
 * selection.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.Text.RegularExpressions;
using MiraRa;
using System.Xml;
using ZennoRia.Reporting;

namespace ZennoRia
{ 
	public partial class frmReport : System.Windows.Forms.Form
	{
        /// <summary>
        /// Stays null if creating the editor throws, which Preview and Dispose test for.
        /// </summary>
        private readonly frmReportTemplate objTemplate;

        public frmReport()
		{
            InitializeComponent();
            // Errors while creating the editor are swallowed so the report form still opens, and
            // the localization below runs either way.
            try
            {
                objTemplate = new frmReportTemplate();
                objTemplate.Preview += Preview;
                objTemplate.UpdateList += UpdateList;
            }
            catch { }

            // Runs after InitializeComponent so the controls, tooltips and components it works on
            // already exist.
            SYTAREX.UI.Services.StaticLocalization.LocalizeControls(this, toolTipProvider);
            SYTAREX.UI.Services.StaticLocalization.LocalizeComponents(components);
		}

        private void InitList()
        {
            // Redraw is suspended while the tree is rebuilt; EndUpdate sits after the catch so the
            // tree redraws even when listing the folder fails.
            lstReports.BeginUpdate();

            try { 
                lstReports.Clear();
                TreeNode node;
                // Each node shows the name from ExtractName and keeps the full path in Tag, which
                // SelectedFileName reads back.
                string[] files = Directory.GetFiles(Controller.ReportTemplatePath(), "*.btr");
                foreach (string file in files)
                {
                    node = lstReports.Nodes.Add(SYTAREX.Services.FileSpec.ExtractName(file));
                    node.Tag = file;
                }
            }
            catch (Exception x)
            {
                // A missing or unreadable folder is reported in a message box instead of stopping
                // the form.
                MessageBox.Show(x.Message); 
            }

            lstReports.EndUpdate();
        }

        /// <summary>
        /// Needs a selected node: with none, SelectedFileName returns an empty string, which
        /// doc.Load does not accept; cmdDocumentInfo_Click checks the length before calling.
        /// </summary>
        public void RenderReport()
        {
            XmlDocument doc = new XmlDocument();
            string filename = SelectedFileName();
            doc.Load(filename);
            htmlPreview.BuildReport(doc);
        }

        private void frmReport_Load(object sender, System.EventArgs e)
        {
            SYTAREX.Services.sytarexRegistry.FormSetting.Load(this);
            InitList();
            // Setting the default node as selected raises AfterSelect, which renders it in the
            // preview.
            SelectDefaultReport();
            
            // disable document functions in trial mode
            if (Controller.TrialMode)
            {
                cmdPrint.Enabled = false;
                cmdSave.Enabled = false;
                cmdCopyReport.Enabled = false;
            }
        }

        private void SelectDefaultReport()
        {
            SelectDefaultReport(true);
        }

        // same as select default report except that the selected node is not shown
        private void HilightDefaultReport()
        {
            SelectDefaultReport(false);
        }
        /// <summary>
        /// Compares node text case-insensitively with the saved setting after ExtractName; the
        /// first match is bolded and selected only when Select is true, and if no node matches,
        /// nothing is bolded or selected.
        /// </summary>
        private void SelectDefaultReport(bool Select)
        {
            // initialize to selected appearance
            string reportname = SYTAREX.Services.sytarexRegistry.AppSetting.Load("DefaultReport", "Scan Plan", "");

            foreach (TreeNode node in lstReports.Nodes)
            {
                if (string.Compare(node.Text, SYTAREX.Services.FileSpec.ExtractName(reportname), true) == 0)
                {
                    // InitList clears the tree, so callers rebuild the list first and an earlier
                    // default does not stay bold.
                    node.NodeFont = new Font(lstReports.Font.Name, lstReports.Font.Size, FontStyle.Bold);
                    if (Select) lstReports.SelectedNode = node;
                    return;
                }
            }
        }

        private void frmReport_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            SYTAREX.Services.sytarexRegistry.FormSetting.Save(this);
        }

        private void cmdDeleteTemplate_Click(object sender, System.EventArgs e)
        {
            if (lstReports.SelectedNode != null) DeleteTemplate();
        }

        private void cmdEditTemplate_Click(object sender, System.EventArgs e)
        {
            // An empty name means no node is selected, so a new blank template is opened instead.
            string filename = SelectedFileName();
            
            if (filename.Length > 0)
                objTemplate.OpenTemplate(filename);
            else
                // 1.85 - opens a new template if none is show now
                objTemplate.NewDocument();

            // Any error while showing the editor is ignored, so the report form stays usable.
            try
            {
                objTemplate.Show(this);
            }
            catch { }
        }

        private void cmdPageSetup_Click(object sender, System.EventArgs e)
        {
            htmlPreview.ShowPageSetupDialog();
        }

        private void cmdShowPrintPreview_Click(object sender, System.EventArgs e)
        {
            htmlPreview.ShowPrintPreviewDialog();
        }

        private void cmdSave_Click(object sender, System.EventArgs e)
        {
            htmlPreview.ShowSaveAsDialog();
        }

        private void cmdPrint_Click(object sender, System.EventArgs e)
        {
            htmlPreview.ShowPrintDialog();
        }

        private void cmdCopyReport_Click(object sender, EventArgs e)
        {
            // Strips preview-only markup before copying: any line from '<DIV' to its last '>'
            // (since '.' does not match a newline), images with class noprint, and the thin grey
            // separator rows.
            Regex re = new Regex("<DIV.*>");
            var source = re.Replace(htmlPreview.DocumentText, "");

            var imgRe = new Regex("<img.class='noprint'.*?/>");
            source = imgRe.Replace(source, "");
            // These patterns match only upper-case tags with CRLF line breaks; any other spelling
            // leaves the rows in the copy.
            var tableRe = new Regex("<TABLE border=0 width=.100%.>\r\n<TBODY>\r\n<TR>\r\n<TD bgColor=#c0c0c0 height=3></TD></TR></TBODY></TABLE>");
            source = tableRe.Replace(source, "");

            var table = new Regex("<TABLE border=0 width=.100%.>\r\n<TBODY>\r\n<TR>\r\n<TD bgColor=#c0c0c0 height=3></FONT></TD></TR></TBODY></TABLE>");
            source = table.Replace(source, "");
            // Removes grey rows left after the whole tables above, first with the closing TR on
            // the same line, then with it on its own line.
            var bgColor = new Regex("<TR>\r\n<TD bgColor=#c0c0c0 height=3></TD></TR>");
            source = bgColor.Replace(source, "");
            bgColor = new Regex("<TR>\r\n<TD bgColor=#c0c0c0 height=3></TD>\r\n</TR>\r\n");
            source = bgColor.Replace(source, "");

            CopyReportToClipboard(source);
        }

        public void CopyReportToClipboard(string source)
        {
            StringBuilder builder = new StringBuilder();
            string html;

            // Replaces a link with its inner text, so '<a href=x>Plan</a>' becomes 'Plan'.
            var specialLinkRe = "<a.*>(.*)</a>";
            html = System.Text.RegularExpressions.Regex.Replace(source, specialLinkRe, "$1");

            // Each <<<<<<<n placeholder is eight characters, the same width as To8CharsString
            // output, so replacing them does not shift the byte offsets measured below.
            string header =
"Version:1.0\r\n                                StartHTML:<<<<<<<1\r\n                                EndHTML:<<<<<<<2\r\n                                StartFragment:<<<<<<<3\r\n                                EndFragment:<<<<<<<4";
            builder.Append(header);
            // Offsets are UTF-8 byte counts, so StartHTML and StartFragment both
            // mark where the HTML begins and EndHTML and EndFragment where it ends.
            int startFragment = Encoding.UTF8.GetByteCount(builder.ToString());
            builder.Append(html);
            // If the header takes 200 bytes and the HTML 1,000, the offsets become 00000200 and
            // 00001200.
            int endFragment = startFragment + Encoding.UTF8.GetByteCount(html);

            builder.Replace("<<<<<<<1", To8CharsString(startFragment));
            builder.Replace("<<<<<<<2", To8CharsString(endFragment));
            builder.Replace("<<<<<<<3", To8CharsString(startFragment));
            builder.Replace("<<<<<<<4", To8CharsString(endFragment));

            Clipboard.Clear();
            // The text goes on the clipboard in HTML format, so pasting programs read the header
            // to find the fragment.
            Clipboard.SetText(builder.ToString(), TextDataFormat.Html);
        }

        /// <summary>
        /// Pads to eight digits: 200 becomes '00000200'; values of nine or more digits print in
        /// full.
        /// </summary>
        private static string To8CharsString(int x)
        {
            return x.ToString("0#######");
        }

        //— Template Events 
        private void Preview(object sender, System.EventArgs e)
        {
            // Builds the preview from the editor's document rather than from the selected file.
            if (objTemplate != null) htmlPreview.BuildReport(objTemplate.docTemplate);
        }

        private void UpdateList(object sender, System.EventArgs e)
        {
            // Keeps the selected name before InitList clears the tree; SelectedNode is read
            // without a null check, so a node must be selected when the editor raises this event.
            string selection = lstReports.SelectedNode.Text;

            InitList();
            // Bolds the default without selecting it, so the loop below decides the selection by
            // exact, case-sensitive text; if no node matches, none is selected.
            HilightDefaultReport();

            foreach (TreeNode node in lstReports.Nodes)
            {
                if (node.Text == selection)
                {
                    // Setting SelectedNode raises AfterSelect, which renders the file again.
                    lstReports.SelectedNode = node;
                    return;
                }
            }
        }

        private string SelectedFileName()
        {
            string _default = "";
            try
            {
                // Tag holds the full path set in InitList; with no selected node the access throws
                // and the empty string is returned, which callers take as nothing selected.
                return (string)lstReports.SelectedNode.Tag;
            }
            catch { return _default; }
        }

 
        private void cmdDocumentInfo_Click(object sender, System.EventArgs e)
        {
            frmWorkspaceInfo frm= new frmWorkspaceInfo();
            frm.UpdateTrialMode();
            frm.DrawingInfo = Controller.Document.DrawingInfo;
            frm.ShowDialog(this);
            // Re-renders only when the dialog reports a change and a report is selected.
            if(frm.Changed && SelectedFileName().Length > 0) RenderReport();
            // 2.2 - return focus to report
            this.BringToFront();
            this.Focus();
        }

        #region Report Favorites

        private void lstReports_AfterSelect(object sender, TreeViewEventArgs e)
        {
            RenderReport();
        }

        private void cmdSetDefaultReport_Click(object sender, EventArgs e)
        {
            if (lstReports.SelectedNode == null) return;
            // Stores the node's display name, not its path; SelectDefaultReport passes the stored
            // value through ExtractName, so either form matches.
            SYTAREX.Services.sytarexRegistry.AppSetting.Save("DefaultReport", lstReports.SelectedNode.Text, "");
            // Rebuilding first drops the bold font from the previous default.
            InitList();
            SelectDefaultReport();
        }

        private void lstReports_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)                                                       // delete the item from the appropriate list
            {
                if (lstReports.SelectedNode != null) DeleteTemplate();
            }
        }

        private void DeleteTemplate()
        {
            // Any result but OK leaves the file and the list unchanged.
            if (SYTAREX.UI.Popups.VerboseMessageBox.Show(
                                                    SYTAREX.UI.Services.StaticLocalization.GetLocalizedString("$1767 Are you sure you want to delete the selected report template?"),
                                                    SYTAREX.UI.Services.StaticLocalization.GetLocalizedString("$1240 Delete"),
                                                    MessageBoxIcon.Question,
                                                    SYTAREX.UI.Services.StaticLocalization.GetLocalizedString("$1240 Delete"),
                                                    SYTAREX.UI.Services.StaticLocalization.GetLocalizedString("$1241 Don't Delete")) != System.Windows.Forms.DialogResult.OK)
                return;

            string filename = SelectedFileName();

            try
            {
                // A file already gone still has its node removed; if File.Delete throws, the node
                // stays and the message shows the reason.
                if (File.Exists(filename))
                    File.Delete(filename);
                lstReports.SelectedNode.Remove();
            }
            catch (Exception x)
            {
                MessageBox.Show("Unable to delete template: " + x.Message, "Unable to Delete", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region Word

        private void cmdExportWord_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Title = "Export ToWord";
                dialog.Filter = "Word (*.docx)|*.docx";
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    // objTemplate is not among components, so it is disposed here by hand.
                    if (objTemplate != null) objTemplate.Dispose();
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}

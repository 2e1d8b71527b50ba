/*
 * Edits a report template held in memory as an XmlDocument: a root Report element with one HTML
 * child element per section. The section list on the left mirrors those HTML children by position.
 * Picking a section loads its source into the combo box and its text into the editor, and edits in
 * either control are written straight back into the XML element. The _loading flag holds back
 * these write-back handlers while the controls are filled from the document. NewDocument or
 * OpenTemplate replaces the whole document, and Save writes it to a .btr file and raises
 * UpdateList.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using SYTAREX.Services;
using SYTAREX.UI.Services;
using ZennoRia.Reporting;

namespace ZennoRia
{
	/// <summary>
	/// Edits a report template (.btr, see ReportPreview): its HTML sections, each a text with
	/// "[[Property]]" tags and the object it is filled from. Preview shows the template in the
	/// report window; saving into the template folder updates the report list.
	/// </summary>
	public class frmReportTemplate : Form
	{
		/// <summary>
		/// Items of the source combo box; InsertFieldList maps each name to an object of the
		/// current document, and any other name falls through to the drawing information.
		/// </summary>
		private static readonly string[] Sources = { "Workspace", "Piece", "Weld", "Probes", "Beamsets" };

		/// <summary>
		/// Replaced as a whole by NewDocument and OpenTemplate, so a reference kept elsewhere goes
		/// stale after either call.
		/// </summary>
		public XmlDocument docTemplate;
		public event EventHandler Preview;
		public event EventHandler UpdateList;

		private IContainer components = null;
		private ToolStrip toolbar;
		private ListBox lstSections;
		private ComboBox cboSource;
		private TextBox txtHTML;
		private SplitContainer split;
		/// <summary>
		/// An empty name means the template has never been saved; Save then asks for a file even
		/// without Save As.
		/// </summary>
		private string _fileName = "";
		/// <summary>
		/// While true, the list, combo and text handlers do nothing, so filling the controls from
		/// the document never writes half-loaded values back.
		/// </summary>
		private bool _loading;

		public frmReportTemplate()
		{
			InitializeComponent();
			StaticLocalization.LocalizeControls(this, null);
			StaticLocalization.LocalizeComponents(components);
			NewDocument();
		}

		private void InitializeComponent()
		{
			components = new Container();
			toolbar = new ToolStrip();
			lstSections = new ListBox();
			cboSource = new ComboBox();
			txtHTML = new TextBox();
			split = new SplitContainer();
			SuspendLayout();

			toolbar.Dock = DockStyle.Top;
			toolbar.Items.Add("New", null, (o, e) => NewDocument());
			toolbar.Items.Add("Save", null, (o, e) => Save(false));
			toolbar.Items.Add("Save As...", null, (o, e) => Save(true));
			toolbar.Items.Add(new ToolStripSeparator());
			toolbar.Items.Add("Add Section", null, (o, e) => AddSection());
			toolbar.Items.Add("Remove Section", null, (o, e) => RemoveSection());
			toolbar.Items.Add("Insert Field List", null, (o, e) => InsertFieldList());
			toolbar.Items.Add(new ToolStripSeparator());
			toolbar.Items.Add("Preview", null, (o, e) => Preview?.Invoke(this, EventArgs.Empty));

			lstSections.Dock = DockStyle.Fill;
			lstSections.SelectedIndexChanged += (o, e) => ShowSection();
			cboSource.Dock = DockStyle.Top;
			cboSource.DropDownStyle = ComboBoxStyle.DropDownList;
			cboSource.Items.AddRange(Sources);
			cboSource.SelectedIndexChanged += (o, e) => { if (!_loading && SelectedSection != null) { SelectedSection.SetAttribute("Source", cboSource.Text); RefreshSectionList(); } };
			txtHTML.Dock = DockStyle.Fill;
			txtHTML.Multiline = true;
			txtHTML.ScrollBars = ScrollBars.Both;
			txtHTML.WordWrap = false;
			txtHTML.Font = new Font(FontFamily.GenericMonospace, 9F);
			txtHTML.TextChanged += (o, e) => { if (!_loading && SelectedSection != null) SetSectionText(SelectedSection, txtHTML.Text); };

			split.Dock = DockStyle.Fill;
			split.SplitterDistance = 160;
			split.Panel1.Controls.Add(lstSections);
			split.Panel2.Controls.Add(txtHTML);
			split.Panel2.Controls.Add(cboSource);

			Text = "Report Template";
			ClientSize = new Size(820, 560);
			ShowInTaskbar = false;
			Controls.Add(split);
			Controls.Add(toolbar);
			FormClosing += (o, e) =>
			{
				// The report window keeps this editor; closing it only hides it.
				if (e.CloseReason == CloseReason.UserClosing)
				{
					e.Cancel = true;
					Hide();
				}
			};
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// A template with one Workspace section holding the built-in report page.
		/// </summary>
		public void NewDocument()
		{
			docTemplate = new XmlDocument();
			XmlElement root = docTemplate.CreateElement("Report");
			root.SetAttribute("Name", "New Report");
			docTemplate.AppendChild(root);
			XmlElement section = docTemplate.CreateElement("HTML");
			section.SetAttribute("Source", "Workspace");
			SetSectionText(section, Properties.Resources.ReportTemplate);
			root.AppendChild(section);
			_fileName = "";
			RefreshSectionList();
		}

		public void OpenTemplate(string FileName)
		{
			docTemplate = new XmlDocument();
			// With no resolver, loading does not fetch external DTDs or entities named in the
			// file.
			docTemplate.XmlResolver = null;
			docTemplate.Load(FileName);
			_fileName = FileName;
			RefreshSectionList();
		}

		private XmlElement SelectedSection
		{
			get
			{
				if (lstSections.SelectedIndex < 0) return null;
				// The list shows the HTML children in document order, so the list index is also
				// their index in this node list.
				return docTemplate.DocumentElement.SelectNodes("HTML")[lstSections.SelectedIndex] as XmlElement;
			}
		}

		private void RefreshSectionList()
		{
			// Keeps the selection across the rebuild: with the third of three sections selected
			// and one removed, Min(2, 1) selects the new last one; with nothing selected it starts
			// at 0.
			int selected = Math.Max(0, lstSections.SelectedIndex);
			// Clearing and refilling the list raises SelectedIndexChanged, which must not reach
			// ShowSection halfway through.
			_loading = true;
			lstSections.Items.Clear();
			int n = 1;
			foreach (XmlElement section in docTemplate.DocumentElement.SelectNodes("HTML"))
				lstSections.Items.Add(n++ + ". " + SourceOf(section));
			_loading = false;
			if (lstSections.Items.Count > 0)
				lstSections.SelectedIndex = Math.Min(selected, lstSections.Items.Count - 1);
			// Called directly because setting the same index again raises no event, and an empty
			// list still has to disable the editors.
			ShowSection();
			Text = "Report Template" + (_fileName == "" ? "" : " - " + Path.GetFileNameWithoutExtension(_fileName));
		}

		private void ShowSection()
		{
			if (_loading) return;
			_loading = true;
			XmlElement section = SelectedSection;
			cboSource.Enabled = txtHTML.Enabled = section != null;
			cboSource.Text = section == null ? "" : SourceOf(section);
			txtHTML.Text = section?.InnerText ?? "";
			_loading = false;
		}

		/// <summary>
		/// A section without a Source is filled from the document information.
		/// </summary>
		private static string SourceOf(XmlElement section)
		{
			string source = section.GetAttribute("Source");
			return source == "" ? "Workspace" : source;
		}

		private void SetSectionText(XmlElement section, string html)
		{
			section.RemoveAll();
			string source = section.GetAttribute("Source");
			if (source != "") section.SetAttribute("Source", source);
			// The text is stored as a CDATA section, so the HTML's tags stay plain text and are
			// not parsed as XML nodes.
			section.AppendChild(docTemplate.CreateCDataSection(html));
		}

		private void AddSection()
		{
			XmlElement section = docTemplate.CreateElement("HTML");
			section.SetAttribute("Source", "Workspace");
			docTemplate.DocumentElement.AppendChild(section);
			RefreshSectionList();
			// Selecting the new, empty section raises SelectedIndexChanged, which shows it in the
			// editors.
			lstSections.SelectedIndex = lstSections.Items.Count - 1;
		}

		private void RemoveSection()
		{
			XmlElement section = SelectedSection;
			if (section == null) return;
			docTemplate.DocumentElement.RemoveChild(section);
			RefreshSectionList();
		}

		/// <summary>
		/// Inserts a table of every field the section's object offers, each with its tag.
		/// </summary>
		private void InsertFieldList()
		{
			XmlElement section = SelectedSection;
			if (section == null) return;
			object source;
			switch (SourceOf(section))
			{
				case "Piece": source = Controller.Document.SubjectPiece; break;
				case "Weld": source = Controller.Document.SubjectPiece.AdvancedWeldBevel; break;
				// Uses the first conventional probe; with none the source stays null and nothing
				// is inserted.
				case "Probes": source = Controller.Document.Probes.Count > 0 ? Controller.Document.Probes[0] : null; break;
				case "Beamsets":
					source = null;
					foreach (var probe in Controller.Document.PAProbes)
						foreach (var beamset in probe.Beamsets) { source = beamset; break; }
					break;
				default: source = Controller.Document.DrawingInfo; break;
			}
			if (source == null) return;
			// Replaces the current selection in the editor; the TextChanged handler then copies
			// the new text into the section.
			txtHTML.SelectedText = ReportService.BuildObjectTable(source);
		}

		private void Save(bool saveAs)
		{
			if (saveAs || _fileName == "")
			{
				using (var dlg = new SaveFileDialog())
				{
					dlg.InitialDirectory = Controller.ReportTemplatePath();
					dlg.Filter = "Report Template (*.btr)|*.btr";
					dlg.DefaultExt = "btr";
					dlg.FileName = _fileName == "" ? "" : Path.GetFileName(_fileName);
					// Cancelling leaves both the file name and the file on disk unchanged.
					if (dlg.ShowDialog(this) != DialogResult.OK) return;
					_fileName = dlg.FileName;
				}
			}
			// The Name attribute follows the file name, so saving as "Weld Summary.btr" stores
			// "Weld Summary".
			docTemplate.DocumentElement.SetAttribute("Name", Path.GetFileNameWithoutExtension(_fileName));
			docTemplate.Save(_fileName);
			RefreshSectionList();
			// Raised after every successful save, whether or not the file is new.
			UpdateList?.Invoke(this, EventArgs.Empty);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
	}
}

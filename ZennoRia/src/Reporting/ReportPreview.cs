using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using ZennoRia.PA;
using ZennoRia.UTObjects;

namespace ZennoRia.Reporting
{
	/// <summary>
	/// Shows a report: a template's sections filled with the workspace's values (ReportService
	/// "[[Property]]" tags), in a browser that also prints, previews and saves it.
	/// A template (.btr) is XML: &lt;Report Name="..."&gt; with &lt;HTML Source="..."&gt; sections
	/// whose text is HTML. Source is Workspace (document information, the default), Piece, Weld,
	/// Probes (the section repeated for each probe) or Beamsets (repeated for each phased-array
	/// beamset).
	/// The control keeps the HTML it shows and saves it itself: Mono's browser keeps no text and
	/// has no Save As.
	/// </summary>
	public class ReportPreview : UserControl
	{
		private WebBrowser browser;
		private string html = "";

		public ReportPreview()
		{
			browser = new WebBrowser();
			browser.Dock = DockStyle.Fill;
			browser.AllowWebBrowserDrop = false;
			browser.IsWebBrowserContextMenuEnabled = false;
			Controls.Add(browser);
		}

		public string DocumentText
		{
			get { return html; }
			set { html = value; browser.DocumentText = value; }
		}

		public void BuildReport(XmlDocument template)
		{
			DocumentText = BuildHTML(template);
		}

		/// <summary>
		/// The report's HTML from a template, with the current workspace's values.
		/// </summary>
		public static string BuildHTML(XmlDocument template)
		{
			ReportService.CopyCompanyLogo();
			Document doc = Controller.Document;
			var html = new StringBuilder();
			foreach (XmlElement section in template.DocumentElement.SelectNodes("HTML"))
			{
				string source = section.GetAttribute("Source");
				string text = section.InnerText;
				switch (source)
				{
					case "Piece":
						html.Append(ReportService.FillHTML(text, doc.SubjectPiece));
						break;
					case "Weld":
						html.Append(ReportService.FillHTML(text, doc.SubjectPiece.AdvancedWeldBevel));
						break;
					case "Probes":
						foreach (ProbeBase probe in doc.Probes)
							html.Append(ReportService.FillHTML(text, probe));
						break;
					case "Beamsets":
						foreach (PAProbe probe in doc.PAProbes)
							foreach (PABeamset beamset in probe.Beamsets)
								html.Append(ReportService.FillHTML(text, beamset));
						break;
					default:
						html.Append(ReportService.FillHTML(text, doc.DrawingInfo));
						break;
				}
			}
			return html.ToString();
		}

		public void ShowPageSetupDialog()
		{
			browser.ShowPageSetupDialog();
		}

		public void ShowPrintPreviewDialog()
		{
			browser.ShowPrintPreviewDialog();
		}

		public void ShowSaveAsDialog()
		{
			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.Filter = "HTML (*.html)|*.html";
				dialog.DefaultExt = "html";
				if (dialog.ShowDialog(this) == DialogResult.OK)
					File.WriteAllText(dialog.FileName, html);
			}
		}

		public void ShowPrintDialog()
		{
			browser.ShowPrintDialog();
		}
	}
}

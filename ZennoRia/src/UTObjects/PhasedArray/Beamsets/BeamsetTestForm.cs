/*
 * Shows the XML a beamset writes, as text in a read-only monospace box. Setup stores the beamset
 * and fills the box, and Refresh rebuilds the same text so that later edits show up.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using ZennoRia.PA;

namespace ZennoRia.UTObjects.PhasedArray.Beamsets
{
	/// <summary>
	/// Debug view of a beamset: its workspace XML (the values the file stores, computed ones
	/// included), refreshed on demand.
	/// </summary>
	public class BeamsetTestForm : Form
	{
		private PABeamset _beamset;
		private TextBox txtXml;
		private ToolStrip toolbar;

		public BeamsetTestForm()
		{
			txtXml = new TextBox() { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 9F) };
			toolbar = new ToolStrip() { Dock = DockStyle.Top };
			toolbar.Items.Add("Refresh", null, (o, e) => ShowBeamset());
			Controls.Add(txtXml);
			// The toolbar is added after the fill-docked box, so it takes the top edge first and
			// the box fills the rest.
			Controls.Add(toolbar);
			Text = "Beamset Test";
			ClientSize = new Size(600, 500);
		}

		public void Setup(PABeamset beamset)
		{
			_beamset = beamset;
			ShowBeamset();
		}

		private void ShowBeamset()
		{
			// A new document is made for each refresh, with the beamset's node as its root. It is
			// turned into text through a StringWriter.
			var doc = new XmlDocument();
			doc.AppendChild(_beamset.BuildXMLNode(doc));
			using (var writer = new System.IO.StringWriter())
			{
				doc.Save(writer);
				txtXml.Text = writer.ToString();
			}
		}
	}
}

/*
 * Holds a workspace's title-block, report and instrument fields with the values a new workspace
 * starts with, and moves them to and from attributes of one XML element. PopulateXMLNode writes
 * every field as a named attribute. ParseXMLNode reads each one back, keeping the current value
 * when an attribute is missing. Clone and CopyFrom duplicate the fields, and each gives the target
 * its own or existing WorkspaceLogo object.
 */
using System.ComponentModel;
using System.Drawing;
using System.Xml;

using SYTAREX.Services;
using ZennoRia.Modules.FocalLaw;

namespace ZennoRia
{
	/// <summary>
	/// The workspace's document information: title-block and report fields, the instrument the
	/// inspection is planned for, and the focal law focus mode. Stored as attributes of the
	/// workspace's root element.
	/// </summary>
	public class WorkspaceInformation
	{
		/// <summary>
		/// A field, not a property: reports turn it into the logo image.
		/// </summary>
		public WorkspaceLogo CompanyLogo = new WorkspaceLogo();

		/// <summary>
		/// Category and DisplayName group and label these properties where a property grid shows
		/// them.
		/// </summary>
		[Category("Document")]
		public string Title { get; set; } = "";
		[Category("Document")]
		public string Description { get; set; } = "";
		[Category("Document")]
		public string JobNumber { get; set; } = "";
		[Category("Document")]
		public string Location { get; set; } = "";
		[Category("Document")]
		public string Author { get; set; } = "";
		[Category("Document"), DisplayName("Author Certification")]
		public string AuthorCertification { get; set; } = "";
		[Category("Document")]
		public string Owner { get; set; } = "";

		[Category("Instrument"), DisplayName("Manufacturer")]
		public string InstrumentManufacturer { get; set; } = "";
		[Category("Instrument"), DisplayName("Model")]
		public string InstrumentModel { get; set; } = "";
		/// <summary>
		/// These channel counts are what a new workspace starts with, and they are what
		/// ParseXMLNode keeps when the attribute is absent.
		/// </summary>
		[Category("Instrument"), DisplayName("PA Channels")]
		public int InstrumentPAChannels { get; set; } = 128;
		[Category("Instrument"), DisplayName("Focal Law Channels")]
		public int InstrumentLawChannels { get; set; } = 32;
		[Category("Instrument"), DisplayName("UT Channels")]
		public int InstrumentUTChannels { get; set; } = 4;
		[Category("Instrument"), DisplayName("Focus Mode")]
		public FocusModes FocusMode { get; set; } = FocusModes.Standard;

		public void PopulateXMLNode(XmlElement node)
		{
			sytarexXML.AddAttribute(node, "Title", Title);
			sytarexXML.AddAttribute(node, "Description", Description);
			sytarexXML.AddAttribute(node, "JobNumber", JobNumber);
			sytarexXML.AddAttribute(node, "Location", Location);
			sytarexXML.AddAttribute(node, "Author", Author);
			sytarexXML.AddAttribute(node, "AuthorCertification", AuthorCertification);
			sytarexXML.AddAttribute(node, "Owner", Owner);
			sytarexXML.AddAttribute(node, "InstrumentManufacturer", InstrumentManufacturer);
			sytarexXML.AddAttribute(node, "InstrumentModel", InstrumentModel);
			sytarexXML.AddAttribute(node, "InstrumentPAChannels", InstrumentPAChannels);
			sytarexXML.AddAttribute(node, "InstrumentLawChannels", InstrumentLawChannels);
			sytarexXML.AddAttribute(node, "InstrumentUTChannels", InstrumentUTChannels);
			// The enum is written as its member name, and GetAttributeEnum reads that name back in
			// ParseXMLNode.
			sytarexXML.AddAttribute(node, "FocusMode", FocusMode.ToString());
			// The logo attribute is written only when there is an image, so a workspace without a
			// logo has no CompanyLogo attribute.
			if (CompanyLogo.Image != null)
				sytarexXML.AddAttribute(node, "CompanyLogo", sytarexXML.BitmapToBase64(CompanyLogo.Image, System.Drawing.Imaging.ImageFormat.Png));
		}

		/// <summary>
		/// A missing attribute keeps the value a new workspace has.
		/// </summary>
		public void ParseXMLNode(XmlElement node)
		{
			// Each read falls back to the property's current value. Parsing into a fresh instance
			// therefore yields the defaults for missing attributes, while parsing into a used
			// instance keeps its earlier values.
			Title = node.GetAttributeString("Title", Title);
			Description = node.GetAttributeString("Description", Description);
			JobNumber = node.GetAttributeString("JobNumber", JobNumber);
			Location = node.GetAttributeString("Location", Location);
			Author = node.GetAttributeString("Author", Author);
			AuthorCertification = node.GetAttributeString("AuthorCertification", AuthorCertification);
			Owner = node.GetAttributeString("Owner", Owner);
			InstrumentManufacturer = node.GetAttributeString("InstrumentManufacturer", InstrumentManufacturer);
			InstrumentModel = node.GetAttributeString("InstrumentModel", InstrumentModel);
			InstrumentPAChannels = node.GetAttributeInt("InstrumentPAChannels", InstrumentPAChannels);
			InstrumentLawChannels = node.GetAttributeInt("InstrumentLawChannels", InstrumentLawChannels);
			InstrumentUTChannels = node.GetAttributeInt("InstrumentUTChannels", InstrumentUTChannels);
			FocusMode = node.GetAttributeEnum("FocusMode", FocusMode);
			// An absent logo attribute reads as "", which clears any image held before parsing
			// rather than keeping it.
			string logo = node.GetAttributeString("CompanyLogo", "");
			CompanyLogo.Image = logo == "" ? null : sytarexXML.BitmapFromBase64(logo);
		}

		public WorkspaceInformation Clone()
		{
			// MemberwiseClone copies the strings, counts and focus mode but would share the
			// CompanyLogo field. Giving the clone its own WorkspaceLogo means setting its image
			// leaves the original's logo unchanged, though both still point at the same Image
			// object at first.
			var info = (WorkspaceInformation)MemberwiseClone();
			info.CompanyLogo = new WorkspaceLogo() { Image = CompanyLogo.Image };
			return info;
		}

		public void CopyFrom(WorkspaceInformation info)
		{
			Title = info.Title;
			Description = info.Description;
			JobNumber = info.JobNumber;
			Location = info.Location;
			Author = info.Author;
			AuthorCertification = info.AuthorCertification;
			Owner = info.Owner;
			InstrumentManufacturer = info.InstrumentManufacturer;
			InstrumentModel = info.InstrumentModel;
			InstrumentPAChannels = info.InstrumentPAChannels;
			InstrumentLawChannels = info.InstrumentLawChannels;
			InstrumentUTChannels = info.InstrumentUTChannels;
			FocusMode = info.FocusMode;
			// The image is assigned into the existing CompanyLogo instead of replacing that
			// object, so anything holding this CompanyLogo sees the new image.
			CompanyLogo.Image = info.CompanyLogo.Image;
		}
	}
}

/*
 * Holds one inspection workspace (subject piece, calibration block, probes, defects, drawing set,
 * zonal and OnScale settings) and converts it to and from one XML string. The constructor creates
 * only the two pieces, so New must run before saving or loading, because both paths use the other
 * parts without null checks. Saving writes each part through its own save method in a fixed order.
 * Loading reads the root attributes, then hands each child element to the matching part by name.
 * GetSingleBeamsetWorkspaceXML builds a smaller XML that covers only the probes holding one
 * beamset.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Xml;
using MiraRa;
using SYTAREX.Services;
using ZennoRia.CalBlock;
using ZennoRia.Defects;
using ZennoRia.Modules.OnScale;
using ZennoRia.PA;
using ZennoRia.PublicAPI;
using ZennoRia.TOFD;
using ZennoRia.UTObjects;
using ZennoRia.UTObjects.Base;
using ZennoRia.UTObjects.Traditional;

namespace ZennoRia {
	public class Document : IWorkspace {
		public SubjectPiece SubjectPiece;
		internal CalBlockPiece CalBlock;
		public PieceBase CurrentPiece;
		public WorkspaceInformation DrawingInfo;
		public DefectCollection Defects;
		public DrawingSet DrawingSet;
		public ZonalCalBlock ZonalCalBlock;
		public ZonalSolverOptions ZonalSolverOptions;
		public OnScaleSettings OnScaleSettings;
		private bool _changed;
		public List<ProbeBase> Probes=new List<ProbeBase>();
		/// <summary>
		/// Raw inner XML of the InspectionWare element: copied verbatim on load and written back as
		/// InnerXml on save, so an empty string gives an empty element.
		/// </summary>
		private string _XMLInspectionWare="";

		internal Document() {
			CurrentPiece=SubjectPiece=new SubjectPiece();
			CalBlock=new CalBlockPiece();
		}

		public bool Changed {
			get { return _changed; }
			set { _changed=value; }
		}

		public PieceTypeEnum PieceMode {
			get { return SubjectPiece.PieceMode; }
			set { SubjectPiece.PieceMode=value; }
		}

		public IPiece Piece {
			get { return SubjectPiece; }
		}

		/// <summary>
		/// Filters Probes lazily by runtime type, so each enumeration reflects the list at that
		/// moment; changing Probes while enumerating makes the List enumerator throw.
		/// </summary>
		public IEnumerable<UTProbe> UTProbes {
			get {
				foreach(ProbeBase probe in Probes) {
					if(probe is UTProbe utProbe)
						yield return utProbe;
				}
			}
		}

		public IEnumerable<PAProbe> PAProbes {
			get {
				foreach(ProbeBase probe in Probes) {
					if(probe is PAProbe paProbe)
						yield return paProbe;
				}
			}
		}

		/// <summary>
		/// PA and DUALPA both create a PAProbe and differ only in wedge type; the result is
		/// appended, so call order sets the order in Probes and in the saved XML.
		/// </summary>
		public ProbeBase AddProbe(ProbeTypes probeType) {
			ProbeBase probe=null;
			if(probeType==ProbeTypes.PA)
				probe=new PAProbe(WedgeTypes.Standard);
			else if(probeType==ProbeTypes.DUALPA)
				probe=new PAProbe(WedgeTypes.DLA);
			else if(probeType==ProbeTypes.UT)
				probe=new UTProbe();
			else if(probeType==ProbeTypes.TOFD)
				probe=new TOFDProbe();
			Probes.Add(probe);
			return probe;
		}

		/// <summary>
		/// Only PA probes whose Beamsets contain this beamset get a Probe element; if none match,
		/// the result is an empty Workspace root.
		/// </summary>
		public XmlDocument GetSingleBeamsetWorkspaceXML(PABeamset beamset) {
			// A null result picks the plain branch, which writes one Beam element per beam, keyed
			// by BeamIndex.
			PABeamsetZonal zonalBeamset=beamset as PABeamsetZonal;
			XmlDocument doc=new XmlDocument();
			XmlElement workspace=doc.CreateElement("Workspace");
			foreach(PAProbe probe in Probes.OfType<PAProbe>().Where(p => p.Beamsets.Contains(beamset))) {
				XmlElement probeNode=doc.CreateElement("Probe");
				workspace.AppendChild(probeNode);
				XMLExtensions.AddAttribute(probeNode,"Label",probe.Name);
				XmlElement beamsetNode=doc.CreateElement("Beamset");
				probeNode.AppendChild(beamsetNode);
				XMLExtensions.AddAttribute(beamsetNode,"Label",beamset.Label);
				XmlElement beamsNode=doc.CreateElement("Beams");
				beamsetNode.AppendChild(beamsNode);
				if(zonalBeamset==null) {
					foreach(PABeam beam in beamset.Beams) {
						XmlElement beamNode=doc.CreateElement("Beam");
						beamsNode.AppendChild(beamNode);
						XMLExtensions.AddAttribute(beamNode,"BeamIndex",beam.BeamIndex);
					}
				} else {
					foreach(PABeamZonal zonalBeam in zonalBeamset.Beams) {
						// Zonal beams are written as nested Beamset elements inside Beams,
						// carrying Label and ZoneName instead of a beam index.
						XmlElement zoneNode=doc.CreateElement("Beamset");
						beamsNode.AppendChild(zoneNode);
						XMLExtensions.AddAttribute(zoneNode,"Label",zonalBeam.Label);
						XMLExtensions.AddAttribute(zoneNode,"ZoneName",zonalBeam.ZoneName);
					}
				}
			}
			doc.AppendChild(workspace);
			return doc;
		}

		internal string BuildWorkspaceXML() {
			XmlDocument doc=new XmlDocument();
			XmlElement workspace=doc.CreateElement("Workspace");
			sytarexXML.AddAttribute(workspace,"Version",Controller.SoftwareVersion);
			sytarexXML.AddAttribute(workspace,"SchemaVersion",Controller.SchemaVersion);
			sytarexXML.AddAttribute(workspace,"BuildVersion",FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).ProductVersion);
			DrawingInfo.PopulateXMLNode(workspace);
			workspace.AppendChild(OnScaleSettings.XMLSave(doc));
			XmlElement inspectionWare=doc.CreateElement("InspectionWare");
			inspectionWare.InnerXml=_XMLInspectionWare;
			workspace.AppendChild(inspectionWare);
			// The piece mode is stored as its integer enum value; the setter casts it back,
			// defaulting to 0.
			sytarexXML.AddAttribute(workspace,"CustomPiece",(int)SubjectPiece.PieceMode);
			XmlElement pieceNode=SubjectPiece.BuildXMLNode(doc);
			workspace.AppendChild(pieceNode);
			workspace.AppendChild(CalBlock.BuildXMLNode(doc));
			// Reads back the values just written into the piece node; for example, Thickness 10
			// and ID 100 give PipeDiameter 10*2+100 = 120.
			double thickness=sytarexXML.GetAttributeDouble(pieceNode,"Thickness");
			double innerDiameter=sytarexXML.GetAttributeDouble(pieceNode,"ID");
			XMLExtensions.AddAttribute(workspace,"PipeDiameter",thickness*2d+innerDiameter);
			XMLExtensions.AddAttribute(workspace,"WallThickness",thickness);
			foreach(ProbeBase probe in Probes)
				workspace.AppendChild(probe.BuildXMLNode(doc));
			XmlElement layers=sytarexXML.AddElement(workspace,"Layers");
			SubjectPiece.SideViewGeometryLayers.XMLSave(layers);
			layers=sytarexXML.AddElement(workspace,"RedlinesTop");
			SubjectPiece.TopViewGeometryLayers.XMLSave(layers);
			layers=sytarexXML.AddElement(workspace,"CalBlockSideViewGeometryLayers");
			CalBlock.SideViewGeometryLayers.XMLSave(layers);
			layers=sytarexXML.AddElement(workspace,"CalBlockTopViewGeometryLayers");
			CalBlock.TopViewGeometryLayers.XMLSave(layers);
			// Workspace becomes the root element here, and the elements appended below still land
			// inside it. The order of children written here is the order a reader of the file
			// sees.
			doc.AppendChild(workspace);
			workspace.AppendChild(Defects.XMLSave(doc));
			workspace.AppendChild(ZonalCalBlock.BuildXMLNode(doc));
			workspace.AppendChild(ZonalSolverOptions.XMLSave(doc));
			DrawingSet.XmlSave(workspace);
			return doc.OuterXml;
		}

		public string WorkspaceXML {
			get { return BuildWorkspaceXML(); }
			set {
				XmlDocument doc=new XmlDocument();
				doc.LoadXml(value);
				// Treats doc.FirstChild as the Workspace root; a missing SchemaVersion becomes 0
				// and is stored on Controller for the part loaders.
				Controller.CurrentSchemaVersion=XMLExtensions.GetAttributeInt(doc.FirstChild,"SchemaVersion",0);
				SubjectPiece.PieceMode=(PieceTypeEnum)sytarexXML.GetAttributeInt(doc.FirstChild,"CustomPiece",0);
				DrawingInfo.ParseXMLNode((XmlElement)doc.FirstChild);
				// Names are matched case-insensitively, and elements with unknown names are
				// ignored.
				foreach(XmlElement node in doc.FirstChild) {
					if(string.Compare(node.Name,"Piece",true)==0) {
						SubjectPiece.ParseXMLNode(node);
					} else if(string.Compare(node.Name,"CalBlockPiece",true)==0) {
						CalBlock.ParseXMLNode(node);
					} else if(string.Compare(node.Name,"InspectionWare",true)==0) {
						_XMLInspectionWare=node.InnerXml;
					} else if(string.Compare(node.Name,"Probe",true)==0) {
						ProbeBase probe=null;
						string type=XMLExtensions.GetAttributeString(node,"Type","PA");
						if(type=="PA") probe=AddProbe(ProbeTypes.PA);
						if(type=="DUALPA") probe=AddProbe(ProbeTypes.DUALPA);
						if(type=="TOFD") probe=AddProbe(ProbeTypes.TOFD);
						if(type=="UT") probe=AddProbe(ProbeTypes.UT);
						if(probe!=null) probe.ParseXMLNode(node);
					} else if(string.Compare(node.Name,"Layers",true)==0) {
						SubjectPiece.SideViewGeometryLayers.XMLLoad(node);
					} else if(string.Compare(node.Name,"RedlinesTop",true)==0) {
						SubjectPiece.TopViewGeometryLayers.XMLLoad(node);
					} else if(string.Compare(node.Name,"PieceGeoemtries",true)==0) {
						// PieceGeoemtries and Redlines load into the same side-view layers as
						// Layers, so a file holding several of them loads each one in document
						// order.
						SubjectPiece.SideViewGeometryLayers.XMLLoad(node);
					} else if(string.Compare(node.Name,"Redlines",true)==0) {
						SubjectPiece.SideViewGeometryLayers.XMLLoad(node);
					} else if(string.Compare(node.Name,"DefectCollection",true)==0) {
						Defects.XMLLoad(node);
					} else if(string.Compare(node.Name,"CalBlockSideViewGeometryLayers",true)==0) {
						CalBlock.SideViewGeometryLayers.XMLLoad(node);
					} else if(string.Compare(node.Name,"CalBlockTopViewGeometryLayers",true)==0) {
						CalBlock.TopViewGeometryLayers.XMLLoad(node);
					} else if(string.Compare(node.Name,"ZonalSolverOptions",true)==0) {
						ZonalSolverOptions.XMLLoad(node);
					} else if(string.Compare(node.Name,"ZonalCalBlock",true)==0) {
						ZonalCalBlock.XMLNodeLoad(node);
					} else if(string.Compare(node.Name,"OnScale",true)==0) {
						OnScaleSettings.XMLLoad(node);
					} else if(string.Compare(node.Name,"CalBlock",true)==0) {
						// CalBlock and ZonalCalBlock both load into ZonalCalBlock, whereas
						// CalBlockPiece fills the CalBlock field.
						ZonalCalBlock.XMLNodeLoad(node);
					} else if(string.Compare(node.Name,"DrawingSet",true)==0) {
						DrawingSet.XmlLoad(node);
					}
				}
			}
		}

		/// <summary>
		/// Resets every part of the workspace and clears the Controller's shared transducer-face
		/// lists and geometry, so no data from a previous document is carried over.
		/// </summary>
		public void New() {
			Defects=new DefectCollection();
			Controller.TransducerFaces=new List<esgLine>();
			Controller.PATransducerFaces=new List<esgLine>();
			Controller.UTTransducerFaces=new List<esgLine>();
			Controller.AllGeometry=null;
			Probes.Clear();
			Defects.Reset();
			DrawingSet=new DrawingSet();
			ZonalCalBlock=new ZonalCalBlock();
			SubjectPiece.SideViewGeometryLayers.Clear();
			SubjectPiece.TopViewGeometryLayers.Clear();
			CalBlock.SideViewGeometryLayers.Clear();
			CalBlock.TopViewGeometryLayers.Clear();
			PieceMode=PieceTypeEnum.Plate;
			DrawingInfo=new WorkspaceInformation();
			// Author, certification and owner come from saved application settings; Author falls
			// back to the current Windows user name.
			DrawingInfo.Author=sytarexRegistry.AppSetting.Load("DefaultAuthor",Environment.UserName,"");
			DrawingInfo.AuthorCertification=sytarexRegistry.AppSetting.Load("DefaultAuthorCertification","","");
			DrawingInfo.Owner=sytarexRegistry.AppSetting.Load("DefaultOwner","","");
			ZonalSolverOptions=new ZonalSolverOptions();
			ZonalCalBlock=new ZonalCalBlock();
			// The pieces are replaced after their layers were cleared above, so later code sees
			// fresh SubjectPiece and CalBlock objects.
			SubjectPiece=new SubjectPiece();
			CalBlock=new CalBlockPiece();
			OnScaleSettings=new OnScaleSettings();
			// Called last, after every field has been reassigned.
			Controller.OnNewDocument();
		}
	}
}

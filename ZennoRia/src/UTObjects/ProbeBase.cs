/*
 * Holds the shared state of a probe: an optional wedge and a transducer, their placement (front
 * and side position, front Y, offset, transverse and wedge front angles, mirroring, pin and wedge
 * modes) and the drawing display flags. Subclasses supply the 3D model, the front-bottom matrices,
 * rendering and the properties form. This class saves and restores its state as XML through
 * PopulateXMLNode and ParseXMLNode, either through file dialogs or as strings. The properties form
 * is created by LoadProbePropertiesForm, shown by ShowProbeProperties and refreshed by the Update
 * methods unless DisableUpdates is set. The transform factories map side view and top view points
 * and graphics into the 3D world and back. When Is2DModeForSideView holds, they pass points
 * through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiraRa;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Drawing.Drawing2D;
using MathNet.Numerics.Integration;
using MathNet.Numerics;
using ZennoRia.UTObjects.Base;
using MathNet.Numerics.LinearAlgebra.Double;
using MathUtils;
using SYTAREX.Services;
using SYTAREX.UI.Popups;

namespace ZennoRia.UTObjects
{
	public abstract class ProbeBase : btBase, IDisposable
	{

		public float _wedgeFrontAngle = 0.0f;
		public float _transverseAngle = 0.0f;
		private TransverseAngleOrigins _transverseAngleUIOrigin = TransverseAngleOrigins.Weld;
		/// <summary>
		/// A new probe starts at front position -20, while ParseXMLNode falls back to 0 when the
		/// attribute is missing.
		/// </summary>
		public float _frontPosition = -20.0f;
		public float _sidePosition = 0.0f;
		public bool _mirrored = false;
		public ProbePinModes _pinMode = ProbePinModes.PinNone;
		public ProbeWedgeModes _wedgeMode = ProbeWedgeModes.Wedge;
		protected WedgeBase _Wedge;
		protected TransducerBase _Transducer;
		public float _offsetAngle;
		public float _frontY;
		private string _name;
		public bool ShowDimsWedge;
		public bool ShowTransducerPartNumber;
		public bool ShowWedgePartNumber;
		private bool _displayOnDrawing = true;
		/// <summary>
		/// Stays null until the subclass's LoadProbePropertiesForm creates it, and is null again
		/// after Delete.
		/// </summary>
		protected ProbePropertiesForm _propertiesForm;

		public bool ShowDimPosition = true;
		public bool ShowProbeLabel = true;
		public bool RenderHighTemp = false;
		public bool IsSelected = false;
		internal bool OverrideDimDisplay = false;
		/// <summary>
		/// When true, UpdateReadoutUnits, UpdateProbeProperties, UpdateCalculatedProperties and
		/// UpdatePropertyBounds return without touching the properties form.
		/// </summary>
		public bool DisableUpdates = false;

		public string DefaultTXTransducerFace = "Left";
		public ProbeBase() : base()
		{
			// Hide3DExtrusions is inherited, and every new probe starts with it set to true.
			Hide3DExtrusions = true;
		}

	

		public abstract ZennoRia.UTObjects.Base3D.IProbe3D Probe3D { get; }

		/// <summary>
		/// Takes a snapshot of the placement values and the display flags as two separate config
		/// objects. Later changes to the probe do not alter the returned pair.
		/// </summary>
		public (ProbeBaseConfig config, ProbeBaseDisplayConfig displayConfig) GetProbeBaseConfig() => (
			new ProbeBaseConfig
			{
				_wedgeFrontAngle = WedgeFrontAngle,
				_transverseAngle = TransverseAngle,
				_transverseAngleUIOrigin = this._transverseAngleUIOrigin,
				_offsetAngle = this._offsetAngle,
				_frontPosition = this._frontPosition,
				_frontY = this._frontY,
				SidePosition = _sidePosition,
				Mirrored = this._mirrored,
				_pinMode = this._pinMode,
				_wedgeMode = this._wedgeMode,
				_name = this.Name,
				DefaultTXTransducerFace = this.DefaultTXTransducerFace,
				RenderHighTemp = this.RenderHighTemp
			},
			new ProbeBaseDisplayConfig
			{
				IsSelected = this.IsSelected,
				OverrideDimDisplay = this.OverrideDimDisplay,
				ShowDimPosition = this.ShowDimPosition,
				ShowDimsWedge = this.ShowDimsWedge,
				ShowProbeLabel = this.ShowProbeLabel,
				ShowTransducerPartNumber = this.ShowTransducerPartNumber,
				ShowWedgePartNumber = this.ShowWedgePartNumber,
				_displayOnDrawing = this._displayOnDrawing
			});

		public event BasicEventHandler ValueChanged;
		protected virtual void OnValueChanged()
		{
			// The null check skips the call when no handler is attached, so the event can be
			// raised before anything subscribes.
			if (ValueChanged != null)
				ValueChanged();
		}

		public bool DisplayOnDrawing
		{
			get
			{
				return (_displayOnDrawing);
			}
			// The hook runs on every assignment, even when the value is unchanged. Copy and
			// ParseXMLNode also set the value through this property, so subclasses see the hook
			// during copy and load.
			set
			{
				_displayOnDrawing = value;
				OnAfterDisplayOnDrawingChanged();
			}
		}
		/// <summary>
		/// Does nothing by default. Subclasses override it to react to visibility changes.
		/// </summary>
		protected virtual void OnAfterDisplayOnDrawingChanged()
		{ }

		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		public TransducerBase Transducer
		{
			get
			{
				return (_Transducer);
			}
			set
			{
				_Transducer = value;
			}
		}

		public WedgeBase Wedge
		{
			get
			{
				return _Wedge;
			}
			set
			{
				_Wedge = value;
			}
		}

		public float OffsetAngle
		{
			get
			{
				return (_offsetAngle);
			}
			set
			{
				_offsetAngle = value;
			}
		}

		public float TransverseAngle
		{
			get
			{
				return (_transverseAngle);
			}
			set
			{
				_transverseAngle = value;
			}
		}

		public TransverseAngleOrigins TransverseAngleUIOrigin
		{
			get
			{
				return (_transverseAngleUIOrigin);
			}
			set
			{
				_transverseAngleUIOrigin = value;
			}
		}

		public float WedgeFrontAngle
		{
			get
			{
				return (_wedgeFrontAngle);
			}
			set
			{
				_wedgeFrontAngle = value;
			}
		}

		public float FrontPosition
		{
			get
			{
				return (_frontPosition);
			}
			set
			{
				_frontPosition = value;
			}
		}

		/// <summary>
		/// Shifts the stored front position by the subject piece's Index. For example,
		/// FrontPosition -20 with Index 5 gives -15. The top view matrix uses this value, not the
		/// raw field.
		/// </summary>
		public float FrontPositionWithOffset => _frontPosition + Controller.Document.SubjectPiece.Index;

		public float FrontY
		{
			get
			{
				return this._frontY;
			}
			set
			{
				this._frontY = value;
			}
		}

		public float SidePosition
		{
			get
			{
				return (_sidePosition);
			}
			set
			{
				_sidePosition = value;
			}
		}

		public ProbePinModes PinMode
		{
			get
			{
				return (_pinMode);
			}
			set
			{
				_pinMode = value;
			}
		}


		public bool Mirrored
		{
			get
			{
				return (_mirrored);
			}
			set
			{
				_mirrored = value;
			}
		}

		public ProbeWedgeModes WedgeMode
		{
			get
			{
				return (_wedgeMode);
			}
			set
			{
				_wedgeMode = value;
			}
		}

		/// <summary>
		/// Both conditions are needed: a Wedge object with WedgeMode set to something else does not
		/// count, and neither does Wedge mode with a null Wedge.
		/// </summary>
		public bool HasWedge => (WedgeMode == ProbeWedgeModes.Wedge && Wedge != null);
		/// <summary>
		/// Pinning only counts on Axial pieces. On other piece types PinMode is stored but these
		/// two properties stay false.
		/// </summary>
		public bool IsODPinned => Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Axial && PinMode == ProbePinModes.PinOD;
		public bool IsIDPinned => Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Axial && PinMode == ProbePinModes.PinID;
		// when the probe is mirrored, we typically want to mirror the wedge/transducer as well
		// but when pinned to ID, the wedge/transducer should align to the bore profile
		public bool WedgeMirrored => IsIDPinned ? (!Mirrored) : (Mirrored);
		// wedge entities should flip in the y direction when mirrored, this field is used in the process of flipping the wedge
		public int Flip { get { return WedgeMirrored ? -1 : 1; } }

		/// <summary>
		/// Divides by 25.4. For example, the default FrontPosition of -20 gives about -0.787.
		/// </summary>
		public float FrontPositionIN => FrontPosition / 25.4f;
		public float FrontYIN => FrontY / 25.4f;
		public float SidePositionIN => SidePosition / 25.4f;

		

		/// <summary>
		/// Shows the form only if it is hidden. An already visible form is neither moved nor
		/// refreshed.
		/// </summary>
		public void ShowProbeProperties(Point Location)
		{
			LoadProbePropertiesForm();

			if (!_propertiesForm.Visible)
			{
				Rectangle bounds = Screen.FromControl(_propertiesForm).WorkingArea;

				// Clamps the form so its bottom stays inside the screen's working area. For
				// example, with Bottom 1040, height 400 and Y 800, the form moves up to Y 640. A
				// form taller than the area goes negative here and is then pinned to 0 below.
				if ((Location.Y + _propertiesForm.Height) > bounds.Bottom)
					Location.Y = bounds.Bottom - _propertiesForm.Height;

				if (Location.Y < 0)
					Location.Y = 0;

				_propertiesForm.Top = Location.Y;
				_propertiesForm.Left = Location.X;
				_propertiesForm.Text = this.Name + " Configuration";
				// The form is owned by Controller.View. CopyModelToUI runs only after Show,
				// because UpdateProbeProperties skips forms that are not visible.
				_propertiesForm.Show(Controller.View);
				UpdateProbeProperties();
			}
		}

		public virtual void UpdateReadoutUnits()
		{
			if (DisableUpdates)
				return;

			// A form that is missing or hidden is skipped, so these refreshes only affect a form
			// that is currently on screen.
			if (_propertiesForm != null && _propertiesForm.Visible)
				_propertiesForm.UpdateReadoutUnits();
		}

		public void UpdateProbeProperties()
		{
			if (DisableUpdates)
				return;

			if (_propertiesForm != null && _propertiesForm.Visible)
				_propertiesForm.CopyModelToUI();
		}

		/// <summary>
		/// An empty hook for subclasses that keep calculated beams.
		/// </summary>
		public virtual void UpdateCalculatedBeams()
		{ 
		}

		public virtual void UpdateCalculatedProperties()
		{
			if (DisableUpdates)
				return;

			if (_propertiesForm != null && _propertiesForm.Visible)
				_propertiesForm.UpdateCalculatedParameters();
		}

		public virtual void UpdatePropertyBounds()
		{
			if (DisableUpdates)
				return;

			if (_propertiesForm != null && _propertiesForm.Visible)
				_propertiesForm.UpdateParameterBounds();
		}

		/// <summary>
		/// Closes and disposes the form and clears the reference, so the Update methods skip it.
		/// ShowProbeProperties then relies on LoadProbePropertiesForm to supply a new form.
		/// </summary>
		public virtual void Delete()
		{
			if (_propertiesForm != null)
			{
				_propertiesForm.Close();
				_propertiesForm.Dispose();
				_propertiesForm = null;
			}
		}

		/// <summary>
		/// Copies placement and display settings from Source. Wedge, Transducer and ID are left as
		/// they are. DisplayOnDrawing is set through its property, so its hook fires.
		/// </summary>
		public virtual void Copy(ProbeBase Source)
		{
			_offsetAngle = Source.OffsetAngle;
			_frontPosition = Source.FrontPosition;
			_frontY = Source.FrontY;
			_sidePosition = Source.SidePosition;
			_wedgeMode = Source.WedgeMode;
			_mirrored = Source.Mirrored;
			_transverseAngle = Source._transverseAngle;
			_wedgeFrontAngle = Source._wedgeFrontAngle;
			Name = Source.Name;
			DisplayOnDrawing = Source.DisplayOnDrawing;
			_pinMode = Source.PinMode;
			ShowDimPosition = Source.ShowDimPosition;
			ShowDimsWedge = Source.ShowDimsWedge;
			ShowProbeLabel = Source.ShowProbeLabel;
			ShowTransducerPartNumber = Source.ShowTransducerPartNumber;
			ShowWedgePartNumber = Source.ShowWedgePartNumber;
			OverrideDimDisplay = Source.OverrideDimDisplay;
			RenderHighTemp = Source.RenderHighTemp;
			DefaultTXTransducerFace = Source.DefaultTXTransducerFace;
		}


		/// <summary>
		/// Yields one placeholder graphic. The axis lines are built only when its Get3DEntities
		/// delegate is called, and each line is paired with a fresh esgGraphic. The delegate's
		/// argument is ignored.
		/// </summary>
		public IEnumerable<esgGraphic> RenderCoordinateFrame2D()
		{
			var dummy = new esgGraphic { Reflective = true };
			dummy.Get3DEntities = (p) =>
			{
				var dict = RenderCoordinateFrame3D().ToDictionary(x => x, x => new esgGraphic());
				return dict;
			};
			yield return dummy;
		}

		public IEnumerable<devDept.Eyeshot.Entities.Entity> RenderCoordinateFrame3D()
		{
			// Draws three lines of length 10 from the front-centre origin along the X, Y and Z
			// axes of the 3D probe's default coordinate frame. They are built only when the
			// sequence is enumerated.
			var cf = Probe3D.DefaultFrontCenterCoordinates;
			var x = new devDept.Eyeshot.Entities.Line(cf.Origin, cf.Origin + cf.AxisX * 10);
			var y = new devDept.Eyeshot.Entities.Line(cf.Origin, cf.Origin + cf.AxisY * 10);
			var z = new devDept.Eyeshot.Entities.Line(cf.Origin, cf.Origin + cf.AxisZ * 10);
			yield return x;  yield return y; yield return z;
		}


		public abstract MiraRa.esgLine TransducerBaseLine();




		public abstract void RenderPreview(esgLayer Layer);

		public abstract void RenderSideView(esgLayer Layer, bool Simple = false);

		public abstract void RenderTopView(esgLayer Layer);



		public virtual void SaveProbe(string FileName = "")
		{
			// With no file name, asks for one. The start folder is the ProbeSetDir setting, then
			// LastOpenFolder, then Controller.DataPath. The chosen folder is saved back to
			// ProbeSetDir.
			if (FileName.Length == 0)
			{
				using (SaveFileDialog svd = new SaveFileDialog())
				{
					svd.Filter = "BeamTool Probe Set|*.btps";
					svd.DefaultExt = "*.btps";
					svd.Title = "Export Probe Set";
					svd.InitialDirectory = SYTAREX.Services.sytarexRegistry.AppSetting.Load("ProbeSetDir", SYTAREX.Services.sytarexRegistry.AppSetting.Load("LastOpenFolder", Controller.DataPath, ""), "");
					if (svd.ShowDialog() == DialogResult.OK)
					{
						System.IO.FileInfo info = new System.IO.FileInfo(svd.FileName);
						SYTAREX.Services.sytarexRegistry.AppSetting.Save("ProbeSetDir", info.DirectoryName, "");
						FileName = svd.FileName;
					}
				}
			}

			// A cancelled dialog leaves FileName empty, and a name of only spaces is treated the
			// same way. In both cases nothing is written.
			if (FileName.Trim().Length == 0)
				return;

			XmlDocument doc = new XmlDocument();
			// The element from BuildXMLNode becomes the document root, with no XML declaration
			// before it. LoadProbe depends on this because it reads doc.FirstChild as the element.
			doc.AppendChild(BuildXMLNode(doc));
			doc.Save(FileName);
		}

		public virtual void LoadProbe(string FileName = "")
		{
			if (FileName.Length == 0)
			{
				using (OpenFileDialog ofd = new OpenFileDialog())
				{
					ofd.Filter = "BeamTool Probe Set|*.btps";
					ofd.DefaultExt = "*.btps";
					ofd.Title = "Import Probe Set";
					ofd.InitialDirectory = SYTAREX.Services.sytarexRegistry.AppSetting.Load("ProbeSetDir", SYTAREX.Services.sytarexRegistry.AppSetting.Load("LastOpenFolder", Controller.DataPath, ""), "");
					if (ofd.ShowDialog() == DialogResult.OK)
					{
						System.IO.FileInfo info = new System.IO.FileInfo(ofd.FileName);
						SYTAREX.Services.sytarexRegistry.AppSetting.Save("ProbeSetDir", info.DirectoryName, "");
						FileName = ofd.FileName;
					}
					else
						return;
				}
			}

			try
			{
				XmlDocument doc = new XmlDocument();
				doc.Load(FileName);
				// If the first node is not an element, the cast throws and is reported like any
				// other load error.
				ParseXMLNode((XmlElement)doc.FirstChild);
			}
			catch (Exception ex)
			{
				// The error is shown to the user and then rethrown, so the caller still sees the
				// failure and can abort.
				MessageBox.Show(ex.Message, "Load Probe", MessageBoxButtons.OK, MessageBoxIcon.Error);
				throw;
			}
		}

		public string XML()
		{
			XmlDocument doc = new XmlDocument();
			// Wraps the node from BuildXMLNode inside an outer Probe element. LoadXML then uses
			// FindNode, starting from that outer element, to pick the Probe node it parses.
			XmlElement root = doc.CreateElement("Probe");
			root.AppendChild(BuildXMLNode(doc));
			doc.AppendChild(root);
			return doc.InnerXml;
		}

		public void LoadXML(string XML)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(XML);
			XmlElement node = SYTAREX.Services.sytarexXML.FindNode(doc.FirstChild, "Probe", false);
			ParseXMLNode(node);
		}

		public override XmlElement BuildXMLNode(XmlDocument doc)
		{
			// Creates the element and fills it through the virtual PopulateXMLNode, so subclass
			// overrides add their own attributes to the same node.
			XmlElement node = doc.CreateElement("Probe");
			PopulateXMLNode(node);
			return node;
		}

		/// <summary>
		/// Enums are stored as their integer values, so renumbering ProbePinModes, ProbeWedgeModes
		/// or TransverseAngleOrigins changes what existing files mean. Attribute names here must
		/// match the ones ParseXMLNode reads, including the shortened ShowWedgePartNo and
		/// ShowTransducerPartNo.
		/// </summary>
		protected override void PopulateXMLNode(XmlElement node)
		{
			node.AddAttribute("Label", Name);
			node.AddAttribute("FrontPosition", FrontPosition);
			node.AddAttribute("FrontY", FrontY);
			node.AddAttribute("SidePosition", SidePosition);
			node.AddAttribute("DisplayOnDrawing", DisplayOnDrawing);
			node.AddAttribute("ShowDimsWedge", ShowDimsWedge);
			node.AddAttribute("ShowDimPosition", ShowDimPosition);
			node.AddAttribute("ShowProbeLabel", ShowProbeLabel); 
			node.AddAttribute("RenderHighTemp", RenderHighTemp);
			node.AddAttribute("ShowWedgePartNo", ShowWedgePartNumber);
			node.AddAttribute("ShowTransducerPartNo", ShowTransducerPartNumber);
			node.AddAttribute("ID", ID);
			node.AddAttribute("PinMode", (int)PinMode);
			node.AddAttribute("WedgeMode", (int)WedgeMode);
			node.AddAttribute("OffsetAngle", OffsetAngle);
			node.AddAttribute("Mirrored", Mirrored);
			node.AddAttribute("TransverseAngle", TransverseAngle);
			node.AddAttribute("TransverseAngleUIOrigin", (int)TransverseAngleUIOrigin);
			node.AddAttribute("WedgeFrontAngle", WedgeFrontAngle);
			node.AddAttribute("DefaultTXTransducerFace", DefaultTXTransducerFace);
		}

		public override void ParseXMLNode(XmlElement node)
		{
			try
			{
				// Each missing attribute falls back to the default passed here. If any read
				// throws, the catch below swallows it: fields read so far keep their new values
				// and the rest keep their old ones.
				_frontPosition = node.GetAttributeFloat("FrontPosition", 0.0f);
				_frontY = node.GetAttributeFloat("FrontY", 0.0f);
				_sidePosition = node.GetAttributeFloat("SidePosition", 0.0f);
				_pinMode = (ProbePinModes)node.GetAttributeInt("PinMode", 0);
				_wedgeMode = (ProbeWedgeModes)node.GetAttributeInt("WedgeMode", 0);
				_offsetAngle = node.GetAttributeFloat("OffsetAngle", 0f);
				_transverseAngle = node.GetAttributeFloat("TransverseAngle", 0f);
				_transverseAngleUIOrigin = (TransverseAngleOrigins)node.GetAttributeInt("TransverseAngleUIOrigin", 0);
				_wedgeFrontAngle = node.GetAttributeFloat("WedgeFrontAngle", 0f);
				// XmlElement.GetAttribute returns an empty string when the attribute is missing,
				// so older files replace the "Left" default with an empty string.
				DefaultTXTransducerFace = node.GetAttribute("DefaultTXTransducerFace");

				// Mirrored is read first, so a Mirror attribute, when present, overrides it. With
				// neither attribute the result is false.
				_mirrored = node.GetAttributeBool("Mirrored", false);
				//be flexible if we're pulling in an old probe with Mirror instead of Mirrored
				_mirrored = node.GetAttributeBool("Mirror", _mirrored);  

				Name = node.GetAttribute("Label");
				// DisplayOnDrawing defaults to true and is set through its property, so
				// OnAfterDisplayOnDrawingChanged fires during load.
				DisplayOnDrawing = node.GetAttributeBool("DisplayOnDrawing", true);
				ShowDimsWedge = node.GetAttributeBool("ShowDimsWedge", false);
				RenderHighTemp = node.GetAttributeBool("RenderHighTemp", false);
				ShowDimPosition = node.GetAttributeBool("ShowDimPosition", false);
				ShowProbeLabel = node.GetAttributeBool("ShowProbeLabel", false);
				ShowWedgePartNumber = node.GetAttributeBool("ShowWedgePartNo", false);
				ShowTransducerPartNumber = node.GetAttributeBool("ShowTransducerPartNo", false);

				// A file without an ID gets a new GUID, so each load of such a file produces a
				// different ID.
				ID = node.GetAttributeString("ID", Guid.NewGuid().ToString());
			}
			catch { }
		}

		#region Implement IDispose
		/// <summary>
		/// Clears the back-references that the wedge and the transducer hold to this probe before
		/// dropping them, then closes and disposes the properties form.
		/// </summary>
		public virtual void Dispose()
		{
			if (Wedge != null)
				Wedge.Probe = null;
			Wedge = null;
			if (Transducer != null)
				Transducer._Probe = null;
			Transducer = null;
			if (_propertiesForm != null)
			{
				_propertiesForm.Close();
				_propertiesForm.Dispose();
			}
		}
		#endregion

		/// <summary>
		/// An empty hook that subclasses override to fill the info tip.
		/// </summary>
		public virtual void BuildInfoTip(SYTAREX.UI.Popups.InfoTip sender)
		{
		}

		/// <summary>
		/// The completely linear extension of the transducer.  If the probe is on a Non Linear Piece, we're returning essentially a straight line.
		/// </summary>
		/// <returns></returns>
		public esgPolygon GetImmersionSpace()
		{
			
			// Builds a closed quadrilateral. It starts with a segment at y = 0 that spans the
			// subject piece's width centred on 0 (width 100 gives -50 to 50), then runs to the
			// transducer base line's right and left endpoints, ordered by X. It closes by
			// repeating the first point.
			double y = 0;
			var baseLine = TransducerBaseLine();
			 
			esgPoint endOuter = new esgPoint(-Controller.Document.SubjectPiece.Width * 0.5, y);
			esgPoint endInner = new esgPoint(Controller.Document.SubjectPiece.Width * 0.5, y);
			esgPoint nextMostLeft = baseLine.StartPoint.X < baseLine.EndPoint.X ? baseLine.StartPoint : baseLine.EndPoint;
			esgPoint nextMostRight = baseLine.StartPoint.X > baseLine.EndPoint.X ? baseLine.StartPoint : baseLine.EndPoint;
			esgPolygon immersionPoly = new esgPolygon();
			immersionPoly.AddPoint(endOuter);
			immersionPoly.AddPoint(endInner);
			immersionPoly.AddPoint(nextMostRight);
			immersionPoly.AddPoint(nextMostLeft);
			immersionPoly.AddPoint(endOuter);

			return immersionPoly;
		}

		public esgPolygon GetImmersionSpace(esgCompositPolygon piecePoly)
		{
			// A null piece outline gives an empty polygon instead of an exception.
			if (piecePoly == null)
				return new esgPolygon();

			var baseLine = TransducerBaseLine();
			var compareLine = new esgLine(new esgPoint(0, 0), TransducerBaseNormalVector());
			esgPoint nextMostLeft, nextMostRight;
			//figure out which point is "outer-most" which ever that is counter-clockwise to the normal projection line
			//at least for odd, transverse probes
			if (baseLine.RelativeAngle(compareLine) < 0)
			{
				nextMostLeft = baseLine.StartPoint;
				nextMostRight = baseLine.EndPoint;
			}
			else
			{
				nextMostLeft = baseLine.EndPoint;
				nextMostRight = baseLine.StartPoint;
			}

			esgPoint intersect1, intersect2, endPoint;
			// compareLine runs from the origin along TransducerBaseNormalVector, so this ray
			// points opposite to the normal.
			var ray = new esgPoint(-(compareLine.End.X), -(compareLine.End.Y));

			piecePoly.FindShadowRegion(nextMostRight, ray, out intersect1, out intersect2);
			// intersect2 only receives discarded output. The polygon uses the first hit from the
			// right endpoint and the second hit from the left endpoint.
			piecePoly.FindShadowRegion(nextMostLeft, ray, out intersect2, out endPoint);
			esgPolygon immersionPoly = new esgPolygon();
			immersionPoly.AddPoint(nextMostRight);
			immersionPoly.AddPoint(nextMostLeft);
			immersionPoly.AddPoint(endPoint);
			immersionPoly.AddPoint(intersect1);
			immersionPoly.ClosePolygon();
			return immersionPoly;
		}

		public abstract esgPoint TransducerBaseNormalVector();
		/// <summary>
		/// Scale is applied before translation because both use Append. For example, with Flip -1,
		/// offset front -15 and side 3, the point (10, 2) maps to (-25, 5).
		/// </summary>
		public virtual Matrix2 GetTopViewFrontMiddleTransformMatrix()
		{
			var orig2d = new Matrix2();
			orig2d.Scale(Flip, 1, MatrixOrder.Append);
			orig2d.Translate(FrontPositionWithOffset, SidePosition, MatrixOrder.Append);
			return orig2d;
		}

		public abstract Matrix2 GetFrontBottomTransformMatrix();
		public abstract Matrix2 GetFrontBottomTransformMatrixNoY();

		/// <summary>
		/// Defaults to the identity matrix. Subclasses override it when they need a local offset.
		/// </summary>
		public virtual Matrix2 LocalProbeTransform => new Matrix2();

		/// <summary>
		/// The matrix from FrontBottom coordinates and back to local probe coordinates
		/// </summary>
		/// <returns></returns>
		public Matrix2 GetFrontBottomTransformMatrixInverse()
		{
			var t = GetFrontBottomTransformMatrix();
			t.Invert();
			return t;
		}
		/// <summary>
		/// Builds the 2D transformation from the six affine elements of the front-bottom matrix.
		/// </summary>
		public MathUtils.Transformation2D FrontBottomToWorldTransformation2D() => MathUtils.Transformation2D.From6ColumnElements(GetFrontBottomTransformMatrix().Elements);

		/// <summary>
		/// In 2D mode each graphic is simply cloned. Otherwise the world transform and the inverse
		/// front-bottom matrix are captured once here, so a returned function does not follow later
		/// changes to the probe. Each clone has ExtrudeZ cleared to NaN, is moved into local
		/// coordinates and carries the 3D world matrix.
		/// </summary>
		public Func<esgGraphic, esgGraphic> GetTransformGraphicFor3DViewTransverse()
		{
			if (Is2DModeForSideView)
				return (a => a.Clone());
			var wt = Probe3D.WorldTransform;
			var transInv = GetFrontBottomTransformMatrixInverse();
			return grf =>
			{
				var layer = grf.Clone();
				layer.ExtrudeZ = double.NaN;
				layer.Transform(transInv);
				layer.Matrix3DTransform = wt;
				return layer;
			};
		}

		/// <summary>
		/// Undoes the front-bottom matrix, lifts the 2D point into the XZ plane, applies the
		/// probe's world transform and projects back through the subject piece's 2D projection. All
		/// matrices are captured when the function is created.
		/// </summary>
		public Func<esgPoint, esgPoint> TransformSideViewProbePointForTransverse()
		{
			if (Is2DModeForSideView)
				return p => p;
			var trans = GetFrontBottomTransformMatrix();
			var transInv = trans.CloneInverse();
			var worldTrans3D = Probe3D.WorldTransform;
			var project = Controller.Document.SubjectPiece.GetProject2D();
			return point =>
			{
				var ab = point.CloneAndTransform(transInv);
				var p3 = ab.ToPoint3DXZ();
				p3.TransformBy(worldTrans3D);
				var esg = project.getesgPoint(p3);
				return esg;
			};
		}

		/// <summary>
		/// Reverses the mapping above. It lifts the point into XZ and moves it along the Y axis
		/// onto the probe's centre plane; if the ray misses, it keeps the lifted point. It then
		/// undoes the world transform and reapplies the front-bottom matrix.
		/// </summary>
		public  Func<esgPoint, esgPoint> TransformSideViewProbePointForTransverseInverse()
		{
			if (Is2DModeForSideView)
				return p => p;
			var trans = GetFrontBottomTransformMatrix();
			var worldTrans3D = Probe3D.WorldTransform;
			var worldTrans3DInverse = worldTrans3D.Inverse();
			var plane = Probe3D.CenterPlane;
			return point =>
			{
				var p3 = point.ToPoint3DXZ();
				if (!plane.IntersectRay(new ImmutableRay3D(p3, devDept.Geometry.Vector3D.AxisY), out p3, true))
					p3 = point.ToPoint3DXZ();

				p3.TransformBy(worldTrans3DInverse);
				var ab = p3.ToEsgPointXZ();
				ab.Transform(trans);
				return ab;
			};
		}

		/// <summary>
		/// The first type that matches wins. For a rectangle arc only the rectangle's Start and End
		/// corners are mapped. Types not listed are cloned unchanged.
		/// </summary>
		public  Func<esgGraphic, esgGraphic> GetTransformForSideViewTransverse()
		{
			if (Is2DModeForSideView)
				return a => a.Clone();

			var getPoint = TransformSideViewProbePointForTransverse();


			return esg =>
			{
				if (esg is esgRectangleArc)
				{
					var rectarc = esg as esgRectangleArc;
					var newArc = rectarc.Clone() as esgRectangleArc;
					newArc.Rectangle.Start = getPoint(rectarc.Rectangle.Start);
					newArc.Rectangle.End = getPoint(rectarc.Rectangle.End);
					return newArc;
				}
				else if (esg is esgPolyline)
				{
					var line = esg as esgPolyline;
					var newline = line.Clone() as esgPolyline;
					var points = line.Points.ToArray();
					newline.Points.Clear();
					foreach (var p in points)
					{
						newline.Points.Add(getPoint(p));
					}
					return newline;

				}
				else if (esg is esgLine)
				{
					var line = esg as esgLine;
					var newline = line.Clone() as esgLine;
					newline.Start = getPoint(line.Start);
					newline.End = getPoint(line.End);
					return newline;

				}
				else if (esg is esgText)
				{
					var text = esg as esgText;
					var newText = text.Clone() as esgText;
					newText.Point = getPoint(text.Point);

					// Text alignment is mirrored when the combined angle is beyond ±90. For
					// example, transverse 80 plus wedge front 30 gives 110, so the text is
					// mirrored.
					var angle = MathUtils.Angles.DegreesToPlusMinus180(TransverseAngle + this.WedgeFrontAngle);
					if (Math.Abs(angle) > 90.0)
						newText.Alignment = esgText.AlignmentMirroredAroundY(text.Alignment);
					return newText;				
				}
				else
					return esg.Clone();
			};
		}


		/// <summary>
		/// Top view esgPoints are in 2D space, the Y in this space is a positional representation of the 3D Z
		/// </summary>
		/// <returns></returns>
		public  Func<esgPoint, esgPoint> TransformTopViewProbePointForTransverse()
		{
			// Uses the side view 2D test for the top view as well. Unlike the side view mapping,
			// Probe3D.WorldTransform is read on every call, so it follows the current 3D pose.
			if (Is2DModeForSideView)
				return p => p;
			var trans = GetTopViewFrontMiddleTransformMatrix();
			var transInv = trans.CloneInverse();
			return point =>
			{
				var ab = point.CloneAndTransform(transInv);
				var p3 = ab.ToPoint3DXY();
				p3.TransformBy(Probe3D.WorldTransform);
				return p3.ToEsgPointXY();
			};
		}

		public Func<esgPoint, esgPoint> TransformTopViewProbePointForTransverseInverse()
		{
			if (Is2DModeForSideView)
				return p => p;

			var trans = GetTopViewFrontMiddleTransformMatrix();
			var worldT = Probe3D.WorldTransform;
			var worldTInverse = worldT.Inverse();
			// Passes FrontY when lifting the point to 3D, undoes the world transform captured
			// above, then reapplies the top view matrix.
			return point =>
			{
				var p3 = point.ToPoint3DXY(FrontY);
				p3.TransformBy(worldTInverse);
				var ab = p3.ToEsgPointXY();
				ab.Transform(trans);
				return ab;
			};
		}

		/// <summary>
		/// Points pass through getPoint, which is the identity in 2D mode. Both rectangle types
		/// still become closed four-point polygons with copied style. Circles move only their
		/// centre, and their radius is kept.
		/// </summary>
		public Func<esgGraphic, esgGraphic> TransformForTopViewTransverse()
		{
			var getPoint = TransformTopViewProbePointForTransverse();
			return esg =>
			{
				if (esg is esgRectangle)
				{
					var rectangle = esg as esgRectangle;
					var p = new esgPolygon();
					p.AddPoint(getPoint(rectangle.TopLeft));
					p.AddPoint(getPoint(rectangle.TopRight));
					p.AddPoint(getPoint(rectangle.BottomRight));
					p.AddPoint(getPoint(rectangle.BottomLeft));
					p.ClosePolygon();
					p.CopyStyleFrom(esg);
					return p;
				}
				else if(esg is esgRectangle2)
				{
					var rectangle = esg as esgRectangle2;
					var p = new esgPolygon();
					p.AddPoint(getPoint(rectangle.TopLeft));
					p.AddPoint(getPoint(rectangle.TopRight));
					p.AddPoint(getPoint(rectangle.BottomRight));
					p.AddPoint(getPoint(rectangle.BottomLeft));
					p.ClosePolygon();
					p.CopyStyleFrom(esg);
					return p;
				}
				else if (esg is esgPolyline)
				{
					var line = esg as esgPolyline;
					var newline = line.Clone() as esgPolyline;
					var points = line.Points.ToArray();
					newline.Points.Clear();
					foreach (var p in points)
					{
						newline.Points.Add(getPoint(p));
					}
					return newline;

				}
				else if (esg is esgLine)
				{
					var line = esg as esgLine;
					var newline = line.Clone() as esgLine;
					newline.Start = getPoint(line.Start);
					newline.End = getPoint(line.End);
					return newline;

				}
				else if (esg is esgText)
				{
					var text = esg as esgText;
					var newText = text.Clone() as esgText;
					newText.Point = getPoint(text.Point);
					var angle = MathUtils.Angles.DegreesToPlusMinus180(TransverseAngle + this.WedgeFrontAngle);
					if (Math.Abs(angle) > 90.0)
						newText.Alignment = esgText.AlignmentMirroredAroundY(text.Alignment);
					return newText;
					
				}
				else if(esg is esgCircle)
				{
					var c = esg as esgCircle;
					var cNew = c.Clone() as esgCircle;
					cNew.Center = getPoint(c.Center);
					return cNew;
				}
				else
					return esg.Clone();
			};
		}


		/// <summary>
		/// True for Axial pieces pinned to the ID or OD, for every Circumferential piece, and
		/// whenever both angles are zero. For example, an Axial piece with PinNone and a transverse
		/// angle of 5 returns false.
		/// </summary>
		public virtual bool Is2DModeForSideView
		{
			get
			{
				if(Controller.Document.SubjectPiece.PieceMode==PieceTypeEnum.Axial)
					if (PinMode == ProbePinModes.PinID || PinMode == ProbePinModes.PinOD)
						return true;
				if (Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Circumferential)
					return true;
				else if (TransverseAngle == 0 && WedgeFrontAngle == 0)
					return true;
				else
					return false;
			}
		}

		/// <summary>
		/// Applies the same rules as Is2DModeForSideView but can be overridden on its own.
		/// </summary>
		public virtual bool Is2DModeForBeamsets
		{
			get
			{
				if (Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Axial)
					if (PinMode == ProbePinModes.PinID || PinMode == ProbePinModes.PinOD)
						return true;
				if (Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Circumferential)
					return true;
				else if (TransverseAngle == 0 && WedgeFrontAngle == 0)
					return true;
				else
					return false;
			}

		}

		/// <summary>
		/// In 2D mode the items are yielded as they are, without cloning. Otherwise each item is
		/// transformed, and if HasWedge holds, the projected 3D wedge outline segments follow as
		/// dashed light-gray lines. The transform is built only when enumeration starts.
		/// </summary>
		public IEnumerable<esgGraphic> TransformSideViewLayerForTransverse(IEnumerable<esgGraphic> layer)
		{
			if (Is2DModeForSideView)
			{
				foreach (var item in layer)
				{
					yield return item;
				}
				yield break;
			}
			
			var xform = GetTransformForSideViewTransverse();
			foreach (var item in layer)
				yield return xform(item);
			if (HasWedge)
			{
				var project = Controller.Document.SubjectPiece.GetProject2D();
				foreach (var seg in Probe3D.Wedges3D.SelectMany(w => w.SegmentOutline))
				{
					var l = new esgLine(project.getesgPoint(seg.P0), project.getesgPoint(seg.P1));
					l.Parent = Wedge;
					l.LineDashStyle = DashStyle.Dash;
					l.LineColor = Color.LightGray;
					l.Name = "Wedge line";
					yield return l;
				}
			}
		}

		
		public IEnumerable<esgGraphic> GetProbe3DEntities()
		{
			// Probe3D is read when the sequence is enumerated, and its GetEntities method becomes
			// the placeholder's 3D source.
			var dummy = new esgGraphic
			{
				Get3DEntities = Probe3D.GetEntities,
				Name = "Probe3DDummy",
				Parent = this,
				Reflective = true
			};
			yield return dummy;
		}

		/// <summary>
		/// Does nothing by default. Subclasses override it.
		/// </summary>
		public virtual void MinorBeamsetUpdateHack()
		{

		}

		/// <summary>
		/// Allows visualizations only when both angles are zero. Unlike Is2DModeForSideView, pin
		/// mode and piece type play no part here.
		/// </summary>
		public virtual bool VisualizationsAllowed => TransverseAngle == 0 && WedgeFrontAngle == 0;

		/// <summary>
		/// Must leave _propertiesForm non-null, because ShowProbeProperties reads its Visible
		/// property right after calling this.
		/// </summary>
		protected abstract void LoadProbePropertiesForm();

		public abstract BeamsetRenderResult AddBeamsetsToDrawing();
		public abstract BeamsetRenderResult AddBeamsetsToDrawingTopView();


		public abstract float BaseAngle { get; }

		public abstract ProbeBase Clone();
	}


}

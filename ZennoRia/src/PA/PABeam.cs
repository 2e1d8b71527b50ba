/*
 * PABeam holds one phased-array beam's aperture, angle and catch settings, along with the trees
 * and focal-law delays from its last render, and serves them through the beam-tree context
 * interfaces. Geometry questions such as piece intersections, coordinate frames, near field and
 * alpha angle are passed to the owning PABeamset. PABeam3DProperties keeps the 3D counterparts of
 * the rendered data and expands the one-axis aperture into two-axis element positions.
 * BuildXMLNode writes the beam's settings, derived angles and focus length. On a workspace save
 * with the option enabled, it also adds a GE child built by DoGE. The render-result classes are
 * plain carriers for 2D and 3D output.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using ZennoRia.UTObjects;
using ZennoRia.UTObjects.Base;
using MiraRa;
using MathUtils;
using System.Linq;
using MiraRa._3D;
using SYTAREX.Services;
using System.Xml;
using devDept.Geometry;
using ZennoRia.Modules.FocalLaw;
using ZennoRia.UTObjects.Base3D;
using ZennoRia.UTObjects.PhasedArray3D;
using MiraRa.Utilities;
using MoreLinq;
using System;
using System.Drawing;

namespace ZennoRia.PA
{
    /// <summary>
    /// Holds the 3D render state of one PABeam and links back to it through Parent, which supplies
    /// the 1D aperture indices that the properties below expand.
    /// </summary>
    public class PABeam3DProperties
    {
        public PABeam Parent { get; private set; }
        public PABeam3DProperties(PABeam parent)
        {
            Parent = parent;
        }

        public IFocalLawDelays3D LastCalculatedDelays3D { get; set; }
        public IFocalLawDelays3D LastCatchCalculatedDelays3D { get; set; }
        public BeamTree3D LastRenderedBeamTree3D { get; set; }
        public BeamTree3D LastRenderedCatchBeamTree3D { get; set; }
        public BeamNode3D LastRenderedBeamTree3DCatchNode { get; set; }
        public BeamNode3D LastRenderedBeamTree3DCatchPieceIntersectNode { get; set; }
        public BeamsetHelpers.SpreadResultResult BeamSpreadResult { get; set; }


        /// <summary>
        /// Both faces come from GetPATXTransducerFace on the beam of the matching tree: the
        /// transmit tree here, the catch tree on the next line. Each is null when that tree or its
        /// beam is missing.
        /// </summary>
        public IPATransducerFace3D TXTransducerFace => LastRenderedBeamTree3D?.Beam?.GetPATXTransducerFace();
        public IPATransducerFace3D RXTransducerFace => LastRenderedCatchBeamTree3D?.Beam?.GetPATXTransducerFace();


        public virtual IEnumerable<TransducerPositionIndex> ApertureElementIndices3D
        {
            // Without a rendered transducer face, every element sits at axis-2 index 0. With a
            // face, each axis-1 element is paired with every axis-2 index: 4 elements over 2 rows
            // give 8 positions.
            get => TXTransducerFace == null ?
                Parent.ApertureElementIndices.Select(i => new TransducerPositionIndex(i, 0)) :
                Parent.ApertureElementIndices.SelectMany(i => TXTransducerFace.Axis2ElementIndices, (i, j) => new TransducerPositionIndex(i, j));
        }
        /// <summary>
        /// Works like ApertureElementIndices3D, but for the receive side: it expands the parent's
        /// catch indices using the RX face's axis-2 indices.
        /// </summary>
        public virtual IEnumerable<TransducerPositionIndex> CatchApertureElementIndices3D
        {
            get => RXTransducerFace == null ?
                Parent.CatchApertureElementIndices.Select(i => new TransducerPositionIndex(i, 0)) :
                Parent.CatchApertureElementIndices.SelectMany(i => RXTransducerFace.Axis2ElementIndices, (i, j) => new TransducerPositionIndex(i, j));
        }
    }


    public class PABeamTargettedSpecification
    {
        private ZennoRia.UTObjects.Weld.WeldZone.ZoneSides _targetSide;
        /// <summary>
        /// The target's metal space position
        /// </summary>
        private esgPoint _target;
        /// <summary>
        /// The Target angle (from the probe to the target).
        /// </summary>
        private double _targetAngle;
        /// <summary>
        /// The receive mode
        /// </summary>
        protected PAReceiveModes _receiveMode;
        private double _rxInspectionAngle;
        private double _gateOffset;
        private int _txMaxSkips = 10;
        private int _rxMaxSkips = 10;
        private bool _txSkipped = true;
        private bool _rxSkipped = true;

        /// <summary>
        /// The tx inspection angle
        /// </summary>
        private double _txInspectionAngle = 45;

        public PABeamTargettedSpecification()
        {
        }
    }

    public class PABeamBasicSpecification
    {
        public int StartElementIndex, NumElements;
        public double DesiredAngle;
        public AngleSpecifications DesiredAngleType;
        public int BeamIndex;
        public object somethingToControlRefractionTypeForCurvedPiecesAndStuff;

        /// <summary>
        /// Tells whether DesiredAngle is read as a refracted angle or as an alpha angle.
        /// </summary>
        public enum AngleSpecifications { Refracted, Alpha }
    }

    public class PABeamRenderResult2D : IBeamRenderResult2D
    {
        public MiraRa.BeamTree BeamTree;
        public ITaskWrapper<IFocalLawDelays> TXDelays { get; }
        public ITaskWrapper<IFocalLawDelays> RXDelays { get; }
        public int[] CatchElementIndices;
        public string CatchProbeId;
        public ImmutableList<(string, int[])> maybeThisInstead;
        public UTBeam.CatchBeamsResult[] CatchBeamsResults;
        public double BeamSpreadAngle;
    }
    public class PABeamRenderResult3D : IBeamRenderResult3D
    {
        public BeamTree3D BeamTree3D;
        public ITaskWrapper<IFocalLawDelays3D> TXDelays { get; }
        public ITaskWrapper<IFocalLawDelays3D> RXDelays { get; }
        public TransducerPositionIndex[] CatchElements;
        public string CatchProbeId;
        public UTBeam3D.CatchResult[] CatchBeamsResults3D;
        public Lazy<BeamTree3D> BeamSpreadBeam1;
        public Lazy<BeamTree3D> BeamSpreadBeam2;
    }
    /// <summary>
    /// Bundles the basic spec with optional 2D and 3D results, and exposes the typed results
    /// through the IBeamRenderResult interface properties.
    /// </summary>
    public class PABeamRenderResult : IBeamRenderResult
    {
        public PABeamBasicSpecification Spec;
        public PABeamRenderResult2D PAResult2D;
        public PABeamRenderResult3D PAResult3D;
        public IBeamRenderResult2D Result2D => PAResult2D;
        public IBeamRenderResult3D Result3D => PAResult3D;
    }
    /// <summary>
    /// The render-time fields below are filled from outside. BeamTree and CatchBeamTree simply
    /// expose the last rendered trees, so HasCatch and the GE export depend on a render having
    /// happened.
    /// </summary>
    public class PABeam : MiraRa.IBeamTreeContext, MiraRa.IBeamTreeProviderContext
    {
        public PABeam3DProperties Beam3D { get; set; } = null;
        public PABeam(PABeamset beamset)
        {
            Beamset = beamset;
        }

        PABeamset Beamset { get; set; }

        public List<int> CatchElementIndicesHack;

        #region ----------Render beam set parameters-----------
        public int BeamIndex { get; set; }
        public float ElementCenter { get; set; }
        public int StartElement { get; set; }
        public int ApertureElements { get; set; }
        public double RefractedAngle { get; set; }
        public double BeamSpreadAngle { get; set; }

        public MiraRa._3D.BeamTree3D BeamSpreadBeam1 { get; set; }
        public MiraRa._3D.BeamTree3D BeamSpreadBeam2 { get; set; }
        public esgPoint CatchTransducerPoint { get; set; }
        public esgPoint CatchWedgePoint { get; set; }

        public IFocalLawDelays LastCalculatedDelays { get; set; }

        public Func<PABeam3DProperties> BuildBeam3D = null;
        public MiraRa.BeamTree LastRenderedBeamTree { get; set; }
        public MiraRa.BeamTree LastRenderedCatchBeamTree { get; set; }
        public IFocalLawDelays LastCatchCalculatedDelays { get; set; }

        public BeamNode LastRenderedBeamTreeCatchNode { get; set; }
        public BeamNode LastRenderedBeamTreeCatchPieceIntersectNode { get; set; }

        // beams
        public double CatchAngle { get; set; }
        public int CatchElementStart { get; set; }
        public int CatchElementEnd { get; set; }
        public string CatchProbeID { get; set; }

        /// <summary>
        /// Drops both rendered trees and both delay sets, and discards all 3D properties by nulling
        /// Beam3D rather than clearing its members.
        /// </summary>
        public void ClearLastSetProperties()
        {
            LastRenderedBeamTree = null;
            LastRenderedCatchBeamTree = null;
            LastCalculatedDelays = null;
            LastCatchCalculatedDelays = null;
            Beam3D = null;
        }

        /// <summary>
        /// Creates a new beam on the same beamset with a copy of this beam's index, element and angle parameters.
        /// </summary>
        /// <returns>A copy of the beam parameters</returns>
        public PABeam CloneParameters()
        {
            // Only the five aperture and angle values are copied; catch settings, spread beams,
            // rendered trees and delays start out empty on the copy.
            PABeam output = new PABeam(Beamset);
            output.BeamIndex = BeamIndex;
            output.ElementCenter = ElementCenter;
            output.StartElement = StartElement;
            output.ApertureElements = ApertureElements;
            output.RefractedAngle = RefractedAngle;
            return output;
        }

        /// <summary>
        /// Casting to object forces a plain reference null check, bypassing any equality operator
        /// BeamTree may define.
        /// </summary>
        public bool HasCatch => (object)CatchBeamTree != null;
        /// <summary>
        /// Zero in either catch bound means no catch aperture. With start 3 and end 10 (inclusive,
        /// 1-based), this gives 10 - 3 + 1 = 8 elements.
        /// </summary>
        public int CatchApertureElements => CatchElementStart == 0 || CatchElementEnd == 0 ? 0 : CatchElementEnd - CatchElementStart + 1;

        /// <summary>
        /// Floating-point midpoint of the catch bounds, so start 3 and end 10 give 6.5.
        /// </summary>
        public float CatchElementCenter => ((float)CatchElementStart + CatchElementEnd) / 2;
        /// <summary>
        /// Inclusive 1-based last element: StartElement 5 with 4 elements gives 8.
        /// </summary>
        public int EndElement => StartElement + ApertureElements - 1;
        /// <summary>
        /// Converts the 1-based StartElement to 0-based indices: StartElement 5 with 4 elements
        /// yields 4, 5, 6, 7.
        /// </summary>
        public IEnumerable<int> ApertureElementIndices => Enumerable.Range(StartElement - 1, ApertureElements);
        /// <summary>
        /// Same 0-based conversion for the catch side. It yields nothing when CatchApertureElements
        /// is 0.
        /// </summary>
        public IEnumerable<int> CatchApertureElementIndices => Enumerable.Range(CatchElementStart - 1, CatchApertureElements);
        #endregion

        public string SimpleLabel => "elem: " + ElementCenter + ", angle:" + RefractedAngle;

        public XmlElement BuildXMLNode(XmlDocument doc)
        {
            XmlElement ret = doc.CreateElement("Beam");
            ret.AddAttribute("StartElement", StartElement);
            ret.AddAttribute("ApertureElements", ApertureElements);
            ret.AddAttribute("RefractedAngle", RefractedAngle);
            ret.AddAttribute("BeamIndex", BeamIndex);

            // Catch attributes are written only when a catch probe id is set, so a pulse-echo
            // beam's XML has none of the four.
            if (!string.IsNullOrEmpty(CatchProbeID))
            {
                ret.AddAttribute("CatchProbeID", CatchProbeID);
                ret.AddAttribute("CatchAngle", CatchAngle);
                ret.AddAttribute("CatchElementStart", CatchElementStart);
                ret.AddAttribute("CatchElementEnd", CatchElementEnd);
            }

            // Skew angles are worked out from the beam-plane view, using the config of the
            // document's current subject piece.
            var input = new BeamTreeProperties(this, BeamTreeViewPoints.BeamPlane, Controller.Document.SubjectPiece.GetConfig());
            ret.AddAttribute("SkewRefractedAngle", input.GetRefractedAngle());
            ret.AddAttribute("SkewAlphaAngle", input.GetAlphaAngle());

            // The 3D primary focus point takes priority over the 2D one. When both are null, the
            // FocusLengthInPiece attribute is left out.
            var focusLength = Beamset.GetPrimaryFocusPoint3D(LastRenderedBeamTree)?.Length() 
                ?? Beamset.GetPrimaryFocusPoint2D(LastRenderedBeamTree)?.Length();

            if (focusLength != null)
                ret.AddAttribute("FocusLengthInPiece", focusLength.Value);

            if (Controller.Options.OutputGARREDEXWorkspaceInfo && Controller.IsWorkspaceFileSave)
            {
                var geNode = DoGE(doc);
                if (geNode != null)
                    ret.AppendChild(geNode);
            }
            return ret;
        }

        /// <summary>
        /// Returns null when neither a 3D nor a 2D tree has been rendered, or when any step throws,
        /// so BuildXMLNode then adds no GE child.
        /// </summary>
        public XmlElement DoGE(XmlDocument doc)
        {
            try
            {
                var newXmlElement = doc.CreateElement("GE");


                var probe3d = Beamset.Probe.Probe3D;
                
                var toWorldTransform = probe3d.WorldTransform;
                var toLocalPoint = toWorldTransform.Inverse();

                // Builds the ray of the face's centre element. For 16 elements on an axis, (16 -
                // 1) / 2.0 = 7.5, which falls between the two middle elements.
                var elemRay = Beamset.GetTransducerFace(LastRenderedBeamTree).GetElementRay((Beamset.GetTransducerFace(LastRenderedBeamTree).Axis1NumElements - 1) / 2.0, (Beamset.GetTransducerFace(LastRenderedBeamTree).Axis2NumElements - 1) / 2.0);
                var delayLinePoint = elemRay.Point;

                Point3D pieceEnterPoint;
                if (probe3d.HasWedge)
                {
                    // With a wedge, the entry point is where the centre ray meets a wedge bottom
                    // face, taking the nearest intersection over all wedges. Without a wedge, the
                    // ray's own start point is used.
                    var res = probe3d.Wedges3D.Select(w => w.BottomFace.ClosestRayIntersect_NormalRay(elemRay)).ToList();
                    pieceEnterPoint = res.MinBy(x => x.Distance).First().NormalRay.Point;
                }
                else
                {
                    pieceEnterPoint = delayLinePoint;
                }

                // The entry point is moved into probe-local coordinates first, so that the
                // translation below, which is applied after toLocalPoint, shifts local points to
                // put the entry point at the origin.
                pieceEnterPoint.TransformBy(toLocalPoint);
                // Transforms apply right to left: world to probe-local, then the shift to the
                // entry point, then a mirror in the XY plane that flips the sign of Z.
                Transformation toGEcoordsTransform =
                    new Mirror(new Plane(Point3D.Origin, Vector3D.AxisZ))
                    * new Translation(pieceEnterPoint.ToVector().Reversed())
                    * toLocalPoint;


                // Writes one named child with the transformed point. X and Y are swapped on
                // output, so the written X is the transformed Y.
                void Func(Point3D point, string elemName, XmlElement elem, XmlDocument xmlDoc)
                {
                    Point3D temp1 = point.Transformed(toGEcoordsTransform);
                    var newGE = xmlDoc.CreateElement(elemName);
                    newGE.AddAttribute("X", temp1.Y);
                    newGE.AddAttribute("Y", temp1.X);
                    newGE.AddAttribute("Z", temp1.Z);
                    elem.AppendChild(newGE);
                }

                // Lifts a 2D point into 3D with ToPoint3DXZ, passing the probe's SidePosition,
                // then writes it through Func.
                void Func2(MiraRa.esgPoint point2D, string elemName, XmlElement elem, XmlDocument xmlDoc) => Func(point2D.ToPoint3DXZ((double)Beamset.Probe.SidePosition), elemName, elem, xmlDoc);


                // When both exist, the 3D rendered tree takes priority over the 2D one.
                if (Beam3D?.LastRenderedBeamTree3D != null)
                {

                    BeamNode3D pieceExitNode = Beamset.GetPieceIntersectNode(Beam3D.LastRenderedBeamTree3D);
                    Func(pieceExitNode.Point, "ExitPoint", newXmlElement, doc);

                    Func(Beam3D.LastRenderedBeamTree3D.RootNode.Point, "TransducerPoint", newXmlElement, doc);

                    return newXmlElement;

                }
                else if (LastRenderedBeamTree != null)
                {
                    var pieceExitNode = Beamset.GetPieceIntersectNode(LastRenderedBeamTree);
                    Func2(pieceExitNode.Point, "ExitPoint", newXmlElement, doc);
                    Func2(LastRenderedBeamTree.RootNode.Point, "TransducerPoint", newXmlElement, doc);
                    return newXmlElement;
                }
                else return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        #region IBeamTreeContext
        /// <summary>
        /// These context members are answered by the owning beamset. Only BeamTree and
        /// CatchBeamTree return state held on this beam.
        /// </summary>
        public VelocityModes VelocityMode => Beamset.VelocityMode;
        public esgPoint ProbeBottomFrontRequestedValues => Beamset.ProbeBottomFrontRequestedValues;

        public MiraRa.BeamTree BeamTree => LastRenderedBeamTree;
        public MiraRa.BeamTree CatchBeamTree => LastRenderedCatchBeamTree;
        #endregion

        public BeamNode GetPieceIntersectNode(MiraRa.BeamTree bt) => Beamset.GetPieceIntersectNode(bt);
        public MiraRa._3D.BeamNode3D GetPieceIntersectNode(MiraRa._3D.BeamTree3D bt) => Beamset.GetPieceIntersectNode(bt);


        public BeamNode GetFirstInsidePieceNode(MiraRa.BeamTree bt) => Beamset.GetFirstInsidePieceNode(bt);
        public BeamNode3D GetFirstInsidePieceNode(MiraRa._3D.BeamTree3D bt) => Beamset.GetFirstInsidePieceNode(bt);

        public CoordinateFrame GetFrontCenterCoordinateFrame(BeamTree3D bt) => Beamset.GetFrontCenterCoordinateFrame(bt);
        public CoordinateFrame GetFrontCenterCoordinateFrame(BeamTree bt) => Beamset.GetFrontCenterCoordinateFrame(bt);


        public double NearFieldCorrected(double beamDistanceBeforePiece, double refractedAngle, double alphaAngle) 
            => Beamset.NearFieldCorrected(beamDistanceBeforePiece, refractedAngle, alphaAngle);
        public double AlphaAngle(double refractedAngle) 
            => Beamset.AlphaAngle(refractedAngle);

		public BeamNode GetCatchPieceIntersectNode2D() => LastRenderedBeamTreeCatchPieceIntersectNode;
		/// <summary>
		/// Returns the cached catch intersect node stored on Beam3D, rather than computing it
		/// through the beamset as GetPieceIntersectNode does.
		/// </summary>
		public BeamNode3D GetCatchPieceIntersectNode3D() => Beam3D.LastRenderedBeamTree3DCatchPieceIntersectNode;
    }
}

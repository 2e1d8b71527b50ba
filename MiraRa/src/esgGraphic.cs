/*
 * Serves as the common base for drawable geometry. It holds pen and brush styles, selection and
 * lock flags, ultrasonic material values used by ray tracing, extrusion settings for 3D, and the
 * Parent link that chains graphics together. Most geometry members are virtual defaults that
 * return null, zero or empty or do nothing. The snapping, hit-testing, bounding and cloning
 * helpers build on whatever SnapPoints, GetHandle, BoundingPoints, CreateInteractiveRegion and
 * Clone a subclass supplies. Persistence runs through XMLNodeSave and XMLNodeLoad, and ToXMLString
 * and LoadFromXML wrap one graphic in a temporary esgLayer. Setting MaterialName pulls material
 * values from StaticReference.AllMaterials, while SetTrueMaterial and XML loading write those
 * fields directly.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml;
using MiraRa.Primitives;
using System.Linq;
using System.Security;
using System.Collections.Generic;
using MiraRa._3D;
using System.Linq.Expressions;
using MiraRa._3D.RayTracing;
using MiraRa.Utilities;
using NDTLib;
using SYTAREX;
using SYTAREX.Services;
using devDept.Geometry;
using MathUtils;
using MathUtils.Geometry;
using MoreLinq;

namespace MiraRa
{
    public partial class esgGraphic : IMaterialInterationProperties
    {
        /// <summary>
        /// SnapPoint multiplies the caller's tolerance by this to get its starting search radius,
        /// so a point up to twice the tolerance away can still be picked as the nearest candidate.
        /// </summary>
        protected const double SNAP_BUFFER = 2;
        protected const double SNAP_TOLERANCE = 35;

        #region Member Variables
        public bool LockAspectRatio { get; set; } = true;
        public bool Snappable = true;
        public bool IntersectDynamics = true;
        public bool FitIgnore = false;
        public bool InEdit = false;
        public bool Locked = false;
        public bool Selected = false;
        private string _Name = "";
        public string _Tag = "";
        object _tagObject;
        #endregion

        #region Generic Dynamic Geometry Members
        /// <summary>
        /// Link to the enclosing graphic; TopParentGraphic and the ParentChain properties walk it
        /// recursively, so a null Parent marks the top of a chain.
        /// </summary>
        public esgGraphic Parent;

        #endregion

        public GeometryCategories _Category;

        internal string _UUID = "";
        #region Member Variables for Raytrace Properties

        public bool CanRayTrace { get; set; } = true;
        protected internal bool _Reflective;
        protected internal bool _Refractive = false;
        protected internal bool _AbsorbRay = false;

        // Velocity of ultrasonic waves in matterial (average)
        public float _VelocityLong;
        public float _VelocityShear;
        // Name of material in MATERIALS.XML
        public string _MaterialName = "";
        private float _Density;
        #endregion

        private NDTLib.MaterialStates _materialState;
        float _Impedance;

        internal double _ExtrudeDepth;
        /// <summary>
        /// NaN marks the Z start as unset; the ExtrudeZ and ExtrudeDepth getters read NaN on one
        /// side as 0 when the other side is set.
        /// </summary>
        internal double _ExtrudeZ = double.NaN;
        internal ExtrudeFromModes _ExtrudeFrom;
        internal ExtrudeTransformMode _ExtrudeTransformMode;
        internal bool _Hide3D = false;
        public bool Hide3DExtrusions = false;


        public bool ApplyAlphaTo3D = true;

        public virtual bool ContributesToExtents { get; set; } = true;

        public int RayTracePriority { get; set; }

        /// <summary>
        /// FlipH and FlipV forward to this 3D primitive when it is present;
        /// CopyEsgGraphicClassProperties shares the same instance with the copy rather than
        /// duplicating it.
        /// </summary>
        public esg3DPrimitive Primative = null;
        /// <summary>
        /// Builds the 3D entities for this graphic and maps each one back to the graphic it stands
        /// for; the SetGet3DEntitiesSimple overloads fill it with single-entry dictionaries.
        /// </summary>
        public Func<SceneBuilder3D, IDictionary<devDept.Eyeshot.Entities.Entity, esgGraphic>> Get3DEntities;
        public Func<SceneBuilder3D, IEnumerable<IRayTraceable>> GetRayTraceable;
        public devDept.Geometry.Transformation Matrix3DTransform { get; set; }

        protected float INtoMM(float IN)
        {
            // Uses 25.4 mm per inch, so 2 in gives 50.8 mm; MMtoIN divides by the same factor.
            return IN * 25.4f;
        }

        protected float MMtoIN(float MM)
        {
            return MM / 25.4f;
        }

        protected double INtoMM(double IN)
        {
            return IN * 25.4d;
        }

        protected double MMtoIN(double MM)
        {
            return MM / 25.4d;
        }

        public virtual void Dispose()
        { }

        /// <summary>
        /// Recurses through Parent until it reaches a graphic with no parent; a graphic without a
        /// parent returns itself.
        /// </summary>
        public esgGraphic TopParentGraphic
        {
            get
            {
                if (Parent != null)
                {
                    return Parent.TopParentGraphic;
                }

                return this;
            }
        }

        /// <summary>
        /// Lists this graphic first, then each ancestor upward. For C whose parent is B whose
        /// parent is A, the result is C, B, A.
        /// </summary>
        public IEnumerable<esgGraphic> ParentChain
        {
            get
            {
                if (Parent != null)
                {
                    return MoreEnumerable.Prepend(Parent.ParentChain, this);
                }

                return new esgGraphic[] { this };
            }
        }

        /// <summary>
        /// Same walk as ParentChain but without this graphic, so C gives B, A, and a graphic with
        /// no parent gives an empty sequence.
        /// </summary>
        public IEnumerable<esgGraphic> ParentChainExclusive
        {
            get
            {
                return Parent != null ? Parent.ParentChain : Enumerable.Empty<esgGraphic>();
            }
        }

        public virtual bool IsValid()
        {
            return true;
        }

        public virtual void Draw(RenderSurface Surface, Graphics dc)
        {
        }

        /// <summary>
        /// Handles are numbered from 1 to HandleCount and are tested in world coordinates at scale
        /// 1; the base HandleCount of 0 makes this return false.
        /// </summary>
        public bool HandleInRectangle(RectangleF rect)
        {
            for (int h = 1; h <= HandleCount; h++)
            {
                if (rect.Contains(GetHandle(h)))
                {
                    return true;
                }
            }
            return false;
        }

        public virtual esgPoint[] BoundingPoints()
        {
            return null;
        }

        public virtual List<DynamicDimension> GetDynamicDimensions()
        {
            return null;
        }

        /// <summary>
        /// Creates a plain esgGraphic and copies only the base fields into it, so a subclass that
        /// must keep its own type and geometry overrides this.
        /// </summary>
        public virtual esgGraphic Clone()
        {
            esgGraphic grf = new esgGraphic();
            grf.Copy(this);
            return grf;
        }

        protected internal void Copy(esgGraphic Source)
        {
            CopyEsgGraphicClassProperties(Source);
        }

        /// <summary>
        /// Copies the shared base state from Source and returns this graphic so the call can be
        /// chained. UUID, Category, ContributesToExtents, velocities and density are not assigned
        /// directly here; the material values arrive only through SetTrueMaterial at the end.
        /// </summary>
        public esgGraphic CopyEsgGraphicClassProperties(esgGraphic Source)
        {
            Color = Source.Color;
            _Name = Source._Name;
            _Tag = Source._Tag;
            _tagObject = Source._tagObject;
            Selected = Source.Selected;
            Snappable = Source.Snappable;
            Reflective = Source.Reflective;
            Refractive = Source.Refractive;
            RayTracePriority = Source.RayTracePriority;
            Locked = Source.Locked;
            FitIgnore = Source.FitIgnore;
            _AbsorbRay = Source._AbsorbRay;
            CanRayTrace = Source.CanRayTrace;
            _ExtrudeDepth = Source._ExtrudeDepth;
            _ExtrudeZ = Source._ExtrudeZ;
            _ExtrudeFrom = Source._ExtrudeFrom;
            _ExtrudeTransformMode = Source._ExtrudeTransformMode;
            // Primative and both delegates are shared by reference, so the copy's delegates still
            // capture whatever the source's lambdas captured.
            Primative = Source.Primative;
            // The 3D transform is cloned, so later changes to either graphic's matrix do not reach
            // the other; a null source matrix stays null.
            Matrix3DTransform = Source.Matrix3DTransform?.Clone() as Transformation;
            Get3DEntities = Source.Get3DEntities;
            GetRayTraceable = Source.GetRayTraceable;
            Hide3D = Source.Hide3D;
            Hide3DExtrusions = Source.Hide3DExtrusions;
            ApplyAlphaTo3D = Source.ApplyAlphaTo3D;
            // The copy is attached to the same parent as the source, so TopParentGraphic and
            // ParentChain give the same ancestors for both.
            Parent = Source.Parent;
            // The pen and brush are cloned rather than shared, and the Color assigned above is
            // replaced by the cloned pen. Any exception while cloning is swallowed, which leaves
            // the copy with its earlier pen or brush.
            try
            {
                if (Source.LineStyle != null)
                {
                    LineStyle = (Pen)Source.LineStyle.Clone();
                }

                if (Source.FillStyle != null)
                {
                    FillStyle = (Brush)Source.FillStyle.Clone();
                }
            }
            catch
            {
            }

            // Material values come from the source's Material, whose TrueMaterial is passed to
            // SetTrueMaterial to set name, velocities, density, impedance and state.
            if (Source?.Material?.TrueMaterial != null)
                SetTrueMaterial(Source.Material.TrueMaterial);

            return this;
        }

        public virtual string Readout(IFormatReadout Formatter)
        {
            return "";
        }

        public virtual esgPolyline Polyline()
        {
            return null;
        }

        public virtual esgLine[] Lines()
        {
            return null;
        }

        public virtual esgPoint[] SnapPoints()
        {
            return null;
        }

        /// <summary>
        /// Finds the snap point nearest to PointRef. With Tolerance 10 the search starts at 20;
        /// points at 15 and 8 snap first to 15 and then to 8, and 8 &lt; 10 returns true. If only
        /// the point at 15 exists, PointSnap is set to it but the result is false, so callers must
        /// check the return value before using PointSnap.
        /// </summary>
        public virtual bool SnapPoint(esgPoint PointRef, double Tolerance, out esgPoint PointSnap)
        {
            PointSnap = esgPoint.EmptyPoint;
            esgPoint[] SnapPnts = SnapPoints();
            if (SnapPnts == null)
            {
                return false;
            }

            // Starting above Tolerance lets the loop record a nearest candidate even when it is
            // outside the tolerance that the final test applies.
            double MinDist = Tolerance * SNAP_BUFFER;

            if (SnapPnts != null)
            {
                double Dist;
                foreach (var PointTry in SnapPnts)
                {
                    Dist = PointRef.Distance(PointTry);
                    if (Dist < MinDist)
                    {
                        PointSnap = PointTry;
                        MinDist = Dist;
                    }
                }
            }

            // The strict comparison means a point exactly at Tolerance does not count as a snap.
            return MinDist < Tolerance;
        }

        /// <summary>
        /// Builds the region from BoundingPoints, which the base class returns as null, so a
        /// subclass without an override passes null to esgRegion.
        /// </summary>
        public virtual esgRegion MBR()
        {
            esgRegion region = new esgRegion(BoundingPoints());
            return region;
        }

        public virtual void FlipH(esgPoint Center)
        {
            if (Primative != null)
            {
                Primative.FlipH(Center);
            }
        }

        public virtual void FlipV(esgPoint Center)
        {
            if (Primative != null)
            {
                Primative.FlipV(Center);
            }
        }

        public virtual esgPoint OrthoRefPoint(int Handle)
        {
            return esgPoint.EmptyPoint;
        }

        public virtual esgGraphic AlternativeRayTraceGraphic()
        {
            return null;
        }

        public virtual int HandleCount
        {
            get
            {
                return 0;
            }
        }

        public virtual esgPoint GetHandle(int handleNumber)
        {
            return GetHandle(handleNumber, 1f);
        }

        public virtual esgPoint GetHandle(int handleNumber, double Scale)
        {
            return new esgPoint(0, 0);
        }

        public virtual Cursor GetHandleCursor(int handleNumber)
        {
            return Cursors.Default;
        }

        public virtual Cursor GetHandleCursor(esgPoint HandlePoint)
        {
            return Cursors.Default;
        }

        #region Private and Hidden Functions
        protected internal GraphicsPath AreaPath = null;
        protected internal Region AreaRegion = null;

        /// <summary>
        /// The base builds no region and clears the fields, so the hit tests below return false for
        /// graphics that do not override this.
        /// </summary>
        protected internal virtual void CreateInteractiveRegion(RenderSurface Surface)
        {
            AreaPath = null;
            AreaRegion = null;
        }

        /// <summary>
        /// Rebuilds the interactive region on every call before testing, so the test always uses
        /// the current geometry and surface mapping.
        /// </summary>
        public virtual bool PointInInteractiveRegion(esgPoint PointView, RenderSurface Surface)
        {
            CreateInteractiveRegion(Surface);
            if (AreaRegion == null)
            {
                return false;
            }
            // Any exception from the region test is reported as a miss rather than passed to the
            // caller.
            try
            {
                return AreaRegion.IsVisible(PointView);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Converts the world point and each handle to view coordinates and tests a 6 by 6 box
        /// centered on the handle. A handle at (100, 50) gives the box 97 to 103 by 47 to 53, and
        /// RectangleF.Contains excludes the right and bottom edges. The first matching handle
        /// number is returned, starting from 1, and -1 means no handle was hit.
        /// </summary>
        internal int PointOnHandle(esgPoint PointWorld, RenderSurface Surface)
        {
            // Only X and Y are reset in the loop, so the 6 by 6 size set here carries over to
            // every handle.
            RectangleF Rectangle = new RectangleF(0, 0, 6, 6);
            esgPoint Handle;
            esgPoint Point = (esgPoint)Surface.TransWorldToView(PointWorld);

            for (int i = 1, loopTo = HandleCount; i <= loopTo; i++)
            {
                Handle = (esgPoint)Surface.TransWorldToView(GetHandle(i));
                Rectangle.X = (float)Handle.X - 3f;
                Rectangle.Y = (float)Handle.Y - 3f;
                if (Rectangle.Contains(Point))
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Single-handle form of the test above, using the same 6 by 6 view box around handle
        /// PointNum.
        /// </summary>
        internal bool PointOnHandle(int PointNum, esgPoint PointWorld, RenderSurface Surface)
        {
            RectangleF Rectangle = new RectangleF(0, 0, 6, 6);
            esgPoint Handle;
            esgPoint Point = (esgPoint)Surface.TransWorldToView(PointWorld);

            Handle = (esgPoint)Surface.TransWorldToView(GetHandle(PointNum));
            Rectangle.X = (float)Handle.X - 3;
            Rectangle.Y = (float)Handle.Y - 3;
            if (Rectangle.Contains(Point))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Rebuilds the region like PointInInteractiveRegion and tests it against the rectangle
        /// that esgRectangle.ViewRectangle produces for the surface; a graphic without a region
        /// reports no intersection.
        /// </summary>
        internal virtual bool IntersectsWith(RectangleF rectangle, RenderSurface Surface)
        {
            bool Intersects = false;
            esgRectangle R = new esgRectangle(rectangle);

            CreateInteractiveRegion(Surface);

            if (AreaRegion == null)
            {
                return false;
            }

            Intersects = AreaRegion.IsVisible(R.ViewRectangle(Surface));

            return Intersects;
        }
        #endregion

        #region Transform Functions
        public virtual void Move(double deltaX, double deltaY, RenderSurface surface = null)
        {
        }

        public virtual void Scale(esgPoint RefPoint, double ScaleX, double ScaleY)
        {
        }

        /// <summary>
        /// Uniform scale that passes the same factor for X and Y to the virtual two-factor
        /// overload.
        /// </summary>
        public void Scale(esgPoint RefPoint, double Scale)
        {
            this.Scale(RefPoint, Scale, Scale);
        }

        /// <summary>
        /// The base does not move a handle; it only refreshes dynamic geometry, so overrides that
        /// move handles can call it afterward to refresh dependents.
        /// </summary>
        public virtual void MoveHandleTo(RenderSurface Surface, esgPoint point, int handleNumber)
        {
           DoUpdateDynamics(Surface);
        }

        /// <summary>
        /// Only graphics that implement IDynamicGeometry are refreshed; for all others this does
        /// nothing.
        /// </summary>
        protected void DoUpdateDynamics(RenderSurface Surface)
        {
            if (this is IDynamicGeometry)
            {
                (this as IDynamicGeometry).UpdateDynamics(Surface);
            }
        }
        public virtual void Rotate(esgPoint RefPoint, double Degrees, ArcDirections Direction)
        {
        }

        #endregion

        /// <summary>
        /// Disposes the cached GDI+ path and region before dropping them, so the native handles are
        /// released rather than waiting for collection.
        /// </summary>
        protected internal void Invalidate()
        {
            // Remove the path and region from the graphic, this will cause them to be rebuilt on next call or drawing operation
            if (AreaPath != null)
            {
                AreaPath.Dispose();
                AreaPath = null;
            }

            if (AreaRegion != null)
            {
                AreaRegion.Dispose();
                AreaRegion = null;
            }
        }

        /// <summary>
        /// Serializes one graphic by placing it in a temporary unnamed layer and letting the layer
        /// write it under an esgGraphicNode root; LoadFromXML reverses this.
        /// </summary>
        public string ToXMLString()
        {
            XmlDocument xmldoc = new XmlDocument();
            XmlElement Node = xmldoc.CreateElement("esgGraphicNode");
            xmldoc.AppendChild(Node);

            esgLayer Lyr = new esgLayer("");
            Lyr.Add(this);
            Lyr.XMLSave(Node);
            return xmldoc.OuterXml;
        }

        #region XML
        /// <summary>
        /// Writes the common attributes; subclasses override to add their geometry. The material
        /// values are written as stored, so loading restores them without a material-file lookup.
        /// </summary>
        public virtual void XMLNodeSave(XmlElement Node)
        {
            Node.InnerText = " ";
            Node.AddAttribute("ProgID", this.GetProgID());

            Node.AddAttribute("Name", _Name);

            Node.AddAttribute("UUID", UUID);

            // Save drawing styles
            if (this.LineStyle != null) Node.AddAttribute("PenColor", LineStyle.Color);
            // The PenColor line above reads LineStyle, whose base getter creates a black pen when
            // none exists, so in the base class _Pen is set by the time this check runs.
            if (_Pen != null)
            {
                Node.AddAttribute("PenWidth", _Pen.Width);
                Node.AddAttribute("PenDashStyle", (int)_Pen.DashStyle);
                Node.AddAttribute("PenStartCap", (int)_Pen.StartCap);
                Node.AddAttribute("PenEndCap", (int)_Pen.EndCap);
            }

            // Save Raytrace Properties 
            Node.AddAttribute("Reflective", Reflective);
            // Both velocities, density and impedance are saved even when a material name is
            // present, because XMLNodeLoad writes the fields directly rather than through the
            // MaterialName setter.
            Node.AddAttribute("Refractive", Refractive);
            Node.AddAttribute("VelocityLong", _VelocityLong);
            Node.AddAttribute("VelocityShear", _VelocityShear);
            Node.AddAttribute("Density", _Density);
            Node.AddAttribute("Impedance", _Impedance);
            Node.AddAttribute("AbsorbRay", _AbsorbRay);
            Node.AddAttribute("MaterialName", _MaterialName);

            // User-Tagging
            Node.AddAttribute("Tag", _Tag);
            Node.AddAttribute("ExtrudeDepth", _ExtrudeDepth);
            Node.AddAttribute("ExtrudeZ", _ExtrudeZ);
            Node.AddAttribute("ExtrudeFrom", _ExtrudeFrom.ToString());
            Node.AddAttribute("ExtrudeTransformMode", _ExtrudeTransformMode.ToString());
            Node.AddAttribute("ContributesToExtents", ContributesToExtents);
            Node.AddAttribute("ApplyAlphaTo3D", ApplyAlphaTo3D);
            Node.AddAttribute("RayTracePriority", RayTracePriority);

            // Personalities
            if (this._fillStyle != null) Node.AddAttribute("FillColor", (FillStyle as SolidBrush).Color);
        }

        /// <summary>
        /// Restores the attributes written by XMLNodeSave, using defaults for missing ones:
        /// velocities 5.89 and 3.24, material name Steel, density, impedance and pen width 0.
        /// FitIgnore is reset to false because it is not saved.
        /// </summary>
        public virtual void XMLNodeLoad(XmlElement Node)
        {
            // Set Defaults
            FitIgnore = false;

            // Reading LineStyle creates a pen when none exists, so in the base class the pen color
            // and the settings in the next block are always loaded.
            if (LineStyle != null)
            {
                // Load Drawing Styles
                LineStyle.Color = Node.GetAttributeColor("PenColor");
            }

            if (_Pen != null)
            {
                _Pen.Width = Node.GetAttributeFloat("PenWidth", 0);
                _Pen.DashStyle = (DashStyle)Node.GetAttributeInt("PenDashStyle", (int)DashStyle.Solid);
                _Pen.StartCap = (System.Drawing.Drawing2D.LineCap)Node.GetAttributeInt("PenStartCap", (int)System.Drawing.Drawing2D.LineCap.Flat);
                _Pen.EndCap = (System.Drawing.Drawing2D.LineCap)Node.GetAttributeInt("PenEndCap", (int)System.Drawing.Drawing2D.LineCap.Flat);
            }

            // Load Raytrace Properties
            Reflective = Node.GetAttributeBool("Reflective", false);
            // Fields are assigned directly, so loading a MaterialName does not trigger the
            // material lookup that would overwrite the saved velocities and density.
            Refractive = Node.GetAttributeBool("Refractive", false);
            _AbsorbRay = Node.GetAttributeBool("AbsorbRay", false);
            _VelocityLong = Node.GetAttributeFloat("VelocityLong", 5.89f);
            _VelocityShear = Node.GetAttributeFloat("VelocityShear", 3.24f);
            _Density = Node.GetAttributeFloat("Density", 0);
            _Impedance = Node.GetAttributeFloat("Impedance", 0);
            _MaterialName = Node.GetAttributeString("MaterialName", "Steel");
            _Tag = Node.GetAttributeString("Tag", "");

            // The saved UUID is restored, which keeps any per-UUID render override on the surface
            // matched to this graphic.
            UUID = Node.GetAttributeString("UUID", "");
            _Name = Node.GetAttributeString("Name", "");

            _ExtrudeDepth = Node.GetAttributeDouble("ExtrudeDepth", 0);
            // A missing ExtrudeZ loads as 0, not the NaN a new graphic starts with.
            _ExtrudeZ = Node.GetAttributeDouble("ExtrudeZ", 0);
            // GetAttribute returns an empty string for a missing attribute, and a failed
            // Enum.TryParse sets its out value to the enum's default, so a missing or unknown mode
            // resets to that default.
            Enum.TryParse<ExtrudeFromModes>(Node.GetAttribute("ExtrudeFrom"), out _ExtrudeFrom);
            Enum.TryParse<ExtrudeTransformMode>(Node.GetAttribute("ExtrudeTransformMode"), out _ExtrudeTransformMode);


            ApplyAlphaTo3D = Node.GetAttributeBool("ApplyAlphaTo3D", true);
            ContributesToExtents = Node.GetAttributeBool("ContributesToExtents", true);
            RayTracePriority = Node.GetAttributeInt("RayTracePriority", 0);

            // Personalities
            if (Node.HasAttribute("FillColor")) this.FillStyle = new SolidBrush(Node.GetAttributeColor("FillColor"));
        }

        public virtual string SVG(XmlDocument doc = null, RenderSurface Surface = null)
        {
            return "";
        }

        /// <summary>
        /// Writes a stroke-only style; red with width 2 gives stroke:rgb(255,0,0);stroke-width:2.
        /// </summary>
        internal void SGVStyle(XmlElement svgNode)
        {
            ////.stroke:rgb(255,0,0);stroke-width:2
            string StyleAtt = "";
            StyleAtt = string.Format("stroke:rgb({0},{1},{2});stroke-width:{3}", LineColor.R, LineColor.G, LineColor.B, LineWidth);
            svgNode.SetAttribute("style", StyleAtt);
        }

        public virtual XmlElement SVGElement(XmlDocument doc)
        {
            return null;
        }

        /// <summary>
        /// Builds the same stroke style as SGVStyle and, when a fill is set, appends the fill color
        /// taken from FillStyle as a SolidBrush, for example
        /// stroke:rgb(255,0,0);stroke-width:2;fill:rgb(0,0,255).
        /// </summary>
        public virtual void SVGNodeSave(XmlElement node)
        {
            //.stroke:rgb(255,0,0);stroke-width:2
            string StyleAtt = string.Format("stroke:rgb({0},{1},{2});stroke-width:{3}", LineColor.R, LineColor.G, LineColor.B, LineWidth);
            if (FillStyle != null)
            {// fill: rgb(255, 0, 0)
                StyleAtt = string.Format("{0};fill:rgb({1},{2},{3})", StyleAtt, (FillStyle as SolidBrush).Color.R, (FillStyle as SolidBrush).Color.G, (FillStyle as SolidBrush).Color.B);
            }

            node.AddAttribute("style", StyleAtt);
        }

        public virtual void SVGNodeLoad(XmlElement node)
        {
        }

        #endregion

        public virtual void Align(esgPoint ReferencePoint, AlignmentModes Mode)
        { }

        [Category("Material"), Description("Defines the longitudinal velocity of the geometry.")]
        public float VelocityLong
        {
            get
            {
                return _VelocityLong;
            }

            set
            {
                _VelocityLong = value;
            }
        }

        [Category("Material"), Description("Defines the shear velocity of the geometry.")]
        public float VelocityShear
        {
            get
            {
                return _VelocityShear;
            }

            set
            {
                _VelocityShear = value;
            }
        }

        /// <summary>
        /// Single-velocity alias that reads and writes the longitudinal velocity, so setting it
        /// also changes VelocityLong.
        /// </summary>
        [Category("Material"), Description("Defines the velocity of the geometry material.  Velocity maps to long velocity when only a single velocity is required.")]
        public virtual float Velocity
        {
            get
            {
                return _VelocityLong;
            }

            set
            {
                _VelocityLong = value;
            }
        }

        [Category("Material"), Description("Defines the name of the geometry material."), TypeConverter(typeof(MaterialStringConverter))]
        public string MaterialName
        {
            get
            {
                return _MaterialName;
            }

            // The name is stored before any check, so it is kept even when the lookup below finds
            // nothing and the velocity, density and impedance values stay unchanged.
            set
            {
                _MaterialName = value;
                // This reads value.Length, so an empty name keeps the current material values.
                if (value.Length == 0) return; // Failed

                // Force Velocity and Density to match material
                if (_MaterialName.ToLower() == "(piece)")
                {
                    // The (piece) name is matched case-insensitively and zeroes velocities and
                    // density, while impedance and material state keep their values.
                    _VelocityLong = 0;
                    _VelocityShear = 0;
                    _Density = 0;
                    return;
                }

                // The material name and geometry name 
                // must be synchronized 
                string impedanceKey = SecurityElement.Escape(_MaterialName);

                // Fetch the XmlElement from the selectxmlelement item in f the _allMaterials file
                XmlElement SchNode = (XmlElement)StaticReference.AllMaterials.SelectSingleNode(string.Format("//MATERIAL[@_Name='{0}']", impedanceKey));
                // The material name is escaped with SecurityElement.Escape before being placed in
                // the quoted XPath literal that looks up a MATERIAL element by its _Name
                // attribute. When a match is found, its velocities, density and impedance replace
                // the current values, and missing attributes in that element read as 0.
                if (SchNode != null)
                {
                    _VelocityLong = sytarexXML.GetAttributeFloat(SchNode, "LongVelocity");
                    _VelocityShear = SchNode.GetAttributeFloat("ShearVelocity", 0);
                    _Density = SchNode.GetAttributeFloat("Density", 0);
                    _Impedance = SchNode.GetAttributeFloat("Impedance", 0);

                    // Material state falls back to the current value when the element has no
                    // MaterialState attribute.
                    _materialState = SchNode.GetAttributeEnum<MaterialStates>("MaterialState", _materialState);
                }
            }
        }

        [Category("Material"), Description("Defines the density of the geometry material.")]
        public float Density
        {
            get
            {
                return _Density;
            }

            set
            {
                _Density = value;
            }
        }

        [Category(" "), Description("A generic string used for any context-specific purpose.")]
        public string Tag
        {
            get
            {
                return _Tag;
            }

            set
            {
                _Tag = value;
            }
        }

        [Category(" "), Description("A generic object used for any context-specific purpose.")]
        public object TagObject
        {
            get
            {
                return _tagObject;
            }

            set
            {
                _tagObject = value;
            }
        }

        [Category("Geometry"), Description("Defines the center point of the geometry.")]
        public virtual esgPoint Center
        {
            get
            {
                return esgPoint.EmptyPoint;
            }

            set
            {
            }
        }

        /// <summary>
        /// The getter reports 0 when depth is unset (NaN) but Z is set, so a partly initialized
        /// extrusion still yields finite Z1 and Z2.
        /// </summary>
        [Category("Geometry 3D"), Description("Defines the center point of the geometry.")]
        public virtual double ExtrudeDepth
        {
            set
            {
                _ExtrudeDepth = value;
            }

            get
            {
                if (double.IsNaN(_ExtrudeDepth) && !double.IsNaN(_ExtrudeZ)) return 0;
                return _ExtrudeDepth;
            }
        }

        [Category("Geometry 3D"), Description("Defines the center point of the geometry.")]
        public virtual double ExtrudeZ
        {
            set
            {
                _ExtrudeZ = value;
            }

            get
            {
                // A new graphic has depth 0 and Z NaN, so this getter reports 0 until Z is
                // assigned; it stays NaN only when both fields are NaN.
                if (double.IsNaN(_ExtrudeZ) && !double.IsNaN(_ExtrudeDepth)) return 0;
                return _ExtrudeZ;
            }
        }

        [Category("Geometry 3D"), Description("Defines the reference point from where the geometry is extruded.")]
        public virtual ExtrudeFromModes ExtrudeFrom
        {
            get
            {
                return _ExtrudeFrom;
            }

            set
            {
                _ExtrudeFrom = value;
            }
        }

        [Category("Geometry 3D"), Description("Defines whether the geometry is extruded or transformed.")]
        public virtual ExtrudeTransformMode ExtrudeTransformMode
        {
            get
            {
                return _ExtrudeTransformMode;
            }

            set
            {
                _ExtrudeTransformMode = value;
            }
        }

        [Category("Geometry 3D"), Description("")]
        public virtual bool Hide3D
        {
            get
            {
                return _Hide3D;
            }

            set
            {
                _Hide3D = value;
            }
        }

        /// <summary>
        /// Lower Z bound of the extrusion. With ExtrudeZ 10 and depth 4: Start gives 10, Center
        /// gives 8, End gives 6. An unlisted mode gives NaN.
        /// </summary>
        public double Z1
        {
            get
            {
                switch (ExtrudeFrom)
                {
                    case ExtrudeFromModes.Start:
                        return ExtrudeZ;
                    case ExtrudeFromModes.Center:
                        return ExtrudeZ - ExtrudeDepth / 2;
                    case ExtrudeFromModes.End:
                        return ExtrudeZ - ExtrudeDepth;
                    default:
                        return double.NaN;
                }
            }
        }

        /// <summary>
        /// Upper Z bound matching Z1. With ExtrudeZ 10 and depth 4: Start gives 14, Center gives
        /// 12, End gives 10.
        /// </summary>
        public double Z2
        {
            get
            {
                switch (ExtrudeFrom)
                {
                    case ExtrudeFromModes.Start:
                        return ExtrudeZ + ExtrudeDepth;
                    case ExtrudeFromModes.Center:
                        return ExtrudeZ + ExtrudeDepth / 2;
                    case ExtrudeFromModes.End:
                        return ExtrudeZ;
                    default:
                        return double.NaN;
                }
            }
        }

        public string DebugName
        {
            get
            {
                return (Name + " " + GetType().ToString());
            }
        }

        public GeometryCategories Category
        {
            get
            {
                return _Category;
            }

            set
            {
                _Category = value;
            }
        }

        #region Drawing Properties (Description, Pen, Color)

        protected internal Pen _Pen = null;
        internal static Pen AreaPen = new Pen(Color.Black, 7f);
        protected internal bool _Hilighted = false;
        protected Brush _fillStyle = null;

        /// <summary>
        /// The getter creates a black pen on first read, so every style property that goes through
        /// LineStyle also creates the pen as needed.
        /// </summary>
        [Browsable(false)]
        public virtual Pen LineStyle
        {
            get
            {
                if (_Pen == null)
                    _Pen = new Pen(Color.Black);
                return _Pen;
            }

            set
            {
                _Pen = value;
            }
        }

        [Browsable(false)]
        public Color Color
        {
            get
            {
                // The Transparent fallback applies only when an override of LineStyle returns
                // null, because the base getter always supplies a pen.
                return LineStyle?.Color ?? Color.Transparent;
            }

            set
            {
                // Setting the color creates a pen when none exists, otherwise it recolors the
                // existing pen in place, which also affects anyone sharing that pen object.
                if (_Pen == null)
                    _Pen = new Pen(value);
                else
                    _Pen.Color = value;
            }
        }

        [Browsable(false)]
        public bool Hilighted
        {
            get
            {
                return _Hilighted;
            }

            set
            {
                _Hilighted = value;
            }
        }

        [Description("Defines a brush of a single color. Brushes are used to fill graphics shapes, such as rectangles, ellipses, pies, polygons, and paths. This class cannot be inherited."), Category("Visual")]
        public virtual Brush FillStyle
        {
            get
            {
                return _fillStyle;
            }

            set
            {
                _fillStyle = value;
            }
        }

        [Category("Visual"), Description("Defines the line color of the geometry.")]
        public virtual Color LineColor
        {
            get
            {
                return LineStyle.Color;
            }

            set
            {
                LineStyle.Color = value;
            }
        }

        [Category("Visual"), Description("Defines the width of the pen used to draw the geometry.")]
        public virtual float LineWidth
        {
            get
            {
                return LineStyle.Width;
            }

            set
            {
                LineStyle.Width = value;
            }
        }

        [Category("Visual"), Description("Defines the style used for dashed lines drawn for the geometry.")]
        public virtual DashStyle LineDashStyle
        {
            get
            {
                return LineStyle.DashStyle;
            }

            set
            {
                LineStyle.DashStyle = value;
            }
        }

        [Category("Visual"), Description("Defines the cap style used at the start of lines drawn for this geometry.")]
        public virtual LineCap LineStartCap
        {
            get
            {
                return LineStyle.StartCap;
            }

            set
            {
                LineStyle.StartCap = value;
            }
        }

        [Category("Visual"), Description("Defines the cap style used at the end of lines drawn for this geometry.")]
        public virtual LineCap LineEndCap
        {
            get
            {
                return LineStyle.EndCap;
            }

            set
            {
                LineStyle.EndCap = value;
            }
        }
        #endregion

        #region Raytrace Visual Properties
        [Category("Raytrace"), Description("Defines whether or not the geometry will reflect a beam.")]
        public virtual bool Reflective
        {
            get
            {
                return (_Reflective);
            }

            set
            {
                _Reflective = value;
            }
        }

        [Category("Raytrace"), Description("Defines whether or not the geometry absorbe a beam and prpevent reflection.")]
        public virtual bool AbsorbRay
        {
            get
            {
                return (_AbsorbRay);
            }

            set
            {
                _AbsorbRay = value;
            }
        }

        [Category("Raytrace"), Description("Defines whether or not the geometry will refract a beam.")]
        public virtual bool Refractive
        {
            get
            {
                return (_Refractive);
            }

            set
            {
                _Refractive = value;
            }
        }

        /// <summary>
        /// Reflection needs the reflective flag, no absorption and ray tracing enabled; an
        /// absorbing graphic blocks both reflection and refraction.
        /// </summary>
        public bool CanReflect
        {
            get
            {
                return _Reflective && !AbsorbRay && CanRayTrace;
            }
        }

        public bool CanRefract
        {
            get
            {
                return _Refractive && !AbsorbRay && CanRayTrace;
            }
        }
        #endregion

        [Category(" "), Description("Defines Universaly Unique IDentifier for the geometry.")]
        public string UUID
        {
            set { _UUID = value; }
            get { return _UUID; }
        }

        [Category(" "), Description("Defines whether or not the geometry will refract a beam."), DisplayName("(Name)")]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        [Category(" ")]
        public virtual string GeometryTypeName
        {
            get
            {
                return ("Geometry");
            }
        }

        public virtual Bitmap GeometryGlyph
        {
            get
            {
                return (null);
            }
        }

        /// <summary>
        /// Draws 3 px wider than the line so the highlight shows around the geometry; a width of 2
        /// gives a 5 px pen. A new pen is created on each read.
        /// </summary>
        protected Pen HilightPen
        {
            get { return new Pen(Color.Yellow, LineWidth + 3); }
        }

        /// <summary>
        /// Divides the widened width by the transform's scale so the highlight keeps its on-screen
        /// width. If the matrix scales y by 2 and LineWidth is 1, the pen is (1+3)/2 = 2, which
        /// draws as 4 after the transform.
        /// </summary>
        protected Pen HilightPenForTransform(Matrix2 m)
        {
            float factor = CalcScaleFactor(m);

            // This ensures we overstrking the original geometry by 3px even if its been transformed
            return new Pen(Color.Yellow, (LineWidth + 3) / factor);
        }

        /// <summary>
        /// Transforms the unit segment from (0,0) to (0,1) and measures its length, so only the
        /// scale along y is measured and translation cancels out.
        /// </summary>
        private float CalcScaleFactor(Matrix2 m)
        {
            // Measure a unit length in vertical (y) direction
            esgPoint p1 = new esgPoint(0, 0);
            esgPoint p2 = new esgPoint(0, 1);

            p1.Transform(m);
            p2.Transform(m);


            return (float)p1.Distance(p2);
        }

        protected Brush HilightBrush
        {
            get
            {
                return Brushes.Yellow;
            }
        }

        /// <summary>
        /// When the surface's render override is on and it holds a style under this graphic's UUID,
        /// that style's pen is used. If the pen is null, or there is no override or no entry, the
        /// graphic's own LineStyle is returned.
        /// </summary>
        public virtual Pen GetDrawLineStyle(RenderSurface Surface)
        {
            if (!Surface._blnDoRenderOverride)
                return LineStyle;
            else
            {
                if (Surface._colOverrideStyles.ContainsKey(UUID))
                {
                    // If a match., return its value, otherwise return the normal brush
                    Pen BrushTemp = Surface._colOverrideStyles[this.UUID]._lineStyle;
                    if (BrushTemp != null)
                        return BrushTemp;
                    else
                        return LineStyle;
                }
                else
                {
                    return LineStyle;
                }
            }
        }

        /// <summary>
        /// Brush counterpart of GetDrawLineStyle, with the same UUID-keyed override lookup falling
        /// back to FillStyle.
        /// </summary>
        public virtual Brush GetDrawFillStyle(RenderSurface Surface)
        {
            if (!Surface._blnDoRenderOverride)
                return FillStyle;
            else
            {
                if (Surface._colOverrideStyles.ContainsKey(UUID))
                {
                    // If a match., return its value, otherwise return the normal brush
                    SolidBrush BrushTemp = Surface._colOverrideStyles[this.UUID]._fillStyle;
                    if (BrushTemp != null)
                        return BrushTemp;
                    else
                        return FillStyle;
                }
                else
                {
                    return FillStyle;
                }
            }
        }

        #region Graphic Comparison Methods
        public virtual bool IsGeometryDuplicate(esgGraphic Compare)
        {
            return (false);
        }

        #endregion

        #region Transform Methods

        public virtual void Transform(Matrix2 m)
        { }
        public void Transform(Transformation2D xform)
        {
            Transform(xform.ToMatrix2());
        }

        /// <summary>
        /// Returns a transformed copy and leaves this graphic unchanged, because the clone receives
        /// the transform.
        /// </summary>
        public esgGraphic Transformed(Transformation2D xform)
        {
            return CloneAndTransform(xform.ToMatrix2());
        }

        /// <summary>
        /// The result's type and geometry depend on the Clone override; with the base Clone, only
        /// base fields survive.
        /// </summary>
        public esgGraphic CloneAndTransform(Matrix2 m)
        {
            var clonedGraphic = Clone();
            clonedGraphic.Transform(m);
            return clonedGraphic;
        }

        #endregion

        /// <summary>
        /// The outline of the graphic in world coordinates; empty for a graphic without one.
        /// </summary>
        public virtual GraphicsPath GetGraphicsPath()
        {
            return new GraphicsPath();
        }

        public virtual bool ContainsPoint(esgPoint p)
        {
            return false;
        }

        public virtual bool HasArea()
        {
            return false;
        }

        /// <summary>
        /// A null or empty point list gives a default esgRectangle; otherwise the rectangle spans
        /// the minimum and maximum X and Y of the bounding points.
        /// </summary>
        public virtual esgRectangle BoundingRectangle()
        {
            esgPoint[] pts = BoundingPoints();
            if(pts == null || pts.Length == 0) 
                return new esgRectangle();

            Utilities.Helpers.GetMinMax(pts, out var minX, out var maxX, out var minY, out var maxY);
            return new esgRectangle(minX, minY, maxX, maxY);
        }

        /// <summary>
        /// The factory runs each time Get3DEntities is invoked, so each scene build gets a fresh
        /// entity mapped back to this graphic.
        /// </summary>
        public void SetGet3DEntitiesSimple(Func<devDept.Eyeshot.Entities.Entity> getEntity)
        {
            Get3DEntities = (SceneBuilder3D b) => new Dictionary<devDept.Eyeshot.Entities.Entity, esgGraphic>() { { getEntity(), this } };
        }

        /// <summary>
        /// Same as the previous overload, but the entity maps to the given graphic instead of this
        /// one.
        /// </summary>
        public void SetGet3DEntitiesSimple(Func<devDept.Eyeshot.Entities.Entity> getEntity, esgGraphic grf)
        {
            Get3DEntities = (SceneBuilder3D b) => new Dictionary<devDept.Eyeshot.Entities.Entity, esgGraphic>() { { getEntity(), grf } };
        }

        /// <summary>
        /// The same entity instance is returned on every invocation, unlike the factory overloads.
        /// </summary>
        public void SetGet3DEntitiesSimple(devDept.Eyeshot.Entities.Entity entity, esgGraphic grf)
        {
            Get3DEntities = (SceneBuilder3D b) => new Dictionary<devDept.Eyeshot.Entities.Entity, esgGraphic>() { { entity, grf } };
        }

        /// <summary>
        /// Values are read through the other graphic's getters, so its unset NaN depth or Z arrives
        /// here as 0 when the other side is set.
        /// </summary>
        public void CopyZDimensionFrom(esgGraphic other)
        {
            ExtrudeDepth = other.ExtrudeDepth;
            ExtrudeFrom = other.ExtrudeFrom;
            ExtrudeTransformMode = other.ExtrudeTransformMode;
            ExtrudeZ = other.ExtrudeZ;
        }

        /// <summary>
        /// Lets the layer parse the node and returns its first graphic, or null when the node
        /// produced none.
        /// </summary>
        public static esgGraphic LoadFromXML(XmlElement node)
        {
            var tempLayer = new esgLayer("");
            tempLayer.XMLAppendGeometryNode(node);
            return tempLayer.FirstOrDefault();
        }

        /// <summary>
        /// The brush is shared by reference rather than cloned, unlike in
        /// CopyEsgGraphicClassProperties, so later changes to one fill brush show in both graphics.
        /// Pen values are copied one by one into this graphic's own pen.
        /// </summary>
        public virtual void CopyStyleFrom(esgGraphic src)
        {
            Color = src.Color;
            LineColor = src.LineColor;
            LineDashStyle = src.LineDashStyle;
            LineEndCap = src.LineEndCap;
            LineStartCap = src.LineStartCap;
            LineWidth = src.LineWidth;
            FillStyle = src.FillStyle;
        }

        /// <summary>
        /// Builds a new NDTMaterial from the current fields on every read and passes it as both
        /// arguments, so changes to the result do not flow back into this graphic.
        /// </summary>
        public virtual SceneMaterial Material
        {
            get
            {
                var lmat = new NDTMaterial(_MaterialName, _VelocityLong, _VelocityShear, _Density, _Impedance, _materialState);
                return new SceneMaterial(lmat, lmat);
            }
        }

        /// <summary>
        /// Writes the name field directly instead of using the MaterialName setter, so the given
        /// material's values are not replaced by a material-file lookup.
        /// </summary>
        public void SetTrueMaterial(NDTMaterial material)
        {
            _MaterialName = material.Name;
            VelocityLong = material.VelocityLong;
            VelocityShear = material.VelocityShear;
            Density = material.Density;
            _Impedance = material.Impedance;
            _materialState = material.MaterialState;
        }

        /// <summary>
        /// Only ArgumentException from GetCurve2D is turned into null; any other exception
        /// propagates to the caller.
        /// </summary>
        public ICurve2D TryGetCurve2D()
        {
            try
            {
                return GetCurve2D();
            }
            catch (ArgumentException _)
            {
            }

            return null;
        }

        /// <summary>
        /// The base returns null, so TryGetCurve2D yields null for graphics that do not override
        /// this.
        /// </summary>
        public virtual ICurve2D GetCurve2D()
        {
            return null;
        }
    }
}

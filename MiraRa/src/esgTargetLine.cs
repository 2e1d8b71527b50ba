/*
 * A line target whose far end is found by casting a ray from its start along its angle onto the
 * reflective graphics of a layer. UpdateDynamics collects the graphics that can stop the ray,
 * moves End to the closest hit or, with no hit, to ten units along the ray, and builds a boundary
 * polyline from that ray. Drawing, hit testing, dimensions and ray tracing then use this boundary.
 * The layer used is remembered: a layer handed in is reused by later updates, while a snapshot
 * taken from the surface is rebuilt each time. Bore size, position and dimension display are saved
 * to and loaded from XML.
 */
using SYTAREX;
using SYTAREX.Services;
using System;
using MathUtils;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace MiraRa
{
	public class esgTargetLine : esgLine, IDynamicGeometry
	{
		private bool _blnShowDims;
		private double _position;
		/// <summary>
		/// Built by UpdateDynamics and null until the first trace; Draw, hit testing and FlipH all
		/// skip it while it is null.
		/// </summary>
		protected esgPolyline _plBoundary;
        /// <summary>
        /// Holds the layer the last trace ran against, either one handed in or the snapshot below.
        /// </summary>
        protected esgLayer _primaryRenderLayer;
		private bool _selectable = true;
		private double _dblBoreSize = 3d;
		/// <summary>
		/// Holds the snapshot made by the surface overload; when the primary layer is this
		/// snapshot, the next surface update rebuilds it.
		/// </summary>
		private esgLayer _snapshotLayer;

        #region Overrides
        public override esgGraphic Clone()
		{
			// The clone has the same type as the original, so it draws and behaves the same.
			var clone = new esgTargetLine();
			clone.Copy(this);
			return clone;
		}

		/// <summary>
		/// Copies the traced state and both layers, so the clone traces against the same layer as
		/// the source.
		/// </summary>
		public void Copy(esgTargetLine Source)
		{
			this._plBoundary = Source.Boundary;
			this._dblBoreSize = Source.BoreSize;
			this._position = Source.Position;
			this._blnShowDims = Source.ShowDims;
			this._selectable = Source.Selectable;
            this._primaryRenderLayer = Source._primaryRenderLayer;
			this._snapshotLayer = Source._snapshotLayer;
			base.Copy(Source);
		}

		public override esgGraphic AlternativeRayTraceGraphic()
		{
			// Returns null until a trace has built the boundary.
			return this._plBoundary;
		}
		#endregion

		#region Properties
		[System.ComponentModel.Category("Appearance")]
		public bool ShowDims
		{
			get
			{
				return this._blnShowDims;
			}
			set
			{
				this._blnShowDims = value;
			}
		}

		[System.ComponentModel.Category("Appearance")]
		public double BoreSize
		{
			get
			{
				return this._dblBoreSize;
			}
			set
			{
				this._dblBoreSize = value;
			}
		}

		public override string GeometryTypeName
		{
			get
			{
				return "Target";
			}
		}

		public override Bitmap GeometryGlyph
		{
			get
			{
				return Properties.Resources.ToolDrawNotchV;
			}
		}

		public esgPolyline Boundary
		{
			get
			{
				return this._plBoundary;
			}
		}

		public double Position
		{
			get
			{
				return this._position;
			}
			set
			{
				this._position = value;
				// Also sets ExtrudeZ, so the position and the extrusion depth always hold the same
				// value when set through this property.
				this.ExtrudeZ = value;
			}
		}

		public bool Selectable
		{
			get
			{
				return this._selectable;
			}
			set
			{
				this._selectable = value;
			}
		}


		/// <summary>
		/// X and Y read and write the start point directly.
		/// </summary>
		public double X
		{
			get { return base.Start.X; }
			set { base.Start.X = value; }
		}


		public double Y
		{
			get { return base.Start.Y; }
			set { base.Start.Y = value; }
		}
		#endregion

		#region Methods
		public override void Draw(RenderSurface Surface, Graphics dc)
		{
			// A target still being placed with zero length draws nothing.
			if (this.InEdit && this.Start == this.End)
				return;
			esgPoint p1 = (esgPoint)(Surface.TransWorldToView(this.Start));
			esgPoint p2 = (esgPoint)(Surface.TransWorldToView(this.End));

			// The centreline is forced to gray dots on every draw, whatever style was loaded. The
			// highlight pen is drawn first so the line sits on top of it.
			base.LineStyle.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
			base.LineStyle.Color = Color.Gray;
			if (this._Hilighted) { dc.DrawLine(HilightPen, p1, p2); }
			dc.DrawLine(LineStyle, p1, p2);
			if (Boundary != null)
			{
				// The boundary always draws solid black and mirrors this target's highlight state.
				Boundary.Color = Color.Black;
				Boundary.LineStyle.DashStyle = DashStyle.Solid;
				Boundary._Hilighted = this._Hilighted;
			}

			if (Boundary != null)
				Boundary.Draw(Surface, dc);

			if (Boundary != null)
			{
				if (this.Selected || this._blnShowDims || Surface._blnShowDynamicDimensions)
				{
					// The first dimension covers the centreline and the second the boundary's
					// first to last point. The third, from Points[3] to Points[1], needs at least
					// four points and is drawn only if its length rounded to two decimals differs
					// from the second. For example, 5.004 and 4.998 both round to 5.00, so the
					// third is skipped.
					esgDimension d = new esgDimension(this.Start, this.End, 0, 0.8f, "");

					d.Draw(Surface, dc);

					d.Start = Boundary.FirstPoint;
					d.End = Boundary.LastPoint;
					d.Draw(Surface, dc);

					double dlength = Math.Round(d.Length, 2);
					d.Start = Boundary.Points[3];
					d.End = Boundary.Points[1];
					if (dlength != Math.Round(d.Length, 2))
						d.Draw(Surface, dc);
				}
			}
		}

        public void UpdateDynamics(RenderSurface Surface)
        {
            // A layer that was handed in is reused; a temporary layer taken from the surface is
            // rebuilt on every call, so later traces see graphics added or moved since.
            if (this._primaryRenderLayer != null && this._primaryRenderLayer != this._snapshotLayer)
            {
                this.UpdateDynamics(this._primaryRenderLayer);
                return;
            }

            // Graphics and system layer are merged into a temporary layer, which is then kept as
            // the primary layer.
            esgLayer layer = new esgLayer("");
            layer.AddRange(Surface.Layers.Graphics);
            layer.AddRange(Surface.Layers.SystemLayer);
            this._snapshotLayer = layer;
            this.UpdateDynamics(layer);
        }

        public void UpdateDynamics(esgLayer layer)
        {
            // Recording the given layer as primary means a snapshot passed in from the surface
            // overload is recognised, and rebuilt, on the next surface update.
            this._primaryRenderLayer = layer;
            esgLayer intersectingGraphics = new esgLayer("");
            foreach (esgGraphic g in layer)
            {
                // Only graphics that are reflective, take part in dynamics and are not welds can
                // stop the ray.
                if (g.Reflective && g.IntersectDynamics && (g._Category & GeometryCategories.Weld) != GeometryCategories.Weld)
                {
                    intersectingGraphics.Add(g);
                }
            }
            esgPoint intersection;
            // The ray runs 999 units from Start along Angle; the hit nearest Start ends it, and
            // without any hit the line is cut to 10 units.
            esgLine ln = new esgLine(this.Start, this.Start.Project(999, this.Angle, PointTypes.Vertex), GeometryCategories.None);
            ln.LineDashStyle = DashStyle.Dash;
            if (ln.IntersectClosest(intersectingGraphics, ln.Start, out intersection) == true)
            {
                ln.End = intersection;
            }
            else
            {
                ln.Length = 10;
            }
            this.End = ln.End;
			this._plBoundary = new esgPolyline(ln);
        }

        /// <summary>
        /// Creates the region of interaction to be used on mouse hit tests
        /// </summary>
        protected internal override void CreateInteractiveRegion(RenderSurface Surface)
		{
			base.AreaPath = new GraphicsPath();

			// Without a boundary, or when the target is not selectable, the path stays empty and
			// nothing can be hit.
			if (Selectable && this._plBoundary != null)
			{
				base.AreaPath.AddPolygon(this._plBoundary.DrawPath(Surface));
			}

			base.AreaRegion = new Region(base.AreaPath);
		}

		public override int HandleCount
		{
			get { return this.Selectable ? 2 : 0; }
		}

		public override void MoveHandleTo(RenderSurface Surface, esgPoint point, int handleNumber)
		{
			if (handleNumber == 1)
			{
				base.Start = point;
			}
			else
			{
				base.End = point;
			}
			this.DoUpdateDynamics(Surface);
			this.Invalidate();
		}

		public override void FlipH(esgPoint Center)
		{
			base.FlipH(Center);
			// A boundary that UpdateDynamics has not yet built (a target loaded from a file) is
			// left to the next trace.
			this._plBoundary?.FlipH(Center);
			this.Invalidate();
		}

		public override void XMLNodeSave(XmlElement Node)
		{
			base.XMLNodeSave(Node);

			// The boundary and the traced end are not written; a loaded target gets them from its
			// next trace.
			Node.AddAttribute("BoreSize", this._dblBoreSize);
			Node.AddAttribute("Position", this._position);
			Node.AddAttribute("ShowDims", this._blnShowDims);
		}

		public override void XMLNodeLoad(XmlElement Node)
		{
			// The pen is reset before the base load, so any line style the base load reads
			// replaces this black default.
			base.LineStyle = new Pen(Color.Black);
			base.XMLNodeLoad(Node);
			_dblBoreSize = Node.GetAttributeDouble("BoreSize", 3);
			// The field is written directly, so unlike the Position setter this does not change
			// ExtrudeZ; the defaults 3, 0 and false match the field initializers.
			_position = Node.GetAttributeDouble("Position", 0d);
			_blnShowDims = Node.GetAttributeBool("ShowDims", false);
		}
		#endregion
	}
}

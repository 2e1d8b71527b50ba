/*
 * A refractive polygon cell carrying a temperature, velocity and density, filled with its palette
 * temperature color unless a fill style is set. Each cell is a parallelogram of a given size,
 * sheared sideways by slopeWidth and built either from its bottom-left corner or around a center.
 * Its center is the midpoint of the first and third corners. Values move in and out through
 * tab-separated import lines and several XML layouts, and some of those loaders also rebuild the
 * shape around the imported point.
 */
using System;
using System.Drawing;
using System.Xml;
using System.ComponentModel;

using SYTAREX.Services;
using MiraRa;
using TelmeTra;

namespace ZennoRia.Modules.HighTemp
{
	class TemperatureCell : esgPolygon
	{
		public override string GeometryTypeName
		{
			get { return "TemperatureCell"; }
		}

		public override Bitmap GeometryGlyph
		{
			get { return Properties.Resources.Gate; }
		}

		[Category("HighTemp")]
		public float Temperatured { get { return _Temperature; } set { _Temperature = value; } }
		/// <summary>
		/// Starts at 21, and this is the value that sets the fill color.
		/// </summary>
		public float _Temperature = 21;

		private float _Velocity =  5.9f;
		[Category("HighTemp")]
		public override float Velocity
		{
			get { return _Velocity; }
			// Setting Velocity also writes the value to the shear and longitudinal velocities;
			// loaders that assign _Velocity directly leave those two unchanged.
			set {	_Velocity = value; _VelocityShear = value; _VelocityLong = value; }
		}

		public float _Density = 0f;
		[Category("HighTemp")]
		public float Density { get { return _Density; } set { _Density = value; } }
	
		/// <summary>
		/// Construct a cell relative to a Bottom Left point
		/// </summary>
		public TemperatureCell(esgPoint BottomLeft, double Size, double slopeWidth)
		{
			ConstructCellBottomLeft(BottomLeft, Size, slopeWidth);
			Refractive = true;
			FillStyle = null;
		}

		private void ConstructCellBottomLeft(esgPoint BottomLeft, double Size, double slopeWidth)
		{
			// Corners run bottom-left, top-left shifted right by slopeWidth, top-right,
			// bottom-right, then back to bottom-left; for example, (0,0) with size 2 and slope 1
			// gives (0,0), (1,2), (3,2), (2,0) and (0,0).
			AddPoint(BottomLeft);
			Points.Add(BottomLeft.Offset(slopeWidth, Size));
			AddPoint(LastPoint.Offset(Size, 0));
			Points.Add(LastPoint.Offset(-slopeWidth, -Size));
			AddPoint(LastPoint.Offset(-Size, 0));
		}

		/// <summary>
		/// Construct a cell relative centered at Point
		/// </summary>
		public TemperatureCell(double Size, esgPoint Center, double slopeWidth)
		{
			ConstructCellCenter(Center, Size, slopeWidth);
			Refractive = true;
		}

		private void ConstructCellCenter(esgPoint Center, double Size, double slopeWidth)
		{
			// Steps from the center to the bottom-left corner by half of size plus slope in X and
			// half of size in Y; for example, center (5,5) with size 2 and slope 1 starts at
			// (3.5,4), and the midpoint of (3.5,4) and (6.5,6) gives back (5,5).
			Center = Center.Offset((Size + slopeWidth) / -2, Size / -2);
			AddPoint(Center);
			Points.Add(Center.Offset(slopeWidth, Size));
			AddPoint(LastPoint.Offset(Size, 0));
			Points.Add(LastPoint.Offset(-slopeWidth, -Size));
			AddPoint(LastPoint.Offset(-Size, 0));
			FillStyle = null;
		}

		public TemperatureCell()
		{
			Refractive = true;
		}

		public override void Draw(RenderSurface Surface, Graphics dc)
		{

			PointF[] pointsF = Surface.TransWorldToView(this.Points);
			if (pointsF.Length > 1)
			{
				// Without a fill style the cell is filled with its temperature color and no
				// outline is drawn; with one, it is filled and outlined using its own styles.
				if (FillStyle == null)
					dc.FillPolygon(new SolidBrush(TemperaturePaletteService.ValueColor(_Temperature)), pointsF);
				else
				{
					dc.FillPolygon(FillStyle, pointsF);
					dc.DrawPolygon(LineStyle, pointsF);
				}
			}
		}

		protected internal virtual System.Drawing.Drawing2D.GraphicsPath ConstructPath(RenderSurface Surface)
		{
			System.Drawing.Drawing2D.GraphicsPath tmppath = new System.Drawing.Drawing2D.GraphicsPath();
			if (Points.Count > 0)
			{
				esgPoint lastPoint = (esgPoint)Points[0];
				tmppath.StartFigure();
				for (int i = 1; i < Points.Count; i++)
				{
					if (Points[i].PointType == PointTypes.Point)
						tmppath.AddLine(Surface.TransWorldToView(lastPoint), Surface.TransWorldToView(Points[i]));
					else if (Points[i].PointType == PointTypes.ThreePointArc)
					{
						// A three-point arc is built from the previous point, the following point
						// and this one, so the loop then skips the following point and continues
						// from it.
						esgArc3pt.AddArcToAreaPath(Surface, tmppath, new esgArc3pt(lastPoint, (esgPoint)Points[i + 1], (esgPoint)Points[i]));
						i++;
					}
					else
						tmppath.AddLine(Surface.TransWorldToView(lastPoint), Surface.TransWorldToView(Points[i]));
					lastPoint = (esgPoint)Points[i];
				}
			}
			return tmppath;
		}

		protected override void CreateInteractiveRegion(RenderSurface Surface)
		{
			AreaPath = ConstructPath(Surface);
			// Closing the figure joins the last point back to the first, so the region covers the
			// whole cell.
			AreaPath.CloseFigure();
			AreaRegion = new Region(AreaPath);
		}

		public TemperatureCell Clone()
		{
			TemperatureCell tmp = new TemperatureCell();
			tmp.Copy(this);
			return tmp;
		}

		public TemperatureCell Clone(double X, double Y)
		{
			TemperatureCell tmp = new TemperatureCell();
			tmp.Copy(this);
			tmp.Move(X, Y, null);
			return tmp;
		}

		public XmlNode XMLNode(XmlDocument doc)
		{
			XmlElement tmpNode = doc.CreateElement("Cell");
			tmpNode.AddAttribute("Temp", _Temperature);
			tmpNode.AddAttribute("Velocity", _Velocity);
			// Writes only temperature, velocity and center; density and the corners are left out,
			// unlike XMLNodeSave.
			esgLine centerLine = new esgLine(FirstPoint, Points[2]);
			tmpNode.AddAttribute("CenterX", centerLine.Center.X);
			tmpNode.AddAttribute("CenterY", centerLine.Center.Y);
			return tmpNode;
		}

		public override esgPoint Center
		{
			get
			{
				esgLine centerLine = new esgLine(FirstPoint, Points[2]);
				return centerLine.Center;
			}
		}

		internal esgPoint ptImport;
		public bool ParseImport(string buffer)
		{
			try
			{
				// Expects at least five tab-separated fields: X, Y, temperature, velocity and
				// density. A short line throws, which is caught and returns false, while values
				// read before that point stay assigned.
				string [] values = buffer.Split('\t');
				ptImport = new esgPoint(SafeDataCaster.ToDouble(values[0], 0.0), SafeDataCaster.ToDouble(values[1], 0.0));
				_Temperature = SafeDataCaster.ToFloat(values[2], 0);
				_Velocity = SafeDataCaster.ToFloat(values[3], 0);
				_Density = SafeDataCaster.ToFloat(values[4], 0);
			
			}catch (Exception)
			{
				return false;
			}
			return true;
		}

		public override void XMLNodeSave(XmlElement Node)
		{
			base.XMLNodeSave(Node);
			Node.AddAttribute("Velocity", _Velocity);
			Node.AddAttribute("Density", _Density);
			Node.AddAttribute("Temperature", _Temperature);
		}

		public override void XMLNodeLoad(XmlElement Node)
		{
			base.XMLNodeLoad(Node);
			// Missing attributes load as 0, including temperature, not the default of 21.
			_Velocity = Node.GetAttributeFloat("Velocity", 0);
			_Density = Node.GetAttributeFloat("Density", 0);
			_Temperature = Node.GetAttributeFloat("Temperature",0);
		}

		public void XmlLoadResult(XmlElement Node)
		{
			// Reads the position into ptImport but does not rebuild the corners.
			ptImport = new esgPoint(Node.GetAttributeDouble("X", 0), Node.GetAttributeDouble("Y", 0));
			_Velocity = Node.GetAttributeFloat("Velocity", 0);
			_Density = Node.GetAttributeFloat("Density", 0);
			_Temperature = Node.GetAttributeFloat("Temperature", 0);
		}

		public void XmlLoadCell(XmlElement Node, double Size, double slopeWidth)
		{
			ptImport = new esgPoint(Node.GetAttributeDouble("X", 0), Node.GetAttributeDouble("Y", 0));
			// Goes through the Velocity setter so the shear and longitudinal velocities follow,
			// then builds the corners around the point that was read.
			Velocity = Node.GetAttributeFloat("Velocity", 0);
			_Density = Node.GetAttributeFloat("Density", 0);
			_Temperature = Node.GetAttributeFloat("Temperature", 0);

			ConstructCellCenter(ptImport, Size, slopeWidth);
			Refractive = true;
		}

		public void XmlLoadCatalog(XmlElement Node, double Size, double slopeWidth)
		{
			ptImport = new esgPoint(Node.GetAttributeDouble("X", 0), Node.GetAttributeDouble("Y", 0));
			// Catalog entries use the short names V and T and carry no density, so _Density keeps
			// its current value.
			Velocity = Node.GetAttributeFloat("V", 0);
			_Temperature = Node.GetAttributeFloat("T",0);

			ConstructCellCenter(ptImport, Size, slopeWidth);
			Refractive = true;
		}
	}
}

/*
 * Holds a list of graphics in an esgLayer and passes drawing, hit-region building, geometry
 * queries, transforms and XML saving on to each member in turn, so the group acts as one graphic.
 * A group is built either from a name or from a sequence of graphics; MakeHide2D sets Hide2D
 * before adding the members. Clone goes through Copy, which clones every member rather than
 * sharing it. Saving writes Hide2D and then the members, and loading clears the list and rebuilds
 * it from the child elements of the node.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Xml;
using MathUtils;
using SYTAREX.Services;

namespace MiraRa
{
    /// <summary>
    /// A graphic made of other graphics, drawn, moved and saved together. With Hide2D the members
    /// are not drawn on the 2-D surface but still reach the 3-D scene.
    /// </summary>
    public class esgGroup : esgGraphic
    {
        /// <summary>
        /// The public field and the Graphics property give the same layer, so members added or
        /// removed through either one change the group.
        /// </summary>
        public esgLayer _Graphics = new esgLayer();

        /// <summary>
        /// True for the group that stands for the current selection; DrawMBR then outlines it.
        /// </summary>
        public bool SelectionBox = false;

        /// <summary>
        /// Only Draw checks this flag; hit regions, geometry, transforms and saving still use every
        /// member.
        /// </summary>
        public bool Hide2D = false;

        public esgGroup(string Name)
        {
            this.Name = Name;
        }

        /// <summary>
        /// The group built this way has an empty name.
        /// </summary>
        public esgGroup(IEnumerable<esgGraphic> Graphics) : this("")
        {
            AddRange(Graphics);
        }

        /// <summary>
        /// A group that shows only in 3-D.
        /// </summary>
        public static esgGroup MakeHide2D(string Name, params esgGraphic[] Graphics)
        {
            esgGroup group = new esgGroup(Name);
            group.Hide2D = true;
            group.AddRange(Graphics);
            return group;
        }

        /// <summary>
        /// Returns the group's own layer, not a copy.
        /// </summary>
        public esgLayer Graphics => _Graphics;

        public override string GeometryTypeName
        {
            get { return "Group"; }
        }

        public void Add(esgGraphic Graphic)
        {
            _Graphics.Add(Graphic);
        }

        public void AddRange(IEnumerable<esgGraphic> Graphics)
        {
            foreach (esgGraphic g in Graphics)
            {
                _Graphics.Add(g);
            }
        }

        public void Clear()
        {
            _Graphics.Clear();
        }

        public override esgGraphic Clone()
        {
            esgGroup group = new esgGroup("");
            group.Copy(this);
            return group;
        }

        /// <summary>
        /// The source's members are cloned and appended to any members this group already holds.
        /// Clone calls this on a new, empty group, so the result holds exactly one clone of each
        /// source member.
        /// </summary>
        protected internal void Copy(esgGroup Source)
        {
            base.Copy(Source);
            SelectionBox = Source.SelectionBox;
            Hide2D = Source.Hide2D;
            // Members are cloned, so the copy never shares graphics with the source.
            foreach (esgGraphic g in Source._Graphics)
            {
                _Graphics.Add(g.Clone());
            }
        }

        /// <summary>
        /// An empty group is reported as invalid.
        /// </summary>
        public override bool IsValid()
        {
            return _Graphics.Count > 0;
        }

        // DRAW ===============================

        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            // Returns before the loop, so the members' Hilighted flags are not updated while the
            // group is hidden.
            if (Hide2D) { return; }
            foreach (esgGraphic g in _Graphics)
            {
                // Each member's own highlight state is overwritten with the group's, so the whole
                // group highlights together.
                g.Hilighted = _Hilighted;
                g.Draw(Surface, dc);
            }
        }

        /// <summary>
        /// Draws the bounding rectangle of the members as a dashed outline.
        /// </summary>
        public void DrawMBR(RenderSurface Surface, Graphics dc)
        {
            // An empty group has no bounding rectangle, so nothing is drawn.
            if (_Graphics.Count == 0) { return; }
            esgRegion region = MBR();
            // The two corners are turned into view points one at a time. Min and Abs below give a
            // correct rectangle even when the view flips an axis: view points (10,50) and (40,20)
            // give x 10, y 20, width 30, height 30.
            PointF topLeft = Surface.TransWorldToView(new esgPoint(region.Left, region.Top));
            PointF bottomRight = Surface.TransWorldToView(new esgPoint(region.Right, region.Bottom));
            using (Pen pen = new Pen(Color.Gray))
            {
                pen.DashStyle = DashStyle.Dash;
                dc.DrawRectangle(pen,
                    System.Math.Min(topLeft.X, bottomRight.X), System.Math.Min(topLeft.Y, bottomRight.Y),
                    System.Math.Abs(bottomRight.X - topLeft.X), System.Math.Abs(bottomRight.Y - topLeft.Y));
            }
        }

        /// <summary>
        /// An empty group, or one whose members build no path, gets an empty path and region.
        /// </summary>
        protected internal override void CreateInteractiveRegion(RenderSurface Surface)
        {
            // The group is hit wherever one of its members is hit.
            AreaPath = new GraphicsPath();
            foreach (esgGraphic g in _Graphics)
            {
                g.CreateInteractiveRegion(Surface);
                if (g.AreaPath != null)
                {
                    // With connect set to false, each member's figures stay separate and are not
                    // joined to the previous member's figures.
                    AreaPath.AddPath(g.AreaPath, false);
                }
            }
            AreaRegion = new Region(AreaPath);
        }

        // GEOMETRY =============================

        public override esgPoint[] BoundingPoints()
        {
            // Members that return null are skipped, and an empty group gives an empty array; each
            // member's BoundingPoints is called twice. SnapPoints and Lines below follow the same
            // pattern.
            return _Graphics.Where(g => g.BoundingPoints() != null).SelectMany(g => g.BoundingPoints()).ToArray();
        }

        public override esgPoint[] SnapPoints()
        {
            return _Graphics.Where(g => g.SnapPoints() != null).SelectMany(g => g.SnapPoints()).ToArray();
        }

        public override esgLine[] Lines()
        {
            return _Graphics.Where(g => g.Lines() != null).SelectMany(g => g.Lines()).ToArray();
        }

        /// <summary>
        /// The surface is passed through unchanged to every member.
        /// </summary>
        public override void Move(double deltaX, double deltaY, RenderSurface surface = null)
        {
            foreach (esgGraphic g in _Graphics)
            {
                g.Move(deltaX, deltaY, surface);
            }
        }

        public override void Scale(esgPoint RefPoint, double ScaleX, double ScaleY)
        {
            foreach (esgGraphic g in _Graphics)
            {
                g.Scale(RefPoint, ScaleX, ScaleY);
            }
        }

        public override void Rotate(esgPoint RefPoint, double Degrees, ArcDirections Direction)
        {
            foreach (esgGraphic g in _Graphics)
            {
                g.Rotate(RefPoint, Degrees, Direction);
            }
        }

        public override void FlipH(esgPoint Center)
        {
            foreach (esgGraphic g in _Graphics)
            {
                g.FlipH(Center);
            }
        }

        public override void FlipV(esgPoint Center)
        {
            foreach (esgGraphic g in _Graphics)
            {
                g.FlipV(Center);
            }
        }

        public override void Transform(Matrix2 m)
        {
            foreach (esgGraphic g in _Graphics)
            {
                g.Transform(m);
            }
        }

        // XML ==================================

        public override void XMLNodeSave(XmlElement Node)
        {
            base.XMLNodeSave(Node);
            Node.AddAttribute("Hide2D", Hide2D);
            _Graphics.XMLSave(Node);
        }

        public override void XMLNodeLoad(XmlElement Node)
        {
            base.XMLNodeLoad(Node);
            // A missing Hide2D attribute reads as false.
            Hide2D = Node.GetAttributeBool("Hide2D", false);
            // Clearing first stops a reload of a group that is in use from keeping its old
            // members.
            _Graphics.Clear();
            foreach (XmlNode child in Node.ChildNodes)
            {
                // Text, comment and other non-element children are skipped; each element is handed
                // to the layer to be read as a graphic.
                if (child is XmlElement)
                {
                    _Graphics.XMLAppendGeometryNode((XmlElement)child);
                }
            }
        }
    }
}

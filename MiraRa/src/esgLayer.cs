/*
 * Holds an ordered list of graphics and provides the operations a drawing layer needs: adding,
 * copying and cloning graphics, selection, moving, rotating, flipping, restacking, filling field
 * boxes, and converting to and from XML and SVG. Selection state is not stored by the layer; it
 * lives in each graphic's Selected flag, and every selection query (Selection, FirstSelected,
 * CountSelected and the rest) rescans the list when it is read. List order is stacking order: the
 * restacking methods move graphics toward index 0 or the end, and the top-down enumerators walk
 * from the end. Extents are cached and change only when RefreshExtents or Clear runs, so callers
 * must refresh before reading Extents. On load, element names written by XMLSave are mapped back
 * to concrete graphic classes, with a reflection fallback driven by a ProgID attribute.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Linq;
using System.Text.RegularExpressions;

using System.Drawing;
using System.Drawing.Text;
using SYTAREX.UI.Misc;
using SYTAREX.Services;
using MoreLinq;

namespace MiraRa
{
    #region esgLayer
    // ************************************************************
    // ******                      esgLayer                   *****
    // ************************************************************
    /// <summary>
    /// Provides a ("layer") container class to hold a list of 
    /// esgGraphic objects.
    /// </summary>
    [Serializable]
    public class esgLayer : List<esgGraphic>
    {
        /// <summary>
        /// Bit flags: each value is a separate power of two, and All (7) is Selected, Reflective
        /// and Image combined (1 | 2 | 4).
        /// </summary>
        public enum LayerSelectionFilters
        {
            Selected = 1,
            Reflective = 2,
            Image = 4,
            All = 7
        };

        /// <summary>
        /// Text scale that the coordinate overload of AddDimension passes on; it has the same value
        /// as that method's other overload's default Scale.
        /// </summary>
        private const float  SCALE_DIMENSTION = 0.7f;

        /// <summary>
        /// Keeps "Layer 1" only for the graphic and polyline constructors; the string constructor
        /// always overwrites it, so new esgLayer() ends up with an empty name.
        /// </summary>
        public string     Name = "Layer 1";

        /// <summary>
        /// Holds the group built by the most recent read of SelectionGroup; it is replaced on every
        /// read.
        /// </summary>
        private esgGroup  _Selection = null;
        public bool       Visible = true;
        /// <summary>
        /// When true, SelectAll and SelectInRectangle leave esgImage and esgImage2 graphics
        /// unselected even when they would otherwise be picked.
        /// </summary>
        public bool       LockImages = false;
        /// <summary>
        /// Written by XMLLayerElement and restored by XMLLoad (defaulting to false); DeleteSelected
        /// checks each graphic's own Locked flag, not this one.
        /// </summary>
        public bool       Locked;
        /// <summary>
        /// Each new layer gets a fresh GUID string; XMLLoad replaces it with the stored ID so a
        /// layer keeps its identity across a save and load.
        /// </summary>
        internal string   ID = Guid.NewGuid().ToString();

        // ************************************************************
        // ******                  Constructors                  ******
        // ************************************************************
        #region Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public esgLayer(string Name="") : base() 
        {
            // Assigned even when the argument is the default empty string, which replaces the
            // "Layer 1" initializer.
            this.Name = Name;
        }

        /// <summary>
        /// Goes through the null-skipping Add, so passing null gives an empty layer.
        /// </summary>
        public esgLayer(esgGraphic Graphic) : base()
        {
            Add( Graphic );
        }

        /// <summary>
        /// Each element goes through Add, so null entries in the array are dropped rather than
        /// stored.
        /// </summary>
        public esgLayer(params esgGraphic[] Graphics) : base()
        {
            foreach( esgGraphic Graphic in Graphics )
                Add( Graphic );
        }

        /// <summary>
        /// Whether the polyline is stored whole or split into per-segment graphics is decided by
        /// Add(esgPolyline, PolylineAddMode).
        /// </summary>
        public esgLayer(esgPolyline Polyline,PolylineAddMode Mode) : base()
        {
            Add( Polyline , Mode);
        }

        /// <summary>
        /// Shortcut for the full overload: red, labelled with coordinates, no annotation.
        /// </summary>
        public void DebugPoint(esgPoint pt)
        {
            DebugPoint(pt, Color.Red, true, "");
        }
        /// <summary>
        /// Provides a very convenient way to display a "debug" point on the layer. 
        /// A cross hair will be added to the given point, as well as a string 
        /// indicating the x and y coordinates and any additional information.
        /// </summary>
        /// <param name="pt">Point to "Debug"</param>
        /// <param name="color">Colour of the cross hair/string</param>
        /// <param name="Annotation">Additional informaiton to display in the string</param>
        /// <param name="Label">Whether or not to label the point with the coordinates</param>
        public void DebugPoint(esgPoint pt, System.Drawing.Color color, bool Label, string Annotation)
        {
            // Each shape is built from two Project results at the same distance argument 1 and
            // opposite angles (90/270, 0/180, 135/315), placed around pt; the rectangle uses the
            // diagonal pair.
            Add(new esgLine(color, 1, pt.Project(1,90, PointTypes.Vertex), pt.Project(1,270, PointTypes.Vertex)));
            Add(new esgLine(color, 1, pt.Project(1,0, PointTypes.Vertex), pt.Project(1,180, PointTypes.Vertex)));
            Add(new esgRectangle(color, 1, pt.Project(1, 135, PointTypes.Vertex), pt.Project(1,315, PointTypes.Vertex)));

            if( Label )
            {
                // The label is anchored at the 0-degree projected point and aligned CL, so it
                // starts beside the cross hair rather than on top of it.
                esgPoint TextLocation = pt.Project(1, 0, PointTypes.Vertex);
                esgText Text = new esgText(color, TextLocation.X, TextLocation.Y, string.Format("({0} {1}",pt, Annotation));
                // Fixed small scale so the label stays compact next to the marker regardless of
                // the layer's other text.
                Text.Scale = 0.3f;
                Text.Alignment = TextAlignmentEnum.CL;
                Add(Text);
            }
        }
        public void DebugLayer()
        {
            foreach (esgGraphic Graphic in this)
            {
            }
        }
        public void DebugLayerBoundingPoints()
        {
            foreach (esgGraphic Graphic in this)
            {
                string Display = "";
                foreach (esgPoint Point in Graphic.BoundingPoints())
                {
                    if (Display.Length > 0)
                        Display += " -- ";

                    Display += Point.ToString();
                }
            }
        }

        #endregion

        // ************************************************************
        // ******                      Fields                     *****
        // ************************************************************
        #region Fields

        // *************************************************
        // ******                 Extents             ******
        // *************************************************
        #region Extents

        /// <summary>
        /// Holds the extents of the graphics on this layer.
        /// </summary>
        public esgRegion   Extents
        {
            // Returns the cached region without recomputing it; adding, moving or removing
            // graphics leaves it stale until RefreshExtents is called.
            get
            {
                return mrectExtents;
            }
        }
        /// <summary>
        /// Backing field, reset and rebuilt by RefreshExtents and cleared by Clear.
        /// </summary>
        esgRegion          mrectExtents;


        #endregion

        // *************************************************
        // ******                 Selection           ******
        // *************************************************
        #region Selection

        /// <summary>
        /// Returns all graphics stored in the layer's XML format.
        /// </summary>
        public string SelectionXML
        {
            get
            {
                // Builds a fresh document for each read, so repeated reads never share nodes.
                XmlDocument Doc = new XmlDocument();
                XmlElement Node = Doc.CreateElement("ZennoRia.Selection.XML");

                // Only selected graphics are written, and XMLSave also skips any whose IsValid
                // returns false; the root element is filled before it is attached to the document.
                XMLSave(Node, Selection);
                Doc.AppendChild(Node);
                return Doc.OuterXml;
            }
        }
        /// <summary>
        /// Returns a group esgGraphic containing all the graphics on this layer that are currently selected.
        /// </summary>
        public esgGroup SelectionGroup
        {
            get
            {
                // Returns null both when nothing is selected and when exactly one graphic is
                // selected; a group is only built for two or more.
                if (!MultipleItemsSelected)
                    return null;

                // A new group is built on every read, so two reads return different objects;
                // SelectionBox is set so the group is flagged as a selection box.
                _Selection = new esgGroup(Selection);
                _Selection.SelectionBox = true;
                return _Selection;
            }
        }
        /// <summary>
        /// Returns True when at least 1 graphic is selected on the layer.
        /// </summary>
        public bool ItemSelected
        {
            get
            {
                // Stops at the first selected graphic, so it costs at most one pass and usually
                // less.
                return FirstSelected != null;
            }
        }
        /// <summary>
        /// Returns an esgRectangle representing the extents of all selected graphics on layer.
        /// </summary>
        public esgRegion SelectionRegion
        {
            get
            {
                // Grows from Empty over every selected graphic; unlike RefreshExtents it does not
                // consult ContributesToExtents, so every selected graphic widens the region.
                esgRegion Region = esgRegion.Empty;

                foreach( esgGraphic O in Selection )
                    Region.UpdateExtents( O );
                return Region;
            }
        }
        /// <summary>
        /// Returns True when more than 1 graphic is currently selected on the layer.
        /// </summary>
        public bool MultipleItemsSelected
        {
            get
            {
                // Exits as soon as a second selected graphic is found; with selections at indexes
                // 0 and 3 it returns true on reaching index 3 without looking further.
                int nItem = 0;
                for( int i = 0; i < Count; i++ )
                    if( this[i].Selected )
                        if( ++nItem > 1 )
                            return true;

                return false;
            }
        }
        /// <summary>
        /// Returns the number of graphics currently selected on the layer.
        /// </summary>
        public int CountSelected
        {
            get
            {
                // Always walks the whole list, unlike MultipleItemsSelected, which can stop early.
                int nItem = 0;
                foreach (esgGraphic Graphic in this)
                    if (Graphic.Selected) 
                        nItem++;

                return nItem;
            }
        }
        /// <summary>
        /// Returns True when only one item is selected on the layer.
        /// </summary>
        public bool SingleItemSelected
        {
            get
            {
                // A full count is needed here because "exactly one" cannot be decided by stopping
                // at the first match.
                return CountSelected == 1;
            }
        }
        /// <summary>
        /// Returns the first esgGraphic on the layer that is currently selected.
        /// </summary>
        public esgGraphic FirstSelected
        {
            get
            {
                // Returns the lowest-index selected graphic, which is the bottom-most in stacking
                // order.
                foreach (esgGraphic Graphic in this)
                    if (Graphic.Selected)
                        return Graphic;
                return null;
            }
        }
        #endregion

        #region Graphics

        /// <summary>
        /// Adds four lines through ThePoint at 45/225, 135/315, 0/180 and 90/270 degrees, each with
        /// GeometryCategories.None and the given colour, forming an eight-armed star.
        /// </summary>
        public void MarkPoint(esgPoint ThePoint,System.Drawing.Color colour)
        {
            esgLine Line = new esgLine(ThePoint.Project(1, 45, PointTypes.Vertex), ThePoint.Project(1, 225, PointTypes.Vertex), GeometryCategories.None);
            Line.Color = colour;
            Add(Line);

            Line = new esgLine(ThePoint.Project(1, 135, PointTypes.Vertex), ThePoint.Project(1, 315, PointTypes.Vertex), GeometryCategories.None);
            Line.Color = colour;
            Add(Line);
            Line = new esgLine(ThePoint.Project(1, 0, PointTypes.Vertex), ThePoint.Project(1, 180, PointTypes.Vertex), GeometryCategories.None);
            Line.Color = colour;
            Add(Line);

            Line = new esgLine(ThePoint.Project(1, 90, PointTypes.Vertex), ThePoint.Project(1, 270, PointTypes.Vertex), GeometryCategories.None);
            Line.Color = colour;
            Add(Line);

        }
        #endregion
        #endregion

        // ************************************************************
        // ******                      Methods                    *****
        // ************************************************************
        #region Methods
        // *************************************************
        // ******                 Position            ******
        // *************************************************
        #region Position
        /// <summary>
        /// Adds a graphic to the layer. 
        /// 
        /// Emulates Framework function List.Add( ).
        /// </summary>
        /// <param name="Graphic">Graphic to be added</param>
        public void  Add( esgGraphic Graphic )
        {
            // This method hides List<T>.Add rather than overriding it, so calls made through a
            // List<esgGraphic> or ICollection reference reach base.Add and do store nulls.
            if( Graphic == null ) return;
            base.Add( Graphic );
        }
        /// <summary>
        /// Adds all graphics to the layer.
        /// </summary>
        /// <param name="Graphics"></param>
        public void Add(params esgGraphic[] Graphics)
        {
            // A null array is ignored, and null entries inside it are skipped one by one.
            if (Graphics == null) return;
            foreach (esgGraphic Graphic in Graphics)
                if (Graphic != null)
                    base.Add(Graphic);
        }
        /// <summary>
        /// Adds graphics for the given polyline, taking into account the options passed in the mode.
        /// </summary>
        /// <param name="Polyline">Polyline to add to the layer.</param>
        /// <param name="Mode">Mode to use when creating the graphics for the polyline.</param>
        public void Add(esgPolyline Polyline,PolylineAddMode Mode)
        {
            // AddSingle stores the polyline object itself; any other mode stores one graphic per
            // segment from SegmentGraphic, and any null segment graphic is dropped by Add.
            if( Mode== PolylineAddMode.AddSingle )
            {
                Add( Polyline );
                return;
            }
            for (int iSeg = 0; iSeg < Polyline.NumSegments; iSeg++)
                Add(Polyline.SegmentGraphic(iSeg) );
        }
        /// <summary>
        /// Adds graphics from the source layer into this layer and then deletes them 
        /// from the source layer.
        /// </summary>
        /// <param name="source">Source layer to MOVE the graphics to this layer</param>
        public void  MoveGeometries(esgLayer source)
        {
            // AddRange moves the same instances without cloning and goes straight to the base
            // list, so nulls in the source are carried over; the source is then emptied through
            // esgLayer.Clear, which also resets its extents.
            AddRange( source );
            source.Clear();
        }
        /// <summary>
        /// Adds cloned graphics from the source layer into this layer.
        /// </summary>
        /// <param name="Layer"></param>
        public void  Append(esgLayer Layer)
        {
            // Each graphic is cloned, so this layer and the source never share an instance; nulls
            // in the source are skipped.
            foreach( esgGraphic Graphic in Layer )
                if (Graphic != null)
                    base.Add(Graphic.Clone());
        }
        /// <summary>
        /// Clones geometries on each layer to this layer.
        /// </summary>
        /// <param name="Layers"></param>
        public void Append(esgLayers Layers)
        {
            // Appends each layer's clones in enumeration order, so graphics from later layers end
            // up above those from earlier ones.
            foreach (esgLayer Layer in Layers)
                Append(Layer);
        }
        /// <summary>
        /// Clones geometries on each layer to this layer.
        /// </summary>
        /// <param name="Layers"></param>
        public void Append( IEnumerable<esgLayer> Layers)
        {
            // Same as the esgLayers overload but accepts any sequence of layers.
            foreach (esgLayer Layer in Layers)
                Append(Layer);
        }
        /// <summary>
        /// Copies graphics from this layer to the specified destination layer.
        /// </summary>
        /// <param name="DestinationLayer"></param>
        public void CopyGraphicsToLayer(esgLayer DestinationLayer)
        {
            // Shares references: the same object ends up in both layers, so moving or selecting it
            // in one shows in the other; use CloneGraphicsToLayer for independent copies.
            foreach (esgGraphic Graphic in this)
                if (Graphic != null)
                    DestinationLayer.Add(Graphic);
        }
        /// <summary>
        /// Clones graphics from this layer and adds them to the destination layer.
        /// </summary>
        /// <param name="DestinationLayer"></param>
        public void CloneGraphicsToLayer(esgLayer DestinationLayer)
        {
            // Clones before adding, so later edits to either layer do not affect the other.
            foreach (esgGraphic Graphic in this)
                if (Graphic != null)
                    DestinationLayer.Add(Graphic.Clone());
        }
        #endregion

        // *************************************************
        // ******                 Appearance          ******
        // *************************************************
        #region Appearance
        /// <summary>
        /// Recalculate and return extents based on geometry currently on the layer.
        /// </summary>
        public esgRegion  RefreshExtents()
        {
            // Rebuilds the cache from Empty, skipping null entries and graphics whose
            // ContributesToExtents is false; an empty layer yields Empty.
            mrectExtents = esgRegion.Empty;
            foreach( esgGraphic O in this )
                if (O != null && O.ContributesToExtents)
                    mrectExtents.UpdateExtents(O);
            return mrectExtents;
        }
        /// <summary>
        /// Returns True if the graphic is currently a member of the layer.
        /// </summary>
        /// <param name="theGraphic"></param>
        /// <returns></returns>
        public bool GraphicInLayer( esgGraphic theGraphic )
        {
            // Linear scan that returns true at the first entry equal to theGraphic under ==.
            foreach (esgGraphic O in this)
                if (O == theGraphic)
                    return true;
            return false;
        }
        /// <summary>
        /// Renders the layer to the drawing surface.
        /// </summary>
        /// <param name="Surface"></param>
        /// <param name="dc"></param>
        public void Draw(RenderSurface Surface, System.Drawing.Graphics dc)
        {
            // Recomputes extents and draws only that bounding box as a red outline of width 3; the
            // cast requires the region returned by RefreshExtents to be an esgRectangle.
            esgRectangle rect = (esgRectangle)RefreshExtents();
            rect.LineColor = Color.Red;
            rect.LineWidth = 3;
            rect.Draw(Surface, dc);

        }
        #endregion

        // *************************************************
        // ******                 Selection           ******
        // *************************************************
        #region Selection

        /// <summary>
        /// Clears all internal items of the graphics class as well as all member graphics.
        /// </summary>
        new public void Clear()
        {
            // Hides List<T>.Clear; the cached extents are cleared only when the call is made
            // through an esgLayer reference.
            mrectExtents.Clear();
            base.Clear();
        }
        /// <summary>
        /// Unselects all graphics held on the layer.
        /// </summary>
        public void UnselectAll()
        {
            // Walks backward so RemoveAt does not shift entries that are still to be visited; null
            // entries are removed as a side effect. The else belongs to the null test, so only
            // non-null graphics are unselected.
            for (int iObj = Count-1; iObj >= 0; iObj--)
                if( this[ iObj]==null )
                    RemoveAt(iObj);
            else
                this[iObj].Selected = false;
        }
        /// <summary>
        /// Selects all graphics held on the layer.
        /// </summary>
        public void SelectAll()
        {
            // Every graphic is first set selected, then images are reset to !LockImages, so with
            // LockImages true every image ends up unselected.
            for (int iObj = 0; iObj < Count; iObj++)
            {
                this[iObj].Selected = true;
                if (this[iObj] is esgImage2 || this[iObj] is esgImage)
                    this[iObj].Selected = !LockImages;

            }
        }
        /// <summary>
        /// Clears the current selection - makes all graphcis unselected.
        /// </summary>
        public void ClearSelection()
        {
            // Skips null entries but leaves them in the list, unlike UnselectAll, which removes
            // them.
            for (int iObj = 0; iObj < Count; iObj++)
                if (this[iObj] != null)
                    this[iObj].Selected = false;
        }
        #endregion

        // *************************************************
        // ******                 Position            ******
        // *************************************************
        #region Position
        /// <summary>
        /// Moves all graphics on the layer the given X and Y values.
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        public void  Move(double X,double Y,RenderSurface Surface=null)
        {
            // Every graphic moves by the same X and Y offsets; the optional Surface is passed
            // through to each graphic's Move.
            foreach( esgGraphic O in this )
                O.Move(X, Y, Surface);
        }
        /// <summary>
        /// Moves all graphics on the layer the given X and Y values.
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        public void MoveSelected(double X, double Y, RenderSurface Surface = null)
        {
            // Selection is evaluated lazily while graphics are moved; moving does not add or
            // remove list entries, so the enumeration stays valid.
            foreach (esgGraphic O in Selection)
                O.Move(X, Y, Surface);
        }
        /// <summary>
        /// Rotates all graphics on the layer the given angle.
        /// </summary>
        /// <param name="Angle"></param>
        public void Rotate(double Angle)
        {
            // Extents must be refreshed first, or Extents.Center would come from stale geometry;
            // graphics excluded from extents do not affect the pivot but still rotate.
            RefreshExtents();
            Rotate(Extents.Center, Angle);
        }
        /// <summary>
        /// Rotates all graphics on the layer the given angle.
        /// </summary>
        /// <param name="RefPoint"></param>
        /// <param name="Angle"></param>
        public void Rotate(esgPoint RefPoint, double Angle)
        {
            // Every graphic rotates about the same reference point, with arc direction left to
            // Auto.
            foreach (esgGraphic O in this)
                O.Rotate(RefPoint, Angle, MathUtils.ArcDirections.Auto);
        }
        /// <summary>
        /// Deletes all selected graphics on the layer.
        /// </summary>
        public void DeleteSelected()
        {
            // Walks backward so removals do not shift unvisited indexes; a selected graphic whose
            // own Locked flag is set is kept.
            for (int iObj = Count-1; iObj >= 0; iObj--)
                if (this[iObj].Selected && !this[iObj].Locked)
                    RemoveAt(iObj);
        }
        /// <summary>
        /// Labels all graphics on the layer.
        /// </summary>
        /// <param name="Name"></param>
        public void LabelGraphics(string Name)
        {
            // Gives every graphic the same name, overwriting any previous one.
            foreach (esgGraphic Graphic in this)
                Graphic.Name = Name;
        }
        /// <summary>
        /// Moves selected graphics to the back of the draw queue.
        /// </summary>
        /// <returns></returns>
        public bool MoveSelectionToBack()
        {
            // Example: [A, B*, C, D*] with B and D selected. The backward pass collects D then B
            // and leaves [A, C]; inserting each at index 0 gives [D, A, C] and then [B, D, A, C],
            // so the selected graphics keep their relative order. The result is true for any
            // non-empty layer, whether or not anything moved.
            esgLayer Layer = new esgLayer("");

            for (int iObj=Count-1; iObj >= 0; iObj--)
                if (this[iObj].Selected)
                {
                    Layer.Add(this[iObj]);
                    RemoveAt(iObj);
                }
            for (int iObj = 0; iObj < Layer.Count; iObj++)
                Insert(0, Layer[iObj]);

            return Count > 0;
        }
        /// <summary>
        /// Moves selected graphics to the front of the draw queue.
        /// </summary>
        /// <returns></returns>
        public bool MoveSelectedToFront()
        {
            // Example: [A, B*, C, D*] collects D then B and leaves [A, C]; appending the collected
            // graphics from last to first gives [A, C, B, D], so the original relative order is
            // kept at the end. The result is true for any non-empty layer.
            esgLayer Layer = new esgLayer("");

            for (int iObj = Count - 1; iObj >= 0; iObj--)
                if (this[iObj].Selected)
                {
                    Layer.Add(this[iObj]);
                    RemoveAt(iObj);
                }
            for (int iObj = Layer.Count - 1; iObj >= 0; iObj--)
                Add(Layer[iObj]);

            return Count > 0;
        }
        /// <summary>
        /// Flip all graphics horizontally around the Center point.
        /// </summary>
        /// <param name="Center"></param>
        public void FlipH(esgPoint Center)
        {
            // Every graphic is flipped about the same caller-supplied centre.
            foreach (esgGraphic O in this)
                O.FlipH(Center);
        }
        /// <summary>
        /// Flip all graphics horizontally around the Center point.
        /// </summary>
        public void FlipH()
        {
            // The centre comes from a fresh region over every graphic, including ones whose
            // ContributesToExtents is false, so it can differ from Extents.Center.
            esgRegion Region = new esgRegion();
            foreach (esgGraphic O in this)
                Region.UpdateExtents(O);

            // The centre is captured before any flip, because flipping changes the geometry the
            // region was built from.
            esgPoint Center = Region.Center;
            foreach (esgGraphic O in this)
                O.FlipH(Center);
        }
        /// <summary>
        /// Flip all graphics vertically around the Center point.
        /// </summary>
        /// <param name="Center"></param>
        public void FlipV(esgPoint Center)
        {
            foreach (esgGraphic O in this)
                O.FlipV(Center);
        }
        /// <summary>
        /// Flip all graphics vertically around the Center point.
        /// </summary>
        public void FlipV()
        {
            // Same two-pass approach as FlipH(): measure all graphics first, then flip each one
            // about the captured centre.
            esgRegion Region = new esgRegion();
            foreach (esgGraphic O in this)
                Region.UpdateExtents(O);

            esgPoint Center = Region.Center;
            foreach (esgGraphic O in this)
                O.FlipV(Center);
        }
        /// <summary>
        /// Flip all selected graphics horizontally around the Center point.
        /// </summary>
        public void FlipSelectedH()
        {
            // Only selected graphics widen the region and get flipped, so the selection mirrors in
            // place about its own centre.
            esgRegion Region = new esgRegion();
            foreach (esgGraphic O in Selection)
                Region.UpdateExtents(O);

            esgPoint Center = Region.Center;
            foreach (esgGraphic O in Selection)
                O.FlipH(Center);
        }
        /// <summary>
        /// Flip all selected graphics vertically around the Center point.
        /// </summary>
        public void FlipSelectedV()
        {
            // Vertical counterpart of FlipSelectedH: the centre is taken from the selection's own
            // region before any flip.
            esgRegion Region = new esgRegion();
            foreach (esgGraphic O in Selection)
                Region.UpdateExtents(O);

            esgPoint Center = Region.Center;
            foreach (esgGraphic O in Selection)
                O.FlipV(Center);
        }
        #endregion

        // *************************************************
        // ******                 Selection           ******
        // *************************************************
        #region Selection

        /// <summary>
        /// Selectes graphics based on the current rectangular selection area. 
        /// Any graphic that is completely owned by the layer (ie all of its
        /// handles) is highlighted, otherwise, those that span the view
        /// port edges are checked individually.
        /// </summary>
        /// <param name="rectangle"></param>
        /// <param name="Surface"></param>
        public void SelectInRectangle(esgLine rectangle, RenderSurface Surface)
        {
            // Every prior selection is cleared first, which also removes any null entries, so the
            // result depends only on this rectangle.
            UnselectAll();

            // Relies on a conversion from esgLine to RectangleF built from the line's two corner
            // points.
            RectangleF rctSelection = rectangle;
            // Start.X < End.X (a drag to the right) selects only graphics whose handles all lie
            // inside the rectangle; equal or decreasing X selects any graphic that has a handle
            // inside or intersects the rectangle.
            if (rectangle.Start.X < rectangle.End.X)
            {
                foreach (esgGraphic Item in this)
                {
                    if (IncludeInFilter(Item, Surface))
                    {
                        bool bSelected = true;
                        // Handles are numbered from 1, hence GetHandle(i + 1). A graphic with
                        // HandleCount 0 never enters the loop, so it counts as fully inside.
                        for (int i = 0; i < Item.HandleCount; i++)
                        {
                            if (!rctSelection.Contains(Item.GetHandle(i + 1)))
                            {
                                bSelected = false;
                                break;
                            }
                        }
                        // Selected is set to true or false explicitly, so a graphic that fails the
                        // containment test is left unselected.
                        Item.Selected = bSelected;
                        if (Item is esgImage2 || Item is esgImage)
                            Item.Selected = !LockImages && bSelected;

                    }
                }
            }

            else
            {
                // The geometry test runs before the visibility filter; graphics that fail either
                // one stay unselected from the earlier UnselectAll.
                foreach (esgGraphic Item in this)
                {
                    if (Item.HandleInRectangle(rectangle) || Item.IntersectsWith(rectangle, Surface))
                    {
                        if (IncludeInFilter(Item, Surface))
                        {
                            Item.Selected = true;
                            if (Item is esgImage2 || Item is esgImage)
                                Item.Selected = !LockImages ;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The two checks are independent: images are excluded when the surface hides images, and
        /// any non-reflective graphic, image or not, is excluded when the surface hides
        /// annotations.
        /// </summary>
        private bool IncludeInFilter(esgGraphic o, RenderSurface Surface)
        {
            bool bInc = true;
            if (!Surface.ShowImages)
            {
                if (o is esgImage2 || o is esgImage)
                    bInc = false;
            }
            if (!o.Reflective)
                if (!Surface.ShowAnnotations)
                    bInc = false;
            return bInc;
        }

        public List<esgFieldBox> GetFields()
        { 
            // Returns field boxes in list order; the list is new on each call, but the boxes are
            // the layer's own instances.
            List<esgFieldBox> Fields = new List<esgFieldBox>();
            foreach( esgGraphic G in this )
            {
                if (G is esgFieldBox)
                    Fields.Add((esgFieldBox)G);
            }
            return Fields;
        }

        public List<string> GetFieldNames()
        {
            // Names are returned in list order and may repeat when several boxes share a name.
            List<string> Fields = new List<string>();
            foreach (esgGraphic G in this)
            {
                if (G is esgFieldBox)
                {
                    esgFieldBox esgF = (esgFieldBox)G;
                    Fields.Add(esgF.FieldName);
                }
            }
            return Fields;
        }

        /// <summary>
        /// A null dictionary changes nothing. Otherwise every field box is overwritten: for
        /// example, with {"Name": "Ann", "City": ""}, a Name box gets "Ann" while a City box and
        /// any box whose name is not a key get a single space.
        /// </summary>
        public void SetFields( Dictionary<string,string> keyValuePairs)
        {
            if (keyValuePairs == null)
                return;
            foreach (esgGraphic G in this)
            {
                if (G is esgFieldBox)
                {
                    esgFieldBox esgF = (esgFieldBox)G;
                    if( keyValuePairs.ContainsKey(esgF.FieldName) && !string.IsNullOrEmpty( keyValuePairs[esgF.FieldName])  )
                        esgF.FieldValue = keyValuePairs[esgF.FieldName];
                    else
                        esgF.FieldValue = " ";
                }

            }
        }

        /// <summary>
        /// Each field box named "_LOGO" is replaced by an image fitted inside it with its aspect
        /// ratio kept. Replacements are queued and applied after the loop, because changing a
        /// List&lt;T&gt; while a foreach walks it throws InvalidOperationException.
        /// </summary>
        public void SetLogoField(string imagePath)
        {
            List<esgGraphic> RemoveT = new List<esgGraphic>();
            List<esgGraphic> AddT = new List<esgGraphic>();
            foreach (esgGraphic Graphic in this)
                if (Graphic is esgFieldBox)
                {
                    esgFieldBox Field = (esgFieldBox) Graphic;
                    if (Field.FieldName == "_LOGO")
                    {
                        // If loading or fitting throws, that field is neither queued for removal
                        // nor replaced, so it stays on the layer unchanged.
                        try
                        {
                            CompressedImage li = new CompressedImage();
                            li.LoadFromFile(imagePath);
                            double FieldWidth = Field.Width;
                            double FieldHeight = Field.Height;
                            // The field's width-to-height ratio decides below whether the image is
                            // fitted to the field's width or to its height.
                            double FieldRatio = FieldWidth / FieldHeight;

                            // A relatively wider image is fitted to the width. Example: a 200×100
                            // field (ratio 2) and a 400×100 image (ratio 4) give factor 0.5 and
                            // adjusted height 50; the margin (100 − 50) / 2 = 25 is subtracted
                            // from Start.Y and added to End.Y.
                            if ((li.Image.Width/(double)li.Image.Height) > FieldRatio )
                            {
                                double Factor = FieldWidth / li.Image.Width;
                                double AdjustedHeight = li.Image.Height * Factor;

                                esgImage I = new esgImage(Field.Start.X, Field.Start.Y - (FieldHeight - AdjustedHeight) / 2, Field.End.X, Field.End.Y + (FieldHeight - AdjustedHeight) / 2, null);
                                I.Image = li;
                                RemoveT.Add(Field);
                                AddT.Add(I);

                            }
                            else
                            {
                                // Otherwise the image is fitted to the height. Example: a 200×100
                                // field and a 100×100 image give factor 1 and adjusted width 100;
                                // the margin (200 − 100) / 2 = 50 is added to Start.X and
                                // subtracted from End.X.
                                double Factor = FieldHeight / li.Image.Height;
                                double AdjustedWidth = li.Image.Width * Factor;


                                esgImage I = new esgImage(Field.Start.X + (FieldWidth - AdjustedWidth) / 2, Field.Start.Y, Field.End.X - (FieldWidth - AdjustedWidth) / 2, Field.End.Y, null);
                                I.Image = li;
                                RemoveT.Add(Field);
                                AddT.Add(I);

                            }
                        }
                        catch( Exception exp)
                        {

                        }
                    }
                }
            // Removal happens before adding, and Add appends, so each logo image ends up at the
            // end of the list rather than at its field's old position.
            foreach (esgGraphic G in RemoveT)
                Remove(G);
            foreach (esgGraphic G in AddT)
                Add(G);
        }
        #endregion

        // *************************************************
        // ******                 Iteration           ******
        // *************************************************
        #region Iteration
        /// <summary>
        /// Returns all graphics currently selected on the layer.
        /// </summary>
        public IEnumerable<esgGraphic> Selection
        {
            get
            {
                // Lazy and re-evaluated on each enumeration; adding or removing graphics while it
                // is being enumerated makes the underlying list enumerator throw.
                foreach (esgGraphic G in this)
                    if (G.Selected)
                        yield return (G);
            }
        }
        public IEnumerable<esgGraphic> Reflective
        {
            get
            {
                // Reflective non-image graphics; together with Annotations it splits Vectors into
                // two disjoint sets.
                foreach (esgGraphic G in this)
                    if (G.Reflective)
                        if (!(G is esgImage2))
                            if (!(G is esgImage))
                                yield return (G);
            }
        }
        public IEnumerable<esgGraphic> Annotations
        {
            get
            {
                // Non-reflective graphics that are not images of either class.
                foreach (esgGraphic G in this)
                    if (!(G.Reflective))
                        if (!(G is esgImage2))
                            if (!(G is esgImage))
                                yield return (G);
            }
        }
        public IEnumerable<esgGraphic> Images
        {
            get
            {
                // Graphics of either image class, regardless of their Reflective flag.
                foreach (esgGraphic G in this)
                    if ((G is esgImage2) || (G is esgImage))
                        yield return (G);
            }
        }
        public IEnumerable<esgGraphic> Vectors
        {
            get
            {
                // Every graphic that is not an esgImage or esgImage2, in list order.
                foreach (esgGraphic G in this)
                    if (!(G is esgImage2))
                        if (!(G is esgImage))
                            yield return (G);
            }
        }
        /// <summary>
        /// Returns all graphics currently selected on the layer.
        /// </summary>
        public IEnumerable<esgGraphic> SelectionTopDown(RenderSurface Surface)
        {
            // Walks from the last index to the first, so the top-most graphic in stacking order
            // comes out first; only selected graphics that pass IncludeInFilter are yielded.
            for (int i = Count - 1; i >= 0; --i)
            {
                if (this[i].Selected && IncludeInFilter(this[i], Surface))
                    yield return this[i];
            }
        }
        public IEnumerable<esgGraphic> TopDown(RenderSurface Surface)
        {
            // Same top-first order as SelectionTopDown but without the selection test, which suits
            // hit-testing the graphic drawn last.
            for (int i = Count - 1; i >= 0; --i)
            {
                if (IncludeInFilter(this[i], Surface))
                    yield return this[i];
            }
        }
        #endregion

        // *************************************************
        // ******                 Geometry            ******
        // *************************************************
        #region Geometry
        /// <summary>
        /// Adds a dimension element to the given layer.
        /// </summary>
        /// <param name="Layer">Layer to hold dimension</param>
        /// <param name="Point1X">Start point x location</param>
        /// <param name="Point1Y">Start point y location</param>
        /// <param name="Point2X">End point x location</param>
        /// <param name="Point2Y">End point y location</param>
        /// <param name="BarOffset">Offset of the dimension bar</param>
        /// <param name="Text">Text to show on the dimension</param>
        public esgDimension AddDimension(esgLayer Layer,
                                  double Point1X,
                                  double Point1Y,
                                  double Point2X,
                                  double Point2Y,
                                  double BarOffset=0, string Text="")
        {
            // Wraps the coordinates in Vertex points and passes the fixed 0.7 scale; the dimension
            // goes into the Layer argument, which need not be this layer.
            return AddDimension(Layer, new esgPoint(Point1X, Point1Y, PointTypes.Vertex), new esgPoint(Point2X, Point2Y, PointTypes.Vertex), BarOffset, SCALE_DIMENSTION, Text);
        }
        /// <summary>
        /// Adds a dimension element to the given layer.
        /// </summary>
        /// <param name="Layer">Layer to hold dimension</param>
        /// <param name="Point1">Start point of the measurement</param>
        /// <param name="Point2">End point of the measurement</param>
        /// <param name="BarOffset">Offset of the dimension bar</param>
        /// <param name="Scale">Size of the text</param>
        /// <param name="Text">Text to show on the dimension</param>
        public esgDimension AddDimension(esgLayer Layer,
                                  esgPoint Point1,
                                  esgPoint Point2,
                                  double BarOffset=0,float Scale=0.7f, string Text="")
        {
            // Points closer than 0.001 return a new default dimension that is not added to any
            // layer, so callers cannot tell from the return value alone whether anything was
            // added.
            if( Point1.Distance(Point2)<0.001 )
                return new esgDimension();

            esgDimension Dimension;
            // The sign of BarOffset only chooses the point order: positive keeps (Point1, Point2),
            // while zero or negative swaps them. BarHeight then takes the absolute value, so −5
            // gives (Point2, Point1) with height 5.
            if( BarOffset>0 )
                Dimension = new esgDimension( Point1, Point2, 0, 0.8f,"");
            else
                Dimension = new esgDimension(Point2, Point1, 0, 0.8f,"");
            // Replaces the empty text passed to the constructor with the caller's text.
            Dimension.Text = Text;
            Dimension.TextScale = Scale;
            Dimension.BarHeight = Math.Abs(BarOffset);
            Layer.Add(Dimension);

            return Dimension;
        }

        /// <summary>
        /// Adds a text element to the layer.
        /// </summary>
        /// <param name="Location">Location of the text</param>
        /// <param name="Text">Text to show</param>
        /// <param name="Color">Color to display the text</param>
        /// <param name="Alignment">Alignment of the text when rendering</param>
        /// <param name="Angle">Angle of the text</param>
        /// <param name="Scale">Size of the text</param>
        /// <returns></returns>
        public esgText AddText(
                                  esgPoint Location,
                                  string Text,
                                  Color Color,
                                  TextAlignmentEnum Alignment = TextAlignmentEnum.CC,
                                  double Angle = 0, float Scale = 1)
        {
            // All placement options go straight to the esgText constructor; the new text is added
            // to this layer and returned so the caller can adjust it further.
            esgText Txt = new esgText(Location,Text, Color, Alignment, Angle, Scale);
            Add(Txt);
            return Txt;
        }

        public esgLine AddLine(esgPoint start, esgPoint end, Pen style=null)
        {
            // LineStyle is only set when a pen is given, so a null style keeps whatever style the
            // esgLine constructor sets.
            esgLine Line = new esgLine(start,end,GeometryCategories.None);
            if (style != null)
                Line.LineStyle = style;
            Add( Line );
            return Line;
        }
        public esgLine AddLine(double X1, double Y1, double X2, double Y2, Pen style = null)
        {
            // Coordinate form of AddLine; it uses the four-number esgLine constructor rather than
            // the point constructor with GeometryCategories.None.
            esgLine Line = new esgLine(X1, Y1, X2, Y2);
            if (style != null)
                Line.LineStyle = style;
            Add(Line);
            return Line;
        }
        #endregion

        #region Serialization

        /// <summary>
        /// Writes every graphic on the layer as a child of ParentNode.
        /// </summary>
        public void XMLSave( XmlNode ParentNode)
        {
            XMLSave(ParentNode, this );
        }

        public void XMLSave(XmlNode ParentNode,IEnumerable Graphics)
        {
            XmlElement ElementParent;

            // Each item is cast to esgGraphic by the foreach, so the sequence must hold only
            // graphics; graphics whose IsValid returns false are skipped. Each element is named by
            // GeometryTypeName, the name XMLAppendGeometryNode matches on load.
            foreach (esgGraphic O in Graphics)
                if (O.IsValid()) 
                {
                    ElementParent = SYTAREX.Services.sytarexXML.AddElement(ParentNode, O.GeometryTypeName);
                    O.XMLNodeSave(ElementParent);
                }
        }
        public XmlElement  XMLLayerElement(XmlNode ParentNode)
        {
            // The element is created but not attached to ParentNode, and it carries no graphics;
            // the caller must append it and fill it. ParentNode must belong to a document, since
            // an XmlDocument's own OwnerDocument is null.
            XmlElement Node = ParentNode.OwnerDocument.CreateElement("Layer");
            SYTAREX.Services.sytarexXML.AddAttribute(Node, "ID", ID);
            SYTAREX.Services.sytarexXML.AddAttribute(Node, "LayerName", Name);
            SYTAREX.Services.sytarexXML.AddAttribute(Node, "Visible", Visible);
            SYTAREX.Services.sytarexXML.AddAttribute(Node, "Locked", Locked);
            return Node;
        }

        public void XMLAppendGeometryNode(XmlElement Node)
        {
            // Maps each saved element name to the class that reads it; names not listed fall
            // through to the ProgID lookup in default.
            switch (Node.Name)
            {
                case ("Group"):
                    esgGroup Group = new esgGroup("");
                    Group.XMLNodeLoad(Node);
                    this.Add(Group);
                    break;
                case ("Line"):
                    esgLine Line = new esgLine();
                    Line.XMLNodeLoad(Node);
                    this.Add(Line);
                    break;
                case ("RulerLine"):
                    esgRulerLine RulerLine = new esgRulerLine();
                    RulerLine.XMLNodeLoad(Node);
                    this.Add(RulerLine);
                    break;
                case ("Text"):
                    esgText Text = new esgText();
                    Text.XMLNodeLoad(Node);
                    this.Add(Text);
                    break;
                case ("Rectangle"):
                    esgRectangle Rectangle = new esgRectangle();
                    Rectangle.XMLNodeLoad(Node);
                    this.Add(Rectangle);
                    break;
                case ("Rectangle2"):
                    esgRectangle2 Rectangle2 = new esgRectangle2();
                    Rectangle2.XMLNodeLoad(Node);
                    this.Add(Rectangle2);
                    break;
                case ("Ellipse"):
                    esgEllipse Ellipse = new esgEllipse();
                    Ellipse.XMLNodeLoad(Node);
                    this.Add(Ellipse);
                    break;
                case ("Indication"):
                    esgIndication Indication = new esgIndication();
                    Indication.XMLNodeLoad(Node);
                    this.Add(Indication);
                    break;
                case ("Indication2"):
                    esgIndication2 Indication2 = new esgIndication2();
                    Indication2.XMLNodeLoad(Node);
                    this.Add(Indication2);
                    break;
                case ("Ellipse2"):
                    esgIndication2 Ellipse2 = new esgIndication2();
                    Ellipse2.XMLNodeLoad(Node);
                    this.Add(Ellipse2);
                    break;
                case ("TextBox"):
                    esgTextBox TextBox = new esgTextBox();
                    TextBox.XMLNodeLoad(Node);
                    this.Add(TextBox);
                    break;
                case ("Polyline"):
                    // A Polyline element with Composit true loads as a composite polyline, and the
                    // break inside the if ends the case before the plain polyline path runs.
                    if( Node.GetAttributeBool( "Composit" , false ) )
                    {
                        esgCompositPolyline CompositPolyline = new esgCompositPolyline();
                        CompositPolyline.XMLNodeLoad(Node);
                        this.Add(CompositPolyline);
                        break;
                    }
                    esgPolyline Polyline = new esgPolyline();
                    Polyline.XMLNodeLoad(Node);
                    this.Add(Polyline);
                    break;
                case ("Polygon"):
                    // Same Composit test as for Polyline, choosing between the composite and plain
                    // polygon classes.
                    if( Node.GetAttributeBool( "Composit" , false ) )
                    {
                        esgCompositPolygon CompositPolygon = new esgCompositPolygon();
                        CompositPolygon.XMLNodeLoad(Node);
                        this.Add(CompositPolygon);
                        break;
                    }
                    esgPolygon Polygon = new esgPolygon();
                    Polygon.XMLNodeLoad(Node);
                    this.Add(Polygon);
                    break;
                case ("CompositPolyline"):
                    esgCompositPolyline compositPolyline = new esgCompositPolyline();
                    compositPolyline.XMLNodeLoad(Node);
                    this.Add(compositPolyline);
                    break;
                    case ("CompositPolygon"):
                    esgCompositPolygon compositPolygon = new esgCompositPolygon();
                    compositPolygon.XMLNodeLoad(Node);
                    this.Add(compositPolygon);
                    break;
                    case ("Dimension"):
                    esgDimension Dimension = new esgDimension();
                    Dimension.XMLNodeLoad(Node);
                    this.Add(Dimension);
                    break;
                case ("Symbol"):
                    esgSymbol Symbol = new esgSymbol();
                    Symbol.XMLNodeLoad(Node);
                    this.Add(Symbol);
                    break;
                case ("ArcDimension"):
                    esgArc3ptDimension Arc3ptDimension = new esgArc3ptDimension();
                    Arc3ptDimension.XMLNodeLoad(Node);
                    this.Add(Arc3ptDimension);
                    break;
                case ("Arc3pt"):
                    esgArc3pt Arc3pt = new esgArc3pt();
                    Arc3pt.XMLNodeLoad(Node);
                    this.Add(Arc3pt);
                    break;
                case ("Bitmap"):
                    esgImage Image = new esgImage();
                    Image.XMLNodeLoad(Node);
                    this.Add(Image);
                    break;
                case ("Bitmap2"):
                    esgImage2 Image2 = new esgImage2();
                    Image2.XMLNodeLoad(Node);
                    this.Add(Image2);
                    break;
                    case ("Angle"):
                    esgAngle Angle = new esgAngle();
                    Angle.XMLNodeLoad(Node);
                    this.Add(Angle);
                    break;
                    case ("PolyDimension"):
                    esgPolyDimension PolyDimension = new esgPolyDimension();
                    PolyDimension.XMLNodeLoad(Node);
                    this.Add(PolyDimension);
                    break;
                    case ("CallOut"):
                    esgCallOut CallOut = new esgCallOut();
                    CallOut.XMLNodeLoad(Node);
                    this.Add(CallOut);
                    break;
                    case ("Circle"):
                    esgCircle Circle = new esgCircle();
                    Circle.XMLNodeLoad(Node);
                    this.Add(Circle);
                    break;
                    case ("Marker"):
                    esgMarker Marker = new esgMarker();
                    Marker.XMLNodeLoad(Node);
                    this.Add(Marker);
                    break;
                case ("CenterRectangle"):
                    esgCenterRectangle CenterRectangle = new esgCenterRectangle();
                    CenterRectangle.XMLNodeLoad(Node);
                    this.Add(CenterRectangle);
                    break;
                case ("Legend"):
                    esgLegend Legend = new esgLegend();
                    Legend.XMLNodeLoad(Node);
                    this.Add(Legend);
                    break;
                case ("Viewport"):
                    esgViewPort ViewPort = new esgViewPort();
                    ViewPort.XMLNodeLoad(Node);
                    this.Add(ViewPort);
                    break;
                case ("Zone"):
                    esgZone Zone = new esgZone();
                    Zone.XMLNodeLoad(Node);
                    this.Add(Zone);
                    break;
                case ("TargetNotch"):
                    esgTargetNotch TargetNotch = new esgTargetNotch();
                    TargetNotch.XMLNodeLoad(Node);
                    this.Add(TargetNotch);
                    break;
                case ("TargetSideHole"):
                    esgTargetSideHole TargetSideHole = new esgTargetSideHole();
                    TargetSideHole.XMLNodeLoad(Node);
                    this.Add(TargetSideHole);
                    break;
                case ("TargetFlatHole"):
                    esgTargetFlatHole TargetFlatHole = new esgTargetFlatHole();
                    TargetFlatHole.XMLNodeLoad(Node);
                    this.Add(TargetFlatHole);
                    break;
                case ("FieldBox"):
                    esgFieldBox FieldBox = new esgFieldBox();
                    FieldBox.XMLNodeLoad(Node);
                    this.Add(FieldBox);
                    break;
                default:
                    // XmlElement.GetAttribute returns an empty string when the attribute is
                    // missing, so unknown elements without a ProgID are ignored.
                    string csType = Node.GetAttribute("ProgID");
                    if (csType.Length > 0)
                    {
                        // Type.GetType returns null for a name it cannot resolve; only types that
                        // resolve and derive from esgGraphic are created, and they need a public
                        // parameterless constructor.
                        Type OType = Type.GetType(csType);

                        if (OType != null && typeof(esgGraphic).IsAssignableFrom(OType))
                        {
                            // Any exception from creating or loading the instance drops that
                            // element, and loading continues with the next sibling.
                            try
                            {
                                object oObj = Activator.CreateInstance(OType);
                                if( oObj is esgGraphic )
                                { 
                                esgGraphic O = (esgGraphic) oObj;
                                O.XMLNodeLoad(Node);
                                this.Add(O);
                                }
                            }
                            catch (Exception e)
                            {
                            }
                        }
                    }
                    break;
            }
        }



          /// <summary>
          /// Appends without clearing, so existing graphics stay below the loaded ones; every child
          /// node is cast to XmlElement, so the parent must hold only element children.
          /// </summary>
          public void XMLAppend(XmlNode ParentNode)
        {
            XmlNode   NodeSegments;
            NodeSegments = ParentNode;

            foreach (XmlElement Node in NodeSegments.ChildNodes)
                XMLAppendGeometryNode(Node);
        }

        /// <summary>
        /// Throws if the ProgID does not resolve, because a null type is then passed to
        /// Activator.CreateInstance; it can be used to check that a ProgID can be instantiated.
        /// </summary>
        public static void TypeTest(string ProgID)
        {
            Activator.CreateInstance(Type.GetType(ProgID));
        }
        
        /// <summary>
        /// Reads the layer attributes first, with Visible defaulting to true and Locked to false,
        /// then clears the layer, which resets the extents, before loading the children, so the
        /// stored graphics replace the current ones.
        /// </summary>
        public void XMLLoad(XmlNode ParentNode)
        {
            ID = SYTAREX.Services.sytarexXML.GetAttribute(ParentNode, "ID");
            Name = SYTAREX.Services.sytarexXML.GetAttribute(ParentNode, "LayerName");
            Visible = SYTAREX.Services.sytarexXML.GetAttributeBool(ParentNode, "Visible" , true);
            Locked = SYTAREX.Services.sytarexXML.GetAttributeBool(ParentNode, "Locked", false);

            Clear();
            XMLAppend( ParentNode );
        }
        #endregion
        #region SVG Format support


        /// <summary>
        /// Joins each graphic's SVG text with line breaks, skipping graphics that return an empty
        /// string; every graphic receives the same scratch document and optional surface.
        /// </summary>
        public virtual string SVG(RenderSurface Surface = null)
        {
            System.Xml.XmlDocument Doc = new XmlDocument();
            System.Text.StringBuilder sb = new StringBuilder();
            foreach (esgGraphic G in this)
            {
                string SVGData = G.SVG(Doc, Surface);
                if (SVGData.Length > 0)
                    sb.AppendLine(SVGData);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds a "g" group whose id is the layer name, with one child per graphic that returns
        /// an element. When no document is given, a new one is created, and the result must be
        /// imported before it can be appended to a different document.
        /// </summary>
        public XmlElement SVGElement(XmlDocument doc = null)
        {
            if (doc == null)
                doc = new XmlDocument();
            XmlElement Element = doc.CreateElement("g");
            SVGNodeSave(Element);
            foreach( esgGraphic G in this)
            {
                XmlElement GE = G.SVGElement(doc);
                if (GE != null)
                    Element.AppendChild(GE);
            }
            return Element;
        }
        public void SVGNodeSave(XmlElement node)
        {
            // The layer name becomes the group id as it stands, so two layers with the same name
            // produce the same id.
            node.AddAttribute("id", Name);
        }
        public void SVGNodeLoad(XmlElement node)
        {

        }

        #endregion
        #endregion
    }
    #endregion
}

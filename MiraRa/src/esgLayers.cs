/*
 * Holds an ordered list of drawing layers plus three reserved layers (system, overlay and
 * viewport). The reserved layers live in separate fields and are created the first time their
 * properties are read. Editing, selection, transform and field operations are passed on to the
 * layers and their graphics, and each enumerator gathers graphics from its own subset of these
 * layers. The two top-down enumerators yield images only after every other graphic. State is
 * written as XML under a "Layers" root; file import, the XML setter and Clone read it back through
 * XMLAppend, while clipboard paste merges layers by name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Text;
using System.Xml;
using System.Windows.Forms;

using SYTAREX.Services;

using MiraRa.Views;

namespace MiraRa
{
    /// <summary>Represents an array of esgLayer objects.</summary>
    public class esgLayers : List<esgLayer>
    {
        private const Single SCALE_DIMENSTION = 0.7f;

        #region Fields

        /// <summary>
        /// Holds the last group built by SelectionGroup. Each read of that property replaces it,
        /// and nothing else in this class reads it.
        /// </summary>
        private esgGroup _Selection = null;
        /// <summary>
        /// Backing value for LockImages. SelectInRectangle reads the property to decide whether
        /// clicked or boxed images may become selected.
        /// </summary>
        private Boolean _LockImages = false;
        /// <summary>
        /// Union of the user layers' extents, recomputed only by RefreshExtents. The reserved
        /// layers never add to it.
        /// </summary>
        private esgRegion mrectExtents;
        /// <summary>
        /// Per-collection layer state. XMLAppend loads it from the root before any content, and
        /// XMLSave writes it after the CurrentLayerID and Name attributes.
        /// </summary>
        private LayerStates _layerStates = new LayerStates("esgLayers");

        /// <summary>
        /// Field behind CurrentLayer. Writing it directly skips the membership check the property
        /// setter makes. XMLSave reads the field, not the property, so while it is null no
        /// CurrentLayerID attribute is written.
        /// </summary>
        public esgLayer _CurrentLayer = null;
        /// <summary>
        /// The reserved layers stay outside the list, so indexing, Count and the plain foreach
        /// loops below never see them. Each is null until its property is first read.
        /// </summary>
        private esgLayer _layerSystem = null;
        private esgLayer _layerOverlay = null;
        private esgLayer _layerViewport = null;

        #endregion

        /// <summary>
        /// Written as the Name attribute by XMLSave; XMLAppend does not read it back.
        /// </summary>
        public String Name = "";
        public Boolean Visible = true;
        public String  AxisXLabel = "X";
        public String  AxisYLabel = "Y";

        #region Constructors

        public esgLayers() : base()
        {
        }

        public esgLayers(esgLayer Layer) : base()
        {
            this.Add(Layer);
        }

        /// <summary>
        /// Adds the layers in argument order, so the first argument becomes FirstLayer and the
        /// default current layer.
        /// </summary>
        public esgLayers(params esgLayer[] Layers) : base()
        {
            foreach (esgLayer layer in Layers)
            {
                Add(layer);
            }
        }

        #endregion

        /// <summary>
        /// Adds the same layer objects, not copies, so each layer then belongs to both collections
        /// and edits made through either one show in both.
        /// </summary>
        public void Add(esgLayers layers)
        {
            foreach (esgLayer layer in layers)
            {
                this.Add(layer);
            }
        }

        /// <summary>
        /// When no layer is current, the getter falls back to FirstLayer, which adds a "Layer 1"
        /// layer to an empty list as a side effect. The setter silently ignores any layer not in
        /// the list, including the reserved layers.
        /// </summary>
        public esgLayer CurrentLayer
        {
            get
            {
                if (_CurrentLayer == null)
                {
                    _CurrentLayer = FirstLayer;
                }
                return _CurrentLayer;
            }
            set
            {
                if (this.Contains(value))
                {
                    _CurrentLayer = value;
                }
            }
        }

        /// <summary>
        /// Yields the three reserved fields first, in system, overlay, viewport order, exactly as
        /// they stand. A reserved layer not yet created comes out as null rather than being
        /// created. The user layers follow in list order.
        /// </summary>
        public IEnumerable<esgLayer> AllLayers
        {
            get
            {
                yield return _layerSystem;
                yield return _layerOverlay;
                yield return _layerViewport;
                foreach (esgLayer layer in this)
                {
                    yield return layer;
                }
            }
        }

        /// <summary>Get the reserved SystemLayer.</summary>
        /// <remarks>Created automatically if it does not exist.</remarks>
        public esgLayer SystemLayer
        {
            get
            {
                if (_layerSystem == null)
                {
                    // Lazy creation: reading SystemLayer, OverlayLayer or ViewportLayer for the
                    // first time makes the field non-null. That changes what the null-checked
                    // loops in CountSelected, UnselectAll, Selection and Snappable include from
                    // then on.
                    _layerSystem = new esgLayer("SYSTEMLAYER");
                }
                return _layerSystem;
            }
        }
        /// <summary>Get the reserved OverlayLayer.</summary>
        public esgLayer OverlayLayer
        {
            get
            {
                if (_layerOverlay == null)
                {
                    _layerOverlay = new esgLayer("OVERLAYLAYER");
                }
                return _layerOverlay;
            }
        }
        /// <summary>Get the reserved ViewportLayer.</summary>
        public esgLayer ViewportLayer
        {
            get
            {
                if (_layerViewport == null)
                {
                    _layerViewport = new esgLayer("VIEWPORT");
                }
                return _layerViewport;
            }
        }

        /// <summary>Get the extents for all graphics in all layers.</summary>
        public esgRegion Extents
        {
            // Returns the value from the last RefreshExtents call without recomputing. After
            // graphics move it is stale until RefreshExtents runs again.
            get { return mrectExtents; }
        }

        /// <summary>Get Xml from selected items.</summary>
        public String SelectionXML
        {
            get
            {
                // Builds a one-element document whose root holds one child per valid selected
                // graphic, each named by its GeometryTypeName, and returns OuterXml. This root
                // name differs from the "Layers" root that ClipboardPaste checks for.
                XmlDocument doc = new XmlDocument();
                XmlElement node = doc.CreateElement("ZennoRia.Selection.XML");
                
                this.XMLSaveGraphics(node, this.Selection);
                
                doc.AppendChild(node);
                return doc.OuterXml;
            }
        }
        /// <summary>Get the selection as a single graphic object.</summary>
        /// <remarks>Returns null (Nothing) when less than 2 items are selected.</remarks>
        /// <remarks>Generates an esgGroup with esgGraphic.SelectionBox of True from
        /// items in the current selection. 
        /// Useful for setting graphic attributes for all selected items.</remarks>
        public esgGroup SelectionGroup
        {
            get
            {
                // With zero or one selected item the result is null rather than a one-item group.
                // Otherwise a fresh group is built from Selection on every read.
                if (!this.MultipleItemsSelected) return null;
                _Selection = new esgGroup(this.Selection);
                _Selection.SelectionBox = true;
                return _Selection;
            }
        }
        /// <summary>True when no Images can become selected by clicking on them.</summary>
        public Boolean LockImages
        {
            get { return _LockImages; }
            set
            {
                // The value is pushed to every user layer at once. Layers added later are not
                // updated by this setter, and the reserved layers are never updated.
                _LockImages = value;
                foreach (esgLayer layer in this)
                {
                    layer.LockImages = value;
                }
            }
        }

        /// <summary>Return true when at least one graphic is selected.</summary>
        public Boolean ItemSelected
        {
            get
            {
                // Only user layers are checked. A graphic selected in the system or overlay layer
                // makes CountSelected non-zero while this still returns false.
                foreach (esgLayer layer in this)
                {
                    if (layer.FirstSelected != null)
                        return true;
                }
                return false;
            }
        }
        /// <summary>Return an esgRegion for all selected items.</summary>
        public esgRegion SelectionRegion
        {
            get
            {
                // Starts from an empty region and grows it by each graphic that Selection yields,
                // including viewport and overlay items. With nothing selected it stays empty.
                esgRegion region = esgRegion.Empty;
                foreach (esgGraphic selected in Selection)
                {
                    region.UpdateExtents(selected);
                }
                return region;
            }
        }
        /// <summary>Return true when more than one graphic is selected.</summary>
        public Boolean MultipleItemsSelected
        {
            // MultipleItemsSelected and SingleItemSelected both come from CountSelected, so they
            // cover the same layers: user, system and overlay, but not the viewport layer.
            get { return this.CountSelected > 1; }
        }

        /// <summary>Count all esgGraphics where Selected = true.</summary>
        public Int32 CountSelected
        {
            get
            {
                // Each call walks every layer again. Reserved layers that have not been created
                // are skipped rather than created. Example: two graphics selected in user layers
                // and one in the overlay gives 3, so MultipleItemsSelected is true and
                // SingleItemSelected is false.
                Int32 count = 0;
                foreach (esgLayer layer in this)
                {
                    count += layer.CountSelected;
                }
                if (_layerSystem != null)
                {
                    count += _layerSystem.CountSelected;
                }
                if (_layerOverlay != null)
                {
                    count += _layerOverlay.CountSelected;
                }
                return count;
            }
        }
        /// <summary>Return true when a single item is selected.</summary>
        public Boolean SingleItemSelected
        {
            get { return this.CountSelected == 1; }
        }
        /// <summary>Get the first graphic object with Selected = True.</summary>
        /// <remarks>Return null is no objects selected.</remarks>
        public esgGraphic FirstSelected
        {
            // Returns the first hit, scanning user layers in list order; on a hit the layer's
            // FirstSelected is read twice. Reserved layers are not scanned, so this can be null
            // while Selection still yields viewport or overlay items.
            get
            {
                foreach (esgLayer layer in this)
                {
                    if (layer.FirstSelected != null) return layer.FirstSelected;
                }
                return null;
            }
        }
        /// <summary>Get the layer that owns the first object with Selected = true.</summary>
        /// <remarks>Returns null if no objects are selected.</remarks>
        public esgLayer FirstSelectionLayer
        {
            // Same scan as FirstSelected but returns the owning layer, so the two agree on which
            // layer holds the first selected graphic.
            get
            {
                foreach (esgLayer layer in this)
                {
                    if (layer.FirstSelected != null)
                        return layer;
                }
                return null;
            }
        }

        /// <summary>Removes the specified item from its owning layer.</summary>
        public void RemoveGraphic(esgGraphic item)
        {
            // Calls Remove on every user layer with the item, whether or not that layer holds it,
            // instead of finding the owner first. Reserved layers are not searched.
            foreach (esgLayer layer in this)
            {
                layer.Remove(item);
            }
        }

        /// <summary>Calculates the extents for all graphics in all layers</summary>
        /// <returns>esgRegion</returns>
        public esgRegion RefreshExtents()
        {
            // Resets the stored extents, then has each user layer recompute its own extents before
            // merging them, so the union matches current geometry. With no layers the result stays
            // esgRegion.Empty.
            mrectExtents = esgRegion.Empty;
            foreach (esgLayer layer in this)
            {
                layer.RefreshExtents();
                mrectExtents.UpdateExtents(layer.Extents);
            }
            return mrectExtents;
        }
        public void Draw(RenderSurface Surface, Graphics dc)
        {
            // The region from RefreshExtents is cast to esgRectangle. Its outline is then drawn in
            // red with line width 3 around all user-layer graphics.
            esgRectangle boundry = (esgRectangle)RefreshExtents();
            boundry.LineColor = Color.Red;
            boundry.LineWidth = 3;
            boundry.Draw(Surface, dc);
        }

        /// <summary>Remove all layers in this collection.</summary>
        public new void Clear()
        {
            // Reading each reserved property before clearing it creates the layer if it is absent.
            // The field is then set to null, so the next read starts from a fresh, empty reserved
            // layer.
            _CurrentLayer = null;
            this.SystemLayer.Clear();
            this._layerSystem = null;
            this.ViewportLayer.Clear();
            this._layerViewport = null;
            this.OverlayLayer.Clear();
            this._layerOverlay = null;
            this.mrectExtents.Clear();
            // base.Clear runs last. This method hides List.Clear with new, so a call made through
            // a List<esgLayer> reference reaches only that base call and leaves the reserved
            // layers and current layer as they were.
            base.Clear();
        }

        /// <summary>Sets Selected property to False for all graphics.</summary>
        public void UnselectAll()
        {
            // Unlike SelectAll, this reaches hidden user layers and every reserved layer that
            // already exists.
            foreach (esgLayer layer in this)
            {
                layer.UnselectAll();
            }
            if (_layerSystem != null)
            {
                _layerSystem.UnselectAll();
            }
            if (_layerOverlay != null)
            {
                _layerOverlay.UnselectAll();
            }
            if (_layerViewport != null)
            {
                _layerViewport.UnselectAll();
            }
        }
        /// <summary>Sets Selected property to True for all graphics.</summary>
        public void SelectAll()
        {
            // Selects only in visible user layers. This loop does not test Locked, and reserved
            // layers are left unchanged.
            foreach (esgLayer layer in this)
            {
                if (layer.Visible) layer.SelectAll();
            }
        }

        /// <summary>Move all layers by the specifified X and Y.</summary>
        public void Move(double X, double Y, RenderSurface Surface)
        {
            // Moves each graphic one at a time through every user layer, hidden ones included.
            // Reserved layers do not move.
            foreach (esgLayer layer in this)
            {
                foreach (esgGraphic graphic in layer)
                {
                    graphic.Move(X, Y, Surface);
                }
            }
        }

        /// <summary>Move all selected items by the specifified X and Y.</summary>
        public void MoveSelected(Double X, Double Y, RenderSurface Surface)
        {
            // Moves exactly what Selection yields, which includes viewport and overlay graphics
            // and selected graphics in hidden layers.
            foreach (esgGraphic item in Selection)
            {
                item.Move(X, Y, Surface);
            }
        }

        /// <summary>Scale all layers about the specified reference point.</summary>
        public void Scale(esgPoint RefPoint, Double Scale)
        {
            // Same traversal as Move: every graphic in every user layer, hidden ones included, is
            // scaled about the same reference point.
            foreach (esgLayer layer in this)
            {
                foreach (esgGraphic graphic in layer)
                {
                    graphic.Scale(RefPoint, Scale);
                }
            }
        }

        /// <summary>Rotate all layers by the specifified angle.</summary>
        /// <param name="Angle">Angle in degrees.</param>
        public void Rotate(Double Angle)
        {
            // Extents must be refreshed first, because Extents otherwise returns the last stored
            // union. The rotation then pivots about the centre of all user-layer graphics.
            this.RefreshExtents();
            this.Rotate(this.Extents.Center, Angle);
        }
        public void Rotate(esgPoint RefPoint, Double Angle)
        {
            // Each layer gets the same pivot, so layers stay aligned with one another.
            foreach (esgLayer layer in this)
            {
                layer.Rotate(RefPoint, Angle);
            }
        }

        public void DeleteSelected()
        {
            // Deletes selected graphics in user layers and, if it exists, the viewport layer.
            // Selections in the system and overlay layers remain.
            foreach (esgLayer layer in this)
            {
                layer.DeleteSelected();
            }
            if (_layerViewport != null)
            {
                _layerViewport.DeleteSelected();
            }
        }

        public void LabelGraphics(String Name)
        {
            // Gives every graphic in every user layer, hidden ones included, the same Name.
            // GetGeometry with that name then returns whichever visible one comes first.
            foreach (esgLayer layer in this)
            {
                foreach (esgGraphic graphic in layer)
                {
                    graphic.Name = Name;
                }
            }
        }

        public void MoveSelectionToBack()
        {
            // Called on each user layer in turn with no coordination between layers; reserved
            // layers are not reordered.
            foreach (esgLayer layer in this)
            {
                layer.MoveSelectionToBack();
            }
        }

        public void MoveSelectedToFront()
        {
            foreach (esgLayer layer in this)
            {
                layer.MoveSelectedToFront();
            }
        }

        /// <summary>Flip all layers horizontally.</summary>
        public void FlipH()
        {
            // No reference point is passed, so each layer chooses its own pivot. FlipSelectedH
            // instead computes one shared centre.
            foreach (esgLayer layer in this)
            {
                layer.FlipH();
            }
        }

        /// <summary>Flip all layers vertically.</summary>
        public void FlipV()
        {
            foreach (esgLayer layer in this)
            {
                layer.FlipV();
            }
        }

        public void FlipSelectedH()
        {
            // Makes two passes over Selection. The first merges all selected graphics into one
            // region; the second flips each about that region's centre, so the selection mirrors
            // as a whole. Example: items spanning x 10..30 and x 50..90 give a centre at x 50.
            esgRegion region = esgRegion.Empty;
            foreach (esgGraphic data in Selection)
            {
                region.UpdateExtents(data);
            }
            esgPoint RefPoint = region.Center;
            // Selection is a lazy iterator, so it is walked again here. The pivot stays fixed
            // because it was captured before any graphic moved.
            foreach (esgGraphic data in Selection)
            {
                data.FlipH(RefPoint);
            }
        }

        public void FlipSelectedV()
        {
            // Same two passes as FlipSelectedH, mirroring vertically about the shared centre of
            // the selection.
            esgRegion region = esgRegion.Empty;
            foreach (esgGraphic data in Selection)
            {
                region.UpdateExtents(data);
            }
            esgPoint RefPoint = region.Center;
            foreach (esgGraphic data in Selection)
            {
                data.FlipV(RefPoint);
            }
        }

        public void SelectInRectangle(esgLine rectangle, RenderSurface Surface)
        {
            // Any previous selection is cleared first, including in reserved layers, so afterwards
            // the selection holds only what this rectangle picks.
            this.UnselectAll();
            RectangleF boundry = (RectangleF)rectangle;

            // Drag direction picks the mode. Left-to-right (Start.X < End.X) selects only graphics
            // whose whole bounding rectangle lies inside; right-to-left or a zero-width drag
            // selects anything touching the rectangle. Example: a drag from (10,10) to (50,40)
            // uses window mode, and one from (50,40) to (10,10) uses crossing mode.
            if (rectangle.Start.X < rectangle.End.X)
            {
                foreach (esgLayer layer in this)
                {
                    // Locked and hidden user layers are skipped, and rectangles never select in
                    // reserved layers.
                    if (!layer.Locked && layer.Visible)
                    {
                        foreach (esgGraphic graphic in layer)
                        {
                            if (IncludeInFilter(graphic, Surface))
                            {
                                Boolean selected = true;
                                esgRectangle graphicRectangle = graphic.BoundingRectangle();
                                // All four corners must lie inside. RectangleF.Contains leaves out
                                // the right and bottom edges, so a corner lying exactly on either
                                // of those edges fails the test.
                                if (boundry.Contains(graphicRectangle.TopLeft) &&
                                    boundry.Contains(graphicRectangle.TopRight) &&
                                    boundry.Contains(graphicRectangle.BottomLeft) &&
                                    boundry.Contains(graphicRectangle.BottomRight))
                                {
                                    graphic.Selected = selected;
                                    // Images become selected only while LockImages is false; other
                                    // graphics keep the plain selected value.
                                    if (graphic is esgImage || graphic is esgImage2)
                                    {
                                        graphic.Selected = !(LockImages) & selected;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                foreach (esgLayer layer in this)
                {
                    if (!layer.Locked && layer.Visible)
                    {
                        foreach (esgGraphic graphic in layer)
                        {
                            // Crossing mode checks geometry before the display filter. A handle
                            // inside the rectangle or any intersection is enough.
                            if (graphic.HandleInRectangle(boundry) ||
                                graphic.IntersectsWith(boundry, Surface))
                            {
                                if (IncludeInFilter(graphic, Surface))
                                {
                                    graphic.Selected = true;
                                    if (graphic is esgImage || graphic is esgImage2)
                                    {
                                        graphic.Selected = !(LockImages);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Images depend only on ShowImages. Reflective non-images are always included. All other
        /// graphics count as annotations and need ShowAnnotations. Example: with ShowAnnotations
        /// off, a non-reflective line is left out but a reflective one passes.
        /// </summary>
        private Boolean IncludeInFilter(esgGraphic o, RenderSurface Surface)
        {
            Boolean include = true;

            if (o is esgImage || o is esgImage2)
            {
                if (!Surface.ShowImages) return false;
                return true;
            }
            if (!o.Reflective)
            {
                if (!Surface.ShowAnnotations) include = false;
            }

            return include;
        }

        public void Export(String FileSpec = "")
        {
            try
            {
                // An empty FileSpec opens a save dialog; cancelling returns with nothing written.
                if (FileSpec.Length == 0)
                {
                    using (SaveFileDialog saveFile = new SaveFileDialog())
                    {
                        saveFile.Title = "Save Layers As";
                        saveFile.Filter = "BeamTool Layers (*.btrl)|*.btrl";
                        saveFile.DefaultExt = "btrl";
                        if (saveFile.ShowDialog() == DialogResult.Cancel)
                        {
                            return;
                        }
                        FileSpec = saveFile.FileName;
                    }
                }
                // Writes the same string as the XML property, so Import can read the file back.
                // Any failure, including the write itself, is shown in a message box instead of
                // being thrown.
                StreamWriter file = new StreamWriter(FileSpec);
                file.WriteLine(this.XML);
                file.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Export Layers", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public Boolean Import(String FileSpec, Boolean Quiet = false)
        {
            try
            {
                // An empty FileSpec shows a file dialog; cancelling returns false without changing
                // the layers.
                if (FileSpec.Length == 0)
                {
                    using (SaveFileDialog saveFile = new SaveFileDialog())
                    {
                        saveFile.Title = "Save Layers As";
                        saveFile.Filter = "BeamTool Layers (*.btrl)|*.btrl";
                        saveFile.DefaultExt = "btrl";
                        if (saveFile.ShowDialog() == DialogResult.Cancel)
                        {
                            return false;
                        }
                        FileSpec = saveFile.FileName;
                    }
                }
                // Loaded layers and graphics are added to the current content, not swapped in for
                // it. Replacing everything goes through XMLLoad or the XML setter instead.
                XmlDocument xml = new XmlDocument();
                xml.Load(FileSpec);
                this.XMLAppend(xml.FirstChild);
            }
            catch (Exception ex)
            {
                // Quiet hides only the message box; the caller still gets false. If the failure
                // comes part way through, content appended before it stays.
                if (!Quiet)
                {
                    MessageBox.Show(ex.Message, "Import Layers", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return false;
            }
            return true;
        }
        public List<esgFieldBox> GetFields()
        {
            // Gathers fields from every user layer in list order, hidden ones included; reserved
            // layers are not consulted. GetFieldNames follows the same order.
            List<esgFieldBox> fb = new List<esgFieldBox>();
            foreach (esgLayer layer in this)
            {
                fb.AddRange(layer.GetFields());
            }
            return fb;
        }
        public List<String> GetFieldNames()
        {
            List<String> fieldNames = new List<string>();
            foreach (esgLayer layer in this)
            {
                fieldNames.AddRange(layer.GetFieldNames());
            }
            return fieldNames;
        }
        /// <summary>
        /// The same dictionary is handed to each user layer, so one key sets the matching fields in
        /// all layers.
        /// </summary>
        public void SetFields(Dictionary<String, String> keyValuePairs)
        {
            foreach (esgLayer layer in this)
            {
                layer.SetFields(keyValuePairs);
            }
        }
        /// <summary>
        /// Passes one image path to every user layer; reserved layers are left out.
        /// </summary>
        public void SetLogoField(String imagePath)
        {
            foreach (esgLayer layer in this)
            {
                layer.SetLogoField(imagePath);
            }
        }

        /// <summary>
        /// Lazily yields selected graphics from the viewport, then the overlay, then the user
        /// layers. Hidden user layers are included and the system layer is not. The sequence is
        /// rebuilt on each enumeration.
        /// </summary>
        public IEnumerable<esgGraphic> Selection
        {
            get
            {
                if (_layerViewport != null)
                {
                    foreach (esgGraphic graphic in _layerViewport)
                    {
                        if (graphic.Selected)
                            yield return graphic;
                    }
                }
                if (_layerOverlay != null)
                {
                    foreach (esgGraphic graphic in _layerOverlay)
                    {
                        if (graphic.Selected) yield return graphic;
                    }
                }
                foreach (esgLayer layer in this)
                {
                        foreach (esgGraphic graphic in layer)
                        {
                            if (graphic.Selected) yield return graphic;
                        }
                }
            }
        }

        /// <summary>
        /// Viewport graphics qualify when selected, without their Snappable flag being checked.
        /// System-layer and visible user-layer graphics qualify when their Snappable flag is set.
        /// The overlay layer adds nothing.
        /// </summary>
        public IEnumerable<esgGraphic> Snappable
        {
            get
            {
                if (_layerViewport != null)
                {
                    foreach (esgGraphic graphic in _layerViewport)
                    {
                        if (graphic.Selected) yield return graphic;
                    }
                }
                if (_layerSystem != null)
                {
                    foreach (esgGraphic graphic in _layerSystem)
                    {
                        if (graphic.Snappable) yield return graphic;
                    }
                }
                foreach (esgLayer layer in this)
                {
                    if (layer.Visible)
                    {
                        foreach (esgGraphic graphic in layer)
                        {
                            if (graphic.Snappable) yield return graphic;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Covers only visible user layers; reserved layers are never included. Reflective,
        /// Annotations and Images below split this same sequence into three groups with no overlap,
        /// and Vectors is Graphics minus Images.
        /// </summary>
        public IEnumerable<esgGraphic> Graphics
        {
            get
            {
                foreach (esgLayer layer in this)
                {
                    if (layer.Visible)
                    {
                        foreach (esgGraphic graphic in layer)
                        {
                            yield return graphic;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Images are left out even when flagged Reflective, so each visible graphic falls into
        /// exactly one of Reflective, Annotations or Images.
        /// </summary>
        public IEnumerable<esgGraphic> Reflective
        {
            get
            {
                foreach (esgLayer layer in this)
                {
                    if (layer.Visible)
                    {
                        foreach (esgGraphic graphic in layer)
                        {
                            if (graphic.Reflective &&
                                !(graphic is esgImage) &&
                                !(graphic is esgImage2))
                            {
                                yield return graphic;
                            }
                        }
                    }
                }
            }
        }

        public IEnumerable<esgGraphic> Annotations
        {
            get
            {
                foreach (esgLayer layer in this)
                {
                    if (layer.Visible)
                    {
                        foreach (esgGraphic graphic in layer)
                        {
                            if (!graphic.Reflective &&
                                !(graphic is esgImage) &&
                                !(graphic is esgImage2))
                            {
                                yield return graphic;
                            }
                        }
                    }
                }
            }
        }

        public IEnumerable<esgGraphic> Images
        {
            get
            {
                foreach (esgLayer layer in this)
                {
                    if (layer.Visible)
                    {
                        foreach (esgGraphic graphic in layer)
                        {
                            // Only these two classes count as images; a graphic of any other class
                            // falls under Vectors.
                            if (graphic is esgImage ||
                                graphic is esgImage2)
                            {
                                yield return graphic;
                            }
                        }
                    }
                }
            }
        }

        public IEnumerable<esgGraphic> Vectors
        {
            get
            {
                foreach (esgLayer layer in this)
                {
                    if (layer.Visible)
                    {
                        foreach (esgGraphic graphic in layer)
                        {
                            if (!(graphic is esgImage) && !(graphic is esgImage2))
                            {
                                yield return graphic;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>Creates a list of all visible graphic objects where Selected = True.</summary>
        /// <summary>From the top (foreground) overlay to the bottom (background) system.</summary>
        /// <summary>Includes images.</summary>
        public IEnumerable<esgGraphic> SelectionTopDown(RenderSurface Surface)
        {
            // Yields the viewport first, then selected non-images from the last layer to the
            // first, then the overlay, then selected images in the same reverse order. Example:
            // with layers A then B, where B holds a line followed by an image, the order is
            // viewport items, B's line, A's non-images, overlay items, B's image, A's images.
            // Hidden layers are skipped; locked ones are not.
            if (_layerViewport != null)
            {
                foreach (esgGraphic graphic in _layerViewport)
                {
                    if (graphic.Selected && IncludeInFilter(graphic, Surface))
                        yield return graphic;
                }
            }
            // Counts down, so later layers and later graphics in each layer come first.
            for (int j = this.Count - 1; j >= 0; j--)
            {
                esgLayer layer = this[j];
                if (layer.Visible)
                {
                    for (int i = layer.Count - 1; i >= 0; i--)
                    {
                        esgGraphic graphic = layer[i];
                        if (graphic.Selected && IncludeInFilter(graphic, Surface) &&
                            !(graphic is esgImage2) && !(graphic is esgImage))
                        {
                            yield return graphic;
                        }
                    }
                }
            }
            if (_layerOverlay != null)
            {
                foreach (esgGraphic graphic in _layerOverlay)
                {
                    if (graphic.Selected && IncludeInFilter(graphic, Surface))
                        yield return graphic;
                }
            }
            // A second pass over the same layers yields only images, placing every image after all
            // other graphics.
            for (int j = this.Count - 1; j >= 0; j--)
            {
                esgLayer layer = this[j];
                if (layer.Visible)
                {
                    for (int i = layer.Count - 1; i >= 0; i--)
                    {
                        esgGraphic graphic = layer[i];
                        if (graphic.Selected && IncludeInFilter(graphic, Surface))
                        {
                            if (graphic is esgImage2 || graphic is esgImage)
                            {
                                yield return graphic;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>Creates a list of all visible and unlocked graphic objects.</summary>
        /// <summary>From the top (foreground) overlay to the bottom (background) system.</summary>
        /// <summary>Includes images.</summary>
        public IEnumerable<esgGraphic> TopDown(RenderSurface Surface)
        {
            // Same ordering as SelectionTopDown but without the Selected test. Locked user layers
            // are skipped here, while viewport and overlay graphics are filtered only by
            // IncludeInFilter.
            if (_layerViewport != null)
            {
                foreach (esgGraphic graphic in _layerViewport)
                {
                    if (IncludeInFilter(graphic, Surface)) yield return graphic;
                }
            }
            for (int j = this.Count - 1; j >= 0; j--)
            {
                esgLayer layer = this[j];
                if (layer.Visible && !layer.Locked)
                {
                    for (int i = layer.Count - 1; i >= 0; i--)
                    {
                        esgGraphic graphic = layer[i];
                        if (IncludeInFilter(graphic, Surface) &&
                            !(graphic is esgImage2) && !(graphic is esgImage))
                        {
                            yield return graphic;
                        }
                    }
                }
            }
            if (_layerOverlay != null)
            {
                foreach (esgGraphic graphic in _layerOverlay)
                {
                    if (IncludeInFilter(graphic, Surface))
                    {
                        yield return graphic;
                    }
                }
            }
            for (int j = this.Count - 1; j >= 0; j--)
            {
                esgLayer layer = this[j];
                if (layer.Visible && !layer.Locked)
                {
                    for (int i = layer.Count - 1; i >= 0; i--)
                    {
                        esgGraphic graphic = layer[i];
                        if (IncludeInFilter(graphic, Surface))
                        {
                            if (graphic is esgImage2 || graphic is esgImage)
                            {
                                yield return graphic;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>First layer in this collection.</summary>
        /// <summary>When Count == 0, the layer is added before returning it.</summary>
        public esgLayer FirstLayer
        {
            get
            {
                // Reading FirstLayer on an empty collection adds a layer named "Layer 1", so even
                // getters such as CurrentLayer can grow the list.
                if (Count == 0)
                {
                    Add(new esgLayer("Layer 1"));
                }
                return this[0];
            }
        }
        /// <summary>Last layer in this collection.</summary>
        /// <summary>When Count == 0, the layer is added before returning it.</summary>
        public esgLayer LastLayer
        {
            get
            {
                // Same creation rule as FirstLayer; with a single layer both return it.
                if (Count == 0)
                {
                    Add(new esgLayer("Layer 1"));
                }
                return this[this.Count - 1];
            }
        }

        #region Clipboard operations

        public void ClipboardCopy()
        {
            // Puts the full XML string, viewport layer included, on the clipboard under the custom
            // format name that ClipboardPaste looks for.
            System.Windows.Forms.Clipboard.SetData("ESGraphics.Layers.XML", this.XML);
        }

        public void ClipboardPaste()
        {
            // Does nothing unless the clipboard holds that format. Any parse or load failure is
            // swallowed, and layers changed before the failure stay changed.
            if (System.Windows.Forms.Clipboard.ContainsData("ESGraphics.Layers.XML"))
            {
                try
                {
                    XmlDocument xml = new XmlDocument();
                    xml.LoadXml((String)System.Windows.Forms.Clipboard.GetData("ESGraphics.Layers.XML"));
                    XmlElement layers = (XmlElement)xml.FirstChild;
                    // Only a "Layers" root is accepted; any other root is ignored without notice.
                    if (layers.Name == "Layers")
                    {
                        foreach (XmlElement layerNode in layers.SelectNodes("Layer"))
                        {
                            // Layers are matched by trimmed name with the case-sensitive rule of
                            // ContainsLayerName. A blank name becomes "Clipboard", so every
                            // unnamed pasted layer targets the same layer.
                            String name = layerNode.GetAttribute("LayerName").Trim();
                            if (name.Length == 0) name = "Clipboard";
                            esgLayer layer;
                            // An unknown name creates a new layer with the pasted ID, visibility
                            // and lock state. Visible defaults to true and Locked to false when
                            // those attributes are missing.
                            if (!ContainsLayerName(name))
                            {
                                layer = new esgLayer(name);
                                layer.ID = layerNode.GetAttribute("ID");
                                layer.Name = layerNode.GetAttribute("LayerName");
                                layer.Visible = layerNode.GetAttributeBool("Visible", true);
                                layer.Locked = layerNode.GetAttributeBool("Locked", false);
                                this.Add(layer);
                            }
                            else
                            {
                                // An existing layer with that name is emptied and refilled, so
                                // pasting replaces its graphics rather than adding to them; its ID
                                // and flags are kept.
                                layer = GetLayerName(name);
                                layer.Clear();
                            }
                            layer.XMLAppend(layerNode);
                        }
                    }
                }
                catch
                {
                    //ignore
                }
            }
        }

        #endregion

        #region XML Methods

        public String XML
        {
            get
            {
                // Serialises into a "Layers" root element and returns InnerXml. For this document
                // that is just the root element with no XML declaration.
                XmlDocument doc = new XmlDocument();
                XmlElement node = doc.CreateElement("Layers");
                doc.AppendChild(node);
                this.XMLSave(node);
                return doc.InnerXml;
            }
            set
            {
                // Clears before the length check, so assigning an empty string empties the
                // collection and the reserved layers. A non-empty value goes through XMLLoad,
                // which clears once more before appending.
                this.Clear();
                if (value.Length == 0) return;

                XmlDocument doc = new XmlDocument();
                doc.LoadXml(value);
                XmlNode node = doc.FirstChild;
                this.XMLLoad(node);
            }
        }
        /// <summary>
        /// XMLSave and XMLAppend use whatever instance is set here, so replacing it changes what is
        /// saved and where loaded state goes.
        /// </summary>
        public LayerStates LayerStates
        {
            get { return _layerStates; }
            set { _layerStates = value; }
        }

        public void XMLSave(XmlNode ParentNode)
        {
            this.XMLSave(ParentNode, this);
        }
        public void XMLSave(XmlNode ParentNode, System.Collections.IEnumerable Layers)
        {
            // ParentNode must be an XmlElement, or the casts in this method throw
            // InvalidCastException. Only the field is read, so saving never creates a default
            // layer, and the attribute is left out while no layer is current.
            if (_CurrentLayer != null)
            {
                sytarexXML.AddAttribute((XmlElement)ParentNode, "CurrentLayerID", _CurrentLayer.ID);
            }
            sytarexXML.AddAttribute((XmlElement)ParentNode, "Name", Name);
            this.LayerStates.XMLSave(ParentNode as XmlElement);
            // Each layer builds its element under ParentNode and fills it before it is appended,
            // so layer order in the XML follows the enumeration order of Layers.
            foreach (esgLayer layer in Layers)
            {
                XmlNode node = layer.XMLLayerElement(ParentNode);
                layer.XMLSave(node);
                ParentNode.AppendChild(node);
            }
            // The viewport layer is written after the given layers, even when Layers is some other
            // sequence. Reading ViewportLayer first creates it, which makes the next line's field
            // non-null. System and overlay layers are never saved.
            XmlNode node2 = this.ViewportLayer.XMLLayerElement(ParentNode);
            _layerViewport.XMLSave(node2);
            ParentNode.AppendChild(node2);
        }

        public void XMLSaveGraphics(XmlNode ParentNode, System.Collections.IEnumerable Graphics)
        {
            foreach (esgGraphic item in Graphics)
            {
                // Invalid graphics are left out, so the saved element count can be lower than the
                // number of graphics passed in.
                if (item.IsValid())
                {
                    XmlElement newNode = sytarexXML.AddElement(ParentNode, item.GeometryTypeName);
                    item.XMLNodeSave(newNode);
                }
            }
        }
        public void XMLAppend(XmlNode ParentNode)
        {
            // Layer states are read from the root before any layers or graphics.
            this.LayerStates.XMLLoad(ParentNode as XmlElement);
            // A "Redlines" root holds graphics directly. They are read into a fresh layer that is
            // kept only if non-empty, and then gets a new GUID, the name "Layer 1", and visible
            // and unlocked flags.
            if (ParentNode.Name == "Redlines")
            {
                esgLayer layer1 = new esgLayer("");
                layer1.XMLLoad(ParentNode);
                if (layer1.Count > 0)
                {
                    layer1.ID = Guid.NewGuid().ToString();
                    layer1.Name = "Layer 1";
                    layer1.Visible = true;
                    layer1.Locked = false;
                    this.Add(layer1);
                }
            }

            foreach (XmlElement node in ParentNode.ChildNodes)
            {
                // For a Redlines root, only nested Layer elements are handled here, because its
                // direct graphics were already loaded above; this keeps them from loading twice.
                if (ParentNode.Name == "Redlines" && node.Name != "Layer") continue;
                switch (node.Name)
                {
                    case "Layer":
                        // The Layer element named VIEWPORT loads into the reserved viewport layer
                        // instead of becoming a user layer. Every other Layer element becomes a
                        // new layer appended at the end.
                        if (node.GetAttribute("LayerName") == "VIEWPORT")
                        {
                            ViewportLayer.XMLLoad(node);
                        }
                        else
                        {
                            esgLayer layer = new esgLayer("");
                            layer.XMLLoad(node);
                            this.Add(layer);
                        }
                        break;
                    // Bare graphic elements at the root go into FirstLayer, which is created as
                    // "Layer 1" if the collection is still empty. Element names do not always
                    // match class names: Circle loads as esgMarker, Bitmap and Bitmap2 as the two
                    // image classes, ArcDimension as esgArc3ptDimension. Unknown names are
                    // skipped.
                    case "Group":
                        esgGroup group = new esgGroup("");
                        group.XMLNodeLoad(node);
                        this.FirstLayer.Add(group);
                        break;
                    case "Line":
                        esgLine line = new esgLine();
                        line.XMLNodeLoad(node);
                        this.FirstLayer.Add(line);
                        break;
                    case "Rectangle":
                        esgRectangle rectangle = new esgRectangle();
                        rectangle.XMLNodeLoad(node);
                        this.FirstLayer.Add(rectangle);
                        break;
                    case "Rectangle2":
                        esgRectangle2 rectangle2 = new esgRectangle2();
                        rectangle2.XMLNodeLoad(node);
                        this.FirstLayer.Add(rectangle2);
                        break;
                    case "Ellipse":
                        esgEllipse ellipse = new esgEllipse();
                        ellipse.XMLNodeLoad(node);
                        this.FirstLayer.Add(ellipse);
                        break;
                    case "TextBox":
                        esgTextBox texbox = new esgTextBox();
                        texbox.XMLNodeLoad(node);
                        this.FirstLayer.Add(texbox);
                        break;
                    case "Polyline":
                        esgPolyline polyline = new esgPolyline();
                        polyline.XMLNodeLoad(node);
                        this.FirstLayer.Add(polyline);
                        break;
                    case "Polygon":
                        esgPolygon polygon = new esgPolygon();
                        polygon.XMLNodeLoad(node);
                        this.FirstLayer.Add(polygon);
                        break;
                    case "Dimension":
                        esgDimension dimension = new esgDimension();
                        dimension.XMLNodeLoad(node);
                        this.FirstLayer.Add(dimension);
                        break;
                    case "Symbol":
                        esgSymbol symbol = new esgSymbol();
                        symbol.XMLNodeLoad(node);
                        this.FirstLayer.Add(symbol);
                        break;
                    case "ArcDimension":
                        esgArc3ptDimension arcDimension = new esgArc3ptDimension();
                        arcDimension.XMLNodeLoad(node);
                        this.FirstLayer.Add(arcDimension);
                        break;
                    case "Arc3pt":
                        esgArc3pt arc = new esgArc3pt();
                        arc.XMLNodeLoad(node);
                        this.FirstLayer.Add(arc);
                        break;
                    case "Bitmap":
                        esgImage boundingBox = new esgImage();
                        boundingBox.XMLNodeLoad(node);
                        this.FirstLayer.Add(boundingBox);
                        break;
                    case "Bitmap2":
                        esgImage2 boundingBox2 = new esgImage2();
                        boundingBox2.XMLNodeLoad(node);
                        this.FirstLayer.Add(boundingBox2);
                        break;
                    case "Angle":
                        esgAngle angle = new esgAngle();
                        angle.XMLNodeLoad(node);
                        this.FirstLayer.Add(angle);
                        break;
                    case "PolyDimension":
                        esgPolyDimension polyDimension = new esgPolyDimension();
                        polyDimension.XMLNodeLoad(node);
                        this.FirstLayer.Add(polyDimension);
                        break;
                    case "CallOut":
                        esgCallOut callout = new esgCallOut();
                        callout.XMLNodeLoad(node);
                        this.FirstLayer.Add(callout);
                        break;
                    case "Circle":
                        esgMarker marker = new esgMarker();
                        marker.XMLNodeLoad(node);
                        this.FirstLayer.Add(marker);
                        break;
                    case "CenterRectangle":
                        esgCenterRectangle cr = new esgCenterRectangle();
                        cr.XMLNodeLoad(node);
                        this.FirstLayer.Add(cr);
                        break;
                }
            }
            // The current layer is restored last, once all layers exist. An ID with no matching
            // layer sets it to null, and CurrentLayer then falls back to FirstLayer.
            String id = sytarexXML.GetAttribute(ParentNode, "CurrentLayerID");
            if (id.Length > 0)
            {
                _CurrentLayer = GetLayer(id);
            }
        }

        #endregion XML Methods

        public XmlElement SVGElement(XmlDocument doc = null)
        {
            if (doc == null)
            {
                // Without a document argument a new one is made, which is what lets SVGDocument
                // return the owner of the element built here.
                doc = new XmlDocument();
            }
            XmlElement svgElement = doc.CreateElement("svg");
            // Root attributes are set before layer elements are appended. Layers are added in list
            // order, and reserved layers are left out.
            this.SVGNodeSave(svgElement);
            doc.AppendChild(svgElement);

            foreach (esgLayer layer in this)
            {
                svgElement.AppendChild(layer.SVGElement(doc));
            }
            return svgElement;
        }
        /// <summary>
        /// Returns the document created inside SVGElement, with the svg element as its root.
        /// </summary>
        public XmlDocument SVGDocument()
        {
            return this.SVGElement().OwnerDocument;
        }
        public void SVGNodeSave(XmlElement node)
        {
            // Declares the SVG namespace and version 1.1 on the root element.
            node.AddAttribute("xmlns", "http://www.w3.org/2000/svg");
            node.AddAttribute("version", "1.1");
        }
        public void SVGNodeLoad(XmlElement node)
        {
        }

        /// <summary>Get a 'Layer' by its GUID.</summary>
        /// <param name="ID">The 'Layer' GUID.</param>
        /// <returns>The specified 'Layer', or 'Nothing' when the 'Layer' is not found.</returns>
        internal esgLayer GetLayer(String ID)
        {
            foreach (esgLayer layer in this)
            {
                // Exact comparison of IDs; the first match wins and reserved layers are not
                // searched.
                if (layer.ID == ID) return layer;
            }
            return null;
        }
        internal esgLayer GetLayerName(String Name)
        {
            foreach (esgLayer layer in this)
            {
                // String.Compare here is culture-sensitive and case-sensitive, so "layer 1" and
                // "Layer 1" are different names; the first match wins.
                if (String.Compare(layer.Name, Name) == 0) return layer;
            }
            return null;
        }
        internal Boolean ContainsLayerName(String Name)
        {
            foreach (esgLayer layer in this)
            {
                // Same comparison as GetLayerName, so the two always agree on whether a name
                // exists.
                if (String.Compare(layer.Name, Name) == 0) return true;
            }
            return false;
        }
        public void XMLLoad(XmlNode ParentNode)
        {
            // Replaces all content: Clear resets the user layers, reserved layers and current
            // layer before XMLAppend reads the node.
            this.Clear();
            this.XMLAppend(ParentNode);
        }

        public virtual String SVG(RenderSurface Surface = null)
        {
            XmlDocument doc = new XmlDocument();
            // Joins each visible graphic's SVG fragment, one per line, after one leading space.
            // Empty fragments are skipped, and unlike SVGElement no svg root is added.
            StringBuilder svg = new StringBuilder(" ");
            foreach (esgGraphic g in this.Graphics)
            {
                String s = g.SVG(doc, Surface);
                if (s.Length > 0)
                {
                    svg.AppendLine(s);
                }
            }
            return svg.ToString();
        }
        public esgLayer GetGeometryLayer(esgGraphic geometry)
        {
            foreach (esgLayer layer in this)
            {
                // Reserved layers are not searched, so a viewport or overlay graphic gives null.
                if (layer.Contains(geometry)) return layer;
            }
            return null;
        }

        public int CountGraphics()
        {
            // Counts every graphic in user layers, hidden ones included. Reserved layers are left
            // out here, unlike CountSelected, which adds the system and overlay layers.
            int count = 0;
            foreach (esgLayer layer in this)
            {
                count += layer.Count;
            }
            return count;
        }
        public esgGraphic GetGeometry(String Name)
        {
            foreach (esgGraphic graphic in Graphics)
            {
                // Case-insensitive name match over visible user layers only, returning the first
                // hit; hidden layers are not searched.
                if (String.Compare(Name, graphic.Name, true) == 0) return graphic;
            }
            return null;
        }

        /// <summary>Create a new esgLayers object from this object.</summary>
        public esgLayers Clone()
        {
            // Round-trips through XML into a detached element, so the copy holds newly loaded
            // objects rather than shared ones. It carries only what XMLSave writes: user layers,
            // the viewport layer, Name, layer states and the current layer ID. System and overlay
            // layers and the collection's own Visible, axis labels and LockImages value are not
            // carried over.
            esgLayers es4Layers = new esgLayers();
            XmlDocument doc = new XmlDocument();
            XmlElement element = doc.CreateElement("Layers");
            this.XMLSave(element);
            es4Layers.XMLLoad(element);
            return es4Layers;
        }
    }
}

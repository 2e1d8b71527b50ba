/*
 * Connects the toolbar, menus, property grid and print document of a CAD drawing control to its
 * inner surface and its layers. Edit commands read the selection from surface.Layers and change,
 * replace or regroup graphics in the layer lists. Most of them then call RaiseGeometriesChanged
 * with a caption and RefreshDrawing, which only invalidates the surface. UpdateToolbarState is the
 * shared step that rebuilds every enable flag, check state and style readout from the current
 * selection and the snap flags, and many handlers call it after a change. Style controls push
 * their values back into each selected graphic. Sizes and positions shown to the user pass through
 * DisplayValue, which divides world values by 25.4 in Imperial mode.
 */
using MathUtils;
using Microsoft.CSharp;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Windows.Forms;

namespace MiraRa
{
    /// <summary>
    /// CAD Drawing Surface
    /// </summary>
    public partial class CADSurface : UserControl, IFormatReadout
    {

        /// <summary>
        /// Convert the Selected Geometries to Lines
        /// </summary>
        private void cmdGeometriesToLines_Click(object sender, EventArgs e)
        {
            // With a group selected, each member is handled in turn. A member whose Lines()
            // returns an array is replaced in the current layer by those lines. A member that
            // gives null is added to the current layer unchanged. The group can then be emptied
            // and removed.
            if (surface.Layers.FirstSelected is esgGroup)
            {
                esgGroup g = (esgGroup)surface.Layers.FirstSelected;
                var NewSelection = new esgGroup("");
                int LayerIndex = 0;
                foreach (esgGraphic Graphic in g._Graphics)
                {
                    esgLine[] Lines = Graphic.Lines();
                    if (Lines != null)
                    {
                        // A negative index means the graphic was not found in the current layer,
                        // and the lines then go to the front of the layer.
                        LayerIndex = surface.Layers.CurrentLayer.IndexOf(Graphic);
                        if (LayerIndex < 0)
                        {
                            LayerIndex = 0;
                        }
                        // Every line is inserted at the same index, so the lines end up in reverse
                        // order ahead of the source graphic. For example, lines A, B, C inserted
                        // at index 2 finish as C, B, A at positions 2 to 4.
                        foreach (esgLine Line in Lines)
                        {
                            // Each line takes the source graphic's line style and Reflective flag,
                            // so the converted geometry looks and behaves like the original.
                            Line.LineStyle = Graphic.LineStyle;
                            Line.Reflective = Graphic.Reflective;
                            surface.Layers.CurrentLayer.Insert(LayerIndex, Line);
                            NewSelection.AddRange(surface.Layers.Selection);
                        }
                        // The source graphic is taken out of the current layer once its lines are
                        // in place, leaving only the lines.
                        surface.Layers.CurrentLayer.Remove(Graphic);
                    }
                    else
                    {
                        // A member with no line form moves out of the group into the current layer
                        // as it is, so clearing the group below does not lose it.
                        surface.Layers.CurrentLayer.Add(Graphic);
                    }
                }
                // The member list is emptied before the group is removed, so graphics now placed
                // in the layer are not also held by the deleted group.
                g._Graphics.Clear();
                surface.Layers.CurrentLayer.Remove(g);
                // If nothing was gathered into NewSelection, the method returns here and
                // GeometriesChanged is not raised for this conversion.
                if (NewSelection.Graphics.Count == 0)
                {
                    return;
                }
            }
            else
            {
                // Without a group, only the first selected graphic is converted. A null result
                // from Lines() means it has no line form, and nothing is changed.
                esgGraphic Graphic = surface.Layers.FirstSelected;
                esgLine[] Lines = Graphic.Lines();
                if (Lines == null)
                {
                    return;
                }
                int LayerIndex = surface.Layers.CurrentLayer.IndexOf(Graphic);
                if (LayerIndex < 0)
                {
                    LayerIndex = 0;
                }
                foreach (esgLine Line in Lines)
                {
                    Line.LineStyle = Graphic.LineStyle;
                    Line.Reflective = Graphic.Reflective;
                    surface.Layers.CurrentLayer.Insert(LayerIndex, Line);
                }
                surface.Layers.CurrentLayer.Remove(Graphic);
            }
            // One change event covers the whole conversion, whichever branch ran. It passes false
            // as the second argument, as the style edits below do.
            RaiseGeometriesChanged("Convert to Lines", false);
        }

        /// <summary>
        /// Insert a vertex into the selected polyline at the last tool position
        /// </summary>
        private void mnuGeometriesSplitSegment_Click(object sender, EventArgs e)
        {
            // Only acts when exactly one item is selected. The new vertex goes at the world point
            // stored with the surface's last tool event, and the first selected graphic is used as
            // an esgPolyline.
            if (surface.Layers.SingleItemSelected)
            {
                (surface.Layers.FirstSelected as esgPolyline).InsertVertex(surface._LastToolEventArgs.World);
                RaiseGeometriesChanged("Add Point");
            }
        }

        /// <summary>
        /// Selected Polyline Segment is Straight
        /// </summary>
        private void mnuGeometriesPointTypeVertex_Click(object sender, EventArgs e)
        {
            // Makes the chosen polyline handle a straight vertex, through SetSelectedPointType.
            SetSelectedPointType(PointTypes.Vertex);
        }

        /// <summary>
        /// Selected Polyline Segment is an Arc
        /// </summary>
        private void mnuGeometriesPointTypeArc_Click(object sender, EventArgs e)
        {
            // Makes the chosen polyline handle an arc point, through SetSelectedPointType.
            SetSelectedPointType(PointTypes.Arc);
        }

        /// <summary>
        /// Sets the selected segment/arc to the specified point type (vertex/arc)
        /// </summary>
        private void SetSelectedPointType(PointTypes PointType)
        {
            // Acts only with a single selection, a non-null objFirstSelected that is an
            // esgPolyline, and a handle number above zero. Any other state leaves the geometry
            // untouched.
            if (surface.Layers.SingleItemSelected)
            {
                if (objFirstSelected != null && intHandleSelected > 0)
                {
                    if (objFirstSelected is esgPolyline)
                    {
                        ((esgPolyline)objFirstSelected).SetHandleType(PointType, intHandleSelected);
                        // Only the display is refreshed here. No GeometriesChanged event is raised
                        // for a point type change, unlike the other polyline edits.
                        RefreshDrawing();
                    }
                }
            }
        }

        /// <summary>
        /// Remove the polyline point under the last tool position
        /// </summary>
        private void mnuGeometriesPolylineRemovePoint_Click(object sender, EventArgs e)
        {
            if (surface.Layers.SingleItemSelected)
            {
                esgPolyline g = (esgPolyline)surface.Layers.FirstSelected;
                // The handle number under the last tool position becomes a point index by
                // subtracting 1, so handle 1 refers to Points[0].
                int intIndex = g.PointOnHandle(surface._LastToolEventArgs.World, surface) - 1;
                if (g is esgPolygon)
                {
                    // Removing index 0 of a polygon changes which point comes first, so the
                    // closing last point is rewritten afterwards. Removing any other index leaves
                    // the first point alone.
                    if (intIndex == 0)
                    {
                        g.Points.RemoveAt(g.PointOnHandle(surface._LastToolEventArgs.World, surface) - 1);
                        // don't want to remove the first point (must be the same as the last)
                        g.Points[g.Points.Count - 1] = g.FirstPoint;
                    }
                    else
                    {
                        g.Points.RemoveAt(g.PointOnHandle(surface._LastToolEventArgs.World, surface) - 1);
                    }
                }
                else
                {
                    g.Points.RemoveAt(g.PointOnHandle(surface._LastToolEventArgs.World, surface) - 1);
                }
                // Validate runs after the point list changes and before the change is announced,
                // so listeners see the polyline after validation.
                g.Validate();
                RaiseGeometriesChanged("Remove Point");
            }
        }

        /// <summary>
        /// Convert a Polyline to a Polygon
        /// </summary>
        private void cmdGeometriesClosePolyline_Click(object sender, EventArgs e)
        {

            // Acts only when exactly one item is selected. Layers are scanned in order, and the
            // first selected composite polyline or polyline found is closed and replaced.
            if (surface.Layers.SingleItemSelected)
            {
                foreach (esgLayer Layer in surface.Layers)
                {
                    for (int i = 0; i < Layer.Count; i++)
                    {
                        esgGraphic Graphic = Layer[i];
                        // The composite test comes first, so a graphic that would match both tests
                        // takes the esgCompositePolygon path, which is built from its points.
                        if (Graphic.Selected && (Graphic is esgCompositPolyline))
                        {
                            var p = Graphic as esgCompositPolyline;
                            p.ClosePolygon();
                            // The new polygon is written into the same slot of the layer, so
                            // drawing order is kept, and it is marked selected so the selection
                            // survives the swap.
                            Layer[i] = new esgCompositPolygon(p.Points) { Selected = true };
                            // The drawing is refreshed and the change raised before returning
                            // straight after the conversion.
                            RefreshDrawing();
                            RaiseGeometriesChanged("Close Polyline");
                            return;
                        }
                        else if (Graphic.Selected && Graphic is esgPolyline)
                        {
                            (Graphic as esgPolyline).ClosePolygon();
                            // A plain polyline is closed first and then wrapped in a new
                            // esgPolygon, which replaces it at index i.
                            Layer[i] = new esgPolygon(Graphic as esgPolyline) { Selected = true };
                            RefreshDrawing();
                            RaiseGeometriesChanged("Close Polyline");
                            return;
                        }
                    }
                }
            }
            // This is reached when nothing was converted. The drawing is still refreshed and the
            // change event is still raised.
            RefreshDrawing();
            RaiseGeometriesChanged("Close Polyline");
        }

        /// <summary>
        /// Convert the first selected geometry to a Polygon
        /// </summary>
        private void cmdGeometriesToPolygon_Click(object sender, EventArgs e)
        {
            // Only the first selected graphic that implements IIsPolygon is converted, searching
            // layers in order and each layer from its start. Later selected graphics are left as
            // they are.
            foreach (esgLayer Layer in surface.Layers)
            {
                for (int i = 0; i < Layer.Count; i++)
                {
                    esgGraphic Graphic = Layer[i];
                    if (Graphic.Selected && (Graphic is IIsPolygon))
                    {
                        // GetPolygon(1) builds the replacement. Removing the old graphic and
                        // inserting the new one at index i keeps its place in the drawing order.
                        esgPolygon NewPolygon = ((IIsPolygon)Graphic).GetPolygon(1);
                        Layer.Remove(Graphic);
                        Layer.Insert(i, NewPolygon);
                        NewPolygon.Selected = true;
                        // As with closing a polyline, the refresh and change event run before
                        // returning.
                        RefreshDrawing();
                        RaiseGeometriesChanged("Convert tp Polygon");
                        return;
                    }
                }
            }
            RefreshDrawing();
            RaiseGeometriesChanged("Convert tp Polygon");
        }

        /// <summary>
        /// Flip symetrically all selections about the Vertical Axis
        /// </summary>
        private void cmdGeometriesFlipVertically_Click(object sender, EventArgs e)
        {
            // Every selected graphic is flipped by the layer collection, and then one change event
            // is raised with the caption below.
            surface.Layers.FlipSelectedV();
            RaiseGeometriesChanged("Flip Vertically");
        }

        /// <summary>
        /// Flip symetrically all selections about the Horizontal Axis
        /// </summary>
        private void cmdGeometriesFlipHorizontally_Click(object sender, EventArgs e)
        {
            // Same as the vertical flip, using FlipSelectedH and its own caption.
            surface.Layers.FlipSelectedH();
            RaiseGeometriesChanged("Flip Horizontally");
        }

        /// <summary>
        /// UnGroup the Selectd Geometry
        /// </summary>
        private void cmdGeometriesUnGroup_Click(object sender, EventArgs e)
        {
            // Ungroups only when the first selected graphic is a group. Other selected graphics
            // are ignored.
            if (surface.Layers.FirstSelected is esgGroup)
            {
                esgGroup objGroup = (esgGroup)surface.Layers.FirstSelected;
                // find my container
                esgLayer myLayer = null;
                // The group may sit on any layer, not only the current one, so all layers are
                // searched for the one that holds it.
                foreach (esgLayer Layer in surface.Layers)
                {
                    if (Layer.Contains(objGroup))
                    {
                        myLayer = Layer;
                        break;
                    }
                }
                // If no layer holds the group, nothing is changed and no event is raised.
                if (myLayer == null)
                {
                    return;
                }
                // The members go back to the layer that holds the group, at the end of it, and
                // stay selected. Removal below is done on that same layer.
                foreach (esgGraphic g in objGroup._Graphics)
                {
                    g.Selected = true;
                    myLayer.Add(g);
                }
                // The group's list is emptied before the group leaves the layer, so each former
                // member is held only by the layer.
                objGroup._Graphics.Clear();
                myLayer.Remove(objGroup);
                RaiseGeometriesChanged("Un-Group");
            }
        }

        /// <summary>
        /// Group the Selectd Geometry
        /// </summary>
        private void cmdGeometriesGroup_Click(object sender, EventArgs e)
        {
            // The group is added to the current layer, filled from the current selection, and then
            // the originals are deleted from their layers. DeleteSelected runs before the group
            // itself is marked selected.
            esgGroup objGroup = new esgGroup("");
            surface.Layers.CurrentLayer.Add(objGroup);
            objGroup.AddRange(surface.Layers.Selection);
            surface.Layers.DeleteSelected();
            objGroup.Selected = true;
            // The members inside the group are unselected, so the group is the only selected item
            // after grouping.
            objGroup._Graphics.UnselectAll();
            RaiseGeometriesChanged("Group");
        }

        /// <summary>
        /// Change the Picture
        /// </summary>
        private void cmdGeometriesChangeImage_Click(object sender, EventArgs e)
        {
            // esgImage2 is tested before esgImage. PickPicture returns true only when a new
            // picture was taken, and only then are the change event and redraw done.
            if (surface.Layers.FirstSelected is esgImage2)
            {
                if (((esgImage2)surface.Layers.FirstSelected).PickPicture(RenderSurface))
                {
                    RaiseGeometriesChanged("Image Change", false);
                    RefreshDrawing();
                }
            }
            else if (surface.Layers.FirstSelected is esgImage)
            {
                if (((esgImage)surface.Layers.FirstSelected).PickPicture())
                {
                    RaiseGeometriesChanged("Image Change", false);
                    RefreshDrawing();
                }
            }
        }

        /// <summary>
        /// Exports the current Image
        /// </summary>
        private void cmdPictureExport_Click(object sender, EventArgs e)
        {
            // Any failure is swallowed: a graphic that is not an image, a failed cast to Bitmap,
            // or a failed save. In each case the export ends with no message.
            try
            {
                Bitmap objExport;
                if (surface.Layers.FirstSelected is esgImage2)
                {
                    // The first selected image's picture is exported. Graphics of other types end
                    // the command at the else branch below.
                    objExport = (Bitmap)((esgImage2)surface.Layers.FirstSelected).Image.Image;
                }
                else if (surface.Layers.FirstSelected is esgImage)
                {
                    objExport = (Bitmap)((esgImage)surface.Layers.FirstSelected).Image.Image;
                }
                else
                {
                    return;
                }

                using (var objDialog = new SaveFileDialog())
                {
                    objDialog.Title = "Save Image As";
                    objDialog.Filter = "JPEG (*.jpg)|*.jpg|GIF (*.gif)|*.gif|BMP (*.bmp)|*.bmp|PNG (*.png)|*.png";
                    if (objDialog.ShowDialog() == DialogResult.Cancel)
                    {
                        return;
                    }
                    // The image format comes from the chosen file name through
                    // RenderSurface.GetImageFormat, so the extension picks the encoding. The
                    // dialog offers JPEG, GIF, BMP and PNG.
                    var format = RenderSurface.GetImageFormat(objDialog.FileName);
                    objExport.Save(objDialog.FileName, format);
                }
            }
            catch (Exception)
            {
                // do nothing
            }
        }

        /// <summary>
        /// raise the event
        /// </summary>
        public void SelectionChanged()
        {
            // Subscribers are told first, with null event args. The toolbar is then rebuilt from
            // the new selection.
            if (SelectionsChanged != null)
            {
                SelectionsChanged(this, null);
            }
            UpdateToolbarState();

        }

        #region User Updates

        /// <summary>
        /// Initialize the dialog.  Set the defaults.
        /// </summary>
        private void RenderBox_Load(object sender, EventArgs e)
        {
            // ConstructionValuesChanged runs before the surface is docked to fill the control.
            ConstructionValuesChanged();
            surface.Dock = DockStyle.Fill;
            try
            {
                // Localization runs inside a try, so a failure to localize the controls and
                // components does not stop the control from loading.
                CADLocalization.LocalizeControls(this, toolTips);
                CADLocalization.LocalizeComponents(components);
            }
            catch
            {
                // do nothing.  Probably don't want to crash here.  This would be due to
                // a missing resource, which while undesirable, shouldn't be enough to
                // cause us to freez here.
            }
            // Printing defaults to landscape pages.
            PrintDocument.PrinterSettings.DefaultPageSettings.Landscape = true;
        }

        /// <summary>
        /// Click - Set Focus to Control
        /// </summary>
        private void surface_Click(object sender, EventArgs e)
        {
            // A click on the surface gives keyboard focus to this control.
            this.Focus();
        }

        /// <summary>
        /// Clear the Image and Entities
        /// </summary>
        public void Clear()
        {
            // After clearing, the toolbar state is rebuilt, since the selection is gone.
            surface.Clear();
            UpdateToolbarState();
        }

        /// <summary>
        /// Refresh Everything on the Display
        /// </summary>
        public void RefreshDrawing()
        {
            // Invalidate only marks the surface for repainting. The actual paint happens later on
            // the UI message loop, so several calls in a row cost one paint.
            surface.Invalidate();
        }

        /// <summary>
        /// Place the Surface into a Pointer Mode
        /// </summary>
        public void StartDefaultTool()
        {
            // After returning the surface to its default tool, the toolbar is updated so the tool
            // buttons match.
            surface.StartDefaultTool();
            UpdateToolbarState();
        }

        /// <summary>
        /// His Size has Changed
        /// </summary>
        private void lockSize_Changed(object sender, EventArgs e)
        {
            // A change to the size lock refreshes the toolbar, which is where the height box's
            // enabled state is set.
            UpdateToolbarState();
        }

        #endregion

        #region Printing
        /// <summary>
        /// Print a. Page
        /// </summary>
        private void PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            // A separate background render surface is sized to the page margins and given this
            // control's Extents, so printing does not disturb the on-screen view. HasMorePages is
            // never set, so each print job is one page.
            var objRenderSurface = BackgroundRender();
            e.PageSettings.Color = true;
            objRenderSurface.Width = e.MarginBounds.Width;
            objRenderSurface.Height = e.MarginBounds.Height;
            objRenderSurface.SetExtents(Extents);
            // FixAspectRatio(false) is applied after the size and extents are set and before
            // rendering.
            objRenderSurface.FixAspectRatio(false);
            objRenderSurface.Render(e.Graphics, false, true);

            // show rulers on print
            if (surface._blnShowRulers)
            {
                // Rulers are painted on the page only when the on-screen surface shows them.
                objRenderSurface.PaintRulers(e.Graphics, esgPoint.EmptyPoint);
            }

        }

        /// <summary>
        /// Reset fot the Next Query Query
        /// </summary>
        private void PrintDocument_QueryPageSettings(object sender, QueryPageSettingsEventArgs e)
        {
            // Nothing needed here
        }

        #endregion

        /// <summary>
        /// Set the Cursor
        /// </summary>
        internal void SetCursor(Cursor theCursor)
        {
            // The cursor is set on the inner surface, not on this control.
            surface.Cursor = theCursor;
        }

        /// <summary>
        /// A Property has changed
        /// </summary>
        private void Inspector_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // check all selected objects to see if any of them want to "update dynamic geometries"
            foreach (object o in geometryProperties.SelectedObjects)
            {
                // Selected objects that implement IDynamicGeometry update their dynamics before
                // the change is announced, so listeners see the updated geometry.
                if (o is IDynamicGeometry)
                {
                    ((IDynamicGeometry)o).UpdateDynamics(surface);
                }
            }

            // The caption is built from the property label and its new value, for example "Width
            // (12.5)". The grid is refreshed last so derived values show.
            RaiseGeometriesChanged(string.Format("{0} ({1})", e.ChangedItem.Label, e.ChangedItem.Value));
            UpdateToolbarState();
            RefreshDrawing();
            geometryProperties.Refresh();
        }

        /// <summary>
        /// Allow third-party controls to tell us to update our dynamic geometry objects.  
        /// This is useful for "non-standard" components that may have changed, 
        /// external to our normal change criteria.
        /// </summary>
        public void UpdateDynamicGeometries()
        {
            // Passes straight through to the surface for hosts that need to force a dynamic
            // update.
            surface.UpdateDynamicGeometries();
        }

        /// <summary>
        /// Delete duplicate geometries
        /// </summary>
        public void DeleteDuplicateGeometries(esgLayers Layers, bool Silent = false)
        {
            // Duplicates are only looked for inside the same layer. For each item i, later items
            // that duplicate it are removed, so the first occurrence is kept.
            int i = 0;
            int intRemoved = 0;
            // remove the duplicates
            foreach (esgLayer objLayer in Layers)
            {
                for (i = 0; i < objLayer.Count; i++)
                {
                    if (ProgressChanged != null)
                    {
                        // Progress is an integer percent that restarts for each layer. For
                        // example, i = 5 of a layer of 20 graphics reports 25.
                        ProgressChanged(100 * i / objLayer.Count);
                    }
                    // The inner scan runs from the end down to i + 1, so RemoveAt(j) only shifts
                    // items that have already been checked. The outer loop reads Count afresh as
                    // the layer shrinks.
                    for (int j = objLayer.Count - 1; j > i; j -= 1)
                    {
                        if (objLayer[j].IsGeometryDuplicate(objLayer[i]))
                        {
                            objLayer.RemoveAt(j);
                            intRemoved++;
                        }
                    }
                }
            }
            // In silent mode nothing is announced, redrawn or shown, and the caller handles the
            // result.
            if (!Silent)
            {
                // show the results
                RaiseGeometriesChanged("Removed Duplicate Geometries");
                RefreshDrawing();
                SelectionChanged();
                MessageBox.Show(string.Format("Removed {0} duplicate gemoetries.", intRemoved), "Delete Duplicate Geometries", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Rotate the selection
        /// </summary>
        public void RotateSelected90Clockwise()
        {
            // The centre of rotation is the point on the selection's bounding region picked by the
            // alignment control, the same point that positions the alignment marker.
            esgRegion objBoundary = surface.Layers.SelectionRegion;
            esgPoint ptRotateCenter = objBoundary.GetLocation(alignSelected.Alignment);
            foreach (esgGraphic Geometry in surface.Layers.Selection)
            {
                Geometry.Rotate(ptRotateCenter, 90, ArcDirections.Clockwise);
            }
            RaiseGeometriesChanged("Rotate Geometries Clockwise");
            RefreshDrawing();
            SelectionChanged();
        }
        /// <summary>
        /// Same as the clockwise rotation, turning each selected graphic 90 degrees
        /// counter-clockwise about the same anchor point.
        /// </summary>
        public void RotateSelected90CounterClockwise()
        {
            esgRegion objBoundary = surface.Layers.SelectionRegion;
            esgPoint ptRotateCenter = objBoundary.GetLocation(alignSelected.Alignment);
            foreach (esgGraphic Geometry in surface.Layers.Selection)
            {
                Geometry.Rotate(ptRotateCenter, 90, ArcDirections.CounterClockwise);
            }
            RaiseGeometriesChanged("Rotate Geometries Counter-clockwise");
            RefreshDrawing();
            SelectionChanged();
        }
        /// <summary>
        /// A half turn about the alignment anchor. The direction passed is clockwise, and for 180
        /// degrees both directions end in the same place.
        /// </summary>
        public void RotateSelected180()
        {
            esgRegion objBoundary = surface.Layers.SelectionRegion;
            esgPoint ptRotateCenter = objBoundary.GetLocation(alignSelected.Alignment);
            foreach (esgGraphic Geometry in surface.Layers.Selection)
            {
                Geometry.Rotate(ptRotateCenter, 180, ArcDirections.Clockwise);
            }
            RaiseGeometriesChanged("Rotate 180 Degrees");
            RefreshDrawing();
            SelectionChanged();
        }

        /// <summary>
        /// Toolbar entry point for the 90 degree clockwise rotation.
        /// </summary>
        private void cmdGeometriesRotateClockwise_Click(object sender, EventArgs e)
        {
            RotateSelected90Clockwise();
        }

        /// <summary>
        /// Toolbar entry point for the 90 degree counter-clockwise rotation.
        /// </summary>
        private void cmdGeometriesRotateCounterClockwise_Click(object sender, EventArgs e)
        {
            RotateSelected90CounterClockwise();
        }

        /// <summary>
        /// Toolbar entry point for the half turn.
        /// </summary>
        private void cmdGeometriesRotate180_Click(object sender, EventArgs e)
        {
            RotateSelected180();
        }

        /// <summary>
        /// Settings are reloaded into the popup before it opens, so it shows the current snap
        /// state.
        /// </summary>
        private void cmdSnapSettings_Click(object sender, EventArgs e)
        {
            _popupSnapSettingsControl.LoadSettings();
            _popupSnapSettings.ShowAbove(cmdSnapSettings);
        }

        /// <summary>
        /// Settings are reloaded before the display settings popup opens above its toolbar button.
        /// </summary>
        private void cmdDisplaySettings_Click(object sender, EventArgs e)
        {
            _popupDisplaySettingsControl.LoadSettings();
            _popupDisplaySettings.ShowAbove(cmdDisplaySettings);
        }

        /// <summary>
        /// The menu command opens the same popup, anchored above the toolbar button, not above the
        /// menu.
        /// </summary>
        private void mnuDisplaySettings_Click(object sender, EventArgs e)
        {
            _popupDisplaySettingsControl.LoadSettings();
            _popupDisplaySettings.ShowAbove(cmdDisplaySettings);
        }

        /// <summary>
        /// The menu version of the snap settings popup, also anchored above its toolbar button.
        /// </summary>
        private void mnuSnapSettings_Click(object sender, EventArgs e)
        {
            _popupSnapSettingsControl.LoadSettings();
            _popupSnapSettings.ShowAbove(cmdSnapSettings);
        }

        private void cmdSelectAll_Click(object sender, EventArgs e)
        {
            SelectAll();
        }

        /// <summary>
        /// After the surface selects everything, the toolbar is rebuilt for the new selection
        /// count.
        /// </summary>
        public void SelectAll()
        {
            surface.SelectAll();
            UpdateToolbarState();
        }

        private void cmdAddGeometry_Click(object sender, EventArgs e)
        {
            // Opens the add geometry popup above its button. The draw tool can close it through
            // ClosePopupAddGeometry.
            _popupAddGeometry.ShowAbove(cmdAddGeometry);
        }

        /// <summary>
        /// closes the mouse menue from the draw tool
        /// </summary>
        internal void ClosePopupAddGeometry()
        {
            _popupAddGeometry.Close();
        }

        /// <summary>
        /// Every selected graphic turns clockwise by the given angle about the alignment anchor.
        /// Focus then returns to the surface so keyboard input goes back to drawing.
        /// </summary>
        private void cmdRotateSelected_AngleChanged(float Angle)
        {
            esgRegion objBoundary = surface.Layers.SelectionRegion;
            esgPoint ptRotateCenter = objBoundary.GetLocation(alignSelected.Alignment);

            foreach (esgGraphic Geometry in surface.Layers.Selection)
            {
                Geometry.Rotate(ptRotateCenter, Angle, ArcDirections.Clockwise);
            }
            surface.Focus();
            RaiseGeometriesChanged("Rotate");
            RefreshDrawing();
            SelectionChanged();
        }

        /// <summary>
        /// Only graphics that implement IGeometryReset are reset. Events and a redraw happen only
        /// if at least one was found.
        /// </summary>
        private void mnuGeometriesResetGeometry_Click(object sender, EventArgs e)
        {
            bool blnChangesMade = false;
            foreach (esgGraphic Geometry in surface.Layers.Selection)
            {
                if (Geometry is IGeometryReset)
                {
                    blnChangesMade = true;
                    ((IGeometryReset)Geometry).Reset();
                }
            }
            if (blnChangesMade)
            {
                RaiseGeometriesChanged("Reset Geometry");
                RefreshDrawing();
                SelectionChanged();
            }
        }

        #region Camera and Render Controls

        /// <summary>
        /// The surface starts drawing a piece circle.
        /// </summary>
        private void drawPieceCircleGeometry_Click(object sender, EventArgs e)
        {
            surface.DrawPieceCircle();
        }

        /// <summary>
        /// The surface starts drawing a plain circle.
        /// </summary>
        private void drawCircleGeometry_Click(object sender, EventArgs e)
        {
            surface.DrawCircle();
        }

        private void cmdToolInteractiveRotate_Click(object sender, EventArgs e)
        {
            // Each interactive tool command starts a new tool instance on the render surface.
            RenderSurface.StartTool(new esgToolRotate());
        }

        private void cmdToolInteractiveMove_Click(object sender, EventArgs e)
        {
            // Starts a fresh move tool on the render surface.
            RenderSurface.StartTool(new esgToolMove());
        }

        private void cmdToolInteractiveScale_Click(object sender, EventArgs e)
        {
            // Starts a fresh scale tool on the render surface.
            RenderSurface.StartTool(new esgToolScale());
        }

        private void cmdToolEditTrim_Click(object sender, EventArgs e)
        {
            // Starts a fresh trim tool on the render surface.
            RenderSurface.StartTool(new esgToolTrim());
        }

        #endregion

        #region Layers

        /// <summary>
        /// Redraw the Surface if the Layers have changed
        /// </summary>
        private void lstLayers_LayerVisibilityChanged(object sender, EventArgs e)
        {
            // If the host subscribes, the event is forwarded and the host must redraw. Only
            // without a subscriber does this control redraw itself. The three layer handlers below
            // follow the same rule.
            if (LayerVisibilityChanged != null)
            {
                LayerVisibilityChanged(this, null);
            }
            else
            {
                RefreshDrawing();
            }
        }

        private void lstLayers_LayerVisibilityDeleted(object sender, EventArgs e)
        {
            // Forwards the layer deletion from the visibility list, or redraws when no host
            // subscribes.
            if (LayerVisibilityDeleted != null)
            {
                LayerVisibilityDeleted(this, null);
            }
            else
            {
                RefreshDrawing();
            }
        }

        private void lstLayers_LayerAdded(object sender, EventArgs e)
        {
            // Forwards the new layer to the host, or redraws when no host subscribes.
            if (LayerAdded != null)
            {
                LayerAdded(this, null);
            }
            else
            {

                RefreshDrawing();
            }
        }

        private void lstLayers_LayerDeleted(object sender, EventArgs e)
        {
            // Forwards the deleted layer to the host, or redraws when no host subscribes.
            if (LayerDeleted != null)
            {
                LayerDeleted(this, null);
            }
            else
            {
                RefreshDrawing();
            }
        }

        private void cmdLayersPopup_Click(object sender, EventArgs e)
        {
            // The layer list is pointed at GeometryLayers each time before the popup is shown.
            _popupLayerSettings.LayerList.Layers = GeometryLayers;
            _popupLayerSettings.ShowAbove(cmdLayersPopup);
            _popupAddGeometry.Focus();
        }
        #endregion

        #region "Material"
        private void menuMaterial_Opening(System.Object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The material editor is loaded from the first selected graphic. That graphic counts
            // as having its own material unless both velocities are zero, which means "same as
            // part".
            esgGraphic Graphic = surface.Layers.FirstSelected;
            material.LoadGeometry(Graphic);
            bool isMaterial = !(Graphic.VelocityLong == 0 && Graphic.VelocityShear == 0);
            mnuMaterialSameAsPart.Checked = !isMaterial;
            toolStripSeparatorMaterial.Visible = isMaterial;
            
            material.Enabled = isMaterial;
            // The material list is filled only the first time the menu opens, one item per
            // MATERIAL element of the shared material XML. Each item keeps its element in Tag for
            // the click handler.
            if (mnuMaterialList.DropDownItems.Count == 0)
            {
                foreach (XmlElement Material in StaticReference.AllMaterials.SelectNodes("//MATERIAL"))
                {
                    var m = new ToolStripMenuItem(Material.GetAttribute("_Name"));
                    m.Tag = Material;
                    m.Click += material.OnMaterialClicked;
                    mnuMaterialList.DropDownItems.Add(m);
                }
            }

        }

        private void menuMaterial_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            // The editor writes back into the graphic only when the menu closes because the
            // application lost focus. Other close reasons do not write back here.
            if (e.CloseReason == ToolStripDropDownCloseReason.AppFocusChange)
            {
                material.UpdateGeometry();
            }
        }

        private void mnuMaterialSameAsPart_Click(object sender, EventArgs e)
        {
            // "Same as part" is stored as zero velocities with the name "(piece)". That matches
            // the zero test used when the menu opens.
            material.txtVelocityLong.Text = "0";
            material.txtVelocityShear.Text = "0";
            material.txtName.Text = "(piece)";
            material.UpdateGeometry();
            // Unlike the style edits, this passes true as the second argument.
            RaiseGeometriesChanged("Material Properties", true);
        }
        #endregion

        /// <summary>
        /// Entering the control refreshes the toolbar so it matches the current selection and tool.
        /// </summary>
        private void RenderBox_Enter(object sender, System.EventArgs e)
        {
            UpdateToolbarState();
        }

        /// <summary>
        /// The alignment marker and the size and location fields are refreshed before the event is
        /// forwarded, so hosts see up-to-date readouts.
        /// </summary>
        private void surface_GeometriesChanged(object sender, string Caption, bool GeometryChanged)
        {
            UpdateSelectedConstructionHelper();
            if (GeometriesChanged != null)
            {
                GeometriesChanged(sender, Caption, GeometryChanged);
            }
            UpdateToolbarState();
        }

        /// <summary>
        /// Left empty. Selection changes reach the toolbar through surface_SelectionChanged
        /// instead.
        /// </summary>
        private void surface_SelectionsChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Passes the surface's prompt text on to the host when one is subscribed.
        /// </summary>
        private void surface_Prompt(string Message)
        {
            if (Prompt != null)
            {
                Prompt(Message);
            }
        }

        /// <summary>
        /// The tool change is forwarded first, then the toolbar is rebuilt so the tool buttons show
        /// the new tool.
        /// </summary>
        private void surface_ToolChanged(object sender, EventArgs e)
        {
            if (ToolChanged != null)
            {
                ToolChanged(sender, e);
            }
            UpdateToolbarState();
        }

        /// <summary>
        /// Passes the surface's position readout text on to the host when one is subscribed.
        /// </summary>
        private void surface_PositionChanged(string Message)
        {
            if (PositionChanged != null)
            {
                PositionChanged(Message);
            }
        }

        /// <summary>
        /// Sends surface selection changes through SelectionChanged, which notifies the host and
        /// updates the toolbar.
        /// </summary>
        private void surface_SelectionChanged(object Sender)
        {
            SelectionChanged();
        }

        public esgTool ActiveTool
        {
            get
            {
                // Read-only access to the surface's current tool.
                return surface.ActiveTool;
            }
        }

        /// <summary>
        /// Rebuilds every toolbar and menu state from the surface, inside a suspended layout so the
        /// many control changes lay out once. The lock distance box is overwritten only when
        /// UpdateReadouts is true.
        /// </summary>
        public void UpdateToolbarState(bool UpdateReadouts = false)
        {
            this.SuspendLayout();
            var Layers = surface.Layers;
            bool blnAllowEdit = false;
            bool blnAllowFill = false;
            bool blnAllowText = false;
            esgGraphic objFillObject = null;
            esgGraphic objTextObject = null;
            esgGraphic objControlGeometry = null;

            // Respond to the Snap State
            cmdSnapOrtho.Checked = surface._snapOrtho;
            cmdSnapGrid.Checked = surface._snapGrid;
            cmdSnapMidpoint.Checked = surface._snapMidPoint;
            cmdSnapNearest.Checked = surface._snapNearest;
            cmdSnapPoint.Checked = surface._snapPoint;
            cmdSnapAlign.Checked = surface._snapAlignment;

            // Enable the browser
            cmdShowGeometryBrowser.Checked = panelGeometryBrowser.Visible;
            cmdShowCLI.Checked = promptCLI.Visible;

            // Respond to the Lock Values
            if (UpdateReadouts)
            {
                var DistanceValue = RenderSurface._dblConstrainDistanceTo;
                txtLockDistance.Text = DistanceValue.ToString();
                cmdLockDistance.Checked = RenderSurface._blnConstrainDistance;
            }

            // Read the Information for the "first selected item"
            int intSelectionCount = 0;
            IEnumerable objSelection = Layers.Selection;
            if (Layers == null)
            {
                ClearGraphic();
            }
            else
            {
                intSelectionCount = Layers.CountSelected;
                if (intSelectionCount == 0)
                {
                    // With nothing selected, the prompt is cleared when the arrow tool is active,
                    // or when another tool reports Complete. The tool type is matched by its type
                    // name string.
                    if (ActiveTool.GetType().Name == "esgToolArrow" || (ActiveTool.GetType().Name != "esgToolArrow" && ActiveTool.Complete))
                    {
                        RaisePrompt(string.Empty);
                    }
                }
                else if (intSelectionCount == 1)
                {
                    RaisePrompt("1 geometry selected.");
                }
                else
                {
                    RaisePrompt(string.Format("{0} geometries selected.", intSelectionCount));
                }

                // Respond to the Callout ID data (not to be confused with the ID of a callout)

                objControlGeometry = Layers.FirstSelected;
                // The callout ID box is editable only when the first selected graphic implements
                // IDimensionCaption. Otherwise it is cleared and disabled.
                if (objControlGeometry is IDimensionCaption)
                {
                    txtCalloutID.Text = ((IDimensionCaption)objControlGeometry).LegendID;
                    txtCalloutID.Enabled = true;

                }
                else
                {
                    txtCalloutID.Text = "";
                    txtCalloutID.Enabled = false;
                }

                // The property grid shows a single graphic, the whole selection, or nothing, based
                // on the count.
                if (intSelectionCount == 1)
                {
                    SelectGraphic(objControlGeometry);
                }
                else if (intSelectionCount > 1)
                {
                    SelectGraphic(Layers.Selection);
                }
                else
                {
                    ClearGraphic();
                }
                // Respond to edit controls (first item owns the "show when valid" properties
                if (intSelectionCount > 0)
                {
                    blnAllowEdit = true;
                    // Each scan stops at the first selected graphic of that kind. That graphic
                    // alone supplies the fill or text readouts below.
                    foreach (esgGraphic Graphic in objSelection)
                    {
                        if (Graphic is IGeometryFill)
                        {
                            blnAllowFill = true;
                            if (objFillObject != null)
                            {
                                break;
                            }
                            objFillObject = Graphic;
                            break;
                        }
                    }
                    foreach (esgGraphic Graphic in objSelection)
                    {
                        if (Graphic is IGeometryText)
                        {
                            blnAllowText = true;
                            if (objTextObject != null)
                            {
                                break;
                            }
                            objTextObject = Graphic;
                            break;
                        }
                    }
                }
            }

            fillColor.Enabled = blnAllowFill;
            if (blnAllowFill)
            {
                // A null FillStyle reads as Color.Empty. Otherwise the brush is read as a
                // SolidBrush, the only brush type fillColor_Changed assigns.
                if (objFillObject.FillStyle == null)
                {
                    fillColor.Color = Color.Empty;
                }
                else
                {
                    System.Drawing.SolidBrush B = (System.Drawing.SolidBrush)objFillObject.FillStyle;
                    fillColor.Color = B.Color;
                }
            }

            textColor.Enabled = blnAllowText;
            textSize.Enabled = blnAllowText;
            if (blnAllowText)
            {
                textColor.Color = GetTextColor(objTextObject);
                // The text scale is multiplied by TEXT_SCALE_FACTOR and rounded for the size
                // control. textSize_Changed divides by the same factor to go back.
                textSize.FontScale = (int)Math.Round(GetTextScale(objTextObject) * TEXT_SCALE_FACTOR);
            }

            lineColor.Enabled = blnAllowEdit;
            lineStyle.Enabled = blnAllowEdit;
            lineWeight.Enabled = blnAllowEdit;
            lineCapStart.Enabled = blnAllowEdit;
            lineCapEnd.Enabled = blnAllowEdit;
            // Line readouts come from the first selected graphic only, and only when it has a
            // LineStyle. The controls are still enabled for any selection.
            if (blnAllowEdit && (Layers.FirstSelected != null) && (Layers.FirstSelected.LineStyle != null))
            {
                var Graphic = Layers.FirstSelected;
                lineColor.Color = Graphic.LineStyle.Color;
                lineWeight.LineWeight = Graphic.LineStyle.Width;
                lineStyle.LineStyle = Graphic.LineStyle.DashStyle;
                lineCapStart.LineCapStyle = Graphic.LineStyle.StartCap;
                lineCapEnd.LineCapStyle = Graphic.LineStyle.EndCap;
            }

            //Pointer Tool
            cmdToolArrow.Checked = ActiveTool is esgToolArrow;
            // Move, rotate and scale need at least one selected graphic.
            cmdToolInteractiveRotate.Enabled = cmdToolInteractiveMove.Enabled = cmdToolInteractiveScale.Enabled = intSelectionCount > 0;

            // Align and Transform
            txtHeight.Enabled = !lockSize.Checked;
            alignSelected.Enabled = blnAllowEdit;
            txtLocationX.Enabled = blnAllowEdit;
            txtLocationY.Enabled = blnAllowEdit;
            txtWidth.Enabled = blnAllowEdit;
            txtHeight.Enabled = blnAllowEdit;
            lockSize.Enabled = blnAllowEdit;
            // With nothing selected, the alignment marker is invalidated and the size and location
            // boxes are blanked. Otherwise they are filled from the selection.
            if (!blnAllowEdit)
            {
                // no point selected
                var pt = surface.ptMarkerAlignment;
                pt.Invalidate();
                surface.ptMarkerAlignment = pt;
                txtWidth.Text = "";
                txtHeight.Text = "";
                txtLocationX.Text = "";
                txtLocationY.Text = "";
            }
            else
            {
                UpdateSelectedConstructionHelper();
            }

            // Edit Menu
            editGeometriesClone.Enabled = intSelectionCount > 0;
            editGeometriesDelete.Enabled = intSelectionCount > 0;
            editGeometriesCut.Enabled = intSelectionCount > 0;
            editGeometriesCopy.Enabled = intSelectionCount > 0;
            editGeometriesPaste.Enabled = PasteEnabled;
            editGeometriesTransform.Enabled = intSelectionCount > 0;
            editGeometriesAlign.Enabled = intSelectionCount > 1;

            // Geometry Menu
            editGeometriesOrder.Enabled = intSelectionCount > 0;
            editGeometriesGroup.Enabled = intSelectionCount > 1;
            editGeometriesUnGroup.Enabled = intSelectionCount > 0;

            // assume we don't allow for "convert to polygon"
            cmdGeometriesToPolygon.Visible = false;
            if (!(surface.Layers == null))
            {
                // Ungroup stays enabled only if every selected graphic is a group. Because the
                // loop stops at the first non-group, only graphics up to and including that one
                // are checked for IIsPolygon.
                foreach (esgGraphic Geometry in surface.Layers.Selection)
                {
                    if (Geometry is IIsPolygon)
                    {
                        cmdGeometriesToPolygon.Visible = true;
                    }
                    if (!(Geometry is esgGroup))
                    {
                        editGeometriesUnGroup.Enabled = false;
                        break;
                    }
                }
            }

            // A locked layer disables the edit, geometry, style and aids panels, whatever the
            // selection allows.
            panelEdit.Enabled = !_layerLocked;
            panelGeometry.Enabled = !_layerLocked;
            panelStyle.Enabled = !_layerLocked;
            panelAids.Enabled = !_layerLocked;

            ResumeLayout();
        }

        /// <summary>
        /// Update all the location and size fields to reflect the selected graphic.
        /// </summary>
        private void UpdateSelectedConstructionHelper()
        {
            // Remove the old marker
            // This needs to go here so that the user can always see it
            // And so that it moves with the graphic
            var pt = surface.ptMarkerAlignment;
            // The old marker is invalidated on every call, and with no selection the method stops
            // there, leaving no marker.
            pt.Invalidate();
            surface.ptMarkerAlignment = pt;

            // Show the new selection
            if (!surface.Layers.ItemSelected)
                return;
            var objSelectionBox = surface.Layers.SelectionRegion;
            // The alignment control picks which point of the selection's bounding region is the
            // anchor. That point becomes both the marker and the X and Y readouts.
            esgPoint ptTargetPoint = objSelectionBox.GetLocation(alignSelected.Alignment);
            surface.ptMarkerAlignment = ptTargetPoint;
            // The "0.##" format keeps at most two decimals, so 12.345 shows as "12.35" and 10
            // shows as "10".
            txtLocationX.Text = this.DisplayValue(ptTargetPoint.X).ToString("0.##");
            txtLocationY.Text = this.DisplayValue(ptTargetPoint.Y).ToString("0.##");
            txtWidth.Text = this.DisplayValue(objSelectionBox.Width).ToString("0.##");
            txtHeight.Text = this.DisplayValue(objSelectionBox.Height).ToString("0.##");
        }

        /// <summary>
        /// Converts the WorldValue to the value readout in the ReadoutRulerSettings
        /// </summary>
        private double DisplayValue(double WorldValue)
        {
            // In Imperial mode, world values are divided by 25.4 for display, so 254 shows as 10.
            // Any other mode shows them unchanged.
            if (surface._ScaleMode == SYTAREX.Services.UnitsSystems.Imperial)
            {
                return WorldValue / 25.4d;
            }
            else
            {
                return WorldValue;
            }
        }

        /// <summary>
        /// Converts the DisplayValue in ReadoutRulerSettings to the value in the World Ruler Settings
        /// </summary>
        private double WorldValue(double DisplayValue)
        {
            // The inverse of DisplayValue: in Imperial mode 10 becomes 254 world units.
            if (surface._ScaleMode == SYTAREX.Services.UnitsSystems.Imperial)
            {
                return DisplayValue * 25.4d;
            }
            else
            {
                return DisplayValue;
            }
        }

        private System.Drawing.Color GetTextColor(esgGraphic graphic)
        {
            // Graphics without text give Color.Empty.
            if (graphic is IGeometryText)
            {
                return ((IGeometryText)graphic).TextColor;
            }
            else
            {
                return Color.Empty;
            }
        }

        private float GetTextScale(esgGraphic graphic)
        {
            // Graphics without text give a scale of 0.
            if (graphic is IGeometryText)
            {
                return ((IGeometryText)graphic).TextScale;
            }
            else
            {
                return 0f;
            }
        }

        /// <summary>
        /// Set the Value of the line color for all selections
        /// </summary>
        private void lineColor_Changed(object sender, EventArgs e)
        {
            // Each graphic is set inside its own try, so one that rejects the value does not stop
            // the rest. The style handlers that follow work the same way.
            foreach (esgGraphic Graphic in surface.Layers.Selection)
            {
                try
                {
                    // The colour from the line colour picker is applied to each selected graphic.
                    Graphic.LineColor = lineColor.Color;
                }
                catch
                {
                }

            }
            RaiseGeometriesChanged("Edit Line Color", false);
            RefreshDrawing();
        }

        /// <summary>
        /// Set the Weight of the Pen
        /// </summary>
        private void lineWeight_Changed(object sender, EventArgs e)
        {
            // Same per-graphic pattern, applying the pen width from the weight control.
            foreach (esgGraphic Graphic in surface.Layers.Selection)
            {
                try
                {
                    // The pen width from the weight control is applied to each selected graphic.
                    Graphic.LineWidth = lineWeight.LineWeight;
                }
                catch
                {
                }
            }
            RaiseGeometriesChanged("Edit Weight", false);
            RefreshDrawing();
        }

        /// <summary>
        /// Set the line to be dashed
        /// </summary>
        private void lineStyle_Changed(object sender, EventArgs e)
        {
            // Same per-graphic pattern, applying the dash style.
            foreach (esgGraphic Graphic in surface.Layers.Selection)
            {
                try
                {
                    // The dash style from the line style control is applied to each selected
                    // graphic.
                    Graphic.LineDashStyle = lineStyle.LineStyle;
                }
                catch
                {
                }
            }
            RaiseGeometriesChanged("Edit Weight", false);
            RefreshDrawing();
        }

        /// <summary>
        /// Set the line start cap for all selections
        /// </summary>
        private void lineCapStart_Changed(object sender, EventArgs e)
        {
            // Same per-graphic pattern, applying the start cap.
            foreach (esgGraphic Graphic in surface.Layers.Selection)
            {
                try
                {
                    // The start cap from its control is applied to each selected graphic.
                    Graphic.LineStartCap = lineCapStart.LineCapStyle;
                }
                catch
                {
                }
            }
            RaiseGeometriesChanged("Edit Cap Start", false);
            RefreshDrawing();
        }

        /// <summary>
        /// Set the line end cap for all selections
        /// </summary>
        private void lineCapEnd_Changed(object sender, EventArgs e)
        {
            // Same per-graphic pattern, applying the end cap.
            foreach (esgGraphic Graphic in surface.Layers.Selection)
            {
                try
                {
                    // The end cap from its control is applied to each selected graphic.
                    Graphic.LineEndCap = lineCapEnd.LineCapStyle;
                }
                catch
                {
                }
            }
            RaiseGeometriesChanged("Edit Weight", false);
            RefreshDrawing();
        }

        /// <summary>
        /// Set the Value of the fill color for all selections
        /// </summary>
        private void fillColor_Changed(object sender, EventArgs e)
        {
            foreach (esgGraphic Graphic in surface.Layers.Selection)
            {
                try
                {
                    // Color.Empty means no fill and clears FillStyle to null. Any other colour
                    // becomes a new SolidBrush, which is what the toolbar readout expects.
                    if (fillColor.Color == Color.Empty)
                    {
                        Graphic.FillStyle = null;
                    }
                    else
                    {
                        Graphic.FillStyle = new System.Drawing.SolidBrush(fillColor.Color);
                    }
                }
                catch
                {
                }
            }
            RaiseGeometriesChanged("Edit Fill", false);
            RefreshDrawing();
        }

        /// <summary>
        /// Set the Value of the text color for all selections
        /// </summary>
        private void textColor_Changed(object sender, EventArgs e)
        {
            foreach (esgGraphic Graphic in surface.Layers.Selection)
            {
                try
                {
                    // Only graphics that implement IGeometryText take the text colour. Others in
                    // the selection are skipped.
                    if (Graphic is IGeometryText)
                    {
                        ((IGeometryText)Graphic).TextColor = textColor.Color;
                    }
                }
                catch
                {
                }
            }
            RaiseGeometriesChanged("Edit Text Color", false);
            RefreshDrawing();
        }

        /// <summary>
        /// Set the Value of the text size for all selections
        /// </summary>
        private void textSize_Changed(object sender, EventArgs e)
        {
            foreach (esgGraphic Graphic in surface.Layers.Selection)
            {
                try
                {
                    // The control's font scale is divided by TEXT_SCALE_FACTOR, the reverse of the
                    // readout in UpdateToolbarState.
                    if (Graphic is IGeometryText)
                    {
                        ((IGeometryText)Graphic).TextScale = textSize.FontScale / TEXT_SCALE_FACTOR;
                    }
                }
                catch
                {
                }
            }
            RaiseGeometriesChanged("Edit Text Size", false);
            RefreshDrawing();
        }



        private void drawPieceLine_Click(object sender, EventArgs e)
        {
            // The surface starts drawing a piece line, and the toolbar is updated for the new
            // tool.
            surface.DrawPieceLine();
            UpdateToolbarState();
        }

        private void drawPieceArc_Click(object sender, EventArgs e)
        {
            // The surface starts drawing a piece arc, and the toolbar is updated for the new tool.
            surface.DrawPieceArc();
            UpdateToolbarState();
        }
    }
}

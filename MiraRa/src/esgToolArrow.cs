/*
 * Selects and edits graphics with the mouse. A left press hit-tests the drawing, the drag then
 * resizes, moves or stretches a selection box, and the release commits the result and raises the
 * change and selection events. Press, drag and release share selectMode, selectedObject,
 * resizedObjectHandle, CurrentHandle and the two rectSelection lines, so OnMouseMove relies on
 * what OnMouseDown set. With no button held, mouse moves only update the cursor. Typed commands
 * are dispatched to the surface's drawing tools or to local edit helpers, and on a locked layer
 * only CommandsAllowedWhenLocked get through.
 */
namespace MiraRa
{
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Linq;
  using System.Windows.Forms;
  using MoreLinq;

  public class esgToolArrow : esgTool, ISelectSetTool
  {
    public override void Stop()
    {
    }

    public override void Init(string Command)
    {
      this.Surface.CLIPrompt("Ready", "");
      this.Surface.RaisePrompt("");
    }

    /// <summary>
    /// Lower-case keywords matched against the lowered command in OnCLICommand; every other command
    /// is refused while the current layer is locked.
    /// </summary>
    public static readonly HashSet<string> CommandsAllowedWhenLocked = System.Linq.Enumerable.ToHashSet(new string[] {
    "undo", "redo", "center"
  });

    #region "Properties"

    /// <summary>
    /// Holds only selectedObject, or nothing, and is what the change events receive even when a
    /// command touched several selected graphics.
    /// </summary>
    private IEnumerable<esgGraphic> MyGraphics
    {
      get
      {
        if (selectedObject == null) return new esgGraphic[0];
        else
          return new esgGraphic[] { selectedObject };
      }
    }

    #endregion

    public override bool ShowConstructionMarkers()
    {
      // Markers show only while a numbered handle is being reshaped; CurrentHandle is -1 at rest
      // and during moves.
      return CurrentHandle > -1;
    }

    public override esgPoint CurrentPoint()
    {
      return selectedObject.GetHandle(CurrentHandle);
    }

    /// <summary>
    /// 1-based handle being reshaped, or -1; it also drives LastPoint, so typed relative points
    /// during a resize are measured from that handle's OrthoRefPoint.
    /// </summary>
    private int CurrentHandle = -1;
    private esgLine rectSelection = new esgLine();
    /// <summary>
    /// Snapped copy of the drag line whose End is the last snapped position already applied, so
    /// each Move step adds only the distance since the previous mouse move.
    /// </summary>
    private esgLine rectSelectionSnapped = new esgLine();
    private bool _blnGraphicChanged = false;

    private enum SelectionMode
    {
      None,
      NetSelection,
      Move,
      Size
    }

    private int resizedObjectHandle;
    private SelectionMode selectMode = SelectionMode.None;
    private esgGraphic selectedObject;

    /// <summary>
    /// Hit tests run in priority order and the first match wins: a sizing handle on the selection
    /// group, then a sizing handle on a selected graphic, then any hit on a selected graphic, then
    /// any graphic top-down. Only when nothing is hit does the press clear the selection (unless
    /// Ctrl is held) and, if the surface's selection box is enabled, start a net selection.
    /// </summary>
    public override void OnMouseDown(ToolEventArgs e)
    {
      _blnGraphicChanged = false;
      selectMode = SelectionMode.None;
      esgGraphic g;
      int nHandle;
      esgPoint p;

      // check for a hit on handle having selected a group
      esgGroup sg = Surface.Layers.SelectionGroup;
      if (sg != null) {
        // return a handle number from group or zero if none
        nHandle = PointOnHandle(e.World, sg, Surface);
        // PointOnHandle returns 0 for a body hit, so only a real handle number starts a resize
        // here.
        if (nHandle > 0) {
          selectMode = SelectionMode.Size;
          selectedObject = sg;
          resizedObjectHandle = nHandle;
          return;
        }
      }

      // look for a sizing handle on a current selection.
      foreach (esgGraphic gTemp in (Surface.Layers.SelectionTopDown(Surface))) {
        g = gTemp;

        // return a handle number from group or zero if none
        nHandle = PointOnHandle(e.World, g, Surface);
        if (nHandle > 0) {
          selectMode = SelectionMode.Size;
          selectedObject = g;
          resizedObjectHandle = nHandle;

          CurrentHandle = nHandle;

          Surface.Layers.UnselectAll();
          g.Selected = true;
          // Images stay selected only when the layers do not lock images.
          if (g is esgImage || g is esgImage2) {
            g.Selected = !(Surface.Layers.LockImages);
          }
          return;
        }
      }
      // find a single select object
      if (selectMode == SelectionMode.None) {
        g = null;
        p = e.World;

        // look at selected items first
        foreach (esgGraphic gTemp2 in (Surface.Layers.SelectionTopDown(Surface))) {
          g = gTemp2;
          if ((g is esgImage || g is esgImage2) && Surface.Layers.LockImages);
          else {
            // Any value above -1 means a handle or the interactive region was hit, so a selected
            // graphic can be grabbed by its body to move it.
            if (PointOnHandle(p, g, Surface) > -1) {
              break; // passively selected
            }
          }
          g = null;
        }
        // check for unselected object
        if (g == null) {
          foreach (esgGraphic gTemp3 in (Surface.Layers.TopDown(Surface))) {
            g = gTemp3;
            if ((g is esgImage || g is esgImage2) && Surface.Layers.LockImages);
            else {
              if (PointOnHandle(p, g, Surface) > -1) {
                break; // passively selected
              }
            }

            g = null;
          }
        }

        if (g != null) {
          selectMode = SelectionMode.Move;
          // Without Ctrl, pressing an unselected graphic replaces the selection; pressing one
          // already selected keeps the others so the whole selection moves together.
          bool b = (Control.ModifierKeys & Keys.Control) == 0;
          if (b && !g.Selected) {
            Surface.Layers.UnselectAll();
          }
          g.Selected = true;
          if (g is esgImage || g is esgImage2) {
            g.Selected = !(Surface.Layers.LockImages);
          }
          selectedObject = g;
          Surface.SetCursor(Cursors.SizeAll);
        }
      }

      if (selectMode == SelectionMode.None) {
        bool b = (Control.ModifierKeys & Keys.Control) == 0;
        if (b) Surface.Layers.UnselectAll();
        if (Surface._blnSelectionBox)
          selectMode = SelectionMode.NetSelection;
      }

      // Both drag lines restart at the press point on every press, so the Move offsets in
      // OnMouseMove start from zero.
      rectSelection = new esgLine(e.World, e.World);
      rectSelectionSnapped = new esgLine(e.Snap, e.Snap);

      if (selectMode == SelectionMode.NetSelection)
        Surface.rectSelection = rectSelection;
      Surface.RefreshDrawing();
    }

    /// <summary>
    /// Handles are tested in screen pixels with a 6×6 box reaching 3 px left and up. A handle at
    /// view (100,50) covers x from 97 up to but not including 103 and y from 47 to 53, so a cursor
    /// at (102,49) returns that handle's number. The first match from 1 to HandleCount wins;
    /// otherwise 0 means the point is in the graphic's interactive region and -1 a miss.
    /// </summary>
    private int PointOnHandle(esgPoint PointWorld, esgGraphic Graphic, RenderSurface Surface)
    {
      RectangleF R = new RectangleF(0F, 0F, 6F, 6F);
      esgPoint PointScreen = (esgPoint)Surface.TransWorldToView(PointWorld);
      esgPoint ptHnd;

      for (int i = 1; i <= Graphic.HandleCount; i++) {
        ptHnd = (esgPoint)Surface.TransWorldToView(Graphic.GetHandle(i, Surface.TransformScale));

        R.X = (float)ptHnd.X - 3;
        R.Y = (float)ptHnd.Y - 3;
        if (R.Contains((PointF)PointScreen)) {
          return i;
        }
      }

      if (Graphic.PointInInteractiveRegion(PointScreen, Surface))
        return 0;
      else
        return -1;
    }

    public override void OnMouseMove(ToolEventArgs e)
    {
      esgPoint PointWorld = Surface.TransViewToWorld(e.X, e.Y);

      if (e.Button == MouseButtons.None) {
        Cursor cursorNew = null;

        // Are there any graphics selected
        esgGroup sg = Surface.Layers.SelectionGroup;
        if (sg != null) {
          int nHandle = -1;
          // return a handle number from group or zero if none
          nHandle = PointOnHandle(PointWorld, sg, Surface);
          if (nHandle > 0) {
            cursorNew = sg.GetHandleCursor(nHandle);
          }
          if (cursorNew == null) {
            cursorNew = Cursors.Default;
          }
          Surface.SetCursor(cursorNew);
        } else {
          // select object
          foreach (esgGraphic g in Surface.Layers.SelectionTopDown(Surface)) {
            // does this object contain a handle of the point in question
            int nHandle = PointOnHandle(PointWorld, g, Surface);

            if (nHandle > 0) {
              // For these types handle 1 shows the move cursor and handle 10 loads a rotate cursor
              // from an embedded resource; other handles get a cursor chosen from the pointer
              // position.
              if (g is esgRectangle2 || g is esgImage2) {
                switch (nHandle) {
                  case 1:
                    cursorNew = Cursors.SizeAll;
                    break;
                  case 10:
                    cursorNew = new Cursor(this.GetType(), "Cursors.curRotate.cur");
                    break;
                  default:
                    cursorNew = g.GetHandleCursor(PointWorld);
                    break;
                }
              } else if (g is esgRectangle || g is esgEllipse || g is esgTextBox || g is esgImage2 || g is esgImage) {
                // For these shapes handle 9 acts as the move handle.
                if (nHandle == 9) {
                  cursorNew = Cursors.SizeAll;
                }
                else {
                  cursorNew = g.GetHandleCursor(PointWorld);
                }
              } else {
                cursorNew = g.GetHandleCursor(nHandle);
              }
              break;
            }
          }
          if (cursorNew == null) {
            cursorNew = Cursors.Default;
          }
          Surface.SetCursor(cursorNew);
        }
      } else {
        if ((e.Button & MouseButtons.Left) != MouseButtons.Left)
          return;
        CurrentHandle = -1;
        if (selectMode == SelectionMode.Size && selectedObject != null) {
          // Shift alone makes a resize drag move the whole graphic so the grabbed handle lands on
          // the snapped point; only the plain reshape sets CurrentHandle again after the reset
          // above.
          if (e.ModifierKeys == Keys.Shift) {
            var pt = selectedObject.GetHandle(resizedObjectHandle);
            selectedObject.Move(e.Snap.X - pt.X, e.Snap.Y - pt.Y, Surface);
          }
          else {
            selectedObject.MoveHandleTo(Surface, e.Snap, resizedObjectHandle);
            CurrentHandle = resizedObjectHandle;
          }

          selectedObject.InEdit = true;
          
          Surface.ToolTipText(selectedObject.Readout(Surface));
          _blnGraphicChanged = true;
        }
        if(selectMode == SelectionMode.Move) {
          // The offset since the previous snapped position is applied to every selected graphic.
          // Pressing at snap (10,10) and moving to (12,10) moves by (2,0); a next move to (15,11)
          // moves by (3,1), because the else branch below stores each new snapped end.
          double offsetX = e.Snap.X - rectSelectionSnapped.End.X;
          double offsetY = e.Snap.Y - rectSelectionSnapped.End.Y;
          foreach (esgGraphic g in Surface.Layers.Selection) {
            g.Move(offsetX, offsetY,Surface);
            _blnGraphicChanged = true;
          }
          Surface.SetCursor(Cursors.SizeAll);
          Surface.RefreshDrawing();
        }
        if (selectMode == SelectionMode.NetSelection) {
          rectSelection.End = e.World;
          rectSelectionSnapped.End = e.Snap;
          Surface.RefreshDrawing();
          Surface.RaisePrompt("Drag left to right to select objects completely contained or right to left to select objects that touch the selection rectangle");
        }
        else {
          rectSelection.End = e.World;
          rectSelectionSnapped.End = e.Snap;
        }
      }
    }

    /// <summary>
    /// A net selection selects by the dragged rectangle. An edit raises one geometries-changed
    /// event, named Move or Edit from the still-set selectMode. A right release opens the
    /// geometries menu when something is selected and the commands menu otherwise. selectMode is
    /// reset last.
    /// </summary>
    protected override void _OnMouseUp(ToolEventArgs e)
    {
      this.Surface.ToolTipText("");
      if (selectMode == SelectionMode.NetSelection) {
        Surface.rectSelection = null;
        if (Surface.Layers.CurrentLayer.Locked) {
          Surface.RefreshDrawing();
          selectMode = SelectionMode.None;
        }
        Surface.Layers.SelectInRectangle(rectSelection, Surface);
        selectMode = SelectionMode.None;
      }
      if (selectedObject != null)
        selectedObject.InEdit = false;
      CurrentHandle = -1;

      if (_blnGraphicChanged) {
        string commandText = "Edit";
        if (selectMode == SelectionMode.Move)
          commandText = "Move";
        Surface.RaiseGeometriesChanged(commandText, true, MyGraphics);
      }

      Surface.Capture = false;

      if ((e.Button == MouseButtons.Right)) {
        System.Drawing.Point screenCoords = Surface.PointToScreen(new System.Drawing.Point(e.X, e.Y));
        if ((Surface.Layers.CountSelected > 0)) {
          if ((Surface._menuGeometries != null)) {
            this.UpdateGeometriesMenuState(Surface);
            Surface._menuGeometries.Show(screenCoords);
          }
        }
        else {
          if ((Surface._menuCommands != null)) {
            Surface._menuCommands.Show(screenCoords);
          }
        }
      }
      Surface.RaiseSelectionChanged();
      Surface.RefreshDrawing();
      selectMode = SelectionMode.None;
    }

    /// <summary>
    /// All items in the geometries menu are enabled or disabled together, depending on whether any
    /// graphic is selected.
    /// </summary>
    private void UpdateGeometriesMenuState(RenderSurface Surface)
    {
      if ((Surface._menuGeometries == null)) { return; }
      bool blnFlag = (Surface.Layers.FirstSelected != null);
      foreach (ToolStripItem menuItem in Surface._menuGeometries.Items) {
        menuItem.Enabled = blnFlag;
      }
    }

    /// <summary>
    /// Backspace removes and Insert adds a point on each selected graphic that implements
    /// IPolyHelper; one change event is raised only if at least one graphic was edited.
    /// </summary>
    public override void OnKeyDown(KeyEventArgs e)
    {
      bool b;
      switch (e.KeyCode) {
        case Keys.Back: {
            // delete a point
            b = false;
            foreach (esgGraphic g in Surface.Layers.Selection) {
              if (g is IPolyHelper) {
                (g as IPolyHelper).TruncatePoint();
                b = true;
              }
            }

            if (b) {
              Surface.RaiseGeometriesChanged("Truncate Point", true, MyGraphics);
              Surface.RefreshDrawing();
            }
            break;
          }

        case Keys.Insert: {
            // Add point
            b = false;
            foreach (esgGraphic g in Surface.Layers.Selection) {
              if (g is IPolyHelper) {
                (g as IPolyHelper).AppendPoint();
                b = true;
              }
            }

            if (b) {
              Surface.RaiseGeometriesChanged("Append Point", true, MyGraphics);
              Surface.RefreshDrawing();
            }
            break;
          }
      }
    }

    /// <summary>
    /// Text editing opens only when exactly one graphic is selected and it is a text box, dimension
    /// or callout.
    /// </summary>
    protected override void _OnDoubleClick(EventArgs e)
    {
      if (Surface.Layers.SingleItemSelected) {
        esgGraphic g = Surface.Layers.FirstSelected;
        if (g is esgTextBox || g is esgDimension || g is esgCallOut) {
          Surface.EditGeometryText(g);
        }
      }
    }

    public override esgPoint LastPoint()
    {
      if (CurrentHandle == -1) {
        return esgPoint.EmptyPoint;
      }
      else {
        return selectedObject.OrthoRefPoint(CurrentHandle);
      }
    }

    /// <summary>
    /// ParseKey with a space separator yields the keyword and the parameter, replacing any
    /// Parameter passed in. The keyword is lower-cased so matching ignores case, and the
    /// locked-layer check runs before dispatch. Plain keywords go to the surface's DrawPiece
    /// methods and "a"-prefixed ones to its Draw methods. Move, trim, center and scale without a
    /// factor start separate tools.
    /// </summary>
    public override void OnCLICommand(string Command, string Parameter = "")
    {
      string strCommand = "";
      SYTAREX.Services.Utility.ParseKey(Command, " ", out strCommand, out Parameter);
      Command = strCommand.ToLower();
      if (Surface.CurrentLayer.Locked && !CommandsAllowedWhenLocked.Contains(Command)) {
        MessageBox.Show(string.Format("{0} command not allowed on a locked layer", Command), "Locked Layer", MessageBoxButtons.OK, MessageBoxIcon.Information);
        return;
      }
      if (Command == "line" || Command == "l") {
        // try to draw and finish or start tools
        Surface.DrawPieceLine(Parameter);
      } else if (Command == "pl" || Command == "polyline") {
        // try to draw and finish or start tools
        Surface.DrawPieceCompositPolyline(Parameter);
      } else if (Command == "pg" || Command == "polygon") {
        Surface.DrawPieceCompositPolygon(Parameter);
      } else if (Command == "rect" || Command == "rectangle") {
        Surface.DrawPieceRectangle(Parameter);
      } else if (Command == "ell" || Command == "ellipse") {
        Surface.DrawPieceEllipse(Parameter);
      } else if (Command == "circle") {
        Surface.DrawPieceCircle(Parameter);
      } else if (Command == "arc") {
        Surface.DrawPieceArc(Parameter);
      } else if (Command == "aline") {
        Surface.DrawLine(Parameter);
      } else if (Command == "apl" || Command == "apolyline") {
        Surface.DrawCompositPolyline(Parameter);
      } else if (Command == "apg" || Command == "apolygon") {
        Surface.DrawCompositPolygon(Parameter);
      } else if (Command == "arect" || Command == "arectangle") {
        Surface.DrawRectangle(Parameter);
      } else if (Command == "acircle") {
        Surface.DrawCircle(Parameter);
      } else if (Command == "aarc") {
        Surface.DrawArc(Parameter);
      } else if (Command == "dim" || Command == "dline") {
        Surface.DrawDimLinear(Parameter);
      } else if (Command == "dpl" || Command == "dpolyline") {
        Surface.DrawDimPoly(Parameter);
      } else if (Command == "darc") {
        Surface.DrawDimArc(Parameter);
      } else if (Command == "dangle") {
        Surface.DrawDimAngle(Parameter);
      } else if (Command == "legend") {
        Surface.DrawLegend(Parameter);
      } else if (Command == "viewport") {
        Surface.DrawViewPort(Parameter);
      } else if (Command == "callout") {
        Surface.DrawDimCallOut(Parameter);
      } else if (Command == "textbox") {
        Surface.DrawText(Parameter);
      } else if (Command == "symbol") {
        Surface.DrawSymbol(Parameter);
      } else if (Command == "image") {
        Surface.DrawImage(Parameter);
      } else if (Command == "move") {
        Surface.StartTool(new esgToolMove(), Parameter);
      } else if (Command == "trim") {
        Surface.StartTool(new esgToolTrim(), Parameter);
      } else if (Command == "center") {
        Surface.StartTool(new esgToolCenter(), Parameter);
      } else if (Command == "nudge") {
        DoCLINudge(Parameter);
      } else if (Command == "rotate") {
        DoCLIRotate(Parameter);
      } else if (Command == "splitarc") {
        DoCLISplitArc(Parameter);
      } else if (Command == "clone") {
        DoCLIClone(Parameter);
      } else if (Command == "extrude") {
        DoCLIExtrude(Parameter);
      } else if (Command == "scale" | Command == "sc") {
        DoCLIScale(Parameter);
      } else if (Command == "delete") {
        DoCLIDeleteSelected(Surface);
      } else if (Command == "selectall") {
        Surface.SelectAll();
      } else if (Command == "copy") {
        Surface.DoClipboardCopy();
      } else if (Command == "cut") {
        Surface.DoClipboardCut();
      } else if (Command == "paste") {
        Surface.DoClipboardPaste();
      } else if (Command == "undo") {
        Surface.RaiseUndo();
      } else if (Command == "redo") {
        Surface.RaiseRedo();
      } else if (Command == "simplify") {
        DoCLISimplify(Parameter);
      } else {
        MessageBox.Show(string.Format("Unknown command: {0}" + "\r\n\r\n" + "Type Help for a list of available commands.", Command), "Unknown Command", MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
    }

    private void DoCLISimplify(string Parameter)
    {
      Surface.SimplifySelectedPolylines();
    }

    /// <summary>
    /// Each selected three-point arc yields two halves from SplitArcCenter; the halves gather in a
    /// temporary layer and are moved into the current layer in one call.
    /// </summary>
    private void DoCLISplitArc(string Parameter)
    {
      esgLayer l = new esgLayer("");
      esgArc3pt a1;
      esgArc3pt a2;
      foreach (esgGraphic g in Surface.Layers.Selection) {
        if (g is esgArc3pt) {
          (g as esgArc3pt).SplitArcCenter(out a1, out a2);
          l.Add(a1, a2);
        }
      }
      Surface.Layers.CurrentLayer.MoveGeometries(l);
      Surface.RefreshDrawing();
    }

    /// <summary>
    /// The parameter is read as a point offset from the origin: x becomes ExtrudeZ and y
    /// ExtrudeDepth, both unit-converted, so "5,2" in inches sets 127 and 50.8. Unparseable text or
    /// an empty selection changes nothing.
    /// </summary>
    private void DoCLIExtrude(string parameter)
    {
      esgPoint pt = CLIProcessPointComand(parameter, new esgPoint(0, 0), PointPlacementTypes.Relative);
      if (!pt.IsEmpty) {
        if (Surface.Layers.ItemSelected) {
          foreach (esgGraphic g in Surface.Layers.Selection) {
            g.ExtrudeZ = pt.X;
            g.ExtrudeDepth = pt.Y;
          }

          Surface.RaiseGeometriesChanged("Extrude", true, MyGraphics);
        }
      }
    }

    /// <summary>
    /// The typed point relative to (0,0) is the move vector, as "dx,dy" or polar "r&lt;angle"; with
    /// nothing selected there is no move and no event.
    /// </summary>
    private void DoCLINudge(string parameter)
    {
      esgPoint pt = CLIProcessPointComand(parameter, new esgPoint(0, 0), PointPlacementTypes.Relative);
      if (!pt.IsEmpty) {
        if (Surface.Layers.ItemSelected) {
          Surface.Layers.MoveSelected(pt.X, pt.Y, Surface);
          Surface.RaiseGeometriesChanged("Move", true, MyGraphics);
        }
      }
    }

    /// <summary>
    /// Rotates every selected graphic about the bottom centre of the selection region. The typed
    /// angle is negated before the clockwise rotation, and any exception, including text that
    /// float.Parse rejects, leaves the command without further effect.
    /// </summary>
    private void DoCLIRotate(string parameter)
    {
      try {
        float fltAngle = -float.Parse(parameter);
        var reg = Surface.Layers.SelectionRegion;
        var ptOrigin = reg.GetLocation(SYTAREX.UI.Style.StyleAlignment.StyleAlignments.BottomCenter);
        foreach (esgGraphic g in Surface.Layers.Selection) {
          g.Rotate(ptOrigin, fltAngle, MathUtils.ArcDirections.Clockwise);
        }
        Surface.RaiseGeometriesChanged("Rotate", true, MyGraphics);
        Surface.RefreshDrawing();
        Surface.CADSurface.SelectionChanged();
      } catch {
      }
    }

    /// <summary>
    /// A blank parameter starts the interactive scale tool. Otherwise the number scales each
    /// selected graphic about the selection region's bottom centre, so "2" doubles sizes, and a
    /// parse error does nothing.
    /// </summary>
    private void DoCLIScale(string parameter)
    {
      if (!string.IsNullOrEmpty(parameter)) {
        try {
          double dblScaleFactor = double.Parse(parameter);
          var reg = Surface.Layers.SelectionRegion;
          var ptOrigin = reg.GetLocation(SYTAREX.UI.Style.StyleAlignment.StyleAlignments.BottomCenter);
          foreach (esgGraphic g in Surface.Layers.Selection) {
            g.Scale(ptOrigin, dblScaleFactor);
          }
          Surface.RaiseGeometriesChanged("Scale", true, MyGraphics);
          Surface.RefreshDrawing();
          Surface.CADSurface.SelectionChanged();
        } catch {
        }
      }
      else {
        Surface.StartTool(new esgToolScale(), parameter);
      }
    }

    /// <summary>
    /// An absent or unparseable offset falls back to (0,0), so the clone still runs, with a zero
    /// offset.
    /// </summary>
    private void DoCLIClone(string parameter)
    {
      esgPoint pt = CLIProcessPointComand(parameter, new esgPoint(0, 0), PointPlacementTypes.Relative);
      if (pt.IsEmpty)
        pt = new esgPoint(0, 0, PointTypes.Vertex);
      Surface.CloneSelectedGraphics(pt.X, pt.Y);
    }

    /// <summary>
    /// Deletes first, then raises the change and selection events so listeners see the state after
    /// deletion.
    /// </summary>
    private void DoCLIDeleteSelected(RenderSurface Surface)
    {
      Surface.Layers.DeleteSelected();
      Surface.RaiseGeometriesChanged("Delete", true, MyGraphics);
      Surface.RefreshDrawing();
      Surface.RaiseSelectionChanged();
    }
  }
}

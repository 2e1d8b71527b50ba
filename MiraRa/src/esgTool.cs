/*
 * Turns mouse, key, double-click and typed-command input from a RenderSurface into tool actions. A
 * left press followed by its release becomes one ProcessToolClick, while a right release, Escape
 * and the "cancel" command all go to EndDraw. Subclasses report a reference point through
 * LastPoint, which the typed-point parser uses to place relative coordinates. A tool ends by
 * calling Finalize, which marks it Complete, tidies the surface, starts the next tool and then
 * raises OnFiniazlied.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MiraRa
{
  public abstract class esgTool
  {
    public enum PointPlacementTypes
    {
      Relative,
      Absolute
    }

    protected bool _blnComplete;
    protected bool _blnLeftMouseDown;
    protected internal RenderSurface Surface;
    private bool _lastClickWasDoubleClick;

    public event EventHandler OnFiniazlied;

    public abstract void Stop();

    /// <summary>
    /// Only Pan, Arrow and LinkInspector are built here; any other esgTools value returns null, so
    /// callers must check the result.
    /// </summary>
    public static esgTool CreateTool(esgTools tool)
    {
      switch (tool) {
        case esgTools.Pan:
          return new esgToolPan();
        case esgTools.Arrow:
          return new esgToolArrow();
        case esgTools.LinkInspector:
          return new esgToolLinkInspector();
        default:
          return null;
      }
    }

    public bool Complete
    {
      get {
        return _blnComplete;
      }
    }

    public virtual Cursor ToolCursor()
    {
      return Cursors.Default;
    }

    /// <summary>
    /// Clears the command-line prompt and marks the tool as not complete, so Complete reads false
    /// until Finalize runs again.
    /// </summary>
    public virtual void Init(string Command)
    {
      Surface.CLIPrompt("", "");
      _blnComplete = false;
    }

    public virtual void EndDraw()
    {
    }

    public virtual void OnMouseDown(ToolEventArgs e)
    {
      if (e.Button == MouseButtons.Left) {
        _blnLeftMouseDown = true;
      }
    }

    public virtual void OnMouseMove(ToolEventArgs e)
    {
    }

    public virtual void OnMouseUp(ToolEventArgs e)
    {
      _OnMouseUp(e);
    }

    protected virtual void _OnMouseUp(ToolEventArgs e)
    {
      if (e.Button == MouseButtons.Left) {
        // A release whose left press this tool did not record is dropped rather than counted as a
        // click.
        if (!_blnLeftMouseDown) return;
        _blnLeftMouseDown = false;
        // OnDoubleClick sets this flag, so the next left release is swallowed once and the
        // double-click does not also fire ProcessToolClick; clearing it lets later clicks through.
        if (_lastClickWasDoubleClick) {
          _lastClickWasDoubleClick = false;
          return; // ignore
        }
        ProcessToolClick(e);
      } else {
        if (e.Button == MouseButtons.Right) {
          EndDraw();
        }
      }
    }

    public virtual void OnKeyPress(KeyPressEventArgs e)
    {
    }

    public virtual void OnKeyUp(KeyEventArgs e)
    {
    }

    public virtual void OnKeyDown(KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Escape) {
        EndDraw();
      }
    }

    public virtual void OnCLICommand(string Command, string Parameter = "")
    {
      if (Command == "cancel") {
        EndDraw();
      }
    }

    public void OnDoubleClick(EventArgs e)
    {
      _lastClickWasDoubleClick = true;
      _OnDoubleClick(e);
    }

    protected virtual void _OnDoubleClick(EventArgs e)
    {
    }

    public virtual bool ShowConstructionMarkers()
    {
      return true;
    }

    public virtual esgPoint CurrentPoint()
    {
      return esgPoint.EmptyPoint;
    }

    public abstract esgPoint LastPoint();

    internal esgPoint CLIProcessPointComand(string Command, PointPlacementTypes PointType = PointPlacementTypes.Relative)
    {
      return CLIProcessPointComand(Command, LastPoint(), PointType);
    }

    internal bool CLIIsPointParameter(string Command)
    {
      // True when the text holds a polar marker (@ or <) or a comma, the only forms
      // CLIProcessPointComand accepts.
      return Command.Contains("@") | Command.Contains("<") | Command.Contains(",");
    }

    /// <summary>
    /// Two forms are read: polar "r&lt;theta" or "r@theta" projected from ptRef, and "x,y" offsets.
    /// Example with millimetre units and ptRef (10,5): "3,4" gives (13,9), while Absolute, an empty
    /// ptRef or a leading '#' gives (3,4). Text with neither form, or any exception such as a polar
    /// text with nothing after the marker, yields EmptyPoint.
    /// </summary>
    internal esgPoint CLIProcessPointComand(string Command, esgPoint ptRef, PointPlacementTypes PointType = PointPlacementTypes.Relative)
    {
      try {
        if (Command.Contains("<") | Command.Contains("@")) {
          // Polar input needs a start point, so an empty reference gives EmptyPoint instead of a
          // projection.
          if (ptRef.IsEmpty) {
            return esgPoint.EmptyPoint;
          }
          string[] s;
          if (Command.Contains("<")) {
            s = Command.Split('<');
          } else {
            s = Command.Split('@');
          }
          // Only the radius is unit-converted; the angle reaches Project exactly as evaluated.
          double r = ConvertToBaseUnit(MiraRa.ExpressionEvaluator.CalculatorService.Evaluate(s[0]));
          double theta = MiraRa.ExpressionEvaluator.CalculatorService.Evaluate(s[1]);
          var data = ptRef.Project(r, theta);
          data.PointType = PointTypes.Vertex;
          return data;
        } else {
          if (Command.Contains(",")) {
            bool blnRelative = false;
            if (Command.StartsWith("#")) {
              Command = Command.Substring(1);
              blnRelative = true;
            }
            var data = esgPoint.Evaluate(Command);
            if (!data.IsEmpty) {
              if (PointType == PointPlacementTypes.Absolute | blnRelative | ptRef.IsEmpty) {
                data.X = ConvertToBaseUnit(data.X);
                data.Y = ConvertToBaseUnit(data.Y);
              } else {
                data.X = ptRef.X + ConvertToBaseUnit(data.X);
                data.Y = ptRef.Y + ConvertToBaseUnit(data.Y);
              }
            }
            return data;
          }
        }
      } catch {
      }
      return esgPoint.EmptyPoint;
    }

    /// <summary>
    /// Scales by 25.4 when the surface's linear units are inches, so a typed 2 becomes 50.8; every
    /// other unit passes through unchanged.
    /// </summary>
    protected double ConvertToBaseUnit(double value)
    {
      if (RenderSurface.LinearUnits == SYTAREX.Services.UnitsScales.IN) {
        return value * 25.4;
      }
      return value;
    }

    protected virtual void ProcessToolClick(ToolEventArgs e)
    {
    }

    /// <summary>
    /// Draws from a typed command holding all the points at once; true when it did. Tools that
    /// take such commands override it.
    /// </summary>
    protected virtual bool ProcessDrawCommand(string Command, bool Cancel = false)
    {
      return false;
    }

    /// <summary>
    /// The order matters. The tool is marked complete and the constraints, tooltip and prompt are
    /// cleared before the next tool starts, and OnFiniazlied is raised only after that replacement
    /// has started. A cancel always falls back to the default tool; otherwise _blnRetainTool
    /// decides whether the active tool restarts with an empty command.
    /// </summary>
    protected void Finalize(bool _blnCanceled = false)
    {
      _blnComplete = true;
      Surface.RemoveConstraints();
      Surface.ToolTipText("");
      Surface.RaisePrompt();
      Surface.RefreshDrawing();
      if (_blnCanceled | !Surface._blnRetainTool) {
        Surface.StartDefaultTool();
      } else {
        Surface.StartTool(Surface._ActiveTool, "");
      }
      if (OnFiniazlied != null) {
        OnFiniazlied(this, new EventArgs());
      }
    }

    protected void SetDistanceConstraint(double distance)
    {
      Surface.SetDistanceConstraint(distance);
    }

    protected void SetAngleConstraint(float angle)
    {
      Surface.SetAngleConstraint(angle);
    }
  }

  public class ToolEventArgs
  {
    public MouseButtons Button;
    public int Clicks;
    public int Delta;
    public esgPoint Snap;
    public esgPoint World;
    public int X;
    public int Y;
    public Keys ModifierKeys;
    public PointF View = PointF.Empty;

    public ToolEventArgs(MouseButtons button, int clicks, int x, int y, int delta, esgPoint World, esgPoint Snap)
    {
      Button = button;
      Clicks = clicks;
      X = x;
      Y = y;
      Delta = delta;
      this.World = World;
      this.Snap = Snap;
    }

    /// <summary>
    /// Also records the view-space point, converted to PointF; the other constructor leaves View as
    /// PointF.Empty.
    /// </summary>
    public ToolEventArgs(MouseButtons button, int clicks, int x, int y, int delta, esgPoint World, esgPoint Snap, esgPoint View)
    {
      Button = button;
      Clicks = clicks;
      X = x;
      Y = y;
      Delta = delta;
      this.World = World;
      this.Snap = Snap;
      this.View = (PointF)View;
    }
  }
}

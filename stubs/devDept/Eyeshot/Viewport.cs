// Stand-in for the devDept CAD library (devDept.Eyeshot viewport control and its settings), written from the callers.
// The control keeps the entities, layers, viewports and settings the project gives it, and keeps the
// view the callers ask for; it draws no 3-D scene (a plain background only).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using devDept.Graphics;

namespace devDept.Graphics
{
    public enum backgroundStyleType { Solid, LinearGradient, CubicMap, Image }
    public enum projectionType { Perspective, Orthographic, Parallel }
    public enum shadowType { None, Playback, Realistic }
    public enum realisticShadowQualityType { Low, Medium, High }

    public class BackgroundSettings
    {
        public backgroundStyleType StyleMode { get; set; }
        public Color TopColor { get; set; }
        public Color IntermediateColor { get; set; }
        public Color BottomColor { get; set; }
        public double IntermediateColorPosition { get; set; }
        public Image Image { get; set; }

        public BackgroundSettings(backgroundStyleType style, Color top, Color intermediate, Color bottom, double intermediatePosition, Image image)
        {
            StyleMode = style; TopColor = top; IntermediateColor = intermediate; BottomColor = bottom; IntermediateColorPosition = intermediatePosition; Image = image;
        }
    }
}

namespace devDept.Eyeshot
{
    public enum actionType { None, Pan, Rotate, Zoom, ZoomWindow, SelectByPick, SelectByBox }
    public enum coordinateSystemPositionType { TopLeft, TopRight, BottomLeft, BottomRight }
    public enum displayType { Wireframe, Shaded, Rendered, Flat, HiddenLines }
    public enum edgeColorMethodType { EntityColor, SingleColor }
    public enum lineWeightUnitsType { Pixels, Millimeters }
    public enum linearUnitsType { Millimeters, Inches, Meters, Centimeters, Feet }
    public enum modifierKeys { None, Shift, Ctrl, Control = Ctrl, Alt }
    public enum mouseButtonsZPR { None, Left, Middle, Right }
    public enum originSymbolStyleType { Simple, Ball }
    public enum rendererType { OpenGL, Direct3D, Native }
    public enum rotationCenterType { CursorLocation, WorldCenter, Point }
    public enum rotationType { Trackball, Turntable }
    public enum silhouettesDrawingType { Never, LastFrame, Always }
    public enum viewType { Top, Bottom, Front, Back, Left, Right, Isometric, Trimetric }
    public enum viewportLayoutType { SingleViewport, TwoViewportsVertical, FourViewports }
    public enum zoomStyleType { AtCursorLocation, CrossHair }

    public class Layer
    {
        public string Name { get; set; }
        public Layer(string name) { Name = name; }
    }

    /// <summary>Only declared: the callers make empty arrays of it.</summary>
    public class Legend { }

    public class MouseButton
    {
        public mouseButtonsZPR Button { get; }
        public modifierKeys ModifierKey { get; }
        public MouseButton(mouseButtonsZPR button, modifierKeys modifier) { Button = button; ModifierKey = modifier; }
    }

    public class Camera
    {
        public enum perspectiveFitType { Quick, Accurate, FrontView }
        public enum navigationType { Examine, Walk, Fly }

        public Point3D Target { get; set; }
        public double Distance { get; set; }
        public Quaternion Rotation { get; set; }
        public projectionType ProjectionMode { get; set; }
        public double FocalLength { get; set; }
        public double ZoomFactor { get; set; }

        public Camera(Point3D target, double distance, Quaternion rotation, projectionType projection, double focalLength, double zoomFactor, bool move)
        {
            Target = target; Distance = distance; Rotation = rotation; ProjectionMode = projection; FocalLength = focalLength; ZoomFactor = zoomFactor;
        }
    }

    public class DisplayModeSettingsRendered
    {
        public bool ShowEdges { get; set; }
        public edgeColorMethodType EdgeColorMethod { get; set; }
        public Color EdgeColor { get; set; }
        public DisplayModeSettingsRendered(bool showEdges, edgeColorMethodType edgeColorMethod, Color edgeColor, float edgeThickness, float silhouettesThickness,
            silhouettesDrawingType silhouettes, bool smoothingGroups, shadowType shadow, Image environment, bool realisticShadows, bool reflections, float shadowFade, realisticShadowQualityType shadowQuality)
        {
            // Only ShowEdges, EdgeColorMethod and EdgeColor are kept. Edge and silhouette
            // thickness, shadows, environment image, reflections and smoothing are dropped,
            // whereas the library uses them when it draws the rendered display mode.
            ShowEdges = showEdges; EdgeColorMethod = edgeColorMethod; EdgeColor = edgeColor;
        }
    }

    public class HiddenLinesSettings
    {
        public bool DashedHiddenLines { get; set; }
    }

    public class BorderSettings
    {
        public Color Color { get; set; }
        public int Thickness { get; set; }
        public bool Visible { get; set; }
        public BorderSettings(Color color, int thickness, bool visible) { Color = color; Thickness = thickness; Visible = visible; }
    }

    /// <summary>Settings holders: each keeps Visible, the one setting the callers read back.</summary>
    public abstract class ViewportItem
    {
        public bool Visible { get; set; } = true;
    }

    public class Grid : ViewportItem
    {
        public Point3D Min { get; } public Point3D Max { get; } public double Step { get; } public Plane Plane { get; }
        public Grid(Point3D min, Point3D max, double step, Plane plane, Color majorLineColor, Color minorLineColor, Color borderColor,
            bool autoSize, bool autoStep, bool alwaysBehind, bool fill, int minNumberOfCells, int maxNumberOfCells, int majorLinesEvery, Color fillColor, Color backgroundColor)
        {
            // Only the extent, step and plane are kept. The line and fill colours, auto-size and
            // auto-step flags and cell limits are dropped, whereas the library uses them to draw
            // and resize the grid.
            Min = min; Max = max; Step = step; Plane = plane;
        }
    }

    public class OriginSymbol : ViewportItem
    {
        public OriginSymbol(int size, originSymbolStyleType style, Font font, Color color, Color colorX, Color colorY, Color colorZ,
            string label, string labelX, string labelY, string labelZ, bool visible) { Visible = visible; }
    }

    public class CoordinateSystemIcon : ViewportItem
    {
        public coordinateSystemPositionType Position { get; set; }
        public CoordinateSystemIcon(Font font, Color color, Color arrowColorX, Color arrowColorY, Color arrowColorZ, string label, string labelX, string labelY, string labelZ,
            bool visible, coordinateSystemPositionType position, int size) { Visible = visible; Position = position; }
    }

    public class ViewCubeIcon : ViewportItem
    {
        public coordinateSystemPositionType Position { get; set; }
        public ViewCubeIcon(coordinateSystemPositionType position, bool visible, Color highlightColor, bool showRing, int size,
            string frontText, string backText, string leftText, string rightText, string topText, string bottomText,
            Color frontColor, Color backColor, Color leftColor, Color rightColor, Color topColor, Color bottomColor,
            char southText, char northText, char westText, char eastText, bool showCompass, Font font, Color textColor, Color ringColor, int opacity,
            bool interactive, bool showOrigin, Image frontImage, Image backImage, Image leftImage, Image rightImage, Image topImage, Image bottomImage)
        { Position = position; Visible = visible; }
    }

    public class RotateSettings
    {
        public MouseButton MouseButton { get; }
        public rotationCenterType RotationCenter { get; set; }
        /// <summary>
        /// Only the mouse button and rotation centre are kept. Step angle, sensitivity, the enabled
        /// flag, trackball or turntable mode and the centre point are dropped, whereas the library
        /// applies them during interactive rotation.
        /// </summary>
        public RotateSettings(MouseButton mouseButton, double stepAngle, bool enabled, double rotationSensitivity, rotationType rotationMode, rotationCenterType rotationCenter, Point3D center)
        { MouseButton = mouseButton; RotationCenter = rotationCenter; }
    }

    public class ZoomSettings
    {
        public MouseButton MouseButton { get; }
        public ZoomSettings(MouseButton mouseButton, int stepFactor, bool enabled, zoomStyleType style, bool invert, double sensitivity, Color windowColor,
            Camera.perspectiveFitType perspectiveFitMode, bool dynamicFit, int acceleration) { MouseButton = mouseButton; }
    }

    public class PanSettings
    {
        public MouseButton MouseButton { get; }
        public PanSettings(MouseButton mouseButton, int stepFactor, bool enabled) { MouseButton = mouseButton; }
    }

    public class NavigationSettings
    {
        /// <summary>
        /// Every argument is dropped, whereas the library uses the mode, speeds and bounds to drive
        /// walk and fly navigation.
        /// </summary>
        public NavigationSettings(Camera.navigationType mode, MouseButton mouseButton, Point3D min, Point3D max, double speed, double rotationSpeed, double walkSpeed) { }
    }

    public class ToolBarButton
    {
        public enum styleType { PushButton, ToggleButton, Separator }
        public string ToolTipText { get; }
        public styleType Style { get; }
        public bool Enabled { get; set; }
        public bool Visible { get; set; }
        public ToolBarButton(string toolTipText, styleType style, bool enabled, bool visible) { ToolTipText = toolTipText; Style = style; Enabled = enabled; Visible = visible; }
    }

    public class ZoomWindowToolBarButton : ToolBarButton { public ZoomWindowToolBarButton(string t, styleType s, bool e, bool v) : base(t, s, e, v) { } }
    public class ZoomToolBarButton : ToolBarButton { public ZoomToolBarButton(string t, styleType s, bool e, bool v) : base(t, s, e, v) { } }
    public class PanToolBarButton : ToolBarButton { public PanToolBarButton(string t, styleType s, bool e, bool v) : base(t, s, e, v) { } }
    public class RotateToolBarButton : ToolBarButton { public RotateToolBarButton(string t, styleType s, bool e, bool v) : base(t, s, e, v) { } }
    public class ZoomFitToolBarButton : ToolBarButton { public ZoomFitToolBarButton(string t, styleType s, bool e, bool v) : base(t, s, e, v) { } }

    public class ToolBar : ViewportItem
    {
        public enum positionType { HorizontalTopLeft, HorizontalTopCenter, HorizontalTopRight, VerticalMiddleLeft, VerticalMiddleRight }
        public positionType Position { get; set; }
        public ToolBarButton[] Buttons { get; }
        public ToolBar(positionType position, bool visible, ToolBarButton[] buttons) { Position = position; Visible = visible; Buttons = buttons; }
    }

    public class Viewport
    {
        public class SavedViewsManager
        {
            public int MaxCount { get; }
            public SavedViewsManager(int maxCount) { MaxCount = maxCount; }
        }

        public BackgroundSettings Background { get; set; }
        public Camera Camera { get; set; }
        public ToolBar ToolBar { get; set; }
        public displayType DisplayMode { get; set; }
        public Grid[] Grids { get; set; }
        public OriginSymbol OriginSymbol { get; set; }
        public CoordinateSystemIcon CoordinateSystemIcon { get; set; }
        public ViewCubeIcon ViewCubeIcon { get; set; }
        public viewType View { get; set; }

        public Viewport(Point location, Size size, BackgroundSettings background, Camera camera, ToolBar toolBar, Legend[] legends, displayType displayMode,
            bool wireframeEdges, bool showCurveDirection, bool showNormals, bool showVertices, Grid[] grids, OriginSymbol originSymbol, bool autoHideOriginSymbol,
            RotateSettings rotate, ZoomSettings zoom, PanSettings pan, NavigationSettings navigation, CoordinateSystemIcon coordinateSystemIcon,
            ViewCubeIcon viewCubeIcon, SavedViewsManager savedViews, viewType view)
        {
            Background = background; Camera = camera; ToolBar = toolBar; DisplayMode = displayMode; Grids = grids; OriginSymbol = originSymbol;
            CoordinateSystemIcon = coordinateSystemIcon; ViewCubeIcon = viewCubeIcon; View = view;
        }
    }

    public class EntityList : List<Entity> { }

    public class LayerList : List<Layer> { }

    /// <summary>Work that the viewport runs for the caller (file readers and writers).</summary>
    public abstract class WorkUnit
    {
        public abstract void DoWork();
    }

    /// <summary>
    /// The 3-D viewport control. It holds the scene (entities, layers, viewports, settings) and the chosen view,
    /// zoom and tool, but renders no 3-D image: it paints its background colour only.
    /// </summary>
    public class ViewportLayout : UserControl, ISupportInitialize
    {
        public EntityList Entities { get; } = new EntityList();
        public LayerList Layers { get; } = new LayerList();
        public List<Viewport> Viewports { get; } = new List<Viewport>();
        public HiddenLinesSettings HiddenLines { get; } = new HiddenLinesSettings();

        public bool AntiAliasing { get; set; }
        public bool AskForAntiAliasing { get; set; }
        public viewportLayoutType LayoutMode { get; set; }
        public DisplayModeSettingsRendered Rendered { get; set; }
        public rendererType Renderer { get; set; }
        public bool ShowJoint { get; set; }
        public bool ShowLoad { get; set; }
        public BorderSettings ViewportBorder { get; set; }
        public actionType ActionMode { get; set; }
        private Viewport Active => Viewports.Count > 0 ? Viewports[0] : throw new InvalidOperationException("The viewport layout has no viewport.");

        public displayType DisplayMode { get => Active.DisplayMode; set { Active.DisplayMode = value; Invalidate(); } }
        public Camera Camera => Active.Camera;
        public Grid Grid => Active.Grids.FirstOrDefault();
        public CoordinateSystemIcon CoordinateSystemIcon => Active.CoordinateSystemIcon;
        public ViewCubeIcon ViewCubeIcon => Active.ViewCubeIcon;
        public ToolBar ToolBar => Active.ToolBar;

        /// <summary>The CAD library's own activation; the stand-in has none, so this does nothing.</summary>
        public void Unlock(string key) { }

        public void InitializeViewports() { }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>
        /// This only records the chosen view and repaints, leaving Camera unchanged. The library's
        /// SetView also turns the camera to that standard view.
        /// </summary>
        public void SetView(viewType view) { Active.View = view; Invalidate(); }

        // Nothing is drawn, so zooming only repaints the background.
        public void ZoomFit() => Invalidate();
        public void ZoomFit(IList<Entity> entities) => Invalidate();
        public void ZoomIn(int percent) => Invalidate();
        public void ZoomOut(int percent) => Invalidate();

        public void DoWork(WorkUnit work) => work.DoWork();

        /// <summary>The control's picture at the given size factor (background only: nothing 3-D is drawn).</summary>
        public Bitmap RenderToBitmap(double sizeFactor)
        {
            int w = Math.Max(1, (int)(Math.Max(1, Width) * sizeFactor)), h = Math.Max(1, (int)(Math.Max(1, Height) * sizeFactor));
            var bmp = new Bitmap(w, h);
            using (var g = System.Drawing.Graphics.FromImage(bmp)) PaintBackground(g, new System.Drawing.Rectangle(0, 0, w, h));
            return bmp;
        }

        public void CopyToClipboardRaster() => Clipboard.SetImage(RenderToBitmap(1));

        /// <summary>The stand-in has no vector output; the raster picture is copied instead.</summary>
        public void CopyToClipboardVector(bool lineWeights) => CopyToClipboardRaster();

        protected override void OnPaint(PaintEventArgs e)
        {
            PaintBackground(e.Graphics, ClientRectangle);
            base.OnPaint(e);
        }

        private void PaintBackground(System.Drawing.Graphics g, System.Drawing.Rectangle r)
        {
            var color = Viewports.Count > 0 && Active.Background != null ? Active.Background.TopColor : BackColor;
            using (var b = new SolidBrush(color)) g.FillRectangle(b, r);
        }
    }
}

namespace devDept.Eyeshot.Translators
{
    /// <summary>Reads a DWG/DXF drawing. The stand-in has no reader: DoWork reports that it cannot.</summary>
    public class ReadAutodesk : WorkUnit
    {
        public string FileName { get; }
        public Entity[] Entities { get; private set; }
        public Dictionary<string, Block> Blocks { get; } = new Dictionary<string, Block>();
        public LayerList Layers { get; } = new LayerList();

        /// <summary>
        /// Password, error fixing and the hatch and proxy skips are dropped. Entities stays null,
        /// and Blocks and Layers stay empty, whereas the library's reader fills them when DoWork
        /// finishes.
        /// </summary>
        public ReadAutodesk(string fileName, string password, bool fixErrors, bool skipHatches, bool skipProxies) { FileName = fileName; }

        public override void DoWork() =>
            throw new NotSupportedException("Reading DWG/DXF drawings is not available in this build (the CAD library stand-in has no file reader): " + FileName);
    }

    /// <summary>Writes a DWG/DXF drawing. The stand-in has no writer: DoWork reports that it cannot.</summary>
    public class WriteAutodesk : WorkUnit
    {
        public string FileName { get; }
        public WriteAutodesk(ViewportLayout viewportLayout, string fileName, linearUnitsType units, bool explodeViews, bool autoSize, lineWeightUnitsType lineWeightUnits) { FileName = fileName; }

        public override void DoWork() =>
            throw new NotSupportedException("Writing DWG/DXF drawings is not available in this build (the CAD library stand-in has no file writer): " + FileName);
    }

    /// <summary>Writes a STEP file. The stand-in has no writer: DoWork reports that it cannot.</summary>
    public class WriteSTEP : WorkUnit
    {
        public string FileName { get; }
        public WriteSTEP(ViewportLayout viewportLayout, string fileName, linearUnitsType units, bool ascii) { FileName = fileName; }

        public override void DoWork() =>
            throw new NotSupportedException("Writing STEP files is not available in this build (the CAD library stand-in has no file writer): " + FileName);
    }
}

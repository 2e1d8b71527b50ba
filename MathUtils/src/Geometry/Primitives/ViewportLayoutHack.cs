/*
 * Builds one shared Eyeshot ViewportLayout inside a static constructor, and the rest of the
 * program reaches it through the VPLayout field. The constructor runs once, on first access to the
 * class, and assembles one viewport with a rendered display mode, white background, orthographic
 * camera, navigation toolbar, grid, origin symbols and view cube. It then adds the viewport to the
 * layout, unlocks the layout, sets a Top view and rendered mode, initializes the viewports, and
 * shows and hides the layout on a temporary form.
 */
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Translators;
using devDept.Geometry;
using devDept.Graphics;
using SYTAREX.Services.Extensions;
using System.Drawing;
using System.Windows.Forms;
using D = devDept.Eyeshot;

namespace MathUtils.Geometry.Primitives
{
    public static class ViewportLayoutHack
    {
        /// <summary>
        /// Public mutable static field, assigned once by the static constructor.
        /// </summary>
        public static D.ViewportLayout VPLayout;
        static ViewportLayoutHack()
        {

            var displayMode = new DisplayModeSettingsRendered(true, edgeColorMethodType.EntityColor, Color.Black, 1f, 2f, silhouettesDrawingType.Always, false, shadowType.Realistic, null, false, false, 0.3f, realisticShadowQualityType.High);
            var background = new BackgroundSettings(backgroundStyleType.Solid, Color.White, Color.White, Color.White, 0.75, null);
            var camera = new Camera(new Point3D(0.0, 0.0, 50.0), 600.0, new Quaternion(0.0868240888334652, 0.150383733180435, 0.492403876506104, 0.852868531952443), projectionType.Orthographic, 50.0, 2, false);
            var zoomWindow = new ZoomWindowToolBarButton("Zoom Window", D.ToolBarButton.styleType.ToggleButton, true, true);
            var zoom = new ZoomToolBarButton("Zoom", D.ToolBarButton.styleType.ToggleButton, true, true);
            var pan = new PanToolBarButton("Pan", D.ToolBarButton.styleType.ToggleButton, true, true);
            var rotate = new RotateToolBarButton("Rotate", D.ToolBarButton.styleType.ToggleButton, true, true);
            var zoomFit = new ZoomFitToolBarButton("Zoom Fit", D.ToolBarButton.styleType.PushButton, true, true);
            
            // The toolbar holds zoom window, zoom, pan, rotate and zoom fit, which share one
            // positioning and visibility setup.
            var toolbar = new D.ToolBar(D.ToolBar.positionType.HorizontalTopCenter, false,
            new D.ToolBarButton[] { zoomWindow, zoom, pan, rotate, zoomFit});
            
            // A grid over −100..100 in X and Y with spacing 5, lying on the XY plane through the
            // origin.
            var axes = new Grid(new Point3D(-100.0, -100.0, 0.0), new Point3D(100.0, 100.0, 0.0), 5.0, new Plane(new Point3D(0.0, 0.0, 0.0), new Vector3D(0.0, 0.0, 1.0)), Color.FromArgb(127, 128, 128, 128), Color.FromArgb(127, 128, 128, 128), Color.FromArgb(127, 128, 128, 128), false, false, false, false, 10, 100, 5, Color.FromArgb(127, 90, 90, 90), Color.Transparent);
            
            var originSymbol = new OriginSymbol(10, originSymbolStyleType.Simple, new Font("Tahoma", 8.25f), Color.Black, Color.Red, Color.Green, Color.Blue, "Origin", "X", "Z", "Y", false);
            // Rotation uses the right mouse button, zoom uses middle with Shift, pan uses middle
            // with Control, and navigation uses the left button.
            var rotateSettings = new RotateSettings(new MouseButton(mouseButtonsZPR.Right, modifierKeys.None), 10.0, true, 1.0, rotationType.Trackball, rotationCenterType.WorldCenter, new Point3D(0.0, 0.0, 0.0));
            var zoomSettings = new ZoomSettings(new MouseButton(mouseButtonsZPR.Middle, modifierKeys.Shift), 25, true, zoomStyleType.CrossHair, false, 1.0, Color.DeepSkyBlue, D.Camera.perspectiveFitType.FrontView, false, 10);
            var panSettings = new PanSettings(new MouseButton(mouseButtonsZPR.Middle, modifierKeys.Control), 25, true);
            var navigationSettings = new NavigationSettings(D.Camera.navigationType.Examine, new MouseButton(mouseButtonsZPR.Left, modifierKeys.None), new Point3D(-1000.0, -1000.0, -1000.0), new Point3D(1000.0, 1000.0, 1000.0), 8.0, 50.0, 50.0);
            var originIcon = new CoordinateSystemIcon(new Font("Tahoma", 8.25f), Color.Black, Color.FromArgb(80, 80, 80), Color.FromArgb(80, 80, 80), Color.OrangeRed, "Origin", "X", "Z", "Y", true, coordinateSystemPositionType.BottomLeft, 37);
            var viewcubeIcon = new ViewCubeIcon(coordinateSystemPositionType.TopRight, true, Color.FromArgb(255, 69, 0), true, 300, "FRONT", "BACK", "LEFT", "RIGHT", "TOP", "BOTTOM", Color.FromArgb(240, 77, 77, 77), Color.FromArgb(240, 77, 77, 77), Color.FromArgb(240, 77, 77, 77), Color.FromArgb(240, 77, 77, 77), Color.FromArgb(240, 77, 77, 77), Color.FromArgb(240, 77, 77, 77), 'S', 'N', 'W', 'E', true, null, Color.White, Color.Black, 120, true, true, null, null, null, null, null, null);
	        
	        var manager = new D.Viewport.SavedViewsManager(8);
            
            // The only viewport, 300×300 at (0,0). It is given the Trimetric view type here, which
            // SetView later changes.
            var viewportLayout = new D.Viewport(new Point(0, 0), new Size(300, 300), background, camera, toolbar, new D.Legend[0], displayType.Rendered, true, false, false, false, new D.Grid[] { axes }, originSymbol, false, rotateSettings, zoomSettings, panSettings, navigationSettings, originIcon, viewcubeIcon, manager, viewType.Trimetric);
            
            VPLayout = new D.ViewportLayout();
            VPLayout.Viewports.Add(viewportLayout);
            // Unlock runs before the view is set and the viewports are initialized.
            VPLayout.Unlock("YOUR-EYESHOT-LICENSE-KEY");
            // Set after the viewport has been added, so this Top view follows the Trimetric type
            // passed to the viewport constructor.
            VPLayout.SetView(D.viewType.Top);
            VPLayout.DisplayMode = D.displayType.Rendered;
            // Called only after the viewport and the settings are in place.
            VPLayout.InitializeViewports();
            // The layout is cast to a Control and placed on a new form that is shown and then
            // hidden straight away. The form is kept only in this local variable and is not
            // disposed here.
            Form tempForm  = new Form();
            tempForm.Controls.Add((Control)VPLayout);
            tempForm.Show();
            tempForm.Hide();
        }
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using MiraRa;
using MiraRa.Utilities;
using TelmeTra;
using ZennoRia.UTObjects;

namespace ZennoRia.Modules.Visualizations
{
    /// <summary>
    /// A visualization computed from a probe's beam paths (each with its firing delay): the
    /// sound pressure field or the travelling wave. RequestRender makes it the one current
    /// visualization and runs _Run on a background worker; RenderComplete shows what _Run put in
    /// _myTempLayer over the drawing; Close takes it away. XMLElement records what it was made
    /// from, so the owner can tell when it no longer matches.
    /// </summary>
    public abstract class BeamPathVisualizationBase
    {
        /// <summary>
        /// A solid the field is computed in: its value grid (grid0), the grids built from it while
        /// computing, whether rays refract into it, and its entry surface.
        /// </summary>
        public class SolidGeometry
        {
            public InterpolationGrid grid0;
            public List<InterpolationGrid> grids = new List<InterpolationGrid>();
            public bool Refract;
            public esgGraphic interfaceObject;
        }

        protected ProbeBase _probe;
        protected Dictionary<BeamNodePath, double> _pathsAndDelays = new Dictionary<BeamNodePath, double>();
        protected double _probeFrequency;
        protected double _probeDiameter;
        /// <summary>
        /// Spacing of the value grids, mm.
        /// </summary>
        protected double _gridSize = 1;
        protected BackgroundWorkerHelper _worker;
        protected esgLayer _myTempLayer = new esgLayer("");
        private readonly List<esgGraphic> _shown = new List<esgGraphic>();

        public Dictionary<esgGraphic, SolidGeometry> SolidGeometries { get; } = new Dictionary<esgGraphic, SolidGeometry>();

        /// <summary>
        /// The owner's settings with this visualization's own, as they were at Setup.
        /// </summary>
        public XmlElement XMLElement { get; private set; }

        public void Setup(ProbeBase probe, float diameter, BeamNodePath path, Func<XmlDocument, XmlElement> buildOwnerXml)
        {
            Setup(probe, diameter, new Dictionary<BeamNodePath, double> { { path, 0 } }, buildOwnerXml);
        }

        public void Setup(ProbeBase probe, float diameter, Dictionary<BeamNodePath, double> pathsAndDelays, Func<XmlDocument, XmlElement> buildOwnerXml)
        {
            _probe = probe;
            _probeDiameter = diameter;
            _probeFrequency = probe.Transducer.Frequency;
            _pathsAndDelays = pathsAndDelays;

            var doc = new XmlDocument();
            XmlElement node = BuildXMLNode(doc);
            node.AppendChild(buildOwnerXml(doc));
            doc.AppendChild(node);
            XMLElement = node;
        }

        public virtual XmlElement BuildXMLNode(XmlDocument doc)
        {
            XmlElement node = doc.CreateElement("Visualization");
            node.SetAttribute("Type", GetType().Name);
            node.SetAttribute("Diameter", _probeDiameter.ToString(System.Globalization.CultureInfo.InvariantCulture));
            node.SetAttribute("GridSize", _gridSize.ToString(System.Globalization.CultureInfo.InvariantCulture));
            return node;
        }

        public abstract bool IsAnimation();

        /// <summary>
        /// The computation; runs on the background worker and ends with RenderComplete.
        /// </summary>
        public abstract void _Run();

        /// <summary>
        /// Makes this the current visualization and starts computing it. The field is computed in
        /// the piece, on a grid over its outline.
        /// </summary>
        public void RequestRender()
        {
            Controller._VisualizationManager.SetCurrent(this);

            SolidGeometries.Clear();
            var piece = Controller.Document.SubjectPiece;
            esgRectangle bounds = piece.BoundingRectangle();
            SolidGeometries[piece] = new SolidGeometry
            {
                grid0 = new InterpolationGrid(_gridSize, _gridSize, bounds, new Matrix2(), bounds.GetPolygon(1), 1),
                Refract = true,
                interfaceObject = null
            };

            _myTempLayer = new esgLayer("");
            _worker = new BackgroundWorkerHelper();
            _worker.ProgressChanged += (s, e) => Controller._VisualizationManager.ReportProgress(this, e.ProgressPercentage);
            _worker.DoWork += (s, e) => _Run();
            _worker.RunWorkerCompleted += (s, e) =>
            {
                if (e.Error != null) Controller.HandleException(e.Error);
            };
            _worker.RunWorkerAsync();
        }

        /// <summary>
        /// The grids last computed from the value grids, as pictures coloured on a rainbow palette
        /// whose range is symmetric about zero, so zero is its middle colour.
        /// </summary>
        protected List<esgGraphic> BuildGraphics()
        {
            var graphics = new List<esgGraphic>();
            if (SolidGeometries.Count == 0) return graphics;
            double bound = SolidGeometries.Values.Max(g => Math.Max(Math.Abs(g.grids.Last().MaxValue), Math.Abs(g.grids.Last().MinValue)));
            TemperaturePaletteService.Palette = new ESPalette(StandardPalettes.Rainbow);
            TemperaturePaletteService.MinValue = -(float)bound;
            TemperaturePaletteService.MaxValue = (float)bound;
            Func<double, System.Drawing.Color> colorF = x => TemperaturePaletteService.ValueColor((float)x);
            foreach (var geom in SolidGeometries.Values)
                graphics.Add(new InterpolationGridGraphic(geom.grids.Last(), colorF, 300, 300, false, true));
            return graphics;
        }

        /// <summary>
        /// Shows what is in _myTempLayer over the drawing, in place of what this visualization
        /// showed before, if it is still the current one.
        /// </summary>
        protected void RenderComplete()
        {
            Controller.View.Invoke(new Action(() =>
            {
                if (!IsActive()) return;
                var overlay = Controller.View.CadSurface.Layers.OverlayLayer;
                foreach (var g in _shown) overlay.Remove(g);
                _shown.Clear();
                _shown.AddRange(_myTempLayer);
                overlay.AddRange(_shown);
                Controller.View.CadSurface.RefreshDrawing();
            }));
        }

        public bool IsActive()
        {
            return Controller._VisualizationManager.IsCurrent(this);
        }

        /// <summary>
        /// Stops computing, takes the shown graphics away and stops being the current
        /// visualization.
        /// </summary>
        public virtual void Close()
        {
            if (_worker != null && _worker.IsBusy) _worker.CancelAsync();
            Controller._VisualizationManager.Remove(this);
            var overlay = Controller.View.CadSurface.Layers.OverlayLayer;
            foreach (var g in _shown) overlay.Remove(g);
            _shown.Clear();
            Controller.View.CadSurface.RefreshDrawing();
        }
    }
}

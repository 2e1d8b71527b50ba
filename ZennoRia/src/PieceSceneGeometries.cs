/*
 * Immutable data holders describing one piece's scene: its 2D material geometry, graphics in
 * background, middle and foreground groups for 2D plus a 3D list, ray-trace scenes and a scene
 * builder. Wrapper classes turn esgLayer and esgLayers into layers whose graphics each carry a
 * raytraceable flag. SceneGeometryWorkspace gathers a PieceSceneGeometries, the converted layers,
 * a defects layer and a zonal-targets layer, together with its own pair of ray-trace scenes. None
 * of the classes computes geometry; they store what their constructors receive, and only the layer
 * constructors convert the esg types.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Drawing;
using System.IO.Compression;
using System.Linq;
using MiraRa;
using MiraRa._3D;
using MiraRa._3D.RayTracing;
using MathUtils.Geometry;
using NDTLib;

namespace ZennoRia
{
    /// <summary>
    /// Graphics split into background, middle and foreground lists; AllStartingWithBackground
    /// yields them in that order.
    /// </summary>
    public class PieceGraphics
    {
        public PieceGraphics(
            ImmutableList<esgGraphic> Background,
            ImmutableList<esgGraphic> Middle,
            ImmutableList<esgGraphic>Foreground
            )
        {
            this.Background = Background;
            this.Middle = Middle;
            this.Foreground = Foreground;
        }
        public static readonly PieceGraphics Empty = new PieceGraphics(
            ImmutableList<esgGraphic>.Empty,
            ImmutableList<esgGraphic>.Empty,
            ImmutableList<esgGraphic>.Empty
            );
        public ImmutableList<esgGraphic> Background { get; }
        public ImmutableList<esgGraphic> Middle { get; }
        public ImmutableList<esgGraphic> Foreground { get; }

        /// <summary>
        /// A null argument means keep the current list, so a group cannot be cleared by passing
        /// null; pass ImmutableList&lt;esgGraphic&gt;.Empty instead. Example: With(Middle: list)
        /// keeps Background and Foreground and replaces only Middle.
        /// </summary>
        public PieceGraphics With(
            ImmutableList<esgGraphic> Background = null,
            ImmutableList<esgGraphic> Middle = null,
            ImmutableList<esgGraphic> Foreground = null
            )
            => new PieceGraphics(
            Background ?? this.Background,
            Middle ?? this.Middle,
            Foreground ?? this.Foreground
            );


        public IEnumerable<esgGraphic> AllStartingWithBackground => Background.Concat(Middle).Concat(Foreground);
    }

    public class PieceGeometry2D
    {
        /// <summary>
        /// BoundaryEsg is optional and stays null when omitted; the curves are stored as given,
        /// with no check that they agree with TotalBoundary.
        /// </summary>
        public PieceGeometry2D( SceneMaterial Material, IOpenCurve2D TopLine_cw, IOpenCurve2D BottomLine_cw, IClosedCurve2D TotalBoundary, esgGraphic BoundaryEsg = null)
        {
            this.Material = Material;
            this.TopLine_cw = TopLine_cw;
            this.BottomLine_cw = BottomLine_cw;
            this.TotalBoundary = TotalBoundary;
            this.BoundaryEsg = BoundaryEsg;
        }
            public SceneMaterial Material { get; }
            public IOpenCurve2D TopLine_cw { get; }
            public IOpenCurve2D BottomLine_cw { get; }
            public IClosedCurve2D TotalBoundary { get; }
            public esgGraphic BoundaryEsg { get; }
        }


    public class PieceSceneGeometries
    {
        /// <summary>
        /// The PieceGeometry argument is stored as BasicPieceMaterialGeometry; every other argument
        /// is stored under its own name.
        /// </summary>
        public PieceSceneGeometries(
            PieceGeometry2D PieceGeometry,
            PieceGraphics MainGraphics2D,
            PieceGraphics Details2D,
            ImmutableList<esgGraphic> MainGraphics3D,
            RayTraceScene2D RayTraceScene2D,
            RayTraceScene3D RayTraceScene3D,
            SceneBuilder3D Builder
            )
        {
            BasicPieceMaterialGeometry = PieceGeometry;
            this.MainGraphics2D = MainGraphics2D;
            this.MainGraphics3D = MainGraphics3D;
            this.Details2D = Details2D;
            this.RayTraceScene2D = RayTraceScene2D;
            this.RayTraceScene3D = RayTraceScene3D;
            this.Builder = Builder;
        }

        public PieceGeometry2D BasicPieceMaterialGeometry { get; }
        public SceneBuilder3D Builder { get; }
        public PieceGraphics MainGraphics2D { get; }
        public PieceGraphics Details2D { get; }
        public ImmutableList<esgGraphic> MainGraphics3D { get; }
        public RayTraceScene2D RayTraceScene2D { get; }
        public RayTraceScene3D RayTraceScene3D { get; }
    }



    public class SceneGeometryGraphic
    {
        public SceneGeometryGraphic(esgGraphic Graphic, bool Raytraceable)
        {
            this.Graphic = Graphic;
            this.Raytraceable = Raytraceable;
        }

        public bool Raytraceable { get; }
        public esgGraphic Graphic { get; }
    }
    public class SceneGeometryLayer
    {
        public SceneGeometryLayer(ImmutableList<SceneGeometryGraphic> Graphics, string Name, bool Visible)
        {
            this.Graphics = Graphics;
            this.Name = Name;
            this.Visible = Visible;
        }
        /// <summary>
        /// Each graphic of the source layer goes through Clone before buildGraphic sees it, so
        /// buildGraphic receives what Clone returns rather than the instance held by the layer;
        /// Name and Visible are taken from the layer.
        /// </summary>
        public SceneGeometryLayer(esgLayer layer, Func<esgGraphic,SceneGeometryGraphic> buildGraphic)
            : this(Graphics: layer.Select(g => buildGraphic(g.Clone())).ToImmutableList(), Name: layer.Name, Visible: layer.Visible)
        {
        }

        /// <summary>
        /// Gives every graphic of the layer the same raytraceable flag.
        /// </summary>
        public SceneGeometryLayer(esgLayer layer, bool setAllGraphicRaytracable)
            :this(layer, g=> new SceneGeometryGraphic(g, setAllGraphicRaytracable))
        {

        }
        static public readonly SceneGeometryLayer Empty = new SceneGeometryLayer(ImmutableList<SceneGeometryGraphic>.Empty, "Empty", false);

        public ImmutableList<SceneGeometryGraphic> Graphics { get; }

        /// <summary>
        /// Visible and Name are public fields, so unlike Graphics they can be reassigned after
        /// construction.
        /// </summary>
        public bool Visible;
        public string Name;
    }
    public class SceneGeometryLayers
    {
        public SceneGeometryLayers(ImmutableList<SceneGeometryLayer> Layers)
        {
            this.Layers = Layers;
        }
        /// <summary>
        /// The predicate runs once per graphic and receives the source layer and the value returned
        /// by Clone, not the graphic held in the layer.
        /// </summary>
        public SceneGeometryLayers(esgLayers layers, Func<esgLayer,esgGraphic,bool> raytraceable)
            : this(Layers: layers.Select(l=>new SceneGeometryLayer(l, g=>new SceneGeometryGraphic(g, raytraceable(l,g)) )).ToImmutableList())
        {
        }
        public ImmutableList<SceneGeometryLayer> Layers { get; }
    }

    /// <summary>
    /// RayTraceScene2D and RayTraceScene3D here are separate properties from those on PieceScene;
    /// the constructor stores both pairs without comparing them.
    /// </summary>
    public class SceneGeometryWorkspace
    {
        public SceneGeometryWorkspace(
            PieceSceneGeometries PieceScene,
            SceneGeometryLayers GeometryLayers,
            SceneGeometryLayer Defects,
            SceneGeometryLayer ZonalTargets,
            RayTraceScene2D RayTraceScene2D,
            RayTraceScene3D RayTraceScene3D)
        {
            this.PieceScene = PieceScene;
            this.GeometryLayers = GeometryLayers;
            this.Defects = Defects;
            this.ZonalTargets = ZonalTargets;
            this.RayTraceScene2D = RayTraceScene2D;
            this.RayTraceScene3D = RayTraceScene3D;
        }
        public PieceSceneGeometries PieceScene { get;  }
        public SceneGeometryLayers GeometryLayers { get; }
        public SceneGeometryLayer Defects { get;  }
        public SceneGeometryLayer ZonalTargets { get;  }
        public RayTraceScene2D RayTraceScene2D { get;  }
        public RayTraceScene3D RayTraceScene3D { get;  }
    }
}

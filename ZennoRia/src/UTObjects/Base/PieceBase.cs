/*
 * Abstract base for pieces whose subclasses render side, top and printer views into layers and
 * build 3D scenes for display or ray tracing. It keeps separate layer collections for side-view
 * and top-view geometry. It also provides a helper that turns a set of ray-traceable objects into
 * a scene, together with an ambient volume and the piece's material.
 */
using MiraRa._3D.RayTracing;
using MiraRa;
using MiraRa._3D;
using System.Collections.Immutable;
using System.Collections.Generic;
using SYTAREX.Services.Extensions;

namespace ZennoRia.UTObjects.Base
{
    public abstract class PieceBase : btBase
    {
        public abstract SceneBuilder3D GetSceneBuilder(bool forRayTrace);
        public abstract void RenderSideView(esgLayer Layer, bool simple = false);
        public abstract PieceSceneGeometries RenderScene();
        public abstract void RenderTopView(esgLayer Layer, bool minimizeSize);
        public abstract void RenderPrinterOutput(esgLayer Layer, bool ShowFront = true, bool ShowTop = true);

        public esgLayers SideViewGeometryLayers = new esgLayers();
        public esgLayers TopViewGeometryLayers = new esgLayers();

        protected PieceBase()
        {
        }

        public RayTraceScene3D BuildBasicRayTraceScene3D(IEnumerable<IRayTraceable> objects)
        {
            // The ambient volume takes the piece's own VelocityLong and VelocityShear values.
            AmbientVolume ambientVolume = new AmbientVolume(
                new esgGraphic()
                {
                    Name = "AmbientVolume",
                    VelocityLong = VelocityLong,
                    VelocityShear = VelocityShear,
                    RayTracePriority = -100000
                })
            { };

            // The pair dictionary maps each tuple yielded by Pairs to true, and the objects
            // sequence is enumerated once for the array and again for the pairs.
            return new RayTraceScene3D(ambientVolume, this.Material, objects.ToImmutableArray(), objects.Pairs<IRayTraceable>(false).ToImmutableDictionary(pair => (pair.Item1, pair.Item2), pair => true));

        }
    }
}

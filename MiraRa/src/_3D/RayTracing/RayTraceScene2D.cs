using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace MiraRa._3D.RayTracing
{
    /// <summary>
    /// What esgRayTrace traces a 2-D beam through: solid objects (bodies with an inside, bounded by
    /// graphics) and secondary graphics (single reflectors, fences, weld lines). Immutable; the
    /// With methods give new scenes.
    /// </summary>
    public class RayTraceScene2D
    {
        public static readonly RayTraceScene2D Empty =
            new RayTraceScene2D(ImmutableArray<ISceneSolidObject2D>.Empty, ImmutableArray<esgGraphic>.Empty);

        public ImmutableArray<ISceneSolidObject2D> SolidObjects { get; }

        public ImmutableArray<esgGraphic> SecondaryGraphics { get; }

        public RayTraceScene2D(ImmutableArray<ISceneSolidObject2D> solidObjects, ImmutableArray<esgGraphic> secondaryGraphics)
        {
            SolidObjects = solidObjects.IsDefault ? ImmutableArray<ISceneSolidObject2D>.Empty : solidObjects;
            SecondaryGraphics = secondaryGraphics.IsDefault ? ImmutableArray<esgGraphic>.Empty : secondaryGraphics;
        }

        /// <summary>
        /// A scene of plain graphics, with no solid objects.
        /// </summary>
        public static RayTraceScene2D From(IEnumerable<esgGraphic> graphics) =>
            new RayTraceScene2D(ImmutableArray<ISceneSolidObject2D>.Empty, graphics.ToImmutableArray());

        /// <summary>
        /// The scene with one more secondary graphic.
        /// </summary>
        public RayTraceScene2D With(esgGraphic graphic) => new RayTraceScene2D(SolidObjects, SecondaryGraphics.Add(graphic));

        /// <summary>
        /// The scene with every graphic for which <paramref name="keep"/> is false taken out; a solid
        /// object goes when its own graphic goes.
        /// </summary>
        public RayTraceScene2D WithAnyRemoved(Func<esgGraphic, bool> keep) =>
            new RayTraceScene2D(
                SolidObjects.Where(o => keep(o.UnderlyingEsg)).ToImmutableArray(),
                SecondaryGraphics.Where(keep).ToImmutableArray());

        /// <summary>
        /// Every graphic a ray can hit, each with the solid object it bounds (null for a secondary
        /// graphic). Without <paramref name="includeSolidObjects"/> only the secondary graphics.
        /// </summary>
        public IEnumerable<(esgGraphic graphic, ISceneSolidObject2D solidObject)> AllGraphicsWithOptionalObj(bool includeSolidObjects = true)
        {
            if (includeSolidObjects)
                foreach (var obj in SolidObjects)
                    foreach (var boundary in obj.Boundaries)
                        yield return (boundary, obj);
            foreach (var g in SecondaryGraphics)
                yield return (g, null);
        }

        /// <summary>
        /// Each solid object's own closed graphic, then the secondary graphics. Without
        /// <paramref name="includeSolidObjects"/> only the secondary graphics.
        /// </summary>
        public IEnumerable<esgGraphic> AllGraphics(bool includeSolidObjects = true) =>
            (includeSolidObjects ? SolidObjects.Select(o => o.UnderlyingEsg) : Enumerable.Empty<esgGraphic>()).Concat(SecondaryGraphics);
    }
}

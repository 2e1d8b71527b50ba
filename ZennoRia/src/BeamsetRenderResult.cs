/*
 * Immutable result containers for rendered graphics. Each result holds three groups: a locked
 * list, editable graphics keyed to the callback that edits them, and graphics still being produced
 * by tasks, each paired with a GraphicInsertionRule. Results start from the From overloads or
 * Empty and are combined with WithLockedGraphics or MergeWith. Each of those returns a new
 * instance and leaves the receiver unchanged.
 */
using MiraRa;
using NDTLib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Immutable;
using MathNet.Numerics.Optimization;
using MiraRa._3D;
using OneOf;
using System.IO.Compression;
using MathUtils.Geometry;
using MathUtils;
using MathNet.Numerics.Statistics;
using MathNet.Numerics.Interpolation;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Threading.Tasks;

namespace ZennoRia
{
    /// <summary>
    /// Holds a Where value together with the graphic it refers to; the class itself only stores the
    /// pair and does not interpret it.
    /// </summary>
    public class GraphicInsertionRule
    {
        public GraphicInsertionRule(Where rule,esgGraphic graphic)
        {
            Rule = rule;
            Graphic = graphic;
        }

        public enum Where
        {
            AtStart,BeforeGraphic,AfterGraphic,AtEnd
        }

        public Where Rule { get; }
        public esgGraphic Graphic { get; }
    }
    public class BeamsetRenderResult
    {
        public BeamsetRenderResult(ImmutableList<esgGraphic> LockedGraphics, ImmutableDictionary<esgGraphic, Action<esgGraphic>> EditableGraphics, ImmutableDictionary<Task<esgGraphic>, GraphicInsertionRule> DelayedGraphics)
        {
            this.LockedGraphics = LockedGraphics;
            this.EditableGraphics = EditableGraphics;
            this.DelayedGraphics = DelayedGraphics;
        }

        /// <summary>
        /// These empty collections are declared above Empty because static field initializers run
        /// in textual order; if they were moved below it, Empty would be built from null
        /// collections.
        /// </summary>
        static ImmutableList<esgGraphic> EmptyList = ImmutableList<esgGraphic>.Empty;
        static ImmutableDictionary<esgGraphic, Action<esgGraphic>> EmptyDict = ImmutableDictionary<esgGraphic, Action<esgGraphic>>.Empty;
        static ImmutableDictionary<Task<esgGraphic>, GraphicInsertionRule> EmptyDelayedList = ImmutableDictionary<Task<esgGraphic>, GraphicInsertionRule>.Empty;

        public ImmutableList<esgGraphic> LockedGraphics { get; }
        public ImmutableDictionary<esgGraphic, Action<esgGraphic>> EditableGraphics { get; }
        public ImmutableDictionary<Task<esgGraphic>, GraphicInsertionRule> DelayedGraphics { get; }



        /// <summary>
        /// Locked graphics come first in list order, followed by the editable keys in the
        /// dictionary's enumeration order, which follows hashing rather than insertion order.
        /// </summary>
        public IEnumerable<esgGraphic> AllGraphics => LockedGraphics.Concat(EditableGraphics.Keys);

        public BeamsetRenderResult WithLockedGraphics(IEnumerable<esgGraphic> graphics)
            => new BeamsetRenderResult(LockedGraphics.AddRange(graphics), EditableGraphics, DelayedGraphics);
        /// <summary>
        /// The locked lists are concatenated with this instance's entries first. For both
        /// dictionaries, AddRange throws if other repeats a key with a different value, while an
        /// identical key-value pair is accepted.
        /// </summary>
        public BeamsetRenderResult MergeWith(BeamsetRenderResult other)
            => new BeamsetRenderResult(LockedGraphics.AddRange(other.LockedGraphics), EditableGraphics.AddRange(other.EditableGraphics), DelayedGraphics.AddRange(other.DelayedGraphics));

        /// <summary>
        /// Each overload copies its inputs into new immutable collections, so later changes to the
        /// caller's list or dictionary do not reach the result; the parts an overload omits default
        /// to the shared empty dictionaries.
        /// </summary>
        public static BeamsetRenderResult From(IEnumerable<esgGraphic> locked, IDictionary<esgGraphic, Action<esgGraphic>> editable, IDictionary<Task<esgGraphic>, GraphicInsertionRule> delayed)
            => new BeamsetRenderResult(locked.ToImmutableList(),editable.ToImmutableDictionary(), delayed.ToImmutableDictionary());
        public static BeamsetRenderResult From(IEnumerable<esgGraphic> locked, IDictionary<esgGraphic, Action<esgGraphic>> editable)
            => new BeamsetRenderResult(locked.ToImmutableList(), editable.ToImmutableDictionary(), EmptyDelayedList);
        public static BeamsetRenderResult From(IEnumerable<esgGraphic> locked)
            => new BeamsetRenderResult(locked.ToImmutableList(), EmptyDict, EmptyDelayedList);

        public static BeamsetRenderResult Empty = new BeamsetRenderResult(EmptyList, EmptyDict, EmptyDelayedList);
    }
}

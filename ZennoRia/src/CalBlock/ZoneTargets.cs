/*
 * Keeps ZoneTarget entries in seven separate category lists and offers a merged view keyed by each
 * target's Name. Every list starts empty and can be replaced whole through its property.
 * AllTargets reads all seven lists each time it is called, so it reflects their current contents.
 */
using System.Collections.Generic;

namespace ZennoRia.CalBlock
{
    public class ZoneTargets
    {
        /// <summary>
        /// The setters store the caller's list reference rather than a copy, so later changes to
        /// that list appear here and in AllTargets.
        /// </summary>
        public List<ZoneTarget> CapNotches
        {
            get { return _capNotches; }
            set { _capNotches = value; }
        }
        public List<ZoneTarget> RootNotches
        {
            get { return _rootNotches; }
            set { _rootNotches = value; }
        }
        public List<ZoneTarget> Volumetrics
        {
            get { return _volumetrics; }
            set { _volumetrics = value; }
        }
        public List<ZoneTarget> VolumetricRoots
        {
            get { return _volumetricRoots; }
            set { _volumetricRoots = value; }
        }
        public List<ZoneTarget> HotPasses
        {
            get { return _hotPasses; }
            set { _hotPasses = value; }
        }
        public List<ZoneTarget> Fills
        {
            get { return _fills; }
            set { _fills = value; }
        }
        public List<ZoneTarget> RootFills
        {
            get { return _rootFills; }
            set { _rootFills = value; }
        }

        /// <summary>
        /// Builds a new dictionary on every read, so changes to it do not alter the lists.
        /// Dictionary.Add throws ArgumentException if two targets share a Name, even across
        /// categories, and ArgumentNullException on a null Name. A list set to null throws
        /// NullReferenceException here.
        /// </summary>
        public Dictionary<string, ZoneTarget> AllTargets
        {
            get
            {
                var dict = new Dictionary<string, ZoneTarget>();
                foreach (var target in _capNotches)
                    dict.Add(target.Name, target);
                foreach (var target in _rootNotches)
                    dict.Add(target.Name, target);
                foreach (var target in _volumetrics)
                    dict.Add(target.Name, target);
                foreach (var target in _volumetricRoots)
                    dict.Add(target.Name, target);
                foreach (var target in _fills)
                    dict.Add(target.Name, target);
                foreach (var target in _rootFills)
                    dict.Add(target.Name, target);
                foreach (var target in _hotPasses)
                    dict.Add(target.Name, target);

                return dict;
            }
        }

        /// <summary>
        /// The fields start as empty lists, so AllTargets returns an empty dictionary on a fresh
        /// instance.
        /// </summary>
        private List<ZoneTarget> _capNotches = new List<ZoneTarget>();
        private List<ZoneTarget> _rootNotches = new List<ZoneTarget>();
        private List<ZoneTarget> _volumetrics = new List<ZoneTarget>();
        private List<ZoneTarget> _volumetricRoots = new List<ZoneTarget>();
        private List<ZoneTarget> _hotPasses = new List<ZoneTarget>();
        private List<ZoneTarget> _fills = new List<ZoneTarget>();
        private List<ZoneTarget> _rootFills = new List<ZoneTarget>();
    }
}

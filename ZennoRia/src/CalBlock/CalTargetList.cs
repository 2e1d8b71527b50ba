/*
 * Keeps standard targets in display order, moves one entry a single slot at a time, and reports
 * whether a target is at either end.
 */
namespace ZennoRia.CalBlock
{
    using System.Collections.Generic;

    class CalTargetList : List<StandardTarget>
    {
        /// <summary>
        /// Move target one slot up in the list.
        /// </summary>
        public void MoveTargetUp(StandardTarget target)
        {
            int idx = IndexOf(target);
            if(Count > 1 && idx > 0)
            {
                Remove(target);
                Insert(idx - 1, target);
            }
        }

        public void MoveTargetDown(StandardTarget target)
        {
            int idx = IndexOf(target);
            if (Count > 1 && idx < Count - 1)
            {
                // Example: moving A in [A, B, C] gives idx 0; Remove leaves [B, C] and Insert at 1
                // gives [B, A, C].
                Remove(target);
                Insert(idx + 1, target);
            }
        }

        public bool IsFirst(StandardTarget target)
        {
            if (Count < 1) return false;
            // The object casts force a reference comparison, ignoring any == overload; an empty
            // list returns false.
            return (object)this[0] == (object)target;
        }

        public bool IsLast(StandardTarget target)
        {
            if (Count < 1) return false;
            return (object)this[Count - 1] == (object)target;
        }
    }
}

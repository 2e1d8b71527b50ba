/*
 * Sweeps a window of fixed length along a line over items that each span a start and an end value,
 * and reports the window's contents after every step. The window begins at [0, windowLength] and
 * jumps to whichever comes first, the next item start reaching the window start or the next item
 * end reaching the window end. Each yielded step carries the current items with their overlap
 * length, plus the items inserted and removed in that step. The method is a lazy iterator, so
 * nothing runs until enumeration, and values is enumerated twice.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MathUtils
{
  public static class MovingWindowHelpers
  {
    public static IEnumerable<(List<(T, double, double, double)>, List<T>, List<T>)> MovingWindow<T>(IEnumerable<T> values, Func<T, double> start, Func<T, double> end, double windowLength)
    {
      // byStart and byEnd hold the same items sorted by start and by end; startIdx, endIdx and
      // lastRemovedIdx are cursors into them marking the last start, end and removal already
      // consumed.
      var byStart = values.Select(x => (x, start(x), end(x))).OrderBy(x => x.Item2).ToList();
      var byEnd = values.Select(x => (x, start(x), end(x))).OrderBy(x => x.Item3).ToList();

      var N = byStart.Count;

      var startPos = 0.0;
      var endPos = 0.0 + windowLength;

      var startIdx = 0; // put the first window, stuff that intersects it
      // -1 if no item ends before the first window end.
      var endIdx = Enumerable.Range(0, N).Where(i => byEnd.ElementAt(i).Item3 < endPos).DefaultIfEmpty(-1).Last();

      // Items starting before windowLength belong to the first window; the insertion loop below
      // skips such starts so they are not added twice.
      var curr = byStart.TakeWhile(x => x.Item2 < endPos).ToList(); // assume overlap starts at 0

      var lastRemovedIdx = -1;

      // With empty input, Last() throws on the first enumeration.
      var lastPos = byEnd.Last().Item3;

      while (endIdx < N && endPos <= lastPos)
      {
        var inserted = new List<T>();
        var removed = new List<T>();

        if (startIdx >= N - 1 && endIdx >= N - 1) yield break;
        // With no later start left, the end step wins.
        var toAddedStart = startIdx < N - 1 ? byStart.ElementAt(startIdx + 1).Item2 - startPos : double.PositiveInfinity;
        var toAddedEnd = endIdx < N - 1 ? byEnd.ElementAt(endIdx + 1).Item3 - endPos : toAddedStart * 10;

        // Example: window [0, 3], next start 1 and next end 5 give distances 1 and 2, so the
        // window moves to [1, 4]; ties go to the start step.
        if (toAddedStart <= toAddedEnd)
        {
          startPos = byStart.ElementAt(startIdx + 1).Item2;
          endPos = startPos + windowLength;
        }
        else
        {
          endPos = byEnd.ElementAt(endIdx + 1).Item3;
          startPos = endPos - windowLength;
        }

        // Consumes every item sharing this start, so duplicate starts are handled in one step.
        while (startIdx < N - 1 && byStart.ElementAt(startIdx + 1).Item2 == startPos)
        {
          startIdx++;
          if (byStart.ElementAt(startIdx).Item2 < windowLength) continue;
          inserted.Add(byStart.ElementAt(startIdx).Item1);
          curr.Add(byStart.ElementAt(startIdx));
        }

        // Consumes every item end equal to the new window end, so duplicate ends are handled in
        // one step.
        while (endIdx < N - 1 && byEnd.ElementAt(endIdx + 1).Item3 == endPos)
        {
          endIdx++;
        }

        // Items whose end is at or before the window start leave the current set.
        while (lastRemovedIdx + 1 < N && byEnd.ElementAt(lastRemovedIdx + 1).Item3 <= startPos)
        {
          lastRemovedIdx++;
          removed.Add(byEnd.ElementAt(lastRemovedIdx).Item1);
          curr.Remove(byEnd.ElementAt(lastRemovedIdx));
        }

        // calc overlap of curr
        Func<double, double, double> currOverlap =
          (a, b) => b - a - Math.Max(0, startPos - a) - Math.Max(0, b - endPos);

        // Overlap is the item length minus the parts outside the window: window [2, 5] and item
        // [1, 4] give 3 - 1 - 0 = 2.
        var curr2 = curr.Select(x => (x.Item1, x.Item2, x.Item3, currOverlap(x.Item2, x.Item3))).ToList();

        yield return (curr2, inserted, removed);
      }
    }
  }
}

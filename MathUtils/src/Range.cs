/*
 * Provides one-dimensional interval helpers: an overlap test and three ways to place count evenly
 * spaced values between start and end. The enum documents the three layouts in diagrams; none of
 * the methods here takes it as an argument.
 */
using System;

namespace MathUtils
{
  public static class Range
  {
    public enum RegularIntervalType
    {
      /// <summary>
      ///     Start: A, End: B
      ///       0     1     2    3    4
      /// |-----|-----|-----|-----|-----|
      /// A                             B
      /// </summary>
      StartAndEnd,
      /// <summary>
      ///     Start: A, End: B
      ///          0        1        2
      /// |--------|--------|--------|
      /// A                         B
      /// </summary>
      ChopIntoNPiecesOfTheSameSize,
      /// <summary>
      ///     Start: A, End: B
      ///     0   1   2   3   4
      /// |-|  |-|  |-|  |-|  |-|
      /// A                     B
      /// </summary>
      StartAndEndPiecesHalfTheSize
    }

    /// <summary>
    /// Treats ranges as closed, so touching ends count: (0, 1) and (1, 2) intersect because
    /// maxStart 1 is not above minEnd 1; each tuple is read as (start, end).
    /// </summary>
    public static bool RangesIntersect((double, double) r1, (double, double) r2)
    {
      var maxStart = Math.Max(r1.Item1, r2.Item1);
      var minEnd = Math.Min(r1.Item2, r2.Item2);

      if (maxStart > minEnd) return false;
      else return true;
    }

    /// <summary>
    /// Includes both ends, so count must be at least 2: start 0, end 10 and count 5 give 0, 2.5, 5,
    /// 7.5, 10.
    /// </summary>
    public static double[] RegularIntervals_StartAndEnd(double start, double end, int count)
    {
      if (count < 2)
        throw new ArgumentException();

      var result = new double[count];
      var totalSize = end - start;
      var pieceSize = totalSize / (count - 1);

      for (var i = 0; i < count; i++)
        result[i] = start + i * pieceSize;

      return result;
    }

    /// <summary>
    /// Splits the range into count + 1 gaps and returns only the interior points: start 0, end 10
    /// and count 4 give 2, 4, 6, 8.
    /// </summary>
    public static double[] RegularIntervals_NoStartAndEnd(double start, double end, int count)
    {
      if (count < 1)
        throw new ArgumentException();

      var result = new double[count];
      var totalSize = end - start;
      var pieceSize = totalSize / (count + 1);

      var first = start + pieceSize;

      for (var i = 0; i < count; i++)
        result[i] = first + i * pieceSize;

      return result;
    }
    
    /// <summary>
    /// Returns the centres of count equal pieces, so the outer gaps are half a piece: start 0, end
    /// 10 and count 5 give 1, 3, 5, 7, 9.
    /// </summary>
    public static double[] RegularIntervals_StartAndEndHalfSize(double start, double end, int count)
    {
      if (count < 1)
        throw new ArgumentException();

      var result = new double[count];
      var totalSize = end - start;
      var pieceSize = totalSize / (count);

      var first = start + pieceSize / 2;

      for (var i = 0; i < count; i++)
        result[i] = first + i * pieceSize;

      return result;
    }
  }
}

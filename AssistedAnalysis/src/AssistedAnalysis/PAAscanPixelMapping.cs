/*
 * Builds a two-way lookup between the pixels of a 2D grid and the samples along a set of beams.
 * The constructor keeps only beams with more than one sample as valid. It then runs either a
 * single-beam pass or a multi-beam pass, and both fill the same three arrays. Per pixel,
 * BeamIndices and SampleIndices hold the owning beam and sample, or -1 when the pixel is too far
 * from any beam. Per beam sample, BeamAndSampleIndexToPixelIndex holds the single nearest mapped
 * pixel. The multi-beam pass gets its per-pixel answers from GetClosestIndices, which projects a
 * point onto each beam and converts the distance from the gate point into a rounded sample index.
 */
using SYTAREX.Services;
using SYTAREX.Services.Extensions;
using MathUtils;
using MathUtils.Geometry;
using MathUtils.Geometry.Primitives;
using MoreLinq;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading.Tasks;

namespace AssistedAnalysis
{
  public class PAAscanPixelMapping
  {
    /// <summary>
    /// Leaves every array property null and both ImmutableArrays default, so nothing can be looked
    /// up on an instance built this way.
    /// </summary>
    public PAAscanPixelMapping() { }
    public PAAscanPixelMapping( ImmutableArray<PAScanBeam2D> Beams,GridVolume Grid  )
    {
      this.Beams = Beams;

      // A beam needs at least two samples to count as valid, because the single-beam pass derives
      // its sample spacing from the first two sample points.
      ValidBeamsIndices = Beams.IndicesWhere( b => b.SampleCount>1 ).ToImmutableArray();
      // Beams must be non-empty, because Max throws on an empty sequence; the longest beam sets
      // the second dimension of the reverse map.
      int maxSampleLength = Beams.Max( b => b.SampleCount );

      // This array is indexed by position in Beams, not by position in ValidBeamsIndices, so rows
      // for invalid beams exist but are only filled by the multi-beam pass.
      BeamAndSampleIndexToPixelIndex = new VPoint2I[ Beams.Length, maxSampleLength ];      
      BeamIndices = new int[ Grid.XPositions.Length, Grid.YPositions.Length ];
      SampleIndices = new int[ Grid.XPositions.Length, Grid.YPositions.Length ];
      {
        // Zero valid beams also go to DoSeveralBeams, which then marks every pixel as unmapped.
        if (ValidBeamsIndices.Length == 1)
          DoSingleBeam( Grid,maxSampleLength );
        else
          DoSeveralBeams(Grid,maxSampleLength);

      }
      

    }

    /// <summary>
    /// Tests each pixel against one beam by its distance from the beam origin, with no ray
    /// projection.
    /// </summary>
    private void DoSingleBeam( GridVolume Grid,int maxSampleLength  )
    {
      int beamIndex = ValidBeamsIndices.First();
      var beam = Beams[ beamIndex ];
      VPoint2D[] sampePoints_mm = beam.SamplePoints_mm();
      VPoint2D origin = beam.Origin_mm;
      // Only one beam is tracked here, so the best-distance table has a single row, while the
      // reverse map is written at the beam's real index.
      double[,] closestPixelIndexDistance = new double[ 1, maxSampleLength ];
      for ( int s = 0; s < maxSampleLength; s++ )
      {        
        closestPixelIndexDistance[ 0, s ] = double.MaxValue;
        BeamAndSampleIndexToPixelIndex[ beamIndex, s ] = new VPoint2I( -1, -1 );
      }
      // The acceptance radius is ten sample spacings; for example, samples 0.5 mm apart give 5 mm.
      double maxXYRes_mm = ( sampePoints_mm[1] - sampePoints_mm[0] ).Length * 10;     

      for ( int iX = 0; iX < Grid.XPositions.Length; iX++ )
        for ( int iY = 0; iY < Grid.YPositions.Length; iY++ )
        {
          VPoint2D pixelPoint = Grid.PixelToWorld2D( iX, iY );

          double pixDist = (origin-pixelPoint).Length;
          // The pixel's range from the origin picks the sample, so all pixels on an arc around the
          // origin compete for the same sample.
          int closestSampleIndex = beam.SampleIndex_DistanceFromOrigin( pixDist, false );
          if ( closestSampleIndex >= 0 )
            if ( closestSampleIndex < sampePoints_mm.Length )
            {

              // The range test alone would accept pixels far off the beam's line, so the pixel is
              // also checked against the chosen sample point itself.
              double dist = (pixelPoint- sampePoints_mm[ closestSampleIndex ] ).Length;

              if ( closestSampleIndex < sampePoints_mm.Length && dist < maxXYRes_mm )
              {
                // With one beam all results go to the row and beam index of that beam's
                // position in Beams.
                BeamIndices[ iX, iY ] = beamIndex;
                SampleIndices[ iX, iY ] = closestSampleIndex;

                
                // Several pixels can map to one sample; the reverse map keeps the one nearest the
                // sample point.
                if ( dist < closestPixelIndexDistance[ 0, closestSampleIndex ] )
                {
                  BeamAndSampleIndexToPixelIndex[ beamIndex, closestSampleIndex ] = new VPoint2I( iX, iY );
                  closestPixelIndexDistance[ 0, closestSampleIndex ] = dist;
                }
              }
              else
              {
                BeamIndices[ iX, iY ] = -1;
                SampleIndices[ iX, iY ] = -1;
              }
            }
            else
            {
              BeamIndices[ iX, iY ] = -1;
              SampleIndices[ iX, iY ] = -1;
            }
          else
          {
            BeamIndices[ iX, iY ] = -1;
            SampleIndices[ iX, iY ] = -1;
          }
        }
    }
    private void DoSeveralBeamsByMidlines(GridVolume grid, int maxSampleLength)
    {

      DateTime t0 = DateTime.Now;
      var segsByBeamIndex = Beams.Select(b => b.GateSegment()).ToArray();

      var rays = Beams.Select(b => b.GateRay_mm).ToArray();

      var sortedSegsByLength = ValidBeamsIndices.Select(i => (i, segsByBeamIndex[i])).OrderBy(x => x.Item2.StartPoint.X).ToList();


      var leftNeighbour = new int[Beams.Length];
      var rightNeihbour = new int[Beams.Length];
      for (int i = 0; i < sortedSegsByLength.Count; i++)
      {
        leftNeighbour[i] = i == 0 ? -1 : sortedSegsByLength[i-1].Item1;
        rightNeihbour[i] = i == sortedSegsByLength.Count - 1 ? -1 : sortedSegsByLength[i + 1].Item1;
      }
      var allSegs = sortedSegsByLength.ConsecutivePairs(false).SelectMany(pair =>
       {
         var seg1 = (pair.Item1.Item1, pair.Item1.Item1, segsByBeamIndex[pair.Item1.Item1], true);
         var seg2 = (pair.Item1.Item1, pair.Item2.Item1, new LineSegment2D((pair.Item1.Item2.StartPoint + pair.Item2.Item2.StartPoint) / 2, (pair.Item1.Item2.EndPoint + pair.Item2.Item2.EndPoint) / 2), false);
         return new[] { seg1, seg2 };
       }).ToList();
      var first = allSegs[0];
      var last = allSegs.Last();
      allSegs.Add((last.Item2, last.Item2, segsByBeamIndex[last.Item2], true));
      var avgSampleSpacing = allSegs.ConsecutivePairs(false).Average((pair) => pair.Item1.Item3.StartPoint.Distance(pair.Item2.Item3.StartPoint));
      var avgSampleSpacing2 = allSegs.ConsecutivePairs(false).Average((pair) => pair.Item1.Item3.EndPoint.Distance(pair.Item2.Item3.EndPoint));

      allSegs.Insert(0, (-1, first.Item1, new LineSegment2D(first.Item3.StartPoint + first.Item3.NormalRightVec * avgSampleSpacing, first.Item3.EndPoint + first.Item3.NormalRightVec * avgSampleSpacing2), false));
      var last2 = allSegs.Last();
      allSegs.Add((last2.Item2, -1, new LineSegment2D(last2.Item3.StartPoint + last2.Item3.NormalLeftVec * avgSampleSpacing, last2.Item3.EndPoint + last2.Item3.NormalLeftVec * avgSampleSpacing2), false));

      foreach ( int iY in grid.YIndices)
      {
        double y = grid.YPositions[iY];
        var intersections = allSegs.SelectWhere((seg, i) =>
        {
          bool isIntersect = MathUtils.Geometry.Intersect2D.InfiniteLine_HorizontalLine(seg.Item3.ToInfiniteLine(), y, out double x);
          return (isIntersect, (i, x, grid.WorldToPixel_X(x)));
        }).ToList();
        int lastXIndex = 0;

        foreach (var (beamIndex, interXpos, xIndex) in intersections)
        {
          var (idx, _, _, _) = allSegs[beamIndex];
          if (idx == -1)
          {
            while (lastXIndex < xIndex)
            {
              SampleIndices[lastXIndex, iY] = BeamIndices[lastXIndex, iY] = -1;
              lastXIndex++;
            }
            continue;
          }
          var seg = segsByBeamIndex[idx];

          while (lastXIndex < xIndex )
          {
            double pixelPos_x = grid.XPositions[lastXIndex];
            var pixel = new VPoint2D(pixelPos_x, y);

            var closestPoint = seg.ClosestPointTo(pixel);
            int distanceFromOriginIndex = distanceFromOriginToClosestSampleIndex(idx, closestPoint);
            if (distanceFromOriginIndex == -1)
            {
              SampleIndices[lastXIndex, iY] = BeamIndices[lastXIndex, iY] = -1;
            } else
            {
              BeamIndices[lastXIndex, iY] = idx;
              SampleIndices[lastXIndex, iY] = distanceFromOriginIndex;
            }
            lastXIndex++;
          }
        }
        for (int iX = lastXIndex; iX < grid.XPositions.Length; iX++)
        {
          SampleIndices[iX, iY] = BeamIndices[iX, iY] = -1;

        }
      }

      var t1 = DateTime.Now - t0;
      var d = t1.TotalSeconds;
      int distanceFromOriginToClosestSampleIndex(int beamIndex, VPoint2D pointOnBeam)
      {
        var beam = Beams[beamIndex];
        var seg = segsByBeamIndex[beamIndex];
        int unclampedIdx = (int)Math.Round(seg.StartPoint.Distance(pointOnBeam) / beam.SampleResolution_mm);
        if (unclampedIdx >= beam.SampleCount)
          return -1;
        var deltaPoint = pointOnBeam - seg.StartPoint;
        if(deltaPoint.Dot(seg.StartTangent)<0) 
          return -1;
        return unclampedIdx;
      }

    }



    private void DoSeveralBeams( GridVolume Grid,int maxSampleLength )
    {
      // Only consecutive entries of ValidBeamsIndices are compared, and a pair counts when the
      // beam angles differ by less than 3 degrees after wrapping. For example, 359° and 1° give
      // -358°, which wraps to 2° and qualifies. Each pair is stored in both orders so lookups do
      // not depend on direction.
      var areNeighbouring = Enumerable.ToHashSet(ValidBeamsIndices.ConsecutivePairs(false).Where(pair =>
      {
        var refAngle = Angle.FromDegrees(Beams[pair.Item1].Angle_deg);
        var deltaAngle = Angle.FromDegrees(Beams[pair.Item2].Angle_deg) - refAngle;
        deltaAngle = deltaAngle.ToPlusMinus180;
        if (Math.Abs(deltaAngle.Degrees) < 3)
          return true;
        return false;
      }).SelectMany(pair=> new[] { (pair.Item1, pair.Item2), (pair.Item2, pair.Item1)}));


      // The neighbour lists only consider indices one below and one above, so a qualifying pair
      // whose indices are further apart in Beams never appears in them.
      var neighbours = EnumerableExtensions.Range(Beams.Length,0).Select(i =>
      {
        if ( areNeighbouring.Contains((i, i - 1)))
        {
          if (areNeighbouring.Contains((i, i + 1)))
            return new[] { i - 1, i + 1 };
          return new[] { i - 1 };
        }else
        {
          if (areNeighbouring.Contains((i, i + 1)))
            return new[] { i + 1 };
          return new int[] { };
        }

      }).ToList();


      // Every row starts at (-1,-1) and an infinite distance, so unmapped samples, including those
      // past a shorter beam's length, read as (-1,-1).
      var ClosestPixelIndexDistance = new double[ Beams.Length, maxSampleLength ];
      for ( int i = 0; i < Beams.Length; i++ )
      {
        for ( int s = 0; s < maxSampleLength; s++ )
        {

          ClosestPixelIndexDistance[ i, s ] = double.MaxValue;
          BeamAndSampleIndexToPixelIndex[ i, s ] = new VPoint2I( -1, -1 );
        }
      }
      if ( ValidBeamsIndices.Length == 0 )
      {
        for ( int iX = 0; iX < Grid.XPositions.Length; iX++ )
          for ( int iY = 0; iY < Grid.YPositions.Length; iY++ )
            BeamIndices[ iX, iY ] = SampleIndices[ iX, iY ] = -1;
        return;
      }
      // The acceptance radius here is twice the coarser grid spacing; for example, spacings of 0.2
      // and 0.5 mm give 1.0 mm.
      double maxXYRes_mm = (Math.Max(Grid.XSpacing,Grid.YSpacing))*2;

      var t0  = DateTime.Now;
      // Columns are processed in parallel, and each iteration writes only its own iX column of
      // BeamIndices and SampleIndices.
      Parallel.For( 0, Grid.XPositions.Length, ( iX ) =>
        {
          double x = Grid.XPositions[iX];

          for ( int iY = 0; iY < Grid.YPositions.Length; iY++ )

          {
            double y = Grid.YPositions[ iY ];


            VPoint2D closestPoint = new VPoint2D(x,y);
            (int beamIndex,int beamSampleIndex, VPoint2D Point ) closestIndices = GetClosestIndices(closestPoint);

            int clostestIndex = closestIndices.beamIndex;
            int closestSampleIndex = closestIndices.beamSampleIndex;
            var clostestBeam= Beams[clostestIndex];
            double dist_pixel_to_beam = closestIndices.Point.Distance(closestPoint);

            var neighbourIndices = neighbours[clostestIndex];

            // GetClosestIndices rejects samples behind the gate but does not check the upper end,
            // so that check happens here.
            bool closestIndexIsValid = closestSampleIndex >= 0 && closestSampleIndex < clostestBeam.SampleCount;
            var deltaPixel = closestIndices.Point - closestPoint;

            bool pixelIsCloseBeam =   dist_pixel_to_beam < maxXYRes_mm;
            var otherClosest = GetClosestIndicesOfSecondClosestBeam(closestPoint, neighbourIndices);
            // The dot product is negative when the nearest neighbouring beam lies on the opposite
            // side of the pixel from the closest beam. That means the pixel sits between two
            // nearly parallel beams, and it is then kept at any distance so the gap between them
            // is filled.
            bool pixelIsCloseNeighbourBeam = otherClosest.HasValue && areNeighbouring.Contains((clostestIndex,otherClosest.Value.Item1)) && deltaPixel.Dot(otherClosest.Value.Point - closestPoint) < 0; 
              
            if ( closestIndexIsValid && (pixelIsCloseBeam || pixelIsCloseNeighbourBeam) )
            {
              BeamIndices[ iX, iY ] = clostestIndex;
              SampleIndices[ iX, iY ] = closestSampleIndex;

              // This is the same nearest-pixel rule as in the single-beam pass, applied per beam
              // and sample.
              if ( dist_pixel_to_beam < ClosestPixelIndexDistance[ clostestIndex, closestSampleIndex ] )
              {
                BeamAndSampleIndexToPixelIndex[ clostestIndex, closestSampleIndex ] = new VPoint2I( iX, iY );
                ClosestPixelIndexDistance[ clostestIndex, closestSampleIndex ] = dist_pixel_to_beam;
              }
            }
            else
            {
              BeamIndices[ iX, iY ] = -1;
              SampleIndices[ iX, iY ] = -1;
            }
          }
        } );


      var t1 = DateTime.Now - t0;
      var d = t1.TotalSeconds;




    }

    /// <summary>
    /// Returns (-1,-1) when no pixel was mapped to that sample; the indices must lie within the
    /// bounds of Beams and the longest beam.
    /// </summary>
    public VPoint2I AscanIndicesToPixelIndices( int beamIndex, int sampleIndex )
    {
      return BeamAndSampleIndexToPixelIndex[ beamIndex, sampleIndex ];
    }
    /// <summary>
    /// Beams are compared by the point on each OriginRay_mm nearest to p, and the index must also
    /// be IsValid. The sample index is the rounded distance from the gate point to that foot point,
    /// divided by SampleResolution_mm. For example, 12.3 mm at 0.5 mm gives 24.6, which rounds to
    /// 25. The index is -1 when the foot point lies behind the gate point along the gate direction.
    /// </summary>
    public (int beamIndex, int beamSampleIndex, VPoint2D Point) GetClosestIndices( VPoint2D p )
    {
      var closestPoints = ValidBeamsIndices.Select(index => new { index, closestPoint= Beams[index].OriginRay_mm.ClosestPointTo( p ) }).Where(v=>Beams[v.index].IsValid).ToList();

      // MinBy here yields a sequence of tied minima, and First takes one of them.
      var c = closestPoints.MinBy(v => v.closestPoint.Distance(p)).First();
      var b = Beams[c.index];
      var gateDist = b.GateRay_mm.Point.Distance( c.closestPoint );

      int idx = (int)Math.Round(gateDist/ b.SampleResolution_mm );
      var d = VVector2D.Dot( c.closestPoint - b.GateRay_mm.Point, b.GateRay_mm.Direction );
      if ( d  <0 )
        idx = -1;

      return (c.index, idx, c.closestPoint);     
    }

    /// <summary>
    /// Searches every valid beam.
    /// </summary>
    public (int beamIndex, int beamSampleIndex, VPoint2D Point)? GetClosestIndicesOfSecondClosestBeam( VPoint2D p )
    {
      return GetClosestIndicesOfSecondClosestBeam(p, ValidBeamsIndices);
    }
    /// <summary>
    /// Returns null for an empty index set. Otherwise it returns the beam in the set whose
    /// projected point is nearest to p. Unlike GetClosestIndices, it applies neither the IsValid
    /// filter nor the behind-gate -1.
    /// </summary>
    public (int beamIndex, int beamSampleIndex, VPoint2D Point)? GetClosestIndicesOfSecondClosestBeam( VPoint2D p, IEnumerable<int> beamIndices )
    {
      if ( beamIndices.Any() is false )
        return null;
      var closestPoints = beamIndices.Select(index => new { index, closestPoint = Beams[ index ].OriginRay_mm.ClosestPointTo( p ) }).ToList();

      var sorted = closestPoints.OrderBy(v=>v.closestPoint.Distance(p)).ToList();
      var c2 = sorted[0];
      var b = Beams[c2.index];
      var gateDist = b.GateRay_mm.Point.Distance( c2.closestPoint );

      int idx = (int)Math.Round( gateDist / b.SampleResolution_mm );

      return (c2.index, idx, c2.closestPoint);
    }
    public ImmutableArray<PAScanBeam2D> Beams { get; protected set; }
    /// <summary>
    /// Indexed [iX, iY] over the grid, holding a beam index into Beams, or -1 when the pixel is
    /// unmapped.
    /// </summary>
    public int[,] BeamIndices { get; protected set; }
    /// <summary>
    /// Indexed [iX, iY] like BeamIndices, holding the sample index along that beam, or -1 at
    /// exactly the same pixels.
    /// </summary>
    public int[,] SampleIndices { get; protected set; }
    /// <summary>
    /// Indexed [beam, sample], holding the nearest mapped pixel as (iX, iY), or (-1,-1).
    /// </summary>
    public VPoint2I[,] BeamAndSampleIndexToPixelIndex { get; protected set; }
    /// <summary>
    /// Positions in Beams of the beams with more than one sample, in ascending order.
    /// </summary>
    public ImmutableArray<int> ValidBeamsIndices { get; protected set; }
  }
}

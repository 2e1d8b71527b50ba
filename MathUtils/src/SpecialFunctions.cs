namespace MathUtils
{
  /// <summary>
  /// https://www.hackerearth.com/practice/notes/special-functions-mathematics/
  /// </summary>
  public static class SpecialFunctions
  {
    /// <summary>
    /// sin(πx)/(πx) with the removable singularity at 0 set to its limit 1.
    /// </summary>
    public static double SincNormalized(double x)
    {
      if (x != 0.0) return System.Math.Sin(System.Math.PI * x) / (System.Math.PI * x);
      else return 1.0;
    }

    public static double Sinc(double x)
    {
      if (x != 0.0) return System.Math.Sin(x) / x;
      else return 1.0;
    }

    /// <summary>
    /// https://stackoverflow.com/questions/1830198/bessel-function-in-c/1861387#1861387
    /// </summary>
    public static double BesselJ1(double position_along_x_axis)
    {
      // Rational approximation for |x| <= 8 and a leading-order asymptotic form above; J1 is odd,
      // so negative x beyond that uses the magnitude with the sign restored.
      double x = position_along_x_axis;
      double ans;
      if (System.Math.Abs(x) <= 8.0)
      {
        var y = x * x;
        ans = x * (72362614232.0 + y * (-7895059235.0 + y * (242396853.1
     + y * (-2972611.439 + y * (15704.48260 + y * (-30.16036606))))));
        var ans2 = 144725228442.0 + y * (2300535178.0 + y * (18583304.74
     + y * (99447.43394 + y * (376.9991397 + y * 1.0))));
        ans /= ans2;
      }
      else
      {
        // The shift is 3π/4, the phase of J1's asymptotic cosine.
        var ax = System.Math.Abs(x);
        var xx = ax - 2.356194490192345;
        ans = System.Math.Sqrt(2.0 / (System.Math.PI * ax)) * System.Math.Cos(xx);
        if (x < 0.0) ans = -ans;
      }
      return ans;
    }
  }
}

/*
 * Immutable integer 3D point that converts to and from a three-element array.
 */
namespace MathUtils
{
	public struct Point3I
	{
		public Point3I(int x, int y, int z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		public int X { get; }
		public int Y { get; }
		public int Z { get; }

		public Point3I(int[] xyz) : this(xyz[0], xyz[1], xyz[2])
		{

		}

		public override int GetHashCode()
		{
			// Adds Y shifted 10 bits and Z 20 bits to X: (1, 2, 3) hashes to 3147777.
			return X + (Y << 10) + (Z << 20);
		}

		public int[] ToArray()
		{
			return new int[] { X, Y, Z };
		}
	}
}

namespace MathUtils
{
	/// <summary>
	/// Names an axis of a 3D box (the axis normal to a plane region of it).
	/// </summary>
	public enum PlaneRegion
	{
		X,
		Y,
		Z
	}
}

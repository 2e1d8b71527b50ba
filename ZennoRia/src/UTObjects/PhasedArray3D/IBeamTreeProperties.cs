namespace ZennoRia.UTObjects.PhasedArray3D
{
	/// <summary>
	/// The computed properties of one rendered beam (BeamTreeProperties).
	/// </summary>
	public interface IBeamTreeProperties
	{
	}
}

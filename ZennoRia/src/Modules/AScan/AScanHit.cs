using MiraRa._3D;
using System.Collections.Immutable;
using System.Numerics;
namespace ZennoRia.Modules.AScan;
/// <summary>
/// Mutable record of one hit: all three fields are public and writable, and the constructor
/// validates nothing.
/// </summary>
public class AScanHit
{
	public double twoWayTravelTime_us;
	public double attenuation;
	public BeamNode3D[] nodesBackwards;
	public AScanHit(double twoWayTravelTime_us, double attenuation, BeamNode3D[] nodesBackwards)
	{
		this.twoWayTravelTime_us = twoWayTravelTime_us;
		this.attenuation = attenuation;
		// Keeps the caller's array reference, not a copy, so later changes to that array show
		// here.
		this.nodesBackwards = nodesBackwards;
	}
}

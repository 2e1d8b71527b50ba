/*
 * Carries the state for tracing one leg of a beam: the ray, sound mode, reflect-or-refract origin,
 * leg count, travel geometry and geometry stack, start velocity and option overrides. Next derives
 * the following leg from the current one.
 */
using MathUtils;
using NDTLib;
using System.Collections.Generic;

namespace MiraRa._3D.RayTracing
{
	public class RayTraceParameters
	{
		public MathUtils.ImmutableRay3D SourceFaceNormalRay;
		public UTBeam3DBase Beam;
		public BeamTree3D BeamTree;
		public BeamNode3D ParentNode;
		public ImmutableRay3D Ray;
		public SoundModes SoundMode;
		public ReflectRefract IsReflectOrRefract;
		public int Skip;
		public IRayTraceable TravelGeometry;
		public List<IRayTraceable> GeometryStack;
		public double StartVelocity;

		public RayTraceOptions OverrideOptions;

		public RayTraceParameters(UTBeam3DBase beam, BeamTree3D beamTree, BeamNode3D parent, ImmutableRay3D ray, ImmutableRay3D sourceNormalRay, SoundModes soundMode, ReflectRefract reflectRefract, int skip, IRayTraceable travelGeometry, List<IRayTraceable> geometryStack, double startVelocity, RayTraceOptions overrideOptions)
		{
			Beam = beam;
			BeamTree = beamTree;
			ParentNode = parent;
			Ray = ray;
			SoundMode = soundMode;
			IsReflectOrRefract = reflectRefract;
			Skip = skip;
			TravelGeometry = travelGeometry;
			GeometryStack = geometryStack;
			StartVelocity = startVelocity;
			SourceFaceNormalRay = sourceNormalRay;
			OverrideOptions = overrideOptions;
		}

		/// <summary>
		/// Shallow copy: the clone shares GeometryStack, beam, tree and options with the original.
		/// </summary>
		public RayTraceParameters Clone() => MemberwiseClone() as RayTraceParameters;

		public RayTraceParameters Next(BeamNode3D parent, ImmutableRay3D ray, SoundModes soundMode,
									   ReflectRefract isReflectOrRefract, IRayTraceable travelGeometry, double startVelocity, RayTraceOptions overrideOptions = null)
		{
			// The child leg counts one more Skip and takes its source normal from the parent
			// node's incoming end normal. It gets its own copy of the geometry stack, so changing
			// that copy leaves this leg's list alone, and it inherits overrides unless new ones
			// are given.
			return new RayTraceParameters(Beam, BeamTree, parent, ray, parent.Incoming.EndNormalRay, soundMode,
				isReflectOrRefract, Skip + 1, travelGeometry, new List<IRayTraceable>(GeometryStack), startVelocity, overrideOptions ?? OverrideOptions);
		}

		public BeamNodeDescriptor BeamNodeDescriptor => BeamNodeDescriptor.GetBeamNodeDescriptor(IsReflectOrRefract, SoundMode);
	}
}

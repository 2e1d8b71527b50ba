using System;

namespace ZennoRia.UTObjects.PhasedArray3D
{
	/// <summary>
	/// Provides access to the element index mapping on ome face of the probe
	/// Minoza Corporation types are defined for this purpose.
	/// </summary>
	public static class MinozaTransducerFaceElementMapping
	{
		// Minoza has 4 groups of element arrangements for transducer faces
		// Type 1-4.
		// Axis1 is the axis that is horizontal by which you turn and place the wedge such that the bottom surface
		// is parallel to the weld.
		
		/// <summary>
		/// For specifying on which face of the transducer
		/// to define the transducer face mapping scheme.
		/// </summary>
		public enum FacePosition { Left, Right, Center }

		/// <summary>
		/// Creates a <see cref="TransducerFaceElementMapping"/> based on the presribed scheme given by <paramref name="type"/>
		/// </summary>
		/// <param name="startChannelIndex">For offsetting the mapping. First index will be mapped to as not being 0 index.</param>
		public static TransducerFaceElementMapping ByTypeString(string type,
			int axis1Elements,
			int axis2Elements,
			FacePosition facePosition,
			int startChannelIndex = 0)
		{
			// Each type maps an (axis1, axis2) position to a channel number, offset by
			// startChannelIndex. For example, with axis1Elements = 4 and startChannelIndex 0,
			// position (1, 2) maps to 1 + 2*4 = 9.
			TransducerFaceElementMapping ret;
			switch (type)
			{
				case "Type1":
					ret = new TransducerFaceElementMapping(axis1Elements, axis2Elements,
							pos => pos.Axis1Index + (pos.Axis2Index * axis1Elements) + startChannelIndex);
					break;

				// In Type2, axis2 varies fastest: the channel is axis1 * axis2Elements + axis2.
				case "Type2":
					ret = new TransducerFaceElementMapping(axis1Elements, axis2Elements,
							pos => (pos.Axis1Index * axis2Elements) + pos.Axis2Index + startChannelIndex);
					break;


				case "Type3":
					{
						// In Type3, the axis1 order alternates per axis2 row, so odd rows count
						// down. For example, with 4 elements, row 1 position 0 maps to 3 + 4 = 7.
						Func<TransducerPositionIndex, int> idx1Gen = p => p.Axis2Index % 2 == 0 ? p.Axis1Index : axis1Elements - 1 - p.Axis1Index;

						ret = new TransducerFaceElementMapping(axis1Elements, axis2Elements,
							pos => idx1Gen(pos) + (pos.Axis2Index * axis1Elements) + startChannelIndex);
						break;
					}
				case "Type4":
					{
						// In Type4, the axis2 order alternates per axis1 column, mirroring the
						// Type3 layout.
						Func<TransducerPositionIndex, int> idx2Gen = p => p.Axis1Index % 2 == 0 ? p.Axis2Index : axis2Elements - 1 - p.Axis2Index;
						ret = new TransducerFaceElementMapping(axis1Elements, axis2Elements,
							pos => (pos.Axis1Index * axis2Elements) + idx2Gen(pos) + startChannelIndex);
						break;
					}
				// An unknown type string throws. The match is exact and case-sensitive.
				default:
					throw new ArgumentException("type");
			}
			// Reverse table depending on position
			if (facePosition == FacePosition.Right) ret = ret.Axis2Reversed();
			return ret;
		}

		/// <summary>
		/// Creates a <see cref="TransducerFaceElementMapping"/> based on the presribed scheme given by <paramref name="type"/>
		/// Where the index value can be reversed if necessary.
		/// </summary>
		/// <param name="startChannelIndex"></param>
		public static TransducerFaceElementMapping ByTypeString(string type,
			int axis1Elements,
			int axis2Elements,
			bool axis1Reversed, bool axis2Reversed,
			FacePosition facePosition,
			int startChannelIndex = 0)
		{
			// The optional reversals are applied after the face-position reversal. When both Right
			// and axis2Reversed apply, the two axis2 reversals are applied in succession.
			var ret = ByTypeString(type, axis1Elements, axis2Elements, facePosition, startChannelIndex);
			if (axis1Reversed) ret = ret.Axis1Reversed();
			if (axis2Reversed) ret = ret.Axis2Reversed();
			return ret;
		}
	}
}

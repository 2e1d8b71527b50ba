/*
 * Computes the transformation that places a probe on a subject piece, using one of four
 * placements: circumferential, axial pinned to the outer diameter, axial pinned to the inner
 * diameter, or flat plate. Each result is a product of rotations and translations whose rightmost
 * factor is the local transform from CalcLocalProbeTransform3D. On pipes, a distance along the
 * surface becomes a rotation about an axis through (0, 0, -OD/2), found by dividing the arc length
 * by the circumference and scaling to 360 degrees. The circumferential case reuses Test with the
 * transverse angle turned by 90 degrees.
 */
using System;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using MiraRa;
using ZennoRia;
using ZennoRia.PA;
using ZennoRia.UTObjects.Base;
using MiraRa._3D;
using MiraRa._3D.RayTracing;
using TelmeTra;
using MathUtils;
using MoreLinq;

namespace ZennoRia.UTObjects.PhasedArray3D
{
	// hack version of with transverse for pipes
	public class WITHTransverseOnPipes
	{
		/// <summary>
		/// Runs the same steps as the axial OD-pinned branch of CalcProbeTransform, with no mode
		/// check. centerPointXOffset must arrive unflipped because it is multiplied by Flip here.
		/// </summary>
		public static Transformation Test(ProbeBase _probe, double wedgeLength, double centerPointXOffset, SubjectPiece piece, bool noTransverseHack = false, bool forcePlate = false, bool flipAroundYZ = false)
		{
			var centerOfRotationPoint = new Point3D(0, 0, -(double)piece.OD / 2);
			// The offset is mirrored with the probe. The model turns 180 degrees about Z when
			// exactly one of Flip == -1 and flipAroundYZ holds, since == binds tighter than ^.
			centerPointXOffset *= _probe.Flip;
			// flip opereation
			Rotation flippedModel = new Rotation(_probe.Flip == -1 ^ flipAroundYZ ? Math.PI : 0, Vector3D.AxisZ);

			var rtt = Probe3DHelpers.CalcLocalProbeTransform3D(_probe, Controller.Document.SubjectPiece);

			// rotate around wedge top
			float radius = Controller.Document.SubjectPiece.OD / 2;
			double circumference = 2 * Math.PI * radius;
			double wedgeFrontDistanceFromIndex = _probe.FrontPositionWithOffset + centerPointXOffset - Controller.Document.SubjectPiece.IndexOffset;
			// The distance from the index splits by transverse angle: the cosine part runs around
			// the pipe and the sine part along Y. At 0 degrees all of it becomes rotation; at 90
			// degrees all of it becomes side shift.
			double native = MathUtils.Angles.CosDeg(_probe.TransverseAngle) * wedgeFrontDistanceFromIndex;
			double wedgeForwardFactor = MathUtils.Angles.SinDeg(_probe.TransverseAngle) * wedgeFrontDistanceFromIndex;
			// restore wedge into the center line
			var alignAsumState = new Rotation(MathUtils.Angles.Radians(_probe.TransverseAngle), Vector3D.AxisZ);
			// Turns back by half the wedge's arc. Example: wedge length 62.83 on OD 200
			// (circumference 628.3) with transverse angle 0 gives -0.1 * 360 * 0.5 = -18 degrees.
			double rotationNativeAmount =
				-MathUtils.Angles.CosDeg(_probe.TransverseAngle) * wedgeLength / circumference * 360 * 0.5;
			var alignedGameState =
				new Rotation(MathUtils.Angles.Radians(rotationNativeAmount), Vector3D.AxisY, new Point3D(0, 0, 0));
			// Arc length to degrees: 31.4 along a circumference of 628.3 gives 18 degrees about Y
			// around the pipe axis.
			double rotationDegrees = native / circumference * 360;
			var accumulate = new Rotation(MathUtils.Angles.Radians(rotationDegrees), Vector3D.AxisY, centerOfRotationPoint);
			var accumulated = new Translation(0, (double)_probe.SidePosition + wedgeForwardFactor, 0);

			var point = accumulated * accumulate * flippedModel * alignedGameState * alignAsumState * rtt;
			return point;
		}
		
			public static Transformation CalcProbeTransform(ProbeBase _probe, double wedgeLength, double centerPointXOffset, SubjectPiece piece, bool noTransverseHack = false, bool forcePlate = false, bool flipAroundYZ = false)
		{
			var centerOfRotationPoint = new Point3D(0, 0, -(double)piece.OD / 2);
			// Kept so that Test, which applies Flip itself, does not mirror the offset twice.
			double unflippedXOffset = centerPointXOffset;
			centerPointXOffset *= _probe.Flip;
			// flip opereation
			Rotation flippedModel = new Rotation(_probe.Flip == -1 ^ flipAroundYZ ? Math.PI : 0, Vector3D.AxisZ);

			var rtt = Probe3DHelpers.CalcLocalProbeTransform3D(_probe, Controller.Document.SubjectPiece);

			if (Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Circumferential && forcePlate == false)
			{
				// Test reads TransverseAngle from the probe, so the angle is raised by 90 only for
				// that call and restored afterwards. The extra -90 degree turn about Z then gives
				// the side-facing result.
				_probe.TransverseAngle += 90;
				var calcProbeTransform = Test(_probe, wedgeLength, unflippedXOffset, piece, noTransverseHack, forcePlate, flipAroundYZ);
				_probe.TransverseAngle -= 90;
				var toMakeSideProbe = new Rotation(MathUtils.Angles.Radians(-90), Vector3D.AxisZ);
				return toMakeSideProbe * calcProbeTransform;
			}
			else if (Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Axial && _probe.IsODPinned &&
			         forcePlate == false)
			{
				// rotate around wedge top
				float radius = Controller.Document.SubjectPiece.OD / 2;
				double circumference = 2 * Math.PI * radius;
				double wedgeFrontDistanceFromIndex = _probe.FrontPositionWithOffset + centerPointXOffset - Controller.Document.SubjectPiece.IndexOffset;
				double native = MathUtils.Angles.CosDeg(_probe.TransverseAngle) * wedgeFrontDistanceFromIndex;
				double wedgeForwardFactor = MathUtils.Angles.SinDeg(_probe.TransverseAngle) * wedgeFrontDistanceFromIndex;
				// restore wedge into the center line
				var alignAsumState = new Rotation(MathUtils.Angles.Radians(_probe.TransverseAngle), Vector3D.AxisZ);
				double rotationNativeAmount =
					-MathUtils.Angles.CosDeg(_probe.TransverseAngle) * wedgeLength / circumference * 360 * 0.5;
				var alignedGameState =
					new Rotation(MathUtils.Angles.Radians(rotationNativeAmount), Vector3D.AxisY, new Point3D(0, 0, 0));
				double rotationDegrees = native / circumference * 360;
				var accumulate = new Rotation(MathUtils.Angles.Radians(rotationDegrees), Vector3D.AxisY, centerOfRotationPoint);
				var accumulated = new Translation(0, (double)_probe.SidePosition + wedgeForwardFactor, 0);

				var point = accumulated * accumulate * flippedModel * alignedGameState * alignAsumState * rtt;
				return point;
			}
			else if (Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Axial && _probe.IsIDPinned &&
			         forcePlate == false)
			{
				// rotate around wedge top
				float radius = Controller.Document.SubjectPiece.ID / 2;
				double circumference = 2 * Math.PI * radius;

				// For the inner surface, the probe is turned upside down about Y and lowered by
				// the wall thickness. The half-wedge correction has the opposite sign to the OD
				// case.
				var accumulate3 = new Rotation(Math.PI, Vector3D.AxisY);
				var accumulated3 =  new Translation(0, 0, (double)-Controller.Document.SubjectPiece.Thickness);
				double rotationNativeAmount =
					-wedgeLength / circumference * 360 * 0.5;
				var alignedGameState2 =
					new Rotation(MathUtils.Angles.Radians(-rotationNativeAmount), Vector3D.AxisY, new Point3D(0, 0, 0));
				var accumulate2 = new Translation(0, (double)_probe.SidePosition, 0); // whoot!!!

				// Here the offset is subtracted from the front position, where the OD branches add
				// it.
				double rotationDegrees = (_probe.FrontPositionWithOffset - centerPointXOffset) / circumference * 360;
				var accumulate = new Rotation(MathUtils.Angles.Radians(rotationDegrees), Vector3D.AxisY, centerOfRotationPoint);
				var point = accumulate2 * accumulate * flippedModel * accumulated3 * alignedGameState2 * accumulate3 * rtt;
				return point;
			}
			else
			{
				// non pinned probe transformations
				var alignAsumState = new Rotation(MathUtils.Angles.Radians(_probe.OffsetAngle), Vector3D.AxisY);
				// OffsetAngle tilts about Y and WedgeFrontAngle turns about Z. The probe then
				// moves to its front position along X, is turned by TransverseAngle about
				// (IndexOffset, 0, 0), and is finally shifted by SidePosition in Y and FrontY in
				// Z.
				var accumulated = new Translation(_probe.FrontPositionWithOffset + centerPointXOffset, 0, 0);
				var accumulate2 = new Translation(0, _probe.SidePosition, _probe.FrontY);
				var accumulate = new Rotation(MathUtils.Angles.Radians(_probe.WedgeFrontAngle), Vector3D.AxisZ);



				var alignAsumState2 = new Rotation(MathUtils.Angles.Radians(_probe.TransverseAngle), Vector3D.AxisZ, new Point3D((double)Controller.Document.SubjectPiece.IndexOffset, 0, 0));

				// noTransverseHack replaces both Z rotations with zero-angle ones.
				if (noTransverseHack)
				{
					accumulate = new Rotation(0, Vector3D.AxisZ);
					alignAsumState2 = new Rotation(0, Vector3D.AxisZ);
				}

				var point = accumulate2 * alignAsumState2 * accumulated * accumulate * flippedModel * alignAsumState * rtt;

				return point;
			}
		}
	}
}

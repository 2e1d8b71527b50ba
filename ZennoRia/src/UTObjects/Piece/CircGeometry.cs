/*
 * Builds the geometry for a circumferential piece by taking the 2D parts from a PlateGeometry and
 * replacing its 3D ray-trace scene with cylindrical faces. The constructor creates the plate
 * geometry and scene builder, runs BuildScene3D, and then combines the plate's 2D pieces with the
 * new 3D scene. BuildScene3D turns flat lines across the piece width into meshes and wraps each
 * one in a circle transform at the OD, the ID or the cladding radius. When the sweep is not a full
 * circle, it also adds two absorbing end faces.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using MiraRa;
using MiraRa._3D;
using MiraRa._3D.RayTracing;
using MathUtils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZennoRia.UTObjects.Piece
{
    public class CircGeometry : IPieceBuilder
    {
        public SubjectPiece Piece;

        public PlateGeometry PlateGeom;

        private RayTraceScene3D RayTraceScene3D { get; set; }

        private SceneBuilder3D Builder { get; set; }

        public PieceSceneGeometries Scene { get; private set; }

        public CircGeometry(SubjectPiece piece)
        {
            this.Piece = piece;
            this.PlateGeom = new PlateGeometry(piece);
            this.Builder = piece.GetSceneBuilder(true);
            this.BuildScene3D(this.Builder);
            this.Scene = new PieceSceneGeometries(PlateGeom.Scene.BasicPieceMaterialGeometry, PlateGeom.Scene.MainGraphics2D, PlateGeom.Scene.Details2D, PlateGeom.Scene.MainGraphics3D, PlateGeom.Scene.RayTraceScene2D, this.RayTraceScene3D, this.Builder);
        }

        /// <summary>
        /// Circle transform for the given radius, built from the top point with AxisY, AxisZ and
        /// the origin; the OD, ID and cladding faces all start from it.
        /// </summary>
        public static Transformation CODCircleTransform(double radius) => CylindricalMeshFace.CircleTransformByTopPoint(radius, Vector3D.AxisY, Vector3D.AxisZ, Point3D.Origin);

        private void BuildScene3D(SceneBuilder3D builder)
        {
            var piece = this.Piece;
            // The width is centred on x = 0; for example, Width 100 gives a span from -50 to 50.
            var x1 = -piece.Width / 2;
            var x2 = piece.Width / 2;
            var geom = PlateGeom;
            // Turns a graphic into exactly one Mesh after applying the piece's extrusion settings,
            // and throws ApplicationException when the builder returns more or fewer entities, or
            // a non-mesh.
            Func<esgGraphic, Mesh> createMeshFace = grf =>
            {
                piece.SetExtrudeProperties(grf);
                var entities = builder.GetEntities(grf);
                if (entities.Count() != 1) throw new ApplicationException("invalid count");
                var mesh = entities.First() as Mesh;
                if (mesh is null) throw new ApplicationException("not a mesh");
                return mesh;
            };

            var odLine = new esgLine(x1, 0, x2, 0) { Name = "OD Line" };
            var idLine = new esgLine(x1, -piece.Thickness, x2, -piece.Thickness) { Name = "ID Line" };

            var odTrans = CODCircleTransform(piece.OD / 2);
            var odRayTrace = new CylindricalMeshFace(createMeshFace(odLine), odLine, odTrans, geom.SweepRanges, geom.TopBottom.LengthRangesOD);

            // The ID face is shifted down by Thickness, so it sits at the same z as idLine.
            var idTrans = new Translation(0, 0, -piece.Thickness) * CODCircleTransform(piece.ID / 2);
            var idRayTrace = new CylindricalMeshFace(createMeshFace(idLine), idLine, idTrans, geom.SweepRanges, geom.TopBottom.LengthRangesID);

            var rayTraceObjects = new List<IRayTraceable>();

            foreach (var edge in geom.WeldGraphics.Concat(geom.ActiveReflectCaps).Concat(geom.EndLines))
                rayTraceObjects.AddRange(builder.GetRayTraceObjects(edge));

            if (geom.DrawProps.UseClad)
            {
                // The cladding surface lies ThicknessClad above the ID; with Thickness 20 and
                // ThicknessClad 3, z0 is -17 and the radius is ID/2 + 3.
                var z0 = -piece.Thickness + piece.ThicknessClad;
                var claddingLine = new esgLine(x1, z0, x2, z0);
                var claddingTrans = new Translation(0, 0, z0) * CODCircleTransform(piece.ID / 2 + piece.ThicknessClad);
                var claddingMesh = new CylindricalMeshFace(createMeshFace(claddingLine), claddingLine, claddingTrans, geom.SweepRanges, geom.TopBottom.LengthRangesClad);

                // With cladding, the OD line takes the base attributes and both the ID and
                // cladding lines take the clad attributes.
                piece.SetPieceAttributes(odLine);
                piece.SetPieceAttributesClad(idLine);
                piece.SetPieceAttributesClad(claddingLine);

                claddingLine.Refractive = false;

                rayTraceObjects.Add(odRayTrace);
                rayTraceObjects.Add(idRayTrace);
                rayTraceObjects.Add(claddingMesh);
            }
            else
            {
                piece.SetPieceAttributes(odLine, idLine);
                rayTraceObjects.Add(odRayTrace);
                rayTraceObjects.Add(idRayTrace);
            }

            //we also need to occlude some rays associated with edges 
            //[without this we get an extra indication when ray traces from the "lip" of the OD are transmitted through the other side
            if (!geom.DrawProps.IsFullCircle)
            {
                // Two planar quads span the full width and thickness in the y = 0 plane, with the
                // closing point repeating fp1.
                var fp1 = new Point3D(x1, 0, 0);
                var fp2 = new Point3D(x2, 0, 0);
                var b21 = new Point3D(x2, 0, -this.Piece.Thickness);
                var b11 = new Point3D(x1, 0, -this.Piece.Thickness);
                var line11Mesh = Mesh.CreatePlanar(new[] { fp1, fp2, b21, b11, fp1 }, builder.DefaultMeshNature);
                var line12Mesh = Mesh.CreatePlanar(new[] { fp1, fp2, b21, b11, fp1 }, builder.DefaultMeshNature);
                // Half the sweep, converted by Angles.Radians; the two quads are turned by plus
                // and minus this angle, so a 90 sweep places them at plus and minus 45.
                var ang_rad = MathUtils.Angles.Radians(piece.Sweep / 2); //trace is not centered (but sweep range is) -- not sure why this line needs to be rotated this way but it agrees with sweep ranges
                var center = new Point3D(0, 0, -piece.OD/2);
                line11Mesh.Rotate(ang_rad, Vector3D.AxisX, center);
                line12Mesh.Rotate(-ang_rad, Vector3D.AxisX, center);

                // AbsorbRay marks these end faces to stop rays that reach the open ends of the
                // arc.
                var meshWrapper11 = new MeshWrapperFace(line11Mesh, new esgGraphic() { Name = "circ side 1", AbsorbRay = true });
                var meshWrapper21 = new MeshWrapperFace(line12Mesh, new esgGraphic() { Name = "circ side 2", AbsorbRay = true });
                rayTraceObjects.Add(meshWrapper11);
                rayTraceObjects.Add(meshWrapper21);
            }

            // The scene is assembled only after every face, edge and end cap has been added to the
            // list.
            this.RayTraceScene3D = this.Piece.BuildBasicRayTraceScene3D(rayTraceObjects);
        }
    }
}

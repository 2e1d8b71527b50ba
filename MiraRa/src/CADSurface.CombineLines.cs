/*
 * Handlers for the CAD control's commands: drawing a ruler line, starting the interactive
 * move-center tool, and merging the selected graphics into composite polylines, plus disposal of
 * designer components.
 */
using devDept.Eyeshot;
using devDept.Geometry;
using devDept.Graphics;
using MathNet.Numerics;
using MoreLinq.Extensions;
using Newtonsoft.Json;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace MiraRa
{
    public partial class CADSurface : UserControl, IFormatReadout
    {
        void cmdDrawRulerLine_Click(object sender, EventArgs e)
        {
            surface.DrawRulerLine("");
        }

        void cmdToolInteractiveMoveCenter_Click(object sender, EventArgs e)
        {
            RenderSurface.StartTool(new esgToolMoveCenter(), "");
        }

        private void combineLinesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Copy the selection into a list before the layers are edited below.
            List<esgGraphic> graphics = RenderSurface.Layers.Selection.ToList();
            if (graphics.Count == 0)
            {
                return;
            }

            // Each result pairs a new composite polyline with the source graphics it was built
            // from, using 1E-5 as the tolerance.
            List<Tuple<esgCompositPolyline, List<esgGraphic>>> res =
                CompositPolylineHelpers.BuildFromConnectedGraphics(graphics, 1E-5).ToList();

            // New polylines go into the first layer holding the first selected graphic; First
            // throws if no layer contains it.
            RenderSurface.Layers.First(l => l.Contains(graphics[0])).AddRange
            (res.Select(p => p.Item1));

            List<esgGraphic> toRemove = res.SelectMany(p => p.Item2).ToList();

            // Sources are removed from every layer, because selected graphics may sit on different
            // layers.
            foreach (esgLayer layer in RenderSurface.Layers)
            {
                layer.RemoveAll(g => toRemove.Contains(g));
            }
        }
        protected override void Dispose(bool disposing)
        {
            // components stays null when the designer created none.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

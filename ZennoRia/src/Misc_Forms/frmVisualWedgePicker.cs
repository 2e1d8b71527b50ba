/*
 * Shows a modal dialog that lists wedge rows from the catalog table "PAWedges" as clickable
 * preview thumbnails. The rows are filtered by the user's FilterBuilder criteria joined with an
 * internal filter. ImportWedge sets the target wedge and filter, calls LoadList and shows the
 * dialog. Clicking a preview loads that row into the target wedge and closes the dialog with OK. A
 * button visible only under a debugger writes, for each listed wedge, an XML grid of cells around
 * its side-view outline. MakeCells and MakeNode share the static seenPoints set to skip repeated
 * coordinates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using SYTAREX.Services;
using SYTAREX.UI;
using SYTAREX.UI.Graphite;

using MiraRa;
using MathNet.Numerics.LinearAlgebra.Double;
using MathUtils;
using System.Xml;

namespace ZennoRia.Misc_Forms
{
    public class frmVisualWedgePicker : Form
    {
        public FilterBuilder filterBuilder;
        private DataTable _tableWedges;
        private ZennoRia.PA.PAWedge _wedge;
        private ToolStripButton cmdImport;
        private BindingSource dbc;
        private ToolStripButton cmdCancel;
        private SYTAREX.UI.Plastic.PlasticToolStrip toolbar;
        private FlowLayoutPanel flowList;
        private ToolStripButton toolStripButton1;
        private IContainer components = null;

        /// <summary>
        /// Joined to the user's filter with "and" in Where().
        /// </summary>
        private string _InternalFilter = "";

        public frmVisualWedgePicker()
        {
            InitializeComponent();
            InitFilterBuilder();
            // The XML export button is shown only while a debugger is attached.
            toolStripButton1.Visible = System.Diagnostics.Debugger.IsAttached;
            // The table is loaded once; LoadList and the export each build their own DataView over
            // it.
            _tableWedges = Controller.GetCatalogTable("PAWedges");
        }

        public string InternalFilter
        {
            get { return _InternalFilter; }
            set { _InternalFilter = value; }
        }

        void InitFilterBuilder()
        {
            // Six fields are registered, and PartNo and Manufacturer start as visible criteria.
            filterBuilder.ClearFields();
            filterBuilder.AddField("PartNo", FieldTypes.String, "PAWedgeFilterPartNo");
            filterBuilder.AddField("Angle", FieldTypes.FloatNumber, "PAWedgeFilterAngle");
            filterBuilder.AddField("Height", FieldTypes.FloatNumber, "PAWedgeFilterHeight");
            filterBuilder.AddField("Length", FieldTypes.FloatNumber, "PAWedgeFilterLength");
            filterBuilder.AddField("Velocity", FieldTypes.FloatNumber, "velocity2");
            filterBuilder.AddField("Manufacturer", FieldTypes.String, "prov");

            filterBuilder.AddCriteria("PartNo");
            filterBuilder.AddCriteria("Manufacturer");
        }

        private void filterBuilder_FilterHightChanged(object Sender)
        {
            // The builder is docked to the top, so resizing it to its criteria height leaves the
            // rest to the fill-docked preview list.
            filterBuilder.Height = filterBuilder.FilterHeight;
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// _wedge must be set before LoadList, which reads _wedge.Probe. The caller's wedge changes
        /// only if a preview is clicked, and the using block disposes the form after ShowDialog
        /// returns.
        /// </summary>
        public static void ImportWedge(ZennoRia.PA.PAWedge wedge, string InternalFilter)
        {
            using (frmVisualWedgePicker frm = new frmVisualWedgePicker())
            {
                frm._wedge = wedge;
                frm._InternalFilter = InternalFilter;
                frm.LoadList();
                frm.ShowDialog(Controller.View);
            }
        }


        /// <summary>
        /// For example, "Angle &gt; 30" plus an internal "Height &lt; 10" gives "Angle &gt; 30 and
        /// Height &lt; 10". If either part is empty, the other is returned alone.
        /// </summary>
        string Where()
        {
            string where = filterBuilder.Where.Trim();

            if (_InternalFilter.Length > 0)
            {
                if (where.Length > 0)
                    where += " and ";
                where += _InternalFilter;
            }

            return where;
        }

        public void LoadList()
        {
            flowList.SuspendLayout();
            flowList.Controls.Clear();

            // A scratch wedge is reused for every row so that _wedge stays untouched until the
            // user picks one.
            ZennoRia.PA.PAWedge wedge = new ZennoRia.PA.PAWedge(_wedge.Probe);

            // One 400x200 surface is reused for all previews and is disposed after the loop.
            using (RenderSurface renderSurface = new RenderSurface())
            {
                renderSurface.Width = 400;
                renderSurface.Height = 200;

                DataView dv = new DataView(_tableWedges);
                dv.RowFilter = Where();
                // Rows whose part number is blank or whitespace are skipped.
                foreach (DataRowView d in dv)
                    if (d.GetString("PartNo", "").Trim().Length > 0)
                    {
                        wedge.LoadCatalog(d);

                        // LoadCatalog runs first, so the rendered bitmap shows this row; the
                        // preview keeps the row for the click handler.
                        var p = new WedgePickerPreview(d, RenderPreview(renderSurface,wedge));
                        p.Click += this.WedgeItemClicked;
                        flowList.Controls.Add(p);
                    }
            }


            flowList.ResumeLayout(true);
            flowList.PerformLayout();

        }

        void WedgeItemClicked(object sender, EventArgs e)
        {

            WedgePickerPreview p = (WedgePickerPreview)sender;
            // The clicked preview's row is copied into the caller's wedge before the dialog closes
            // with OK.
            _wedge.LoadCatalog(p._dr);
            DialogResult = DialogResult.OK;
            Close();
        }
        
        Bitmap RenderPreview(RenderSurface renderSurface, ZennoRia.PA.PAWedge wedge)
        {
            Bitmap bitmap = new Bitmap(renderSurface.Width, renderSurface.Height);

            // Clearing the layers leaves only this wedge's outline on the reused surface.
            renderSurface.Layers.Clear();
            esgPolygon p = wedge.RawWedgeOutline();
            p.FillStyle = Brushes.LightGray;
            p.LineStyle = new Pen(Color.DimGray, 4);
            renderSurface.DrawBorder = false;
            renderSurface.CurrentLayer.Add(p);
            // Zooming to the layer extents fits the outline to the bitmap, which is then reduced
            // to a 150x100 thumbnail.
            renderSurface.Zoom(renderSurface.LayerExtents, true);
            using (System.Drawing.Graphics gfx = System.Drawing.Graphics.FromImage(bitmap))
                renderSurface.Render(gfx,false,false);

            return GraphicsExtenders.BuildThumbnail(bitmap, 150, 100);
        }

        private void frmVisualWedgePicker_Load(object sender, EventArgs e)
        {
            SYTAREX.UI.Services.StaticLocalization.LocalizeControls(this);
        }

        /// <summary>
        /// This set is static and shared across calls. ExportWedgeGridXML replaces it per export,
        /// but direct MakeCells calls keep skipping points seen earlier.
        /// </summary>
        static HashSet<PointD> seenPoints = new HashSet<PointD>();

        public static void MakeNode(esgPolygon poly, XmlDocument docCatalog, XmlElement nodeCatalog, double x, double y)
        {
            // A coordinate pair already in the set adds no element.
            if (seenPoints.Contains(new PointD(x, y)))
            {
                return;
            }
            seenPoints.Add(new PointD(x, y));
            var n = docCatalog.CreateElement("C");
            n.AddAttribute("T", "0");
            n.AddAttribute("V", "0");
            n.AddAttribute("X", x);
            n.AddAttribute("Y", y);
            nodeCatalog.AppendChild(n);
        }

        public static void MakeCells(esgPolygon poly, XmlDocument doc, XmlElement parent, double gridSpacing)
        {
            // Each bound is the outline's reach on that side plus a 5 margin. For example, X from
            // -20 to 30 gives wedgeMinX 25 and wedgeMaxX 35.
            double wedgeMinX = Math.Abs(poly.Points.Min(p => p.X)) + 5;
            double wedgeMinY = Math.Abs(poly.Points.Min(p => p.Y)) + 5;
            double wedgeMaxX = poly.Points.Max(p => p.X) + 5;
            double wedgeMaxY = poly.Points.Max(p => p.Y) + 5;

            double wedgeX = 0;

            // The loop steps outward from the origin by gridSpacing and mirrors each step into
            // four quadrants, each limited by its own bounds. gridSpacing must be positive, or the
            // loops never end.
            for (; ; )
            {
                double wedgeY = 0;
                for (; ; )
                {
                    if (wedgeX < wedgeMaxX && wedgeY < wedgeMaxY)
                        MakeNode(poly, doc, parent, wedgeX, wedgeY);
                    if (wedgeX < wedgeMinX && wedgeY < wedgeMaxY)
                        MakeNode(poly, doc, parent, -wedgeX, wedgeY);
                    if (wedgeX < wedgeMinX && wedgeY < wedgeMinY)
                        MakeNode(poly, doc, parent, -wedgeX, -wedgeY);
                    if (wedgeX < wedgeMaxX && wedgeY < wedgeMinY)
                        MakeNode(poly, doc, parent, wedgeX, -wedgeY);

                    wedgeY += gridSpacing;
                    // This stops only past both bounds. With spacing 1, wedgeMinY 5 and wedgeMaxY
                    // 12, positive Y runs 0 to 11, negative Y runs 0 to -4, and the break comes at
                    // 13.
                    if (wedgeY > wedgeMinY && wedgeY > wedgeMaxY)
                        break;
                }

                wedgeX += gridSpacing;
                if (wedgeX > wedgeMinX && wedgeX > wedgeMaxX)
                    break;
            }
        }

        public static void ExportWedgeGridXML(esgPolygon poly, string partno, double gridSpacing, string fileName="")
        {
            // A fresh set keeps points from an earlier export from being skipped.
            seenPoints = new HashSet<PointD>();
            XmlDocument doc = new XmlDocument();
            XmlElement cells = doc.CreateElement("Cells");
            doc.AppendChild(cells);
            cells.AddAttribute("WedgePartNo", partno);
            cells.AddAttribute("TemperaturePiece", 0);
            cells.AddAttribute("TemperatureAir", 0);
            cells.AddAttribute("GridType", "Square");
            cells.AddAttribute("SpacingX", gridSpacing);
            cells.AddAttribute("SpacingY", gridSpacing);
            MakeCells(poly, doc, cells, gridSpacing);

            // An empty name defaults to a file named after the part number in a fixed temp folder,
            // overwriting any earlier export of that part.
            if (fileName == "")
                fileName = @"c:\temp\" + partno + ".xml";
               
            doc.Save(fileName);
        }

        private void ExportEmptyXMLCells()
        {
            ZennoRia.PA.PAWedge wedge = new ZennoRia.PA.PAWedge(_wedge.Probe);
            DataView dv = new DataView(_tableWedges);
            dv.RowFilter = Where();
            foreach (DataRowView d in dv)
                if (d.GetString("PartNo", "").Trim().Length > 0)
                {
                    wedge.LoadCatalog(d);
                    esgPolygon outline = wedge.SideViewOutline();
                    Matrix2 xform = new Matrix2();
                    // The outline is shifted so that its second point sits at x = 0, which makes
                    // that vertex the grid's horizontal origin; the outline needs at least two
                    // points.
                    xform.Translate(-(float)outline.Points[1].X, 0, System.Drawing.Drawing2D.MatrixOrder.Append);
                    outline.Transform(xform);

                    var partNo = d.GetString("PartNo", "").Trim();
                    ExportWedgeGridXML(outline, partNo, 1);
                }
        }

        private void toolStripButton1_Click_1(object sender, EventArgs e)
        {
            ExportEmptyXMLCells();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cmdImport = new ToolStripButton();
            this.dbc = new BindingSource(this.components);
            this.filterBuilder = new FilterBuilder();
            this.cmdCancel = new ToolStripButton();
            this.toolbar = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.toolStripButton1 = new ToolStripButton();
            this.flowList = new FlowLayoutPanel();
            ((ISupportInitialize)(this.dbc)).BeginInit();
            this.toolbar.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdImport
            // 
            this.cmdImport.Image = ZennoRia.Properties.Resources.OK;
            this.cmdImport.ImageScaling = ToolStripItemImageScaling.None;
            this.cmdImport.ImageTransparentColor = Color.Magenta;
            this.cmdImport.Name = "cmdImport";
            this.cmdImport.Size = new Size(105, 22);
            this.cmdImport.Text = "$1099 Import";
            // 
            // filterBuilder
            // 
            this.filterBuilder.BackColor = Color.Silver;
            this.filterBuilder.Dock = DockStyle.Top;
            this.filterBuilder.Location = new Point(0, 30);
            this.filterBuilder.Name = "filterBuilder";
            this.filterBuilder.Padding = new Padding(1);
            this.filterBuilder.Size = new Size(678, 115);
            this.filterBuilder.TabIndex = 6;
            this.filterBuilder.XML = "<FilterBuilderCriteria />";
            this.filterBuilder.FilterHightChanged += this.filterBuilder_FilterHightChanged;
            // 
            // cmdCancel
            // 
            this.cmdCancel.Alignment = ToolStripItemAlignment.Right;
            this.cmdCancel.Image = ZennoRia.Properties.Resources.FileExit;
            this.cmdCancel.ImageScaling = ToolStripItemImageScaling.None;
            this.cmdCancel.ImageTransparentColor = Color.Magenta;
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new Size(103, 22);
            this.cmdCancel.Text = "$1001 Cancel";
            this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
            // 
            // toolbar
            // 
            this.toolbar.AutoSize = false;
            this.toolbar.ClickThrough = true;
            this.toolbar.Font = new Font("Calibri", 10F);
            this.toolbar.GripMargin = new Padding(0, 0, 2, 0);
            this.toolbar.GripStyle = ToolStripGripStyle.Hidden;
            this.toolbar.Items.AddRange(new ToolStripItem[] {
            this.cmdImport,
            this.toolStripButton1,
            this.cmdCancel});
            this.toolbar.Location = new Point(0, 0);
            this.toolbar.Name = "toolbar";
            this.toolbar.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Office2007;
            this.toolbar.OverrideBackground = false;
            this.toolbar.Padding = new Padding(3, 3, 3, 2);
            this.toolbar.ShowButtonAlways = false;
            this.toolbar.ShowDropButtonAlways = false;
            this.toolbar.Size = new Size(678, 30);
            this.toolbar.SuppressHighlighting = false;
            this.toolbar.TabIndex = 7;
            this.toolbar.Text = "plasticToolStrip1";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Alignment = ToolStripItemAlignment.Right;
            this.toolStripButton1.Image = ZennoRia.Properties.Resources.FileSave;
            this.toolStripButton1.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButton1.ImageTransparentColor = Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new Size(90, 22);
            this.toolStripButton1.Text = "ExportXML";
            this.toolStripButton1.Visible = false;
            this.toolStripButton1.Click += new EventHandler(this.toolStripButton1_Click_1);
            // 
            // flowList
            // 
            this.flowList.AutoScroll = true;
            this.flowList.BackColor = Color.White;
            this.flowList.Dock = DockStyle.Fill;
            this.flowList.Location = new Point(0, 145);
            this.flowList.Name = "flowList";
            this.flowList.Size = new Size(678, 483);
            this.flowList.TabIndex = 8;
            // 
            // frmVisualWedgePicker
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(678, 628);
            this.ControlBox = false;
            this.Controls.Add(this.flowList);
            this.Controls.Add(this.filterBuilder);
            this.Controls.Add(this.toolbar);
            this.Name = "frmVisualWedgePicker";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "$2059 Import High Temperature Wedge";
            this.Load += new EventHandler(this.frmVisualWedgePicker_Load);
            ((ISupportInitialize)(this.dbc)).EndInit();
            this.toolbar.ResumeLayout(false);
            this.toolbar.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}

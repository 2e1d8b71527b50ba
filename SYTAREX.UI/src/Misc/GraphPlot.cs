/*
 * Plots x/y pairs as a light green line on a black chart area. The chart can sit in a control
 * hosted elsewhere, or ShowPlot can open it in a new window that does not block. LoadValues fixes
 * the y axis to -0.5..0.5 and clamps every y value into that band before plotting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace SYTAREX.UI.Misc
{
    public class GraphPlot : UserControl
    {
        private IContainer components = null;
        private Chart chart1;

        public GraphPlot()
        {
            InitializeComponent();
        }
        /// <summary>
        /// xs and ys are paired by index, so ys must hold at least as many values as xs, and an
        /// empty xs makes Max throw. The y range computed from the data is replaced by the fixed
        /// band.
        /// </summary>
        public void LoadValues(IEnumerable<double> xs, IEnumerable<double> ys)
        {
            var chart = chart1;
            var xvals = xs.ToArray();
            var yvals = ys.ToArray(); 

            var xmax = xvals.Max();
            var ymin = yvals.Min();
            var ymax = yvals.Max();

            ymin = -0.5;
            ymax = 0.5;
            // Each call adds a new area named draw and a series named MyFunc next to the
            // designer's ChartArea1 and Series1.
            chart.ChartAreas.Add("draw");
            chart.ChartAreas["draw"].AxisX.Minimum = xvals.Min();
            chart.ChartAreas["draw"].AxisX.Maximum = xmax;
            chart.ChartAreas["draw"].AxisX.Interval = 1;
            chart.ChartAreas["draw"].AxisX.MajorGrid.LineColor = Color.White;
            chart.ChartAreas["draw"].AxisX.MajorGrid.LineDashStyle = ChartDashStyle.Dash;

            chart.ChartAreas["draw"].AxisY.Minimum = ymin;
            chart.ChartAreas["draw"].AxisY.Maximum = ymax;
            chart.ChartAreas["draw"].AxisY.Interval = 0.2;
            chart.ChartAreas["draw"].AxisY.MajorGrid.LineColor = Color.White;
            chart.ChartAreas["draw"].AxisY.MajorGrid.LineDashStyle = ChartDashStyle.Dash;
            chart.ChartAreas["draw"].BackColor = Color.Black;

            chart.Series.Add("MyFunc");
            chart.Series["MyFunc"].ChartArea = "draw";
            chart.Series["MyFunc"].ChartType = SeriesChartType.Line;
            chart.Series["MyFunc"].Color = Color.LightGreen;
            chart.Series["MyFunc"].BorderWidth = 3;
            for (int i = 0; i < xvals.Length; i++)
            {
                // Clamping keeps points inside the fixed axis: 0.8 is plotted as 0.5, -0.7 as
                // -0.5, and 0.3 stays 0.3.
                if (yvals[i] < 0)
                {
                    chart.Series["MyFunc"].Points.AddXY(xvals[i], Math.Max(ymin, yvals[i]));
                }
                else
                {
                    chart.Series["MyFunc"].Points.AddXY(xvals[i], Math.Min(ymax, yvals[i]));
                }
            }


        }
        /// <summary>
        /// Widens the floats to double and forwards them to the double overload.
        /// </summary>
        public static void ShowPlot(IEnumerable<float> xs, IEnumerable<float> ys)
        {
            ShowPlot(xs.Select(x => (double)x), ys.Select(y => (double)y));

        }
        /// <summary>
        /// The form is shown without blocking, and no reference to it is returned.
        /// </summary>
        public static void ShowPlot(IEnumerable<double> xs, IEnumerable<double> ys)
        {
            Form form = new Form();
            GraphPlot plot = new GraphPlot();
            plot.Dock = DockStyle.Fill;
            plot.LoadValues(xs, ys);
            form.Controls.Add(plot);
            form.Show();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ChartArea chartArea1 = new ChartArea();
            Legend legend1 = new Legend();
            Series series1 = new Series();
            this.chart1 = new Chart();
            ((ISupportInitialize)(this.chart1)).BeginInit();
            this.SuspendLayout();
            // 
            // chart1
            // 
            chartArea1.Name = "ChartArea1";
            this.chart1.ChartAreas.Add(chartArea1);
            this.chart1.Dock = DockStyle.Fill;
            legend1.Name = "Legend1";
            this.chart1.Legends.Add(legend1);
            this.chart1.Location = new Point(0, 0);
            this.chart1.Name = "chart1";
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.chart1.Series.Add(series1);
            this.chart1.Size = new Size(644, 338);
            this.chart1.TabIndex = 0;
            this.chart1.Text = "chart1";
            // 
            // GraphPlot
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.chart1);
            this.Name = "GraphPlot";
            this.Size = new Size(644, 338);
            ((ISupportInitialize)(this.chart1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

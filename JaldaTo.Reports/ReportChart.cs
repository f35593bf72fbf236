/*
 * Builds a MigraDoc line chart of torque readings. It first derives a Y range from the tool
 * values, the reference values and a tolerance band. It then adds series in a fixed order: tool
 * (only when any tool value is nonzero), then reference, then, when a target is given, upper and
 * lower limit lines. The first series in the collection sets the point count that the limit lines
 * and X labels follow.
 */
using MigraDoc.DocumentObjectModel;
using MigraDoc.DocumentObjectModel.Fields;
using MigraDoc.DocumentObjectModel.IO;
using MigraDoc.DocumentObjectModel.Shapes;
using MigraDoc.DocumentObjectModel.Shapes.Charts;
using MigraDoc.DocumentObjectModel.Tables;
using PdfSharp.Drawing;
using System;
using System.Linq;

namespace JaldaTo.Reports
{
    public class ReportChart
    {


        /// <summary>
        /// An ATarget of zero centres the band on the reference average and drops the limit lines.
        /// When AToolValues is non-empty, ARefValues must be non-empty too, because Enumerable.Min,
        /// Max and Average throw on an empty sequence.
        /// </summary>
        public Chart CreateChart(string ATitle, double ATarget, double[] AToolValues, double[] ARefValues, string AUnit, double AToleranceInPercent, string AToolTargetName)
        {

            Chart vChart = new Chart(ChartType.Line);
        
            vChart.Left = 0;
            vChart.Width = 540;
            vChart.Height = 150;
            vChart.RightArea.AddLegend();
        
            // Fallback range used when there are no tool values; it becomes -0.5 to 10.5 after
            // rounding.
            double vMin = 0;
            double vMax = 10;
            if (AToolValues.Length > 0)     // At least once measurement exist to calculate from
            {
                if (ATarget == 0)
                {
                    // ATarget == 0    Accessory test
                    if (AToolValues.Max() != 0 || AToolValues.Min() != 0)
                    {
                        // Example: tool values 9.8 and 10.2, reference values 9.9 and 10.1,
                        // tolerance 5. The reference average of 10 gives a band of 9.5 to 10.5, so
                        // vMin is 9.5 and vMax is 10.5.
                        vMin = Math.Min(Math.Min(AToolValues.Min(), ARefValues.Min()), ARefValues.Average() * (1 - AToleranceInPercent / 100));
                        vMax = Math.Max(Math.Max(AToolValues.Max(), ARefValues.Max()), ARefValues.Average() * (1 + AToleranceInPercent / 100));
                    }
                    else
                    {
                        // Only ref values to show
                        vMin = Math.Min(ARefValues.Min(), ARefValues.Average() * (1 - AToleranceInPercent / 100));
                        vMax = Math.Max(ARefValues.Max(), ARefValues.Average() * (1 + AToleranceInPercent / 100));
                    }
                }
                else
                {
                    // Normal test
                    vMin = Math.Min(Math.Min(AToolValues.Min(), ARefValues.Min()), ATarget * (1 - AToleranceInPercent / 100));
                    vMax = Math.Max(Math.Max(AToolValues.Max(), ARefValues.Max()), ATarget * (1 + AToleranceInPercent / 100));
                }

                // Widens a zero-height range, such as a single value with zero tolerance, to one
                // unit.
                if (vMin == vMax)
                    vMax = vMin + 1;
            }

            // Doubling, rounding and halving snaps each bound outward to half units. The 0.1 nudge
            // adds a half step when a bound already sits on one, so 9.5 becomes 9 and 10.5 becomes
            // 11.
            vChart.YAxis.MinimumScale = Math.Floor(vMin * 2.0 - 0.1) / 2.0;
            vChart.YAxis.MaximumScale = Math.Ceiling(vMax * 2.0 + 0.1) / 2.0;

            Series vSeries;

            // The same all-zero check as above leaves out a tool series of only zeros, and the
            // reference series then becomes SeriesCollection[0].
            if (AToolValues.Length > 0 && (AToolValues.Max() != 0 || AToolValues.Min() != 0))
            {
                // Tool test results
                vSeries = vChart.SeriesCollection.AddSeries();
                vSeries.Name = AToolTargetName;
                vSeries.LineFormat.Color = Colors.Black;
                vSeries.LineFormat.Width = 1;
                vSeries.MarkerStyle = MarkerStyle.X;
                vSeries.MarkerSize = 3;
                vSeries.Add(AToolValues);
            }

            // Ref values
            vSeries = vChart.SeriesCollection.AddSeries();
            vSeries.Name = "Reference";
            vSeries.LineFormat.Color = Colors.Red;
            vSeries.LineFormat.Width = 1;
            vSeries.MarkerStyle = MarkerStyle.Diamond;
            vSeries.MarkerSize = 3;
            vSeries.Add(ARefValues);

            if (ATarget != 0)
            {
                // Normal test

                // UCL
                vSeries = vChart.SeriesCollection.AddSeries();
                vSeries.Name = "UCL";
                vSeries.ChartType = ChartType.Line;
                vSeries.LineFormat.Color = Colors.DarkGray;
                vSeries.LineFormat.Width = 3;
                vSeries.MarkerStyle = MarkerStyle.None;
                // Each limit line gets one point per point of the first series, so it spans the
                // same X range as the data.
                for (int i = 0; i < vChart.SeriesCollection[0].Count; i++)
                    vSeries.Add(ATarget * (1 + AToleranceInPercent / 100));

                // LCL
                vSeries = vChart.SeriesCollection.AddSeries();
                vSeries.Name = "LCL";
                vSeries.ChartType = ChartType.Line;
                vSeries.LineFormat.Color = Colors.DarkGray;
                vSeries.LineFormat.Width = 3;
                vSeries.MarkerStyle = MarkerStyle.None;
                for (int i = 0; i < vChart.SeriesCollection[0].Count; i++)
                    vSeries.Add(ATarget * (1 - AToleranceInPercent / 100));
            }

            vChart.XAxis.MajorTickMark = TickMarkType.Outside;
            vChart.XAxis.HasMajorGridlines = false;
            vChart.XAxis.Title.Caption = "";
            // Keeps the labelled points to about 25: 100 tool values give a major tick of 4, and
            // fewer than 50 give 1. The tool count is used even when the tool series was left out.
            vChart.XAxis.MajorTick = Math.Max(1, (int)Math.Floor(AToolValues.Length / 25.0));
            vChart.XAxis.MinorTick = 0;

            vChart.YAxis.MajorTickMark = TickMarkType.Outside;
            vChart.YAxis.Title.Caption = "Torque (" + AUnit + ")";
            vChart.YAxis.Title.Orientation = 90;
            vChart.YAxis.Title.VerticalAlignment = MigraDoc.DocumentObjectModel.Tables.VerticalAlignment.Center;
            vChart.YAxis.LineFormat.Color = Colors.LightGray;
            vChart.YAxis.HasMajorGridlines = true;
            vChart.YAxis.HasMinorGridlines = true;
            // Both scales are truncated before subtracting, so 9 to 11 gives a major tick of 0.5
            // and a minor tick of 0.25. A truncated difference of zero falls back to 0.1 and 0.05.
            int vDistance = (int)vChart.YAxis.MaximumScale - (int)vChart.YAxis.MinimumScale;
            vChart.YAxis.MajorTick = Math.Max(0.1f, vDistance / 4f);
            vChart.YAxis.MinorTick = Math.Max(0.05f, vChart.YAxis.MajorTick / 2);

            vChart.YAxis.MajorGridlines.LineFormat.DashStyle = MigraDoc.DocumentObjectModel.Shapes.DashStyle.Dash;
            vChart.YAxis.MajorGridlines.LineFormat.Color = Colors.LightGray;
            vChart.YAxis.MinorGridlines.LineFormat.DashStyle = MigraDoc.DocumentObjectModel.Shapes.DashStyle.Dash;
            vChart.YAxis.MinorGridlines.LineFormat.Color = Colors.LightGray;
            vChart.PlotArea.LineFormat.Color = Colors.LightGray;
            vChart.PlotArea.LineFormat.Width = 1;
            vChart.PlotArea.LineFormat.Visible = true;

            XSeries vXSeries = vChart.XValues.AddXSeries();
            for (int i = 0; i < vChart.SeriesCollection[0].Count; i++)
                vXSeries.Add(((i + 1) % vChart.XAxis.MajorTick == 0) ? (i + 1).ToString() : String.Empty);

            return vChart;
        }
    }

   
}

/*
 * STAND-IN for System.Windows.Forms.DataVisualization.Charting, whose Mono build is an empty shell.
 * It holds only what the program calls: a line chart with one chart area, titles, strip lines, a
 * legend, a zoomable and scrollable X view, pixel/value conversion and hit testing. X values of
 * dates are OLE dates. It is not the framework's control and draws plainly.
 */
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum Docking { Top, Right, Bottom, Left }
    public enum DateTimeIntervalType { Auto, Number, Years, Months, Weeks, Days, Hours, Minutes, Seconds, Milliseconds, NotSet }
    public enum ScrollBarButtonStyles { None, SmallScroll, ResetZoom, All }
    public enum SeriesChartType { Point, Line }
    public enum MarkerStyle { None, Square, Circle }
    public enum ChartElementType { Nothing, PlotArea, DataPoint }

    public class Chart : Control
    {
        public Collection<Title> Titles { get; } = new Collection<Title>();
        public Collection<Series> Series { get; } = new Collection<Series>();
        public ChartAreaCollection ChartAreas { get; }
        public Collection<Legend> Legends { get; } = new Collection<Legend>();

        public Chart()
        {
            ChartAreas = new ChartAreaCollection(this);
            DoubleBuffered = true;
            BackColor = Color.White;
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        /// The rectangle inside the axes: the client area less the titles, the legend and room for
        /// the axis labels.
        /// </summary>
        internal RectangleF PlotRectangle
        {
            get
            {
                float top = 10 + Titles.Sum(t => t.Font.Height + 6);
                float bottom = Height - 66 - (Legends.Count > 0 ? Legends[0].Font.Height + 10 : 0);
                return RectangleF.FromLTRB(70, top, Math.Max(71, Width - 20), Math.Max(top + 1, bottom));
            }
        }

        /// <summary>
        /// This stub reports only Nothing, PlotArea or a point's marker. The library's HitTest also
        /// reports axes, titles and the legend.
        /// </summary>
        public HitTestResult HitTest(int x, int y)
        {
            var result = new HitTestResult();
            ChartArea area = ChartAreas.FirstOrDefault();
            if (area == null || !PlotRectangle.Contains(x, y))
            {
                return result;
            }
            result.ChartArea = area;
            result.ChartElementType = ChartElementType.PlotArea;
            foreach (Series series in Series)
            {
                for (int i = 0; i < series.Points.Count; i++)
                {
                    DataPoint point = series.Points[i];
                    if (point.IsEmpty)
                    {
                        continue;
                    }
                    double dx = area.AxisX.ValueToPixelPosition(point.XValue) - x;
                    double dy = area.AxisY.ValueToPixelPosition(point.YValues[0]) - y;
                    double radius = series.MarkerSize / 2.0 + 1;
                    if (dx * dx + dy * dy <= radius * radius)
                    {
                        result.ChartElementType = ChartElementType.DataPoint;
                        result.Series = series;
                        result.PointIndex = i;
                        return result;
                    }
                }
            }
            return result;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            float y = 8;
            // This stub stacks every title at the top whatever its Docking, and draws the legend
            // centered along the bottom whatever its Docking or Alignment. The library places both
            // by those properties.
            foreach (Title title in Titles)
            {
                using (var brush = new SolidBrush(title.ForeColor))
                {
                    SizeF size = g.MeasureString(title.Text, title.Font);
                    g.DrawString(title.Text, title.Font, brush, (Width - size.Width) / 2, y);
                    y += title.Font.Height + 6;
                }
            }
            ChartArea area = ChartAreas.FirstOrDefault();
            if (area != null)
            {
                area.Paint(g, PlotRectangle, Font);
                PaintSeries(g, area);
            }
            if (Legends.Count > 0)
            {
                PaintLegend(g, Legends[0]);
            }
        }

        /// <summary>
        /// ChartType, ShadowOffset and IsXValueIndexed are ignored here: every series is drawn as a
        /// line at its own X values, with no shadow. The library draws a Point series as markers
        /// only, draws a shadow when ShadowOffset is set, and spaces points by index when
        /// IsXValueIndexed is true.
        /// </summary>
        private void PaintSeries(Graphics g, ChartArea area)
        {
            RectangleF plot = PlotRectangle;
            g.SetClip(plot);
            foreach (Series series in Series)
            {
                using (var pen = new Pen(series.Color, series.BorderWidth))
                using (var marker = new SolidBrush(series.MarkerColor))
                {
                    PointF? previous = null;
                    foreach (DataPoint point in series.Points)
                    {
                        if (point.IsEmpty)
                        {
                            previous = null;
                            continue;
                        }
                        var pixel = new PointF((float)area.AxisX.ValueToPixelPosition(point.XValue),
                                               (float)area.AxisY.ValueToPixelPosition(point.YValues[0]));
                        if (previous != null)
                        {
                            g.DrawLine(pen, previous.Value, pixel);
                        }
                        if (series.MarkerStyle != MarkerStyle.None)
                        {
                            float r = series.MarkerSize / 2f;
                            g.FillEllipse(marker, pixel.X - r, pixel.Y - r, 2 * r, 2 * r);
                        }
                        previous = pixel;
                    }
                }
            }
            g.ResetClip();
        }

        private void PaintLegend(Graphics g, Legend legend)
        {
            float x = Width / 2f - Series.Sum(s => g.MeasureString(s.Name, legend.Font).Width + 30) / 2;
            float y = Height - legend.Font.Height - 8;
            foreach (Series series in Series)
            {
                using (var pen = new Pen(series.Color, series.BorderWidth))
                {
                    g.DrawLine(pen, x, y + legend.Font.Height / 2f, x + 20, y + legend.Font.Height / 2f);
                }
                g.DrawString(series.Name, legend.Font, Brushes.Black, x + 24, y);
                x += g.MeasureString(series.Name, legend.Font).Width + 30;
            }
        }
    }

    public class ChartAreaCollection : Collection<ChartArea>
    {
        private readonly Chart chart;

        internal ChartAreaCollection(Chart chart) => this.chart = chart;

        protected override void InsertItem(int index, ChartArea item)
        {
            item.Chart = chart;
            base.InsertItem(index, item);
        }
    }

    public class ChartArea
    {
        public Axis AxisX { get; }
        public Axis AxisY { get; }
        internal Chart Chart { get; set; }

        public ChartArea()
        {
            AxisX = new Axis(this, true);
            AxisY = new Axis(this, false);
        }

        internal void Paint(Graphics g, RectangleF plot, Font font)
        {
            foreach (StripLine strip in AxisY.StripLines)
            {
                // This stub draws each strip line once, at IntervalOffset, and ignores its
                // Interval. The library repeats a strip every Interval when that is not zero.
                float top = (float)AxisY.ValueToPixelPosition(strip.IntervalOffset + strip.StripWidth);
                float bottom = (float)AxisY.ValueToPixelPosition(strip.IntervalOffset);
                using (var brush = new SolidBrush(strip.BackColor))
                {
                    g.FillRectangle(brush, plot.Left, top, plot.Width, Math.Max(1, bottom - top));
                }
            }
            AxisX.Paint(g, plot, font);
            AxisY.Paint(g, plot, font);
            g.DrawRectangle(Pens.Black, plot.X, plot.Y, plot.Width, plot.Height);
        }
    }

    public class Axis
    {
        private readonly ChartArea area;
        private readonly bool horizontal;

        public bool IsStartedFromZero { get; set; } = true;
        public bool IsMarginVisible { get; set; } = true;
        public LabelStyle LabelStyle { get; } = new LabelStyle();
        public DateTimeIntervalType IntervalType { get; set; } = DateTimeIntervalType.Auto;
        public double Minimum { get; set; } = double.NaN;
        public double Maximum { get; set; } = double.NaN;
        public Grid MajorGrid { get; } = new Grid();
        public AxisScaleView ScaleView { get; }
        public AxisScrollBar ScrollBar { get; } = new AxisScrollBar();
        public string Title { get; set; } = "";
        public Collection<StripLine> StripLines { get; } = new Collection<StripLine>();

        internal Axis(ChartArea area, bool horizontal)
        {
            this.area = area;
            this.horizontal = horizontal;
            ScaleView = new AxisScaleView(this);
        }

        private int extentKey = -1;
        private double dataMin, dataMax;

        /// <summary>
        /// The smallest and largest value of the non-empty points, worked out again only when the
        /// number of series or points changes (the program only adds points), since every pixel
        /// conversion needs it.
        /// </summary>
        private void UpdateExtent()
        {
            Collection<Series> series = area.Chart?.Series ?? new Collection<Series>();
            int key = series.Count + 31 * series.Sum(s => s.Points.Count);
            if (key == extentKey) return;
            var values = series.SelectMany(s => s.Points).Where(p => !p.IsEmpty).Select(p => horizontal ? p.XValue : p.YValues[0]).ToList();
            dataMin = values.DefaultIfEmpty(0).Min();
            dataMax = values.DefaultIfEmpty(1).Max();
            extentKey = key;
        }

        /// <summary>
        /// Minimum and Maximum where set, otherwise the data's extent (from zero for a value axis
        /// that starts from zero).
        /// </summary>
        internal double ScaleMinimum
        {
            get
            {
                if (!double.IsNaN(Minimum)) return Minimum;
                UpdateExtent();
                return IsStartedFromZero ? Math.Min(0, dataMin) : dataMin;
            }
        }

        internal double ScaleMaximum
        {
            get
            {
                if (!double.IsNaN(Maximum)) return Maximum;
                UpdateExtent();
                return dataMax > ScaleMinimum ? dataMax : ScaleMinimum + 1;
            }
        }

        private RectangleF Plot => area.Chart?.PlotRectangle ?? RectangleF.Empty;

        internal void Invalidate() => area.Chart?.Invalidate();

        public double ValueToPixelPosition(double axisValue)
        {
            if (double.IsNaN(axisValue) || double.IsInfinity(axisValue))
                throw new ArgumentException("The value is not a number.", nameof(axisValue));
            double min = ScaleView.ViewMinimum, range = ScaleView.ViewMaximum - min;
            RectangleF plot = Plot;
            return horizontal
                ? plot.Left + (axisValue - min) / range * plot.Width
                : plot.Bottom - (axisValue - min) / range * plot.Height;
        }

        /// <summary>
        /// Throws ArgumentException for a pixel outside the plot area.
        /// </summary>
        public double PixelPositionToValue(double position)
        {
            RectangleF plot = Plot;
            double start = horizontal ? plot.Left : plot.Top, length = horizontal ? plot.Width : plot.Height;
            if (length <= 0 || position < start || position > start + length)
                throw new ArgumentException("The position lies outside the plot area.", nameof(position));
            double fraction = (position - start) / length;
            double min = ScaleView.ViewMinimum, range = ScaleView.ViewMaximum - min;
            return horizontal ? min + fraction * range : ScaleView.ViewMaximum - fraction * range;
        }

        /// <summary>
        /// This stub uses five equal ticks on every axis, and IntervalType, IsMarginVisible and the
        /// scroll bar settings have no effect. The library picks intervals from IntervalType, adds
        /// margins, and shows a scroll bar when it is enabled.
        /// </summary>
        internal void Paint(Graphics g, RectangleF plot, Font font)
        {
            const int ticks = 5;
            double min = ScaleView.ViewMinimum, max = ScaleView.ViewMaximum;
            using (var gridPen = new Pen(MajorGrid.LineColor))
            {
                for (int i = 0; i <= ticks; i++)
                {
                    double value = min + (max - min) * i / ticks;
                    float p = (float)ValueToPixelPosition(value);
                    // LabelStyle.Format is used here only for X values within the OLE date range,
                    // and Y labels always use "0.##". The library applies the format on either
                    // axis.
                    string label = horizontal && LabelStyle.Format != null && value >= -657435 && value <= 2958465
                        ? DateTime.FromOADate(value).ToString(LabelStyle.Format)
                        : value.ToString("0.##");
                    SizeF size = g.MeasureString(label, font);
                    if (horizontal)
                    {
                        g.DrawLine(gridPen, p, plot.Top, p, plot.Bottom);
                        g.DrawString(label, font, Brushes.Black, p - size.Width / 2, plot.Bottom + 3);
                    }
                    else
                    {
                        g.DrawLine(gridPen, plot.Left, p, plot.Right, p);
                        g.DrawString(label, font, Brushes.Black, plot.Left - size.Width - 3, p - size.Height / 2);
                    }
                }
            }
            // Only the X axis title is drawn in this stub; the library also draws the Y axis
            // title.
            if (horizontal && !string.IsNullOrEmpty(Title))
            {
                SizeF size = g.MeasureString(Title, font);
                g.DrawString(Title, font, Brushes.Black, plot.Left + (plot.Width - size.Width) / 2, plot.Bottom + 2 * font.Height + 6);
            }
        }
    }

    public class LabelStyle
    {
        public string Format { get; set; }
    }

    public class Grid
    {
        public Color LineColor { get; set; } = Color.Black;
    }

    public class AxisScrollBar
    {
        public bool Enabled { get; set; }
        public ScrollBarButtonStyles ButtonStyle { get; set; }
        public Color BackColor { get; set; }
        public Color ButtonColor { get; set; }
    }

    /// <summary>
    /// The visible part of an axis: the whole scale until Zoom sets a view, which Scroll then moves
    /// without changing its size.
    /// </summary>
    public class AxisScaleView
    {
        private readonly Axis axis;
        private double position = double.NaN;
        private double size = double.NaN;

        internal AxisScaleView(Axis axis) => this.axis = axis;

        public bool Zoomable { get; set; } = true;

        public double ViewMinimum => double.IsNaN(position) ? axis.ScaleMinimum : position;

        public double ViewMaximum => double.IsNaN(size) ? axis.ScaleMaximum : position + size;

        public void Zoom(double viewStart, double viewEnd)
        {
            if (!Zoomable || viewEnd <= viewStart) return;
            position = viewStart;
            size = viewEnd - viewStart;
            axis.Invalidate();
        }

        public void Scroll(double newPosition)
        {
            if (double.IsNaN(size))
            {
                size = axis.ScaleMaximum - axis.ScaleMinimum;
            }
            position = newPosition;
            axis.Invalidate();
        }
    }

    public class Title
    {
        public string Text { get; set; }
        public Docking Docking { get; set; }
        public Font Font { get; set; }
        public Color ForeColor { get; set; }

        public Title(string text, Docking docking, Font font, Color color)
        {
            Text = text;
            Docking = docking;
            Font = font;
            ForeColor = color;
        }
    }

    public class StripLine
    {
        public double Interval { get; set; }
        public double IntervalOffset { get; set; }
        public double StripWidth { get; set; }
        public Color BackColor { get; set; }
    }

    public class Series
    {
        public string Name { get; set; } = "";
        public SeriesChartType ChartType { get; set; }
        public DataPointCollection Points { get; } = new DataPointCollection();
        /// <summary>
        /// This stub defaults every series to blue, while the library gives each series a color
        /// from its palette.
        /// </summary>
        public Color Color { get; set; } = Color.Blue;
        public int BorderWidth { get; set; } = 1;
        public int ShadowOffset { get; set; }
        public MarkerStyle MarkerStyle { get; set; }
        public int MarkerSize { get; set; } = 5;
        public Color MarkerColor { get; set; } = Color.Blue;
        public bool IsXValueIndexed { get; set; }
    }

    public class DataPoint
    {
        public double XValue { get; set; }
        public double[] YValues { get; set; }
        public bool IsEmpty { get; set; }

        public DataPoint(double xValue, double yValue)
        {
            XValue = xValue;
            YValues = new[] { yValue };
        }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        /// <summary>
        /// A DateTime x is stored as its OLE date; returns the new point's index.
        /// </summary>
        public int AddXY(object xValue, params object[] yValue)
        {
            double x = xValue is DateTime time ? time.ToOADate() : Convert.ToDouble(xValue);
            Add(new DataPoint(x, Convert.ToDouble(yValue[0])));
            return Count - 1;
        }
    }

    public class Legend
    {
        public Docking Docking { get; set; } = Docking.Right;
        public StringAlignment Alignment { get; set; }
        public Font Font { get; set; } = Control.DefaultFont;
        public Color BorderColor { get; set; }
    }

    public class HitTestResult
    {
        public ChartElementType ChartElementType { get; internal set; }
        public Series Series { get; internal set; }
        public int PointIndex { get; internal set; } = -1;
        public ChartArea ChartArea { get; internal set; }
    }
}

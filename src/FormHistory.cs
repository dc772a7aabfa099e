/*
 * Shows one device's stored readings for a chosen month as a grid and as a line chart, and lets
 * the user delete or export that month. The query button loads records from HistoryManager into
 * deviceHistoryRecords, rebuilds the chart from that list, then fills the grid. The delete
 * buttons use the year and month parsed from the picker text, and the export writes that list
 * under the month it was queried for. Each query
 * recreates chart1 and chartArea1; the mouse handlers read them, along with isDragging and
 * mouseDownPoint, to give click tooltips, wheel zoom and right-button panning. The code treats the
 * list as newest first throughout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using FENDARIA.Controls.Language;

namespace FENDARIA
{
    public class FormHistory : Form
    {
        /// <summary>
        /// Device address passed in by the caller; it scopes the query and the single-device
        /// delete, but not the delete-all.
        /// </summary>
        private byte address;
        /// <summary>
        /// One tooltip instance, reused for every chart click so a new tip replaces the previous
        /// one.
        /// </summary>
        private ToolTip toolTip1 = new ToolTip();
        /// <summary>
        /// Rebuilt by CreateChart on every non-empty query; the mouse handlers always read the
        /// current instance.
        /// </summary>
        private ChartArea chartArea1;
        private Chart chart1;
        private HistoryManager historyManager = new HistoryManager();
        /// <summary>
        /// Holds the last query result, newest first; the chart, the export and the wheel limits
        /// all read from it.
        /// </summary>
        private List<DeviceHistoryRecord> deviceHistoryRecords = new List<DeviceHistoryRecord>();
        /// <summary>
        /// The picker text ("yyyy-MM") of the last query, which names the export of its records.
        /// </summary>
        private string queriedMonth;
        /// <summary>
        /// Set only while the right mouse button is held on the chart; MouseMove pans only while it
        /// is true.
        /// </summary>
        private bool isDragging;
        /// <summary>
        /// Pixel anchor for panning; MouseMove resets it after every applied scroll, so each move
        /// pans by the distance since the previous event.
        /// </summary>
        private Point mouseDownPoint;

        private IContainer components = null;
        private Label label1;
        private GroupBox FormHisDataBox;
        private TabControl FormHisTabControl;
        private TabPage PageTabel;
        private DataGridView dataGridView1;
        private TabPage PageChart;
        private DateTimePicker dateTimePicker1;
        private Button ButtonSelect;
        private Button ButtonDel;
        private Button ButtonExport;
        private GroupBox FormHisSelectBox;
        private Button ButtonDelAll;

        /// <summary>
        /// Designer controls must exist before the language manager can relabel them, so
        /// InitializeComponent runs first. The picker is then reset to now, replacing the fixed
        /// value the designer assigns.
        /// </summary>
        public FormHistory(byte address)
        {
            InitializeComponent();
            InitializeLanguage();
            this.address = address;
            dateTimePicker1.Value = DateTime.Now;
        }
        private void InitializeLanguage()
        {
            // Picks the string table from the current UI thread culture name, then rewrites the
            // text of this form's controls.
            LanguageManager.SetLanguage(Thread.CurrentThread.CurrentUICulture.Name);
            LanguageManager.ApplyLanguageToForm(this);
        }
        private void FormHistory_Load(object sender, EventArgs e)
        {
            // Columns are added at load time, not in the designer, so their headers use the
            // localized strings.
            dataGridView1.Columns.Add("No.", LanguageManager.GetString("FormHistory_Colums_No"));
            dataGridView1.Columns.Add("Timestamp", LanguageManager.GetString("FormHistory_Colums_Time"));
            // Under the grid's Fill sizing mode, a weight of 200 against the default 100 makes the
            // timestamp column twice as wide as the others.
            dataGridView1.Columns[1].FillWeight = 200;
            dataGridView1.Columns.Add("Address", LanguageManager.GetString("FormHistory_Colums_Addr"));
            dataGridView1.Columns.Add("RValue", LanguageManager.GetString("FormHistory_Colums_RValue"));
            dataGridView1.Columns.Add("RUnit", LanguageManager.GetString("FormHistory_Colums_Unit"));
        }
        /// <summary>
        /// Replaces the chart page's contents, disposing the previous chart, with a new chart built
        /// from deviceHistoryRecords. With no records the page is left empty, and no chart or
        /// handlers are created.
        /// </summary>
        private void CreateChart()
        {
            chart1?.Dispose();
            PageChart.Controls.Clear();
            // Without this early return, indexing the first and last record below would throw on
            // an empty list.
            if (deviceHistoryRecords.Count == 0)
            {
                return;
            }
            chart1 = new Chart
            {
                Dock = DockStyle.Fill
            };
            // 配置图表区
            chartArea1 = new ChartArea();
            // Lets the X axis start near the data's dates instead of at OLE date zero.
            chartArea1.AxisX.IsStartedFromZero = false;
            chartArea1.AxisX.IsMarginVisible = true;
            // 配置X轴（时间轴）
            chartArea1.AxisX.LabelStyle.Format = "HH:mm\n yyyy-MM-dd";
            chartArea1.AxisX.IntervalType = DateTimeIntervalType.Auto;
            // 动态计算可视区域范围
            // The list is newest first, so the last record holds the oldest time.
            double dataMaxTime = deviceHistoryRecords[0].Timestamp.ToOADate();
            double dataMinTime = deviceHistoryRecords[deviceHistoryRecords.Count - 1].Timestamp.ToOADate();
            // 计算时间范围并添加2%边距
            double timeRange = dataMaxTime - dataMinTime;
            // Pads each side by 2% of the span; a single reading, or identical timestamps, gives a
            // zero span, so one minute (1/24/60 of a day) is used instead. Example: a 10-day span
            // gives a 0.2-day margin on each side.
            double timeMargin = timeRange > 0 ? timeRange * 0.02 : 1.0 / 24 / 60;
            chartArea1.AxisX.Minimum = dataMinTime - timeMargin;
            chartArea1.AxisX.Maximum = dataMaxTime + timeMargin;
            // Y轴区域
            chartArea1.AxisY.Maximum = 2300;
            // 网格样式
            chartArea1.AxisX.MajorGrid.LineColor = Color.LightGray;
            chartArea1.AxisY.MajorGrid.LineColor = Color.LightGray;
            // 配置缩放与拖动功能
            chartArea1.AxisX.ScaleView.Zoomable = true; // 启用缩放
            chartArea1.AxisX.ScrollBar.Enabled = true; // 启用滚动条
            chartArea1.AxisX.ScrollBar.ButtonStyle = ScrollBarButtonStyles.All; // 显示箭头按钮
            chartArea1.AxisX.ScrollBar.BackColor = Color.LightGray; // 滚动条背景色
            chartArea1.AxisX.ScrollBar.ButtonColor = Color.Gray; // 按钮颜色
            chartArea1.AxisX.Title = LanguageManager.GetString("FormHistory_Colums_Time");
            var title = new Title(LanguageManager.GetString("FormHistory_Chart_Title"), Docking.Top, new Font("微软雅黑", 12, FontStyle.Bold), Color.Black);
            chart1.Titles.Add(title);
            // A horizontal yellow band 0.4 units thick is drawn at Y = 2200, just below the fixed
            // Y maximum of 2300.
            int lineValue = 2200;
            chartArea1.AxisY.StripLines.Add(new StripLine
            {
                Interval = 0,
                IntervalOffset = lineValue,
                StripWidth = 0.4,
                BackColor = Color.Yellow,
            });
            // 数据系列配置
            chart1.Series.Add(CreateSeries("R", Color.Red));
            // 设置初始可视范围
            chartArea1.AxisX.ScaleView.Zoom(dataMinTime - timeMargin, dataMaxTime + timeMargin);
            // 组装图表元素
            chart1.ChartAreas.Add(chartArea1);
            // Handlers are attached to each newly built chart; the previous chart is removed from
            // the page by the Clear above.
            chart1.Legends.Add(new Legend());
            chart1.MouseClick += Chart_MouseClick; // 鼠标事件
            chart1.MouseWheel += Chart_MouseWheel;
            chart1.MouseDown += Chart_MouseDown;
            chart1.MouseMove += Chart_MouseMove;
            chart1.MouseUp += Chart_MouseUp;
            // 图例样式设置
            chart1.Legends[0].Docking = Docking.Bottom;
            chart1.Legends[0].Alignment = StringAlignment.Center;
            chart1.Legends[0].Font = new Font("微软雅黑", 9);
            chart1.Legends[0].BorderColor = Color.LightGray;
            PageChart.Controls.Add(chart1);
        }
        // ========== 功能方法区 ==========
        private void Chart_MouseClick(object sender, MouseEventArgs e)
        {
            // A direct hit on a non-empty point wins; otherwise the nearest visible point within
            // 12 pixels is used, and with neither the tooltip is hidden.
            Series selectedSeries = null;
            DataPoint nearestPoint = null;
            var hitTestResult = chart1.HitTest(e.X, e.Y);

            // 优先尝试直接命中测试
            if (hitTestResult.ChartElementType == ChartElementType.DataPoint &&
                hitTestResult.Series != null &&
                hitTestResult.PointIndex >= 0 &&
                hitTestResult.PointIndex < hitTestResult.Series.Points.Count)
            {
                var dp = hitTestResult.Series.Points[hitTestResult.PointIndex];
                if (!dp.IsEmpty)
                {
                    selectedSeries = hitTestResult.Series;
                    nearestPoint = dp;
                }
            }

            // 如果直接命中失败且在绘图区域内，搜索最近点
            if (nearestPoint == null && IsInsidePlotArea(e.X, e.Y))
            {
                FindNearestPoint(e.X, e.Y, out selectedSeries, out nearestPoint);
            }

            // 隐藏或显示工具提示
            if (nearestPoint == null)
            {
                toolTip1.Hide(chart1);
            }
            else
            {
                // Only the "R" series is ever created here, so the tooltip always shows ohms; any
                // other series name would show amperes.
                string unit = selectedSeries.Name == "R" ? "Ω" : "A";
                string name = selectedSeries.Name == "R" ? LanguageManager.GetString("FormHistory_Colums_R") : LanguageManager.GetString("FormHistory_Colums_I");
                // Shown 10 pixels below and right of the cursor for 2000 ms.
                toolTip1.Show(
                               $"{name}\n" +
                               $"{LanguageManager.GetString("FormHistory_Colums_Time")}: {DateTime.FromOADate(nearestPoint.XValue)}\n" +
                               $"{LanguageManager.GetString("FormHistory_Colums_Value")}: {nearestPoint.YValues[0]:0.###}{unit}",
                               chart1, e.X + 10, e.Y + 10, 2000
                              );
            }
        }
        /// <summary>
        /// Treats an ArgumentException from either pixel-to-value conversion as a click outside the
        /// plot area.
        /// </summary>
        private bool IsInsidePlotArea(int x, int y)
        {
            try
            {
                chartArea1.AxisX.PixelPositionToValue(x);
                chartArea1.AxisY.PixelPositionToValue(y);
                return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }
        /// <summary>
        /// Scans every non-empty point inside the current X view and keeps the one with the
        /// smallest squared pixel distance to the mouse. Squared values save a square root; the
        /// cutoff is compared as 12 * 12 = 144.
        /// </summary>
        private void FindNearestPoint(int mouseX, int mouseY,
                                         out Series outSeries, out DataPoint outPoint)
        {
            outSeries = null;
            outPoint = null;
            double minDistance = double.MaxValue;
            const double maxDistance = 12; // 周边12个像素范围内
            // 计算当前X轴可见范围
            double viewMinX = chartArea1.AxisX.ScaleView.ViewMinimum;
            double viewMaxX = chartArea1.AxisX.ScaleView.ViewMaximum;
            for (int s = 0; s < chart1.Series.Count; s++)
            {
                var series = chart1.Series[s];
                for (int i = 0; i < series.Points.Count; i++)
                {
                    var dp = series.Points[i];
                    // Empty points are the gap markers CreateSeries inserts; they carry NaN and
                    // must never be picked.
                    if (dp.IsEmpty) continue;
                    // 过滤不可见点
                    if (dp.XValue < viewMinX || dp.XValue > viewMaxX) continue;

                    try
                    {
                        // Points whose values cannot be mapped to pixels raise ArgumentException;
                        // the catch below skips them.
                        double px = chartArea1.AxisX.ValueToPixelPosition(dp.XValue);
                        double py = chartArea1.AxisY.ValueToPixelPosition(dp.YValues[0]);

                        double dx = px - mouseX;
                        double dy = py - mouseY;
                        double distance = dx * dx + dy * dy; // 距离平方

                        if (distance < minDistance)
                        {
                            minDistance = distance;
                            outSeries = series;
                            outPoint = dp;
                        }
                    }
                    catch (ArgumentException) { /* 跳过无效坐标 */ }
                }
            }
            // Example: a nearest point 10 px across and 8 px down gives 164, above 144, so nothing
            // is selected.
            if (minDistance > maxDistance * maxDistance)
            {
                outSeries = null;
                outPoint = null;
            }
        }
        /// <summary>
        /// Wheel zoom anchored at the cursor. A negative delta widens the view by 20%, capped at
        /// the full data span. A positive delta narrows it by 20%, floored at one ten-thousandth of
        /// the span.
        /// </summary>
        private void Chart_MouseWheel(object sender, MouseEventArgs e)
        {
            if (isDragging && chart1.HitTest(e.X, e.Y).ChartArea != chartArea1)
            {
                return;
            }
            try
            {
                // 获取X轴视图范围
                double minVisibleX = chartArea1.AxisX.ScaleView.ViewMinimum;
                double maxVisibleX = chartArea1.AxisX.ScaleView.ViewMaximum;
                // 数据时间范围
                double dataMinTime = deviceHistoryRecords[deviceHistoryRecords.Count - 1].Timestamp.ToOADate();
                double dataMaxTime = deviceHistoryRecords[0].Timestamp.ToOADate();
                double cursorPosition = chartArea1.AxisX.PixelPositionToValue(e.X);
                double currentRange = maxVisibleX - minVisibleX;
                // 最小可视范围为数据范围的万分之一
                double minRange = (dataMaxTime - dataMinTime) * 0.0001;
                // 最大可视范围由数据量自动决定
                double maxRange = dataMaxTime - dataMinTime;
                if (e.Delta < 0) // 滚轮向下放大
                {
                    // 放大范围（约120%）
                    double newRange = currentRange * 1.2;
                    // 限制最大范围
                    if (newRange > maxRange)
                    {
                        // When the view already equals the full span, the handler returns without
                        // zooming.
                        if (Math.Abs(currentRange - maxRange) < double.Epsilon)
                        {
                            return; // 已显示全部数据
                        }
                        newRange = maxRange;
                    }
                    // 以鼠标位置为中心调整范围
                    minVisibleX = cursorPosition - (cursorPosition - minVisibleX) * (newRange / currentRange);
                    maxVisibleX = cursorPosition + (maxVisibleX - cursorPosition) * (newRange / currentRange);
                    // 确保不超出数据范围
                    if (minVisibleX < dataMinTime)
                    {
                        minVisibleX = dataMinTime;
                    }
                    else if (maxVisibleX > dataMaxTime)
                    {
                        maxVisibleX = dataMaxTime;
                    }
                    chartArea1.AxisX.ScaleView.Zoom(minVisibleX, maxVisibleX);
                }
                else // 滚轮向上缩小
                {
                    // 缩小范围（约80%）
                    double newRange = currentRange * 0.8;
                    // 限制最小范围
                    if (newRange < minRange)
                    {
                        // At the floor already, nothing changes.
                        if (Math.Abs(currentRange - minRange) < double.Epsilon)
                        {
                            return; // 已达到最小范围
                        }
                        newRange = minRange;
                    }
                    // 以鼠标位置为中心调整范围
                    minVisibleX = cursorPosition - (cursorPosition - minVisibleX) * (newRange / currentRange);
                    maxVisibleX = cursorPosition + (maxVisibleX - cursorPosition) * (newRange / currentRange);
                    // 确保不超出数据范围
                    if (minVisibleX < dataMinTime)
                    {
                        minVisibleX = dataMinTime;
                    }
                    else if (maxVisibleX > dataMaxTime)
                    {
                        maxVisibleX = dataMaxTime;
                    }
                    chartArea1.AxisX.ScaleView.Zoom(minVisibleX, maxVisibleX);
                }
            }
            catch (Exception)
            {
                // 忽略异常，保持当前视图
            }
        }
        /// <summary>
        /// Right-button press starts panning; left clicks are left to the tooltip handler.
        /// </summary>
        private void Chart_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                mouseDownPoint = e.Location;
                isDragging = true;
                chart1.Cursor = Cursors.Hand;
            }
        }
        private void Chart_MouseMove(object sender, MouseEventArgs e)
        {
            if (isDragging && chart1.HitTest(e.X, e.Y).ChartArea == chartArea1)
            {
                try
                {
                    // Time difference between the last anchor and the current mouse position;
                    // positive when dragging left, which moves the view toward later times.
                    double dx = (chartArea1.AxisX.PixelPositionToValue(mouseDownPoint.X) - chartArea1.AxisX.PixelPositionToValue(e.X));
                    // 获取当前视图范围和数据范围
                    double currentMin = chartArea1.AxisX.ScaleView.ViewMinimum;
                    double viewRange = chartArea1.AxisX.ScaleView.ViewMaximum - currentMin;
                    // CreateChart always sets the axis limits, so the series min and max are used
                    // only if those limits are unset (NaN).
                    double dataMin = double.IsNaN(chartArea1.AxisX.Minimum) ? chart1.Series[0].Points.Min(p => p.XValue) : chartArea1.AxisX.Minimum;
                    double dataMax = double.IsNaN(chartArea1.AxisX.Maximum) ? chart1.Series[0].Points.Max(p => p.XValue) : chartArea1.AxisX.Maximum;
                    // 计算新范围并限制在数据边界内
                    double newMin = currentMin + dx;
                    if (newMin < dataMin)
                    {
                        newMin = dataMin;
                    }
                    // Keeps the right edge of the view at or before the axis maximum while the
                    // view width stays the same.
                    if (newMin + viewRange >= dataMax)
                    {
                        newMin = dataMax - viewRange;
                    }
                    // 仅在有位移时应用
                    if (Math.Abs(dx) > 0)
                    {
                        chartArea1.AxisX.ScaleView.Scroll(newMin);
                        mouseDownPoint = e.Location; // 重置基准点
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        private void Chart_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                isDragging = false;
                chart1.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Builds the line series from a reversed copy of deviceHistoryRecords, so points are added
        /// oldest first and the shared list keeps its order.
        /// </summary>
        private Series CreateSeries(string name, Color c)
        {
            Series series = new Series
            {
                ChartType = SeriesChartType.Line,
                Name = name,
            };
            //------设置断点的时间容差（不生成线）-----
            TimeSpan maxGap = TimeSpan.FromMinutes(5);
            var filterRecords = new List<DeviceHistoryRecord>(deviceHistoryRecords);
            filterRecords.Reverse();
            // Indexing the first item requires a non-empty list; CreateChart returns before
            // calling here when there are no records.
            DateTime prevTime = filterRecords[0].Timestamp;
            filterRecords.ForEach((item) =>
            {
                double value = item.RValue;
                // Example: readings at 10:00 and 10:12 are 12 minutes apart, so an empty point at
                // 10:05 is inserted before 10:12 and the line stops at 10:00.
                if (item.Timestamp - prevTime > maxGap)
                {
                    // 添加空数据点实现视觉断开
                    var breakPoint = new DataPoint(
                        prevTime.AddMinutes(5).ToOADate(), double.NaN
                    );
                    breakPoint.IsEmpty = true;
                    series.Points.Add(breakPoint);
                }
                prevTime = item.Timestamp; // 更新为最新时间
                series.Points.AddXY(item.Timestamp, value);
            });
            series.Color = c;
            series.BorderWidth = 2;
            series.ShadowOffset = 1;
            series.MarkerStyle = MarkerStyle.Circle;
            series.MarkerSize = 8;
            series.MarkerColor = c;
            // Points are placed by real time, not by index, so gaps in time show as gaps on the
            // axis.
            series.IsXValueIndexed = false;
            return series;
        }

        /// <summary>
        /// Reloads the month: clears the list and grid, queries by year, month and address,
        /// rebuilds the chart, then numbers and adds grid rows.
        /// </summary>
        private void ButtonSelect_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(dateTimePicker1.Text))
            {
                return;
            }
            deviceHistoryRecords.Clear();
            dataGridView1.Rows.Clear();
            // The picker's custom format is "yyyy-MM", so splitting on '-' gives the year and the
            // month number as strings for int.Parse.
            string[] yearMonth = dateTimePicker1.Text.Split('-');
            deviceHistoryRecords = historyManager.QueryByTimeRangeByYearAndMonth(int.Parse(yearMonth[0]), int.Parse(yearMonth[1]), address);
            queriedMonth = dateTimePicker1.Text;
            CreateChart();
            deviceHistoryRecords.ForEach((record) =>
            {
                // The grid was cleared above and disallows new rows, so the row count plus one
                // gives 1-based numbering in list order.
                int no = dataGridView1.Rows.Count;
                // Values of 10000 or more show as "OL"; the rest show with at most two decimals.
                dataGridView1.Rows.Add(new object[] { no + 1, record.Timestamp, record.Address, record.RValue >= 10000 ? "OL" : record.RValue.ToString("0.##"), "Ω" });
            });
        }

        /// <summary>
        /// After confirmation, removes the selected month's data for this form's address only and
        /// clears the local list, grid and chart.
        /// </summary>
        private void ButtonDel_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(dateTimePicker1.Text))
            {
                return;
            }
            if (MessageBox.Show(LanguageManager.GetString("Message_DelData"), LanguageManager.GetString("Message_Notice"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
            {
                // The local list is cleared before the database delete, so a later export writes
                // no rows until a new query runs.
                deviceHistoryRecords.Clear();
                dataGridView1.Rows.Clear();
                CreateChart();
                string[] yearMonth = dateTimePicker1.Text.Split('-');
                historyManager.DeleteDeviceDataInMonthNum(int.Parse(yearMonth[0]), int.Parse(yearMonth[1]), address);
            }
        }

        /// <summary>
        /// Writes the last queried records to "&lt;yyyy-MM&gt;.xlsx", named after their month (the
        /// picker's before any query), under an export folder beside the application and shows
        /// the folder path when done.
        /// </summary>
        private void ButtonExport_Click(object sender, EventArgs e)
        {
            // 生成文件名（示例：2025-04.xlsx）
            string fileName = AppDomain.CurrentDomain.BaseDirectory + @"\export\" + (queriedMonth ?? dateTimePicker1.Text) + ".xlsx";
            // 确保目录存在
            string directory = Path.GetDirectoryName(fileName);
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
            // 处理重名文件
            int counter = 1;
            // Each retry adds a suffix to the previous name, so an existing <yyyy-MM>.xlsx leads
            // to <yyyy-MM>_1.xlsx, then <yyyy-MM>_1_2.xlsx.
            while (File.Exists(fileName))
            {
                fileName = Path.Combine(Path.GetDirectoryName(fileName), $"{Path.GetFileNameWithoutExtension(fileName)}_{counter}{Path.GetExtension(fileName)}");
                counter++;
            }
            historyManager.ExportToExcel(fileName, deviceHistoryRecords);
            Utils.ShowNonBlockingMessage(LanguageManager.GetString("Message_ExportSuccess") + directory);
        }

        /// <summary>
        /// Same flow as ButtonDel_Click, but the delete call passes no address, so it covers the
        /// selected month for every device.
        /// </summary>
        private void ButtonDelAll_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(dateTimePicker1.Text))
            {
                return;
            }
            if (MessageBox.Show(LanguageManager.GetString("Message_DelAllData"), LanguageManager.GetString("Message_Notice"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
            {
                deviceHistoryRecords.Clear();
                dataGridView1.Rows.Clear();
                CreateChart();
                string[] yearMonth = dateTimePicker1.Text.Split('-');
                historyManager.DeleteDataByYearAndMonth(int.Parse(yearMonth[0]), int.Parse(yearMonth[1]));
            }
        }

        /// <summary>
        /// Releases designer components, then lets the base Form dispose its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed layout: a title label, a month picker with query, delete, export and
        /// delete-all buttons, and a tab control holding the grid page and the empty chart page
        /// that CreateChart fills.
        /// </summary>
        private void InitializeComponent()
        {
            label1 = new Label();
            FormHisDataBox = new GroupBox();
            FormHisTabControl = new TabControl();
            PageTabel = new TabPage();
            dataGridView1 = new DataGridView();
            PageChart = new TabPage();
            dateTimePicker1 = new DateTimePicker();
            ButtonSelect = new Button();
            ButtonDel = new Button();
            ButtonExport = new Button();
            FormHisSelectBox = new GroupBox();
            ButtonDelAll = new Button();
            FormHisDataBox.SuspendLayout();
            FormHisTabControl.SuspendLayout();
            PageTabel.SuspendLayout();
            ((ISupportInitialize)dataGridView1).BeginInit();
            FormHisSelectBox.SuspendLayout();
            SuspendLayout();
            // 
            // label1
            // 
            label1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            label1.Location = new Point(0, 0);
            label1.Margin = new Padding(5, 0, 5, 0);
            label1.Name = "label1";
            label1.Size = new Size(883, 66);
            label1.TabIndex = 0;
            label1.Text = "历史数据";
            label1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // FormHisDataBox
            // 
            FormHisDataBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            FormHisDataBox.Controls.Add(FormHisTabControl);
            FormHisDataBox.Font = new Font("黑体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            FormHisDataBox.Location = new Point(33, 166);
            FormHisDataBox.Name = "FormHisDataBox";
            FormHisDataBox.Size = new Size(816, 494);
            FormHisDataBox.TabIndex = 6;
            FormHisDataBox.TabStop = false;
            FormHisDataBox.Text = "查询结果";
            // 
            // FormHisTabControl
            // 
            FormHisTabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            FormHisTabControl.Controls.Add(PageTabel);
            FormHisTabControl.Controls.Add(PageChart);
            FormHisTabControl.Font = new Font("黑体", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            FormHisTabControl.Location = new Point(6, 23);
            FormHisTabControl.Margin = new Padding(2, 4, 2, 4);
            FormHisTabControl.Name = "FormHisTabControl";
            FormHisTabControl.SelectedIndex = 0;
            FormHisTabControl.Size = new Size(805, 467);
            FormHisTabControl.TabIndex = 4;
            // 
            // PageTabel
            // 
            PageTabel.BackColor = SystemColors.Menu;
            PageTabel.Controls.Add(dataGridView1);
            PageTabel.Location = new Point(4, 26);
            PageTabel.Margin = new Padding(2, 4, 2, 4);
            PageTabel.Name = "PageTabel";
            PageTabel.Padding = new Padding(2, 4, 2, 4);
            PageTabel.Size = new Size(797, 437);
            PageTabel.TabIndex = 0;
            PageTabel.Text = "表格";
            // 
            // dataGridView1
            // 
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;
            dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dataGridView1.BackgroundColor = SystemColors.Window;
            dataGridView1.BorderStyle = BorderStyle.None;
            dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridView1.Dock = DockStyle.Fill;
            dataGridView1.Location = new Point(2, 4);
            dataGridView1.Margin = new Padding(0);
            dataGridView1.Name = "dataGridView1";
            dataGridView1.ReadOnly = true;
            dataGridView1.RowHeadersVisible = false;
            dataGridView1.RowTemplate.Height = 23;
            dataGridView1.Size = new Size(793, 429);
            dataGridView1.TabIndex = 0;
            // 
            // PageChart
            // 
            PageChart.BackColor = SystemColors.Window;
            PageChart.Location = new Point(4, 26);
            PageChart.Margin = new Padding(2, 4, 2, 4);
            PageChart.Name = "PageChart";
            PageChart.Padding = new Padding(8, 4, 8, 4);
            PageChart.Size = new Size(797, 437);
            PageChart.TabIndex = 1;
            PageChart.Text = "图表";
            // 
            // dateTimePicker1
            // 
            dateTimePicker1.CalendarFont = new Font("黑体", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 134);
            dateTimePicker1.CustomFormat = "yyyy-MM";
            dateTimePicker1.Font = new Font("黑体", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            dateTimePicker1.Format = DateTimePickerFormat.Custom;
            dateTimePicker1.Location = new Point(50, 37);
            dateTimePicker1.Margin = new Padding(2, 4, 2, 4);
            dateTimePicker1.Name = "dateTimePicker1";
            dateTimePicker1.ShowUpDown = true;
            dateTimePicker1.Size = new Size(143, 26);
            dateTimePicker1.TabIndex = 2;
            dateTimePicker1.Value = new DateTime(2025, 8, 4, 16, 48, 6, 0);
            // 
            // ButtonSelect
            // 
            ButtonSelect.BackColor = SystemColors.GradientInactiveCaption;
            ButtonSelect.Font = new Font("黑体", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            ButtonSelect.Location = new Point(240, 35);
            ButtonSelect.Margin = new Padding(2, 4, 2, 4);
            ButtonSelect.Name = "ButtonSelect";
            ButtonSelect.Size = new Size(72, 28);
            ButtonSelect.TabIndex = 4;
            ButtonSelect.Text = "查询";
            ButtonSelect.UseVisualStyleBackColor = false;
            ButtonSelect.Click += ButtonSelect_Click;
            // 
            // ButtonDel
            // 
            ButtonDel.BackColor = SystemColors.GradientInactiveCaption;
            ButtonDel.Font = new Font("黑体", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            ButtonDel.Location = new Point(370, 35);
            ButtonDel.Margin = new Padding(2, 4, 2, 4);
            ButtonDel.Name = "ButtonDel";
            ButtonDel.Size = new Size(72, 28);
            ButtonDel.TabIndex = 5;
            ButtonDel.Text = "删除";
            ButtonDel.UseVisualStyleBackColor = false;
            ButtonDel.Click += ButtonDel_Click;
            // 
            // ButtonExport
            // 
            ButtonExport.BackColor = SystemColors.GradientInactiveCaption;
            ButtonExport.Font = new Font("黑体", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            ButtonExport.Location = new Point(507, 35);
            ButtonExport.Margin = new Padding(2, 4, 2, 4);
            ButtonExport.Name = "ButtonExport";
            ButtonExport.Size = new Size(72, 28);
            ButtonExport.TabIndex = 6;
            ButtonExport.Text = "导出";
            ButtonExport.UseVisualStyleBackColor = false;
            ButtonExport.Click += ButtonExport_Click;
            // 
            // FormHisSelectBox
            // 
            FormHisSelectBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            FormHisSelectBox.Controls.Add(ButtonDelAll);
            FormHisSelectBox.Controls.Add(ButtonExport);
            FormHisSelectBox.Controls.Add(ButtonDel);
            FormHisSelectBox.Controls.Add(ButtonSelect);
            FormHisSelectBox.Controls.Add(dateTimePicker1);
            FormHisSelectBox.Font = new Font("黑体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            FormHisSelectBox.Location = new Point(33, 59);
            FormHisSelectBox.Name = "FormHisSelectBox";
            FormHisSelectBox.Size = new Size(816, 88);
            FormHisSelectBox.TabIndex = 5;
            FormHisSelectBox.TabStop = false;
            FormHisSelectBox.Text = "选择月份";
            // 
            // ButtonDelAll
            // 
            ButtonDelAll.BackColor = SystemColors.GradientInactiveCaption;
            ButtonDelAll.Font = new Font("黑体", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            ButtonDelAll.Location = new Point(684, 34);
            ButtonDelAll.Margin = new Padding(2, 4, 2, 4);
            ButtonDelAll.Name = "ButtonDelAll";
            ButtonDelAll.Size = new Size(99, 28);
            ButtonDelAll.TabIndex = 7;
            ButtonDelAll.Text = "删除所有";
            ButtonDelAll.UseVisualStyleBackColor = false;
            ButtonDelAll.Click += ButtonDelAll_Click;
            // 
            // FormHistory
            // 
            AutoScaleDimensions = new SizeF(10F, 19F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Control;
            ClientSize = new Size(884, 681);
            Controls.Add(FormHisDataBox);
            Controls.Add(FormHisSelectBox);
            Controls.Add(label1);
            Font = new Font("黑体", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 134);
            Margin = new Padding(5);
            MinimumSize = new Size(900, 720);
            Name = "FormHistory";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "设备历史数据";
            Load += FormHistory_Load;
            FormHisDataBox.ResumeLayout(false);
            FormHisTabControl.ResumeLayout(false);
            PageTabel.ResumeLayout(false);
            ((ISupportInitialize)dataGridView1).EndInit();
            FormHisSelectBox.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}

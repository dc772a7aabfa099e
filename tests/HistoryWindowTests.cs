// The history window: a month's grid and chart, deleting, exporting, and the chart's click, wheel
// and drag rules.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using ClosedXML.Excel;
using Xunit;

namespace FENDARIA.Tests
{
    public class HistoryWindowTests
    {
        private const int Year = 2031;
        private readonly HistoryManager history = new HistoryManager();

        /// <summary>
        /// Only February and March of Year are cleared and refilled, so the grid, chart and
        /// deletion counts below depend on these five rows alone.
        /// </summary>
        public HistoryWindowTests()
        {
            history.DeleteDataByYearAndMonth(Year, 2);
            history.DeleteDataByYearAndMonth(Year, 3);
            // Point 1 has two February 1 rows a minute apart and one on February 3, point 2 one on
            // February 2, and March one row for point 1.
            Save(new DateTime(Year, 2, 1, 10, 0, 0), 1, 5.5);
            Save(new DateTime(Year, 2, 1, 10, 1, 0), 1, 6);
            Save(new DateTime(Year, 2, 3, 12, 0, 0), 1, 6.5);
            Save(new DateTime(Year, 2, 2, 9, 0, 0), 2, 7);
            Save(new DateTime(Year, 3, 1, 9, 0, 0), 1, 8);
        }

        private void Save(DateTime time, byte address, double ohms) =>
            history.Save(new DeviceHistoryRecord { Timestamp = time, Address = address, RValue = ohms });

        /// <summary>
        /// Open shows the window for point 1, picks mid-February and presses select; Pump lets
        /// queued window messages run before the grid and chart are read.
        /// </summary>
        private static FormHistory Open()
        {
            var form = new FormHistory(1);
            form.Show();
            Ui.Find<DateTimePicker>(form, "dateTimePicker1").Value = new DateTime(Year, 2, 15);
            Ui.Click(Ui.Find<Button>(form, "ButtonSelect"));
            Ui.Pump(100);
            return form;
        }

        [Fact]
        public void MonthIsQueriedExportedAndDeletedForThisPointOrAll()
        {
            // The export goes to a file named by year and month under the program's export folder;
            // deleting it first makes sure the workbook read below is from this run.
            string export = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "export", $"{Year}-02.xlsx");
            if (File.Exists(export)) File.Delete(export);
            var texts = new List<string>();
            using (FormHistory form = Open())
            using (Ui.AnswerMessages(texts))
            {
                var grid = Ui.Find<DataGridView>(form, "dataGridView1");
                // The grid lists point 1's three February values newest first, written without
                // trailing zeros, and numbers the rows 1 to 3 in its first column.
                Assert.Equal(new[] { "6.5", "6", "5.5" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[3].Value));
                Assert.Equal(new object[] { 1, 2, 3 }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
                var series = Ui.Get<Chart>(form, "chart1").Series[0];
                // The chart runs oldest first and holds NaN for February 2, the day with no
                // reading for point 1.
                Assert.Equal(new[] { 5.5, 6, double.NaN, 6.5 }, series.Points.Select(p => p.YValues[0]));

                var picker = Ui.Find<DateTimePicker>(form, "dateTimePicker1");
                // The picker is on March when Export is pressed, yet the workbook holds February's
                // rows, so the export uses the month last selected, not the picker's current
                // value.
                picker.Value = new DateTime(Year, 3, 15);
                Ui.Click(Ui.Find<Button>(form, "ButtonExport"));
                picker.Value = new DateTime(Year, 2, 15);
                using (var book = new XLWorkbook(export))
                {
                    var sheet = book.Worksheets.First();
                    // Rows 2 to 4 hold point 1's values newest first and row 5 is empty, so point
                    // 2's row is not exported.
                    Assert.Equal(6.5, sheet.Cell(2, 3).GetValue<double>());
                    Assert.Equal(5.5, sheet.Cell(4, 3).GetValue<double>());
                    Assert.True(sheet.Cell(5, 3).IsEmpty());
                }

                // After its confirmation, ButtonDel removes only point 1's February rows, empties
                // the grid and takes the chart off its tab page; point 2's row remains.
                Ui.Click(Ui.Find<Button>(form, "ButtonDel"));
                Assert.Equal(0, grid.Rows.Count);
                Assert.Empty(Ui.Find<TabPage>(form, "PageChart").Controls);
                Assert.Empty(history.QueryByTimeRangeByYearAndMonth(Year, 2, 1));
                Assert.Single(history.QueryByTimeRangeByYearAndMonth(Year, 2));

                // ButtonDelAll clears the rest of February for every point but leaves March; texts
                // holds both confirmation prompts in the order they were shown.
                Ui.Click(Ui.Find<Button>(form, "ButtonDelAll"));
                Assert.Empty(history.QueryByTimeRangeByYearAndMonth(Year, 2));
                Assert.Single(history.QueryByTimeRangeByYearAndMonth(Year, 3));
                Assert.Equal(new[] { "确定删除本测点本月的数据吗？", "确定删除所有测点本月的数据吗？" }, texts);
            }
        }

        [Fact]
        public void ChartFindsThePointNearAClickZoomsAndPans()
        {
            using (FormHistory form = Open())
            {
                // Showing the chart tab and pumping gives the axes a laid-out size, which the
                // value-to-pixel conversions below depend on.
                Ui.Find<TabControl>(form, "FormHisTabControl").SelectedIndex = 1;
                Ui.Pump(200);
                var chart = Ui.Get<Chart>(form, "chart1");
                var area = Ui.Get<ChartArea>(form, "chartArea1");
                DataPoint last = chart.Series[0].Points.Last();
                int x = (int)area.AxisX.ValueToPixelPosition(last.XValue), y = (int)area.AxisY.ValueToPixelPosition(last.YValues[0]);

                // FindNearestPoint fills its fourth argument by reference: 5 pixels off on each
                // axis still finds the last point, and 30 off finds none.
                var args = new object[] { x - 5, y + 5, null, null };
                Ui.Call(form, "FindNearestPoint", args);
                Assert.Same(last, args[3]);
                args = new object[] { x - 30, y + 30, null, null };
                Ui.Call(form, "FindNearestPoint", args);
                Assert.Null(args[3]);

                // A wheel delta of 120 at the middle of the visible range shrinks the visible X
                // width to 0.8 of what it was.
                double width = area.AxisX.ScaleView.ViewMaximum - area.AxisX.ScaleView.ViewMinimum;
                x = (int)area.AxisX.ValueToPixelPosition(area.AxisX.ScaleView.ViewMinimum + width / 2);
                Ui.Call(form, "Chart_MouseWheel", chart, new MouseEventArgs(MouseButtons.None, 0, x, y, 120));
                double zoomed = area.AxisX.ScaleView.ViewMaximum - area.AxisX.ScaleView.ViewMinimum;
                Assert.Equal(width * 0.8, zoomed, 6);

                double start = area.AxisX.ScaleView.ViewMinimum;
                // onePixel is the X value covered by one pixel at the current zoom.
                double onePixel = area.AxisX.PixelPositionToValue(x) - area.AxisX.PixelPositionToValue(x - 1);
                // A right-button drag of one pixel to the left moves the view's minimum up by
                // onePixel and keeps the zoomed width, so dragging pans without zooming.
                Ui.Call(form, "Chart_MouseDown", chart, new MouseEventArgs(MouseButtons.Right, 1, x, y, 0));
                Ui.Call(form, "Chart_MouseMove", chart, new MouseEventArgs(MouseButtons.Right, 0, x - 1, y, 0));
                Ui.Call(form, "Chart_MouseUp", chart, new MouseEventArgs(MouseButtons.Right, 1, x - 1, y, 0));
                Assert.Equal(onePixel, area.AxisX.ScaleView.ViewMinimum - start, 6);
                Assert.Equal(zoomed, area.AxisX.ScaleView.ViewMaximum - area.AxisX.ScaleView.ViewMinimum, 6);
            }
        }
    }
}

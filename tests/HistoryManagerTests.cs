// HistoryManager on its database file: saving, month queries, deletions, listings and exports.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using Xunit;

namespace FENDARIA.Tests
{
    public class HistoryManagerTests
    {
        private const int Year = 2030;
        /// <summary>
        /// Each xUnit test gets a new instance, so every test runs the constructor below on the
        /// same database, which all these tests share.
        /// </summary>
        private readonly HistoryManager history = new HistoryManager();

        public HistoryManagerTests()
        {
            // Clearing all twelve months of Year before each test keeps rows from earlier tests or
            // runs out of the counts and orders asserted here.
            foreach (int month in Enumerable.Range(1, 12)) history.DeleteDataByYearAndMonth(Year, month);
        }

        /// <summary>
        /// Every saved row is stamped 10:00, so within a test the rows differ in time only by month
        /// and day.
        /// </summary>
        private void Save(int month, int day, byte address, double ohms) =>
            history.Save(new DeviceHistoryRecord { Timestamp = new DateTime(Year, month, day, 10, 0, 0), Address = address, RValue = ohms });

        [Fact]
        public void MonthQueryGivesThisMonthNewestFirstAndFiltersByAddress()
        {
            // March gets two rows for address 1 (days 1 and 20) and one for address 2; April gets
            // one more for address 1.
            Save(3, 1, 1, 10.5);
            Save(3, 20, 1, 11.5);
            Save(3, 10, 2, 99);
            Save(4, 1, 1, 12.5);

            // For address 1 the March query returns 11.5 (day 20) before 10.5 (day 1): newest
            // first, with address 2 and April left out.
            var march = history.QueryByTimeRangeByYearAndMonth(Year, 3, 1);
            Assert.Equal(new[] { 11.5, 10.5 }, march.Select(r => r.RValue));
            // Without an address argument all three March rows come back, so the address filter is
            // optional.
            Assert.Equal(3, history.QueryByTimeRangeByYearAndMonth(Year, 3).Count);
            // The March-to-April range for address 1 is expected as 11.5, 10.5, 12.5: March's rows
            // newest first, then April's row.
            Assert.Equal(new[] { 11.5, 10.5, 12.5 }, history.QueryByTimeRange(new DateTime(Year, 3, 1), new DateTime(Year, 4, 30), 1).Select(r => r.RValue));
        }

        [Fact]
        public void DeletionsRemoveOneDevicesRowsOrTheWholeMonth()
        {
            Save(5, 1, 1, 1);
            Save(5, 2, 2, 2);
            Save(6, 1, 1, 3);

            // Removing address 1 from May leaves address 2's May row, so May still counts as a
            // month with data and the month numbers stay 5 and 6.
            history.DeleteDeviceDataInMonthNum(Year, 5, 1);
            Assert.Equal(new byte[] { 2 }, history.QueryByTimeRangeByYearAndMonth(Year, 5).Select(r => r.Address));
            Assert.Equal(new[] { 5, 6 }, history.GetMonthsWithDataByYearReturnNumber(Year));

            // Deleting the whole month also takes address 2's row; the DateTime variant then
            // reports June as its first day.
            history.DeleteDataByYearAndMonth(Year, 5);
            Assert.Empty(history.QueryByTimeRangeByYearAndMonth(Year, 5));
            Assert.Equal(new[] { new DateTime(Year, 6, 1) }, history.GetMonthsWithDataByYear(Year));
            // Deleting a device in a month without rows is expected to finish without an
            // exception; nothing is asserted after it.
            history.DeleteDeviceDataInMonthNum(Year, 7, 1);
        }

        [Fact]
        public void TopHundredTakesTheNewestAcrossMonths()
        {
            // Address 1 gets 60 August rows, one per minute, with values 0 to 59, and 60 September
            // rows with values 100 to 159.
            for (int i = 0; i < 60; i++)
            {
                history.Save(new DeviceHistoryRecord { Timestamp = new DateTime(Year, 8, 1).AddMinutes(i), Address = 1, RValue = i });
                history.Save(new DeviceHistoryRecord { Timestamp = new DateTime(Year, 9, 1).AddMinutes(i), Address = 1, RValue = 100 + i });
            }

            // The newest 100 are September's 60 (159 down to 100) and then August's newest 40 (59
            // down to 20), so the list runs from 159 to 20.
            var top = history.GetYearTop100Records(Year, 1);
            Assert.Equal(100, top.Count);
            Assert.Equal(159, top.First().RValue);
            Assert.Equal(20, top.Last().RValue);
        }

        [Fact]
        public void ExportsWriteTheQueriedRows()
        {
            Save(10, 1, 3, 7.25);
            Save(10, 2, 3, 8.5);
            // GetTempFileName creates an empty file; the xlsx path appends an extension to a
            // second fresh temporary name.
            string csv = Path.GetTempFileName(), xlsx = Path.GetTempFileName() + ".xlsx";

            CultureInfo culture = CultureInfo.CurrentCulture;
            // German formatting writes decimals with a comma, so this checks that the CSV keeps
            // 8.5 with a dot whatever the current culture is.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                history.ExportToCsv(csv, new DateTime(Year, 10, 1), new DateTime(Year, 10, 31), 3);
            }
            finally
            {
                // Restoring the culture in finally keeps a failing export from leaving later tests
                // on German formatting.
                CultureInfo.CurrentCulture = culture;
            }
            string[] lines = File.ReadAllLines(csv);
            Assert.Equal("Timestamp,Address,RValue", lines[0]);
            // The first data row is October 2, so the CSV is newest first and starts each row with
            // an ISO-style timestamp.
            Assert.StartsWith($"{Year}-10-02T10:00:00", lines[1]);
            Assert.EndsWith(",3,8.5", lines[1]);

            history.ExportToExcelWithConditions(xlsx, new DateTime(Year, 10, 1), new DateTime(Year, 10, 31), 3);
            using (var book = new XLWorkbook(xlsx))
            {
                var sheet = book.Worksheets.First();
                // The workbook also puts the newest row first: row 2 is October 2, row 3 holds
                // October 1's 7.25, and column 4 carries the unit.
                Assert.Equal(new DateTime(Year, 10, 2, 10, 0, 0), sheet.Cell(2, 1).GetDateTime());
                Assert.Equal(3, sheet.Cell(2, 2).GetValue<int>());
                Assert.Equal(7.25, sheet.Cell(3, 3).GetValue<double>());
                Assert.Equal("Ω", sheet.Cell(3, 4).GetString());
            }
        }
    }
}

/*
 * Keeps readings in one SQLite file beside the executable, with one table per calendar month named
 * history_ followed by the year and month. Each call opens its own short-lived connection inside a
 * lock on one shared object, so calls on the same instance run one at a time. Save creates the
 * month's table on demand. Queries work out which months a period covers, skip months that have no
 * table and merge the per-month results. Month listings and month deletions work on whole tables,
 * per-device deletion removes rows, and the exports reuse the range query.
 */
using ClosedXML.Excel;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.Linq;
using System.IO;
using FENDARIA.Controls.Language;

namespace FENDARIA
{
    public class HistoryManager
    {
        /// <summary>
        /// The path is built from the application's base directory, so every instance of the class
        /// reads and writes the same file.
        /// </summary>
        private readonly string _dbPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "device_history.db");
        /// <summary>
        /// Held around each connection's whole lifetime; it is an instance field, so it orders
        /// calls only within one HistoryManager instance.
        /// </summary>
        private readonly object _lock = new object();

        public HistoryManager()
        {
            // Only an empty file is created here; tables appear later, one per month, when Save
            // first writes into that month.
            EnsureDatabase();
        }

        private void EnsureDatabase()
        {
            if (!File.Exists(_dbPath))
            {
                SQLiteConnection.CreateFile(_dbPath);
            }
        }

        /// <summary>
        /// Year 2024 month 3 gives history_202403; every month-based method below finds its table
        /// through this same naming.
        /// </summary>
        private string GetTableName(DateTime time) =>
            $"history_{time:yyyyMM}";

        private void EnsureTable(DateTime time)
        {
            var tableName = GetTableName(time);
            lock (_lock)
            {
                using (var conn = new SQLiteConnection($"Data Source={_dbPath}"))
                {
                    conn.Open();
                    using (var cmd = conn.CreateCommand())
                    {
                        // IF NOT EXISTS makes repeated calls harmless, which lets Save call this
                        // before every insert.
                        cmd.CommandText = $"CREATE TABLE IF NOT EXISTS {tableName} (" +
                                         "Timestamp TEXT, " +
                                         "Address INTEGER, " +
                                         "RValue REAL, " +
                                         "IValue REAL, " +
                                         "Unit INTEGER)";
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }

        public void Save(DeviceHistoryRecord record)
        {
            var tableName = GetTableName(record.Timestamp);
            // EnsureTable takes and releases the lock itself, so creating the table and inserting
            // the row are two separate locked steps.
            EnsureTable(record.Timestamp);

            lock (_lock)
            {
                using (var conn = new SQLiteConnection($"Data Source={_dbPath}"))
                {
                    conn.Open();
                    using (var cmd = conn.CreateCommand())
                    {
                        // Only the timestamp, address and R value are written; the IValue and Unit
                        // columns are not set by this insert.
                        cmd.CommandText = $"INSERT INTO {tableName} " +
                                        "(Timestamp, Address, RValue) VALUES (@ts, @addr, @rval)";
                        // Timestamps are stored as round-trip ("o") text, and the range queries
                        // compare these strings, so BETWEEN and ORDER BY follow text order.
                        cmd.Parameters.AddWithValue("@ts", record.Timestamp.ToString("o"));
                        cmd.Parameters.AddWithValue("@addr", record.Address);
                        cmd.Parameters.AddWithValue("@rval", record.RValue);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Tables are visited oldest month first and each table's rows come newest first, so the
        /// combined list runs by month ascending and by time descending within a month. The result
        /// is empty when no table exists for the period.
        /// </summary>
        public List<DeviceHistoryRecord> QueryByTimeRange(
                            DateTime start,
                            DateTime end,
                            byte? address = null,
                            byte? unit = null)
        {
            var results = new List<DeviceHistoryRecord>();
            // From 20 January to 5 March this yields January, February and March, and each table
            // is still filtered by the exact start and end.
            var monthRange = GetMonthRange(start, end);

            lock (_lock)
            {
                using (var conn = new SQLiteConnection($"Data Source={_dbPath}"))
                {
                    conn.Open();

                    foreach (var month in monthRange)
                    {
                        string tableName = GetTableName(month);

                        // Months that were never written to have no table, and selecting from one
                        // would fail, so they are skipped.
                        if (!TableExists(conn, tableName)) continue;

                        using (var cmd = conn.CreateCommand())
                        {
                            var conditions = new List<string>();
                            conditions.Add("Timestamp BETWEEN @start AND @end");
                            if (address != null) conditions.Add("Address = @addr");
                            if (unit != null) conditions.Add("Unit = @unit");

                            // The time condition is always present, so the WHERE branch is always
                            // taken and the clause is never empty.
                            string whereClause = conditions.Count > 0 ?
                                "WHERE " + string.Join(" AND ", conditions) : "";

                            cmd.CommandText = $@"SELECT Timestamp, Address, RValue 
                                               FROM {tableName} 
                                               {whereClause}
                                               ORDER BY Timestamp DESC";

                            // Bounds use the same round-trip format as the stored values, so the
                            // text comparison lines up with them.
                            cmd.Parameters.AddWithValue("@start", start.ToString("o"));
                            cmd.Parameters.AddWithValue("@end", end.ToString("o"));
                            if (address != null) cmd.Parameters.AddWithValue("@addr", address.Value);
                            if (unit != null) cmd.Parameters.AddWithValue("@unit", unit.Value);

                            using (var reader = cmd.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    // RoundtripKind keeps the stored DateTimeKind and offset;
                                    // Convert.ToByte throws OverflowException if a stored address
                                    // is above 255.
                                    results.Add(new DeviceHistoryRecord
                                    {
                                        Timestamp = DateTime.Parse(reader.GetString(0), null, DateTimeStyles.RoundtripKind),
                                        Address = Convert.ToByte(reader.GetInt32(1)),
                                        RValue = reader.GetDouble(2)
                                    });
                                }
                            }
                        }
                    }
                }
            }
            return results;
        }

        public List<DeviceHistoryRecord> QueryByTimeRangeByYearAndMonth(
                                    int year,
                                    int month,
                                    byte? address = null,
                                    byte? unit = null)
        {
            DateTime start = new DateTime(year, month, 1);
            // The end is the last tick of the month: year 2024 month 2 runs from 1 February 00:00
            // to 29 February 23:59:59.9999999. A month outside 1 to 12 throws from the DateTime
            // constructor.
            DateTime end = new DateTime(year, month, 1).AddMonths(1).AddTicks(-1);
            return QueryByTimeRange(start, end, address, unit);
        }
        
        /// <summary>
        /// Returns the first day of each month from start's month to end's month inclusive,
        /// dropping days and times. A range inside one month gives one entry, and an end month
        /// earlier than the start month gives an empty list.
        /// </summary>
        private List<DateTime> GetMonthRange(DateTime start, DateTime end)
        {
            var months = new List<DateTime>();
            var current = new DateTime(start.Year, start.Month, 1);
            var endMonth = new DateTime(end.Year, end.Month, 1);

            while (current <= endMonth)
            {
                months.Add(current);
                current = current.AddMonths(1);
            }
            return months;
        }

        /// <summary>
        /// Looks the name up in sqlite_master through a parameter and returns true when at least
        /// one row comes back.
        /// </summary>
        private bool TableExists(SQLiteConnection conn, string tableName)
        {
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = "SELECT name FROM sqlite_master WHERE type='table' AND name=@name";
                cmd.Parameters.AddWithValue("@name", tableName);
                using (var reader = cmd.ExecuteReader())
                {
                    return reader.Read();
                }
            }
        }

        /// <summary>
        /// Writes a header and then one line per record, in the order QueryByTimeRange returns
        /// them. Fields are written without quoting, and RValue is formatted with the invariant
        /// culture, so its decimal point is never a comma. An existing file at filePath is
        /// overwritten.
        /// </summary>
        public void ExportToCsv(string filePath, DateTime start, DateTime end, byte? address = null)
        {
            var records = QueryByTimeRange(start, end, address);
            using (var writer = new StreamWriter(filePath))
            {
                writer.WriteLine("Timestamp,Address,RValue");
                foreach (var record in records)
                {
                    writer.WriteLine($"{record.Timestamp:o},{record.Address},{record.RValue.ToString(CultureInfo.InvariantCulture)}");
                }
            }
        }

        public void ExportToExcel(string filePath, List<DeviceHistoryRecord> records)
        {
            using (var workbook = new XLWorkbook())
            {
                // The sheet name and header texts come from LanguageManager, so they follow the
                // current UI language.
                var worksheet = workbook.Worksheets.Add(LanguageManager.GetString("FormHistory_label1_Text"));

                // 表头
                worksheet.Cell(1, 1).Value = LanguageManager.GetString("FormHistory_Colums_Time");
                worksheet.Cell(1, 2).Value = LanguageManager.GetString("FormHistory_Colums_Addr");
                worksheet.Cell(1, 3).Value = LanguageManager.GetString("FormHistory_Colums_RValue");
                worksheet.Cell(1, 4).Value = LanguageManager.GetString("FormHistory_Colums_Unit");

                // 数据行
                for (int i = 0; i < records.Count; i++)
                {
                    var r = records[i];
                    // Record i goes to sheet row i + 2 because row 1 holds the header. The time is
                    // written as formatted text, and the unit column always reads Ω whatever the
                    // record holds.
                    worksheet.Cell(i + 2, 1).Value = r.Timestamp.ToString("yyyy-MM-dd HH:mm:ss");
                    worksheet.Cell(i + 2, 2).Value = r.Address;
                    worksheet.Cell(i + 2, 3).Value = r.RValue;
                    worksheet.Cell(i + 2, 4).Value = "Ω";
                }

                // 格式设置
                worksheet.Columns().AdjustToContents();
                worksheet.Column(1).Style.NumberFormat.Format = "yyyy-MM-dd HH:mm:ss";
                // Set after AdjustToContents, so column 1 ends up 20 wide whatever its content.
                worksheet.Column(1).Width = 20;

                workbook.SaveAs(filePath);
            }
        }

        public void ExportToExcelWithConditions(string filePath, DateTime start, DateTime end, byte? address = null)
        {
            // No unit filter is passed here, so every unit within the range is exported.
            var records = QueryByTimeRange(start, end, address);
            ExportToExcel(filePath, records);
        }

        /// <summary>
        /// A month counts as having data when its table exists, even if every row in it has since
        /// been deleted.
        /// </summary>
        public List<DateTime> GetMonthsWithData(DateTime start, DateTime end)
        {
            var months = new List<DateTime>();
            var monthRange = GetMonthRange(start, end);

            lock (_lock)
            {
                using (var conn = new SQLiteConnection($"Data Source={_dbPath}"))
                {
                    conn.Open();

                    foreach (var month in monthRange)
                    {
                        string tableName = GetTableName(month);
                        if (TableExists(conn, tableName))
                        {
                            months.Add(month);
                        }
                    }
                }
            }
            return months;
        }
        /// <summary>
        /// Runs the same check as GetMonthsWithData but returns only month numbers 1 to 12, so a
        /// range longer than a year can repeat a number.
        /// </summary>
        public List<int> GetMonthsWithDataReturnNumber(DateTime start, DateTime end)
        {
            var monthsNumber = new List<int>();
            var monthRange = GetMonthRange(start, end);

            lock (_lock)
            {
                using (var conn = new SQLiteConnection($"Data Source={_dbPath}"))
                {
                    conn.Open();

                    foreach (var month in monthRange)
                    {
                        string tableName = GetTableName(month);
                        if (TableExists(conn, tableName))
                        {
                            monthsNumber.Add(month.Month);
                        }
                    }
                }
            }
            return monthsNumber;
        }

        public List<DateTime> GetMonthsWithDataByYear(int year)
        {
            DateTime start = new DateTime(year, 1, 1);
            // 31 December falls in December, so this range covers all twelve month tables of the
            // year.
            DateTime end = new DateTime(year, 12, 31);
            return GetMonthsWithData(start, end);

        }

        public List<int> GetMonthsWithDataByYearReturnNumber(int year)
        {
            DateTime start = new DateTime(year, 1, 1);
            DateTime end = new DateTime(year, 12, 31);
            return GetMonthsWithDataReturnNumber(start, end);
        }

        //查询最近100条记录
        public List<DeviceHistoryRecord> GetTop100Records(
                            DateTime start,
                            DateTime end,
                            byte? address = null,
                            byte? unit = null)
        {
            var results = new List<DeviceHistoryRecord>();
            var monthRange = GetMonthsWithData(start, end); // 获取有数据的月份
            // GetMonthsWithData returns the oldest month first; reversing the list makes the scan
            // start at the newest month, so the most recent rows are gathered first.
            monthRange.Reverse();

            lock (_lock)
            {
                using (var conn = new SQLiteConnection($"Data Source={_dbPath}"))
                {
                    conn.Open();

                    foreach (var month in monthRange)
                    {
                        string tableName = GetTableName(month);

                        using (var cmd = conn.CreateCommand())
                        {
                            var conditions = new List<string> { "Timestamp BETWEEN @start AND @end" };
                            if (address != null) conditions.Add("Address = @addr");
                            if (unit != null) conditions.Add("Unit = @unit");

                            string whereClause = "WHERE " + string.Join(" AND ", conditions);

                            // Each month table contributes at most 100 rows, newest first.
                            cmd.CommandText = $@"
                                SELECT Timestamp, Address, RValue
                                FROM {tableName}
                                {whereClause}
                                ORDER BY Timestamp DESC
                                LIMIT 100;";

                            cmd.Parameters.AddWithValue("@start", start.ToString("o"));
                            cmd.Parameters.AddWithValue("@end", end.ToString("o"));
                            if (address != null) cmd.Parameters.AddWithValue("@addr", address.Value);
                            if (unit != null) cmd.Parameters.AddWithValue("@unit", unit.Value);

                            using (var reader = cmd.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    results.Add(new DeviceHistoryRecord
                                    {
                                        Timestamp = DateTime.Parse(reader.GetString(0), null, DateTimeStyles.RoundtripKind),
                                        Address = Convert.ToByte(reader.GetInt32(1)),
                                        RValue = reader.GetDouble(2)
                                    });
                                }
                            }
                        }

                        // The count is checked only after a whole month has been added, so the
                        // list can hold more than 100 before the final trim.
                        if (results.Count >= 100) break; // 已经取满100条就停止
                    }
                }
            }

            // Months run newest to oldest and each month runs newest first, so the first 100
            // entries are the most recent 100 in the range.
            return results.Take(100).ToList(); // 最终仅返回前100条记录
        }

        //查询某年中的前100条记录
        public List<DeviceHistoryRecord> GetYearTop100Records(
                                            int year,
                                            byte? address = null,
                                            byte? unit = null)
        {
            DateTime start = new DateTime(year, 1, 1);
            // Covers the whole year up to its last tick.
            DateTime end = new DateTime(year, 1, 1).AddYears(1).AddTicks(-1);
            return GetTop100Records(start, end, address, unit);
        }

        //删除某月
        public void DeleteMonth(DateTime month)
        {
            string tableName = GetTableName(month);

            lock (_lock)
            {
                using (var conn = new SQLiteConnection($"Data Source={_dbPath}"))
                {
                    conn.Open();
                    using (var cmd = conn.CreateCommand())
                    {
                        // Dropping the table removes the whole month, which also removes it from
                        // the month listings; IF EXISTS turns deleting an absent month into a
                        // no-op.
                        cmd.CommandText = $@"DROP TABLE IF EXISTS {tableName};";
                        cmd.ExecuteNonQuery();
                    }
                }
            }

            Console.WriteLine($"数据表 {tableName} 已删除");
        }

        //删除某年月的数据
        public void DeleteDataByYearAndMonth(int year, int month)
        {
            DateTime firstDay = new DateTime(year, month, 1);
            DeleteMonth(firstDay);
        }
        //删除某月中某设备的所有历史数据
        public void DeleteDeviceDataInMonth(DateTime month, byte deviceAddress)
        {
            string tableName = GetTableName(month);

            lock (_lock)
            {
                using (var conn = new SQLiteConnection($"Data Source={_dbPath}"))
                {
                    conn.Open();

                    using (var cmd = conn.CreateCommand())
                    {
                        // Existence is checked on the same open connection; when the table is
                        // missing the method returns with nothing changed.
                        if (!TableExists(conn, tableName))
                        {
                            Console.WriteLine($"{tableName} 表不存在");
                            return;
                        }

                        cmd.CommandText = $@"DELETE FROM {tableName} WHERE Address = @address;";
                        cmd.Parameters.AddWithValue("@address", deviceAddress);

                        // affected is the number of deleted rows; the table itself stays even if
                        // it is now empty, so the month is still listed as having data.
                        int affected = cmd.ExecuteNonQuery();
                        Console.WriteLine($"删除 {tableName} 表中地址为 {deviceAddress} 的记录共 {affected} 条");
                    }
                }
            }
        }
        /// <summary>
        /// 删除某月（传入年和月的int即可）中某设备的所有历史数据
        /// </summary>
        /// <param name="year">年份</param>
        /// <param name="month">月份</param>
        /// <param name="deviceAddress">设备地址</param>
        public void DeleteDeviceDataInMonthNum(int year, int month, byte deviceAddress)
        {
            DateTime firstDay = new DateTime(year, month, 1);
            DeleteDeviceDataInMonth(firstDay, deviceAddress);
        }
    }
}

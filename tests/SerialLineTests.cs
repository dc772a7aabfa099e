// The jobs that talk to the devices, on a virtual serial line with the device stand-in: live
// readings, polling, settings, framing, a lost port, the point, 485 and 4G windows, the automatic
// test and the serial-port menu.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using FENDARIA.Properties;
using Xunit;

namespace FENDARIA.Tests
{
    /// <summary>
    /// Each DeviceLine argument sets up one device on the far side of the port, and its first field
    /// is the address that shows up in the log. Log lines read "address read register count" or
    /// "address write register value", with "(no device)" added when nothing answers at that
    /// address.
    /// </summary>
    public class SerialLineTests
    {
        /// <summary>
        /// Opens the port at 9600 baud; the caller must Close it before the line is disposed.
        /// </summary>
        private static SerialManager OpenOn(DeviceLine line)
        {
            var serial = new SerialManager();
            serial.Open(line.Port, 9600);
            return serial;
        }

        /// <summary>
        /// Log returns a new copy on each call, so the condition sees entries that arrive while it
        /// waits.
        /// </summary>
        private static bool Logged(DeviceLine line, string entry, int timeoutMs = 5000) =>
            Ui.WaitUntil(() => line.Log.Contains(entry), timeoutMs);

        /// <summary>
        /// Writes the auto-test switch, its interval and the point names before the main window is
        /// created, so each test starts from known settings rather than from those a previous test
        /// saved.
        /// </summary>
        private static Form1 StartMainOn(DeviceLine line, bool autoTest, params string[] names)
        {
            Settings.Default.TestEnable = autoTest;
            Settings.Default.TestInteval = 60;
            MainWindowTests.SavePoints(names);
            return Ui.StartMain(line.Port);
        }

        [Fact]
        public void PanelsShowReadingsAlarmAndTimeOutAndSaveHistoryOncePerMinute()
        {
            // The start is set one second early so that a history row written right at startup
            // still falls inside the queried range.
            DateTime started = DateTime.Now.AddSeconds(-1);
            // Address 3 has no device, and address 4's 10000 is expected to show as OL.
            using (var line = new DeviceLine("1:12.34:0:100", "2:150.5:0:100", "4:10000"))
            {
                Form1 main = StartMainOn(line, false, "a", "b", "c", "d");
                try
                {
                    Label value1 = Ui.Find<Label>(main, "DItemRValue1"), value2 = Ui.Find<Label>(main, "DItemRValue2");
                    Label value3 = Ui.Find<Label>(main, "DItemRValue3");
                    // This first wait is not asserted; the next line fails with the actual texts
                    // if it runs out.
                    Ui.WaitUntil(() => value1.Text == "12.34Ω" && value2.Text == "150.5Ω" && value3.Text == "通讯超时", 15000);
                    Assert.Equal(new[] { "12.34Ω", "150.5Ω", "通讯超时" }, new[] { value1.Text, value2.Text, value3.Text });
                    Assert.True(Ui.WaitUntil(() => Ui.Find<Label>(main, "DItemRValue4").Text == "OL", 8000));
                    // Point 2 reads 150.5 against the 100 given to its device and turns red with
                    // the speaker mark, while point 1 at 12.34 stays white with an empty alarm
                    // label.
                    Assert.Equal(Color.Red, value2.ForeColor);
                    Assert.Equal(Color.White, value1.ForeColor);
                    Assert.Equal("🔊", Ui.Find<Label>(main, "DItemAlarmStatusLabel2").Text);
                    Assert.Equal("", Ui.Find<Label>(main, "DItemAlarmStatusLabel1").Text.Trim());
                    // Three or more identical reads of address 1 show that polling repeats rather
                    // than reading once.
                    Assert.True(Logged(line, "1 read 0x0C 3") && Ui.WaitUntil(() => line.Log.Count(l => l == "1 read 0x0C 3") >= 3, 15000));
                }
                finally
                {
                    Ui.CloseMain(main);
                }
            }
            // Exactly one saved row with 12.34, even though address 1 was read at least three
            // times, shows that readings are not stored on every poll.
            var saved = new HistoryManager().QueryByTimeRange(started, DateTime.Now, 1);
            Assert.Equal(new[] { 12.34 }, saved.Select(r => r.RValue));
        }

        [Fact]
        public void PollingMarksOnlyTheSilentAddressTimedOut()
        {
            using (var line = new DeviceLine("1:5", "2:6"))
            {
                SerialManager serial = OpenOn(line);
                // The list order is 1, 3, 2, so the address with no device sits between two that
                // answer.
                var devices = new List<Device> { new Device(1), new Device(3), new Device(2) };
                // Device 3 has fewer commands than device 0, which does not keep device 2 from its second.
                devices[0].Commands.Add(new DeviceCommand("电压及页面", 0x0F, 1000));
                // Device 2 shares device 1's command list object, so it also gets the extra 0x0F
                // command.
                devices[2].Commands = devices[0].Commands;
                var reported = new List<int>();
                using (var polling = new PollingManager(serial, devices))
                {
                    // DevicePolled is raised off the test thread, so both the handler and the
                    // check lock the list.
                    polling.DevicePolled += a => { lock (reported) reported.Add(a); };
                    // Device 1 starts marked as timed out, so the wait below proves that a reply
                    // clears the flag.
                    devices[0].isTimeOut = true;
                    polling.StartPolling();
                    Assert.True(Ui.WaitUntil(() => devices[1].isTimeOut && !devices[0].isTimeOut, 8000));
                    Assert.NotEqual(default, devices[0].Commands[0].LastTime);
                    // Addresses are reported in list order, and the silent address 3 is still
                    // reported.
                    lock (reported) Assert.Equal(new[] { 1, 3 }, reported.Take(2));
                    // Device 2 reaching its second command (0x0F, count 8) shows that the silent
                    // device did not stall the cycle.
                    Assert.True(Logged(line, "2 read 0x0F 8", 12000));
                }
                serial.Close();
            }
        }

        [Fact]
        public void SettingCommandIsTrueOnTheEchoAndFalseOnSilence()
        {
            using (var line = new DeviceLine("1:5"))
            {
                SerialManager serial = OpenOn(line);
                using (var polling = new PollingManager(serial, new List<Device> { new Device(1) }))
                {
                    // Bytes 0, 50 are the value 50, high byte first; the call returns true once
                    // the echo arrives.
                    Assert.True(polling.SendSettingCommandAsync(1, 0x13, new byte[] { 0, 50 }).Result);
                    Assert.Contains("1 write 0x13 50", line.Log);
                    // Nothing answers at address 3, so the call ends false.
                    Assert.False(polling.SendSettingCommandAsync(3, 0x13, new byte[] { 0, 50 }, 0x06, 500).Result);
                    // A one-byte value gives false even at address 1, which does answer.
                    Assert.False(polling.SendSettingCommandAsync(1, 0x13, new byte[] { 50 }).Result);
                }
                serial.Close();
            }
        }

        [Fact]
        public void FramesAreCutWhenSplitOrBehindGarbageAndBadCrcIsDropped()
        {
            // With no devices, only the bytes written to DeviceSide reach the port.
            using (var line = new DeviceLine())
            {
                SerialManager serial = OpenOn(line);
                var frames = new List<byte[]>();
                serial.FrameReceived += f => { lock (frames) frames.Add(f); };
                byte[] read = CRC16.AddCRC(new byte[] { 1, 0x03, 6, 0, 0, 0x04, 0xD2, 0, 2, 0, 0 });
                byte[] echo = CRC16.AddCRC(new byte[] { 2, 0x06, 0, 0x13, 0, 50, 0, 0 });
                // This copy of the echo has a damaged CRC high byte and must be dropped.
                byte[] bad = (byte[])echo.Clone();
                bad[7] ^= 0x55;
                // A one-byte buffer plus Flush sends each write to the line at once.
                using (var far = new FileStream(line.DeviceSide, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1))
                {
                    // Two junk bytes come first, then only the first five bytes of the read reply,
                    // so the frame arrives cut in half.
                    far.Write(new byte[] { 0x07, 0x41 }.Concat(read.Take(5)).ToArray(), 0, 7);
                    far.Flush();
                    // The pause makes the port receive the two halves as separate arrivals.
                    Thread.Sleep(200);
                    byte[] rest = read.Skip(5).Concat(bad).Concat(echo).ToArray();
                    far.Write(rest, 0, rest.Length);
                    far.Flush();
                }
                Assert.True(Ui.WaitUntil(() => { lock (frames) return frames.Count >= 2; }, 3000));
                // The extra wait gives a third frame time to arrive if the damaged copy were
                // passed on.
                Thread.Sleep(200);
                lock (frames)
                {
                    // Exactly two frames means the junk was skipped, the split reply was joined
                    // and the bad CRC was dropped.
                    Assert.Equal(2, frames.Count);
                    Assert.Equal(read, frames[0]);
                    Assert.Equal(echo, frames[1]);
                }
                bool reported = false;
                // An intentional Close must not raise AbnormalDisconnected; only losing the port
                // does.
                serial.AbnormalDisconnected += r => reported = true;
                serial.Close();
                // Writing after Close throws instead of failing silently.
                Assert.Throws<InvalidOperationException>(() => serial.Write(read));
                Assert.False(reported);
            }
        }

        [Fact]
        public void LostPortStopsPollingAndSaysSo()
        {
            using (var line = new DeviceLine("1:5"))
            {
                // Automatic testing is on, so autoTestTimer is running when the port goes away.
                Form1 main = StartMainOn(line, true, "a");
                var texts = new List<string>();
                using (Ui.AnswerMessages(texts))
                {
                    var polling = Ui.Get<PollingManager>(main, "pollingAll");
                    Assert.True(Ui.WaitUntil(() => polling.IsRunning));
                    // Deleting the port path makes the open port vanish, as if the cable were
                    // pulled.
                    File.Delete(line.Port);
                    Assert.True(Ui.WaitUntil(() => texts.Count > 0, 5000));
                    Assert.Equal("串口已断开，请检查连接后重新打开串口", texts[0]);
                    // Losing the port stops both polling and the automatic test timer.
                    Assert.False(polling.IsRunning);
                    Assert.False(Ui.Get<System.Windows.Forms.Timer>(main, "autoTestTimer").Enabled);
                }
                Ui.CloseMain(main);
            }
        }

        [Fact]
        public void PointWindowShowsItsPageSetsThresholdSwitchesModeAndRenames()
        {
            // The device's fourth field shows up as the alarm value 100 in the point window, and
            // 220 as its voltage.
            using (var line = new DeviceLine("1:12.34:220:100"))
            {
                Form1 main = StartMainOn(line, false, "东站");
                var texts = new List<string>();
                Exception failure = null;
                // Form4 is modal, so the scenario runs from the WhenShown timer while the dialog
                // is open. Exceptions are caught and stored so they do not escape through the
                // timer tick, and they are asserted once the dialog has returned.
                using (Ui.AnswerMessages(texts))
                using (Ui.WhenShown(f =>
                {
                    if (!(f is Form4 form4)) return;
                    try
                    {
                        PointWindowScenario(form4, line, texts);
                    }
                    catch (Exception ex)
                    {
                        failure = ex;
                    }
                    // The rename and OK run even after a failed scenario, so the modal dialog
                    // always closes and the click below returns.
                    Ui.Find<TextBox>(form4, "SiteName").Text = "北站";
                    form4.DialogResult = DialogResult.OK;
                }))
                {
                    // The click opens the point window and returns only after that modal window
                    // has closed.
                    Ui.Click(Ui.Find<Button>(main, "ButtonDItem1"));
                }
                Assert.Null(failure);
                // The button shows the new name followed by the settings suffix.
                Assert.Equal("北站设置", Ui.Find<Button>(main, "ButtonDItem1").Text);
                Ui.Pump(1500);
                // At least two 0x16 writes are expected: one from switching back in the scenario
                // and one more after the window closed.
                Assert.True(line.Log.Count(l => l == "1 write 0x16 1") >= 2);
                Assert.True(Ui.WaitUntil(() => Ui.Get<PollingManager>(main, "pollingAll").IsRunning));
                Ui.CloseMain(main);

                // Closing while a write still awaits its reply ends the window's work there.
                SerialManager serial = OpenOn(line);
                texts.Clear();
                // No device answers at address 3, so the write started below is still waiting when
                // the window closes.
                using (var form4 = new Form4(serial) { siteUrl = 3 })
                using (Ui.AnswerMessages(texts))
                {
                    form4.Show();
                    Ui.Call(form4, "Serial_SendData", (byte)0x13, new byte[] { 0, 50 }, true, 1000);
                    form4.Close();
                    Ui.Pump(2000);
                    Assert.False(form4.Visible);
                }
                // No message box appears, not even when the write's wait ends without a reply.
                Assert.Empty(texts);
                serial.Close();
            }
        }

        /// <summary>
        /// Before each click it waits for the button to become enabled, because a click on a
        /// disabled button sends nothing.
        /// </summary>
        private static void PointWindowScenario(Form4 form4, DeviceLine line, List<string> texts)
        {
            Assert.Equal("东站", Ui.Find<TextBox>(form4, "SiteName").Text);
            var save = Ui.Find<Button>(form4, "ButtonSetRAlarm");
            // The save button enables only after the point's values have been read; 15 seconds
            // leaves room for the first read.
            Assert.True(Ui.WaitUntil(() => save.Enabled, 15000));
            Assert.Equal(100, Ui.Find<NumericUpDown>(form4, "RAlarmValue").Value);
            Assert.Equal(24, Ui.Find<NumericUpDown>(form4, "IntervalValue").Value);
            Assert.Equal("12.34Ω", Ui.Find<Label>(form4, "TestRValue").Text);

            // Saving 80 must send a write of 80 to register 0x13 and show the success message.
            Ui.Find<NumericUpDown>(form4, "RAlarmValue").Value = 80;
            Ui.Click(save);
            Assert.True(Ui.WaitUntil(() => texts.Contains("修改成功")));
            Assert.Contains("1 write 0x13 80", line.Log);

            var switchV = Ui.Find<Button>(form4, "ButtonSwitchV");
            Assert.True(Ui.WaitUntil(() => switchV.Enabled, 5000));
            Ui.Click(switchV);
            // In voltage mode the button text changes, the voltage 220 is shown and the start-test
            // button is disabled.
            Assert.True(Ui.WaitUntil(() => switchV.Text == "结束电压测试" && Ui.Find<Label>(form4, "TestVValue").Text == "220", 8000));
            Assert.False(Ui.Find<Button>(form4, "ButtonStartTest").Enabled);
            Assert.True(Ui.WaitUntil(() => switchV.Enabled, 5000));
            Ui.Click(switchV);
            // Switching back to resistance writes 1 to register 0x16.
            Assert.True(Ui.WaitUntil(() => switchV.Text == "电压测试" && line.Log.Contains("1 write 0x16 1"), 5000));

            var interval = Ui.Find<Button>(form4, "ButtonSetInterval");
            Assert.True(Ui.WaitUntil(() => interval.Enabled, 5000));
            Ui.Find<NumericUpDown>(form4, "IntervalValue").Value = 12;
            Ui.Click(interval);
            // The success count reaches 2 because the threshold save already produced one.
            Assert.True(Ui.WaitUntil(() => texts.Count(t => t == "修改成功") == 2));
            Assert.Contains("1 write 0x15 12", line.Log);

            var start = Ui.Find<Button>(form4, "ButtonStartTest");
            Assert.True(Ui.WaitUntil(() => start.Enabled, 5000));
            Ui.Click(start);
            var countdown = Ui.Find<Label>(form4, "TestTimeLabel");
            // The countdown reaching 29 shows the test started: 0x11 got a 1 and start stays
            // disabled meanwhile.
            Assert.True(Ui.WaitUntil(() => countdown.Text == "29", 3000));
            Assert.Contains("1 write 0x11 1", line.Log);
            Assert.False(start.Enabled);
        }

        [Fact]
        public void AddressWindowScansStopsAndChangesAnAddress()
        {
            // Address 1 gives resistance 5 and voltage 230, and address 2 gives 6.
            using (var line = new DeviceLine("1:5:230", "2:6"))
            {
                SerialManager serial = OpenOn(line);
                var texts = new List<string>();
                using (var form5 = new Form5(serial))
                using (Ui.AnswerMessages(texts))
                {
                    form5.Show();
                    Ui.Click(Ui.Find<Button>(form5, "ButtonReadUrls"));
                    var found = Ui.Find<TableLayoutPanel>(form5, "tableLayoutPanel1");
                    // The scan reads register 0x12 at each address; waiting for the try at empty
                    // address 3 shows it keeps going past the two it found.
                    Assert.True(Ui.WaitUntil(() => found.Controls.Count == 2 && line.Log.Contains("3 read 0x12 1 (no device)"), 10000));
                    Ui.Click(Ui.Find<Button>(form5, "ButtonStopRead"));
                    var combo = Ui.Find<ComboBox>(form5, "ComboBoxOldUrl");
                    Assert.True(Ui.WaitUntil(() => combo.Text == "1" && Ui.Find<Button>(form5, "ButtonSetUrl").Enabled));
                    // The combo holds the found addresses as bytes, and the first one is selected.
                    Assert.Equal(new object[] { (byte)1, (byte)2 }, combo.Items.Cast<object>());

                    // Each entry gives a button, the control to check and its expected text.
                    // ButtonChange is pressed twice: once to go to voltage before the voltage
                    // read, once to come back.
                    var reads = new[] { ("ButtonReadR", "RValue", "5"), ("ButtonReadRAlarm", "RAlarmValue", "1000"), ("ButtonReadInterval", "IntervalValue", "24"),
                                        ("ButtonReadAlarm", "AlarmValue", "正常"), ("ButtonChange", "ButtonChange", "切换为电阻"), ("ButtonReadV", "VValue", "230"),
                                        ("ButtonChange", "ButtonChange", "切换为电压") };
                    foreach (var (button, field, shown) in reads)
                    {
                        Ui.Click(Ui.Find<Button>(form5, button));
                        // Waiting for the button to enable again keeps the next click from being
                        // lost while a request is still pending.
                        Assert.True(Ui.WaitUntil(() => Ui.Find<Control>(form5, field).Text == shown && Ui.Find<Button>(form5, button).Enabled), button);
                    }
                    Assert.True(Ui.Find<Panel>(form5, "Form5PanelR").Visible);
                    Ui.Click(Ui.Find<Button>(form5, "ButtonRTest"));
                    Assert.True(Ui.WaitUntil(() => Ui.Find<Button>(form5, "ButtonRTest").Enabled && line.Log.Contains("1 write 0x11 1")));

                    // Address 2 is already taken by a found device, so no write to 0x12 may be
                    // sent.
                    Ui.Find<NumericUpDown>(form5, "UpDownNewUrl").Value = 2;
                    Ui.Click(Ui.Find<Button>(form5, "ButtonSetUrl"));
                    Assert.True(Ui.WaitUntil(() => Ui.Find<Button>(form5, "ButtonSetUrl").Enabled, 5000));
                    // The extra pump gives a late write time to appear in the log before the
                    // check.
                    Ui.Pump(300);
                    Assert.DoesNotContain("1 write 0x12 2", line.Log);

                    Ui.Find<NumericUpDown>(form5, "UpDownNewUrl").Value = 7;
                    Ui.Click(Ui.Find<Button>(form5, "ButtonSetUrl"));
                    Assert.True(Ui.WaitUntil(() => texts.Contains("地址修改成功"), 8000));
                    Assert.Contains("1 write 0x12 7", line.Log);
                    // After the write, register 0x12 is read at the new address 7, and the success
                    // message still appears.
                    Assert.Contains("7 read 0x12 1 (no device)", line.Log);

                    form5.Close();
                    // Closing the window writes 1 to register 0x16 at address 1 after a short
                    // delay.
                    Ui.Pump(1500);
                    Assert.Contains("1 write 0x16 1 (no device)", line.Log);
                }
                serial.Close();
            }
        }

        [Fact]
        public void FourGWindowReadsChangesAndReadsBack()
        {
            // The extra arguments set the 4G module's answers: host, port, interval, then user
            // name and password.
            using (var line = new DeviceLine("1:5", "--dst", "localhost,9000,30", "--user", "alice,pw1"))
            {
                SerialManager serial = OpenOn(line);
                using (var form6 = new Form6(serial))
                {
                    form6.Show();
                    TextBox host = Ui.Find<TextBox>(form6, "TextIPUrl"), user = Ui.Find<TextBox>(form6, "TextUserName");
                    // The window reads all values when it is shown, without any click.
                    Assert.True(Ui.WaitUntil(() => host.Text == "localhost" && user.Text == "alice", 8000));
                    Assert.Equal("9000", Ui.Find<TextBox>(form6, "TextPortNum").Text);
                    Assert.Equal(30, Ui.Find<NumericUpDown>(form6, "IntervalTime").Value);
                    Assert.Equal("pw1", Ui.Find<TextBox>(form6, "TextPassword").Text);

                    host.Text = "reports.example";
                    Ui.Find<NumericUpDown>(form6, "IntervalTime").Value = 15;
                    user.Text = "bob";
                    Ui.Click(Ui.Find<Button>(form6, "Set4GInfoButton"));
                    // The fields are cleared right after the set, so the refill below proves a
                    // fresh read-back.
                    host.Text = user.Text = "";
                    Assert.True(Logged(line, "4G dst=86-99,reports.example,9000,15") && Logged(line, "4G User/Pwd:..."));
                    // Two user reads mean one read on show and a second one after the set.
                    Assert.True(Ui.WaitUntil(() => line.Log.Count(l => l == "4G get user=") == 2, 10000));
                    Assert.True(Ui.WaitUntil(() => host.Text == "reports.example" && user.Text == "bob", 8000));
                    form6.Close();
                }
                serial.Close();
            }

            // A reply that comes in several pieces is read whole.
            using (var line = new DeviceLine())
            using (var far = new FileStream(line.DeviceSide, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1))
            {
                SerialManager serial = OpenOn(line);
                using (var form6 = new Form6(serial))
                {
                    form6.Show();
                    // codeList holds the commands still waiting for an answer; two are queued on
                    // show.
                    var pending = Ui.Get<List<string>>(form6, "codeList");
                    Assert.True(Ui.WaitUntil(() => pending.Count == 2));
                    // The reply arrives in three writes 100 ms apart, and the line end comes only
                    // in the last one. Joined, it gives host "host" and port 8080.
                    foreach (string piece in new[] { "dst=86-99,h", "ost,80", "80,30\r\n" })
                    {
                        far.Write(System.Text.Encoding.ASCII.GetBytes(piece), 0, piece.Length);
                        far.Flush();
                        Thread.Sleep(100);
                    }
                    Assert.True(Ui.WaitUntil(() => Ui.Find<TextBox>(form6, "TextIPUrl").Text == "host", 3000));
                    Assert.Equal("8080", Ui.Find<TextBox>(form6, "TextPortNum").Text);

                    // The module answers a change, then stays silent: the re-read's requests time out.
                    Assert.True(Ui.WaitUntil(() => pending.Count == 0, 5000));
                    Ui.Find<TextBox>(form6, "TextIPUrl").Text = "other";
                    Ui.Click(Ui.Find<Button>(form6, "Set4GInfoButton"));
                    // The module confirms the change; the set then queues a re-read of two
                    // requests that both time out.
                    far.Write(System.Text.Encoding.ASCII.GetBytes("dst OK\r\n"), 0, 8);
                    far.Flush();
                    Assert.True(Ui.WaitUntil(() => pending.Count == 2, 5000));
                    Assert.True(Ui.WaitUntil(() => pending.Count == 0, 6000));
                    form6.Close();
                }
                serial.Close();
            }
        }

        [Fact]
        public void AutomaticTestStartsEachAddressInTurn()
        {
            using (var line = new DeviceLine("1:5", "2:6"))
            {
                Form1 main = StartMainOn(line, true, "a", "b");
                try
                {
                    // The first automatic test starts at address 1 soon after the window opens.
                    Assert.True(Logged(line, "1 write 0x11 1"));
                    foreach (int next in new[] { 2, 1 })
                    {
                        int before = line.Log.Count(l => l.Contains("write 0x11"));
                        Assert.True(Ui.WaitUntil(() => !Ui.Get<bool>(main, "autoTestBusy")));
                        // Moving the next run time to now starts the next test without waiting out
                        // the 60-second interval.
                        Ui.Set(main, "autoTestNextTime", DateTime.UtcNow);
                        Assert.True(Ui.WaitUntil(() => line.Log.Count(l => l.Contains("write 0x11")) > before, 5000));
                        // The order 2 and then 1 shows that after the last address the cycle wraps
                        // back to the first.
                        Assert.Equal($"{next} write 0x11 1", line.Log.Last(l => l.Contains("write 0x11")));
                    }
                    // Polling is running again after the automatic tests.
                    Assert.True(Ui.WaitUntil(() => Ui.Get<PollingManager>(main, "pollingAll").IsRunning));
                }
                finally
                {
                    Ui.CloseMain(main);
                }
            }
        }

        [Fact]
        public void SerialMenuClosesAndOpensThePortAndPollingRestarts()
        {
            using (var line = new DeviceLine("1:5"))
            {
                Form1 main = StartMainOn(line, false, "a");
                var serial = Ui.Get<SerialManager>(main, "serial");
                string failure = null, reopened = null;
                bool closed = false, keptOpen = false;
                using (Ui.WhenShown(f =>
                {
                    // Form3 is modal, so every step runs inside the handler while it is open.
                    if (!(f is Form3)) return;
                    Ui.Click(Ui.Find<Button>(f, "ButtonClose"));
                    // ButtonClose closes the same SerialManager the main window uses.
                    closed = !serial.IsOpen;
                    Ui.Find<ComboBox>(f, "ComboBoxPort").Text = "/dev/ttyUSB0-missing";
                    Ui.Click(Ui.Find<Button>(f, "ButtonOpen"));
                    failure = Ui.Find<Label>(f, "LabelStatus").Text;
                    // A failed open leaves the dialog on screen with the failure text.
                    keptOpen = f.Visible;
                    Ui.Find<ComboBox>(f, "ComboBoxPort").Text = line.Port;
                    Ui.Click(Ui.Find<Button>(f, "ButtonOpen"));
                    reopened = Ui.Find<Label>(f, "LabelStatus").Text;
                    f.Close();
                }))
                {
                    // The menu handler is called directly; it returns once the modal dialog has
                    // closed.
                    Ui.Call(main, "MenuItemSerial_Click", null, EventArgs.Empty);
                }
                Assert.True(closed && keptOpen);
                Assert.StartsWith("打开串口失败：", failure);
                Assert.Equal("串口已打开：" + line.Port, reopened);
                Assert.True(Ui.WaitUntil(() => Ui.Get<PollingManager>(main, "pollingAll").IsRunning));
                int polls = line.Log.Count;
                // More than one new log entry after reopening shows that polling resumed on the
                // reopened port.
                Assert.True(Ui.WaitUntil(() => line.Log.Count > polls + 1, 5000));
                Ui.CloseMain(main);
            }
        }

        [Fact]
        public void BaseSettingsSetAllThresholdsAndApplyTheSavedValues()
        {
            using (var line = new DeviceLine("1:5", "2:6"))
            {
                Form1 main = StartMainOn(line, false, "a", "b");
                string status = null;
                using (Ui.WhenShown(f =>
                {
                    if (!(f is Form2)) return;
                    Ui.Find<NumericUpDown>(f, "AllRAlarm").Value = 50;
                    // Setting all thresholds writes 50 to register 0x13 at every point's address.
                    Ui.Click(Ui.Find<Button>(f, "SetAllAlarmButton"));
                    var label = Ui.Find<Label>(f, "LabelSetSatus");
                    // The wait result is not checked here; the status text is asserted after the
                    // dialog closes.
                    Ui.WaitUntil(() => label.Text.EndsWith("设置完成"), 5000);
                    status = label.Text;
                    Ui.Find<TextBox>(f, "OfficeText").Text = "城东供电所";
                    Ui.Find<NumericUpDown>(f, "ViewCol").Value = 3;
                    // The point total rises to 3, so the main window gains a third panel.
                    Ui.Find<NumericUpDown>(f, "SiteTotal").Value = 3;
                    Ui.Click(Ui.Find<Button>(f, "SaveBaseSetButton"));
                }))
                {
                    Ui.Call(main, "MenuItemBaseSetting_Click", null, EventArgs.Empty);
                }
                Assert.Equal("全部测点电阻报警值设置完成", status);
                Assert.Contains("1 write 0x13 50", line.Log);
                Assert.Contains("2 write 0x13 50", line.Log);
                Assert.Equal("城东供电所", Ui.Find<Label>(main, "OfficeText").Text);
                Assert.Equal(3, Ui.Find<TableLayoutPanel>(main, "ParentPanel").ColumnCount);
                // Address 3 has no device, so the new third point shows the timeout text.
                Assert.True(Ui.WaitUntil(() => Ui.Find<Label>(main, "DItemRValue3").Text == "通讯超时", 8000));
                Ui.CloseMain(main);
            }
        }
    }
}

/*
 * Keeps a list of measuring points, persisted in application settings and in sites.dat, and shows
 * one panel per point in ParentPanel plus a final "add" panel. resetPanel rebuilds those panels
 * and then calls updateDeviceList, which replaces the PollingManager for addresses 1..siteNum and
 * then reschedules the auto test. Frames from SerialManager and timeout notices from the poller
 * are moved onto the UI thread, written into the matching SiteData, and pushed to the bound labels
 * through ChangeSiteView. A one-second WinForms timer sends a test command to one address at a
 * time, spaced by TestInteval seconds. Each settings dialog first stops the auto test and polling,
 * then restarts them when it closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using FENDARIA.Properties;
using FENDARIA.Controls.Language;

namespace FENDARIA
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Number of measuring points, which is also the highest device address; updateDeviceList
        /// and ApplyAutoTestSettings act only when it is between 1 and 255.
        /// </summary>
        private int siteNum = 0;
        /// <summary>
        /// Column count of ParentPanel; Form1_Load falls back to 7 when the saved value is not
        /// positive.
        /// </summary>
        private int columnNum = 7;
        private string OfficeInfo = string.Empty;
        private string TelePhoneNumber = string.Empty;
        /// <summary>
        /// Auto-test switch and the seconds between two test starts; Form1_Load clamps the interval
        /// to AUTO_TEST_MIN_INTERVAL..AUTO_TEST_MAX_INTERVAL.
        /// </summary>
        private bool TestEnable = true;
        private int TestInteval = 60;
        /// <summary>
        /// Nothing in this file assigns it after this initializer; it is only handed to Form2.
        /// </summary>
        private int allVersionCode = -1;

        private SerialManager serial;
        private HistoryManager history;
        private List<Device> devicesAll;
        private List<SiteData> siteList = new List<SiteData>();
        /// <summary>
        /// Stays null until updateDeviceList finds an open port and a valid siteNum; each call to
        /// updateDeviceList disposes it and may replace it.
        /// </summary>
        private PollingManager pollingAll;
        /// <summary>
        /// Copies of the poller's current device and command position, taken when a frame arrives,
        /// so a reply can be matched to the command that was sent.
        /// </summary>
        private int deviceIndex = 0;
        private int commandIndex = 0;
        private const int AUTO_TEST_MIN_INTERVAL = 60;
        private const int AUTO_TEST_MAX_INTERVAL = 3596400;
        /// <summary>
        /// Used only for saving; Form1_Load builds its own deserializer with a binder.
        /// </summary>
        private BinaryFormatter formatter = new BinaryFormatter();
        private readonly string filePath = AppDomain.CurrentDomain.BaseDirectory + "\\sites.dat";
        /// <summary>
        /// One record object is reused for every history save, and its fields are overwritten just
        /// before each Save call.
        /// </summary>
        private DeviceHistoryRecord deviceHistoryRecord = new DeviceHistoryRecord();
        /// <summary>
        /// Minimum seconds between two history records for the same address.
        /// </summary>
        private static readonly long SAVE_TIME = 60;
        private readonly Bitmap _cachedFormBg = FENDARIA.Properties.Resources.cristiano_firmani_tmTidmpILWw_unsplash;
        /// <summary>
        /// Set between OnResizeBegin and OnResizeEnd so that OnPaint skips drawing the bitmap
        /// during a drag.
        /// </summary>
        private bool _isResizing = false;
        private System.Windows.Forms.Timer autoTestTimer;
        /// <summary>
        /// Stops the timer tick and an immediate send from starting two test runs at once while a
        /// send is being awaited.
        /// </summary>
        private bool autoTestBusy = false;
        /// <summary>
        /// 1-based address that receives the next test command; it wraps to 1 after siteNum.
        /// </summary>
        private int autoTestAddress = 1;
        /// <summary>
        /// UTC time before which timer ticks do nothing.
        /// </summary>
        private DateTime autoTestNextTime = DateTime.MinValue;
        /// <summary>
        /// Set by StopAutoTest and cleared only by ApplyAutoTestSettings; it is checked again after
        /// the await, so a run that was in flight when a dialog opened does not restart polling.
        /// </summary>
        private bool autoTestSuspended = false;
        /// <summary>
        /// Unix seconds of the last history save per address (index addr - 1), where 0 means none
        /// yet; the 255 entries cover addresses 1..255.
        /// </summary>
        private List<long> recordingOffset = Enumerable.Repeat<long>(0, 255).ToList();

        /// <summary>
        /// Builds the form while it is hidden, then shows the Form3 serial dialog modally with true
        /// as its second argument; the main form appears only after that dialog closes, whatever
        /// its result.
        /// </summary>
        public Form1()
        {
            this.BackgroundImage = _cachedFormBg;
            this.DoubleBuffered = true;
            // With Opaque set, the default background erase is skipped, so the form's background
            // is drawn only by OnPaint.
            this.SetStyle(ControlStyles.Opaque | ControlStyles.AllPaintingInWmPaint |
                          ControlStyles.OptimizedDoubleBuffer, true);
            this.SuspendLayout();
            InitializeComponent();
            try
            {
                devicesAll = new List<Device>();
                // Runs after InitializeComponent because it applies texts to controls that must
                // already exist.
                InitializeLanguage();
                serial = new SerialManager();
                serial.FrameReceived += Serial_DataReceived;
                serial.AbnormalDisconnected += Serial_AbnormalDisconnected;
                history = new HistoryManager();
                // Saving happens on application exit, separately from the confirmation in
                // Form_FormClosing.
                Application.ApplicationExit += OnApplicationExit;
                this.ResumeLayout(false);
                this.PerformLayout();
                this.Hide();
                using (Form3 serialSetting = new Form3(serial, true))
                {
                    serialSetting.ShowDialog();
                    this.Show();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"初始化失败: {ex.Message}");
                this.Close();
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000; // ★ WS_EX_COMPOSITED：窗口正在重绘期间，父窗口会延迟将该窗口自身上绘制的结果呈现到屏幕上，直到自身重绘完，这就是所谓的“合成”
                return cp;
            }
        }

        protected override void OnResizeBegin(EventArgs e)
        {
            // While this is true, OnPaint draws nothing, which avoids stretching the large bitmap
            // on every resize step.
            _isResizing = true;
            base.OnResizeBegin(e);
        }

        protected override void OnResizeEnd(EventArgs e)
        {
            _isResizing = false;
            // Forces one full repaint at the final size, because paints during the drag were
            // skipped.
            Invalidate();
            base.OnResizeEnd(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // base.OnPaint is not called on either path, so the form's own Paint event is never
            // raised.
            if (_isResizing)
            {
                return;
            }

            if (_cachedFormBg != null)
            {
                // Stretches the cached bitmap over the whole client area; no other background
                // paint runs because the form is opaque.
                e.Graphics.DrawImage(_cachedFormBg, this.ClientRectangle);
            }
        }

        /// <summary>
        /// 初始化语言
        /// </summary>
        private void InitializeLanguage()
        {
            // The startup language follows the thread's UI culture name, such as "en-US".
            LanguageManager.SetLanguage(Thread.CurrentThread.CurrentUICulture.Name);
            LanguageManager.ApplyLanguageToForm(this);
        }

        private void OnApplicationExit(object sender, EventArgs e)
        {
            // The order matters: the timer stops first, the poller is disposed so no more commands
            // go out, and only then is the data written.
            StopAutoTest(false);
            pollingAll?.Dispose();
            Save_LocalData();
        }

        /// <summary>
        /// 保存本地数据
        /// </summary>
        private void Save_LocalData()
        {
            try
            {
                // Plain values go into application settings; the point list goes to filePath.
                Settings.Default.SiteNum = siteNum;
                Settings.Default.ColumnNum = columnNum;
                Settings.Default.OfficeInfo = OfficeInfo;
                Settings.Default.TelePhoneNumber = TelePhoneNumber;
                Settings.Default.TestEnable = TestEnable;
                Settings.Default.TestInteval = TestInteval;
                Settings.Default.Save();

                // 保存对象列表到文件
                string directory = Path.GetDirectoryName(filePath);
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                // Live readings are blanked before writing so that they are not stored; the
                // in-memory objects that the labels are bound to are blanked as well.
                siteList.ForEach(item =>
                {
                    item.RValue = null;
                    item.AlarmStatus = null;
                });

                // FileMode.Create empties any existing file, and errors from Serialize are
                // swallowed inside.
                using (var stream = new FileStream(filePath, FileMode.Create))
                {
                    try
                    {
                        formatter.Serialize(stream, siteList);
                    }
                    catch (Exception) { }
                }

            } catch (Exception ex)
            {
                // Failures outside serialization, such as saving settings or creating the
                // directory, are reported to the user.
                MessageBox.Show(ex.Message, LanguageManager.GetString("Message_error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void Serial_AbnormalDisconnected(string reason)
        {
            // Once the form is closing or has no handle, BeginInvoke cannot be used, so the event
            // is dropped.
            if (this.IsDisposed || this.Disposing || !this.IsHandleCreated)
            {
                return;
            }

            if (this.InvokeRequired)
            {
                try
                {
                    // Re-enters this method on the UI thread; the catches cover a form that closes
                    // between the check above and this call.
                    this.BeginInvoke(new Action<string>(Serial_AbnormalDisconnected), reason);
                }
                catch (ObjectDisposedException) { }
                catch (InvalidOperationException) { }
                return;
            }

            // Stops the timer and polling so that nothing more is sent to the lost port; the
            // message box is owned by the active form so it appears above any open dialog.
            StopAutoTest(false);
            pollingAll?.StopPollingAsync();
            MessageBox.Show(Form.ActiveForm ?? this, LanguageManager.GetString("Message_SerialDisconnected"),
                            LanguageManager.GetString("Message_Notice"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// 读取电阻/版本请求的报文
        /// </summary>
        /// <param name="response">接收报文</param>
        private void Serial_DataReceived(byte[] response) // 在SerialPort.DataReceived事件的上下文中，必须使用BeginInvoke，需要确保BeginInvoke在窗口没有关闭前的有效性
        {
            if (this.IsDisposed || this.Disposing || !this.IsHandleCreated)
            {
                return;
            }

            if (this.InvokeRequired)
            {
                try
                {
                    this.BeginInvoke(new Action<byte[]>(Serial_DataReceived), response);
                }
                catch (ObjectDisposedException) { }
                catch (InvalidOperationException) { }
                return;
            }

            // Frames are handled only while the poller runs, and they are matched to its current
            // device and command.
            if (pollingAll?.IsRunning == true)
            {
                deviceIndex = pollingAll.CurrentDeviceIndex;
                // Both indices are checked against the current devicesAll, which updateDeviceList
                // may have replaced since the command was sent.
                if (deviceIndex < 0 || deviceIndex >= devicesAll.Count)
                {
                    return;
                }

                commandIndex = pollingAll.CurrentCommandIndex;
                if (commandIndex < 0 || commandIndex >= devicesAll[deviceIndex].Commands.Count)
                {
                    return;
                }

                if (ModbusResponseParser.TryParseResponse(response, out byte addr, out byte[] data))
                {
                    // The address comes from the frame and must name an existing point,
                    // 1..siteList.Count.
                    if (addr < 1 || addr > siteList.Count)
                    {
                        return;
                    }

                    // One register per two data bytes, read from the raw frame starting at byte 3,
                    // high byte first; for example, bytes 0x04 0xD2 give 1234.
                    int len = data.Length / 2;
                    ushort[] reg = new ushort[len];
                    for (int i = 0; i < len; i++)
                    {
                        int k = 1 + 2 + i * 2;
                        reg[i] = (ushort)((response[k] << 8) | response[k + 1]);
                    }
                    byte functionCode = devicesAll[deviceIndex].Commands[commandIndex].FunctionCode;
                    // Only a three-register reply to a command whose function code is 0x0C changes
                    // the display; any other reply is dropped.
                    if (len == 3 && functionCode == 0x0C)
                    {
                        // reg[2] is the number of decimals; for example, reg[1] = 1234 and reg[2]
                        // = 2 give 12.34, shown as "12.34Ω". Any value of 10000 or more is shown
                        // as "OL".
                        double r = reg[1] / Math.Pow(10, reg[2]);
                        siteList[addr - 1].RValue = r >= 10000 ? "OL" : r.ToString($"F{reg[2]}") + "Ω";
                        // A nonzero reg[0] shows the speaker symbol in the alarm label, and zero
                        // clears it.
                        siteList[addr - 1].AlarmStatus = reg[0] == 0 ? null : "🔊";
                        // Controls are found by the names that CreateSubPanel gives them; if the
                        // panel is missing, the history save and the view refresh are skipped too.
                        Control[] findPanels = ParentPanel.Controls.Find($"PanelDItem{addr}", true);
                        if (findPanels == null || findPanels.Length == 0)
                        {
                            return;
                        }
                        Control[] cs = findPanels[0].Controls.Find($"DItemRValue{addr}", true);
                        if (cs == null || cs.Length == 0)
                        {
                            return;
                        }
                        // Red for 1 and white for 0; any other value leaves the colour as it was.
                        if (reg[0] == 1)
                        {
                            cs[0].ForeColor = Color.Red;
                        }
                        else if (reg[0] == 0)
                        {
                            cs[0].ForeColor = Color.White;
                        }
                        // 保存历史数据
                        long curTimestamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                        // Throttles history writes per address; for example, with the last save at
                        // second 1000, a reading at 1050 is skipped and one at 1061 (61 > 60) is
                        // saved. The first reading for an address is saved because its entry is 0.
                        if (recordingOffset[addr - 1] == 0 || (curTimestamp - recordingOffset[addr - 1] > SAVE_TIME))
                        {
                            recordingOffset[addr - 1] = curTimestamp;
                            deviceHistoryRecord.Address = addr;
                            // The stored value is capped at 2200, while the label still shows the
                            // uncapped value or "OL".
                            deviceHistoryRecord.RValue = r >= 2200 ? 2200 : r;
                            deviceHistoryRecord.Timestamp = DateTime.Now;
                            history.Save(deviceHistoryRecord);
                        }
                        // The SiteData was changed in code, so the bound labels are refreshed
                        // explicitly.
                        ChangeSiteView(addr - 1);
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    // When parsing fails, the address is taken from the device being polled, not
                    // from the frame, and its panel shows the error text.
                    int address = devicesAll[deviceIndex].Address;
                    siteList[address - 1].RValue = LanguageManager.GetString("Form1_PanelSite_error");
                    ChangeSiteView(address - 1);
                }
            }
        }

        /// <summary>
        /// 主窗口加载初始化
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            // 在界面加载前执行的初始化逻辑
            siteNum = Settings.Default.SiteNum > 0 ? Settings.Default.SiteNum : 0;
            // A negative saved point count becomes 0, so no point panels are built.
            columnNum = Settings.Default.ColumnNum > 0 ? Settings.Default.ColumnNum : 7;
            OfficeInfo = Settings.Default.OfficeInfo;
            TelePhoneNumber = Settings.Default.TelePhoneNumber;
            TestEnable = Settings.Default.TestEnable;
            TestInteval = Settings.Default.TestInteval;
            // Example: a saved 30 becomes 60, and anything above AUTO_TEST_MAX_INTERVAL becomes
            // that maximum.
            if (TestInteval < AUTO_TEST_MIN_INTERVAL || TestInteval > AUTO_TEST_MAX_INTERVAL)
            {
                TestInteval = Math.Min(Math.Max(TestInteval, AUTO_TEST_MIN_INTERVAL), AUTO_TEST_MAX_INTERVAL);
            }
            OfficeText.Text = OfficeInfo;
            TelephoneNum.Text = TelePhoneNumber;
            // The column count is set before resetPanel adds the panels.
            ParentPanel.ColumnCount = columnNum;

            siteList.Clear();
            if (File.Exists(filePath))
            {
                using (var stream = new FileStream(filePath, FileMode.Open))
                {
                    // Deserialization goes through SiteDataBinder, and only SerializationException
                    // is caught below.
                    BinaryFormatter formatter = new BinaryFormatter { Binder = new SiteDataBinder() };
                    // An empty, damaged or foreign file starts with unnamed points.
                    try
                    {
                        siteList = (List<SiteData>)formatter.Deserialize(stream);
                    }
                    catch (SerializationException) { }
                }
            }
            // Trims or pads siteList to siteNum, builds the panels and, through updateDeviceList,
            // starts polling.
            resetPanel();
            Form1Center.Scroll += Form1Center_Scroll;
            // At startup the sequence begins at address 1 and the first test is sent at once.
            ApplyAutoTestSettings(true, true);
        }

        private void Form1Center_Scroll(object sender, ScrollEventArgs e) { }

        private void updateDeviceList()
        {
            // Runs on every call: the auto test stops and the old poller is disposed, even when no
            // new poller can be made.
            StopAutoTest(false);
            pollingAll?.Dispose();

            // The count must fit the byte addresses 1..255, and the port must be open; otherwise
            // pollingAll keeps the disposed manager.
            if (siteNum > 0 && siteNum < 256 && serial != null && serial.IsOpen)
            {
                devicesAll = new List<Device>();
                for (int i = 1; i <= siteNum; i++)
                {
                    // One device per point, with addresses 1..siteNum matching the panel numbers.
                    devicesAll.Add(new Device((byte)i));
                }
                pollingAll = new PollingManager(serial, devicesAll);
                pollingAll.DevicePolled += Polling_DevicePolled;
                pollingAll.StartPolling();
            }
            // Reschedules the auto test for one full interval from now, keeping the current
            // address.
            ApplyAutoTestSettings(false, false);
        }

        private void ApplyAutoTestSettings(bool resetSequence, bool sendImmediately)
        {
            // Cleared here so that later ticks and runs may proceed; the check below may set it
            // again through StopAutoTest.
            autoTestSuspended = false;

            // pollingAll is not checked here; RunAutoTestOnceAsync stops the test if no poller
            // exists.
            if (!TestEnable || serial?.IsOpen != true || siteNum <= 0 || siteNum >= 256)
            {
                StopAutoTest(false);
                return;
            }

            if (resetSequence)
            {
                autoTestAddress = 1;
            }
            
            // The timer is created once and reused, so Tick is attached only once.
            if (autoTestTimer == null)
            {
                autoTestTimer = new System.Windows.Forms.Timer();
                autoTestTimer.Tick += AutoTestTimer_Tick;
            }

            // The timer only wakes up each second; the real spacing comes from autoTestNextTime.
            autoTestTimer.Interval = 1000;

            if (sendImmediately)
            {
                autoTestNextTime = DateTime.UtcNow;
                autoTestTimer.Start();
                // Not awaited; autoTestBusy keeps the ticks that follow from starting a second run
                // while this one is pending.
                _ = RunAutoTestOnceAsync();
                return;
            }

            // Example: with TestInteval 120, the first test is sent 120 seconds from now.
            autoTestNextTime = DateTime.UtcNow.AddSeconds(Math.Max(AUTO_TEST_MIN_INTERVAL, TestInteval));
            autoTestTimer.Start();
        }

        /// <summary>
        /// Only stops the timer; the timer object is kept for ApplyAutoTestSettings to start again.
        /// </summary>
        private void StopAutoTest(bool resetSequence)
        {
            autoTestSuspended = true;
            autoTestTimer?.Stop();

            if (resetSequence)
            {
                autoTestAddress = 1;
            }
        }

        private void AutoTestTimer_Tick(object sender, EventArgs e)
        {
            if (autoTestBusy || autoTestSuspended)
            {
                return;
            }

            // Ticks before the due time are ignored, so with a 60-second interval about 59 ticks
            // pass between runs.
            if (DateTime.UtcNow < autoTestNextTime)
            {
                return;
            }

            _ = RunAutoTestOnceAsync();
        }

        private async Task RunAutoTestOnceAsync()
        {
            if (autoTestBusy || autoTestSuspended)
            {
                return;
            }

            if (!TestEnable || serial?.IsOpen != true || pollingAll == null || siteNum <= 0)
            {
                // The test stays stopped until ApplyAutoTestSettings is called again, for example
                // after a dialog closes.
                StopAutoTest(false);
                return;
            }

            autoTestBusy = true;
            int address = autoTestAddress;
            // The address can lie beyond siteNum after points were removed; it then restarts at 1.
            if (address < 1 || address > siteNum)
            {
                address = 1;
            }
            // Keeps the manager that sends, so a replacement made by updateDeviceList during the
            // await can be detected.
            PollingManager manager = pollingAll;

            try
            {
                // The result only affects the log line below; the address advances whether or not
                // the command got an answer.
                bool sent = await manager.SendSettingCommandAsync((byte)address, 0x11, new byte[] { 0x00, 0x01 }, 0x06, 1000);
                Console.WriteLine($"自动测试：测点{address} 启动电阻测试{(sent ? "成功" : "失败/无应答")}，{DateTime.Now:HH:mm:ss}");
                // Polling restarts only when nothing stopped the test during the await and the
                // same manager is still current.
                if (!autoTestSuspended && TestEnable && serial?.IsOpen == true && ReferenceEquals(manager, pollingAll))
                {
                    manager.StartPolling();
                }
                // Round robin: with siteNum 3, address 2 moves to 3, and 3 wraps to 1.
                autoTestAddress = address >= siteNum ? 1 : address + 1;
                autoTestNextTime = DateTime.UtcNow.AddSeconds(Math.Max(AUTO_TEST_MIN_INTERVAL, TestInteval));
            }
            catch (Exception ex)
            {
                // After an exception, neither the address nor the due time changes, so the next
                // tick retries the same address.
                Console.WriteLine("自动测试异常：" + ex);
            }
            finally
            {
                // Released in every case, so a failed send does not block later runs.
                autoTestBusy = false;
            }
        }

        /// <summary>
        /// 界面展示层轮询
        /// </summary>
        /// <param name="addr"></param>
        private void Polling_DevicePolled(int addr)
        {
            if (this.IsDisposed || this.Disposing || !this.IsHandleCreated)
            {
                return;
            }

            if (this.InvokeRequired)
            {
                try
                {
                    // Same pattern as the serial handlers: the event is re-posted to the UI thread
                    // and dropped if the form is gone.
                    this.BeginInvoke(new Action<int>(Polling_DevicePolled), addr);
                }
                catch (ObjectDisposedException) { }
                catch (InvalidOperationException) { }
                return;
            }

            int index = addr - 1;
            // Acts only on a device marked as timed out; the index must fit both devicesAll and
            // siteList.
            if (index >= 0 && index <= 255 && devicesAll != null && devicesAll.Count > index && devicesAll[index].isTimeOut && siteList.Count > 0)
            {
                Control[] findPanels = ParentPanel.Controls.Find($"PanelDItem{addr}", true);
                if (findPanels == null || findPanels.Length == 0)
                {
                    return;
                }

                Control[] cs = findPanels[0].Controls.Find($"DItemRValue{addr}", true);
                if (cs == null || cs.Length == 0)
                {
                    return;
                }

                // A timeout replaces any red alarm colour with white and clears the alarm symbol.
                cs[0].ForeColor = Color.White;
                if (siteList.Count >= index + 1)
                {
                    siteList[index].RValue = LanguageManager.GetString("Message_TimeOut");
                    siteList[index].AlarmStatus = null;
                    ChangeSiteView(index);
                }
            }
        }

        /// <summary>
        /// 刷新所有的子面板组件
        /// </summary>
        private void resetPanel()
        {
            // Stopping is requested but not awaited before the panels are rebuilt.
            pollingAll?.StopPollingAsync(); // 停止轮询

            // The panels are copied before Clear so that they can still be disposed after removal.
            List<Control> oldPanels = ParentPanel.Controls.Cast<Control>().ToList();
            ParentPanel.Controls.Clear(); // 移除面板里面所有的控件
            // The removed panels are released: their labels' bindings hold on to the points'
            // SiteData, and each child has a font of its own.
            foreach (Control child in oldPanels.SelectMany(panel => panel.Controls.Cast<Control>()))
            {
                child.DataBindings.Clear();
                child.Font.Dispose();
            }
            oldPanels.ForEach(panel => panel.Dispose());

            // Example: with siteNum 3 and five saved entries, the last two entries are removed.
            if (siteList.Count > siteNum)
            {
                siteList.RemoveRange(siteNum, siteList.Count - siteNum);
            }

            // Missing entries are filled with unnamed points, and each panel is built with its
            // 1-based address.
            for (int i = 1; i <= siteNum; i++)
            {
                if (i > siteList.Count)
                {
                    siteList.Add(new SiteData { SiteName = "", RValue = null, AlarmStatus = null });
                }
                NoFlickerPanel subPanel = CreateSubPanel(i);
                ParentPanel.Controls.Add(subPanel);
            }

            // The add panel is added last, so it always follows the point panels in the table.
            NoFlickerPanel addPanel = CreateAddPanel();
            ParentPanel.Controls.Add(addPanel);
            // Rebuilds the device list and the poller so that they match the new siteNum.
            updateDeviceList();
        }

        /// <summary>
        /// 创建添加测点Panel
        /// </summary>
        /// <returns>添加测点Panel</returns>
        private NoFlickerPanel CreateAddPanel()
        {
            // Uses the same colours as the point panels but is 10 pixels shorter.
            NoFlickerPanel addPanel = new NoFlickerPanel
            {
                Name = "AddPanel",
                BackColor = Color.FromArgb(198, 25, 52, 95),
                BorderStyle = BorderStyle.None,
                Size = new Size(196, 210),
                Margin = new Padding(20, 10, 20, 10),
                Padding = new Padding(0, 0, 0, 10),
                Location = new Point(30, 20),
            };

            Label addLabel = new Label
            {
                Name = "AddLabel",
                Text = "＋" + LanguageManager.GetString("Form1_PanelSite_Add"),
                Font = new Font("黑体", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 134),
                AutoSize = false,
                Dock = DockStyle.Fill,
                BackColor = Color.Transparent,
                ForeColor = Color.White,
                TextAlign = ContentAlignment.MiddleCenter,
            };
            // The click is caught on the label because the label fills the whole panel.
            addLabel.Click += AddPanel_Click;
            addPanel.Controls.Add(addLabel);
            return addPanel;
        }

        /// <summary>
        /// 添加测点
        /// </summary>
        private void AddPanel_Click(object sender, EventArgs e)
        {
            // The 255 limit matches the byte address range that updateDeviceList accepts.
            if (siteNum == 255)
            {
                MessageBox.Show(LanguageManager.GetString("Message_MaxSite"));
                return;
            }
            siteNum += 1;
            // The entry is added before resetPanel, so the padding loop there adds nothing more.
            siteList.Add(new SiteData { SiteName = "", RValue = null, AlarmStatus = null });
            resetPanel();
        }

        /// <summary>
        /// 删除测点
        /// </summary>
        private void DelPanel_Click(object sender, EventArgs e)
        {
            // Tag holds the 1-based address set in CreateSubPanel. Removing an entry shifts later
            // points down, so after deleting point 2 of 4, the old point 3 becomes address 2.
            int index = (int)((Label)sender).Tag;
            if (MessageBox.Show(LanguageManager.GetString("Message_DelSite"), LanguageManager.GetString("Message_Notice"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                siteNum -= 1;
                siteList.Remove(siteList[index - 1]);
                resetPanel();
            }
        }

        /// <summary>
        /// 创建测点Panel
        /// </summary>
        /// <param name="index">测点地址</param>
        /// <returns></returns>
        private NoFlickerPanel CreateSubPanel(int index)
        {
            // 新建子面板
            NoFlickerPanel subPanel = new NoFlickerPanel
            {
                Name = $"PanelDItem{index}",
                BackColor = Color.FromArgb(198, 25, 52, 95),
                BorderStyle = BorderStyle.None,
                Size = new Size(196, 220),
                Margin = new Padding(20, 10, 20, 10),
                Padding = new Padding(0, 0, 0, 10),
                Location = new Point(30, 20),

            };

            // 新建右上角删除文本框
            Label DItemDel = new Label
            {
                Name = $"LabelDItemDel{index}",
                Text = "×",
                BackColor = Color.Red,
                Location = new Point(168, 0),
                Font = new Font("黑体", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 134),
                ForeColor = Color.White,
                AutoSize = true,
                Tag = index
            };

            // 新建测点地址文本框
            Label DItemUrl = new Label
            {
                Name = $"LabelDItemUrl{index}",
                Text = index.ToString(),
                Location = new Point(85, 20),
                Font = new Font("黑体", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 134),
                AutoSize = true,
                Size = new Size(30, 25),
                ForeColor = Color.White,
                TextAlign = ContentAlignment.MiddleCenter,
            };

            // 电阻值——文字
            Label DItemRLabel = new Label
            {
                Name = $"LabelDItemR{index}",
                Text = LanguageManager.GetString("Form1_PanelSite_R"),
                Location = new Point(13, 64),
                Font = new Font("黑体", 12F, FontStyle.Regular, GraphicsUnit.Point, 134),
                ForeColor = Color.White,
                Size = new Size(49, 19),
            };

            // 电阻值——采样
            Label DItemRValue = new Label
            {
                BorderStyle = BorderStyle.None,
                Font = new Font("黑体", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 134),
                Location = new Point(60, 63),
                Name = $"DItemRValue{index}",
                Padding = new Padding(0),
                ForeColor = Color.White,
                Size = new Size(120, 22),
                AutoSize = false
            };

            // 报警状态——文本
            Label DItemAlarmStatusLabel = new Label
            {
                Name = $"LabelDItemAlarm{index}",
                Text = LanguageManager.GetString("Form1_PanelSite_Alarm"),
                Location = new Point(13, 110),
                Font = new Font("黑体", 12F, FontStyle.Regular, GraphicsUnit.Point, 134),
                ForeColor = Color.White,
                Size = new Size(49, 19),
            };

            // 报警状态——值
            Label DItemAlarmStatus = new Label
            {
                Name = $"DItemAlarmStatusLabel{index}",
                Location = new Point(65, 105),
                Font = new Font("黑体", 19F, FontStyle.Regular, GraphicsUnit.Point, 134),
                Margin = new Padding(0),
                Size = new Size(99, 29),
                ForeColor = Color.Red,
                AutoSize = false,
                TextAlign = ContentAlignment.MiddleLeft
            };

            // 参数设置按钮
            Button DItemButton = new Button
            {
                Name = $"ButtonDItem{index}",
                Text = siteList[index - 1].SiteName + LanguageManager.GetString("Form1_PanelSite_Set"),
                Location = new Point(20, 168),
                Size = new Size(156, 30),
                Padding = new Padding(0, 3, 0, 3),
                Font = new Font("黑体", 9F, FontStyle.Regular, GraphicsUnit.Point, 134),
                ForeColor = Color.White,
                TabIndex = index,
                Tag = index,
                BackColor = Color.FromArgb(25, 52, 95),
                FlatStyle = FlatStyle.Flat,
                FlatAppearance = {
                    BorderColor = Color.FromArgb(42, 150, 239),
                    BorderSize = 1,
                    MouseOverBackColor = Color.FromArgb(38, 78, 145)
                },
                AutoEllipsis = true,
                AutoSize = false
            };

            // Serial_DataReceived and Polling_DevicePolled find "PanelDItem{n}" and
            // "DItemRValue{n}" by name, so these names must stay as built here. The panel also
            // needs siteList to hold an entry at index - 1.
            DItemUrl.Paint += new PaintEventHandler(DItemUrl_Paint);
            DItemButton.Click += SubPanelButton_Click;
            DItemDel.Click += DelPanel_Click;
            // Binds to the point's SiteData object: a null RValue shows "---" and a null
            // AlarmStatus shows a blank. Values change in code, so ChangeSiteView refreshes them.
            DItemRValue.DataBindings.Add("Text", siteList[index - 1], "RValue", true, DataSourceUpdateMode.OnPropertyChanged, "---");
            DItemAlarmStatus.DataBindings.Add("Text", siteList[index - 1], "AlarmStatus", true, DataSourceUpdateMode.OnPropertyChanged, " ");
            subPanel.Controls.Add(DItemDel);
            subPanel.Controls.Add(DItemUrl);
            subPanel.Controls.Add(DItemRLabel);
            subPanel.Controls.Add(DItemRValue);
            subPanel.Controls.Add(DItemAlarmStatusLabel);
            subPanel.Controls.Add(DItemAlarmStatus);
            subPanel.Controls.Add(DItemButton);
            // The R caption spans x 13 to 62 and the value starts at x 60, so the value label is
            // brought above it.
            DItemRValue.BringToFront();
            DItemAlarmStatus.BringToFront();
            return subPanel;
        }

        /// <summary>
        /// 自定义的Paint事件处理程序，用来自定义标签文本绘制的颜色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DItemUrl_Paint(object sender, PaintEventArgs e)
        {
            // Draws over the label's normal painting: a 2-pixel white border inside the bounds,
            // then the text centred in both directions.
            Label lbl = (Label)sender;
            using (Pen borderPen = new Pen(Color.White, 2))
            {
                e.Graphics.DrawRectangle(borderPen, 0, 0, lbl.Width - 1, lbl.Height - 1); // 绘制边框
            }
            TextRenderer.DrawText(e.Graphics, lbl.Text, lbl.Font, new Rectangle(0, 0, lbl.Width, lbl.Height), lbl.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter); // 绘制文本
        }

        /// <summary>
        /// 面板的按钮点击事件，打开当前测点的末端用户设置窗口
        /// </summary>
        private void SubPanelButton_Click(object sender, EventArgs e)
        {
            Button clickedButton = (Button)sender;
            // Tag holds the 1-based address of the point whose button was clicked.
            int subPanelIndex = (int)clickedButton.Tag;
            if (subPanelIndex < 0 || subPanelIndex > 256)
            {
                MessageBox.Show(LanguageManager.GetString("Message_AddressError"));
                return;
            }
            StopAutoTest(false);
            // Frames that arrive while Form4 uses the port are not parsed here; the handler is
            // attached again after polling restarts.
            serial.FrameReceived -= Serial_DataReceived; // 进入子面板时取消主面板串口接收
            pollingAll?.StopPollingAsync(); // 停止轮询
            using (Form4 form4 = new Form4(serial))
            {
                form4.siteName = siteList[subPanelIndex - 1].SiteName;
                form4.siteUrl = subPanelIndex;
                // The point name is only changed when the dialog returns OK; the button text is
                // updated in place, without rebuilding the panels.
                if (form4.ShowDialog() == DialogResult.OK)
                {
                    siteList[subPanelIndex - 1].SiteName = form4.siteName;
                    clickedButton.Text = siteList[subPanelIndex - 1].SiteName + LanguageManager.GetString("Form1_PanelSite_Set");
                }
                // Polling restarts whatever the dialog result was.
                updateDeviceList(); // 开启轮询
                serial.FrameReceived += Serial_DataReceived;
            }
        }

        private void MenuItemBaseSetting_Click(object sender, EventArgs e)
        {
            // The old values are kept to decide below whether the auto test restarts from address
            // 1.
            bool oldTestEnable = TestEnable;
            int oldTestInteval = TestInteval;
            int oldSiteNum = siteNum;
            StopAutoTest(false);
            pollingAll?.StopPollingAsync(); // 停止轮询
            // Form2 gets the live serial manager, device list and poller.
            using (Form2 form2 = new Form2(serial, devicesAll, pollingAll))
            {
                form2.siteTotal = this.siteNum;
                form2.viewCol = this.ParentPanel.ColumnCount;
                form2.officeInfo = this.OfficeInfo;
                form2.telePhoneNumber = this.TelePhoneNumber;
                form2.allVersionCode = this.allVersionCode;
                form2.testEnable = this.TestEnable;
                form2.testInterval = this.TestInteval;
                if (form2.ShowDialog() == DialogResult.OK)
                {
                    this.siteNum = form2.siteTotal;
                    this.columnNum = form2.viewCol;
                    this.ParentPanel.ColumnCount = form2.viewCol;
                    this.OfficeInfo = form2.officeInfo;
                    this.TelePhoneNumber = form2.telePhoneNumber;
                    this.TestEnable = form2.testEnable;
                    this.TestInteval = form2.testInterval;
                    OfficeText.Text = OfficeInfo;
                    TelephoneNum.Text = TelePhoneNumber;
                    // Rebuilds the panels for the new count and, through updateDeviceList,
                    // restarts polling.
                    resetPanel();
                }
                else
                {
                    updateDeviceList(); // 开启轮询
                }
            }
            // Example: an interval change from 60 to 120 restarts at address 1 and sends at once;
            // when nothing changed, the address is kept and one full interval is awaited.
            bool forceSend = (!oldTestEnable && TestEnable) || oldTestInteval != TestInteval || oldSiteNum != siteNum;
            ApplyAutoTestSettings(forceSend, forceSend);
        }

        private void MenuItemSerial_Click(object sender, EventArgs e)
        {
            StopAutoTest(false);
            pollingAll?.StopPollingAsync(); // 停止轮询

            using (Form3 serialSetting = new Form3(serial, false))
            {
                serialSetting.ShowDialog();
                // An open port gets a new poller, and the auto test is applied inside
                // updateDeviceList; a closed port only reapplies the settings, which stops the
                // auto test.
                if (serial != null && serial.IsOpen)
                {
                    updateDeviceList(); // 开启轮询
                }
                else
                {
                    ApplyAutoTestSettings(false, false);
                }
            }
        }

        private void ChangeSiteView(int index) // 双向绑定基类自定义刷新 
        {
            // Looks up the binding manager for this point's SiteData object; index must be valid
            // in siteList.
            BindingManagerBase manager = this.BindingContext[siteList[index]];
            manager.ResumeBinding();
            // Mono's ResumeBinding does not re-read the source, so each binding reads it again.
            foreach (Binding binding in manager.Bindings)
            {
                binding.ReadValue();
            }
        }

        private void D485UrlSeting_Click(object sender, EventArgs e)
        {
            StopAutoTest(false);
            pollingAll?.StopPollingAsync(); // 停止轮询

            using (Form5 form5 = new Form5(serial))
            {
                form5.ShowDialog();
                // Polling and the auto test restart after the dialog, whatever it returned.
                updateDeviceList(); // 开启轮询
            }
        }

        private void D4GUrlSeting_Click(object sender, EventArgs e)
        {
            StopAutoTest(false);
            pollingAll?.StopPollingAsync();

            // 4G设定
            using (Form6 form6 = new Form6(serial))
            {
                form6.ShowDialog();
                // Same restart as after the 485 dialog.
                updateDeviceList(); // 开启轮询
            }
        }

        private void Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 确定退出应用
            if (MessageBox.Show(LanguageManager.GetString("Message_CloseProgram"), LanguageManager.GetString("Message_Notice"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                StopAutoTest(false);
                // Cleanup runs only after the user confirms; the settings and the point list are
                // saved later, in OnApplicationExit.
                pollingAll?.Dispose(); // 释放轮询类（还有timer的策略）
                serial.FrameReceived -= Serial_DataReceived;
                serial.AbnormalDisconnected -= Serial_AbnormalDisconnected;
                serial.Close();
            }
            else
            {
                // Cancelling leaves polling and the auto test running as before.
                e.Cancel = true; // 阻止窗口关闭
            }
        }

        private void ChangeLanguage_Click(object sender, EventArgs e)
        {
            StopAutoTest(false);
            pollingAll?.StopPollingAsync();
            // Toggles between two languages: "en-US" becomes "zh-CN", and any other culture name
            // becomes "en-US".
            string language = Thread.CurrentThread.CurrentUICulture.Name;
            if (language == "en-US")
            {
                language = "zh-CN";
            }
            else
            {
                language = "en-US";
            }
            LanguageManager.SetLanguage(language);
            LanguageManager.ApplyLanguageToForm(this);
            // The point panels take their texts from LanguageManager when they are built, so they
            // are rebuilt, and polling restarts through updateDeviceList.
            resetPanel();
        }

        /// <summary>
        /// 设备帮助页面
        /// </summary>
        private void MenuItemHelp_Click(object sender, EventArgs e)
        {
            // Shown modally; polling and the auto test keep running behind it.
            using (FormHelp formHelp = new FormHelp())
            {
                formHelp.ShowDialog();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components holds designer-created components; it is disposed before the base form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

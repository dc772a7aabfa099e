/*
 * Drives a serial-bus configuration window. It scans addresses 1–255 through a PollingManager,
 * lists every address that answers, and then sends single Modbus-style read or write frames to the
 * chosen device. Each single request pushes a text tag onto codeList. Serial_DataReceived pops the
 * oldest tag to decide how to decode the reply, and when no reply arrives within a second the
 * timer T pops it instead and reports a failure. Every request disables the buttons through
 * ChangeAllButton, and both the reply path and the timeout path re-enable them. Every frame goes
 * to preAddr, which is set from the address combo box after a scan or after a debounced edit.
 */
using ClosedXML.Excel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using FENDARIA.Controls.Language;

namespace FENDARIA
{
    public partial class Form5 : Form
    {
        /// <summary>
        /// Shared port object passed in by the caller; this form only subscribes to its
        /// FrameReceived event and writes frames to it.
        /// </summary>
        private SerialManager serial;
        /// <summary>
        /// Created anew for each scan; while IsRunning is true, incoming frames are treated as scan
        /// replies rather than as answers to codeList requests.
        /// </summary>
        private PollingManager pollingGet485Addr;
        /// <summary>
        /// One Device per bus address 1–255, all sharing a single command list; rebuilt on every
        /// scan.
        /// </summary>
        private List<Device> devices255 = new List<Device>();
        /// <summary>
        /// Addresses that answered the scan, in reply order; CreateUrlPanel reads the last entry by
        /// its 1-based position.
        /// </summary>
        private List<int> deviceAddrList = new List<int>();
        /// <summary>
        /// FIFO of pending request tags such as "0D" or "1203new"; index 0 belongs to the request
        /// awaiting a reply or a timeout.
        /// </summary>
        private List<string> codeList = new List<string>();
        private int deviceIndex;
        private int commandIndex;
        /// <summary>
        /// Bus address that Serial_SendData writes to, kept as text; an empty or non-numeric value
        /// makes Serial_SendData send nothing.
        /// </summary>
        private string preAddr = "";
        /// <summary>
        /// Reply timeout timer, one second per tick, created in Form5_Load only when the port is
        /// open.
        /// </summary>
        private System.Windows.Forms.Timer T;
        private bool isChange = false;
        /// <summary>
        /// Set by the first close, which is put off for a second; the second close goes through.
        /// </summary>
        private bool closing;
        /// <summary>
        /// Debounce timer for address edits; it is replaced on every text change, so only the last
        /// edit is acted on, one second later.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// Subscribes to frames before the form is shown; Form5_FormClosing removes this handler
        /// again so the shared port stops calling into this form.
        /// </summary>
        public Form5(SerialManager serial)
        {
            InitializeComponent();
            //设置应用语言
            InitializeLanguage();
            //获取全局唯一串口对象
            this.serial = serial;
            //注册串口数据接收事件，变为多播委托
            serial.FrameReceived += Serial_DataReceived;
        }

        private void InitializeLanguage()
        {
            // Picks the language from the UI culture of the current thread, then relabels this
            // form's controls.
            LanguageManager.SetLanguage(System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
            LanguageManager.ApplyLanguageToForm(this);
        }

        //创建地址列表项
        private Panel CreateUrlPanel(int index)
        {
            // Each panel shows one found address; index is 1-based, so index 1 displays
            // deviceAddrList[0].
            Panel itemPanel = new Panel
            {
                BackColor = Color.Transparent,
                BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle,
                Location = new Point(43, 11),
                Name = $"urlPanelItem{index}",
                Size = new Size(190, 36),
                TabIndex = 2
            };
            Label urlLabel = new Label
            {
                BackColor = SystemColors.GradientInactiveCaption,
                Location = new Point(80, 4),
                Name = $"itemUrl{index}",
                Padding = new Padding(0, 0, 30, 0),
                Size = new Size(90, 27),
                TabIndex = 1,
                Text = deviceAddrList[index - 1].ToString(),
                TextAlign = ContentAlignment.MiddleRight
            };
            Label titleLabel = new Label
            {
                AutoSize = true,
                Location = new Point(15, 9),
                Name = $"itemLabel{index}",
                Size = new Size(40, 16),
                TabIndex = 0,
                Text = LanguageManager.GetString("Form5RightBox_LabelOldUrl_Text")
            };
            itemPanel.Controls.Add(urlLabel);
            itemPanel.Controls.Add(titleLabel);
            return itemPanel;
        }

        private void ButtonReadUrls_Click(object sender, EventArgs e)
        {
            // The previous result list is cleared, its rows released, even when the port is
            // closed, so a failed start leaves an empty list.
            while (tableLayoutPanel1.Controls.Count > 0)
                tableLayoutPanel1.Controls[0].Dispose();
            tableLayoutPanel1.RowCount = 1;
            while (tableLayoutPanel1.RowStyles.Count > 1)
                tableLayoutPanel1.RowStyles.RemoveAt(1);
            //调用线程搜索485从机指定地址范围
            if(serial?.IsOpen ?? false)
            {
                //清空原有数据
                if (devices255?.Count > 0)
                {
                    devices255.Clear();
                }
                // The combo box is cleared together with deviceAddrList because its items mirror
                // that list.
                if (deviceAddrList?.Count > 0)
                {
                    deviceAddrList.Clear();
                    ComboBoxOldUrl.Items.Clear();
                    ComboBoxOldUrl.Text = "";
                }
                //添加命令集合
                List<DeviceCommand> commandList = new List<DeviceCommand>
                {
                    new DeviceCommand("485地址", 0x12, 1000)
                };

                //设置需要搜索的485地址范围
                for (int addr = 1; addr <= 255; addr++)
                {
                    // Every device gets the same commandList instance, so the scan sends one
                    // register 0x12 request per address.
                    Device dev = new Device((byte)addr);
                    dev.Commands = commandList;
                    devices255.Add(dev);
                }
                // The poller reports progress through DevicePolled; replies arrive
                // separately via Serial_DataReceived.
                pollingGet485Addr = new PollingManager(serial, devices255);
                pollingGet485Addr.DevicePolled += Polling_DevicePolled;
                pollingGet485Addr.StartPolling();
                //开始读取按钮禁用
                ChangeAllButton(false);
                // Stop stays enabled while every other button is disabled; its Enabled state also
                // tells Polling_DevicePolled that the user already stopped the scan.
                ButtonStopRead.Enabled=true;
            }
        }

        /// <summary>
        /// Poller progress callback, which can arrive on a worker thread. It returns early if the
        /// form is gone, and otherwise re-posts itself to the UI thread with BeginInvoke so the
        /// poller is not blocked. The dispose-related exceptions are swallowed because the form can
        /// close between the check and the post.
        /// </summary>
        private void Polling_DevicePolled(int addr)
        {
            //窗口被dispose，窗口句柄的所有权将被永久释放
            if (this.IsDisposed || this.Disposing || !this.IsHandleCreated)
            {
                return;
            }
            if (this.InvokeRequired)
            {
                try
                {
                    this.BeginInvoke(new Action<int>(Polling_DevicePolled), addr);
                }
                catch (ObjectDisposedException) { }
                catch (InvalidOperationException) { }
                return;
            }

            //在组合器件内部创建属于自己的句柄，ui线程忙，阻塞一直等到ui线程处理完毕
            LabelReadStatus.Text = LanguageManager.GetString("Form5SearchBox_SearchAt")+ $"{addr}...";
            // Address 255 is the last one scanned, and a disabled Stop button means the scan was
            // already stopped; either case ends the scan.
            if (addr == 255 || ButtonStopRead.Enabled == false)
            {
                LabelReadStatus.Text = LanguageManager.GetString("Form5SearchBox_SearchOver");
                StopReadAddr();
            }
        }

        //485地址查询
        private void Serial_DataReceived(byte[] response)
        {
            // Invoke blocks the caller until the UI thread has handled the frame, so frames are
            // processed one at a time in arrival order.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => Serial_DataReceived(response)));
                return;
            }
            //设备地址查询响应
            if (pollingGet485Addr?.IsRunning ?? false)
            {
                // During a scan any parsable reply counts as a found device; the address comes
                // from the reply itself, not from the poller's index.
                if (ModbusResponseParser.TryParseResponse(response, out byte deviceAddress, out byte[] dataBytes))
                {
                    deviceIndex = pollingGet485Addr.CurrentDeviceIndex;
                    commandIndex = pollingGet485Addr.CurrentCommandIndex;

                    // Address 0 is not recorded.
                    if (deviceAddress > 0 && deviceAddress < 256)
                    {
                        // 将地址添加到实例字段
                        deviceAddrList.Add(deviceAddress);
                        //添加到查询框和编辑框
                        ComboBoxOldUrl.Items.Add(deviceAddress);
                        // Count after the Add is the 1-based position of this address, which
                        // CreateUrlPanel uses to read it back.
                        Panel panel = CreateUrlPanel(deviceAddrList.Count);
                        // 添加到控件中
                        tableLayoutPanel1.Controls.Add(panel);

                        // 添加新行
                        tableLayoutPanel1.RowCount++;
                        // Each found address gets a fixed 45-pixel row.
                        tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 45F));

                    }
                }
            }
            else
            {
                // A frame with no pending request is ignored.
                if(codeList.Count==0) return;
                // Stopping T first keeps a tick from also consuming the same tag while this reply
                // is handled.
                this.Invoke((MethodInvoker)(() => T.Stop()));
                //取出第一条消息
                string command = codeList[0];
                //删除第一条消息
                codeList.RemoveAt(0);
                if (ModbusResponseParser.TryParseResponse(response, out byte deviceAddress, out byte[] dataBytes))
                {
                    // Register words start after the address, function and byte-count bytes, so
                    // word i is the big-endian pair at offsets 3+2i and 4+2i. Example: 01 03 04 00
                    // 7B 00 01 gives words 123 and 1.
                    int wordCount = dataBytes.Length / 2;
                    ushort[] dataWords = new ushort[wordCount];
                    for (int i = 0; i < wordCount; i++)
                    {
                        int index = 3 + i * 2;
                        dataWords[i] = (ushort)((response[index] << 8) | response[index + 1]);
                    }
                    // The tag popped above, not the reply, decides how the data is read.
                    switch (command)
                    {
                        // A reply from the old address confirms that device answers. The code then
                        // reads register 0x12 at the new address to see whether anything already
                        // answers there before writing it.
                        case "1203":
                            //设置485地址
                            byte[] uBytes = Utils.decimalToUshortBytes(UpDownNewUrl.Value);
                            // uBytes[1] is used as the new address byte; function 3 with count 1
                            // reads one register.
                            byte[] newaddr = new byte[8] { uBytes[1], 3, 0, 0x12, 0, 1, 0, 0 };
                            newaddr = CRC16.AddCRC(newaddr);
                            // The 800 ms sleep blocks the UI thread before the probe is sent.
                            Thread.Sleep(800);
                            serial.Write(newaddr);
                            // If the new address answers, case "1203new" below ends the change; if
                            // it stays silent, T_Tick sends the write instead.
                            codeList.Add("1203new");
                            this.Invoke((MethodInvoker)(() => T.Start()));
                            break;
                        // A reply at the new address means it is taken, so no write is sent and
                        // the buttons are simply restored.
                        case "1203new":
                            ChangeAllButton(true);
                            Utils.ShowNonBlockingMessage(LanguageManager.GetString("Form5GetBox_NewAddrIsFond"), 3000);
                            break;
                        // Reply to the write of register 0x12 (function 6) confirms the address
                        // change.
                        case "1206":
                            //恢复初始按钮
                            ChangeAllButton(true);
                            MessageBox.Show(LanguageManager.GetString("Form5GetBox_SetAddrSuccess"));
                            break;
                        case "0D":
                            // The first word is the raw value and the second its number of
                            // decimals: words 123 and 1 give 12.3, shown as "12.3" with format F1.
                            // A value of 10000 or more is shown as OL.
                            double value = dataWords[0] / Math.Pow(10, dataWords[1]);
                            RValue.Invoke(new Action(() =>
                            {
                                RValue.Text = value >= 10000 ? "OL" : value.ToString("F" + dataWords[1]);
                            }));
                            //恢复初始按钮
                            ChangeAllButton(true);
                            break;
                        case "0F":
                            // Voltage is the raw word with no scaling, so 230 shows "230"; 600 or
                            // more is shown as OL.
                            double voltage = dataWords[0];
                            VValue.Text = voltage >= 600 ? "OL" : voltage.ToString();
                            //恢复初始按钮
                            ChangeAllButton(true);
                            break;
                        case "0C":
                            // Any nonzero word is shown as alarm in red; zero is normal in black.
                            AlarmValue.Text = dataWords[0] == 0 ? LanguageManager.GetString("Form5GetBox_AlarmValue_Normal") :  LanguageManager.GetString("Form5GetBox_AlarmValue_Alarm");
                            AlarmValue.ForeColor = dataWords[0] == 0 ? Color.Black : Color.Red;
                            //恢复初始按钮
                            ChangeAllButton(true);
                            break;
                        case "13":
                            RAlarmValue.Text = dataWords[0].ToString();
                            //恢复初始按钮
                            ChangeAllButton(true);
                            break;
                        case "15":
                            IntervalValue.Text = dataWords[0].ToString();
                            //恢复初始按钮
                            ChangeAllButton(true);
                            break;
                        // Resistance mode acknowledged: the resistance panel and test button come
                        // forward and the toggle button's text switches to its resistance-mode
                        // label.
                        case "1601":
                            Form5PanelV.Visible = false;
                            Form5PanelR.Visible = true;
                            ButtonRTest.Visible = true;
                            Form5PanelR.BringToFront();
                            RValue.Text = "";
                            ButtonChange.Text = LanguageManager.GetString("Form5GetBox_ButtonChange_Text");
                            //恢复初始按钮
                            ChangeAllButton(true);
                            break;
                        // Voltage mode acknowledged: this mirrors case 1601, with the resistance
                        // test button hidden.
                        case "1602":
                            Form5PanelR.Visible = false;
                            Form5PanelV.Visible = true;
                            ButtonRTest.Visible = false;
                            Form5PanelV.BringToFront();
                            VValue.Text = "";
                            ButtonChange.Text = LanguageManager.GetString("Form5GetBox_ButtonChange_TextR");
                            //恢复初始按钮
                            ChangeAllButton(true);
                            break;
                        // The acknowledged test start is followed by a 25-second non-blocking
                        // notice.
                        case "1106":
                            Utils.ShowNonBlockingMessage(LanguageManager.GetString("Form5_Testing"), 25000);
                            //恢复初始按钮
                            ChangeAllButton(true);
                            break;
                    }

                }

            }



        }

        private void Form5_Load(object sender, EventArgs e)
        {
            // When the port is closed T is never created; every button that starts T is disabled
            // here, so those handlers cannot run.
            if (!serial.IsOpen)
            {
                MessageBox.Show(LanguageManager.GetString("Message_PortColse"));
                ChangeAllButton(false);
                return;
            }
            //创建计时器(用于接收485应答数据超时检测)
            T = new System.Windows.Forms.Timer();
            T.Interval = 1000;//ms
            T.Enabled = false; // 初始禁用
            T.Tick += new EventHandler(T_Tick);
        }
        /// <summary>
        /// Runs when no reply arrived within a second. The oldest tag is reported as failed and
        /// removed, and the buttons are restored when no tag is left. Read tags such as "0D" have
        /// no case, so their timeout only removes the tag and restores the buttons.
        /// </summary>
        private void T_Tick(object sender, EventArgs e)
        {
            if (codeList.Count > 0)
            {
                //取出消息
                switch (codeList[0])
                {
                    // No reply from the old address, so the change is abandoned.
                    case "1203":
                        //修改485
                        Utils.ShowNonBlockingMessage(LanguageManager.GetString("Form5GetBox_AddrNoFond"), 3000);
                        break;
                    // Silence at the new address leads to the write of register 0x12 (function 6)
                    // to preAddr, and "1206" then waits for its acknowledgement on the next ticks.
                    case "1203new":
                        byte[] uBytes = Utils.decimalToUshortBytes(UpDownNewUrl.Value);
                        Serial_SendData(0x12, uBytes, 6);
                        //存放消息
                        codeList.Add("1206");
                        break;
                    case "1206":
                        // 设置通讯错误
                        Utils.ShowNonBlockingMessage(LanguageManager.GetString("Message_EditFail"), 3000);
                        break;
                    case "1601":
                    case "1602":
                        Utils.ShowNonBlockingMessage(LanguageManager.GetString("Message_NoResponse"), 3000);
                        break;
                    case "1106":
                        Utils.ShowNonBlockingMessage(LanguageManager.GetString("Form5_TestFail"), 3000);
                        break;
                }
                //删除第一条消息
                codeList.RemoveAt(0);
                //恢复按钮
                // Only once no tag is left, so the write queued for "1203new" keeps them disabled.
                ChangeAllButton(codeList.Count == 0);
                // T keeps running only while tags remain, as after "1203new" queues "1206".
                if(codeList.Count == 0)
                {
                    T.Stop();
                }
            }
            else
            {
                T.Stop();
            }
        }

        /// <summary>
        /// On close the device at preAddr is switched back to resistance mode, the frame handler is
        /// detached and the poller disposed; the window closes a second later, and the reply
        /// timer T ends with it.
        /// </summary>
        private void Form5_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (closing)
                return;
            closing = true;
            e.Cancel = true;
            //关闭窗口时切换回电阻显示
            if (serial.IsOpen)
            {
                Serial_SendData(0x16, new byte[]{0,1}, 6);
                codeList.Add("1601");
            }
            //注销串口数据接收事件
            serial.FrameReceived -= Serial_DataReceived;
            if(pollingGet485Addr != null)
            {
                pollingGet485Addr.Dispose();
            }
            // A one-second timer calls Close again from its tick and disposes itself there.
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
            t.Interval = 1000;
            //启动计时器
            t.Tick += (s, ev) => {
                t.Stop();
                t.Dispose();
                t = null; 
                T?.Dispose();
                Close(); 
            };
            t.Start();
        }


        /// <summary>
        /// Starts the address-change chain: read register 0x12 at preAddr, then probe the new
        /// address, then write it. Each step's tag is handled in Serial_DataReceived or T_Tick.
        /// </summary>
        private void ButtonSetUrl_Click(object sender, EventArgs e)
        {
            if (ComboBoxOldUrl.Text.Length == 0)
            {
                MessageBox.Show(LanguageManager.GetString("Form5GetBox_SelectAddr"));
                return;
            }
            Serial_SendData(0x12, new byte[] { 0, 1 }, 3);
            //存放消息
            codeList.Add("1203");
            T.Start();
            //禁用按钮
            ChangeAllButton(false);
        }
        /// <summary>
        /// Builds an 8-byte frame of address, function (3 read, 6 write), 0, register code,
        /// data[0], data[1] and two zero bytes, passes it through CRC16.AddCRC and writes the
        /// result. For reads data is the register count, for writes the value: code 0x16 with {0,2}
        /// writes 2 to register 0x16. Only data[0] and data[1] are used.
        /// </summary>
        private void Serial_SendData(byte code,byte[] data,byte type=3)
        {
            // The target is preAddr rather than the combo box text; without a parsable preAddr
            // nothing is sent.
            if (int.TryParse(preAddr, out int addr))
            {
                byte address = Convert.ToByte(addr);
                try
                {
                    byte[] d = new byte[8] { address, type, 0, code, 0, 0, 0, 0 };
                    d[4] = data[0];
                    d[5] = data[1];
                    d = CRC16.AddCRC(d);
                    serial.Write(d);

                }
                catch (System.Exception ex)
                {
                    // Write errors are only logged to the console; the caller still queues its
                    // tag, so T later reports the timeout.
                    Console.WriteLine("发送byte错误：" + ex.Message);
                }
            }
        }
        //等待轮询线程结束，读取485地址
        private async void StopReadAddr()
        {
            // As async void it can be called from handlers without awaiting; the lines after the
            // await resume on the UI thread once polling has stopped.
            if (pollingGet485Addr != null)
            {
                await pollingGet485Addr.StopPollingAsync();
            }
            //开始读取按钮恢复
            ChangeAllButton(true);
            ButtonStopRead.Enabled = false;
            // Selecting the first item raises TextChanged, whose debounced handler runs a second
            // later. preAddr is assigned immediately here, so by then it already matches the text
            // and that handler sends no mode switch.
            if (deviceAddrList.Count > 0)
            {
                //下拉框显示首位485地址,触发选项改变事件
                ComboBoxOldUrl.SelectedIndex = 0;
                //将485地址查寻到的第一个赋值给全局变量preaddr，作为串口发送目标的参数
                preAddr = ComboBoxOldUrl.Text;
            }
        }
        //中止查询地址
        private void ButtonStopRead_Click(object sender, EventArgs e)
        {
            StopReadAddr();
        }

        private void ComboBoxOldUrl_Leave(object sender, EventArgs e)
        {

        }
        //读接地电阻
        private void ButtonReadR_Click(object sender, EventArgs e)
        {
            if (ComboBoxOldUrl.Text.Length == 0)
            {
                MessageBox.Show(LanguageManager.GetString("Form5GetBox_SelectAddr"));
                return;
            }
            RValue.Text = "";
            // Reads two registers from 0x0D, the value and its decimal count, which are decoded in
            // the "0D" case.
            Serial_SendData(0x0D, new byte[] { 0, 2 },3);
            //存放消息
            codeList.Add("0D");
            T.Start();
            //禁用按钮
            ChangeAllButton(false);
        }
        //读接地电压
        private void ButtonReadV_Click(object sender, EventArgs e)
        {
            if (ComboBoxOldUrl.Text.Length == 0)
            {
                MessageBox.Show(LanguageManager.GetString("Form5GetBox_SelectAddr"));
                return;
            }
            VValue.Text = "";
            // One register from 0x0F, shown unscaled.
            Serial_SendData(0x0F, new byte[] { 0, 1 }, 3);
            //存放消息
            codeList.Add("0F");
            T.Start();
            //禁用按钮
            ChangeAllButton(false);
        }

        /// <summary>
        /// Enables or disables every request button together, which keeps a second request from
        /// being queued while one is pending; ButtonStopRead is controlled separately by the scan
        /// code.
        /// </summary>
        private void ChangeAllButton(bool s)
        {
            //恢复初始按钮
            ButtonReadUrls.Enabled = s;
            ButtonReadR.Enabled = s;
            ButtonReadV.Enabled = s;
            ButtonReadRAlarm.Enabled = s;
            ButtonReadInterval.Enabled = s;
            ButtonSetUrl.Enabled = s;
            ButtonReadAlarm.Enabled = s;
            ButtonChange.Enabled = s;
            ButtonRTest.Enabled = s;
        }
        //读接地电阻报警
        private void ButtonReadRAlarm_Click(object sender, EventArgs e)
        {
            if (ComboBoxOldUrl.Text.Length == 0)
            {
                MessageBox.Show(LanguageManager.GetString("Form5GetBox_SelectAddr"));
                return;
            }
            RAlarmValue.Text = "";
            // Register 0x13, shown as a raw number.
            Serial_SendData(0x13, new byte[] { 0, 1 }, 3);
            //存放消息
            codeList.Add("13");
            T.Start();
            //禁用按钮
            ChangeAllButton(false);
        }
        //定时间隔
        private void ButtonReadInterval_Click(object sender, EventArgs e)
        {
            if (ComboBoxOldUrl.Text.Length == 0)
            {
                MessageBox.Show(LanguageManager.GetString("Form5GetBox_SelectAddr"));
                return;
            }
            IntervalValue.Text = "";
            // Register 0x15, shown as a raw number.
            Serial_SendData(0x15, new byte[] { 0, 1 }, 3);
            //存放消息
            codeList.Add("15");
            T.Start();
            //禁用按钮
            ChangeAllButton(false);
        }
        //报警状态
        private void ButtonReadAlarm_Click(object sender, EventArgs e)
        {
            if (ComboBoxOldUrl.Text.Length == 0)
            {
                MessageBox.Show(LanguageManager.GetString("Form5GetBox_SelectAddr"));
                return;
            }
            AlarmValue.Text = "";
            // Register 0x0C, decoded as normal or alarm.
            Serial_SendData(0x0C, new byte[] { 0, 1 }, 3);
            //存放消息
            codeList.Add("0C");
            T.Start();
            //禁用按钮
            ChangeAllButton(false);
        }
        //电阻测试
        private void ButtonRTest_Click(object sender, EventArgs e)
        {
            if (ComboBoxOldUrl.Text.Length == 0)
            {
                MessageBox.Show(LanguageManager.GetString("Form5GetBox_SelectAddr"));
                return;
            }
            // Function 6 writes 1 to register 0x11; the reply is acknowledged in case "1106", and
            // a timeout reports a failed test.
            Serial_SendData(0x11, new byte[] { 0, 1 }, 6);
            //存放消息
            codeList.Add("1106");
            T.Start();
            //禁用按钮
            ChangeAllButton(false);
        }
        //电阻电压显示切换
        private void ButtonChange_Click(object sender, EventArgs e)
        {
            if (ComboBoxOldUrl.Text.Length == 0)
            {
                MessageBox.Show(LanguageManager.GetString("Form5GetBox_SelectAddr"));
                return;
            }
            // The visible panel decides the request. From voltage it asks for resistance (value 1,
            // tag 1601), and from resistance it asks for voltage (value 2, tag 1602); the panels
            // swap only when the reply arrives.
            if (Form5PanelV.Visible)
            {
                Serial_SendData(0x16, new byte[] { 0, 1 }, 6);
                //存放消息
                codeList.Add("1601");//r
            }
            else if(Form5PanelR.Visible)
            {
                Serial_SendData(0x16, new byte[] { 0, 2 }, 6);
                //存放消息
                codeList.Add("1602");//v
            }
            T.Start();
            //禁用按钮
            ChangeAllButton(false);
        }
        //地址输入框输入值改变事件，当地址改变时向目标485发送0x1601切换电压传感器
        private void ComboBoxOldUrl_TextChanged(object sender, EventArgs e)
        {
            // 重启计时器
            timer1?.Stop();
            // Starting a fresh timer on every change means only text left unchanged for one second
            // is validated.
            timer1 = new System.Windows.Forms.Timer();
            timer1.Interval = 1000;
            timer1.Tick += (s, ev) => {
                timer1.Stop();
                timer1.Dispose();
                timer1 = null;
                // Empty text fails the parse and also skips the error message, so clearing the box
                // does nothing.
                if (int.TryParse(ComboBoxOldUrl.Text, out int num))
                {
                    // Out-of-range numbers show a message and clear the box, and nothing is sent;
                    // clearing raises TextChanged and starts another debounce.
                    if (num <= 0)
                    {
                        MessageBox.Show(LanguageManager.GetString("Message_MinAddr"));
                        ComboBoxOldUrl.Text = string.Empty;
                        return;
                    }
                    if (num > 255)
                    {
                        MessageBox.Show(LanguageManager.GetString("Message_MaxAddr"));
                        ComboBoxOldUrl.Text = string.Empty;
                        return;
                    }
                    //地址值改变前后不相同则发送关闭接地电阻
                    if (!string.IsNullOrEmpty(preAddr))
                    {
                        // The first frame still goes to the old preAddr, switching the previous
                        // device to resistance mode. preAddr is then updated so the second frame
                        // below reaches the newly chosen device.
                        if (preAddr != ComboBoxOldUrl.Text)
                        {
                            //发送0x1601切换到电压传感器
                            Serial_SendData(0x16, new byte[] { 0, 1 }, 6);
                            //更新preaddr
                            preAddr = ComboBoxOldUrl.Text;
                            //修改相关的控件显示
                            this.Invoke((MethodInvoker)(() =>
                            {
                                // The UI reset mirrors the "1601" reply case and clears the
                                // readings that belonged to the previous device.
                                Form5PanelV.Visible = false;
                                Form5PanelR.Visible = true;
                                ButtonRTest.Visible = true;
                                //切换地址功能状态测试值清空
                                RValue.Text = string.Empty;
                                RAlarmValue.Text = string.Empty;
                                AlarmValue.Text = string.Empty;
                                IntervalValue.Text = string.Empty;
                                Form5PanelR.BringToFront();
                                ButtonChange.Text = LanguageManager.GetString("Form5GetBox_ButtonChange_Text");
                            }));
                            //向新地址再次发送0x1601
                            Serial_SendData(0x16, new byte[] { 0, 1 }, 6);
                        }
                    }
                    // 第一次选择地址时候也发送0x1601
                    if (string.IsNullOrEmpty(preAddr))
                    {
                        // First selection only: there is no previous device to switch, so a single
                        // resistance-mode frame goes to the new address.
                        preAddr = ComboBoxOldUrl.Text;
                        Serial_SendData(0x16, new byte[] { 0, 1 }, 6);
                    }
                }
                else if (ComboBoxOldUrl.Text != "")
                {
                    MessageBox.Show(LanguageManager.GetString("Message_InputError"));
                    ComboBoxOldUrl.Text = string.Empty;
                }
            };
            //启动计时器
            timer1.Start();
        }
    }
}

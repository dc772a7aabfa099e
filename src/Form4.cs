/*
 * Runs the configuration window for one measurement point addressed by siteUrl, or a reduced batch
 * mode when siteUrl is -1. On load it builds a one-device list with two read commands and hands it
 * to a PollingManager. Replies arrive through SerialManager.FrameReceived and are routed by the
 * command that was current when the frame came in. They refresh the live resistance, voltage,
 * alarm and interval fields, while editType keeps a field being edited from being overwritten.
 * Button handlers send single writes through Serial_SendData, which locks the buttons, reports the
 * outcome and restarts polling; closing writes one last register, unsubscribes and stops polling.
 */
using FENDARIA.Controls.Language;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace FENDARIA
{
    public partial class Form4 : Form
    {
        public string siteName = string.Empty;
        /// <summary>
        /// Device address of the point, cast to byte for the Device and the history window; -1
        /// selects batch mode, in which no polling is started.
        /// </summary>
        public int siteUrl = -1;
        /// <summary>
        /// Holds "R" while RAlarmValue has focus and "T" while IntervalValue has focus, so polled
        /// values do not replace what the user is typing.
        /// </summary>
        private string editType = "";
        private int controlModeFlag = -1;
        public Dictionary<byte,long> testOffset = new Dictionary<byte,long>();

        /// <summary>
        /// 串口通信管理实例，负责底层数据收发
        /// </summary>
        private readonly SerialManager serial;


        /// <summary>
        /// Stays null in batch mode or when the port is closed, which is why the closing handler
        /// checks it before building the exit command.
        /// </summary>
        private List<Device> devicesSingle;
        private PollingManager pollingSingle; // 轮询管理实例
        /// <summary>
        /// Snapshot of the poller's position, taken per received frame and used to decide which
        /// command the frame answers.
        /// </summary>
        private int deviceIndex;
        private int commandIndex;
        /// <summary>
        /// Set by the first close, which is put off until polling has stopped; the window's work
        /// ends there, so a setting reply that comes after it changes nothing.
        /// </summary>
        private bool closing;





        public Form4(SerialManager serial)
        {
            
            InitializeComponent();
            InitializeLanguage();
            this.serial = serial;

            // The handler stays subscribed until Form4_FormClosing removes it, so frames are
            // handled for the whole life of the window.
            serial.FrameReceived += Serial_DataReceived;
        }

        private void InitializeLanguage()
        {
            string cul = Thread.CurrentThread.CurrentUICulture.Name;
            LanguageManager.SetLanguage(cul);
            LanguageManager.ApplyLanguageToForm(this);
        }

        //初次加载窗口时，显示数据、
        private void Form4_Load(object sender, System.EventArgs e)
        {
            SiteName.Text = siteName;

            // In batch mode only ButtonSetRAlarm is touched; the other action buttons keep their
            // designer state (disabled) because ChangeButtonStatus(true) is reached only from
            // polled replies.
            if (siteUrl == -1)
            {
                //批量编辑模式
                //指定一个字长用于批量编辑，实际没有使用
                ButtonSetRAlarm.Enabled = false;
            }
            else
            {
                //单个编辑模式
                //因为上层已经确定了站点，这里传入的和显示的是编号
                textBox1.Text = siteUrl.ToString();
                // With the port closed the method returns before creating the poller, so
                // pollingSingle stays null and the action buttons are never enabled.
                if (!serial.IsOpen)
                {
                    MessageBox.Show(LanguageManager.GetString("Message_PortColse"));
                    return;
                }

                // Command index 0 is the 0x0F page read and index 1 is the 0x0C resistance read;
                // the reply switch below depends on this order.
                devicesSingle = new List<Device>();

                // 创建第一个设备（电压及页面）
                var device = new Device((byte)siteUrl)
                {

                    Commands = new List<DeviceCommand>
                {
                    new DeviceCommand("电压及页面", 0x0f, 1000),
                    new DeviceCommand("电阻及报警值", 0x0C, 1000)
                }
                };

                devicesSingle.Add(device);

                pollingSingle = new PollingManager(serial, devicesSingle);

                pollingSingle.StartPolling();


                return;
            }
        }

        /// <summary>
        /// May be raised on the serial thread, so it first marshals itself onto the UI thread and
        /// re-enters there.
        /// </summary>
        private void Serial_DataReceived(byte[] response)
        {
            
            // 检查控件是否已销毁
            if (this.IsDisposed || !this.IsHandleCreated)
            {
                return; // 控件已销毁，直接退出
            }

            // 跨线程调用检查（必须在UI线程操作控件）
            if (this.InvokeRequired)
            {

                // 异步调用
                this.BeginInvoke(new Action(() =>
                {
                    // 再次检查避免竞态条件

                    if (!this.IsDisposed)
                    {
                        Serial_DataReceived(response);
                    }
                }));
                return;  // 直接返回，避免重复执行
            }


            // Frames that arrive before polling starts or after it stops are ignored.
            if (pollingSingle?.IsRunning == true)
            {

                // 确保索引在当前设备和指令列表范围内
                deviceIndex = pollingSingle.CurrentDeviceIndex;
                if (deviceIndex < 0 || deviceIndex >= devicesSingle.Count) return;

                commandIndex = pollingSingle.CurrentCommandIndex;
                if (commandIndex < 0 || commandIndex >= devicesSingle[deviceIndex].Commands.Count) return;


                // progressBar1.Maximum is 2: the reply to command 0 sets it to 1, the reply to
                // command 1 sets it to 2, and the next reply hides the bar and enables the
                // buttons, so the user cannot act before both reads have answered once.
                if (progressBar1.Value < 2)
                    progressBar1.Value = commandIndex + 1;
                else if (progressBar1.Visible)
                {
                    // 设置进度条为不可见
                    progressBar1.Visible = false;
                    ChangeButtonStatus(true);
                }


                // 解析Modbus响应
                if (ModbusResponseParser.TryParseResponse(response, out byte address, out byte[] dataRes))
                {
                    // 检查是否为解析失败的默认返回值
                    // 当 address=0 且 dataRes=null 时，表示响应头不匹配，解析失败
                    if (address == 0 && dataRes == null)
                    {
                        Console.WriteLine("解析异常");
                        return;
                    }


                    // Registers are read from the raw response starting at byte 3, after the
                    // Modbus RTU address, function and byte-count bytes; a byte count of 6 gives 3
                    // registers, with register 1 taken from bytes 5 and 6.
                    int registerCount = dataRes.Length / 2;
                    ushort[] registerValues = new ushort[registerCount];

                    for (int i = 0; i < registerCount; i++)
                    {
                        int index = 3 + i * 2;
                        registerValues[i] = (ushort)((response[index] << 8) | response[index + 1]);
                    }
                    // The branch is chosen by the command the poller last sent, not by the reply.
                    byte functionCode = devicesSingle[deviceIndex].Commands[commandIndex].FunctionCode;

                    switch (functionCode)
                    {
                        case 0x0C://0C 读接地电阻及报警值
                            // Example: registers [x, 1234, 2] give 1234 / 10^2 = 12.34, shown as
                            // "12.34Ω" with format F2; any value of 10000 or more is shown as
                            // "OL".
                            if (registerCount == 3)//测试中
                            {
                                //寄存器1为电阻值，寄存器2为小数位数
                                double res = registerValues[1] / Math.Pow(10,registerValues[2]);

                                string resistanceText = res >= 10000 ? "OL" : res.ToString(string.Format("F{0}", registerValues[2])) + "Ω";

                                //和当前值比较
                                if (TestRValue.Text != resistanceText)
                                    TestRValue.Text = resistanceText;
                                
                            }

                            break;
                        case 0x0F://0F 读配置页面值
                            // Only an 8-register page is used: register 4 is the alarm value, 6
                            // the interval, 7 the mode and 0 the voltage.
                            if (registerCount == 8)
                            {

                                //和当前值比较,只有在未编辑时才合并加载更新
                                if (RAlarmValue.Value != registerValues[4] && editType != "R")
                                {
                                    // Clamped to 2000 and 999 because those are the designer
                                    // Maximum values of RAlarmValue and IntervalValue, and
                                    // NumericUpDown throws when assigned a value above its
                                    // Maximum.
                                    if (registerValues[4] > 2000)
                                        RAlarmValue.Value = 2000; 
                                    else
                                        RAlarmValue.Value = registerValues[4];
                                }

                                if (IntervalValue.Value != registerValues[6] && editType != "T")
                                {
                                    if (registerValues[6] > 999)
                                        IntervalValue.Value = 999;
                                    else
                                        IntervalValue.Value = registerValues[6];

                                    
                                }
                                // Mode 2 is shown as a running voltage test: the voltage is
                                // displayed, resistance testing is locked and the switch button is
                                // relabelled for ending the test.
                                if(registerValues[7]==2)//测试电压中
                                {
                                    TestVValue.Text = registerValues[0].ToString();
                                    ButtonStartTest.Enabled = false;
                                    ButtonSwitchV.Text = LanguageManager.GetString("Form4SiteTest_ButtonSwitchV_Over");
                                }


                            }

                            break;


                    }


                }



            }
        }


        //关闭窗口时，更新编辑内容到graphForm
        private void Form4_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The second close comes from the delay timer below and goes through.
            if (closing)
                return;
            closing = true;
            e.Cancel = true;
            DialogResult result = DialogResult;

            // Writes value 0x0001 to register 0x0016 with function 0x06, the same value
            // ButtonSwitchV sends to return to resistance mode.
            if (serial.IsOpen && devicesSingle != null)
            {
                //先发送退出查看页面命令
                byte[] _cmd = new byte[] { devicesSingle[0].Address, 0x06, 0x00, 0x16, 0x00, 0x01, 0x00, 0x00 };
                _cmd = CRC16.AddCRC(_cmd);
                serial.Write(_cmd);
            }

            //退出时关闭订阅事件

            serial.FrameReceived -= Serial_DataReceived;
            // Copied back so the caller can read the edited name after the window closes.
            siteName = SiteName.Text;

            // 停止轮询
            pollingSingle?.StopPolling();
            pollingSingle?.Dispose();


            Application.DoEvents();
            //由于没有用过异步编程，这里采用定时器来缓冲，等待停止轮询完成再关闭
            var delayTimer = new System.Windows.Forms.Timer();
            delayTimer.Interval = 1000; // 1秒
            delayTimer.Tick += (s, ev) =>
            {
                delayTimer.Stop();
                delayTimer.Dispose();
                delayTimer = null;
                // The caller reads the result the user closed with, such as OK from Save.
                this.DialogResult = result;
                this.Close();
            };
            delayTimer.Start();





            return;


        }

        //设置修改标记，避免查询轮询时加载原数据
        private void RAlarmValue_Enter(object sender, EventArgs e)
        {
            editType = "R";
        }

        private void RAlarmValue_Leave(object sender, EventArgs e)
        {
            editType = "";
        }

        private void IntervalValue_Enter(object sender, EventArgs e)
        {
            editType = "T";
        }

        private void IntervalValue_Leave(object sender, EventArgs e)
        {
            editType = "";
        }

        /// <summary>
        /// Disables all buttons first; a success or failure message is chosen by the register code,
        /// and polling is restarted afterwards whether or not the write succeeded.
        /// </summary>
        private async void Serial_SendData(byte code, byte[] data, bool isSet = true, int timeoutMs = 1000)
        {
            ChangeButtonStatus(false);
            if (isSet)
            {
                // Reached only after polling replies have enabled the buttons, so pollingSingle
                // and devicesSingle are set here.
                bool isSuccess = await pollingSingle.SendSettingCommandAsync(devicesSingle[0].Address, code, data, 0x06, timeoutMs);
                if (closing)
                    return;

                if (isSuccess)
                {
                    switch (code)
                    {
                        case 0x11:
                            Utils.ShowNonBlockingMessage(LanguageManager.GetString("Form4_StartSuccess"), 3000);
                            //测试计时
                            TestTimeLabel.Text = "30";
                            var timer = new System.Windows.Forms.Timer { Interval = 1000,Enabled=false };
                            timer.Tick += (s, r) =>
                            {
                                if (Convert.ToInt32(TestTimeLabel.Text) == 0)
                                {
                                    TestTimeLabel.Text = "";
                                    ChangeButtonStatus(true);
                                    timer.Stop();
                                    timer.Dispose();
                                    timer = null;
                                    
                                }
                                else
                                    TestTimeLabel.Text = (Convert.ToInt32(TestTimeLabel.Text) - 1).ToString();
                            };

                            timer.Start();


                            break;
                        case 0x16:
                            // data[1] is the requested mode: 0x01 returns to resistance testing,
                            // 0x02 starts voltage testing, and the button text is switched to
                            // match.
                            if (data[1] == 0x01)
                            {

                                Utils.ShowNonBlockingMessage(LanguageManager.GetString("Form4_Message_SwitchToR"), 3000);
                                ButtonSwitchV.Text= LanguageManager.GetString("Form4SiteTest_ButtonSwitchV_Text");
                            }
                            else if (data[1] == 0x02)
                            {
                                Utils.ShowNonBlockingMessage(LanguageManager.GetString("Form4_Message_SwitchToV"), 3000);
                                ButtonSwitchV.Text = LanguageManager.GetString("Form4SiteTest_ButtonSwitchV_Over");
                            }


                            break;
                        default:

                            MessageBox.Show(LanguageManager.GetString("Message_EditSuccess"));
                            break;

                    }
                }
                else
                {
                    if (code == 0x11)
                    {
                        MessageBox.Show(LanguageManager.GetString("Form4_StartFail"));
                    }
                    else if(code == 0x16)
                    {
                        Utils.ShowNonBlockingMessage(LanguageManager.GetString("Message_NoResponse"), 3000);
                    }
                    else
                    {
                        MessageBox.Show(LanguageManager.GetString("Message_EditFail"));
                    }
                }


            }


            pollingSingle.StartPolling();
            // After the 2-second wait the buttons are re-enabled only when no test countdown is
            // shown, and resistance testing stays locked while the switch button shows the
            // voltage-test label.
            await Task.Delay(2000);
            if(TestTimeLabel.Text=="")
                ChangeButtonStatus(true);

            if (ButtonSwitchV.Text == LanguageManager.GetString("Form4SiteTest_ButtonSwitchV_Over"))
                ButtonStartTest.Enabled = false;


        }
        private void ButtonSetRAlarm_Click(object sender, EventArgs e)
        {
            byte[] dataNum = Utils.decimalToUshortBytes(RAlarmValue.Value);
            Serial_SendData(0x13, dataNum, true);
        }

        /// <summary>
        /// Enables or disables every action button together, including Save and Exit.
        /// </summary>
        private void ChangeButtonStatus(bool s)
        {
            ButtonSetRAlarm.Enabled = s;
            ButtonSetInterval.Enabled = s;
            ButtonStartTest.Enabled = s;
            Form4ButtonExit.Enabled = s;
            Form4ButtonSave.Enabled = s;
            ButtonSwitchV.Enabled = s;
            ButtonHistory.Enabled = s;
        }

        //查看历史数据按钮
        private void ButtonHistory_Click(object sender, EventArgs e)
        {
            // Polling is paused while the modal history dialog is open and resumed when it closes;
            // ?. covers batch mode, where no poller exists.
            pollingSingle?.StopPolling();
            using (FormHistory form = new FormHistory((byte) siteUrl))
            {
                form.ShowDialog();

                pollingSingle?.StartPolling();
            }
        }


        private void ButtonSetInterval_Click(object sender, EventArgs e)
        {
            byte[] dataNum = Utils.decimalToUshortBytes(IntervalValue.Value);
            Serial_SendData(0x15, dataNum, true);
            
  
        }

        private void ButtonStartTest_Click(object sender, EventArgs e)
        {
            // Register 0x11 with value 1 starts a resistance test; on success Serial_SendData
            // starts the 30-second countdown.
            Serial_SendData(0x11, new byte[] { 0x00, 0x01 });

        }

        private void ButtonSwitchV_Click(object sender, EventArgs e)
        {
            // The mode to request is chosen by comparing the button's localized text, so the text
            // set in Serial_SendData and in the 0x0F reply handling acts as the mode state.
            if (ButtonSwitchV.Text == LanguageManager.GetString("Form4SiteTest_ButtonSwitchV_Text"))
            {
                Serial_SendData(0x16, new byte[] { 0x00, 0x02 });
            }else if(ButtonSwitchV.Text == LanguageManager.GetString("Form4SiteTest_ButtonSwitchV_Over"))
            {
                Serial_SendData(0x16, new byte[] { 0x00, 0x01 });
            }

        }
    }

}

/*
 * Edits the station's base settings and sends one resistance alarm threshold to every device. The
 * caller fills the public fields before showing the dialog. Form2_Load copies those fields into
 * the controls, and SaveBaseSetButton_Click validates the input and copies the controls back, so
 * the caller should read the fields after an OK result. The alarm send runs on a Windows Forms
 * timer that gives one device per tick to the shared PollingManager. isSendTaskRunning blocks a
 * second run and tells FormClosing to stop the timer. The serial port passed in is only checked
 * for being open, which decides whether sending is allowed.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using FENDARIA.Controls.Language;

namespace FENDARIA
{
    public partial class Form2 : Form
    {
        private SerialManager serial; // 串口对象
        private List<Device> devicesAll;
        private PollingManager pollingSetAll;

        private bool isSendTaskRunning = false;          // 发送任务运行状态标识

        public int siteTotal;//设备数量
        public int viewCol;

        public string officeInfo;//单位信息
        public string telePhoneNumber;//联系电话
        public int allVersionCode = -1;//全设备的编号,<-2:未开始,-2:操作结束完成,-1:检查所有数据,>=0:编号正在操作的
        public bool testEnable = true;//测试启用标志
        /// <summary>
        /// Held in seconds; Form2_Load shows it in minutes or whole hours.
        /// </summary>
        public int testInterval = 60; //测试间隔时间：默认：1 min
        public Form2(SerialManager serial, List<Device> devicesAll, PollingManager pollingSetAll)
        {
            InitializeComponent();
            InitializeLanguage();

            this.serial = serial;//转接串口
            this.devicesAll = devicesAll;
            this.pollingSetAll = pollingSetAll;
        }

        private void InitializeLanguage()
        {
            LanguageManager.SetLanguage(System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
            LanguageManager.ApplyLanguageToForm(this);
        }

        private void Form2_Load(object sender, EventArgs e)//窗体加载事件
        {
            SiteTotal.Value = siteTotal;
            ViewCol.Value = viewCol;
            OfficeText.Text = officeInfo;
            TelephoneNum.Text = telePhoneNumber;

            RadioEnable.Checked = testEnable;
            RadioDisable.Checked = !testEnable;

            ComboBoxInvUnit.DropDownStyle = ComboBoxStyle.DropDownList;
            ComboBoxInvUnit.Items.Clear();
            ComboBoxInvUnit.Items.Add(LanguageManager.GetString("Form2BaseSet_ComboBoxInvUnit_Item0"));
            ComboBoxInvUnit.Items.Add(LanguageManager.GetString("Form2BaseSet_ComboBoxInvUnit_Item1"));

            // A non-positive interval is shown as 60 s. Whole hours display in hours, e.g. 7200
            // gives 2 with hours; 5400 is not a whole hour and shows 90 minutes.
            int effInv = testInterval > 0 ? testInterval : 60;
            if (effInv >= 3600 && effInv % 3600 == 0)
            {
                ComboBoxInvUnit.SelectedIndex = 1;
                TextBoxTestInv.Text = (effInv / 3600).ToString();
            }
            else
            {
                ComboBoxInvUnit.SelectedIndex = 0;
                TextBoxTestInv.Text = (effInv / 60).ToString();
            }

            // With the port closed the settings can still be saved, but the all-device alarm send
            // is disabled.
            if (!serial.IsOpen)
            {
                MessageBox.Show(LanguageManager.GetString("Message_PortColse"));
                SetAllAlarmButton.Enabled = false;
                return;
            }
        }
        private void SaveBaseSetButton_Click(object sender, EventArgs e)
        {
            int newIntervalSec;
            long numVal;

            // The Save button carries DialogResult.OK, so setting None here keeps the dialog open
            // after a rejected input.
            if (!int.TryParse(TextBoxTestInv.Text.Trim(), out int numRaw) || numRaw <= 0)
            {
                MessageBox.Show(LanguageManager.GetString("Message_InputError"), LanguageManager.GetString("Message_error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.DialogResult = DialogResult.None;
                return;
            }

            // Widened to long before multiplying so that large hour counts cannot overflow. For
            // example, 3 in hours gives 10800 s. The allowed range is 60 s to 999 hours.
            numVal = (long)numRaw * (ComboBoxInvUnit.SelectedIndex == 1 ? 3600 : 60);
            if (numVal < 60L || numVal > 3596400L)
            {
                MessageBox.Show(LanguageManager.GetString("Form2_Message_TestIntervalRange"), LanguageManager.GetString("Message_error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.DialogResult = DialogResult.None;
                return;
            }
            newIntervalSec = (int)numVal;

            // The fields change only after validation passes, so a rejected save leaves the
            // caller's values untouched.
            siteTotal = (int)SiteTotal.Value;
            viewCol = (int)ViewCol.Value;
            officeInfo = OfficeText.Text;
            telePhoneNumber = TelephoneNum.Text;
            testEnable = RadioEnable.Checked;
            testInterval = newIntervalSec;//設備測試間隔時間
        }

        /// <summary>
        /// Marshals to the UI thread when needed. deviceNumber is 1-based, or -1 for the
        /// finished message, which replaces the progress text.
        /// </summary>
        private void Update_DeviceIndexUI(int deviceNumber, string type)
        {
            if (LabelSetSatus.InvokeRequired)
            {
                LabelSetSatus.Invoke(new MethodInvoker(() =>
                {
                    LabelSetSatus.Text = LanguageManager.GetString("Form2_SetText") + deviceNumber.ToString() + " " + type + LanguageManager.GetString("Form2_AlarmText");
                    if (deviceNumber == -1)
                    {
                        LabelSetSatus.Text = LanguageManager.GetString("Form2_AllText") + type + LanguageManager.GetString("Form2_SetOverText");
                    }
                }));
            }
            else
            {
                LabelSetSatus.Text = LanguageManager.GetString("Form2_SetText") + deviceNumber.ToString() + " " + type + LanguageManager.GetString("Form2_AlarmText");
                if (deviceNumber == -1)
                {
                    LabelSetSatus.Text = LanguageManager.GetString("Form2_AllText") + type + LanguageManager.GetString("Form2_SetOverText");
                }
            }
        }

        private void SetAllAlarmButton_Click(object sender, EventArgs e)//全部设置按钮
        {
            if (!isSendTaskRunning)
            {
                isSendTaskRunning = true;
                //设置电阻报警值(电阻报警值（两字节))
                Decimal numR = AllRAlarm.Value;
                // Converted once before the timer starts, so every device gets the same two bytes
                // even if the control changes mid-run.
                byte[] RAlarmBytes = Utils.decimalToUshortBytes(numR);

                if (devicesAll.Count > 0 && siteTotal > 0)
                {
                    // Sends one device per 200 ms tick rather than all at once, which spaces the
                    // writes handed to the poller.
                    timer1 = new System.Windows.Forms.Timer
                    {
                        Interval = 200
                    };
                    int indexR = 0;
                    timer1.Tick += (s, et) =>
                        {
                            if (indexR < devicesAll.Count)
                            {
                                pollingSetAll.SendData(devicesAll[indexR].Address, 0x13, RAlarmBytes, 6);
                                Update_DeviceIndexUI(indexR + 1, LanguageManager.GetString("FormHistory_Colums_R"));
                            }
                            // The timer stops after whichever is larger: six ticks or the device
                            // count. For example, 2 devices are sent on ticks 1–2 and the run ends
                            // on tick 6; 10 devices end on tick 10.
                            if (++indexR > 5 && indexR >= devicesAll.Count)
                            {
                                timer1.Stop();
                                timer1.Dispose();
                                timer1 = null;
                                Update_DeviceIndexUI(-1, LanguageManager.GetString("FormHistory_Colums_R"));
                                isSendTaskRunning = false;
                            }
                        };
                    timer1.Start();
                }
                else
                {
                    isSendTaskRunning = false;
                }
            }
        }
        private void Form2_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only stops the timers while a send is in progress; a finished run has already
            // disposed timer1.
            if (isSendTaskRunning)//定时器设置没有完成
            {
                timer1?.Stop();
                timer1?.Dispose();

                timer2?.Stop();
                timer2?.Dispose();
            }
        }
    }
}

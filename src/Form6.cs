/*
 * Reads and changes a device's 4G reporting settings over a shared SerialManager, using text
 * commands that end in CR LF. Each request written to the port adds a tag to codeList. Incoming
 * bytes are joined until a line feed ends a reply, and that reply is paired with the oldest tag,
 * which decides how it is parsed and shown. timer1 gives each pending tag two seconds: a reply
 * stops it and restarts it for the next tag, while a tick drops the oldest tag as unanswered.
 * After a change is answered, or fails, the settings are read again so the fields show what the
 * device now holds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using FENDARIA.Controls.Language;

namespace FENDARIA
{
    public class Form6 : Form
    {
        private SerialManager serial;

        /// <summary>
        /// Holds the chunks that arrived without a closing line feed, joined in order;
        /// receiveCount is how many of its bytes are valid.
        /// </summary>
        private byte[] receiveData = new byte[255];
        private int receiveCount;

        /// <summary>
        /// Tags of requests still awaiting a reply, oldest first. Replies are matched purely by
        /// order, so tags must be added in the same order the commands are written.
        /// </summary>
        private List<string> codeList = new List<string>();

        /// <summary>
        /// Interval, address, port and account as last read from the device. The set button
        /// compares the fields against these and sends only what differs.
        /// </summary>
        private int intervalTime;

        private string ipAddr = String.Empty;
        private string portNum = String.Empty;
        private string userName = String.Empty;
        private string password = String.Empty;

        /// <summary>
        /// Reply timeout. It is created in the deferred load step, so it stays null if the port was
        /// closed when the form loaded.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.ComponentModel.IContainer components;

        public Form6(SerialManager serial)
        {
            InitializeComponent();
            // Runs after InitializeComponent because it rewrites the text of controls that must
            // already exist.
            InitializeLanguage();
            this.serial = serial;
            serial.DataReceived += Serial_DataReceived;
        }

        private void InitializeLanguage()
        {
            string cultureName = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;

            LanguageManager.SetLanguage(cultureName);
            LanguageManager.ApplyLanguageToForm(this);
        }

        /// <summary>
        /// With the port closed, the set button is disabled and no read is attempted. Otherwise the
        /// first read is deferred by a 100 ms one-shot timer, so it runs from the message loop once
        /// the form is up; timer1 is built inside that tick, before Serial_GetDeviceInfo starts it.
        /// </summary>
        private void Form6_Load(object sender, EventArgs e)
        {
            if (!serial.IsOpen)
            {
                MessageBox.Show(LanguageManager.GetString("Message_PortColse"));
                Set4GInfoButton.Enabled = false;
                return;
            }

            System.Windows.Forms.Timer loadTimer = new System.Windows.Forms.Timer() { Interval = 100 };
            loadTimer.Tick += (s, et) =>
            {
                timer1 = new System.Windows.Forms.Timer() { Interval = 2000, Enabled = false };
                timer1.Tick += Timer1_Tick;

                Serial_GetDeviceInfo();

                loadTimer.Stop();
                loadTimer.Dispose();
            };
            loadTimer.Start();
        }

        /// <summary>
        /// Queries the address settings first, then the account, a second apart. The tags are added
        /// in the same order ("getport", then "getuser") so each reply is paired with the right
        /// request. Sleep blocks the calling thread for that second.
        /// </summary>
        private void Serial_GetDeviceInfo()
        {
            byte[] sendBytesGetUser = AddEnter(Encoding.UTF8.GetBytes("get user="));
            byte[] sendBytesGetPostInfo = AddEnter(Encoding.UTF8.GetBytes("get dst=?"));

            serial.Write(sendBytesGetPostInfo);
            Console.WriteLine("发送post");

            codeList.Add("getport");
            timer1.Start();

            System.Threading.Thread.Sleep(1000);

            serial.Write(sendBytesGetUser);
            Console.WriteLine("发送user");

            codeList.Add("getuser");
        }

        /// <summary>
        /// Replies are ignored while nothing is pending. A chunk that does not end in 0x0A is
        /// added to the pending prefix. A chunk ending in 0x0A is appended to that prefix, the
        /// buffer is reset, and the whole line is handled. For example, "ab", "c" then "de\r\n"
        /// gives "abcde\r\n".
        /// </summary>
        private void Serial_DataReceived(byte[] chunk)
        {
            // Handled on the UI thread, which also owns codeList, timer1 and the fields.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action(() => Serial_DataReceived(chunk)));
                return;
            }

            if (codeList.Count == 0)
            {
                return;
            }

            Console.WriteLine(BitConverter.ToString(chunk));

            if (chunk[chunk.Length - 1] != 0x0A)
            {
                Array.Copy(chunk, 0, receiveData, receiveCount, chunk.Length);
                receiveCount += chunk.Length;

                return;
            }
            else
            {
                byte[] data = new byte[receiveCount + chunk.Length];
                Array.Copy(receiveData, 0, data, 0, receiveCount);
                Array.Copy(chunk, 0, data, receiveCount, chunk.Length);

                receiveCount = 0;
                receiveData = new byte[255];

                dealReceiveData(data);
            }
        }

        /// <summary>
        /// Pops the oldest tag before parsing, so a reply always consumes exactly one request even
        /// if it cannot be read. The timer is restarted only when more tags are waiting, which
        /// gives the next request a fresh two seconds.
        /// </summary>
        private void dealReceiveData(byte[] bytes)
        {
            this.Invoke(new MethodInvoker(() =>
            {
                timer1.Stop();
            }));

            Console.WriteLine(codeList[0] + "收到回复" + string.Format("{0:HH: mm: ss.fff}", DateTime.Now));

            string code = codeList[0];
            codeList.RemoveAt(0);

            if (codeList.Count > 0)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    timer1.Start();
                }));
            }

            string returnStr = Encoding.UTF8.GetString(bytes);

            if (String.IsNullOrEmpty(returnStr))
            {
                return;
            }
            // The account reply carries the password, so it is kept out of the console log.
            if (code != "getuser")
            {
                Console.WriteLine("接收数据：" + returnStr);
            }

            switch (code)
            {
                case "getport":

                    // Field 0 is ignored; fields 1 to 3 are address, port and interval. For the
                    // reply "x,h,8080,30\r\n", the fields show "h" and "8080" and the interval
                    // becomes 30. Convert accepts the trailing CR LF in the last field. Fewer than
                    // four fields shows "Err" and leaves the stored values unchanged.
                    string[] datasIp = returnStr.Split(',');

                    if (datasIp.Length >= 4)
                    {
                        TextIPUrl.Invoke(new Action(() =>
                        {
                            TextIPUrl.Text = datasIp[1];
                        }));
                        TextPortNum.Invoke(new Action(() =>
                        {
                            TextPortNum.Text = datasIp[2];
                        }));
                        IntervalTime.Invoke(new Action(() =>
                        {
                            IntervalTime.Value = Convert.ToInt32(datasIp[3]);
                        }));

                        ipAddr = datasIp[1];
                        portNum = datasIp[2];
                        intervalTime = Convert.ToInt32(datasIp[3]);
                    }
                    else
                    {
                        TextIPUrl.Invoke(new Action(() =>
                        {
                            TextIPUrl.Text = "Err";
                        }));
                        TextPortNum.Invoke(new Action(() =>
                        {
                            TextPortNum.Text = "Err";
                        }));
                        IntervalTime.Invoke(new Action(() =>
                        {
                            IntervalTime.Value = 0;
                        }));
                    }
                    break;

                case "getuser":

                    // Splitting on double quotes: with no quote, the whole reply fills both
                    // fields; with one or two quotes (2 or 3 parts), "Err" is shown; with three or
                    // more quotes, parts 1 and 3 are used. For example, a"b"c"d gives user "b" and
                    // password "d".
                    string[] datasUser = returnStr.Split('"');

                    if (datasUser.Length > 1 && datasUser.Length < 4)
                    {
                        TextUserName.Invoke(new Action(() =>
                        {
                            TextUserName.Text = "Err";
                        }));
                        TextPassword.Invoke(new Action(() =>
                        {
                            TextPassword.Text = "Err";
                        }));
                    }
                    else if (datasUser.Length == 1)
                    {
                        TextUserName.Invoke(new Action(() =>
                        {
                            TextUserName.Text = datasUser[0];
                        }));
                        TextPassword.Invoke(new Action(() =>
                        {
                            TextPassword.Text = datasUser[0];
                        }));

                        userName = datasUser[0];
                        password = datasUser[0];
                    }
                    else
                    {
                        TextUserName.Invoke(new Action(() =>
                        {
                            TextUserName.Text = datasUser[1];
                        }));
                        TextPassword.Invoke(new Action(() =>
                        {
                            TextPassword.Text = datasUser[3];
                        }));

                        userName = datasUser[1];
                        password = datasUser[3];
                    }
                    break;

                case "setport":

                    this.Invoke(new Action(() =>
                    {
                        // Line breaks in the device's answer become dots so it shows on one line.
                        string newMessage = Regex.Replace(returnStr, @"[\r\n\u2028\u2029]+", ".");
                        Utils.ShowNonBlockingMessage(newMessage, 3000); // 显示3秒  
                    }));


                    // Only the last outstanding change triggers a re-read, after a pause that keeps
                    // the window responsive, so the fields reflect what the device accepted.
                    if (codeList.Count == 0)
                    {
                        Task.Delay(2000).ContinueWith(t => { if (!IsDisposed) Serial_GetDeviceInfo(); }, TaskScheduler.FromCurrentSynchronizationContext());
                    }
                    break;

                case "setUser":
                    this.Invoke(new Action(() =>
                    {
                        string newMessage = Regex.Replace(returnStr, @"[\r\n\u2028\u2029]+", ".");
                        Utils.ShowNonBlockingMessage(newMessage, 3000); // 显示3秒  
                    }));

                    if (codeList.Count == 0)
                    {
                        Task.Delay(1000).ContinueWith(t => { if (!IsDisposed) Serial_GetDeviceInfo(); }, TaskScheduler.FromCurrentSynchronizationContext());
                    }
                    break;

            }

            Console.WriteLine("codeList.Count：" + codeList.Count);
        }

        /// <summary>
        /// Sends only the groups whose fields differ from the last read values. For host "a.b",
        /// port "5000" and interval 30 the command is "dst=86-99,a.b,5000,30" plus CR LF. The
        /// interval is truncated to an unsigned 16-bit value; the control allows 0 to 2000. timer1
        /// is started even if nothing was sent, and a tick with no pending tags just stops it.
        /// </summary>
        private void Set4GInfoButton_Click(object sender, EventArgs e)
        {
            UInt16 num = Convert.ToUInt16(decimal.Truncate(IntervalTime.Value));

            if (TextIPUrl.Text != ipAddr || TextPortNum.Text != portNum || num != intervalTime)
            {
                string upLoadInfo = String.Concat("dst=86-99,", TextIPUrl.Text.Trim(), ",", TextPortNum.Text.Trim(), ",", num.ToString());
                byte[] sendBytesSetPort = AddEnter(Encoding.UTF8.GetBytes(upLoadInfo));

                Console.WriteLine("设置IP和间隔:" + BitConverter.ToString(sendBytesSetPort));
                serial.Write(sendBytesSetPort);
                codeList.Add("setport");
            }

            // The pauses space the two commands apart, and the timeout is started between them.
            System.Threading.Thread.Sleep(500);
            timer1.Start();
            System.Threading.Thread.Sleep(500);

            if (TextUserName.Text != userName || TextPassword.Text != password)
            {
                string userInfo = String.Concat("User/Pwd:\"", TextUserName.Text.Trim(), "\",\"Pwd\":\"", TextPassword.Text.Trim(), "\"");
                byte[] sendBytesSetUser = AddEnter(Encoding.UTF8.GetBytes(userInfo));

                serial.Write(sendBytesSetUser);
                codeList.Add("setUser");
                Console.WriteLine("设置账户:" + TextUserName.Text.Trim());
            }
        }

        /// <summary>
        /// Returns a copy of the input with CR LF (0x0D 0x0A) appended; "get user=" (9 bytes)
        /// becomes 11 bytes.
        /// </summary>
        private byte[] AddEnter(byte[] byteArray)
        {
            byte[] newByteArray = new byte[byteArray.Length + 2];
            Array.Copy(byteArray, 0, newByteArray, 0, byteArray.Length);

            newByteArray[newByteArray.Length - 2] = 0x0d;
            newByteArray[newByteArray.Length - 1] = 0x0a;
            return newByteArray;
        }

        /// <summary>
        /// Unsubscribing keeps the shared serial manager from calling into the closed form.
        /// </summary>
        private void Form6_FormClosing(object sender, FormClosingEventArgs e)
        {
            serial.DataReceived -= Serial_DataReceived;
            timer1?.Stop();
            timer1?.Dispose();
        }

        /// <summary>
        /// Each tick drops the oldest pending tag as unanswered. The timer keeps running while tags
        /// remain, so each one gets its own two seconds. When the last dropped tag was a "set"
        /// request, the failure is shown and the settings are re-read from a 10 ms one-shot timer.
        /// </summary>
        private void Timer1_Tick(object sender, EventArgs e)
        {
            Console.WriteLine("T codeList.Count：" + codeList.Count);
            if (codeList.Count > 0)
            {
                Console.WriteLine(codeList[0] + "没收到");
                string fail = codeList[0];
                codeList.RemoveAt(0);
                if (codeList.Count == 0)
                {
                    timer1.Stop();
                    if (fail.Contains("set"))
                    {
                        this.Invoke(new Action(() =>
                        {
                            Utils.ShowNonBlockingMessage(LanguageManager.GetString("Message_EditFail"), 3000); // 显示3秒  
                        }));

                        // 可能需要刷新界面显示
                        System.Windows.Forms.Timer refreshTimer = new System.Windows.Forms.Timer() { Interval = 10 };
                        refreshTimer.Tick += (s, et) =>
                        {
                            Serial_GetDeviceInfo();

                            refreshTimer.Stop();
                            refreshTimer.Dispose();
                        };
                        refreshTimer.Start();
                    }
                }
            }
            else
            {
                timer1.Stop();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout. IntervalTime keeps its default minimum of 0 with a maximum of 2000
        /// minutes, and TextPassword masks its input.
        /// </summary>
        private void InitializeComponent()
        {
            this.LabelTitle = new System.Windows.Forms.Label();
            this.Set4GInfoButton = new System.Windows.Forms.Button();
            this.Exit4GButton = new System.Windows.Forms.Button();
            this.LabelIPUrl = new System.Windows.Forms.Label();
            this.LabelPortNum = new System.Windows.Forms.Label();
            this.LabelUser = new System.Windows.Forms.Label();
            this.LabelPassword = new System.Windows.Forms.Label();
            this.LabelUpdateTime = new System.Windows.Forms.Label();
            this.TextIPUrl = new System.Windows.Forms.TextBox();
            this.TextPortNum = new System.Windows.Forms.TextBox();
            this.TextUserName = new System.Windows.Forms.TextBox();
            this.TextPassword = new System.Windows.Forms.TextBox();
            this.IntervalTime = new System.Windows.Forms.NumericUpDown();
            this.LabelMinutes = new System.Windows.Forms.Label();
            this.Form6Center = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.IntervalTime)).BeginInit();
            this.Form6Center.SuspendLayout();
            this.SuspendLayout();
            // 
            // LabelTitle
            // 
            this.LabelTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.LabelTitle.Font = new System.Drawing.Font("黑体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.LabelTitle.Location = new System.Drawing.Point(0, 0);
            this.LabelTitle.Name = "LabelTitle";
            this.LabelTitle.Size = new System.Drawing.Size(572, 46);
            this.LabelTitle.TabIndex = 7;
            this.LabelTitle.Text = "4G 配 置";
            this.LabelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Set4GInfoButton
            // 
            this.Set4GInfoButton.BackColor = System.Drawing.SystemColors.Info;
            this.Set4GInfoButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Set4GInfoButton.Location = new System.Drawing.Point(128, 376);
            this.Set4GInfoButton.Name = "Set4GInfoButton";
            this.Set4GInfoButton.Size = new System.Drawing.Size(107, 42);
            this.Set4GInfoButton.TabIndex = 8;
            this.Set4GInfoButton.Text = "确定";
            this.Set4GInfoButton.UseVisualStyleBackColor = false;
            this.Set4GInfoButton.Click += new System.EventHandler(this.Set4GInfoButton_Click);
            // 
            // Exit4GButton
            // 
            this.Exit4GButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Exit4GButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Exit4GButton.Location = new System.Drawing.Point(329, 376);
            this.Exit4GButton.Name = "Exit4GButton";
            this.Exit4GButton.Size = new System.Drawing.Size(107, 42);
            this.Exit4GButton.TabIndex = 9;
            this.Exit4GButton.Text = "退出";
            this.Exit4GButton.UseVisualStyleBackColor = true;
            // 
            // LabelIPUrl
            // 
            this.LabelIPUrl.AutoSize = true;
            this.LabelIPUrl.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.LabelIPUrl.Location = new System.Drawing.Point(53, 40);
            this.LabelIPUrl.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.LabelIPUrl.Name = "LabelIPUrl";
            this.LabelIPUrl.Size = new System.Drawing.Size(55, 16);
            this.LabelIPUrl.TabIndex = 1;
            this.LabelIPUrl.Text = "IP地址";
            // 
            // LabelPortNum
            // 
            this.LabelPortNum.AutoSize = true;
            this.LabelPortNum.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.LabelPortNum.Location = new System.Drawing.Point(53, 82);
            this.LabelPortNum.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.LabelPortNum.Name = "LabelPortNum";
            this.LabelPortNum.Size = new System.Drawing.Size(55, 16);
            this.LabelPortNum.TabIndex = 2;
            this.LabelPortNum.Text = "端口号";
            // 
            // LabelUser
            // 
            this.LabelUser.AutoSize = true;
            this.LabelUser.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.LabelUser.Location = new System.Drawing.Point(53, 125);
            this.LabelUser.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.LabelUser.Name = "LabelUser";
            this.LabelUser.Size = new System.Drawing.Size(55, 16);
            this.LabelUser.TabIndex = 3;
            this.LabelUser.Text = "用户名";
            // 
            // LabelPassword
            // 
            this.LabelPassword.AutoSize = true;
            this.LabelPassword.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.LabelPassword.Location = new System.Drawing.Point(53, 169);
            this.LabelPassword.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.LabelPassword.Name = "LabelPassword";
            this.LabelPassword.Size = new System.Drawing.Size(47, 16);
            this.LabelPassword.TabIndex = 4;
            this.LabelPassword.Text = "密 码";
            // 
            // LabelUpdateTime
            // 
            this.LabelUpdateTime.AutoSize = true;
            this.LabelUpdateTime.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.LabelUpdateTime.Location = new System.Drawing.Point(53, 214);
            this.LabelUpdateTime.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.LabelUpdateTime.Name = "LabelUpdateTime";
            this.LabelUpdateTime.Size = new System.Drawing.Size(151, 16);
            this.LabelUpdateTime.TabIndex = 5;
            this.LabelUpdateTime.Text = "上报间隔(上线时间)";
            // 
            // TextIPUrl
            // 
            this.TextIPUrl.BackColor = System.Drawing.SystemColors.Window;
            this.TextIPUrl.Location = new System.Drawing.Point(164, 37);
            this.TextIPUrl.Name = "TextIPUrl";
            this.TextIPUrl.Size = new System.Drawing.Size(260, 26);
            this.TextIPUrl.TabIndex = 7;
            // 
            // TextPortNum
            // 
            this.TextPortNum.BackColor = System.Drawing.SystemColors.Window;
            this.TextPortNum.Location = new System.Drawing.Point(164, 79);
            this.TextPortNum.Name = "TextPortNum";
            this.TextPortNum.Size = new System.Drawing.Size(260, 26);
            this.TextPortNum.TabIndex = 8;
            // 
            // TextUserName
            // 
            this.TextUserName.BackColor = System.Drawing.SystemColors.Window;
            this.TextUserName.Location = new System.Drawing.Point(164, 122);
            this.TextUserName.Name = "TextUserName";
            this.TextUserName.Size = new System.Drawing.Size(260, 26);
            this.TextUserName.TabIndex = 9;
            // 
            // TextPassword
            // 
            this.TextPassword.BackColor = System.Drawing.SystemColors.Window;
            this.TextPassword.Location = new System.Drawing.Point(164, 166);
            this.TextPassword.Name = "TextPassword";
            this.TextPassword.Size = new System.Drawing.Size(260, 26);
            this.TextPassword.TabIndex = 10;
            this.TextPassword.UseSystemPasswordChar = true;
            // 
            // IntervalTime
            // 
            this.IntervalTime.Location = new System.Drawing.Point(227, 209);
            this.IntervalTime.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.IntervalTime.Name = "IntervalTime";
            this.IntervalTime.Size = new System.Drawing.Size(148, 26);
            this.IntervalTime.TabIndex = 11;
            // 
            // LabelMinutes
            // 
            this.LabelMinutes.AutoSize = true;
            this.LabelMinutes.Location = new System.Drawing.Point(381, 214);
            this.LabelMinutes.Name = "LabelMinutes";
            this.LabelMinutes.Size = new System.Drawing.Size(39, 16);
            this.LabelMinutes.TabIndex = 12;
            this.LabelMinutes.Text = "分钟";
            // 
            // Form6Center
            // 
            this.Form6Center.BackColor = System.Drawing.SystemColors.Control;
            this.Form6Center.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Form6Center.Controls.Add(this.LabelMinutes);
            this.Form6Center.Controls.Add(this.IntervalTime);
            this.Form6Center.Controls.Add(this.TextPassword);
            this.Form6Center.Controls.Add(this.TextUserName);
            this.Form6Center.Controls.Add(this.TextPortNum);
            this.Form6Center.Controls.Add(this.TextIPUrl);
            this.Form6Center.Controls.Add(this.LabelUpdateTime);
            this.Form6Center.Controls.Add(this.LabelPassword);
            this.Form6Center.Controls.Add(this.LabelUser);
            this.Form6Center.Controls.Add(this.LabelPortNum);
            this.Form6Center.Controls.Add(this.LabelIPUrl);
            this.Form6Center.Location = new System.Drawing.Point(43, 87);
            this.Form6Center.Name = "Form6Center";
            this.Form6Center.Size = new System.Drawing.Size(485, 276);
            this.Form6Center.TabIndex = 6;
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.Color.Brown;
            this.label1.Location = new System.Drawing.Point(43, 53);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(485, 34);
            this.label1.TabIndex = 10;
            this.label1.Text = "注意：配置4G时请确保只连接一个设备，仅限4G版本";
            // 
            // Form6
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(572, 439);
            this.Controls.Add(this.Form6Center);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.Exit4GButton);
            this.Controls.Add(this.Set4GInfoButton);
            this.Controls.Add(this.LabelTitle);
            this.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.Name = "Form6";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "4G配置";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form6_FormClosing);
            this.Load += new System.EventHandler(this.Form6_Load);
            ((System.ComponentModel.ISupportInitialize)(this.IntervalTime)).EndInit();
            this.Form6Center.ResumeLayout(false);
            this.Form6Center.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label LabelTitle;
        private System.Windows.Forms.Button Set4GInfoButton;
        private System.Windows.Forms.Button Exit4GButton;
        private System.Windows.Forms.Label LabelIPUrl;
        private System.Windows.Forms.Label LabelPortNum;
        private System.Windows.Forms.Label LabelUser;
        private System.Windows.Forms.Label LabelPassword;
        private System.Windows.Forms.Label LabelUpdateTime;
        private System.Windows.Forms.TextBox TextIPUrl;
        private System.Windows.Forms.TextBox TextPortNum;
        private System.Windows.Forms.TextBox TextUserName;
        private System.Windows.Forms.TextBox TextPassword;
        private System.Windows.Forms.NumericUpDown IntervalTime;
        private System.Windows.Forms.Label LabelMinutes;
        private System.Windows.Forms.Panel Form6Center;
        private System.Windows.Forms.Label label1;
    }

}

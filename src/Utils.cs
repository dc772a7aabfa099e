/*
 * Static UI helpers: one turns a decimal into two big-endian bytes for a register value, one shows
 * a modeless message window that can close itself, and one shows a modal two-button dialog.
 */
using System;
using System.Windows.Forms;
namespace FENDARIA
{
    internal class Utils
    {
        /// <summary>
        /// Drops the fraction, converts to ushort and returns the high byte first. Example: 300.7
        /// becomes 300, which is 0x012C, giving {0x01, 0x2C}. A value that truncates below 0 or
        /// above 65535 makes Convert.ToUInt16 throw OverflowException.
        /// </summary>
        public static byte[] decimalToUshortBytes(decimal value)
        {
            byte[] data = BitConverter.GetBytes(Convert.ToUInt16(decimal.Truncate(value)));

            if (BitConverter.IsLittleEndian)
                Array.Reverse(data);

            return data;
        }
        /// <summary>
        /// Shows the window and returns at once. With durationMs above 0, a Windows Forms timer
        /// closes it after that many milliseconds; with 0 or less it stays until the user closes
        /// it. The timer ticks through the calling thread's message loop, so the method belongs on
        /// the UI thread.
        /// </summary>
        public static void ShowNonBlockingMessage(string message, int durationMs = 3000)
        {
            try
            {
                var msgForm = new Form()
                {
                    Width = 300,
                    Height = 150,
                    Padding = new Padding(20),
                    StartPosition = FormStartPosition.CenterScreen,
                    Font = new System.Drawing.Font("黑体", 12, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(134))),
                    BackColor = System.Drawing.SystemColors.Window,
                    ShowIcon = false,           // 移除标题栏图标（左上角的小图标）
                    MaximizeBox = false,        // 禁用maximizbox按钮
                    MinimizeBox = false, //禁用minimizbox按钮
                    FormBorderStyle = FormBorderStyle.FixedDialog
                };
                var msgLabel = new Label
                {
                    Text = message,
                    Dock = DockStyle.Fill,
                    TextAlign = System.Drawing.ContentAlignment.MiddleLeft
                };
                msgForm.Controls.Add(msgLabel);

                msgForm.FormClosing += (s, e) =>
                {
                    // Disposing on FormClosing frees the window whether the timer or the user
                    // closes it.
                    msgForm.Dispose();
                };

                msgForm.Show();
                if (durationMs > 0)
                {
                    var timeCheck = new Timer
                    {
                        Interval = durationMs,
                        Enabled = false
                    };
                    // The tick closes the form, then stops and disposes the timer so it fires only
                    // once.
                    timeCheck.Tick += (s, e) =>
                    {
                        msgForm.Close();
                        timeCheck.Stop();
                        timeCheck.Dispose();
                        timeCheck = null;
                    };
                    timeCheck.Start();
                }
            }
            catch (Exception ex)
            {

                Console.WriteLine("消息弹窗错误：{0}", ex.Message);
            }
        }
        /// <summary>
        /// Blocks until the window closes: the first button returns DialogResult.Yes and the second
        /// returns No, while closing from the title bar gives DialogResult.Cancel.
        /// </summary>
        public static DialogResult CustomDialog_UI(string title, string text, string button1Text, string button2Text)
        {
            var customMessageBox = new Form()
            {
                Text = title,
                Width = 450,
                Height = 180,
                Font = new System.Drawing.Font("黑体", 12, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(134))),
                FormBorderStyle = FormBorderStyle.FixedDialog,   // 移除窗体标题栏上的最大化和最小化按钮
                StartPosition = FormStartPosition.CenterParent,
                MaximizeBox = false,                  // 禁用maximizbox按钮
                MinimizeBox = false, //禁用minimizbox按钮
            };

            // 创建标签
            Label label = new Label()
            {
                Text = text,
                Left = 50,
                Top = 20,
                Width = 350,
                Height = 60,
                AutoSize = false
            };

            // 创建按钮1
            Button button1 = new Button() { Text = button1Text, Left = 50, Top = 80, AutoSize = true };

            // 创建按钮2
            Button button2 = new Button() { Text = button2Text, Left = 200, Top = 80, AutoSize = true };

            // 处理按钮1点击事件
            button1.Click += (sender, e) =>
            {
                customMessageBox.DialogResult = DialogResult.Yes;
                customMessageBox.Close();
            };

            // 处理按钮2点击事件
            button2.Click += (sender, e) =>
            {
                customMessageBox.DialogResult = DialogResult.No;
                customMessageBox.Close();
            };

            // 将控件添加到窗体
            customMessageBox.Controls.Add(label);
            customMessageBox.Controls.Add(button1);
            customMessageBox.Controls.Add(button2);

            // 显示窗体
            using (customMessageBox)
                return customMessageBox.ShowDialog();
        }
    }
}

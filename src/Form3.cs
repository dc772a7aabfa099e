/*
 * The serial-port dialog. It lists the system's ports and the baud rates, opens the chosen port
 * through the shared SerialManager or closes it, and shows whether the port is open or why it
 * could not be opened. Shown at start-up (startup true) it closes itself once the port is open.
 */
using FENDARIA.Controls.Language;
using System;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;

namespace FENDARIA
{
    /// <summary>
    /// Form3_Load fills both lists and preselects the open port's settings or the first entries,
    /// then ShowStatus writes a black status line. The buttons call Open or Close on the shared
    /// SerialManager and refresh that line; a failed open leaves a red message instead. Relabelling
    /// happens in the constructor, after InitializeComponent has named the controls whose keys the
    /// language table holds.
    /// </summary>
    public class Form3 : Form
    {
        /// <summary>
        /// This order is the drop-down order; Form3_Load maps an open port's rate back to its
        /// position here.
        /// </summary>
        private static readonly int[] BaudRates = { 9600, 19200, 38400, 57600, 115200, 4800, 2400 };

        private readonly SerialManager serial;
        private readonly bool startup;

        private Label LabelPort;
        private ComboBox ComboBoxPort;
        private Label LabelBaud;
        private ComboBox ComboBoxBaud;
        private Button ButtonOpen;
        private Button ButtonClose;
        private Label LabelStatus;

        public Form3(SerialManager serial, bool startup)
        {
            InitializeComponent();
            // Any UI culture other than "en-US" selects the zh-CN table.
            LanguageManager.SetLanguage(System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
            LanguageManager.ApplyLanguageToForm(this);
            this.serial = serial;
            this.startup = startup;
        }

        private void Form3_Load(object sender, EventArgs e)
        {
            ComboBoxPort.Items.AddRange(SerialPort.GetPortNames());
            foreach (int baud in BaudRates)
            {
                ComboBoxBaud.Items.Add(baud);
            }
            // IndexOf returns -1 for a rate missing from BaudRates, so Max clamps it: a port open
            // at 1200 shows index 0, 9600.
            ComboBoxBaud.SelectedIndex = serial.IsOpen ? Math.Max(0, Array.IndexOf(BaudRates, serial.Port.BaudRate)) : 0;
            if (serial.IsOpen)
            {
                // The port box is editable, so Text shows the name even when GetPortNames omits
                // it.
                ComboBoxPort.Text = serial.Port.PortName;
            }
            else if (ComboBoxPort.Items.Count > 0)
            {
                ComboBoxPort.SelectedIndex = 0;
            }
            ShowStatus();
        }

        private void ShowStatus()
        {
            LabelStatus.ForeColor = Color.Black;
            LabelStatus.Text = serial.IsOpen
                ? LanguageManager.GetString("Form3_PortOpen") + serial.Port.PortName
                : LanguageManager.GetString("Form3_PortClosed");
        }

        private void ButtonOpen_Click(object sender, EventArgs e)
        {
            try
            {
                // The port name comes from Text, so a typed name is tried as well as a listed one.
                serial.Open(ComboBoxPort.Text, (int)ComboBoxBaud.SelectedItem);
            }
            catch (Exception ex)
            {
                LabelStatus.ForeColor = Color.Red;
                LabelStatus.Text = LanguageManager.GetString("Form3_OpenFail") + ex.Message;
                // Returning here keeps the red error visible and, at start-up, keeps the dialog
                // open.
                return;
            }
            ShowStatus();
            if (startup)
            {
                Close();
            }
        }

        private void ButtonClose_Click(object sender, EventArgs e)
        {
            serial.Close();
            ShowStatus();
        }

        private void InitializeComponent()
        {
            LabelPort = new Label();
            ComboBoxPort = new ComboBox();
            LabelBaud = new Label();
            ComboBoxBaud = new ComboBox();
            ButtonOpen = new Button();
            ButtonClose = new Button();
            LabelStatus = new Label();
            SuspendLayout();
            // 
            // LabelPort
            // 
            LabelPort.AutoSize = true;
            LabelPort.Location = new Point(30, 33);
            LabelPort.Name = "LabelPort";
            LabelPort.Text = "串口：";
            // 
            // ComboBoxPort
            // 
            ComboBoxPort.Location = new Point(120, 30);
            ComboBoxPort.Name = "ComboBoxPort";
            ComboBoxPort.Size = new Size(180, 24);
            ComboBoxPort.TabIndex = 0;
            // 
            // LabelBaud
            // 
            LabelBaud.AutoSize = true;
            LabelBaud.Location = new Point(30, 78);
            LabelBaud.Name = "LabelBaud";
            LabelBaud.Text = "波特率：";
            // 
            // ComboBoxBaud
            // 
            ComboBoxBaud.DropDownStyle = ComboBoxStyle.DropDownList;
            ComboBoxBaud.Location = new Point(120, 75);
            ComboBoxBaud.Name = "ComboBoxBaud";
            ComboBoxBaud.Size = new Size(180, 24);
            ComboBoxBaud.TabIndex = 1;
            // 
            // ButtonOpen
            // 
            ButtonOpen.Location = new Point(40, 125);
            ButtonOpen.Name = "ButtonOpen";
            ButtonOpen.Size = new Size(110, 32);
            ButtonOpen.TabIndex = 2;
            ButtonOpen.Text = "打开串口";
            ButtonOpen.Click += ButtonOpen_Click;
            // 
            // ButtonClose
            // 
            ButtonClose.Location = new Point(180, 125);
            ButtonClose.Name = "ButtonClose";
            ButtonClose.Size = new Size(110, 32);
            ButtonClose.TabIndex = 3;
            ButtonClose.Text = "关闭串口";
            ButtonClose.Click += ButtonClose_Click;
            // 
            // LabelStatus
            // 
            LabelStatus.Location = new Point(20, 172);
            LabelStatus.Name = "LabelStatus";
            LabelStatus.Size = new Size(300, 50);
            // 
            // Form3
            // 
            ClientSize = new Size(340, 230);
            Controls.Add(LabelPort);
            Controls.Add(ComboBoxPort);
            Controls.Add(LabelBaud);
            Controls.Add(ComboBoxBaud);
            Controls.Add(ButtonOpen);
            Controls.Add(ButtonClose);
            Controls.Add(LabelStatus);
            Font = new Font("黑体", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Form3";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "串口设置";
            Load += Form3_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

/*
 * Lays out the configuration window. A left group holds the scan and stop buttons, a status label
 * and a scrolling panel listing found addresses. A right group holds the address combo box and a
 * panel of read buttons and read-only value boxes. The resistance and voltage panels sit at the
 * same spot, with voltage hidden at start, so the code swaps them by visibility; the new-address
 * spinner is limited to 1–255.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FENDARIA
{
    public partial class Form5 : Form
    {
        /// <summary>
        /// tableLayoutPanel1 is disabled here, so the address rows added at runtime are
        /// display-only.
        /// </summary>
        private void InitializeComponent()
        {
            this.ButtonReadUrls = new System.Windows.Forms.Button();
            this.Form5SearchBox = new System.Windows.Forms.GroupBox();
            this.LabelReadStatus = new System.Windows.Forms.Label();
            this.ButtonStopRead = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.Form5RightBox = new System.Windows.Forms.GroupBox();
            this.Form5GetBox = new System.Windows.Forms.Panel();
            this.Form5PanelR = new System.Windows.Forms.Panel();
            this.ButtonReadR = new System.Windows.Forms.Button();
            this.RValue = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.Form5PanelV = new System.Windows.Forms.Panel();
            this.VValue = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.VUnitValue = new System.Windows.Forms.Label();
            this.ButtonReadV = new System.Windows.Forms.Button();
            this.ButtonChange = new System.Windows.Forms.Button();
            this.ButtonRTest = new System.Windows.Forms.Button();
            this.ButtonReadAlarm = new System.Windows.Forms.Button();
            this.AlarmValue = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.ButtonReadInterval = new System.Windows.Forms.Button();
            this.ButtonReadRAlarm = new System.Windows.Forms.Button();
            this.IntervalValue = new System.Windows.Forms.TextBox();
            this.IntervalUnit = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.RAlarmValue = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.ButtonSetUrl = new System.Windows.Forms.Button();
            this.UpDownNewUrl = new System.Windows.Forms.NumericUpDown();
            this.LabelNewUrl = new System.Windows.Forms.Label();
            this.LabelOldUrl = new System.Windows.Forms.Label();
            this.ComboBoxOldUrl = new System.Windows.Forms.ComboBox();
            this.Form5SearchBox.SuspendLayout();
            this.panel1.SuspendLayout();
            this.Form5RightBox.SuspendLayout();
            this.Form5GetBox.SuspendLayout();
            this.Form5PanelR.SuspendLayout();
            this.Form5PanelV.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownNewUrl)).BeginInit();
            this.SuspendLayout();
            // 
            // ButtonReadUrls
            // 
            this.ButtonReadUrls.BackColor = System.Drawing.SystemColors.Window;
            this.ButtonReadUrls.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonReadUrls.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ButtonReadUrls.Location = new System.Drawing.Point(85, 29);
            this.ButtonReadUrls.Margin = new System.Windows.Forms.Padding(4);
            this.ButtonReadUrls.Name = "ButtonReadUrls";
            this.ButtonReadUrls.Size = new System.Drawing.Size(106, 30);
            this.ButtonReadUrls.TabIndex = 2;
            this.ButtonReadUrls.Text = "查询地址";
            this.ButtonReadUrls.UseVisualStyleBackColor = false;
            this.ButtonReadUrls.Click += new System.EventHandler(this.ButtonReadUrls_Click);
            // 
            // Form5SearchBox
            // 
            this.Form5SearchBox.Controls.Add(this.LabelReadStatus);
            this.Form5SearchBox.Controls.Add(this.ButtonStopRead);
            this.Form5SearchBox.Controls.Add(this.panel1);
            this.Form5SearchBox.Controls.Add(this.ButtonReadUrls);
            this.Form5SearchBox.Font = new System.Drawing.Font("黑体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Form5SearchBox.Location = new System.Drawing.Point(29, 32);
            this.Form5SearchBox.Margin = new System.Windows.Forms.Padding(4);
            this.Form5SearchBox.Name = "Form5SearchBox";
            this.Form5SearchBox.Padding = new System.Windows.Forms.Padding(4);
            this.Form5SearchBox.Size = new System.Drawing.Size(318, 497);
            this.Form5SearchBox.TabIndex = 2;
            this.Form5SearchBox.TabStop = false;
            this.Form5SearchBox.Text = "485地址";
            // 
            // LabelReadStatus
            // 
            this.LabelReadStatus.BackColor = System.Drawing.SystemColors.Window;
            this.LabelReadStatus.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.LabelReadStatus.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.LabelReadStatus.Location = new System.Drawing.Point(7, 71);
            this.LabelReadStatus.Name = "LabelReadStatus";
            this.LabelReadStatus.Size = new System.Drawing.Size(301, 29);
            this.LabelReadStatus.TabIndex = 0;
            this.LabelReadStatus.Text = "请点击查询地址...";
            this.LabelReadStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ButtonStopRead
            // 
            this.ButtonStopRead.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonStopRead.Enabled = false;
            this.ButtonStopRead.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ButtonStopRead.Location = new System.Drawing.Point(209, 29);
            this.ButtonStopRead.Name = "ButtonStopRead";
            this.ButtonStopRead.Size = new System.Drawing.Size(92, 30);
            this.ButtonStopRead.TabIndex = 1;
            this.ButtonStopRead.Text = "停止查询";
            this.ButtonStopRead.UseVisualStyleBackColor = true;
            this.ButtonStopRead.Click += new System.EventHandler(this.ButtonStopRead_Click);
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            this.panel1.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panel1.Location = new System.Drawing.Point(7, 105);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(301, 376);
            this.panel1.TabIndex = 4;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoScrollMargin = new System.Drawing.Size(10, 0);
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.BackColor = System.Drawing.SystemColors.Window;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 231F));
            this.tableLayoutPanel1.Enabled = false;
            this.tableLayoutPanel1.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(40, 8, 0, 20);
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(271, 376);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // Form5RightBox
            // 
            this.Form5RightBox.Controls.Add(this.Form5GetBox);
            this.Form5RightBox.Controls.Add(this.LabelOldUrl);
            this.Form5RightBox.Controls.Add(this.ComboBoxOldUrl);
            this.Form5RightBox.Font = new System.Drawing.Font("黑体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Form5RightBox.Location = new System.Drawing.Point(364, 32);
            this.Form5RightBox.Margin = new System.Windows.Forms.Padding(4);
            this.Form5RightBox.Name = "Form5RightBox";
            this.Form5RightBox.Padding = new System.Windows.Forms.Padding(4);
            this.Form5RightBox.Size = new System.Drawing.Size(389, 497);
            this.Form5RightBox.TabIndex = 3;
            this.Form5RightBox.TabStop = false;
            this.Form5RightBox.Text = "设备信息设置和查询";
            // 
            // Form5GetBox
            // 
            this.Form5GetBox.BackColor = System.Drawing.SystemColors.Control;
            this.Form5GetBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Form5GetBox.Controls.Add(this.Form5PanelR);
            this.Form5GetBox.Controls.Add(this.Form5PanelV);
            this.Form5GetBox.Controls.Add(this.ButtonChange);
            this.Form5GetBox.Controls.Add(this.ButtonRTest);
            this.Form5GetBox.Controls.Add(this.ButtonReadAlarm);
            this.Form5GetBox.Controls.Add(this.AlarmValue);
            this.Form5GetBox.Controls.Add(this.label1);
            this.Form5GetBox.Controls.Add(this.label5);
            this.Form5GetBox.Controls.Add(this.ButtonReadInterval);
            this.Form5GetBox.Controls.Add(this.ButtonReadRAlarm);
            this.Form5GetBox.Controls.Add(this.IntervalValue);
            this.Form5GetBox.Controls.Add(this.IntervalUnit);
            this.Form5GetBox.Controls.Add(this.label10);
            this.Form5GetBox.Controls.Add(this.RAlarmValue);
            this.Form5GetBox.Controls.Add(this.label7);
            this.Form5GetBox.Controls.Add(this.label8);
            this.Form5GetBox.Controls.Add(this.ButtonSetUrl);
            this.Form5GetBox.Controls.Add(this.UpDownNewUrl);
            this.Form5GetBox.Controls.Add(this.LabelNewUrl);
            this.Form5GetBox.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Form5GetBox.Location = new System.Drawing.Point(18, 72);
            this.Form5GetBox.Name = "Form5GetBox";
            this.Form5GetBox.Size = new System.Drawing.Size(354, 409);
            this.Form5GetBox.TabIndex = 7;
            // 
            // Form5PanelR
            // 
            this.Form5PanelR.BackColor = System.Drawing.SystemColors.Control;
            this.Form5PanelR.Controls.Add(this.ButtonReadR);
            this.Form5PanelR.Controls.Add(this.RValue);
            this.Form5PanelR.Controls.Add(this.label3);
            this.Form5PanelR.Controls.Add(this.label4);
            this.Form5PanelR.Location = new System.Drawing.Point(1, 61);
            this.Form5PanelR.Name = "Form5PanelR";
            this.Form5PanelR.Size = new System.Drawing.Size(351, 53);
            this.Form5PanelR.TabIndex = 48;
            // 
            // ButtonReadR
            // 
            this.ButtonReadR.BackColor = System.Drawing.SystemColors.Window;
            this.ButtonReadR.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonReadR.Font = new System.Drawing.Font("黑体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ButtonReadR.Location = new System.Drawing.Point(266, 8);
            this.ButtonReadR.Margin = new System.Windows.Forms.Padding(4);
            this.ButtonReadR.Name = "ButtonReadR";
            this.ButtonReadR.Size = new System.Drawing.Size(70, 30);
            this.ButtonReadR.TabIndex = 37;
            this.ButtonReadR.Text = "查询";
            this.ButtonReadR.UseVisualStyleBackColor = false;
            this.ButtonReadR.Click += new System.EventHandler(this.ButtonReadR_Click);
            // 
            // RValue
            // 
            this.RValue.BackColor = System.Drawing.SystemColors.Window;
            this.RValue.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.RValue.Font = new System.Drawing.Font("黑体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.RValue.Location = new System.Drawing.Point(135, 12);
            this.RValue.Name = "RValue";
            this.RValue.ReadOnly = true;
            this.RValue.Size = new System.Drawing.Size(77, 22);
            this.RValue.TabIndex = 24;
            this.RValue.Text = "---";
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.SystemColors.Window;
            this.label3.Location = new System.Drawing.Point(123, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(113, 30);
            this.label3.TabIndex = 23;
            this.label3.Text = "Ω";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new System.Drawing.Point(9, 15);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(87, 16);
            this.label4.TabIndex = 22;
            this.label4.Text = "接地电阻：";
            // 
            // Form5PanelV
            // 
            this.Form5PanelV.Controls.Add(this.VValue);
            this.Form5PanelV.Controls.Add(this.label2);
            this.Form5PanelV.Controls.Add(this.VUnitValue);
            this.Form5PanelV.Controls.Add(this.ButtonReadV);
            this.Form5PanelV.Location = new System.Drawing.Point(1, 61);
            this.Form5PanelV.Name = "Form5PanelV";
            this.Form5PanelV.Size = new System.Drawing.Size(351, 57);
            this.Form5PanelV.TabIndex = 47;
            this.Form5PanelV.Visible = false;
            // 
            // VValue
            // 
            this.VValue.BackColor = System.Drawing.SystemColors.Window;
            this.VValue.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.VValue.Font = new System.Drawing.Font("黑体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.VValue.Location = new System.Drawing.Point(134, 12);
            this.VValue.Name = "VValue";
            this.VValue.ReadOnly = true;
            this.VValue.Size = new System.Drawing.Size(77, 22);
            this.VValue.TabIndex = 21;
            this.VValue.Text = "---";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(9, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(87, 16);
            this.label2.TabIndex = 19;
            this.label2.Text = "接地电压：";
            // 
            // VUnitValue
            // 
            this.VUnitValue.BackColor = System.Drawing.SystemColors.Window;
            this.VUnitValue.Location = new System.Drawing.Point(123, 8);
            this.VUnitValue.Name = "VUnitValue";
            this.VUnitValue.Size = new System.Drawing.Size(113, 30);
            this.VUnitValue.TabIndex = 20;
            this.VUnitValue.Text = "V";
            this.VUnitValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ButtonReadV
            // 
            this.ButtonReadV.BackColor = System.Drawing.SystemColors.Window;
            this.ButtonReadV.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonReadV.Font = new System.Drawing.Font("黑体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ButtonReadV.Location = new System.Drawing.Point(266, 8);
            this.ButtonReadV.Margin = new System.Windows.Forms.Padding(4);
            this.ButtonReadV.Name = "ButtonReadV";
            this.ButtonReadV.Size = new System.Drawing.Size(70, 30);
            this.ButtonReadV.TabIndex = 38;
            this.ButtonReadV.Text = "查询";
            this.ButtonReadV.UseVisualStyleBackColor = false;
            this.ButtonReadV.Click += new System.EventHandler(this.ButtonReadV_Click);
            // 
            // ButtonChange
            // 
            this.ButtonChange.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.ButtonChange.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonChange.Font = new System.Drawing.Font("黑体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ButtonChange.Location = new System.Drawing.Point(36, 310);
            this.ButtonChange.Margin = new System.Windows.Forms.Padding(4);
            this.ButtonChange.Name = "ButtonChange";
            this.ButtonChange.Size = new System.Drawing.Size(117, 34);
            this.ButtonChange.TabIndex = 49;
            this.ButtonChange.Text = "切换为电压";
            this.ButtonChange.UseVisualStyleBackColor = false;
            this.ButtonChange.Click += new System.EventHandler(this.ButtonChange_Click);
            // 
            // ButtonRTest
            // 
            this.ButtonRTest.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.ButtonRTest.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonRTest.Font = new System.Drawing.Font("黑体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ButtonRTest.Location = new System.Drawing.Point(220, 310);
            this.ButtonRTest.Margin = new System.Windows.Forms.Padding(4);
            this.ButtonRTest.Name = "ButtonRTest";
            this.ButtonRTest.Size = new System.Drawing.Size(117, 34);
            this.ButtonRTest.TabIndex = 46;
            this.ButtonRTest.Text = "电阻测试";
            this.ButtonRTest.UseVisualStyleBackColor = false;
            this.ButtonRTest.Click += new System.EventHandler(this.ButtonRTest_Click);
            // 
            // ButtonReadAlarm
            // 
            this.ButtonReadAlarm.BackColor = System.Drawing.SystemColors.Window;
            this.ButtonReadAlarm.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonReadAlarm.Font = new System.Drawing.Font("黑体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ButtonReadAlarm.Location = new System.Drawing.Point(267, 184);
            this.ButtonReadAlarm.Margin = new System.Windows.Forms.Padding(4);
            this.ButtonReadAlarm.Name = "ButtonReadAlarm";
            this.ButtonReadAlarm.Size = new System.Drawing.Size(70, 30);
            this.ButtonReadAlarm.TabIndex = 45;
            this.ButtonReadAlarm.Text = "查询";
            this.ButtonReadAlarm.UseVisualStyleBackColor = false;
            this.ButtonReadAlarm.Click += new System.EventHandler(this.ButtonReadAlarm_Click);
            // 
            // AlarmValue
            // 
            this.AlarmValue.BackColor = System.Drawing.SystemColors.Window;
            this.AlarmValue.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.AlarmValue.Font = new System.Drawing.Font("黑体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.AlarmValue.Location = new System.Drawing.Point(135, 187);
            this.AlarmValue.Name = "AlarmValue";
            this.AlarmValue.ReadOnly = true;
            this.AlarmValue.Size = new System.Drawing.Size(88, 22);
            this.AlarmValue.TabIndex = 44;
            this.AlarmValue.Text = "---";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.SystemColors.Window;
            this.label1.Location = new System.Drawing.Point(124, 183);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(113, 30);
            this.label1.TabIndex = 43;
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.Location = new System.Drawing.Point(13, 190);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(87, 16);
            this.label5.TabIndex = 42;
            this.label5.Text = "报警状态：";
            // 
            // ButtonReadInterval
            // 
            this.ButtonReadInterval.BackColor = System.Drawing.SystemColors.Window;
            this.ButtonReadInterval.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonReadInterval.Font = new System.Drawing.Font("黑体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ButtonReadInterval.Location = new System.Drawing.Point(267, 241);
            this.ButtonReadInterval.Margin = new System.Windows.Forms.Padding(4);
            this.ButtonReadInterval.Name = "ButtonReadInterval";
            this.ButtonReadInterval.Size = new System.Drawing.Size(70, 30);
            this.ButtonReadInterval.TabIndex = 41;
            this.ButtonReadInterval.Text = "查询";
            this.ButtonReadInterval.UseVisualStyleBackColor = false;
            this.ButtonReadInterval.Click += new System.EventHandler(this.ButtonReadInterval_Click);
            // 
            // ButtonReadRAlarm
            // 
            this.ButtonReadRAlarm.BackColor = System.Drawing.SystemColors.Window;
            this.ButtonReadRAlarm.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonReadRAlarm.Font = new System.Drawing.Font("黑体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ButtonReadRAlarm.Location = new System.Drawing.Point(267, 126);
            this.ButtonReadRAlarm.Margin = new System.Windows.Forms.Padding(4);
            this.ButtonReadRAlarm.Name = "ButtonReadRAlarm";
            this.ButtonReadRAlarm.Size = new System.Drawing.Size(70, 30);
            this.ButtonReadRAlarm.TabIndex = 40;
            this.ButtonReadRAlarm.Text = "查询";
            this.ButtonReadRAlarm.UseVisualStyleBackColor = false;
            this.ButtonReadRAlarm.Click += new System.EventHandler(this.ButtonReadRAlarm_Click);
            // 
            // IntervalValue
            // 
            this.IntervalValue.BackColor = System.Drawing.SystemColors.Window;
            this.IntervalValue.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.IntervalValue.Font = new System.Drawing.Font("黑体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.IntervalValue.Location = new System.Drawing.Point(135, 245);
            this.IntervalValue.Name = "IntervalValue";
            this.IntervalValue.ReadOnly = true;
            this.IntervalValue.Size = new System.Drawing.Size(66, 22);
            this.IntervalValue.TabIndex = 33;
            this.IntervalValue.Text = "---";
            // 
            // IntervalUnit
            // 
            this.IntervalUnit.BackColor = System.Drawing.SystemColors.Window;
            this.IntervalUnit.Location = new System.Drawing.Point(124, 241);
            this.IntervalUnit.Name = "IntervalUnit";
            this.IntervalUnit.Size = new System.Drawing.Size(113, 30);
            this.IntervalUnit.TabIndex = 32;
            this.IntervalUnit.Text = "小时";
            this.IntervalUnit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label10.Location = new System.Drawing.Point(10, 248);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(119, 16);
            this.label10.TabIndex = 31;
            this.label10.Text = "定时测试间隔：";
            // 
            // RAlarmValue
            // 
            this.RAlarmValue.BackColor = System.Drawing.SystemColors.Window;
            this.RAlarmValue.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.RAlarmValue.Font = new System.Drawing.Font("黑体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.RAlarmValue.Location = new System.Drawing.Point(136, 130);
            this.RAlarmValue.Name = "RAlarmValue";
            this.RAlarmValue.ReadOnly = true;
            this.RAlarmValue.Size = new System.Drawing.Size(77, 22);
            this.RAlarmValue.TabIndex = 30;
            this.RAlarmValue.Text = "---";
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.SystemColors.Window;
            this.label7.Location = new System.Drawing.Point(124, 126);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(113, 30);
            this.label7.TabIndex = 29;
            this.label7.Text = "Ω";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label8.Location = new System.Drawing.Point(10, 133);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(103, 16);
            this.label8.TabIndex = 28;
            this.label8.Text = "电阻报警值：";
            // 
            // ButtonSetUrl
            // 
            this.ButtonSetUrl.BackColor = System.Drawing.SystemColors.Window;
            this.ButtonSetUrl.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonSetUrl.Font = new System.Drawing.Font("黑体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ButtonSetUrl.Location = new System.Drawing.Point(267, 16);
            this.ButtonSetUrl.Margin = new System.Windows.Forms.Padding(4);
            this.ButtonSetUrl.Name = "ButtonSetUrl";
            this.ButtonSetUrl.Size = new System.Drawing.Size(70, 30);
            this.ButtonSetUrl.TabIndex = 6;
            this.ButtonSetUrl.Text = "设置";
            this.ButtonSetUrl.UseVisualStyleBackColor = false;
            this.ButtonSetUrl.Click += new System.EventHandler(this.ButtonSetUrl_Click);
            // 
            // UpDownNewUrl
            // 
            this.UpDownNewUrl.Location = new System.Drawing.Point(125, 18);
            this.UpDownNewUrl.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.UpDownNewUrl.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.UpDownNewUrl.Name = "UpDownNewUrl";
            this.UpDownNewUrl.Size = new System.Drawing.Size(112, 26);
            this.UpDownNewUrl.TabIndex = 5;
            this.UpDownNewUrl.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // LabelNewUrl
            // 
            this.LabelNewUrl.AutoSize = true;
            this.LabelNewUrl.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.LabelNewUrl.Location = new System.Drawing.Point(10, 23);
            this.LabelNewUrl.Name = "LabelNewUrl";
            this.LabelNewUrl.Size = new System.Drawing.Size(71, 16);
            this.LabelNewUrl.TabIndex = 2;
            this.LabelNewUrl.Text = "新地址：";
            // 
            // LabelOldUrl
            // 
            this.LabelOldUrl.AutoSize = true;
            this.LabelOldUrl.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.LabelOldUrl.Location = new System.Drawing.Point(30, 36);
            this.LabelOldUrl.Name = "LabelOldUrl";
            this.LabelOldUrl.Size = new System.Drawing.Size(55, 16);
            this.LabelOldUrl.TabIndex = 1;
            this.LabelOldUrl.Text = "地址：";
            // 
            // ComboBoxOldUrl
            // 
            this.ComboBoxOldUrl.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ComboBoxOldUrl.FormattingEnabled = true;
            this.ComboBoxOldUrl.Location = new System.Drawing.Point(108, 33);
            this.ComboBoxOldUrl.MaxDropDownItems = 100;
            this.ComboBoxOldUrl.Name = "ComboBoxOldUrl";
            this.ComboBoxOldUrl.Size = new System.Drawing.Size(100, 24);
            this.ComboBoxOldUrl.TabIndex = 4;
            this.ComboBoxOldUrl.TextChanged += new System.EventHandler(this.ComboBoxOldUrl_TextChanged);
            this.ComboBoxOldUrl.Leave += new System.EventHandler(this.ComboBoxOldUrl_Leave);
            // 
            // Form5
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(778, 542);
            this.Controls.Add(this.Form5RightBox);
            this.Controls.Add(this.Form5SearchBox);
            this.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.Name = "Form5";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "485配置";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form5_FormClosing);
            this.Load += new System.EventHandler(this.Form5_Load);
            this.Form5SearchBox.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.Form5RightBox.ResumeLayout(false);
            this.Form5RightBox.PerformLayout();
            this.Form5GetBox.ResumeLayout(false);
            this.Form5GetBox.PerformLayout();
            this.Form5PanelR.ResumeLayout(false);
            this.Form5PanelR.PerformLayout();
            this.Form5PanelV.ResumeLayout(false);
            this.Form5PanelV.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownNewUrl)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Disposes the designer components container, when present, before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 控件定义 

        private System.ComponentModel.IContainer components = null;
        private Button ButtonReadUrls;
        private GroupBox Form5SearchBox;
        private GroupBox Form5RightBox;
        private Label LabelOldUrl;
        private ComboBox ComboBoxOldUrl;
        private Button ButtonSetUrl;
        private NumericUpDown UpDownNewUrl;
        private Label LabelNewUrl;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel1;
        private Label LabelReadStatus;
        private Button ButtonStopRead;
        private Panel Form5GetBox;
        private TextBox RAlarmValue;
        private Label label7;
        private Label label8;
        private TextBox RValue;
        private Label label3;
        private Label label4;
        private TextBox VValue;
        private Label VUnitValue;
        private Label label2;
        private TextBox IntervalValue;
        private Label IntervalUnit;
        private Label label10;
        private Button ButtonReadInterval;
        private Button ButtonReadRAlarm;
        private Button ButtonReadV;
        private Button ButtonReadR;
        private Button ButtonReadAlarm;
        private TextBox AlarmValue;
        private Label label1;
        private Label label5;
        private Button ButtonRTest;
        private Panel Form5PanelV;
        private Button ButtonChange;
        private Panel Form5PanelR;
        #endregion
    }
}

namespace FENDARIA
{
    partial class Form4
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.Form4SiteProp = new System.Windows.Forms.GroupBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.LabelSiteUrl = new System.Windows.Forms.Label();
            this.SiteName = new System.Windows.Forms.TextBox();
            this.LabelSiteName = new System.Windows.Forms.Label();
            this.Form4SiteValue = new System.Windows.Forms.GroupBox();
            this.ButtonSetInterval = new System.Windows.Forms.Button();
            this.IntervalValue = new System.Windows.Forms.NumericUpDown();
            this.IntervalUnit = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.ButtonSetRAlarm = new System.Windows.Forms.Button();
            this.RAlarmValue = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.LabelRAlarmValue = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.ButtonHistory = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.Form4ButtonSave = new System.Windows.Forms.Button();
            this.ButtonStartTest = new System.Windows.Forms.Button();
            this.Form4ButtonExit = new System.Windows.Forms.Button();
            this.ButtonSwitchV = new System.Windows.Forms.Button();
            this.TestRValue = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.Form4SiteTest = new System.Windows.Forms.GroupBox();
            this.TestTimeLabel = new System.Windows.Forms.Label();
            this.TestVValue = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.Form4SiteProp.SuspendLayout();
            this.Form4SiteValue.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.IntervalValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RAlarmValue)).BeginInit();
            this.Form4SiteTest.SuspendLayout();
            this.SuspendLayout();
            // 
            // Form4SiteProp
            // 
            this.Form4SiteProp.Controls.Add(this.textBox1);
            this.Form4SiteProp.Controls.Add(this.LabelSiteUrl);
            this.Form4SiteProp.Controls.Add(this.SiteName);
            this.Form4SiteProp.Controls.Add(this.LabelSiteName);
            this.Form4SiteProp.Font = new System.Drawing.Font("黑体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Form4SiteProp.Location = new System.Drawing.Point(36, 67);
            this.Form4SiteProp.Margin = new System.Windows.Forms.Padding(4);
            this.Form4SiteProp.Name = "Form4SiteProp";
            this.Form4SiteProp.Padding = new System.Windows.Forms.Padding(4);
            this.Form4SiteProp.Size = new System.Drawing.Size(370, 161);
            this.Form4SiteProp.TabIndex = 0;
            this.Form4SiteProp.TabStop = false;
            this.Form4SiteProp.Text = "测点属性设置";
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.SystemColors.Control;
            this.textBox1.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox1.Location = new System.Drawing.Point(99, 100);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(105, 26);
            this.textBox1.TabIndex = 10;
            this.textBox1.Text = "1";
            // 
            // LabelSiteUrl
            // 
            this.LabelSiteUrl.AutoSize = true;
            this.LabelSiteUrl.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.LabelSiteUrl.Location = new System.Drawing.Point(20, 105);
            this.LabelSiteUrl.Name = "LabelSiteUrl";
            this.LabelSiteUrl.Size = new System.Drawing.Size(71, 16);
            this.LabelSiteUrl.TabIndex = 8;
            this.LabelSiteUrl.Text = "测点地址";
            // 
            // SiteName
            // 
            this.SiteName.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.SiteName.Location = new System.Drawing.Point(99, 45);
            this.SiteName.Name = "SiteName";
            this.SiteName.Size = new System.Drawing.Size(197, 26);
            this.SiteName.TabIndex = 1;
            // 
            // LabelSiteName
            // 
            this.LabelSiteName.AutoSize = true;
            this.LabelSiteName.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.LabelSiteName.Location = new System.Drawing.Point(20, 50);
            this.LabelSiteName.Name = "LabelSiteName";
            this.LabelSiteName.Size = new System.Drawing.Size(71, 16);
            this.LabelSiteName.TabIndex = 0;
            this.LabelSiteName.Text = "测点名称";
            // 
            // Form4SiteValue
            // 
            this.Form4SiteValue.Controls.Add(this.ButtonSetInterval);
            this.Form4SiteValue.Controls.Add(this.IntervalValue);
            this.Form4SiteValue.Controls.Add(this.IntervalUnit);
            this.Form4SiteValue.Controls.Add(this.label2);
            this.Form4SiteValue.Controls.Add(this.ButtonSetRAlarm);
            this.Form4SiteValue.Controls.Add(this.RAlarmValue);
            this.Form4SiteValue.Controls.Add(this.label5);
            this.Form4SiteValue.Controls.Add(this.LabelRAlarmValue);
            this.Form4SiteValue.Font = new System.Drawing.Font("黑体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Form4SiteValue.Location = new System.Drawing.Point(414, 67);
            this.Form4SiteValue.Margin = new System.Windows.Forms.Padding(4);
            this.Form4SiteValue.Name = "Form4SiteValue";
            this.Form4SiteValue.Padding = new System.Windows.Forms.Padding(4);
            this.Form4SiteValue.Size = new System.Drawing.Size(370, 161);
            this.Form4SiteValue.TabIndex = 1;
            this.Form4SiteValue.TabStop = false;
            this.Form4SiteValue.Text = "测点数值设置";
            // 
            // ButtonSetInterval
            // 
            this.ButtonSetInterval.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.ButtonSetInterval.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonSetInterval.Enabled = false;
            this.ButtonSetInterval.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ButtonSetInterval.Location = new System.Drawing.Point(283, 95);
            this.ButtonSetInterval.Name = "ButtonSetInterval";
            this.ButtonSetInterval.Size = new System.Drawing.Size(55, 27);
            this.ButtonSetInterval.TabIndex = 24;
            this.ButtonSetInterval.Text = "设置";
            this.ButtonSetInterval.UseVisualStyleBackColor = false;
            this.ButtonSetInterval.Click += new System.EventHandler(this.ButtonSetInterval_Click);
            // 
            // IntervalValue
            // 
            this.IntervalValue.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.IntervalValue.Location = new System.Drawing.Point(142, 96);
            this.IntervalValue.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            this.IntervalValue.Name = "IntervalValue";
            this.IntervalValue.Size = new System.Drawing.Size(87, 26);
            this.IntervalValue.TabIndex = 23;
            this.IntervalValue.Enter += new System.EventHandler(this.IntervalValue_Enter);
            this.IntervalValue.Leave += new System.EventHandler(this.IntervalValue_Leave);
            // 
            // IntervalUnit
            // 
            this.IntervalUnit.AutoSize = true;
            this.IntervalUnit.Font = new System.Drawing.Font("黑体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.IntervalUnit.Location = new System.Drawing.Point(228, 100);
            this.IntervalUnit.Name = "IntervalUnit";
            this.IntervalUnit.Size = new System.Drawing.Size(49, 19);
            this.IntervalUnit.TabIndex = 22;
            this.IntervalUnit.Text = "小时";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(21, 100);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(119, 16);
            this.label2.TabIndex = 21;
            this.label2.Text = "定时测试间隔：";
            // 
            // ButtonSetRAlarm
            // 
            this.ButtonSetRAlarm.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.ButtonSetRAlarm.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonSetRAlarm.Enabled = false;
            this.ButtonSetRAlarm.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ButtonSetRAlarm.Location = new System.Drawing.Point(283, 45);
            this.ButtonSetRAlarm.Name = "ButtonSetRAlarm";
            this.ButtonSetRAlarm.Size = new System.Drawing.Size(55, 27);
            this.ButtonSetRAlarm.TabIndex = 20;
            this.ButtonSetRAlarm.Text = "设置";
            this.ButtonSetRAlarm.UseVisualStyleBackColor = false;
            this.ButtonSetRAlarm.Click += new System.EventHandler(this.ButtonSetRAlarm_Click);
            // 
            // RAlarmValue
            // 
            this.RAlarmValue.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.RAlarmValue.Location = new System.Drawing.Point(141, 46);
            this.RAlarmValue.Maximum = new decimal(new int[] { 2000, 0, 0, 0 });
            this.RAlarmValue.Name = "RAlarmValue";
            this.RAlarmValue.Size = new System.Drawing.Size(109, 26);
            this.RAlarmValue.TabIndex = 14;
            this.RAlarmValue.Enter += new System.EventHandler(this.RAlarmValue_Enter);
            this.RAlarmValue.Leave += new System.EventHandler(this.RAlarmValue_Leave);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("黑体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.Location = new System.Drawing.Point(248, 50);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 19);
            this.label5.TabIndex = 12;
            this.label5.Text = "Ω";
            // 
            // LabelRAlarmValue
            // 
            this.LabelRAlarmValue.AutoSize = true;
            this.LabelRAlarmValue.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.LabelRAlarmValue.Location = new System.Drawing.Point(21, 50);
            this.LabelRAlarmValue.Name = "LabelRAlarmValue";
            this.LabelRAlarmValue.Size = new System.Drawing.Size(103, 16);
            this.LabelRAlarmValue.TabIndex = 10;
            this.LabelRAlarmValue.Text = "电阻报警值：";
            // 
            // label7
            // 
            this.label7.Dock = System.Windows.Forms.DockStyle.Top;
            this.label7.Font = new System.Drawing.Font("黑体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label7.Location = new System.Drawing.Point(0, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(824, 63);
            this.label7.TabIndex = 2;
            this.label7.Text = "测点配置";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ButtonHistory
            // 
            this.ButtonHistory.AutoSize = true;
            this.ButtonHistory.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.ButtonHistory.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonHistory.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ButtonHistory.Location = new System.Drawing.Point(592, 100);
            this.ButtonHistory.Name = "ButtonHistory";
            this.ButtonHistory.Size = new System.Drawing.Size(124, 36);
            this.ButtonHistory.TabIndex = 16;
            this.ButtonHistory.Text = "历史数据";
            this.ButtonHistory.UseVisualStyleBackColor = false;
            this.ButtonHistory.Click += new System.EventHandler(this.ButtonHistory_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.BackColor = System.Drawing.SystemColors.Control;
            this.progressBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBar1.Location = new System.Drawing.Point(0, 495);
            this.progressBar1.Maximum = 2;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(824, 17);
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar1.TabIndex = 8;
            // 
            // Form4ButtonSave
            // 
            this.Form4ButtonSave.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.Form4ButtonSave.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Form4ButtonSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Form4ButtonSave.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Form4ButtonSave.Location = new System.Drawing.Point(216, 437);
            this.Form4ButtonSave.Name = "Form4ButtonSave";
            this.Form4ButtonSave.Size = new System.Drawing.Size(124, 39);
            this.Form4ButtonSave.TabIndex = 21;
            this.Form4ButtonSave.Text = "保存";
            this.Form4ButtonSave.UseVisualStyleBackColor = false;
            // 
            // ButtonStartTest
            // 
            this.ButtonStartTest.AutoSize = true;
            this.ButtonStartTest.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.ButtonStartTest.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonStartTest.Enabled = false;
            this.ButtonStartTest.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ButtonStartTest.Location = new System.Drawing.Point(402, 39);
            this.ButtonStartTest.Name = "ButtonStartTest";
            this.ButtonStartTest.Size = new System.Drawing.Size(124, 36);
            this.ButtonStartTest.TabIndex = 22;
            this.ButtonStartTest.Text = "电阻测试";
            this.ButtonStartTest.UseVisualStyleBackColor = false;
            this.ButtonStartTest.Click += new System.EventHandler(this.ButtonStartTest_Click);
            // 
            // Form4ButtonExit
            // 
            this.Form4ButtonExit.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.Form4ButtonExit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Form4ButtonExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Form4ButtonExit.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Form4ButtonExit.Location = new System.Drawing.Point(473, 437);
            this.Form4ButtonExit.Name = "Form4ButtonExit";
            this.Form4ButtonExit.Size = new System.Drawing.Size(124, 39);
            this.Form4ButtonExit.TabIndex = 23;
            this.Form4ButtonExit.Text = "退出";
            this.Form4ButtonExit.UseVisualStyleBackColor = false;
            // 
            // ButtonSwitchV
            // 
            this.ButtonSwitchV.AutoSize = true;
            this.ButtonSwitchV.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.ButtonSwitchV.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonSwitchV.Enabled = false;
            this.ButtonSwitchV.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ButtonSwitchV.Location = new System.Drawing.Point(402, 103);
            this.ButtonSwitchV.Name = "ButtonSwitchV";
            this.ButtonSwitchV.Size = new System.Drawing.Size(124, 36);
            this.ButtonSwitchV.TabIndex = 24;
            this.ButtonSwitchV.Text = "电压测试";
            this.ButtonSwitchV.UseVisualStyleBackColor = false;
            this.ButtonSwitchV.Click += new System.EventHandler(this.ButtonSwitchV_Click);
            // 
            // TestRValue
            // 
            this.TestRValue.BackColor = System.Drawing.SystemColors.Window;
            this.TestRValue.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.TestRValue.Location = new System.Drawing.Point(148, 45);
            this.TestRValue.Name = "TestRValue";
            this.TestRValue.Size = new System.Drawing.Size(155, 30);
            this.TestRValue.TabIndex = 32;
            this.TestRValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new System.Drawing.Point(44, 53);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(87, 16);
            this.label3.TabIndex = 31;
            this.label3.Text = "接地电阻：";
            // 
            // Form4SiteTest
            // 
            this.Form4SiteTest.Controls.Add(this.TestTimeLabel);
            this.Form4SiteTest.Controls.Add(this.TestVValue);
            this.Form4SiteTest.Controls.Add(this.label4);
            this.Form4SiteTest.Controls.Add(this.TestRValue);
            this.Form4SiteTest.Controls.Add(this.ButtonSwitchV);
            this.Form4SiteTest.Controls.Add(this.ButtonHistory);
            this.Form4SiteTest.Controls.Add(this.label3);
            this.Form4SiteTest.Controls.Add(this.ButtonStartTest);
            this.Form4SiteTest.Font = new System.Drawing.Font("黑体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Form4SiteTest.Location = new System.Drawing.Point(36, 236);
            this.Form4SiteTest.Name = "Form4SiteTest";
            this.Form4SiteTest.Size = new System.Drawing.Size(748, 175);
            this.Form4SiteTest.TabIndex = 33;
            this.Form4SiteTest.TabStop = false;
            this.Form4SiteTest.Text = "测点测试值";
            // 
            // TestTimeLabel
            // 
            this.TestTimeLabel.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.TestTimeLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.TestTimeLabel.Location = new System.Drawing.Point(366, 44);
            this.TestTimeLabel.Name = "TestTimeLabel";
            this.TestTimeLabel.Size = new System.Drawing.Size(35, 26);
            this.TestTimeLabel.TabIndex = 35;
            this.TestTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TestVValue
            // 
            this.TestVValue.BackColor = System.Drawing.SystemColors.Window;
            this.TestVValue.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.TestVValue.Location = new System.Drawing.Point(148, 106);
            this.TestVValue.Name = "TestVValue";
            this.TestVValue.Size = new System.Drawing.Size(155, 30);
            this.TestVValue.TabIndex = 34;
            this.TestVValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new System.Drawing.Point(44, 113);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(87, 16);
            this.label4.TabIndex = 33;
            this.label4.Text = "接地电压：";
            // 
            // Form4
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(824, 512);
            this.Controls.Add(this.Form4SiteTest);
            this.Controls.Add(this.Form4ButtonExit);
            this.Controls.Add(this.Form4ButtonSave);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.Form4SiteProp);
            this.Controls.Add(this.Form4SiteValue);
            this.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.Name = "Form4";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "测点配置";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form4_FormClosing);
            this.Load += new System.EventHandler(this.Form4_Load);
            this.Form4SiteProp.ResumeLayout(false);
            this.Form4SiteProp.PerformLayout();
            this.Form4SiteValue.ResumeLayout(false);
            this.Form4SiteValue.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.IntervalValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RAlarmValue)).EndInit();
            this.Form4SiteTest.ResumeLayout(false);
            this.Form4SiteTest.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox Form4SiteProp;
        private System.Windows.Forms.GroupBox Form4SiteValue;
        private System.Windows.Forms.TextBox SiteName;
        private System.Windows.Forms.Label LabelSiteName;
        private System.Windows.Forms.Label LabelSiteUrl;
        private System.Windows.Forms.NumericUpDown RAlarmValue;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label LabelRAlarmValue;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button ButtonSetRAlarm;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button ButtonHistory;
        private System.Windows.Forms.Button Form4ButtonSave;
        private System.Windows.Forms.Button ButtonSetInterval;
        private System.Windows.Forms.NumericUpDown IntervalValue;
        private System.Windows.Forms.Label IntervalUnit;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button ButtonStartTest;
        private System.Windows.Forms.Button Form4ButtonExit;
        private System.Windows.Forms.Button ButtonSwitchV;
        private System.Windows.Forms.Label TestRValue;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox Form4SiteTest;
        private System.Windows.Forms.Label TestVValue;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label TestTimeLabel;
    }
}

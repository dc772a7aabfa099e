using System.Drawing;
using System.Windows.Forms;

namespace FENDARIA
{
    partial class Form2
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            Form2BaseSet = new GroupBox();
            ComboBoxInvUnit = new ComboBox();
            TextBoxTestInv = new TextBox();
            LabelTextInv = new Label();
            RadioDisable = new RadioButton();
            RadioEnable = new RadioButton();
            LabelBeginTest = new Label();
            TelephoneNum = new TextBox();
            LabelTel = new Label();
            OfficeText = new TextBox();
            LabelOffice = new Label();
            ViewCol = new NumericUpDown();
            SiteTotal = new NumericUpDown();
            label2 = new Label();
            label1 = new Label();
            Form2AllSet = new GroupBox();
            LabelSetSatus = new Label();
            AllRAlarm = new NumericUpDown();
            SetAllAlarmButton = new Button();
            label5 = new Label();
            label4 = new Label();
            SaveBaseSetButton = new Button();
            ExitBaseSetButton = new Button();
            Form2BaseSet.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)ViewCol).BeginInit();
            ((System.ComponentModel.ISupportInitialize)SiteTotal).BeginInit();
            Form2AllSet.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)AllRAlarm).BeginInit();
            SuspendLayout();
            // 
            // Form2BaseSet
            // 
            Form2BaseSet.BackColor = SystemColors.Control;
            Form2BaseSet.Controls.Add(ComboBoxInvUnit);
            Form2BaseSet.Controls.Add(TextBoxTestInv);
            Form2BaseSet.Controls.Add(LabelTextInv);
            Form2BaseSet.Controls.Add(RadioDisable);
            Form2BaseSet.Controls.Add(RadioEnable);
            Form2BaseSet.Controls.Add(LabelBeginTest);
            Form2BaseSet.Controls.Add(TelephoneNum);
            Form2BaseSet.Controls.Add(LabelTel);
            Form2BaseSet.Controls.Add(OfficeText);
            Form2BaseSet.Controls.Add(LabelOffice);
            Form2BaseSet.Controls.Add(ViewCol);
            Form2BaseSet.Controls.Add(SiteTotal);
            Form2BaseSet.Controls.Add(label2);
            Form2BaseSet.Controls.Add(label1);
            Form2BaseSet.Font = new Font("黑体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            Form2BaseSet.Location = new Point(24, 12);
            Form2BaseSet.Margin = new Padding(4);
            Form2BaseSet.Name = "Form2BaseSet";
            Form2BaseSet.Padding = new Padding(4);
            Form2BaseSet.Size = new Size(501, 257);
            Form2BaseSet.TabIndex = 0;
            Form2BaseSet.TabStop = false;
            Form2BaseSet.Text = "基本设置";
            // 
            // ComboBoxInvUnit
            // 
            ComboBoxInvUnit.FormattingEnabled = true;
            ComboBoxInvUnit.Location = new Point(306, 210);
            ComboBoxInvUnit.Name = "ComboBoxInvUnit";
            ComboBoxInvUnit.Size = new Size(70, 22);
            ComboBoxInvUnit.TabIndex = 22;
            // 
            // TextBoxTestInv
            // 
            TextBoxTestInv.BackColor = SystemColors.Window;
            TextBoxTestInv.Font = new Font("黑体", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TextBoxTestInv.Location = new Point(204, 208);
            TextBoxTestInv.Name = "TextBoxTestInv";
            TextBoxTestInv.Size = new Size(101, 26);
            TextBoxTestInv.TabIndex = 21;
            // 
            // LabelTextInv
            // 
            LabelTextInv.AutoSize = true;
            LabelTextInv.Font = new Font("黑体", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            LabelTextInv.Location = new Point(38, 212);
            LabelTextInv.Name = "LabelTextInv";
            LabelTextInv.Size = new Size(151, 16);
            LabelTextInv.TabIndex = 20;
            LabelTextInv.Text = "设备测试间隔时间：";
            // 
            // RadioDisable
            // 
            RadioDisable.AutoSize = true;
            RadioDisable.Location = new Point(247, 171);
            RadioDisable.Name = "RadioDisable";
            RadioDisable.Size = new Size(53, 18);
            RadioDisable.TabIndex = 19;
            RadioDisable.TabStop = true;
            RadioDisable.Text = "禁用";
            RadioDisable.UseVisualStyleBackColor = true;
            // 
            // RadioEnable
            // 
            RadioEnable.AutoSize = true;
            RadioEnable.Location = new Point(160, 171);
            RadioEnable.Name = "RadioEnable";
            RadioEnable.Size = new Size(53, 18);
            RadioEnable.TabIndex = 18;
            RadioEnable.TabStop = true;
            RadioEnable.Text = "启用";
            RadioEnable.UseVisualStyleBackColor = true;
            // 
            // LabelBeginTest
            // 
            LabelBeginTest.AutoSize = true;
            LabelBeginTest.Font = new Font("黑体", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            LabelBeginTest.Location = new Point(38, 171);
            LabelBeginTest.Name = "LabelBeginTest";
            LabelBeginTest.Size = new Size(119, 16);
            LabelBeginTest.TabIndex = 17;
            LabelBeginTest.Text = "启动自动测试：";
            // 
            // TelephoneNum
            // 
            TelephoneNum.BackColor = SystemColors.Window;
            TelephoneNum.Font = new Font("黑体", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TelephoneNum.Location = new Point(128, 124);
            TelephoneNum.Name = "TelephoneNum";
            TelephoneNum.Size = new Size(319, 26);
            TelephoneNum.TabIndex = 16;
            // 
            // LabelTel
            // 
            LabelTel.AutoSize = true;
            LabelTel.Font = new Font("黑体", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            LabelTel.Location = new Point(38, 128);
            LabelTel.Name = "LabelTel";
            LabelTel.Size = new Size(87, 16);
            LabelTel.TabIndex = 15;
            LabelTel.Text = "联系电话：";
            // 
            // OfficeText
            // 
            OfficeText.BackColor = SystemColors.Window;
            OfficeText.Font = new Font("黑体", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            OfficeText.Location = new Point(128, 77);
            OfficeText.Name = "OfficeText";
            OfficeText.Size = new Size(319, 26);
            OfficeText.TabIndex = 14;
            // 
            // LabelOffice
            // 
            LabelOffice.AutoSize = true;
            LabelOffice.Font = new Font("黑体", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            LabelOffice.Location = new Point(38, 82);
            LabelOffice.Name = "LabelOffice";
            LabelOffice.Size = new Size(55, 16);
            LabelOffice.TabIndex = 13;
            LabelOffice.Text = "单位：";
            // 
            // ViewCol
            // 
            ViewCol.Font = new Font("黑体", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            ViewCol.Location = new Point(373, 31);
            ViewCol.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            ViewCol.Name = "ViewCol";
            ViewCol.Size = new Size(72, 26);
            ViewCol.TabIndex = 8;
            ViewCol.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // SiteTotal
            // 
            SiteTotal.Font = new Font("黑体", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            SiteTotal.Location = new Point(128, 31);
            SiteTotal.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            SiteTotal.Name = "SiteTotal";
            SiteTotal.Size = new Size(72, 26);
            SiteTotal.TabIndex = 7;
            SiteTotal.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new Font("黑体", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            label2.Location = new Point(283, 36);
            label2.Name = "label2";
            label2.Size = new Size(87, 16);
            label2.TabIndex = 2;
            label2.Text = "显示列数：";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new Font("黑体", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            label1.Location = new Point(38, 36);
            label1.Name = "label1";
            label1.Size = new Size(87, 16);
            label1.TabIndex = 0;
            label1.Text = "测点总数：";
            // 
            // Form2AllSet
            // 
            Form2AllSet.BackColor = SystemColors.Control;
            Form2AllSet.Controls.Add(LabelSetSatus);
            Form2AllSet.Controls.Add(AllRAlarm);
            Form2AllSet.Controls.Add(SetAllAlarmButton);
            Form2AllSet.Controls.Add(label5);
            Form2AllSet.Controls.Add(label4);
            Form2AllSet.Font = new Font("黑体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            Form2AllSet.Location = new Point(24, 277);
            Form2AllSet.Margin = new Padding(4);
            Form2AllSet.Name = "Form2AllSet";
            Form2AllSet.Padding = new Padding(4);
            Form2AllSet.Size = new Size(501, 138);
            Form2AllSet.TabIndex = 1;
            Form2AllSet.TabStop = false;
            Form2AllSet.Text = "设置全部测点";
            // 
            // LabelSetSatus
            // 
            LabelSetSatus.BackColor = SystemColors.Window;
            LabelSetSatus.Font = new Font("黑体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            LabelSetSatus.ForeColor = SystemColors.ControlDarkDark;
            LabelSetSatus.Location = new Point(38, 73);
            LabelSetSatus.Name = "LabelSetSatus";
            LabelSetSatus.Size = new Size(266, 41);
            LabelSetSatus.TabIndex = 10;
            LabelSetSatus.Text = "请点击设置按钮...";
            LabelSetSatus.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // AllRAlarm
            // 
            AllRAlarm.Font = new Font("黑体", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            AllRAlarm.Location = new Point(149, 31);
            AllRAlarm.Maximum = new decimal(new int[] { 2000, 0, 0, 0 });
            AllRAlarm.Name = "AllRAlarm";
            AllRAlarm.Size = new Size(108, 26);
            AllRAlarm.TabIndex = 8;
            // 
            // SetAllAlarmButton
            // 
            SetAllAlarmButton.Cursor = Cursors.Hand;
            SetAllAlarmButton.Location = new Point(373, 78);
            SetAllAlarmButton.Name = "SetAllAlarmButton";
            SetAllAlarmButton.Size = new Size(92, 29);
            SetAllAlarmButton.TabIndex = 6;
            SetAllAlarmButton.Text = "设置";
            SetAllAlarmButton.UseVisualStyleBackColor = true;
            SetAllAlarmButton.Click += SetAllAlarmButton_Click;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Font = new Font("黑体", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 134);
            label5.Location = new Point(254, 36);
            label5.Name = "label5";
            label5.Size = new Size(29, 19);
            label5.TabIndex = 4;
            label5.Text = "Ω";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Font = new Font("黑体", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            label4.Location = new Point(40, 36);
            label4.Name = "label4";
            label4.Size = new Size(103, 16);
            label4.TabIndex = 0;
            label4.Text = "电阻报警值：";
            // 
            // SaveBaseSetButton
            // 
            SaveBaseSetButton.Cursor = Cursors.Hand;
            SaveBaseSetButton.DialogResult = DialogResult.OK;
            SaveBaseSetButton.Location = new Point(120, 433);
            SaveBaseSetButton.Name = "SaveBaseSetButton";
            SaveBaseSetButton.Size = new Size(110, 33);
            SaveBaseSetButton.TabIndex = 2;
            SaveBaseSetButton.Text = "保存";
            SaveBaseSetButton.UseVisualStyleBackColor = true;
            SaveBaseSetButton.Click += SaveBaseSetButton_Click;
            // 
            // ExitBaseSetButton
            // 
            ExitBaseSetButton.Cursor = Cursors.Hand;
            ExitBaseSetButton.DialogResult = DialogResult.Cancel;
            ExitBaseSetButton.Location = new Point(324, 433);
            ExitBaseSetButton.Name = "ExitBaseSetButton";
            ExitBaseSetButton.Size = new Size(103, 33);
            ExitBaseSetButton.TabIndex = 3;
            ExitBaseSetButton.Text = "退出";
            ExitBaseSetButton.UseVisualStyleBackColor = true;
            // 
            // Form2
            // 
            AutoScaleDimensions = new SizeF(8F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Control;
            ClientSize = new Size(556, 490);
            Controls.Add(ExitBaseSetButton);
            Controls.Add(SaveBaseSetButton);
            Controls.Add(Form2AllSet);
            Controls.Add(Form2BaseSet);
            Font = new Font("黑体", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            Margin = new Padding(4);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Form2";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "基本设置";
            TopMost = true;
            FormClosing += Form2_FormClosing;
            Load += Form2_Load;
            Form2BaseSet.ResumeLayout(false);
            Form2BaseSet.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)ViewCol).EndInit();
            ((System.ComponentModel.ISupportInitialize)SiteTotal).EndInit();
            Form2AllSet.ResumeLayout(false);
            Form2AllSet.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)AllRAlarm).EndInit();
            ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.GroupBox Form2BaseSet;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox Form2AllSet;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button SaveBaseSetButton;
        private System.Windows.Forms.Button ExitBaseSetButton;
        private System.Windows.Forms.NumericUpDown ViewCol;
        private System.Windows.Forms.NumericUpDown SiteTotal;
        private System.Windows.Forms.NumericUpDown AllRAlarm;
        private System.Windows.Forms.Label LabelSetSatus;
        private TextBox TelephoneNum;
        private Label LabelTel;
        private TextBox OfficeText;
        private Label LabelOffice;
        private Button SetAllAlarmButton;
        private Label LabelBeginTest;
        private Label LabelTextInv;
        private RadioButton RadioDisable;
        private RadioButton RadioEnable;
        private TextBox TextBoxTestInv;
        private ComboBox ComboBoxInvUnit;

        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer timer2;
    }
}

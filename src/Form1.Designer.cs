using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FENDARIA
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip Form1MenuStrip;
        private System.Windows.Forms.ToolStripMenuItem MenuItemHome;
        private System.Windows.Forms.ToolStripMenuItem MenuItemBaseSetting;
        private System.Windows.Forms.Label label1;
        private PanelScroll Form1Center;
        private BufferedTableLayoutPanel ParentPanel;
        private System.Windows.Forms.ToolStripMenuItem MenuItemSerial;
        private System.Windows.Forms.ToolStripMenuItem MenuItem485Set;
        private System.Windows.Forms.ToolStripMenuItem MenuItem4GSet;
        private System.Windows.Forms.Panel Form1Top;
        private System.Windows.Forms.Panel Form1Bottom;
        private System.Windows.Forms.Label LabelOffice;
        private System.Windows.Forms.Label LabelTel;
        private System.Windows.Forms.ToolStripMenuItem MenuItemHelp;
        private System.Windows.Forms.Label ChangeLanguage;
        private System.Windows.Forms.Label OfficeText;
        private System.Windows.Forms.Label TelephoneNum;

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Form1));
            Form1MenuStrip = new MenuStrip();
            MenuItemHome = new ToolStripMenuItem();
            MenuItemBaseSetting = new ToolStripMenuItem();
            MenuItemSerial = new ToolStripMenuItem();
            MenuItem485Set = new ToolStripMenuItem();
            MenuItem4GSet = new ToolStripMenuItem();
            MenuItemHelp = new ToolStripMenuItem();
            label1 = new Label();
            Form1Bottom = new Panel();
            TelephoneNum = new Label();
            OfficeText = new Label();
            ChangeLanguage = new Label();
            LabelTel = new Label();
            LabelOffice = new Label();
            Form1Top = new Panel();
            Form1Center = new PanelScroll();
            ParentPanel = new BufferedTableLayoutPanel();
            Form1MenuStrip.SuspendLayout();
            Form1Bottom.SuspendLayout();
            Form1Top.SuspendLayout();
            Form1Center.SuspendLayout();
            SuspendLayout();
            // 
            // Form1MenuStrip
            // 
            resources.ApplyResources(Form1MenuStrip, "Form1MenuStrip");
            Form1MenuStrip.BackColor = Color.Navy;
            Form1MenuStrip.Items.AddRange(new ToolStripItem[] { MenuItemHome, MenuItemBaseSetting, MenuItemSerial, MenuItem485Set, MenuItem4GSet, MenuItemHelp });
            Form1MenuStrip.Name = "Form1MenuStrip";
            // 
            // MenuItemHome
            // 
            resources.ApplyResources(MenuItemHome, "MenuItemHome");
            MenuItemHome.Checked = true;
            MenuItemHome.CheckState = CheckState.Checked;
            MenuItemHome.ForeColor = SystemColors.Window;
            MenuItemHome.Name = "MenuItemHome";
            MenuItemHome.Padding = new Padding(10, 0, 10, 0);
            // 
            // MenuItemBaseSetting
            // 
            resources.ApplyResources(MenuItemBaseSetting, "MenuItemBaseSetting");
            MenuItemBaseSetting.ForeColor = SystemColors.Window;
            MenuItemBaseSetting.Name = "MenuItemBaseSetting";
            MenuItemBaseSetting.Padding = new Padding(10, 0, 10, 0);
            MenuItemBaseSetting.Click += MenuItemBaseSetting_Click;
            // 
            // MenuItemSerial
            // 
            resources.ApplyResources(MenuItemSerial, "MenuItemSerial");
            MenuItemSerial.ForeColor = SystemColors.Window;
            MenuItemSerial.Name = "MenuItemSerial";
            MenuItemSerial.Padding = new Padding(10, 0, 10, 0);
            MenuItemSerial.Click += MenuItemSerial_Click;
            // 
            // MenuItem485Set
            // 
            resources.ApplyResources(MenuItem485Set, "MenuItem485Set");
            MenuItem485Set.ForeColor = SystemColors.Window;
            MenuItem485Set.Name = "MenuItem485Set";
            MenuItem485Set.Padding = new Padding(10, 0, 10, 0);
            MenuItem485Set.Click += D485UrlSeting_Click;
            // 
            // MenuItem4GSet
            // 
            resources.ApplyResources(MenuItem4GSet, "MenuItem4GSet");
            MenuItem4GSet.ForeColor = SystemColors.Window;
            MenuItem4GSet.Name = "MenuItem4GSet";
            MenuItem4GSet.Padding = new Padding(10, 0, 10, 0);
            MenuItem4GSet.Click += D4GUrlSeting_Click;
            // 
            // MenuItemHelp
            // 
            resources.ApplyResources(MenuItemHelp, "MenuItemHelp");
            MenuItemHelp.ForeColor = SystemColors.Window;
            MenuItemHelp.Name = "MenuItemHelp";
            MenuItemHelp.Padding = new Padding(15, 0, 15, 0);
            MenuItemHelp.Click += MenuItemHelp_Click;
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.BackColor = Color.Transparent;
            label1.ForeColor = SystemColors.Window;
            label1.Name = "label1";
            // 
            // Form1Bottom
            // 
            resources.ApplyResources(Form1Bottom, "Form1Bottom");
            Form1Bottom.BackColor = Color.Transparent;
            Form1Bottom.Controls.Add(TelephoneNum);
            Form1Bottom.Controls.Add(OfficeText);
            Form1Bottom.Controls.Add(ChangeLanguage);
            Form1Bottom.Controls.Add(LabelTel);
            Form1Bottom.Controls.Add(LabelOffice);
            Form1Bottom.Name = "Form1Bottom";
            // 
            // TelephoneNum
            // 
            resources.ApplyResources(TelephoneNum, "TelephoneNum");
            TelephoneNum.BackColor = SystemColors.GradientActiveCaption;
            TelephoneNum.Name = "TelephoneNum";
            // 
            // OfficeText
            // 
            resources.ApplyResources(OfficeText, "OfficeText");
            OfficeText.BackColor = SystemColors.GradientActiveCaption;
            OfficeText.Name = "OfficeText";
            // 
            // ChangeLanguage
            // 
            resources.ApplyResources(ChangeLanguage, "ChangeLanguage");
            ChangeLanguage.Cursor = Cursors.Hand;
            ChangeLanguage.ForeColor = SystemColors.Window;
            ChangeLanguage.Name = "ChangeLanguage";
            ChangeLanguage.Click += ChangeLanguage_Click;
            // 
            // LabelTel
            // 
            resources.ApplyResources(LabelTel, "LabelTel");
            LabelTel.ForeColor = SystemColors.Window;
            LabelTel.Name = "LabelTel";
            // 
            // LabelOffice
            // 
            resources.ApplyResources(LabelOffice, "LabelOffice");
            LabelOffice.ForeColor = SystemColors.Window;
            LabelOffice.Name = "LabelOffice";
            // 
            // Form1Top
            // 
            resources.ApplyResources(Form1Top, "Form1Top");
            Form1Top.BackColor = Color.Transparent;
            Form1Top.Controls.Add(label1);
            Form1Top.Controls.Add(Form1MenuStrip);
            Form1Top.Name = "Form1Top";
            // 
            // Form1Center
            // 
            resources.ApplyResources(Form1Center, "Form1Center");
            Form1Center.BackColor = Color.Transparent;
            Form1Center.Controls.Add(ParentPanel);
            Form1Center.Name = "Form1Center";
            // 
            // ParentPanel
            // 
            resources.ApplyResources(ParentPanel, "ParentPanel");
            ParentPanel.BackColor = Color.Transparent;
            ParentPanel.Name = "ParentPanel";
            // 
            // Form1
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(48, 101, 160);
            Controls.Add(Form1Bottom);
            Controls.Add(Form1Center);
            Controls.Add(Form1Top);
            DoubleBuffered = true;
            MainMenuStrip = Form1MenuStrip;
            Name = "Form1";
            ShowIcon = false;
            WindowState = FormWindowState.Maximized;
            FormClosing += Form_FormClosing;
            Load += Form1_Load;
            Form1MenuStrip.ResumeLayout(false);
            Form1MenuStrip.PerformLayout();
            Form1Bottom.ResumeLayout(false);
            Form1Bottom.PerformLayout();
            Form1Top.ResumeLayout(false);
            Form1Center.ResumeLayout(false);
            Form1Center.PerformLayout();
            ResumeLayout(false);
        }
    }
}

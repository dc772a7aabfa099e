/*
 * The help dialog: what each menu of the main window does, in the current language (the text of
 * LabelHelp comes from the string table like every label's).
 */
using FENDARIA.Controls.Language;
using System.Drawing;
using System.Windows.Forms;

namespace FENDARIA
{
    public class FormHelp : Form
    {
        private Label LabelHelp;
        private Button ButtonHelpClose;

        /// <summary>
        /// Builds the controls first so that they exist when the language is applied, then takes
        /// the language from the current thread's UI culture name, such as "zh-CN".
        /// </summary>
        public FormHelp()
        {
            InitializeComponent();
            LanguageManager.SetLanguage(System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
            LanguageManager.ApplyLanguageToForm(this);
        }

        private void InitializeComponent()
        {
            LabelHelp = new Label();
            ButtonHelpClose = new Button();
            SuspendLayout();
            // 
            // LabelHelp
            // 
            LabelHelp.Location = new Point(20, 20);
            LabelHelp.Name = "LabelHelp";
            LabelHelp.Size = new Size(560, 380);
            // 
            // ButtonHelpClose
            // 
            ButtonHelpClose.DialogResult = DialogResult.OK;
            ButtonHelpClose.Location = new Point(250, 410);
            ButtonHelpClose.Name = "ButtonHelpClose";
            ButtonHelpClose.Size = new Size(100, 32);
            ButtonHelpClose.Text = "关闭";
            // 
            // FormHelp
            // 
            AcceptButton = ButtonHelpClose;
            ClientSize = new Size(600, 460);
            Controls.Add(LabelHelp);
            Controls.Add(ButtonHelpClose);
            Font = new Font("黑体", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormHelp";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "帮助";
            ResumeLayout(false);
        }
    }
}

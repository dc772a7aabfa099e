// The main window without a device: start-up with the saved points, adding and deleting points,
// base settings, help and closing.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using FENDARIA.Properties;
using Xunit;

namespace FENDARIA.Tests
{
    public class MainWindowTests
    {
        /// <summary>
        /// The points file sits in the test binaries' folder and holds a List&lt;SiteData&gt;
        /// written with BinaryFormatter.
        /// </summary>
        private static readonly string SitesFile = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "sites.dat");

        /// <summary>
        /// SavePoints writes the point count, seven columns and the names to both settings and the
        /// points file, so the next Form1 starts with exactly these points; LanguageTests uses it
        /// too.
        /// </summary>
        internal static void SavePoints(params string[] names)
        {
            Settings.Default.SiteNum = names.Length;
            Settings.Default.ColumnNum = 7;
            Settings.Default.Save();
            using (var stream = new FileStream(SitesFile, FileMode.Create))
            {
                new BinaryFormatter().Serialize(stream, names.Select(n => new SiteData { SiteName = n }).ToList());
            }
        }

        private static List<string> PanelNames(Form1 main) =>
            Ui.Find<TableLayoutPanel>(main, "ParentPanel").Controls.Cast<Control>().Select(c => c.Name).ToList();

        [Fact]
        public void StartShowsTheSerialDialogThenThePointsSavedLastTime()
        {
            SavePoints("东站", "西站");
            bool dialogFirst = false;
            Form1 main;
            // Form3 shows while Form1 is still being constructed, before any main window is
            // visible; closing it inside the handler lets the constructor return.
            using (Ui.WhenShown(f => { if (f is Form3) { dialogFirst = !Application.OpenForms.OfType<Form1>().Any(m => m.Visible); f.Close(); } }))
            {
                main = new Form1();
            }
            main.Show();
            Ui.Pump(200);
            try
            {
                Assert.True(dialogFirst);
                // Two saved points give two panels numbered from 1, followed by the add panel.
                Assert.Equal(new[] { "PanelDItem1", "PanelDItem2", "AddPanel" }, PanelNames(main));
                // Each point's button text is its name followed by "设置".
                Assert.Equal("东站设置", Ui.Find<Button>(main, "ButtonDItem1").Text);
                Assert.Equal("接地电阻在线监测系统", Ui.Find<Label>(main, "label1").Text);
                Assert.Equal("English", Ui.Find<Label>(main, "ChangeLanguage").Text);
            }
            finally
            {
                Ui.CloseMain(main);
            }

            // An empty points file, as a failed save leaves, starts with unnamed points.
            File.WriteAllBytes(SitesFile, new byte[0]);
            // SiteNum still says two, so two panels appear even though the points file is empty,
            // and their buttons carry no name.
            Form1 again = Ui.StartMain();
            Assert.Equal(new[] { "PanelDItem1", "PanelDItem2", "AddPanel" }, PanelNames(again));
            Assert.Equal("设置", Ui.Find<Button>(again, "ButtonDItem1").Text);
            Ui.CloseMain(again);
        }

        [Fact]
        public void PointsAreAddedDeletedAfterConfirmingAndKeptOnExit()
        {
            SavePoints("A");
            Form1 main = Ui.StartMain();
            var texts = new List<string>();
            Control replaced = Ui.Find<Control>(main, "PanelDItem1");
            // Adding a point rebuilds the panels: the old PanelDItem1 control is disposed rather
            // than reused.
            Ui.Click(Ui.Find<Label>(main, "AddLabel"));
            Assert.True(replaced.IsDisposed);
            Ui.Click(Ui.Find<Label>(main, "AddLabel"));
            Assert.Equal(new[] { "PanelDItem1", "PanelDItem2", "PanelDItem3", "AddPanel" }, PanelNames(main));

            // Answering No keeps all three points; answering Yes deletes point 1, and the
            // remaining panels are renumbered from 1.
            using (Ui.AnswerMessages(texts, DialogResult.No)) Ui.Click(Ui.Find<Label>(main, "LabelDItemDel1"));
            Assert.Equal(4, PanelNames(main).Count);
            using (Ui.AnswerMessages(texts, DialogResult.Yes)) Ui.Click(Ui.Find<Label>(main, "LabelDItemDel1"));
            Assert.Equal(new[] { "确定删除该测点吗？", "确定删除该测点吗？" }, texts);
            Assert.Equal(new[] { "PanelDItem1", "PanelDItem2", "AddPanel" }, PanelNames(main));

            // siteNum is set straight to 255 to reach the limit without building 255 panels, then
            // reset to 2 to match the panels that exist.
            Ui.Set(main, "siteNum", 255);
            using (Ui.AnswerMessages(texts)) Ui.Click(Ui.Find<Label>(main, "AddLabel"));
            Assert.Equal("测点数量已达上限255", texts.Last());
            Ui.Set(main, "siteNum", 2);

            // Answering No to the closing question keeps the window open.
            using (Ui.AnswerMessages(texts, DialogResult.No)) main.Close();
            Assert.True(main.Visible);
            Ui.CloseMain(main);
            // OnApplicationExit is called directly to save settings; after Reload, SiteNum reads
            // the two remaining points.
            Ui.Call(main, "OnApplicationExit", null, System.EventArgs.Empty);
            Settings.Default.Reload();
            Assert.Equal(2, Settings.Default.SiteNum);

            Form1 again = Ui.StartMain();
            Assert.Equal(new[] { "PanelDItem1", "PanelDItem2", "AddPanel" }, PanelNames(again));
            Ui.CloseMain(again);
        }

        [Fact]
        public void BaseSettingsCheckTheIntervalBeforeSaving()
        {
            var texts = new List<string>();
            // testInterval is in seconds, so 7200 is shown as 2 with the unit list on index 1,
            // hours.
            using (var form2 = new Form2(new SerialManager(), new List<Device>(), null) { siteTotal = 1, viewCol = 7, testInterval = 7200 })
            using (Ui.AnswerMessages(texts))
            {
                form2.Show();
                Ui.Pump(100);
                Assert.Equal("2", Ui.Find<TextBox>(form2, "TextBoxTestInv").Text);
                var unit = Ui.Find<ComboBox>(form2, "ComboBoxInvUnit");
                Assert.Equal(1, unit.SelectedIndex);

                // A non-numeric interval leaves DialogResult at None, so the dialog stays open.
                Ui.Find<TextBox>(form2, "TextBoxTestInv").Text = "x";
                form2.DialogResult = DialogResult.OK;
                Ui.Call(form2, "SaveBaseSetButton_Click", null, System.EventArgs.Empty);
                Assert.Equal(DialogResult.None, form2.DialogResult);

                // 1000 hours is over the 999-hour limit, so it is rejected and testInterval keeps
                // 7200.
                Ui.Find<TextBox>(form2, "TextBoxTestInv").Text = "1000";
                form2.DialogResult = DialogResult.OK;
                Ui.Call(form2, "SaveBaseSetButton_Click", null, System.EventArgs.Empty);
                Assert.Equal(DialogResult.None, form2.DialogResult);
                Assert.Equal(7200, form2.testInterval);

                // 3 hours is accepted as 3 × 3600 = 10800 seconds, and the dialog closes with OK.
                Ui.Find<TextBox>(form2, "TextBoxTestInv").Text = "3";
                form2.DialogResult = DialogResult.OK;
                Ui.Call(form2, "SaveBaseSetButton_Click", null, System.EventArgs.Empty);
                Assert.Equal(DialogResult.OK, form2.DialogResult);
                Assert.Equal(10800, form2.testInterval);
                // The serial-port message comes before both input errors, so it appears while the
                // window opens; the accepted input adds no message.
                Assert.Equal(new[] { "串口未打开", "输入错误", "测试间隔须在1分钟到999小时之间" }, texts);
            }
        }

        [Fact]
        public void HelpShowsWhatEachMenuDoes()
        {
            SavePoints();
            Form1 main = Ui.StartMain();
            string help = null;
            using (Ui.WhenShown(f => { if (f is FormHelp) { help = Ui.Find<Label>(f, "LabelHelp").Text; f.Close(); } }))
            {
                // The help menu opens FormHelp, and its label describes the 485 and 4G menus.
                Ui.Call(main, "MenuItemHelp_Click", null, System.EventArgs.Empty);
            }
            Ui.CloseMain(main);
            Assert.Contains("485配置", help);
            Assert.Contains("4G配置", help);
        }
    }
}

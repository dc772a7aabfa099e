// The language switch and the string tables: every key the code asks for, and every text of every
// window, is in both languages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using FENDARIA.Controls.Language;
using Xunit;

namespace FENDARIA.Tests
{
    public class LanguageTests : IDisposable
    {
        /// <summary>
        /// The language is global, so Dispose resets it to zh-CN after each test and later tests
        /// see Chinese texts.
        /// </summary>
        public void Dispose() => LanguageManager.SetLanguage("zh-CN");

        /// <summary>
        /// A lookup that returns the key itself counts as missing; each failure names the language
        /// and the key together.
        /// </summary>
        private static void AssertInBothTables(IEnumerable<string> keys)
        {
            foreach (string language in new[] { "zh-CN", "en-US" })
            {
                LanguageManager.SetLanguage(language);
                Assert.Empty(keys.Where(k => LanguageManager.GetString(k) == k).Select(k => language + " " + k));
            }
        }

        [Fact]
        public void EveryKeyTheCodeAsksForIsInBothTables()
        {
            // Every .cs file under src is scanned for GetString calls with a literal key; keys
            // built from variables are not matched.
            var keys = Directory.GetFiles(Path.Combine(Ui.Root, "src"), "*.cs", SearchOption.AllDirectories)
                .SelectMany(f => Regex.Matches(File.ReadAllText(f), "GetString\\(\"([^\"]+)\"\\)").Cast<Match>())
                .Select(m => m.Groups[1].Value).Distinct().ToList();
            // Requiring at least 59 keys makes sure the scan found the sources, because an empty
            // key list would pass the table check.
            Assert.True(keys.Count >= 59);
            AssertInBothTables(keys);
        }

        /// <summary>
        /// Keys have the form parent_control_Text for each control with text, recursing into
        /// children; menu items get strip_item_Text whatever their own text.
        /// </summary>
        private static IEnumerable<string> TextKeys(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                // continue also skips these controls' children, so nothing inside ParentPanel or
                // the input controls is checked.
                if (control.Name == "ParentPanel" || control is TextBoxBase || control is ComboBox || control is UpDownBase || control is DateTimePicker)
                    continue;
                if (!string.IsNullOrEmpty(control.Text))
                    yield return $"{parent.Name}_{control.Name}_Text";
                if (control is MenuStrip strip)
                    foreach (ToolStripItem item in strip.Items)
                        yield return $"{strip.Name}_{item.Name}_Text";
                foreach (string key in TextKeys(control))
                    yield return key;
            }
        }

        [Fact]
        public void EveryTextOfEveryWindowIsInBothTables()
        {
            // Saving an empty point list lets the main window start from known settings.
            MainWindowTests.SavePoints();
            var serial = new SerialManager();
            Form1 main = Ui.StartMain();
            var forms = new Form[]
            {
                main, new Form2(serial, new List<Device>(), null), new Form3(serial, false), new Form4(serial),
                new Form5(serial), new Form6(serial), new FormHistory(1), new FormHelp(),
            };
            // Each window also contributes its own Name_Text key for its title.
            var keys = forms.SelectMany(f => TextKeys(f).Concat(new[] { f.Name + "_Text" })).ToList();
            // These two keys confirm that nested buttons and menu items are both collected.
            Assert.Contains("Form4SiteTest_ButtonSwitchV_Text", keys);
            Assert.Contains("Form1MenuStrip_MenuItem485Set_Text", keys);
            // The windows are closed before the table check, which needs only the collected keys.
            foreach (Form form in forms.Skip(1)) form.Dispose();
            Ui.CloseMain(main);
            AssertInBothTables(keys);
        }

        [Fact]
        public void LanguageLabelSwitchesTheMainWindowAndLaterWindows()
        {
            MainWindowTests.SavePoints("东站");
            Form1 main = Ui.StartMain();
            try
            {
                Label change = Ui.Find<Label>(main, "ChangeLanguage");
                // Each click on the label switches the language, and the label then names the
                // other language.
                Ui.Click(change);
                Assert.Equal("中文", change.Text);
                Assert.Equal("485 Setup", main.MainMenuStrip.Items["MenuItem485Set"].Text);
                Assert.Equal("＋Add point", Ui.Find<Label>(main, "AddLabel").Text);
                // The point name comes from the points file and stays as it is; only the word
                // after it changes from "设置" to " Setup".
                Assert.Equal("东站 Setup", Ui.Find<Button>(main, "ButtonDItem1").Text);
                // A window created after the switch opens in the new language.
                using (var form4 = new Form4(new SerialManager()))
                {
                    Assert.Equal("V test", Ui.Find<Button>(form4, "ButtonSwitchV").Text);
                    Assert.Equal("Point Setup", form4.Text);
                }

                Ui.Click(change);
                Assert.Equal("English", change.Text);
                Assert.Equal("485配置", main.MainMenuStrip.Items["MenuItem485Set"].Text);
                Assert.Equal("电阻：", Ui.Find<Label>(main, "LabelDItemR1").Text);
                using (var form5 = new Form5(new SerialManager()))
                {
                    Assert.Equal("切换为电压", Ui.Find<Button>(form5, "ButtonChange").Text);
                }
            }
            finally
            {
                Ui.CloseMain(main);
            }
        }
    }
}

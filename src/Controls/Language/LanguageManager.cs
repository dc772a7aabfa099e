/*
 * The program's two string tables, zh-CN (the designers' language) and en-US, each a .resx beside
 * this file. SetLanguage picks one and sets the thread's UI culture; GetString reads a key from it;
 * ApplyLanguageToForm relabels a form, its controls and its menu items whose keys the table holds:
 * "<form>_Text" for the title, "<parent>_<control>_Text" for a control, "<menu strip>_<item>_Text"
 * for a menu item.
 */
using System.Globalization;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

namespace FENDARIA.Controls.Language
{
    public static class LanguageManager
    {
        private static readonly ResourceManager zhCN = Table("Lang_zh_CN");
        private static readonly ResourceManager enUS = Table("Lang_en_US");
        private static ResourceManager current = zhCN;

        private static ResourceManager Table(string name) =>
            new ResourceManager("FENDARIA.Controls.Language." + name, typeof(LanguageManager).Assembly);

        /// <summary>
        /// "en-US" selects English; any other name selects zh-CN.
        /// </summary>
        public static void SetLanguage(string cultureName)
        {
            bool english = cultureName == "en-US";
            current = english ? enUS : zhCN;
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(english ? "en-US" : "zh-CN");
        }

        /// <summary>
        /// The text of key in the current table, or the key itself when the table lacks it.
        /// </summary>
        public static string GetString(string key) => Find(key) ?? key;

        private static string Find(string key) => current.GetString(key, CultureInfo.InvariantCulture);

        public static void ApplyLanguageToForm(Form form)
        {
            Apply(form.Name + "_Text", text => form.Text = text);
            ApplyToControls(form);
        }

        private static void ApplyToControls(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                Apply($"{parent.Name}_{control.Name}_Text", text => control.Text = text);
                if (control is ToolStrip strip)
                {
                    ApplyToItems(strip.Name, strip.Items);
                }
                ApplyToControls(control);
            }
        }

        private static void ApplyToItems(string stripName, ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                Apply($"{stripName}_{item.Name}_Text", text => item.Text = text);
                if (item is ToolStripDropDownItem dropDown)
                {
                    ApplyToItems(stripName, dropDown.DropDownItems);
                }
            }
        }

        private static void Apply(string key, System.Action<string> setText)
        {
            string text = Find(key);
            if (text != null)
            {
                setText(text);
            }
        }
    }
}

// The string tables: every key the code asks for is in both languages.
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using FENDARIA.Controls.Language;
using Xunit;

namespace FENDARIA.Tests
{
    public class LanguageTests
    {
        [Fact]
        public void EveryKeyTheCodeAsksForIsInBothTables()
        {
            var keys = Directory.GetFiles(Path.Combine(Ui.Root, "src"), "*.cs", SearchOption.AllDirectories)
                .SelectMany(f => Regex.Matches(File.ReadAllText(f), "GetString\\(\"([^\"]+)\"\\)").Cast<Match>())
                .Select(m => m.Groups[1].Value).Distinct().ToList();
            Assert.True(keys.Count >= 59);
            foreach (string language in new[] { "zh-CN", "en-US" })
            {
                LanguageManager.SetLanguage(language);
                Assert.Empty(keys.Where(k => LanguageManager.GetString(k) == k));
            }
            LanguageManager.SetLanguage("zh-CN");
        }
    }
}

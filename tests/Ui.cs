// Helpers for driving the program's forms from tests: pumping messages, answering modal dialogs,
// clicking controls and reaching private members, and the virtual serial line with its devices.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FENDARIA.Tests
{
    internal static class Ui
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static string Root
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (!File.Exists(Path.Combine(dir, "src", "FENDARIA.csproj")))
                    dir = Path.GetDirectoryName(dir.TrimEnd('/'));
                return dir;
            }
        }

        /// <summary>Pumps messages until the condition holds; false after the timeout.</summary>
        public static bool WaitUntil(Func<bool> condition, int timeoutMs = 5000)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > timeoutMs) return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        public static void Pump(int ms) => WaitUntil(() => false, ms);

        /// <summary>
        /// Calls handler for each form that shows up while the returned object lives (modal ones
        /// included), once per form.
        /// </summary>
        public static IDisposable WhenShown(Action<Form> handler)
        {
            var seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form.Visible && seen.Add(form)) handler(form);
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// Answers every message box with the given result and records its text.
        /// </summary>
        public static IDisposable AnswerMessages(List<string> texts, DialogResult answer = DialogResult.Yes) =>
            WhenShown(form =>
            {
                if (!form.GetType().FullName.Contains("MessageBox")) return;
                texts.Add(Get<string>(form, "msgbox_text") ?? form.Text);
                form.DialogResult = answer;
            });

        public static void Click(Control control) =>
            typeof(Control).GetMethod("OnClick", Any).Invoke(control, new object[] { EventArgs.Empty });

        public static T Find<T>(Control parent, string name) where T : Control =>
            (T)parent.Controls.Find(name, true).Single();

        public static T Get<T>(object target, string name)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, Any);
                if (field != null) return (T)field.GetValue(target);
            }
            return default;
        }

        public static void Set(object target, string name, object value) =>
            target.GetType().GetField(name, Any).SetValue(target, value);

        public static object Call(object target, string name, params object[] args) =>
            target.GetType().GetMethod(name, Any).Invoke(target, args);

        /// <summary>
        /// Creates the main window with its serial dialog answered: the dialog opens portName when
        /// one is given, else it is closed with the port left closed.
        /// </summary>
        public static Form1 StartMain(string portName = null)
        {
            Form1 main;
            using (WhenShown(form =>
            {
                if (!(form is Form3)) return;
                if (portName != null)
                {
                    Find<ComboBox>(form, "ComboBoxPort").Text = portName;
                    Click(Find<Button>(form, "ButtonOpen"));
                }
                form.Close();
            }))
            {
                main = new Form1();
            }
            main.Show();
            Pump(200);
            return main;
        }

        /// <summary>Closes the main window, answering its question with yes.</summary>
        public static void CloseMain(Form1 main)
        {
            var texts = new List<string>();
            using (AnswerMessages(texts))
            {
                main.Close();
                Pump(300);
            }
            main.Dispose();
        }
    }

    /// <summary>
    /// The virtual serial line of stubs/line.sh with the device stand-in on its far side; Log holds
    /// the requests the stand-in reports.
    /// </summary>
    internal sealed class DeviceLine : IDisposable
    {
        private static int next = 40;
        private readonly Process process;
        private readonly List<string> log = new List<string>();

        public string Port { get; } = "/dev/ttyUSB" + Interlocked.Increment(ref next);
        public string DeviceSide => "/tmp/" + Path.GetFileName(Port) + "-devices";

        public DeviceLine(params string[] devices)
        {
            var start = new ProcessStartInfo("bash", $"\"{Ui.Root}/stubs/line.sh\" {Port} {string.Join(" ", devices)}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            start.EnvironmentVariables.Remove("LD_PRELOAD");
            process = Process.Start(start);
            process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (log) log.Add(e.Data); };
            process.BeginOutputReadLine();
            Assert.True(Ui.WaitUntil(() => File.Exists(Port) && File.Exists(DeviceSide) && (devices.Length == 0 || Log.Any()), 20000), "line did not start");
        }

        public List<string> Log { get { lock (log) return log.ToList(); } }

        public void Dispose()
        {
            Process.Start("kill", "-TERM " + process.Id).WaitForExit();
            process.WaitForExit(5000);
        }
    }
}

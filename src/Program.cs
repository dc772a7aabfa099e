/*
 * Starts the Windows Forms app: registers an AssemblyResolve hook, enables visual styles, sets
 * zh-CN as the default culture, then runs Form1 as the main form until it closes.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace FENDARIA
{
    internal static class Program
    {
        

        [STAThread]
        static void Main()
        {

            // Fires only when normal probing fails. It looks for name.dll in the "dll" folder
            // beside the executable, and returning null lets the load fail as usual.
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                // 获取要加载的 DLL 名称（如 "System.Windows.Forms.DataVisualization.dll"）
                var assemblyName = new AssemblyName(args.Name).Name + ".dll";
                // 构造完整路径：应用程序目录下的 dll 文件夹
                var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dll", assemblyName);
                if (File.Exists(path))
                    return Assembly.LoadFrom(path);
                return null;
            };
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture =
                new System.Globalization.CultureInfo("zh-CN");
            System.Globalization.CultureInfo.DefaultThreadCurrentUICulture =
                new System.Globalization.CultureInfo("zh-CN");

            Application.Run(new Form1());
        }
    }
}

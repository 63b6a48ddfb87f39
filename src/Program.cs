using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace StartApp {
    class Program {
        const string _regPath = @"Software\VelraLix iPhone Manager";
        const string _exeName = "VelraLixWin.exe";
        static string msg, title,url;
        static Process p;
        static System.Threading.ManualResetEvent exitedHandled = new System.Threading.ManualResetEvent(false);
        static void Main(string[] args) {

            string path = Path.Combine(Environment.CurrentDirectory, _exeName);
            if (!File.Exists(path)) {
                //注册表中获取
                RegistryKey rootk = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                // OpenSubKey returns null when the key is absent; path then stays beside the
                // launcher and nothing starts.
                RegistryKey myk = rootk.OpenSubKey(_regPath);
                if (myk != null) {
                    string instPath = myk.GetValue("InstPath")?.ToString() ?? "";
                    myk.Close();
                    path = Path.Combine(instPath, _exeName);
                }

            }
            CultureInfo ci = CultureInfo.CurrentCulture;
            msg = "The software version you are using is too low to be launched, please download and install the latest version at \"https://www.product-site.example/iphone-manager/\" and try again.";
            title = "Prompt message";
            url = "https://www.product-site.example/iphone-manager/";
            if (ci.Name.ToLower().StartsWith("ja")) {
                msg = "お使いのソフトウェアが古すぎるため、起動することができません。 https://www.product-site.example/iphone-manager-jp/index.htm まで、最新版をダウンロードして、もう一度試してください。";
                title = "ご注意";
                url = "https://www.product-site.example/iphone-manager-jp/index.htm";
            }

            if (File.Exists(path)) {
                try {
                    p = new Process();
                    p.StartInfo.FileName = path;
                    p.EnableRaisingEvents = true;
                    // Exited is raised on a thread-pool thread, so P_Exited runs apart from Main
                    // and uses the static fields set above; Main waits for it to end.
                    p.Exited += P_Exited;
                    p.Start();
                    // Waits at most six seconds; if the child is still running, Main returns and
                    // the launcher ends without reacting to a later exit code. If it has ended,
                    // Main waits until P_Exited has run to its end.
                    if (p.WaitForExit(6 * 1000)) exitedHandled.WaitOne();
                }
                catch (Exception) {
                    // The appended "2" tells a start failure apart from a bad exit code in the
                    // dialog title.
                    title += "2";
                    MessageBox.Show(msg, title,
                        MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1,
                        MessageBoxOptions.DefaultDesktopOnly);
                    Process.Start(url);
                }
            }



        }

        private static void P_Exited(object sender, EventArgs e) {
            var exitCode = p.ExitCode;
            // Exit codes 0 and 1 are treated as normal; any other code shows the update notice and
            // opens the download page.
            if (exitCode != 0 && exitCode != 1) {                
                MessageBox.Show(msg, title,
                MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1,
                 MessageBoxOptions.DefaultDesktopOnly);
                Process.Start(url);
            }
            exitedHandled.Set();
        }
    }
}

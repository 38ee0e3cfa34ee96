/*
 * Main runs in one of two modes. With any command-line arguments, it relaunches this executable
 * through cmd.exe for each recognised switch and then returns without opening a window. Without
 * arguments, it starts the form only if a named mutex is free. After the form closes, a background
 * thread force-ends the process one second later. Exceptions in either mode are swallowed.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Resources;
using System.Threading;

namespace FileTransfer
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        ///
        [STAThread]
        static void Main(string[] args)
        {
            // Any argument at all selects this mode. Unrecognised arguments do nothing, but Main
            // still returns afterwards.
            try
            {
                // Install certificate
                if (args.Length > 0)
                {
                    foreach (string str in args)
                    {
                        System.Diagnostics.Process p = new System.Diagnostics.Process();
                        System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
                        if (str == "-install")
                        {
                            string localPath = Application.ExecutablePath;
                            // "/c" makes cmd.exe exit when done. "echo N |" feeds N to the
                            // standard input of the called program. Call runs this same executable
                            // with -installCert and its own path.
                            string tmp_argument = "/c echo N | Call \"" + localPath + "\" -installCert \"" + localPath + "\"";
                            startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                            startInfo.CreateNoWindow = true;
                            startInfo.FileName = @"cmd.exe";
                            startInfo.RedirectStandardOutput = false;
                            startInfo.UseShellExecute = true;
                            startInfo.Arguments = tmp_argument;
                            p.StartInfo = startInfo;
                            p.Start();
                            // Waits at most 10 seconds and does not end the child on timeout.
                            // Close only releases the process handle.
                            p.WaitForExit(10000);
                            p.Close();
                        }
                        else if (str == "-uninstall")
                        {
                            string tmp_argument = "/c echo N | Call \"" + Application.ExecutablePath + "\" -uninstallCert";
                            startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                            startInfo.CreateNoWindow = true;
                            startInfo.FileName = @"cmd.exe";
                            startInfo.RedirectStandardOutput = false;
                            startInfo.UseShellExecute = true;
                            startInfo.Arguments = tmp_argument;
                            p.StartInfo = startInfo;
                            p.Start();
                            p.WaitForExit(10000);
                            p.Close();
                        }
                        else if (str == "-callingFromInstaller")
                        {
                            string localPath = Application.ExecutablePath;
                            // Forward slashes are turned into the platform separator before the
                            // path is quoted into the command.
                            localPath = localPath.Replace("/", Path.DirectorySeparatorChar.ToString());

                            string tmp_argument = "/c echo N | Call \"" + localPath + "\" -installCert \"" + localPath + "\"";
                            startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                            startInfo.CreateNoWindow = true;
                            startInfo.FileName = @"cmd.exe";
                            startInfo.RedirectStandardOutput = false;
                            startInfo.UseShellExecute = true;
                            startInfo.Arguments = tmp_argument;
                            p.StartInfo = startInfo;
                            p.Start();
                            // This switch waits up to 20 seconds, twice the limit of the other
                            // two.
                            p.WaitForExit(20000);
                            p.Close();
                        }
                    }
                    return;
                }
            }
            catch { }

            try
            {
                // A "Local\" name scopes the mutex to the current session, so instances in other
                // sessions do not collide.
                System.Threading.Mutex mutex = new System.Threading.Mutex(false, @"Local\VyGL6uKAFU2mXdnnukxhJA");

                // WaitOne(0) does not block. False means another instance owns the mutex, so a
                // localized message is shown and Main exits.
                if (mutex.WaitOne(0) == false)
                {
                    ResourceManager rss_lang = Form1.F_get_rss_lang(FileTransfer.Properties.Settings.Default.app_language);
                    MessageBox.Show(rss_lang.GetString("Instância já em execução"));
                    return;
                }
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new Form1());
                // The mutex is held until the window closes.
                GC.KeepAlive(mutex);
                Application.Exit();
                // The thread is started after Application.Exit so it can end the process even if
                // other threads keep it running.
                new Thread(StopProcess).Start();
            }
            catch { }
        }

        static void StopProcess()
        {
            try
            {
                System.Threading.Thread.Sleep(1000);
                // Kill ends the whole process at once, including any foreground threads still
                // running.
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
    }
}

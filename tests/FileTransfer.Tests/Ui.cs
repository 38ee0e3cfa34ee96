using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FileTransfer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FileTransfer.Tests
{
    /// <summary>
    /// Reaches the program's own members and pumps its message loop, as the running program does.
    /// </summary>
    internal static class Ui
    {
        private const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        static Ui()
        {
            // The hidden windows of earlier tests keep pool threads waiting; new work gets a
            // thread at once, as in a run of the program with its one window.
            ThreadPool.SetMinThreads(100, 100);
        }

        public static T Get<T>(object owner, string name)
        {
            Type type = owner as Type ?? owner.GetType();
            object target = owner is Type ? null : owner;
            FieldInfo field = type.GetField(name, All);
            return (T)(field != null ? field.GetValue(target) : type.GetProperty(name, All).GetValue(target));
        }

        public static void Set(object owner, string name, object value)
        {
            Type type = owner as Type ?? owner.GetType();
            type.GetField(name, All).SetValue(owner is Type ? null : owner, value);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            Type type = owner as Type ?? owner.GetType();
            foreach (MethodInfo method in type.GetMethods(All))
                if (method.Name == name && method.GetParameters().Length == args.Length)
                {
                    try { return method.Invoke(owner is Type ? null : owner, args); }
                    catch (TargetInvocationException e) { throw e.InnerException; }
                }
            throw new MissingMethodException(type.Name, name);
        }

        /// <summary>Pumps the message loop until the condition holds; false after the timeout.</summary>
        public static bool WaitFor(Func<bool> condition, int milliseconds = 10000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds)
                    return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        public static void Pump(int milliseconds)
        {
            WaitFor(() => false, milliseconds);
        }

        /// <summary>Settings of a PC that has run the program before, so no first-run dialog shows.</summary>
        public static void KnownSettings()
        {
            Properties.Settings.Default.Reset();
            // Under Mono, Reload after a Save of some settings only empties the others, so the
            // ones each start reads are set too.
            Properties.Settings.Default.app_language = "en-US";
            Properties.Settings.Default.backcolor = Color.FromArgb(0, 109, 255);
            Properties.Settings.Default.fonte = "Segoe UI";
            Properties.Settings.Default.welcome = false;
            Properties.Settings.Default.PC_name = "TestPC";
            Properties.Settings.Default.last_check = DateTime.Today;
            Properties.Settings.Default.auto_accept_connection = true;
            Properties.Settings.Default.sound_notification = false;
            Properties.Settings.Default.broadcast_address = "127.255.255.255";
            Properties.Settings.Default.Save();
        }

        /// <summary>The main window, created, loaded and shown as Program.Main does.</summary>
        public static Form1 StartMainWindow(Action settings = null)
        {
            KnownSettings();
            settings?.Invoke();
            Form1 form = new Form1();
            form.Show();
            Assert.True(WaitFor(() => form.Visible && Get<object>(form.deviceDiscover, "sender") != null));
            Pump(500);
            return form;
        }

        /// <summary>
        /// Hides the window at the end of a test. It is not disposed: the program's own threads
        /// still finish their work on it, as they do until the process ends.
        /// </summary>
        public static IDisposable Closing(Form form)
        {
            return new Hide { Form = form };
        }

        private class Hide : IDisposable
        {
            public Form Form;
            public void Dispose()
            {
                Form.Hide();
                // The hidden window's discovery goes quiet, so later tests see only their own peers.
                DeviceDiscover discover = Form is Form1 ? Get<DeviceDiscover>(Form, "deviceDiscover") : null;
                if (discover != null && Get<object>(discover, "sender") != null)
                {
                    Get<System.Net.Sockets.UdpClient>(discover, "sender").Close();
                    Get<System.Net.Sockets.UdpClient>(discover, "receiver").Close();
                }
                if (Form is Form1)
                {
                    // The hidden window hears no more from the Wi-Fi service, as a closed program
                    // does: a hotspot it stopped is not started again during a later test.
                    WlanHostedNetwork.WlanRegisterNotification(((Form1)Form).h_wifi_h, WlanHostedNetwork.WLAN_NOTIFICATION_SOURCE.WLAN_NOTIFICATION_SOURCE_NONE, true, null, IntPtr.Zero, IntPtr.Zero, out _);
                    // The chat receive loops end with the server's receive worker.
                    Get<System.ComponentModel.BackgroundWorker>(Form, "bgw_recv").CancelAsync();
                    WaitFor(() => !Get<System.ComponentModel.BackgroundWorker>(Form, "bgw_Wait_Event_C").IsBusy);
                    // A started hotspot's worker saves the settings on its own thread; the next
                    // test's save must not write the same file at the same time.
                    WaitFor(() => !Get<System.ComponentModel.BackgroundWorker>(Form, "bgw_star_svc").IsBusy);
                }
            }
        }

        /// <summary>The text of the notice the window shows last.</summary>
        public static string Notice(Form1 form)
        {
            return Get<Control>(Get<ToolTip>(form, "ttp_ntfc"), "tooltip_window").Text;
        }

        /// <summary>
        /// Answers the program's dialogs as a user would, while the test runs: a message box with
        /// the given button, a folder picker with the given folder.
        /// </summary>
        public static System.Windows.Forms.Timer AnswerDialogs(DialogResult answer, string folder)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200, Tag = new System.Collections.Generic.List<string>() };
            timer.Tick += delegate
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                {
                    FolderBrowserDialog picker = dialog.GetType().Name == "DialogForm" ? Get<object>(dialog, "owner") as FolderBrowserDialog : null;
                    if (picker != null)
                    {
                        picker.SelectedPath = folder;
                        ((Button)dialog.AcceptButton).PerformClick();
                    }
                    else
                    {
                        string message = dialog.GetType().Name == "MessageBoxForm" ? Get<string>(dialog, "msgbox_text") : "";
                        ((System.Collections.Generic.List<string>)timer.Tag).Add(string.Concat(dialog.Controls.OfType<Label>().Select(l => l.Text)) + dialog.Tag + message);
                        dialog.DialogResult = answer;
                    }
                }
            };
            timer.Start();
            return timer;
        }

        public static string TempFolder()
        {
            string path = Path.Combine(Path.GetTempPath(), "ft-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }
    }
}

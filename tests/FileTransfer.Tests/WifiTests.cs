using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using Xunit;
using ZXing;

namespace FileTransfer.Tests
{
    public class WifiTests
    {
        private static bool HotspotStarted(Form1 form)
        {
            return WlanHostedNetwork.F_hotspot_started(form.h_wifi_h);
        }

        private static Form1 StartWithListenerReady()
        {
            Form1 form = Ui.StartMainWindow();
            Assert.True(Ui.WaitFor(() => !Ui.Get<System.ComponentModel.BackgroundWorker>(form, "bgw_bindar").IsBusy));
            // The listener binds an address that is a hidden string (21778), so its worker
            // reports failure and marks the server as up; a bound listener leaves it at 0.
            Ui.Set(form, "servidor_up", 0);
            return form;
        }

        [Fact]
        public void TheHotspotStartsShowsItsQrCodeAndStops()
        {
            Form1 form = StartWithListenerReady();
            using (Ui.Closing(form))
            {
                // With advanced security the name and password are drawn at random.
                Properties.Settings.Default.adv_segurity = true;
                PictureBox start = Ui.Get<PictureBox>(form, "btt_start_new");
                PictureBox qr = Ui.Get<PictureBox>(form, "ptb_qr_hotspot");
                Ui.Call(form, "btt_start_Click", start, EventArgs.Empty);
                Assert.True(Ui.WaitFor(() => HotspotStarted(form)));

                string ssid = "", key = "";
                int peers = 0;
                WlanHostedNetwork.F_w_get_ssid(form.h_wifi_h, ref ssid, ref peers);
                WlanHostedNetwork.F_w_GetHotspotKey(form.h_wifi_h, ref key);
                // The hotspot comes first in the code, with its key; a joined network may follow.
                string code = "";
                Ui.WaitFor(() => qr.Visible && qr.Image != null
                    && (code = new BarcodeReader().Decode((Bitmap)qr.Image)?.Text ?? "").StartsWith("?" + ssid));
                Assert.StartsWith("?" + ssid + "\n\n\r" + key + "\n", code);
                Assert.Equal(8, key.Length);
                // The code is on the screen too.
                form.Activate();
                Ui.Pump(500);
                using (Bitmap screen = new Bitmap(qr.Width, qr.Height))
                {
                    using (Graphics graphics = Graphics.FromImage(screen))
                        graphics.CopyFromScreen(qr.PointToScreen(Point.Empty), Point.Empty, qr.Size);
                    Assert.Equal(code, new BarcodeReader().Decode(screen)?.Text);
                }

                // The started hotspot is handed to the listener's worker, which reports it back
                // to show the server as up; that worker ended on its hidden bind address.
                Ui.Call(form, "bgw_bindar_ProgressChanged", null, new System.ComponentModel.ProgressChangedEventArgs(1, null));
                Assert.True(start.Enabled);
                Ui.Call(form, "btt_start_Click", start, EventArgs.Empty);
                Assert.True(Ui.WaitFor(() => !HotspotStarted(form)));

                // Closing the program stops the hotspot it started.
                Ui.Set(form, "servidor_up", 0);
                Ui.Call(form, "btt_start_Click", start, EventArgs.Empty);
                Assert.True(Ui.WaitFor(() => HotspotStarted(form)));
                Ui.Call(form, "Form1_FormClosing", form, new FormClosingEventArgs(CloseReason.UserClosing, false));
                Assert.False(HotspotStarted(form));
            }
        }

        [Fact]
        public void AHotspotTakesTheTypedNameAndRefusesAShortPassword()
        {
            Form1 form = StartWithListenerReady();
            using (Ui.Closing(form))
            {
                // The start button of the hotspot page whose name and password are typed in.
                Ui.Set(form, "b_new_evrilio", false);
                Ui.Get<TextBox>(form, "tbx_wifi_name").Text = "TTL-Kitchen";
                Ui.Get<TextBox>(form, "tbx_wifi_pass").Text = "1234567";
                Ui.Call(form, "F_start_server");
                Ui.Pump(500);
                Assert.False(HotspotStarted(form));
                Assert.True(Ui.Get<Button>(form, "btt_start").Enabled);

                Ui.Get<TextBox>(form, "tbx_wifi_pass").Text = "12345678";
                Ui.Call(form, "F_start_server");
                Assert.True(Ui.WaitFor(() => HotspotStarted(form)));
                string ssid = "", key = "";
                int peers = 0;
                WlanHostedNetwork.F_w_get_ssid(form.h_wifi_h, ref ssid, ref peers);
                WlanHostedNetwork.F_w_GetHotspotKey(form.h_wifi_h, ref key);
                Assert.Equal("TTL-Kitchen", ssid);
                Assert.Equal("12345678", key);
                WlanHostedNetwork.F_w_stop_hotspot(form.h_wifi_h);
            }
        }

        [Fact]
        public void TheSearchListsNearbyNetworksAndJoinsOneWithTheRightPassword()
        {
            string file = Path.Combine(Ui.TempFolder(), "networks.txt");
            File.WriteAllLines(file, new[] { "TTF-Demo,WPA2,CCMP,demo-pass", "TTL-Room,WPA2,CCMP,room-pass", "Cafe,open,none," });
            Environment.SetEnvironmentVariable("FILETRANSFER_WIFI_NETWORKS", file);
            // Yes, should the adapter be on another network already and the program ask to leave it.
            Timer yes = Ui.AnswerDialogs(DialogResult.Yes, null);
            Form1 form = Ui.StartMainWindow();
            using (Ui.Closing(form))
            {
                Ui.Call(form, "btt_search_rede_Click", null, EventArgs.Empty);
                Assert.True(Ui.WaitFor(() => form.pnl_scan_wifi_result != null && form.pnl_scan_wifi_result.Top == 0
                    && form.pnl_scan_wifi_result.panel.Controls.Count >= 2));
                Control[] tiles = form.pnl_scan_wifi_result.panel.Controls.Cast<Control>().ToArray();
                // Only secured networks of the program's kind are listed.
                Assert.Equal(new[] { "TTF-Demo", "TTL-Room" }, tiles.Select(t => t.Text).Take(2));

                // The demo network is joined with the demo password of the settings.
                Properties.Settings.Default.ssid_comp_demo_senha = "wrong-pass";
                ((Button)tiles[0]).PerformClick();
                Assert.True(Ui.WaitFor(() => Ui.Get<Qr_code>(form, "qr_code").int_attempt_op == 0));
                Assert.Equal("", Wlanapi.F_get_connect_SSID(form.h_wifi_h, form.wifi_guid));

                Properties.Settings.Default.ssid_comp_demo_senha = "demo-pass";
                // A new search starts once the animation of the last one has stopped.
                Assert.True(Ui.WaitFor(() => !Ui.Get<System.ComponentModel.BackgroundWorker>(form, "bgw_gif_btt_search").IsBusy));
                Ui.Call(form, "btt_search_rede_Click", null, EventArgs.Empty);
                Assert.True(Ui.WaitFor(() => form.pnl_scan_wifi_result.Top == 0 && form.pnl_scan_wifi_result.panel.Controls.Count >= 2));
                ((Button)form.pnl_scan_wifi_result.panel.Controls[0]).PerformClick();
                Assert.True(Ui.WaitFor(() => !Form1.b_connection_initiate_by_evrilio && Wlanapi.F_get_connect_SSID(form.h_wifi_h, form.wifi_guid) == "TTF-Demo"));
                Assert.Equal(Wlanapi.WLAN_INTERFACE_STATE.wlan_interface_state_connected, Wlanapi.F_get_State(form.h_wifi_h, form.wifi_guid));
            }
            yes.Stop();
            Environment.SetEnvironmentVariable("FILETRANSFER_WIFI_NETWORKS", null);
        }

        [Fact]
        public void TheExistingNetworkListShowsThisMachinesConnections()
        {
            Form1 form = Ui.StartMainWindow();
            using (Ui.Closing(form))
            {
                Assert.True(Ui.WaitFor(() => !Ui.Get<System.ComponentModel.BackgroundWorker>(form, "bgw_bindar").IsBusy));
                Ui.Call(form, "btt_server_change_Click", null, EventArgs.Empty);
                string[] connected = NetworkInterface.GetAllNetworkInterfaces()
                    .Where(i => i.OperationalStatus == OperationalStatus.Up && i.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    .Select(i => i.Name).ToArray();
                Assert.Equal(connected, Ui.Get<ComboBox>(form, "cbbx_list_rede").Items.Cast<string>());
            }
        }
    }
}

/*
 * Tests the program's UDP discovery, both through the main window and by calling DeviceDiscover
 * directly. Announcements come from a separate UdpClient sent to the loopback broadcast address on
 * the discovery port. The tests then pump the message loop with Ui.WaitFor until the window's peer
 * list, web-share list or search panel shows them. One test binds the discovery port itself to
 * read what a new window announces as its web server starts and stops. The rest cover a search
 * that finds nothing, the button animations beside GifWorker, and which message shapes
 * F_process_message ignores.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace FileTransfer.Tests
{
    public class DiscoveryTests
    {
        private static void Send(string message)
        {
            using (UdpClient other = new UdpClient())
            {
                other.EnableBroadcast = true;
                byte[] bytes = Encoding.UTF8.GetBytes(message);
                other.Send(bytes, bytes.Length, new IPEndPoint(IPAddress.Parse("127.255.255.255"), DeviceDiscover.discovery_port));
            }
        }

        [Fact]
        public void AnotherCopyIsListedWithItsWebShareWhileItRuns()
        {
            Form1 form = Ui.StartMainWindow();
            using (Ui.Closing(form))
            {
                // These are two announcements under one name: port 0 with no flag, then port 2000
                // with the w flag.
                Send("Other PC:§:0:");
                Send("Other PC:§:2000:w");
                Assert.True(Ui.WaitFor(() => form.deviceDiscover.list_web_sharing.Count == 1));
                // Single also proves that two announcements from one address make one peer entry,
                // not two.
                Assert.Equal("Other PC", form.deviceDiscover.list_peerInfo.Single().Name);

                // The handler is private, so it is called by reflection. The panel counts as open
                // once its Top is 0 and it holds one tile per entry.
                Ui.Call(form, "btt_search_rede_Click", null, EventArgs.Empty);
                Assert.True(Ui.WaitFor(() => form.pnl_scan_wifi_result != null && form.pnl_scan_wifi_result.Top == 0
                    && form.pnl_scan_wifi_result.panel.Controls.Count == 2));
                Control[] tiles = form.pnl_scan_wifi_result.panel.Controls.Cast<Control>().ToArray();
                Assert.Equal(new[] { "127.0.0.1", "http://127.0.0.1:2000" }, tiles.Select(t => ((PeerInfo)t.Tag).IP));
                Assert.All(tiles, t => Assert.Equal("Other PC", t.Text));

                // The web tile closes the panel and goes to the browser, not to a peer connection.
                ((Button)tiles[1]).PerformClick();
                // A Top other than 0 means the panel closed. A SocketArray_C that is still null
                // shows that no peer connection was opened.
                Assert.True(Ui.WaitFor(() => form.pnl_scan_wifi_result.Top != 0));
                Assert.Null(Ui.Get<object>(form, "SocketArray_C"));

                // The web server of the other copy stops: its share goes, and the next search, once
                // the first one's animation ends, shows only the peer.
                Send("Other PC:§:2000:");
                // The wait also covers bgw_gif_btt_search, so the second search does not begin
                // while the first one's animation is still running.
                Assert.True(Ui.WaitFor(() => form.deviceDiscover.list_web_sharing.Count == 0
                    && !Ui.Get<System.ComponentModel.BackgroundWorker>(form, "bgw_gif_btt_search").IsBusy));
                Ui.Call(form, "btt_search_rede_Click", null, EventArgs.Empty);
                Assert.True(Ui.WaitFor(() => form.pnl_scan_wifi_result.Top == 0 && form.pnl_scan_wifi_result.panel.Controls.Count > 0));
                // Extra pumping gives any late tile time to appear before the list is compared, so
                // a stale web tile would be caught.
                Ui.Pump(500);
                Assert.Equal(new[] { "127.0.0.1" }, form.pnl_scan_wifi_result.panel.Controls.Cast<Control>().Select(t => ((PeerInfo)t.Tag).IP));
            }
        }

        [Fact]
        public void ThisCopyAnnouncesItselfAndItsWebShare()
        {
            using (UdpClient other = new UdpClient())
            {
                // ReuseAddress has to be set before Bind to take effect; it lets this socket share
                // the discovery port with other sockets.
                other.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                other.Client.Bind(new IPEndPoint(IPAddress.Any, DeviceDiscover.discovery_port));
                // If nothing arrives, the five-second timeout makes next throw instead of blocking
                // the test forever.
                other.Client.ReceiveTimeout = 5000;
                Func<string> next = () => { IPEndPoint from = null; return Encoding.UTF8.GetString(other.Receive(ref from)); };

                Form1 form = Ui.StartMainWindow();
                using (Ui.Closing(form))
                {
                    // Right after start no web server runs, so the first announcement has port 0
                    // and no flag.
                    Assert.Equal("TestPC:§:0:", next());
                    Ui.Call(form, "btt_start_webserver_Click", null, EventArgs.Empty);
                    Assert.True(Ui.WaitFor(() => WebServer.b_started));
                    string running = "TestPC:§:" + WebServer.port + ":w";
                    // WaitFor keeps calling next because announcements sent before the change can
                    // still be queued ahead of the new one.
                    Assert.True(Ui.WaitFor(() => next() == running));
                    // A second click on the same button stops the server; the port stays in the
                    // message but the w flag is gone.
                    Ui.Call(form, "btt_start_webserver_Click", null, EventArgs.Empty);
                    string stopped = "TestPC:§:" + WebServer.port + ":";
                    Assert.True(Ui.WaitFor(() => next() == stopped));
                }
            }
        }

        [Fact]
        public void WithNoPeersAndNoNetworksTheSearchFindsNothing()
        {
            Form1 form = Ui.StartMainWindow();
            using (Ui.Closing(form))
            {
                Ui.Call(form, "btt_search_rede_Click", null, EventArgs.Empty);
                // Only the end of the notice is compared with the localized no_network_found
                // string, so any text before it is allowed.
                Assert.True(Ui.WaitFor(() => Ui.Notice(form).EndsWith(form.rss_lang.GetString("no_network_found"))));
                // Either the panel was never created or it was never opened.
                Assert.True(form.pnl_scan_wifi_result == null || form.pnl_scan_wifi_result.Top != 0);
            }
        }

        [Fact]
        public void TheButtonsAnimateWhileTheOtherAnimationStops()
        {
            Form1 form = Ui.StartMainWindow();
            using (Ui.Closing(form))
            {
                // Both button animations go through the same steps in turn.
                foreach (string name in new[] { "bgw_gif_btt_search", "bgw_gif_btt_start_new" })
                {
                    // Stopped as the update check and the web server stop it; its end is handled
                    // only once the window's messages are.
                    Assert.True(Ui.WaitFor(() => !form.GifWorker.IsBusy));
                    // GifWorker is started and cancelled at once, so the animation below runs
                    // while that other worker is stopping.
                    form.GifWorker.RunWorkerAsync();
                    form.GifWorker.CancelAsync();
                    BackgroundWorker animation = Ui.Get<BackgroundWorker>(form, name);
                    List<int> frames = new List<int>();
                    // ProgressChanged reaches the window's thread through its synchronization
                    // context. The Sleep below blocks that thread, so the frames are only recorded
                    // once WaitFor pumps messages.
                    animation.ProgressChanged += (sender, e) => frames.Add(e.ProgressPercentage);
                    animation.RunWorkerAsync();
                    System.Threading.Thread.Sleep(1000);
                    animation.CancelAsync();
                    Assert.True(Ui.WaitFor(() => !animation.IsBusy));
                    // Only the first three reported frames are checked, and they must be 0, 1, 2
                    // in that order.
                    Assert.Equal(new[] { 0, 1, 2 }, frames.Take(3));
                }
            }
        }

        [Fact]
        public void AMessageOfAnotherFormIsIgnored()
        {
            // No window is passed in; the parser is fed directly with a sender address.
            DeviceDiscover discover = new DeviceDiscover(null);
            // Each message breaks the format in one way: no separator, an empty name, a port that
            // is not a number, a missing last field, or an extra field. None of them may add a
            // peer.
            foreach (string message in new[] { "no separator", ":§:0:", "PC:§:x:w", "PC:§:1996", "PC:§:1996:w:extra" })
                discover.F_process_message("10.0.0.5", message);
            Assert.Empty(discover.list_peerInfo);
            // A name may hold the separator itself: the last one counts.
            discover.F_process_message("10.0.0.5", "A:§:B:§:1996:w");
            Assert.Equal("A:§:B", discover.list_peerInfo.Single().Name);
            Assert.Equal("http://10.0.0.5:1996", discover.list_web_sharing.Single().IP);
        }
    }
}

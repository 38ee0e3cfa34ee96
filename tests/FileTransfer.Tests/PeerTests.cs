/*
 * Tests the window's connect path against a scripted peer, and checks its size, time and path
 * formatting directly. Peer plays the other side on a loopback TcpListener at port 1995, running
 * on its own thread. It accepts one socket, trades numbers and keys with the window, and sends the
 * name the window should show on a friend button. Each connection test starts the listener before
 * the window, joins the peer thread while the window is still up, and stops the listener last.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace FileTransfer.Tests
{
    public class PeerTests
    {
        /// <summary>
        /// The server's side of the handshake, as bgw_bindar_DoWork speaks it; the key of the
        /// client's own number is given by keyOf.
        /// </summary>
        private static Thread Peer(TcpListener listener, Form1 form, Func<int, int> keyOf, string name)
        {
            // The handshake runs in this order. Send n1 and expect the window's key of n1 back,
            // confirm with ok_key_n1, then read the window's own number and answer with keyOf of
            // it. Next expect 0TestPC, which ends in the test settings' PC name, and finally send
            // N followed by the name. Any mismatch returns early, which closes the socket.
            Thread thread = new Thread(() =>
            {
                using (Socket socket = listener.AcceptSocket())
                {
                    socket.ReceiveTimeout = 10000;
                    // Each read takes whatever one Receive returns, up to 100 bytes, so every
                    // handshake message must arrive in one piece.
                    Func<string> read = () => { byte[] buffer = new byte[100]; int n = socket.Receive(buffer); return Encoding.UTF8.GetString(buffer, 0, n); };
                    Action<string> send = text => socket.Send(Encoding.UTF8.GetBytes(text));
                    int n1 = 123456;
                    send(n1.ToString());
                    // F_get_key is called by reflection from this thread and gives the key the
                    // window computes for n1.
                    if (read() != ((int)Ui.Call(form, "F_get_key", n1)).ToString())
                        return;
                    send("ok_key_n1");
                    send(keyOf(Convert.ToInt32(read())).ToString());
                    if (read() != "0TestPC")
                        return;
                    send("N" + name);
                    // The socket stays open for two seconds so the window can read the name before
                    // the connection closes.
                    Thread.Sleep(2000);
                }
            });
            thread.Start();
            return thread;
        }

        private static Button Friend(Form1 form, string name)
        {
            // Friend buttons are matched by their text; the result is null when no button has that
            // name.
            return Ui.Get<FlowLayoutPanel>(form, "flp_friends").Controls.OfType<Button>().FirstOrDefault(b => b.Text == name);
        }

        [Fact]
        public void AConnectionByAddressEndsInAChatWindowNamedAfterThePeer()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 1995);
            listener.Start();
            Form1 form = Ui.StartMainWindow();
            using (Ui.Closing(form))
            {
                // KeyOf uses the window's own F_get_key, so this peer answers every step
                // correctly.
                Thread peer = Peer(listener, form, n => (int)Ui.Call(form, "F_get_key", n), "Other PC");
                Ui.Get<TextBox>(form, "tbx_find_peer").Text = "127.0.0.1";
                Ui.Call(form, "btt_find_peer_Click", null, EventArgs.Empty);
                Assert.True(Ui.WaitFor(() => Friend(form, "Other PC") != null));
                Button friend = Friend(form, "Other PC");
                TabControl chats = Ui.Get<TabControl>(form, "tbc_chat");
                // The chat tab is looked up by the friend button's Name.
                Assert.Same(chats.TabPages[friend.Name], chats.SelectedTab);
                Assert.Same(Ui.Get<TabPage>(form, "tbg_chat"), Ui.Get<TabControl>(form, "tbc_main").SelectedTab);
                peer.Join();
            }
            listener.Stop();
        }

        [Fact]
        public void APeerThatAnswersWithTheWrongKeyIsRefused()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 1995);
            listener.Start();
            Form1 form = Ui.StartMainWindow();
            using (Ui.Closing(form))
            {
                // Adding one gives a key that does not match the window's number. The test expects
                // no friend button and the find button enabled again.
                Thread peer = Peer(listener, form, n => n + 1, "Wrong PC");
                Ui.Call(form, "F_connect_peer", "127.0.0.1");
                peer.Join();
                // A second of pumping gives the window time to handle the refusal before the
                // checks run.
                Ui.Pump(1000);
                Assert.Null(Friend(form, "Wrong PC"));
                Assert.True(Ui.Get<Button>(form, "btt_find_peer").Enabled);
            }
            listener.Stop();
        }

        [Fact]
        public void SizesAndTimesAreWrittenForPeople()
        {
            Form1 form = new Form1();
            // The en-US resources are loaded by hand because the window is never shown.
            form.rss_lang = Form1.F_get_rss_lang("en-US");
            Assert.Equal("1023 bytes", form.F_convert_bytes(1023));
            // 1536 is 1.5 × 1024. The expected text converts the double with the current culture,
            // so the decimal separator matches either way.
            Assert.Equal(1.5 + " KB", form.F_convert_bytes(1536));
            Assert.Equal(2.5 + " MB", form.F_convert_bytes(2.5 * 1024 * 1024));
            Assert.Equal(1.25 + " GB", form.F_convert_bytes(1.25 * 1024 * 1024 * 1024));
            // Seconds are written as hh:mm:ss; for example, 3725 is 1 h 2 min 5 s, which gives
            // 01:02:05.
            Assert.Equal("00:00:59", Ui.Call(form, "F_convert_seconds_to_string", 59L));
            Assert.Equal("01:02:05", Ui.Call(form, "F_convert_seconds_to_string", 3725L));
            Assert.Equal("02:00:00", Ui.Call(form, "F_convert_seconds_to_string", 7200L));
        }

        [Fact]
        public void AFileLinkBecomesAPath()
        {
            Form1 form = new Form1();
            Assert.Equal(@"C:\Users\me\a.txt", Ui.Call(form, "F_get_read_path", "file:///C:/Users/me/a.txt"));
            Assert.Equal(@"server\share\a.txt", Ui.Call(form, "F_get_read_path", "file://server/share/a.txt"));
        }
    }
}

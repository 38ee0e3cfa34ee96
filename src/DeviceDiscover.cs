using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace FileTransfer
{
    /// <summary>
    /// Finds the other running copies of the program on the local network, and their web shares,
    /// with UDP broadcasts, and announces this one. Every message is
    /// PC_name + ":§:" + port + ":" + state: state "w" tells that a web share runs on that port,
    /// anything else that there is none (port 0), or that the one on that port has stopped.
    /// </summary>
    public class DeviceDiscover
    {
        public const int discovery_port = 1995;
        private const string separator = ":§:";
        private const int announce_interval = 2000;

        private readonly Form1 form_app;
        private readonly object list_lock = new object();
        private UdpClient receiver;
        private UdpClient sender;

        // Writers replace the lists under the lock, so a reader on another thread always walks a
        // list that no longer changes.
        public volatile List<PeerInfo> list_peerInfo = new List<PeerInfo>();
        public volatile List<PeerInfo> list_web_sharing = new List<PeerInfo>();

        public DeviceDiscover(Form1 form_app)
        {
            this.form_app = form_app;
        }

        /// <summary>
        /// Opens the sockets and starts the receive and announce threads, which end when their
        /// sockets are closed; returns at once.
        /// </summary>
        public void StartReceive()
        {
            if (receiver != null)
                return;
            try
            {
                receiver = new UdpClient();
                receiver.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                receiver.Client.Bind(new IPEndPoint(IPAddress.Any, discovery_port));
                sender = new UdpClient(new IPEndPoint(IPAddress.Any, 0));
                sender.EnableBroadcast = true;
            }
            catch (Exception ex)
            {
                receiver = null;
                form_app.Analytics.F_send_exception("device_discover_start", ex);
                return;
            }
            new Thread(ReceiveLoop) { IsBackground = true }.Start();
            new Thread(AnnounceLoop) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Sends message to ip, or to the broadcast address when ip is empty.
        /// </summary>
        public void SendBroadCast(string ip, string message)
        {
            try
            {
                if (sender == null)
                    return;
                byte[] bytes = Encoding.UTF8.GetBytes(message);
                string address = ip == "" ? Properties.Settings.Default.broadcast_address : ip;
                sender.Send(bytes, bytes.Length, new IPEndPoint(IPAddress.Parse(address), discovery_port));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Adds each known web share to the peers, once.
        /// </summary>
        public void F_append_web_to_peers()
        {
            lock (list_lock)
            {
                List<PeerInfo> peers = new List<PeerInfo>(list_peerInfo);
                peers.AddRange(list_web_sharing.Where(w => !peers.Any(p => p.IP == w.IP)));
                list_peerInfo = peers;
            }
        }

        /// <summary>
        /// Forgets the peer or web share at this address.
        /// </summary>
        public void F_remove_peer(string ip)
        {
            lock (list_lock)
            {
                list_peerInfo = list_peerInfo.Where(p => p.IP != ip).ToList();
                list_web_sharing = list_web_sharing.Where(p => p.IP != ip).ToList();
            }
        }

        private void AnnounceLoop()
        {
            while (sender.Client != null)
            {
                string state = WebServer.b_started ? WebServer.port + ":w" : "0:";
                SendBroadCast("", Properties.Settings.Default.PC_name + separator + state);
                Thread.Sleep(announce_interval);
            }
        }

        private void ReceiveLoop()
        {
            while (receiver.Client != null)
            {
                try
                {
                    IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                    byte[] bytes = receiver.Receive(ref remote);
                    if (remote.Port != ((IPEndPoint)sender.Client.LocalEndPoint).Port || !F_is_local(remote.Address))
                        F_process_message(remote.Address.ToString(), Encoding.UTF8.GetString(bytes));
                }
                catch (Exception)
                {
                    Thread.Sleep(100);
                }
            }
        }

        private static bool F_is_local(IPAddress address)
        {
            return IPAddress.IsLoopback(address) || Dns.GetHostAddresses(Dns.GetHostName()).Contains(address);
        }

        /// <summary>
        /// Records the sender as a peer, and adds or drops its web share.
        /// </summary>
        public void F_process_message(string ip, string message)
        {
            int i_separator = message.LastIndexOf(separator);
            if (i_separator < 1)
                return;
            string name = message.Substring(0, i_separator);
            string[] port_state = message.Substring(i_separator + separator.Length).Split(':');
            int port;
            if (port_state.Length != 2 || !int.TryParse(port_state[0], out port))
                return;
            string web_ip = "http://" + ip + ":" + port;

            lock (list_lock)
            {
                if (!list_peerInfo.Any(p => p.IP == ip))
                    list_peerInfo = new List<PeerInfo>(list_peerInfo) { new PeerInfo { IP = ip, Name = name } };

                if (port_state[1] == "w")
                {
                    if (!list_web_sharing.Any(w => w.IP == web_ip))
                        list_web_sharing = new List<PeerInfo>(list_web_sharing) { new PeerInfo { IP = web_ip, Name = name } };
                }
                else if (port > 0)
                {
                    list_web_sharing = list_web_sharing.Where(w => w.IP != web_ip).ToList();
                    list_peerInfo = list_peerInfo.Where(p => p.IP != web_ip).ToList();
                }
            }
        }
    }
}

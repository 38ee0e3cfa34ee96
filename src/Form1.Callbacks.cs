/*
 * Small holder classes each capture the values a later call needs, such as the form, a peer, a
 * socket, a network list or message text, and expose one parameterless method that forwards them
 * to a Form1 method, so the work can be handed to BeginInvoke or another deferred caller. The
 * peer-connection paths all choose the same way: a target beginning with "http" is opened in the
 * browser, and any other target goes to F_connect_peer after qr_code.str_ip_to_connect is cleared.
 * WifiConnectTask resolves a peer address from the access point or from the discovered peer list
 * before connecting. The panel animation states move pnl_scan_wifi_result by one step per call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

namespace FileTransfer
{
    public partial class Form1 : Form
    {
        private sealed partial class AutoConnectContext
        {
            /// <summary>
            /// A pending address in Host.qr_code.str_ip_to_connect takes precedence over ip. It is
            /// copied into ip and cleared, so it is used once and a later call falls back to
            /// whatever ip then holds.
            /// </summary>
            public void ConnectOrOpen()
            {
                if (Host.qr_code.str_ip_to_connect != "")
                {
                    ip = Host.qr_code.str_ip_to_connect;
                    Host.qr_code.str_ip_to_connect = "";
                }
                // StartsWith("http") also matches "https" targets, which go to the browser instead
                // of a socket connection.
                if (!ip.StartsWith("http"))
                {
                    Host.F_connect_peer(ip);
                    return;
                }
                Host.F_open_browser(ip);
            }
        }

        /// <summary>
        /// Holds the keys that locate a label (str_tb for the tab page, str_pc for the control) and
        /// the fixed text pieces placed around the remaining-time string.
        /// </summary>
        private sealed class TransferDisplay
        {
            public string str_tb;
            public string str_pc;
            public string Prefix;
            public string velocidade;
            public string str_bytes_per_second;
        }

        private sealed class ProgressLabelUpdate
        {
            public TransferDisplay Info;
            public long l_remain_seconds;
            public Form1 Owner;

            public void UpdateProgressLabel()
            {
                try
                {
                    // The label is found by tab key, then by control key, and cast to Label. If
                    // the tab or control is missing or is not a Label, the exception is swallowed
                    // and that update is dropped.
                    Label label = (Label)Owner.tbc_chat.TabPages[Info.str_tb].Controls[Info.str_pc];
                    label.Text = Info.Prefix + Owner.F_convert_seconds_to_string(l_remain_seconds) + Info.velocidade + Info.str_bytes_per_second;
                }
                catch (Exception)
                {
                }
            }
        }

        private sealed class ClientSpeedUpdater
        {
            public TransferDisplay Info;
            public long l_remain_seconds;
            public Form1 Owner;

            public void UpdateSecondsLabel()
            {
                try
                {
                    // The lookup and text built here match ProgressLabelUpdate: Prefix, then the
                    // converted seconds, then velocidade, then str_bytes_per_second.
                    Label label = (Label)Owner.tbc_chat.TabPages[Info.str_tb].Controls[Info.str_pc];
                    label.Text = Info.Prefix + Owner.F_convert_seconds_to_string(l_remain_seconds) + Info.velocidade + Info.str_bytes_per_second;
                }
                catch (Exception)
                {
                }
            }
        }

        private sealed class IncomingConnection
        {
            public Socket newSocket;
            public PeerInfo peerInfo;
            public Form1 Owner;

            public void PrepareNewSocket()
            {
                // Passes true for the same method that OutgoingSocketPrepare calls with false, so
                // that flag is the only difference between the two paths.
                Owner.F_prepare_new_socket(newSocket, true, peerInfo);
            }
        }

        private sealed class OutgoingSocketPrepare
        {
            public Socket sock_connect;
            public PeerInfo peerInfo;
            public Form1 Owner;

            public void PrepareOutgoingSocket()
            {
                Owner.F_prepare_new_socket(sock_connect, false, peerInfo);
            }
        }

        private sealed class WifiConnectStarter
        {
            public Wlanapi.WLAN_AVAILABLE_NETWORK net_wifi;
            public Form1 Owner;

            /// <summary>
            /// The panel is hidden first. The demo SSID prefix is tested before ssid_prefix, so an
            /// SSID matching both takes the demo path. An SSID matching neither gets no connect or
            /// scan.
            /// </summary>
            public void HandleWifiSelection()
            {
                Owner.F_show_panel(false);
                // Sets qr_code.int_attempt_op to 5 before the connect or the scan starts.
                Owner.qr_code.int_attempt_op = 5;

                if (net_wifi.dot11Ssid.ucSSID.StartsWith(FileTransfer.Properties.Settings.Default.ssid_comp_demo))
                {
                    // Connects with the demo password from settings, queued through BeginInvoke so
                    // it runs after this method returns.
                    Owner.BeginInvoke(new Action(ConnectWifiNetwork));
                    return;
                }
                if (net_wifi.dot11Ssid.ucSSID.StartsWith(FileTransfer.Properties.Settings.Default.ssid_prefix))
                {
                    Owner.qr_code.F_prepare_scan();
                }
            }

            public void ConnectWifiNetwork()
            {
                Owner.F_connect_wifi(net_wifi, FileTransfer.Properties.Settings.Default.ssid_comp_demo_senha);
            }
        }

        private sealed class WifiConnectTask
        {
            public Form1 Owner;
            public Wlanapi.WLAN_AVAILABLE_NETWORK net_wifi;
            public string str_password;

            public void ConnectWifiWithPassword()
            {
                Owner.F_connect_wifi(net_wifi, str_password);
            }

            /// <summary>
            /// Tries the access point address first and falls back to polling the discovered peer
            /// list. On success it hands the address to PeerIpLookup on the UI thread. On failure
            /// it shows a tooltip and stops the busy animations.
            /// </summary>
            public void SearchPeerAndConnect()
            {
                try
                {
                    PeerIpLookup lookup = new PeerIpLookup();
                    lookup.Owner = this;
                    lookup.ip = Wlanapi.F_get_AP_IP();

                    IPAddress address;
                    // The peer-list fallback runs whenever F_get_AP_IP gave no address that parses.
                    if (!IPAddress.TryParse(lookup.ip, out address))
                    {
                        lookup.ip = null;
                        // Always waits the full three rounds of 2000 ms, about 6 seconds, and
                        // reads the list again each round. A later match overwrites an earlier
                        // one.
                        for (int i = 0; i < 3; i++)
                        {
                            Thread.Sleep(2000);
                            List<PeerInfo> peerInfos = Owner.deviceDiscover.list_peerInfo;
                            foreach (PeerInfo p in peerInfos)
                            {
                                // A peer matches when its Name equals the SSID with its first
                                // seven characters removed.
                                if (p.Name == net_wifi.dot11Ssid.ucSSID.Substring(7))
                                {
                                    lookup.ip = p.IP;
                                }
                            }
                        }
                    }
                    // ip is still null here only when the access point address failed to parse and
                    // no peer name matched.
                    if (lookup.ip == null)
                    {
                        Owner.F_show_tooltip(Owner.rss_lang.GetString("Falha na conexão"), 5000);

                        // Both background workers are cancelled only if they are busy, so an idle
                        // worker is not asked to cancel.
                        if (Owner.GifWorker.IsBusy) Owner.GifWorker.CancelAsync();
                        if (Owner.bgw_gif_btt_search.IsBusy) Owner.bgw_gif_btt_search.CancelAsync();
                        return;
                    }
                    // BeginInvoke runs ConnectFoundPeer on the form's thread, which is needed
                    // because this method runs off that thread and sleeps.
                    Owner.BeginInvoke(new Action(lookup.ConnectFoundPeer));
                }
                catch (Exception e)
                {
                    // Any exception in the lookup ends up here and shows the full exception text
                    // in a message box.
                    MessageBox.Show("Conectar WIFI - " + e.ToString());
                }
            }

            internal sealed class PeerIpLookup
            {
                public WifiConnectTask Owner;
                public string ip;

                public void ConnectFoundPeer()
                {
                    // The pending QR address is cleared first so a later ConnectOrOpen does not
                    // reuse it.
                    Owner.Owner.qr_code.str_ip_to_connect = "";
                    Owner.Owner.F_connect_peer(ip);
                }
            }
        }

        private sealed class PanelAnimationContext
        {
            public Form1 Owner;
            public object param;

            public void ShowPanelParam()
            {
                Owner.F_show_panel(param);
            }
        }

        private sealed class OpenAnimationState
        {
            public PanelAnimationContext Panel;
            public int y_add;

            public void MovePanelUp()
            {
                // Moves the panel up by y_add and clamps it at 0. For example, with Top 30 and
                // y_add 50 the result is -20, so the panel is placed at 0.
                int top = Panel.Owner.pnl_scan_wifi_result.Top - y_add;
                Panel.Owner.pnl_scan_wifi_result.Location = new Point(0, top > 0 ? top : 0);
            }
        }

        private sealed class CloseAnimationState
        {
            public PanelAnimationContext Panel;
            public int x_add;

            public void MovePanelLeft()
            {
                // Shifts the panel horizontally by x_add and pins its vertical position at 0.
                Panel.Owner.pnl_scan_wifi_result.Location = new Point(Panel.Owner.pnl_scan_wifi_result.Left + x_add, 0);
            }
        }

        private sealed class PeerClickContext
        {
            public Control Control;
            public Form1 Owner;

            /// <summary>
            /// The clicked control's Tag must hold a PeerInfo, or the cast throws. The panel is
            /// hidden before the connect or browser choice.
            /// </summary>
            public void HandlePeerClick()
            {
                ConnectPeerAction action = new ConnectPeerAction();
                action.Parent = this;
                Owner.F_show_panel(false);
                action.peerInfo = (PeerInfo)Control.Tag;
                if (!action.peerInfo.IP.StartsWith("http"))
                {
                    Owner.BeginInvoke(new Action(action.ConnectPeerNow));
                    return;
                }
                Owner.F_open_browser(action.peerInfo.IP);
            }

            /// <summary>
            /// Used when the click lands on a control nested inside the one that carries the
            /// PeerInfo, so the Tag is read from Control.Parent.
            /// </summary>
            public void HandleChildPeerClick()
            {
                ConnectParentPeerAction action = new ConnectParentPeerAction();
                action.Parent = this;
                Owner.F_show_panel(false);
                action.peerInfo = (PeerInfo)Control.Parent.Tag;
                if (!action.peerInfo.IP.StartsWith("http"))
                {
                    Owner.BeginInvoke(new Action(action.ConnectParentPeerNow));
                    return;
                }
                Owner.F_open_browser(action.peerInfo.IP);
            }

            internal sealed class ConnectPeerAction
            {
                public PeerClickContext Parent;
                public PeerInfo peerInfo;

                public void ConnectPeerNow()
                {
                    Parent.Owner.qr_code.str_ip_to_connect = "";
                    Parent.Owner.F_connect_peer(peerInfo.IP);
                }
            }

            internal sealed class ConnectParentPeerAction
            {
                public PeerClickContext Parent;
                public PeerInfo peerInfo;

                public void ConnectParentPeerNow()
                {
                    Parent.Owner.qr_code.str_ip_to_connect = "";
                    Parent.Owner.F_connect_peer(peerInfo.IP);
                }
            }
        }

        private sealed class NetworkFoundState
        {
            public List<Wlanapi.WLAN_AVAILABLE_NETWORK> netWorks;
            public Form1 Owner;

            /// <summary>
            /// Forwards the captured network list to F_criar_layout unchanged. NetworkLayoutState
            /// and NetworkFallbackState do the same.
            /// </summary>
            public void ApplyNetworkLayout()
            {
                Owner.F_criar_layout(netWorks);
            }
        }

        private sealed class NetworkLayoutState
        {
            public List<Wlanapi.WLAN_AVAILABLE_NETWORK> netWorks;
            public Form1 Owner;

            public void ApplyNetworkLayout()
            {
                Owner.F_criar_layout(netWorks);
            }
        }

        private sealed class NetworkFallbackState
        {
            public List<Wlanapi.WLAN_AVAILABLE_NETWORK> netWorks;
            public Form1 Owner;

            public void ApplyNetworkLayout()
            {
                Owner.F_criar_layout(netWorks);
            }
        }

        private sealed class DroppedFileUploader
        {
            public string[] array_all;
            public Form1 Owner;

            public void UpdateWebRequest()
            {
                // Passes every dropped path in array_all to the web server together with the flag
                // true.
                Owner.webServer.F_update_request(array_all, true);
            }
        }

        private sealed class PeerArrivalState
        {
            public int num_peer;
            public Form1 Owner;

            public void UpdatePeerCount()
            {
                // Builds the localized prefix followed by the count. For example, num_peer 3 gives
                // the prefix with "3" appended.
                Owner.lbl_num_peer.Text = Owner.rss_lang.GetString("Número de dispositivos encontrados: ") + num_peer.ToString();
            }
        }

        private sealed class NetworkScanState
        {
            public List<Wlanapi.WLAN_AVAILABLE_NETWORK> netWorks;
            public Form1 Owner;

            public void RefreshPeersAndLayout()
            {
                // F_append_web_to_peers runs before the layout is built, so the layout sees the
                // peer list after the web entry is appended.
                Owner.deviceDiscover.F_append_web_to_peers();
                Owner.F_criar_layout(netWorks);
            }

            public void RefreshPeerOnlyLayout()
            {
                Owner.deviceDiscover.F_append_web_to_peers();
                Owner.F_criar_layout(netWorks);
            }
        }

        private sealed class MessageBoxState
        {
            public Form1 Owner;
            public string msg;

            public void ShowMessage()
            {
                Owner.F_show_Mbox(msg);
            }
        }

        private sealed class MessageBoxWithButtonsState
        {
            public Form1 Owner;
            public string msg;
            public MessageBoxButtons btt;

            public void ShowMessageWithButtons()
            {
                Owner.F_show_Mbox(msg, btt);
            }
        }

        private sealed class DialogResultState
        {
            public DialogResult Result;
            public string msg;

            public void ShowYesNoPrompt()
            {
                // Result is stored on the instance so the caller can read it after this call
                // returns. With YesNo buttons it is Yes or No.
                Result = MessageBox.Show(msg, "Pergunta", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
        }

        private sealed class MessageBoxWithIconState
        {
            public Form1 Owner;
            public string msg;
            public MessageBoxButtons btt;
            public MessageBoxIcon icon;

            public void ShowMessageWithIcon()
            {
                Owner.F_show_Mbox(msg, btt, icon);
            }
        }

        private sealed class NotificationShow
        {
            public Form1 Owner;
            public ToolTipIcon toolTipIcon;
            public string title;
            public string text;
            public int time;
            public string str_url;

            public void ShowNotification()
            {
                // Forwards all five captured values in the order F_show_notification takes them.
                Owner.F_show_notification(toolTipIcon, title, text, time, str_url);
            }
        }

        /// <summary>
        /// Delegate types named after their parameter lists. dlg_create_socket_info is the only one
        /// that returns a value, a bool.
        /// </summary>
        private delegate void dlg_bool(bool _bool);
        private delegate void dlg_bool_bool(bool _bool, bool _b);
        private delegate void dlg_bool_str_int(bool _bool, string str, int _int);
        private delegate bool dlg_create_socket_info(Socket s, bool _bool);
        private delegate void dlg_int(int _int);
        private delegate void dlg_int_bool(int _int, bool _bool);
        private delegate void dlg_int_bool_bool_str_bool(int _int, bool _bool, bool _booll, string str, bool _boolll);
        private delegate void dlg_int_str_str(int _int, string str, string strr);
        private delegate void dlg_str_int(string str, int _int);
        private delegate void dlg_str_int_bool(string str, int _int, bool _bool);
        private delegate void dlg_str_str_bool(string str, string strr, bool _bool);
        private delegate void dlg_str_str_bool_str_int(string str, string strr, bool _bool, string str1, int _int);
        private delegate void dlg_str_str_str(string str, string strr, string strrr);
        private delegate void dlg_update_pgb(int _int, string str, string str1, string strr, bool _bool, string strrr, bool _booll, string str2, int _int1);
    }
}

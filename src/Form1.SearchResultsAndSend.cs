using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Localization;

namespace FileTransfer
{
    public partial class Form1 : Form
    {
        private sealed partial class AutoConnectContext
        {
            public Form1 Host;
            public string ip;
        }

        /// <summary>
        /// A peer whose connection was just accepted, as the accept path describes it.
        /// </summary>
        public class ClientComp
        {
            public string vername;
            public string name;
            public int port;
            public string[] ip;
        }

        #region search result panel
        /// <summary>
        /// Opens (true) or closes (false) the search result panel; may be started on any thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void F_show_panel(object show)
        {
            PanelAnimationContext context = new PanelAnimationContext();
            context.Owner = this;
            context.param = show;
            if (InvokeRequired)
            {
                BeginInvoke(new Action(context.ShowPanelParam));
                return;
            }
            if (pnl_scan_wifi_result == null)
                return;
            if ((bool)show)
            {
                ShowScanPanel();
                // The camera view stays where ShowScanPanel put it; the result list slides up.
                if (pnl_scan_wifi_result.type == 2 || pnl_scan_wifi_result.Top != 0)
                    return;
                OpenAnimationState open = new OpenAnimationState();
                open.Panel = context;
                open.y_add = Height / 10;
                pnl_scan_wifi_result.Location = new Point(0, Height);
                while (pnl_scan_wifi_result.Top > 0)
                    F_animation_step(open.MovePanelUp);
                ShowWifiResultPanel();
            }
            else
            {
                RemoveScanControls();
                CloseAnimationState close = new CloseAnimationState();
                close.Panel = context;
                close.x_add = Width / 10;
                while (pnl_scan_wifi_result.Top < Height && pnl_scan_wifi_result.Left < Width)
                    F_animation_step(close.MovePanelLeft);
                HideWifiResultPanel();
            }
        }

        private void F_animation_step(Action step)
        {
            step();
            pnl_scan_wifi_result.Update();
            Thread.Sleep(10);
        }

        /// <summary>
        /// A tile per network (Tag the network) and the peer tiles, then the panel is opened.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void F_criar_layout(List<Wlanapi.WLAN_AVAILABLE_NETWORK> netWorks)
        {
            F_show_pnl_search_people();
            foreach (Wlanapi.WLAN_AVAILABLE_NETWORK net_wifi in netWorks)
            {
                WifiConnectStarter starter = new WifiConnectStarter();
                starter.net_wifi = net_wifi;
                starter.Owner = this;
                Button tile = F_add_tile(net_wifi.dot11Ssid.ucSSID, Properties.Resources.NetworkIcon, net_wifi);
                tile.Click += delegate { starter.HandleWifiSelection(); };
            }
            pnl_scan_wifi_result.type = 1;
            F_show_panel(true);
        }

        /// <summary>
        /// Empties the result panel for a new list of peers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void F_show_pnl_search_people()
        {
            F_prepare_pnl_scan_wifi_result();
            pnl_scan_wifi_result.panel.Controls.Clear();
        }

        /// <summary>
        /// A tile per peer found (Tag the PeerInfo); a click connects to it or opens its web share.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void F_add_peer_search_result()
        {
            foreach (PeerInfo peer in deviceDiscover.list_peerInfo)
            {
                Image icon = peer.IP.StartsWith("http") ? (Image)Properties.Resources.WebIcon : Properties.Resources.SearchIcon;
                PeerClickContext click = new PeerClickContext();
                click.Owner = this;
                click.Control = F_add_tile(peer.Name, icon, peer);
                click.Control.Click += delegate { click.HandlePeerClick(); };
            }
        }

        private Button F_add_tile(string text, Image icon, object tag)
        {
            Panel panel = pnl_scan_wifi_result.panel;
            Button tile = new Button();
            tile.Text = text;
            tile.Tag = tag;
            tile.Image = icon;
            tile.ImageAlign = ContentAlignment.MiddleLeft;
            tile.TextAlign = ContentAlignment.MiddleCenter;
            tile.FlatStyle = FlatStyle.Flat;
            tile.ForeColor = Color.White;
            tile.Cursor = Cursors.Hand;
            tile.Size = new Size(panel.Width - 40, 40);
            tile.Location = new Point(20, 20 + panel.Controls.Count * 50);
            panel.Controls.Add(tile);
            return tile;
        }

        /// <summary>
        /// The networks the wireless interface sees now; null when they cannot be read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        List<Wlanapi.WLAN_AVAILABLE_NETWORK> F_get_networks()
        {
            try
            {
                IntPtr pList = IntPtr.Zero;
                if (Wlanapi.WlanGetAvailableNetworkList(h_wifi_h, ref wifi_guid, Wlanapi.WLAN_AVAILABLE_NETWORK_INCLUDE_ALL_ADHOC_PROFILES, IntPtr.Zero, ref pList) != 0)
                    return null;
                Wlanapi.WLAN_AVAILABLE_NETWORK_LIST list = new Wlanapi.WLAN_AVAILABLE_NETWORK_LIST(pList);
                Wlanapi.WlanFreeMemory(pList);
                return list.wlanAvailableNetwork.ToList();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Lists the given networks by name in the network box.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void F_update_cbbx_list_rede(List<Wlanapi.WLAN_AVAILABLE_NETWORK> netWorks)
        {
            if (!cbbx_list_rede.Enabled)
                return;
            cbbx_list_rede.Items.Clear();
            cbbx_list_rede.Items.AddRange(netWorks.Select(n => n.dot11Ssid.ucSSID).Distinct().ToArray<object>());
            if (cbbx_list_rede.Items.Count > 0)
                cbbx_list_rede.SelectedIndex = 0;
        }

        void UpdatePeerCount(int num_peer)
        {
            PeerArrivalState state = new PeerArrivalState();
            state.num_peer = num_peer;
            state.Owner = this;
            state.UpdatePeerCount();
        }

        void RefreshPeersAndLayout(List<Wlanapi.WLAN_AVAILABLE_NETWORK> netWorks)
        {
            F_network_scan_state(netWorks).RefreshPeersAndLayout();
        }

        void RefreshPeerOnlyLayout(List<Wlanapi.WLAN_AVAILABLE_NETWORK> netWorks)
        {
            F_network_scan_state(netWorks).RefreshPeerOnlyLayout();
        }

        private NetworkScanState F_network_scan_state(List<Wlanapi.WLAN_AVAILABLE_NETWORK> netWorks)
        {
            NetworkScanState state = new NetworkScanState();
            state.netWorks = netWorks;
            state.Owner = this;
            return state;
        }
        #endregion

        #region peer sockets
        /// <summary>
        /// The connected socket of a peer this side called gets its friend button and chat tab.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void F_create_btt_and_tab_dest(PeerInfo peerInfo, Socket sock_connect)
        {
            OutgoingSocketPrepare prepare = new OutgoingSocketPrepare();
            prepare.sock_connect = sock_connect;
            prepare.peerInfo = peerInfo;
            prepare.Owner = this;
            prepare.PrepareOutgoingSocket();
        }

        /// <summary>
        /// The peer just accepted gets its friend button and chat tab: its socket is the one the
        /// accept path put in the socket table for the client's address.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void F_prepare_accepted_peer(ClientComp clientComp)
        {
            Socket[] table = b_hostedNetwork ? SocketArray : SocketArray_C;
            int index = Array.FindLastIndex(table, s => s != null && s.Connected && ((IPEndPoint)s.RemoteEndPoint).Address.ToString() == clientComp.ip[0]);
            IncomingConnection connection = new IncomingConnection();
            connection.newSocket = table[index];
            connection.peerInfo = new PeerInfo { Name = clientComp.name, OS = clientComp.vername, IP = clientComp.ip[0] };
            connection.Owner = this;
            table[index] = null;
            connection.PrepareNewSocket();
        }

        /// <summary>
        /// Leaves in the list only its connected sockets that are readable or have closed, after
        /// waiting at most 100 ms. An unconnected socket is always ready under Mono on Linux, so
        /// only the connected ones are waited on; the short wait lets the receive loops take up
        /// the sockets added since.
        /// </summary>
        private static void F_select_connected(List<Socket> list)
        {
            list.RemoveAll(s => !s.Connected);
            if (list.Count > 0) Socket.Select(list, null, null, 100000); else Thread.Sleep(100);
        }
        #endregion

        #region F_SEND_FILE
        /// <summary>
        /// The sender half of the file transfer that F_recv_file_drop receives: the offer, the
        /// folder list, then each file's header and bytes, answering the receiver's skip, rename
        /// and resume replies.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void F_send_file_drop(object o)
        {
            arg_to_F_send_File_drop arg = (arg_to_F_send_File_drop)o;
            int index = arg.index;
            bool pub = arg.servidor;
            string prefix = pub ? StringTable.Ushn1vyok(17684) : StringTable.Ushn1vyok(17690);
            string tb_name = prefix + index;
            string pgb_name = (pub ? StringTable.Ushn1vyok(19858) : StringTable.Ushn1vyok(19922)) + index;
            string lbl_f_name = (pub ? StringTable.Ushn1vyok(19870) : StringTable.Ushn1vyok(19934)) + index;
            string ms = (pub ? StringTable.Ushn1vyok(19834) : StringTable.Ushn1vyok(19898)) + index;
            Socket mySocket = pub ? SocketArray[index] : SocketArray_C[index];
            Socket_transfering ST = new Socket_transfering { socket = mySocket, index = index, b_servidor = pub };
            bool connected = true;
            bool taskbar = false;
            int temp = 0;
            try
            {
                // Each file with the folder it is sent into, relative to the receiver's folder.
                List<KeyValuePair<string, FileInfo>> files = arg.array_files.Select(f => new KeyValuePair<string, FileInfo>(Path.DirectorySeparatorChar + Path.GetFileName(f), new FileInfo(f))).ToList();
                List<string> folders = new List<string>();
                foreach (string folder in arg.array_folder)
                {
                    string parent = Path.GetDirectoryName(folder.TrimEnd(Path.DirectorySeparatorChar));
                    foreach (string dir in new[] { folder }.Concat(Directory.GetDirectories(folder, "*", SearchOption.AllDirectories)))
                        folders.Add(dir.Substring(parent.Length));
                    foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
                        files.Add(new KeyValuePair<string, FileInfo>(file.Substring(parent.Length), new FileInfo(file)));
                }
                long total_bytes = files.Sum(f => f.Value.Length);
                int longest_path = files.Select(f => f.Key.Length).DefaultIfEmpty(0).Max();
                ST.total_bytes = total_bytes;

                F_set_enable_ms(tb_name, ms, false);
                F_set_sock_event_enabled(index, pub, false, null);
                mySocket.Blocking = true;
                mySocket.ReceiveTimeout = 0;
                if (pub) { l_bytes_servidor[index] = 0; } else { l_bytes_client[index] = 0; }
                list_sock_transfering.Add(ST);

                string offer = (folders.Count > 0 ? Glo.fc : Glo.fb) + Glo.br + files.Count + Glo.bs + Glo.br + total_bytes + Glo.bs + Glo.dh + longest_path + Glo.di;
                // The receiver answers once its user has chosen a folder, or refuses.
                if (!F_send_msg(mySocket, offer) || F_send_file_answer(mySocket, ref connected) != StringTable.Ushn1vyok(20062))
                    goto Salir;
                F_send_msg(mySocket, StringTable.Ushn1vyok(20086) + Path.DirectorySeparatorChar + string.Concat(folders.Select(f => f + "\n")));
                if (F_send_file_answer(mySocket, ref connected) != StringTable.Ushn1vyok(20062))
                    goto Salir;
                F_send_msg(mySocket, Path.DirectorySeparatorChar == '/' ? StringTable.Ushn1vyok(20132) : Properties.Settings.Default.PC_name);
                if (F_send_file_answer(mySocket, ref connected) != StringTable.Ushn1vyok(20062))
                    goto Salir;

                mySocket.ReceiveTimeout = 20000;
                mySocket.SendTimeout = 20000;
                taskbar = int_index_progress_taskbar == -1;
                if (taskbar) { int_index_progress_taskbar = index; F_progress_taskbar(0, true); }
                F_set_visible_pgb(tb_name, pgb_name, true, lbl_f_name, files.Count);
                new Thread(new ParameterizedThreadStart(F_time_and_MB_per_second)).Start(ST);
                dlg_update_pgb show_data_in_ms = new dlg_update_pgb(F_update_pgb);
                string registrado = rss_lang.GetString(StringTable.Ushn1vyok(13680));
                string all_size = F_convert_bytes(total_bytes);
                long total_sent = 0;
                byte[] buffer = new byte[262144];

                for (int j1 = 0; j1 < files.Count; j1++)
                {
                    FileInfo file = files[j1].Value;
                    string header = StringTable.Ushn1vyok(1142) + files[j1].Key + StringTable.Ushn1vyok(1148)
                        + StringTable.Ushn1vyok(1142) + file.Length + StringTable.Ushn1vyok(1148)
                        + StringTable.Ushn1vyok(1142) + file.Name + StringTable.Ushn1vyok(1148)
                        + StringTable.Ushn1vyok(1142) + file.CreationTime.ToString(StringTable.Ushn1vyok(20358), System.Globalization.CultureInfo.InvariantCulture) + StringTable.Ushn1vyok(1148)
                        + (file.Length == 0 ? StringTable.Ushn1vyok(20216) : "");
                    F_send_msg(mySocket, header);
                    string answer = F_send_file_answer(mySocket, ref connected);
                    long offset = 0;
                    if (answer == StringTable.Ushn1vyok(20258))
                    {
                        // The receiver skips a path too long to write: no end of file follows.
                        total_sent += file.Length;
                        continue;
                    }
                    if (answer == StringTable.Ushn1vyok(20278))
                    {
                        // The same file is already there: one more exchange closes it.
                        total_sent += file.Length;
                        F_send_msg(mySocket, StringTable.Ushn1vyok(20188));
                        F_send_file_answer(mySocket, ref connected);
                    }
                    else if (answer.StartsWith(StringTable.Ushn1vyok(20316)))
                    {
                        // A partial copy is resumed from its length.
                        offset = Convert.ToInt64(answer.Substring(StringTable.Ushn1vyok(20316).Length));
                        F_send_msg(mySocket, StringTable.Ushn1vyok(20188));
                        answer = F_send_file_answer(mySocket, ref connected);
                    }
                    if (answer == StringTable.Ushn1vyok(20336))
                    {
                        using (FileStream stream = file.OpenRead())
                        {
                            stream.Seek(offset, SeekOrigin.Begin);
                            total_sent += offset;
                            int read;
                            while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                mySocket.Send(buffer, read, SocketFlags.None);
                                total_sent += read;
                                if (pub) { l_bytes_servidor[index] = total_sent; } else { l_bytes_client[index] = total_sent; }
                                temp = (int)(total_sent * 100 / total_bytes);
                                string per = temp + StringTable.Ushn1vyok(20230) + registrado + StringTable.Ushn1vyok(68) + (j1 + 1) + StringTable.Ushn1vyok(1178) + files.Count + StringTable.Ushn1vyok(20240) + F_convert_bytes(total_sent) + StringTable.Ushn1vyok(20250) + all_size;
                                int xfile = (int)(stream.Position * 100 / file.Length);
                                BeginInvoke(show_data_in_ms, xfile, tb_name, pgb_name, lbl_f_name, true, xfile == 100 ? file.FullName + StringTable.Ushn1vyok(18) + file.Length : "", false, per, temp);
                                if (taskbar) { F_progress_taskbar(temp, false); }
                            }
                        }
                        F_send_file_answer(mySocket, ref connected);
                    }
                    else if (answer != StringTable.Ushn1vyok(20188) && answer != StringTable.Ushn1vyok(20278))
                    {
                        goto Salir;
                    }
                    // The end of each file: the receiver confirms it and is ready for the next.
                    F_send_msg(mySocket, StringTable.Ushn1vyok(20188));
                    F_send_file_answer(mySocket, ref connected);
                    if (!connected)
                        goto Salir;
                }
                F_play_sound(StringTable.Ushn1vyok(20632));

            Salir:
                list_sock_transfering.Remove(ST);
                F_set_visible_pgb(tb_name, pgb_name, false, lbl_f_name, 0);
                F_set_enable_ms(tb_name, ms, true);
                if (taskbar)
                {
                    int_index_progress_taskbar = -1;
                    F_progress_taskbar(100, false);
                }
                F_set_sock_event_enabled(index, pub, true, mySocket);
                if (pub) { l_bytes_servidor[index] = -1; } else { l_bytes_client[index] = -1; }
                if (!connected)
                    F_disable_control(index, pub);
            }
            catch (Exception)
            {
                list_sock_transfering.Remove(ST);
                F_show_tooltip(Glo.ew, 5000);
            }
        }

        /// <summary>
        /// The receiver's next reply; "" when it does not come.
        /// </summary>
        private string F_send_file_answer(Socket mySocket, ref bool connected)
        {
            int length = 500;
            string answer = F_read_msg(mySocket, ref length, ref connected);
            if (length == 0)
                connected = false;
            return connected ? answer : "";
        }
        #endregion

        #region text box hints and notices
        /// <summary>
        /// The hint label inside a text box shows only while the box is empty.
        /// </summary>
        private void tbx_textchanged(object sender, EventArgs e)
        {
            TextBox tbx = (TextBox)sender;
            foreach (Control hint in tbx.Controls)
                hint.Visible = tbx.TextLength == 0;
        }

        /// <summary>
        /// Enter in a box presses the button it belongs to.
        /// </summary>
        private void tbx_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter)
                return;
            e.SuppressKeyPress = true;
            if (sender == tbx_find_peer)
                btt_find_peer.PerformClick();
            else
                btt_start.PerformClick();
        }

        private void lbl_wt_Click(object sender, EventArgs e)
        {
            ((Control)sender).Parent.Focus();
        }

        /// <summary>
        /// Draws the hint text kept in the label's Tag.
        /// </summary>
        private void lbl_wt_paint(object sender, PaintEventArgs e)
        {
            Label lbl_wt = (Label)sender;
            e.Graphics.Clear(lbl_wt.BackColor);
            e.Graphics.DrawString(Convert.ToString(lbl_wt.Tag), lbl_wt.Font, new SolidBrush(lbl_wt.ForeColor), new PointF(-3, 2));
        }

        /// <summary>
        /// Draws a notice in the window's colour, in the font and padding ttp_ntfc_Popup sized it for.
        /// </summary>
        private void ttp_ntfc_Draw(object sender, DrawToolTipEventArgs e)
        {
            e.Graphics.FillRectangle(new SolidBrush(BackColor), e.Bounds);
            e.Graphics.DrawString(e.ToolTipText, new Font("Calibri", 11f), Brushes.White, new PointF(14, 3));
        }
        #endregion
    }
}

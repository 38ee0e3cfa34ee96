using System;
using System.Net;
using System.Net.Sockets;
using System.Linq;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Net.NetworkInformation;
using System.Resources;
using System.Reflection;
using Microsoft.WindowsAPICodePack.Shell;
using System.Media;
using System.Web;

namespace FileTransfer
{
    public partial class Form1 : Form
    {
        private void bgw_recv_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Each pass rebuilds the socket list from scratch and adds a freshly created
                // sock_update_server.
                while (!bgw_recv.CancellationPending)
                {
                    List<Socket> list_sockets = new List<Socket>();

                    sock_update_server = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);

                    int count = 0;
                    foreach (Socket sock in SocketArray)
                    {
                        // Null slots are skipped entirely, but count still advances so it stays
                        // aligned with SocketArray.
                        if (sock != null)
                        {
                            try
                            {
                                // A socket whose RemoteEndPoint is null or throws is replaced in
                                // its slot by a new unconnected socket, so the slot never becomes
                                // null.
                                IPEndPoint teste = (IPEndPoint)sock.RemoteEndPoint;
                                if (teste == null)
                                {
                                    SocketArray[count] = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                                }
                            }
                            catch (System.Exception) { SocketArray[count] = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp); }

                            list_sockets.Add(SocketArray[count]);
                        }
                        count++;
                    }
                    
                    list_sockets.Add(sock_update_server);
                    F_select_connected(list_sockets);
                    int index_servidor = 0;
                    foreach (Socket sock in list_sockets)
                    {
                        try
                        {
                            int iRx = 0;
                            string str_msg = "";
                            // This is -1 for a socket not held in SocketArray, such as
                            // sock_update_server.
                            int index_SocketArray = SocketArray.ToList().IndexOf(sock);
                            // Set before Receive so the SocketException handler below disposes the
                            // slot that failed.
                            index_servidor = index_SocketArray;
                            Byte[] bytes2 = new byte[10000];
                            iRx = sock.Receive(bytes2);
                            // The whole 10000-byte buffer is decoded, not just iRx bytes, so
                            // trailing zero bytes are trimmed off.
                            str_msg = Encoding.UTF8.GetString(bytes2).TrimEnd(('\0'));

                            // Zero bytes means the peer closed the connection.
                            if (iRx == 0)
                            {
                                F_dispose_socket(index_servidor, true);
                            }
                            else
                            {
                                // The message is handed to the UI thread without waiting for it to
                                // be processed.
                                BeginInvoke(new dlg_str_int_bool(F_add_new_message), str_msg, index_servidor, true);
                            }
                        }
                        catch (System.ObjectDisposedException) { }
                        catch (SocketException) { F_dispose_socket(index_servidor, true); }
                        catch (System.Exception err) { MessageBox.Show(err.Message + "A"); }
                    }
                }
            }
            catch (System.Exception err) { MessageBox.Show(err.Message + "B"); }
        }
        /// <summary>
        /// Puts a fresh socket in the slot rather than null, so the receive loop keeps visiting it.
        /// b_servidor chooses between SocketArray and SocketArray_C.
        /// </summary>
        private void F_dispose_socket(int index, bool b_servidor)
        {
            try
            {
                if (b_servidor)
                {
                    SocketArray[index] = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                }
                else
                {
                    SocketArray_C[index] = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                }
                // Bookkeeping errors are swallowed here so F_disable_control still runs
                // afterwards.
                try
                {
                    if (b_servidor)
                    {
                        // A freed index is recorded only once.
                        if (!list_index_sock.Contains(index))
                        {
                            list_index_sock.Add(index);
                        }
                        // The address is removed from the connected list only for the server-side
                        // array.
                        if (list_connect_ip.Contains(arry_ip_connected[index]))
                        {
                            list_connect_ip.Remove(arry_ip_connected[index]);
                        }
                    }
                    else
                    {
                        if (!list_index_sock_C.Contains(index))
                        {
                            list_index_sock_C.Add(index);
                        }
                    }
                }
                catch (SocketException) { }
                catch (System.Exception) { }
                F_disable_control(index, b_servidor);
            }
            catch (System.Exception) { }
        }
        private void bgw_connect_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                string switch_on = (string)e.Argument;
                
                Socket sock_connect;
                sock_connect = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                IPAddress ip_address;
                // A non-address argument only stops the spinner and returns; no progress is
                // reported on this path.
                if (!IPAddress.TryParse(switch_on, out ip_address))
                {
                    if (GifWorker.IsBusy)
                    {
                        GifWorker.CancelAsync();
                    }
                    return;
                }
                // Peers always listen on the fixed port 1995.
                IPEndPoint ipEnd = new IPEndPoint(ip_address, 1995);
                try
                {
                    // Refuses to dial our own address while the local server is running.
                    if (switch_on == str_server_ip && servidor_up == 1)
                    {
                        F_show_tooltip("Error!" + rss_lang.GetString("camera_error_it_is_yourself"), 6000);
                        bgw_connect.ReportProgress(2);
                        return;
                    }

                    sock_connect.ReceiveTimeout = 5000;
                    sock_connect.Connect(ipEnd);
                }
                catch (SocketException err)
                {
                    bgw_connect.ReportProgress(2);
                    int codigo_err = err.ErrorCode;
                    // Winsock codes: 10060 (timed out) and 10061 (refused) mean the peer is not
                    // listening. The unreachable, reset, aborted, host-down and host-not-found
                    // codes also drop the address from discovery.
                    switch (codigo_err)
                    {
                        case 10060:
                        case 10061:
                            MessageBox.Show(rss_lang.GetString("camera_error_peer_is_out"), "EvriLio");
                            break;
                        case 10051:
                        case 10052:
                        case 10053:
                        case 10054:
                        case 10064:
                        case 10065:
                        case 11001:
                            F_show_tooltip("Error!" + rss_lang.GetString("camera_connect_problem"), 6000);
                            deviceDiscover.F_remove_peer(switch_on);
                            break;
                        default:
                            MessageBox.Show(err.SocketErrorCode + " " + err.ErrorCode + " " + err.Message);
                            F_show_tooltip("Error!" + rss_lang.GetString("camera_connect_problem"), 6000);
                            break;
                    }
                    return;
                }
                // Each handshake step must answer within one second.
                sock_connect.ReceiveTimeout = 1000;
                sock_connect.SendTimeout = 1000;
                PeerInfo peerInfo = new PeerInfo();
                try
                {
                    String str_msg;
                    string host_message;
                    int key;
                    int iRxConn = 50;
                    Boolean b_message = false;
                    str_msg = F_read_msg(sock_connect, ref iRxConn, ref b_message);
                    // The first read counts as failed when the count is 0 or -1, or when
                    // F_read_msg reports no message.
                    if (iRxConn == 0 || iRxConn == -1 || !b_message)
                    {
                        bgw_connect.ReportProgress(2);
                        F_show_tooltip("Error!" + rss_lang.GetString("camera_broken") + " " + rss_lang.GetString("camera_try_again"), 6000);
                        sock_connect.Close();
                        return;
                    }

                    // "~" and "!" are control replies, not keys, so they must be checked before
                    // the numeric parse.
                    if (str_msg == "~")
                    {
                        F_show_tooltip("Error!" + rss_lang.GetString("board_on_same_network_as_full"), 7000);
                        sock_connect.Close();
                        bgw_connect.ReportProgress(2);
                        return;
                    }
                    else
                    {
                        if(str_msg == "!")
                        {
                            sock_connect.Close();
                            bgw_connect.ReportProgress(2);
                            return;
                        }
                    }
                    // A reply that is not an integer throws FormatException here, which the catch
                    // below turns into the generic connect-problem tooltip.
                    key = Convert.ToInt32(str_msg);

                    int index;
                    index = F_get_key(key);
                    F_send_msg(sock_connect, index.ToString());

                    iRxConn = 20;
                    host_message = F_read_msg(sock_connect, ref iRxConn, ref b_message);
                    if (iRxConn == 0 || !b_message)
                    {
                        bgw_connect.ReportProgress(2);
                        F_show_tooltip("Error!" + rss_lang.GetString("camera_connect_problem"), 6000);
                        sock_connect.Close();
                        return;
                    }
                    byte[] confirm_bytes = new byte[4];
                    using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
                    {
                        rng.GetBytes(confirm_bytes);
                    }
                    // Maps the random 32-bit value into 1000..999999: the remainder is 0..998999,
                    // then 1000 is added. For example, a raw value of 999000 gives 1000 and
                    // 1998999 gives 999999, so the key always has four to six digits.
                    int confirmKey = 1000 + (int)(BitConverter.ToUInt32(confirm_bytes, 0) % 999000);
                    index = F_get_key(confirmKey);


                    F_send_msg(sock_connect, confirmKey.ToString());

                    iRxConn = 20;
                    host_message = F_read_msg(sock_connect, ref iRxConn, ref b_message);
                    if (iRxConn == 0 || !b_message)
                    {
                        F_show_tooltip("Error!" + rss_lang.GetString("camera_connect_problem"), 6000);
                        bgw_connect.ReportProgress(2);
                        sock_connect.Close();
                        return;
                    }
                    int ret_index = Convert.ToInt32(host_message);
                    // The peer must echo back the same value this side derived from confirmKey;
                    // any other reply ends the handshake before the PC name is sent.
                    if(index.ToString() != ret_index.ToString())
                    {
                        F_show_tooltip("Error!" + rss_lang.GetString("camera_connect_problem"), 6000);
                        bgw_connect.ReportProgress(2);
                        sock_connect.Close();
                        return;
                    }
                    // The leading "0" is a one-character prefix ahead of the name; the peer's
                    // reply at the end uses the same layout.
                    F_send_msg(sock_connect, "0" + FileTransfer.Properties.Settings.Default.PC_name);


                    // The last reply gets up to a minute to arrive.
                    sock_connect.ReceiveTimeout = 60000;
                    iRxConn = 20;
                    host_message = F_read_msg(sock_connect, ref iRxConn, ref b_message);
                    if (iRxConn == 0 || !b_message)
                    {
                        F_show_tooltip("Error!" + rss_lang.GetString("camera_broken"), 6000);
                        bgw_connect.ReportProgress(2);
                        sock_connect.Close();
                        return;
                    }
                    peerInfo.IP = switch_on;
                    // The first character of the reply is the OS tag and the rest is the name. An
                    // empty reply makes Substring throw, which lands in the catch below.
                    peerInfo.Name = host_message.Substring(1);
                    peerInfo.OS = host_message.Substring(0, 1);
                }
                catch (System.Exception)
                {
                    F_show_tooltip("Error!" + rss_lang.GetString("camera_connect_problem"), 6000);
                    bgw_connect.ReportProgress(2);
                    sock_connect.Close();
                    return;
                }
                // Zero means no timeout, so the open session socket can wait indefinitely once it
                // is handed to the UI.
                sock_connect.ReceiveTimeout = 0;
                sock_connect.SendTimeout = 0;
                // Tab and button creation must run on the UI thread, so it is marshalled with
                // BeginInvoke.
                BeginInvoke(new Action(delegate
                {
                    F_create_btt_and_tab_dest(peerInfo, sock_connect);
                }));
                bgw_connect.ReportProgress(1);

            }
            catch (System.Exception err)
            {
                MessageBox.Show(err.Message + "C");
            }
        }
        /// <summary>
        /// Every report stops the spinner. Code 1 means connected and opens the chat tab; code 2
        /// means failure and re-enables the find-peer controls.
        /// </summary>
        private void bgw_connect_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                int int_case = e.ProgressPercentage;
                if (GifWorker.IsBusy)
                {
                    GifWorker.CancelAsync();
                }
                switch (int_case)
                {
                    case 1:
                        tbc_main.SelectTab(tbg_chat);
                        break;
                    case 2:
                        tbx_find_peer.Enabled = true;
                        btt_find_peer.Enabled = true;
                        break;
                    default:
                        break;
                }
            }
            catch (System.Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        private void bgw_gif_DoWork(object sender, DoWorkEventArgs e)
        {
            while (!GifWorker.CancellationPending)
            {
                // Steps through frames 0 to 4 every 300 ms. The cancel check inside the loop lets
                // the animation stop mid-cycle.
                for (int x = 0; x < 5 && !GifWorker.CancellationPending; x++)
                {
                    GifWorker.ReportProgress(x);
                    Thread.Sleep(300);
                    Thread.MemoryBarrier();
                }
            }
            // -1 after cancellation tells the UI handler to hide the picture box.
            GifWorker.ReportProgress(-1);
        }

        private void bgw_gif_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage == -1)
            {
                pbx_gif.Visible = false;
                return;
            }
            else
            {
                // Each frame is reloaded from the embedded resources on every tick; values outside
                // -1..4 change nothing.
                Assembly _assembly = Assembly.GetExecutingAssembly();
                if (pbx_gif.Visible == false)
                {
                    pbx_gif.Visible = true;
                }
                if (e.ProgressPercentage == 0)
                {
                    pbx_gif.Image = Image.FromStream(_assembly.GetManifestResourceStream("FileTransfer.Resources.Animaes.LoaderCd0.gif"));
                }
                else
                {
                    if (e.ProgressPercentage == 1)
                    {
                        pbx_gif.Image = Image.FromStream(_assembly.GetManifestResourceStream("FileTransfer.Resources.Animaes.LoaderCd1.gif"));
                    }
                    else
                    {
                        if (e.ProgressPercentage == 2)
                        {
                            pbx_gif.Image = Image.FromStream(_assembly.GetManifestResourceStream("FileTransfer.Resources.Animaes.LoaderCd2.gif"));
                        }
                        else
                        {
                            if (e.ProgressPercentage == 3)
                            {
                                pbx_gif.Image = Image.FromStream(_assembly.GetManifestResourceStream("FileTransfer.Resources.Animaes.LoaderCd3.gif"));
                            }
                            else
                            {
                                if (e.ProgressPercentage == 4)
                                {
                                    pbx_gif.Image = Image.FromStream(_assembly.GetManifestResourceStream("FileTransfer.Resources.Animaes.LoaderCd4.gif"));
                                }
                            }
                        }
                    }
                }
            }
        }

        private void btt_find_peer_Click(object sender, EventArgs e)
        {
            // Clears any address left from the QR code so that only the typed text is used.
            qr_code.str_ip_to_connect = "";
            F_connect_peer(tbx_find_peer.Text);
        }

        private void btt_start_Click(object sender, EventArgs e)
        {
            Control btt = (Control)sender;
            // Only btt_start_now starts the server unconditionally and clears b_new_evrilio. Any
            // other sender sets the flag and starts only while btt_start_new is enabled.
            if (btt.Name != "btt_start_now")
            {
                b_new_evrilio = true;
                if (btt_start_new.Enabled)
                {
                    F_start_server();

                }
            }
            else
            {
                b_new_evrilio = false;
                F_start_server();

            }
        }
       
        private void btt_view_pass_MouseDown(object sender, MouseEventArgs e)
        {
            // The password shows only while the left button is held down, and is masked again on
            // release.
            if (e.Button.ToString() == "Left")
            {
                tbx_wifi_pass.UseSystemPasswordChar = false;
            }
        }

        private void btt_view_pass_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button.ToString() == "Left")
            {
                tbx_wifi_pass.UseSystemPasswordChar = true;
            }
        }

        private void ckbx_accept_aut_CheckedChanged(object sender, EventArgs e)
        {
            if (ckbx_accept_aut.Checked)
            {
                b_accept_connection_auto = true;
            }
            else
            {
                b_accept_connection_auto = false;
            }
            // The value is saved and then reloaded, so the persisted setting and the in-memory
            // copy match.
            FileTransfer.Properties.Settings.Default.auto_accept_connection = ckbx_accept_aut.Checked;
            FileTransfer.Properties.Settings.Default.Save();
            FileTransfer.Properties.Settings.Default.Reload();
            Thread.MemoryBarrier();
        }
        private void Form1_Shown(object sender, EventArgs e)
        {
            // The update thread runs in STA mode and receives true as its argument.
            Thread t_update = new Thread(F_update_silfer);
            t_update.SetApartmentState(ApartmentState.STA);
            t_update.Start(true);

            qr_code.F_update_qr_code();

            Analytics.F_start_session();

        }
        private void btt_connect_wifi_Click(object sender, EventArgs e)
        {
            Button btt;
            Wlanapi.WLAN_AVAILABLE_NETWORK net_wifi;
            
            btt = (Button)sender;
            // Tag must hold a boxed WLAN_AVAILABLE_NETWORK; anything else throws
            // InvalidCastException here.
            net_wifi = (Wlanapi.WLAN_AVAILABLE_NETWORK)btt.Tag;
            // Runs on a worker thread, and F_connect_wifi marshals itself back to the UI thread.
            Thread t1 = new Thread(delegate ()
                {
                    try
                    {
                        F_connect_wifi(net_wifi, tbx_wifi_pass.Text);
                    }
                    catch (System.Exception err)
                    {
                        MessageBox.Show(err.ToString());
                    }
                }
            );
            t1.Start();
        }

        public void F_connect_wifi(Wlanapi.WLAN_AVAILABLE_NETWORK net_wifi, string str_password)
        {
            try
            {
                // Everything below touches controls and message boxes, so it always runs on the UI
                // thread.
                if (this.InvokeRequired)
                {
                    Action acao = delegate
                    {
                        F_connect_wifi(net_wifi, str_password);
                    };
                    Invoke(acao);
                    return;
                }
                Wlanapi.WLAN_INTERFACE_STATE state_atual;
                state_atual = Wlanapi.F_get_State(h_wifi_h, wifi_guid);
                if (state_atual == Wlanapi.WLAN_INTERFACE_STATE.wlan_interface_state_connected)
                {
                    string str_wifi_conectado;
                    str_wifi_conectado = Wlanapi.F_get_connect_SSID(h_wifi_h, wifi_guid);
                    // Connected to a different network: switching needs user confirmation.
                    if (net_wifi.dot11Ssid.ucSSID != str_wifi_conectado)
                    {
                        string str_msn;
                        str_msn = rss_lang.GetString("msn_box_text_you_are_connected");
                        str_msn = str_msn.Replace("_CONNECTED_", '"' + str_wifi_conectado + '"');
                        str_msn = str_msn.Replace("_NETWORK_", '"' + net_wifi.dot11Ssid.ucSSID + '"');
                        if (MessageBox.Show(str_msn, "EvriLio", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                           // Asks a second time only if some transfer has b_servidor false, and at
                           // most once because of the break.
                           if (list_sock_transfering != null && list_sock_transfering.Count > 0)
                            {
                                foreach (Socket_transfering sck_transf in list_sock_transfering)
                                {
                                    if (sck_transf.b_servidor == false)
                                    {
                                        
                                        if (MessageBox.Show(rss_lang.GetString("warning_are_you_sure_you_want_disconnect"), "EvriLio", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                                        {
                                            return;
                                        }
                                        break;
                                    }
                                }
                            }
                            
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        // Already on the chosen network: no reconnect. Only the spinner and a
                        // ten-minute (600000 ms) discovery tooltip are shown.
                        if (!GifWorker.IsBusy)
                        {
                            GifWorker.RunWorkerAsync();
                        }
                        // The tooltip is shown from its own thread.
                        new Thread(delegate ()
                        {
                            F_show_tooltip(rss_lang.GetString("camera_connect_discover_devices"), 600000);
                        }).Start();
                        return;
                    }
                }



                string str_auth;
                str_auth = "open";
                // Both RSNA variants map to WPA2PSK. Every other algorithm is treated as open.
                if (net_wifi.dot11DefaultAuthAlgorithm == Wlanapi.DOT11_AUTH_ALGORITHM.DOT11_AUTH_ALGO_RSNA_PSK || net_wifi.dot11DefaultAuthAlgorithm == Wlanapi.DOT11_AUTH_ALGORITHM.DOT11_AUTH_ALGO_RSNA)
                {
                    str_auth = "WPA2PSK";
                }
                string str_encry;
                // A TKIP cipher overrides the default, including on a network treated as open.
                str_encry = str_auth == "open" ? "none" : "AES";
                if (net_wifi.dot11DefaultCipherAlgorithm == Wlanapi.DOT11_CIPHER_ALGORITHM.DOT11_CIPHER_ALGO_TKIP)
                {
                    str_encry = "TKIP";
                }
                // Placeholders: {0} SSID, {1} shared-key block, {2} encryption, {3}
                // authentication. The SSID and password are XML-escaped.
                string str_profile_xml =
    string.Format
    (
        "<?xml version=\"1.0\"?><WLANProfile xmlns=\"http://www.microsoft.com/networking/WLAN/profile/v1\"><name>{0}</name><SSIDConfig><SSID><name>{0}</name></SSID><nonBroadcast>false</nonBroadcast>"
        + "</SSIDConfig><connectionType>ESS</connectionType><connectionMode>auto</connectionMode>"
        + "<MSM><security><authEncryption><authentication>{3}</authentication><encryption>{2}</encryption><useOneX>false</useOneX></authEncryption>{1}</security></MSM></WLANProfile>",
        new object[]
        {
            System.Security.SecurityElement.Escape(net_wifi.dot11Ssid.ucSSID),
            // An open network has no key.
            str_auth == "open" ? "" : "<sharedKey><keyType>passPhrase</keyType><protected>false</protected><keyMaterial>" + System.Security.SecurityElement.Escape(str_password) + "</keyMaterial></sharedKey>",
            str_encry,
            str_auth
        });
                Wlanapi.WLAN_CONNECTION_PARAMETERS wlanConn = new Wlanapi.WLAN_CONNECTION_PARAMETERS();
                wlanConn.dwFlags = 0;
                // Temporary-profile mode connects with the XML above.
                wlanConn.wlanConnectionMode = Wlanapi.WLAN_CONNECTION_MODE.wlan_connection_mode_temporary_profile;
                wlanConn.pDesiredBssidList = IntPtr.Zero;
                wlanConn.strProfile = str_profile_xml;
                wlanConn.dot11BssType = Wlanapi.DOT11_BSS_TYPE.dot11_BSS_type_infrastructure;
                IntPtr ssidPtr = Marshal.AllocHGlobal(Marshal.SizeOf(net_wifi.dot11Ssid));
                Marshal.StructureToPtr(net_wifi.dot11Ssid, ssidPtr, false);
                wlanConn.dot11SsidPtr = ssidPtr;
                // The SSID and password are stored before WlanConnect, so they are already set
                // whether the call succeeds or fails.
                str_ssid = net_wifi.dot11Ssid.ucSSID;
                str_last_connect_password = str_password;
                // A nonzero return is a failure code. Success only marks the connection as ours
                // and starts the spinner.
                if (Wlanapi.WlanConnect(h_wifi_h, ref wifi_guid, ref wlanConn, IntPtr.Zero) != 0)
                {
                    F_show_tooltip("Error!" + rss_lang.GetString("error_not_is_possiblo_to_connect"), 5000);
                    return;
                }
                else
                {
                    b_connection_initiate_by_evrilio = true;
                    if (!GifWorker.IsBusy)
                    {
                        GifWorker.RunWorkerAsync();
                    }
                }
            }
            catch (System.Exception err)
            {
                MessageBox.Show("Error when try connect: " + err.ToString());
            }
        }
        private void F_pnl_scan_wifi_result_Clicked(object sender, EventArgs e)
        {
            Thread thr = new Thread(new ParameterizedThreadStart(F_show_panel));
            thr.Start(false);
        }

        public void F_prepare_pnl_scan_wifi_result()
        {
            try
            {
                // The overlay is built once, as a 180-alpha black layer the size of the form. It
                // is placed just below the visible area at y = Height.
                if (pnl_scan_wifi_result == null)
                {
                    pnl_scan_wifi_result = new Pnl_transparent(Color.FromArgb(180, 0, 0, 0));
                    pnl_scan_wifi_result.Size = this.Size;
                    pnl_scan_wifi_result.Cursor = Cursors.Hand;
                    pnl_scan_wifi_result.Location = new Point(0, this.Height);
                    pnl_scan_wifi_result.Click += new EventHandler(this.F_pnl_scan_wifi_result_Clicked);
                    pnl_scan_wifi_result.panel = new System.Windows.Forms.Panel();
                    pnl_scan_wifi_result.panel.Size = this.Size;
                    pnl_scan_wifi_result.panel.Location = new System.Drawing.Point(0, 0);
                    this.Controls.Add(pnl_scan_wifi_result);
                }
                // Each call clears the overlay and re-adds only the inner panel, repainting it
                // with the form's current background colour.
                pnl_scan_wifi_result.Controls.Clear();
                pnl_scan_wifi_result.panel.BackColor = this.BackColor;
                pnl_scan_wifi_result.Controls.Add(pnl_scan_wifi_result.panel);
                pnl_scan_wifi_result.BringToFront();
                this.Refresh();
            }
            catch (System.Exception err)
            {
                MessageBox.Show("Error when try get the networks: " + err.ToString());
            }
        }
    }
}

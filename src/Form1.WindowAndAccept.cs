/*
 * Runs the main window's startup, exit, dragging, tab switching and tooltips, plus the background
 * worker that binds a TCP listener on port 1995 and accepts peers. bgw_bindar_DoWork binds and
 * listens, then loops on Accept. Each new socket passes a numeric challenge exchange and a name
 * exchange before the UI thread gives it a free slot in SocketArray or SocketArray_C and sends
 * back the session details. Failures are reported as progress codes that
 * bgw_bindar_ProgressChanged turns into UI resets and tooltips. F_time_and_MB_per_second polls the
 * shared l_bytes_servidor and l_bytes_client counters once a second to show transfer speed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using System.Web;
using System.Net.NetworkInformation;
using System.Security;
using System.Security.Cryptography;
using Microsoft.WindowsAPICodePack.Shell;
using Microsoft.WindowsAPICodePack.Taskbar;
using NETWORKLIST;
using DirectShowLib;
using ZXing.QrCode;
using ZXing;
using ZXing.Common;
using System.Diagnostics.CodeAnalysis;

namespace FileTransfer
{
    public partial class Form1 : Form
    {
        #region initialize_and_exit

        /// <summary>
        /// Sets the window's starting state, registers the assembly resolver and creates the helper
        /// objects that are given this form.
        /// </summary>
        public Form1()
        {
            b_new_evrilio = true;

            Analytics = new GoogleAnalytics(int_version);

            nlm = new NETWORKLIST.NetworkListManager();

            AppDomain currentDomain = AppDomain.CurrentDomain;
            // The handler is attached before InitializeComponent, so any assembly resolution that
            // the designer code triggers already goes through F_cd_Assembly_Resolve.
            currentDomain.AssemblyResolve += new ResolveEventHandler(F_cd_Assembly_Resolve);

            InitializeComponent();

            // The auto-accept checkbox is shown only when the saved setting is off.
            // b_accept_connection_auto is still set to true below whatever the setting holds.
            if (!FileTransfer.Properties.Settings.Default.auto_accept_connection)
            {
                ckbx_accept_aut.Visible = true;
            }

            AnchorX = 0;
            AnchorY = 0;

            b_accept_connection_auto = true;
            flp_size = 396;
            // -1 means no taskbar progress entry is in use yet.
            int_index_progress_taskbar = -1;

            b_hostedNetwork = true;

            list_sock_transfering = new List<Socket_transfering>();

            deviceDiscover = new DeviceDiscover(this);
            qr_code = new Qr_code(this);

        }     
        /// <summary>
        /// Asks for confirmation before exiting if any entry in list_sock_transfering has
        /// b_servidor set. Only the first such entry prompts: Yes breaks out of the loop and exits,
        /// No returns and the app stays open. Any exception is swallowed, so a failure here simply
        /// leaves the window open.
        /// </summary>
        private void btt_close_Click(object sender, EventArgs e)
        {

            try
            {
                if(list_sock_transfering != null && list_sock_transfering.Count > 0)
                {
                    foreach (Socket_transfering sock_transfering in list_sock_transfering)
                    {
                        if(sock_transfering.b_servidor)
                        {
                            if (MessageBox.Show(rss_lang.GetString("txt_ask_confirm_exit"), "SilFer", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                break;
                            }
                            else
                            {
                                return;
                            }
                        }

                    }

                }

                Application.Exit();
            }
            catch (Exception)
            {
            }

        }
        private void btt_minimize_Click(object sender, EventArgs e)
        {
            try
            {
                WindowState = FormWindowState.Minimized;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Starts a drag of the borderless window by storing the offset from the cursor to the
        /// form's top-left corner. For example, Left 100 with the cursor at X 150 gives AnchorX
        /// -50.
        /// </summary>
        private void Form1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            AnchorX = this.Left - Control.MousePosition.X;
            AnchorY = this.Top - Control.MousePosition.Y;

        }
        /// <summary>
        /// Keeps the offset stored on mouse down. With AnchorX -50, moving the cursor to X 200 puts
        /// Left at 150, so the window follows the cursor without jumping.
        /// </summary>
        private void Form1_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            this.Left = AnchorX + Control.MousePosition.X;
            this.Top = AnchorY + Control.MousePosition.Y;
        }
        #endregion initialize_and_exit

        #region sel_tabPage_main
        /// <summary>
        /// Swaps in a focus image taken from the embedded manifest resources. Only three buttons
        /// have hover images; any other sender keeps its current image.
        /// </summary>
        private void btt_slt_tbp_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                System.Windows.Forms.Button btt = (System.Windows.Forms.Button)sender;
                System.Reflection.Assembly myAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                if (btt == btt_slt_tbp_svdr)
                {
                    btt.BackgroundImage = Image.FromStream(myAssembly.GetManifestResourceStream("FileTransfer.SilFer_focus.png"));
                }
                else if (btt == btt_slt_tbp_cnnt)
                {
                    btt.BackgroundImage = Image.FromStream(myAssembly.GetManifestResourceStream("FileTransfer.Preferences_focus.png"));
                }
                else if (btt == btt_slt_tbp_clt)
                {
                    btt.BackgroundImage = Image.FromStream(myAssembly.GetManifestResourceStream("FileTransfer.Info_focus.png"));
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void btt_slt_tbp_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                // Restores the normal images from the form's resx resources, which are a separate
                // store from the manifest streams used on mouse enter.
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
                System.Windows.Forms.Button btt = (System.Windows.Forms.Button)sender;
                if (btt == btt_slt_tbp_svdr)
                {
                    btt.BackgroundImage = (System.Drawing.Image)resources.GetObject("btt_slt_tbp_SilFer.BackgroundImage");
                }
                else if (btt == btt_slt_tbp_cnnt)
                {
                    btt.BackgroundImage = (System.Drawing.Image)resources.GetObject("btt_slt_tbp_Preferences.BackgroundImage");
                }
                else if (btt == btt_slt_tbp_clt)
                {
                    btt.BackgroundImage = (System.Drawing.Image)resources.GetObject("btt_slt_tbp_Info.BackgroundImage");
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Maps each side button to its tab page in tbc_main. A sender matching none of them leaves
        /// the selection unchanged.
        /// </summary>
        private void btt_slt_tbp_main_Click(object sender, EventArgs e)
        {
            try
            {
                System.Windows.Forms.Button btt = (System.Windows.Forms.Button)sender;
                if (btt == btt_slt_tbp_svdr)
                {
                    tbc_main.SelectTab(tbp_rede_new);
                }
                else if (btt == btt_slt_tbp_cnnt)
                {
                    tbc_main.SelectTab(tbg_connect);
                }
                else if (btt == btt_slt_tbp_clt)
                {
                    tbc_main.SelectTab(tbg_chat);
                }
                else if (btt == btt_slt_tbp_conf)
                {
                    tbc_main.SelectTab(tbp_settings);
                }
                else if (btt == btt_web_server)
                {
                    tbc_main.SelectTab(tbg_web_server);
                }
               
           }
            catch (Exception ex)
            {
                F_show_tooltip(Localization.StringTable.Get(21720), 5000);
                MessageBox.Show(ex.Message);
            }
        }
        #endregion sele_tabPage_main

        #region Auxiliar_functions
        /// <summary>
        /// Can be called from any thread. When called off the UI thread, it re-queues itself
        /// through BeginInvoke and returns at once without waiting for the tooltip to appear.
        /// </summary>
        public void F_show_tooltip(string text, int tempo)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    dlg_str_int Dlg = new dlg_str_int(F_show_tooltip);
                    this.BeginInvoke(Dlg, new object[] { text, tempo });
                }
                else
                {
                    // Both tooltips keep the latest text in Tag whichever of them is shown.
                    ttp_ntfc.Tag = ttp_ntfc1.Tag = text;
                    // If ttp_ntfc has no tooltip text registered for the form, the message appears
                    // at (79, 256); otherwise ttp_ntfc1 shows it at (80, 5), so the two tooltips
                    // use different spots on the form.
                    if (string.IsNullOrEmpty(ttp_ntfc.GetToolTip(this)))
                    {
                        ttp_ntfc.Show(text, this, 79, 256, tempo);
                    }
                    else
                    {
                        ttp_ntfc1.Show(text, this, 80, 5, tempo);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion Auxiliar_functions

        #region bgWork_bindar

        /// <summary>
        /// Runs on the worker thread and blocks in Accept until the listener fails or is closed.
        /// Failure codes go to ReportProgress: 2 for address-in-use and for the case where no
        /// hosted-network IP can be found, 3 for the other setup failures. A network-down error
        /// during bind returns without reporting anything.
        /// </summary>
        private void bgw_bindar_DoWork(object sender, DoWorkEventArgs e)
        {

            F_set_firewall_ready();

            sock_listen = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                // ExclusiveAddressUse has to be set before Bind. If setting it fails, the socket
                // is closed and startup ends with code 3.
                sock_listen.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ExclusiveAddressUse, true);
            }
            catch (Exception)
            {
                sock_listen.Close();
                bgw_bindar.ReportProgress(3);
                return;
            }


            int int_try = 0;

            IPAddress ipAddress;

            // The starting address comes from the string table. Later tries may replace it with
            // the hosted network's address.
            str_server_ip = Localization.StringTable.Get(21778);
            while (true)
            {

                // The address is parsed again on every pass because a retry may have replaced
                // str_server_ip with a new value.
                if (!IPAddress.TryParse(str_server_ip, out ipAddress))
                {
                    sock_listen.Close();
                    bgw_bindar.ReportProgress(3);
                    return;
                }
                // int_try allows three bind attempts (0, 1 and 2). On the fourth pass the worker
                // gives up with a tooltip and code 3.
                if (int_try > 2)
                {
                    F_show_tooltip(Localization.StringTable.Get(18650) + rss_lang.GetString(Localization.StringTable.Get(2568)), 5000);
                    sock_listen.Close();
                    bgw_bindar.ReportProgress(3);
                    return;
                }

                IPEndPoint ie = new IPEndPoint(ipAddress, 1995);

                try
                {
                    sock_listen.Bind(ie);
                    break;
                }
                catch (SocketException ex)
                {

                    // Winsock 10048 means the address is already in use, for example because
                    // another instance is listening on port 1995. No retry is made and code 2 is
                    // reported.
                    if(ex.ErrorCode == 10048)
                    {
                        bgw_bindar.ReportProgress(2);
                        sock_listen.Close();
                        return;
                    }
                    else if (ex.ErrorCode == 10049)// Can't assign requested address
                    {

                        // Waits two seconds so the adapter has time to obtain its address. With a
                        // hosted network, it then asks for that network's current IP and retries
                        // with it.
                        System.Threading.Thread.Sleep(2000);

                        if (b_hostedNetwork)
                        {
                            str_server_ip = F_get_hostednet_ip();

                            // An empty hotspot IP means there is no address to bind to, so the
                            // worker stops with code 2 instead of spending the remaining tries.
                            if (str_server_ip == "")
                            {
                                bgw_bindar.ReportProgress(2);
                                sock_listen.Close();
                                return;
                            }
                        }

                        int_try++;
                        continue;

                    }
                    else if (ex.ErrorCode == 10050)
                    {
                        sock_listen.Close();
                        return;
                    }

                    bgw_bindar.ReportProgress(3);
                    sock_listen.Close();
                    return;

                }
            }

            try
            {
                // The backlog of 2 caps how many pending connections wait for Accept. Extra
                // connections may be refused by the OS while the handshake of an earlier peer is
                // running.
                sock_listen.Listen(2);
            }
            catch (SocketException ex)
            {
                sock_listen.Close();
                bgw_bindar.ReportProgress(3);

                // Winsock 10013 means access was denied. The firewall message is shown in addition
                // to the code 3 reset.
                if (ex.ErrorCode == 10013)
                {
                    MessageBox.Show(rss_lang.GetString("txt_firewall_error"), "SilFer");
                }

                return;
            }

            // F_prepare_server_value runs only after Bind and Listen have both succeeded.
            F_prepare_server_value();

            while (true)
            {
                try
                {

                    // Accept blocks this worker thread. Closing sock_listen from another thread
                    // makes it throw, and the catch below ends the loop.
                    Socket newSocket = sock_listen.Accept();

                    IPEndPoint remoteIpEndPoint = (IPEndPoint)newSocket.RemoteEndPoint;
                    // A connection from the server's own address is told "self" and dropped. The
                    // short sleep gives the message time to be sent before Close.
                    if (remoteIpEndPoint.Address.ToString() == str_server_ip)
                    {
                        F_send_msg(newSocket, "self");

                        F_show_tooltip(Localization.StringTable.Get(18650) + rss_lang.GetString("txt_server_connect_its_self"), 6000);
                        System.Threading.Thread.Sleep(100);
                        newSocket.Close();
                        continue;
                    }


                    // Counts how many times this address already appears in list_connect_ip. A
                    // fourth connection is still accepted; with four or more earlier entries the
                    // socket is closed without any message.
                    int int_con = 0;
                    foreach (string ip in list_connect_ip)
                    {
                        if (remoteIpEndPoint.Address.ToString() == ip)
                        {
                            int_con++;
                        }
                    }
                    if (int_con > 3)
                    {
                        newSocket.Close();
                        continue;
                    }


                    // One-second timeouts apply only during the handshake, so a silent peer cannot
                    // hold up the Accept loop for long. They are cleared to 0, meaning no timeout,
                    // once the peer is accepted.
                    newSocket.ReceiveTimeout = 1000;
                    newSocket.SendTimeout = 1000;

                    byte[] rnd_bytes = new byte[4];
                    using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
                    {
                        rng.GetBytes(rnd_bytes);
                    }
                    // The modulo keeps the challenge between 1000 and 999999. For example, a
                    // random value of 2,000,000 gives 2,000,000 % 999,000 = 2,000, so the
                    // challenge is 3000.
                    int randN1 = 1000 + (int)(BitConverter.ToUInt32(rnd_bytes, 0) % 999000u);

                    // The expected answer is computed before the challenge is sent. The client
                    // must reply with the F_get_key result for the same number.
                    int int_key = F_get_key(randN1);

                    F_send_msg(newSocket, Convert.ToString(randN1));

                    PeerInfo peerInfo = null;

                    try
                    {
                        int int_size = 100;

                        bool b_erro = false;

                        string str_N1 = F_read_msg(newSocket, ref int_size, ref b_erro);

                        // The handshake goes on only when F_read_msg sets b_erro to true and the
                        // size is neither 0 nor -1. Otherwise the socket is dropped and the loop
                        // waits for the next peer.
                        if (int_size == 0 || int_size == -1 || !b_erro) { newSocket.Close(); continue; }

                        // A reply that is not a number makes Convert.ToInt32 throw. The catch
                        // below closes the socket in that case.
                        int N1 = Convert.ToInt32(str_N1);

                        if (int_key != N1)
                        {

                            newSocket.Close();
                            continue;
                        }

                        // Second half of the exchange: after the server confirms the client's
                        // answer, the client sends its own number, and the server returns
                        // F_get_key of that number so the client can check the server.
                        F_send_msg(newSocket, "ok_key_n1");

                        int_size = 100;
                        string str_key_n2 = F_read_msg(newSocket, ref int_size, ref b_erro);
                        if (int_size == 0 || int_size == -1 || !b_erro) { newSocket.Close(); continue; }
                        int key_n2 = Convert.ToInt32(str_key_n2);
                        int_key = F_get_key(key_n2);
                        F_send_msg(newSocket, Convert.ToString(int_key));

                        int_size = 100;
                        string str_nameClient = F_read_msg(newSocket, ref int_size, ref b_erro);
                        if (int_size == 0 || int_size == -1 || !b_erro) { newSocket.Close(); continue; }

                        // The name message may start with "silfer", which is removed. Its first
                        // character is the OS tag and the rest is the name, so "silferXHost" gives
                        // OS "X" and name "Host".
                        if (str_nameClient.StartsWith("silfer"))
                        {
                            str_nameClient = str_nameClient.Substring(6);
                        }

                        // With auto-accept off, a Yes/No box runs on this worker thread while the
                        // handshake is in progress. The server sends its own name, prefixed with
                        // "N", only when the peer is accepted.
                        if (!b_accept_connection_auto)
                        {
                            if (MessageBox.Show(string.Format(rss_lang.GetString("txt_receive_connection"), ("\r\n" + str_nameClient.Substring(1) + "\r\n")),
                                    "SilFer", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            {
                                newSocket.Close();
                                continue;
                            }
                            else
                            {
                                F_send_msg(newSocket, "N" + FileTransfer.Properties.Settings.Default.PC_name);
                            }

                        }
                        else
                        {
                            F_send_msg(newSocket, "N" + FileTransfer.Properties.Settings.Default.PC_name);
                        }

                        peerInfo = new PeerInfo();
                        peerInfo.Name = str_nameClient.Substring(1);
                        peerInfo.OS = str_nameClient.Substring(0, 1);
                        peerInfo.IP = remoteIpEndPoint.Address.ToString();
                    }
                    catch (Exception)
                    {
                        newSocket.Close();
                        continue;
                    }

                    // From here on the socket has no timeout. Its read timeout is set to 40
                    // seconds once it is placed in a slot on the UI thread.
                    newSocket.ReceiveTimeout = 0;
                    newSocket.SendTimeout = 0;

                    // The address is recorded before the slot is assigned, so a peer refused below
                    // because no slot is free still adds to its per-address count.
                    list_connect_ip.Add(remoteIpEndPoint.Address.ToString());

                    // Slot assignment and the final reply run on the UI thread. That way
                    // SocketArray, SocketArray_C and the byte counters are changed only from that
                    // thread in this code, while the Accept loop moves straight on to the next
                    // peer.
                    this.BeginInvoke(new Action(() =>
                    {
                        int index;

                        int http_port;

                        // When b_new_evrilio is set, b_hostedNetwork is cleared, so peers go to
                        // the SocketArray_C branch.
                        if (b_new_evrilio)
                        {
                            b_hostedNetwork = false;
                        }

                        if (b_hostedNetwork)
                        {

                            // Looks for the first empty slot among 0 to 252. If the array itself
                            // is null, every access throws and is ignored, so index reaches 253
                            // and the peer is refused as if every slot were taken.
                            for (index = 0; index < 253; index++)
                            {
                                try
                                {
                                    if (SocketArray[index] == null)
                                    {
                                        break;
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }


                            // index 253 means no slot was found. The peer is told "servidor
                            // lotado" and closed.
                            if (index == 253)
                            {
                                F_send_msg(newSocket, "servidor lotado");

                                F_show_tooltip(rss_lang.GetString("txt_peer_connect_error"), 8000);


                                newSocket.Close();
                                return;
                            }
                            peerInfo.InternalIndex = index;

                            SocketArray[index] = newSocket;
                            // Resets this slot's byte counter. F_time_and_MB_per_second reads it
                            // and stops polling when it holds -1.
                            l_bytes_servidor[index] = 0;
                            SocketArray[index].ReceiveTimeout = 40000;
                            // Bssid keeps the first three parts of the peer's IPv4 address and
                            // puts the slot number in place of the last part, so a.b.c.d in slot 3
                            // becomes a.b.c.3.
                            peerInfo.Bssid = peerInfo.IP.Substring(0, peerInfo.IP.LastIndexOf(".") + 1);
                            peerInfo.Bssid += index.ToString();

                            // Hosted-network slots 0 to 252 use HTTP ports 9090 to 9342. The other
                            // branch uses 9390 to 9642, so the two ranges never overlap.
                            http_port = 9090 + index;

                        }
                        else
                        {
                            for (index = 0; index < 253; index++)
                            {
                                try
                                {
                                    if (SocketArray_C[index] == null)
                                    {
                                        break;
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }

                            if (index == 253)
                            {
                                F_send_msg(newSocket, "servidor lotado");

                                F_show_tooltip(rss_lang.GetString("txt_peer_connect_error"), 8000);

                                newSocket.Close();
                                return;
                            }
                            peerInfo.InternalIndex = index;

                            SocketArray_C[index] = newSocket;
                            l_bytes_client[index] = 0;

                            SocketArray_C[index].ReceiveTimeout = 40000;

                            http_port = 9390 + index;

                        }

                        // Final reply, separated by semicolons: slot;password;"path";OS major and
                        // minor digits joined;HTTP port. On OS version 10.0 in slot 3 of the
                        // hosted branch this is "3;<pass>;path;100;9093".
                        F_send_msg(newSocket, index.ToString() + ";" + FileTransfer.Properties.Settings.Default.PC_pass + ";"
                            + "path;" + Environment.OSVersion.Version.Major.ToString() + Environment.OSVersion.Version.Minor.ToString() + ";" + http_port);

                        try
                        {
                            ClientComp clientComp = new ClientComp
                            {
                                vername = peerInfo.OS,
                                name = peerInfo.Name,
                                port = http_port

                            };
                            // ip is set to a one-element array when it is null, so the peer's
                            // address can be stored in ip[0].
                            if (clientComp.ip == null)
                            {
                                clientComp.ip = new string[1];
                            }
                            clientComp.ip[0] = peerInfo.IP;

                            F_prepare_accepted_peer(clientComp);
                        }
                        catch (Exception ex)
                        {
                            // If preparing the peer fails, the network list is refreshed before
                            // the error is shown.
                            F_update_cbbx_list_rede();
                            MessageBox.Show(ex.Message);
                        }
                    }));
                    // This runs on the worker thread right after the UI work is queued. The
                    // "connected" notice can therefore appear before the slot is assigned, and
                    // also for a peer that is then refused because every slot is taken.
                    F_show_notification(System.Windows.Forms.ToolTipIcon.Info, "SilFer", string.Format(rss_lang.GetString("txt_peer_is_connect"), peerInfo.Name), 4000, null);
                }
                catch (SocketException ex)
                {
                    // Winsock 10004 (interrupted call) is what Accept throws when the listener is
                    // closed. Like 10050 below, it ends the loop, and outside hosted-network mode
                    // the start controls and network list are restored.
                    if (ex.ErrorCode == 10004)
                    {
                        if (!b_hostedNetwork)
                        {
                            F_tb_start_server_dsb_ctrls(true);
                            F_update_cbbx_list_rede();
                        }
                        break;
                    }
                    else if (ex.ErrorCode == 10050)
                    {
                        if (!b_hostedNetwork)
                        {
                            F_tb_start_server_dsb_ctrls(true);
                            F_update_cbbx_list_rede();
                        }
                        break;
                    }
                    else if (ex.ErrorCode == 10054)
                    {
                        continue;
                    }
                }
                catch (Exception)
                {
                    break;
                }

            }

            
        }

        /// <summary>
        /// Runs on its own thread for one transfer. Once a second it subtracts the previous reading
        /// of the slot's shared byte counter from the current one, which gives bytes per second. It
        /// then posts the speed and the remaining time to the peer's labels, and stops when the
        /// counter holds -1.
        /// </summary>
        private void F_time_and_MB_per_second(object O_sock_transfer)
        {
            try
            {
                Socket_transfering sock_transfering =(Socket_transfering)O_sock_transfer;
                string tab_prefix = sock_transfering.b_servidor ? Localization.StringTable.Get(17684) : Localization.StringTable.Get(17690);
                string tabPage = tab_prefix + sock_transfering.index.ToString();
                // The tab page and the name control are both found from the side prefix plus the
                // slot index. The control's Tag holds the PeerInfo whose labels get updated.
                string pc_name = tab_prefix + Localization.StringTable.Get(17896) + sock_transfering.index.ToString();

                string Prefix = rss_lang.GetString("txt_s");
                string velocidade = rss_lang.GetString("txt_l_s");


                long bytes_momento = 0;
                long count_bytes = 0;

                string str_bytes_per_second = Localization.StringTable.Get(20870);

                if (sock_transfering.b_servidor)
                {
                    long l_remain_seconds = 0;

                    while (l_bytes_servidor[sock_transfering.index] != -1)
                    {
                        count_bytes = l_bytes_servidor[sock_transfering.index] - bytes_momento;
                        bytes_momento = l_bytes_servidor[sock_transfering.index];
                        str_bytes_per_second = F_convert_bytes(count_bytes);

                        // Remaining seconds = bytes left / bytes in the last second. With
                        // 100,000,000 total, 40,000,000 done and 2,000,000 per second, this gives
                        // 30 seconds. A second with no progress keeps the previous estimate
                        // instead of dividing by zero.
                        if (count_bytes != 0)
                        {
                            l_remain_seconds = (sock_transfering.total_bytes - l_bytes_servidor[sock_transfering.index]) / count_bytes;
                        }

                        // The values are captured for the UI thread. If the tab or control is
                        // gone, Find or the TabPages lookup fails inside the posted action, not on
                        // this polling thread.
                        this.BeginInvoke(new Action(() =>
                        {
                            Control[] cntrl = tbc_chat.TabPages[tabPage].Controls.Find(pc_name, true);
                            if (cntrl.Length > 0)
                            {
                                PeerInfo peerInfo = (PeerInfo)cntrl[0].Tag;
                                if (peerInfo == null) return;

                                if (peerInfo.Lbl_Progress != null)
                                {
                                    peerInfo.Lbl_Progress.Text = Prefix;
                                }

                                if (peerInfo.Lbl_Info_Speed != null)
                                {
                                    peerInfo.Lbl_Info_Speed.Text = str_bytes_per_second + velocidade;
                                }

                                if (peerInfo.Lbl_Remain != null)
                                {
                                    string str_time = F_convert_seconds_to_string(l_remain_seconds);

                                    // The formatted time is compared with four fixed string-table
                                    // values. The first two get the minutes suffix, the next two
                                    // get the seconds suffix, and any other value is shown
                                    // unchanged.
                                    if (str_time == Localization.StringTable.Get(20888))
                                    {
                                        peerInfo.Lbl_Remain.Text = str_time + rss_lang.GetString("txt_min");
                                    }
                                    else if (str_time == Localization.StringTable.Get(20894))
                                    {
                                        peerInfo.Lbl_Remain.Text = str_time + rss_lang.GetString("txt_min");
                                    }
                                    else if (str_time == Localization.StringTable.Get(20900))
                                    {
                                        peerInfo.Lbl_Remain.Text = str_time + rss_lang.GetString("txt_seconds");
                                    }
                                    else if (str_time == Localization.StringTable.Get(20906))
                                    {
                                        peerInfo.Lbl_Remain.Text = str_time + rss_lang.GetString("txt_seconds");
                                    }

                                    else
                                    {
                                        peerInfo.Lbl_Remain.Text = str_time;
                                    }
                                }
                            }

                        }));

                        Thread.Sleep(1000);
                    }

                }
                else
                {
                    // Same loop as the server side, but it reads l_bytes_client, so each side's
                    // counter drives only its own transfers.
                    long l_remain_seconds = 0;

                    while (l_bytes_client[sock_transfering.index] != -1)
                    {
                        count_bytes = l_bytes_client[sock_transfering.index] - bytes_momento;
                        bytes_momento = l_bytes_client[sock_transfering.index];
                        str_bytes_per_second = F_convert_bytes(count_bytes);

                        if (count_bytes != 0)
                        {
                            l_remain_seconds = (sock_transfering.total_bytes - l_bytes_client[sock_transfering.index]) / count_bytes;
                        }

                        this.BeginInvoke(new Action(() =>
                        {
                            Control[] cntrl = tbc_chat.TabPages[tabPage].Controls.Find(pc_name, true);
                            if (cntrl.Length > 0)
                            {
                                PeerInfo peerInfo = (PeerInfo)cntrl[0].Tag;
                                if (peerInfo == null) return;

                                if (peerInfo.Lbl_Progress != null)
                                {
                                    peerInfo.Lbl_Progress.Text = Prefix;
                                }

                                if (peerInfo.Lbl_Info_Speed != null)
                                {
                                    peerInfo.Lbl_Info_Speed.Text = str_bytes_per_second + velocidade;
                                }

                                if (peerInfo.Lbl_Remain != null)
                                {
                                    string str_time = F_convert_seconds_to_string(l_remain_seconds);

                                    if (str_time == Localization.StringTable.Get(20888))
                                    {
                                        peerInfo.Lbl_Remain.Text = str_time + rss_lang.GetString("txt_min");
                                    }
                                    else if (str_time == Localization.StringTable.Get(20894))
                                    {
                                        peerInfo.Lbl_Remain.Text = str_time + rss_lang.GetString("txt_min");
                                    }
                                    else if (str_time == Localization.StringTable.Get(20900))
                                    {
                                        peerInfo.Lbl_Remain.Text = str_time + rss_lang.GetString("txt_seconds");
                                    }
                                    else if (str_time == Localization.StringTable.Get(20906))
                                    {
                                        peerInfo.Lbl_Remain.Text = str_time + rss_lang.GetString("txt_seconds");
                                    }

                                    else
                                    {
                                        peerInfo.Lbl_Remain.Text = str_time;
                                    }
                                }
                            }

                        }));

                        Thread.Sleep(1000);
                    }


                }
            }
            catch (Exception)
            {
            }
            
        }

        /// <summary>
        /// Finds the PeerInfo for a slot through the Tag of its name control. A missing tab, a
        /// missing control or a Tag that is not a PeerInfo all give null instead of an exception.
        /// </summary>
        private PeerInfo F_get_peerInfo(bool b_servidor, int index)
        {
            string tabPage;
            string pc_name;
            if (b_servidor)
            {
                tabPage = Localization.StringTable.Get(17684) + index;
                pc_name = Localization.StringTable.Get(18478) + index;
            }
            else
            {
                tabPage = Localization.StringTable.Get(17690) + index;
                pc_name = Localization.StringTable.Get(18490) + index;

            }
            try
            {

                return (PeerInfo)tbc_chat.TabPages[tabPage].Controls[pc_name].Tag;
            }
            catch (Exception)
            {
                return null;
            }

        }

        /// <summary>
        /// Gathers the PeerInfo of every occupied slot, server slots first and then client slots.
        /// The same listPerinfo instance is cleared and refilled on each call, so a list returned
        /// earlier changes too. A slot whose tab or control cannot be found is skipped, which is
        /// why null Tags can still be added.
        /// </summary>
        private List<PeerInfo> F_get_all_peer()
        {
            if (listPerinfo == null)
            {
                listPerinfo = new List<PeerInfo>();
            }
            else
            {
                listPerinfo.Clear();
            }

            try
            {
                string tabPage_client;
                string control_client;
                if (SocketArray != null)
                {
                    for (int index = 0; index < SocketArray.Length; index++)
                    {
                        try
                        {
                            if (SocketArray[index] != null)
                            {
                                tabPage_client = Localization.StringTable.Get(17684) + index;
                                control_client = Localization.StringTable.Get(18478) + index;

                                listPerinfo.Add((PeerInfo)tbc_chat.TabPages[tabPage_client].Controls[control_client].Tag);
                            }
                        }
                        catch 
                        {

                        }

                        
                    }
                }

                if (SocketArray_C != null)
                {
                    for (int index = 0; index < SocketArray_C.Length; index++)
                    {
                        try
                        {
                            if (SocketArray_C[index] != null)
                            {
                                tabPage_client = Localization.StringTable.Get(17690) + index;
                                control_client = Localization.StringTable.Get(18490) + index;

                                listPerinfo.Add((PeerInfo)tbc_chat.TabPages[tabPage_client].Controls[control_client].Tag);
                            }
                        }
                        catch
                        {

                        }

                    }
                }

               

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                
            }
            return listPerinfo;
        }

        /// <summary>
        /// Clears the discovered-peer and web-sharing lists only when three checks all hold: the
        /// hotspot state is anything other than 2, no Wi-Fi SSID is connected (empty string), and
        /// no wired-type interface is up. Any failure leaves the lists as they are.
        /// </summary>
        public void F_try_remove_peers()
        {
            try
            {
                int state = 0, id = 0;

                WlanHostedNetwork.F_w_query_hotspot_status(h_wifi_h, ref state, ref id);

                string str = Wlanapi.F_get_connect_SSID(h_wifi_h, wifi_guid);

                bool internet_connect = false;
                NetworkInterface[] red_ints = NetworkInterface.GetAllNetworkInterfaces();
                foreach (NetworkInterface red_int in red_ints)
                {
                    if (red_int.OperationalStatus == OperationalStatus.Up)
                    {
                        // Only these wired interface types count as a connection. An up wireless
                        // interface does not set internet_connect.
                        if (red_int.NetworkInterfaceType == NetworkInterfaceType.VeryHighSpeedDsl
                            || red_int.NetworkInterfaceType == NetworkInterfaceType.HighPerformanceSerialBus
                            || red_int.NetworkInterfaceType == NetworkInterfaceType.GigabitEthernet
                            || red_int.NetworkInterfaceType == NetworkInterfaceType.FastEthernetT
                            || red_int.NetworkInterfaceType == NetworkInterfaceType.FastEthernetFx
                            || red_int.NetworkInterfaceType == NetworkInterfaceType.Ethernet3Megabit
                            || red_int.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                        {
                            internet_connect = true;
                            break;
                        }
                    }
                }

                if (state != 2 && str == "" && !internet_connect)
                {
                    deviceDiscover.list_peerInfo.Clear();
                    deviceDiscover.list_web_sharing.Clear();

                }
            }
            catch (Exception)
            {
            }
        }

        #endregion bgWork_bindar

        #region bgW_start

        /// <summary>
        /// Runs on the UI thread for each ReportProgress code. Every branch sets servidor_up to 1
        /// and then cancels whichever start-button animation worker is running.
        /// </summary>
        private void bgw_bindar_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                int prog = e.ProgressPercentage;

                // Code 1 switches the UI to its running state. For a first-time user in the
                // new-interface mode, RunStartupSequence then starts on a task-pool thread.
                if (prog == 1)
                {
                    F_tb_start_server_dsb_ctrls(false);

                    servidor_up = 1;

                    if (b_new_evrilio)
                    {

                        lbl_start.Text = rss_lang.GetString(Localization.StringTable.Get(21884));
                        if (FileTransfer.Properties.Settings.Default.never_connected)
                        {
                            new TaskFactory().StartNew(new Action(RunStartupSequence));
                        }



                    }
                    else
                    {
                        btt_start.Text = rss_lang.GetString(Localization.StringTable.Get(21884));
                        lbl_server_ip.Text = rss_lang.GetString("txt_server_up") + str_server_ip;
                    }


                    lbl_num_peer.Visible = true;


                }
                else if (prog == 2)
                {
                    servidor_up = 1;
                    if (b_hostedNetwork)
                    {
                        WlanHostedNetwork.F_w_stop_hotspot(h_wifi_h);
                    }
                    else
                    {
                        F_tb_start_server_dsb_ctrls(true);
                    }


                    F_show_tooltip(Localization.StringTable.Get(18650) + rss_lang.GetString(Localization.StringTable.Get(2568)), 8000);
                }
                else if (prog == 3)
                {
                    servidor_up = 1;
                    if (b_hostedNetwork)
                    {
                        WlanHostedNetwork.F_w_stop_hotspot(h_wifi_h);
                    }
                    else
                    {
                        F_tb_start_server_dsb_ctrls(true);
                    }

                    F_show_tooltip(Localization.StringTable.Get(18650) + rss_lang.GetString(Localization.StringTable.Get(2568)), 5000);
                }
                else
                {
                    servidor_up = 1;
                    if (b_hostedNetwork)
                    {
                        WlanHostedNetwork.F_w_stop_hotspot(h_wifi_h);
                    }
                    else
                    {
                        F_tb_start_server_dsb_ctrls(true);
                    }

                }

                // The animation worker is picked by interface mode, and CancelAsync is called only
                // while that worker is busy.
                if (b_new_evrilio)
                {
                    if (bgw_gif_btt_start_new.IsBusy)
                    {
                        bgw_gif_btt_start_new.CancelAsync();
                    }
                }
                else
                {
                    if (GifWorker.IsBusy)
                    {
                        GifWorker.CancelAsync();
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }


        #endregion bgW_start

    }
}

/*
 * Handles the chat window's per-conversation actions and the local server's lifecycle for this
 * form. Menu handlers take a conversation number from the tail of the clicked item's name. With a
 * prefix such as Glo.ds or Glo.dc, that number keys tab pages, friend panels and slots in the
 * 500-entry socket arrays. Closing a conversation frees its slot by adding the number to
 * list_index_sock or list_index_sock_C. File sending and receiving run on new threads, while
 * connecting and starting the hotspot go through background workers. F_prepare_server_value must
 * run before the server code touches SocketArray, arry_ip_connected or list_connect_ip.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using System.Threading;

using System.Resources;
using System.IO;

using Microsoft.WindowsAPICodePack.Shell;
using Microsoft.WindowsAPICodePack.Dialogs;

using System.Runtime.CompilerServices;

using System.Security.Cryptography;

using System.Diagnostics;
using TagLib;
using TextBox = System.Windows.Forms.TextBox;
using File = System.IO.File;


namespace FileTransfer
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Closes the conversation whose context menu was used. The clicked item sits under a
        /// parent menu item whose ToolStrip lives on the conversation's TabPage, so OwnerItem,
        /// Owner and Parent walk up to that page. The page's name prefix decides which socket
        /// tables are affected. Any failure, including a parent that is not a TabPage, reaches the
        /// outer catch and is shown with Glo.err_close appended.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void button_finish_connection_Click(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem contextmenu_sender = (ToolStripMenuItem)sender;
                ToolStripItem s = contextmenu_sender.OwnerItem;
                Control conv_sender = s.Owner;
                conv_sender = conv_sender.Parent;
                TabPage page_sender = (TabPage)conv_sender;
                // The first eight characters of the item name are a fixed prefix and the rest is
                // the conversation number. For example, eight prefix characters followed by "12"
                // give "12" and index 12. A non-numeric tail makes Convert.ToInt32 throw.
                string str_n_contextmenu_sender = contextmenu_sender.Name.Substring(8, contextmenu_sender.Name.Length-8);
                int i_n_contextmenu_sender = Convert.ToInt32(str_n_contextmenu_sender);
                bool servidor = conv_sender.Name.StartsWith(Glo.ds);
                
                if (conv_sender.Name.StartsWith(Glo.ds) || conv_sender.Name.StartsWith(Glo.dc))
                {
                    // Stops any running file transfer on this conversation. Both index and side
                    // must match because server and client numbering overlap.
                    foreach(Socket_transfering s_trans in list_sock_transfering)
                    {
                        if (s_trans.index == i_n_contextmenu_sender && s_trans.b_servidor == servidor)
                        {
                            try
                            {
                                s_trans.socket.Shutdown(SocketShutdown.Both);
                                s_trans.socket.Close();
                                // The break right after Remove is required, because continuing a
                                // foreach over a List that was just modified throws
                                // InvalidOperationException. If Shutdown or Close throws, the
                                // entry stays in the list and the search goes on.
                                list_sock_transfering.Remove(s_trans);
                                break;
                            }
                            catch (Exception) { }
                        }
                    }
                }

                if (servidor)
                {
                    // Returning the number to list_index_sock makes the slot reusable for a later
                    // connection. The Contains check keeps the same slot from being queued twice
                    // if the close runs again.
                    if (!list_index_sock.Contains(i_n_contextmenu_sender))
                        list_index_sock.Add(i_n_contextmenu_sender);
                    tbc_chat.TabPages.RemoveByKey(Glo.ds + str_n_contextmenu_sender);
                    flp_friends.Controls.RemoveByKey(Glo.ds + str_n_contextmenu_sender);
                    // The IP recorded for this slot is dropped from list_connect_ip, so the
                    // address no longer counts as connected.
                    string str_ip = arry_ip_connected[i_n_contextmenu_sender];
                    if (list_connect_ip.Contains(str_ip))
                        list_connect_ip.Remove(str_ip);
                    try
                    {
                        SocketArray[i_n_contextmenu_sender].Shutdown(SocketShutdown.Both);
                        SocketArray[i_n_contextmenu_sender].Close();
                    }
                    catch (Exception) { }
                }
                else if (conv_sender.Name.StartsWith(Glo.dc))
                {
                    tbc_chat.TabPages.RemoveByKey(Glo.dc + str_n_contextmenu_sender);
                    flp_friends.Controls.RemoveByKey(Glo.dc + str_n_contextmenu_sender);
                    if (!list_index_sock_C.Contains(i_n_contextmenu_sender))
                        list_index_sock_C.Add(i_n_contextmenu_sender);
                    try
                    {
                        SocketArray_C[i_n_contextmenu_sender].Shutdown(SocketShutdown.Both);
                        // The client socket is closed 100 ms after Shutdown, and the pause blocks
                        // the calling thread for that time.
                        Thread.Sleep(100);
                        SocketArray_C[i_n_contextmenu_sender].Close();
                    }
                    catch (Exception) { }
                }
                else if (conv_sender.Name.StartsWith(Glo.g))
                {
                    tbc_chat.TabPages.RemoveByKey(Glo.g + str_n_contextmenu_sender);
                    flp_friends.Controls.RemoveByKey(Glo.g + str_n_contextmenu_sender);
                }
                else if (conv_sender.Name.StartsWith(Glo.l))
                {
                    tbc_chat.TabPages.RemoveByKey(Glo.l + str_n_contextmenu_sender);
                    flp_friends.Controls.RemoveByKey(Glo.l + str_n_contextmenu_sender);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString() + Glo.err_close);
            }
        }

        /// <summary>
        /// Toggles the label keyed sv_dc + Glo.ign_l + number on the conversation page and resizes
        /// its reply panel. The key prefix is the first character of the menu item name, and the
        /// number is everything after the eighth character. Checking shrinks the panel by 36 pixels
        /// and unchecking grows it by 36. The height returns to its start only when Checked
        /// alternates on each call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btt_enable_chat(object sender, EventArgs e)
        {
            ToolStripMenuItem s = (ToolStripMenuItem)sender;

            string str_n = s.Name.Substring(8, s.Name.Length-8);
            string sv_dc = (s.Name.Substring(0, 1));
            string s_key_page = sv_dc + str_n;
            string s_key_lbl = sv_dc + Glo.ign_l + str_n;
            string s_key_reply_panel = sv_dc + Glo.rep_p + str_n;

            tbc_chat.TabPages[s_key_page].Controls[s_key_lbl].Visible = s.Checked;

            if (s.Checked)
            {
                tbc_chat.TabPages[s_key_page].Controls[s_key_reply_panel].Size = new Size(tbc_chat.TabPages[s_key_page].Controls[s_key_reply_panel].Width, tbc_chat.TabPages[s_key_page].Controls[s_key_reply_panel].Height - 36);
            }
            else
                tbc_chat.TabPages[s_key_page].Controls[s_key_reply_panel].Size = new Size(tbc_chat.TabPages[s_key_page].Controls[s_key_reply_panel].Width, tbc_chat.TabPages[s_key_page].Controls[s_key_reply_panel].Height + 36);
        }

        /// <summary>
        /// Lets the user pick what to send on a conversation and hands the choice to
        /// F_send_file_drop on a new thread, so the transfer runs off the UI thread. arg.servidor
        /// is true only when the item name begins with Glo.ds. If the eighth character of the name
        /// is 'd', one folder is chosen and array_files is empty. Otherwise any number of files is
        /// chosen and array_folder is empty. Cancelling either dialog returns without starting a
        /// thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void button_send_file_Click(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem s = (ToolStripMenuItem)sender;
                string n = s.Name.Substring(8, s.Name.Length - 8);
                arg_to_F_send_File_drop arg = new arg_to_F_send_File_drop();
                arg.index = Convert.ToInt32(n);
                arg.servidor = s.Name.IndexOf(Glo.ds) == 0;

                if (s.Name[7] == 'd')
                {
                    CommonOpenFileDialog dialog_cmm_open = new CommonOpenFileDialog();
                    dialog_cmm_open.IsFolderPicker = true;
                    dialog_cmm_open.Title = dialog_cmm_open.Title = Glo.es;
                    if (dialog_cmm_open.ShowDialog() != CommonFileDialogResult.Ok)
                        return;
                    arg.array_files = new string[0];
                    arg.array_folder = new string[] { dialog_cmm_open.FileName };
                }
                else
                {
                    OpenFileDialog dialog_open = new OpenFileDialog();
                    dialog_open.Multiselect = true;
                    dialog_open.Title = rss_lang.GetString(Glo.p);
                    if (dialog_open.ShowDialog() != DialogResult.OK)
                        return;
                    arg.array_files = dialog_open.FileNames;
                    arg.array_folder = new string[0];
                }

                Thread t_recv_fl_drop = new Thread(F_send_file_drop);
                t_recv_fl_drop.Start(arg);
            }
            catch (Exception ex)
            {
                F_show_tooltip(Glo.ew, 5000);
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Paints a solid border in the form's own back color around e.ClipRectangle, the area
        /// being repainted, rather than around the whole control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void flp_chat_paint(object sender, PaintEventArgs e)
        {
            try
            {
                Rectangle bounds = e.ClipRectangle;
                ControlPaint.DrawBorder(e.Graphics, bounds, this.BackColor, ButtonBorderStyle.Solid);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Opens the file behind a clicked media panel, whose Tag holds its full path.
        /// Process.Start runs Glo.f with the path formatted into Glo.fl. If the path no longer
        /// exists, a tooltip appears instead of an error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void painel_file_Click(object sender, EventArgs e)
        {
            try
            {
                MediaPanel media = (MediaPanel)sender;
                string fileToLook = media.Tag.ToString();
                if (File.Exists(fileToLook))
                {
                    Process.Start(Glo.f, String.Format(Glo.fl, fileToLook));
                }
                else
                {
                    F_show_tooltip(Glo.i + rss_lang.GetString(Glo.not_found), 6000);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                F_show_tooltip(Glo.ew_open, 5000);
            }
        }

        /// <summary>
        /// Puts the server controls back in the stopped state. When called from a worker thread it
        /// re-posts itself with BeginInvoke, which returns without waiting. Whatever enabled is,
        /// the start button is re-enabled, its caption reset and servidor_up set to 0. The enabled
        /// value drives the Wi-Fi inputs, while the server IP label and peer counter get the
        /// opposite visibility. Exceptions are swallowed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void F_tb_start_server_dsb_ctrls(bool enabled)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    dlg_bool d = new dlg_bool(F_tb_start_server_dsb_ctrls);
                    this.BeginInvoke(d, new object[] { enabled });
                }
                else
                {
                    if (b_new_evrilio)
                    {
                        btt_start_new.Enabled = true;
                        lbl_start.Text = rss_lang.GetString(Glo.ay);
                    }
                    else
                    {
                        btt_start.Enabled = true;
                        btt_start.Text = rss_lang.GetString(Glo.ay);
                    }
                    servidor_up = 0;
                    lbl_server_ip.Visible = !enabled;
                    if (b_hostedNetwork)
                    {
                        tbx_wifi_name.Enabled = enabled;
                        tbx_wifi_pass.Enabled = enabled;
                    }
                    else
                    {
                        cbbx_list_rede.Enabled = enabled;
                    }
                    // The peer counter restarts at zero, shown after the Glo.bc text.
                    lbl_num_peer.Text = rss_lang.GetString(Glo.bc) + "0";
                    lbl_num_peer.Visible = !enabled;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Builds a WLAN network description from an SSID, a security option and a password, then
        /// passes it to F_connect_wifi. op picks the pairing: 0 is WPA-PSK with CCMP, 1 is RSNA-PSK
        /// with CCMP, 2 is WPA-PSK with TKIP and 3 is RSNA-PSK with TKIP. Any other value leaves
        /// both algorithm fields at the struct's default.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void F_qr_connect_ssid(string ssid, int op, string password)
        {
            Wlanapi.WLAN_AVAILABLE_NETWORK wlan_con = new Wlanapi.WLAN_AVAILABLE_NETWORK();
            wlan_con.dot11Ssid.ucSSID = ssid;
            wlan_con.dot11Ssid.uSSIDLength = (uint)ssid.Length;
            if (op == 0)
            {
                wlan_con.dot11DefaultAuthAlgorithm = Wlanapi.DOT11_AUTH_ALGORITHM.DOT11_AUTH_ALGO_WPA_PSK;
                wlan_con.dot11DefaultCipherAlgorithm = Wlanapi.DOT11_CIPHER_ALGORITHM.DOT11_CIPHER_ALGO_CCMP;
            }
            else if (op == 1)
            {
                wlan_con.dot11DefaultAuthAlgorithm = Wlanapi.DOT11_AUTH_ALGORITHM.DOT11_AUTH_ALGO_RSNA_PSK;
                wlan_con.dot11DefaultCipherAlgorithm = Wlanapi.DOT11_CIPHER_ALGORITHM.DOT11_CIPHER_ALGO_CCMP;
            }
            else if (op == 2)
            {
                wlan_con.dot11DefaultAuthAlgorithm = Wlanapi.DOT11_AUTH_ALGORITHM.DOT11_AUTH_ALGO_WPA_PSK;
                wlan_con.dot11DefaultCipherAlgorithm = Wlanapi.DOT11_CIPHER_ALGORITHM.DOT11_CIPHER_ALGO_TKIP;
            }
            else if (op == 3)
            {
                wlan_con.dot11DefaultAuthAlgorithm = Wlanapi.DOT11_AUTH_ALGORITHM.DOT11_AUTH_ALGO_RSNA_PSK;
                wlan_con.dot11DefaultCipherAlgorithm = Wlanapi.DOT11_CIPHER_ALGORITHM.DOT11_CIPHER_ALGO_TKIP;
            }

            F_connect_wifi(wlan_con, password);
        }

        /// <summary>
        /// Starts a connection to the given IP address text. Called from another thread, it re-runs
        /// itself synchronously on the UI thread with Invoke. The client tables are allocated on
        /// first use with 500 slots. A tooltip refuses the connection when no freed slot is waiting
        /// in list_index_sock_C and EventTotal_C has reached 499, or when the text is not an IP
        /// address. In both cases the animation worker is cancelled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void F_connect_peer(string str_ip)
        {
            IPAddress ip;
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new Action(() => F_connect_peer(str_ip)));
                    return;
                }
                if (SocketArray_C == null)
                {
                    SocketArray_C = new Socket[500];
                    list_index_sock_C = new List<int>();
                    l_bytes_client = new long[500];
                }
                if (list_index_sock_C.Count == 0 && EventTotal_C >= 499)
                {
                    F_show_tooltip(Glo.i + rss_lang.GetString(Glo.bd), 5000);
                    if (GifWorker.IsBusy)
                        GifWorker.CancelAsync();
                    return;
                }
                if (IPAddress.TryParse(str_ip, out ip) == false)
                {
                    F_show_tooltip(Glo.i + rss_lang.GetString(Glo.be), 5000);
                    if (GifWorker.IsBusy)
                        GifWorker.CancelAsync();
                    return;
                }
                tbx_find_peer.Enabled = false;
                btt_find_peer.Enabled = false;
                // The find-peer box and button are disabled before the worker runs, and
                // bgw_connect receives the address in IPAddress.ToString form. If a connect is
                // already running, only a busy tooltip is shown, though the animation still
                // starts.
                if (ip != null)
                {
                    if (!bgw_connect.IsBusy)
                    {
                        bgw_connect.RunWorkerAsync(ip.ToString());
                        if (!GifWorker.IsBusy)
                            GifWorker.RunWorkerAsync();
                    }
                    else
                    {
                        F_show_tooltip(Glo.gi + rss_lang.GetString(Glo.bf), 6000);
                        if (!GifWorker.IsBusy)
                            GifWorker.RunWorkerAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                F_show_tooltip(Glo.bj, 7000);
                if (GifWorker.IsBusy)
                    GifWorker.CancelAsync();
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Resets server-side bookkeeping: connected IPs, freed slot numbers, sockets, per-slot
        /// byte counters and per-slot IPs. Each array has 500 entries, so a conversation number
        /// indexes them directly. Any earlier contents are discarded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void F_prepare_server_value()
        {
            list_connect_ip = new List<string>();
            list_index_sock = new List<int>();
            SocketArray = new Socket[500];
            l_bytes_servidor = new long[500];
            arry_ip_connected = new string[500];
        }

        /// <summary>
        /// Starts the server when servidor_up is 0 and stops it otherwise. Starting disables the
        /// start button, picks an SSID and password for the hosted network and hands them to
        /// bgw_star_svc, then runs one of two animation workers. Without a hosted network only the
        /// animation starts. Stopping asks for confirmation if a server-side transfer is running,
        /// stops the hotspot and restores the controls through F_tb_start_server_dsb_ctrls(true).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void F_start_server()
        {
            try
            {
                //comecar servico
                if (servidor_up == 0)
                {
                    if (b_new_evrilio)
                    {
                        lbl_start.Text = rss_lang.GetString(Glo.bl);
                        btt_start_new.Enabled = false;
                    }
                    else
                    {
                        btt_start.Enabled = false;
                        btt_start.Text = rss_lang.GetString(Glo.bl);
                    }
                    if (b_hostedNetwork)
                    {
                        string ssid;
                        string pass;
                        if (!b_new_evrilio)
                        {
                            // The typed password must be 8 to 63 characters, the WPA passphrase
                            // length range. A password outside that range or an empty name
                            // restores the controls and stops here.
                            if (tbx_wifi_pass.Text.Length < 8 || tbx_wifi_pass.Text.Length > 63)
                            {
                                F_show_tooltip(Glo.i + rss_lang.GetString(Glo.fu), 6000);
                                F_tb_start_server_dsb_ctrls(true);
                                return;
                            }
                            if (tbx_wifi_name.Text == "")
                            {
                                F_show_tooltip(Glo.i + rss_lang.GetString(Glo.fv), 6000);
                                F_tb_start_server_dsb_ctrls(true);
                                return;
                            }
                            ssid = tbx_wifi_name.Text;
                            pass = tbx_wifi_pass.Text;
                        }
                        else
                        {
                            if (!Properties.Settings.Default.adv_segurity)
                            {
                                ssid = Glo.h + Properties.Settings.Default.PC_name;//como se fosse uma sala publica
                                pass = Glo.e; //senha padrao
                            }
                            else
                            {
                                // Random.Next(1000, 9999) excludes its upper bound, so the SSID
                                // suffix runs from 1000 to 9998.
                                Random rg = new Random();
                                ssid = Glo.k + rg.Next(1000, 9999);
                                byte[] rnd_bytes = new byte[4];
                                using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
                                    rng.GetBytes(rnd_bytes);
                                // Four random bytes read as a UInt32, taken modulo 80000000, give
                                // 0 to 79999999. That fits in an int, so the password is an
                                // eight-digit number from 10000000 to 89999999. For example, a
                                // UInt32 of 80000005 leaves remainder 5 and gives password
                                // "10000005".
                                pass = "" + (10000000 + (int)(BitConverter.ToUInt32(rnd_bytes, 0) % 80000000));
                            }
                        }

                        arg_to_bgw arg = new arg_to_bgw();
                        arg.str_ssid = ssid;
                        arg.str_key = pass;
                        // The worker receives the SSID, the key and a starting count of zero
                        // persons.
                        arg.int_num_of_persons = 0;
                        bgw_star_svc.RunWorkerAsync(arg);
                    }
                    if (b_new_evrilio)
                    {
                        if (!bgw_gif_btt_start_new.IsBusy)
                            bgw_gif_btt_start_new.RunWorkerAsync();
                    }
                    else
                    {
                        if (!GifWorker.IsBusy)
                            GifWorker.RunWorkerAsync();
                    }
                }
                else
                {
                    // Only the first server-side transfer found triggers the question. Yes breaks
                    // out and continues the shutdown; No returns and leaves the server running.
                    if (list_sock_transfering != null && list_sock_transfering.Count > 0)
                    {
                        foreach (Socket_transfering v in list_sock_transfering)
                        {
                            if (v.b_servidor)
                            {
                                if (MessageBox.Show(rss_lang.GetString(Glo.ex), Glo.es, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                    break;
                                else
                                    return;
                            }
                        }
                    }
                    if (b_new_evrilio)
                        btt_start_new.Enabled = false;
                    else
                        btt_start.Enabled = false;
                    if (b_hostedNetwork)
                    {
                        // The created flag is cleared before the hotspot on handle h_wifi_h is
                        // stopped.
                        if (b_network_created)
                        {
                            b_network_created = false;
                        }
                        WlanHostedNetwork.F_w_stop_hotspot(h_wifi_h);
                    }
                    F_tb_start_server_dsb_ctrls(true);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                F_show_tooltip(Glo.fa, 5000);
            }
        }

        /// <summary>
        /// Reacts to an incoming chat message on conversation index. A message starting with
        /// Glo.fb, Glo.fc or Glo.m offers files. It plays a sound and asks for a folder, then
        /// starts F_recv_file_drop on a new thread with a rewritten offer. A message starting with
        /// Glo.dd becomes a panel on the conversation. Other messages are ignored, and any failure
        /// shows the Glo.ew tooltip.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void F_add_new_message(string msg, int index, bool b_servidor)
        {
            try
            {
                if (msg.StartsWith(Glo.fb) || msg.StartsWith(Glo.fc) || msg.StartsWith(Glo.m))
                {
                    // The key prefix picks the kind of receive. It is Glo.g for Glo.fb offers,
                    // Glo.key_dg when the text starts with Glo.dg, and Glo.key_m otherwise.
                    string key;
                    if (msg.StartsWith(Glo.fb))
                        key = Glo.g;
                    else if (msg.StartsWith(Glo.dg))
                        key = Glo.key_dg;
                    else
                        key = Glo.key_m;
                    F_play_sound(Glo.fd);
                    // The offer carries numbers between delimiters. The file count lies between
                    // the first Glo.br and the first Glo.bs, and the total size between the last
                    // Glo.br and the last Glo.bs. A path length lies between the last Glo.dh and
                    // the last Glo.di. For example, a first Glo.br at 4 and first Glo.bs at 7 give
                    // Substring(5, 2), the two characters between them.
                    int dp1 = msg.LastIndexOf(Glo.br);
                    int dp2 = msg.LastIndexOf(Glo.bs);
                    int s_p1 = msg.LastIndexOf(Glo.dh);
                    int s_p2 = msg.LastIndexOf(Glo.di);
                    int dp_1 = msg.IndexOf(Glo.br);
                    int dp_2 = msg.IndexOf(Glo.bs);
                    int i_n = Convert.ToInt32(msg.Substring(dp_1 + 1, dp_2 - dp_1 - 1));
                    Int64 l_size = Convert.ToInt64(msg.Substring(dp1 + 1, dp2 - dp1 - 1));
                    string key_panel = Glo.dc;
                    if (b_servidor) key_panel = Glo.ds;
                    key_panel += index.ToString();
                    CommonOpenFileDialog cmm_save = new CommonOpenFileDialog();
                    cmm_save.IsFolderPicker = true;
                    // The dialog title shows the peer's friend panel text, the count with a
                    // singular or plural word, and the size from F_convert_bytes.
                    string s_num_file = i_n > 1 ? rss_lang.GetString(Glo.au) : rss_lang.GetString(Glo.at);
                    cmm_save.Title = flp_friends.Controls[key_panel].Text + Glo.fh + i_n + Glo.u + s_num_file + Glo.fi + F_convert_bytes(l_size) + ")...";
                    // The folder prompt repeats until a usable folder is chosen. Cancelling sends
                    // Glo.fj back to the peer and drops the offer.
                    while (true)
                    {
                        if (cmm_save.ShowDialog() != CommonFileDialogResult.Ok)
                        {
                            send_msg(Glo.fj, index, b_servidor);
                            return;
                        }
                        try
                        {
                            string dir_to_save = cmm_save.FileName;
                            // A trailing Glo.dir_sep is added when missing, so the folder length
                            // counted below and the test file name join onto a path ending in a
                            // separator.
                            if (dir_to_save.LastIndexOf(Glo.dir_sep) != dir_to_save.Length - 1) dir_to_save += Glo.dir_sep;
                            int i_size_path_name = Convert.ToInt32(msg.Substring(s_p1 + 1, s_p2 - s_p1 - 1));
                            i_size_path_name = i_size_path_name + dir_to_save.Length;
                            // The announced path length plus the folder length must not exceed
                            // 260, the classic Windows path limit. For example, 240 plus a
                            // 30-character folder gives 270, and the user is asked again.
                            if (i_size_path_name > 260)
                            {
                                MessageBox.Show(rss_lang.GetString(Glo.fk), Glo.es, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                continue;
                            }
                            DriveInfo[] drives_i = DriveInfo.GetDrives();
                            DirectoryInfo d = new DirectoryInfo(dir_to_save);
                            bool b_no_space = false;
                            // The folder's drive is found by comparing root names. If that drive's
                            // free space is below the announced total size, the user is asked for
                            // another folder.
                            foreach (DriveInfo drive in drives_i)
                            {
                                if (d.Root.Name == drive.Name && drive.AvailableFreeSpace < l_size)
                                {
                                    MessageBox.Show(string.Format(rss_lang.GetString(Glo.fw), drive.Name), Glo.es, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    b_no_space = true;
                                    break;
                                }
                            }
                            if (b_no_space)
                                continue;
                            // Creating and deleting f.tmp confirms the folder can be written
                            // before the transfer starts. An access error or a too-long path shows
                            // a message and the loop asks again. Any other exception ends the
                            // loop, and the transfer proceeds with the chosen folder.
                            FileStream fs_tmp_create_file_to_test = new FileStream(dir_to_save + "f.tmp", FileMode.Create);
                            fs_tmp_create_file_to_test.Close();
                            File.Delete(dir_to_save + "f.tmp");
                            break;
                        }
                        catch (UnauthorizedAccessException ex2)
                        {
                            MessageBox.Show(Glo.da, Glo.es, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        catch (PathTooLongException ex)
                        {
                            MessageBox.Show(Glo.gb, Glo.es, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message + "...");
                            break;
                        }
                    }
                    string save_at = cmm_save.FileName;
                    // The rewritten message adds Glo.gc for the server side or Glo.ge for the
                    // client side, then the index, Glo.gd, the folder and a closing '>'.
                    // F_recv_file_drop receives it as its thread argument.
                    if (b_servidor) msg = key + msg + Glo.gc + index.ToString() + Glo.gd + save_at + ">";
                    else msg = key + msg + Glo.ge + index.ToString() + Glo.gd + save_at + ">";
                    Thread t_recv_fl_drop = new Thread(F_recv_file_drop);
                    t_recv_fl_drop.Start(msg);
                }
                else if (msg.StartsWith(Glo.dd))
                {
                    // Glo.dd messages are drawn as a received panel on this conversation before
                    // the sound plays.
                    F_add_panel_to_flp(index, b_servidor, false, msg, false);
                    F_play_sound(Glo.fd);
                }
            }
            catch (Exception)
            {
                F_show_tooltip(Glo.ew, 5000);
            }
        }



    }
}

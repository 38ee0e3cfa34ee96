/*
 * Partial Form1 code that covers Wi-Fi connection, chat message bubbles, drag-and-drop file
 * sending, transfer progress display and per-session socket slots. A worker thread polls the
 * wireless interface and the access point address, then either posts the connection step to the UI
 * thread or reports failure through a tooltip. Every chat session is found only through control
 * names built from a side prefix and an index: server sessions use tab "flp_S"+index holding panel
 * "connected_c"+index, and client sessions use "flp_C"+index holding "connected_s"+index. Several
 * methods check InvokeRequired and re-post themselves with BeginInvoke before touching controls,
 * and most of them swallow exceptions caused by missing controls. Progress reports for finished or
 * failed transfers come back into the chat as file bubbles.
 */
using System;
using System.IO;
using System.Net;
using System.Web;
using System.Linq;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Resources;
using System.Threading;
using System.Security.AccessControl;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Microsoft.WindowsAPICodePack.Shell;
using Microsoft.WindowsAPICodePack.Shell.PropertySystem;
using DirectShowLib;

namespace FileTransfer
{
    public partial class Form1 : Form
    {
        #region wifi_connect
        /// <summary>
        /// Meant for a worker thread: it blocks with Thread.Sleep and hands all UI work to
        /// BeginInvoke or to methods that marshal themselves. The parms argument is not read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void F_prepare_to_connect(object parms)
        {
            // The interface state is checked up to 20 times, 500 ms apart, which gives roughly ten
            // seconds before the final failure report below.
            for (int i = 0; i < 20; i++)
            {
                Wlanapi.WLAN_INTERFACE_STATE temp = Wlanapi.F_get_State(h_wifi_h, wifi_guid);
                if (temp == Wlanapi.WLAN_INTERFACE_STATE.wlan_interface_state_connected)
                {
                    // Once connected, k counts attempts to get a usable address. This loop has no
                    // bound of its own and ends only through a return: it gives up at k == 20
                    // while the address still fails to parse, or it connects when the condition
                    // further down holds.
                    for (int k = 1; ; k++)
                    {
                        IPAddress add;
                        string ip = Wlanapi.F_get_AP_IP();
                        bool found = false;
                        // This branch is taken only when no QR address is set and the AP address
                        // fails to parse. IPAddress.TryParse leaves add null on failure, and the
                        // connect test below relies on that.
                        if (!IPAddress.TryParse(ip, out add) && qr_code.str_ip_to_connect == "")
                        {
                            // On the fifth attempt with no AP address at all, the device discovery
                            // peer list is searched for seven seconds for a peer whose Name equals
                            // str_ssid without its first seven characters. When several peers
                            // match, the last one wins.
                            if (ip == null && k == 5)
                            {
                                for (int j = 0; j < 7; j++)
                                {
                                    Thread.Sleep(1000);
                                    List<PeerInfo> temp_peeRInfo = deviceDiscover.list_peerInfo;
                                    foreach (PeerInfo item in temp_peeRInfo)
                                    {
                                        if (item.Name == str_ssid.Substring(7))
                                        {
                                            ip = item.IP;
                                            found = true;
                                        }
                                    }
                                }
                                // No peer matched, so the loop tries again with no extra delay,
                                // since the seven-second search has already waited.
                                if (!found)
                                {
                                    continue;
                                }
                            }
                            else if (k == 20)
                            {
                                // After 20 failed attempts the animation worker is cancelled and
                                // the failure tooltip is shown.
                                if (GifWorker.IsBusy)
                                {
                                    GifWorker.CancelAsync();
                                }
                                F_show_msg_not_connect();
                                return;
                            }
                            else
                            {
                                // Any other failed attempt waits half a second before the next
                                // one.
                                Thread.Sleep(500);
                                continue;
                            }
                        }
                        // The connection goes ahead when a peer matched, the AP address parsed and
                        // starts with 192.168., a QR address was scanned, or attempt 10 is reached
                        // with an address that parsed. A parsed address outside 192.168. before
                        // attempt 10 loops again at once.
                        if (found || (add != null && add.ToString().StartsWith("192.168.")) || k == 10 || qr_code.str_ip_to_connect != "")
                        {
                            // UI controls may only be touched on the UI thread, so the connection
                            // setup is posted there and this worker returns at once. A scanned QR
                            // address takes precedence over the one found here.
                            AutoConnectContext context = new AutoConnectContext();
                            // context.ip holds the peer or AP address. When a QR address is set,
                            // it may be null or not an address at all.
                            context.Host = this;
                            context.ip = ip;
                            this.BeginInvoke(new Action(context.ConnectOrOpen));
                            return;
                        }
                    }
                }
                else if (temp == Wlanapi.WLAN_INTERFACE_STATE.wlan_interface_state_not_ready || temp == Wlanapi.WLAN_INTERFACE_STATE.wlan_interface_state_disconnected || temp == Wlanapi.WLAN_INTERFACE_STATE.wlan_interface_state_disconnecting)
                {
                    // Down states end the wait at once instead of using the remaining rounds.
                    if (GifWorker.IsBusy)
                    {
                        GifWorker.CancelAsync();
                    }
                    F_show_msg_not_connect();
                    return;
                }

                // Any other state is polled again after 500 ms.
                Thread.Sleep(500);
            }

            // All 20 rounds passed without reaching either a connected state or a down state.
            if (GifWorker.IsBusy)
            {
                GifWorker.CancelAsync();
            }
            F_show_msg_not_connect();
        }

        /// <summary>
        /// Stops the search-button animation worker, then shows the error tooltip for six seconds.
        /// Every failure exit of F_prepare_to_connect uses this method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void F_show_msg_not_connect()
        {
            if (bgw_gif_btt_search.IsBusy)
            {
                bgw_gif_btt_search.CancelAsync();
            }

            F_show_tooltip(Brand.rsx.Names.STR_MENU_TOP_ERROR + rss_lang.GetString("error_wifi"), 6000);
        }
        #endregion
        #region Add msg to chat

        #region F_add_panel
        /// <summary>
        /// Adds one chat bubble for a text, URL or file message to session index on the given side,
        /// and me picks right or left anchoring. Off the UI thread it re-posts itself with
        /// BeginInvoke and returns before the bubble exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void F_add_panel_to_flp(int index, bool servidor, bool me, string msg, bool b_error)
        {
            if (this.InvokeRequired)
            {
                dlg_int_bool_bool_str_bool d = new dlg_int_bool_bool_str_bool(F_add_panel_to_flp);
                this.BeginInvoke(d, new object[] { index, servidor, me, msg, b_error });
            }
            else
            {
                try
                {
                    string str_panel;
                    if (servidor)
                    {
                        str_panel = "flp_S";
                    }
                    else
                    {
                        str_panel = "flp_C";
                    }

                    // The name flp_S_msg_<index> or flp_C_msg_<index> lets F_chat_file_DragDrop
                    // recover the session index when files are dropped on a bubble.
                    MediaPanel msg_panel = new MediaPanel();
                    msg_panel.Name = str_panel + "_msg_" + index;
                    // The 2000-pixel height only sets up a measuring box. Trimmed by 8 by 4
                    // pixels, it bounds MeasureString below, and the panel is then resized to the
                    // measured text.
                    msg_panel.Size = new Size(flp_size - 53, 2000);
                    msg_panel.Visible = true;
                    msg_panel.string_msg = msg;
                    msg_panel.BackColor = Color.WhiteSmoke;
                    msg_panel.b_side_me = me;
                    msg_panel.string_msg = msg;
 
                    // Each bubble accepts file drops and passes mouse down and move to the form's
                    // own handlers, so these work over bubbles as well as over the bare panel.
                    msg_panel.AllowDrop = true;
                    msg_panel.DragEnter += new DragEventHandler(F_chat_file_DragEnter);
                    msg_panel.DragDrop += new DragEventHandler(F_chat_file_DragDrop);
                    msg_panel.MouseDown += new MouseEventHandler(Form1_MouseDown);
                    msg_panel.MouseMove += new MouseEventHandler(Form1_MouseMove);
                   
                    if (me)
                    {
                        msg_panel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                    }
                    else
                    {
                        msg_panel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                    }


                    Graphics g = msg_panel.CreateGraphics();
                    Size s;
                    s = msg_panel.Size;
                    s.Width -= 8;
                    s.Height -= 4;
                    SizeF size_f = new SizeF(s.Width, s.Height);
                    Font font = new Font("Microsoft Sans Serif", 10);
                    SizeF f; 
                    // File messages start with one of two prefixes. The next line strips the first
                    // eight characters, so the name comes out intact only if both prefixes are
                    // eight characters long.
                    f = new SizeF(); if (msg.StartsWith(Brand.rsx.Names.STR_FILE) || msg.StartsWith(Brand.rsx.Names.STR_FILE_))
                    {
                        string filename = msg.Substring(8, msg.Length - 8);
                        msg_panel.string_msg = filename;

                        if (!b_error)
                        {
                            long length;
                            if (me)
                            {
                                // For own files the text is a local path. Tag keeps the full path,
                                // FileInfo supplies the size and only the file name is displayed.
                                // If the file is gone, reading Length throws and the catch below
                                // shows a message box.
                                msg_panel.Tag = filename;

                                FileInfo fi = new FileInfo(filename);
                                filename = Path.GetFileName(filename);

                                length = fi.Length;
                            }
                            else
                            {
                                // Received file text ends with the separator C7 followed by the
                                // size, e.g. a name, then C7, then "5120" gives length 5120. Seven
                                // more characters are then cut from the name before it goes into
                                // Tag. With no separator, LastIndexOf returns -1 and the whole
                                // text is parsed as the size.
                                int char_file_size = filename.LastIndexOf(Brand.rsx.Chars.C7);
                                length = Convert.ToInt64(filename.Substring(char_file_size + 1, filename.Length - char_file_size - 1));
                                filename = filename.Substring(0, char_file_size);
                                filename = filename.Substring(0, filename.Length - 7);
                                msg_panel.Tag = filename;

                                filename = Path.GetFileName(filename);
                            }

                            msg_panel.string_msg = filename;

                            msg_panel.Click += new EventHandler(painel_file_Click);
                            msg_panel.Cursor = Cursors.Hand;
                            // Successful file bubbles get the size tooltip formatted by
                            // F_convert_bytes, a hand cursor and the click handler.
                            ttp_geral.SetToolTip(msg_panel, F_convert_bytes(length));
                        }
                        else
                        {                          
                            // Failed transfers get a not-found tooltip. On own messages with the
                            // STR_FILE_ prefix it is replaced by one that carries an extra hint.
                            ttp_geral.SetToolTip(msg_panel, rss_lang.GetString("file_dir_not_fount"));

                            if (msg.StartsWith(Brand.rsx.Names.STR_FILE_))
                            {
                                if (me)
                                {
                                    ttp_geral.SetToolTip(msg_panel, rss_lang.GetString("file_dir_not_fount") + ":" + rss_lang.GetString("file_not_rm_hint"));
                                }
                            }

                            // Failed bubbles on the own side stay clickable, while failed bubbles
                            // on the received side get no click handler.
                            if (me)
                            {
                                FileInfo fi = new FileInfo(filename);

                                msg_panel.Click += new EventHandler(painel_file_Click);
                                msg_panel.Cursor = Cursors.Hand;
                            }
                        }
                    }
                    else if (msg.StartsWith(Brand.rsx.Names.STR_URL))
                    {
                        // URL messages lose their first three characters before they are
                        // displayed.
                        msg_panel.string_msg = msg.Substring(3);
                    }

                    // Text is measured inside the trimmed box, so long text wraps at its width.
                    // The bubble adds 15 pixels of width and 10 of height, e.g. text measured at
                    // 120 by 17 gives a 135 by 27 panel.
                    f = g.MeasureString(msg_panel.string_msg, font, size_f);
                    msg_panel.int_msg_height = (int)f.Height;
                    msg_panel.int_msg_width = (int)f.Width;
                    msg_panel.Width = (int)f.Width + 15;
                    msg_panel.Height = (int)f.Height + 10;
                    msg_panel.error = b_error;

                    string panel_name;
                    string tb_name;

                    // The server side looks in tab flp_S<index> for connected_c<index>, the client
                    // side in flp_C<index> for connected_s<index>. A tab renamed by
                    // F_disable_control is no longer found, so the lookup throws and the catch
                    // shows a message box.
                    if (servidor)
                    {
                        panel_name = "connected_c" + index;
                        tb_name = "flp_S" + index;
                    }
                    else
                    {
                        panel_name = "connected_s" + index;
                        tb_name = "flp_C" + index;
                    }

                    tbc_chat.Controls[tb_name].Controls[panel_name].Controls.Add(msg_panel);
                    FlowLayoutPanel flpnl = (FlowLayoutPanel)tbc_chat.Controls[tb_name].Controls[panel_name];
                    // Scrolls the panel so the newest bubble is visible.
                    flpnl.ScrollControlIntoView(msg_panel);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message + "Errow adding panel");
                }
            }
        }
        #endregion
        #region F_chat_file_DragDrop
        /// <summary>
        /// Drop handler shared by the session controls and every bubble. It only sorts the dropped
        /// paths, then starts F_send_file_drop on a new thread and returns. Every failure,
        /// including a name whose index will not parse, is swallowed by the empty catch.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void F_chat_file_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    Control c = (Control)sender;

                    // Only names that begin with flp_S count as the server side. Every other name,
                    // including a tab renamed to flp_f, is treated as client.
                    bool b_servidor = c.Name.StartsWith("flp_S");
                    int index;
                    // Recovers the session index from whichever control received the drop. For
                    // example, "flp_S3" has 'l' as its second character, so the name is cut after
                    // five characters, leaving "3"; a message panel "flp_S_msg_3" also drops its
                    // "_msg_". Names whose remainder is not a number throw, and the drop is
                    // silently ignored.
                    if (c.Name[1] == 'f' || c.Name[1] == 'p')
                    {
                        index = Convert.ToInt32(c.Name.Substring(4, c.Name.Length - 4));
                    }
                    else if (c.Name[1] == 'l')
                    {
                        index = Convert.ToInt32(c.Name.Substring(5, c.Name.Length - 5).Replace("_msg_", ""));
                    }
                    else
                    {
                        index = Convert.ToInt32(c.Name.Substring(1, c.Name.Length - 1));
                    }

                    string[] array = (string[])e.Data.GetData(DataFormats.FileDrop);

                    List<string> list_files = new List<string>();
                    List<string> list_dir = new List<string>();

                    // Directory.Exists splits the drop into folders and everything else, so a path
                    // that no longer exists is sent along with the files.
                    foreach (string item in array)
                    {
                        if (Directory.Exists(item))
                        {
                            list_dir.Add(item);
                        }
                        else
                        {
                            list_files.Add(item);
                        }
                    }

                    arg_to_F_send_File_drop arg = new arg_to_F_send_File_drop();
                    arg.index = index;
                    arg.servidor = b_servidor;
                    arg.array_files = list_files.ToArray();
                    arg.array_folder = list_dir.ToArray();

                    // The send runs off the UI thread. arg carries the index, the side and both
                    // path arrays.
                    Thread t = new Thread(new ParameterizedThreadStart(F_send_file_drop));
                    t.Start(arg);
                }
            }
            catch (Exception)
            {
                
            }
        }
        #endregion
        #region F_chat_file_DragEnter
        /// <summary>
        /// Offers Copy only for file drops in which every path is longer than three characters,
        /// which rejects drive roots such as C:\. Anything else gets DragDropEffects.None.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void F_chat_file_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] s = (string[])e.Data.GetData(DataFormats.FileDrop);

                foreach (string arq in s)
                {
                    if (arq.Length <= 3)
                    {
                        e.Effect = DragDropEffects.None;
                        return;
                    }
                }
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }
        #endregion
        #region F_disable_control
        /// <summary>
        /// Marks a session as disconnected: it hides the divider label and two buttons, shows the
        /// disconnected text, disables the first five menu items and blocks drops on the message
        /// panel. It re-posts itself to the UI thread when needed, and any missing control ends it
        /// silently through the catch.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void F_disable_control(int index, bool servidor)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    dlg_int_bool d = new dlg_int_bool(F_disable_control);
                    this.BeginInvoke(d, new object[] { index, servidor });
                }
                else
                {
                    string flp, ms, lbl, tab_off, lbl_div, panel_image,btt_return,btt_invisible;
                    if (servidor)
                    {
                        flp = "flp_S" + index;
                        ms = "ms_S" + index;
                        lbl = "lbl_S" + index;
                        panel_image = "connected_c" + index;
                        tab_off = "flp_f";
                        lbl_div = "lbl_c" + index;
                        btt_return = "btt_c_return" + index;
                        btt_invisible = "btt_c_invisible" + index;
                    }
                    else
                    {
                        flp = "flp_C" + index;
                        ms = "ms_C" + index;
                        lbl = "lbl_C" + index;
                        panel_image = "connected_s" + index;
                        tab_off = "flp_f";
                        lbl_div = "lbl_s" + index;
                        btt_return = "btt_s_return" + index;
                        btt_invisible = "btt_s_invisible" + index;
                    }

                    tbc_chat.TabPages[flp].Controls[lbl_div].Visible = false;
                    tbc_chat.TabPages[flp].Controls[btt_return].Visible = false;
                    tbc_chat.TabPages[flp].Controls[btt_invisible].Visible = false;


                    tbc_chat.TabPages[flp].Controls[lbl].Text = rss_lang.GetString("discon");
                    // MaximumSize caps the status label at 170 by 15 pixels, so the new text
                    // cannot grow it.
                    tbc_chat.TabPages[flp].Controls[lbl].MaximumSize = new Size(170, 15);
                    MenuStrip ms_tb = (MenuStrip)(tbc_chat.TabPages[flp].Controls[ms]);
                    ToolStripMenuItem tsm_p = (ToolStripMenuItem)ms_tb.Items[0];


                    tsm_p.DropDownItems[0].Enabled = false;
                    tsm_p.DropDownItems[1].Enabled = false;
                    tsm_p.DropDownItems[2].Enabled = false;
                    tsm_p.DropDownItems[3].Enabled = false;
                    tsm_p.DropDownItems[4].Enabled = false;

                    tbc_chat.TabPages[flp].Controls[panel_image].AllowDrop = false;
                    
                    // Inserting after the first character builds the temp label name, e.g. flp_S3
                    // becomes fbt_templp_S3.
                    string lbl_bt_temp = flp.Insert(1, "bt_temp");

                    ToolStripMenuItem tsm_p5 = (ToolStripMenuItem)tsm_p.DropDownItems[4];
                    // When the fifth menu item is checked, the temp label is hidden and its 36
                    // pixels go to the message panel. F_set_enable_ms adds and removes the same 36
                    // pixels.
                    if (tsm_p5.Checked)
                    {
                        tbc_chat.TabPages[flp].Controls[lbl_bt_temp].Visible = false;
                        tbc_chat.TabPages[flp].Controls[panel_image].Height += 36;
                    }

                    // The sidebar button in flp_friends shares the tab's name. On the selected tab
                    // only its text turns red; otherwise the background turns red with white text.
                    // The button and the status label both get Tag "0".
                    Button btt_mini_menu = ((Button)flp_friends.Controls[flp]);
                    if (btt_mini_menu != null)
                    {
                        if (tbc_chat.SelectedTab.Name == flp)
                        {
                            btt_mini_menu.ForeColor = Color.Red;
                        }
                        else
                        {
                            btt_mini_menu.BackColor = Color.Red;
                            btt_mini_menu.ForeColor = Color.White;
                        }

                        btt_mini_menu.Tag = "0";

                        tbc_chat.TabPages[flp].Controls[lbl].Tag = "0";
                    }

                    // Renames the tab and the sidebar button to flp_f<index>, after which lookups
                    // by the flp_S or flp_C name no longer find them. If flp_f<index> already
                    // exists, both keep their names. A missing sidebar button makes this step
                    // throw, and the catch below absorbs it.
                    if (tbc_chat.TabPages.IndexOfKey(tab_off + index) == -1)
                    {
                        TabPage temp_tab = tbc_chat.TabPages[flp];
                        temp_tab.Name = tab_off + index;
                        btt_mini_menu.Name = tab_off + index;

                    }
                }
            }
            catch (Exception)
            {

            }
        }
        #endregion
        #region F_set_enable_ms
        /// <summary>
        /// Enables or disables a session's controls by tab name tb. It covers menu items 0, 1, 2
        /// and 4 but leaves item 3 as it is, plus the return button and drops on the panel, the
        /// tab, the sidebar button and every bubble. It re-posts to the UI thread when needed and
        /// swallows lookup failures.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void F_set_enable_ms(string tb, string ms, bool enabled)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    dlg_str_str_bool d = new dlg_str_str_bool(F_set_enable_ms);
                    this.BeginInvoke(d, new object[] { tb, ms, enabled });
                }
                else
                {
                    MenuStrip mst = (MenuStrip)(tbc_chat.TabPages[tb].Controls[ms]);
                    ToolStripMenuItem tsm_p = (ToolStripMenuItem)mst.Items[0];
                    tsm_p.DropDownItems[0].Enabled = enabled;
                    tsm_p.DropDownItems[1].Enabled = enabled;
                    tsm_p.DropDownItems[2].Enabled = enabled;
                    tsm_p.DropDownItems[4].Enabled = enabled;
                    // A server tab "flp_S"+index holds "connected_c"+index, a client tab "connected_s".
                    string panel_name = (tb.StartsWith("flp_S") ? "connected_c" : "connected_s") + tb.Substring(5);
                    FlowLayoutPanel temp_flp = (FlowLayoutPanel)tbc_chat.TabPages[tb].Controls[panel_name];

                    // For example, tb flp_C2 gives panel connected_s2 and temp label
                    // fbt_templp_C2. When item 4 is checked, the label is shown or hidden, and the
                    // panel shrinks or grows by 36 pixels to match.
                    string lbl_bt_temp = tb.Insert(1, "bt_temp");
                    ToolStripMenuItem tsmt = (ToolStripMenuItem)tsm_p.DropDownItems[4];
                    if (tsmt.Checked)
                    {
                        if (enabled)
                        {
                            tbc_chat.TabPages[tb].Controls[panel_name].Size = new Size(tbc_chat.TabPages[tb].Controls[panel_name].Width, tbc_chat.TabPages[tb].Controls[panel_name].Height - 36);
                        }
                        else
                        {
                            tbc_chat.TabPages[tb].Controls[panel_name].Size = new Size(tbc_chat.TabPages[tb].Controls[panel_name].Width, tbc_chat.TabPages[tb].Controls[panel_name].Height + 36);
                        }

                        tbc_chat.TabPages[tb].Controls[lbl_bt_temp].Visible = enabled;

                    }
                    
                    // The return button name is built the same way, so flp_C2 becomes fbtt_lp_C2.
                    string panel_return = tb.Insert(1, "btt_");

                    tbc_chat.TabPages[tb].Controls[panel_return].Visible = enabled;

                    temp_flp.AllowDrop = enabled;
                    tbc_chat.TabPages[tb].AllowDrop = enabled;
                    flp_friends.Controls[tb].AllowDrop = enabled;

                    foreach (Control msg_panel in temp_flp.Controls)
                    {
                        msg_panel.AllowDrop = enabled;
                    }
                }
            }
            catch (Exception)
            {

            }
        }
        #endregion
        #region F_update_pgb
        /// <summary>
        /// Applies one progress report to tab tb_name. It does not check InvokeRequired, so callers
        /// must already be on the UI thread. The values -1 and -2 are failure codes; any other
        /// value sets the bar to percentagem_total and the label to arg_lbl_f.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void F_update_pgb(int percentagem, string tb_name, string pgb_name, string str_lbl_f, bool b_send, string file, bool imagem, string arg_lbl_f, int percentagem_total)
        {
            try
            {
                ProgressBar pgb;

                try
                {
                    // A missing tab yields null, the cast line throws, and the update ends
                    // quietly.
                    pgb = (ProgressBar)tbc_chat.TabPages[tb_name].Controls[pgb_name];
                }
                catch (Exception)
                {
                    return;
                }

                if (percentagem != -1 && percentagem != -2)
                {
                    pgb.Value = percentagem_total;
                    tbc_chat.TabPages[tb_name].Controls[str_lbl_f].Text = arg_lbl_f;
                }

                // At 100, or on failure, a file bubble is added unless file is empty. -2 picks the
                // STR_FILE_ prefix, and both failure codes mark the bubble as an error. For
                // example, -2 on flp_C4 calls F_add_panel_to_flp(4, false, b_send, STR_FILE_ +
                // file, true).
                if (percentagem == 100 || percentagem == -1 || percentagem == -2)
                {
                    if (file != "")
                    {
                        int int_tb_index = Convert.ToInt32(tb_name.Substring(5, tb_name.Length - 5));

                        if (percentagem == -2)
                        {
                            file = Brand.rsx.Names.STR_FILE_ + file;
                        }
                        else
                        {
                            file = Brand.rsx.Names.STR_FILE + file;
                        }
                      
                        bool error = percentagem == -1 || percentagem == -2;

                        if (tb_name.StartsWith("flp_S"))
                        {
                            F_add_panel_to_flp(int_tb_index, true, b_send, file, error);
                        }
                        else
                        {
                            F_add_panel_to_flp(int_tb_index, false, b_send, file, error);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other failure, such as an index that does not parse, shows a message box.
                MessageBox.Show(Brand.rsx.Strings.WHERE_SAVE + ex.Message);
            }
        }
        #endregion
        #region F_set_visible_pgb
        /// <summary>
        /// Shows or hides a transfer's progress widgets and sets the file label to a count text
        /// built from total_file. It re-posts to the UI thread when needed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void F_set_visible_pgb(string tb, string pgb, bool visible, string lbl_f, int total_file)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    dlg_str_str_bool_str_int d = new dlg_str_str_bool_str_int(F_set_visible_pgb);
                    this.BeginInvoke(d, new object[] { tb, pgb, visible, lbl_f, total_file });
                }
                else
                {
                    tbc_chat.TabPages[tb].Controls[pgb].Visible = visible;
                    tbc_chat.TabPages[tb].Controls[lbl_f].Visible = visible;
                    tbc_chat.TabPages[tb].Controls[lbl_f].Text = Brand.rsx.Names.FILE_TRANS + rss_lang.GetString("sourc")+Brand.rsx.Names.OF+total_file.ToString();

                    // Companion labels are found by rewriting the lbl_f name, e.g. lbl_f2 gives
                    // lbl_aspeed2, lbl_cspeed2 and lbl_remain2.
                    string lbl_average_speed = lbl_f.Replace("lbl_f", "lbl_aspeed");
                    string lbl_current_speed = lbl_f.Replace("lbl_f", "lbl_cspeed");
                    string lbl_remain = lbl_f.Replace("lbl_f", "lbl_remain");
                   
                    tbc_chat.TabPages[tb].Controls[lbl_average_speed].Visible = visible;
                    // The remaining-time label is shown exactly when the bar is hidden, the
                    // opposite of the average speed label.
                    tbc_chat.TabPages[tb].Controls[lbl_remain].Visible = !visible;

                    if (visible)
                    {
                        // The current speed label drops to 8 pt during a transfer and returns to
                        // 10 pt when the bar is hidden.
                        tbc_chat.TabPages[tb].Controls[lbl_current_speed].Font = new Font("Microsoft Sans Serif", 8f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                    }
                    else
                    {
                        tbc_chat.TabPages[tb].Controls[lbl_current_speed].Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                    }


                    if (visible)
                    {
                        // tm_sleep starts whenever a transfer is shown. On hide it stops only when
                        // list_sock_transfering is empty, so finishing one of several transfers
                        // leaves it running.
                        if (!tm_sleep.Enabled)
                        {
                            tm_sleep.Start();
                        }
                    }
                    else
                    {
                        if (tm_sleep.Enabled && list_sock_transfering.Count == 0)
                        {
                            tm_sleep.Stop();
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }
        #endregion
        #region pgb_mouse
        /// <summary>
        /// Shows the bar's value as a percentage for one second, 22 pixels above the bar at the
        /// fill edge. The value is read as percent: a 200-pixel bar at 40 places the tooltip at x =
        /// 80.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void pgb_mouse_enter(object sender, EventArgs e)
        {
            try
            {
                ProgressBar pgb = (ProgressBar)sender;

                float location = pgb.Width * 0.01f * pgb.Value;
                ttp_geral.Show(pgb.Value + Brand.rsx.Names.PERCENTAGEM, pgb, (int)location, -22, 1000);
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #endregion
        #region F_set_sock_event_enabled
        /// <summary>
        /// Fills the session socket slot for one side. Enabled stores s at index in SocketArray
        /// (server) or SocketArray_C (client); disabled puts a new unconnected IPv4 TCP socket
        /// there and ignores s. In both cases that side's update socket is closed after the slot is
        /// set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void F_set_sock_event_enabled(int index, bool b_servidor, bool enabled, Socket s)
        {

            if (enabled)
            {
                if (b_servidor)
                {
                    SocketArray[index] = s;
                    sock_update_server.Close();
                }
                else
                {
                    SocketArray_C[index] = s;
                    sock_update_client.Close();
                }
            }
            else
            {
                if (b_servidor)
                {
                    SocketArray[index] = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    sock_update_server.Close();
                }
                else
                {
                    SocketArray_C[index] = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    sock_update_client.Close();
                }
            }
        }
        #endregion
    }
}

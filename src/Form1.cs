using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Resources;
using Microsoft.Win32;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Microsoft.WindowsAPICodePack.Dialogs;
using System.Runtime.InteropServices.ComTypes;
using TagLib;
using TextBox = System.Windows.Forms.TextBox;

namespace FileTransfer
{
    public partial class Form1 : Form
    {
        private IContainer components;
        private Panel pnl_tbc_main;
        private TabControl tbc_main;
        private TabPage tbg_connect;
        private TabPage tbg_chat;
        private Panel pnl_tbc_chat;
        private TabControl tbc_chat;
        private FlowLayoutPanel flp_friends;
        private TabPage tbg_server;
        private Button btt_view_pass;
        private TextBox tbx_wifi_name;
        private Label lbl_wt_tbx_wifi_name;
        private Label lbl_server_ip;
        private TextBox tbx_wifi_pass;
        private Label lbl_wt_tbx_wifi_pass;
        private Button btt_start;
        private TabPage tbp_settings;
        private Button button37;
        private Button button38;
        private Button button39;
        private Button button40;
        private Button button41;
        private Button button42;
        private Button button34;
        private Button button35;
        private Button button36;
        private Button button28;
        private Button button29;
        private Button button33;
        private Button button25;
        private Button button26;
        private Button button27;
        private Button button20;
        private Button button23;
        private Button button12;
        private Button button14;
        private Button button9;
        private Button button10;
        private Button button11;
        private ComboBox cbx_idoma;
        private Button button19;
        private Button button21;
        private Button button22;
        private Button button30;
        private Button button31;
        private Button button32;
        private Button button7;
        private Button button8;
        private Button button13;
        private Button button16;
        private Button button17;
        private Button button18;
        private Button button1;
        private Button button2;
        private Button button3;
        private Button button4;
        private Button button5;
        private Button button6;
        private Button btt_color_120_4_248;
        private Button btt_color_0_109_255;
        private Button btt_color_128_0_128;
        private Button btt_color_244_121_32;
        private Button btt_color_47_0_79;
        private Button btt_color_217_0_79;
        private Button btt_color_0_0_50;
        private Button btt_color_0_0_255;
        private Button btt_color_0_109_33;
        private Button btt_color_120_4_33;
        private Button btt_color_128_128_0;
        private Button btt_color_255_212_0;
        private Button btt_color_0_128_128;
        private Button btt_color_203_44_26;
        private Button btt_color_253_0_135;
        private Button btt_color_77_77_77;
        private Button btt_color_50_190_50;
        private Button btt_slt_tbp_conf;
        private Button btt_minimize;
        private Button btt_close;
        private Button btt_slt_tbp_clt;
        private Button btt_slt_tbp_svdr;
        private Button btt_slt_tbp_cnnt;
        private Label lbl_inf_1;
        private PictureBox pbx_gif;
        private Panel pnl_slt_main_tbg;
        private BackgroundWorker bgw_bindar;
        private ToolTip ttp_geral;
        private BackgroundWorker bgw_star_svc;
        private ToolTip ttp_ntfc;
        public BackgroundWorker GifWorker;
        private BackgroundWorker bgw_hotspot_event;
        private ToolTip ttp_ntfc1;
        private System.Windows.Forms.Timer tm_sleep;
        private BackgroundWorker bgw_connect;
        private BackgroundWorker bgw_Wait_Event_C;
        private BackgroundWorker bgw_recv;
        private Label lbl_conf_idioma;
        private Label lbl_num_peer;
        private Panel pnl_rede;
        private Label lbl_escolhe_rede;
        private ComboBox cbbx_list_rede;
        private Button button15;
        private Button button24;
        private Button button43;
        private BackgroundWorker bgw_gif_btt_search;
        private TabPage tbp_rede_new;
        private PictureBox btt_start_new;
        private BackgroundWorker bgw_gif_btt_start_new;
        private PictureBox btt_search_rede;
        private Button btt_find_peer;
        private TextBox tbx_find_peer;
        private Label lbl_wt_tbx_find_peer;
        private Label lbl_start;
        private TextBox tbx_name;
        private Label lbl_nome;
        private CheckBox cbx_sound_notf;
        private Button btt_stt_change_name;
        private Button btt_server_change;
        private CheckBox ckbx_accept_aut;
        private Label lbl_search_update;
        private Button btt_developer;
        private Button btt_update_net_list;
        private Panel pnl_tbg_chat_info;
        private Label lbl_tbg_chat_info;
        private ToolTip ttp_fast;
        private Button btt_web_server;
        private TabPage tbg_web_server;
        public Button btt_start_webserver;
        public LinkLabel link1;
        public Label lbl_web_server_nfile;
        public PictureBox ptb_qr_hotspot;
        public PictureBox ptb_web_hotspot;
        public Panel pnl_web_wifi;
        public Label lbl_web_6;
        public LinkLabel link2;
        public Label lbl_web_name_link2;
        public Label lbl_web_4;
        public PictureBox ptb_web_wifi;
        public Panel pnl_web_hotspot;
        public Label lbl_web_5;
        public Label lbl_web_name_link1;
        public Label lbl_web_3;
        public Label lbl_web_1;
        private Panel pnl_scan;
        private Label lbl_collect_dados;
        private CheckBox ckbx_recolher_dados;
        public Label lbl_web_2;
        private CheckBox cbx_adv_segurity;
        private Label lbl_cbx_adv_segurity;

        public static int int_version;
        string str_server_ip;//ip do servidor

        /// <summary>
        /// AnchorX and AnchorY hold the mouse position for dragging the window.
        /// </summary>
        int AnchorX;//var to indicade the position of mouse in the x axes
        int AnchorY;//var to indicade the position of mouse in the y axes

        /// <summary>
        /// var of a Number of Socket connected with this aplication as server
        /// </summary>
        private int EventTotal;
        /// <summary>
        /// var of a Number of Socket connected with this aplication as client
        /// </summary>
        private int EventTotal_C;
        /// <summary>
        /// StringList with the index released 
        /// </summary>
        private List<int> list_index_sock;
        /// <summary>
        /// StringList with the index released 
        /// </summary>
        private List<int> list_index_sock_C;

        private string str_app_full_name;//Var to storage the full name of app

        List<string> list_connect_ip;
        /// <summary>
        /// Contains the wide of flp_frinds layout controls
        /// </summary>
        int flp_size;
        /// <summary>
        /// Variable to store the guid of actual hotspot in the network try to discover by protocol PNRP
        /// </summary>
        string str_guid_hotspot;
        /// <summary>
        /// Variable to store the actual language of interface
        /// </summary>
        string str_app_language;
        /// <summary>
        /// Contains the index of the actual file in taskBar progress
        /// </summary>
        int int_index_progress_taskbar;
        /// <summary>
        /// Define if Evrilio will accept all connections automatically
        /// </summary>
        private bool b_accept_connection_auto;
        /// <summary>
        /// Object of socket to listen the connections
        /// </summary>
        Socket sock_listen;
        /// <summary>
        /// Object of socket to update the socket to accept more connection while it is accepting 
        /// or rejecting a connection
        /// </summary>
        Socket sock_update_server;
        /// <summary>
        /// Object of socket to update the socket to accept more connection while it is accepting 
        /// or rejecting a connection
        /// </summary>
        Socket sock_update_client;
        /// <summary>
        /// Object to manage the resources
        /// </summary>
        public System.Resources.ResourceManager rss_lang;
        /// <summary>
        /// Array of sockt to store all connection of application like server
        /// </summary>
        Socket[] SocketArray;
        /// <summary>
        /// Array of sockt to store all connection of application like client
        /// </summary>
        Socket[] SocketArray_C;
        /// <summary>
        /// Byte counters per slot, running in parallel with the socket arrays.
        /// </summary>
        long[] l_bytes_servidor;
        long[] l_bytes_client;
        string[] arry_ip_connected;
        private bool b_network_created;
        WlanHostedNetwork.WLAN_NOTIFICATION_CALLBACK mycallback;
        /// <summary>
        /// Handle Of the wifi client
        /// </summary>
        public IntPtr h_wifi_h;
        bool b_hostedNetwork;
        bool b_scan_by_evrilio;
        /// <summary>
        /// Variable to storage the value of ititative of conection by evrilio
        /// </summary>
        public static bool b_connection_initiate_by_evrilio;
        /// <summary>
        /// Variable to storage the wifi network what connect if connection is by evrilio
        /// </summary>
        public Guid wifi_guid;
        int servidor_up;
        private bool b_new_evrilio;
        private List<Socket_transfering> list_sock_transfering;
        public Pnl_transparent pnl_scan_wifi_result;
        List<PeerInfo> listPerinfo;
        string[] list_file_drop;
        string str_ssid;
        string str_last_connect_password;
        public GoogleAnalytics Analytics;
        WebServer webServer;
        Qr_code qr_code;
        public NETWORKLIST.NetworkListManager nlm;
        public DeviceDiscover deviceDiscover;

        /// <summary>
        /// Fuction to send a string
        /// </summary>
        /// <param name="sock">Socket of connection where will send</param>
        /// <param name="msg">The sting what will send</param>
        /// <returns>Returs if send fail or not</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool F_send_msg(Socket sock, string msg)
        {
            try
            {
                // The string goes out as raw UTF-8 with no length prefix or delimiter, so the
                // receiver cannot tell where one message ends and the next begins.
                byte[] bt = Encoding.UTF8.GetBytes(msg);
                // On a non-blocking socket Send can take fewer bytes than given, so it is called
                // again with the rest until all are sent.
                int sent = 0;
                while (sent < bt.Length)
                    sent += sock.Send(bt, sent, bt.Length - sent, SocketFlags.None);
                return true;
            }
            catch (Exception)
            {
                // Every failure, including a null socket, comes back as false. The caller never
                // sees the exception.
                return false;
            }
        }
        /// <summary>
        /// Fuction to send a stream of bytes
        /// </summary>
        /// <param name="sock">Socket of connection where will send</param>
        /// <param name="msg">The array of bytes</param>
        /// <returns>Returs if send fail or not</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool F_send_msg(Socket sock, byte[] msg)
        {
            try
            {
                sock.Send(msg);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Fuction to send a bytes array to a client connected how server
        /// </summary>
        /// <param name="msg">The array of bytes</param>
        /// <param name="index">Index of connection where will send</param>
        /// <param name="servidor">Is server?</param>
        /// <returns>Returs if send fail or not</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int send_msg(string msg, int index, bool servidor)
        {
            // servidor selects SocketArray (connections accepted as server) or SocketArray_C
            // (connections made as client). index must be a valid slot in that array.
            Socket sock;
            if (servidor == true)
            {
                sock = SocketArray[index];
            }
            else
            {
                sock = SocketArray_C[index];
            }
            if (F_send_msg(sock, msg))
            {
                // The return follows the convention 0 = sent and -1 = failed.
                return 0;
            }
            else
            {
                return -1;
            }
        }
        /// <summary>
        /// Read a msg in a socket
        /// </summary>
        /// <param name="length">Legth of read</param>
        /// <param name="success">Returs if read success or not</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string F_read_msg(Socket sock, ref int length, ref bool success)
        {
            try
            {
                // length is the size of the buffer on the way in and the number of bytes read on
                // the way out. It must be positive when passed in.
                byte[] bt_msg = new byte[length];
                length = sock.Receive(bt_msg);
                // The whole buffer is decoded, not just the bytes read. The unused tail is zero
                // bytes, which TrimEnd('\0') then strips. A multi-byte UTF-8 character split at
                // the end of a read decodes to replacement characters.
                string str_msg = Encoding.UTF8.GetString(bt_msg);
                string str_string = str_msg.TrimEnd('\0');
                success = true;
                return (str_string);
            }
            catch (SocketException ex)
            {
                // On failure length carries the socket error code instead of a byte count. Callers
                // must check success before treating length as a size. Only SocketException is
                // caught here.
                length = ex.ErrorCode;
                success = false;
                return "";
            }
        }

        /// <summary>
        /// Function to do all preparation to start using a new socket to send a file or general data
        /// </summary>
        /// <param name="s">Socket to use</param>
        /// <param name="b_servidor">Is server socket?</param>
        /// <param name="peerInfo">Information of the remote client</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool F_prepare_new_socket(Socket s, bool b_servidor, PeerInfo peerInfo)
        {
            try
            {
                try
                {
                    // Both buffers are asked for 262144 bytes (256 KiB) each. A failure is
                    // swallowed, so the socket goes on with its default buffers and setup carries
                    // on.
                    s.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendBuffer, 262144);
                    s.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveBuffer, 262144);
                }
                catch (Exception) { }
                int index = -1;
                bool b = false;
                if (b_servidor == true)
                {
                    // A freed slot is reused only when no chat tab for it is still open
                    // ("tbp_chat_servidor" + i). Otherwise the tab of a closed peer would be bound
                    // to the new socket.
                    if (list_index_sock.Count > 0)
                    {
                        foreach (int i in list_index_sock)
                        {
                            if (tbc_chat.TabPages.IndexOfKey("tbp_chat_servidor" + i) == -1)
                            {
                                index = i;
                                b = true;
                                // Removing from the list inside the foreach is allowed only
                                // because the loop breaks right after. Going on to the next item
                                // would throw InvalidOperationException.
                                list_index_sock.Remove(i);
                                break;
                            }
                        }
                    }
                    // With no free slot the socket takes the next unused index, EventTotal.
                    // Nothing here checks that index against the length of SocketArray, so an
                    // index past the end throws IndexOutOfRangeException. That exception is not a
                    // SocketException, so it lands in the general catch.
                    if (b != true)
                    {
                        index = EventTotal;
                    }
                }
                else
                {
                    if (list_index_sock_C.Count > 0)
                    {
                        foreach (int i in list_index_sock_C)
                        {
                            // Mirrors the server branch with the client tab key "tbp_chat_cliente"
                            // + i and the client free list.
                            if (tbc_chat.TabPages.IndexOfKey("tbp_chat_cliente" + i) == -1)
                            {
                                index = i;
                                b = true;
                                list_index_sock_C.Remove(i);
                                break;
                            }
                        }
                    }
                    if (b != true)
                    {
                        index = EventTotal_C;
                    }
                }
                // The socket is switched to non-blocking before it is stored. The receive workers
                // must therefore expect Send and Receive to throw SocketException with WouldBlock
                // instead of waiting.
                s.Blocking = false;

                // peerInfo carries the slot index so the chat window can find its socket in
                // SocketArray or SocketArray_C.
                peerInfo.index = index;
                if (b_servidor == true)
                {
                    SocketArray[index] = s;
                    var v_ep = (IPEndPoint)s.RemoteEndPoint;

                    // The remote address is kept per slot for server connections only. The client
                    // branch leaves arry_ip_connected untouched.
                    arry_ip_connected[index] = v_ep.Address.ToString();
                    // EventTotal grows only when a new slot was taken. A reused slot is already
                    // counted, so the count stays the high-water mark of slots in use.
                    if (b != true)
                    {
                        EventTotal++;
                    }
                    // Only one receive worker runs at a time. When it is already busy,
                    // sock_update_server is closed so that its wait wakes up and picks up the newly
                    // added socket.
                    if (bgw_recv.IsBusy != true)
                    {
                        bgw_recv.RunWorkerAsync();
                    }
                    else
                    {
                        // This assumes sock_update_server was set up by the running worker. Closing
                        // it is the only signal the worker gets that its socket set changed.
                        sock_update_server.Close();
                    }
                    peerInfo.b_servidor = true;
                    F_criar_janela_chat(true, index, peerInfo);
                }
                else
                {
                    SocketArray_C[index] = s;
                    if (b != true)
                    {
                        EventTotal_C++;
                    }
                    // The client side follows the same rule with bgw_Wait_Event_C and
                    // sock_update_client.
                    if (bgw_Wait_Event_C.IsBusy != true)
                    {
                        bgw_Wait_Event_C.RunWorkerAsync();
                    }
                    else
                    {
                        sock_update_client.Close();
                    }
                    peerInfo.b_servidor = false;
                    F_criar_janela_chat(false, index, peerInfo);
                }

                return true;
            }
            catch (SocketException)
            {
                return false;
            }
            catch (Exception ex)
            {
                // Any other error shows a tooltip and a message box and then returns false. This
                // is reached when an index runs past the socket arrays.
                F_show_tooltip("Error: F_preepare_new_socket:", 5000);
                MessageBox.Show(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Function do continue a transfer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btt_continue_transfer_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The menu item's Name is the key of the chat tab page it belongs to.
                ToolStripMenuItem btt_continue_transfer = (ToolStripMenuItem)sender;
                Control tbg_page_chat = tbc_chat.TabPages[btt_continue_transfer.Name];
                // The tab's Tag holds the continue/pause flag of that peer's transfer, and
                // clicking flips it. A Tag that is not a bool makes the cast throw, which ends in
                // the error box.
                bool check_transfer = (bool)tbg_page_chat.Tag;
                tbg_page_chat.Tag = !check_transfer;
                // The event label shows the new state: "Ativo" when the flag is now true.
                Analytics.F_Track_event("Interface", "Botado", !check_transfer == true ? "Ativo" : "Inativo", null);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error  : btt_conntinue_transfer_Clicked " + ex.ToString());
            }
        }
    }
}

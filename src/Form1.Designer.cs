using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.WindowsAPICodePack.Dialogs;
using Microsoft.WindowsAPICodePack.Taskbar;

namespace FileTransfer {
	partial class Form1 {
		private void InitializeComponent() {
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(Form1));
			this.pnl_tbc_main = new Panel();
			this.tbc_main = new TabControl();
			this.tbp_rede_new = new TabPage();
			this.ptb_qr_hotspot = new PictureBox();
			this.lbl_start = new Label();
			this.btt_start_new = new PictureBox();
			this.tbg_connect = new TabPage();
			this.pnl_scan = new Panel();
			this.btt_search_rede = new PictureBox();
			this.tbg_chat = new TabPage();
			this.pnl_tbg_chat_info = new Panel();
			this.lbl_tbg_chat_info = new Label();
			this.pnl_tbc_chat = new Panel();
			this.tbc_chat = new TabControl();
			this.flp_friends = new FlowLayoutPanel();
			this.tbp_settings = new TabPage();
			this.lbl_cbx_adv_segurity = new Label();
			this.cbx_adv_segurity = new CheckBox();
			this.lbl_collect_dados = new Label();
			this.ckbx_recolher_dados = new CheckBox();
			this.lbl_search_update = new Label();
			this.ckbx_accept_aut = new CheckBox();
			this.cbx_sound_notf = new CheckBox();
			this.tbx_name = new TextBox();
			this.lbl_nome = new Label();
			this.button15 = new Button();
			this.button24 = new Button();
			this.button43 = new Button();
			this.lbl_conf_idioma = new Label();
			this.button37 = new Button();
			this.button38 = new Button();
			this.button39 = new Button();
			this.button40 = new Button();
			this.button41 = new Button();
			this.button42 = new Button();
			this.button34 = new Button();
			this.button35 = new Button();
			this.button36 = new Button();
			this.button28 = new Button();
			this.button29 = new Button();
			this.button33 = new Button();
			this.button25 = new Button();
			this.button26 = new Button();
			this.button27 = new Button();
			this.button20 = new Button();
			this.button23 = new Button();
			this.button12 = new Button();
			this.button14 = new Button();
			this.button9 = new Button();
			this.button10 = new Button();
			this.button11 = new Button();
			this.cbx_idoma = new ComboBox();
			this.button19 = new Button();
			this.button21 = new Button();
			this.button22 = new Button();
			this.button30 = new Button();
			this.button31 = new Button();
			this.button32 = new Button();
			this.button7 = new Button();
			this.button8 = new Button();
			this.button13 = new Button();
			this.button16 = new Button();
			this.button17 = new Button();
			this.button18 = new Button();
			this.button1 = new Button();
			this.button2 = new Button();
			this.button3 = new Button();
			this.button4 = new Button();
			this.button5 = new Button();
			this.button6 = new Button();
			this.btt_color_120_4_248 = new Button();
			this.btt_color_0_109_255 = new Button();
			this.btt_color_128_0_128 = new Button();
			this.btt_color_244_121_32 = new Button();
			this.btt_color_47_0_79 = new Button();
			this.btt_color_217_0_79 = new Button();
			this.btt_color_0_0_50 = new Button();
			this.btt_color_0_0_255 = new Button();
			this.btt_color_0_109_33 = new Button();
			this.btt_color_120_4_33 = new Button();
			this.btt_color_128_128_0 = new Button();
			this.btt_color_255_212_0 = new Button();
			this.btt_color_0_128_128 = new Button();
			this.btt_color_203_44_26 = new Button();
			this.btt_color_253_0_135 = new Button();
			this.btt_color_77_77_77 = new Button();
			this.btt_color_50_190_50 = new Button();
			this.btt_stt_change_name = new Button();
			this.tbg_web_server = new TabPage();
			this.lbl_web_2 = new Label();
			this.lbl_web_1 = new Label();
			this.pnl_web_wifi = new Panel();
			this.lbl_web_6 = new Label();
			this.link2 = new LinkLabel();
			this.lbl_web_name_link2 = new Label();
			this.lbl_web_4 = new Label();
			this.ptb_web_wifi = new PictureBox();
			this.pnl_web_hotspot = new Panel();
			this.lbl_web_5 = new Label();
			this.link1 = new LinkLabel();
			this.lbl_web_name_link1 = new Label();
			this.lbl_web_3 = new Label();
			this.ptb_web_hotspot = new PictureBox();
			this.lbl_web_server_nfile = new Label();
			this.btt_start_webserver = new Button();
			this.tbg_server = new TabPage();
			this.btt_server_change = new Button();
			this.btt_find_peer = new Button();
			this.tbx_find_peer = new TextBox();
			this.lbl_wt_tbx_find_peer = new Label();
			this.pnl_rede = new Panel();
			this.btt_update_net_list = new Button();
			this.lbl_escolhe_rede = new Label();
			this.cbbx_list_rede = new ComboBox();
			this.lbl_num_peer = new Label();
			this.tbx_wifi_name = new TextBox();
			this.lbl_wt_tbx_wifi_name = new Label();
			this.lbl_server_ip = new Label();
			this.tbx_wifi_pass = new TextBox();
			this.lbl_wt_tbx_wifi_pass = new Label();
			this.btt_start = new Button();
			this.btt_view_pass = new Button();
			this.lbl_inf_1 = new Label();
			this.pnl_slt_main_tbg = new Panel();
			this.bgw_bindar = new BackgroundWorker();
			this.ttp_geral = new ToolTip(this.components);
			this.btt_web_server = new Button();
			this.btt_slt_tbp_clt = new Button();
			this.bgw_star_svc = new BackgroundWorker();
			this.ttp_ntfc = new ToolTip(this.components);
			this.GifWorker = new BackgroundWorker();
			this.bgw_hotspot_event = new BackgroundWorker();
			this.ttp_ntfc1 = new ToolTip(this.components);
			this.tm_sleep = new Timer(this.components);
			this.bgw_connect = new BackgroundWorker();
			this.bgw_Wait_Event_C = new BackgroundWorker();
			this.bgw_recv = new BackgroundWorker();
			this.bgw_gif_btt_search = new BackgroundWorker();
			this.bgw_gif_btt_start_new = new BackgroundWorker();
			this.ttp_fast = new ToolTip(this.components);
			this.btt_developer = new Button();
			this.pbx_gif = new PictureBox();
			this.btt_slt_tbp_conf = new Button();
			this.btt_minimize = new Button();
			this.btt_close = new Button();
			this.btt_slt_tbp_svdr = new Button();
			this.btt_slt_tbp_cnnt = new Button();
			this.pnl_tbc_main.SuspendLayout();
			this.tbc_main.SuspendLayout();
			this.tbp_rede_new.SuspendLayout();
			((ISupportInitialize)(this.ptb_qr_hotspot)).BeginInit();
			((ISupportInitialize)(this.btt_start_new)).BeginInit();
			this.tbg_connect.SuspendLayout();
			((ISupportInitialize)(this.btt_search_rede)).BeginInit();
			this.tbg_chat.SuspendLayout();
			this.pnl_tbg_chat_info.SuspendLayout();
			this.pnl_tbc_chat.SuspendLayout();
			this.tbp_settings.SuspendLayout();
			this.tbg_web_server.SuspendLayout();
			this.pnl_web_wifi.SuspendLayout();
			((ISupportInitialize)(this.ptb_web_wifi)).BeginInit();
			this.pnl_web_hotspot.SuspendLayout();
			((ISupportInitialize)(this.ptb_web_hotspot)).BeginInit();
			this.tbg_server.SuspendLayout();
			this.tbx_find_peer.SuspendLayout();
			this.pnl_rede.SuspendLayout();
			this.tbx_wifi_name.SuspendLayout();
			this.tbx_wifi_pass.SuspendLayout();
			((ISupportInitialize)(this.pbx_gif)).BeginInit();
			this.SuspendLayout();
			// 
			// pnl_tbc_main
			// 
			this.pnl_tbc_main.Controls.Add(this.tbc_main);
			this.pnl_tbc_main.Location = new Point(108, 7);
			this.pnl_tbc_main.Name = Localization.StringTable.Ushn1vyok(26862);
			this.pnl_tbc_main.Size = new Size(543, 278);
			this.pnl_tbc_main.TabIndex = 15;
			// 
			// tbc_main
			// 
			this.tbc_main.Controls.Add(this.tbp_rede_new);
			this.tbc_main.Controls.Add(this.tbg_connect);
			this.tbc_main.Controls.Add(this.tbg_chat);
			this.tbc_main.Controls.Add(this.tbp_settings);
			this.tbc_main.Controls.Add(this.tbg_web_server);
			this.tbc_main.Controls.Add(this.tbg_server);
			this.tbc_main.ItemSize = new Size(0, 1);
			this.tbc_main.Location = new Point(-3, -5);
			this.tbc_main.Name = Localization.StringTable.Ushn1vyok(26890);
			this.tbc_main.SelectedIndex = 0;
			this.tbc_main.Size = new Size(548, 286);
			this.tbc_main.TabIndex = 13;
			this.tbc_main.TabStop = false;
			this.tbc_main.Selecting += new TabControlCancelEventHandler(this.tbc_main_Selecting);
			this.tbc_main.Selected += new TabControlEventHandler(this.tbc_main_Selected);
			// 
			// tbp_rede_new
			// 
			this.tbp_rede_new.Controls.Add(this.ptb_qr_hotspot);
			this.tbp_rede_new.Controls.Add(this.lbl_start);
			this.tbp_rede_new.Controls.Add(this.btt_start_new);
			this.tbp_rede_new.Location = new Point(4, 5);
			this.tbp_rede_new.Name = Localization.StringTable.Ushn1vyok(21472);
			this.tbp_rede_new.Padding = new Padding(3);
			this.tbp_rede_new.Size = new Size(540, 277);
			this.tbp_rede_new.TabIndex = 6;
			this.tbp_rede_new.Text = Localization.StringTable.Ushn1vyok(26910);
			this.tbp_rede_new.UseVisualStyleBackColor = true;
			this.tbp_rede_new.MouseDown += new MouseEventHandler(this.Form1_MouseDown);
			this.tbp_rede_new.MouseMove += new MouseEventHandler(this.Form1_MouseMove);
			// 
			// ptb_qr_hotspot
			// 
			this.ptb_qr_hotspot.BackgroundImageLayout = ImageLayout.Stretch;
			this.ptb_qr_hotspot.Location = new Point(415, 152);
			this.ptb_qr_hotspot.Name = Localization.StringTable.Ushn1vyok(26930);
			this.ptb_qr_hotspot.Size = new Size(120, 120);
			this.ptb_qr_hotspot.SizeMode = PictureBoxSizeMode.CenterImage;
			this.ptb_qr_hotspot.TabIndex = 36;
			this.ptb_qr_hotspot.TabStop = false;
			// 
			// lbl_start
			// 
			this.lbl_start.AutoSize = true;
			this.lbl_start.Cursor = Cursors.Hand;
			this.lbl_start.Font = new Font(Localization.StringTable.Ushn1vyok(714), 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.lbl_start.ForeColor = Color.FromArgb(0, 109, 255);
			this.lbl_start.Location = new Point(248, 130);
			this.lbl_start.Name = Localization.StringTable.Ushn1vyok(26962);
			this.lbl_start.Size = new Size(45, 17);
			this.lbl_start.TabIndex = 35;
			this.lbl_start.Text = Localization.StringTable.Ushn1vyok(26984);
			this.lbl_start.SizeChanged += new EventHandler(this.label1_SizeChanged);
			this.lbl_start.Click += new EventHandler(this.btt_start_Click);
			// 
			// btt_start_new
			// 
			this.btt_start_new.BackColor = Color.FromArgb(0, 109, 255);
			this.btt_start_new.BackgroundImageLayout = ImageLayout.Stretch;
			this.btt_start_new.Cursor = Cursors.Hand;
			this.btt_start_new.Image = global::FileTransfer.Properties.Resources.NetworkIcon;
			this.btt_start_new.Location = new Point(170, 38);
			this.btt_start_new.Name = Localization.StringTable.Ushn1vyok(27002);
			this.btt_start_new.Size = new Size(200, 200);
			this.btt_start_new.SizeMode = PictureBoxSizeMode.StretchImage;
			this.btt_start_new.TabIndex = 32;
			this.btt_start_new.TabStop = false;
			this.btt_start_new.Click += new EventHandler(this.btt_start_Click);
			// 
			// tbg_connect
			// 
			this.tbg_connect.Controls.Add(this.pnl_scan);
			this.tbg_connect.Controls.Add(this.btt_search_rede);
			this.tbg_connect.ForeColor = Color.FromArgb(0, 109, 255);
			this.tbg_connect.Location = new Point(4, 5);
			this.tbg_connect.Name = Localization.StringTable.Ushn1vyok(21446);
			this.tbg_connect.Padding = new Padding(3);
			this.tbg_connect.Size = new Size(540, 277);
			this.tbg_connect.TabIndex = 0;
			this.tbg_connect.UseVisualStyleBackColor = true;
			this.tbg_connect.MouseDown += new MouseEventHandler(this.Form1_MouseDown);
			this.tbg_connect.MouseMove += new MouseEventHandler(this.Form1_MouseMove);
			// 
			// pnl_scan
			// 
			this.pnl_scan.BackColor = Color.Black;
			this.pnl_scan.BackgroundImage = global::FileTransfer.Properties.Resources.qr_search;
			this.pnl_scan.BackgroundImageLayout = ImageLayout.Stretch;
			this.pnl_scan.BorderStyle = BorderStyle.FixedSingle;
			this.pnl_scan.Cursor = Cursors.Hand;
			this.pnl_scan.Location = new Point(482, 219);
			this.pnl_scan.Name = Localization.StringTable.Ushn1vyok(27032);
			this.pnl_scan.Padding = new Padding(1);
			this.pnl_scan.Size = new Size(52, 52);
			this.pnl_scan.TabIndex = 36;
			this.pnl_scan.Click += new EventHandler(this.pnl_scan_Click);
			// 
			// btt_search_rede
			// 
			this.btt_search_rede.BackColor = Color.FromArgb(0, 109, 255);
			this.btt_search_rede.Cursor = Cursors.Hand;
			this.btt_search_rede.Image = global::FileTransfer.Properties.Resources.SearchIcon;
			this.btt_search_rede.Location = new Point(213, 38);
			this.btt_search_rede.Name = Localization.StringTable.Ushn1vyok(27052);
			this.btt_search_rede.Size = new Size(114, 200);
			this.btt_search_rede.TabIndex = 35;
			this.btt_search_rede.TabStop = false;
			this.btt_search_rede.Click += new EventHandler(this.btt_search_rede_Click);
			// 
			// tbg_chat
			// 
			this.tbg_chat.Controls.Add(this.pnl_tbg_chat_info);
			this.tbg_chat.Controls.Add(this.pnl_tbc_chat);
			this.tbg_chat.Controls.Add(this.flp_friends);
			this.tbg_chat.ForeColor = Color.FromArgb(0, 109, 255);
			this.tbg_chat.Location = new Point(4, 5);
			this.tbg_chat.Name = Localization.StringTable.Ushn1vyok(21500);
			this.tbg_chat.Padding = new Padding(3);
			this.tbg_chat.Size = new Size(540, 277);
			this.tbg_chat.TabIndex = 1;
			this.tbg_chat.Text = Localization.StringTable.Ushn1vyok(27086);
			this.tbg_chat.UseVisualStyleBackColor = true;
			// 
			// pnl_tbg_chat_info
			// 
			this.pnl_tbg_chat_info.BackColor = Color.White;
			this.pnl_tbg_chat_info.Controls.Add(this.lbl_tbg_chat_info);
			this.pnl_tbg_chat_info.Location = new Point(131, 99);
			this.pnl_tbg_chat_info.Name = Localization.StringTable.Ushn1vyok(27108);
			this.pnl_tbg_chat_info.Size = new Size(409, 89);
			this.pnl_tbg_chat_info.TabIndex = 42;
			// 
			// lbl_tbg_chat_info
			// 
			this.lbl_tbg_chat_info.Dock = DockStyle.Fill;
			this.lbl_tbg_chat_info.ForeColor = Color.FromArgb(33, 33, 33);
			this.lbl_tbg_chat_info.Location = new Point(0, 0);
			this.lbl_tbg_chat_info.Name = Localization.StringTable.Ushn1vyok(27146);
			this.lbl_tbg_chat_info.Size = new Size(409, 89);
			this.lbl_tbg_chat_info.TabIndex = 17;
			this.lbl_tbg_chat_info.Text = Localization.StringTable.Ushn1vyok(27184);
			this.lbl_tbg_chat_info.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// pnl_tbc_chat
			// 
			this.pnl_tbc_chat.Controls.Add(this.tbc_chat);
			this.pnl_tbc_chat.Location = new Point(134, 6);
			this.pnl_tbc_chat.Name = Localization.StringTable.Ushn1vyok(27506);
			this.pnl_tbc_chat.Size = new Size(400, 266);
			this.pnl_tbc_chat.TabIndex = 15;
			// 
			// tbc_chat
			// 
			this.tbc_chat.ItemSize = new Size(0, 1);
			this.tbc_chat.Location = new Point(-3, -4);
			this.tbc_chat.Margin = new Padding(0);
			this.tbc_chat.Name = Localization.StringTable.Ushn1vyok(27534);
			this.tbc_chat.Padding = new Point(0, 0);
			this.tbc_chat.SelectedIndex = 0;
			this.tbc_chat.Size = new Size(406, 273);
			this.tbc_chat.SizeMode = TabSizeMode.Fixed;
			this.tbc_chat.TabIndex = 11;
			this.tbc_chat.Selected += new TabControlEventHandler(this.tab_Selected);
			this.tbc_chat.Deselected += new TabControlEventHandler(this.tab_deSelected);
			this.tbc_chat.ControlAdded += new ControlEventHandler(this.tbc_chat_ControlAdded);
			this.tbc_chat.ControlRemoved += new ControlEventHandler(this.tbc_chat_ControlRemoved);
			this.tbc_chat.KeyDown += new KeyEventHandler(this.Form1_KeyDown);
			this.tbc_chat.MouseDown += new MouseEventHandler(this.Form1_MouseDown);
			this.tbc_chat.MouseMove += new MouseEventHandler(this.Form1_MouseMove);
			// 
			// flp_friends
			// 
			this.flp_friends.AllowDrop = true;
			this.flp_friends.AutoScroll = true;
			this.flp_friends.BackColor = Color.FromArgb(0, 109, 255);
			this.flp_friends.FlowDirection = FlowDirection.TopDown;
			this.flp_friends.Location = new Point(7, 6);
			this.flp_friends.Margin = new Padding(0, 3, 0, 0);
			this.flp_friends.Name = Localization.StringTable.Ushn1vyok(27554);
			this.flp_friends.Padding = new Padding(1, 0, 0, 0);
			this.flp_friends.Size = new Size(124, 265);
			this.flp_friends.TabIndex = 14;
			this.ttp_fast.SetToolTip(this.flp_friends, Localization.StringTable.Ushn1vyok(27580));
			this.flp_friends.WrapContents = false;
			this.flp_friends.ControlAdded += new ControlEventHandler(this.flp_friends_ControlAdded);
			this.flp_friends.ControlRemoved += new ControlEventHandler(this.flp_friends_ControlRemoved);
			this.flp_friends.DragDrop += new DragEventHandler(this.btt_slt_tbp_clt_DragDrop);
			this.flp_friends.DragEnter += new DragEventHandler(this.btt_slt_tbp_clt_DragEnter);
			this.flp_friends.MouseDown += new MouseEventHandler(this.Form1_MouseDown);
			this.flp_friends.MouseMove += new MouseEventHandler(this.Form1_MouseMove);
			// 
			// tbp_settings
			// 
			this.tbp_settings.Controls.Add(this.lbl_cbx_adv_segurity);
			this.tbp_settings.Controls.Add(this.cbx_adv_segurity);
			this.tbp_settings.Controls.Add(this.lbl_collect_dados);
			this.tbp_settings.Controls.Add(this.ckbx_recolher_dados);
			this.tbp_settings.Controls.Add(this.lbl_search_update);
			this.tbp_settings.Controls.Add(this.ckbx_accept_aut);
			this.tbp_settings.Controls.Add(this.cbx_sound_notf);
			this.tbp_settings.Controls.Add(this.tbx_name);
			this.tbp_settings.Controls.Add(this.lbl_nome);
			this.tbp_settings.Controls.Add(this.button15);
			this.tbp_settings.Controls.Add(this.button24);
			this.tbp_settings.Controls.Add(this.button43);
			this.tbp_settings.Controls.Add(this.lbl_conf_idioma);
			this.tbp_settings.Controls.Add(this.button37);
			this.tbp_settings.Controls.Add(this.button38);
			this.tbp_settings.Controls.Add(this.button39);
			this.tbp_settings.Controls.Add(this.button40);
			this.tbp_settings.Controls.Add(this.button41);
			this.tbp_settings.Controls.Add(this.button42);
			this.tbp_settings.Controls.Add(this.button34);
			this.tbp_settings.Controls.Add(this.button35);
			this.tbp_settings.Controls.Add(this.button36);
			this.tbp_settings.Controls.Add(this.button28);
			this.tbp_settings.Controls.Add(this.button29);
			this.tbp_settings.Controls.Add(this.button33);
			this.tbp_settings.Controls.Add(this.button25);
			this.tbp_settings.Controls.Add(this.button26);
			this.tbp_settings.Controls.Add(this.button27);
			this.tbp_settings.Controls.Add(this.button20);
			this.tbp_settings.Controls.Add(this.button23);
			this.tbp_settings.Controls.Add(this.button12);
			this.tbp_settings.Controls.Add(this.button14);
			this.tbp_settings.Controls.Add(this.button9);
			this.tbp_settings.Controls.Add(this.button10);
			this.tbp_settings.Controls.Add(this.button11);
			this.tbp_settings.Controls.Add(this.cbx_idoma);
			this.tbp_settings.Controls.Add(this.button19);
			this.tbp_settings.Controls.Add(this.button21);
			this.tbp_settings.Controls.Add(this.button22);
			this.tbp_settings.Controls.Add(this.button30);
			this.tbp_settings.Controls.Add(this.button31);
			this.tbp_settings.Controls.Add(this.button32);
			this.tbp_settings.Controls.Add(this.button7);
			this.tbp_settings.Controls.Add(this.button8);
			this.tbp_settings.Controls.Add(this.button13);
			this.tbp_settings.Controls.Add(this.button16);
			this.tbp_settings.Controls.Add(this.button17);
			this.tbp_settings.Controls.Add(this.button18);
			this.tbp_settings.Controls.Add(this.button1);
			this.tbp_settings.Controls.Add(this.button2);
			this.tbp_settings.Controls.Add(this.button3);
			this.tbp_settings.Controls.Add(this.button4);
			this.tbp_settings.Controls.Add(this.button5);
			this.tbp_settings.Controls.Add(this.button6);
			this.tbp_settings.Controls.Add(this.btt_color_120_4_248);
			this.tbp_settings.Controls.Add(this.btt_color_0_109_255);
			this.tbp_settings.Controls.Add(this.btt_color_128_0_128);
			this.tbp_settings.Controls.Add(this.btt_color_244_121_32);
			this.tbp_settings.Controls.Add(this.btt_color_47_0_79);
			this.tbp_settings.Controls.Add(this.btt_color_217_0_79);
			this.tbp_settings.Controls.Add(this.btt_color_0_0_50);
			this.tbp_settings.Controls.Add(this.btt_color_0_0_255);
			this.tbp_settings.Controls.Add(this.btt_color_0_109_33);
			this.tbp_settings.Controls.Add(this.btt_color_120_4_33);
			this.tbp_settings.Controls.Add(this.btt_color_128_128_0);
			this.tbp_settings.Controls.Add(this.btt_color_255_212_0);
			this.tbp_settings.Controls.Add(this.btt_color_0_128_128);
			this.tbp_settings.Controls.Add(this.btt_color_203_44_26);
			this.tbp_settings.Controls.Add(this.btt_color_253_0_135);
			this.tbp_settings.Controls.Add(this.btt_color_77_77_77);
			this.tbp_settings.Controls.Add(this.btt_color_50_190_50);
			this.tbp_settings.Controls.Add(this.btt_stt_change_name);
			this.tbp_settings.Font = new Font(Localization.StringTable.Ushn1vyok(714), 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.tbp_settings.ForeColor = Color.FromArgb(0, 109, 255);
			this.tbp_settings.Location = new Point(4, 5);
			this.tbp_settings.Name = Localization.StringTable.Ushn1vyok(21556);
			this.tbp_settings.Size = new Size(540, 277);
			this.tbp_settings.TabIndex = 3;
			this.tbp_settings.Text = Localization.StringTable.Ushn1vyok(21556);
			this.tbp_settings.UseVisualStyleBackColor = true;
			this.tbp_settings.MouseDown += new MouseEventHandler(this.Form1_MouseDown);
			this.tbp_settings.MouseMove += new MouseEventHandler(this.Form1_MouseMove);
			// 
			// lbl_cbx_adv_segurity
			// 
			this.lbl_cbx_adv_segurity.AutoSize = true;
			this.lbl_cbx_adv_segurity.FlatStyle = FlatStyle.Flat;
			this.lbl_cbx_adv_segurity.Font = new Font(Localization.StringTable.Ushn1vyok(714), 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.lbl_cbx_adv_segurity.ForeColor = Color.FromArgb(117, 117, 117);
			this.lbl_cbx_adv_segurity.Location = new Point(26, 201);
			this.lbl_cbx_adv_segurity.MaximumSize = new Size(500, 35);
			this.lbl_cbx_adv_segurity.Name = Localization.StringTable.Ushn1vyok(27770);
			this.lbl_cbx_adv_segurity.Size = new Size(327, 13);
			this.lbl_cbx_adv_segurity.TabIndex = 113;
			this.lbl_cbx_adv_segurity.Text = Localization.StringTable.Ushn1vyok(27814);
			// 
			// cbx_adv_segurity
			// 
			this.cbx_adv_segurity.AutoSize = true;
			this.cbx_adv_segurity.Font = new Font(Localization.StringTable.Ushn1vyok(714), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.cbx_adv_segurity.ForeColor = Color.FromArgb(33, 33, 33);
			this.cbx_adv_segurity.Location = new Point(13, 183);
			this.cbx_adv_segurity.Name = Localization.StringTable.Ushn1vyok(27946);
			this.cbx_adv_segurity.Size = new Size(142, 19);
			this.cbx_adv_segurity.TabIndex = 112;
			this.cbx_adv_segurity.Text = Localization.StringTable.Ushn1vyok(27982);
			this.cbx_adv_segurity.UseVisualStyleBackColor = true;
			this.cbx_adv_segurity.CheckedChanged += new EventHandler(this.cbx_adv_segurity_CheckedChanged);
			// 
			// lbl_collect_dados
			// 
			this.lbl_collect_dados.AutoSize = true;
			this.lbl_collect_dados.FlatStyle = FlatStyle.Flat;
			this.lbl_collect_dados.Font = new Font(Localization.StringTable.Ushn1vyok(714), 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.lbl_collect_dados.ForeColor = Color.FromArgb(117, 117, 117);
			this.lbl_collect_dados.Location = new Point(28, 235);
			this.lbl_collect_dados.MaximumSize = new Size(500, 35);
			this.lbl_collect_dados.Name = Localization.StringTable.Ushn1vyok(28022);
			this.lbl_collect_dados.Size = new Size(368, 13);
			this.lbl_collect_dados.TabIndex = 111;
			this.lbl_collect_dados.Text = Localization.StringTable.Ushn1vyok(28060);
			// 
			// ckbx_recolher_dados
			// 
			this.ckbx_recolher_dados.AutoSize = true;
			this.ckbx_recolher_dados.Checked = true;
			this.ckbx_recolher_dados.CheckState = CheckState.Checked;
			this.ckbx_recolher_dados.Font = new Font(Localization.StringTable.Ushn1vyok(714), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.ckbx_recolher_dados.ForeColor = Color.FromArgb(33, 33, 33);
			this.ckbx_recolher_dados.Location = new Point(13, 217);
			this.ckbx_recolher_dados.Name = Localization.StringTable.Ushn1vyok(28208);
			this.ckbx_recolher_dados.Size = new Size(184, 19);
			this.ckbx_recolher_dados.TabIndex = 110;
			this.ckbx_recolher_dados.Text = Localization.StringTable.Ushn1vyok(28250);
			this.ckbx_recolher_dados.UseVisualStyleBackColor = true;
			this.ckbx_recolher_dados.CheckedChanged += new EventHandler(this.ckbx_recolher_dados_CheckedChanged);
			// 
			// lbl_search_update
			// 
			this.lbl_search_update.Cursor = Cursors.Hand;
			this.lbl_search_update.Font = new Font(Localization.StringTable.Ushn1vyok(714), 9F, FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
			this.lbl_search_update.ForeColor = Color.FromArgb(33, 33, 33);
			this.lbl_search_update.Location = new Point(312, 248);
			this.lbl_search_update.Name = Localization.StringTable.Ushn1vyok(28308);
			this.lbl_search_update.Size = new Size(223, 24);
			this.lbl_search_update.TabIndex = 109;
			this.lbl_search_update.Text = Localization.StringTable.Ushn1vyok(28346);
			this.lbl_search_update.TextAlign = ContentAlignment.BottomRight;
			this.lbl_search_update.Click += new EventHandler(this.ll_search_update_Click);
			// 
			// ckbx_accept_aut
			// 
			this.ckbx_accept_aut.AutoSize = true;
			this.ckbx_accept_aut.Checked = true;
			this.ckbx_accept_aut.CheckState = CheckState.Checked;
			this.ckbx_accept_aut.Font = new Font(Localization.StringTable.Ushn1vyok(714), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.ckbx_accept_aut.ForeColor = Color.FromArgb(33, 33, 33);
			this.ckbx_accept_aut.Location = new Point(13, 251);
			this.ckbx_accept_aut.Name = Localization.StringTable.Ushn1vyok(28398);
			this.ckbx_accept_aut.Size = new Size(218, 19);
			this.ckbx_accept_aut.TabIndex = 108;
			this.ckbx_accept_aut.Text = Localization.StringTable.Ushn1vyok(28432);
			this.ckbx_accept_aut.UseVisualStyleBackColor = true;
			this.ckbx_accept_aut.CheckedChanged += new EventHandler(this.ckbx_accept_aut_CheckedChanged);
			// 
			// cbx_sound_notf
			// 
			this.cbx_sound_notf.AutoSize = true;
			this.cbx_sound_notf.Checked = true;
			this.cbx_sound_notf.CheckState = CheckState.Checked;
			this.cbx_sound_notf.Font = new Font(Localization.StringTable.Ushn1vyok(714), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.cbx_sound_notf.ForeColor = Color.FromArgb(33, 33, 33);
			this.cbx_sound_notf.Location = new Point(13, 157);
			this.cbx_sound_notf.Name = Localization.StringTable.Ushn1vyok(28500);
			this.cbx_sound_notf.Size = new Size(137, 19);
			this.cbx_sound_notf.TabIndex = 106;
			this.cbx_sound_notf.Text = Localization.StringTable.Ushn1vyok(28532);
			this.cbx_sound_notf.UseVisualStyleBackColor = true;
			this.cbx_sound_notf.CheckedChanged += new EventHandler(this.cbx_sound_notf_CheckedChanged);
			// 
			// tbx_name
			// 
			this.tbx_name.Font = new Font(Localization.StringTable.Ushn1vyok(714), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.tbx_name.Location = new Point(91, 89);
			this.tbx_name.Name = Localization.StringTable.Ushn1vyok(1364);
			this.tbx_name.Size = new Size(167, 21);
			this.tbx_name.TabIndex = 105;
			// 
			// lbl_nome
			// 
			this.lbl_nome.AutoSize = true;
			this.lbl_nome.FlatStyle = FlatStyle.Flat;
			this.lbl_nome.Font = new Font(Localization.StringTable.Ushn1vyok(714), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.lbl_nome.ForeColor = Color.FromArgb(33, 33, 33);
			this.lbl_nome.Location = new Point(10, 92);
			this.lbl_nome.Name = Localization.StringTable.Ushn1vyok(28574);
			this.lbl_nome.Size = new Size(41, 15);
			this.lbl_nome.TabIndex = 104;
			this.lbl_nome.Text = Localization.StringTable.Ushn1vyok(28594);
			// 
			// button15
			// 
			this.button15.BackColor = Color.FromArgb(100, 50, 150);
			this.button15.FlatAppearance.BorderSize = 0;
			this.button15.FlatStyle = FlatStyle.Flat;
			this.button15.Location = new Point(507, 34);
			this.button15.Name = Localization.StringTable.Ushn1vyok(28606);
			this.button15.Size = new Size(20, 20);
			this.button15.TabIndex = 103;
			this.button15.UseVisualStyleBackColor = false;
			this.button15.Click += new EventHandler(this.btt_color_Click);
			// 
			// button24
			// 
			this.button24.BackColor = Color.FromArgb(200, 150, 50);
			this.button24.FlatAppearance.BorderSize = 0;
			this.button24.FlatStyle = FlatStyle.Flat;
			this.button24.Location = new Point(507, 8);
			this.button24.Name = Localization.StringTable.Ushn1vyok(28626);
			this.button24.Size = new Size(20, 20);
			this.button24.TabIndex = 102;
			this.button24.UseVisualStyleBackColor = false;
			this.button24.Click += new EventHandler(this.btt_color_Click);
			// 
			// button43
			// 
			this.button43.BackColor = Color.FromArgb(250, 100, 70);
			this.button43.FlatAppearance.BorderSize = 0;
			this.button43.FlatStyle = FlatStyle.Flat;
			this.button43.Location = new Point(507, 59);
			this.button43.Name = Localization.StringTable.Ushn1vyok(28646);
			this.button43.Size = new Size(20, 20);
			this.button43.TabIndex = 101;
			this.button43.UseVisualStyleBackColor = false;
			this.button43.Click += new EventHandler(this.btt_color_Click);
			// 
			// lbl_conf_idioma
			// 
			this.lbl_conf_idioma.AutoSize = true;
			this.lbl_conf_idioma.FlatStyle = FlatStyle.Flat;
			this.lbl_conf_idioma.Font = new Font(Localization.StringTable.Ushn1vyok(714), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.lbl_conf_idioma.ForeColor = Color.FromArgb(33, 33, 33);
			this.lbl_conf_idioma.Location = new Point(10, 120);
			this.lbl_conf_idioma.Name = Localization.StringTable.Ushn1vyok(28666);
			this.lbl_conf_idioma.Size = new Size(45, 15);
			this.lbl_conf_idioma.TabIndex = 99;
			this.lbl_conf_idioma.Text = Localization.StringTable.Ushn1vyok(28700);
			// 
			// button37
			// 
			this.button37.BackColor = Color.FromArgb(255, 50, 150);
			this.button37.FlatAppearance.BorderSize = 0;
			this.button37.FlatStyle = FlatStyle.Flat;
			this.button37.Location = new Point(481, 34);
			this.button37.Name = Localization.StringTable.Ushn1vyok(28716);
			this.button37.Size = new Size(20, 20);
			this.button37.TabIndex = 98;
			this.button37.UseVisualStyleBackColor = false;
			this.button37.Click += new EventHandler(this.btt_color_Click);
			// 
			// button38
			// 
			this.button38.BackColor = Color.FromArgb(50, 150, 50);
			this.button38.FlatAppearance.BorderSize = 0;
			this.button38.FlatStyle = FlatStyle.Flat;
			this.button38.Location = new Point(481, 8);
			this.button38.Name = Localization.StringTable.Ushn1vyok(28736);
			this.button38.Size = new Size(20, 20);
			this.button38.TabIndex = 97;
			this.button38.UseVisualStyleBackColor = false;
			this.button38.Click += new EventHandler(this.btt_color_Click);
			// 
			// button39
			// 
			this.button39.BackColor = Color.FromArgb(40, 0, 135);
			this.button39.FlatAppearance.BorderSize = 0;
			this.button39.FlatStyle = FlatStyle.Flat;
			this.button39.Location = new Point(429, 7);
			this.button39.Name = Localization.StringTable.Ushn1vyok(28756);
			this.button39.Size = new Size(20, 20);
			this.button39.TabIndex = 96;
			this.button39.UseVisualStyleBackColor = false;
			this.button39.Click += new EventHandler(this.btt_color_Click);
			// 
			// button40
			// 
			this.button40.BackColor = Color.FromArgb(120, 120, 255);
			this.button40.FlatAppearance.BorderSize = 0;
			this.button40.FlatStyle = FlatStyle.Flat;
			this.button40.Location = new Point(481, 59);
			this.button40.Name = Localization.StringTable.Ushn1vyok(28776);
			this.button40.Size = new Size(20, 20);
			this.button40.TabIndex = 95;
			this.button40.UseVisualStyleBackColor = false;
			this.button40.Click += new EventHandler(this.btt_color_Click);
			// 
			// button41
			// 
			this.button41.BackColor = Color.FromArgb(50, 100, 50);
			this.button41.FlatAppearance.BorderSize = 0;
			this.button41.FlatStyle = FlatStyle.Flat;
			this.button41.Location = new Point(455, 8);
			this.button41.Name = Localization.StringTable.Ushn1vyok(28796);
			this.button41.Size = new Size(20, 20);
			this.button41.TabIndex = 94;
			this.button41.UseVisualStyleBackColor = false;
			this.button41.Click += new EventHandler(this.btt_color_Click);
			// 
			// button42
			// 
			this.button42.BackColor = Color.FromArgb(230, 0, 135);
			this.button42.FlatAppearance.BorderSize = 0;
			this.button42.FlatStyle = FlatStyle.Flat;
			this.button42.Location = new Point(403, 7);
			this.button42.Name = Localization.StringTable.Ushn1vyok(28816);
			this.button42.Size = new Size(20, 20);
			this.button42.TabIndex = 93;
			this.button42.UseVisualStyleBackColor = false;
			this.button42.Click += new EventHandler(this.btt_color_Click);
			// 
			// button34
			// 
			this.button34.BackColor = Color.FromArgb(255, 50, 50);
			this.button34.FlatAppearance.BorderSize = 0;
			this.button34.FlatStyle = FlatStyle.Flat;
			this.button34.Location = new Point(455, 59);
			this.button34.Name = Localization.StringTable.Ushn1vyok(28836);
			this.button34.Size = new Size(20, 20);
			this.button34.TabIndex = 92;
			this.button34.UseVisualStyleBackColor = false;
			this.button34.Click += new EventHandler(this.btt_color_Click);
			// 
			// button35
			// 
			this.button35.BackColor = Color.FromArgb(50, 250, 50);
			this.button35.FlatAppearance.BorderSize = 0;
			this.button35.FlatStyle = FlatStyle.Flat;
			this.button35.Location = new Point(455, 33);
			this.button35.Name = Localization.StringTable.Ushn1vyok(28856);
			this.button35.Size = new Size(20, 20);
			this.button35.TabIndex = 91;
			this.button35.UseVisualStyleBackColor = false;
			this.button35.Click += new EventHandler(this.btt_color_Click);
			// 
			// button36
			// 
			this.button36.BackColor = Color.FromArgb(40, 0, 135);
			this.button36.FlatAppearance.BorderSize = 0;
			this.button36.FlatStyle = FlatStyle.Flat;
			this.button36.Location = new Point(377, 7);
			this.button36.Name = Localization.StringTable.Ushn1vyok(28876);
			this.button36.Size = new Size(20, 20);
			this.button36.TabIndex = 90;
			this.button36.UseVisualStyleBackColor = false;
			this.button36.Click += new EventHandler(this.btt_color_Click);
			// 
			// button28
			// 
			this.button28.BackColor = Color.Black;
			this.button28.FlatAppearance.BorderSize = 0;
			this.button28.FlatStyle = FlatStyle.Flat;
			this.button28.Location = new Point(429, 59);
			this.button28.Name = Localization.StringTable.Ushn1vyok(28896);
			this.button28.Size = new Size(20, 20);
			this.button28.TabIndex = 89;
			this.button28.UseVisualStyleBackColor = false;
			this.button28.Click += new EventHandler(this.btt_color_Click);
			// 
			// button29
			// 
			this.button29.BackColor = Color.FromArgb(150, 50, 50);
			this.button29.FlatAppearance.BorderSize = 0;
			this.button29.FlatStyle = FlatStyle.Flat;
			this.button29.Location = new Point(429, 33);
			this.button29.Name = Localization.StringTable.Ushn1vyok(28916);
			this.button29.Size = new Size(20, 20);
			this.button29.TabIndex = 88;
			this.button29.UseVisualStyleBackColor = false;
			this.button29.Click += new EventHandler(this.btt_color_Click);
			// 
			// button33
			// 
			this.button33.BackColor = Color.FromArgb(200, 0, 135);
			this.button33.FlatAppearance.BorderSize = 0;
			this.button33.FlatStyle = FlatStyle.Flat;
			this.button33.Location = new Point(351, 7);
			this.button33.Name = Localization.StringTable.Ushn1vyok(28936);
			this.button33.Size = new Size(20, 20);
			this.button33.TabIndex = 87;
			this.button33.UseVisualStyleBackColor = false;
			this.button33.Click += new EventHandler(this.btt_color_Click);
			// 
			// button25
			// 
			this.button25.BackColor = Color.FromArgb(190, 190, 190);
			this.button25.FlatAppearance.BorderSize = 0;
			this.button25.FlatStyle = FlatStyle.Flat;
			this.button25.Location = new Point(403, 59);
			this.button25.Name = Localization.StringTable.Ushn1vyok(28956);
			this.button25.Size = new Size(20, 20);
			this.button25.TabIndex = 86;
			this.button25.UseVisualStyleBackColor = false;
			this.button25.Click += new EventHandler(this.btt_color_Click);
			// 
			// button26
			// 
			this.button26.BackColor = Color.FromArgb(100, 100, 100);
			this.button26.FlatAppearance.BorderSize = 0;
			this.button26.FlatStyle = FlatStyle.Flat;
			this.button26.Location = new Point(403, 33);
			this.button26.Name = Localization.StringTable.Ushn1vyok(28976);
			this.button26.Size = new Size(20, 20);
			this.button26.TabIndex = 85;
			this.button26.UseVisualStyleBackColor = false;
			this.button26.Click += new EventHandler(this.btt_color_Click);
			// 
			// button27
			// 
			this.button27.BackColor = Color.FromArgb(200, 200, 0);
			this.button27.FlatAppearance.BorderSize = 0;
			this.button27.FlatStyle = FlatStyle.Flat;
			this.button27.Location = new Point(325, 7);
			this.button27.Name = Localization.StringTable.Ushn1vyok(28996);
			this.button27.Size = new Size(20, 20);
			this.button27.TabIndex = 84;
			this.button27.UseVisualStyleBackColor = false;
			this.button27.Click += new EventHandler(this.btt_color_Click);
			// 
			// button20
			// 
			this.button20.BackColor = Color.FromArgb(20, 150, 70);
			this.button20.FlatAppearance.BorderSize = 0;
			this.button20.FlatStyle = FlatStyle.Flat;
			this.button20.Location = new Point(377, 59);
			this.button20.Name = Localization.StringTable.Ushn1vyok(29016);
			this.button20.Size = new Size(20, 20);
			this.button20.TabIndex = 83;
			this.button20.UseVisualStyleBackColor = false;
			this.button20.Click += new EventHandler(this.btt_color_Click);
			// 
			// button23
			// 
			this.button23.BackColor = Color.FromArgb(235, 160, 60);
			this.button23.FlatAppearance.BorderSize = 0;
			this.button23.FlatStyle = FlatStyle.Flat;
			this.button23.Location = new Point(377, 33);
			this.button23.Name = Localization.StringTable.Ushn1vyok(29036);
			this.button23.Size = new Size(20, 20);
			this.button23.TabIndex = 82;
			this.button23.UseVisualStyleBackColor = false;
			this.button23.Click += new EventHandler(this.btt_color_Click);
			// 
			// button12
			// 
			this.button12.BackColor = Color.FromArgb(20, 20, 70);
			this.button12.FlatAppearance.BorderSize = 0;
			this.button12.FlatStyle = FlatStyle.Flat;
			this.button12.Location = new Point(351, 59);
			this.button12.Name = Localization.StringTable.Ushn1vyok(29056);
			this.button12.Size = new Size(20, 20);
			this.button12.TabIndex = 80;
			this.button12.UseVisualStyleBackColor = false;
			this.button12.Click += new EventHandler(this.btt_color_Click);
			// 
			// button14
			// 
			this.button14.BackColor = Color.FromArgb(235, 192, 0);
			this.button14.FlatAppearance.BorderSize = 0;
			this.button14.FlatStyle = FlatStyle.Flat;
			this.button14.Location = new Point(351, 33);
			this.button14.Name = Localization.StringTable.Ushn1vyok(29076);
			this.button14.Size = new Size(20, 20);
			this.button14.TabIndex = 79;
			this.button14.UseVisualStyleBackColor = false;
			this.button14.Click += new EventHandler(this.btt_color_Click);
			// 
			// button9
			// 
			this.button9.BackColor = Color.FromArgb(0, 60, 10);
			this.button9.FlatAppearance.BorderSize = 0;
			this.button9.FlatStyle = FlatStyle.Flat;
			this.button9.Location = new Point(325, 59);
			this.button9.Name = Localization.StringTable.Ushn1vyok(29096);
			this.button9.Size = new Size(20, 20);
			this.button9.TabIndex = 77;
			this.button9.UseVisualStyleBackColor = false;
			this.button9.Click += new EventHandler(this.btt_color_Click);
			// 
			// button10
			// 
			this.button10.BackColor = Color.FromArgb(80, 60, 10);
			this.button10.FlatAppearance.BorderSize = 0;
			this.button10.FlatStyle = FlatStyle.Flat;
			this.button10.Location = new Point(325, 33);
			this.button10.Name = Localization.StringTable.Ushn1vyok(29114);
			this.button10.Size = new Size(20, 20);
			this.button10.TabIndex = 76;
			this.button10.UseVisualStyleBackColor = false;
			this.button10.Click += new EventHandler(this.btt_color_Click);
			// 
			// button11
			// 
			this.button11.BackColor = Color.FromArgb(100, 80, 220);
			this.button11.FlatAppearance.BorderSize = 0;
			this.button11.FlatStyle = FlatStyle.Flat;
			this.button11.Location = new Point(299, 7);
			this.button11.Name = Localization.StringTable.Ushn1vyok(29134);
			this.button11.Size = new Size(20, 20);
			this.button11.TabIndex = 75;
			this.button11.UseVisualStyleBackColor = false;
			this.button11.Click += new EventHandler(this.btt_color_Click);
			// 
			// cbx_idoma
			// 
			this.cbx_idoma.Font = new Font(Localization.StringTable.Ushn1vyok(714), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.cbx_idoma.FormattingEnabled = true;
			this.cbx_idoma.Items.AddRange(new object[] {
				Localization.StringTable.Ushn1vyok(29154),
				Localization.StringTable.Ushn1vyok(29184),
				Localization.StringTable.Ushn1vyok(29202),
				Localization.StringTable.Ushn1vyok(29220),
				Localization.StringTable.Ushn1vyok(29238),
				Localization.StringTable.Ushn1vyok(29258),
				Localization.StringTable.Ushn1vyok(29278),
				Localization.StringTable.Ushn1vyok(29304),
				Localization.StringTable.Ushn1vyok(29326),
				Localization.StringTable.Ushn1vyok(29344),
				Localization.StringTable.Ushn1vyok(29352),
				Localization.StringTable.Ushn1vyok(29366),
				Localization.StringTable.Ushn1vyok(29382),
				Localization.StringTable.Ushn1vyok(29392)});
			this.cbx_idoma.Location = new Point(91, 117);
			this.cbx_idoma.Name = Localization.StringTable.Ushn1vyok(29402);
			this.cbx_idoma.Size = new Size(167, 23);
			this.cbx_idoma.TabIndex = 74;
			this.cbx_idoma.SelectedIndexChanged += new EventHandler(this.cbx_idoma_SelectedIndexChanged);
			this.cbx_idoma.KeyDown += new KeyEventHandler(this.Form1_KeyDown);
			// 
			// button19
			// 
			this.button19.BackColor = Color.FromArgb(0, 80, 30);
			this.button19.FlatAppearance.BorderSize = 0;
			this.button19.FlatStyle = FlatStyle.Flat;
			this.button19.Location = new Point(299, 59);
			this.button19.Name = Localization.StringTable.Ushn1vyok(29424);
			this.button19.Size = new Size(20, 20);
			this.button19.TabIndex = 71;
			this.button19.UseVisualStyleBackColor = false;
			this.button19.Click += new EventHandler(this.btt_color_Click);
			// 
			// button21
			// 
			this.button21.BackColor = Color.Magenta;
			this.button21.FlatAppearance.BorderSize = 0;
			this.button21.FlatStyle = FlatStyle.Flat;
			this.button21.Location = new Point(273, 59);
			this.button21.Name = Localization.StringTable.Ushn1vyok(29444);
			this.button21.Size = new Size(20, 20);
			this.button21.TabIndex = 70;
			this.button21.UseVisualStyleBackColor = false;
			this.button21.Click += new EventHandler(this.btt_color_Click);
			// 
			// button22
			// 
			this.button22.BackColor = Color.FromArgb(200, 0, 200);
			this.button22.FlatAppearance.BorderSize = 0;
			this.button22.FlatStyle = FlatStyle.Flat;
			this.button22.Location = new Point(247, 59);
			this.button22.Name = Localization.StringTable.Ushn1vyok(29464);
			this.button22.Size = new Size(20, 20);
			this.button22.TabIndex = 69;
			this.button22.UseVisualStyleBackColor = false;
			this.button22.Click += new EventHandler(this.btt_color_Click);
			// 
			// button30
			// 
			this.button30.BackColor = Color.FromArgb(100, 100, 100);
			this.button30.FlatAppearance.BorderSize = 0;
			this.button30.FlatStyle = FlatStyle.Flat;
			this.button30.Location = new Point(221, 59);
			this.button30.Name = Localization.StringTable.Ushn1vyok(29484);
			this.button30.Size = new Size(20, 20);
			this.button30.TabIndex = 68;
			this.button30.UseVisualStyleBackColor = false;
			this.button30.Click += new EventHandler(this.btt_color_Click);
			// 
			// button31
			// 
			this.button31.BackColor = Color.FromArgb(100, 100, 0);
			this.button31.FlatAppearance.BorderSize = 0;
			this.button31.FlatStyle = FlatStyle.Flat;
			this.button31.Location = new Point(195, 59);
			this.button31.Name = Localization.StringTable.Ushn1vyok(29504);
			this.button31.Size = new Size(20, 20);
			this.button31.TabIndex = 67;
			this.button31.UseVisualStyleBackColor = false;
			this.button31.Click += new EventHandler(this.btt_color_Click);
			// 
			// button32
			// 
			this.button32.BackColor = Color.FromArgb(70, 30, 20);
			this.button32.FlatAppearance.BorderSize = 0;
			this.button32.FlatStyle = FlatStyle.Flat;
			this.button32.Location = new Point(169, 59);
			this.button32.Name = Localization.StringTable.Ushn1vyok(29524);
			this.button32.Size = new Size(20, 20);
			this.button32.TabIndex = 66;
			this.button32.UseVisualStyleBackColor = false;
			this.button32.Click += new EventHandler(this.btt_color_Click);
			// 
			// button7
			// 
			this.button7.BackColor = Color.FromArgb(100, 80, 30);
			this.button7.FlatAppearance.BorderSize = 0;
			this.button7.FlatStyle = FlatStyle.Flat;
			this.button7.Location = new Point(299, 33);
			this.button7.Name = Localization.StringTable.Ushn1vyok(29544);
			this.button7.Size = new Size(20, 20);
			this.button7.TabIndex = 65;
			this.button7.UseVisualStyleBackColor = false;
			this.button7.Click += new EventHandler(this.btt_color_Click);
			// 
			// button8
			// 
			this.button8.BackColor = Color.FromArgb(255, 40, 70);
			this.button8.FlatAppearance.BorderSize = 0;
			this.button8.FlatStyle = FlatStyle.Flat;
			this.button8.Location = new Point(273, 33);
			this.button8.Name = Localization.StringTable.Ushn1vyok(29562);
			this.button8.Size = new Size(20, 20);
			this.button8.TabIndex = 64;
			this.button8.UseVisualStyleBackColor = false;
			this.button8.Click += new EventHandler(this.btt_color_Click);
			// 
			// button13
			// 
			this.button13.BackColor = Color.FromArgb(100, 100, 150);
			this.button13.FlatAppearance.BorderSize = 0;
			this.button13.FlatStyle = FlatStyle.Flat;
			this.button13.Location = new Point(247, 33);
			this.button13.Name = Localization.StringTable.Ushn1vyok(29580);
			this.button13.Size = new Size(20, 20);
			this.button13.TabIndex = 63;
			this.button13.UseVisualStyleBackColor = false;
			this.button13.Click += new EventHandler(this.btt_color_Click);
			// 
			// button16
			// 
			this.button16.BackColor = Color.FromArgb(200, 50, 50);
			this.button16.FlatAppearance.BorderSize = 0;
			this.button16.FlatStyle = FlatStyle.Flat;
			this.button16.Location = new Point(221, 33);
			this.button16.Name = Localization.StringTable.Ushn1vyok(29600);
			this.button16.Size = new Size(20, 20);
			this.button16.TabIndex = 62;
			this.button16.UseVisualStyleBackColor = false;
			this.button16.Click += new EventHandler(this.btt_color_Click);
			// 
			// button17
			// 
			this.button17.BackColor = Color.FromArgb(200, 100, 0);
			this.button17.FlatAppearance.BorderSize = 0;
			this.button17.FlatStyle = FlatStyle.Flat;
			this.button17.Location = new Point(195, 33);
			this.button17.Name = Localization.StringTable.Ushn1vyok(29620);
			this.button17.Size = new Size(20, 20);
			this.button17.TabIndex = 61;
			this.button17.UseVisualStyleBackColor = false;
			this.button17.Click += new EventHandler(this.btt_color_Click);
			// 
			// button18
			// 
			this.button18.BackColor = Color.FromArgb(50, 50, 100);
			this.button18.FlatAppearance.BorderSize = 0;
			this.button18.FlatStyle = FlatStyle.Flat;
			this.button18.Location = new Point(169, 33);
			this.button18.Name = Localization.StringTable.Ushn1vyok(29640);
			this.button18.Size = new Size(20, 20);
			this.button18.TabIndex = 60;
			this.button18.UseVisualStyleBackColor = false;
			this.button18.Click += new EventHandler(this.btt_color_Click);
			// 
			// button1
			// 
			this.button1.BackColor = Color.FromArgb(120, 100, 248);
			this.button1.FlatAppearance.BorderSize = 0;
			this.button1.FlatStyle = FlatStyle.Flat;
			this.button1.Location = new Point(273, 7);
			this.button1.Name = Localization.StringTable.Ushn1vyok(29660);
			this.button1.Size = new Size(20, 20);
			this.button1.TabIndex = 59;
			this.button1.UseVisualStyleBackColor = false;
			this.button1.Click += new EventHandler(this.btt_color_Click);
			// 
			// button2
			// 
			this.button2.BackColor = Color.FromArgb(255, 100, 0);
			this.button2.FlatAppearance.BorderSize = 0;
			this.button2.FlatStyle = FlatStyle.Flat;
			this.button2.Location = new Point(247, 7);
			this.button2.Name = Localization.StringTable.Ushn1vyok(29678);
			this.button2.Size = new Size(20, 20);
			this.button2.TabIndex = 58;
			this.button2.UseVisualStyleBackColor = false;
			this.button2.Click += new EventHandler(this.btt_color_Click);
			// 
			// button3
			// 
			this.button3.BackColor = Color.FromArgb(47, 200, 0);
			this.button3.FlatAppearance.BorderSize = 0;
			this.button3.FlatStyle = FlatStyle.Flat;
			this.button3.Location = new Point(221, 7);
			this.button3.Name = Localization.StringTable.Ushn1vyok(29696);
			this.button3.Size = new Size(20, 20);
			this.button3.TabIndex = 57;
			this.button3.UseVisualStyleBackColor = false;
			this.button3.Click += new EventHandler(this.btt_color_Click);
			// 
			// button4
			// 
			this.button4.BackColor = Color.FromArgb(150, 0, 150);
			this.button4.FlatAppearance.BorderSize = 0;
			this.button4.FlatStyle = FlatStyle.Flat;
			this.button4.Location = new Point(195, 7);
			this.button4.Name = Localization.StringTable.Ushn1vyok(29714);
			this.button4.Size = new Size(20, 20);
			this.button4.TabIndex = 56;
			this.button4.UseVisualStyleBackColor = false;
			this.button4.Click += new EventHandler(this.btt_color_Click);
			// 
			// button5
			// 
			this.button5.BackColor = Color.FromArgb(50, 50, 50);
			this.button5.FlatAppearance.BorderSize = 0;
			this.button5.FlatStyle = FlatStyle.Flat;
			this.button5.Location = new Point(169, 7);
			this.button5.Name = Localization.StringTable.Ushn1vyok(29732);
			this.button5.Size = new Size(20, 20);
			this.button5.TabIndex = 55;
			this.button5.UseVisualStyleBackColor = false;
			this.button5.Click += new EventHandler(this.btt_color_Click);
			// 
			// button6
			// 
			this.button6.BackColor = Color.FromArgb(50, 50, 100);
			this.button6.FlatAppearance.BorderSize = 0;
			this.button6.FlatStyle = FlatStyle.Flat;
			this.button6.Location = new Point(143, 7);
			this.button6.Name = Localization.StringTable.Ushn1vyok(29750);
			this.button6.Size = new Size(20, 20);
			this.button6.TabIndex = 54;
			this.button6.UseVisualStyleBackColor = false;
			this.button6.Click += new EventHandler(this.btt_color_Click);
			// 
			// btt_color_120_4_248
			// 
			this.btt_color_120_4_248.BackColor = Color.FromArgb(120, 4, 248);
			this.btt_color_120_4_248.FlatAppearance.BorderSize = 0;
			this.btt_color_120_4_248.FlatStyle = FlatStyle.Flat;
			this.btt_color_120_4_248.Location = new Point(143, 59);
			this.btt_color_120_4_248.Name = Localization.StringTable.Ushn1vyok(29768);
			this.btt_color_120_4_248.Size = new Size(20, 20);
			this.btt_color_120_4_248.TabIndex = 53;
			this.btt_color_120_4_248.UseVisualStyleBackColor = false;
			this.btt_color_120_4_248.Click += new EventHandler(this.btt_color_Click);
			// 
			// btt_color_0_109_255
			// 
			this.btt_color_0_109_255.BackColor = Color.FromArgb(0, 109, 255);
			this.btt_color_0_109_255.FlatAppearance.BorderSize = 0;
			this.btt_color_0_109_255.FlatStyle = FlatStyle.Flat;
			this.btt_color_0_109_255.Location = new Point(143, 33);
			this.btt_color_0_109_255.Name = Localization.StringTable.Ushn1vyok(29810);
			this.btt_color_0_109_255.Size = new Size(20, 20);
			this.btt_color_0_109_255.TabIndex = 52;
			this.btt_color_0_109_255.UseVisualStyleBackColor = false;
			this.btt_color_0_109_255.Click += new EventHandler(this.btt_color_Click);
			// 
			// btt_color_128_0_128
			// 
			this.btt_color_128_0_128.BackColor = Color.Purple;
			this.btt_color_128_0_128.FlatAppearance.BorderSize = 0;
			this.btt_color_128_0_128.FlatStyle = FlatStyle.Flat;
			this.btt_color_128_0_128.Location = new Point(117, 7);
			this.btt_color_128_0_128.Name = Localization.StringTable.Ushn1vyok(29852);
			this.btt_color_128_0_128.Size = new Size(20, 20);
			this.btt_color_128_0_128.TabIndex = 51;
			this.btt_color_128_0_128.UseVisualStyleBackColor = false;
			this.btt_color_128_0_128.Click += new EventHandler(this.btt_color_Click);
			// 
			// btt_color_244_121_32
			// 
			this.btt_color_244_121_32.BackColor = Color.FromArgb(244, 121, 32);
			this.btt_color_244_121_32.FlatAppearance.BorderSize = 0;
			this.btt_color_244_121_32.FlatStyle = FlatStyle.Flat;
			this.btt_color_244_121_32.Location = new Point(117, 59);
			this.btt_color_244_121_32.Name = Localization.StringTable.Ushn1vyok(29894);
			this.btt_color_244_121_32.Size = new Size(20, 20);
			this.btt_color_244_121_32.TabIndex = 50;
			this.btt_color_244_121_32.UseVisualStyleBackColor = false;
			this.btt_color_244_121_32.Click += new EventHandler(this.btt_color_Click);
			// 
			// btt_color_47_0_79
			// 
			this.btt_color_47_0_79.BackColor = Color.FromArgb(47, 0, 79);
			this.btt_color_47_0_79.FlatAppearance.BorderSize = 0;
			this.btt_color_47_0_79.FlatStyle = FlatStyle.Flat;
			this.btt_color_47_0_79.Location = new Point(91, 59);
			this.btt_color_47_0_79.Name = Localization.StringTable.Ushn1vyok(29938);
			this.btt_color_47_0_79.Size = new Size(20, 20);
			this.btt_color_47_0_79.TabIndex = 49;
			this.btt_color_47_0_79.UseVisualStyleBackColor = false;
			this.btt_color_47_0_79.Click += new EventHandler(this.btt_color_Click);
			// 
			// btt_color_217_0_79
			// 
			this.btt_color_217_0_79.BackColor = Color.FromArgb(217, 0, 79);
			this.btt_color_217_0_79.FlatAppearance.BorderSize = 0;
			this.btt_color_217_0_79.FlatStyle = FlatStyle.Flat;
			this.btt_color_217_0_79.Location = new Point(65, 59);
			this.btt_color_217_0_79.Name = Localization.StringTable.Ushn1vyok(29976);
			this.btt_color_217_0_79.Size = new Size(20, 20);
			this.btt_color_217_0_79.TabIndex = 48;
			this.btt_color_217_0_79.UseVisualStyleBackColor = false;
			this.btt_color_217_0_79.Click += new EventHandler(this.btt_color_Click);
			// 
			// btt_color_0_0_50
			// 
			this.btt_color_0_0_50.BackColor = Color.FromArgb(0, 0, 50);
			this.btt_color_0_0_50.FlatAppearance.BorderSize = 0;
			this.btt_color_0_0_50.FlatStyle = FlatStyle.Flat;
			this.btt_color_0_0_50.Location = new Point(39, 59);
			this.btt_color_0_0_50.Name = Localization.StringTable.Ushn1vyok(30016);
			this.btt_color_0_0_50.Size = new Size(20, 20);
			this.btt_color_0_0_50.TabIndex = 47;
			this.btt_color_0_0_50.UseVisualStyleBackColor = false;
			this.btt_color_0_0_50.Click += new EventHandler(this.btt_color_Click);
			// 
			// btt_color_0_0_255
			// 
			this.btt_color_0_0_255.BackColor = Color.Blue;
			this.btt_color_0_0_255.FlatAppearance.BorderSize = 0;
			this.btt_color_0_0_255.FlatStyle = FlatStyle.Flat;
			this.btt_color_0_0_255.Location = new Point(13, 59);
			this.btt_color_0_0_255.Name = Localization.StringTable.Ushn1vyok(30052);
			this.btt_color_0_0_255.Size = new Size(20, 20);
			this.btt_color_0_0_255.TabIndex = 46;
			this.btt_color_0_0_255.UseVisualStyleBackColor = false;
			this.btt_color_0_0_255.Click += new EventHandler(this.btt_color_Click);
			// 
			// btt_color_0_109_33
			// 
			this.btt_color_0_109_33.BackColor = Color.FromArgb(0, 109, 33);
			this.btt_color_0_109_33.FlatAppearance.BorderSize = 0;
			this.btt_color_0_109_33.FlatStyle = FlatStyle.Flat;
			this.btt_color_0_109_33.Location = new Point(117, 33);
			this.btt_color_0_109_33.Name = Localization.StringTable.Ushn1vyok(30090);
			this.btt_color_0_109_33.Size = new Size(20, 20);
			this.btt_color_0_109_33.TabIndex = 45;
			this.btt_color_0_109_33.UseVisualStyleBackColor = false;
			this.btt_color_0_109_33.Click += new EventHandler(this.btt_color_Click);
			// 
			// btt_color_120_4_33
			// 
			this.btt_color_120_4_33.BackColor = Color.FromArgb(120, 4, 33);
			this.btt_color_120_4_33.FlatAppearance.BorderSize = 0;
			this.btt_color_120_4_33.FlatStyle = FlatStyle.Flat;
			this.btt_color_120_4_33.Location = new Point(91, 33);
			this.btt_color_120_4_33.Name = Localization.StringTable.Ushn1vyok(30130);
			this.btt_color_120_4_33.Size = new Size(20, 20);
			this.btt_color_120_4_33.TabIndex = 44;
			this.btt_color_120_4_33.UseVisualStyleBackColor = false;
			this.btt_color_120_4_33.Click += new EventHandler(this.btt_color_Click);
			// 
			// btt_color_128_128_0
			// 
			this.btt_color_128_128_0.BackColor = Color.Olive;
			this.btt_color_128_128_0.FlatAppearance.BorderSize = 0;
			this.btt_color_128_128_0.FlatStyle = FlatStyle.Flat;
			this.btt_color_128_128_0.Location = new Point(65, 33);
			this.btt_color_128_128_0.Name = Localization.StringTable.Ushn1vyok(30170);
			this.btt_color_128_128_0.Size = new Size(20, 20);
			this.btt_color_128_128_0.TabIndex = 43;
			this.btt_color_128_128_0.UseVisualStyleBackColor = false;
			this.btt_color_128_128_0.Click += new EventHandler(this.btt_color_Click);
			// 
			// btt_color_255_212_0
			// 
			this.btt_color_255_212_0.BackColor = Color.FromArgb(255, 212, 0);
			this.btt_color_255_212_0.FlatAppearance.BorderSize = 0;
			this.btt_color_255_212_0.FlatStyle = FlatStyle.Flat;
			this.btt_color_255_212_0.Location = new Point(39, 33);
			this.btt_color_255_212_0.Name = Localization.StringTable.Ushn1vyok(30212);
			this.btt_color_255_212_0.Size = new Size(20, 20);
			this.btt_color_255_212_0.TabIndex = 42;
			this.btt_color_255_212_0.UseVisualStyleBackColor = false;
			this.btt_color_255_212_0.Click += new EventHandler(this.btt_color_Click);
			// 
			// btt_color_0_128_128
			// 
			this.btt_color_0_128_128.BackColor = Color.Teal;
			this.btt_color_0_128_128.FlatAppearance.BorderSize = 0;
			this.btt_color_0_128_128.FlatStyle = FlatStyle.Flat;
			this.btt_color_0_128_128.Location = new Point(13, 33);
			this.btt_color_0_128_128.Name = Localization.StringTable.Ushn1vyok(30254);
			this.btt_color_0_128_128.Size = new Size(20, 20);
			this.btt_color_0_128_128.TabIndex = 41;
			this.btt_color_0_128_128.UseVisualStyleBackColor = false;
			this.btt_color_0_128_128.Click += new EventHandler(this.btt_color_Click);
			// 
			// btt_color_203_44_26
			// 
			this.btt_color_203_44_26.BackColor = Color.FromArgb(203, 44, 26);
			this.btt_color_203_44_26.FlatAppearance.BorderSize = 0;
			this.btt_color_203_44_26.FlatStyle = FlatStyle.Flat;
			this.btt_color_203_44_26.Location = new Point(91, 7);
			this.btt_color_203_44_26.Name = Localization.StringTable.Ushn1vyok(30296);
			this.btt_color_203_44_26.Size = new Size(20, 20);
			this.btt_color_203_44_26.TabIndex = 40;
			this.btt_color_203_44_26.UseVisualStyleBackColor = false;
			this.btt_color_203_44_26.Click += new EventHandler(this.btt_color_Click);
			// 
			// btt_color_253_0_135
			// 
			this.btt_color_253_0_135.BackColor = Color.FromArgb(253, 0, 135);
			this.btt_color_253_0_135.FlatAppearance.BorderSize = 0;
			this.btt_color_253_0_135.FlatStyle = FlatStyle.Flat;
			this.btt_color_253_0_135.Location = new Point(65, 7);
			this.btt_color_253_0_135.Name = Localization.StringTable.Ushn1vyok(30338);
			this.btt_color_253_0_135.Size = new Size(20, 20);
			this.btt_color_253_0_135.TabIndex = 39;
			this.btt_color_253_0_135.UseVisualStyleBackColor = false;
			this.btt_color_253_0_135.Click += new EventHandler(this.btt_color_Click);
			// 
			// btt_color_77_77_77
			// 
			this.btt_color_77_77_77.BackColor = Color.FromArgb(77, 77, 77);
			this.btt_color_77_77_77.FlatAppearance.BorderSize = 0;
			this.btt_color_77_77_77.FlatStyle = FlatStyle.Flat;
			this.btt_color_77_77_77.Location = new Point(39, 7);
			this.btt_color_77_77_77.Name = Localization.StringTable.Ushn1vyok(30380);
			this.btt_color_77_77_77.Size = new Size(20, 20);
			this.btt_color_77_77_77.TabIndex = 38;
			this.btt_color_77_77_77.UseVisualStyleBackColor = false;
			this.btt_color_77_77_77.Click += new EventHandler(this.btt_color_Click);
			// 
			// btt_color_50_190_50
			// 
			this.btt_color_50_190_50.BackColor = Color.FromArgb(50, 190, 50);
			this.btt_color_50_190_50.FlatAppearance.BorderSize = 0;
			this.btt_color_50_190_50.FlatStyle = FlatStyle.Flat;
			this.btt_color_50_190_50.Location = new Point(13, 7);
			this.btt_color_50_190_50.Name = Localization.StringTable.Ushn1vyok(30420);
			this.btt_color_50_190_50.Size = new Size(20, 20);
			this.btt_color_50_190_50.TabIndex = 36;
			this.btt_color_50_190_50.UseVisualStyleBackColor = false;
			this.btt_color_50_190_50.Click += new EventHandler(this.btt_color_Click);
			// 
			// btt_stt_change_name
			// 
			this.btt_stt_change_name.BackColor = Color.FromArgb(0, 109, 255);
			this.btt_stt_change_name.BackgroundImage = global::FileTransfer.Properties.Resources.aplicar;
			this.btt_stt_change_name.BackgroundImageLayout = ImageLayout.Stretch;
			this.btt_stt_change_name.Cursor = Cursors.Hand;
			this.btt_stt_change_name.FlatAppearance.BorderSize = 0;
			this.btt_stt_change_name.FlatStyle = FlatStyle.Flat;
			this.btt_stt_change_name.Location = new Point(270, 89);
			this.btt_stt_change_name.Name = Localization.StringTable.Ushn1vyok(30462);
			this.btt_stt_change_name.Size = new Size(23, 23);
			this.btt_stt_change_name.TabIndex = 107;
			this.btt_stt_change_name.UseVisualStyleBackColor = false;
			this.btt_stt_change_name.Click += new EventHandler(this.btt_stt_change_name_Click);
			// 
			// tbg_web_server
			// 
			this.tbg_web_server.AllowDrop = true;
			this.tbg_web_server.Controls.Add(this.lbl_web_2);
			this.tbg_web_server.Controls.Add(this.lbl_web_1);
			this.tbg_web_server.Controls.Add(this.pnl_web_wifi);
			this.tbg_web_server.Controls.Add(this.pnl_web_hotspot);
			this.tbg_web_server.Controls.Add(this.lbl_web_server_nfile);
			this.tbg_web_server.Controls.Add(this.btt_start_webserver);
			this.tbg_web_server.Location = new Point(4, 5);
			this.tbg_web_server.Name = Localization.StringTable.Ushn1vyok(21616);
			this.tbg_web_server.Size = new Size(540, 277);
			this.tbg_web_server.TabIndex = 7;
			this.tbg_web_server.Text = Localization.StringTable.Ushn1vyok(17468);
			this.tbg_web_server.UseVisualStyleBackColor = true;
			this.tbg_web_server.DragDrop += new DragEventHandler(this.pnl_webserver_file_DragDrop);
			this.tbg_web_server.DragEnter += new DragEventHandler(this.pnl_webserver_file_DragEnter);
			this.tbg_web_server.MouseDown += new MouseEventHandler(this.Form1_MouseDown);
			this.tbg_web_server.MouseMove += new MouseEventHandler(this.Form1_MouseMove);
			// 
			// lbl_web_2
			// 
			this.lbl_web_2.AutoSize = true;
			this.lbl_web_2.BackColor = Color.Transparent;
			this.lbl_web_2.Font = new Font(Localization.StringTable.Ushn1vyok(714), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.lbl_web_2.ForeColor = Color.FromArgb(33, 33, 33);
			this.lbl_web_2.Location = new Point(51, 50);
			this.lbl_web_2.MaximumSize = new Size(500, 0);
			this.lbl_web_2.Name = Localization.StringTable.Ushn1vyok(30504);
			this.lbl_web_2.Size = new Size(438, 30);
			this.lbl_web_2.TabIndex = 16;
			this.lbl_web_2.Text = Localization.StringTable.Ushn1vyok(30526);
			this.lbl_web_2.TextAlign = ContentAlignment.MiddleCenter;
			this.lbl_web_2.SizeChanged += new EventHandler(this.center_horizontal_SizeChanged);
			// 
			// lbl_web_1
			// 
			this.lbl_web_1.AutoSize = true;
			this.lbl_web_1.Dock = DockStyle.Top;
			this.lbl_web_1.Font = new Font(Localization.StringTable.Ushn1vyok(714), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.lbl_web_1.ForeColor = Color.FromArgb(33, 33, 33);
			this.lbl_web_1.Location = new Point(0, 0);
			this.lbl_web_1.MaximumSize = new Size(540, 0);
			this.lbl_web_1.MinimumSize = new Size(540, 0);
			this.lbl_web_1.Name = Localization.StringTable.Ushn1vyok(30810);
			this.lbl_web_1.Padding = new Padding(10, 2, 10, 0);
			this.lbl_web_1.Size = new Size(540, 32);
			this.lbl_web_1.TabIndex = 14;
			this.lbl_web_1.Text = Localization.StringTable.Ushn1vyok(30832);
			this.lbl_web_1.TextAlign = ContentAlignment.TopCenter;
			// 
			// pnl_web_wifi
			// 
			this.pnl_web_wifi.BackColor = Color.FromArgb(240, 240, 240);
			this.pnl_web_wifi.Controls.Add(this.lbl_web_6);
			this.pnl_web_wifi.Controls.Add(this.link2);
			this.pnl_web_wifi.Controls.Add(this.lbl_web_name_link2);
			this.pnl_web_wifi.Controls.Add(this.lbl_web_4);
			this.pnl_web_wifi.Controls.Add(this.ptb_web_wifi);
			this.pnl_web_wifi.Location = new Point(338, 66);
			this.pnl_web_wifi.Name = Localization.StringTable.Ushn1vyok(31140);
			this.pnl_web_wifi.Size = new Size(198, 209);
			this.pnl_web_wifi.TabIndex = 11;
			this.pnl_web_wifi.Visible = false;
			// 
			// lbl_web_6
			// 
			this.lbl_web_6.AutoSize = true;
			this.lbl_web_6.Font = new Font(Localization.StringTable.Ushn1vyok(714), 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lbl_web_6.ForeColor = Color.FromArgb(33, 33, 33);
			this.lbl_web_6.Location = new Point(39, 78);
			this.lbl_web_6.MaximumSize = new Size(0, 15);
			this.lbl_web_6.Name = Localization.StringTable.Ushn1vyok(31168);
			this.lbl_web_6.Size = new Size(124, 15);
			this.lbl_web_6.TabIndex = 38;
			this.lbl_web_6.Text = Localization.StringTable.Ushn1vyok(31190);
			this.lbl_web_6.SizeChanged += new EventHandler(this.center_horizontal_SizeChanged);
			// 
			// link2
			// 
			this.link2.AutoSize = true;
			this.link2.Font = new Font(Localization.StringTable.Ushn1vyok(714), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.link2.Location = new Point(30, 51);
			this.link2.Name = Localization.StringTable.Ushn1vyok(31228);
			this.link2.Size = new Size(160, 15);
			this.link2.TabIndex = 1;
			this.link2.TabStop = true;
			this.link2.Text = Localization.StringTable.Ushn1vyok(31242);
			this.link2.LinkClicked += new LinkLabelLinkClickedEventHandler(this.link1_LinkClicked);
			// 
			// lbl_web_name_link2
			// 
			this.lbl_web_name_link2.AutoSize = true;
			this.lbl_web_name_link2.Font = new Font(Localization.StringTable.Ushn1vyok(714), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.lbl_web_name_link2.ForeColor = Color.FromArgb(33, 33, 33);
			this.lbl_web_name_link2.Location = new Point(4, 2);
			this.lbl_web_name_link2.Name = Localization.StringTable.Ushn1vyok(31300);
			this.lbl_web_name_link2.Size = new Size(147, 15);
			this.lbl_web_name_link2.TabIndex = 4;
			this.lbl_web_name_link2.Text = Localization.StringTable.Ushn1vyok(31340);
			// 
			// lbl_web_4
			// 
			this.lbl_web_4.AutoSize = true;
			this.lbl_web_4.Font = new Font(Localization.StringTable.Ushn1vyok(714), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.lbl_web_4.ForeColor = Color.FromArgb(33, 33, 33);
			this.lbl_web_4.Location = new Point(4, 36);
			this.lbl_web_4.Name = Localization.StringTable.Ushn1vyok(31400);
			this.lbl_web_4.Size = new Size(157, 15);
			this.lbl_web_4.TabIndex = 5;
			this.lbl_web_4.Text = Localization.StringTable.Ushn1vyok(31422);
			// 
			// ptb_web_wifi
			// 
			this.ptb_web_wifi.BackColor = Color.White;
			this.ptb_web_wifi.BackgroundImageLayout = ImageLayout.Center;
			this.ptb_web_wifi.Location = new Point(46, 96);
			this.ptb_web_wifi.Name = Localization.StringTable.Ushn1vyok(31480);
			this.ptb_web_wifi.Size = new Size(110, 110);
			this.ptb_web_wifi.SizeMode = PictureBoxSizeMode.StretchImage;
			this.ptb_web_wifi.TabIndex = 37;
			this.ptb_web_wifi.TabStop = false;
			this.ptb_web_wifi.Visible = false;
			this.ptb_web_wifi.SizeChanged += new EventHandler(this.center_horizontal_SizeChanged);
			// 
			// pnl_web_hotspot
			// 
			this.pnl_web_hotspot.BackColor = Color.FromArgb(240, 240, 240);
			this.pnl_web_hotspot.Controls.Add(this.lbl_web_5);
			this.pnl_web_hotspot.Controls.Add(this.link1);
			this.pnl_web_hotspot.Controls.Add(this.lbl_web_name_link1);
			this.pnl_web_hotspot.Controls.Add(this.lbl_web_3);
			this.pnl_web_hotspot.Controls.Add(this.ptb_web_hotspot);
			this.pnl_web_hotspot.Location = new Point(3, 66);
			this.pnl_web_hotspot.Name = Localization.StringTable.Ushn1vyok(31508);
			this.pnl_web_hotspot.Size = new Size(198, 208);
			this.pnl_web_hotspot.TabIndex = 10;
			this.pnl_web_hotspot.Visible = false;
			// 
			// lbl_web_5
			// 
			this.lbl_web_5.AutoSize = true;
			this.lbl_web_5.Font = new Font(Localization.StringTable.Ushn1vyok(714), 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lbl_web_5.ForeColor = Color.FromArgb(33, 33, 33);
			this.lbl_web_5.Location = new Point(32, 78);
			this.lbl_web_5.MaximumSize = new Size(0, 15);
			this.lbl_web_5.Name = Localization.StringTable.Ushn1vyok(31542);
			this.lbl_web_5.Size = new Size(124, 15);
			this.lbl_web_5.TabIndex = 38;
			this.lbl_web_5.Text = Localization.StringTable.Ushn1vyok(31190);
			this.lbl_web_5.SizeChanged += new EventHandler(this.center_horizontal_SizeChanged);
			// 
			// link1
			// 
			this.link1.AutoSize = true;
			this.link1.Font = new Font(Localization.StringTable.Ushn1vyok(714), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.link1.Location = new Point(31, 51);
			this.link1.Name = Localization.StringTable.Ushn1vyok(31564);
			this.link1.Size = new Size(146, 15);
			this.link1.TabIndex = 1;
			this.link1.TabStop = true;
			this.link1.Text = Localization.StringTable.Ushn1vyok(31578);
			this.link1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.link1_LinkClicked);
			// 
			// lbl_web_name_link1
			// 
			this.lbl_web_name_link1.AutoSize = true;
			this.lbl_web_name_link1.Font = new Font(Localization.StringTable.Ushn1vyok(714), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.lbl_web_name_link1.ForeColor = Color.FromArgb(33, 33, 33);
			this.lbl_web_name_link1.Location = new Point(4, 2);
			this.lbl_web_name_link1.Name = Localization.StringTable.Ushn1vyok(31632);
			this.lbl_web_name_link1.Size = new Size(192, 30);
			this.lbl_web_name_link1.TabIndex = 4;
			this.lbl_web_name_link1.Text = Localization.StringTable.Ushn1vyok(31672);
			this.lbl_web_name_link1.Click += new EventHandler(this.label2_Click);
			// 
			// lbl_web_3
			// 
			this.lbl_web_3.AutoSize = true;
			this.lbl_web_3.Font = new Font(Localization.StringTable.Ushn1vyok(714), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.lbl_web_3.ForeColor = Color.FromArgb(50, 50, 50);
			this.lbl_web_3.Location = new Point(4, 36);
			this.lbl_web_3.Name = Localization.StringTable.Ushn1vyok(31800);
			this.lbl_web_3.Size = new Size(157, 15);
			this.lbl_web_3.TabIndex = 5;
			this.lbl_web_3.Text = Localization.StringTable.Ushn1vyok(31422);
			this.lbl_web_3.Click += new EventHandler(this.label3_Click);
			// 
			// ptb_web_hotspot
			// 
			this.ptb_web_hotspot.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.ptb_web_hotspot.BackColor = Color.White;
			this.ptb_web_hotspot.BackgroundImageLayout = ImageLayout.Center;
			this.ptb_web_hotspot.Location = new Point(39, 95);
			this.ptb_web_hotspot.Name = Localization.StringTable.Ushn1vyok(31822);
			this.ptb_web_hotspot.Size = new Size(110, 110);
			this.ptb_web_hotspot.SizeMode = PictureBoxSizeMode.StretchImage;
			this.ptb_web_hotspot.TabIndex = 37;
			this.ptb_web_hotspot.TabStop = false;
			this.ptb_web_hotspot.SizeChanged += new EventHandler(this.center_horizontal_SizeChanged);
			// 
			// lbl_web_server_nfile
			// 
			this.lbl_web_server_nfile.AutoSize = true;
			this.lbl_web_server_nfile.Font = new Font(Localization.StringTable.Ushn1vyok(714), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.lbl_web_server_nfile.ForeColor = Color.FromArgb(33, 33, 33);
			this.lbl_web_server_nfile.Location = new Point(235, 202);
			this.lbl_web_server_nfile.Name = Localization.StringTable.Ushn1vyok(31856);
			this.lbl_web_server_nfile.Size = new Size(64, 15);
			this.lbl_web_server_nfile.TabIndex = 3;
			this.lbl_web_server_nfile.Text = Localization.StringTable.Ushn1vyok(31900);
			this.lbl_web_server_nfile.SizeChanged += new EventHandler(this.center_horizontal_SizeChanged);
			// 
			// btt_start_webserver
			// 
			this.btt_start_webserver.Cursor = Cursors.Hand;
			this.btt_start_webserver.FlatAppearance.BorderColor = Color.FromArgb(0, 109, 255);
			this.btt_start_webserver.FlatStyle = FlatStyle.Flat;
			this.btt_start_webserver.Font = new Font(Localization.StringTable.Ushn1vyok(714), 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.btt_start_webserver.ForeColor = Color.FromArgb(0, 109, 255);
			this.btt_start_webserver.Location = new Point(207, 227);
			this.btt_start_webserver.Name = Localization.StringTable.Ushn1vyok(31926);
			this.btt_start_webserver.Size = new Size(125, 27);
			this.btt_start_webserver.TabIndex = 0;
			this.btt_start_webserver.Text = Localization.StringTable.Ushn1vyok(26984);
			this.btt_start_webserver.UseVisualStyleBackColor = true;
			this.btt_start_webserver.Click += new EventHandler(this.btt_start_webserver_Click);
			// 
			// tbg_server
			// 
			this.tbg_server.Controls.Add(this.btt_server_change);
			this.tbg_server.Controls.Add(this.btt_find_peer);
			this.tbg_server.Controls.Add(this.tbx_find_peer);
			this.tbg_server.Controls.Add(this.pnl_rede);
			this.tbg_server.Controls.Add(this.lbl_num_peer);
			this.tbg_server.Controls.Add(this.tbx_wifi_name);
			this.tbg_server.Controls.Add(this.lbl_server_ip);
			this.tbg_server.Controls.Add(this.tbx_wifi_pass);
			this.tbg_server.Controls.Add(this.btt_start);
			this.tbg_server.Controls.Add(this.btt_view_pass);
			this.tbg_server.Font = new Font(Localization.StringTable.Ushn1vyok(714), 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.tbg_server.ForeColor = Color.FromArgb(0, 109, 255);
			this.tbg_server.Location = new Point(4, 5);
			this.tbg_server.Name = Localization.StringTable.Ushn1vyok(21696);
			this.tbg_server.Padding = new Padding(3);
			this.tbg_server.Size = new Size(540, 277);
			this.tbg_server.TabIndex = 2;
			this.tbg_server.Text = Localization.StringTable.Ushn1vyok(21696);
			this.tbg_server.UseVisualStyleBackColor = true;
			this.tbg_server.MouseDown += new MouseEventHandler(this.Form1_MouseDown);
			this.tbg_server.MouseMove += new MouseEventHandler(this.Form1_MouseMove);
			// 
			// btt_server_change
			// 
			this.btt_server_change.AutoSize = true;
			this.btt_server_change.BackColor = Color.DodgerBlue;
			this.btt_server_change.BackgroundImageLayout = ImageLayout.Stretch;
			this.btt_server_change.Cursor = Cursors.Hand;
			this.btt_server_change.FlatAppearance.BorderSize = 0;
			this.btt_server_change.FlatAppearance.MouseOverBackColor = Color.Gray;
			this.btt_server_change.FlatStyle = FlatStyle.Flat;
			this.btt_server_change.Font = new Font(Localization.StringTable.Ushn1vyok(714), 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.btt_server_change.ForeColor = Color.White;
			this.btt_server_change.Location = new Point(463, 5);
			this.btt_server_change.Name = Localization.StringTable.Ushn1vyok(31968);
			this.btt_server_change.Size = new Size(71, 27);
			this.btt_server_change.TabIndex = 28;
			this.btt_server_change.Tag = Localization.StringTable.Ushn1vyok(98);
			this.btt_server_change.Text = Localization.StringTable.Ushn1vyok(32006);
			this.btt_server_change.TextAlign = ContentAlignment.TopCenter;
			this.btt_server_change.UseVisualStyleBackColor = false;
			this.btt_server_change.Click += new EventHandler(this.btt_server_change_Click);
			// 
			// btt_find_peer
			// 
			this.btt_find_peer.BackColor = Color.DodgerBlue;
			this.btt_find_peer.Cursor = Cursors.Hand;
			this.btt_find_peer.FlatAppearance.BorderSize = 0;
			this.btt_find_peer.FlatAppearance.MouseOverBackColor = Color.Gray;
			this.btt_find_peer.FlatStyle = FlatStyle.Flat;
			this.btt_find_peer.Font = new Font(Localization.StringTable.Ushn1vyok(714), 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.btt_find_peer.ForeColor = Color.White;
			this.btt_find_peer.Location = new Point(268, 235);
			this.btt_find_peer.Name = Localization.StringTable.Ushn1vyok(24056);
			this.btt_find_peer.Size = new Size(91, 25);
			this.btt_find_peer.TabIndex = 27;
			this.btt_find_peer.Text = Localization.StringTable.Ushn1vyok(32020);
			this.btt_find_peer.TextAlign = ContentAlignment.TopCenter;
			this.btt_find_peer.UseVisualStyleBackColor = false;
			this.btt_find_peer.Click += new EventHandler(this.btt_find_peer_Click);
			// 
			// tbx_find_peer
			// 
			this.tbx_find_peer.AutoCompleteCustomSource.AddRange(new string[] {
				Localization.StringTable.Ushn1vyok(32038),
				Localization.StringTable.Ushn1vyok(32068),
				Localization.StringTable.Ushn1vyok(32096)});
			this.tbx_find_peer.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			this.tbx_find_peer.AutoCompleteSource = AutoCompleteSource.CustomSource;
			this.tbx_find_peer.Controls.Add(this.lbl_wt_tbx_find_peer);
			this.tbx_find_peer.Font = new Font(Localization.StringTable.Ushn1vyok(714), 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.tbx_find_peer.ForeColor = Color.FromArgb(51, 51, 51);
			this.tbx_find_peer.Location = new Point(31, 236);
			this.tbx_find_peer.Name = Localization.StringTable.Ushn1vyok(25132);
			this.tbx_find_peer.Size = new Size(227, 23);
			this.tbx_find_peer.TabIndex = 26;
			this.tbx_find_peer.TextChanged += new EventHandler(this.tbx_textchanged);
			this.tbx_find_peer.KeyDown += new KeyEventHandler(this.tbx_KeyDown);
			// 
			// lbl_wt_tbx_find_peer
			// 
			this.lbl_wt_tbx_find_peer.BackColor = Color.White;
			this.lbl_wt_tbx_find_peer.FlatStyle = FlatStyle.Flat;
			this.lbl_wt_tbx_find_peer.Font = new Font(Localization.StringTable.Ushn1vyok(714), 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.lbl_wt_tbx_find_peer.ForeColor = Color.FromArgb(90, 90, 90);
			this.lbl_wt_tbx_find_peer.Location = new Point(2, 0);
			this.lbl_wt_tbx_find_peer.Name = Localization.StringTable.Ushn1vyok(32126);
			this.lbl_wt_tbx_find_peer.Size = new Size(220, 19);
			this.lbl_wt_tbx_find_peer.TabIndex = 22;
			this.lbl_wt_tbx_find_peer.Tag = Localization.StringTable.Ushn1vyok(32170);
			this.lbl_wt_tbx_find_peer.TextAlign = ContentAlignment.MiddleLeft;
			this.lbl_wt_tbx_find_peer.Click += new EventHandler(this.lbl_wt_Click);
			this.lbl_wt_tbx_find_peer.Paint += new PaintEventHandler(this.lbl_wt_paint);
			// 
			// pnl_rede
			// 
			this.pnl_rede.BackColor = Color.White;
			this.pnl_rede.Controls.Add(this.btt_update_net_list);
			this.pnl_rede.Controls.Add(this.lbl_escolhe_rede);
			this.pnl_rede.Controls.Add(this.cbbx_list_rede);
			this.pnl_rede.ForeColor = Color.White;
			this.pnl_rede.Location = new Point(307, 15);
			this.pnl_rede.Name = Localization.StringTable.Ushn1vyok(32210);
			this.pnl_rede.Size = new Size(227, 64);
			this.pnl_rede.TabIndex = 25;
			this.pnl_rede.Visible = false;
			this.pnl_rede.Paint += new PaintEventHandler(this.pnl_rede_Paint);
			// 
			// btt_update_net_list
			// 
			this.btt_update_net_list.BackColor = Color.DodgerBlue;
			this.btt_update_net_list.BackgroundImage = ((Image)(resources.GetObject(Localization.StringTable.Ushn1vyok(32230))));
			this.btt_update_net_list.BackgroundImageLayout = ImageLayout.Stretch;
			this.btt_update_net_list.Cursor = Cursors.Hand;
			this.btt_update_net_list.FlatStyle = FlatStyle.Flat;
			this.btt_update_net_list.Font = new Font(Localization.StringTable.Ushn1vyok(714), 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.btt_update_net_list.ForeColor = Color.White;
			this.btt_update_net_list.Location = new Point(185, 29);
			this.btt_update_net_list.Name = Localization.StringTable.Ushn1vyok(32304);
			this.btt_update_net_list.Size = new Size(34, 25);
			this.btt_update_net_list.TabIndex = 29;
			this.btt_update_net_list.TextAlign = ContentAlignment.TopLeft;
			this.btt_update_net_list.UseVisualStyleBackColor = false;
			this.btt_update_net_list.Click += new EventHandler(this.btt_update_net_list_Click);
			// 
			// lbl_escolhe_rede
			// 
			this.lbl_escolhe_rede.AutoSize = true;
			this.lbl_escolhe_rede.FlatStyle = FlatStyle.Flat;
			this.lbl_escolhe_rede.Font = new Font(Localization.StringTable.Ushn1vyok(714), 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.lbl_escolhe_rede.ForeColor = Color.FromArgb(0, 109, 255);
			this.lbl_escolhe_rede.Location = new Point(10, 6);
			this.lbl_escolhe_rede.Name = Localization.StringTable.Ushn1vyok(32346);
			this.lbl_escolhe_rede.Size = new Size(127, 17);
			this.lbl_escolhe_rede.TabIndex = 25;
			this.lbl_escolhe_rede.Text = Localization.StringTable.Ushn1vyok(32382);
			// 
			// cbbx_list_rede
			// 
			this.cbbx_list_rede.BackColor = Color.White;
			this.cbbx_list_rede.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbbx_list_rede.FlatStyle = FlatStyle.Flat;
			this.cbbx_list_rede.Font = new Font(Localization.StringTable.Ushn1vyok(714), 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.cbbx_list_rede.FormattingEnabled = true;
			this.cbbx_list_rede.IntegralHeight = false;
			this.cbbx_list_rede.Location = new Point(13, 30);
			this.cbbx_list_rede.MaxDropDownItems = 5;
			this.cbbx_list_rede.Name = Localization.StringTable.Ushn1vyok(32418);
			this.cbbx_list_rede.Size = new Size(163, 24);
			this.cbbx_list_rede.Sorted = true;
			this.cbbx_list_rede.TabIndex = 5;
			this.cbbx_list_rede.SelectedIndexChanged += new EventHandler(this.cbbx_list_rede_SelectedIndexChanged);
			this.cbbx_list_rede.KeyDown += new KeyEventHandler(this.Form1_KeyDown);
			// 
			// lbl_num_peer
			// 
			this.lbl_num_peer.AutoSize = true;
			this.lbl_num_peer.FlatStyle = FlatStyle.Flat;
			this.lbl_num_peer.Font = new Font(Localization.StringTable.Ushn1vyok(714), 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.lbl_num_peer.Location = new Point(24, 167);
			this.lbl_num_peer.Name = Localization.StringTable.Ushn1vyok(18798);
			this.lbl_num_peer.Size = new Size(176, 17);
			this.lbl_num_peer.TabIndex = 24;
			this.lbl_num_peer.Text = Localization.StringTable.Ushn1vyok(32450);
			this.lbl_num_peer.Visible = false;
			// 
			// tbx_wifi_name
			// 
			this.tbx_wifi_name.Controls.Add(this.lbl_wt_tbx_wifi_name);
			this.tbx_wifi_name.Font = new Font(Localization.StringTable.Ushn1vyok(714), 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.tbx_wifi_name.ForeColor = Color.FromArgb(51, 51, 51);
			this.tbx_wifi_name.Location = new Point(31, 35);
			this.tbx_wifi_name.Name = Localization.StringTable.Ushn1vyok(32504);
			this.tbx_wifi_name.Size = new Size(244, 23);
			this.tbx_wifi_name.TabIndex = 0;
			this.tbx_wifi_name.TextChanged += new EventHandler(this.tbx_textchanged);
			// 
			// lbl_wt_tbx_wifi_name
			// 
			this.lbl_wt_tbx_wifi_name.BackColor = Color.White;
			this.lbl_wt_tbx_wifi_name.FlatStyle = FlatStyle.Flat;
			this.lbl_wt_tbx_wifi_name.Font = new Font(Localization.StringTable.Ushn1vyok(714), 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.lbl_wt_tbx_wifi_name.ForeColor = SystemColors.ControlDark;
			this.lbl_wt_tbx_wifi_name.Location = new Point(2, 0);
			this.lbl_wt_tbx_wifi_name.Name = Localization.StringTable.Ushn1vyok(32534);
			this.lbl_wt_tbx_wifi_name.Size = new Size(238, 19);
			this.lbl_wt_tbx_wifi_name.TabIndex = 22;
			this.lbl_wt_tbx_wifi_name.Tag = Localization.StringTable.Ushn1vyok(1468);
			this.lbl_wt_tbx_wifi_name.TextAlign = ContentAlignment.MiddleLeft;
			this.lbl_wt_tbx_wifi_name.Click += new EventHandler(this.lbl_wt_Click);
			this.lbl_wt_tbx_wifi_name.Paint += new PaintEventHandler(this.lbl_wt_paint);
			// 
			// lbl_server_ip
			// 
			this.lbl_server_ip.AutoSize = true;
			this.lbl_server_ip.FlatStyle = FlatStyle.Flat;
			this.lbl_server_ip.Font = new Font(Localization.StringTable.Ushn1vyok(714), 10F, FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
			this.lbl_server_ip.Location = new Point(24, 145);
			this.lbl_server_ip.Name = Localization.StringTable.Ushn1vyok(21904);
			this.lbl_server_ip.Size = new Size(189, 17);
			this.lbl_server_ip.TabIndex = 21;
			this.lbl_server_ip.Text = Localization.StringTable.Ushn1vyok(32578);
			this.lbl_server_ip.Visible = false;
			// 
			// tbx_wifi_pass
			// 
			this.tbx_wifi_pass.Controls.Add(this.lbl_wt_tbx_wifi_pass);
			this.tbx_wifi_pass.Font = new Font(Localization.StringTable.Ushn1vyok(714), 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.tbx_wifi_pass.ForeColor = Color.FromArgb(51, 51, 51);
			this.tbx_wifi_pass.Location = new Point(31, 71);
			this.tbx_wifi_pass.MaxLength = 63;
			this.tbx_wifi_pass.Name = Localization.StringTable.Ushn1vyok(25162);
			this.tbx_wifi_pass.Size = new Size(244, 23);
			this.tbx_wifi_pass.TabIndex = 22;
			this.tbx_wifi_pass.UseSystemPasswordChar = true;
			this.tbx_wifi_pass.TextChanged += new EventHandler(this.tbx_textchanged);
			this.tbx_wifi_pass.KeyDown += new KeyEventHandler(this.tbx_KeyDown);
			// 
			// lbl_wt_tbx_wifi_pass
			// 
			this.lbl_wt_tbx_wifi_pass.BackColor = Color.White;
			this.lbl_wt_tbx_wifi_pass.FlatStyle = FlatStyle.Flat;
			this.lbl_wt_tbx_wifi_pass.Font = new Font(Localization.StringTable.Ushn1vyok(714), 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.lbl_wt_tbx_wifi_pass.ForeColor = SystemColors.ControlDark;
			this.lbl_wt_tbx_wifi_pass.Location = new Point(2, 0);
			this.lbl_wt_tbx_wifi_pass.Name = Localization.StringTable.Ushn1vyok(32632);
			this.lbl_wt_tbx_wifi_pass.Size = new Size(238, 19);
			this.lbl_wt_tbx_wifi_pass.TabIndex = 22;
			this.lbl_wt_tbx_wifi_pass.Tag = Localization.StringTable.Ushn1vyok(32676);
			this.lbl_wt_tbx_wifi_pass.TextAlign = ContentAlignment.MiddleLeft;
			this.lbl_wt_tbx_wifi_pass.Click += new EventHandler(this.lbl_wt_Click);
			this.lbl_wt_tbx_wifi_pass.Paint += new PaintEventHandler(this.lbl_wt_paint);
			// 
			// btt_start
			// 
			this.btt_start.BackColor = Color.DodgerBlue;
			this.btt_start.Cursor = Cursors.Hand;
			this.btt_start.FlatAppearance.BorderSize = 0;
			this.btt_start.FlatAppearance.MouseOverBackColor = Color.Gray;
			this.btt_start.FlatStyle = FlatStyle.Flat;
			this.btt_start.Font = new Font(Localization.StringTable.Ushn1vyok(714), 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.btt_start.ForeColor = Color.White;
			this.btt_start.Location = new Point(103, 103);
			this.btt_start.Name = Localization.StringTable.Ushn1vyok(18776);
			this.btt_start.Size = new Size(93, 28);
			this.btt_start.TabIndex = 12;
			this.btt_start.Tag = Localization.StringTable.Ushn1vyok(98);
			this.btt_start.Text = Localization.StringTable.Ushn1vyok(26984);
			this.btt_start.UseVisualStyleBackColor = false;
			this.btt_start.Click += new EventHandler(this.btt_start_Click);
			this.btt_start.KeyDown += new KeyEventHandler(this.Form1_KeyDown);
			// 
			// btt_view_pass
			// 
			this.btt_view_pass.BackColor = Color.DodgerBlue;
			this.btt_view_pass.BackgroundImage = ((Image)(resources.GetObject(Localization.StringTable.Ushn1vyok(32690))));
			this.btt_view_pass.Cursor = Cursors.Hand;
			this.btt_view_pass.FlatStyle = FlatStyle.Flat;
			this.btt_view_pass.Font = new Font(Localization.StringTable.Ushn1vyok(714), 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.btt_view_pass.ForeColor = Color.White;
			this.btt_view_pass.Location = new Point(281, 74);
			this.btt_view_pass.Name = Localization.StringTable.Ushn1vyok(32752);
			this.btt_view_pass.Size = new Size(31, 19);
			this.btt_view_pass.TabIndex = 22;
			this.btt_view_pass.TextAlign = ContentAlignment.TopLeft;
			this.btt_view_pass.UseVisualStyleBackColor = false;
			this.btt_view_pass.Visible = false;
			this.btt_view_pass.KeyDown += new KeyEventHandler(this.tbx_KeyDown);
			this.btt_view_pass.MouseDown += new MouseEventHandler(this.btt_view_pass_MouseDown);
			this.btt_view_pass.MouseUp += new MouseEventHandler(this.btt_view_pass_MouseUp);
			// 
			// lbl_inf_1
			// 
			this.lbl_inf_1.AutoSize = true;
			this.lbl_inf_1.FlatStyle = FlatStyle.Flat;
			this.lbl_inf_1.Font = new Font(Localization.StringTable.Ushn1vyok(714), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.lbl_inf_1.ForeColor = Color.DodgerBlue;
			this.lbl_inf_1.Location = new Point(292, 10);
			this.lbl_inf_1.Name = Localization.StringTable.Ushn1vyok(32782);
			this.lbl_inf_1.Size = new Size(0, 15);
			this.lbl_inf_1.TabIndex = 30;
			// 
			// pnl_slt_main_tbg
			// 
			this.pnl_slt_main_tbg.BackColor = Color.White;
			this.pnl_slt_main_tbg.BackgroundImageLayout = ImageLayout.Stretch;
			this.pnl_slt_main_tbg.Location = new Point(85, 7);
			this.pnl_slt_main_tbg.Name = Localization.StringTable.Ushn1vyok(32804);
			this.pnl_slt_main_tbg.Size = new Size(4, 55);
			this.pnl_slt_main_tbg.TabIndex = 39;
			// 
			// bgw_bindar
			// 
			this.bgw_bindar.WorkerReportsProgress = true;
			this.bgw_bindar.WorkerSupportsCancellation = true;
			this.bgw_bindar.DoWork += new DoWorkEventHandler(this.bgw_bindar_DoWork);
			this.bgw_bindar.ProgressChanged += new ProgressChangedEventHandler(this.bgw_bindar_ProgressChanged);
			// 
			// ttp_geral
			// 
			this.ttp_geral.AutoPopDelay = 2000;
			this.ttp_geral.InitialDelay = 1000;
			this.ttp_geral.ReshowDelay = 100;
			this.ttp_geral.Popup += new PopupEventHandler(this.ttp_geral_Popup);
			// 
			// btt_web_server
			// 
			this.btt_web_server.BackgroundImage = global::FileTransfer.Properties.Resources.WebIcon;
			this.btt_web_server.BackgroundImageLayout = ImageLayout.Stretch;
			this.btt_web_server.Cursor = Cursors.Hand;
			this.btt_web_server.FlatAppearance.BorderSize = 0;
			this.btt_web_server.FlatStyle = FlatStyle.Flat;
			this.btt_web_server.Location = new Point(11, 188);
			this.btt_web_server.Name = Localization.StringTable.Ushn1vyok(21584);
			this.btt_web_server.Size = new Size(18, 18);
			this.btt_web_server.TabIndex = 42;
			this.ttp_geral.SetToolTip(this.btt_web_server, Localization.StringTable.Ushn1vyok(32840));
			this.btt_web_server.UseVisualStyleBackColor = true;
			this.btt_web_server.Click += new EventHandler(this.btt_slt_tbp_main_Click);
			// 
			// btt_slt_tbp_clt
			// 
			this.btt_slt_tbp_clt.AllowDrop = true;
			this.btt_slt_tbp_clt.BackgroundImage = ((Image)(resources.GetObject(Localization.StringTable.Ushn1vyok(21380))));
			this.btt_slt_tbp_clt.BackgroundImageLayout = ImageLayout.Stretch;
			this.btt_slt_tbp_clt.Cursor = Cursors.Hand;
			this.btt_slt_tbp_clt.FlatAppearance.BorderSize = 0;
			this.btt_slt_tbp_clt.FlatStyle = FlatStyle.Flat;
			this.btt_slt_tbp_clt.Location = new Point(11, 127);
			this.btt_slt_tbp_clt.Name = Localization.StringTable.Ushn1vyok(21148);
			this.btt_slt_tbp_clt.Size = new Size(70, 55);
			this.btt_slt_tbp_clt.TabIndex = 33;
			this.ttp_fast.SetToolTip(this.btt_slt_tbp_clt, Localization.StringTable.Ushn1vyok(27580));
			this.btt_slt_tbp_clt.UseVisualStyleBackColor = true;
			this.btt_slt_tbp_clt.Click += new EventHandler(this.btt_slt_tbp_main_Click);
			this.btt_slt_tbp_clt.DragDrop += new DragEventHandler(this.btt_slt_tbp_clt_DragDrop);
			this.btt_slt_tbp_clt.DragEnter += new DragEventHandler(this.btt_slt_tbp_clt_DragEnter);
			this.btt_slt_tbp_clt.KeyDown += new KeyEventHandler(this.Form1_KeyDown);
			this.btt_slt_tbp_clt.MouseDown += new MouseEventHandler(this.Form1_MouseDown);
			this.btt_slt_tbp_clt.MouseEnter += new EventHandler(this.btt_slt_tbp_MouseEnter);
			this.btt_slt_tbp_clt.MouseLeave += new EventHandler(this.btt_slt_tbp_MouseLeave);
			this.btt_slt_tbp_clt.MouseMove += new MouseEventHandler(this.Form1_MouseMove);
			// 
			// bgw_star_svc
			// 
			this.bgw_star_svc.WorkerReportsProgress = true;
			this.bgw_star_svc.WorkerSupportsCancellation = true;
			this.bgw_star_svc.DoWork += new DoWorkEventHandler(this.bgw_star_svc_DoWork);
			this.bgw_star_svc.ProgressChanged += new ProgressChangedEventHandler(this.bgw_star_svc_ProgressChanged);
			// 
			// ttp_ntfc
			// 
			this.ttp_ntfc.OwnerDraw = true;
			this.ttp_ntfc.Draw += new DrawToolTipEventHandler(this.ttp_ntfc_Draw);
			this.ttp_ntfc.Popup += new PopupEventHandler(this.ttp_ntfc_Popup);
			// 
			// GifWorker
			// 
			this.GifWorker.WorkerReportsProgress = true;
			this.GifWorker.WorkerSupportsCancellation = true;
			this.GifWorker.DoWork += new DoWorkEventHandler(this.bgw_gif_DoWork);
			this.GifWorker.ProgressChanged += new ProgressChangedEventHandler(this.bgw_gif_ProgressChanged);
			// 
			// bgw_hotspot_event
			// 
			this.bgw_hotspot_event.WorkerReportsProgress = true;
			// 
			// ttp_ntfc1
			// 
			this.ttp_ntfc1.OwnerDraw = true;
			this.ttp_ntfc1.Draw += new DrawToolTipEventHandler(this.ttp_ntfc_Draw);
			this.ttp_ntfc1.Popup += new PopupEventHandler(this.ttp_ntfc_Popup);
			// 
			// tm_sleep
			// 
			this.tm_sleep.Interval = 55000;
			// 
			// bgw_connect
			// 
			this.bgw_connect.WorkerReportsProgress = true;
			this.bgw_connect.WorkerSupportsCancellation = true;
			this.bgw_connect.DoWork += new DoWorkEventHandler(this.bgw_connect_DoWork);
			this.bgw_connect.ProgressChanged += new ProgressChangedEventHandler(this.bgw_connect_ProgressChanged);
			// 
			// bgw_Wait_Event_C
			// 
			this.bgw_Wait_Event_C.WorkerReportsProgress = true;
			this.bgw_Wait_Event_C.WorkerSupportsCancellation = true;
			this.bgw_Wait_Event_C.DoWork += new DoWorkEventHandler(this.bgw_Wait_Event_C_DoWork);
			// 
			// bgw_recv
			// 
			this.bgw_recv.WorkerReportsProgress = true;
			this.bgw_recv.WorkerSupportsCancellation = true;
			this.bgw_recv.DoWork += new DoWorkEventHandler(this.bgw_recv_DoWork);
			// 
			// bgw_gif_btt_search
			// 
			this.bgw_gif_btt_search.WorkerReportsProgress = true;
			this.bgw_gif_btt_search.WorkerSupportsCancellation = true;
			this.bgw_gif_btt_search.DoWork += new DoWorkEventHandler(this.bgw_gif_btt_search_DoWork);
			this.bgw_gif_btt_search.ProgressChanged += new ProgressChangedEventHandler(this.bgw_gif_btt_search_ProgressChanged);
			// 
			// bgw_gif_btt_start_new
			// 
			this.bgw_gif_btt_start_new.WorkerReportsProgress = true;
			this.bgw_gif_btt_start_new.WorkerSupportsCancellation = true;
			this.bgw_gif_btt_start_new.DoWork += new DoWorkEventHandler(this.bgw_gif_btt_start_new_DoWork);
			this.bgw_gif_btt_start_new.ProgressChanged += new ProgressChangedEventHandler(this.bgw_gif_btt_start_new_ProgressChanged);
			// 
			// ttp_fast
			// 
			this.ttp_fast.AutomaticDelay = 200;
			this.ttp_fast.AutoPopDelay = 4000;
			this.ttp_fast.InitialDelay = 200;
			this.ttp_fast.ReshowDelay = 40;
			// 
			// btt_developer
			// 
			this.btt_developer.BackgroundImage = ((Image)(resources.GetObject(Localization.StringTable.Ushn1vyok(32876))));
			this.btt_developer.BackgroundImageLayout = ImageLayout.Stretch;
			this.btt_developer.Cursor = Cursors.Hand;
			this.btt_developer.FlatAppearance.BorderSize = 0;
			this.btt_developer.FlatStyle = FlatStyle.Flat;
			this.btt_developer.Location = new Point(60, 188);
			this.btt_developer.Name = Localization.StringTable.Ushn1vyok(32938);
			this.btt_developer.Size = new Size(18, 18);
			this.btt_developer.TabIndex = 41;
			this.btt_developer.UseVisualStyleBackColor = true;
			this.btt_developer.Click += new EventHandler(this.btt_developer_Click);
			// 
			// pbx_gif
			// 
			this.pbx_gif.BackgroundImageLayout = ImageLayout.Stretch;
			this.pbx_gif.Location = new Point(337, 255);
			this.pbx_gif.Name = Localization.StringTable.Ushn1vyok(32968);
			this.pbx_gif.Size = new Size(86, 25);
			this.pbx_gif.TabIndex = 38;
			this.pbx_gif.TabStop = false;
			this.pbx_gif.Visible = false;
			// 
			// btt_slt_tbp_conf
			// 
			this.btt_slt_tbp_conf.BackgroundImage = ((Image)(resources.GetObject(Localization.StringTable.Ushn1vyok(32986))));
			this.btt_slt_tbp_conf.BackgroundImageLayout = ImageLayout.Stretch;
			this.btt_slt_tbp_conf.Cursor = Cursors.Hand;
			this.btt_slt_tbp_conf.FlatAppearance.BorderSize = 0;
			this.btt_slt_tbp_conf.FlatStyle = FlatStyle.Flat;
			this.btt_slt_tbp_conf.Location = new Point(36, 188);
			this.btt_slt_tbp_conf.Name = Localization.StringTable.Ushn1vyok(21520);
			this.btt_slt_tbp_conf.Size = new Size(18, 18);
			this.btt_slt_tbp_conf.TabIndex = 36;
			this.btt_slt_tbp_conf.UseVisualStyleBackColor = true;
			this.btt_slt_tbp_conf.Click += new EventHandler(this.btt_slt_tbp_main_Click);
			this.btt_slt_tbp_conf.KeyDown += new KeyEventHandler(this.Form1_KeyDown);
			// 
			// btt_minimize
			// 
			this.btt_minimize.BackgroundImage = ((Image)(resources.GetObject(Localization.StringTable.Ushn1vyok(33054))));
			this.btt_minimize.BackgroundImageLayout = ImageLayout.Stretch;
			this.btt_minimize.Cursor = Cursors.Hand;
			this.btt_minimize.FlatAppearance.BorderSize = 0;
			this.btt_minimize.FlatStyle = FlatStyle.Flat;
			this.btt_minimize.Location = new Point(37, 263);
			this.btt_minimize.Name = Localization.StringTable.Ushn1vyok(33114);
			this.btt_minimize.Size = new Size(20, 20);
			this.btt_minimize.TabIndex = 35;
			this.btt_minimize.UseVisualStyleBackColor = true;
			this.btt_minimize.Click += new EventHandler(this.btt_minimize_Click);
			// 
			// btt_close
			// 
			this.btt_close.BackgroundImage = ((Image)(resources.GetObject(Localization.StringTable.Ushn1vyok(33142))));
			this.btt_close.BackgroundImageLayout = ImageLayout.Stretch;
			this.btt_close.Cursor = Cursors.Hand;
			this.btt_close.FlatAppearance.BorderSize = 0;
			this.btt_close.FlatAppearance.MouseOverBackColor = Color.Red;
			this.btt_close.FlatStyle = FlatStyle.Flat;
			this.btt_close.Location = new Point(11, 263);
			this.btt_close.Name = Localization.StringTable.Ushn1vyok(33196);
			this.btt_close.Size = new Size(20, 20);
			this.btt_close.TabIndex = 34;
			this.btt_close.UseVisualStyleBackColor = true;
			this.btt_close.Click += new EventHandler(this.btt_close_Click);
			// 
			// btt_slt_tbp_svdr
			// 
			this.btt_slt_tbp_svdr.BackgroundImage = ((Image)(resources.GetObject(Localization.StringTable.Ushn1vyok(21312))));
			this.btt_slt_tbp_svdr.BackgroundImageLayout = ImageLayout.Stretch;
			this.btt_slt_tbp_svdr.Cursor = Cursors.Hand;
			this.btt_slt_tbp_svdr.FlatAppearance.BorderSize = 0;
			this.btt_slt_tbp_svdr.FlatStyle = FlatStyle.Flat;
			this.btt_slt_tbp_svdr.Location = new Point(11, 7);
			this.btt_slt_tbp_svdr.Name = Localization.StringTable.Ushn1vyok(21056);
			this.btt_slt_tbp_svdr.Size = new Size(70, 55);
			this.btt_slt_tbp_svdr.TabIndex = 32;
			this.btt_slt_tbp_svdr.UseVisualStyleBackColor = true;
			this.btt_slt_tbp_svdr.Click += new EventHandler(this.btt_slt_tbp_main_Click);
			this.btt_slt_tbp_svdr.KeyDown += new KeyEventHandler(this.Form1_KeyDown);
			this.btt_slt_tbp_svdr.MouseDown += new MouseEventHandler(this.Form1_MouseDown);
			this.btt_slt_tbp_svdr.MouseEnter += new EventHandler(this.btt_slt_tbp_MouseEnter);
			this.btt_slt_tbp_svdr.MouseLeave += new EventHandler(this.btt_slt_tbp_MouseLeave);
			this.btt_slt_tbp_svdr.MouseMove += new MouseEventHandler(this.Form1_MouseMove);
			// 
			// btt_slt_tbp_cnnt
			// 
			this.btt_slt_tbp_cnnt.BackgroundImage = ((Image)(resources.GetObject(Localization.StringTable.Ushn1vyok(21244))));
			this.btt_slt_tbp_cnnt.BackgroundImageLayout = ImageLayout.Stretch;
			this.btt_slt_tbp_cnnt.Cursor = Cursors.Hand;
			this.btt_slt_tbp_cnnt.FlatAppearance.BorderSize = 0;
			this.btt_slt_tbp_cnnt.FlatStyle = FlatStyle.Flat;
			this.btt_slt_tbp_cnnt.Location = new Point(11, 67);
			this.btt_slt_tbp_cnnt.Name = Localization.StringTable.Ushn1vyok(20958);
			this.btt_slt_tbp_cnnt.Size = new Size(70, 55);
			this.btt_slt_tbp_cnnt.TabIndex = 31;
			this.btt_slt_tbp_cnnt.UseVisualStyleBackColor = true;
			this.btt_slt_tbp_cnnt.Click += new EventHandler(this.btt_slt_tbp_main_Click);
			this.btt_slt_tbp_cnnt.KeyDown += new KeyEventHandler(this.Form1_KeyDown);
			this.btt_slt_tbp_cnnt.MouseDown += new MouseEventHandler(this.Form1_MouseDown);
			this.btt_slt_tbp_cnnt.MouseEnter += new EventHandler(this.btt_slt_tbp_MouseEnter);
			this.btt_slt_tbp_cnnt.MouseLeave += new EventHandler(this.btt_slt_tbp_MouseLeave);
			this.btt_slt_tbp_cnnt.MouseMove += new MouseEventHandler(this.Form1_MouseMove);
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.FromArgb(0, 109, 255);
			this.BackgroundImageLayout = ImageLayout.Stretch;
			this.ClientSize = new Size(657, 291);
			this.ControlBox = false;
			this.Controls.Add(this.btt_web_server);
			this.Controls.Add(this.btt_developer);
			this.Controls.Add(this.pnl_slt_main_tbg);
			this.Controls.Add(this.pbx_gif);
			this.Controls.Add(this.btt_slt_tbp_conf);
			this.Controls.Add(this.btt_minimize);
			this.Controls.Add(this.btt_close);
			this.Controls.Add(this.btt_slt_tbp_clt);
			this.Controls.Add(this.btt_slt_tbp_svdr);
			this.Controls.Add(this.btt_slt_tbp_cnnt);
			this.Controls.Add(this.lbl_inf_1);
			this.Controls.Add(this.pnl_tbc_main);
			this.FormBorderStyle = FormBorderStyle.None;
			this.Icon = ((Icon)(resources.GetObject(Localization.StringTable.Ushn1vyok(1080))));
			this.KeyPreview = true;
			this.MaximumSize = new Size(657, 291);
			this.Name = Localization.StringTable.Ushn1vyok(33218);
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = Localization.StringTable.Ushn1vyok(24);
			this.Deactivate += new EventHandler(this.Form1_Deactivate);
			this.FormClosing += new FormClosingEventHandler(this.Form1_FormClosing);
			this.Load += new EventHandler(this.Form1_Load);
			this.Shown += new EventHandler(this.Form1_Shown);
			this.KeyDown += new KeyEventHandler(this.Form1_KeyDown);
			this.MouseDown += new MouseEventHandler(this.Form1_MouseDown);
			this.MouseMove += new MouseEventHandler(this.Form1_MouseMove);
			this.pnl_tbc_main.ResumeLayout(false);
			this.tbc_main.ResumeLayout(false);
			this.tbp_rede_new.ResumeLayout(false);
			this.tbp_rede_new.PerformLayout();
			((ISupportInitialize)(this.ptb_qr_hotspot)).EndInit();
			((ISupportInitialize)(this.btt_start_new)).EndInit();
			this.tbg_connect.ResumeLayout(false);
			((ISupportInitialize)(this.btt_search_rede)).EndInit();
			this.tbg_chat.ResumeLayout(false);
			this.pnl_tbg_chat_info.ResumeLayout(false);
			this.pnl_tbc_chat.ResumeLayout(false);
			this.tbp_settings.ResumeLayout(false);
			this.tbp_settings.PerformLayout();
			this.tbg_web_server.ResumeLayout(false);
			this.tbg_web_server.PerformLayout();
			this.pnl_web_wifi.ResumeLayout(false);
			this.pnl_web_wifi.PerformLayout();
			((ISupportInitialize)(this.ptb_web_wifi)).EndInit();
			this.pnl_web_hotspot.ResumeLayout(false);
			this.pnl_web_hotspot.PerformLayout();
			((ISupportInitialize)(this.ptb_web_hotspot)).EndInit();
			this.tbg_server.ResumeLayout(false);
			this.tbg_server.PerformLayout();
			this.tbx_find_peer.ResumeLayout(false);
			this.pnl_rede.ResumeLayout(false);
			this.pnl_rede.PerformLayout();
			this.tbx_wifi_name.ResumeLayout(false);
			this.tbx_wifi_pass.ResumeLayout(false);
			((ISupportInitialize)(this.pbx_gif)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}

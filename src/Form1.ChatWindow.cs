/*
 * Builds and runs the per-peer chat tabs of the main form. F_criar_janela_chat creates one TabPage
 * and a matching button in flp_friends for each connection. It names every control as a side
 * prefix, an optional part string from the table and the connection index. The handlers below read
 * the side and index back out of those names, and find tabs and controls by the same keys, so this
 * naming scheme is the state they all share. Pressing Enter in a message box calls F_send_msg,
 * which sends through the server or client socket array and then adds the text to the conversation
 * panel. F_update_lbl_file is the method here that marshals itself onto the UI thread with
 * BeginInvoke before it touches a control.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace FileTransfer
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// processa calback de cada janela de chat de uma pessoa
        /// </summary>
        /// <param name="b_servidor">true: é o espelho do servidor, false: é a propria janela do cliente</param>
        /// <param name="index">index do socket de server/cliente respectivo</param>
        /// <param name="peerInfo">as informações da conexão</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void F_criar_janela_chat(bool b_servidor, int index, PeerInfo peerInfo)
        {
            // Every exception in this body is swallowed with no message, so a failure midway keeps
            // whatever was already built; for example, an exception before the tab is added to
            // tbc_chat leaves no tab and no friend button.
            try
            {
                #region flags
                // The persisted flag is cleared the first time a chat window is built and is saved
                // at once so the change survives a restart; later calls see false and skip the
                // save.
                if (FileTransfer.Properties.Settings.Default.never_connected == true)//caso usuario tenha acabado de aceitar
                {
                    FileTransfer.Properties.Settings.Default.never_connected = false;
                    FileTransfer.Properties.Settings.Default.Save();
                }
                #endregion
                #region declarations
                string nome_socket;
                // The prefix chosen here starts the Name of every control built below.
                // tbx_chat_KeyDown, button_close_tab_Click and button_clear_ClicK test for the
                // same table entry to tell the server-side window from the client's own window.
                if (b_servidor)
                {
                    nome_socket = Localization.StringTable.Ushn1vyok(17684);
                }
                else
                {
                    nome_socket = Localization.StringTable.Ushn1vyok(17690);
                }

                // Friend-list button. Its Name is prefix plus index, the same key as the tab page,
                // so button_chat_cliente_online_Click can pass it straight to SelectTab; for index
                // 2, both the button and the tab are named prefix + "2".
                Button btn_cliente_online = new Button();

                btn_cliente_online.BackColor = Color.White;
                btn_cliente_online.FlatAppearance.BorderColor = Color.White;
                btn_cliente_online.BackgroundImageLayout = ImageLayout.Stretch;
                btn_cliente_online.FlatAppearance.BorderSize = 1;
                btn_cliente_online.FlatAppearance.MouseDownBackColor = Color.FromArgb(100,100,100);
                btn_cliente_online.FlatAppearance.MouseOverBackColor = Color.FromArgb(200,200,200);
                btn_cliente_online.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                btn_cliente_online.Font = new System.Drawing.Font(Localization.StringTable.Ushn1vyok(714), 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                btn_cliente_online.Location = new System.Drawing.Point(2, 3);
                btn_cliente_online.Margin = new System.Windows.Forms.Padding(1, 3, 1, 1);
                btn_cliente_online.Name = nome_socket + index.ToString();
                btn_cliente_online.Size = new System.Drawing.Size(120, 26);
                btn_cliente_online.TabIndex = 1;
                btn_cliente_online.Tag = Localization.StringTable.Ushn1vyok(98);
                btn_cliente_online.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                btn_cliente_online.UseVisualStyleBackColor = false;
                btn_cliente_online.Text = peerInfo.Name;
                btn_cliente_online.Click += new System.EventHandler(this.button_chat_cliente_online_Click);
                // Mouse and key events go to the form's own handlers. Files dropped on the button
                // go to the same drag handlers as the conversation panel and the info label, so a
                // drop on any of the three is handled the same way.
                btn_cliente_online.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseDown);
                btn_cliente_online.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseMove);

                btn_cliente_online.AllowDrop = true;
                btn_cliente_online.DragEnter += new System.Windows.Forms.DragEventHandler(this.F_chat_file_DragEnter);
                btn_cliente_online.DragDrop += new System.Windows.Forms.DragEventHandler(this.F_chat_file_DragDrop);
                btn_cliente_online.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyDown);

                Label nome_cliente_online = new System.Windows.Forms.Label();
                nome_cliente_online.AutoSize = true;
                nome_cliente_online.Font = new System.Drawing.Font(Localization.StringTable.Ushn1vyok(714), 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                nome_cliente_online.ForeColor = System.Drawing.Color.White;
                nome_cliente_online.Location = new System.Drawing.Point(5, 9);
                // Inner controls put a table part between the prefix and the index, so their names
                // differ from each other inside the tab and still end in the index.
                nome_cliente_online.Name = nome_socket + Localization.StringTable.Ushn1vyok(17884) + index.ToString();
                nome_cliente_online.MaximumSize = new System.Drawing.Size(120, 15);
                nome_cliente_online.TabIndex = 2;
                nome_cliente_online.Tag = Localization.StringTable.Ushn1vyok(98);
                nome_cliente_online.Text = peerInfo.Name;


                // Notice label. It sits at the same spot as lbl_info and the input panel (y = 227)
                // and starts hidden; its width cap keeps it 20 pixels narrower than the
                // conversation area.
                Label lbl_aviso = new System.Windows.Forms.Label();
                lbl_aviso.AutoSize = true;
                lbl_aviso.Font = new System.Drawing.Font(Localization.StringTable.Ushn1vyok(714), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                lbl_aviso.ForeColor = this.BackColor;
                lbl_aviso.BackColor = Color.WhiteSmoke;
                lbl_aviso.Location = new System.Drawing.Point(3, 227);
                lbl_aviso.Name = nome_socket + Localization.StringTable.Ushn1vyok(17896) + index.ToString();
                lbl_aviso.MaximumSize = new Size(flp_size - 20, 50);
                lbl_aviso.Location = new System.Drawing.Point(3, 227);
                lbl_aviso.Visible = false;
                
                // Percentage text in the header at x = 100. It starts empty with zero width, and
                // because MaximumSize is 275 by 15 pixels, AutoSize cannot grow it beyond that.
                Label lbl_porcentagem = new System.Windows.Forms.Label();
                lbl_porcentagem.AutoSize = true;
                lbl_porcentagem.Font = new System.Drawing.Font(Localization.StringTable.Ushn1vyok(714), 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                lbl_porcentagem.ForeColor = System.Drawing.Color.White;
                lbl_porcentagem.Location = new System.Drawing.Point(100, 9);
                lbl_porcentagem.Name = nome_socket + Localization.StringTable.Ushn1vyok(17908) + index.ToString();
                lbl_porcentagem.MaximumSize = new System.Drawing.Size(275, 15);
                lbl_porcentagem.Size = new System.Drawing.Size(0, 17);
                lbl_porcentagem.TabIndex = 3;
                // Two-pixel-high bar across the top of the tab, 3 pixels wider than the
                // conversation area. It stays hidden and at zero until something updates it.
                ProgressBar pgb_porcentagem = new System.Windows.Forms.ProgressBar();
                pgb_porcentagem.BackColor = Color.Red;
                pgb_porcentagem.Location = new System.Drawing.Point(0, 2);
                pgb_porcentagem.Name = nome_socket + Localization.StringTable.Ushn1vyok(17920) + index.ToString();
                pgb_porcentagem.Size = new System.Drawing.Size(flp_size + 3, 2);
                pgb_porcentagem.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
                pgb_porcentagem.TabIndex = 8;
                pgb_porcentagem.Value = 0;
                pgb_porcentagem.Visible = false;
                pgb_porcentagem.TabStop = false;

                // The input area lies over the bottom of the conversation panel at y = 227 and
                // starts hidden; the TextBox inside fills it through DockStyle.Fill.
                Panel flp_msg_enviar = new Panel();
                flp_msg_enviar.BackColor = Color.White;
                flp_msg_enviar.Padding = new System.Windows.Forms.Padding(5, 2, 5, 0);
                flp_msg_enviar.Location = new System.Drawing.Point(1, 227);
                flp_msg_enviar.Size = new System.Drawing.Size(flp_size, 36);
                flp_msg_enviar.Name = nome_socket + Localization.StringTable.Ushn1vyok(17930) + index.ToString();
                flp_msg_enviar.Visible = false;

                // The box is multiline so long text wraps. Enter still never inserts a line,
                // because tbx_chat_KeyDown suppresses that key and sends the text instead. That
                // handler parses the index from this Name's fifth character on.
                TextBox msg_enviar = new TextBox();
                msg_enviar.BackColor = System.Drawing.Color.White;
                msg_enviar.BorderStyle = System.Windows.Forms.BorderStyle.None;
                msg_enviar.Font = new System.Drawing.Font(Localization.StringTable.Ushn1vyok(714), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                msg_enviar.ForeColor = System.Drawing.Color.FromArgb(71,71,71);
                msg_enviar.Location = new System.Drawing.Point(0, 0);
                msg_enviar.Dock = DockStyle.Fill;
                msg_enviar.Multiline = true;
                msg_enviar.ScrollBars = ScrollBars.None;
                msg_enviar.Name = nome_socket + Localization.StringTable.Ushn1vyok(17940) + index.ToString();
                msg_enviar.KeyDown += new KeyEventHandler(this.tbx_chat_KeyDown);
                msg_enviar.TextChanged += new EventHandler(this.tbx_textchanged);

                // Placeholder label placed inside the TextBox itself. Its prompt text is kept in
                // Tag rather than Text, and lbl_wt_paint and lbl_wt_Click decide how it is drawn
                // and what a click does.
                Label label_welcome_text = new System.Windows.Forms.Label();
                label_welcome_text.BackColor = System.Drawing.Color.White;
                label_welcome_text.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                label_welcome_text.Font = new System.Drawing.Font(Localization.StringTable.Ushn1vyok(714), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                label_welcome_text.ForeColor = Color.FromArgb(158,158,158);
                label_welcome_text.Location = new System.Drawing.Point(2, -1);
                label_welcome_text.Name = nome_socket + Localization.StringTable.Ushn1vyok(17950) + index.ToString();
                label_welcome_text.Size = new System.Drawing.Size(flp_size - 10, 19);

                label_welcome_text.Cursor = System.Windows.Forms.Cursors.IBeam;
                label_welcome_text.Tag = rss_lang.GetString(Localization.StringTable.Ushn1vyok(17960));
                label_welcome_text.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                label_welcome_text.Click += new System.EventHandler(lbl_wt_Click);
                label_welcome_text.Paint += new PaintEventHandler(lbl_wt_paint);
                msg_enviar.Controls.Add(label_welcome_text);


                flp_msg_enviar.Controls.Add(msg_enviar);

                // One-pixel divider that starts every conversation. button_clear_ClicK builds an
                // identical one after clearing the messages, so any change to its look must be
                // made in both places.
                Panel divider = new Panel();
                divider.BackColor = Color.WhiteSmoke;
                divider.Location = new System.Drawing.Point(0, 5);
                divider.Name = Localization.StringTable.Ushn1vyok(17972);
                divider.Size = new System.Drawing.Size(flp_size - 18, 1);
                divider.TabIndex = 8;
                divider.Margin = new Padding(0, 0, 0, 0);

                // Messages flow top-down without wrapping, and the panel scrolls vertically. Its
                // Tag holds the PeerInfo, so code that has the panel can get the peer back from
                // it.
                FlowLayoutPanel flp_conversa = new System.Windows.Forms.FlowLayoutPanel();
                flp_conversa.AutoScroll = true;
                flp_conversa.BackColor = Color.WhiteSmoke;
                flp_conversa.BorderStyle = System.Windows.Forms.BorderStyle.None;
                flp_conversa.Controls.Add(divider);
                flp_conversa.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
                flp_conversa.Location = new System.Drawing.Point(1, 32);
                flp_conversa.Margin = new System.Windows.Forms.Padding(0);
                flp_conversa.Name = nome_socket + Localization.StringTable.Ushn1vyok(17980) + index.ToString();
                flp_conversa.Padding = new System.Windows.Forms.Padding(0, 0, 0, 10);
                // The panel is 231 pixels tall starting at y = 32, so it ends at y = 263. The info
                // label, notice label and input panel at y = 227 therefore lie over its bottom
                // strip.
                flp_conversa.Size = new System.Drawing.Size(flp_size, 231);
                flp_conversa.Visible = true;
                flp_conversa.ForeColor = this.BackColor;
                flp_conversa.KeyDown += new System.Windows.Forms.KeyEventHandler(Form1_KeyDown);
                flp_conversa.Tag = peerInfo;
                flp_conversa.WrapContents = false;
                flp_conversa.TabStop = false;

                flp_conversa.AllowDrop = true;
                flp_conversa.DragEnter += new System.Windows.Forms.DragEventHandler(this.F_chat_file_DragEnter);
                flp_conversa.DragDrop += new System.Windows.Forms.DragEventHandler(this.F_chat_file_DragDrop);

                // Info line shown over the bottom of the conversation, in the panel's background
                // colour. Its text comes from rss_lang, and it accepts file drops like the panel
                // it covers.
                Label lbl_info = new System.Windows.Forms.Label();
                lbl_info.AutoSize = true;
                lbl_info.Font = new System.Drawing.Font(Localization.StringTable.Ushn1vyok(714), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                lbl_info.ForeColor = Color.FromArgb(80, 80, 80);
                lbl_info.BackColor = flp_conversa.BackColor;
                lbl_info.Location = new System.Drawing.Point(3, 227);
                lbl_info.Name = nome_socket + Localization.StringTable.Ushn1vyok(17990) + index.ToString();
                lbl_info.Text = rss_lang.GetString(Localization.StringTable.Ushn1vyok(18002));
                lbl_info.AllowDrop = true;
                lbl_info.DragEnter += new System.Windows.Forms.DragEventHandler(this.F_chat_file_DragEnter);
                lbl_info.DragDrop += new System.Windows.Forms.DragEventHandler(this.F_chat_file_DragDrop);

                // Keeps the info label clear of the scrollbar. With flp_size 300, the width cap is
                // 270 when the vertical scrollbar is visible and 280 when it is not. The check
                // runs only when the label's own size changes.
                lbl_info.SizeChanged += (ss, ee) =>
                {
                    if (flp_conversa.VerticalScroll.Visible)
                    {
                        lbl_info.MaximumSize = new Size(flp_size - 30, 50);
                    }
                    else
                    {
                        lbl_info.MaximumSize = new Size(flp_size - 20, 50);
                    }
                };
                
                // Each menu item uses one table entry both as part of its Name and as its rss_lang
                // key, and each Name follows prefix + part + index. This close item is wired to
                // button_finish_connection_Click.
                ToolStripMenuItem tsm_close_tab = new ToolStripMenuItem();
                tsm_close_tab.Name = nome_socket + Localization.StringTable.Ushn1vyok(18012) + index.ToString();
                tsm_close_tab.AutoSize = true;
                tsm_close_tab.ShowShortcutKeys = false;
                tsm_close_tab.Text = rss_lang.GetString(Localization.StringTable.Ushn1vyok(18012));
                tsm_close_tab.DisplayStyle = ToolStripItemDisplayStyle.Text;
                tsm_close_tab.Click += new System.EventHandler(this.button_finish_connection_Click);
                tsm_close_tab.Margin = new Padding(0);
                tsm_close_tab.Padding = new Padding(0);
                
                // Two send-file items sit in the same dropdown, and both use
                // button_send_file_Click; they differ only in Name and displayed text.
                ToolStripMenuItem tsm_send_file = new ToolStripMenuItem();
                tsm_send_file.Name = nome_socket + Localization.StringTable.Ushn1vyok(18030) + index.ToString();
                tsm_send_file.AutoSize = true;
                tsm_send_file.Text = rss_lang.GetString(Localization.StringTable.Ushn1vyok(18030));
                tsm_send_file.ShowShortcutKeys = false;
                tsm_send_file.DisplayStyle = ToolStripItemDisplayStyle.Text;
                tsm_send_file.Click += new System.EventHandler(this.button_send_file_Click);
                tsm_send_file.Margin = new Padding(0);
                tsm_send_file.Padding = new Padding(0);

                // CheckOnClick makes each click flip the check mark, which starts unchecked;
                // btt_enable_chat handles the click.
                ToolStripMenuItem tsm_chat_off = new ToolStripMenuItem();
                tsm_chat_off.Name = nome_socket + Localization.StringTable.Ushn1vyok(18048) + index.ToString();
                tsm_chat_off.AutoSize = true;
                tsm_chat_off.Text = rss_lang.GetString(Localization.StringTable.Ushn1vyok(18066));
                tsm_chat_off.ShowShortcutKeys = false;
                tsm_chat_off.DisplayStyle = ToolStripItemDisplayStyle.Text;
                tsm_chat_off.Click += new System.EventHandler(this.btt_enable_chat);
                tsm_chat_off.Margin = new Padding(0);
                tsm_chat_off.Padding = new Padding(0);
                tsm_chat_off.CheckOnClick = true;
                tsm_chat_off.CheckState = CheckState.Unchecked;

                // This item's Name is just prefix plus index, the same key as the tab page and the
                // friend button. It starts checked and flips its check on each click.
                ToolStripMenuItem tsm_continue_transfer = new ToolStripMenuItem();
                tsm_continue_transfer.Name = nome_socket + index.ToString();
                tsm_continue_transfer.ShowShortcutKeys = false;
                tsm_continue_transfer.AutoSize = true;
                tsm_continue_transfer.Text = rss_lang.GetString(Localization.StringTable.Ushn1vyok(18078));
                tsm_continue_transfer.DisplayStyle = ToolStripItemDisplayStyle.Text;
                tsm_continue_transfer.Enabled = true;
                tsm_continue_transfer.Click+=new EventHandler(this.btt_continue_transfer_Clicked);
                tsm_continue_transfer.Margin = new Padding(0);
                tsm_continue_transfer.Padding = new Padding(0);
                tsm_continue_transfer.CheckOnClick = true;
                tsm_continue_transfer.CheckState = CheckState.Checked;


                // button_clear_ClicK parses the index from this Name's ninth character on, so
                // whatever comes before the index here must be exactly that long.
                ToolStripMenuItem tsm_limpar = new ToolStripMenuItem();
                tsm_limpar.Name = nome_socket + Localization.StringTable.Ushn1vyok(18088) + index.ToString();
                tsm_limpar.ShowShortcutKeys = false;
                tsm_limpar.AutoSize = true;
                tsm_limpar.Text = rss_lang.GetString(Localization.StringTable.Ushn1vyok(18106));
                tsm_limpar.DisplayStyle = ToolStripItemDisplayStyle.Text;
                tsm_limpar.Enabled = true;
                tsm_limpar.Click+=new EventHandler(this.button_clear_ClicK);
                tsm_limpar.Margin = new Padding(0);
                tsm_limpar.Padding = new Padding(0);

                ToolStripMenuItem tsm_send_file_MS_Item = new ToolStripMenuItem();
                tsm_send_file_MS_Item.DisplayStyle = ToolStripItemDisplayStyle.Text;
                tsm_send_file_MS_Item.Name = nome_socket + Localization.StringTable.Ushn1vyok(18130) + index.ToString();
                tsm_send_file_MS_Item.AutoSize = true;
                tsm_send_file_MS_Item.Margin = new Padding(0);
                tsm_send_file_MS_Item.Padding = new Padding(0);
                tsm_send_file_MS_Item.Text = rss_lang.GetString(Localization.StringTable.Ushn1vyok(18148));
                tsm_send_file_MS_Item.Enabled = true;
                tsm_send_file_MS_Item.Click += new EventHandler(this.button_send_file_Click);

                // Dropdown shown only as an image, borrowed from btt_slt_tbp_conf; its six
                // children appear in the order they are added. button_clear_ClicK climbs from the
                // clear item through this item and the strip to reach the tab page, so it depends
                // on this nesting.
                ToolStripMenuItem tsm_chat_cat_conf = new ToolStripMenuItem();
                tsm_chat_cat_conf.DisplayStyle = ToolStripItemDisplayStyle.Image;
                tsm_chat_cat_conf.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
                tsm_chat_cat_conf.DropDownItems.Add(tsm_send_file);
                tsm_chat_cat_conf.DropDownItems.Add(tsm_send_file_MS_Item);
                tsm_chat_cat_conf.DropDownItems.Add(tsm_continue_transfer);
                tsm_chat_cat_conf.DropDownItems.Add(tsm_limpar);
                tsm_chat_cat_conf.DropDownItems.Add(tsm_chat_off);
                tsm_chat_cat_conf.DropDownItems.Add(tsm_close_tab);
                tsm_chat_cat_conf.Image = btt_slt_tbp_conf.BackgroundImage;
                tsm_chat_cat_conf.Name = Localization.StringTable.Ushn1vyok(18178);
                tsm_chat_cat_conf.Padding = new Padding(0);
                tsm_chat_cat_conf.Margin = new Padding(0);
                tsm_chat_cat_conf.Size = new Size(20, 20);
                tsm_chat_cat_conf.Text = "";

                // Fixed 20-by-20 strip at x = 179, anchored top and right so it stays at the
                // header's right edge when the tab resizes. Its Parent must be the TabPage for the
                // clear handler's name test to work.
                MenuStrip tsm_chat_conf = new System.Windows.Forms.MenuStrip();
                tsm_chat_conf.BackColor = Color.Transparent;
                tsm_chat_conf.BackgroundImageLayout = ImageLayout.Stretch;
                tsm_chat_conf.Dock = System.Windows.Forms.DockStyle.None;
                tsm_chat_conf.Items.Add(tsm_chat_cat_conf);
                tsm_chat_conf.LayoutStyle = ToolStripLayoutStyle.Table;
                tsm_chat_conf.Location = new System.Drawing.Point(179, 4);
                tsm_chat_conf.Name = nome_socket + Localization.StringTable.Ushn1vyok(18208) + index.ToString();
                tsm_chat_conf.Padding = new Padding(0);
                tsm_chat_conf.AutoSize = false;
                tsm_chat_conf.Size = new Size(20, 20);
                tsm_chat_conf.TabIndex = 0;
                tsm_chat_conf.Text = Localization.StringTable.Ushn1vyok(18216);

                tsm_chat_conf.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                tsm_chat_conf.RightToLeft = RightToLeft.Yes;
                tsm_chat_conf.Visible = true;
                tsm_chat_conf.ForeColor = this.BackColor;


                TabPage tbp_new_peer = new System.Windows.Forms.TabPage();

                tbp_new_peer.BackColor = System.Drawing.SystemColors.Control;
                tbp_new_peer.BackgroundImageLayout = ImageLayout.Stretch;
                tbp_new_peer.ForeColor = this.BackColor;

                // WinForms draws controls added earlier in front of later ones. So lbl_info, added
                // first, draws over everything, and flp_conversa, added last, sits behind all the
                // controls that lie over its bottom.
                tbp_new_peer.Controls.Add(lbl_info);
                tbp_new_peer.Controls.Add(pgb_porcentagem);
                tbp_new_peer.Controls.Add(tsm_chat_conf);
                tbp_new_peer.Controls.Add(lbl_porcentagem);
                tbp_new_peer.Controls.Add(nome_cliente_online);
                tbp_new_peer.Controls.Add(lbl_aviso);
                tbp_new_peer.Controls.Add(flp_msg_enviar);
                tbp_new_peer.Controls.Add(flp_conversa);

                //controle visual

                tbp_new_peer.Location = new System.Drawing.Point(4, 5);
                tbp_new_peer.Margin = new System.Windows.Forms.Padding(0);
                tbp_new_peer.Name = nome_socket + index.ToString();
                tbp_new_peer.Padding = new System.Windows.Forms.Padding(3);
                tbp_new_peer.Size = new System.Drawing.Size(398, 264);
                tbp_new_peer.BackColor = this.BackColor;
                // Only the later assignment to Text stays in effect. Name keeps prefix plus index,
                // which is the key used by SelectTab and RemoveByKey.
                tbp_new_peer.Text = nome_socket + index.ToString();
                tbp_new_peer.Text = Localization.StringTable.Ushn1vyok(18222) + index.ToString();
                tbp_new_peer.TabStop = false;

                tbp_new_peer.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseDown);
                tbp_new_peer.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseMove);
                tbp_new_peer.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyDown);
                // Tag on the tab page is set to true, while the PeerInfo is carried by
                // flp_conversa's Tag.
                tbp_new_peer.Tag = true;
                tbc_chat.TabPages.Add(tbp_new_peer);
                flp_friends.Controls.Add(btn_cliente_online);

                // Once a peer window exists, the search controls are enabled again and the search
                // box is emptied.
                btt_find_peer.Enabled = true; 
                tbx_find_peer.Enabled = true;
                tbx_find_peer.Text = "";


                // CancelAsync only requests a stop; the running BackgroundWorker must notice the
                // request and finish on its own.
                if (GifWorker.IsBusy)
                {
                    GifWorker.CancelAsync();
                }
                // Brings the new conversation to the front: first its tab inside tbc_chat, then
                // the chat page inside tbc_main.
                tbc_chat.SelectTab(tbp_new_peer);
                tbc_main.SelectTab(tbg_chat);

                
                #endregion
                F_play_sound(Localization.StringTable.Ushn1vyok(18228));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// captura click nos eventos e processa como mensagem
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void tbx_chat_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Only Enter is handled; every other key reaches the TextBox as usual.
                // SuppressKeyPress stops the multiline box from inserting the newline.
                if (e.KeyCode == Keys.Enter)
                {
                    TextBox textbox_chat = (TextBox)sender;
                    e.SuppressKeyPress = true;

                    bool b_servidor;
                    // The side is read from the box's own Name: a name that starts with the server
                    // prefix means the server-side window, and anything else is treated as a
                    // client window.
                    if (textbox_chat.Name.StartsWith(Localization.StringTable.Ushn1vyok(17684)))
                    {
                        b_servidor = true;
                    }
                    else
                    {
                        b_servidor = false;
                    }
                    // Convert.ToInt32 needs the Name from its fifth character on to be only the
                    // index digits; anything else throws, and the catch below shows a message box.
                    int index = Convert.ToInt32(textbox_chat.Name.Substring(4));

                    // An empty box sends nothing, but the box is still cleared and the analytics
                    // event is still recorded.
                    if (textbox_chat.Text.Length > 0)
                    {
                        // A table prefix is put in front of the typed text before it goes to
                        // F_send_msg.
                        F_send_msg(index, b_servidor, Localization.StringTable.Ushn1vyok(18268) + textbox_chat.Text);
                    }
                    textbox_chat.Text = "";

                    Analytics.F_Track_event(Localization.StringTable.Ushn1vyok(2292), Localization.StringTable.Ushn1vyok(18278), "", 1);
                }
            }
            catch (Exception er)
            {
                // Any failure here, such as a bad cast or a name that does not parse, is reported
                // in a message box with the full exception text.
                MessageBox.Show(Localization.StringTable.Ushn1vyok(18290) + er.ToString());
            }
        }

        /// <summary>
        /// envia mensagem dependendo se o é socket do servidor ou do cliente
        /// </summary>
        /// <param name="index">index do socket</param>
        /// <param name="b_servidor">true: é o socket do servidor, false: é o socket do cliente</param>
        /// <param name="msg"> mensagem que será enviada</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void F_send_msg(int index, bool b_servidor, String msg)
        {
               try
               {

                    // b_servidor picks the array: SocketArray for server-side connections and
                    // SocketArray_C for client ones, both indexed by the number parsed from the
                    // control names. An index outside the array throws into the catch before
                    // anything is shown.
                    if (b_servidor)
                    {//mensagem para cliente
                        // The socket overload returns false when the send fails; the connection at
                        // this index is then disposed through F_dispose_socket.
                        if (!F_send_msg(SocketArray[index], msg))
                        {
                            F_dispose_socket(index, true);
                        }
                    }
                    else
                    {//mensagem para o servidor
                        if (!F_send_msg(SocketArray_C[index], msg))
                        {
                            F_dispose_socket(index, false);
                        }
                    }

                    // Runs after either branch and shows msg from its fourth character on as a
                    // message from the local side. A msg shorter than three characters makes
                    // Substring throw into the catch.
                    F_add_panel_to_flp(index, b_servidor, true, msg.Substring(3), false);

               }
               catch (Exception er)
               {
                   // Errors, including one thrown inside F_add_panel_to_flp, are reported in a
                   // message box with the full exception text.
                   MessageBox.Show(Localization.StringTable.Ushn1vyok(18334) + er.ToString());
               }
        }

        /// <summary>
        /// atualiza progresso da tranferencia na interface grafica
        /// </summary>
        /// <param name="tbp">nome da aba</param>
        /// <param name="lbl_f">nome do label</param>
        /// <param name="num_file">texto a mostrar</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void F_update_lbl_file(String tbp, String lbl_f, String num_file)
        {
            try
            {
                // This may be called from a thread other than the UI thread. BeginInvoke then
                // queues this same method with the same three strings on the UI thread and returns
                // at once, so the label changes later.
                if (this.InvokeRequired == true)
                {
                    dlg_str_str_str d = new dlg_str_str_str(F_update_lbl_file);
                    this.BeginInvoke(d, new string[] { tbp, lbl_f, num_file });
                }
                else
                {
                    // tbp and lbl_f are control Names, and lbl_f must be a direct child of that
                    // tab. An unknown name makes the indexer return null, and the resulting
                    // exception is swallowed below, so the update is skipped without a message.
                    this.tbc_chat.TabPages[tbp].Controls[lbl_f].Text = num_file;

                }

            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// processa click para janela de chat de cada cliente
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void button_chat_cliente_online_Click(object sender, EventArgs e)
        {
            try
            {
                // The button's Name equals its tab page's Name, so selecting by that name shows
                // this peer's conversation.
                Button btn = (Button)sender;
                tbc_chat.SelectTab(btn.Name);


            }
            catch (Exception er)
            {
                // A failure here, such as a sender that is not a Button, is reported in a message
                // box.
                MessageBox.Show(er.Message + Localization.StringTable.Ushn1vyok(18368));
            }
        }

        /// <summary>
        /// fecha uma janela de chat e exclue seu correspondete em botões verticais na listbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void button_close_tab_Click(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem menuitem = (ToolStripMenuItem)sender;
                // Everything after the first seven characters of the item's Name must be the index
                // digits; for example, a Name whose tail after those seven is "12" gives index 12.
                int index = Convert.ToInt32(menuitem.Name.Substring(7, menuitem.Name.Length - 7));

                // IndexOf == 0 means the Name starts with the server prefix; any other Name is
                // treated as a client window. The tab page and the friend button share the key
                // prefix + index, so the same key removes both.
                if (menuitem.Name.IndexOf(Localization.StringTable.Ushn1vyok(17684)) == 0)
                {
                    tbc_chat.TabPages.RemoveByKey(Localization.StringTable.Ushn1vyok(17684) + index);
                    this.flp_friends.Controls.RemoveByKey(Localization.StringTable.Ushn1vyok(17684) + index);

                }
                else
                {
                    tbc_chat.TabPages.RemoveByKey(Localization.StringTable.Ushn1vyok(17690) + index);
                    this.flp_friends.Controls.RemoveByKey(Localization.StringTable.Ushn1vyok(17690) + index);
                }


            }
            catch (Exception er)
            {
                // Parse or cast errors end up here and are shown in a message box.
                MessageBox.Show(er.Message + Localization.StringTable.Ushn1vyok(18442));
            }
        }
        
        /// <summary>
        /// limpa todas as mensagens da janela de chat
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void button_clear_ClicK(object sender, EventArgs e)
        {
            try
            {
                // The name test below depends on the nesting built in F_criar_janela_chat: the
                // clear item inside the image dropdown, inside the MenuStrip placed on the tab
                // page. If that strip were moved to another parent, the test would read the wrong
                // control's Name.
                ToolStripMenuItem menuitem = (ToolStripMenuItem)sender;
                ToolStripItem toolstripitem_cb_color = menuitem.OwnerItem;//ToolStripItem
                Control owner = toolstripitem_cb_color.Owner;//MenuStrip esse aqui
                owner = owner.Parent;//TabPage

                String str_index = menuitem.Name.Substring(8, menuitem.Name.Length - 8);
                // Parsing to int only serves as a check: a suffix that is not a number throws into
                // the catch before anything is cleared. The string form is what builds the names
                // below.
                int index = Convert.ToInt32(menuitem.Name.Substring(8, menuitem.Name.Length - 8));

                String tbp_name;
                String flp_name;
                // Four prefixes are tested in turn, and the last branch takes any other name. Two
                // flp_name parts are shared: one by the first and third cases, another by the
                // second and fourth.
                if (owner.Name.IndexOf(Localization.StringTable.Ushn1vyok(17684)) == 0)
                {
                    tbp_name = Localization.StringTable.Ushn1vyok(17684) + str_index;
                    flp_name = Localization.StringTable.Ushn1vyok(18478) + str_index;
                }
                else if (owner.Name.IndexOf(Localization.StringTable.Ushn1vyok(17690)) == 0)
                {
                    tbp_name = Localization.StringTable.Ushn1vyok(17690) + str_index;
                    flp_name = Localization.StringTable.Ushn1vyok(18490) + str_index;
                }
                else if (owner.Name.IndexOf(Localization.StringTable.Ushn1vyok(18502)) == 0)
                {
                    tbp_name = Localization.StringTable.Ushn1vyok(18502) + str_index;
                    flp_name = Localization.StringTable.Ushn1vyok(18478) + str_index;
                }
                else
                {
                    tbp_name = Localization.StringTable.Ushn1vyok(18508) + str_index;
                    flp_name = Localization.StringTable.Ushn1vyok(18490) + str_index;
                }
                 
                // Clear removes every control in the conversation panel, the divider included, so
                // a new divider is added right after it.
                this.tbc_chat.TabPages[tbp_name].Controls[flp_name].Controls.Clear();//limpa todas as mensagens

                //Adiciona divisória no flowLayoutPanel!
                Panel divider = new Panel();

                divider.BackColor = Color.WhiteSmoke;
                divider.Location = new System.Drawing.Point(0, 5);
                divider.Name = Localization.StringTable.Ushn1vyok(17972);
                divider.Size = new System.Drawing.Size(flp_size - 18, 1);
                divider.TabIndex = 3;
                divider.Margin = new Padding(0, 0, 0, 0);
                this.tbc_chat.TabPages[tbp_name].Controls[flp_name].Controls.Add(divider);

                // Records the clear action in analytics with no numeric value.
                Analytics.F_Track_event(Localization.StringTable.Ushn1vyok(2292), Localization.StringTable.Ushn1vyok(18514), "", null);
            }
            catch (Exception er)
            {
                // Any failure in finding the tab or panel by name, for example a null lookup, is
                // shown as a message box.
                MessageBox.Show(er.Message);
            }
        }
    }
}

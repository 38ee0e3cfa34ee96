/*
 * Event handlers for a file-sharing WinForms form: drag-and-drop, network and web-server buttons,
 * persisted option checkboxes, and layout tweaks for friend, chat and tab controls. Two
 * BackgroundWorkers animate button icons by reporting frame indices that their ProgressChanged
 * handlers turn into images, running until cancelled. The update check runs on its own STA thread,
 * compares a downloaded number with int_version, and stops GifWorker on most exits when started by
 * hand. Option checkboxes write straight to Properties.Settings.Default and save at once, and the
 * hosted-network toggle flips b_hostedNetwork to switch between two server-tab layouts.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Threading.Tasks;
using System.Threading;
using System.ComponentModel;
using System.Net;
using System.Net.NetworkInformation;
using System.Timers;
using System.Linq;

namespace FileTransfer
{
    public partial class Form1 : Form
    {
        #region buttons
        private void btt_slt_tbp_clt_DragDrop(object sender, DragEventArgs e)
        {
            
         // The peer list is refreshed first so the count check below reflects current peers; if
         // none are found, the drop does nothing and the dropped paths are not stored.
         F_get_all_peer();
            if (listPerinfo.Count > 0)
            {
                F_prepare_pnl_scan_wifi_result();
                pnl_scan_wifi_result.type = 1;
                // The panel is shown from a new thread with true as its argument; the dropped
                // paths are read from the drag data after that thread starts.
                new System.Threading.Thread(F_show_panel).Start(true);
           
                list_file_drop = (String[])e.Data.GetData(DataFormats.FileDrop);
            }
           
        }
        private void btt_search_rede_Click(object sender, EventArgs e)
        {
            // The Wi-Fi scan runs on its own thread so the UI stays responsive while it works.
            new System.Threading.Thread(ScanWifiNetworks).Start();
        }
        private void bgw_gif_btt_search_DoWork(object sender, DoWorkEventArgs e)
        {
            // Reports frames 0, 1, 2 every 300 ms until cancelled; the inner loop also checks
            // cancellation so a stop takes effect within one frame rather than after a full cycle.
            while (!bgw_gif_btt_search.CancellationPending)
            {
                for (int i = 0; i < 3 && !bgw_gif_btt_search.CancellationPending; i++)
                {
                    bgw_gif_btt_search.ReportProgress(i);
                    System.Threading.Thread.Sleep(300);
                }
            }
            // A final 2 leaves the button on its static search icon whichever frame was showing
            // when cancellation arrived.
            bgw_gif_btt_search.ReportProgress(2);
        }
        /// <summary>
        /// ProgressPercentage is used as a frame index, not a percentage: 0 and 1 load animation
        /// frames from embedded resources, and 2 restores the default icon, so a full cycle shows
        /// two moving frames and then the static image.
        /// </summary>
        private void bgw_gif_btt_search_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            System.Reflection.Assembly myAssembly = Assembly.GetExecutingAssembly();


            if (e.ProgressPercentage == 0)
            {

                btt_search_rede.Image = System.Drawing.Image.FromStream(myAssembly.GetManifestResourceStream("FileTransfer.searche_0.png"));
                return;

            }
            else if (e.ProgressPercentage == 1)
            {
                btt_search_rede.Image = System.Drawing.Image.FromStream(myAssembly.GetManifestResourceStream("FileTransfer.searche_1.png"));
                return;

            }
            else if (e.ProgressPercentage == 2)
            {
                btt_search_rede.Image = FileTransfer.Properties.Resources.SearchIcon;

                return;
            }
        }
        private void bgw_gif_btt_start_new_DoWork(object sender, DoWorkEventArgs e)
        {
            // Same pattern as the search animation, but with four frames (0 to 3) per cycle, again
            // 300 ms apart.
            while (!bgw_gif_btt_start_new.CancellationPending)
            {
                for (int i = 0; i < 4 && !bgw_gif_btt_start_new.CancellationPending; i++)
                {
                    bgw_gif_btt_start_new.ReportProgress(i);
                    System.Threading.Thread.Sleep(300);
                }
            }
            // Ending on 3 leaves the button visible with its static network icon.
            bgw_gif_btt_start_new.ReportProgress(3);
        }
        private void bgw_gif_btt_start_new_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            System.Reflection.Assembly myAssembly = Assembly.GetExecutingAssembly();

            // The button is made visible before any branch so only frame 0 hides it; frames 1 to 3
            // all show it, which gives a blinking effect.
            btt_start_new.Visible = true;
            if (e.ProgressPercentage == 0)
            {
                btt_start_new.Visible = false;
                return;
            }
            else if (e.ProgressPercentage == 1)
            {
                btt_start_new.Image = System.Drawing.Image.FromStream(myAssembly.GetManifestResourceStream("FileTransfer.anel_rede_0.png"));
                return;
            }
            else if (e.ProgressPercentage == 2)
            {
                btt_start_new.Image = System.Drawing.Image.FromStream(myAssembly.GetManifestResourceStream("FileTransfer.anel_rede_1.png"));
                return;
            }
            else
            {
                btt_start_new.Image = FileTransfer.Properties.Resources.NetworkIcon;
                return;
            }
        }
        #endregion

        private void label1_SizeChanged(object sender, EventArgs e)
        {
            // Centers lbl_start in tbp_rede_new; for example, a tab 400 wide and a label 100 wide
            // gives Left = (400 - 100) / 2 = 150.
            lbl_start.Left = (tbp_rede_new.Width - lbl_start.Width) / 2;
            lbl_start.Top = (tbp_rede_new.Height - lbl_start.Height) / 2;
        }

        private void cbx_sound_notf_CheckedChanged(object sender, EventArgs e)
        {
            // The setting is saved as soon as the box changes, then reloaded from storage.
            Properties.Settings.Default.sound_notification = cbx_sound_notf.Checked;
            Properties.Settings.Default.Save();
            Properties.Settings.Default.Reload();
        }

        private void btt_stt_change_name_Click(object sender, EventArgs e)
        {
            // An empty text box is ignored and the stored name stays unchanged.
            if (tbx_name.Text.Length > 0)
            {
                // Strips characters such as backslash, pipe, slash, colon, dot and angle brackets;
                // for example "a.b:c" becomes "abc", and "..." becomes empty.
                var name_clean = tbx_name.Text.Replace(@"\", "").
                    Replace("|", "").
                    Replace(@"/", "").
                    Replace(":", "").
                    Replace(".", "").
                    Replace("<", "").
                    Replace(">", "").
                    Replace("?", "").
                    Replace(@"/", " ").
                    Replace(@"/", "_");
                // A name that is empty after stripping is rejected, and the box is reset to the
                // stored name.
                if (name_clean.Length == 0)
                {
                    tbx_name.Text = Properties.Settings.Default.PC_name;
                    return;
                }
                else
                {
                    // A name made only of spaces is rejected the same way, so a saved name always
                    // has at least one non-space character.
                    bool b_only_spaces = true;
                    foreach (char c in name_clean)
                    {
                        if (c != ' ')
                        {
                            b_only_spaces = false;
                            break;
                        }
                    }
                    if (b_only_spaces)
                    {
                        tbx_name.Text = Properties.Settings.Default.PC_name;
                        return;
                    }

                }
                Properties.Settings.Default.PC_name = name_clean;
                Properties.Settings.Default.Save();
                tbx_name.Text = name_clean;
                // The tooltip confirms the change only after the cleaned name is saved and shown
                // in the box.
                F_show_tooltip("SilFer - " + rss_lang.GetString("sucesso"), 4000);
            }

        }

        private void btt_server_change_Click(object sender, EventArgs e)
        {

            // Switching is refused while bgw_bindar is still running, and the user is told to
            // wait.
            if (bgw_bindar.IsBusy)
            {
                
                F_show_tooltip("SilFer - " + rss_lang.GetString("wait"), 7000);
                return;
            }

            // Toggles b_hostedNetwork: when it is true, the form switches to a network-list layout
            // and clears the flag; otherwise it shows the Wi-Fi name and password fields and sets
            // the flag.
            if (b_hostedNetwork)
            {
                pnl_rede.Visible = true;
                pnl_rede.Location = new System.Drawing.Point(52, 40);
                tbx_wifi_name.Visible = false;
                tbx_wifi_pass.Visible = false;
                btt_view_pass.Visible = false;

                tbx_find_peer.Text = "";
                btt_start.Enabled = false;
                // The network list is refreshed whenever that panel is brought up, so it is
                // current when shown.
                F_update_cbbx_list_rede();
                this.b_hostedNetwork = false;
                tbc_main.SelectedTab = tbg_server;
            }
            else
            {

                tbx_wifi_name.Visible = true;
                tbx_wifi_pass.Visible = true;
                // The show-password button appears only when lbl_wt_tbx_wifi_pass has text.
                if (lbl_wt_tbx_wifi_pass.Text.Length > 0)
                {
                    btt_view_pass.Visible = true;
                }
                pnl_rede.Visible = false;
                btt_start.Enabled = true;
                tbx_find_peer.Text = "";
                tbc_main.SelectedTab = tbg_server;
                this.b_hostedNetwork = true;
            }

        }

       

        private void Form1_KeyDown(object sender, PreviewKeyDownEventArgs e)
        {
        }


        private void flp_friends_ControlAdded(object sender, ControlEventArgs e)
        {
            // From nine friend controls upward, each control at the full width of 120 is narrowed
            // to 103, so more fit per row.
            if (flp_friends.Controls.Count >= 9)
            {
                foreach (Control c in flp_friends.Controls)
                {
                    if (c.Width == 120)
                    {
                        c.Width = 103;
                    }
                }
            }
        }

        private void flp_friends_ControlRemoved(object sender, ControlEventArgs e)
        {
            // Below nine controls, every friend control is put back to 120 wide, which undoes the
            // narrowing above.
            if (flp_friends.Controls.Count < 9)
            {
                foreach (Control c in flp_friends.Controls)
                {
                    if (c.Width != 120)
                    {
                        c.Width = 120;
                    }
                }
            }
        }

        private void ll_search_update_Click(object sender, EventArgs e)
        {
            // The check runs on an STA thread because it can open a SaveFileDialog, and common
            // dialogs need a single-threaded apartment; false marks the check as started by the
            // user.
            Thread tg = new Thread(F_update_silfer);
            tg.SetApartmentState(ApartmentState.STA);
            tg.Start(false);
            // The animation starts only if it is not already running, since calling RunWorkerAsync
            // on a busy worker throws.
            if (!GifWorker.IsBusy)
                GifWorker.RunWorkerAsync();
        }
        private void F_update_silfer(object o)
        {
            // b_auto is true for automatic checks, which skip checks made less than four days ago
            // and never show status tooltips.
            bool b_auto = (bool)o;
            try
            {
                DateTime dt_now = System.DateTime.Today;
                if (b_auto)
                {
                    var dt_update = Properties.Settings.Default.last_check;
                    var resultado_calculado = (dt_now - dt_update).TotalDays;
                    // Example: a last check two days ago gives 2.0 and returns at once; five days
                    // ago, or a stored date in the future (negative), carries on with the check.
                    if (resultado_calculado >= 0.0 && resultado_calculado < 4)
                    {
                        return;
                    }
                }
                Version appInfoVersion = Assembly.GetEntryAssembly().GetName().Version;
                String data = "";
                using (var web = new System.Net.WebClient())
                {
                    try
                    {
                        // The reply is expected to be a short integer build number; a reply longer
                        // than ten characters ends the check without saving last_check.
                        data = web.DownloadString("https://downloads.example/releases/Version");

                        if (data.Length > 10)
                        {
                            if (!b_auto && GifWorker.IsBusy) { GifWorker.CancelAsync(); }
                            return;
                        }

                    }
                    catch (Exception e1)
                    {
                        // If the first download throws, the second source is tried; if that also
                        // throws, the outer catch handles it.
                        data = web.DownloadString("http://mirror.example/version.txt");

                        if (data.Length > 10)
                        {
                            if (!b_auto && GifWorker.IsBusy) { GifWorker.CancelAsync(); }
                            return;
                        }
                    }
                }
                bool b_update = false;
                // A reply that is not a number throws here, and the outer catch shows an error
                // tooltip only for manual checks.
                int PC = Convert.ToInt32(data);
                if (PC > int_version)
                {
                    var answer = MessageBox.Show(rss_lang.GetString("atualizar"), "SilFer", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    // Declining still records today as last_check, so automatic checks stay quiet
                    // for the next four days.
                    if (answer == DialogResult.No)
                    {
                        //save last_check
                        Properties.Settings.Default.last_check = dt_now;
                        Properties.Settings.Default.Save();
                        if (!b_auto && GifWorker.IsBusy) { GifWorker.CancelAsync(); }
                        return;
                    }
                    else
                    {
                        // The animation start is posted to the UI thread with BeginInvoke because
                        // this method runs on a worker thread.
                        BeginInvoke(new Action(StartAnimation));

                        SaveFileDialog saveFileDialog = new SaveFileDialog();

                        saveFileDialog.FileName = "SilFer";
                        saveFileDialog.AddExtension = true;
                        saveFileDialog.DefaultExt = "Exe";
                        saveFileDialog.Filter = "Exe files (*.Exe)|*.Exe";

                        // Cancelling the save dialog returns without recording last_check, so the
                        // next automatic check will ask again.
                        var fileResult = saveFileDialog.ShowDialog(); if (fileResult == DialogResult.OK)
                        {
                            using (var client = new System.Net.WebClient())
                            {
                                try
                                {
                                    client.DownloadFile("https://downloads.example/releases/SilFer.exe", saveFileDialog.FileName);
                                    if (GifWorker.IsBusy) { GifWorker.CancelAsync(); }
                                }
                                catch (Exception e1)
                                {
                                    // The second source is used only if the first download throws;
                                    // if it fails too, the outer catch reports the error.
                                    client.DownloadFile("https://mirror.example/SilFer.exe", saveFileDialog.FileName);
                                    if (GifWorker.IsBusy) { GifWorker.CancelAsync(); }
                                }
                            }
                            b_update = true;
                        }
                        else
                        {
                            if (GifWorker.IsBusy) { GifWorker.CancelAsync(); }
                            return;
                        }

                    }
                }
                else if (int_version == PC)
                {
                    // Matching versions produce a tooltip only when the user started the check.
                    if (!b_auto)
                    {
                        if (GifWorker.IsBusy) { GifWorker.CancelAsync(); }
                        F_show_tooltip("SilFer - " + rss_lang.GetString("apto_atualizar"), 5000);
                    }
                }
                else
                {
                    // When the local build number is higher than the downloaded one, the user sees
                    // the same message as for matching versions.
                    if (!b_auto)
                    {
                        if (GifWorker.IsBusy) { GifWorker.CancelAsync(); }
                        F_show_tooltip("SilFer - " + rss_lang.GetString("apto_atualizar"), 5000);

                    }

                }
                if (b_update)
                {
                    F_show_tooltip("SilFer - " + rss_lang.GetString("sucesso"), 4000);
                }
                // Reached only when no earlier return fired; recording today here starts the
                // four-day quiet period for automatic checks.
                Properties.Settings.Default.last_check = dt_now;
                Properties.Settings.Default.Save();
            }
            catch (Exception e1)
            {

                if (!b_auto)
                {
                    F_show_tooltip("SilFer - "+rss_lang.GetString("error_update"), 5000);

                    if (GifWorker.IsBusy) { GifWorker.CancelAsync(); }
                }
            }
        }
        private void btt_developer_Click(object sender, EventArgs e)
        {
            FileTransfer.Form_developer f_d = new Form_developer();
            // Opens the form modally, so the main form waits until it is closed.
            f_d.ShowDialog();

        }
        private void btt_update_net_list_Click(object sender, EventArgs e)
        {
            F_update_cbbx_list_rede();
        }

    

        private void tbc_main_KeyDown(object sender, KeyEventArgs e)
        {
          
        }

        private void tbc_main_Selecting(object sender, TabControlCancelEventArgs e)
        {
            // Choosing the developer tab redirects selection to the sharing tab, so that tab
            // cannot be opened by clicking it.
            if (e.TabPage.Name == "tbg_developer")
            {
                tbc_main.SelectTab("tbg_sharring");          }
        }

        private void tbc_chat_ControlAdded(object sender, ControlEventArgs e)
        {
            // The placeholder info panel is hidden as soon as any chat tab exists and shown again
            // once the last one is removed.
            pnl_tbg_chat_info.Visible = false;
        }

        private void tbc_chat_ControlRemoved(object sender, ControlEventArgs e)
        {
            if (tbc_chat.Controls.Count == 0)
            {
                pnl_tbg_chat_info.Visible = true;
            }
        }

        private void ttp_geral_Popup(object sender, PopupEventArgs e)
        {

        }

        private void btt_start_webserver_Click(object sender, EventArgs e)
        {
            // The server object is created on first use and reused afterwards; whether it is
            // running is read from the static WebServer.b_started.
            if (webServer == null)
            {
                webServer = new WebServer(this);
            }
            if (!WebServer.b_started)
            {
                btt_start_webserver.Text = rss_lang.GetString("parar");
                webServer.F_start_web_server();
                
            }
            else
            {
                btt_start_webserver.Text = rss_lang.GetString("iniciar");
                webServer.F_stop_web_Server();
                // On stop, the shared-file counter label goes back to "0".
                lbl_web_server_nfile.Text = "0";
            }
        }

        private void pnl_webserver_file_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                foreach (string file in files)
                {
                    // Any path of three characters or fewer, such as a drive root like "C:\",
                    // makes the whole drop refused.
                    if (file.Length <= 3)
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

        private void pnl_webserver_file_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    String[] array_all = (String[])e.Data.GetData(DataFormats.FileDrop);
                    // Dropping files starts the server first if needed; PerformClick runs the
                    // toggle handler above, which also updates the button text.
                    if (!WebServer.b_started)
                    {
                        btt_start_webserver.PerformClick();
                    }
                    DroppedFileUploader uploader = new DroppedFileUploader();
                    uploader.array_all = array_all;
                    uploader.Owner = this;
                    // Each drop gets its own uploader run on a task, which receives the dropped
                    // paths and this form as its owner.
                    Task.Factory.StartNew(uploader.UpdateWebRequest);
                }
            }
            catch (Exception e1)
            {
            }
        }

        private void link1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var linkLabel = (LinkLabel)sender;
            // The link label's visible text is used as the address to open.
            F_open_browser(linkLabel.Text);
        }

        private void label3_Click(object sender, EventArgs e)
        {

        }

        private void label2_Click(object sender, EventArgs e)
        {

        }

        private void center_horizontal_SizeChanged(object sender, EventArgs e)
        {
            // Shared SizeChanged handler: centers the sender horizontally in its parent and keeps
            // its Y; for example, a parent 300 wide and a control 100 wide gives X = 100.
            var control = (Control)sender;
            control.Location = new Point((control.Parent.Width - control.Width) / 2,
                control.Location.Y);
        }

        private void pnl_scan_Click(object sender, EventArgs e)
        {
            qr_code.F_prepare_scan();
        }

        private void Form1_Deactivate(object sender, EventArgs e)
        {
        }

        private void ckbx_recolher_dados_CheckedChanged(object sender, EventArgs e)
        {
            // Like the other option boxes, the value is saved straight away and then reloaded.
            Properties.Settings.Default.collect_analytics_data = ckbx_recolher_dados.Checked;
            Properties.Settings.Default.Save();
            Properties.Settings.Default.Reload();
        }

        private void cbx_adv_segurity_CheckedChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.adv_segurity = cbx_adv_segurity.Checked;
            Properties.Settings.Default.Save();
            Properties.Settings.Default.Reload();
        }

        /// <summary>
        /// Limpar os recursos que estão sendo usados.
        /// </summary>
        /// <param name="disposing">true se for necessário descartar os recursos gerenciados; caso contrário, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

/*
 * Event handlers for the main window. Form1_Load restores saved settings and language, opens the
 * WLAN handle in h_wifi_h, registers for WLAN notifications and starts PrepareNetworkAsync on its
 * own thread. Starting the hotspot runs in bgw_star_svc_DoWork, which reports 1 on success or 2 on
 * failure; bgw_star_svc_ProgressChanged acts on those codes. bgw_Wait_Event_C_DoWork loops over
 * the SocketArray_C client sockets and passes each received message to F_add_new_message through
 * BeginInvoke. The remaining handlers save language and colour choices, style friend buttons and
 * tabs, and accept dropped files.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Net;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using System.ComponentModel;
using System.Text;
using System.Linq;

namespace FileTransfer
{
	public partial class Form1 : Form
	{
		//Tooltip CallBack to set size

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ttp_ntfc_Popup(object sender, PopupEventArgs e)
		{
			try
			{
				ToolTip toolTip = (ToolTip)sender;
				Font f = new Font("Calibri", 11f);
				// The text shown, which F_show_tooltip keeps in Tag: under Mono, GetToolTip does not
				// return a text given to Show.
				e.ToolTipSize = TextRenderer.MeasureText((string)toolTip.Tag, f);
				// Pads the measured text so it fits inside the tooltip frame: a text measured at
				// 200x18 gives a 229x24 tooltip.
				e.ToolTipSize = new Size(e.ToolTipSize.Width + 29, e.ToolTipSize.Height + 6);
			}
			catch (Exception ex)
			{
				//Ignore
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Form1_Load(object sender, EventArgs e)
		{
			try
			{
				// On first run, or when no PC name is saved, every setting is reset, the language
				// is detected and the welcome dialog is shown modally. The welcome flag is then
				// cleared and saved so this runs only once.
				if (Properties.Settings.Default.welcome || Properties.Settings.Default.PC_name == "")
				{
					Properties.Settings.Default.Reset();
					F_search_and_set_lang();
					Form_welcome frm_wlc = new Form_welcome();
					frm_wlc.ShowDialog();
					Properties.Settings.Default.welcome = false;
					Properties.Settings.Default.Save();
				}
				str_app_language = Properties.Settings.Default.app_language;
				Color backcolor = Properties.Settings.Default.backcolor;
				str_app_full_name = Properties.Settings.Default.app_language;
				if (Properties.Settings.Default.start_server)
				{
					string ssid = "";
					int maxpeer = 0;
					WlanHostedNetwork.F_w_get_ssid(h_wifi_h, ref ssid, ref maxpeer);
					tbx_wifi_name.Text = ssid;
					string key = "";
					WlanHostedNetwork.F_w_GetHotspotKey(h_wifi_h, ref key);
					tbx_wifi_pass.Text = key;
				}
				// Older saved values "EN" and "ES" become the culture names that F_get_rss_lang
				// and the index switch below expect.
				if (str_app_language == "EN")
				{
					str_app_language = "en-US";
				}
				else if (str_app_language == "ES")
				{
					str_app_language = "es-ES";
				}
				this.rss_lang = F_get_rss_lang(str_app_language);
				if (backcolor != this.BackColor)
				{
					F_Set_Color(backcolor);
				}
				// Detached so that setting SelectedIndex here does not run
				// cbx_idoma_SelectedIndexChanged, which would reload resources and save settings
				// again; it is reattached after the other controls are filled.
				this.cbx_idoma.SelectedIndexChanged -= new System.EventHandler(this.cbx_idoma_SelectedIndexChanged);
				// Index 7 is pt-PT, and for it F_set_app_language is not called here. A language
				// not in the switch leaves the combo index unchanged.
				if (str_app_language == "pt-PT")
				{
					this.cbx_idoma.SelectedIndex = 7;
				}
				else
				{
					F_set_app_language();
					switch (str_app_language)
					{
						case "ar":
							cbx_idoma.SelectedIndex = 0;
							break;
						case "en-US":
							this.cbx_idoma.SelectedIndex = 1;
							break;
						case "es-ES":
							this.cbx_idoma.SelectedIndex = 2;
							break;
						case "de-DE":
							this.cbx_idoma.SelectedIndex = 3;
							break;
						case "fr-FR":
							this.cbx_idoma.SelectedIndex = 4;
							break;
						case "hi":
							this.cbx_idoma.SelectedIndex = 5;
							break;
						case "ja":
							this.cbx_idoma.SelectedIndex = 6;
							break;
						case "ru-RU":
							this.cbx_idoma.SelectedIndex = 8;
							break;
						case "vi":
							this.cbx_idoma.SelectedIndex = 9;
							break;
						case "zh-CN":
							this.cbx_idoma.SelectedIndex = 10;
							break;
						case "tl":
							this.cbx_idoma.SelectedIndex = 11;
							break;
						case "tr":
							this.cbx_idoma.SelectedIndex = 12;
							break;
						case "uk":
							this.cbx_idoma.SelectedIndex = 13;
							break;
					}
				}
				this.tbx_name.Text = Properties.Settings.Default.PC_name;
				this.cbx_sound_notf.Checked = Properties.Settings.Default.sound_notification;
				this.ckbx_accept_aut.Checked = Properties.Settings.Default.auto_accept_connection;
				this.ckbx_recolher_dados.Checked = Properties.Settings.Default.collect_analytics_data;
				this.cbx_adv_segurity.Checked = Properties.Settings.Default.adv_segurity;
				this.b_accept_connection_auto = ckbx_accept_aut.Checked;
				this.cbx_idoma.SelectedIndexChanged += new System.EventHandler(this.cbx_idoma_SelectedIndexChanged);
				// If the WLAN handle cannot be prepared, load stops here: no notification
				// registration, no interface GUID and no PrepareNetworkAsync thread.
				if (WlanHostedNetwork.F_w_prepare(ref h_wifi_h) == -1)
				{
					return;
				}
				if (Properties.Settings.Default.start_server)
				{
					string ssid = "";
					int maxpeer = 0;
					WlanHostedNetwork.F_w_get_ssid(h_wifi_h, ref ssid, ref maxpeer);
					tbx_wifi_name.Text = ssid;
					string key = "";
					WlanHostedNetwork.F_w_GetHotspotKey(h_wifi_h, ref key);
					tbx_wifi_pass.Text = key;
				}
				b_scan_by_evrilio = false;
				// The delegate is kept in a field so it stays reachable while native WLAN code can
				// still call it.
				this.mycallback = new WlanHostedNetwork.WLAN_NOTIFICATION_CALLBACK(F_w_process_notification);
				// Registers for ACM and hosted-network notifications with duplicates ignored; the
				// previous source mask is discarded.
				WlanHostedNetwork.WlanRegisterNotification(h_wifi_h, WlanHostedNetwork.WLAN_NOTIFICATION_SOURCE.ACM | WlanHostedNetwork.WLAN_NOTIFICATION_SOURCE.HNWK, true, mycallback, IntPtr.Zero, IntPtr.Zero, out var _);
				F_get_wifi_guid();
				new Thread(new ThreadStart(PrepareNetworkAsync)).Start();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " form load");
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void F_get_wifi_guid()
		{
			IntPtr ppInterfaceList = IntPtr.Zero;
			// A zero return is success; on any other result wifi_guid is left as it was.
			if (0u == Wlanapi.WlanEnumInterfaces(h_wifi_h, IntPtr.Zero, ref ppInterfaceList))
			{
				Wlanapi.WLAN_INTERFACE_INFO_LIST wLAN_INTERFACE_INFO_LIST = new Wlanapi.WLAN_INTERFACE_INFO_LIST(ppInterfaceList);
				Wlanapi.WlanFreeMemory(ppInterfaceList);
				// Only the first interface's GUID is kept; with no interfaces wifi_guid is not
				// changed.
				if (wLAN_INTERFACE_INFO_LIST.dwNumberOfItems >= 1)
				{
					wifi_guid = wLAN_INTERFACE_INFO_LIST.InterfaceInfo[0].InterfaceGuid;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void cbx_idoma_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				// The combo is disabled and the handler detached while the language is applied, so
				// the change cannot retrigger this handler.
				this.cbx_idoma.Enabled = false;
				this.cbx_idoma.SelectedIndexChanged -= new System.EventHandler(this.cbx_idoma_SelectedIndexChanged);
				string str_old_language = str_app_language;
				// Indexes 0 to 13 map to the same culture names as the switch in Form1_Load.
				// Example: picking index 3 while "en-US" is active sets "de-DE".
				if (cbx_idoma.SelectedIndex == 0)
				{
					if (str_app_language != "ar")
					{
						str_app_language = "ar";
					}
				}
				else if (cbx_idoma.SelectedIndex == 1)
				{
					if (str_app_language != "en-US")
					{
						str_app_language = "en-US";
					}
				}
				else if (cbx_idoma.SelectedIndex == 2)
				{
					if (str_app_language != "es-ES")
					{
						str_app_language = "es-ES";
					}
				}
				else if (cbx_idoma.SelectedIndex == 3)
				{
					if (str_app_language != "de-DE")
					{
						str_app_language = "de-DE";
					}
				}
				else if (cbx_idoma.SelectedIndex == 4)
				{
					if (str_app_language != "fr-FR")
					{
						str_app_language = "fr-FR";
					}
				}
				else if (cbx_idoma.SelectedIndex == 5)
				{
					if (str_app_language != "hi")
					{
						str_app_language = "hi";
					}
				}
				else if (cbx_idoma.SelectedIndex == 6)
				{
					if (str_app_language != "ja")
					{
						str_app_language = "ja";
					}
				}
				else if (cbx_idoma.SelectedIndex == 7)
				{
					if (str_app_language != "pt-PT")
					{
						str_app_language = "pt-PT";
					}
				}
				else if (cbx_idoma.SelectedIndex == 8)
				{
					if (str_app_language != "ru-RU")
					{
						str_app_language = "ru-RU";
					}
				}
				else if (cbx_idoma.SelectedIndex == 9)
				{
					if (str_app_language != "vi")
					{
						str_app_language = "vi";
					}
				}
				else if (cbx_idoma.SelectedIndex == 10)
				{
					if (str_app_language != "zh-CN")
					{
						str_app_language = "zh-CN";
					}
				}
				else if (cbx_idoma.SelectedIndex == 11)
				{
					if (str_app_language != "tl")
					{
						str_app_language = "tl";
					}
				}
				else if (cbx_idoma.SelectedIndex == 12)
				{
					if (str_app_language != "tr")
					{
						str_app_language = "tr";
					}
				}
				else if (cbx_idoma.SelectedIndex == 13 && str_app_language != "uk")
				{
					str_app_language = "uk";
				}
				// Resources are reloaded and the language saved when it changed, or when the index
				// is outside 0 to 13 (such as -1); in that case str_app_language keeps its old
				// value.
				if (str_app_language != str_old_language || cbx_idoma.SelectedIndex < 0 || cbx_idoma.SelectedIndex > 13)
				{
					rss_lang = F_get_rss_lang(str_app_language);
					F_set_app_language();
					Properties.Settings.Default.app_language = str_app_language;
					Properties.Settings.Default.Save();
				}
				this.cbx_idoma.SelectedIndexChanged += new System.EventHandler(this.cbx_idoma_SelectedIndexChanged);
				this.cbx_idoma.Enabled = true;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " on lang set");
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void btt_color_Click(object sender, EventArgs e)
		{
			// Each colour button carries its colour as its own BackColor; clicking the colour the
			// form already uses does nothing.
			Button button = (Button)sender;
			if (!(button.BackColor == BackColor))
			{
				F_Set_Color(button.BackColor);
				Properties.Settings.Default.backcolor = button.BackColor;
				Properties.Settings.Default.Save();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Form1_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The hotspot is stopped only when b_network_created was set by a successful start in
			// bgw_star_svc_DoWork.
			if (b_network_created)
			{
				WlanHostedNetwork.F_w_stop_hotspot(h_wifi_h);
			}
			Analytics.F_end_session();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void bgw_star_svc_DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				// Order matters: query status, make the hotspot ready, stop it if running, set
				// SSID, set key, then start. Any failure reports progress 2 and returns.
				int hotspot_status = 0;
				int int_return = 0;
				if (WlanHostedNetwork.F_w_query_hotspot_status(h_wifi_h, ref hotspot_status, ref int_return) == -1)
				{
					bgw_star_svc.ReportProgress(2);
					return;
				}
				else if (!F_set_hotspot_ready())
				{
					bgw_star_svc.ReportProgress(2);
					return;
				}
				else
				{
					// When the queried status is 2, the hotspot is stopped before its SSID and key
					// are changed.
					if (hotspot_status == 2)
					{
						WlanHostedNetwork.F_w_stop_hotspot(h_wifi_h);
					}
					// The worker argument must be an arg_to_bgw; any other type throws here and
					// ends in the message box below.
					arg_to_bgw arg_to_bgw = (arg_to_bgw)e.Argument;
					string hotspot_ssid = arg_to_bgw.str_ssid;
					string hotspot_key = arg_to_bgw.str_key;
					int num_of_persons = arg_to_bgw.int_num_of_persons;
					this.str_server_ip = "";
					if (WlanHostedNetwork.F_w_set_hotspot_ssid(h_wifi_h, hotspot_ssid, 254) == -1)
					{
						bgw_star_svc.ReportProgress(2);
						F_show_tooltip("app_tt_start" + rss_lang.GetString("app_str_err_ssid"), 10000);
						return;
					}
					else if (WlanHostedNetwork.F_w_set_ssid_key(h_wifi_h, hotspot_key) != 1)
					{
						F_show_tooltip("app_tt_start" + rss_lang.GetString("app_str_err_ssid"), 10000);
						bgw_star_svc.ReportProgress(2);
						return;
					}
					else
					{
						ulong error = 0uL;
						if (WlanHostedNetwork.F_w_start_hotspot(h_wifi_h, ref error) != 1)
						{
							// Codes 0x80342002 and 5 share one message. For 5023 the adapter is
							// asked whether it supports hosted networks, and a different message
							// is shown depending on the answer.
							if (error == 0x80342002 || error == 5)
							{
								MessageBox.Show(rss_lang.GetString("app_str_start_error"), "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								bgw_star_svc.ReportProgress(2);
							}
							else if (error == 5023)
							{
								bool supp = false;
								// The "no support" message needs both a successful query (return
								// 0) and a false answer; a failed query falls to the second
								// message.
								if (Wlanapi.F_get_hostednetwork_support(h_wifi_h, wifi_guid, ref supp) == 0 && !supp)
								{
									bgw_star_svc.ReportProgress(2);
									MessageBox.Show(rss_lang.GetString("app_str_clt_cant_start_hotspot"), "Error");
								}
								else
								{
									bgw_star_svc.ReportProgress(2);
									MessageBox.Show(rss_lang.GetString("app_str_clt_cant_start_hotspot2"), "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								}
							}
							else
							{
								MessageBox.Show("ERRO code: " + error);
								F_show_tooltip("app_tt_start" + rss_lang.GetString("app_str_err_ssid"), 6000);
								bgw_star_svc.ReportProgress(2);
							}
						}
						else
						{
							// start_server is remembered so the next Form1_Load fills the SSID and
							// key boxes.
							if (!Properties.Settings.Default.start_server)
							{
								Properties.Settings.Default.start_server = true;
								Properties.Settings.Default.Save();
							}
							b_network_created = true;
							str_guid_hotspot = WlanHostedNetwork.F_w_hotspotGuid(h_wifi_h);
							// ProgressChanged handles code 1 by forwarding it to bgw_bindar.
							bgw_star_svc.ReportProgress(1);
						}
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void bgw_star_svc_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			try
			{
				int progressPercentage = e.ProgressPercentage;
				switch (progressPercentage)
				{
					// Success is passed on as progress 1 of bgw_bindar.
					case 1:
						this.bgw_bindar.ReportProgress(1);
						break;
					case 2:
						{
							// Failure re-enables the start controls and shows the error tooltip,
							// then cancels the button animation. b_new_evrilio picks which
							// animation worker is cancelled.
							F_tb_start_server_dsb_ctrls(true);
							F_show_tooltip("app_tt_start" + rss_lang.GetString("app_str_err_start"), 6000);
							if (b_new_evrilio)
							{
								if (bgw_gif_btt_start_new.IsBusy)
								{
									bgw_gif_btt_start_new.CancelAsync();
								}
							}
							else if (GifWorker.IsBusy)
							{
								GifWorker.CancelAsync();
							}
						}
						break;
					case 3:
						{
							if (b_new_evrilio)
							{
								if (bgw_gif_btt_start_new.IsBusy)
								{
									bgw_gif_btt_start_new.CancelAsync();
								}
							}
							else if (GifWorker.IsBusy)
							{
								GifWorker.CancelAsync();
							}
							// Code 3 sets servidor_up to 1, stops the hotspot and shows the SSID
							// error tooltip.
							servidor_up = 1;
							WlanHostedNetwork.F_w_stop_hotspot(h_wifi_h);
							F_show_tooltip("app_tt_start" + rss_lang.GetString("app_str_err_ssid"), 6000);
							break;
						}
				}
			}
			catch (Exception)
			{
				// Even when handling fails, the running animation worker is cancelled.
				if (b_new_evrilio)
				{
					if (bgw_gif_btt_start_new.IsBusy)
					{
						bgw_gif_btt_start_new.CancelAsync();
					}
				}
				else if (GifWorker.IsBusy)
				{
					GifWorker.CancelAsync();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void bgw_Wait_Event_C_DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				// The loop watches bgw_recv's CancellationPending flag, not this worker's own.
				while (!bgw_recv.CancellationPending)
				{
					List<Socket> list = new List<Socket>();
					// A new unconnected socket is made on every pass and added last to the list
					// given to Select.
					sock_update_client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
					int i = 0;
					Socket[] socketArray_C = SocketArray_C;
					foreach (Socket socket in socketArray_C)
					{
						if (socket != null)
						{
							try
							{
								// A slot whose socket has no remote endpoint, or throws when asked
								// for one, gets a new unconnected socket. Null slots are skipped,
								// but i still advances so it matches the array index.
								if ((IPEndPoint)socket.RemoteEndPoint == null)
								{
									SocketArray_C[i] = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
								}
							}
							catch (Exception)
							{
								SocketArray_C[i] = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
							}
							list.Add(SocketArray_C[i]);
						}
						i++;
					}
					list.Add(sock_update_client);
					// Waits until at least one socket is readable or has closed; afterwards the list
					// holds only the ready sockets, so the loop below touches nothing else.
					F_select_connected(list);
					int j = 0;
					foreach (Socket ready_socket in list)
					{
						try
						{
							// The index into SocketArray_C is looked up on every pass because the
							// list after Select no longer lines up with the array. A socket not in
							// the array, such as sock_update_client, gives -1.
							List<Socket> list2 = SocketArray_C.ToList();
							j = list2.IndexOf(ready_socket);
							// The whole 10000-byte buffer is decoded, and TrimEnd with a single
							// default char strips the trailing zero bytes. Example: a 5-byte
							// "hello" decodes to "hello" plus 9995 NULs, trimmed back to "hello".
							byte[] buffer = new byte[10000];
							int bytes_received = ready_socket.Receive(buffer);
							string raw_message = Encoding.UTF8.GetString(buffer);
							char[] trim_chars = new char[1];
							string message = raw_message.TrimEnd(trim_chars);
							// A zero-byte receive means the peer closed, so slot j is disposed. j
							// is -1 for a socket not found in the array.
							if (bytes_received == 0)
							{
								F_dispose_socket(j, false);
							}
							else
							{
								// BeginInvoke runs F_add_new_message on the UI thread without
								// blocking this loop.
								BeginInvoke(new dlg_str_int_bool(F_add_new_message), message, j, false);
							}
						}
						catch (ObjectDisposedException)
						{
						}
						catch (SocketException)
						{
							// A socket error disposes the slot found for this socket.
							F_dispose_socket(j, false);
						}
						catch (Exception)
						{
						}
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " On bgw_wait_for_new");
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void tab_deSelected(object sender, TabControlEventArgs e)
		{
			try
			{
				// Friend buttons in flp_friends have the same name as their tab page; the keyed
				// lookup returns null when no button matches. Tag "off" or "on" decides the
				// colours.
				Button button = (Button)flp_friends.Controls[e.TabPage.Name];
				if (button != null)
				{
					if (button.Tag.ToString() == "off")
					{
						button.BackColor = Color.White;
						button.ForeColor = BackColor;
					}
					else
					{
						button.BackColor = Color.Red;
						button.ForeColor = Color.White;
					}
				}
			}
			catch (Exception)
			{
				//ignore
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void tab_Selected(object sender, TabControlEventArgs e)
		{
			try
			{
				Button button = (Button)flp_friends.Controls[e.TabPage.Name];
				if (button != null)
				{
					// The selected tab's button gets the fixed blue background; the text is red
					// when Tag is "on".
					if (button.Tag.ToString() == "on")
					{
						button.ForeColor = Color.Red;
					}
					else
					{
						button.ForeColor = Color.White;
					}
					button.BackColor = Color.FromArgb(0, 109, 150);
				}
			}
			catch (Exception)
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void tbc_main_Selected(object sender, TabControlEventArgs e)
		{
			try
			{
				// These three pages hide the selection marker panel. Opening tb_rede reloads the
				// saved PC name, which replaces any unsaved edit in tbx_name.
				if (e.TabPage.Name == "tb_rede" || e.TabPage.Name == "tb_settings" || e.TabPage.Name == "tb_sobre")
				{
					if (pnl_slt_main_tbg.Visible)
					{
						pnl_slt_main_tbg.Visible = false;
					}
					if (e.TabPage.Name == "tb_rede")
					{
						tbx_name.Text = Properties.Settings.Default.PC_name;
					}
				}
				else
				{
					switch (e.TabPage.Name)
					{
						case "tbp_clients":
							// The marker panel moves to the y offset of the matching page button
							// and is shown if hidden.
							pnl_slt_main_tbg.Location = new Point(85, 67);
							tbx_find_peer.Select();
							break;
						case "tb_settings_wifi":
							{
								pnl_slt_main_tbg.Location = new Point(85, 7);
								tbx_wifi_name.Select();
								if (tbx_wifi_name.Text.Length > 0)
								{
									// After focusing the Wi-Fi name box, the caret goes to the
									// start instead of leaving the text selected.
									tbx_wifi_name.Select(0, 0);
								}
								break;
							}
						case "tbp_slt":
							pnl_slt_main_tbg.Location = new Point(85, 127);
							break;
					}
					if (!pnl_slt_main_tbg.Visible)
					{
						pnl_slt_main_tbg.Visible = true;
					}

				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void pnl_rede_Paint(object sender, PaintEventArgs e)
		{
			Graphics graphics = e.Graphics;
			// Draws a frame one pixel outside cbbx_list_rede in the form's current BackColor.
			graphics.DrawRectangle(new Pen(BackColor), new Rectangle(cbbx_list_rede.Location.X - 1, cbbx_list_rede.Location.Y - 1, cbbx_list_rede.Size.Width + 1, cbbx_list_rede.Size.Height + 1));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void cbbx_list_rede_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The start button is enabled only while a network is selected; -1 means none.
			if (cbbx_list_rede.SelectedIndex != -1)
			{
				btt_start.Enabled = true;
				btt_start.Focus();
			}
			else
			{
				btt_start.Enabled = false;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void cbx_ctn_transfer_CheckedChanged(object sender, EventArgs e)
		{
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Form1_KeyDown(object sender, KeyEventArgs e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void btt_slt_tbp_clt_DragEnter(object sender, DragEventArgs e)
		{
			// Only file drops are considered; any other data leaves the effect unchanged.
			if (!e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				return;
			}
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				string[] array = (string[])e.Data.GetData(DataFormats.FileDrop);
				for (int i = 0; i < array.Length; i++)
				{
					// A path of three characters or fewer, such as a drive root like "C:\",
					// rejects the whole drop.
					if (array[i].Length <= 3)
					{
						e.Effect = DragDropEffects.None;
						return;
					}
				}
				// Accepted drops are copied, and the chat tab is brought to the front.
				e.Effect = DragDropEffects.Copy;
				tbc_main.SelectTab(tbg_chat);
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}

	}
}

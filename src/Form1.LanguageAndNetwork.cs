/*
 * Refreshes the form's visible text from the rss_lang resources, makes sure a firewall rule and
 * the hosted Wi-Fi network are set up for this executable, lists network names and IPv4 addresses,
 * and saves a language chosen from the UI culture. F_set_app_language reads shared state:
 * servidor_up, b_new_evrilio, WebServer.b_started, str_server_ip and the hotspot status behind
 * h_wifi_h. The firewall and hotspot routines run the same loop. They read the current rules, and
 * if the check fails they relaunch the executable with a StringTable argument and shell verb,
 * wait, and check again. After a second failed check they show a message and stop. The message-box
 * helpers move onto the UI thread through Invoke when called from another thread.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Web;
using System.Windows.Forms;
using System.Diagnostics;
using System.Collections.Concurrent;
using System.Text;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Dynamic;
using DirectShowLib;
using System.Security.Cryptography;
using System.Security;
using System.IO;
using System.Globalization;
using System.Resources;
using System.Security.Principal;
using NetFwTypeLib;
using TagLib;
using TextBox = System.Windows.Forms.TextBox;
using QRCoder;
using Microsoft.WindowsAPICodePack.Shell;
using NAudio.CoreAudioApi;
using Localization;
namespace FileTransfer
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Writes localized text into every fixed control and then into the controls of each chat
        /// tab; each text is looked up in rss_lang with a key taken from StringTable.Ushn1vyok.
        /// </summary>
        private void F_set_app_language()
        {
            try
            {
                this.btt_find_peer.Text = (rss_lang.GetString(StringTable.Ushn1vyok(24056)));

                // The start label and button text depend on whether the server is up; when it is
                // up and b_new_evrilio is set, only lbl_start changes and btt_start keeps its
                // previous text.
                if (servidor_up == 1)
                {
                    if (b_new_evrilio)
                    {
                        this.lbl_start.Text = (rss_lang.GetString(StringTable.Ushn1vyok(21884)));
                    }
                    else
                    {
                        this.lbl_server_ip.Text = (rss_lang.GetString(StringTable.Ushn1vyok(21904)) + str_server_ip);
                        this.btt_start.Text = (rss_lang.GetString(StringTable.Ushn1vyok(21884)));
                    }
                }
                else
                {
                    this.lbl_start.Text = (rss_lang.GetString(StringTable.Ushn1vyok(18776)));
                    this.btt_start.Text = (rss_lang.GetString(StringTable.Ushn1vyok(18776)));
                }
                // The web server button reuses the same two resource keys as the main start
                // button, chosen by WebServer.b_started.
                if (WebServer.b_started)
                {
                    this.btt_start_webserver.Text = (rss_lang.GetString(StringTable.Ushn1vyok(21884)));
                }
                else
                {
                    this.btt_start_webserver.Text = (rss_lang.GetString(StringTable.Ushn1vyok(18776)));
                }
                this.ckbx_accept_aut.Text = (rss_lang.GetString(StringTable.Ushn1vyok(28398)));
                this.cbx_sound_notf.Text = (rss_lang.GetString(StringTable.Ushn1vyok(34148)));
                this.ckbx_recolher_dados.Text = (rss_lang.GetString(StringTable.Ushn1vyok(34160)));
                this.cbx_adv_segurity.Text = (rss_lang.GetString(StringTable.Ushn1vyok(34172)));
                this.lbl_collect_dados.Text = (rss_lang.GetString(StringTable.Ushn1vyok(34184)));
                // Both values are filled by reference from the hotspot query; they start at 0 so a
                // query that leaves them untouched skips the peer-count update.
                int hostedNetworkState = 0;
                int memberCount = 0;

                WlanHostedNetwork.F_w_query_hotspot_status(h_wifi_h, ref hostedNetworkState, ref memberCount);
                // Only a state value of 2 updates lbl_num_peer with the member count; any other
                // state leaves whatever text the label already had.
                if (hostedNetworkState == 2)
                {
                    this.lbl_num_peer.Text = (rss_lang.GetString(StringTable.Ushn1vyok(18798)) + memberCount.ToString());
                }
                this.lbl_search_update.Text = (rss_lang.GetString(StringTable.Ushn1vyok(34196)));
                this.lbl_conf_idioma.Text = (rss_lang.GetString(StringTable.Ushn1vyok(28666)));
                this.lbl_escolhe_rede.Text = (rss_lang.GetString(StringTable.Ushn1vyok(32346)));
                this.lbl_server_ip.Text = (rss_lang.GetString(StringTable.Ushn1vyok(21904)) + str_server_ip);                                
                this.lbl_nome.Text = rss_lang.GetString(StringTable.Ushn1vyok(34206));
                this.lbl_tbg_chat_info.Text = rss_lang.GetString(StringTable.Ushn1vyok(34218));
                this.lbl_cbx_adv_segurity.Text = rss_lang.GetString(StringTable.Ushn1vyok(34230));
                this.lbl_web_3.Text = this.lbl_web_4.Text = rss_lang.GetString(StringTable.Ushn1vyok(31800));
                this.lbl_web_5.Text = this.lbl_web_6.Text = rss_lang.GetString(StringTable.Ushn1vyok(31542));
                // With the web server running, the label gets a separator from StringTable plus
                // the number of shared files, and F_set_ip_link(0) is called. Otherwise a fixed
                // suffix is used and lbl_web_2 gets its own text instead.
                if (WebServer.b_started)
                {
                    this.lbl_web_server_nfile.Text = (rss_lang.GetString(StringTable.Ushn1vyok(13680)) + StringTable.Ushn1vyok(68) + this.webServer.shared_files.Count);
                    this.webServer.F_set_ip_link(0);
                }
                else
                {
                    this.lbl_web_server_nfile.Text = (rss_lang.GetString(StringTable.Ushn1vyok(13680)) + StringTable.Ushn1vyok(17458));
                    this.lbl_web_2.Text = (rss_lang.GetString(StringTable.Ushn1vyok(34242)));
                }
                this.lbl_web_1.Text = rss_lang.GetString(StringTable.Ushn1vyok(30810));
                // These three labels take their text through Tag rather than Text. Changing Tag
                // does not repaint a control, so the Invalidate calls below are needed for the new
                // language to appear.
                this.lbl_wt_tbx_find_peer.Tag = (rss_lang.GetString(StringTable.Ushn1vyok(32126)));
                this.lbl_wt_tbx_wifi_name.Tag = (rss_lang.GetString(StringTable.Ushn1vyok(32534)));
                this.lbl_wt_tbx_wifi_pass.Tag = (rss_lang.GetString(StringTable.Ushn1vyok(32632)));
                this.ttp_fast.SetToolTip(this.btt_slt_tbp_clt, rss_lang.GetString(StringTable.Ushn1vyok(34254)));
                this.ttp_fast.SetToolTip(this.flp_friends, rss_lang.GetString(StringTable.Ushn1vyok(34254)));
                this.ttp_geral.SetToolTip(this.btt_web_server, rss_lang.GetString(StringTable.Ushn1vyok(142)));
                this.lbl_wt_tbx_find_peer.Invalidate();
                this.lbl_wt_tbx_wifi_name.Invalidate();
                this.lbl_wt_tbx_wifi_pass.Invalidate();
                
                // Chat tab controls are recognised by their Name, not their type, so each name
                // must have at least three characters. A too-short name throws, and the outer
                // catch then stops relabeling all the remaining tabs.
                foreach (TabPage tbp in this.tbc_chat.TabPages)
                {
                    foreach (Control ctr in tbp.Controls)
                    {
                        
                        // A name with 'm' and 's' as its second and third characters is cast to
                        // MenuStrip and must have a first item with at least six drop-down
                        // entries; otherwise the cast or the index throws into the outer catch.
                        if (ctr.Name[1] == 'm' && ctr.Name[2] == 's')
                        {
                            MenuStrip ms = (MenuStrip)ctr;
                            ToolStripMenuItem tsmi = (ToolStripMenuItem)ms.Items[0];
                            tsmi.DropDownItems[0].Text = (rss_lang.GetString(StringTable.Ushn1vyok(18030)));
                            tsmi.DropDownItems[1].Text = (rss_lang.GetString(StringTable.Ushn1vyok(18148)));
                            tsmi.DropDownItems[2].Text = (rss_lang.GetString(StringTable.Ushn1vyok(18078)));
                            tsmi.DropDownItems[3].Text = (rss_lang.GetString(StringTable.Ushn1vyok(18106)));
                            tsmi.DropDownItems[4].Text = (rss_lang.GetString(StringTable.Ushn1vyok(18066)));
                            tsmi.DropDownItems[5].Text = (rss_lang.GetString(StringTable.Ushn1vyok(18012)));
                        }
                        else if (ctr.Tag != null)
                        {
                            // This inner try swallows failures of the Tag comparison so only this
                            // control is skipped, not the rest of the loop.
                            try
                            {
                                if (ctr.Tag.ToString() == StringTable.Ushn1vyok(136))
                                {
                                    ctr.Text = (rss_lang.GetString(StringTable.Ushn1vyok(19962)));
                                }
                            }
                            catch (Exception) { }
                        }
                        // This check is separate from the MenuStrip/Tag chain above, so one
                        // control can be relabeled by both. The matched control must hold a child
                        // that itself has a child, whose Tag receives the placeholder text.
                        if (ctr.Name.Contains(StringTable.Ushn1vyok(17930)))
                        {
                            ctr.Controls[0].Controls[0].Tag = rss_lang.GetString(StringTable.Ushn1vyok(17960));
                            ctr.Controls[0].Controls[0].Invalidate();
                            
                        }
                        else if (ctr.Name.Contains(StringTable.Ushn1vyok(17990)))
                        {
                            ctr.Text = rss_lang.GetString(StringTable.Ushn1vyok(18002));
                        }
                    }
                }

            }
            catch (Exception e)
            {
                // Any failure is reported to Analytics and the remaining assignments are skipped,
                // so those controls keep their old language.
                Analytics.F_send_exception(StringTable.Ushn1vyok(34264), e);
            }
        }

        /// <summary>
        /// Loops until an allow rule for this executable exists. On the first miss it informs the
        /// user and relaunches the executable with a StringTable argument and shell verb. If the
        /// rule is still missing afterwards, it shows a message and returns.
        /// </summary>
        private void F_set_firewall_ready()
        {
            try
            {// register this app on firewall
                string app_path = System.Windows.Forms.Application.ExecutablePath;
                // The StringTable.Ushn1vyok(1178) text in the path is replaced with the platform
                // directory separator before it is compared with rule application names.
                app_path = app_path.Replace(StringTable.Ushn1vyok(1178), System.IO.Path.DirectorySeparatorChar.ToString());
                bool permit_show_message = true;
                while (true)
                {
                    bool result = false;
                    // A new policy object is created on each pass so the rules are read again
                    // after the helper process has run.
                    NetFwTypeLib.INetFwPolicy2 firewallPolicy
     = new NetFwTypeLib.NetFwPolicy2();

                    
                    foreach (INetFwRule firewallRule
                             in firewallPolicy.Rules)
                    {
                        // A rule counts only if all of these hold: the application path matches
                        // ignoring case, the action is allow, the rule is enabled, and LocalPorts
                        // equals the exact StringTable value. A rule with other ports or a
                        // disabled rule does not satisfy the check.
                        if (firewallRule.ApplicationName != null && firewallRule.ApplicationName.ToLower().Equals(app_path.ToLower()) && firewallRule.Action == NetFwTypeLib.NET_FW_ACTION_.NET_FW_ACTION_ALLOW && firewallRule.Enabled && firewallRule.LocalPorts != null && firewallRule.LocalPorts == StringTable.Ushn1vyok(1136))
                        {
                            result = true;
                            break;
                        }
                    }
                    if (result) { break; } 
                    else
                    {
                       
                        // permit_show_message is true only on the first pass, so the helper is
                        // launched at most once before the method gives up.
                        if(!result && !permit_show_message)
                        {
                            MessageBox.Show(rss_lang.GetString(StringTable.Ushn1vyok(34342)), StringTable.Ushn1vyok(24));
                            return;
                        }
                        this.str_app_full_name = app_path;
                        string an = StringTable.Ushn1vyok(34352);
                        this.F_show_Mbox(rss_lang.GetString(StringTable.Ushn1vyok(34414)), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Process proc = new Process();
                        ProcessStartInfo info = new ProcessStartInfo();

                        info.WindowStyle = ProcessWindowStyle.Hidden;
                        info.CreateNoWindow = true;
                        info.FileName = this.str_app_full_name;
                        info.Arguments = an;
                        // The Verb is only honoured because UseShellExecute is true; the launched
                        // copy receives the argument held in an.
                        info.Verb = StringTable.Ushn1vyok(34424);
                        info.RedirectStandardOutput = false;
                        info.UseShellExecute = true;

                        proc.StartInfo = info;
                        proc.Start();
                        // Waits at most 90000 ms (90 s); if the helper is still running, the loop
                        // re-reads the rules anyway.
                        proc.WaitForExit(90000);
                        proc.Close();
                        permit_show_message = false;
                    }
                }
            }
            catch (Exception ee)
            {
                Analytics.F_send_exception(StringTable.Ushn1vyok(34438), ee);
                // A failure here is reported and then the current process is terminated, so the
                // application does not continue.
                Process.GetCurrentProcess().Kill();
            }
        }

        /// <summary>
        /// Returns false if the hotspot status query returns -1 or anything throws. It returns true
        /// once a matching rule exists and the hotspot is enabled. It also returns true after a
        /// second failed check, once the message has been shown.
        /// </summary>
        private bool F_set_hotspot_ready()
        {
            // register this app on firewall
                string app_path = System.Windows.Forms.Application.ExecutablePath;
                app_path = app_path.Replace(StringTable.Ushn1vyok(1178), System.IO.Path.DirectorySeparatorChar.ToString());
                bool permit_show_message = true;
                while (true)
                {
                    try
                    {


                        bool is_enable = true;
                        if (WlanHostedNetwork.F_w_hotspot_is_enable(h_wifi_h, ref is_enable) == -1)
                            return false;
                        bool result = false;
                        NetFwTypeLib.INetFwPolicy2 firewallPolicy
         = new NetFwTypeLib.NetFwPolicy2();


                        foreach (INetFwRule firewallRule in firewallPolicy.Rules)
                        {
                            // The rule test is looser than in F_set_firewall_ready: it only needs
                            // a matching path, a Profiles value other than 1, and an enabled rule;
                            // action and ports are not examined.
                            if (firewallRule.ApplicationName != null &&
                                firewallRule.ApplicationName.ToLower().Equals(app_path.ToLower()) &&
                                firewallRule.Profiles != 1 &&
                                firewallRule.Enabled)
                            {
                                result = true;
                                break;
                            }
                        }


                        if (result)
                        {
                            if (is_enable)
                                break;
                        }

                        // On the second pass, a rule that is still missing or a hotspot that is
                        // still disabled ends the loop with a message. The method still returns
                        // true in that case.
                        if ((!result || !is_enable) && !permit_show_message)
                        {
                            MessageBox.Show(rss_lang.GetString(StringTable.Ushn1vyok(34342)), StringTable.Ushn1vyok(24));
                            return true;
                        }


                        this.str_app_full_name = app_path;
                        string an;
                        // The helper argument depends on what is missing. With neither rule nor
                        // hotspot it is the same argument F_set_firewall_ready uses. With no rule
                        // only, it is 34482. With a rule but the hotspot disabled, it is 34510.
                        if (!result && !is_enable)
                            an = StringTable.Ushn1vyok(34352);
                        else if (!result)
                            an = StringTable.Ushn1vyok(34482);
                        else
                            an = StringTable.Ushn1vyok(34510);

                        MessageBox.Show(rss_lang.GetString(StringTable.Ushn1vyok(34414)), StringTable.Ushn1vyok(34548), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Process proc = new Process();
                        ProcessStartInfo info = new ProcessStartInfo();

                        info.WindowStyle = ProcessWindowStyle.Hidden;
                        info.CreateNoWindow = true;
                        info.FileName = this.str_app_full_name;
                        info.Arguments = an;
                        info.Verb = StringTable.Ushn1vyok(34424);
                        info.RedirectStandardOutput = false;
                        info.UseShellExecute = true;

                        proc.StartInfo = info;
                        proc.Start();
                        // The wait here is 10000 ms (10 s), shorter than in the firewall routine,
                        // before the state is checked again.
                        proc.WaitForExit(10000);
                        proc.Close();
                        permit_show_message = false;
                    }catch(Exception)
                    {
                        return false;
                        
                    }
                }
            return true;
        }

        /// <summary>
        /// Refills cbbx_list_rede with the current network names. It does nothing while the combo
        /// box is disabled, and a null list leaves the old items in place.
        /// </summary>
        private void F_update_cbbx_list_rede()
        {
            
            if (this.InvokeRequired)
            {
                // From a worker thread the refresh is only queued with BeginInvoke, so the method
                // returns before the combo box has changed.
                this.BeginInvoke((Action)(() =>
                {
                    if(cbbx_list_rede.Enabled)
                    {
                        List<String> nets_name = this.F_get_Networks_name();
                        if(nets_name != null)
                        {
                            cbbx_list_rede.Items.Clear();
                            cbbx_list_rede.Items.AddRange(nets_name.ToArray());
                            if (cbbx_list_rede.Items.Count > 0)
                            {
                                // Selecting index 0 when the list is not empty raises the combo
                                // box's selection-changed event, just as a user choice would.
                                cbbx_list_rede.SelectedIndex = 0;
                            }
                        }
                    }
                })
                );
                return;
            }
            if (cbbx_list_rede.Enabled)
            {
                List<String> nets_name = this.F_get_Networks_name();
                if (nets_name != null)
                {
                    cbbx_list_rede.Items.Clear();
                    cbbx_list_rede.Items.AddRange(nets_name.ToArray());
                    if (cbbx_list_rede.Items.Count > 0)
                    {
                        cbbx_list_rede.SelectedIndex = 0;
                    }
                }
            }
        }
        /// <summary>
        /// Returns the first IPv4 address of the adapter behind the first connection whose network
        /// name equals NetWork_name. It returns an empty string when nothing matches or anything
        /// throws.
        /// </summary>
        private string F_get_IP(string NetWork_name)
        {
            try
            {
			    var nm = new NETWORKLIST.NetworkListManager();
                var netconns = nm.GetNetworkConnections();
                foreach (NETWORKLIST.INetworkConnection netcon in netconns)
                {
                    NETWORKLIST.INetwork net = netcon.GetNetwork();
                    if(NetWork_name == net.GetName())
                    {
                        // The adapter id from the network list is wrapped in two StringTable texts
                        // so it can be compared, ignoring case, with NetworkInterface.Id.
                        var adapter_id = StringTable.Ushn1vyok(33912) + netcon.GetAdapterId() + StringTable.Ushn1vyok(33918);

						System.Net.NetworkInformation.NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();
						foreach (NetworkInterface i in interfaces)
						{
							if (adapter_id.Equals(i.Id, StringComparison.CurrentCultureIgnoreCase))
							{
								IPInterfaceProperties adapterProperties = i.GetIPProperties();
								foreach (UnicastIPAddressInformation x in adapterProperties.UnicastAddresses)
								{
									// Only IPv4 addresses are taken. If the matched adapter has
									// none, the search goes on with the next connection of that
									// name.
									if (x.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
									{
										
										return x.Address.ToString();
									}
								}
							}
						}
					}
                }
                return "";

            }catch(Exception)
            {
                return "";
            }
            

        }

        /// <summary>
        /// Picks the first IPv4 address on an up Wireless80211 interface that differs from the
        /// hosted network's address. For example, with a hosted address equal to the adapter's
        /// first IPv4 entry, the second IPv4 entry is returned.
        /// </summary>
        public string F_get_wireless_ip()
        {
            try
            {
                string hostednet_ip = F_get_hostednet_ip();
                System.Net.NetworkInformation.NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();
                foreach (NetworkInterface i in interfaces)
                {
                    if (i.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Wireless80211 && i.OperationalStatus == OperationalStatus.Up)
                    {
                        IPInterfaceProperties adapterProperties = i.GetIPProperties();
                        foreach(UnicastIPAddressInformation x in adapterProperties.UnicastAddresses)
                        {
                            if(x.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork && x.Address.ToString() != hostednet_ip)
                            {
                                return x.Address.ToString();
                            }
                        }
                    }
                }
            }catch(Exception)
            {
                
            }
            // Reached when no interface qualifies or a lookup throws, including a failure inside
            // F_get_hostednet_ip.
            return "";
        }
        /// <summary>
        /// Adds one name per network connection, so two adapters on the same network give the same
        /// name twice. On any exception it returns null rather than an empty list, and
        /// F_update_cbbx_list_rede checks for that.
        /// </summary>
        List<String> F_get_Networks_name()
        {
            try
            {
                List<String> nets_name = new List<string>();

                var nm = new NETWORKLIST.NetworkListManager();
                var netconns = nm.GetNetworkConnections();
                foreach (NETWORKLIST.INetworkConnection netcon in netconns)
                {
                    NETWORKLIST.INetwork net = netcon.GetNetwork();
                    nets_name.Add(net.GetName());
                    
                }
                return nets_name;

            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Maps the two-letter ISO code of CurrentUICulture to an app_language setting and saves
        /// it, returning true. It returns false without changing the setting for an unlisted
        /// language or on an exception.
        /// </summary>
        private bool F_search_and_set_lang()
        {
            try
            {
                    // check Language
                    CultureInfo culture = CultureInfo.CurrentUICulture;
                    // Each branch compares the code ignoring case and stores a different
                    // StringTable value; the first matching branch wins.
                    if (culture.TwoLetterISOLanguageName.Equals(StringTable.Ushn1vyok(34564), System.StringComparison.CurrentCultureIgnoreCase))
                    {
                        FileTransfer.Properties.Settings.Default.app_language = StringTable.Ushn1vyok(25546);
                    }
                    else if (culture.TwoLetterISOLanguageName.Equals(StringTable.Ushn1vyok(34572), System.StringComparison.CurrentCultureIgnoreCase))
                    {
                        FileTransfer.Properties.Settings.Default.app_language = StringTable.Ushn1vyok(340);
                    }
                    else if (culture.TwoLetterISOLanguageName.Equals(StringTable.Ushn1vyok(34580), System.StringComparison.CurrentCultureIgnoreCase))
                    {
                        FileTransfer.Properties.Settings.Default.app_language = StringTable.Ushn1vyok(25420);
                    }
                    else if (culture.TwoLetterISOLanguageName.Equals(StringTable.Ushn1vyok(34588), System.StringComparison.CurrentCultureIgnoreCase))
                    {
                        FileTransfer.Properties.Settings.Default.app_language = StringTable.Ushn1vyok(25438);
                    }
                    else if (culture.TwoLetterISOLanguageName.Equals(StringTable.Ushn1vyok(34596), System.StringComparison.CurrentCultureIgnoreCase))
                    {
                        FileTransfer.Properties.Settings.Default.app_language = StringTable.Ushn1vyok(302);
                    }
                    else if (culture.TwoLetterISOLanguageName.Equals(StringTable.Ushn1vyok(34604), System.StringComparison.CurrentCultureIgnoreCase))
                    {
                        FileTransfer.Properties.Settings.Default.app_language = StringTable.Ushn1vyok(25528);
                    }
                    else if (culture.TwoLetterISOLanguageName.Equals(StringTable.Ushn1vyok(34612), System.StringComparison.CurrentCultureIgnoreCase))
                    {
                        FileTransfer.Properties.Settings.Default.app_language = StringTable.Ushn1vyok(25456);
                    }
                    else if (culture.TwoLetterISOLanguageName.Equals(StringTable.Ushn1vyok(34620), System.StringComparison.CurrentCultureIgnoreCase))
                    {
                        FileTransfer.Properties.Settings.Default.app_language = StringTable.Ushn1vyok(25582);
                    }
                    else if (culture.TwoLetterISOLanguageName.Equals(StringTable.Ushn1vyok(18208), System.StringComparison.CurrentCultureIgnoreCase))
                    {
                        FileTransfer.Properties.Settings.Default.app_language = StringTable.Ushn1vyok(25402);
                    }
                    else if (culture.TwoLetterISOLanguageName.Equals(StringTable.Ushn1vyok(34628), System.StringComparison.CurrentCultureIgnoreCase))
                    {
                        FileTransfer.Properties.Settings.Default.app_language = StringTable.Ushn1vyok(25474);
                    }
                    else if (culture.TwoLetterISOLanguageName.Equals(StringTable.Ushn1vyok(34636), System.StringComparison.CurrentCultureIgnoreCase))
                    {
                        FileTransfer.Properties.Settings.Default.app_language = StringTable.Ushn1vyok(25384);
                    }
                    else if (culture.TwoLetterISOLanguageName.Equals(StringTable.Ushn1vyok(34644), System.StringComparison.CurrentCultureIgnoreCase))
                    {
                        FileTransfer.Properties.Settings.Default.app_language = StringTable.Ushn1vyok(25492);
                    }
                    else if (culture.TwoLetterISOLanguageName.Equals(StringTable.Ushn1vyok(34652), System.StringComparison.CurrentCultureIgnoreCase))
                    {
                        FileTransfer.Properties.Settings.Default.app_language = StringTable.Ushn1vyok(25564);
                    }
                    else if (culture.TwoLetterISOLanguageName.Equals(StringTable.Ushn1vyok(34660), System.StringComparison.CurrentCultureIgnoreCase))
                    {
                        FileTransfer.Properties.Settings.Default.app_language = StringTable.Ushn1vyok(25510);
                    }
                    else
                    {
                        return false;
                    }
                    // The setting is persisted only after a match; the final else returns before
                    // this line.
                    FileTransfer.Properties.Settings.Default.Save();
                return true;
            }
            catch (Exception) 
            {
                return false;
            }
        }
        
        
        /// <summary>
        /// Spins in a loop until the stopwatch reaches the duration, so the calling thread is
        /// occupied the whole time. A duration of zero or less ends after a single pass.
        /// </summary>
        private void F_NOP(long durationMilliseconds)
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            do
            {
                // NOP

            } while (stopWatch.ElapsedMilliseconds < durationMilliseconds);
        }

        /// <summary>
        /// Shows msg with the StringTable caption. From a worker thread Invoke is used, so the
        /// caller waits until the box is closed.
        /// </summary>
        private void F_show_Mbox(String msg)
        {
            
            if (this.InvokeRequired)
            {
                this.Invoke((Action)(() => { System.Windows.Forms.MessageBox.Show(msg,StringTable.Ushn1vyok(24)); }));
                return;
            }
            System.Windows.Forms.MessageBox.Show(msg, StringTable.Ushn1vyok(24));

        }
        /// <summary>
        /// Same as the overload above, with the caller's choice of buttons.
        /// </summary>
        private void F_show_Mbox(String msg, MessageBoxButtons btt)
        {

            if (this.InvokeRequired)
            {
                this.Invoke((Action)(() => { System.Windows.Forms.MessageBox.Show(msg, StringTable.Ushn1vyok(24),btt); }));
                return;
            }
            System.Windows.Forms.MessageBox.Show(msg, StringTable.Ushn1vyok(24), btt);

        }

        /// <summary>
        /// Always goes through Invoke so the box is owned by the UI thread. The closure writes the
        /// user's choice into result, which stays Cancel only if the delegate never assigns it. The
        /// caption is empty here, unlike in the other helpers.
        /// </summary>
        public DialogResult F_show_Mbox_return(String msg,MessageBoxButtons btt, MessageBoxIcon icon)
        {
            DialogResult result = DialogResult.Cancel;
            this.Invoke((Action)(() => {
                result = System.Windows.Forms.MessageBox.Show(msg,"", btt, icon);
            }));
            return result;
        }
        
        /// <summary>
        /// Tries the shell first with the url as the file to open. If that throws, the failure is
        /// reported and a StringTable program is started with a StringTable prefix before the url.
        /// That program is not waited for, and a second failure is only reported.
        /// </summary>
        public void F_open_browser(string url)
        {
            try
            {
                System.Diagnostics.Process.Start(url);
            }
            catch (Exception e) {
                Analytics.F_send_exception(StringTable.Ushn1vyok(34668), e);
                try
                {
                    Process proc = new Process();
                    ProcessStartInfo info = new ProcessStartInfo();
                    info.WindowStyle = ProcessWindowStyle.Hidden;
                    info.CreateNoWindow = true;

                    
                    {
                        info.FileName = StringTable.Ushn1vyok(34700);
                        info.Arguments = StringTable.Ushn1vyok(34718)+url;
                    }
                    proc.StartInfo = info;
                    proc.Start();
                    proc.Close();
                }
                catch (Exception ee)
                {
                    Analytics.F_send_exception(StringTable.Ushn1vyok(34758), ee);
                }
            }

        }
        }
}

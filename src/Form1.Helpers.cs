/*
 * Collects helper members of the main form: formatting byte counts and durations for display,
 * playing sounds and loading library DLLs from embedded resources, finding the hosted network's
 * IPv4 address, cleaning dropped paths, handling WLAN notifications, driving taskbar progress,
 * recoloring the window and opening a language ResourceManager. F_convert_bytes depends on
 * F_reduce_digit and on the rss_lang field for its unit labels. F_cd_Assembly_Resolve maps a
 * requested library name to a resource name and hands it to F_Load_assembly. The WLAN callback
 * reads and clears form flags such as b_network_created, b_scan_by_evrilio and
 * b_connection_initiate_by_evrilio, and posts UI work through BeginInvoke. Several helpers catch
 * failures, report them through Analytics.F_send_exception and return an empty string or null.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Web;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Text;
using System.Security.Cryptography;
using System.Reflection;
using System.Resources;
using System.Media;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using DirectShowLib;
using ZXing;

using Microsoft.WindowsAPICodePack;
using Microsoft.WindowsAPICodePack.Taskbar;

namespace FileTransfer
{
    public partial class Form1 : Form
    {
        #region declaracao global
        //funcoes primarias
        [System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0051:Remover membros privados não utilizados", Justification = "<Pendente>")]

        [MethodImpl(MethodImplOptions.NoInlining)]
        //funcoes secundarias
        private double F_reduce_digit(double num_reduce, int digit)
        {
            // Truncates toward zero rather than rounding: the value is scaled by 10^digit, cast to
            // int to drop the rest, then scaled back. For example, 3.456 with digit 2 gives 345.6,
            // then 345, then 3.45; -1.99 with digit 0 gives -1.
            int multiplicador = 1;
            // With no digits kept, the int cast alone gives the result and the scaling loop is
            // skipped.
            if (digit == 0)
            {
                num_reduce = (int)num_reduce;
                return num_reduce;
            }
            for (int i = 0; i < digit; i++)
            {
                multiplicador = multiplicador * 10;
            }

            num_reduce = num_reduce * multiplicador;
            num_reduce = (int)num_reduce;
            num_reduce = num_reduce / multiplicador;

            return num_reduce;
        }

        /// <summary>
        /// Picks the largest unit, from bytes up to terabytes, whose value is below 1024, and joins
        /// the number to a localized unit name from rss_lang. Bytes keep every digit they have,
        /// kilobytes and megabytes keep 1 decimal, gigabytes keep 2 and terabytes keep 3, all
        /// truncated by F_reduce_digit. For example, 1536 gives kb = 1.5, shown as 1.5 and then the
        /// kilobytes label. ToString follows the current culture, so the decimal separator may be a
        /// comma.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string F_convert_bytes(double bytes)
        {
            if (bytes < 1024.00)
            {
                return bytes.ToString() + " " + rss_lang.GetString("bytes");
            }

            double kb = bytes / 1024.00;

            if (kb < 1024.00)
            {
                kb = F_reduce_digit(kb, 1);
                return kb.ToString() + " " + rss_lang.GetString("kilobytes");
            }

            double mb = kb / 1024.00;

            if (mb < 1024.00)
            {
                mb = F_reduce_digit(mb, 1);
                return mb.ToString() + " " + rss_lang.GetString("megabytes");
            }

            double gb = mb / 1024.00;

            if (gb < 1024.00)
            {
                gb = F_reduce_digit(gb, 2);
                return gb.ToString() + " " + rss_lang.GetString("gigabytes");
            }

            // Nothing above terabytes exists, so any value reaching this line is shown in
            // terabytes, even 1024 or more.
            double tb = gb / 1024.00;
            tb = F_reduce_digit(tb, 3);
            return tb.ToString() + " " + rss_lang.GetString("terabytes");


        }

     /// <summary>
     /// Formats a count of seconds as hh:mm:ss, padding each field to two digits. Hours are not
     /// capped, so 100 hours or more prints three or more digits.
     /// </summary>
     [System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0051:Remover membros privados não utilizados", Justification = "<Pendente>")]

     [MethodImpl(MethodImplOptions.NoInlining)]
        private string F_convert_seconds_to_string(long seconds)
        {
            long minutes = 0;
            long sobra_segundo = 0;
            long hora = 0;
            long sobra_minutos = 0;

            minutes = seconds / 60;
            hora = minutes / 60;

            if (minutes != 0)
            {
                // Because seconds lies between 60*minutes and 60*minutes + 59, this remainder
                // equals seconds % 60. For example, 3725 s gives minutes 62 and a remainder of
                // 3725 % 3720 = 5.
                sobra_segundo = seconds % (60 * minutes);
            }
            else
            {
                sobra_segundo = seconds;
            }
            if (hora != 0)
            {
                // In the same way, this equals minutes % 60. Continuing the example, 62 % (60*1) =
                // 2, so 3725 s becomes "01:02:05".
                sobra_minutos = minutes % (60 * hora);
            }
            else
            {
                sobra_minutos = minutes;
            }     

            string texto_final = "";

            if (hora == 0)
            {
                texto_final = "00";
            }
            else if (hora < 10)
            {
                texto_final = "0" + hora.ToString();
            }
            else
            {
                texto_final = hora.ToString();
            }

            if (sobra_minutos == 0)
            {
                texto_final = texto_final + ":00";
            }
            else if (sobra_minutos < 10)
            {
                texto_final = texto_final + ":0" + sobra_minutos;
            }
            else
            {
                texto_final = texto_final + ":";
                texto_final = texto_final + sobra_minutos;
            }
            if (sobra_segundo == 0)
            {
                texto_final = texto_final + ":00";
            }
            else if (sobra_segundo < 10)
            {
                texto_final = texto_final + ":0" + sobra_segundo;
            }
            else
            {
                texto_final = texto_final + ":";
                texto_final = texto_final + sobra_segundo;
            }

            return texto_final;
        }



        /// <summary>
        /// Chooses one of nine fixed formulas by testing divisibility by 9, then 8, and so on down
        /// to 2, keeping the first match. This means 18 uses the 9 branch rather than the 6 or 2
        /// branch, and 0 also uses the 9 branch. Every branch except the last computes in double
        /// and truncates to int at the end.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int F_get_key(int number)
        {

            if (number % 9 == 0)
            {
                return (int)((((number + 21.43) * 26.49 - 15.19) / 13.39 + 16.72) * 5.75);
            }
            else if (number % 8 == 0)
            {
                return (int)((((number - 42.38) * 13.93 - 10.7) / 29.94 + 12.63) * 17.63);
            }
            else if (number % 7 == 0)
            {
                return (int)((((number - 5.31) * 3.93 - 68.17) / 9.39 - 4.42) * 2.39);
            }
            else if (number % 6 == 0)
            {
                return (int)((((number + 89.96) * 1.71 - 79.15) / 64.3 - 17.45) * 8.65);
            }
            else if (number % 5 == 0)
            {
                return (int)((((number + 91.23) * 43.56 - 11.22) / 13.36 + 17.44) * 8.62);
            }
            else if (number % 4 == 0)
            {
                return (int)((((number + 89.87) * 1.72 + 79.16) / 64.34 + 13.48) * 7.19);
            }
            else if (number % 3 == 0)
            {
                return (int)((((number - 37.43) * 35.29 + 11.85) / 14.71 + 97.42) * 18.76);
            }
            else if (number % 2 == 0)
            {
                return (int)((((number + 42.95) * 34.63 - 204.45) / 17.84 + 309.00) * 5.00);
            }
            else
            {
                // Only odd numbers that are not multiples of 3, 5, 7 or 9 reach this branch. It
                // uses integer arithmetic throughout, so the division by 3 truncates toward zero
                // partway through.
                return (((number - 187) * 25 - 113) / 3 + 403) * 5;
            }
        }

        /// <summary>
        /// Plays the embedded sound resource whose name follows "FileTransfer.sounds.", and only
        /// when the sound_notification user setting is on. If the resource is missing or cannot be
        /// played, the exception is reported and no sound is played.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void F_play_sound(string sound)
        {
            try
            {
                if (FileTransfer.Properties.Settings.Default.sound_notification)
                {
                    sound = "FileTransfer.sounds." + sound;
                    Assembly _assembly = Assembly.GetExecutingAssembly();
                    Stream _stream = _assembly.GetManifestResourceStream(sound);
                    SoundPlayer simpleSound = new SoundPlayer(_stream);
                    // The sound is read from the stream before it plays asynchronously, so the
                    // stream can be closed right after starting playback.
                    simpleSound.Load();
                    simpleSound.Play();
                    _stream.Close();
                }
            }
            catch (Exception ex)
            {
                Analytics.F_send_exception("@#(7341--form1--F_play_sound)", ex);
            }
        }

        /// <summary>
        /// Reads the embedded resource named "FileTransfer.assembles." plus assembly_name into a
        /// byte array and loads it as an assembly from memory. Any failure, such as a missing
        /// resource, is reported and null is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Assembly F_Load_assembly(string assembly_name)
        {
            try
            {
                assembly_name = "FileTransfer.assembles." + assembly_name;
                Assembly _asm = Assembly.GetExecutingAssembly();
                Stream _stream = _asm.GetManifestResourceStream(assembly_name);
                Byte[] _bytes = new Byte[_stream.Length];
                _stream.Read(_bytes, 0, (int)_stream.Length);
                return Assembly.Load(_bytes);
            }
            catch (Exception ex)
            {
                Analytics.F_send_exception("@#(0765--form1--F_Load_assemble)", ex);
                return null;
            }
        }

        /// <summary>
        /// Has the shape of an AppDomain.AssemblyResolve handler. Each known library name returns
        /// the assembly loaded from its embedded .z5 resource. Any other name returns null, which
        /// leaves the runtime to fail the lookup as it normally would.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Assembly F_cd_Assembly_Resolve(object sender, ResolveEventArgs args)
        {
            // args.Name is a full assembly name like "Name, Version=...", or a simple name; only the
            // part before the first comma is compared, case-sensitively, which is why both zxing
            // and ZXing are listed.
            string dll_name = args.Name.IndexOf(",") < 0 ? args.Name : args.Name.Substring(0, args.Name.IndexOf(","));
            if (dll_name == "DirectShowLib-2005")
            {
                return F_Load_assembly("DirectShowLib-2005.dll.z5");
            }
            else if (dll_name == "zxing")
            {
                return F_Load_assembly("zxing.dll.z5");
            }
            else if (dll_name == "ZXing")
            {
                return F_Load_assembly("zxing.dll.z5");
            }
            else if (dll_name == "taglib-sharp")
            {
                return F_Load_assembly("taglib-sharp.dll.z5");
            }
            else if (dll_name == "Microsoft.WindowsAPICodePack.Shell")
            {
                return F_Load_assembly("Microsoft.WindowsAPICodePack.Shell.dll.z5");
            }
            return null;
        }

        /// <summary>
        /// Returns the first IPv4 address bound to the adapter whose normalized Id matches
        /// str_guid_hotspot, or "" if there is no match, no IPv4 address or an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string F_get_hostednet_ip()
        {
            try
            {
                NetworkInterface[] _nets = NetworkInterface.GetAllNetworkInterfaces();//lista todos os adptadores de rede
                foreach (NetworkInterface _net in _nets)
                {
                    // Id is a GUID wrapped in braces; it is stripped and lowercased so it can
                    // match str_guid_hotspot, which must be stored in that same form.
                    string str_id = _net.Id;
                    //a propriedade NetworkInterface.Id retorna como se fosse guid
                    //entretanto ela coloca chaves e pontos a mais, que nao necessário
                    if (str_id.IndexOf("}") != -1) { str_id = str_id.Replace("}", ""); }
                    if (str_id.IndexOf("{") != -1) { str_id = str_id.Replace("{", ""); }
                    str_id = str_id.ToLower(); // deixando as letras minusculas

                    if (str_id == str_guid_hotspot)
                    { //se o id do adaptador for o mesmo da hotspot retora o ip da rede
                        IPInterfaceProperties depro_hotspot_net = _net.GetIPProperties(); // pota do adptador de rede
                        foreach (UnicastIPAddressInformation address_hotspot_net in depro_hotspot_net.UnicastAddresses)
                        { // lista os ips da porta do adptador de rede
                            if (address_hotspot_net.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                            { //ipv4 da rede
                                return address_hotspot_net.Address.ToString();
                            }
                        }
                        // The matching adapter has been found but holds no IPv4 address, so the
                        // search stops and the method falls through to return "".
                        break; // caso chegue aqui é por que a rede nao esta ativa
                    }
                } // fim do foreach
            } // fim do try
            catch (Exception ex)
            {
                Analytics.F_send_exception("@#(8165--form1--F_get_hostednet_ip)", ex);
            }
            return "";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string F_get_read_path(string path)
        {//retira assinatura de path do tipo url + esta nao precisa se drag drop
            path = path.Replace("file:///", "");// retira a referencia url
            path = path.Replace("file://", ""); // retira a referencia url
            path = path.Replace("file:/", "");  // retira a referencia url
            path = path.Replace("http://", ""); // retira a referencia url
            path = path.Replace("https://", ""); // retira a referencia url
            path = path.Replace("/", @"\");
            return path;
        }



        /// <summary>
        /// Handles WLAN API notifications for both the hosted network and the ACM source. UI work
        /// such as restarting the server, updating the peer count and redrawing lists is posted
        /// with BeginInvoke rather than run here. Each handled case acts only on flags the form set
        /// before, and clears each flag before acting on it so a repeated notification does
        /// nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void F_w_process_notification(ref WlanHostedNetwork.WLAN_NOTIFICATION_DATA notification_data, IntPtr context) //conheida como callback
        {
            try
            {
                if (notification_data.notificationSource == WlanHostedNetwork.WLAN_NOTIFICATION_SOURCE.WLAN_NOTIFICATION_SOURCE_HNWK)
                {//inicio de hotspot
                    if (notification_data.notificationCode == (long)WlanHostedNetwork.WLAN_HOSTED_NETWORK_NOTIFICATION_CODE.wlan_hosted_network_state_change) // mudanca de estado
                    {
                        WlanHostedNetwork.WLAN_HOSTED_NETWORK_STATE_CHANGE state_change = ((WlanHostedNetwork.WLAN_HOSTED_NETWORK_STATE_CHANGE)System.Runtime.InteropServices.Marshal.PtrToStructure(notification_data.dataPtr, typeof(WlanHostedNetwork.WLAN_HOSTED_NETWORK_STATE_CHANGE)));
                        if (state_change.NewState == WlanHostedNetwork.WLAN_HOSTED_NETWORK_STATE.wlan_hosted_network_idle)//desligado
                        {
                            // The server restarts only when an idle state follows a network this
                            // form marked as created. Clearing the flag first stops a second idle
                            // notification from restarting it again.
                            if (b_network_created == true)
                            {
                                b_network_created = false;
                                this.BeginInvoke(new Action(StartServerAsync));
                            }
                        }

                        // Every hosted-network state change refreshes the web server link (mode 2)
                        // and the QR code, whatever the new state is.
                        if (WebServer.b_started) { webServer.F_set_ip_link(2); }

                        qr_code.F_update_qr_code();
                    }
                    else if (notification_data.notificationCode == (long)WlanHostedNetwork.WLAN_HOSTED_NETWORK_NOTIFICATION_CODE.wlan_hosted_network_peer_state_change) // peer na rede
                    {
                        int flags = 0;
                        int num_peer = 0;
                        // The notification does not carry the peer count, so the count is queried
                        // from the hosted network, and the value read is captured by the posted
                        // lambda.
                        WlanHostedNetwork.F_w_query_hotspot_status(h_wifi_h, ref flags, ref num_peer);

                        this.BeginInvoke(new Action(() => UpdatePeerCount(num_peer)));
                    }
                }
                else if (notification_data.notificationSource == WlanHostedNetwork.WLAN_NOTIFICATION_SOURCE.WLAN_NOTIFICATION_SOURCE_ACM) //escopo das redes disponiveis no radio
                {
                    if (notification_data.notificationCode == (long)WlanHostedNetwork.WLAN_NOTIFICATION_ACM.wlan_notification_acm_scan_complete)//radio escanaenado
                    {
                        
                        // Scan results are handled only for scans this form requested; other scans
                        // on the radio are ignored.
                        if (b_scan_by_evrilio == true)
                        {
                            
                            
                            b_scan_by_evrilio = false;
                            IntPtr nNetworks = new IntPtr();
                            uint status = Wlanapi.WlanGetAvailableNetworkList(h_wifi_h, ref wifi_guid, Wlanapi.WLAN_AVAILABLE_NETWORK_INCLUDE_ALL_ADHOC_PROFILES, IntPtr.Zero, ref nNetworks);
                            // If the network list cannot be read, an error tip is shown, the
                            // search animation worker is stopped and nothing further is done.
                            if (status != 0) { F_show_tooltip(rss_lang.GetString("error") + rss_lang.GetString("23"), 5000); 
                            if (this.bgw_gif_btt_search.IsBusy) { this.bgw_gif_btt_search.CancelAsync(); } return; }
                            Wlanapi.WLAN_AVAILABLE_NETWORK_LIST nNetworkList = new Wlanapi.WLAN_AVAILABLE_NETWORK_LIST(nNetworks);
                            // The native list is freed here; the managed copy in nNetworkList is
                            // what the code below reads.
                            Wlanapi.WlanFreeMemory(nNetworks);
                            // This exits early only when there are no WLAN networks and both
                            // discovery lists are empty.
                            if (nNetworkList.dwNumberOfItems < 1 && deviceDiscover.list_peerInfo.Count < 1 && deviceDiscover.list_web_sharing.Count < 1) 
                            {
                                // The peer count is read again after a full memory barrier, so a
                                // peer added by another thread since the first check lets
                                // processing go on.
                                Thread.MemoryBarrier();
                                if (deviceDiscover.list_peerInfo.Count < 1)
                                {
                                    F_show_tooltip(rss_lang.GetString("error") + rss_lang.GetString("no_network_found"), 5000);
                                    if (this.bgw_gif_btt_search.IsBusy) { this.bgw_gif_btt_search.CancelAsync(); }
                                    return;
                                }
                            }

                            List<Wlanapi.WLAN_AVAILABLE_NETWORK> netWorks = new List<Wlanapi.WLAN_AVAILABLE_NETWORK>();
                            List<string> list_controle_redundacia = new List<string>();

                            // Keeps one entry per SSID, and only for secured networks whose SSID
                            // starts with "TTL-" or "TTF-". When an SSID appears more than once,
                            // the first entry kept is the one used.
                            for (int i = 0; i < nNetworkList.dwNumberOfItems; i++)
                            {
                                if (list_controle_redundacia.Contains(nNetworkList.wlanAvailableNetwork[i].dot11Ssid.ucSSID) == false)
                                {
                                    if (nNetworkList.wlanAvailableNetwork[i].bSecurityEnabled == true) 
                                    {
                                         
                                        if (nNetworkList.wlanAvailableNetwork[i].dot11Ssid.ucSSID.StartsWith("TTL-") ||
                                            nNetworkList.wlanAvailableNetwork[i].dot11Ssid.ucSSID.StartsWith("TTF-"))
                                         {
                                            list_controle_redundacia.Add(nNetworkList.wlanAvailableNetwork[i].dot11Ssid.ucSSID);
                                            netWorks.Add(nNetworkList.wlanAvailableNetwork[i]); 
                                         }
                                    }
                                }
                            }
                            // The filtered list goes to the UI when it has any entry or when any
                            // discovered peers or web shares exist; otherwise a no-network tip is
                            // shown.
                            if (netWorks.Count > 0 || deviceDiscover.list_peerInfo.Count > 0 || deviceDiscover.list_web_sharing.Count > 0)
                            {
                                this.BeginInvoke(new Action(() => RefreshPeersAndLayout(netWorks)));
                            }
                            else if (deviceDiscover.list_peerInfo.Count > 0)
                            {
                                this.BeginInvoke(new Action(() => RefreshPeerOnlyLayout(netWorks)));
                            }
                            else
                            {
                                F_show_tooltip(rss_lang.GetString("error") + rss_lang.GetString("no_network_found"), 5000); 
                            }
                           // However the scan result is handled, the search animation worker is
                           // stopped once it finishes.
                           if (this.bgw_gif_btt_search.IsBusy) { this.bgw_gif_btt_search.CancelAsync(); }
                        }
                    }
                    else if (notification_data.notificationCode == (long)WlanHostedNetwork.WLAN_NOTIFICATION_ACM.wlan_notification_acm_scan_fail)//falha ao scanear
                    {
                        
                        // As with a completed scan, a failed scan is reported only when this form
                        // started it.
                        if (b_scan_by_evrilio == true)
                        {
                            if (this.bgw_gif_btt_search.IsBusy) { this.bgw_gif_btt_search.CancelAsync(); }
                            b_scan_by_evrilio = false;
                            F_show_tooltip(rss_lang.GetString("error") + rss_lang.GetString("error_scan"), 5000); 
                        }
                    }
                    else if (notification_data.notificationCode == (long)WlanHostedNetwork.WLAN_NOTIFICATION_ACM.wlan_notification_acm_connection_attempt_fail)//falha ao conectar
                    {
                        
                        // A failed or completed connection attempt ends the connecting animation
                        // worker, if it is running.
                        if (GifWorker.IsBusy) { GifWorker.CancelAsync(); }
                    }
                    else if (notification_data.notificationCode == (long)WlanHostedNetwork.WLAN_NOTIFICATION_ACM.wlan_notification_acm_connection_complete)//sucesso na conexao
                    {
                        
                        if (GifWorker.IsBusy) { GifWorker.CancelAsync(); }
                    }
                    else if (notification_data.notificationCode == (long)WlanHostedNetwork.WLAN_NOTIFICATION_ACM.wlan_notification_acm_disconnected)//desconectado da rede
                    {
                        // Both disconnecting and connecting refresh the web server link (mode 1)
                        // and the QR code.
                        if (WebServer.b_started)
                        {
                            webServer.F_set_ip_link(1);
                        }
                        qr_code.F_update_qr_code();
                    }
                    else if (notification_data.notificationCode == (long)WlanHostedNetwork.WLAN_NOTIFICATION_ACM.wlan_notification_acm_connected)//conectado
                    {
                        if (WebServer.b_started)
                        {
                            webServer.F_set_ip_link(1);
                        }
                        qr_code.F_update_qr_code();

                        // The extra work below runs only for a connection this form started, and
                        // the flag is cleared so it runs once.
                        if (b_connection_initiate_by_evrilio)
                        {
                            b_connection_initiate_by_evrilio = false;
                            
                            Wlanapi.WLAN_INTERFACE_STATE T_state1 = Wlanapi.F_get_State(h_wifi_h, wifi_guid);
                            // Associating and authenticating count as progress alongside
                            // connected, so any of these three continues the connection in the
                            // background.
                            if (T_state1 == Wlanapi.WLAN_INTERFACE_STATE.wlan_interface_state_connected     ||
                                T_state1 == Wlanapi.WLAN_INTERFACE_STATE.wlan_interface_state_associating   ||
                                T_state1 == Wlanapi.WLAN_INTERFACE_STATE.wlan_interface_state_authenticating)
                            {
                                                              
                                this.BeginInvoke(new Action(ConnectInBackground));
                            }
                            else
                            {
                                                                
                                if (GifWorker.IsBusy) { GifWorker.CancelAsync(); }
                                if (Wlanapi.F_check_profile_existe(h_wifi_h, wifi_guid, str_ssid))
                                {//deleta perfil do device para evitar reconexões indesejaveis
                                    // In the WLAN API a return of 0 means success, so this tip
                                    // appears when the stored profile has been deleted.
                                    if (Wlanapi.WlanDeleteProfile(h_wifi_h, ref wifi_guid, str_ssid, IntPtr.Zero) == 0) 
                                    {
                                        F_show_tooltip(rss_lang.GetString("error") + rss_lang.GetString("forget_network"), 10000); 
                                    }
                                }
                                else
                                {
                                    
                                    // Without a profile, the join is retried with the last
                                    // password; int_attempt_op is raised before each call, so there
                                    // are at most four retries before the counter resets and a
                                    // wrong-password tip is shown.
                                    if (qr_code.int_attempt_op <= 3)
                                    {                                                    
                                        // The counter is raised inside the call's argument list
                                        // before the call is made, so F_qr_connect_ssid receives
                                        // the new value.
                                        F_qr_connect_ssid(str_ssid, qr_code.int_attempt_op += 1, str_last_connect_password);                                                      
                                    }
                                    else
                                    {
                                        qr_code.int_attempt_op = 0;
                                        F_show_tooltip(rss_lang.GetString("error") + rss_lang.GetString("invalid_password_q"), 10000);
                                    }
                                }
						    }
						}											
					}
				}
			}
			catch (InvalidOperationException)
			{
			}
			catch (Exception ex)
			{ 
				// InvalidOperationException is ignored without a report, as when BeginInvoke is
				// called on a form whose handle does not exist yet or has been destroyed. Every
				// other exception is reported.
				Analytics.F_send_exception("3200", ex);
			}

		}//fim de f_w_notidication	

		/// <summary>
		/// Shows progress from 0 to 100 on the taskbar button. When called off the UI thread, it
		/// posts itself back through a dlg_int_bool delegate with the same arguments.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void F_progress_taskbar(int value, bool first_time)
		{
			try
			{ 
				if (this.InvokeRequired)
				{
					dlg_int_bool F_taskbar_status_progress = new dlg_int_bool(F_progress_taskbar);
					this.BeginInvoke(F_taskbar_status_progress, new object[] { value, first_time}); //envio multiplo de parametros
				}
				else
				{
					TaskbarManager tb = TaskbarManager.Instance;
					if (value != 100)
					{
						// The state is set to Normal only on the first call of a run; later calls
						// change only the value.
						if (first_time == true)
						{
							tb.SetProgressState(TaskbarProgressBarState.Normal);
						}
						tb.SetProgressValue(value, 100);                    
					}
					else
					{
						// A value of exactly 100 ends the run: the bar goes back to 0 and is
						// hidden, so a completed transfer leaves no bar behind.
						tb.SetProgressValue(0, 100); 
						tb.SetProgressState(TaskbarProgressBarState.NoProgress); 
					}                                    
				}
			}
			catch (Exception ex)
			{ 
				Analytics.F_send_exception("4430", ex);
			} 
		}

		/// <summary>
		/// Applies one color to the form, to a fixed set of labels and buttons, to the chat tab
		/// pages, and to chosen child controls. The same color goes to both background and
		/// foreground on the form itself, on flp_friends and on each tab page.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void F_Set_Color(Color color)
		{
			try{           
				this.BackColor = color;
				this.ForeColor = color;
				lbl_server_ip.ForeColor = color;
				lbl_escolhe_rede.ForeColor = color;
				lbl_num_peer.ForeColor = color;
				lbl_start.ForeColor = color;
				btt_find_peer.BackColor = color;
				flp_friends.BackColor = color;
				flp_friends.ForeColor = color;
				btt_start.BackColor = color;
				btt_start_new.BackColor = color;
				btt_search_rede.BackColor = color;
				btt_view_pass.BackColor = color;
				btt_start_webserver.ForeColor = color;
				btt_start_webserver.FlatAppearance.BorderColor = color;
				btt_stt_change_name.BackColor = color;
				btt_update_net_list.BackColor = color;
				

				//cores das paginas da messageria
				foreach (TabPage tab_page in this.tbc_chat.TabPages)
				{
					tab_page.BackColor = color;
					tab_page.ForeColor = color;
					foreach (Control con in tab_page.Controls)
					{
						// Inside each chat tab, only controls whose Name contains "rc_" are
						// recolored.
						if (con.Name.Contains("rc_"))
						{
							con.ForeColor = color;
						}
					}
				}


				//cores das conexoes
				foreach (Control con in flp_friends.Controls)
				{
					// In the connections panel, only controls whose Tag reads "1" are recolored.
					if (con.Tag.ToString() == "1")
					{
						con.ForeColor = color;
					}
				}
			}
			catch (Exception ex)
			{
				// If any step fails, a tip is shown and the error is reported. Controls already
				// recolored before the failure keep the new color.
				F_show_tooltip(rss_lang.GetString("color"), 5000);
				Analytics.F_send_exception("5450", ex);
			}
		}
	#endregion

	#region funcoes resource manager
		/// <summary>
		/// Builds a ResourceManager for the language resource named from lang with its underscores
		/// removed. For example, "pt_BR" gives base name
		/// "FileTransfer.rss_languages.rss_lang_ptBR". The constructor does not check that the
		/// resource exists; a missing one shows up later, when GetString is called.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ResourceManager F_get_rss_lang(string lang)//retora linguagem para string em aquivo .resx
		{            
			try
			{ 
				lang = lang.Replace("_", "");
				Assembly _asm = Assembly.GetExecutingAssembly();
				return new ResourceManager("FileTransfer.rss_languages.rss_lang_" + lang, _asm);
			}
			catch 
			{
				// An exception here, such as lang being null, gives null without a report.
				return null;
			}
		}
	#endregion
	
	}//fim Form1
}

/*
 * Scans camera frames for QR codes that describe a Wi-Fi network and peer address, connects to
 * what they name, and builds such a code for this machine's own networks. F_prepare_scan shows the
 * scan panel, then F_scan builds a DirectShow graph on the first camera and starts a 200 ms timer.
 * Each tick decodes the current frame with ZXing, parses the text into network name, IP or link,
 * and key, and hands them to F_connect_qr on a worker task. F_stop_scan stops the timer and the
 * graph and releases the COM interfaces held in shared fields. F_update_qr_code writes the hotspot
 * and connected network in the same "?" text format and renders it into the form's picture box.
 */
using Microsoft.Win32;
using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing;
using System.Threading.Tasks;
using System.Threading;
using DirectShowLib;
using System.Net.NetworkInformation;
using ZXing;
using ZXing.QrCode;
using ZXing.QrCode.Internal;
using ZXing.Common;
using System.Linq;

namespace FileTransfer
{
    class Qr_code
    {
        /// <summary>
        /// Written only by F_connect_qr, just before it asks the form to join a DIRECT or DESKTOP
        /// network.
        /// </summary>
        public string str_ip_to_connect = "";
        public int int_attempt_op;

        private Form1 form_app;

        /// <summary>
        /// The video, control, builder and window interfaces are all set from the same FilterGraph
        /// object in F_scan, and ReleaseInterfaces nulls four of them.
        /// </summary>
        private IBasicVideo ibasicVideo;
        private BarcodeReader barcodeReader;
        /// <summary>
        /// A Windows Forms timer raises Tick on the form's UI thread, so ticks never overlap each
        /// other or the form's own handlers.
        /// </summary>
        private System.Windows.Forms.Timer Scan_bitmap;
        private IMediaControl mediaControl;
        private IGraphBuilder graphBuilder;
        private ICaptureGraphBuilder2 captureGraphBuilder;
        private IVideoWindow videoWindow;
        /// <summary>
        /// Set true only once the graph is running, and false at the start of F_stop_scan.
        /// </summary>
        public bool b_is_scanning;

        public Qr_code(Form1 form_app)
        {
            this.form_app = form_app;

            this.Scan_bitmap = new System.Windows.Forms.Timer();
            this.Scan_bitmap.Tick += new System.EventHandler(Scan_bitmap_Tick);
            // At 200 ms the reader tries about five frames per second.
            this.Scan_bitmap.Interval = 200;
            barcodeReader = new BarcodeReader();
        }

        public void F_prepare_scan()
        {
            if (form_app.InvokeRequired)
            {
                // BeginInvoke queues the call on the UI thread and returns at once, so the panel
                // appears after this method has returned.
                form_app.BeginInvoke(new Action(delegate { this.F_prepare_scan(); }));
                return;
            }

            form_app.F_prepare_pnl_scan_wifi_result(); 
            

            form_app.pnl_scan_wifi_result.type = 2;
            form_app.F_show_panel(true);
        }

        public void F_stop_scan()
        {
            // Errors are swallowed so F_scan's catch can call this on a graph that was only partly
            // built.
            try
            {
                b_is_scanning = false;
                if (this.Scan_bitmap.Enabled)
                {
                    Scan_bitmap.Stop();
                }
                // mediaControl is null when no scan was started or the interfaces were already
                // released.
                if (mediaControl != null)
                {
                    //then stop the cap
                    mediaControl.StopWhenReady();
                }

                // Releasing nulls the fields, so a second call to F_stop_scan skips StopWhenReady.
                ReleaseInterfaces();

            }
            catch (Exception ex) { }


            return;

        }

        /// <summary>
        /// Builds the capture graph of the first video input device, shows its preview in the
        /// panel and starts reading frames. False when there is no camera or the graph fails.
        /// </summary>
        public bool F_scan(Form1.Pnl_transparent pnl)
        {
            try
            {
                DsDevice[] devices = DsDevice.GetDevicesOfCat(FilterCategory.VideoInputDevice);
                // With no camera the method returns before any field is touched.
                if (devices.Length == 0)
                    return false;

                FilterGraph graph = new FilterGraph();
                graphBuilder = graph;
                mediaControl = graph;
                videoWindow = graph;
                ibasicVideo = graph;
                captureGraphBuilder = new CaptureGraphBuilder2();
                // The capture builder must be attached to the graph before it can render a stream
                // into it.
                captureGraphBuilder.SetFiltergraph(graphBuilder);

                IBaseFilter source;
                // Only the first enumerated video device is used.
                graphBuilder.AddSourceFilterForMoniker(devices[0], out source);
                captureGraphBuilder.RenderStream(source);

                // The preview window becomes a child of the panel, so it draws inside the panel's
                // area.
                videoWindow.put_Owner(pnl.Handle);
                videoWindow.put_Visible(OABool.True);
                mediaControl.Run();

                b_is_scanning = true;
                // The timer starts only after Run, so the first tick reads from a running graph.
                Scan_bitmap.Start();
                return true;
            }
            catch (Exception ex)
            {
                // Releases whatever part of the graph was created before the failure.
                F_stop_scan();
                return false;
            }
        }

        private void Scan_bitmap_Tick(Object sender, EventArgs e)
        {
            try
            {
                //we have the bit map!!
                Int32 Size = 0;
                // Called first with a null buffer, GetCurrentImage only reports the bytes needed;
                // the second call fills the allocated block with a header followed by the pixels.
                ibasicVideo.GetCurrentImage(ref Size, IntPtr.Zero);
                IntPtr mappedImageIntPtr = Marshal.AllocHGlobal(Size);
                ibasicVideo.GetCurrentImage(ref Size, mappedImageIntPtr);
                BitmapInfoHeader BIH = new BitmapInfoHeader();

                Marshal.PtrToStructure(mappedImageIntPtr, BIH);

                Bitmap latest_capture_bmp = null;

                // For a 640x480 frame with ImageSize 1228800, stride is 1228800 / 480 = 2560
                // bytes, 640 pixels of 4 bytes.
                if (BIH.Height > 0)
                {
                    //this is how we know a frame was caught
                    int stride = BIH.ImageSize / BIH.Height;
                    // The bitmap wraps the unmanaged buffer in place, from the pixel data that
                    // follows the header. The block is freed once the frame is decoded.
                    latest_capture_bmp = new Bitmap(BIH.Width, BIH.Height, stride, PixelFormat.Format32bppRgb, mappedImageIntPtr + BIH.Size);
                }
                if (latest_capture_bmp != null)
                {
                    Result result = barcodeReader.Decode(latest_capture_bmp);
                    if (result != null)
                    {
                        // Acts only while the timer is still running.
                        if (this.Scan_bitmap.Enabled)
                        {
                            //success!
                            form_app.F_play_sound("key_found");

                            form_app.Analytics.F_Track_event("class_qr_code", "action_qr_read", "sucess", null);

                            // Stopping the timer and pausing the graph freeze the preview on the
                            // frame that was decoded.
                            Scan_bitmap.Stop();
                            mediaControl.Pause();
                            form_app.F_show_panel(false);


                            string str = result.Text;

                            // A leading "?" marks the text written by F_handle_update_qr_code:
                            // segments split by "|", each "SSID\nIP\n\rKEY\n".
                            if (str.StartsWith("?"))
                            {
                                //remove the first char
                                str = str.Substring(1);
                                string[] l_str = str.Split('|');
                                foreach (string s in l_str)
                                {
                                    int i_ssid = s.IndexOf("\n");
                                    int i_ip = s.IndexOf("\n\r");

                                    string str_rede = s.Substring(0, i_ssid);
                                    // An empty IP, as in "Net\n\n\r", puts "\n\r" at 4, so the
                                    // length is 0 and str_ip is "".
                                    string str_ip = s.Substring(i_ssid + 1, i_ip - i_ssid - 1);
                                    string password = "";

                                    try
                                    {
                                        // The key sits between the "\r" at i_ip+1 and the next
                                        // "\n". With no trailing "\n", IndexOf returns -1,
                                        // Substring throws, and the key stays empty.
                                        password = s.Substring(i_ip + 2, s.IndexOf("\n", i_ip + 2) - i_ip - 2);
                                    }
                                    catch (Exception ex) { }

                                    //we need to update the form! use a different thread
                                    Task.Factory.StartNew(() => this.F_connect_qr(str_ip, str_rede, password));
                                    // Only the first segment is used; the writer puts the hotspot
                                    // first when it is active.
                                    break;
                                }
                            }
                            else if (str.StartsWith("http"))
                            {
                                //get qr that wants to download the file
                                string str_url;
                                string str_rede;
                                string password;

                                int i_pos;

                                // A URL with no "\n" is the whole text, and names no network.
                                i_pos = str.IndexOf("\n");
                                str_url = i_pos < 0 ? str : str.Substring(0, i_pos);
                                str_rede = "";
                                password = "";

                                // A bare link leaves the SSID empty. Otherwise the SSID runs to
                                // "\n\r", and the key from after it to the next "\n".
                                if (!str.Contains("\n"))
                                {
                                    // Here str_url is the whole text, so this substring starts at
                                    // its end and yields "".
                                    str_rede = str.Substring(str_url.Length);
                                }
                                else
                                {
                                    // Searching from i_pos finds the "\n\r" after the SSID, so the
                                    // URL's own "\n" is not taken as the end.
                                    int nextpos = str.IndexOf("\n\r", i_pos);
                                    str_rede = str.Substring(i_pos + 1, nextpos - i_pos - 1);
                                    password = str.Substring(nextpos + 2, str.IndexOf("\n", nextpos + 2) - nextpos - 2);
                                }

                                //we need to update the form! use a different thread
                                Task.Factory.StartNew(() => this.F_connect_qr(str_url, str_rede, password));
                            }

                            // Tracked once per decoded code, whether the text matched either
                            // format or not.
                            form_app.Analytics.F_Track_event("class_qr_code", "action_qr_read", "result", null);
                        }
                    }
                    // The bitmap is disposed before the buffer it wraps is freed.
                    latest_capture_bmp.Dispose();
                }
                Marshal.FreeHGlobal(mappedImageIntPtr);
            }
            catch (System.Exception ex)
            {
                //pass
            }

            return;


        }

        /// <summary>
        /// Static, so it is also used outside a scan; it returns false for null or empty text or
        /// when encoding or display throws.
        /// </summary>
        public static Boolean F_generate_qr_code(String str, PictureBox ptb)
        {
            try
            {
                if (str == null || str == "")
                {
                    return false;
                }

                //compatible with win10
                //https://stackoverflow.com/questions/54788433/packing-zxing-net-with-my-application

                var barcodeWriter = new BarcodeWriter
                {
                    Format = BarcodeFormat.QR_CODE,
                    Options = new ZXing.Common.EncodingOptions
                    {
                        Height = ptb.Height,
                        Width = ptb.Width,
                        Margin = 0
                    }
                };


                // A 32bpp copy of the writer's bitmap: Mono's PictureBox does not paint a 24bpp one.
                var result = new Bitmap(barcodeWriter.Write(str));
                // The picture box is updated directly on its own thread and through Invoke from a
                // worker.
                if (!ptb.InvokeRequired)
                {
                    //no need to invoke
                    ptb.Visible = true;
                    ptb.Image = result;
                }
                else
                {
                    // Invoke blocks the worker until the UI thread has set the image.
                    ptb.Invoke((Action)delegate
                    {
                        ptb.Visible = true;
                        ptb.Image = result;
                    });
                }

                return true;
            }
            catch (System.Exception ex)
            {
                return false;
            }

        }

        private void ReleaseInterfaces()
        {
            try
            {
                // The window is hidden and detached from the panel before the graph is released.
                if (videoWindow != null)
                {

                    // you should always remove the video window before disposing the control
                    videoWindow.put_Visible(OABool.False);
                    videoWindow.put_Owner(IntPtr.Zero);
                }



                // ReleaseComObject throws on null, so when no scan ran the catch ends the method
                // here; each released field is then set to null.
                Marshal.ReleaseComObject(mediaControl);
                mediaControl = null;

                Marshal.ReleaseComObject(videoWindow);
                videoWindow = null;

                Marshal.ReleaseComObject(graphBuilder);
                graphBuilder = null;

                Marshal.ReleaseComObject(captureGraphBuilder);
                captureGraphBuilder = null;
            }
            catch (System.Exception ex)
            {
            }


        }

        /// <summary>
        /// Runs on a worker task started from the scan tick; message boxes shown here are raised
        /// from that thread.
        /// </summary>
        private void F_connect_qr(string str_ip, string str_rede, string password)
        {
            try
            {
                Thread.Sleep(1000);

                bool b_show_msg = true;

                int i_ap_status = 0;
                int i_ap_error = 0;

                WlanHostedNetwork.F_w_query_hotspot_status(form_app.h_wifi_h, ref i_ap_status, ref i_ap_error);
                // With the hotspot active, a code naming the hotspot's own SSID needs no join.
                if (i_ap_status == (int)WlanHostedNetwork.WLAN_HOSTED_NETWORK_STATE.wlan_hosted_network_active)
                {
                    //if we are connected to this hotspost, nothing to do
                    form_app.F_get_hostednet_ip();
                    string str_current_ssid = "";
                    int i_channel = 0;

                    WlanHostedNetwork.F_w_get_ssid(form_app.h_wifi_h, ref str_current_ssid, ref i_channel);

                    if (str_current_ssid == str_rede)
                    {
                        // A value starting with "http" came from the link format and is opened in
                        // the browser instead of connecting a peer.
                        if (!str_ip.StartsWith("http"))
                        {
                            form_app.F_connect_peer(str_ip);
                        }
                        else
                        {
                            //open the link
                            form_app.F_open_browser(str_ip);
                        }

                        return;
                    }
                }

                //nothing connected! connect to normal network
                string str_connected_ap = Wlanapi.F_get_connect_SSID(form_app.h_wifi_h, form_app.wifi_guid);
                // An empty name means the wireless adapter is not connected.
                if (str_connected_ap != "")
                {
                    if (str_connected_ap == str_rede)
                    {
                        if (!str_ip.StartsWith("http"))
                        {
                            // An empty IP in the code means the peer is the gateway of the shared
                            // network, as in the text "Home\n\n\r".
                            if (str_ip == "")
                            {
                                //is the gateway ip of the wireless connection!
                                str_ip = Wlanapi.F_get_AP_IP();
                            }
                            form_app.F_connect_peer(str_ip);
                        }
                        else
                        {
                            //open the link
                            form_app.F_open_browser(str_ip);
                        }

                        return;
                    }
                }



                // SSIDs starting with these prefixes are joined automatically. str_ip_to_connect
                // and int_attempt_op are left for the join flow to pick up.
                if (str_rede.StartsWith("DIRECT") || str_rede.StartsWith("DESKTOP"))
                {
                    int_attempt_op = 0;
                    str_ip_to_connect = str_ip;
                    // The second argument is 0, matching the attempt counter just reset.
                    form_app.F_qr_connect_ssid(str_rede, 0, password);
                    return;
                }


                // An empty SSID with no match above shows the "qr_in_net" message and stops.
                if (str_rede == "")
                {
                    //show network found
                    System.Windows.Forms.MessageBox.Show(form_app.rss_lang.GetString("qr_in_net"));

                    return;
                }

                if (b_show_msg)
                {

                    // Any other unmatched network gets the "qr_is_net" message with the SSID
                    // filled in.
                    System.Windows.Forms.MessageBox.Show(string.Format(form_app.rss_lang.GetString("qr_is_net"), str_rede));

                }
            }
            catch (Exception ex)
            {
                // Failures are reported to analytics instead of reaching the caller.
                form_app.Analytics.F_send_exception("qr_f_connect_qr",ex);

            }
        }

        public void F_update_qr_code()
        {
            // Runs on a worker task; the picture box is reached through Invoke.
            Task.Factory.StartNew(() => this.F_handle_update_qr_code());
        }


        private void F_handle_update_qr_code()
        {
            form_app.F_try_remove_peers();

            // The "?" prefix marks the format the scanner parses; a length above 1 means a segment
            // was already written.
            string str_generate_qr="?";


            // Qr scan for joining a hotspot.
            // must contain SSID, password and ip
            // Start with ?
            bool b_show_qr = false;
            int i_ap_status = 0;
            int i_ap_error = 0;
            WlanHostedNetwork.F_w_query_hotspot_status(form_app.h_wifi_h, ref i_ap_status, ref i_ap_error);
            if (i_ap_status == (int)WlanHostedNetwork.WLAN_HOSTED_NETWORK_STATE.wlan_hosted_network_active)
            {
                b_show_qr = true;
                if (str_generate_qr.Length > 1)
                {
                    //add a new hotspot in the qr!

                    str_generate_qr = str_generate_qr + "|";
                }

                string str_ssid = "";
                int channel = 0;
                WlanHostedNetwork.F_w_get_ssid(form_app.h_wifi_h, ref str_ssid, ref channel);
                str_generate_qr = str_generate_qr + str_ssid + "\n";
                string str_ip = form_app.F_get_hostednet_ip();
                // Only an address in the 192.168.137. range is written; otherwise the IP field
                // stays empty.
                if (str_ip.StartsWith("192.168.137."))
                {
                    str_generate_qr = str_generate_qr + str_ip;
                }

                // "\n\r" ends the IP field; the scanner finds the IP's end by this pair.
                str_generate_qr = str_generate_qr + "\n\r";

                // Without this setting the hotspot segment ends at "\n\r", and the scanner leaves
                // the key empty.
                if (Properties.Settings.Default.adv_segurity)
                {
                    //add the password only if adv_segurity is on
                    string str_password = "";

                    WlanHostedNetwork.F_w_GetHotspotKey(form_app.h_wifi_h, ref str_password);

                    str_generate_qr = str_generate_qr + str_password + "\n";

                }
            }
            
            string str_ssid_connected = Wlanapi.F_get_connect_SSID(form_app.h_wifi_h, form_app.wifi_guid);
            string str_ip_current = "";
            if (str_ssid_connected != "")
            {
                b_show_qr = true;

                if (str_generate_qr.Length > 1)
                {
                    //add a new hotspot in the qr!

                    str_generate_qr = str_generate_qr + "|";
                }

                str_ip_current = form_app.F_get_wireless_ip();

                str_generate_qr = str_generate_qr + str_ssid_connected
                    + "\n" + str_ip_current
                    + "\n\r";
            }


            // The code is shown when the hotspot is active or a network is connected.
            if (b_show_qr)
            {
                F_generate_qr_code(str_generate_qr, form_app.ptb_qr_hotspot);
            }
            else
            {
                // With neither, the picture box is hidden on the UI thread.
                form_app.Invoke((Action)delegate
                {
                    form_app.ptb_qr_hotspot.Visible = false;
                });

            }
        }



    }
}

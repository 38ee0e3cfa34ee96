/*
 * Runs a small HTTP server on a raw TCP socket, so other devices on the local network can browse,
 * stream and download the files shared from this PC, and can upload files to it. F_update_request
 * scans the shared paths into shared_files and the per-kind lists, renders them as HTML and caches
 * the whole reply, header included, in str_response. F_start_web_server binds a port, builds that
 * page, refreshes the link and QR panels through F_set_ip_link, then accepts connections and
 * serves each on its own long-running task. GET requests are routed by path prefix to
 * F_serve_file, which resolves public names through shared_files; PUT requests stream an upload
 * into a folder the user picks. F_stop_web_Server closes the listener, which ends the accept loop,
 * and empties the shared names, markup and counts so the next build starts from nothing. The
 * static b_started flag is read by every connection task, and window updates go through Invoke or
 * BeginInvoke on the form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Web;
using Microsoft.Win32;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace FileTransfer
{
    /// <summary>
    /// Holds one server's state; port and b_started are static, so every instance shares them.
    /// </summary>
    public class WebServer
    {
        /// <summary>
        /// Listening socket. Closing it in F_stop_web_Server makes the blocked Accept throw, which
        /// clears b_started and ends the accept loop.
        /// </summary>
        public Socket listen_socket;
        /// <summary>
        /// UTC time text in "r" (RFC 1123) format, written into the Date and Last-Modified lines of
        /// every header. It is set at the end of each page build and stays empty until the first
        /// build.
        /// </summary>
        private string date;
        /// <summary>
        /// Main window: it supplies the localized strings, the network helpers and F_send_msg, and
        /// owns every control this class changes.
        /// </summary>
        private Form1 form_app;
        /// <summary>
        /// Localized text placed as the id attribute of the loading image in each audio and video
        /// entry.
        /// </summary>
        public string loading;
        /// <summary>
        /// Localized text inserted, exactly as stored, inside the error image tag of each audio and
        /// video entry.
        /// </summary>
        public string str_error;
        /// <summary>
        /// Language code written into the lang attribute of the page's html element.
        /// </summary>
        public string str_lang;
        /// <summary>
        /// Port the listener finally bound to. The links, QR codes and the stop broadcast all read
        /// it.
        /// </summary>
        public static int port;
        /// <summary>
        /// Set once the socket is bound and the first page is built. It is cleared by
        /// F_stop_web_Server or by a failing Accept, and connection tasks close their socket when
        /// they find it false.
        /// </summary>
        public static bool b_started = false;
        /// <summary>
        /// Kind codes returned by getFileIcon; F_update_request uses them to send each file to its
        /// own list and page section.
        /// </summary>
        public const short FILE_PICTURE = 0;
        public const short FILE_AUDIO = 1;
        public const short FILE_VIDEO = 2;
        public const short FILE_APPLICATION = 3;
        public const short FILE_TEXT = 4;
        public const short FILE_OTHER = 5;
        /// <summary>
        /// Number of page builds since the last start. At zero every scanned file is added without
        /// checking shared_files; after that only names not yet shared are added.
        /// </summary>
        private int num_update = 0;
        /// <summary>
        /// Upload decisions, one entry per client IP and transfer ID, so a batch of files asks the
        /// user only once for permission and a folder.
        /// </summary>
        private List<Cliente_upload> List_cliente_uploads = new List<Cliente_upload>();
        /// <summary>
        /// Items found by the current scan that are not yet rendered. Each F_get_* method renders
        /// its list and then empties it, so items are never rendered twice.
        /// </summary>
        public List<CustomModelAudio> viewItems_audio = new List<CustomModelAudio>();
        public List<CustomModelPicture> viewItems_picture = new List<CustomModelPicture>();
        /// <summary>
        /// Videos reuse the audio model; only name, path and size are filled.
        /// </summary>
        public List<CustomModelAudio> viewItems_video = new List<CustomModelAudio>();
        public List<CustomModelFile> viewItems_file = new List<CustomModelFile>();
        public List<CustomModelFile> viewItems_application = new List<CustomModelFile>();
        /// <summary>
        /// Maps the public name used in URLs (the file name, with "=name=" replaced by "_") to the
        /// full local path. Every request for a shared file, except embedded resources, is resolved
        /// here.
        /// </summary>
        public Dictionary<string, string> shared_files = new Dictionary<string, string>();
        /// <summary>
        /// Complete reply for "/", header and page together. It is rebuilt by F_update_request and
        /// sent unchanged to each GET of the root.
        /// </summary>
        private string str_response;
        /// <summary>
        /// Markup for each section, accumulated across builds. A build appends only the files that
        /// are new to it, and stop empties these strings.
        /// </summary>
        private string str_image = "";
        private string str_music = "";
        private string str_video = "";
        private string str_file = "";
        private string str_app = "";
        /// <summary>
        /// Item counts shown in the section headings. They are summed across builds and reset by
        /// stop.
        /// </summary>
        private int num_image;
        private int num_music;
        private int num_video;
        private int num_file;
        private int num_app;

        /// <summary>
        /// One client's upload decision for one transfer ID: the folder it chose, or a refusal. An
        /// empty path means no folder has been chosen yet.
        /// </summary>
        public class Cliente_upload
        {
            public string ip;
            public string transfer_id;
            public string path = "";
            /// <summary>
            /// Stays true until the user declines. A false entry makes every later request with the
            /// same IP and transfer ID close at once.
            /// </summary>
            public bool accept = true;
        }

        /// <summary>
        /// Display data for an audio or video entry. size and Artist are formatted text, path is
        /// the public name, and img is the cover part of the URL.
        /// </summary>
        public class CustomModelAudio
        {
            public string name;
            public string path;
            public string size;
            public string Artist;
            public string img;
        }


        /// <summary>
        /// Picture entry. name and path both hold the public name, which the page uses as the link
        /// and as the image source.
        /// </summary>
        public class CustomModelPicture
        {
            public string name;
            public string path;
            public string size;
        }


        /// <summary>
        /// Entry for applications and other files. length is the formatted size and img_type is a
        /// kind code from getFileIcon.
        /// </summary>
        public class CustomModelFile
        {
            public string name;
            public string length;
            public string path;
            public short img_type;
        }

        /// <summary>
        /// Reads the localized page strings and the language setting once, so every later page
        /// build reuses them.
        /// </summary>
        public WebServer(Form1 form)
        {
            form_app = form;
            loading = form_app.rss_lang.GetString("Cuba_Aguarde");
            str_error = form_app.rss_lang.GetString("WebServer_32");
            str_lang = Properties.Settings.Default.app_language;
            // Only the part before the hyphen is kept for the lang attribute, for example "pt-BR"
            // becomes "pt"; a code without a hyphen, such as "ja", is kept whole.
            str_lang = str_lang.Split('-')[0];
        }

        /// <summary>
        /// On the UI thread, where InvokeRequired is false, it reruns itself on a task; there
        /// InvokeRequired is true, so the socket close and the clearing run off the UI thread. Only
        /// a started server is stopped, so a second call does nothing.
        /// </summary>
        public void F_stop_web_Server()
        {
            if (!form_app.InvokeRequired)
            {
                Task.Factory.StartNew(new Action(delegate
                {
                    F_stop_web_Server();

                }));
            }
            else
            {
                try
                {
                    if (b_started)
                    {
                        // Forgetting the upload decisions means the next transfer after a restart
                        // asks for a folder again. Clearing shared_files means names shared before
                        // the stop are no longer served.
                        List_cliente_uploads.Clear();
                        // Closing the listener makes the pending Accept throw, so the accept task
                        // sets b_started to false and leaves its loop.
                        listen_socket.Close();
                        shared_files.Clear();
                        // Connection tasks still running read this flag and close their socket
                        // when their next request arrives.
                        b_started = false;
                        // The markup and counts are emptied so the next F_update_request starts
                        // with zero items in every section.
                        str_image = "";
                        str_music = "";
                        str_video = "";
                        str_file = "";
                        str_app = "";
                        num_image = 0;
                        num_music = 0;
                        num_video = 0;
                        num_file = 0;
                        num_app = 0;
                        // Zero makes the next build take every scanned file again.
                        num_update = 0;
                        // Panel and label changes are queued to the UI thread without waiting for
                        // them.
                        form_app.BeginInvoke(new Action(delegate
                        {
                            form_app.pnl_web_hotspot.Visible = false;
                            form_app.pnl_web_wifi.Visible = false;
                            form_app.lbl_web_server_nfile.Text = form_app.rss_lang.GetString("FilesCap") + ": 0";
                        }));
                        // Sends a broadcast through deviceDiscover carrying the PC name and the
                        // port that was in use, with an empty first argument.
                        form_app.deviceDiscover.SendBroadCast("", Properties.Settings.Default.PC_name + ":§:" + port + ":");
                    }
                }
                catch (Exception ex)
                {
                    // Any exception shows a fixed message box, and the rest of the reset after the
                    // failing step is skipped.
                    MessageBox.Show("F_stop_web_Server(ex)");
                }
            }
        }
        /// <summary>
        /// Returns at once while a bound, started listener exists. Otherwise the whole start runs
        /// on a background task, so the caller never waits for the bind, the page build or the
        /// network queries.
        /// </summary>
        public void F_start_web_server()
        {
            if (b_started && listen_socket != null && listen_socket.IsBound)
            {
                return;
            }
            Task.Factory.StartNew(new Action(delegate
            {
                try
                {
                    // Each start creates a new socket; a socket closed by an earlier stop is never
                    // reused.
                    listen_socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    // The port search starts at 1996 and climbs by one while the address is in
                    // use. Any other bind error abandons the start silently, with b_started still
                    // false.
                    port = 1996;
                    while (true)
                    {
                        try
                        {
                            // IPAddress.Any takes connections on every IPv4 interface, so both the
                            // Wi-Fi address and the hotspot address reach the same listener.
                            listen_socket.Bind(new IPEndPoint(IPAddress.Any, port));
                            break;
                        }
                        catch (SocketException ex)
                        {
                            if (ex.SocketErrorCode == SocketError.AddressAlreadyInUse)
                            {
                                port++;
                            }
                            else
                            {
                                return;
                            }
                        }
                    }
                    // With an empty path list nothing new is scanned, so the page shows only what
                    // earlier builds left in the accumulated markup. The call also sets date.
                    F_update_request(new string[0], false);
                    // Option 0 refreshes both the hotspot panel and the Wi-Fi panel.
                    F_set_ip_link(0);
                    // b_started is set before Listen and before the accept loop. Receive tasks test
                    // it to decide whether to keep serving.
                    b_started = true;
                    // Up to 50 connections can wait in the queue before Accept takes them.
                    listen_socket.Listen(50);
                    // Records the start with the port and the number of shared names.
                    form_app.Analytics.F_Track_event("Action", "StartServer", port + "", shared_files.Count);
                    // When there is neither a connected Wi-Fi network nor a running hotspot, the
                    // Server_43 text is shown as a tooltip for 10000 ms.
                    if (Wlanapi.F_get_connect_SSID(form_app.h_wifi_h, form_app.wifi_guid) == "" && !WlanHostedNetwork.F_hotspot_started(form_app.h_wifi_h))
                    {
                        form_app.F_show_tooltip("Server_6" + "\n\n" + form_app.rss_lang.GetString("Server_43"), 10000);
                    }
                    while (true)
                    {
                        Socket socket = null;
                        try
                        {
                            // Accept blocks until a client connects. LongRunning asks for a
                            // dedicated thread, because a connection may block in Receive for a
                            // whole transfer.
                            socket = listen_socket.Accept();
                            // Both socket buffers match the 256 KB receive array used below.
                            socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendBuffer, 256 * 1024);
                            socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveBuffer, 256 * 1024);
                            Task.Factory.StartNew(new Action(delegate
                            {
                                try
                                {
                                    // One buffer per connection, reused for every request on it
                                    // and for every chunk of an upload.
                                    byte[] bytes = new byte[256 * 1024];
                                    int read_bytes;
                                    // Requests are served until the client closes the connection
                                    // and Receive returns 0. Each Receive is parsed as one
                                    // complete request by itself.
                                    while ((read_bytes = socket.Receive(bytes)) != 0)
                                    {
                                        // Only the read_bytes of this receive are decoded, so
                                        // nothing of an earlier, longer request is parsed again.
                                        String str_request = Encoding.UTF8.GetString(bytes, 0, read_bytes).TrimEnd('\0');
                                        // After a stop the socket is closed here. The next Receive
                                        // then throws on it, and the empty catch at the end of the
                                        // task ends the task.
                                        if (!b_started)
                                        {
                                            socket.Close();
                                        }
                                        if (str_request.StartsWith("GET"))
                                        {
                                            // For "GET /song.mp3 HTTP/1.1" this keeps "GET
                                            // /song.mp3 ", then "/song.mp3 ", then "/song.mp3".
                                            // Without "HTTP/1.1" in the text, IndexOf returns -1,
                                            // Substring throws, and the connection task ends.
                                            string file = str_request.Substring(0, str_request.IndexOf("HTTP/1.1"));
                                            file = file.Substring(4);
                                            file = file.Substring(0, file.IndexOf(" "));
                                            // The root gets the page cached by F_update_request.
                                            if (file == "/")
                                            {
                                                form_app.F_send_msg(socket, str_response);
                                            }
                                            else if (file.StartsWith("/Music/*"))
                                            {
                                                // Each prefixed branch strips its prefix. The links
                                                // written into the page must keep exactly these
                                                // prefix forms, or the remaining key will be cut
                                                // wrongly.
                                                file = file.Substring("/Music/*".Length);
                                                // op 1 serves the embedded resource named
                                                // "FileTransfer.Web." followed by the rest of the
                                                // path; shared_files is not consulted.
                                                F_serve_file(socket, file, 1);
                                            }
                                            else if (file.StartsWith("/Img/*"))
                                            {
                                                // Covers are linked as "/Img/*img/" + the audio key.
                                                file = file.Substring("/Img/*img/".Length);
                                                // op 2 answers with the cover art of the shared
                                                // audio file, or the built-in default image.
                                                F_serve_file(socket, file, 2);
                                            }
                                            else if (file.StartsWith("/Aplication/*"))
                                            {
                                                // op 3 answers with a thumbnail of the shared image,
                                                // at most 300 pixels on a side.
                                                file = file.Substring("/Aplication/*".Length);
                                                F_serve_file(socket, file, 3);
                                            }
                                            else if (file.StartsWith("/APP_Img/*"))
                                            {
                                                // op 4 answers with the icon Windows associates with
                                                // the shared file.
                                                file = file.Substring("/APP_Img/*".Length);
                                                F_serve_file(socket, file, 4);
                                            }
                                            else if (file.StartsWith("/PIMG/*"))
                                            {
                                                // op 5 sends the shared file inline, so the browser
                                                // may show it instead of saving it.
                                                file = file.Substring("/PIMG/*".Length);
                                                F_serve_file(socket, file, 5);
                                            }
                                            else
                                            {
                                                // Any other path is a shared name, downloaded as an
                                                // attachment with an optional byte range.
                                                file = file.Substring(1);
                                                String start = "", end = "";
                                                // For "Range: bytes=100-499" start becomes "100" and
                                                // end "499"; for "bytes=100-" end stays "". Without
                                                // a Range line both stay empty and the whole file is
                                                // sent.
                                                int pos = str_request.IndexOf("Range: bytes=");
                                                if (pos != -1)
                                                {
                                                    int pos_1 = str_request.IndexOf("=", pos), pos_2 = str_request.IndexOf("-", pos_1), pos_3 = str_request.IndexOf("\r", pos_1);
                                                    start = str_request.Substring(pos_1 + 1, pos_2 - pos_1 - 1);
                                                    end = str_request.Substring(pos_2 + 1, pos_3 - pos_2 - 1);
                                                }
                                                F_serve_file(socket, file, 0, start, end);
                                            }
                                        }
                                        else if (str_request.StartsWith("HEAD"))
                                        {
                                            // HEAD gets only a 200 header with zero length,
                                            // whatever the path.
                                            form_app.F_send_msg(socket, F_generate_header(0, "text/html", "200 OK"));
                                        }
                                        // Request File
                                        else if (str_request.StartsWith("PUT"))
                                        {
                                            //get Bytes Fill
                                            int pos_start = str_request.IndexOf("\r\n\r\n");
                                            // Everything up to the first blank line is the
                                            // request header block, with the line end of its last
                                            // header. All header lookups for the upload use only
                                            // this part.
                                            string str_get_bytes = str_request.Substring(0, str_request.IndexOf("\r\n\r\n") + 2);
                                            long length = 0;
                                            try
                                            {
                                                // A missing or unreadable Content-Length skips this
                                                // request and waits for the next Receive.
                                                // F_get_header returns the value with its leading
                                                // space, which Convert.ToInt64 accepts.
                                                length = Convert.ToInt64(F_get_header(str_get_bytes, "Content-Length"));
                                            }
                                            catch (Exception ex)
                                            {
                                                continue;
                                            }
                                            // The header block has to contain "path="; the line
                                            // end after it marks where the search for the part
                                            // boundary begins.
                                            int pos_file_name = str_get_bytes.IndexOf("path=");
                                            int pos_2 = str_get_bytes.IndexOf("\r", pos_file_name);
                                            // Only requests whose header block holds name=" are
                                            // stored. Any other PUT falls through, and the loop
                                            // waits for the next Receive.
                                            if (str_get_bytes.IndexOf("name=\"") != -1)
                                            {
                                                long downloaded_size = 0;
                                                pos_start = pos_2;
                                                pos_2 = str_get_bytes.IndexOf("=", pos_file_name);
                                                string filename = "name=" + str_get_bytes.Substring(pos_2 + 1, pos_start - pos_2 - 1);
                                                // A "---" after the headers means the first
                                                // multipart part arrived in this same Receive.
                                                int end_file_name2 = str_request.IndexOf("---", pos_start);
                                                // File-Size and Files-Count only feed the question
                                                // shown to the user and the analytics event.
                                                string request_size = F_get_header(str_get_bytes, "File-Size");
                                                string files_count = F_get_header(str_get_bytes, "Files-Count");
                                                if (request_size != "")
                                                {
                                                    try
                                                    {
                                                        request_size = form_app.F_convert_bytes(Convert.ToInt64(request_size));
                                                    }
                                                    catch (Exception ex)
                                                    {

                                                    }
                                                }
                                                // Transfer-ID groups the files of one batch so that
                                                // the folder choice is reused for each of them.
                                                string transfer_id = F_get_header(str_get_bytes, "Transfer-ID");
                                                if (end_file_name2 != -1)
                                                {
                                                    int pos_4 = str_request.IndexOf("Content-Type: ", end_file_name2);
                                                    int pos_5 = str_request.IndexOf("\r\n", pos_4 + 10);
                                                    // The name to save under is the value of the part's
                                                    // Content-Type line; 14 is the length of
                                                    // "Content-Type: ".
                                                    filename = str_request.Substring(pos_4 + 14, pos_5 - pos_4 - 14);
                                                    // Mapping each byte to one char makes string
                                                    // positions equal buffer offsets, which UTF-8
                                                    // decoding does not guarantee for multi-byte text.
                                                    // pos_start can then be passed straight to
                                                    // file_sv.Write.
                                                    str_request = new string(bytes.Select(bb => (char)bb).ToArray());
                                                    pos_start = str_request.IndexOf("\r\n\r\n", pos_4) + 4;
                                                    // downloaded_size counts the file bytes already in
                                                    // the buffer.
                                                    downloaded_size = read_bytes - pos_start;
                                                    // Content-Length counts the part headers too; the
                                                    // file is what follows them.
                                                    length -= pos_start - (str_request.IndexOf("\r\n\r\n") + 4);
                                                }
                                                else
                                                {
                                                    // The headers came alone, so one more Receive brings
                                                    // the part headers and the first file bytes.
                                                    read_bytes = socket.Receive(bytes);
                                                    str_request = System.Text.Encoding.UTF8.GetString(bytes).TrimEnd('\0');
                                                    pos_file_name = str_request.IndexOf("---");
                                                    pos_2 = str_request.IndexOf("Content-Type: ", pos_file_name);
                                                    int pos_3 = str_request.IndexOf("\r\n", pos_2 + 10);
                                                    filename = str_request.Substring(pos_2 + 14, pos_3 - pos_2 - 14);
                                                    str_request = new string(bytes.Select(bb => (char)bb).ToArray());
                                                    pos_file_name = str_request.IndexOf("---");
                                                    pos_2 = str_request.IndexOf("Content-Type: ", pos_file_name);
                                                    pos_start = str_request.IndexOf("\r\n\r\n", pos_2) + 4;
                                                    downloaded_size = read_bytes - pos_start;
                                                    // Here the buffer starts with the body, so every
                                                    // byte before pos_start is part header and is taken
                                                    // off Content-Length.
                                                    length -= pos_start;
                                                }

                                                // An empty name gets the "200 NO FILE NAME" status,
                                                // and nothing is written.
                                                if (filename == "")
                                                {
                                                    form_app.F_send_msg(socket, F_generate_header(0, "text/html", "200 NO FILE NAME"));
                                                }
                                                else
                                                {
                                                    //Check
                                                    Cliente_upload cu = new Cliente_upload();
                                                    // A client is identified by its remote IP together
                                                    // with the Transfer-ID header.
                                                    cu.ip = ((IPEndPoint)socket.RemoteEndPoint).Address.ToString();
                                                    cu.transfer_id = transfer_id;
                                                    // An entry with this IP and the same transfer ID
                                                    // hands over its folder and decision. An entry with
                                                    // this IP and another ID is dropped, and i-- keeps
                                                    // the item moved into slot i from being skipped.
                                                    for (int i = 0; i < List_cliente_uploads.Count; i++)
                                                    {
                                                        Cliente_upload cu_2 = List_cliente_uploads[i];
                                                        if (cu_2.ip == cu.ip)
                                                        {
                                                            if (cu.transfer_id == cu_2.transfer_id)
                                                            {
                                                                cu.path = cu_2.path;
                                                                cu.accept = cu_2.accept;
                                                            }
                                                            else
                                                            {
                                                                List_cliente_uploads.RemoveAt(i);
                                                                i--;
                                                            }
                                                        }
                                                    }
                                                    // A transfer the user refused is cut off without a
                                                    // reply.
                                                    if (!cu.accept)
                                                    {
                                                        socket.Close();
                                                        break;
                                                    }
                                                    // No folder yet means this is the first file of the
                                                    // transfer, so the user is asked.
                                                    if (cu.path == "")
                                                    {
                                                        bool b_selected = false;
                                                        form_app.F_play_sound("notify_sound");

                                                        //alerta de download
                                                        string str_file_folder = Convert.ToInt32(files_count) > 1 ? form_app.rss_lang.GetString("FileFolder_2") : form_app.rss_lang.GetString("FileFolder_1");
                                                        // A No answer refuses the whole transfer. The
                                                        // refusal is stored, so later files with the same ID
                                                        // are closed at once.
                                                        if (form_app.F_show_Mbox_return(form_app.rss_lang.GetString("WebServer_38") + "\n\n" + files_count + " " + str_file_folder + " (" + request_size + ")", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                                        {
                                                            form_app.F_send_msg(socket, F_generate_header(0, "text/html", "200 NO FILE NAME"));
                                                            socket.Close();
                                                            cu.accept = false;
                                                            List_cliente_uploads.Add(cu);
                                                            break;
                                                        }
                                                        string str_folder_name = "";
                                                        // Repeats until the user picks a folder that is
                                                        // writable and has room for length bytes, or cancels
                                                        // the dialog.
                                                        while (true)
                                                        {
                                                            //dialogo de guardar lugar
                                                            b_selected = true;
                                                            CommonOpenFileDialog dialog = null;
                                                            // The folder dialog is created and shown on the UI
                                                            // thread through a blocking Invoke, so this task
                                                            // waits for the user's answer.
                                                            form_app.Invoke(new Action(delegate
                                                            {
                                                                dialog = new CommonOpenFileDialog();
                                                                dialog.IsFolderPicker = true;
                                                                dialog.Title = "";
                                                                if (dialog.ShowDialog() != CommonFileDialogResult.Ok)
                                                                {
                                                                    form_app.F_show_tooltip("Bandeja_11" + " " + form_app.rss_lang.GetString("WebServer_41"), 7000);
                                                                    b_selected = false;
                                                                }
                                                            }));
                                                            // Cancel ends the connection task after a reply. No
                                                            // entry is stored, so the next file of the same
                                                            // batch asks again.
                                                            if (!b_selected)
                                                            {
                                                                form_app.F_send_msg(socket, F_generate_header(0, "text/html", "200 NO FILE NAME"));
                                                                socket.Close();
                                                                return;
                                                            }
                                                            //dialogo de guardar lugar

                                                            str_folder_name = dialog.FileName;
                                                            // A trailing backslash lets the file name be
                                                            // appended directly: "C:\Down" becomes "C:\Down\",
                                                            // while a drive root such as "D:\" already ends with
                                                            // one.
                                                            if (str_folder_name.LastIndexOf("\\") != (str_folder_name.Length - 1))
                                                            {
                                                                str_folder_name += "\\";
                                                            }

                                                            bool b_free_space = true;
                                                            // The folder's drive is found by matching root names
                                                            // such as "C:\". A folder whose root matches no
                                                            // listed drive passes this check.
                                                            DriveInfo[] di = DriveInfo.GetDrives();
                                                            DirectoryInfo dirInfo = new DirectoryInfo(str_folder_name);
                                                            foreach (DriveInfo info in di)
                                                            {
                                                                if (dirInfo.Root.Name == info.Name)
                                                                {
                                                                    // length now counts only the file bytes, because the
                                                                    // part headers were taken off above.
                                                                    if (info.AvailableFreeSpace < length)
                                                                    {
                                                                        MessageBox.Show(form_app.rss_lang.GetString("Notify_66") + info.Name, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                                        b_free_space = false;
                                                                        break;
                                                                    }
                                                                }
                                                            }
                                                            if (!b_free_space)
                                                            {
                                                                // There is not enough space, so the dialog opens
                                                                // again.
                                                                continue;
                                                            }
                                                            try
                                                            {
                                                                // Creating and deleting a probe file checks write
                                                                // access. Access and path-length errors show a
                                                                // message and reopen the dialog; any other exception
                                                                // ends the task.
                                                                FileStream fs = new FileStream(str_folder_name + "___TestFile.dat", FileMode.Create);
                                                                fs.Close();
                                                                File.Delete(str_folder_name + "___TestFile.dat");
                                                                break;
                                                            }
                                                            catch (UnauthorizedAccessException ex)
                                                            {
                                                                MessageBox.Show(ex.Message);
                                                            }
                                                            catch (PathTooLongException ex1)
                                                            {
                                                                MessageBox.Show(ex1.Message);
                                                            }
                                                        }
                                                        cu.path = str_folder_name;
                                                        List_cliente_uploads.Add(cu);
                                                        // Records the announced batch size. This runs only
                                                        // when a folder has just been chosen, not for later
                                                        // files of the batch.
                                                        form_app.Analytics.F_Track_event("Transfer", "Download", "", Convert.ToInt64(F_get_header(str_get_bytes, "File-Size")));
                                                    }
                                                    // Both paths are made absolute, so ".." parts are
                                                    // resolved before the prefix test. "C:\Down\" with
                                                    // "..\x.txt" gives "C:\x.txt", which is rejected,
                                                    // and so is a name that resolves to the folder
                                                    // itself.
                                                    string base_folder = Path.GetFullPath(cu.path);
                                                    string full_name = Path.GetFullPath(cu.path + filename);
                                                    if (!full_name.StartsWith(base_folder, StringComparison.OrdinalIgnoreCase) || full_name.Length <= base_folder.Length)
                                                    {
                                                        form_app.F_send_msg(socket, F_generate_header(0, "text/html", "200 NO FILE NAME"));
                                                        socket.Close();
                                                        break;
                                                    }
                                                    filename = full_name;


                                                    // An existing name gets a counter before its
                                                    // extension: "a.txt" becomes "a_1.txt", then
                                                    // "a_2.txt", and so on until a name is free. A name
                                                    // without an extension just gets "_1".
                                                    if (File.Exists(filename))
                                                    {
                                                        FileInfo fileInfo = new FileInfo(filename);
                                                        int i = 1;
                                                        while (true)
                                                        {
                                                            string filename_image = filename.Substring(0, filename.Length - fileInfo.Extension.Length) + "_" + i + fileInfo.Extension;
                                                            if (!File.Exists(filename_image))
                                                            {
                                                                filename = filename_image;
                                                                break;
                                                            }
                                                            i++;
                                                        }
                                                    }

                                                    // The file is written under this extra suffix and
                                                    // renamed only after the last byte, so an unfinished
                                                    // file never carries the final name.
                                                    filename += ".!QB";
                                                    // FileShare.None keeps other processes from opening
                                                    // the file while it is being written.
                                                    FileStream file_sv = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.None, 256 * 1024);
                                                    // The first buffer may also hold the closing
                                                    // boundary; in that case only length bytes of it are
                                                    // written.
                                                    if (downloaded_size <= length)
                                                    {
                                                        file_sv.Write(bytes, pos_start, read_bytes - pos_start);
                                                    }
                                                    else
                                                    {
                                                        file_sv.Write(bytes, pos_start, (int)length);
                                                    }

                                                    // The loop runs until the counted bytes reach
                                                    // length. Each Receive adds to downloaded_size, and
                                                    // only the part that still belongs to the file is
                                                    // written.
                                                    while (length > downloaded_size)
                                                    {
                                                        read_bytes = socket.Receive(bytes);
                                                        // The client closed the connection early, so the
                                                        // partial file under the temporary name is deleted.
                                                        if (read_bytes == 0)
                                                        {
                                                            socket.Close();
                                                            file_sv.Close();
                                                            File.Delete(filename);
                                                            break;
                                                        }
                                                        downloaded_size += read_bytes;
                                                        if (downloaded_size <= length)
                                                        {
                                                            file_sv.Write(bytes, 0, read_bytes);
                                                        }
                                                        else
                                                        {
                                                            // With length 1000, 900 bytes already counted and
                                                            // 300 just read, downloaded_size becomes 1200, and
                                                            // 1000 - 900 = 100 bytes are written.
                                                            file_sv.Write(bytes, 0, (int)(length - ((downloaded_size - read_bytes))));
                                                        }

                                                    }
                                                    file_sv.Close();
                                                    // The client gets 200 OK only after the file has
                                                    // been closed.
                                                    form_app.F_send_msg(socket, F_generate_header(0, "text/html", "200 OK"));
                                                    // Dropping the temporary suffix gives the final name
                                                    // chosen above.
                                                    File.Move(filename, filename.Substring(0, filename.Length - ".!QB".Length));
                                                }
                                            }
                                        }
                                    }
                                    // Reached when the client closes the connection, or a request
                                    // is refused and the loop breaks.
                                    socket.Close();
                                }
                                catch (Exception ex) { }
                            }), TaskCreationOptions.LongRunning);
                        }
                        catch (Exception ex)
                        {
                            // Accept fails once F_stop_web_Server closes the listener; the flag is
                            // cleared and the accept loop ends.
                            b_started = false; break;
                        }
                    }
                }
                catch (Exception ex)
                {
                }
            }));
        }
        /// <summary>
        /// op selects what is refreshed: 0 both panels, 1 Wi-Fi only, 2 hotspot only. The busy
        /// animation starts at once on the UI thread; the network is queried on a task, which stops
        /// the animation after the status text is set.
        /// </summary>
        public void F_set_ip_link(int op)
        {
            form_app.Invoke(new Action(delegate
            {
                // A full memory fence comes before IsBusy is read, the same as at the other
                // GifWorker checks.
                Thread.MemoryBarrier();
                if (!form_app.GifWorker.IsBusy)
                {
                    form_app.GifWorker.RunWorkerAsync();
                }
            }));
            Task.Factory.StartNew(new Action(delegate
            {
                // Stays true only when none of the checked networks yields a link; it picks the
                // status text at the end.
                bool b_show_msg = true;
                if (op == 0 || op == 2)
                {
                    int i = 0, i1 = 0;
                    // The hotspot status is returned through i, and only the value 2 leads to the
                    // hotspot link.
                    WlanHostedNetwork.F_w_query_hotspot_status(form_app.h_wifi_h, ref i, ref i1);


                    if (i == 2)
                    {
                        b_show_msg = false;
                        string str_ip = "", ssid = "";
                        int i2 = 0;
                        WlanHostedNetwork.F_w_get_ssid(form_app.h_wifi_h, ref ssid, ref i2);
                        // The link combines the hosted network's own IP with the bound port.
                        str_ip = "http://" + form_app.F_get_hostednet_ip() + ":" + port;
                        form_app.Invoke(new Action(delegate
                        {
                            form_app.pnl_web_hotspot.Visible = true;
                            string key = "";
                            WlanHostedNetwork.F_w_GetHotspotKey(form_app.h_wifi_h, ref key);
                            // Server_41 is formatted with the hotspot SSID and its key.
                            form_app.lbl_web_name_link1.Text = string.Format(form_app.rss_lang.GetString("Server_41"), ssid, key);
                            form_app.link1.Text = str_ip;

                            // With adv_segurity set, the QR text also carries the key after the
                            // SSID, between "-:-" and "-w-"; otherwise it holds only the link and
                            // the SSID, separated by four spaces.
                            if (Properties.Settings.Default.adv_segurity)
                            {
                                Qr_code.F_generate_qr_code(str_ip + "    " + ssid + "-:-" + key + "-w-", form_app.ptb_web_hotspot);
                            }
                            else
                            {
                                Qr_code.F_generate_qr_code(str_ip + "    " + ssid, form_app.ptb_web_hotspot);
                            }
                        }));
                    }
                    else
                    {
                        // No running hotspot, so the panel is hidden without waiting.
                        form_app.BeginInvoke(new Action(delegate
                        {
                            form_app.pnl_web_hotspot.Visible = false;
                        }));
                    }
                }
                if (op == 0 || op == 1)
                {
                    // An empty SSID means no Wi-Fi connection, so the Wi-Fi panel is hidden.
                    string connect_ssid = Wlanapi.F_get_connect_SSID(form_app.h_wifi_h, form_app.wifi_guid);
                    string wireless_ip = "";
                    if (connect_ssid != "")
                    {
                        b_show_msg = false;
                        wireless_ip = form_app.F_get_wireless_ip();
                    }
                    form_app.Invoke(new Action(delegate
                    {
                        if (connect_ssid != "")
                        {
                            string link_2 = "http://" + wireless_ip + ":" + port;
                            form_app.pnl_web_wifi.Visible = true;
                            form_app.link2.Text = link_2;
                            form_app.lbl_web_name_link2.Text = string.Format(form_app.rss_lang.GetString("Server_41"), connect_ssid, "Manager_18");
                            Qr_code.F_generate_qr_code(link_2 + "    " + connect_ssid, form_app.ptb_web_wifi);
                        }
                        else
                        {
                            form_app.pnl_web_wifi.Visible = false;
                        }
                    }));
                }

                // Not started gives Bandeja_68; started with no link found gives Server_43;
                // otherwise Server_42.
                form_app.BeginInvoke(new Action(delegate
                {
                    if (!b_started)
                    {
                        form_app.lbl_web_2.Text = form_app.rss_lang.GetString("Bandeja_68");
                    }
                    else if (b_show_msg)
                    {
                        form_app.lbl_web_2.Text = form_app.rss_lang.GetString("Server_43");
                    }
                    else
                    {
                        form_app.lbl_web_2.Text = form_app.rss_lang.GetString("Server_42");
                    }
                    // Stops the animation that was started at the top.
                    Thread.MemoryBarrier();
                    if (form_app.GifWorker.IsBusy)
                    {
                        form_app.GifWorker.CancelAsync();
                    }
                }));
            }));
        }
        /// <summary>
        /// Overload without a range, used by every prefixed route.
        /// </summary>
        private void F_serve_file(Socket socket, String path, int op)
        {
            F_serve_file(socket, path, op, "", "");
        }
        /// <summary>
        /// op selects the source: 0 a shared file as an attachment with an optional range, 1 an
        /// embedded resource, 2 audio cover art, 3 an image thumbnail, 4 a file icon, 5 a shared
        /// file inline. Ops 0 and 5 stream from disk; the others build the body in memory and send
        /// it in one call.
        /// </summary>
        private void F_serve_file(Socket socket, String path, int op, String start, String end)
        {
            FileStream fileStream = null;
            try
            {
                String response;
                String str_open_file = "";
                // Slashes are swapped before and after UrlDecode, so the result is the decoded
                // name with forward slashes. "My%20Song.mp3" becomes "My Song.mp3", and an encoded
                // backslash also ends up as "/".
                path = path.Replace(@"/", @"\");
                path = HttpUtility.UrlDecode(path);
                path = path.Replace(@"\", "/");
                if (op != 1)
                {
                    // Every op but 1 turns the public name into the full local path through
                    // shared_files; an unknown name stops here.
                    if (!shared_files.TryGetValue(path, out str_open_file))
                    {
                        if (!shared_files.ContainsKey(path))
                        {
                            // An unknown name gets a 200 text/html header whose body is the 404
                            // status line.
                            response = F_generate_stop();
                            response = F_generate_header(F_get_str_length(response), "text/html", "200 OK") + response;
                            form_app.F_send_msg(socket, response);
                            return;
                        }
                    }
                    else
                    {
                        path = str_open_file;
                    }
                }
                FileInfo fileInfo = null;
                Byte[] fileData = null;

                long total_size = 0;
                // An empty or "null" start means byte 0.
                long start_value = start != "" && start != "null" ? Int64.Parse(start) : 0;
                long end_value = 0;
                if (op == 0 || op == 5)
                {
                    if (!File.Exists(path))
                    {
                        form_app.F_send_msg(socket, "");
                        return;
                    }
                    fileInfo = new FileInfo(path);
                    total_size = fileInfo.Length;
                    // With no end given the range runs to the last byte: for a 1000-byte file
                    // end_value is 999.
                    end_value = end != "" ? long.Parse(end) : total_size - 1;
                    try
                    {
                        // FileShare.Read lets other readers, such as a parallel range request for
                        // the same file, open it too. SequentialScan hints that it is read from
                        // front to back.
                        fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read, 256 * 1024, FileOptions.SequentialScan);
                    }
                    catch (Exception ex)
                    {
                        // A file that cannot be opened, for example one locked by another program,
                        // gets a "200 FILE IN USE" header and no body.
                        response = F_generate_header(0, "text/html", "200 FILE IN USE");
                        form_app.F_send_msg(socket, response);
                        return;
                    }
                    // Seek runs only for a start inside the file, since start 0 already reads from
                    // the beginning. A negative value, an end past the size or a start after the
                    // end closes the socket without a reply.
                    if (start_value > 0 && start_value < total_size)
                    {
                        fileStream.Seek(start_value, SeekOrigin.Begin);
                    }
                    else if (start_value < 0 || end_value < 0 || end_value > total_size || start_value > total_size || start_value > end_value)
                    {
                        socket.Close();
                        return;
                    }
                }
                else if (op == 1)
                {
                    Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
                    // Resource names are "FileTransfer.Web." plus the decoded path with forward
                    // slashes, as in "FileTransfer.Web.img/music_2.gif".
                    Stream str1 = assembly.GetManifestResourceStream("FileTransfer.Web." + path);
                    total_size = str1.Length;
                    fileData = new byte[total_size];
                    str1.Read(fileData, 0, (int)total_size);
                }
                else if (op == 2)
                {
                    fileData = F_get_audio_image(path);
                    total_size = fileData.Length;
                }
                else if (op == 3)
                {
                    // The original is disposed after resizing, because Image.FromFile keeps the
                    // file open until then.
                    Image original = Image.FromFile(path);
                    Image ig = ResizeImage(300, original);
                    fileData = imageToByteArray(ig);
                    ig.Dispose();
                    original.Dispose();
                    total_size = fileData.Length;
                }
                else if (op == 4)
                {
                    fileData = F_get_app_image(path);
                    total_size = fileData.Length;
                }

                // A full reply is sent for every op but 0, and for op 0 when no range was asked
                // for or the range had a "null" start and no end.
                if (op != 0 || start == "" || (start == "null" && end == ""))
                {
                    // Cover art, icons and embedded resources are all sent with the image/png
                    // type.
                    if (op == 4 || op == 2 || op == 1)
                    {
                        response = F_generate_header(total_size, "image/png", "200 OK");
                    }
                    else if (op == 0)
                    {
                        // attachment tells the browser to save the file under fileInfo.Name.
                        response = F_generate_header(fileInfo.Name, total_size, F_GetMimeType(path), "attachment");
                    }
                    else if (op == 5)
                    {
                        response = F_generate_header(fileInfo.Name, total_size, F_GetMimeType(path), "inline");
                    }
                    else
                    {
                        // Thumbnails take the type registered for the original file's extension.
                        response = F_generate_header(total_size, F_GetMimeType(path), "200 OK");
                    }
                }
                else
                {

                    // For "bytes=100-" on a 1000-byte file this produces "bytes 100-999/1000", and
                    // 900 body bytes are then sent; "bytes=100-499" sends 400.
                    String range = "bytes " + start + "-" + end_value.ToString() + "/" + total_size;
                    total_size = end_value - start_value + 1;
                    response = F_generate_parcial_header(total_size, F_GetMimeType(path), range);
                }
                form_app.F_send_msg(socket, response);

                // In-memory bodies go out in one Send.
                if (op == 4 || op == 1 || op == 2 || op == 3)
                {
                    socket.Send(fileData);
                }
                else
                {
                    int numBytes = 0;
                    long sum = 0;
                    byte[] buffer = new byte[256 * 1024];
                    // Each pass reads at most 256 KB and never past total_size, so a range reply
                    // stops exactly at end_value.
                    while (sum < total_size)
                    {
                        numBytes = fileStream.Read(buffer, 0, (int)Math.Min(256 * 1024, total_size - sum));
                        sum += numBytes;
                        if (numBytes != 0)
                        {
                            socket.Send(buffer, 0, numBytes, SocketFlags.None);
                        }
                    }
                }
            }
            catch (SocketException ex)
            {

            }
            catch (ObjectDisposedException ex)
            {

            }
            catch (Exception ex)
            {
                // Socket and disposed-object errors from a departed client are ignored. Anything
                // else is recorded with analytics and shown on the server with the path.
                form_app.Analytics.F_Track_event("Crash", "Server_Error", ex.ToString(), null);
                MessageBox.Show(path + "ERROR:" + ex.ToString());
            }
            finally
            {
                // The shared file is closed after every answer, so it is never left open.
                if (fileStream != null)
                    fileStream.Close();
            }
        }

        /// <summary>
        /// Encodes every image as GIF, whatever its source format, and returns an empty array on
        /// failure.
        /// </summary>
        public byte[] imageToByteArray(Image imageIn)
        {
            try
            {
                using (var ms = new MemoryStream())
                {
                    imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Gif);
                    return ms.ToArray();
                }
            }
            catch (Exception ex)
            {
                return new byte[0];
            }
        }
        //ResizeImage
        private static Image ResizeImage(int newSize, Image originalImage)
        {
            // Scales to fit a newSize square while keeping the aspect ratio; images that already
            // fit keep their size. 600x400 becomes 300x200; 400x800 first becomes 300x600, then
            // 150x300. Integer division truncates.
            int originalW = originalImage.Width, originalH = originalImage.Height, newSizeW = newSize, newSizeH = newSize, w = originalW, h = originalH;
            if (originalW > newSizeW)
            {
                w = newSizeW;
                h = w * originalH / originalW;
            }
            if (h > newSizeH)
            {
                h = newSizeH;
                w = h * originalW / originalH;
            }
            // No abort callback is passed; the caller disposes the returned image.
            return originalImage.GetThumbnailImage(w, h, null, System.IntPtr.Zero);
        }
        /// <summary>
        /// Looks up the "Content Type" value under the extension's key in HKEY_CLASSES_ROOT,
        /// lower-cased, as in ".mp4". An unknown extension or a missing value gives text/html.
        /// </summary>
        private String F_GetMimeType(String fileName)
        {
            String type = "text/html";
            String ext = Path.GetExtension(fileName).ToLower();
            RegistryKey regKey = Registry.ClassesRoot.OpenSubKey(ext);
            if (regKey != null && regKey.GetValue("Content Type") != null)
                type = regKey.GetValue("Content Type").ToString();
            return type;
        }
        /// <summary>
        /// Builds a header block with the given status and length; the body follows right after the
        /// blank line.
        /// </summary>
        private String F_generate_header(long size, String content_type, string status_code)
        {
            String response = "HTTP/1.1 " + status_code + "\r\n";
            // Date and Last-Modified both carry date, the time of the last page build.
            response += "Server: CustomFileStreamHttpServerDemo(Microsoft .NET)\r\nDate: " + date + "\r\n";
            response += "Last-Modified: " + date + "\r\n";
            response += "Content-Type: " + content_type + "\r\n";
            response += "Accept-Ranges: bytes\r\n";
            // Content-Length tells the client where the body ends on this kept-open connection.
            response += "Content-Length: " + size + "\r\n\r\n";
            return response;
        }
        /// <summary>
        /// Always 200 OK; content_disposition is "attachment" or "inline", followed by the file
        /// name in quotes.
        /// </summary>
        private String F_generate_header(String file_name, long size, String content_type, string content_disposition)
        {
            String response = "HTTP/1.1 200 OK" + "\r\nServer: CustomFileStreamHttpServerDemo(Microsoft .NET)\r\nDate: " + date + "\r\n";
            response += "Last-Modified: " + date + "\r\n";
            response += "Content-Type: " + content_type + "\r\n";
            response += "Content-Disposition: " + content_disposition + "; filename =\"" + file_name + "\"\r\n";
            response += "Accept-Ranges: bytes\r\n";
            response += "Content-Length: " + size + "\r\n\r\n";
            return response;
        }
        /// <summary>
        /// 206 header for a byte range. size is the length of the range alone, and range is the
        /// Content-Range value, such as "bytes 100-999/1000".
        /// </summary>
        private String F_generate_parcial_header(long size, String content_type, string range)
        {
            String response = "HTTP/1.1 206 Partial Content" + "\r\nServer: CustomFileStreamHttpServerDemo(Microsoft .NET)\r\nDate: " + date + "\r\n";
            response += "Last-Modified: " + date + "\r\n";
            response += "Content-Type: " + content_type + "\r\n";
            response += "Content-Length: " + size + "\r\n";
            response += "Content-Range: " + range + "\r\n\r\n";
            return response;
        }

        /// <summary>
        /// Returns the first embedded picture of the audio file. A file without pictures, an empty
        /// picture or a tag read error falls back to the built-in music_2.gif resource.
        /// </summary>
        private byte[] F_get_audio_image(String file)
        {
            try
            {
                var music = TagLib.File.Create(file);
                byte[] bytes_img = music.Tag.Pictures[0].Data.Data;
                if (bytes_img.Length != 0)
                {
                    return music.Tag.Pictures[0].Data.Data;
                }
            }
            catch (Exception ex)
            {
            }
            Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            Stream str1 = assembly.GetManifestResourceStream("FileTransfer.Web.img/music_2.gif");
            byte[] fileData = new byte[str1.Length];
            str1.Read(fileData, 0, (int)str1.Length);
            return fileData;
        }
        /// <summary>
        /// Converts the Windows icon associated with the file to bytes through ImageConverter, or
        /// returns an empty array on failure.
        /// </summary>
        private byte[] F_get_app_image(string path)
        {
            try
            {
                ImageConverter converter = new ImageConverter();
                System.Drawing.Icon ico = Icon.ExtractAssociatedIcon(path);
                return (byte[])converter.ConvertTo(ico.ToBitmap(), typeof(byte[]));
            }
            catch (Exception ex)
            {
            }
            return new byte[0];
        }
        /// <summary>
        /// Heading markup for the music section; the text is inserted without escaping.
        /// </summary>
        private string F_generate_music_title(string musica)
        {
            return
            @"<div class=""button-shadow"">
                                                    <div class=""section-title"">
	                                                    <h4 class=""txt_custon"">" + musica + @"</h4>
                                                    </div>
                                                </div>";
        }
        /// <summary>
        /// Closes the open section and puts its argument, the video heading in F_update_request,
        /// into a collapsed row; the video entries are appended after it.
        /// </summary>
        private string F_generate_video_row(string video)
        {
            return
            @"</div>
                                            <div class=""section-body collapse multigaleria"">
                                                <div class=""row"">" + video + @"</div>
                                            </div>
                                        </div>";
        }
        /// <summary>
        /// Heading markup for the files section, the same shape as the music heading.
        /// </summary>
        private string F_generate_files_title(string file)
        {
            return
            @"<div class=""button-shadow"">
                                                    <div class=""section-title"">
	                                                    <h4 class=""txt_custon"">" + file + @"</h4>
                                                    </div>
                                                </div>";
        }
        /// <summary>
        /// Heading markup for the applications section, the same shape as the other headings.
        /// </summary>
        private string F_generate_apps_title(string aplicativo)
        {
            return
            @"<div class=""button-shadow"">
                                                    <div class=""section-title"">
	                                                    <h4 class=""txt_custon"">" + aplicativo + @"</h4>
                                                    </div>
                                                </div>";
        }
        /// <summary>
        /// Closes the page body and adds the QR label, the choose and send labels for uploads, and
        /// the script that F_update_request assembles.
        /// </summary>
        private string F_generate_end(string str_choose_file, string str_send_file, string javascript)
        {
            return
            @"</div>
                                        </div>
                                        <div class=""custon_BM"">
                                            <div class='custom_image_filesize'>
                                                <label for=""qr_code_"" id=""qr_code_"">
                                                <img id=""qr_image"" alt="""" src="""" class=""imgs1"" />
                                                <img id=""qr_image2"" alt="""" src=""Music/img/download.gif"" class=""imgs1 imgs2"" />
                                                </label>        
                                                <div class=""filesize_"" id=""filesize_""></div>
                                                <table style=""font-size:11px; text-align:center;"" border='0' cellspacing='0' cellpadding='0'><tbody>
                                                <tr><td> " + str_choose_file + @" </td><td>&nbsp;| &nbsp;</td><td><label for=""enviarArquivos"">" + str_send_file + @"</label>
                                                </td></tr></tbody></table></br></div>
                                        
                                        <script>" + javascript + "</script>";
        }
        private string F_generate_audio(string titulo, string info, string info1, string image, string path)
        {
            return @" 			<a class=""musicPlay"" href=""Music/*" + path.Replace(@"\", "/").Replace("'", "%27") + @"""> 
                                                <img class=""play imgs1"" alt="""" src=""Music/img/play.png"" /> 
                                                <img id=""" + loading + @""" alt="""" src=""Music/img/loading.png"" class=""loading imgs1"" /> 
                                                <img class=""bar imgs1""  alt="""" src=""Music/img/bar.gif"" />
                                                <img class=""error imgs1"" alt="""" " + str_error + @" src=""Music/img/error.png"" />
                                                <img class=""imgs1 imgs2"" src=""/Img/*" + image + @""" />
                                             </a>
                                                <div id=""showPositionTime"" class=""showPositionTime"">
                                                    <div id=""timeCurrentt"" class=""timeCurrentt"">00:00</div>
                                                    <div id=""timePositionn"" class=""timePositionn"">00:00</div>
                                                </div>
				                                
					                                <h3>
						                                <span>" + titulo + @"</span>
					                                </h3>
					                                <p>
						                                " + info + @"<br />
						                                " + info1 + @"		
					                                </p>
				                                <a id=""div_mouse"" class=""title"" title=""" + titulo + @""" rel=""" + info + @""" href=""Music/*" + path + @"""></a>";
        }

        /// <summary>
        /// The link and the image both point to the public name; a request for it reaches the
        /// default branch and is sent as an attachment.
        /// </summary>
        private string F_generate_image(string path, string name)
        {
            return @"<a rel=""img_view_8"" href=""" + path + @""">
							<img id=""F_size"" class=""imgs1"" src=""" + path + @""" alt="""" title=""" + name + @"""/>
						</a>";
        }
        /// <summary>
        /// One file entry: the icon source is image, the link target is path_preview, and path
        /// appears only as the error image's title.
        /// </summary>
        private string F_generate_file(string titulo, string info, string image, string path, string path_preview)
        {
            return
            @"<a class=""up"" href=""" + path_preview + @""" title=""""> 
                                                <img id=""F_size"" src=""" + image + @"""  class=""imgs1"" alt="""" title="""" />
					                            <img src=""Music/img/loading.png"" id=""fundoEscuro3"" alt="""" title="""" class=""loadinga imgs1"" /> 
                                                <p>" + titulo + @"</p> 
                                <span id='spfile'>
                                                    " + info + @"
					                                <img id='divhidden' src=""Music/img/play.png"" alt="""" title="""" class=""imgs3 imgs1"" />
                                                </span>
					                            <img src=""Music/img/error.png"" id=""fundoB"" alt="""" title=""" + path + @""" class=""a imgs1"" />
                            </a>";
        }
        /// <summary>
        /// One application entry: the icon source is image and the link is path, which reaches the
        /// attachment route.
        /// </summary>
        private string F_generate_app(string titulo, string info, string image, string path)
        {
            return
            @"<a class=""up"" href=""" + path + @""" title=""""> 
                                                <img id=""F_size"" src=""" + image + @"""  class=""imgs1"" alt="""" title="""" />
					                            <p>" + titulo + @"</p> 
                                <span id='spfile'>
                                                    " + info +
                                                    @"	
                                                </span>         
				                            </a>";
        }

        /// <summary>
        /// Renders every pending audio entry, putting a "/" before its public name, then empties
        /// the list even if rendering stopped part way.
        /// </summary>
        private string F_get_audio()
        {
            string str = "";
            try
            {

                foreach (CustomModelAudio item in viewItems_audio)
                {
                    str += F_generate_audio(item.name, item.Artist, item.size, item.img, "/" + item.path);
                }
            }
            catch (Exception ex)
            {

            }
            viewItems_audio.Clear();
            return str;
        }

        /// <summary>
        /// Renders every pending picture, then empties the list.
        /// </summary>
        private string F_get_picture()
        {
            string str = "";
            try
            {
                foreach (CustomModelPicture item in viewItems_picture)
                {
                    str += F_generate_image(item.path, item.name);
                }
            }
            catch (Exception ex)
            {

            }
            viewItems_picture.Clear();
            return str;
        }

        /// <summary>
        /// One video entry with the same play link rules as audio and a fixed film image; the path
        /// is also shown as text.
        /// </summary>
        private string F_generate_video(string titulo, string info, string path)
        {
            return @"<a class=""musicPlay"" href=""Music/*" + path.Replace(@"\", @"/").Replace("'", "%27") + @"""> 
                        <img class=""play imgs1"" alt="""" src=""Music/img/play.png"" /> 
                        <img id=""" + loading + @""" alt="""" src=""Music/img/loading.png"" class=""loading imgs1"" /> 
                        <img class=""error imgs1"" alt="""" " + str_error + @" src=""Music/img/error.png"" /> 
                        <img class=""imgs1 imgs2"" src=""Music/img/film.png"" alt="""" title="""" id=""mkv_"" />
                                                </a>
                                                <div class=""showPositionTime"">
				                                    <div class=""timeCurrentt"">00:00</div>
					                                <div class=""timePositionn"">00:00</div>
                                                </div>
                                                <a id=""div_mouse"" class=""title"" href=""Music/*" + path + @""">
					                            <h3>
						                            <span>" + titulo + @"</span>
					                            </h3>
					                            <p>
						                            " + info + @"<br />
						                            " + path + @"	
					                            </p>
				                            </a>";
        }

        /// <summary>
        /// Renders every pending file entry, then empties the list.
        /// </summary>
        private string F_get_file()
        {
            string str = "";
            try
            {
                foreach (CustomModelFile item in viewItems_file)
                {
                    str += F_generate_file(item.name, item.length, "/APP_Img/*" + item.path, "/" + item.path, "PIMG/*" + item.path);
                }
            }
            catch (Exception ex)
            {

            }
            viewItems_file.Clear();
            return str;
        }
        /// <summary>
        /// Renders every pending application entry, then empties the list.
        /// </summary>
        private string F_get_application()
        {
            string str = "";
            try
            {
                foreach (CustomModelFile item in viewItems_application)
                {
                    str += F_generate_app(item.name, item.length, "/APP_Img/*" + item.path, "/" + item.path);
                }
            }
            catch (Exception ex)
            {

            }
            viewItems_application.Clear();
            return str;
        }
        /// <summary>
        /// Renders every pending video entry, with its size and artist text joined by " | ".
        /// </summary>
        private string F_get_video()
        {
            string str = "";
            try
            {
                foreach (CustomModelAudio item in viewItems_video)
                {
                    str += F_generate_video(item.name, item.size + " | " + item.Artist, "/" + item.path);
                }
            }
            catch (Exception ex) { }
            viewItems_video.Clear();
            return str;
        }
        /// <summary>
        /// Adds the files under array_all to the shared set, renders only the new ones, appends
        /// them to each section and rebuilds str_response with its header. b_stop_bgw_gif says
        /// whether the busy animation should be stopped at the end.
        /// </summary>
        public void F_update_request(string[] array_all, bool b_stop_bgw_gif)
        {
            try
            {
                // The start button is disabled and the animation started before the scan; both are
                // undone at the end.
                form_app.Invoke(new Action(delegate
                {
                    form_app.btt_start_webserver.Enabled = false;
                    Thread.MemoryBarrier();
                    if (!form_app.GifWorker.IsBusy)
                    {
                        form_app.GifWorker.RunWorkerAsync();
                    }
                }));

                foreach (String path in array_all)
                {
                    try
                    {
                        if (Directory.Exists(path))
                        {
                            // AllDirectories takes every file in every subfolder.
                            String[] arquivo = Directory.GetFiles(path, "*", SearchOption.AllDirectories);
                            foreach (var item_2 in arquivo)
                            {
                                FileInfo fileInfo = new FileInfo(item_2);
                                // Hidden and offline files are not shared.
                                if ((fileInfo.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden || (fileInfo.Attributes & FileAttributes.Offline) == FileAttributes.Offline)
                                {
                                    continue;
                                }

                                // The first build takes every file; later builds skip names
                                // already shared, so sharing a folder again adds only new names.
                                // Keys are file names only, without folders.
                                if (num_update == 0 || !shared_files.ContainsKey(fileInfo.Name))
                                {
                                    CustomModelFile file = new CustomModelFile();
                                    // "=name=" in a file name is replaced by "_": "a=name=b.txt"
                                    // is shared as "a_b.txt".
                                    if (fileInfo.Name.Contains("=name="))
                                    {
                                        file.name = fileInfo.Name.Replace("=name=", "_");
                                        shared_files.Add(file.name, item_2);
                                    }
                                    else
                                    {
                                        file.name = fileInfo.Name;
                                        shared_files.Add(fileInfo.Name, item_2);
                                    }

                                    file.path = item_2;
                                    file.length = form_app.F_convert_bytes(fileInfo.Length);
                                    file.img_type = getFileIcon(item_2);
                                    // Pictures and audio keep the public name as their path.
                                    // Applications and other files have path overwritten with the
                                    // public name, which their page links use.
                                    if (file.img_type == FILE_PICTURE)
                                    {
                                        CustomModelPicture image = new CustomModelPicture();
                                        image.path = file.name;
                                        image.name = file.name;
                                        viewItems_picture.Add(image);
                                    }
                                    else if (file.img_type == FILE_AUDIO)
                                    {
                                        // Tags are read from the full path before path is replaced
                                        // by the public name.
                                        CustomModelAudio audio = F_get_audio_info(file.path, file.name);
                                        audio.path = file.name;
                                        viewItems_audio.Add(audio);
                                    }
                                    else if (file.img_type == FILE_VIDEO)
                                    {
                                        CustomModelAudio audio = new CustomModelAudio();
                                        audio.name = file.name;
                                        audio.path = file.name;
                                        audio.size = form_app.F_convert_bytes(fileInfo.Length);
                                        viewItems_video.Add(audio);
                                    }
                                    else if (file.img_type == FILE_APPLICATION)
                                    {
                                        file.path = file.name;
                                        viewItems_application.Add(file);
                                    }
                                    else
                                    {
                                        file.path = file.name;
                                        viewItems_file.Add(file);
                                    }
                                }
                            }

                        }
                        else
                        {
                            // A path that is not a directory is shared as a single file, with the
                            // same rules as above.
                            FileInfo fileInfo = new FileInfo(path);
                            //Check if file is hidden
                            if ((fileInfo.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden || (fileInfo.Attributes & FileAttributes.Offline) == FileAttributes.Offline)
                            {
                                continue;
                            }

                            if (num_update == 0 || !shared_files.ContainsKey(fileInfo.Name))
                            {
                                CustomModelFile file = new CustomModelFile();
                                if (fileInfo.Name.Contains("=name="))
                                {
                                    file.name = fileInfo.Name.Replace("=name=", "_");
                                    shared_files.Add(fileInfo.Name.Replace("=name=", "_"), path);
                                }
                                else
                                {
                                    file.name = fileInfo.Name;
                                    shared_files.Add(fileInfo.Name, path);
                                }

                                file.path = path;
                                file.length = form_app.F_convert_bytes(fileInfo.Length);
                                file.img_type = getFileIcon(path);
                                if (file.img_type == FILE_PICTURE)
                                {
                                    CustomModelPicture image = new CustomModelPicture();
                                    image.path = file.name;
                                    image.name = file.name;
                                    viewItems_picture.Add(image);
                                }
                                else if (file.img_type == FILE_AUDIO)
                                {
                                    CustomModelAudio audio = F_get_audio_info(file.path, file.name);
                                    audio.path = file.name;
                                    viewItems_audio.Add(audio);
                                }
                                else if (file.img_type == FILE_VIDEO)
                                {
                                    CustomModelAudio audio = new CustomModelAudio();
                                    audio.name = file.name;
                                    audio.path = file.name;
                                    audio.size = form_app.F_convert_bytes(fileInfo.Length);
                                    viewItems_video.Add(audio);
                                }
                                else if (file.img_type == FILE_APPLICATION)
                                {
                                    file.path = file.name;
                                    viewItems_application.Add(file);
                                }
                                else
                                {
                                    file.path = file.name;
                                    viewItems_file.Add(file);
                                }
                            }
                        }
                    }
                    catch (Exception ex) { }
                }
                // The counts grow by this build's new items, before the lists are rendered and
                // emptied.
                num_update++;
                num_image += viewItems_picture.Count;
                num_music += viewItems_audio.Count;
                num_video += viewItems_video.Count;
                num_file += viewItems_file.Count;
                num_app += viewItems_application.Count;
                // The five sections are rendered in parallel. Each task touches only its own list
                // and string, and all are awaited before the page is assembled.
                Task t1 = Task.Factory.StartNew(new Action(delegate
                 {
                     str_image += F_get_picture();
                 }));
                Task t2 = Task.Factory.StartNew(new Action(delegate
                {
                    str_music += F_get_audio();

                }));
                Task t3 = Task.Factory.StartNew(new Action(delegate
                {
                    str_video += F_get_video();


                }));
                Task t4 = Task.Factory.StartNew(new Action(delegate
                {
                    str_file += F_get_file();
                }));
                Task t5 = Task.Factory.StartNew(new Action(delegate
                {
                    str_app += F_get_application();
                }));
                t1.Wait();
                t2.Wait();
                t3.Wait();
                t4.Wait();
                t5.Wait();
                Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
                Stream str1;
                // The text of the index.html resource is placed inside the page's style element.
                str1 = assembly.GetManifestResourceStream("FileTransfer.Web.index.html");
                str_response = F_generate_start(Properties.Settings.Default.PC_name, form_app.rss_lang.GetString("PicturesCap") + " (" + num_image + ")", form_app.rss_lang.GetString("Search"), new StreamReader(str1).ReadToEnd());
                str_response += str_image;
                str_response += F_generate_music_title(form_app.rss_lang.GetString("MusicCap") + " (" + num_music + ")") + str_music;
                str_response += F_generate_video_row(form_app.rss_lang.GetString("VideoCap") + " (" + num_video + ")") + str_video;
                str_response += F_generate_files_title(form_app.rss_lang.GetString("FilesCap") + " (" + num_file + ")") + str_file;
                str1 = assembly.GetManifestResourceStream("FileTransfer.Web.script.js");
                // Three localize calls with the section names go before the text of script.js.
                String javascript = @"carregarFiles('" + form_app.rss_lang.GetString("FilesCap") + @"').localize();" + "\n";
                javascript += @"getMultiGaleria('" + form_app.rss_lang.GetString("PicturesCap") + @"').localize();" + "\n";
                javascript += @"getMultiMusica('" + form_app.rss_lang.GetString("MusicCap") + @"').localize();" + "\n";
                javascript += new StreamReader(str1).ReadToEnd();
                str_response += F_generate_apps_title(form_app.rss_lang.GetString("AppCap") + " (" + num_app + ")") + str_app + F_generate_end(form_app.rss_lang.GetString("Choose_file"), form_app.rss_lang.GetString("Send_message"), javascript);
                // Content-Length is the UTF-8 byte count, so names with accented letters do not
                // cut the page short.
                str_response = F_generate_header(F_get_str_length(str_response), "text/html", "200 OK") + str_response;
                // The new date is used by headers built from here on.
                date = DateTime.Now.ToUniversalTime().ToString("r");
                form_app.Invoke(new Action(delegate
                {
                    form_app.btt_start_webserver.Enabled = true;
                    // The animation is stopped only when the caller asks for it and it is running.
                    if (b_stop_bgw_gif && form_app.GifWorker.IsBusy)
                    {
                        form_app.GifWorker.CancelAsync();
                    }
                    // Shows how many names are shared in total.
                    form_app.lbl_web_server_nfile.Text = form_app.rss_lang.GetString("FilesCap") + ": " + shared_files.Count;
                }));
            }
            catch (Exception ex)
            {
                // Any failure shows the exception, and str_response keeps its earlier content.
                MessageBox.Show("F_update_request(): " + ex.ToString());
            }

        }

        /// <summary>
        /// Counts UTF-8 bytes, since Content-Length is in bytes: "ção" is 3 chars but 5 bytes. On
        /// an encoding error it falls back to the char count.
        /// </summary>
        private int F_get_str_length(String msg)
        {
            try
            {
                return Encoding.UTF8.GetBytes(msg).Length;
            }
            catch (Exception ex)
            {
                return msg.Length;
            }
        }

        /// <summary>
        /// Reads title, artist and cover presence from the tags. index is the public name, used to
        /// build the cover URL. Any tag read error leaves the file name as title, an empty artist
        /// and the default cover.
        /// </summary>
        private CustomModelAudio F_get_audio_info(string path, string index)
        {
            CustomModelAudio audio = new CustomModelAudio();
            FileInfo fileInfo = new FileInfo(path);
            audio.path = path;
            audio.size = form_app.F_convert_bytes(fileInfo.Length);
            try
            {
                var music = TagLib.File.Create(path);
                if (music.Tag.Title.Length == 0)
                {
                    audio.name = fileInfo.Name;
                }
                else
                {
                    audio.name = music.Tag.Title;
                    // Quotes become HTML entities because the title is also written into attribute
                    // values such as title="...".
                    audio.name = audio.name.Replace("'", "&#039;");
                    audio.name = audio.name.Replace("\"", "&#034;");
                }
                // The first album artist is preferred, then the first performer, otherwise empty.
                audio.Artist = music.Tag.AlbumArtists.Length > 0 ? music.Tag.AlbumArtists[0] : music.Tag.Performers.Length > 0 ? music.Tag.Performers[0] : "";
                audio.img = music.Tag.Pictures.Length > 0 ? "img/" + index : "Music/img/music_3.png";
                audio.Artist = audio.Artist.Replace("'", "&#039;");
                audio.Artist = audio.Artist.Replace("\"", "&#034;");
            }
            catch (Exception ex)
            {
                audio.name = fileInfo.Name;
                audio.Artist = "";
                audio.img = "Music/img/music_3.png";
            }
            return audio;
        }

        /// <summary>
        /// Builds the page head and header bar. The name, heading and search text are inserted as
        /// given, and lang takes str_lang without quotes.
        /// </summary>
        private String F_generate_start(string name, string Imagens, string search, string style)
        {
            return      @"<!DOCTYPE html>
                          <html lang=" + str_lang + @">
                          <head>
                             <meta charset=""utf-8"">
                             <title>Compartilhar</title>
                             <meta http-equiv=""X-UA-Compatible"" content=""IE=EmulateIE9"" />
	                         <meta name=""viewport"" content=""minimum-scale=0.1"">
                             <link href='img/icon.ico' rel=""shortcut icon"" type=""image/x-icon"" />
                             <style>" + style + @"</style>
                                <div class=""container"">
                                    <header>
                                        <div class=""logo"">
                                            <div class=""navbar navbar22"">
                                                <nav>
                                                    <ul class=""navbar-nav us"">
                                                        <li class=""menuSecundario"">
                                                            <div class=""iconMenu imgMenuFilter imgs1"" href=""#""></div>
                                                            <ul>
                                                                <li><label for=""search""></label>
                                                                    <input id=""search"" class=""search"" type=""text"" onkeyup=""autocompleta(this)"" 
                                                            placeholder='" + search + @"'"
                      + @"/>
                                                                </li>
                                                            </ul> 	
                                                        </li> 
                                                        <li id=""limpar1"" class=""desativado filter_check"">
                                                            <label for=""limpar"" id=""descardar"">
                                                                <img alt="""" src=""Music/img/close.png"" />
                                                            </label>
                                                            <input type=""checkbox"" name=""x"" id=""limpar"" onclick=""limparEscolha()"" />
                                                        </li>
                                                        <li>
                                                            <a href=""https://draratia.github.io/EvriLio-File-Transfer/"" style=""font-size: 10px;"">
                                                            <img width=""25"" height=""25"" src=""Music/img/evrilio.png"" alt=""evrilio_icon""  />
                                                            </a>
                                                            <p class=""titulo_small"" id=""nomePC"">" + name + @"</p>
                                                        </li>   					
                                                        <li class=""menuPrincipal"">
                                                            <a class=""iconMenu  imgs1"" href=""#""></a>
                                                                <ul>
                                                                    <li><label>
                                                                        <img alt="""" id=""caret_1"" src=""../../Music/img/caret_2.png""/>
                                                                        <span>" + Imagens + @"</span> </label></li>
                                                                </ul>
                                                        </li>
                                                    </ul> 
                                                    <div class='clean' style=""float: right;"">
                                                        <div id='uploadLabel' style=""font-size: 10px;"">
                                                            <a href=""https://play.google.com/store/apps/details?id=br.com.draratia.fileexplorer"" rel=""nofollow"">
                                                            <img width=""25"" height=""25"" src=""Music/img/app_img.png"" alt=""app_img"" />
                                                        </a></div>
                                                        <p id=""info""></p>
                                                    </div>
                                                </nav>
                                            </div>
                                        </div>
                                    </header>";
        }

        /// <summary>
        /// Builds file models for the given paths, skipping any path that fails; it returns null
        /// only if the outer loop itself fails.
        /// </summary>
        private List<CustomModelFile> F_list_file(List<String> paths)
        {
            List<CustomModelFile> result_aux = null;
            try
            {
                result_aux = new List<CustomModelFile>();
                foreach (string path in paths)
                {
                    try
                    {
                        CustomModelFile file = new CustomModelFile();
                        FileInfo fileInfo = new FileInfo(path);
                        file.name = fileInfo.Name;
                        file.path = path;
                        file.length = form_app.F_convert_bytes(fileInfo.Length);
                        file.img_type = getFileIcon(path);
                        result_aux.Add(file);
                    }
                    catch (Exception ex) { }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("F_list_file(): " + ex.ToString());
            }
            return result_aux;
        }

        /// <summary>
        /// Classes a file by its extension alone; the file itself is not opened.
        /// </summary>
        public short getFileIcon(string path)
        {
            try
            {
                FileInfo fileInfo = new FileInfo(path);
                string extension = fileInfo.Extension;
                // The extension is lower-cased and its dot dropped: "Photo.JPG" gives "jpg". A
                // name without an extension makes Substring(1) throw, so it falls to FILE_OTHER.
                extension = extension.Substring(1).ToLower();
                //images 
                if (extension == "png" ||
                    extension == "ico" ||
                    extension == "jpg" ||
                    extension == "jpeg" ||
                    extension == "bmp" ||
                    extension == "gif" ||
                    extension == "tiff"
   )
                {
                    return FILE_PICTURE;
                }
                else if (extension == "apk")
                {
                    return FILE_APPLICATION;
                }
                else if (extension == "mp3" ||
                    extension == "moc")
                {
                    return FILE_AUDIO;
                }
                else if (extension == "mp4" ||
                    extension == "mkv" ||
                    extension == "avi" ||
                    extension == "wmp" ||
                    extension == "flv" ||
                    extension == "" ||
                    extension == "mp2" ||
                    extension == "mpg" ||
                    extension == "rm" ||
                    extension == "rmvb" ||
                    extension == "divx"
                   )
                {
                    return FILE_VIDEO;
                }


            }
            catch (Exception ex) { }
            // Any extension not listed, text files included, is FILE_OTHER.
            return FILE_OTHER;
        }

        /// <summary>
        /// Only a status line; F_serve_file sends it as an HTML body after its own 200 header.
        /// </summary>
        private String F_generate_stop()
        {
            return "HTTP/1.1 404 Not Found\r\n";
        }
        /// <summary>
        /// Returns the value of the first header line whose name starts with header, or "" when
        /// none matches or the line cannot be cut.
        /// </summary>
        private string F_get_header(string str_request, string header)
        {
            // The search includes the preceding "\r\n", so only a name at the start of a line
            // matches and the request line is never taken.
            int pos = str_request.IndexOf("\r\n" + header);
            int start, end;
            string value;
            if (pos != -1)
            {
                try
                {
                    start = str_request.IndexOf(": ", pos + 2);
                    end = str_request.IndexOf("\r\n", start);
                    // start + 1 keeps the space after the colon: "Content-Length: 42" gives " 42".
                    value = str_request.Substring(start + 1, end - start - 1);
                }
                catch (Exception)
                {
                    value = "";
                }
            }
            else
            {
                return "";
            }
            return value;
        }

    }
}

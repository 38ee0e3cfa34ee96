/*
 * Receives a batch of files over a socket for one chat peer slot, driven by a text command that
 * gives the file count, the total size, the slot and a destination folder. F_recv_file_drop parses
 * that command, picks the server or client socket array and control names for the slot, and
 * registers the transfer in list_sock_transfering. It then runs a request–reply exchange with the
 * sender: acknowledge, read and create the folder list, read a sender marker, then loop over each
 * file header, streaming bytes into a temporary file and renaming it when done. Progress goes to
 * the UI through BeginInvoke on F_update_pgb, to the taskbar when this transfer holds it, and to
 * l_bytes_servidor or l_bytes_client. Every jump out of the file phase lands on the Salir label,
 * which closes the stream, unregisters the transfer and restores the controls.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Net.Sockets;
using System.Threading;
using System.Web;
using DirectShowLib;
using System.Resources;
using System.Globalization;
using ZXing;


namespace FileTransfer
{
    public partial class Form1 : Form
    {
        #region "F_RECV_FILE" //-------------------------------------------------------------------
        /// <summary>
        /// Takes the command as an Object so it can be started with a thread parameter; it blocks
        /// on socket reads and writes for the whole batch, and reaches the UI only through
        /// BeginInvoke and helper calls.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void F_recv_file_drop(Object o)
        {
            // temp holds the last overall percentage; the zero-size path and the error path reuse
            // it when they report progress.
            int temp = 0;

            // Names of the tab's text box, progress bar, file label and message control, built
            // from string-table prefixes plus the slot index; Salir uses them too, so they start
            // empty.
            string tb_name = "";
            string pgb_name = "";
            string lbl_f_name = "";
            string ms = "";

            // pub is true for a server-side slot (SocketArray, l_bytes_servidor) and false for a
            // client-side slot (SocketArray_C, l_bytes_client).
            bool pub = false;
            int index = 0;
            // hay_error_taskbar is true only when this call claimed the shared taskbar progress
            // slot; it decides whether progress is pushed to the taskbar and whether Salir
            // releases the slot.
            bool hay_error_taskbar = false;
            Socket mySocket = null;
            int m_timeout = 0;
            // connected is cleared by F_read_msg through its ref argument, or directly when the
            // first acknowledgement fails; a false value at Salir disables the slot's control.
            bool connected = true;
            // Declared outside the try blocks so Salir can close a stream left open by any jump
            // out of the receive loop.
            System.IO.FileStream fileStream = null;

            // Replaced from the tab's Tag; when true, same-size existing files are skipped and an
            // existing folder prompts a Yes/No question instead of aborting the batch.
            bool evitar_ser_reemplazado = true;
            // ST describes this transfer both to list_sock_transfering and to the speed-measuring
            // thread started later.
            Socket_transfering ST = new Socket_transfering();
            try
            {
                // The cast throws if the argument is not a string, which falls to the outer
                // catches.
                string str = (string)o;

                // The first character of the command is dropped before the fields are located.
                str = str.Remove(0, 1);
                // Each field sits between the one-character markers from entries 1142 and 1148,
                // and each search starts from the previous marker's position, so the fields must
                // arrive in this order: file count, total bytes, flow, destination folder.
                int i = str.IndexOf(Localization.StringTable.Ushn1vyok(1142));
                int j = str.IndexOf(Localization.StringTable.Ushn1vyok(1148), i);
                int k = str.IndexOf(Localization.StringTable.Ushn1vyok(1142), j);
                int m = str.IndexOf(Localization.StringTable.Ushn1vyok(1148), k);

                int n = str.IndexOf(Localization.StringTable.Ushn1vyok(1142), m);
                int o2 = str.IndexOf(Localization.StringTable.Ushn1vyok(1148), n);
                int p = str.IndexOf(Localization.StringTable.Ushn1vyok(1142), o2);
                int q = str.IndexOf(Localization.StringTable.Ushn1vyok(1148), p);

                // Substring(i + 1, j - i - 1) takes the text strictly between a marker pair;
                // markers at 0 and 3 yield the two characters at 1 and 2. A missing marker gives
                // -1 and Substring or the conversion throws.
                int cant_files = Convert.ToInt32(str.Substring(i + 1, j - i - 1));
                string str_total_bytes = str.Substring(k + 1, m - k - 1);
                long total_bytes = Convert.ToInt64(str_total_bytes);

                string flow = str.Substring(n + 1, o2 - n - 1);

                // The tab page is looked up with the flow text as its key, and its Tag must hold a
                // bool or the cast throws.
                evitar_ser_reemplazado = (bool)tbc_chat.TabPages[flow].Tag;

                // The flow is one prefix character followed by the slot number, so everything
                // after the first character is parsed as the index into the socket and
                // byte-counter arrays.
                string clave_str_index = flow.Substring(1, flow.Length - 1);
                index = Convert.ToInt32(clave_str_index);
                
                string str_dest_folder = str.Substring(p + 1, q - p - 1);
                string dest_folder = str_dest_folder;

                // A flow beginning with the entry-17684 prefix selects the server-side arrays and
                // control names; anything else is handled as a client slot.
                if (flow.IndexOf(Localization.StringTable.Ushn1vyok(17684)) == 0) // servidor
                {
                    mySocket = SocketArray[index];
                    tb_name = Localization.StringTable.Ushn1vyok(17684) + index.ToString();
                    pgb_name = Localization.StringTable.Ushn1vyok(19858) + index.ToString();
                    lbl_f_name = Localization.StringTable.Ushn1vyok(19870) + index.ToString();
                    ms = Localization.StringTable.Ushn1vyok(19834) + index.ToString();
                    pub = true;
                    // Starts the slot's shared byte counter at 0; Salir sets it to -1 when the
                    // transfer ends.
                    l_bytes_servidor[index] = 0;
                }
                else //cliente
                {
                    mySocket = SocketArray_C[index];
                    tb_name = Localization.StringTable.Ushn1vyok(17690) + index.ToString();
                    pgb_name = Localization.StringTable.Ushn1vyok(19922) + index.ToString();
                    lbl_f_name = Localization.StringTable.Ushn1vyok(19934) + index.ToString();
                    ms = Localization.StringTable.Ushn1vyok(19898) + index.ToString();
                    pub = false;
                    l_bytes_client[index] = 0;
                }


                // A zero timeout on a .NET Socket means no limit, so socket calls do not time out
                // until the file phase sets 20-second limits.
                m_timeout = 0;
                mySocket.ReceiveTimeout = m_timeout;
                mySocket.SendTimeout = 0;

                // Disables the message control and the slot's socket event handling; Salir
                // re-enables both, passing the socket back at that point.
                F_set_enable_ms(tb_name, ms, false);
                F_set_sock_event_enabled(index, pub, false, null); //desabilita todos los controles asociados a este status

                // F_update_pgb runs asynchronously on the UI thread; its first argument is the
                // per-file percentage or one of the values -2 (zero-size header) and -1 (error)
                // used below.
                dlg_update_pgb show_data_in_ms = new dlg_update_pgb(F_update_pgb);

                // Blocking mode makes each Receive wait for data, which the byte loop relies on: a
                // return of 0 there is taken as the connection closing.
                mySocket.Blocking = true;

                ST.socket = mySocket;
                ST.index = index;
                ST.b_servidor = pub;
                ST.total_bytes = total_bytes;
                // ST is added to the shared list before the inner try, and Salir removes it again.
                list_sock_transfering.Add(ST);

                // An error anywhere below still ends at Salir, so the transfer is cleaned up.
                try
                {
                    F_play_sound(Localization.StringTable.Ushn1vyok(19158));

                    // The first entry-20062 message acknowledges the command; if it cannot be
                    // sent, connected is cleared so Salir also disables the control.
                    if (!F_send_msg(mySocket, Localization.StringTable.Ushn1vyok(20062)))
                    {
                        F_show_tooltip(Localization.StringTable.Ushn1vyok(18650) + rss_lang.GetString(Localization.StringTable.Ushn1vyok(2568)), 7000);
                        connected = false;
                        goto Salir;
                    }

                    // The read budget is the same in both branches except above 10000 files, where
                    // it is quadrupled; the pause before reading the folder list is 500 or 1000
                    // depending on whether fewer than 50 files are expected. For 20000 files:
                    // sleep 1000, m_timeout 4000000.
                    if (cant_files < 50) // para evitar perdidas y asl no poner un sleep muy grande para todos los casos
                    {
                        m_timeout = 1000000;
                        Thread.Sleep(500);
                    }
                    else
                    {
                        m_timeout = 1000000;
                        Thread.Sleep(1000);

                        if (cant_files > 10000)
                            m_timeout = 4000000;
                    }

                    // F_read_msg reports a timeout by setting m_timeout to 0 and a lost connection
                    // by clearing connected; each read below checks both before using the result.
                    string str_dest_folders = F_read_msg(mySocket, ref m_timeout, ref connected);

                    if (m_timeout == 0) // VERIFICANDO q no timeout
                        goto Salir;

                    if (!connected)
                        goto Salir;

                    // Received folders and files are only written under the chosen folder.
                    string dest_root = Path.GetFullPath(str_dest_folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;

                    // Everything from here to the end of the batch runs only if the reply starts
                    // with the entry-20086 prefix; otherwise control falls straight through to
                    // Salir.
                    if (str_dest_folders.StartsWith(Localization.StringTable.Ushn1vyok(20086)))
                    {
                        // The character at position 10, just past the ten-character prefix the
                        // code expects, is the sender's directory separator; Remove(0, 11) drops
                        // prefix and separator, leaving the newline-separated folder list.
                        string str_dirsep = str_dest_folders.Substring(10, 1);
                        str_dest_folders = str_dest_folders.Remove(0, 11);

                        // Comprobar q no exista ninguna carpeta con el mismo nombre
                        str_dest_folders = str_dest_folders.Replace(str_dirsep, Path.DirectorySeparatorChar.ToString());

                        if (str_dest_folders != "")
                        {
                            // Both loops stop before the last element of the split, which is the
                            // piece after the final newline.
                            string[] folders = str_dest_folders.Split('\n');
                            string folder_exist;

                            //hay q verificar si ya existe hasta q se detecte la 1era- y no verificar todas
                            for (int j1 = 0; j1 < folders.Length - 1; j1++)
                            {
                                // Only the first folder that already exists triggers the check;
                                // answering Yes breaks out of the loop, so later existing folders
                                // are not asked about.
                                if (Directory.Exists(dest_folder + folders[j1]))
                                {
                                    folder_exist = Localization.StringTable.Ushn1vyok(1166) + folders[j1].Replace(Path.DirectorySeparatorChar.ToString(), "") + Localization.StringTable.Ushn1vyok(1166); ;


                                    if (!evitar_ser_reemplazado)
                                    {
                                        string msj_hay_carpeta_en_destino = string.Format(rss_lang.GetString(Localization.StringTable.Ushn1vyok(20110)), folder_exist, dest_folder, dest_folder + Path.DirectorySeparatorChar + folder_exist);
                                        F_show_tooltip(Localization.StringTable.Ushn1vyok(18650) + msj_hay_carpeta_en_destino, 8000);
                                        // Entry 19222 is sent to the sender before aborting; the
                                        // same message is sent when no file stream can be opened.
                                        F_send_msg(mySocket, Localization.StringTable.Ushn1vyok(19222));

                                        MessageBox.Show(msj_hay_carpeta_en_destino);
                                        goto Salir;
                                    }
                                    else
                                    {
                                        // Yes continues the transfer into the existing folder; No
                                        // sends entry 19222 and aborts.
                                        if (MessageBox.Show(string.Format(rss_lang.GetString(Localization.StringTable.Ushn1vyok(20120)), folder_exist), Localization.StringTable.Ushn1vyok(24), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                        { break; }

                                        F_send_msg(mySocket, Localization.StringTable.Ushn1vyok(19222));

                                        goto Salir;
                                    }

                                }
                            }

                            // A folder is created only when it is missing and its full path stays
                            // under dest_root; a name resolving outside the root is not created,
                            // and no message is sent for it.
                            for (int j1 = 0; j1 < folders.Length - 1; j1++)
                            {
                                if (!Directory.Exists(dest_folder + folders[j1]) && Path.GetFullPath(dest_folder + folders[j1]).StartsWith(dest_root))
                                { Directory.CreateDirectory(dest_folder + folders[j1]); }
                            }
                        }

                        // A second entry-20062 message acknowledges the folder list.
                        if (!F_send_msg(mySocket, Localization.StringTable.Ushn1vyok(20062)))
                        {
                            F_show_tooltip(Localization.StringTable.Ushn1vyok(18650) + rss_lang.GetString(Localization.StringTable.Ushn1vyok(2568)), 7000);
                            goto Salir;
                        }

                        // From here socket reads and sends fail after 20 seconds, since Socket
                        // timeouts are in milliseconds.
                        mySocket.ReceiveTimeout = 20000;
                        mySocket.SendTimeout = 20000;

                        // j_error counts consecutive failed files; it is reset to 0 whenever a
                        // file's end-of-file exchange is reached.
                        int j_error = 0;
                        string str_print_path = "";
                        // total_recv_file_bytes accumulates across the whole batch, including
                        // skipped-as-identical and resumed bytes, and is the numerator of each
                        // overall percentage.
                        long total_recv_file_bytes = 0;
                        // The total size is formatted once, since it does not change during the
                        // batch.
                        string all_size = F_convert_bytes(total_bytes);
                        string registrado = rss_lang.GetString(Localization.StringTable.Ushn1vyok(13680));
                        string per = "";

                        m_timeout = 100;
                        // This reply decides how the destination folder's trailing separator
                        // (entry 1184) is handled before per-file paths are built by plain
                        // concatenation.
                        string nombre_archivo = F_read_msg(mySocket, ref m_timeout, ref connected);

                        if (m_timeout == 0) // VERIFICANDO q no timeout
                            goto Salir;

                        if (!connected)
                            goto Salir;

                        // Any reply other than entry 20132 takes the branch commented as Windows,
                        // which strips one trailing separator; entry 20132 makes sure one is
                        // present, rebuilding from str_dest_folder.
                        bool from_windows = (nombre_archivo != Localization.StringTable.Ushn1vyok(20132));
                        if (from_windows)
                        {//from windows
                            if (dest_folder.LastIndexOf(Localization.StringTable.Ushn1vyok(1184)) == dest_folder.Length - 1)
                                dest_folder = dest_folder.Remove(dest_folder.Length - 1, 1);
                        }
                        else
                        {//from mac
                            if (dest_folder.LastIndexOf(Localization.StringTable.Ushn1vyok(1184)) != dest_folder.Length - 1)
                                dest_folder = str_dest_folder + Localization.StringTable.Ushn1vyok(1184);
                        }

                        if (!F_send_msg(mySocket, Localization.StringTable.Ushn1vyok(20062)))
                        {
                            F_show_tooltip(Localization.StringTable.Ushn1vyok(18650) + rss_lang.GetString(Localization.StringTable.Ushn1vyok(2568)), 7000);
                            goto Salir;
                        }

                        // Update taskbar
                        Thread.MemoryBarrier();
                        // Only a transfer that finds the shared taskbar index at -1 takes it, and
                        // the barriers make the store visible to other threads; only that transfer
                        // reports to the taskbar and resets it at Salir.
                        if (int_index_progress_taskbar == -1)
                        {
                            int_index_progress_taskbar = index;
                            Thread.MemoryBarrier();
                            hay_error_taskbar = true;
                            F_progress_taskbar(0, true);
                        }

                        // Shows the progress bar set up for cant_files files.
                        F_set_visible_pgb(tb_name, pgb_name, true, lbl_f_name, cant_files);

                        // take speed
                        Thread speed_tr = new Thread(new ParameterizedThreadStart(F_time_and_MB_per_second));
                        // The speed thread receives the same ST instance registered in
                        // list_sock_transfering.
                        speed_tr.Start(ST);



                        // cuentas GA
                        List<string> list_file_devices = new List<string>();
                        PeerInfo node = F_get_peerInfo(pub, index);
                        // Reports the start of the batch with the peer's OS and the total size.
                        Analytics.F_Track_event(Localization.StringTable.Ushn1vyok(20142), Localization.StringTable.Ushn1vyok(20162), node.OS, total_bytes);



                        // Each iteration handles one file header; a failure inside it is caught at
                        // the end of the iteration so the next file can proceed, up to three in a
                        // row.
                        for (int j1 = 0; j1 < cant_files; j1++)
                        {

                            try
                            {

                                // Before a header the sender may send entry 20180 any number of
                                // times; each one resets dest_folder to the chosen folder without
                                // a trailing separator and is acknowledged with entry 20188.
                                while (true)
                                {
                                    m_timeout = 500;
                                    str = F_read_msg(mySocket, ref m_timeout, ref connected);

                                    if (m_timeout == 0) // VERIFICANDO q no timeout
                                        goto Salir;

                                    if (!connected)
                                        goto Salir;

                                    if (str == Localization.StringTable.Ushn1vyok(20180))
                                    {
                                        dest_folder = str_dest_folder;
                                        if (dest_folder.LastIndexOf(Localization.StringTable.Ushn1vyok(1184)) == dest_folder.Length - 1)
                                            dest_folder = dest_folder.Remove(dest_folder.Length - 1, 1);
                                        F_send_msg(mySocket, Localization.StringTable.Ushn1vyok(20188));
                                    }
                                    else
                                        break;
                                }

                                // start ok
                                int begin_nlinea_folder = str.IndexOf(Localization.StringTable.Ushn1vyok(1142));
                                // The header carries four bracketed fields in order: relative
                                // path, size, the sender's file identifier, and creation time;
                                // each search starts just past the previous closing marker.
                                int end_nlinea_folder = str.IndexOf(Localization.StringTable.Ushn1vyok(1148));

                                int begin_size_file = str.IndexOf(Localization.StringTable.Ushn1vyok(1142), end_nlinea_folder + 1);
                                int end_size_file = str.IndexOf(Localization.StringTable.Ushn1vyok(1148), begin_size_file + 1);

                                int begin_id_file = str.IndexOf(Localization.StringTable.Ushn1vyok(1142), end_size_file + 1);
                                int end_id_file = str.IndexOf(Localization.StringTable.Ushn1vyok(1148), begin_id_file + 1);

                                int begin_ctime_file = str.IndexOf(Localization.StringTable.Ushn1vyok(1142), end_id_file + 1);
                                int end_ctime_file = str.IndexOf(Localization.StringTable.Ushn1vyok(1148), begin_ctime_file + 1);

                                // ctime_file may be empty, in which case the creation time is left
                                // unchanged after the rename.
                                string ctime_file = str.Substring(begin_ctime_file + 1, end_ctime_file - begin_ctime_file - 1);

                                string nlinea_folder = str.Substring(begin_nlinea_folder + 1, end_nlinea_folder - begin_nlinea_folder - 1);

                                string size_file = str.Substring(begin_size_file + 1, end_size_file - begin_size_file - 1);

                                string nombre_file_enemisor = str.Substring(begin_id_file + 1, end_id_file - begin_id_file - 1);
                            
                                // Converts the sender's separators to local ones and removes every
                                // occurrence of entry 1172 before the relative path is joined to
                                // dest_folder.
                                nlinea_folder = nlinea_folder.Replace(str_dirsep, Path.DirectorySeparatorChar.ToString());

                                if (nlinea_folder.IndexOf(Localization.StringTable.Ushn1vyok(1172)) != -1)
                                    nlinea_folder = nlinea_folder.Replace(Localization.StringTable.Ushn1vyok(1172), "");
                                str_print_path = dest_folder + nlinea_folder;

                                // int_size_file is the declared length; the byte loop runs while
                                // fewer bytes than this have been counted for the file.
                                long int_size_file = Convert.ToInt64(size_file);

                                // total_recv_file_bytes_xfile counts bytes for the current file
                                // only, starting at the existing length when a partial file is
                                // resumed.
                                long total_recv_file_bytes_xfile = 0;
                                long size_file_enemisor = 0;

                                // A header ending with entry 20216 needs no stream: its size is
                                // added to the totals, progress is shown with mode -2, and the
                                // same acknowledge, read, acknowledge exchange as after a
                                // completed file follows.
                                if (str.EndsWith(Localization.StringTable.Ushn1vyok(20216))) // archivo 0bytes
                                {
                                    total_recv_file_bytes += int_size_file;
                                    // A transfer of empty files only has no size to divide by.
                                    temp = total_bytes == 0 ? 100 : (int)((total_recv_file_bytes * 100) / total_bytes);

                                    // per is the status text: overall percent, the file counter
                                    // such as 3 of 10, and received versus total size.
                                    per = temp.ToString() + Localization.StringTable.Ushn1vyok(20230) + registrado + Localization.StringTable.Ushn1vyok(68) + (j1 + 1).ToString() + Localization.StringTable.Ushn1vyok(1178) + cant_files.ToString() + Localization.StringTable.Ushn1vyok(20240) + F_convert_bytes(total_recv_file_bytes) + Localization.StringTable.Ushn1vyok(20250) + all_size;
                                    BeginInvoke(show_data_in_ms, -2, tb_name, pgb_name, lbl_f_name, false, str_print_path, false, per, temp);

                                    if (hay_error_taskbar) { F_progress_taskbar(temp, false); }

                                    F_send_msg(mySocket, Localization.StringTable.Ushn1vyok(20188));

                                    j_error = 0;
                                    m_timeout = 100;
                                    str = F_read_msg(mySocket, ref m_timeout, ref connected);

                                    if (m_timeout == 0) // VERIFICANDO q no timeout
                                        goto Salir;

                                    if (!connected)
                                        goto Salir;

                                    if (str == Localization.StringTable.Ushn1vyok(20180))
                                    {
                                        dest_folder = str_dest_folder;
                                        if (dest_folder.LastIndexOf(Localization.StringTable.Ushn1vyok(1184)) == dest_folder.Length - 1)
                                            dest_folder = dest_folder.Remove(dest_folder.Length - 1, 1);
                                    }

                                    F_send_msg(mySocket, Localization.StringTable.Ushn1vyok(20188));
                                    continue;
                                }


                                // 262144 bytes (256 KiB) matches the FileStream buffer size used
                                // below, so each Receive returns at most one buffer's worth.
                                byte[] dataFile = new byte[262144];


                                // A file too long to write safely, or outside the chosen folder, is skipped.
                                if (str_print_path.Length > 260 || !Path.GetFullPath(str_print_path).StartsWith(dest_root))
                                {
                                    total_recv_file_bytes_xfile += int_size_file;

                                    // Entry 20258 tells the sender to skip this file; the skipped
                                    // path is recorded with the entry-19728 prefix for display
                                    // after the batch.
                                    if (F_send_msg(mySocket, Localization.StringTable.Ushn1vyok(20258)))
                                    {
                                        list_file_devices.Add(Localization.StringTable.Ushn1vyok(19728) + str_print_path);

                                        continue;
                                    }
                                    else
                                    {
                                        F_show_tooltip(Localization.StringTable.Ushn1vyok(18650) + rss_lang.GetString(Localization.StringTable.Ushn1vyok(2568)), 6000);
                                        goto Salir;
                                    }
                                }

                                fileStream = null;
                                // An existing final file is either skipped, when the
                                // replace-avoidance flag is set and sizes match, or the new copy
                                // gets a numbered name.
                                if (System.IO.File.Exists(str_print_path))
                                {
                                    System.IO.FileInfo fi = new System.IO.FileInfo(str_print_path);

                                    // comprobar si el size de los equivalentes es el mismo
                                    if ((evitar_ser_reemplazado) && (int_size_file == fi.Length))
                                    {
                                        // A same-size match counts as already received: entry
                                        // 20278 tells the sender not to send it, and its length is
                                        // added to the totals.
                                        if (!F_send_msg(mySocket, Localization.StringTable.Ushn1vyok(20278))) // skip file already exists exactly
                                        {
                                            F_show_tooltip(Localization.StringTable.Ushn1vyok(18650) + rss_lang.GetString(Localization.StringTable.Ushn1vyok(2568)), 6000);
                                            goto Salir;
                                        }

                                        total_recv_file_bytes += fi.Length;
                                        // Example: total_bytes 4000 with 1000 bytes counted gives
                                        // 100000 / 4000 = 25 percent; the product is computed in
                                        // long before the cast.
                                        temp = (int)((total_recv_file_bytes * 100) / total_bytes);

                                        per = temp.ToString() + Localization.StringTable.Ushn1vyok(20230) + registrado + Localization.StringTable.Ushn1vyok(68) + (j1 + 1).ToString() + Localization.StringTable.Ushn1vyok(1178) + cant_files.ToString() + Localization.StringTable.Ushn1vyok(20240) + F_convert_bytes(total_recv_file_bytes) + Localization.StringTable.Ushn1vyok(20250) + all_size;
                                        BeginInvoke(show_data_in_ms, 100, tb_name, pgb_name, lbl_f_name, false, "", false, per, temp);

                                        if (hay_error_taskbar) { F_progress_taskbar(temp, false); }


                                        // Reads the sender's answer to the skip and acknowledges
                                        // it, then runs the same next-message exchange as after a
                                        // completed file.
                                        m_timeout = 500;
                                        str = F_read_msg(mySocket, ref m_timeout, ref connected);

                                        if (m_timeout == 0) // VERIFICANDO q no timeout
                                            goto Salir;

                                        if (!connected)
                                            goto Salir;

                                        F_send_msg(mySocket, Localization.StringTable.Ushn1vyok(20188));

                                        j_error = 0;
                                        m_timeout = 100;
                                        str = F_read_msg(mySocket, ref m_timeout, ref connected);

                                        if (m_timeout == 0) // VERIFICANDO q no timeout
                                            goto Salir;

                                        if (!connected)
                                            goto Salir;

                                        if (str == Localization.StringTable.Ushn1vyok(20180))
                                        {
                                            dest_folder = str_dest_folder;
                                            if (dest_folder.LastIndexOf(Localization.StringTable.Ushn1vyok(1184)) == dest_folder.Length - 1)
                                                dest_folder = dest_folder.Remove(dest_folder.Length - 1, 1);
                                        }

                                        F_send_msg(mySocket, Localization.StringTable.Ushn1vyok(20188));
                                        continue;
                                    }

                                    // buscar un nombre que no este en uso
                                    int nf = 1;
                                    while (true)
                                    {
                                        string nf_path = str_print_path.Substring(0, str_print_path.Length - fi.Extension.Length) + Localization.StringTable.Ushn1vyok(2902) + nf + fi.Extension;
                                        if (System.IO.File.Exists(nf_path))
                                            ++nf;
                                        else { str_print_path = nf_path; break; }
                                    }
                                }
                                else
                                {
                                    // No final file exists, so a leftover temporary file (the
                                    // final path plus the entry-20298 suffix) is continued instead
                                    // of restarted.
                                    string str_print_path_xTemp = str_print_path + Localization.StringTable.Ushn1vyok(20298);
                                    if (System.IO.File.Exists(str_print_path_xTemp))
                                    {
                                        str_print_path = str_print_path_xTemp;
                                        System.IO.FileInfo fi_fs = new System.IO.FileInfo(str_print_path_xTemp);

                                        // Append mode continues after the existing bytes; their
                                        // count is sent with entry 20316, and the same count is
                                        // added to both the per-file and overall totals.
                                        fileStream = new System.IO.FileStream(str_print_path, System.IO.FileMode.Append, System.IO.FileAccess.Write, System.IO.FileShare.None, 262144);

                                        if (!F_send_msg(mySocket, (Localization.StringTable.Ushn1vyok(20316) + fi_fs.Length.ToString())))
                                        {
                                            F_show_tooltip(Localization.StringTable.Ushn1vyok(18650) + rss_lang.GetString(Localization.StringTable.Ushn1vyok(2568)), 6000);
                                            goto Salir;
                                        }

                                        m_timeout = 500;
                                        str = F_read_msg(mySocket, ref m_timeout, ref connected);

                                        if (m_timeout == 0) // VERIFICANDO q no timeout
                                            goto Salir;

                                        if (!connected)
                                            goto Salir;

                                        total_recv_file_bytes += fi_fs.Length;
                                        total_recv_file_bytes_xfile = fi_fs.Length;
                                    }
                                }


                                // A new file is written under a temporary name, the final path
                                // plus the entry-20298 suffix, and renamed when complete. If the
                                // path raises ArgumentException, F_get_read_path supplies another;
                                // any other failure aborts the batch.
                                if (fileStream == null)
                                {
                                    try
                                    {
                                        str_print_path += Localization.StringTable.Ushn1vyok(20298);
                                        fileStream = new System.IO.FileStream(str_print_path, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None, 262144);
                                    }
                                    catch (System.ArgumentException)
                                    {
                                        str_print_path = F_get_read_path(str_print_path);
                                        fileStream = new System.IO.FileStream(str_print_path, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None, 262144);
                                    }
                                    catch (System.Exception)
                                    {
                                        goto Salir;
                                    }
                                }

                                if (fileStream == null)
                                {
                                    F_send_msg(mySocket, Localization.StringTable.Ushn1vyok(19222));
                                    goto Salir;
                                }

                                // Entry 20336 tells the sender the stream is open and the bytes
                                // can follow.
                                if (!F_send_msg(mySocket, Localization.StringTable.Ushn1vyok(20336)))
                                {
                                    F_show_tooltip(Localization.StringTable.Ushn1vyok(18650) + rss_lang.GetString(Localization.StringTable.Ushn1vyok(2568)), 6000);
                                    goto Salir;
                                }

                                // A file with size 0 but no zero-size marker skips the byte loop,
                                // so the UI is set to 100 here with the current overall
                                // percentage.
                                if (int_size_file == 0)
                                {
                                    per = temp.ToString() + Localization.StringTable.Ushn1vyok(20230) + registrado + Localization.StringTable.Ushn1vyok(68) + (j1 + 1).ToString() + Localization.StringTable.Ushn1vyok(1178) + cant_files.ToString() + Localization.StringTable.Ushn1vyok(20240) + F_convert_bytes(total_recv_file_bytes) + Localization.StringTable.Ushn1vyok(20250) + all_size;
                                    BeginInvoke(show_data_in_ms, 100, tb_name, pgb_name, lbl_f_name, false, str_print_path + Localization.StringTable.Ushn1vyok(18) + int_size_file.ToString(), false, per, temp);
                                }

                                // Only the count Receive returns is written. Example: a
                                // 1000000-byte file after one full 262144-byte read gives xfile =
                                // 26214400 / 1000000 = 26.
                                while (total_recv_file_bytes_xfile < int_size_file)
                                {
                                    try
                                    {
                                        size_file_enemisor = mySocket.Receive(dataFile);

                                        // Receive returning 0 on a blocking socket means the peer
                                        // closed the connection, so the stream is closed and the
                                        // batch aborts.
                                        if (size_file_enemisor == 0)
                                        {
                                            fileStream.Close();
                                            goto Salir; // posible error de red
                                        }

                                        fileStream.Write(dataFile, 0, (int)size_file_enemisor);

                                        total_recv_file_bytes_xfile += size_file_enemisor;
                                        total_recv_file_bytes += size_file_enemisor;

                                        int xfile = (int)((total_recv_file_bytes_xfile * 100) / int_size_file);
                                        temp = (int)((total_recv_file_bytes * 100) / total_bytes);

                                        per = temp.ToString() + Localization.StringTable.Ushn1vyok(20230) + registrado + Localization.StringTable.Ushn1vyok(68) + (j1 + 1).ToString() + Localization.StringTable.Ushn1vyok(1178) + cant_files.ToString() + Localization.StringTable.Ushn1vyok(20240) + F_convert_bytes(total_recv_file_bytes) + Localization.StringTable.Ushn1vyok(20250) + all_size;

                                        // The file path with its size (joined by entry 18) is
                                        // passed only when the file reaches 100; intermediate
                                        // updates send an empty path.
                                        if (xfile == 100)
                                            BeginInvoke(show_data_in_ms, xfile, tb_name, pgb_name, lbl_f_name, false, str_print_path + Localization.StringTable.Ushn1vyok(18) + int_size_file.ToString(), false, per, temp);
                                        else
                                            BeginInvoke(show_data_in_ms, xfile, tb_name, pgb_name, lbl_f_name, false, "", false, per, temp);



                                        if (hay_error_taskbar) { F_progress_taskbar(temp, false); }
                                        // Mirrors the overall count into the slot's shared counter
                                        // after each chunk.
                                        if (pub) { l_bytes_servidor[index] = total_recv_file_bytes; }
                                        else { l_bytes_client[index] = total_recv_file_bytes; }
                                    }
                                    catch (SocketException)
                                    {
                                        // A socket error, including a 20-second receive timeout,
                                        // aborts the whole batch, not just this file.
                                        goto Salir;
                                    }

                                }

                                // The stream is closed before the rename, since it was opened with
                                // FileShare.None.
                                if (fileStream != null)
                                {
                                    fileStream.Close();

                                    // The file gets its real name in any case, and its creation time
                                    // when the sender gave one.
                                    try
                                    {
                                        // Drops the last seven characters, the length the code
                                        // takes the temporary suffix to have, to get the final
                                        // name; a taken name is numbered the same way as above.
                                        string ntemp_path = str_print_path.Substring(0, str_print_path.Length - 7);

                                        if (System.IO.File.Exists(ntemp_path))
                                        {
                                            System.IO.FileInfo fi = new System.IO.FileInfo(ntemp_path);
                                            int nf = 1;
                                            while (true)
                                            {
                                                string nf_path = ntemp_path.Substring(0, ntemp_path.Length - fi.Extension.Length) + Localization.StringTable.Ushn1vyok(2902) + nf + fi.Extension;
                                                if (System.IO.File.Exists(nf_path))
                                                    ++nf;
                                                else { ntemp_path = nf_path; break; }

                                            }
                                        }

                                        // Rename and timestamp errors are swallowed, so a file can
                                        // stay under its temporary name while still counted as
                                        // received.
                                        System.IO.File.Move(str_print_path, ntemp_path);
                                        System.IO.FileInfo fi_temp = new System.IO.FileInfo(ntemp_path);
                                        // The creation time is parsed with the entry-20358 format
                                        // in the invariant culture.
                                        if (ctime_file != "")
                                            fi_temp.CreationTime = DateTime.ParseExact(ctime_file, Localization.StringTable.Ushn1vyok(20358), CultureInfo.InvariantCulture);
                                    }
                                    catch (System.Exception) { }
                                }

                                // Only a file declared with size 0 gets this extra read before the
                                // end-of-file exchange.
                                if (int_size_file == 0) // en este caso solo recibo si no hubo error de envio
                                {
                                    m_timeout = 100;
                                    str = F_read_msg(mySocket, ref m_timeout, ref connected);

                                    if (m_timeout == 0) // VERIFICANDO q no timeout
                                        goto Salir;

                                    if (!connected)
                                        goto Salir;
                                }

                                // End-of-file exchange: acknowledge, read the next message, reset
                                // the folder on entry 20180, acknowledge again; the sender's next
                                // message is then the following header.
                                F_send_msg(mySocket, Localization.StringTable.Ushn1vyok(20188));

                                j_error = 0;
                                m_timeout = 100;
                                str = F_read_msg(mySocket, ref m_timeout, ref connected);

                                if (m_timeout == 0) // VERIFICANDO q no timeout
                                    goto Salir;

                                if (!connected)
                                    goto Salir;

                                if (str == Localization.StringTable.Ushn1vyok(20180))
                                {
                                    dest_folder = str_dest_folder;
                                    if (dest_folder.LastIndexOf(Localization.StringTable.Ushn1vyok(1184)) == dest_folder.Length - 1)
                                        dest_folder = dest_folder.Remove(dest_folder.Length - 1, 1);
                                }
                            
                                F_send_msg(mySocket, Localization.StringTable.Ushn1vyok(20188));
                                continue; // recv_size preparado para recibir proximo file

                            }
                            catch (Exception)
                            {
                                // The sender is still acknowledged so the exchange can go on; the
                                // error is shown with mode -1 and a tooltip naming the path, and a
                                // third consecutive failure aborts the batch.
                                F_send_msg(mySocket, Localization.StringTable.Ushn1vyok(20188));

                                string msj_xerror_count = rss_lang.GetString(Localization.StringTable.Ushn1vyok(13680)) + Localization.StringTable.Ushn1vyok(68) + (j1 + 1).ToString() + Localization.StringTable.Ushn1vyok(1178) + cant_files.ToString();

                                BeginInvoke(show_data_in_ms, -1, tb_name, pgb_name, lbl_f_name, false, str_print_path, false, msj_xerror_count, temp);

                                j_error++;
                                F_show_tooltip(Localization.StringTable.Ushn1vyok(20400) + str_print_path + Localization.StringTable.Ushn1vyok(20430), 10000);

                                if (j_error == 3)
                                {
                                    F_show_tooltip(Localization.StringTable.Ushn1vyok(20498), 10000);
                                    goto Salir;
                                }

                            }

                        }


                        // Skipped-path entries are added as panels for the slot only after all
                        // files are processed.
                        foreach (string item in list_file_devices)
                        { F_add_panel_to_flp(index, pub, false, item, true); }


                        // Reached only when every iteration finished without a jump to Salir.
                        F_play_sound(Localization.StringTable.Ushn1vyok(20632));
                    }
                }
                catch (Exception)
                { }

            // Every jump lands here, as do normal completion and any exception caught in the file
            // phase; the steps close the stream, unregister ST, hide the bar and re-enable the
            // message control.
            Salir:

                if (fileStream != null)
                    fileStream.Close();


                if (list_sock_transfering.Contains(ST))
                {
                    list_sock_transfering.Remove(ST);
                }

                F_set_visible_pgb(tb_name, pgb_name, false, lbl_f_name, 0);

                F_set_enable_ms(tb_name, ms, true);

                // Only the transfer that claimed the taskbar slot frees it, setting the index back
                // to -1 and showing 100.
                if (hay_error_taskbar)
                {
                    int_index_progress_taskbar = -1;
                    Thread.MemoryBarrier();
                    F_progress_taskbar(100, false);
                    hay_error_taskbar = false;
                }


                // Socket events are re-enabled with the socket passed back, and the slot's byte
                // counter is set to -1.
                F_set_sock_event_enabled(index, pub, true, mySocket);
                if (pub)
                { l_bytes_servidor[index] = -1; }
                else
                { l_bytes_client[index] = -1; }

                // A lost connection disables the slot's control instead of leaving it ready for
                // another transfer.
                if (!connected)
                    F_disable_control(index, pub);

                // Exceptions raised before the inner try, or during these cleanup steps, reach the
                // outer catches, which return without running the remaining steps.
                return;
            }
            catch (System.InvalidOperationException) { }
            catch (Exception)
            { }


        }

        #endregion //-----------------------------------------------------------------------------------------

    }
}

/*
 * Tests the embedded web server by driving the main window and then talking HTTP to it.
 * StartWebServerWith opens the web server page, starts the server, drops files on it and waits for
 * the file count label to match. The tests then read the listing, whole and ranged downloads,
 * thumbnails, tags and uploads over sockets on WebServer.port. They rely on the static
 * WebServer.b_started flag, and Stop toggles the server off through the same click handler that
 * starts it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace FileTransfer.Tests
{
    public class WebServerTests
    {
        /// <summary>
        /// Returns the window with the server running and every given path shared; with two files
        /// the wait expects the localized "FilesCap" text followed by ": 2".
        /// </summary>
        private static Form1 StartWebServerWith(params string[] files)
        {
            Form1 form = Ui.StartMainWindow();
            Ui.Get<Button>(form, "btt_web_server").PerformClick();
            // Started first: a drop on a stopped server starts it and shares the files at once,
            // and the two page builds then race.
            Ui.Call(form, "btt_start_webserver_Click", null, EventArgs.Empty);
            // Waits for the start button to be enabled again as well as the flag, so the drop
            // below lands on a server whose start has finished.
            Assert.True(Ui.WaitFor(() => WebServer.b_started && Ui.Get<Button>(form, "btt_start_webserver").Enabled));
            TabPage page = Ui.Get<TabPage>(form, "tbg_web_server");
            DataObject drop = new DataObject(DataFormats.FileDrop, files);
            // The tab page is passed as sender, and the drop offers and allows only a copy.
            Ui.Call(form, "pnl_webserver_file_DragDrop", page, new DragEventArgs(drop, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
            Label count = Ui.Get<Label>(form, "lbl_web_server_nfile");
            // The flag is checked again because the wait only counts if the server is still up
            // once the listing shows every dropped file.
            Assert.True(Ui.WaitFor(() => WebServer.b_started && count.Text == form.rss_lang.GetString("FilesCap") + ": " + files.Length));
            return form;
        }

        /// <summary>
        /// Uses the same handler as starting, so it must only be called while the server runs;
        /// otherwise it would start it.
        /// </summary>
        private static void Stop(Form1 form)
        {
            Ui.Call(form, "btt_start_webserver_Click", null, EventArgs.Empty);
            Assert.True(Ui.WaitFor(() => !WebServer.b_started));
        }

        [Fact]
        public void DroppedFilesAreListedAndDownloadWholeOrInPart()
        {
            string folder = Ui.TempFolder();
            string small = Path.Combine(folder, "note.txt"), large = Path.Combine(folder, "data.bin");
            File.WriteAllText(small, "hello phone");
            // A fixed seed keeps the 300000 bytes the same on every run, and the size lets ranges
            // reach well into the file.
            byte[] data = new byte[300000];
            new Random(7).NextBytes(data);
            File.WriteAllBytes(large, data);
            Form1 form = StartWebServerWith(small, large);
            using (Ui.Closing(form))
            {
                int port = WebServer.port;
                string page = Http.Get(port, "/").Text;
                Assert.Contains("note.txt", page);
                Assert.Contains("data.bin", page);
                Assert.Contains("function enviarArquivos", page);

                Http whole = Http.Get(port, "/data.bin");
                Assert.Equal(data, whole.Body);
                // A plain path is sent as an attachment.
                Assert.StartsWith("attachment", whole.Header("Content-Disposition"));
                Assert.Equal("hello phone", Http.Get(port, "/PIMG/*note.txt").Text);

                // Both ends are inclusive: 499 - 100 + 1 = 400 bytes, and the total after the
                // slash is the file size.
                Http part = Http.Get(port, "/data.bin", "Range: bytes=100-499\n");
                Assert.Equal("206 Partial Content", part.Status);
                Assert.Equal("400", part.Header("Content-Length"));
                Assert.Equal("bytes 100-499/300000", part.Header("Content-Range"));
                Assert.Equal(data.Skip(100).Take(400), part.Body);
                // An open end runs to the last byte: 300000 - 299000 = 1000 bytes.
                Http rest = Http.Get(port, "/data.bin", "Range: bytes=299000-\n");
                Assert.Equal(data.Skip(299000), rest.Body);
                // A second, shorter request on the same connection is read alone.
                using (System.Net.Sockets.TcpClient client = new System.Net.Sockets.TcpClient("127.0.0.1", port))
                {
                    // The first request carries extra headers and a Range; the second has none and
                    // must get the whole file.
                    Assert.Equal("206 Partial Content", Http.Send(client, "GET /data.bin HTTP/1.1\nHost: 127.0.0.1\nRange: bytes=100-499\nUser-Agent: Phone\n").Status);
                    Assert.Equal(data, Http.Send(client, "GET /data.bin HTTP/1.1\n").Body);
                }

                // The page's own files.
                Assert.Equal(File.ReadAllBytes("../../../../../src/Web/img/play.png"), Http.Get(port, "/Music/*img/play.png").Body);
                // A name that is not shared gets the stop answer.
                Assert.Contains("404 Not Found", Http.Get(port, "/missing.txt").Text);
                Stop(form);
            }
        }

        [Fact]
        public void PicturesGetAThumbnailAndMusicItsTitleAndCover()
        {
            string folder = Ui.TempFolder();
            string picture = Path.Combine(folder, "beach.png"), song = Path.Combine(folder, "song.mp3");
            // The 600 by 400 picture is expected back as a 300 by 200 thumbnail, half on each
            // side.
            using (Bitmap bitmap = new Bitmap(600, 400))
                bitmap.Save(picture, ImageFormat.Png);
            // Ten silent MPEG-1 layer III frames of 417 bytes, then a tag with a title and a cover.
            byte[] frames = new byte[417 * 10];
            // Each frame starts with the same four header bytes at offsets 0, 417, up to 3753, and
            // the rest of each frame stays zero.
            for (int i = 0; i < 10; i++)
                new byte[] { 0xFF, 0xFB, 0x90, 0x64 }.CopyTo(frames, i * 417);
            File.WriteAllBytes(song, frames);
            byte[] cover = File.ReadAllBytes("../../../../../src/Web/img/close.png");
            // The tag is written into the file before it is shared, so the listing can show the
            // title and the cover can be fetched.
            using (TagLib.File tags = TagLib.File.Create(song))
            {
                tags.Tag.Title = "Night Song";
                tags.Tag.Pictures = new TagLib.IPicture[] { new TagLib.Picture(new TagLib.ByteVector(cover)) { Type = TagLib.PictureType.FrontCover, MimeType = "image/png" } };
                tags.Save();
            }
            Form1 form = StartWebServerWith(picture, song);
            using (Ui.Closing(form))
            {
                int port = WebServer.port;
                Assert.Contains("Night Song", Http.Get(port, "/").Text);
                // The cover must come back byte for byte as it was stored.
                Assert.Equal(cover, Http.Get(port, "/Img/*img/song.mp3").Body);
                using (Image thumbnail = Image.FromStream(new MemoryStream(Http.Get(port, "/Aplication/*beach.png").Body)))
                    Assert.Equal(new Size(300, 200), thumbnail.Size);
                Stop(form);
            }
        }

        /// <summary>
        /// The send blocks until the server answers, and that happens only after a dialog is
        /// answered. A long-running task keeps it off the test thread, which must stay free to
        /// wait.
        /// </summary>
        private static Task<Http> Upload(int port, string id, string name, byte[] data)
        {
            // As the page's script sends a file: its name in the part's Content-Type line.
            byte[] part = Encoding.UTF8.GetBytes("-----" + id + "\r\nContent-Disposition: form-data; name=\"file\"\r\nContent-Type: " + name + "\r\n\r\n");
            byte[] body = part.Concat(data).ToArray();
            // File-Size counts only the file's bytes, while Content-Length also counts the part
            // header that comes before them.
            string head = "PUT /upload HTTP/1.1\nHost: 127.0.0.1\nContent-Disposition: form-data; name=\"file\"; path=" + name
                + "\nFile-Size: " + data.Length + "\nFiles-Count: 1\nTransfer-ID: " + id + "\nContent-Length: " + body.Length + "\n";
            return Task.Factory.StartNew(() => Http.Send(port, head, body), TaskCreationOptions.LongRunning);
        }

        [Fact]
        public void APhoneUploadsIntoTheChosenFolderOrIsRefused()
        {
            string folder = Ui.TempFolder();
            Form1 form = Ui.StartMainWindow();
            using (Ui.Closing(form))
            {
                Ui.Call(form, "btt_start_webserver_Click", null, EventArgs.Empty);
                Assert.True(Ui.WaitFor(() => WebServer.b_started));
                byte[] data = Encoding.UTF8.GetBytes("a photo from the phone");

                // The timer keeps answering Yes and gives the folder while it runs, so it is
                // stopped before the next upload expects No.
                Timer yes = Ui.AnswerDialogs(DialogResult.Yes, folder);
                Task<Http> accepted = Upload(WebServer.port, "batch-1", "phone.txt", data);
                Assert.True(Ui.WaitFor(() => accepted.IsCompleted));
                yes.Stop();
                Assert.Equal("200 OK", accepted.Result.Status);
                Assert.Equal(data, File.ReadAllBytes(Path.Combine(folder, "phone.txt")));

                // A new Transfer-ID keeps this upload separate from the accepted batch.
                Timer no = Ui.AnswerDialogs(DialogResult.No, folder);
                Task<Http> refused = Upload(WebServer.port, "batch-2", "second.txt", data);
                Assert.True(Ui.WaitFor(() => refused.IsCompleted));
                no.Stop();
                // A refused upload still gets status 200, with "NO FILE NAME" as its reason, and
                // nothing is written.
                Assert.Equal("200 NO FILE NAME", refused.Result.Status);
                Assert.False(File.Exists(Path.Combine(folder, "second.txt")));
                Stop(form);
            }
        }
    }
}

/*
 * Runs the window's QR scan against a picture file named in the FILETRANSFER_CAMERA_IMAGE
 * environment variable. Picture draws a code with the program's own Qr_code.F_generate_qr_code and
 * pastes it onto a white page, or leaves the page blank. StartScan sets the variable, opens a
 * window and clicks the scan panel. Dialogs are answered by Ui.AnswerDialogs timers, and the
 * network test points FILETRANSFER_WIFI_NETWORKS at a file listing the networks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace FileTransfer.Tests
{
    public class QrScanTests
    {
        /// <summary>The camera's picture: the code the program draws, on a white page.</summary>
        private static string Picture(string code)
        {
            // Each call writes into a new temp folder, so pictures never overwrite each other.
            string file = Path.Combine(Ui.TempFolder(), "camera.png");
            using (PictureBox box = new PictureBox { Size = new Size(200, 200) })
            using (Bitmap page = new Bitmap(320, 320))
            using (Graphics graphics = Graphics.FromImage(page))
            {
                graphics.Clear(Color.White);
                if (code != null)
                {
                    Assert.True(Qr_code.F_generate_qr_code(code, box));
                    // The 200 by 200 code is drawn at 60,60, which centres it on the 320 by 320
                    // page with a 60-pixel white margin.
                    graphics.DrawImage(box.Image, 60, 60);
                }
                page.Save(file, ImageFormat.Png);
            }
            return file;
        }

        private static Form1 StartScan(string picture)
        {
            // A null picture removes the variable.
            Environment.SetEnvironmentVariable("FILETRANSFER_CAMERA_IMAGE", picture);
            // Sounds on, as a new user has them: a code found plays one.
            Form1 form = Ui.StartMainWindow(() => Properties.Settings.Default.sound_notification = true);
            Ui.Call(form, "pnl_scan_Click", null, EventArgs.Empty);
            return form;
        }

        [Theory]
        [InlineData("?DIRECT-Cam\n\n\rcam-pass1\n", "DIRECT-Cam")]
        // A link code carries the network after the link.
        [InlineData("http://127.0.0.1:1996/\nDIRECT-Link\n\rlink-pass1\n", "DIRECT-Link")]
        public void AScannedCodeJoinsTheNetworkItNames(string code, string network)
        {
            // Both networks named by the codes are listed, each with the key its code carries.
            string networks = Path.Combine(Ui.TempFolder(), "networks.txt");
            File.WriteAllLines(networks, new[] { "DIRECT-Cam,WPA2,CCMP,cam-pass1", "DIRECT-Link,WPA2,CCMP,link-pass1" });
            Environment.SetEnvironmentVariable("FILETRANSFER_WIFI_NETWORKS", networks);
            // Yes, should the adapter be on another network already and the program ask to leave it.
            Timer yes = Ui.AnswerDialogs(DialogResult.Yes, null);
            Form1 form = StartScan(Picture(code));
            using (Ui.Closing(form))
            {
                // The adapter gets up to 15 seconds to report the code's network as connected.
                Assert.True(Ui.WaitFor(() => Wlanapi.F_get_connect_SSID(form.h_wifi_h, form.wifi_guid) == network, 15000));
                // Scanning must have stopped once a code was read.
                Assert.False(Ui.Get<Qr_code>(form, "qr_code").b_is_scanning);
            }
            // The timer and the variable are cleared so later tests do not inherit them.
            yes.Stop();
            Environment.SetEnvironmentVariable("FILETRANSFER_WIFI_NETWORKS", null);
        }

        [Fact]
        public void ABareLinkNamesNoNetworkToJoin()
        {
            Timer ok = Ui.AnswerDialogs(DialogResult.OK, null);
            Form1 form = StartScan(Picture("http://127.0.0.1:1996/"));
            using (Ui.Closing(form))
            {
                // The timer collects the text of every dialog it answers into its Tag.
                List<string> messages = (List<string>)ok.Tag;
                Assert.True(Ui.WaitFor(() => messages.Count > 0));
                // Exactly one dialog is expected, and it must show the qr_in_net string.
                Assert.Equal(new[] { form.rss_lang.GetString("qr_in_net") }, messages);
            }
            ok.Stop();
        }

        [Fact]
        public void APictureWithoutACodeIsScannedUntilCancelled()
        {
            Form1 form = StartScan(Picture(null));
            using (Ui.Closing(form))
            {
                Qr_code scanner = Ui.Get<Qr_code>(form, "qr_code");
                Assert.True(scanner.b_is_scanning);
                // After 1.5 seconds on a blank page the scanner is still running and the panel is
                // still open.
                Ui.Pump(1500);
                Assert.True(scanner.b_is_scanning);
                Assert.Equal(0, form.pnl_scan_wifi_result.Top);
                Ui.Call(form, "OnCancelScanClick", null, EventArgs.Empty);
                Assert.False(scanner.b_is_scanning);
                Assert.NotEqual(0, form.pnl_scan_wifi_result.Top);
            }
        }

        [Fact]
        public void WithoutACameraThePanelCloses()
        {
            // Null removes the variable, so no picture is given to scan.
            Form1 form = StartScan(null);
            using (Ui.Closing(form))
            {
                Assert.False(Ui.Get<Qr_code>(form, "qr_code").b_is_scanning);
                // The panel counts as closed once its Top reaches the window's height.
                Assert.True(Ui.WaitFor(() => form.pnl_scan_wifi_result.Top == form.Height));
            }
        }
    }
}

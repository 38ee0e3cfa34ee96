/*
 * Supplies the main window's shared data holders, custom-drawn panels and the form helpers that
 * drive the Wi-Fi and QR scan overlay and tray notifications. Background threads reach the UI only
 * through Invoke or BeginInvoke, either on the form or on one of its controls. ScanWifiNetworks
 * asks the WLAN API for a scan. When that fails it falls back to the peer list: it sets
 * pnl_scan_wifi_result.type to 1 and calls ShowScanPanel. When type is 2, ShowScanPanel draws a
 * named viewfinder frame and starts qr_code.F_scan, and RemoveScanControls and HideWifiResultPanel
 * undo that state. Balloon notifications keep a target string in Tag, which OnBalloonTipClicked
 * later turns into opening a browser or connecting to a peer.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Net.Sockets;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using DirectShowLib;
using FileTransfer;
using Localization;
using ZXing;
using ZXing.Common;
using ZXing.Multi;
using ZXing.QrCode;

#endregion

namespace FileTransfer
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Runs once, before the first instance of Form1 is created or any static member is used,
        /// so int_version is already 6 whenever form code reads it.
        /// </summary>
        static Form1()
        {
            int_version = 6;
        }

        /// <summary>
        /// Carries a socket together with its index, the b_servidor flag and a running total_bytes
        /// count, so all four can be passed around as one object.
        /// </summary>
        public class Socket_transfering
        {
            public Socket socket;
            public int index;
            public bool b_servidor;
            /// <summary>
            /// A long, so the running count does not overflow at 2 GB as an int would.
            /// </summary>
            public long total_bytes;
        }

        /// <summary>
        /// Packs two strings, a third string and a count into one object, which fits the single
        /// argument object that BackgroundWorker.RunWorkerAsync accepts.
        /// </summary>
        public class arg_to_bgw
        {
            public string str_ssid;
            public string str_key;
            public string str_arg3;
            public int int_num_of_persons;
        }

        /// <summary>
        /// Groups the folder paths and file paths with an index and the servidor flag, so one
        /// reference can be handed to the send routine.
        /// </summary>
        public class arg_to_F_send_File_drop
        {
            public string[] array_folder;
            public string[] array_files;
            public int index;
            public bool servidor;
        }

        /// <summary>
        /// Chat-style bubble. When b_side_me is true, a purple rectangle sits at the left edge with
        /// a tail on its right; otherwise a light-blue rectangle is shifted 8 px right with a tail
        /// on its left. error turns either one red, and the content is the Image in Tag when Name
        /// is "img", or string_msg otherwise.
        /// </summary>
        public class MediaPanel : Panel
        {
            public string string_msg;
            /// <summary>
            /// Content width and height in pixels; the bubble is drawn 6 px wider and 10 px taller,
            /// so width 100 and height 20 give a 106 x 30 rectangle.
            /// </summary>
            public int int_msg_width;
            public int int_msg_height;
            /// <summary>
            /// Selects which side the bubble and its tail are drawn on, along with the fill color
            /// and text color.
            /// </summary>
            public bool b_side_me;
            /// <summary>
            /// Replaces the normal fill with red on both sides while keeping the same geometry.
            /// </summary>
            public bool error;

            public MediaPanel()
            {
                // With user painting and double buffering, OnPaint draws the whole bubble off
                // screen before showing it. ResizeRedraw repaints everything on resize, because
                // the shape depends on the field sizes and not on the invalidated area.
                SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
                         ControlStyles.AllPaintingInWmPaint |
                         ControlStyles.OptimizedDoubleBuffer, true);
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                // Text is drawn in 10-point Arial, and a new font is created on every paint.
                Font Arial = new Font("Arial", 10);
                var path = new System.Drawing.Drawing2D.GraphicsPath();

                if (b_side_me)
                {
                    Pen p;
                    path.StartFigure();
                    SolidBrush brush;
                    if (!error)
                    {
                        brush = new SolidBrush(Color.FromArgb(128, 0, 128));
                        p = new Pen(Color.FromArgb(128, 0, 128), 1);
                    }
                    else
                    {
                        brush = new SolidBrush(Color.Red);
                        p = new Pen(Color.Red);
                    }
                    // The rectangle starts at x 0, which leaves room on the right for the tail.
                    // For width 100 the rectangle spans x 0 to 106, and the panel must be at least
                    // 114 px wide for the tail tip to show.
                    var rect1 = new Rectangle(0, 0, int_msg_width + 6,
                                              int_msg_height + 10);
                    path.AddRectangle(rect1);
                    e.Graphics.FillPath(brush, path);

                    var p1 = new Point(int_msg_width + 6, 5); //pontos para indicar que está direita
                    var p2 = new Point(int_msg_width + 6, 12);
                    // The tip lies 8 px right of the rectangle's edge at y 5. The triangle p1, p3,
                    // p2 therefore has a flat edge on the rectangle from y 5 to 12 and points
                    // right.
                    var p3 = new Point(int_msg_width + 6 + 8, 5);

                    var pts1 = new[] {p1, p3, p2};

                    // The outline is drawn with a pen of the same color, so the edge matches the
                    // fill and the triangle blends into the body.
                    e.Graphics.DrawPath(p, path);
                    e.Graphics.FillPolygon(brush, pts1);

                    // In image mode Tag must hold an Image, or the cast throws during painting.
                    // The picture is inset 2 px and stretched to int_msg_width + 3 by
                    // int_msg_height.
                    if (Name == "img")
                    {
                        var img = (Image) Tag;
                        e.Graphics.DrawImage(img,
                                             new Rectangle(2, 2,
                                                           int_msg_width + 3,
                                                           int_msg_height));
                    }
                    else
                    {
                        // White text on the purple fill, inset 4 px from the left and 5 px from
                        // the top, wrapped inside a box 2 px wider than the content width.
                        e.Graphics.DrawString(string_msg,
                                              Arial,
                                              Brushes.White,
                                              new RectangleF(4, 5,
                                                             int_msg_width + 2,
                                                             int_msg_height));
                    }
                }
                else
                {
                    path.StartFigure();
                    Pen p;

                    SolidBrush brush;
                    if (!error)
                    {
                        brush = new SolidBrush(Color.FromArgb(111, 188, 249));
                        p = new Pen(Color.FromArgb(111, 188, 249), 1);
                    }
                    else
                    {
                        brush = new SolidBrush(Color.Red);
                        p = new Pen(Color.Red);
                    }

                    // Shifted 8 px right to leave the left margin for the tail. For width 100 the
                    // rectangle covers x 8 to 114, so this side needs the same 114 px panel width.
                    var rect1 = new Rectangle(8, 0, int_msg_width + 6,
                                              int_msg_height + 10);
                    path.AddRectangle(rect1);

                    e.Graphics.FillPath(brush, path);

                    //ajustar a esquerda
                    var p1 = new Point(8, 5);
                    var p2 = new Point(8, 12);
                    // The tip at x 1 makes the triangle point left from the rectangle's edge at x
                    // 8, mirroring the right-side tail.
                    var p3 = new Point(1, 5);

                    var pts1 = new[] {p1, p3, p2};

                    e.Graphics.DrawPath(p, path);
                    e.Graphics.FillPolygon(brush, pts1);

                    if (Name == "img")
                    {
                        var img = (Image) Tag;
                        // The image starts at x 10, 2 px inside the shifted rectangle, and matches
                        // the inset of the other side.
                        e.Graphics.DrawImage(img,
                                             new Rectangle(10, 2,
                                                           int_msg_width + 2,
                                                           int_msg_height));
                    }
                    else
                    {
                        // Black text on the light-blue fill, starting at x 12, which is 4 px
                        // inside the rectangle at x 8, as on the other side.
                        e.Graphics.DrawString(string_msg,
                                              Arial,
                                              Brushes.Black,
                                              new RectangleF(12, 5,
                                                             int_msg_width + 2,
                                                             int_msg_height));
                    }
                }
            }
        }

        /// <summary>
        /// Overlay panel that fills its client area with color. Because the background is never
        /// painted and the window is marked transparent, an alpha below 255 lets the parent's
        /// drawing show through. The form uses type to choose the peer-list or camera mode, and
        /// panel as an inner panel it shows or hides.
        /// </summary>
        public class Pnl_transparent : Panel
        {
            public Color color;
            public int type;
            public Panel panel;

            /// <summary>
            /// color ends up as the argument c, so a translucent color such as Color.FromArgb(180,
            /// 0, 0, 0) gives a dimmed overlay.
            /// </summary>
            public Pnl_transparent(Color c)
            {
                color = Color.Black;
                color = c;
            }

            /// <summary>
            /// Has the signature of an EventHandler, so it can be attached to an event such as a
            /// timer tick to repaint the overlay each time it fires.
            /// </summary>
            protected void TickHandler(object sender, EventArgs e)
            {
                InvalidateEx();
            }

            protected override CreateParams CreateParams
            {
                get
                {
                    CreateParams cp = base.CreateParams;
                    // Adds the extended window style bit WS_EX_TRANSPARENT, so windows beneath are
                    // painted first and this control paints over them.
                    cp.ExStyle |= 0x20;
                    return cp;
                }
            }

            /// <summary>
            /// Invalidates the parent's area under this control, children included, so the content
            /// behind is redrawn before the translucent fill is painted again. It does nothing
            /// while the control has no parent.
            /// </summary>
            protected void InvalidateEx()
            {
                if (Parent == null)
                    return;
                var rc = new Rectangle(Location, Size);
                Parent.Invalidate(rc, true);
            }

            protected override void OnPaintBackground(PaintEventArgs pevent)
            {
                //this disables the inherited background painting, so the background is not drawn twice
            }

            /// <summary>
            /// A fill with alpha below 255 blends with whatever the parent drew underneath. With a
            /// fully opaque color the panel just looks solid.
            /// </summary>
            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.FillRectangle(new SolidBrush(color), ClientRectangle);
            }
        }

        /// <summary>
        /// Label with the same transparent-window painting as Pnl_transparent. Because its OnPaint
        /// only fills the rectangle and never calls the base, the Label's Text is not drawn by this
        /// control.
        /// </summary>
        internal class lbl_transparent : Label
        {
            public Color color;
            public Panel panel;

            /// <summary>
            /// color ends up as c, and OnPaint uses it as the only thing drawn.
            /// </summary>
            public lbl_transparent(Color c)
            {
                color = Color.Black;
                color = c;
            }

            protected void TickHandler(object sender, EventArgs e)
            {
                InvalidateEx();
            }

            protected override CreateParams CreateParams
            {
                get
                {
                    CreateParams cp = base.CreateParams;
                    cp.ExStyle |= 0x20;
                    return cp;
                }
            }

            /// <summary>
            /// Invalidates the parent's area under the label, children included, so the background
            /// is repainted before the fill. It returns early while the label has no parent.
            /// </summary>
            protected void InvalidateEx()
            {
                if (Parent == null)
                    return;
                var rc = new Rectangle(Location, Size);
                Parent.Invalidate(rc, true);
            }

            protected override void OnPaintBackground(PaintEventArgs pevent)
            {
                //this disables the inherited background painting, so the background is not drawn twice
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.FillRectangle(new SolidBrush(color), ClientRectangle);
            }
        }
        /// <summary>
        /// Shows a message box captioned with StringTable.Get(24) on the UI thread. From a worker
        /// thread, Invoke blocks the caller until the user closes the box, so the worker resumes
        /// only after the message has been acknowledged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void F_show_Mbox(string msg, MessageBoxButtons btt, MessageBoxIcon icon)
        {
            Action a = () => {
                MessageBox.Show(msg,StringTable.Get(24), btt, icon);
            };
            if (InvokeRequired)
            {
                Invoke(a);
            }
            else
            {
                a();
            }
        }

        /// <summary>
        /// Loads an embedded image whose manifest resource name is StringTable.Get(2760) followed
        /// by img. Any failure, including a missing resource, is reported to Analytics and returns
        /// null, so callers get no image rather than an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        Image F_get_image(string img)
        {
            try
            {
                var assembly = Assembly.GetExecutingAssembly();
                return Image.FromStream(assembly.GetManifestResourceStream(
                                            StringTable.Get(2760) + img));
            }
            catch (Exception ex)
            {
                Analytics.F_send_exception(StringTable.Get(34794), ex);
                return null;
            }
        }

        /// <summary>
        /// Shows a tray balloon on the UI thread. BeginInvoke queues the work without blocking a
        /// worker caller. Each call creates its own NotifyIcon, and time is passed to
        /// ShowBalloonTip as the requested display time in milliseconds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void F_show_notification(ToolTipIcon toolTipIcon, string title,
                                        string text, int time, string str_url)
        {
            try
            {
                Action a = () =>
                               {
                                   // A null str_url means there is no click target. In that case
                                   // the balloon is skipped entirely when the window already has
                                   // focus, while balloons with a target are always shown.
                                   if (str_url == null)
                                   {
                                       if (ContainsFocus)
                                       {
                                           return;
                                       }
                                   }

                                   var containerControl = new Container();
                                   var notif =
                                       new NotifyIcon(containerControl);
                                   notif.Visible = true;
                                   // The form's own icon is reused, so the tray entry looks like
                                   // the application.
                                   notif.Icon = Icon;
                                   notif.BalloonTipIcon = toolTipIcon;
                                   notif.BalloonTipTitle = title;
                                   notif.BalloonTipText = text;
                                   notif.ShowBalloonTip(time);
                                   notif.Tag = str_url;
                                   // The icon leaves the tray when the balloon closes or is
                                   // clicked, and Tag carries the target to OnBalloonTipClicked.
                                   notif.BalloonTipClosed += delegate { notif.Visible = false; };
                                   notif.BalloonTipClicked += OnBalloonTipClicked;
                               };
                if (InvokeRequired)
                {
                    BeginInvoke(a);
                }
                else
                {
                    a();
                }
            }
            catch (Exception ex)
            {
                // This catch covers the direct call and the BeginInvoke call itself. When the
                // action is queued, exceptions thrown inside it surface later on the UI thread
                // instead.
                Analytics.F_send_exception(StringTable.Get(34820), ex);
            }
        }

        /// <summary>
        /// Guided start-up that blocks with Thread.Sleep, so it is meant for a non-UI thread. It
        /// switches to tbg_connect after 1.5 s, shows a 7000 ms tooltip, and after another 5 s
        /// switches to tbp_rede_new.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void RunStartupSequence()
        {
            Thread.Sleep(1500);
            // Invoke through btt_start_new runs the tab change on the thread that owns the
            // controls and waits for it, so the tab is already visible before the tooltip appears.
            btt_start_new.Invoke(new Action(() => tbc_main.SelectedTab = tbg_connect));
            F_show_tooltip(StringTable.Get(17492) + rss_lang.GetString(StringTable.Get(34862)), 7000);
            Thread.Sleep(5000);
            btt_start_new.Invoke(new Action(() => tbc_main.SelectedTab = tbp_rede_new));
        }

        /// <summary>
        /// Swaps the search button for the overlay's inner panel and raises the overlay above the
        /// other controls. Refresh forces a repaint now instead of waiting for the message loop.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ShowWifiResultPanel()
        {
            btt_search_rede.Visible = false;
            pnl_scan_wifi_result.panel.Visible = true;
            pnl_scan_wifi_result.BringToFront();
            Refresh();
        }

        /// <summary>
        /// Moves the overlay to the top-left corner, where it covers the form (HideWifiResultPanel
        /// parks it at y = Height), hides its inner panel and dims it with black at alpha 180. type
        /// 2 draws a camera frame and starts scanning; any other type fills in peer search results.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ShowScanPanel()
        {
            pnl_scan_wifi_result.Location = new Point(0, 0);
            pnl_scan_wifi_result.panel.Visible = false;
            pnl_scan_wifi_result.color = Color.FromArgb(180, 0, 0, 0);
            if (pnl_scan_wifi_result.type != 2)
            {
                F_add_peer_search_result();
            }
            else
            {
                // Back button placed 2 px from the top and right edges. With a form width of 600
                // it sits at x 573. Its Click handler, OnCancelScanClick, stops the scan and
                // closes the overlay.
                var pnl_btt_Back = new Panel();
                pnl_btt_Back.Name = StringTable.Get(34874);
                pnl_btt_Back.Size = new Size(25, 25);
                pnl_btt_Back.Location = new Point(Width - pnl_btt_Back.Width - 2,
                                                  2);
                // If the resource is missing, F_get_image returns null and the button simply shows
                // no image.
                pnl_btt_Back.BackgroundImage = F_get_image(StringTable.Get(34916));
                pnl_btt_Back.BackgroundImageLayout = ImageLayout.Stretch;
                pnl_btt_Back.Cursor = Cursors.Hand;
                pnl_btt_Back.Click += OnCancelScanClick;
                Controls.Add(pnl_btt_Back);
                pnl_btt_Back.BringToFront();

                // The frame uses two vertical bars 2 px wide and 200 px tall, centred on the form
                // and offset 130 px to each side. For a 600 x 400 form, pnl1 is at (169, 100) and
                // pnl2 at (429, 100).
                int width = 2;
                var pnl1 = new Panel();
                pnl1.Name = StringTable.Get(34950);
                pnl1.BackColor = Color.White;
                pnl1.Size = new Size(width, 200);
                pnl1.Location = new Point((Width - pnl1.Width) / 2 - 130,
                                          (Height - pnl1.Height) / 2);

                var pnl2 = new Panel();
                pnl2.Name = StringTable.Get(34970);
                pnl2.BackColor = Color.White;
                pnl2.Size = new Size(width, 200);
                pnl2.Location = new Point((Width - pnl2.Width) / 2 + 130,
                                          (Height - pnl2.Height) / 2);

                var pnl1_1 = new Panel();
                pnl1_1.Name = StringTable.Get(34990);
                pnl1_1.Size = new Size(16, width);
                // The 16 px corner ticks sit at the top and bottom of each bar. pnl1_2 sits at y =
                // 100 + 200 = 300, just below the bar, in the 600 x 400 example.
                pnl1_1.Location = pnl1.Location;
                pnl1_1.BackColor = Color.White;

                var pnl1_2 = new Panel();
                pnl1_2.Name = StringTable.Get(35010);
                pnl1_2.Size = new Size(16, width);
                pnl1_2.Location = new Point(pnl1.Location.X,
                                            pnl1.Location.Y + pnl1.Height);
                pnl1_2.BackColor = Color.White;

                var pnl2_2 = new Panel();
                pnl2_2.Name = StringTable.Get(35030);
                pnl2_2.Size = new Size(16, width);
                // The right-hand ticks end flush with pnl2's outer edge: x = 429 - 16 + 2 = 415 in
                // the 600 x 400 example, with pnl2_2 at the top and pnl2_1 at the bottom.
                pnl2_2.Location = new Point(pnl2.Location.X - pnl2_2.Width +
                                            pnl2.Width, pnl2.Location.Y);
                pnl2_2.BackColor = Color.White;

                var pnl2_1 = new Panel();
                pnl2_1.Name = StringTable.Get(35050);
                pnl2_1.Size = new Size(16, width);
                pnl2_1.Location = new Point(pnl2.Location.X - pnl2_1.Width +
                                            pnl2.Width,
                                            pnl2.Location.Y + pnl2.Height);
                pnl2_1.BackColor = Color.White;

                var panel = new Panel();
                // A 210 px horizontal line centred between the bars, 2 px below their top; at
                // width 600 it starts at x 195.
                panel.Size = new Size(210, 1);
                panel.Location = new Point((Width - panel.Width) / 2,
                                           pnl1.Location.Y+2);
                panel.BackColor = Color.White;
                panel.Name = StringTable.Get(35070);

                // Every frame part carries a name from StringTable so that RemoveScanControls can
                // find it by the same keys. After adding, BringToFront puts each part above the
                // overlay, and the last one called ends up topmost.
                Controls.Add(pnl1);
                Controls.Add(pnl2);

                Controls.Add(pnl1_1);
                Controls.Add(pnl1_2);
                Controls.Add(pnl2_2);
                Controls.Add(pnl2_1);
                Controls.Add(panel);

                pnl1.BringToFront();
                pnl2.BringToFront();
                pnl1_1.BringToFront();
                pnl1_2.BringToFront();
                pnl2_2.BringToFront();
                pnl2_1.BringToFront();
                panel.BringToFront();
                
                // The scanner is handed the overlay. If F_scan returns false, F_show_panel(false)
                // closes the scan view instead of leaving an empty frame on screen.
                if (!qr_code.F_scan(pnl_scan_wifi_result))
                {
                    F_show_panel(false);
                }
            }
            Refresh();
        }

        /// <summary>
        /// Removes the back button and the seven frame parts by the names ShowScanPanel gave them.
        /// RemoveByKey has no effect when no control has a given name, so this can run after either
        /// overlay mode.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void RemoveScanControls()
        {
            try
            {
                Controls.RemoveByKey(StringTable.Get(34950));
                Controls.RemoveByKey(StringTable.Get(34970));

                Controls.RemoveByKey(StringTable.Get(34990));
                Controls.RemoveByKey(StringTable.Get(35010));
                Controls.RemoveByKey(StringTable.Get(35030));
                Controls.RemoveByKey(StringTable.Get(35050));
                Controls.RemoveByKey(StringTable.Get(35070));
                Controls.RemoveByKey(StringTable.Get(34874));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Hides the overlay by moving it below the visible area rather than making it invisible.
        /// It stops the camera only in type 2, and resets type to 0, so a caller must set type
        /// again before the next ShowScanPanel.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void HideWifiResultPanel()
        {
            pnl_scan_wifi_result.Location = new Point(0, Height);
            btt_search_rede.Visible = true;
            if (pnl_scan_wifi_result.type == 2)
            {
                qr_code.F_stop_scan();
            }
            pnl_scan_wifi_result.type = 0;
        }

        /// <summary>
        /// Click handler of the back button: it stops the QR scan, records an Analytics event and
        /// closes the overlay through F_show_panel(false).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnCancelScanClick(object o, EventArgs i)
        {
            qr_code.F_stop_scan();
            Analytics.F_Track_event(StringTable.Get(2292),StringTable.Get(2312),
                              StringTable.Get(35090));
            F_show_panel(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void HideScanPanel()
        {
            F_show_panel(false);
        }

        /// <summary>
        /// Runs F_set_firewall_ready on the calling thread and then queues bgw_bindar and the
        /// deviceDiscover receive loop onto the UI thread. BeginInvoke needs the form's handle to
        /// exist, and any exception here is swallowed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void PrepareNetworkAsync()
        {
            try
            {
                F_set_firewall_ready();
                BeginInvoke(new Action(() =>
                                           {
                                               bgw_bindar.
                                                   RunWorkerAsync
                                                   ();
                                               deviceDiscover.
                                                   StartReceive
                                                   ();
                                           }));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Requests a WLAN scan on h_wifi_h and wifi_guid while the search animation worker runs.
        /// Code 0 returns with the animation still running. Other codes fall back to the peers
        /// known to deviceDiscover and open the peer overlay with whatever networks can be listed,
        /// or show a message when there are none. Codes 5023 and 1168 first refresh the GUID and
        /// retry.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ScanWifiNetworks()
        {
            try
            {
                // RunWorkerAsync throws InvalidOperationException on a busy worker, so it is
                // started only when idle, and a scan already in progress makes this call do
                // nothing.
                if (!bgw_gif_btt_search.IsBusy)
                {
                    if (!bgw_gif_btt_search.IsBusy)
                        bgw_gif_btt_search.RunWorkerAsync();
                    // Allows at most two WlanScan calls. For example, 1168 with no peers at i = 0
                    // refreshes the GUID and sets i to 1, and a second 1168 with no peers then
                    // hits i == max_retry_count and shows the message.
                    const int max_retry_count = 1;

                    int i = 0;
                    while (true)
                    {
                        uint dwResult = Wlanapi.WlanScan(h_wifi_h,
                                                         ref wifi_guid,
                                                         IntPtr.Zero,
                                                         IntPtr.Zero,
                                                         IntPtr.Zero);

                        switch (dwResult)
                        {
                            case 0:
                                {
                                    // Sets b_scan_by_evrilio to record that a scan was requested
                                    // from here, then returns without stopping the animation.
                                    b_scan_by_evrilio = true;
                                    return;
                                }
                            case 0x80342002:
                            case 5:
                                {
                                    if (bgw_gif_btt_search.IsBusy)
                                        bgw_gif_btt_search.CancelAsync();
                                    // Web peers are merged into list_peerInfo first, so the count
                                    // check below includes them.
                                    deviceDiscover.F_append_web_to_peers();
                                    if (deviceDiscover.list_peerInfo.
                                            Count > 0)
                                    {
                                        // The UI update is queued on the form. A null result from
                                        // F_get_networks becomes an empty list, so
                                        // F_update_cbbx_list_rede always gets a list. type is set
                                        // to 1 before ShowScanPanel so that it takes the
                                        // peer-results branch.
                                        BeginInvoke(new Action(() =>
                                                                   {
                                                                       List
                                                                           <
                                                                           Wlanapi
                                                                           .
                                                                           WLAN_AVAILABLE_NETWORK
                                                                           >
                                                                           netWorks =
                                                                           F_get_networks
                                                                               ();
                                                                       if (
                                                                           netWorks
                                                                               ==
                                                                           null)
                                                                       {
                                                                           netWorks
                                                                               =
                                                                               new List
                                                                                   <
                                                                                   Wlanapi
                                                                                   .
                                                                                   WLAN_AVAILABLE_NETWORK
                                                                                   >
                                                                                   ();
                                                                       }
                                                                       F_update_cbbx_list_rede
                                                                           (
                                                                           netWorks
                                                                           );
                                                                       F_show_pnl_search_people
                                                                           ();
                                                                       pnl_scan_wifi_result
                                                                           .
                                                                           type
                                                                           =
                                                                           1;
                                                                       ShowScanPanel
                                                                           ();
                                                                   }));
                                    }
                                    else
                                    {
                                        // No peers and no usable scan: only a localized message is
                                        // shown, and the overlay stays closed.
                                        F_show_Mbox(
                                                    rss_lang.GetString(
                                                                       StringTable
                                                                           .Get(
                                                                              25650))
                                                    , MessageBoxButtons.OK,
                                                    MessageBoxIcon.
                                                        Asterisk);
                                    }
                                    return;
                                }
                            case 5023:
                            case 1168:
                                {
                                    deviceDiscover.F_append_web_to_peers();
                                    if (
                                        deviceDiscover.list_peerInfo.Count > 0)
                                    {
                                        // In this case the animation is cancelled only once peers
                                        // are found or retries run out, so it keeps running across
                                        // a retry.
                                        if (bgw_gif_btt_search.IsBusy)
                                            bgw_gif_btt_search.CancelAsync();
                                        BeginInvoke(new Action(() =>
                                                                   {
                                                                       List
                                                                           <
                                                                           Wlanapi
                                                                           .
                                                                           WLAN_AVAILABLE_NETWORK
                                                                           >
                                                                           netWorks =
                                                                           F_get_networks
                                                                               ();
                                                                       if (
                                                                           netWorks
                                                                               ==
                                                                           null)
                                                                       {
                                                                           netWorks
                                                                               =
                                                                               new List
                                                                                   <
                                                                                   Wlanapi
                                                                                   .
                                                                                   WLAN_AVAILABLE_NETWORK
                                                                                   >
                                                                                   ();
                                                                       }
                                                                       F_update_cbbx_list_rede
                                                                           (
                                                                           netWorks
                                                                           );
                                                                       F_show_pnl_search_people
                                                                           ();
                                                                       pnl_scan_wifi_result
                                                                           .type =
                                                                           1;
                                                                       ShowScanPanel
                                                                           ();
                                                                   }));
                                        return;
                                    }
                                    if (i == max_retry_count)
                                    {
                                        if (bgw_gif_btt_search.IsBusy)
                                            bgw_gif_btt_search.CancelAsync(
                                                                           );
                                        F_show_Mbox(
                                                    rss_lang.GetString(
                                                                       StringTable
                                                                           .Get(
                                                                              25670))
                                                    , MessageBoxButtons.OK,
                                                    MessageBoxIcon.
                                                        Asterisk);
                                        return;
                                    }
                                    // Reloads wifi_guid before the next WlanScan.
                                    F_get_wifi_guid();
                                    i++;
                                    continue;
                                }
                            // Any other code cancels the animation and uses the same peer
                            // fallback. When there are no peers, the message is the localized
                            // text, then StringTable.Get(35120), then the code in decimal;
                            // dwResult 87 would end the text with "87".
                            default:
                                {
                                    if (bgw_gif_btt_search.IsBusy)
                                        bgw_gif_btt_search.CancelAsync();

                                    deviceDiscover.F_append_web_to_peers();
                                    if (
                                        deviceDiscover.list_peerInfo.Count > 0)
                                    {
                                        BeginInvoke(new Action(() =>
                                                                   {
                                                                       List
                                                                           <
                                                                           Wlanapi
                                                                           .
                                                                           WLAN_AVAILABLE_NETWORK
                                                                           >
                                                                           netWorks =
                                                                           F_get_networks
                                                                               ();
                                                                       if (
                                                                           netWorks
                                                                               ==
                                                                           null)
                                                                       {
                                                                           netWorks
                                                                               =
                                                                               new List
                                                                                   <
                                                                                   Wlanapi
                                                                                   .
                                                                                   WLAN_AVAILABLE_NETWORK
                                                                                   >
                                                                                   ();
                                                                       }
                                                                       F_update_cbbx_list_rede
                                                                           (
                                                                           netWorks
                                                                           );
                                                                       F_show_pnl_search_people
                                                                           ();
                                                                       pnl_scan_wifi_result
                                                                           .type =
                                                                           1;
                                                                       ShowScanPanel
                                                                           ();
                                                                   }));
                                    }
                                    else
                                    {
                                        F_show_Mbox(
                                                    rss_lang.GetString(
                                                                       StringTable
                                                                           .Get(
                                                                              35110))
                                                    + StringTable.Get(35120) +
                                                    dwResult.ToString(),
                                                    MessageBoxButtons.OK,
                                                    MessageBoxIcon.Asterisk);
                                    }
                                    return;
                                }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Starts GifWorker only when it is idle, avoiding the InvalidOperationException that
        /// RunWorkerAsync throws on a busy worker, so repeated calls are harmless.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void StartAnimation()
        {
            if (!GifWorker.IsBusy)
            {
                GifWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Calls F_start_server directly on the calling thread and returns only when it returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void StartServerAsync()
        {
            F_start_server();
        }

        /// <summary>
        /// Each call starts a new thread running F_prepare_to_connect. The thread is not marked
        /// IsBackground, so it keeps the process alive until that method returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ConnectInBackground()
        {
            var th = new Thread(F_prepare_to_connect);
            th.Start();
        }

        /// <summary>
        /// Calls the parameterless overload of F_update_cbbx_list_rede.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void RefreshNetworkList()
        {
            F_update_cbbx_list_rede();
        }

        /// <summary>
        /// Handles clicks on the balloons created in F_show_notification. It hides the clicked tray
        /// icon, then opens a browser when the Tag string starts with StringTable.Get(24210), or
        /// otherwise connects to that peer, ignoring any failure. With no Tag it restores and
        /// activates the window unless it already has focus.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnBalloonTipClicked(object o, EventArgs e)
        {
            var notifyIcon = (NotifyIcon) o;
            notifyIcon.Visible = false;
            if (notifyIcon.Tag != null)
            {
                try
                {
                    var str = (string) notifyIcon.Tag;
                    if (str.StartsWith(StringTable.Get(24210)))
                        F_open_browser(str);
                    else
                        F_connect_peer(str);
                }
                catch (Exception)
                {
                }
            }
            else
            {
                if (ContainsFocus)
                {
                    return;
                }

                // A minimized window is restored first so that Activate brings it back on screen
                // and does not merely select it in the taskbar.
                if (WindowState == FormWindowState.Minimized)
                {
                    WindowState = FormWindowState.Normal;
                }
                Activate();
            }
        }
    }
}

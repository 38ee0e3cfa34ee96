/*
 * Tests the main window's page buttons, the settings page and a few window details: a text box
 * hint, the notice's size and drawing, and the developer form. Each test starts a window with the
 * known settings from Ui.StartMainWindow and hides it when done. The settings test then reloads
 * what was saved and builds a second window to check that every changed value comes back.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace FileTransfer.Tests
{
    public class PagesAndSettingsTests
    {
        [Fact]
        public void EachSideButtonOpensItsPage()
        {
            Form1 form = Ui.StartMainWindow();
            using (Ui.Closing(form))
            {
                TabControl pages = Ui.Get<TabControl>(form, "tbc_main");
                // Each pair holds a side button's name and the tab page that button must select.
                foreach (var pair in new[] {
                    new[] { "btt_slt_tbp_cnnt", "tbg_connect" }, new[] { "btt_slt_tbp_clt", "tbg_chat" },
                    new[] { "btt_slt_tbp_conf", "tbp_settings" }, new[] { "btt_web_server", "tbg_web_server" },
                    new[] { "btt_slt_tbp_svdr", "tbp_rede_new" } })
                {
                    Ui.Get<Button>(form, pair[0]).PerformClick();
                    Assert.Same(Ui.Get<TabPage>(form, pair[1]), pages.SelectedTab);
                }
            }
        }

        [Fact]
        public void SettingsAreSavedAndReadBackAtTheNextStart()
        {
            Form1 form = Ui.StartMainWindow();
            using (Ui.Closing(form))
            {
                Ui.Get<Button>(form, "btt_slt_tbp_conf").PerformClick();
                // Another language: its resource file is loaded and saved.
                Ui.Get<ComboBox>(form, "cbx_idoma").SelectedIndex = 2;
                // Index 2 is expected to be Spanish, shown by both the saved culture name and a
                // string from the loaded resources.
                Assert.Equal("es-ES", Properties.Settings.Default.app_language);
                Assert.Equal("Hecho.", form.rss_lang.GetString("sucesso"));

                // Clicking a colour button gives the window that button's own back colour.
                Button colour = Ui.Get<Button>(form, "button24");
                colour.PerformClick();
                Assert.Equal(colour.BackColor, form.BackColor);

                TextBox name = Ui.Get<TextBox>(form, "tbx_name");
                // The colon is dropped when the name is saved, so Office: PC becomes Office PC.
                name.Text = "Office: PC";
                Ui.Call(form, "btt_stt_change_name_Click", null, null);
                Assert.Equal("Office PC", Properties.Settings.Default.PC_name);
                // A name of nothing but refused characters is not taken.
                name.Text = "::";
                // Once its refused characters are removed, this name is empty, so the saved name
                // must not change.
                Ui.Call(form, "btt_stt_change_name_Click", null, null);
                Assert.Equal("Office PC", Properties.Settings.Default.PC_name);

                Ui.Get<CheckBox>(form, "cbx_sound_notf").Checked = true;
                Ui.Get<CheckBox>(form, "ckbx_accept_aut").Checked = false;
                Ui.Get<CheckBox>(form, "cbx_adv_segurity").Checked = true;
            }
            // Reload discards in-memory values, so the second window sees only what was actually
            // saved.
            Properties.Settings.Default.Reload();
            Form1 form2 = new Form1();
            using (Ui.Closing(form2))
            {
                form2.Show();
                // Pumping lets the new window handle its pending messages before its controls are
                // read.
                Ui.Pump(300);
                Assert.Equal("Office PC", Ui.Get<TextBox>(form2, "tbx_name").Text);
                Assert.Equal(2, Ui.Get<ComboBox>(form2, "cbx_idoma").SelectedIndex);
                Assert.Equal(Ui.Get<Button>(form2, "button24").BackColor, form2.BackColor);
                Assert.True(Ui.Get<CheckBox>(form2, "cbx_sound_notf").Checked);
                Assert.False(Ui.Get<CheckBox>(form2, "ckbx_accept_aut").Checked);
                Assert.True(Ui.Get<CheckBox>(form2, "cbx_adv_segurity").Checked);
            }
        }

        [Fact]
        public void TheHintOfATextBoxHidesWhileItHasText()
        {
            Form1 form = Ui.StartMainWindow();
            using (Ui.Closing(form))
            {
                // The find-peer box sits on tbg_server, so that page is selected first.
                Ui.Get<TabControl>(form, "tbc_main").SelectedTab = Ui.Get<TabPage>(form, "tbg_server");
                TextBox box = Ui.Get<TextBox>(form, "tbx_find_peer");
                Label hint = Ui.Get<Label>(form, "lbl_wt_tbx_find_peer");
                box.Text = "192.168.0.9";
                // There is no pumping between the assignments, so the hint must follow the text as
                // soon as it is set.
                Assert.False(hint.Visible);
                box.Text = "";
                Assert.True(hint.Visible);
            }
        }

        [Fact]
        public void ANoticeIsAsLargeAsItsTextAndDrawsIt()
        {
            Form1 form = Ui.StartMainWindow();
            using (Ui.Closing(form))
            using (Bitmap bitmap = new Bitmap(300, 30))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                form.F_show_tooltip("Error: Wrong password.", 5000);
                Control notice = Ui.Get<Control>(Ui.Get<ToolTip>(form, "ttp_ntfc"), "tooltip_window");
                Size text = TextRenderer.MeasureText("Error: Wrong password.", new Font("Calibri", 11f));
                Assert.True(Ui.WaitFor(() => notice.Visible));
                // The expected size is the text measured in Calibri 11 plus 29 pixels across and 6
                // down; text measuring 150 by 18 would give 179 by 24.
                Assert.Equal(new Size(text.Width + 29, text.Height + 6), notice.Size);

                // The bitmap starts black, so any white pixel found later can only come from the
                // drawn text.
                graphics.Clear(Color.Black);
                Rectangle bounds = new Rectangle(0, 0, 300, 30);
                // The draw handler is called by hand over the bitmap. It gets the window's back
                // colour as background and white as fore colour.
                Ui.Call(form, "ttp_ntfc_Draw", Ui.Get<ToolTip>(form, "ttp_ntfc"), new DrawToolTipEventArgs(graphics, null, form, bounds, "Notice text", form.BackColor, Color.White, Control.DefaultFont));
                bool white = false;
                // The scan stops at the first white pixel it finds.
                for (int x = 0; x < 300 && !white; x++)
                    for (int y = 0; y < 30 && !white; y++)
                        white = bitmap.GetPixel(x, y).ToArgb() == Color.White.ToArgb();
                Assert.True(white);
                // Pixel 1,1 lies inside the bounds and must be filled with the window's back
                // colour rather than left black.
                Assert.Equal(form.BackColor.ToArgb(), bitmap.GetPixel(1, 1).ToArgb());
            }
        }

        [Fact]
        public void TheDeveloperFormOpensAndCloses()
        {
            Form1 form = Ui.StartMainWindow();
            using (Ui.Closing(form))
            {
                Form developer = null;
                // Queued work runs only when messages are pumped, and nothing pumps before the
                // asserts. So the developer form's own message loop must run it, and clicking the
                // form's accept button closes it.
                form.BeginInvoke(new System.Action(() =>
                {
                    developer = Application.OpenForms["Form_developer"];
                    developer.AcceptButton.PerformClick();
                }));
                Ui.Call(form, "btt_developer_Click", null, null);
                Assert.NotNull(developer);
                Assert.False(developer.Visible);
            }
        }
    }
}

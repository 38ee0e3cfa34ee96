/*
 * Tests how the program opens in two cases. With known settings it goes straight to the main
 * window on its default page, showing the saved name and English strings. On a first run it shows
 * Form_welcome, whose continue button saves the typed name.
 */
using System.Windows.Forms;
using Xunit;

namespace FileTransfer.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheProgramStartsToItsMainWindow()
        {
            Form1 form = Ui.StartMainWindow();
            using (Ui.Closing(form))
            {
                TabControl pages = Ui.Get<TabControl>(form, "tbc_main");
                Assert.Same(Ui.Get<TabPage>(form, "tbp_rede_new"), pages.SelectedTab);
                Assert.Equal("TestPC", Ui.Get<TextBox>(form, "tbx_name").Text);
                // The language of the settings is loaded: a plain key comes out in English.
                Assert.Equal("Start", form.rss_lang.GetString("iniciar"));
            }
        }

        [Fact]
        public void TheFirstRunDialogSavesTheNameTypedIntoIt()
        {
            // Reset restores the default settings before the welcome form is built.
            Properties.Settings.Default.Reset();
            using (Form_welcome welcome = new Form_welcome())
            {
                welcome.Show();
                Ui.Pump(200);
                Ui.Get<TextBox>(welcome, "tbx_name").Text = "Kitchen PC";
                Ui.Get<Button>(welcome, "btt_continue").PerformClick();
                Assert.False(welcome.Visible);
            }
            // Reload reads back what was saved, so the check sees the stored name rather than an
            // in-memory value.
            Properties.Settings.Default.Reload();
            Assert.Equal("Kitchen PC", Properties.Settings.Default.PC_name);
        }
    }
}

/*
 * Shows a small fixed dialog, centred on its parent, whose label reads the application's product
 * name and version; its OK button, also the form's Enter-key button, closes it.
 */
namespace FileTransfer
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The developer's window: the program's version, closed with its button.
    /// </summary>
    public class Form_developer : Form
    {
        private Label lbl_version;
        private Button btt_close;

        public Form_developer()
        {
            this.InitializeComponent();
        }

        private void btt_close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.lbl_version = new System.Windows.Forms.Label();
            this.btt_close = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_version
            // 
            this.lbl_version.AutoSize = true;
            this.lbl_version.Location = new System.Drawing.Point(20, 20);
            this.lbl_version.Name = "lbl_version";
            this.lbl_version.Text = Application.ProductName + " " + Application.ProductVersion;
            // 
            // btt_close
            // 
            this.btt_close.Location = new System.Drawing.Point(20, 60);
            this.btt_close.Name = "btt_close";
            this.btt_close.Size = new System.Drawing.Size(100, 30);
            this.btt_close.Text = "OK";
            this.btt_close.Click += new System.EventHandler(this.btt_close_Click);
            // 
            // Form_developer
            // 
            this.AcceptButton = this.btt_close;
            this.ClientSize = new System.Drawing.Size(260, 110);
            this.Controls.Add(this.lbl_version);
            this.Controls.Add(this.btt_close);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "Form_developer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

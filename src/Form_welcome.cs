/*
 * A first-run form asks for a PC name, saves it to the application settings and records a setup
 * event through GoogleAnalytics. A hint label sits over the empty text box and draws its localized
 * text from Tag. TextChanged keeps the continue button disabled while the box is empty. Clicking
 * continue or pressing Enter validates the name, saves it with a new id, sets success and closes
 * the form. The success flag, shared between the click and closing handlers, decides whether
 * closing lets the program go on or kills the process.
 */
namespace FileTransfer
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Resources;
    using System.Windows.Forms;
    using System.Diagnostics;

    using FileTransfer.Properties;

    public class Form_welcome : Form
    {

        //PRIVADAS
        private bool success;
        /// <summary>
        /// Offset from the cursor to the form's top-left corner, captured when the left button is
        /// pressed and added back to the cursor on each move so the form follows the drag without
        /// jumping.
        /// </summary>
        private int X;
        private int Y;

        //CONTROLES
        private IContainer components;
        private PictureBox pictureBox1;
        private Label lbl_welcome;
        private TextBox tbx_name;
        private Button btt_continue;
        /// <summary>
        /// Placeholder shown over tbx_name while it is empty; clicks on it are passed to the text
        /// box.
        /// </summary>
        private Label lbl_wt_tbx_name;

        public Form_welcome()
        {
            this.InitializeComponent();
        }

        private void lbl_wt_tbx_name_Click(object sender, EventArgs e)
        {
            this.tbx_name.Focus();
        }

        /// <summary>
        /// Clears the whole label to white and draws its Tag, which Load fills with the localized
        /// hint, rather than its Text, slightly left of and below the label's origin.
        /// </summary>
        private void lbl_wt_tbx_name_Paint(object sender, PaintEventArgs e)
        {
            Label lbl_wt = (Label)sender;
            Graphics g = e.Graphics;

            // set background color
            g.Clear(Color.White);

            // draw text
            Font font_t = new Font(Settings.Default.fonte, 10);
            SolidBrush b_b = new SolidBrush(Color.FromArgb(90, 90, 90));
            g.DrawString(lbl_wt_tbx_name.Tag.ToString(), font_t, b_b, new PointF(-3, 2));
        }

        /// <summary>
        /// Button styling and Enabled track whether any text exists, so an empty name can be
        /// neither clicked nor submitted with Enter.
        /// </summary>
        private void tbx_name_TextChanged(object sender, EventArgs e)
        {
            if (this.tbx_name.Text.Length > 0)
            {
                this.lbl_wt_tbx_name.Visible = false;
                this.btt_continue.FlatAppearance.BorderSize = 0;
                this.btt_continue.BackColor = Color.FromArgb(0, 109, 255);
                this.btt_continue.ForeColor = Color.White;
                this.btt_continue.Enabled = true;
            }
            else
            {
                if (this.tbx_name.TextLength > 0)
                {
                    this.tbx_name.Text = "";
                }
                this.lbl_wt_tbx_name.Visible = true;
                this.btt_continue.FlatAppearance.BorderSize = 1;
                this.btt_continue.BackColor = Color.FromArgb(240, 240, 240);
                this.btt_continue.ForeColor = Color.FromArgb(70, 70, 70);
                this.btt_continue.Enabled = false;
            }
        }

        private void btt_continue_Click(object sender, EventArgs e)
        {
            // The stripped copy is only used to validate: for example "??" becomes empty and "  "
            // trims to empty, and either way the box is cleared, which fires TextChanged and
            // disables the button again.
            string PC_name = this.tbx_name.Text.Replace("\\", "").Replace("/", "").Replace(":", "").Replace("*", "").Replace("?", "").Replace("\"", "").Replace("<", "").Replace(">", "").Replace("\"", "").Replace("/", "").Replace(@"\", "");

            if (PC_name.Length == 0)
            {
                this.tbx_name.Text = "";
            }
            else if (string.IsNullOrEmpty(PC_name.Trim(' ')))
            {
                this.tbx_name.Text = "";
            }
            else
            {
                // The raw text is stored, not the stripped PC_name, so a name such as "a:b" is
                // saved unchanged.
                Settings.Default.PC_name = this.tbx_name.Text;
                // A fresh id replaces any stored one each time setup completes; the
                // GoogleAnalytics constructor below then reads it back from settings.
                Settings.Default.anonymously_id = Guid.NewGuid().ToString();
                Settings.Default.Save();

                //DEFINE SUCESSO PARA FECHAR O SISTEMA
                this.success = true;
                // FormClosing runs during Close and must already see success as true, or it would
                // kill the process.
                this.Close();

                GoogleAnalytics analytics = new GoogleAnalytics(Form1.int_version);
                analytics.F_Track_event("setup", "first-run", "", null);
            }
        }

        /// <summary>
        /// The welcome text and button label are localized directly, but the hint goes into Tag
        /// because the paint handler draws Tag.
        /// </summary>
        private void Form_welcome_Load(object sender, EventArgs e)
        {
            string app_language = Settings.Default.app_language;
            ResourceManager rm = Form1.F_get_rss_lang(app_language);

            this.btt_continue.Text = rm.GetString("continue");
            this.lbl_welcome.Text = rm.GetString("welcome");
            this.lbl_wt_tbx_name.Tag = rm.GetString("pc_name");
        }

        private void Form_welcome_MouseDown(object sender, MouseEventArgs e)
        {
            //DRAG BORDERLESS FORM
            if (e.Button != MouseButtons.Left) return;
            this.X = this.Left - MousePosition.X;
            this.Y = this.Top - MousePosition.Y;
        }

        private void Form_welcome_MouseMove(object sender, MouseEventArgs e)
        {
            //DRAG BORDERLESS FORM
            if (e.Button != MouseButtons.Left) return;
            this.Left = this.X + MousePosition.X;
            this.Top = this.Y + MousePosition.Y;
        }

        private void lbl_welcome_SizeChanged(object sender, EventArgs e)
        {
            // Centers the auto-sized label on the form's outer size whenever its localized text
            // changes its size.
            this.lbl_welcome.Left = (this.Width - this.lbl_welcome.Width) / 2;
            this.lbl_welcome.Top = (this.Height - this.lbl_welcome.Height) / 2;
        }

        private void tbx_name_KeyDown(object sender, KeyEventArgs e)
        {
            // PerformClick has no effect while the button is disabled, so Enter on an empty box
            // does nothing; Handled stops further processing of the key.
            if (e.KeyCode == Keys.Enter)
            {
                this.btt_continue.PerformClick();
                e.Handled = true;
            }
        }

        private void Form_welcome_Shown(object sender, EventArgs e)
        {
            this.tbx_name.Focus();
        }

        private void Form_welcome_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing by any route other than a successful continue ends the whole process
            // immediately.
            if (!this.success)
                Process.GetCurrentProcess().Kill();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The hint label is added to Controls first, which puts it above tbx_name in z-order so it
        /// covers the box.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_welcome));
            this.lbl_welcome = new System.Windows.Forms.Label();
            this.tbx_name = new System.Windows.Forms.TextBox();
            this.btt_continue = new System.Windows.Forms.Button();
            this.lbl_wt_tbx_name = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lbl_welcome
            // 
            this.lbl_welcome.AutoSize = true;
            this.lbl_welcome.Font = new System.Drawing.Font(global::FileTransfer.Properties.Settings.Default.fonte, 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_welcome.ForeColor = System.Drawing.Color.FromArgb(33, 33, 33); ;
            this.lbl_welcome.Location = new System.Drawing.Point(49, 148);
            this.lbl_welcome.Name = "lbl_welcome";
            this.lbl_welcome.Size = new System.Drawing.Size(303, 25);
            this.lbl_welcome.TabIndex = 3;
            this.lbl_welcome.Text = "WELCOME TO EVRILIO FILE TRANSFER";
            this.lbl_welcome.SizeChanged += new System.EventHandler(this.lbl_welcome_SizeChanged);
            // 
            // tbx_name
            // 
            this.tbx_name.BackColor = System.Drawing.Color.White;
            this.tbx_name.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbx_name.Font = new System.Drawing.Font(global::FileTransfer.Properties.Settings.Default.fonte, 11F);
            this.tbx_name.ForeColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.tbx_name.Location = new System.Drawing.Point(54, 232);
            this.tbx_name.MaxLength = 80;
            this.tbx_name.Name = "tbx_name";
            this.tbx_name.Size = new System.Drawing.Size(298, 24);
            this.tbx_name.TabIndex = 4;
            this.tbx_name.TextChanged += new System.EventHandler(this.tbx_name_TextChanged);
            this.tbx_name.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbx_name_KeyDown);
            // 
            // btt_continue
            // 
            this.btt_continue.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.btt_continue.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btt_continue.Enabled = false;
            this.btt_continue.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btt_continue.Font = new System.Drawing.Font(global::FileTransfer.Properties.Settings.Default.fonte, 11F);
            this.btt_continue.ForeColor = System.Drawing.Color.FromArgb(70, 70, 70); ;
            this.btt_continue.Location = new System.Drawing.Point(54, 265);
            this.btt_continue.Name = "btt_continue";
            this.btt_continue.Size = new System.Drawing.Size(298, 33);
            this.btt_continue.TabIndex = 5;
            this.btt_continue.Text = "CONTINUE";
            this.btt_continue.UseVisualStyleBackColor = false;
            this.btt_continue.Click += new System.EventHandler(this.btt_continue_Click);
            // 
            // lbl_wt_tbx_name
            // 
            this.lbl_wt_tbx_name.BackColor = System.Drawing.Color.White;
            this.lbl_wt_tbx_name.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.lbl_wt_tbx_name.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lbl_wt_tbx_name.Font = new System.Drawing.Font(global::FileTransfer.Properties.Settings.Default.fonte, 10F);
            this.lbl_wt_tbx_name.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.lbl_wt_tbx_name.Location = new System.Drawing.Point(58, 234);
            this.lbl_wt_tbx_name.Name = "lbl_wt_tbx_name";
            this.lbl_wt_tbx_name.Size = new System.Drawing.Size(281, 19);
            this.lbl_wt_tbx_name.TabIndex = 0x17;
            this.lbl_wt_tbx_name.Tag = "built";
            this.lbl_wt_tbx_name.Text = "BUILT";
            this.lbl_wt_tbx_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_wt_tbx_name.Click += new System.EventHandler(this.lbl_wt_tbx_name_Click);
            this.lbl_wt_tbx_name.Paint += new System.Windows.Forms.PaintEventHandler(this.lbl_wt_tbx_name_Paint);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::FileTransfer.Properties.Resources.evrilio100X1001;
            this.pictureBox1.Location = new System.Drawing.Point(150, 20);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(100, 100);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // Form_welcome
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(400, 320);
            this.Controls.Add(this.lbl_wt_tbx_name);
            this.Controls.Add(this.btt_continue);
            this.Controls.Add(this.tbx_name);
            this.Controls.Add(this.lbl_welcome);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_welcome";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "EvriLio File Transfer";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_welcome_FormClosing);
            this.Load += new System.EventHandler(this.Form_welcome_Load);
            this.Shown += new System.EventHandler(this.Form_welcome_Shown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Form_welcome_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Form_welcome_MouseMove);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }

}

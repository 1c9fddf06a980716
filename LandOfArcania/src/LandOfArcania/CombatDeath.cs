/*
 * Shows a fixed-size game-over dialog with a red death message over an image loaded at
 * construction. From there the player can end the whole process, or pick a .sav file. Picking a
 * file stores its path in Globals.g_SavedGame and sets DialogResult to OK. Cancelling only logs
 * and leaves the dialog open.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace LandOfArcania
{
    public class CombatDeath : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button buttonLoadSavedGame;
        private System.Windows.Forms.Button buttonQuit;
        private System.Windows.Forms.Label textBoxDeath;
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.PictureBox pictureBox1;

        public CombatDeath()
        {
            // FixedToolWindow stops border resizing, and the equal MinimumSize and MaximumSize set
            // later pin the window at 500x500.
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;

            InitializeComponent();

			// The path is relative, so it resolves against the current directory; Image.FromFile
			// throws if the bitmap is missing there.
			pictureBox1.Image = Image.FromFile("Bitmaps/m_CombatOver.bmp");
			// Replaces the designer placeholder text, so the placeholder never shows at run time.
			textBoxDeath.Text = "Your party's quest has come to a violent end." +
				Environment.NewLine + "Your heroic deeds will be sung for generations to come.";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LandOfArcania.CombatDeath));
            this.buttonLoadSavedGame = new System.Windows.Forms.Button();
            this.buttonQuit = new System.Windows.Forms.Button();
            this.textBoxDeath = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // buttonLoadSavedGame
            // 
            this.buttonLoadSavedGame.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonLoadSavedGame.BackgroundImage")));
            this.buttonLoadSavedGame.BackColor = System.Drawing.Color.LightGray;
            this.buttonLoadSavedGame.Location = new System.Drawing.Point(248, 416);
            this.buttonLoadSavedGame.Name = "buttonLoadSavedGame";
            this.buttonLoadSavedGame.Size = new System.Drawing.Size(112, 24);
            this.buttonLoadSavedGame.TabIndex = 0;
            this.buttonLoadSavedGame.Click += new System.EventHandler(this.buttonLoadSavedGame_Click);
            // 
            // buttonQuit
            // 
            this.buttonQuit.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonQuit.BackgroundImage")));
            this.buttonQuit.BackColor = System.Drawing.Color.LightGray;
            this.buttonQuit.Location = new System.Drawing.Point(384, 416);
            this.buttonQuit.Name = "buttonQuit";
            this.buttonQuit.Size = new System.Drawing.Size(80, 24);
            this.buttonQuit.TabIndex = 1;
            this.buttonQuit.Click += new System.EventHandler(this.buttonQuit_Click);
            // 
            // textBoxDeath
            // 
            this.textBoxDeath.BackColor = System.Drawing.Color.Black;
            this.textBoxDeath.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.textBoxDeath.ForeColor = System.Drawing.Color.Red;
            this.textBoxDeath.Location = new System.Drawing.Point(32, 24);
            this.textBoxDeath.Name = "textBoxDeath";
            this.textBoxDeath.Size = new System.Drawing.Size(432, 64);
            this.textBoxDeath.TabIndex = 2;
            this.textBoxDeath.Text = "Dynamic Text Here...";
            this.textBoxDeath.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(16, 96);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(460, 300);
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // CombatDeath
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(492, 466);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.textBoxDeath);
            this.Controls.Add(this.buttonQuit);
            this.Controls.Add(this.buttonLoadSavedGame);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(500, 500);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 500);
            this.Name = "CombatDeath";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Game Over";
            this.ResumeLayout(false);

        }

        

        private void buttonQuit_Click(object sender, System.EventArgs e)
        {
            // Ends the whole process at once with exit code 0, not just this dialog.
            Environment.Exit(0);
        }

        private void buttonLoadSavedGame_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog saveG = new OpenFileDialog();
            // The file dialog can change the process current directory, so it is restored on every
            // exit path to keep relative bitmap paths resolving.
            string curDir = Environment.CurrentDirectory;

            saveG.DefaultExt = "*.sav";
            // Only .sav files are listed in the dialog.
            saveG.Filter = "Saved Games|*.sav";

            if (saveG.ShowDialog() == DialogResult.OK)
            {
                // An empty file name is handled like a cancel.
                if (saveG.FileName.Length > 0)
                {
                    // Only the path is stored here; the file itself is not opened or read in this
                    // form.
                    Globals.g_SavedGame = saveG.FileName;
                }
                else
                {
                    InitializeGame.Log("User Canceled from Load Game...");
                    Environment.CurrentDirectory = curDir;
                    return;
                }
            }
            else
            {
                InitializeGame.Log("User Canceled from Load Game...");
                Environment.CurrentDirectory = curDir;
                return;
            }

            Environment.CurrentDirectory = curDir;

            // Setting DialogResult closes this modal form and reports OK; the cancel paths return
            // without it, so the player stays on the game-over screen.
            this.DialogResult = DialogResult.OK;

        }
    }
}

using System;
using System.Drawing;
using System.Windows.Forms;

namespace LandOfArcania
{
	/// <summary>
	/// The start menu. Its DialogResult tells InitializeGame.Main what to do: Yes new game, No load
	/// Globals.g_SavedGame, Abort quit. It only sets DialogResult and is not disposed, because Main
	/// uses it as the owner of the next dialogs.
	/// </summary>
	public class MainMenu : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.Button buttonNewGame;
		private System.Windows.Forms.Button buttonLoadGame;
		private System.Windows.Forms.Button buttonQuitGame;

		private System.ComponentModel.Container components = null;

		public MainMenu()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainMenu));
			this.labelTitle = new System.Windows.Forms.Label();
			this.buttonNewGame = new System.Windows.Forms.Button();
			this.buttonLoadGame = new System.Windows.Forms.Button();
			this.buttonQuitGame = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelTitle
			// 
			this.labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
			this.labelTitle.ForeColor = System.Drawing.Color.Goldenrod;
			this.labelTitle.Location = new System.Drawing.Point(8, 8);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(216, 40);
			this.labelTitle.TabIndex = 3;
			this.labelTitle.Text = "Land of Arcania";
			this.labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// buttonNewGame
			// 
			this.buttonNewGame.BackColor = System.Drawing.Color.LightGray;
			this.buttonNewGame.Location = new System.Drawing.Point(56, 56);
			this.buttonNewGame.Name = "buttonNewGame";
			this.buttonNewGame.Size = new System.Drawing.Size(120, 32);
			this.buttonNewGame.TabIndex = 0;
			this.buttonNewGame.Text = "New Game";
			this.buttonNewGame.Click += new System.EventHandler(this.buttonNewGame_Click);
			// 
			// buttonLoadGame
			// 
			this.buttonLoadGame.BackColor = System.Drawing.Color.LightGray;
			this.buttonLoadGame.Location = new System.Drawing.Point(56, 96);
			this.buttonLoadGame.Name = "buttonLoadGame";
			this.buttonLoadGame.Size = new System.Drawing.Size(120, 32);
			this.buttonLoadGame.TabIndex = 1;
			this.buttonLoadGame.Text = "Load Game";
			this.buttonLoadGame.Click += new System.EventHandler(this.buttonLoadGame_Click);
			// 
			// buttonQuitGame
			// 
			this.buttonQuitGame.BackColor = System.Drawing.Color.LightGray;
			this.buttonQuitGame.Location = new System.Drawing.Point(56, 136);
			this.buttonQuitGame.Name = "buttonQuitGame";
			this.buttonQuitGame.Size = new System.Drawing.Size(120, 32);
			this.buttonQuitGame.TabIndex = 2;
			this.buttonQuitGame.Text = "Quit Game";
			this.buttonQuitGame.Click += new System.EventHandler(this.buttonQuitGame_Click);
			// 
			// MainMenu
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(232, 184);
			this.Controls.Add(this.buttonQuitGame);
			this.Controls.Add(this.buttonLoadGame);
			this.Controls.Add(this.buttonNewGame);
			this.Controls.Add(this.labelTitle);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MainMenu";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Land of Arcania";
			this.ResumeLayout(false);

		}
		#endregion

		private void buttonNewGame_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Yes;
		}

		private void buttonLoadGame_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog dlgBox = new OpenFileDialog();
			// The file dialog can change the working directory, so it is put back afterwards.
			string current = Environment.CurrentDirectory;
			dlgBox.DefaultExt = "*.sav";
			dlgBox.Filter = "Saved Games|*.sav"; //Will open only with save game extension
			if(dlgBox.ShowDialog() == DialogResult.OK && dlgBox.FileName.Length > 0)
			{
				Globals.g_SavedGame = dlgBox.FileName;
				Environment.CurrentDirectory = current;
				// No tells Main to load Globals.g_SavedGame.
				DialogResult = DialogResult.No;
				return;
			}
			//No file selected. No error message
			InitializeGame.Log("User Canceled from Load Game...");
			Environment.CurrentDirectory = current;
		}

		private void buttonQuitGame_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Abort;
		}
	}
}

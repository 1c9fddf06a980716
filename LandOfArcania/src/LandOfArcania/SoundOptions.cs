/*
 * Edits the four sound settings held in Globals. The constructor copies them into the two check
 * boxes and two track bars. OK copies all four back and ends the dialog with DialogResult.OK,
 * while Cancel ends it with DialogResult.Cancel and leaves them unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LandOfArcania
{
	/// <summary>
	/// Sound effects and music on/off and their volumes (0..100). OK writes them to Globals; the
	/// game reads them each time it plays a sound or checks the music.
	/// </summary>
	public class SoundOptions : System.Windows.Forms.Form
	{
		private System.Windows.Forms.CheckBox checkBoxSound;
		private System.Windows.Forms.CheckBox checkBoxMusic;
		private System.Windows.Forms.Label labelSoundVolume;
		private System.Windows.Forms.Label labelMusicVolume;
		private System.Windows.Forms.TrackBar trackBarSound;
		private System.Windows.Forms.TrackBar trackBarMusic;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		private System.ComponentModel.Container components = null;

		public SoundOptions()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			checkBoxSound.Checked = Globals.g_bPlaySound;
			checkBoxMusic.Checked = Globals.g_bPlayMidi;
			// TrackBar.Value throws ArgumentOutOfRangeException for a value outside 0..100, so
			// both stored volumes must already be in that range.
			trackBarSound.Value = Globals.g_volSndEfx;
			trackBarMusic.Value = Globals.g_volMusic;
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SoundOptions));
			this.checkBoxSound = new System.Windows.Forms.CheckBox();
			this.checkBoxMusic = new System.Windows.Forms.CheckBox();
			this.labelSoundVolume = new System.Windows.Forms.Label();
			this.labelMusicVolume = new System.Windows.Forms.Label();
			this.trackBarSound = new System.Windows.Forms.TrackBar();
			this.trackBarMusic = new System.Windows.Forms.TrackBar();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.trackBarSound)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBarMusic)).BeginInit();
			this.SuspendLayout();
			// 
			// checkBoxSound
			// 
			this.checkBoxSound.Location = new System.Drawing.Point(16, 8);
			this.checkBoxSound.Name = "checkBoxSound";
			this.checkBoxSound.Size = new System.Drawing.Size(200, 24);
			this.checkBoxSound.TabIndex = 0;
			this.checkBoxSound.Text = "Play sound effects";
			// 
			// labelSoundVolume
			// 
			this.labelSoundVolume.Location = new System.Drawing.Point(16, 40);
			this.labelSoundVolume.Name = "labelSoundVolume";
			this.labelSoundVolume.Size = new System.Drawing.Size(200, 16);
			this.labelSoundVolume.TabIndex = 6;
			this.labelSoundVolume.Text = "Sound effects volume";
			// 
			// trackBarSound
			// 
			this.trackBarSound.LargeChange = 10;
			this.trackBarSound.Location = new System.Drawing.Point(16, 56);
			this.trackBarSound.Maximum = 100;
			this.trackBarSound.Name = "trackBarSound";
			this.trackBarSound.Size = new System.Drawing.Size(200, 45);
			this.trackBarSound.TabIndex = 1;
			this.trackBarSound.TickFrequency = 10;
			// 
			// checkBoxMusic
			// 
			this.checkBoxMusic.Location = new System.Drawing.Point(16, 112);
			this.checkBoxMusic.Name = "checkBoxMusic";
			this.checkBoxMusic.Size = new System.Drawing.Size(200, 24);
			this.checkBoxMusic.TabIndex = 2;
			this.checkBoxMusic.Text = "Play music";
			// 
			// labelMusicVolume
			// 
			this.labelMusicVolume.Location = new System.Drawing.Point(16, 144);
			this.labelMusicVolume.Name = "labelMusicVolume";
			this.labelMusicVolume.Size = new System.Drawing.Size(200, 16);
			this.labelMusicVolume.TabIndex = 7;
			this.labelMusicVolume.Text = "Music volume";
			// 
			// trackBarMusic
			// 
			this.trackBarMusic.LargeChange = 10;
			this.trackBarMusic.Location = new System.Drawing.Point(16, 160);
			this.trackBarMusic.Maximum = 100;
			this.trackBarMusic.Name = "trackBarMusic";
			this.trackBarMusic.Size = new System.Drawing.Size(200, 45);
			this.trackBarMusic.TabIndex = 3;
			this.trackBarMusic.TickFrequency = 10;
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(24, 216);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(80, 24);
			this.buttonOK.TabIndex = 4;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(128, 216);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(80, 24);
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "Cancel";
			// 
			// SoundOptions
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(232, 252);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.trackBarMusic);
			this.Controls.Add(this.labelMusicVolume);
			this.Controls.Add(this.checkBoxMusic);
			this.Controls.Add(this.trackBarSound);
			this.Controls.Add(this.labelSoundVolume);
			this.Controls.Add(this.checkBoxSound);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "SoundOptions";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Sound Options";
			((System.ComponentModel.ISupportInitialize)(this.trackBarSound)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBarMusic)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// Nothing is written before OK, so moving a control and then cancelling has no effect
			// on the game.
			Globals.g_bPlaySound = checkBoxSound.Checked;
			Globals.g_bPlayMidi = checkBoxMusic.Checked;
			Globals.g_volSndEfx = trackBarSound.Value;
			Globals.g_volMusic = trackBarMusic.Value;
			DialogResult = DialogResult.OK;
		}
	}
}

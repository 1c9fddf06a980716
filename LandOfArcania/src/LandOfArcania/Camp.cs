/*
 * Runs a camp dialog in which each of the four party members is set to sleep, hunt or keep watch,
 * and then the party passes a run of hours. Those hours change the shared party in
 * Globals.g_CharacterParty[0] and the controls of the world map window handed to the constructor.
 * The constructor restores each member's saved option, clips the portraits and reads the ambush
 * and hunting percentages from the map tile under the party. Start Camp checks the hour count and
 * calls ExecuteCamp, which first saves the options through CalculateCharacterAction. Then, hour by
 * hour, it calls DetectAmbush, GetFoodIfHunting and RegainHealth, advances the clock, charges
 * meals and repaints through UpdateGUIControlsofWorldMap. Spoiled food gathered in m_FoodLost is
 * subtracted once after the last hour, while a monster ambush fills
 * Globals.g_RandomMonsterPartyFromCamp, sets DialogResult to No and stops the camp at once.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using System.Threading;
using LOA;

namespace LandOfArcania
{
	/// <summary>
	/// Summary description for Camp.
	/// </summary>
	public class Camp : System.Windows.Forms.Form
	{
		/// <summary>
		/// Refers to the sheet held by GlobalBitmaps; only cloned regions of it are handed to the
		/// picture boxes.
		/// </summary>
		private Bitmap CHARACTER_PORTRAITS;
		/// <summary>
		/// Both values are percentages (0..100), taken from the map tile under the party when the
		/// dialog opens.
		/// </summary>
		private double TileHuntingBonus, TileAmbushPercent;
		/// <summary>
		/// Portrait boxes 00 to 03 show party slots 0 to 3, left to right, above the matching
		/// option panels.
		/// </summary>
		private System.Windows.Forms.PictureBox pictureBoxCharacterPortrait00;
		private System.Windows.Forms.PictureBox pictureBoxCharacterPortrait01;
		private System.Windows.Forms.PictureBox pictureBoxCharacterPortrait02;
		private System.Windows.Forms.PictureBox pictureBoxCharacterPortrait03;
		private System.Windows.Forms.Label labelSleep;
		private System.Windows.Forms.Label labelHunt;
		private System.Windows.Forms.Label labelKeepWatch;
		/// <summary>
		/// Main map window passed in by the caller. Camp writes time, food, gold, health and magic
		/// bars and spell buttons into its controls, and calls its Render and
		/// DisplayBloodBitmapOnPortrait.
		/// </summary>
		private WorldMap worldmap;
		/// <summary>
		/// Rations spoiled by encounters that were not avoided during one camp. DetectAmbush adds
		/// to it, and ExecuteCamp resets it at the start and deducts it once at the end.
		/// </summary>
		int m_FoodLost = 0;

		/// <summary>
		/// Set by int.TryParse from the hour box. When Until Fully Rested is chosen the box is not
		/// read, so this keeps whatever value it last had (0 at first), and that value is still
		/// checked against 72.
		/// </summary>
		int NumHoursToCamp = 0;
		/// <summary>
		/// Holds the two duration radio buttons; because they share this container, checking one
		/// unchecks the other.
		/// </summary>
		private System.Windows.Forms.GroupBox groupBoxDuration;
		/// <summary>
		/// Per-member option buttons: the first digit is the party slot (0 to 3), the second the
		/// option, 1 sleep, 2 hunt, 3 keep watch. For example, radioButton22 is slot 2 hunting.
		/// </summary>
		private System.Windows.Forms.RadioButton radioButton01;
		private System.Windows.Forms.RadioButton radioButton02;
		private System.Windows.Forms.RadioButton radioButton03;
		private System.Windows.Forms.RadioButton radioButton13;
		private System.Windows.Forms.RadioButton radioButton12;
		private System.Windows.Forms.RadioButton radioButton11;
		private System.Windows.Forms.RadioButton radioButton23;
		private System.Windows.Forms.RadioButton radioButton22;
		private System.Windows.Forms.RadioButton radioButton21;
		private System.Windows.Forms.RadioButton radioButton33;
		private System.Windows.Forms.RadioButton radioButton32;
		private System.Windows.Forms.RadioButton radioButton31;
		/// <summary>
		/// panel1 to panel4 hold the option buttons of slots 0 to 3; giving each member a separate
		/// container is what keeps one member's choice from unchecking another's.
		/// </summary>
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel panel4;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Free text, read only when Specify hours is checked, and parsed as a whole number in
		/// buttonStartCamp_Click; the designer default is 8.
		/// </summary>
		private System.Windows.Forms.TextBox NumberOfHours;
		/// <summary>
		/// The three small icon buttons beside the option labels only show help text; they change
		/// no choice.
		/// </summary>
		private System.Windows.Forms.Button buttonSleep;
		private System.Windows.Forms.Button buttonHunt;
		private System.Windows.Forms.Button buttonKeepWatch;
		private System.Windows.Forms.Button buttonQuit;
		private System.Windows.Forms.GroupBox groupBoxStatus;
		/// <summary>
		/// Running camp log. UpdateGUIControlsofWorldMap selects its last item each hour so the
		/// newest line stays in view.
		/// </summary>
		private System.Windows.Forms.ListBox listBoxStatus;
		/// <summary>
		/// Until Fully Rested makes ExecuteCamp loop on health and magic instead of an hour count;
		/// Specify hours is the designer default.
		/// </summary>
		private System.Windows.Forms.RadioButton radioButtonUntilFullyRested;
		private System.Windows.Forms.RadioButton radioButtonSpecifyHours;
		private System.Windows.Forms.Button buttonStartCamp;

        /// <summary>
        /// Takes the world map whose controls the camp refreshes each hour; party, map and bitmap
        /// data come from Globals and GlobalBitmaps.
        /// </summary>
        public Camp(WorldMap worldMapReference)
        {
			this.worldmap = worldMapReference;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// KeyPreview lets the form see Escape before the focused control does, so Camp_KeyDown
			// can close the dialog.
			KeyPreview = true;
			// A fixed tool-window border keeps the dialog from being resized, so the designer
			// layout holds.
			FormBorderStyle = FormBorderStyle.FixedToolWindow;

			// This restores each member's last choice. Options map 0 = sleep, 1 = hunt and 2 =
			// keep watch to the buttons ending in 1, 2 and 3 in that member's panel. Any other
			// value leaves the designer default, which is sleep.
			switch(((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).m_LastCampOption)
			{
				case (0) :
					radioButton01.Checked = true;
					break;
				case (1) :
					radioButton02.Checked = true;
					break;
				case (2) :
					radioButton03.Checked = true;
					break;
			}

			switch(((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[1]).m_LastCampOption)
			{
				case (0) :
					radioButton11.Checked = true;
					break;
				case (1) :
					radioButton12.Checked = true;
					break;
				case (2) :
					radioButton13.Checked = true;
					break;
			}

			switch(((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[2]).m_LastCampOption)
			{
				case (0) :
					radioButton21.Checked = true;
					break;
				case (1) :
					radioButton22.Checked = true;
					break;
				case (2) :
					radioButton23.Checked = true;
					break;
			}

			switch(((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[3]).m_LastCampOption)
			{
				case (0) :
					radioButton31.Checked = true;
					break;
				case (1) :
					radioButton32.Checked = true;
					break;
				case (2) :
					radioButton33.Checked = true;
					break;
			}

			// One rectangle is reused for all four clips; width and height are set once below and
			// only X and Y change per member.
			Rectangle boundingRect;

			this.CHARACTER_PORTRAITS = GlobalBitmaps.CHARACTER_PORTRAITS;
			// The clips use the shared format GlobalBitmaps.g_pf rather than asking the sheet for
			// its own.
			System.Drawing.Imaging.PixelFormat pixelFormat = GlobalBitmaps.g_pf;

			// Portraits are 66x66 cells cut from the shared sheet. Dead members get the fixed cell
			// at (67, 134) instead of their own.
			boundingRect = new Rectangle();
			boundingRect.Width = 66;
			boundingRect.Height = 66;
			if(((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_IsDead)
			{
				boundingRect.X = 67;
				boundingRect.Y = 134;
			}
			else
			{
				boundingRect.X = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_CharacterPortraitLocationX;
				boundingRect.Y = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_CharacterPortraitLocationY;
			}
			// Bitmap.Clone copies the region into a new bitmap for this box. The cell at X, Y with
			// size 66x66 must lie inside the sheet, or Clone throws.
			this.pictureBoxCharacterPortrait00.Image = CHARACTER_PORTRAITS.Clone(boundingRect, pixelFormat);

			if(((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[1]).p_IsDead)
			{
				boundingRect.X = 67;
				boundingRect.Y = 134;
			}
			else
			{
				boundingRect.X = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[1]).p_CharacterPortraitLocationX;
				boundingRect.Y = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[1]).p_CharacterPortraitLocationY;
			}
			this.pictureBoxCharacterPortrait01.Image = CHARACTER_PORTRAITS.Clone(boundingRect, pixelFormat);

			if(((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[2]).p_IsDead)
			{
				boundingRect.X = 67;
				boundingRect.Y = 134;
			}
			else
			{
				boundingRect.X = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[2]).p_CharacterPortraitLocationX;
				boundingRect.Y = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[2]).p_CharacterPortraitLocationY;
			}
			this.pictureBoxCharacterPortrait02.Image = CHARACTER_PORTRAITS.Clone(boundingRect, pixelFormat);

			if(((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[3]).p_IsDead)
			{
				boundingRect.X = 67;
				boundingRect.Y = 134;
			}
			else
			{
				boundingRect.X = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[3]).p_CharacterPortraitLocationX;
				boundingRect.Y = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[3]).p_CharacterPortraitLocationY;
			}
			this.pictureBoxCharacterPortrait03.Image = CHARACTER_PORTRAITS.Clone(boundingRect, pixelFormat);

			// The party position indexes Globals.m_CurrentMap as [x, y] in the switch below; it is
			// read once here, so the tile percentages stay fixed for the whole camp.
			int currentXposition = ((PartyOfCharacters)Globals.g_CharacterParty[0]).m_PartyPosition.X;
			int currentYposition = ((PartyOfCharacters)Globals.g_CharacterParty[0]).m_PartyPosition.Y;
			// The tile under the party sets the ambush and hunting percentages once for the whole
			// camp. The listed codes give 50% ambush and a hunting bonus of only 2; every other
			// code gives 15 and 15.
			switch(Globals.m_CurrentMap[currentXposition, currentYposition])
			{
				// These two codes are listed separately but get the same 15 and 15 as the default
				// branch.
				case '\0' :
				case '\u0002' :
					this.TileAmbushPercent = 15;
					this.TileHuntingBonus = 15;
					break;
				case '\n' :
				case '\u000C' :
				case '\r' :
				case '\u000E' :
				case '\u000F' :
					this.TileAmbushPercent = 50;
					this.TileHuntingBonus = 2;
					break;
				default :
					this.TileAmbushPercent = 15;
					this.TileHuntingBonus = 15;
					break;
			}

			// A dead member's options are locked, and every per-hour count also skips dead
			// members, whatever option is checked.
			if(((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_IsDead)
			{
				this.radioButton01.Enabled = false;
				this.radioButton02.Enabled = false;
				this.radioButton03.Enabled = false;
			}

			if(((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[1]).p_IsDead)
			{
				this.radioButton11.Enabled = false;
				this.radioButton12.Enabled = false;
				this.radioButton13.Enabled = false;
			}

			if(((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[2]).p_IsDead)
			{
				this.radioButton21.Enabled = false;
				this.radioButton22.Enabled = false;
				this.radioButton23.Enabled = false;
			}

			if(((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[3]).p_IsDead)
			{
				this.radioButton31.Enabled = false;
				this.radioButton32.Enabled = false;
				this.radioButton33.Enabled = false;
			}

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is only disposed when not null; InitializeComponent never assigns it, so
			// the controls are disposed through base.Dispose.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Camp));
			this.pictureBoxCharacterPortrait00 = new System.Windows.Forms.PictureBox();
			this.pictureBoxCharacterPortrait01 = new System.Windows.Forms.PictureBox();
			this.pictureBoxCharacterPortrait02 = new System.Windows.Forms.PictureBox();
			this.pictureBoxCharacterPortrait03 = new System.Windows.Forms.PictureBox();
			this.labelSleep = new System.Windows.Forms.Label();
			this.labelHunt = new System.Windows.Forms.Label();
			this.labelKeepWatch = new System.Windows.Forms.Label();
			this.buttonSleep = new System.Windows.Forms.Button();
			this.buttonHunt = new System.Windows.Forms.Button();
			this.buttonKeepWatch = new System.Windows.Forms.Button();
			this.groupBoxDuration = new System.Windows.Forms.GroupBox();
			this.radioButtonSpecifyHours = new System.Windows.Forms.RadioButton();
			this.radioButtonUntilFullyRested = new System.Windows.Forms.RadioButton();
			this.NumberOfHours = new System.Windows.Forms.TextBox();
			this.radioButton01 = new System.Windows.Forms.RadioButton();
			this.radioButton02 = new System.Windows.Forms.RadioButton();
			this.radioButton03 = new System.Windows.Forms.RadioButton();
			this.radioButton13 = new System.Windows.Forms.RadioButton();
			this.radioButton12 = new System.Windows.Forms.RadioButton();
			this.radioButton11 = new System.Windows.Forms.RadioButton();
			this.radioButton23 = new System.Windows.Forms.RadioButton();
			this.radioButton22 = new System.Windows.Forms.RadioButton();
			this.radioButton21 = new System.Windows.Forms.RadioButton();
			this.radioButton33 = new System.Windows.Forms.RadioButton();
			this.radioButton32 = new System.Windows.Forms.RadioButton();
			this.radioButton31 = new System.Windows.Forms.RadioButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.buttonQuit = new System.Windows.Forms.Button();
			this.buttonStartCamp = new System.Windows.Forms.Button();
			this.groupBoxStatus = new System.Windows.Forms.GroupBox();
			this.listBoxStatus = new System.Windows.Forms.ListBox();
			this.groupBoxDuration.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel4.SuspendLayout();
			this.groupBoxStatus.SuspendLayout();
			this.SuspendLayout();
			// 
			// pictureBoxCharacterPortrait00
			// 
			this.pictureBoxCharacterPortrait00.BackColor = System.Drawing.SystemColors.Desktop;
			this.pictureBoxCharacterPortrait00.Location = new System.Drawing.Point(136, 8);
			this.pictureBoxCharacterPortrait00.Name = "pictureBoxCharacterPortrait00";
			this.pictureBoxCharacterPortrait00.Size = new System.Drawing.Size(65, 65);
			this.pictureBoxCharacterPortrait00.TabIndex = 19;
			this.pictureBoxCharacterPortrait00.TabStop = false;
			// 
			// pictureBoxCharacterPortrait01
			// 
			this.pictureBoxCharacterPortrait01.BackColor = System.Drawing.SystemColors.Desktop;
			this.pictureBoxCharacterPortrait01.Location = new System.Drawing.Point(208, 8);
			this.pictureBoxCharacterPortrait01.Name = "pictureBoxCharacterPortrait01";
			this.pictureBoxCharacterPortrait01.Size = new System.Drawing.Size(65, 65);
			this.pictureBoxCharacterPortrait01.TabIndex = 20;
			this.pictureBoxCharacterPortrait01.TabStop = false;
			// 
			// pictureBoxCharacterPortrait02
			// 
			this.pictureBoxCharacterPortrait02.BackColor = System.Drawing.SystemColors.Desktop;
			this.pictureBoxCharacterPortrait02.Location = new System.Drawing.Point(280, 8);
			this.pictureBoxCharacterPortrait02.Name = "pictureBoxCharacterPortrait02";
			this.pictureBoxCharacterPortrait02.Size = new System.Drawing.Size(65, 65);
			this.pictureBoxCharacterPortrait02.TabIndex = 21;
			this.pictureBoxCharacterPortrait02.TabStop = false;
			// 
			// pictureBoxCharacterPortrait03
			// 
			this.pictureBoxCharacterPortrait03.BackColor = System.Drawing.SystemColors.Desktop;
			this.pictureBoxCharacterPortrait03.Location = new System.Drawing.Point(352, 8);
			this.pictureBoxCharacterPortrait03.Name = "pictureBoxCharacterPortrait03";
			this.pictureBoxCharacterPortrait03.Size = new System.Drawing.Size(65, 65);
			this.pictureBoxCharacterPortrait03.TabIndex = 22;
			this.pictureBoxCharacterPortrait03.TabStop = false;
			// 
			// labelSleep
			// 
			this.labelSleep.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelSleep.Location = new System.Drawing.Point(40, 88);
			this.labelSleep.Name = "labelSleep";
			this.labelSleep.Size = new System.Drawing.Size(96, 16);
			this.labelSleep.TabIndex = 23;
			this.labelSleep.Text = "Sleep";
			// 
			// labelHunt
			// 
			this.labelHunt.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelHunt.Location = new System.Drawing.Point(40, 112);
			this.labelHunt.Name = "labelHunt";
			this.labelHunt.Size = new System.Drawing.Size(96, 16);
			this.labelHunt.TabIndex = 24;
			this.labelHunt.Text = "Hunt";
			// 
			// labelKeepWatch
			// 
			this.labelKeepWatch.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelKeepWatch.Location = new System.Drawing.Point(40, 136);
			this.labelKeepWatch.Name = "labelKeepWatch";
			this.labelKeepWatch.Size = new System.Drawing.Size(96, 16);
			this.labelKeepWatch.TabIndex = 25;
			this.labelKeepWatch.Text = "Keep Watch";
			// 
			// buttonSleep
			// 
			this.buttonSleep.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonSleep.BackgroundImage")));
			this.buttonSleep.Location = new System.Drawing.Point(16, 88);
			this.buttonSleep.Name = "buttonSleep";
			this.buttonSleep.Size = new System.Drawing.Size(16, 16);
			this.buttonSleep.TabIndex = 48;
			this.buttonSleep.Click += new System.EventHandler(this.buttonSleep_Click);
			// 
			// buttonHunt
			// 
			this.buttonHunt.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHunt.BackgroundImage")));
			this.buttonHunt.Location = new System.Drawing.Point(16, 112);
			this.buttonHunt.Name = "buttonHunt";
			this.buttonHunt.Size = new System.Drawing.Size(16, 16);
			this.buttonHunt.TabIndex = 49;
			this.buttonHunt.Click += new System.EventHandler(this.buttonHunt_Click);
			// 
			// buttonKeepWatch
			// 
			this.buttonKeepWatch.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonKeepWatch.BackgroundImage")));
			this.buttonKeepWatch.Location = new System.Drawing.Point(16, 136);
			this.buttonKeepWatch.Name = "buttonKeepWatch";
			this.buttonKeepWatch.Size = new System.Drawing.Size(16, 16);
			this.buttonKeepWatch.TabIndex = 50;
			this.buttonKeepWatch.Click += new System.EventHandler(this.buttonKeepWatch_Click);
			// 
			// groupBoxDuration
			// 
			this.groupBoxDuration.Controls.Add(this.radioButtonSpecifyHours);
			this.groupBoxDuration.Controls.Add(this.radioButtonUntilFullyRested);
			this.groupBoxDuration.Controls.Add(this.NumberOfHours);
			this.groupBoxDuration.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBoxDuration.Location = new System.Drawing.Point(16, 184);
			this.groupBoxDuration.Name = "groupBoxDuration";
			this.groupBoxDuration.Size = new System.Drawing.Size(192, 96);
			this.groupBoxDuration.TabIndex = 53;
			this.groupBoxDuration.TabStop = false;
			this.groupBoxDuration.Text = "Duration";
			// 
			// radioButtonSpecifyHours
			// 
			this.radioButtonSpecifyHours.Checked = true;
			this.radioButtonSpecifyHours.Location = new System.Drawing.Point(16, 56);
			this.radioButtonSpecifyHours.Name = "radioButtonSpecifyHours";
			this.radioButtonSpecifyHours.Size = new System.Drawing.Size(128, 24);
			this.radioButtonSpecifyHours.TabIndex = 6;
			this.radioButtonSpecifyHours.TabStop = true;
			this.radioButtonSpecifyHours.Text = "Specify hours:";
			// 
			// radioButtonUntilFullyRested
			// 
			this.radioButtonUntilFullyRested.Location = new System.Drawing.Point(16, 24);
			this.radioButtonUntilFullyRested.Name = "radioButtonUntilFullyRested";
			this.radioButtonUntilFullyRested.Size = new System.Drawing.Size(168, 24);
			this.radioButtonUntilFullyRested.TabIndex = 5;
			this.radioButtonUntilFullyRested.Text = "Until Fully Rested";
			// 
			// NumberOfHours
			// 
			this.NumberOfHours.Location = new System.Drawing.Point(152, 56);
			this.NumberOfHours.Name = "NumberOfHours";
			this.NumberOfHours.Size = new System.Drawing.Size(32, 23);
			this.NumberOfHours.TabIndex = 3;
			this.NumberOfHours.Text = "8";
			this.NumberOfHours.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// radioButton01
			// 
			this.radioButton01.BackColor = System.Drawing.SystemColors.Control;
			this.radioButton01.Checked = true;
			this.radioButton01.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radioButton01.Location = new System.Drawing.Point(8, 8);
			this.radioButton01.Name = "radioButton01";
			this.radioButton01.Size = new System.Drawing.Size(16, 16);
			this.radioButton01.TabIndex = 54;
			this.radioButton01.TabStop = true;
			// 
			// radioButton02
			// 
			this.radioButton02.BackColor = System.Drawing.SystemColors.Control;
			this.radioButton02.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radioButton02.Location = new System.Drawing.Point(8, 32);
			this.radioButton02.Name = "radioButton02";
			this.radioButton02.Size = new System.Drawing.Size(16, 16);
			this.radioButton02.TabIndex = 55;
			// 
			// radioButton03
			// 
			this.radioButton03.BackColor = System.Drawing.SystemColors.Control;
			this.radioButton03.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radioButton03.Location = new System.Drawing.Point(8, 56);
			this.radioButton03.Name = "radioButton03";
			this.radioButton03.Size = new System.Drawing.Size(16, 16);
			this.radioButton03.TabIndex = 56;
			// 
			// radioButton13
			// 
			this.radioButton13.BackColor = System.Drawing.SystemColors.Control;
			this.radioButton13.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radioButton13.Location = new System.Drawing.Point(8, 56);
			this.radioButton13.Name = "radioButton13";
			this.radioButton13.Size = new System.Drawing.Size(16, 16);
			this.radioButton13.TabIndex = 60;
			// 
			// radioButton12
			// 
			this.radioButton12.BackColor = System.Drawing.SystemColors.Control;
			this.radioButton12.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radioButton12.Location = new System.Drawing.Point(8, 32);
			this.radioButton12.Name = "radioButton12";
			this.radioButton12.Size = new System.Drawing.Size(16, 16);
			this.radioButton12.TabIndex = 59;
			// 
			// radioButton11
			// 
			this.radioButton11.BackColor = System.Drawing.SystemColors.Control;
			this.radioButton11.Checked = true;
			this.radioButton11.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radioButton11.Location = new System.Drawing.Point(8, 8);
			this.radioButton11.Name = "radioButton11";
			this.radioButton11.Size = new System.Drawing.Size(16, 16);
			this.radioButton11.TabIndex = 58;
			this.radioButton11.TabStop = true;
			// 
			// radioButton23
			// 
			this.radioButton23.BackColor = System.Drawing.SystemColors.Control;
			this.radioButton23.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radioButton23.Location = new System.Drawing.Point(8, 56);
			this.radioButton23.Name = "radioButton23";
			this.radioButton23.Size = new System.Drawing.Size(16, 16);
			this.radioButton23.TabIndex = 64;
			// 
			// radioButton22
			// 
			this.radioButton22.BackColor = System.Drawing.SystemColors.Control;
			this.radioButton22.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radioButton22.Location = new System.Drawing.Point(8, 32);
			this.radioButton22.Name = "radioButton22";
			this.radioButton22.Size = new System.Drawing.Size(16, 16);
			this.radioButton22.TabIndex = 63;
			// 
			// radioButton21
			// 
			this.radioButton21.BackColor = System.Drawing.SystemColors.Control;
			this.radioButton21.Checked = true;
			this.radioButton21.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radioButton21.Location = new System.Drawing.Point(8, 8);
			this.radioButton21.Name = "radioButton21";
			this.radioButton21.Size = new System.Drawing.Size(16, 16);
			this.radioButton21.TabIndex = 62;
			this.radioButton21.TabStop = true;
			// 
			// radioButton33
			// 
			this.radioButton33.BackColor = System.Drawing.SystemColors.Control;
			this.radioButton33.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radioButton33.Location = new System.Drawing.Point(8, 56);
			this.radioButton33.Name = "radioButton33";
			this.radioButton33.Size = new System.Drawing.Size(16, 16);
			this.radioButton33.TabIndex = 68;
			// 
			// radioButton32
			// 
			this.radioButton32.BackColor = System.Drawing.SystemColors.Control;
			this.radioButton32.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radioButton32.Location = new System.Drawing.Point(8, 32);
			this.radioButton32.Name = "radioButton32";
			this.radioButton32.Size = new System.Drawing.Size(16, 16);
			this.radioButton32.TabIndex = 67;
			// 
			// radioButton31
			// 
			this.radioButton31.BackColor = System.Drawing.SystemColors.Control;
			this.radioButton31.Checked = true;
			this.radioButton31.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radioButton31.Location = new System.Drawing.Point(8, 8);
			this.radioButton31.Name = "radioButton31";
			this.radioButton31.Size = new System.Drawing.Size(16, 16);
			this.radioButton31.TabIndex = 66;
			this.radioButton31.TabStop = true;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.radioButton03);
			this.panel1.Controls.Add(this.radioButton01);
			this.panel1.Controls.Add(this.radioButton02);
			this.panel1.Location = new System.Drawing.Point(152, 80);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(32, 80);
			this.panel1.TabIndex = 70;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.radioButton12);
			this.panel2.Controls.Add(this.radioButton11);
			this.panel2.Controls.Add(this.radioButton13);
			this.panel2.Location = new System.Drawing.Point(224, 80);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(32, 80);
			this.panel2.TabIndex = 71;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.radioButton23);
			this.panel3.Controls.Add(this.radioButton22);
			this.panel3.Controls.Add(this.radioButton21);
			this.panel3.Location = new System.Drawing.Point(296, 80);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(32, 80);
			this.panel3.TabIndex = 72;
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.radioButton33);
			this.panel4.Controls.Add(this.radioButton32);
			this.panel4.Controls.Add(this.radioButton31);
			this.panel4.Location = new System.Drawing.Point(368, 80);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(32, 80);
			this.panel4.TabIndex = 73;
			// 
			// buttonQuit
			// 
			this.buttonQuit.BackColor = System.Drawing.Color.LightGray;
			this.buttonQuit.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonQuit.BackgroundImage")));
			this.buttonQuit.Location = new System.Drawing.Point(352, 328);
			this.buttonQuit.Name = "buttonQuit";
			this.buttonQuit.Size = new System.Drawing.Size(80, 24);
			this.buttonQuit.TabIndex = 74;
			this.buttonQuit.Click += new System.EventHandler(this.buttonQuit_Click);
			// 
			// buttonStartCamp
			// 
			this.buttonStartCamp.BackColor = System.Drawing.Color.LightGray;
			this.buttonStartCamp.Image = ((System.Drawing.Image)(resources.GetObject("buttonStartCamp.Image")));
			this.buttonStartCamp.Location = new System.Drawing.Point(264, 328);
			this.buttonStartCamp.Name = "buttonStartCamp";
			this.buttonStartCamp.Size = new System.Drawing.Size(80, 24);
			this.buttonStartCamp.TabIndex = 0;
			this.buttonStartCamp.Click += new System.EventHandler(this.buttonStartCamp_Click);
			// 
			// groupBoxStatus
			// 
			this.groupBoxStatus.Controls.Add(this.listBoxStatus);
			this.groupBoxStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBoxStatus.Location = new System.Drawing.Point(208, 184);
			this.groupBoxStatus.Name = "groupBoxStatus";
			this.groupBoxStatus.Size = new System.Drawing.Size(224, 136);
			this.groupBoxStatus.TabIndex = 76;
			this.groupBoxStatus.TabStop = false;
			this.groupBoxStatus.Text = "Status";
			// 
			// listBoxStatus
			// 
			this.listBoxStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.listBoxStatus.HorizontalScrollbar = true;
			this.listBoxStatus.Location = new System.Drawing.Point(8, 16);
			this.listBoxStatus.Name = "listBoxStatus";
			this.listBoxStatus.Size = new System.Drawing.Size(208, 108);
			this.listBoxStatus.TabIndex = 0;
			this.listBoxStatus.TabStop = false;
			// 
			// Camp
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(440, 357);
			this.Controls.Add(this.groupBoxStatus);
			this.Controls.Add(this.buttonStartCamp);
			this.Controls.Add(this.buttonQuit);
			this.Controls.Add(this.panel4);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.groupBoxDuration);
			this.Controls.Add(this.buttonKeepWatch);
			this.Controls.Add(this.buttonHunt);
			this.Controls.Add(this.buttonSleep);
			this.Controls.Add(this.labelKeepWatch);
			this.Controls.Add(this.labelHunt);
			this.Controls.Add(this.labelSleep);
			this.Controls.Add(this.pictureBoxCharacterPortrait03);
			this.Controls.Add(this.pictureBoxCharacterPortrait02);
			this.Controls.Add(this.pictureBoxCharacterPortrait01);
			this.Controls.Add(this.pictureBoxCharacterPortrait00);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Camp";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Break Camp";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Camp_KeyDown);
			this.groupBoxDuration.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.groupBoxStatus.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void checkBoxUntilFullyRested_CheckedChanged(object sender, System.EventArgs e)
		{
            if (this.radioButtonUntilFullyRested.Checked)
            {
                this.radioButtonSpecifyHours.Checked = false;
                this.NumberOfHours.ReadOnly = true;
            }

            if (this.radioButtonSpecifyHours.Checked == false &&
                this.radioButtonUntilFullyRested.Checked == false)
            {
                this.radioButtonUntilFullyRested.Checked = true;
            }
        }

        private void checkBoxSpecifyHours_CheckedChanged(object sender, System.EventArgs e)
        {
            this.NumberOfHours.ReadOnly = false;
            if (this.radioButtonSpecifyHours.Checked)
            {
                this.radioButtonUntilFullyRested.Checked = false;
            }

            if (this.radioButtonSpecifyHours.Checked == false &&
                this.radioButtonUntilFullyRested.Checked == false)
            {
                this.radioButtonSpecifyHours.Checked = true;
            }
        }

		/// <summary>
		/// Help only: shows a text popup and waits for it to be dismissed; no option, time or food
		/// changes.
		/// </summary>
		private void buttonSleep_Click(object sender, System.EventArgs e)
		{
            PopUp popup = new PopUp("Sleep lets the character regain their strength.  They regain their lost health and " +
                                    "magic every hour of sleeping.  It is not recommended that the entire party sleep, " +
                                    "because it will leave you prone to either thieves or monster ambushes.",
                                    "Make Camp", false);
            popup.ShowDialog();
		}

		private void buttonHunt_Click(object sender, System.EventArgs e)
		{
			PopUp popup = new PopUp("Hunting lets the character search the area for food, either by foraging for fruits, berries," +
                                    " or nuts, or by hunting live game.  The more a character hunts the better they become at it.",
                                    "Make Camp", false);
            popup.ShowDialog();
		}

		private void buttonKeepWatch_Click(object sender, System.EventArgs e)
		{
			PopUp popup = new PopUp("Keeping watch greatly reduces the parties chance of being ambushed by monsters or being robbed by " +
                                    "thieves.  The more people keeping watch the better the chances of avoiding any unwanted encounter.",
                                    "Make Camp", false);
            popup.ShowDialog();
		}

		private void buttonTrain_Click(object sender, System.EventArgs e)
		{
			PopUp popup = new PopUp("Training allows a character to gain experience by self determination.  Fighters will shadow box, " +
                                    "bowmen will practice archery, magicians will practice in concentration exersices.",
                                    "Make Camp", false);
            popup.ShowDialog();
		}

		/// <summary>
		/// Quit runs no hours, so time, food and health stay as they were; only the saved options
		/// change.
		/// </summary>
		private void buttonQuit_Click(object sender, System.EventArgs e)
		{
            // Saving before Close means the next Camp dialog opens with these same choices.
            this.CalculateCharacterAction();
			this.Close();
		}

		/// <summary>
		/// Validates the duration and then runs the whole camp synchronously on the UI thread. The
		/// dialog stays open afterwards, unless an ambush inside ExecuteCamp set DialogResult.
		/// </summary>
		private void buttonStartCamp_Click(object sender, System.EventArgs e)
		{
			// Quit is re-enabled only after a run of up to 72 hours completes, or when the hour
			// box is not a whole number.
			this.buttonQuit.Enabled = false;

			// In Until Fully Rested mode the hour box is not read, and ExecuteCamp ignores the
			// hour count there. A box that is not a whole number is asked for again.
			if(this.radioButtonSpecifyHours.Checked == true)
			{
				// TryParse sets NumHoursToCamp to 0 on failure and accepts a leading sign. For
				// example, "-3" parses, passes the 72 check, and the for loop in ExecuteCamp then
				// runs no hours.
				if(!int.TryParse(this.NumberOfHours.Text, out this.NumHoursToCamp))
				{
					this.buttonQuit.Enabled = true;
					PopUp popup = new PopUp("Please type the number of hours to camp.", "Hours to camp", false);
					popup.ShowDialog();
					return;
				}
			}
			else
				InitializeGame.Log("*Error: Please select a duration before continuing");
			
			// 72 itself is allowed and 73 is refused. For example, 72 hours at half a second each
			// keeps the dialog busy for about 36 seconds.
			if(NumHoursToCamp > 72)
			{
				PopUp popup = new PopUp("Please do not specify more than 72 hours to camp.  You have places to go and people to meet! " +
                                        "You can't spend all your time camping!", "Too many hours", false);
                popup.ShowDialog();
				return;
			}
			else
			{
				// In Until Fully Rested mode the hours argument is ignored and the run lasts until
				// the sleepers are full or an ambush occurs.
				this.ExecuteCamp(NumHoursToCamp);
				// Added after ExecuteCamp returns in every case, including a return after a
				// monster ambush; the dialog then closes with DialogResult No.
				this.listBoxStatus.Items.Add("Camping finished!");
				this.listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;
				this.buttonQuit.Enabled = true;
			}

		}

		/// <summary>
		/// Passes camp time one hour per loop pass and settles spoiled food once after the last
		/// hour. The two modes order an hour differently: Until Fully Rested regains health before
		/// the ambush roll, while Specify hours rolls for ambush and hunts before anyone regains.
		/// </summary>
		private void ExecuteCamp(int hours)
		{
			// m_FoodLost accumulates across all hours of one camp, so it must start at zero each
			// time.
			this.m_FoodLost = 0;		
			// The choices must be saved to each character before the hours run, because
			// RegainHealth reads m_LastCampOption rather than the radio buttons; skipping this
			// would heal by the options from the previous camp.
			this.CalculateCharacterAction();

			// In this mode only living members whose sleep button is checked are tracked for the
			// end condition; hunters and watchers still act each hour through GetFoodIfHunting and
			// DetectAmbush.
			if(radioButtonUntilFullyRested.Checked == true)
			{
				bool bFullyRested = false;
                ArrayList sleepingPeeps = new ArrayList();
				// The sleep buttons are read live here, and they agree with m_LastCampOption
				// because CalculateCharacterAction has just copied them.
				if(this.radioButton01.Checked && ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_IsDead == false) sleepingPeeps.Add(0);
				if(this.radioButton11.Checked && ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[1]).p_IsDead == false) sleepingPeeps.Add(1);
				if(this.radioButton21.Checked && ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[2]).p_IsDead == false) sleepingPeeps.Add(2);
                if (this.radioButton31.Checked && ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[3]).p_IsDead == false) sleepingPeeps.Add(3);


				// The loop ends after the first hour in which every listed sleeper was already at
				// full health and magic before that hour. If nobody is sleeping, 0 equals 0 and
				// the loop runs exactly one hour.
				while(bFullyRested == false)
				{
					// numResting is rebuilt from zero every hour. Example: a sleeper at 28 of 30
					// health with full magic regains in hour 1; if that reaches 30, they count as
					// rested in hour 2 and the loop ends after hour 2.
					int numResting = 0;
					//Each member of the party that is sleeping should regain their health and magic
					foreach (int index in sleepingPeeps)
					{
						// Only members already full count as rested. Others regain this hour, so a
						// member who reaches full is counted on the next pass.
						if(((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[index]).p_CurrentHitPoints == ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[index]).p_MaxHitPoints &&
							((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[index]).p_CurrentMagicPoints == ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[index]).p_MaxMagicPoints)
						{
							numResting = numResting + 1;
						}
                        else
                        {
                            // RegainHealth is reached here only for members saved as sleepers, so
                            // it always heals at this point.
                            this.RegainHealth((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[index]);
                        }
                    }

                    //Call DetectAmbush to see if we are attacked
                    if (DetectAmbush()) 
					{
						// Setting DialogResult closes the modal dialog. No tells the caller the
						// camp ended in a monster ambush. Time, food and health from hours already
						// passed are kept.
						this.DialogResult = DialogResult.No;
                        return;
					}
					else
					{
                        //Hunt if you can
                        GetFoodIfHunting(); 
					}

					if(numResting == sleepingPeeps.Count)
					{
						//The entire party is fully rested, therefore good night!
						bFullyRested = true;
					}

                    ((PartyOfCharacters)Globals.g_CharacterParty[0]).m_TimeMinutes += 60;

					// m_FarSightExpiration is compared in the same minute units as m_TimeMinutes.
					// This mode also logs the expiry, and the other loop turns it off without
					// logging.
					if(((PartyOfCharacters)Globals.g_CharacterParty[0]).m_TimeMinutes > ((PartyOfCharacters)Globals.g_CharacterParty[0]).m_FarSightExpiration)
					{
						InitializeGame.Log("Far Sight has expired.");
						((PartyOfCharacters)Globals.g_CharacterParty[0]).m_FarSightOn = false;
					}

					//we should only lose food at 8 and 8PM
					int m_CheckEatTime = (((PartyOfCharacters)Globals.g_CharacterParty[0]).m_TimeMinutes % 1440) / 60;
					if(m_CheckEatTime == 8 || m_CheckEatTime == 20)
					{
						// Each living member eats one ration; once food is 0, each further living
						// member takes 5 damage instead. With 2 rations and 4 living members,
						// slots 0 and 1 eat and slots 2 and 3 are hurt.
						foreach (Character character in ((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty)
						{
							if(character.p_IsDead == false)
							{
								//decrement the food
								if(((PartyOfCharacters)Globals.g_CharacterParty[0]).p_PartyFood == 0)
								{
									// Next(0) returns 0, so drawing the index before the count
									// check does not throw when the list is empty.
									int soundToPlay = Globals.rng.Next(character.m_SoundGotHit.Count);
									if(character.m_SoundGotHit.Count != 0)
										LOA.LOA.PlaySoundFromMemory(WorldMap.SndDevice, character.m_SoundGotHit[soundToPlay].ToString(), Globals.g_volSndEfx, Globals.g_bPlaySound);
									else
										InitializeGame.Log("***ERROR: No Sound for Got Hit!!!");

									// Marks the starving member's portrait on the world map,
									// picked by m_Identifier.
									worldmap.DisplayBloodBitmapOnPortrait(0, character.m_Identifier);
									character.ModifyHitPoints(-5);
								}
								else
									((PartyOfCharacters)Globals.g_CharacterParty[0]).p_PartyFood = ((PartyOfCharacters)Globals.g_CharacterParty[0]).p_PartyFood - 1;
							}
						}
					}

					this.UpdateGUIControlsofWorldMap();
					// Sleep blocks the UI thread for half a second per camp hour. The explicit
					// Update calls in UpdateGUIControlsofWorldMap are what make each hour visible,
					// since no paint messages are processed meanwhile.
					System.Threading.Thread.Sleep(500);
				}//end sleep until rested
			}//end radioButtonUntilFullyRested
			else
			{
				//We are just resting for X amount of time.  Monsters can wake us up...
				for(int i = 0; i < hours; i++)
				{
                    //Call DetectAmbush to see if we are attacked
                    if (DetectAmbush())
                    {
                        // An ambush here ends the hour before anyone regains, because the regain
                        // loop below runs after this check; spoilage already counted in m_FoodLost
                        // is not deducted on this path.
                        this.DialogResult = DialogResult.No;
                        return;
                    }
                    else
                    {
                        //Hunt if you can
                        GetFoodIfHunting();
                    }

					// Every living member passes through RegainHealth, which heals only those
					// saved as sleepers, so hunters and watchers gain nothing from these hours.
					foreach (Character character in ((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty)
					{
						if(character.p_IsDead == false)
						{
							//do the health/magic regain
							this.RegainHealth(character);
						}
					}

					((PartyOfCharacters)Globals.g_CharacterParty[0]).m_TimeMinutes += 60;

					// Far Sight is turned off here without a log line, in contrast to the other
					// loop.
					if(((PartyOfCharacters)Globals.g_CharacterParty[0]).m_TimeMinutes > ((PartyOfCharacters)Globals.g_CharacterParty[0]).m_FarSightExpiration)
					{
						((PartyOfCharacters)Globals.g_CharacterParty[0]).m_FarSightOn = false;
					}

					//we should only lose food at 8 and 8PM
					int m_CheckEatTime = (((PartyOfCharacters)Globals.g_CharacterParty[0]).m_TimeMinutes % 1440) / 60;
					if(m_CheckEatTime == 8 || m_CheckEatTime == 20)
					{
						foreach (Character character in ((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty)
						{
							if(character.p_IsDead == false)
							{
								//decrement the food
								if(((PartyOfCharacters)Globals.g_CharacterParty[0]).p_PartyFood == 0)
								{
									int soundToPlay = Globals.rng.Next(character.m_SoundGotHit.Count);
									if(character.m_SoundGotHit.Count != 0)
										LOA.LOA.PlaySoundFromMemory(WorldMap.SndDevice, character.m_SoundGotHit[soundToPlay].ToString(), Globals.g_volSndEfx, Globals.g_bPlaySound);
									else
										InitializeGame.Log("***ERROR: No Sound for Got Hit!!!");

									worldmap.DisplayBloodBitmapOnPortrait(0, character.m_Identifier);
									character.ModifyHitPoints(-5);
								}
								else
									((PartyOfCharacters)Globals.g_CharacterParty[0]).p_PartyFood = ((PartyOfCharacters)Globals.g_CharacterParty[0]).p_PartyFood - 1;
							}
						}
					}
				
					// One "Camping..." line per finished hour; the Until Fully Rested loop adds
					// none.
					this.listBoxStatus.Items.Add("Camping...");
					this.UpdateGUIControlsofWorldMap();
					System.Threading.Thread.Sleep(500);
				}//end for loop
			}//end sleep for X amount of time

			// Food spoiled by ambush rolls is collected over all hours and taken once at the
			// end. It is clamped to the food on hand so the count cannot go below zero: 12
			// spoiled with 7 on hand removes 7. It is skipped when m_bPermaFrostFoodBag is
			// set.
			if(m_FoodLost > 0 && !((PartyOfCharacters)Globals.g_CharacterParty[0]).m_bPermaFrostFoodBag)
			{
				if(m_FoodLost > ((PartyOfCharacters)Globals.g_CharacterParty[0]).p_PartyFood)
					m_FoodLost = ((PartyOfCharacters)Globals.g_CharacterParty[0]).p_PartyFood;

				// The popup is shown before the deduction, but the amount it reports has already
				// been clamped above.
				string m_PopUpText = "As you break camp you notice that some of your food has gone bad.  It smells spoiled, " +
					"and there is nothing you can do but throw it out.  You wish you can find a better way to preserve your rations.";

				m_PopUpText+= Environment.NewLine;
				m_PopUpText+= Environment.NewLine;
                    m_PopUpText += "You lost " + m_FoodLost.ToString() + " food rations.";
				PopUp popup = new PopUp(m_PopUpText, "You've been robbed", false);
                    popup.ShowDialog();

                    ((PartyOfCharacters)Globals.g_CharacterParty[0]).p_PartyFood = ((PartyOfCharacters)Globals.g_CharacterParty[0]).p_PartyFood - this.m_FoodLost;
			}

			// The time label is refreshed after the loop, and UpdateGUIControlsofWorldMap then
			// repaints every control again; neither runs when an ambush returned early.
			this.worldmap.TimeLabel.Text = ArcaniaTime.ReturnDateTimeFormat(((PartyOfCharacters)Globals.g_CharacterParty[0]).m_TimeMinutes);
			this.worldmap.TimeLabel.Update();
			this.UpdateGUIControlsofWorldMap();


		}

		/// <summary>
		/// Only a living member whose saved option is sleep (0) regains health and magic: 1..3
		/// health and 1..5 magic per hour.
		/// </summary>
		private void RegainHealth(Character character)
		{
			//called by "Camp.ExecuteCamp()"

			//Only regain health and magic if the character is sleeping!
			if(character.m_LastCampOption == 0 && character.p_IsDead == false)
			{
				//sleeping regains between 1 and 3 hit points.
				int hpAmount = Globals.rng.Next(3) + 1;
				// Health changes through ModifyHitPoints while magic is added directly to
				// p_CurrentMagicPoints; no line here compares against p_MaxHitPoints or
				// p_MaxMagicPoints.
				character.ModifyHitPoints(hpAmount);

				//sleeping regains between 1 and 5 magic points.
				int mpAmount = Globals.rng.Next(5) + 1;
				character.p_CurrentMagicPoints = character.p_CurrentMagicPoints + mpAmount;
			}
		}

		/// <summary>
		/// Called once per camp hour, and only after DetectAmbush returned false. It reads the hunt
		/// buttons live rather than m_LastCampOption and adds the rounded yield of all hunters to
		/// p_PartyFood.
		/// </summary>
		private void GetFoodIfHunting()
		{
            double foodGained = 0;
            int randRoll = 0;

            // Holds the party slots with hunt checked and alive; a dead member is skipped even
            // though a disabled button may still be checked.
            ArrayList huntingPeeps = new ArrayList();
			if(this.radioButton02.Checked && ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_IsDead == false) huntingPeeps.Add(0);
			if(this.radioButton12.Checked && ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[1]).p_IsDead == false) huntingPeeps.Add(1);
			if(this.radioButton22.Checked && ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[2]).p_IsDead == false) huntingPeeps.Add(2);
			if(this.radioButton32.Checked && ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[3]).p_IsDead == false) huntingPeeps.Add(3);

            double random;
            double huntingSkill;
            double tileBonus;
			// With no hunters this loop is skipped, foodGained stays 0 and the hour adds nothing.
			foreach(int index in huntingPeeps)
			{
                // Each hunter adds (r + skill/100) * (tile/100) * 15 rations, where r is in
                // 0.01..1.00. For example, r = 0.5, skill 20 and tile 15 give (0.5 + 0.2) * 0.15 *
                // 15 = 1.575. With a tile bonus of 2 the factor is only 0.3, so one hunter seldom
                // reaches a whole ration.
                random = ((double)((Globals.rng.Next(100)) + 1)) / 100;
                // Skill is read before this hour's possible raise below, so a raise only affects
                // later hours.
                huntingSkill = (double)((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[index]).p_HuntingSkill / 100;
                // Fixed for the whole camp: 15 becomes 0.15 and 2 becomes 0.02.
                tileBonus = this.TileHuntingBonus / 100;

                foodGained = foodGained + ((random + huntingSkill) * tileBonus * 15);

                //After hunting add some points to hunting skill

                randRoll = Globals.rng.Next(100) + 1;
				// A roll of 98..100 (3%) raises hunting skill by 2; a roll of 96..97 (2%) raises
				// it by 1.
				if(randRoll >= 98)
					((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[index]).p_HuntingSkill = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[index]).p_HuntingSkill + 2;
				else if(randRoll >= 96)
					((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[index]).p_HuntingSkill = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[index]).p_HuntingSkill + 1;
			}

            // The sum over all hunters is rounded once per hour. Math.Round rounds halves to even
            // (2.5 becomes 2), and fractions below 0.5 are lost rather than carried into the next
            // hour.
            int theFood = (int)System.Math.Round(foodGained, 0);
            // Logged every hour, with 0 when nobody hunted or the sum rounded down.
            InitializeGame.Log("Food Obtained this hour: " + theFood.ToString());
            ((PartyOfCharacters)Globals.g_CharacterParty[0]).p_PartyFood += theFood;
		}

		/// <summary>
		/// Makes up to three rolls per hour: whether an encounter happens, whether watchers avoid
		/// it, then spoilage against monsters. It returns true only for a monster ambush, after
		/// storing the monster party in Globals.
		/// </summary>
		private bool DetectAmbush()
		{
			int watchingPartyMembers = 0;
			// This first pass counts members who keep watch or are dead. When all four qualify, no
			// ambush roll is made at all.
			if(this.radioButton03.Checked || ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_IsDead == true) watchingPartyMembers++;
			if(this.radioButton13.Checked || ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[1]).p_IsDead == true) watchingPartyMembers++;
			if(this.radioButton23.Checked || ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[2]).p_IsDead == true) watchingPartyMembers++;
			if(this.radioButton33.Checked || ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[3]).p_IsDead == true) watchingPartyMembers++;

			// A dead member counts as a watcher here. For example, two dead and two watching also
			// skip every roll.
			if(watchingPartyMembers == 4)
			{
				//Everyone left alive is keeping watch, just return;
				return false;
			}

			// The second pass counts only living watchers. Each one adds 25 points to the
			// avoidance roll below.
			watchingPartyMembers = 0;
			if(this.radioButton03.Checked && ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_IsDead == false) watchingPartyMembers++;
			if(this.radioButton13.Checked && ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[1]).p_IsDead == false) watchingPartyMembers++;
			if(this.radioButton23.Checked && ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[2]).p_IsDead == false) watchingPartyMembers++;
			if(this.radioButton33.Checked && ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[3]).p_IsDead == false) watchingPartyMembers++;
	

			// Next(100) + 1 gives 1 to 100, so comparing with "<= N" succeeds N times in 100.
			int randRoll = Globals.rng.Next(100) + 1;

			// The cast drops any fraction, but the constructor only ever sets 15 or 50.
			int tileAmbush = (int)TileAmbushPercent;
			// An encounter happens when a 1..100 roll is at most the tile percent plus 5. On a
			// tile with 15 that is 20 in 100 each hour; on a tile with 50 it is 55 in 100.
			if(randRoll <= tileAmbush + 5)
			{
				// With no living watcher the limit is 25 * 0 = 0, and no roll from 1 to 100 avoids
				// the encounter.
				randRoll = Globals.rng.Next(100) + 1;
				// Each living watcher makes avoidance 25% likelier. With two watchers, rolls 1..50
				// are avoided (50%). With four living watchers this always succeeds, but the first
				// pass already returns before reaching this.
				if(randRoll <= 25 * watchingPartyMembers)
				{
					this.listBoxStatus.Items.Add("Avoided potential ambush...");
				}
				else
				{
					// Example on a 15 tile with one living watcher: 20% encounter, times 75% not
					// avoided, is 15% per hour. Of that, 70% is spoilage (10.5%) and 30% is a
					// monster ambush (4.5%).
					int randEncounter = Globals.rng.Next(100) + 1;
					// An encounter that is not avoided spoils food 70% of the time (1..15 rations
					// added to m_FoodLost) and is a monster ambush the other 30%.
					if(randEncounter <= 70)
					{
						// Spoilage only adds to the tally; no food leaves p_PartyFood until
						// ExecuteCamp ends, so food hunted later in the same camp can cover it.
						m_FoodLost = m_FoodLost + (Globals.rng.Next(15) + 1);
					}
					else
					{
						this.listBoxStatus.Items.Add("Monster ambush!");
						// Update forces an immediate repaint, because the camp loop keeps the UI
						// thread busy and paint messages are not processed until it ends.
						this.listBoxStatus.Update();
						// The caller reads this global to start the fight after the dialog closes
						// with DialogResult.No.
						Globals.g_RandomMonsterPartyFromCamp = Globals.ReturnRandomMonsterPartyToFight(Globals.ReturnWorldMapArea
							(((PartyOfCharacters)Globals.g_CharacterParty[0]).m_PartyPosition));
						return true;
					}
				}
			}

			// Reached when there was no encounter, when it was avoided, or when it only spoiled
			// food.
			return false;
		}

		/// <summary>
		/// This copies the party state to the world map after each hour and forces an immediate
		/// repaint of each control. ProgressBar.Value throws if a value falls outside the bar's
		/// Minimum..Maximum.
		/// </summary>
		private void UpdateGUIControlsofWorldMap()
		{
			this.listBoxStatus.Update();
			// With an empty list this sets -1, which just clears the selection.
			this.listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;
			this.worldmap.TimeLabel.Text = ArcaniaTime.ReturnDateTimeFormat(((PartyOfCharacters)Globals.g_CharacterParty[0]).m_TimeMinutes);
			this.worldmap.FoodLabel.Text = ((PartyOfCharacters)Globals.g_CharacterParty[0]).p_PartyFood.ToString();
			this.worldmap.GoldLabel.Text = ((PartyOfCharacters)Globals.g_CharacterParty[0]).p_PartyGold.ToString();

			// Bars 01 to 04 show slots 0 to 3, dead members included.
			this.worldmap.HealthProgressBar01.Value = (int)(((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_CurrentHitPoints);
			this.worldmap.HealthProgressBar02.Value = (int)(((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[1]).p_CurrentHitPoints);
			this.worldmap.HealthProgressBar03.Value = (int)(((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[2]).p_CurrentHitPoints);
			this.worldmap.HealthProgressBar04.Value = (int)(((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[3]).p_CurrentHitPoints);

			this.worldmap.MagicProgressBar01.Value = (int)(((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_CurrentMagicPoints);
			this.worldmap.MagicProgressBar02.Value = (int)(((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[1]).p_CurrentMagicPoints);
			this.worldmap.MagicProgressBar03.Value = (int)(((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[2]).p_CurrentMagicPoints);
			this.worldmap.MagicProgressBar04.Value = (int)(((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[3]).p_CurrentMagicPoints);

			//CharacterCastSpell buttons
			if(((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_CurrentMagicPoints <= 0 ||
				((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_IsDead == true)
			{
				// A member's cast button is disabled when their magic is 0 or below, or when they
				// are dead; otherwise it is enabled with the shared CHARACTER_MAGIC_U image.
				this.worldmap.CharacterCastSpell01.Enabled = false;
				// All four disabled buttons clip their background from the same tile-sheet spot,
				// using the size of the first cast button.
				this.worldmap.CharacterCastSpell01.BackgroundImage = this.worldmap.m_GuiPos.WORLD_TILES.Clone(new Rectangle(new System.Drawing.Point(272, 345), this.worldmap.CharacterCastSpell01.Size), GlobalBitmaps.g_pf);
			}
			else
			{
				this.worldmap.CharacterCastSpell01.Enabled = true;
				this.worldmap.CharacterCastSpell01.BackgroundImage = this.worldmap.m_GuiPos.CHARACTER_MAGIC_U;
			}

			if(((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[1]).p_CurrentMagicPoints <= 0 ||
				((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[1]).p_IsDead == true)
			{
				this.worldmap.CharacterCastSpell02.Enabled = false;
				this.worldmap.CharacterCastSpell02.BackgroundImage = this.worldmap.m_GuiPos.WORLD_TILES.Clone(new Rectangle(new System.Drawing.Point(272, 345), this.worldmap.CharacterCastSpell01.Size), GlobalBitmaps.g_pf);
			}
			else
			{
				this.worldmap.CharacterCastSpell02.Enabled = true;
				this.worldmap.CharacterCastSpell02.BackgroundImage = this.worldmap.m_GuiPos.CHARACTER_MAGIC_U;
			}

			if(((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[2]).p_CurrentMagicPoints <= 0 ||
				((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[2]).p_IsDead == true)
			{
				this.worldmap.CharacterCastSpell03.Enabled = false;
				this.worldmap.CharacterCastSpell03.BackgroundImage = this.worldmap.m_GuiPos.WORLD_TILES.Clone(new Rectangle(new System.Drawing.Point(272, 345), this.worldmap.CharacterCastSpell01.Size), GlobalBitmaps.g_pf);
			}
			else
			{
				this.worldmap.CharacterCastSpell03.Enabled = true;
				this.worldmap.CharacterCastSpell03.BackgroundImage = this.worldmap.m_GuiPos.CHARACTER_MAGIC_U;
			}

			if(((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[3]).p_CurrentMagicPoints <= 0 ||
				((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[3]).p_IsDead == true)
			{
				this.worldmap.CharacterCastSpell04.Enabled = false;
				this.worldmap.CharacterCastSpell04.BackgroundImage = this.worldmap.m_GuiPos.WORLD_TILES.Clone(new Rectangle(new System.Drawing.Point(272, 345), this.worldmap.CharacterCastSpell01.Size), GlobalBitmaps.g_pf);
			}
			else
			{
				this.worldmap.CharacterCastSpell04.Enabled = true;
				this.worldmap.CharacterCastSpell04.BackgroundImage = this.worldmap.m_GuiPos.CHARACTER_MAGIC_U;
			}

			/////////////////////////////////////////
			this.worldmap.TimeLabel.Update();
			this.worldmap.FoodLabel.Update();
			this.worldmap.HealthProgressBar01.Update();
			this.worldmap.HealthProgressBar02.Update();
			this.worldmap.HealthProgressBar03.Update();
			this.worldmap.HealthProgressBar04.Update();
			this.worldmap.MagicProgressBar01.Update();
			this.worldmap.MagicProgressBar02.Update();
			this.worldmap.MagicProgressBar03.Update();
			this.worldmap.MagicProgressBar04.Update();
			this.worldmap.CharacterCastSpell01.Update();
			this.worldmap.CharacterCastSpell02.Update();
			this.worldmap.CharacterCastSpell03.Update();
			this.worldmap.CharacterCastSpell04.Update();

			// Render is called last, after every value above has been written, once per camp hour
			// and once more at the end.
			this.worldmap.Render();
		}

		private void Camp_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Only Escape is handled; e.Handled stays false, so other keys still reach the focused
			// control after the form sees them.
			switch(e.KeyCode)
			{
				case Keys.Escape :
					// Setting DialogResult on a modal form closes it, without saving the camp
					// choices the way Quit does.
					this.DialogResult = System.Windows.Forms.DialogResult.OK;
					break;
			}
		}

        /// <summary>
        /// Copies each slot's checked button into that Character's m_LastCampOption as 0 sleep, 1
        /// hunt or 2 keep watch. A dead member's disabled buttons keep the state the constructor
        /// gave them, so their stored option is written back, or 0 if it was outside 0 to 2. Since
        /// the buttons in a panel are exclusive, at most one of the three checks per slot writes.
        /// </summary>
        private void CalculateCharacterAction()
        {
            if (this.radioButton01.Checked) ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).m_LastCampOption = 0;
            if (this.radioButton02.Checked) ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).m_LastCampOption = 1;
            if (this.radioButton03.Checked) ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).m_LastCampOption = 2;                       

            if (this.radioButton11.Checked) ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[1]).m_LastCampOption = 0;
            if (this.radioButton12.Checked) ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[1]).m_LastCampOption = 1;
            if (this.radioButton13.Checked) ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[1]).m_LastCampOption = 2;

            if (this.radioButton21.Checked) ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[2]).m_LastCampOption = 0;
			if (this.radioButton22.Checked) ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[2]).m_LastCampOption = 1;
			if (this.radioButton23.Checked) ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[2]).m_LastCampOption = 2;

            if (this.radioButton31.Checked) ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[3]).m_LastCampOption = 0;
			if (this.radioButton32.Checked) ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[3]).m_LastCampOption = 1;
			if (this.radioButton33.Checked) ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[3]).m_LastCampOption = 2;

        }
	}
}

/*
 * Builds the main character from the player's choices: four attributes that share a pool of
 * points, one of two portraits, and a name, all written into the first character of the first
 * party in Globals.g_CharacterParty. The constructor seeds the values and draws the screen once.
 * After that, each Up or Down click asks DecrementNumberOfPointsRemaining or
 * IncrementNumberOfPointsRemaining to move one point, steps the attribute, redraws through
 * UpdatePicturesAndText, and resets the arrow buttons' enabled state and images. The Finish button
 * and the window's Closing event both require an empty pool, a Yes answer and a name not on a
 * fixed list before FinalizeCharacter commits the choices and trims the party. GlobalBitmaps and
 * the global party must be loaded before the form is built, because the constructor already crops
 * images and writes to the character.
 */
namespace LandOfArcania
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Resources;

	/// <summary>
	/// Summary description for ChracterCreationForm.
	/// </summary>
	public class CharacterCreation : System.Windows.Forms.Form
	{
		/// <summary>
		/// Inclusive bounds for each attribute: a value can go from 3 up to 18, and the arrow
		/// buttons are disabled at either end.
		/// </summary>
		private int m_MAX_VALUE = 18;
		private int m_MIN_VALUE = 3;
		/// <summary>
		/// Starts false and only buttonFinish_Click sets it; once it is true,
		/// CharacterCreation_Closing skips every check and lets the form close.
		/// </summary>
		private bool bFinishButtonClicked = false;
		/// <summary>
		/// Crop rectangles into GlobalBitmaps.WORLD_TILES; every path that greys out an arrow
		/// button clones its image from one of these two.
		/// </summary>
		private System.Drawing.Rectangle rectUpArrow;
		private System.Drawing.Rectangle rectDownArrow;
		/// <summary>
		/// Pixel format from GlobalBitmaps, passed to every Clone call so that all crops on this
		/// screen share one format.
		/// </summary>
		private System.Drawing.Imaging.PixelFormat format; 
		/// <summary>
		/// Source sheet for the four 50-by-50 stat pictures cut in UpdatePicturesAndText. The field
		/// points to the same bitmap object as GlobalBitmaps.
		/// </summary>
		private System.Drawing.Bitmap CHARACTER_STATS;
		/// <summary>
		/// Source sheet for the 66-pixel portrait squares cut by the constructor and by both
		/// portrait buttons.
		/// </summary>
		private System.Drawing.Bitmap CHARACTER_PORTRAITS;
		/// <summary>
		/// Only 0 and 1 are used. The portrait buttons stop at these ends, and FinalizeCharacter
		/// logs an error for any other value.
		/// </summary>
		private int m_PortraitNumber;
		/// <summary>
		/// Points still to share out. Finish refuses while this is above zero, and whatever is left
		/// at finalizing becomes the level-up points.
		/// </summary>
		private int m_NumberOfRemainingPoints;
		/// <summary>
		/// Attribute values as shown on screen, each kept within 3..18 by the Up and Down handlers.
		/// The character receives each value minus one.
		/// </summary>
		private int m_str;
		private int m_dex;
		private int m_intel;
		private int m_end;
		private System.Windows.Forms.PictureBox pictureBoxEndurance;
		private System.Windows.Forms.PictureBox pictureBoxIntelligence;
		private System.Windows.Forms.PictureBox pictureBoxDexterity;
		private System.Windows.Forms.PictureBox pictureBoxStrength;
		/// <summary>
		/// Whatever this box holds when the character is finalized becomes the name, including its
		/// initial text; only the reserved names checked in Finish and Closing are refused.
		/// </summary>
		private System.Windows.Forms.TextBox textBoxCharacterName;
		private System.Windows.Forms.Label textBoxNameTitle;
		private System.Windows.Forms.PictureBox pictureBoxCharacterPortrait;
		private System.Windows.Forms.Label textBoxEnd;
		private System.Windows.Forms.Label textBoxIntel;
		private System.Windows.Forms.Label textBoxDex;
		private System.Windows.Forms.Label textBoxStr;
		private System.Windows.Forms.Label textBoxEndTitle;
		private System.Windows.Forms.Label textBoxIntelTitle;
		private System.Windows.Forms.Label textBoxDexTitle;
		private System.Windows.Forms.Label textBoxStrTitle;
		private System.Windows.Forms.Label textBox3;
		private System.Windows.Forms.Button buttonFinish;
		private System.Windows.Forms.GroupBox groupBox1;
		/// <summary>
		/// The four equivalence labels show text read back from the character in
		/// UpdatePicturesAndText, not text built on this form.
		/// </summary>
		private System.Windows.Forms.Label textBoxEndEqui;
		private System.Windows.Forms.Label textBoxIntelEqui;
		private System.Windows.Forms.Label textBoxDexEqui;
		private System.Windows.Forms.Label textBoxStrEqui;
		/// <summary>
		/// Shows the pool. The design-time text is replaced in the constructor and again after
		/// every point change.
		/// </summary>
		private System.Windows.Forms.Label textBoxNumberOfPointsRemaining;
		private System.Windows.Forms.Button buttonStrUp;
		private System.Windows.Forms.Button buttonStrDown;
		private System.Windows.Forms.Button buttonDexDown;
		private System.Windows.Forms.Button buttonDexUp;
		private System.Windows.Forms.Button buttonIntelDown;
		private System.Windows.Forms.Button buttonIntelUp;
		private System.Windows.Forms.Button buttonEndDown;
		private System.Windows.Forms.Button buttonEndUp;
		private System.Windows.Forms.Button buttonStrQuestion;
		private System.Windows.Forms.Button buttonDexQuestion;
		private System.Windows.Forms.Button buttonIntelQuestion;
		private System.Windows.Forms.Button buttonEndQuestion;
		/// <summary>
		/// The skill labels and the maximum hit and magic point labels are filled only by
		/// UpdatePicturesAndText, from values the character reports after the new attributes are
		/// stored.
		/// </summary>
		private System.Windows.Forms.Label textBoxDS;
		private System.Windows.Forms.Label textBoxFS;
		private System.Windows.Forms.Label textBox1;
		private System.Windows.Forms.Label textBoxFightingSkillTitle;
		private System.Windows.Forms.Label textBoxMagicPoints;
		private System.Windows.Forms.Label textBoxHitPoints;
		private System.Windows.Forms.Label textBoxMaxMagicPoints;
		private System.Windows.Forms.Label textBoxMaxHitPoints;
		private System.Windows.Forms.Button buttonPortraitRight;
		private System.Windows.Forms.Button buttonPortraitLeft;
		/// <summary>
		/// Kept from InitializeComponent so that the handlers can fetch the enabled arrow images by
		/// resource key when they re-enable a button.
		/// </summary>
		private System.Resources.ResourceManager MyResources;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Order matters here: InitializeComponent must create the controls before the code below
		/// sets their text and images, and the global bitmaps and party must already exist, since
		/// UpdatePicturesAndText crops from CHARACTER_STATS and writes to the first party's first
		/// character.
		/// </summary>
		public CharacterCreation()
		{
			// The handler runs on every close of the window, including the Close call made by
			// buttonFinish_Click, so its flag check decides whether it prompts.
			this.Closing += new System.ComponentModel.CancelEventHandler(this.CharacterCreation_Closing);
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// These must be assigned before UpdatePicturesAndText runs below, because it crops
			// from CHARACTER_STATS with this format.
			format = GlobalBitmaps.g_pf;
			CHARACTER_STATS = GlobalBitmaps.CHARACTER_STATS;
			CHARACTER_PORTRAITS = GlobalBitmaps.CHARACTER_PORTRAITS;
			// Greyed arrow tiles for the disabled Up/Down buttons, 16x16 like the buttons, from a
			// part of WORLD_TILES no other cut uses.
			rectUpArrow = new Rectangle(400, 160, 16, 16);
			rectDownArrow = new Rectangle(400, 177, 16, 16);

			// Every stat starts at 10 (range 3..18) with 10 points to share out.
			m_str = 10;
			m_dex = 10;
			m_intel = 10;
			m_end = 10;
			// The attributes plus the pool always total 50, since each Up moves one point out of
			// the pool and each Down moves one back. For example, Strength at 14 with the others
			// at 10 leaves a pool of 6.
			m_NumberOfRemainingPoints = 10;
			// Needed here because UpdatePicturesAndText never writes the pool label; this replaces
			// the design-time placeholder.
			textBoxNumberOfPointsRemaining.Text = m_NumberOfRemainingPoints.ToString();
			// Pushes the starting values into the character and fills the pictures and the derived
			// labels before the form is first shown.
			UpdatePicturesAndText();

			// Portrait 0, the male human, cut as buttonPortraitLeft_Click does.
			m_PortraitNumber = 0;
			pictureBoxCharacterPortrait.Image = CHARACTER_PORTRAITS.Clone(new Rectangle(67,0,66,66), format);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// InitializeComponent never assigns components, so it stays null here and the null
			// check stops a call on it.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CharacterCreation));
			this.MyResources = resources;
			this.pictureBoxEndurance = new System.Windows.Forms.PictureBox();
			this.pictureBoxIntelligence = new System.Windows.Forms.PictureBox();
			this.pictureBoxDexterity = new System.Windows.Forms.PictureBox();
			this.pictureBoxStrength = new System.Windows.Forms.PictureBox();
			this.textBoxCharacterName = new System.Windows.Forms.TextBox();
			this.textBoxNameTitle = new System.Windows.Forms.Label();
			this.pictureBoxCharacterPortrait = new System.Windows.Forms.PictureBox();
			this.textBoxEnd = new System.Windows.Forms.Label();
			this.textBoxIntel = new System.Windows.Forms.Label();
			this.textBoxDex = new System.Windows.Forms.Label();
			this.textBoxStr = new System.Windows.Forms.Label();
			this.textBoxEndTitle = new System.Windows.Forms.Label();
			this.textBoxIntelTitle = new System.Windows.Forms.Label();
			this.textBoxDexTitle = new System.Windows.Forms.Label();
			this.textBoxStrTitle = new System.Windows.Forms.Label();
			this.textBox3 = new System.Windows.Forms.Label();
			this.buttonFinish = new System.Windows.Forms.Button();
			this.buttonStrUp = new System.Windows.Forms.Button();
			this.buttonStrDown = new System.Windows.Forms.Button();
			this.buttonStrQuestion = new System.Windows.Forms.Button();
			this.buttonDexQuestion = new System.Windows.Forms.Button();
			this.buttonDexDown = new System.Windows.Forms.Button();
			this.buttonDexUp = new System.Windows.Forms.Button();
			this.buttonIntelQuestion = new System.Windows.Forms.Button();
			this.buttonIntelDown = new System.Windows.Forms.Button();
			this.buttonIntelUp = new System.Windows.Forms.Button();
			this.buttonEndQuestion = new System.Windows.Forms.Button();
			this.buttonEndDown = new System.Windows.Forms.Button();
			this.buttonEndUp = new System.Windows.Forms.Button();
			this.textBoxNumberOfPointsRemaining = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.textBoxEndEqui = new System.Windows.Forms.Label();
			this.textBoxIntelEqui = new System.Windows.Forms.Label();
			this.textBoxDexEqui = new System.Windows.Forms.Label();
			this.textBoxStrEqui = new System.Windows.Forms.Label();
			this.textBoxDS = new System.Windows.Forms.Label();
			this.textBoxFS = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.Label();
			this.textBoxFightingSkillTitle = new System.Windows.Forms.Label();
			this.textBoxMaxMagicPoints = new System.Windows.Forms.Label();
			this.textBoxMaxHitPoints = new System.Windows.Forms.Label();
			this.textBoxMagicPoints = new System.Windows.Forms.Label();
			this.textBoxHitPoints = new System.Windows.Forms.Label();
			this.buttonPortraitRight = new System.Windows.Forms.Button();
			this.buttonPortraitLeft = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// pictureBoxEndurance
			// 
			this.pictureBoxEndurance.BackColor = System.Drawing.SystemColors.Desktop;
			this.pictureBoxEndurance.Location = new System.Drawing.Point(24, 256);
			this.pictureBoxEndurance.Name = "pictureBoxEndurance";
			this.pictureBoxEndurance.Size = new System.Drawing.Size(50, 50);
			this.pictureBoxEndurance.TabIndex = 9;
			this.pictureBoxEndurance.TabStop = false;
			// 
			// pictureBoxIntelligence
			// 
			this.pictureBoxIntelligence.BackColor = System.Drawing.SystemColors.Desktop;
			this.pictureBoxIntelligence.Location = new System.Drawing.Point(24, 192);
			this.pictureBoxIntelligence.Name = "pictureBoxIntelligence";
			this.pictureBoxIntelligence.Size = new System.Drawing.Size(50, 50);
			this.pictureBoxIntelligence.TabIndex = 8;
			this.pictureBoxIntelligence.TabStop = false;
			// 
			// pictureBoxDexterity
			// 
			this.pictureBoxDexterity.BackColor = System.Drawing.SystemColors.Desktop;
			this.pictureBoxDexterity.Location = new System.Drawing.Point(24, 128);
			this.pictureBoxDexterity.Name = "pictureBoxDexterity";
			this.pictureBoxDexterity.Size = new System.Drawing.Size(50, 50);
			this.pictureBoxDexterity.TabIndex = 7;
			this.pictureBoxDexterity.TabStop = false;
			// 
			// pictureBoxStrength
			// 
			this.pictureBoxStrength.BackColor = System.Drawing.SystemColors.Desktop;
			this.pictureBoxStrength.Location = new System.Drawing.Point(24, 64);
			this.pictureBoxStrength.Name = "pictureBoxStrength";
			this.pictureBoxStrength.Size = new System.Drawing.Size(50, 50);
			this.pictureBoxStrength.TabIndex = 6;
			this.pictureBoxStrength.TabStop = false;
			// 
			// textBoxCharacterName
			// 
			this.textBoxCharacterName.BackColor = System.Drawing.Color.White;
			this.textBoxCharacterName.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
			this.textBoxCharacterName.ForeColor = System.Drawing.Color.Black;
			this.textBoxCharacterName.Location = new System.Drawing.Point(80, 16);
			this.textBoxCharacterName.Name = "textBoxCharacterName";
			this.textBoxCharacterName.Size = new System.Drawing.Size(136, 23);
			this.textBoxCharacterName.TabIndex = 17;
			this.textBoxCharacterName.Text = "Character\'s Name";
			// 
			// textBoxNameTitle
			// 
			this.textBoxNameTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
			this.textBoxNameTitle.Location = new System.Drawing.Point(24, 16);
			this.textBoxNameTitle.Name = "textBoxNameTitle";
			this.textBoxNameTitle.Size = new System.Drawing.Size(48, 16);
			this.textBoxNameTitle.TabIndex = 16;
			this.textBoxNameTitle.Text = "Name:";
			// 
			// pictureBoxCharacterPortrait
			// 
			this.pictureBoxCharacterPortrait.BackColor = System.Drawing.SystemColors.Desktop;
			this.pictureBoxCharacterPortrait.Location = new System.Drawing.Point(344, 16);
			this.pictureBoxCharacterPortrait.Name = "pictureBoxCharacterPortrait";
			this.pictureBoxCharacterPortrait.Size = new System.Drawing.Size(65, 65);
			this.pictureBoxCharacterPortrait.TabIndex = 19;
			this.pictureBoxCharacterPortrait.TabStop = false;
			// 
			// textBoxEnd
			// 
			this.textBoxEnd.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
			this.textBoxEnd.Location = new System.Drawing.Point(192, 256);
			this.textBoxEnd.Name = "textBoxEnd";
			this.textBoxEnd.Size = new System.Drawing.Size(24, 16);
			this.textBoxEnd.TabIndex = 32;
			this.textBoxEnd.Text = "End";
			// 
			// textBoxIntel
			// 
			this.textBoxIntel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
			this.textBoxIntel.Location = new System.Drawing.Point(192, 192);
			this.textBoxIntel.Name = "textBoxIntel";
			this.textBoxIntel.Size = new System.Drawing.Size(24, 16);
			this.textBoxIntel.TabIndex = 31;
			this.textBoxIntel.Text = "Intel";
			// 
			// textBoxDex
			// 
			this.textBoxDex.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
			this.textBoxDex.Location = new System.Drawing.Point(192, 128);
			this.textBoxDex.Name = "textBoxDex";
			this.textBoxDex.Size = new System.Drawing.Size(24, 16);
			this.textBoxDex.TabIndex = 30;
			this.textBoxDex.Text = "Dex";
			// 
			// textBoxStr
			// 
			this.textBoxStr.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
			this.textBoxStr.Location = new System.Drawing.Point(192, 64);
			this.textBoxStr.Name = "textBoxStr";
			this.textBoxStr.Size = new System.Drawing.Size(24, 16);
			this.textBoxStr.TabIndex = 29;
			this.textBoxStr.Text = "Str";
			// 
			// textBoxEndTitle
			// 
			this.textBoxEndTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
			this.textBoxEndTitle.Location = new System.Drawing.Point(104, 256);
			this.textBoxEndTitle.Name = "textBoxEndTitle";
			this.textBoxEndTitle.Size = new System.Drawing.Size(88, 16);
			this.textBoxEndTitle.TabIndex = 28;
			this.textBoxEndTitle.Text = "Endurance:";
			// 
			// textBoxIntelTitle
			// 
			this.textBoxIntelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
			this.textBoxIntelTitle.Location = new System.Drawing.Point(104, 192);
			this.textBoxIntelTitle.Name = "textBoxIntelTitle";
			this.textBoxIntelTitle.Size = new System.Drawing.Size(88, 16);
			this.textBoxIntelTitle.TabIndex = 27;
			this.textBoxIntelTitle.Text = "Intelligence:";
			// 
			// textBoxDexTitle
			// 
			this.textBoxDexTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
			this.textBoxDexTitle.Location = new System.Drawing.Point(104, 128);
			this.textBoxDexTitle.Name = "textBoxDexTitle";
			this.textBoxDexTitle.Size = new System.Drawing.Size(88, 16);
			this.textBoxDexTitle.TabIndex = 26;
			this.textBoxDexTitle.Text = "Dexterity:";
			// 
			// textBoxStrTitle
			// 
			this.textBoxStrTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
			this.textBoxStrTitle.Location = new System.Drawing.Point(104, 64);
			this.textBoxStrTitle.Name = "textBoxStrTitle";
			this.textBoxStrTitle.Size = new System.Drawing.Size(88, 16);
			this.textBoxStrTitle.TabIndex = 25;
			this.textBoxStrTitle.Text = "Strength:";
			// 
			// textBox3
			// 
			this.textBox3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
			this.textBox3.Location = new System.Drawing.Point(288, 232);
			this.textBox3.Name = "textBox3";
			this.textBox3.Size = new System.Drawing.Size(120, 40);
			this.textBox3.TabIndex = 37;
			this.textBox3.Text = "Number of Points Remaining:";
			// 
			// buttonFinish
			// 
			this.buttonFinish.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonFinish.BackgroundImage")));
			this.buttonFinish.Location = new System.Drawing.Point(336, 336);
			this.buttonFinish.Name = "buttonFinish";
			this.buttonFinish.Size = new System.Drawing.Size(80, 24);
			this.buttonFinish.TabIndex = 38;
			this.buttonFinish.Click += new System.EventHandler(this.buttonFinish_Click);
			// 
			// buttonStrUp
			// 
			this.buttonStrUp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonStrUp.BackgroundImage")));
			this.buttonStrUp.Location = new System.Drawing.Point(80, 64);
			this.buttonStrUp.Name = "buttonStrUp";
			this.buttonStrUp.Size = new System.Drawing.Size(16, 16);
			this.buttonStrUp.TabIndex = 39;
			this.buttonStrUp.Click += new System.EventHandler(this.buttonStrUp_Click);
			// 
			// buttonStrDown
			// 
			this.buttonStrDown.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonStrDown.BackgroundImage")));
			this.buttonStrDown.Location = new System.Drawing.Point(80, 98);
			this.buttonStrDown.Name = "buttonStrDown";
			this.buttonStrDown.Size = new System.Drawing.Size(16, 16);
			this.buttonStrDown.TabIndex = 40;
			this.buttonStrDown.Click += new System.EventHandler(this.buttonStrDown_Click);
			// 
			// buttonStrQuestion
			// 
			this.buttonStrQuestion.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonStrQuestion.BackgroundImage")));
			this.buttonStrQuestion.Location = new System.Drawing.Point(80, 81);
			this.buttonStrQuestion.Name = "buttonStrQuestion";
			this.buttonStrQuestion.Size = new System.Drawing.Size(16, 16);
			this.buttonStrQuestion.TabIndex = 47;
			this.buttonStrQuestion.Click += new System.EventHandler(this.buttonStrQuestion_Click);
			// 
			// buttonDexQuestion
			// 
			this.buttonDexQuestion.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonDexQuestion.BackgroundImage")));
			this.buttonDexQuestion.Location = new System.Drawing.Point(80, 144);
			this.buttonDexQuestion.Name = "buttonDexQuestion";
			this.buttonDexQuestion.Size = new System.Drawing.Size(16, 16);
			this.buttonDexQuestion.TabIndex = 50;
			this.buttonDexQuestion.Click += new System.EventHandler(this.buttonDexQuestion_Click);
			// 
			// buttonDexDown
			// 
			this.buttonDexDown.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonDexDown.BackgroundImage")));
			this.buttonDexDown.Location = new System.Drawing.Point(80, 160);
			this.buttonDexDown.Name = "buttonDexDown";
			this.buttonDexDown.Size = new System.Drawing.Size(16, 16);
			this.buttonDexDown.TabIndex = 49;
			this.buttonDexDown.Click += new System.EventHandler(this.buttonDexDown_Click);
			// 
			// buttonDexUp
			// 
			this.buttonDexUp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonDexUp.BackgroundImage")));
			this.buttonDexUp.Location = new System.Drawing.Point(80, 128);
			this.buttonDexUp.Name = "buttonDexUp";
			this.buttonDexUp.Size = new System.Drawing.Size(16, 16);
			this.buttonDexUp.TabIndex = 48;
			this.buttonDexUp.Click += new System.EventHandler(this.buttonDexUp_Click);
			// 
			// buttonIntelQuestion
			// 
			this.buttonIntelQuestion.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonIntelQuestion.BackgroundImage")));
			this.buttonIntelQuestion.Location = new System.Drawing.Point(80, 208);
			this.buttonIntelQuestion.Name = "buttonIntelQuestion";
			this.buttonIntelQuestion.Size = new System.Drawing.Size(16, 16);
			this.buttonIntelQuestion.TabIndex = 53;
			this.buttonIntelQuestion.Click += new System.EventHandler(this.buttonIntelQuestion_Click);
			// 
			// buttonIntelDown
			// 
			this.buttonIntelDown.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonIntelDown.BackgroundImage")));
			this.buttonIntelDown.Location = new System.Drawing.Point(80, 224);
			this.buttonIntelDown.Name = "buttonIntelDown";
			this.buttonIntelDown.Size = new System.Drawing.Size(16, 16);
			this.buttonIntelDown.TabIndex = 52;
			this.buttonIntelDown.Click += new System.EventHandler(this.buttonIntelDown_Click);
			// 
			// buttonIntelUp
			// 
			this.buttonIntelUp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonIntelUp.BackgroundImage")));
			this.buttonIntelUp.Location = new System.Drawing.Point(80, 192);
			this.buttonIntelUp.Name = "buttonIntelUp";
			this.buttonIntelUp.Size = new System.Drawing.Size(16, 16);
			this.buttonIntelUp.TabIndex = 51;
			this.buttonIntelUp.Click += new System.EventHandler(this.buttonIntelUp_Click);
			// 
			// buttonEndQuestion
			// 
			this.buttonEndQuestion.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonEndQuestion.BackgroundImage")));
			this.buttonEndQuestion.Location = new System.Drawing.Point(80, 272);
			this.buttonEndQuestion.Name = "buttonEndQuestion";
			this.buttonEndQuestion.Size = new System.Drawing.Size(16, 16);
			this.buttonEndQuestion.TabIndex = 56;
			this.buttonEndQuestion.Click += new System.EventHandler(this.buttonEndQuestion_Click);
			// 
			// buttonEndDown
			// 
			this.buttonEndDown.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonEndDown.BackgroundImage")));
			this.buttonEndDown.Location = new System.Drawing.Point(80, 288);
			this.buttonEndDown.Name = "buttonEndDown";
			this.buttonEndDown.Size = new System.Drawing.Size(16, 16);
			this.buttonEndDown.TabIndex = 55;
			this.buttonEndDown.Click += new System.EventHandler(this.buttonEndDown_Click);
			// 
			// buttonEndUp
			// 
			this.buttonEndUp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonEndUp.BackgroundImage")));
			this.buttonEndUp.Location = new System.Drawing.Point(80, 256);
			this.buttonEndUp.Name = "buttonEndUp";
			this.buttonEndUp.Size = new System.Drawing.Size(16, 16);
			this.buttonEndUp.TabIndex = 54;
			this.buttonEndUp.Click += new System.EventHandler(this.buttonEndUp_Click);
			// 
			// textBoxNumberOfPointsRemaining
			// 
			this.textBoxNumberOfPointsRemaining.BackColor = System.Drawing.SystemColors.WindowText;
			this.textBoxNumberOfPointsRemaining.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxNumberOfPointsRemaining.Font = new System.Drawing.Font("Microsoft Sans Serif", 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.textBoxNumberOfPointsRemaining.ForeColor = System.Drawing.Color.Red;
			this.textBoxNumberOfPointsRemaining.Location = new System.Drawing.Point(320, 272);
			this.textBoxNumberOfPointsRemaining.Name = "textBoxNumberOfPointsRemaining";
			this.textBoxNumberOfPointsRemaining.Size = new System.Drawing.Size(56, 47);
			this.textBoxNumberOfPointsRemaining.TabIndex = 57;
			this.textBoxNumberOfPointsRemaining.Text = "99";
			this.textBoxNumberOfPointsRemaining.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// groupBox1
			// 
			this.groupBox1.Location = new System.Drawing.Point(280, 224);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(136, 104);
			this.groupBox1.TabIndex = 58;
			this.groupBox1.TabStop = false;
			// 
			// textBoxEndEqui
			// 
			this.textBoxEndEqui.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
			this.textBoxEndEqui.Location = new System.Drawing.Point(104, 280);
			this.textBoxEndEqui.Name = "textBoxEndEqui";
			this.textBoxEndEqui.Size = new System.Drawing.Size(160, 16);
			this.textBoxEndEqui.TabIndex = 62;
			this.textBoxEndEqui.Text = "Endurance Equivalence";
			// 
			// textBoxIntelEqui
			// 
			this.textBoxIntelEqui.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
			this.textBoxIntelEqui.Location = new System.Drawing.Point(104, 216);
			this.textBoxIntelEqui.Name = "textBoxIntelEqui";
			this.textBoxIntelEqui.Size = new System.Drawing.Size(160, 16);
			this.textBoxIntelEqui.TabIndex = 61;
			this.textBoxIntelEqui.Text = "Intelligence Equivalence";
			// 
			// textBoxDexEqui
			// 
			this.textBoxDexEqui.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
			this.textBoxDexEqui.Location = new System.Drawing.Point(104, 152);
			this.textBoxDexEqui.Name = "textBoxDexEqui";
			this.textBoxDexEqui.Size = new System.Drawing.Size(136, 16);
			this.textBoxDexEqui.TabIndex = 60;
			this.textBoxDexEqui.Text = "Dexterity Equivalence";
			// 
			// textBoxStrEqui
			// 
			this.textBoxStrEqui.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
			this.textBoxStrEqui.Location = new System.Drawing.Point(104, 88);
			this.textBoxStrEqui.Name = "textBoxStrEqui";
			this.textBoxStrEqui.Size = new System.Drawing.Size(136, 16);
			this.textBoxStrEqui.TabIndex = 59;
			this.textBoxStrEqui.Text = "Strength Equivalence";
			// 
			// textBoxDS
			// 
			this.textBoxDS.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
			this.textBoxDS.Location = new System.Drawing.Point(376, 136);
			this.textBoxDS.Name = "textBoxDS";
			this.textBoxDS.Size = new System.Drawing.Size(48, 16);
			this.textBoxDS.TabIndex = 66;
			this.textBoxDS.Text = "DS";
			// 
			// textBoxFS
			// 
			this.textBoxFS.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
			this.textBoxFS.Location = new System.Drawing.Point(376, 112);
			this.textBoxFS.Name = "textBoxFS";
			this.textBoxFS.Size = new System.Drawing.Size(48, 16);
			this.textBoxFS.TabIndex = 65;
			this.textBoxFS.Text = "FS";
			// 
			// textBox1
			// 
			this.textBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
			this.textBox1.Location = new System.Drawing.Point(272, 136);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(96, 16);
			this.textBox1.TabIndex = 64;
			this.textBox1.Text = "Defense Skill:";
			// 
			// textBoxFightingSkillTitle
			// 
			this.textBoxFightingSkillTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
			this.textBoxFightingSkillTitle.Location = new System.Drawing.Point(272, 112);
			this.textBoxFightingSkillTitle.Name = "textBoxFightingSkillTitle";
			this.textBoxFightingSkillTitle.Size = new System.Drawing.Size(96, 16);
			this.textBoxFightingSkillTitle.TabIndex = 63;
			this.textBoxFightingSkillTitle.Text = "Fighting Skill:";
			// 
			// textBoxMaxMagicPoints
			// 
			this.textBoxMaxMagicPoints.BackColor = System.Drawing.SystemColors.Control;
			this.textBoxMaxMagicPoints.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
			this.textBoxMaxMagicPoints.ForeColor = System.Drawing.Color.Blue;
			this.textBoxMaxMagicPoints.Location = new System.Drawing.Point(376, 184);
			this.textBoxMaxMagicPoints.Name = "textBoxMaxMagicPoints";
			this.textBoxMaxMagicPoints.Size = new System.Drawing.Size(48, 16);
			this.textBoxMaxMagicPoints.TabIndex = 70;
			this.textBoxMaxMagicPoints.Text = "MP";
			// 
			// textBoxMaxHitPoints
			// 
			this.textBoxMaxHitPoints.BackColor = System.Drawing.SystemColors.Control;
			this.textBoxMaxHitPoints.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
			this.textBoxMaxHitPoints.ForeColor = System.Drawing.Color.Red;
			this.textBoxMaxHitPoints.Location = new System.Drawing.Point(376, 160);
			this.textBoxMaxHitPoints.Name = "textBoxMaxHitPoints";
			this.textBoxMaxHitPoints.Size = new System.Drawing.Size(48, 16);
			this.textBoxMaxHitPoints.TabIndex = 69;
			this.textBoxMaxHitPoints.Text = "HP";
			// 
			// textBoxMagicPoints
			// 
			this.textBoxMagicPoints.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
			this.textBoxMagicPoints.Location = new System.Drawing.Point(272, 184);
			this.textBoxMagicPoints.Name = "textBoxMagicPoints";
			this.textBoxMagicPoints.Size = new System.Drawing.Size(88, 16);
			this.textBoxMagicPoints.TabIndex = 68;
			this.textBoxMagicPoints.Text = "Magic Points:";
			// 
			// textBoxHitPoints
			// 
			this.textBoxHitPoints.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
			this.textBoxHitPoints.Location = new System.Drawing.Point(272, 160);
			this.textBoxHitPoints.Name = "textBoxHitPoints";
			this.textBoxHitPoints.Size = new System.Drawing.Size(88, 16);
			this.textBoxHitPoints.TabIndex = 67;
			this.textBoxHitPoints.Text = "Hit Points:";
			// 
			// buttonPortraitRight
			// 
			this.buttonPortraitRight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonPortraitRight.BackgroundImage")));
			this.buttonPortraitRight.Location = new System.Drawing.Point(384, 88);
			this.buttonPortraitRight.Name = "buttonPortraitRight";
			this.buttonPortraitRight.Size = new System.Drawing.Size(16, 16);
			this.buttonPortraitRight.TabIndex = 71;
			this.buttonPortraitRight.Click += new System.EventHandler(this.buttonPortraitRight_Click);
			// 
			// buttonPortraitLeft
			// 
			this.buttonPortraitLeft.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonPortraitLeft.BackgroundImage")));
			this.buttonPortraitLeft.Location = new System.Drawing.Point(352, 88);
			this.buttonPortraitLeft.Name = "buttonPortraitLeft";
			this.buttonPortraitLeft.Size = new System.Drawing.Size(16, 16);
			this.buttonPortraitLeft.TabIndex = 72;
			this.buttonPortraitLeft.Click += new System.EventHandler(this.buttonPortraitLeft_Click);
			// 
			// CharacterCreation
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(442, 366);
			this.Controls.Add(this.buttonPortraitLeft);
			this.Controls.Add(this.buttonPortraitRight);
			this.Controls.Add(this.textBoxMaxMagicPoints);
			this.Controls.Add(this.textBoxMaxHitPoints);
			this.Controls.Add(this.textBoxMagicPoints);
			this.Controls.Add(this.textBoxHitPoints);
			this.Controls.Add(this.textBoxDS);
			this.Controls.Add(this.textBoxFS);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.textBoxFightingSkillTitle);
			this.Controls.Add(this.textBoxEndEqui);
			this.Controls.Add(this.textBoxIntelEqui);
			this.Controls.Add(this.textBoxDexEqui);
			this.Controls.Add(this.textBoxStrEqui);
			this.Controls.Add(this.textBoxNumberOfPointsRemaining);
			this.Controls.Add(this.textBox3);
			this.Controls.Add(this.textBoxEnd);
			this.Controls.Add(this.textBoxIntel);
			this.Controls.Add(this.textBoxDex);
			this.Controls.Add(this.textBoxStr);
			this.Controls.Add(this.textBoxEndTitle);
			this.Controls.Add(this.textBoxIntelTitle);
			this.Controls.Add(this.textBoxDexTitle);
			this.Controls.Add(this.textBoxStrTitle);
			this.Controls.Add(this.textBoxCharacterName);
			this.Controls.Add(this.textBoxNameTitle);
			this.Controls.Add(this.buttonEndQuestion);
			this.Controls.Add(this.buttonEndDown);
			this.Controls.Add(this.buttonEndUp);
			this.Controls.Add(this.buttonIntelQuestion);
			this.Controls.Add(this.buttonIntelDown);
			this.Controls.Add(this.buttonIntelUp);
			this.Controls.Add(this.buttonDexQuestion);
			this.Controls.Add(this.buttonDexDown);
			this.Controls.Add(this.buttonDexUp);
			this.Controls.Add(this.buttonStrQuestion);
			this.Controls.Add(this.buttonStrDown);
			this.Controls.Add(this.buttonStrUp);
			this.Controls.Add(this.buttonFinish);
			this.Controls.Add(this.pictureBoxCharacterPortrait);
			this.Controls.Add(this.pictureBoxEndurance);
			this.Controls.Add(this.pictureBoxIntelligence);
			this.Controls.Add(this.pictureBoxDexterity);
			this.Controls.Add(this.pictureBoxStrength);
			this.Controls.Add(this.groupBox1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(450, 400);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(450, 400);
			this.Name = "CharacterCreation";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Character Creation";
			this.ResumeLayout(false);

		}
		#endregion
	/// <summary>
	/// The Dex, Str, Intel and End handlers follow the same pattern and differ only in the field,
	/// label and buttons they touch, so a change to one must be repeated in the other three.
	/// </summary>
	private void buttonDexDown_Click(object sender, System.EventArgs e)
	{
		// A button can still be enabled at the minimum, so the limit is checked before any point
		// is refunded.
		if (m_dex <= m_MIN_VALUE)
		{
			buttonDexDown.Enabled = false;
			buttonDexDown.BackgroundImage = GlobalBitmaps.WORLD_TILES.Clone(rectDownArrow, format);

			// Returning here leaves the pool unchanged, since no point was refunded.
			return;
		}
		// IncrementNumberOfPointsRemaining reads the attribute before it is lowered, so for a
		// value of 18 it leaves Up disabled. The check at the end of this handler re-enables Up
		// once the value is 17.
		if (IncrementNumberOfPointsRemaining() == true)
		{
			// Now decrease this label
			textBoxDex.Text = (Int32.Parse(textBoxDex.Text) - 1).ToString();
			// The field is taken back from the label text, so label and field move together;
			// UpdatePicturesAndText then rewrites the label from the field.
			m_dex = Int32.Parse(textBoxDex.Text);
			UpdatePicturesAndText();

		}
		// After lowering to the minimum, e.g. from 4 to 3, the Down button is greyed out at once
		// rather than on the next click.
		if (m_dex <= m_MIN_VALUE)
		{
			buttonDexDown.Enabled = false;
			buttonDexDown.BackgroundImage = GlobalBitmaps.WORLD_TILES.Clone(rectDownArrow, format);

			return;
		}

		if (m_dex < m_MAX_VALUE  && m_dex > m_MIN_VALUE)
		{
			buttonDexUp.Enabled = true;
			// All four Up buttons use the Strength Up resource image for their enabled look. The
			// disabled look is the arrow tile cut from WORLD_TILES.
			buttonDexUp.BackgroundImage = (System.Drawing.Image)this.MyResources.GetObject("buttonStrUp.BackgroundImage");

		}
	}
	/// <summary>
	/// Mirrors the Down handler: it refuses at 18, spends a point, raises the value and then fixes
	/// the buttons. Example: Dexterity at 17 with 1 point left spends that point, Dexterity becomes
	/// 18 and the pool 0, and the zero-pool branch greys every Up button, which also covers this
	/// one at 18.
	/// </summary>
	private void buttonDexUp_Click(object sender, System.EventArgs e)
	{
		// Handles a click that arrives while the value is already 18. The button is greyed out and
		// no point is spent.
		if (m_dex >= m_MAX_VALUE)
		{
			buttonDexUp.Enabled = false;
			buttonDexUp.BackgroundImage = GlobalBitmaps.WORLD_TILES.Clone(rectUpArrow, format);
			return;
		}

		// On false no point was spent and the attribute stays as it was.
		if (DecrementNumberOfPointsRemaining() == true)
		{
			// Now increase this label
			textBoxDex.Text = (Int32.Parse(textBoxDex.Text) + 1).ToString();
			m_dex = Int32.Parse(textBoxDex.Text);
			UpdatePicturesAndText();
			// DecrementNumberOfPointsRemaining greys out Down for any attribute at the minimum,
			// judged on the value before this raise. Re-enabling Down here, after that call,
			// undoes it for this attribute, e.g. a Dexterity raised from 3 to 4.
			this.buttonDexDown.BackgroundImage = (System.Drawing.Image)this.MyResources.GetObject("buttonStrDown.BackgroundImage");
			buttonDexDown.Enabled = true;

		}
		// The last point was just spent, so every Up button is disabled, not only this one.
		if (m_NumberOfRemainingPoints == 0)
		{
			DisableAllUpButtons();
			return;
		}
		// This attribute reached 18 while points remain, so only its own Up button is disabled.
		if (m_dex >= m_MAX_VALUE)
		{
			buttonDexUp.Enabled = false;
			buttonDexUp.BackgroundImage = GlobalBitmaps.WORLD_TILES.Clone(rectUpArrow, format);
		}
	}
	/// <summary>
	/// Same steps as buttonDexDown_Click, applied to Strength and its label and buttons.
	/// </summary>
	private void buttonStrDown_Click(object sender, System.EventArgs e)
	{
		if (m_str <= m_MIN_VALUE)
		{
			buttonStrDown.Enabled = false;
			buttonStrDown.BackgroundImage = GlobalBitmaps.WORLD_TILES.Clone(rectDownArrow, format);
			return;
		}
		// IncrementNumberOfPointsRemaining always returns true. Its Up-button checks run before
		// the label drops, so they see the old Strength value.
		if (IncrementNumberOfPointsRemaining() == true)
		{
			// Now decrease this label
			textBoxStr.Text = (Int32.Parse(textBoxStr.Text) - 1).ToString();
			m_str = Int32.Parse(textBoxStr.Text);
			UpdatePicturesAndText();

		}
		if (m_str <= m_MIN_VALUE)
		{
			buttonStrDown.Enabled = false;
			buttonStrDown.BackgroundImage = GlobalBitmaps.WORLD_TILES.Clone(rectDownArrow, format);
			return;
		}

		if (m_str < m_MAX_VALUE  && m_str > m_MIN_VALUE)
		{
			buttonStrUp.Enabled = true;
			buttonStrUp.BackgroundImage = (System.Drawing.Image)this.MyResources.GetObject("buttonStrUp.BackgroundImage");

		}
	}
	/// <summary>
	/// Same steps as buttonDexUp_Click for Strength. Here Down is enabled before its image is set,
	/// which gives the same end state.
	/// </summary>
	private void buttonStrUp_Click(object sender, System.EventArgs e)
	{
		if (m_str >= m_MAX_VALUE)
		{
			buttonStrUp.Enabled = false;
			buttonStrUp.BackgroundImage = GlobalBitmaps.WORLD_TILES.Clone(rectUpArrow, format);
			return;
		}

		if (DecrementNumberOfPointsRemaining() == true)
		{
			// Now increase this label
			textBoxStr.Text = (Int32.Parse(textBoxStr.Text) + 1).ToString();
			m_str = Int32.Parse(textBoxStr.Text);
			UpdatePicturesAndText();
			buttonStrDown.Enabled = true;
			this.buttonStrDown.BackgroundImage = (System.Drawing.Image)this.MyResources.GetObject("buttonStrDown.BackgroundImage");
		}
		// Runs even when no point was spent, so a click with an empty pool still leaves every Up
		// button greyed out.
		if (m_NumberOfRemainingPoints == 0)
		{
			DisableAllUpButtons();
			return;
		}
		if (m_str >= m_MAX_VALUE)
		{
			buttonStrUp.Enabled = false;
			buttonStrUp.BackgroundImage = GlobalBitmaps.WORLD_TILES.Clone(rectUpArrow, format);
		}
	}
	/// <summary>
	/// Same steps as buttonDexDown_Click, applied to Intelligence.
	/// </summary>
	private void buttonIntelDown_Click(object sender, System.EventArgs e)
	{
		if (m_intel <= m_MIN_VALUE)
		{
			buttonIntelDown.Enabled = false;
			buttonIntelDown.BackgroundImage = GlobalBitmaps.WORLD_TILES.Clone(rectDownArrow, format);
			return;
		}
		if (IncrementNumberOfPointsRemaining() == true)
		{
			// Now decrease this label
			textBoxIntel.Text = (Int32.Parse(textBoxIntel.Text) - 1).ToString();
			m_intel = Int32.Parse(textBoxIntel.Text);
			UpdatePicturesAndText();

		}
		if (m_intel <= m_MIN_VALUE)
		{
			buttonIntelDown.Enabled = false;
			buttonIntelDown.BackgroundImage = GlobalBitmaps.WORLD_TILES.Clone(rectDownArrow, format);
			return;
		}

		if (m_intel < m_MAX_VALUE  && m_intel > m_MIN_VALUE)
		{
			buttonIntelUp.Enabled = true;
			buttonIntelUp.BackgroundImage = (System.Drawing.Image)this.MyResources.GetObject("buttonStrUp.BackgroundImage");

		}
	}
	/// <summary>
	/// Same steps as buttonDexUp_Click, applied to Intelligence.
	/// </summary>
	private void buttonIntelUp_Click(object sender, System.EventArgs e)
	{
		if (m_intel >= m_MAX_VALUE)
		{
			buttonIntelUp.Enabled = false;
			buttonIntelUp.BackgroundImage = GlobalBitmaps.WORLD_TILES.Clone(rectUpArrow, format);
			return;
		}

		if (DecrementNumberOfPointsRemaining() == true)
		{
			// Now increase this label
			textBoxIntel.Text = (Int32.Parse(textBoxIntel.Text) + 1).ToString();
			m_intel = Int32.Parse(textBoxIntel.Text);
			UpdatePicturesAndText();
			this.buttonIntelDown.BackgroundImage = (System.Drawing.Image)this.MyResources.GetObject("buttonStrDown.BackgroundImage");
			buttonIntelDown.Enabled = true;

		}
		if (m_NumberOfRemainingPoints == 0)
		{
			DisableAllUpButtons();
			return;
		}
		if (m_intel >= m_MAX_VALUE)
		{
			buttonIntelUp.Enabled = false;
			buttonIntelUp.BackgroundImage = GlobalBitmaps.WORLD_TILES.Clone(rectUpArrow, format);
		}
	}
	/// <summary>
	/// Same steps as buttonDexDown_Click, applied to Endurance.
	/// </summary>
	private void buttonEndDown_Click(object sender, System.EventArgs e)
	{
		if (m_end <= m_MIN_VALUE)
		{
			buttonEndDown.Enabled = false;
			buttonEndDown.BackgroundImage = GlobalBitmaps.WORLD_TILES.Clone(rectDownArrow, format);
			return;
		}
		if (IncrementNumberOfPointsRemaining() == true)
		{
			// Now decrease this label
			textBoxEnd.Text = (Int32.Parse(textBoxEnd.Text) - 1).ToString();
			m_end = Int32.Parse(textBoxEnd.Text);
			UpdatePicturesAndText();
		}
		if (m_end <= m_MIN_VALUE)
		{
			buttonEndDown.Enabled = false;
			buttonEndDown.BackgroundImage = GlobalBitmaps.WORLD_TILES.Clone(rectDownArrow, format);
			return;
		}

		if (m_end < m_MAX_VALUE  && m_end > m_MIN_VALUE)
		{
			buttonEndUp.Enabled = true;
			buttonEndUp.BackgroundImage = (System.Drawing.Image)this.MyResources.GetObject("buttonStrUp.BackgroundImage");

		}
	}
	/// <summary>
	/// Same steps as buttonDexUp_Click, applied to Endurance.
	/// </summary>
	private void buttonEndUp_Click(object sender, System.EventArgs e)
	{
		if (m_end >= m_MAX_VALUE)
		{
			buttonEndUp.Enabled = false;
			buttonEndUp.BackgroundImage = GlobalBitmaps.WORLD_TILES.Clone(rectUpArrow, format);
			return;
		}

		if (DecrementNumberOfPointsRemaining() == true)
		{
			// Now increase this label
			textBoxEnd.Text = (Int32.Parse(textBoxEnd.Text) + 1).ToString();
			m_end = Int32.Parse(textBoxEnd.Text);
			UpdatePicturesAndText();
			this.buttonEndDown.Enabled = true;
			this.buttonEndDown.BackgroundImage = (System.Drawing.Image)this.MyResources.GetObject("buttonStrDown.BackgroundImage");
		}
		if (m_NumberOfRemainingPoints == 0)
		{
			DisableAllUpButtons();
			return;
		}
		if (m_end >= m_MAX_VALUE)
		{
			buttonEndUp.Enabled = false;
			buttonEndUp.BackgroundImage = GlobalBitmaps.WORLD_TILES.Clone(rectUpArrow, format);
		}
	}
	/// <summary>
	/// Spends one point for a raise. It returns false and changes nothing when the pool is empty,
	/// so the pool never goes below zero.
	/// </summary>
	private bool DecrementNumberOfPointsRemaining()
	{
		// A click with an empty pool is refused, and every Up button is greyed out as well, so the
		// screen matches the pool even if one was still enabled.
		if(m_NumberOfRemainingPoints == 0)
		{
			DisableAllUpButtons();
			return false;
		}
		// The pool label is updated before the minimum checks below. The caller updates its own
		// attribute label afterwards.
		m_NumberOfRemainingPoints -= 1;
		textBoxNumberOfPointsRemaining.Text = m_NumberOfRemainingPoints.ToString();
		if (m_NumberOfRemainingPoints < 0)
		{
			DisableAllUpButtons();
			return false;
		}

		// These checks see the attribute values before the caller raises one, so the caller must
		// re-enable its own Down button afterwards.
		if (m_end <= m_MIN_VALUE)
		{
			buttonEndDown.Enabled = false;
			buttonEndDown.BackgroundImage = GlobalBitmaps.WORLD_TILES.Clone(rectDownArrow, format);
		}
		if (m_intel <= m_MIN_VALUE)
		{
			buttonIntelDown.Enabled = false;
			buttonIntelDown.BackgroundImage = GlobalBitmaps.WORLD_TILES.Clone(rectDownArrow, format);
		}
		if (m_dex <= m_MIN_VALUE)
		{
			buttonDexDown.Enabled = false;
			buttonDexDown.BackgroundImage = GlobalBitmaps.WORLD_TILES.Clone(rectDownArrow, format);
		}
		// An attribute other than the caller's keeps its Down button greyed out while it sits at
		// 3. For example, Strength stays at 3 and greyed while Dexterity is raised.
		if (m_str <= m_MIN_VALUE)
		{
			buttonStrDown.Enabled = false;
			buttonStrDown.BackgroundImage = GlobalBitmaps.WORLD_TILES.Clone(rectDownArrow, format);
		}
		// True tells the caller that the point was taken and it may raise its attribute by one.
		return true;
	}
	/// <summary>
	/// Refunds one point for a lowering. It always returns true and has no limit of its own; the
	/// limit comes from the callers refusing at the minimum.
	/// </summary>
	private bool IncrementNumberOfPointsRemaining()
	{
		// The pool has no upper limit of its own. It grows only through lowering, which stops at 3
		// per attribute, so with the total of 50 it reaches at most 50 − 4 × 3 = 38.
		m_NumberOfRemainingPoints += 1;
		// Up is re-enabled for every attribute below 18, since points can be spent again once one
		// is refunded. The values seen here are those before the caller lowers one.
		if (m_str >= m_MIN_VALUE  && m_str < m_MAX_VALUE)
		{
			buttonStrUp.BackgroundImage = (System.Drawing.Image)this.MyResources.GetObject("buttonStrUp.BackgroundImage");
			buttonStrUp.Enabled = true;
		}
		// An attribute already at 18 keeps its Up button greyed out even though a point is now
		// free, because it cannot go higher.
		if (m_str >= m_MAX_VALUE)
		{
			buttonStrUp.Enabled = false;
			buttonStrUp.BackgroundImage = GlobalBitmaps.WORLD_TILES.Clone(rectUpArrow, format);
		}
		if (m_dex >= m_MIN_VALUE  && m_dex < m_MAX_VALUE)
		{
			buttonDexUp.BackgroundImage = (System.Drawing.Image)this.MyResources.GetObject("buttonStrUp.BackgroundImage");
			buttonDexUp.Enabled = true;
		}
		if (m_dex >= m_MAX_VALUE)
		{
			buttonDexUp.Enabled = false;
			buttonDexUp.BackgroundImage = GlobalBitmaps.WORLD_TILES.Clone(rectUpArrow, format);
		}
		if (m_intel >= m_MIN_VALUE  && m_intel < m_MAX_VALUE)
		{
			buttonIntelUp.BackgroundImage = (System.Drawing.Image)this.MyResources.GetObject("buttonStrUp.BackgroundImage");
			buttonIntelUp.Enabled = true;
		}
		if (m_intel >= m_MAX_VALUE)
		{
			buttonIntelUp.Enabled = false;
			buttonIntelUp.BackgroundImage = GlobalBitmaps.WORLD_TILES.Clone(rectUpArrow, format);
		}
		if (m_end >= m_MIN_VALUE  && m_end < m_MAX_VALUE)
		{
			buttonEndUp.BackgroundImage = (System.Drawing.Image)this.MyResources.GetObject("buttonStrUp.BackgroundImage");
			buttonEndUp.Enabled = true;
		}
		if (m_end >= m_MAX_VALUE)
		{
			buttonEndUp.Enabled = false;
			buttonEndUp.BackgroundImage = GlobalBitmaps.WORLD_TILES.Clone(rectUpArrow, format);
		}

		// The pool label is written last, after every Up button has been settled.
		this.textBoxNumberOfPointsRemaining.Text = this.m_NumberOfRemainingPoints.ToString();
		return true;
	}
	/// <summary>
	/// Used when the pool reaches zero. Each Up button also gets the greyed arrow tile.
	/// </summary>
	private void DisableAllUpButtons()
	{
		buttonStrUp.Enabled = false;
		buttonStrUp.BackgroundImage = GlobalBitmaps.WORLD_TILES.Clone(rectUpArrow, format);

		buttonDexUp.Enabled = false;
		buttonDexUp.BackgroundImage = GlobalBitmaps.WORLD_TILES.Clone(rectUpArrow, format);

		buttonIntelUp.Enabled = false;
		buttonIntelUp.BackgroundImage = GlobalBitmaps.WORLD_TILES.Clone(rectUpArrow, format);

		buttonEndUp.Enabled = false;
		buttonEndUp.BackgroundImage = GlobalBitmaps.WORLD_TILES.Clone(rectUpArrow, format);
	}
	/// <summary>
	/// Counterpart of DisableAllUpButtons: it greys out every Down button with the down-arrow tile
	/// cut from WORLD_TILES.
	/// </summary>
	private void DisableAllDownButtons()
	{
		buttonStrDown.Enabled = false;
		buttonStrDown.BackgroundImage = GlobalBitmaps.WORLD_TILES.Clone(rectDownArrow, format);

		buttonDexDown.Enabled = false;
		buttonDexDown.BackgroundImage = GlobalBitmaps.WORLD_TILES.Clone(rectDownArrow, format);

		buttonIntelDown.Enabled = false;
		buttonIntelDown.BackgroundImage = GlobalBitmaps.WORLD_TILES.Clone(rectDownArrow, format);

		buttonEndDown.Enabled = false;
		buttonEndDown.BackgroundImage = GlobalBitmaps.WORLD_TILES.Clone(rectDownArrow, format);
	}
	/// <summary>
	/// Copies the four values to the first character of the first party, each one lower than shown:
	/// a Strength of 10 is stored as 9. Everything read back below comes from that same character
	/// after the write.
	/// </summary>
	private void UpdatePicturesAndText()
	{
		((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_Strength = m_str - 1;
		((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_Dexterity = m_dex - 1;
		((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_Intelligence = m_intel - 1;
		((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_Endurance = m_end - 1;
		// The image corners are read after the four writes above, so any value the character
		// derives from its attributes reflects the new numbers.
		Point StrPoints =  ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_StrImageLocation;
		Point DexPoints =  ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_DexImageLocation;
		Point IntPoints =  ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_IntImageLocation;
		Point EndPoints =  ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_EndImageLocation;
		// Stat pictures are 50 by 50 crops from CHARACTER_STATS, the same size as the picture
		// boxes. The character supplies only the top-left corner of each crop.
		Size mysize = new Size(50,50);
		Rectangle StrRectangle = new Rectangle(StrPoints, mysize);
		Rectangle DexRectangle = new Rectangle(DexPoints, mysize);
		Rectangle IntRectangle = new Rectangle(IntPoints, mysize);
		Rectangle EndRectangle = new Rectangle(EndPoints, mysize);
		// Each refresh assigns a new clone to every picture box, replacing the previous image
		// object.
		pictureBoxStrength.Image  = CHARACTER_STATS.Clone(StrRectangle, format);
		pictureBoxDexterity.Image = CHARACTER_STATS.Clone(DexRectangle, format);
		pictureBoxIntelligence.Image = CHARACTER_STATS.Clone(IntRectangle, format);
		pictureBoxEndurance.Image = CHARACTER_STATS.Clone(EndRectangle, format);
		// Equivalence text comes from the character. The number labels are rewritten from the
		// fields, which replaces the text the handlers set when they parsed and stepped the label.
		textBoxDexEqui.Text = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_DexEquivalence;
		textBoxDex.Text = m_dex.ToString();
		textBoxEndEqui.Text = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_EndEquivalence;
		textBoxEnd.Text = m_end.ToString();
		textBoxIntelEqui.Text = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_IntEquivalence;
		textBoxIntel.Text = m_intel.ToString();
		textBoxStrEqui.Text = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_StrEquivalence;
		textBoxStr.Text = m_str.ToString();
		// These four values are read from the character after the write and are not computed on
		// this form.
		textBoxFS.Text = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_FightingSkill.ToString();
		textBoxDS.Text = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_DefenseSkill.ToString();
		textBoxMaxHitPoints.Text = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_MaxHitPoints.ToString();
		textBoxMaxMagicPoints.Text = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_MaxMagicPoints.ToString();
	}
	/// <summary>
	/// Each question button shows a fixed description in a PopUp. ShowDialog blocks until it is
	/// closed, and its result is ignored.
	/// </summary>
	private void buttonStrQuestion_Click(object sender, System.EventArgs e)
	{
		PopUp popUp = new PopUp("Strength determines how much damage you can inflict in hand-to-hand combat. It also affects your ability to land a successful blow.  Strength also allows a character to carry more with less effort.", "Character Creation", false);
		popUp.ShowDialog();
	}
	private void buttonDexQuestion_Click(object sender, System.EventArgs e)
	{
		PopUp popUp = new PopUp("Dexterity affects a wide range of traits. It determines the chances of a character’s ability to dodge an attack and land a blow, both ranged and melee.", "Character Creation", false);
		popUp.ShowDialog();
	}
	private void buttonIntelQuestion_Click(object sender, System.EventArgs e)
	{
		PopUp popUp = new PopUp("If you are planning on making magic your forte, high intelligence is what you need. Intelligence determines how much magic points your character will have. The higher the magic points the more spells you can cast.", "Character Creation", false);
		popUp.ShowDialog();
	}
	private void buttonEndQuestion_Click(object sender, System.EventArgs e)
	{
		PopUp popUp = new PopUp("Endurance determines the overall hardiness of a character.  Endurance determines how many hit-points a character has.  If a character's hit-points reach zero, that character is dead.", "Character Creation", false);
		popUp.ShowDialog();
	}
	private void buttonPortraitLeft_Click(object sender, System.EventArgs e)
	{

		// Portrait 0 is the left end, and a click there changes nothing.
		if (m_PortraitNumber == 0)
			return;
		// After the guard the number is 1, so this always lands on portrait 0.
		m_PortraitNumber -=1;
		
		switch (m_PortraitNumber)
		{
			case 0:
				// Portraits are 66-pixel squares cut from the top row of CHARACTER_PORTRAITS, with
				// x = 67 × (n + 1): 67 for portrait 0 and 134 for portrait 1. FinalizeCharacter
				// stores the same x values.
				pictureBoxCharacterPortrait.Image = CHARACTER_PORTRAITS.Clone(new Rectangle(67,0,66,66), format);

				break;
			case 1:
				pictureBoxCharacterPortrait.Image = CHARACTER_PORTRAITS.Clone(new Rectangle(134,0,66,66), format);

				break;
			default:
				break;
		}


	}

	/// <summary>
	/// Mirrors the left button: from portrait 0 it moves to 1 and shows the crop at x = 134.
	/// </summary>
	private void buttonPortraitRight_Click(object sender, System.EventArgs e)
	{

		// Portrait 1 is the right end, which keeps the number within 0..1.
		if (m_PortraitNumber == 1)
			return;
		m_PortraitNumber +=1;
		
		switch (m_PortraitNumber)
		{
			case 0:
				pictureBoxCharacterPortrait.Image = CHARACTER_PORTRAITS.Clone(new Rectangle(67,0,66,66), format);

				break;
			case 1:
				pictureBoxCharacterPortrait.Image = CHARACTER_PORTRAITS.Clone(new Rectangle(134,0,66,66), format);

				break;
			default:
				break;
		}	
	}

	private void buttonFinish_Click(object sender, System.EventArgs e)
	{
		// The pool never goes below zero, so past this check it is exactly zero and
		// FinalizeCharacter stores zero level-up points.
		if (m_NumberOfRemainingPoints > 0)
		{
			PopUp popUp = new PopUp("You still have points to distribute!", "Character Creation", false);
			popUp.ShowDialog();
			return;
		}
		// Its ShowDialog result is compared with DialogResult.Yes below, and any other answer
		// leaves the form open.
		PopUp popUp2 = new PopUp("Are you sure you want to continue?", "Character Creation", true);
		DialogResult result = popUp2.ShowDialog();
		// Only Yes goes on to the name check. The name is compared exactly and case-sensitively
		// against eight reserved names, so a different casing or an added space passes. The same
		// list is repeated in CharacterCreation_Closing, and the two must stay in step.
		if (result != DialogResult.Yes)
			return;
		else
			if (this.textBoxCharacterName.Text.Equals("Lysander") || this.textBoxCharacterName.Text.Equals("Urso") || this.textBoxCharacterName.Text.Equals("Saskia") || this.textBoxCharacterName.Text.Equals("Alit") ||
				this.textBoxCharacterName.Text.Equals("Zeke") ||this.textBoxCharacterName.Text.Equals("Madoc") ||this.textBoxCharacterName.Text.Equals("Hazma") ||this.textBoxCharacterName.Text.Equals("Gareth") )
			{
				// The form stays open after this notice so that the player can change the name and
				// press Finish again.
				PopUp popUp3 = new PopUp("You must select a unique character name.", "Character Name", false);
				popUp3.ShowDialog();
			}
			else
			{
			
			// Set before finalizing so that CharacterCreation_Closing neither asks again nor
			// finalizes the character a second time.
			this.bFinishButtonClicked = true;

			// FinalizeCharacter runs before Close. Close then raises Closing, which sees the flag
			// set above and does nothing.
			FinalizeCharacter();
			this.Close();
			}
	}
	/// <summary>
	/// Handles closing the window without Finish. With points left, the player either quits the
	/// whole game or stays on this screen. With none left, it runs the same confirmation, name
	/// check and FinalizeCharacter as Finish.
	/// </summary>
	private void CharacterCreation_Closing(object sender, System.ComponentModel.CancelEventArgs e)
	{
		// No is the starting value, so only an explicit Yes from a pop-up counts as consent.
		DialogResult result = DialogResult.No;
		// This is true only when Finish did not run, because Finish sets the flag after its own
		// checks pass.
		if (this.bFinishButtonClicked == false)
		{
			// Example: closing with 3 points left asks whether to exit the game, and any answer
			// but Yes keeps the form open.
			if (this.m_NumberOfRemainingPoints > 0)
			{
				PopUp popUp = new PopUp("Do you wish to exit the game?", "Character Creation", true);
				result = popUp.ShowDialog();
				if (result == DialogResult.Yes)
				{
					// Environment.Exit ends the whole process with code 0, not just this form.
					Environment.Exit(0); 
				}
				else
					{
					// Cancel keeps the form open so the player can go on sharing out points.
					e.Cancel = true;
					PopUp popUp2 = new PopUp("You still have points to distribute!", "Character Creation", false);
					popUp2.ShowDialog();
					return;
				}

			}
			else
			{
				// With an empty pool, closing the window is treated as a finish and goes through
				// the same confirmation and name check.
				PopUp popUp = new PopUp("Are you sure you want to continue?", "Character Creation", true);
				result = popUp.ShowDialog();
				if (result == DialogResult.Yes)
				{
				if (this.textBoxCharacterName.Text.Equals("Lysander") || this.textBoxCharacterName.Text.Equals("Urso") || this.textBoxCharacterName.Text.Equals("Saskia") || this.textBoxCharacterName.Text.Equals("Alit") ||
					this.textBoxCharacterName.Text.Equals("Zeke") ||this.textBoxCharacterName.Text.Equals("Madoc") ||this.textBoxCharacterName.Text.Equals("Hazma") ||this.textBoxCharacterName.Text.Equals("Gareth") )
				 {
					// Setting Cancel keeps the window open so that the name can be changed.
					PopUp popUp3 = new PopUp("You must select a unique character name.", "Character Name", true);
					popUp3.ShowDialog();
					e.Cancel = true;
					return;
				}
					// Runs only after a Yes and an accepted name; when the handler returns without
					// cancelling, the close proceeds.
					FinalizeCharacter();
					this.Dispose();
				}
				else e.Cancel = true;
			}
		}
	}
	/// <summary>
	/// Commits the screen's choices to the first character of the first party, then removes entries
	/// 3, 2 and 1 so that only this character remains. Removal runs from the highest index down
	/// because each RemoveAt shifts the later entries, and the list must hold at least four
	/// entries.
	/// </summary>
	private void FinalizeCharacter()
	{
		((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).m_MainCharPort = m_PortraitNumber;
		((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_Name = this.textBoxCharacterName.Text;
		((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).m_Identifier= 0;  // Main Character
		((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_CharacterPortraitLocationY = 0;  
		// X must match the crop rectangles used by the portrait buttons, 67 for portrait 0 and 134
		// for portrait 1, with Y always 0.
		switch (m_PortraitNumber)
		{
			case 0:
				((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_CharacterPortraitLocationX = 67;
				break;
			case 1:
				((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_CharacterPortraitLocationX = 134;
				break;
			default:
				// Only a log entry is written here, and the character keeps whatever X value it
				// already had.
				InitializeGame.Log("***Error: Unknown Portrait Number.");
					break;
		}
		

		((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty.RemoveAt(3);
		((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty.RemoveAt(2);
		((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty.RemoveAt(1);
		
		// The cases are the portrait number. The animation start X steps by 50, giving 400 for
		// portrait 0 and 450 for portrait 1.
		switch (m_PortraitNumber)
		{
			// Only portrait 0 gets hit sounds, added to m_SoundGotHit by resource name. The
			// portrait 1 case sets only the animation start point.
			case 0:	// Male Human
				((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).m_SoundGotHit.Add("LOA.SoundData.PartySounds._MainMale1.wav");
				((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).m_SoundGotHit.Add("LOA.SoundData.PartySounds._MainMale2.wav");
				((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).m_AnimationStartPoint.X = 400;
				((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).m_AnimationStartPoint.Y = 0;
				break;
			case 1:	// Female Human
				((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).m_AnimationStartPoint.X = 450;
				((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).m_AnimationStartPoint.Y = 0;
				break;
			default:
				// Only a log entry is written here, and no animation start point or sounds are
				// set.
				InitializeGame.Log("***Error: Unknown Portrait in CharacterCreation.");
				break;
		}
		((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_LevelUpPoints = m_NumberOfRemainingPoints;


	}
	}
}

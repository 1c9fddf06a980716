/*
 * A modal healer dialog sells four kinds of healing to the party's four characters and animates
 * the spell over the target's portrait. The constructor maps the NPC's merchant items onto the
 * spell radio buttons and records each price. Checking a button loads its description and puts its
 * price in m_Cost, and clicking a portrait records the target slot. Casting checks the selection,
 * the target and the gold, changes the target Character in Globals.g_CharacterParty[0], charges
 * m_Cost, and pushes the new numbers to the WorldMap's labels, bars and cast buttons. A 100 ms
 * timer then overlays effect frames from a separate sheet onto the target portrait, rebuilding all
 * portraits on every tick.
 */
namespace LandOfArcania
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	
	using System.Resources;
	
	/// <summary>
	/// Summary description for Healer.
	/// </summary>
	public class TownHealer : System.Windows.Forms.Form
	{
		/// <summary>
		/// Effect sheet that the tick handler crops 66x66 frames from. It is loaded from a path
		/// relative to the working directory when the form is built, and released in Dispose.
		/// </summary>
		private Bitmap portraitEffects = (Bitmap)Image.FromFile("Bitmaps/m_PortraitEffects.bmp");


		/// <summary>
		/// Supplies m_ImagePos, the top-left corner of an effect row in portraitEffects. The cast
		/// handler sets it before starting the timer, and the tick handler reads it on every
		/// drawing tick.
		/// </summary>
		private MagicSpell m_spell = null;
		/// <summary>
		/// Drives the portrait animation. Each successful cast starts it, and the tick handler
		/// stops it after m_SpellPortraitFrameStop drawn frames.
		/// </summary>
		private System.Windows.Forms.Timer m_PortraitSpellTimer;
		/// <summary>
		/// Column, 0 to 3, of the next effect frame to draw; each column lies 67 pixels to the
		/// right of the previous one.
		/// </summary>
		private int m_SpellPortraitFrame = 0;
		/// <summary>
		/// Number of ticks that draw a frame before the animation stops.
		/// </summary>
		private int m_SpellPortraitFrameStop = 7;
		/// <summary>
		/// Drawing ticks so far in the running animation; reset to 0 when it reaches
		/// m_SpellPortraitFrameStop.
		/// </summary>
		private int m_SpellPortraitFrameCounter = 0;
		/// <summary>
		/// Step added to m_SpellPortraitFrame after each draw, so the frames sweep up to 3 and back
		/// down. It starts at 0, so the first animation draws frame 0 twice; the tick handler
		/// traces the sequence.
		/// </summary>
		private int m_incrPortraitCounter = 0;



		/// <summary>
		/// Main map whose labels, progress bars and cast buttons UpdateGUIControlsofWorldMap
		/// rewrites after each cast.
		/// </summary>
		private WorldMap worldmap = null;
		/// <summary>
		/// Source of the merchant items; their names choose the spells offered and their prices
		/// fill the cost fields below.
		/// </summary>
		private NPC_INFO npc = null;
		/// <summary>
		/// Price of the checked spell. The radio handler copies it from one of the four cost fields
		/// and the cast handler charges it; it stays 0 until a known spell is checked.
		/// </summary>
		private int m_Cost = 0;
		/// <summary>
		/// Prices by spell name, filled by the constructor; a spell this NPC does not offer keeps
		/// 0.
		/// </summary>
		private int m_CostResurrect = 0;
		private int m_CostHealMajorWounds = 0;
		private int m_CostHealMinorWounds = 0;
		private int m_CostEnergize = 0;
		/// <summary>
		/// Party slot 0 to 3 chosen by clicking a portrait; -1 means no target yet, which blocks
		/// casting.
		/// </summary>
		private int m_CharacterToRecieveSpell = -1;

		private System.Windows.Forms.PictureBox pictureBoxCharacterPortrait03;
		private System.Windows.Forms.PictureBox pictureBoxCharacterPortrait02;
		private System.Windows.Forms.PictureBox pictureBoxCharacterPortrait01;
		private System.Windows.Forms.PictureBox pictureBoxCharacterPortrait00;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label labelTextLabel;
		private System.Windows.Forms.GroupBox groupBoxSpellContainer;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.RadioButton radioButton3;
		private System.Windows.Forms.RadioButton radioButton4;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button buttonGoodBye;
		private System.Windows.Forms.Button buttonCastSpell;
		private System.Windows.Forms.Label labelDescription;
		private System.Windows.Forms.Label labelName00;
		private System.Windows.Forms.Label labelName01;
		private System.Windows.Forms.Label labelName02;
		private System.Windows.Forms.Label labelName03;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// Builds the dialog for one healer NPC and keeps the WorldMap reference so that a cast can
		/// refresh the map's controls.
		/// </summary>
		public TownHealer(NPC_INFO npc,WorldMap worldMapReference)
		{
			// KeyPreview lets the form see Escape before the focused child control does.
			this.KeyPreview = true;
			this.KeyDown+=new KeyEventHandler(TownHealer_KeyDown);

			// At 100 ms per tick, a seven-frame animation runs about 0.7 s before the stopping
			// tick.
			m_PortraitSpellTimer = new Timer();
			m_PortraitSpellTimer.Interval = 100;
			m_PortraitSpellTimer.Tick+=new EventHandler(m_PortraitSpellTimer_Tick);

			worldmap = worldMapReference;
			this.npc = npc;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			// Expects four characters at slots 0 to 3 of the party, since it reads each one's name
			// and portrait.
			InitializeAllImages();

			// Hides every button first, so only buttons backed by a merchant item are shown.
			for(int i=0;i<this.groupBoxSpellContainer.Controls.Count;i++)
			{
				this.groupBoxSpellContainer.Controls[i].Visible = false;
			}

			// Item i goes to Controls[i], in the order the designer added the buttons: Controls[0]
			// is radioButton4 and Controls[3] is radioButton1. More than four items would index
			// past the group's four controls.
			for(int i=0;i<this.npc.m_MerchantItems.Count;i++)
			{
				this.groupBoxSpellContainer.Controls[i].Visible = true;

				((System.Windows.Forms.RadioButton)this.groupBoxSpellContainer.Controls[i]).Text = 
					((MerchantItem)npc.m_MerchantItems[i]).m_Name;

				// The item name picks which cost field gets its price. If two items share a name,
				// the later item's price wins.
				switch(((System.Windows.Forms.RadioButton)this.groupBoxSpellContainer.Controls[i]).Text)
				{
					case "Resurrect":
						m_CostResurrect = ((MerchantItem)npc.m_MerchantItems[i]).m_Price;
						break;
					case "Heal Major Wounds":
						m_CostHealMajorWounds = ((MerchantItem)npc.m_MerchantItems[i]).m_Price;
						break;
					case "Heal Minor Wounds":
						m_CostHealMinorWounds = ((MerchantItem)npc.m_MerchantItems[i]).m_Price;
						break;
					case "Energize":
						m_CostEnergize = ((MerchantItem)npc.m_MerchantItems[i]).m_Price;
						break;

					// An unrecognised name is logged, but its button stays visible with that text
					// and its price is stored nowhere.
					default:
						InitializeGame.Log("***Error: TownHealer. Unknown Initialization.");
						break;

				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The effect sheet and the timer belong to this form and are released only on an
			// explicit dispose.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				portraitEffects.Dispose();
				m_PortraitSpellTimer.Dispose();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TownHealer));
			this.pictureBoxCharacterPortrait03 = new System.Windows.Forms.PictureBox();
			this.pictureBoxCharacterPortrait02 = new System.Windows.Forms.PictureBox();
			this.pictureBoxCharacterPortrait01 = new System.Windows.Forms.PictureBox();
			this.pictureBoxCharacterPortrait00 = new System.Windows.Forms.PictureBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.labelTextLabel = new System.Windows.Forms.Label();
			this.groupBoxSpellContainer = new System.Windows.Forms.GroupBox();
			this.radioButton4 = new System.Windows.Forms.RadioButton();
			this.radioButton3 = new System.Windows.Forms.RadioButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.labelDescription = new System.Windows.Forms.Label();
			this.buttonGoodBye = new System.Windows.Forms.Button();
			this.buttonCastSpell = new System.Windows.Forms.Button();
			this.labelName00 = new System.Windows.Forms.Label();
			this.labelName01 = new System.Windows.Forms.Label();
			this.labelName02 = new System.Windows.Forms.Label();
			this.labelName03 = new System.Windows.Forms.Label();
			this.groupBoxSpellContainer.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// pictureBoxCharacterPortrait03
			// 
			this.pictureBoxCharacterPortrait03.BackColor = System.Drawing.SystemColors.Desktop;
			this.pictureBoxCharacterPortrait03.Location = new System.Drawing.Point(120, 352);
			this.pictureBoxCharacterPortrait03.Name = "pictureBoxCharacterPortrait03";
			this.pictureBoxCharacterPortrait03.Size = new System.Drawing.Size(65, 65);
			this.pictureBoxCharacterPortrait03.TabIndex = 26;
			this.pictureBoxCharacterPortrait03.TabStop = false;
			this.pictureBoxCharacterPortrait03.Click += new System.EventHandler(this.pictureBoxCharacterPortrait00_Click);
			// 
			// pictureBoxCharacterPortrait02
			// 
			this.pictureBoxCharacterPortrait02.BackColor = System.Drawing.SystemColors.Desktop;
			this.pictureBoxCharacterPortrait02.Location = new System.Drawing.Point(24, 352);
			this.pictureBoxCharacterPortrait02.Name = "pictureBoxCharacterPortrait02";
			this.pictureBoxCharacterPortrait02.Size = new System.Drawing.Size(65, 65);
			this.pictureBoxCharacterPortrait02.TabIndex = 25;
			this.pictureBoxCharacterPortrait02.TabStop = false;
			this.pictureBoxCharacterPortrait02.Click += new System.EventHandler(this.pictureBoxCharacterPortrait00_Click);
			// 
			// pictureBoxCharacterPortrait01
			// 
			this.pictureBoxCharacterPortrait01.BackColor = System.Drawing.SystemColors.Desktop;
			this.pictureBoxCharacterPortrait01.Location = new System.Drawing.Point(120, 248);
			this.pictureBoxCharacterPortrait01.Name = "pictureBoxCharacterPortrait01";
			this.pictureBoxCharacterPortrait01.Size = new System.Drawing.Size(65, 65);
			this.pictureBoxCharacterPortrait01.TabIndex = 24;
			this.pictureBoxCharacterPortrait01.TabStop = false;
			this.pictureBoxCharacterPortrait01.Click += new System.EventHandler(this.pictureBoxCharacterPortrait00_Click);
			// 
			// pictureBoxCharacterPortrait00
			// 
			this.pictureBoxCharacterPortrait00.BackColor = System.Drawing.SystemColors.Desktop;
			this.pictureBoxCharacterPortrait00.Location = new System.Drawing.Point(24, 248);
			this.pictureBoxCharacterPortrait00.Name = "pictureBoxCharacterPortrait00";
			this.pictureBoxCharacterPortrait00.Size = new System.Drawing.Size(65, 65);
			this.pictureBoxCharacterPortrait00.TabIndex = 23;
			this.pictureBoxCharacterPortrait00.TabStop = false;
			this.pictureBoxCharacterPortrait00.Click += new System.EventHandler(this.pictureBoxCharacterPortrait00_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.SystemColors.Desktop;
			this.pictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.BackgroundImage")));
			this.pictureBox1.Location = new System.Drawing.Point(16, 8);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(192, 190);
			this.pictureBox1.TabIndex = 27;
			this.pictureBox1.TabStop = false;
			// 
			// labelTextLabel
			// 
			this.labelTextLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelTextLabel.Location = new System.Drawing.Point(224, 8);
			this.labelTextLabel.Name = "labelTextLabel";
			this.labelTextLabel.Size = new System.Drawing.Size(160, 24);
			this.labelTextLabel.TabIndex = 28;
			this.labelTextLabel.Text = "Let me heal you... for a price.";
			// 
			// groupBoxSpellContainer
			// 
			this.groupBoxSpellContainer.Controls.Add(this.radioButton4);
			this.groupBoxSpellContainer.Controls.Add(this.radioButton3);
			this.groupBoxSpellContainer.Controls.Add(this.radioButton2);
			this.groupBoxSpellContainer.Controls.Add(this.radioButton1);
			this.groupBoxSpellContainer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBoxSpellContainer.Location = new System.Drawing.Point(216, 40);
			this.groupBoxSpellContainer.Name = "groupBoxSpellContainer";
			this.groupBoxSpellContainer.Size = new System.Drawing.Size(176, 160);
			this.groupBoxSpellContainer.TabIndex = 30;
			this.groupBoxSpellContainer.TabStop = false;
			this.groupBoxSpellContainer.Text = "Healing Spells";
			// 
			// radioButton4
			// 
			this.radioButton4.Location = new System.Drawing.Point(8, 120);
			this.radioButton4.Name = "radioButton4";
			this.radioButton4.Size = new System.Drawing.Size(152, 24);
			this.radioButton4.TabIndex = 3;
			this.radioButton4.Text = "radioButton4";
			this.radioButton4.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
			// 
			// radioButton3
			// 
			this.radioButton3.Location = new System.Drawing.Point(8, 88);
			this.radioButton3.Name = "radioButton3";
			this.radioButton3.Size = new System.Drawing.Size(152, 24);
			this.radioButton3.TabIndex = 2;
			this.radioButton3.Text = "radioButton3";
			this.radioButton3.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
			// 
			// radioButton2
			// 
			this.radioButton2.Location = new System.Drawing.Point(8, 56);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(152, 24);
			this.radioButton2.TabIndex = 1;
			this.radioButton2.Text = "radioButton2";
			this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
			// 
			// radioButton1
			// 
			this.radioButton1.Location = new System.Drawing.Point(8, 24);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(152, 24);
			this.radioButton1.TabIndex = 0;
			this.radioButton1.Text = "radioButton1";
			this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(16, 208);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(192, 32);
			this.label1.TabIndex = 31;
			this.label1.Text = "Select the person to recieve my healing powers:";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.labelDescription);
			this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox1.Location = new System.Drawing.Point(216, 208);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(176, 112);
			this.groupBox1.TabIndex = 32;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Description";
			// 
			// labelDescription
			// 
			this.labelDescription.Location = new System.Drawing.Point(8, 16);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(160, 88);
			this.labelDescription.TabIndex = 0;
			// 
			// buttonGoodBye
			// 
			this.buttonGoodBye.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonGoodBye.BackgroundImage")));
			this.buttonGoodBye.Location = new System.Drawing.Point(312, 408);
			this.buttonGoodBye.Name = "buttonGoodBye";
			this.buttonGoodBye.Size = new System.Drawing.Size(80, 24);
			this.buttonGoodBye.TabIndex = 33;
			this.buttonGoodBye.Click += new System.EventHandler(this.buttonGoodBye_Click);
			// 
			// buttonCastSpell
			// 
			this.buttonCastSpell.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonCastSpell.BackgroundImage")));
			this.buttonCastSpell.Location = new System.Drawing.Point(296, 328);
			this.buttonCastSpell.Name = "buttonCastSpell";
			this.buttonCastSpell.Size = new System.Drawing.Size(96, 24);
			this.buttonCastSpell.TabIndex = 34;
			this.buttonCastSpell.Click += new System.EventHandler(this.buttonCastSpell_Click);
			// 
			// labelName00
			// 
			this.labelName00.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelName00.Location = new System.Drawing.Point(24, 320);
			this.labelName00.Name = "labelName00";
			this.labelName00.Size = new System.Drawing.Size(88, 16);
			this.labelName00.TabIndex = 35;
			this.labelName00.Text = "label2";
			// 
			// labelName01
			// 
			this.labelName01.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelName01.Location = new System.Drawing.Point(120, 320);
			this.labelName01.Name = "labelName01";
			this.labelName01.Size = new System.Drawing.Size(88, 16);
			this.labelName01.TabIndex = 36;
			this.labelName01.Text = "label3";
			// 
			// labelName02
			// 
			this.labelName02.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelName02.Location = new System.Drawing.Point(24, 416);
			this.labelName02.Name = "labelName02";
			this.labelName02.Size = new System.Drawing.Size(88, 16);
			this.labelName02.TabIndex = 37;
			this.labelName02.Text = "label4";
			// 
			// labelName03
			// 
			this.labelName03.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelName03.Location = new System.Drawing.Point(120, 416);
			this.labelName03.Name = "labelName03";
			this.labelName03.Size = new System.Drawing.Size(88, 16);
			this.labelName03.TabIndex = 38;
			this.labelName03.Text = "label5";
			// 
			// TownHealer
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(400, 446);
			this.Controls.Add(this.labelName03);
			this.Controls.Add(this.labelName02);
			this.Controls.Add(this.labelName01);
			this.Controls.Add(this.labelName00);
			this.Controls.Add(this.buttonCastSpell);
			this.Controls.Add(this.buttonGoodBye);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.groupBoxSpellContainer);
			this.Controls.Add(this.labelTextLabel);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.pictureBoxCharacterPortrait03);
			this.Controls.Add(this.pictureBoxCharacterPortrait02);
			this.Controls.Add(this.pictureBoxCharacterPortrait01);
			this.Controls.Add(this.pictureBoxCharacterPortrait00);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TownHealer";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Healer";
			this.groupBoxSpellContainer.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Rebuilds all four name labels and portraits from the party. This overwrites any red
		/// frame or effect drawn into the previous images, so callers use it as a reset before
		/// drawing.
		/// </summary>
		private void InitializeAllImages()
		{
			//
			// put name labels
			//
			labelName00.Text = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
				CharacterParty[0]).p_Name;
			labelName01.Text = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
				CharacterParty[1]).p_Name;
			labelName02.Text = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
				CharacterParty[2]).p_Name;
			labelName03.Text = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
				CharacterParty[3]).p_Name;

			//
			// put images for character's picture boxes
			//
			Rectangle rcCrop = new Rectangle(new Point(),new Size(66,66));
			// The 66x66 crop starts at the character's own portrait cell in CHARACTER_PORTRAITS.
			rcCrop.X = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
				CharacterParty[0]).p_CharacterPortraitLocationX;
			rcCrop.Y = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
				CharacterParty[0]).p_CharacterPortraitLocationY;

			// A dead character shows the fixed cell at (67, 134) instead of their own portrait.
			// Both branches take a fresh Clone, so drawing on the picture box image does not touch
			// the shared sheet.
			if(((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
				CharacterParty[0]).p_IsDead)
			{
				rcCrop.X = 67;
				rcCrop.Y = 134*1;
				this.pictureBoxCharacterPortrait00.Image = 
					GlobalBitmaps.CHARACTER_PORTRAITS.Clone(rcCrop,GlobalBitmaps.g_pf);
			}
			else
			{
				this.pictureBoxCharacterPortrait00.Image = 
					GlobalBitmaps.CHARACTER_PORTRAITS.Clone(rcCrop,GlobalBitmaps.g_pf);
			}

			// Slots 1 to 3 repeat the same steps, each into its own picture box.
			rcCrop.X = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
				CharacterParty[1]).p_CharacterPortraitLocationX;
			rcCrop.Y = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
				CharacterParty[1]).p_CharacterPortraitLocationY;

			if(((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
				CharacterParty[1]).p_IsDead)
			{
				rcCrop.X = 67;
				rcCrop.Y = 134*1;
				this.pictureBoxCharacterPortrait01.Image = 
					GlobalBitmaps.CHARACTER_PORTRAITS.Clone(rcCrop,GlobalBitmaps.g_pf);
			}
			else
			{
				this.pictureBoxCharacterPortrait01.Image = 
					GlobalBitmaps.CHARACTER_PORTRAITS.Clone(rcCrop,GlobalBitmaps.g_pf);
			}

			rcCrop.X = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
				CharacterParty[2]).p_CharacterPortraitLocationX;
			rcCrop.Y = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
				CharacterParty[2]).p_CharacterPortraitLocationY;

			if(((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
				CharacterParty[2]).p_IsDead)
			{
				rcCrop.X = 67;
				rcCrop.Y = 134*1;
				this.pictureBoxCharacterPortrait02.Image = 
					GlobalBitmaps.CHARACTER_PORTRAITS.Clone(rcCrop,GlobalBitmaps.g_pf);
			}
			else
			{
				this.pictureBoxCharacterPortrait02.Image = 
					GlobalBitmaps.CHARACTER_PORTRAITS.Clone(rcCrop,GlobalBitmaps.g_pf);
			}

			rcCrop.X = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
				CharacterParty[3]).p_CharacterPortraitLocationX;
			rcCrop.Y = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
				CharacterParty[3]).p_CharacterPortraitLocationY;

			if(((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
				CharacterParty[3]).p_IsDead)
			{
				rcCrop.X = 67;
				rcCrop.Y = 134*1;
				this.pictureBoxCharacterPortrait03.Image = 
					GlobalBitmaps.CHARACTER_PORTRAITS.Clone(rcCrop,GlobalBitmaps.g_pf);
			}
			else
			{
				this.pictureBoxCharacterPortrait03.Image = 
					GlobalBitmaps.CHARACTER_PORTRAITS.Clone(rcCrop,GlobalBitmaps.g_pf);
			}

			// Invalidate only schedules the repaint that shows the new images.
			this.pictureBoxCharacterPortrait00.Invalidate();
			this.pictureBoxCharacterPortrait01.Invalidate();
			this.pictureBoxCharacterPortrait02.Invalidate();
			this.pictureBoxCharacterPortrait03.Invalidate();
		}

		private void buttonGoodBye_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult closes the form when it was shown with ShowDialog.
			this.DialogResult = DialogResult.OK;
		}


		/// <summary>
		/// The checks run in a fixed order: a spell, then a target, then enough gold for m_Cost.
		/// Each failure shows a PopUp and returns before any stats or gold change. Gold is deducted
		/// only after a spell block finishes without returning.
		/// </summary>
		private void buttonCastSpell_Click(object sender, System.EventArgs e)
		{
			if(!this.radioButton1.Checked&&!this.radioButton2.Checked&&
				!this.radioButton3.Checked&&!this.radioButton4.Checked)
			{
				PopUp p = new PopUp("Please select a spell for to cast!","Healer",false);
				p.ShowDialog();
				return;
			}

			if(m_CharacterToRecieveSpell<0)
			{
				PopUp p = new PopUp("Please select a character to recieve my spell.","Healer",false);
				p.ShowDialog();
				return;
			}

			// Equal gold passes: with 50 gold and an m_Cost of 50, the cast goes ahead and leaves
			// 0.
			if(((PartyOfCharacters)Globals.g_CharacterParty[0]).p_PartyGold<m_Cost)
			{
				PopUp p = new PopUp("I'm sorry, but you do not have enough gold to buy that service. I hope you understand.",
					"Not enough gold",false);
				p.ShowDialog();
				return;
			}

			// The four blocks are plain ifs, but the buttons share one group box, so at most one
			// is checked. Each block expects a fixed text on its own button; on a mismatch it logs
			// and returns without charging.
			if(this.radioButton1.Checked==true)
			{
				if(!this.radioButton1.Text.Equals("Resurrect"))
				{
					InitializeGame.Log("***Error in TownHealer: Radio button text does not match spell.");
					return;
				}
				
				// Resurrect is refused for a living target.
				if(!((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
					CharacterParty[m_CharacterToRecieveSpell]).p_IsDead)
				{
					PopUp p = new PopUp("I'm sorry but this person looks alive to me!",
						"Healer",false);
					p.ShowDialog();
					return;
				}
				// m_spell and the target must be set before the timer's first tick, which reads
				// both. Resurrect then restores hit and magic points to their maximums, sets the
				// health state to "Alive" and clears p_IsDead.
				m_spell = Globals.ReturnMagicSpell(4,4);	
				m_PortraitSpellTimer.Start();
				LOA.LOA.PlaySoundFromMemory(WorldMap.SndDevice,"LOA.SoundData.Magic.Resurrect.wav",
					Globals.g_volSndEfx,Globals.g_bPlaySound);
				((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
					CharacterParty[m_CharacterToRecieveSpell]).p_CurrentHitPoints = 
					((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
					CharacterParty[m_CharacterToRecieveSpell]).p_MaxHitPoints;
				((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
					CharacterParty[m_CharacterToRecieveSpell]).p_CurrentMagicPoints = 
					((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
					CharacterParty[m_CharacterToRecieveSpell]).p_MaxMagicPoints;
				((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
					CharacterParty[m_CharacterToRecieveSpell]).p_HealthState = "Alive";
				((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
					CharacterParty[m_CharacterToRecieveSpell]).p_IsDead = false;
			}
			if(this.radioButton2.Checked==true)
			{
				if(!this.radioButton2.Text.Equals("Heal Major Wounds"))
				{
					InitializeGame.Log("***Error in TownHealer: Radio button text does not match spell.");
					return;
				}
					
				// Healing refuses a dead target, and a target whose current hit points equal the
				// maximum; equality is the only fullness test.
				if(((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
					CharacterParty[m_CharacterToRecieveSpell]).p_IsDead)
				{
					PopUp p = new PopUp("I'm sorry but this person is dead.",
						"Healer",false);
					p.ShowDialog();
					return;
				}
				if(((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
					CharacterParty[m_CharacterToRecieveSpell]).p_CurrentHitPoints ==
					((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
					CharacterParty[m_CharacterToRecieveSpell]).p_MaxHitPoints)
				{
					PopUp p = new PopUp("This person is totally healed and doesn't need this spell.",
						"Healer",false);
					p.ShowDialog();
					return;
				}

				// Only m_ImagePos of the returned spell is used here, for the animation. The hit
				// point gain that follows is 45 + Next(30) + 1; Next(30) yields 0 to 29, so the
				// gain is 46 to 75.
				m_spell = Globals.ReturnMagicSpell(2,1);
				m_PortraitSpellTimer.Start();
				LOA.LOA.PlaySoundFromMemory(WorldMap.SndDevice,"LOA.SoundData.Magic.MajorHeal.wav",
					Globals.g_volSndEfx,Globals.g_bPlaySound);
				((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
					CharacterParty[m_CharacterToRecieveSpell]).p_CurrentHitPoints += 45+Globals.rng.Next(30)+1;
			}
			if(this.radioButton3.Checked==true)
			{
				if(!this.radioButton3.Text.Equals("Heal Minor Wounds"))
				{
					InitializeGame.Log("***Error in TownHealer: Radio button text does not match spell.");
					return;
				}
					
				if(((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
					CharacterParty[m_CharacterToRecieveSpell]).p_IsDead)
				{
					PopUp p = new PopUp("I'm sorry but this person is dead.",
						"Healer",false);
					p.ShowDialog();
					return;
				}
				if(((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
					CharacterParty[m_CharacterToRecieveSpell]).p_CurrentHitPoints ==
					((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
					CharacterParty[m_CharacterToRecieveSpell]).p_MaxHitPoints)
				{
					PopUp p = new PopUp("This person is totally healed and doesn't need this spell.",
						"Healer",false);
					p.ShowDialog();
					return;
				}

				// Same pattern as Heal Major Wounds: the gain is 15 + Next(10) + 1, giving 16 to
				// 25 hit points.
				m_spell = Globals.ReturnMagicSpell(1,1);
				m_PortraitSpellTimer.Start();
				LOA.LOA.PlaySoundFromMemory(WorldMap.SndDevice,"LOA.SoundData.Magic.Heal.wav",
					Globals.g_volSndEfx,Globals.g_bPlaySound);
				((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
					CharacterParty[m_CharacterToRecieveSpell]).p_CurrentHitPoints += 15+Globals.rng.Next(10)+1;
			}
			if(this.radioButton4.Checked==true)
			{
				if(!this.radioButton4.Text.Equals("Energize"))
				{
					InitializeGame.Log("***Error in TownHealer: Radio button text does not match spell.");
					return;
				}
					
				if(((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
					CharacterParty[m_CharacterToRecieveSpell]).p_IsDead)
				{
					PopUp p = new PopUp("I'm sorry but this person is dead.",
						"Healer",false);
					p.ShowDialog();
					return;
				}
				// Energize needs a living target whose magic points are not at the maximum, and
				// sets them straight to the maximum.
				if(((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
					CharacterParty[m_CharacterToRecieveSpell]).p_CurrentMagicPoints ==
					((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
					CharacterParty[m_CharacterToRecieveSpell]).p_MaxMagicPoints)
				{
					PopUp p = new PopUp("This person's magic is at its maximum.  You don't need this spell.",
						"Healer",false);
					p.ShowDialog();
					return;
				}

				// Energize builds its own MagicSpell only to place the animation row at (0, 335)
				// in the effect sheet.
				m_spell = new MagicSpell();
				m_spell.m_ImagePos.X=0;
				m_spell.m_ImagePos.Y=335;
				m_PortraitSpellTimer.Start();
				LOA.LOA.PlaySoundFromMemory(WorldMap.SndDevice,"LOA.SoundData.Magic.Energize.wav",
					Globals.g_volSndEfx,Globals.g_bPlaySound);
				((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
					CharacterParty[m_CharacterToRecieveSpell]).p_CurrentMagicPoints = 
					((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
					CharacterParty[m_CharacterToRecieveSpell]).p_MaxMagicPoints;
			}

			((PartyOfCharacters)Globals.g_CharacterParty[0]).p_PartyGold-=m_Cost;
			// The gold is deducted before this call, so the refreshed GoldLabel shows the new
			// total.
			UpdateGUIControlsofWorldMap();
		}

		/// <summary>
		/// Shared by all four portraits, and the sender's Name picks the slot. A name matching no
		/// case keeps the previous target. InitializeAllImages runs first to remove the outline
		/// from the portrait selected before.
		/// </summary>
		private void pictureBoxCharacterPortrait00_Click(object sender, System.EventArgs e)
		{
			//
			// Reset all pictures
			//
			InitializeAllImages();
			
			switch(((PictureBox)sender).Name)
			{
				case "pictureBoxCharacterPortrait00":
					m_CharacterToRecieveSpell = 0;
					break;
				case "pictureBoxCharacterPortrait01":
					m_CharacterToRecieveSpell = 1;
					break;
				case "pictureBoxCharacterPortrait02":
					m_CharacterToRecieveSpell = 2;
					break;
				case "pictureBoxCharacterPortrait03":
					m_CharacterToRecieveSpell = 3;
					break;
			}

			//	
			// Draw a red rectangle around the selected image box
			//
			
			Graphics g = Graphics.FromImage(((PictureBox)sender).Image);
			// Draws two nested one-pixel outlines, (0,0)-(64,64) and (1,1)-(63,63), into the
			// portrait image itself. They last until InitializeAllImages replaces the image, which
			// the next click or timer tick does.
			g.DrawLine(System.Drawing.Pens.Red,new Point(0,0),new Point(64,0));
			g.DrawLine(System.Drawing.Pens.Red,new Point(1,1),new Point(63,1));

			g.DrawLine(System.Drawing.Pens.Red,new Point(64,0),new Point(64,64));
			g.DrawLine(System.Drawing.Pens.Red,new Point(63,1),new Point(63,63));

			g.DrawLine(System.Drawing.Pens.Red,new Point(64,64),new Point(0,64));
			g.DrawLine(System.Drawing.Pens.Red,new Point(63,63),new Point(1,63));

			g.DrawLine(System.Drawing.Pens.Red,new Point(0,64),new Point(0,0));
			g.DrawLine(System.Drawing.Pens.Red,new Point(1,63),new Point(1,1));

			g.Dispose();
		}

		/// <summary>
		/// Wired to all four buttons. CheckedChanged fires for the button losing the check as well
		/// as the one gaining it, so the handler scans the group and acts only on the checked
		/// button, not on the sender.
		/// </summary>
		private void radioButton1_CheckedChanged(object sender, System.EventArgs e)
		{
			for(int i=0;i<this.groupBoxSpellContainer.Controls.Count;i++)
			{
				if(((RadioButton)this.groupBoxSpellContainer.Controls[i]).Checked==true)
				{
					string holder="";
					
					// The button text, taken from the merchant item name, picks the description
					// and which cost goes into m_Cost.
					switch(this.groupBoxSpellContainer.Controls[i].Text)
					{
						case "Resurrect":
						{
							holder = "This powerful spell will bring the person person back to life, with their health fully restored.";
							holder+=Environment.NewLine;
							holder+="Cost: "+this.m_CostResurrect.ToString()+" Gold.";
							this.labelDescription.Text=holder;
							this.m_Cost = m_CostResurrect;
						}
							break;
						case "Heal Major Wounds":
						{
							holder = "This spell will heal between 45 and 75 hit points of the person."+
								"  It will not bring a person back to life.";
							holder+=Environment.NewLine;
							holder+="Cost: "+this.m_CostHealMajorWounds.ToString()+" Gold.";
							this.labelDescription.Text=holder;
							this.m_Cost = m_CostHealMajorWounds;
						}
							break;
						case "Heal Minor Wounds":
						{
							holder = "This spell heals very light wounds.  It will restore around 15 to 25 hit points"+
								" of the person.";
							holder+=Environment.NewLine;
							holder+="Cost: "+this.m_CostHealMinorWounds.ToString()+" Gold.";
							this.labelDescription.Text=holder;
							this.m_Cost = m_CostHealMinorWounds;
						}
							break;
						case "Energize":
						{
							holder = "This will fully restore the mana of a spell caster.  "+
								"Powerful mages can greatly benefit from this relatively cheap spell.";
							holder+=Environment.NewLine;
							holder+="Cost: "+this.m_CostEnergize.ToString()+" Gold.";
							this.labelDescription.Text=holder;
							this.m_Cost = m_CostEnergize;
						}
							break;
						// An unknown text is logged and leaves m_Cost and the description as they
						// were.
						default:
							InitializeGame.Log("***Error: TownHealer. Unknown CheckChanged Description");
							break;

					}
						
				}
			}
		}

		/// <summary>
		/// Updates the Gui controls of the world map form
		/// </summary>
		private void UpdateGUIControlsofWorldMap()
		{
			// Reads every value from the shared party object, so the map shows whatever the cast
			// changed.
			this.worldmap.TimeLabel.Text = 
				ArcaniaTime.ReturnDateTimeFormat(((PartyOfCharacters)Globals.g_CharacterParty[0]).m_TimeMinutes);
			this.worldmap.FoodLabel.Text = 
				((PartyOfCharacters)Globals.g_CharacterParty[0]).p_PartyFood.ToString();
			this.worldmap.GoldLabel.Text = 
				((PartyOfCharacters)Globals.g_CharacterParty[0]).p_PartyGold.ToString();

			// ProgressBar.Value throws when set outside the bar's Minimum to Maximum range, so
			// these bars must admit the characters' current points.
			this.worldmap.HealthProgressBar01.Value = (int)((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
				CharacterParty[0]).p_CurrentHitPoints;
			this.worldmap.HealthProgressBar02.Value = (int)((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
				CharacterParty[1]).p_CurrentHitPoints;
			this.worldmap.HealthProgressBar03.Value = (int)((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
				CharacterParty[2]).p_CurrentHitPoints;
			this.worldmap.HealthProgressBar04.Value = (int)((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
				CharacterParty[3]).p_CurrentHitPoints;

			this.worldmap.MagicProgressBar01.Value = (int)((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
				CharacterParty[0]).p_CurrentMagicPoints;
			this.worldmap.MagicProgressBar02.Value = (int)((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
				CharacterParty[1]).p_CurrentMagicPoints;
			this.worldmap.MagicProgressBar03.Value = (int)((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
				CharacterParty[2]).p_CurrentMagicPoints;
			this.worldmap.MagicProgressBar04.Value = (int)((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
				CharacterParty[3]).p_CurrentMagicPoints;

			// A cast button is enabled only for a living character with more than zero magic
			// points. Otherwise it is disabled and gets the WORLD_TILES image at (272, 345), sized
			// from CharacterCastSpell01 for all four buttons.
			if(((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
				CharacterParty[0]).p_CurrentMagicPoints > 0 &&
				!((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
				CharacterParty[0]).p_IsDead)
			{
				this.worldmap.CharacterCastSpell01.Enabled =true;
				this.worldmap.CharacterCastSpell01.BackgroundImage = 
					this.worldmap.m_GuiPos.CHARACTER_MAGIC_U;
			}
			else
			{
				this.worldmap.CharacterCastSpell01.Enabled=false;
				this.worldmap.CharacterCastSpell01.BackgroundImage = 
					this.worldmap.m_GuiPos.WORLD_TILES.Clone(new Rectangle(new Point(272,345),
					this.worldmap.CharacterCastSpell01.Size),GlobalBitmaps.g_pf);
			}

			if(((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
				CharacterParty[1]).p_CurrentMagicPoints > 0 &&
				!((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
				CharacterParty[1]).p_IsDead)
			{
				this.worldmap.CharacterCastSpell02.Enabled =true;
				this.worldmap.CharacterCastSpell02.BackgroundImage = 
					this.worldmap.m_GuiPos.CHARACTER_MAGIC_U;
			}
			else
			{
				this.worldmap.CharacterCastSpell02.Enabled=false;
				this.worldmap.CharacterCastSpell02.BackgroundImage = 
					this.worldmap.m_GuiPos.WORLD_TILES.Clone(new Rectangle(new Point(272,345),
					this.worldmap.CharacterCastSpell01.Size),GlobalBitmaps.g_pf);
			}

			if(((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
				CharacterParty[2]).p_CurrentMagicPoints > 0 &&
				!((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
				CharacterParty[2]).p_IsDead)
			{
				this.worldmap.CharacterCastSpell03.Enabled =true;
				this.worldmap.CharacterCastSpell03.BackgroundImage = 
					this.worldmap.m_GuiPos.CHARACTER_MAGIC_U;
			}
			else
			{
				this.worldmap.CharacterCastSpell03.Enabled=false;
				this.worldmap.CharacterCastSpell03.BackgroundImage = 
					this.worldmap.m_GuiPos.WORLD_TILES.Clone(new Rectangle(new Point(272,345),
					this.worldmap.CharacterCastSpell01.Size),GlobalBitmaps.g_pf);
			}

			if(((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
				CharacterParty[3]).p_CurrentMagicPoints > 0 &&
				!((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).
				CharacterParty[3]).p_IsDead)
			{
				this.worldmap.CharacterCastSpell04.Enabled =true;
				this.worldmap.CharacterCastSpell04.BackgroundImage = 
					this.worldmap.m_GuiPos.CHARACTER_MAGIC_U;
			}
			else
			{
				this.worldmap.CharacterCastSpell04.Enabled=false;
				this.worldmap.CharacterCastSpell04.BackgroundImage = 
					this.worldmap.m_GuiPos.WORLD_TILES.Clone(new Rectangle(new Point(272,345),
					this.worldmap.CharacterCastSpell01.Size),GlobalBitmaps.g_pf);
			}


			// Update repaints each control's invalid area at once instead of waiting for the
			// message loop; Invalidate on the map only schedules its repaint.
			this.worldmap.TimeLabel.Update();
			this.worldmap.FoodLabel.Update();
			this.worldmap.HealthProgressBar01.Update();
			this.worldmap.HealthProgressBar02.Update();
			this.worldmap.HealthProgressBar03.Update();
			this.worldmap.HealthProgressBar04.Update();
			this.worldmap.Invalidate();
			this.worldmap.MagicProgressBar01.Update();
			this.worldmap.MagicProgressBar02.Update();
			this.worldmap.MagicProgressBar03.Update();
			this.worldmap.MagicProgressBar04.Update();
			this.worldmap.CharacterCastSpell01.Update();
			this.worldmap.CharacterCastSpell02.Update();
			this.worldmap.CharacterCastSpell03.Update();
			this.worldmap.CharacterCastSpell04.Update();
		}


		/// <summary>
		/// Every tick first rebuilds all portraits, which erases the previous frame and the red
		/// selection outline, then draws one effect frame on the target.
		/// </summary>
		private void m_PortraitSpellTimer_Tick(object sender, EventArgs e)
		{
			//
			// Reset all pictures
			//
			InitializeAllImages();

			Graphics g = null;

			//
			// We've now reached the limit
			//
			if(m_SpellPortraitFrameCounter==this.m_SpellPortraitFrameStop)
			{
				// After m_SpellPortraitFrameStop drawing ticks, this tick draws nothing. It resets
				// the counters, restores the portraits and stops the timer; m_incrPortraitCounter
				// keeps its value.
				m_SpellPortraitFrameCounter=0;
				m_SpellPortraitFrame = 0;

				InitializeAllImages();

				m_PortraitSpellTimer.Stop();

				return;
			}
			// Slot -1 cannot reach this point, because casting requires a target; the default case
			// falls back to slot 0.
			switch(m_CharacterToRecieveSpell)
			{
				case 0:
					g = Graphics.FromImage(pictureBoxCharacterPortrait00.Image);
					break;
				case 1:
					g = Graphics.FromImage(pictureBoxCharacterPortrait01.Image);
					break;
				case 2:
					g = Graphics.FromImage(pictureBoxCharacterPortrait02.Image);
					break;
				case 3:
					g = Graphics.FromImage(pictureBoxCharacterPortrait03.Image);
					break;
				default:
					g = Graphics.FromImage(pictureBoxCharacterPortrait00.Image);
					break;
			}
			Rectangle rcCrop = new Rectangle();
			rcCrop.Size = new Size(66,66);
			// The spell fixes the effect row and the frame picks the column.
			rcCrop.Y = m_spell.m_ImagePos.Y;

			// Columns lie 67 pixels apart, so frame 2 crops at m_ImagePos.X + 134.
			switch(m_SpellPortraitFrame)
			{
				case 0:
					rcCrop.X = m_spell.m_ImagePos.X;
					break;
				case 1:
					rcCrop.X = m_spell.m_ImagePos.X+67;
					break;
				case 2:
					rcCrop.X = m_spell.m_ImagePos.X+134;
					break;
				case 3:
					rcCrop.X = m_spell.m_ImagePos.X+201;
					break;
				default:
					InitializeGame.Log("unknown frame:"+m_SpellPortraitFrame.ToString());
					break;
			}
			InitializeGame.Log("Drawing frame!");
			Bitmap effectFrame = portraitEffects.Clone(rcCrop,GlobalBitmaps.g_pf);
			// The colour at pixel (2, 2) of the frame becomes transparent so the portrait shows
			// through. The 66x66 frame is drawn scaled into 65x65.
			effectFrame.MakeTransparent(effectFrame.GetPixel(2,2));
			g.DrawImage(effectFrame,0,0,65,65);
			g.Dispose();
			effectFrame.Dispose();

			this.pictureBoxCharacterPortrait00.Invalidate();
			this.pictureBoxCharacterPortrait01.Invalidate();
			this.pictureBoxCharacterPortrait02.Invalidate();
			this.pictureBoxCharacterPortrait03.Invalidate();
			// Worked sequence: the first animation starts with a step of 0, so its ticks draw
			// frames 0, 0, 1, 2, 3, 2, 1 and the eighth tick stops it. Later animations start with
			// a step of 1 and draw 0, 1, 2, 3, 2, 1, 0.
			m_SpellPortraitFrame+=m_incrPortraitCounter;

			if(m_SpellPortraitFrame==3)
				m_incrPortraitCounter=-1;
			else if(m_SpellPortraitFrame==0)
				m_incrPortraitCounter=1;

			m_SpellPortraitFrameCounter++;
		}

		/// <summary>
		/// Escape closes the dialog the same way as the GoodBye button.
		/// </summary>
		private void TownHealer_KeyDown(object sender, KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
				case Keys.Escape:
					this.DialogResult = DialogResult.OK;
					break;
			}
		}

	}
}

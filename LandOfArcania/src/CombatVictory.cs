/*
 * Shows the loot screen after a won battle. The beaten monster party's food and gold are listed,
 * and its weapons and armor become 65-pixel tiles in a scrolling grid. The player drags each tile
 * onto one of four portrait panels to give it to that member of the first party. TreasureArray
 * holds the loot not yet handed out: a drop adds the object to the chosen character's inventory,
 * removes it from the array, and RefreshTreasurePanel rebuilds the grid from it. Food and gold
 * reach the party only when the finish button is clicked, and Globals.AreYouInCombatVictory is set
 * on construction and cleared when the form closes.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections;
using LandOfArcania;
using System.Windows.Forms;
using Microsoft.DirectX.Direct3D;
using System.ComponentModel;
using Microsoft.DirectX.DirectSound;
public class CombatVictory : System.Windows.Forms.Form
{
	/// <summary>
	/// Used here only to switch the background music when the form opens.
	/// </summary>
	WorldMap worldmap;
	/// <summary>
	/// Sprite sheet loaded from disk by the constructor; every loot tile is a 65x65 clone cut from
	/// it, and Dispose releases it.
	/// </summary>
	private Bitmap ITEMS_WEAPONS_ARMOR;
	/// <summary>
	/// Portrait sheet taken from GlobalBitmaps; each drop panel shows a 66x66 region of it, and
	/// Dispose does not release it.
	/// </summary>
	private	Bitmap CHARACTER_PORTRAIT;
	
	/// <summary>
	/// Loot amounts copied at construction and added to the party's totals only in
	/// buttonFinishCombat_Click.
	/// </summary>
	private int m_gold;
	private int m_food;
	/// <summary>
	/// Weapon and Armor objects still on the battlefield, weapons first and then armor; drops
	/// remove from it and RefreshTreasurePanel redraws from it.
	/// </summary>
	private ArrayList TreasureArray;
	
	private System.Windows.Forms.Label textBox1;
	private System.Windows.Forms.Label textBox2;
	private System.Windows.Forms.Label textBoxFood;
	private System.Windows.Forms.Label textBoxGold;
	private CombatVictoryPanel panelMasterPanel;
	/// <summary>
	/// The four drop targets map to party members 0 to 3; ListDragTarget_DragDrop picks the
	/// character by comparing these controls' Name strings, so renaming them stops drops from
	/// reaching anyone.
	/// </summary>
	private System.Windows.Forms.Panel panelTargetDropChar0;
	private System.Windows.Forms.Panel panelTargetDropChar1;
	private System.Windows.Forms.Panel panelTargetDropChar2;
	private System.Windows.Forms.Panel panelTargetDropChar3;
	private System.Windows.Forms.Button buttonFinishCombat;
	private System.Windows.Forms.Label labelItemDescription;
	private System.Windows.Forms.Label label1;
	private System.Windows.Forms.Label label2;
	private System.Windows.Forms.Label label3;
	private System.Windows.Forms.Label label4;
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components = null;

	public CombatVictory(MonsterParty monsterPartyFought, WorldMap worldmap)
	{
		this.Closing += new CancelEventHandler(CombatVictory_Closing);
		// Reset to false in CombatVictory_Closing.
		Globals.AreYouInCombatVictory = true;
		this.worldmap = worldmap;
		this.worldmap.m_SoundEffects.StopPlayingMusic();
		this.worldmap.m_SoundEffects.PlayMidiFile("Sound/Music/Music1/Bayeux.mp3");
		
		this.SetStyle(
			ControlStyles.AllPaintingInWmPaint | 
			ControlStyles.UserPaint |
			ControlStyles.DoubleBuffer,
			true
			);
		
		m_food = monsterPartyFought.m_Treasure_Food;
		m_gold = monsterPartyFought.m_Treasure_Gold;
		FormBorderStyle = FormBorderStyle.FixedToolWindow;
		TreasureArray = new ArrayList();
		
		ITEMS_WEAPONS_ARMOR = (Bitmap)Bitmap.FromFile(@"Bitmaps/m_ItemsWeaponsArmor.bmp");
		CHARACTER_PORTRAIT = GlobalBitmaps.CHARACTER_PORTRAITS;
		
		// InitializeComponent must run first, because InitializeAllCombatVictoryItems writes to
		// labels and the tile panel that it creates, and the sound choice below parses the label
		// text that call fills in.
		InitializeComponent();
		InitializeAllCombatVictoryItems(monsterPartyFought);
		
		// Ties go to the gold sound: food 3 and gold 3 play from Sound/Gold, while food 5 and gold
		// 2 play from Sound/RecieveFood.
		if (int.Parse(textBoxFood.Text) > int.Parse(textBoxGold.Text))
			SoundEffects.PlayRandomWavFileFromDirectory(WorldMap.SndDevice, @"Sound/RecieveFood");
		else
			SoundEffects.PlayRandomWavFileFromDirectory(WorldMap.SndDevice, @"Sound/Gold");
		
		// Each portrait is a 66x66 crop at the character's stored sheet position, shown as the
		// background of a 65x65 drop panel; the first party must hold characters at indices 0 to
		// 3.
		Rectangle CharacterPortraitPositions = new Rectangle(((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_CharacterPortraitLocationX, ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_CharacterPortraitLocationY, 66, 66);
		PixelFormat CharacterPortraitFormat = GlobalBitmaps.g_pf;
		panelTargetDropChar0.BackgroundImage = CHARACTER_PORTRAIT.Clone(CharacterPortraitPositions, CharacterPortraitFormat);
		
		CharacterPortraitPositions = new Rectangle(((Character) ((PartyOfCharacters) Globals.g_CharacterParty[0]).CharacterParty[1]).p_CharacterPortraitLocationX, ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[1]).p_CharacterPortraitLocationY, 66, 66);
		panelTargetDropChar1.BackgroundImage = CHARACTER_PORTRAIT.Clone(CharacterPortraitPositions, CharacterPortraitFormat);
		
		CharacterPortraitPositions = new Rectangle(((Character) ((PartyOfCharacters) Globals.g_CharacterParty[0]).CharacterParty[2]).p_CharacterPortraitLocationX, ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[2]).p_CharacterPortraitLocationY, 66, 66);
		panelTargetDropChar2.BackgroundImage = CHARACTER_PORTRAIT.Clone(CharacterPortraitPositions, CharacterPortraitFormat);
		
		CharacterPortraitPositions = new Rectangle(((Character) ((PartyOfCharacters) Globals.g_CharacterParty[0]).CharacterParty[3]).p_CharacterPortraitLocationX, ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[3]).p_CharacterPortraitLocationY, 66, 66);
		panelTargetDropChar3.BackgroundImage = CHARACTER_PORTRAIT.Clone(CharacterPortraitPositions, CharacterPortraitFormat);
	}


		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				// Only the sheet this form loaded is disposed; CHARACTER_PORTRAIT comes from
				// GlobalBitmaps and is left alone.
				ITEMS_WEAPONS_ARMOR.Dispose();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CombatVictory));
			this.textBox1 = new System.Windows.Forms.Label();
			this.textBox2 = new System.Windows.Forms.Label();
			this.textBoxFood = new System.Windows.Forms.Label();
			this.textBoxGold = new System.Windows.Forms.Label();
			this.panelMasterPanel = new CombatVictoryPanel();
			this.panelTargetDropChar0 = new System.Windows.Forms.Panel();
			this.panelTargetDropChar1 = new System.Windows.Forms.Panel();
			this.panelTargetDropChar2 = new System.Windows.Forms.Panel();
			this.panelTargetDropChar3 = new System.Windows.Forms.Panel();
			this.buttonFinishCombat = new System.Windows.Forms.Button();
			this.labelItemDescription = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// textBox1
			// 
			this.textBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
			this.textBox1.Location = new System.Drawing.Point(32, 104);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(48, 16);
			this.textBox1.TabIndex = 0;
			this.textBox1.Text = "Food:";
			// 
			// textBox2
			// 
			this.textBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
			this.textBox2.Location = new System.Drawing.Point(32, 120);
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new System.Drawing.Size(48, 16);
			this.textBox2.TabIndex = 2;
			this.textBox2.Text = "Gold:";
			// 
			// textBoxFood
			// 
			this.textBoxFood.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
			this.textBoxFood.Location = new System.Drawing.Point(88, 104);
			this.textBoxFood.Name = "textBoxFood";
			this.textBoxFood.Size = new System.Drawing.Size(24, 16);
			this.textBoxFood.TabIndex = 22;
			this.textBoxFood.Text = "fd";
			// 
			// textBoxGold
			// 
			this.textBoxGold.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
			this.textBoxGold.Location = new System.Drawing.Point(88, 120);
			this.textBoxGold.Name = "textBoxGold";
			this.textBoxGold.Size = new System.Drawing.Size(24, 16);
			this.textBoxGold.TabIndex = 23;
			this.textBoxGold.Text = "gd";
			// 
			// panelMasterPanel
			// 
			this.panelMasterPanel.AutoScroll = true;
			this.panelMasterPanel.BackColor = Color.DarkGray;
			this.panelMasterPanel.Location = new System.Drawing.Point(24, 144);
			this.panelMasterPanel.Name = "panelMasterPanel";
			this.panelMasterPanel.Size = new System.Drawing.Size(260, 195);
			this.panelMasterPanel.TabIndex = 24;
			// 
			// panelTargetDropChar0
			// 
			this.panelTargetDropChar0.AllowDrop = true;
			this.panelTargetDropChar0.BackColor = System.Drawing.Color.Green;
			this.panelTargetDropChar0.Location = new System.Drawing.Point(304, 192);
			this.panelTargetDropChar0.Name = "panelTargetDropChar0";
			this.panelTargetDropChar0.Size = new System.Drawing.Size(65, 65);
			this.panelTargetDropChar0.TabIndex = 25;
			this.panelTargetDropChar0.DragDrop += new System.Windows.Forms.DragEventHandler(this.ListDragTarget_DragDrop);
			this.panelTargetDropChar0.DragOver += new System.Windows.Forms.DragEventHandler(this.ListDragTarget_DragOver);
			this.panelTargetDropChar0.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelTargetDropChar0_MouseDown);
			// 
			// panelTargetDropChar1
			// 
			this.panelTargetDropChar1.AllowDrop = true;
			this.panelTargetDropChar1.BackColor = System.Drawing.Color.Green;
			this.panelTargetDropChar1.Location = new System.Drawing.Point(392, 192);
			this.panelTargetDropChar1.Name = "panelTargetDropChar1";
			this.panelTargetDropChar1.Size = new System.Drawing.Size(65, 65);
			this.panelTargetDropChar1.TabIndex = 26;
			this.panelTargetDropChar1.DragDrop += new System.Windows.Forms.DragEventHandler(this.ListDragTarget_DragDrop);
			this.panelTargetDropChar1.DragOver += new System.Windows.Forms.DragEventHandler(this.ListDragTarget_DragOver);
			this.panelTargetDropChar1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelTargetDropChar1_MouseDown);
			// 
			// panelTargetDropChar2
			// 
			this.panelTargetDropChar2.AllowDrop = true;
			this.panelTargetDropChar2.BackColor = System.Drawing.Color.Green;
			this.panelTargetDropChar2.Location = new System.Drawing.Point(304, 272);
			this.panelTargetDropChar2.Name = "panelTargetDropChar2";
			this.panelTargetDropChar2.Size = new System.Drawing.Size(65, 65);
			this.panelTargetDropChar2.TabIndex = 27;
			this.panelTargetDropChar2.DragDrop += new System.Windows.Forms.DragEventHandler(this.ListDragTarget_DragDrop);
			this.panelTargetDropChar2.DragOver += new System.Windows.Forms.DragEventHandler(this.ListDragTarget_DragOver);
			this.panelTargetDropChar2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelTargetDropChar2_MouseDown);
			// 
			// panelTargetDropChar3
			// 
			this.panelTargetDropChar3.AllowDrop = true;
			this.panelTargetDropChar3.BackColor = System.Drawing.Color.Green;
			this.panelTargetDropChar3.Location = new System.Drawing.Point(392, 272);
			this.panelTargetDropChar3.Name = "panelTargetDropChar3";
			this.panelTargetDropChar3.Size = new System.Drawing.Size(65, 65);
			this.panelTargetDropChar3.TabIndex = 28;
			this.panelTargetDropChar3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelTargetDropChar3_MouseDown);
			this.panelTargetDropChar3.DragDrop += new System.Windows.Forms.DragEventHandler(this.ListDragTarget_DragDrop);
			this.panelTargetDropChar3.DragOver += new System.Windows.Forms.DragEventHandler(this.ListDragTarget_DragOver);
			// 
			// buttonFinishCombat
			// 
			this.buttonFinishCombat.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonFinishCombat.BackgroundImage")));
			this.buttonFinishCombat.Location = new System.Drawing.Point(376, 432);
			this.buttonFinishCombat.Name = "buttonFinishCombat";
			this.buttonFinishCombat.Size = new System.Drawing.Size(80, 24);
			this.buttonFinishCombat.TabIndex = 1;
			this.buttonFinishCombat.Click += new System.EventHandler(this.buttonFinishCombat_Click);
			// 
			// labelItemDescription
			// 
			this.labelItemDescription.BorderStyle = BorderStyle.FixedSingle;
			this.labelItemDescription.Location = new System.Drawing.Point(24, 352);
			this.labelItemDescription.Name = "labelItemDescription";
			this.labelItemDescription.Size = new System.Drawing.Size(264, 88);
			this.labelItemDescription.TabIndex = 76;
			this.labelItemDescription.Text = "Description:";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(32, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(424, 64);
			this.label1.TabIndex = 77;
			this.label1.Text = "Against all odds you have emerged victorious from this battle.  You quickly searc" +
    "h the battlefield for any treasure that you can use immediately or later sell in" +
    " a market.";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.Location = new System.Drawing.Point(304, 144);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(144, 40);
			this.label2.TabIndex = 78;
			this.label2.Text = "Drag n\' Drop items to a character\'s portrait.";
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
			this.label3.Location = new System.Drawing.Point(32, 80);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(152, 16);
			this.label3.TabIndex = 79;
			this.label3.Text = "You have gained:";
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
			this.label4.Location = new System.Drawing.Point(304, 344);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(152, 48);
			this.label4.TabIndex = 80;
			this.label4.Text = "To view a character\'s inventory, click their portrait.";
			// 
			// CombatVictory
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(472, 473);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.labelItemDescription);
			this.Controls.Add(this.buttonFinishCombat);
			this.Controls.Add(this.panelTargetDropChar3);
			this.Controls.Add(this.panelTargetDropChar2);
			this.Controls.Add(this.panelTargetDropChar1);
			this.Controls.Add(this.panelTargetDropChar0);
			this.Controls.Add(this.panelMasterPanel);
			this.Controls.Add(this.textBoxGold);
			this.Controls.Add(this.textBoxFood);
			this.Controls.Add(this.textBox2);
			this.Controls.Add(this.textBox1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CombatVictory";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Victory";
			this.ResumeLayout(false);

		}
		#endregion
		
		/// <summary>
		/// Builds the initial tile grid from the monster party's loot lists, copying each weapon
		/// and armor into TreasureArray as its tile is made.
		/// </summary>
		private void InitializeAllCombatVictoryItems(MonsterParty monsterPartyFought)
		{
			textBoxFood.Text = monsterPartyFought.m_Treasure_Food.ToString();
			textBoxGold.Text = monsterPartyFought.m_Treasure_Gold.ToString();
			
			int itemIndex = 0;
			int xPanel = 0;
			int yPanel = 0;
			// count sums all three loot lists and only drives the empty-battlefield message and
			// the widening below.
			int count = monsterPartyFought.m_Treasure_Weapons.Count;
			count += monsterPartyFought.m_Treasure_Armor.Count;
			count += monsterPartyFought.m_Treasure_Items.Count;
			
			if (count == 0)
				labelItemDescription.Text = "Unfortunately you cannot find any weapons or armor worth taking.  Oh well, maybe in the next battle you'll find something useful...";
			
			// The panel is 195 high, exactly three rows of 65, so twelve tiles fit; a thirteenth
			// starts at y 195, AutoScroll then shows a vertical scroll bar, and 16 pixels of width
			// are added for it.
			if (count > 12)
				panelMasterPanel.Size = new Size(260+16, 195);
			
			// itemIndex, xPanel and yPanel carry over into the armour loop, so armour continues
			// the same grid after the weapons.
			foreach(Weapon item in monsterPartyFought.m_Treasure_Weapons)
			{
				TreasureArray.Add(item);
				int xImageLocation = item.p_WeaponImagePosX;
				int yImageLocation = item.p_WeaponImagePosY;
				Rectangle itemImageRect = new Rectangle(xImageLocation, yImageLocation, 65, 65);
				// Four tiles per row: at itemIndex 4 the row moves down to y 65 and x resets to 0,
				// so the tile at index 5 sits at (65, 65).
				if (itemIndex%4==0 && itemIndex!=0)
				{
					yPanel +=65;
					xPanel=0;
				}
				
				Panel newPanel = new Panel();
				// MouseDownOnItem uses this Name to choose the cast for Tag, which holds the
				// Weapon object itself.
				newPanel.Name = "Weapon";
				newPanel.Location   = new System.Drawing.Point(xPanel, yPanel);
				newPanel.Size = new Size(65, 65);
				newPanel.BackgroundImage = ITEMS_WEAPONS_ARMOR.Clone(itemImageRect, GlobalBitmaps.g_pf);
				newPanel.BorderStyle = BorderStyle.FixedSingle;
				newPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDownOnItem);
				newPanel.Tag = item;
				panelMasterPanel.Controls.Add(newPanel);
				
				xPanel+=65;
				itemIndex++;
			}
			
			foreach(Armor item in monsterPartyFought.m_Treasure_Armor)
			{
				TreasureArray.Add(item);
				int xImageLocation = item.p_ArmorImagePosX;
				int yImageLocation = item.p_ArmorImagePosY;
				Rectangle itemImageRect = new Rectangle(xImageLocation, yImageLocation, 65, 65);
				if (itemIndex%4==0 && itemIndex!=0)
				{
					yPanel +=65;
					xPanel=0;
				}
				
				Panel newPanel = new Panel();
				// Same Name-and-Tag pairing as the weapon tiles, here marking an Armor object.
				newPanel.Name = "Armor";
				newPanel.Location   = new System.Drawing.Point(xPanel, yPanel);
				newPanel.Size = new Size(65, 65);
				newPanel.BackgroundImage = ITEMS_WEAPONS_ARMOR.Clone(itemImageRect, GlobalBitmaps.g_pf);
				newPanel.BorderStyle = BorderStyle.FixedSingle;
				newPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDownOnItem);
				newPanel.Tag = item;
				panelMasterPanel.Controls.Add(newPanel);
				
				xPanel+=65;
				itemIndex++;
			}
		}
		
		/// <summary>
		/// Rebuilds the grid after a drop from what remains in TreasureArray, so the remaining
		/// tiles close up the gap; it also removes the scroll-bar widening once twelve or fewer are
		/// left.
		/// </summary>
		private void RefreshTreasurePanel()
		{
			if (TreasureArray.Count <= 12)
				panelMasterPanel.Size = new Size(260, 195);

			if (TreasureArray.Count == 0)
				labelItemDescription.Text = "There are no more items worth taking from the battlefield.";
			
			// Old tiles are removed and the whole grid is recreated from index 0 instead of moving
			// individual tiles.
			panelMasterPanel.Controls.Clear();
			int itemIndex = 0;
			int xPanel = 0;
			int yPanel = 0;
			
			for (int i=0; i<TreasureArray.Count; i++)
			{
				// The kind is chosen by each element's ToString text; an element whose text is
				// neither Weapon nor Armor gets no tile and does not advance itemIndex.
				if (TreasureArray[i].ToString().Equals("Weapon"))
				{
					int xImageLocation = ((Weapon)TreasureArray[i]).p_WeaponImagePosX;
					int yImageLocation = ((Weapon)TreasureArray[i]).p_WeaponImagePosY;
					Rectangle itemImageRect = new Rectangle(xImageLocation, yImageLocation, 65, 65);
					if (itemIndex%4==0 && itemIndex!=0)
					{
						yPanel +=65;
						xPanel=0;
					}
				
					Panel newPanel = new Panel();
					newPanel.Location   = new System.Drawing.Point(xPanel, yPanel);
					newPanel.Size = new Size(65, 65);
					newPanel.Name = "Weapon";
					newPanel.BackgroundImage = ITEMS_WEAPONS_ARMOR.Clone(itemImageRect, GlobalBitmaps.g_pf);
					newPanel.BorderStyle = BorderStyle.FixedSingle;
					newPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDownOnItem);
					newPanel.Tag = (Weapon)TreasureArray[i];
					panelMasterPanel.Controls.Add(newPanel);
				
					xPanel+=65;
					itemIndex++;
				}
				else if (TreasureArray[i].ToString().Equals("Armor"))
				{
					int xImageLocation = ((Armor)TreasureArray[i]).p_ArmorImagePosX;
					int yImageLocation = ((Armor)TreasureArray[i]).p_ArmorImagePosY;
					Rectangle itemImageRect = new Rectangle(xImageLocation, yImageLocation, 65, 65);
					if (itemIndex%4==0 && itemIndex!=0)
					{
						yPanel +=65;
						xPanel=0;
					}
				
					Panel newPanel = new Panel();
					newPanel.Location   = new System.Drawing.Point(xPanel, yPanel);
					newPanel.Size = new Size(65, 65);
					newPanel.Name = "Armor";
					newPanel.BackgroundImage = ITEMS_WEAPONS_ARMOR.Clone(itemImageRect, GlobalBitmaps.g_pf);
					newPanel.BorderStyle = BorderStyle.FixedSingle;
					newPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDownOnItem);
					newPanel.Tag = (Armor)TreasureArray[i];
					panelMasterPanel.Controls.Add(newPanel);
				
					xPanel+=65;
					itemIndex++;
				}
			}
		}
		
		/// <summary>
		/// Shows the pressed tile's name and description, then starts a drag that carries the
		/// Weapon or Armor object taken from the tile's Tag.
		/// </summary>
		private void MouseDownOnItem(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (((Panel)sender).Name.Equals("Weapon"))
			{
				labelItemDescription.Text = "Name: " + ((Weapon)((Panel)sender).Tag).p_WeaponName;
				labelItemDescription.Text += "\nDescription: " + ((Weapon)((Panel)sender).Tag).p_WeaponDescription;
				this.DoDragDrop((Weapon)((Panel)sender).Tag, DragDropEffects.Move | DragDropEffects.Copy);
			}
			else if (((Panel)sender).Name.Equals("Armor"))
			{
				labelItemDescription.Text = "Name: " + ((Armor)((Panel)sender).Tag).p_ArmorName;
				labelItemDescription.Text += "\nDescription: " + ((Armor)((Panel)sender).Tag).p_ArmorDescription;
				this.DoDragDrop((Armor)((Panel)sender).Tag, DragDropEffects.Move | DragDropEffects.Copy);
			}
			else
				InitializeGame.Log("ERROR: Unknown Item in Treasure list!");

		}
		
		/// <summary>
		/// Accepts any dragged data as a copy; the type check happens only in
		/// ListDragTarget_DragDrop.
		/// </summary>
		private void ListDragTarget_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			e.Effect = DragDropEffects.Copy;
		}
		
		/// <summary>
		/// Gives the dropped object to the character behind the receiving panel, removes it from
		/// TreasureArray, then redraws the grid.
		/// </summary>
		private void ListDragTarget_DragDrop(object reciever, System.Windows.Forms.DragEventArgs e)
		{
			if (((Panel)reciever).Name.Equals("panelTargetDropChar0"))
			{ 
				// Data is matched by the format names Weapon and Armor; any other kind is logged
				// and the method returns without refreshing.
				if (e.Data.GetDataPresent("Weapon"))
				{
					((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).CurrentInventory.AddWeaponToWeaponInventory((Weapon)e.Data.GetData(typeof(Weapon)));
					TreasureArray.Remove((Weapon)e.Data.GetData(typeof(Weapon)));
				}
				else if (e.Data.GetDataPresent("Armor"))
				{
					((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).CurrentInventory.AddArmorToArmorInventory((Armor)e.Data.GetData(typeof(Armor)));
					TreasureArray.Remove((Armor)e.Data.GetData(typeof(Armor)));
				}
				else
				{InitializeGame.Log("ERROR: Unknown Object Type: "); return;}
			}
			else if (((Panel)reciever).Name.Equals("panelTargetDropChar1"))
			{ 
				if (e.Data.GetDataPresent("Weapon"))
				{
					((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[1]).CurrentInventory.AddWeaponToWeaponInventory((Weapon)e.Data.GetData(typeof(Weapon)));
					TreasureArray.Remove((Weapon)e.Data.GetData(typeof(Weapon)));
				}
				else if (e.Data.GetDataPresent("Armor"))
				{
					((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[1]).CurrentInventory.AddArmorToArmorInventory((Armor)e.Data.GetData(typeof(Armor)));
					TreasureArray.Remove((Armor)e.Data.GetData(typeof(Armor)));
				}
				else
				{InitializeGame.Log("ERROR: Unknown Object Type: "); return;}
			}
			else if (((Panel)reciever).Name.Equals("panelTargetDropChar2"))
			{ 
				if (e.Data.GetDataPresent("Weapon"))
				{
					((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[2]).CurrentInventory.AddWeaponToWeaponInventory((Weapon)e.Data.GetData(typeof(Weapon)));
					TreasureArray.Remove((Weapon)e.Data.GetData(typeof(Weapon)));
				}
				else if (e.Data.GetDataPresent("Armor"))
				{
					((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[2]).CurrentInventory.AddArmorToArmorInventory((Armor)e.Data.GetData(typeof(Armor)));
					TreasureArray.Remove((Armor)e.Data.GetData(typeof(Armor)));
				}
				else
				{InitializeGame.Log("ERROR: Unknown Object Type: "); return;}
			}
			else if (((Panel)reciever).Name.Equals("panelTargetDropChar3"))
			{ 
				if (e.Data.GetDataPresent("Weapon"))
				{
					((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[3]).CurrentInventory.AddWeaponToWeaponInventory((Weapon)e.Data.GetData(typeof(Weapon)));
					TreasureArray.Remove((Weapon)e.Data.GetData(typeof(Weapon)));
				}
				else if (e.Data.GetDataPresent("Armor"))
				{
					((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[3]).CurrentInventory.AddArmorToArmorInventory((Armor)e.Data.GetData(typeof(Armor)));
					TreasureArray.Remove((Armor)e.Data.GetData(typeof(Armor)));
				}
				else
				{InitializeGame.Log("ERROR: Unknown Object Type: "); return;}
			}
			else
			{InitializeGame.Log("ERROR: Unknown Reciever");}
			
			// Reached after each successful give and also after the unknown-receiver branch, which
			// changes nothing but still rebuilds the grid.
			RefreshTreasurePanel();
		}
		
		/// <summary>
		/// Credits the captured food and gold to the first party, then ends the dialog; closing the
		/// window any other way hands out no food or gold.
		/// </summary>
		private void buttonFinishCombat_Click(object sender, System.EventArgs e)
		{
			((PartyOfCharacters)Globals.g_CharacterParty[0]).p_PartyFood+= m_food;
			((PartyOfCharacters)Globals.g_CharacterParty[0]).p_PartyGold+= m_gold;
			this.DialogResult = DialogResult.OK;
			this.Dispose();
		}
		
		/// <summary>
		/// Runs when the form closes, including through the close box, so the flag is cleared even
		/// if the loot was never collected.
		/// </summary>
		private void CombatVictory_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			Globals.AreYouInCombatVictory = false;
		}

		/// <summary>
		/// A left click on the portrait opens character sheet 0 as a modal dialog over this form;
		/// other mouse buttons do nothing.
		/// </summary>
		private void panelTargetDropChar0_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				CharacterSheet cs = new CharacterSheet(0, false, WorldMap.worldMap);    
				cs.ShowDialog();
			}
		}

		/// <summary>
		/// Same as the portrait 0 handler, for party index 1.
		/// </summary>
		private void panelTargetDropChar1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				CharacterSheet cs = new CharacterSheet(1, false, WorldMap.worldMap);    
				cs.ShowDialog();
			}
		}

		/// <summary>
		/// Same as the portrait 0 handler, for party index 2.
		/// </summary>
		private void panelTargetDropChar2_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				CharacterSheet cs = new CharacterSheet(2, false, WorldMap.worldMap);    
				cs.ShowDialog();
			}
		}

		/// <summary>
		/// Same as the portrait 0 handler, for party index 3.
		/// </summary>
		private void panelTargetDropChar3_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				CharacterSheet cs = new CharacterSheet(3, false, WorldMap.worldMap);    
				cs.ShowDialog();
			}
		}
}

/*
 * Shows one member of the first party in Globals.g_CharacterParty and writes every change straight
 * back to that Character object. Each path that changes something, whether a stat button or
 * Previous/Next, ends in UpdateSheet, which redraws every label and rebuilds both combo boxes from
 * the inventory. The combo box handlers then copy the chosen row's object into ActiveWeapon or
 * ActiveArmor. m_CharacterIndex is the only state naming the shown member, and each choice list
 * must stay index-aligned with its combo box rows.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace LandOfArcania
{
	/// <summary>
	/// One party member's sheet: stats, level, experience, hit and magic points. Level-up points
	/// are spent on the four stats here, and the active weapon and armour are chosen here from the
	/// character's inventory. Previous/Next move to the other members unless cycling is disabled
	/// (as it is from combat).
	/// </summary>
	public class CharacterSheet : System.Windows.Forms.Form
	{
		/// <summary>
		/// Highest shown stat value, the same as in character creation (stored values are one lower).
		/// </summary>
		private int m_MAX_VALUE = 18;
		/// <summary>
		/// Index into CharacterParty of the shown member; set by the constructor and wrapped by
		/// Previous/Next.
		/// </summary>
		private int m_CharacterIndex;
		/// <summary>
		/// The objects behind the combo box rows; row 0 is bare hands / no armour.
		/// </summary>
		private ArrayList m_WeaponChoices = new ArrayList();
		/// <summary>
		/// Same layout as m_WeaponChoices: row i of comboBoxArmor is the Armor at index i of this
		/// list.
		/// </summary>
		private ArrayList m_ArmorChoices = new ArrayList();
		/// <summary>
		/// Set while the combo boxes are refilled, so that filling them equips nothing.
		/// </summary>
		private bool m_Filling = false;
		private System.Windows.Forms.Label textBoxName;
		private System.Windows.Forms.Label textBoxLevel;
		private System.Windows.Forms.Label textBoxExperience;
		private System.Windows.Forms.Label textBoxHitPoints;
		private System.Windows.Forms.Label textBoxMagicPoints;
		private System.Windows.Forms.Label textBoxLevelUpPoints;
		private System.Windows.Forms.Label textBoxStrTitle;
		private System.Windows.Forms.Label textBoxStr;
		private System.Windows.Forms.Button buttonStrUp;
		private System.Windows.Forms.Label textBoxDexTitle;
		private System.Windows.Forms.Label textBoxDex;
		private System.Windows.Forms.Button buttonDexUp;
		private System.Windows.Forms.Label textBoxIntelTitle;
		private System.Windows.Forms.Label textBoxIntel;
		private System.Windows.Forms.Button buttonIntelUp;
		private System.Windows.Forms.Label textBoxEndTitle;
		private System.Windows.Forms.Label textBoxEnd;
		private System.Windows.Forms.Button buttonEndUp;
		private System.Windows.Forms.Label textBoxWeaponTitle;
		private System.Windows.Forms.ComboBox comboBoxWeapon;
		private System.Windows.Forms.Label textBoxArmorTitle;
		private System.Windows.Forms.ComboBox comboBoxArmor;
		private System.Windows.Forms.Button buttonPrevious;
		private System.Windows.Forms.Button buttonNext;
		private System.Windows.Forms.Button buttonClose;

		/// <summary>
		/// Designer container; Dispose frees it only when it is not null.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// characterIndex is the slot in the party (0..3). The world map refreshes itself after
		/// the sheet closes, so worldMap is not needed here (CombatVictory passes WorldMap.worldMap).
		/// </summary>
		public CharacterSheet(int characterIndex, bool disableCycling, WorldMap worldMap)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Must be set before UpdateSheet, which reads the character through this index.
			m_CharacterIndex = characterIndex;
			// Hiding both buttons keeps m_CharacterIndex fixed for the life of the form.
			buttonPrevious.Visible = !disableCycling;
			buttonNext.Visible = !disableCycling;
			UpdateSheet();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CharacterSheet));
			this.textBoxName = new System.Windows.Forms.Label();
			this.textBoxLevel = new System.Windows.Forms.Label();
			this.textBoxExperience = new System.Windows.Forms.Label();
			this.textBoxHitPoints = new System.Windows.Forms.Label();
			this.textBoxMagicPoints = new System.Windows.Forms.Label();
			this.textBoxLevelUpPoints = new System.Windows.Forms.Label();
			this.textBoxStrTitle = new System.Windows.Forms.Label();
			this.textBoxStr = new System.Windows.Forms.Label();
			this.buttonStrUp = new System.Windows.Forms.Button();
			this.textBoxDexTitle = new System.Windows.Forms.Label();
			this.textBoxDex = new System.Windows.Forms.Label();
			this.buttonDexUp = new System.Windows.Forms.Button();
			this.textBoxIntelTitle = new System.Windows.Forms.Label();
			this.textBoxIntel = new System.Windows.Forms.Label();
			this.buttonIntelUp = new System.Windows.Forms.Button();
			this.textBoxEndTitle = new System.Windows.Forms.Label();
			this.textBoxEnd = new System.Windows.Forms.Label();
			this.buttonEndUp = new System.Windows.Forms.Button();
			this.textBoxWeaponTitle = new System.Windows.Forms.Label();
			this.comboBoxWeapon = new System.Windows.Forms.ComboBox();
			this.textBoxArmorTitle = new System.Windows.Forms.Label();
			this.comboBoxArmor = new System.Windows.Forms.ComboBox();
			this.buttonPrevious = new System.Windows.Forms.Button();
			this.buttonNext = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// textBoxName
			// 
			this.textBoxName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
			this.textBoxName.Location = new System.Drawing.Point(8, 8);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(288, 24);
			this.textBoxName.TabIndex = 10;
			this.textBoxName.Text = "Name";
			// 
			// textBoxLevel
			// 
			this.textBoxLevel.Location = new System.Drawing.Point(8, 40);
			this.textBoxLevel.Name = "textBoxLevel";
			this.textBoxLevel.Size = new System.Drawing.Size(288, 16);
			this.textBoxLevel.TabIndex = 11;
			this.textBoxLevel.Text = "Level";
			// 
			// textBoxExperience
			// 
			this.textBoxExperience.Location = new System.Drawing.Point(8, 60);
			this.textBoxExperience.Name = "textBoxExperience";
			this.textBoxExperience.Size = new System.Drawing.Size(288, 16);
			this.textBoxExperience.TabIndex = 12;
			this.textBoxExperience.Text = "Experience";
			// 
			// textBoxHitPoints
			// 
			this.textBoxHitPoints.Location = new System.Drawing.Point(8, 80);
			this.textBoxHitPoints.Name = "textBoxHitPoints";
			this.textBoxHitPoints.Size = new System.Drawing.Size(288, 16);
			this.textBoxHitPoints.TabIndex = 13;
			this.textBoxHitPoints.Text = "Hit Points";
			// 
			// textBoxMagicPoints
			// 
			this.textBoxMagicPoints.Location = new System.Drawing.Point(8, 100);
			this.textBoxMagicPoints.Name = "textBoxMagicPoints";
			this.textBoxMagicPoints.Size = new System.Drawing.Size(288, 16);
			this.textBoxMagicPoints.TabIndex = 14;
			this.textBoxMagicPoints.Text = "Magic Points";
			// 
			// textBoxLevelUpPoints
			// 
			this.textBoxLevelUpPoints.Location = new System.Drawing.Point(8, 120);
			this.textBoxLevelUpPoints.Name = "textBoxLevelUpPoints";
			this.textBoxLevelUpPoints.Size = new System.Drawing.Size(288, 16);
			this.textBoxLevelUpPoints.TabIndex = 15;
			this.textBoxLevelUpPoints.Text = "Level-up points";
			// 
			// textBoxStrTitle
			// 
			this.textBoxStrTitle.Location = new System.Drawing.Point(8, 148);
			this.textBoxStrTitle.Name = "textBoxStrTitle";
			this.textBoxStrTitle.Size = new System.Drawing.Size(96, 20);
			this.textBoxStrTitle.TabIndex = 16;
			this.textBoxStrTitle.Text = "Strength";
			this.textBoxStrTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxStr
			// 
			this.textBoxStr.Location = new System.Drawing.Point(104, 148);
			this.textBoxStr.Name = "textBoxStr";
			this.textBoxStr.Size = new System.Drawing.Size(32, 20);
			this.textBoxStr.TabIndex = 17;
			this.textBoxStr.Text = "Str";
			this.textBoxStr.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// buttonStrUp
			// 
			this.buttonStrUp.Location = new System.Drawing.Point(144, 146);
			this.buttonStrUp.Name = "buttonStrUp";
			this.buttonStrUp.Size = new System.Drawing.Size(32, 24);
			this.buttonStrUp.TabIndex = 0;
			this.buttonStrUp.Text = "+";
			this.buttonStrUp.Click += new System.EventHandler(this.buttonStrUp_Click);
			// 
			// textBoxDexTitle
			// 
			this.textBoxDexTitle.Location = new System.Drawing.Point(8, 176);
			this.textBoxDexTitle.Name = "textBoxDexTitle";
			this.textBoxDexTitle.Size = new System.Drawing.Size(96, 20);
			this.textBoxDexTitle.TabIndex = 18;
			this.textBoxDexTitle.Text = "Dexterity";
			this.textBoxDexTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxDex
			// 
			this.textBoxDex.Location = new System.Drawing.Point(104, 176);
			this.textBoxDex.Name = "textBoxDex";
			this.textBoxDex.Size = new System.Drawing.Size(32, 20);
			this.textBoxDex.TabIndex = 19;
			this.textBoxDex.Text = "Dex";
			this.textBoxDex.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// buttonDexUp
			// 
			this.buttonDexUp.Location = new System.Drawing.Point(144, 174);
			this.buttonDexUp.Name = "buttonDexUp";
			this.buttonDexUp.Size = new System.Drawing.Size(32, 24);
			this.buttonDexUp.TabIndex = 1;
			this.buttonDexUp.Text = "+";
			this.buttonDexUp.Click += new System.EventHandler(this.buttonDexUp_Click);
			// 
			// textBoxIntelTitle
			// 
			this.textBoxIntelTitle.Location = new System.Drawing.Point(8, 204);
			this.textBoxIntelTitle.Name = "textBoxIntelTitle";
			this.textBoxIntelTitle.Size = new System.Drawing.Size(96, 20);
			this.textBoxIntelTitle.TabIndex = 20;
			this.textBoxIntelTitle.Text = "Intelligence";
			this.textBoxIntelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxIntel
			// 
			this.textBoxIntel.Location = new System.Drawing.Point(104, 204);
			this.textBoxIntel.Name = "textBoxIntel";
			this.textBoxIntel.Size = new System.Drawing.Size(32, 20);
			this.textBoxIntel.TabIndex = 21;
			this.textBoxIntel.Text = "Intel";
			this.textBoxIntel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// buttonIntelUp
			// 
			this.buttonIntelUp.Location = new System.Drawing.Point(144, 202);
			this.buttonIntelUp.Name = "buttonIntelUp";
			this.buttonIntelUp.Size = new System.Drawing.Size(32, 24);
			this.buttonIntelUp.TabIndex = 2;
			this.buttonIntelUp.Text = "+";
			this.buttonIntelUp.Click += new System.EventHandler(this.buttonIntelUp_Click);
			// 
			// textBoxEndTitle
			// 
			this.textBoxEndTitle.Location = new System.Drawing.Point(8, 232);
			this.textBoxEndTitle.Name = "textBoxEndTitle";
			this.textBoxEndTitle.Size = new System.Drawing.Size(96, 20);
			this.textBoxEndTitle.TabIndex = 22;
			this.textBoxEndTitle.Text = "Endurance";
			this.textBoxEndTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxEnd
			// 
			this.textBoxEnd.Location = new System.Drawing.Point(104, 232);
			this.textBoxEnd.Name = "textBoxEnd";
			this.textBoxEnd.Size = new System.Drawing.Size(32, 20);
			this.textBoxEnd.TabIndex = 23;
			this.textBoxEnd.Text = "End";
			this.textBoxEnd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// buttonEndUp
			// 
			this.buttonEndUp.Location = new System.Drawing.Point(144, 230);
			this.buttonEndUp.Name = "buttonEndUp";
			this.buttonEndUp.Size = new System.Drawing.Size(32, 24);
			this.buttonEndUp.TabIndex = 3;
			this.buttonEndUp.Text = "+";
			this.buttonEndUp.Click += new System.EventHandler(this.buttonEndUp_Click);
			// 
			// textBoxWeaponTitle
			// 
			this.textBoxWeaponTitle.Location = new System.Drawing.Point(8, 264);
			this.textBoxWeaponTitle.Name = "textBoxWeaponTitle";
			this.textBoxWeaponTitle.Size = new System.Drawing.Size(64, 21);
			this.textBoxWeaponTitle.TabIndex = 26;
			this.textBoxWeaponTitle.Text = "Weapon";
			this.textBoxWeaponTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBoxWeapon
			// 
			this.comboBoxWeapon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxWeapon.Location = new System.Drawing.Point(72, 264);
			this.comboBoxWeapon.Name = "comboBoxWeapon";
			this.comboBoxWeapon.Size = new System.Drawing.Size(224, 21);
			this.comboBoxWeapon.TabIndex = 4;
			this.comboBoxWeapon.SelectedIndexChanged += new System.EventHandler(this.comboBoxWeapon_SelectedIndexChanged);
			// 
			// textBoxArmorTitle
			// 
			this.textBoxArmorTitle.Location = new System.Drawing.Point(8, 296);
			this.textBoxArmorTitle.Name = "textBoxArmorTitle";
			this.textBoxArmorTitle.Size = new System.Drawing.Size(64, 21);
			this.textBoxArmorTitle.TabIndex = 27;
			this.textBoxArmorTitle.Text = "Armor";
			this.textBoxArmorTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBoxArmor
			// 
			this.comboBoxArmor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxArmor.Location = new System.Drawing.Point(72, 296);
			this.comboBoxArmor.Name = "comboBoxArmor";
			this.comboBoxArmor.Size = new System.Drawing.Size(224, 21);
			this.comboBoxArmor.TabIndex = 5;
			this.comboBoxArmor.SelectedIndexChanged += new System.EventHandler(this.comboBoxArmor_SelectedIndexChanged);
			// 
			// buttonPrevious
			// 
			this.buttonPrevious.Location = new System.Drawing.Point(8, 336);
			this.buttonPrevious.Name = "buttonPrevious";
			this.buttonPrevious.Size = new System.Drawing.Size(88, 24);
			this.buttonPrevious.TabIndex = 6;
			this.buttonPrevious.Text = "< Previous";
			this.buttonPrevious.Click += new System.EventHandler(this.buttonPrevious_Click);
			// 
			// buttonNext
			// 
			this.buttonNext.Location = new System.Drawing.Point(104, 336);
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.Size = new System.Drawing.Size(88, 24);
			this.buttonNext.TabIndex = 7;
			this.buttonNext.Text = "Next >";
			this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
			// 
			// buttonClose
			// 
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonClose.Location = new System.Drawing.Point(216, 336);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(80, 24);
			this.buttonClose.TabIndex = 8;
			this.buttonClose.Text = "Close";
			// 
			// CharacterSheet
			// 
			this.AcceptButton = this.buttonClose;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonClose;
			this.ClientSize = new System.Drawing.Size(304, 368);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.buttonNext);
			this.Controls.Add(this.buttonPrevious);
			this.Controls.Add(this.comboBoxArmor);
			this.Controls.Add(this.textBoxArmorTitle);
			this.Controls.Add(this.comboBoxWeapon);
			this.Controls.Add(this.textBoxWeaponTitle);
			this.Controls.Add(this.buttonEndUp);
			this.Controls.Add(this.textBoxEnd);
			this.Controls.Add(this.textBoxEndTitle);
			this.Controls.Add(this.buttonIntelUp);
			this.Controls.Add(this.textBoxIntel);
			this.Controls.Add(this.textBoxIntelTitle);
			this.Controls.Add(this.buttonDexUp);
			this.Controls.Add(this.textBoxDex);
			this.Controls.Add(this.textBoxDexTitle);
			this.Controls.Add(this.buttonStrUp);
			this.Controls.Add(this.textBoxStr);
			this.Controls.Add(this.textBoxStrTitle);
			this.Controls.Add(this.textBoxLevelUpPoints);
			this.Controls.Add(this.textBoxMagicPoints);
			this.Controls.Add(this.textBoxHitPoints);
			this.Controls.Add(this.textBoxExperience);
			this.Controls.Add(this.textBoxLevel);
			this.Controls.Add(this.textBoxName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "CharacterSheet";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Character Sheet";
			this.ResumeLayout(false);

		}
		#endregion

		private Character ReturnCharacter()
		{
			// Always reads the party at index 0 of g_CharacterParty; the casts throw
			// InvalidCastException if the stored objects are of other types.
			return (Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[m_CharacterIndex];
		}

		/// <summary>
		/// Shows the current character. Stats are stored one lower than shown.
		/// </summary>
		private void UpdateSheet()
		{
			Character character = ReturnCharacter();
			this.Text = "Character Sheet - " + character.p_Name;
			textBoxName.Text = character.p_Name;
			textBoxLevel.Text = "Level: " + character.p_Level.ToString();
			textBoxExperience.Text = "Experience: " + character.p_Experience.ToString();
			// The "0" format shows no decimals and rounds any fraction, so 12.6 would show as 13.
			textBoxHitPoints.Text = "Hit Points: " + character.p_CurrentHitPoints.ToString("0") + " / " + character.p_MaxHitPoints.ToString("0");
			textBoxMagicPoints.Text = "Magic Points: " + character.p_CurrentMagicPoints.ToString("0") + " / " + character.p_MaxMagicPoints.ToString("0");
			textBoxLevelUpPoints.Text = "Level-up points: " + character.p_LevelUpPoints.ToString();
			textBoxStr.Text = (character.p_Strength + 1).ToString();
			textBoxDex.Text = (character.p_Dexterity + 1).ToString();
			textBoxIntel.Text = (character.p_Intelligence + 1).ToString();
			textBoxEnd.Text = (character.p_Endurance + 1).ToString();
			// These enable rules mirror the check in SpendLevelUpPoint. Example: stored 16 shows
			// 17, and 17 < 18 enables the button; one click stores 17, shows 18 and disables it.
			bool hasPoints = character.p_LevelUpPoints > 0;
			buttonStrUp.Enabled = hasPoints && character.p_Strength + 1 < m_MAX_VALUE;
			buttonDexUp.Enabled = hasPoints && character.p_Dexterity + 1 < m_MAX_VALUE;
			buttonIntelUp.Enabled = hasPoints && character.p_Intelligence + 1 < m_MAX_VALUE;
			buttonEndUp.Enabled = hasPoints && character.p_Endurance + 1 < m_MAX_VALUE;

			// Row 0 is bare hands / no armour. The active item is found by name, because a loaded
			// game gives it as a copy of the one in the inventory.
			m_Filling = true;
			// Each list and its combo box are cleared and filled together, so a row index always
			// finds its object.
			m_WeaponChoices.Clear();
			comboBoxWeapon.Items.Clear();
			// This fresh Weapon supplies row 0's name and is the object equipped when row 0 is
			// picked.
			m_WeaponChoices.Add(new Weapon());
			comboBoxWeapon.Items.Add(((Weapon)m_WeaponChoices[0]).p_WeaponName);
			int selected = 0;
			foreach(Weapon weapon in character.CurrentInventory.m_MainWeaponInventory)
			{
				// The selected == 0 guard keeps the first matching name when names repeat.
				// Example: inventory [Dagger, Bow] with Bow active gives selected = 2. With no
				// match, row 0 is shown, but ActiveWeapon is left unchanged.
				if(selected == 0 && weapon.p_WeaponName == character.ActiveWeapon.p_WeaponName)
					selected = m_WeaponChoices.Count;
				m_WeaponChoices.Add(weapon);
				// Only a ranged weapon can fire (the F key in combat).
				comboBoxWeapon.Items.Add(weapon.p_Ranged ? weapon.p_WeaponName + " (ranged)" : weapon.p_WeaponName);
			}
			// This fires SelectedIndexChanged, which returns at once because m_Filling is still
			// true.
			comboBoxWeapon.SelectedIndex = selected;

			m_ArmorChoices.Clear();
			comboBoxArmor.Items.Clear();
			m_ArmorChoices.Add(new Armor());
			comboBoxArmor.Items.Add(((Armor)m_ArmorChoices[0]).p_ArmorName);
			selected = 0;
			foreach(Armor armor in character.CurrentInventory.m_MainArmorInventory)
			{
				// Same name match and first-match rule as for weapons.
				if(selected == 0 && armor.p_ArmorName == character.ActiveArmor.p_ArmorName)
					selected = m_ArmorChoices.Count;
				m_ArmorChoices.Add(armor);
				comboBoxArmor.Items.Add(armor.p_ArmorName);
			}
			comboBoxArmor.SelectedIndex = selected;
			// Cleared only after both SelectedIndex assignments, so neither refill equips
			// anything.
			m_Filling = false;
		}

		/// <summary>
		/// Takes one level-up point if there is one and the stat (stored value) is below the top.
		/// </summary>
		private bool SpendLevelUpPoint(Character character, int storedValue)
		{
			// The same limits as the enable rules in UpdateSheet, checked again here so a click
			// can never push a stat past the top or spend a point that is not there.
			if(character.p_LevelUpPoints <= 0 || storedValue + 1 >= m_MAX_VALUE)
				return false;
			character.p_LevelUpPoints = character.p_LevelUpPoints - 1;
			return true;
		}

		private void buttonStrUp_Click(object sender, System.EventArgs e)
		{
			Character character = ReturnCharacter();
			// The stat rises only after a point was taken; UpdateSheet runs either way to refresh
			// the labels and buttons.
			if(SpendLevelUpPoint(character, character.p_Strength))
				character.p_Strength = character.p_Strength + 1;
			UpdateSheet();
		}

		private void buttonDexUp_Click(object sender, System.EventArgs e)
		{
			Character character = ReturnCharacter();
			if(SpendLevelUpPoint(character, character.p_Dexterity))
				character.p_Dexterity = character.p_Dexterity + 1;
			UpdateSheet();
		}

		private void buttonIntelUp_Click(object sender, System.EventArgs e)
		{
			Character character = ReturnCharacter();
			if(SpendLevelUpPoint(character, character.p_Intelligence))
				character.p_Intelligence = character.p_Intelligence + 1;
			UpdateSheet();
		}

		private void buttonEndUp_Click(object sender, System.EventArgs e)
		{
			Character character = ReturnCharacter();
			if(SpendLevelUpPoint(character, character.p_Endurance))
				character.p_Endurance = character.p_Endurance + 1;
			UpdateSheet();
		}

		private void comboBoxWeapon_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(m_Filling)
				return;
			// The row index maps straight into m_WeaponChoices because both were filled in the
			// same order. Row 0 equips the blank Weapon made during the last refill.
			ReturnCharacter().ActiveWeapon = (Weapon)m_WeaponChoices[comboBoxWeapon.SelectedIndex];
		}

		private void comboBoxArmor_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(m_Filling)
				return;
			// Same row-to-object mapping as for weapons, using m_ArmorChoices.
			ReturnCharacter().ActiveArmor = (Armor)m_ArmorChoices[comboBoxArmor.SelectedIndex];
		}

		private void buttonPrevious_Click(object sender, System.EventArgs e)
		{
			int count = ((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty.Count;
			// Adding count before subtracting keeps the value non-negative, since % of a negative
			// number is negative in C#. With 4 members, index 0 becomes (0 + 4 - 1) % 4 = 3.
			m_CharacterIndex = (m_CharacterIndex + count - 1) % count;
			UpdateSheet();
		}

		private void buttonNext_Click(object sender, System.EventArgs e)
		{
			int count = ((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty.Count;
			// Wraps past the end: with 4 members, index 3 becomes (3 + 1) % 4 = 0.
			m_CharacterIndex = (m_CharacterIndex + 1) % count;
			UpdateSheet();
		}
	}
}

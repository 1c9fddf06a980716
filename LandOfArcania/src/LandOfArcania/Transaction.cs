using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace LandOfArcania
{
	/// <summary>
	/// Modal shop window. Buying moves merchant items into the chosen character's inventory, or
	/// sets party flags and spells. Selling returns inventory items for half price. Both update
	/// party gold here and on the world map.
	/// </summary>
	public class Transaction : System.Windows.Forms.Form
	{
		/// <summary>
		/// Foreground colours for the sextant row, spells on sale, and spells the party already
		/// knows.
		/// </summary>
		private System.Drawing.Color ColorSextant = Color.DarkBlue;
		private System.Drawing.Color ColorSpell = Color.DarkGoldenrod;
		private System.Drawing.Color ColorPartySpell = Color.Goldenrod;


		//declarations of this class/form
		private WorldMap worldmap;
		private int [] SelectedItemsToBuy;
		private NPC_INFO m_Merchant;
		private System.Windows.Forms.Label labelBasket;
		private System.Windows.Forms.Label labelMyWares;
		private System.Windows.Forms.Button buttonGoodBye;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label labelBuyer;
		private System.Windows.Forms.ComboBox comboBoxBuyer;
		private System.Windows.Forms.Label labelDescription;
		private System.Windows.Forms.Label labelYourGold;
		private System.Windows.Forms.Label labelPartyGold;
		private System.Windows.Forms.Button buttonPutInInventory;
		private System.Windows.Forms.Button buttonSellFromInventory;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ListView listViewYourInventory;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Transaction(NPC_INFO aMerchant, WorldMap worldMap)
		{
			// The flag stays set while the shop is open and is cleared only in
			// Transaction_Closing.
			Globals.AreYouInTransaction = true;
			worldmap = worldMap;
			worldmap.m_SoundEffects.PlayMidiFile("Sound/Music/Music2/Merchant.mp3");

			m_Merchant = aMerchant;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Must run after InitializeComponent, because it reads and wires the controls created
			// there.
			InitializeMyStuff();
			this.labelPartyGold.Text = ((PartyOfCharacters) Globals.g_CharacterParty[0]).p_PartyGold.ToString();

			// KeyPreview lets the form see Escape before the focused list or combo box handles it.
			this.KeyPreview = true;
			this.KeyDown += new KeyEventHandler(this.Transaction_KeyDown);
			this.listViewYourInventory.DoubleClick += new EventHandler(listViewYourInventory_DoubleClick);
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Transaction));
			this.labelBasket = new System.Windows.Forms.Label();
			this.labelMyWares = new System.Windows.Forms.Label();
			this.buttonGoodBye = new System.Windows.Forms.Button();
			this.labelDescription = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.labelBuyer = new System.Windows.Forms.Label();
			this.comboBoxBuyer = new System.Windows.Forms.ComboBox();
			this.buttonPutInInventory = new System.Windows.Forms.Button();
			this.labelYourGold = new System.Windows.Forms.Label();
			this.labelPartyGold = new System.Windows.Forms.Label();
			this.buttonSellFromInventory = new System.Windows.Forms.Button();
			this.listView1 = new System.Windows.Forms.ListView();
			this.listViewYourInventory = new System.Windows.Forms.ListView();
			this.SuspendLayout();
			// 
			// labelBasket
			// 
			this.labelBasket.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelBasket.Location = new System.Drawing.Point(232, 144);
			this.labelBasket.Name = "labelBasket";
			this.labelBasket.Size = new System.Drawing.Size(144, 23);
			this.labelBasket.TabIndex = 0;
			this.labelBasket.Text = "Your Inventory:";
			// 
			// labelMyWares
			// 
			this.labelMyWares.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelMyWares.Location = new System.Drawing.Point(16, 88);
			this.labelMyWares.Name = "labelMyWares";
			this.labelMyWares.TabIndex = 6;
			this.labelMyWares.Text = "My Wares:";
			// 
			// buttonGoodBye
			// 
			this.buttonGoodBye.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonGoodBye.BackgroundImage")));
			this.buttonGoodBye.Location = new System.Drawing.Point(368, 432);
			this.buttonGoodBye.Name = "buttonGoodBye";
			this.buttonGoodBye.Size = new System.Drawing.Size(80, 24);
			this.buttonGoodBye.TabIndex = 7;
			this.buttonGoodBye.Click += new System.EventHandler(this.buttonGoodBye_Click);
			// 
			// labelDescription
			// 
			this.labelDescription.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelDescription.Location = new System.Drawing.Point(16, 320);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(432, 104);
			this.labelDescription.TabIndex = 8;
			this.labelDescription.Text = "Description";
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.SystemColors.ControlDark;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(48, 8);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(360, 72);
			this.pictureBox1.TabIndex = 9;
			this.pictureBox1.TabStop = false;
			// 
			// labelBuyer
			// 
			this.labelBuyer.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelBuyer.Location = new System.Drawing.Point(232, 88);
			this.labelBuyer.Name = "labelBuyer";
			this.labelBuyer.TabIndex = 10;
			this.labelBuyer.Text = "Buyer:";
			// 
			// comboBoxBuyer
			// 
			this.comboBoxBuyer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxBuyer.Location = new System.Drawing.Point(232, 112);
			this.comboBoxBuyer.Name = "comboBoxBuyer";
			this.comboBoxBuyer.Size = new System.Drawing.Size(216, 21);
			this.comboBoxBuyer.TabIndex = 11;
			this.comboBoxBuyer.SelectedIndexChanged += new System.EventHandler(this.comboBoxBuyer_SelectedIndexChanged);
			// 
			// buttonPutInInventory
			// 
			this.buttonPutInInventory.Image = ((System.Drawing.Image)(resources.GetObject("buttonPutInInventory.Image")));
			this.buttonPutInInventory.Location = new System.Drawing.Point(184, 288);
			this.buttonPutInInventory.Name = "buttonPutInInventory";
			this.buttonPutInInventory.Size = new System.Drawing.Size(40, 24);
			this.buttonPutInInventory.TabIndex = 12;
			this.buttonPutInInventory.Click += new System.EventHandler(this.buttonPutInInventory_Click);
			// 
			// labelYourGold
			// 
			this.labelYourGold.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelYourGold.Location = new System.Drawing.Point(16, 432);
			this.labelYourGold.Name = "labelYourGold";
			this.labelYourGold.Size = new System.Drawing.Size(80, 23);
			this.labelYourGold.TabIndex = 13;
			this.labelYourGold.Text = "Your Gold:";
			// 
			// labelPartyGold
			// 
			this.labelPartyGold.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelPartyGold.ForeColor = System.Drawing.SystemColors.ControlText;
			this.labelPartyGold.Location = new System.Drawing.Point(104, 432);
			this.labelPartyGold.Name = "labelPartyGold";
			this.labelPartyGold.Size = new System.Drawing.Size(56, 23);
			this.labelPartyGold.TabIndex = 14;
			this.labelPartyGold.Text = "$$$$$$";
			// 
			// buttonSellFromInventory
			// 
			this.buttonSellFromInventory.Image = ((System.Drawing.Image)(resources.GetObject("buttonSellFromInventory.Image")));
			this.buttonSellFromInventory.Location = new System.Drawing.Point(408, 288);
			this.buttonSellFromInventory.Name = "buttonSellFromInventory";
			this.buttonSellFromInventory.Size = new System.Drawing.Size(40, 24);
			this.buttonSellFromInventory.TabIndex = 15;
			this.buttonSellFromInventory.Click += new System.EventHandler(this.buttonSellFromInventory_Click);
			this.buttonSellFromInventory.MouseEnter += new System.EventHandler(this.buttonSellFromInventory_MouseEnter);
			this.buttonSellFromInventory.MouseLeave += new System.EventHandler(this.buttonSellFromInventory_MouseLeave);
			// 
			// listView1
			// 
			this.listView1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.listView1.Location = new System.Drawing.Point(8, 112);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(216, 168);
			this.listView1.TabIndex = 16;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.ItemActivate += new System.EventHandler(this.listView1_ItemActivate);
			this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
			// 
			// listViewYourInventory
			// 
			this.listViewYourInventory.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.listViewYourInventory.Location = new System.Drawing.Point(232, 168);
			this.listViewYourInventory.Name = "listViewYourInventory";
			this.listViewYourInventory.Size = new System.Drawing.Size(216, 112);
			this.listViewYourInventory.TabIndex = 17;
			this.listViewYourInventory.View = System.Windows.Forms.View.Details;
			// 
			// Transaction
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(456, 473);
			this.Controls.Add(this.listViewYourInventory);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.buttonSellFromInventory);
			this.Controls.Add(this.labelPartyGold);
			this.Controls.Add(this.labelYourGold);
			this.Controls.Add(this.buttonPutInInventory);
			this.Controls.Add(this.comboBoxBuyer);
			this.Controls.Add(this.labelBuyer);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.labelDescription);
			this.Controls.Add(this.buttonGoodBye);
			this.Controls.Add(this.labelMyWares);
			this.Controls.Add(this.labelBasket);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Transaction";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Transaction";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Transaction_Closing);
			this.ResumeLayout(false);

		}
		#endregion

		//custom defined methods
		private void InitializeMyStuff()
		{
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;

			this.listViewYourInventory.SelectedIndexChanged += new EventHandler(this.listViewYourInventory_SelectedIndexChanged);


			// In Windows Forms, width -1 sizes the column to its longest item and -2 sizes it to
			// its header.
			this.listView1.Columns.Add("Item", -1, HorizontalAlignment.Left);
			this.listView1.Columns.Add("Price", -2, HorizontalAlignment.Right);
			string [] items_array = new string[m_Merchant.m_MerchantItems.Count];
			string [] prices_array = new string[m_Merchant.m_MerchantItems.Count];	
			for(int i = 0; i < m_Merchant.m_MerchantItems.Count; i++)
			{
				string m_ItemName = ((MerchantItem) m_Merchant.m_MerchantItems[i]).m_Name;
				items_array[i] = m_ItemName;
				int m_Price = ((MerchantItem) m_Merchant.m_MerchantItems[i]).m_Price;

				// A price of -1 means the merchant's price was never filled in. It is resolved
				// from the weapon or armour catalogue and written back into the MerchantItem, so
				// later opens and the sell prices in ReturnValueOfItemToSell use it. Any item
				// still at -1 that is not a weapon is looked up as armour.
				if(m_Price == -1)//not loaded yet.  That is, it is not save game.
				{
					if(Globals.IsWeapon(m_ItemName))
					{
						m_Price = Globals.ReturnWeaponFromString(m_ItemName).p_Value;
					}
					else
					{
						m_Price = Globals.ReturnArmorFromString(m_ItemName).p_Value;
					}
					((MerchantItem)m_Merchant.m_MerchantItems[i]).m_Price = m_Price;
				}
				prices_array[i] = m_Price.ToString();
				
				//add the item to the listview
				ListViewItem lvi = new ListViewItem(items_array[i]);
				lvi.SubItems.Add(prices_array[i]);
				this.listView1.Items.Add(lvi);
				
			}





			this.listViewYourInventory.Columns.Add("Item", -1, HorizontalAlignment.Left);
			this.listViewYourInventory.Columns.Add("Price", -2, HorizontalAlignment.Right);
			this.comboBoxBuyer.Items.Clear();
			foreach(Character tempC in ((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty)
			{
				this.comboBoxBuyer.Items.Add(tempC.p_Name);
			}
			// Setting SelectedIndex raises SelectedIndexChanged, which already fills the inventory
			// list once. The party must have at least one character, or this assignment throws.
			this.comboBoxBuyer.SelectedIndex = 0;



			this.buttonPutInInventory.MouseEnter += new EventHandler(this.buttonPutInBasket_MouseEnter);
			this.buttonPutInInventory.MouseLeave += new EventHandler(this.buttonPutInBasket_MouseLeave);
			// Fills the list again for the selected buyer. The mouse handlers must be attached
			// before the form is shown, not before this call.
			this.PopulateInventoryOfBuyer(this.comboBoxBuyer.SelectedItem.ToString());

			// With no rows there is nothing for the auto-sized columns to measure, so fixed widths
			// are set instead.
			if(this.listViewYourInventory.Items.Count == 0)
			{
				this.listViewYourInventory.Columns[0].Width = 150;
				this.listViewYourInventory.Columns[1].Width = 60;
			}

			// Sized to the number of merchant rows.
			SelectedItemsToBuy = new int[this.listView1.Items.Count];
			this.UpdateStrikeThrough();
		}

		private void comboBoxBuyer_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.PopulateInventoryOfBuyer(this.comboBoxBuyer.SelectedItem.ToString());
		}
		private void PopulateInventoryOfBuyer(string buyerName)
		{
			this.listViewYourInventory.Items.Clear();
			// If no character has this name, position 0 is used. If names repeat, the last match
			// wins. The same lookup is repeated in the buy and sell paths.
			int characterPosition = 0;
			for(int i = 0; i < ((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty.Count; i++)
			{
				if(((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[i]).p_Name.Equals(buyerName))
				{
					characterPosition = i;
				}
			}

			int m_Size = 0;
			int numWeapons = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[characterPosition]).CurrentInventory.m_MainWeaponInventory.Count;
			int numArmors = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[characterPosition]).CurrentInventory.m_MainArmorInventory.Count;
			m_Size = numWeapons + numArmors;
			
			string [] items_array = new string[m_Size];
			string [] prices_array = new string[m_Size];
			// Weapons are listed first, then armour. Rows are coloured by kind so
			// UpdateStrikeThrough-style colouring matches the merchant list.
			for(int i = 0; i < numWeapons; i++)
			{
				items_array[i] = ((Weapon)((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[characterPosition]).CurrentInventory.m_MainWeaponInventory[i]).p_WeaponName;
				prices_array[i] = (this.ReturnValueOfItemToSell(((Weapon)((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[characterPosition]).CurrentInventory.m_MainWeaponInventory[i]).p_WeaponName)).ToString();
				
				ListViewItem lvi = new ListViewItem(items_array[i]);
				lvi.ForeColor = Globals.ColorWeapon;
				lvi.SubItems.Add(prices_array[i]);
				this.listViewYourInventory.Items.Add(lvi);
			}
			for(int i = 0; i < numArmors; i++)
			{
				items_array[i] = ((Armor)((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[characterPosition]).CurrentInventory.m_MainArmorInventory[i]).p_ArmorName;
				prices_array[i] = (this.ReturnValueOfItemToSell(((Armor)((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[characterPosition]).CurrentInventory.m_MainArmorInventory[i]).p_ArmorName)).ToString();
				
				ListViewItem lvi = new ListViewItem(items_array[i]);
				lvi.ForeColor = Globals.ColorArmor;
				lvi.SubItems.Add(prices_array[i]);
				this.listViewYourInventory.Items.Add(lvi);
			}
		}

		private void buttonGoodBye_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult closes a form shown with ShowDialog, which raises Closing and
			// clears AreYouInTransaction.
			this.DialogResult = DialogResult.OK;
		}

		private void buttonPutInBasket_MouseEnter(object sender, EventArgs e)
		{
			this.labelDescription.Text = "Press this button to buy this item.";
		}
		private void buttonPutInBasket_MouseLeave(object sender, EventArgs e)
		{
			this.MouseLeaveButton();
		}
		private void buttonSellFromInventory_MouseEnter(object sender, EventArgs e)
		{
			this.labelDescription.Text = "Press this button to sell this item.";
		}
		private void buttonSellFromInventory_MouseLeave(object sender, EventArgs e)
		{
			this.MouseLeaveButton();
		}
		/// <summary>
		/// Restores the description of the current selection after the hover hint is shown. A
		/// selection in the merchant list takes precedence over one in the inventory list.
		/// </summary>
		private void MouseLeaveButton()
		{
			string description = "";
			if(this.listView1.SelectedIndices.Count == 0 && this.listViewYourInventory.SelectedIndices.Count == 0)
			{
				this.labelDescription.Text = "";
				return;
			}
			if(this.listView1.SelectedIndices.Count != 0)
			{
				ListViewItem tempLVI = this.listView1.SelectedItems[0];
				if(Globals.IsWeapon(tempLVI.Text))
				{
					Weapon tempWeapon = Globals.ReturnWeaponFromString(tempLVI.Text);
					description = tempWeapon.p_WeaponDescription; 
					description += "\nDamage: " + tempWeapon.p_NumOfDice.ToString() + "d" + tempWeapon.p_NumOfSides.ToString() + "+" + tempWeapon.p_DamageModifier.ToString();
					description += "\nPercent pierce damage: " + tempWeapon.p_PierceDamage.ToString();
					description += "\nPercent blunt damage: " + tempWeapon.p_BluntDamage.ToString();
					description += "\nPercent slash damage: " + tempWeapon.p_SlashDamage.ToString();
				}
				else if(Globals.IsArmor(tempLVI.Text))
				{
					Armor tempArmor = Globals.ReturnArmorFromString(tempLVI.Text);
					description = tempArmor.p_ArmorDescription; 
					description += "\nDefense Skill Modifier: " + tempArmor.p_ArmorDefenseSkillModifier.ToString();
					if(tempArmor.p_IsMainArmor)
					{
						description += "\nPercent pierce absorbtion: " + tempArmor.p_PercentPierceAbsorbtion.ToString();
						description += "\nPercent blunt absorbtion: " + tempArmor.p_PercentBluntAbsorbtion.ToString();
						description += "\nPercent slash absorbtion: " + tempArmor.p_PercentSlashAbsorbtion.ToString();
					}
				}
				else if(tempLVI.Text.Equals("Sextant"))
				{
					description = "A sextant is a powerful navigational instrument used to determine your latitude and longitude.";
					description += " Once you buy it, you will have a bird's eye view of where you are in the world.  It can only be used outdoors.";
				}
				else if(tempLVI.Text.Equals("Permafrost Foodbag"))
				{
					description = "This is a magical bag that keeps your rations fresh and cool at all times.";
					description += " Once you buy it, your rations will never spoil when you camp in the wilderness. ";
				}
				else
				{
					bool found = false;
					//It is not armor or a weapon...Not for certain, but assume it is a spell...
					string m_spellName = tempLVI.Text.Substring(6);
					foreach(MagicSpell spell in Globals.g_MagicSpellList )
					{
						if(m_spellName.Equals(spell.name))
						{
							found = true;
							description = spell.description;
							description += System.Environment.NewLine;
							description += "Level: " + spell.level.ToString();
							description += System.Environment.NewLine;
							description += "Cost: " + spell.cost.ToString() + " + 1d" + spell.costRandom.ToString() + " Magic Points";
							break;
						}
					}
					if(!found)
					{
						InitializeGame.Log("***Error: Transaction window.  Cannot determine if item is armor or weapon.");
					}
				}

				this.labelDescription.Text = description;
				this.UpdateStrikeThrough();
				return;
			}
			else //listViewYourInventory has the description info.
			{
				ListViewItem tempLVI = this.listViewYourInventory.SelectedItems[0];
				if(Globals.IsWeapon(tempLVI.Text))
				{
					Weapon tempWeapon = Globals.ReturnWeaponFromString(tempLVI.Text);
					description = tempWeapon.p_WeaponDescription; 
					description += "\nDamage: " + tempWeapon.p_NumOfDice.ToString() + "d" + tempWeapon.p_NumOfSides.ToString() + "+" + tempWeapon.p_DamageModifier.ToString();
					description += "\nPercent pierce damage: " + tempWeapon.p_PierceDamage.ToString();
					description += "\nPercent blunt damage: " + tempWeapon.p_BluntDamage.ToString();
					description += "\nPercent slash damage: " + tempWeapon.p_SlashDamage.ToString();
				}
				else if(Globals.IsArmor(tempLVI.Text))
				{
					Armor tempArmor = Globals.ReturnArmorFromString(tempLVI.Text);
					description = tempArmor.p_ArmorDescription; 
					description += "\nDefense Skill Modifier: " + tempArmor.p_ArmorDefenseSkillModifier.ToString();
					if(tempArmor.p_IsMainArmor)
					{
						description += "\nPercent pierce absorbtion: " + tempArmor.p_PercentPierceAbsorbtion.ToString();
						description += "\nPercent blunt absorbtion: " + tempArmor.p_PercentBluntAbsorbtion.ToString();
						description += "\nPercent slash absorbtion: " + tempArmor.p_PercentSlashAbsorbtion.ToString();
					}
				}
				else if(tempLVI.Text.Equals("Sextant"))
				{
					description = "A sextant is a powerful navigational instrument used to determine your latitude and longitude.";
					description += " Once you buy it, you will have a bird's eye view of where you are in the world.  It can only be used outdoors.";
				}
				else if(tempLVI.Text.Equals("Permafrost Foodbag"))
				{
					description = "This is a magical bag that keeps your rations fresh and cool at all times.";
					description += " Once you buy it, your rations will never spoil when you camp in the wilderness. ";
				}
				else
				{
					bool found = false;
					//It is not armor or a weapon...Not for certain, but assume it is a spell...
					string m_spellName = tempLVI.Text.Substring(6);
					foreach(MagicSpell spell in Globals.g_MagicSpellList )
					{
						if(m_spellName.Equals(spell.name))
						{
							found = true;
							description = spell.description;
							description += System.Environment.NewLine;
							description += "Level: " + spell.level.ToString();
							description += System.Environment.NewLine;
							description += "Cost: " + spell.cost.ToString() + " + 1d" + spell.costRandom.ToString() + " Magic Points";
							break;
						}
					}
					if(!found)
					{
						InitializeGame.Log("***Error: Transaction window.  Cannot determine if item is armor or weapon.");
					}
				}

				this.labelDescription.Text = description;
				this.UpdateStrikeThrough();
			}
		}

		private void buttonPutInInventory_Click(object sender, EventArgs e)
		{
			
			InitializeGame.Log("number of items to buy: " + this.listView1.SelectedIndices.Count);
			// An empty selection shows a prompt and buys nothing.
			if(this.listView1.SelectedIndices.Count == 0)
			{
				PopUp testPop = new PopUp("Please select something from my wares before clicking the buy button.",
					"Please select an item to purchase.",  false);
				testPop.ShowDialog();
				for(int i = 0; i < this.listView1.Items.Count; i ++)
				{
					this.listView1.Items[i].Selected = false;
				}
				return;
			}

			//Calculate the cost
			int totalCost = 0;
			for(int i = 0; i < this.listView1.Items.Count; i++)
			{
				if(this.listView1.Items[i].Selected)
				{
					InitializeGame.Log(this.listView1.Items[i].Text);
					// The second column holds the price as written by InitializeMyStuff, so its
					// text must stay a plain integer.
					totalCost += int.Parse(this.listView1.Items[i].SubItems[1].Text);
				}
			}

			//subtract the cost from Party gold.
			if(totalCost > int.Parse( this.labelPartyGold.Text ))
			{
				PopUp testPop = new PopUp("Hey!  This stuff ain't for free!  You don't have enough gold to buy this.",
					"Merchant",  false);
				testPop.ShowDialog();
				for(int i = 0; i < this.listView1.Items.Count; i ++)
				{
					this.listView1.Items[i].Selected = false;
				}
				return;
			}

			//check to see if only one Sextant was bought.
			for(int i = 0; i < this.listView1.Items.Count; i++)
			{
				if(this.listView1.Items[i].Selected)
				{
					if(((PartyOfCharacters) Globals.g_CharacterParty[0]).m_bSextant && this.listView1.Items[i].Text.Equals("Sextant"))
					{
						PopUp testPop = new PopUp("Your party already has a sextant and doesn't need another.", "Sextant already purchased.",  false);
						testPop.ShowDialog();
						return;
					}
					else if(((PartyOfCharacters) Globals.g_CharacterParty[0]).m_bPermaFrostFoodBag && this.listView1.Items[i].Text.Equals("Permafrost Foodbag"))
					{
						PopUp testPop = new PopUp("Your party already has a Permafrost Foodbag and doesn't need another.", "Permafrost Foodbag already purchased.",  false);
						testPop.ShowDialog();
						return;
					}
				}
			}

			//check to see if you already has some of the spells
			for(int i = 0; i < this.listView1.Items.Count; i++)
			{
				if(this.listView1.Items[i].Selected)
				{
					
					foreach(MagicSpell m in ((PartyOfCharacters)Globals.g_CharacterParty[0]).CurrentSpells)
					{
						// The same six-character skip as in the description code. Each selected
						// row is compared with every spell the party knows.
						string tempStr = this.listView1.Items[i].Text.Substring(Math.Min(6, this.listView1.Items[i].Text.Length));
						if(tempStr.Equals(m.name))
						{
							PopUp testPop = new PopUp("Your party already knows this spell and doesn't need to buy another.", "Spell already purchased.",  false);
							testPop.ShowDialog();
							return;
						}
					}
				}
			}


			((PartyOfCharacters) Globals.g_CharacterParty[0]).p_PartyGold -= totalCost;
			this.labelPartyGold.Text = ((PartyOfCharacters) Globals.g_CharacterParty[0]).p_PartyGold.ToString();

			//find out who the buyer is.
			
			int characterPosition = 0;
			for(int i = 0; i < ((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty.Count; i++)
			{
				if(((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[i]).p_Name.Equals(this.comboBoxBuyer.SelectedItem.ToString()))
				{
					characterPosition = i;
				}
			}
			
			for(int i = 0; i < this.listView1.Items.Count; i++)
			{
				if(this.listView1.Items[i].Selected)
				{
					if(Globals.IsWeapon(this.listView1.Items[i].Text))
					{
						((Character) ((PartyOfCharacters) Globals.g_CharacterParty[0]).CharacterParty[characterPosition]).CurrentInventory.AddWeaponToWeaponInventory
							(Globals.ReturnWeaponFromString(this.listView1.Items[i].Text));
					}
					else if(Globals.IsArmor(this.listView1.Items[i].Text))
					{
						((Character) ((PartyOfCharacters) Globals.g_CharacterParty[0]).CharacterParty[characterPosition]).CurrentInventory.AddArmorToArmorInventory
							(Globals.ReturnArmorFromString(this.listView1.Items[i].Text));
					}
					else if(this.listView1.Items[i].Text.Equals("Sextant"))
					{
						PopUp testPop = new PopUp("You have just bought a very powerful item.  You only have to buy one per party, but if somehow you lose it, you can re-buy it here.",
							"Powerful party item",  false);
						testPop.ShowDialog();
						((PartyOfCharacters) Globals.g_CharacterParty[0]).m_bSextant = true;
					}
					else if(this.listView1.Items[i].Text.Equals("Permafrost Foodbag"))
					{
						PopUp testPop = new PopUp("You have just bought a very powerful item.  You only have to buy one per party, but if somehow you lose it, you can re-buy it here.",
							"Powerful party item",  false);
						testPop.ShowDialog();
						((PartyOfCharacters) Globals.g_CharacterParty[0]).m_bPermaFrostFoodBag = true;
					}
					//if it is none of the above, the item must be a spell.
					else
					{
						foreach(MagicSpell m in Globals.g_MagicSpellList)
						{
							// A spell is added to CurrentSpells for every catalogue entry whose
							// name matches the trimmed row text.
							string tempStr = this.listView1.Items[i].Text.Substring(6);
							if(tempStr.Equals(m.name))
							{
								((PartyOfCharacters) Globals.g_CharacterParty[0]).CurrentSpells.Add(m);
							}
						}//End foreach(...) 
						InitializeGame.Log("***Error: Transaction window buying.  Cannot determine if item is armor or weapon.");
					}//End if
					// Rebuilds the buyer's inventory list after each bought item. This touches
					// only listViewYourInventory, so the merchant list selection driving this loop
					// stays intact.
					this.PopulateInventoryOfBuyer(this.comboBoxBuyer.SelectedItem.ToString());
				}//End if
			}//End For
			for(int i = 0; i < this.listView1.Items.Count; i ++)
			{
				this.listView1.Items[i].Selected = false;
			}

			this.UpdateGUIControlsofWorldMap();
			this.UpdateStrikeThrough();
		}//End buttonPutInInventory_Click


		private void listView1_SelectedIndexChanged(object sender, EventArgs e)
		{
			InitializeGame.Log("SELECTED INDEX CHANGED.");
			string description = "";
			if(((ListView) sender).SelectedItems.Count == 0)
			{
				return;
			}
			ListViewItem tempLVI = ((ListView) sender).SelectedItems[0];

			if(Globals.IsWeapon(tempLVI.Text))
			{
				Weapon tempWeapon = Globals.ReturnWeaponFromString(tempLVI.Text);
				description = tempWeapon.p_WeaponDescription; 
				description += "\nDamage: " + tempWeapon.p_NumOfDice.ToString() + "d" + tempWeapon.p_NumOfSides.ToString() + "+" + tempWeapon.p_DamageModifier.ToString();
				description += "\nPercent pierce damage: " + tempWeapon.p_PierceDamage.ToString();
				description += "\nPercent blunt damage: " + tempWeapon.p_BluntDamage.ToString();
				description += "\nPercent slash damage: " + tempWeapon.p_SlashDamage.ToString();
			}
			else if(Globals.IsArmor(tempLVI.Text))
			{
				Armor tempArmor = Globals.ReturnArmorFromString(tempLVI.Text);
				description = tempArmor.p_ArmorDescription; 
				description += "\nDefense Skill Modifier: " + tempArmor.p_ArmorDefenseSkillModifier.ToString();
				if(tempArmor.p_IsMainArmor)
				{
					description += "\nPercent pierce absorbtion: " + tempArmor.p_PercentPierceAbsorbtion.ToString();
					description += "\nPercent blunt absorbtion: " + tempArmor.p_PercentBluntAbsorbtion.ToString();
					description += "\nPercent slash absorbtion: " + tempArmor.p_PercentSlashAbsorbtion.ToString();
				}
			}
			else if(tempLVI.Text.Equals("Sextant"))
			{
				description = "A sextant is a powerful navigational instrument used to determine your latitude and longitude.";
				description += " Once you buy it, you will have a bird's eye view of where you are in the world.  It can only be used outdoors.";
			}
			else if(tempLVI.Text.Equals("Permafrost Foodbag"))
			{
				description = "This is a magical bag that keeps your rations fresh and cool at all times.";
				description += " Once you buy it, your rations will never spoil when you camp in the wilderness.";
			}
			else
			{
				bool found = false;
				//It is not armor or a weapon...Not for certain, but assume it is a spell...
				string m_spellName = tempLVI.Text.Substring(6);
				foreach(MagicSpell spell in Globals.g_MagicSpellList )
				{
					if(m_spellName.Equals(spell.name))
					{
						found = true;
						description = spell.description;
						description += System.Environment.NewLine;
						description += "Level: " + spell.level.ToString();
						description += System.Environment.NewLine;
						description += "Cost: " + spell.cost.ToString() + " + 1d" + spell.costRandom.ToString() + " Magic Points";
						break;
					}
				}
				if(!found)
				{
					InitializeGame.Log("***Error: Transaction window.  Cannot determine if item is armor or weapon.");
				}
			}

			this.labelDescription.Text = description;
			this.UpdateStrikeThrough();
		}

		private void listView1_ItemActivate(object sender, System.EventArgs e)
		{
			if(((ListView) sender).SelectedItems.Count == 0)
			{
				return;
			}

			// Activating a row buys every selected row, not just the activated one.
			this.buttonPutInInventory_Click(this, new System.EventArgs());
			this.UpdateStrikeThrough();
		}
		private void buttonSellFromInventory_Click(object sender, System.EventArgs e)
		{
			this.SellItemsFromInventory();
		}


		private void Transaction_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Escape) //close the shop
			{
				// Escape closes the shop the same way the good-bye button does.
				this.DialogResult = DialogResult.OK;
			}
		}
		private void UpdateGUIControlsofWorldMap()
		{
			worldmap.TimeLabel.Text = ArcaniaTime.ReturnDateTimeFormat(((PartyOfCharacters) Globals.g_CharacterParty[0]).m_TimeMinutes);
			worldmap.FoodLabel.Text = ((PartyOfCharacters)Globals.g_CharacterParty[0]).p_PartyFood.ToString();
			worldmap.GoldLabel.Text = ((PartyOfCharacters)Globals.g_CharacterParty[0]).p_PartyGold.ToString();
			
			// Indexes party members 0 to 3 directly, so the party must hold at least four
			// characters. ProgressBar.Value throws if a hit or magic point value falls outside the
			// bar's Minimum to Maximum range.
			worldmap.HealthProgressBar01.Value = (int)((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_CurrentHitPoints;
			worldmap.HealthProgressBar02.Value = (int)((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[1]).p_CurrentHitPoints;
			worldmap.HealthProgressBar03.Value = (int)((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[2]).p_CurrentHitPoints;
			worldmap.HealthProgressBar04.Value = (int)((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[3]).p_CurrentHitPoints;
			worldmap.MagicProgressBar01.Value = (int)((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_CurrentMagicPoints;
			worldmap.MagicProgressBar02.Value = (int)((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[1]).p_CurrentMagicPoints;
			worldmap.MagicProgressBar03.Value = (int)((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[2]).p_CurrentMagicPoints;
			worldmap.MagicProgressBar04.Value = (int)((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[3]).p_CurrentMagicPoints;


			// Update forces an immediate repaint of the world map controls while this modal window
			// is still open. GoldLabel gets no Update call.
			worldmap.TimeLabel.Update();
			worldmap.FoodLabel.Update();
			worldmap.HealthProgressBar01.Update();
			worldmap.HealthProgressBar02.Update();
			worldmap.HealthProgressBar03.Update();
			worldmap.HealthProgressBar04.Update();
			worldmap.MagicProgressBar01.Update();
			worldmap.MagicProgressBar02.Update();
			worldmap.MagicProgressBar03.Update();
			worldmap.MagicProgressBar04.Update();
		}
		private void UpdateStrikeThrough()
		{
			// Colours are assigned in order and later ones win. An item ends as weapon or armour
			// colour if it is one, otherwise known-spell colour, then spell colour, then sextant
			// colour.
			foreach(ListViewItem lvi in this.listView1.Items)
			{
				//check to see if sextant is to be used.
				if(lvi.Text.Equals("Sextant"))
				{
					lvi.ForeColor  = this.ColorSextant;
					if(((PartyOfCharacters) Globals.g_CharacterParty[0]).m_bSextant)
					{
						// The strikeout font is only ever set here, never cleared, so a
						// struck-through row stays struck through for the life of this window
						// and keeps the font it was given first.
						Font strikeThrough = lvi.Font.Strikeout ? lvi.Font : new Font("Microsoft Sans Serif", (float)8.25, FontStyle.Bold | FontStyle.Strikeout, GraphicsUnit.Point, ((System.Byte)(0)));
						lvi.Font = strikeThrough;
					}
				}
				foreach(MagicSpell m in Globals.g_MagicSpellList)
				{
					string tempStr = lvi.Text.Substring(Math.Min(6, lvi.Text.Length));
					if(tempStr.Equals(m.name))
					{
						lvi.ForeColor = this.ColorSpell;
					}
				}
				// Spells the party already knows are struck through and recoloured, which matches
				// the rule in the buy path that a known spell is refused.
				foreach(MagicSpell m in ((PartyOfCharacters)Globals.g_CharacterParty[0]).CurrentSpells)
				{
					string tempStr = lvi.Text.Substring(Math.Min(6, lvi.Text.Length));
					if(tempStr.Equals(m.name))
					{
						Font strikeThrough = lvi.Font.Strikeout ? lvi.Font : new Font("Microsoft Sans Serif", (float)8.25, FontStyle.Bold | FontStyle.Strikeout, GraphicsUnit.Point, ((System.Byte)(0)));
						lvi.Font = strikeThrough;
						lvi.ForeColor = this.ColorPartySpell;
					}
				}
				if(Globals.IsWeapon(lvi.Text))
				{
					lvi.ForeColor = Globals.ColorWeapon;
				}
				if(Globals.IsArmor(lvi.Text))
				{
					lvi.ForeColor = Globals.ColorArmor;
				}
			}
		}
		private void SellItemsFromInventory()
		{
			int amount = 0;
			if(this.listViewYourInventory.SelectedIndices.Count == 0)
			{
				PopUp testPop = new PopUp("Please select something from your inventory before clicking the sell button.",
					"Please select an item to sell.",  false);
				testPop.ShowDialog();
				for(int i = 0; i < this.listViewYourInventory.Items.Count; i ++)
				{
					this.listViewYourInventory.Items[i].Selected = false;
				}
				return;
			}

			int characterPosition = 0;
			for(int i = 0; i < ((PartyOfCharacters) Globals.g_CharacterParty[0]).CharacterParty.Count; i++)
			{
				if(((Character)((PartyOfCharacters) Globals.g_CharacterParty[0]).CharacterParty[i]).p_Name.Equals(this.comboBoxBuyer.SelectedItem.ToString()))
				{
					characterPosition = i;
				}
			}
			for(int i = 0; i < this.listViewYourInventory.Items.Count; i++)
			{
				if(this.listViewYourInventory.Items[i].Selected)
				{
					string m_ItemName = this.listViewYourInventory.Items[i].Text;
					InitializeGame.Log("You've selected: " + m_ItemName + " to sell.");
					amount += this.ReturnValueOfItemToSell(m_ItemName);

					
					// Anything that is not armour is dropped as a weapon, matching the two kinds
					// listed by PopulateInventoryOfBuyer. Items are dropped by name, one per
					// selected row.
					if(Globals.IsArmor(m_ItemName))
					{
						((Character)((PartyOfCharacters) 
							Globals.g_CharacterParty[0]).CharacterParty[characterPosition]).CurrentInventory.DropArmorFromArmorInventory(m_ItemName);
					}
					else
					{
						((Character)((PartyOfCharacters) 
							Globals.g_CharacterParty[0]).CharacterParty[characterPosition]).CurrentInventory.DropWeaponFromWeaponInventory(m_ItemName);
					}
				}
			}

			((PartyOfCharacters) Globals.g_CharacterParty[0]).p_PartyGold += amount;
			this.labelPartyGold.Text = ((PartyOfCharacters) Globals.g_CharacterParty[0]).p_PartyGold.ToString();
			this.PopulateInventoryOfBuyer(this.comboBoxBuyer.SelectedItem.ToString());
			this.UpdateGUIControlsofWorldMap();
		}
		
		private void listViewYourInventory_SelectedIndexChanged(object sender, EventArgs e)
		{
			string lviItemName = "foo";
			// With multiple rows selected, the last selected row's name is used.
			for(int i = 0; i < this.listViewYourInventory.Items.Count; i++)
			{
				if(this.listViewYourInventory.Items[i].Selected)
				{
					lviItemName = this.listViewYourInventory.Items[i].Text;
				}
			}
			string description = "";
			if(Globals.IsArmor(lviItemName))
			{
				Armor tempArmor = Globals.ReturnArmorFromString(lviItemName);
				description = tempArmor.p_ArmorDescription; 
				description += "\nDefense Skill Modifier: " + tempArmor.p_ArmorDefenseSkillModifier.ToString();
				if(tempArmor.p_IsMainArmor)
				{
					description += "\nPercent pierce absorbtion: " + tempArmor.p_PercentPierceAbsorbtion.ToString();
					description += "\nPercent blunt absorbtion: " + tempArmor.p_PercentBluntAbsorbtion.ToString();
					description += "\nPercent slash absorbtion: " + tempArmor.p_PercentSlashAbsorbtion.ToString();
				}
			}
			else if(Globals.IsWeapon(lviItemName))
			{
				Weapon tempWeapon = Globals.ReturnWeaponFromString(lviItemName);
				description = tempWeapon.p_WeaponDescription; 
				description += "\nDamage: " + tempWeapon.p_NumOfDice.ToString() + "d" + tempWeapon.p_NumOfSides.ToString() + "+" + tempWeapon.p_DamageModifier.ToString();
				description += "\nPercent pierce damage: " + tempWeapon.p_PierceDamage.ToString();
				description += "\nPercent blunt damage: " + tempWeapon.p_BluntDamage.ToString();
				description += "\nPercent slash damage: " + tempWeapon.p_SlashDamage.ToString();
			}
			else
			{
				description = "Unknown weapon or armor.";
			}
			this.labelDescription.Text = description;
		}

		private void listViewYourInventory_DoubleClick(object sender, EventArgs e)
		{
			this.SellItemsFromInventory();
		}

		private int ReturnValueOfItemToSell(string itemName)
		{
			int value = 0;
			bool found = false;
			bool isWeapon = Globals.IsWeapon(itemName);

			
			for(int i = 0; i < this.m_Merchant.m_MerchantItems.Count; i++)
			{
				if(((MerchantItem) this.m_Merchant.m_MerchantItems[i]).m_Name.Equals(itemName))
				{
					found = true;
					// Sell price is half the merchant's listed price, using integer division. For
					// example, a price of 25 sells for 12 and a price of 1 sells for 0. If several
					// merchant entries share the name, the last one wins.
					value = ((MerchantItem)this.m_Merchant.m_MerchantItems[i]).m_Price / 2;
				}
			}
			// Items this merchant does not stock fall back to half the catalogue p_Value. Anything
			// that is not a weapon is looked up as armour.
			if(!found)
			{
				if(isWeapon)
				{
					value = Globals.ReturnWeaponFromString(itemName).p_Value / 2;
				}
				else
				{
					value = Globals.ReturnArmorFromString(itemName).p_Value / 2;
				}
			}
			return value;
		}


		private void Transaction_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			Globals.AreYouInTransaction = false;		
		}
		
		
	}//End public class Transaction : System.Windows.Forms.Form
}//End namespace LandOfArcania

/*
 * Runs the modal spell picker. It reads the first party entry's spell list and shows a Level 1–5
 * row plus five spell slots for the chosen level. Only spells usable in the current context
 * (combat or world map) can be selected. Each spell is identified as level * 10 + slot, so level
 * 3, slot 2 is 32. Choosing and casting writes that number to Globals.SpellID and to a static
 * per-context memory. The next time the form is built, it reads that memory back to preselect the
 * same spell. Level and spell changes can come from the mouse or from the keys 1–5 and A–E, and
 * both paths go through the CheckedChanged handlers.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using LOA;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace LandOfArcania
{
	/// <summary>
	/// Summary description for CastSpell.
	/// </summary>
	public class CastSpell : System.Windows.Forms.Form
	{
		/// <summary>
		/// Currently selected spell level (1–5). It is set by radioButtonLevel_CheckedChanged and
		/// filters which spells that handler and the description lookup consider.
		/// </summary>
		private int Level;
		/// <summary>
		/// Currently selected slot (1–5) within Level. If no spell radio is checked, it keeps its
		/// previous value.
		/// </summary>
		private int Spell;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton radioButtonLevel1;
		private System.Windows.Forms.RadioButton radioButtonLevel2;
		private System.Windows.Forms.RadioButton radioButtonLevel3;
		private System.Windows.Forms.RadioButton radioButtonLevel4;
		private System.Windows.Forms.RadioButton radioButtonLevel5;
		private System.Windows.Forms.RadioButton radioButtonSpell3;
		private System.Windows.Forms.RadioButton radioButtonSpell2;
		private System.Windows.Forms.RadioButton radioButtonSpell1;
		private System.Windows.Forms.RadioButton radioButtonSpell5;
		private System.Windows.Forms.RadioButton radioButtonSpell4;
		private System.Windows.Forms.Label labelSpellDescription;
        private System.Windows.Forms.Button buttonCastSpell;
		private System.Windows.Forms.Button buttonQuit;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Last spell cast outside combat, encoded as level * 10 + slot. -11 means nothing is
        /// recorded. The field is static, so the value outlives each dialog instance.
        /// </summary>
        public static int m_LastSpellCast_WorldMap = -11;
        /// <summary>
        /// Same encoding and -11 sentinel as the world-map memory, but written only when a spell is
        /// cast in combat.
        /// </summary>
        public static int m_LastSpellCast_Combat = -11;

		public CastSpell()
		{
			InitializeComponent();
			// Applied after InitializeComponent so it replaces whatever border style the designer
			// set.
			FormBorderStyle = FormBorderStyle.FixedToolWindow;

			//initialize the form to the level1
			radioButtonLevel1.Checked = true;
			Level = 1;
			((RadioButton)groupBox1.Controls[0]).Checked = true;
			// All level buttons start disabled. The loop below re-enables only the levels at which
			// the party holds at least one spell.
			radioButtonLevel1.Enabled = false;
			radioButtonLevel2.Enabled = false;
			radioButtonLevel3.Enabled = false;
			radioButtonLevel4.Enabled = false;
			radioButtonLevel5.Enabled = false;
			radioButtonLevel1.Checked = false;
			radioButtonLevel2.Checked = false;
			radioButtonLevel3.Checked = false;
			radioButtonLevel4.Checked = false;
			radioButtonLevel5.Checked = false;
			radioButtonSpell1.Checked = false;
			radioButtonSpell2.Checked = false;
			radioButtonSpell3.Checked = false;
			radioButtonSpell4.Checked = false;
			radioButtonSpell5.Checked = false;
            ((PartyOfCharacters)Globals.g_CharacterParty[0]).CurrentSpells.Sort(new MagicSpell.SortByLowest());

			// Zero means no preselection. If nothing below assigns these, neither switch at the
			// end checks a button.
			int recentlevel = 0;
			int recentspell = 0;
			//check to see if they have any spells
            if (((PartyOfCharacters)Globals.g_CharacterParty[0]).CurrentSpells.Count == 0)
			{
				//player does not have any spells
				buttonCastSpell.Enabled = false;
				// The path is relative, so it resolves against the process's current working
				// directory.
				buttonCastSpell.Image = Image.FromFile("Bitmaps/m_CastSpell_Disable.bmp");
			}
			else
			{
                foreach (MagicSpell spell in ((PartyOfCharacters)Globals.g_CharacterParty[0]).CurrentSpells)
				{
					// Spell levels outside 1–5 match no case and enable nothing.
					switch (spell.level)
					{
						case 1:
							radioButtonLevel1.Enabled = true;
							break;

						case 2:
							radioButtonLevel2.Enabled = true;
							break;

						case 3:
							radioButtonLevel3.Enabled = true;
							break;

						case 4:
							radioButtonLevel4.Enabled = true;
							break;
						
						case 5:
							radioButtonLevel5.Enabled = true;
							break;
					}
				}

				//now i need to find the most recent spell cast by either combat or worldmap
                if (WorldMap.m_AreYouInCombat)
                {
                    // The stored value is split into its decimal digits: 32 gives level 3 and slot
                    // 2.
                    if (m_LastSpellCast_Combat != -11)
                    {
                        try
                        {
                            recentlevel = int.Parse(m_LastSpellCast_Combat.ToString()[0].ToString());
                            recentspell = int.Parse(m_LastSpellCast_Combat.ToString()[1].ToString());
                        }
                        catch
                        {
                            InitializeGame.LogRelease("*********************************************************");
                            // A stored value with fewer than two digits makes the character index
                            // throw, which lands here. Both memories are reset to -11, so the
                            // fallback block below then chooses a spell instead.
                            InitializeGame.LogRelease("***Trapped an Error in CastSpell. m_AreYouInCombat = true: CastSpell.m_LastSpellCast_Combat=" + m_LastSpellCast_Combat.ToString());
                            InitializeGame.LogRelease("*********************************************************");

                            //I need to reset variables andcheck variables
                            m_LastSpellCast_Combat = -11;
                            m_LastSpellCast_WorldMap = -11;
                        }
                    }
                }
                else
                {
                    if (m_LastSpellCast_WorldMap != -11)
                    {
                        try
                        {
                            recentlevel = int.Parse(m_LastSpellCast_WorldMap.ToString()[0].ToString());
                            recentspell = int.Parse(m_LastSpellCast_WorldMap.ToString()[1].ToString());
                        }
                        catch
                        {
                            InitializeGame.LogRelease("*********************************************************");
                            InitializeGame.LogRelease("***Trapped an Error in CastSpell. m_AreYouInCombat = false: CastSpell.m_LastSpellCast_WorldMap=" + m_LastSpellCast_WorldMap.ToString());
                            InitializeGame.LogRelease("*********************************************************");

                            //I need to reset variables andcheck variables
                            m_LastSpellCast_Combat = -11;
                            m_LastSpellCast_WorldMap = -11;
                        }
                    }
                }

				//now we see if we are in combat and the worldmap was the last spell cast
                if (m_LastSpellCast_Combat == -11 && WorldMap.m_AreYouInCombat)
				{
					//There was no previous cast spell in combat
                    foreach (MagicSpell spell in ((PartyOfCharacters)Globals.g_CharacterParty[0]).CurrentSpells)
					{
						if (WorldMap.m_AreYouInCombat) //you are in combat
						{
							if(spell.combatOnly)
							{
								recentlevel = spell.level;
								recentspell = spell.ID;
								break;
							}
						}
						else //you are not in combat
						{
							if (spell.worldMapOnly)
							{
								recentlevel = spell.level;
								recentspell = spell.ID;
								break;
							}
						}
					}
				}
                // With no world-map memory, the first spell in sorted order flagged worldMapOnly
                // becomes the preselection.
                if (m_LastSpellCast_WorldMap == -11 && !WorldMap.m_AreYouInCombat)
				{
					//There was no spell cast on the worldmap
                    foreach (MagicSpell spell in ((PartyOfCharacters)Globals.g_CharacterParty[0]).CurrentSpells)
					{
						if (WorldMap.m_AreYouInCombat)
						{
							if(spell.combatOnly)
							{
								recentlevel = spell.level;
								recentspell = spell.ID;
								break;
							}
						}
						else
						{
							if (spell.worldMapOnly)
							{
								recentlevel = spell.level;
								recentspell = spell.ID;
								break;
							}
						}
					}
				}

				//Just Display the most recent cast spell.
				switch (recentlevel)
				{
					case 1:
						radioButtonLevel1.Checked = true;
						break;

					case 2:
						radioButtonLevel2.Checked = true;
						break;

					case 3:
						radioButtonLevel3.Checked = true;
						break;

					case 4:
						radioButtonLevel4.Checked = true;
						break;

					case 5:
						radioButtonLevel5.Checked = true;
						break;
				}	
			
				// Checking a slot raises radioButtonSpell_CheckedChanged, which fills in the
				// description for Level and this slot.
				switch (recentspell)
				{
					case 1:
						radioButtonSpell1.Checked = true;
						break;

					case 2:
						radioButtonSpell2.Checked = true;
						break;

					case 3:
						radioButtonSpell3.Checked = true;
						break;

					case 4:
						radioButtonSpell4.Checked = true;
						break;

					case 5:
						radioButtonSpell5.Checked = true;
						break;
				}	
			}

			//allows the form to detect key presses
			buttonCastSpell.Focus();
			// KeyPreview lets the form's KeyDown handler see Escape before the focused control
			// does.
			this.KeyPreview=true;
			this.KeyDown += new KeyEventHandler(CastSpell_KeyDown);
		}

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

		/// <summary>
		/// Designer-built layout. The five level buttons are direct children of the form, so they
		/// form one mutually exclusive group. The spell buttons sit inside groupBox1 and form a
		/// second group, with radioButtonSpell1 at index 0 because it is added first. Every radio
		/// button's KeyUp, and the cast button's KeyDown, go to AllButtons_KeyUp.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CastSpell));
            this.radioButtonLevel1 = new System.Windows.Forms.RadioButton();
            this.radioButtonLevel2 = new System.Windows.Forms.RadioButton();
            this.radioButtonLevel3 = new System.Windows.Forms.RadioButton();
            this.radioButtonLevel4 = new System.Windows.Forms.RadioButton();
            this.radioButtonLevel5 = new System.Windows.Forms.RadioButton();
            this.labelSpellDescription = new System.Windows.Forms.Label();
            this.buttonCastSpell = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButtonSpell1 = new System.Windows.Forms.RadioButton();
            this.radioButtonSpell2 = new System.Windows.Forms.RadioButton();
            this.radioButtonSpell3 = new System.Windows.Forms.RadioButton();
            this.radioButtonSpell4 = new System.Windows.Forms.RadioButton();
            this.radioButtonSpell5 = new System.Windows.Forms.RadioButton();
            this.buttonQuit = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // radioButtonLevel1
            // 
            this.radioButtonLevel1.Location = new System.Drawing.Point(8, 16);
            this.radioButtonLevel1.Name = "radioButtonLevel1";
            this.radioButtonLevel1.Size = new System.Drawing.Size(64, 16);
            this.radioButtonLevel1.TabIndex = 0;
            this.radioButtonLevel1.Text = "Level 1";
            this.radioButtonLevel1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.AllButtons_KeyUp);
            this.radioButtonLevel1.CheckedChanged += new System.EventHandler(this.radioButtonLevel_CheckedChanged);
            // 
            // radioButtonLevel2
            // 
            this.radioButtonLevel2.Location = new System.Drawing.Point(72, 16);
            this.radioButtonLevel2.Name = "radioButtonLevel2";
            this.radioButtonLevel2.Size = new System.Drawing.Size(64, 16);
            this.radioButtonLevel2.TabIndex = 1;
            this.radioButtonLevel2.Text = "Level 2";
            this.radioButtonLevel2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.AllButtons_KeyUp);
            this.radioButtonLevel2.CheckedChanged += new System.EventHandler(this.radioButtonLevel_CheckedChanged);
            // 
            // radioButtonLevel3
            // 
            this.radioButtonLevel3.Location = new System.Drawing.Point(136, 16);
            this.radioButtonLevel3.Name = "radioButtonLevel3";
            this.radioButtonLevel3.Size = new System.Drawing.Size(64, 16);
            this.radioButtonLevel3.TabIndex = 2;
            this.radioButtonLevel3.Text = "Level 3";
            this.radioButtonLevel3.KeyUp += new System.Windows.Forms.KeyEventHandler(this.AllButtons_KeyUp);
            this.radioButtonLevel3.CheckedChanged += new System.EventHandler(this.radioButtonLevel_CheckedChanged);
            // 
            // radioButtonLevel4
            // 
            this.radioButtonLevel4.Location = new System.Drawing.Point(200, 16);
            this.radioButtonLevel4.Name = "radioButtonLevel4";
            this.radioButtonLevel4.Size = new System.Drawing.Size(64, 16);
            this.radioButtonLevel4.TabIndex = 3;
            this.radioButtonLevel4.Text = "Level 4";
            this.radioButtonLevel4.KeyUp += new System.Windows.Forms.KeyEventHandler(this.AllButtons_KeyUp);
            this.radioButtonLevel4.CheckedChanged += new System.EventHandler(this.radioButtonLevel_CheckedChanged);
            // 
            // radioButtonLevel5
            // 
            this.radioButtonLevel5.Location = new System.Drawing.Point(264, 16);
            this.radioButtonLevel5.Name = "radioButtonLevel5";
            this.radioButtonLevel5.Size = new System.Drawing.Size(64, 16);
            this.radioButtonLevel5.TabIndex = 4;
            this.radioButtonLevel5.Text = "Level 5";
            this.radioButtonLevel5.KeyUp += new System.Windows.Forms.KeyEventHandler(this.AllButtons_KeyUp);
            this.radioButtonLevel5.CheckedChanged += new System.EventHandler(this.radioButtonLevel_CheckedChanged);
            // 
            // labelSpellDescription
            // 
            this.labelSpellDescription.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelSpellDescription.Location = new System.Drawing.Point(184, 48);
            this.labelSpellDescription.Name = "labelSpellDescription";
            this.labelSpellDescription.Size = new System.Drawing.Size(184, 144);
            this.labelSpellDescription.TabIndex = 5;
            this.labelSpellDescription.Text = "Spell Description";
            // 
            // buttonCastSpell
            // 
            this.buttonCastSpell.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonCastSpell.BackgroundImage")));
            this.buttonCastSpell.Location = new System.Drawing.Point(272, 200);
            this.buttonCastSpell.Name = "buttonCastSpell";
            this.buttonCastSpell.Size = new System.Drawing.Size(96, 24);
            this.buttonCastSpell.TabIndex = 0;
            this.buttonCastSpell.Click += new System.EventHandler(this.buttonCastSpell_Click);
            this.buttonCastSpell.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AllButtons_KeyUp);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButtonSpell1);
            this.groupBox1.Controls.Add(this.radioButtonSpell2);
            this.groupBox1.Controls.Add(this.radioButtonSpell3);
            this.groupBox1.Controls.Add(this.radioButtonSpell4);
            this.groupBox1.Controls.Add(this.radioButtonSpell5);
            this.groupBox1.Location = new System.Drawing.Point(8, 48);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(168, 144);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Spell List";
            // 
            // radioButtonSpell1
            // 
            this.radioButtonSpell1.Location = new System.Drawing.Point(16, 24);
            this.radioButtonSpell1.Name = "radioButtonSpell1";
            this.radioButtonSpell1.Size = new System.Drawing.Size(144, 16);
            this.radioButtonSpell1.TabIndex = 0;
            this.radioButtonSpell1.Text = "radioButton6";
            this.radioButtonSpell1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.AllButtons_KeyUp);
            this.radioButtonSpell1.CheckedChanged += new System.EventHandler(this.radioButtonSpell_CheckedChanged);
            // 
            // radioButtonSpell2
            // 
            this.radioButtonSpell2.Location = new System.Drawing.Point(16, 48);
            this.radioButtonSpell2.Name = "radioButtonSpell2";
            this.radioButtonSpell2.Size = new System.Drawing.Size(144, 16);
            this.radioButtonSpell2.TabIndex = 1;
            this.radioButtonSpell2.Text = "radioButton7";
            this.radioButtonSpell2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.AllButtons_KeyUp);
            this.radioButtonSpell2.CheckedChanged += new System.EventHandler(this.radioButtonSpell_CheckedChanged);
            // 
            // radioButtonSpell3
            // 
            this.radioButtonSpell3.Location = new System.Drawing.Point(16, 72);
            this.radioButtonSpell3.Name = "radioButtonSpell3";
            this.radioButtonSpell3.Size = new System.Drawing.Size(144, 16);
            this.radioButtonSpell3.TabIndex = 2;
            this.radioButtonSpell3.Text = "radioButton8";
            this.radioButtonSpell3.KeyUp += new System.Windows.Forms.KeyEventHandler(this.AllButtons_KeyUp);
            this.radioButtonSpell3.CheckedChanged += new System.EventHandler(this.radioButtonSpell_CheckedChanged);
            // 
            // radioButtonSpell4
            // 
            this.radioButtonSpell4.Location = new System.Drawing.Point(16, 96);
            this.radioButtonSpell4.Name = "radioButtonSpell4";
            this.radioButtonSpell4.Size = new System.Drawing.Size(144, 16);
            this.radioButtonSpell4.TabIndex = 3;
            this.radioButtonSpell4.Text = "radioButton9";
            this.radioButtonSpell4.KeyUp += new System.Windows.Forms.KeyEventHandler(this.AllButtons_KeyUp);
            this.radioButtonSpell4.CheckedChanged += new System.EventHandler(this.radioButtonSpell_CheckedChanged);
            // 
            // radioButtonSpell5
            // 
            this.radioButtonSpell5.Location = new System.Drawing.Point(16, 120);
            this.radioButtonSpell5.Name = "radioButtonSpell5";
            this.radioButtonSpell5.Size = new System.Drawing.Size(144, 16);
            this.radioButtonSpell5.TabIndex = 4;
            this.radioButtonSpell5.Text = "radioButton1";
            this.radioButtonSpell5.KeyUp += new System.Windows.Forms.KeyEventHandler(this.AllButtons_KeyUp);
            this.radioButtonSpell5.CheckedChanged += new System.EventHandler(this.radioButtonSpell_CheckedChanged);
            // 
            // buttonQuit
            // 
            this.buttonQuit.BackColor = System.Drawing.Color.LightGray;
            this.buttonQuit.Image = ((System.Drawing.Image)(resources.GetObject("buttonQuit.Image")));
            this.buttonQuit.Location = new System.Drawing.Point(184, 200);
            this.buttonQuit.Name = "buttonQuit";
            this.buttonQuit.Size = new System.Drawing.Size(80, 24);
            this.buttonQuit.TabIndex = 8;
            this.buttonQuit.Click += new System.EventHandler(this.buttonQuit_Click);
            // 
            // CastSpell
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 13);
            this.ClientSize = new System.Drawing.Size(384, 238);
            this.Controls.Add(this.buttonQuit);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonCastSpell);
            this.Controls.Add(this.labelSpellDescription);
            this.Controls.Add(this.radioButtonLevel5);
            this.Controls.Add(this.radioButtonLevel4);
            this.Controls.Add(this.radioButtonLevel3);
            this.Controls.Add(this.radioButtonLevel2);
            this.Controls.Add(this.radioButtonLevel1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(392, 272);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(392, 272);
            this.Name = "CastSpell";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select a Spell to Cast...";
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

		//******************************************
		//Level has been changed
		//******************************************
		private void radioButtonLevel_CheckedChanged(object sender, System.EventArgs e)
		{
			//Determine what level was set
			if (radioButtonLevel1.Checked)	//level 1
			{
				// This handler fires for the button being unchecked as well as the one being
				// checked. The if-chain reads whichever is checked now, so both calls agree.
				Level = 1;
			}
			else if (radioButtonLevel2.Checked) 	// Level 2
			{
				Level = 2;
			}
			else if (radioButtonLevel3.Checked)	// Level 3
			{
				Level = 3;
			}
			else if (radioButtonLevel4.Checked) 	// Level 4
			{
				Level = 4;
			}
			else if (radioButtonLevel5.Checked) 	// Level 5
			{
				Level = 5;
			}

			// The old slot selection is cleared before the list is rebuilt, so a slot from the
			// previous level does not stay checked.
			radioButtonSpell1.Checked = false;
			radioButtonSpell2.Checked = false;
			radioButtonSpell3.Checked = false;
			radioButtonSpell4.Checked = false;
			radioButtonSpell5.Checked = false;

			int i;
			// Every slot is hidden and disabled first. Only slots that match a spell at this level
			// are shown again below.
			for (i = 0; i < groupBox1.Controls.Count; i++)
			{
				groupBox1.Controls[i].Enabled = false;
				groupBox1.Controls[i].Visible = false;
			}

			bool cast;
            foreach (MagicSpell spell in ((PartyOfCharacters)Globals.g_CharacterParty[0]).CurrentSpells)
			{
				cast = false;
				// A matching spell's slot always becomes visible with its name. It is enabled and
				// checked only if the spell is allowed in the current context. When several are
				// allowed, each later one unchecks the earlier one, so the last in list order
				// stays selected.
				if (spell.level == Level)
				{
					if (WorldMap.m_AreYouInCombat) //you need to check to see if we can cast it in combat or not
					{
						if (spell.combatOnly)
						{
							cast = true;
						}
					}
					else
					{
						if (spell.worldMapOnly)
						{
							cast = true;
						}
					}

					switch(spell.ID)
					{
						
						case 1: //spell 1
							radioButtonSpell1.Visible = true;
							radioButtonSpell1.Text = spell.name;
							if (cast)
							{
								radioButtonSpell1.Enabled = true;
								radioButtonSpell1.Checked = true;
							}
							break;

						case 2:
							radioButtonSpell2.Visible = true;
							radioButtonSpell2.Text = spell.name;
							if (cast)
							{
								radioButtonSpell2.Enabled = true;
								radioButtonSpell2.Checked = true;
							}
							break;

						case 3:
							radioButtonSpell3.Visible = true;
							radioButtonSpell3.Text = spell.name;
							if (cast)
							{
								radioButtonSpell3.Enabled = true;
								radioButtonSpell3.Checked = true;
							}
							break;

						case 4:
							radioButtonSpell4.Visible = true;
							radioButtonSpell4.Text = spell.name;
							if (cast)
							{
								radioButtonSpell4.Enabled = true;
								radioButtonSpell4.Checked = true;
							}
							break;

						case 5:
							radioButtonSpell5.Visible = true;
							radioButtonSpell5.Text = spell.name;
							if (cast)
							{
								radioButtonSpell5.Enabled = true;
								radioButtonSpell5.Checked = true;
							}
							break;

						default:
							// IDs outside 1–5 have no slot to display, so they are only logged.
							InitializeGame.Log("***Error: Unknown Spell ID: " + spell.name);
							break;
					}
				}
			}
		}

		//************************************************
		// Spell Check has been changed
		//************************************************
		private void radioButtonSpell_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioButtonSpell1.Checked) //Spell 1
			{
				Spell = 1;
			}
			else if (radioButtonSpell2.Checked)	//spell 2
			{
				Spell = 2;
			}
			else if (radioButtonSpell3.Checked) //spell 3
			{
				Spell = 3;
			}
			else if (radioButtonSpell4.Checked)	//spell 4
			{
				Spell = 4;
			}
			else if (radioButtonSpell5.Checked)	//spell 5
			{
				Spell = 5;
			}
			 
			//Display Spell Description
            foreach (MagicSpell spell in ((PartyOfCharacters)Globals.g_CharacterParty[0]).CurrentSpells)
			{
				// The description shown is for the spell whose level and ID both equal the current
				// Level and Spell.
				if (spell.level == Level)
				{
					if (spell.ID == Spell)
					{
						DisplaySpellDiscrtiption(spell);
					}
				}
			}
		}

		//*************************************************
		// Button has been pressed
		//*************************************************
		private void AllButtons_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			//give the cast spell button the focus
			buttonCastSpell.Focus();

			//first we need to determine the level and spell that was selected.
			int castSpellID = -11;
			// The key handler fills in at most one of these, depending on whether a digit key or a
			// letter key was pressed.
			int keyLevel=0;
			int keySpell=0;

			//update the UI
			if (radioButtonLevel1.Checked)	//level 1
			{
				// The current radio selection is rebuilt in the same level * 10 + slot form: level
				// 2 plus slot 4 gives 24.
				castSpellID = 10;
			}
			else if (radioButtonLevel2.Checked) 	// Level 2
			{
				castSpellID = 20;
			}
			else if (radioButtonLevel3.Checked)	// Level 3
			{
				castSpellID = 30;
			}
			else if (radioButtonLevel4.Checked) 	// Level 4
			{
				castSpellID = 40;
			}
			else if (radioButtonLevel5.Checked)		// Level 5
			{
				castSpellID = 50;
			}
			else
			{
				InitializeGame.Log("***ERROR: CastSpell. No level has been selected.");
			}

			if (radioButtonSpell1.Checked) //Spell 1
			{
				castSpellID++;
			}
			else if (radioButtonSpell2.Checked)	//spell 2
			{
				castSpellID+=2;
			}
			else if (radioButtonSpell3.Checked) //spell 3
			{
				castSpellID+=3;
			}
			else if (radioButtonSpell4.Checked)	//spell 4
			{
				castSpellID+=4;
			}
			else if (radioButtonSpell5.Checked)		//spell 5
			{
				castSpellID+=5;
			}
			else
			{
				InitializeGame.Log("***ERROR: CastSpell. No spell has been selected.");
			}

			//There has been a major error here. return.
			if (castSpellID == -11)  //There has been an error.
			{
				// The value stays at -11 only when no level button and no spell button is checked.
				return;
			}

			//now we can see what keys were pressed.
			switch (e.KeyCode)
			{
				// Escape closes the dialog with Cancel. The rest of the method still runs, but no
				// level or slot is chosen for it.
				case Keys.Escape:
					DialogResult = DialogResult.Cancel;
					break;
				
				// Digits 1–5, from either the top row or the numeric keypad, select a level. The
				// letters A–E select slots 1–5.
				case Keys.D1:
				case Keys.NumPad1:   //level 1 
					keyLevel = 1;
					break;

				case Keys.D2:
				case Keys.NumPad2:   //level 2
					keyLevel = 2;
					break;

				case Keys.D3:
				case Keys.NumPad3:   //level 3
					keyLevel = 3;
					break;

				case Keys.D4:
				case Keys.NumPad4:   //level 4
					keyLevel = 4;
					break;

				case Keys.D5:
				case Keys.NumPad5:   //level 5
					keyLevel = 5;
					break;

				case Keys.A:	//Spell 1
					keySpell = 1;
					break;

				case Keys.B:	//spell 2
					keySpell = 2;
					break;

				case Keys.C:	//spell 3
					keySpell = 3;
					break;

				case Keys.D:	//spell 4
					keySpell = 4;
					break;

				case Keys.E:	//spell 5
					keySpell = 5;
					break;
			}

			//before we move to worrying about different key presses, we need to determine
			//current character spell selection and keypress selection
			string s = castSpellID.ToString();
			string vSpell = "";
			// The current selection is split back into digits: "24" gives selectedLevel 2.
			int selectedLevel = int.Parse(s[0].ToString());
			int selectedSpell = int.Parse(s[1].ToString());

			if (keyLevel != 0)
			{
				//Level has been changed

				vSpell = "-11";
				// This finds the lowest slot the party owns at the requested level. Pressing 3
				// while holding spells 32 and 34 selects 32.
				for (int j = 1;j < 6; j++)
				{
					// keyLevel and j are single digits, so joining them gives keyLevel * 10 + j. For
					// example, level 3 and j = 2 give 32.
					if (bDoWeHaveThisSpell(int.Parse(keyLevel.ToString() + j.ToString())))
					{
						vSpell = keyLevel.ToString() + j.ToString();
						break;
					}
				}
				// If the party has no spell at that level, the key press changes nothing.
				if (vSpell.Equals("-11")) {  //If we get here then we are basicially 
					//looking for a level that the party does not have and if so nothing gets done
					return;  
				}

				// Only the level button is checked here. Its CheckedChanged handler then rebuilds
				// the slots and checks a usable spell.
				switch (int.Parse(vSpell[0].ToString()))
				{
					case 1:
						//Display the radiobutton for level 1
						radioButtonLevel1.Checked = true;
						break;

					case 2:
						//Display the radiobutton for level 2
						radioButtonLevel2.Checked = true;
						break;

					case 3:
						//Display the radiobutton for level 3
						radioButtonLevel3.Checked = true;
						break;

					case 4:
						//Display the radiobutton for level 4
						radioButtonLevel4.Checked  = true;
						break;

					case 5:
						//Display the radiobutton for level 5
						radioButtonLevel5.Checked = true;
						break;
				}
			}
				
			else if (keySpell != 0)
			{
				// A letter key keeps the current level. At level 2, pressing C gives 23, and slot
				// 3 is checked only if the party owns spell 23.
				vSpell = selectedLevel.ToString() + keySpell.ToString();
				if (bDoWeHaveThisSpell(int.Parse(vSpell)))
				{
					switch (keySpell)
					{
						case 1:
							radioButtonSpell1.Checked = true;
							break;

						case 2:
							radioButtonSpell2.Checked = true;
							break;
						
						case 3:
							radioButtonSpell3.Checked = true;
							break;

						case 4:
							radioButtonSpell4.Checked = true;
							break;

						case 5:
							radioButtonSpell5.Checked = true;
							break;
					}
				}
			}
		}

		//*******************************************
		//Does the player have the meganic spell ID
		//*******************************************
		private bool bDoWeHaveThisSpell(int SpellID)
		{
            foreach (MagicSpell spell in ((PartyOfCharacters)Globals.g_CharacterParty[0]).CurrentSpells)
			{
                // Uses the same encoding as the rest of the form: a level 4 spell with ID 5
                // matches 45.
                if ((spell.level * 10) + spell.ID == SpellID)
				{
					return true;
				}
			}
			return false;
		}

		//********************************************
		//The cast spell button has been pressed!
		//********************************************
		private void buttonCastSpell_Click(object sender, System.EventArgs e)
		{
			// -1 is what Globals.SpellID receives when the party has no spells at all.
			int castSpellID = -1;

			//Since you are not using SortedList anymore you need to make sure that count is not = 0
            if (((PartyOfCharacters)Globals.g_CharacterParty[0]).CurrentSpells.Count == 0)
			{
				Globals.SpellID = castSpellID;
				DialogResult = DialogResult.Cancel;
				return;
			}

			//update the UI
			if ((radioButtonLevel1.Checked == true) && (radioButtonLevel1.Enabled == true)) //level 1
			{
				// Each button must be both checked and enabled. A slot that is visible but
				// disabled, because the spell cannot be used in this context, cancels the dialog
				// instead of casting.
				castSpellID = 10;
			}
			else if ((radioButtonLevel2.Checked == true) && (radioButtonLevel2.Enabled == true)) 	// Level 2
			{
				castSpellID = 20;
			}
			else if ((radioButtonLevel3.Checked == true) && (radioButtonLevel3.Enabled == true))	// Level 3
			{
				castSpellID = 30;
			}
			else if ((radioButtonLevel4.Checked == true) && (radioButtonLevel4.Enabled == true)) 	// Level 4
			{
				castSpellID = 40;
			}
			else if ((radioButtonLevel5.Checked == true) && (radioButtonLevel5.Enabled == true)) 	// Level 5
			{
				castSpellID = 50;
			}
			else
			{
				InitializeGame.Log("***ERROR: CastSpell. No level has been selected.");
				DialogResult = DialogResult.Cancel;
				return;
			}

			if ((radioButtonSpell1.Checked == true) && (radioButtonSpell1.Enabled == true)) //spell 1
			{
				castSpellID++;
			}
			else if ((radioButtonSpell2.Checked == true) && (radioButtonSpell2.Enabled == true))	//spell 2
			{
				castSpellID+=2;
			}
			else if ((radioButtonSpell3.Checked == true) && (radioButtonSpell3.Enabled == true)) //spell 3
			{
				castSpellID+=3;
			}
			else if ((radioButtonSpell4.Checked == true) && (radioButtonSpell4.Enabled == true))	//spell 4
			{
				castSpellID+=4;
			}
			else if ((radioButtonSpell5.Checked == true) && (radioButtonSpell5.Enabled == true))	//spell 5
			{
				castSpellID+=5;
			}
			else
			{
				InitializeGame.Log("***ERROR: CastSpell. No spell has been selected.");
				DialogResult = DialogResult.Cancel;
				return;
			}

			// The chosen spell is published to Globals.SpellID. Writing the per-context memory
			// below is what lets the constructor preselect this spell next time.
			Globals.SpellID = castSpellID;
			
			//remember the spell cast depending on where the party is
			if (WorldMap.m_AreYouInCombat)  //our character is in combat
			{
				m_LastSpellCast_Combat = castSpellID;
			}
			else //not in combat
			{
				m_LastSpellCast_WorldMap = castSpellID;
			}

			if (castSpellID < 10)
			{
				System.Console.WriteLine("testing");
			}

			// Setting DialogResult on a modal form closes it and returns OK to the caller.
			DialogResult = DialogResult.OK;
		}

		private void buttonQuit_Click(object sender, System.EventArgs e)
		{
			// Cancel leaves Globals.SpellID and both memories unchanged.
			DialogResult = DialogResult.Cancel;
		}

		//****************************************
		//this is going to show you the description
		//****************************************
		private void DisplaySpellDiscrtiption(MagicSpell magicSpell)
		{
            labelSpellDescription.Text = magicSpell.description;
            // For cost 4 and costRandom 6, the label ends with "Cost: 4 + 1d6 magic points." after
            // a blank line.
            labelSpellDescription.Text += System.Environment.NewLine + System.Environment.NewLine;
			labelSpellDescription.Text += "Cost: " + magicSpell.cost.ToString();
			labelSpellDescription.Text += " + 1d" + magicSpell.costRandom.ToString() + " magic points.";
		}

		//************************************************
		//Parses the key presses across the form
		//************************************************
		private void CastSpell_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Because KeyPreview is on, Escape closes the dialog no matter which control has
			// focus.
			switch (e.KeyCode)
			{
				case Keys.Escape:
					DialogResult = DialogResult.Cancel;
					break;
			}
		}

	}
}

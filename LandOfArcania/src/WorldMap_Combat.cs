/*
 * Runs turn-based combat on the world-map form. InitCombat collects the monsters and then the
 * party into m_AllCombatants and sorts that list. It swaps the world-map controls and key handler
 * for the combat ones and starts two timers; DeInitCombat undoes each of these steps. During
 * combat, CombatForm_KeyUp reads keys for the combatant at m_AllCombatantsIterator and either
 * enters a targeting mode (melee, missile or spell), kept in the m_Selecting… flags, or moves or
 * attacks through PerformAction. MoveMonster walks a monster along the m_path_nodes stack through
 * that same PerformAction, so players and monsters share the collision, movement and attack code.
 */
using System;
using System.Threading;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

using LandOfArcania;

public partial class WorldMap : Form {
    /// <summary>
    /// Restores the released image, then replays the F key through CombatForm_KeyUp so the button
    /// and the keyboard take one path, including its ranged-weapon check. The other targeting flags
    /// are cleared first so that only missile targeting can be active. If missile targeting is
    /// already on, the click changes nothing else.
    /// </summary>
    private void CombatMissileButton_MouseUp(object sender, MouseEventArgs e) {
        this.CombatMissileButton.BackgroundImage = m_GuiPos.COMBAT_MISSILE_U;
        if (m_SelectingEnemyMissileTarget == true) {
            return;
        } else {
            this.m_SelectingPortraitTarget = false;
            this.m_SelectingEnemeyMeleeTarget = false;
            this.m_SelectingEnemySpellTarget = false;
            this.CombatForm_KeyUp(this, new KeyEventArgs(Keys.F));
        }
    } // end of Method CombatMissileButton_MouseUp

    /// <summary>
    /// Mirrors the missile button for spells. It clears the other targeting flags and replays the C
    /// key, which checks magic points and opens the spell window. If spell targeting is already on,
    /// only the image is restored.
    /// </summary>
    private void CombatMagicButton_MouseUp(object sender, MouseEventArgs e) {
        this.CombatMagicButton.BackgroundImage = m_GuiPos.COMBAT_MAGIC_U;
        if (m_SelectingEnemySpellTarget == true) {
            return;
        } else {
            this.m_SelectingPortraitTarget = false;
            this.m_SelectingEnemeyMeleeTarget = false;
            this.m_SelectingEnemyMissileTarget = false;
            this.CombatForm_KeyUp(this, new KeyEventArgs(Keys.C));
        }
    } // end of Method CombatMagicButton_MouseUp

    /// <summary>
    /// Only swaps the image back; opening the character sheet happens in
    /// CombatInventoryButton_Click.
    /// </summary>
    private void CombatInventoryButton_MouseUp(object sender, MouseEventArgs e) {
        this.CombatInventoryButton.BackgroundImage = m_GuiPos.COMBAT_INV_U;
    } // end of Method CombatInventoryButton_MouseUp

    public void CombatInventoryButton_Click(object obj, EventArgs ea) {
        // On a monster's turn the click does nothing, the same as a key press in CombatForm_KeyUp.
        if (((BaseCharacter)(this.m_AllCombatants[this.m_AllCombatantsIterator])).m_IsMonster == true) return;
        // The sheet is opened by the character's m_Identifier, not by its position in
        // m_AllCombatants.
        int selectedId = ((Character)(this.m_AllCombatants[this.m_AllCombatantsIterator])).m_Identifier;
        this.LaunchCharacterSheetWindow(selectedId, true);
    } // end of Method CombatInventoryButton_Click

    // Image of the empty tile shown on a cast spell button of a dead character, copied once
    private Image m_DeadCharacterCastSpellImage;
    /// <summary>
    /// Cuts the empty tile at (272,345) out of WORLD_TILES on first use and keeps it in
    /// m_DeadCharacterCastSpellImage. All four cast buttons share this one copy, cut to the size of
    /// CharacterCastSpell01.
    /// </summary>
    private Image DeadCharacterCastSpellImage() {
        if (m_DeadCharacterCastSpellImage == null)
            m_DeadCharacterCastSpellImage = m_GuiPos.WORLD_TILES.Clone(new Rectangle(new Point(272, 345), this.CharacterCastSpell01.Size), GlobalBitmaps.g_pf);
        return m_DeadCharacterCastSpellImage;
    } // end of Method DeadCharacterCastSpellImage

    /// <summary>
    /// index is the party slot, 0 to 3, matching cast buttons 01 to 04 in party 0's CharacterParty.
    /// </summary>
    private bool IsPartyCharacterDead(int index) {
        return ((Character)(((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[index])).p_IsDead;
    } // end of Method IsPartyCharacterDead

    /// <summary>
    /// While the slot's character is dead, both the pressed and the released handlers show the
    /// empty tile instead of the magic button image, so the button never shows a pressed state.
    /// </summary>
    private void CharacterCastSpell01_MouseDown(object sender, MouseEventArgs e) {
        if (IsPartyCharacterDead(0) == true) {
            this.CharacterCastSpell01.BackgroundImage = DeadCharacterCastSpellImage();
            return;
        }
        this.CharacterCastSpell01.BackgroundImage = m_GuiPos.CHARACTER_MAGIC_D;
    } // end of Method CharacterCastSpell01_MouseDown

    private void CharacterCastSpell02_MouseDown(object sender, MouseEventArgs e) {
        if (IsPartyCharacterDead(1) == true) {
            this.CharacterCastSpell02.BackgroundImage = DeadCharacterCastSpellImage();
            return;
        }
        this.CharacterCastSpell02.BackgroundImage = m_GuiPos.CHARACTER_MAGIC_D;
    } // end of Method CharacterCastSpell02_MouseDown

    private void CharacterCastSpell03_MouseDown(object sender, MouseEventArgs e) {
        if (IsPartyCharacterDead(2) == true) {
            this.CharacterCastSpell03.BackgroundImage = DeadCharacterCastSpellImage();
            return;
        }
        this.CharacterCastSpell03.BackgroundImage = m_GuiPos.CHARACTER_MAGIC_D;
    } // end of Method CharacterCastSpell03_MouseDown

    private void CharacterCastSpell04_MouseDown(object sender, MouseEventArgs e) {
        if (IsPartyCharacterDead(3) == true) {
            this.CharacterCastSpell04.BackgroundImage = DeadCharacterCastSpellImage();
            return;
        }
        this.CharacterCastSpell04.BackgroundImage = m_GuiPos.CHARACTER_MAGIC_D;
    } // end of Method CharacterCastSpell04_MouseDown

    /// <summary>
    /// Same dead check as MouseDown; a live character gets the released image back.
    /// </summary>
    private void CharacterCastSpell01_MouseUp(object sender, MouseEventArgs e) {
        if (IsPartyCharacterDead(0) == true) {
            this.CharacterCastSpell01.BackgroundImage = DeadCharacterCastSpellImage();
            return;
        }
        this.CharacterCastSpell01.BackgroundImage = m_GuiPos.CHARACTER_MAGIC_U;
    } // end of Method CharacterCastSpell01_MouseUp

    private void CharacterCastSpell02_MouseUp(object sender, MouseEventArgs e) {
        if (IsPartyCharacterDead(1) == true) {
            this.CharacterCastSpell02.BackgroundImage = DeadCharacterCastSpellImage();
            return;
        }
        this.CharacterCastSpell02.BackgroundImage = m_GuiPos.CHARACTER_MAGIC_U;
    } // end of Method CharacterCastSpell02_MouseUp

    private void CharacterCastSpell03_MouseUp(object sender, MouseEventArgs e) {
        if (IsPartyCharacterDead(2) == true) {
            this.CharacterCastSpell03.BackgroundImage = DeadCharacterCastSpellImage();
            return;
        }
        this.CharacterCastSpell03.BackgroundImage = m_GuiPos.CHARACTER_MAGIC_U;
    } // end of Method CharacterCastSpell03_MouseUp

    private void CharacterCastSpell04_MouseUp(object sender, MouseEventArgs e) {
        if (IsPartyCharacterDead(3) == true) {
            this.CharacterCastSpell04.BackgroundImage = DeadCharacterCastSpellImage();
            return;
        }
        this.CharacterCastSpell04.BackgroundImage = m_GuiPos.CHARACTER_MAGIC_U;
    } // end of Method CharacterCastSpell04_MouseUp

    /// <summary>
    /// Serves all four cast buttons by reading the sender's Tag. "Magic1" to "Magic4" give party
    /// slots 0 to 3. An unknown tag is logged, but the window still opens with
    /// m_WorldMapWhoCastSpell left at its previous value.
    /// </summary>
    private void CharacterCastSpell01_Click(object sender, EventArgs e) {
        // The button's tag tells which party member casts the spell
        switch ((string)((UnSelectableButton)sender).Tag) {
            case "Magic1":
                m_WorldMapWhoCastSpell = 0;
                break;
            case "Magic2":
                m_WorldMapWhoCastSpell = 1;
                break;
            case "Magic3":
                m_WorldMapWhoCastSpell = 2;
                break;
            case "Magic4":
                m_WorldMapWhoCastSpell = 3;
                break;
            default:
                InitializeGame.Log("***Error: Unknown Character To cast spell.");
                break;
        }
        this.LaunchCastSpellWindow();
    } // end of Method CharacterCastSpell01_Click

    /// <summary>
    /// Order matters. Positions are set before CombatInit runs, combatants are built before
    /// m_AreYouInCombat is set, and the timers start only after the list is sorted and the key
    /// handlers are swapped. Ticks and key presses therefore never see a half-built combat.
    /// </summary>
    private void InitCombat(MonsterParty MonsterPartyToFight, bool IsAmbush) {

        // Reset bool for happy face
        if (MonsterPartyToFight.p_IsScout == true) {
            m_IsMonsterPartyScout = true;
        } else {
            m_IsMonsterPartyScout = false;
        }
        
        // A dead monster party ends the setup before any state changes. m_AreYouInCombat stays
        // false and the world-map key handler stays attached; only the cabin and hot-spot combat
        // state is reset.
        if (MonsterPartyToFight.p_IsDead) {
            CabinAndHotSpot.DeInitCabinHotSpotCombat();
            InitializeGame.Log("***ERROR: MonsterParty is already dead!");
            return;
        }

        m_LastMonsterPartyFought = MonsterPartyToFight.p_MonsterPartyName;  //4.5*** restore monster party to survive module

        InitializeGame.Log( "Combat has been initialized\n" );

        // default(int) is 0.
        m_LastCombatRound = default(int);

        this.UpdatePlayerCharacterGuiControls();

        //***4.5
        ((Character)(((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0])).p_FightingPosX = Globals.Player0CombatPos.X;
        ((Character)(((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0])).p_FightingPosY = Globals.Player0CombatPos.Y;
        ((Character)(((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[1])).p_FightingPosX = Globals.Player1CombatPos.X;
        ((Character)(((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[1])).p_FightingPosY = Globals.Player1CombatPos.Y;
        ((Character)(((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[2])).p_FightingPosX = Globals.Player2CombatPos.X;
        ((Character)(((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[2])).p_FightingPosY = Globals.Player2CombatPos.Y;
        ((Character)(((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[3])).p_FightingPosX = Globals.Player3CombatPos.X;
        ((Character)(((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[3])).p_FightingPosY = Globals.Player3CombatPos.Y;

        // CombatForm_KeyUp ignores keys while ArcaniaTime.bStarted is true, so clearing it keeps
        // the first turn from being blocked.
        ArcaniaTime.bStarted = false;

        // Points at the first combatant; the list it indexes is rebuilt below.
        m_AllCombatantsIterator = 0;

        // Load Combatant Initiative.. Nothing going on here on screen
        CombatInit ci = new CombatInit(MonsterPartyToFight, IsAmbush);
        // ShowDialog is modal, so nothing after this line runs until CombatInit is closed; the
        // dialog is then disposed.
        ci.ShowDialog(); // WAIT for Combatants Initiative before starting combat
        ci.Dispose();

        // Sets all hot spot obstacles
        PopulateCurrentCombatObstacles(Globals.CombatTerrainType, ref MonsterPartyToFight);

        //************* Sound
        // Music for the scout will sound different.. Scout music Sounds milder to warn party
        // that a real monster combat will be after.. This is the same for cabin hotspot
        m_SoundEffects.PlayCombatMusic(m_IsMonsterPartyScout);

        this.WorldMapMainMenuButton.Hide();
        m_MonsterPartyToFight = MonsterPartyToFight;

        Globals.GAME_STATE = -1;

        m_AllCombatants = new ArrayList();

        //****4.5 You get Experience if every single one is dead at the end
        m_TotalExperince = 0;
        // The experience pool is the monsters' m_ExperienceValueWorth summed, then divided by 10
        // with integer division. For example, worths of 45 and 30 give 75, and 75 / 10 gives 7.
        foreach(BaseCharacter BC in MonsterPartyToFight.MonstersInMonsterParty) {
            m_AllCombatants.Add(BC);
            m_TotalExperince += BC.m_ExperienceValueWorth;
        }
        m_TotalExperince /= 10;

        InitializeGame.Log("If you survive combat, All live party members will get experience: " + m_TotalExperince.ToString());

        // Party members go after the monsters; SortAllCombatants below then reorders the whole
        // list.
        foreach (BaseCharacter BC in ((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty) {
            m_AllCombatants.Add(BC);
        }
        // Set only once the combatants exist: under Mono, Hide() above repaints the form at once.
        m_AreYouInCombat = true;

        m_BackGroundImage = GlobalBitmaps.COMBAT_BACKGROUND;

        this.CombatMagicButton.Show();
        this.CombatMeleeButton.Show();
        this.CombatMissileButton.Show();
        //*** 4.5 Add combat inventory buttons..
        this.CombatInventoryButton.Show();


        // Clear any prior nodes
        m_path_nodes = new Stack();

        // New timers are made for every combat: a 100 ms combat tick and a 500 ms blink.
        // DeInitCombat stops them again.
        m_CombatTimer = new System.Windows.Forms.Timer();
        m_CombatTimer.Interval = 100; // Was 100
        m_CombatTimer.Tick += new EventHandler(CombatTimer_Tick);

        m_BlinkActiveCharacterTimer = new System.Windows.Forms.Timer();
        m_BlinkActiveCharacterTimer.Interval = 500; // Was 500;
        m_BlinkActiveCharacterTimer.Tick += new EventHandler(BlinkActiveCharacterTimer);

        m_RoundNumber = 1;

        // Gotta do this... Or the player character that does not yet have a sortedArray value will ~ sortthousands of values away...
        this.SortAllCombatants();

        this.UpdatePCGUIControls();
        // Hide GUI Controls
        this.KeyDown -= new System.Windows.Forms.KeyEventHandler(this.WorldMap_KeyDown);
        // Pairs with the KeyDown removal just above; DeInitCombat performs the reverse pair.
        // Removing with a freshly created delegate works because delegates compare equal by target
        // and method.
        this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.CombatForm_KeyUp);

        GoldLabel.Hide();
        FoodLabel.Hide();
        TimeLabel.Hide();
        CampButton.Hide();
        CharacterPosButton01.Hide();
        CharacterPosButton02.Hide();
        CharacterPosButton03.Hide();
        CharacterPosButton04.Hide();
        EnterCodeButton.Hide();
        InventoryButton01.Hide();
        InventoryButton02.Hide();
        InventoryButton03.Hide();
        InventoryButton04.Hide();
        CharacterCastSpell01.Hide();
        CharacterCastSpell02.Hide();
        CharacterCastSpell03.Hide();
        CharacterCastSpell04.Hide();

        // Started last, after every control and list is in place.
        m_CombatTimer.Start();
        m_BlinkActiveCharacterTimer.Start();
    } // end of Method InitCombat

    /// <summary>
    /// The combat flags are cleared before the timers stop, so CombatForm_KeyUp returns at once on
    /// its m_AreYouInCombat check from here on.
    /// </summary>
    private void DeInitCombat() {

        m_IsMonsterMoving = false;
        m_AreYouInCombat = false;

        // 0 marks no combat; InitCombat starts counting at 1.
        m_RoundNumber = 0;
        m_CombatTimer.Stop();
        m_BlinkActiveCharacterTimer.Stop();

        UpdateActivePlayerHighlightName(true);

        // Exact reverse of the handler swap in InitCombat. Skipping it would leave both handlers
        // reacting to keys on the world map.
        this.KeyUp -= new System.Windows.Forms.KeyEventHandler(this.CombatForm_KeyUp);
        this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.WorldMap_KeyDown); // was Globals_WorldKeyDown
        InitializeGame.Log( "DeInit. WorldMap_KeyDown added to KeyDown." );

        // Get rid of the combat buttons
        this.CombatMagicButton.Hide();
        this.CombatMeleeButton.Hide();
        this.CombatMissileButton.Hide();
        //********* 4.5 Add combat inventory buttons..
        this.CombatInventoryButton.Hide();
        
        // Show the GUI Controls
        GoldLabel.Show();
        FoodLabel.Show();
        // Show Enter Code because the button is just to mimic what Worldmap would look like.
        // Normally it would pop, but in combat it never pops up
        EnterCodeButton.Show(); 
        CampButton.Show();
        TimeLabel.Show();
        CharacterPosButton01.Show();
        CharacterPosButton02.Show();
        CharacterPosButton03.Show();
        CharacterPosButton04.Show();
        InventoryButton01.Show();
        InventoryButton02.Show();
        InventoryButton03.Show();
        InventoryButton04.Show();
        CharacterCastSpell01.Show();
        CharacterCastSpell02.Show();
        CharacterCastSpell03.Show();
        CharacterCastSpell04.Show();

        // Remove any bless prosecuded from Armu
        foreach (Character c in ((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty) {
            // Bless lasts only for the fight; both the flag and its expiry round are reset for
            // every party member.
            c.m_IsBlessed = false;
            c.m_RoundBlessExpire = 0;
        }

        CabinAndHotSpot.DeInitCabinHotSpotCombat();

    }// end of Method DeInitCombat

	/// <summary>
	/// Guards run in order: a missile or spell in flight, overlapping movement, no combat, a
	/// monster's turn, then a dead party member. After the guards, any active targeting mode takes
	/// the key before the ordinary key switch.
	/// </summary>
	private void CombatForm_KeyUp( object sender, KeyEventArgs e ) {
		// While a missile or spell is in flight every key is dropped, Escape included.
		if (m_IsMissleFired || m_IsSpellCast) return;
		ArcaniaTime.returnElapsedTimeFromStartCall();
		if (ArcaniaTime.bStarted == true) {
			InitializeGame.Log("Your Turn: Still overlapped so return");
			return;
		}
        if (m_AreYouInCombat == false) return;
		
		// Monster node are mixed in with Player's node. So if it monster's turn exit.
		// This is in effect, pausing the game while the monster searches for his path.
		if (((BaseCharacter)m_AllCombatants[m_AllCombatantsIterator]).m_IsMonster == true) {
			InitializeGame.Log("Combatant is a monster. Return..");
			return;
		}
		// A dead party member's turn is passed on any key, and the key itself is dropped.
		if(((BaseCharacter)(this.m_AllCombatants[m_AllCombatantsIterator])).p_IsDead == true) {
			InitializeGame.Log("Combatant is a PC... but is Dead! incrementing counter...");  //***4.5
			// so we need to increment the index, and continue to the next character
			IncrementAllCombatantsIterator();
			return;
		}
		
		// CHECK for Targeted selected for missles
		if ( (m_SelectingEnemyMissileTarget == true) || (m_SelectingEnemySpellTarget == true) ) {
			// Only living monsters can match a key. The Escape check sits inside this loop, so
			// Escape cancels only while at least one living monster remains.
			foreach(BaseCharacter BC in m_AllCombatants) {
				// Next line fixes bug 44 Having to target deceased monsters
				if ( ( BC.p_IsDead == false ) && (BC.m_IsMonster == true) ) {
                    // We need to make ESCAPE possible
                    if (e.KeyCode == Keys.Escape) {
                        CancelTargeting();
                        break;
                    }

					// A key matches when its name equals the monster's m_MissileTargetID as text.
					// For example, Keys.B gives "B".
					if (e.KeyCode.ToString().Equals(BC.m_MissileTargetID.ToString()) == true) {
					InitializeGame.Log("Target Selected!");
						m_MissileTargetID = e.KeyCode.ToString();
					// Before we get to the situation of adding collision, figure out where the target is
                    if (m_SelectingEnemySpellTarget) {
                        // Have character cast Spell
                        m_WorldMapWhoCastSpell = ((Character)(this.m_AllCombatants[m_AllCombatantsIterator])).m_Identifier;
                        // Cast Spell. If it fails, stay in targeting mode
                        if (CastSpellIfSuccessful(BC) == false) {
                            // Breaking here skips the flag reset and missile setup below, so the
                            // next key is again read as a target choice.
                            break;
                        }

                    } else if (m_SelectingEnemyMissileTarget == true) {
                        SoundEffects.PlaySoundFromArray(SoundEffects.sARROWSHOOT);
                        // Setting this blocks all further keys through the first check of this
                        // method.
                        m_IsMissleFired = true;
                    }
					m_SelectingEnemySpellTarget = false;
					m_SelectingEnemyMissileTarget = false;
					// The missile flies from the shooter's corner plus 10 to the target's corner
					// plus 10. A shooter at (100,200) and a target at (250,150) give a start of
					// (110,210) and a destination of (260,160). missileTargetRect keeps the
					// target's uncorrected corner.
					globalBitmaps.sMissile.m_Position.X = ((BaseCharacter)m_AllCombatants[m_AllCombatantsIterator]).p_FightingPosX + 10;
					globalBitmaps.sMissile.m_Position.Y = ((BaseCharacter)m_AllCombatants[m_AllCombatantsIterator]).p_FightingPosY + 10;
					globalBitmaps.sMissile.m_Destination.X = BC.p_FightingPosX + 10;
					globalBitmaps.sMissile.m_Destination.Y = BC.p_FightingPosY + 10;
					missileTargetRect.X = BC.p_FightingPosX;
					missileTargetRect.Y = BC.p_FightingPosY;

                    Bitmap bMissile;
                    // An arrow for a fired missile; otherwise the missile sprite carries the
                    // spell's own image resource.
                    if (m_IsMissleFired == true) {
                        bMissile = m_loa.ReturnBitmap("LOA.ImageData.m_arrow.bmp");
                    } else {
                        // we are using the missle to pass the magic
					    bMissile = m_loa.ReturnBitmap( m_MagicSpell.m_MissileResource );
				    }
                    // The colour at pixel (1,1) becomes transparent.
                    bMissile.MakeTransparent( bMissile.GetPixel( 1,1 ) );

					// The image is turned 180 degrees when the missile travels leftward, for
					// example from x 260 to x 110.
					if(globalBitmaps.sMissile.m_Position.X > globalBitmaps.sMissile.m_Destination.X) {
						bMissile.RotateFlip( System.Drawing.RotateFlipType.Rotate180FlipNone );
					}
					globalBitmaps.sMissile.ChangeSpriteImage(device, bMissile);
					this.Invalidate();
					break;
					}
				}
			}
			// In missile or spell targeting mode every key ends here, so arrow keys cannot move
			// the character.
			return;
		} // next we need to select Monster to adjacent to attack

		 // Escape cancels melee targeting. Any other key is matched against m_MeleeTargetList,
		 // filled by AreEnemiesAdjacentToYou. A key that matches no target falls through to the
		 // portrait check and the key switch below.
		 if (m_SelectingEnemeyMeleeTarget == true) {
                if (e.KeyCode == Keys.Escape) {
                    CancelTargeting();
                    this.Invalidate();
                    return;
                } else {
                    foreach (BaseCharacter BC in m_MeleeTargetList) {
                        if (e.KeyCode.ToString().Equals(BC.m_MissileTargetID.ToString()) == true) {
                            InitializeGame.Log("attacking monster: " + BC.p_Name);
                            // FIRST overlap the monster with me...
                            Point thisCombatantLocation = new Point(((BaseCharacter)(this.m_AllCombatants[this.m_AllCombatantsIterator])).p_FightingPosX, ((BaseCharacter)(this.m_AllCombatants[this.m_AllCombatantsIterator])).p_FightingPosY);
                            Point targetMonsterLocation = new Point(BC.p_FightingPosX, BC.p_FightingPosY);
                            int MoveDir = (int)Directions.up;

                            // The direction is worked out from the same twelve offsets
                            // AreEnemiesAdjacentToYou accepts. Me at (100,150) and a monster at
                            // (125,100) match X = 125 - 25 and Y = 100 + 50, which gives up. If
                            // nothing matches, the error is logged and MoveDir keeps up. The
                            // combatant is then shifted toward the target, ArcaniaTime is started
                            // and the melee attack runs.
                            if ((thisCombatantLocation.X == targetMonsterLocation.X) && (thisCombatantLocation.Y == (targetMonsterLocation.Y + 50))
                            || (thisCombatantLocation.X == targetMonsterLocation.X + 25) && (thisCombatantLocation.Y == (targetMonsterLocation.Y + 50))
                            || (thisCombatantLocation.X == targetMonsterLocation.X - 25) && (thisCombatantLocation.Y == (targetMonsterLocation.Y + 50))) {
                                MoveDir = (int)Directions.up;
                            } else if ((thisCombatantLocation.X == targetMonsterLocation.X) && (thisCombatantLocation.Y == (targetMonsterLocation.Y - 50))
                            || (thisCombatantLocation.X == targetMonsterLocation.X + 25) && (thisCombatantLocation.Y == (targetMonsterLocation.Y - 50))
                            || (thisCombatantLocation.X == targetMonsterLocation.X - 25) && (thisCombatantLocation.Y == (targetMonsterLocation.Y - 50))) {
                                MoveDir = (int)Directions.down;
                            } else if ((thisCombatantLocation.Y == targetMonsterLocation.Y) && (thisCombatantLocation.X == (targetMonsterLocation.X - 50))
                            || (thisCombatantLocation.Y == targetMonsterLocation.Y + 25) && (thisCombatantLocation.X == (targetMonsterLocation.X - 50))
                            || (thisCombatantLocation.Y == targetMonsterLocation.Y - 25) && (thisCombatantLocation.X == (targetMonsterLocation.X - 50))) {
                                MoveDir = (int)Directions.right;
                            } else if ((thisCombatantLocation.Y == targetMonsterLocation.Y) && (thisCombatantLocation.X == (targetMonsterLocation.X + 50))
                            || (thisCombatantLocation.Y == targetMonsterLocation.Y + 25) && (thisCombatantLocation.X == (targetMonsterLocation.X + 50))
                            || (thisCombatantLocation.Y == targetMonsterLocation.Y - 25) && (thisCombatantLocation.X == (targetMonsterLocation.X + 50))) {
                                MoveDir = (int)Directions.left;
                            } else {
                                InitializeGame.Log("***Error: Don't know which direction to move!");
                            }
                            // Overlap me with the target before attacking
                            this.OverlapEnemyDuringAttack(MoveDir);

                            // Start Moving Combatants
                            ArcaniaTime.Start();
                            // Attack with Melee weapon
                            this.AttackCharater(BC, false);

                            // Reset selecting flag
                            m_SelectingEnemeyMeleeTarget = false;
                            this.Invalidate();
                            return;
                        }
                    }
                }
			} // Special case for bug 22- Need to select tile after selecting target

			// After the portrait spell handling the same key still goes through the switch below.
			if(m_SelectingPortraitTarget == true) {
				this.CastSpellOnSelectedPortrait( e );
			} // -----------------------------------------------

			switch (e.KeyCode)
			{	
                case Keys.K: {   //***4.5 - Testing key: removes 100 hit points from the active combatant
                        ((BaseCharacter)(this.m_AllCombatants[this.m_AllCombatantsIterator])).ModifyHitPoints(-100);
                        IncrementAllCombatantsIterator();
                        break;
                    }
				// Passes the turn without moving or attacking.
				case Keys.Space:{
                        UpdateActivePlayerHighlightName(true);
						this.IncrementAllCombatantsIterator();
						break; }
				// Each arrow key is one step or attack through PerformAction, and after each step
				// the turn is checked for its end.
				case Keys.Right:{
						PerformAction((int)Directions.right);
						// Check for End of Players' Turn
						CheckIfCharactersMoveIsOver();
						break; }
				case Keys.Left:{ 

						PerformAction((int)Directions.left);
						// Check for End of Players' Turn
						CheckIfCharactersMoveIsOver();
						break; }
				case Keys.Down:{ 
						PerformAction((int)Directions.down);
						// Check for End of Players' Turn
						CheckIfCharactersMoveIsOver();
						break; }
				case Keys.Up:{ 
						PerformAction((int)Directions.up);
						// Check for End of Players' Turn
						CheckIfCharactersMoveIsOver();
						break; }
				case Keys.A:{ 
                    // Request Melee Attack
                    InitializeGame.Log("Targeting Melee Enemy...");
                        // AreEnemiesAdjacentToYou also refills m_MeleeTargetList, which the melee
                        // branch above reads on the next key.
                        if (AreEnemiesAdjacentToYou() == true) {
                            InitializeGame.Log("Please select adjacent enemy...");
                            this.m_SelectingEnemeyMeleeTarget = true;
                        } else {
                            InitializeGame.Log("No enemies nearby!");
                        }
						break; }
				case Keys.F:{ 
                    // Check to see if weapon is Missle
                    if (((Character)(this.m_AllCombatants[this.m_AllCombatantsIterator])).ActiveWeapon.p_Ranged == true) {
						InitializeGame.Log("You will shoot a missle. Please select Target!");
						this.m_SelectingEnemyMissileTarget = true;
					} else {
						InitializeGame.Log("***Error: Your weapon is not ranged.");
					}
					this.Invalidate();
					break; }
				case Keys.C:{
					// If Character has enough Magic to cast Spell
					if(((Character)(this.m_AllCombatants[this.m_AllCombatantsIterator])).p_CurrentMagicPoints <= 0) {
						InitializeGame.Log("***Error: You do not have enough magic to cast a spell!");
						break;
					}
					InitializeGame.Log("You will cast a spell. Please select Spell to Cast!");
					// Spells cast straight from the window (party spells) are paid by the active combatant
					m_WorldMapWhoCastSpell = ((Character)(this.m_AllCombatants[this.m_AllCombatantsIterator])).m_Identifier;
					this.LaunchCastSpellWindow();
					break; }
            }
			this.Invalidate();
		}
		/// <summary>
		/// Clears and refills m_MeleeTargetList with every living monster one tile away and returns
		/// whether any was found. Adjacent means 50 along one axis with 0 or ±25 along the other,
		/// twelve offsets in all. Me at (100,100) and a monster at (150,75) match X = 150 - 50 and
		/// Y = 75 + 25. A monster at (150,150) is not adjacent, because it is offset 50 on both
		/// axes.
		/// </summary>
		private bool AreEnemiesAdjacentToYou() {
			m_MeleeTargetList.Clear();
			Point location = new Point( ((BaseCharacter)(this.m_AllCombatants[this.m_AllCombatantsIterator])).p_FightingPosX, ((BaseCharacter)(this.m_AllCombatants[this.m_AllCombatantsIterator])).p_FightingPosY );
			Point goalLocation = new Point();

			foreach (BaseCharacter BC in this.m_AllCombatants) {
				// Things we need to check:
				// 1. is the combatant a monster?
				// 2. is the combatant alive?
				// 3. is the combatant adjacent to me?
				if ( ( BC.m_IsMonster == true ) && (BC.p_IsDead == false) ) {
					// Find out if the combatant is adjacent
					goalLocation.X = BC.p_FightingPosX;
					goalLocation.Y = BC.p_FightingPosY;

					if( ( ( location.X == goalLocation.X + 50 ) && ( location.Y == goalLocation.Y  ) )
					 || ( ( location.X == goalLocation.X - 50 ) && ( location.Y == goalLocation.Y  ) )
					 || ( ( location.X == goalLocation.X + 50 ) && ( location.Y == goalLocation.Y - 25 ) )
					 || ( ( location.X == goalLocation.X + 50 ) && ( location.Y == goalLocation.Y + 25 ) )
					 || ( ( location.X == goalLocation.X - 50 ) && ( location.Y == goalLocation.Y - 25 ) )
					 || ( ( location.X == goalLocation.X - 50 ) && ( location.Y == goalLocation.Y + 25 ) )
					 || ( ( location.X == goalLocation.X      ) && ( location.Y == goalLocation.Y - 50 ) )
					 || ( ( location.X == goalLocation.X      ) && ( location.Y == goalLocation.Y + 50 ) )
					 || ( ( location.X == goalLocation.X + 25 ) && ( location.Y == goalLocation.Y - 50 ) )
					 || ( ( location.X == goalLocation.X + 25 ) && ( location.Y == goalLocation.Y + 50 ) )
					 || ( ( location.X == goalLocation.X - 25 ) && ( location.Y == goalLocation.Y - 50 ) )
					 || ( ( location.X == goalLocation.X - 25 ) && ( location.Y == goalLocation.Y + 50 ) ) ) {

						m_MeleeTargetList.Add( BC );
					}
				}
			}

			if( this.m_MeleeTargetList.Count > 0 ) {
				return true;
			}
			return false;
		}
		/// <summary>
		/// DetectCollision chooses the case. Bumping a monster shifts the combatant toward it,
		/// starts ArcaniaTime and attacks whatever m_Target holds. A free tile moves the combatant.
		/// An obstacle does nothing and uses up no movement. The return value is always 0.
		/// </summary>
		private int PerformAction(int DirectionOfMovement) {
			switch( DetectCollision( DirectionOfMovement ) ) {
				case (int)CombatCollision.collideMonster: {
					this.OverlapEnemyDuringAttack( DirectionOfMovement );
					ArcaniaTime.Start();
					this.AttackCharater( this.m_Target, false );
					break; }
				case (int)CombatCollision.collideNone: {
					this.MoveCharacter(DirectionOfMovement);
					break; }
				case (int)CombatCollision.collideObstical: {
					break; }
			}
			return 0;
		}

		/// <summary>
		/// Runs one monster step per call. On the first step of a turn, when m_CharacterMovements
		/// is 0, it finds a path to the FindTarget location and passes the turn if there is none.
		/// Each call pops the next node and turns it into a direction, and horizontal differences
		/// are handled before vertical ones. For example, cur (100,100) and goal (125,125) move
		/// right first.
		/// </summary>
		private void MoveMonster() {
			Point seekLoc = FindTarget(((BaseCharacter)(this.m_AllCombatants[this.m_AllCombatantsIterator])).m_AI_Type); 
			if (m_CharacterMovements == 0) {
				if (FindPath(seekLoc) == false) { // path not found
					IncrementAllCombatantsIterator();
					return;
				} else {
					m_MonsterMoves++; // increment monster moves to signify that the monster's turn is ongoing
					// FindPath's first node is the monster's own tile, so it is discarded.
					m_path_nodes.Pop(); // Pop the first value off the stack, because we are already there...
				}
			}

			Point Goal = new Point(0, 0);
			Point cur = new Point( ((BaseCharacter)(m_AllCombatants[m_AllCombatantsIterator])).p_FightingPosX, ((BaseCharacter)(m_AllCombatants[m_AllCombatantsIterator])).p_FightingPosY );
			
			// An empty stack passes the turn instead of moving.
			if (m_path_nodes.Count != 0 ) {
				Goal = (Point) this.m_path_nodes.Peek();
				this.m_path_nodes.Pop();
			} else {
				InitializeGame.Log("***Error. this.m_path_nodes.Count == 0");
				IncrementAllCombatantsIterator();
				return;
			}
			this.Invalidate();

			// Pauses the calling thread 100 ms before every monster step.
			Thread.Sleep(100);
			if(Goal.X < cur.X) { // 3
				PerformAction( (int)Directions.left );
			}else if(Goal.X > cur.X) { // 4
				PerformAction( (int)Directions.right );
			} else if (Goal.Y > cur.Y) { // 2
				PerformAction( (int)Directions.down );
			} else if (Goal.Y < cur.Y) { // 1
				PerformAction( (int)Directions.up );
			} else {
				InitializeGame.Log("Error in finding which way monster should go");
			}

			CheckIfCharactersMoveIsOver();
		}

		/// <summary>
		/// Counts the movement, plays a step sound for the terrain, then moves 25 pixels. An
		/// unknown terrain logs an error and uses the road sound. An unknown direction still counts
		/// and still plays the sound, but does not move the combatant.
		/// </summary>
		private void MoveCharacter(int MoveDir) {
			m_CharacterMovements++;

			switch (Globals.CombatTerrainType) {
			case (int)TerrainType.grass:
				SoundEffects.PlaySoundFromArray( SoundEffects.sSTEPGRASS );
				break;
			case (int)TerrainType.desert:
				SoundEffects.PlaySoundFromArray( SoundEffects.sSTEPDESERT );
				break;
			case (int)TerrainType.swamp:
				SoundEffects.PlaySoundFromArray( SoundEffects.sSTEPSWAMP );
				break;
			case (int)TerrainType.road:
				SoundEffects.PlaySoundFromArray( SoundEffects.sSTEPROAD );
				break;
			case (int)TerrainType.tree:
				SoundEffects.PlaySoundFromArray( SoundEffects.sStepTrees );
				break;
			default:
				InitializeGame.Log("***ERROR: Unknown sound to play due to unknown terrain.");
				SoundEffects.PlaySoundFromArray( SoundEffects.sSTEPROAD );
				break;
			}
			switch (MoveDir) {

			case (int)Directions.up: {
				((BaseCharacter)(this.m_AllCombatants[this.m_AllCombatantsIterator])).p_FightingPosY += -25;
				break;	}
			case (int)Directions.down: {
				((BaseCharacter)(this.m_AllCombatants[this.m_AllCombatantsIterator])).p_FightingPosY += 25;
				break;	}
			case (int)Directions.left: {
				((BaseCharacter)(this.m_AllCombatants[this.m_AllCombatantsIterator])).p_FightingPosX += -25;
				break;	}
			case (int)Directions.right: {
				((BaseCharacter)(this.m_AllCombatants[this.m_AllCombatantsIterator])).p_FightingPosX += 25;
				break;	}
			}
			// Control.Update paints the invalidated areas at once instead of waiting for the
			// message loop.
			this.Update();
		}

		/// <summary>
		/// Keeps the starting tile in m_OriginalLocationInCombat, then shifts the active combatant
		/// 25 pixels toward the target. Attacking up from (100,150) puts it at (100,125), halfway
		/// to a monster at y 100. Unlike MoveCharacter, this shift counts no movement and plays no
		/// sound.
		/// </summary>
		private void OverlapEnemyDuringAttack(int MoveDir) {
			m_OriginalLocationInCombat.X = ((BaseCharacter)(m_AllCombatants[m_AllCombatantsIterator])).p_FightingPosX;
			m_OriginalLocationInCombat.Y = ((BaseCharacter)(m_AllCombatants[m_AllCombatantsIterator])).p_FightingPosY;

			switch (MoveDir) {

			case (int)Directions.up: {
				((BaseCharacter)(this.m_AllCombatants[this.m_AllCombatantsIterator])).p_FightingPosY += -25;
				break;	}
			case (int)Directions.down: {
				((BaseCharacter)(this.m_AllCombatants[this.m_AllCombatantsIterator])).p_FightingPosY += 25;
				break;	}
			case (int)Directions.left: {
				((BaseCharacter)(this.m_AllCombatants[this.m_AllCombatantsIterator])).p_FightingPosX += -25;
				break;	}
			case (int)Directions.right: {
				((BaseCharacter)(this.m_AllCombatants[this.m_AllCombatantsIterator])).p_FightingPosX += 25;
				break;	}
			}
			this.Update();
		}
	} // end of class WorldMap

/*
 * Opens the world map's modal windows (spell casting, character sheet, camp, party position and
 * combat death) and carries out the spells chosen in them, then refreshes the party's status
 * controls. LaunchCastSpellWindow reads Globals.SpellID and, by effect type, casts at once, waits
 * for a portrait key that CastSpellOnSelectedPortrait handles, or only raises the enemy-target
 * flag. Every cast made in this file goes through CastSpellIfSuccessful, which plays the sound,
 * advances the combat turn for spells that are not enemy-targeted, and redraws the GUI.
 * UpdatePlayerCharacterGuiControls copies the four party members into bars and buttons, and opens
 * the death window once all four are dead. Floating text and blood splats put themselves on shared
 * static lists and take themselves off again on a timer tick.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.DirectSound;

public partial class WorldMap : Form
{
    #region Lists stuff to draw on Panel
    /// <summary>
    /// This is a list of any monster party on the screen
    /// </summary>
    public static string m_LastMonsterPartyFought = "";
    private static bool m_IsMonsterMoving = false;
    /// <summary>
    /// Monster parties to draw. The death window's continue path clears this list.
    /// </summary>
    public static ArrayList m_MonsterPartiesToDrawOnScreenArray = new ArrayList();
    /// <summary>
    /// Parties chasing the party. While any entry is present camping is refused, and
    /// AddNumOfMovementsToMonterPartyChasing gives each entry a step count.
    /// </summary>
    public static ArrayList m_MonsterPartiesThatIsChasingYouArray = new ArrayList();
    /// <summary>
    /// A list of spots the monster parties are "guarding".
    /// See MappingClasses.TheMonsterPartyHotSpot for more information about what "guarding" means.
    /// </summary>
    public static ArrayList m_HotSpotsToDrawOnScreenArray = new ArrayList();
    /// <summary>
    /// Holds DrawTextOnScreen objects. Each one adds itself when it is built and removes itself on
    /// its first timer tick.
    /// </summary>
    public static ArrayList m_TextToDraw = new ArrayList();
    /// <summary>
    /// Holds DrawBloodSplat objects, which add and remove themselves the same way as the text list.
    /// </summary>
    public static ArrayList m_BloodSplatToDraw = new ArrayList();
    public static int m_RoundNumber = 0;
    #endregion

    /// <summary>
    /// A piece of floating text that stays in WorldMap.m_TextToDraw for one timer interval.
    /// Constructing one is all it takes to show it, and the caller needs no reference to it.
    /// </summary>
    private class DrawTextOnScreen
    {
        public String text;
        public Point location;
        public System.Drawing.Color color;
        System.Windows.Forms.Timer timer;

        public DrawTextOnScreen(String t, Point loc, System.Drawing.Color c, int TimeMultiplier)
        {
            color = c;
            text = t;
            location = loc;
            timer = new System.Windows.Forms.Timer();
            // The interval is 300 ms per unit of multiplier, so a multiplier of 5 gives 1500 ms. A
            // WinForms Timer rejects any interval below 1, so TimeMultiplier must be at least 1.
            timer.Interval = 300 * TimeMultiplier;
            timer.Tick += new EventHandler(timer_Tick);
            timer.Start();
            // The object adds itself only after its timer has started. From here on the shared
            // list owns the only lasting reference to it.
            WorldMap.m_TextToDraw.Add(this);
        }

        /// <summary>
        /// This runs once: removing the entry and stopping the timer ends the text's life, so the
        /// text is shown for exactly one interval.
        /// </summary>
        private void timer_Tick(System.Object sender, System.EventArgs e)
        {
            WorldMap.m_TextToDraw.Remove(this);
            timer.Stop();
        }
    }
    /// <summary>
    /// A blood sprite drawn over one party member's portrait for one second. It adds itself to
    /// WorldMap.m_BloodSplatToDraw when built and removes itself on the first tick.
    /// </summary>
    private class DrawBloodSplat
    {
        private int CharacterIDForBloodSplat;
        private int ImageID;
        public Rectangle bloodRect = new Rectangle();
        public Point bloodPoint = new Point();
        System.Windows.Forms.Timer timer;

        public DrawBloodSplat(int CharacterID)
        {
            CharacterIDForBloodSplat = CharacterID;
            // Picks one of four sprite rows. The switch below handles only the values 1 to 4.
            ImageID = Globals.rng.Next(4) + 1;

            // Each sprite is 66 by 66 pixels. Rows start 67 pixels apart, so there is a one-pixel
            // gap between them.
            bloodRect.Width = 66;
            bloodRect.Height = 66;

            // All four sprites sit in column X = 0. Only the row offset changes: image 3, for
            // example, starts at Y = 134.
            switch (ImageID)
            {
                case 1: bloodRect.X = 0;
                    bloodRect.Y = 0;
                    break;
                case 2: bloodRect.X = 0;
                    bloodRect.Y = 67;
                    break;
                case 3: bloodRect.X = 0;
                    bloodRect.Y = 134;
                    break;
                case 4: bloodRect.X = 0;
                    bloodRect.Y = 201;
                    break;
            }

            // Character IDs 0 to 3 map to the four portrait positions. Any other ID leaves
            // bloodPoint at (0, 0).
            switch (CharacterIDForBloodSplat)
            {
                case 0:
                    bloodPoint.X = GuiPos.CHARACTER01_PORTRAIT_POINT.X;
                    bloodPoint.Y = GuiPos.CHARACTER01_PORTRAIT_POINT.Y;
                    break;
                case 1:
                    bloodPoint.X = GuiPos.CHARACTER02_PORTRAIT_POINT.X;
                    bloodPoint.Y = GuiPos.CHARACTER02_PORTRAIT_POINT.Y;
                    break;
                case 2:
                    bloodPoint.X = GuiPos.CHARACTER03_PORTRAIT_POINT.X;
                    bloodPoint.Y = GuiPos.CHARACTER03_PORTRAIT_POINT.Y;
                    break;
                case 3:
                    bloodPoint.X = GuiPos.CHARACTER04_PORTRAIT_POINT.X;
                    bloodPoint.Y = GuiPos.CHARACTER04_PORTRAIT_POINT.Y;
                    break;
            }
            // A fixed one-second lifetime, unlike the text overlay, whose time scales with its
            // multiplier.
            timer = new System.Windows.Forms.Timer();
            timer.Interval = 1000;
            timer.Tick += new EventHandler(timer_Tick);
            timer.Start();
            WorldMap.m_BloodSplatToDraw.Add(this);
        }

        private void timer_Tick(System.Object sender, System.EventArgs e)
        {
            WorldMap.m_BloodSplatToDraw.Remove(this);
            timer.Stop();
        }
    }

    /// <summary>
    /// Sorts by m_Distance only. m_CombatantIndex takes no part in the comparison, so equal
    /// distances count as equal whatever their indexes.
    /// </summary>
    private class CharacterDistance : IComparable
    {
        public double m_Distance;
        public double m_CombatantIndex;

        int IComparable.CompareTo(Object obj)
        {
            // The cast throws if obj is not a CharacterDistance. A null obj makes the distance
            // read below throw.
            CharacterDistance c = (CharacterDistance)obj;

            if (this.m_Distance > c.m_Distance)
            {
                return 1;
            }
            else if (this.m_Distance < c.m_Distance)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }

        public CharacterDistance()
        {
            m_Distance = 0;
            m_CombatantIndex = 0;
        }
    }

    /// <summary>
    /// A button with the Selectable style turned off, so it cannot receive focus when clicked.
    /// </summary>
    public class UnSelectableButton : Button
    {
        public UnSelectableButton()
        {
            this.SetStyle(ControlStyles.Selectable, false);
        }
    }

    #region Camp and Cast Spell and start window
    /// <summary>
    /// Shows the spell picker as a modal dialog and then acts on Globals.SpellID, branching on the
    /// spell's effectType. The party spells and effect-type 0 spells are cast right here. Other
    /// effect-type 1 spells and effect-type 2 spells only set selection flags and wait for a
    /// target.
    /// </summary>
    private void LaunchCastSpellWindow()
    {
        // Clears any half-finished targeting first, so leftover flags cannot mix with the new
        // spell's flags.
        CancelTargeting();

        LandOfArcania.CastSpell castSpellWindow = new LandOfArcania.CastSpell();
        DialogResult result = castSpellWindow.ShowDialog(this);

        Invalidate();
        if (result == DialogResult.Cancel)
        {
            InitializeGame.Log("Party canceled out of the Cast Spell Dialog.");
        }
        else
        {
            InitializeGame.Log("Spell ID: " + Globals.SpellID.ToString());

            // The first two decimal digits of SpellID are the level and the index within that
            // level: 34 gives level 3, spell 4. SpellID must have at least two digits, and any
            // digits after the second are ignored.
            int spellLevel = Int32.Parse(Globals.SpellID.ToString()[0].ToString());
            int spellIDInLevel = Int32.Parse(Globals.SpellID.ToString()[1].ToString());

            MagicSpell spell = Globals.ReturnMagicSpell(spellLevel, spellIDInLevel);
            // Stored on the form before the ID check, so it is replaced even when the lookup
            // returns the unknown spell.
            m_MagicSpell = spell;

            // An ID of -1 marks an unknown spell. Nothing is cast, but the GUI refresh at the end
            // still runs.
            if (spell.ID == -1)
            {
                InitializeGame.Log("***ERROR.  Unknown spell has been selected.");
            }
            else
            {
                m_SpellMissileImagePos.X = spell.m_ImagePos.X;
                m_SpellMissileImagePos.Y = spell.m_ImagePos.Y;

                // Effect type 1 spells act on portraits. They use a 66-by-66 sprite whose
                // animation restarts at frame 0.
                if (spell.effectType == 1)
                {
                    m_SpellSize.Width = 66;
                    m_SpellSize.Height = 66;

                    m_SpellPortraitFrame = 0;

                    // These three spells are picked out by name and affect the whole party, so
                    // they need no target choice.
                    if (spell.name.Equals("Party Heal") || spell.name.Equals("Party Armorize") || spell.name.Equals("Create Food"))
                    {
                        InitializeGame.Log("Casting a party portrait spell!");
                        m_IsPartyPortraitSpell = true;

                        // A null target is passed because the spell covers the whole party. The
                        // portrait timer starts only if the cast worked.
                        if (CastSpellIfSuccessful(null))
                        {
                            InitializeGame.Log("starting portrait Timer");
                            m_PortraitSpellTimer.Start();
                        }
                    }
                    else
                    {
                        // Single-target portrait spells only enter selection mode here. The cast
                        // happens later, when CastSpellOnSelectedPortrait gets a number key.
                        m_IsSpellCastPortrait = true;
                        m_IsPartyPortraitSpell = true;

                        m_SelectingPortraitTarget = true;
                    }
                }
                else if (spell.effectType == 2)
                {
                    // Only the flag is set. No cast happens in this method for effect type 2.
                    m_SelectingEnemySpellTarget = true;
                }
                else if (spell.effectType == 0)
                {
                    // Effect type 0 spells have no sprite, so the size is zeroed and the cast
                    // happens at once without a target.
                    m_SpellSize.Width = 0;
                    m_SpellSize.Height = 0;
                    m_IsSpellCast = false;

                    // On failure CastSpellIfSuccessful has already cleared the flags and refreshed
                    // the GUI, so returning early skips only a repeat refresh.
                    if (!CastSpellIfSuccessful(null))
                    {
                        return;
                    }

                    // Far Sight expires at the current time plus 2880 minutes, plus 1440 more for
                    // each caster level. A level-3 caster at minute 1000 gets 1000 + 2880 + 4320 =
                    // 8200.
                    if (spell.name.Equals("Far Sight"))
                    {
                        // Clears the flag that the successful cast just set.
                        m_IsSpellCast = false;
                        ((PartyOfCharacters)Globals.g_CharacterParty[0]).m_FarSightOn = true;
                        ((PartyOfCharacters)Globals.g_CharacterParty[0]).m_FarSightExpiration = ((PartyOfCharacters)Globals.g_CharacterParty[0]).m_TimeMinutes + 2880 + ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[m_WorldMapWhoCastSpell]).p_Level * 1440;

                        // Runs after m_FarSightOn is set, so the monster list is rebuilt with the
                        // flag already in place.
                        PopulateMonsterPartiesToView();
                    }
                }
                else
                {
                    InitializeGame.Log("***Warning: No image for spell.");
                }

                InitializeGame.Log("Spell Cast By Clicking:" + spell.name);
            }
        }
        // Runs on every path that reaches here, cancel included, so bars and buttons reflect any
        // change the dialog made.
        UpdatePlayerCharacterGuiControls();
        Invalidate();
    }

    /// <summary>
    /// Opens one member's sheet as a modal dialog. Once it closes, the status controls are
    /// refreshed in case the sheet changed the party.
    /// </summary>
    private void LaunchCharacterSheetWindow(int charNum, bool disableCycling)
    {
        CancelTargeting();
        LandOfArcania.CharacterSheet characterSheetWindow = new LandOfArcania.CharacterSheet(charNum, disableCycling, this);
        characterSheetWindow.ShowDialog();

        UpdatePlayerCharacterGuiControls();
        Invalidate();
        // Takes focus away from the form's controls after the modal window closes.
        ActiveControl = null;
    }

    /// <summary>
    /// Camping is allowed only outside a town and when no party is chasing. Otherwise a pop-up
    /// explains the refusal and nothing else happens.
    /// </summary>
    private void LaunchCampWindow()
    {
        // Runs before the chase count is read, so any change it makes to the chasing list counts
        // toward the check.
        PopulateMonsterPartiesToView();
        if (!m_AreYouInTown)
        {
            if (m_MonsterPartiesThatIsChasingYouArray.Count == 0)
            {
                LandOfArcania.Camp campWindow = new LandOfArcania.Camp(this);
                DialogResult result = campWindow.ShowDialog();
                // No means the camp was interrupted. The random camp party fights as a scout.
                if (result == DialogResult.No)
                {
                    Globals.g_RandomMonsterPartyFromCamp.m_IsScout = true;
                    InitCombat(Globals.g_RandomMonsterPartyFromCamp, true);
                }
            }
            else
            {
                LandOfArcania.PopUp monstersAreNearby = new LandOfArcania.PopUp("You cannot camp when there are monsters nearby!", "Monsters nearby!", false);
                monstersAreNearby.ShowDialog();
            }
        }
        else
        {
            LandOfArcania.PopUp cantCampHere = new LandOfArcania.PopUp("You cannot camp in a town or castle.  It's not polite.  Please exit this establishment to camp in peace.", "Can't camp while in town.", false);
            cantCampHere.ShowDialog();
        }
    }

    /// <summary>
    /// Opens the party-position window, then refreshes the status controls and clears focus, as the
    /// character sheet launcher does.
    /// </summary>
    private void LaunchPositionWindow()
    {
        CancelTargeting();
        LandOfArcania.Position positionWindow = new LandOfArcania.Position();
        positionWindow.ShowDialog();

        UpdatePlayerCharacterGuiControls();
        ActiveControl = null;
    }
    #endregion
    #region Methods dealing with spell casting
    /// <summary>
    /// Handles a key press while a portrait target is being chosen. Keys 1 to 4 (top row or keypad)
    /// name the target, Escape cancels all targeting, Enter is ignored, and any other key drops the
    /// selection.
    /// </summary>
    private void CastSpellOnSelectedPortrait(KeyEventArgs e)
    {
        if (WorldMap.m_AreYouInCombat)
        {
            // In combat the caster is the combatant whose turn it is, overriding whatever caster
            // was set before.
            m_WorldMapWhoCastSpell = ((Character)m_AllCombatants[m_AllCombatantsIterator]).m_Identifier;
        }
        // Escape clears every targeting flag through CancelTargeting, not only the portrait ones.
        if (e.KeyCode == Keys.Escape)
        {
            CancelTargeting();
            Invalidate();
            return;
        }

        switch (e.KeyCode)
        {
            // Enter leaves the selection active, so the player can still press a number.
            case Keys.Enter:
                return;
            case Keys.D1:
            case Keys.NumPad1:
                m_SpellPortraitTarget = 1;
                break;
            case Keys.D2:
            case Keys.NumPad2:
                m_SpellPortraitTarget = 2;
                break;
            case Keys.D3:
            case Keys.NumPad3:
                m_SpellPortraitTarget = 3;
                break;
            case Keys.D4:
            case Keys.NumPad4:
                m_SpellPortraitTarget = 4;
                break;
            // An unrecognised key clears only these two flags. The other targeting flags keep
            // their values.
            default:
                m_SelectingPortraitTarget = false;
                m_IsSpellCast = false;
                return;
        }

        // Targets 1 to 4 become party indexes 0 to 3. The portrait timer starts only on a
        // successful cast.
        if (CastSpellIfSuccessful((BaseCharacter)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[m_SpellPortraitTarget - 1]))
        {
            InitializeGame.Log("Starting Timer...");
            m_PortraitSpellTimer.Start();
        }
    }

    /// <summary>
    /// Performs the actual cast for the caster at m_WorldMapWhoCastSpell, then plays the sound and
    /// handles the combat turn on success or clears selection flags on failure. It redraws and
    /// refreshes the GUI whatever the outcome, and returns whether the cast worked.
    /// </summary>
    private bool CastSpellIfSuccessful(BaseCharacter targetChar)
    {
        bool didCastWork = false;

        // Success is decided by Character.CastSpell. This method only reacts to the result.
        didCastWork = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[m_WorldMapWhoCastSpell]).CastSpell(Globals.SpellID, targetChar);

        // SpellID is decoded again with the same two-digit rule as the launcher, to get the
        // spell's sound file and effect type.
        int spellLevel = Int32.Parse(Globals.SpellID.ToString()[0].ToString());
        int spellIDInLevel = Int32.Parse(Globals.SpellID.ToString()[1].ToString());

        MagicSpell Spell = Globals.ReturnMagicSpell(spellLevel, spellIDInLevel);
        if (didCastWork)
        {
            // The sound is looked up as an embedded resource under the Magic folder, using the
            // spell's soundFile name.
            LOA.LOA.PlaySoundFromMemory(SndDevice, "LOA.SoundData.Magic." + Spell.soundFile, Globals.g_volSndEfx, Globals.g_bPlaySound);

            m_IsSpellCast = true;
            // In combat a successful spell ends the caster's turn here, except for effect type 2
            // spells, whose turn is not advanced in this method.
            if (WorldMap.m_AreYouInCombat && Spell.effectType != 2)
            {
                InitializeGame.Log("***Warning. Incrementing Counter from CastSpell window.");
                IncrementAllCombatantsIterator();
            }
        }
        else
        {
            // A failed cast drops portrait, missile and spell target selection. The melee flag and
            // the cast-state flags are left unchanged.
            m_SelectingPortraitTarget = false;
            m_SelectingEnemyMissileTarget = false;
            m_SelectingEnemySpellTarget = false;
        }
        Invalidate();
        UpdatePlayerCharacterGuiControls();
        return didCastWork;
    }
    #endregion

    /// <summary>
    /// Copies the party's gold and food and the four members' hit points, magic points and names
    /// into the controls. It also recomputes each member's p_NumOfMovements as a side effect. Dead
    /// members get disabled inventory buttons, and dead or drained members get disabled spell
    /// buttons. It finishes by checking whether the whole party is dead.
    /// </summary>
    private void UpdatePlayerCharacterGuiControls()
    {
        GoldLabel.Text = ((PartyOfCharacters)Globals.g_CharacterParty[0]).p_PartyGold.ToString();
        FoodLabel.Text = ((PartyOfCharacters)Globals.g_CharacterParty[0]).p_PartyFood.ToString();


        // Maximum is set before Value because a ProgressBar throws when Value falls outside
        // Minimum to Maximum. Setting the new maximum first lets a raised current value fit.
        // Casting to int truncates any fraction.
        HealthProgressBar01.Maximum = (int)((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_MaxHitPoints;
        HealthProgressBar02.Maximum = (int)((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[1]).p_MaxHitPoints;
        HealthProgressBar03.Maximum = (int)((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[2]).p_MaxHitPoints;
        HealthProgressBar04.Maximum = (int)((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[3]).p_MaxHitPoints;

        // A current value above its maximum, or below the bar's minimum, would throw here.
        HealthProgressBar01.Value = (int)((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_CurrentHitPoints;
        HealthProgressBar02.Value = (int)((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[1]).p_CurrentHitPoints;
        HealthProgressBar03.Value = (int)((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[2]).p_CurrentHitPoints;
        HealthProgressBar04.Value = (int)((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[3]).p_CurrentHitPoints;

        MagicProgressBar01.Maximum = (int)((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_MaxMagicPoints;
        MagicProgressBar02.Maximum = (int)((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[1]).p_MaxMagicPoints;
        MagicProgressBar03.Maximum = (int)((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[2]).p_MaxMagicPoints;
        MagicProgressBar04.Maximum = (int)((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[3]).p_MaxMagicPoints;

        MagicProgressBar01.Value = (int)((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_CurrentMagicPoints;
        MagicProgressBar02.Value = (int)((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[1]).p_CurrentMagicPoints;
        MagicProgressBar03.Value = (int)((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[2]).p_CurrentMagicPoints;
        MagicProgressBar04.Value = (int)((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[3]).p_CurrentMagicPoints;

        ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_NumOfMovements = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).CalculateNumOfMovements();
        ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[1]).p_NumOfMovements = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[1]).CalculateNumOfMovements();
        ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[2]).p_NumOfMovements = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[2]).CalculateNumOfMovements();
        ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[3]).p_NumOfMovements = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[3]).CalculateNumOfMovements();

        CharacterName01.Text = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_Name;
        CharacterName02.Text = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[1]).p_Name;
        CharacterName03.Text = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[2]).p_Name;
        CharacterName04.Text = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[3]).p_Name;

        // A dead member's inventory button is disabled and shows the tile cut from WORLD_TILES at
        // (272, 316), instead of the normal inventory image.
        if (((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_IsDead)
        {
            InventoryButton01.BackgroundImage = m_GuiPos.WORLD_TILES.Clone(new Rectangle(new Point(272, 316), InventoryButton01.Size), GlobalBitmaps.g_pf);
            InventoryButton01.Enabled = false;
        }
        else
        {
            InventoryButton01.Enabled = true;
            InventoryButton01.BackgroundImage = m_GuiPos.INVENTORY_BITMAP;
        }

        if (((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[1]).p_IsDead)
        {
            InventoryButton02.Enabled = false;
            InventoryButton02.BackgroundImage = m_GuiPos.WORLD_TILES.Clone(new Rectangle(new Point(272, 316), InventoryButton01.Size), GlobalBitmaps.g_pf);
        }
        else
        {
            InventoryButton02.Enabled = true;
            InventoryButton02.BackgroundImage = m_GuiPos.INVENTORY_BITMAP;
        }

        if (((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[2]).p_IsDead)
        {
            InventoryButton03.Enabled = false;
            InventoryButton03.BackgroundImage = m_GuiPos.WORLD_TILES.Clone(new Rectangle(new Point(272, 316), InventoryButton01.Size), GlobalBitmaps.g_pf);
        }
        else
        {
            InventoryButton03.Enabled = true;
            InventoryButton03.BackgroundImage = m_GuiPos.INVENTORY_BITMAP;
        }

        if (((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[3]).p_IsDead)
        {
            InventoryButton04.Enabled = false;
            InventoryButton04.BackgroundImage = m_GuiPos.WORLD_TILES.Clone(new Rectangle(new Point(272, 316), InventoryButton01.Size), GlobalBitmaps.g_pf);
        }
        else
        {
            InventoryButton04.Enabled = true;
            InventoryButton04.BackgroundImage = m_GuiPos.INVENTORY_BITMAP;
        }

        // The spell button is disabled when magic points are 0 or less or the member is dead. It
        // then shows the tile at (272, 345).
        if (((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_CurrentMagicPoints <= 0 || ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_IsDead)
        {
            CharacterCastSpell01.Enabled = false;
            CharacterCastSpell01.BackgroundImage = m_GuiPos.WORLD_TILES.Clone(new Rectangle(new Point(272, 345), CharacterCastSpell01.Size), GlobalBitmaps.g_pf);
        }
        else
        {
            CharacterCastSpell01.Enabled = true;
            CharacterCastSpell01.BackgroundImage = m_GuiPos.CHARACTER_MAGIC_U;
        }

        if (((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[1]).p_CurrentMagicPoints <= 0 || ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[1]).p_IsDead)
        {
            CharacterCastSpell02.Enabled = false;
            CharacterCastSpell02.BackgroundImage = m_GuiPos.WORLD_TILES.Clone(new Rectangle(new Point(272, 345), CharacterCastSpell01.Size), GlobalBitmaps.g_pf);
        }
        else
        {
            CharacterCastSpell02.Enabled = true;
            CharacterCastSpell02.BackgroundImage = m_GuiPos.CHARACTER_MAGIC_U;
        }

        if (((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[2]).p_CurrentMagicPoints <= 0 || ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[2]).p_IsDead)
        {
            CharacterCastSpell03.Enabled = false;
            CharacterCastSpell03.BackgroundImage = m_GuiPos.WORLD_TILES.Clone(new Rectangle(new Point(272, 345), CharacterCastSpell01.Size), GlobalBitmaps.g_pf);
        }
        else
        {
            CharacterCastSpell03.Enabled = true;
            CharacterCastSpell03.BackgroundImage = m_GuiPos.CHARACTER_MAGIC_U;
        }

        if (((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[3]).p_CurrentMagicPoints <= 0 || ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[3]).p_IsDead)
        {
            CharacterCastSpell04.Enabled = false;
            CharacterCastSpell04.BackgroundImage = m_GuiPos.WORLD_TILES.Clone(new Rectangle(new Point(272, 345), CharacterCastSpell01.Size), GlobalBitmaps.g_pf);
        }
        else
        {
            CharacterCastSpell04.Enabled = true;
            CharacterCastSpell04.BackgroundImage = m_GuiPos.CHARACTER_MAGIC_U;
        }

        // Bars whose maximum reaches 100 or more are drawn 55 pixels wide instead of 65. A maximum
        // of 99 keeps the wide bar.
        if (MagicProgressBar01.Maximum >= 100)
        {
            MagicProgressBar01.Size = new Size(55, 7);
        }
        else
        {
            MagicProgressBar01.Size = new Size(65, 7);
        }

        if (MagicProgressBar02.Maximum >= 100)
        {
            MagicProgressBar02.Size = new Size(55, 7);
        }
        else
        {
            MagicProgressBar02.Size = new Size(65, 7);
        }

        if (MagicProgressBar03.Maximum >= 100)
        {
            MagicProgressBar03.Size = new Size(55, 7);
        }
        else
        {
            MagicProgressBar03.Size = new Size(65, 7);
        }

        if (MagicProgressBar04.Maximum >= 100)
        {
            MagicProgressBar04.Size = new Size(55, 7);
        }
        else
        {
            MagicProgressBar04.Size = new Size(65, 7);
        }

        if (HealthProgressBar01.Maximum >= 100)
        {
            HealthProgressBar01.Size = new Size(55, 7);
        }
        else
        {
            HealthProgressBar01.Size = new Size(65, 7);
        }

        if (HealthProgressBar02.Maximum >= 100)
        {
            HealthProgressBar02.Size = new Size(55, 7);
        }
        else
        {
            HealthProgressBar02.Size = new Size(65, 7);
        }

        if (HealthProgressBar03.Maximum >= 100)
        {
            HealthProgressBar03.Size = new Size(55, 7);
        }
        else
        {
            HealthProgressBar03.Size = new Size(65, 7);
        }

        if (HealthProgressBar04.Maximum >= 100)
        {
            HealthProgressBar04.Size = new Size(55, 7);
        }
        else
        {
            HealthProgressBar04.Size = new Size(65, 7);
        }

        // Update repaints each control's invalid area right away, before the form's own Invalidate
        // below.
        TimeLabel.Update();
        FoodLabel.Update();
        HealthProgressBar01.Update();
        HealthProgressBar02.Update();
        HealthProgressBar03.Update();
        HealthProgressBar04.Update();
        MagicProgressBar01.Update();
        MagicProgressBar02.Update();
        MagicProgressBar03.Update();
        MagicProgressBar04.Update();

        InventoryButton01.Update();
        InventoryButton02.Update();
        InventoryButton03.Update();
        InventoryButton04.Update();

        CharacterCastSpell01.Update();
        CharacterCastSpell02.Update();
        CharacterCastSpell03.Update();
        CharacterCastSpell04.Update();

        Invalidate();

        // Only when all four members are dead does the death dialog open. One living member keeps
        // the game going. A fight still on is ended first, as the monster's-turn check does.
        int counter = 0;
        foreach (Character c in ((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty)
        {
            if (c.p_IsDead)
            {
                counter++;
            }
        }
        if (counter == 4) { if (m_AreYouInCombat) DeInitCombat(); DisplayCombatDeathWindow(); }
    }

    /// <summary>
    /// Shows the death dialog unless m_ClosedByPressingLittleX is already 1. Abort ends with
    /// GAME_STATE -1. Any other result clears the monster lists, stops the music, sets GAME_STATE
    /// 3, and disposes the form.
    /// </summary>
    private void DisplayCombatDeathWindow()
    {
        // Abort adds one to this counter, so once it reads 1 later calls skip the dialog.
        if (m_ClosedByPressingLittleX != 1)
        {
            LandOfArcania.CombatDeath combatDeath = new LandOfArcania.CombatDeath();
            DialogResult result = combatDeath.ShowDialog(this);

            // Abort increments the counter before disposing the form.
            if (result == DialogResult.Abort)
            {
                this.m_ClosedByPressingLittleX++;              
                Globals.GAME_STATE = -1;
                this.Dispose();
            }
            else
            {
                // Both monster lists are static, so they are cleared here before the form is
                // disposed.
                m_MonsterPartiesToDrawOnScreenArray.Clear();
                m_MonsterPartiesThatIsChasingYouArray.Clear();

                m_SoundEffects.StopPlayingMusic();
                worldMap.m_WorldMapMidiTimer.Stop();

                Globals.GAME_STATE = 3;
                this.Dispose();
            }
        }
    }

    /// <summary>
    /// Resets all eight targeting and cast-state flags in one step, then redraws. Each launcher
    /// calls it before opening its window.
    /// </summary>
    private void CancelTargeting()
    {
        m_IsSpellCast = false;
        m_IsMissleFired = false;
        m_IsSpellCastPortrait = false;
        m_IsPartyPortraitSpell = false;
        m_SelectingPortraitTarget = false;
        m_SelectingEnemeyMeleeTarget = false;
        m_SelectingEnemyMissileTarget = false;
        m_SelectingEnemySpellTarget = false;

        Invalidate();
    }

    /// <summary>
    /// Gives each chasing party a random step count for the terrain type and writes it to
    /// m_NumOfSteps. Through the ref parameter it reports the largest count given. With no chasing
    /// parties, nMaxMovement comes back 0.
    /// </summary>
    private void AddNumOfMovementsToMonterPartyChasing(int nTerrainType, ref int nMaxMovement)
    {
        // Reset before the loop, so the result is the maximum over this call only.
        nMaxMovement = 0;
        foreach (MonsterParty m in m_MonsterPartiesThatIsChasingYouArray)
        {
            // A fresh roll for each party. With Next(25) giving 0 to 24, per runs from 4 to 100 in
            // steps of 4, so it has 25 equally likely values.
            int per = ((Globals.rng.Next(25)+1) * 4);
            InitializeGame.Log("Percent: " + per.ToString());
            int numberOfStepsMonsterCanTake = 0;

            switch (nTerrainType)
            {
                // Terrain 0 steps: 3 when per is 4 to 16 (4 of 25 values), 2 when per is 20 to 48
                // (8 values), 1 when per is 52 to 88 (10 values), and 0 when per is 92 to 100 (3
                // values).
                case 0:
                    InitializeGame.Log("Swamp Terrain! Monsters may move a lot!");
                    if (per < 20)
                    {
                        numberOfStepsMonsterCanTake = 3;
                    }
                    else if (per < 50)
                    {
                        numberOfStepsMonsterCanTake = 2;
                    }
                    else if (per < 90)
                    {
                        numberOfStepsMonsterCanTake = 1;
                    }
                    else
                    {
                        numberOfStepsMonsterCanTake = 0;
                    }
                    break;
                // Terrain 3: one step when per is 4 to 48 (12 of 25 values), otherwise none.
                case 3:
                    if (per < 50)
                    {
                        InitializeGame.Log("Road Terrain! MonsterParty moves 1.");
                        numberOfStepsMonsterCanTake = 1;
                    }
                    else
                    {
                        InitializeGame.Log("Road Terrain! MonsterParty moves 0.");
                        numberOfStepsMonsterCanTake = 0;
                    }
                    break;
                // Terrain 1 steps: 2 when per is 4 to 12 (3 values), 1 when per is 16 to 72 (15
                // values), and 0 when per is 76 to 100 (7 values).
                case 1:
                    InitializeGame.Log("Grass Terrain! Monsters may move 2,1,0!");
                    if (per < 14)
                    {
                        numberOfStepsMonsterCanTake = 2;
                    }
                    else if (per < 74)
                    {
                        numberOfStepsMonsterCanTake = 1;
                    }
                    else
                    {
                        numberOfStepsMonsterCanTake = 0;
                    }
                    break;
                // Terrain 2 never gives zero: 2 steps when per is 4 to 72 (18 values), otherwise
                // 1.
                case 2:
                    InitializeGame.Log("Grass Terrain! Monsters may move a little 2,1!");
                    if (per < 75)
                    {
                        numberOfStepsMonsterCanTake = 2;
                    }
                    else
                    {
                        numberOfStepsMonsterCanTake = 1;
                    }
                    break;
                // An unknown terrain type is logged, and the party gets 0 steps.
                default:
                    InitializeGame.Log("***Error: Cannot determine terrain type to move monster party.");
                    break;
            }

            // The count is written to every chasing party, zero included, so no party keeps a step
            // count from the previous call.
            m.m_NumOfSteps = numberOfStepsMonsterCanTake;

            // Only a larger count replaces the running maximum, so ties leave it unchanged.
            if (numberOfStepsMonsterCanTake > nMaxMovement)
            {
                nMaxMovement = numberOfStepsMonsterCanTake;
            }
        }
    }
}

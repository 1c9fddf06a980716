/*
 * Drives the world map form's timed and mouse-driven behaviour: talking to town NPCs, stepping
 * through combat turns on a timer, blinking the active character, animating portrait spells,
 * laying out party, monsters and terrain obstacles on the combat board, keeping the music matched
 * to the area or to combat, and turning clicks into key events. Combat turn state lives in shared
 * fields such as m_AllCombatants and m_AllCombatantsIterator, which the combat tick and the mouse
 * handler both read and advance through IncrementAllCombatantsIterator. Board setup runs in a
 * fixed order: party cells are reserved first, then monsters are placed, then obstacles are chosen
 * for the terrain and placed in the cells left over. Mouse clicks are turned into KeyEventArgs and
 * passed to CombatForm_KeyUp or WorldMap_KeyDown, so clicks and keystrokes share one handling
 * path.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

public partial class WorldMap : Form
{
    #region General Form Methods

    /// <summary>
    /// Matches the first NPC in the current town whose location equals either of the two points,
    /// then opens a merchant, healer or general NPC dialog. Each dialog receives the value returned
    /// by Clone, not the town list entry itself.
    /// </summary>
    private void TalkToNPC(Point npcLocation1, Point npcLocation2)
    {
        NPC_Town currentTown = Globals.ReturnNPC_TownFromString(m_TownNameYouAreIn);
        bool IsNPC = false;
        // The constructed value is only read when a match sets IsNPC, so it exists to give the
        // local a definite value.
        NPC_INFO currentNPC = new NPC_INFO();

        // Find the NPC you want to Talk to.
        foreach (NPC_INFO n in currentTown.m_NPC_InTown)
            if (n.m_LocInTown == npcLocation1 || n.m_LocInTown == npcLocation2)
            {
                // The break makes the first listed NPC win when more than one stands on the two
                // points.
                currentNPC = n.Clone();
                IsNPC = true;
                break;
            }

        if (IsNPC)
        {
            // The merchant flag is tested before the healer flag, so an NPC marked as both only
            // opens the merchant window.
            if (currentNPC.m_isMerchant)
            {
                var merchantWindow = new LandOfArcania.Transaction(currentNPC, this);
                merchantWindow.ShowDialog();
                // The party gold is shown again after the modal dialog closes, because a purchase
                // or sale can change it.
                GoldLabel.Text = ((PartyOfCharacters)Globals.g_CharacterParty[0]).p_PartyGold.ToString();
            }
            else if (currentNPC.m_isHealer)
            {
                var healerWindow = new LandOfArcania.TownHealer(currentNPC, this);
                healerWindow.ShowDialog();
                healerWindow.Dispose();
            }
            else
            {
               // Every NPC that is neither merchant nor healer falls through to the general
               // interaction dialog.
               var NPCWindow = new SolraTec.NPCInteraction(currentNPC);
               NPCWindow.ShowDialog();
               NPCWindow.Dispose();
               // Gold and food are both refreshed, because a general NPC interaction can change
               // either of them.
               GoldLabel.Text = ((PartyOfCharacters) Globals.g_CharacterParty[0]).p_PartyGold.ToString();
               FoodLabel.Text = ((PartyOfCharacters)Globals.g_CharacterParty[0]).p_PartyFood.ToString();
                // Runs after every general conversation, so that an NPC who leaves once a quest is
                // finished vanishes from the town right away.
                RepopulateNPCListForCompletedQuests();
            }
                
        }
        else
            InitializeGame.Log("There is no one there to talk to.");
    }
    #endregion

    #region Combat

    // Combat TImer, Incremental Method
    public void CombatTimer_Tick(Object sender, EventArgs eArgs)
    {
        // Used to to control the speed of the "animation" that goes during combat.
        int elapsedTime = ArcaniaTime.returnElapsedTimeFromStartCall();
        // First timing phase: while a combatant's step animation is running (bStarted set), ticks
        // return early until the elapsed value reaches 100.
        if (elapsedTime < 100 && ArcaniaTime.bStarted) return;
        else if (elapsedTime >= 100 && ArcaniaTime.bStarted)
        {
            // When the step time is up, the flag is cleared, the combatant is moved back to
            // m_OriginalLocationInCombat, its highlight is cleared and the turn passes to the next
            // combatant.
            ArcaniaTime.bStarted = false;
            ((BaseCharacter)m_AllCombatants[m_AllCombatantsIterator]).p_FightingPosY = m_OriginalLocationInCombat.Y;
            ((BaseCharacter)m_AllCombatants[m_AllCombatantsIterator]).p_FightingPosX = m_OriginalLocationInCombat.X;
            UpdateActivePlayerHighlightName(true);
            IncrementAllCombatantsIterator();
        }

        // Check to see if all of the monsters are dead
        int DeadMonstersCheck = 0;
        // Victory is judged by counting dead monsters against the party size. A monster party with
        // no members counts as beaten on the first tick, since 0 equals 0.
        foreach (BaseCharacter m in m_MonsterPartyToFight.MonstersInMonsterParty)
            if (m.p_IsDead)
                DeadMonstersCheck++;

        if (DeadMonstersCheck == m_MonsterPartyToFight.MonstersInMonsterParty.Count)
        {
            InitializeGame.Log("You Win!!!");
            // Marks the whole monster party dead, which ends this combat for the rest of the game
            // code.
            m_MonsterPartyToFight.p_IsDead = true;

            // Both combat timers are stopped so that this tick and the blink stop firing once the
            // fight is over.
            m_CombatTimer.Stop();
            m_BlinkActiveCharacterTimer.Stop();
            UpdateActivePlayerHighlightName(true);

            // Swaps input handling back to the map: the combat KeyUp handler is detached, and the
            // map KeyDown handler is attached again unless bHandleKeyUp is set.
            KeyUp -= CombatForm_KeyUp;
            if (!bHandleKeyUp)
                KeyDown += WorldMap_KeyDown;

            // Add the total Experience to the player characters.
            foreach (Character c in (((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty))
                if (!c.p_IsDead)
                    c.p_Experience += this.m_TotalExperince;

            // Each living character gets the full m_TotalExperince rather than a share of it. The
            // total is then reset so the next fight starts from zero.
            m_TotalExperince = 0;

            // Enter Victory Screen
            if (    m_MonsterPartyToFight.m_Treasure_Food   == 0 &&
                    m_MonsterPartyToFight.m_Treasure_Gold   == 0 &&
                    m_MonsterPartyToFight.m_Treasure_Armor.Count    == 0 &&
                    m_MonsterPartyToFight.m_Treasure_Items.Count    == 0 &&
                    m_MonsterPartyToFight.m_Treasure_Weapons.Count  == 0)
            {
                // The plain popup is used only when all five treasure kinds are empty. Any gold,
                // food, armour, item or weapon sends the party to the CombatVictory window
                // instead.
                var popup = new LandOfArcania.PopUp(  "You have emerged victorious from this battle.  You scan the battleground but do not find anything of practical use.  You search one more time to make sure there is nothing of importance left behind before continuing your quest.", "Combat Victory", false );
                popup.ShowDialog();

            }
            else
            {
                // The victory window gets this form so it can hand the treasure to the party
                // before the party moves on the map.
                var combatVictoryWindow = new CombatVictory(m_MonsterPartyToFight, this);
                combatVictoryWindow.ShowDialog();
                combatVictoryWindow.Dispose();
                
                // If you stepped on the cabin let the treasure chest trigger event go, then move after you get the treasure.
                if (CabinAndHotSpot.g_StepOnCabin)
                    MoveWorldParty(m_CabinCombatMoveDirection);

                // A value of -1 means no quest finishes with this fight. Any other value is passed
                // to CompletedQuest for the party.
                if (CabinAndHotSpot.g_QuestNumberCompletedAfterCombat != -1)
                    ((PartyOfCharacters)(Globals.g_CharacterParty[0])).CompletedQuest(
                        CabinAndHotSpot.g_QuestNumberCompletedAfterCombat);

                // The cabin flags are cleared only after the treasure window and the post-combat
                // move have used them.
                CabinAndHotSpot.g_StepOnCabin = false;
                CabinAndHotSpot.BumpedIntoID = -1;

                Invalidate();
                
                // An exact match on the monster party name shows the special siege machine message
                // after the treasure window.
                if(m_MonsterPartyToFight.p_MonsterPartyName.Equals("Krovia Siege Machine Orcs"))
                {
                    var popup = new LandOfArcania.PopUp( "You kill the monsters that were guarding the siege machine and you proceed to do as much damage as you can.  You slash the ropes and bash the controls, but fortunately you find some torches and oil and put them to good use.  Within 15 seconds the machine is up in flames.  There is smoke everywhere now and orcs and trolls are running in all directions.  Good job.", "Siege Machine", false );
                    popup.ShowDialog();
                }
            }

            // The quest marker is reset on both paths, whether or not there was treasure, so a
            // stale quest number cannot carry over into the next fight.
            CabinAndHotSpot.g_QuestNumberCompletedAfterCombat = -1;
            CabinAndHotSpot.DeInitCabinHotSpotCombat();
            m_IsMonsterMoving = false;

            // The combat action buttons are hidden and the map controls below are shown again,
            // restoring the map interface.
            CombatMagicButton.Hide();
            CombatMeleeButton.Hide();
            CombatMissileButton.Hide();
            CombatInventoryButton.Hide();

            GoldLabel.Show();
            FoodLabel.Show();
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
            WorldMapMainMenuButton.Show();


            // Labels are refreshed after the victory dialogs, which may have added gold or food.
            GoldLabel.Text                  = ((PartyOfCharacters)Globals.g_CharacterParty[0]).p_PartyGold.ToString();
            FoodLabel.Text                  = ((PartyOfCharacters)Globals.g_CharacterParty[0]).p_PartyFood.ToString();

            UpdatePlayerCharacterGuiControls();

            // Level-up is checked only after experience has been added above. The state change
            // itself is the m_AreYouInCombat flag cleared just below.
            InitializeGame.Log("Setting Game State to Game_WorldMap");
            ((PartyOfCharacters)Globals.g_CharacterParty[0]).CheckForLevelUp();

            m_AreYouInCombat = false;
            Invalidate();
            return;
        }

        // Monsters and Dead Player Characters Can't Take turns.
        else if (!((BaseCharacter)m_AllCombatants[m_AllCombatantsIterator]).m_IsMonster &&
        ((BaseCharacter)m_AllCombatants[m_AllCombatantsIterator]).p_IsDead) IncrementAllCombatantsIterator();

        // If the current iteration isn't a monster,
        // highlight the active character name,
        // and wait for the user to enter a keystroke and then advance to next character.
        if (!((BaseCharacter)m_AllCombatants[m_AllCombatantsIterator]).m_IsMonster)
        {
            // A living player character's turn: its name stays highlighted while the handler waits
            // for key or mouse input.
            UpdateActivePlayerHighlightName(false);

            // Used to to control the speed of the "animation" that goes during combat.
            elapsedTime = ArcaniaTime.returnElapsedTimeFromStartCall();
            // Second timing phase, for player moves: ticks return early while no move has started
            // and the elapsed value is under 1000. Once a move has started and more than 1000 has
            // elapsed, the character is put back at its original spot and the turn advances.
            if (elapsedTime < 1000 && !ArcaniaTime.bStarted) return;
            else if (elapsedTime > 1000 && ArcaniaTime.bStarted)
            {
                ((BaseCharacter)m_AllCombatants[m_AllCombatantsIterator]).p_FightingPosY = m_OriginalLocationInCombat.Y;
                ((BaseCharacter)m_AllCombatants[m_AllCombatantsIterator]).p_FightingPosX = m_OriginalLocationInCombat.X;
                UpdateActivePlayerHighlightName(true);
                ArcaniaTime.bStarted = false;
                IncrementAllCombatantsIterator();
            }
        }
        // Otherwise if its a monster make it move.
        else
        {
            // Dead monsters lose their turn at once, and no further checks run on this tick.
            if (((BaseCharacter)m_AllCombatants[m_AllCombatantsIterator]).p_IsDead)
            {
                IncrementAllCombatantsIterator();
                return;
            }

            // Clears the player highlight while a monster is acting.
            UpdateActivePlayerHighlightName(true);

            // Defeat is checked on monster turns by counting dead party members.
            int DeadPCCheck = 0;
            foreach (BaseCharacter pc in ((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty)
                if (pc.p_IsDead)
                    DeadPCCheck++;

            // The fixed 4 matches the four party slots that PopulateCurrentCombatObstacles reads
            // by index 0 to 3.
            if (DeadPCCheck == 4)
            {
                InitializeGame.Log("You Lose!!!");
                // Combat is torn down before the death window opens, so the window appears over
                // the map state rather than live combat.
                DeInitCombat();
                DisplayCombatDeathWindow();
                return;
            }

            // Monsters wait while combat text is still queued for drawing, so messages are not
            // overwritten mid-display.
            if (m_TextToDraw.Count != 0)
                return;

            // Monsters also wait while a portrait or party spell animation is playing. That
            // animation's own timer clears these flags when it ends.
            if (m_IsSpellCast && (m_IsSpellCastPortrait || m_IsPartyPortraitSpell))
                return;

            // Only reached for a living monster when no text or spell animation is pending.
            MoveMonster();
        }
    }

    /// <summary>
    /// Each blink tick steps iImage through 0 to 3 and flips m_ToggleActiveCharacterImage, then
    /// redraws so the active character alternates.
    /// </summary>
    public void BlinkActiveCharacterTimer(Object sender, EventArgs eArgs)
    {
        iImage++;
        // Wraps the frame index: 3 becomes 4 here and is reset to 0.
        if (iImage > 3)
            iImage = 0;

        if (!m_ToggleActiveCharacterImage)
            m_ToggleActiveCharacterImage = true;
        else
            m_ToggleActiveCharacterImage = false;

        Invalidate();
    }

    /// <summary>
    /// Plays the portrait spell animation: each tick redraws, moves the frame one step and counts
    /// the tick. When the count reaches m_SpellPortraitFrameStop, all spell flags are cleared and
    /// the timer stops.
    /// </summary>
    private void m_PortraitSpellTimer_Tick(Object sender, EventArgs e)
    {
        // The stop test runs before the counter is incremented, so the count being compared is the
        // number of ticks already completed.
        if (m_SpellPortraitFrameCounter == m_SpellPortraitFrameStop)
        {
            m_SpellPortraitFrameCounter = 0;
            m_IsSpellCast = false;
            m_IsSpellCastPortrait = false;
            m_IsPartyPortraitSpell = false;
            m_SelectingPortraitTarget = false;

            m_PortraitSpellTimer.Stop();
        }

        Invalidate();

        // Prepare the Frame Iterator for the next timer click.
        m_SpellPortraitFrame += m_incrPortraitCounter;

        // The step direction flips at the ends, so the frame bounces between 0 and 3. For example,
        // starting at 0 with a step of +1 it runs 1, 2, 3, 2, 1, 0, 1 and so on.
        if (m_SpellPortraitFrame == 3)
            m_incrPortraitCounter = -1;
        else if (m_SpellPortraitFrame == 0)
            m_incrPortraitCounter = 1;

        ++m_SpellPortraitFrameCounter;
    }

    /// <summary>
    /// Frees grid cells around a party member so that monsters and obstacles cannot start there.
    /// ArrayList.Remove compares Points by value and ignores points that are not in the list.
    /// </summary>
    private void RemoveAdjacentPoints(Point origin, ref ArrayList AL)
    {
        // Remove Origin
        AL.Remove(origin);

        // Remove a point to the right.
        Point pt = new Point(origin.X, origin.Y);
        // Tracing pt through this method for origin (x,y), the removed points are (x,y), (x+25,y),
        // (x+25,y+25) and (x-25,y+25), because each step changes only one coordinate of the same
        // pt.
        pt.X = origin.X + 25;
        AL.Remove(pt);

        // Remove a point below.
        pt.Y = origin.Y + 25;
        AL.Remove(pt);

        // Remove a point to the left.
        pt.X = origin.X - 25;
        AL.Remove(pt);
    }

    /// <summary>
    /// Records a footprint whose top-left corner is origin: 50 by 50 for large things and 25 by 25
    /// otherwise. These rectangles are what later placements test for overlap.
    /// </summary>
    private void AddRectangleToList(Point origin, ref ArrayList AL, bool IsLarge)
    {
        Rectangle rectangle = new Rectangle();

        if (IsLarge)
            rectangle = new Rectangle(origin.X, origin.Y, 50, 50);
        else
            rectangle = new Rectangle(origin.X, origin.Y, 25, 25);

        AL.Add(rectangle);
    }

    /// <summary>
    /// Places every obstacle in Globals.g_CurrentCombatObstacles by drawing random candidate cells
    /// from a working copy of EmptyPoints. A candidate is dropped if it is in column X 575 or if a
    /// 50 by 50 box at that cell overlaps any reserved rectangle. If the candidates run out, the
    /// remaining obstacles get no location from this method.
    /// </summary>
    private void PlaceCombatObstaclesOnCombatBoard(ref ArrayList EmptyPoints, ref ArrayList RectList, MonsterParty ms)
    {
        // copy the arraylist.
        ArrayList tempEmptyPoints = new ArrayList();

        // Candidates are drawn from and discarded from this copy, so rejecting a cell does not
        // shrink the caller's list.
        for (int i = 0; i < EmptyPoints.Count; i++)
            tempEmptyPoints.Add(new Point(((Point)(EmptyPoints[i])).X, ((Point)(EmptyPoints[i])).Y));

        int iter = 0;
        while (iter < Globals.g_CurrentCombatObstacles.Count)
        {
            // select a random point that isn't in either arraylist.
            while (tempEmptyPoints.Count != 0)
            {
                // Picks a random index into the remaining candidates.
                int emptyPointIter = Globals.rng.Next(tempEmptyPoints.Count);
                Point tryNextPoint = (Point)tempEmptyPoints[emptyPointIter];

                // if on the far edge of the forest continue.
                if (tryNextPoint.X == 575)
                {
                    tempEmptyPoints.RemoveAt(emptyPointIter);
                    continue;
                }

                // Need to check to see if a large obstacle would overlap with another Obstacle.
                Rectangle ReferenceRect = new Rectangle((Point)tempEmptyPoints[emptyPointIter], new Size(50, 50));
                bool hasIntersected = false;
                foreach (Rectangle r in RectList)
                {
                    if (ReferenceRect.IntersectsWith(r))
                    {
                        hasIntersected = true;
                        break;
                    }
                }

                if (hasIntersected)
                {
                    tempEmptyPoints.RemoveAt(emptyPointIter);
                    continue;
                }

                ((CombatObstacle)Globals.g_CurrentCombatObstacles[iter]).m_LocOnCombat = tryNextPoint;

                // The recorded footprint follows the obstacle's real size, so a small obstacle
                // reserves only 25 by 25 for later placements.
                if (((CombatObstacle)Globals.g_CurrentCombatObstacles[iter]).m_Size.Equals(new Size(50, 50)))
                    AddRectangleToList(tryNextPoint, ref RectList, true);
                else
                    AddRectangleToList(tryNextPoint, ref RectList, false);
                
                // The chosen point stays in the working copy. What stops it being chosen again is
                // the rectangle just added, because a 50 by 50 box at the same point overlaps it.
                EmptyPoints.Remove(tryNextPoint);

                break;
            }
            ++iter;
        }
    }

    /// <summary>
    /// Builds a combat board of 23 by 21 points, 25 apart (X 0 to 550, Y 0 to 500, 483 points in
    /// all). It reserves the four party positions, scatters the monsters, picks obstacles for
    /// TerrainType and places them in the cells left over.
    /// </summary>
    private void PopulateCurrentCombatObstacles(int TerrainType, ref MonsterParty ms)
    {
        // copy the arraylist.
        ArrayList tempEmptyPoints = new ArrayList();

        // Collision Arrayist containers to make drawing objects easier.
        ArrayList EmptyPoints = new ArrayList();
        // Holds every reserved footprint, first for the party and then for monsters and obstacles.
        // Any later 50 by 50 candidate that overlaps one of these is rejected.
        ArrayList RectangleList = new ArrayList();

        // Fill the board with a grid of points 25 apart.
        for (int i = 0; i < (23); i++)
            for (int j = 0; j < (21); j++)
                EmptyPoints.Add(new Point(i * 25, j * 25));

        // Modify the arraylist so that the party, is guaranteed place.
        Point partyPoint = new Point();

        // Party Member 1
        partyPoint.X = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_FightingPosX;
        // Each party member reserves a 50 by 50 footprint at its current fighting position, and
        // cells near it are removed from the grid.
        partyPoint.Y = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_FightingPosY;
        RemoveAdjacentPoints(partyPoint, ref EmptyPoints);
        AddRectangleToList(partyPoint, ref RectangleList, true);

        // Party Member 2
        partyPoint.X = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[1]).p_FightingPosX;
        partyPoint.Y = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[1]).p_FightingPosY;
        RemoveAdjacentPoints(partyPoint, ref EmptyPoints);
        AddRectangleToList(partyPoint, ref RectangleList, true);

        // Party Member 3
        partyPoint.X = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[2]).p_FightingPosX;
        partyPoint.Y = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[2]).p_FightingPosY;
        RemoveAdjacentPoints(partyPoint, ref EmptyPoints);
        AddRectangleToList(partyPoint, ref RectangleList, true);

        // Party Member 4
        partyPoint.X = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[3]).p_FightingPosX;
        partyPoint.Y = ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[3]).p_FightingPosY;
        RemoveAdjacentPoints(partyPoint, ref EmptyPoints);
        AddRectangleToList(partyPoint, ref RectangleList, true);

        // Snapshot taken after the party is reserved. Monster positions are taken out of it below,
        // and it becomes the candidate list for obstacles.
        for (int i = 0; i < EmptyPoints.Count; i++)
            tempEmptyPoints.Add(new Point(((Point)EmptyPoints[i]).X, ((Point)EmptyPoints[i]).Y));

        // Now do the same thing for the monsterParty
        int iter = 0;
        // Monsters are placed in list order. Each tries random cells until one fits, or until
        // EmptyPoints is used up.
        while (iter < ms.MonstersInMonsterParty.Count)
        {
            // select a random point that isn't in either arraylist.
            while (EmptyPoints.Count != 0)
            {
                int emptyPointIter = Globals.rng.Next(EmptyPoints.Count);
                Point tryNextPoint = (Point)EmptyPoints[emptyPointIter];

                // if on the far edge of the forest continue.
                if (tryNextPoint.X == 575)
                {
                    EmptyPoints.RemoveAt(emptyPointIter);
                    continue;
                }

                // Monsters may only start at Y of 280 or more (7 times 40). On this 25-point grid
                // that means rows 12 to 20, Y 300 to 500, because row 11 is Y 275.
                if (tryNextPoint.Y < (7 * 40))
                {
                    EmptyPoints.RemoveAt(emptyPointIter);
                    continue;
                }

                // Need to check to see if the monster would overlap with another monster or party member.
                Rectangle ReferenceRect = new Rectangle((Point)EmptyPoints[emptyPointIter], new Size(50, 50));
                // Unlike obstacle placement, this loop checks every rectangle with no early exit.
                // The outcome is the same: any overlap rejects the cell.
                bool hasIntersected = false;
                foreach (Rectangle r in RectangleList)
                    if (ReferenceRect.IntersectsWith(r))
                        hasIntersected = true;

                if (hasIntersected)
                {
                    EmptyPoints.RemoveAt(emptyPointIter);
                    continue;
                }

                ((BaseCharacter)ms.MonstersInMonsterParty[iter]).p_FightingPosX = tryNextPoint.X;
                ((BaseCharacter)ms.MonstersInMonsterParty[iter]).p_FightingPosY = tryNextPoint.Y;

                AddRectangleToList(tryNextPoint, ref RectangleList, true);
                // The monster's cell is removed from the obstacle candidates, and its footprint in
                // RectangleList keeps obstacles off the cells around it.
                tempEmptyPoints.Remove(tryNextPoint);
                break;
            }
            ++iter;
        }

        // Clear the currentCombatObstaclesAL
        Globals.g_CurrentCombatObstacles.Clear();

        // How many obstacles of each kind to add.
        int MaxTrees = 0;
        // These counts stay 0 unless the terrain case below sets them, so an unknown terrain only
        // logs and adds no obstacles.
        int MaxBoulders = 0;
        int MaxMarsh = 0;
        int MaxDesert = 0;

        // Forest gets 1 to 5 boulders. Woodlands get 1 to 15 trees and bushes plus 1 to 5
        // boulders. Marsh and desert each get 1 to 13 rolls. Ocean and plains get nothing.
        switch (TerrainType)
        {
            case (int)global::TerrainType.FOREST:
                MaxTrees = 0;
                MaxBoulders = Globals.rng.Next(5) + 1;
                break;
            case (int)global::TerrainType.OCEAN:
            case (int)global::TerrainType.PLAINS:
                // Don't do anything.
                MaxTrees = 0;
                MaxBoulders = 0;
                break;
            case (int)global::TerrainType.WOODLANDS:
                MaxTrees = Globals.rng.Next(15) + 1;
                MaxBoulders = Globals.rng.Next(5) + 1;
                break;
            case (int)global::TerrainType.MARSH:
                MaxMarsh = Globals.rng.Next(13) + 1;
                break;
            case (int)global::TerrainType.DESERT:
                MaxDesert = Globals.rng.Next(13) + 1;
                break;
            default:
                InitializeGame.Log("***Error: Unknown Terrain type in PopulateCurrentCombatObstacles!");
                break;
        }
        
        // Add Trees
        for (int i = 0; i < MaxTrees; i++)
        {
            // Six equal outcomes: four large tree types and two small bush types.
            switch (Globals.rng.Next(6) + 1)
            {
                case 1:
                    Globals.g_CurrentCombatObstacles.Add(Globals.ReturnCombatObstacleFromString("Large Tree 1"));
                    break;
                case 2:
                    Globals.g_CurrentCombatObstacles.Add(Globals.ReturnCombatObstacleFromString("Large Tree 2"));
                    break;
                case 3:
                    Globals.g_CurrentCombatObstacles.Add(Globals.ReturnCombatObstacleFromString("Large Tree 3"));
                    break;
                case 4:
                    Globals.g_CurrentCombatObstacles.Add(Globals.ReturnCombatObstacleFromString("Large Tree 4"));
                    break;
                case 5:
                    Globals.g_CurrentCombatObstacles.Add(Globals.ReturnCombatObstacleFromString("Small Bush 1"));
                    break;
                case 6:
                    Globals.g_CurrentCombatObstacles.Add(Globals.ReturnCombatObstacleFromString("Small Bush 2"));
                    break;
            }
        }

        // Add Boulders
        for (int i = 0; i < MaxBoulders; i++)
        {
            // Two of the three cases add "Boulder", so plain boulders come up twice as often as
            // the grassy kind.
            switch (Globals.rng.Next(3) + 1)
            {
                case 1:
                    Globals.g_CurrentCombatObstacles.Add(Globals.ReturnCombatObstacleFromString("Boulder"));
                    break;
                case 2:
                    Globals.g_CurrentCombatObstacles.Add(Globals.ReturnCombatObstacleFromString("Boulder with Grass"));
                    break;
                case 3:
                    Globals.g_CurrentCombatObstacles.Add(Globals.ReturnCombatObstacleFromString("Boulder"));
                    break;
            }
        }

        // Add Marsh Plants
        for (int i = 0; i < MaxMarsh; i++)
        {
            // The roll gives 1 to 3, but only 1 and 2 add a plant, so about a third of the
            // MaxMarsh rolls add nothing.
            switch (Globals.rng.Next(3) + 1)
            {
                case 1:
                    Globals.g_CurrentCombatObstacles.Add(Globals.ReturnCombatObstacleFromString("Swamp Plant"));
                    break;
                case 2:
                    Globals.g_CurrentCombatObstacles.Add(Globals.ReturnCombatObstacleFromString("Swamp Red Plant"));
                    break;
            }
        }

        // Add Desert Stones
        for (int i = 0; i < MaxDesert; i++)
        {
            // Only a roll of 1 adds a stone, so on average half of MaxDesert stones are added.
            int roll = Globals.rng.Next(2) + 1;
            if (roll == 1)
                Globals.g_CurrentCombatObstacles.Add(Globals.ReturnCombatObstacleFromString("Large Desert Stone"));
        }

        // The obstacle list is built before this call, and the snapshot given here excludes the
        // party cells and the monster cells.
        PlaceCombatObstaclesOnCombatBoard(ref tempEmptyPoints, ref RectangleList, ms);
    }

    #endregion

    #region MidiPlayer Timer
    /// <summary>
    /// Redraws the form on every tick and keeps the music in step. Music stops when MIDI is
    /// disabled. Outside combat, the track for the party's current map area is played or switched
    /// to. In combat, combat music is started once nothing is playing.
    /// </summary>
    private void m_WorldMapMidiTimer_Tick(Object sender, EventArgs e)
    {
        Invalidate();
        if (!Globals.g_bPlayMidi)
        {
            m_SoundEffects.StopPlayingMusic();
            return;
        }
        if (!m_AreYouInCombat)
        {
            // When nothing is playing, the current area's track is started.
            if (!m_SoundEffects.IsMidiPlaying())
                m_SoundEffects.PlayMidiFile(Globals.ReturnWorldMapArea(((PartyOfCharacters)Globals.g_CharacterParty[0]).m_PartyPosition).m_MidiFileName);
            else
            {
                // Track changes are held off while a transaction or chapter window is open.
                if (!Globals.AreYouInTransaction && !Globals.AreYouInChapterWindow)
                {
                    // Compares the area's MIDI file name with the track currently playing, so
                    // walking into a new area switches the music on the next tick.
                    if (!(Globals.ReturnWorldMapArea(
                        ((PartyOfCharacters) Globals.g_CharacterParty[0]).m_PartyPosition).m_MidiFileName
                        .Equals(SoundEffects.m_SndCurrentlyPlaying)))
                    {
                        InitializeGame.Log("You are not playing the right song, so stop fading changing to correct song.");
                        // Sets the stop-fading flag before the new file is played, so the old
                        // track is cut off rather than faded out.
                        SoundEffects.m_StopFadingImmediately = true;
                        m_SoundEffects.PlayMidiFile(
                            Globals.ReturnWorldMapArea(
                                ((PartyOfCharacters) Globals.g_CharacterParty[0]).m_PartyPosition).m_MidiFileName);
                    }
                }
            }
        }
        else
        {
            // The scout flag is passed through so PlayCombatMusic can choose the music by that
            // flag.
            if (!m_SoundEffects.IsMidiPlaying())
                m_SoundEffects.PlayCombatMusic(m_IsMonsterPartyScout);
        }
    }
    #endregion

    /// <summary>
    /// Turns a click into the key event the keyboard handlers already process. While a portrait
    /// target is being chosen, clicking a portrait sends its number key. On the map, clicking one
    /// of four triangles sends an arrow key. In combat, a click picks a target or a move direction
    /// for the active party member.
    /// </summary>
    private void WorldMap_MouseDown(Object sender, MouseEventArgs e)
    {
        // Valid portrait or spell target?
        if (m_SelectingPortraitTarget)
        {
            // Portrait hit boxes start at the first portrait's point and stack downward.
            int xLoc = GuiPos.CHARACTER01_PORTRAIT_POINT.X;
            int yLoc = GuiPos.CHARACTER01_PORTRAIT_POINT.Y;

            Rectangle rectTester = new Rectangle();
            // Each portrait's hit box is 66 by 66.
            rectTester.Size = new Size(66, 66);

            // There is no break after a hit, but the boxes are 96 apart and only 66 tall, so at
            // most one portrait can contain the click.
            for (int i = 0; i < ((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty.Count; i++)
            {
                rectTester.Location = new Point(xLoc, yLoc);
                if (rectTester.Contains(new Point(e.X, e.Y)))
                {
                    InitializeGame.Log("CharacterPort selected.");
                    // Portrait index 0 to 3 becomes key '1' to '4' for whichever handler is
                    // active. A party with more than four members would reach the error log.
                    switch (i)
                    {
                        case (0):
                            if (m_AreYouInCombat)
                                CombatForm_KeyUp(this, new KeyEventArgs((Keys)'1'));
                            else
                                WorldMap_KeyDown(this, new KeyEventArgs((Keys)'1'));
                            break;
                        case (1):
                            if (m_AreYouInCombat)
                                CombatForm_KeyUp(this, new KeyEventArgs((Keys)'2'));
                            else
                                WorldMap_KeyDown(this, new KeyEventArgs((Keys)'2'));
                            break;
                        case (2):
                            if (m_AreYouInCombat)
                                CombatForm_KeyUp(this, new KeyEventArgs((Keys)'3'));
                            else
                                WorldMap_KeyDown(this, new KeyEventArgs((Keys)'3'));
                            break;
                        case (3):
                            if (m_AreYouInCombat)
                                CombatForm_KeyUp(this, new KeyEventArgs((Keys)'4'));
                            else
                                WorldMap_KeyDown(this, new KeyEventArgs((Keys)'4'));
                            break;
                        default:
                            InitializeGame.Log("***Error: Unknown portrait clicked.");
                            break;
                    }
                }
                // Moves to the next portrait box: the second one starts 96 below the first, the
                // third 192 below.
                yLoc += 96;
            }
        }

        // Out of Combat and did you click in the middle of three points for the arrow keys ? 
        else if (!m_AreYouInCombat)
        {
            // Clicks outside the 600 by 560 map area are ignored.
            if (e.X > 600 || e.Y > 560) return;

            // 14/15 equals 560/600, so the lines y = m x and y = m (600 - x) are the two diagonals
            // of the map area and split it into four triangles.
            float m = 14.0f/15.0f;
            // Screen Y grows downward, so a click with Y less than m x lies above the main
            // diagonal.
            float leftRightmid = m*e.X;
            // Likewise, a click with Y less than m (600 - x) lies above the other diagonal.
            float perpendicularPoint = m*(600 - e.X);

            // Determine if you are greater than or less than the point at 600, y
            bool greaterThanLeftRight = false;
            bool greaterThanPerpendicular = false;

            if (e.Y >= leftRightmid)
                greaterThanLeftRight = false;
            else
                greaterThanLeftRight = true;

            if (e.Y >= perpendicularPoint)
                greaterThanPerpendicular = false;
            else
                greaterThanPerpendicular = true;

            // Being above both diagonals means the top triangle, which maps to Up. For example, at
            // (300,100) both line values are 280 and 100 is less, so the result is Up.
            if (greaterThanLeftRight)
                if (greaterThanPerpendicular)
                    WorldMap_KeyDown(this, new KeyEventArgs(Keys.Up));

            // Above the main diagonal but below the other is the right triangle. For example, at
            // (500,280) the values are 466.7 and 93.3, so the result is Right.
            if (greaterThanLeftRight && !greaterThanPerpendicular)
                WorldMap_KeyDown(this, new KeyEventArgs(Keys.Right));

            // Below both diagonals is the bottom triangle, which maps to Down.
            if (!greaterThanLeftRight && !greaterThanPerpendicular)
                WorldMap_KeyDown(this, new KeyEventArgs(Keys.Down));

            // Below the main diagonal but above the other is the left triangle, which maps to
            // Left.
            if (!greaterThanLeftRight)
                if (greaterThanPerpendicular)
                    WorldMap_KeyDown(this, new KeyEventArgs(Keys.Left));
        }
        // In Combat and did you click on a party member at a certain point?
        else
        {
            // Clicks do nothing during a monster's turn.
            if (((BaseCharacter)m_AllCombatants[m_AllCombatantsIterator]).m_IsMonster)
                return;

            else if (((BaseCharacter)m_AllCombatants[m_AllCombatantsIterator]).p_IsDead)
            {
                // A dead party member whose turn it is gets skipped by the click itself.
                InitializeGame.Log("Combatant is a PC... but is Dead! incrementing counter...");
                IncrementAllCombatantsIterator();
                return;
            }

            // The direction test is measured from the active character's sprite, not from the map
            // centre.
            int iCharPosX = ((BaseCharacter)m_AllCombatants[m_AllCombatantsIterator]).p_FightingPosX;
            int iCharPosY = ((BaseCharacter)m_AllCombatants[m_AllCombatantsIterator]).p_FightingPosY;

            // Account for the offset.
            iCharPosX += 25;
            // Adding 25 moves the reference point from the top-left corner to the centre of the 50
            // by 50 sprite.
            iCharPosY += 25;

            // The same 50 by 50 box is moved over each candidate target in turn to test whether it
            // contains the click.
            Rectangle rectTester = new Rectangle(new Point(0, 0), new Size(50, 50));

            // Missile and spell targeting look at every living monster. If none is hit, the click
            // falls through to melee targeting and then to movement.
            if (m_SelectingEnemyMissileTarget || m_SelectingEnemySpellTarget)
            {
                InitializeGame.Log("WorldMapMouseDown Selecting Target");
                foreach (BaseCharacter target in m_AllCombatants)
                {
                    if (!target.p_IsDead && target.m_IsMonster)
                    {
                        rectTester.X = target.p_FightingPosX;
                        rectTester.Y = target.p_FightingPosY;

                        if (rectTester.Contains(new Point(e.X, e.Y)))
                        {
                            InitializeGame.Log("Target found.");
                            m_MissileTargetID = target.m_MissileTargetID.ToString();
                            // Sends the monster's target ID as keystrokes through SendKeys, which
                            // deliver them to the focused window instead of calling the handler
                            // directly.
                            SendKeys.Send(m_MissileTargetID);
                            return;
                        }
                    }
                }
            }
            // Choose a target for a melee attack.
            if (m_SelectingEnemeyMeleeTarget)
            {
                // Melee targets come only from m_MeleeTargetList. Each target's ID letter 'A' to
                // 'F' becomes the matching key for the combat handler.
                foreach (BaseCharacter b in m_MeleeTargetList)
                {
                    rectTester.X = b.p_FightingPosX;
                    rectTester.Y = b.p_FightingPosY;

                    if (rectTester.Contains(new Point(e.X, e.Y)))
                    {
                        InitializeGame.Log("Target found.");
                        // Any ID outside 'A' to 'F' is logged and no key is sent, though the
                        // method still returns.
                        switch (b.m_MissileTargetID)
                        {
                            case ('A'):
                                CombatForm_KeyUp(this, new KeyEventArgs((Keys)'A'));
                                break;
                            case ('B'):
                                CombatForm_KeyUp(this, new KeyEventArgs((Keys)'B'));
                                break;
                            case ('C'):
                                CombatForm_KeyUp(this, new KeyEventArgs((Keys)'C'));
                                break;
                            case ('D'):
                                CombatForm_KeyUp(this, new KeyEventArgs((Keys)'D'));
                                break;
                            case ('E'):
                                CombatForm_KeyUp(this, new KeyEventArgs((Keys)'E'));
                                break;
                            case ('F'):
                                CombatForm_KeyUp(this, new KeyEventArgs((Keys)'F'));
                                break;
                            default:
                                InitializeGame.Log("***ERROR: Unknown target that was clicked.");
                                break;
                        }
                        return;
                    }
                }
            }

            // The map-area bounds check comes after targeting, so clicks outside the map can still
            // pick targets.
            if (e.X > 600 || e.Y > 560) return;

            // Same slope as the map split, but here the two lines have slopes m and -m and pass
            // through the character's centre.
            float m = 14.0f/15.0f;

            // Determine if you are greater than or less than the point at 600, y
            bool greaterThanLeftRight = false;
            bool greaterThanPerpendicular = false;

            // True when the click is on or above the line of slope m through the character.
            if ((e.Y - iCharPosY) <= m*(e.X - iCharPosX))
                greaterThanLeftRight = true;
            else
                greaterThanLeftRight = false;

            // True when the click is on or above the line of slope -m through the character.
            if ((e.Y - iCharPosY) <= m*-1*(e.X - iCharPosX))
                greaterThanPerpendicular = true;
            else
                greaterThanPerpendicular = false;

            // Above both lines is Up. For example, with the centre at (125,325), a click at
            // (125,250) has dy -75 and dx 0, which passes both tests.
            if (greaterThanLeftRight)
                if (greaterThanPerpendicular)
                {
                    InitializeGame.Log("Move up");
                    CombatForm_KeyUp(this, new KeyEventArgs(Keys.Up));
                }

            // With the same centre, a click at (200,325) has dy 0 and dx 75: 0 is at most 70 but
            // not at most -70, so the result is Right.
            if (greaterThanLeftRight && !greaterThanPerpendicular)
            {
                InitializeGame.Log("Move right");
                CombatForm_KeyUp(this, new KeyEventArgs(Keys.Right));
            }

            // Below both lines moves the character down.
            if (!greaterThanLeftRight && !greaterThanPerpendicular)
            {
                InitializeGame.Log("Move down");
                CombatForm_KeyUp(this, new KeyEventArgs(Keys.Down));
            }

            // Below the slope-m line but above the slope -m line moves the character left.
            if (!greaterThanLeftRight)
                if (greaterThanPerpendicular)
                {
                    InitializeGame.Log("Move Left");
                    CombatForm_KeyUp(this, new KeyEventArgs(Keys.Left));
                }
        }
    }

    /// <summary>
    /// Acts only in White Wall once quest 2 is complete. It removes the '&amp;' NPC, rebuilds the
    /// list of NPCs to draw and sets one hotspot cell walkable. On later calls no '&amp;' NPC
    /// remains, so only the rebuild and the hotspot write run again.
    /// </summary>
    private void RepopulateNPCListForCompletedQuests()
    {
        NPC_Town currentTown = Globals.ReturnNPC_TownFromString(m_TownNameYouAreIn);
        
        // The town name must match exactly, and IsQuestCompleted(2) must be true, or the method
        // does nothing.
        if (m_TownNameYouAreIn.Equals("White Wall") && ((PartyOfCharacters)Globals.g_CharacterParty[0]).IsQuestCompleted(2))
        {
            int indexToRemove = -1;
            // The whole list is scanned, so if several NPCs have the '&' ID, the last one is the
            // one removed.
            for (int i = 0; i < currentTown.m_NPC_InTown.Count; i++)
            {
                if (((NPC_INFO)currentTown.m_NPC_InTown[i]).m_CharID == '&')
                    indexToRemove = i;
            }

            if (indexToRemove != -1)
                currentTown.m_NPC_InTown.RemoveAt(indexToRemove);

            // The draw list is rebuilt from the town list, so the removed NPC stops being drawn at
            // once.
            m_NPCIDsToDraw.Clear();
            foreach (NPC_INFO n in currentTown.m_NPC_InTown)
                m_NPCIDsToDraw.Add(n);

            // Sets the hotspot cell at [41, 34] to HS_WALKABLE when this quest condition holds.
            Globals.m_CurrentHotSpots[41, 34] = GlobalTiles.HS_WALKABLE;
        }
    }
}

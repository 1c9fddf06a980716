using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.DirectX.Direct3D;
using System.Drawing.Imaging;

using LOA;
using System.Threading;

//
//Function:  This class is the world map window that the party
//           travels on.
//
public partial class WorldMap: System.Windows.Forms.Form
{



    //------------------------------------------
    //MoveWorldParty - Function that processed when you move
    //on the World Map.
    //------------------------------------------
    private void MoveWorldParty(int MoveDir)
    {
       

        bool SkipMonsterParties = false;

        ((PartyOfCharacters)Globals.g_CharacterParty[0]).CheckForLevelUp();

        //Get Current World Map Area
        WorldMapArea CurrentWorldMapArea = Globals.ReturnWorldMapArea(((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_PartyPosition);

        switch(MoveDir)
        {
            //Up
            case 1:
            {
                ((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_PartyPosition.Y += -1;
                break;
            }

            //Down
            case 2:
            {
                ((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_PartyPosition.Y += 1;
                break;
            }

            //Left
            case 4:
            {
                ((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_PartyPosition.X += -1;
                break;
            }

            //Right
            case 3:
            {
                ((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_PartyPosition.X += 1;
                break;
            }

            // Direction codes are 1 up, 2 down, 3 right and 4 left. Code 0 leaves the position
            // unchanged, but the step is still processed in full: the tile under the party is
            // reapplied, time passes and chasing monsters move. Any other value behaves like 0.
            case 0:
            {
                break;
            }
        }

        //Get New World Map Area
        WorldMapArea NewWorldMapArea = Globals.ReturnWorldMapArea(((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_PartyPosition);

        // The area is compared by name before and after the move, so the starting area has to be
        // read before the switch changes the position. Inside a town no area change is reported
        // and no music is started.
        if(!(CurrentWorldMapArea.m_AreaName.Equals(NewWorldMapArea.m_AreaName)) && !m_AreYouInTown)
        {
            InitializeGame.Log("Stepping onto new area:");
            InitializeGame.Log(Globals.ReturnWorldMapArea(((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_PartyPosition).m_AreaName);
            m_SoundEffects.PlayMidiFile(Globals.ReturnWorldMapArea(((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_PartyPosition).m_MidiFileName);
            
            //White Wall North area tells the player he is going the wrong way when he wants to go to Helix.
            if(!((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_bGaveFirstWarningforHelix 
               && NewWorldMapArea.m_AreaName.Equals("White Wall North Area"))
            {
                ((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_bGaveFirstWarningforHelix = true;

                // The flag is set before the dialog opens, so this hint appears only once for the
                // whole game, even if the party goes back and forth across the area border.
                new LandOfArcania.PopUp("This is not the way to Helix. You are supposed to be heading towards Helix to check-in with the sargent there.", "Help", false).ShowDialog();
            }
        }

        
        // The map is indexed as [X, Y]. Here PartyX holds the column and PartyY holds the row.
        int PartyX = ((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_PartyPosition.X;
        int PartyY = ((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_PartyPosition.Y;

        //Time spent walking on the terrain.
        int MinutesToSkip = 0;

        //All the tiles that the monsters can see before attacking
        int NumOfMonsterMovements = 0;


        //Logic to determine giving the time when walking on
        //different terrain and also when a monster party initiates
        //combat.
        switch(Globals.m_CurrentMap[PartyX, PartyY])
        {
            //Desert Terrain
            case 'w':
            // Desert tiles set MinutesToSkip to nothing, so it stays 0. Desert steps never move
            // the clock forward, never trigger meals and never end far sight. Monsters also get 0
            // movements, so chasers stand still while the party is in the desert.
            case 'x':
            case 'y':
            case 'z':
            case '{':
            case '|':
            {
                ((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_NumOfStepsInWanderingDesert++;
                // CombatTerrainType is recorded on every step so that any combat started later in
                // this method uses the terrain the party is standing on.
                Globals.CombatTerrainType = (int)TerrainType.desert;
                SoundEffects.PlaySoundFromArray(SoundEffects.sSTEPDESERT);
                AddNumOfMovementsToMonterPartyChasing(0, ref NumOfMonsterMovements);
                break;
            }


            //Swamp Terrain.
            case '\u001A':
            // A swamp step costs 45 minutes but gives chasing monsters no movement.
            case 'u':
            case '}':
            case '~':
            case '\u007F':
            case '\u0080':
            {
                ((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_NumOfStepsInWanderingDesert = 0;
                MinutesToSkip = 45;
                Globals.CombatTerrainType = (int)TerrainType.swamp;
                SoundEffects.PlaySoundFromArray(SoundEffects.sSTEPSWAMP);
                AddNumOfMovementsToMonterPartyChasing(0, ref NumOfMonsterMovements);
                break;
            }


            //Grass Terrain
            case '\0':
            // Grass costs 10 minutes. It reports 1 to AddNumOfMovementsToMonterPartyChasing.
            case '\u0006':
            case '\u0007':
            case '\u0008':
            case '\t':
            case '\u0019':
            case 'k':
            case 'l':
            case 'm':
            case 'n':
            case 'o':
            case 'p':
            case 'q':
            case 'r':
            case 's':
            {
                ((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_NumOfStepsInWanderingDesert = 0;
                Globals.CombatTerrainType = (int)TerrainType.grass;
                SoundEffects.PlaySoundFromArray(SoundEffects.sSTEPGRASS);
                MinutesToSkip = 10;
                AddNumOfMovementsToMonterPartyChasing(1, ref NumOfMonsterMovements);
                break;
            }

            //Forest Terrain
            case '\u0002':
            // Forest costs 25 minutes. It reports 2 to AddNumOfMovementsToMonterPartyChasing.
            case '\u000B':
            case '\u009B':
            case '\u009C':
            case '\u009D':
            case '\u009E':
            case '\u009F':
            case '\u00A0':
            case '\u00A1':
            {
                ((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_NumOfStepsInWanderingDesert = 0;
                Globals.CombatTerrainType = (int)TerrainType.tree;
                SoundEffects.PlaySoundFromArray(SoundEffects.sStepTrees);
                MinutesToSkip = 25;
                AddNumOfMovementsToMonterPartyChasing(2, ref NumOfMonsterMovements);
                break;
            }

            //Road Terrain: (Includes the road tiles and bridges).
            case '\n':
            // Road and bridge tiles cost only 5 minutes. They report 3 to
            // AddNumOfMovementsToMonterPartyChasing.
            case '\u000C':
            case '\r':
            case '\u000E':
            case '\u000F':
            {
                ((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_NumOfStepsInWanderingDesert = 0;
                Globals.CombatTerrainType = (int)TerrainType.road;
                SoundEffects.PlaySoundFromArray(SoundEffects.sSTEPROAD);
                MinutesToSkip = 5;
                AddNumOfMovementsToMonterPartyChasing(3, ref NumOfMonsterMovements);
                break;
            }

            // An unlisted tile costs no time and sets SkipMonsterParties, so no chaser moves or
            // attacks on this step. It still resets the desert counter.
            default:
            {
                ((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_NumOfStepsInWanderingDesert = 0;
                InitializeGame.Log("***Warning: Skipping possible monster chase. Unknown Tile: " + ((int)Globals.m_CurrentMap[PartyX,PartyY]).ToString());
                SkipMonsterParties = true;
                break;
            }
        }

        //First warning, player is a little light-headed.
        if(((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_NumOfStepsInWanderingDesert >= 50 &&
           ((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_NumOfStepsInWanderingDesert < 100 && 
           !((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_bGaveFirstWanderingDesertWarning)
        {
            // Each desert step adds exactly 1 to the counter, and any non-desert tile resets it to
            // 0. So 50 desert steps in a row trigger this warning once, provided the flag has not
            // been set earlier.
            LandOfArcania.PopUp NewWindow = new LandOfArcania.PopUp("You begin to feel a little light-headed.  These sands must be getting to your head.",
                                                                    "Light-headed", false);
            NewWindow.ShowDialog();

            ((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_bGaveFirstWanderingDesertWarning = true;
        }
        //Second time stepping on the designated Wandering Desert tiles.
        else if(((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_NumOfStepsInWanderingDesert >= 100 &&
                ((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_NumOfStepsInWanderingDesert < 150 && 
                !((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_bGaveSecondWanderingDesertWarning)
        {
            // This warning fires at 100 or more unbroken desert steps. Like the first warning, it
            // is given only once.
            LandOfArcania.PopUp NewWindow = new LandOfArcania.PopUp("You fall to your knees, your head throbbing.  You can't seem to think clearly, and you feel a strange rage to kill something, but you force those feelings away and stagger to your feet.  You don't think you can stay on these sands any longer.",
                                                                    "Un-oh", false);
            NewWindow.ShowDialog();

            ((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_bGaveSecondWanderingDesertWarning = true;
        }
        //No more chances - You are a Crazy.
        else if(((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_NumOfStepsInWanderingDesert >= 150)
        {
            // This branch has no flag, so it fires again on every further desert step once the
            // counter reaches 150.
            LandOfArcania.PopUp NewWindow = new LandOfArcania.PopUp("You cannot control this desire to kill.  Your mind has been devoured by the strange magics of these desert sands.  You are forever doomed to walk the world as a Crazy...",
                                                                    "Bad news", false);
            NewWindow.ShowDialog();

            // Every party member is marked dead here, including members who were already dead.
            foreach(Character Char in ((PartyOfCharacters)(Globals.g_CharacterParty[0])).CharacterParty)
                Char.p_IsDead = true;
        }
        
        // While in town there is no time, no meals, no far sight expiry and no monster processing.
        // The desert checks and dialogs above still run.
        if(!m_AreYouInTown)
        {
            //-*-*-*-*-*-*-*-*-*-*-*-*-*-**-*-*-*-*-**-*-*-*-*-*-*-*-*-*-*-*-*-**-*-*-*-*-
            //  Hour of the day before walking.
            //-*-*-*-*-*-*-*-*-*-*-*-*-*-**-*-*-*-*-**-*-*-*-*-*-*-*-*-*-*-*-*-**-*-*-*-*-
            int HoursInDayBefore = (((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_TimeMinutes % 1440) / 60;

            //Add in time from walking.
            ((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_TimeMinutes += MinutesToSkip;

            //Check to see if far sight spell has run out.
            if(((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_TimeMinutes > ((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_FarSightExpiration)
            {
                ((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_FarSightOn = false;
            }

            //-*-*-*-*-*-*-*-*-*-*-*-*-*-**-*-*-*-*-**-*-*-*-*-*-*-*-*-*-*-*-*-**-*-*-*-*-
            //  Hour of the day after walking.
            //-*-*-*-*-*-*-*-*-*-*-*-*-*-**-*-*-*-*-**-*-*-*-*-*-*-*-*-*-*-*-*-**-*-*-*-*-
            int HoursInDayAfter = (((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_TimeMinutes % 1440) / 60;


            //-*-*-*-*-*-*-*-*-*-*-*-*-*-**-*-*-*-*-**-*-*-*-*-*-*-*-*-*-*-*-*-**-*-*-*-*-
            //  Check for Food - Eat food.
            //-*-*-*-*-*-*-*-*-*-*-*-*-*-**-*-*-*-*-**-*-*-*-*-*-*-*-*-*-*-*-*-**-*-*-*-*-
            if((((HoursInDayBefore < 8)  && (HoursInDayAfter >= 8)) ||
                ((HoursInDayBefore < 20) && (HoursInDayAfter >= 20))))
            {
                // A meal happens when the hour of the day crosses 8 or 20. For example, 475
                // minutes (07:55) plus 10 minutes gives 485 minutes (08:05); the hour goes from 7
                // to 8, so the party eats. The check works on hour-of-day values only. So a step
                // that wraps past midnight, for example from hour 23 to hour 0, skips both tests.
                // Because steps last at most 45 minutes, one step can never cross both 8 and 20.
                foreach(Character Char in ((PartyOfCharacters)(Globals.g_CharacterParty[0])).CharacterParty)
                {
                    //If the character is not dead, take away food.
                    if(!Char.p_IsDead)
                    {
                        //This person is now going to be hungrey.
                        if(((PartyOfCharacters)(Globals.g_CharacterParty[0])).p_PartyFood == 0)
                        {
                            //Play the sound of being hit.
                            int RandomNumber = Globals.rng.Next(Char.m_SoundGotHit.Count);

                            // Random.Next(0) returns 0 without throwing, so the random pick above
                            // is harmless. The count check here stops an empty sound list from
                            // being indexed.
                            if(Char.m_SoundGotHit.Count != 0)
                                LOA.LOA.PlaySoundFromMemory(SndDevice, Char.m_SoundGotHit[RandomNumber].ToString(), Globals.g_volSndEfx, Globals.g_bPlaySound);
                            else
                                InitializeGame.Log("***ERROR: No Sound for Got Hit!!!");
                            
                            //Display the Blood.
                            DisplayBloodBitmapOnPortrait(0, Char.m_Identifier);

                            //Character loses a little blood from hunger pains.
                            //Characters are starving.
                            Char.ModifyHitPoints(-5.0);
                        }

                        ((PartyOfCharacters)(Globals.g_CharacterParty[0])).p_PartyFood -= 1;     //Minus 1 for food eaten - each person accounts for meal.
                    }
                }
            }

            //Update the GUI.
            GoldLabel.Text = ((PartyOfCharacters)(Globals.g_CharacterParty[0])).p_PartyGold.ToString();
            // The labels are refreshed after the meals so they show the food just eaten and the
            // new time.
            FoodLabel.Text = ((PartyOfCharacters)(Globals.g_CharacterParty[0])).p_PartyFood.ToString();
            TimeLabel.Text = ArcaniaTime.ReturnDateTimeFormat(((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_TimeMinutes);


            //Advise the player of the consequences of starvation.
            if(((PartyOfCharacters)(Globals.g_CharacterParty[0])).p_PartyFood == 0 &&
               !bGaveFoodWarning)
            {
                // The warning is shown only while food is exactly 0. The bGaveFoodWarning flag
                // limits it to once.
                LandOfArcania.PopUp NewWindow = new LandOfArcania.PopUp("Your party has run out of food!  It is recommended that you either buy food, or hunt for it.  Your hit points will begin to decrease over time due to starvation!" + Environment.NewLine + "Note: The short-cut key to set up camp is \"c\", or you can press the camp fire button on the bottom of the screen.",
                                                                        "Out of Food!", false);
                NewWindow.ShowDialog();

                bGaveFoodWarning = true;
            }

            //Remove the Chasing Monster Parties that are dead before the other processing.
            for(int index = m_MonsterPartiesThatIsChasingYouArray.Count - 1; index >= 0; index--)
            {
                if(((MonsterParty)(m_MonsterPartiesThatIsChasingYouArray[index])).p_IsDead)
                    m_MonsterPartiesThatIsChasingYouArray.Remove(m_MonsterPartiesThatIsChasingYouArray[index]);
            }

            //Check to see if the player is generating movements, if the player is waiting, display monsters.
            //The displaying monsters also moves them, so we dont want to keep doing it.
            if(!SkipMonsterParties)
            {
                //-------------------------------
                //NumOfMonsterMovements - is the number of times you move a chasing monster
                //      for stepping on a tile.
                for(int Move = 0; Move < NumOfMonsterMovements; Move++)
                {
                    // Each pass of the outer loop moves every active chaser at most one tile. A
                    // party with m_NumOfSteps = 2 therefore moves on passes 0 and 1. On pass 2 it
                    // drops out of the chase, even if the terrain allows more movements.
                    foreach(MonsterParty MonParty in m_MonsterPartiesThatIsChasingYouArray)
                    {
                        //-------------------------------
                        //  Only move the monster parties that are giving chase.
                        if(MonParty.m_bGiveChase)       
                        {
                            //You have exceeded the number of steps that this monster party has to
                            //chase you, so do not give chase anymore.
                            if(Move >= MonParty.m_NumOfSteps)
                            {
                                // Once the chase is cleared, the party stays out of the chase for
                                // the rest of this step. PopulateMonsterPartiesToView can set the
                                // flag again later if the party is a scout still in close range.
                                MonParty.m_bGiveChase = false;
                            }
                            else
                            {
                                //-------------------------------
                                //  Monsterparty to path toward player
                                if(FindMonsterPartyPath(MonParty.m_MonsterPartyPos, ((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_PartyPosition))
                                {
                                    // m_IsMonsterMoving stays true while the party is redrawn
                                    // along its path. It is cleared either after the combat set-up
                                    // below or after the pause.
                                    m_IsMonsterMoving = true;

                                    //-------------------------------
                                    MonParty.m_MonsterPartyPos = (Point)(m_path_nodesMP.ToArray())[1];

                                    // The screen is redrawn after each single-tile move so the
                                    // chase is shown tile by tile rather than as a jump.
                                    Render();
                                }
                                //-------------------------------
                                //  Destination reached, check for attack against close monster party.
                                if(MonParty.m_MonsterPartyPos.X == ((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_PartyPosition.X &&
                                   MonParty.m_MonsterPartyPos.Y == ((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_PartyPosition.Y)
                                {
                                    // Several chasers can reach the party's tile in the same loop.
                                    // This check lets only the first one start combat.
                                    if(!m_AreYouInCombat)
                                    {
                                        // The party that caught up is looked up through
                                        // ReturnMonsterPartyID, not taken from the loop variable.
                                        int MonsterPartyIndex = ReturnMonsterPartyID(-1);

                                        InitializeGame.Log("Un-oh. Monster Party has caught up with us. Initialize Combat: " + MonsterPartyIndex);

                                        InitCombat((MonsterParty)Globals.g_GlobalMonsterPartyList[MonsterPartyIndex], false);

                                        InitializeGame.Log("X: " + ((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_PartyPosition.X + " Y: " + ((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_PartyPosition.Y);

                                        UpdatePlayerCharacterGuiControls();

                                        base.Update();

                                        m_IsMonsterMoving = false;
                                    }
                                }
                                else
                                {
                                    //This looks like crap, but if you wait here longer, the next monster party path doesnt finish before
                                    //you can move again.
                                    //---------------------------------   
                                    Thread.Sleep(100);
                                    //---------------------------------   
                                    m_IsMonsterMoving = false;
                                }
                            }
                        }
                    }
                }
            }

            //Update the Monster List of Parties to draw.  Remove the ones that you are not in eyesight for.
            PopulateMonsterPartiesToView();
        }

        // The position is logged on every call, including calls made in town.
        InitializeGame.Log("X: " + ((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_PartyPosition.X + " Y: " + ((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_PartyPosition.Y);

        //-------------------------------
        //First time player has moved on the world map, welcome them with a popup.
        if(!((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_bGaveFirstTimeDialog)
        {
            ((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_bGaveFirstTimeDialog = true;

            // The welcome flag is set before the dialog opens, so the welcome is shown once, after
            // the first processed move.
            LandOfArcania.PopUp NewWindow = new LandOfArcania.PopUp("White Wall Castle is directly north of you." + Environment.NewLine +
                                                                    "With the little money that you have, you can buy some equipment there to help you in your journey to Helix.  Helix is directly south of White Wall, across the bay.  You can take the road there." + 
                                                                    Environment.NewLine +
                                                                    "Also, talk to people.  There is much to learn...",
                                                                    "Welcome!", false);
            NewWindow.ShowDialog();
        }

        //Check to see if players have passed any levels.
        if(!((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_bGaveFirstLevelUpDialog)
        {
            // Only living members are checked. The loop stops at the first one with unspent
            // level-up points, so the explanation appears once per game, however many members
            // level up.
            foreach(Character Char in ((PartyOfCharacters)(Globals.g_CharacterParty[0])).CharacterParty)
            {
                if(!Char.p_IsDead)
                {
                    if(Char.p_LevelUpPoints > 0)
                    {
                        LandOfArcania.PopUp NewWindow = new LandOfArcania.PopUp("Congratulations!  One of your party members has passed a level!  When you pass a level you get to increase one of your stats (strength, dexterity, intelligence, or endurance).  Click on the character's inventory button to choose which stat you want to increase.",
                                                                                "Level Up!", false);
                        NewWindow.ShowDialog();

                        ((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_bGaveFirstLevelUpDialog = true;

                        break;
                    }
                }
            }
        }



        // The character controls are refreshed last, after any deaths, starvation damage or combat
        // set-up that happened during this step.
        UpdatePlayerCharacterGuiControls();

        base.Update();
    }

    //-----------------------------------------------
    //Determines which monster parties to pull out of the array into a local
    //array to draw.  The local array is looped over and 
    //rendered.
    //-----------------------------------------------
    public static void PopulateMonsterPartiesToView()
    {
        // The view is a window 30 tiles wide and 28 tiles tall centred on the party. The left edge
        // is X - 15 and the top edge is Y - 14.
        int PlayerX = ((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_PartyPosition.X;
        int PlayerY = ((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_PartyPosition.Y;

        // Near range is left + 11 to left + 19 across and top + 10 to top + 18 down. That is X - 4
        // to X + 4 and Y - 4 to Y + 4, a 9 by 9 square around the party. Far-sight range for
        // monsters is the whole window, X - 15 to X + 14 and Y - 14 to Y + 13.
        int spot_left_edge = PlayerX - (30 / 2);
        int spot_top_edge = PlayerY - (28 / 2);


        // This near-range test decides whether a monster party chases, regardless of far sight.
        // Far sight widens only what is drawn, never who chases.
        foreach(MonsterParty MonParty in Globals.g_GlobalMonsterPartyList)
        {
            //-----------------------------------------------
            //We are the same as a map object - we can only view
            //a certain range of the world.
            //-----------------------------------------------
            if(!MonParty.p_IsDead)
            {
                //-------------------------------
                //  Add Monsters to Chasing List if they happen to be in the 
                //  screen view range.

                //If the monster party happens to be really close to the player,
                //then start them chasing the player.
                if(MonParty.m_MonsterPartyPos.X >= spot_left_edge + 11 && 
                   MonParty.m_MonsterPartyPos.X <= spot_left_edge + 30-11 &&
                   MonParty.m_MonsterPartyPos.Y >= spot_top_edge  + 10 && 
                   MonParty.m_MonsterPartyPos.Y <= spot_top_edge  + 28-10)
                {
                    //-------------------------------
                    //  Add a scout that is close to you to the chase array. - scouts can see you better.
                    if(MonParty.p_IsScout)
                    {
                        // Only scouts start chasing here. Other monster parties in near range are
                        // only drawn; their chase flag is left as it is.
                        MonParty.m_bGiveChase = true;

                        // The Contains check keeps the chase list free of duplicates, because this
                        // method runs after every move and after the menu closes.
                        if(!m_MonsterPartiesThatIsChasingYouArray.Contains(MonParty))
                            m_MonsterPartiesThatIsChasingYouArray.Add(MonParty);
                    }


                    //-------------------------------
                    if(!m_MonsterPartiesToDrawOnScreenArray.Contains(MonParty))
                        m_MonsterPartiesToDrawOnScreenArray.Add(MonParty);
                }
                else
                {
                    //Signal that the monster should stop chasing you because you are not close, and remove
                    //it from the array of monsters to chase.  This particular scenario is when a monster is 
                    //chasing you, but you happen to move really fast away from the monster, so that this
                    //clean-up logic is needed.
                    MonParty.m_bGiveChase = false;

                    // A party that falls outside near range drops its chase at once, even if it is
                    // still drawn under far sight.
                    if(m_MonsterPartiesThatIsChasingYouArray.Contains(MonParty))
                    {
                        InitializeGame.Log("Removing monster party to chase");
                        m_MonsterPartiesThatIsChasingYouArray.Remove(MonParty);
                    }
                }


                //-------------------------------
                //  Far sight option, treat the monster party as if they were on your screen view.
                if(((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_FarSightOn)
                {
                    // With far sight the full window is used, so monsters up to 15 tiles away are
                    // drawn.
                    if(MonParty.m_MonsterPartyPos.X >= spot_left_edge && 
                       MonParty.m_MonsterPartyPos.X <= spot_left_edge + 30-1 &&
                       MonParty.m_MonsterPartyPos.Y >= spot_top_edge && 
                       MonParty.m_MonsterPartyPos.Y <= spot_top_edge + 28-1)
                    {
                        if(!m_MonsterPartiesToDrawOnScreenArray.Contains(MonParty))
                            m_MonsterPartiesToDrawOnScreenArray.Add(MonParty);
                    }
                    else
                    {
                        //-------------------------------
                        //  Remove from list of monsters to draw.  They are off the visible range.
                        if(m_MonsterPartiesToDrawOnScreenArray.Contains(MonParty))
                            m_MonsterPartiesToDrawOnScreenArray.Remove(MonParty);
                        else
                        {
                            //Cleanup anything that should be marked as chasing the player, but is not, then clean it up.
                            MonParty.m_bGiveChase = false;
                        }
                    }
                }
                else
                {
                    //-------------------------------
                    //  Normal viewing range.
                    if(MonParty.m_MonsterPartyPos.X >= spot_left_edge + 11 && 
                       MonParty.m_MonsterPartyPos.X <= spot_left_edge + 30-11 &&
                       MonParty.m_MonsterPartyPos.Y >= spot_top_edge  + 10 && 
                       MonParty.m_MonsterPartyPos.Y <= spot_top_edge  + 28-10)
                    {
                        // Without far sight, drawing uses the same 9 by 9 square as the chase test
                        // above. Everything the party can see nearby is therefore also a possible
                        // chaser.
                        if(!m_MonsterPartiesToDrawOnScreenArray.Contains(MonParty))
                            m_MonsterPartiesToDrawOnScreenArray.Add(MonParty);
                    }
                    else
                    {
                        //-------------------------------
                        //  Remove from list of monsters to draw.  They are off the visible range.
                        if(m_MonsterPartiesToDrawOnScreenArray.Contains(MonParty))
                            m_MonsterPartiesToDrawOnScreenArray.Remove(MonParty);
                        else
                        {
                            //Cleanup anything that should be marked as chasing the player, but is not, then clean it up.
                            MonParty.m_bGiveChase = false;
                        }
                    }
                }
            }
            else
            {
                //If the monster party is dead, make sure its not in the chase arrary.
                if(m_MonsterPartiesThatIsChasingYouArray.Contains(MonParty))
                {
                    // Dead parties are only taken out of the chase list here. They are not removed
                    // from the draw list in this method.
                    InitializeGame.Log("Removing monster party to chase");
                    m_MonsterPartiesThatIsChasingYouArray.Remove(MonParty);
                }
            }
        }

        //-----------------------------------------------
        //Draw Cabins - draw these if they are within visiblility range.
        //-----------------------------------------------
        foreach(CabinAndHotSpot CurObject in Globals.g_GlobalCabinsAndHotSpots)
        {
            //-------------------------------
            //  Far sight option, treat the hot spot as if it were on your screen view.
            if(((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_FarSightOn)
            {
                // Hot spots use + 30 and + 28 inclusive, one tile further right and down than the
                // monster far-sight test. So a hot spot at X + 15 or Y + 14 is drawn, while a
                // monster at the same spot is not.
                if(CurObject.m_LocOnWorldMap.X >= spot_left_edge && 
                   CurObject.m_LocOnWorldMap.X <= spot_left_edge + 30 &&
                   CurObject.m_LocOnWorldMap.Y >= spot_top_edge && 
                   CurObject.m_LocOnWorldMap.Y <= spot_top_edge + 28)
                {
                    if(!m_HotSpotsToDrawOnScreenArray.Contains(CurObject))
                        m_HotSpotsToDrawOnScreenArray.Add(CurObject);
                }
                else
                {
                    //-------------------------------
                    //  Remove from list of hot spots to draw.  They are off the visible range.
                    if(m_HotSpotsToDrawOnScreenArray.Contains(CurObject))
                        m_HotSpotsToDrawOnScreenArray.Remove(CurObject);
                }
            }
            else
            {
                //-------------------------------
                //  Normal viewing range.
                if(CurObject.m_LocOnWorldMap.X >= spot_left_edge + 11 && 
                   CurObject.m_LocOnWorldMap.X <= spot_left_edge + 30-11 &&
                   CurObject.m_LocOnWorldMap.Y >= spot_top_edge  + 10 && 
                   CurObject.m_LocOnWorldMap.Y <= spot_top_edge  + 28-10)
                {
                    // The normal hot spot range is the same 9 by 9 square used for monsters.
                    if(!m_HotSpotsToDrawOnScreenArray.Contains(CurObject))
                        m_HotSpotsToDrawOnScreenArray.Add(CurObject);
                }
                else
                {
                    //-------------------------------
                    //  Remove from list of hot spots to draw.  They are off the visible range.
                    if(m_HotSpotsToDrawOnScreenArray.Contains(CurObject))
                        m_HotSpotsToDrawOnScreenArray.Remove(CurObject);
                }
            }
        }
    }

    //---------------------------------------------------
    //Button In Main Menu Screen
    //---------------------------------------------------
    public void InventoryButton01Click(Object obj, EventArgs ea)
    {
        // The four inventory buttons open the character sheet for party slots 0 to 3.
        LaunchCharacterSheetWindow(0, false);
    }
    public void InventoryButton02Click(Object obj, EventArgs ea)
    {
        LaunchCharacterSheetWindow(1, false);
    }
    public void InventoryButton03Click(Object obj, EventArgs ea)
    {
        LaunchCharacterSheetWindow(2, false);
    }
    public void InventoryButton04Click(Object obj, EventArgs ea)
    {
        LaunchCharacterSheetWindow(3, false);
    }
    private void InventoryButton01_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        if(((Character)(((PartyOfCharacters)(Globals.g_CharacterParty[0])).CharacterParty[0])).p_IsDead)
        {
            // A dead member's button shows a crop of WORLD_TILES at (272, 316). Every button uses
            // InventoryButton01's size for the crop, so all four buttons must stay the same size.
            // Clone makes a new bitmap on every press.
            this.InventoryButton01.BackgroundImage = (Image)((Bitmap)(m_GuiPos.WORLD_TILES).Clone(new Rectangle(new Point(272, 316), InventoryButton01.Size), GlobalBitmaps.g_pf));
        }
        else
        {
            // The pressed image for a living member.
            this.InventoryButton01.BackgroundImage = (Image)m_GuiPos.INVENTORY_BITMAPD;
        }
    }
    private void InventoryButton02_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        if(((Character)(((PartyOfCharacters)(Globals.g_CharacterParty[0])).CharacterParty[1])).p_IsDead)
        {
            this.InventoryButton02.BackgroundImage = (Image)((Bitmap)(m_GuiPos.WORLD_TILES).Clone(new Rectangle(new Point(272, 316), InventoryButton01.Size), GlobalBitmaps.g_pf));
        }
        else
        {
            this.InventoryButton02.BackgroundImage = (Image)m_GuiPos.INVENTORY_BITMAPD;
        }
    }
    private void InventoryButton03_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        if(((Character)(((PartyOfCharacters)(Globals.g_CharacterParty[0])).CharacterParty[2])).p_IsDead)
        {
            this.InventoryButton03.BackgroundImage = (Image)((Bitmap)(m_GuiPos.WORLD_TILES).Clone(new Rectangle(new Point(272, 316), InventoryButton01.Size), GlobalBitmaps.g_pf));
        }
        else
        {
            this.InventoryButton03.BackgroundImage = (Image)m_GuiPos.INVENTORY_BITMAPD;
        }
    }
    private void InventoryButton04_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        if(((Character)(((PartyOfCharacters)(Globals.g_CharacterParty[0])).CharacterParty[3])).p_IsDead)
        {
            this.InventoryButton04.BackgroundImage = (Image)((Bitmap)(m_GuiPos.WORLD_TILES).Clone(new Rectangle(new Point(272, 316), InventoryButton01.Size), GlobalBitmaps.g_pf));
        }
        else
        {
            this.InventoryButton04.BackgroundImage = (Image)m_GuiPos.INVENTORY_BITMAPD;
        }
    }
    private void InventoryButton01_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        if(((Character)(((PartyOfCharacters)(Globals.g_CharacterParty[0])).CharacterParty[0])).p_IsDead)
        {
            this.InventoryButton01.BackgroundImage = (Image)((Bitmap)(m_GuiPos.WORLD_TILES).Clone(new Rectangle(new Point(272, 316), InventoryButton01.Size), GlobalBitmaps.g_pf));
        }
        else
        {
            // The released image for a living member. A dead member keeps the tile crop on release
            // as well.
            this.InventoryButton01.BackgroundImage = (Image)m_GuiPos.INVENTORY_BITMAP;
        }
    }
    private void InventoryButton02_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        if(((Character)(((PartyOfCharacters)(Globals.g_CharacterParty[0])).CharacterParty[1])).p_IsDead)
        {
            this.InventoryButton02.BackgroundImage = (Image)((Bitmap)(m_GuiPos.WORLD_TILES).Clone(new Rectangle(new Point(272, 316), InventoryButton01.Size), GlobalBitmaps.g_pf));
        }
        else
        {
            this.InventoryButton02.BackgroundImage = (Image)m_GuiPos.INVENTORY_BITMAP;
        }
    }
    private void InventoryButton03_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        if(((Character)(((PartyOfCharacters)(Globals.g_CharacterParty[0])).CharacterParty[2])).p_IsDead)
        {
            this.InventoryButton03.BackgroundImage = (Image)((Bitmap)(m_GuiPos.WORLD_TILES).Clone(new Rectangle(new Point(272, 316), InventoryButton01.Size), GlobalBitmaps.g_pf));
        }
        else
        {
            this.InventoryButton03.BackgroundImage = (Image)m_GuiPos.INVENTORY_BITMAP;
        }
    }
    private void InventoryButton04_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        if(((Character)(((PartyOfCharacters)(Globals.g_CharacterParty[0])).CharacterParty[3])).p_IsDead)
        {
            this.InventoryButton04.BackgroundImage = (Image)((Bitmap)(m_GuiPos.WORLD_TILES).Clone(new Rectangle(new Point(272, 316), InventoryButton01.Size), GlobalBitmaps.g_pf));
        }
        else
        {
            this.InventoryButton04.BackgroundImage = (Image)m_GuiPos.INVENTORY_BITMAP;
        }
    }



    private void CharacterPosButton_Click(object sender, System.EventArgs e)
    {
        LaunchPositionWindow();
    }

    private void CharacterPosButton01_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        // The "D" image is the pressed look. MouseUp restores the normal image.
        this.CharacterPosButton01.Image = (Image)m_GuiPos.CHARACTER_ORDERD;
    }
    private void CharacterPosButton02_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        this.CharacterPosButton02.Image = (Image)m_GuiPos.CHARACTER_ORDERD;
    }
    private void CharacterPosButton03_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        this.CharacterPosButton03.Image = (Image)m_GuiPos.CHARACTER_ORDERD;
    }
    private void CharacterPosButton04_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        this.CharacterPosButton04.Image = (Image)m_GuiPos.CHARACTER_ORDERD;
    }

    private void CharacterPosButton01_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        this.CharacterPosButton01.Image = (Image)m_GuiPos.CHARACTER_ORDER;
    }
    private void CharacterPosButton02_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        this.CharacterPosButton02.Image = (Image)m_GuiPos.CHARACTER_ORDER;
    }
    private void CharacterPosButton03_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        this.CharacterPosButton03.Image = (Image)m_GuiPos.CHARACTER_ORDER;
    }
    private void CharacterPosButton04_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        this.CharacterPosButton04.Image = (Image)m_GuiPos.CHARACTER_ORDER;
    }
    //---------------------------------------------------
    //Button In Main Menu Screen
    //---------------------------------------------------
    public void WorldMapMainMenuClick(Object obj, EventArgs ea)
    {
        LandOfArcania.WorldMapMenu NewMenu = new LandOfArcania.WorldMapMenu(this);
        // The menu is modal and owned by this form. Everything below runs only after it closes.
        NewMenu.ShowDialog(this);

        this.Activate();
        this.BringToFront();

        //Update the Game Labels
        GoldLabel.Text = ((PartyOfCharacters)(Globals.g_CharacterParty[0])).p_PartyGold.ToString();
        // The labels, level-up check and monster lists are refreshed after the menu closes, so
        // they reflect any change made while it was open.
        FoodLabel.Text = ((PartyOfCharacters)(Globals.g_CharacterParty[0])).p_PartyFood.ToString();
        TimeLabel.Text = ArcaniaTime.ReturnDateTimeFormat(((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_TimeMinutes);

        ((PartyOfCharacters)(Globals.g_CharacterParty[0])).CheckForLevelUp();
        //Populate monster parties - need to redraw them.
        PopulateMonsterPartiesToView();

        UpdatePlayerCharacterGuiControls();

        // Clearing the active control keeps a button from holding keyboard focus after the click.
        this.ActiveControl = null;
        this.Invalidate();
    }

    public void MainMenuCampClick(Object obj, EventArgs ea)
    {
        // Focus is cleared after the camp window returns, for the same reason as in the menu
        // handler.
        LaunchCampWindow();

        this.ActiveControl = null;
    }

    public void EnterCodeClick(Object obj, EventArgs ea)
    {
        LandOfArcania.Registration RegistrationWindow = new LandOfArcania.Registration();
        RegistrationWindow.ShowDialog();

        if(Globals.x1blnmk)
        {
            // The button image follows Globals.x1blnmk after the registration dialog closes.
            this.EnterCodeButton.BackgroundImage = (Image)m_GuiPos.LOCK_ENTERCODEBUTTON;
        }
        else
        {
            this.EnterCodeButton.BackgroundImage = (Image)m_GuiPos.UNLOCK_ENTERCODEBUTTON;
        }

        this.ActiveControl = null;
    }


    //---------------------------------------------------
    //Button In Main Menu Screen
    //---------------------------------------------------
    private void CombatMeleeButton_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        this.CombatMeleeButton.BackgroundImage = (Image)m_GuiPos.COMBAT_MELEE_D;
    }
    private void CombatMissileButton_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        this.CombatMissileButton.BackgroundImage = (Image)m_GuiPos.COMBAT_MISSILE_D;
    }
    private void CombatMagicButton_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        this.CombatMagicButton.BackgroundImage = (Image)m_GuiPos.COMBAT_MAGIC_D;
    }
    private void CombatInventoryButton_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        this.CombatInventoryButton.BackgroundImage = (Image)m_GuiPos.COMBAT_INV_D;
    }
    private void CombatMeleeButton_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        // The button image is restored before the click is handled, so it looks released even when
        // the handler returns early.
        this.CombatMeleeButton.BackgroundImage = (Image)m_GuiPos.COMBAT_MELEE_U;

        // When a melee target is already being chosen, the click only restores the image.
        if(m_SelectingEnemeyMeleeTarget)
        {
            //Already selecting a melee target.
        }
        else
        {
            // The other target modes are cleared first so that only one kind of target selection
            // is active at a time.
            m_SelectingPortraitTarget = false;
            m_SelectingEnemySpellTarget = false;
            m_SelectingEnemyMissileTarget = false;
            // The mouse click goes through the same handler as the A key, so both inputs follow
            // one path.
            CombatForm_KeyUp(this, new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.A));
        }
    }
}

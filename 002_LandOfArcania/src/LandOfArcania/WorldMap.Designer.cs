    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    using Microsoft.DirectX;
    using Microsoft.DirectX.Direct3D;
    using Microsoft.DirectX.DirectSound;

    public partial class WorldMap : Form{

        #region global vars

        //Monster Party Info
        bool m_IsMonsterPartyScout = false;
        int foo = 0;
        bool bHandleKeyUp = false;
        readonly ArrayList g_TownPoints = new ArrayList();
        int m_TotalExperince = 0;
        int m_MonsterMoves = 0;
        int m_TempDirectionOfMovement = 0;
        ArrayList m_NPCIDsToDraw = new ArrayList();
        bool bGaveFoodWarning = false;

        public SoundEffects m_SoundEffects;
        private Microsoft.DirectX.Direct3D.Font font, fontSmall;

        Rectangle imageRect;    // image rectangle
        Rectangle missileTargetRect; //Where the missile will travel
        Vector3 imagePoint;     // rectangle insertion point
        Sprite imageSprite;     // sprite for drawing
        string m_MissileTargetID = "";
        Line line;
        Vector2[] vecsOutline;
        Vector2[] vecsHealth;
        Vector2[] vecsBoundaryX;
        Vector2[] vecsBoundaryY;

        public static Microsoft.DirectX.DirectSound.Device SndDevice = null;
        Microsoft.DirectX.Direct3D.Device device = null;
        GlobalBitmaps globalBitmaps = null;
        GlobalTiles m_GlobalTiles = null;
        public static float m_animation_rate = 0.0f;
        bool m_IsMissleFired = false;
        bool m_IsSpellCast = false;

        bool m_IsPartyPortraitSpell = false;
        bool m_IsSpellCastPortrait = false;
        int m_SpellPortraitFrame = 0;
        int m_SpellPortraitFrameStop = 30;
        int m_SpellPortraitFrameCounter = 0;
        int m_incrPortraitCounter = 0;
        bool m_SelectingEnemyMissileTarget = false;
        bool m_SelectingEnemySpellTarget = false;
        bool m_SelectingPortraitTarget = false;
        bool m_SelectingEnemeyMeleeTarget = false;
        MagicSpell m_MagicSpell = null;
        Point m_SpellMissileImagePos = new Point(0, 0);
        Size m_SpellSize = new Size(0, 0);
        int m_SpellPortraitTarget = -1;
        int m_WorldMapWhoCastSpell = -1; //Saved value of who cast the spell
        ArrayList m_MeleeTargetList = new ArrayList();
        int m_DirectionFacing = 0; //1 is up, 2 is down, 3 is right, 4 is left

        public static bool m_AreYouInCombat = false;
        public static bool m_AreYouInTown = false;
        public static string m_TownNameYouAreIn = "";
        bool m_DisplayTalkDirection = false;
        int m_ClosedByPressingLittleX = 0;
        BaseCharacter m_Target = null; //Keeps track of the character being bumped into

        Timer m_CombatTimer = null;
        Timer m_BlinkActiveCharacterTimer = null;
        Timer m_PortraitSpellTimer = null;

        int m_CharacterMovements = 0; //NOT USED ANYMOR...how many times the player clicks per movement
        ArrayList m_AllCombatants = null; //Object reference list for determining who gets to take an action
        int m_AllCombatantsIterator = 0; //Keeps track of which combatant is going to take an action
        Stack m_path_nodes = null;
        Stack m_path_nodesMP = null; //Holds all the paths the monster will take relative to the hotspot they've stumbled across
        MonsterParty m_MonsterPartyToFight = null; //Monster party the player stumbles across
        bool m_ToggleActiveCharacterImage = false; //Blinks the current character taking an action on the battle grid

        Point m_OriginalLocationInCombat;
        protected int iImage, iIncr;
        Bitmap m_BackGroundImage = null;
        public GuiPos m_GuiPos;

        #endregion

        private System.Windows.Forms.ToolTip toolTip;
        public SmoothProgressBar.SmoothProgressBar HealthProgressBar01;
        public SmoothProgressBar.SmoothProgressBar HealthProgressBar02;
        public SmoothProgressBar.SmoothProgressBar HealthProgressBar03;
        public SmoothProgressBar.SmoothProgressBar HealthProgressBar04;
        public SmoothProgressBar.SmoothProgressBar MagicProgressBar01;
        public SmoothProgressBar.SmoothProgressBar MagicProgressBar02;
        public SmoothProgressBar.SmoothProgressBar MagicProgressBar03;
        public SmoothProgressBar.SmoothProgressBar MagicProgressBar04;
        private System.Windows.Forms.Button InventoryButton01;
        private System.Windows.Forms.Button InventoryButton02;
        private System.Windows.Forms.Button InventoryButton03;
        private System.Windows.Forms.Button InventoryButton04;
        private System.Windows.Forms.Button CharacterPosButton01;
        private System.Windows.Forms.Button CharacterPosButton02;
        private System.Windows.Forms.Button CharacterPosButton03;
        private System.Windows.Forms.Button CharacterPosButton04;
        public System.Windows.Forms.Button CharacterCastSpell01;
        public System.Windows.Forms.Button CharacterCastSpell02;
        public System.Windows.Forms.Button CharacterCastSpell03;
        public System.Windows.Forms.Button CharacterCastSpell04;
        private System.Windows.Forms.Button CombatMeleeButton;
        private System.Windows.Forms.Button CombatMissileButton;
        private System.Windows.Forms.Button CombatMagicButton;
        private System.Windows.Forms.Button CombatInventoryButton;
        private System.Windows.Forms.Label CharacterName01;
        private System.Windows.Forms.Label CharacterName02;
        private System.Windows.Forms.Label CharacterName03;
        private System.Windows.Forms.Label CharacterName04;
        private System.Windows.Forms.Button WorldMapMainMenuButton;
        private System.Windows.Forms.Button CampButton;
        private System.Windows.Forms.Button EnterCodeButton;
        public System.Windows.Forms.Label GoldLabel;
        public System.Windows.Forms.Label FoodLabel;
        public System.Windows.Forms.Label TimeLabel;
        private System.Windows.Forms.Timer m_WorldMapMidiTimer;

        public static WorldMap worldMap;
        int m_LastCombatRound = 0;
        LOA.LOA m_loa = null;

        #region Add Controls

        protected override void Dispose(bool disposing) {
            InitializeGame.Log("Disposing...");
            m_ClosedByPressingLittleX++;
            base.Dispose(disposing);
        }

        protected override void OnPaint(PaintEventArgs pea) {
            FrameworkTimer.GetElapsedTime();
            Render();
            m_animation_rate = (float) FrameworkTimer.GetElapsedTime();
        }

        private void WorldMap_KeyDown(object sender, KeyEventArgs e) {

            if (m_IsMonsterMoving) {
                InitializeGame.Log("Monster is moving... return");
                return;
            }

            //Were we called from the keydown event?  If so get out of here but don't reset handlers.
            if (bHandleKeyUp && foo == 1) {
                foo = 0;
                return;
            }

            //Limit the KeyDown Rate if we came across a new hotspot/monster!
            if (((PartyOfCharacters) Globals.g_CharacterParty[0]).m_bGaveMonsterPartyWarning) {
                if (m_MonsterPartiesToDrawOnScreenArray.Count > 0 || m_HotSpotsToDrawOnScreenArray.Count > 0) {
                    if (!bHandleKeyUp) {
                        InitializeGame.Log("Slow Down! Monsters or Hotspots on Screen.");
                        bHandleKeyUp = true;
                        foo = 1;
                        KeyDown -= WorldMap_KeyDown;
                        KeyUp += WorldMap_KeyDown;
                    }
                }
            }

            //Allow player to move more quickly through the game...
            if (bHandleKeyUp) {
                if (m_MonsterPartiesToDrawOnScreenArray.Count == 0 && m_HotSpotsToDrawOnScreenArray.Count == 0) {
                    InitializeGame.Log("Speed back up!");
                    bHandleKeyUp = false;
                    KeyUp -= WorldMap_KeyDown;
                    KeyDown += WorldMap_KeyDown;
                }
            }


            if (m_DisplayTalkDirection && m_AreYouInTown) {
                Point NpcPos = ((PartyOfCharacters)Globals.g_CharacterParty[0]).m_PartyPosition;
                Point NpcPos2 = ((PartyOfCharacters)Globals.g_CharacterParty[0]).m_PartyPosition;
                switch (e.KeyCode) {
                    case Keys.Right:
                        NpcPos.X += 1;
                        NpcPos2.X += 2;
                        TalkToNPC(NpcPos, NpcPos2);
                        m_DisplayTalkDirection = false;
                        break;
                    case Keys.Left:
                        NpcPos.X += -1;
                        NpcPos2.X += -2;
                        TalkToNPC(NpcPos, NpcPos2);
                        m_DisplayTalkDirection = false;
                        break;
                    case Keys.Up:
                        NpcPos.Y += -1;
                        NpcPos2.Y += -2;
                        TalkToNPC(NpcPos, NpcPos2);
                        m_DisplayTalkDirection = false;
                        break;
                    case Keys.Down:
                        NpcPos.Y += 1;
                        NpcPos2.Y += 2;
                        TalkToNPC(NpcPos, NpcPos2);
                        m_DisplayTalkDirection = false;
                        break;
                    default:
                        m_DisplayTalkDirection = false;
                        break;
                }
                Invalidate();
                return;
            }

            if (m_SelectingPortraitTarget) {
                CastSpellOnSelectedPortrait(e);
                return;
            }

            if (!m_AreYouInCombat) {
                switch (e.KeyCode) {
                    case Keys.Right:
                        m_DirectionFacing = 3;
                        PerformWorldAction(3);
                        break;

                    case Keys.Left:
                        m_DirectionFacing = 4;
                        PerformWorldAction(4);
                        break;

                    case Keys.Up:
                        m_DirectionFacing = 1;
                        PerformWorldAction(1);
                        break;

                    case Keys.Down:
                        m_DirectionFacing = 2;
                        PerformWorldAction(2);
                        break;

                    case Keys.Z:
                        LaunchCharacterSheetWindow(0, false);
                        break;

                    case Keys.C:
                        LaunchCampWindow();
                        break;

                    case Keys.M:
                        if (!m_AreYouInCombat) {
                            WorldMapMainMenuClick(new object(), new EventArgs());
                        }
                        break;

                    case Keys.T:
                        //Talk to NPCs
                        if (m_AreYouInTown) {
                            Point p = ((PartyOfCharacters)Globals.g_CharacterParty[0]).m_PartyPosition;
                            NPC_Town target = Globals.ReturnNPC_TownFromString(m_TownNameYouAreIn);
                            int TalkCount = 0;
                            NPC_INFO npc = new NPC_INFO();
                            foreach (NPC_INFO info in target.m_NPC_InTown) {
                                if (info.m_LocInTown == new Point(p.X + 1, p.Y) ||
                                    info.m_LocInTown == new Point(p.X + 2, p.Y) ||
                                    info.m_LocInTown == new Point(p.X, p.Y + 1) ||
                                    info.m_LocInTown == new Point(p.X, p.Y + 2) ||
                                    info.m_LocInTown == new Point(p.X - 1, p.Y) ||
                                    info.m_LocInTown == new Point(p.X - 2, p.Y) ||
                                    info.m_LocInTown == new Point(p.X, p.Y - 1) ||
                                    info.m_LocInTown == new Point(p.X, p.Y - 2)) {
                                    npc = info.Clone();
                                    TalkCount++;
                                }
                            }

                            if (TalkCount > 1 || TalkCount == 0) {
                                m_DisplayTalkDirection = true;
                            } else if (TalkCount == 1) {
                                TalkToNPC(npc.m_LocInTown, npc.m_LocInTown);
                            }
                        }
                        break;
                    case Keys.P:
                        LaunchPositionWindow();
                        break;
                }

                Invalidate();

                //Warn the player if a Monster Party is close by...
                if (m_MonsterPartiesToDrawOnScreenArray.Count > 0 && !((PartyOfCharacters) Globals.g_CharacterParty[0]).m_bGaveMonsterPartyWarning) {
                    ((PartyOfCharacters)Globals.g_CharacterParty[0]).m_bGaveMonsterPartyWarning = true;
                    PopUp popUp = new PopUp("Be careful!  There is a group of monsters in your vicinity.  Some are stationary and will not chase you, but others will start to pursue you.  You can easily outrun them if you are on the road, but they can easily catch up to you if you are in the woods.", "Be careful!", false);
                    popUp.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Takes character position and moves image
        /// </summary>
        private int PerformWorldAction(int DirectionOfMovement) {

            int MonsterPartyID = 0;

            //Detect a world collision
            switch (DetectWorldCollision(DirectionOfMovement)) {
                case 14://Y1 Version Block
                    PopUp demoPopUp = new PopUp("You come across a huge impenetrable forcefield preventing you from exploring any further.  You have the power of dispelling such a barrier and it's as simple as buying a full license for this game.  Click the little \"lock\" button on the bottom of the screen to give you the information needed to buy a license.", "Demo", false);
                    demoPopUp.ShowDialog();
                    break;
                case 13://Hot Spot! cabin/tunnels/ghaol/enter from
                    int HotSpotValue = CabinAndHotSpot.BumpedIntoID;
                    InitializeGame.Log("***INFO: Stepping on CabinAndHotSpot: " + HotSpotValue);
                    CabinAndHotSpot temp = Globals.ReturnCabinAndHotSpotFromInt(CabinAndHotSpot.BumpedIntoID);
                    int EnterTownValue = temp.ExecuteCabinOrHotSpot(CabinAndHotSpot.BumpedIntoID);

                    if (EnterTownValue == 1) {
                        //You are Entering a new Town!
                        EnterTown("Krovia", -1);
                        return 0;
                    } else if (CabinAndHotSpot.g_CabinHotSpotCombat == true) {
                        InitCombat(Globals.ReturnMonsterPartyToFightFromName(CabinAndHotSpot.g_CabinHotSpotMonsterName), CabinAndHotSpot.g_CabinHotSpotIsAmbush);
                        m_TempDirectionOfMovement = DirectionOfMovement;
                    } else if (CabinAndHotSpot.g_StepOnCabin == true) {
                        MoveWorldParty(DirectionOfMovement);
                    }

                    if (!CabinAndHotSpot.g_CabinHotSpotCombat) {
                        CabinAndHotSpot.g_StepOnCabin = false;
                        CabinAndHotSpot.BumpedIntoID = -1;
                    }
                    
                    Invalidate();
                    break;
                case 12:
                    //Hit the edge of the map
                    InitializeGame.Log("You hit the edge of the map.");
                    break;
                case 1:
                    //Move
                    MoveWorldParty(DirectionOfMovement);

                    if (m_AreYouInCombat && m_MonsterPartyToFight.p_MonsterPartyName.Equals("Ghaol")) {
                        Globals.CombatTerrainType = 5;
                    }

                    if (m_MonsterPartyToFight != null && !m_AreYouInCombat && m_MonsterPartyToFight.p_MonsterPartyName.Equals("Ghaol")) {
                        ChapterInfoWindow window = new ChapterInfoWindow(2, null, true);
                        window.ShowDialog();
                    }

                    break;
                case 0:
                    //Hit a wall
                    InitializeGame.Log("You hit a wall.");
                    break;
                case 4:
                    //Enter "White Wall"
                    if (DirectionOfMovement != 1) {
                        //You can only enter while going north
                        PopUp popUp = new PopUp("You cannot enter from this direction.  You must find another way to enter this place.", "Cannot enter from here.", false);
                        popUp.ShowDialog();
                    } else {
                        MoveWorldParty(DirectionOfMovement);
                        EnterTown("White Wall", DirectionOfMovement);
                        InitializeGame.Log("Entering WhiteWall.");
                    }
                    break;
                case 5:
                    //Enter "Helix"

                    MoveWorldParty(DirectionOfMovement);
                    if (((PartyOfCharacters) Globals.g_CharacterParty[0]).IsQuestCompleted(29)) {
                        ChapterInfoWindow window = new ChapterInfoWindow(3, null, false);
                        window.ShowDialog();
                        ((PartyOfCharacters) Globals.g_CharacterParty[0]).CompletedQuest(11);
                    }
                    EnterTown("Helix", DirectionOfMovement);
                    InitializeGame.Log("Entering Helix.");

                    break;
                case 6:
                    //Haven
                    MoveWorldParty(DirectionOfMovement);
                    EnterTown("Haven", DirectionOfMovement);
                    InitializeGame.Log("Entering Haven.");
                    break;
                case 7:
                    //Lagos
                    MoveWorldParty(DirectionOfMovement);
                    EnterTown("Lagos", DirectionOfMovement);
                    InitializeGame.Log("Entering Lagos.");
                    break;
                case 8:
                    //La Tonga
                    MoveWorldParty(DirectionOfMovement);
                    EnterTown("La Tonga", DirectionOfMovement);
                    InitializeGame.Log("Entering La Tonga.");
                    break;
                case 9:
                    //Krovia
                    if (DirectionOfMovement != 1) {
                        PopUp popUp = new PopUp("You cannot enter from this direction.  You must find another way to enter this place.", "Cannot enter from here.", false);
                        popUp.ShowDialog();
                    } else {
                        MoveWorldParty(DirectionOfMovement);
                        EnterTown("Krovia", DirectionOfMovement);
                        InitializeGame.Log("Entering Krovia.");
                    }
                    break;
                case 10:
                    //Notre Lieu
                    MoveWorldParty(DirectionOfMovement);
                    EnterTown("Notre Lieu", DirectionOfMovement);
                    InitializeGame.Log("Entering Notre Lieu.");
                    break;
                case 11:
                    //Stonehold
                    if (DirectionOfMovement != 1) {
                        PopUp popUp = new PopUp("You cannot enter from this direction.  You must find another way to enter this place.", "Cannot enter from here.", false);
                        popUp.ShowDialog();
                    } else {
                        MoveWorldParty(DirectionOfMovement);
                        EnterTown("Stonehold", DirectionOfMovement);
                        InitializeGame.Log("Entering Stonehold.");
                    }
                    break;
                case 2:
                    //Stumbled across a Scouting MonsterParty
                    MonsterPartyID = ReturnMonsterPartyID(DirectionOfMovement);
                    InitializeGame.Log("Starting Combat via PerformWorldAction: " + MonsterPartyID);
                    InitCombat((MonsterParty) Globals.g_GlobalMonsterPartyList[MonsterPartyID], false); //Start Combat

                    MoveWorldParty(DirectionOfMovement);
                    break;
                case 3:
                    //Stumbled across a NON-Scouting MonsterParty
                    InitCombat((MonsterParty) Globals.g_GlobalMonsterPartyList[ReturnMonsterPartyID(DirectionOfMovement)], false); //Start Combat
                    MoveWorldParty(DirectionOfMovement);
                    break;
            }
            return 0;
        }

        private int ReturnMonsterPartyID(int MoveDir) {
            int tempCount = 0;
            int desiredX = ((PartyOfCharacters)Globals.g_CharacterParty[0]).m_PartyPosition.X; //Desired X Value
            int desiredY = ((PartyOfCharacters)Globals.g_CharacterParty[0]).m_PartyPosition.Y; //Desired Y Value

            switch (MoveDir) {
                case 1:
                    desiredY += -1;
                    break;
                case 2:
                    desiredY++;
                    break;
                case 4:
                    desiredX += -1;
                    break;
                case 3:
                    desiredX++;
                    break;
            }

            foreach (MonsterParty party in Globals.g_GlobalMonsterPartyList) {
                if (desiredX == party.m_MonsterPartyPos.X && desiredY == party.m_MonsterPartyPos.Y && !party.p_IsDead) {
                    return tempCount;
                }
                tempCount++;
            }

            InitializeGame.Log("***Error: ReturnMonsterPartyID could not find monster party!");
            return -1;
        }

        /// <summary>
        /// Takes desired direction and returns collision type.
        /// </summary>
        private int DetectWorldCollision(int DesiredDirection) {
            int currX = ((PartyOfCharacters)Globals.g_CharacterParty[0]).m_PartyPosition.X;
            int currY = ((PartyOfCharacters)Globals.g_CharacterParty[0]).m_PartyPosition.Y;

            int DesiredX = 0;
            int DesiredY = 0;

            switch (DesiredDirection) {
                case 1:
                    //All directions...check location of desired destination
                    DesiredX = currX;
                    DesiredY = currY - 1;
                    break;
                case 2: //Down
                    DesiredX = currX;
                    DesiredY = currY + 1;
                    break;
                case 3: //Right
                    DesiredX = currX + 1;
                    DesiredY = currY;
                    break;
                case 4: //Left
                    DesiredX = currX - 1;
                    DesiredY = currY;
                    break;
                case 0:
                    DesiredX = currX;
                    DesiredY = currY;
                    break;
            }

            //Check for block level
            if (!Globals.x1blnmk && !m_AreYouInTown) {
                if (DesiredX > 273 || DesiredY < 425) {
                    return 14; //Y1 Block
                }
            }

            if (m_AreYouInTown) {
                if (DesiredX <= 15) {
                    //West
                    InitializeGame.Log("Leaving town west...");
                    LeaveTown(4);
                }

                if (DesiredX >= 50) {
                    //East
                    InitializeGame.Log("Leaving town east...");
                    LeaveTown(3);
                }

                if (DesiredY <= 14) {
                    //North
                    InitializeGame.Log("Leaving town north...");
                    LeaveTown(1);
                }

                if (DesiredY >= 50) {
                    //South
                    InitializeGame.Log("Leaving town south...");
                    LeaveTown(2);
                }

                if (m_TownNameYouAreIn.Equals("Krovia") && DesiredX == 18 && DesiredY == 19) {
                    PopUp tunnelWindow = new PopUp("You see a dark tunnel leading deep underground.  Do you wish to take this tunnel?", "Tunnel", true);
                    DialogResult exitTunnel = tunnelWindow.ShowDialog();
                    if (exitTunnel == DialogResult.Yes) {
                        LeaveTown(-1);
                    }
                }
                
                if (m_TownNameYouAreIn.Equals("Notre Lieu") && DesiredX == 33 && DesiredY == 24) {
                    //Ghaol Blocker
                    PopUp raisedPlatformWindow = new PopUp("You see a raised platform on top a small pedestal.  It is the location where Antoine can teleport you to fight Ghaol.  Do you wish to tell Antoine you are ready to fight?", "Ghaol's Chambers", true);
                    DialogResult goToGhaolNow = raisedPlatformWindow.ShowDialog();
                    
                    if (goToGhaolNow == DialogResult.Yes) {
                        //Play out Ghaol part now...
                        PopUp antoineWindow = new PopUp("Antoine walks over you to and hands you the missing shard that was around his neck.  He says, \"Here, take this.  The adventurers who originally gave us this gem probably wanted you to use it in your final battle.  Godspeed to you, my friends.\"  You stand back as he begins casting the teleportation spell.  At the same time Sophie starts casting the Disable Magic Blast.  When the teleportation gate is activated Sophie casts the spell into the gate with you diving in right after it...", "Ghaol's Chambers", false);
                        antoineWindow.ShowDialog();
                        PopUp ghaolWindow = new PopUp("You find yourself in a small, windowless stone room with the electrical arcs of the Disable Magic Blast still dancing around the room.  Unfortunately there is movement all around you.  You spin around and you see a man dressed in a red cloak holding a staff in one hand and a bluish fire in his other hand.  It is Ghaol!  You rush forward but his guards are all around you.  Good thing he cannot cast any spells!", "Ghaol's Chambers", false);
                        ghaolWindow.ShowDialog();

                        //Fight Ghaol!
                        MonsterParty party = Globals.ReturnMonsterPartyToFightFromName("Ghaol");
                        Globals.CombatTerrainType = 5;
                        InitCombat(party, true);
                    }
                }

                if (m_TownNameYouAreIn.Equals("Haven") && DesiredX == 38 && DesiredY == 32) {
                    //Toll spot
                    if (DesiredDirection == 3) {
                        InitializeGame.Log("You are on the tax spot going to the east.");
                        PopUp hGuardWindow = new PopUp("A checkpoint of guards stop you.  They say it is free to cross this bridge if you are going east, but to come back it would cost 300 gold.  Are you sure you want to continue?", "Haven Guards", true);
                        DialogResult goThroughHavenGates = hGuardWindow.ShowDialog();
                        if (goThroughHavenGates == DialogResult.No) {
                            return 0;
                        }
                    } else if (DesiredDirection == 4) {
                        InitializeGame.Log("You are on the tax spot going to the west.");
                        PopUp hGuardWindow = new PopUp("A checkpoint of guards stop you.  You must pay 300 gold to cross this bridge.  Are you sure you want to pay 300 gold to cross?", "Haven Guards", true);
                        DialogResult goThroughHavenGates = hGuardWindow.ShowDialog();
                        if (goThroughHavenGates == DialogResult.No) {
                            return 0;
                        } else {
                            //Have player pay 300 gold, then go ahead and enter new town
                            if (((PartyOfCharacters) Globals.g_CharacterParty[0]).p_PartyGold < 300) {
                                //You don't have enough money to pay the toll...send user back into the town by return 0...
                                PopUp hGuardWindow2 = new PopUp("Sorry, but you don't have enough money to pay the tolls.  Move away please.", "Haven Guards", false);
                                hGuardWindow2.ShowDialog();
                                return 0;
                            } else {
                                ((PartyOfCharacters) Globals.g_CharacterParty[0]).p_PartyGold = ((PartyOfCharacters) Globals.g_CharacterParty[0]).p_PartyGold - 300;
                                GoldLabel.Text = ((PartyOfCharacters) Globals.g_CharacterParty[0]).p_PartyGold.ToString();
                            }
                        }
                    } else {
                        InitializeGame.Log("***ERROR: East or west in Haven toll spot?");
                    }
                }
            }

            if (DesiredX <= 15 || DesiredX >= 985 || DesiredY <= 14 || DesiredY >= 986) {
                return 12; //Edge of Map
            }

            //Check if it hits a location town or cabin
            if (Globals.m_CurrentHotSpots[DesiredX, DesiredY] == 0) {
                //Determine if NPC is in "Interact" position...
                if (m_AreYouInTown) {
                    NPC_Town target = Globals.ReturnNPC_TownFromString(m_TownNameYouAreIn);
                    foreach (NPC_INFO info in target.m_NPC_InTown) {
                        if (DesiredX == info.m_LocInTown.X
                            && DesiredY == info.m_LocInTown.Y) {
                            PopUp interactionWindow = new PopUp("Press T to talk to this person", "Help", false);
                            interactionWindow.ShowDialog();
                            return 0;
                        }
                    }
                    return 0;
                } else {
                    return 0;
                }
            } else {

                //Check to see if there are Monsters ON THE WORLD MAP ONLY
                if (!m_AreYouInTown) {
                    foreach (MonsterParty party in Globals.g_GlobalMonsterPartyList) {
                        if (!party.p_IsDead && DesiredX == party.m_MonsterPartyPos.X && DesiredY == party.m_MonsterPartyPos.Y) {
                            if (party.p_IsScout) {
                                InitializeGame.Log("You've stumbled across a Scouting MonsterParty!!!");
                                return 2; //Scouting MonsterParty found!  Return this value so that player doesn't move onto location.
                            } else if (!party.p_IsScout) {
                                InitializeGame.Log("You've stumbled across a NON-Scouting MonsterParty!!!");
                                return 3; //NON-Scouting MonsterParty found! Return this value so that player doesn't move onto location.
                            }
                        }
                    }

                    Point ReturnPoint = new Point(DesiredX, DesiredY);

                    if (ReturnPoint == new Point(127, 554) || ReturnPoint == new Point(128, 554) || ReturnPoint == new Point(127, 555) || ReturnPoint == new Point(128, 555)) {
                        return 4; //White Wall
                    }
                    if (ReturnPoint == new Point(108, 659) || ReturnPoint == new Point(109, 659) || ReturnPoint == new Point(108, 660) || ReturnPoint == new Point(109, 660)) {
                        return 5; //Helix
                    }
                    if (ReturnPoint == new Point(509, 687) || ReturnPoint == new Point(510, 687) || ReturnPoint == new Point(509, 688) || ReturnPoint == new Point(510, 688)) {
                        return 6; //Haven
                    }
                    if (ReturnPoint == new Point(249, 900) || ReturnPoint == new Point(250, 900) || ReturnPoint == new Point(249, 901) || ReturnPoint == new Point(250, 901)) {
                        return 7; //Lagos
                    }
                    if (ReturnPoint == new Point(539, 841) || ReturnPoint == new Point(540, 841) || ReturnPoint == new Point(539, 842) || ReturnPoint == new Point(540, 842)) {
                        return 8; //La Tonga
                    }
                    if (ReturnPoint == new Point(282, 746) || ReturnPoint == new Point(283, 746) || ReturnPoint == new Point(282, 747) || ReturnPoint == new Point(283, 747)) {
                        return 9; //Krovia
                    }
                    if (ReturnPoint == new Point(523, 34) || ReturnPoint == new Point(524, 34) || ReturnPoint == new Point(523, 35) || ReturnPoint == new Point(524, 35)) {
                        return 10; //Notre Lieu
                    }
                    if (ReturnPoint == new Point(760, 328) || ReturnPoint == new Point(761, 328) || ReturnPoint == new Point(760, 329) || ReturnPoint == new Point(761, 329)) {
                        return 11; //Stonehold
                    }

                    foreach (CabinAndHotSpot cab in Globals.g_GlobalCabinsAndHotSpots) {
                        if (new Point(DesiredX, DesiredY) == cab.m_LocOnWorldMap) {
                            CabinAndHotSpot.BumpedIntoID = cab.m_ID;
                            return 13; //Cabin...
                        }
                    }
                }
            }

            //If it makes it through all of the queries, then return safe value
            return 1;
        }

        #endregion
    }

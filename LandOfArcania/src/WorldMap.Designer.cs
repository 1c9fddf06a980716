    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    using Microsoft.DirectX;
    using Microsoft.DirectX.Direct3D;
    using Microsoft.DirectX.DirectSound;
    using LandOfArcania;

    public partial class WorldMap : Form{

        #region global vars

        //Monster Party Info
        bool m_IsMonsterPartyScout = false;
        int m_SkipNextKeyUp = 0;
        bool bHandleKeyUp = false;
        readonly ArrayList g_TownPoints = new ArrayList();
        int m_TotalExperince = 0;
        int m_MonsterMoves = 0;
        int m_CabinCombatMoveDirection = 0;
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

        int m_CharacterMovements = 0; //How many steps the active combatant has taken this turn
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

        public WorldMap() {
            worldMap = this;
            // Render paints the whole client area itself.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.Opaque, true);

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            m_PortraitSpellTimer = new Timer();
            m_PortraitSpellTimer.Interval = 100;
            m_PortraitSpellTimer.Tick += new EventHandler(m_PortraitSpellTimer_Tick);

            m_loa = new LOA.LOA();
            vecsOutline = new Vector2[5];
            vecsHealth = new Vector2[2];
            vecsBoundaryX = new Vector2[2];
            vecsBoundaryY = new Vector2[2];

            // InitializeGraphics has put the reason in GAME_ERROR; InitializeGame.Main shows it.
            if (!InitializeGraphics()) {
                Globals.GAME_STATE = -1;
                return;
            }

            m_GuiPos = new GuiPos();
            // Where Render draws the four portraits.
            GuiPos.CHARACTER01_PORTRAIT_POINT = new Point(722, 108);
            GuiPos.CHARACTER02_PORTRAIT_POINT = new Point(722, 204);
            GuiPos.CHARACTER03_PORTRAIT_POINT = new Point(722, 300);
            GuiPos.CHARACTER04_PORTRAIT_POINT = new Point(722, 396);

            // The inventory and cast spell images are set by UpdatePlayerCharacterGuiControls.
            WorldMapMainMenuButton.BackgroundImage = m_GuiPos.WORLDMAP_MAINMENU;
            CampButton.BackgroundImage = m_GuiPos.WORLDMAP_CAMPBUTTON;
            if (Globals.x1blnmk) {
                EnterCodeButton.BackgroundImage = m_GuiPos.LOCK_ENTERCODEBUTTON;
            } else {
                EnterCodeButton.BackgroundImage = m_GuiPos.UNLOCK_ENTERCODEBUTTON;
            }
            CharacterPosButton01.Image = m_GuiPos.CHARACTER_ORDER;
            CharacterPosButton02.Image = m_GuiPos.CHARACTER_ORDER;
            CharacterPosButton03.Image = m_GuiPos.CHARACTER_ORDER;
            CharacterPosButton04.Image = m_GuiPos.CHARACTER_ORDER;
            CombatMeleeButton.BackgroundImage = m_GuiPos.COMBAT_MELEE_U;
            CombatMissileButton.BackgroundImage = m_GuiPos.COMBAT_MISSILE_U;
            CombatMagicButton.BackgroundImage = m_GuiPos.COMBAT_MAGIC_U;
            CombatInventoryButton.BackgroundImage = m_GuiPos.COMBAT_INV_U;

            TimeLabel.Text = ArcaniaTime.ReturnDateTimeFormat(((PartyOfCharacters)Globals.g_CharacterParty[0]).m_TimeMinutes);
            UpdatePlayerCharacterGuiControls();

            PopulateMonsterPartiesToView();
            m_SoundEffects.PlayMidiFile(Globals.ReturnWorldMapArea(((PartyOfCharacters)Globals.g_CharacterParty[0]).m_PartyPosition).m_MidiFileName);
        }

        private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WorldMap));
            this.toolTip = new System.Windows.Forms.ToolTip();
            this.CharacterName01 = new System.Windows.Forms.Label();
            this.CharacterName02 = new System.Windows.Forms.Label();
            this.CharacterName03 = new System.Windows.Forms.Label();
            this.CharacterName04 = new System.Windows.Forms.Label();
            this.HealthProgressBar01 = new SmoothProgressBar.SmoothProgressBar();
            this.HealthProgressBar02 = new SmoothProgressBar.SmoothProgressBar();
            this.HealthProgressBar03 = new SmoothProgressBar.SmoothProgressBar();
            this.HealthProgressBar04 = new SmoothProgressBar.SmoothProgressBar();
            this.MagicProgressBar01 = new SmoothProgressBar.SmoothProgressBar();
            this.MagicProgressBar02 = new SmoothProgressBar.SmoothProgressBar();
            this.MagicProgressBar03 = new SmoothProgressBar.SmoothProgressBar();
            this.MagicProgressBar04 = new SmoothProgressBar.SmoothProgressBar();
            this.InventoryButton01 = new UnSelectableButton();
            this.InventoryButton02 = new UnSelectableButton();
            this.InventoryButton03 = new UnSelectableButton();
            this.InventoryButton04 = new UnSelectableButton();
            this.CharacterPosButton01 = new UnSelectableButton();
            this.CharacterPosButton02 = new UnSelectableButton();
            this.CharacterPosButton03 = new UnSelectableButton();
            this.CharacterPosButton04 = new UnSelectableButton();
            this.CharacterCastSpell01 = new UnSelectableButton();
            this.CharacterCastSpell02 = new UnSelectableButton();
            this.CharacterCastSpell03 = new UnSelectableButton();
            this.CharacterCastSpell04 = new UnSelectableButton();
            this.CombatMeleeButton = new UnSelectableButton();
            this.CombatMissileButton = new UnSelectableButton();
            this.CombatMagicButton = new UnSelectableButton();
            this.CombatInventoryButton = new UnSelectableButton();
            this.WorldMapMainMenuButton = new UnSelectableButton();
            this.CampButton = new UnSelectableButton();
            this.EnterCodeButton = new UnSelectableButton();
            this.GoldLabel = new System.Windows.Forms.Label();
            this.FoodLabel = new System.Windows.Forms.Label();
            this.TimeLabel = new System.Windows.Forms.Label();
            this.m_WorldMapMidiTimer = new System.Windows.Forms.Timer();
            this.SuspendLayout();
            // 
            // CharacterName01
            // 
            this.CharacterName01.BackColor = System.Drawing.Color.White;
            this.CharacterName01.Location = new System.Drawing.Point(612, 88);
            this.CharacterName01.Name = "CharacterName01";
            this.CharacterName01.Size = new System.Drawing.Size(176, 16);
            this.CharacterName01.TabIndex = 0;
            this.CharacterName01.Text = "Name";
            this.CharacterName01.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // HealthProgressBar01: the bars are disabled so they cannot take the focus (and with
            // it the arrow keys) from the form; they paint all the same.
            // 
            this.HealthProgressBar01.Enabled = false;
            this.HealthProgressBar01.Location = new System.Drawing.Point(614, 115);
            this.HealthProgressBar01.Name = "HealthProgressBar01";
            this.HealthProgressBar01.ProgressBarColor = System.Drawing.Color.Red;
            this.HealthProgressBar01.Size = new System.Drawing.Size(65, 7);
            this.HealthProgressBar01.TabIndex = 1;
            // 
            // MagicProgressBar01
            // 
            this.MagicProgressBar01.Enabled = false;
            this.MagicProgressBar01.Location = new System.Drawing.Point(614, 128);
            this.MagicProgressBar01.Name = "MagicProgressBar01";
            this.MagicProgressBar01.ProgressBarColor = System.Drawing.Color.Blue;
            this.MagicProgressBar01.Size = new System.Drawing.Size(65, 7);
            this.MagicProgressBar01.TabIndex = 2;
            // 
            // InventoryButton01
            // 
            this.InventoryButton01.Location = new System.Drawing.Point(612, 146);
            this.InventoryButton01.Name = "InventoryButton01";
            this.InventoryButton01.Size = new System.Drawing.Size(36, 28);
            this.InventoryButton01.TabIndex = 3;
            this.toolTip.SetToolTip(this.InventoryButton01, "Character sheet and inventory");
            this.InventoryButton01.Click += new System.EventHandler(this.InventoryButton01Click);
            this.InventoryButton01.MouseDown += new System.Windows.Forms.MouseEventHandler(this.InventoryButton01_MouseDown);
            this.InventoryButton01.MouseUp += new System.Windows.Forms.MouseEventHandler(this.InventoryButton01_MouseUp);
            // 
            // CharacterPosButton01
            // 
            this.CharacterPosButton01.Location = new System.Drawing.Point(648, 146);
            this.CharacterPosButton01.Name = "CharacterPosButton01";
            this.CharacterPosButton01.Size = new System.Drawing.Size(36, 28);
            this.CharacterPosButton01.TabIndex = 4;
            this.toolTip.SetToolTip(this.CharacterPosButton01, "Combat positions (P)");
            this.CharacterPosButton01.Click += new System.EventHandler(this.CharacterPosButton_Click);
            this.CharacterPosButton01.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CharacterPosButton01_MouseDown);
            this.CharacterPosButton01.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CharacterPosButton01_MouseUp);
            // 
            // CharacterCastSpell01
            // 
            this.CharacterCastSpell01.Location = new System.Drawing.Point(684, 146);
            this.CharacterCastSpell01.Name = "CharacterCastSpell01";
            this.CharacterCastSpell01.Size = new System.Drawing.Size(36, 28);
            this.CharacterCastSpell01.TabIndex = 5;
            this.CharacterCastSpell01.Tag = "Magic1";
            this.toolTip.SetToolTip(this.CharacterCastSpell01, "Cast a spell");
            this.CharacterCastSpell01.Click += new System.EventHandler(this.CharacterCastSpell01_Click);
            this.CharacterCastSpell01.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CharacterCastSpell01_MouseDown);
            this.CharacterCastSpell01.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CharacterCastSpell01_MouseUp);
            // 
            // CharacterName02
            // 
            this.CharacterName02.BackColor = System.Drawing.Color.White;
            this.CharacterName02.Location = new System.Drawing.Point(612, 184);
            this.CharacterName02.Name = "CharacterName02";
            this.CharacterName02.Size = new System.Drawing.Size(176, 16);
            this.CharacterName02.TabIndex = 6;
            this.CharacterName02.Text = "Name";
            this.CharacterName02.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // HealthProgressBar02
            // 
            this.HealthProgressBar02.Enabled = false;
            this.HealthProgressBar02.Location = new System.Drawing.Point(614, 211);
            this.HealthProgressBar02.Name = "HealthProgressBar02";
            this.HealthProgressBar02.ProgressBarColor = System.Drawing.Color.Red;
            this.HealthProgressBar02.Size = new System.Drawing.Size(65, 7);
            this.HealthProgressBar02.TabIndex = 7;
            // 
            // MagicProgressBar02
            // 
            this.MagicProgressBar02.Enabled = false;
            this.MagicProgressBar02.Location = new System.Drawing.Point(614, 224);
            this.MagicProgressBar02.Name = "MagicProgressBar02";
            this.MagicProgressBar02.ProgressBarColor = System.Drawing.Color.Blue;
            this.MagicProgressBar02.Size = new System.Drawing.Size(65, 7);
            this.MagicProgressBar02.TabIndex = 8;
            // 
            // InventoryButton02
            // 
            this.InventoryButton02.Location = new System.Drawing.Point(612, 242);
            this.InventoryButton02.Name = "InventoryButton02";
            this.InventoryButton02.Size = new System.Drawing.Size(36, 28);
            this.InventoryButton02.TabIndex = 9;
            this.toolTip.SetToolTip(this.InventoryButton02, "Character sheet and inventory");
            this.InventoryButton02.Click += new System.EventHandler(this.InventoryButton02Click);
            this.InventoryButton02.MouseDown += new System.Windows.Forms.MouseEventHandler(this.InventoryButton02_MouseDown);
            this.InventoryButton02.MouseUp += new System.Windows.Forms.MouseEventHandler(this.InventoryButton02_MouseUp);
            // 
            // CharacterPosButton02
            // 
            this.CharacterPosButton02.Location = new System.Drawing.Point(648, 242);
            this.CharacterPosButton02.Name = "CharacterPosButton02";
            this.CharacterPosButton02.Size = new System.Drawing.Size(36, 28);
            this.CharacterPosButton02.TabIndex = 10;
            this.toolTip.SetToolTip(this.CharacterPosButton02, "Combat positions (P)");
            this.CharacterPosButton02.Click += new System.EventHandler(this.CharacterPosButton_Click);
            this.CharacterPosButton02.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CharacterPosButton02_MouseDown);
            this.CharacterPosButton02.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CharacterPosButton02_MouseUp);
            // 
            // CharacterCastSpell02
            // 
            this.CharacterCastSpell02.Location = new System.Drawing.Point(684, 242);
            this.CharacterCastSpell02.Name = "CharacterCastSpell02";
            this.CharacterCastSpell02.Size = new System.Drawing.Size(36, 28);
            this.CharacterCastSpell02.TabIndex = 11;
            this.CharacterCastSpell02.Tag = "Magic2";
            this.toolTip.SetToolTip(this.CharacterCastSpell02, "Cast a spell");
            this.CharacterCastSpell02.Click += new System.EventHandler(this.CharacterCastSpell01_Click);
            this.CharacterCastSpell02.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CharacterCastSpell02_MouseDown);
            this.CharacterCastSpell02.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CharacterCastSpell02_MouseUp);
            // 
            // CharacterName03
            // 
            this.CharacterName03.BackColor = System.Drawing.Color.White;
            this.CharacterName03.Location = new System.Drawing.Point(612, 280);
            this.CharacterName03.Name = "CharacterName03";
            this.CharacterName03.Size = new System.Drawing.Size(176, 16);
            this.CharacterName03.TabIndex = 12;
            this.CharacterName03.Text = "Name";
            this.CharacterName03.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // HealthProgressBar03
            // 
            this.HealthProgressBar03.Enabled = false;
            this.HealthProgressBar03.Location = new System.Drawing.Point(614, 307);
            this.HealthProgressBar03.Name = "HealthProgressBar03";
            this.HealthProgressBar03.ProgressBarColor = System.Drawing.Color.Red;
            this.HealthProgressBar03.Size = new System.Drawing.Size(65, 7);
            this.HealthProgressBar03.TabIndex = 13;
            // 
            // MagicProgressBar03
            // 
            this.MagicProgressBar03.Enabled = false;
            this.MagicProgressBar03.Location = new System.Drawing.Point(614, 320);
            this.MagicProgressBar03.Name = "MagicProgressBar03";
            this.MagicProgressBar03.ProgressBarColor = System.Drawing.Color.Blue;
            this.MagicProgressBar03.Size = new System.Drawing.Size(65, 7);
            this.MagicProgressBar03.TabIndex = 14;
            // 
            // InventoryButton03
            // 
            this.InventoryButton03.Location = new System.Drawing.Point(612, 338);
            this.InventoryButton03.Name = "InventoryButton03";
            this.InventoryButton03.Size = new System.Drawing.Size(36, 28);
            this.InventoryButton03.TabIndex = 15;
            this.toolTip.SetToolTip(this.InventoryButton03, "Character sheet and inventory");
            this.InventoryButton03.Click += new System.EventHandler(this.InventoryButton03Click);
            this.InventoryButton03.MouseDown += new System.Windows.Forms.MouseEventHandler(this.InventoryButton03_MouseDown);
            this.InventoryButton03.MouseUp += new System.Windows.Forms.MouseEventHandler(this.InventoryButton03_MouseUp);
            // 
            // CharacterPosButton03
            // 
            this.CharacterPosButton03.Location = new System.Drawing.Point(648, 338);
            this.CharacterPosButton03.Name = "CharacterPosButton03";
            this.CharacterPosButton03.Size = new System.Drawing.Size(36, 28);
            this.CharacterPosButton03.TabIndex = 16;
            this.toolTip.SetToolTip(this.CharacterPosButton03, "Combat positions (P)");
            this.CharacterPosButton03.Click += new System.EventHandler(this.CharacterPosButton_Click);
            this.CharacterPosButton03.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CharacterPosButton03_MouseDown);
            this.CharacterPosButton03.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CharacterPosButton03_MouseUp);
            // 
            // CharacterCastSpell03
            // 
            this.CharacterCastSpell03.Location = new System.Drawing.Point(684, 338);
            this.CharacterCastSpell03.Name = "CharacterCastSpell03";
            this.CharacterCastSpell03.Size = new System.Drawing.Size(36, 28);
            this.CharacterCastSpell03.TabIndex = 17;
            this.CharacterCastSpell03.Tag = "Magic3";
            this.toolTip.SetToolTip(this.CharacterCastSpell03, "Cast a spell");
            this.CharacterCastSpell03.Click += new System.EventHandler(this.CharacterCastSpell01_Click);
            this.CharacterCastSpell03.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CharacterCastSpell03_MouseDown);
            this.CharacterCastSpell03.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CharacterCastSpell03_MouseUp);
            // 
            // CharacterName04
            // 
            this.CharacterName04.BackColor = System.Drawing.Color.White;
            this.CharacterName04.Location = new System.Drawing.Point(612, 376);
            this.CharacterName04.Name = "CharacterName04";
            this.CharacterName04.Size = new System.Drawing.Size(176, 16);
            this.CharacterName04.TabIndex = 18;
            this.CharacterName04.Text = "Name";
            this.CharacterName04.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // HealthProgressBar04
            // 
            this.HealthProgressBar04.Enabled = false;
            this.HealthProgressBar04.Location = new System.Drawing.Point(614, 403);
            this.HealthProgressBar04.Name = "HealthProgressBar04";
            this.HealthProgressBar04.ProgressBarColor = System.Drawing.Color.Red;
            this.HealthProgressBar04.Size = new System.Drawing.Size(65, 7);
            this.HealthProgressBar04.TabIndex = 19;
            // 
            // MagicProgressBar04
            // 
            this.MagicProgressBar04.Enabled = false;
            this.MagicProgressBar04.Location = new System.Drawing.Point(614, 416);
            this.MagicProgressBar04.Name = "MagicProgressBar04";
            this.MagicProgressBar04.ProgressBarColor = System.Drawing.Color.Blue;
            this.MagicProgressBar04.Size = new System.Drawing.Size(65, 7);
            this.MagicProgressBar04.TabIndex = 20;
            // 
            // InventoryButton04
            // 
            this.InventoryButton04.Location = new System.Drawing.Point(612, 434);
            this.InventoryButton04.Name = "InventoryButton04";
            this.InventoryButton04.Size = new System.Drawing.Size(36, 28);
            this.InventoryButton04.TabIndex = 21;
            this.toolTip.SetToolTip(this.InventoryButton04, "Character sheet and inventory");
            this.InventoryButton04.Click += new System.EventHandler(this.InventoryButton04Click);
            this.InventoryButton04.MouseDown += new System.Windows.Forms.MouseEventHandler(this.InventoryButton04_MouseDown);
            this.InventoryButton04.MouseUp += new System.Windows.Forms.MouseEventHandler(this.InventoryButton04_MouseUp);
            // 
            // CharacterPosButton04
            // 
            this.CharacterPosButton04.Location = new System.Drawing.Point(648, 434);
            this.CharacterPosButton04.Name = "CharacterPosButton04";
            this.CharacterPosButton04.Size = new System.Drawing.Size(36, 28);
            this.CharacterPosButton04.TabIndex = 22;
            this.toolTip.SetToolTip(this.CharacterPosButton04, "Combat positions (P)");
            this.CharacterPosButton04.Click += new System.EventHandler(this.CharacterPosButton_Click);
            this.CharacterPosButton04.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CharacterPosButton04_MouseDown);
            this.CharacterPosButton04.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CharacterPosButton04_MouseUp);
            // 
            // CharacterCastSpell04
            // 
            this.CharacterCastSpell04.Location = new System.Drawing.Point(684, 434);
            this.CharacterCastSpell04.Name = "CharacterCastSpell04";
            this.CharacterCastSpell04.Size = new System.Drawing.Size(36, 28);
            this.CharacterCastSpell04.TabIndex = 23;
            this.CharacterCastSpell04.Tag = "Magic4";
            this.toolTip.SetToolTip(this.CharacterCastSpell04, "Cast a spell");
            this.CharacterCastSpell04.Click += new System.EventHandler(this.CharacterCastSpell01_Click);
            this.CharacterCastSpell04.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CharacterCastSpell04_MouseDown);
            this.CharacterCastSpell04.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CharacterCastSpell04_MouseUp);
            // 
            // CombatMeleeButton: the combat buttons sit in the 176x116 panel at (612, 472)
            // and are shown by InitCombat
            // 
            this.CombatMeleeButton.Location = new System.Drawing.Point(632, 516);
            this.CombatMeleeButton.Name = "CombatMeleeButton";
            this.CombatMeleeButton.Size = new System.Drawing.Size(28, 28);
            this.CombatMeleeButton.TabIndex = 24;
            this.CombatMeleeButton.Visible = false;
            this.toolTip.SetToolTip(this.CombatMeleeButton, "Melee attack (A)");
            this.CombatMeleeButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CombatMeleeButton_MouseDown);
            this.CombatMeleeButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CombatMeleeButton_MouseUp);
            // 
            // CombatMissileButton
            // 
            this.CombatMissileButton.Location = new System.Drawing.Point(668, 516);
            this.CombatMissileButton.Name = "CombatMissileButton";
            this.CombatMissileButton.Size = new System.Drawing.Size(28, 28);
            this.CombatMissileButton.TabIndex = 25;
            this.CombatMissileButton.Visible = false;
            this.toolTip.SetToolTip(this.CombatMissileButton, "Missile attack (F)");
            this.CombatMissileButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CombatMissileButton_MouseDown);
            this.CombatMissileButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CombatMissileButton_MouseUp);
            // 
            // CombatMagicButton
            // 
            this.CombatMagicButton.Location = new System.Drawing.Point(704, 516);
            this.CombatMagicButton.Name = "CombatMagicButton";
            this.CombatMagicButton.Size = new System.Drawing.Size(28, 28);
            this.CombatMagicButton.TabIndex = 26;
            this.CombatMagicButton.Visible = false;
            this.toolTip.SetToolTip(this.CombatMagicButton, "Cast a spell (C)");
            this.CombatMagicButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CombatMagicButton_MouseDown);
            this.CombatMagicButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CombatMagicButton_MouseUp);
            // 
            // CombatInventoryButton
            // 
            this.CombatInventoryButton.Location = new System.Drawing.Point(740, 516);
            this.CombatInventoryButton.Name = "CombatInventoryButton";
            this.CombatInventoryButton.Size = new System.Drawing.Size(28, 28);
            this.CombatInventoryButton.TabIndex = 27;
            this.CombatInventoryButton.Visible = false;
            this.toolTip.SetToolTip(this.CombatInventoryButton, "Character sheet and inventory");
            this.CombatInventoryButton.Click += new System.EventHandler(this.CombatInventoryButton_Click);
            this.CombatInventoryButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CombatInventoryButton_MouseDown);
            this.CombatInventoryButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CombatInventoryButton_MouseUp);
            // 
            // WorldMapMainMenuButton
            // 
            this.WorldMapMainMenuButton.Location = new System.Drawing.Point(12, 568);
            this.WorldMapMainMenuButton.Name = "WorldMapMainMenuButton";
            this.WorldMapMainMenuButton.Size = new System.Drawing.Size(60, 24);
            this.WorldMapMainMenuButton.TabIndex = 28;
            this.toolTip.SetToolTip(this.WorldMapMainMenuButton, "Menu (M)");
            this.WorldMapMainMenuButton.Click += new System.EventHandler(this.WorldMapMainMenuClick);
            // 
            // CampButton
            // 
            this.CampButton.Location = new System.Drawing.Point(84, 568);
            this.CampButton.Name = "CampButton";
            this.CampButton.Size = new System.Drawing.Size(24, 24);
            this.CampButton.TabIndex = 29;
            this.toolTip.SetToolTip(this.CampButton, "Camp (C)");
            this.CampButton.Click += new System.EventHandler(this.MainMenuCampClick);
            // 
            // EnterCodeButton
            // 
            this.EnterCodeButton.Location = new System.Drawing.Point(120, 568);
            this.EnterCodeButton.Name = "EnterCodeButton";
            this.EnterCodeButton.Size = new System.Drawing.Size(24, 24);
            this.EnterCodeButton.TabIndex = 30;
            this.toolTip.SetToolTip(this.EnterCodeButton, "Enter licence code");
            this.EnterCodeButton.Click += new System.EventHandler(this.EnterCodeClick);
            // 
            // GoldLabel: right of its icon drawn by Render at (343, 570)
            // 
            this.GoldLabel.BackColor = System.Drawing.Color.Black;
            this.GoldLabel.ForeColor = System.Drawing.Color.White;
            this.GoldLabel.Location = new System.Drawing.Point(365, 572);
            this.GoldLabel.Name = "GoldLabel";
            this.GoldLabel.Size = new System.Drawing.Size(60, 16);
            this.GoldLabel.TabIndex = 31;
            this.GoldLabel.Text = "0";
            // 
            // FoodLabel: right of its icon drawn by Render at (429, 570)
            // 
            this.FoodLabel.BackColor = System.Drawing.Color.Black;
            this.FoodLabel.ForeColor = System.Drawing.Color.White;
            this.FoodLabel.Location = new System.Drawing.Point(451, 572);
            this.FoodLabel.Name = "FoodLabel";
            this.FoodLabel.Size = new System.Drawing.Size(60, 16);
            this.FoodLabel.TabIndex = 32;
            this.FoodLabel.Text = "0";
            // 
            // TimeLabel: right of its icon drawn by Render at (515, 570)
            // 
            this.TimeLabel.BackColor = System.Drawing.Color.Black;
            this.TimeLabel.ForeColor = System.Drawing.Color.White;
            this.TimeLabel.Location = new System.Drawing.Point(537, 572);
            this.TimeLabel.Name = "TimeLabel";
            this.TimeLabel.Size = new System.Drawing.Size(60, 16);
            this.TimeLabel.TabIndex = 33;
            this.TimeLabel.Text = "0";
            // 
            // m_WorldMapMidiTimer: started by InitializeGraphics
            // 
            this.m_WorldMapMidiTimer.Interval = 1000;
            this.m_WorldMapMidiTimer.Tick += new System.EventHandler(this.m_WorldMapMidiTimer_Tick);
            // 
            // WorldMap: the map view is the 600x560 top left, the party panel the right-hand side
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.CharacterName01);
            this.Controls.Add(this.HealthProgressBar01);
            this.Controls.Add(this.MagicProgressBar01);
            this.Controls.Add(this.InventoryButton01);
            this.Controls.Add(this.CharacterPosButton01);
            this.Controls.Add(this.CharacterCastSpell01);
            this.Controls.Add(this.CharacterName02);
            this.Controls.Add(this.HealthProgressBar02);
            this.Controls.Add(this.MagicProgressBar02);
            this.Controls.Add(this.InventoryButton02);
            this.Controls.Add(this.CharacterPosButton02);
            this.Controls.Add(this.CharacterCastSpell02);
            this.Controls.Add(this.CharacterName03);
            this.Controls.Add(this.HealthProgressBar03);
            this.Controls.Add(this.MagicProgressBar03);
            this.Controls.Add(this.InventoryButton03);
            this.Controls.Add(this.CharacterPosButton03);
            this.Controls.Add(this.CharacterCastSpell03);
            this.Controls.Add(this.CharacterName04);
            this.Controls.Add(this.HealthProgressBar04);
            this.Controls.Add(this.MagicProgressBar04);
            this.Controls.Add(this.InventoryButton04);
            this.Controls.Add(this.CharacterPosButton04);
            this.Controls.Add(this.CharacterCastSpell04);
            this.Controls.Add(this.CombatMeleeButton);
            this.Controls.Add(this.CombatMissileButton);
            this.Controls.Add(this.CombatMagicButton);
            this.Controls.Add(this.CombatInventoryButton);
            this.Controls.Add(this.WorldMapMainMenuButton);
            this.Controls.Add(this.CampButton);
            this.Controls.Add(this.EnterCodeButton);
            this.Controls.Add(this.GoldLabel);
            this.Controls.Add(this.FoodLabel);
            this.Controls.Add(this.TimeLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "WorldMap";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SolraTec";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.WorldMap_KeyDown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.WorldMap_MouseDown);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.WorldMap_Closing);
            this.Closed += new System.EventHandler(this.WorldMap_Closed);
            this.ResumeLayout(false);
        }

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
            if (bHandleKeyUp && m_SkipNextKeyUp == 1) {
                m_SkipNextKeyUp = 0;
                return;
            }

            //Limit the KeyDown Rate if we came across a new hotspot/monster!
            if (((PartyOfCharacters) Globals.g_CharacterParty[0]).m_bGaveMonsterPartyWarning) {
                if (m_MonsterPartiesToDrawOnScreenArray.Count > 0 || m_HotSpotsToDrawOnScreenArray.Count > 0) {
                    if (!bHandleKeyUp) {
                        InitializeGame.Log("Slow Down! Monsters or Hotspots on Screen.");
                        bHandleKeyUp = true;
                        m_SkipNextKeyUp = 1;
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
                    InitializeGame.Log("***INFO: Stepping on CabinAndHotSpot: " + CabinAndHotSpot.BumpedIntoID);
                    CabinAndHotSpot cabinOrHotSpot = Globals.ReturnCabinAndHotSpotFromInt(CabinAndHotSpot.BumpedIntoID);
                    int EnterTownValue = cabinOrHotSpot.ExecuteCabinOrHotSpot(CabinAndHotSpot.BumpedIntoID);

                    if (EnterTownValue == 1) {
                        //You are Entering a new Town!
                        EnterTown("Krovia", -1);
                        return 0;
                    } else if (CabinAndHotSpot.g_CabinHotSpotCombat == true) {
                        InitCombat(Globals.ReturnMonsterPartyToFightFromName(CabinAndHotSpot.g_CabinHotSpotMonsterName), CabinAndHotSpot.g_CabinHotSpotIsAmbush);
                        m_CabinCombatMoveDirection = DirectionOfMovement;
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
                    if (DirectionOfMovement != (int)Globals.DIRECTION.NORTH) {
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
                    if (DirectionOfMovement != (int)Globals.DIRECTION.NORTH) {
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
                    if (DirectionOfMovement != (int)Globals.DIRECTION.NORTH) {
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
            int partyIndex = 0;
            int desiredX = ((PartyOfCharacters)Globals.g_CharacterParty[0]).m_PartyPosition.X; //Desired X Value
            int desiredY = ((PartyOfCharacters)Globals.g_CharacterParty[0]).m_PartyPosition.Y; //Desired Y Value

            switch (MoveDir) {
                case (int)Globals.DIRECTION.NORTH:
                    desiredY += -1;
                    break;
                case (int)Globals.DIRECTION.SOUTH:
                    desiredY++;
                    break;
                case (int)Globals.DIRECTION.WEST:
                    desiredX += -1;
                    break;
                case (int)Globals.DIRECTION.EAST:
                    desiredX++;
                    break;
            }

            foreach (MonsterParty party in Globals.g_GlobalMonsterPartyList) {
                if (desiredX == party.m_MonsterPartyPos.X && desiredY == party.m_MonsterPartyPos.Y && !party.p_IsDead) {
                    return partyIndex;
                }
                partyIndex++;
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
                case (int)Globals.DIRECTION.NORTH:
                    //All directions...check location of desired destination
                    DesiredX = currX;
                    DesiredY = currY - 1;
                    break;
                case (int)Globals.DIRECTION.SOUTH: //Down
                    DesiredX = currX;
                    DesiredY = currY + 1;
                    break;
                case (int)Globals.DIRECTION.EAST: //Right
                    DesiredX = currX + 1;
                    DesiredY = currY;
                    break;
                case (int)Globals.DIRECTION.WEST: //Left
                    DesiredX = currX - 1;
                    DesiredY = currY;
                    break;
                case Globals.WORLD_ACTIONS.NONE:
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
                    if (DesiredDirection == (int)Globals.DIRECTION.EAST) {
                        InitializeGame.Log("You are on the tax spot going to the east.");
                        PopUp hGuardWindow = new PopUp("A checkpoint of guards stop you.  They say it is free to cross this bridge if you are going east, but to come back it would cost 300 gold.  Are you sure you want to continue?", "Haven Guards", true);
                        DialogResult goThroughHavenGates = hGuardWindow.ShowDialog();
                        if (goThroughHavenGates == DialogResult.No) {
                            return 0;
                        }
                    } else if (DesiredDirection == (int)Globals.DIRECTION.WEST) {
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

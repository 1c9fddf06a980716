/*
 * Loads the game's data from embedded XML into static lists and hashtables, answers lookups over
 * them, and writes and reads saved games. Clear empties everything and puts a new party in
 * g_CharacterParty[0]. PopulateGlobalContainers then fills the catalogues in a fixed order,
 * because monsters and parties look up weapons, armour and monsters by name while they load. A
 * lookup returns either the shared catalogue object, so changes to it last, or a clone that its
 * holder owns; most return a placeholder for an unknown key. A save stores names and numbers that
 * the load resolves through these same lookups, so the catalogues must be loaded before a saved
 * game is read.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

/// <summary>
/// The game's settings, its data containers and their lookups, and save and load. The data is
/// read from the XML files embedded as SolraTec.Data.&lt;file&gt;.xml.
/// </summary>
internal class Globals
{
    /// <summary>
    /// Holds no state of its own. An instance is needed only for the instance members RollDice and
    /// LoadIntoMemorySavedGame, and both still work on the static data.
    /// </summary>
    public Globals()
    {
    }

    // World map and towns: the arrow key codes, 1 up, 2 down, 3 right, 4 left.
    public enum DIRECTION { NORTH = 1, SOUTH = 2, EAST = 3, WEST = 4 }
    // Combat: the codes PerformAction gets, 1 up, 2 down, 3 left, 4 right.
    public enum Direction { WALK_DIR_UP = 1, WALK_DIR_DOWN = 2, WALK_DIR_LEFT = 3, WALK_DIR_RIGHT = 4 }
    // An int, because it is passed to PerformWorldAction(int) as it is.
    public static class WORLD_ACTIONS { public const int NONE = 0; }

    #region Settings and state
    // 0 main menu, 2 world map, 3 reload g_SavedGame, -1 quit (also set during combat).
    public static int GAME_STATE = 0;
    public static string GAME_ERROR;
    public static string g_SavedGame;
    // Licence flag; only ShareWare.IsFullVersion sets it.
    public static bool x1blnmk = false;
    /// <summary>
    /// One generator for the whole game, used by RollDice and by ReturnRandomMonsterPartyToFight.
    /// It is created once when the class is first used and is never reseeded between calls.
    /// </summary>
    public static Random rng = new Random();
    // Level * 10 + ID of the spell chosen in the cast window, -1 on cancel.
    public static int SpellID;
    // 0 grass, 1 road, 2 trees, 3 swamp, 4 desert, 5 cabin or hot spot.
    public static int CombatTerrainType;
    public static bool AreYouInTransaction;
    public static bool AreYouInCombatVictory;
    public static bool AreYouInChapterWindow;
    // 0..100, 100 is full volume.
    public static int g_volSndEfx = 100;
    /// <summary>
    /// Uses the same 0..100 scale as g_volSndEfx.
    /// </summary>
    public static int g_volMusic = 100;
    public static bool g_bPlaySound = true;
    public static bool g_bPlayMidi = true;
    public static int snd_WorldMap_CurrentArea;
    // Where party slots 0..3 start a fight: on the 25-pixel grid, above the monsters' rows.
    public static Point Player0CombatPos = new Point(150, 75);
    /// <summary>
    /// Each slot is 75 pixels right of the one before, which is three grid cells. SaveGame writes
    /// all four positions and LoadIntoMemorySavedGame reads them back in this order, so changes
    /// made during play carry over.
    /// </summary>
    public static Point Player1CombatPos = new Point(225, 75);
    public static Point Player2CombatPos = new Point(300, 75);
    public static Point Player3CombatPos = new Point(375, 75);
    public static Color ColorWeapon = Color.DarkRed;
    public static Color ColorArmor = Color.DarkGreen;
    #endregion

    #region Containers
    // [0] is the PartyOfCharacters.
    public static ArrayList g_CharacterParty = new ArrayList();
    /// <summary>
    /// Every NPC of every town, in load order. Clear empties it along with the private town list.
    /// </summary>
    public static ArrayList g_NPC_INFO = new ArrayList();
    /// <summary>
    /// The spell catalogue. ReturnMagicSpell returns these objects themselves rather than copies,
    /// so a party's CurrentSpells shares them.
    /// </summary>
    public static ArrayList g_MagicSpellList = new ArrayList();
    // Monster name -> BaseCharacter template.
    public static Hashtable g_GlobalMonsterList = new Hashtable();
    /// <summary>
    /// The fixed monster parties from MonsterParties.xml. ReturnMonsterPartyToFightFromName hands
    /// out these objects, and saved games record each one's dead flag and position under its name.
    /// </summary>
    public static ArrayList g_GlobalMonsterPartyList = new ArrayList();
    /// <summary>
    /// Looked up by ID. Saved games record each entry's completed flag.
    /// </summary>
    public static ArrayList g_GlobalCabinsAndHotSpots = new ArrayList();
    // g_Chapter[n] is the ArrayList of ChapterPage of chapter n.
    public static ArrayList g_Chapter = new ArrayList();
    /// <summary>
    /// PopulateGlobalContainers does not touch this list; in the shown code only Clear empties it.
    /// </summary>
    public static ArrayList g_CurrentCombatObstacles = new ArrayList();
    /// <summary>
    /// Clear sets this back to null.
    /// </summary>
    public static MonsterParty g_RandomMonsterPartyFromCamp;

    /// <summary>
    /// These private catalogues are reached only through the lookups below. Weapons and armour are
    /// handed out only as clones, or checked by name through IsWeapon and IsArmor.
    /// </summary>
    private static ArrayList g_NPC_Towns = new ArrayList();
    private static ArrayList g_WeaponList = new ArrayList();
    private static ArrayList g_ArmorList = new ArrayList();
    private static ArrayList g_QuestList = new ArrayList();
    private static ArrayList g_WorldMapAreaList = new ArrayList();
    /// <summary>
    /// Holds names and counts, not monster objects; the monsters are built when a fight starts.
    /// </summary>
    private static ArrayList g_RandomMonsterPartyList = new ArrayList();
    // Obstacle name -> CombatObstacle template.
    private static Hashtable g_CombatObstacleList = new Hashtable();

    // Maps are indexed [x,y]; the world map is 1000x1000, each town 50x50. A hot spot of 0 blocks.
    public static char[,] m_CurrentMap, m_CurrentHotSpots;
    /// <summary>
    /// Each town pair is filled by LoadMap from the Map element with that town's Id in Maps.xml. If
    /// that Id is absent, the pair stays null.
    /// </summary>
    public static char[,] m_Map_WorldMap, m_HS_WorldMap;
    public static char[,] m_Map_WhiteWall, m_HS_WhiteWall;
    public static char[,] m_Map_Helix, m_HS_Helix;
    public static char[,] m_Map_Haven, m_HS_Haven;
    public static char[,] m_Map_Lagos, m_HS_Lagos;
    public static char[,] m_Map_LaTonga, m_HS_LaTonga;
    public static char[,] m_Map_Krovia, m_HS_Krovia;
    public static char[,] m_Map_NotreLieu, m_HS_NotreLieu;
    public static char[,] m_Map_StoneHold, m_HS_StoneHold;
    #endregion

    #region Loading
    /// <summary>
    /// Empties the data and puts a fresh party in g_CharacterParty[0]. The licence flag, the saved
    /// game path, GAME_STATE and the sound settings are left alone.
    /// </summary>
    public static void Clear()
    {
        // Clearing and re-adding keeps index 0 valid for every later cast of g_CharacterParty[0].
        g_CharacterParty.Clear();
        g_CharacterParty.Add(new PartyOfCharacters());
        g_NPC_INFO.Clear();
        g_NPC_Towns.Clear();
        g_MagicSpellList.Clear();
        g_GlobalMonsterList.Clear();
        g_GlobalMonsterPartyList.Clear();
        g_GlobalCabinsAndHotSpots.Clear();
        g_Chapter.Clear();
        g_CurrentCombatObstacles.Clear();
        g_RandomMonsterPartyFromCamp = null;
        // The private catalogues are emptied too. Without this, a following
        // PopulateGlobalContainers would append a second copy of each list entry, and the two
        // hashtables would throw on keys already present.
        g_WeaponList.Clear();
        g_ArmorList.Clear();
        g_QuestList.Clear();
        g_WorldMapAreaList.Clear();
        g_RandomMonsterPartyList.Clear();
        g_CombatObstacleList.Clear();
    }

    /// <summary>
    /// Loads every data set; weapons and armour come first, monsters before the parties. The
    /// current map starts as a copy of the world map.
    /// </summary>
    public static void PopulateGlobalContainers()
    {
        // Each field is read by child element name. If a required child is missing, the indexer
        // returns null and InnerText throws NullReferenceException; int.Parse or bool.Parse throw
        // FormatException on bad text. Either way one malformed entry stops the whole load.
        foreach (XmlNode weaponNode in LoadDataFile("Weapons.xml").GetElementsByTagName("Weapon"))
        {
            Weapon w = new Weapon();
            w.p_WeaponName = weaponNode["WeaponName"].InnerText;
            w.p_WeaponDescription = weaponNode["Description"].InnerText;
            w.p_Value = int.Parse(weaponNode["Value"].InnerText);
            w.p_Encumberance = int.Parse(weaponNode["Encumberance"].InnerText);
            w.p_NumOfDice = int.Parse(weaponNode["Dice"].InnerText);
            w.p_NumOfSides = int.Parse(weaponNode["Sides"].InnerText);
            w.p_DamageModifier = int.Parse(weaponNode["DamageModifier"].InnerText);
            w.p_PierceDamage = int.Parse(weaponNode["Pierce"].InnerText);
            w.p_BluntDamage = int.Parse(weaponNode["Blunt"].InnerText);
            w.p_SlashDamage = int.Parse(weaponNode["Slash"].InnerText);
            w.p_FireDamageBonus = int.Parse(weaponNode["Fire"].InnerText);
            w.p_ElectricalDamageBonus = int.Parse(weaponNode["Electrical"].InnerText);
            w.p_ColdDamageBonus = int.Parse(weaponNode["Cold"].InnerText);
            w.p_Speed = int.Parse(weaponNode["Speed"].InnerText);
            w.p_PoisonDamage = bool.Parse(weaponNode["Poison"].InnerText);
            w.p_Ranged = bool.Parse(weaponNode["Ranged"].InnerText);
            w.p_NumberOfHands = int.Parse(weaponNode["Hands"].InnerText);
            w.p_WeaponImagePosX = int.Parse(weaponNode["ImageX"].InnerText);
            w.p_WeaponImagePosY = int.Parse(weaponNode["ImageY"].InnerText);
            // Weapons load first because the monster, party and random-party loops below look
            // weapons up by name through ReturnWeaponFromString.
            g_WeaponList.Add(w);
        }

        foreach (XmlNode armorNode in LoadDataFile("Armor.xml").GetElementsByTagName("Armor"))
        {
            Armor a = new Armor();
            a.p_ArmorName = armorNode["ArmorName"].InnerText;
            a.p_ArmorDescription = armorNode["Description"].InnerText;
            a.p_Value = int.Parse(armorNode["Value"].InnerText);
            a.p_Encumberance = int.Parse(armorNode["Encumberance"].InnerText);
            a.p_ArmorDefenseSkillModifier = int.Parse(armorNode["DefenseSkillModifier"].InnerText);
            a.p_PercentPierceAbsorbtion = int.Parse(armorNode["Pierce"].InnerText);
            a.p_PercentBluntAbsorbtion = int.Parse(armorNode["Blunt"].InnerText);
            a.p_PercentSlashAbsorbtion = int.Parse(armorNode["Slash"].InnerText);
            a.p_IsShield = bool.Parse(armorNode["Shield"].InnerText);
            a.p_IsHelmet = bool.Parse(armorNode["Helmet"].InnerText);
            a.p_ArmorImagePosX = int.Parse(armorNode["ImageX"].InnerText);
            a.p_ArmorImagePosY = int.Parse(armorNode["ImageY"].InnerText);
            // Armour also loads before monsters and parties, which look it up through
            // ReturnArmorFromString.
            g_ArmorList.Add(a);
        }

        foreach (XmlNode spellNode in LoadDataFile("Spells.xml").GetElementsByTagName("Spell"))
        {
            MagicSpell s = new MagicSpell();
            s.name = spellNode["SpellName"].InnerText;
            // Level and ID together identify a spell: ReturnMagicSpell matches on both, and saved
            // games store the pair.
            s.level = int.Parse(spellNode["Level"].InnerText);
            s.ID = int.Parse(spellNode["ID"].InnerText);
            s.effectType = int.Parse(spellNode["EffectType"].InnerText);
            s.cost = int.Parse(spellNode["Cost"].InnerText);
            s.costRandom = int.Parse(spellNode["CostRandom"].InnerText);
            s.soundFile = spellNode["SoundFile"].InnerText;
            s.worldMapOnly = bool.Parse(spellNode["WorldMap"].InnerText);
            s.combatOnly = bool.Parse(spellNode["Combat"].InnerText);
            s.description = spellNode["Description"].InnerText;
            s.m_ImagePos = new Point(int.Parse(spellNode["ImageX"].InnerText), int.Parse(spellNode["ImageY"].InnerText));
            // Only missile spells (effect type 2) have a missile image.
            if (spellNode["MissileResource"] != null)
                s.m_MissileResource = spellNode["MissileResource"].InnerText;
            g_MagicSpellList.Add(s);
        }

        foreach (XmlNode questNode in LoadDataFile("Quests.xml").GetElementsByTagName("Quest"))
        {
            Quest q = new Quest();
            // ReturnQuestFromInt takes the first quest with a given number, so a repeated number
            // hides the later entry.
            q.m_QuestNumber = int.Parse(questNode["Number"].InnerText);
            q.m_Title = questNode["Title"].InnerText;
            q.m_Description = questNode["Description"].InnerText;
            q.m_Value = int.Parse(questNode["Value"].InnerText);
            q.AmountFood = int.Parse(questNode["Food"].InnerText);
            q.AmountGold = int.Parse(questNode["Gold"].InnerText);
            q.WeaponName = questNode["WeaponName"].InnerText;
            q.ArmorName = questNode["ArmorName"].InnerText;
            g_QuestList.Add(q);
        }

        foreach (XmlNode monsterNode in LoadDataFile("Monsters.xml").GetElementsByTagName("Monster"))
        {
            // A template: the party loops below add clones of it, so a fight never changes this
            // object.
            BaseCharacter m = new BaseCharacter();
            m.m_IsMonster = true;
            m.p_Name = monsterNode["MonsterName"].InnerText;
            m.p_Description = monsterNode["Description"].InnerText;
            m.m_AnimationStartPoint = new Point(int.Parse(monsterNode["AnimX"].InnerText), int.Parse(monsterNode["AnimY"].InnerText));
            m.m_SoundDead = new ArrayList();
            // Each monster gets exactly one death sound; its got-hit, step and random sound lists
            // start empty.
            m.m_SoundDead.Add(monsterNode["DeathSound"].InnerText);
            m.m_SoundGotHit = new ArrayList();
            m.m_SoundStep = new ArrayList();
            m.m_SoundRandom = new ArrayList();
            m.m_AI_Type = int.Parse(monsterNode["AIType"].InnerText);
            m.m_Speed = int.Parse(monsterNode["Speed"].InnerText);
            m.p_NumOfMovements = int.Parse(monsterNode["Movements"].InnerText);
            m.p_FightingSkill = int.Parse(monsterNode["FightingSkill"].InnerText);
            m.p_DefenseSkill = int.Parse(monsterNode["DefenseSkill"].InnerText);
            m.p_StrDamageModifier = int.Parse(monsterNode["StrDamageModifier"].InnerText);
            m.m_CataclysmicRangeBonus = int.Parse(monsterNode["CataclysmicRangeBonus"].InnerText);
            // Maximums first: the current-point setters cap at them.
            m.p_MaxHitPoints = int.Parse(monsterNode["HitPoints"].InnerText);
            m.p_CurrentHitPoints = m.p_MaxHitPoints;
            m.p_MaxMagicPoints = int.Parse(monsterNode["MagicPoints"].InnerText);
            m.p_CurrentMagicPoints = m.p_MaxMagicPoints;
            m.p_HealthState = "Alive";
            m.m_ExperienceValueWorth = int.Parse(monsterNode["Experience"].InnerText);
            m.ActiveWeapon = ReturnWeaponFromString(monsterNode["WeaponName"].InnerText);
            m.ActiveArmor = ReturnArmorFromString(monsterNode["ArmorName"].InnerText);
            // Hashtable.Add throws ArgumentException for a name already present, so monster names
            // in the file must be unique.
            g_GlobalMonsterList.Add(m.p_Name, m);
        }

        foreach (XmlNode partyNode in LoadDataFile("MonsterParties.xml").GetElementsByTagName("MonsterParty"))
        {
            MonsterParty mp = new MonsterParty();
            mp.p_MonsterPartyName = partyNode["PartyName"].InnerText;
            // (-1,-1) is a party with no place on the map, fought by name.
            mp.m_MonsterPartyPos = new Point(int.Parse(partyNode["X"].InnerText), int.Parse(partyNode["Y"].InnerText));
            mp.p_IsScout = bool.Parse(partyNode["Scout"].InnerText);
            mp.m_NumOfSteps = int.Parse(partyNode["Steps"].InnerText);
            // Each Member adds Count separate clones of its template, and Count is parsed again on
            // every pass. A Count of 0 adds nothing. A name that is not in g_GlobalMonsterList
            // gives null, so Clone throws NullReferenceException.
            foreach (XmlNode memberNode in partyNode.SelectNodes("Member"))
                for (int i = 0; i < int.Parse(memberNode["Count"].InnerText); i++)
                    mp.MonstersInMonsterParty.Add(ReturnMonsterFromString(memberNode["MonsterName"].InnerText).Clone());
            mp.m_Treasure_Food = int.Parse(partyNode["Food"].InnerText);
            mp.m_Treasure_Gold = int.Parse(partyNode["Gold"].InnerText);
            // Treasure items are catalogue clones. An unknown name adds a default Weapon or Armor
            // instead of failing.
            foreach (XmlNode weaponNode in partyNode.SelectNodes("WeaponName"))
                mp.m_Treasure_Weapons.Add(ReturnWeaponFromString(weaponNode.InnerText));
            foreach (XmlNode armorNode in partyNode.SelectNodes("ArmorName"))
                mp.m_Treasure_Armor.Add(ReturnArmorFromString(armorNode.InnerText));
            g_GlobalMonsterPartyList.Add(mp);
        }

        // Kept as names; ReturnRandomMonsterPartyToFight makes the monsters and treasure.
        foreach (XmlNode randomNode in LoadDataFile("RandomMonsterParties.xml").GetElementsByTagName("RandomMonsterParty"))
        {
            RandomMonsterParty rp = new RandomMonsterParty();
            // Areas refer to these parties by ID in their RandomParty lists.
            rp.ID = int.Parse(randomNode["ID"].InnerText);
            foreach (XmlNode memberNode in randomNode.SelectNodes("Member"))
            {
                // m_MonsterName and m_numOfMonsters are parallel lists: entry i of one pairs with
                // entry i of the other, so they must always be added to together.
                rp.m_MonsterName.Add(memberNode["MonsterName"].InnerText);
                rp.m_numOfMonsters.Add(int.Parse(memberNode["Count"].InnerText));
            }
            rp.Food = int.Parse(randomNode["Food"].InnerText);
            rp.Gold = int.Parse(randomNode["Gold"].InnerText);
            foreach (XmlNode weaponNode in randomNode.SelectNodes("WeaponName"))
                rp.WeaponList.Add(weaponNode.InnerText);
            foreach (XmlNode armorNode in randomNode.SelectNodes("ArmorName"))
                rp.ArmorList.Add(armorNode.InnerText);
            g_RandomMonsterPartyList.Add(rp);
        }

        // The first area holding a point is its area, so the data ends with one holding them all.
        foreach (XmlNode areaNode in LoadDataFile("WorldMapAreas.xml").GetElementsByTagName("Area"))
        {
            WorldMapArea area = new WorldMapArea();
            area.m_AreaName = areaNode["AreaName"].InnerText;
            area.m_MidiFileName = areaNode["Music"].InnerText;
            // Rectangle.Contains counts the right and bottom edges as outside. An area with X 100
            // and Width 50 holds x from 100 through 149.
            area.m_Area = new Rectangle(int.Parse(areaNode["X"].InnerText), int.Parse(areaNode["Y"].InnerText),
                                        int.Parse(areaNode["Width"].InnerText), int.Parse(areaNode["Height"].InnerText));
            // IDs of the random monster parties met when camping here.
            area.RandomMonsterTypes = new ArrayList();
            foreach (XmlNode randomNode in areaNode.SelectNodes("RandomParty"))
                area.RandomMonsterTypes.Add(int.Parse(randomNode.InnerText));
            g_WorldMapAreaList.Add(area);
        }

        foreach (XmlNode obstacleNode in LoadDataFile("CombatObstacles.xml").GetElementsByTagName("Obstacle"))
        {
            CombatObstacle co = new CombatObstacle();
            co.m_Name = obstacleNode["ObstacleName"].InnerText;
            co.m_ImageLoc = new Point(int.Parse(obstacleNode["ImageX"].InnerText), int.Parse(obstacleNode["ImageY"].InnerText));
            co.m_Size = new Size(int.Parse(obstacleNode["Width"].InnerText), int.Parse(obstacleNode["Height"].InnerText));
            // A duplicate obstacle name throws, just as a duplicate monster name does.
            g_CombatObstacleList.Add(co.m_Name, co);
        }

        foreach (XmlNode cabinNode in LoadDataFile("CabinsAndHotSpots.xml").GetElementsByTagName("CabinAndHotSpot"))
        {
            CabinAndHotSpot cab = new CabinAndHotSpot();
            // Parties record this ID in m_CabinsAndHotSpotsCompleted, and
            // ReturnCabinAndHotSpotFromInt finds the cabin again by it when a game is loaded.
            cab.m_ID = int.Parse(cabinNode["ID"].InnerText);
            cab.m_TYPE = int.Parse(cabinNode["Type"].InnerText);
            cab.m_LocOnWorldMap = new Point(int.Parse(cabinNode["X"].InnerText), int.Parse(cabinNode["Y"].InnerText));
            cab.m_Description = cabinNode["Description"].InnerText;
            cab.m_MonsterPartyName = cabinNode["MonsterPartyName"].InnerText;
            cab.m_IsAmbush = bool.Parse(cabinNode["Ambush"].InnerText);
            cab.m_QuestNumber = int.Parse(cabinNode["QuestNumber"].InnerText);
            g_GlobalCabinsAndHotSpots.Add(cab);
        }

        // Chapters in document order: the first is chapter 0.
        foreach (XmlNode chapterNode in LoadDataFile("Chapters.xml").GetElementsByTagName("Chapter"))
        {
            // A chapter with no Page elements still adds an empty list, which keeps every later
            // chapter at its index.
            ArrayList pages = new ArrayList();
            foreach (XmlNode pageNode in chapterNode.SelectNodes("Page"))
            {
                ChapterPage page = new ChapterPage();
                // InnerText joins all the text under the Page element; m_PageImage is left null.
                page.m_PageText = pageNode.InnerText;
                pages.Add(page);
            }
            g_Chapter.Add(pages);
        }

        // The towns hold the same NPC objects as g_NPC_INFO.
        foreach (XmlNode townNode in LoadDataFile("NPC_INFO.xml").GetElementsByTagName("Town"))
        {
            NPC_Town town = new NPC_Town();
            town.m_TownName = townNode["TownName"].InnerText;
            foreach (XmlNode npcNode in townNode.SelectNodes("NPC"))
            {
                NPC_INFO npc = new NPC_INFO();
                npc.m_Name = npcNode["Name"].InnerText;
                npc.m_InternalName = npcNode["InternalName"].InnerText;
                // The character is the tile drawn for the NPC.
                npc.m_CharID = npcNode["CharID"].InnerText[0];
                npc.m_Desc1 = npcNode["Desc1"].InnerText;
                npc.m_Desc2 = npcNode["Desc2"].InnerText;
                npc.m_Job1 = npcNode["Job1"].InnerText;
                npc.m_Job2 = npcNode["Job2"].InnerText;
                npc.m_isMerchant = bool.Parse(npcNode["Merchant"].InnerText);
                npc.m_isHealer = bool.Parse(npcNode["Healer"].InnerText);
                npc.m_PortLoc = new Point(int.Parse(npcNode["PortX"].InnerText), int.Parse(npcNode["PortY"].InnerText));
                npc.m_LocInTown = new Point(int.Parse(npcNode["X"].InnerText), int.Parse(npcNode["Y"].InnerText));
                foreach (XmlNode questNode in npcNode.SelectNodes("QuestInfluenced"))
                    npc.m_QuestInfluenced.Add(int.Parse(questNode.InnerText));
                // A record is [keyword, response1, response2, (int)quest, (bool)last].
                foreach (XmlNode qaNode in npcNode.SelectNodes("QA"))
                {
                    // Readers take the fields by position, so this order must not change. The
                    // quest is boxed as an int and the last flag as a bool.
                    ArrayList record = new ArrayList();
                    record.Add(qaNode["Keyword"].InnerText);
                    record.Add(qaNode["Response1"].InnerText);
                    record.Add(qaNode["Response2"].InnerText);
                    record.Add(int.Parse(qaNode["Quest"].InnerText));
                    record.Add(bool.Parse(qaNode["Last"].InnerText));
                    npc.m_QuestionAnswers.Add(record);
                }
                // A price of -1 is looked up in the weapon or armour catalogue by the shop.
                foreach (XmlNode itemNode in npcNode.SelectNodes("Item"))
                {
                    MerchantItem item = new MerchantItem();
                    item.m_Name = itemNode["ItemName"].InnerText;
                    item.m_Price = int.Parse(itemNode["Price"].InnerText);
                    npc.m_MerchantItems.Add(item);
                }
                town.m_NPC_InTown.Add(npc);
                g_NPC_INFO.Add(npc);
            }
            g_NPC_Towns.Add(town);
        }

        // The file is parsed once, and LoadMap scans this one document for each Id.
        XmlDocument mapDocument = LoadDataFile("Maps.xml");
        // Each call searches every Map element for its Id. The world map must be present, because
        // the copy made after these calls clones it.
        LoadMap(mapDocument, "World Map", out m_Map_WorldMap, out m_HS_WorldMap);
        LoadMap(mapDocument, "White Wall", out m_Map_WhiteWall, out m_HS_WhiteWall);
        LoadMap(mapDocument, "Helix", out m_Map_Helix, out m_HS_Helix);
        LoadMap(mapDocument, "Haven", out m_Map_Haven, out m_HS_Haven);
        LoadMap(mapDocument, "Lagos", out m_Map_Lagos, out m_HS_Lagos);
        LoadMap(mapDocument, "La Tonga", out m_Map_LaTonga, out m_HS_LaTonga);
        LoadMap(mapDocument, "Krovia", out m_Map_Krovia, out m_HS_Krovia);
        LoadMap(mapDocument, "Notre Lieu", out m_Map_NotreLieu, out m_HS_NotreLieu);
        LoadMap(mapDocument, "Stonehold", out m_Map_StoneHold, out m_HS_StoneHold);

        // Entering a town overwrites the current map, so it is a copy.
        m_CurrentMap = (char[,])m_Map_WorldMap.Clone();
        m_CurrentHotSpots = (char[,])m_HS_WorldMap.Clone();
    }

    private static XmlDocument LoadDataFile(string FileName)
    {
        XmlDocument dataDocument = new XmlDocument();
        // With no resolver, the document fetches no external DTD or entity that the file might
        // name.
        dataDocument.XmlResolver = null;
        Assembly thisExecutable = Assembly.GetExecutingAssembly();
        // The manifest resource name must match exactly, including case and the file extension.
        Stream inStream = thisExecutable.GetManifestResourceStream("SolraTec.Data." + FileName);
        dataDocument.Load(inStream);
        return dataDocument;
    }

    /// <summary>
    /// A map is stored as rectangles of one tile and one hot spot each; later ones paint over
    /// earlier ones.
    /// </summary>
    private static void LoadMap(XmlDocument mapDocument, string MapId, out char[,] Map, out char[,] HotSpots)
    {
        // Out parameters must be assigned on every path, so both are set first. An Id that matches
        // no Map element leaves both null.
        Map = null;
        HotSpots = null;
        foreach (XmlNode mapNode in mapDocument.GetElementsByTagName("Map"))
        {
            // Every Map element is checked, so a later Map with the same Id replaces the arrays
            // built from an earlier one.
            if (mapNode.Attributes["Id"].Value != MapId)
                continue;

            // Width is the first dimension, matching the [x,y] indexing. HotSpots gets the same
            // size, and any cell that no Rect covers keeps char 0.
            Map = new char[int.Parse(mapNode.Attributes["Width"].Value), int.Parse(mapNode.Attributes["Height"].Value)];
            HotSpots = new char[Map.GetLength(0), Map.GetLength(1)];
            foreach (XmlNode rectNode in mapNode.SelectNodes("Rect"))
            {
                int left = int.Parse(rectNode.Attributes["X"].Value);
                int top = int.Parse(rectNode.Attributes["Y"].Value);
                int width = int.Parse(rectNode.Attributes["Width"].Value);
                int height = int.Parse(rectNode.Attributes["Height"].Value);
                // Tile and hot-spot codes are stored in the file as numbers and cast to char here.
                char tile = (char)int.Parse(rectNode.Attributes["Tile"].Value);
                char hotSpot = (char)int.Parse(rectNode.Attributes["HotSpot"].Value);
                // The right and bottom edges are exclusive: X 2 with Width 3 fills columns 2, 3
                // and 4. A Width or Height of 0 fills nothing, and a Rect that reaches past the
                // map throws IndexOutOfRangeException.
                for (int x = left; x < left + width; x++)
                {
                    for (int y = top; y < top + height; y++)
                    {
                        Map[x, y] = tile;
                        HotSpots[x, y] = hotSpot;
                    }
                }
            }
        }
    }
    #endregion

    #region Lookups
    /// <summary>
    /// The shared town object, so changes to its NPC list last; an unknown name gives an empty
    /// town.
    /// </summary>
    public static NPC_Town ReturnNPC_TownFromString(string TownName)
    {
        // Returns the first town whose name matches exactly, with case counting.
        foreach (NPC_Town town in g_NPC_Towns)
            if (town.m_TownName == TownName)
                return town;
        // The empty town is new on every call and is not added to g_NPC_Towns, so nothing done to
        // it lasts.
        return new NPC_Town();
    }

    /// <summary>
    /// A copy, since it goes into an inventory; an unknown name gives bare hands.
    /// </summary>
    public static Weapon ReturnWeaponFromString(string WeaponName)
    {
        // Returns the first weapon with the exact name; a repeated name hides the later entries.
        foreach (Weapon w in g_WeaponList)
            if (w.p_WeaponName == WeaponName)
                return w.Clone();
        return new Weapon();
    }

    /// <summary>
    /// A copy; an unknown name gives "No Armor".
    /// </summary>
    public static Armor ReturnArmorFromString(string ArmorName)
    {
        foreach (Armor a in g_ArmorList)
            if (a.p_ArmorName == ArmorName)
                return a.Clone();
        return new Armor();
    }

    /// <summary>
    /// Checks the catalogue by exact name without cloning anything. A name present in both
    /// catalogues answers true to both this and IsArmor.
    /// </summary>
    public static bool IsWeapon(string ItemName)
    {
        foreach (Weapon w in g_WeaponList)
            if (w.p_WeaponName == ItemName)
                return true;
        return false;
    }

    public static bool IsArmor(string ItemName)
    {
        foreach (Armor a in g_ArmorList)
            if (a.p_ArmorName == ItemName)
                return true;
        return false;
    }

    /// <summary>
    /// Never null: an unknown number gives a quest of that number with no reward.
    /// </summary>
    public static Quest ReturnQuestFromInt(int QuestNumber)
    {
        // Returns the catalogue quest itself, which a party's m_QuestsCompleted then shares.
        foreach (Quest q in g_QuestList)
            if (q.m_QuestNumber == QuestNumber)
                return q;
        Quest unknown = new Quest();
        unknown.m_QuestNumber = QuestNumber;
        return unknown;
    }

    /// <summary>
    /// The first area holding the point. Town squares too lie in the last area, which holds the
    /// whole map.
    /// </summary>
    public static WorldMapArea ReturnWorldMapArea(Point WorldPos)
    {
        // List order decides overlaps: when two areas contain the same point, the one listed first
        // wins.
        foreach (WorldMapArea area in g_WorldMapAreaList)
            if (area.m_Area.Contains(WorldPos))
                return area;
        // With an empty area list, Count - 1 is -1 and the indexer throws
        // ArgumentOutOfRangeException.
        return (WorldMapArea)g_WorldMapAreaList[g_WorldMapAreaList.Count - 1];
    }

    /// <summary>
    /// A new obstacle on every call, since each gets its own place on the battlefield.
    /// </summary>
    public static CombatObstacle ReturnCombatObstacleFromString(string ObstacleName)
    {
        // Hashtable returns null for an unknown name, so reading the template below then throws
        // NullReferenceException.
        CombatObstacle template = (CombatObstacle)g_CombatObstacleList[ObstacleName];
        CombatObstacle co = new CombatObstacle();
        co.m_Name = template.m_Name;
        co.m_ImageLoc = template.m_ImageLoc;
        co.m_Size = template.m_Size;
        // m_LocOnCombat is left at Point's default of (0,0), for the caller to set.
        return co;
    }

    /// <summary>
    /// The catalogue spell; no match gives a spell with ID -1.
    /// </summary>
    public static MagicSpell ReturnMagicSpell(int Level, int ID)
    {
        // Both level and ID must match. The result is the catalogue object, not a copy.
        foreach (MagicSpell s in g_MagicSpellList)
            if (s.level == Level && s.ID == ID)
                return s;
        return new MagicSpell();
    }

    /// <summary>
    /// The party in the list itself, so a win marks it dead for good; an unknown name gives an
    /// empty party.
    /// </summary>
    public static MonsterParty ReturnMonsterPartyToFightFromName(string PartyName)
    {
        // Returns the first party with the exact name, so the names must be unique for a saved
        // state to land on the right party.
        foreach (MonsterParty mp in g_GlobalMonsterPartyList)
            if (mp.p_MonsterPartyName == PartyName)
                return mp;
        // The empty party is not in g_GlobalMonsterPartyList, so anything set on it is lost.
        return new MonsterParty();
    }

    /// <summary>
    /// A new party made from one of the area's random monster parties, picked at random.
    /// </summary>
    public static MonsterParty ReturnRandomMonsterPartyToFight(WorldMapArea Area)
    {
        // rng.Next(Count) gives 0..Count-1. With RandomMonsterTypes {3, 7}, a draw of 1 picks ID
        // 7. For an area with no IDs, Next(0) returns 0 and the indexer throws.
        int id = (int)Area.RandomMonsterTypes[rng.Next(Area.RandomMonsterTypes.Count)];
        MonsterParty mp = new MonsterParty();
        mp.p_MonsterPartyName = "Random Monster Party " + id.ToString();
        // Placed at (-1,-1), like the fixed parties that have no place on the map.
        mp.m_MonsterPartyPos = new Point(-1, -1);
        // Every entry with the chosen ID is merged: monsters and items add up, while food and gold
        // come from the last match. An ID with no entry gives a named party with no monsters.
        foreach (RandomMonsterParty rp in g_RandomMonsterPartyList)
        {
            if (rp.ID != id)
                continue;
            // Example: names [n0, n1] with counts [2, 1] add two clones of n0 and then one clone
            // of n1.
            for (int i = 0; i < rp.m_MonsterName.Count; i++)
                for (int j = 0; j < (int)rp.m_numOfMonsters[i]; j++)
                    mp.MonstersInMonsterParty.Add(ReturnMonsterFromString((string)rp.m_MonsterName[i]).Clone());
            mp.m_Treasure_Food = rp.Food;
            mp.m_Treasure_Gold = rp.Gold;
            foreach (string weaponName in rp.WeaponList)
                mp.m_Treasure_Weapons.Add(ReturnWeaponFromString(weaponName));
            foreach (string armorName in rp.ArmorList)
                mp.m_Treasure_Armor.Add(ReturnArmorFromString(armorName));
        }
        return mp;
    }

    /// <summary>
    /// The shared object, so its completion lasts; an unknown ID gives a blank one.
    /// </summary>
    public static CabinAndHotSpot ReturnCabinAndHotSpotFromInt(int ID)
    {
        // Returns the first cabin with the ID, as the shared object.
        foreach (CabinAndHotSpot cab in g_GlobalCabinsAndHotSpots)
            if (cab.m_ID == ID)
                return cab;
        // The blank cabin is not in the list, so a completion flag set on it is lost.
        return new CabinAndHotSpot();
    }

    /// <summary>
    /// The template; parties hold clones of it.
    /// </summary>
    public static BaseCharacter ReturnMonsterFromString(string MonsterName)
    {
        // Hashtable gives null for an unknown name, and any caller that clones the result then
        // throws NullReferenceException.
        return (BaseCharacter)g_GlobalMonsterList[MonsterName];
    }
    #endregion

    #region Utilities
    /// <summary>
    /// NumOfDice rolls of 1..NumOfSides, plus Modifier.
    /// </summary>
    public int RollDice(int NumOfDice, int NumOfSides, int Modifier)
    {
        // The total starts at Modifier, so 0 dice give just the modifier. Example: 2 dice of 6
        // sides with modifier 1 give 3..13.
        int total = Modifier;
        for (int i = 0; i < NumOfDice; i++)
            total += rng.Next(NumOfSides) + 1;
        return total;
    }

    /// <summary>
    /// Gives each party member its got-hit sounds (full resource names) and death sound (a bare
    /// name under LOA.SoundData.Death). Slot 0 goes by its portrait, 1 female; the companions by
    /// name. The lists are rebuilt, so sounds added at creation are not doubled.
    /// </summary>
    public static void LoadSoundEffectsForParty()
    {
        // Every member must be a Character, or the cast throws.
        PartyOfCharacters party = (PartyOfCharacters)g_CharacterParty[0];
        for (int i = 0; i < party.CharacterParty.Count; i++)
        {
            Character c = (Character)party.CharacterParty[i];
            bool isFemale;
            if (i == 0)
                isFemale = (c.m_MainCharPort == 1);
            else
                isFemale = (c.p_Name == "Alit" || c.p_Name == "Saskia" || c.p_Name == "Hazma");

            c.m_SoundGotHit.Clear();
            if (isFemale)
            {
                // Female members get one got-hit sound and male members get two, and playback
                // picks from whichever list is built.
                c.m_SoundGotHit.Add("LOA.SoundData.PartySounds._MainFemale1.wav");
            }
            else
            {
                c.m_SoundGotHit.Add("LOA.SoundData.PartySounds._MainMale1.wav");
                c.m_SoundGotHit.Add("LOA.SoundData.PartySounds._MainMale2.wav");
            }
            c.m_SoundDead.Clear();
            c.m_SoundDead.Add("Scream.wav");
        }
    }
    #endregion

    #region Save and load
    /// <summary>
    /// Asks for a *.sav file and saves the game in it. Cancel saves nothing; an error is shown.
    /// </summary>
    public static void SaveGame()
    {
        SaveFileDialog dlgBox = new SaveFileDialog();
        // The dialog can change the working directory, which relative Bitmaps/ and Sound/ paths
        // depend on, so it is put back on every way out.
        string current = Environment.CurrentDirectory;
        // With DefaultExt set, the dialog adds .sav when the typed name has no extension.
        dlgBox.DefaultExt = "sav";
        dlgBox.Filter = "Saved Games|*.sav";
        // Cancel and an empty file name both take the else branch, which only logs.
        if (dlgBox.ShowDialog() == DialogResult.OK && dlgBox.FileName.Length > 0)
        {
            // The directory is put back before writing, so the write runs in the game's own
            // directory. It is set again after the branch so the cancel path is covered too.
            Environment.CurrentDirectory = current;
            try
            {
                SaveGame(dlgBox.FileName);
                // g_SavedGame changes only after the write succeeds; a failure keeps the previous
                // path.
                g_SavedGame = dlgBox.FileName;
            }
            catch (Exception ex)
            {
                // The exception stops here. The caller receives no result either way and carries
                // on.
                MessageBox.Show("Failed in Saving Game. Error Code: " + Environment.NewLine + ex.Message, "Error in Saving Game", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        else
        {
            InitializeGame.Log("User Canceled from Save Game...");
        }
        Environment.CurrentDirectory = current;
    }

    /// <summary>
    /// Writes the party and what play changed in the world as XML. Items, quests and spells are
    /// stored by name or number and looked up again on load.
    /// </summary>
    public static void SaveGame(string FileName)
    {
        // The cast expects a PartyOfCharacters at index 0, as Clear sets up.
        PartyOfCharacters party = (PartyOfCharacters)g_CharacterParty[0];
        // XmlTextWriter creates the file or overwrites an existing one. Any exception from here on
        // reaches the dialog overload's catch.
        XmlTextWriter writer = new XmlTextWriter(FileName, System.Text.Encoding.UTF8);
        writer.Formatting = Formatting.Indented;
        writer.WriteStartDocument();
        writer.WriteStartElement("SavedGame");

        writer.WriteStartElement("Party");
        // XmlConvert writes culture-invariant numbers and lowercase true and false. The XmlConvert
        // reads in LoadIntoMemorySavedGame expect exactly these forms, so a save loads the same
        // under any locale.
        writer.WriteElementString("TimeMinutes", XmlConvert.ToString(party.m_TimeMinutes));
        writer.WriteElementString("X", XmlConvert.ToString(party.m_PartyPosition.X));
        writer.WriteElementString("Y", XmlConvert.ToString(party.m_PartyPosition.Y));
        writer.WriteElementString("Food", XmlConvert.ToString(party.p_PartyFood));
        writer.WriteElementString("Gold", XmlConvert.ToString(party.p_PartyGold));
        writer.WriteElementString("Sextant", XmlConvert.ToString(party.m_bSextant));
        writer.WriteElementString("PermaFrostFoodBag", XmlConvert.ToString(party.m_bPermaFrostFoodBag));
        writer.WriteElementString("FarSightOn", XmlConvert.ToString(party.m_FarSightOn));
        writer.WriteElementString("FarSightExpiration", XmlConvert.ToString(party.m_FarSightExpiration));
        writer.WriteElementString("StepsInWanderingDesert", XmlConvert.ToString(party.m_NumOfStepsInWanderingDesert));
        writer.WriteElementString("GaveFirstWanderingDesertWarning", XmlConvert.ToString(party.m_bGaveFirstWanderingDesertWarning));
        writer.WriteElementString("GaveSecondWanderingDesertWarning", XmlConvert.ToString(party.m_bGaveSecondWanderingDesertWarning));
        writer.WriteElementString("GaveFirstTimeDialog", XmlConvert.ToString(party.m_bGaveFirstTimeDialog));
        writer.WriteElementString("GaveMonsterPartyWarning", XmlConvert.ToString(party.m_bGaveMonsterPartyWarning));
        writer.WriteElementString("GaveEnterTownFirstTime", XmlConvert.ToString(party.m_bGaveEnterTownFirstTime));
        writer.WriteElementString("GaveFirstCharacterDeathWarning", XmlConvert.ToString(party.m_bGaveFirstCharacterDeathWarning));
        writer.WriteElementString("GaveFirstWarningforHelix", XmlConvert.ToString(party.m_bGaveFirstWarningforHelix));
        writer.WriteElementString("GaveFirstLevelUpDialog", XmlConvert.ToString(party.m_bGaveFirstLevelUpDialog));
        // Quests are saved by number only, and ReturnQuestFromInt resolves them again on load.
        foreach (Quest q in party.m_QuestsCompleted)
            writer.WriteElementString("Quest", XmlConvert.ToString(q.m_QuestNumber));
        // A spell needs both its level and its ID to be found again by ReturnMagicSpell.
        foreach (MagicSpell s in party.CurrentSpells)
        {
            writer.WriteStartElement("Spell");
            writer.WriteElementString("Level", XmlConvert.ToString(s.level));
            writer.WriteElementString("ID", XmlConvert.ToString(s.ID));
            writer.WriteEndElement();
        }
        // This list holds plain cabin IDs, unlike the quest and spell lists, which hold objects.
        foreach (int cabinID in party.m_CabinsAndHotSpotsCompleted)
            writer.WriteElementString("CabinCompleted", XmlConvert.ToString(cabinID));

        // The four members in slot order.
        foreach (Character c in party.CharacterParty)
        {
            // The foreach casts every member to Character, so the list must hold only characters.
            writer.WriteStartElement("Character");
            writer.WriteElementString("CharacterName", c.p_Name);
            writer.WriteElementString("Identifier", XmlConvert.ToString(c.m_Identifier));
            writer.WriteElementString("MainCharPort", XmlConvert.ToString(c.m_MainCharPort));
            writer.WriteElementString("PortraitX", XmlConvert.ToString(c.p_CharacterPortraitLocationX));
            writer.WriteElementString("PortraitY", XmlConvert.ToString(c.p_CharacterPortraitLocationY));
            writer.WriteElementString("AnimX", XmlConvert.ToString(c.m_AnimationStartPoint.X));
            writer.WriteElementString("AnimY", XmlConvert.ToString(c.m_AnimationStartPoint.Y));
            // Stats are saved in stored form, one below the shown value. The derived stats are
            // saved separately, so values changed since the last stat change survive a reload.
            writer.WriteElementString("Strength", XmlConvert.ToString(c.p_Strength));
            writer.WriteElementString("Dexterity", XmlConvert.ToString(c.p_Dexterity));
            writer.WriteElementString("Intelligence", XmlConvert.ToString(c.p_Intelligence));
            writer.WriteElementString("Endurance", XmlConvert.ToString(c.p_Endurance));
            writer.WriteElementString("Level", XmlConvert.ToString(c.p_Level));
            writer.WriteElementString("Experience", XmlConvert.ToString(c.p_Experience));
            writer.WriteElementString("BaseExperience", XmlConvert.ToString(c.m_BaseExperiencePoints));
            writer.WriteElementString("LevelUpPoints", XmlConvert.ToString(c.p_LevelUpPoints));
            writer.WriteElementString("HuntingSkill", XmlConvert.ToString(c.p_HuntingSkill));
            writer.WriteElementString("LastCampOption", XmlConvert.ToString(c.m_LastCampOption));
            writer.WriteElementString("FightingSkill", XmlConvert.ToString(c.p_FightingSkill));
            writer.WriteElementString("DefenseSkill", XmlConvert.ToString(c.p_DefenseSkill));
            writer.WriteElementString("AccuracyModifier", XmlConvert.ToString(c.p_AccuracyModifier));
            writer.WriteElementString("StrDamageModifier", XmlConvert.ToString(c.p_StrDamageModifier));
            writer.WriteElementString("CataclysmicRangeBonus", XmlConvert.ToString(c.m_CataclysmicRangeBonus));
            writer.WriteElementString("Speed", XmlConvert.ToString(c.m_Speed));
            writer.WriteElementString("NumOfMovements", XmlConvert.ToString(c.p_NumOfMovements));
            writer.WriteElementString("MaxHitPoints", XmlConvert.ToString(c.p_MaxHitPoints));
            writer.WriteElementString("CurrentHitPoints", XmlConvert.ToString(c.p_CurrentHitPoints));
            writer.WriteElementString("MaxMagicPoints", XmlConvert.ToString(c.p_MaxMagicPoints));
            writer.WriteElementString("CurrentMagicPoints", XmlConvert.ToString(c.p_CurrentMagicPoints));
            writer.WriteElementString("IsDead", XmlConvert.ToString(c.p_IsDead));
            writer.WriteElementString("HealthState", c.p_HealthState);
            // Equipment is saved by name only. A name that is no longer in the catalogue loads as
            // the default weapon or armour.
            writer.WriteElementString("ActiveWeapon", c.ActiveWeapon.p_WeaponName);
            writer.WriteElementString("ActiveArmor", c.ActiveArmor.p_ArmorName);
            // The encumbrance total is saved as a number, not worked out again from the items.
            writer.WriteElementString("Encumberance", XmlConvert.ToString(c.CurrentInventory.p_TotalEncumberance));
            foreach (Weapon w in c.CurrentInventory.m_MainWeaponInventory)
                writer.WriteElementString("InventoryWeapon", w.p_WeaponName);
            foreach (Armor a in c.CurrentInventory.m_MainArmorInventory)
                writer.WriteElementString("InventoryArmor", a.p_ArmorName);
            writer.WriteEndElement();
        }
        writer.WriteEndElement();

        writer.WriteStartElement("World");
        // Point is a struct, so the array holds the four positions as they are at this moment.
        foreach (Point p in new Point[] { Player0CombatPos, Player1CombatPos, Player2CombatPos, Player3CombatPos })
        {
            writer.WriteStartElement("CombatPos");
            writer.WriteElementString("X", XmlConvert.ToString(p.X));
            writer.WriteElementString("Y", XmlConvert.ToString(p.Y));
            writer.WriteEndElement();
        }
        // Beaten parties stay beaten; chasers may have moved.
        foreach (MonsterParty mp in g_GlobalMonsterPartyList)
        {
            // The load finds each party again by this name, taking the first match.
            writer.WriteStartElement("MonsterParty");
            writer.WriteElementString("PartyName", mp.p_MonsterPartyName);
            writer.WriteElementString("Dead", XmlConvert.ToString(mp.p_IsDead));
            writer.WriteElementString("X", XmlConvert.ToString(mp.m_MonsterPartyPos.X));
            writer.WriteElementString("Y", XmlConvert.ToString(mp.m_MonsterPartyPos.Y));
            writer.WriteEndElement();
        }
        foreach (CabinAndHotSpot cab in g_GlobalCabinsAndHotSpots)
        {
            writer.WriteStartElement("Cabin");
            writer.WriteElementString("ID", XmlConvert.ToString(cab.m_ID));
            // Completion is kept in two places, here on each cabin and as IDs on the party, and
            // both are written.
            writer.WriteElementString("Completed", XmlConvert.ToString(cab.m_IsCompleted));
            writer.WriteEndElement();
        }
        writer.WriteEndElement();

        writer.WriteEndElement();
        writer.WriteEndDocument();
        // Close flushes the writer and releases the file.
        writer.Close();
    }

    /// <summary>
    /// Reads a game written by SaveGame into the freshly loaded data and party, and puts the
    /// party on the world map. False when the file is not a saved game.
    /// </summary>
    public bool LoadIntoMemorySavedGame(string FileName, ref ArrayList CharacterParty)
    {
        // Only an XmlException counts as "not a saved game". A missing or locked file throws its
        // IO exception on to the caller.
        XmlDocument saveDocument = new XmlDocument();
        saveDocument.XmlResolver = null;
        try
        {
            saveDocument.Load(FileName);
        }
        catch (XmlException)
        {
            return false;
        }
        // A well-formed file with a different root element is refused too, before anything in
        // memory has changed.
        if (saveDocument.DocumentElement.Name != "SavedGame")
            return false;

        // From here on, a missing element throws NullReferenceException part way through and
        // leaves the party partly loaded.
        XmlNode partyNode = saveDocument.DocumentElement["Party"];
        // CharacterParty[0] must already be a PartyOfCharacters, as Clear makes it.
        PartyOfCharacters party = (PartyOfCharacters)CharacterParty[0];
        party.m_TimeMinutes = XmlConvert.ToInt32(partyNode["TimeMinutes"].InnerText);
        party.m_PartyPosition = new Point(XmlConvert.ToInt32(partyNode["X"].InnerText), XmlConvert.ToInt32(partyNode["Y"].InnerText));
        party.p_PartyFood = XmlConvert.ToInt32(partyNode["Food"].InnerText);
        party.p_PartyGold = XmlConvert.ToInt32(partyNode["Gold"].InnerText);
        party.m_bSextant = XmlConvert.ToBoolean(partyNode["Sextant"].InnerText);
        party.m_bPermaFrostFoodBag = XmlConvert.ToBoolean(partyNode["PermaFrostFoodBag"].InnerText);
        party.m_FarSightOn = XmlConvert.ToBoolean(partyNode["FarSightOn"].InnerText);
        party.m_FarSightExpiration = XmlConvert.ToInt32(partyNode["FarSightExpiration"].InnerText);
        party.m_NumOfStepsInWanderingDesert = XmlConvert.ToInt32(partyNode["StepsInWanderingDesert"].InnerText);
        party.m_bGaveFirstWanderingDesertWarning = XmlConvert.ToBoolean(partyNode["GaveFirstWanderingDesertWarning"].InnerText);
        party.m_bGaveSecondWanderingDesertWarning = XmlConvert.ToBoolean(partyNode["GaveSecondWanderingDesertWarning"].InnerText);
        party.m_bGaveFirstTimeDialog = XmlConvert.ToBoolean(partyNode["GaveFirstTimeDialog"].InnerText);
        party.m_bGaveMonsterPartyWarning = XmlConvert.ToBoolean(partyNode["GaveMonsterPartyWarning"].InnerText);
        party.m_bGaveEnterTownFirstTime = XmlConvert.ToBoolean(partyNode["GaveEnterTownFirstTime"].InnerText);
        party.m_bGaveFirstCharacterDeathWarning = XmlConvert.ToBoolean(partyNode["GaveFirstCharacterDeathWarning"].InnerText);
        party.m_bGaveFirstWarningforHelix = XmlConvert.ToBoolean(partyNode["GaveFirstWarningforHelix"].InnerText);
        party.m_bGaveFirstLevelUpDialog = XmlConvert.ToBoolean(partyNode["GaveFirstLevelUpDialog"].InnerText);
        // Each list is cleared before it is refilled, so a game in progress passes none of its
        // quests, spells or cabins to the loaded one.
        party.m_QuestsCompleted.Clear();
        foreach (XmlNode questNode in partyNode.SelectNodes("Quest"))
            party.m_QuestsCompleted.Add(ReturnQuestFromInt(XmlConvert.ToInt32(questNode.InnerText)));
        party.CurrentSpells.Clear();
        // The spells come back as the catalogue objects found by level and ID.
        foreach (XmlNode spellNode in partyNode.SelectNodes("Spell"))
            party.CurrentSpells.Add(ReturnMagicSpell(XmlConvert.ToInt32(spellNode["Level"].InnerText), XmlConvert.ToInt32(spellNode["ID"].InnerText)));
        party.m_CabinsAndHotSpotsCompleted.Clear();
        foreach (XmlNode cabinNode in partyNode.SelectNodes("CabinCompleted"))
            party.m_CabinsAndHotSpotsCompleted.Add(XmlConvert.ToInt32(cabinNode.InnerText));

        // The members are rebuilt as new Character objects in saved order. The constructor's level
        // 1 and empty inventory are overwritten below.
        party.CharacterParty.Clear();
        foreach (XmlNode characterNode in partyNode.SelectNodes("Character"))
        {
            Character c = new Character();
            c.p_Name = characterNode["CharacterName"].InnerText;
            // The identifier is taken as saved, not from the member's position in the list.
            c.m_Identifier = XmlConvert.ToInt32(characterNode["Identifier"].InnerText);
            c.m_MainCharPort = XmlConvert.ToInt32(characterNode["MainCharPort"].InnerText);
            c.p_CharacterPortraitLocationX = XmlConvert.ToInt32(characterNode["PortraitX"].InnerText);
            c.p_CharacterPortraitLocationY = XmlConvert.ToInt32(characterNode["PortraitY"].InnerText);
            c.m_AnimationStartPoint = new Point(XmlConvert.ToInt32(characterNode["AnimX"].InnerText), XmlConvert.ToInt32(characterNode["AnimY"].InnerText));
            // The stat setters recompute the derived stats, so the saved ones are set after them.
            c.p_Strength = XmlConvert.ToInt32(characterNode["Strength"].InnerText);
            c.p_Dexterity = XmlConvert.ToInt32(characterNode["Dexterity"].InnerText);
            c.p_Intelligence = XmlConvert.ToInt32(characterNode["Intelligence"].InnerText);
            c.p_Endurance = XmlConvert.ToInt32(characterNode["Endurance"].InnerText);
            // Level and experience are set directly; this load does not call CheckForLevelUp.
            c.p_Level = XmlConvert.ToInt32(characterNode["Level"].InnerText);
            c.p_Experience = XmlConvert.ToInt32(characterNode["Experience"].InnerText);
            c.m_BaseExperiencePoints = XmlConvert.ToInt32(characterNode["BaseExperience"].InnerText);
            c.p_LevelUpPoints = XmlConvert.ToInt32(characterNode["LevelUpPoints"].InnerText);
            c.p_HuntingSkill = XmlConvert.ToInt32(characterNode["HuntingSkill"].InnerText);
            c.m_LastCampOption = XmlConvert.ToInt32(characterNode["LastCampOption"].InnerText);
            c.p_FightingSkill = XmlConvert.ToInt32(characterNode["FightingSkill"].InnerText);
            c.p_DefenseSkill = XmlConvert.ToInt32(characterNode["DefenseSkill"].InnerText);
            c.p_AccuracyModifier = XmlConvert.ToInt32(characterNode["AccuracyModifier"].InnerText);
            c.p_StrDamageModifier = XmlConvert.ToInt32(characterNode["StrDamageModifier"].InnerText);
            c.m_CataclysmicRangeBonus = XmlConvert.ToInt32(characterNode["CataclysmicRangeBonus"].InnerText);
            c.m_Speed = XmlConvert.ToInt32(characterNode["Speed"].InnerText);
            c.p_NumOfMovements = XmlConvert.ToInt32(characterNode["NumOfMovements"].InnerText);
            // Maximums first: the current-point setters cap at them.
            c.p_MaxHitPoints = XmlConvert.ToDouble(characterNode["MaxHitPoints"].InnerText);
            c.p_CurrentHitPoints = XmlConvert.ToDouble(characterNode["CurrentHitPoints"].InnerText);
            c.p_MaxMagicPoints = XmlConvert.ToDouble(characterNode["MaxMagicPoints"].InnerText);
            c.p_CurrentMagicPoints = XmlConvert.ToDouble(characterNode["CurrentMagicPoints"].InnerText);
            // IsDead and HealthState are taken as saved, not worked out from the hit points.
            c.p_IsDead = XmlConvert.ToBoolean(characterNode["IsDead"].InnerText);
            c.p_HealthState = characterNode["HealthState"].InnerText;
            // The equipped items and the inventory are new catalogue clones, looked up by name.
            c.ActiveWeapon = ReturnWeaponFromString(characterNode["ActiveWeapon"].InnerText);
            c.ActiveArmor = ReturnArmorFromString(characterNode["ActiveArmor"].InnerText);
            c.CurrentInventory.p_TotalEncumberance = XmlConvert.ToInt32(characterNode["Encumberance"].InnerText);
            foreach (XmlNode weaponNode in characterNode.SelectNodes("InventoryWeapon"))
                c.CurrentInventory.AddWeaponToWeaponInventory(ReturnWeaponFromString(weaponNode.InnerText));
            foreach (XmlNode armorNode in characterNode.SelectNodes("InventoryArmor"))
                c.CurrentInventory.AddArmorToArmorInventory(ReturnArmorFromString(armorNode.InnerText));
            party.CharacterParty.Add(c);
        }

        // World state is written back into the catalogue objects that PopulateGlobalContainers
        // loaded.
        XmlNode worldNode = saveDocument.DocumentElement["World"];
        XmlNodeList combatPosNodes = worldNode.SelectNodes("CombatPos");
        // Positions are read by index, so the file must hold at least four CombatPos elements in
        // slot order. A missing one gives null, and reading it throws.
        Player0CombatPos = new Point(XmlConvert.ToInt32(combatPosNodes[0]["X"].InnerText), XmlConvert.ToInt32(combatPosNodes[0]["Y"].InnerText));
        Player1CombatPos = new Point(XmlConvert.ToInt32(combatPosNodes[1]["X"].InnerText), XmlConvert.ToInt32(combatPosNodes[1]["Y"].InnerText));
        Player2CombatPos = new Point(XmlConvert.ToInt32(combatPosNodes[2]["X"].InnerText), XmlConvert.ToInt32(combatPosNodes[2]["Y"].InnerText));
        Player3CombatPos = new Point(XmlConvert.ToInt32(combatPosNodes[3]["X"].InnerText), XmlConvert.ToInt32(combatPosNodes[3]["Y"].InnerText));
        foreach (XmlNode partyStateNode in worldNode.SelectNodes("MonsterParty"))
        {
            // Returns the shared party, so the dead flag and position set here stay in
            // g_GlobalMonsterPartyList. For an unknown name they go on a throwaway party.
            MonsterParty mp = ReturnMonsterPartyToFightFromName(partyStateNode["PartyName"].InnerText);
            mp.p_IsDead = XmlConvert.ToBoolean(partyStateNode["Dead"].InnerText);
            mp.m_MonsterPartyPos = new Point(XmlConvert.ToInt32(partyStateNode["X"].InnerText), XmlConvert.ToInt32(partyStateNode["Y"].InnerText));
        }
        // The same holds for cabins: the shared object keeps the flag, while the blank cabin
        // returned for an unknown ID drops it.
        foreach (XmlNode cabinNode in worldNode.SelectNodes("Cabin"))
            ReturnCabinAndHotSpotFromInt(XmlConvert.ToInt32(cabinNode["ID"].InnerText)).m_IsCompleted = XmlConvert.ToBoolean(cabinNode["Completed"].InnerText);

        // This runs after the members are rebuilt, because a new Character starts with empty sound
        // lists.
        LoadSoundEffectsForParty();

        // Saving is refused in town, so the loaded party stands on the world map, even when the
        // game it replaces was in a town.
        WorldMap.m_AreYouInTown = false;
        WorldMap.m_TownNameYouAreIn = "TownName: Not in Town";
        // The current map and hot spots become fresh copies of the world map, replacing any town
        // map that was loaded.
        m_CurrentMap = (char[,])m_Map_WorldMap.Clone();
        m_CurrentHotSpots = (char[,])m_HS_WorldMap.Clone();
        return true;
    }
    #endregion
}

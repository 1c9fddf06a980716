using System.Drawing;
using System.IO;
using System.Reflection;
using Xunit;

// Every test class shares the static Globals, so none runs beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GlobalsTests
{
    // What InitializeGame does before a new game or a load.
    static void StartUp()
    {
        Globals.Clear();
        Globals.PopulateGlobalContainers();
    }

    [Fact]
    public void StartUpLoadsEveryContainerTheGameReads()
    {
        StartUp();
        Assert.Equal(4, ((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty.Count);
        foreach (string town in new[] { "White Wall", "Helix", "Haven", "Lagos", "La Tonga", "Krovia", "Notre Lieu", "Stonehold" })
            Assert.Equal(town, Globals.ReturnNPC_TownFromString(town).m_TownName);
        foreach (int quest in new[] { 0, 2, 11, 29, 34 })
            Assert.NotEqual("No Title", Globals.ReturnQuestFromInt(quest).m_Title);
        Assert.Equal(new Point(-1, -1), Globals.ReturnMonsterPartyToFightFromName("Ghaol").m_MonsterPartyPos);
        Assert.NotEmpty(Globals.ReturnMonsterPartyToFightFromName("Krovia Siege Machine Orcs").m_Treasure_Armor);
        Assert.NotEmpty(Globals.g_GlobalCabinsAndHotSpots);
        Assert.Equal(4, Globals.g_Chapter.Count);
        Assert.NotEqual(-1, Globals.ReturnMagicSpell(1, 4).ID);
        Assert.Equal(50, Globals.ReturnCombatObstacleFromString("Large Desert Stone").m_Size.Width);
        Assert.NotSame(Globals.ReturnCombatObstacleFromString("Boulder"), Globals.ReturnCombatObstacleFromString("Boulder"));

        // The world map: the start is open ground, and the current map is a copy of it.
        Assert.Equal(1000, Globals.m_CurrentMap.GetLength(0));
        Assert.NotSame(Globals.m_Map_WorldMap, Globals.m_CurrentMap);
        Assert.NotEqual(0, Globals.m_CurrentHotSpots[128, 557]);
        Assert.NotEqual(0, Globals.m_HS_WhiteWall[41, 34]);
        Assert.Equal("White Wall North Area", Globals.ReturnWorldMapArea(new Point(127, 550)).m_AreaName);
        Assert.NotEmpty(Globals.ReturnRandomMonsterPartyToFight(Globals.ReturnWorldMapArea(new Point(33, 49))).MonstersInMonsterParty);

        // Every sound and image the data names is in the asset loader.
        Assembly loa = typeof(LOA.LOA).Assembly;
        foreach (NPC_INFO npc in Globals.g_NPC_INFO)
            if (!npc.m_isHealer && !npc.m_isMerchant)
                Assert.NotNull(loa.GetManifestResourceStream("LOA.SoundData.Greetings." + npc.m_InternalName + ".wav"));
        foreach (MagicSpell spell in Globals.g_MagicSpellList)
        {
            Assert.NotNull(loa.GetManifestResourceStream("LOA.SoundData.Magic." + spell.soundFile));
            if (spell.effectType == 2)
                Assert.NotNull(loa.GetManifestResourceStream(spell.m_MissileResource));
        }
        foreach (BaseCharacter monster in Globals.g_GlobalMonsterList.Values)
            Assert.NotNull(loa.GetManifestResourceStream("LOA.SoundData.Death." + monster.m_SoundDead[0]));
    }

    [Fact]
    public void SaveThenLoadGivesBackTheSamePartyAndWorld()
    {
        StartUp();
        PartyOfCharacters party = (PartyOfCharacters)Globals.g_CharacterParty[0];
        for (int i = 0; i < 4; i++)
        {
            Character c = (Character)party.CharacterParty[i];
            c.p_Name = "Member " + i;
            c.m_Identifier = i;
            c.p_Endurance = 9 + i;
            c.p_CurrentHitPoints = 10.5;
            c.p_NumOfMovements = c.CalculateNumOfMovements();
        }
        Character first = (Character)party.CharacterParty[0];
        first.CurrentInventory.AddWeaponToWeaponInventory(Globals.ReturnWeaponFromString("Short Bow"));
        first.ActiveArmor = Globals.ReturnArmorFromString("Leather Armor");
        party.m_PartyPosition = new Point(140, 600);
        party.p_PartyGold = 77;
        party.m_QuestsCompleted.Add(Globals.ReturnQuestFromInt(2));
        party.CurrentSpells.Add(Globals.ReturnMagicSpell(1, 1));
        Globals.ReturnMonsterPartyToFightFromName("Goblin Scouts").p_IsDead = true;
        Globals.ReturnCabinAndHotSpotFromInt(1).m_IsCompleted = true;
        string saved = Path.GetTempFileName();
        Globals.SaveGame(saved);

        StartUp();
        Assert.True(new Globals().LoadIntoMemorySavedGame(saved, ref Globals.g_CharacterParty));

        party = (PartyOfCharacters)Globals.g_CharacterParty[0];
        first = (Character)party.CharacterParty[0];
        Assert.Equal("Member 3", ((Character)party.CharacterParty[3]).p_Name);
        Assert.Equal(10.5, first.p_CurrentHitPoints);
        Assert.Equal("Short Bow", ((Weapon)first.CurrentInventory.m_MainWeaponInventory[0]).p_WeaponName);
        Assert.Equal("Leather Armor", first.ActiveArmor.p_ArmorName);
        Assert.Equal(new Point(140, 600), party.m_PartyPosition);
        Assert.True(party.IsQuestCompleted(2));
        Assert.Same(Globals.ReturnMagicSpell(1, 1), party.CurrentSpells[0]);
        Assert.True(Globals.ReturnMonsterPartyToFightFromName("Goblin Scouts").p_IsDead);
        Assert.True(Globals.ReturnCabinAndHotSpotFromInt(1).m_IsCompleted);
        Assert.False(WorldMap.m_AreYouInTown);

        // Saving the loaded game again writes the same file.
        string again = Path.GetTempFileName();
        Globals.SaveGame(again);
        Assert.Equal(File.ReadAllText(saved), File.ReadAllText(again));
    }

    [Fact]
    public void AFileThatIsNotASaveIsRefused()
    {
        StartUp();
        string file = Path.GetTempFileName();
        File.WriteAllText(file, "not a saved game");
        Assert.False(new Globals().LoadIntoMemorySavedGame(file, ref Globals.g_CharacterParty));
        File.WriteAllText(file, "<Companions />");
        Assert.False(new Globals().LoadIntoMemorySavedGame(file, ref Globals.g_CharacterParty));
    }
}

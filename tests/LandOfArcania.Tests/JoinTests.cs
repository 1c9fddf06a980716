using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LandOfArcania;
using Xunit;

// Where the joined parts of the world map meet: a camp ambush, a load after a lost
// fight, a party spell in combat, and a second cabin after a cabin fight. Each goes through the
// game's own calls on a real WorldMap; the windows it opens are answered as a player would.
public class JoinTests
{
    // Dice that roll the given faces in turn, each kept below the die's size.
    class Dice : Random
    {
        readonly int[] m_Faces;
        int m_Next;
        public Dice(params int[] faces) { m_Faces = faces; }
        public override int Next(int maxValue) { return Math.Min(m_Faces[m_Next++ % m_Faces.Length], Math.Max(0, maxValue - 1)); }
    }

    // A loaded world, a party of four at full health and magic, and a new WorldMap, on an STA
    // thread. A timer answers every modal window: the buttons named below, otherwise OK.
    static void OnWorldMap(Action<WorldMap> test)
    {
        Exception error = null;
        Thread thread = new Thread(() =>
        {
            Random rng = Globals.rng;
            System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer();
            answer.Interval = 50;
            answer.Tick += (s, e) =>
            {
                answer.Stop();
                Form[] open = new Form[Application.OpenForms.Count];
                ((ICollection)Application.OpenForms).CopyTo(open, 0);
                foreach (Form form in open)
                {
                    if (!form.Modal || !form.Visible || form.DialogResult != DialogResult.None)
                        continue;
                    MethodInfo button = null;
                    foreach (string name in new[] { "buttonStartCamp_Click", "buttonCastSpell_Click", "buttonFight_Click", "buttonFinishCombat_Click" })
                        button = button ?? form.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic);
                    if (button != null)
                        button.Invoke(form, new object[] { form, EventArgs.Empty });
                    else
                        form.DialogResult = DialogResult.OK;
                }
                answer.Start();
            };
            try
            {
                Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
                Globals.Clear();
                Globals.PopulateGlobalContainers();
                foreach (Character c in ((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty)
                {
                    c.p_Name = "Member " + c.m_Identifier;
                    c.p_Strength = c.p_Dexterity = c.p_Intelligence = c.p_Endurance = 9;
                    c.p_CurrentHitPoints = c.p_MaxHitPoints;
                    c.p_CurrentMagicPoints = c.p_MaxMagicPoints;
                }
                WorldMap.m_AreYouInCombat = false;
                WorldMap.SndDevice = new Microsoft.DirectX.DirectSound.Device();
                answer.Start();
                test(new WorldMap());
            }
            catch (Exception ex) { error = ex; }
            finally
            {
                answer.Stop();
                Globals.rng = rng;
            }
        });
        thread.IsBackground = true;
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        Assert.True(thread.Join(TimeSpan.FromSeconds(60)), "a window did not close");
        if (error != null)
            throw new Exception("on the window thread: " + error, error);
    }

    static object Call(Form form, string method, params object[] args)
    {
        return form.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
    }

    static T Field<T>(Form form, string name)
    {
        return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
    }

    static void SetField(WorldMap map, string name, object value)
    {
        typeof(WorldMap).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(map, value);
    }

    // Gives the turn to the first monster (or party member) in the fight's order.
    static BaseCharacter GiveTurn(WorldMap map, bool monster)
    {
        ArrayList combatants = Field<ArrayList>(map, "m_AllCombatants");
        int turn = 0;
        while (((BaseCharacter)combatants[turn]).m_IsMonster != monster)
            turn++;
        SetField(map, "m_AllCombatantsIterator", turn);
        return (BaseCharacter)combatants[turn];
    }

    [Fact]
    public void ACampAmbushStartsTheFight()
    {
        OnWorldMap(map =>
        {
            // The whole party sleeps: the hour's roll finds monsters, no watcher avoids them,
            // and they attack rather than spoil food.
            Globals.rng = new Dice(0, 0, 99);
            Call(map, "LaunchCampWindow");

            Assert.True(WorldMap.m_AreYouInCombat);
            Assert.Same(Globals.g_RandomMonsterPartyFromCamp, Field<MonsterParty>(map, "m_MonsterPartyToFight"));
            Assert.True(Globals.g_RandomMonsterPartyFromCamp.p_IsScout);
        });
    }

    // Hours that are not a number are asked for again, and Quit stays usable.
    [Fact]
    public void CampAsksAgainForHoursThatAreNotANumber()
    {
        OnWorldMap(map =>
        {
            PartyOfCharacters party = (PartyOfCharacters)Globals.g_CharacterParty[0];
            int minutes = party.m_TimeMinutes;
            Camp camp = new Camp(map);
            Field<RadioButton>(camp, "radioButtonSpecifyHours").Checked = true;
            Field<TextBox>(camp, "NumberOfHours").Text = "abc";
            Call(camp, "buttonStartCamp_Click", camp, EventArgs.Empty);

            Assert.True(Field<Button>(camp, "buttonQuit").Enabled);
            Assert.Equal(minutes, party.m_TimeMinutes);
            camp.Dispose();
        });
    }

    // Finish on the opening chapter runs the window's closing: the flag is cleared and its music stops.
    [Fact]
    public void FinishClosesTheChapterWindowAndItsMusic()
    {
        bool music = Globals.g_bPlayMidi;
        OnWorldMap(map =>
        {
            Globals.g_bPlayMidi = true;
            ChapterInfoWindow chapter = new ChapterInfoWindow(0, null, false);
            chapter.Shown += (s, e) => Call(chapter, "buttonFinish_Click", chapter, EventArgs.Empty);
            chapter.ShowDialog();

            Assert.False(Globals.AreYouInChapterWindow);
            Assert.False(Field<Microsoft.DirectX.AudioVideoPlayback.Audio>(chapter, "m_Audio").Playing);
        });
        Globals.g_bPlayMidi = music;
    }

    // A merchant's list may hold a name shorter than "Spell ".
    [Fact]
    public void AShopOpensWithAShortItemName()
    {
        OnWorldMap(map =>
        {
            NPC_INFO merchant = new NPC_INFO();
            MerchantItem claws = new MerchantItem();
            claws.m_Name = "Claws";
            merchant.m_MerchantItems.Add(claws);
            Transaction shop = new Transaction(merchant, map);
            Assert.Equal("Claws", Field<ListView>(shop, "listView1").Items[0].Text);
            shop.Dispose();
            Globals.AreYouInTransaction = false;
        });
    }

    // The combat inventory button does nothing on a monster's turn.
    [Fact]
    public void TheCombatInventoryButtonWaitsOutAMonstersTurn()
    {
        OnWorldMap(map =>
        {
            Call(map, "InitCombat", Globals.ReturnMonsterPartyToFightFromName("Goblin Scouts"), false);
            GiveTurn(map, true);
            map.CombatInventoryButton_Click(map, EventArgs.Empty);
            Assert.True(WorldMap.m_AreYouInCombat);
        });
    }

    [Fact]
    public void AGameLoadedAfterALostFightPlaysOnTheWorldMap()
    {
        OnWorldMap(map =>
        {
            Globals.g_SavedGame = Path.GetTempFileName();
            Globals.SaveGame(Globals.g_SavedGame);
            Call(map, "InitCombat", Globals.ReturnMonsterPartyToFightFromName("Goblin Scouts"), false);
            foreach (Character c in ((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty)
                c.p_IsDead = true;
            GiveTurn(map, true);

            // A monster's turn finds the party dead; the death window is answered with a saved game.
            map.CombatTimer_Tick(null, EventArgs.Empty);
            Assert.Equal(3, Globals.GAME_STATE);

            // What Main does for GAME_STATE 3, then the next world map.
            Globals.Clear();
            Globals.PopulateGlobalContainers();
            Assert.True(new Globals().LoadIntoMemorySavedGame(Globals.g_SavedGame, ref Globals.g_CharacterParty));
            WorldMap next = new WorldMap();
            Assert.False(WorldMap.m_AreYouInCombat);
            next.Render();
        });
    }

    // A monster's blow that kills the last member ends the fight before the death window.
    [Fact]
    public void ABlowOnTheLastMemberEndsTheFightBeforeTheDeathWindow()
    {
        OnWorldMap(map =>
        {
            Call(map, "InitCombat", Globals.ReturnMonsterPartyToFightFromName("Goblin Scouts"), false);
            PartyOfCharacters party = (PartyOfCharacters)Globals.g_CharacterParty[0];
            for (int i = 0; i < 3; i++)
                ((Character)party.CharacterParty[i]).p_IsDead = true;
            Character last = (Character)party.CharacterParty[3];
            last.p_CurrentHitPoints = 1;
            GiveTurn(map, true);

            // A roll of 1 is a cataclysmic blow.
            Globals.rng = new Dice(0);
            Call(map, "AttackCharater", last, false);

            Assert.True(last.p_IsDead);
            Assert.Equal(3, Globals.GAME_STATE);
            Assert.False(WorldMap.m_AreYouInCombat);
            Assert.False(Field<System.Windows.Forms.Timer>(map, "m_CombatTimer").Enabled);
        });
    }

    [Fact]
    public void APartySpellInCombatHealsOnceAndAdvancesOneTurn()
    {
        OnWorldMap(map =>
        {
            Call(map, "InitCombat", Globals.ReturnMonsterPartyToFightFromName("Goblin Scouts"), false);
            GiveTurn(map, false);
            int turn = Field<int>(map, "m_AllCombatantsIterator");
            PartyOfCharacters party = (PartyOfCharacters)Globals.g_CharacterParty[0];
            party.CurrentSpells.Add(Globals.ReturnMagicSpell(4, 1));
            CastSpell.m_LastSpellCast_Combat = 41;
            foreach (Character c in party.CharacterParty)
                c.p_CurrentHitPoints = 1;
            // An earlier shot at monster A left its letter and the landed missile behind.
            SetField(map, "m_MissileTargetID", "A");
            foreach (BaseCharacter monster in Field<MonsterParty>(map, "m_MonsterPartyToFight").MonstersInMonsterParty)
                monster.m_MissileTargetID = 'A';

            // Each heal die rolls 2: six of them heal 12.
            Globals.rng = new Dice(1);
            Call(map, "CombatForm_KeyUp", map, new KeyEventArgs(Keys.C));
            for (int frame = 0; frame < 3; frame++)
                map.Render();

            foreach (Character c in party.CharacterParty)
                Assert.Equal(13, c.p_CurrentHitPoints);
            Assert.Equal(turn + 1, Field<int>(map, "m_AllCombatantsIterator"));
        });
    }

    [Fact]
    public void AfterACabinFightIsWonTheNextCabinDoesItsOwnAction()
    {
        OnWorldMap(map =>
        {
            // Beside the bandits' cabin, with the road sign one step further east.
            CabinAndHotSpot sign = Globals.ReturnCabinAndHotSpotFromInt(4);
            PartyOfCharacters party = (PartyOfCharacters)Globals.g_CharacterParty[0];
            party.m_PartyPosition = new Point(134, 565);

            Call(map, "PerformWorldAction", 3);
            MonsterParty bandits = Field<MonsterParty>(map, "m_MonsterPartyToFight");
            Assert.Equal("Cabin Bandits", bandits.p_MonsterPartyName);
            foreach (BaseCharacter bandit in bandits.MonstersInMonsterParty)
                bandit.p_IsDead = true;
            map.CombatTimer_Tick(null, EventArgs.Empty);
            Assert.False(WorldMap.m_AreYouInCombat);
            Assert.Equal(new Point(135, 565), party.m_PartyPosition);

            Call(map, "PerformWorldAction", 3);
            Assert.Equal(new Point(136, 565), party.m_PartyPosition);
            Assert.True(sign.m_IsCompleted);
        });
    }
}

/*
 * Drives the game's small windows directly on an STA thread and checks what each one leaves
 * behind, either in Globals or in its own controls. RunSta runs each body on a background STA
 * thread, waits up to 60 seconds, and rethrows any failure on the test thread. Field and Handler
 * reach private controls and click handlers by reflection, so renaming one breaks these tests only
 * at run time. Tests that change shared Globals statics (sound settings, party, combat positions)
 * save them first and restore them in finally, because those statics outlive the test.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LandOfArcania;
using Xunit;

// The rules the small windows carry: PopUp's yes/no answer, MainMenu's answers to Main, Registration
// refusing a key that is not valid, CharacterSheet spending level-up points and equipping, Position
// refusing overlaps, SoundOptions writing the sound settings.
public class WindowTests
{
    // Windows Forms wants an STA thread; a window that never closes fails the test instead of hanging it.
    static void RunSta(Action action)
    {
        // Written on the window thread and read only after Join has returned true; on a timeout
        // the assertion throws first, so it is never read.
        Exception error = null;
        Thread thread = new Thread(() =>
        {
            // Catching here keeps an exception from going unhandled on this thread, which would
            // end the whole test process; it is carried back instead.
            try { action(); }
            catch (Exception ex) { error = ex; }
        });
        // Background, so a window still open after the timeout does not keep the process alive.
        thread.IsBackground = true;
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        Assert.True(thread.Join(TimeSpan.FromSeconds(60)), "the window did not close");
        // The exception is kept as the inner one, so its stack trace survives the rethrow.
        if (error != null)
            throw new Exception("on the window thread: " + error.Message, error);
    }

    static T Field<T>(object form, string name)
    {
        // A wrong name makes GetField return null and this line throw NullReferenceException; a
        // wrong T throws InvalidCastException.
        return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
    }

    static void Handler(object form, string name)
    {
        // Calls the handler with the form as sender, as a click would, but without checking
        // whether the button is enabled or visible.
        form.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, EventArgs.Empty });
    }

    // Shows the PopUp modally and, once it is on screen, does what the player would.
    static DialogResult AnswerPopUp(bool yesNo, Action<PopUp> answer)
    {
        DialogResult result = DialogResult.None;
        RunSta(() =>
        {
            // With yesNo true the box offers Yes and No; with false, a single OK.
            PopUp popUp = new PopUp("Line one" + Environment.NewLine + "Line two", "Question", yesNo);
            // Shown fires once the modal loop is running, so the answer runs inside ShowDialog and
            // closing the box ends it.
            popUp.Shown += (s, e) => answer(popUp);
            result = popUp.ShowDialog();
        });
        return result;
    }

    [Fact]
    public void PopUpYesNoReturnsOnlyYesOrNo()
    {
        // Each call builds a new PopUp on its own thread, so no answer carries over between calls.
        Assert.Equal(DialogResult.Yes, AnswerPopUp(true, p => Field<Button>(p, "buttonYes").PerformClick()));
        Assert.Equal(DialogResult.No, AnswerPopUp(true, p => Field<Button>(p, "buttonNo").PerformClick()));
        // Closing the box with the X (or Escape) is a No, never Cancel.
        Assert.Equal(DialogResult.No, AnswerPopUp(true, p => p.Close()));
        Assert.Equal(DialogResult.OK, AnswerPopUp(false, p => Field<Button>(p, "buttonOK").PerformClick()));
    }

    [Fact]
    public void MainMenuAnswersMainAndStaysUsableAsOwner()
    {
        RunSta(() =>
        {
            // Qualified because System.Windows.Forms also declares a MainMenu type.
            LandOfArcania.MainMenu menu = new LandOfArcania.MainMenu();
            menu.Shown += (s, e) => Field<Button>(menu, "buttonNewGame").PerformClick();
            // New Game answers Yes; Quit answers Abort further down.
            Assert.Equal(DialogResult.Yes, menu.ShowDialog());
            // Main shows the next dialogs over it, so closing must not dispose it.
            Assert.False(menu.IsDisposed);
            // Showing a plain form with the menu as owner proves the menu still works as an owner
            // after its own dialog ended.
            Form next = new Form();
            next.Shown += (s, e) => next.Close();
            next.ShowDialog(menu);
            next.Dispose();
            menu.Dispose();

            LandOfArcania.MainMenu quitMenu = new LandOfArcania.MainMenu();
            quitMenu.Shown += (s, e) => Field<Button>(quitMenu, "buttonQuitGame").PerformClick();
            Assert.Equal(DialogResult.Abort, quitMenu.ShowDialog());
            quitMenu.Dispose();
        });
    }

    [Fact]
    public void SoundOptionsWritesTheFourSoundSettingsOnOK()
    {
        // Saved before the thread starts, so finally restores them whether the window thread
        // passed, failed or timed out.
        bool sound = Globals.g_bPlaySound, music = Globals.g_bPlayMidi;
        int volSound = Globals.g_volSndEfx, volMusic = Globals.g_volMusic;
        try
        {
            RunSta(() =>
            {
                SoundOptions options = new SoundOptions();
                Field<CheckBox>(options, "checkBoxSound").Checked = true;
                Field<CheckBox>(options, "checkBoxMusic").Checked = false;
                // The values must lie within each trackbar's range, or setting Value throws
                // ArgumentOutOfRangeException.
                Field<TrackBar>(options, "trackBarSound").Value = 40;
                Field<TrackBar>(options, "trackBarMusic").Value = 0;
                // The form is never shown; the settings are written by the OK handler itself, not
                // by closing the window.
                Handler(options, "buttonOK_Click");
                Assert.True(Globals.g_bPlaySound);
                Assert.False(Globals.g_bPlayMidi);
                Assert.Equal(40, Globals.g_volSndEfx);
                Assert.Equal(0, Globals.g_volMusic);
                options.Dispose();
            });
        }
        finally
        {
            Globals.g_bPlaySound = sound;
            Globals.g_bPlayMidi = music;
            Globals.g_volSndEfx = volSound;
            Globals.g_volMusic = volMusic;
        }
    }

    [Fact]
    public void RegistrationRefusesAKeyThatIsNotValidAndTheDemoStays()
    {
        // Cleared first, so the checks below show the refused key left it false rather than
        // finding it already set by an earlier test.
        Globals.x1blnmk = false;
        RunSta(() =>
        {
            Registration registration = new Registration();
            Field<TextBox>(registration, "textBoxKey").Text = "ABCD-1234-EFGH-5678";
            Handler(registration, "buttonRegister_Click");
            Assert.False(Globals.x1blnmk);
            // Some message must be shown, and the next line checks it is not the success wording.
            Assert.NotEqual("", Field<Label>(registration, "labelResult").Text);
            Assert.DoesNotContain("Thank you", Field<Label>(registration, "labelResult").Text);
            registration.Dispose();
        });
        Assert.False(Globals.x1blnmk);
    }

    // Tests that build their own party put the game's back afterwards.
    static void WithParty(Action<Character> test)
    {
        // NewParty replaces Globals.g_CharacterParty with a new list, so finally puts this
        // reference back.
        ArrayList saved = Globals.g_CharacterParty;
        try { test(NewParty()); }
        finally { Globals.g_CharacterParty = saved; }
    }

    static Character NewParty()
    {
        // Relies on a new PartyOfCharacters already holding four members, since the loop only
        // indexes 0 to 3 and adds none.
        PartyOfCharacters party = new PartyOfCharacters();
        Globals.g_CharacterParty = new ArrayList();
        Globals.g_CharacterParty.Add(party);
        for (int i = 0; i < 4; i++)
        {
            Character c = (Character)party.CharacterParty[i];
            c.p_Name = "Member " + i;
            c.p_Strength = 9;
            c.p_Dexterity = 9;
            c.p_Intelligence = 9;
            c.p_Endurance = 9;
        }
        // Member 0 is the one the tests' sheets open on, since they pass index 0.
        return (Character)party.CharacterParty[0];
    }

    [Fact]
    public void CharacterSheetSpendsALevelUpPointOnAStat()
    {
        WithParty(character => RunSta(() =>
        {
            character.p_LevelUpPoints = 1;
            CharacterSheet sheet = new CharacterSheet(0, false, null);
            // The label reads 10 while p_Strength is 9; after one raise it reads 11 for a stored
            // 10, so it stays one above the stored stat.
            Assert.Equal("10", Field<Label>(sheet, "textBoxStr").Text);
            Assert.True(Field<Button>(sheet, "buttonStrUp").Enabled);

            Handler(sheet, "buttonStrUp_Click");
            Assert.Equal(10, character.p_Strength);
            Assert.Equal(0, character.p_LevelUpPoints);
            Assert.Equal("11", Field<Label>(sheet, "textBoxStr").Text);
            // With the only point spent, the other raise buttons are turned off.
            Assert.False(Field<Button>(sheet, "buttonEndUp").Enabled);

            // No points left: nothing more is raised.
            Handler(sheet, "buttonEndUp_Click");
            // Handler ignores Enabled, so this checks that the handler itself refuses with zero
            // points: Endurance stays 9.
            Assert.Equal(9, character.p_Endurance);
            Assert.Equal(0, character.p_LevelUpPoints);
            sheet.Dispose();
        }));
    }

    [Fact]
    public void CharacterSheetEquipsFromTheInventoryAndCycles()
    {
        WithParty(character => RunSta(() =>
        {
            Weapon bow = new Weapon();
            bow.p_WeaponName = "Short Bow";
            bow.p_Ranged = true;
            Armor leather = new Armor();
            leather.p_ArmorName = "Leather Armor";
            character.CurrentInventory.AddWeaponToWeaponInventory(bow);
            character.CurrentInventory.AddArmorToArmorInventory(leather);

            CharacterSheet sheet = new CharacterSheet(0, false, null);
            // Setting the index alone equips, with no OK, and index 1 picks the added bow and
            // armor, as the asserts below show.
            Field<ComboBox>(sheet, "comboBoxWeapon").SelectedIndex = 1;
            Field<ComboBox>(sheet, "comboBoxArmor").SelectedIndex = 1;
            Assert.Same(bow, character.ActiveWeapon);
            Assert.True(character.ActiveWeapon.p_Ranged);
            Assert.Same(leather, character.ActiveArmor);

            // A loaded game holds the active weapon as a copy; the sheet still shows it chosen.
            character.ActiveWeapon = bow.Clone();
            // ActiveWeapon is no longer the same object as the inventory's bow, yet the reopened
            // sheet must still select index 1.
            CharacterSheet reopened = new CharacterSheet(0, false, null);
            Assert.Equal(1, Field<ComboBox>(reopened, "comboBoxWeapon").SelectedIndex);
            Assert.Equal(1, Field<ComboBox>(reopened, "comboBoxArmor").SelectedIndex);
            reopened.Dispose();

            // From member 0, Next goes to 1; two Previous then go 1, 0, 3, wrapping from the first
            // member to the last of four.
            Handler(sheet, "buttonNext_Click");
            Assert.Equal("Member 1", Field<Label>(sheet, "textBoxName").Text);
            Handler(sheet, "buttonPrevious_Click");
            Handler(sheet, "buttonPrevious_Click");
            Assert.Equal("Member 3", Field<Label>(sheet, "textBoxName").Text);
            sheet.Dispose();

            // From combat the sheet stays on the one member.
            CharacterSheet combatSheet = new CharacterSheet(2, true, null);
            Assert.False(Field<Button>(combatSheet, "buttonNext").Visible);
            Assert.False(Field<Button>(combatSheet, "buttonPrevious").Visible);
            combatSheet.Dispose();
        }));
    }

    [Fact]
    public void PositionRefusesOverlappingSquaresAndStoresAValidLayout()
    {
        // All four are saved because an accepted layout writes each of them.
        System.Drawing.Point[] saved = { Globals.Player0CombatPos, Globals.Player1CombatPos, Globals.Player2CombatPos, Globals.Player3CombatPos };
        try
        {
            WithParty(character => RunSta(() =>
            {
                System.Drawing.Point before = Globals.Player1CombatPos;
                LandOfArcania.Position position = new LandOfArcania.Position();
                Field<NumericUpDown>(position, "numericUpDownX0").Value = 0;
                Field<NumericUpDown>(position, "numericUpDownY0").Value = 0;
                // 0,0 and 25,25 are refused while 0,0 and 50,0 are accepted, which fits squares 50
                // units wide whose edges may meet but not cross.
                Field<NumericUpDown>(position, "numericUpDownX1").Value = 25;
                Field<NumericUpDown>(position, "numericUpDownY1").Value = 25;
                Field<NumericUpDown>(position, "numericUpDownX2").Value = 200;
                Field<NumericUpDown>(position, "numericUpDownY2").Value = 0;
                Field<NumericUpDown>(position, "numericUpDownX3").Value = 300;
                Field<NumericUpDown>(position, "numericUpDownY3").Value = 0;
                Handler(position, "buttonOK_Click");
                // Refused: Player1's stored position keeps its earlier value, and labelResult
                // explains why.
                Assert.Equal(before, Globals.Player1CombatPos);
                Assert.NotEqual("", Field<Label>(position, "labelResult").Text);

                // Squares that only touch are fine.
                Field<NumericUpDown>(position, "numericUpDownX1").Value = 50;
                Field<NumericUpDown>(position, "numericUpDownY1").Value = 0;
                Handler(position, "buttonOK_Click");
                // One OK stores the whole layout; the checks on squares 1 and 3 show that more
                // than the changed square was written.
                Assert.Equal(new System.Drawing.Point(50, 0), Globals.Player1CombatPos);
                Assert.Equal(new System.Drawing.Point(300, 0), Globals.Player3CombatPos);
                position.Dispose();
            }));
        }
        finally
        {
            // Restored here so later tests, in this class or another, start from the game's own
            // layout.
            Globals.Player0CombatPos = saved[0];
            Globals.Player1CombatPos = saved[1];
            Globals.Player2CombatPos = saved[2];
            Globals.Player3CombatPos = saved[3];
        }
    }
}

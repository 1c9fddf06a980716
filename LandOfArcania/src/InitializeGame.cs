/*
 * Main runs the game as a loop over Globals.GAME_STATE: 0 shows the main menu, 2 builds and runs
 * the world map form, 3 reloads a saved game, and -1 ends the loop. Constructing an InitializeGame
 * does the heavy loading: it shows a loading window, refills the global containers, checks the
 * sounds named by NPCs, spells and monsters, and logs duplicate monster-party names or positions.
 * It then creates the DirectSound device bound to this form. The new-game, load and reload paths
 * each construct one before setting state 2, so the world map always starts on freshly loaded
 * data. LogRelease appends to log.txt and first deletes the file once it grows past 10000 KB.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

// Need one instance (at start-up) of class to initialize everything...
public class InitializeGame : System.Windows.Forms.Form
{
	public InitializeGame()
	{
        LandOfArcania.Loading loadingWindow = new LandOfArcania.Loading();
        loadingWindow.Show();

        // Sets the working directory to the program folder so that relative paths such as log.txt
        // resolve there.
        Environment.CurrentDirectory = Application.StartupPath;

        ShareWare sw = new ShareWare();
        sw.IsFullVersion();

		Log("Loading everything into memory...");
		// Clear runs before populating because Main builds a new instance for every new or loaded
		// game.
		Globals.Clear();
		try
		{
			Globals.PopulateGlobalContainers();
		}
		catch(Exception ex)
		{
			// Environment.Exit ends the process, so the checks below never run against half-filled
			// containers.
			MessageBox.Show("SolraTec could not load it's objects into memory. Error Code: " + 
                Environment.NewLine + ex.ToString(), "Error Creating Microsoft Device", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            Environment.Exit(1);
		}

        // Verify all sounds for greetings exist and loads them into memory
        foreach(NPC_INFO ni in Globals.g_NPC_INFO)
        {
            // Healers and merchants are skipped; every other NPC needs a greeting resource built
            // from its internal name, e.g. m_InternalName Bob gives
            // "LOA.SoundData.Greetings.Bob.wav".
            if(ni.m_isHealer || ni.m_isMerchant)
                continue;
            
            LOA.LOA.VerifySoundExistsInMemory("LOA.SoundData.Greetings." + ni.m_InternalName + ".wav");
        }

        // do the same with spells
        foreach(MagicSpell ms in Globals.g_MagicSpellList)
        {
            
            // Unlike greetings, no ".wav" is appended here; soundFile is joined exactly as stored.
            LOA.LOA.VerifySoundExistsInMemory("LOA.SoundData.Magic." + ms.soundFile);
        }

        // do the same with monster death noises
        foreach(BaseCharacter c in Globals.g_GlobalMonsterList.Values)
        {
            // Only the first entry of m_SoundDead is checked, and indexing it means every monster
            // must have at least one death sound.
            LOA.LOA.VerifySoundExistsInMemory("LOA.SoundData.Death." + c.m_SoundDead[0]);
        }

        Log("Total Monster Parties: " + Globals.g_GlobalMonsterPartyList.Count);
        foreach(MonsterParty mp in Globals.g_GlobalMonsterPartyList)
        {
            int NameCount = 0;
            int PosCount = 0;
            // Each party is compared with every party including itself, so a count of 1 means
            // unique; with three parties named A, each copy sees 3 and the error is logged three
            // times.
            foreach(MonsterParty mpInner in Globals.g_GlobalMonsterPartyList)
            {
                if(mp.p_MonsterPartyName == mpInner.p_MonsterPartyName)
                    NameCount++;

                // A position of (-1, -1) is excluded, so any number of parties may share it
                // without an error.
                if(mp.m_MonsterPartyPos != new Point(-1, -1) && mp.m_MonsterPartyPos == mpInner.m_MonsterPartyPos)
                    PosCount++;
            }

            // Duplicates are only logged; loading carries on.
            if(NameCount > 1)
                Log("***Error: Duplicate MonsterParty name: " + mp.p_MonsterPartyName);

            if(PosCount > 1)
                Log("***Error: Duplicate MonsterParty Position: " + mp.p_MonsterPartyName + ":" + mp.m_MonsterPartyPos.ToString());
        }

		Log("Finished loading everything into memory!");
        Globals.g_bPlayMidi = true;
        Globals.g_bPlaySound = true;
        Globals.snd_WorldMap_CurrentArea = 0;

        Log("Creating DirectX Sound Device...");
        WorldMap.SndDevice = new Microsoft.DirectX.DirectSound.Device();
        // The device is created only after all data is loaded, with Normal cooperative level tied
        // to this form.
        WorldMap.SndDevice.SetCooperativeLevel(this, Microsoft.DirectX.DirectSound.CooperativeLevel.Normal);
        Log("Finished creating Sound Device!");

        // Called last so the loading window from the top stays up through loading and sound-device
        // creation.
        loadingWindow.StopMyThread();
    }

    /// <summary>
    /// Windows Forms dialogs need a single-threaded apartment.
    /// </summary>
    [STAThread]
	static void Main()
	{
        AppDomain currentDomain = AppDomain.CurrentDomain;
        // Registered first so exceptions escaping any later state are passed to MyHandler.
        currentDomain.UnhandledException += new UnhandledExceptionEventHandler(MyHandler);

        Log("******************************************************************************");
		Log("Game starting: " + System.DateTime.Now.DayOfWeek + "," + System.DateTime.Now.ToLocalTime());
        Log("Game Starting: " + FrameworkTimer.GetElapsedTime());
		// Any value other than 0, 2, 3 or -1 falls to default and the loop repeats with the state
		// unchanged.
		while(Globals.GAME_STATE != -1) // -1: end of program
		{
			switch(Globals.GAME_STATE)
			{
				case 0: // main menu
					Environment.CurrentDirectory = Application.StartupPath;
					DialogResult d;
                    LandOfArcania.MainMenu mm = new LandOfArcania.MainMenu();

                    d = mm.ShowDialog();

					// Abort ends the program, Yes starts a new game, No loads Globals.g_SavedGame;
					// any other result is logged and ends the program.
					if(d == DialogResult.Abort)
					{
						Globals.GAME_STATE = -1;
					}
                    else if(d == DialogResult.Yes)
					{
                        // Kept only for the loading done by its constructor, which must run before
                        // character creation fills the party.
                        InitializeGame initializer = new InitializeGame();

                        LandOfArcania.CharacterCreation cc = new LandOfArcania.CharacterCreation();
                        cc.ShowDialog(mm);

                        DisplayChapter1(mm);

                        LandOfArcania.PartyCharacterSelection p = new LandOfArcania.PartyCharacterSelection();
                        p.ShowDialog(mm);
                		((PartyOfCharacters)Globals.g_CharacterParty[0]).m_QuestsCompleted.Add(Globals.ReturnQuestFromInt(0));

                        Globals.GAME_STATE = 2;
					}
                    else if(d == DialogResult.No)
                    {
                        InitializeGame initializer = new InitializeGame();

                        Globals g = new Globals();
                        try
                        {
                            bool bResult = g.LoadIntoMemorySavedGame(Globals.g_SavedGame,ref Globals.g_CharacterParty);
                            // Returning from Main on a failed or throwing load ends the program
                            // instead of going back to the menu.
                            if(bResult == false)
                            {
                                MessageBox.Show("Failed in Loading Save Game. Error Code: " + Environment.NewLine + "Invalid file.", "Error in Loading Saved Game", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            } 
                        }
                        catch
                        {
                            MessageBox.Show("Failed in Loading Save Game. Error Code: " + Environment.NewLine + "Invalid file.", "Error in Loading Saved Game", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                        Globals.GAME_STATE = 2;
                    }
					else
					{
                        Log("Error: Unknown command from MainMenu");
                        Globals.GAME_STATE = -1;
					}
					break;
				case 2: // world map
                    LandOfArcania.Loading loadingWindow = new LandOfArcania.Loading();
                    loadingWindow.Show();
					WorldMap mv;
                    try
                    {
                        // If construction throws, the details go to log.txt through LogRelease and
                        // the process exits with code 1.
                        mv = new WorldMap();
                    }
					catch(Exception ex)
					{
						MessageBox.Show("World Map could not be instantiated." + Environment.NewLine +
                                        "The most common error is that your desktop is currently in 24-bit mode, which is not supported." + Environment.NewLine +
                                        "1.  Right-click anywhere on your desktop and select 'Properties'" + Environment.NewLine + 
                                        "2.  Click 'Settings' and make sure the Color Quality is NOT 24-bit." + Environment.NewLine + 
                                        "Also, try upgrading your drivers of your video card.  That sometimes does the trick." + Environment.NewLine + 
                                        "Note: A log file (log.txt) was created in your install directory with further details." + Environment.NewLine + 
                                        "Feel free to send this file to support@gamestudio.example", "Error Creating Microsoft Device", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        LogRelease("*********World Map could not be instantiated**********");
                        LogRelease(ex.ToString());
                        LogRelease("******************************************************");

                        Environment.Exit(1);
						return;
					}
			
					// A GAME_STATE of -1 after construction is treated as a failed start even
					// without an exception; GAME_ERROR is written to the log.
					if(Globals.GAME_STATE == -1)
					{
						MessageBox.Show("SolraTec could not start." + Environment.NewLine + 
                                        "The most common error is that your desktop is currently in 24-bit mode, which is not supported." + Environment.NewLine + 
                                        "1.  Right-click anywhere on your desktop and select 'Properties'" + Environment.NewLine + 
                                        "2.  Click 'Settings' and make sure the Color Quality is NOT 24-bit." + Environment.NewLine + 
                                        "Also, try upgrading your drivers of your video card.  That sometimes does the trick." + Environment.NewLine + 
                                        "Note: A log file (log.txt) was created in your install directory with further details." + Environment.NewLine + 
                                        "Feel free to send this file to support@gamestudio.example", "Error Creating Microsoft Device", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        LogRelease("*********SolraTec could not start.**********");
                        LogRelease(Globals.GAME_ERROR);
                        LogRelease("************************************************");
                        Environment.Exit(1);
						return;
					}
                    loadingWindow.StopMyThread();
                    // Run blocks until the map form closes; whatever GAME_STATE then holds picks
                    // the next pass, and if it is still 2 the map is built again.
                    Application.Run(mv);

					Log("ShowDialog Returned!");
					break;
				case 3: // load game
				{
					// Clears hotspots and resets the post-combat quest marker to -1 so nothing
					// from the running session carries into the reloaded game.
					WorldMap.m_HotSpotsToDrawOnScreenArray.Clear();
                    CabinAndHotSpot.g_QuestNumberCompletedAfterCombat = -1;

                    InitializeGame initializer = new InitializeGame();

	                Globals g = new Globals();
					try
					{
						bool bResult = g.LoadIntoMemorySavedGame(Globals.g_SavedGame,ref Globals.g_CharacterParty);
 
						if(bResult == false)
                        {    
							MessageBox.Show("Failed in Loading Save Game. Error Code: " + Environment.NewLine + "Invalid file.", "Error in Loading Saved Game", MessageBoxButtons.OK, MessageBoxIcon.Warning);
							return;
						} 
					}
					catch
					{
                        MessageBox.Show("Failed in Loading Save Game. Error Code: " + Environment.NewLine + "Invalid file.", "Error in Loading Saved Game", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
					}

                    // Only reached when the load succeeded; a failed load returns from Main above.
                    Globals.GAME_STATE = 2;
                    break;
				}
				default:
					break;
			}
		}
	}

    // Unhandled exception handler, logs the exception
    static void MyHandler(object sender, UnhandledExceptionEventArgs args)
    {
        Exception e = (Exception)args.ExceptionObject;
        // Only the message text is compared; exceptions whose message equals "Thread was being
        // aborted." are not logged, and others log the message without a stack trace.
        if(e.Message.Equals("Thread was being aborted.") == false)
        {
            LogRelease("MyHandler caught : " + e.Message);
        }
    }

    private void InitializeComponent()
    {
        System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(InitializeGame));
        this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
        this.ClientSize = new System.Drawing.Size(292, 266);

        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Name = "InitializeGame";
    }
    #region Members
        public const string g_VersionNumber = "1.0.1.10";
    #endregion
    #region Functions
        public static void DisplayChapter1(System.Windows.Forms.IWin32Window owner)
        {
            LandOfArcania.ChapterInfoWindow c = new LandOfArcania.ChapterInfoWindow(0, null, false);
            // Shown modally, so the new-game path in Main waits here until the window closes.
            c.ShowDialog(owner);
        }
		public static void Log(string text)
		{
		}
        public static void LogRelease(string text)
        {
            try
            {
                // FileInfo.Length throws FileNotFoundException when log.txt does not exist yet;
                // the catch prints to the console and the write below then creates the file.
                long FileSize = new FileInfo("log.txt").Length;

                // convert to kb
                FileSize /= 1024;

                // if file is greater than 10000 kb, delete it
                if(FileSize > 10000)
                {
                    File.Delete("log.txt");
                }
            }
            catch(Exception ex)
            {
                Console.WriteLine("***Error: Error writing to log.txt: " + ex.ToString());
            }

            StreamWriter sw;
            try
            {
                // Opened in append mode, so each call adds one line, and a failed write goes only
                // to the console.
                sw = new StreamWriter("log.txt", true);
                sw.WriteLine(text);
                sw.Close();
            }
            catch(Exception ex)
            {
                Console.WriteLine("***Error: Error writing to log.txt: " + ex.ToString());
            }
        }
        #endregion
}

/*
 * A modal menu form, shown over the world map, lets the player start a new game, save, load,
 * change sound options, quit or return to play. It reports how it closed through DialogResult: OK
 * for return or Escape, and No after a successful load. New game and save leave the form open.
 * Save and load are refused while the static WorldMap.m_AreYouInTown flag is set, and both new
 * game and load reset WorldMap's static monster party and hot spot lists before rebuilding game
 * state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LandOfArcania
{
	public class WorldMapMenu : System.Windows.Forms.Form
	{
		private WorldMap worldMap;
		private System.Windows.Forms.Button buttonQuitGame;
		private System.Windows.Forms.Button buttonLoadGame;
		private System.Windows.Forms.Button buttonNewGame;
		private System.Windows.Forms.Button buttonSaveGame;
		private System.Windows.Forms.Button buttonSoundOptions;
		private System.Windows.Forms.Button buttonReturnToGame;

		private System.ComponentModel.Container components = null;

		public WorldMapMenu(WorldMap worldMap)
		{
			//
			// Required for Windows Form Designer support
			//
			this.worldMap = worldMap;
			InitializeComponent();
			// KeyPreview lets the form see key presses before the focused button does, so Escape
			// reaches WorldMapMenu_KeyDown whichever button has focus.
			KeyPreview = true;
			KeyDown += new KeyEventHandler(WorldMapMenu_KeyDown);
			FormBorderStyle=FormBorderStyle.FixedToolWindow;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WorldMapMenu));
			this.buttonQuitGame = new System.Windows.Forms.Button();
			this.buttonLoadGame = new System.Windows.Forms.Button();
			this.buttonNewGame = new System.Windows.Forms.Button();
			this.buttonSaveGame = new System.Windows.Forms.Button();
			this.buttonSoundOptions = new System.Windows.Forms.Button();
			this.buttonReturnToGame = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// buttonQuitGame
			// 
			this.buttonQuitGame.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonQuitGame.BackgroundImage")));
			this.buttonQuitGame.Location = new System.Drawing.Point(16, 208);
			this.buttonQuitGame.Name = "buttonQuitGame";
			this.buttonQuitGame.Size = new System.Drawing.Size(120, 32);
			this.buttonQuitGame.TabIndex = 6;
			this.buttonQuitGame.Click += new System.EventHandler(this.buttonQuitGame_Click);
			// 
			// buttonLoadGame
			// 
			this.buttonLoadGame.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonLoadGame.BackgroundImage")));
			this.buttonLoadGame.Location = new System.Drawing.Point(16, 88);
			this.buttonLoadGame.Name = "buttonLoadGame";
			this.buttonLoadGame.Size = new System.Drawing.Size(120, 32);
			this.buttonLoadGame.TabIndex = 3;
			this.buttonLoadGame.Click += new System.EventHandler(this.buttonLoadGame_Click);
			// 
			// buttonNewGame
			// 
			this.buttonNewGame.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonNewGame.BackgroundImage")));
			this.buttonNewGame.Location = new System.Drawing.Point(16, 8);
			this.buttonNewGame.Name = "buttonNewGame";
			this.buttonNewGame.Size = new System.Drawing.Size(120, 32);
			this.buttonNewGame.TabIndex = 1;
			this.buttonNewGame.Click += new System.EventHandler(this.buttonNewGame_Click);
			// 
			// buttonSaveGame
			// 
			this.buttonSaveGame.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonSaveGame.BackgroundImage")));
			this.buttonSaveGame.Location = new System.Drawing.Point(16, 48);
			this.buttonSaveGame.Name = "buttonSaveGame";
			this.buttonSaveGame.Size = new System.Drawing.Size(120, 32);
			this.buttonSaveGame.TabIndex = 2;
			this.buttonSaveGame.Click += new System.EventHandler(this.buttonSaveGame_Click);
			// 
			// buttonSoundOptions
			// 
			this.buttonSoundOptions.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonSoundOptions.BackgroundImage")));
			this.buttonSoundOptions.Location = new System.Drawing.Point(16, 128);
			this.buttonSoundOptions.Name = "buttonSoundOptions";
			this.buttonSoundOptions.Size = new System.Drawing.Size(120, 32);
			this.buttonSoundOptions.TabIndex = 4;
			this.buttonSoundOptions.Click += new System.EventHandler(this.buttonSoundOptions_Click);
			// 
			// buttonReturnToGame
			// 
			this.buttonReturnToGame.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonReturnToGame.BackgroundImage")));
			this.buttonReturnToGame.Location = new System.Drawing.Point(16, 168);
			this.buttonReturnToGame.Name = "buttonReturnToGame";
			this.buttonReturnToGame.Size = new System.Drawing.Size(120, 32);
			this.buttonReturnToGame.TabIndex = 5;
			this.buttonReturnToGame.Click += new System.EventHandler(this.buttonReturnToGame_Click);
			// 
			// WorldMapMenu
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(152, 254);
			this.Controls.Add(this.buttonReturnToGame);
			this.Controls.Add(this.buttonSoundOptions);
			this.Controls.Add(this.buttonSaveGame);
			this.Controls.Add(this.buttonQuitGame);
			this.Controls.Add(this.buttonLoadGame);
			this.Controls.Add(this.buttonNewGame);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "WorldMapMenu";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Menu Options";
			this.ResumeLayout(false);

		}
		#endregion

		private void buttonSoundOptions_Click(object sender, System.EventArgs e)
		{
			SoundOptions soundForm=new SoundOptions();
			// Passing this makes the menu the dialog's owner; a form shown with ShowDialog is not
			// disposed when it closes, so it is disposed here.
			soundForm.ShowDialog(this);
			soundForm.Dispose();
		}

		private void buttonSaveGame_Click(object sender, System.EventArgs e)
		{
			// m_AreYouInTown is static state on the WorldMap type, read here rather than through
			// the worldMap field.
			if(WorldMap.m_AreYouInTown)
			{
				PopUp popupWindow=new PopUp("You cannot save while in a town.  Please exit to save the game.","Can't save while in town.", false);
				popupWindow.ShowDialog();
				return;
			}
			Globals.SaveGame();
		}

		private void buttonQuitGame_Click(object sender, System.EventArgs e)
		{
			PopUp exitPopUp=new PopUp("Are you sure you want exit the game?", "Exit Game?", true);
			if(exitPopUp.ShowDialog()==DialogResult.Yes)
			{
				Globals.GAME_STATE=-1;
				// Environment.Exit ends the process at once, so control never returns to whatever
				// showed this menu.
				Environment.Exit(0);
			}
		}

		private void buttonLoadGame_Click(object sender, System.EventArgs e)
		{
			if(WorldMap.m_AreYouInTown)
			{
				PopUp popupWindow=new PopUp("You cannot load a game while in a town or castle.  Please exit this establishment to load a game.","Can't save while in town.", false);
				popupWindow.ShowDialog();
				return;
			}
			OpenFileDialog dlgBox=new OpenFileDialog();	
			// The working directory is captured because the file dialog can change it, and each
			// exit path below restores it.
			string current=Environment.CurrentDirectory;
			dlgBox.DefaultExt="*.sav";	
			dlgBox.Filter="Saved Games|*.sav"; //Will open only with save game extension
			if(dlgBox.ShowDialog()==DialogResult.OK)
			{
				//Try to open the file.
				if(dlgBox.FileName.Length>0)
				{
					// g_SavedGame is set before the load is attempted, so it keeps the chosen path
					// even when loading fails.
					Globals.g_SavedGame=dlgBox.FileName;
					Environment.CurrentDirectory=current;
					InitializeGame initGame=new InitializeGame();
					Globals globals=new Globals(); //Need this instance to call the LoadIntoMemorySavedGame() method
							
					//Clean up monster party memory containers
					WorldMap.m_MonsterPartiesToDrawOnScreenArray.Clear();
					WorldMap.m_HotSpotsToDrawOnScreenArray.Clear();
					// The lists are reset before the save is read, so a failed load still leaves
					// them cleared and repopulated.
					WorldMap.PopulateMonsterPartiesToView();
					WorldMap.m_MonsterPartiesThatIsChasingYouArray.Clear();
					try
					{
						// A false return and a thrown exception end the same way, with a warning
						// and the menu left open.
						if(!globals.LoadIntoMemorySavedGame(dlgBox.FileName, ref Globals.g_CharacterParty))
						{
							MessageBox.Show("Failed in Loading Save Game. Error Code: " + Environment.NewLine + "Invalid file.", "Error in Loading Saved Game", MessageBoxButtons.OK, MessageBoxIcon.Warning);
							Environment.CurrentDirectory=current;
							return;
						}
					}
					catch
					{
						MessageBox.Show("Failed in Loading Save Game. Error Code: " + Environment.NewLine + "Invalid file.", "Error in Loading Saved Game", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						Environment.CurrentDirectory=current;
						return;
					}
				}
				else
				{
					//No file selected. No error message
					InitializeGame.Log("User Canceled from Load Game...");
					Environment.CurrentDirectory=current;
					return;
				}
			}
			else
			{
				//No file selected. No error message
				InitializeGame.Log("User Canceled from Load Game...");
				Environment.CurrentDirectory=current;
				return;
			}
			Environment.CurrentDirectory=current;
			// No closes the menu and tells the caller a saved game was loaded, unlike OK, which
			// only means return to play.
			DialogResult=DialogResult.No;
		}

		private void buttonReturnToGame_Click(object sender, System.EventArgs e)
		{
			DialogResult=DialogResult.OK;
		}

		private void buttonNewGame_Click(object sender, System.EventArgs e)
		{
			PopUp newGamePopUp=new PopUp("Are you sure you want to start a new game?", "New Game?", true);
			if(newGamePopUp.ShowDialog()==DialogResult.Yes)
			{
				// Global containers are rebuilt first, then the monster lists, then a fixed run of
				// modal dialogs: character creation, chapter 0 info, party selection.
				Globals.Clear();
				Globals.PopulateGlobalContainers();
				
				//Clean up monster party memory containers
				WorldMap.m_MonsterPartiesToDrawOnScreenArray.Clear();
				WorldMap.m_HotSpotsToDrawOnScreenArray.Clear();
				WorldMap.PopulateMonsterPartiesToView();
				WorldMap.m_MonsterPartiesThatIsChasingYouArray.Clear();
				//Get ready to build up your game...
				CharacterCreation newCharacter=new CharacterCreation();
				newCharacter.ShowDialog(this);
				ChapterInfoWindow windowInfo=new ChapterInfoWindow(0, worldMap, false);
				windowInfo.ShowDialog();
				//Pick your characters for the salvaation team
				PartyCharacterSelection partyForm=new PartyCharacterSelection();
				// After party selection, quest 0 is added to the completed quests of the first
				// entry in g_CharacterParty, so that list must hold at least one party by then;
				// DialogResult stays unset and the menu remains open.
				partyForm.ShowDialog(this);
				((PartyOfCharacters)Globals.g_CharacterParty[0]).m_QuestsCompleted.Add(Globals.ReturnQuestFromInt(0));
				return;
			}
		}

		private void WorldMapMenu_KeyDown(object sender, KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
				case Keys.Escape:
					// Escape does the same as the return button.
					this.DialogResult=DialogResult.OK; 
					break;
				default:
					break;
			}
		}


	}
}

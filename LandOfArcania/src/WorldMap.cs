/*
 * Switches the shared map grids between the world map and single towns, and builds the Direct3D
 * device and drawing objects for this form. EnterTown blanks the 1000x1000 Globals.m_CurrentMap
 * and m_CurrentHotSpots grids and copies a 50x50 town map into their top-left corner. It then
 * walls off NPC squares and places the party by the direction of entry. LeaveTown reads the town
 * name that EnterTown stored, picks and offsets a world-map position, and restores the full world
 * grids. The two close handlers share a counter that decides the next GAME_STATE.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.DirectSound;
using LandOfArcania;

public partial class WorldMap : System.Windows.Forms.Form {
    
    private void EnterTown( string TownName, int DirectionOfMovement )
    {
		// The flag is set before the dialog is shown and lives on the party object at index 0, so
		// the hint appears once for that party.
		if( ((PartyOfCharacters)Globals.g_CharacterParty[0]).m_bGaveEnterTownFirstTime == false )
		{		
			((PartyOfCharacters)Globals.g_CharacterParty[0]).m_bGaveEnterTownFirstTime = true ;
			string StringOfExplanations = "You are probably exploring a town for the first time, so here are a few pointers:" ;
			StringOfExplanations += Environment.NewLine ;
			StringOfExplanations += Environment.NewLine ;
			StringOfExplanations += "Press 'T' to talk to people." ;
			StringOfExplanations += Environment.NewLine ;
			StringOfExplanations += Environment.NewLine;
			StringOfExplanations += "Also, some words are 'keywords' which you can ask the person to give additional information on.  Some quests are accomplished by asking a certain person a specific keyword.  So read carefully!";
	
			PopUp PU = new PopUp( StringOfExplanations, "Entering Town", false ) ;
			// ShowDialog blocks until the popup closes; a form shown modally is not disposed on
			// close, so Dispose is called here.
			PU.ShowDialog() ;		
			PU.Dispose() ;
		}

		WorldMap.m_AreYouInTown = true ;
		
		/* Populate the TownMap */
		NPC_Town ThisTown = Globals.ReturnNPC_TownFromString( TownName ) ;
		// LeaveTown switches on this value to pick the world-map exit point, so it must match one
		// of LeaveTown's case labels.
		WorldMap.m_TownNameYouAreIn = ThisTown.m_TownName ;
		
		/* Place the player at the location they enter the town */
		switch(DirectionOfMovement)
		{
			// Entering while moving north puts the party at X=33, Y=49, the last row of a 50-row
			// town map; the other directions use the fixed squares below, and any other value
			// leaves the position unchanged.
			case ((int)(Globals.DIRECTION.NORTH))	:
				((PartyOfCharacters)Globals.g_CharacterParty[0]).m_PartyPosition.X = 33 ;
				((PartyOfCharacters)Globals.g_CharacterParty[0]).m_PartyPosition.Y = 49 ;
				break ;
			case ((int)(Globals.DIRECTION.SOUTH))	:
				((PartyOfCharacters)Globals.g_CharacterParty[0]).m_PartyPosition.X = 33 ;
				((PartyOfCharacters)Globals.g_CharacterParty[0]).m_PartyPosition.Y = 15 ;
				break ;
			case ((int)(Globals.DIRECTION.EAST))	:
				((PartyOfCharacters)Globals.g_CharacterParty[0]).m_PartyPosition.X = 16 ;
				((PartyOfCharacters)Globals.g_CharacterParty[0]).m_PartyPosition.Y = 32 ;
				break ;
			case ((int)(Globals.DIRECTION.WEST))	:
				((PartyOfCharacters)Globals.g_CharacterParty[0]).m_PartyPosition.X = 49 ;
				((PartyOfCharacters)Globals.g_CharacterParty[0]).m_PartyPosition.Y = 32 ;
				break ;
			case -1		:	// Places the player centered when you start a new game.
				((PartyOfCharacters)Globals.g_CharacterParty[0]).m_PartyPosition.X = 18 ;
				((PartyOfCharacters)Globals.g_CharacterParty[0]).m_PartyPosition.Y = 19 ;
				break ;
		}
		
		// Every one of the 1,000,000 cells is reset to '\0' and walkable, so no world-map tile or
		// hotspot survives outside the 50x50 town area.
		for( int i=0; i<1000; i++ )
		{
			for( int j=0; j<1000; j++ )
			{
				Globals.m_CurrentMap[i,j] = '\0';
				Globals.m_CurrentHotSpots[i,j] = GlobalTiles.HS_WALKABLE;
			}
		}

		// The draw list is only appended to here; LeaveTown is what clears it.
		foreach( NPC_INFO ThisNPC in ThisTown.m_NPC_InTown )
		{
			m_NPCIDsToDraw.Add( ThisNPC );
		} 
		
		// Called after the town's NPCs are added, so it works on the full list for this town.
		RepopulateNPCListForCompletedQuests();

		// Each case copies indices 0 to 49 of that town's map and hotspot arrays. An unknown name
		// only logs, leaving a blank walkable grid while the in-town flag and party position are
		// already set.
		switch(ThisTown.m_TownName)
		{		
			case "White Wall"	:
				/* Populate the map with the White Wall map */
				for( int i=0; i<50; i++ )
				{
					for( int j=0; j<50; j++ )
					{
						Globals.m_CurrentMap[i,j] = Globals.m_Map_WhiteWall[i,j] ;
						Globals.m_CurrentHotSpots[i,j] = Globals.m_HS_WhiteWall[i,j] ;
					}
				}
				
				// Runs after the 50x50 copy so the town's hotspot data cannot overwrite it. Each
				// NPC's square gets hotspot HS_WALL, and every m_LocInTown must lie inside the
				// 1000x1000 grid or the indexer throws.
				foreach( NPC_INFO ThisNPC in ThisTown.m_NPC_InTown )
				{
					Globals.m_CurrentHotSpots[ThisNPC.m_LocInTown.X,ThisNPC.m_LocInTown.Y] = GlobalTiles.HS_WALL ;
				} 
				
				break ;
			
			case "Helix"		:
				/* Populate the map with the Helix map */
				for( int i=0; i<50; i++ )
				{
					for( int j=0; j<50; j++ )
					{
						Globals.m_CurrentMap[i,j] = Globals.m_Map_Helix[i,j] ;
						Globals.m_CurrentHotSpots[i,j] = Globals.m_HS_Helix[i,j] ;
					}
				}

				foreach( NPC_INFO ThisNPC in ThisTown.m_NPC_InTown )
				{
					Globals.m_CurrentHotSpots[ThisNPC.m_LocInTown.X,ThisNPC.m_LocInTown.Y] = GlobalTiles.HS_WALL ;
				} 
				
				break ;
			
			case "Haven"		:
				/* Populate the map with the Haven map */
				for( int i=0; i<50; i++ )
				{
					for( int j=0; j<50; j++ )
					{
						Globals.m_CurrentMap[i,j] = Globals.m_Map_Haven[i,j] ;
						Globals.m_CurrentHotSpots[i,j] = Globals.m_HS_Haven[i,j] ;
					}
				}
				
				foreach( NPC_INFO ThisNPC in ThisTown.m_NPC_InTown )
				{
					Globals.m_CurrentHotSpots[ThisNPC.m_LocInTown.X,ThisNPC.m_LocInTown.Y] = GlobalTiles.HS_WALL ;
				} 
				
				break	;
				
			case "Lagos":
				/* Populate the map with the Lagos map */
				for( int i=0; i<50; i++ )
				{
					for( int j=0; j<50; j++ )
					{
						Globals.m_CurrentMap[i,j] = Globals.m_Map_Lagos[i,j] ;
						Globals.m_CurrentHotSpots[i,j] = Globals.m_HS_Lagos[i,j] ;
					}
				}
				
				foreach( NPC_INFO ThisNPC in ThisTown.m_NPC_InTown )
				{
					Globals.m_CurrentHotSpots[ThisNPC.m_LocInTown.X,ThisNPC.m_LocInTown.Y] = GlobalTiles.HS_WALL ;
				} 
				break	;
				
			case "La Tonga"		:
				/* Populate the map with the La Tonga map */
				for( int i=0; i<50; i++ )
				{
					for( int j=0; j<50; j++ )
					{
						Globals.m_CurrentMap[i,j] = Globals.m_Map_LaTonga[i,j] ;
						Globals.m_CurrentHotSpots[i,j] = Globals.m_HS_LaTonga[i,j] ;
					}
				}
				
				foreach( NPC_INFO ThisNPC in ThisTown.m_NPC_InTown )
				{
					Globals.m_CurrentHotSpots[ThisNPC.m_LocInTown.X,ThisNPC.m_LocInTown.Y] = GlobalTiles.HS_WALL ;
				} 
				
				for( int i=0; i<1000; i++ )
				{
					for( int j=53; j<1000; j++ )
					{
						Globals.m_CurrentMap[i,j] = '\u0001';
					}
				}
				
				break	;			

			case "Krovia":
				/* Populate the map with the Krovia map */
				for( int i=0; i<50; i++ )
				{
					for( int j=0; j<50; j++ )
					{
						Globals.m_CurrentMap[i,j] = Globals.m_Map_Krovia[i,j] ;
						Globals.m_CurrentHotSpots[i,j] = Globals.m_HS_Krovia[i,j] ;
					}
				}
				
				foreach( NPC_INFO ThisNPC in ThisTown.m_NPC_InTown )
				{
					Globals.m_CurrentHotSpots[ThisNPC.m_LocInTown.X,ThisNPC.m_LocInTown.Y] = GlobalTiles.HS_WALL ;
				} 

				break	;
				
			case "Notre Lieu"	:
				/* Populate the map with the Notre Lieu map */
				for( int i=0; i<50; i++ )
				{
					for( int j=0; j<50; j++ )
					{
						Globals.m_CurrentMap[i,j] = Globals.m_Map_NotreLieu[i,j] ;
						Globals.m_CurrentHotSpots[i,j] = Globals.m_HS_NotreLieu[i,j] ;
					}
				}
				foreach( NPC_INFO ThisNPC in ThisTown.m_NPC_InTown )
				{
					Globals.m_CurrentHotSpots[ThisNPC.m_LocInTown.X,ThisNPC.m_LocInTown.Y] = GlobalTiles.HS_WALL ;
				} 
				
				break	;

			case "Stonehold"	:
				/* Populate the map with the Stone Hold map */
				for( int i=0; i<50; i++ )
				{
					for( int j=0; j<50; j++ )
					{
						Globals.m_CurrentMap[i,j] = Globals.m_Map_StoneHold[i,j] ;
						Globals.m_CurrentHotSpots[i,j] = Globals.m_HS_StoneHold[i,j] ;
					}
				} 
				
				foreach( NPC_INFO ThisNPC in ThisTown.m_NPC_InTown )
				{
					Globals.m_CurrentHotSpots[ThisNPC.m_LocInTown.X,ThisNPC.m_LocInTown.Y] = GlobalTiles.HS_WALL ;
				} 
				
				break ;

			default		:	
				InitializeGame.Log("***Error: Cannot populate TownMap due to unknown townname: " + ThisTown.m_TownName );
				break;
		}
    }
    private void LeaveTown(int DirectionToLeave)
    {
		WorldMap.m_AreYouInTown = false ;
		// Empties the NPC list that EnterTown filled, so the world view draws no town NPCs.
		m_NPCIDsToDraw.Clear();
		
		// Stays (0,0) if the stored town name matches no case, and then only the direction offset
		// below is applied.
		Point PlayerLocation = new Point(0,0) ;
	
		/* Figure out where in the worldmap to place the player from inside town */
		switch(WorldMap.m_TownNameYouAreIn)
		{		
			case "White Wall"	:
				PlayerLocation.X = 127 ;
				PlayerLocation.Y = 554 ;
				break ;
			case "Helix"		:
				PlayerLocation.X = 108 ;
				PlayerLocation.Y = 659 ;
				break ;
			case "Haven"		:
				PlayerLocation.X = 509  ;
				PlayerLocation.Y = 687 ;
				break	;
			case "Lagos":
				PlayerLocation.X = 249 ;
				PlayerLocation.Y = 900 ;
				break	;
			case "La Tonga"		:
				PlayerLocation.X = 539 ;
				PlayerLocation.Y = 841 ;
				break	;			
			case "Krovia":
				PlayerLocation.X = 282 ;
				PlayerLocation.Y = 746 ;
				break	;
			case "Notre Lieu"	:
				PlayerLocation.X = 523 ;
				PlayerLocation.Y =  34 ;
				break	;
			case "Stonehold"	:
				PlayerLocation.X = 760 ;
				PlayerLocation.Y = 328 ;
				break ;
			default		:	
				InitializeGame.Log("***Error: Leaving unknown town!");
				break;
		}
		
		// The offsets move the party off the town's world square: north Y-1, south Y+2, east X+2
		// and Y+1, west X-1 and Y+1. Leaving Helix westward gives (108,659) to (107,660). A value
		// of -1 ignores the town and uses (299,734).
		switch(DirectionToLeave)
		{
			case ((int)(Globals.DIRECTION.NORTH))	:
				PlayerLocation.Y += -1 ;
				break ;
			case ((int)(Globals.DIRECTION.SOUTH))	:
				PlayerLocation.Y += 2 ;
				break ;
			case ((int)(Globals.DIRECTION.EAST))	:
				PlayerLocation.X += 2 ;
				PlayerLocation.Y += 1 ;
				break ;
			case ((int)(Globals.DIRECTION.WEST))	:
				PlayerLocation.X += -1 ;
				PlayerLocation.Y += 1 ;
				break ;
			case -1		: // Places the player centered when you start a new game.
				PlayerLocation.X =  299 ;
				PlayerLocation.Y = 734 ;
				break ;
		}
		
		////////////////////////// Reset TownName we are in ///////////////////////////////////////
		WorldMap.m_TownNameYouAreIn	= "TownName: Not in Town" ;

    	((PartyOfCharacters)Globals.g_CharacterParty[0]).m_PartyPosition.X = PlayerLocation.X ;
    	((PartyOfCharacters)Globals.g_CharacterParty[0]).m_PartyPosition.Y = PlayerLocation.Y ;

		for( int x = 0 ; x<1000 ; x++ )
		{
			for( int y = 0 ; y<1000 ; y++ )
			{
				Globals.m_CurrentMap[x,y] = '\0' ;
				Globals.m_CurrentHotSpots[x,y] = GlobalTiles.HS_WALKABLE ;
			}
		}

		/* Reset Global Values to that of the WorldMap */
		for( int x=0; x<1000; x++ )
		{
			for( int y=0; y<1000; y++ )
			{
				// Copies the whole 1000x1000 world map and its hotspots back into the shared grids
				// that EnterTown overwrote.
				Globals.m_CurrentMap[x,y] = Globals.m_Map_WorldMap[x,y] ;
				Globals.m_CurrentHotSpots[x,y] = Globals.m_HS_WorldMap[x,y] ;
			}
		}
		
		// Runs only after the world grids are restored, so the monster parties and the world
		// action see world-map data.
		PopulateMonsterPartiesToView();
		PerformWorldAction(Globals.WORLD_ACTIONS.NONE);
    }
    private void WorldMap_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
		InitializeGame.Log("Closing...");
		// Each close raises Closing and then Closed, so the counter gains 2 per close.
		m_ClosedByPressingLittleX++;
    }

    private void WorldMap_Closed(object sender, System.EventArgs e)
    {
		InitializeGame.Log("Closing WorldMap...");
		m_ClosedByPressingLittleX++;
		
		// The counter equals 3 here only if it held 1 before this close. For example, starting
		// from 0 it reaches 2 and the state becomes -1.
		if( m_ClosedByPressingLittleX == 3 )
		{
			InitializeGame.Log("Setting GameState to GAME_RELOADSAVEDGAME...");
			Globals.GAME_STATE = 3;
		}
		else
		{
			InitializeGame.Log("Setting GameState to EXIT...");
			Globals.GAME_STATE = -1;
		}

    }    
	/// <summary>
	/// Returns true once the device, bitmaps, tiles, sprite, fonts, line and sounds are created. On
	/// a DirectXException it stores the adapter text gathered so far plus the exception in
	/// Globals.GAME_ERROR and returns false.
	/// </summary>
	public bool InitializeGraphics()
	{
		InitializeGame.Log("DirectX Initializing...");

		// Let us now get the adapter information for the default adapter
		string adapterInfo = "";
		
		try
		{
			PresentParameters parms = new PresentParameters();
			parms.Windowed = true;
			parms.SwapEffect = SwapEffect.Discard;

			// Get the default adapter
			int iAdapter = Manager.Adapters.Default.Adapter;

			// Built before the device is created, so the error text can name the adapter even when
			// device creation fails.
			adapterInfo = Manager.Adapters.Default.Information.Description;
			adapterInfo += " : " + Manager.Adapters.Default.Information.DriverName;
			adapterInfo += " : " + Manager.Adapters.Default.Information.DriverVersion;

			// In windowed mode the back buffer uses the desktop's current display format.
			parms.BackBufferFormat = Manager.Adapters.Default.CurrentDisplayMode.Format;

			Caps devCaps = Manager.GetDeviceCaps(iAdapter, DeviceType.Hardware);
			// Software vertex processing is the fallback. Hardware transform and lighting replaces
			// it, and PureDevice is only ORed on top of the chosen flag.
			CreateFlags flags = CreateFlags.SoftwareVertexProcessing;
 
			if (devCaps.DeviceCaps.SupportsHardwareTransformAndLight)
			{
				flags = CreateFlags.HardwareVertexProcessing;
			}

			if (devCaps.DeviceCaps.SupportsPureDevice)
			{
				flags |= CreateFlags.PureDevice;
			}
		
			device = new Microsoft.DirectX.Direct3D.Device(0, DeviceType.Hardware, this, flags, parms);
			InitializeGame.Log("DirectX device created!");

			InitializeGame.Log("Creating graphic objects...");
			// These objects all take the device, so they must be created after it succeeds.
			globalBitmaps = new GlobalBitmaps(device);
			m_GlobalTiles    = new GlobalTiles(device);
			imageSprite   = new Sprite(device);
		
			System.Drawing.Font myFont = new System.Drawing.Font("Arial", 12, System.Drawing.FontStyle.Bold );
			System.Drawing.Font myFontSmall = new System.Drawing.Font("Arial", 8, System.Drawing.FontStyle.Bold );
			font = new Microsoft.DirectX.Direct3D.Font( device, myFont );
			fontSmall = new Microsoft.DirectX.Direct3D.Font( device, myFontSmall );
			line = new Line(device);
			line.Width = 1;
			InitializeGame.Log("Finished creating graphic objects!");

			InitializeGame.Log("Loading Sound Files into memory...");
			// Uses SndDevice, which must already exist when this runs.
			m_SoundEffects = new SoundEffects(SndDevice);	
			InitializeGame.Log("Finished loading sound files!");			

			// The MIDI timer starts only when all graphics and sound setup above has succeeded.
			m_WorldMapMidiTimer.Start();

			InitializeGame.Log("");
			InitializeGame.Log("");
			InitializeGame.Log("");
			
			return true;
		}
		catch (DirectXException d3dE)
		{
			InitializeGame.Log("DirectX Failed to initialize!");
			Globals.GAME_ERROR = "Adapter Info:" + adapterInfo + Environment.NewLine + d3dE.ToString();
			return false;
		}
	}
	
	/// <summary>
	/// Size 0 draws with the 12-point bold Arial font and size 1 with the 8-point one; any other
	/// value logs and draws nothing. The text box runs from (x,y) with the form's width and height,
	/// so WordBreak wraps against that width, and NoClip lets text run past it.
	/// </summary>
	private void Draw2DText( string text, int x, int y, System.Drawing.Color c, int size )
	{
		switch(size)
		{
			case 0	:
				font.DrawText(imageSprite, text, new Rectangle(x, y, this.Width, this.Height), DrawTextFormat.WordBreak | DrawTextFormat.ExpandTabs | DrawTextFormat.NoClip, c);
				break ;
			case 1	:
				fontSmall.DrawText(imageSprite, text, new Rectangle(x, y, this.Width, this.Height), DrawTextFormat.WordBreak | DrawTextFormat.ExpandTabs | DrawTextFormat.NoClip, c);
				break ;

			default	:
				InitializeGame.Log("***Error: Unknown font size in Draw2DText");
				break;
		}
	}
}

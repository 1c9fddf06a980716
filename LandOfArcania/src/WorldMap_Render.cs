/*
 * Draws one frame of the game window with Direct3D, queuing every bitmap through one alpha-blended
 * sprite batch between BeginScene and Present. m_AreYouInCombat picks the layout. Exploration
 * renders a 30-by-28 grid of 20-pixel tiles centred on the party, plus NPCs, monsters, landmarks,
 * the player and status icons. Combat renders terrain, combatants, target letters and missile or
 * spell flight, and resolves hits on arrival. Blood splats, point text and portrait spell effects
 * follow in both layouts, then lines are drawn after the batch closes. Every draw reuses imageRect
 * and imagePoint, so each step inherits any part it does not set itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using LOA;

  public partial class WorldMap : System.Windows.Forms.Form
    {
    /// <summary>
    /// Returns before BeginScene when device is null, so no scene or sprite batch is left open.
    /// Every other path ends with imageSprite.End, EndScene and Present. While a missile or
    /// non-portrait spell is in flight, it calls Invalidate after presenting to request another
    /// repaint, so the projectile keeps moving until arrival clears the flags.
    /// </summary>
    public void Render()
      {
      int i;
      int j;
      int nStartX;
      int nStartY;
      int x;
      int y;
      int nCol;
      int nRow;
      float fSpeed;  //for player movement speed
      bool bMissileArrived;
      int iIndexToUse;
      System.Drawing.Rectangle downloadRect;
      int nPortraitOffsetY;

      if (device == null) //DirectX Not Initilized - Exit Function.
          return;

      fSpeed = FrameworkTimer.GetElapsedTime();   //Calculate Speed of Player.

      //Clear our scene so the background is black.
      device.Clear(ClearFlags.Target, Color.Blue, 1.0f, 0);
      // The target was just cleared to blue, so any screen area that no sprite covers shows blue.
      // Drawing is valid only between here and the EndScene near the end, and the sprite batch
      // opened next must be closed before that EndScene.
      device.BeginScene();

      //attach our sprite (our map).
      imageSprite.Begin(SpriteFlags.AlphaBlend);

      // Exploration layout. This branch runs up to the combat else and covers the talk arrow,
      // monsters, landmarks, player, portraits, food and gold gauges, the lower-right panel, and
      // the sextant and far-sight icons.
      if (!m_AreYouInCombat)
        {
        #region Render GUI and Map
        // The border bitmap is drawn first at the full 800x600, so every later sprite lies on top
        // of it. Map cells whose tile value matches no case below leave this border visible.
        imageRect.X = 0; //width of picture to draw . x1
        imageRect.Y = 0; //height of picture to draw . y1
        imageRect.Width = 800; //width of picture to draw . x2
        imageRect.Height = 600; //height of picture to draw . y2
        imagePoint.X = 0.0f; //location on screen to draw position x
        imagePoint.Y = 0.0f; //location on screen to draw position y

        //draw the background border for the screen.
        globalBitmaps.sWORLDMAP_BACKGROUND_01.Draw(imageSprite, imageRect, imagePoint);

        //To Display the Map.
        x = ((PartyOfCharacters)Globals.g_CharacterParty[0]).m_PartyPosition.X; //x position of World Map.
        y = ((PartyOfCharacters)Globals.g_CharacterParty[0]).m_PartyPosition.Y; //y position of World Map.
        // The view spans 30 columns and 28 rows, with the party in column 15, row 14. Example: a
        // party at (50,40) gives nStartX 35 and nStartY 26, so map cell (50,40) lands at nCol 15,
        // nRow 14. That is screen pixel (300,280), the point where the player sprite is drawn
        // later.
        nStartX = x - 15;
        // Cells x-15..x+14 and y-14..y+13 are read, so m_CurrentMap must extend that far around
        // the party on every side, or the array access throws.
        nStartY = y - 14;
        downloadRect = new System.Drawing.Rectangle(new System.Drawing.Point(0,0),new System.Drawing.Size(20,20));

        downloadRect = new System.Drawing.Rectangle(new System.Drawing.Point(0,0),new System.Drawing.Size(20,20));

        //Based on Players position in the world, draw the portion of world around them.
        for(i = nStartX,nCol=0;i < nStartX + 30;i++)
          {
          // The inner loop walks one map column from top to bottom and resets nRow for each
          // column. The finished grid covers screen pixels 0..599 across and 0..559 down.
          for(j=nStartY,nRow=0;j < nStartY + 28;nRow++,j++)
            {
            // In this loop nCol counts columns (the screen X) and nRow counts rows (the screen Y).
            // Tile (nCol=3, nRow=5) is drawn at pixel (60,100).
            imagePoint.X = nCol * 20;
            imagePoint.Y = nRow * 20;

            downloadRect.X = nCol * 20;
            downloadRect.Y = nRow * 20;

            //Load Tiles from Map.

            iIndexToUse  = Globals.m_CurrentMap[i,j];

            // The tile value read from m_CurrentMap[i,j] (column i, row j) doubles as the index
            // into m_AllTileArray, whose entry supplies the 20x20 source rectangle on the
            // sWORLD_TILES sheet. The listed values are 0-2, 6-28, 103-117 and 119-161. Values
            // 3-5, 29-102, 118 and anything above 161 draw nothing in the grid.
            switch(iIndexToUse)
              {

              case 0: //Grass_End_01
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[0]).m_SourceRect, imagePoint);
                break;


              case 1: //Grass_End_02
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[1]).m_SourceRect, imagePoint);
                break;

              case 2: //Grass_End_03
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[2]).m_SourceRect, imagePoint);
                break;

              case 6: //Grass_End_04
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[6]).m_SourceRect, imagePoint);
                break;

              case 7: //Grass_End_05
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[7]).m_SourceRect, imagePoint);
                break;

              case 8: //Grass_End_06
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[8]).m_SourceRect, imagePoint);
                break;

              case 9: //Grass_End_07
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[9]).m_SourceRect, imagePoint);
                break;

              case 10: //Road_End_01
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[10]).m_SourceRect, imagePoint);
                break;

              case 11: //Road_End_02
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[11]).m_SourceRect, imagePoint);
                break;

              case 12: //Road_End_03
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[12]).m_SourceRect, imagePoint);
                break;

              case 13: //Road_End_04
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[13]).m_SourceRect, imagePoint);
                break;

              case 14: //Road_End_05
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[14]).m_SourceRect, imagePoint);
                break;

              case 15: //Road_End_06
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[15]).m_SourceRect, imagePoint);
                break;

              case 16: //Road_End_07
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[16]).m_SourceRect, imagePoint);
                break;

              case 17: //Road_End_08
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[17]).m_SourceRect, imagePoint);
                break;

              case 18: //Road_End_09
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[18]).m_SourceRect, imagePoint);
                break;

              case 19: //Road_End_10
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[19]).m_SourceRect, imagePoint);
                break;

              case 20: //Road_End_11
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[20]).m_SourceRect, imagePoint);
                break;

              case 21: //Road_End_12
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[21]).m_SourceRect, imagePoint);
                break;

              case 22: //Road_End_13
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[22]).m_SourceRect, imagePoint);
                break;

              case 23: //Road_End_14
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[23]).m_SourceRect, imagePoint);
                break;

              case 24: //Road_End_15
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[24]).m_SourceRect, imagePoint);
                break;

              case 25: //Road_End_16
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[25]).m_SourceRect, imagePoint);
                break;

              case 26: //Road_End_17
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[26]).m_SourceRect, imagePoint);
                break;

              case 27: //Road_End_18
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[27]).m_SourceRect, imagePoint);
                break;

              case 28: //Road_End_19
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[28]).m_SourceRect, imagePoint);
                break;

              // Tile values from 103 up index a later block of the tile table. Value 118 has no
              // case here and is drawn only through the NPC switch further down.
              case 103: //Trees_End_01
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[103]).m_SourceRect, imagePoint);
                break;

              case 104: //Trees_End_02
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[104]).m_SourceRect, imagePoint);
                break;

              case 105: //Trees_End_03
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[105]).m_SourceRect, imagePoint);
                break;

              case 106: //Trees_End_04
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[106]).m_SourceRect, imagePoint);
                break;

              case 107: //Trees_End_05
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[107]).m_SourceRect, imagePoint);
                break;

              case 108: //Trees_End_06
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[108]).m_SourceRect, imagePoint);
                break;

              case 109: //Trees_End_07
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[109]).m_SourceRect, imagePoint);
                break;

              case 110: //Trees_End_08
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[110]).m_SourceRect, imagePoint);
                break;

              case 111://Trees_End_09
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[111]).m_SourceRect, imagePoint);
                break;

              case 112://Trees_End_10
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[112]).m_SourceRect, imagePoint);
                break;

              case 113: //Trees_End_11
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[113]).m_SourceRect, imagePoint);
                break;

              case 114: //Trees_End_12
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[114]).m_SourceRect, imagePoint);
                break;

              case 115: //Trees_End_13
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[115]).m_SourceRect, imagePoint);
                break;

              case 116: //Trees_End_14
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[116]).m_SourceRect, imagePoint);
                break;

              case 117: //Trees_End_15
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[117]).m_SourceRect, imagePoint);
                break;

              // From here on the cases index with iIndexToUse instead of a literal. Each case
              // label equals the index, so the drawn tile is the same either way.
              case 119: //Trees_End_17
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;

              case 120: //Trees_End_18
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;

              case 121: //Trees_End_19
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;

              case 122: //Trees_End_20
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;

              case 123: //Trees_End_21
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;

              case 124: //Trees_End_22
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;

              case 125: //Trees_End_23
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;

              case 126: //Trees_End_24
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;

              case 127: //Trees_End_25
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;

              case 128: //Trees_End_26
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;

              case 129: //Trees_End_27
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;

              case 130: //Trees_End_28
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;

              case 131: //Trees_End_29
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;

              case 132: //Trees_End_30
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;

              case 133: //Trees_End_31
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;

              case 134: //Trees_End_32
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;

              case 135: //Trees_End_33
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;

              case 136: //Trees_End_34
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;

              case 137: //Trees_End_35
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;


              case 138: //Trees_End_36
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;

              case 139: //Trees_End_37
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;

              case 140: //Trees_End_38
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;

              case 141: //Trees_End_38
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;

              case 142: //Trees_End_39
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;

              case 143: //Trees_End_40
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;

              case 144: //Trees_End_41
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;

              case 145: //Trees_End_42
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;

              case 146: //Trees_End_43
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;

              case 147: //Trees_End_44
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;

              case 148: //Trees_End_45
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;

              case 149: //Trees_End_46
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;

              case 150: //Trees_End_47
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;

              case 151: //Trees_End_48
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;

              case 152: //Trees_End_49
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;

              case 153: //Trees_End_50
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;

              case 154: //Trees_End_51
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;

              case 155: //Trees_End_52
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;

              case 156: //Trees_End_53
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;

              case 157: //Trees_End_54
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;

              case 158: //Trees_End_55
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;

              case 159: //Trees_End_56
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;
              case 160: //Trees_End_57
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;

              case 161: //Trees_End_58
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[iIndexToUse]).m_SourceRect, imagePoint);
                break;

              // An unlisted tile value leaves the cell showing the border background drawn
              // underneath.
              default: // Should not get here.
                break;
              }
            }

            // nCol only advances in the outer loop, once per map column.
            nCol++;
          }

        //Calculate too see if Town NPCs are within gui bounds.
        if (m_AreYouInTown)
          {
          int nNPCColInTownOffset;
          int nNPCRowInTownOffset;

          // Each figure in m_NPCIDsToDraw is tested against the same 30x28 window that the tile
          // grid uses, then placed on the cell under its town location.
          foreach(NPC_INFO npcNext in m_NPCIDsToDraw)
            {

            nNPCColInTownOffset = x - npcNext.m_LocInTown.X;
            nNPCRowInTownOffset = y - npcNext.m_LocInTown.Y;

            // The offsets run from the NPC towards the party, so an NPC is shown only when its
            // column lies in x-15..x+14 and its row in y-14..y+13, exactly the grid window.
            // Example: with the party at column 50, an NPC at column 35 gives offset 15 and is
            // drawn at screen column 0. An NPC at column 65 gives -15 and is skipped, because it
            // would fall in column 30, past the grid.
            if (Math.Abs(nNPCColInTownOffset) > 15 || Math.Abs(nNPCRowInTownOffset) > 14 || nNPCColInTownOffset == -15 || nNPCRowInTownOffset == -14)
               continue; //Do not display town element since it is outside players bounds.

            //Town npc is inside bounds - Extablish where to draw town element.
            imagePoint.X = (npcNext.m_LocInTown.X - nStartX)*20;
            // This is the same cell-to-pixel rule as the tile grid: the map coordinate minus the
            // window start, times 20.
            imagePoint.Y = (npcNext.m_LocInTown.Y - nStartY)*20;

            //Load the NPC to draw.
            switch ((int)npcNext.m_CharID)
              {
              // m_CharID selects a tile index directly. IDs 31-102, 118 and 162-168 each draw
              // their own entry of m_AllTileArray. Any other ID draws nothing, even though the NPC
              // passed the visibility test.
              case 31: //innkeeper
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[31]).m_SourceRect, imagePoint);
                break;

              case 32: //barkeeper
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[32]).m_SourceRect, imagePoint);
                break;

              case 33: //Weapons Seller
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[33]).m_SourceRect, imagePoint);
                break;

              case 34: //Maic Seller
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[34]).m_SourceRect, imagePoint);
                break;

              case 35: //Blacksmith
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[35]).m_SourceRect, imagePoint);
                break;

              case 36: //jeweler
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[36]).m_SourceRect, imagePoint);
                break;

              case 37: //healer
                  globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[37]).m_SourceRect, imagePoint);
                break;

              case 38: //NPC 1
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[38]).m_SourceRect, imagePoint);
                break;

              case 39: //NPC 2
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[39]).m_SourceRect, imagePoint);
                break;

              case 40: //NPC 3
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[40]).m_SourceRect, imagePoint);
                break;

              case 41: //NPC 4
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[41]).m_SourceRect, imagePoint);
                break;

              case 42: //NPC 5
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[42]).m_SourceRect, imagePoint);
                break;

              case 43://NPC 6
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[43]).m_SourceRect, imagePoint);
                break;

              case 44: //NPC 7
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[44]).m_SourceRect, imagePoint);
                break;

              case 45: //NPC 8
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[45]).m_SourceRect, imagePoint);
                break;

              case 46: //NPC 9
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[46]).m_SourceRect, imagePoint);
                break;

              case 47: //NPC 10
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[47]).m_SourceRect, imagePoint);
                break;

              case 48: //NPC 11
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[48]).m_SourceRect, imagePoint);
                break;

              case 49: //NPC 12
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[49]).m_SourceRect, imagePoint);
                break;

              case 50: //NPC 13
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[50]).m_SourceRect, imagePoint);
                break;

              case 51: //NPC 14
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[51]).m_SourceRect, imagePoint);
                break;

              case 52: //NPC 15
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[52]).m_SourceRect, imagePoint);
                break;

              case 53: //NPC 16
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[53]).m_SourceRect, imagePoint);
                break;

              case 54: //NPC 17
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[54]).m_SourceRect, imagePoint);
                break;

              case 55: //NPC 18
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[55]).m_SourceRect, imagePoint);
                break;

              case 56: //NPC 19
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[56]).m_SourceRect, imagePoint);
                break;

              case 57: //NPC 20
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[57]).m_SourceRect, imagePoint);
                break;

              case 58: //NPC 21
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[58]).m_SourceRect, imagePoint);
                break;

              case 59: //NPC 22
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[59]).m_SourceRect, imagePoint);
                break;

              case 60: //NPC 23
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[60]).m_SourceRect, imagePoint);
                break;

              case 61: //NPC 24
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[61]).m_SourceRect, imagePoint);
                break;

              case 62: //NPC 25
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[62]).m_SourceRect, imagePoint);
                break;

              case 63: //NPC 1A
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[63]).m_SourceRect, imagePoint);
                break;

              case 64: //NPC 2A
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[64]).m_SourceRect, imagePoint);
                break;

              case 65: //NPC 3A
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[65]).m_SourceRect, imagePoint);
                break;

              case 66: //NPC 4A
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[66]).m_SourceRect, imagePoint);
                break;

              case 67: //NPC 5A
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[67]).m_SourceRect, imagePoint);
                break;

              case 68://NPC 6A
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[68]).m_SourceRect, imagePoint);
                break;

              case 69: //NPC 7A
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[69]).m_SourceRect, imagePoint);
                break;

              case 70: //NPC 8A
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[70]).m_SourceRect, imagePoint);
                break;

              case 71: //NPC 9A
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[71]).m_SourceRect, imagePoint);
                break;

              case 72: //NPC 10A
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[72]).m_SourceRect, imagePoint);
                break;

              case 73: //NPC 11A
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[73]).m_SourceRect, imagePoint);
                break;

              case 74: //NPC 12A
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[74]).m_SourceRect, imagePoint);
                break;

              case 75: //NPC 131
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[75]).m_SourceRect, imagePoint);
                break;

              case 76: //NPC 14A
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[76]).m_SourceRect, imagePoint);
                break;

              case 77: //NPC 15A
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[77]).m_SourceRect, imagePoint);
                break;

              case 78: //NPC 16A
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[78]).m_SourceRect, imagePoint);
                break;

              case 79: //NPC 17A
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[79]).m_SourceRect, imagePoint);
                break;

              case 80: //NPC 18A
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[80]).m_SourceRect, imagePoint);
                break;

              case 81: //NPC 19A
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[81]).m_SourceRect, imagePoint);
                break;

              case 82: //NPC 20A
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[82]).m_SourceRect, imagePoint);
                break;

              case 83: //NPC 21A
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[83]).m_SourceRect, imagePoint);
                break;

              case 84: //NPC 22A
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[84]).m_SourceRect, imagePoint);
                break;

              case 85: //NPC 23A
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[85]).m_SourceRect, imagePoint);
                break;

              case 86: //NPC 24A
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[86]).m_SourceRect, imagePoint);
                break;

              case 87: //NPC 25A
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[87]).m_SourceRect, imagePoint);
                break;

              case 88: //NPC 1B
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[88]).m_SourceRect, imagePoint);
                break;

              case 89: //NPC 2B
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[89]).m_SourceRect, imagePoint);
                break;

              case 90: //NPC 3B
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[90]).m_SourceRect, imagePoint);
                break;

              case 91: //NPC 4B
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[91]).m_SourceRect, imagePoint);
                break;

              case 92: //NPC 5B
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[92]).m_SourceRect, imagePoint);
                break;

              case 93://NPC 6B
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[93]).m_SourceRect, imagePoint);
                break;

              case 94: //NPC 7B
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[94]).m_SourceRect, imagePoint);
                break;

              case 95: //NPC 8B
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[95]).m_SourceRect, imagePoint);
                break;

              case 96: //NPC 9B
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[96]).m_SourceRect, imagePoint);
                break;

              case 97: //NPC 10B
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[97]).m_SourceRect, imagePoint);
                break;

              case 98: //NPC 11B
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[98]).m_SourceRect, imagePoint);
                break;

              case 99: //NPC 12B
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[99]).m_SourceRect, imagePoint);
                break;

              case 100: //NPC 13B
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[100]).m_SourceRect, imagePoint);
                break;

              case 101: //NPC 14B
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[101]).m_SourceRect, imagePoint);
                break;

              case 102: //NPC 15B
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[102]).m_SourceRect, imagePoint);
                break;

              case 118: //Offer Quest
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[118]).m_SourceRect, imagePoint);
                break;

              //
              //Arcadia tower lord
              //
              case 162: //NPC 16C 
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[162]).m_SourceRect, imagePoint);
                break;

              case 163: //NPC 17C 
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[163]).m_SourceRect, imagePoint);
                break;

              case 164: //NPC 18C 
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[164]).m_SourceRect, imagePoint);
                break;

              case 165: //NPC 19C 
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[165]).m_SourceRect, imagePoint);
                break;

              case 166: //NPC 20C 
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[166]).m_SourceRect, imagePoint);
                break;

              case 167: //NPC 21C 
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[167]).m_SourceRect, imagePoint);
                break;

              case 168: //NPC 22C 
                globalBitmaps.sWORLD_TILES.Draw(imageSprite, ((TILE)m_GlobalTiles.m_AllTileArray[168]).m_SourceRect, imagePoint);
                break;

              default:
                break;
              }
          }
        
        //--Krovia Mistress--//
        if (m_TownNameYouAreIn.Equals("Krovia"))
          {
          // This runs only in town. The size is set explicitly because imageRect still holds
          // 800x600 from the border draw, since the tile and NPC draws use m_SourceRect instead.
          // m_TownNameYouAreIn must be non-null here because Equals is called on it.
          imageRect.Width = 20;
          imageRect.Height = 20;
          // The figure's fixed map cell (18,19) is turned into screen pixels relative to the
          // window start. No visibility test is applied, so the point falls outside the grid when
          // that cell is out of view.
          imagePoint.X = (18 - nStartX) * 20;
          imagePoint.Y = (19 - nStartY) * 20;

          // The source cell (162,106) is the same one that the cave landmark uses below.
          imageRect.X = 162; //OK
          imageRect.Y = 106; //Mistress of Evil

          globalBitmaps.sWORLD_TILES.Draw(imageSprite, imageRect, imagePoint);
          }

        //--Notre Lieu Residents--//
        if (m_TownNameYouAreIn.Equals("Notre Lieu"))
          {
          // Placement works as for Krovia, using map cell (33,24) and the same source cell.
          imageRect.Width = 20;
          imageRect.Height = 20;
          imagePoint.X = (33 - nStartX) * 20;
          imagePoint.Y = (24 - nStartY) * 20;

          imageRect.X = 162; //OK
          imageRect.Y = 106; //Mistress of Evil

          globalBitmaps.sWORLD_TILES.Draw(imageSprite, imageRect, imagePoint);
          }

        }

      #region --Draw Talk Direction--
      // When m_DisplayTalkDirection is set, a 60x60 graphic is drawn at (280,260). It spans pixels
      // 280..339 across and 260..319 down, so it surrounds the 20x20 player cell at (300,280) with
      // one cell on each side.
      if (m_DisplayTalkDirection)
        {
        imagePoint.X = 280.0f; //location on screen to draw position x
        imagePoint.Y = 260.0f; //location on screen to draw position y

        imageRect.X = 206; //width of picture to draw . x1
        imageRect.Y = 81; //height of picture to draw . y1
        imageRect.Width = 60; //width of picture to draw . x2
        imageRect.Height = 60; //height of picture to draw . y2
        globalBitmaps.sWORLD_TILES.Draw(imageSprite, imageRect, imagePoint);
        }

      #endregion

      #region --Draw Walkings Monsters--
      //Display Monster.
      if (!m_AreYouInTown)
        {
        // Roaming monster parties show only outside towns. Each living party is drawn with one
        // shared 20x20 source cell at (120,106). A party marked dead is removed from
        // m_MonsterPartiesToDrawOnScreenArray during this pass instead of being drawn.
        if (m_MonsterPartiesToDrawOnScreenArray.Count > 0)
          {
          for(int nLengthIterator =0; nLengthIterator < m_MonsterPartiesToDrawOnScreenArray.Count; nLengthIterator++)
            {
            if (!((MonsterParty)m_MonsterPartiesToDrawOnScreenArray[nLengthIterator]).p_IsDead)
              {
              // The map position minus the window start gives the screen cell, as for tiles.
              int nMonsterColInView = ((MonsterParty)m_MonsterPartiesToDrawOnScreenArray[nLengthIterator]).m_MonsterPartyPos.X - nStartX;
              int nMonsterRowInView = ((MonsterParty)m_MonsterPartiesToDrawOnScreenArray[nLengthIterator]).m_MonsterPartyPos.Y - nStartY;

              imageRect.X = 120;
              imageRect.Y = 106;
              imageRect.Width = 20;
              imageRect.Height = 20;

              //draw from upper left corner
              imagePoint.X=  nMonsterColInView * 20;
              imagePoint.Y = nMonsterRowInView * 20;

              globalBitmaps.sWORLD_TILES.Draw(imageSprite, imageRect, imagePoint);
            }
            else
              m_MonsterPartiesToDrawOnScreenArray.RemoveAt(nLengthIterator);
          }
        }
      }
      #endregion

      #region --Draw Landmarks--
      //Drawing hotspots in world
      if (!m_AreYouInTown)
        {
        // Landmarks also appear only outside towns. Each is placed on its map cell exactly like a
        // tile and takes its source cell from m_TYPE.
        foreach(CabinAndHotSpot hotspotToDrawInWorld in m_HotSpotsToDrawOnScreenArray)
          {
          int nHotSpotColInWorldOffset  = hotspotToDrawInWorld.m_LocOnWorldMap.X - nStartX;
          int nHotSpotRowInWorldOffset = hotspotToDrawInWorld.m_LocOnWorldMap.Y- nStartY;

          // The size is set here because the previous draw may have left the talk arrow's 60x60 or
          // the border's 800x600 in imageRect.
          imageRect.Width = 20;
          imageRect.Height = 20;

          imagePoint.X = nHotSpotColInWorldOffset * 20;
          imagePoint.Y = nHotSpotRowInWorldOffset * 20;

          // Type 0 (cabin), 1 (cave), 2 (town) and 3 (shrine) map to 20x20 cells on the tile
          // sheet. The cells step by 21 pixels (120, 141, 162, 183), a 20-pixel cell plus a
          // 1-pixel gap. Any other type draws nothing.
          switch (hotspotToDrawInWorld.m_TYPE)
            {
            case 0 : //cabin
              imageRect.X = 141;
              imageRect.Y = 106;
              globalBitmaps.sWORLD_TILES.Draw(imageSprite, imageRect, imagePoint);
              break;
            case 1 : //cave
              imageRect.X = 162;
              imageRect.Y = 106;
              globalBitmaps.sWORLD_TILES.Draw(imageSprite, imageRect, imagePoint);
              break;
            case 3 : //shrine
              imageRect.X = 162;
              imageRect.Y = 127;
              globalBitmaps.sWORLD_TILES.Draw(imageSprite, imageRect, imagePoint);
              break;
            case 2 : //town
              imageRect.X = 183;
              imageRect.Y = 106;
              globalBitmaps.sWORLD_TILES.Draw(imageSprite, imageRect, imagePoint);
              break;
            default:
              break;
            }
          }
        }

      #endregion

      //Draw our character, always in the middle of the map.
      #region --Draw Player On Map
      imagePoint.X = 300.0f; //location on screen to draw position x
      imagePoint.Y = 280.0f; //location on screen to draw position y
        
      // The player always sits at the centre cell (300,280). In town the walking tiles 29 and 30
      // are used; outside town the horseback tiles 5, 3 and 4 are used. Up and down share tile 5
      // when mounted, and down, left and right all use tile 30 in town. A direction value outside
      // 1-4 draws no player.
      switch (m_DirectionFacing)  //change
      {
        case 1: //up
          if (m_AreYouInTown)
            globalBitmaps.sWORLD_TILES.Draw(imageSprite, 
              ((TILE)m_GlobalTiles.m_AllTileArray[29]).m_SourceRect, 
              imagePoint); //up
          else
            globalBitmaps.sWORLD_TILES.Draw(imageSprite, 
              ((TILE)m_GlobalTiles.m_AllTileArray[5]).m_SourceRect, 
              imagePoint); //horseback up
        break;
        case 2: //down
          if (m_AreYouInTown)
            globalBitmaps.sWORLD_TILES.Draw(imageSprite, 
              ((TILE)m_GlobalTiles.m_AllTileArray[30]).m_SourceRect, 
              imagePoint); //down
          else
            globalBitmaps.sWORLD_TILES.Draw(imageSprite, 
              ((TILE)m_GlobalTiles.m_AllTileArray[5]).m_SourceRect, 
              imagePoint); //horseback
        break;
        case 3: //left end orientation
          if (m_AreYouInTown)
            globalBitmaps.sWORLD_TILES.Draw(imageSprite, 
              ((TILE)m_GlobalTiles.m_AllTileArray[30]).m_SourceRect, 
              imagePoint); //left
          else
            globalBitmaps.sWORLD_TILES.Draw(imageSprite, 
              ((TILE)m_GlobalTiles.m_AllTileArray[3]).m_SourceRect, 
              imagePoint); //horseback left
        break;
        case 4: //right end orientation
          if (m_AreYouInTown)
            globalBitmaps.sWORLD_TILES.Draw(imageSprite, 
              ((TILE)m_GlobalTiles.m_AllTileArray[30]).m_SourceRect, 
              imagePoint); //right
          else
            globalBitmaps.sWORLD_TILES.Draw(imageSprite, 
              ((TILE)m_GlobalTiles.m_AllTileArray[4]).m_SourceRect, 
              imagePoint); //horseback right
          
        break;
      }
      #endregion

      #region --Draw Charcter Portraits--
      // Each portrait is 96 pixels below the previous one, starting at Y 108, so slots are at 108,
      // 204, 300 and 396.
      nPortraitOffsetY = 0;

      // Each party member gets a portrait slot in the right panel at x 722. A dead member shows
      // the shared cell at (67,134) instead of their own portrait position on the sheet.
      foreach(Character characterToDraw in ((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty)
        {
        imagePoint.X = 722.0f; //location on screen to draw position x

        imagePoint.Y =  108 + nPortraitOffsetY;            //location on screen to draw position y

        if (!characterToDraw.p_IsDead)
          {
          imageRect.X = characterToDraw.p_CharacterPortraitLocationX;
          imageRect.Y = characterToDraw.p_CharacterPortraitLocationY;
          imageRect.Width = 66;
          imageRect.Height = 66;
          }
        else
          {
          imageRect.X = 67;
          imageRect.Y = 134;
          imageRect.Width = 66;
          imageRect.Height = 66;
          }

        globalBitmaps.sCHARACTER_PORTRAITS.Draw(imageSprite, imageRect, imagePoint);
        // The offset grows for every member, dead or not, so each member keeps the slot that
        // matches its list position.
        nPortraitOffsetY += 96;
        }

      #endregion

      #region --Display Food Indicator--
      //Food Indicator - 515, 570

      imagePoint.X = 515.0f;
      // The food icon at (515,570) is fixed. The gauge beside it at (429,570) picks one of three
      // 20x20 cells in row 0 of the tile sheet.
      imagePoint.Y = 570.0f;

      imageRect.X = 362;
      imageRect.Y = 42;
      imageRect.Width = 20;
      imageRect.Height = 20;

      globalBitmaps.sWORLD_TILES.Draw(imageSprite, imageRect, imagePoint);

      //429,570
      imagePoint.X = 429.0f;
      imagePoint.Y = 570.0f;

      // The thresholds are strict. Food of 151 or more shows the full cell (320,0), 51 to 150
      // shows the half cell (341,0), and 50 or less, including zero or negative values, shows the
      // last cell (362,0). Example: 150 food shows the half cell.
      if (((PartyOfCharacters)Globals.g_CharacterParty[0]).p_PartyFood > 150) //full
        {
        imageRect.X = 320;
        imageRect.Y = 0;
        imageRect.Width = 20;
        imageRect.Height = 20;
        }
      else
        if (((PartyOfCharacters)Globals.g_CharacterParty[0]).p_PartyFood > 50) //Half
          {
          imageRect.X = 341;
          imageRect.Y = 0;
          imageRect.Width = 20;
          imageRect.Height = 20;
          }
      else
        {
        imageRect.X = 362;
        imageRect.Y = 0;
        imageRect.Width = 20;
        imageRect.Height = 20;
      }

      globalBitmaps.sWORLD_TILES.Draw(imageSprite, imageRect, imagePoint);

      #endregion

      #region --Display Gold Indicator--
      //343.0f 570f

      imagePoint.X = 343.0f;
      imagePoint.Y = 570.0f;

      // Gold uses the same three-cell scheme one row lower, at y 21: above 1500, above 300, or
      // otherwise. Example: 300 gold is not above 300, so it shows (362,21).
      if (((PartyOfCharacters)Globals.g_CharacterParty[0]).p_PartyGold > 1500)
        {
        imageRect.X = 320;
        imageRect.Y = 21;
        imageRect.Width = 20;
        imageRect.Height = 20;
        }
      else
        if (((PartyOfCharacters)Globals.g_CharacterParty[0]).p_PartyGold > 300)
          {
          imageRect.X = 341;
          imageRect.Y = 21;
          imageRect.Width = 20;
          imageRect.Height = 20;
          }
      else
        {
        imageRect.X = 362;
        imageRect.Y = 21;
        imageRect.Width = 20;
        imageRect.Height = 20;
        }

      globalBitmaps.sWORLD_TILES.Draw(imageSprite, imageRect, imagePoint);

      #endregion

      // The lower-right panel at (612,472), 176x116 pixels, shows either a sextant view of the
      // world bitmap or a terrain picture. The sextant view is used only outside towns.
      if (((PartyOfCharacters)Globals.g_CharacterParty[0]).m_bSextant && !m_AreYouInTown)//Sextant is on!!!!!!!!!!!!!!
        {
        #region --Draw WorldMap--
        imagePoint.X = 612.0f;
        imagePoint.Y = 472.0f;

        imageRect.Width = 176;
        imageRect.Height = 116;

        // The source window is centred on the party at one bitmap pixel per map cell, so the
        // party's cell falls 88 pixels right and 58 down inside the panel. That is screen
        // (700,530), where the crosshair is drawn after the sprite batch ends. Example: a party at
        // (300,200) reads bitmap pixels 212..387 across and 142..257 down.
        imageRect.X = x-88;
        imageRect.Y = y-58;

        globalBitmaps.bWorldMapSextant.Draw(imageSprite, imageRect, imagePoint);
        #endregion
        }
      else //Draw GUI With Sextant OFF
        {
        // Without the sextant, or in town, the panel shows a picture chosen by the tile value
        // under the party, read again from m_CurrentMap at m_PartyPosition.
        imagePoint.X = 612.0f;
        imagePoint.Y = 472.0f;
        
        imageRect.X = 0;
        imageRect.Y = 0;
        imageRect.Width = 176;
        imageRect.Height = 116;

        int nCurrentXPos = ((PartyOfCharacters)Globals.g_CharacterParty[0]).m_PartyPosition.X;
        int nCurrentYPos = ((PartyOfCharacters)Globals.g_CharacterParty[0]).m_PartyPosition.Y;
        bool bIsDayTime = ArcaniaTime.IsDayTime(((PartyOfCharacters)Globals.g_CharacterParty[0]).m_TimeMinutes);

        //Display gui for Grass - Uneven Ground.
        switch ((int)Globals.m_CurrentMap[nCurrentXPos, nCurrentYPos])
          {
          // The grass panel is used for tile values 0, 6-9, 25 and 107-114.
          case 0:
          case 6:
          case 7:
          case 8:
          case 9:
          case 25: //cabin
          case 107:
          case 108:
          case 109:
          case 110:
          case 111:
          case 112:
          case 113:
          case 114:
            globalBitmaps.bGRASS.Draw(imageSprite, imageRect, imagePoint);
            break;

          //Display gui screen for Road
          case 10:
          // The road panel is used for values 10 and 12-15; value 11 goes to the trees panel
          // below.
          case 12:
          case 13:
          case 14:
          case 15:
            globalBitmaps.bROAD.Draw(imageSprite, imageRect, imagePoint);
            break;

          //Display gui screen for Trees - Uneven Ground.
          case 2:
          // The trees panel is used for values 2, 11 and 155-161.
          case 11:
          case 155:
          case 156:
          case 157:
          case 158:
          case 159:
          case 160:
          case 161:
            globalBitmaps.bTREES.Draw(imageSprite, imageRect, imagePoint);
            break;

          //Display gui screen for Swamp - Even Ground.
          case 26:
          // The swamp panel is used for values 26, 117 and 125-128.
          case 117:
          case 125:
          case 126:
          case 127:
          case 128:
            globalBitmaps.bSWAMP.Draw(imageSprite, imageRect, imagePoint);
            break;

          //Display gui screen for Desert - 
          case 119:
          // The desert panel is used for values 119-124.
          case 120:
          case 121:
          case 122:
          case 123:
          case 124: 
            globalBitmaps.bDESERT.Draw(imageSprite, imageRect, imagePoint);
            break;


            //These Currently do not have GUI .....
          //Grass regions
          case 1:
          // These values, and every unlisted value through default, fall back to the road panel,
          // so this switch never leaves the panel empty.
          case 3:
          case 4:
          case 5:
          case 16:
          case 17:
          case 18:
          case 19:
          case 20:
          case 21:
          case 22:
          case 23:
          case 24:
          case 115:
          case 116:
          case 118:
            globalBitmaps.bROAD.Draw(imageSprite, imageRect, imagePoint);
          break;

          default: // Shoud never be used.
            globalBitmaps.bROAD.Draw(imageSprite, imageRect, imagePoint);
            break;

          }
        }



      #region --Draw Sextant Image.--
      // The status icons in the top-left corner are 30x30 cells from row 316 of the tile sheet.
      // The sextant icon at (0,0) shows whenever the sextant flag is set, in town as well.
      if (((PartyOfCharacters)Globals.g_CharacterParty[0]).m_bSextant)
        {
        imagePoint.X = 0.0f;
        imagePoint.Y = 0.0f;

        imageRect.X = 120;
        imageRect.Y = 316;
        imageRect.Width = 30;
        imageRect.Height = 30;

        globalBitmaps.sWORLD_TILES.Draw(imageSprite, imageRect, imagePoint);
        }
        #endregion

      #region --Draw FarSight Image.--
      if (((PartyOfCharacters)Globals.g_CharacterParty[0]).m_FarSightOn)
        {
        // When the sextant icon occupies (0,0), far sight moves right to x 35, leaving a 5-pixel
        // gap after the 30-pixel icon. Otherwise far sight takes the corner itself.
        if (((PartyOfCharacters)Globals.g_CharacterParty[0]).m_bSextant) //Sextant is on too.
          {
          imagePoint.X = 35.0f;
          imagePoint.Y = 0.0f;

          imageRect.X = 172;
          imageRect.Y = 316;
          imageRect.Width = 30;
          imageRect.Height = 30;
          }
        else //sextant is off.
          {
          imagePoint.X = 0.0f;
          imagePoint.Y = 0.0f;

          imageRect.X = 172;
          imageRect.Y = 316;
          imageRect.Width = 30;
          imageRect.Height = 30;
          }

        globalBitmaps.sWORLD_TILES.Draw(imageSprite, imageRect, imagePoint);
        }
        #endregion

      #endregion
      }
    else //We are in combat, Draw Combat Gui.
      {
      #region --Draw Gui--

      //Draw Combat Borders.
      imageRect.X = 0;          //width of picture to draw . x1
      // Combat layout. The full-screen border goes first, then the 600x555 battlefield terrain
      // covers its left part, and every later combat sprite lies over both.
      imageRect.Y = 0;          //height of picture to draw . y1
      imageRect.Width = 800;    //width of picture to draw . x2
      imageRect.Height = 600;   //height of picture to draw . y2
      imagePoint.X = 0.0f;      //location on screen to draw position x
      imagePoint.Y = 0.0f;      //location on screen to draw position y

      globalBitmaps.sCOMBAT_BACKGROUND.Draw(imageSprite, imageRect, imagePoint);


      #region --Draw Combat Terrain.--
      imageRect.X = 0;          //width of picture to draw . x1
      imageRect.Y = 0;          //height of picture to draw . y1
      imageRect.Width = 600;    //width of picture to draw . x2
      imageRect.Height = 555;   //height of picture to draw . y2
      imagePoint.X = 0.0f;      //location on screen to draw position x
      imagePoint.Y = 0.0f;      //location on screen to draw position y

          // Globals.CombatTerrainType chooses the battlefield picture: 0 and 2 both use grass, 1
          // road, 3 swamp, 4 desert and 5 cabin. Other values have no case, so only the border
          // bitmap shows in that area.
          switch(Globals.CombatTerrainType)
        {
        case 0: //GrassTile
          globalBitmaps.sCOMBAT_GRASS.Draw(imageSprite, imageRect, imagePoint);
          break;
        
        case 1: //RoadTile
          globalBitmaps.sCOMBAT_ROAD.Draw(imageSprite, imageRect, imagePoint);
          break;
        
        case 2: //TreesTile
          globalBitmaps.sCOMBAT_GRASS.Draw(imageSprite, imageRect, imagePoint);
          break;
        
        case 3: //MountainTile
          globalBitmaps.sCOMBAT_SWAMP.Draw(imageSprite, imageRect, imagePoint);
          break;

        case 5: //CabinTile
          globalBitmaps.sCOMBAT_CABIN.Draw(imageSprite, imageRect, imagePoint);
          break;

        case 4: //DesertTile
          globalBitmaps.sCOMBAT_DESERT.Draw(imageSprite, imageRect, imagePoint);
          break;
        }

      #endregion

      #region --Terrain Obstacles--

      // Each obstacle carries its own source rectangle on the tile sheet and its own pixel
      // position on the battlefield, so no cell conversion happens here.
      foreach(CombatObstacle co in Globals.g_CurrentCombatObstacles)
        {
        imageRect.Width = co.m_Size.Width;            //width of picture to draw . x2
        imageRect.Height = co.m_Size.Height;          //height of picture to draw . y2
        imageRect.X = co.m_ImageLoc.X;                //width of picture to draw . x1
        imageRect.Y = co.m_ImageLoc.Y;                //height of picture to draw . y1
        imagePoint.X = co.m_LocOnCombat.X;            //location on screen to draw position x
        imagePoint.Y = co.m_LocOnCombat.Y;            //location on screen to draw position y
        
        globalBitmaps.sWORLD_TILES.Draw(imageSprite, imageRect, imagePoint);
        }

      #endregion

      #region --Draw Side GUI --

      // This width and height carry through to the active-character arrow below, which sets only X
      // and Y.
      imageRect.Width = 48; //Pictures on rectangle - 48 tall.
      imageRect.Height = 28; //...and 24 wide.

      // This only logs the iterator and list size when the iterator is negative or past Count, or
      // the list is empty. It does not return, and the lines after it index m_AllCombatants with
      // the same iterator.
      if (m_AllCombatantsIterator < 0 || m_AllCombatants.Count <= 0 || m_AllCombatantsIterator > m_AllCombatants.Count)
        {
        InitializeGame.Log("Crash detected!");
        InitializeGame.Log("m_AllCombatantsIterato r=" + m_AllCombatantsIterator.ToString());
        InitializeGame.Log("this.m_AllCombatants.Count=" + m_AllCombatants.Count.ToString());
        }


      #region --Draw Arrow Inidicating Active Character--
      // The arrow beside the portraits is drawn only on a party member's turn.
      // m_ToggleActiveCharacterImage switches between the two frames at (383,87) and (383,116).
      if (!((BaseCharacter)m_AllCombatants[m_AllCombatantsIterator]).m_IsMonster)
        {
        if (m_ToggleActiveCharacterImage)
          {
          imageRect.X = 383; //width of picture to draw . x1
          imageRect.Y = 87; //height of picture to draw . y1
          }
        else
          {
          imageRect.X = 383; //width of picture to draw . x1
          imageRect.Y = 116; //height of picture to draw . y1
          }

        imagePoint.X = 612.0f; //location on screen to draw position x


        // The arrow's Y follows the portrait slots: 146 plus 96 per slot (146, 242, 338, 434),
        // which is 38 pixels below each portrait top at 108 + 96k. An m_Identifier outside 0-3 is
        // logged, and the arrow is still drawn at the Y left by the previous step.
        switch (((Character)m_AllCombatants[m_AllCombatantsIterator]).m_Identifier)
          {
          case 0:
            imagePoint.Y = 146.0f; //location on screen to draw position y 
            break;
          case 1:
            imagePoint.Y = 242.0f; //location on screen to draw position y 
            break;
          case 2:
            imagePoint.Y = 338.0f; //location on screen to draw position y 
            break;
          case 3:
            imagePoint.Y = 434.0f; //location on screen to draw position y 
            break;
          default:
            InitializeGame.Log("***Error in Render: Unknown active character.");
            break;
          }

        globalBitmaps.sWORLD_TILES.Draw(imageSprite, imageRect, imagePoint);
        }
      #endregion

      #endregion

      #region --Draw On Screen Combatants--

      // Dead combatants are drawn first so that living figures from the next loop cover them. A
      // corpse uses the 50x50 frame 200 pixels below the combatant's m_AnimationStartPoint on the
      // animation sheet.
      foreach (BaseCharacter combatantsToDraw in m_AllCombatants)
        {
        if (combatantsToDraw.p_IsDead)
          {
          imageRect.Width = 50;  //combat figures are 50x50
          imageRect.Height = 50; //combat figures are 50x50
          imageRect.X = combatantsToDraw.m_AnimationStartPoint.X; //combat participants animation is in a sprite so we need it's location.
          imageRect.Y = (combatantsToDraw.m_AnimationStartPoint.Y)+200; //combat participants animation is in a sprite so we need it's location.

          imagePoint.X = combatantsToDraw.p_FightingPosX; //location on screen to draw position x
          imagePoint.Y = combatantsToDraw.p_FightingPosY; //location on screen to draw position y

          globalBitmaps.sCOMBAT_ANIMATION.Draw(imageSprite, imageRect, imagePoint);
          }
        }

      // The size is set once before the loop because nothing inside the loop changes it.
      imageRect.Width = 50;  //combat figures are 50x50
      imageRect.Height = 50; //combat figures are 50x50
      foreach (BaseCharacter combatantsToDraw in m_AllCombatants)
        {
        if (!combatantsToDraw.p_IsDead)
          {
          imageRect.X = combatantsToDraw.m_AnimationStartPoint.X; //combat participants animation is in a sprite so we need it's location.
          // The frame row steps 50 pixels per value of iImage; for example, iImage 2 picks the row
          // 100 pixels below m_AnimationStartPoint. Every living combatant uses the same iImage,
          // so they all animate in step.
          imageRect.Y = ((combatantsToDraw.m_AnimationStartPoint.Y)+(iImage*50)); //combat participants animation is in a sprite so we need it's location.

          imagePoint.X = combatantsToDraw.p_FightingPosX; //location on screen to draw position x
          imagePoint.Y = combatantsToDraw.p_FightingPosY; //location on screen to draw position y

          globalBitmaps.sCOMBAT_ANIMATION.Draw(imageSprite, imageRect, imagePoint);
          }
        }

      #endregion

      #region --Blink Active Character--
      // The blink overlay is the 50x50 image at (0,0) of its own bitmap. It is laid over the
      // active party member's figure only while that member is alive, and monsters get none.
      imageRect.X = 0; //width of picture to draw . x1
      imageRect.Y = 0; //height of picture to draw . y1
      if (!((BaseCharacter)m_AllCombatants[m_AllCombatantsIterator]).m_IsMonster && !((BaseCharacter)m_AllCombatants[m_AllCombatantsIterator]).p_IsDead)
        {
        imagePoint.X = ((BaseCharacter)m_AllCombatants[m_AllCombatantsIterator]).p_FightingPosX; //location on screen to draw position x
        imagePoint.Y = ((BaseCharacter)m_AllCombatants[m_AllCombatantsIterator]).p_FightingPosY; //location on screen to draw position y
        imageRect.Width = 50;  //width of picture to draw . x2
        imageRect.Height = 50; //width of picture to draw . x2
        globalBitmaps.sBLINK_ACTIVE_CHARACTER.Draw(imageSprite, imageRect, imagePoint);
        }
      #endregion

      #region --Draw Side GUI Below So It Is On Top--

      // Combat portraits use the same slots as the exploration view but take the source row 67
      // pixels lower (the 66-pixel portrait plus a 1-pixel gap). Dead members share the cell at
      // (67,134).
      int nCombatPortraitOffsetY = 0;

      imageRect.Width = 66; //width of character portraits.
      imageRect.Height = 66; //height of character portraits.

      imagePoint.X = 722.0f; //location on screen to draw position x

      foreach (Character charactersToDraw in ((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty)
        {
        imagePoint.Y = 108 + (nCombatPortraitOffsetY); //location on screen to draw position y
        if (!charactersToDraw.p_IsDead)
          {
          imageRect.X = charactersToDraw.p_CharacterPortraitLocationX;
          imageRect.Y = charactersToDraw.p_CharacterPortraitLocationY + 67;
          }
        else
          {
          imageRect.X = 67;
          imageRect.Y = 134;
          }

        globalBitmaps.sCHARACTER_PORTRAITS.Draw(imageSprite, imageRect, imagePoint);
        // As in exploration, the slot offset advances for every member, so slots stay aligned with
        // list positions.
        nCombatPortraitOffsetY += 96;
        }
      #endregion

      #region --Draw Targets--
      // Target letters are handed out afresh every frame. For missiles and spells, every
      // combatant's m_MissileTargetID is cleared first, then living monsters get 'A', 'B' and so
      // on in m_AllCombatants order. Example: [hero, dead goblin, orc, wolf] labels the orc 'A'
      // and the wolf 'B'.
      char targetID = 'A';
      if (m_SelectingEnemyMissileTarget || m_SelectingEnemySpellTarget)
        {
        foreach (BaseCharacter combatantsToDraw in m_AllCombatants)
          {
          combatantsToDraw.m_MissileTargetID = '\0';
          if (!combatantsToDraw.p_IsDead && combatantsToDraw.m_IsMonster)
            {
            Draw2DText(targetID.ToString(), combatantsToDraw.p_FightingPosX, combatantsToDraw.p_FightingPosY, Color.Yellow, 0);
            combatantsToDraw.m_MissileTargetID = targetID;
            targetID++;
            }
          }
        }

      // Melee labels come from m_MeleeTargetList and restart at 'A'. This pass neither clears
      // other combatants' letters nor skips dead entries.
      targetID = 'A';
      if (m_SelectingEnemeyMeleeTarget)
        {
        foreach (BaseCharacter combatantsToDraw in m_MeleeTargetList)
          {
          Draw2DText(targetID.ToString(), combatantsToDraw.p_FightingPosX, combatantsToDraw.p_FightingPosY, Color.Yellow, 0);
          combatantsToDraw.m_MissileTargetID = targetID;
          targetID++;
          }
        }
      #endregion

      #region --Draw Spells And Missiles--
      // Only missiles and area spells animate here; portrait spells are drawn over the portraits
      // after the combat branch.
      if (m_IsMissleFired || (m_IsSpellCast && !m_IsSpellCastPortrait && !m_IsPartyPortraitSpell)) //Missle or Spell was cast must animate.
        {
        // A missile uses the 15x15 cell at (0,0) of the sMissile bitmap. An area spell uses a
        // 20x20 cell at m_SpellMissileImagePos.
        if (m_IsMissleFired) //Missles have image that follows
          {
          imageRect.X = 0;
          imageRect.Y = 0;
          imageRect.Width = 15;
          imageRect.Height = 15;
          }
        else if (m_IsSpellCast) //Spell area effects.
            {
            imageRect.X = m_SpellMissileImagePos.X;
            imageRect.Y = m_SpellMissileImagePos.Y;
            imageRect.Width = 20;
            imageRect.Height = 20;
            }

        // UpdatePosition is called once per rendered frame. Its result decides whether the hit is
        // resolved after the projectile is drawn at its new position.
        bMissileArrived = globalBitmaps.sMissile.UpdatePosition();

        imagePoint.X = globalBitmaps.sMissile.m_Position.X; //location on screen to draw position x
        imagePoint.Y = globalBitmaps.sMissile.m_Position.Y; //location on screen to draw position y


        globalBitmaps.sMissile.Draw(imageSprite, imageRect, imagePoint);

        imageRect.X = (int)globalBitmaps.sMissile.m_Position.X;
        imageRect.Y = (int)globalBitmaps.sMissile.m_Position.Y;
        imageRect.Width = 15;
        imageRect.Height = 15;

        // On arrival, the target is found by comparing each combatant's letter, converted to a
        // string, with the form's m_MissileTargetID. Example: a stored 'B' matches the string "B".
        if (bMissileArrived)
          {
          InitializeGame.Log("Missile hit target!");
          for (int iter = 0;iter < m_AllCombatants.Count;iter++)
            {
            if (((BaseCharacter)m_AllCombatants[iter]).m_MissileTargetID.ToString().Equals(m_MissileTargetID))
              {
              if (m_IsMissleFired)
                {
                // A missile hit goes through AttackCharater, and then the turn passes to the next
                // combatant.
                AttackCharater((BaseCharacter)m_AllCombatants[iter], false); //will call update to get next combatant.
                IncrementAllCombatantsIterator();
                }
              else if (m_IsSpellCast)
                {
                // A spell is applied through MagicSpell.CastSpell. If the target died, a random
                // index into its m_SoundDead list names the death sound resource, so that list
                // must hold at least one entry whenever a spell kills.
                MagicSpell.CastSpell(Globals.SpellID, (BaseCharacter)m_AllCombatants[iter]);
                if (((BaseCharacter)m_AllCombatants[iter]).p_IsDead)
                  {
                  int nSoundIndex = Globals.rng.Next(((BaseCharacter)m_AllCombatants[iter]).m_SoundDead.Count);
                  string szSoundID = ((BaseCharacter)m_AllCombatants[iter]).m_SoundDead[nSoundIndex].ToString();

                  LOA.LOA.PlaySoundFromMemory(SndDevice, "LOA.SoundData.Death." + szSoundID, Globals.g_volSndEfx, Globals.g_bPlaySound);
                  }

                // The experience goes to m_AllCombatants[m_AllCombatantsIterator], the caster
                // whose turn it still is. This must happen before IncrementAllCombatantsIterator
                // below moves the iterator on, and the cast to Character requires the caster to be
                // a party member.
                if (((BaseCharacter)m_AllCombatants[iter]).m_IsMonster && ((BaseCharacter)m_AllCombatants[iter]).p_IsDead)
                  {
                  ((Character)m_AllCombatants[m_AllCombatantsIterator]).p_Experience += ((BaseCharacter)m_AllCombatants[iter]).m_ExperienceValueWorth;
                  }

                // The party controls are refreshed after damage and experience are applied, and
                // only then does the turn advance.
                UpdatePlayerCharacterGuiControls();
                IncrementAllCombatantsIterator(); //will call update to get next combatant.
                }
              
              // Clearing both flags on the first match means any later combatant with the same
              // letter falls through both branches, so one arrival resolves at most one target.
              m_IsMissleFired = false;
              m_IsSpellCast = false;
              }
            }

            // The flags are cleared again outside the loop so that the flight ends even when no
            // combatant carries the letter. With both flags false, the check after Present no
            // longer asks for another frame.
            m_IsMissleFired = false;
            m_IsSpellCast = false;
          }
        }
      #endregion

      #region --Display Movements Left--
      // The remaining moves for the active living party member are p_NumOfMovements minus
      // m_CharacterMovements, drawn at that character's own p_LocOfMovementsLeft. Example: 5 minus
      // 2 shows 3.
      if (!((BaseCharacter)m_AllCombatants[m_AllCombatantsIterator]).m_IsMonster && !((BaseCharacter)m_AllCombatants[m_AllCombatantsIterator]).p_IsDead)
        {
        imagePoint.X = ((Character)m_AllCombatants[m_AllCombatantsIterator]).p_LocOfMovementsLeft.X; //location on screen to draw position x
        imagePoint.Y = ((Character)m_AllCombatants[m_AllCombatantsIterator]).p_LocOfMovementsLeft.Y; //location on screen to draw position y
        int nMovementsLeft;
        nMovementsLeft = ((Character)m_AllCombatants[m_AllCombatantsIterator]).p_NumOfMovements - m_CharacterMovements;

        Draw2DText(nMovementsLeft.ToString(), (int)imagePoint.X, (int)imagePoint.Y,Color.DarkSlateBlue, 0);
        }
        #endregion

      #region --2D Text On combat Map--
      // Each entry in m_TextToDraw is drawn on every frame while it stays in the list; nothing
      // here removes entries.
      if (m_TextToDraw.Count != 0)
        {
        foreach (DrawTextOnScreen s in m_TextToDraw)
          {
          Draw2DText(s.text, s.location.X, s.location.Y, s.color, 0);
          }
        }
        #endregion


      #region --Effect Indicator[Blessed]--
      // In combat, the lower-right panel shows the bCOMBAT picture at the same place and size as
      // the exploration terrain panel.
      imagePoint.X = 612.0f; //location on combat panel to draw position x
      imagePoint.Y = 472.0f; //location on combat panel to draw position y

      imageRect.X = 0;
      imageRect.Y = 0;
      imageRect.Width = 176;
      imageRect.Height = 116;

      globalBitmaps.bCOMBAT.Draw(imageSprite, imageRect, imagePoint);

      //Display Blessed Characters.
      foreach (Character blessedCharHolder in ((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty)
        {
        // A 14x17 blessing mark from (203,316) is laid on each living blessed party member's
        // battlefield position, at the top-left corner of the figure.
        if (!blessedCharHolder.p_IsDead && blessedCharHolder.m_IsBlessed)
          {
          imageRect.Width = 14;
          imageRect.Height = 17;
          imageRect.X = 203;
          imageRect.Y = 316;

          imagePoint.X = blessedCharHolder.p_FightingPosX; //location on combat panel to draw position x
          imagePoint.Y = blessedCharHolder.p_FightingPosY; //location on combat panel to draw position y

          globalBitmaps.sWORLD_TILES.Draw(imageSprite, imageRect, imagePoint);
          }
        }

      #endregion
      }
      #endregion

      #region --Draw BloodSplats--
      // Blood splats are drawn in both layouts from the portrait sheet. Each entry carries its own
      // source rectangle and point.
      if (m_BloodSplatToDraw.Count != 0)
        {
        foreach (WorldMap.DrawBloodSplat bloodCharHolder in m_BloodSplatToDraw)
          {
          imagePoint.X = bloodCharHolder.bloodPoint.X; //location on combat panel to draw position x
          imagePoint.Y = bloodCharHolder.bloodPoint.Y; //location on combat panel to draw position y

          globalBitmaps.sCHARACTER_PORTRAITS.Draw(imageSprite, bloodCharHolder.bloodRect, imagePoint);
          }
        }
      #endregion
      
      //Both - Draw Text
      int nShowText = 0;
      // Hit point and magic point text for both layouts sits in the portrait slots: HP at y 112 +
      // 96k and MP at y 125 + 96k, starting from x 691.
      int nTextAdjust = 691;

      //Draw HP Text.
      for (int iter = 0; iter < ((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty.Count; iter++)
        {
        int cHP = (int)((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[iter]).p_CurrentHitPoints;
        int cMaxHP = (int)((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[iter]).p_MaxHitPoints;
        int mMP = (int)((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[iter]).p_CurrentMagicPoints;
        int mMaxMP = (int)((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[iter]).p_MaxMagicPoints;


        // A three-digit maximum makes the text wider, so it starts 11 pixels further left.
        // Example: 87/120 is drawn from x 680, while 42/80 starts at x 691. The values are
        // truncated to int before printing.
        if (cMaxHP >= 100)
          Draw2DText(cHP + "/" + cMaxHP, nTextAdjust-11, (112 + nShowText), Color.Red, 1);
        else  //Keep Text inside display region.
          Draw2DText(cHP + "/" + cMaxHP, nTextAdjust, (112 + nShowText), Color.Red, 1);

        if (mMaxMP >= 100)
          Draw2DText(mMP + "/" + mMaxMP, nTextAdjust-11, (125 + nShowText), Color.Blue, 1);
        else  //Keep Text inside display region.
          Draw2DText(mMP + "/" + mMaxMP, nTextAdjust, (125 + nShowText), Color.Blue, 1);

        nShowText += 96;
        }

      //Level Up Text.
      nTextAdjust = 732;
      // Level-up notes start at the portrait top, y 108, at x 732. The offset also grows for dead
      // members, so each note stays on its own slot.
      nShowText = 108;

      foreach (Character levelupLine in ((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty)
        {
        if (!levelupLine.p_IsDead && levelupLine.p_LevelUpPoints > 0)
          Draw2DText("Level Up!", nTextAdjust, nShowText, Color.SeaShell, 1);

        nShowText += 96;
        }


      #region --Draw Numbers Over Combatants--
      // When a portrait target is being chosen, each slot whose member has hit points above 0 gets
      // its number. cOver advances for every member, so the numbers match slot positions. Example:
      // with member 2 at 0 HP, the slots read 1, blank, 3, 4.
      char cOver = '1';//start with number 1.
      nTextAdjust = 722;
      nShowText = 108;


      if (m_SelectingPortraitTarget)
        {
        foreach (Character charPortraitNumbers in ((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty)
          {
          if (charPortraitNumbers.p_CurrentHitPoints > 0)
            Draw2DText(cOver.ToString(), nTextAdjust, nShowText, Color.Yellow, 0);

          nShowText += 96;
          cOver++;
          }
        }
      #endregion


      //HP/MP texts,Level
      if (m_IsSpellCast) //Missle or Spell was cast must animate.
        {
        //Setup where to animate spell if portrait spell.
        if (m_IsSpellCastPortrait || m_IsPartyPortraitSpell)
          {
          // Portrait spells animate in both layouts. The frame's source row comes from
          // m_SpellMissileImagePos.Y and its size from m_SpellSize. Frames sit side by side 67
          // pixels apart, so frame 2 starts 134 pixels right of m_SpellMissileImagePos.X. A frame
          // outside 0-3 is logged, and X keeps its previous value.
          imageRect.Y = m_SpellMissileImagePos.Y;
          imageRect.Width = m_SpellSize.Width;
          imageRect.Height = m_SpellSize.Height;

          switch (m_SpellPortraitFrame)
            {
            case 0:
              imageRect.X = m_SpellMissileImagePos.X;
              break;
            case 1:
              imageRect.X = m_SpellMissileImagePos.X + 67;
              break;
            case 2:
              imageRect.X = m_SpellMissileImagePos.X + 134;
              break;
            case 3:
              imageRect.X = m_SpellMissileImagePos.X + 201;
              break;
            default:
              InitializeGame.Log("unknown frame:" + m_SpellPortraitFrame.ToString());
              break;
            }
          if (m_IsSpellCastPortrait) //A single player.
            {
            // m_SpellPortraitTarget 1-4 selects the matching GuiPos portrait point. Any other
            // value leaves imagePoint as the previous step set it.
            switch (m_SpellPortraitTarget)
              {
              case 1:
                imagePoint.X = GuiPos.CHARACTER01_PORTRAIT_POINT.X;
                imagePoint.Y = GuiPos.CHARACTER01_PORTRAIT_POINT.Y;
                break;
              case 2:
                imagePoint.X = GuiPos.CHARACTER02_PORTRAIT_POINT.X;
                imagePoint.Y = GuiPos.CHARACTER02_PORTRAIT_POINT.Y;
                break;
              case 3:
                imagePoint.X = GuiPos.CHARACTER03_PORTRAIT_POINT.X;
                imagePoint.Y = GuiPos.CHARACTER03_PORTRAIT_POINT.Y;
                break;
              case 4:
                imagePoint.X = GuiPos.CHARACTER04_PORTRAIT_POINT.X;
                imagePoint.Y = GuiPos.CHARACTER04_PORTRAIT_POINT.Y;
                break;
              }

            globalBitmaps.sPORTRAITS.Draw(imageSprite, imageRect, imagePoint);
            }

          else 
            {
            // A party-wide spell is drawn on each of the first four party slots whose member is
            // alive. CharacterParty must hold at least four members because indices 0-3 are read
            // directly.
            if (!((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).p_IsDead) //only animate spell over character if not dead.
              {
              imagePoint.X = GuiPos.CHARACTER01_PORTRAIT_POINT.X;
              imagePoint.Y = GuiPos.CHARACTER01_PORTRAIT_POINT.Y;

              globalBitmaps.sPORTRAITS.Draw(imageSprite, imageRect, imagePoint);
              }

            if (!((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[1]).p_IsDead) //only animate spell over character if not dead.
              {
              imagePoint.X = GuiPos.CHARACTER02_PORTRAIT_POINT.X;
              imagePoint.Y = GuiPos.CHARACTER02_PORTRAIT_POINT.Y;

              globalBitmaps.sPORTRAITS.Draw(imageSprite, imageRect, imagePoint);
              }
            
            if (!((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[2]).p_IsDead) //only animate spell over character if not dead.
              {
              imagePoint.X = GuiPos.CHARACTER03_PORTRAIT_POINT.X;
              imagePoint.Y = GuiPos.CHARACTER03_PORTRAIT_POINT.Y;

              globalBitmaps.sPORTRAITS.Draw(imageSprite, imageRect, imagePoint);
              }

            if (!((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[3]).p_IsDead) //only animate spell over character if not dead.
              {
              imagePoint.X = GuiPos.CHARACTER04_PORTRAIT_POINT.X;
              imagePoint.Y = GuiPos.CHARACTER04_PORTRAIT_POINT.Y;

              globalBitmaps.sPORTRAITS.Draw(imageSprite, imageRect, imagePoint);
              }
            }
          }
        }
      //------------------------

      imageSprite.End();

      // Lines are drawn after imageSprite.End has flushed the sprite batch, so they land on top of
      // the sprites. The crosshair is two 3-pixel strokes crossing at (700,530), which is the
      // panel origin (612,472) plus the (88,58) offset of the party inside the sextant source
      // window.
      if (!m_AreYouInCombat && ((PartyOfCharacters)Globals.g_CharacterParty[0]).m_bSextant && !m_AreYouInTown)
        {
        vecsBoundaryX[0].X = 699;
        vecsBoundaryX[0].Y = 530;
        
        vecsBoundaryX[1].X = 702;
        vecsBoundaryX[1].Y = 530;

        vecsBoundaryY[0].X = 700;
        vecsBoundaryY[0].Y = 529;
        
        vecsBoundaryY[1].X = 700;
        vecsBoundaryY[1].Y = 532;

        line.Begin();

        line.Draw(vecsBoundaryX, Color.OrangeRed);
        line.Draw(vecsBoundaryY, Color.OrangeRed);

        line.End();
        }

      //draw health bars for combatants
      if (m_AreYouInCombat) //In combat draw health bars for enemies
        {
        // Each living monster gets a 30-pixel outline and a bar whose length scales with current
        // over maximum hit points. Example: 10 of 40 HP gives 0.25, so the bar runs from x+11 to
        // x+11+7.25.
        foreach (BaseCharacter monster in m_AllCombatants)
          {
          if (!monster.p_IsDead && monster.m_IsMonster)
            {
            float fHP = (float)monster.p_MaxHitPoints;
            float fCurrentHP = (float)monster.p_CurrentHitPoints;
            float hpPercent = fCurrentHP/fHP;

            vecsHealth[0].X = monster.p_FightingPosX + 11;
            vecsHealth[0].Y = monster.p_FightingPosY + 1;

            vecsHealth[1].X = monster.p_FightingPosX + 11 + (29 * hpPercent);
            vecsHealth[1].Y = monster.p_FightingPosY + 1;

            // The outline is a closed loop of five points, with the first point repeated last. It
            // spans x+10 to x+40 and y to y+2 around the bar at y+1.
            vecsOutline[0].X = monster.p_FightingPosX + 10;  //65
            vecsOutline[0].Y = monster.p_FightingPosY;       //7

            vecsOutline[1].X = monster.p_FightingPosX + 40;  //95
            vecsOutline[1].Y = monster.p_FightingPosY;       //7

            vecsOutline[2].X = monster.p_FightingPosX + 40;  //95
            vecsOutline[2].Y = monster.p_FightingPosY + 2;

            vecsOutline[3].X = monster.p_FightingPosX + 10;  //65
            vecsOutline[3].Y = monster.p_FightingPosY + 2;

            vecsOutline[4].X = monster.p_FightingPosX + 10;  //65
            vecsOutline[4].Y = monster.p_FightingPosY;       //7

            line.Begin();
            line.Draw(vecsOutline, Color.Black);
            line.Draw(vecsHealth, Color.OrangeRed);
            line.End();
            }
          }
        }


      //miini map in dungeon
      if (!m_AreYouInTown  && !Globals.x1blnmk && !m_AreYouInCombat)
        {
        // Outside towns and combat, and with Globals.x1blnmk false, two white lines mark edges of
        // locationRect (60,425,214,141) on the tile grid. One is the top edge of map row 425; the
        // other is the left edge of map column 274, which is that rectangle's right boundary.
        int nStartOfViewX = ((PartyOfCharacters)Globals.g_CharacterParty[0]).m_PartyPosition.X;
        int nStartOfViewY = ((PartyOfCharacters)Globals.g_CharacterParty[0]).m_PartyPosition.Y;

        System.Drawing.Rectangle locationRect;
        locationRect = new System.Drawing.Rectangle(new System.Drawing.Point(60,425),new System.Drawing.Size(214,141));
        

        // draw_y is the number of rows the party is below row 425, and draw_x is the number of
        // columns the party is left of column 274. With the party at screen cell (15,14), row 425
        // appears at pixel y (14 - draw_y)*20 and column 274 at x draw_x*20 + 300. Example: a
        // party at (270,430) gives draw_y 5 and draw_x 4, so the lines sit at y 180 and x 380.
        int draw_y = nStartOfViewY - locationRect.Y;
        int draw_x = (locationRect.X + 214) - nStartOfViewX;

        line.Begin();
        // The horizontal line is drawn while row 425 lies below the top of the view. It runs from
        // the left edge to the vertical line, or to x 600 when column 274 is right of the view.
        if (draw_y  < 14)
          {
          vecsBoundaryY[0].X = 0;
          vecsBoundaryY[0].Y = (14-draw_y)*20;

          if (draw_x < 15)
            vecsBoundaryY[1].X = (draw_x*20) + 300;
          else
            vecsBoundaryY[1].X = 600;

          vecsBoundaryY[1].Y = (14-draw_y)*20;
          line.Draw(vecsBoundaryY, Color.White);
          }


        // The vertical line is drawn while column 274 lies inside the grid. It runs from the
        // horizontal line, or from the top when that row is above the view, down to y 560, the
        // bottom of the tile grid.
        if (draw_x < 15)
          {
          vecsBoundaryX[0].X = (draw_x*20) + 300;
          if (draw_y  < 14)
            vecsBoundaryX[0].Y = (14-draw_y)*20;
          else
            vecsBoundaryX[0].Y = 0;

          vecsBoundaryX[1].X = (draw_x*20) + 300;
          vecsBoundaryX[1].Y = 560;
          line.Draw(vecsBoundaryX, Color.White);
          }

        line.End();
        }

      // Any exception from Present is handled as a lost device: it is logged and
      // InitializeGraphics is called. That frame is not shown, and Invalidate is skipped.
      device.EndScene();
      try
        {
        device.Present();

        // While a missile or area spell is still flying, Invalidate queues another repaint so the
        // next frame advances it. Portrait spells are not kept moving from here.
        if (m_IsMissleFired || (m_IsSpellCast && !m_IsSpellCastPortrait && !m_IsPartyPortraitSpell))
            Invalidate();
        }

      catch   //device lost error.
        {
        InitializeGame.Log("***Warning: Device Lost!");
        InitializeGraphics();
        }
      }
	}

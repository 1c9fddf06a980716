using System.Drawing;
using System.Drawing.Imaging;

/// <summary>
/// The shared art. The static sheets load on first use, before any Direct3D device exists
/// (character creation needs them); the sprites the world map draws are built with its device.
/// </summary>
class GlobalBitmaps
{
	/// <summary>
	/// Format of every cut from the sheets; non-indexed, so the cuts can be drawn on.
	/// </summary>
	public static PixelFormat g_pf = PixelFormat.Format32bppArgb;

	public static Bitmap WORLD_TILES = LoadImage("WORLD_TILES");
	public static Bitmap CHARACTER_PORTRAITS = LoadImage("CHARACTER_PORTRAITS");
	public static Bitmap CHARACTER_STATS = LoadImage("CHARACTER_STATS");
	public static Bitmap COMBAT_BACKGROUND = LoadImage("COMBAT_BACKGROUND");

	public GraphicSprite sWORLD_TILES;
	public GraphicSprite sCHARACTER_PORTRAITS;
	public GraphicSprite sPORTRAITS;
	public GraphicSprite sCOMBAT_BACKGROUND;
	public GraphicSprite sWORLDMAP_BACKGROUND_01;
	public GraphicSprite sCOMBAT_GRASS;
	public GraphicSprite sCOMBAT_ROAD;
	public GraphicSprite sCOMBAT_SWAMP;
	public GraphicSprite sCOMBAT_CABIN;
	public GraphicSprite sCOMBAT_DESERT;
	public GraphicSprite sCOMBAT_ANIMATION;
	public GraphicSprite sBLINK_ACTIVE_CHARACTER;
	public GraphicSprite sMissile;
	public GraphicSprite bGRASS;
	public GraphicSprite bROAD;
	public GraphicSprite bTREES;
	public GraphicSprite bSWAMP;
	public GraphicSprite bDESERT;
	public GraphicSprite bCOMBAT;
	public GraphicSprite bWorldMapSextant;

	public GlobalBitmaps(Microsoft.DirectX.Direct3D.Device device)
	{
		// Pixels per second of WorldMap.m_animation_rate (the time Render takes).
		GraphicSprite.m_MissileSpeed = 1000;

		// Sheets drawn over other art are keyed on black, like GlobalTiles' transparent tiles.
		sWORLD_TILES			= new GraphicSprite(device, Keyed(WORLD_TILES));
		sCHARACTER_PORTRAITS	= new GraphicSprite(device, Keyed(CHARACTER_PORTRAITS));
		sPORTRAITS				= new GraphicSprite(device, Keyed(LoadImage("m_PortraitEffects")));
		sCOMBAT_ANIMATION		= new GraphicSprite(device, Keyed(LoadImage("m_Animation")));
		sBLINK_ACTIVE_CHARACTER	= new GraphicSprite(device, Keyed(LoadImage("BLINK_ACTIVE_CHARACTER")));

		sCOMBAT_BACKGROUND		= new GraphicSprite(device, COMBAT_BACKGROUND);
		sWORLDMAP_BACKGROUND_01	= new GraphicSprite(device, LoadImage("WORLDMAP_BACKGROUND_01"));
		sCOMBAT_GRASS			= new GraphicSprite(device, LoadImage("COMBAT_GRASS"));
		sCOMBAT_ROAD			= new GraphicSprite(device, LoadImage("COMBAT_ROAD"));
		sCOMBAT_SWAMP			= new GraphicSprite(device, LoadImage("COMBAT_SWAMP"));
		sCOMBAT_CABIN			= new GraphicSprite(device, LoadImage("COMBAT_CABIN"));
		sCOMBAT_DESERT			= new GraphicSprite(device, LoadImage("COMBAT_DESERT"));

		bGRASS					= new GraphicSprite(device, LoadImage("PANEL_GRASS"));
		bROAD					= new GraphicSprite(device, LoadImage("PANEL_ROAD"));
		bTREES					= new GraphicSprite(device, LoadImage("PANEL_TREES"));
		bSWAMP					= new GraphicSprite(device, LoadImage("PANEL_SWAMP"));
		bDESERT					= new GraphicSprite(device, LoadImage("PANEL_DESERT"));
		bCOMBAT					= new GraphicSprite(device, LoadImage("PANEL_COMBAT"));
		bWorldMapSextant		= new GraphicSprite(device, LoadImage("WORLDMAP_SEXTANT"));

		// Each shot replaces the missile's image; it starts as the arrow, keyed as the shots are.
		Bitmap arrow = new Bitmap(LoadImage("m_arrow"));
		arrow.MakeTransparent(arrow.GetPixel(1, 1));
		sMissile				= new GraphicSprite(device, arrow);
	}

	private static Bitmap LoadImage(string name)
	{
		return new LOA.LOA().ReturnBitmap("LOA.ImageData." + name + ".bmp");
	}

	/// <summary>
	/// A 32-bit copy with black see-through, so the shared sheet keeps its colours for the cuts
	/// (Mono keys only 32-bit ARGB bitmaps).
	/// </summary>
	private static Bitmap Keyed(Bitmap image)
	{
		Bitmap keyed = new Bitmap(image);
		keyed.MakeTransparent(Color.Black);
		return keyed;
	}
}

/*
 * Cuts the game's button and panel images out of one shared tile sheet. The constructor takes the
 * sheet and pixel format from GlobalBitmaps, then clones fixed rectangles into each Bitmap field.
 * Most buttons come as pairs: an up image (U) and a down image (D) cut from neighbouring cells.
 * The static Size and Point fields are never assigned here, so they stay at their default of zero
 * until assigned.
 */
using System.Drawing;

using System.Drawing.Imaging;


public class GuiPos
{
    //WINDOW DRAWS
    public System.Drawing.Bitmap WORLD_TILES;
    /// <summary>
    /// Static, so shared by all instances; this constructor leaves them at zero size.
    /// </summary>
    public static Size BUTTON_SIZE_SMALL;
    public static Size BUTTON_SIZE_LONG;
    public Bitmap INVENTORY_BITMAP;
    public Bitmap INVENTORY_BITMAPD;
    public static Point INVENTORY01_POINT;
    public static Point INVENTORY02_POINT;
    public static Point INVENTORY03_POINT;
    public static Point INVENTORY04_POINT;
    public Bitmap CHARACTER_STATS;
    public Bitmap WORLDMAP_MAINMENU;
    public Bitmap WORLDMAP_CAMPBUTTON;
    public Bitmap LOCK_ENTERCODEBUTTON;
    public Bitmap UNLOCK_ENTERCODEBUTTON;
    public Bitmap CHARACTER_ORDER;
    public Bitmap CHARACTER_ORDERD;
    public Bitmap COMBAT_MELEE_U;
    public Bitmap COMBAT_MELEE_D;
    public Bitmap COMBAT_MELEE_DISABLE;
    public Bitmap COMBAT_MISSILE_U;
    public Bitmap COMBAT_MISSILE_D;
    public Bitmap COMBAT_MISSILE_DISABLE;
    public Bitmap COMBAT_MAGIC_U;
    public Bitmap COMBAT_MAGIC_D;
    public Bitmap COMBAT_MAGIC_DISABLE;
    public Bitmap COMBAT_INV_U;
    public Bitmap COMBAT_INV_D;
    public Bitmap CHARACTER_MAGIC_U;
    public Bitmap CHARACTER_MAGIC_D;



    /// <summary>
    /// Static screen points; this constructor leaves them at (0,0).
    /// </summary>
    public static Point CHARACTER01_CAST;
    public static Point CHARACTER02_CAST;
    public static Point CHARACTER03_CAST;
    public static Point CHARACTER04_CAST;

    public static Point CHARACTER01_COMBATPOSITION_POINT;
    public static Point CHARACTER02_COMBATPOSITION_POINT;
    public static Point CHARACTER03_COMBATPOSITION_POINT;
    public static Point CHARACTER04_COMBATPOSITION_POINT;

    public static Point CHARACTER01_PORTRAIT_POINT;
    public static Point CHARACTER02_PORTRAIT_POINT;
    public static Point CHARACTER03_PORTRAIT_POINT;
    public static Point CHARACTER04_PORTRAIT_POINT;



    public GuiPos()
    {
        //WINDOW DRAWS
        this.WORLD_TILES = GlobalBitmaps.WORLD_TILES;
        // Placeholder only; every cut below sets new bounds before cloning.
        Rectangle rect = new Rectangle();
        PixelFormat pf = GlobalBitmaps.g_pf;

        CHARACTER_STATS = GlobalBitmaps.CHARACTER_STATS;



        // Each Clone copies that region into a new Bitmap. GDI+ throws OutOfMemoryException if a
        // rectangle falls outside the sheet, so these coordinates must match its layout. The two
        // inventory cells sit one pixel apart: 309 + 36 + 1 = 346.
        rect = new Rectangle(309, 330, 36, 28);
        INVENTORY_BITMAP = WORLD_TILES.Clone(rect, pf);
        rect = new Rectangle(346, 330, 36, 28);
        INVENTORY_BITMAPD = WORLD_TILES.Clone(rect, pf);

        rect = new Rectangle(383, 301, 36, 28);
        CHARACTER_ORDER = WORLD_TILES.Clone(rect, pf);//ORDER
        rect = new Rectangle(420, 301, 36, 28);
        CHARACTER_ORDERD = WORLD_TILES.Clone(rect, pf);//ORDERD

        // The rectangle is reused by changing its fields in place. The camp button starts at 181 =
        // 120 + 60 + 1, right after the menu image.
        rect = new Rectangle(120, 81, 60, 24);//WORLDMAP_MAINMENU;
        WORLDMAP_MAINMENU = WORLD_TILES.Clone(rect, pf);
        rect.Width = 24;
        rect.Height = 24;
        rect.X = 181;
        rect.Y = 81;
        WORLDMAP_CAMPBUTTON = WORLD_TILES.Clone(rect, pf);
        rect.Width = 24;
        rect.Height = 24;
        rect.X = 267;
        rect.Y = 123;
        // The lock and unlock images share column 267 and sit 25 pixels apart (98 and 123).
        LOCK_ENTERCODEBUTTON = WORLD_TILES.Clone(rect, pf);
        rect.Width = 24;
        rect.Height = 24;
        rect.X = 267;
        rect.Y = 98;
        UNLOCK_ENTERCODEBUTTON = WORLD_TILES.Clone(rect, pf);


        //COMBAT BUTTONS
        rect = new Rectangle(320, 92, 28, 28);
        COMBAT_MELEE_U  = WORLD_TILES.Clone(rect, pf);//COMBAT_MELEE_U;
        rect = new Rectangle(349, 92, 28, 28);
        COMBAT_MELEE_D  = WORLD_TILES.Clone(rect, pf);//COMBAT_MELEE_D;
        rect = new Rectangle(320, 120, 28, 28);
        COMBAT_MISSILE_U = WORLD_TILES.Clone(rect, pf);//COMBAT_MISSILE_U;
        rect = new Rectangle(349, 120, 28, 28);
        COMBAT_MISSILE_D = WORLD_TILES.Clone(rect, pf);//COMBAT_MISSILE_D;
        rect = new Rectangle(432, 87, 28, 28);
        COMBAT_MAGIC_U  = WORLD_TILES.Clone(rect, pf);//COMBAT_MAGIC_U;
        rect = new Rectangle(432, 116, 28, 28);
        COMBAT_MAGIC_D  = WORLD_TILES.Clone(rect, pf);//COMBAT_MAGIC_D;
        rect = new Rectangle(383, 29, 28, 28);
        COMBAT_INV_U    = WORLD_TILES.Clone(rect, pf);//COMBAT_INV_U;
        rect = new Rectangle(412, 29, 28, 28);
        COMBAT_INV_D    = WORLD_TILES.Clone(rect, pf);//COMBAT_INV_D;

        //PC WINDOW BUTTONS
        rect = new Rectangle(383, 330, 36, 28);
        CHARACTER_MAGIC_U   = WORLD_TILES.Clone(rect, pf);
        rect = new Rectangle(420, 330, 36, 28);
        CHARACTER_MAGIC_D   = WORLD_TILES.Clone(rect, pf);


        //DISABLE BUTTONS;
        rect = new Rectangle(440, 0, 28, 28);
        COMBAT_MAGIC_DISABLE = WORLD_TILES.Clone(rect, pf);
        rect = new Rectangle(440, 29, 28, 28);
        COMBAT_MELEE_DISABLE = WORLD_TILES.Clone(rect, pf);
        rect = new Rectangle(440, 58, 28, 28);
        COMBAT_MISSILE_DISABLE = WORLD_TILES.Clone(rect, pf);
    }
}

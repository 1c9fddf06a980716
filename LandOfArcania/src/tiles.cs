/*
 * Builds a fixed catalogue of world-map tiles, indexed by tile code. Creating a GlobalTiles runs
 * one long constructor that makes 169 TILE objects with codes 0 through 168 and appends them to
 * m_AllTileArray in code order. Each TILE cuts its own 20 by 20 pixel bitmap out of the shared
 * sheet GlobalBitmaps.WORLD_TILES and can turn that copy's black pixels transparent. Each TILE
 * also records a hotspot code from the HS_ constants and a second character passed as NPC_ID.
 * GlobalBitmaps.WORLD_TILES and GlobalBitmaps.g_pf must therefore be ready before the first
 * GlobalTiles is built.
 */
using System.Drawing;
using System.Collections;
using System.Drawing.Imaging;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

/// <summary>
/// Every tile bitmap is cloned inside the constructor, so building a second GlobalTiles clones all
/// 169 images again instead of sharing the first set.
/// </summary>
public class GlobalTiles
{
	/// <summary>
	/// Static, so one value is shared by every instance and can be reached without one; this class
	/// itself neither reads nor writes it.
	/// </summary>
	public static char CURRENT_TILE ;

	/// <summary>
	/// Entries are stored as untyped objects, so callers must cast each one back to TILE. Position
	/// equals tile code: entry n has m_CharValue equal to (char)n, so index 65 holds the tile whose
	/// code is 'A'. Reordering or skipping an Add below breaks that match.
	/// </summary>
	public ArrayList m_AllTileArray = new ArrayList();

	/// <summary>
	/// Works in two phases: it first builds every tile into its own local variable, then appends
	/// them in numeric order. Because nothing is added until all 169 tiles exist, an exception from
	/// any TILE constructor stops construction before the list receives a single entry.
	/// </summary>
	public GlobalTiles(Microsoft.DirectX.Direct3D.Device device)
	{

		// Arguments are the code, the top-left corner of the 20 by 20 cut in the sheet, whether
		// black becomes transparent, the hotspot code and the NPC_ID. Corners in this first block
		// step by 21 pixels (0, 21, 42, 63, 84), one more than the cut size, so neighbouring cells
		// leave a one-pixel gap and never overlap.
		TILE tile_0 = new TILE(device,'\0',new Point( 0, 0),false, HS_WALKABLE, '\0');
		TILE tile_1 = new TILE(device,'\x0001',new Point( 0, 21),false, HS_WALL, '\0');
		TILE tile_2 = new TILE(device,'\x0002',new Point( 21, 0),false, HS_WALKABLE, '\0');
		// Codes 3, 4 and 5 are the only tiles built with bTransparent set to true, so only their
		// copies have black pixels made transparent; every other tile keeps its black pixels as
		// they are.
		TILE tile_3 = new TILE(device,'\x0003',new Point( 0, 42),true, HS_WALL, '\0');
		TILE tile_4 = new TILE(device,'\x0004',new Point( 21, 21),true, HS_WALL, '\0');
		TILE tile_5 = new TILE(device,'\x0005',new Point( 21, 42),true, HS_WALL, '\0');
		TILE tile_6 = new TILE(device,'\x0006',new Point( 0, 63),false, HS_WALKABLE, '\0');
		TILE tile_7 = new TILE(device,'\x0007',new Point( 21, 63),false, HS_WALKABLE, '\0');
		TILE tile_8 = new TILE(device,'\x0008',new Point( 0, 84),false, HS_WALKABLE, '\0');
		TILE tile_9 = new TILE(device,'\x0009',new Point( 21, 84),false, HS_WALKABLE, '\0');
		// Codes 10 and 13 are written as the '\n' and '\r' escapes, but they are simply the values
		// 10 and 13, which keeps each tile's code equal to its list index.
		TILE tile_10 = new TILE(device,'\n',new Point( 0, 105),false, HS_WALKABLE, '\0');
		TILE tile_11 = new TILE(device,'\x000b',new Point( 21, 105),false, HS_WALKABLE, '\0');
		TILE tile_12 = new TILE(device,'\x000c',new Point( 0, 126),false, HS_WALKABLE, '\0');
		TILE tile_13 = new TILE(device,'\r',new Point( 21, 126),false, HS_WALKABLE, '\0');
		TILE tile_14 = new TILE(device,'\x000e',new Point( 0, 147),false, HS_WALKABLE, '\0');
		TILE tile_15 = new TILE(device,'\x000f',new Point( 21, 147),false, HS_WALKABLE, '\0');
		// Codes 0 to 16 fill the two leftmost columns (x 0 and 21) from y 0 down to y 168, and
		// code 16 sits alone at (0, 168).
		TILE tile_16 = new TILE(device,'\x0010',new Point( 0, 168),false, HS_WALL, '\0');
		// Codes 17 to 28 move to the next two columns, x 42 and 63, from y 0 down to y 105.
		TILE tile_17 = new TILE(device,'\x0011',new Point( 42, 0),false, HS_WALL, '\0');
		TILE tile_18 = new TILE(device,'\x0012',new Point( 63, 0),false, HS_WALL, '\0');
		TILE tile_19 = new TILE(device,'\x0013',new Point( 42, 21),false, HS_WALL, '\0');
		TILE tile_20 = new TILE(device,'\x0014',new Point( 63, 21),false, HS_WALL, '\0');
		// Codes 21 to 24 are the only ones marked HS_WHITEWALL; every other tile in the
		// constructor is either HS_WALL or HS_WALKABLE.
		TILE tile_21 = new TILE(device,'\x0015',new Point( 63, 42),false, HS_WHITEWALL, '\0');
		TILE tile_22 = new TILE(device,'\x0016',new Point( 42, 42),false, HS_WHITEWALL, '\0');
		TILE tile_23 = new TILE(device,'\x0017',new Point( 63, 63),false, HS_WHITEWALL, '\0');
		TILE tile_24 = new TILE(device,'\x0018',new Point( 42, 63),false, HS_WHITEWALL, '\0');
		TILE tile_25 = new TILE(device,'\x0019',new Point( 42, 84),false, HS_WALKABLE, '\0');
		TILE tile_26 = new TILE(device,'\x001a',new Point( 63, 84),false, HS_WALKABLE, '\0');
		TILE tile_27 = new TILE(device,'\x001b',new Point( 42, 105),false, HS_WALL, '\0');
		TILE tile_28 = new TILE(device,'\x001c',new Point( 63, 105),false, HS_WALL, '\0');
		// Codes 29 and 30 begin a second region of the sheet with its origin at x 120 and y 127,
		// off the grid used above. From here on, corners step by 21 from that origin: y runs 127,
		// 148, 169 and so on up to 295.
		TILE tile_29 = new TILE(device,'\x001d',new Point( 120, 127),false, HS_WALL, '\0');
		TILE tile_30 = new TILE(device,'\x001e',new Point( 141, 127),false, HS_WALL, '\0');
		// Codes 31 through 102 are the only tiles given an NPC_ID other than '\0', and it always
		// equals the code minus 30. Code 31 gets 1, code 62 ('>') gets 32 (' '), and code 102
		// ('f') gets 72 ('H'). All of these tiles are HS_WALL.
		TILE tile_31 = new TILE(device,'\x001f',new Point( 120, 148),false, HS_WALL, '\x0001');
		TILE tile_32 = new TILE(device,' ',new Point( 141, 148),false, HS_WALL, '\x0002');
		// These tiles are laid out nine to a row, with x running 120, 141 up to 288. Each row
		// therefore starts nine codes after the previous one: code 31 begins row y 148, code 40
		// begins row y 169, and code 94 begins the last row at y 295.
		TILE tile_33 = new TILE(device,'!',new Point( 162, 148),false, HS_WALL, '\x0003');
		TILE tile_34 = new TILE(device,'"',new Point( 183, 148),false, HS_WALL, '\x0004');
		TILE tile_35 = new TILE(device,'#',new Point( 204, 148),false, HS_WALL, '\x0005');
		TILE tile_36 = new TILE(device,'$',new Point( 225, 148),false, HS_WALL, '\x0006');
		TILE tile_37 = new TILE(device,'%',new Point( 246, 148),false, HS_WALL, '\x0007');
		TILE tile_38 = new TILE(device,'&',new Point( 267, 148),false, HS_WALL, '\x0008');
		TILE tile_39 = new TILE(device,'\'',new Point( 288, 148),false, HS_WALL, '\x0009');
		// The '(' code is 40 and its NPC_ID '\n' is 10, which still fits the minus-30 rule; the
		// escaped characters throughout this block are plain numbers, not text.
		TILE tile_40 = new TILE(device,'(',new Point( 120, 169),false, HS_WALL, '\n');
		TILE tile_41 = new TILE(device,')',new Point( 141, 169),false, HS_WALL, '\x000b');
		TILE tile_42 = new TILE(device,'*',new Point( 162, 169),false, HS_WALL, '\x000c');
		TILE tile_43 = new TILE(device,'+',new Point( 183, 169),false, HS_WALL, '\r');
		TILE tile_44 = new TILE(device,',',new Point( 204, 169),false, HS_WALL, '\x000e');
		TILE tile_45 = new TILE(device,'-',new Point( 225, 169),false, HS_WALL, '\x000f');
		TILE tile_46 = new TILE(device,'.',new Point( 246, 169),false, HS_WALL, '\x0010');
		TILE tile_47 = new TILE(device,'/',new Point( 267, 169),false, HS_WALL, '\x0011');
		TILE tile_48 = new TILE(device,'0',new Point( 288, 169),false, HS_WALL, '\x0012');
		TILE tile_49 = new TILE(device,'1',new Point( 120, 190),false, HS_WALL, '\x0013');
		TILE tile_50 = new TILE(device,'2',new Point( 141, 190),false, HS_WALL, '\x0014');
		TILE tile_51 = new TILE(device,'3',new Point( 162, 190),false, HS_WALL, '\x0015');
		TILE tile_52 = new TILE(device,'4',new Point( 183, 190),false, HS_WALL, '\x0016');
		TILE tile_53 = new TILE(device,'5',new Point( 204, 190),false, HS_WALL, '\x0017');
		TILE tile_54 = new TILE(device,'6',new Point( 225, 190),false, HS_WALL, '\x0018');
		TILE tile_55 = new TILE(device,'7',new Point( 246, 190),false, HS_WALL, '\x0019');
		TILE tile_56 = new TILE(device,'8',new Point( 267, 190),false, HS_WALL, '\x001a');
		TILE tile_57 = new TILE(device,'9',new Point( 288, 190),false, HS_WALL, '\x001b');
		TILE tile_58 = new TILE(device,':',new Point( 120, 211),false, HS_WALL, '\x001c');
		TILE tile_59 = new TILE(device,';',new Point( 141, 211),false, HS_WALL, '\x001d');
		TILE tile_60 = new TILE(device,'<',new Point( 162, 211),false, HS_WALL, '\x001e');
		TILE tile_61 = new TILE(device,'=',new Point( 183, 211),false, HS_WALL, '\x001f');
		TILE tile_62 = new TILE(device,'>',new Point( 204, 211),false, HS_WALL, ' ');
		TILE tile_63 = new TILE(device,'?',new Point( 225, 211),false, HS_WALL, '!');
		TILE tile_64 = new TILE(device,'@',new Point( 246, 211),false, HS_WALL, '"');
		TILE tile_65 = new TILE(device,'A',new Point( 267, 211),false, HS_WALL, '#');
		TILE tile_66 = new TILE(device,'B',new Point( 288, 211),false, HS_WALL, '$');
		TILE tile_67 = new TILE(device,'C',new Point( 120, 232),false, HS_WALL, '%');
		TILE tile_68 = new TILE(device,'D',new Point( 141, 232),false, HS_WALL, '&');
		TILE tile_69 = new TILE(device,'E',new Point( 162, 232),false, HS_WALL, '\'');
		TILE tile_70 = new TILE(device,'F',new Point( 183, 232),false, HS_WALL, '(');
		TILE tile_71 = new TILE(device,'G',new Point( 204, 232),false, HS_WALL, ')');
		TILE tile_72 = new TILE(device,'H',new Point( 225, 232),false, HS_WALL, '*');
		TILE tile_73 = new TILE(device,'I',new Point( 246, 232),false, HS_WALL, '+');
		TILE tile_74 = new TILE(device,'J',new Point( 267, 232),false, HS_WALL, ',');
		TILE tile_75 = new TILE(device,'K',new Point( 288, 232),false, HS_WALL, '-');
		TILE tile_76 = new TILE(device,'L',new Point( 120, 253),false, HS_WALL, '.');
		TILE tile_77 = new TILE(device,'M',new Point( 141, 253),false, HS_WALL, '/');
		TILE tile_78 = new TILE(device,'N',new Point( 162, 253),false, HS_WALL, '0');
		TILE tile_79 = new TILE(device,'O',new Point( 183, 253),false, HS_WALL, '1');
		TILE tile_80 = new TILE(device,'P',new Point( 204, 253),false, HS_WALL, '2');
		TILE tile_81 = new TILE(device,'Q',new Point( 225, 253),false, HS_WALL, '3');
		TILE tile_82 = new TILE(device,'R',new Point( 246, 253),false, HS_WALL, '4');
		TILE tile_83 = new TILE(device,'S',new Point( 267, 253),false, HS_WALL, '5');
		TILE tile_84 = new TILE(device,'T',new Point( 288, 253),false, HS_WALL, '6');
		TILE tile_85 = new TILE(device,'U',new Point( 120, 274),false, HS_WALL, '7');
		TILE tile_86 = new TILE(device,'V',new Point( 141, 274),false, HS_WALL, '8');
		TILE tile_87 = new TILE(device,'W',new Point( 162, 274),false, HS_WALL, '9');
		TILE tile_88 = new TILE(device,'X',new Point( 183, 274),false, HS_WALL, ':');
		TILE tile_89 = new TILE(device,'Y',new Point( 204, 274),false, HS_WALL, ';');
		TILE tile_90 = new TILE(device,'Z',new Point( 225, 274),false, HS_WALL, '<');
		TILE tile_91 = new TILE(device,'[',new Point( 246, 274),false, HS_WALL, '=');
		TILE tile_92 = new TILE(device,'\\',new Point( 267, 274),false, HS_WALL, '>');
		TILE tile_93 = new TILE(device,']',new Point( 288, 274),false, HS_WALL, '?');
		TILE tile_94 = new TILE(device,'^',new Point( 120, 295),false, HS_WALL, '@');
		TILE tile_95 = new TILE(device,'_',new Point( 141, 295),false, HS_WALL, 'A');
		TILE tile_96 = new TILE(device,'`',new Point( 162, 295),false, HS_WALL, 'B');
		TILE tile_97 = new TILE(device,'a',new Point( 183, 295),false, HS_WALL, 'C');
		TILE tile_98 = new TILE(device,'b',new Point( 204, 295),false, HS_WALL, 'D');
		TILE tile_99 = new TILE(device,'c',new Point( 225, 295),false, HS_WALL, 'E');
		TILE tile_100 = new TILE(device,'d',new Point( 246, 295),false, HS_WALL, 'F');
		TILE tile_101 = new TILE(device,'e',new Point( 267, 295),false, HS_WALL, 'G');
		TILE tile_102 = new TILE(device,'f',new Point( 288, 295),false, HS_WALL, 'H');
		// Codes 103 to 117 return to the left-hand grid at x 42 and 63, filling cells that no
		// earlier code uses. Code 116 is the only HS_WALL among them.
		TILE tile_103 = new TILE(device,'g',new Point( 63, 126),false, HS_WALKABLE, '\0');
		TILE tile_104 = new TILE(device,'h',new Point( 42, 126),false, HS_WALKABLE, '\0');
		TILE tile_105 = new TILE(device,'i',new Point( 63, 147),false, HS_WALKABLE, '\0');
		TILE tile_106 = new TILE(device,'j',new Point( 42, 147),false, HS_WALKABLE, '\0');
		TILE tile_107 = new TILE(device,'k',new Point( 0, 189),false, HS_WALKABLE, '\0');
		TILE tile_108 = new TILE(device,'l',new Point( 21, 189),false, HS_WALKABLE, '\0');
		TILE tile_109 = new TILE(device,'m',new Point( 0, 210),false, HS_WALKABLE, '\0');
		TILE tile_110 = new TILE(device,'n',new Point( 21, 210),false, HS_WALKABLE, '\0');
		TILE tile_111 = new TILE(device,'o',new Point( 42, 189),false, HS_WALKABLE, '\0');
		TILE tile_112 = new TILE(device,'p',new Point( 63, 189),false, HS_WALKABLE, '\0');
		TILE tile_113 = new TILE(device,'q',new Point( 42, 210),false, HS_WALKABLE, '\0');
		TILE tile_114 = new TILE(device,'r',new Point( 63, 210),false, HS_WALKABLE, '\0');
		TILE tile_115 = new TILE(device,'s',new Point( 21, 168),false, HS_WALKABLE, '\0');
		TILE tile_116 = new TILE(device,'t',new Point( 42, 168),false, HS_WALL, '\0');
		TILE tile_117 = new TILE(device,'u',new Point( 63, 168),false, HS_WALKABLE, '\0');
		// Code 118 cuts its image at (151, 316), off the 21-pixel grid. Codes 162 to 168 use
		// exactly the same rectangle, so all eight tiles are identical wall images, each held as
		// its own separate bitmap.
		TILE tile_118 = new TILE(device,'v',new Point( 151, 316),false, HS_WALL, '\0');
		// Codes 119 to 139 go on down the left columns: 119 to 127 fill rows y 273 to 315, and 128
		// to 139 fill three full rows of four at y 336, 357 and 378.
		TILE tile_119 = new TILE(device,'w',new Point( 42, 273),false, HS_WALKABLE, '\0');
		TILE tile_120 = new TILE(device,'x',new Point( 63, 273),false, HS_WALKABLE, '\0');
		TILE tile_121 = new TILE(device,'y',new Point( 21, 294),false, HS_WALKABLE, '\0');
		TILE tile_122 = new TILE(device,'z',new Point( 42, 294),false, HS_WALKABLE, '\0');
		TILE tile_123 = new TILE(device,'{',new Point( 63, 294),false, HS_WALKABLE, '\0');
		TILE tile_124 = new TILE(device,'|',new Point( 21, 315),false, HS_WALKABLE, '\0');
		TILE tile_125 = new TILE(device,'}',new Point( 0, 315),false, HS_WALKABLE, '\0');
		TILE tile_126 = new TILE(device,'~',new Point( 42, 315),false, HS_WALKABLE, '\0');
		TILE tile_127 = new TILE(device,'\x007f',new Point( 63, 315),false, HS_WALKABLE, '\0');
		TILE tile_128 = new TILE(device,'\x0080',new Point( 0, 336),false, HS_WALKABLE, '\0');
		TILE tile_129 = new TILE(device,'\x0081',new Point( 21, 336),false, HS_WALKABLE, '\0');
		TILE tile_130 = new TILE(device,'\x0082',new Point( 42, 336),false, HS_WALKABLE, '\0');
		TILE tile_131 = new TILE(device,'\x0083',new Point( 63, 336),false, HS_WALKABLE, '\0');
		TILE tile_132 = new TILE(device,'\x0084',new Point( 0, 357),false, HS_WALKABLE, '\0');
		TILE tile_133 = new TILE(device,'\x0085',new Point( 21, 357),false, HS_WALKABLE, '\0');
		TILE tile_134 = new TILE(device,'\x0086',new Point( 42, 357),false, HS_WALKABLE, '\0');
		TILE tile_135 = new TILE(device,'\x0087',new Point( 63, 357),false, HS_WALKABLE, '\0');
		TILE tile_136 = new TILE(device,'\x0088',new Point( 0, 378),false, HS_WALKABLE, '\0');
		TILE tile_137 = new TILE(device,'\x0089',new Point( 21, 378),false, HS_WALKABLE, '\0');
		TILE tile_138 = new TILE(device,'\x008a',new Point( 42, 378),false, HS_WALKABLE, '\0');
		TILE tile_139 = new TILE(device,'\x008b',new Point( 63, 378),false, HS_WALKABLE, '\0');
		// Codes 140 to 154 form a single column at x 84, with y stepping by 21 from 0 to 294,
		// which gives fifteen walkable tiles.
		TILE tile_140 = new TILE(device,'\x008c',new Point( 84, 0),false, HS_WALKABLE, '\0');
		TILE tile_141 = new TILE(device,'\x008d',new Point( 84, 21),false, HS_WALKABLE, '\0');
		TILE tile_142 = new TILE(device,'\x008e',new Point( 84, 42),false, HS_WALKABLE, '\0');
		TILE tile_143 = new TILE(device,'\x008f',new Point( 84, 63),false, HS_WALKABLE, '\0');
		TILE tile_144 = new TILE(device,'\x0090',new Point( 84, 84),false, HS_WALKABLE, '\0');
		TILE tile_145 = new TILE(device,'\x0091',new Point( 84, 105),false, HS_WALKABLE, '\0');
		TILE tile_146 = new TILE(device,'\x0092',new Point( 84, 126),false, HS_WALKABLE, '\0');
		TILE tile_147 = new TILE(device,'\x0093',new Point( 84, 147),false, HS_WALKABLE, '\0');
		TILE tile_148 = new TILE(device,'\x0094',new Point( 84, 168),false, HS_WALKABLE, '\0');
		TILE tile_149 = new TILE(device,'\x0095',new Point( 84, 189),false, HS_WALKABLE, '\0');
		TILE tile_150 = new TILE(device,'\x0096',new Point( 84, 210),false, HS_WALKABLE, '\0');
		TILE tile_151 = new TILE(device,'\x0097',new Point( 84, 231),false, HS_WALKABLE, '\0');
		TILE tile_152 = new TILE(device,'\x0098',new Point( 84, 252),false, HS_WALKABLE, '\0');
		TILE tile_153 = new TILE(device,'\x0099',new Point( 84, 273),false, HS_WALKABLE, '\0');
		TILE tile_154 = new TILE(device,'\x009a',new Point( 84, 294),false, HS_WALKABLE, '\0');
		// Codes 155 to 161 fill x 0 and 21 from y 231 to y 294, all walkable. Code 161 stands
		// alone in the last row, because (21, 294) is already cut for code 121.
		TILE tile_155 = new TILE(device,'\x009b',new Point( 0, 231),false, HS_WALKABLE, '\0');
		TILE tile_156 = new TILE(device,'\x009c',new Point( 21, 231),false, HS_WALKABLE, '\0');
		TILE tile_157 = new TILE(device,'\x009d',new Point( 0, 252),false, HS_WALKABLE, '\0');
		TILE tile_158 = new TILE(device,'\x009e',new Point( 21, 252),false, HS_WALKABLE, '\0');
		TILE tile_159 = new TILE(device,'\x009f',new Point( 0, 273),false, HS_WALKABLE, '\0');
		TILE tile_160 = new TILE(device,'\x00a0',new Point( 21, 273),false, HS_WALKABLE, '\0');
		TILE tile_161 = new TILE(device,'\x00a1',new Point( 0, 294),false, HS_WALKABLE, '\0');
		// A new tile must take code 169 after this line and get a matching Add at the end of the
		// list below, so that the rule of code equal to index still holds.
		TILE tile_162 = new TILE(device,'\x00a2',new Point( 151, 316),false, HS_WALL, '\0');
		TILE tile_163 = new TILE(device,'\x00a3',new Point( 151, 316),false, HS_WALL, '\0');
		TILE tile_164 = new TILE(device,'\x00a4',new Point( 151, 316),false, HS_WALL, '\0');
		TILE tile_165 = new TILE(device,'\x00a5',new Point( 151, 316),false, HS_WALL, '\0');
		TILE tile_166 = new TILE(device,'\x00a6',new Point( 151, 316),false, HS_WALL, '\0');
		TILE tile_167 = new TILE(device,'\x00a7',new Point( 151, 316),false, HS_WALL, '\0');
		TILE tile_168 = new TILE(device,'\x00a8',new Point( 151, 316),false, HS_WALL, '\0');
		// The Adds run in code order from 0 to 168, so ArrayList index n holds the tile with code
		// n. A tile created above but never added would be missing from the list, and an Add
		// placed out of order would shift every later lookup.
		m_AllTileArray.Add(tile_0);
		m_AllTileArray.Add(tile_1);
		m_AllTileArray.Add(tile_2);
		m_AllTileArray.Add(tile_3);
		m_AllTileArray.Add(tile_4);
		m_AllTileArray.Add(tile_5);
		m_AllTileArray.Add(tile_6);
		m_AllTileArray.Add(tile_7);
		m_AllTileArray.Add(tile_8);
		m_AllTileArray.Add(tile_9);
		m_AllTileArray.Add(tile_10);
		m_AllTileArray.Add(tile_11);
		m_AllTileArray.Add(tile_12);
		m_AllTileArray.Add(tile_13);
		m_AllTileArray.Add(tile_14);
		m_AllTileArray.Add(tile_15);
		m_AllTileArray.Add(tile_16);
		m_AllTileArray.Add(tile_17);
		m_AllTileArray.Add(tile_18);
		m_AllTileArray.Add(tile_19);
		m_AllTileArray.Add(tile_20);
		m_AllTileArray.Add(tile_21);
		m_AllTileArray.Add(tile_22);
		m_AllTileArray.Add(tile_23);
		m_AllTileArray.Add(tile_24);
		m_AllTileArray.Add(tile_25);
		m_AllTileArray.Add(tile_26);
		m_AllTileArray.Add(tile_27);
		m_AllTileArray.Add(tile_28);
		m_AllTileArray.Add(tile_29);
		m_AllTileArray.Add(tile_30);
		m_AllTileArray.Add(tile_31);
		m_AllTileArray.Add(tile_32);
		m_AllTileArray.Add(tile_33);
		m_AllTileArray.Add(tile_34);
		m_AllTileArray.Add(tile_35);
		m_AllTileArray.Add(tile_36);
		m_AllTileArray.Add(tile_37);
		m_AllTileArray.Add(tile_38);
		m_AllTileArray.Add(tile_39);
		m_AllTileArray.Add(tile_40);
		m_AllTileArray.Add(tile_41);
		m_AllTileArray.Add(tile_42);
		m_AllTileArray.Add(tile_43);
		m_AllTileArray.Add(tile_44);
		m_AllTileArray.Add(tile_45);
		m_AllTileArray.Add(tile_46);
		m_AllTileArray.Add(tile_47);
		m_AllTileArray.Add(tile_48);
		m_AllTileArray.Add(tile_49);
		m_AllTileArray.Add(tile_50);
		m_AllTileArray.Add(tile_51);
		m_AllTileArray.Add(tile_52);
		m_AllTileArray.Add(tile_53);
		m_AllTileArray.Add(tile_54);
		m_AllTileArray.Add(tile_55);
		m_AllTileArray.Add(tile_56);
		m_AllTileArray.Add(tile_57);
		m_AllTileArray.Add(tile_58);
		m_AllTileArray.Add(tile_59);
		m_AllTileArray.Add(tile_60);
		m_AllTileArray.Add(tile_61);
		m_AllTileArray.Add(tile_62);
		m_AllTileArray.Add(tile_63);
		m_AllTileArray.Add(tile_64);
		m_AllTileArray.Add(tile_65);
		m_AllTileArray.Add(tile_66);
		m_AllTileArray.Add(tile_67);
		m_AllTileArray.Add(tile_68);
		m_AllTileArray.Add(tile_69);
		m_AllTileArray.Add(tile_70);
		m_AllTileArray.Add(tile_71);
		m_AllTileArray.Add(tile_72);
		m_AllTileArray.Add(tile_73);
		m_AllTileArray.Add(tile_74);
		m_AllTileArray.Add(tile_75);
		m_AllTileArray.Add(tile_76);
		m_AllTileArray.Add(tile_77);
		m_AllTileArray.Add(tile_78);
		m_AllTileArray.Add(tile_79);
		m_AllTileArray.Add(tile_80);
		m_AllTileArray.Add(tile_81);
		m_AllTileArray.Add(tile_82);
		m_AllTileArray.Add(tile_83);
		m_AllTileArray.Add(tile_84);
		m_AllTileArray.Add(tile_85);
		m_AllTileArray.Add(tile_86);
		m_AllTileArray.Add(tile_87);
		m_AllTileArray.Add(tile_88);
		m_AllTileArray.Add(tile_89);
		m_AllTileArray.Add(tile_90);
		m_AllTileArray.Add(tile_91);
		m_AllTileArray.Add(tile_92);
		m_AllTileArray.Add(tile_93);
		m_AllTileArray.Add(tile_94);
		m_AllTileArray.Add(tile_95);
		m_AllTileArray.Add(tile_96);
		m_AllTileArray.Add(tile_97);
		m_AllTileArray.Add(tile_98);
		m_AllTileArray.Add(tile_99);
		m_AllTileArray.Add(tile_100);
		m_AllTileArray.Add(tile_101);
		m_AllTileArray.Add(tile_102);
		m_AllTileArray.Add(tile_103);
		m_AllTileArray.Add(tile_104);
		m_AllTileArray.Add(tile_105);
		m_AllTileArray.Add(tile_106);
		m_AllTileArray.Add(tile_107);
		m_AllTileArray.Add(tile_108);
		m_AllTileArray.Add(tile_109);
		m_AllTileArray.Add(tile_110);
		m_AllTileArray.Add(tile_111);
		m_AllTileArray.Add(tile_112);
		m_AllTileArray.Add(tile_113);
		m_AllTileArray.Add(tile_114);
		m_AllTileArray.Add(tile_115);
		m_AllTileArray.Add(tile_116);
		m_AllTileArray.Add(tile_117);
		m_AllTileArray.Add(tile_118);
		m_AllTileArray.Add(tile_119);
		m_AllTileArray.Add(tile_120);
		m_AllTileArray.Add(tile_121);
		m_AllTileArray.Add(tile_122);
		m_AllTileArray.Add(tile_123);
		m_AllTileArray.Add(tile_124);
		m_AllTileArray.Add(tile_125);
		m_AllTileArray.Add(tile_126);
		m_AllTileArray.Add(tile_127);
		m_AllTileArray.Add(tile_128);
		m_AllTileArray.Add(tile_129);
		m_AllTileArray.Add(tile_130);
		m_AllTileArray.Add(tile_131);
		m_AllTileArray.Add(tile_132);
		m_AllTileArray.Add(tile_133);
		m_AllTileArray.Add(tile_134);
		m_AllTileArray.Add(tile_135);
		m_AllTileArray.Add(tile_136);
		m_AllTileArray.Add(tile_137);
		m_AllTileArray.Add(tile_138);
		m_AllTileArray.Add(tile_139);
		m_AllTileArray.Add(tile_140);
		m_AllTileArray.Add(tile_141);
		m_AllTileArray.Add(tile_142);
		m_AllTileArray.Add(tile_143);
		m_AllTileArray.Add(tile_144);
		m_AllTileArray.Add(tile_145);
		m_AllTileArray.Add(tile_146);
		m_AllTileArray.Add(tile_147);
		m_AllTileArray.Add(tile_148);
		m_AllTileArray.Add(tile_149);
		m_AllTileArray.Add(tile_150);
		m_AllTileArray.Add(tile_151);
		m_AllTileArray.Add(tile_152);
		m_AllTileArray.Add(tile_153);
		m_AllTileArray.Add(tile_154);
		m_AllTileArray.Add(tile_155);
		m_AllTileArray.Add(tile_156);
		m_AllTileArray.Add(tile_157);
		m_AllTileArray.Add(tile_158);
		m_AllTileArray.Add(tile_159);
		m_AllTileArray.Add(tile_160);
		m_AllTileArray.Add(tile_161);
		m_AllTileArray.Add(tile_162);
		m_AllTileArray.Add(tile_163);
		m_AllTileArray.Add(tile_164);
		m_AllTileArray.Add(tile_165);
		m_AllTileArray.Add(tile_166);
		m_AllTileArray.Add(tile_167);
		// After this line Count is 169, so the valid indices are 0 to 168; a map character of 169
		// or above has no matching entry.
		m_AllTileArray.Add(tile_168);
	}

	// IMPORTANT: IMAGE CODES: These codes indicate the type of certain images or states
	// (such as: a hotspot image or a monster party)

	public const char HS_WALL = '\x0000';
	/// <summary>
	/// The values run from 0 to 14 with no gaps and no repeats, so each code stands for exactly one
	/// kind. The constructor above assigns only HS_WALL, HS_WALKABLE and HS_WHITEWALL to tiles.
	/// </summary>
	public const char HS_WALKABLE = '\x0001';
	public const char HS_MONSTERPARTY_SCOUT = '\x0002';
	public const char HS_MONSTERPARTY_NOSCOUT = '\x0003';
	public const char HS_WHITEWALL = '\x0004';
	public const char HS_HELIX = '\x0005';
	public const char HS_HAVEN = '\x0006';
	public const char HS_LAGOS = '\x0007';
	public const char HS_LATONGA = '\x0008';
	public const char HS_KROVIA = '\x0009';
	public const char HS_NOTRELIEU = '\x000a';
	public const char HS_STONEHOLD = '\x000b';
	public const char HS_EDGE_OF_MAP = '\x000c';
	public const char HS_CABING_OR_HOTSPOT = '\x000d';
	public const char HS_DEMO_BOUNDARY = '\x000e';

}

/// <summary>
/// A single tile from the world map
/// </summary>
public class TILE
{
	/// <summary>
	/// The tile's own code; for the tiles that GlobalTiles builds, it equals the tile's index in
	/// m_AllTileArray.
	/// </summary>
	public char m_CharValue;
	/// <summary>
	/// A second character copied unchanged from the constructor argument; GlobalTiles passes '\0'
	/// here except for codes 31 through 102.
	/// </summary>
	public char m_NPC_ID;
	/// <summary>
	/// The top-left corner, in pixels, of this tile's cell in GlobalBitmaps.WORLD_TILES; together
	/// with the fixed 20 by 20 size it defines m_SourceRect.
	/// </summary>
	public  Point m_PointValue;
	/// <summary>
	/// A separate 20 by 20 bitmap holding this tile's cut of the sheet; any transparency is applied
	/// to this copy alone.
	/// </summary>
	public  Bitmap m_TileImage;
	/// <summary>
	/// This is always m_PointValue with a size of 20 by 20. For example, the corner (21, 42) covers
	/// x 21 to 40 and y 42 to 61 inclusive.
	/// </summary>
	public  Rectangle m_SourceRect;
	/// <summary>
	/// One of the GlobalTiles HS_ codes, copied unchanged from the HotSpot argument.
	/// </summary>
	public  char m_CharHotSpotValue;

	/// <summary>
	/// The fields are set from the arguments first, and the image is cut afterwards. The Clone call
	/// reads GlobalBitmaps.WORLD_TILES, so that sheet must be loaded before any TILE is
	/// constructed, and the 20 by 20 rectangle at PointValue must lie inside it.
	/// </summary>
	public TILE(Microsoft.DirectX.Direct3D.Device device, char CharValue,Point PointValue, bool bTransparent, char HotSpot,char NPC_ID)
	{
		m_NPC_ID= NPC_ID;
		m_CharValue = CharValue;
		m_CharHotSpotValue = HotSpot;
		m_PointValue = PointValue;
		//create the image
		Rectangle sourceRect =new Rectangle(m_PointValue, new Size(20,20));
		m_SourceRect = sourceRect;

		// Each tile owns a separate bitmap cut in GlobalBitmaps.g_pf, so making one tile
		// transparent leaves the sheet and the other tiles unchanged.
		m_TileImage = GlobalBitmaps.WORLD_TILES.Clone(sourceRect, GlobalBitmaps.g_pf);

		// Only pixels that exactly match Color.Black become transparent; near-black pixels stay
		// opaque.
		if(bTransparent)
			 m_TileImage.MakeTransparent(System.Drawing.Color.Black);

	}
}

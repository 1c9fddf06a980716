/// <summary>
/// Combat terrain, the values of Globals.CombatTerrainType (5 is a cabin or hot spot). Step
/// sounds use the lower-case names, obstacle placement the upper-case ones.
/// </summary>
enum TerrainType
{
	grass = 0,
	road = 1,
	tree = 2,
	swamp = 3,
	desert = 4,

	FOREST = 0,
	PLAINS = 1,
	WOODLANDS = 2,
	MARSH = 3,
	DESERT = 4,
	OCEAN = 5
}

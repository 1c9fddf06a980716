/// <summary>
/// Combat step directions; the same numbers as Globals.Direction.WALK_DIR_*.
/// </summary>
enum Directions
{
	up = 1,
	down = 2,
	left = 3,
	right = 4
}

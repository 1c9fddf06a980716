/// <summary>
/// What a combat step runs into, as DetectCollision returns it; the values match CombatCollision.
/// </summary>
enum HandleCollisions
{
	NO_COLLISION = 0,
	HIT_WALL = 1,
	HIT_ENEMY = 2,
	HIT_FRIENDLY = 3
}

/// <summary>
/// The collisions PerformAction acts on; the values match HandleCollisions (walls and obstacles
/// both come back as collideObstical).
/// </summary>
enum CombatCollision
{
	collideNone = 0,
	collideObstical = 1,
	collideMonster = 2
}

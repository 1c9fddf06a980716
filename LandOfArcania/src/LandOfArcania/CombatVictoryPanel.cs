namespace LandOfArcania
{
	/// <summary>
	/// The scrolling panel the victory and combat-start windows put their item tiles on.
	/// </summary>
	public class CombatVictoryPanel : System.Windows.Forms.Panel
	{
	}
}

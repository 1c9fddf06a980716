using System.Drawing;

/// <summary>
/// A tree, bush or stone on the battlefield. m_Name is the key Globals looks it up by; a 50x50
/// size is a large obstacle, anything else takes a 25x25 cell.
/// </summary>
class CombatObstacle
{
	public string m_Name;
	public Point m_LocOnCombat;
	public Size m_Size;
	public Point m_ImageLoc;
}

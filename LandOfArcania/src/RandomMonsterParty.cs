/*
 * Plain data holder for a monster party; the constructor sets ID to -1, Gold and Food to zero, and
 * each list to a new empty ArrayList.
 */
using System.Collections;
using System.Drawing.Imaging;
using Microsoft.DirectX ;
using Microsoft.DirectX.Direct3D ;

class RandomMonsterParty
{
	public RandomMonsterParty()
	{
		ID= -1;
		m_numOfMonsters= new ArrayList();
		m_MonsterName= new ArrayList();
		Gold= 0;
		Food= 0;
		WeaponList= new ArrayList();
		ArmorList= new ArrayList();
	}
	public int ID ;
	public ArrayList m_numOfMonsters;
	public ArrayList m_MonsterName ;
	public int Gold ;
	public int Food ;
	public ArrayList WeaponList ;
	public ArrayList ArmorList ;
}

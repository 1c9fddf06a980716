/*
 * Holds the state of one monster group: its map position, step count, chase, scout and dead flags,
 * its members, and the food, gold, items, weapons and armor it carries. The constructor sets a
 * placeholder name, zero steps and false flags. The lists are created where the fields are
 * declared, so they are never null on a new party.
 */
using System.Resources;
using System.Collections;


using System.Drawing;
using System.Drawing.Imaging;

using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using System.Windows.Forms;


using Microsoft.DirectX.AudioVideoPlayback;
using Microsoft.DirectX.DirectSound;

public class MonsterParty
{
    public int m_NumOfSteps;
    public bool m_bGiveChase;
    private string m_MonsterPartyName;
    /// <summary>
    /// Public, and also exposed through p_IsScout; both reach the same field.
    /// </summary>
    public bool m_IsScout;
    private bool m_IsDead;
    public Point m_MonsterPartyPos;
    public ArrayList MonstersInMonsterParty = new ArrayList();

    public int m_Treasure_Food;
    public int m_Treasure_Gold;
    public ArrayList m_Treasure_Items = new ArrayList();
    public ArrayList m_Treasure_Weapons = new ArrayList();
    public ArrayList m_Treasure_Armor = new ArrayList();

    public MonsterParty()
    {
        m_NumOfSteps = 0;
        m_bGiveChase = false;
        m_MonsterPartyName = "No MonsterParty Name";
        m_IsDead = false;
        m_IsScout = false;
        // A default Point is (0,0).
        m_MonsterPartyPos = new Point();

    }

    public string p_MonsterPartyName
    {
        get { return this.m_MonsterPartyName; }
        set { this.m_MonsterPartyName = value; }
    }

    public bool p_IsScout
    {
        get { return this.m_IsScout; }
        set { this.m_IsScout = value; }
    }

    public bool p_IsDead
    {
        get { return this.m_IsDead; }
        set { this.m_IsDead = value; }
    }

}

/*
 * Keeps a weapon list and an armor list for one owner, plus an encumbrance total that is only
 * stored. Adding and dropping items never changes that total. Drops match by name, and Clone
 * copies the total but shares both lists with the original.
 */
using System.Collections;

class Inventory
{
    /// <summary>
    /// Set only through the property or by Clone; no method here computes it from the items.
    /// </summary>
    private int m_TotalEncumberance;
    public int p_TotalEncumberance
    {
        get { return this.m_TotalEncumberance; }
        set { this.m_TotalEncumberance = value; }
    }


    /// <summary>
    /// Untyped lists: the drop and print methods cast each entry, so storing any other type makes
    /// them throw InvalidCastException.
    /// </summary>
    public ArrayList m_MainWeaponInventory = new ArrayList();
    public ArrayList m_MainArmorInventory = new ArrayList();

    public void AddWeaponToWeaponInventory(Weapon AnWeapon)
    {
        m_MainWeaponInventory.Add(AnWeapon);
    }
    public void DropWeaponFromWeaponInventory(string AWeaponName)
    {
        // Scans from the end, so only the most recently added weapon with that name is removed.
        // With no match, nothing happens.
        for (int i = m_MainWeaponInventory.Count - 1; i >= 0; i--)
        {
            if (((Weapon)m_MainWeaponInventory[i]).p_WeaponName == AWeaponName)
            {
                m_MainWeaponInventory.RemoveAt(i);
                return;
            }
        }
    }
    public void AddArmorToArmorInventory(Armor AnArmor)
    {
        m_MainArmorInventory.Add(AnArmor);
    }
    public void DropArmorFromArmorInventory(string AnArmorName)
    {
        // Same rule as weapons: only the last armor with that name is removed, and a missing name
        // does nothing.
        for (int i = m_MainArmorInventory.Count - 1; i >= 0; i--)
        {
            if (((Armor)m_MainArmorInventory[i]).p_ArmorName == AnArmorName)
            {
                m_MainArmorInventory.RemoveAt(i);
                return;
            }
        }
    }
    public void PrintInventory()
    {
        InitializeGame.Log("Printing Inventory...");

        foreach (Weapon Weapon in this.m_MainWeaponInventory)
        {
            InitializeGame.Log("Weapon: " + Weapon.p_WeaponName);
        }

        foreach (Armor Armor in this.m_MainArmorInventory)
        {
            InitializeGame.Log("Armor: " + Armor.p_ArmorName);
        }
    }
    public Inventory Clone()
    {
        Inventory inventory = new Inventory();
        inventory.m_TotalEncumberance = this.m_TotalEncumberance;
        // The lists are shared, not copied, so adding or dropping items in the clone also changes
        // the original.
        inventory.m_MainWeaponInventory = this.m_MainWeaponInventory;
        inventory.m_MainArmorInventory = this.m_MainArmorInventory;

        return inventory;
    }

}

/// <summary>
/// Holds one merchant entry: its name, whether it is a weapon, and its price, with a placeholder
/// name and price -1 by default.
/// </summary>
class MerchantItem
{
    public string m_Name;
    public bool m_IsWeapon;
    public int m_Price;

    public MerchantItem()
    {
        m_Name = "No Merchant Item";
        m_IsWeapon = false;
        m_Price = -1;
    }
}

/// <summary>
/// Describes one quest: its number, title, description, experience value and rewards. An empty item
/// name or a zero amount means no reward of that kind.
/// </summary>
internal class Quest
{
    public Quest()
    {
        m_QuestNumber = 0;
        m_Title = "No Title";
        m_Description = "No Description";
        m_Value = 0;
        ArmorName = "";
        WeaponName = "";
    }
    public int m_QuestNumber;
    public string m_Title;
    public string m_Description;
    public int m_Value;
    public string ArmorName;
    public string WeaponName;
    public int AmountFood;
    public int AmountGold;
}

/*
 * Holds one NPC's text, flags, portrait and town positions, and three ArrayLists for quest links,
 * keyword records and merchant stock. The constructor fills in placeholder text and empty lists,
 * and Clone copies each field into a new instance.
 */
using System.Collections;
using System.Drawing;

public class NPC_INFO
{
    /// <summary>
    /// Indexes into a keyword record [keyword, response1, response2, (int)quest, (bool)last]:
    /// the first three from the start, QUEST and LAST_RESPONSE counted back from the record's end.
    /// </summary>
    public enum QARec
    {
        KEYWORD = 0,
        RESPONSE1 = 1,
        RESPONSE2 = 2,
        /// <summary>
        /// QUEST has the same value as RESPONSE2 (2), and LAST_RESPONSE has the same value as
        /// RESPONSE1 (1), so a value cannot be mapped back to one name. In a five-element record,
        /// counting back gives index 5 - 2 = 3 for QUEST and 5 - 1 = 4 for LAST_RESPONSE.
        /// </summary>
        QUEST = 2,
        LAST_RESPONSE = 1
    }

    public NPC_INFO()
    {
        m_CharID = (char)0;
        m_isMerchant = false;
        m_isHealer = false;
        m_PortLoc = new Point();
        m_Name = "No Name";
        m_InternalName = "No Internal Name";
        m_Desc1 = "No Desc1";
        m_Desc2 = "No Desc2";
        m_Job1 = "No Job1";
        m_Job2 = "No Job2";
        m_LocInTown = new Point();
        m_QuestInfluenced = new ArrayList();
        m_QuestionAnswers = new ArrayList();
        m_MerchantItems = new ArrayList();
    }

    /// <summary>
    /// The copy is shallow: the Points are copied by value, but the three ArrayLists are shared, so
    /// adding to the clone's lists also changes the original's.
    /// </summary>
    public NPC_INFO Clone()
    {
        NPC_INFO Clone = new NPC_INFO();
        Clone.m_isMerchant = m_isMerchant;
        Clone.m_isHealer = m_isHealer;
        Clone.m_PortLoc = m_PortLoc;
        Clone.m_CharID = m_CharID;
        Clone.m_Desc1 = m_Desc1;
        Clone.m_Desc2 = m_Desc2;
        Clone.m_Job1 = m_Job1;
        Clone.m_Job2 = m_Job2;
        Clone.m_LocInTown = m_LocInTown;
        Clone.m_Name = m_Name;
        Clone.m_InternalName = m_InternalName;
        Clone.m_QuestInfluenced = m_QuestInfluenced;
        Clone.m_QuestionAnswers = m_QuestionAnswers;
        Clone.m_MerchantItems = m_MerchantItems;
        return Clone;
    }
    public string m_Name;
    public string m_InternalName;
    public char m_CharID;
    public string m_Desc1;
    public string m_Desc2;
    public string m_Job1;
    public string m_Job2;
    public bool m_isMerchant;
    public bool m_isHealer;
    public Point m_PortLoc;
    public Point m_LocInTown;
    public ArrayList m_QuestInfluenced;
    public ArrayList m_QuestionAnswers;
    public ArrayList m_MerchantItems;
}

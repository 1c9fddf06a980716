/*
 * Pairs a town name with an ArrayList of the NPCs placed there.
 */
using System.Collections;

public class NPC_Town
{
    public NPC_Town()
    {
        m_TownName = "Unknown Town.";
        m_NPC_InTown = new ArrayList();
    }
    public string m_TownName;
    public ArrayList m_NPC_InTown;
}

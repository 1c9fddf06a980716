/*
 * Holds the party's shared state: four characters, map position, elapsed minutes, food and gold
 * that never go below zero, completed quests, spells and one-shot dialog flags. CompletedQuest
 * checks IsQuestCompleted and records the quest. It then gives experience to every member and
 * hands out food, gold and item rewards.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

internal class PartyOfCharacters
{
    public bool m_bGaveFirstWanderingDesertWarning = false;
    public bool m_bGaveSecondWanderingDesertWarning = false;
    public int m_NumOfStepsInWanderingDesert = 0;
    public bool m_bGaveFirstTimeDialog = false;
    public bool m_bGaveMonsterPartyWarning = false;
    public bool m_bGaveEnterTownFirstTime = false;
    public bool m_bGaveFirstCharacterDeathWarning = false;
    public bool m_bGaveFirstWarningforHelix = false;
    public bool m_bGaveFirstLevelUpDialog = false;

    /// <summary>
    /// A new party starts at map point (128, 557) with 28 food, 56 gold and four default
    /// characters. The fields are written directly, so the zero clamp in p_PartyFood and
    /// p_PartyGold does not apply here.
    /// </summary>
    public PartyOfCharacters()
    {
        m_TimeMinutes = 0;
        m_PartyPosition = new Point();
        m_PartyPosition.X = 128;
        m_PartyPosition.Y = 557;
        m_PartyFood = 28;
        m_PartyGold = 56;
        this.CharacterParty.Add(new Character());
        this.CharacterParty.Add(new Character());
        this.CharacterParty.Add(new Character());
        this.CharacterParty.Add(new Character());
    }
    public void CompletedQuest(int QuestNumber)
    {
        // Zero stands for no quest, so nothing is recorded or granted.
        if (QuestNumber == 0) return;
        // A quest already in m_QuestsCompleted is refused before any reward is given, so calling
        // this twice cannot pay twice.
        if (IsQuestCompleted(QuestNumber))
        {
            InitializeGame.Log("***Error: You have already completed this quest!");
            return;
        }

        InitializeGame.Log("Party of Characters: You have completed quest: " + QuestNumber.ToString());

        if (QuestNumber == 34)
        {
            //every character gets +5 cataclysmic range...
            foreach (BaseCharacter c in this.CharacterParty)
            {
                c.m_CataclysmicRangeBonus += 5;
            }
        }

        SoundEffects.PlaySoundFromFile(WorldMap.SndDevice, "Sound/QuestAccomplished.wav");
        Quest QuestCompleted = Globals.ReturnQuestFromInt(QuestNumber);
        this.m_QuestsCompleted.Add(QuestCompleted);

        // Each member gets the full quest value, not a share: a quest worth 100 gives each of four
        // members 100.
        int QuestExperience = Globals.ReturnQuestFromInt(QuestNumber).m_Value;
        foreach (Character nextCharacter in this.CharacterParty)
        {
            nextCharacter.p_Experience += QuestExperience;
        }

        // Food and gold go to the party stored at index 0 of Globals.g_CharacterParty. They pass
        // through the property setters, so the totals stay at zero or above.
        if (QuestCompleted.AmountFood != 0)
        {
            InitializeGame.Log("Food recieved!");
            ((PartyOfCharacters)Globals.g_CharacterParty[0]).p_PartyFood += QuestCompleted.AmountFood;
        }
        if (QuestCompleted.AmountGold != 0)
        {
            InitializeGame.Log("Gold recieved!");
            ((PartyOfCharacters)Globals.g_CharacterParty[0]).p_PartyGold += QuestCompleted.AmountGold;
        }
        //Update Inventory...
        if (!QuestCompleted.WeaponName.Equals(""))
        {
            // An empty WeaponName, which is the Quest default, means no weapon. A named weapon
            // goes to the first character of that same global party, and armor below works the
            // same way.
            InitializeGame.Log("Weapon recieved!");
            Weapon ToAdd = Globals.ReturnWeaponFromString(QuestCompleted.WeaponName);
            ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).CurrentInventory.AddWeaponToWeaponInventory(ToAdd);
        }
        if (!QuestCompleted.ArmorName.Equals(""))
        {
            InitializeGame.Log("Armor recieved!");
            Armor ToAdd = Globals.ReturnArmorFromString(QuestCompleted.ArmorName);
            ((Character)((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty[0]).CurrentInventory.AddArmorToArmorInventory(ToAdd);
        }
    }

    public int m_TimeMinutes;
    public Point m_PartyPosition;
    /// <summary>
    /// The 4 is only the starting capacity, not a limit on party size.
    /// </summary>
    public ArrayList CharacterParty = new ArrayList(4);
    public ArrayList m_QuestsCompleted = new ArrayList();
    public ArrayList CurrentSpells = new ArrayList();
    public ArrayList m_CabinsAndHotSpotsCompleted = new ArrayList();

    private int m_PartyFood;
    public int p_PartyFood
    {
        get
        {
            return m_PartyFood;
        }
        set
        {
            // Any zero or negative value stores 0: with 3 food, taking away 5 leaves 0 rather than
            // -2.
            if (value <= 0)
            {
                m_PartyFood = 0;

            }
            else
            {
                m_PartyFood = value;
            }
        }
    }

    private int m_PartyGold;
    public int p_PartyGold
    {
        get
        {
            return m_PartyGold;
        }
        set
        {
            if (value <= 0)
            {
                m_PartyGold = 0;

            }
            else
            {
                m_PartyGold = value;
            }
        }
    }

    public bool m_FarSightOn = false;
    public int m_FarSightExpiration = 0;

    public void CheckForLevelUp()
    {
        foreach (Character c in this.CharacterParty)
        {
            c.CheckForLevelUp();
        }
    }
    public bool IsQuestCompleted(int QuestID)
    {
        // Scans the whole list without stopping early; an empty list gives false.
        bool QuestFound = false;
        foreach (Quest QuestCompleted in this.m_QuestsCompleted)
        {
            if (QuestCompleted.m_QuestNumber == QuestID)
            {
                QuestFound = true;
            }
        }
        return QuestFound;
    }

    public bool m_bSextant;
    public bool m_bPermaFrostFoodBag;

}

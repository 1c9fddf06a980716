class CabinAndHotSpot
	{

	public const int CABIN = 0;
	public const int HOTSPOT = 1;
	public const int WAGON = 2;
	public const int ROADSIGN = 3;
	public static int BumpedIntoID;

	public int m_ID;
	public System.Drawing.Point m_LocOnWorldMap;
	public string m_Description;
	public int m_TYPE;
	public bool m_IsCompleted;
	// The fight this place holds ("" for none), whether it is an ambush, and the quest the win
	// completes (-1 for none).
	public string m_MonsterPartyName;
	public bool m_IsAmbush;
	public int m_QuestNumber;

	public static bool g_CabinHotSpotCombat;
	public static string g_CabinHotSpotMonsterName;
	public static bool g_CabinHotSpotIsAmbush;
	public static int g_QuestNumberCompletedAfterCombat;
	public static bool g_StepOnCabin;

	public CabinAndHotSpot()
		{
		this.m_ID = -1;
		this.m_Description = "No Hotspot description.";
		this.m_TYPE = CABIN;
		this.m_LocOnWorldMap = new System.Drawing.Point();
		this.m_IsCompleted = false;
		this.m_MonsterPartyName = "";
		this.m_IsAmbush = false;
		this.m_QuestNumber = -1;
		}

	public CabinAndHotSpot Clone()
		{
		CabinAndHotSpot ReturnValue = new CabinAndHotSpot();
		ReturnValue.m_ID = this.m_ID;
		ReturnValue.m_Description = this.m_Description;
		ReturnValue.m_TYPE = this.m_TYPE;
		ReturnValue.m_LocOnWorldMap = this.m_LocOnWorldMap;
		ReturnValue.m_IsCompleted = this.m_IsCompleted;
		ReturnValue.m_MonsterPartyName = this.m_MonsterPartyName;
		ReturnValue.m_IsAmbush = this.m_IsAmbush;
		ReturnValue.m_QuestNumber = this.m_QuestNumber;
		return ReturnValue;
		}

	/// <summary>
	/// The party bumped into this place. A WAGON (drawn as a town) is the tunnel: returns 1 and
	/// the caller enters Krovia. Otherwise returns 0 and the party steps on (g_StepOnCabin); the
	/// first visit shows the description, marks the place completed and, if its monster party
	/// still lives, sets up that fight, after which the party steps on once the loot is taken.
	/// </summary>
	public int ExecuteCabinOrHotSpot(int ID)
		{
		if(m_TYPE == WAGON)
			return 1;

		if(!m_IsCompleted)
			{
			LandOfArcania.PopUp popUp = new LandOfArcania.PopUp(m_Description, "Discovery", false);
			popUp.ShowDialog();
			m_IsCompleted = true;
			((PartyOfCharacters)Globals.g_CharacterParty[0]).m_CabinsAndHotSpotsCompleted.Add(m_ID);

			if(m_MonsterPartyName != "" && !Globals.ReturnMonsterPartyToFightFromName(m_MonsterPartyName).p_IsDead)
				InitCabinHotSpotCombat(m_MonsterPartyName, m_IsAmbush, m_QuestNumber);
			}

		g_StepOnCabin = true;
		return 0;
		}

	/// <summary>
	/// Call this function to make cabin/hs trigger a combat.
	/// </summary>
	/// <param name="MonsterName">Pass in the monster name.</param>
	public static void InitCabinHotSpotCombat(string MonsterName, bool IsAmbush, int QuestCompletedAfterCombat)
		{
		// Combat from a cabin or hotspot always uses terrain type 5.
		Globals.CombatTerrainType = 5;
		g_CabinHotSpotCombat = true;
		g_CabinHotSpotMonsterName = MonsterName;
		g_CabinHotSpotIsAmbush = IsAmbush;
		// The quest number is left as is by DeInit, so the next call must set it again.
		g_QuestNumberCompletedAfterCombat = QuestCompletedAfterCombat;
		}

	/// <summary>
	/// Clears the pending combat; the placeholder name shows when no monster is named.
	/// </summary>
	public static void DeInitCabinHotSpotCombat()
		{
		g_CabinHotSpotCombat = false;
		g_CabinHotSpotMonsterName = "unknown monster party";
		g_CabinHotSpotIsAmbush = false;
		}
	}

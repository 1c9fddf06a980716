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

	public static bool g_CabinHotSpotCombat;
	public static string g_CabinHotSpotMonsterName;
	public static bool g_CabinHotSpotIsAmbush;
	public static int g_QuestNumberCompletedAfterCombat;
	public static bool g_StepOnCabin;

	public CabinAndHotSpot()
		{
		this.m_ID = -1;
		this.m_Description = "No Hotspot description.";
		this.m_TYPE = 0;
		this.m_LocOnWorldMap = new System.Drawing.Point();
		this.m_IsCompleted = false;
		}

	public CabinAndHotSpot Clone()
		{
		CabinAndHotSpot ReturnValue = new CabinAndHotSpot();
		ReturnValue.m_ID = this.m_ID;
		ReturnValue.m_Description = this.m_Description;
		ReturnValue.m_TYPE = this.m_TYPE;
		ReturnValue.m_LocOnWorldMap = this.m_LocOnWorldMap;
		ReturnValue.m_IsCompleted = this.m_IsCompleted;
		return ReturnValue;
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

using System.Collections;
using System.Drawing;

/// <summary>
/// A party member. The four stats are stored one lower than shown (a shown Strength of 10 is
/// stored as 9); setting one recomputes the stats derived from it.
/// </summary>
class Character : BaseCharacter
{
	/// <summary>
	/// Experience needed to reach each level: m_LevelTable[n - 1] is level n. Each level passed
	/// gives one level-up point.
	/// </summary>
	public static readonly int[] m_LevelTable = { 0, 100, 250, 450, 700, 1000, 1400, 1900, 2500, 3200,
		4000, 5000, 6200, 7600, 9200, 11000, 13000, 15500, 18500, 22000 };

	// Words for a shown value, by band: up to 5, 8, 12, 15, 17, and above.
	static readonly string[] m_StrWords = { "Feeble", "Weak", "Average", "Strong", "Mighty", "Herculean" };
	static readonly string[] m_DexWords = { "Clumsy", "Awkward", "Average", "Nimble", "Agile", "Lightning Quick" };
	static readonly string[] m_IntWords = { "Dim", "Slow", "Average", "Clever", "Brilliant", "Genius" };
	static readonly string[] m_EndWords = { "Frail", "Sickly", "Average", "Hardy", "Robust", "Indomitable" };

	private int m_Strength;
	private int m_Dexterity;
	private int m_Intelligence;
	private int m_Endurance;

	private int m_CharacterPortraitLocationX;
	private int m_CharacterPortraitLocationY;

	private int m_Level;
	private int m_Experience;
	private int m_LevelUpPoints;
	private int m_HuntingSkill;

	/// <summary>
	/// Party slot 0..3, always the index in CharacterParty.
	/// </summary>
	public int m_Identifier;
	/// <summary>
	/// Portrait chosen at creation: 0 male, 1 female.
	/// </summary>
	public int m_MainCharPort;
	/// <summary>
	/// Experience at the start of the current level; a death sets p_Experience back to it.
	/// </summary>
	public int m_BaseExperiencePoints;
	/// <summary>
	/// 0 sleep, 1 hunt, 2 keep watch.
	/// </summary>
	public int m_LastCampOption;

	public Inventory CurrentInventory;

	public Character()
	{
		m_SoundGotHit = new ArrayList();
		m_SoundDead = new ArrayList();
		m_SoundStep = new ArrayList();
		m_SoundRandom = new ArrayList();
		ActiveWeapon = new Weapon();
		ActiveArmor = new Armor();
		CurrentInventory = new Inventory();
		m_Level = 1;
	}

public int p_Strength
	{
	get{ return m_Strength;}
	set{ m_Strength = value; UpdateDerivedStats();}
	}

public int p_Dexterity
	{
	get{ return m_Dexterity;}
	set{ m_Dexterity = value; UpdateDerivedStats();}
	}

public int p_Intelligence
	{
	get{ return m_Intelligence;}
	set{ m_Intelligence = value; UpdateDerivedStats();}
	}

public int p_Endurance
	{
	get{ return m_Endurance;}
	set{ m_Endurance = value; UpdateDerivedStats();}
	}

	/// <summary>
	/// From the shown values: 3 hit points per endurance, 2 magic points per intelligence,
	/// damage +1 per 5 strength, fighting skill dexterity/2 + strength/4, defense skill and speed
	/// dexterity/2.
	/// </summary>
	private void UpdateDerivedStats()
	{
		int str = m_Strength + 1;
		int dex = m_Dexterity + 1;

		p_MaxHitPoints = 3 * (m_Endurance + 1);
		p_MaxMagicPoints = 2 * (m_Intelligence + 1);
		p_StrDamageModifier = str / 5;
		p_FightingSkill = dex / 2 + str / 4;
		p_DefenseSkill = dex / 2;
		m_Speed = dex / 2;
	}

	/// <summary>
	/// 0..5 for a stored stat value; the column of its picture in CHARACTER_STATS and the index
	/// of its words.
	/// </summary>
	private static int StatBand(int stored)
	{
		int shown = stored + 1;
		if(shown <= 5) return 0;
		if(shown <= 8) return 1;
		if(shown <= 12) return 2;
		if(shown <= 15) return 3;
		if(shown <= 17) return 4;
		return 5;
	}

	// CHARACTER_STATS holds 50x50 pictures, one row per stat (strength, dexterity, intelligence,
	// endurance) and one column per band.
public Point p_StrImageLocation
	{
	get{ return new Point(StatBand(m_Strength) * 50, 0);}
	}

public Point p_DexImageLocation
	{
	get{ return new Point(StatBand(m_Dexterity) * 50, 50);}
	}

public Point p_IntImageLocation
	{
	get{ return new Point(StatBand(m_Intelligence) * 50, 100);}
	}

public Point p_EndImageLocation
	{
	get{ return new Point(StatBand(m_Endurance) * 50, 150);}
	}

public string p_StrEquivalence
	{
	get{ return m_StrWords[StatBand(m_Strength)];}
	}

public string p_DexEquivalence
	{
	get{ return m_DexWords[StatBand(m_Dexterity)];}
	}

public string p_IntEquivalence
	{
	get{ return m_IntWords[StatBand(m_Intelligence)];}
	}

public string p_EndEquivalence
	{
	get{ return m_EndWords[StatBand(m_Endurance)];}
	}

	/// <summary>
	/// Top-left of the 66x66 map portrait in CHARACTER_PORTRAITS; the combat one is 67 lower.
	/// </summary>
public int p_CharacterPortraitLocationX
	{
	get{ return m_CharacterPortraitLocationX;}
	set{ m_CharacterPortraitLocationX = value;}
	}

public int p_CharacterPortraitLocationY
	{
	get{ return m_CharacterPortraitLocationY;}
	set{ m_CharacterPortraitLocationY = value;}
	}

public int p_Level
	{
	get{ return m_Level;}
	set{ m_Level = value;}
	}

public int p_Experience
	{
	get{ return m_Experience;}
	set{ m_Experience = value;}
	}

public int p_LevelUpPoints
	{
	get{ return m_LevelUpPoints;}
	set{ m_LevelUpPoints = value;}
	}

	/// <summary>
	/// Percent added to each hunt.
	/// </summary>
public int p_HuntingSkill
	{
	get{ return m_HuntingSkill;}
	set{ m_HuntingSkill = value;}
	}

	/// <summary>
	/// Where the combat screen writes the moves left: beside the active-character arrow of this
	/// party slot.
	/// </summary>
public Point p_LocOfMovementsLeft
	{
	get{ return new Point(664, 150 + 96 * m_Identifier);}
	}

	/// <summary>
	/// Passes every level the experience reaches; called on each map step, so it does nothing
	/// when no level is passed.
	/// </summary>
	public void CheckForLevelUp()
	{
		while(m_Level < m_LevelTable.Length && m_Experience >= m_LevelTable[m_Level])
		{
			m_Level++;
			m_LevelUpPoints++;
			m_BaseExperiencePoints = m_LevelTable[m_Level - 1];
			InitializeGame.Log(p_Name + " reached level " + m_Level.ToString());
		}
	}

	/// <summary>
	/// Combat steps per turn: 2, plus 1 per 4 shown dexterity.
	/// </summary>
	public int CalculateNumOfMovements()
	{
		return 2 + (m_Dexterity + 1) / 4;
	}

	/// <summary>
	/// Pays the spell's cost and applies it; false when the caster is dead or short of magic
	/// points. Missile spells (effect type 2) take effect when WorldMap's missile lands.
	/// </summary>
	public bool CastSpell(int SpellID, BaseCharacter target)
	{
		if(p_IsDead)
			return false;

		int cost = MagicSpell.ReturnSpellCost(SpellID);
		if(p_CurrentMagicPoints < cost)
		{
			InitializeGame.Log(p_Name + " has too few magic points for spell " + SpellID.ToString());
			return false;
		}
		p_CurrentMagicPoints = p_CurrentMagicPoints - cost;

		MagicSpell spell = Globals.ReturnMagicSpell(int.Parse(SpellID.ToString()[0].ToString()),
													int.Parse(SpellID.ToString()[1].ToString()));
		if(spell.effectType != 2)
			MagicSpell.CastSpell(SpellID, target);

		return true;
	}
}

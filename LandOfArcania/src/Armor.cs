/// <summary>
/// Describes one piece of armor: its name, description, weight, value, defense modifier, per-type
/// damage absorption percentages, slot flags and image position. The parameterless constructor
/// gives a no-armor default with zero absorption that counts as main armor.
/// BaseCharacter.RecieveBlow reads the absorption percentages, where 100 removes that type of
/// damage, 0 leaves it whole and negative values increase it. Setting p_IsShield or p_IsHelmet to
/// true also clears the main-armor flag, while setting either to false leaves that flag alone.
/// Clone copies every field directly and bypasses those setters.
/// </summary>
class Armor
	{
	private string m_ArmorName;
	private string m_ArmorDescription;
	private int m_Encumberance;
	private int m_Value;
	private int m_ArmorDefenseSkillModifier;
	/// <summary>
	/// A percent of the matching damage type that is absorbed. While the wearer is blessed,
	/// RecieveBlow adds 15 to it, so 20 becomes 35 and a 10-point pierce hit drops to 6.5.
	/// </summary>
	private float m_PercentPierceAbsorbtion;
	private float m_PercentBluntAbsorbtion;
	private float m_PercentSlashAbsorbtion;
	/// <summary>
	/// True for body armor. Only the shield and helmet setters change it besides p_IsMainArmor
	/// itself.
	/// </summary>
	private bool m_IsMainArmor;
	private bool m_IsShield;
	private bool m_IsHelmet;
	private int m_ArmorImagePosX;
	private int m_ArmorImagePosY;

	public Armor()
		{
		this.m_ArmorImagePosX = 11 * 24;
		this.m_ArmorImagePosY = 0;
		this.m_ArmorName = "No Armor";
		this.m_ArmorDescription = "No Description";
		this.m_Encumberance = 0;
		this.m_Value = 0;
		this.m_ArmorDefenseSkillModifier = 0;
		this.m_PercentPierceAbsorbtion = 0.0f;
		this.m_PercentBluntAbsorbtion = 0.0f;
		this.m_PercentSlashAbsorbtion = 0.0f;
		this.m_IsMainArmor = true;
		this.m_IsShield = false;
		this.m_IsHelmet = false;
		}

	public int p_ArmorImagePosX
		{
		get{ return this.m_ArmorImagePosX; }
		set{ this.m_ArmorImagePosX = value; }
		}

	public int p_ArmorImagePosY
		{
		get{ return this.m_ArmorImagePosY; }
		set{ this.m_ArmorImagePosY = value; }
		}
	
	public string p_ArmorName
		{
		get{ return this.m_ArmorName; }
		set{ this.m_ArmorName = value; }
		}

	public int p_Encumberance
		{
		get{ return this.m_Encumberance; }
		set{ this.m_Encumberance = value; }
		}

	public int p_Value
		{
		get{ return this.m_Value; }
		set{ this.m_Value = value; }
		}

	public int p_ArmorDefenseSkillModifier
		{
		get{ return this.m_ArmorDefenseSkillModifier; }
		set{ this.m_ArmorDefenseSkillModifier = value; }
		}

	public float p_PercentPierceAbsorbtion
		{
		get{ return this.m_PercentPierceAbsorbtion; }
		set{ this.m_PercentPierceAbsorbtion = value; }
		}

	public float p_PercentBluntAbsorbtion
		{
		get{ return this.m_PercentBluntAbsorbtion; }
		set{ this.m_PercentBluntAbsorbtion = value; }
		}

	public float p_PercentSlashAbsorbtion
		{
		get{ return this.m_PercentSlashAbsorbtion; }
		set{ this.m_PercentSlashAbsorbtion = value; }
		}

	public bool p_IsMainArmor
		{
		get{ return this.m_IsMainArmor; }
		set{ this.m_IsMainArmor = value; }
		}

	public bool p_IsShield
		{
		get{ return this.m_IsShield; }
		set
			{
			this.m_IsShield = value;
			// A piece flagged as a shield cannot stay main armor. Clearing the flag does not
			// restore m_IsMainArmor, so set p_IsMainArmor back if that is wanted.
			if(value)this.m_IsMainArmor = false;
			}
		}

	public bool p_IsHelmet
		{
		get{ return this.m_IsHelmet; }
		set
			{
			this.m_IsHelmet = value;
			if(value)this.m_IsMainArmor = false;
			}
		}

	public string p_ArmorDescription
		{
		get{ return this.m_ArmorDescription; }
		set{ this.m_ArmorDescription = value; }
		}

	/// <summary>
	/// The copy shares no mutable state with the original, since every field is a value type or a
	/// string. The flags are copied as stored rather than recomputed by the setters.
	/// </summary>
	public Armor Clone()
		{
		Armor ReturnValue = new Armor();
		ReturnValue.m_ArmorImagePosX = this.m_ArmorImagePosX;
		ReturnValue.m_ArmorImagePosY = this.m_ArmorImagePosY;
		ReturnValue.m_ArmorName = this.m_ArmorName;
		ReturnValue.m_ArmorDescription = this.m_ArmorDescription;
		ReturnValue.m_Encumberance = this.m_Encumberance;
		ReturnValue.m_Value = this.m_Value;
		ReturnValue.m_ArmorDefenseSkillModifier = this.m_ArmorDefenseSkillModifier;
		ReturnValue.m_PercentPierceAbsorbtion = this.m_PercentPierceAbsorbtion;
		ReturnValue.m_PercentBluntAbsorbtion = this.m_PercentBluntAbsorbtion;
		ReturnValue.m_PercentSlashAbsorbtion = this.m_PercentSlashAbsorbtion;
		ReturnValue.m_IsShield = this.m_IsShield;
		ReturnValue.m_IsMainArmor = this.m_IsMainArmor;
		ReturnValue.m_IsHelmet = this.m_IsHelmet;
		return ReturnValue;
		}
	}

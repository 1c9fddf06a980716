/*
 * Holds a combatant's stats, equipment and sounds, and runs one melee exchange. AttackAction
 * compares a roll with a to-hit number, DeliverBlow on the attacker builds a Damage object, and
 * RecieveBlow on the target applies armor and blessing before passing the result to
 * ModifyHitPoints. Damage travels as negative numbers, so adding it lowers hit points. Property
 * setters clamp hit points, magic points, movement count and fighting position, and
 * ModifyHitPoints relies on those clamps. Nested IComparer classes order characters by hit points,
 * maximum magic points or computed speed.
 */
using System.Resources;
using System.Collections;
using System.Drawing;

class BaseCharacter
{
	/// <summary>
	/// Ordering key for SortBySpeed. This class only reads it, and Clone does not copy it.
	/// </summary>
	public int m_CalculateSpeed;

	/// <summary>
	/// Widens the cataclysmic window in AttackAction: with a bonus of 2, any roll of 5 or less is
	/// cataclysmic.
	/// </summary>
	public int m_CataclysmicRangeBonus;

	private string m_Name;
	private string m_Description;

	public int m_ExperienceValueWorth;
	private int m_FightingSkill;
	private int m_DefenseSkill;
	private int m_AccuracyModifier;
	private int m_StrDamageModifier;
	private double m_CurrentHitPoints;
	private double m_MaxHitPoints;
	private double m_CurrentMagicPoints;
	private double m_MaxMagicPoints;
	private bool m_IsDead;
	private string m_HealthState;
	private int m_NumOfMovements;

	/// <summary>
	/// While true, RecieveBlow adds 15 points to each armor absorption percentage on normal hits.
	/// Clone copies neither this field nor m_RoundBlessExpire.
	/// </summary>
	public bool m_IsBlessed;
	public int m_RoundBlessExpire;

	public System.Drawing.Point m_AnimationStartPoint;

	/// <summary>
	/// Clone gives the copy these same list instances, so adding a sound to one character's list
	/// changes both characters.
	/// </summary>
	public ArrayList m_SoundGotHit;
	public ArrayList m_SoundDead;
	public ArrayList m_SoundStep;
	public ArrayList m_SoundRandom;
	
	private Point m_FightingPosition;

	public Weapon ActiveWeapon;
	public Armor ActiveArmor;

	public int m_Speed;
	public bool m_IsMonster;
	public int m_AI_Type;

	public char m_MissileTargetID;

	/// <summary>
	/// The values AttackAction returns.
	/// </summary>
	public enum HIT_RESULT
	{
		HIT_MISS = -1,
		HIT_DAMAGE = 0,
		HIT_CATACLYSMIC = 1
	}


public int p_FightingPosX
	{
	get {return m_FightingPosition.X;}
	set
		{
		// Positions must be multiples of 25. A value such as 130 is logged as off by 5, and the
		// old position is kept.
		if(value % 25 == 0)
			{
			m_FightingPosition.X = value;
			}
		else
			{
			InitializeGame.Log("ERROR: " + value + " not divisible by 25. Off by " + value%25);
			}
		}
	}

public int p_FightingPosY
	{
	get {return m_FightingPosition.Y;}
	set
		{
		// Follows the same 25-step rule as p_FightingPosX.
		if(value % 25 == 0)
			{
			m_FightingPosition.Y = value;
			}
		else
			{
			InitializeGame.Log("ERROR: " + value + " not divisible by 25. Off by " + value%25);
			}
	}
}



public string p_Name
	{
	get{ return m_Name;}
	set{ m_Name = value;}
	}

public string p_Description
	{
	get{ return m_Description;}
	set{ m_Description = value;}
	}

public int p_FightingSkill
	{
	get{ return m_FightingSkill;}
	set{ m_FightingSkill = value;}
	}
	
public int p_AccuracyModifier
	{
	get{ return m_AccuracyModifier;}
	set{ m_AccuracyModifier = value;}
	}

public int p_StrDamageModifier
	{
	get{ return m_StrDamageModifier;}
	set{ m_StrDamageModifier = value;}
	}

public int p_DefenseSkill
	{
	get{ return m_DefenseSkill;}
	set{ m_DefenseSkill = value;}
	}

public double p_CurrentHitPoints
	{
	get{ return m_CurrentHitPoints; }
	set
		{
		// Hit points never go below -15, so setting -20 stores -15.
		if(value < -15)
			{
			m_CurrentHitPoints = -15;
			}
		else
			{
			m_CurrentHitPoints = value;
			}
		// A maximum of 0 means there is no cap yet, so p_MaxHitPoints must be set before this for
		// the cap to apply. With a maximum of 40, setting 50 stores 40.
		if(value > m_MaxHitPoints && m_MaxHitPoints != 0)
			{
			m_CurrentHitPoints = m_MaxHitPoints;
			}
		}
	}

public double p_MaxHitPoints
	{
	get{ return m_MaxHitPoints;}
	set{ m_MaxHitPoints = value;}
	}

public double p_CurrentMagicPoints
	{
	get
		{
		// The getter clamps and logs on its own, which covers a maximum that was lowered after the
		// current value was set.
		if(m_CurrentMagicPoints > m_MaxMagicPoints)
			{
			InitializeGame.Log("***Warning: Current Magic points > Max Magic Points!");
			m_CurrentMagicPoints = m_MaxMagicPoints;
			}
		return m_CurrentMagicPoints;
		}
	set
		{
		// Negative input stores 0, or stores the maximum when the maximum is itself negative.
		// Input above the maximum stores the maximum.
		if(value < 0 && this.m_MaxMagicPoints < 0)
			{
			m_CurrentMagicPoints = m_MaxMagicPoints;
			}
		else if(value < 0)
			{
			m_CurrentMagicPoints = 0;
			}
		else
			{
			m_CurrentMagicPoints = value;
			}

		if(value > m_MaxMagicPoints)
			{
			m_CurrentMagicPoints = m_MaxMagicPoints;
			}

		if(m_CurrentMagicPoints > m_MaxMagicPoints)
			{
			InitializeGame.Log("***Warning: Current Magic points > Max Magic Points!");
			m_CurrentMagicPoints = m_MaxMagicPoints;
			}

		}
	}

public double p_MaxMagicPoints
	{
	get{ return m_MaxMagicPoints;}
	set{ m_MaxMagicPoints = value;}
	}

public bool p_IsDead
	{
	get{ return m_IsDead;}
	set{ m_IsDead = value;}
	}

public string p_HealthState
	{
	get{ return m_HealthState;}
	set{ m_HealthState = value;}
	}

public int p_NumOfMovements
	{
	get{ return m_NumOfMovements;}
	set
		{
		// The movement count is at least 1: 0 or any negative value stores 1.
		if(value <= 0)
			{
			m_NumOfMovements = 1;
			}
		else
			{
			m_NumOfMovements = value;
			}
		}
	}

	/// <summary>
	/// Fields are copied directly, bypassing the setters. Weapon, armor and sound lists are shared
	/// with the copy rather than duplicated. m_IsDead, m_IsBlessed, m_RoundBlessExpire,
	/// m_CalculateSpeed and m_MissileTargetID keep their default values in the copy.
	/// </summary>
	public BaseCharacter Clone()
		{
		BaseCharacter ReturnValue = new BaseCharacter();


ReturnValue.m_CataclysmicRangeBonus = this.m_CataclysmicRangeBonus;

ReturnValue.m_AnimationStartPoint = this.m_AnimationStartPoint;

ReturnValue.m_Name = this.m_Name;
ReturnValue.m_Description = this.m_Description;
ReturnValue.m_FightingSkill = this.m_FightingSkill;
ReturnValue.m_AccuracyModifier = this.m_AccuracyModifier;
ReturnValue.m_DefenseSkill = this.m_DefenseSkill;
ReturnValue.m_StrDamageModifier = this.m_StrDamageModifier;
ReturnValue.m_CurrentHitPoints = this.m_CurrentHitPoints;
ReturnValue.m_MaxHitPoints = this.m_MaxHitPoints;
ReturnValue.m_CurrentMagicPoints = this.m_CurrentMagicPoints;
ReturnValue.m_MaxMagicPoints = this.m_MaxMagicPoints;
ReturnValue.m_HealthState = this.m_HealthState;
ReturnValue.m_NumOfMovements = this.m_NumOfMovements;
ReturnValue.m_FightingPosition = this.m_FightingPosition;

ReturnValue.ActiveWeapon = ActiveWeapon;
ReturnValue.ActiveArmor = ActiveArmor;

ReturnValue.m_Speed = this.m_Speed;

ReturnValue.m_IsMonster = this.m_IsMonster;
ReturnValue.m_AI_Type = this.m_AI_Type;

ReturnValue.m_ExperienceValueWorth = this.m_ExperienceValueWorth;

ReturnValue.m_SoundDead = this.m_SoundDead;
ReturnValue.m_SoundGotHit = this.m_SoundGotHit;
ReturnValue.m_SoundRandom = this.m_SoundRandom;
ReturnValue.m_SoundStep = this.m_SoundStep;

return ReturnValue;
}

		public int AttackAction(double Roll, ref BaseCharacter enemy)
			{
			// Each point of fighting skill above the enemy's defense adds 2 to the target. For
			// example, skill 5 against defense 3 gives (2*2)+30 = 34.
			int ToHit = ((p_FightingSkill - enemy.p_DefenseSkill)*2) + 30;

			InitializeGame.Log("::You need a " + ToHit.ToString() + " to hit");
			InitializeGame.Log("::Your Fighting Skill: " + p_FightingSkill.ToString());
			InitializeGame.Log("::Enemy Defense Skill: " + enemy.p_DefenseSkill.ToString());
			// Cataclysm is tested first, so a roll at or below 3 plus the bonus never becomes an
			// ordinary hit. A normal hit needs a roll above 3 and at most ToHit, and every other
			// roll misses.
			if(Roll <= 3 + this.m_CataclysmicRangeBonus)
				{
				InitializeGame.Log("::You Catastrophically Hit!!!");
				return (int)HIT_RESULT.HIT_CATACLYSMIC; //catastrophic
				}
			else if( Roll <= ToHit && Roll > 3)
				{
				InitializeGame.Log("::You Hit!");
				return (int)HIT_RESULT.HIT_DAMAGE; //normal hit
				}
			else
				{
				InitializeGame.Log("::You Missed!");
				return (int)HIT_RESULT.HIT_MISS; //miss
				}
			}

		/// <summary>
		/// Builds the damage ActiveWeapon deals as negative values, which RecieveBlow then adds to
		/// the target's hit points. ActiveWeapon must be set before this is called.
		/// </summary>
		public Damage DeliverBlow(bool IsCataclysmic)
			{
			Globals global_utils = new Globals();
		
			double TotalDamage = 0;

			Damage ReturnObject = new Damage();

			//Catastrphic
			if(IsCataclysmic)
				{
				// A cataclysm deals the highest total the dice can show, plus both modifiers, all
				// as pierce damage. For example, 2 dice of 6 sides with weapon modifier 1 and
				// strength modifier 2 give -(12+1+2) = -15.
				TotalDamage = -1*((ActiveWeapon.p_NumOfDice * ActiveWeapon.p_NumOfSides) + ActiveWeapon.p_DamageModifier + p_StrDamageModifier);

				ReturnObject.m_IsCataclysmic = true;
				ReturnObject.m_PierceDamage = TotalDamage;
					InitializeGame.Log("::Delivering: " + TotalDamage.ToString());
				}
			else
				{
					// The rolled total is split by the weapon's pierce, slash and blunt
					// percentages: -10 with 60 pierce and 40 slash gives -6 pierce and -4 slash.
					TotalDamage = -1 * global_utils.RollDice(ActiveWeapon.p_NumOfDice, ActiveWeapon.p_NumOfSides, ActiveWeapon.p_DamageModifier + p_StrDamageModifier);
					InitializeGame.Log("::Initially Delivering: " + TotalDamage.ToString());
					ReturnObject.m_IsCataclysmic = false;
					ReturnObject.m_PierceDamage = TotalDamage * (0.01 * ActiveWeapon.p_PierceDamage);
					ReturnObject.m_SlashDamage =  TotalDamage * (0.01 * ActiveWeapon.p_SlashDamage);
					ReturnObject.m_BluntDamamge = TotalDamage * (0.01 * ActiveWeapon.p_BluntDamage);

						//add magic bonus
						ReturnObject.m_FireDamage    = (-1 * (double)ActiveWeapon.p_FireDamageBonus);
						ReturnObject.m_ElectricalDamage = (-1 * (double)ActiveWeapon.p_ElectricalDamageBonus);
						ReturnObject.m_ColdDamage   = (-1 * (double)ActiveWeapon.p_ColdDamageBonus);

					// Fire, electrical and cold bonuses are flat amounts added beside the split,
					// not scaled by it. FinalDamage is computed only for the log.
					double FinalDamage = ReturnObject.m_PierceDamage + ReturnObject.m_SlashDamage + ReturnObject.m_BluntDamamge + ReturnObject.m_FireDamage + ReturnObject.m_ElectricalDamage + ReturnObject.m_ColdDamage;
					InitializeGame.Log("::Finally Delivering after Weapon Spectrum: " + FinalDamage.ToString());
				}

			return ReturnObject;



			}

		/// <summary>
		/// Applies a Damage object to this character and returns the hit-point change, which is
		/// negative for harm. ActiveArmor must be set before this is called.
		/// </summary>
		public double RecieveBlow(Damage DamageObject)
			{
			double pierceDamage;
			double slashDamage;
			double bluntDamage;
			double TotalDamage = 0;
			
			TotalDamage =	DamageObject.m_PierceDamage + DamageObject.m_SlashDamage + DamageObject.m_BluntDamamge;
			TotalDamage = TotalDamage + DamageObject.m_FireDamage + DamageObject.m_ElectricalDamage + DamageObject.m_ColdDamage;
			InitializeGame.Log("::Recieving Total Damage: " + TotalDamage.ToString());


			// Cataclysmic damage skips armor entirely and reaches ModifyHitPoints exactly as
			// delivered.
			if(DamageObject.m_IsCataclysmic)
				{
				if(m_IsBlessed)
					{
					TotalDamage = TotalDamage * 1.00;
					InitializeGame.Log("::You are Blessed!: " + TotalDamage.ToString());
					}
				InitializeGame.Log("::Modifying hitpoints by: " + TotalDamage.ToString());
				ModifyHitPoints(TotalDamage);
				return TotalDamage;	
			
				}
			else
				{
						
				//armor absorption: 100 no damage, zero no absorption, -100 is double damage
				if(m_IsBlessed)
					{
					// Blessing adds 15 to each absorption percentage. For example, -10 pierce
					// against 20 percent absorption becomes -6.5 instead of -8.
					pierceDamage = DamageObject.m_PierceDamage * (1-((ActiveArmor.p_PercentPierceAbsorbtion + 15)/100));
					slashDamage = DamageObject.m_SlashDamage * (1-((ActiveArmor.p_PercentSlashAbsorbtion + 15)/100));
					bluntDamage = DamageObject.m_BluntDamamge * (1-((ActiveArmor.p_PercentBluntAbsorbtion + 15)/100));
					TotalDamage = pierceDamage + slashDamage + bluntDamage;
					}
				else
					{

					//armor
					pierceDamage = DamageObject.m_PierceDamage * (1-(ActiveArmor.p_PercentPierceAbsorbtion/100));
					slashDamage = DamageObject.m_SlashDamage * (1-(ActiveArmor.p_PercentSlashAbsorbtion/100));
					bluntDamage = DamageObject.m_BluntDamamge * (1-(ActiveArmor.p_PercentBluntAbsorbtion/100));
					TotalDamage = pierceDamage + slashDamage + bluntDamage;
					}
					// Elemental damage is added after absorption, so armor never reduces it.
					TotalDamage = TotalDamage + DamageObject.m_FireDamage + DamageObject.m_ElectricalDamage + DamageObject.m_ColdDamage;
					InitializeGame.Log("::Total Damage after absorbtion: " + TotalDamage.ToString());

				InitializeGame.Log("::Modifying hitpoints by: " + TotalDamage.ToString());
				ModifyHitPoints(TotalDamage);
				return TotalDamage;	
				}
			}

		public void ModifyHitPoints(double AmountToModifyBy)
			{
			// Going through p_CurrentHitPoints applies its -15 floor and its maximum cap.
			p_CurrentHitPoints = p_CurrentHitPoints + AmountToModifyBy;
			// Zero hit points counts as dead. Non-monsters are cast to Character to reset their
			// experience to m_BaseExperiencePoints, so a non-monster that is not a Character makes
			// the cast throw InvalidCastException.
			if(p_CurrentHitPoints <= 0)
				{
				InitializeGame.Log("Character is dead!!!!!");
				m_IsDead = true;
				m_HealthState = "Dead";
				if(!m_IsMonster)
					{
					((Character)this).p_Experience = ((Character)this).m_BaseExperiencePoints;
					}
				}
			}


		/// <summary>
		/// Descending by Current Hit Points, so the strongest goes first.
		/// </summary>
		public class SortByStrongest : IComparer
			{
			/// <summary>
			/// Elements must be BaseCharacter, or the casts throw. Equal hit points compare as 0.
			/// </summary>
			int IComparer.Compare(object x, object y)
				{

				if( ((BaseCharacter)x).p_CurrentHitPoints > ( (BaseCharacter)y).p_CurrentHitPoints)
					return -1;

				if(((BaseCharacter)x).p_CurrentHitPoints < ( (BaseCharacter)y).p_CurrentHitPoints)
				return 1;

				return 0;
				}
		}
		public class SortByMagical : IComparer
			{
			/// <summary>
			/// Orders by maximum magic points, not current ones.
			/// </summary>
			int IComparer.Compare(object x, object y)
				{
				
				if( ((BaseCharacter)x).m_MaxMagicPoints > ( (BaseCharacter)y).m_MaxMagicPoints)
					return -1; // higher value goes first

				if(((BaseCharacter)x).m_MaxMagicPoints < ( (BaseCharacter)y).m_MaxMagicPoints)
					return 1; // higher value goes last

				return 0;
				}
			}

		/// <summary>
		/// Sorts BaseCharacter by Current Hit Points
		/// </summary>
		public class SortByWeakest : IComparer
			{
			/// <summary>
			/// Sorts ascending, so the lowest current hit points come first. It reads the field
			/// directly, which holds the same value the getter returns.
			/// </summary>
			int IComparer.Compare(object x, object y)
				{
				if( ((BaseCharacter)x).m_CurrentHitPoints > ( (BaseCharacter)y).m_CurrentHitPoints)
					return 1;

				if(((BaseCharacter)x).m_CurrentHitPoints < ( (BaseCharacter)y).m_CurrentHitPoints)
					return -1;

				return 0;
				}
			}

		public class SortBySpeed : IComparer
			{
			/// <summary>
			/// Sorts ascending by m_CalculateSpeed, so the lowest value comes first.
			/// </summary>
			int IComparer.Compare(object x, object y)
				{
				if( ((BaseCharacter)x).m_CalculateSpeed > ( (BaseCharacter)y).m_CalculateSpeed)
					return 1;

				if(((BaseCharacter)x).m_CalculateSpeed < ( (BaseCharacter)y).m_CalculateSpeed)
					return -1;

				return 0;
				}
			}

	}

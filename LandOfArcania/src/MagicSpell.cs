/*
 * Holds the data for one spell and applies spell effects by two-digit ID. CastSpell splits the ID
 * into its tens and units digits, looks the spell up through Globals.ReturnMagicSpell, then
 * switches on the whole ID to a private effect method. Each effect method rolls dice from the
 * shared Globals.rng, logs the result, and either passes a signed amount to ModifyHitPoints or
 * changes bless, death, health or food fields directly. Party-wide effects treat the first entry
 * of Globals.g_CharacterParty as the party. ReturnSpellCost uses the same digit lookup to price a
 * spell, and SortByLowest orders spell objects by a level-and-ID key.
 */
using System;
using System.Collections.Generic;

using System.Drawing;

class MagicSpell
{
	/// <summary>
	/// cost and costRandom set the price range in ReturnSpellCost, while level together with ID
	/// forms the SortByLowest key.
	/// </summary>
	public int effectType, level, cost, costRandom;
	public string name, soundFile;
	public bool worldMapOnly, combatOnly;
    public int ID;
    public string description;
    public Point m_ImagePos;
    public string m_MissileResource;


    /// <summary>
    /// The defaults of -1 give an unfilled spell the sort key -1*10 + -1 = -11, so it sorts before
    /// any spell whose level and ID are zero or more.
    /// </summary>
    public MagicSpell()
    {
        m_ImagePos = new Point();
        name = "unknown spell";
        level = -1;
        ID = -1;
    }

    /// <summary>
    /// The first two decimal digits of SpellID select the spell; 23 means group 2, spell 3. IDs
    /// below 10 throw when the second digit is read.
    /// </summary>
    static public int ReturnSpellCost(int SpellID)
    {
        //used for Merchant spell cost determination

        MagicSpell ASpell = Globals.ReturnMagicSpell(int.Parse(SpellID.ToString()[0].ToString()),
                                                     int.Parse(SpellID.ToString()[1].ToString()));
        // Random.Next is exclusive at its bound, so adding one makes the price range cost to cost
        // plus costRandom inclusive.
        return ASpell.cost + Globals.rng.Next(ASpell.costRandom + 1);
    }

    /// <summary>
    /// IDs are two digits, tens giving the group and units the spell; unlisted IDs are only logged.
    /// Damage spells pass a negative amount to ModifyHitPoints, healing a positive one.
    /// </summary>
    static public void CastSpell(int SpellID, BaseCharacter targetChar)
    {
        // The lookup runs for every ID before the switch, so an ID that the lookup cannot resolve
        // fails here even when the switch would only log it.
        MagicSpell CastedSpell  = Globals.ReturnMagicSpell(int.Parse(SpellID.ToString()[0].ToString()),
                                                            int.Parse(SpellID.ToString()[1].ToString()));
        // The switch matches the whole ID, not its digits, so 23 reaches CastMajorZap whatever
        // group and slot the lookup used. Any value without a case falls to default and is logged
        // with its number.
        switch (SpellID)
        {
            case 11:
                CastMinorHeal(targetChar);
                break;
            case 12:
                CastFireBolt(targetChar);
                break;
            case 13:
            CastZap(targetChar);
            break;
            case 14:
            // ID 14 has a case, but it only writes a fixed error message, so the lookup above
            // still has to succeed before this message appears.
            InitializeGame.Log("***Error: Unknown Spell: 14");
            break;
            case 15:
            // targetChar is ignored here, because the food goes to the party as a whole.
            CastCreateFood();
            break;
            case 21:
            CastMajorHeal(targetChar);
            break;
            case 22:
            CastFireBlast(targetChar);
            break;
            case 23:
            CastMajorZap(targetChar);
            break;
            case 24:
            CastPierce(targetChar);
            break;
            case 25:
            CastSnowBlast(targetChar);
            break;
            case 31:
            CastBless(targetChar);
            break;
            // Vanishings not defined in TA!
            case 32:
            // ID 32 returns with no effect and writes nothing to the log, unlike 14 and 42, which
            // do log.
            break;
            case 33:
            CastStaticBolt(targetChar);
            break;
            case 34:
            CastDartSpray(targetChar);
            break;
            case 35:
            CastMultiZap(targetChar);
            break;
            case 41:
            // targetChar is ignored here as well: every living party member is healed instead.
            CastPartyHeal();
            break;
            case 42:
            InitializeGame.Log("***Error: Unknown Spell: 42");
            break;
            case 43:
            CastPartyBless();
            break;
            case 44:
            CastResurrect(targetChar);
            break;
            case 45:
            CastFanFlame(targetChar);
            break;
            case 51:
            CastBolderToss(targetChar);
            break;
            case 52:
            CastGiantTridentToss(targetChar);
            break;
            case 53:
            CastLiquidHeliumBall(targetChar);
            break;
            case 54:
            CastLightningBolt(targetChar);
            break;
            case 55:
            CastLavaBlast(targetChar);
            break;
            default:
            InitializeGame.Log("***Error in MagicSpell.cs: Unknown Spell: " +  SpellID.ToString());
            break;
        }
    }

    private static void CastMinorHeal(BaseCharacter targetPC)
    {
        // Four rolls of 1 to 4 give a heal of 4 to 16.
        int f1 = Globals.rng.Next(4) + 1;
        int f2 = Globals.rng.Next(4) + 1;
        int f3 = Globals.rng.Next(4) + 1;
        int f4 = Globals.rng.Next(4) + 1;
        int total = f1 + f2 + f3 + f4;
        InitializeGame.Log("Casting MinorHeal on: " + targetPC.p_Name + " for: " + total.ToString() + " hitpoints.");
        targetPC.ModifyHitPoints(total);
    }
    /// <summary>
    /// Two rolls of 1 to 6 give 2 to 12, negated to -2 to -12 before ModifyHitPoints. CastZap and
    /// CastFireBlast use the same range.
    /// </summary>
    private static void CastFireBolt(BaseCharacter targetPC)
    {
        int f1 = Globals.rng.Next(6) + 1;
        int f2 = Globals.rng.Next(6) + 1;
        int total = f1 + f2;
        total *= -1;
        InitializeGame.Log("CastFireBolt on: " + targetPC.p_Name + " for: " + total.ToString() + " hitpoints.");
        targetPC.ModifyHitPoints(total);
    }
    private static void CastZap(BaseCharacter targetPC)
    {
        int f1 = Globals.rng.Next(6) + 1;
        int f2 = Globals.rng.Next(6) + 1;
        int total = f1 + f2;
        total *= -1;
        InitializeGame.Log("CastZap on: " + targetPC.p_Name + " for: " + total.ToString() + " hitpoints.");
        targetPC.ModifyHitPoints(total);
    }
    /// <summary>
    /// Two rolls of 1 to 6 add 2 to 12 to p_PartyFood. The cast throws InvalidCastException if the
    /// first party entry is not a PartyOfCharacters.
    /// </summary>
    private static void CastCreateFood()
    {
        int f1 = Globals.rng.Next(6) + 1;
        int f2 = Globals.rng.Next(6) + 1;
        int total = f1 + f2;
        InitializeGame.Log("Casting Create Food for: " + total.ToString() + " food.");
        ((PartyOfCharacters)Globals.g_CharacterParty[0]).p_PartyFood += total;
    }
    /// <summary>
    /// Six rolls of 1 to 4 heal 6 to 24. CastPartyHeal calls this method once per living member, so
    /// each member gets its own roll.
    /// </summary>
    private static void CastMajorHeal(BaseCharacter targetPC)
    {
        int f1 = Globals.rng.Next(4) + 1;
        int f2 = Globals.rng.Next(4) + 1;
        int f3 = Globals.rng.Next(4) + 1;
        int f4 = Globals.rng.Next(4) + 1;
        int f5 = Globals.rng.Next(4) + 1;
        int f6 = Globals.rng.Next(4) + 1;
        int total = f1 + f2 + f3 + f4 + f5 + f6;
        InitializeGame.Log("Casting CastMajorHeal on: " + targetPC.p_Name + " for: " + total.ToString() + " hitpoints.");
        targetPC.ModifyHitPoints(total);
    }
    private static void CastFireBlast(BaseCharacter targetPC)
    {
        int f1 = Globals.rng.Next(6) + 1;
        int f2 = Globals.rng.Next(6) + 1;
        int total = f1 + f2;
        total *= -1;
        InitializeGame.Log("CastFireBlast on: " + targetPC.p_Name + " for: " + total.ToString() + " hitpoints.");
        targetPC.ModifyHitPoints(total);
    }
    /// <summary>
    /// Three rolls of 1 to 6 give 3 to 18 damage. CastPierce and CastSnowBlast share this range.
    /// </summary>
    private static void CastMajorZap(BaseCharacter targetPC)
    {
        int f1 = Globals.rng.Next(6) + 1;
        int f2 = Globals.rng.Next(6) + 1;
        int f3 = Globals.rng.Next(6) + 1;
        int total = f1 + f2 + f3;
        total *= -1;
        InitializeGame.Log("CastMajorZap on: " + targetPC.p_Name + " for: " + total.ToString() + " hitpoints.");
        targetPC.ModifyHitPoints(total);
    }
    private static void CastPierce(BaseCharacter targetPC)
    {
        int f1 = Globals.rng.Next(6) + 1;
        int f2 = Globals.rng.Next(6) + 1;
        int f3 = Globals.rng.Next(6) + 1;
        int total = f1 + f2 + f3;
        total *= -1;
        InitializeGame.Log("CastPierce on: " + targetPC.p_Name + " for: " + total.ToString() + " hitpoints.");
        targetPC.ModifyHitPoints(total);
    }
    private static void CastSnowBlast(BaseCharacter targetPC)
    {
        int f1 = Globals.rng.Next(6) + 1;
        int f2 = Globals.rng.Next(6) + 1;
        int f3 = Globals.rng.Next(6) + 1;
        int total = f1 + f2 + f3;
        total *= -1;
        InitializeGame.Log("CastSnowBlast on: " + targetPC.p_Name + " for: " + total.ToString() + " hitpoints.");
        targetPC.ModifyHitPoints(total);
    }
    private static void CastBless(BaseCharacter targetPC)
    {
        // Blessing lasts 2 to 4 rounds past the current round number, checked against
        // m_RoundBlessExpire.
        int f1 = Globals.rng.Next(2) + 1;
        int f2 = Globals.rng.Next(2) + 1;
        targetPC.m_IsBlessed = true;
        // At round 10 the expiry becomes 12 to 14. Casting again on a blessed target overwrites
        // the expiry with a new roll instead of adding to it, so the blessing can get shorter.
        targetPC.m_RoundBlessExpire = (WorldMap.m_RoundNumber + f1 + f2);
    }
    //Vanishing, not defined in the TA
    private static void CastStaticBolt(BaseCharacter targetPC)
    {
        int f1 = Globals.rng.Next(4) + 1;
        int f2 = Globals.rng.Next(4) + 1;
        int f3 = Globals.rng.Next(4) + 1;
        int f4 = Globals.rng.Next(4) + 1;
        int f5 = Globals.rng.Next(4) + 1;
        int f6 = Globals.rng.Next(4) + 1;
        // Six rolls of 1 to 4 plus 2 give 8 to 26 damage, negated before it is applied.
        int total = f1 + f2 + f3 + f4 + f5 + f6 + 2;
        total *= -1;
        InitializeGame.Log("CastStaticBolt on: " + targetPC.p_Name + " for: " + total.ToString() + " hitpoints.");
        targetPC.ModifyHitPoints(total);
    }
    /// <summary>
    /// Two rolls of 1 to 20 give 2 to 40 damage, the widest spread of any spell here.
    /// </summary>
    private static void CastDartSpray(BaseCharacter targetPC)
    {
        int f1 = Globals.rng.Next(20) + 1;
        int f2 = Globals.rng.Next(20) + 1;
        int total = f1 + f2;
        total *= -1;
        InitializeGame.Log("CastDartSpray on: " + targetPC.p_Name + " for: " + total.ToString() + " hitpoints.");
        targetPC.ModifyHitPoints(total);
    }
    /// <summary>
    /// This matches CastStaticBolt exactly: six rolls of 1 to 4 plus 2, for 8 to 26 damage.
    /// </summary>
    private static void CastMultiZap(BaseCharacter targetPC)
    {
        int f1 = Globals.rng.Next(4) + 1;
        int f2 = Globals.rng.Next(4) + 1;
        int f3 = Globals.rng.Next(4) + 1;
        int f4 = Globals.rng.Next(4) + 1;
        int f5 = Globals.rng.Next(4) + 1;
        int f6 = Globals.rng.Next(4) + 1;
        int total = f1 + f2 + f3 + f4 + f5 + f6 + 2;
        total *= -1;
        InitializeGame.Log("CastMultiZap on: " + targetPC.p_Name + " for: " + total.ToString() + " hitpoints.");
        targetPC.ModifyHitPoints(total);
    }
    private static void CastPartyHeal()
    {
        // Dead party members are skipped so healing cannot affect them; only Resurrect clears
        // p_IsDead.
        foreach (Character PC in ((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty)
        {
            if (!PC.p_IsDead)
            {
                MagicSpell.CastMajorHeal(PC);
            }
        }
    }
    /// <summary>
    /// Each living member gets CastBless separately, so the members end up with independent expiry
    /// rounds of 2 to 4 past the current round.
    /// </summary>
    private static void CastPartyBless()
    {
        foreach (Character PC in ((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty)
        {
            if (!PC.p_IsDead)
            {
                CastBless(PC);
            }
        }
    }
    /// <summary>
    /// Resurrection restores full hit and magic points; on a living target it only logs and changes
    /// nothing.
    /// </summary>
    private static void CastResurrect(BaseCharacter targetPC)
    {
        if (targetPC.p_IsDead == true)
        {
            targetPC.p_IsDead = false;
            // Hit and magic points are set to their maximums directly, not through
            // ModifyHitPoints, so whatever ModifyHitPoints does on a change is skipped here.
            targetPC.p_CurrentHitPoints = targetPC.p_MaxHitPoints;
            targetPC.p_CurrentMagicPoints = targetPC.p_MaxMagicPoints;
            // p_HealthState is a plain string, and this method sets it only to "Alive".
            targetPC.p_HealthState = "Alive";
        }
        else
        {
            // A living target is left untouched. The spell is not refunded here, so any cost paid
            // by the caller stays spent.
            InitializeGame.Log("***Error: Target is already Alive!");
        }
    }
    private static void CastFanFlame(BaseCharacter targetPC)
    {
        int f1 = Globals.rng.Next(5) + 1;
        int f2 = Globals.rng.Next(5) + 1;
        int f3 = Globals.rng.Next(5) + 1;
        int f4 = Globals.rng.Next(5) + 1;
        int f5 = Globals.rng.Next(5) + 1;
        int f6 = Globals.rng.Next(5) + 1;
        // Six rolls of 1 to 5 plus 5 give 11 to 35 damage.
        int total = f1 + f2 + f3 + f4 + f5 + f6 + 5;
        total *= -1;
        InitializeGame.Log("CastFanFlame on: " + targetPC.p_Name + " for: " + total.ToString() + " hitpoints.");
        targetPC.ModifyHitPoints(total);
    }
    private static void CastBolderToss(BaseCharacter targetPC)
    {
        int f1 = Globals.rng.Next(10) + 1;
        int f2 = Globals.rng.Next(10) + 1;
        // Two rolls of 1 to 10 plus 20 give 22 to 40 damage.
        int total = f1 + f2 + 20;
        total *= -1;
        InitializeGame.Log("CastBolderToss on: " + targetPC.p_Name + " for: " + total.ToString() + " hitpoints.");
        targetPC.ModifyHitPoints(total);
    }
    /// <summary>
    /// Five rolls of 1 to 12 give 5 to 60 damage, the largest maximum of any spell here.
    /// </summary>
    private static void CastGiantTridentToss(BaseCharacter targetPC)
    {
        int f1 = Globals.rng.Next(12) + 1;
        int f2 = Globals.rng.Next(12) + 1;
        int f3 = Globals.rng.Next(12) + 1;
        int f4 = Globals.rng.Next(12) + 1;
        int f5 = Globals.rng.Next(12) + 1;
        int total = f1 + f2 + f3 + f4 + f5;
        total *= -1;
        InitializeGame.Log("CastGiantTridentToss on: " + targetPC.p_Name + " for: " + total.ToString() + " hitpoints.");
        targetPC.ModifyHitPoints(total);
    }
    private static void CastLiquidHeliumBall(BaseCharacter targetPC)
    {
        int f1 = Globals.rng.Next(4) + 1;
        int f2 = Globals.rng.Next(4) + 1;
        int f3 = Globals.rng.Next(4) + 1;
        int f4 = Globals.rng.Next(4) + 1;
        int f5 = Globals.rng.Next(4) + 1;
        int f6 = Globals.rng.Next(4) + 1;
        int f7 = Globals.rng.Next(4) + 1;
        int f8 = Globals.rng.Next(4) + 1;
        int f9 = Globals.rng.Next(4) + 1;
        int f10 = Globals.rng.Next(4) + 1;
        // Ten rolls of 1 to 4 plus 5 give 15 to 45 damage.
        int total = (f1 + f2 + f3 + f4 + f5 + f6 + f7 + f8 + f9 + f10) + 5;
        total *= -1;
        InitializeGame.Log("CastLiquidHeliumBall on: " + targetPC.p_Name + " for: " + total.ToString() + " hitpoints.");
        targetPC.ModifyHitPoints(total);
    }
    /// <summary>
    /// This matches CastBolderToss exactly: two rolls of 1 to 10 plus 20, for 22 to 40 damage.
    /// </summary>
    private static void CastLightningBolt(BaseCharacter targetPC)
    {
        int f1 = Globals.rng.Next(10) + 1;
        int f2 = Globals.rng.Next(10) + 1;
        int total = f1 + f2 + 20;
        total *= -1;
        InitializeGame.Log("CastLightningBolt on: " + targetPC.p_Name + " for: " + total.ToString() + " hitpoints.");
        targetPC.ModifyHitPoints(total);
    }
    /// <summary>
    /// Four rolls of 1 to 5 plus 20 give 24 to 40 damage, a narrow band near the top of the
    /// high-level spells.
    /// </summary>
    private static void CastLavaBlast(BaseCharacter targetPC)
    {
        int f1 = Globals.rng.Next(5) + 1;
        int f2 = Globals.rng.Next(5) + 1;
        int f3 = Globals.rng.Next(5) + 1;
        int f4 = Globals.rng.Next(5) + 1;
        int total = f1 + f2 + f3 + f4 + 20;
        total *= -1;
        InitializeGame.Log("CastLavaBlast on: " + targetPC.p_Name + " for: " + total.ToString() + " hitpoints.");
        targetPC.ModifyHitPoints(total);
    }

    /// <summary>
    /// Sorts ascending by level*10 plus ID; this key assumes ID stays below 10, or it overlaps the
    /// next level.
    /// </summary>
    public class SortByLowest : System.Collections.IComparer
    {
        /// <summary>
        /// Both arguments are cast to MagicSpell, so any other type throws InvalidCastException and
        /// a null throws NullReferenceException. For example, level 2 with ID 3 gives key 23, which
        /// sorts after level 1 with ID 12, key 22.
        /// </summary>
        int System.Collections.IComparer.Compare(Object x, Object y)
        {
            if ((((MagicSpell)x).level * 10 + ((MagicSpell)x).ID) > (((MagicSpell)y).level * 10 + ((MagicSpell)y).ID))
                return 1;
            if ((((MagicSpell)x).level * 10 + ((MagicSpell)x).ID) < (((MagicSpell)y).level * 10 + ((MagicSpell)y).ID))
                return -1;
            // Equal keys return 0. Array.Sort and ArrayList.Sort are not stable, so the order of
            // spells with the same key is not fixed.
            return 0;
        }
    }
}

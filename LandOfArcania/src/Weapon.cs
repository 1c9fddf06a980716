/// <summary>
/// Holds the stats of one weapon as plain fields behind get/set properties, with no logic beyond
/// defaults and copying. The constructor fills the fields with bare-hands values. Clone builds a
/// new instance through that constructor and then overwrites every field with this instance's
/// values, so the copy keeps none of the defaults. Setters store any value without range checks.
/// </summary>
class Weapon
{


    string m_WeaponName;
    string m_WeaponDescription;
    /// <summary>
    /// The constructor never assigns Encumberance or Value, so both start at 0.
    /// </summary>
    int m_Encumberance;
    int m_Value;
    float m_PierceDamage;
    float m_BluntDamage;
    float m_SlashDamage;
    int m_FireDamageBonus;

    int m_ElectricalDamageBonus;

    int m_ColdDamageBonus;

    int m_Speed;

    /// <summary>
    /// A die count, sides per die and a flat modifier; the defaults give one two-sided die with no
    /// modifier.
    /// </summary>
    int m_NumOfDice;
    int m_NumOfSides;
    int m_DamageModifier;


    bool m_PoisonDamage;


    bool m_Ranged;

    int m_NumberOfHands;

    /// <summary>
    /// Setting these properties will affect which part of the .png the weapon uses
    /// </summary>
    int m_WeaponImagePosX;
    int m_WeaponImagePosY;



    /// <summary>
    /// A default constructor, gives it nothing basically
    /// </summary>
    public Weapon()
    {

        m_WeaponImagePosX = 0;
        m_WeaponImagePosY = 0;

        // A default Weapon is named Hands and carries the placeholder text No Description.
        m_WeaponName = "Hands";
        m_WeaponDescription = "No Description";

        // The three physical damage values default to 33, 34 and 33, which sum to 100.
        m_PierceDamage = 33;
        m_BluntDamage = 34;
        m_SlashDamage = 33;
        m_FireDamageBonus = 0;

        m_ElectricalDamageBonus = 0;

        m_ColdDamageBonus = 0;

        m_Speed = 0;

        m_NumOfDice = 1;
        m_NumOfSides = 2;
        m_DamageModifier = 0;


        m_PoisonDamage = false;


        m_Ranged = false;

        m_NumberOfHands = 0;



    } //end public Weapon();


    #region properties
    
    /// <summary>
    /// Both image coordinates start at 0, and Clone copies them along with the stats.
    /// </summary>
    public int p_WeaponImagePosX
    {
        get { return m_WeaponImagePosX; }
        set { m_WeaponImagePosX = value; }
    }

    public int p_WeaponImagePosY
    {
        get { return m_WeaponImagePosY; }
        set { m_WeaponImagePosY = value; }
    }

    public string p_WeaponName
    {
        get { return m_WeaponName; }
        set { m_WeaponName = value; }
    }

    public int p_Encumberance
    {
        get { return m_Encumberance; }
        set { m_Encumberance = value; }
    }

    public int p_Value
    {
        get { return m_Value; }
        set { m_Value = value; }
    }

    public float p_PierceDamage
    {
        get { return m_PierceDamage; }
        set { m_PierceDamage = value; }
    }

    public float p_BluntDamage
    {
        get { return m_BluntDamage; }
        set { m_BluntDamage = value; }
    }

    public float p_SlashDamage
    {
        get { return m_SlashDamage; }
        set { m_SlashDamage = value; }
    }

    public int p_FireDamageBonus
    {
        get { return m_FireDamageBonus; }
        set { m_FireDamageBonus = value; }
    }

    public int p_ElectricalDamageBonus
    {
        get { return m_ElectricalDamageBonus; }
        set { m_ElectricalDamageBonus = value; }
    }

    public int p_ColdDamageBonus
    {
        get { return m_ColdDamageBonus; }
        set { m_ColdDamageBonus = value; }
    }

    public int p_Speed
    {
        get { return m_Speed; }
        set { m_Speed = value; }
    }

    public int p_NumOfDice
    {
        get { return m_NumOfDice; }
        set { m_NumOfDice = value; }
    }

    public int p_NumOfSides
    {
        get { return m_NumOfSides; }
        set { m_NumOfSides = value; }
    }

    public int p_DamageModifier
    {
        get { return m_DamageModifier; }
        set { m_DamageModifier = value; }
    }

    public bool p_PoisonDamage
    {
        get { return m_PoisonDamage; }
        set { m_PoisonDamage = value; }
    }

    public bool p_Ranged
    {
        get { return m_Ranged; }
        set { m_Ranged = value; }
    }

    public int p_NumberOfHands
    {
        get { return m_NumberOfHands; }
        set { m_NumberOfHands = value; }
    }

    public string p_WeaponDescription
    {
        get { return m_WeaponDescription; }
        set { m_WeaponDescription = value; }
    }



//end properties
#endregion

    public Weapon Clone()
    {
        // Because the copy starts from the default constructor, any field not copied below would
        // silently keep its bare-hands default.
        Weapon newItem = new Weapon();

        newItem.m_WeaponImagePosX = this.m_WeaponImagePosX;
        newItem.m_WeaponImagePosY = this.m_WeaponImagePosY;

        // Strings are shared by reference, which is harmless because .NET strings are immutable.
        newItem.m_WeaponName = this.m_WeaponName;
        newItem.m_WeaponDescription = this.m_WeaponDescription;
        newItem.m_Encumberance = this.m_Encumberance;
        newItem.m_Value = this.m_Value;
        newItem.m_PierceDamage = this.m_PierceDamage;
        newItem.m_BluntDamage = this.m_BluntDamage;
        newItem.m_SlashDamage = this.m_SlashDamage;
        newItem.m_FireDamageBonus = this.m_FireDamageBonus;

        newItem.m_ElectricalDamageBonus = this.m_ElectricalDamageBonus;

        newItem.m_ColdDamageBonus = this.m_ColdDamageBonus;

        newItem.m_Speed = this.m_Speed;

        newItem.m_NumOfDice = this.m_NumOfDice;
        newItem.m_NumOfSides = this.m_NumOfSides;
        newItem.m_DamageModifier = this.m_DamageModifier;


        newItem.m_PoisonDamage = this.m_PoisonDamage;


        newItem.m_Ranged = this.m_Ranged;

        newItem.m_NumberOfHands = this.m_NumberOfHands;

        // Changing the returned copy's properties leaves this instance unchanged, since every
        // field is a value type or an immutable string.
        return newItem;

    }



} //end public class Weapon

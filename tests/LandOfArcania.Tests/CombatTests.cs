using System;
using System.Collections;
using System.Windows.Forms;
using LandOfArcania;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Xunit;

public class CombatTests
{
    // Shown strength and dexterity 10: fighting skill 5 + 2 = 7, damage modifier +2.
    static Character Fighter(int dice, int sides)
    {
        Character c = new Character();
        c.p_Strength = 9;
        c.p_Dexterity = 9;
        c.ActiveWeapon.p_NumOfDice = dice;
        c.ActiveWeapon.p_NumOfSides = sides;
        return c;
    }

    static BaseCharacter Monster()
    {
        BaseCharacter m = new BaseCharacter();
        m.m_IsMonster = true;
        m.p_DefenseSkill = 2;
        m.p_MaxHitPoints = 20;
        m.p_CurrentHitPoints = 20;
        m.ActiveWeapon = new Weapon();
        m.ActiveArmor = new Armor();
        return m;
    }

    // Fighting skill 7 against defense 2 hits on a roll of (7 - 2) * 2 + 30 = 40 or less.
    [Fact]
    public void RollAtTheTargetHitsForTheDiceAndStrength()
    {
        Character attacker = Fighter(1, 1);
        BaseCharacter target = Monster();

        Assert.Equal((int)BaseCharacter.HIT_RESULT.HIT_DAMAGE, attacker.AttackAction(40, ref target));
        // One 1-sided die + 2 strength = 3, split 33/34/33 over pierce, slash and blunt.
        Assert.Equal(-3, target.RecieveBlow(attacker.DeliverBlow(false)), 6);
        Assert.Equal(17, target.p_CurrentHitPoints, 6);
    }

    [Fact]
    public void StrongestSortPutsTheMostHitPointsFirst()
    {
        ArrayList targets = new ArrayList();
        foreach (int hitPoints in new[] { 5, 20, 12 })
        {
            BaseCharacter m = Monster();
            m.p_CurrentHitPoints = hitPoints;
            targets.Add(m);
        }
        targets.Sort(new BaseCharacter.SortByStrongest());
        Assert.Equal(20, ((BaseCharacter)targets[0]).p_CurrentHitPoints);
        Assert.Equal(5, ((BaseCharacter)targets[2]).p_CurrentHitPoints);
    }

    // Half a unit of time moves a particle 0.1 along its (unit) velocity from where it was fired.
    [Fact]
    public void ParticlesMoveOnFromWhereTheyWereFired()
    {
        Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
        Device device = new Device(0, DeviceType.Hardware, new Control(), CreateFlags.SoftwareVertexProcessing, new PresentParameters());
        SpecialEffects effects = new SpecialEffects(device);
        effects.AddFiringEffect(10, new Vector3(10, 0, 0), new Vector3(1, 0, 0));
        effects.Update(0.5f);

        ArrayList particles = (ArrayList)typeof(SpecialEffects).GetField("particlesList", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(effects);
        Assert.NotEmpty(particles);
        foreach (Particle p in particles)
            Assert.InRange(p.positionVector.X, 10.05f, 10.15f);
        effects.Dispose();
    }

    [Fact]
    public void RollAboveTheTargetMisses()
    {
        BaseCharacter target = Monster();
        Assert.Equal((int)BaseCharacter.HIT_RESULT.HIT_MISS, Fighter(1, 1).AttackAction(42, ref target));
    }

    // A roll of 3 or less is cataclysmic: the dice maximum plus modifiers, through any armour.
    [Fact]
    public void CataclysmicBlowDealsTheMaximumThroughArmour()
    {
        Character attacker = Fighter(2, 6);
        attacker.ActiveWeapon.p_DamageModifier = 1;
        BaseCharacter target = Monster();
        target.ActiveArmor.p_PercentPierceAbsorbtion = 50;

        Assert.Equal((int)BaseCharacter.HIT_RESULT.HIT_CATACLYSMIC, attacker.AttackAction(2, ref target));
        Assert.Equal(-15, target.RecieveBlow(attacker.DeliverBlow(true)), 6);
        Assert.Equal(5, target.p_CurrentHitPoints, 6);
    }

    [Fact]
    public void DeathResetsExperienceToTheLevelsBase()
    {
        Character victim = Fighter(1, 1);
        victim.p_Endurance = 9;
        victim.p_CurrentHitPoints = victim.p_MaxHitPoints;
        victim.p_Experience = Character.m_LevelTable[1] + 50;
        victim.CheckForLevelUp();

        victim.RecieveBlow(new Damage { m_PierceDamage = -victim.p_MaxHitPoints, m_IsCataclysmic = true });

        Assert.True(victim.p_IsDead);
        Assert.Equal(Character.m_LevelTable[1], victim.p_Experience);
    }

    // Each level passed gives one level-up point; checking again changes nothing.
    [Fact]
    public void EachLevelPassedGivesOnePoint()
    {
        Character c = new Character();
        c.p_Experience = Character.m_LevelTable[2];
        c.CheckForLevelUp();
        c.CheckForLevelUp();

        Assert.Equal(3, c.p_Level);
        Assert.Equal(2, c.p_LevelUpPoints);
        Assert.Equal(Character.m_LevelTable[2], c.m_BaseExperiencePoints);
    }
}

/*
 * Checks single rules on their own: stat totals, critical damage, material counts, number and
 * rarity formatting, damage taken by the player, misses and the boss health bar bands. Most tests
 * start a scene only to get MAIN_VAR or the player, then call the rule directly, setting the
 * static Calc fields by hand where a case needs exact inputs.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules that the jobs rest on.
/// </summary>
public class RuleTests : GameTest
{
    [Fact]
    public void CalculateStatsGivesTheDefaultsAndAddsUpTheSpecialistLevels()
    {
        // The default Calc values are the ones after a first start with the starting weapon and
        // specialist.
        MAIN_VAR mv = Scenes.First("LevelOne", 1);
        Assert.Equal(100, MAIN_VAR.CalcMaxHP);
        Assert.Equal(70, MAIN_VAR.CalcMaxMP);
        Assert.Equal(5 + 200 + 2, MAIN_VAR.CalcMainDMG);
        Assert.Equal(5 + 10 + 3, MAIN_VAR.CalcMainHitRate);
        Assert.Equal(10 + 5, MAIN_VAR.CalcSoftChance);
        Assert.Equal(20, MAIN_VAR.CalcElementalDamage);
        Assert.Equal(13, MAIN_VAR.CalcResWater);
        MAIN_VAR.GetChosenSpecialist().upgrade = 2;
        // CalculateStats is run again after each upgrade change so the Calc fields are rebuilt
        // from it.
        mv.CalculateStats();
        // At upgrade 2 the specialist adds 55 damage, which the main damage total includes, and 10
        // hit rate.
        Assert.Equal(55, MAIN_VAR.CalcSPBonusDamage);
        Assert.Equal(10, MAIN_VAR.CalcSPBonusHitrate);
        Assert.Equal(5 + 200 + 2 + 55, MAIN_VAR.CalcMainDMG);
        MAIN_VAR.GetChosenSpecialist().upgrade = 10;
        mv.CalculateStats();
        // At upgrade 10 max HP and max MP each gain 200.
        Assert.Equal(100 + 200, MAIN_VAR.CalcMaxHP);
        Assert.Equal(70 + 200, MAIN_VAR.CalcMaxMP);
    }

    [Fact]
    public void CalculateDamageWithASureCriticalAddsTheCriticalDamage()
    {
        Scenes.First("LevelOne", 1);
        // With a soft chance of 0 and these arguments the hit must still be critical.
        MAIN_VAR.CalcSoftChance = 0;
        CalculatedDamageData hit = MAIN_VAR.CalculateDamage(1f, 0, 100, 0);
        Assert.True(hit.isCrit);
        // 207 is the default main damage asserted in the test above; times 2.3 with a 10 percent
        // spread gives 428 to 523.
        Assert.InRange(hit.damage, (int)(207 * 2.3f * 0.9f), (int)(207 * 2.3f * 1.1f));
    }

    [Fact]
    public void AddAmountOfMaterialRefusesToGoBelowZero()
    {
        MAIN_VAR.MD = new List<MaterialData> { new MaterialData { name = "Gold", quantity = 5 } };
        // A withdrawal larger than the stock fails and leaves 5; one equal to it succeeds and
        // leaves 0.
        Assert.False(MAIN_VAR.AddAmountOfMaterial("Gold", -7));
        Assert.Equal(5, MAIN_VAR.GetAmountOfMaterial("Gold"));
        Assert.True(MAIN_VAR.AddAmountOfMaterial("Gold", -5));
        Assert.Equal(0, MAIN_VAR.GetAmountOfMaterial("Gold"));
        // A negative amount of an unknown material fails without adding an entry; a positive one
        // adds it.
        Assert.False(MAIN_VAR.AddAmountOfMaterial("Gem", -1));
        Assert.Single(MAIN_VAR.MD);
        Assert.True(MAIN_VAR.AddAmountOfMaterial("Gem", 3));
        Assert.Equal(3, MAIN_VAR.GetAmountOfMaterial("Gem"));
    }

    [Fact]
    public void FriendlyAmountsAndRarityNames()
    {
        // Fixing the culture keeps the comma and point separators the same on every machine.
        CultureInfo.CurrentCulture = new CultureInfo("en-US");
        Assert.Equal("1,234", MAIN_VAR.GetFriendlyAmount(1234));
        // Millions and billions are shown with two decimals and an m or b.
        Assert.Equal("2.50m", MAIN_VAR.GetFriendlyAmount(2500000));
        Assert.Equal("1.50b", MAIN_VAR.GetFriendlyAmount(1500000000));
        Assert.Equal("Legendary", MAIN_VAR.GetRarityName(7));
        // A rarity number with no name gives an empty string.
        Assert.Equal("", MAIN_VAR.GetRarityName(11));
    }

    [Fact]
    public void TakeDamageAppliesDefenceByTypeAndResistanceAndNeverHealsBelowZero()
    {
        Stats stats = Scenes.Start("LevelOne", 0).GetComponent<Stats>();
        Engine.Frame();
        MAIN_VAR.CalcDefMelee = 5;
        MAIN_VAR.CalcDefRanged = 5;
        MAIN_VAR.CalcResWater = 25;
        MAIN_VAR.CalcResFire = 150;
        // 20 melee less 5 defence costs 15, from 100 to 85; fire resistance does not touch the
        // physical part.
        stats.TakeDamage(20, "Melee", 0, "Fire");
        Assert.Equal(85, stats.curHP);
        // 20 magic against 25 percent water resistance costs 15, down to 70.
        stats.TakeDamage(0, "Magic", 20, "Water");
        Assert.Equal(70, stats.curHP);
        // 150 percent fire resistance would make the damage negative, which is dropped rather than
        // healing.
        stats.TakeDamage(0, "Magic", 20, "Fire");
        Assert.Equal(70, stats.curHP);
        // 1 ranged against 5 defence still costs between one and four points.
        stats.TakeDamage(1, "Ranged", 0, "");
        Assert.InRange(stats.curHP, 66, 69);
        Assert.Equal(stats.curHP + "/100", stats.textHP.text);
    }

    [Fact]
    public void DamageAtOrBelowDefenceShowsMiss()
    {
        Scenes.Start("LevelOne", 0);
        MonsterStats monster = Target(100, 10);
        Engine.Frame();
        // Damage equal to defence shows MISS; damage below it leaves hp untouched.
        monster.GetComponent<MonsterEngine>().TakenDamage(10);
        Assert.Equal("MISS", GameObject.Find("damage_number(Clone)").GetComponent<DamageNumber>().text.text);
        monster.GetComponent<MonsterEngine>().TakenDamage(4);
        Assert.Equal(100, monster.hp);
    }

    [Fact]
    public void BossHealthBarShowsTheBandThatHoldsTheHp()
    {
        Scenes.Start("LevelRaidCuby", 1);
        GameObject boss = Boss();
        BossHealthBar bar = boss.GetComponent<BossHealthBar>();
        MonsterStats stats = boss.GetComponent<MonsterStats>();
        stats.hp = 1350;
        Engine.Frame();
        // 1350 of 3000 is 45 percent; band values are in percent, the band holding 45 shows it,
        // the next band down is full at 40 and higher bands are hidden.
        Assert.Equal("1350/3000 (45%)", bar.textHP.text);
        Assert.Equal(new[] { false, false, true, true, true }, Active(bar));
        Assert.Equal(45, bar.HP40to60.value, 0.01);
        Assert.Equal(40, bar.HP20to40.value);
        stats.hp = 300;
        Engine.Frame();
        // At 300 hp, 10 percent, only the lowest band is shown.
        Assert.Equal(new[] { false, false, false, false, true }, Active(bar));
        Assert.Equal(10, bar.HP0to20.value, 0.01);
    }

    /// <summary>
    /// Reads the five bands from top to bottom and returns whether each is active.
    /// </summary>
    static bool[] Active(BossHealthBar bar)
    {
        Slider[] bands = { bar.HP80to100, bar.HP60to80, bar.HP40to60, bar.HP20to40, bar.HP0to20 };
        return System.Array.ConvertAll(bands, s => s.gameObject.activeSelf);
    }
}

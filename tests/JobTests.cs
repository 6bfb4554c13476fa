/*
 * Runs whole game jobs end to end: each test starts a scene through Scenes, moves time on with
 * Engine.Run or Engine.Frame, and steers with Press and Aim from GameTest. Results are read back
 * from scene objects found by name or tag, from save.json, and from console text captured by
 * Screen, where each UI Text prints "name: text" whenever its text changes. Scenes.First returns
 * the MAIN_VAR of a fresh start and Scenes.Start returns the GameObject the tests treat as the
 * player. Target and Boss need a level already running. Tests that act out a second process start
 * call Engine.Clear and null MAIN_VAR.MV themselves.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job, through the example's scenes and the stand-in's frames, keys and mouse.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void FirstStartWritesASaveThatTheAutosaveUpdatesAndTheNextStartLoads()
    {
        MAIN_VAR first = null;
        // The first start in a fresh save folder prints NEW DATA CREATED and must leave save.json
        // on disk.
        Assert.Contains("NEW DATA CREATED", Screen(() => first = Scenes.First("LevelOne", 1)));
        Assert.True(File.Exists(save));
        // A second start while MV is still set prints no load message, and MV stays the first
        // instance.
        Assert.DoesNotContain("LOADED SAVED DATA", Screen(() => Scenes.First("LevelOne", 1)));
        Assert.Same(MAIN_VAR.MV, first.GetComponent<MAIN_VAR>());
        MAIN_VAR.AddAmountOfMaterial("Gold", 3);
        // 5.1 seconds is long enough for the autosave to write once, so the file then holds the
        // weapon, specialist and material names.
        Engine.Run(5.1f);
        string written = File.ReadAllText(save);
        Assert.Contains("Test Bow", written);
        Assert.Contains("Ranger", written);
        Assert.Contains("Gold", written);
        // Renaming the bow in the file shows whether the next start reads the file: the chosen
        // weapon must come back as "Saved Bow".
        File.WriteAllText(save, written.Replace("Test Bow", "Saved Bow"));
        Engine.Clear();
        // Clearing the scene and MV acts out a new process, so this start takes the load path.
        MAIN_VAR.MV = null;
        Assert.Contains("LOADED SAVED DATA", Screen(() => Scenes.First("LevelOne", 1)));
        Assert.Equal("Saved Bow", MAIN_VAR.GetChosenMainWeapon().name);
    }

    [Fact]
    public void EscapeQuitsAndXDeletesTheSaveBeforeQuitting()
    {
        Scenes.First("LevelOne", 1);
        // A single step of Escape requests a quit but leaves the save in place.
        Press(KeyCode.Escape);
        Assert.True(Engine.QuitRequested);
        Assert.True(File.Exists(save));
        Engine.Clear();
        MAIN_VAR.MV = null;
        Scenes.First("LevelOne", 1);
        // X, unlike Escape, removes save.json as well as requesting the quit.
        Press(KeyCode.X);
        Assert.True(Engine.QuitRequested);
        Assert.False(File.Exists(save));
    }

    [Fact]
    public void WeaponListShowsTheWeapons()
    {
        Scenes.First("LevelOne", 1);
        // Each weapon entry's Text prints its object name and text, so the captured menu output
        // has one line per weapon.
        string shown = Screen(Scenes.MainMenu);
        Assert.Contains("WeaponEntry(Clone): Test Bow", shown);
        Assert.Contains("WeaponEntry(Clone): Test Dagger", shown);
    }

    [Fact]
    public void TheChosenLevelRuns()
    {
        // Only the chosen level's object exists; Boss waits 0.1 s for the raid boss to appear.
        Scenes.Start("LevelRaidCuby", 1);
        Assert.NotNull(Boss());
        Assert.Equal("LevelRaidCuby(Clone)", GameObject.Find("LevelManager").GetComponent<LevelManager>().GetSelectedLevel().name);
        Assert.Null(GameObject.Find("LevelOne(Clone)"));
    }

    [Fact]
    public void LevelOneSendsWavesThatWalkToThePlayerAndStop()
    {
        GameObject player = Scenes.Start("LevelOne", 2);
        // Shooting is off so no monster dies and the counts reflect only spawns.
        player.transform.GetComponentInChildren<Shooting>().enabled = false;
        // With difficulty 2 the first ten monsters arrive between 1.9 and 2.1 s, there are twenty
        // by 12.1 s and forty by 45.1 s.
        Engine.Run(1.9f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Monster"));
        Engine.Run(0.2f);
        Assert.Equal(10, GameObject.FindGameObjectsWithTag("Monster").Length);
        Engine.Run(10f);
        Assert.Equal(20, GameObject.FindGameObjectsWithTag("Monster").Length);
        Engine.Run(33f);
        GameObject[] monsters = GameObject.FindGameObjectsWithTag("Monster");
        Assert.Equal(40, monsters.Length);
        // Monsters stop 0.6 to 0.7 units from the player with no horizontal velocity left, rather
        // than pushing into it.
        Assert.All(monsters, m => Assert.InRange(Vector2.Distance(m.transform.position, player.transform.position), 0.6f, 0.7f));
        Assert.All(monsters, m => Assert.Equal(0, m.GetComponent<Rigidbody2D>().velocity.x));
    }

    [Fact]
    public void ArrowsAndWasdMoveAtCalcSpeedAndStopOnRelease()
    {
        GameObject player = Scenes.Start("LevelOne", 0);
        // D for one second, then Up for one second, then a second with no key: each axis ends at
        // CalcSpeed from the origin, so speed is in units per second and motion stops on release.
        Press(KeyCode.D, 1);
        Press(KeyCode.UpArrow, 1);
        Engine.Run(1);
        Assert.Equal(MAIN_VAR.CalcSpeed, player.transform.position.x, 0.001);
        Assert.Equal(MAIN_VAR.CalcSpeed, player.transform.position.y, 0.001);
    }

    [Fact]
    public void AShotHitsForDamageLessDefenceShowsItAndKillsAtZero()
    {
        Shooting shooting = Scenes.Start("LevelOne", 0).transform.GetComponentInChildren<Shooting>();
        MonsterStats monster = Target(1000, 7);
        // Shooting is automatic; frames run until the first arrow exists so its damage can be read
        // before it lands.
        while (GameObject.Find("arrow(Clone)") == null)
        {
            Engine.Frame();
        }
        // The expected loss is the arrow's damage less the target's defence of 7.
        int dealt = GameObject.Find("arrow(Clone)").GetComponent<BulletSeeker>().DmgToDeal - 7;
        Engine.Run(0.3f);
        Assert.Equal(1000 - dealt, monster.hp);
        // The monster's health bar width is hp over the 1000 starting hp.
        Assert.Equal(monster.hp / 1000f, monster.GetComponent<MonsterHealthBar>().HealthBar.transform.localScale.x);
        GameObject number = GameObject.Find("damage_number(Clone)");
        Assert.Equal(dealt.ToString(), number.GetComponent<DamageNumber>().text.text);
        // Stopping fire keeps new damage numbers from appearing, so the one found can be timed: it
        // rises over 0.5 s and is gone within 1 s.
        shooting.enabled = false;
        float y = number.transform.position.y;
        Engine.Run(0.5f);
        Assert.True(number.transform.position.y > y);
        Engine.Run(0.5f);
        Assert.Null(GameObject.Find("damage_number(Clone)"));
        // At 1 hp the next arrow kills; the monster object is removed within 1.1 s.
        monster.hp = 1;
        shooting.enabled = true;
        Engine.Run(1.1f);
        Assert.Null(GameObject.Find("monster(Clone)"));
    }

    [Fact]
    public void SkillOneFiresOneHeavyShotWithRecoilThenCoolsDown()
    {
        GameObject player = Scenes.Start("LevelOne", 0);
        player.transform.GetComponentInChildren<Shooting>().enabled = false;
        MonsterStats monster = Target(100000, 0);
        Engine.Run(5);
        Press(KeyCode.Alpha1);
        Engine.Run(1);
        // The heavy shot must deal at least 90 percent of CalcMainDMG plus 130, and at most 2000.
        Assert.InRange(100000 - monster.hp, (int)((MAIN_VAR.CalcMainDMG + 130) * 0.9f), 2000);
        // Recoil pushes the player from the origin to about x = -3, away from the target at x = 3.
        Assert.Equal(-3, player.transform.position.x, 0.25);
        // A second press during the cooldown fires nothing, so the player stays near -3.
        Press(KeyCode.Alpha1);
        Engine.Run(1);
        Assert.Equal(-3, player.transform.position.x, 0.25);
    }

    [Fact]
    public void SkillTwoFiresFourShotsThenCoolsDown()
    {
        GameObject player = Scenes.Start("LevelOne", 0);
        player.transform.GetComponentInChildren<Shooting>().enabled = false;
        Target(100000, 0);
        Engine.Run(5);
        // Each damage number prints one "damage_number(Clone): ..." line when its text is first
        // set, so counting those lines counts hits.
        string shown = Screen(() =>
        {
            Press(KeyCode.Alpha2);
            Engine.Run(0.7f);
            Press(KeyCode.Alpha2);
            Engine.Run(0.5f);
        });
        // Four hits across both presses: the first press fires all four shots and the second, 0.7
        // s later, none.
        Assert.Equal(4, shown.Split('\n').Count(l => l.StartsWith("damage_number(Clone)")));
    }

    [Fact]
    public void SkillThreeAddsOneSpeedForTwentySecondsThenCoolsDown()
    {
        GameObject player = Scenes.Start("LevelOne", 0);
        Engine.Run(1.1f);
        float speed = MAIN_VAR.CalcSpeed;
        Press(KeyCode.Alpha3);
        Engine.Run(0.6f);
        // The buff raises CalcSpeed by exactly one within 0.6 s.
        Assert.Equal(speed + 1, MAIN_VAR.CalcSpeed);
        // A second press while cooling down leaves Moving enabled.
        Press(KeyCode.Alpha3);
        Assert.True(player.GetComponent<Moving>().enabled);
        Engine.Run(20);
        // After about twenty seconds the buff ends and CalcSpeed is back at its old value.
        Assert.Equal(speed, MAIN_VAR.CalcSpeed);
    }

    [Fact]
    public void BossBulletsLowerThePlayersHp()
    {
        GameObject player = Scenes.Start("LevelRaidCuby", 1);
        // The boss's bullets over the first 1.8 s take the player from 100 to between 88 and 92
        // hp, and the text and slider follow curHP.
        Engine.Run(1.8f);
        Stats stats = player.GetComponent<Stats>();
        Assert.InRange(stats.curHP, 88, 92);
        Assert.Equal(stats.curHP + "/100", stats.textHP.text);
        Assert.Equal(stats.curHP, stats.sliderHP.value);
    }

    [Fact]
    public void BossPhaseChangesTheSpriteAndThrowsPartsThatComeBackAndHeal()
    {
        GameObject player = Scenes.Start("LevelRaidCuby", 1);
        player.transform.GetComponentInChildren<Shooting>().enabled = false;
        GameObject boss = Boss();
        // Boss skills and the player's shooting are off, so only the phase change acts on the boss
        // hp.
        boss.GetComponent<RaidBossCubeSlimeSkills>().enabled = false;
        MonsterStats stats = boss.GetComponent<MonsterStats>();
        Sprite[] sprites = boss.transform.GetComponentInChildren<RaidBossCubeSlimeEngine>().BossSprites;
        // 1830 of the boss's 3000 hp brings the second sprite and thrown slime parts within one
        // frame.
        stats.hp = 1830;
        Engine.Frame();
        Assert.Same(sprites[1], boss.GetComponent<SpriteRenderer>().sprite);
        Assert.NotNull(GameObject.Find("slime_part(Clone)"));
        Engine.Run(25);
        Assert.Null(GameObject.Find("slime_part(Clone)"));
        // Each of the five parts heals a tenth of the current hp with integer division: 1830,
        // 2013, 2214, 2435, 2678, ending at 2945.
        int healed = 1830;
        for (int part = 0; part < 5; part++)
        {
            healed += healed / 10;
        }
        Assert.Equal(healed, stats.hp);
        Assert.Same(sprites[0], boss.GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void KillingTheBossShowsTheLootAfterASecondAndTheAutosaveWritesIt()
    {
        Scenes.Start("LevelRaidCuby", 1);
        GameObject boss = Boss();
        // At 1 hp the automatic shots kill the boss once the mouse is on it.
        boss.GetComponent<MonsterStats>().hp = 1;
        Aim(boss.transform.position);
        int gold = MAIN_VAR.GetAmountOfMaterial("Gold");
        while (GameObject.Find("boss_cube_slime(Clone)") != null)
        {
            Engine.Frame();
        }
        // The result screen is not there at once; it appears about a second after the boss dies.
        Assert.Null(GameObject.Find("result_screen(Clone)"));
        string shown = Screen(() => Engine.Run(1.05f));
        Assert.Equal("Cuby Raid was finished successfully!", GameObject.Find("Title").GetComponent<Text>().text);
        // The loot quantities print in this order, the second through GetFriendlyAmount, and gold
        // rises by 1,500,000, which shows as 1.50m.
        Assert.Equal(new[] { "Quantity: 25", "Quantity: 1.50m", "Quantity: 1" }, shown.Split('\n').Where(l => l.StartsWith("Quantity")).Select(l => l.Trim()));
        Assert.Equal(gold + 1500000, MAIN_VAR.GetAmountOfMaterial("Gold"));
        AssertRaidEnded();
        Engine.Run(5);
        // sdJsonMaterials is itself a JSON string; once FromJson has unescaped it, the gold entry
        // can be matched as plain JSON text.
        string materials = JsonUtility.FromJson<SaveData>(File.ReadAllText(save)).sdJsonMaterials;
        Assert.Contains("{\"name\":\"Gold\",\"quantity\":" + (gold + 1500000) + "}", materials);
    }

    [Fact]
    public void ThePlayersDeathFailsTheRaidAtOnceWithNoLoot()
    {
        GameObject player = Scenes.Start("LevelRaidCuby", 1);
        player.transform.GetComponentInChildren<Shooting>().enabled = false;
        Stats stats = player.GetComponent<Stats>();
        Engine.Frame();
        // At 1 hp the boss's bullets finish the player; one more frame lets the failure screen
        // appear.
        stats.curHP = 1;
        int gold = MAIN_VAR.GetAmountOfMaterial("Gold");
        while (stats.curHP > 0)
        {
            Engine.Frame();
        }
        Engine.Frame();
        Assert.Equal("You failed Cuby Raid!", GameObject.Find("Title").GetComponent<Text>().text);
        // With no Quantity object and gold unchanged, a failed raid shows no loot and pays none.
        Assert.Null(GameObject.Find("Quantity"));
        Assert.Equal(gold, MAIN_VAR.GetAmountOfMaterial("Gold"));
        AssertRaidEnded();
    }

    /// <summary>
    /// Checks that ending a raid, won or lost, removes the raid level, the HUD and all monsters.
    /// </summary>
    static void AssertRaidEnded()
    {
        Assert.Null(GameObject.Find("LevelRaidCuby(Clone)"));
        Assert.Null(GameObject.Find("HUD"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("Monster"));
    }
}

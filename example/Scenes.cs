// The example's part of the engine: it builds each scene's objects as the inspector would wire
// them, in place of the scene files. Art is a blank placeholder: sprites with a name only.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder makes its objects with new GameObject or Engine.Prefab; a prefab's tree never runs
/// (no Awake, Start or Update) until Instantiate copies it, while plain objects join the running
/// scene at once and nothing here ever removes them.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Runs the first scene and the main menu, then builds the game scene; returns the player.
    /// </summary>
    public static GameObject Start(string levelType, int difficulty)
    {
        // Only First steps a frame; MainMenu and Game step none, so the game scene's Start methods
        // wait for the example's first command, while MAIN_VAR and SaveController keep updating in
        // every later frame.
        First(levelType, difficulty);
        MainMenu();
        return Game();
    }

    /// <summary>
    /// MAIN_VAR with its weapon dictionary and SaveController, for one frame: it loads or creates
    /// the save and asks for the main menu.
    /// </summary>
    public static MAIN_VAR First(string levelType, int difficulty)
    {
        // The static fields are set before AddComponent, because adding a behaviour to a running
        // object sends its Awake at once, so MAIN_VAR's Awake already sees them, whereas
        // WeaponDict is only set afterwards and is first visible in Start.
        MAIN_VAR.levelType = levelType;
        MAIN_VAR.levelDifficulty = difficulty;
        var main = new GameObject("MAIN_VAR");
        MAIN_VAR mv = main.AddComponent<MAIN_VAR>();
        mv.WeaponDict = new List<WeaponDictionary>
        {
            new WeaponDictionary { ID = 1, Name = "Test Bow", Type = "Bow", SoftChance = 10, SoftDamage = 30, ElementDamage = 20 },
            new WeaponDictionary { ID = 2, Name = "Test Dagger", Type = "Dagger", SoftChance = 5, SoftDamage = 20, ElementDamage = 5 }
        };
        main.AddComponent<SaveController>();
        // This frame sends Start and then Update to both behaviours and leaves Time.time at 0.02,
        // so later commands count on from there.
        Engine.Frame();
        return mv;
    }

    /// <summary>
    /// The weapon list, filled as the menu's button would fill it.
    /// </summary>
    public static void MainMenu()
    {
        // The template is a prefab, so its NameSetter and Text get no Awake; the Text sits on the
        // template itself, which SetName finds first because GetComponentInChildren checks the
        // object before its children.
        GameObject template = Engine.Prefab("WeaponEntry");
        template.AddComponent<NameSetter>();
        template.AddComponent<Text>();
        // WeaponList is a plain object, so ListItemSetter's Awake runs here, before Template is
        // set; AddWeapons is then called directly, with no frame between.
        ListItemSetter list = new GameObject("WeaponList").AddComponent<ListItemSetter>();
        list.Template = template;
        list.AddWeapons();
    }

    public static GameObject Game()
    {
        Camera cam = new GameObject("Main Camera").AddComponent<Camera>();
        cam.transform.position = new Vector3(0, 0, -10);
        var hud = new GameObject("HUD");
        // These HUD children are later handed to the player's Stats.
        Slider sliderHP = Child(hud, "HPSlider").AddComponent<Slider>();
        Text textHP = Child(hud, "HPText").AddComponent<Text>();

        GameObject damageNumber = Engine.Prefab("damage_number");
        // DamageNumber.text points at a component of the same prefab, so each copy made by
        // Instantiate points at its own Text, not the prefab's.
        damageNumber.AddComponent<DamageNumber>().text = damageNumber.AddComponent<Text>();
        damageNumber.AddComponent<DamageDisplayFlow>();

        GameObject monster = Body(Engine.Prefab("monster"), 0.5f);
        monster.tag = "Monster";
        monster.AddComponent<MonsterStats>();
        monster.AddComponent<MonsterEngine>().DamageDisplayer = damageNumber;
        // HealthBar is a child of the prefab and is redirected to the matching child in each copy.
        monster.AddComponent<MonsterHealthBar>().HealthBar = Child(monster, "HealthBar");
        monster.AddComponent<Follow>();
        Child(monster, "Eyes").AddComponent<LookAtPlayer>();

        GameObject part = Body(Engine.Prefab("slime_part"), 0.3f);
        part.AddComponent<RaidBossCubeSlimeDroopedParts>();
        // A copy keeps enabled false, so its LookAtObject neither starts nor updates until
        // something enables it.
        part.AddComponent<LookAtObject>().enabled = false;

        GameObject boss = Body(Engine.Prefab("boss_cube_slime"), 1f);
        boss.tag = "Monster";
        boss.AddComponent<MonsterStats>().SetMonsterStats(3000, 0, 10, 10);
        MonsterEngine bossEngine = boss.AddComponent<MonsterEngine>();
        bossEngine.DamageDisplayer = damageNumber;
        bossEngine.isBoss = true;
        BossHealthBar bar = boss.AddComponent<BossHealthBar>();
        // Each Bar slider gets maxValue 100, five of them on the boss.
        bar.HP0to20 = Bar(boss, "HP0to20");
        bar.HP20to40 = Bar(boss, "HP20to40");
        bar.HP40to60 = Bar(boss, "HP40to60");
        bar.HP60to80 = Bar(boss, "HP60to80");
        bar.HP80to100 = Bar(boss, "HP80to100");
        bar.textHP = Child(boss, "BossHP").AddComponent<Text>();
        boss.AddComponent<SpriteRenderer>();
        boss.AddComponent<RaidBossCubeSlimeSkills>().BulletTexture = Bullet("slime_ball", true);
        Child(boss, "Eyes").AddComponent<LookAtPlayer>();
        // PartSlime points at a separate prefab outside the boss's tree, so a copy of the boss
        // still points at that same part prefab rather than at a copy.
        RaidBossCubeSlimeEngine slime = Child(boss, "Body").AddComponent<RaidBossCubeSlimeEngine>();
        slime.PartSlime = part;
        // Range(0, 5) gives sprites cube_slime_0 to cube_slime_4.
        slime.BossSprites = Enumerable.Range(0, 5).Select(i => Art("cube_slime_" + i)).ToArray();

        GameObject lootRow = Engine.Prefab("loot_row");
        TextFieldAccess row = lootRow.AddComponent<TextFieldAccess>();
        row.quantity = Child(lootRow, "Quantity").AddComponent<Text>();
        row.image = Child(lootRow, "Icon").AddComponent<Image>();
        GameObject result = Engine.Prefab("result_screen");
        FillLootList fill = result.AddComponent<FillLootList>();
        // The sprite names equal the names in cubyMats.Loot below, in the same order.
        fill.MaterialSprites = new[] { Art("Slime Gel"), Art("Gold"), Art("Cube Core") };
        fill.Container = Child(result, "LootList");
        fill.LootPrefab = lootRow;
        // The result screen's TextFieldAccess only gets title, while the loot row's gets quantity
        // and image.
        result.AddComponent<TextFieldAccess>().title = Child(result, "Title").AddComponent<Text>();

        GameObject levelOne = Engine.Prefab("LevelOne");
        levelOne.AddComponent<LevelOne>().enemy = monster;
        RaidMats levelOneMats = levelOne.AddComponent<RaidMats>();
        levelOneMats.raidName = "Level One";
        // Level One has an empty loot list, not a null one.
        levelOneMats.Loot = new List<MaterialData>();
        GameObject cuby = Engine.Prefab("LevelRaidCuby");
        cuby.AddComponent<LevelRaidCuby>().boss = boss;
        RaidMats cubyMats = cuby.AddComponent<RaidMats>();
        cubyMats.raidName = "Cuby Raid";
        cubyMats.Loot = new List<MaterialData>
        {
            new MaterialData { name = "Slime Gel", quantity = 25 },
            new MaterialData { name = "Gold", quantity = 1500000 },
            new MaterialData { name = "Cube Core", quantity = 1 }
        };

        var managerObject = new GameObject("LevelManager");
        // Both components' Awake runs inside AddComponent, before LevelsList, LM, UIPrefab and
        // UIMain are assigned; those fields are in place by their first Start.
        LevelManager manager = managerObject.AddComponent<LevelManager>();
        // The order of LevelsList is levelOne, then cuby.
        manager.LevelsList = new[] { levelOne, cuby };
        FinishRaidSystem finish = managerObject.AddComponent<FinishRaidSystem>();
        finish.LM = manager;
        finish.UIPrefab = result;
        finish.UIMain = hud;

        // The player is a plain object, so each behaviour's Awake runs as it is added, before
        // fields such as stats.LM are set below.
        GameObject player = Body(new GameObject("Player"), 0.5f);
        player.tag = "Player";
        player.AddComponent<Moving>();
        Stats stats = player.AddComponent<Stats>();
        stats.LM = manager;
        stats.sliderHP = sliderHP;
        stats.textHP = textHP;
        // Bow hangs under the player, whose root is not a prefab, so its behaviours run.
        GameObject bow = Child(player, "Bow");
        // One arrow prefab is shared by Shooting and the first two skills.
        GameObject arrow = Bullet("arrow", false);
        bow.AddComponent<Shooting>().BulletTexture = arrow;
        bow.AddComponent<RangerSkillOne>().Bullet = arrow;
        bow.AddComponent<RangerSkillTwo>().Bullet = arrow;
        bow.AddComponent<RangerSkillThree>();
        bow.AddComponent<LookAtMouse>().cam = cam;
        return player;
    }

    /// <summary>
    /// Setting transform.parent keeps world position; every parent passed here is still at the
    /// origin, so each child sits at zero offset and then moves with its parent.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>
    /// Rigidbody2D is what the engine moves by velocity each frame, and the circle collider takes
    /// part in trigger contacts by distance against the sum of radii.
    /// </summary>
    static GameObject Body(GameObject gameObject, float radius)
    {
        gameObject.AddComponent<Rigidbody2D>();
        gameObject.AddComponent<CircleCollider2D>().radius = radius;
        return gameObject;
    }

    static GameObject Bullet(string name, bool touchPlayer)
    {
        // Bullets use radius 0.2; touchPlayer is true for the boss's slime ball and false for the
        // player's arrow.
        GameObject bullet = Body(Engine.Prefab(name), 0.2f);
        bullet.AddComponent<BulletSeeker>().touchPlayer = touchPlayer;
        return bullet;
    }

    static Slider Bar(GameObject boss, string name)
    {
        Slider slider = Child(boss, name).AddComponent<Slider>();
        slider.maxValue = 100;
        return slider;
    }

    static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }
}

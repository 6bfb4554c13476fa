using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean scene, a fresh save folder, MAIN_VAR's save strings and instance
/// as a new process has them, and a seeded Random.
/// </summary>
public abstract class GameTest
{
    protected readonly string save;

    protected GameTest()
    {
        Engine.Clear();
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        save = Path.Combine(Application.persistentDataPath, "save.json");
        foreach (string field in new[] { "jsonWeapon", "jsonSpecialist", "jsonMaterials" })
        {
            typeof(MAIN_VAR).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, "");
        }
        MAIN_VAR.MV = null;
        UnityEngine.Random.InitState(7);
    }

    protected static void Press(KeyCode key, float seconds = Engine.Step)
    {
        Engine.Hold(key, true);
        Engine.Run(seconds);
        Engine.Hold(key, false);
    }

    /// <summary>
    /// Puts the mouse over a world point, with the camera at the origin.
    /// </summary>
    protected static void Aim(Vector3 world)
    {
        Engine.SetMouse(400 + 60 * world.x, 300 + 60 * world.y);
    }

    /// <summary>
    /// What the console shows while the action runs.
    /// </summary>
    protected static string Screen(System.Action action)
    {
        TextWriter console = System.Console.Out;
        var screen = new StringWriter();
        System.Console.SetOut(screen);
        try
        {
            action();
        }
        finally
        {
            System.Console.SetOut(console);
        }
        return screen.ToString();
    }

    /// <summary>
    /// Level One with no waves (difficulty 0) and one monster from the level's own prefab at (3, 0),
    /// with the mouse on it.
    /// </summary>
    protected static MonsterStats Target(int hp, int def)
    {
        Engine.Frame();
        GameObject enemy = GameObject.Find("LevelOne(Clone)").GetComponent<LevelOne>().enemy;
        MonsterStats monster = Object.Instantiate(enemy, new Vector3(3, 0, 0), Quaternion.identity).GetComponent<MonsterStats>();
        monster.SetMonsterStats(hp, 1, def, 1);
        Aim(monster.transform.position);
        return monster;
    }

    protected static GameObject Boss()
    {
        Engine.Run(0.1f);
        return GameObject.Find("boss_cube_slime(Clone)");
    }
}

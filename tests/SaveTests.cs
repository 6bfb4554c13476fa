using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveTests
{
    static MAIN_VAR StartMainVar()
    {
        Engine.Clear();
        var main = new GameObject("MAIN_VAR");
        MAIN_VAR mv = main.AddComponent<MAIN_VAR>();
        mv.WeaponDict = new List<WeaponDictionary> { new WeaponDictionary { ID = 1 }, new WeaponDictionary { ID = 2 } };
        main.AddComponent<SaveController>();
        Engine.Frame();
        return mv;
    }

    [Fact]
    public void FirstStartWritesASaveThatTheNextStartLoads()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        string save = Path.Combine(Application.persistentDataPath, "save.json");
        StartMainVar();
        Assert.True(File.Exists(save));
        Engine.Run(5.1f);
        Assert.Contains("Test Bow", File.ReadAllText(save));
        File.WriteAllText(save, File.ReadAllText(save).Replace("Test Bow", "Saved Bow"));
        StartMainVar();
        Assert.Equal("Saved Bow", MAIN_VAR.GetChosenMainWeapon().name);
    }
}

/*
 * Serializable records for the save file and the inventory. SaveData keeps weapons, specialists
 * and materials as joined JSON strings, and the other classes are the items those strings hold.
 */
using UnityEngine;

[System.Serializable]
public class SaveData
{
    public int curExp, level;
    public string sdJsonWeapon, sdJsonSpecialist, sdJsonMaterials;
}

[System.Serializable]
public class MaterialData
{
    public string name;
    public int quantity;
}

[System.Serializable]
public class SpecialistData
{
    public int id, jobLevel, jobExp, perfection, upgrade,
                SLDamage, SLDefence, SLElement, SLEnergy,
                PDamage, PDefence, PElement, PEnergy, PFire, PWater, PLight, PShadow,
                resFire, resWater, resLight, resShadow;
    public string name, fairyElement;
}

[System.Serializable]
public class WeaponData
{
    /// <summary>
    /// dictId links a weapon to a WeaponDictionary entry by that entry's ID.
    /// </summary>
    public int id, dictId, reqLevel, dmg, critChance, critDamage, hitRate, upgradeLevel, rarityLevel,
               shellCritChance, shellEnhancedDamage, shellPercentToDamage;
    public string type, name;
}

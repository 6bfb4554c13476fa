/*
 * Reference data per weapon kind, matched to owned weapons by ID.
 */
using UnityEngine;

[System.Serializable]
public class WeaponDictionary
{
    public int ID, LevelReq, BaseDmg, HitRate, ResDrain, ElementDamage, SoftChance, SoftDamage;
    public string Name, Type;
    public Sprite icon;
}

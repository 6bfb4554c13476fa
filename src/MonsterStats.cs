/*
 * Holds a monster's combat numbers, and SetMonsterStats starts it at full health.
 */
using UnityEngine;

public class MonsterStats : MonoBehaviour
{
    public int maxHP, hp, level, def;
    public float speed;

    public void SetMonsterStats(int hp, float speed, int def, int level)
    {
        this.maxHP = hp;
        this.hp = hp;
        this.speed = speed;
        this.def = def;
        this.level = level;
    }
    /// <summary>
    /// Heals by a percent of current hp, not max, truncated and capped at maxHP: hp 50 with v 10
    /// adds 5, but hp 5 adds 0.
    /// </summary>
    public void HealPercent(int v)
    {
        hp += (int)((float)hp * v / 100f);
        if (hp > maxHP)
        {
            hp = maxHP;
        }
    }
}

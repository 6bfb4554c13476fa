/*
 * Tracks the player's current HP and MP, starting from MAIN_VAR's computed maximums. It turns
 * incoming hits into HP loss and updates the slider and the text. Reaching 0 ends the raid as a
 * loss through the LevelManager's FinishRaidSystem.
 */
using UnityEngine;
using UnityEngine.UI;

public class Stats : MonoBehaviour
{
    public LevelManager LM;
    public int curHP, curMP;
    public Slider sliderHP;
    public Text textHP;

    private void Start()
    {
        curHP = MAIN_VAR.CalcMaxHP;
        curMP = MAIN_VAR.CalcMaxMP;

        sliderHP.maxValue = MAIN_VAR.CalcMaxHP;
        sliderHP.value = curHP;
        textHP.text = curHP.ToString() + "/" + MAIN_VAR.CalcMaxHP.ToString();
    }

    public void TakeDamage(int dmg, string type, int elementDmg, string elementType)
    {
        float curDef = 0;
        float curEleDmg = elementDmg;
        // An unknown type string leaves defence at 0, and an unknown element leaves resistance at
        // 0 below.
        switch (type)
        {
            case "Melee":
                curDef = MAIN_VAR.CalcDefMelee;
                break;
            case "Ranged":
                curDef = MAIN_VAR.CalcDefRanged;
                break;
            case "Magic":
                curDef = MAIN_VAR.CalcDefMagic;
                break;
            default:
                break;
        }


        float resistence = 0f;
        switch (elementType)
        {
            case "Fire":
                resistence = MAIN_VAR.CalcResFire;
                break;
            case "Water":
                resistence = MAIN_VAR.CalcResWater;
                break;
            case "Light":
                resistence = MAIN_VAR.CalcResLight;
                break;
            case "Shadow":
                resistence = MAIN_VAR.CalcResShadow;
                break;
            default:
                break;
        }

        // Resistance is a percent: 20 elemental damage at 25 resistance becomes 15, and resistance
        // above 100 would go negative, so the result is clamped to 0.
        curEleDmg = curEleDmg - (curEleDmg * resistence / 100);

        if (curEleDmg < 0)
        {
            curEleDmg = 0;
        }

        // Example: dmg 10 with defence 4 and elemental 15 gives 21.
        float finalDmgDone = dmg - curDef + curEleDmg;

        if (finalDmgDone < 0)
        {
            // A fully blocked hit still deals 1 to 4, since the int Random.Range excludes 5.
            finalDmgDone = Random.Range(1, 5);
        }

        // The cast truncates fractional damage toward zero.
        curHP -= (int)finalDmgDone;
        textHP.text = curHP.ToString() + "/" + MAIN_VAR.CalcMaxHP.ToString();
        sliderHP.value = curHP;
        // Check if Player dies
        if (curHP <= 0)
        {
            Die();
        }
    }

    void Die()
    {
        LM.GetComponent<FinishRaidSystem>().FinishRaid(false);
    }
}

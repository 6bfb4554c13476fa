/*
 * Writes a damage value into a UI text, showing MISS instead for zero or negative damage.
 */
using UnityEngine;
using UnityEngine.UI;

public class DamageNumber : MonoBehaviour
{

    public Text text;
    public void SetDamageNumber(int damage)
    {
        if (damage <= 0)
        {
            text.text = "MISS";
        }
        else
        {
            text.text = damage.ToString();
        }
        
    }
}

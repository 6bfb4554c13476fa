/*
 * Shrinks HealthBar horizontally to the monster's hp fraction; hp 30 of 120 gives an x scale of
 * 0.25.
 */
using UnityEngine;

public class MonsterHealthBar : MonoBehaviour
{
    public GameObject HealthBar;
    MonsterStats MS = null;
    float scaleHP = 1f;
    void Start()
    {
        MS = GetComponent<MonsterStats>();              
    }


    void Update()
    {
        scaleHP = ((float)MS.hp / MS.maxHP);
        HealthBar.transform.localScale = new Vector3(scaleHP, 1, 1);
    }
}

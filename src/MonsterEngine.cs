using UnityEngine;

public class MonsterEngine : MonoBehaviour
{
    public GameObject DamageDisplayer;
    MonsterStats MS = null;
    public bool isBoss;

    void Start()
    {
        MS = GetComponent<MonsterStats>();
    }

    void Update()
    {
    }

    /// <summary>
    /// Defence is subtracted flat; a hit of 10 against def 12 gives -2, which does no harm and shows
    /// as a miss.
    /// </summary>
    public void TakenDamage(int dmgTaken)
    {
        int totalDamage = dmgTaken - MS.def;

        MS.hp -= Mathf.Max(totalDamage, 0);

        // The damage number is parented to the LevelManager so it outlives this monster.
        GameObject DD = GameObject.Instantiate(DamageDisplayer, transform.position, new Quaternion(), GameObject.Find("LevelManager").transform);
        DD.GetComponent<DamageNumber>().SetDamageNumber(totalDamage);


        if (MS.hp <= 0)
        {
            // Only a boss death ends the raid as a win.
            if (isBoss)
            {
                GameObject.Find("LevelManager").GetComponent<FinishRaidSystem>().FinishRaid(true);
            }

            Destroy(this.gameObject);
        }
    }
}

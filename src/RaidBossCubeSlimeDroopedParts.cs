/*
 * Controls a part thrown by the cube slime. For about one second it moves at speed 10 along its
 * spawn facing. PrePhase then enables the LookAtObject aimed at the boss, which was found by name
 * at Start, and slows the part to 0.5. When the part touches the boss, it heals the boss by 10% of
 * current hp and removes itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RaidBossCubeSlimeDroopedParts : MonoBehaviour
{
    bool isComingBack = false;
    public Rigidbody2D RB;
    LookAtObject loa;
    GameObject boss;
    void Start()
    {
        boss = GameObject.Find("boss_cube_slime(Clone)");
        RB = GetComponent<Rigidbody2D>();
        loa = GetComponent<LookAtObject>();
        loa.objectToLookAt = boss;
        StartCoroutine("PrePhase");
    }

    void Update()
    {
        if (isComingBack == false)
        {
            RB.velocity = transform.right * 10;
        } else
        {
            RB.velocity = transform.right * 0.5f;
        }
    }

    IEnumerator PrePhase()
    {
        yield return new WaitForSeconds(1);
        RB.velocity = Vector2.zero;
        loa.enabled = true;
        isComingBack = true;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Contacts during the outward second are ignored, so a part that spawns on the boss does
        // not heal it at once.
        if (isComingBack == false)
        {
            return;
        }

        if (collision.name.Equals("boss_cube_slime(Clone)"))
        {
            boss.GetComponent<MonsterStats>().HealPercent(10);
            Destroy(this.gameObject);
        }
    }
}

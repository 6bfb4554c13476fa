/*
 * Carries a projectile's damage payload, which the spawning script sets. On its first trigger
 * contact with the player or a monster, chosen by touchPlayer, it applies that damage and removes
 * itself.
 */
using UnityEngine;

public class BulletSeeker : MonoBehaviour {

    public int DmgToDeal;
    public int weaponLevel;
    public int defReduction;
    public int resisReduction;
    public int elementalDmg;
    public bool isCritical;
    public bool touchPlayer;
    float timeToDisappear = 3f;
    bool alreadyTouched = false;

    private void Update()
    {
        //After a few seconds disappear
        Destroy(gameObject, timeToDisappear);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Blocks a second hit in the same frame, before the deferred Destroy takes effect.
        if (alreadyTouched)
        {
            return;
        }

        // touchPlayer picks the tag to react to; any other contact is ignored and the bullet keeps
        // flying.
        if (collision.CompareTag((touchPlayer) ? "Player" : "Monster"))
        {
            if(touchPlayer)
            {
                collision.GetComponent<Stats>().TakeDamage(DmgToDeal, "Magic", elementalDmg, "Water");
            } else
            {
                collision.GetComponent<MonsterEngine>().TakenDamage(DmgToDeal);
            }


            alreadyTouched = true;
            Destroy(this.gameObject);
        }
    }
}

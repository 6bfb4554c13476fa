/*
 * Switches the cube slime's sprite by health band and throws slime parts once, when each band is
 * first entered: 5 below 80%, 4 below 60%, 3 below 40% and 2 below 20%. The hp*Activated flags,
 * all false by default, keep each throw from repeating while the check runs every frame.
 */
using UnityEngine;

public class RaidBossCubeSlimeEngine : MonoBehaviour
{
    public GameObject PartSlime;
    public Sprite[] BossSprites;
    MonsterStats MS = null;
    SpriteRenderer SR = null;
    bool hp80Activated, hp60Activated, hp40Activated, hp20Activated = false;
    void Start()
    {
        MS = GetComponentInParent<MonsterStats>();
        SR = GetComponentInParent<SpriteRenderer>();
    }

    void Update()
    {
        // At exactly 80, 60, 40 or 20 percent, no branch matches, so the sprite and flags stay
        // unchanged for that frame; above 80, the first sprite shows and nothing is thrown.
        float percentHp = ((float)MS.hp / MS.maxHP)*100f;
        if (percentHp > 40) {
            if (percentHp > 60)
            {
                if (percentHp > 80)
                {
                    SR.sprite = BossSprites[0];
                }
                else
                {
                    if (percentHp < 80)
                    {
                        SR.sprite = BossSprites[1];

                        if (hp80Activated == false)
                        {
                            ThrowParts(5);
                            hp80Activated = true;
                        }

                    }
                }
            }
            else {
                if (percentHp < 60) {
                    SR.sprite = BossSprites[2];

                    if (hp60Activated == false)
                    {
                        ThrowParts(4);
                        hp60Activated = true;
                    }
                }
            }
        } else  {

            if (percentHp > 20) {
                if (percentHp < 40)
                {
                    SR.sprite = BossSprites[3];

                    if (hp40Activated == false)
                    {
                        ThrowParts(3);
                        hp40Activated = true;
                    }

                }
            }
            else {
                if (percentHp < 20) {
                    SR.sprite = BossSprites[4];

                    if (hp20Activated == false)
                    {
                        ThrowParts(2);
                        hp20Activated = true;
                    }

                }
            }
                
        }

    }

    void ThrowParts(int quantity)
    {
        // Each part spawns with the current rotation, and then this object turns to a new random
        // angle. The first part therefore takes the old facing, each later part takes a random
        // one, and every part flies out along its facing.
        for (int i = 0; i < quantity; i++)
        {
            float rotZ = Random.Range(-180f, 180f);
            GameObject.Instantiate(PartSlime, transform.position, transform.rotation);
            transform.rotation = Quaternion.Euler(0, 0, rotZ);
        }

    }

   
}

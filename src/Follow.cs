/*
 * Moves this object at one unit per second along its child LookAtPlayer's facing, and stops it
 * once it is closer to the player than safeDistance (0.7).
 */
using UnityEngine;

public class Follow : MonoBehaviour
{
    Transform player;
    float safeDistance = 0.7f;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    void Update()
    {
        float dist = Vector2.Distance(transform.position, player.position);
        if (dist < safeDistance)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        }
        else
        {
            LookAtPlayer LAP = GetComponentInChildren<LookAtPlayer>();
            GetComponent<Rigidbody2D>().velocity = LAP.transform.right * 1;
        }
    }

}

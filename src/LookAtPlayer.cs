/*
 * Works like LookAtObject but aims at the object tagged Player, found once at Start. Other scripts
 * read its angle and its resulting facing to aim shots and movement.
 */
using UnityEngine;

public class LookAtPlayer : MonoBehaviour
{
    GameObject player;
    public float AngleRad;
    public float angle;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    void Update()
    {
        AngleRad = Mathf.Atan2(player.transform.position.y - transform.position.y, player.transform.position.x - transform.position.x);
        angle = (180 / Mathf.PI) * AngleRad;
        transform.rotation = Quaternion.Euler(0, 0, angle);
    }
}

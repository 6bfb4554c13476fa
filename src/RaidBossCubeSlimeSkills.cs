/*
 * Fires a bullet at the player once per second, aimed by the child LookAtPlayer, for 8 to 12
 * damage, since the int Random.Range excludes 13.
 */
using UnityEngine;

public class RaidBossCubeSlimeSkills : MonoBehaviour {

    public GameObject BulletTexture;
    float timer = 1f;

    void Start ()
    {

    }

    void Update () {

        if (timer <= 0f)
        {
            LookAtPlayer LAP = GetComponentInChildren<LookAtPlayer>();
            float rotZ = LAP.angle;
            // The rotation is then set to the aim angle, so the transform.right used for the
            // bullet's speed of 10 points at the player.
            GameObject bullet = GameObject.Instantiate(BulletTexture, new Vector3(transform.position.x, transform.position.y, transform.position.z), LAP.transform.rotation);
            // Rotate bullet
            transform.rotation = Quaternion.Euler(0, 0, rotZ);
            // Give it speed
            bullet.GetComponent<Rigidbody2D>().velocity = transform.right * 10f;
            bullet.GetComponent<BulletSeeker>().DmgToDeal = Random.Range(8, 13);
            timer = 1f;

        }
        else
        {
            timer -= Time.deltaTime;
        }
    }
}

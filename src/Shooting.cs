/*
 * Fires a bullet toward the mouse once per second while enabled; the Ranger skills disable this
 * component to pause it. Each bullet's damage comes from MAIN_VAR.CalculateDamage with a 1.0
 * multiplier and no bonuses.
 */
using UnityEngine;

public class Shooting : MonoBehaviour {

    public GameObject BulletTexture;
    float timer = 1f;

    void Start() {
    }

    void Update() {

        if (timer <= 0f) {
            LookAtMouse LAM = GetComponentInChildren<LookAtMouse>();
            float rotZ = LAM.angle;
            GameObject bullet = GameObject.Instantiate(BulletTexture, new Vector3(transform.position.x, transform.position.y, transform.position.z), LAM.transform.rotation);
            // Rotate bullet
            transform.rotation = Quaternion.Euler(0, 0, rotZ);
            // Give it speed
            bullet.GetComponent<Rigidbody2D>().velocity = transform.right * 10;
            CalculatedDamageData cdd = MAIN_VAR.CalculateDamage(1.0f, 0, 0, 0);

            BulletSeeker BS = bullet.GetComponent<BulletSeeker>();

            BS.DmgToDeal = cdd.damage;
			BS.elementalDmg = cdd.eleDamage;
			BS.defReduction = cdd.defDown;
			BS.resisReduction = cdd.resisDown;
            BS.weaponLevel = cdd.weaponLevel;
            BS.isCritical= cdd.isCrit;
            // Reset only after a shot; while this component is disabled, Update does not run, so
            // the remaining time is kept for when firing resumes.
            timer = 1f;
        } else {
            timer -= Time.deltaTime;
        }
    }
}

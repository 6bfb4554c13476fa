/*
 * Runs a Ranger skill on key 1. Once SkillCooldown (5 s) has charged, it freezes the player's
 * Shooting and Moving and fires one large, fast bullet after 0.7 s, with recoil pushing the player
 * back. It restores control 0.3 s later. The damage comes from MAIN_VAR.CalculateDamage and is
 * copied onto the bullet's BulletSeeker.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RangerSkillOne : MonoBehaviour
{
    public GameObject Bullet;
    float timer;
	public float SkillCooldown = 5f;
	public int SkillDamage = 130, SkillCritChanceBonus = 10, SkillCritDmgBonus = 50;
    Shooting shooting;
    Moving moving;

    void Start()
    {
        shooting = GetComponent<Shooting>();
        moving = GetComponentInParent<Moving>();
    }

    void Update()
    {
        //Adds time after time
        if (timer < SkillCooldown)
        {
            // timer starts at 0, so the first use comes after SkillCooldown seconds, and the timer
            // stops growing once it reaches that value.
            timer += Time.deltaTime;
        }

        if (Input.GetKeyDown(KeyCode.Alpha1) && timer >= SkillCooldown)
        {
            timer = 0;
            shooting.enabled = false;
            moving.enabled = false;
            // Zeroing the body keeps momentum from carrying the player while Moving is off.
            GetComponentInParent<Rigidbody2D>().velocity = new Vector2(0, 0);
            StartCoroutine("ActivateSkillSet");
        }
    }


    IEnumerator ActivateSkillSet()
    {
        yield return new WaitForSeconds(0.7f);

        Shoot();

        yield return new WaitForSeconds(0.3f);

        shooting.enabled = true;
        moving.enabled = true;
        // Clears the recoil velocity that Shoot set, before control returns.
        GetComponentInParent<Rigidbody2D>().velocity = new Vector2(0, 0);

        yield return null;
    }

    // ***SHOOTING***
    void Shoot() // Creates bullet 
    {
        LookAtMouse LAM = GetComponentInChildren<LookAtMouse>();
        float rotZ = LAM.angle;
        GameObject bullet = GameObject.Instantiate(Bullet, new Vector3(transform.position.x, transform.position.y, transform.position.z), LAM.transform.rotation);
        // Rotate bullet
        transform.rotation = Quaternion.Euler(0, 0, rotZ);
        // Give it speed
        GetComponentInParent<Rigidbody2D>().velocity = -transform.right * 10;
        // The bullet flies at 20, twice the speed of the regular shot, while the parent body got
        // the opposite push of 10.
        bullet.GetComponent<Rigidbody2D>().velocity = transform.right * 20;
        bullet.transform.localScale = new Vector3(.7f, .7f, .7f);
        CalculatedDamageData cdd = MAIN_VAR.CalculateDamage(1.0f, SkillDamage, SkillCritChanceBonus, SkillCritDmgBonus);

        BulletSeeker BS = bullet.GetComponent<BulletSeeker>();

        BS.DmgToDeal = cdd.damage;
        BS.elementalDmg = cdd.eleDamage;
        BS.defReduction = cdd.defDown;
        BS.resisReduction = cdd.resisDown;
        BS.weaponLevel = cdd.weaponLevel;
        BS.isCritical= cdd.isCrit;
    }

}

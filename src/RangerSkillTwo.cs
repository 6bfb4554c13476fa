/*
 * Runs a Ranger skill on key 2. After SkillCooldown, it locks Shooting and Moving, fires a burst
 * of four bullets 0.1 s apart with slight random spread, then restores control. Damage uses a 0.9
 * multiplier in MAIN_VAR.CalculateDamage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RangerSkillTwo : MonoBehaviour {
	public GameObject Bullet;
	public float SkillCooldown = 5f;
	public int SkillDamage = 90, SkillCritChanceBonus, SkillCritDmgBonus;
	float timer;
	Shooting shooting;
	Moving moving;
    // Start is called before the first frame update
    void Start()
    {
        shooting = GetComponent<Shooting>();
        moving = GetComponentInParent<Moving>();
    }

    // Update is called once per frame
    void Update()
    {
		//Adds time after time
		if (timer < SkillCooldown) {
			timer += Time.deltaTime;
		}

		if (Input.GetKeyDown(KeyCode.Alpha2) && timer >= SkillCooldown) {
			// timer begins at 0, so the first use waits SkillCooldown seconds from the start.
			timer = 0;
			shooting.enabled = false;
			moving.enabled = false;
			GetComponentInParent<Rigidbody2D> ().velocity = new Vector2 (0, 0);
			StartCoroutine("ActivateSkillSet");
		}
	}

	IEnumerator ActivateSkillSet()
	{
		// Runs for shot 0 to 3, which is four shots.
		for (int shot = 0; shot <= 3; shot++) {
			Shoot();
			yield return new WaitForSeconds(0.1f);
		}

		// Control returns about 0.4 s after the key press, once the last wait ends.
		shooting.enabled = true;
		moving.enabled = true;

		yield return null;
	}	

	void Shoot()
	{
		LookAtMouse LAM = GetComponentInChildren<LookAtMouse>();
		float rotZ = LAM.angle;
		// The spread is ±10% of the angle itself, so aiming at 90° varies by up to 9°, while
		// aiming at 0° has no spread.
		rotZ += Random.Range(rotZ * -0.1f, rotZ * 0.1f);
		GameObject bullet = GameObject.Instantiate(Bullet, new Vector3(transform.position.x, transform.position.y, transform.position.z), LAM.transform.rotation);
		// Rotate bullet
		transform.rotation = Quaternion.Euler(0, 0, rotZ);
		// Give it speed            
		bullet.GetComponent<Rigidbody2D>().velocity = transform.right * 10;
		CalculatedDamageData cdd = MAIN_VAR.CalculateDamage(0.9f, SkillDamage, SkillCritChanceBonus, SkillCritDmgBonus);

		BulletSeeker BS = bullet.GetComponent<BulletSeeker>();

		BS.DmgToDeal = cdd.damage;
		BS.elementalDmg = cdd.eleDamage;
		BS.defReduction = cdd.defDown;
		BS.resisReduction = cdd.resisDown;
		BS.weaponLevel = cdd.weaponLevel;
		BS.isCritical = cdd.isCrit;
	}

}

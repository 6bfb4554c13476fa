using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Skill three, key 3, raises move speed by one for SkillDuration seconds.
/// </summary>
public class RangerSkillThree : MonoBehaviour {

	public float SkillCooldown = 30, SkillDuration = 20;
	bool isActive = false;

	float timer;
	Shooting shooting;
	Moving moving;
    // Start is called before the first frame update
    void Start()
    {
		// Starts one second short of ready so the skill can be used one second in.
		timer = SkillCooldown - 1f;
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

		if (Input.GetKeyDown(KeyCode.Alpha3) && timer >= SkillCooldown) {
			timer = 0;
			shooting.enabled = false;
			moving.enabled = false;
			GetComponentInParent<Rigidbody2D> ().velocity = new Vector2 (0, 0);
			StartCoroutine("ActivateSkillSet");
		}
	}

	IEnumerator ActivateSkillSet()
	{
		yield return new WaitForSeconds(0.5f);

		// Guards against stacking the boost while an earlier activation is still running.
		if (!isActive) {
			MAIN_VAR.CalcSpeed++;
		}

		isActive = true;
		shooting.enabled = true;
		moving.enabled = true;

		yield return new WaitForSeconds(SkillDuration);

		// Only an activation that finds the boost still on takes it off, so speed never drops below base.
		if (isActive) {
			MAIN_VAR.CalcSpeed--;
			isActive = false;
		}

		yield return null;
	}

}

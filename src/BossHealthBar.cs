/*
 * Shows a boss's health as five stacked sliders, each covering a 20% band of MonsterStats hp over
 * maxHP, with a text readout beside them. Start fills every slider to the top of its band. Each
 * Update then shows the bands up to the current one and hides the bands above it. It sets the
 * current band's slider to the exact percent, while the lower bands stay full.
 */
using UnityEngine;
using UnityEngine.UI;
public class BossHealthBar : MonoBehaviour
{
    MonsterStats MS = null;
    public Slider HP0to20,HP20to40, HP40to60, HP60to80, HP80to100;
    public Text textHP;
    private float hpPerc;


    void Start()
    {
        MS = GetComponent<MonsterStats>();
        HP0to20.value = 20;
        HP20to40.value = 40;
        HP40to60.value = 60;
        HP60to80.value = 80;
        HP80to100.value = 100;

    }

    void Update()
    {
       // The float cast avoids integer division: hp 45 of 60 gives 75, and the text reads "45/60
       // (75%)".
       hpPerc = ((float)MS.hp / MS.maxHP)*100f;
	   textHP.text = MS.hp.ToString() + "/" + MS.maxHP.ToString() + " (" + hpPerc.ToString() + "%)";

        // At exactly 100% or above, the inner check fails and nothing changes, so the bars keep
        // their last values.
        if (hpPerc >= 80f)
		{
			if (hpPerc < 100f)
			{
				HP80to100.transform.gameObject.SetActive(true);
				HP60to80.transform.gameObject.SetActive(true);
				HP40to60.transform.gameObject.SetActive(true);
				HP20to40.transform.gameObject.SetActive(true);
				HP0to20.transform.gameObject.SetActive(true);
				//Set values
				HP80to100.value = hpPerc;
				HP60to80.value = 80;
				HP40to60.value = 60;
				HP20to40.value = 40;
				HP0to20.value = 20;
			}
		} else if (hpPerc >= 60f)
		{
			HP80to100.transform.gameObject.SetActive(false);
			HP60to80.transform.gameObject.SetActive(true);
			HP40to60.transform.gameObject.SetActive(true);
			HP20to40.transform.gameObject.SetActive(true);
			HP0to20.transform.gameObject.SetActive(true);
			//Set values
			HP60to80.value = hpPerc;
			HP40to60.value = 60;
			HP20to40.value = 40;
			HP0to20.value = 20;
		} else if (hpPerc >= 40f)
		{
			HP80to100.transform.gameObject.SetActive(false);
			HP60to80.transform.gameObject.SetActive(false);
			HP40to60.transform.gameObject.SetActive(true);
			HP20to40.transform.gameObject.SetActive(true);
			HP0to20.transform.gameObject.SetActive(true);
			//Set values
			HP40to60.value = hpPerc;
			HP20to40.value = 40;
			HP0to20.value = 20;
		} else if (hpPerc >= 20f)
		{
			HP80to100.transform.gameObject.SetActive(false);
			HP60to80.transform.gameObject.SetActive(false);
			HP40to60.transform.gameObject.SetActive(false);
			HP20to40.transform.gameObject.SetActive(true);
			HP0to20.transform.gameObject.SetActive(true);
			//Set values
			HP20to40.value = hpPerc;
			HP0to20.value = 20;
		} else
		{
			HP80to100.transform.gameObject.SetActive(false);
			HP60to80.transform.gameObject.SetActive(false);
			HP40to60.transform.gameObject.SetActive(false);
			HP20to40.transform.gameObject.SetActive(false);
			HP0to20.transform.gameObject.SetActive(true);
			//Set values
			HP0to20.value = hpPerc;
		}
    }
}

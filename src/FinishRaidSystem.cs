/*
 * Ends the current raid: it hides the selected level and the main UI, destroys every object tagged
 * Monster, and builds a result title from the level's RaidMats name. A coroutine then waits the
 * delay and spawns the result screen under this object. On success the screen lists the level's
 * loot and each material is added to the stored totals.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FinishRaidSystem : MonoBehaviour
{
    public LevelManager LM;
    private List<MaterialData> raidMatsList;
    public GameObject UIPrefab, UIMain;
    int secs = 1; // время задержки появления титлов в секундах
    RaidMats RM;
    private string title;

    public void FinishRaid(bool isSuccessfull)
    {
        RM = LM.GetSelectedLevel().GetComponent<RaidMats>();
        raidMatsList = RM.Loot;
        LM.GetSelectedLevel().SetActive(false);
        UIMain.SetActive(false);
        GameObject[] monsters = GameObject.FindGameObjectsWithTag("Monster");
        foreach (GameObject monster in monsters)
        {
            Destroy(monster);
        }
        if (isSuccessfull)
        {
            title = string.Format("{0} was finished successfully!", RM.raidName);
        }
        else
        {
            title = string.Format("You failed {0}!", RM.raidName);
            // secs stays 0 on this instance after a failure, so later successful finishes also
            // skip the delay.
            secs = 0;
        }
        StartCoroutine("UIScreenCreate", isSuccessfull);
    }

    IEnumerator UIScreenCreate(bool isSuccessfull)
    {
        yield return new WaitForSeconds(secs);
        // The prefab must carry both FillLootList and TextFieldAccess components.
        GameObject UIScreen = Instantiate(UIPrefab, transform, false);
        if (isSuccessfull)
        {
            UIScreen.GetComponent<FillLootList>().Fill(raidMatsList);
            foreach (MaterialData md in raidMatsList)
            {
                MAIN_VAR.AddAmountOfMaterial(md.name, md.quantity);
            }
        }
        UIScreen.GetComponent<TextFieldAccess>().title.text = title;
    }
}

/*
 * Adds one row from Template under this transform for each entry in MAIN_VAR.wd, labelled with the
 * entry's name; repeated calls add the rows again.
 */
using UnityEngine;

public class ListItemSetter : MonoBehaviour
{
    public GameObject Template;

    public void AddWeapons()
    {
        foreach (WeaponData item in MAIN_VAR.wd)
        {
            GameObject listElement = Instantiate(Template, this.transform);
            NameSetter NS = listElement.GetComponent<NameSetter>();
            NS.SetName(item.name);
        }
    }
}

/*
 * On start, instantiates under this object the first level prefab whose name equals the stored
 * level type; if none matches, SelectedLevel keeps whatever was assigned.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public GameObject[] LevelsList;
    public GameObject SelectedLevel;
    private void Start()
    {
        foreach (GameObject go in LevelsList)
        {
            if (go.name == MAIN_VAR.levelType) // Instantiating selected level
            {
                SelectedLevel = Instantiate(go, transform);
                return;
            }
        }
        return;
    }

    public GameObject GetSelectedLevel()
    {
        return SelectedLevel;
    }
}

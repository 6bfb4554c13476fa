/*
 * Builds one loot entry under the container per material in the list, each showing the material's
 * formatted quantity and the first sprite whose name contains the material name.
 */
using System.Collections.Generic;
using UnityEngine;

public class FillLootList : MonoBehaviour
{
    public Sprite[] MaterialSprites;
    public GameObject Container, LootPrefab;

    public void Fill(List<MaterialData> mdList)
    {
        foreach (MaterialData md in mdList)
        {
            TextFieldAccess tfa = Instantiate(LootPrefab, Container.transform, false).GetComponent<TextFieldAccess>();
            tfa.quantity.text = MAIN_VAR.GetFriendlyAmount(md.quantity);
            tfa.image.sprite = GetSpriteByName(md.name);
        }
    }

    private Sprite GetSpriteByName(string name)
    {
        foreach (Sprite s in MaterialSprites)
        {
            if (s.name.Contains(name))
            {
                return s;
            }
        }
        // With no matching sprite the first one is used, so the array needs at least one entry.
        return MaterialSprites[0];
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a list entry's name in the entry's Text.
/// </summary>
public class NameSetter : MonoBehaviour
{
    public void SetName(string itemName)
    {
        GetComponentInChildren<Text>().text = itemName;
    }
}

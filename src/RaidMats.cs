/*
 * Holds a raid's display name and the materials it awards.
 */
using System.Collections.Generic;
using UnityEngine;

public class RaidMats : MonoBehaviour
{
    public string raidName;
    public List<MaterialData> Loot;
}

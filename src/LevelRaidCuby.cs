using UnityEngine;

public class LevelRaidCuby : MonoBehaviour
{
    public GameObject boss;

    // Start is called before the first frame update
    void Start()
    {
        var spawnPos = new Vector2(0, 0);
        // One boss spawns on a circle of radius 5 around the origin.
        spawnPos += Random.insideUnitCircle.normalized * 5;
        Instantiate(boss, spawnPos, Quaternion.identity);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

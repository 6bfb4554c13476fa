using UnityEngine;

public class LevelOne : MonoBehaviour
{
    public GameObject enemy;
    public int StandardMonstersQuantity = 20; // количество монстров для нормального уровня
    public int SecondsBetweenWaves = 10; // секунды между волнами
    public int MonstersSpawned = 5; // столько заспавнится монстров за раз

    float timer = 0;
    int levelMonstersQuantity; // посчитанное количество монстров для левела

    // Start is called before the first frame update
    void Start()
    {
        // Example: difficulty 3 times 20 gives 60 monsters in total.
        levelMonstersQuantity = MAIN_VAR.levelDifficulty * StandardMonstersQuantity; // рассчитали сколько монстров будет для данного режима
        // Starting two seconds short makes the first wave arrive two seconds after start.
        timer = SecondsBetweenWaves - 2;
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if (timer >= SecondsBetweenWaves)
        {
            NextWave();
            timer = 0;
        }
    }

    private void NextWave()
    {
        if (levelMonstersQuantity <= 0)
        {
            Debug.Log("[INFO] No more monsters to spawn...");
            return;
        }
        // Wave size scales with difficulty and is capped by what remains. Example: 60 total in
        // waves of 15 gives four waves, then spawning stops.
        var monsters = MAIN_VAR.levelDifficulty * MonstersSpawned;
        if (monsters > levelMonstersQuantity) // проверка с количеством монстров выше
        {
            monsters = levelMonstersQuantity;
        }
        SpawnMonsters(monsters);
        levelMonstersQuantity -= monsters; // обновили :)
        Debug.Log("[INFO] New wave approaches... Monsters spawned: " + monsters);
    }
    private void SpawnMonsters(int v)
    {
        for (int i = 0; i < v; i ++)
        {
            var spawnPos = new Vector2(0, 0);
            // Spawn points lie on a circle of radius 10 around the origin.
            spawnPos += Random.insideUnitCircle.normalized * 10;
            var monsterObj = Instantiate(enemy, spawnPos, Quaternion.identity);
            var monsterStats = monsterObj.GetComponent<MonsterStats>();
            monsterStats.SetMonsterStats(50, 1.5f, 0, 1);
        }
    }
}

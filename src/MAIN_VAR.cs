/*
 * Keeps the player's inventory and derived combat stats in static fields shared across scenes,
 * through one instance that survives scene loads. On start it loads the save through a
 * SaveController on the same object, switches to the main menu scene, rebuilds the weapon,
 * specialist and material lists from stored JSON strings, seeds defaults for empty lists and
 * calculates stats. Every five seconds Save serializes the lists back, rewrites the save and
 * recalculates stats. CalculateDamage reads the fields CalculateStats fills, and both need the
 * chosen weapon and specialist IDs to exist in their lists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MAIN_VAR : MonoBehaviour
{
    /// <summary>
    /// Save record reused by every Save, and the controller on this object that reads and writes
    /// it.
    /// </summary>
    private static SaveData sd = null;
    private static SaveController sc = null;
    /// <summary>
    /// Serialized forms of the three lists, each item's JSON followed by '+'; they sit between the
    /// lists and the save record in both directions.
    /// </summary>
    private static string jsonWeapon = "", jsonSpecialist = "", jsonMaterials = "";
    /// <summary>
    /// Reference data set on this instance rather than statically; CalculateStats reads it, so that
    /// method cannot be static, and entries are matched by ID to each weapon's dictId.
    /// </summary>
    [SerializeField]
    public List<WeaponDictionary> WeaponDict;
    /// <summary>
    /// Owned weapons, specialists and materials; the list builders replace these with new lists on
    /// load.
    /// </summary>
    public static List<WeaponData> wd = new List<WeaponData>();
    public static List<SpecialistData> SD = new List<SpecialistData>();
    public static List<MaterialData> MD = new List<MaterialData>();

    /// <summary>
    /// IDs are matched against each item's id field in wd and SD, not list positions.
    /// </summary>
    public static int ChosenMainWeaponId = 1, ChosenSecondWeaponId = 2, ChosenSpecialistId = 1;

    /// <summary>
    /// LevelOne multiplies its total monster count and its wave size by this.
    /// </summary>
    public static int levelDifficulty = 1; // MULTIPLIER: NORMAL - 1, RAID - 3, SPECIAL - 5, HELL - 10
    /// <summary>
    /// LevelManager instantiates the level prefab whose name equals this string.
    /// </summary>
    public static string levelType = "LevelOne";

    /// <summary>
    /// Base values that CalculateStats adds weapon, level and specialist bonuses to.
    /// </summary>
    public static int baseHP = 100, baseMP = 70, baseMainDMG = 5, baseSecDMG = 5,
                       baseDefMelee = 5, baseDefRanged = 5, baseDefMagic = 7,
                       baseDodge = 5, baseMainHitRate = 5, baseSecHitRate = 5;
    public static float baseSpeed = 1f;

    /// <summary>
    /// Derived stats that CalculateStats zeroes and recomputes on each call; CalculateDamage reads
    /// the main weapon, elemental and soft-hit ones.
    /// </summary>
    public static int CalcMaxHP = 0, CalcMaxMP = 0, CalcMainDMG = 0, CalcMainDMGMin = 0, CalcMainDMGMax = 0,
                    CalcMainCritChance = 0, CalcMainCritDmg = 0, CalcMainHitRate = 0, CalcSecDMG = 0,
                    CalcSecDMGMin = 0, CalcSecDMGMax = 0, CalcSecCritChance = 0, CalcSecCritDmg = 0, CalcSecHitRate = 0,
                    CalcDefMelee = 0, CalcDefRanged = 0, CalcDefMagic = 0, CalcDodge = 0, CalcSoftChance = 0, CalcSoftDamage = 0,
                    CalcElementalDamage = 0;
    /// <summary>
    /// After CalculateStats, CalcSLDmg holds the specialist upgrade times five.
    /// </summary>
    public static int CalcSLDmg = 0, CalcSLDef = 0, CalcSLEle = 0, CalcSLEnergy = 0;
    /// <summary>
    /// The damage, hit rate, crit, HP and MP bonuses come from the upgrade loop, the resistances
    /// from the specialist record.
    /// </summary>
    public static int CalcSPBonusDamage = 0, CalcSPBonusCritChance = 0, CalcSPBonusCritDamage = 0,
                       CalcSPBonusDef = 0, CalcSPBonusAllres = 0, CalcSPBonusHitrate = 0,
                       CalcSPBonusHP = 0, CalcSPBonusMP = 0, CalcSPBonusDodge = 0, CalcSPBonusElement = 0,
                       CalcSPResFire = 0, CalcSPResWater = 0, CalcSPResLight = 0, CalcSPResShadow = 0,
                       CalcResFire = 0, CalcResWater = 0, CalcResLight = 0, CalcResShadow = 0;
    public static float CalcSpeed = 1;
    public static int curExp = 0, maxExp = 100, level = 1, jobExpMax = 100;
    public static string SpName = "";
    public static MAIN_VAR MV;

    private void Start()
    {
        InitialLoadSavingSystem();
        // Invoked by method name, so renaming Save stops autosaving without an error.
        InvokeRepeating("Save", 5, 5); // autosaving every 5 seconds
    }
    private void InitialLoadSavingSystem()
    {
        // LOAD GAME STATE HERE
        sc = GetComponent<SaveController>();
        sd = sc.LoadGame();
        // A null result is treated as no save yet, and a new record is filled from the current
        // JSON strings.
        if (sd == null)
        {
            // if there is no save data create new and save something
            sd = new SaveData();
            sd.sdJsonWeapon = jsonWeapon;
            sd.sdJsonSpecialist = jsonSpecialist;
            sd.sdJsonMaterials = jsonMaterials;
            Debug.Log("NEW DATA CREATED");
        }
        else
        {
            // if it is use it
            jsonWeapon = sd.sdJsonWeapon;
            jsonSpecialist = sd.sdJsonSpecialist;
            jsonMaterials = sd.sdJsonMaterials;
            Debug.Log("LOADED SAVED DATA");
        }

        // The record is written back right away in both cases, before any list is rebuilt.
        sc.SaveGame(sd);
        // The new scene loads on the next frame, so the rebuilding below still runs first; this
        // object survives the switch through DontDestroyOnLoad in Awake.
        SceneManager.LoadScene("MainMenu");

        // load from save
        makeWeaponListFromWeaponJson();
        makeSpecialistListFromSpecialistJson();
        makeMaterialsListFromMaterialJson();
        // First-run defaults: starter weapons with IDs 1 and 2 match the default main and
        // secondary choices; they reach the save file only at the next Save.
        if (wd.Count == 0) // IF JSON EMPTY, FILL WITH SOMETHING
        {
            wd.Add(new WeaponData()
            {
                id = 1,
                dictId = 1,
                critChance = 15,
                critDamage = 130,
                dmg = 200,
                hitRate = 10,
                name = "Test Bow",
                rarityLevel = 0,
                upgradeLevel = 0,
                reqLevel = 1,
                type = "Bow"
            });

            wd.Add(new WeaponData()
            {
                id = 2,
                dictId = 2,
                critChance = 15,
                critDamage = 150,
                dmg = 8,
                hitRate = 7,
                name = "Test Dagger",
                rarityLevel = 0,
                upgradeLevel = 0,
                reqLevel = 1,
                type = "Dagger"
            });
        }
        // A default specialist with ID 1 matches the default ChosenSpecialistId, so CalculateStats
        // below finds it.
        if (SD.Count == 0)
        {
            SD.Add(new SpecialistData()
            {
                id = 1,
                fairyElement = "Water",
                jobExp = 0,
                jobLevel = 1,
                name = "Ranger",
                perfection = 0,
                PDamage = 0,
                PDefence = 0,
                PElement = 0,
                PEnergy = 0,
                PFire = 0,
                PWater = 0,
                PLight = 0,
                PShadow = 0,
                resFire = 3,
                resWater = 13,
                resLight = 7,
                resShadow = 5,
                upgrade = 0
            });
        }
        // With the default weapons, WeaponDict needs entries with ID 1 and 2, since their dictId
        // values are looked up there.
        CalculateStats();
    }

    // UTILS
    private void makeWeaponJsonFromWeaponList()
    {
        // Each item becomes its JsonUtility text followed by '+', so two weapons give "A+B+" and a
        // non-empty string ends with the separator.
        jsonWeapon = "";
        foreach (WeaponData w in wd)
        {
            jsonWeapon += JsonUtility.ToJson(w) + "+";
        }
    }
    private void makeWeaponListFromWeaponJson()
    {
        // Splitting "A+B+" gives A, B and an empty piece; the loop stops at the first empty piece,
        // so an empty string yields an empty list.
        wd = new List<WeaponData>();
        string[] jsons = jsonWeapon.Split('+');
        foreach (string s in jsons)
        {
            if (s == "") break;
            wd.Add(JsonUtility.FromJson<WeaponData>(s));
        }
    }

    private void makeSpecialistJsonFromSpecialistList()
    {
        jsonSpecialist = "";
        foreach (SpecialistData s in SD)
        {
            jsonSpecialist += JsonUtility.ToJson(s) + "+";
        }
    }
    private void makeSpecialistListFromSpecialistJson()
    {
        SD = new List<SpecialistData>();
        string[] jsons = jsonSpecialist.Split('+');
        foreach (string s in jsons)
        {
            if (s == "") break;
            SD.Add(JsonUtility.FromJson<SpecialistData>(s));
        }
    }

    private void makeMaterialJsonFromMaterialList()
    {
        jsonMaterials = "";
        foreach (MaterialData s in MD)
        {
            jsonMaterials += JsonUtility.ToJson(s) + "+";
        }
    }
    private void makeMaterialsListFromMaterialJson()
    {
        MD = new List<MaterialData>();
        string[] jsons = jsonMaterials.Split('+');
        foreach (string s in jsons)
        {
            if (s == "") break;
            MD.Add(JsonUtility.FromJson<MaterialData>(s));
        }
    }

    private void Awake()
    {
        // Any later instance destroys its own object, leaving MV on the first; DontDestroyOnLoad
        // below is called in both branches.
        if (MV != null)
        {
            Destroy(gameObject);
        }
        else
        {
            MV = this;
        }
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Zeroes every derived stat, then rebuilds them from the chosen weapons, their dictionary
    /// entries, the chosen specialist's upgrade and resistances, and the player level.
    /// </summary>
    public void CalculateStats()
    {
        // Calculate and assign base values
        CalcMaxHP = 0;
        CalcMaxMP = 0;
        CalcMainDMG = 0;
        CalcMainDMGMin = 0;
        CalcMainDMGMax = 0;
        CalcMainCritChance = 0;
        CalcMainCritDmg = 0;
        CalcMainHitRate = 0;
        CalcSecDMG = 0;
        CalcSecDMGMin = 0;
        CalcSecDMGMax = 0;
        CalcSecCritChance = 0;
        CalcSecCritDmg = 0;
        CalcSecHitRate = 0;
        CalcDefMelee = 0;
        CalcDefRanged = 0;
        CalcDefMagic = 0;
        CalcDodge = 0;
        CalcSoftChance = 0;
        CalcSoftDamage = 0;
        CalcElementalDamage = 0;
        CalcSLDmg = 0;
        CalcSLDef = 0;
        CalcSLEle = 0;
        CalcSLEnergy = 0;
        CalcSPBonusDamage = 0;
        CalcSPBonusCritChance = 0;
        CalcSPBonusCritDamage = 0;
        CalcSPBonusDef = 0;
        CalcSPBonusAllres = 0;
        CalcSPBonusHitrate = 0;
        CalcSPBonusHP = 0;
        CalcSPBonusMP = 0;
        CalcSPBonusDodge = 0;
        CalcSPBonusElement = 0;
        CalcSPResFire = 0;
        CalcSPResWater = 0;
        CalcSPResLight = 0;
        CalcSPResShadow = 0;
        CalcResFire = 0;
        CalcResWater = 0;
        CalcResLight = 0;
        CalcResShadow = 0;

        // Each chosen ID must exist in wd and SD, and each chosen weapon's dictId in WeaponDict;
        // Find returns null otherwise and the member reads below throw NullReferenceException.
        WeaponData chosenMain = GetChosenMainWeapon(),
                   chosenSec = GetChosenSecWeapon();
        var chosenMainWepDict = WeaponDict.Find(a => a.ID == chosenMain.dictId);
        var chosenSecWepDict = WeaponDict.Find(a => a.ID == chosenSec.dictId);
        var chosenSp = SD.Find(b => b.id == ChosenSpecialistId);
        SpName = chosenSp.name;
        CalcSLDmg = chosenSp.SLDamage;
        CalcSLDef = chosenSp.SLDefence;
        CalcSLEle = chosenSp.SLElement;
        CalcSLEnergy = chosenSp.SLEnergy;

        // This replaces the SLDamage value copied above and becomes the loop bound: upgrade 2
        // gives 10, upgrade 20 gives 100.
        CalcSLDmg = chosenSp.upgrade * 5; // каждый левел апгрейда дает пять бонусов
        Debug.Log("Upgrade SP: " + chosenSp.upgrade);

        // специальный бонус в зависимости от левела
        for (int i = 0; i <= CalcSLDmg; i++)
        {
            // Adds the bonus of every level from 1 up to the bound inclusive, so bonuses
            // accumulate. Upgrade 2 (bound 10): level 1 gives 10, levels 2 to 9 give 5 each for
            // 40, level 10 gives 5 more and 10 hit rate, 55 damage in total. Levels above 100
            // reach the default branch and add nothing.
            switch (i)
            {
                case 1: // +10 DMG (first gem)
                    {
                        CalcSPBonusDamage += 10;
                        break;
                    }
                case 10: // +5 DMG, +10 HR
                    {
                        CalcSPBonusDamage += 5;
                        CalcSPBonusHitrate += 10;
                        break;
                    }
                case 20: // +6 DMG, +2 CRIT
                    {
                        CalcSPBonusDamage += 6;
                        CalcSPBonusCritChance += 2;
                        break;
                    }
                case 30: // +12 DMG, +10 HR
                    {
                        CalcSPBonusDamage += 12;
                        CalcSPBonusHitrate += 10;
                        break;
                    }
                case 40: // +8 DMG, +10 CRIT DMG
                    {
                        CalcSPBonusDamage += 8;
                        CalcSPBonusCritDamage += 10;
                        break;
                    }
                case 50: // +9 DMG, +200 HP, +200 MP
                    {
                        CalcSPBonusDamage += 9;
                        CalcSPBonusHP += 200;
                        CalcSPBonusMP += 200;
                        break;
                    }
                case 60: // +10 DMG, 15 HR
                    {
                        CalcSPBonusDamage += 10;
                        CalcSPBonusHitrate += 15;
                        break;
                    }
                case 70: // +16 DMG, +15 HR
                    {
                        CalcSPBonusDamage += 16;
                        CalcSPBonusHitrate += 15;
                        break;
                    }
                case 80: // +13 DMG, +3 Crit
                    {
                        CalcSPBonusDamage += 13;
                        CalcSPBonusCritChance += 3;
                        break;
                    }
                case 90: // +14 DMG, +20 CD
                    {
                        CalcSPBonusDamage += 14;
                        CalcSPBonusCritDamage += 20;
                        break;
                    }
                case 95: // +16 DMG
                    {
                        CalcSPBonusDamage += 16;
                        break;
                    }
                // Fall-through: 96 and 97 each add 17, and 98 and 99 each add 20.
                case 96: // +17 DMG
                case 97: // +17 DMG
                    {
                        CalcSPBonusDamage += 17;
                        break;
                    }
                case 98: // +20 DMG
                case 99: // +20 DMG
                    {
                        CalcSPBonusDamage += 20;
                        break;
                    }
                case 100: // +25 DMG, +3 Crit, +20 CD, +200 HP, +200 MP
                    {
                        CalcSPBonusDamage += 25;
                        CalcSPBonusCritChance += 3;
                        CalcSPBonusCritDamage += 20;
                        CalcSPBonusHP += 200;
                        CalcSPBonusMP += 200;
                        break;
                    }
                // Levels without their own case add damage by band, from 5 for levels 2 to 9 up to
                // 15 for 91 to 94; level 0 and levels above 100 add nothing.
                default:
                    {
                        if (i == 0)
                        {
                            break;
                        }
                        if (i <= 9)
                        {
                            CalcSPBonusDamage += 5;
                        }
                        else if (i <= 19)
                        {
                            CalcSPBonusDamage += 6;
                        }
                        else if (i <= 29)
                        {
                            CalcSPBonusDamage += 7;
                        }
                        else if (i <= 39)
                        {
                            CalcSPBonusDamage += 8;
                        }
                        else if (i <= 49)
                        {
                            CalcSPBonusDamage += 9;
                        }
                        else if (i <= 59)
                        {
                            CalcSPBonusDamage += 10;
                        }
                        else if (i <= 69)
                        {
                            CalcSPBonusDamage += 11;
                        }
                        else if (i <= 79)
                        {
                            CalcSPBonusDamage += 13;
                        }
                        else if (i <= 89)
                        {
                            CalcSPBonusDamage += 14;
                        }
                        else if (i <= 94)
                        {
                            CalcSPBonusDamage += 15;
                        }
                        break;
                    }
            }
        }
        Debug.Log("Sl bonus damage: " + CalcSPBonusDamage);
        // Calc equipment bonuses (from levels)
        var levelDamageBonus = (level * 2);
        var levelHRBonus = (level * 3);

        // Calculate weapon base values
        CalcMainDMG = baseMainDMG + chosenMain.dmg + levelDamageBonus + chosenMain.shellEnhancedDamage + CalcSPBonusDamage;
        CalcMainDMGMin = (int)(CalcMainDMG * 0.9f);
        CalcMainDMGMax = (int)(CalcMainDMG * 1.1f);
        CalcMainHitRate = baseMainHitRate + chosenMain.hitRate + levelHRBonus;
        CalcMainCritChance = chosenMain.critChance;
        CalcMainCritDmg = chosenMain.critDamage;
        // The level and specialist damage bonuses apply to the secondary weapon too.
        CalcSecDMG = baseSecDMG + chosenSec.dmg + levelDamageBonus + chosenSec.shellEnhancedDamage + CalcSPBonusDamage;
        CalcSecDMGMin = (int)(CalcSecDMG * 0.9f);
        CalcSecDMGMax = (int)(CalcSecDMG * 1.1f);
        CalcSecHitRate = baseSecHitRate + chosenSec.hitRate + levelHRBonus;
        CalcSecCritChance = chosenSec.critChance;
        CalcSecCritDmg = chosenSec.critDamage;
        // Calculate extra hit values 
        CalcSoftChance = chosenMainWepDict.SoftChance + chosenSecWepDict.SoftChance;
        CalcSoftDamage = chosenMainWepDict.SoftDamage + chosenSecWepDict.SoftDamage;
        CalcElementalDamage = chosenMainWepDict.ElementDamage;

        // CALCULATE SELECTED SP RESISTANCES
        CalcSPResFire = chosenSp.resFire + chosenSp.PFire;
        CalcSPResWater = chosenSp.resWater + chosenSp.PWater;
        CalcSPResLight = chosenSp.resLight + chosenSp.PLight;
        CalcSPResShadow = chosenSp.resShadow + chosenSp.PShadow;

        // ADD TO COMMON VALUES
        CalcResFire = CalcSPResFire;
        CalcResWater = CalcSPResWater;
        CalcResLight = CalcSPResLight;
        CalcResShadow = CalcSPResShadow;
        // Both were zeroed above, so this sets 100 + CalcSPBonusHP, e.g. 100 + 200 = 300 once the
        // upgrade bound reaches 50.
        CalcMaxHP += baseHP + CalcSPBonusHP;
        CalcMaxMP += baseMP + CalcSPBonusMP;
    }

    // GETTERS
    public static WeaponData GetChosenMainWeapon()
    {
        // Returns null when no weapon has the chosen ID.
        return wd.Find(weapon => weapon.id == ChosenMainWeaponId);
    }
    public static WeaponData GetChosenSecWeapon()
    {
        return wd.Find(weapon => weapon.id == ChosenSecondWeaponId);
    }
    public static SpecialistData GetChosenSpecialist()
    {
        return SD.Find(specialist => specialist.id == ChosenSpecialistId);
    }
    /// <summary>
    /// Returns the quantity of the last entry whose name matches exactly and case-sensitively, or 0
    /// when none does.
    /// </summary>
    public static int GetAmountOfMaterial(string name)
    {
        int quantity = 0;
        foreach (MaterialData md in MD)
        {
            if (md.name.Equals(name))
            {
                quantity = md.quantity;
            }
        }
        return quantity;
    }
    /// <summary>
    /// Adds to the first entry with this name, or appends a new entry when none exists and amount
    /// is not negative, so zero creates an entry holding 0. A removal that would go below zero
    /// changes nothing and returns false: with 5 stored, -7 fails and -5 leaves 0.
    /// </summary>
    public static bool AddAmountOfMaterial(string name, int amount)
    {
        foreach (MaterialData md in MD)
        {
            if (md.name.Equals(name))
            {
                if (amount < 0 && (md.quantity + amount) < 0)
                {
                    return false;
                }
                else
                {
                    // MaterialData is a class, so this changes the entry held in MD itself.
                    md.quantity += amount;
                    return true;
                }
                
            }
        }
        if (amount < 0)
        {
            return false;
        }
        MaterialData newMd = new MaterialData()
        {
            name = name,
            quantity = amount
        };
        MD.Add(newMd);
        return true;
    }
    /// <summary>
    /// Maps 0 to 10 to tier names; any other value gives an empty string.
    /// </summary>
    public static string GetRarityName(int rarity)
    {
        string rarityName;
        switch (rarity)
        {
            case 0:
                {
                    rarityName = "Casual";
                    break;
                }
            case 1:
                {
                    rarityName = "Useful";
                    break;
                }
            case 2:
                {
                    rarityName = "Good";
                    break;
                }
            case 3:
                {
                    rarityName = "High quality";
                    break;
                }
            case 4:
                {
                    rarityName = "Excellent";
                    break;
                }
            case 5:
                {
                    rarityName = "Ancient";
                    break;
                }
            case 6:
                {
                    rarityName = "Mysterious";
                    break;
                }
            case 7:
                {
                    rarityName = "Legendary";
                    break;
                }
            case 8:
                {
                    rarityName = "Phenomenal";
                    break;
                }
            case 9:
                {
                    rarityName = "Heroic";
                    break;
                }
            case 10:
                {
                    rarityName = "Godlike";
                    break;
                }
            default:
                {
                    rarityName = "";
                    break;
                }
        }
        return rarityName;
    }
    /// <summary>
    /// Below one million, uses the culture's thousands separator, e.g. 12345 as 12,345 under an
    /// English culture; below one billion it shows millions with two decimals, e.g. 2500000 as
    /// 2.50m; larger amounts show billions, e.g. 1500000000 as 1.50b. Negative amounts all take the
    /// first branch.
    /// </summary>
    public static string GetFriendlyAmount(int amount)
    {
        string result;
        if (amount < 1000000)
        {
            result = string.Format("{0:n0}",amount);
        }
        else if (amount < 1000000000)
        {
            result = string.Format("{0:f2}m", amount / 1000000.0f);
        }
        else
        {
            result = string.Format("{0:F2}b", amount / 1000000000.0f);
        }
        return result;
    }
    // Calculate damage for ONE script
    public static CalculatedDamageData CalculateDamage(float damageMultiplier, int damageBaseAdd, int critChanceAdd, int critDmgAdd)
    {
        // Uses only the main weapon's derived stats. Crit and soft hit each roll Random.Range(0,
        // 100), an integer from 0 to 99, so a chance of 25 succeeds on 25 of the 100 values, 100
        // or more always succeeds and 0 or less never does.
        bool isCrit = false;
        var dmg = (CalcMainDMG + damageBaseAdd) * damageMultiplier;
        var eleDmg = CalcElementalDamage * damageMultiplier;

        // CRIT DMG MODIFIER
        var critChanceSum = CalcMainCritChance + critChanceAdd;
        if (Random.Range(0, 100) < critChanceSum)
        {
            // Example: 207 base with crit damage 130 gives 207 + 207 × 1.3 = 476.1; a soft hit
            // then scales that result again, so the two stack multiplicatively.
            dmg = dmg + dmg * ((CalcMainCritDmg + critDmgAdd) / 100.0f);
            eleDmg = eleDmg + eleDmg * ((CalcMainCritDmg + critDmgAdd) / 100.0f);
            isCrit = true; // MARK AS CRIT FOR TEXT FIELD
        }

        // SOFT HIT
        var softChanceSum = CalcSoftChance;
        if (Random.Range(0, 100) < softChanceSum)
        {
            dmg = dmg + dmg * (CalcSoftDamage / 100.0f);
            eleDmg = eleDmg + eleDmg * (CalcSoftDamage / 100.0f);
        }
        // Final spread of 90% to 110%, both ends included, then truncation to int in the result;
        // 476.1 lands between about 428.5 and 523.7.
        dmg = Random.Range(dmg * 0.9f, dmg * 1.1f);
        eleDmg = Random.Range(eleDmg * 0.9f, eleDmg * 1.1f);

        // weaponLevel looks up the main weapon again, so this also needs the chosen main ID to
        // exist.
        return new CalculatedDamageData()
        {
            damage = (int)dmg,
            eleDamage = (int)eleDmg,
            defDown = 0,
            resisDown = 0,
            isCrit = isCrit,
            weaponLevel = GetChosenMainWeapon().upgradeLevel
        };
    }

    // SAVING
    public void Save()
    {
        // Rebuilds all three JSON strings from the current lists, replaces the stored save through
        // the controller, then recalculates stats from the current choices.
        makeWeaponJsonFromWeaponList();
        makeSpecialistJsonFromSpecialistList();
        makeMaterialJsonFromMaterialList();
        // sc and sd are set in InitialLoadSavingSystem, so Save must not run before Start; the
        // InvokeRepeating there guarantees this for the autosave.
        sc.DeleteGame();
        sd.sdJsonWeapon = jsonWeapon;
        sd.sdJsonSpecialist = jsonSpecialist;
        sd.sdJsonMaterials = jsonMaterials;
        sc.SaveGame(sd);
        CalculateStats();
    }

    // HELPER FUNC
    public void DeleteSavedData()
    {
        sc.DeleteGame();
    }

    // QUIT BUTTON CALLBACK
    private void Update()
    {
        // GetKey is true on every frame the key is held; Application.Quit has no effect in the
        // editor.
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
        // QUIT AND DELETES SAVED DATA IF x PRESSED
        if (Input.GetKey(KeyCode.X))
        {
            DeleteSavedData();
            Application.Quit();
        }
    }
}





/// <summary>
/// Result of CalculateDamage: truncated damage and elemental damage, a crit flag and the main
/// weapon's upgrade level; defDown and resisDown are set to 0 there.
/// </summary>
public class CalculatedDamageData
{
    public int damage, eleDamage, resisDown, defDown, weaponLevel;
    public bool isCrit;
}

/*
 * Persistent store for the game's data across scenes. Awake lists the level files
 * Resources/Levels/0, 1, 2 and so on up to the first gap, then merges each level's saved rating
 * and lock from PlayerPrefs. LoadLevel copies one deserialized level into the "Actual level"
 * fields that the level scene reads. UpdateLevelData and ResetUserData write progress back to
 * PlayerPrefs and save it at once. The asset fields are filled when the prefab is built, not by
 * this class.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Persistent store of the game's assets, the player's progress and the data of the level being
/// played, read from Resources/Levels.
/// </summary>
public class DataManager : MonoBehaviour
{
    /// <summary>
    /// Each Awake overwrites this, so the most recently woken DataManager is the one other scripts
    /// reach.
    /// </summary>
    public static DataManager Instance;

    [Header("Assets")]
    public GameObject[] Structures;
    public Sprite[] ImagesOfCards;
    public Sprite[] ThumbnailOfLevels;
    public int[] StructuresForIntroListOfCards;
    public GameObject TerrainDataOfLevel;
    public GameObject SkyForTerrain;

    [Header("Progress")]
    public List<LevelInfo> Levels = new List<LevelInfo>();
    public bool LevelMakerIsUnlocked;

    [Header("Actual level")]
    public int ActualLevelNumber;
    public int MaxAxiX, MaxAxiZ;
    public float MaxDistanceX;
    public int HpPlayer, HpEnemy;
    public int MaxNumberOfRoundsForStar;
    public bool WorldShowViaCamera;
    public bool IsAvailableAlternately2to1;
    public bool LevelHasTerrain;
    public TerrainManager.TimeOfDay TimeOfDay;
    public List<PlatformInfo> PlatformsToBuild = new List<PlatformInfo>();
    public List<int> OrderOfCards = new List<int>();
    public List<int> CardsForRandom = new List<int>();
    public List<PlatformInfo> OrderOfCardsAI = new List<PlatformInfo>();
    public List<DataPositionChangeData> PositionChangeData = new List<DataPositionChangeData>();
    public List<GameObject> PlayerPlatforms = new List<GameObject>();
    public List<GameObject> EnemyPlatforms = new List<GameObject>();
    public float TimeOfLevel;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        LoadLevelsInfo();
    }

    /// <summary>
    /// Lists every level file from 0 up to the first missing number.
    /// </summary>
    private void LoadLevelsInfo()
    {
        LevelData level;
        // Stops at the first missing number: with files 0, 1 and 3, only levels 0 and 1 are
        // listed. The index in Levels therefore equals the ID.
        for (int i = 0; (level = ReadLevel(i)) != null; i++)
        {
            Levels.Add(new LevelInfo { ID = i, Name = level.Name });
        }
        LoadProgress();
    }

    /// <summary>
    /// Reads the saved ratings and locks; without saved progress only level 0 is unlocked.
    /// </summary>
    private void LoadProgress()
    {
        foreach (LevelInfo level in Levels)
        {
            level.Rating = PlayerPrefs.GetInt("LevelRating_" + level.ID, 0);
            // A stored 1 means locked. With no key, level 0 defaults to unlocked and every other
            // level to locked.
            level.IsLocked = PlayerPrefs.GetInt("LevelIsLocked_" + level.ID, level.ID == 0 ? 0 : 1) == 1;
        }
        LevelMakerIsUnlocked = PlayerPrefs.GetInt("LevelMakerIsUnlocked", 0) == 1;
    }

    private static LevelData ReadLevel(int number)
    {
        // The Resources path has no extension.
        TextAsset file = Resources.Load<TextAsset>("Levels/" + number);
        if (file == null)
        {
            return null;
        }
        using (StringReader reader = new StringReader(file.text))
        {
            return (LevelData)new XmlSerializer(typeof(LevelData)).Deserialize(reader);
        }
    }

    public void LoadLevel(int number)
    {
        // A number without a file makes ReadLevel return null, and the next field access then
        // throws.
        LevelData level = ReadLevel(number);
        ActualLevelNumber = number;
        MaxAxiX = level.MaxAxiX;
        MaxAxiZ = level.MaxAxiZ;
        // The width of the board, from the first column to the last, 1.73 apart.
        MaxDistanceX = (MaxAxiX - 1) * 1.73f;
        HpPlayer = level.HpPlayer;
        HpEnemy = level.HpEnemy;
        MaxNumberOfRoundsForStar = level.MaxNumberOfRoundsForStar;
        WorldShowViaCamera = level.WorldShowViaCamera;
        IsAvailableAlternately2to1 = level.IsAvailableAlternately2to1;
        LevelHasTerrain = level.LevelHasTerrain;
        TimeOfDay = level.TimeOfDay;
        // ReadLevel deserializes a new LevelData on each call, so these lists belong to this load
        // alone.
        PlatformsToBuild = level.Platforms;
        OrderOfCards = level.OrderOfCards;
        CardsForRandom = level.CardsForRandom;
        OrderOfCardsAI = level.OrderOfCardsAI;
        PositionChangeData = level.PositionChangeData;
        // Both platform lists still hold objects from the previous level until they are cleared
        // here.
        PlayerPlatforms.Clear();
        EnemyPlatforms.Clear();
        TimeOfLevel = 0;
        print("DataManager: Loaded level " + number + " (" + MaxAxiX + " x " + MaxAxiZ + ", " + PlatformsToBuild.Count + " platforms)");
    }

    /// <summary>
    /// Keeps the better rating of the level just won and unlocks the next one.
    /// </summary>
    public void UpdateLevelData(int rating)
    {
        LevelInfo level = Levels[ActualLevelNumber];
        // Only a better rating is kept: a 2 after a stored 3 leaves the 3.
        if (rating > level.Rating)
        {
            level.Rating = rating;
            PlayerPrefs.SetInt("LevelRating_" + ActualLevelNumber, rating);
        }
        // After the last level there is nothing to unlock.
        if (ActualLevelNumber + 1 < Levels.Count)
        {
            Levels[ActualLevelNumber + 1].IsLocked = false;
            PlayerPrefs.SetInt("LevelIsLocked_" + (ActualLevelNumber + 1), 0);
        }
        PlayerPrefs.Save();
    }

    public void ResetUserData()
    {
        foreach (LevelInfo level in Levels)
        {
            PlayerPrefs.DeleteKey("LevelRating_" + level.ID);
            PlayerPrefs.DeleteKey("LevelIsLocked_" + level.ID);
        }
        PlayerPrefs.DeleteKey("LevelMakerIsUnlocked");
        PlayerPrefs.Save();
        // With the keys deleted, this resets memory to the defaults: all ratings 0, only level 0
        // unlocked and the level maker locked.
        LoadProgress();
        print("DataManager: User data reset");
    }
}

/*
 * Holds one level file as XmlSerializer fills it. DataManager.LoadLevel copies each field into its
 * own field of the same name, except Platforms, which becomes PlatformsToBuild.
 */
using System.Collections.Generic;

/// <summary>
/// One level file under Resources/Levels, read with XmlSerializer.
/// </summary>
public class LevelData
{
    public string Name;
    public int MaxAxiX, MaxAxiZ;
    public int HpPlayer, HpEnemy;
    public int MaxNumberOfRoundsForStar;
    public bool WorldShowViaCamera;
    public bool IsAvailableAlternately2to1;
    public bool LevelHasTerrain;
    public TerrainManager.TimeOfDay TimeOfDay;
    /// <summary>
    /// A list whose element is missing from the file stays as the empty list created here.
    /// </summary>
    public List<PlatformInfo> Platforms = new List<PlatformInfo>();
    public List<int> OrderOfCards = new List<int>();
    public List<int> CardsForRandom = new List<int>();
    public List<PlatformInfo> OrderOfCardsAI = new List<PlatformInfo>();
    public List<DataPositionChangeData> PositionChangeData = new List<DataPositionChangeData>();
}

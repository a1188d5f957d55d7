using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Card data; ID identifies a dealt card instance, and ID_Structure indexes DataManager.Structures.
/// </summary>
public class CardInfo
{
    public int ID;
    public int ID_Structure;
    public int HP;
    public int ConstructionCost;
    public string Title;
    public string Description;
    public int Strength;
    public bool IsForEnemyPlatform;
    public bool RequiresContent;

    /// <summary>
    /// Used for dealt cards; HP stays 0 here and is read from CardsManager.CardsInfo by structure.
    /// </summary>
    public CardInfo(int ID, int ID_Structure, string Title, string Description, int ConstructionCost, int Strength, bool IsForEnemyPlatform, bool RequiresContent)
    {
        this.ID = ID;
        this.ID_Structure = ID_Structure;
        this.Title = Title;
        this.Description = Description;
        this.ConstructionCost = ConstructionCost;
        this.Strength = Strength;
        this.IsForEnemyPlatform = IsForEnemyPlatform;
        this.RequiresContent = RequiresContent;
    }

    /// <summary>
    /// Used for the static card table; ID is 0 and HP is set.
    /// </summary>
    public CardInfo(int ID_Structure, string Title, string Description, int ConstructionCost, int HP, int Strength, bool IsForEnemyPlatform, bool RequiresContent)
    {
        ID = 0;
        this.ID_Structure = ID_Structure;
        this.Title = Title;
        this.Description = Description;
        this.ConstructionCost = ConstructionCost;
        this.HP = HP;
        this.Strength = Strength;
        this.IsForEnemyPlatform = IsForEnemyPlatform;
        this.RequiresContent = RequiresContent;
    }

    /// <summary>
    /// Used when only ID_Structure is needed, as when a level is built.
    /// </summary>
    public CardInfo()
    { }
}

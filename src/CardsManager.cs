using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CardsManager : MonoBehaviour
{
    public static CardsManager Instance;
    /// <summary>
    /// List order has to match ID_Structure, because code indexes CardsInfo[structureToBuild] by
    /// structure ID. Arguments are cost, HP, strength, enemy platform, requires content.
    /// </summary>
    public static readonly List<CardInfo> CardsInfo = new List<CardInfo>()
    {
        new CardInfo(0, "object_mortar_title","object_mortar_description", 2, 100, 2, false, false),
        new CardInfo(1, "object_generator_title","object_generator_description", 2, 50, 1, false, false),
        new CardInfo(2, "Baza dowodzenia","Centrum dowodzenia. Jeśli ulegnie zniszczeniu przegramy", 0, 100, 10, false, false),
        new CardInfo(3, "object_forcefield_title","object_forcefield_description", 4, 140, 5, false, false),
        new CardInfo(4, "object_soldier_title","object_soldier_description",1, 100, 1, false, false),
        new CardInfo(5, "object_barricade_title","object_barricade_description",2, 130, 3, false, false),
        new CardInfo(6, "object_commander_title","object_commander_description",2, 1, 1, false, false),
        new CardInfo(7, "object_soldiers_title","object_soldiers_description",3, 5, 5, false, false),
        new CardInfo(8, "object_berserkers_title","object_berserkers_description",3, 5, 6, false, false),
        new CardInfo(9, "object_berserker_title","object_berserker_description",3, 1, 1, false, false),
        new CardInfo(10, "object_obstacle_title","object_obstacle_description",1, 28, 1, false, false),
        new CardInfo(11, "object_frost_title","object_frost_description",2, 0, 1, true, true),
        new CardInfo(12, "object_meteor_title","object_meteor_description",2, 0, 1, true, true),
        new CardInfo(13, "object_nuller_title","object_nuller_description",2, 0, 1, true, true),
    };
    public bool CardWasReplaced = false;
    public bool AllCardsAreHide = false;
    public bool AllCardsAreFullHide = false;

    public System.EventHandler OnCardPlaceHandler;

    /// <summary>
    /// Starts at 5 because the first five cards of OrderOfCards are dealt in Start.
    /// </summary>
    int _iteration = 5;
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Cards are dealt only in the scene with build index 2.
        if(GameManager.Instance.ActualSceneInfo.buildIndex == 2)
        {
            RoundManager.Instance.PlayerStateStart += AddNextCard;
            RoundManager.Instance.PlayerStateStart += (s, e) => { CardWasReplaced = false; };
            for (int i = 0; i < 5; i++)
            {
                AddCardToUI(DataManager.Instance.OrderOfCards[i]);
            }
        }
    }

    /// <summary>
    /// Once per player turn, if the hand has room: OrderOfCards in order first, then random cards
    /// from CardsForRandom.
    /// </summary>
    private void AddNextCard(object sender, System.EventArgs e)
    {
        if (UIManager.Instance.CheckFreeSpaceForCard())
        {
            if (_iteration <= DataManager.Instance.OrderOfCards.Count - 1)
            {
                AddCardToUI(DataManager.Instance.OrderOfCards[_iteration]);
            }
            else
            {
                AddCardToUI(DataManager.Instance.CardsForRandom[RandNumberOfList(DataManager.Instance.CardsForRandom.Count)]);
            }
            _iteration++;
        }

    }

    public void AddRandomCard(int idStructure)
    {
        // The list is copied so the card being replaced is left out; only the first match is
        // removed.
        List<int> copyTable = DataManager.Instance.CardsForRandom.ToList();
        copyTable.Remove(idStructure);
        int structureToBuild = copyTable[RandNumberOfList(copyTable.Count)];
        CardInfo cardInfo = new CardInfo(_iteration, structureToBuild, CardsInfo[structureToBuild].Title, CardsInfo[structureToBuild].Description, CardsInfo[structureToBuild].ConstructionCost,
        CardsInfo[structureToBuild].Strength, CardsInfo[structureToBuild].IsForEnemyPlatform, CardsInfo[structureToBuild].RequiresContent);
        UIManager.Instance.AddCard(cardInfo); 
    }

    private void AddCardToUI(int structureToBuild)
    {
        CardInfo cardInfo = new CardInfo(_iteration, structureToBuild, CardsInfo[structureToBuild].Title, CardsInfo[structureToBuild].Description, CardsInfo[structureToBuild].ConstructionCost,
        CardsInfo[structureToBuild].Strength, CardsInfo[structureToBuild].IsForEnemyPlatform, CardsInfo[structureToBuild].RequiresContent);
        UIManager.Instance.AddCard(cardInfo);
    }

    private int RandNumberOfList(int count)
    {
        // Random.Range with ints leaves out the maximum, so any index of a list of this length can
        // be picked.
        return Random.Range(0, count);
    }
}

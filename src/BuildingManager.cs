using System;
using UnityEngine;

/// <summary>
/// Builds the level platforms from DataManager.PlatformsToBuild, places card content on platforms,
/// and tracks the selected platforms.
/// </summary>
public class BuildingManager : MonoBehaviour
{
    public static BuildingManager Instance;

    [HeaderAttribute("Prefabs")]
    public GameObject Prefab_Platform;
    public GameObject BuildingParticles;

    public Transform PlatformsContainer;

    [HeaderAttribute("Runtime")]
    public GameObject SelectedEnemyPlatform;
    public GameObject WhoObjectIsWaitingForTarget;

    private int _iterationOfBuiltPlatform = 0;

    Vector3 _mainVector;
    Vector3 _displacementVector;
    float _delayTime = 0;
    bool _displacement = true;

    private GameObject _selectedPlayerPlatformWithContent;
    public GameObject SelectedPlayerPlatformWithContent
    {
        get
        {
            return _selectedPlayerPlatformWithContent;
        }
        // Clears OnFocus on the previous platform before switching; assigning null unfocuses it
        // and shows the cards again.
        set
        {
            if (_selectedPlayerPlatformWithContent != null)
            {
                _selectedPlayerPlatformWithContent.GetComponent<Animator>().SetBool("OnFocus", false);
            }
            _selectedPlayerPlatformWithContent = value;

            FocusPlatform(value != null);
        }
    }
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        RoundManager.Instance.ExecutionStateStart += Instance_ExecutionStateStart;
    }

    /// <summary>
    /// Target selection is cleared at the start of every execution phase.
    /// </summary>
    private void Instance_ExecutionStateStart(object sender, EventArgs e)
    {
        SelectedEnemyPlatform = null;
        WhoObjectIsWaitingForTarget = null;
    }

    public void BuildLevel()
    {
        GenerateCordinates();
    }

    /// <summary>
    /// Same hex layout as the level editor at height 28. The size comes from MaxAxiX x MaxAxiZ, and
    /// a platform is only created where a PlatformInfo ID matches its running number.
    /// </summary>
    private void GenerateCordinates()
    {
        _mainVector = new Vector3();
        _mainVector.y = 28f;
        _displacementVector = new Vector3();
        _displacementVector.y = 28f;
        _displacementVector.x = -0.85f;
        _displacementVector.z += 1.5f;

        // _iterationOfBuiltPlatform and _delayTime are not reset, so a second BuildLevel call
        // gives IDs that carry on from the first.
        for (int i = 1; i <= DataManager.Instance.MaxAxiX; i++)
        {
            for (int i2 = 1; i2 <= DataManager.Instance.MaxAxiZ; i2++)
            {
                if (_displacement)
                {
                    CreatePlatform(_displacementVector);
                    _displacementVector.z += 3;
                    _displacement = false;
                }
                else
                {
                    CreatePlatform(_mainVector);
                    _mainVector.z += 3;
                    _displacement = true;
                }
            }
            _displacementVector.x = (_mainVector.x) + 0.85f;
            _displacementVector.z = 1.5f;
            _mainVector.x += 1.73f;
            _mainVector.z = 0;
        }

        // The build list is used up here; a later build needs it filled again.
        DataManager.Instance.PlatformsToBuild.Clear();
    }


    /// <summary>
    /// Every grid cell raises the counter, even with no PlatformInfo, so IDs match grid positions
    /// and not the number of platforms created.
    /// </summary>
    private void CreatePlatform(Vector3 targetPosition)
    {
        _iterationOfBuiltPlatform++;

        if (DataManager.Instance.PlatformsToBuild.Exists(p => p.ID == _iterationOfBuiltPlatform))
        {
            PlatformInfo platform = DataManager.Instance.PlatformsToBuild.Find(p => p.ID == _iterationOfBuiltPlatform);

            // The platform appears at height 30 over the middle of the level and PlatformTransform
            // moves it to its target. Each one starts 0.05 s after the one before, so the 10th
            // waits 0.45 s.
            GameObject newPlatform = Instantiate(Prefab_Platform, new Vector3(DataManager.Instance.MaxDistanceX / 2, 30f, -5), Quaternion.identity, PlatformsContainer);
            newPlatform.name = "Platform: " + _iterationOfBuiltPlatform;
            newPlatform.GetComponent<PlatformTransform>().TargetPosition = targetPosition;
            newPlatform.GetComponent<PlatformTransform>().WaitingTime = _delayTime;
            _delayTime += 0.05f;

            // An IDStructure of -1 means the platform starts empty.
            if (platform.IDStructure != -1)
            {
                CardInfo card = new CardInfo();
                card.ID_Structure = platform.IDStructure;
                CreateObjectOnPlatform(newPlatform, card, platform.IsEnemy);
            }

            // The camera starts near the platform marked IsExecuter, 4 units back on z.
            if (platform.IsExecuter && CameraManager.Instance != null)
            {
                CameraManager.Instance.StartCamera(targetPosition.x, targetPosition.z - 4);
            }
            newPlatform.GetComponent<Animator>().SetBool("IsEnemyPlatform", platform.IsEnemy);
            newPlatform.GetComponent<PlatformScript>().IsEnemyObject = platform.IsEnemy;
            if (!platform.IsEnemy)
            {
                DataManager.Instance.PlayerPlatforms.Add(newPlatform);
            }
            else
            {
                DataManager.Instance.EnemyPlatforms.Add(newPlatform);
            }

        }
    }

    /// <summary>
    /// Returns true when content is placed. Cards without RequiresContent need an empty platform.
    /// Cards with RequiresContent, the spells, need an occupied one and are laid over the content
    /// without becoming ContentOfPlatform.
    /// </summary>
    public bool CreateObjectOnPlatform(GameObject platform, CardInfo cardInfo, bool isEnemy)
    {
        if (platform.GetComponent<PlatformScript>().ContentOfPlatform == null && cardInfo.RequiresContent == false)
        {
            GameObject newContent = Instantiate(DataManager.Instance.Structures[cardInfo.ID_Structure], platform.transform, false);
            newContent.GetComponent<IOwnerShip>().IsEnemyObject = isEnemy;
            newContent.GetComponent<IOwnerShip>().ID_Structure = cardInfo.ID_Structure;
            newContent.transform.position = newContent.transform.position + new Vector3(0, 0.26f, 0);
            // IAdditionalConditions can reject a placement. The instance is then destroyed before
            // particles or platform state are touched.
            if (newContent.GetComponent<IAdditionalConditions>() != null && !newContent.GetComponent<IAdditionalConditions>().RunTheCheck())
            {
                Destroy(newContent);
                return false;
            }
            Destroy(Instantiate(BuildingParticles, platform.transform.position, Quaternion.Euler(270, 0, 0), platform.transform), 5);

            platform.GetComponent<PlatformScript>().ContentOfPlatform = newContent;
            if (newContent.GetComponent<IHP>() != null)
            {
                newContent.GetComponent<IHP>().IsEnabled = true;
                // MaxHP comes from the static card table, so every ID_Structure must have an entry
                // there.
                newContent.GetComponent<IHP>().MaxHP = CardsManager.CardsInfo.Find(p => p.ID_Structure == cardInfo.ID_Structure).HP;
                newContent.GetComponent<IHP>().IsMainContentOfPlatform = true;
            }

            // Structures 7 and 8 are soldier groups and must have SoldiersGroupManager.
            if (cardInfo.ID_Structure >= 7 && cardInfo.ID_Structure <= 8)
            {
                newContent.GetComponent<SoldiersGroupManager>().LoadSoldiers(cardInfo.ID_Structure);
            }

            print("BuildingManager: Utworzono '" + DataManager.Instance.Structures[cardInfo.ID_Structure].name + "' na: '" + platform.name + "'");

            return true;
        }
        else if (platform.GetComponent<PlatformScript>().ContentOfPlatform != null && cardInfo.RequiresContent == true)
        {
            GameObject newContent = Instantiate(DataManager.Instance.Structures[cardInfo.ID_Structure], platform.transform, false);
            newContent.GetComponent<IOwnerShip>().IsEnemyObject = isEnemy;
            newContent.GetComponent<IOwnerShip>().ID_Structure = cardInfo.ID_Structure;
            newContent.transform.position = newContent.transform.position + new Vector3(0, 0.26f, 0);
            if (newContent.GetComponent<IHP>() != null)
            {
                newContent.GetComponent<IHP>().IsEnabled = true;
            }
            if (newContent.GetComponent<IAdditionalConditions>() != null && !newContent.GetComponent<IAdditionalConditions>().RunTheCheck())
            {
                Destroy(newContent);
                return false;
            }
            return true;
        }
        else
        {
            // Only the player is told when the platform is taken; enemy placements fail silently.
            if (!isEnemy && !cardInfo.RequiresContent)
            {
                MessagesManager.Instance.SendToast("Platforma zajęta");
            }
            print("return false");
            return false;
        }
    }

    /// <summary>
    /// Only content that has IHP is destroyed; the focus flag is cleared either way.
    /// </summary>
    public void RemoveObjectOnPlatform()
    {
        if (SelectedPlayerPlatformWithContent != null && SelectedPlayerPlatformWithContent.GetComponent<PlatformScript>().ContentOfPlatform != null)
        {
            SelectedPlayerPlatformWithContent.GetComponent<Animator>().SetBool("OnFocus", false);
            if (SelectedPlayerPlatformWithContent.GetComponent<PlatformScript>().ContentOfPlatform.GetComponent<IHP>() != null)
            {
                SelectedPlayerPlatformWithContent.GetComponent<PlatformScript>().ContentOfPlatform.GetComponent<IHP>().DestroyObject();
            }
            print("BuildingManager: Usunięto zawartość z: '" + SelectedPlayerPlatformWithContent.name + "'");
        }
    }

    /// <summary>
    /// While a platform is focused the card hand is hidden and the context menu is shown.
    /// </summary>
    private void FocusPlatform(bool isEnabled)
    {
        UIManager.Instance.ChangeCardsContainerVisibility(!isEnabled);
        UIManager.Instance.ChangeContextMenuVisibility(isEnabled);
        Camera.main.GetComponent<CameraOnFocusPlatform>().StartFocus(isEnabled);
    }
}

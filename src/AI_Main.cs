/*
 * Runs the AI side of a turn: when the round manager raises its AI-turn event, it places one or
 * two new AI structures on empty enemy platforms, lets every object in GameObjectsAI act from left
 * to right, then hands the move back to the player. Placement follows the scripted order in
 * DataManager.OrderOfCardsAI through the _iteration cursor, and uses a random structure once that
 * list is used up. GameObjectsAI is never added to here; it is only sorted and read. The waits
 * between steps run in coroutines, so one turn spans several frames.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

public class AI_Main : MonoBehaviour {

	public static AI_Main Instance;
	/// <summary>
	/// Cursor into DataManager.OrderOfCardsAI. It moves on for each scripted entry that is used or
	/// skipped and is never reset here, so the script carries across turns.
	/// </summary>
	private int _iteration;

    public List<GameObject> GameObjectsAI = new List<GameObject>();

    private void Awake ()
    {
		Instance = this;
	}

	void Start ()
    {
		// Subscribing in Start depends on RoundManager.Instance already being assigned at that
		// point.
		RoundManager.Instance.AIStateStart += AIStateStart;
	}

	private void AIStateStart(object sender, System.EventArgs ea)
    {			
		StartCoroutine (AIStartPoint ());
	}

    /// <summary>
    /// While the 2-to-1 option is on, this flips on every AI turn, so the extra placement falls on
    /// every second turn. Starting from true, turn 1 places one object and sets false; turn 2
    /// places two and sets true again.
    /// </summary>
    private bool _wasAlternately = true;
    private IEnumerator AIStartPoint()
    {
        AddNextAIObject();

        if (DataManager.Instance.IsAvailableAlternately2to1)
        {
            if (!_wasAlternately)
            {
                AddNextAIObject();
            }

            _wasAlternately = !_wasAlternately;
        }

        yield return new WaitForSeconds(0.2f);

        // With no AI objects the attack phase is skipped and control goes back to the player after
        // the usual delay.
        if (GameObjectsAI.Count > 0)
        {
            StartCoroutine(StartAttack());
        } else
        {
            print("AI_Main: No objects for AI");
            StartCoroutine(StartPlayerState());
        }
    }

	/// <summary>
	/// Sorting by x makes objects act from left to right. A failure while sorting is only shown as
	/// a toast, and the loop below still runs on the list as it stands.
	/// </summary>
	private IEnumerator StartAttack() 
    {
        try
        {
            GameObjectsAI.Sort(delegate (GameObject x, GameObject y)
            {
                if (x.transform.position.x < y.transform.position.x) return -1;
                else if (x.transform.position.x == y.transform.position.x) return 0;
                else if (x.transform.position.x > y.transform.position.x) return 1;
                return 0;
            });
        } catch (System.Exception e)
        {
            MessagesManager.Instance.SendToast("ERROR AI1: " + e.Message);
        }

        // Count is read again on each pass, so changes made to the list during the waits are
        // picked up.
        for (int i = 0; i < GameObjectsAI.Count; i++)
        {
            Attack(GameObjectsAI[i]);

            // Only soldiers, soldier groups and mortars get a 0.3 s pause after acting; other
            // objects act one after another in the same frame. Null entries are skipped by Attack
            // and get no pause.
            if (GameObjectsAI[i] != null && (GameObjectsAI[i].tag == "Soldier" || GameObjectsAI[i].tag == "SoldiersGroupManager" || GameObjectsAI[i].tag == "Mortar"))
            {
                yield return new WaitForSeconds(0.3f);
            }
        }

        StartCoroutine(StartPlayerState());
    }

	/// <summary>
	/// Waits 1.5 s, then gives the move to the player.
	/// </summary>
	private IEnumerator StartPlayerState() 
    {
		yield return new WaitForSeconds (1.5f);
        WhoseMovementManager.Instance.WhoseIsMovement = WhoseMovementManager.WhoseMovement.Player;
	}

    /// <summary>
    /// Places one AI structure. If scripted entries remain and an empty enemy platform exists, it
    /// uses the next entry; otherwise it builds a random structure on the leftmost empty platform.
    /// An entry with IDStructure -1 only moves the cursor and places nothing.
    /// </summary>
    private void AddNextAIObject()
    {
        // This is a deferred LINQ query that is evaluated again on each Count() or ToList(), so
        // platforms filled by an earlier placement drop out.
        var enemyEmptyPlatforms = DataManager.Instance.EnemyPlatforms
            .Where(platforms => platforms.GetComponent<PlatformScript>().ContentOfPlatform == null);

        if (_iteration < DataManager.Instance.OrderOfCardsAI.Count && enemyEmptyPlatforms.Count() > 0)
        {
            PlatformInfo platformInfo = DataManager.Instance.OrderOfCardsAI[_iteration];

            if (platformInfo.IDStructure == -1)
            {
                _iteration++;
                return;
            }

            // Finds the scripted platform by name; for example, an entry with ID 4 matches the
            // object named "Platform: 4".
            GameObject targetPlatform = DataManager.Instance.EnemyPlatforms.Find(x => x.name == string.Format("Platform: {0}", platformInfo.ID));

            CardInfo finalCardInfo = new CardInfo
            {
                ID_Structure = platformInfo.IDStructure
            };

            if (targetPlatform != null)
            {
                // If building on the scripted platform fails, the same structure goes to the
                // leftmost empty platform instead.
                if (!BuildingManager.Instance.CreateObjectOnPlatform(targetPlatform, finalCardInfo, true))
                {
                    Add_AIObject_RandPlatform(enemyEmptyPlatforms, finalCardInfo);
                }
            }
            else
            {
                // If no platform has the scripted name, the structure goes to the leftmost empty
                // platform, provided the enemy platform list is not empty.
                if (DataManager.Instance.EnemyPlatforms.Count > 0)
                {
                    Add_AIObject_RandPlatform(enemyEmptyPlatforms, finalCardInfo);
                    print("AI_Main: Target enemy platform is occupied. Another platform seleted by AI");
                }
                else
                {
                    print("AI_Main: No empty platforms for AI");
                }
            }

            // The cursor moves on whether or not the placement succeeded.
            _iteration++;
        }
        else
        {
            if (enemyEmptyPlatforms.Count() > 0)
            {
                Add_RandAIObject_RandPlatform(enemyEmptyPlatforms);
            }
            else
            {
                print("AI_Main: No empty platforms for AI");
            }
        }
    }

    /// <summary>
    /// Picks a random structure ID from DataManager.CardsForRandom, leaving out IDs 1, 3, 11, 12
    /// and 13, and builds it on the leftmost empty platform.
    /// </summary>
    private void Add_RandAIObject_RandPlatform(IEnumerable<GameObject> enemyEmptyPlatforms)
    {
        CardInfo finalCardInfo = new CardInfo();

        // ToList makes a new list, so the removals below leave the source collection unchanged.
        var cards = DataManager.Instance.CardsForRandom.ToList();
        cards.Remove(1);
        cards.Remove(3);
        cards.Remove(11);
        cards.Remove(12);
        cards.Remove(13);

        // With int bounds, Random.Range excludes the upper bound, so any index from 0 to Count-1
        // can be picked.
        finalCardInfo.ID_Structure = cards[Random.Range(0, cards.Count)];

        var targetPlatforms = enemyEmptyPlatforms.ToList();
        // After sorting by x, element 0 is the leftmost empty platform.
        SortPlatforms(ref targetPlatforms);

        BuildingManager.Instance.CreateObjectOnPlatform(targetPlatforms[0], finalCardInfo, true);
    }

    private void Add_AIObject_RandPlatform(IEnumerable<GameObject> enemyEmptyPlatforms, CardInfo cardInfo)
    {
        var targetPlatforms = enemyEmptyPlatforms.ToList();
        SortPlatforms(ref targetPlatforms);

        BuildingManager.Instance.CreateObjectOnPlatform(targetPlatforms[0], cardInfo, true);
    }

	/// <summary>
	/// A mortar that is not frozen fires at a random reachable platform holding a building. Any
	/// other object, a frozen mortar included, runs its IExecute AI routine if it has one.
	/// </summary>
	private void Attack(GameObject AIObject) 
    {
		if (AIObject != null)
        {
            if (AIObject.tag == "Mortar" && !AIObject.GetComponent<MortarScript>().IsFrozen)
            {
                var platformsThatAreAvailableAsTarget = AIObject.GetComponent<MortarScript>().GetPlatformsThatAreAvailableAsTargetAI();

                // Keeps only targets whose parent platform holds content whose IOwnerShip is not
                // marked as an enemy object.
                var platformsWithBuilding = platformsThatAreAvailableAsTarget
                    .Where(PlatformWithBuilding => PlatformWithBuilding.GetComponentInParent<PlatformScript>().ContentOfPlatform != null
                        && !PlatformWithBuilding.GetComponentInParent<PlatformScript>().ContentOfPlatform.GetComponent<IOwnerShip> ().IsEnemyObject);

                // If there is no such target, the mortar does not fire this turn.
                if (platformsWithBuilding.Count() > 0)
                {
                    AIObject.GetComponent<MortarScript>().LaunchProjectile
                    (
                        platformsWithBuilding.ElementAt(Random.Range(0, platformsWithBuilding.Count()))
                    );
                }
            }
            else if (AIObject.GetComponent<IExecute>() != null)
            {
                AIObject.GetComponent<IExecute>().StartExecuteAI();
            }
		}
	}

    /// <summary>
    /// Sorts the list in place by world x, smallest first, the same order StartAttack uses.
    /// </summary>
    private void SortPlatforms(ref List<GameObject> list)
    {
        list.Sort(delegate (GameObject x, GameObject y)
        {
            if (x.transform.position.x < y.transform.position.x) return -1;
            else if (x.transform.position.x == y.transform.position.x) return 0;
            else if (x.transform.position.x > y.transform.position.x) return 1;
            return 0;
        });
    }
}

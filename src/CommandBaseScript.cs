/*
 * Keeps one side's command tower health, shows it as a 3D digit model and opens the summary panel
 * when it reaches zero. Start paints the tower in the owner's materials, sets HP from DataManager
 * and spawns the first digit. Each HP assignment clamps the value, then starts a coroutine. That
 * coroutine walks the displayed value _actualHPProgress down toward HP one step at a time,
 * swapping the digit object at each step.
 */
using System.Collections;
using UnityEngine;

public class CommandBaseScript : MonoBehaviour, IOwnerShip
{
	public GameObject[] Numbers;
	public MeshRenderer Base;
	public Renderer[] MaterialsToChange;

	[Header("Materials for towers")]
	public Material MaterialForPlayerCommandTower;

	public Material MaterialForAICommandTower;
	public Color ColorOfParticle;
	public Material MaterialForNumbers;

	private GameObject number;

	private int _hp;

	public bool IsEnemyObject { get; set; }
	public int ID_Structure { get; set; }

	public int HP
	{
		get
		{
			return _hp;
		}
		set
		{
			// _hp is 0 before the first assignment, so the displayed value is seeded from the
			// configured starting HP.
			if (_hp == 0)
			{
				if (IsEnemyObject)
					_actualHPProgress = DataManager.Instance.HpEnemy;
				else
					_actualHPProgress = DataManager.Instance.HpPlayer;
			}
			// Values are kept in 0..999.
			_hp = Mathf.Clamp(value, 0, 999);
			SetHPText();

			if (_hp <= 0)
			{
				if (IsEnemyObject)
				{
					// The flag passed is whether the tower that fell was the enemy's.
					UIManager.Instance.ShowSummaryPanel(true);
				}
				else
				{
					UIManager.Instance.ShowSummaryPanel(false);
				}
			}
		}
	}

	public int _actualHPProgress;

	private void Start()
	{
		if (!IsEnemyObject)
		{
			foreach (MeshRenderer mr in MaterialsToChange)
			{
				mr.material = MaterialForPlayerCommandTower;
			}
			Base.materials[1].color = MaterialForPlayerCommandTower.color;
			// Index 3 requires at least four entries in MaterialsToChange.
			MaterialsToChange[3].material.color = MaterialForPlayerCommandTower.color;
			HP = DataManager.Instance.HpPlayer;
		}
		else
		{
			transform.rotation = Quaternion.Euler(0, 180, 0);
			foreach (MeshRenderer mr in MaterialsToChange)
			{
				mr.material = MaterialForAICommandTower;
			}
			Base.materials[1].color = MaterialForAICommandTower.color;
			MaterialsToChange[3].material.color = MaterialForAICommandTower.color;
			HP = DataManager.Instance.HpEnemy;
		}
		Set3DNumber();
	}

	private void SetHPText()
	{
		StartCoroutine(HPDynamic());
	}

	private IEnumerator HPDynamic()
	{
		// Example: shown 10, HP set to 7 gives 9, 8, 7, one step every 0.3 s.
		while (_actualHPProgress > HP)
		{
			_actualHPProgress = Mathf.Clamp(_actualHPProgress - 1, 0, 999);
			if (number != null)
				Destroy(number);
			Set3DNumber();
			yield return new WaitForSeconds(0.3f);
		}
	}

	private void Set3DNumber()
	{
		// Numbers is indexed by the shown value, so it needs a prefab for every value HP can take.
		number = Instantiate(Numbers[_actualHPProgress], transform);
		number.GetComponent<MeshRenderer>().material = MaterialForNumbers;
		number.transform.localPosition = new Vector3(0f, 1f, 0f);
		number.transform.rotation = Quaternion.Euler(0, 180, 0);
	}
}

/*
 * Places a force field on a platform that has hit points, a life strip and a place in its owner's
 * object list. Start does that setup only when the field is enabled. Damage goes through the
 * clamping HP setter, which refreshes the life strip and destroys the object at zero. RunTheCheck
 * refuses placement next to a platform owned by the other side.
 */
using UnityEngine;

public class ForceFieldScript : MonoBehaviour, IOwnerShip, IHP, IAdditionalConditions
{
	public bool IsMainContentOfPlatform { get; set; }
	public bool IsEnabled { get; set; }
	public bool IsEnemyObject { get; set; }
	public int ID_Structure { get; set; }
	/// <summary>
	/// HP is clamped to 0..MaxHP and every assignment calls OnHPChange, so LSS must exist before HP
	/// is first set.
	/// </summary>
	public int HP { get { return _hp; } set { _hp = Mathf.Clamp(value, 0, MaxHP); OnHPChange(); } }
	public int MaxHP { get; set; }
	public LifeStripScript LSS { get; set; }
	public bool IsFrozen { get; set; }
	public string CreationErrorMessage { get; set; }
	private int _hp;

	private void Awake()
	{
		CreationErrorMessage = "Wymagane sąsiadujące platformy gracza";
	}

	private void Start()
	{
		// JEŻELI NIE JEST WŁĄCZONY
		if (!IsEnabled)
		{
			// Destroys only this component; the GameObject stays.
			Destroy(this);
			return;
		}

		// LSS is assigned before HP because the HP setter uses it.
		LSS = UIManager.Instance.AddLifeStripForObject(gameObject);
		HP = MaxHP;

		if (IsEnemyObject)
		{
			AI_Main.Instance.GameObjectsAI.Add(gameObject);
		}
		else
		{
			PlayerManager.Instance.GameObjectsPlayer.Add(gameObject);
		}
	}

	private void Update()
	{
		// The texture offset grows by 0.05 per second on both axes, scrolling the texture.
		GetComponentInChildren<MeshRenderer>().material.mainTextureOffset += new Vector2(0.05f * Time.deltaTime, 0.05f * Time.deltaTime);
	}

	public void DestroyObject()
	{
		PlatformScript ps = transform.parent.GetComponent<PlatformScript>();
		if (ps != null)
		{
			// The slot is cleared only if it still points at this object.
			if (ps.ContentOfPlatform == gameObject)
			{
				ps.ContentOfPlatform = null;
			}
		}
		if (IsEnemyObject)
		{
			AI_Main.Instance.GameObjectsAI.Remove(gameObject);
		}
		else
		{
			PlayerManager.Instance.GameObjectsPlayer.Remove(gameObject);
		}
		Destroy(gameObject);
	}

	public void OnHPChange()
	{
		// Example: HP 30 of MaxHP 120 gives 25.
		float lifePercentage = HP / (float)MaxHP * 100;
		LSS.ChangeHPPoints(lifePercentage);

		if (HP == 0)
		{
			DestroyObject();
		}
	}

	public void TakeDamage(int hp)
	{
		HP -= hp;
	}

	public bool RunTheCheck()
	{
		// Sphere of radius 1 cast downward with no distance limit.
		RaycastHit[] hits = Physics.SphereCastAll(transform.position, 1, Vector3.down);
		foreach (var hit in hits)
		{
			if (hit.collider != null)
			{
				if (hit.collider.tag == "Platform" && hit.collider.GetComponentInParent<PlatformScript>() != null)
				{
					// Any platform of the opposite owner rejects placement. A toast appears only
					// for the player; the AI gets just the log line.
					if (hit.collider.GetComponentInParent<PlatformScript>().IsEnemyObject != IsEnemyObject)
					{
						if (!IsEnemyObject)
						{
							MessagesManager.Instance.SendToast(CreationErrorMessage);
						}
						print("ForceFieldScript: Requires neighboring player platforms");
						return false;
					}
				}
			}
		}
		return true;
	}
}

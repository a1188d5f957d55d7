/*
 * Mortar that fires one projectile per player phase at platforms in a fixed pattern ahead of it.
 * An enabled mortar builds its life strip and sets full HP. It registers with its owner, and the
 * player's mortar also listens for the start of the player's phase to clear WasUsed. For the
 * player, StartAdditionalActionOfObject records the mortar as waiting for a target, switches the
 * movement state to SelectTarget and highlights reachable platforms. LaunchProjectile removes
 * those highlights and spawns the projectile. The AI reads its candidates from
 * GetPlatformsThatAreAvailableAsTargetAI instead. Destruction turns the first two children into
 * falling physics pieces before removing the object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MortarScript : MonoBehaviour, IOwnerShip, IHP, IAdditionalAction
{
	public AudioClip LaunchSound;
	public GameObject MortarProjectile;
	/// <summary>
	/// True after the player's mortar fires; reset when the player's phase starts.
	/// </summary>
	public bool WasUsed;

	public bool IsMainContentOfPlatform { get; set; }
	public bool IsEnabled { get; set; }
	public bool IsEnemyObject { get; set; }
	public int ID_Structure { get; set; }
	/// <summary>
	/// Clamped to 0..MaxHP; each assignment runs OnHPChange, which uses LSS.
	/// </summary>
	public int HP { get { return _hp; } set { _hp = Mathf.Clamp(value, 0, MaxHP); OnHPChange(); } }
	public int MaxHP { get; set; }
	public LifeStripScript LSS { get; set; }
	public bool IsFrozen { get; set; }
	private int _hp;

	private void Start()
	{
		// JEŻELI NIE JEST WŁĄCZONY
		if (!IsEnabled)
		{
			// Destroys only this component; the GameObject stays.
			Destroy(this);
			return;
		}

		LSS = UIManager.Instance.AddLifeStripForObject(gameObject);
		HP = MaxHP;

		if (!IsEnemyObject)
		{
			// Only the player's mortar subscribes, so only its WasUsed is ever reset.
			RoundManager.Instance.PlayerStateStart += PlayerStateStart;
			PlayerManager.Instance.GameObjectsPlayer.Add(gameObject);
		}
		else
		{
			// The enemy mortar faces the other way, toward the player's side.
			transform.Rotate(0, 180, 0);
			AI_Main.Instance.GameObjectsAI.Add(gameObject);
		}
	}

	private void PlayerStateStart(object s, EventArgs e)
	{
		WasUsed = false;
	}

	public void LaunchProjectile(GameObject Target)
	{
		if (Target != null)
		{
			if (!IsEnemyObject)
			{
				// Target highlights are turned off before firing.
				SetPlatformsThatAreAvailableAsTargetPLAYER(false);
			}
			if (LocalSettings.Instance.MusicEffects)
				MusicManager.Instance.PlayOneShot(LaunchSound);
			GameObject projectile = Instantiate(MortarProjectile);
			if (IsEnemyObject)
			{
				// The spawn point sits 1 unit up and 0.2 toward the target side, mirrored for the
				// enemy.
				projectile.transform.position = transform.position + new Vector3(-0.2f, 1f, 0);
			}
			else
			{
				projectile.transform.position = transform.position + new Vector3(0.2f, 1f, 0);
			}
			// The projectile gets the target transform and the mortar's owner.
			projectile.GetComponent<Projectile1Script>().TargetPlatform = Target.transform;
			projectile.GetComponent<IOwnerShip>().IsEnemyObject = IsEnemyObject;

			if (!IsEnemyObject)
			{
				// Only the player's shots count toward the once-per-phase limit.
				WasUsed = true;
			}
		}
		else print("MortarScript: No target");
	}

	public void SetPlatformsThatAreAvailableAsTargetPLAYER(bool isAvailable)
	{
		if (!IsEnemyObject)
		{
			// The parent's OnFocus animation flag follows the same on/off value as the highlights.
			GetComponentInParent<Animator>().SetBool("OnFocus", isAvailable);
			// WYKRYWANIE MOŻLIWEGO CELU ATAKU
			// DO PRZODU (&&)
			for (int i = 1; i <= 3; i++)
			{
				RaycastHit hit = new RaycastHit();
				// Rays start 0.5 up at x offsets i*1.73, i.e. 1.73, 3.46 and 5.19 ahead. The
				// raycast's return value is unused; a miss leaves hit with a null collider, which
				// the check below skips.
				Physics.Raycast(transform.position + new Vector3(i * 1.73f, 0.5f), Vector3.down, out hit);
				Debug.DrawRay(transform.position + new Vector3(i * 1.73f, 0.5f), Vector3.down, Color.magenta, 10f);
				if (hit.collider != null && hit.collider.GetComponentInParent<PlatformScript>() != null)
				{
					hit.collider.GetComponentInParent<PlatformScript>().SetAvailableAsTarget(isAvailable);
				}
			}
			// NA LEWO OD MIEJSCA STRZAŁU
			for (int i = 1; i <= 3; i++)
			{
				RaycastHit hit = new RaycastHit();
				// This row is shifted -0.85 in x and +1.5 in z, so its rays land at x 0.88, 2.61
				// and 4.34.
				Vector3 sideOffset = new Vector3(-0.85f, 0, 1.5f);
				Physics.Raycast(transform.position + sideOffset + new Vector3(i * 1.73f, 0.5f), Vector3.down, out hit);
				Debug.DrawRay(transform.position + sideOffset + new Vector3(i * 1.73f, 0.5f), Vector3.down, Color.magenta, 10f);
				if (hit.collider != null && hit.collider.GetComponentInParent<PlatformScript>() != null)
				{
					hit.collider.GetComponentInParent<PlatformScript>().SetAvailableAsTarget(isAvailable);
				}
			}
			// NA PRAWO OD MIEJSCA STRZAŁU
			for (int i = 1; i <= 3; i++)
			{
				RaycastHit hit = new RaycastHit();
				// Same as the left row but at z -1.5.
				Vector3 sideOffset = new Vector3(-0.85f, 0, -1.5f);
				Physics.Raycast(transform.position + sideOffset + new Vector3(i * 1.73f, 0.5f), Vector3.down, out hit);
				Debug.DrawRay(transform.position + sideOffset + new Vector3(i * 1.73f, 0.5f), Vector3.down, Color.magenta, 10f);
				if (hit.collider != null && hit.collider.GetComponentInParent<PlatformScript>() != null)
				{
					hit.collider.GetComponentInParent<PlatformScript>().SetAvailableAsTarget(isAvailable);
				}
			}
		}
	}

	/// <summary>
	/// Builds the AI's candidate list with the same three rows mirrored toward -x. Only colliders
	/// tagged Platform that have a PlatformScript parent are kept.
	/// </summary>
	public List<GameObject> GetPlatformsThatAreAvailableAsTargetAI()
	{
		List<GameObject> platforms = new List<GameObject>();
		// DO PRZODU (&&)
		for (int i = 1; i <= 3; i++)
		{
			RaycastHit hit = new RaycastHit();
			// Subtracting (i*1.73, -0.5) moves each ray start toward -x and 0.5 up: x -1.73,
			// -3.46, -5.19.
			Physics.Raycast(transform.position - new Vector3(i * 1.73f, -0.5f), Vector3.down, out hit);
			Debug.DrawRay(transform.position - new Vector3(i * 1.73f, -0.5f), Vector3.down, Color.magenta, 10f);
			if (hit.collider != null && hit.collider.GetComponentInParent<PlatformScript>() != null && hit.collider.gameObject.tag == "Platform")
			{
				platforms.Add(hit.collider.gameObject);
			}
		}
		// NA LEWO OD MIEJSCA STRZAŁU
		for (int i = 0; i <= 2; i++)
		{
			RaycastHit hit = new RaycastHit();
			Vector3 sideOffset = new Vector3(0.85f, 0, 1.5f);
			// With i from 0, this row's x offsets are -0.85, -2.58 and -4.31, at z -1.5.
			Physics.Raycast(transform.position - sideOffset - new Vector3(i * 1.73f, -0.5f), Vector3.down, out hit);
			Debug.DrawRay(transform.position - sideOffset - new Vector3(i * 1.73f, -0.5f), Vector3.down, Color.magenta, 10f);
			if (hit.collider != null && hit.collider.GetComponentInParent<PlatformScript>() != null && hit.collider.gameObject.tag == "Platform")
			{
				platforms.Add(hit.collider.gameObject);
			}
		}
		// NA PRAWO OD MIEJSCA STRZAŁU
		for (int i = 0; i <= 2; i++)
		{
			RaycastHit hit = new RaycastHit();
			// Same as the row above but at z +1.5.
			Vector3 sideOffset = new Vector3(0.85f, 0, -1.5f);
			Physics.Raycast(transform.position - sideOffset - new Vector3(i * 1.73f, -0.5f), Vector3.down, out hit);
			Debug.DrawRay(transform.position - sideOffset - new Vector3(i * 1.73f, -0.5f), Vector3.down, Color.magenta, 10f);
			if (hit.collider != null && hit.collider.GetComponentInParent<PlatformScript>() != null && hit.collider.gameObject.tag == "Platform")
			{
				platforms.Add(hit.collider.gameObject);
			}
		}
		return platforms;
	}

	public void DestroyObject()
	{
		PlatformScript ps = transform.parent.GetComponent<PlatformScript>();
		if (ps != null)
		{
			if (ps.ContentOfPlatform == gameObject)
			{
				ps.ContentOfPlatform = null;
			}
		}
		// Unsubscribes so the handler does not outlive the object.
		RoundManager.Instance.PlayerStateStart -= PlayerStateStart;
		// EFFEKT
		gameObject.transform.GetChild(0).gameObject.AddComponent<Rigidbody>();
		gameObject.transform.GetChild(1).gameObject.AddComponent<Rigidbody>();
		gameObject.transform.GetChild(0).gameObject.GetComponent<MeshCollider>().enabled = true;
		gameObject.transform.GetChild(1).gameObject.GetComponent<MeshCollider>().enabled = true;
		// USUNIĘCIE
		if (IsEnemyObject)
		{
			AI_Main.Instance.GameObjectsAI.Remove(gameObject);
		}
		else
		{
			PlayerManager.Instance.GameObjectsPlayer.Remove(gameObject);
			// If this mortar was mid-targeting, its highlights are removed and control goes back
			// to the Player state.
			if (BuildingManager.Instance.WhoObjectIsWaitingForTarget == gameObject)
			{
				SetPlatformsThatAreAvailableAsTargetPLAYER(false);
				WhoseMovementManager.Instance.WhoseIsMovement = WhoseMovementManager.WhoseMovement.Player;
			}

			BuildingManager.Instance.WhoObjectIsWaitingForTarget = null;
		}
		// Removal is delayed 2 s, leaving the debris time to move.
		Destroy(gameObject, 2f);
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

	public void StartAdditionalActionOfObject()
	{
		// A frozen mortar does nothing and shows no message; an unfrozen mortar that already fired
		// shows the once-per-turn toast.
		if (!WasUsed && !IsFrozen)
		{
			BuildingManager.Instance.WhoObjectIsWaitingForTarget = gameObject;
			WhoseMovementManager.Instance.WhoseIsMovement = WhoseMovementManager.WhoseMovement.SelectTarget;
			SetPlatformsThatAreAvailableAsTargetPLAYER(true);
		}
		else if (!IsFrozen) MessagesManager.Instance.SendToast("Możesz użyć raz na turę");
	}
}
